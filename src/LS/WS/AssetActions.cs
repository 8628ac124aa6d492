// AssetActions.aspx: the asset list's actions. getallassets answers the assets list (Assets.aspx getReport):
// {"Error":false,"Emsg":"<total>","AddedRows":[[...]],"ReturnValues":{"ScanningIssues":..}}, each row laid out by the
// column numbers the list's script reads (0 AssetID, 1 type icon, 2 name, 3 type, 4 domain, 5 OS, 6 model, 7 manufacturer,
// 8 IP, 9 IP location, 10 MAC, 11 OU, 12 state, 13-15 first seen / last seen / last tried, 16-30 asset fields, 31 name,
// 32-51 Custom1-20, 57 type number, 60 state number, 64 scanning issues, 65 prevent cleanup, 66 scan server, 67 order
// number, 68-70 user, 71 scanned by, 72-75 SCCM servers / sensor).
// The other actions' dialogs are written by the page (ASP.assetactions_aspx) on a GET; their forms post back to the same
// URL, and the saves below answer those posts (a post writes its reply and ends the request before the page renders).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;

namespace LS.WS
{
    public static class AssetActions
    {
        // sort column number (data-sort of the list's headers) → column to order by
        private static readonly Dictionary<int, string> SortColumns = new Dictionary<int, string>
        {
            { 1, "tblAssets.AssetName" }, { 2, "tsysAssetTypes.AssetTypename" }, { 3, "tblAssets.Domain" }, { 4, "tblAssets.Username" },
            { 5, "tsysOS.OSname" }, { 6, "tblAssetCustom.Model" }, { 7, "tblAssetCustom.Manufacturer" }, { 8, "INET_ATON(tblAssets.IPAddress)" },
            { 9, "tsysIPLocations.IPLocation" }, { 10, "tblAssets.Mac" }, { 12, "tblState.Statename" }, { 13, "tblAssets.Firstseen" },
            { 14, "tblAssets.Lastseen" }, { 15, "tblAssets.Lasttried" }, { 16, "tblAssets.Description" }, { 24, "tblAssetCustom.Location" },
            { 29, "tblAssetCustom.Contact" }, { 30, "tblAssetCustom.Serialnumber" },
        };

