/*
 * Fetches an Active Directory user and that user's organization details from the request's
 * identifying values after a role check; with no usable identifier, both results remain null.
 */
using System;

using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.ActiveDirectory;

using User = LS.User;

// ReSharper disable once CheckNamespace
public partial class User_Tabs_OnPremisesAd_Organization : NoViewStatePage
{
    private ActiveDirectoryRepository _activeDirectoryRepository;
    private ActiveDirectoryController _activeDirectoryController;

    public AdUserOrganization Organization;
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

        // The && pair groups first, so an email or a upn by itself is enough, while a username
        // needs a domain beside it. Otherwise AdUser and Organization are never assigned.
        if (!string.IsNullOrEmpty(userDomain) && !string.IsNullOrEmpty(username) || !string.IsNullOrEmpty(email) || !string.IsNullOrEmpty(upn))
        {
            AdUser = _activeDirectoryController.GetAdUser(userDomain, username, email, upn);
            Organization = _activeDirectoryController.GetAdUserOrganization(userDomain, username, email, upn);
        }
    }
}
