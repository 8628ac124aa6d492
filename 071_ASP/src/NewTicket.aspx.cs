/*
 * Renders a small widget with one large button-styled link to the helpdesk new-ticket page, and
 * sets the widget's title in the topmost window. Page_Load checks website access and redirects
 * users who lack both ticket permission and agent status. Rendering goes entirely through
 * RenderContent, which FrameworkInitialize registers.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Models;
using Enums = LS.Enums;

public class Widgets_NewTicket : BaseControl
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();
        SetRenderMethodDelegate(RenderContent);
        Request.ValidateInput();
    }

	protected void Page_Load(object sender, EventArgs e)
	{
        General.CheckWebsiteAccess();

        // The redirect happens only when both checks fail, so an agent without the Tickets
        // permission still gets the widget.
        if (!LS.User.Current().IsInRole(Enums.Permission.Tickets) && !LS.User.Current().IsAgent())
        {
            Response.Redirect(LS.General.PathPrefix() + "noaccess.aspx?failed=1&permissions=" + WebUser.GetPermissionDescription(Enums.Permission.Tickets) + "%20or%20Agent%20Permissions");
        }
	}

    private void RenderContent(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n<script type=\"text/javascript\">\r\n\r\n    $(document).ready(function () {\r\n");
        // Targets the title element in window.top's document rather than the widget's own, and the
        // translation is encoded for a JavaScript string literal.
        writer.Write("        $('#WTitle" + TabControlID + "', window.top.document).text('"
            + Tr.Do("New ticket", Tr.TranslationEncoding.JavaScript) + "');\r\n");
        writer.Write("    });\r\n    \r\n</script>\r\n");

        writer.Write("<div class=\"dragbox-content\">\r\n    <div id=\"defnewtick\">\r\n");
        writer.Write("        <a href=\"" + LS.General.PathPrefix() + "helpdesk/NewTicket.aspx?tid=-5\" class=\"btn\" style=\"width: 94%;\">");
        writer.Write("<span style=\"float: left; margin-left: 18px; margin-top: 5px;\"><img alt=\"\" src=\""
            + LS.General.PathPrefix() + "images/starnew.png\" width=\"48\" height=\"48\"/></span>");
        // The same translated label is encoded for HTML here, because it goes into markup rather
        // than script.
        writer.Write("<span style=\"font-size: 16px; float: left; padding-bottom: 5px; margin-left: 5px; margin-top: 10px;\">"
            + Tr.Do("New ticket", Tr.TranslationEncoding.Html) + "</span></a>\r\n");
        writer.Write("    </div>\r\n</div>");
    }
}
