using System;
using System.Web;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>The scanned product keys' actions (Software/ProductKeys/ProductKeysActions.aspx) on TsysSerials: the add form's post,
    /// the config table's delete link, its Enabled/Variations checkboxes and type list, and "Enable / Disable All".</summary>
    public static class ProductKeysActions
    {
        public static void Load(object sender, EventArgs e)
        {
            var request = HttpContext.Current.Request;
            var ret = new JsReturnObject();
            var product = DB.NewDBParameter("@product", request.Form["row_id"] ?? request.Form["Product"]);
            switch (request["action"])
            {
                case "toggleAll":
                    DB.ExecuteNonQuery("UPDATE TsysSerials SET Enabled = @enabled", DB.NewDBParameter("@enabled", bool.Parse(request.Form["enable"])));
                    break;
                case "delTsysSerials":
                    DB.ExecuteNonQuery("DELETE FROM TsysSerials WHERE Product = @product", product);
                    break;
                case "CHKeditTsysSerials":
                    var column = request.Form["Enabled"] != null ? "Enabled" : "Variations";
                    DB.ExecuteNonQuery("UPDATE TsysSerials SET " + column + " = @value WHERE Product = @product", DB.NewDBParameter("@value", request.Form[column] == "1"), product);
                    break;
                case "SELECTeditTsysSerials":
                    DB.ExecuteNonQuery("UPDATE TsysSerials SET SerialID = @serialId WHERE Product = @product", DB.NewDBParameter("@serialId", int.Parse(request.Form["SerialID"])), product);
                    break;
                case "actproductkeyadd" when request.HttpMethod == "POST":
                    Add(request, ret);
                    break;
                default:
                    return;
            }
            if (!ret.Error) Controllers.UpdateController.Update(Enums.UpdateItem.ScanningData);   // the running service reloads the product keys it reads
            var response = HttpContext.Current.Response;
            response.Clear();
            response.Write(ret.GetJson());
            response.End();
        }

        private static void Add(HttpRequest request, JsReturnObject ret)
        {
            string name = (request.Form["Product"] ?? "").Trim(), regkey = (request.Form["Regkey"] ?? "").Trim(), value = (request.Form["value"] ?? "").Trim();
            int serialId = int.Parse(request.Form["Type"] ?? "1");
            bool variations = request.Form["Variations"] == "on", enabled = request.Form["Enabled"] == "on";
            if (name.Length == 0 || regkey.Length == 0 || value.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Product, Regkey and Value are required"); return; }
            if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM TsysSerials WHERE Product = @product", DB.NewDBParameter("@product", name))) > 0)
            { ret.Error = true; ret.Emsg = Tr.Do("This product already exists"); return; }
            DB.ExecuteNonQuery("INSERT INTO TsysSerials (Product, Regkey, Value, SerialID, Enabled, Variations) VALUES (@product, @regkey, @value, @serialId, @enabled, @variations)",
                DB.NewDBParameter("@product", name), DB.NewDBParameter("@regkey", regkey), DB.NewDBParameter("@value", value),
                DB.NewDBParameter("@serialId", serialId), DB.NewDBParameter("@enabled", enabled), DB.NewDBParameter("@variations", variations));
            string Check(bool on, string title) => "<input title=\"" + title + "\" type=\"checkbox\"" + (title == "Enabled" ? " class=\"enable\"" : "") + (on ? " checked='checked'" : "") + " />";
            var select = "<select title=\"SerialID\" name=\"SerialID\">";
            foreach (var type in new[] { "1|Microsoft", "2|Adobe", "3|Plain Text" })
                select += "<option value=\"" + type.Split('|')[0] + "\"" + (type.StartsWith(serialId + "|") ? " selected='selected'" : "") + ">" + type.Split('|')[1] + "</option>";
            ret.AddedRows.Add(new object[] { Check(enabled, "Enabled"), HttpUtility.HtmlEncode(name), HttpUtility.HtmlEncode(regkey), HttpUtility.HtmlEncode(value), select + "</select>", Check(variations, "Variations") });
        }
    }
}
