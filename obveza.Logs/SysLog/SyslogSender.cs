/*
 * Owns the transport chosen from the settings and hands it to Syslog and SyslogManager through the
 * internal Transport property. Disposing the sender disposes the transport. The transport is
 * created, and for TCP connected, in the constructor, so a connection failure surfaces as an
 * exception from it.
 */
using System;
using obveza.Logs.SysLog.Serialization;
using obveza.Logs.SysLog.Transport;

namespace obveza.Logs.SysLog
{

    public class SyslogSender : IDisposable
    {

        #region Fields

        private readonly ISyslogMessageSender _transport;

        #endregion Fields

        #region Constructors

        public SyslogSender(SysLogSettingsTransport parTransport, string parHost, int parPort)
        {
            switch (parTransport)
            {
                case SysLogSettingsTransport.UDP:
                    _transport = new SyslogUdpSender(parHost, parPort);
                    break;

                // SyslogTcpSender's constructor defaults to octet counting, so plain TCP switches
                // to non-transparent framing right after construction. TCP_OctetCounting sets that
                // same default again.
                case SysLogSettingsTransport.TCP:
                    _transport = new SyslogTcpSender(parHost, parPort);
                    ((SyslogTcpSender)_transport).messageTransfer = MessageTransfer.NonTransparentFraming;
                    break;

                case SysLogSettingsTransport.TCP_OctetCounting:
                    _transport = new SyslogTcpSender(parHost, parPort);
                    ((SyslogTcpSender)_transport).messageTransfer = MessageTransfer.OctetCounting;
                    break;

                default:
                    throw new NotSupportedException();
            }
        }

        #endregion Constructors

        #region Properties

	    internal ISyslogMessageSender Transport
	    {
		    get { return _transport; }
	    }

	    #endregion Properties

        #region Methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _transport.Dispose();
            }
        }

	    #endregion Methods
    }
}
