// The asset page (asset.aspx): the data of its summary blocks and the HTML of its summary rows.
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using LS.Models.Assets;

namespace LS.WS
{
    public static class AssetPageActions
    {
        /// <summary>Fills the asset page's extra blocks for the asset row: whether the Windows dashboard is shown, the
        /// VMware host that runs the asset, the memory label and the hardware the scanning service stored for it
        /// (UPS state, sound devices, motherboard, graphics cards, optical drives).</summary>
        public static void Load(object sender, EventArgs e, ref bool assetDashboard, ref DataTable dsWhichVmwareHost, DataTable dsAsset, ref DataTable dsUps,
            ref string memoryName, ref DataTable dsSound, ref DataTable dsMotherboard, ref DataTable dsGraphics, ref DataTable dsOptical)
        {
            var asset = dsAsset.Rows[0];
            assetDashboard = Convert.ToInt32(asset["Assettype"]) == (int)Enums.AssetType.Windows && asset["Lastseen"] != DBNull.Value
                             && Convert.ToBoolean(DB.ExecuteScalar("SELECT assetdashboard FROM TsysConfig")); // the report dashboard configuration's compliance switch
            dsWhichVmwareHost = asset["EsxiHostAssetId"] == DBNull.Value
                ? new DataTable()
                : DB.ExecuteDataset("SELECT AssetID, AssetName FROM tblAssets WHERE AssetID = @hostId", DB.NewDBParameter("@hostId", asset["EsxiHostAssetId"]));
            memoryName = "RAM";
            dsUps = DB.ExecuteDataset("SELECT BatteryStatus, EstimatedChargeRemaining, EstimatedMinutesRemaining, BatteryVoltage, BatteryTemperature, SecondsOnBattery, BatteryCurrent, LastChanged FROM tblUps WHERE AssetID = @assetId", DB.NewDBParameter("@assetId", asset["AssetID"]));
            dsSound = DB.ExecuteDataset("SELECT Caption FROM tblSoundDevice WHERE AssetID = @assetId ORDER BY Caption", DB.NewDBParameter("@assetId", asset["AssetID"]));
            dsMotherboard = DB.ExecuteDataset("SELECT Manufacturer, Product FROM tblBaseboard WHERE AssetID = @assetId", DB.NewDBParameter("@assetId", asset["AssetID"]));
            dsGraphics = DB.ExecuteDataset("SELECT Caption, CAST(MAX(AdapterRAM) AS DECIMAL(20,0)) AS MaxRam FROM tblVideoController WHERE AssetID = @assetId GROUP BY Caption ORDER BY Caption", DB.NewDBParameter("@assetId", asset["AssetID"]));
            dsOptical = DB.ExecuteDataset("SELECT Drive, Caption FROM tblCDROMdrive WHERE AssetID = @assetId ORDER BY Drive", DB.NewDBParameter("@assetId", asset["AssetID"]));
        }

        /// <summary>The location page (location.aspx?AssetID=): the location the asset lies on (its LocationAssetId) as
        /// <paramref name="parentAssetId"/> and that location's row (AssetID, AssetName) as <paramref name="assetdata"/>;
        /// the map offset stays as the page set it.</summary>
        public static void LoadLocation(object sender, EventArgs e, ref DataTable assetdata, ref string relationoffset, ref int parentAssetId)
        {
            int.TryParse(HttpContext.Current.Request["AssetID"], out var assetId);
            parentAssetId = Utils.FixDbNull<int>(DB.ExecuteScalar("SELECT LocationAssetId FROM tblAssets WHERE AssetID = @assetId", DB.NewDBParameter("@assetId", assetId)));
            assetdata = DB.ExecuteDataset("SELECT AssetID, AssetName FROM tblAssets WHERE AssetID = @locationId", DB.NewDBParameter("@locationId", parentAssetId));
        }

