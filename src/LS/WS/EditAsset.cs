// The edit asset page (editasset.aspx): the lists its form offers and, on the form's post, saving the asset
// (tblAssets, tblAssetCustom, groups, relations). "new=1" creates an asset; a saved asset is shown on asset.aspx.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;

namespace LS.WS
{
    public static class EditAsset
    {
        private static readonly string[] CustomTextFields =
            { "Manufacturer=manufacturer", "Model=model", "Serialnumber=serial", "SystemSKU=systemSKU", "Location=location", "Building=building", "Department=department",
              "Branchoffice=branchoffice", "BarCode=barcode", "Contact=contact", "OrderNumber=order", "Comments=comments", "WarrantyCountryCode=warrantyCountryCode",
              "DNSName=DNSName" };
        private static readonly string[] CustomDateFields =
            { "PurchaseDate=purchased", "Warrantydate=warranty", "LastPatched=lastpatched", "LastFullbackup=lastbackup", "LastFullimage=lastimage" };
        private static readonly string[] LockFields =
            { "AssetNameLock=assetnamelock", "AssetTypeLock=assettypelock", "ManufacturerLock=manufacturerlock", "ModelLock=modellock", "SerialnumberLock=SerialnumberLock",
              "LockSystemSku=lockSystemSKU", "ContactLock=contactlock", "DescriptionLock=descriptionlock", "LocationLock=locationlock", "PurchaseDateLock=PurchaseDateLock",
              "WarrantyDateLock=WarrantyDateLock" };

        public static void Load(object sender, EventArgs e, ref DataTable dsGroups, ref DataTable dsStatelist, ref DataTable dsAllGroups, ref DataTable dsAssetTypes,
            ref DataTable dsScanservers, ref int asid, ref List<string> dsManufacturers, ref List<string> dsModels)
        {
            var request = HttpContext.Current.Request;
            int.TryParse(request["AssetID"], out asid);
            if (request.HttpMethod == "POST" && request.Form["assetname"] != null)
            {
                asid = Save(request.Form, request["new"] == "1" ? 0 : asid);
                HttpContext.Current.Response.Redirect(General.PathPrefix() + "asset.aspx?AssetID=" + asid, false);
                HttpContext.Current.ApplicationInstance.CompleteRequest();
                return;
            }
            dsStatelist = DB.ExecuteDataset("SELECT State, Statename FROM tblState ORDER BY State");
            dsAssetTypes = DB.ExecuteDataset("SELECT AssetType, AssetTypename FROM tsysAssetTypes ORDER BY AssetTypename");
            dsScanservers = DB.ExecuteDataset("SELECT ServerName AS Servername FROM tsysASServers ORDER BY ServerName");
            dsGroups = DB.ExecuteDataset("SELECT tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup FROM tblAssetGroups JOIN tblAssetGroupLink ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID " +
                                         "WHERE tblAssetGroupLink.AssetID = @assetId ORDER BY tblAssetGroups.AssetGroup", DB.NewDBParameter("@assetId", asid));
            dsAllGroups = DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups WHERE AssetGroupID NOT IN (SELECT AssetGroupID FROM tblAssetGroupLink WHERE AssetID = @assetId) ORDER BY AssetGroup",
                DB.NewDBParameter("@assetId", asid));
            dsManufacturers = DB.ExecuteDataset("SELECT DISTINCT Manufacturer FROM tblAssetCustom WHERE Manufacturer IS NOT NULL AND Manufacturer <> '' ORDER BY Manufacturer")
                .Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
            dsModels = DB.ExecuteDataset("SELECT DISTINCT Model FROM tblAssetCustom WHERE Model IS NOT NULL AND Model <> '' ORDER BY Model")
                .Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
        }

        /// <summary>A stored date (as text) in the user's date format; empty when it is no date.</summary>
        public static string FormatDateTime(string value) =>
            DateTime.TryParse(value, out var date) ? date.ToString(User.Current().DateFormat, CultureInfo.InvariantCulture) : "";

