// What the new ticket page (helpdesk/NewTicket.aspx) starts with: the asset (?aid) and the helpdesk user (?uid) the
// ticket is for, and whether users may add cc users. The page adds the ticket type from its master.
using System.Web;
using LS.Models.ViewModels.Helpdesk;

namespace LS.WS
{
    public static class NewTicket
    {
        public static NewTicketViewModel Load()
        {
            var request = HttpContext.Current.Request;
            int.TryParse(request["aid"], out var assetId);
            int.TryParse(request["uid"], out var userId);
            return new NewTicketViewModel
            {
                Asset = DB.ExecuteDataset("SELECT tblAssets.AssetID, tblAssets.AssetName, IFNULL(tblAssets.Domain, '') AS Domain, IFNULL(tsysAssetTypes.AssetTypeIcon10, '') AS AssetTypeIcon10" +
                                          " FROM tblAssets LEFT JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssets.AssetID = @aid", DB.NewDBParameter("@aid", assetId)),
                ForUser = DB.ExecuteDataset("SELECT userid, username, userdomain, name FROM htblusers WHERE userid = @uid", DB.NewDBParameter("@uid", userId)),
                ClientCc = false,
            };
        }
    }
}
