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

// WR-2b: the organization tab's generated class holds no view (its render is lost with the code-behind): it answers empty.
public class User_Tabs_AzureAd_Organization : User_Tabs_AzureAd_Tab { }

/// <summary>The Entra ID audit tab: the scans of the user (tblAzureAdUserScan, newest first), one row each, and a column per source
/// (Exchange, on-premises AD, Entra ID) that any of them scanned.</summary>
public class User_Tabs_AzureAd_Audit : User_Tabs_AzureAd_Tab
{
    public System.Data.IDataReader SqlReader;
    public bool ShowColExchange;
    public bool ShowColOnPremAD;
    public bool ShowColAzureAD;

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        if (AzureAdUser == null) return;
        var scans = DB.ExecuteDataset("SELECT ScanDate, Id AS id, AzureId AS azureid, RowsChanged AS rowschanged, ScanDuration, AdStatus AS adstatus, " +
                                      "AzureAdStatus AS azuread_status, ExchangeStatus AS exchangestatus FROM tblAzureAdUserScan WHERE AzureId = @id ORDER BY ScanDate DESC",
                                      DB.NewDBParameter("@id", AzureAdUser.Id));
        foreach (System.Data.DataRow r in scans.Rows)
        {
            ShowColExchange |= Convert.ToInt32(r["exchangestatus"]) != 0;
            ShowColOnPremAD |= Convert.ToInt32(r["adstatus"]) != 0;
            ShowColAzureAD |= Convert.ToInt32(r["azuread_status"]) != 0;
        }
        SqlReader = scans.CreateDataReader();
    }
}
