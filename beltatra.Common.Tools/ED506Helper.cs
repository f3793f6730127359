/*
 * Checks the ISO containers of an ED506 in two passes. ValidateContainers decodes each base64
 * ISODocument and validates it against the ISO schema. LogicalControlCore, run through
 * LogicalControl, parses the same bytes with a shared attributes parser and compares the parsed
 * format type with the container's FormatType. Both passes record problems in the inherited
 * message list and go on to the next container. A string that is not valid base64 raises
 * FormatException, which neither pass catches.
 */
using syvelio.Ufebs;
using obveza.Ufebs;
using beltatra.Common.Tools.Properties;
using System;
using System.IO;
using System.Xml.Schema;

namespace beltatra.Common.Tools
{
    public class ED506Helper : LogicControlHelper, IContainerValidator
    {
        private readonly ED506 _ed506;

        public ED506Helper(ED506 ed506) : base("ED506", ed506?.EDNo ?? "-?-")
        {
            _ed506 = ed506;
        }

        public bool ValidateContainers(string logFileName, bool strong)
        {
            foreach (IsoContainer item in _ed506.ISOContainer)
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
            // Any message in the shared list makes this false, including ones LogicalControlCore
            // added if it ran first.
            return !HasErrors();
        }

        /// <summary>
        /// Static, so every ED506Helper reuses one parser instance.
        /// </summary>
        private static readonly Iso20022AttributesParser IsoAttributesParser = new Ed506IsoAttributesParser();

        protected override void LogicalControlCore()
        {
            foreach (IsoContainer container in _ed506.ISOContainer)
            {
                try
                {
                    var isoDocument = IsoDocument.parseFromBytes(
                        Convert.FromBase64String(container.ISODocument),
                        IsoAttributesParser
                        );
                    // On a mismatch, the parsed value is formatted first and the declared
                    // FormatType second, and the loop continues.
                    if (isoDocument.formatType != container.FormatType)
                    {
                        AddMessage(string.Format(Resource.beltatraCommWrongIsoFormatType, isoDocument.formatType, container.FormatType));
                    }
                }
                catch (XmlSchemaException ex)
                {
                    // Parse failures are reported in the same wording as schema failures in
                    // ValidateContainers.
                    AddMessage(string.Format(Resource.beltatraCommSwiftMXContainerValidationError + container.TerminalSessionNum + ": " + ex.Message, GetEdNameString()));
                }
            }
        }
    }
}
