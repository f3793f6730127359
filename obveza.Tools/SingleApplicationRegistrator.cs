/*
 * Keeps one running instance per product by holding a TCP listener on a fixed loopback port.
 * TryToRegister throws ObvezaApplicationException when the port is already listened on or the
 * product name is unknown. Unregister stops the listener.
 */
using obveza.Tools.Properties;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace obveza.Tools
{
    public class SingleApplicationRegistrator
    {
        public const string ARMS_PRODUCT_NAME = "arms";
        public const string OEV_PRODUCT_NAME = "oev";

        private ISingleApplicationRegistrator _singleApplicationChecker;

        public void TryToRegister(string productName)
        {
            // The checker is created on first registration and reused afterwards.
            if (_singleApplicationChecker == null)
                _singleApplicationChecker = new LinuxSingleApplicationChecker();
            // An unknown product name also returns false, so it raises the same multiple-launch
            // exception.
            if (!_singleApplicationChecker.TryToRegister(productName))
                throw new ObvezaApplicationException(Resource.obvezaMultipleLaunchException);
        }

        public void Unregister()
        {
            _singleApplicationChecker?.Unregister();
        }

        private class LinuxSingleApplicationChecker : ISingleApplicationRegistrator
        {
            private const int ARMS_PORT_NUMBER = 55555;
            private const int OEV_PORT_NUMBER = 55556;
            private TcpListener tcpListener;

            public bool TryToRegister(string productName)
            {
                int listeningPortNumber;
                switch (productName)
                {
                    case ARMS_PRODUCT_NAME:
                        listeningPortNumber = ARMS_PORT_NUMBER;  
                        break;
                    case OEV_PRODUCT_NAME:
                        listeningPortNumber = OEV_PORT_NUMBER;
                        break;
                    default: return false;
                }

                // Every active listener on any local address is checked, so another process using
                // the port blocks registration too.
                foreach (var activeTcpConnection in IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners())
                    //https://stackoverflow.com/questions/10617265/c-sharp-check-if-a-port-number-is-in-use
                    if (activeTcpConnection.Port == listeningPortNumber)
                        return false;
                // The loopback literal is resolved through DNS, and the first returned address is
                // bound.
                IPAddress localIPAddress = System.Net.Dns.GetHostEntry("127.0.0.1").AddressList[0];
                tcpListener = new TcpListener(localIPAddress, listeningPortNumber);
                tcpListener.Start();
                return true;
            }


            public void Unregister()
            {
                tcpListener?.Stop();
                // Clearing the field makes a second Unregister a no-op.
                tcpListener = null;
            }
        }
    }
}
