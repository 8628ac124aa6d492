// The fullest mailboxes widget (Widgets/ExchangeFullestMailboxes.aspx): the largest mailboxes of the scanned Exchange
// servers, of those in the widget's domain when it names one.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.HtmlControls;
using LS.Models.Exchange;

namespace LS.Widgets
{
    public static class ExchangeFullestMailboxes
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm widgetForm, ref string domainFilter, ref int topMailboxes, ref List<ExchangeMailbox> fullestMailboxes)
        {
            ExchangeWidgetSettings.Load(widgetForm, "topmailboxes", out domainFilter, out topMailboxes);
            fullestMailboxes = DB.ExecuteDataset(
                    "SELECT TOP " + topMailboxes + " m.DisplayName, m.Alias, m.RecipientType, m.RecipientTypeDetails, m.PrimarySmtpAddress, m.TotalItemSize, m.AssetID, a.AssetName " +
                    "FROM tblExchangeMailbox m JOIN tblAssets a ON a.AssetID = m.AssetID WHERE @domain = '' OR a.Domain = @domain ORDER BY m.TotalItemSize DESC, m.DisplayName",
                    DB.NewDBParameter("@domain", domainFilter))
                .Rows.Cast<DataRow>().Select(r => new ExchangeMailbox
                {
                    DisplayName = r["DisplayName"] as string, Alias = r["Alias"] as string, RecipientType = r["RecipientType"] as string,
                    RecipientTypeDetails = r["RecipientTypeDetails"] as string, EmailAddress = r["PrimarySmtpAddress"] as string,
                    TotalBytes = r["TotalItemSize"] is DBNull ? 0 : Convert.ToInt64(r["TotalItemSize"]), ServerAssetId = Convert.ToInt32(r["AssetID"]),
                    ExchangeServer = r["AssetName"] as string,
                }).ToList();
        }
    }
}
