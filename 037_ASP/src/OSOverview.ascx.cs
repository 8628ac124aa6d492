/*
 * Renders an operating system overview widget: a table with one linked row per OS description from
 * a cached query, each with an icon and the number of systems. Access requires the Overview
 * permission, which is checked before the data is loaded.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using LS;
using LS.Enums;

public class Widgets_OSOverview : Page, System.Web.SessionState.IReadOnlySessionState // the generated page class carried the session marker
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

        DataTable systems = DB.GetDataFromCache(true, 60, "web60OSOverview", "web50OSOverview");

        writer.Write("\r\n<div class=\"dragbox-content\">\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n        ");
        // Consecutive rows with the same Description are merged: a repeat of the previous row is
        // skipped, and the next row's total is added when it matches. For rows A(5), A(3), one
        // line A with 8 is written; only the following row is added, so A(5), A(3), A(2) also
        // shows 8.
        for (int i = 0; i < systems.Rows.Count; i++)
        {
            DataRow row = systems.Rows[i];
            if (i > 0 && object.Equals(row["Description"], systems.Rows[i - 1]["Description"]))
                continue;

            int total = Utils.FixDbNull<int>(row["Total"]);
            if (i + 1 < systems.Rows.Count && object.Equals(row["Description"], systems.Rows[i + 1]["Description"]))
                total += Utils.FixDbNull<int>(systems.Rows[i + 1]["Total"]);

            string description = row["Description"].ToString();
            string image = row["Image"].ToString();
            // The cleaned description is displayed and used as the report title, while the raw
            // description is passed as the @OS parameter.
            string cleanDescription = General.RemoveJunk(description);

            writer.Write("\r\n            <tr>\r\n               <td width=\"16\" align=\"left\" valign=\"top\" ><img src=\"images/");
            // Rows without an image fall back to os.png.
            writer.Write(HttpUtility.HtmlEncode(string.IsNullOrEmpty(image) ? "os.png" : image));
            writer.Write("\" width=\"11\" height=\"10\" hspace=\"2\" vspace=\"3\" /></td>\r\n              <td align=\"left\" valign=\"top\" class=\"stippel\"><a href=\"");
            writer.Write(General.PathPrefix() + "Report/report.aspx?det=web50getOSbyDescription&amp;title=Operating system : ");
            writer.Write(HttpUtility.UrlEncode(cleanDescription) + "&amp;@OS=" + HttpUtility.UrlEncode(description));
            writer.Write("\">\r\n                  " + HttpUtility.HtmlEncode(cleanDescription) + "\r\n                </a></td>\r\n");
            writer.Write("              <td align=\"right\" valign=\"top\" class=\"stippel\">" + HttpUtility.HtmlEncode(total.ToString()));
            writer.Write("</td>\r\n            </tr>\r\n        ");
        }
        writer.Write("\r\n    </table>\r\n</div>\r\n");
    }
}
