using System;
using System.Web;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>The posts of the scanned item interval table (Scanning/Itemwaittime/ItemwaitTimeActions.aspx), as the console's
    /// config tables send them for the table actWaittime (the row's CFGCode with each): the edited interval (action actWaittime,
    /// value: whole days, 0 or more), the scan mode (SELECTactWaittime, Mode: a <see cref="Enums.ScanItemMode"/>) and change
    /// tracking (CHKactWaittime, Trackchanges 1/0). Each change is stamped in tsysupdate so the scanning service reloads the items.</summary>
    public static class ItemwaitTimeActions
    {
        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            var form = context.Request.Form;
            if (context.Request.HttpMethod != "POST") return;
            var ret = new JsReturnObject();
            string answer = null;
            int.TryParse(form["CFGCode"], out var code);
            switch (form["action"])
            {
                case "actWaittime":
                    if (!int.TryParse((form["value"] ?? "").Trim(), out var days) || days < 0)
                    { ret.Error = true; ret.Emsg = Tr.Do("Enter a whole number of days, 0 or more."); break; }
                    if (Change("Waitdays = @value", code, days, ret)) answer = days.ToString();
                    break;
                case "SELECTactWaittime":
                    if (!int.TryParse(form["Mode"], out var mode) || !Enum.IsDefined(typeof(Enums.ScanItemMode), mode))
                    { ret.Error = true; ret.Emsg = Tr.Do("Unknown scan mode."); break; }
                    Change("Mode = @value", code, mode, ret);
                    break;
                case "CHKactWaittime":
                    Change("Trackchanges = @value", code, form["Trackchanges"] == "1", ret);
                    break;
                default:
                    return;
            }
            context.Response.Clear();
            context.Response.Write(answer ?? ret.GetJson());
            context.Response.End();
        }

        private static bool Change(string set, int code, object value, JsReturnObject ret)
        {
            if (DB.ExecuteNonQuery("UPDATE TsysWaittime SET " + set + " WHERE CFGCode = @code",
                    DB.NewDBParameter("@value", value), DB.NewDBParameter("@code", code)) == 0)
            { ret.Error = true; ret.Emsg = Tr.Do("The scan item was not found."); return false; }
            Controllers.UpdateController.Update(Enums.UpdateItem.TsysWaitTime);
            return true;
        }
    }
}
