// [SVC-1] The OT asset a Windows scan may take over (ComputerScanner.MergeExistingOtAssets): the stored asset whose MAC is the
// scanned computer's own.
using PrineMex.BL.MacAddress;

namespace PrineMex.BL.NetworkDiscovery;

public partial class DeduplicationManagerOT : PrineMex.IBL.NetworkDiscovery.OT.IDeduplicationManagerOT
{
    /// <summary>The asset whose MAC (tblAssets.Mac) is this one, the oldest when several are; null when none or no MAC is given.</summary>
    public PrineMex.Domain.Asset GetExistingAsset(object mac, Miletra.EF.Toolkit.IDbContext context)
    {
        if (string.IsNullOrWhiteSpace(mac as string))
            return null;
        var (db, conn) = AssetMacAddressManager.Open(context);
        using var rows = db.ExecuteDataset(conn, "SELECT * FROM tblAssets WHERE Mac = @Mac ORDER BY AssetID", db.NewDBParameter("@Mac", mac));
        return PrineMex.Utilities.Utils.DataTableToList<PrineMex.Domain.Asset>(rows).FirstOrDefault();
    }
}
