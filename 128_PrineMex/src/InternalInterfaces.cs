/// <summary>
/// Internal contracts for the scanner's helper parts: host identity data, asset and monitor scans,
/// file processing, cancellation, DNS-SD and NetBIOS results, step handling, cleanup, applying scan
/// settings and credential scanning. Where a database is involved, the caller passes in an
/// IDbConnection or IDbContext instead of the method opening its own.
/// </summary>
internal interface IHostInfo {
    string getHostName();
    string getKernelName();
    string getKernelRelease();
    string getKernelVersion();
    string getDescription();
    /// <summary>
    /// Reports a problem by returning an Exception object instead of throwing one.
    /// </summary>
    System.Exception checkIfValid();
}

internal interface IAssetMonitorScanner {
    void RunAssetScan(PrineMex.Domain.Scanning.ScanningAsset scanningAsset, string section, System.Data.IDbConnection connection);
    void RunMonitorScan(System.Collections.Generic.List<PrineMex.Utilities.BaseClasses.Monitor> monitors, PrineMex.Domain.Scanning.ScanningAsset scanningAsset, System.Data.IDbConnection connection, bool firstFlag, bool secondFlag);
}

internal interface IAssetStepRunner {
    void ProcessFiles(PrineMex.Domain.Scanning.ScanningAsset scanningAsset, string section, System.Data.IDbConnection connection);
}

internal interface ICancelableWorker {
    /// <summary>
    /// Takes the token from the caller instead of creating one, so the caller controls when
    /// cancellation is signalled.
    /// </summary>
    void HandleCancellation(System.Threading.CancellationToken cancellationToken);
}

internal interface IDnsSdScanner {
    void StoreDnsSdData(System.Net.IPAddress address, Miletra.Protocols.DnsSd.Model.DnsSdScanData data);
    /// <summary>
    /// Try pattern: the bool says whether data for the address was found, and the out parameter
    /// carries that data.
    /// </summary>
    bool TryGetDnsSdData(System.Net.IPAddress address, out Miletra.Protocols.DnsSd.Model.DnsSdScanData data);
}

internal interface IScanningStepHandler {
    void ProcessAsset(PrineMex.Domain.Scanning.IScanningAsset scanningAsset, string section, System.Data.IDbConnection connection);
    void CleanupAsset(PrineMex.Domain.Scanning.IScanningAsset scanningAsset, string section, System.Data.IDbConnection connection);
    PrineMex.HandleSoftwareResult HandlePushSoftware(PrineMex.Domain.Scanning.IScanningAsset scanningAsset, System.Collections.Generic.IReadOnlyCollection<PrineMex.PushScanningSoftware> software, System.Data.IDbConnection connection);
}

internal interface INetBiosScanner {
    /// <summary>
    /// Returns success as a bool and puts the scan data in the out parameter. SaveNetBiosData takes
    /// the same data type and writes it through an IDbContext.
    /// </summary>
    bool TryScanNetBios(PrineMex.Domain.Scanning.IScanningAsset scanningAsset, PrineMex.BL.IScanConfig scanConfig, bool flag, out Miletra.Protocols.Smb.NetBiosAndSmbScanData data);
    void SaveNetBiosData(PrineMex.Domain.Scanning.IScanningAsset scanningAsset, Miletra.Protocols.Smb.NetBiosAndSmbScanData data, Miletra.EF.Toolkit.IDbContext context);
}

internal interface IAssetCleanup {
    void ClearStaleData(System.Data.IDbConnection connection);
    void RemoveObsoleteData(System.Data.IDbConnection connection);
}

internal interface IScanConfigApplier {
    void ApplyScanConfig(PrineMex.Domain.Scanning.IScanningAsset scanningAsset, PrineMex.BL.IScanConfig scanConfig);
}

internal interface ICredentialScanner {
    /// <summary>
    /// The caller supplies both a raw IDbConnection and an IDbContext for the same call.
    /// </summary>
    void ScanCredentials(PrineMex.Domain.Scanning.ScanningAsset scanningAsset, System.Collections.Generic.IEnumerable<PrineMex.Utilities.Credentials.ICredential> credentials, System.Data.IDbConnection connection, Miletra.EF.Toolkit.IDbContext context, bool firstFlag, bool secondFlag);
}
