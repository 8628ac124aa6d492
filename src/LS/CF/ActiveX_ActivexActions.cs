using System;
using System.Web;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>The allowed Active-X controls' actions (Software/Authorization/ActivexActions.aspx) on tblSafeguids:
    /// the add form's post (guid, remark) and the config table's delete link (deltblSafeguid).</summary>
    public static class ActiveX_ActivexActions
    {
        public static void Load(object sender, EventArgs e)
        {
            var request = HttpContext.Current.Request;
            var ret = new JsReturnObject();
            if (request["action"] == "deltblSafeguid")
                DB.ExecuteNonQuery("DELETE FROM tblSafeguids WHERE guid = @guid", DB.NewDBParameter("@guid", request.Form["row_id"] ?? request.Form["guid"]));
            else if (request.HttpMethod == "POST" && request.Form["guid"] != null)
            {
                string guid = request.Form["guid"].Trim(), remark = (request.Form["remark"] ?? "").Trim();
                if (guid.Length == 0) { ret.Error = true; ret.Emsg = Tr.Do("Active-X GUID is required"); }
                else if (Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblSafeguids WHERE guid = @guid", DB.NewDBParameter("@guid", guid))) > 0)
                { ret.Error = true; ret.Emsg = Tr.Do("This Active-X GUID is already allowed"); }
                else
                {
                    DB.ExecuteNonQuery("INSERT INTO tblSafeguids (guid, Remark) VALUES (@guid, @remark)", DB.NewDBParameter("@guid", guid), DB.NewDBParameter("@remark", remark));
                    ret.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(guid), HttpUtility.HtmlEncode(remark) });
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