        private static readonly string[] TonerColors = { "unknown", "black", "green", "cyan", "yellow", "magenta", "blue", "orange", "red", "grey" };

        /// <summary>The image name (images/toner&lt;colour&gt;.png) of a toner's level bar, by the colour number the scanning
        /// service gives it (1 black … 9 grey, 0 or another value unknown).</summary>
        public static string GetTonerImg(object tonerColorNr)
        {
            int.TryParse(Convert.ToString(tonerColorNr), out var nr);
            return "toner" + TonerColors[nr >= 0 && nr < TonerColors.Length ? nr : 0];
        }

        public static string MakeSummaryHeaderRow(string title) => MakeSummaryHeaderRow(title, false, 2);

        public static string MakeSummaryHeaderRow(string title, bool toggle, int colspan) => MakeSummaryHeaderRow(title, toggle, colspan, "", "", "", "");

        /// <summary>The heading of a summary block, with its icon; rel names the block's rows (Asset/AssetScanTime.aspx's show/hide), id the row.</summary>
        public static string MakeSummaryHeaderRow(string title, bool toggle, int colspan, string icon, string rel, string cssClass, string id)
        {
            var sb = new StringBuilder("<tr class=\"assetsummaryheader").Append(string.IsNullOrEmpty(cssClass) ? "" : " " + HttpUtility.HtmlAttributeEncode(cssClass)).Append('"');
            if (!string.IsNullOrEmpty(id)) sb.Append(" id=\"").Append(HttpUtility.HtmlAttributeEncode(id)).Append('"');
            if (!string.IsNullOrEmpty(rel)) sb.Append(" rel=\"").Append(HttpUtility.HtmlAttributeEncode(rel)).Append('"');
            sb.Append("><td colspan=\"").Append(colspan).Append("\"><h3>");
            if (toggle) sb.Append("<a href=\"#\" class=\"toggleAllBtn\" data-expanded=\"0\"><img src=\"").Append(General.PathPrefix()).Append("images/expand.gif\" alt=\"\" /></a>");
            if (!string.IsNullOrEmpty(icon)) sb.Append(new CustomControls.LsIconControl(icon)).Append("&nbsp;");
            return sb.Append(HttpUtility.HtmlEncode(title)).Append("</h3></td></tr>").ToString();
        }

        /// <summary>The column headings under a block's heading (Asset/AssetScanTime.aspx).</summary>
        public static string MakeSummaryColumnsRow(string[] columns, string rel, string cssClass)
        {
            var sb = new StringBuilder("<tr class=\"assetsummarycolumns").Append(string.IsNullOrEmpty(cssClass) ? "" : " " + HttpUtility.HtmlAttributeEncode(cssClass))
                .Append("\" rel=\"").Append(HttpUtility.HtmlAttributeEncode(rel ?? "")).Append("\">");
            foreach (var column in columns) sb.Append("<td class=\"summaryGroupColumn\"><strong>").Append(HttpUtility.HtmlEncode(column)).Append("</strong></td>");
            return sb.Append("</tr>").ToString();
        }

        public static string MakeSummaryHeaderRow(AssetSummaryHeaderRow row) => MakeSummaryHeaderRow(row.Title, false, 2, "", "", "", row.Id);

