/*
 * Code-behind for the current packages page. After the WorkstationsOrSoftware role check,
 * Page_Load replaces ViewModel with the result of CF.CurrentPackages.Load.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;


using LS;
using LS.Enums;
using LS.Models;
using LS.Models.ViewModels;


/// <summary>
/// Unlike the other deployment pages here, this page implements only IRequiresSessionState and not
/// IReadOnlySessionState.
/// </summary>
public class deployment_CurrentPackages : LS.NoViewStatePage, IRequiresSessionState
{
    /// <summary>
    /// Null until Page_Load assigns it.
    /// </summary>
    public CurrentPackagesViewModel ViewModel;

    protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;
    protected new ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.WorkstationsOrSoftware);
        ViewModel = LS.CF.CurrentPackages.Load();
    }
}
