// Firstrun/AdminCredentials.aspx: the data the built-in admin credential step shows (the server it runs on).
// Firstrun/Default.aspx: the wizard's view model; Firstrun/IpRangesData.aspx: this machine's interfaces as first IP ranges.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Web;
using LS.Models;
using LS.Models.ViewModels;

namespace LS.WS
{
    public static class FirstRun
    {
        public static void GetFirstRunBuiltInCredentialNecessaryData(ref string serverName)
        {
            serverName = Environment.MachineName;
        }

        /// <summary>?classic=1 picks on-premises management (the management type step is left out); the steps are those with a page.</summary>
        public static FirstRunViewModel Load()
        {
            var request = HttpContext.Current.Request;
            var model = new FirstRunViewModel
            {
                Classic = request["classic"] == "1",
                ClassicOption = request["classic"] == "1",
                AdvancedScanningConfig = request["advanced"] == "1",
                IsCloudTokenFileFound = System.IO.File.Exists(HttpContext.Current.Server.MapPath("~/App_Data/cloudtoken")),
                IsLicenseFilledIn = !string.IsNullOrEmpty(License.Load().Key),
                AreAdminCredentialsFilledIn = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysBuiltInAdmin")) > 0,
                ServerName = Environment.MachineName,
            };
            model.AllPages = FirstRunPages.AllPossibleFirstRunPages.Where(p => p.Page != "").ToList();
            return model;
        }

        /// <summary>Each up IPv4 interface (loopback aside) with the range of its subnet, network and broadcast address left out.</summary>
        public static List<InitialNetworkInterface> GetInterfaces()
        {
            var result = new List<InitialNetworkInterface>();
            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                foreach (var address in nic.GetIPProperties().UnicastAddresses)
                {
                    if (address.Address.AddressFamily != AddressFamily.InterNetwork || address.IPv4Mask == null) continue;
                    uint ip = ToUInt(address.Address), mask = ToUInt(address.IPv4Mask);
                    uint network = ip & mask, broadcast = network | ~mask;
                    bool hasHosts = broadcast - network > 1;
                    result.Add(new InitialNetworkInterface
                    {
                        InterfaceId = result.Count + 1,
                        Name = nic.Name,
                        IpStart = ToAddress(hasHosts ? network + 1 : network).ToString(),
                        IpEnd = ToAddress(hasHosts ? broadcast - 1 : broadcast).ToString(),
                    });
                }
            }
            return result;
        }

        private static uint ToUInt(IPAddress address)
        {
            var b = address.GetAddressBytes();
            return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
        }

        private static IPAddress ToAddress(uint value) =>
            new IPAddress(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
    }
}