        /// <summary>A summary row: icon and title, then the value (HTML-encoded unless DoNotEncodeData), as a link
        /// when Url is set. A row without a value is left out.</summary>
        public static string MakeSummaryRow(AssetSummaryRow row)
        {
            if (row.ColumnData != null) return MakeSummaryColumnsDataRow(row);
            var values = row.RowData != null ? row.RowData.Where(v => !string.IsNullOrWhiteSpace(v)).ToArray() : new[] { row.Data };
            if (values.All(string.IsNullOrWhiteSpace)) return "";
            var sb = new StringBuilder("<tr class=\"assetsummaryrow").Append(string.IsNullOrEmpty(row.Class) ? "" : " " + HttpUtility.HtmlAttributeEncode(row.Class)).Append('"');
            if (!string.IsNullOrEmpty(row.Id)) sb.Append(" id=\"").Append(HttpUtility.HtmlAttributeEncode(row.Id)).Append('"');
            sb.Append("><td class=\"assetsummarytitle\">");
            if (!string.IsNullOrEmpty(row.Icon))
                sb.Append(new CustomControls.LsIconControl(row.Icon) { CssClass = row.IconClass }).Append("&nbsp;");
            sb.Append(HttpUtility.HtmlEncode(row.Title)).Append(":</td><td class=\"assetsummarydata\">");
            var html = string.Join("<br />", values.Select(v => row.DoNotEncodeData ? v : HttpUtility.HtmlEncode(v)));
            if (!string.IsNullOrEmpty(row.Url))
                sb.Append("<a href=\"").Append(row.Url).Append('"')   // as the page built it (its query values URL-encoded, some with &amp;)
                  .Append(row.BlankLink ? " target=\"_blank\"" : "")
                  .Append(string.IsNullOrEmpty(row.Rel) ? "" : " rel=\"" + HttpUtility.HtmlAttributeEncode(row.Rel) + "\"")
                  .Append('>').Append(html).Append("</a>");
            else sb.Append(html);
            if (!string.IsNullOrEmpty(row.Info)) sb.Append(" <span class=\"assetsummaryinfo\" title=\"").Append(HttpUtility.HtmlAttributeEncode(row.Info)).Append("\">&#9432;</span>");
            if (!string.IsNullOrEmpty(row.Warning)) sb.Append(" <span class=\"assetsummarywarning rred\">").Append(HttpUtility.HtmlEncode(row.Warning)).Append("</span>");
            return sb.Append("</td></tr>").ToString();
        }

        // a row of ColumnData: the title, the first value in a div (with the row's info, warning and extras), then the other values
        private static string MakeSummaryColumnsDataRow(AssetSummaryRow row)
        {
            var sb = new StringBuilder("<tr class=\"").Append(row.BackgroundColor ? "ne " : "").Append("assetsummaryrow")
                .Append(string.IsNullOrEmpty(row.Class) ? "" : " " + HttpUtility.HtmlAttributeEncode(row.Class)).Append('"');
            if (!string.IsNullOrEmpty(row.Rel)) sb.Append(" rel=\"").Append(HttpUtility.HtmlAttributeEncode(row.Rel)).Append('"');
            sb.Append("><td width=\"150\" align=\"right\" valign=\"top\"><strong>").Append(HttpUtility.HtmlEncode(row.Title)).Append(":</strong>&nbsp;</td>");
            for (int i = 0; i < row.ColumnData.Length; i++)
            {
                sb.Append(i == 0 ? "<td align=\"left\" class=\"stippel\"><div>" : "<td>").Append(HttpUtility.HtmlEncode(row.ColumnData[i]));
                if (i == 0)
                {
                    sb.Append("</div>");
                    if (!string.IsNullOrEmpty(row.Info)) sb.Append(" <span class=\"assetsummaryinfo\" title=\"").Append(HttpUtility.HtmlAttributeEncode(row.Info)).Append("\">&#9432;</span>");
                    if (!string.IsNullOrEmpty(row.Warning)) sb.Append(" <span class=\"assetsummarywarning rred\">").Append(HttpUtility.HtmlEncode(row.Warning)).Append("</span>");
                    foreach (var extra in (row.Extras ?? new System.Collections.Generic.Dictionary<string, string>()).Where(x => !string.IsNullOrEmpty(x.Value)))
                        sb.Append("<div class=\"assetsummaryextra\">").Append(HttpUtility.HtmlEncode(extra.Key)).Append(": ").Append(HttpUtility.HtmlEncode(extra.Value)).Append("</div>");
                }
                sb.Append("</td>");
            }
            return sb.Append("</tr>").ToString();
        }
    }
}
