/*
 * Page code that checks deployment read permission, then picks the first package by name for the
 * page markup.
 */
using System;
using System.Data;
using LS;


public partial class Deployment_Default : NoViewStatePage
{
    public License license = (License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
    public DataRow firstPackage;
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.DeploymentRead);

        var ds = DB.ExecuteDataset("SELECT TOP 1 * FROM tsysPackages ORDER BY PackageName");
        // With no packages, firstPackage stays null.
        if (ds.Rows.Count != 0)
        {
            firstPackage = ds.Rows[0];
        }
    }
}
