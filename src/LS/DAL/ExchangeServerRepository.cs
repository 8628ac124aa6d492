using System.Data;

namespace LS.DAL
{
    /// <summary>Scanned Exchange servers (tblExchangeServer) with the name of the asset each runs on.</summary>
    public class ExchangeServerRepository
    {
        public DataTable GetServer(int serverId) =>
            DB.ExecuteDataset("SELECT tblExchangeServer.*, tblAssets.AssetName FROM tblExchangeServer JOIN tblAssets ON tblAssets.AssetID = tblExchangeServer.AssetID " +
                              "WHERE tblExchangeServer.ServerId = @serverId", DB.NewDBParameter("@serverId", serverId));
    }
}
