// The login page's work (login.aspx). Two ways in: the built-in admin (when tsysconfig.adminlogin allows it) and a
// Windows account, whose password the Windows domain checks (an LDAP bind to the domain named in the user name or
// the machine's domain).
using System;
using System.Data;
using System.DirectoryServices;
using System.Net;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace LS.WS
{
    public static class Login
    {
        public static void Load(object sender, EventArgs e, ref bool adminlogin, ref DataRow customlayout, ref string[] previouslogin,
            ref string thisdomain, ref bool indomain, ref string hostname, ref bool CloudFirstBlocked)
        {
            var context = HttpContext.Current;
            var page = (Page)sender;
            // an error is shown by the answer to the failed attempt only
            if (!page.IsPostBack) context.Session["loginerror"] = "";

            adminlogin = Convert.ToBoolean(DB.ExecuteScalar("SELECT adminlogin FROM tsysconfig"));
            customlayout = DB.ExecuteDataset("SELECT * FROM TsysCustomLayout").Rows[0];
            thisdomain = Environment.UserDomainName;
            indomain = !string.Equals(thisdomain, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
            hostname = Dns.GetHostName();
            CloudFirstBlocked = false;

            // the Windows account the browser sent, if any: DOMAIN\name
            var identity = context.User?.Identity?.Name ?? "";
            var slash = identity.IndexOf('\\');
            previouslogin = new string[4];
            if (identity != "")
            {
                previouslogin[0] = slash < 0 ? "" : identity.Substring(0, slash);
                previouslogin[1] = identity.Substring(slash + 1);
            }
        }

        /// <summary>"admin" (in any case, with or without a domain) names the built-in admin.</summary>
        public static bool IsAdminUserName(ITextControl name)
        {
            var text = (name.Text ?? "").Trim();
            var slash = text.LastIndexOf('\\');
            return string.Equals(slash < 0 ? text : text.Substring(slash + 1), "admin", StringComparison.OrdinalIgnoreCase);
        }

        public static void LoginBtnClick(object sender, EventArgs e, TextBox nameTextBox, CustomValidator validator, bool adminlogin, bool builtInAdmin)
        {
            var context = HttpContext.Current;
            User user = null;
            if (builtInAdmin)
            {
                if (adminlogin) user = User.Load(User.BuiltInAdminDomain, User.BuiltInAdminName);
            }
            else
            {
                var text = (nameTextBox.Text ?? "").Trim();
                var slash = text.IndexOf('\\');
                var domain = slash < 0 ? Environment.UserDomainName : text.Substring(0, slash);
                var name = text.Substring(slash + 1);
                var password = context.Request.Form["PasswordTextBox"] ?? "";
                if (password != "" && WindowsLogonValid(domain, name, password))
                    user = User.Load(domain, name);
            }

            if (user == null)
            {
                validator.IsValid = false;
                context.Session["loginerror"] = validator.ErrorMessage;
                return;
            }

            context.Session["Webuser"] = user;
            Global.AddRunningSession(context, user);
            context.Session["loginerror"] = "";
            var returnUrl = context.Request.QueryString["ReturnUrl"];
            context.Response.Redirect(!string.IsNullOrEmpty(returnUrl) && returnUrl.StartsWith("/") && !returnUrl.StartsWith("//") ? returnUrl : General.PathPrefix() + "Default.aspx");
        }

        // The domain checks the password: a bind as the user to the domain's directory.
        internal static bool WindowsLogonValid(string domain, string name, string password)
        {
            try
            {
                using (var entry = new DirectoryEntry("LDAP://" + domain, domain + "\\" + name, password))
                {
                    entry.RefreshCache(); // binds with the credentials
                    return true;
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Login: Windows logon of " + domain + "\\" + name + " failed");
                return false;
            }
        }
    }
}
