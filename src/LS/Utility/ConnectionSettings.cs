// WR-5: outgoing connection settings, applied before the news widget reads its feed over HTTPS.
using System.Net;

namespace LS.Utility
{
    public static class ConnectionSettings
    {
        /// <summary>Lets outgoing HTTPS connections use TLS 1.2 besides what the runtime already allows.</summary>
        public static void CheckAndEnableTlsSslForOutgoingConnections()
        {
            if ((ServicePointManager.SecurityProtocol & SecurityProtocolType.Tls12) == 0)
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }
    }
}
