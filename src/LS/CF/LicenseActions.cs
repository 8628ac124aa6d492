using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using LS.WS.Exclude;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>The software licence tracking actions (Software/licenses/LicenseActions.aspx?action=…&amp;id=licence): a licence's details
    /// (tblLicenses, its type from tsysLicenseTypes), the software it covers (tblLicensesSub: names and versions, '%' a wildcard),
    /// its orders (tblLicensesSubOrders) and documents (tblLicensesSubDocs, uploaded files); a Windows licence's details (tblOsLicenses),
    /// the operating systems it covers (tblOssubLicenses), its orders (tblOssubLicensesOrders) and documents (tblOsLicensesDocs); a SQL
    /// Server group's details (tblSqlLicenses, its licence model from tsysSqlLicenseTypes), its servers (tblSqlLicensesServers: instance
    /// and asset names as LIKE patterns), orders (tblSqlLicensesOrders) and documents (tblSqlLicensesDocs). A post answers with the JSON
    /// the page's script reads and ends the page; a get fills what the page shows.</summary>
    public static class LicenseActions
    {
        /// <summary>A stored date (any form DateTime reads) in the signed-in user's date format.</summary>
        public static string FormatDateTime(string value) =>
            DateTime.Parse(value, CultureInfo.CurrentCulture).ToString(User.Current().DateFormat);

        public static void Load(ref string currentsymbol, ref DataTable Licensetypes, ref DataTable Dtresults)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            currentsymbol = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
            int.TryParse(request["id"], out var id);
            if (request.HttpMethod == "POST")
            {
                var ret = Post(request, id);
                if (ret == null) return;
                context.Response.Clear();
                context.Response.Write(ret);
                context.Response.End();
                return;
            }
            var licence = DB.NewDBParameter("@id", id);
            switch (request["action"])
            {
                case "getinfo":
                    Licensetypes = DB.ExecuteDataset("SELECT LicenseType, LicenseTypeName FROM tsysLicenseTypes ORDER BY LicenseType");
                    Dtresults = DB.ExecuteDataset("SELECT * FROM tblLicenses WHERE LicenseidID = @id", licence);
                    break;
                case "getsoftware":
                    Dtresults = DB.ExecuteDataset("SELECT LicenseSubID, softwareName, softwareVersion FROM tblLicensesSub WHERE LicenseidID = @id ORDER BY softwareName, softwareVersion", licence);
                    break;
                case "getorders":
                    Dtresults = DB.ExecuteDataset("SELECT LicensesuborderID, Orderdate, Nrlicenses, Priceperlicense, Ordernumber, Comments, Licensekey FROM tblLicensesSubOrders WHERE LicenseidID = @id ORDER BY Orderdate", licence);
                    break;
                case "getosinfo":
                    Dtresults = DB.ExecuteDataset("SELECT * FROM tblOsLicenses WHERE OSLicenseidID = @id", licence);
                    break;
                case "getosorders":
                    Dtresults = DB.ExecuteDataset("SELECT OSLicensesuborderid, Orderdate, Nrlicenses, Priceperlicense, Ordernumber, Comments, Licensekey FROM tblOssubLicensesOrders WHERE OSLicenseidID = @id ORDER BY Orderdate", licence);
                    break;
                case "getossoftware":
                    Dtresults = DB.ExecuteDataset("SELECT OSLicensesubid, OS FROM tblOssubLicenses WHERE OSLicenseidID = @id ORDER BY OS", licence);
                    break;
                case "getsqlinfo":
                    Licensetypes = DB.ExecuteDataset("SELECT LicenseType, LicenseTypeName FROM tsysSqlLicenseTypes ORDER BY LicenseType");
                    Dtresults = DB.ExecuteDataset("SELECT * FROM tblSqlLicenses WHERE LicenseID = @id", licence);
                    break;
                case "getsqlservers":
                    Dtresults = DB.ExecuteDataset("SELECT SubServerID, Name, AssetName FROM tblSqlLicensesServers WHERE LicenseID = @id ORDER BY Name, AssetName", licence);
                    break;
                case "getsqlorders":
                    Dtresults = DB.ExecuteDataset("SELECT Licenseorderid, ServerOrder, Orderdate, Nrlicenses, Priceperlicense, Ordernumber, Comments FROM tblSqlLicensesOrders WHERE LicenseID = @id ORDER BY Orderdate", licence);
                    break;
                case "getsqldocs":
                    Dtresults = DB.ExecuteDataset("SELECT Doclink, Docname, Comments FROM tblSqlLicensesDocs WHERE LicenseID = @id ORDER BY Docname", licence);
                    break;
                case "getsqllicenseslist":
                    SqlServerList(context, request);
                    break;
                case "getdocs":
                    Dtresults = DB.ExecuteDataset("SELECT Doclink, Docname, Comments FROM tblLicensesSubDocs WHERE LicenseidID = @id ORDER BY Docname", licence);
                    break;
                case "getosdocs":
                    Dtresults = DB.ExecuteDataset("SELECT Doclink, Docname, Comments FROM tblOsLicensesDocs WHERE OSLicenseidID = @id ORDER BY Docname", licence);
                    break;
                case "getsoftwarelist":
                    SoftwareList(context, request);
                    break;
                case "getdocfile":
                case "getosdocfile":
                case "getsqldocfile":
                    var doc = DB.ExecuteDataset("SELECT FileName, Content FROM " + (request["action"] == "getsqldocfile" ? "tblSqlLicensesDocs" : request["action"] == "getosdocfile" ? "tblOsLicensesDocs" : "tblLicensesSubDocs") + " WHERE Doclink = @id", licence);
                    if (doc.Rows.Count == 0) return;
                    context.Response.Clear();
                    context.Response.ContentType = MimeMapping.GetMimeMapping((string)doc.Rows[0]["FileName"]);
                    context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + ((string)doc.Rows[0]["FileName"]).Replace("\"", "") + "\"");
                    context.Response.BinaryWrite(doc.Rows[0]["Content"] as byte[] ?? new byte[0]);
                    context.Response.End();
                    break;
            }
        }

        private static string Post(HttpRequest request, int id)
        {
            var ret = new JsReturnObject();
            switch (request["action"])
            {
                case "getinfo":
                    SaveInfo(request, id, ret);
                    if (ret.Error) return JsonConvert.SerializeObject(new { ret.Error, ret.Emsg, Ermsg = ret.Emsg }); // its script reads data.Ermsg
                    break;
                case "addsoftware":
                    AddSoftware(request, id, ret);
                    break;
                case "getosinfo":
                    if (!TryPrice(request.Form["Priceperlicense"], out var price)) { ret.Error = true; ret.Emsg = Tr.Do("The license price is not a valid amount"); break; }
                    DB.ExecuteNonQuery("UPDATE tblOsLicenses SET LicenseContact = @contact, LicenseOwner = @owner, Comments = @comments, Priceperlicense = @price WHERE OSLicenseidID = @id",
                        DB.NewDBParameter("@contact", request.Form["LicenseContact"] ?? ""), DB.NewDBParameter("@owner", request.Form["LicenseOwner"] ?? ""),
                        DB.NewDBParameter("@comments", request.Form["Comments"] ?? ""), DB.NewDBParameter("@price", price), DB.NewDBParameter("@id", id));
                    break;
                case "addos":
                    AddOperatingSystems(request, id, ret);
                    break;
                case "addnewos":
                    var os = (request.Form["addOS"] ?? "").Trim();
                    if (os.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Enter an operating system"); break; }
                    ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(os) });
                    break;
                case "delosorder":
                    DB.ExecuteNonQuery("DELETE FROM tblOssubLicensesOrders WHERE OSLicensesuborderid = @order", DB.NewDBParameter("@order", Number(request.Form["OSLicensesuborderid"] ?? request.Form["row_id"])));
                    break;
                case "delossoftware":
                    DB.ExecuteNonQuery("DELETE FROM tblOssubLicenses WHERE OSLicensesubid = @sub", DB.NewDBParameter("@sub", Number(request.Form["OSLicensesubid"] ?? request.Form["row_id"])));
                    break;
                case "delosLicense":
                    var osLicence = DB.NewDBParameter("@id", Number(request.Form["OSLicenseidID"] ?? request.Form["row_id"]));
                    DB.ExecuteNonQuery("DELETE FROM tblOssubLicenses WHERE OSLicenseidID = @id", osLicence);
                    DB.ExecuteNonQuery("DELETE FROM tblOssubLicensesOrders WHERE OSLicenseidID = @id", DB.NewDBParameter("@id", Number(request.Form["OSLicenseidID"] ?? request.Form["row_id"])));
                    DB.ExecuteNonQuery("DELETE FROM tblOsLicensesDocs WHERE OSLicenseidID = @id", DB.NewDBParameter("@id", Number(request.Form["OSLicenseidID"] ?? request.Form["row_id"])));
                    DB.ExecuteNonQuery("DELETE FROM tblOsLicenses WHERE OSLicenseidID = @id", DB.NewDBParameter("@id", Number(request.Form["OSLicenseidID"] ?? request.Form["row_id"])));
                    break;
                case "addsqllicense":
                case "tblsqllicenses":   // the group list's name, edited in place
                    SaveSqlLicenceName(request, ret);
                    break;
                case "getsqlinfo":
                    SaveSqlInfo(request, id, ret);
                    break;
                case "addsqlserver":
                    AddSqlServers(request, id, ret);
                    break;
                case "editsservers":     // a server row's name or asset name pattern, edited in place
                    var column = request.Form["Name"] == null ? "Name" : request.Form["AssetName"] == null ? "AssetName" : null;
                    var pattern = (request.Form["value"] ?? "").Trim();
                    if (column == null || pattern.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Enter a name; % matches any text"); break; }
                    DB.ExecuteNonQuery("UPDATE tblSqlLicensesServers SET " + column + " = @pattern WHERE SubServerID = @sub",
                        DB.NewDBParameter("@pattern", pattern), DB.NewDBParameter("@sub", Number(request.Form["SubServerID"])));
                    ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(pattern) });
                    break;
                case "delsqlserver":
                    DB.ExecuteNonQuery("DELETE FROM tblSqlLicensesServers WHERE SubServerID = @sub", DB.NewDBParameter("@sub", Number(request.Form["SubServerID"] ?? request.Form["row_id"])));
                    break;
                case "delsqlorder":
                    DB.ExecuteNonQuery("DELETE FROM tblSqlLicensesOrders WHERE Licenseorderid = @order", DB.NewDBParameter("@order", Number(request.Form["Licenseorderid"] ?? request.Form["row_id"])));
                    break;
                case "delsqldoc":
                    DB.ExecuteNonQuery("DELETE FROM tblSqlLicensesDocs WHERE Doclink = @doc", DB.NewDBParameter("@doc", Number(request.Form["LicensedocID"] ?? request.Form["row_id"])));
                    break;
                case "delsqllicense":
                    var group = Number(request.Form["LicenseID"] ?? request.Form["row_id"]);
                    foreach (var table in new[] { "tblSqlLicensesServers", "tblSqlLicensesOrders", "tblSqlLicensesDocs", "tblSqlLicenses" })
                        DB.ExecuteNonQuery("DELETE FROM " + table + " WHERE LicenseID = @id", DB.NewDBParameter("@id", group));
                    break;
                case "addorder":
                    AddOrder(request, id, ret);
                    break;
                case "adddoc":
                    AddDocument(request, id, ret);
                    break;
                case "delsoftware":
                    DB.ExecuteNonQuery("DELETE FROM tblLicensesSub WHERE LicenseSubID = @sub", DB.NewDBParameter("@sub", Number(request.Form["LicenseSubID"] ?? request.Form["row_id"])));
                    break;
                case "delorder":
                    DB.ExecuteNonQuery("DELETE FROM tblLicensesSubOrders WHERE LicensesuborderID = @order", DB.NewDBParameter("@order", Number(request.Form["LicensesuborderID"] ?? request.Form["row_id"])));
                    break;
                case "deldoc":
                case "delosdoc":
                    DB.ExecuteNonQuery("DELETE FROM " + (request["action"] == "delosdoc" ? "tblOsLicensesDocs" : "tblLicensesSubDocs") + " WHERE Doclink = @doc",
                        DB.NewDBParameter("@doc", Number(request.Form["LicensesubdocID"] ?? request.Form["row_id"])));
                    break;
                case "delLicense":
                    var licence = Number(request.Form["LicenseidID"] ?? request.Form["row_id"]);
                    foreach (var table in new[] { "tblLicensesSub", "tblLicensesSubOrders", "tblLicensesSubDocs", "tblLicenses" })
                        DB.ExecuteNonQuery("DELETE FROM " + table + " WHERE LicenseidID = @id", DB.NewDBParameter("@id", licence));
                    break;
                case "editlicenses":     // the lists' cells edited in place: action = the table's id
                case "tbloslicenses":
                case "editsoftware":
                case "ossoftware":
                case "docstable":
                case "docstableos":
                case "docstablesql":
                case "orderstable":
                case "osorderstable":
                case "sqlorderstable":
                case "sqlserverorderstable":
                    EditCell(request, Cells[request["action"]], ret);
                    break;
                default:
                    return null;
            }
            return ret.GetJson();
        }

        /// <summary>The tables edited in place by action (the table's id): the table, its row key, the field the row posts the key as
        /// (its hidden cell's axis), the columns whose cells are edited.</summary>
        private static readonly Dictionary<string, string[]> Cells = new Dictionary<string, string[]>
        {
            ["editlicenses"] = new[] { "tblLicenses", "LicenseidID", "LicenseidID", "softwareName" },
            ["tbloslicenses"] = new[] { "tblOsLicenses", "OSLicenseidID", "OSLicenseidID", "OS" },
            ["editsoftware"] = new[] { "tblLicensesSub", "LicenseSubID", "LicenseSubID", "softwareName", "softwareVersion" },
            ["ossoftware"] = new[] { "tblOssubLicenses", "OSLicensesubid", "OSLicensesubid", "OS" },
            ["docstable"] = new[] { "tblLicensesSubDocs", "Doclink", "LicensesubdocID", "Comments" },
            ["docstableos"] = new[] { "tblOsLicensesDocs", "Doclink", "LicensesubdocID", "Comments" },
            ["docstablesql"] = new[] { "tblSqlLicensesDocs", "Doclink", "LicensedocID", "Comments" },
            ["orderstable"] = new[] { "tblLicensesSubOrders", "LicensesuborderID", "LicensesuborderID", "Orderdate", "Nrlicenses", "Priceperlicense", "Ordernumber", "Comments", "Licensekey" },
            ["osorderstable"] = new[] { "tblOssubLicensesOrders", "OSLicensesuborderid", "OSLicensesuborderid", "Orderdate", "Nrlicenses", "Priceperlicense", "Ordernumber", "Comments", "Licensekey" },
            ["sqlorderstable"] = new[] { "tblSqlLicensesOrders", "Licenseorderid", "Licenseorderid", "Orderdate", "Nrlicenses", "Priceperlicense", "Ordernumber", "Comments" },
            ["sqlserverorderstable"] = new[] { "tblSqlLicensesOrders", "Licenseorderid", "Licenseorderid", "Orderdate", "Nrlicenses", "Priceperlicense", "Ordernumber", "Comments" },
        };

        /// <summary>A cell edited in place: "value" is its new text, the row's other cells come as fields named by their axis (the
        /// edited cell posts none, which names its column). Checked as the add forms check: a name, a date, a number of licenses above 0,
        /// a price; a licence's name no other licence of its list has. Answers the cell's text (AddedRows[0][0]).</summary>
        private static void EditCell(HttpRequest request, string[] cell, JsReturnObject ret)
        {
            var columns = cell.Skip(3).Where(c => request.Form[c] == null).ToList();
            var value = (request.Form["value"] ?? "").Trim();
            var row = Number(request.Form[cell[2]] ?? request.Form["row_id"]);
            object stored = value;
            var shown = HttpUtility.HtmlEncode(value);
            switch (columns.Count == 1 ? columns[0] : null)
            {
                case null: ret.Emsg = Tr.Do("The changed field is unknown"); break;
                case "softwareName":
                case "OS": if (value.Length == 0) ret.Emsg = Tr.Do("Enter a name"); break;
                case "Orderdate":
                    if (TryDate(value, out var date)) { stored = date; shown = date.ToString(User.Current().DateFormat); }
                    else ret.Emsg = Tr.Do("The order date is not a valid date");
                    break;
                case "Nrlicenses":
                    if (int.TryParse(value, out var count) && count > 0) stored = count;
                    else ret.Emsg = Tr.Do("The number of licenses must be a whole number above 0");
                    break;
                case "Priceperlicense":
                    if (TryPrice(value, out var price)) { stored = price; shown = price.ToString("0.00", CultureInfo.CurrentCulture); }
                    else ret.Emsg = Tr.Do("The license price is not a valid amount");
                    break;
            }
            if (ret.Emsg == "" && (cell[0] == "tblLicenses" || cell[0] == "tblOsLicenses") && Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM " + cell[0] +
                    " WHERE " + columns[0] + " = @value AND " + cell[1] + " <> @row", DB.NewDBParameter("@value", value), DB.NewDBParameter("@row", row))) > 0)
                ret.Emsg = Tr.Do(cell[0] == "tblLicenses" ? "A license for this software already exists" : "A license for this operating system already exists");
            ret.Error = ret.Emsg != "";
            if (ret.Error) return;
            DB.ExecuteNonQuery("UPDATE " + cell[0] + " SET " + columns[0] + " = @value WHERE " + cell[1] + " = @row", DB.NewDBParameter("@value", stored), DB.NewDBParameter("@row", row));
            ret.AddedRows.Add(new object[] { shown });
        }

        private static int Number(string value) => int.TryParse(value, out var n) ? n : 0;

        private static bool TryPrice(string value, out decimal price) =>
            decimal.TryParse(string.IsNullOrWhiteSpace(value) ? "0" : value.Replace(CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol, "").Trim(),
                NumberStyles.Number, CultureInfo.CurrentCulture, out price) && price >= 0;

        private static bool TryDate(string value, out DateTime date) =>
            DateTime.TryParseExact((value ?? "").Trim(), User.Current().DateFormat, CultureInfo.CurrentCulture, DateTimeStyles.None, out date)
            || DateTime.TryParse((value ?? "").Trim(), CultureInfo.CurrentCulture, DateTimeStyles.None, out date);

        /// <summary>The details form's save: a price of 0 or more, and with a contract its expiration date.</summary>
        private static void SaveInfo(HttpRequest request, int id, JsReturnObject ret)
        {
            if (!TryPrice(request.Form["Priceperlicense"], out var price)) { ret.Error = true; ret.Emsg = Tr.Do("The license price is not a valid amount"); return; }
            var contract = request.Form["LicenseContract"] != null && request.Form["LicenseContract"] != "false";
            DateTime expiration = default;
            if (contract && !TryDate(request.Form["LicenseExpiration"], out expiration)) { ret.Error = true; ret.Emsg = Tr.Do("The expiration date is not a valid date"); return; }
            DB.ExecuteNonQuery("UPDATE tblLicenses SET LicenseType = @type, LicenseTypeComments = @typeComments, LicenseContract = @contract, LicenseExpiration = @expiration, " +
                "LicenseContact = @contact, LicenseOwner = @owner, Comments = @comments, Priceperlicense = @price WHERE LicenseidID = @id",
                DB.NewDBParameter("@type", Number(request.Form["LicenseType"])), DB.NewDBParameter("@typeComments", request.Form["LicenseTypeComments"] ?? ""),
                DB.NewDBParameter("@contract", contract), DB.NewDBParameter("@expiration", contract ? (object)expiration : DBNull.Value),
                DB.NewDBParameter("@contact", request.Form["LicenseContact"] ?? ""), DB.NewDBParameter("@owner", request.Form["LicenseOwner"] ?? ""),
                DB.NewDBParameter("@comments", request.Form["Comments"] ?? ""), DB.NewDBParameter("@price", price), DB.NewDBParameter("@id", id));
        }

        /// <summary>The add-software dialog's post: the chosen [name, version] pairs (field "selected", JSON). With to=licenses each
        /// name becomes a licence of its own (the licence list's "Add license"), else the pairs join licence <paramref name="id"/>.</summary>
        private static void AddSoftware(HttpRequest request, int id, JsReturnObject ret)
        {
            List<string[]> selected;
            try { selected = JsonConvert.DeserializeObject<List<string[]>>(request.Form["selected"] ?? "") ?? new List<string[]>(); }
            catch (JsonException) { selected = new List<string[]>(); }
            selected = selected.Where(s => s != null && s.Length > 0 && !string.IsNullOrWhiteSpace(s[0])).ToList();
            if (selected.Count == 0) { ret.Error = true; ret.Emsg = Tr.Do("Select the software to add"); return; }
            foreach (var group in selected.GroupBy(s => s[0].Trim(), StringComparer.OrdinalIgnoreCase))
            {
                var licence = id;
                if (request["to"] == "licenses")
                {
                    if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblLicenses WHERE softwareName = @name", DB.NewDBParameter("@name", group.Key))) > 0)
                    { ret.Emsg += Tr.Do("A license for this software already exists") + ": " + HttpUtility.HtmlEncode(group.Key) + "<br />"; continue; }
                    DB.ExecuteNonQuery("INSERT INTO tblLicenses (softwareName) VALUES (@name)", DB.NewDBParameter("@name", group.Key));
                    licence = Convert.ToInt32(DB.ExecuteScalar("SELECT MAX(LicenseidID) FROM tblLicenses WHERE softwareName = @name", DB.NewDBParameter("@name", group.Key)));
                    ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(group.Key), licence });
                }
                else if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblLicenses WHERE LicenseidID = @id", DB.NewDBParameter("@id", id))) == 0)
                { ret.Error = true; ret.Emsg = Tr.Do("The license does not exist"); return; }
                foreach (var item in group)
                {
                    var version = item.Length > 1 ? (item[1] ?? "").Trim() : "";
                    if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblLicensesSub WHERE LicenseidID = @id AND softwareName = @name AND softwareVersion = @version",
                            DB.NewDBParameter("@id", licence), DB.NewDBParameter("@name", group.Key), DB.NewDBParameter("@version", version))) > 0) continue;
                    DB.ExecuteNonQuery("INSERT INTO tblLicensesSub (LicenseidID, softwareName, softwareVersion) VALUES (@id, @name, @version)",
                        DB.NewDBParameter("@id", licence), DB.NewDBParameter("@name", group.Key), DB.NewDBParameter("@version", version));
                    if (request["to"] != "licenses")
                        ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(group.Key),
                            DB.ExecuteScalar("SELECT MAX(LicenseSubID) FROM tblLicensesSub WHERE LicenseidID = @id", DB.NewDBParameter("@id", licence)), HttpUtility.HtmlEncode(version) });
                }
            }
        }

        /// <summary>The add-OS dialog's post: the chosen operating systems (field "selected", a JSON list of names). With id=-1 (the
        /// licence list's add) each one not licensed yet becomes a licence of its own, covering itself; else they join licence
        /// <paramref name="id"/>.</summary>
        private static void AddOperatingSystems(HttpRequest request, int id, JsReturnObject ret)
        {
            List<string> selected;
            try { selected = JsonConvert.DeserializeObject<List<string>>(request.Form["selected"] ?? "") ?? new List<string>(); }
            catch (JsonException) { selected = new List<string>(); }
            selected = selected.Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => HttpUtility.HtmlDecode(s).Trim()).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            if (selected.Count == 0) { ret.Error = true; ret.Emsg = Tr.Do("Select the operating systems to add"); return; }
            if (id != -1 && Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblOsLicenses WHERE OSLicenseidID = @id", DB.NewDBParameter("@id", id))) == 0)
            { ret.Error = true; ret.Emsg = Tr.Do("The license does not exist"); return; }
            foreach (var os in selected)
            {
                var licence = id;
                if (id == -1)
                {
                    if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblOsLicenses WHERE OS = @os", DB.NewDBParameter("@os", os))) > 0)
                    { ret.Emsg += Tr.Do("A license for this operating system already exists") + ": " + HttpUtility.HtmlEncode(os) + "<br />"; continue; }
                    DB.ExecuteNonQuery("INSERT INTO tblOsLicenses (OS) VALUES (@os)", DB.NewDBParameter("@os", os));
                    licence = Convert.ToInt32(DB.ExecuteScalar("SELECT MAX(OSLicenseidID) FROM tblOsLicenses WHERE OS = @os", DB.NewDBParameter("@os", os)));
                }
                else if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblOssubLicenses WHERE OSLicenseidID = @id AND OS = @os",
                             DB.NewDBParameter("@id", licence), DB.NewDBParameter("@os", os))) > 0) continue;
                DB.ExecuteNonQuery("INSERT INTO tblOssubLicenses (OSLicenseidID, OS) VALUES (@id, @os)", DB.NewDBParameter("@id", licence), DB.NewDBParameter("@os", os));
                var sub = DB.ExecuteScalar("SELECT MAX(OSLicensesubid) FROM tblOssubLicenses WHERE OSLicenseidID = @id", DB.NewDBParameter("@id", licence));
                ret.AddedRows.Add(id == -1 ? new object[] { HttpUtility.HtmlEncode(os), licence } : new object[] { HttpUtility.HtmlEncode(os), sub });
            }
        }

        /// <summary>The add-order dialog's post: a whole number of licences above 0, a price of 0 or more and an order date; with to=os an order
        /// of Windows licence <paramref name="id"/>, with to=sql one of SQL Server group <paramref name="id"/> (type=server: server licences,
        /// else the units of its model).</summary>
        private static void AddOrder(HttpRequest request, int id, JsReturnObject ret)
        {
            if (!int.TryParse(request.Form["Nrlicenses"], out var count) || count <= 0) { ret.Error = true; ret.Emsg = Tr.Do("The number of licenses must be a whole number above 0"); return; }
            if (!TryPrice(request.Form["Priceperlicense"], out var price)) { ret.Error = true; ret.Emsg = Tr.Do("The license price is not a valid amount"); return; }
            if (!TryDate(request.Form["Orderdate"], out var date)) { ret.Error = true; ret.Emsg = Tr.Do("The order date is not a valid date"); return; }
            if (request["to"] == "sql")
            {
                if (!SqlLicenceExists(id)) { ret.Error = true; ret.Emsg = Tr.Do("The license does not exist"); return; }
                var server = request["type"] == "server";
                DB.ExecuteNonQuery("INSERT INTO tblSqlLicensesOrders (LicenseID, ServerOrder, Orderdate, Nrlicenses, Priceperlicense, Ordernumber, Comments) " +
                    "VALUES (@id, @server, @date, @count, @price, @number, @comments)", DB.NewDBParameter("@id", id), DB.NewDBParameter("@server", server),
                    DB.NewDBParameter("@date", date), DB.NewDBParameter("@count", count), DB.NewDBParameter("@price", price),
                    DB.NewDBParameter("@number", request.Form["Ordernumber"] ?? ""), DB.NewDBParameter("@comments", request.Form["Comments"] ?? ""));
                ret.AddedRows.Add(new object[] { server ? 1 : 0, date.ToString(User.Current().DateFormat), count, price.ToString("0.00", CultureInfo.CurrentCulture),
                    HttpUtility.HtmlEncode(request.Form["Ordernumber"] ?? ""), HttpUtility.HtmlEncode(request.Form["Comments"] ?? ""),
                    DB.ExecuteScalar("SELECT MAX(Licenseorderid) FROM tblSqlLicensesOrders WHERE LicenseID = @id", DB.NewDBParameter("@id", id)) });
                return;
            }
            var os = request["to"] == "os";   // a Windows licence's order (the OS orders tab)
            DB.ExecuteNonQuery("INSERT INTO " + (os ? "tblOssubLicensesOrders (OSLicenseidID" : "tblLicensesSubOrders (LicenseidID") + ", Orderdate, Nrlicenses, Priceperlicense, Ordernumber, Comments, Licensekey) " +
                "VALUES (@id, @date, @count, @price, @number, @comments, @key)", DB.NewDBParameter("@id", id), DB.NewDBParameter("@date", date),
                DB.NewDBParameter("@count", count), DB.NewDBParameter("@price", price), DB.NewDBParameter("@number", request.Form["Ordernumber"] ?? ""),
                DB.NewDBParameter("@comments", request.Form["Comments"] ?? ""), DB.NewDBParameter("@key", request.Form["Licensekey"] ?? ""));
            var order = DB.ExecuteScalar(os ? "SELECT MAX(OSLicensesuborderid) FROM tblOssubLicensesOrders WHERE OSLicenseidID = @id"
                : "SELECT MAX(LicensesuborderID) FROM tblLicensesSubOrders WHERE LicenseidID = @id", DB.NewDBParameter("@id", id));
            ret.AddedRows.Add(new object[] { date.ToString(User.Current().DateFormat), count, price.ToString("0.00", CultureInfo.CurrentCulture),
                HttpUtility.HtmlEncode(request.Form["Ordernumber"] ?? ""), HttpUtility.HtmlEncode(request.Form["Comments"] ?? ""), HttpUtility.HtmlEncode(request.Form["Licensekey"] ?? ""), order });
        }

        /// <summary>The upload dialog's post: a file (field "fileupload") kept with the licence (to=sql: the SQL Server group, to=os: the
        /// Windows licence) under its document name ("docname", else the file's name) and comment ("doccomment").</summary>
        private static void AddDocument(HttpRequest request, int id, JsReturnObject ret)
        {
            var file = request.Files["fileupload"];
            if (file == null || file.ContentLength == 0) { ret.Error = true; ret.Emsg = Tr.Do("Choose a file to upload"); return; }
            var fileName = System.IO.Path.GetFileName(file.FileName);
            var name = string.IsNullOrWhiteSpace(request.Form["docname"]) ? fileName : request.Form["docname"].Trim();
            var content = new byte[file.ContentLength];
            file.InputStream.Read(content, 0, content.Length);
            var sql = request["to"] == "sql";
            var (table, licence) = sql ? ("tblSqlLicensesDocs", "LicenseID") : request["to"] == "os" ? ("tblOsLicensesDocs", "OSLicenseidID") : ("tblLicensesSubDocs", "LicenseidID");
            if (sql && !SqlLicenceExists(id)) { ret.Error = true; ret.Emsg = Tr.Do("The license does not exist"); return; }
            DB.ExecuteNonQuery("INSERT INTO " + table + " (" + licence + ", Docname, Comments, FileName, Content) VALUES (@id, @name, @comments, @file, @content)",
                DB.NewDBParameter("@id", id), DB.NewDBParameter("@name", name), DB.NewDBParameter("@comments", request.Form["doccomment"] ?? ""),
                DB.NewDBParameter("@file", fileName), DB.NewDBParameter("@content", content));
            var doc = DB.ExecuteScalar("SELECT MAX(Doclink) FROM " + table + " WHERE " + licence + " = @id", DB.NewDBParameter("@id", id));
            ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(name), doc, HttpUtility.HtmlEncode(request.Form["doccomment"] ?? "") });
        }

        private static bool SqlLicenceExists(int id) =>
            Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblSqlLicenses WHERE LicenseID = @id", DB.NewDBParameter("@id", id))) > 0;

        /// <summary>A scanned SQL Server instance's name: its release and edition (tblSqlServers' DisplayVersion and SkuName, trimmed).</summary>
        private const string SqlServerName = "TRIM(CONCAT(IFNULL(s.DisplayVersion, ''), ' ', IFNULL(s.SkuName, '')))";

        /// <summary>The add-group dialog's post (field "selected": the group's name) and the group list's name edited in place (field
        /// "value", the group LicenseID): a name no other group has.</summary>
        private static void SaveSqlLicenceName(HttpRequest request, JsReturnObject ret)
        {
            var add = request["action"] == "addsqllicense";
            var name = ((add ? request.Form["selected"] : request.Form["value"]) ?? "").Trim();
            var licence = add ? 0 : Number(request.Form["LicenseID"]);
            if (name.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Enter a name for the server group"); return; }
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblSqlLicenses WHERE Name = @name AND LicenseID <> @id",
                    DB.NewDBParameter("@name", name), DB.NewDBParameter("@id", licence))) > 0)
            { ret.Error = true; ret.Emsg = Tr.Do("A server group with this name already exists"); return; }
            if (add)
            {
                DB.ExecuteNonQuery("INSERT INTO tblSqlLicenses (Name) VALUES (@name)", DB.NewDBParameter("@name", name));
                ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(name), DB.ExecuteScalar("SELECT MAX(LicenseID) FROM tblSqlLicenses WHERE Name = @name", DB.NewDBParameter("@name", name)) });
                return;
            }
            DB.ExecuteNonQuery("UPDATE tblSqlLicenses SET Name = @name WHERE LicenseID = @id", DB.NewDBParameter("@name", name), DB.NewDBParameter("@id", licence));
            ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(name) });
        }

        /// <summary>The group details form's save: a licence model of tsysSqlLicenseTypes, prices of 0 or more, a whole number of
        /// processors/cores/CALs, and for a subscription (model 5) its expiration date. The form leaves out the fields its model greys
        /// out; those keep their stored values, shared CALs only hold for model 4.</summary>
        private static void SaveSqlInfo(HttpRequest request, int id, JsReturnObject ret)
        {
            var type = Number(request.Form["LicenseTypeSQL"]);
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysSqlLicenseTypes WHERE LicenseType = @type", DB.NewDBParameter("@type", type))) == 0)
            { ret.Error = true; ret.Emsg = Tr.Do("Choose a license type"); return; }
            decimal serverPrice = 0, termPrice = 0;
            if ((request.Form["PriceperlicenseSQL"] != null && !TryPrice(request.Form["PriceperlicenseSQL"], out serverPrice))
                || (request.Form["PricePerTerm"] != null && !TryPrice(request.Form["PricePerTerm"], out termPrice)))
            { ret.Error = true; ret.Emsg = Tr.Do("The license price is not a valid amount"); return; }
            var terms = 0;
            if (request.Form["NrOfTerms"] != null && (!int.TryParse(request.Form["NrOfTerms"].Trim(), out terms) || terms < 0))
            { ret.Error = true; ret.Emsg = Tr.Do("The number must be a whole number of 0 or more"); return; }
            DateTime expiration = default;
            if (type == 5 && !TryDate(request.Form["LicenseExpirationSQL"], out expiration)) { ret.Error = true; ret.Emsg = Tr.Do("The expiration date is not a valid date"); return; }
            DB.ExecuteNonQuery("UPDATE tblSqlLicenses SET LicenseType = @type, LicenseTypeComments = @typeComments, SharedCAL = @shared, " +
                "PricePerServer = IFNULL(@serverPrice, PricePerServer), PricePerTerm = IFNULL(@termPrice, PricePerTerm), NrOfTerms = IFNULL(@terms, NrOfTerms), " +
                "LicenseExpiration = IFNULL(@expiration, LicenseExpiration), LicenseContact = @contact, LicenseOwner = @owner, Comments = @comments WHERE LicenseID = @id",
                DB.NewDBParameter("@type", type), DB.NewDBParameter("@typeComments", request.Form["LicenseTypeComments"] ?? ""),
                DB.NewDBParameter("@shared", type == 4 && request.Form["SharedCALs"] != null && request.Form["SharedCALs"] != "false"),
                DB.NewDBParameter("@serverPrice", request.Form["PriceperlicenseSQL"] != null ? (object)serverPrice : DBNull.Value),
                DB.NewDBParameter("@termPrice", request.Form["PricePerTerm"] != null ? (object)termPrice : DBNull.Value),
                DB.NewDBParameter("@terms", request.Form["NrOfTerms"] != null ? (object)terms : DBNull.Value),
                DB.NewDBParameter("@expiration", type == 5 ? (object)expiration : DBNull.Value),
                DB.NewDBParameter("@contact", request.Form["LicenseContact"] ?? ""), DB.NewDBParameter("@owner", request.Form["LicenseOwner"] ?? ""),
                DB.NewDBParameter("@comments", request.Form["Comments"] ?? ""), DB.NewDBParameter("@id", id));
        }

        /// <summary>The add-server dialog's post: the chosen scanned instances (field "selected", a JSON list of tblSqlServers ids) join
        /// group <paramref name="id"/> by their name and their asset's name, each pair once.</summary>
        private static void AddSqlServers(HttpRequest request, int id, JsReturnObject ret)
        {
            List<int> selected;
            try { selected = JsonConvert.DeserializeObject<List<int>>(request.Form["selected"] ?? "") ?? new List<int>(); }
            catch (JsonException) { selected = new List<int>(); }
            if (selected.Count == 0) { ret.Error = true; ret.Emsg = Tr.Do("Select the servers to add"); return; }
            if (!SqlLicenceExists(id)) { ret.Error = true; ret.Emsg = Tr.Do("The license does not exist"); return; }
            foreach (var server in selected.Distinct())
            {
                var found = DB.ExecuteDataset("SELECT " + SqlServerName + " AS Name, a.AssetName FROM tblSqlServers s JOIN tblAssets a ON a.AssetID = s.AssetID WHERE s.SqlServerID = @server",
                    DB.NewDBParameter("@server", server));
                if (found.Rows.Count == 0) continue;
                var name = (string)found.Rows[0]["Name"];
                var asset = (string)found.Rows[0]["AssetName"];
                if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblSqlLicensesServers WHERE LicenseID = @id AND Name = @name AND AssetName = @asset",
                        DB.NewDBParameter("@id", id), DB.NewDBParameter("@name", name), DB.NewDBParameter("@asset", asset))) > 0) continue;
                DB.ExecuteNonQuery("INSERT INTO tblSqlLicensesServers (LicenseID, Name, AssetName) VALUES (@id, @name, @asset)",
                    DB.NewDBParameter("@id", id), DB.NewDBParameter("@name", name), DB.NewDBParameter("@asset", asset));
                ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(name),
                    DB.ExecuteScalar("SELECT MAX(SubServerID) FROM tblSqlLicensesServers WHERE LicenseID = @id", DB.NewDBParameter("@id", id)), HttpUtility.HtmlEncode(asset) });
            }
        }

        /// <summary>The add-server dialog's list (DataTables server side): the scanned SQL Server instances by name, edition and asset,
        /// filtered on the columns' search boxes (sSearch_1 name, _2 edition, _3 asset); a row's checkbox carries its id.</summary>
        private static void SqlServerList(HttpContext context, HttpRequest request)
        {
            var all = DB.ExecuteDataset("SELECT s.SqlServerID, " + SqlServerName + " AS Name, IFNULL(s.SkuName, '') AS Edition, a.AssetName " +
                "FROM tblSqlServers s JOIN tblAssets a ON a.AssetID = s.AssetID ORDER BY Name, a.AssetName").Rows.Cast<DataRow>().ToList();
            var rows = all.Where(r => new[] { "Name", "Edition", "AssetName" }.Select((column, i) => (column, search: request["sSearch_" + (i + 1)]))
                .All(f => string.IsNullOrEmpty(f.search) || ((string)r[f.column]).IndexOf(f.search, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
            int.TryParse(request["iDisplayStart"], out var start);
            if (!int.TryParse(request["iDisplayLength"], out var length) || length <= 0) length = rows.Count;
            context.Response.Clear();
            context.Response.ContentType = "application/json";
            context.Response.Write(JsonConvert.SerializeObject(new
            {
                sEcho = Number(request["sEcho"]),
                iTotalRecords = all.Count,
                iTotalDisplayRecords = rows.Count,
                aaData = rows.Skip(start).Take(length).Select(r => new object[] { "<input type=\"checkbox\" class=\"chksqlserv\" data-rowid=\"" + r["SqlServerID"] + "\">",
                    HttpUtility.HtmlEncode(r["Name"]), HttpUtility.HtmlEncode(r["Edition"]), HttpUtility.HtmlEncode(r["AssetName"]), "" }).ToArray(),
            }));
            context.Response.End();
        }

        /// <summary>The add-software dialog's list (DataTables server side): the installed software by name, publisher and version with
        /// the number of assets, filtered on the columns' search boxes (sSearch_1 name, _2 publisher, _3 version).</summary>
        private static void SoftwareList(HttpContext context, HttpRequest request)
        {
            var all = DB.ExecuteDataset("SELECT u.softwareName, IFNULL(u.SoftwarePublisher, '') AS SoftwarePublisher, IFNULL(s.softwareVersion, '') AS softwareVersion, " +
                "COUNT(DISTINCT s.AssetID) AS Total FROM tblSoftwareUni u JOIN tblSoftware s ON s.softID = u.SoftID " +
                "GROUP BY u.softwareName, u.SoftwarePublisher, s.softwareVersion ORDER BY u.softwareName, s.softwareVersion").Rows.Cast<DataRow>().ToList();
            var rows = all.Where(r => new[] { "softwareName", "SoftwarePublisher", "softwareVersion" }.Select((column, i) => (column, search: request["sSearch_" + (i + 1)]))
                .All(f => string.IsNullOrEmpty(f.search) || ((string)r[f.column]).IndexOf(f.search, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
            int.TryParse(request["iDisplayStart"], out var start);
            if (!int.TryParse(request["iDisplayLength"], out var length) || length <= 0) length = rows.Count;
            context.Response.Clear();
            context.Response.ContentType = "application/json";
            context.Response.Write(JsonConvert.SerializeObject(new
            {
                sEcho = Number(request["sEcho"]),
                iTotalRecords = all.Count,
                iTotalDisplayRecords = rows.Count,
                aaData = rows.Skip(start).Take(length).Select(r => new object[] { "<input type=\"checkbox\" class=\"chksoft\">", HttpUtility.HtmlEncode(r["softwareName"]),
                    HttpUtility.HtmlEncode(r["SoftwarePublisher"]), HttpUtility.HtmlEncode(r["softwareVersion"]), Convert.ToInt32(r["Total"]), "" }).ToArray(),
            }));
            context.Response.End();
        }
    }
}
