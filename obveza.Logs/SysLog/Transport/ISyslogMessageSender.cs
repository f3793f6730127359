using System;
using System.Collections.Generic;
using obveza.Logs.SysLog.Serialization;

namespace obveza.Logs.SysLog.Transport
{
    /// <summary>
    ///   Provides the methods for the syslog message transmitting over some network
    ///   protocol.
    /// </summary>
    internal interface ISyslogMessageSender : IDisposable
    {
        /// <summary>
        ///   Installs connction parameters.
        /// </summary>
        void Reconnect();

        /// <summary>
        ///   Sends <see cref="SyslogMessage"/> to default receiver.
        /// </summary>
        /// <param name="parMessage">
        ///   Message to send.
        /// </param>
        /// <param name="parSerializer">
        ///   Message serializer.
        /// </param>
        /// <exception cref="ArgumentException">
        ///   <paramref name="parMessage"/> is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        ///   <paramref name="parSerializer"/> is null.
        /// </exception>
        void Send(SyslogMessage parMessage, ISyslogMessageSerializer parSerializer);

        /// <summary>
        ///   Sends the specified group of <see cref="SyslogMessage"/> instances to
        ///   default receiver.
        /// </summary>
        /// <param name="parMessages">
        ///   Collection of messages to send.
        /// </param>
        /// <param name="parSerializer">
        ///   Message serializer.
        /// </param>
        /// <exception cref="ArgumentException">
        ///   <paramref name="parMessages"/> is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        ///   <paramref name="parSerializer"/> is null.
        /// </exception>
        void Send(IEnumerable<SyslogMessage> parMessages, ISyslogMessageSerializer parSerializer);
    }
}
