using System.Data;

namespace LS.DAL
{
    /// <summary>Data access of one asset source, handed to AssetController (the user page's General tab builds it) and to
    /// VCenterGuestController; its queries come with the pages that run them.</summary>
    public class VmwareRepository
    {
        // WR-2: the VMware guest page (configvmwareguest.aspx)
        public DataTable GetGuestByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT * FROM tblVmwareGuest WHERE AssetID = @assetId", DB.NewDBParameter("@assetId", assetId));
    }
}
