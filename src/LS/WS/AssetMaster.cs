// The asset master page (asset.master): loads the asset named by the request's AssetID for every asset page.
// An asset that is not in the database sends the browser to AssetNotFound.aspx; "new=1" (a new asset) loads none.
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using LS.Models.ViewModels;

namespace LS.WS
{
    public static class AssetMaster
    {
        /// <summary>The asset row as the asset pages read it: tblAssets with its custom fields (tblAssetCustom), its
        /// type, state and operating system, and the names the pages use for some values.</summary>
        public const string AssetSql =
            "SELECT tblAssets.*, tblAssets.IPAddress AS [IP Address], tblAssets.Firstseen AS [First seen], tblAssets.Processor AS [Processor type], " +
            "tblAssetCustom.HTTPTitle, tblAssetCustom.HttpServer, tblAssetCustom.HttpsServer, tblAssetCustom.FTPheader, tblAssetCustom.SMTPheader, " +
            "tblAssetCustom.SSHServer, tblAssetCustom.SnmpOID, tblAssetCustom.DNSName, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssetCustom.Serialnumber, tblAssetCustom.SystemSKU, tblAssetCustom.SystemType, " +
            "tblAssetCustom.Location, tblAssetCustom.Building, tblAssetCustom.Department, tblAssetCustom.Branchoffice, tblAssetCustom.BarCode, " +
            "tblAssetCustom.Contact, tblAssetCustom.OrderNumber, tblAssetCustom.Comments, tblAssetCustom.State, tblAssetCustom.PurchaseDate, " +
            "tblAssetCustom.Warrantydate, tblAssetCustom.WarrantyCountryCode, tblAssetCustom.LastPatched, tblAssetCustom.LastFullbackup, tblAssetCustom.LastFullimage, " +
            "tblAssetCustom.PreventCleanup, tblAssetCustom.DeviceVersion, tblAssetCustom.FirmwareVersion, tblAssetCustom.HardwareVersion, " +
            "tblAssetCustom.SoftwareVersion, tblAssetCustom.SystemVersion, tblAssetCustom.AssetNameLock, tblAssetCustom.AssetTypeLock, " +
            "tblAssetCustom.ManufacturerLock, tblAssetCustom.ModelLock, tblAssetCustom.SerialnumberLock, tblAssetCustom.LockSystemSku, " +
            "tblAssetCustom.ContactLock, tblAssetCustom.DescriptionLock, tblAssetCustom.LocationLock, tblAssetCustom.PurchaseDateLock, tblAssetCustom.WarrantyDateLock, " +
            "tblAssetCustom.Custom1, tblAssetCustom.Custom2, tblAssetCustom.Custom3, tblAssetCustom.Custom4, tblAssetCustom.Custom5, tblAssetCustom.Custom6, " +
            "tblAssetCustom.Custom7, tblAssetCustom.Custom8, tblAssetCustom.Custom9, tblAssetCustom.Custom10, tblAssetCustom.Custom11, tblAssetCustom.Custom12, " +
            "tblAssetCustom.Custom13, tblAssetCustom.Custom14, tblAssetCustom.Custom15, tblAssetCustom.Custom16, tblAssetCustom.Custom17, tblAssetCustom.Custom18, " +
            "tblAssetCustom.Custom19, tblAssetCustom.Custom20, " +
            "tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon10, tsysAssetTypes.AssetTypeIcon16, tsysAssetTypes.SortOrder, " +
            "tblState.Statename, tsysOS.OSname, tsysOS.OSname AS OS, tsysOS.OSRelease, tsysOS.Image AS WinBuildIcon, " +
            "tsysHostTypes.HostTypeIcon, esxi.AssetName AS EsxiHostName, xen.AssetName AS XenPool, " +
            "xenhost.AssetID AS HostAssetIdFromCurrentGuest, xenhost.AssetName AS HostNameFromCurrentGuest, tsysIPLocations.IPLocation, tblADusers.Displayname, " +
            "vcenter.AssetName AS vcentername, vcenter.AssetID AS vcenterassetid, vcenter.IPAddress AS vCenterIpAddress " +
            "FROM tblAssets LEFT JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID " +
            "LEFT JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype LEFT JOIN tblState ON tblState.State = tblAssetCustom.State " +
            "LEFT JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode " +
            "LEFT JOIN tsysIPLocations ON INET_ATON(tblAssets.IPAddress) BETWEEN INET_ATON(tsysIPLocations.StartIP) AND INET_ATON(tsysIPLocations.EndIP) " +
            "LEFT JOIN tblADusers ON tblADusers.Username = tblAssets.Username AND tblADusers.Userdomain = tblAssets.Userdomain " +
            "LEFT JOIN tsysHostTypes ON tsysHostTypes.HostTypeId = tblAssets.HostTypeId " +
            "LEFT JOIN tblAssets vcenter ON vcenter.AssetID = tblAssets.VCenterAssetId " +
            "LEFT JOIN tblAssets esxi ON esxi.AssetID = tblAssets.EsxiHostAssetId LEFT JOIN tblAssets xen ON xen.AssetID = tblAssets.XenPoolAssetId " +
            // the XenServer host running this guest, as the service's Xen save keeps it (tblCitrixGuest.HostId)
            "LEFT JOIN tblCitrixGuest cg ON cg.AssetId = tblAssets.AssetID LEFT JOIN tblCitrixHost ch ON ch.HostId = cg.HostId LEFT JOIN tblAssets xenhost ON xenhost.AssetID = ch.AssetId " +
            "WHERE tblAssets.AssetID = @assetId";

