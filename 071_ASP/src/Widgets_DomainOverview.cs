/*
 * Renders a per-domain table of Windows asset counts as a bare HTML fragment, bypassing normal
 * page rendering. The constructor and OnPreInit turn off view state and event validation and set
 * the content type. Render then sends no-cache headers, checks the SeeReports role, fetches cached
 * counts grouped by domain, and writes one row per domain followed by a totals row. Nothing is
 * written when the query returns no rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using LS;

public class Widgets_DomainOverview : Page, IReadOnlySessionState
{
    public Widgets_DomainOverview()
    {
        EnableViewState = false;
        EnableEventValidation = false;
    }

    protected override void OnPreInit(EventArgs e)
    {
        base.OnPreInit(e);
        ContentType = "text/html";
        ResponseEncoding = "utf-8";
    }

    protected override void Render(HtmlTextWriter writer)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.SeeReports);

        int computers = 0;
        int notScanned = 0;
        // Good counts joined rows that have an operating system row and All counts every joined
        // row, so Good never exceeds All and missing below is never negative.
        DataTable domains = DB.GetDataFromCache(false, 30, "widget50domainoverview",
            "SELECT tblAssets.Domain, COUNT(tblOperatingsystem.OSID) AS Good, COUNT(tblAssets.AssetID) AS [All] FROM tblAssets INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID LEFT OUTER JOIN tblOperatingsystem ON tblAssets.AssetID = tblOperatingsystem.AssetID WHERE (tblAssets.Assettype = - 1) AND (tblAssetCustom.State = 1) GROUP BY tblAssets.Domain ORDER BY tblAssets.Domain");
        if (domains.Rows.Count == 0)
        {
            // Returning before any write leaves the response body empty, not an empty table.
            return;
        }

        // Header
        writer.Write("\r\n<div class=\"dragbox-content\">\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n");
        writer.Write("        <tr>\r\n            <td class=\"lijntje\">\r\n                <b>Domain</b>\r\n            </td>\r\n");
        writer.Write("            <td align=\"right\" class=\"lijntje\">\r\n                <img src=\"images/comsm.gif\" width=\"10\" height=\"10\" title=\"Computers\" />\r\n            </td>\r\n");
        writer.Write("            <td align=\"right\" class=\"lijntje\">\r\n                <img src=\"images/notscanned.png\" width=\"10\" height=\"10\" title=\"Not scanned\" />\r\n            </td>\r\n        </tr>\r\n");

        // One line per domain
        foreach (DataRow row in domains.Rows)
        {
            string domain = General.MakeTextok(row["Domain"]);
            // These column names differ in case from the query's aliases; DataRow lookup by name
            // falls back to a case-insensitive match.
            int good = (int)row["good"];
            // Example: a domain with All 12 and Good 9 shows 9 computers and 3 not scanned, with
            // the 3 wrapped in the red span.
            int missing = (int)row["all"] - good;

            writer.Write("        <tr>\r\n            <td align=\"left\">\r\n                <a href=\"");
            writer.Write(General.PathPrefix());
            writer.Write("Report/report.aspx?det=Web50getwindowsdomain&amp;title=Windows%20computers%20in%20");
            // The domain is URL-encoded for the link's query string and HTML-encoded for the
            // visible text.
            writer.Write(HttpUtility.UrlEncode(domain));
            writer.Write("&amp;@domain=");
            writer.Write(HttpUtility.UrlEncode(domain));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(domain));
            writer.Write("</a>\r\n            </td>\r\n            <td align=\"right\">");
            writer.Write(good);
            writer.Write("</td>\r\n            <td align=\"right\">");
            if (missing > 0)
            {
                writer.Write("<span class=\"rred\">");
                writer.Write(missing);
                writer.Write("</span>");
            }
            else
            {
                writer.Write(0);
            }
            writer.Write("</td>\r\n        </tr>\r\n");

            // Running totals feed the last row; with 9 and 3 above plus a second domain at 4 and
            // 0, the totals read 13 and 3.
            computers += good;
            notScanned += missing;
        }

        // Totals
        writer.Write("        <tr>\r\n            <td align=\"left\" class=\"toplijntje\">\r\n                <b>Total</b>\r\n            </td>\r\n");
        writer.Write("            <td align=\"right\" class=\"toplijntje\">\r\n                <b>");
        writer.Write(computers);
        writer.Write("</b>\r\n            </td>\r\n            <td align=\"right\" class=\"toplijntje\">\r\n                <b>");
        if (notScanned != 0)
        {
            writer.Write("<span class=\"rred\">");
            writer.Write(notScanned);
            writer.Write("</span>");
        }
        else
        {
            writer.Write(notScanned);
        }
        writer.Write("</b>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n");
    }
}
