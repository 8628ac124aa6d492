// The rich text editor's image upload (cleditor/CleditorActions.aspx?action=imgupload): a posted picture (the file
// field named by ?in) is kept under the site's helpdesk/editorimages folder and the answer is its address, which the
// editor puts in the text. Other requests only show the upload form.
using System;
using System.IO;
using System.Linq;
using System.Web;

namespace LS.CF
{
    public static class CleditorActions
    {
        private static readonly string[] Pictures = { ".png", ".gif", ".bmp", ".ico", ".jpeg", ".jpg" };

        public static void Load()
        {
            var context = HttpContext.Current;
            var request = context.Request;
            if (request.HttpMethod != "POST" || request["action"] != "imgupload") return;
            User.Current().CheckUserWebsiteAccess();
            var file = request.Files[request["in"] ?? ""];
            var extension = Path.GetExtension(file?.FileName ?? "").ToLowerInvariant();
            context.Response.ContentType = "text/plain";
            if (file == null || file.ContentLength == 0 || !Pictures.Contains(extension))
            {
                context.Response.StatusCode = 400;
                context.Response.Write(Tr.Do("Only pictures can be uploaded"));
            }
            else
            {
                var name = Guid.NewGuid().ToString("N") + extension;
                var folder = context.Server.MapPath("~/helpdesk/editorimages");
                Directory.CreateDirectory(folder);
                file.SaveAs(Path.Combine(folder, name));
                context.Response.Write(General.PathPrefix() + "helpdesk/editorimages/" + name);
            }
            context.Response.End();
        }
    }
}
