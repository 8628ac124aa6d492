using System;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>The translations screen's actions (configuration/Translations/TranslationsActions.aspx): a POST of
    /// action=enable or action=disable with id= (a tsysLanguages id) lets users pick that language or not; the default language
    /// stays enabled. Answers a JsReturnObject.</summary>
    public static class TranslationActions
    {
        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var action = (request["action"] ?? "").ToLowerInvariant();
            if (request.HttpMethod != "POST" || (action != "enable" && action != "disable")) return;
            var ret = new JsReturnObject();
            if (!int.TryParse(request["id"], out var id) || !TranslationController.GetAllLanguages().ContainsKey(id))
            { ret.Error = true; ret.Emsg = Tr.Do("Unknown language"); }
            else if (action == "disable" && id == TranslationController.GetDefaultLanguage().Id)
            { ret.Error = true; ret.Emsg = Tr.Do("The default language can't be disabled"); }
            else
            {
                DB.ExecuteNonQuery("UPDATE tsysLanguages SET Enabled = @enabled WHERE LanguageId = @id",
                    DB.NewDBParameter("@enabled", action == "enable"), DB.NewDBParameter("@id", id));
                CacheController.SetCacheItem(CacheItem.Languages, null);
            }
            context.Response.Clear();
            context.Response.ContentType = "application/json";
            context.Response.Write(ret.GetJson());
            context.Response.End();
        }
    }
}
