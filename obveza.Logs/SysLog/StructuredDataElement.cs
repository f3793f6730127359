/*
 * Holds one structured-data element: an SD-ID built from the static SdIdPrefix, a fixed name and
 * the enterprise number, plus a name-to-value parameter dictionary. One constructor fills user,
 * address, time, action and optional file name fields; the other wraps a single message text.
 */
using System.Collections.Generic;

namespace obveza.Logs.SysLog
{
    public class StructuredDataElement
    {
        #region Constants
        
        public const string DEFAULT_PARSDID = "SDID";
        
        public const string DEFAULT_PARSDID_MESSAGE_PART = "MsgSDID";

        /// <summary>
        /// Joined as name@number. With the default prefix the SD-ID is "obvezaSDID@32474".
        /// </summary>
        public const string DEFAULT_PRIVATE_ENTERPRISE_NUMBER = "32474";

        #endregion Constants

        #region Fields

        private readonly string _sdId;

        private readonly Dictionary<string, string> _parameters;

        #endregion Fields

        #region Constructors

        public StructuredDataElement(
            string parUserName, string parIPAddress, string parFileName,
            string parTimeStamp, string parAction)
        {
            // The prefix is read here at construction, so changing SdIdPrefix later affects only
            // elements created afterwards.
            _sdId = SdIdPrefix + DEFAULT_PARSDID +
                    "@" + DEFAULT_PRIVATE_ENTERPRISE_NUMBER;
            _parameters = new Dictionary<string, string>
            {
                {"userName", parUserName},
                {"ip", parIPAddress},
                {"time", parTimeStamp},
                {"action", parAction}
            };

            // A null or empty file name leaves out the fileName key entirely. The other four keys
            // are always present, even when their values are null.
            if (!string.IsNullOrEmpty(parFileName))
            {
                _parameters.Add("fileName", parFileName);
            }
        }

        public StructuredDataElement(string parMessage)
        {
            // With the default prefix this gives "obvezaMsgSDID@32474".
            _sdId = SdIdPrefix + DEFAULT_PARSDID_MESSAGE_PART +
                    "@" + DEFAULT_PRIVATE_ENTERPRISE_NUMBER;
            _parameters = new Dictionary<string, string>
            {
                {"message", parMessage}
            };
        }

        #endregion Constructors

        #region Properties

        public string SdID
        {
            get { return _sdId; }
        }
        
        /// <summary>
        /// The live dictionary is returned, so a caller that edits it changes this element's
        /// parameters.
        /// </summary>
        public Dictionary<string, string> Parameters
        {
            get { return _parameters; }
        }

        public static string SdIdPrefix { get; set; } = "obveza";

        #endregion Properties
    }
}
