using System;
using System.Collections.Generic;
using obveza.Logs;
using obveza.Transport.Properties;
using obveza.Transport.SvkMqInteraction;

namespace obveza.Transport
{
    /// <summary>
    /// Приёмка из СВК. Буферизация
    /// </summary>
    public class BufferedSvkMqInput : ABufferedSvkMessageReceiver
    {
        private readonly IReader _reader;

        /// <summary>
        /// The address is taken from the reader, so it reflects the reader's current host.
        /// </summary>
        public override string UriSource { get { return _reader.UriSource; } }

        public BufferedSvkMqInput(string uri, GateParameters gate_parameters, IReader reader) :
            base(uri, gate_parameters) { _reader = reader; }

        /// <summary>
        ///     Считывает новые сообщения
        /// </summary>
        /// <returns>List<SourceItem> - Список сообщений с метаинформацией</returns>
        /// <exception cref="SvkTransportException">
        ///     <list type="bullet">
        ///     <item>В случае если не удастся получить доступ к СВК</item>
        ///     <item>проблемы с полисом защиты при чтении файла сообщения из Очереди</item>
        ///     <item>прочие ошибки при получении списка сообщений</item>
        /// </list>
        /// </exception>
        public override List<SourceItem> browse() {
            // Starts empty, so a failed or terminated browse returns an empty list instead of
            // null.
            List<SourceItem> sourceItems = new List<SourceItem>();

            for (int i = attempCount; i > 0; i--) {
                try {
                    var res = _reader.BrowseAll();
                    // A null result from the reader keeps the empty list.
                    if (res != null) {
                        sourceItems = res;
                    }

                    // Reported as connected only after a successful browse.
                    processConnect();
                }
                catch (Exception e)
                {
                    ObvezaLog.Print(LogMsgTypes.Sys_Error, gateName + " : wmq.browse", e.Message);
                    ObvezaLog.Print(LogMsgTypes.Sys_Exception, gateName + " - wmq.browse", e.ToString());
                    // A 5-unit wait happens between attempts. A true result from waitOrTerminate
                    // returns whatever was collected so far.
                    if (i > 1) { // есть резервная попытка
                        if (waitOrTerminate(5)) {
                            return sourceItems;
                        }
                    } else { // попытки кончились
                        // The disconnect state is raised only after the last attempt fails. No
                        // exception leaves this method.
                        processDisconnect(e);
                    }

                    continue;
                }
                break;
            }

            ObvezaLog.PrintArgs(LogMsgTypes.Sys_Exception, gateName + " - wmq.browse", "Получен список из {0} сообщений", sourceItems.Count);
            return sourceItems;
        }

        /// <summary>
        ///     Получает данные сообщения item
        /// </summary>
        /// <param name="item">Сообщение, для которого необходимо получить данные</param>
        /// <returns>Результат получения данных</returns>
        /// <exception cref="SvkTransportException">
        ///     <list type="bullet">
        ///     <item>В случае если не удастся получить доступ к СВК</item>
        ///     <item>проблемы с полисом защиты при чтении файла сообщения из Очереди</item>
        ///     <item>прочие ошибки при получении данных сообщения</item>
        /// </list>
        /// </exception>
        public override GetMessageDataResult getData(SourceItem item)
        {
            // DataRead stays false unless a Read call finishes without throwing, which lets
            // callers tell a failed read from success.
            GetMessageDataResult result = new GetMessageDataResult();
            // Item data is reset before reading, so a failed read leaves an empty array instead of
            // stale bytes.
            item.Data = new byte[0];

            for (int i = attempCount; i > 0; i--)
            {
                try
                {
                    // Read returns false for an empty message, but DataRead is still set to true
                    // because only exceptions count as failures.
                    _reader.Read(item, result);
                    result.DataRead = true;
                }
                catch (Exception e)
                {
                    ObvezaLog.Print(LogMsgTypes.Sys_Error, gateName + " : wmq.getData", e.Message);
                    ObvezaLog.Print(LogMsgTypes.Sys_Exception, gateName + " - wmq.getData", e.ToString());
                    if (i > 1 && waitOrTerminate(5))
                    {
                        return result;
                    }

                    continue;
                }
                break;
            }
            return result;
        }

        /// <summary>
        /// Same retry pattern as SvkMqInput.Delete: errors are logged and swallowed.
        /// </summary>
        public override void Delete(SourceItem item)
        {
            for (int i = attempCount; i > 0; i--)
            {
                try
                {
                    _reader.Delete(item);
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
            base.Close();
            (_reader as ASvkMqReader)?.Close();
        }
    }
}
