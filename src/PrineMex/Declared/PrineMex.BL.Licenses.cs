// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Licenses;

public partial class CredentialManager : Miletra.Scanning.ICredentialManager
{
    private readonly PrineMex.Config.ScanConfiguration scanConfig;
    public CredentialManager(PrineMex.Config.ScanConfiguration arg0, PrineMex.BL.Credentials.ILapsCredentialManager arg1) { scanConfig = arg0; }
    public PrineMex.Utilities.Credentials.KeyRing GetAllCredentialsForDomain(string dnsDomain) => GetAllCredentialsForDomain(dnsDomain, PrineMex.Logging.LogSection.Credentials);

    // the credentials the web console mapped to this asset (by AssetUnique), its domain, its IP or MAC, the IP ranges holding its IP; in that order
    public PrineMex.Utilities.Credentials.KeyRing GetAllCredentialsForAsset(string assetName, string assetUnique, string domain, string ipAddress, string mac, bool includeForRemote, PrineMex.Logging.LogSection logSection)
    {
        var keyRing = Ring(scanConfig.TsysUniqueWindowsCredentials.GetData(assetUnique));
        keyRing.AddAll(GetAllCredentialsForDomain(domain, logSection));
        keyRing.AddAll(GetAllCredentialsForIp(ipAddress, logSection, mac));
        PrineMex.Logging.Logger.LogSection(logSection, PrineMex.Logging.LogLevel.Debug, $"Credentials for {assetUnique} ({assetName}, {ipAddress}): {string.Join(", ", keyRing.Get(PrineMex.Utilities.Credentials.CredentialFamily.Windows))}");
        return keyRing;
    }
    public PrineMex.Utilities.Credentials.KeyRing GetAllCredentialsForAsset(PrineMex.Domain.Scanning.IScanningAsset asset, string ipAddress, bool includeForRemote, PrineMex.Logging.LogSection logSection)
        => GetAllCredentialsForAsset(asset.AssetName, asset.AssetUnique, asset.Domain, ipAddress, asset.Mac, includeForRemote, logSection);
    public PrineMex.Utilities.Credentials.KeyRing GetAllCredentialsForAsset(PrineMex.Domain.Scanning.ScanningAsset asset, string ipAddress, bool includeForRemote)
        => GetAllCredentialsForAsset(asset, ipAddress, includeForRemote, PrineMex.Logging.LogSection.Credentials);

    // by IP, by MAC (an asset in the scanning server's subnet), then the IP ranges holding the IP
    public PrineMex.Utilities.Credentials.KeyRing GetAllCredentialsForIp(string ipAddress, PrineMex.Logging.LogSection logSection, string mac)
    {
        var keyRing = Ring(scanConfig.TsysUniqueIpCredentials.GetData(ipAddress));
        keyRing.AddAll(Ring(scanConfig.TsysUniqueIpCredentials.GetData(mac)));
        if (System.Net.IPAddress.TryParse(ipAddress, out var ip))
            foreach (var range in scanConfig.TsysIpScanRanges.GetData())
                if (System.Net.IPAddress.TryParse(range.IpStart, out var start) && System.Net.IPAddress.TryParse(range.IpEnd, out var end)
                    && new PrineMex.Domain.WmiScanning.ComparableIpAddress(start).CompareTo(new PrineMex.Domain.WmiScanning.ComparableIpAddress(ip)) <= 0
                    && new PrineMex.Domain.WmiScanning.ComparableIpAddress(end).CompareTo(new PrineMex.Domain.WmiScanning.ComparableIpAddress(ip)) >= 0)
                    keyRing.AddAll(Ring(scanConfig.TsysIPRangeCredentials.GetData(range.Id)));
        return keyRing;
    }

    // the credentials the web console mapped to a Chrome OS / Workspace ONE (AirWatch) scanning target, in their priority order
    public System.Collections.Generic.List<PrineMex.Utilities.Credentials.ICredential> GetCredentialsForChromeOsTarget(int scanningTargetId)
        => Credentials(scanConfig.TsysChromeOsScanningTargetCredentials.GetData(scanningTargetId));
    public System.Collections.Generic.List<PrineMex.Utilities.Credentials.ICredential> GetCredentialsForVMwareWorkspaceOneUemTarget(int scanningTargetId)
        => Credentials(scanConfig.TsysAirWatchScanningTargetCredentials.GetData(scanningTargetId));

    private System.Collections.Generic.List<PrineMex.Utilities.Credentials.ICredential> Credentials(System.Collections.Generic.List<int> credIds)
        => System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(System.Linq.Enumerable.Select(credIds, scanConfig.TsysCredentials.GetData), c => c != null));

    private PrineMex.Utilities.Credentials.KeyRing Ring(System.Collections.Generic.List<int> credIds)
    {
        var keyRing = new PrineMex.Utilities.Credentials.KeyRing();
        keyRing.Add(System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(System.Linq.Enumerable.Select(credIds, scanConfig.TsysCredentials.GetData), c => c != null)));
        return keyRing;
    }
    // the credential that worked for this IP (or MAC, in the scanning server's subnet) is kept as its own credential, before those
    // it already had, so GetAllCredentialsForIp offers it first on the next scan; the config refresh reloads it (tsysupdate.Credentials)
    public void SetCorrectCredentialForIpMacAddress(object arg0, object sNMP, dynamic id)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        var target = arg0?.ToString();
        if (string.IsNullOrWhiteSpace(target)) return;
        var added = db.ExecuteNonQuery("INSERT INTO tsysUniqueIpCredentials (IpAddress, CredID, Priority) SELECT @Target, @CredID, COALESCE(MIN(Priority), 1) - 1 " +
            "FROM tsysUniqueIpCredentials WHERE IpAddress = @Target HAVING COALESCE(SUM(CASE WHEN CredID = @CredID THEN 1 ELSE 0 END), 0) = 0",
            db.NewDBParameter("@Target", target), db.NewDBParameter("@CredID", (int)id));
        if (added > 0) db.ExecuteNonQuery("UPDATE tsysupdate SET Credentials=GETDATE()");
        PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Credentials, PrineMex.Logging.LogLevel.Debug, $"{sNMP} credential {id} works for {target}");
    }
    // the credential that worked for this domain is kept as one of the domain's credentials (tsysDomainCredentials), before those
    // it already had, as SetCorrectCredentialForIpMacAddress keeps one for an IP; one the domain already has keeps its place
    public void SetCorrectCredentialForDomain(string domain, object family, object id)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        if (string.IsNullOrWhiteSpace(domain)) return;
        var added = db.ExecuteNonQuery("INSERT INTO tsysDomainCredentials (Domain, CredID, Priority) SELECT @Domain, @CredID, COALESCE(MIN(Priority), 1) - 1 " +
            "FROM tsysDomainCredentials WHERE Domain = @Domain HAVING COALESCE(SUM(CASE WHEN CredID = @CredID THEN 1 ELSE 0 END), 0) = 0",
            db.NewDBParameter("@Domain", domain), db.NewDBParameter("@CredID", System.Convert.ToInt32(id)));
        if (added > 0) db.ExecuteNonQuery("UPDATE tsysupdate SET Credentials=GETDATE()");
        PrineMex.Logging.Logger.LogSection(PrineMex.Logging.LogSection.Credentials, PrineMex.Logging.LogLevel.Debug, $"{family} credential {id} works for domain {domain}");
    }
}