        /// <summary>Saves the posted form as asset <paramref name="assetId"/> (0: a new asset) and returns its id.</summary>
        public static int Save(System.Collections.Specialized.NameValueCollection form, int assetId)
        {
            var name = (form["assetname"] ?? "").Trim();
            int.TryParse(form["assettype"], out var assetType);
            var domain = assetType == (int)Enums.AssetType.Windows ? form["domain"] : null;
            var values = new List<IDbDataParameter>
            {
                DB.NewDBParameter("@name", name), DB.NewDBParameter("@type", assetType), DB.NewDBParameter("@domain", Empty(domain)),
                DB.NewDBParameter("@ip", Empty(form["ipaddress"])), DB.NewDBParameter("@mac", Empty(form["macaddress"])),
                DB.NewDBParameter("@manualmac", form["manualmac"] != null), DB.NewDBParameter("@description", Empty(form["description"])),
                DB.NewDBParameter("@fqdn", Empty(form["FQDN"])), DB.NewDBParameter("@scanserver", Empty(form["scanserver"])),
            };
            if (assetId == 0)
            {
                DB.ExecuteNonQuery("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype, Domain, IPAddress, Mac, ManualMac, Description, FQDN, Scanserver, Firstseen) " +
                                   "VALUES (@name, @name, @type, @domain, @ip, @mac, @manualmac, @description, @fqdn, @scanserver, GETDATE())", values.ToArray());
                assetId = Convert.ToInt32(DB.ExecuteScalar("SELECT MAX(AssetID) FROM tblAssets WHERE AssetName = @name", DB.NewDBParameter("@name", name)));
                DB.ExecuteNonQuery("INSERT INTO tblAssetCustom (AssetID) VALUES (@assetId)", DB.NewDBParameter("@assetId", assetId));
            }
            else
            {
                values.Add(DB.NewDBParameter("@assetId", assetId));
                DB.ExecuteNonQuery("UPDATE tblAssets SET AssetName = @name, Assettype = @type, Domain = @domain, IPAddress = @ip, Mac = @mac, ManualMac = @manualmac, " +
                                   "Description = @description, FQDN = @fqdn, Scanserver = @scanserver WHERE AssetID = @assetId", values.ToArray());
                DB.ExecuteNonQuery("INSERT INTO tblAssetCustom (AssetID) SELECT @assetId FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tblAssetCustom WHERE AssetID = @assetId)",
                    DB.NewDBParameter("@assetId", assetId));
            }

            var set = new List<string>();
            var custom = new List<IDbDataParameter> { DB.NewDBParameter("@assetId", assetId) };
            void Set(string column, object value) { set.Add(column + " = @" + column); custom.Add(DB.NewDBParameter("@" + column, value)); }
            foreach (var f in CustomTextFields.Select(x => x.Split('='))) Set(f[0], Empty(form[f[1]]));
            foreach (var f in CustomDateFields.Select(x => x.Split('='))) Set(f[0], ParseDate(form[f[1]]));
            foreach (var f in LockFields.Select(x => x.Split('='))) Set(f[0], form[f[1]] != null);
            Set("PreventCleanup", form["PreventCleanup"] != null);
            Set("State", int.TryParse(form["state"], out var state) ? state : 1);
            for (int i = 1; i <= 20; i++)
                if (form["customfield" + i] != null) Set("Custom" + i, Empty(string.Join(",", form.GetValues("customfield" + i))));
            DB.ExecuteNonQuery("UPDATE tblAssetCustom SET " + string.Join(", ", set) + " WHERE AssetID = @assetId", custom.ToArray());

            // groups: "assetgroups" posts the groups to add, "assetgroupsavailable" the ones to take the asset out of
            foreach (var group in form.GetValues("assetgroups") ?? new string[0])
                if (int.TryParse(group, out var g) && g > 0)
                    DB.ExecuteNonQuery("INSERT INTO tblAssetGroupLink (AssetID, AssetGroupID) SELECT @assetId, @groupId FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tblAssetGroupLink WHERE AssetID = @assetId AND AssetGroupID = @groupId)",
                        DB.NewDBParameter("@assetId", assetId), DB.NewDBParameter("@groupId", g));
            foreach (var group in form.GetValues("assetgroupsavailable") ?? new string[0])
                if (int.TryParse(group, out var g))
                    DB.ExecuteNonQuery("DELETE FROM tblAssetGroupLink WHERE AssetID = @assetId AND AssetGroupID = @groupId", DB.NewDBParameter("@assetId", assetId), DB.NewDBParameter("@groupId", g));
            SaveRelations(form, assetId);
            // the picture: one uploaded in the form (assetpictures/<tempid>(temp).jpg) becomes the asset's, delimg=1 removes it
            var pictures = HttpContext.Current.Server.MapPath("~/assetpictures");
            var picture = System.IO.Path.Combine(pictures, assetId + ".jpg");
            var uploaded = System.IO.Path.Combine(pictures, (int.TryParse(form["tempid"], out var tempId) ? tempId : assetId) + "(temp).jpg");
            if (form["delimg"] == "1" && System.IO.File.Exists(picture)) System.IO.File.Delete(picture);
            if (System.IO.File.Exists(uploaded)) { System.IO.File.Copy(uploaded, picture, true); System.IO.File.Delete(uploaded); }
            return assetId;
        }

