/*
 * Loads an Active Directory user plus that user's phone properties and phone data, and holds two
 * lookup tables of phone types. Phone values are rendered as encoded callto links through
 * MakeCallTo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.ActiveDirectory;

using User = LS.User;

// ReSharper disable once CheckNamespace
public partial class User_Tabs_OnPremisesAd_Phones : NoViewStatePage
{
    /// <summary>
    /// Starts as an empty list and an empty table, so unlike AdUser these are never null when the
    /// lookup is skipped.
    /// </summary>
    public List<AdProperty> PhoneList = new List<AdProperty>();
    public DataTable UserPhoneData = new DataTable();
    /// <summary>
    /// Pairs each display label with its property type, six entries in this order.
    /// </summary>
    public readonly List<Tuple<string, AdPropertyType>> PhoneTypes = new List<Tuple<string, AdPropertyType>>
                                                                     {
                                                                         new Tuple<string, AdPropertyType>("Telephone", AdPropertyType.telephoneNumber),
                                                                         new Tuple<string, AdPropertyType>("Homephone", AdPropertyType.homePhone),
                                                                         new Tuple<string, AdPropertyType>("Mobile", AdPropertyType.mobile),
                                                                         new Tuple<string, AdPropertyType>("IpPhone", AdPropertyType.ipPhone),
                                                                         new Tuple<string, AdPropertyType>("Fax", AdPropertyType.facsimileTelephoneNumber),
                                                                         new Tuple<string, AdPropertyType>("Pager", AdPropertyType.otherPager),
                                                                     };
    /// <summary>
    /// Four of the six types in PhoneTypes; fax and pager are left out.
    /// </summary>
    public readonly List<AdPropertyType> CallToType = new List<AdPropertyType>
                                                      {
                                                          AdPropertyType.telephoneNumber,
                                                          AdPropertyType.homePhone,
                                                          AdPropertyType.mobile,
                                                          AdPropertyType.ipPhone
                                                      };

    private ActiveDirectoryRepository _activeDirectoryRepository;
    private ActiveDirectoryController _activeDirectoryController;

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

        // Reads as (domain and username) or email or upn. When it passes, three separate
        // controller calls run with the same four arguments.
        if (!string.IsNullOrEmpty(userDomain) && !string.IsNullOrEmpty(username) || !string.IsNullOrEmpty(email) || !string.IsNullOrEmpty(upn))
        {
            AdUser = _activeDirectoryController.GetAdUser(userDomain, username, email, upn);
            PhoneList = _activeDirectoryController.GetPhonesList(userDomain, username, email, upn);
            UserPhoneData = _activeDirectoryController.GetPhoneUserData(userDomain, username, email, upn);
        }
    }

    /// <summary>
    /// Encodes the value twice, once inside the href and once as the link text. For "a&amp;b" both
    /// become "a&amp;amp;b", so neither the attribute nor the markup can be broken by the phone
    /// value.
    /// </summary>
    public string MakeCallTo(string link)
    {
        return "<a href=\"callto:" + HttpUtility.HtmlEncode(link) + "\">" + HttpUtility.HtmlEncode(link) + "</a>";
    }
}
