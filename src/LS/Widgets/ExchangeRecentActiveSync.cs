// The recent ActiveSync devices widget (Widgets/ExchangeRecentActiveSync.aspx): the devices that synchronised last with a
// mailbox of the scanned Exchange servers, of those in the widget's domain when it names one.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.HtmlControls;
using LS.Models.Exchange;

namespace LS.Widgets
{
    public static class ExchangeRecentActiveSync
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm widgetForm, ref string domainFilter, ref int topDevices, ref List<ExchangeActiveSyncDevice> lastSyncDevices)
        {
            ExchangeWidgetSettings.Load(widgetForm, "topdevices", out domainFilter, out topDevices);
            lastSyncDevices = DB.ExecuteDataset(
                    "SELECT TOP " + topDevices + " d.DeviceAssetID, d.DeviceFriendlyName, d.DeviceModel, d.DeviceOs, d.ClientType, d.DeviceAccessState, d.FirstSyncTime, " +
                    "d.LastSuccessSync, d.Mailbox, d.AssetID, a.AssetName FROM tblExchangeActiveSyncDevice d JOIN tblAssets a ON a.AssetID = d.AssetID " +
                    "WHERE @domain = '' OR a.Domain = @domain ORDER BY d.LastSuccessSync DESC",
                    DB.NewDBParameter("@domain", domainFilter))
                .Rows.Cast<DataRow>().Select(r => new ExchangeActiveSyncDevice
                {
                    AssetId = r["DeviceAssetID"] is DBNull ? (int?)null : Convert.ToInt32(r["DeviceAssetID"]), DeviceFriendlyName = r["DeviceFriendlyName"] as string,
                    DeviceModel = r["DeviceModel"] as string, DeviceOs = r["DeviceOs"] as string, ClientType = r["ClientType"] as string,
                    DeviceAccessState = r["DeviceAccessState"] as string, FirstSyncTime = r["FirstSyncTime"] is DateTime f ? f : DateTime.MinValue,
                    LastSuccessSync = r["LastSuccessSync"] is DateTime l ? l : DateTime.MinValue, Mailbox = r["Mailbox"] as string,
                    ServerAssetId = Convert.ToInt32(r["AssetID"]), ExchangeServer = r["AssetName"] as string,
                }).ToList();
        }
    }
}
