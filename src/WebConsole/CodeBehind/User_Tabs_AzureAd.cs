// WR-2: the code-behind of the user page's Entra ID (Azure AD) tabs is lost; only their generated classes (093) exist.
// These base classes are written from the members those classes read: the scanned Entra ID user of the page's upn.
using System;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.AzureAd;

using User = LS.User;

/// <summary>An Entra ID tab of user.aspx: <see cref="AzureAdUser"/> is the scanned user of the upn the page is given, null
/// when none was scanned.</summary>
public class User_Tabs_AzureAd_Tab : NoViewStatePage
{
    public AzureAdUser AzureAdUser;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.WebRole_Inventory);
        var user = new AzureAdController(new AzureAdRepository()).GetAzureAdUserByUpn(Request["upn"]);
        AzureAdUser = user.Id == null ? null : user;
    }
}

public class User_Tabs_AzureAd_General : User_Tabs_AzureAd_Tab { }

public class User_Tabs_AzureAd_Address : User_Tabs_AzureAd_Tab { }

public class User_Tabs_AzureAd_Phones : User_Tabs_AzureAd_Tab { }
