/*
 * Loads a person's subordinates for a read-only page from two sources: an Active Directory lookup
 * by domain with username, by email, or by UPN, and an Azure AD lookup by UPN alone. Both results
 * are public fields the markup reads, and each stays null when its lookup is skipped.
 */
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.AzureAd;
using System.Collections.Generic;
using System.Data;
using System.Web;

public partial class User_Subordinates : NoViewStatePage
{
    private ActiveDirectoryController _activeDirectoryController = new ActiveDirectoryController(new ActiveDirectoryRepository());
    private readonly AzureAdController _azureAdController = new AzureAdController(new AzureAdRepository());
    #region Properties

    public DataTable Subordinates;
    public List<AzureAdUser> AzureAdSubordinates;
    #endregion

    #region Methods

    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.ReadOnlyAccess);

        var userDomain = Request["userdomain"];
        var username = Request["username"];
        var email = Request["email"];
        var upn = Request["upn"];
        // Domain and username only count as a key together; either email or UPN alone is enough.
        if ((!string.IsNullOrEmpty(userDomain) && !string.IsNullOrEmpty(username)) ||
            !string.IsNullOrEmpty(email) ||
            !string.IsNullOrEmpty(upn))
        {
            Subordinates = _activeDirectoryController.GetSubordinates(userDomain, username, email, upn);
        }

        // Only a UPN drives the Azure AD lookup, even when domain, username or email were
        // supplied.
        if (!string.IsNullOrEmpty(upn))
        {
            AzureAdSubordinates = _azureAdController.GetAzureAdUserByUpn(upn).Subordinates;
        }

    }

    #endregion
}
