/*
 * Code-behind for the credential editing page. Page_Load enforces the Configuration permission
 * first, then passes every control field by ref to LS.CF.EditCredentials.Load, which can fill or
 * replace them.
 */
using System;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;

public class Configuration_EditCredentials : LS.NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    /// <summary>
    /// These fields are assigned by the builder methods in configuration_editcredentials_aspx
    /// before Page_Load runs.
    /// </summary>
    protected HtmlImage CredImage;
    protected HtmlInputHidden txtCredID;
    protected HtmlGenericControl lblType;
    protected HtmlInputText name;
    protected HtmlInputText login;
    protected HtmlInputText password2;
    protected HtmlInputText password1;
    protected HtmlForm frmEditCredentials;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        LS.CF.EditCredentials.Load(ref name, ref login, ref lblType, ref txtCredID, ref password1, ref password2, ref CredImage);
    }
}
