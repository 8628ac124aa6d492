/*
 * Renders one page of scan servers as an HTML table, along with a jQuery snippet that updates the
 * paging controls outside the table. Render uses Page as the zero-based page index, Top as the
 * page size and Amount as the total count to work out the shown range and to enable or hide the
 * previous and next controls. It then hands each entry in ScanServers to RenderServerRow. Each
 * row's up/down state, sync-server marking and outdated flag are derived from
 * CloudConfig.ScanningServerName, DbDateTime and MinVersion. Nothing is rendered when CloudConfig
 * is null.
 */
using LS;
using LS.Models;
using System;
using System.Web;
using System.Web.UI;

public partial class configuration_LinkWithCloudSite_Scanservers : System.Web.UI.Page
{
    /// <summary>
    /// This label is inserted into the tooltips shown for the sync server when it is down or out of
    /// date.
    /// </summary>
    private const string CloudLabel = "Cloud";
    private const string UnavailableHelpLink = "https://kb.vendor.example/scanserver-unavailable-or-not-listed-in-web-console/";
    private const string UpdateHelpLink = "https://kb.vendor.example/updating-your-installation/";

    protected override void OnInit(EventArgs e)
    {
        EnableViewState = false;
        Request.ValidateInput();
        base.OnInit(e);
    }

    protected override void Render(HtmlTextWriter writer)
    {
        if (CloudConfig == null)
            return;

        string pathPrefix = General.PathPrefix();
        // For example, with Page 2, Top 10 and 7 servers, the counter reads "21 - 27 of Amount
        // shown". With an empty list on page 0, it reads "1 - 0".
        int firstShown = Page * Top + 1;
        int lastShown = Page * Top + ScanServers.Count;

        writer.Write("<style type=\"text/css\"> #tblscanservers tbody tr:nth-child(2n) { background: #f0f0f0 none repeat scroll 0 0; } </style>");
        writer.Write("<script type=\"text/javascript\">$(document).ready(function () {");
        // Previous is enabled on any page after the first and disabled on page 0.
        writer.Write(Page > 0
            ? "$('.prevtargetpage').removeClass('lowopacity').removeAttr('disabled');"
            : "$('.prevtargetpage').addClass('lowopacity').attr('disabled', 'disabled');");
        writer.Write("$('.scanserversshown').html('" + firstShown + " - " + lastShown + " of " + Amount + " shown');");
        // Next stays enabled only while servers remain beyond this page; with Amount 27 and
        // lastShown 27, it is disabled.
        writer.Write(Amount > lastShown
            ? "$('.nexttargettpage').removeClass('lowopacity').removeAttr('disabled');"
            : "$('.nexttargettpage').addClass('lowopacity').attr('disabled', 'disabled');");
        // When Amount is no more than Top, everything fits on one page, so the counter's parent
        // and that parent's next sibling are hidden. Otherwise they are shown and the notshown
        // class is removed from both buttons.
        if (Amount < Top + 1)
        {
            writer.Write("$('.scanserversshown').parent().hide();");
            writer.Write("$('.scanserversshown').parent().next().hide();");
        }
        else
        {
            writer.Write("$('.scanserversshown').parent().show();");
            writer.Write("$('.scanserversshown').parent().next().show();");
            writer.Write("$('.prevtargetpage').removeClass('notshown');");
            writer.Write("$('.nexttargettpage').removeClass('notshown');");
        }
        writer.Write("});</script>");

        writer.Write("<div class=\"linkwithcloudsite__infotable\"><table class=\"configtable\" id=\"tblscanservers\"><thead><tr>");
        writer.Write("<th></th><th>Scanserver</th><th>Status</th><th>Current version</th>");
        writer.Write("<th>Minimum version&nbsp;<img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"" + pathPrefix
            + "images/unknown16.png\" rel=\"1This is the minimum Miletra version a server should have to successfully "
            + HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSyncAndParticularNoun)
            + ". Older versions are not supported.\" width=\"14\" height=\"14\" align=\"absbottom\"></th>");
        writer.Write("</tr></thead><tbody>");

        foreach (ScanServer server in ScanServers)
            RenderServerRow(writer, server, pathPrefix);

