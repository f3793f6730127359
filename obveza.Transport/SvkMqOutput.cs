/*
 * Sends outgoing messages to the СВК over MQ through an injected ISvkWriter, wrapping each write
 * in a retry loop that logs failures, keeps the last error text in the result, and reports connect
 * or disconnect to the base source. Closing also closes the writer when it is an ASvkMqWriter.
 */
using System;
using System.IO;
using obveza.Logs;
using obveza.Transport.Properties;
using obveza.Transport.SvkMqInteraction;

namespace obveza.Transport
{
    /// <summary>
    /// Выгрузка в СВК
    /// </summary>
    public class SvkMqOutput : ASvkMessageSender
    {
        private readonly ISvkWriter _writer;

        #region Переопределенные методы
        public override string UriSource { get { return _writer.UriSource; } }

        public SvkMqOutput(string uri, GateParameters gate_parameters, ISvkWriter writer) :
            base(uri, gate_parameters) { _writer = writer; }

        public override ASendResult Put(AOutcomingMessage item)
        {
            SvkSendResult result = new SvkSendResult();
            // The file is read once before the retries, so each attempt sends the same in-memory
            // data.
            if (item.DataInFile)
            {
                item.Data = File.ReadAllBytes(item.Id);
            }

            // For example, with attempCount 3 a write failing twice and then succeeding leaves
            // Processed true and Msg holding the second error's text.
            for (int i = attempCount; i > 0; i--)
            {
                try
                {
                    _writer.write(item, result);
                    result.Processed = true;
                    processConnect();
                }
                catch (Exception e)
                {
                    ObvezaLog.Print(LogMsgTypes.Sys_Error, gateName + " : wmq.put", e.Message);
                    ObvezaLog.Print(LogMsgTypes.Sys_Exception, gateName + " - wmq.put", e.ToString());
                    result.Msg = e.Message;
                    // Between attempts waitOrTerminate(5) is asked; a true answer returns the
                    // result right away with Processed still false.
                    if (i > 1) {
                        if (waitOrTerminate(5))
                        {
                            return result;
                        }
                    } else { // попытки кончились
                        // Only the final failed attempt reports a disconnect; the result is still
                        // returned rather than an exception thrown.
                        processDisconnect(e);
                    }

                    continue;
                }
                break;
            }
            return result;
        }

        public override void Close()
        {
            base.Close();
            (_writer as ASvkMqWriter)?.Close();
        }
        #endregion
    }
}
