// Members 128 uses on the declared types (second pass), typed from their use; bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning
{
    partial interface ICredentialManager
    {
        public global::PrineMex.Utilities.Credentials.KeyRing GetAllCredentialsForIp(string arg0, global::PrineMex.Logging.LogSection arg1, string arg2) => throw new NotImplementedException();
        public global::PrineMex.Utilities.Credentials.KeyRing GetAllCredentialsForAsset(global::PrineMex.Domain.Scanning.IScanningAsset arg0, string arg1, bool includeForRemote, global::PrineMex.Logging.LogSection arg3) => throw new NotImplementedException();
        public void SetCorrectCredentialForAssetUnique(string arg0, dynamic arg1, dynamic arg2);
        public global::PrineMex.Utilities.Credentials.KeyRing GetAllCredentialsForAsset(global::PrineMex.Domain.Scanning.ScanningAsset arg0, string arg1, bool arg2) => throw new NotImplementedException();
        public global::PrineMex.Utilities.Credentials.KeyRing GetAllCredentialsForAsset(string arg0, string arg1, string arg2, string arg3, string arg4, bool arg5, global::PrineMex.Logging.LogSection arg6) => throw new NotImplementedException();
        void SetCorrectCredentialForDomain(string arg0, object arg1, object arg2);
        public global::System.Collections.Generic.List<global::PrineMex.Utilities.Credentials.ICredential> GetCredentialsForChromeOsTarget(int scanningTargetId);
        public global::System.Collections.Generic.List<global::PrineMex.Utilities.Credentials.ICredential> GetCredentialsForVMwareWorkspaceOneUemTarget(int scanningTargetId);
    }
}
namespace PrineMex.BL
{
    partial interface IScanConfig
    {
        public global::PrineMex.Utilities.License.ILicenseCache LicenseCache { get; set; }
        public object LockAutorunLocTable { get; }
        public object LockAutorunUniTable { get; }
        public object LockBootConfigurationUniTable { get; }
        public object LockFeatureUniTable { get; }
        public object LockGroupUniTable { get; }
        public object LockLocalIpAddresses { get; }
        public object LockNTLogFileTable { get; }
        public object LockNTLogMessageTable { get; }
        public object LockNTLogSourceTable { get; }
        public object LockNTLogUserTable { get; }
        public object LockQFEinstalledByTable { get; }
        public object LockQFEtable { get; }
        public object LockReliabilityRecordstable { get; }
        public object LockServiceUniTable { get; }
        public object LockShareUniTable { get; }
        public object LockSsdpDevices { get; }
        global::PrineMex.Domain.Helper.TsysConfigCache TsysConfig { get; }
    }
}
namespace PrineMex.Domain.Helper
{
    partial interface IConfigurationCache<T>
    {
        public void ForceCacheRefresh() => throw new NotImplementedException();
    }
}
namespace PrineMex.Domain.Helper
{
    partial interface IScanningTargetCache<T>
    {
        public global::System.Collections.Generic.List<T> CachedItems { get; set; }
        public void ForceUpdate() => throw new NotImplementedException();
        public void ForceUpdate(global::System.Data.IDbConnection arg0) => throw new NotImplementedException();
    }
}
namespace PrineMex.Domain.Helper
{
    partial interface ITsysASServersCache
    {
        public void Update(global::System.Data.IDbConnection arg0);
    }
}
namespace PrineMex.Domain.Helper
{
    partial interface ITsysDomainExcludeCache
    {
        public global::Miletra.PassiveScanning.Domain.ITsysDomainExcludeCachedRow GetData(string arg0);
    }
}
namespace PrineMex.Domain.Helper
{
    partial interface ITsysDoNotScanCache
    {
        public global::System.Collections.Generic.List<global::PrineMex.Domain.WmiScanning.ITsysDoNotScanCachedRow> GetData();
    }
}
namespace PrineMex.Domain.Helper
{
    partial interface ITsysIPExcludeCache
    {
        public global::System.Collections.Generic.List<global::PrineMex.Domain.WmiScanning.ITsysIPExcludeCachedRow> GetData();
    }
}
namespace PrineMex.IBL.ActiveDirectory
{
    partial interface IAdGroupManager
    {
    }
}
namespace PrineMex.IBL.Credentials
{
    partial interface ILsFallBackListManager
    {
        public object LockLsFallBackList { get; set; }
    }
}
namespace PrineMex.IBL.DatabaseCache
{
    partial interface ITsysASServersCachedRow
    {
        public bool AllowLsPushConfigDownload { get; set; }
        public bool ClearQueue { get; set; }
        public int DelAssetRadarLogDays { get; set; }
        public int DelConfigurationLogDays { get; set; }
        public int DELDEPLOYMENTLOGDAYS { get; set; }
        public int DELEVENTDAYS { get; set; }
        public int DelHyperVLogsDays { get; set; }
        public int DelLapsDays { get; set; }
        public int DelLoginLogDays { get; set; }
        public int DELLOGONINFO { get; set; }
        public int DelPerformanceCounterDays { get; set; }
        public bool DELSCCMCOMP { get; set; }
        public int DelSccmDataDays { get; set; }
        public int DELSYSLOGDAYS { get; set; }
        public int DELUptimeDays { get; set; }
        public int DelWindowsClusterLogsDays { get; set; }
        public bool DoFallbackScanning { get; set; }
        public bool EnableAssetRecognition { get; set; }
        public bool EnableProxy { get; set; }
        public bool EnableProxyAuth { get; set; }
        public bool enableWarrantyScanning { get; set; }
        public bool EVfailure { get; set; }
        public bool EVinfo { get; set; }
        public bool EVsuccess { get; set; }
        public bool EVwarning { get; set; }
        public bool IgnoreNonWindowsForComputerPaths { get; set; }
        public bool IomtCleanup { get; set; }
        public int IomtCleanupDays { get; set; }
        public bool MAKEACTIVE { get; set; }
        public bool MAKEACTIVEINDIRECT { get; set; }
        public bool NAADCOMP { get; set; }
        public bool NACOMP { get; set; }
        public int NACOMPDAYS { get; set; }
        public bool NADICOMP { get; set; }
        public string ProxyDomain { get; set; }
        public string ProxyLogin { get; set; }
        public string ProxyName { get; set; }
        public string ProxyPassword { get; set; }
        public int? ProxyPasswordEncryptionKeyHash { get; set; }
        public int ProxyPort { get; set; }
        public int ProxyTimeout { get; set; }
        public bool REFRADCOMP { get; set; }
        public bool renamedComputerDetection { get; set; }
        public bool RenamedComputerDetectionWithoutMac { get; set; }
        public bool RMADCOMP { get; set; }
        public bool RMDICOMP { get; set; }
        public int UniTableCleanupDays { get; set; }
    }
}
namespace PrineMex.IBL.DatabaseCache
{
    partial interface ITsysAssetTypeExcludeCache
    {
        public global::PrineMex.Domain.Helper.ITsysAssetTypeExcludeCachedRow GetData(int arg0) => throw new NotImplementedException();
    }
}
namespace PrineMex.IBL
{
    partial interface IAssetManager
    {
        /// <summary>Deletes the assets (tblAssets rows) with these ids.</summary>
        public void Remove(object assetIds, global::Miletra.EF.Toolkit.IDbContext dbContext)
        {
            var db = global::PrineMex.DL.Infrastructure.DB.Instance;
            var ids = ((global::System.Collections.Generic.IEnumerable<int>)assetIds).ToList();
            if (ids.Count == 0) return;
            db.ExecuteNonQuery(global::Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((global::Microsoft.EntityFrameworkCore.DbContext)dbContext).Database),
                "DELETE FROM tblAssets WHERE AssetID IN (" + string.Join(",", ids.Select((_, i) => "@Id" + i)) + ")",
                ids.Select((id, i) => db.NewDBParameter("@Id" + i, id)).ToArray());
        }
    }
}
namespace PrineMex.IBL
{
    partial interface IThreadListManager
    {
        public object LockIpThreadList { get; set; }
        public object LockMyThreadList { get; set; }
    }
}
namespace PrineMex.IDL.ChromeOs
{
    partial interface IChromeOsRepository
    {
        public bool Any(global::System.Linq.Expressions.Expression<global::System.Func<global::PrineMex.Domain.ChromeOs.ChromeOs, bool>> arg0) => throw new NotImplementedException();
        public global::PrineMex.Domain.ChromeOs.ChromeOs FirstOrDefault(global::System.Linq.Expressions.Expression<global::System.Func<global::PrineMex.Domain.ChromeOs.ChromeOs, bool>> arg0, global::Miletra.EF.Toolkit.IDbContext arg1) => throw new NotImplementedException();
    }
}
namespace PrineMex.IDL.Linux
{
    partial interface ILinuxSystemRepository
    {
        public bool Any(global::System.Linq.Expressions.Expression<global::System.Func<global::PrineMex.Domain.Mac.LinuxSystem, bool>> arg0) => throw new NotImplementedException();
        public global::PrineMex.Domain.Mac.LinuxSystem FirstOrDefault(global::System.Linq.Expressions.Expression<global::System.Func<global::PrineMex.Domain.Mac.LinuxSystem, bool>> arg0, global::Miletra.EF.Toolkit.IDbContext arg1) => throw new NotImplementedException();
    }
}
namespace PrineMex.IDL.Mac
{
    partial interface IMacOsInfoRepository
    {
        public bool Any(global::System.Linq.Expressions.Expression<global::System.Func<global::PrineMex.Domain.Mac.MacOsInfo, bool>> arg0) => throw new NotImplementedException();
        public global::PrineMex.Domain.Mac.MacOsInfo FirstOrDefault(global::System.Linq.Expressions.Expression<global::System.Func<global::PrineMex.Domain.Mac.MacOsInfo, bool>> arg0, global::Miletra.EF.Toolkit.IDbContext arg1) => throw new NotImplementedException();
    }
}
namespace PrineMex.IDL.Warranty
{
    partial interface IInvalidWarrantySerialRepository
    {
    }
}
namespace PrineMex
{
    partial interface IProcessTableManager
    {
        public object LockProcessTable { get; set; }
    }
}
namespace PrineMex
{
    partial interface ISqlRepository
    {
        public string GetCurrentDateSql { get; }
        public object GetFirstTsysWarranty(global::PrineMex.Utilities.Data.IDB arg0, global::System.Data.IDbConnection arg1) => arg0.ExecuteScalar(arg1, "SELECT TOP 1 AssetId FROM TsysWarrantyQueue");
        public void UpdateAsServer(global::PrineMex.DL.Infrastructure.DB arg0, global::System.Data.IDbConnection arg1, string arg2, bool arg3, string arg4, string arg5, string arg6, string arg7, string arg8, string arg9) => throw new NotImplementedException();
        public global::System.Data.DataTable GetMailServer(global::PrineMex.DL.Infrastructure.DB arg0, global::System.Data.IDbConnection arg1) => throw new NotImplementedException();
        public void SetAsMailServer(global::PrineMex.DL.Infrastructure.DB arg0, global::System.Data.IDbConnection arg1, string arg2) => throw new NotImplementedException();
        public void UpdateAsServersUpdateDate(global::PrineMex.DL.Infrastructure.DB arg0, global::System.Data.IDbConnection arg1) => throw new NotImplementedException();
        public global::System.Data.DataTable GetTsysAsServers(global::PrineMex.DL.Infrastructure.DB arg0, global::System.Data.IDbConnection arg1) => throw new NotImplementedException();
        public void InsertAsServer(global::PrineMex.DL.Infrastructure.DB arg0, global::System.Data.IDbConnection arg1, string arg2, string arg3, int arg4, int arg5, int arg6, bool arg7, bool arg8, string arg9, string arg10, string arg11, string arg12, string arg13, global::PrineMex.Domain.Enums.AssetRadarMode arg14, bool arg15) => throw new NotImplementedException();
        public void AddDefaultLdapConfiguration(global::PrineMex.DL.Infrastructure.DB arg0, global::System.Data.IDbConnection arg1, string arg2) => throw new NotImplementedException();
        public void UpdateLdapConfigurationUpdateDate(global::PrineMex.DL.Infrastructure.DB arg0, global::System.Data.IDbConnection arg1) => throw new NotImplementedException();
        void ClearQueueForServer(global::PrineMex.DL.Infrastructure.DB arg0, global::System.Data.IDbConnection arg1, string arg2);
    }
}
namespace PrineMex.LECServiceAgent.Interfaces.IBL
{
    partial interface IMultiregionManager
    {
        public global::PrineMex.LECServiceAgent.Domain.MultiregionConfig GetConfig() => throw new NotImplementedException();
    }
}
namespace PrineMex.Queue
{
    partial interface IComputerWaitQueue
    {
        public object LockObject { get; set; }
    }
}
namespace PrineMex.Queue
{
    partial interface IIpWaitQueue
    {
        public object LockObject { get; set; }
    }
}
namespace PrineMex.Utilities.Encryption
{
    partial interface ICredentialEncryptionManager
    {
    }
}
