using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using obveza.Logs;
using obveza.Transport.Helpers;
using obveza.Transport.Properties;

namespace obveza.Transport.Http
{
    /// <summary>
    /// Reads the SVK server's queue over HTTP, as ASvkMqReader does over MQ.
    /// </summary>
    public class SvkHttpReader : SvkHttpTransport, IReader
    {
        public SvkHttpReader(string uri, IHttpConnection connection, HttpUrlReserveList host_reserve_list) :
            base(uri, connection, host_reserve_list)
        {
        }

        /// <summary>
        /// The queue's messages, without taking them; Id and Object are the server's id.
        /// </summary>
        public List<SourceItem> BrowseAll()
        {
            string list = null;
            callMethodWithConnection(() =>
            {
                using (var response = Send(HttpMethod.Get))
                    list = Encoding.UTF8.GetString(response.GetData());
            });

            return list.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(id => new SourceItem { Id = id, Object = id }).ToList();
        }

        /// <summary>
        /// The first message with its data, or null. An empty message is removed and reported as
        /// no message, so that it cannot block the next read.
        /// </summary>
        public SourceItem ReadFirst(GetMessageDataResult result)
        {
            var item = BrowseAll().FirstOrDefault();
            if (item == null)
                return null;
            if (Read(item, result))
                return item;

            ObvezaLog.Print(LogMsgTypes.Sys_Warning, "SvkHttpReader.ReadFirst", Resources.trnsLogGotEmptyMessage);
            Delete(item);
            return null;
        }

        /// <summary>
        /// Reads the item's message: false when it has no data (the message stays).
        /// </summary>
        public bool Read(SourceItem item, GetMessageDataResult result)
        {
            var start = DateTime.UtcNow;
            byte[] data = null;
            callMethodWithConnection(() =>
            {
                using (var response = Send(HttpMethod.Get, item.Id))
                {
                    data = response.GetData();
                    item.Format = (response.GetHeader(FormatHeader) ?? "").Trim();
                }
            });

            if (data.Length == 0)
                return false;

            DataParsers.ParseData(item, data);
            result.TimeOfOperation = DateTime.UtcNow - start;
            return true;
        }

        /// <summary>
        /// False when the server refuses (e.g. the message is gone); a server that cannot be
        /// reached throws.
        /// </summary>
        public bool Delete(SourceItem item)
        {
            try
            {
                callMethodWithConnection(() => Send(HttpMethod.Delete, item.Id).Dispose());
                return true;
            }
            catch (SvkTransportException e)
            {
                ObvezaLog.Print(LogMsgTypes.Sys_Warning, "Delete", e.Message);
                return false;
            }
        }
    }
}
