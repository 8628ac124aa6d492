using System.IO;
using System.Web;

namespace LS.CF
{
    /// <summary>configuration/GetIcons.aspx?name=: sends the helpdesk icon helpdesk/icons/&lt;name&gt;.png (the folder the ticket
    /// pages load icons from) as a PNG; an icon that is not there answers 404.</summary>
    public static class GetIcons
    {
        public static void Load()
        {
            var context = HttpContext.Current;
            var file = Path.Combine(context.Server.MapPath("~/helpdesk/icons/"), Path.GetFileName(context.Request.QueryString["name"] ?? "") + ".png");
            if (!File.Exists(file)) throw new HttpException(404, "The icon does not exist.");
            context.Response.Clear();
            context.Response.ContentType = "image/png";
            context.Response.WriteFile(file);
            context.Response.End();
        }
    }
}