        /// <summary>
        /// The relations editor's fields (Asset/Relations/EditRelations.aspx inside the form): new relations to assets
        /// ("newAssetRelations": "nK;parent;child;type;start;end", comma separated, 0 standing for this asset, comment in
        /// "commentsnK") and to users ("newUserRelations": "nK;value;domain;type;start;end;kind", '#' separated, comment in
        /// "usercommentsnK"; the kind, LS.Domain.AssetUserRelationType, says what the value is), the relations removed
        /// ("removeAssetRelations", "removeUserRelations": ",id,…", nK for a new one), and the dates and comments of the
        /// listed ones ("startdateasset|enddateasset|comments" + id; "startdate|enddate|usercomments" + id).
        /// </summary>
        private static void SaveRelations(System.Collections.Specialized.NameValueCollection form, int assetId)
        {
            var removedAssets = (form["removeAssetRelations"] ?? "").Split(',');
            var removedUsers = (form["removeUserRelations"] ?? "").Split(',');
            IDbDataParameter P(string name, object value) => DB.NewDBParameter(name, value);
            foreach (var rel in (form["newAssetRelations"] ?? "").Split(',').Select(x => x.Split(';')).Where(x => x.Length >= 6 && !removedAssets.Contains(x[0])))
                if (int.TryParse(rel[1], out var parent) && int.TryParse(rel[2], out var child) && int.TryParse(rel[3], out var type))
                    DB.ExecuteNonQuery("INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, Comments, StartDate, EndDate) VALUES (@parent, @child, @type, @comments, @start, @end)",
                        P("@parent", parent == 0 ? assetId : parent), P("@child", child == 0 ? assetId : child), P("@type", type), P("@comments", Empty(form["comments" + rel[0]])),
                        P("@start", ParseDate(rel[4])), P("@end", ParseDate(rel[5])));
            foreach (var rel in (form["newUserRelations"] ?? "").Split('#').Select(x => x.Split(';')).Where(x => x.Length >= 7 && !removedUsers.Contains(x[0])))
            {
                var kind = (Domain.AssetUserRelationType)(int.TryParse(rel[6], out var k) ? k : 0);
                bool user = kind == Domain.AssetUserRelationType.LocalAdUser || kind == Domain.AssetUserRelationType.InLs;
                if (!int.TryParse(rel[3], out var type) || !user && kind != Domain.AssetUserRelationType.OrganizationUnit && kind != Domain.AssetUserRelationType.AdGroup && kind != Domain.AssetUserRelationType.AzureAdUser) continue;
                DB.ExecuteNonQuery("INSERT INTO tblAssetUserRelations (AssetID, Type, Username, Userdomain, OU, ADObjectID, UPN, Comments, StartDate, EndDate) VALUES (@assetId, @type, @username, @userdomain, @ou, @group, @upn, @comments, @start, @end)",
                    P("@assetId", assetId), P("@type", type), P("@username", user ? rel[1] : null), P("@userdomain", user ? rel[2] : null),
                    P("@ou", kind == Domain.AssetUserRelationType.OrganizationUnit ? rel[1] : null), P("@group", kind == Domain.AssetUserRelationType.AdGroup && int.TryParse(rel[1], out var g) ? (object)g : null),
                    P("@upn", kind == Domain.AssetUserRelationType.AzureAdUser ? rel[1] : null), P("@comments", Empty(form["usercomments" + rel[0]])), P("@start", ParseDate(rel[4])), P("@end", ParseDate(rel[5])));
            }
            foreach (var id in removedAssets.Where(x => int.TryParse(x, out _)))
                DB.ExecuteNonQuery("DELETE FROM tblAssetRelations WHERE RelationID = @id AND (ParentAssetID = @assetId OR ChildAssetID = @assetId)", P("@id", int.Parse(id)), P("@assetId", assetId));
            foreach (var id in removedUsers.Where(x => int.TryParse(x, out _)))
                DB.ExecuteNonQuery("DELETE FROM tblAssetUserRelations WHERE RelationID = @id AND AssetID = @assetId", P("@id", int.Parse(id)), P("@assetId", assetId));
            foreach (var key in form.AllKeys.Where(x => x != null && x.StartsWith("startdateasset") && int.TryParse(x.Substring(14), out _)))
                DB.ExecuteNonQuery("UPDATE tblAssetRelations SET StartDate = @start, EndDate = @end, Comments = @comments WHERE RelationID = @id AND (ParentAssetID = @assetId OR ChildAssetID = @assetId)",
                    P("@start", ParseDate(form[key])), P("@end", ParseDate(form["enddateasset" + key.Substring(14)])), P("@comments", Empty(form["comments" + key.Substring(14)])),
                    P("@id", int.Parse(key.Substring(14))), P("@assetId", assetId));
            foreach (var key in form.AllKeys.Where(x => x != null && x.StartsWith("startdate") && int.TryParse(x.Substring(9), out _)))
                DB.ExecuteNonQuery("UPDATE tblAssetUserRelations SET StartDate = @start, EndDate = @end, Comments = @comments WHERE RelationID = @id AND AssetID = @assetId",
                    P("@start", ParseDate(form[key])), P("@end", ParseDate(form["enddate" + key.Substring(9)])), P("@comments", Empty(form["usercomments" + key.Substring(9)])),
                    P("@id", int.Parse(key.Substring(9))), P("@assetId", assetId));
        }

        private static object Empty(string value) => string.IsNullOrWhiteSpace(value) ? (object)DBNull.Value : value.Trim();

        /// <summary>A date typed in the user's date format (or any format the server reads); DBNull when empty or no date.</summary>
        private static object ParseDate(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return DBNull.Value;
            if (DateTime.TryParseExact(value.Trim(), User.Current().DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)) return date;
            return DateTime.TryParse(value, out date) ? (object)date : DBNull.Value;
        }
    }
}
