// The OS detail rows of an asset that device recognition reads and fills (ScannedAssetRecognitionManager): Linux (tblLinuxSystem),
// macOS (tblMacOSInfo), Chrome OS (tblChromeOs), one per asset, the properties in the columns of their names; and the OS catalog
// (tblCatalogOs) it names an OS's full name from.
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Miletra.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.ChromeOs;
using PrineMex.Domain.Mac;

namespace PrineMex.DL.Repositories
{
    public class CatalogOs
    {
        public int Id { get; set; }
        public string FullName { get; set; }
    }

    internal static class AssetOsRows
    {
        /// <summary>The first of the table's rows the condition holds for, or null.</summary>
        internal static T FirstOrDefault<T>(string table, Expression<Func<T, bool>> condition, IDbContext context) where T : new()
        {
            if (context != null)
                return Rows<T>(table, PrineMex.BL.MacAddress.AssetMacAddressManager.Open(context).Item2).FirstOrDefault(condition.Compile());
            using var conn = DB.Instance.NewDbConnection();
            DB.Instance.OpenConn(conn);
            return Rows<T>(table, conn).FirstOrDefault(condition.Compile());
        }

        private static System.Collections.Generic.List<T> Rows<T>(string table, IDbConnection conn) where T : new()
        {
            using var rows = DB.Instance.ExecuteDataset(conn, "SELECT * FROM " + table);
            return PrineMex.Utilities.Utils.DataTableToList<T>(rows);
        }

        /// <summary>Adds the asset's row when it has none, then writes the item's properties to it.</summary>
        internal static void AddOrUpdate(string table, int assetId, object item, IDbContext context)
        {
            var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(context);
            var id = db.NewDBParameter("@AssetID", assetId);
            if (Convert.ToInt32(db.ExecuteScalar(conn, "SELECT COUNT(*) FROM " + table + " WHERE AssetID = @AssetID", id)) == 0)
                db.ExecuteNonQuery(conn, "INSERT INTO " + table + " (AssetID) VALUES (@AssetID)", db.NewDBParameter("@AssetID", assetId));
            PrineMex.DL.Lec.AssetRepository.UpdateColumns(conn, table, assetId, item);
        }

        internal static void Delete(string table, int assetId, IDbContext context)
        {
            var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(context);
            db.ExecuteNonQuery(conn, "DELETE FROM " + table + " WHERE AssetID = @AssetID", db.NewDBParameter("@AssetID", assetId));
        }
    }

    public partial class LinuxSystemRepository
    {
        void PrineMex.IDL.Linux.ILinuxSystemRepository.AddOrUpdateAndSave(LinuxSystem linuxSystem, IDbContext dbContext) =>
            AssetOsRows.AddOrUpdate("tblLinuxSystem", linuxSystem.AssetId, linuxSystem, dbContext);
        void PrineMex.IDL.Linux.ILinuxSystemRepository.DeleteByAssetId(int assetId, IDbContext context) => AssetOsRows.Delete("tblLinuxSystem", assetId, context);
        bool PrineMex.IDL.Linux.ILinuxSystemRepository.Any(Expression<Func<LinuxSystem, bool>> condition) => AssetOsRows.FirstOrDefault("tblLinuxSystem", condition, null) != null;
        LinuxSystem PrineMex.IDL.Linux.ILinuxSystemRepository.FirstOrDefault(Expression<Func<LinuxSystem, bool>> condition, IDbContext context) =>
            AssetOsRows.FirstOrDefault("tblLinuxSystem", condition, context);
    }

    public partial class MacOsInfoRepository
    {
        void PrineMex.IDL.Mac.IMacOsInfoRepository.AddOrUpdateAndSave(MacOsInfo macOsInfo, IDbContext dbContext) =>
            AssetOsRows.AddOrUpdate("tblMacOSInfo", macOsInfo.AssetId, macOsInfo, dbContext);
        void PrineMex.IDL.Mac.IMacOsInfoRepository.DeleteByAssetId(int assetId, IDbContext context) => AssetOsRows.Delete("tblMacOSInfo", assetId, context);
        bool PrineMex.IDL.Mac.IMacOsInfoRepository.Any(Expression<Func<MacOsInfo, bool>> condition) => AssetOsRows.FirstOrDefault("tblMacOSInfo", condition, null) != null;
        MacOsInfo PrineMex.IDL.Mac.IMacOsInfoRepository.FirstOrDefault(Expression<Func<MacOsInfo, bool>> condition, IDbContext context) =>
            AssetOsRows.FirstOrDefault("tblMacOSInfo", condition, context);
    }

    public partial class ChromeOsRepository
    {
        public void AddOrUpdateAndSave(ChromeOs chromeOs, IDbContext dbContext) => AssetOsRows.AddOrUpdate("tblChromeOs", chromeOs.AssetId, chromeOs, dbContext);
        bool PrineMex.IDL.ChromeOs.IChromeOsRepository.Any(Expression<Func<ChromeOs, bool>> condition) => AssetOsRows.FirstOrDefault("tblChromeOs", condition, null) != null;
        ChromeOs PrineMex.IDL.ChromeOs.IChromeOsRepository.FirstOrDefault(Expression<Func<ChromeOs, bool>> condition, IDbContext context) =>
            AssetOsRows.FirstOrDefault("tblChromeOs", condition, context);
    }

    public partial class CatalogOsRepository
    {
        public CatalogOs FindById(object value, IDbContext dbContext)
        {
            var (db, conn) = PrineMex.BL.MacAddress.AssetMacAddressManager.Open(dbContext);
            using var rows = db.ExecuteDataset(conn, "SELECT Id, FullName FROM tblCatalogOs WHERE Id = @Id", db.NewDBParameter("@Id", value));
            return PrineMex.Utilities.Utils.DataTableToList<CatalogOs>(rows).FirstOrDefault();
        }
    }
}
