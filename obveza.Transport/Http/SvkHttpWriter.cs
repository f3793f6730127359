using System;
using System.Net.Http;
using obveza.Transport.Helpers;
using obveza.Transport.SvkMqInteraction.Transport;

namespace obveza.Transport.Http
{
    /// <summary>
    /// Posts messages to the SVK server's queue over HTTP, as SvkMqWriter puts them over MQ.
    /// </summary>
    public class SvkHttpWriter : SvkHttpTransport, ISvkWriter
    {
        public SvkHttpWriter(string uri, IHttpConnection connection, HttpUrlReserveList host_reserve_list) :
            base(uri, connection, host_reserve_list)
        {
        }

        public bool write(AOutcomingMessage item, SvkSendResult result)
        {
            var startTime = DateTime.UtcNow;
            // Info messages travel in the same DIME package as over MQ; others as their bytes.
            var data = item is InfoToSvkMessage info ? SvkMqWriter.writeInfo(info) : DataParsers.GetBytesData(item);
            result.Length = data.Length;
            callMethodWithConnection(() => Send(HttpMethod.Post, null, data, item.Format).Dispose());
            result.TimeOfOperation = DateTime.UtcNow - startTime;
            return true;
        }
    }
}