        public static void Init(object sender, EventArgs e, AssetMasterViewModel viewModel)
        {
            var context = HttpContext.Current;
            var page = ((Control)sender).Page;
            viewModel.CurrentPage = page.GetType().FullName.ToLowerInvariant();
            viewModel.ActionPath = General.PathPrefix();
            viewModel.LicensedAssets = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets"));
            viewModel.DsCustomNames = DB.ExecuteDataset("SELECT ID, Name, Displayname, Type, CValues AS [Values], Info FROM tsysAssetCustomNames ORDER BY ID");
            if (context.Request["new"] == "1")
            {
                viewModel.DsAsset = DB.ExecuteDataset(AssetSql, DB.NewDBParameter("@assetId", -1));
                return;
            }
            int.TryParse(context.Request["AssetID"], out var assetId);
            viewModel.DsAsset = DB.ExecuteDataset(AssetSql, DB.NewDBParameter("@assetId", assetId));
            if (viewModel.DsAsset.Rows.Count == 0)
            {
                context.Response.Redirect(General.PathPrefix() + "AssetNotFound.aspx", false);
                context.ApplicationInstance.CompleteRequest();
                page.Visible = false; // the page is not rendered: its markup reads the asset row
                return;
            }
            var asset = viewModel.DsAsset.Rows[0];
            viewModel.AssetImage = Convert.ToString(asset["AssetTypeIcon16"]);
            viewModel.IsVistaOrLater = Version.TryParse(Convert.ToString(asset["Version"]), out var version) && version.Major >= 6;
            // the asset's place lies on its own row (LocationAssetId): that row is the relation
            viewModel.Location = DB.ExecuteDataset("SELECT location.AssetID, location.AssetName, tblAssets.AssetID AS RelationID FROM tblAssets " +
                                                   "JOIN tblAssets location ON location.AssetID = tblAssets.LocationAssetId AND location.Assettype = 66 WHERE tblAssets.AssetID = @assetId",
                DB.NewDBParameter("@assetId", assetId));
            // the OID tab (assetOIDs.aspx): the values the scanning service's custom OID pass read for the asset (tblOIDData)
            foreach (DataRow r in DB.ExecuteDataset("SELECT k.OIDKeyID, k.Label, k.OIDKey, d.Data FROM tblOIDData d JOIN tsysOidKeys k ON k.OIDKeyID = d.OIDKeyID " +
                                                    "WHERE d.AssetID = @assetId ORDER BY k.Label, k.OIDKey", DB.NewDBParameter("@assetId", assetId)).Rows)
                viewModel.OidKeys.Add(new Models.Oid.OIDKey { OIDKeyID = Convert.ToInt32(r["OIDKeyID"]), Label = r["Label"] as string ?? "", Key = r["OIDKey"].ToString(), Data = r["Data"] as string });
            // WR-2: an Exchange server's data (AssetExchange.aspx)
            var exchange = DB.ExecuteDataset("SELECT ServerId, Edition, Version, Site, ServerRole, LastScanned, GroupCount, CalCount, UserCount, MailboxCount, DeviceCount, " +
                                             "AdminDisplayVersion, ExchangeVersion, ProductId, DataPath, WhenCreatedUTC " +
                                             "FROM tblExchangeServer WHERE AssetID = @assetId", DB.NewDBParameter("@assetId", assetId));
            if (exchange.Rows.Count > 0)
            {
                var x = exchange.Rows[0];
                viewModel.ExchangeServerData = new Models.Exchange.ExchangeServer
                {
                    AssetId = assetId, Name = Convert.ToString(asset["AssetName"]), ServerId = Convert.ToInt32(x["ServerId"]), Edition = x["Edition"] as string,
                    Version = x["Version"] as string, Site = x["Site"] as string, ServerRole = x["ServerRole"] as string, LastScanned = x["LastScanned"] as DateTime? ?? default,
                    GroupCount = Convert.ToInt32(x["GroupCount"]), CalCount = Convert.ToInt32(x["CalCount"]), UserCount = Convert.ToInt32(x["UserCount"]),
                    MailboxCount = Convert.ToInt32(x["MailboxCount"]), DeviceCount = Convert.ToInt32(x["DeviceCount"]),
                    AdminDisplayVersion = x["AdminDisplayVersion"] as string, ExchangeVersion = x["ExchangeVersion"] as string, ProductId = x["ProductId"] as string,
                    DataPath = x["DataPath"] as string, WhenCreatedUTC = x["WhenCreatedUTC"] as DateTime? ?? default,
                };
            }
        }

        /// <summary>The link of an asset action (tsysAssetActions row): its action text with the asset's values put
        /// in for {assetid}, {assetname}, {domain}, {ipaddress}, {username}, {userdomain}, relative to <paramref name="actionPath"/>
        /// unless it is an absolute link.</summary>
        public static string MakeAssetAction(DataRow action, string actionPath, DataRow asset)
        {
            var link = Convert.ToString(action["action"]);
            foreach (var field in new[] { "assetid", "assetname", "domain", "ipaddress", "username", "userdomain" })
                link = System.Text.RegularExpressions.Regex.Replace(link, "\\{" + field + "\\}", Convert.ToString(asset[field == "ipaddress" ? "IPAddress" : field]).Replace("$", "$$"),
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return link.Contains("://") ? link : actionPath + link;
        }
    }
}
