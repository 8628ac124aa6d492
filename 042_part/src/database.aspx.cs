/*
 * After the ChangeOptions permission check, gathers database details for the page markup: the
 * server name and size information from one DatabaseInfoController, plus the asset total from
 * AssetRepository.
 */
using System;
using LS;
using LS.Models;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.Cloud;

public partial class configuration_LinkWithCloudSite_Database : LS.NoViewStatePage
{
    public string DatabaseName = "";
    public DatabaseSizeInfo DbSizeInfo;
    public string AssetJournalSize;
    public int AssetCount;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.ChangeOptions);

        var v = new DatabaseInfoController();

        DatabaseName = v.GetDatabaseServerName();
        DbSizeInfo = v.GetDatabaseSizeInfo(false);
        AssetCount = new AssetRepository().GetAssetCount();
    }
}
