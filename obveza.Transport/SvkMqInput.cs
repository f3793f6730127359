/*
 * Receives messages from the СВК over MQ by direct reading: ASvkMessageReceiver supplies
 * GetNextItem, which reads the first message through the injected reader, while this class names
 * the protocol "wmq", retries deletes, and closes the reader together with the base source.
 */
using System;
using obveza.Logs;
using obveza.Transport.Properties;
using obveza.Transport.SvkMqInteraction;

namespace obveza.Transport
{
    /// <summary>
    /// Приёмка из СВК. Прямое чтение
    /// </summary>
    public class SvkMqInput : ASvkMessageReceiver
    {
        #region Переопределенные методы
        protected override string ProtocolName {
            get { return "wmq"; }
        }

        public SvkMqInput(string uri, GateParameters gate_parameters, IReader reader) :
            base(uri, gate_parameters, reader) { }

        public override void Delete(SourceItem item)
        {
            // Tries up to attempCount times; a success breaks out, a failure is logged and retried
            // unless waitOrTerminate(5) returns true. If the last attempt fails, the method
            // returns without throwing.
            for (int i = attempCount; i > 0; i--)
            {
                try
                {
                    Reader.Delete(item);
                }
                catch (Exception e)
                {
                    ObvezaLog.Print(LogMsgTypes.Sys_Error, gateName + " : wmq.delete", e.Message);
                    ObvezaLog.Print(LogMsgTypes.Sys_Exception, gateName + " - wmq.delete", e.ToString());
                    if (i > 1 && waitOrTerminate(5))
                    {
                        break;
                    }

                    continue;
                }

                break;
            }
        }

        public override void Close()
        {
            // The reader is closed only when it is an ASvkMqReader, which owns the MQ connection.
            base.Close();
            (Reader as ASvkMqReader)?.Close();
        }
        #endregion
    }
}
