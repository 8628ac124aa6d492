/*
 * Code-behind for the credential edit page. It first runs a role check that redirects users
 * without the product-key permission. It then passes every form control by reference to a shared
 * loader, so the loader can populate or replace them.
 */
using LS;
using System;
using System.Web.UI.HtmlControls;

public partial class Configuration_EditCredentials : NoViewStatePage
{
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
        User.Current().CheckRoleRedirect(LS.Enums.Permission.CanChangeProductKey);

        LS.CF.EditCredentials.Load(ref name, ref login, ref lblType, ref txtCredID, ref password1, ref password2, ref CredImage);
    }
}
