/*
 * Reads an Active Directory user and that user's extension attributes, passing the request's
 * domain, username, email and upn to the controller. Attributes is a list that stays null, not
 * empty, when the lookup is skipped.
 */
using System;
using System.Collections.Generic;

using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.ActiveDirectory;

using User = LS.User;

// ReSharper disable once CheckNamespace
public partial class User_Tabs_OnPremisesAd_ExtensionAttributes : NoViewStatePage
{
    private ActiveDirectoryRepository _activeDirectoryRepository;
    private ActiveDirectoryController _activeDirectoryController;

    public List<AdProperty> Attributes;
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

        // Because && binds first, one email or upn is enough to run the lookups. A username alone
        // or a domain alone is not, so in those cases both public fields keep their null defaults.
        if (!string.IsNullOrEmpty(userDomain) && !string.IsNullOrEmpty(username) || !string.IsNullOrEmpty(email) || !string.IsNullOrEmpty(upn))
        {
            AdUser = _activeDirectoryController.GetAdUser(userDomain, username, email, upn);
            Attributes = _activeDirectoryController.GetExtensionAttributes(userDomain, username, email, upn);
        }
    }
}
