/*
 * Renders the cloud link status for this installation as two HTML tables: the linked cloud site's
 * name as a link into the cloud web console, then one row with the installation's name, a fixed
 * "Linked" status and its description. All values are read from CloudConfig, and nothing at all is
 * written when it is null. Markup is written directly in Render, with view state disabled and
 * input validation requested in OnInit.
 */
using LS;
using System;
using System.Web;
using System.Web.UI;

public partial class configuration_LinkWithCloudSite_Status : LS.NoViewStatePage
{
    private const string CloudSiteLabel = "Cloud site";

    protected override void OnInit(EventArgs e)
    {
        EnableViewState = false;
        Request.ValidateInput();
        base.OnInit(e);
    }

    protected override void Render(HtmlTextWriter writer)
    {
        // A null CloudConfig leaves the response empty rather than showing a partial or unlinked
        // table.
        if (CloudConfig == null)
            return;

        string pathPrefix = General.PathPrefix();
        string siteName = CloudConfig.ClientName;

        writer.Write("<table class=\"linkwithcloudsite__sitetable\"><tr><td><b>");
        writer.Write(HttpUtility.HtmlEncode(CloudSiteLabel));
        writer.Write(" name:</b></td></tr><tr><td class=\"linkwithcloudsite__sitename\">");
        writer.Write("<img alt=\"\" src=\"" + pathPrefix + "images/cloudcomp16_orange.png\" width=\"16\" height=\"16\"/>");
        // The link target comes from General.GetCloudLink, given "sites/" plus the client name,
        // and it opens in a new tab.
        writer.Write("<a id=\"linkwithcloudsite_sitename\" href=\"" + General.GetCloudLink("sites/" + siteName, null) + "\" target=\"_blank\">");
        writer.Write(HttpUtility.HtmlEncode(siteName));
        writer.Write("</a></td></tr></table>");

        writer.Write("<table class=\"configtable\" id=\"installStatus\"><thead><tr><th>Installation</th><th>");
        writer.Write("<span class=\"configtable__infoheader\"><span>Link Status</span>");
        writer.Write("<img class=\"infoImageBalloon\" style=\"float: left; width: 15px; cursor: help;\" src=\"" + pathPrefix
            + "images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This status shows that this installation is linked correctly to your "
            + HttpUtility.HtmlEncode(CloudSiteLabel) + ".\" />");
        writer.Write("</span></th><th>Description</th></tr></thead><tbody><tr>");
        // The status text is fixed, since this row is only reached when a CloudConfig exists.
        writer.Write("<td>" + HttpUtility.HtmlEncode(CloudConfig.InstallationName) + "</td><td> Linked </td>");

        // The description is encoded once and used twice: the div clips it to 250 pixels with an
        // ellipsis, and the title attribute shows the full text on hover.
        string description = HttpUtility.HtmlEncode(CloudConfig.InstallationDescription);
        writer.Write("<td title=\"" + description + "\">");
        writer.Write("<div style=\"width: 250px; overflow: hidden; text-overflow: ellipsis;\">" + description + "</div>");
        writer.Write("</td></tr></tbody></table>");
    }
}
