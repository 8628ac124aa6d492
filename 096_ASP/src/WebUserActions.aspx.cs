/*
 * Serves HTML fragments for the web user configuration dialogs, picked by the action query value.
 * Page_Load checks the configuration permission and then passes the request to a shared handler.
 * FrameworkInitialize builds three forms in code. Render never calls the base renderer, so it
 * writes only the one form that matches the action on a first request. The website access form
 * gets its content from a render delegate, which inlines another page and shows the AD group
 * refresh state taken from application properties.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using System.Web.Security;
using LS.Utility;

public class configuration_WebUsers_WebUserActions : LS.NoViewStatePage
{
    // the page's posts, as its other copy (App_web_configuration_webusers_webuseractions.aspx.cs.cs) runs them
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // The permission check runs before the shared Load call, so any handling in that call
        // comes after it.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration_WebUsers);
        LS.CF.WebUserActions.Load(sender, e);
    }

    protected HtmlForm addgroupform;
    protected TextBox groupname;
    protected HtmlForm Form1;
    protected HtmlForm changewebsiteaccessfrm;

    /// <summary>
    /// Builds the three dialog forms in code and adds them to the page; the order they are added
    /// does not change the output, because Render picks one form by action.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();

        addgroupform = new HtmlForm();
        addgroupform.ID = "addgroupform";
        addgroupform.Controls.Add(new LiteralControl("\r\n    <label>Groupname: </label>\r\n    "));
        groupname = new TextBox();
        groupname.ApplyStyleSheetSkin(this);
        groupname.ID = "groupname";
        groupname.CssClass = "required";
        addgroupform.Controls.Add(groupname);
        addgroupform.Controls.Add(new LiteralControl("\r\n"));
        Controls.Add(addgroupform);

        Form1 = new HtmlForm();
        Form1.ID = "Form1";
        Form1.Controls.Add(new LiteralControl("\r\n        <table>\r\n            <tr>\r\n                <td><label for=\"customgroup\">Custom user or group:</label></td>\r\n                <td><input type=\"text\" id=\"customgroup\" name=\"customgroup\" style=\"width: 300px; margin-top: 5px;\" class=\"required\" maxlength=\"150\"/></td>\r\n            </tr>\r\n        </table>\r\n    "));
        Controls.Add(Form1);

        changewebsiteaccessfrm = new HtmlForm();
        changewebsiteaccessfrm.ID = "changewebsiteaccessfrm";
        // With a render delegate, the form's inner content is written by RenderWebsiteAccessForm
        // instead of by child controls.
        changewebsiteaccessfrm.SetRenderMethodDelegate(RenderWebsiteAccessForm);
        Controls.Add(changewebsiteaccessfrm);

        // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
    }

    private void RenderWebsiteAccessForm(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n        <div id=\"addWebsiteAccessGroupsWrap\" class=\"dynamicTableWrapper\">\r\n            ");
        // Runs the website access groups page in place with includeWebsiteAccess=0, so its output
        // lands inside the wrap div.
        Server.Execute(LS.General.PathPrefix() + "configuration/WebsiteAccessGroups.aspx?includeWebsiteAccess=0");
        writer.Write("\r\n        </div>\r\n        <br class=\"clear\"/>\r\n        ");
        // Both checks read the same property: when AdGroupsBeingSet is off, the refresh button is
        // written and the running notice gets display: none; when it is on, only the visible
        // notice appears.
        if (!ApplicationProperties.IsApplicationPropertyEnabled("AdGroupsBeingSet"))
        {
            writer.Write("\r\n            <a href=\"#\" id=\"refreshadgroups\" style=\"margin-right: 15px;\" class=\"btn\" title=\"Refresh AD Groups\">Refresh AD Groups</a>\r\n        ");
        }
        writer.Write("\r\n        <span id=\"refreshingadgroups\" style=\"margin-right: 15px; ");
        if (!ApplicationProperties.IsApplicationPropertyEnabled("AdGroupsBeingSet"))
        {
            writer.Write("display: none;");
        }
        writer.Write("\">AD groups lookup is currently running. </span>\r\n        ");
        // A non-empty value stored from the last lookup adds the error notice; an empty string
        // adds nothing.
        if (!string.IsNullOrEmpty(Application["AdGroupsLookupIssue"].ToString()))
        {
            writer.Write("\r\n            <span class=\"rred\">An error occurred during the last AD groups lookup.</span>\r\n        ");
        }
    }

    protected override void Render(HtmlTextWriter writer)
    {
        // These headers stop the browser from reusing a stale fragment, so reopening a dialog
        // shows the current group state.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        // Each branch needs a first request; a postback, or an action no branch matches such as
        // refreshadgroups, leaves the body empty because base.Render is never called.
        if (Request["action"] == "addGroup" && !IsPostBack) { addgroupform.RenderControl(writer); writer.Write("\r\n\r\n"); }
        else if (Request["action"] == "addcustomgroup" && !IsPostBack) { Form1.RenderControl(writer); writer.Write("\r\n"); }
        else if (Request["action"] == "changewebsiteaccess" && !IsPostBack)
        {
            // The script moves the refresh button and notice next to the dialog's OK button. It
            // swaps the click handler with off and then on, so loading this fragment again does
            // not stack handlers and post twice. The alert and the button swap happen right after
            // the post is sent, without waiting for its reply; a reply that carries Error shows
            // Emsg.
            writer.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            $('#dialogOK').before($('#refreshadgroups'));\r\n            $('#dialogOK').before($('#refreshingadgroups'));\r\n        });\r\n\r\n        $(document).off('click', '#refreshadgroups');\r\n        $(document).on('click', '#refreshadgroups', function (e) {\r\n            e.preventDefault();\r\n            ShowLoading();\r\n            $.post(\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("configuration/WebUsers/WebUserActions.aspx?action=refreshadgroups\", function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n            });\r\n            CustomAlert('AD groups will be refreshed. Re-open this dialog to see updated groups.', 'Info', 'info');\r\n            $('#refreshadgroups').remove();\r\n            $('#refreshingadgroups').show();\r\n            HideLoading();\r\n        });\r\n\r\n        function ShowLoading() {\r\n            $(\"#loadingDialogx\").show();\r\n            $(\"#loadingDialog2x\").show();\r\n        }\r\n        function HideLoading() {\r\n            $(\"#loadingDialogx\").hide();\r\n            $(\"#loadingDialog2x\").hide();\r\n        }\r\n    </script>\r\n    <div id='loadingDialogx' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001; display: none;'></div>\r\n    <div id='loadingDialog2x' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009; display: none;'><img class=\"loadingGif\" style='float:left;margin-right:5px;' src='");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/loading.gif' /><div style='float:left;'>Refreshing ...</div></div>\r\n    ");
            // Writes the form, whose contents come from the render delegate.
            changewebsiteaccessfrm.RenderControl(writer);
            writer.Write("\r\n");
        }
    }
}
