// configuration/Cache/CacheActions.aspx?action=refreshcache: drops the cached copy of the list the website cache page
// shows (posted "type": the selected tab's id), so the next read fills it from the database again.
using System.Web;
using LS.Enums;

namespace LS.CF
{
    public static class CacheActions
    {
        public static void Load()
        {
            var context = HttpContext.Current;
            if (context.Request["action"] != "refreshcache") return;
            switch (context.Request.Form["type"])
            {
                case "KBCategories": HttpRuntime.Cache.Remove("LS.CacheItem." + CacheItem.KBCategories); break;
                case "CustomFields": HttpRuntime.Cache.Remove("LS.CacheItem." + CacheItem.HDCustomFields); break;
                case "Shortcuts": HttpRuntime.Cache.Remove("LS.HDShortcuts"); break;
                case "CredentialMappings": case "Agents": case "Clients": case "Events": case "EventTypes": case "HDReports": case "KBArticles": case "News":
                case "Priorities": case "Sources": case "States": case "Teams": case "TicketTypes": case "EmailTemplates": case "AutoClosingRules":
                    break;   // read from the database at each request: nothing is kept
                default:
                    context.Response.StatusCode = 400;
                    context.Response.Write("Unknown cache: " + HttpUtility.HtmlEncode(context.Request.Form["type"]));
                    break;
            }
        }
    }
}
