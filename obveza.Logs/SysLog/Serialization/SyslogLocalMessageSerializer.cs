/*
 * Writes a plain text form of a syslog message: the parameter values of its first Message element
 * are joined with ": " and encoded with the configured Encoding, with no header fields. The shared
 * base class computes the syslog priority value from facility and severity.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace obveza.Logs.SysLog.Serialization
{
    internal class SyslogLocalMessageSerializer : SyslogMessageSerializerBase, ISyslogMessageSerializer
    {
        #region Constructors

        public SyslogLocalMessageSerializer()
            : this(false)
        {
        }

        public SyslogLocalMessageSerializer(bool parUseBOM)
        {
            Encoding = new UTF8Encoding(parUseBOM);
        }

        #endregion Constructors

        #region Properties

        public Encoding Encoding { get; set; }

        #endregion Properties

        #region Methods

        public void Serialize(SyslogMessage parMessage, Stream parStream)
        {
            // A null Message or an empty sequence yields no values. An element from the
            // single-text constructor has one value, so the output is just that text.
            String[] valuesStrings = parMessage.Message?.FirstOrDefault()?.Parameters.Values.ToArray() ?? new string[] { };

            string tagMsg = String.Join(": ", valuesStrings);

            // Nothing is written to the stream when the joined text is empty.
            if (!String.IsNullOrEmpty(tagMsg))
            {
                byte[] serialized = this.Encoding.GetBytes(tagMsg);
                parStream.Write(serialized, 0, serialized.Length);
            }
        }
        #endregion Methods
    }
}

namespace obveza.Logs.SysLog.Serialization
{
    internal abstract class SyslogMessageSerializerBase
    {
        #region Methods

        protected virtual int calculatePriority(Facility facility, Severity severity)
        {
            // Example: facility value 1 and severity value 3 give 1 * 8 + 3 = 11.
            return ((int)facility) * 8 + ((int)severity);
        }

        #endregion Methods
    }
}
