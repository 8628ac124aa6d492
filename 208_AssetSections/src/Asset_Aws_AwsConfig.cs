/*
 * Renders one titled section of an asset page around the output of another page, run through
 * Server.Execute on sectionPath. A request value of long=1 picks a bare padded table with no title
 * row. Any other value adds a header row with the section icon, the bold section name and, when
 * showAll is set, a Show all toggle, and ends with a line break after the table.
 */
using LS;
using LS.Models.Shared;
using LS.Models.User;
using System.Web;
using System.Web.UI;

public partial class Asset_Aws_AwsConfig : AssetPageBase
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        this.Title = string.Empty;
        this.EnableViewState = false;
        this.InitializeCulture();
        // ValidateInput subjects later reads of the request collections, such as Request["long"]
        // in Render, to ASP.NET request validation.
        this.Request.ValidateInput();
    }

    protected override void Render(HtmlTextWriter writer)
    {
        // Only the exact string "1" picks the compact form; a missing value is null and takes the
        // titled form.
        if (this.Request["long"] == "1")
        {
            writer.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n    ");
            this.Server.Execute(sectionPath);
            writer.Write("\r\n</table>\r\n");
        }
        else
        {
            writer.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n    <tr>\r\n        <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"white-space: nowrap;\">\r\n            <img src=\"");
            writer.Write(imagePath);
            writer.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />\r\n            <strong>");
            writer.Write(sectionName);
            writer.Write("</strong>\r\n\r\n            ");
            if (showAll)
            {
                writer.Write("\r\n            <a data-expanded=\"0\" class=\"toggleAllBtn showdetails\" style=\"margin-left: 3px;\">\r\n                <img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/expand.gif\" alt=\"\" width=\"9\" height=\"9\" />&nbsp;\r\n                    <span>Show all</span>\r\n            </a>\r\n            ");
            }
            writer.Write("\r\n        </td>\r\n    </tr>\r\n    ");
            this.Server.Execute(sectionPath);
            writer.Write("\r\n</table>\r\n<br />\r\n");
        }
    }
}