        public static void Load(object sender, EventArgs e, FileUpload fileup, TextBox txtdocname, ref string comment, ref DataTable customFieldValues)
        {
            var context = HttpContext.Current;
            var user = User.Current();
            user.CheckRoleRedirect(Enums.Permission.Read);
            var request = context.Request;
            var post = request.HttpMethod == "POST";
            switch (request["action"])
            {
                case "getallassets":
                    GetAllAssets(context, user);
                    break;
                case "editcomment" when !post:
                    // the edit dialog shows the comment's text (the page writes it into its form)
                    comment = DB.ExecuteScalar("SELECT Comment FROM tblAssetComments WHERE CommentID = @id", DB.NewDBParameter("@id", IntOf(request["commentId"]))) as string ?? "";
                    break;
                case "assetfieldschange" when !post:
                    // the mass edit dialog offers the named custom fields
                    customFieldValues = DB.ExecuteDataset("SELECT Name AS Customname, Displayname, Type, Info, CValues AS `Values` FROM tsysAssetCustomNames WHERE Displayname <> '' ORDER BY ID");
                    break;
                case "rescans" when post:
                case "wol" when post:
                {
                    // the list's Rescan asset(s) and Wake on LAN: each chosen asset (AssetIDS) joins the rescan queue its scanning
                    // server reads (tsysscanqueue: Type 1 rescan, 5 wake-on-lan; ServerName the asset's scanning server)
                    user.CheckRoleRedirect(request["action"] == "wol" ? Enums.Permission.WakeOnLan : Enums.Permission.ScanAssets);
                    var assets = AssetIds(request["AssetIDS"]);
                    foreach (var asset in assets)
                        DB.ExecuteNonQuery("INSERT INTO tsysscanqueue (ServerName, ScanTarget, Type) SELECT IFNULL(Scanserver, ''), CAST(AssetID AS CHAR), @type FROM tblAssets WHERE AssetID = @asset",
                            DB.NewDBParameter("@type", request["action"] == "wol" ? 5 : 1), DB.NewDBParameter("@asset", asset));
                    JsonReply.Write(context, assets.Count == 0, assets.Count == 0 ? "No assets selected" : "");
                    context.Response.End();
                    break;
                }
                case "showNotScannedTargets" when post:
                    // the scan time page's box: show the scanning targets that never scanned the asset (kept for the session)
                    context.Session[AssetScanTime.ShowNotScannedTargetsKey] = request["value"] == "1";
                    context.Response.End();
                    break;
                case "getassets" when post:
                    GetAssets(context);
                    context.Response.End();
                    break;
                case "showusers" when post:
                case "getous" when post:
                case "getadgroups" when post:
                case "getazureadusers" when post:
                case "getlocalusers" when post:
                    ShowUsers(context, request["action"]);
                    context.Response.End();
                    break;
                case "addDoc" when post:
                    user.CheckRoleRedirect(Enums.Permission.EditDocument);
                    AddDocument(context, user, fileup, txtdocname);
                    context.Response.End();
                    break;
                case "delDoc" when post:
                case "getDoc":
                    user.CheckRoleRedirect(post ? Enums.Permission.EditDocument : Enums.Permission.ViewAssetDetails);
                    Document(context, post);
                    context.Response.End();
                    break;
                case "imgupload" when post:
                    user.CheckRoleRedirect(Enums.Permission.EditAssets);
                    UploadImage(context);
                    context.Response.End();
                    break;
                case "qrcodes" when post:
                case "qrcodesingle" when post:
                {
                    // the QR code dialogs: the chosen assets (AssetIDS) and the host name the codes point at stay in the session for
                    // QRCodes.aspx, where the reply's options send the browser (qrcodes: type, orientation, document, color,
                    // papertype, url, textalign, titleposition; qrcodesingle: type, color, size, showname)
                    var assets = AssetIds(request["AssetIDS"]);
                    var host = (request["hostname"] ?? "").Trim();
                    if (assets.Count == 0 || host == "") JsonReply.Write(context, true, assets.Count == 0 ? "No assets selected" : "Hostname not filled in");
                    else
                    {
                        context.Session[QrCodesManager.SessionKey] = Tuple.Create(assets, host);
                        string On(string name) => request[name] == null ? "0" : "1";
                        context.Response.Write(Newtonsoft.Json.JsonConvert.SerializeObject(request["action"] == "qrcodes"
                            ? new[] { request["typeselect"], request["orientation"], request["ToAppend"], request["color"], request["papertype"], On("url"), On("textalign"), On("titleposition") }
                            : new[] { request["typeselect"], request["color"], request["sizeselect"], On("showname") }));
                    }
                    context.Response.End();
                    break;
                }
                case "delete" when post:
                case "checkAssetValidity" when post:
                case "editcustomfield" when post:
                case "editportname" when post:
                case "removeDisconnected" when post:
                case "savemap" when post:
                case "savemap2" when post:
                case "deletemap" when post:
                    user.CheckRoleRedirect(Enums.Permission.EditAssets);
                    Edit(context, user, request["action"]);
                    context.Response.End();
                    break;
                case "remove" when post:
                {
                    // the assets list's Delete (AssetIDS: JSON id → name): each asset as the asset page deletes it; ReturnValues.vmsDeleted
                    // counts the resource groups' virtual machines and the VPCs' instances removed with them
                    user.CheckRoleRedirect(Enums.Permission.EditAssets);
                    var ids = AssetIds(request["AssetIDS"]);
                    var vms = ids.SelectMany(DeleteAsset).Distinct().Except(ids).Count();
                    context.Response.ContentType = "text/plain";
                    context.Response.Write("{\"Error\":false,\"Emsg\":\"\",\"ReturnValues\":{\"vmsDeleted\":" + vms + "}}");
                    context.Response.End();
                    break;
                }
                case "selectasset" when post:
                    SelectAsset(context);
                    context.Response.End();
                    break;
                case "selectuser" when post:
                    SelectUser(context);
                    context.Response.End();
                    break;
                case "labeldocs" when post:
                    // the label document dialog answers the chosen document type (LabelDocSelect), which the QR code dialog takes
                    var doc = DB.ExecuteScalar("SELECT type FROM tsysLabelDocs WHERE REPLACE(type, ' ', '') = @type", DB.NewDBParameter("@type", request["LabelDocSelect"] ?? "")) as string;
                    context.Response.ContentType = "text/plain";
                    context.Response.Write(doc?.Replace(" ", "") ?? "");
                    context.Response.End();
                    break;
                case "setassetsexport" when post:
                    // the assets list's export: the chosen assets (AssetIDS, none: all) stay in the session for Export.aspx
                    context.Session[AssetsExportKey] = AssetIds(request["AssetIDS"]);
                    JsonReply.Write(context, false, "");
                    context.Response.End();
                    break;
                case "aboveassetlimit":
                {
                    // the assets list asks after a delete whether the licensed asset limit is still passed
                    var license = (License)Controllers.CacheController.GetFromCache(Enums.CacheItem.License) ?? License.Load();
                    var above = license.AboveAssetLimit(Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets")));
                    JsonReply.Write(context, above, above ? "This installation's licensed asset limit has been reached." : "");
                    context.Response.End();
                    break;
                }
                case "masseditinfo" when post:
                    // the mass edit info's "Do not show this in the future" (seenit): the assets list opens it no more this session
                    if (request.Form["seenit"] != null) context.Session[MassEditInfoSeenKey] = true;
                    JsonReply.Write(context, false, "");
                    context.Response.End();
                    break;
                case "bannershown" when post:
                    // the login banner was accepted: the main master shows it no more this session
                    context.Session["bannershown"] = true;
                    context.Response.End();
                    break;
                case "showEndedRelations" when post:
                    // the relations section's box: also show the relations whose end date has passed (kept for the session)
                    context.Session["pref.asset.showEndedRelations"] = request["value"] == "1";
                    context.Response.End();
                    break;
                case "addcomment" when post:
                case "editcomment" when post:
                case "delcomment" when post:
                case "addtogroup" when post:
                case "addtolocation" when post:
                case "removelocation" when post:
                case "addrelation" when post:
                case "testfieldschange" when post:
                case "assetfieldschange" when post:
                    user.CheckRoleRedirect(Enums.Permission.EditAssets);
                    Save(context, user, request["action"]);
                    context.Response.End();
                    break;
            }
        }

        /// <summary>The user picker's lists, a page (page, display per page) at a time, of what holds the typed text:
        /// showusers the AD users of a domain (dom; username: name or display name) as [total, [username, display name,
        /// domain, e-mail, enabled], …]; getous the OUs of a domain's users (userdomain; username) as [total, ou, …];
        /// getadgroups the AD groups of a domain (userdomain; ou: the name) as [total, [ADObjectID, name], …]; getlocalusers the local
        /// users of the scanned computers (tblUsers; username) as [total, [asset name, user name], …], the "asset\user" selectuser reads;
        /// getazureadusers the Entra ID users (upn: UPN or display name) as {"Count":…,"AzureAdUsers":[{DisplayName, UserPrincipalName}, …]}.</summary>
        private static void ShowUsers(HttpContext context, string action)
        {
            var request = context.Request;
            var display = Math.Max(1, Math.Min(5000, IntOf(request["display"]) > 0 ? IntOf(request["display"]) : 250));
            var page = Math.Max(1, IntOf(request["page"]));
            string from, columns, order;
            IDbDataParameter[] Parameters() => new[]
            {
                DB.NewDBParameter("@dom", request["dom"] ?? request["userdomain"] ?? ""),
                DB.NewDBParameter("@name", request[action == "getadgroups" ? "ou" : action == "getazureadusers" ? "upn" : "username"] ?? ""),
            };
            switch (action)
            {
                case "getous":
                    from = " FROM (SELECT DISTINCT OU FROM tblADusers WHERE Userdomain = @dom AND IFNULL(OU, '') <> '' AND OU LIKE CONCAT('%', @name, '%')) ous";
                    columns = "OU"; order = "OU";
                    break;
                case "getadgroups":
                    from = " FROM tblADGroups JOIN tblADObjects ON tblADObjects.ADObjectID = tblADGroups.ADObjectID WHERE tblADObjects.Domain = @dom AND tblADObjects.Name LIKE CONCAT('%', @name, '%')";
                    columns = "tblADObjects.ADObjectID, tblADObjects.Name"; order = "tblADObjects.Name";
                    break;
                case "getlocalusers":
                    from = " FROM tblUsers JOIN tblAssets ON tblAssets.AssetID = tblUsers.AssetID WHERE tblUsers.Name LIKE CONCAT('%', @name, '%')";
                    columns = "tblAssets.AssetName, tblUsers.Name"; order = "tblAssets.AssetName, tblUsers.Name";
                    break;
                case "getazureadusers":
                    from = " FROM tblAzureAdUser WHERE IFNULL(UserPrincipalName, '') LIKE CONCAT('%', @name, '%') OR IFNULL(DisplayName, '') LIKE CONCAT('%', @name, '%')";
                    columns = "DisplayName, UserPrincipalName"; order = "DisplayName";
                    break;
                default:
                    from = " FROM tblADusers WHERE Userdomain = @dom AND (Username LIKE CONCAT('%', @name, '%') OR IFNULL(Displayname, '') LIKE CONCAT('%', @name, '%'))";
                    columns = "Username, Displayname, Userdomain, Email, Enabled"; order = "Username";
                    break;
            }
            var total = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*)" + from, Parameters()));
            var rows = DB.ExecuteDataset("SELECT " + columns + from + " ORDER BY " + order + " LIMIT " + display + " OFFSET " + (page - 1) * display, Parameters()).Rows.Cast<DataRow>();
            string Text(object v) => "\"" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(Convert.ToString(v))) + "\"";
            context.Response.ContentType = "text/plain";
            if (action == "getazureadusers")
            {
                context.Response.Write("{\"Count\":" + total + ",\"AzureAdUsers\":[" + string.Join(",", rows.Select(r =>
                    "{\"DisplayName\":" + Text(r["DisplayName"] is DBNull ? r["UserPrincipalName"] : r["DisplayName"]) + ",\"UserPrincipalName\":" + Text(r["UserPrincipalName"]) + "}")) + "]}");
                return;
            }
            var items = rows.Select(r => action == "getous" ? Text(r["OU"])
                : action == "getadgroups" ? "[" + Text(r["ADObjectID"]) + "," + Text(r["Name"]) + "]"
                : action == "getlocalusers" ? "[" + Text(r["AssetName"]) + "," + Text(r["Name"]) + "]"
                : "[" + string.Join(",", new[] { r["Username"], r["Displayname"] is DBNull ? r["Username"] : r["Displayname"], r["Userdomain"], r["Email"], Convert.ToBoolean(r["Enabled"]) }.Select(Text)) + "]");
            context.Response.Write("[" + string.Join(",", new[] { "\"" + total + "\"" }.Concat(items)) + "]");
        }

