// The reply the console's scripts read after a dialog or action post: {"Error":bool,"Emsg":text}
// (data = JSON.parse(data); if (data.Error) CustomAlert(data.Emsg ...)).
using System.Web;

namespace LS.WS
{
    public static class JsonReply
    {
        public static void Write(HttpContext context, bool error, string message)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Write("{\"Error\":" + (error ? "true" : "false") + ",\"Emsg\":\"" + HttpUtility.JavaScriptStringEncode(message ?? "") + "\"}");
        }
    }
}
