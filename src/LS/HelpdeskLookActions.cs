// The actions of the helpdesk look configuration (configuration/HelpdeskLook/HelpdeskLookActions.aspx): a setting of
// htbllook changed (editlook, id = column, color = value), the portal logo uploaded (hdlogo, form post) or removed
// (deletelogo). Each change refreshes the application's "hdlook" table the helpdesk pages draw with.
using System;
using System.IO;
using System.Linq;
using System.Web;
using LS.Enums;

namespace LS
{
    public static class HelpdeskLookActions
    {
        private static readonly string[] BoolColumns = { "customheader", "singlebg", "showname", "nameshadow" };
        private static readonly string[] TextColumns = { "colorbg", "colorgradient1", "colorgradient2", "colortext", "selectedtabcolor", "selectedtabtext", "tabcolor", "tabtext", "font", "name" };
        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg", ".gif", ".bmp" };

        public static void Load()
        {
            var context = HttpContext.Current;
            var request = context.Request;
            switch (request["action"])
            {
                case "editlook":
                    var column = (request["id"] ?? "").ToLowerInvariant();
                    var value = request["color"] ?? "";
                    if (BoolColumns.Contains(column))
                        DB.ExecuteNonQuery("UPDATE htbllook SET " + column + " = @value", DB.NewDBParameter("@value", value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase)));
                    else if (TextColumns.Contains(column))
                        DB.ExecuteNonQuery("UPDATE htbllook SET " + column + " = @value", DB.NewDBParameter("@value", value));
                    else
                    {
                        WS.JsonReply.Write(context, true, "Unknown setting: " + column);
                        return;
                    }
                    Refresh(context);
                    WS.JsonReply.Write(context, false, "");
                    break;
                case "deletelogo":
                    foreach (var f in new DirectoryInfo(FolderMethods.GetPath(LSFolder.uploadsLogos)).GetFiles()) f.Delete();
                    WS.JsonReply.Write(context, false, "");
                    break;
                case "hdlogo":
                    if (request.HttpMethod != "POST" || request.Files.Count == 0) return; // the page shows the upload form
                    var file = request.Files[0];
                    var ext = Path.GetExtension(file.FileName ?? "").ToLowerInvariant();
                    if (file.ContentLength == 0 || !ImageExtensions.Contains(ext))
                    {
                        context.Response.Redirect(General.PathPrefix() + "configuration/HelpdeskLook/HelpdeskLookActions.aspx?action=hdlogo&error=" + HttpUtility.UrlEncode("Please select an image file (png, jpg, gif or bmp)."), false);
                        return;
                    }
                    var folder = FolderMethods.GetPath(LSFolder.uploadsLogos);
                    foreach (var f in new DirectoryInfo(folder).GetFiles()) f.Delete();
                    file.SaveAs(Path.Combine(folder, "logo" + ext));
                    context.Response.Write("<script type=\"text/javascript\">window.parent.$('#frfileupload').dialog('close');window.parent.$('#headerexample').load('HeaderExample.aspx');</script>");
                    context.Response.End();
                    break;
            }
        }

        private static void Refresh(HttpContext context) => Global.LoadHelpdeskLook(context.Application);
    }
}
