/*
 * Page_Load restricts the widget to administrators and stores the view model returned by a shared
 * Azure AD user-departments loader.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;
using LS.Models.ViewModels.AzureAd;

public partial class WidgetsAzureAdUserDepartments : LS.BaseControl
{
    public AzureAdUserDepartmentsViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.Administrator);

        // Here the loader returns its model rather than assigning fields through ref parameters.
        ViewModel = LS.Widgets.AzureAdUserDepartments.Load(sender, e);
    }
}
