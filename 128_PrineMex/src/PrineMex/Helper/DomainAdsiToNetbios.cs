using System;
using System.Collections.Generic;
using PrineMex.Utilities.ELinq;

namespace PrineMex.Helper
{
    /// <summary>
    /// Singleton-style store for the ADSI-path to NetBIOS domain-name mapping.
    /// </summary>
    public static class DomainAdsiToNetbios
    {
        /// <summary>
        /// Lookups ignore case, so paths differing only in letter case share one entry.
        /// </summary>
        private static readonly Dictionary<string, string> _map =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static readonly object _lock = new object();

        /// <summary>
        /// Returns the NetBIOS domain name for the specified ADSI path, or null
        /// if the path is not in the map or if the map has not been populated.
        /// </summary>
        public static string? GetDomainNetBios(string adsiPath)
        {
            if (string.IsNullOrWhiteSpace(adsiPath))
            {
                return null;
            }

            // The same lock guards readers and the replace, so a reader never sees a half-filled
            // map.
            lock (_lock)
            {
                return _map.ContainsKey(adsiPath) ? _map[adsiPath] : null;
            }
        }

        /// <summary>
        /// Replaces the entire ADSI-path-to-NetBIOS mapping with the supplied
        /// dictionary. The entries are copied so the caller can safely reuse or
        /// mutate its own instance afterwards.
        /// </summary>
        public static void SetDomainAdsiToNetbios(Dictionary<string, string> domainAdsiToNetbios)
        {
            lock (_lock)
            {
                // Cleared before filling, so entries absent from the new mapping stop resolving.
                _map.Clear();
                _map.AddRange(domainAdsiToNetbios, true);
            }
        }
    }
}
