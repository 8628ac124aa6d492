using System;

namespace LS
{
    public static partial class General
    {
        /// <summary>Whether the computer's domain is a workgroup rather than a domain (none, or the default workgroup name).</summary>
        public static bool IsWorkgroupName(string domain) =>
            string.IsNullOrWhiteSpace(domain) || domain.Trim().Equals("WORKGROUP", StringComparison.OrdinalIgnoreCase);
    }
}
