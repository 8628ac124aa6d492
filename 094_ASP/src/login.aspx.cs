/*
 * Page_Load prepares the controls through LS.WS.Login.Load, which fills the public fields by
 * reference. The two button handlers forward the entered name to LS.WS.Login.LoginBtnClick, whose
 * last argument is false for a Windows login and true for the built-in admin login.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using LS;
using LS.Models;
using LS.WS;

public partial class login : NoViewStatePage
{
    /// <summary>
    /// Four slots filled by the loader; slot 0 is used as the domain part and slot 1 as the user
    /// name.
    /// </summary>
    public string[] previouslogin = new string[4];

    public bool adminlogin;

    protected global::System.Web.UI.WebControls.Image userpicbox;

    protected global::System.Web.UI.WebControls.TextBox NameTextBox;

    protected global::LS.CustomControls.LsPasswordControl passwordControl;

    protected global::System.Web.UI.WebControls.Button LoginButton;

    protected global::System.Web.UI.WebControls.Button defaultuser;

    protected global::System.Web.UI.WebControls.CustomValidator CustomValidator;

    protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

    protected global::System.Web.UI.HtmlControls.HtmlForm loginform;

    public DataRow customlayout;

    public string thisdomain = "";

    public bool indomain = true;

    public string hostname = "";

    public bool CloudFirstBlocked = false;

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            General.UnsupportedBrowserRedirect();
            LS.WS.Login.Load(sender, e, ref adminlogin, ref customlayout, ref previouslogin, ref thisdomain, ref indomain, ref hostname, ref CloudFirstBlocked);

            NameTextBox.Attributes.Add("placeholder", Tr.Do("Username"));

            LoginButton.Text = "WINDOWS " + Strings.UCase(Tr.Do("Login"));
            defaultuser.Text = Strings.UCase(Tr.Do("Built-in Admin"));

            CustomValidator.ErrorMessage = "Invalid login credentials!";

            // Applies only on the first GET, and never to the "admin\admin" pair. The domain
            // prefix is dropped when it is empty or equal to thisdomain. For example,
            // {"CORP","jdoe"} shows "jdoe" when thisdomain is "CORP", and "CORP\jdoe" otherwise.
            if (!IsPostBack && previouslogin[0] != null && previouslogin[1] != null && previouslogin[0] + "\\" + previouslogin[1] != "admin\\admin")
            {
                NameTextBox.Text = (String.IsNullOrEmpty(previouslogin[0]) || thisdomain == previouslogin[0] ? "" : (previouslogin[0] + "\\")) + previouslogin[1];
            }
            userpicbox.ImageUrl = General.PathPrefix() + "images/Unauthenticated.jpg";
        }
        catch (System.Threading.ThreadAbortException) { }
        catch (Exception ex)
        {
            // A ThreadAbortException, raised when a redirect ends the response, is ignored above.
            // Any other error is logged and swallowed, so the page still renders.
            ErrorLogging.LogToFile(ex, "login.aspx Page_Load: Error occurred when logging in.");
        }
    }

    protected void LoginButton_OnClick(object sender, EventArgs e)
    {
        // An empty name stops here with a translated message stored in the session under
        // "loginerror"; no login is attempted.
        if (String.IsNullOrEmpty(NameTextBox.Text))
        {
            var sendBackMsg = Tr.Do("Name not filled in", Tr.TranslationEncoding.UFT8) + "!";
            System.Web.HttpContext.Current.Session["loginerror"] = sendBackMsg;
        }
        else
        {
            // With adminlogin set, an admin user name typed into the Windows login box is handled
            // as if the built-in admin button had been pressed.
            if (adminlogin && LS.WS.Login.IsAdminUserName((ITextControl)NameTextBox))
            {
                defaultuser_OnClick(sender, e);
                return;
            }
            LS.WS.Login.LoginBtnClick(sender, e, NameTextBox, CustomValidator, adminlogin, false);
        }
    }

    protected void defaultuser_OnClick(object sender, EventArgs e)
    {
        LS.WS.Login.LoginBtnClick(sender, e, NameTextBox, CustomValidator, adminlogin, true);
    }
}
