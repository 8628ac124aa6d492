/*
 * Represents a security identifier as a revision, a 32-bit identifier authority and a list of
 * 32-bit sub-authorities. It converts between the binary layout, the S-R-A-... string form and
 * two-letter short names. Each constructor feeds one of the two decoders, and that decoder sets
 * all three properties. The setters are private, so an instance keeps its values after
 * construction. WellKnownSidShortNames is built from WellKnownSids by key: a short name passed to
 * the constructor is expanded through it, and GetShortName maps a string back to a short name.
 */
using Miletra.Discovery.Common.Converters.ByteConverters;
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;


namespace Miletra.ActiveDirectoryScanning.SecurityParsing
{
    public class Sid
    {
        /// <summary>
        /// Stored as uint, but ToBinary writes it as a single byte, so only the low byte survives a
        /// round trip.
        /// </summary>
        public uint RevisionLevel { get; private set; }
        /// <summary>
        /// Held in 32 bits while the binary form reserves six bytes. The decoder reads only the
        /// last four, big-endian, and ToBinary writes zeros into the first two.
        /// </summary>
        public uint IdentifierAuthority { get; private set; }
        public List<uint> SubAuthorities { get; private set; } = [];


        /// <summary>
        /// Maps names to SID strings. ALL_SERVICES and NT_SERVICE_ALL share one value, so a lookup
        /// by value can match either key.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, string> WellKnownSids = new ReadOnlyDictionary<string, string>(new Dictionary<string, string>()
        {
            { "NULL", "S-1-0-0" },
            { "WORLD_AUTHORITY", "S-1-1" },
            { "EVERYONE", "S-1-1-0" },
            { "LOCAL_AUTHORITY", "S-1-2" },
            { "LOCAL", "S-1-2-0" },
            { "CONSOLE_LOGON", "S-1-2-1" },
            { "CREATOR_AUTHORITY", "S-1-3" },
            { "CREATOR_OWNER", "S-1-3-0" },
            { "CREATOR_GROUP", "S-1-3-1" },
            { "CREATOR_OWNER_SERVER", "S-1-3-2" },
            { "CREATOR_GROUP_SERVER", "S-1-3-3" },
            { "CREATOR_OWNER_RIGHTS", "S-1-3-4" },
            { "ALL_SERVICES", "S-1-5-80-0" },
            { "USER_MODE_DRIVERS", "S-1-5-84-0-0-0-0-0" },
            { "NON_UNIQUE_AUTHORITY", "S-1-4" },
            { "NT_AUTHORITY", "S-1-5" },
            { "DIALUP", "S-1-5-1" },
            { "NETWORK", "S-1-5-2" },
            { "BATCH", "S-1-5-3" },
            { "INTERACTIVE", "S-1-5-4" },
            { "SERVICE", "S-1-5-6" },
            { "ANONYMOUS", "S-1-5-7" },
            { "PROXY", "S-1-5-8" },
            { "ENTERPRISE_DOMAIN_CONTROLLERS", "S-1-5-9" },
            { "PRINCIPAL_SELF", "S-1-5-10" },
            { "AUTHENTICATED_USERS", "S-1-5-11" },
            { "RESTRICTED_CODE", "S-1-5-12" },
            { "WRITE_RESTRICTED_CODE", "S-1-5-33" },
            { "TERMINAL_SERVER_USERS", "S-1-5-13" },
            { "INTERACTIVE_LOGON", "S-1-5-14" }, // (S-1-5-14)
            { "ORGANIZATION", "S-1-5-15" },
            { "ORGANIZATION_IIS", "S-1-5-17" },
            { "LOCAL_SYSTEM", "S-1-5-18" },
            { "NT_AUTHORITY_LOCAL", "S-1-5-19" },
            { "NT_AUTHORITY_NETWORK", "S-1-5-20" },
            { "ADMINISTRATORS", "S-1-5-32-544" },
            { "USERS", "S-1-5-32-545" },
            { "GUESTS", "S-1-5-32-546" },
            { "POWER_USERS", "S-1-5-32-547" },
            { "ACCOUNT_OPERATORS", "S-1-5-32-548" },
            { "SERVER_OPERATORS", "S-1-5-32-549" },
            { "PRINT_OPERATORS", "S-1-5-32-550" },
            { "BACKUP_OPERATORS", "S-1-5-32-551" },
            { "REPLICATORS", "S-1-5-32-552" },
            { "NTLM_AUTHENTICATION", "S-1-5-64-10" },
            { "SCHANNEL_AUTHENTICATION", "S-1-5-64-14" },
            { "DIGEST_AUTHENTICATION", "S-1-5-64-21" },
            { "NT_SERVICE", "S-1-5-80" },
            { "NT_SERVICE_ALL", "S-1-5-80-0" },
            { "NT_VM", "S-1-5-83-0" },
            { "ALL_APP_PACKAGES", "S-1-15-2-1" },
            { "UNTRUSTED_MANDATORY_LEVEL", "S-1-16-0" },
            { "LOW_MANDATORY_LEVEL", "S-1-16-4096" },
            { "MEDIUM_MANDATORY_LEVEL", "S-1-16-8192" },
            { "MEDIUM_PLUS_MANDATORY_LEVEL", "S-1-16-8448" },
            { "HIGH_MANDATORY_LEVEL", "S-1-16-12288" },
            { "SYSTEM_MANDATORY_LEVEL", "S-1-16-16384" },
            { "PROTECTED_PROCESS_MANDATORY_LEVEL", "S-1-16-20480" },
            { "SECURE_PROCESS_MANDATORY_LEVEL", "S-1-16-28672" },
            { "BI_PRE2K_COMPATIBLE", "S-1-5-32-554" },
            { "BI_RDS_USERS", "S-1-5-32-555" },
            { "BI_NET_CFG_OPERATORS", "S-1-5-32-556" },
            { "BI_INC_FT_BUILDERS", "S-1-5-32-557" },
            { "BI_PERF_MON_USERS", "S-1-5-32-558" },
            { "BI_PERF_LOG_USERS", "S-1-5-32-559" },
            { "BI_WIN_AUTH_AG", "S-1-5-32-560" },
            { "BI_TS_LIC_SERVERS", "S-1-5-32-561" },
            { "BI_DIST_COM_USERS", "S-1-5-32-562" },
            { "BI_CERT_DCOM_USERS", "S-1-5-32-574" },
            { "BI_IIS_USERS", "S-1-5-32-568" },
            { "BI_CRYPTO_OPERATORS", "S-1-5-32-569" },
            { "BI_EVENT_LOG_READERS", "S-1-5-32-573" },
            { "BI_RDS_REMOTE_ACCESS_SERVERS", "S-1-5-32-575" },
            { "BI_RDS_ENPOINT_SERVERS", "S-1-5-32-576" },
            { "BI_RDS_MGMT_SERVERS", "S-1-5-32-577" },
            { "BI_HYPERV_ADMINS", "S-1-5-32-578" },
            { "BI_ACCESS_CONTROL_ASSISTANCE_OPS", "S-1-5-32-579" },
            { "BI_REMOTE_MANAGEMENT_USERS", "S-1-5-32-580" },
        });

