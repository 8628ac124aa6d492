/*
 * Writes the whole access-denied page by hand in Render, splicing the path prefix, the current
 * user and request values between fixed HTML pieces. base.Render is never called, so the page's
 * own control tree produces no output. Query values decide what appears: 'failed' adds the denial
 * notice, and 'permission', 'permissions' or 'nowebsiteaccess' pick the reason. Authentication
 * state decides where the user name comes from and whether the logon row is shown.
 */
using System.Web;

public partial class noaccess_aspx : System.Web.UI.Page
{
    protected override void Render(System.Web.UI.HtmlTextWriter writer)
    {
        // Prepended to every image, stylesheet and link URL below, so they all resolve against the
        // same base.
        string prefix = LS.General.PathPrefix();
        var user = LS.User.Current();

        writer.Write(@"
<!DOCTYPE html>
<html>
<head>
    <title>Miletra website access</title>
    <link rel=""shortcut icon"" href=""favicon.ico"" type=""image/x-icon"" />
    <link rel=""stylesheet"" type=""text/css"" href=""");
        writer.Write(prefix);
        // The stylesheet query string is the web version followed by "dark" when dark mode is on,
        // so the light and dark variants get distinct URLs. For example, version 5.1 gives "5.1"
        // in light mode or "5.1dark" in dark mode.
        writer.Write("css/miletra/jquery-ui-1.14.1.custom.css?");
        writer.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
        writer.Write(HttpUtility.HtmlEncode(user.DarkMode ? "dark" : ""));
        writer.Write(@""" />
</head>
<style>
    .rred
    {
        color: var(--text-danger);
    }
    
    body
    {
          background: #FFFFFF;
          font-family: Arial, sans-serif;
          font-size: 12px;
          padding: 0px;
          margin: 0px;
          color: #333333;
    }
    
    a.returnToLogin
    {
        text-decoration: none;
        color: rgb(255, 136, 0);
    }
    
    a.returnToLogin:hover
    {
        color: rgb(68, 68, 68);
    }
</style>
<body>    
<table border=""0"" align=""center"" cellpadding=""0"" cellspacing=""0"" >
  <tr>
    <td>
        <br />
        <br />
        <br />
        <br />
        <br />
    </td>
  </tr>
  <tr>
    <td>
    <table border=""0"" cellspacing=""0"" cellpadding=""8"" style=""background-color:#FFFFFF;border:#CCC 1px solid;"">
      <tr>
        <td><img src=""");
        writer.Write(prefix);
        writer.Write(@"images/miletra.png"" width=""124"" height=""26"" hspace=""0"" vspace=""4"" border=""0"" />
            <span style=""float: right;margin-top: 4px;"">
                ");
        // The link back to Default.aspx only appears for users holding the access permission; the
        // login link below is shown to everyone.
        if (user.IsInRole(LS.Enums.Permission.PERM_ACCESS))
        {
            writer.Write(@"
                    <a href=""");
            writer.Write(prefix);
            writer.Write(@"Default.aspx"" class=""returnToLogin"">
                        <img src=""");
            writer.Write(prefix);
            writer.Write(@"images/return_arrow.png"" width=""12"" height=""12"" style=""margin-right: 3px;""/>
                        Redirect me
                    </a>
                ");
        }
        writer.Write(@"
                <br/>
                <a href=""");
        writer.Write(prefix);
        writer.Write(@"login.aspx"" class=""returnToLogin"">
                    <img src=""");
        writer.Write(prefix);
        writer.Write(@"images/return_arrow.png"" width=""12"" height=""12"" style=""margin-right: 3px;""/>
                    Return to login
                </a>
            </span>
            <br />
            <br />
");
        // Only presence is tested, so any value for 'failed', even an empty one, shows the denial
        // line.
        if (Request["failed"] != null)
        {
            writer.Write("<span class=\"rred\">You have no access to this webpage.</span><br/><br />\r\n");
        }
        writer.Write(@"

<table border=""0"" cellspacing=""0"" cellpadding=""2"">
  <tr>
    <td><img src=""");
        writer.Write(prefix);
        writer.Write(@"images/user.png"" width=""16"" height=""16"" /></td>
    <td><strong>User:</strong></td>
    <td>");

        string userName;
        if (Request.IsAuthenticated)
            userName = Request.ServerVariables["AUTH_USER"];
        else
            userName = user.UserDomain + "\\" + user.UserName;
        // If either source yields exactly "..\Unauthenticated", the page shows "Built-in admin"
        // instead.
        if (userName == "..\\Unauthenticated")
            userName = "Built-in admin";
        writer.Write(HttpUtility.HtmlEncode(userName));

        writer.Write(@"</td>
  </tr>
  <tr>
    <td><img src=""");
        writer.Write(prefix);
        writer.Write(@"images/evinformation.png"" width=""16"" height=""16"" /></td>
    <td><strong>Reason:</strong></td>
    <td>");
        // The checks run in this order, so 'permission' wins over 'permissions'. 'nowebsiteaccess'
        // counts only when neither permission value is given and it equals "true" exactly. With
        // none of them, the Reason cell stays empty.
        if (!string.IsNullOrEmpty(Request["permission"]))
            writer.Write("You are missing the following permission:");
        else if (!string.IsNullOrEmpty(Request["permissions"]))
            writer.Write("You are missing one of the following permissions:");
        else if (Request["nowebsiteaccess"] == "true")
            writer.Write("You have no rights granted to access this website");
        writer.Write(@"</td>
  </tr>
  ");
        // When both values are present, they are written back to back in one cell with no
        // separator.
        if (!string.IsNullOrEmpty(Request["permission"]) || !string.IsNullOrEmpty(Request["permissions"]))
        {
            writer.Write(@"
  <tr>
    <td></td>
    <td></td>
    <td><span style='font-style:italic'>");
            writer.Write(HttpUtility.HtmlEncode(Request["permission"]));
            writer.Write(HttpUtility.HtmlEncode(Request["permissions"]));
            writer.Write(@"</span></td>
  </tr>
  ");
        }
        // The logon-type row, taken from AUTH_TYPE, only appears for authenticated requests.
        if (Request.IsAuthenticated)
        {
            writer.Write(@"
  <tr>
    <td><img src=""");
            writer.Write(prefix);
            writer.Write(@"images/lock.png"" width=""16"" height=""16"" /></td>
    <td><strong>Logon:</strong></td>
    <td>");
            writer.Write(HttpUtility.HtmlEncode(Request.ServerVariables["AUTH_TYPE"]));
            writer.Write(@"</td>
  </tr>
  ");
        }
        writer.Write(@"
</table><br />
</td>
      </tr>
    </table></td>
  </tr>
</table>
<br />
        <br />
        <br />
        <br />
        <br />
    </body>
</html>
");
    }
}
