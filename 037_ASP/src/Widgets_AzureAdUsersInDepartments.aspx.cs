/*
 * Azure AD users-by-department widget: after the InventoryReports check, the view model returned
 * by Widgets.AzureAdUserDepartments.Load is kept for the markup.
 */
using LS.Models;
using LS.Models.ViewModels.AzureAd;
using LS.Services;
using LS.Services.Abstracts;
using System;

public partial class WidgetsAzureAdUserDepartments : BaseControl
{
	public AzureAdUserDepartmentsViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.InventoryReports);

		ViewModel = Widgets.AzureAdUserDepartments.Load(sender, e);
    }
}
