// Thumbnail.aspx: an asset's picture (assetpictures/<AssetID>.jpg, or the one just uploaded in the edit form,
// assetpictures/<id>(temp).jpg with temp=1) scaled to fit size × size pixels (default 100), as JPEG. A signed-in user
// only; an asset without a picture (or a user= request, whose pictures the site does not keep) answers 404.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

namespace LS.WS
{
    public static class Thumbnailaspx
    {
        public static void Load(object sender, EventArgs e)
        {
            var context = HttpContext.Current;
            User.Current().CheckUserWebsiteAccess();
            var request = context.Request;
            var response = context.Response;
            if (!int.TryParse(request["assetid"], out var assetId) ||
                !File.Exists(Path.Combine(context.Server.MapPath("~/"), "assetpictures", assetId + (request["temp"] == "1" ? "(temp)" : "") + ".jpg")))
            {
                response.StatusCode = 404;
                response.End();
                return;
            }
            var file = Path.Combine(context.Server.MapPath("~/"), "assetpictures", assetId + (request["temp"] == "1" ? "(temp)" : "") + ".jpg");
            var size = int.TryParse(request["size"], out var s) && s > 0 && s <= 2000 ? s : 100;
            using (var picture = Image.FromFile(file))
            {
                var scale = Math.Min(1.0, Math.Min((double)size / picture.Width, (double)size / picture.Height));
                using (var thumb = new Bitmap(picture, Math.Max(1, (int)(picture.Width * scale)), Math.Max(1, (int)(picture.Height * scale))))
                using (var jpeg = new MemoryStream())
                {
                    thumb.Save(jpeg, ImageFormat.Jpeg);
                    response.Clear();
                    response.ContentType = "image/jpeg";
                    response.Cache.SetCacheability(HttpCacheability.NoCache);
                    response.BinaryWrite(jpeg.ToArray());
                }
            }
            response.End();
        }
    }
}
