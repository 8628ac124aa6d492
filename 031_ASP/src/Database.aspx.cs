/*
 * Fills public fields for the page markup: it reads the database server name and size information
 * through one controller and the asset count through a repository.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Models;
using LS.Enums;
using LS.Security;
using Miletra.Logic;

public partial class configuration_LinkWithCloudSite_Database : LS.NoViewStatePage
{
    public string DatabaseName = "";
    public DatabaseSizeInfo DbSizeInfo;
    public string AssetJournalSize;
    public int AssetCount;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Placed before any database call so the SuperAdmin permission check comes first.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.SuperAdmin);

        var databaseInfoController = new DatabaseInfoController();
        DatabaseName = databaseInfoController.GetDatabaseServerName();
        DbSizeInfo = databaseInfoController.GetDatabaseSizeInfo(false);

        var assetRepository = new AssetRepository();
        AssetCount = assetRepository.GetAssetCount();
    }
}
