// The custom scanning items' add forms (Scanning/CustomScanning/CustomScanningActions.aspx?action=frmaddTsysfiles|frmaddTsysregistry):
// the markup renders each form; its post saves the file (tsysFiles) or registry key (tsysRegistry) the scanning service scans for.
using System;
using System.Web;
using LS.WS.Exclude;

namespace LS.CF
{
    public static class CustomScanningActions
    {
        private static readonly string[] RootKeys = { "HKEY_LOCAL_MACHINE", "HKEY_CURRENT_USER", "HKEY_USERS", "HKEY_CURRENT_CONFIG", "HKEY_CLASSES_ROOT" };

        public static void Load(object sender, EventArgs e)
        {
            var request = HttpContext.Current.Request;
            if (request.HttpMethod != "POST") return;
            var form = request.Form;
            var ret = new JsReturnObject();
            if (form["txtfilename"] != null)
            {
                var file = form["txtfilename"].Trim();
                if (file.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Filename is required"); }
                else
                {
                    var enabled = form["fEnabled"] != null;
                    DB.ExecuteNonQuery("INSERT INTO tsysFiles (Filename, Enabled) VALUES (@file, @enabled)", DB.NewDBParameter("@file", file), DB.NewDBParameter("@enabled", enabled));
                    Controllers.UpdateController.Update(Enums.UpdateItem.TsysFiles);
                    ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(file), enabled });
                }
            }
            else if (form["txtRegpath"] != null)
            {
                string rootKey = form["Rrootkey"] ?? "", path = form["txtRegpath"].Trim(), value = (form["txtRegvalue"] ?? "").Trim();
                if (Array.IndexOf(RootKeys, rootKey) < 0) { ret.Error = true; ret.Emsg = Tr.Do("Unknown registry root key"); }
                else if (path.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Regpath is required"); }
                else
                {
                    var enabled = form["REnabled"] != null;
                    DB.ExecuteNonQuery("INSERT INTO tsysRegistry (Rootkey, Regpath, Regvalue, Enabled) VALUES (@root, @path, @value, @enabled)",
                        DB.NewDBParameter("@root", rootKey), DB.NewDBParameter("@path", path), DB.NewDBParameter("@value", value), DB.NewDBParameter("@enabled", enabled));
                    Controllers.UpdateController.Update(Enums.UpdateItem.TsysRegistry);
                    ret.AddedRows.Add(new object[] { rootKey, HttpUtility.HtmlEncode(path), HttpUtility.HtmlEncode(value), enabled });
                }
            }
            else return;
            var response = HttpContext.Current.Response;
            response.Clear();
            response.Write(ret.GetJson());
            response.End();
        }
    }
}
