using System;
using obveza.Transport.Properties;
using obveza.Transport.SvkMqInteraction;

namespace obveza.Transport.Http
{
    /// <summary>
    /// Main and reserve "host:port" of the SVK HTTP server; a host switch keeps the address's
    /// scheme and path.
    /// </summary>
    public class HttpUrlReserveList : AHostReserveList
    {
        public HttpUrlReserveList(string main_address, string reserved_addresses) : base(main_address, reserved_addresses)
        {
        }

        /// <summary>
        /// "host:port" of an address such as "http://host:port/path" (the scheme may be left out).
        /// </summary>
        public static string GetHostFromAddress(string address)
        {
            var url = ToHttpUrl(address);
            return string.Format("{0}:{1}", url.Host, url.Port);
        }

        /// <summary>
        /// The HTTP address inside a "svk-http://" uri or an address from the configuration.
        /// </summary>
        internal static Uri ToHttpUrl(string address)
        {
            var text = (address ?? "").Trim();
            if (text.StartsWith("svk-http://", StringComparison.OrdinalIgnoreCase))
                text = text.Substring("svk-http://".Length);
            if (!text.Contains("://"))
                text = "http://" + text;
            if (!Uri.TryCreate(text, UriKind.Absolute, out var url) || string.IsNullOrEmpty(url.Host)
                || (url.Scheme != Uri.UriSchemeHttp && url.Scheme != Uri.UriSchemeHttps))
                throw new SvkTransportException(Resources.trnsWrongHTTPAddressException);
            return url;
        }

        /// <summary>
        /// The url on another host, given as "host" or "host:port" (without a port the url's own
        /// port stays).
        /// </summary>
        internal static Uri ChangeHost(Uri url, string host)
        {
            var hostParts = host.Split(':');
            var builder = new UriBuilder(url) { Host = hostParts[0] };
            if (hostParts.Length > 1 && int.TryParse(hostParts[1], out var port))
                builder.Port = port;
            return builder.Uri;
        }
    }
}
