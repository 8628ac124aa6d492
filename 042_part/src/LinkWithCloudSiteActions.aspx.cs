/*
 * Fills a public view model for the page markup on each load, taking the cloud action options from
 * CloudOptions.LoadActions.
 */
using System;
using LS;
using LS.CF;
using LS.Controllers;
using LS.DAL;
using LS.Helpers;
using LS.Models;
using LS.Models.Crypto;
using LS.Models.ViewModels;
using LS.Enums;
using LS.Models.Cloud;

public partial class configuration_LinkWithCloudSite_LinkWithCloudSiteActions : LS.NoViewStatePage
{
    public CloudOptionsViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = CloudOptions.LoadActions();
    }
}
