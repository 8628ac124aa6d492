// QRCodes.aspx: the QR codes of the assets chosen in the asset actions' QR code dialogs (AssetActions.aspx?action=qrcodes /
// qrcodesingle keep the assets and the host name in the session; the dialog's reply sends the browser here with the options).
// Each code holds the asset's page, <hostname>asset.aspx?AssetID=<id>. QRCodes: a PDF of label sheets (document "AxD": A labels
// across, D down; papertype 1 A4, 2 Letter; orientation 1 landscape, 2 portrait; the title chosen by type, 1 asset ID, 2 asset
// name, 3 serial number; textalign 1 the text beside the code, else under it; titleposition 1 the title above the code or text;
// url 1 the address shown; color the code's colour, hex). QRCodesSingle: a JPG per asset ("size" 3-24: (size - 2) × 37 + 75
// pixels; showname 1 the asset name under the code; named by type), several in a zip.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Web;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace LS
{
    public static class QrCodesManager
    {
        /// <summary>Session key of the dialog's choice: the asset ids and the host name (set by AssetActions' qrcodes posts).</summary>
        public const string SessionKey = "QrCodesManager.Assets";

        private static readonly object FontLock = new object();

        public static void QRCodes()
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var assets = Assets(context);
            if (assets == null) return;
            var sheet = (request["document"] ?? "").Split('x');
            if (sheet.Length != 2 || !int.TryParse(sheet[0], out var across) || !int.TryParse(sheet[1], out var down) || across < 1 || down < 1)
            {
                context.Response.StatusCode = 400;
                context.Response.Write("Unknown document type");
                return;
            }
            lock (FontLock)
                if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
            var color = ParseColor(request["color"]);
            var brush = new XSolidBrush(XColor.FromArgb(color.R, color.G, color.B));
            var font = new XFont("Arial", 8);
            var document = new PdfDocument();
            PdfPage page = null;
            XGraphics graphics = null;
            var rows = assets.Rows.Cast<DataRow>().ToList();
            for (int i = 0; i < rows.Count; i++)
            {
                if (i % (across * down) == 0)
                {
                    graphics?.Dispose();
                    page = document.AddPage();
                    page.Width = XUnit.FromPoint(request["papertype"] == "2" ? 612 : 595);
                    page.Height = XUnit.FromPoint(request["papertype"] == "2" ? 792 : 842);
                    page.Orientation = request["orientation"] == "1" ? PdfSharp.PageOrientation.Landscape : PdfSharp.PageOrientation.Portrait;
                    graphics = XGraphics.FromPdfPage(page);
                }
                double width = page.Width.Point / across, height = page.Height.Point / down;
                var cell = i % (across * down);
                double left = cell % across * width + 6, top = cell / across * height + 6;
                width -= 12; height -= 12;
                var lines = new List<string> { Title(rows[i], request["type"]) };
                if (request["url"] == "1") lines.Add(Address(context, rows[i]));
                if (request["titleposition"] != "1") lines.Reverse();
                var beside = request["textalign"] == "1";
                var textHeight = beside ? 0 : lines.Count * 10;
                var size = Math.Min(beside ? width / 2 : width, height - textHeight);
                var codeTop = request["titleposition"] == "1" && !beside ? top + textHeight : top;
                var matrix = Matrix(Address(context, rows[i]));
                var module = size / matrix.Width;
                for (int y = 0; y < matrix.Height; y++)
                    for (int x = 0; x < matrix.Width; x++)
                        if (matrix[x, y]) graphics.DrawRectangle(brush, left + x * module, codeTop + y * module, module, module);
                for (int l = 0; l < lines.Count; l++)
                {
                    var textLeft = beside ? left + size + 4 : left;
                    var textTop = beside ? top + size / 2 - lines.Count * 5 + l * 10 : (codeTop == top ? top + size : top) + l * 10;
                    graphics.DrawString(lines[l], font, XBrushes.Black, new XRect(textLeft, textTop, beside ? width - size - 4 : width, 10), XStringFormats.TopLeft);
                }
            }
            graphics?.Dispose();
            var pdf = new MemoryStream();
            document.Save(pdf, false);
            context.Response.ContentType = "application/pdf";
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"QRCodes.pdf\"");
            context.Response.BinaryWrite(pdf.ToArray());
        }

        public static void QRCodesSingle()
        {
            var context = HttpContext.Current;
            var request = context.Request;
            var assets = Assets(context);
            if (assets == null) return;
            var pixels = ((int.TryParse(request["size"], out var size) ? Math.Max(3, Math.Min(24, size)) : 3) - 2) * 37 + 75;
            var color = ParseColor(request["color"]);
            var files = new List<KeyValuePair<string, byte[]>>();
            foreach (DataRow asset in assets.Rows)
            {
                var nameHeight = request["showname"] == "1" ? 20 : 0;
                using (var bitmap = new Bitmap(pixels, pixels + nameHeight))
                using (var graphics = Graphics.FromImage(bitmap))
                using (var brush = new SolidBrush(color))
                {
                    graphics.Clear(System.Drawing.Color.White);
                    var matrix = Matrix(Address(context, asset));
                    var module = (float)pixels / matrix.Width;
                    for (int y = 0; y < matrix.Height; y++)
                        for (int x = 0; x < matrix.Width; x++)
                            if (matrix[x, y]) graphics.FillRectangle(brush, x * module, y * module, module, module);
                    if (nameHeight > 0)
                        using (var font = new Font(FontFamily.GenericSansSerif, 10))
                            graphics.DrawString(asset["AssetName"].ToString(), font, Brushes.Black, new RectangleF(0, pixels, pixels, nameHeight),
                                new StringFormat { Alignment = StringAlignment.Center });
                    var jpg = new MemoryStream();
                    bitmap.Save(jpg, ImageFormat.Jpeg);
                    var name = string.Concat(Title(asset, request["type"]).Split(Path.GetInvalidFileNameChars()));
                    files.Add(new KeyValuePair<string, byte[]>((name == "" ? asset["AssetID"].ToString() : name) + ".jpg", jpg.ToArray()));
                }
            }
            if (files.Count == 1)
            {
                context.Response.ContentType = "image/jpeg";
                context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + files[0].Key.Replace("\"", "") + "\"");
                context.Response.BinaryWrite(files[0].Value);
                return;
            }
            var zip = new MemoryStream();
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
                foreach (var file in files)
                {
                    var name = file.Key;
                    for (int n = 2; !names.Add(name); n++) name = Path.GetFileNameWithoutExtension(file.Key) + " (" + n + ").jpg";
                    using (var entry = archive.CreateEntry(name).Open()) entry.Write(file.Value, 0, file.Value.Length);
                }
            context.Response.ContentType = "application/zip";
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"QRCodes.zip\"");
            context.Response.BinaryWrite(zip.ToArray());
        }

        /// <summary>The chosen assets (id, name, serial number) in the dialog's order; null (and a 400) when the session holds none.</summary>
        private static DataTable Assets(HttpContext context)
        {
            var chosen = context.Session[SessionKey] as Tuple<List<int>, string>;
            if (chosen == null || chosen.Item1.Count == 0)
            {
                context.Response.StatusCode = 400;
                context.Response.Write("No assets selected");
                return null;
            }
            var assets = DB.ExecuteDataset("SELECT tblAssets.AssetID, tblAssets.AssetName, IFNULL(tblAssetCustom.Serialnumber, '') AS Serialnumber FROM tblAssets " +
                "LEFT JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE FIND_IN_SET(tblAssets.AssetID, @ids) ORDER BY FIND_IN_SET(tblAssets.AssetID, @ids)",
                DB.NewDBParameter("@ids", string.Join(",", chosen.Item1)));
            assets.ExtendedProperties["hostname"] = chosen.Item2.EndsWith("/") ? chosen.Item2 : chosen.Item2 + "/";
            return assets;
        }

        private static string Address(HttpContext context, DataRow asset) =>
            asset.Table.ExtendedProperties["hostname"] + "asset.aspx?AssetID=" + asset["AssetID"];

        private static string Title(DataRow asset, string type) =>
            (type == "2" ? asset["AssetName"] : type == "3" ? asset["Serialnumber"] : asset["AssetID"]).ToString();

        private static BitMatrix Matrix(string content) =>
            new QRCodeWriter().encode(content, BarcodeFormat.QR_CODE, 0, 0, new Dictionary<EncodeHintType, object> { { EncodeHintType.MARGIN, 1 } });

        private static System.Drawing.Color ParseColor(string hex) =>
            int.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out var rgb) ? System.Drawing.Color.FromArgb(rgb >> 16 & 255, rgb >> 8 & 255, rgb & 255) : System.Drawing.Color.Black;
    }
}
