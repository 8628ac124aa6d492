// InfoBlock.aspx?static=id&display=0|1&element=&callback=: one help/info block (tsysInfoBlocks) unless the user
// closed it, or it was closed for everyone (tsysInfoBlocksClosed, written by GlobalActions closeinfoblock).
using System;
using System.Web;
using LS.Models.InfoBlocks;

namespace LS.WS
{
    public static class InfoBlockPage
    {
        public static void Load(ref InfoBlockModel infoBlockObject, ref string elementId, ref bool display, ref string callbackFunction)
        {
            var request = HttpContext.Current.Request;
            elementId = request["element"] ?? "";
            callbackFunction = request["callback"] ?? "";
            display = request["display"] != "0";
            infoBlockObject = null;
            if (!int.TryParse(request["static"] ?? request["id"], out var id)) return;
            var rows = DB.ExecuteDataset("SELECT InfoBlockId, Title, Description, Url, Link, Icon, Color, WebsiteClick, IsGlobal, ButtonId, ButtonText, ButtonIcon FROM tsysInfoBlocks " +
                                         "WHERE InfoBlockId = @id AND NOT EXISTS (SELECT 1 FROM tsysInfoBlocksClosed c WHERE c.InfoBlockId = tsysInfoBlocks.InfoBlockId AND (c.UserId IS NULL OR c.UserId = @userId))",
                DB.NewDBParameter("@id", id), DB.NewDBParameter("@userId", User.Current().UserId)).Rows;
            if (rows.Count == 0) return;
            var r = rows[0];
            infoBlockObject = new InfoBlockModel
            {
                InfoBlockId = id,
                Title = r["Title"] as string ?? "",
                Description = r["Description"] as string ?? "",
                Url = r["Url"] as string ?? "",
                Link = r["Link"] as string ?? "",
                Icon = r["Icon"] as string ?? "none",
                Color = r["Color"] as string ?? "none",
                WebsiteClick = Convert.ToBoolean(r["WebsiteClick"]),
                IsGlobal = Convert.ToBoolean(r["IsGlobal"]),
                IsStatic = request["static"] != null,
                ButtonId = r["ButtonId"] as string ?? "",
                ButtonText = r["ButtonText"] as string ?? "",
                ButtonIcon = r["ButtonIcon"] as string ?? "",
            };
        }
    }
}
