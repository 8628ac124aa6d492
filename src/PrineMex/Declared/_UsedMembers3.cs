// Members 128 sets and reads on the declared classes, typed from their use.
namespace PrineMex.Domain.Helper
{
    partial class TsysOidLookupCache
    {
        public global::PrineMex.BL.MacAddress.TsysOidLookupCachedRow GetData(string arg0) => data.GetValueOrDefault(arg0);
    }
}
namespace Miletra.Scanning
{
    partial interface ICredentialManager
    {
        public global::PrineMex.Utilities.Credentials.KeyRing GetAllCredentialsForDomain(string dnsDomain, global::PrineMex.Logging.LogSection logSection) => throw new NotImplementedException();
    }
}
namespace PrineMex.BL.Licenses
{
    partial class CredentialManager
    {
        // the credentials the web console mapped to the domain (tsysDomainCredentials), in priority order
        public global::PrineMex.Utilities.Credentials.KeyRing GetAllCredentialsForDomain(string dnsDomain, global::PrineMex.Logging.LogSection logSection) => Ring(scanConfig.TsysDomainCredentials.GetData(dnsDomain));
    }
}
namespace PrineMex.IBL.DatabaseCache
{
    partial interface ITsysASServersCachedRow
    {
        public bool SupportDhcpRelay { get; set; }
        public bool SupportErspan { get; set; }
        public bool SupportUdpTunnel { get; set; }
        public global::PrineMex.Domain.Enums.ScannedBy? SetLastSeenForIndirectScans { get; set; }
    }
}
namespace PrineMex
{
    partial interface ISqlRepository
    {
        public void UpdateAdObjectId(global::PrineMex.DL.Infrastructure.DB db, global::System.Data.IDbConnection conn, int adObjectId, string samAccountName, string domain);
        public int GetEmailAddressCount(global::PrineMex.DL.Infrastructure.DB db, global::System.Data.IDbConnection conn, string email);
        public void SetEmailForUser(global::PrineMex.DL.Infrastructure.DB db, global::System.Data.IDbConnection conn, string email, int userId);
    }
}
namespace PrineMex.Utilities.Strings
{
    partial class CloudConfiguration
    {
        public string ScanningServerName { get; set; }
    }
}
namespace PrineMex.Utilities.Credentials
{
    partial class KeyRing
    {
        public System.Collections.Generic.List<ICredential> Get(global::PrineMex.Utilities.Strings.CredentialType type) => credentials.FindAll(c => c.Type == type);
    }
}
namespace PrineMex.IBL
{
    /// <summary>An asset handed to the agent fallback: when it was queued and whether its pushed files were imported (named as 128's other copy builds it).</summary>
    public class FallBackClass
    {
        public FallBackClass(DateTime date, global::PrineMex.Domain.Scanning.ScanningAsset myScanningAsset, bool import)
        {
            Date = date;
            MyScanningAsset = myScanningAsset;
            Import = import;
        }

        public DateTime Date { get; set; }
        public global::PrineMex.Domain.Scanning.ScanningAsset MyScanningAsset { get; set; }
        public bool Import { get; set; }
    }
}
namespace PrineMex.Domain
{
    partial class ScannedItemInterval
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>The older callers' name for <see cref="Name"/>.</summary>
        public string ItemName { get => Name; set => Name = value; }
        public bool? Trackchanges { get; set; }
    }
}
