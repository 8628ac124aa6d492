// The credential mappings list of the credentials page (Scanning/Credentials/CredentialsMappings.aspx?page=&mappingssort=
// &mappingsorder=&mappingtypefilter=&mappingtargetfilter=), from the tables the scanning service reads: the credentials mapped to
// a domain, an IP range (tsysIPScanRanges), an IP address and a Windows computer, in their priority order. Item1: the number of
// mappings the filters leave; Item2: 100 of them a page, keyed "type|item".
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Models;

namespace LS.CF
{
    public static class CredentialsMappings
    {
        public static void Load(object sender, EventArgs e, ref Tuple<int, Dictionary<string, CredentialMapping>> credentialMappings, ref bool migrateToNetworkDiscovery)
        {
            var request = HttpContext.Current.Request;
            User.Current().CheckRoleRedirect(Permission.Manage_Scanning);
            migrateToNetworkDiscovery = !(DB.ExecuteScalar("SELECT MigrateToNetworkDiscovery FROM tsysconfig") is DBNull);
            var sources = new[]
            {
                (CredentialMappingType.Domain, "SELECT m.Domain AS ItemID, m.Domain AS Mapping, m.CredID, m.Priority, c.Credname, c.Credtype FROM tsysDomainCredentials m JOIN tsysCredentials c ON c.CredID = m.CredID"),
                (CredentialMappingType.IPRange, "SELECT CAST(m.IprangeID AS CHAR) AS ItemID, CONCAT(r.Ipstart, ' - ', r.Ipend) AS Mapping, m.CredID, m.Priority, c.Credname, c.Credtype FROM tsysIPRangeCredentials m " +
                                                "JOIN tsysCredentials c ON c.CredID = m.CredID JOIN tsysIPScanRanges r ON r.IprangeID = m.IprangeID"),
                (CredentialMappingType.IP, "SELECT m.IpAddress AS ItemID, m.IpAddress AS Mapping, m.CredID, m.Priority, c.Credname, c.Credtype FROM tsysUniqueIpCredentials m JOIN tsysCredentials c ON c.CredID = m.CredID"),
                (CredentialMappingType.Windows, "SELECT m.AssetUnique AS ItemID, m.AssetUnique AS Mapping, m.CredID, m.Priority, c.Credname, c.Credtype FROM tsysUniqueWindowsCredentials m JOIN tsysCredentials c ON c.CredID = m.CredID"),
            };
            var mappings = new Dictionary<string, CredentialMapping>();
            foreach (var (type, sql) in sources)
                foreach (DataRow r in DB.ExecuteDataset(sql + " ORDER BY m.Priority").Rows)
                {
                    string key = (int)type + "|" + r["ItemID"];
                    if (!mappings.TryGetValue(key, out var mapping))
                        mappings[key] = mapping = new CredentialMapping { Type = type, ItemID = r["ItemID"].ToString(), Mapping = r["Mapping"].ToString() };
                    mapping.Credentials[mapping.Credentials.Count] = new MappingCredential
                        { CredID = Convert.ToInt32(r["CredID"]), Name = r["Credname"].ToString(), Type = (CredentialType)Convert.ToInt32(r["Credtype"]) };
                }
            int.TryParse(request["mappingtypefilter"], out int typeFilter);
            string target = request["mappingtargetfilter"] ?? "";
            var shown = mappings.Where(m => (typeFilter == 0 || (int)m.Value.Type == typeFilter) && m.Value.Mapping.IndexOf(target, StringComparison.OrdinalIgnoreCase) >= 0);
            Func<KeyValuePair<string, CredentialMapping>, string> sortKey = request["mappingssort"] == "2"
                ? (Func<KeyValuePair<string, CredentialMapping>, string>)(m => Extensions.EnumExtension.GetDescription(m.Value.Type)) : m => m.Value.Mapping;
            var sorted = (request["mappingsorder"] == "desc" ? shown.OrderByDescending(sortKey, StringComparer.OrdinalIgnoreCase) : shown.OrderBy(sortKey, StringComparer.OrdinalIgnoreCase)).ToList();
            int page = Math.Max(0, int.TryParse(request["page"], out int p) ? p : 0);
            credentialMappings = Tuple.Create(sorted.Count, sorted.Skip(page * 100).Take(100).ToDictionary(m => m.Key, m => m.Value));
        }
    }
}
