/*
 * After the site-settings permission check, fills public fields with the database server name,
 * size information and asset count for the markup to display.
 */
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;
using System;

public partial class configuration_LinkWithCloudSite_Database : LS.NoViewStatePage
{
	public string DatabaseName = "";
	public DatabaseSizeInfo DbSizeInfo;
	public string AssetJournalSize;
	public int AssetCount;
	
	protected void Page_Load(object sender, EventArgs e)
	{
		LS.User.Current().CheckRoleRedirect(Permission.ManageSiteSettings);

		var databaseInfoController = new DatabaseInfoController();
		DatabaseName = databaseInfoController.GetDatabaseServerName();
		DbSizeInfo = databaseInfoController.GetDatabaseSizeInfo(false);
		AssetCount = new AssetRepository().GetAssetCount();
	}
}
