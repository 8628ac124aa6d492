/*
 * Fetches an Active Directory user and that user's audit data, using the same four request values
 * for both calls, after a role check; both results stay null when the request gives no usable key.
 */
using System;

using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.ActiveDirectory;

using User = LS.User;

// ReSharper disable once CheckNamespace
public partial class User_Tabs_OnPremisesAd_Audit : NoViewStatePage
{
    private ActiveDirectoryRepository _activeDirectoryRepository;
    private ActiveDirectoryController _activeDirectoryController;

    public AdUserAudit Audit;
    public AdUser AdUser;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.WebRole_Inventory);

        _activeDirectoryRepository = new ActiveDirectoryRepository();
        _activeDirectoryController = new ActiveDirectoryController(_activeDirectoryRepository);

        var userDomain = Request["userdomain"];
        var username = Request["username"];
        var email = Request["email"];
        var upn = Request["upn"];

        // This reads as (domain and username) or email or upn. Only "userdomain" set fails, but
        // only "upn" set passes and sends null domain and username to both controller calls.
        if (!string.IsNullOrEmpty(userDomain) && !string.IsNullOrEmpty(username) || !string.IsNullOrEmpty(email) || !string.IsNullOrEmpty(upn))
        {
            AdUser = _activeDirectoryController.GetAdUser(userDomain, username, email, upn);
            Audit = _activeDirectoryController.GetAdUserAudit(userDomain, username, email, upn);
        }
    }
}
