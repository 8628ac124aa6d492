/*
 * Writes the TPM and volume sections of a Chrome OS asset summary after a read-only permission
 * check. Each section appears only when its count (TpmCount or VolumeCount) is above zero. A
 * section is a titled table whose body cell holds the output of ConfigDataTableView.aspx, run in
 * place through Server.Execute. The page gets a subdet value naming the section and the AssetID
 * and ChromeOsId of the current request.
 */
using System.Web;
using System.Web.UI;
using LS;
using Enums = LS.Enums;

public partial class Asset_ChromeOs_ChromeOsSummary // its other half (ChromeOsSummary.aspx.cs) names the base class
{
    protected override void Render(HtmlTextWriter writer)
    {
        // The role check comes first, so it runs before either section writes any markup.
        LS.User.Current().CheckRoleRedirect(Enums.Permission.ReadOnly);

        // tpm
        if (TpmCount > 0)
        {
            // The table header and the opening of the body cell are written first, so that the
            // executed page's output falls inside the td.
            Response.Write("\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n        <tr>\r\n            <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"white-space: nowrap\">\r\n                <img src=\"" + General.PathPrefix() + "images/tpm.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" class=\"titleIcon\" />\r\n                <strong>Trusted platform modules</strong>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            // Server.Execute inserts the child page's output at this point in the response. Only
            // the subdet value differs between the two sections ("tpm" here, "volumes" below), and
            // AssetID and ChromeOsId are copied straight from the current request.
            Server.Execute(General.PathPrefix() + "Asset/ChromeOs/ConfigDataTableView.aspx?subdet=tpm&AssetID=" + Request["AssetID"] + "&ChromeOsId=" + Request["ChromeOsId"]);
            Response.Write("\r\n                <br/>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n");
        }

        // volumes
        if (VolumeCount > 0)
        {
            Response.Write("\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n        <tr>\r\n            <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"white-space: nowrap\">\r\n                <img src=\"" + General.PathPrefix() + "images/diskpartition.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" class=\"titleIcon\" />\r\n                <strong>Volumes</strong>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            // Same layout as the TPM block, with a different icon and title and subdet=volumes.
            Server.Execute(General.PathPrefix() + "Asset/ChromeOs/ConfigDataTableView.aspx?subdet=volumes&AssetID=" + Request["AssetID"] + "&ChromeOsId=" + Request["ChromeOsId"]);
            Response.Write("\r\n                <br/>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n");
        }
    }
}