        /// <summary>
        /// Must stay declared after WellKnownSids, because static fields initialize in declaration
        /// order and every value here is looked up in that table. A missing key makes the type fail
        /// on first use.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, string> WellKnownSidShortNames = new ReadOnlyDictionary<string, string>(new Dictionary<string, string>()
        {
            { "AA", WellKnownSids["BI_ACCESS_CONTROL_ASSISTANCE_OPS"] },
            { "AN", WellKnownSids["ANONYMOUS"] },
            { "AO", WellKnownSids["ACCOUNT_OPERATORS"] },
            { "AC", WellKnownSids["ALL_APP_PACKAGES"] },
            { "AU", WellKnownSids["AUTHENTICATED_USERS"] },
            { "BA", WellKnownSids["ADMINISTRATORS"] },
            { "BG", WellKnownSids["GUESTS"] },
            { "BO", WellKnownSids["BACKUP_OPERATORS"] },
            { "BU", WellKnownSids["USERS"] },
            { "CD", WellKnownSids["BI_CERT_DCOM_USERS"] },
            { "CG", WellKnownSids["CREATOR_GROUP"] },
            { "CO", WellKnownSids["CREATOR_OWNER"] },
            { "CY", WellKnownSids["BI_CRYPTO_OPERATORS"] },
            { "ED", WellKnownSids["ENTERPRISE_DOMAIN_CONTROLLERS"] },
            { "ER", WellKnownSids["BI_EVENT_LOG_READERS"] },
            { "ES", WellKnownSids["BI_RDS_ENPOINT_SERVERS"] },
            { "HA", WellKnownSids["BI_HYPERV_ADMINS"] },
            { "HI", WellKnownSids["HIGH_MANDATORY_LEVEL"] },
            { "IU", WellKnownSids["INTERACTIVE_LOGON"] },
            { "IS", WellKnownSids["BI_IIS_USERS"] },
            { "LS", WellKnownSids["NT_AUTHORITY_LOCAL"] },
            { "LU", WellKnownSids["BI_PERF_LOG_USERS"] },
            { "LW", WellKnownSids["LOW_MANDATORY_LEVEL"] },
            { "ME", WellKnownSids["MEDIUM_MANDATORY_LEVEL"] },
            { "MP", WellKnownSids["MEDIUM_PLUS_MANDATORY_LEVEL"] },
            { "MS", WellKnownSids["BI_RDS_MGMT_SERVERS"] },
            { "MU", WellKnownSids["BI_PERF_MON_USERS"] },
            { "NO", WellKnownSids["BI_NET_CFG_OPERATORS"] },
            { "NS", WellKnownSids["NT_AUTHORITY_NETWORK"] },
            { "NU", WellKnownSids["NETWORK"] },
            { "OW", WellKnownSids["CREATOR_OWNER_RIGHTS"] },
            { "PO", WellKnownSids["PRINT_OPERATORS"] },
            { "PS", WellKnownSids["PRINCIPAL_SELF"] },
            { "PU", WellKnownSids["POWER_USERS"] },
            { "RA", WellKnownSids["BI_RDS_REMOTE_ACCESS_SERVERS"] },
            { "RC", WellKnownSids["RESTRICTED_CODE"] },
            { "RD", WellKnownSids["BI_RDS_USERS"] },
            { "RE", WellKnownSids["REPLICATORS"] },
            { "RM", WellKnownSids["BI_REMOTE_MANAGEMENT_USERS"] },
            { "RU", WellKnownSids["BI_PRE2K_COMPATIBLE"] },
            { "SI", WellKnownSids["SYSTEM_MANDATORY_LEVEL"] },
            { "SO", WellKnownSids["SERVER_OPERATORS"] },
            { "SU", WellKnownSids["SERVICE"] },
            { "SY", WellKnownSids["LOCAL_SYSTEM"] },
            { "UD", WellKnownSids["USER_MODE_DRIVERS"] },
            { "WD", WellKnownSids["EVERYONE"] },
            { "WR", WellKnownSids["WRITE_RESTRICTED_CODE"] },
        });



        public Sid(byte[] sid)
        {
            DecodeFromBinary(sid);
        }

        public Sid(string sid)
        {
            // Accepts S, one revision digit, then 1 to 16 dash-separated groups of up to 10
            // digits, the first group being the authority; IgnoreCase also lets a lowercase s
            // through. Anything else is tried as a short name, case-insensitively: ba becomes BA
            // and decodes as S-1-5-32-544.
            if (Regex.IsMatch(sid, @"^S-\d(-\d{1,10}){1,16}$", RegexOptions.IgnoreCase))
            {
                DecodeFromString(sid);
            }
            else if (WellKnownSidShortNames.ContainsKey(sid.ToUpper()))
            {
                DecodeFromString(WellKnownSidShortNames[sid.ToUpper()]);
            }
            else
            {
                throw new ArgumentException($@"The value ""{sid}"" is not a valid.");
            }
        }


        public byte[] ToBinary()
        {
            // Layout: revision byte, sub-authority count byte, then two zero bytes that, together
            // with the next four, form the six-byte authority. Example, S-1-5-32-544 on a
            // little-endian host: 01 02 00 00 00 00 00 05, then 20 00 00 00 and 20 02 00 00, 16
            // bytes in all.
            byte[] sid = [(byte)RevisionLevel, (byte)SubAuthorities.Count, 0, 0];

            // Reversing the host-order bytes gives big-endian on a little-endian host, matching
            // the Endianness.Big read in DecodeFromBinary. Sub-authorities stay in host order,
            // matching the little-endian read there.
            sid = [.. sid.Concat(BitConverter.GetBytes(IdentifierAuthority).Reverse())];

            foreach (var i in SubAuthorities)
            {
                sid = [.. sid.Concat(BitConverter.GetBytes(i))];
            }

            return [.. sid];
        }


        public override string ToString()
        {
            // The dash before the sub-authorities is added only when there are some, so a SID with
            // none prints as S-1-5 rather than S-1-5-.
            return $"S-{RevisionLevel}-{IdentifierAuthority}{(SubAuthorities.Count > 0 ? '-' : string.Empty)}{string.Join("-", SubAuthorities)}";
        }

        /// <summary>
        /// Returns null when the string form is not among the short-name values. The reverse lookup
        /// scans the table twice, once for Contains and once for First.
        /// </summary>
        public string GetShortName()
        {
            var sid = ToString();

            string? shortName = null;

            if (WellKnownSidShortNames.Values.Contains(sid))
            {
                shortName = WellKnownSidShortNames.First(x => x.Value == sid).Key;
            }

            return shortName;
        }


        protected void DecodeFromBinary(byte[] sidBytes)
        {
            var sid = new Span<byte>(sidBytes);

            // Eight bytes cover the revision, the count and the six-byte authority. The full
            // length of 8 + 4 × count can be checked only after the count is read. Example: a
            // count of 2 needs at least 16 bytes, and any bytes beyond that are ignored.
            if (sid.Length < 8)
            {
                throw new ArgumentException("The revision level or identifier authority was not found when decoding the SID.");
            }

            RevisionLevel = sid[0];
            var subAuthorityCount = sid[1];

            if (sid.Length < 8 + (subAuthorityCount * 4))
            {
                throw new ArgumentException("The sub authorities were not found when decoding the SID.");
            }

            // Bytes 2-3, the high part of the authority, are skipped, so an authority wider than
            // 32 bits is not held.
            IdentifierAuthority = ByteConverter.GetUInt(sid[4..8], Endianness.Big);
            // Reset before filling so the list holds only the values decoded here.
            SubAuthorities = [];

            for (int i = 0; i < subAuthorityCount; i++)
            {
                SubAuthorities.Add(ByteConverter.GetUInt(sid.Slice(8 + (i * 4), 4), Endianness.Little));
            }
        }

        protected void DecodeFromString(string value)
        {
            // Splitting on dashes puts the revision at index 1 and the authority at index 2,
            // whatever comes before the first dash. Everything from index 3 on becomes
            // sub-authorities, so S-1-5-32-544 gives 1, 5 and [32, 544]. A short name reaches this
            // method already expanded to this form.
            var values = value.TrimStart('S').Split('-');
            RevisionLevel = uint.Parse(values[1]);
            IdentifierAuthority = uint.Parse(values[2]);
            SubAuthorities = values.Skip(3).Select(uint.Parse).ToList();
        }
    }
}
