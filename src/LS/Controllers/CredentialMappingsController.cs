// The scanning credentials mapped to targets (tsysIPRangeCredentials, tsysDomainCredentials, tsysUniqueWindowsCredentials,
// tsysUniqueIpCredentials): "kind: target" → the mapping with its credentials in priority order.
using System;
using System.Collections.Generic;
using System.Data;
using LS.Enums;
using LS.Models;

namespace LS.Controllers
{
    public static class CredentialMappingsController
    {
        public static Dictionary<string, CredentialMapping> GetClonedCachedCredentialMappings()
        {
            var mappings = new Dictionary<string, CredentialMapping>();
            foreach (DataRow r in DB.ExecuteDataset(
                         "SELECT m.kind, m.target, c.CredID, c.Credname, c.Credtype, m.Priority FROM (" +
                         " SELECT " + (int)CredentialMappingType.IPRange + " AS kind, CAST(IprangeID AS CHAR) AS target, CredID, Priority FROM tsysIPRangeCredentials" +
                         " UNION ALL SELECT " + (int)CredentialMappingType.Domain + ", Domain, CredID, Priority FROM tsysDomainCredentials" +
                         " UNION ALL SELECT " + (int)CredentialMappingType.Windows + ", AssetUnique, CredID, Priority FROM tsysUniqueWindowsCredentials" +
                         " UNION ALL SELECT " + (int)CredentialMappingType.IP + ", IpAddress, CredID, Priority FROM tsysUniqueIpCredentials) m" +
                         " JOIN tsysCredentials c ON c.CredID = m.CredID ORDER BY m.kind, m.target, m.Priority").Rows)
            {
                var type = (CredentialMappingType)Convert.ToInt32(r["kind"]);
                var key = Extensions.EnumExtension.GetDescription(type) + ": " + r["target"];
                if (!mappings.TryGetValue(key, out var mapping))
                    mappings[key] = mapping = new CredentialMapping { Type = type, ItemID = r["target"].ToString(), Mapping = r["target"].ToString() };
                var id = Convert.ToInt32(r["CredID"]);
                mapping.Credentials[mapping.Credentials.Count] = new MappingCredential
                    { CredID = id, Name = r["Credname"].ToString(), Type = (CredentialType)Convert.ToInt32(r["Credtype"]), Priority = Convert.ToInt32(r["Priority"]) };
            }
            return mappings;
        }
    }
}
