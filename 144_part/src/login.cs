/*
 * Code-behind for the login page. Page_Load lets LS.WS.Login.Load fill the public fields by ref,
 * then sets translated captions. On first display it also prefills the username from the previous
 * login. LoginButton_OnClick requires a name, then takes either the built-in admin path or the
 * Windows path. Both paths end in LS.WS.Login.LoginBtnClick and differ only in its last flag.
 */
using System;
using System.Data;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers;
using LS.Models;
using LS.UserPreferences;
using Newtonsoft.Json.Linq;

[global::System.Serializable]
public class login : global::LS.NoViewStatePage, global::System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Four slots filled by Login.Load. Slots 0 and 1 are read as domain and user name when
    /// prefilling NameTextBox.
    /// </summary>
    public global::System.String[] previouslogin = new string[4];

    public global::System.String thisdomain = "";

    public global::System.Boolean indomain = true;

    public global::System.String hostname = "";

    /// <summary>
    /// Set by Login.Load. Postback click handlers run after Page_Load, so the value is already set
    /// when LoginButton_OnClick reads it.
    /// </summary>
    public global::System.Boolean adminlogin = false;

    public global::System.Data.DataRow customlayout;

    public global::System.Boolean CloudFirstBlocked = false;

    protected global::System.Web.UI.WebControls.Image userpicbox;

    protected global::System.Web.UI.WebControls.TextBox NameTextBox;

    protected global::LS.CustomControls.LsPasswordControl passwordControl;

    protected global::System.Web.UI.WebControls.Button LoginButton;

    protected global::System.Web.UI.WebControls.Button defaultuser;

    protected global::System.Web.UI.WebControls.CustomValidator CustomValidator;

    protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

    protected global::System.Web.UI.HtmlControls.HtmlForm loginform;

    protected void Page_Load(global::System.Object sender, global::System.EventArgs e)
    {
        try
        {
            // Called before Login.Load, so the browser check happens before any login work.
            global::LS.General.UnsupportedBrowserRedirect();
            global::LS.WS.Login.Load(sender, e, ref adminlogin, ref customlayout, ref previouslogin, ref thisdomain, ref indomain, ref hostname, ref CloudFirstBlocked);
            NameTextBox.Attributes.Add("placeholder", global::LS.Tr.Do("Username", global::LS.Tr.TranslationEncoding.Encoded));
            LoginButton.Text = "WINDOWS " + global::LS.Strings.UCase(global::LS.Tr.Do("Login", global::LS.Tr.TranslationEncoding.Encoded));
            defaultuser.Text = global::LS.Strings.UCase(global::LS.Tr.Do("Built-in Admin", global::LS.Tr.TranslationEncoding.Encoded));
            CustomValidator.ErrorMessage = "Invalid login credentials!";
            if (!IsPostBack)
            {
                if (previouslogin[0] != null && previouslogin[1] != null && previouslogin[0] + @"\" + previouslogin[1] != "admin\\admin") NameTextBox.Text = (string.IsNullOrEmpty(previouslogin[0]) || thisdomain == previouslogin[0] ? "" : previouslogin[0] + @"\") + previouslogin[1];
            }

            userpicbox.ImageUrl = global::LS.General.PathPrefix() + "images/Unauthenticated.jpg";
        }
        catch (global::System.Threading.ThreadAbortException)
        {
            // The thread could abort due to meeting certain criteria, but logging in successfully is exactly what we want
        }
        catch (global::System.Exception ex)
        {
            // Other errors are logged and swallowed, so the page still renders with whatever was
            // set before the failure.
            global::LS.ErrorLogging.LogToFile(ex, "login.aspx Page_Load: Error occurred when logging in.");
        }
    }
    protected void LoginButton_OnClick(object sender, EventArgs e)
    {

        // An empty name stores a translated error in Session["loginerror"], and LoginBtnClick is
        // not called.
        if (string.IsNullOrEmpty(NameTextBox.Text))
        {
            Session["loginerror"] = global::LS.Tr.Do("Name not filled in", global::LS.Tr.TranslationEncoding.ShortEncoded) + "!";
        }
        else
        {
            if (adminlogin)
            {
                // In admin mode, an admin user name goes to defaultuser_OnClick, which passes true
                // instead of false as the last flag.
                if (global::LS.WS.Login.IsAdminUserName(NameTextBox))
                {
                    defaultuser_OnClick(sender, e);
                    return;
                }
            }

            global::LS.WS.Login.LoginBtnClick(sender, e, NameTextBox, CustomValidator, adminlogin, false);
        }
    }

    protected void defaultuser_OnClick(object sender, EventArgs e)
    {
        global::LS.WS.Login.LoginBtnClick(sender, e, NameTextBox, CustomValidator, adminlogin, true);
    }
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (global::System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return (global::ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
}
