/*
 * Renders a widget that lists each scan server with a link to its assets report and its asset
 * count, taken from a grouped query limited to assets whose custom State is 1. Access requires the
 * Overview permission.
 */
using System.Data;
using System.Web;
using System.Web.UI;
using LS;
using LS.Enums;

public class Widgets_ScanserverAssetsOverview : Page
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ContentType = "text/html";
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();
        Request.ValidateInput();
    }

    protected override void Render(HtmlTextWriter writer)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        LS.User.Current().CheckRoleRedirect(Permission.Overview);

        // Grouping by State as well as Scanserver, with HAVING State = 1, gives one row per scan
        // server and counts only assets in that state.
        DataTable servers = DB.ExecuteDataset("SELECT tblAssets.Scanserver, COUNT(tblAssets.AssetID) AS Total FROM tblAssets INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID GROUP BY tblAssets.Scanserver, tblAssetCustom.State HAVING (tblAssetCustom.State = 1)");

        writer.Write("\r\n<div class=\"dragbox-content\">\r\n    <table class=\"serverstable\" width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n        ");
        foreach (DataRow row in servers.Rows)
        {
            string server = row["Scanserver"].ToString();
            writer.Write("\r\n            <tr>\r\n                <td align=\"left\" >");
            // A row with an empty scan server name writes an empty table row with no cells.
            if (server != "")
            {
                writer.Write("\r\n                        <a href=\"" + General.PathPrefix() + "Report/report.aspx?det=web50serverassets&amp;title=Assets linked to Scanserver ");
                // The server name is URL-encoded in both the title and the @scanserver parameter,
                // and HTML-encoded as the link text.
                writer.Write(HttpUtility.UrlEncode(server) + "&amp;@scanserver=" + HttpUtility.UrlEncode(server) + "\">" + HttpUtility.HtmlEncode(server));
                writer.Write("</a>\r\n                </td>\r\n                <td align=\"right\" width=\"50\" >" + HttpUtility.HtmlEncode(row["Total"].ToString()) + " </td>\r\n                ");
            }
            writer.Write("\r\n            </tr>\r\n        ");
        }
        writer.Write("\r\n    </table>\r\n</div>");
    }
}