        writer.Write("</tbody></table></div>");
    }

    /// <summary>
    /// Writes one table row with an icon, the name, the up/down status, the current version and the
    /// minimum version. The sync server gets a distinct icon and extra warnings.
    /// </summary>
    private void RenderServerRow(HtmlTextWriter writer, ScanServer server, string pathPrefix)
    {
        // Matching is case-insensitive because both names are lowercased, so both must be
        // non-null.
        bool isSyncServer = CloudConfig.ScanningServerName.ToLowerInvariant() == server.ServerName.ToLowerInvariant();
        // A server counts as up when its last poll is less than 90 seconds before DbDateTime.
        // Polled 60 seconds earlier gives -60, which is up. Polled 120 seconds earlier, or exactly
        // 90, is down. Poll times after DbDateTime also count as up.
        bool isUp = (server.ServiceLastPolled - DbDateTime).TotalSeconds > -90;
        // The version is flagged when General.CompareVersions returns a positive value for
        // MinVersion against this server's version.
        bool isOutdated = General.CompareVersions(MinVersion, server.Version) > 0;

        writer.Write("<tr><td><img alt=\"\" src=\"" + pathPrefix + "images/server"
            + HttpUtility.HtmlEncode(isSyncServer ? "_sync" : "") + ".png\" width=\"16\" height=\"16\"/></td>");
        writer.Write("<td>" + HttpUtility.HtmlEncode(server.ServerName) + "</td>");

        writer.Write("<td><span class=\"configtable__infocell\">");
        writer.Write("<img class=\"infoImageBalloon customicon\" style=\"cursor: help;\" alt=\"\" src=\"" + pathPrefix
            + "images/Scanserver-" + HttpUtility.HtmlEncode(isUp ? "up" : "down") + ".png\" width=\"16\" height=\"16\" ");
        // The tooltip is added inside the still-open img tag, which is closed below. Up servers
        // get no tooltip, and down ones get wording that depends on whether they are the sync
        // server.
        if (!isUp)
        {
            if (isSyncServer)
            {
                writer.Write("rel=\"1This scan server is down and configured as the sync server for " + HttpUtility.HtmlEncode(CloudLabel)
                    + ". No data can be synced until the sync server is brought back up.<br/><br/><a href='" + UnavailableHelpLink
                    + "' target='_blank'>Learn more</a>\"");
            }
            else
            {
                writer.Write("rel=\"1This scan server is down. Its data cannot be "
                    + HttpUtility.HtmlEncode(LS.Utility.Constants.CloudPlatformSyncedAndParticularNoun)
                    + " until it is brought back up.<br/><br/><a href='" + UnavailableHelpLink + "'  target='_blank'>Learn more</a>\"");
            }
        }
        writer.Write("/>");
        writer.Write("<span style=\"color: " + HttpUtility.HtmlEncode(isUp ? "#27c686" : "#ff5f3d") + ";\">"
            + HttpUtility.HtmlEncode(isUp ? "Up" : "Down") + "</span>");
        writer.Write("</span></td>");

        writer.Write("<td ");
        // Any outdated version is coloured red, but the error icon with its update tooltip is
        // added only when the outdated server is also the sync server.
        if (isOutdated)
            writer.Write("style=\"color: red\"");
        writer.Write(" >");
        writer.Write(HttpUtility.HtmlEncode(server.Version));
        if (isOutdated && isSyncServer)
        {
            writer.Write("&nbsp;<img class=\"infoImageBalloon2\" style=\"display:inline\" alt=\"\" src=\"" + pathPrefix
                + "images/everror.png\" width=\"10\" height=\"10\" rel=\"1Your sync server for " + HttpUtility.HtmlEncode(CloudLabel)
                + " is out-of-date. You may experience sync issues until the server is updated.<br/><br/>Minimum version required: "
                + HttpUtility.HtmlEncode(MinVersion) + "<br/><br/><a href='" + UpdateHelpLink + "' target='_blank'>Learn more</a>\"/>");
        }
        writer.Write("</td>");

        // The same MinVersion is repeated on every row for side-by-side comparison.
        writer.Write("<td>" + HttpUtility.HtmlEncode(MinVersion) + "</td></tr>");
    }
}
