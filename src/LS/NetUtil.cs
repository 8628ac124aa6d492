using System.Net.NetworkInformation;

namespace LS
{
    public static class NetUtil
    {
        /// <summary>This machine belongs to a (DNS/Windows) domain.</summary>
        public static bool IsInDomain() => !string.IsNullOrEmpty(IPGlobalProperties.GetIPGlobalProperties().DomainName);
    }
}
