// Actions of the dashboard widgets (Widgets/widgetactions.aspx): "getcolumns" answers the numeric columns of an
// inventory table for the number widget's settings ({Error, Emsg, Columns}); "readRSSFeed" the RSS widget's feed (WidgetActions.Rss.cs).
using System;
using System.Linq;
using System.Web;
using LS.WS.Exclude;

namespace LS.Widgets
{
    public static partial class WidgetActions
    {
        public static void Load()
        {
            var context = HttpContext.Current;
            if (context.Request["action"] == "readRSSFeed") { ReadRssFeed(context); return; }
            if (context.Request["action"] != "getcolumns") return;
            var reply = new JsReturnObject();
            var table = Number.Tables().FirstOrDefault(t => string.Equals(t, context.Request["table"], StringComparison.OrdinalIgnoreCase));
            if (table == null)
            {
                reply.Error = true;
                reply.Emsg = Tr.Do("Unknown table");
            }
            else
                reply.Columns = Number.NumericColumns(table);
            context.Response.ContentType = "text/plain";
            context.Response.Write(reply.GetJson());
        }
    }
}