        // the asset picker's columns after its check box and icon (AssetActions.aspx?action=selectasset): name, domain, type, state,
        // OU, IP address, model, manufacturer, OS; its filters s0..s8 and its sort column (orderby, counting the two first) follow them
        private static readonly string[] PickerColumns = { "tblAssets.AssetName", "tblAssets.Domain", "tsysAssetTypes.AssetTypename", "tblState.Statename", "tblADComputers.OU",
            "tblAssets.IPAddress", "tblAssetCustom.Model", "tblAssetCustom.Manufacturer", "tsysOS.OSname" };

        /// <summary>The asset picker's rows, a page (page, top per page) at a time, without the excluded asset type
        /// (typeexclusion): {"Error":false,"Emsg":"total","AddedRows":[[AssetID, type icon, name, domain, type, state, OU, IP,
        /// model, manufacturer, OS], …]}.</summary>
        private static void GetAssets(HttpContext context)
        {
            var request = context.Request;
            var where = new List<string>();
            var parameters = new List<IDbDataParameter>();
            for (var i = 0; i < PickerColumns.Length; i++)
                if (!string.IsNullOrEmpty(request["s" + i]))
                {
                    where.Add("IFNULL(" + PickerColumns[i] + ", '') LIKE CONCAT('%', @s" + i + ", '%')");
                    parameters.Add(DB.NewDBParameter("@s" + i, request["s" + i]));
                }
            if (int.TryParse(request["typeexclusion"], out var excluded)) where.Add("tblAssets.Assettype <> " + excluded);
            const string from = " FROM tblAssets LEFT JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype " +
                                "LEFT JOIN tblState ON tblState.State = IFNULL(tblAssetCustom.State, 1) LEFT JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode LEFT JOIN tblADComputers ON tblADComputers.AssetID = tblAssets.AssetID";
            var whereSql = where.Count == 0 ? "" : " WHERE " + string.Join(" AND ", where);
            var total = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*)" + from + whereSql, parameters.ToArray()));
            var order = IntOf(request["orderby"]) - 2;
            var top = IntOf(request["top"]) > 0 ? Math.Min(IntOf(request["top"]), 5000) : 100;
            var page = Math.Max(1, IntOf(request["page"]));
            var rows = DB.ExecuteDataset("SELECT tblAssets.AssetID, tsysAssetTypes.AssetTypeIcon10, " + string.Join(", ", PickerColumns) + from + whereSql +
                                         " ORDER BY " + (order >= 0 && order < PickerColumns.Length ? PickerColumns[order] : PickerColumns[0]) + (request["dir"] == "desc" ? " DESC" : "") +
                                         " LIMIT " + top + " OFFSET " + (page - 1) * top, parameters.ToArray());
            context.Response.ContentType = "application/json";
            context.Response.Write("{\"Error\":false,\"Emsg\":\"" + total + "\",\"AddedRows\":[" + string.Join(",", rows.Rows.Cast<DataRow>().Select(r =>
                "[" + string.Join(",", r.ItemArray.Select(v => "\"" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(Convert.ToString(v))) + "\"")) + "]")) + "]}");
        }

        private static int IntOf(string value) => int.TryParse(value, out var i) ? i : 0;

        /// <summary>The dialogs' saves (and the asset page's remove-location). Each answers the reply the caller's script reads: {"Error":…,"Emsg":…} and, for a
        /// comment, "ReturnValues":{"id","date","comment","addedby"} (the comments tab puts them in its row).</summary>
        private static void Save(HttpContext context, User user, string action)
        {
            var request = context.Request;
            switch (action)
            {
                case "testfieldschange":
                case "assetfieldschange":
                    FieldsChange(context, action == "assetfieldschange");
                    return;
                case "addrelation":
                    context.Response.ContentType = "text/plain";
                    context.Response.Write(AddRelations(request, user));
                    return;
                case "addtolocation":
                case "removelocation":
                    Location(context, action);
                    return;
                case "addcomment":
                case "editcomment":
                {
                    var text = (request["txtcomment"] ?? "").Trim();
                    if (text == "") { JsonReply.Write(context, true, "Comment not filled in"); return; }
                    var by = user.IsBuiltInAdmin ? user.UserName : user.UserDomain + "\\" + user.UserName;
                    int id;
                    if (action == "addcomment")
                    {
                        var assetId = IntOf(request["assetId"]);
                        if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets WHERE AssetID = @id", DB.NewDBParameter("@id", assetId))) == 0)
                        { JsonReply.Write(context, true, "Asset not found"); return; }
                        DB.ExecuteNonQuery("INSERT INTO tblAssetComments (AssetID, Comment, AddedBy, Added) VALUES (@asset, @comment, @by, NOW())",
                            DB.NewDBParameter("@asset", assetId), DB.NewDBParameter("@comment", text), DB.NewDBParameter("@by", by));
                        id = Convert.ToInt32(DB.ExecuteScalar("SELECT MAX(CommentID) FROM tblAssetComments WHERE AssetID = @asset", DB.NewDBParameter("@asset", assetId)));
                    }
                    else
                    {
                        id = IntOf(request["commentId"]);
                        if (DB.ExecuteNonQuery("UPDATE tblAssetComments SET Comment = @comment, AddedBy = @by, Added = NOW() WHERE CommentID = @id",
                                DB.NewDBParameter("@comment", text), DB.NewDBParameter("@by", by), DB.NewDBParameter("@id", id)) == 0)
                        { JsonReply.Write(context, true, "Comment not found"); return; }
                    }
                    var added = Convert.ToDateTime(DB.ExecuteScalar("SELECT Added FROM tblAssetComments WHERE CommentID = @id", DB.NewDBParameter("@id", id)));
                    context.Response.ContentType = "text/plain";
                    context.Response.Write("{\"Error\":false,\"Emsg\":\"\",\"ReturnValues\":{\"id\":\"" + id + "\",\"date\":\"" + HttpUtility.JavaScriptStringEncode(added.ToString(user.DateTimeFormat)) +
                                           "\",\"comment\":\"" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(text).Replace("\n", "<br />")) +
                                           "\",\"addedby\":\"" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(by)) + "\"}}");
                    return;
                }
                case "delcomment":
                    JsonReply.Write(context, DB.ExecuteNonQuery("DELETE FROM tblAssetComments WHERE CommentID = @id", DB.NewDBParameter("@id", IntOf(request["commentId"]))) == 0, "");
                    return;
                case "addtogroup":
                {
                    // the chosen groups (AddToGroupSelect, one or several) and the assets the list sends along (AssetIDS: JSON, an
                    // array of ids or an object keyed by id)
                    var groups = (request.Form.GetValues("AddToGroupSelect") ?? new string[0]).SelectMany(v => v.Split(',')).Select(IntOf).Where(g => g > 0).Distinct().ToList();
                    var assets = AssetIds(request["AssetIDS"]);
                    if (groups.Count == 0) { JsonReply.Write(context, true, "No asset group selected"); return; }
                    if (assets.Count == 0) { JsonReply.Write(context, true, "No assets selected"); return; }
                    foreach (var group in groups)
                    {
                        if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssetGroups WHERE AssetGroupID = @g AND IFNULL(Dynamic, 0) = 0 AND Builtin = 0", DB.NewDBParameter("@g", group))) == 0)
                        { JsonReply.Write(context, true, "Asset group not found"); return; }
                        foreach (var asset in assets)
                            DB.ExecuteNonQuery("INSERT IGNORE INTO tblAssetGroupLink (AssetID, AssetGroupID) SELECT AssetID, @g FROM tblAssets WHERE AssetID = @a",
                                DB.NewDBParameter("@g", group), DB.NewDBParameter("@a", asset));
                    }
                    JsonReply.Write(context, false, "");
                    return;
                }
            }
        }

        // an asset's documents: the uploaded files, named by their Docguid (a new GUID with the file's extension), in the
        // site's App_Data (not served as they lie: getDoc hands them out)
        private static string DocumentFile(HttpContext context, string guid) =>
            System.IO.Path.Combine(context.Server.MapPath("~/App_Data"), "AssetDocs", System.IO.Path.GetFileName(guid));

        /// <summary>The upload dialogs (in an iframe) answer their page's closeIframe(data) with a script.</summary>
        private static void CloseIframe(HttpContext context, string data) =>
            context.Response.Write("<script type=\"text/javascript\">parent.closeIframe(" + data + ");</script>");

        /// <summary>addDoc: the documents tab's upload (file fileup, display name txtdocname, else the file's name) for the
        /// asset assetId, kept as a row of tblAssetDocs; the tab adds the row from [asset id, name, doc id, added by, added].</summary>
        private static void AddDocument(HttpContext context, User user, FileUpload fileup, TextBox txtdocname)
        {
            var assetId = IntOf(context.Request["assetId"]);
            var file = fileup.PostedFile;
            if (file == null || file.ContentLength == 0 || string.IsNullOrEmpty(file.FileName)) { CloseIframe(context, "\"error: no file selected\""); return; }
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets WHERE AssetID = @id", DB.NewDBParameter("@id", assetId))) == 0)
            { CloseIframe(context, "\"Error: while uploading script\""); return; }
            var fileName = System.IO.Path.GetFileName(file.FileName);
            var name = string.IsNullOrWhiteSpace(txtdocname.Text) ? fileName : txtdocname.Text.Trim();
            var guid = Guid.NewGuid().ToString() + System.IO.Path.GetExtension(fileName);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(DocumentFile(context, guid)));
            file.SaveAs(DocumentFile(context, guid));
            var by = user.IsBuiltInAdmin ? user.UserName : user.UserDomain + "\\" + user.UserName;
            DB.ExecuteNonQuery("INSERT INTO tblAssetDocs (AssetID, Docname, Docguid, AddedBy, Added) VALUES (@asset, @name, @guid, @by, NOW())",
                DB.NewDBParameter("@asset", assetId), DB.NewDBParameter("@name", name), DB.NewDBParameter("@guid", guid), DB.NewDBParameter("@by", by));
            var added = Convert.ToDateTime(DB.ExecuteScalar("SELECT Added FROM tblAssetDocs WHERE Docguid = @guid", DB.NewDBParameter("@guid", guid)));
            CloseIframe(context, Newtonsoft.Json.JsonConvert.SerializeObject(new object[] { assetId, HttpUtility.HtmlEncode(name), guid, HttpUtility.HtmlEncode(by), added.ToString(user.DateTimeFormat) }));
        }

        /// <summary>getDoc hands out the asset's (assetId) document docId (its Docguid) as the file it was, named by its display
        /// name; delDoc deletes it. An unknown document sends getDoc back to the documents tab with error=true.</summary>
        private static void Document(HttpContext context, bool delete)
        {
            var request = context.Request;
            var rows = DB.ExecuteDataset("SELECT Docname, Docguid FROM tblAssetDocs WHERE AssetID = @asset AND Docguid = @guid",
                DB.NewDBParameter("@asset", IntOf(request["assetId"])), DB.NewDBParameter("@guid", request["docId"] ?? "")).Rows;
            var file = rows.Count == 0 ? null : DocumentFile(context, (string)rows[0]["Docguid"]);
            if (delete)
            {
                if (file == null) { JsonReply.Write(context, true, "Document not found"); return; }
                DB.ExecuteNonQuery("DELETE FROM tblAssetDocs WHERE Docguid = @guid", DB.NewDBParameter("@guid", rows[0]["Docguid"]));
                if (System.IO.File.Exists(file)) System.IO.File.Delete(file);
                JsonReply.Write(context, false, "");
                return;
            }
            if (file == null || !System.IO.File.Exists(file))
            {
                context.Response.Redirect(General.PathPrefix() + "AssetDocs.aspx?AssetID=" + IntOf(request["assetId"]) + "&error=true", false);
                return;
            }
            var name = (string)rows[0]["Docname"];
            if (System.IO.Path.GetExtension(name) == "") name += System.IO.Path.GetExtension(file);
            context.Response.ContentType = MimeMapping.GetMimeMapping(name);
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + name.Replace("\"", "") + "\"");
            context.Response.WriteFile(file);
        }

        /// <summary>imgupload: the picture (FileText: .jpg, .png, .gif or .bmp) of the asset being edited (assetid: the asset,
        /// or the new asset's negative temporary id) as assetpictures/&lt;assetid&gt;(temp).jpg, which the edit form shows
        /// and its save makes the asset's picture.</summary>
        private static void UploadImage(HttpContext context)
        {
            var file = context.Request.Files["FileText"];
            if (file == null || file.ContentLength == 0) { CloseIframe(context, "\"error: no file selected\""); return; }
            try
            {
                using (var image = System.Drawing.Image.FromStream(file.InputStream))
                {
                    var folder = context.Server.MapPath("~/assetpictures");
                    System.IO.Directory.CreateDirectory(folder);
                    image.Save(System.IO.Path.Combine(folder, IntOf(context.Request["assetid"]) + "(temp).jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                }
            }
            catch (ArgumentException) { CloseIframe(context, "\"Error: during uploading script\""); return; }
            CloseIframe(context, "\"ok\"");
        }

        /// <summary>The asset page's location: addtolocation puts the asset (assetid) on the chosen location asset
        /// (locationSelect, an asset of type 66) unless it lies on one already; removelocation takes it off.</summary>
        private static void Location(HttpContext context, string action)
        {
            var request = context.Request;
            var assetId = IntOf(request["assetid"]);
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets WHERE AssetID = @id", DB.NewDBParameter("@id", assetId))) == 0)
            { JsonReply.Write(context, true, "Asset not found"); return; }
            if (action == "removelocation")
            {
                DB.ExecuteNonQuery("UPDATE tblAssets SET LocationAssetId = NULL WHERE AssetID = @id", DB.NewDBParameter("@id", assetId));
                JsonReply.Write(context, false, "");
                return;
            }
            var location = IntOf(request["locationSelect"]);
            if (new Controllers.AssetRelationController(new DAL.AssetRelationRepository()).HasLocation(assetId))
            { JsonReply.Write(context, true, "This asset has already been added to a location."); return; }
            if (location == assetId || Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets WHERE AssetID = @loc AND Assettype = 66", DB.NewDBParameter("@loc", location))) == 0)
            { JsonReply.Write(context, true, "Location not found"); return; }
            DB.ExecuteNonQuery("UPDATE tblAssets SET LocationAssetId = @loc WHERE AssetID = @id", DB.NewDBParameter("@loc", location), DB.NewDBParameter("@id", assetId));
            JsonReply.Write(context, false, "");
        }

        /// <summary>The add-relations dialog of the assets list: each chosen asset (AssetIDS) gets a relation of the type
        /// (typeSelect) from the start date (startdate, in the user's date format) to the end date (enddate, may be empty), with
        /// comments, to what the dialog picked: assetOrUser 1 an asset (assetOrUserData: its id; the chosen asset is the
        /// parent), 2 a user, OU, AD group, local user or Entra ID user (assetUserRelationType 1-5 as AssetUserSearchType;
        /// data "username|||domain", the OU, the group's ADObjectID, "username|||domain", the UPN), -1 each asset's top
        /// console user (the user with the most logons on it, tblCPlogoninfo). Answers "ok" or what is wrong.</summary>
        private static string AddRelations(HttpRequest request, User user)
        {
            var assets = AssetIds(request["AssetIDS"]);
            if (assets.Count == 0) return "No assets selected";
            var type = IntOf(request["typeSelect"]);
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysAssetRelationTypes WHERE RelationTypeID = @type", DB.NewDBParameter("@type", type))) == 0)
                return "Relation type not found";
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            if (!DateTime.TryParseExact(request["startdate"] ?? "", user.DateFormat, culture, System.Globalization.DateTimeStyles.None, out var start))
                return "Invalid start date";
            DateTime? end = null;
            if (!string.IsNullOrWhiteSpace(request["enddate"]))
            {
                if (!DateTime.TryParseExact(request["enddate"], user.DateFormat, culture, System.Globalization.DateTimeStyles.None, out var e)) return "Invalid end date";
                if (e < start) return "The end date lies before the start date";
                end = e;
            }
            var comments = string.IsNullOrWhiteSpace(request["comments"]) ? null : request["comments"];
            var data = (request["assetOrUserData"] ?? "").Split(new[] { "|||" }, StringSplitOptions.None);
            IDbDataParameter P(string name, object value) => DB.NewDBParameter(name, value);
            void UserRelation(int asset, string username, string userdomain, string ou, int? group, string upn) =>
                DB.ExecuteNonQuery("INSERT INTO tblAssetUserRelations (AssetID, Type, Username, Userdomain, OU, ADObjectID, UPN, Comments, StartDate, EndDate) " +
                                   "VALUES (@asset, @type, @username, @userdomain, @ou, @group, @upn, @comments, @start, @end)",
                    P("@asset", asset), P("@type", type), P("@username", username), P("@userdomain", userdomain), P("@ou", ou), P("@group", group), P("@upn", upn),
                    P("@comments", comments), P("@start", start), P("@end", end));
            switch (request["assetOrUser"])
            {
                case "1":
                    var other = IntOf(data[0]);
                    if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets WHERE AssetID = @id", P("@id", other))) == 0) return "Asset not found";
                    foreach (var asset in assets.Where(a => a != other))
                        DB.ExecuteNonQuery("INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, Comments, StartDate, EndDate) VALUES (@parent, @child, @type, @comments, @start, @end)",
                            P("@parent", other), P("@child", asset), P("@type", type), P("@comments", comments), P("@start", start), P("@end", end));
                    return "ok";
                case "2":
                    var kind = (Enums.AssetUserSearchType)IntOf(request["assetUserRelationType"]);
                    if (data[0] == "" || (kind == Enums.AssetUserSearchType.AdGroup && IntOf(data[0]) == 0)) return "Nothing selected";
                    foreach (var asset in assets)
                        switch (kind)
                        {
                            case Enums.AssetUserSearchType.Miletrausers:
                            case Enums.AssetUserSearchType.LocalUser:
                                if (data.Length < 2) return "Nothing selected";
                                UserRelation(asset, data[0], data[1], null, null, null);
                                break;
                            case Enums.AssetUserSearchType.OU: UserRelation(asset, null, null, data[0], null, null); break;
                            case Enums.AssetUserSearchType.AdGroup: UserRelation(asset, null, null, null, IntOf(data[0]), null); break;
                            case Enums.AssetUserSearchType.AzureAdUser: UserRelation(asset, null, null, null, null, data[0]); break;
                            default: return "Nothing selected";
                        }
                    return "ok";
                case "-1":
                    foreach (var asset in assets)
                    {
                        var top = DB.ExecuteDataset("SELECT Username, Domain FROM tblCPlogoninfo WHERE AssetID = @asset GROUP BY Username, Domain ORDER BY COUNT(*) DESC, MAX(logontime) DESC LIMIT 1", P("@asset", asset));
                        if (top.Rows.Count == 1) UserRelation(asset, top.Rows[0]["Username"].ToString(), top.Rows[0]["Domain"].ToString(), null, null, null);
                    }
                    return "ok";
                default:
                    return "Nothing selected";
            }
        }

        /// <summary>The mass edit dialog of the assets list: each named custom field (form field "xx" + Custom1..20, as its
        /// field list offers them) is set on every chosen asset (AssetIDS, or "assets" when the dialog checks first:
        /// testfieldschange only checks). Answers {"Error":false,"Emsg":"","AddedRows":[[field, value], …]}, the rows the list
        /// puts in its columns.</summary>
        private static void FieldsChange(HttpContext context, bool save)
        {
            var request = context.Request;
            var assets = AssetIds(request["AssetIDS"] ?? request["assets"]);
            var fields = DB.ExecuteDataset("SELECT Name FROM tsysAssetCustomNames WHERE Displayname <> ''").Rows.Cast<DataRow>().Select(r => r["Name"].ToString())
                .Where(f => request.Form.GetValues("xx" + f) != null).ToDictionary(f => f, f => string.Join(",", request.Form.GetValues("xx" + f)));
            if (assets.Count == 0) { JsonReply.Write(context, true, "No assets selected"); return; }
            if (fields.Count == 0) { JsonReply.Write(context, true, "No field selected"); return; }
            if (fields.Values.Any(v => v.Length > 255)) { JsonReply.Write(context, true, "A value is longer than 255 characters"); return; }
            if (save)
                foreach (var asset in assets)
                {
                    DB.ExecuteNonQuery("INSERT IGNORE INTO tblAssetCustom (AssetID) SELECT AssetID FROM tblAssets WHERE AssetID = @asset", DB.NewDBParameter("@asset", asset));
                    var parameters = fields.Select((f, i) => DB.NewDBParameter("@v" + i, f.Value == "" || f.Value == "-1" ? null : f.Value)).ToList();
                    parameters.Add(DB.NewDBParameter("@asset", asset));
                    DB.ExecuteNonQuery("UPDATE tblAssetCustom SET " + string.Join(", ", fields.Keys.Select((f, i) => f + " = @v" + i)) + " WHERE AssetID = @asset", parameters.ToArray());
                }
            context.Response.ContentType = "text/plain";
            context.Response.Write("{\"Error\":false,\"Emsg\":\"\",\"AddedRows\":[" +
                                   string.Join(",", fields.Select(f => "[\"" + HttpUtility.JavaScriptStringEncode(f.Key) + "\",\"" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(f.Value)) + "\"]")) + "]}");
        }

        /// <summary>The session key of the assets list's chosen assets for its export (setassetsexport).</summary>
        public const string AssetsExportKey = "AssetsExport";
        /// <summary>Session key: the mass edit info was marked not to be shown again (Assets.aspx?edit=1 leaves it out).</summary>
        public const string MassEditInfoSeenKey = "MassEditInfoSeen";

        // the assets list's editable columns (data-field of its headers) → the column they hold
        private static readonly Dictionary<string, string> EditableFields = new[] { "Assettype", "Domain", "IPAddress", "Mac", "Description", "FQDN", "Scanserver" }
            .ToDictionary(f => f, f => "tblAssets." + f, StringComparer.OrdinalIgnoreCase)
            .Concat(new[] { "Model", "Manufacturer", "State", "PurchaseDate", "WarrantyDate", "DNSName", "LastPatched", "LastFullBackup", "LastFullimage", "Location", "Building",
                    "Department", "Branchoffice", "BarCode", "Contact", "Serialnumber", "OrderNumber", "PreventCleanup" }.Concat(Enumerable.Range(1, 20).Select(i => "Custom" + i))
                .ToDictionary(f => f, f => "tblAssetCustom." + f, StringComparer.OrdinalIgnoreCase))
            .ToDictionary(p => p.Key, p => p.Value, StringComparer.OrdinalIgnoreCase);

        /// <summary>The asset pages' edits. delete: the asset page's "Delete asset" (assetid), with the virtual machines of an Azure
        /// resource group and the instances of an AWS VPC; checkAssetValidity: the edit form's check before its save (assettype,
        /// assetunique, assetid: none for a new asset, mac), answering ErrorType AssetUniqueExisting or MacExisting with the other
        /// asset's id (ReturnValue), else ReturnValues.Checksum; editcustomfield: one cell of the assets list (data: JSON field, type,
        /// assetid, data), ReturnValue the new type's icon; editportname: a switch port's name (ports: JSON ifindex → name),
        /// AddedRows [[name]]; removeDisconnected: the switch's ports' devices not seen at its last scan; savemap (Map.aspx: location,
        /// description; a negative assetid makes a new location) and savemap2 (location.aspx) put the added assets (relationsadd
        /// "nr|assetid;…", less the pins in delete) on the location, AddedRows [[location id]]; deletemap deletes the location.</summary>
        private static void Edit(HttpContext context, User user, string action)
        {
            var request = context.Request;
            IDbDataParameter P(string name, object value) => DB.NewDBParameter(name, value);
            bool Exists(int id, string type = "") => Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssets WHERE AssetID = @id" + type, P("@id", id))) > 0;
            var assetId = IntOf(request["assetid"]);
            context.Response.ContentType = "text/plain";
            switch (action)
            {
                case "delete":
                case "deletemap":
                    if (!Exists(assetId, action == "deletemap" ? " AND Assettype = 66" : "")) { JsonReply.Write(context, true, action == "delete" ? "Asset not found" : "Location not found"); return; }
                    DeleteAsset(assetId);
                    JsonReply.Write(context, false, "");
                    return;
                case "checkAssetValidity":
                {
                    var unique = request["assetunique"] ?? "";
                    var mac = (request["mac"] ?? "").Trim();
                    string Other(string where, object value) => Convert.ToString(DB.ExecuteScalar("SELECT MIN(AssetID) FROM tblAssets WHERE " + where + " AND AssetID <> @id", P("@v", value), P("@id", assetId)));
                    var other = unique == "$$$$" ? "" : Other("AssetUnique = @v", unique);
                    var type = other != "" ? "AssetUniqueExisting" : "MacExisting";
                    if (other == "" && mac != "") other = Other("Mac = @v", mac);
                    if (other != "")
                    {
                        context.Response.Write(Newtonsoft.Json.JsonConvert.SerializeObject(new { Error = true, Emsg = "", ErrorType = type, ReturnValue = other }));
                        return;
                    }
                    // the checksum the edit page makes of an existing asset's AssetUnique: its character codes as one number, / 15,
                    // the first 10 digits
                    var codes = string.Concat(unique.Select(c => (int)c));
                    var checksum = (double.Parse(codes == "" ? "0" : codes, System.Globalization.CultureInfo.InvariantCulture) / 15).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
                    var dot = checksum.IndexOf('.');
                    if (dot >= 0) checksum = checksum.Remove(dot, 1);
                    checksum = checksum.Substring(0, Math.Min(10, checksum.Length));
                    context.Response.Write(Newtonsoft.Json.JsonConvert.SerializeObject(new { Error = false, Emsg = "", ReturnValues = new { Checksum = checksum } }));
                    return;
                }
                case "editcustomfield":
                {
                    var data = Newtonsoft.Json.Linq.JObject.Parse(request["data"] ?? "{}");
                    string Field(string name) => (string)data[name] ?? "";
                    assetId = IntOf(Field("assetid"));
                    if (!Exists(assetId)) { JsonReply.Write(context, true, "Asset not found"); return; }
                    if (!EditableFields.TryGetValue(Field("field"), out var column)) { JsonReply.Write(context, true, "This field can't be edited"); return; }
                    var text = Field("data").Trim();
                    object value = text == "" ? null : text;
                    if (Field("type") == "2" && text != "")
                    {
                        if (!DateTime.TryParseExact(text, user.DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var date))
                        { JsonReply.Write(context, true, "Invalid date"); return; }
                        value = date;
                    }
                    if (Field("type") == "3") value = text == "on";
                    if ((Field("type") == "state" || Field("type") == "assettype") && text != "") value = IntOf(text);
                    DB.ExecuteNonQuery("INSERT IGNORE INTO tblAssetCustom (AssetID) VALUES (@id)", P("@id", assetId));
                    DB.ExecuteNonQuery("UPDATE tblAssets JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID SET " + column + " = @v WHERE tblAssets.AssetID = @id", P("@v", value), P("@id", assetId));
                    var icon = Field("type") == "assettype" ? DB.ExecuteScalar("SELECT AssetTypeIcon10 FROM tsysAssetTypes WHERE AssetType = @v", P("@v", value)) as string : "";
                    context.Response.Write(Newtonsoft.Json.JsonConvert.SerializeObject(new { Error = false, Emsg = "", ReturnValue = icon ?? "" }));
                    return;
                }
                case "editportname":
                {
                    var names = new List<string>();
                    foreach (var port in Newtonsoft.Json.Linq.JObject.Parse(request["ports"] ?? "{}").Properties())
                    {
                        var name = ((string)port.Value ?? "").Trim();
                        if (DB.ExecuteNonQuery("UPDATE tblSNMPInfo SET Portname = @name WHERE AssetID = @id AND IfIndex = @if", P("@name", name == "" ? null : name), P("@id", assetId), P("@if", IntOf(port.Name))) == 0
                            && Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblSNMPInfo WHERE AssetID = @id AND IfIndex = @if", P("@id", assetId), P("@if", IntOf(port.Name)))) == 0)
                        { JsonReply.Write(context, true, "Port not found"); return; }
                        names.Add(HttpUtility.HtmlEncode(name));
                    }
                    context.Response.Write(Newtonsoft.Json.JsonConvert.SerializeObject(new { Error = false, Emsg = "", AddedRows = names.Select(n => new[] { n }) }));
                    return;
                }
                case "removeDisconnected":
                    if (!Exists(assetId)) { JsonReply.Write(context, true, "Asset not found"); return; }
                    DB.ExecuteNonQuery("DELETE FROM tblSNMPAssetMac WHERE AssetID = @id AND (LastSeen IS NULL OR LastSeen < (SELECT Lastseen FROM tblAssets WHERE AssetID = @id))", P("@id", assetId));
                    JsonReply.Write(context, false, "");
                    return;
                default: // savemap, savemap2
                {
                    var name = (request["location"] ?? "").Trim();
                    if (action == "savemap" && name == "") { JsonReply.Write(context, true, "No location name entered."); return; }
                    var location = assetId;
                    if (assetId > 0 && !Exists(assetId, " AND Assettype = 66")) { JsonReply.Write(context, true, "Location not found"); return; }
                    if (action == "savemap2" && assetId <= 0) { JsonReply.Write(context, true, "Location not found"); return; }
                    if (action == "savemap" && assetId > 0)
                        DB.ExecuteNonQuery("UPDATE tblAssets SET AssetName = @name, Description = @description WHERE AssetID = @id", P("@name", name), P("@description", request["description"]), P("@id", assetId));
                    else if (action == "savemap")
                    {
                        DB.ExecuteNonQuery("INSERT INTO tblAssets (AssetName, AssetUnique, Assettype, Description, Firstseen) VALUES (@name, @name, 66, @description, NOW())", P("@name", name), P("@description", request["description"]));
                        location = Convert.ToInt32(DB.ExecuteScalar("SELECT MAX(AssetID) FROM tblAssets WHERE AssetName = @name AND Assettype = 66", P("@name", name)));
                        DB.ExecuteNonQuery("INSERT INTO tblAssetCustom (AssetID) VALUES (@id)", P("@id", location));
                    }
                    // the map's picture, uploaded under the location's (temporary) id, becomes the location's
                    var pictures = context.Server.MapPath("~/assetpictures");
                    var uploaded = System.IO.Path.Combine(pictures, assetId + "(temp).jpg");
                    if (System.IO.File.Exists(uploaded)) { System.IO.File.Copy(uploaded, System.IO.Path.Combine(pictures, location + ".jpg"), true); System.IO.File.Delete(uploaded); }
                    var removed = Newtonsoft.Json.JsonConvert.DeserializeObject<string[]>(string.IsNullOrEmpty(request["delete"]) ? "[]" : request["delete"]);
                    foreach (var pin in (request["relationsadd"] ?? "").Split(';').Select(x => x.Split('|')).Where(x => x.Length == 2 && !removed.Contains(x[0])))
                        DB.ExecuteNonQuery("UPDATE tblAssets SET LocationAssetId = @loc WHERE AssetID = @id AND AssetID <> @loc", P("@loc", location), P("@id", IntOf(pin[1])));
                    context.Response.Write("{\"Error\":false,\"Emsg\":\"\",\"AddedRows\":[[\"" + location + "\"]]}");
                    return;
                }
            }
        }

        /// <summary>Deletes the asset; an Azure resource group takes its virtual machines' assets with it, an AWS VPC its
        /// instances'. Their other rows go through tblAssets' delete trigger; assets placed on it lose their location.</summary>
        private static List<int> DeleteAsset(int assetId)
        {
            var id = DB.NewDBParameter("@id", assetId);
            var assets = DB.ExecuteDataset("SELECT @id AS AssetID UNION SELECT vm.AssetId FROM tblAzureVirtualMachine vm JOIN tblAzureResourceGroup rg ON rg.Id = vm.AzureResourceGroupId WHERE rg.AssetId = @id " +
                                           "UNION SELECT i.AssetId FROM tblAWSInstance i JOIN tblAWSContainer c ON c.AWSContainerId = i.AWSContainerId WHERE c.AssetId = @id", id)
                .Rows.Cast<DataRow>().Where(r => !(r[0] is DBNull)).Select(r => Convert.ToInt32(r[0])).ToList();
            foreach (var asset in assets)
            {
                DB.ExecuteNonQuery("DELETE FROM tblAssets WHERE AssetID = @id", DB.NewDBParameter("@id", asset));
                DB.ExecuteNonQuery("UPDATE tblAssets SET LocationAssetId = NULL WHERE LocationAssetId = @id", DB.NewDBParameter("@id", asset));
            }
            DB.ExecuteNonQuery("DELETE FROM tblAzureResourceGroup WHERE AssetId = @id", DB.NewDBParameter("@id", assetId));
            return assets;
        }

        /// <summary>The asset picker's choice (addingassets: "id,id,…"): {"Error":…,"Emsg":…,"AddedRows":[[AssetID, name, type
        /// icon, user name, user domain, user display name, "", ""], …]}, as the relation dialogs and the location map read them.</summary>
        private static void SelectAsset(HttpContext context)
        {
            var ids = (context.Request["addingassets"] ?? "").Split(',').Select(IntOf).Where(i => i > 0).Distinct().ToList();
            var rows = ids.Count == 0 ? new List<DataRow>() : DB.ExecuteDataset("SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon16, tblAssets.Username, tblAssets.Userdomain, tblADusers.Displayname " +
                "FROM tblAssets LEFT JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype LEFT JOIN tblADusers ON tblADusers.Username = tblAssets.Username AND tblADusers.Userdomain = tblAssets.Userdomain " +
                "WHERE tblAssets.AssetID IN (" + string.Join(", ", ids) + ") ORDER BY tblAssets.AssetName").Rows.Cast<DataRow>().ToList();
            context.Response.ContentType = "text/plain";
            context.Response.Write(Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                Error = rows.Count == 0, Emsg = rows.Count == 0 ? "No assets selected" : "",
                AddedRows = rows.Select(r => new[] { r["AssetID"], r["AssetName"], r["AssetTypeIcon16"], r["Username"], r["Userdomain"], r["Displayname"] is DBNull ? r["Username"] : r["Displayname"], "", "" }
                    .Select(v => Convert.ToString(v))),
            }));
        }

        /// <summary>The user picker's choice, by its tab (selectedType, AssetUserSearchType): [type, value, …] as the relation
        /// dialogs read it: 1 AD user [1, username, display name, domain] (userSelect "username|||domain|||||"), 2 OU [2, ou],
        /// 3 AD group [3, id, name] (adgroupSelect "id#name"), 4 local user [4, asset, username] (localusersSelect "asset\user"),
        /// 5 Entra ID user [5, UPN, display name].</summary>
        private static void SelectUser(HttpContext context)
        {
            var request = context.Request;
            var type = request["selectedType"] ?? "1";
            var value = request[type == "2" ? "ouSelect" : type == "3" ? "adgroupSelect" : type == "4" ? "localusersSelect" : type == "5" ? "azureadusersSelect" : "userSelect"] ?? "";
            var reply = new List<string> { type };
            switch (type)
            {
                case "1":
                    var user = value.Split(new[] { "|||" }, StringSplitOptions.None);
                    var domain = user.Length > 1 ? user[1] : "";
                    var display = DB.ExecuteScalar("SELECT Displayname FROM tblADusers WHERE Username = @name AND Userdomain = @domain", DB.NewDBParameter("@name", user[0]), DB.NewDBParameter("@domain", domain)) as string;
                    reply.AddRange(new[] { user[0], string.IsNullOrEmpty(display) ? user[0] : display, domain });
                    break;
                case "3": reply.AddRange(value.Split(new[] { '#' }, 2)); break;
                case "4": reply.AddRange(value.Split(new[] { '\\' }, 2)); break;
                case "5":
                    reply.Add(value);
                    reply.Add(DB.ExecuteScalar("SELECT DisplayName FROM tblAzureAdUser WHERE UserPrincipalName = @upn", DB.NewDBParameter("@upn", value)) as string ?? value);
                    break;
                default: reply.Add(value); break;
            }
            context.Response.ContentType = "text/plain";
            context.Response.Write(value == "" ? "[]" : Newtonsoft.Json.JsonConvert.SerializeObject(reply));
        }

        private static List<int> AssetIds(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return new List<int>();
            var parsed = Newtonsoft.Json.Linq.JToken.Parse(json);
            var ids = parsed is Newtonsoft.Json.Linq.JObject o ? o.Properties().Select(p => p.Name) : parsed.Values<object>().Select(v => Convert.ToString(v));
            return ids.Select(IntOf).Where(i => i > 0).Distinct().ToList();
        }

        private static void GetAllAssets(HttpContext context, User user)
        {
            var request = context.Request;
            var where = new List<string>();
            var parameters = new List<IDbDataParameter>();
            void Filter(string name, string condition, object value)
            {
                where.Add(condition);
                parameters.Add(DB.NewDBParameter(name, value));
            }
            if (!string.IsNullOrEmpty(request["s1"])) Filter("@s1", "tblAssets.AssetName LIKE CONCAT('%', @s1, '%')", request["s1"]);
            var types = (request["s2"] ?? "").Split(',').Where(t => int.TryParse(t, out _)).ToList();
            if (types.Count > 0) where.Add("tblAssets.Assettype IN (" + string.Join(", ", types.Select(int.Parse)) + ")");
            var domains = (request["s3"] ?? "").Split(',').Where(d => d != "").ToList();
            for (var i = 0; i < domains.Count; i++) parameters.Add(DB.NewDBParameter("@d" + i, domains[i]));
            if (domains.Count > 0) where.Add("tblAssets.Domain IN (" + string.Join(", ", domains.Select((d, i) => "@d" + i)) + ")");
            var states = (request["s12"] ?? "").Split(',').Where(t => int.TryParse(t, out _)).ToList();
            if (states.Count > 0) where.Add("IFNULL(tblAssetCustom.State, 1) IN (" + string.Join(", ", states.Select(int.Parse)) + ")");
            const string from = " FROM tblAssets LEFT JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID " +
                                "LEFT JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype " +
                                "LEFT JOIN tblState ON tblState.State = tblAssetCustom.State LEFT JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode " +
                                "LEFT JOIN tsysIPLocations ON INET_ATON(tblAssets.IPAddress) BETWEEN INET_ATON(tsysIPLocations.StartIP) AND INET_ATON(tsysIPLocations.EndIP) " +
                                "LEFT JOIN tblADusers ON tblADusers.Username = tblAssets.Username AND tblADusers.Userdomain = tblAssets.Userdomain";
            var whereSql = where.Count == 0 ? "" : " WHERE " + string.Join(" AND ", where);
            var total = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*)" + from + whereSql, parameters.ToArray()));

            int.TryParse(request["orderby"], out var orderBy);
            var order = SortColumns.TryGetValue(orderBy, out var column) ? column : "tblAssets.AssetName";
            var direction = request["order"] == "1" || string.Equals(request["order"], "desc", StringComparison.OrdinalIgnoreCase) ? " DESC" : "";
            int top = int.TryParse(request["top"], out var t1) && t1 > 0 ? t1 : 100;
            int page = int.TryParse(request["page"], out var p1) && p1 > 0 ? p1 : 1;
            var rows = DB.ExecuteDataset("SELECT tblAssets.*, tblAssetCustom.Manufacturer, tblAssetCustom.Model, tblAssetCustom.Serialnumber, " +
                                         "tblAssetCustom.Location, tblAssetCustom.Building, tblAssetCustom.Department, tblAssetCustom.Branchoffice, tblAssetCustom.BarCode, " +
                                         "tblAssetCustom.Contact, tblAssetCustom.OrderNumber, tblAssetCustom.DNSName, IFNULL(tblAssetCustom.State, 1) AS StateNr, tblAssetCustom.PurchaseDate, " +
                                         "tblAssetCustom.Warrantydate, tblAssetCustom.LastPatched, tblAssetCustom.LastFullbackup, tblAssetCustom.LastFullimage, " +
                                         "IFNULL(tblAssetCustom.PreventCleanup, 0) AS PreventCleanupNr, " +
                                         string.Join(", ", Enumerable.Range(1, 20).Select(i => "tblAssetCustom.Custom" + i)) + ", " +
                                         "tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon10, tblState.Statename, tsysOS.OSname, tsysIPLocations.IPLocation, " +
                                         "tblADusers.Displayname" + from + whereSql + " ORDER BY " + order + direction +
                                         " LIMIT " + top + " OFFSET " + (page - 1) * top, parameters.ToArray());

            var json = new StringBuilder("{\"Error\":false,\"Emsg\":\"" + total + "\",\"AddedRows\":[");
            var first = true;
            foreach (DataRow r in rows.Rows)
            {
                var val = Enumerable.Repeat("", 76).ToArray();
                string Text(string name) => rows.Columns.Contains(name) && r[name] != DBNull.Value ? r[name].ToString() : "";
                string Date(string name) => rows.Columns.Contains(name) && r[name] is DateTime d ? d.ToString(user.DateTimeFormat) : "";
                val[0] = Text("AssetID"); val[1] = Text("AssetTypeIcon10"); val[2] = Text("AssetName"); val[3] = Text("AssetTypename");
                val[4] = Text("Domain"); val[5] = Text("OSname"); val[6] = Text("Model"); val[7] = Text("Manufacturer"); val[8] = Text("IPAddress");
                val[9] = Text("IPLocation"); val[10] = Text("Mac"); val[11] = Text("OU"); val[12] = Text("Statename");
                val[13] = Date("Firstseen"); val[14] = Date("Lastseen"); val[15] = Date("Lasttried"); val[16] = Text("Description");
                val[17] = Date("PurchaseDate"); val[18] = Date("Warrantydate"); val[19] = Text("FQDN"); val[20] = Text("DNSName");
                val[21] = Date("LastPatched"); val[22] = Date("LastFullbackup"); val[23] = Date("LastFullimage"); val[24] = Text("Location");
                val[25] = Text("Building"); val[26] = Text("Department"); val[27] = Text("Branchoffice"); val[28] = Text("BarCode");
                val[29] = Text("Contact"); val[30] = Text("Serialnumber"); val[31] = Text("AssetName");
                for (var i = 1; i <= 20; i++) val[31 + i] = Text("Custom" + i);
                val[57] = Text("Assettype"); val[60] = Text("StateNr"); val[64] = "0";
                val[65] = Convert.ToInt32(r["PreventCleanupNr"]) == 1 ? "Yes" : "No"; val[66] = Text("Scanserver"); val[67] = Text("OrderNumber");
                val[68] = Text("Username"); val[69] = Text("Userdomain");
                val[70] = Text("Displayname") != "" ? Text("Displayname") : (val[68] == "" ? "" : val[69] + "\\" + val[68]);
                val[71] = Text("ScannedBy"); val[75] = Text("Scanserver");
                json.Append(first ? "[" : ",[").Append(string.Join(",", val.Select(v => "\"" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(v)) + "\""))).Append("]");
                first = false;
            }
            json.Append("],\"ReturnValues\":{\"ScanningIssues\":\"" + (request["scanningissues"] == "1" ? "1" : "0") + "\"}}");
            context.Response.ContentType = "application/json";
            context.Response.Write(json.ToString());
        }
    }
}
