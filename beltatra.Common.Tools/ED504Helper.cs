/*
 * Checks the TSLC containers of an ED504: each base64 TSLCDocument is decoded and validated
 * against the TSLC schema, and schema errors are kept as messages in the inherited list.
 */
using syvelio.Ufebs;
using obveza.Ufebs;
using beltatra.Common.Tools.Properties;
using System;
using System.IO;
using System.Xml.Schema;

namespace beltatra.Common.Tools
{
    public class ED504Helper : LogicControlHelper, IContainerValidator
    {
        private readonly ED504 _ed504;

        /// <summary>
        /// A null document still gets a name, "ED504 # -?-", for use in messages.
        /// </summary>
        public ED504Helper(ED504 ed504) : base("ED504", ed504?.EDNo ?? "-?-")
        {
            _ed504 = ed504;
        }

        public bool ValidateContainers(string logFileName, bool strong)
        {
            foreach (TslcContainer item in _ed504.TSLCContainer)
            {
                try
                {
                    var documentBytes = Convert.FromBase64String(item.TSLCDocument);
                    XmlValidation.XmlValidators.TslcValidator.ValidateStream(new MemoryStream(documentBytes), strong, logFileName);
                }
                catch (XmlSchemaException ex)
                {
                    AddMessage(string.Format(Resource.beltatraCommSwiftMXContainerValidationError + item.TerminalSessionNum + ": " + ex.Message, GetEdNameString()));
                }
            }
            // True only when the inherited list is empty, so messages left from earlier calls and
            // not yet drained by LogControlMessages also make this false.
            return !HasErrors();
        }

        /// <summary>
        /// Empty, so LogicalControl reports only messages that ValidateContainers has already
        /// added.
        /// </summary>
        protected override void LogicalControlCore()
        {
        }
    }
}
