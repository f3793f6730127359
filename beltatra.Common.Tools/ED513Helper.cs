/*
 * Checks the ISO containers of an ED513. ValidateContainers base64-decodes each ISODocument and
 * validates it against the ISO schema. LogicalControlCore parses each decoded document through the
 * ED513 attributes parser and compares the format type inside the document with the container's
 * FormatType. Every schema error or mismatch is added to the inherited message list, and checking
 * moves on to the next container. FormatException from a malformed base64 string is not caught in
 * either method.
 */
using syvelio.Ufebs;
using obveza.Ufebs;
using beltatra.Common.Tools.Properties;
using System;
using System.IO;
using System.Xml.Schema;

namespace beltatra.Common.Tools
{
    public class ED513Helper : LogicControlHelper, IContainerValidator
    {
        private readonly ED513 _ed513;

        public ED513Helper(ED513 ed513) : base("ED513", ed513?.EDNo ?? "-?-")
        {
            _ed513 = ed513;
        }

        public bool ValidateContainers(string logFileName, bool strong)
        {
            foreach (var item in _ed513.ISOContainer)
            {
                try
                {
                    var documentBytes = Convert.FromBase64String(item.ISODocument);
                    XmlValidation.XmlValidators.IsoValidator.ValidateStream(new MemoryStream(documentBytes), strong, logFileName);
                }
                catch (XmlSchemaException ex)
                {
                    AddMessage(string.Format(Resource.beltatraCommSwiftMXContainerValidationError + item.TerminalSessionNum + ": " + ex.Message, GetEdNameString()));
                }
            }
            // False as soon as the inherited list holds any message, whichever method added it.
            return !HasErrors();
        }

        /// <summary>
        /// Static and read-only, so it is created once for the class and shared.
        /// </summary>
        private static readonly Iso20022AttributesParser IsoAttributesParser = new Ed513IsoAttributesParser();

        protected override void LogicalControlCore()
        {
            foreach (var container in _ed513.ISOContainer)
            {

                try
                {
                    var isoDocument = IsoDocument.parseFromBytes(
                        Convert.FromBase64String(container.ISODocument),
                        IsoAttributesParser
                        );
                    // Declared and parsed format types must match exactly; otherwise both values
                    // go into the message.
                    if (isoDocument.formatType != container.FormatType)
                    {
                        AddMessage(string.Format(Resource.beltatraCommWrongIsoFormatType, isoDocument.formatType, container.FormatType));
                    }
                }
                catch (XmlSchemaException ex)
                {
                    AddMessage(string.Format(Resource.beltatraCommSwiftMXContainerValidationError + container.TerminalSessionNum + ": " + ex.Message, GetEdNameString()));
                }

            }
        }
    }
}
