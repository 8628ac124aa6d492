/*
 * Loads an Active Directory user and that user's address from the request's userdomain, username,
 * email and upn values, after a role check. Both fields stay null when the request names no one.
 */
using System;

using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.ActiveDirectory;

using User = LS.User;

// ReSharper disable once CheckNamespace
public partial class User_Tabs_OnPremisesAd_Address : NoViewStatePage
{
    private ActiveDirectoryRepository _activeDirectoryRepository;
    private ActiveDirectoryController _activeDirectoryController;

    public AdUserAddress Address;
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

        // && binds tighter than ||, so this passes for a domain with a username, or for an email
        // or upn on its own. A domain without a username, and with no email or upn, skips both
        // lookups.
        if (!string.IsNullOrEmpty(userDomain) && !string.IsNullOrEmpty(username) || !string.IsNullOrEmpty(email) || !string.IsNullOrEmpty(upn))
        {
            AdUser = _activeDirectoryController.GetAdUser(userDomain, username, email, upn);
            Address = _activeDirectoryController.GetAdUserAddress(userDomain, username, email, upn);
        }
    }
}
