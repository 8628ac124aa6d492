/*
 * Checks the product-key permission, then lets a shared loader handle the request and set agentKey
 * by reference; agentKey starts empty, so the loader receives a non-null string.
 */
using LS;
using LS.Enums;
using System;
using System.Web.UI.HtmlControls;


public partial class hdconfig_HelpdeskLicenses_HelpdeskLicensesActions : NoViewStatePage
{
    protected HtmlForm Form1;
    protected HtmlForm Form2;
    protected HtmlForm Form3;
    protected HtmlForm Form4;
    public string agentKey = string.Empty;


    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.CanChangeProductKey);

        LS.CF.HelpdeskLicensesActions.Load( sender, e, ref agentKey );

    }
}
