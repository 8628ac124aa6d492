using System.Data;

namespace LS.DAL
{
    /// <summary>The scan errors the scanning service stored for an asset (tblerrors).</summary>
    public class AssetErrorRepository
    {
        public DataTable GetAll(int assetId) =>
            DB.ExecuteDataset("SELECT ErrorID, AssetID, CFGname, Errortext, ErrorType, LastChanged FROM tblerrors WHERE AssetID = @assetid ORDER BY LastChanged DESC, ErrorID DESC",
                DB.NewDBParameter("@assetid", assetId));
    }
}
