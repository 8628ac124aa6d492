/*
 * Fetches every indirect scan record of the asset through a controller and exposes the records as
 * a public list that starts empty.
 */
using System;
using System.Collections.Generic;
using System.Web.Profile;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;

/// <summary>
/// Summary description for Asset_Summary_IndirectScans.
/// </summary>
public class Asset_Summary_IndirectScans : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.DeviceReadAccess);
        int assetId = int.Parse(Request["AssetID"]);
        IndirectScans = IndirectScanController.GetAll(assetId);
    }

    public List<IndirectScan> IndirectScans = new List<IndirectScan>();

    /// <summary>
    /// Static readonly: built once per application domain and used by all requests at the same
    /// time.
    /// </summary>
    private static readonly IndirectScanController IndirectScanController = new IndirectScanController(new IndirectScanRepository());
    
    protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;

    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;
}
