// Site-wide helpers of the console.
using System;
using System.Reflection;
using System.Web;

namespace LS
{
    public static partial class General
    {
        /// <summary>Schema version this console is written for: the version the scanning service upgrades the
        /// database to (128 UpgradeManager).</summary>
        public const int LibraryVersion = 1500;

        /// <summary>The requesting browser's name (e.g. "Chrome"), for pages that adjust their layout to it.</summary>
        public static string GetIEBrowserMode() => HttpContext.Current?.Request.Browser?.Browser ?? "";

        /// <summary>The site's virtual root, ending in "/".</summary>
        public static string PathPrefix()
        {
            var root = HttpRuntime.AppDomainAppVirtualPath ?? "/";
            return root.EndsWith("/") ? root : root + "/";
        }

        /// <summary>The short version (as cache-busting query string).</summary>
        public static string GetWebversion() => GetWebversion(false);

        /// <summary>The console's version, used in pages and as cache-busting query string.</summary>
        public static string GetWebversion(bool full)
        {
            var version = typeof(General).Assembly.GetName().Version;
            return full ? version.ToString() : version.ToString(3);
        }

        /// <summary>Height in pixels of the top bar (logo, search, user menu and the navigation bar below).</summary>
        public static int GetMenuHeight() => 95;

        /// <summary>Width in pixels of the left navigation column of the master pages.</summary>
        public static int GetNavigationLeftWidth() => 220;

        /// <summary>The site path of an image of images/ (the AWS sections' section icons).</summary>
        public static string GetImagePath(string image) => PathPrefix() + "images/" + image;

        /// <summary>The image (of images/) of a mobile device's operating system by its asset type, as the Intune summary picks it.</summary>
        public static string GetMobileOsImage(int assetType)
        {
            switch ((Enums.AssetType)assetType)
            {
                case Enums.AssetType.AndroidDevice: return "android16.png";
                case Enums.AssetType.Ipad: case Enums.AssetType.Iphone: case Enums.AssetType.IosDevice: return "applemac16.png";
                case Enums.AssetType.WindowsPhone: return "windows16.png";
                default: return "cellphone16.png";
            }
        }

        public static bool SchemaVersionUpToDate(out int schemaVersion)
        {
            schemaVersion = Convert.ToInt32(DB.ExecuteScalar("SELECT Schemaversion FROM tsysconfig"));
            var upToDate = schemaVersion >= LibraryVersion;
            Controllers.CacheController.SetCacheItem(Enums.CacheItem.SchemaUpToDate, upToDate ? schemaVersion.ToString() : null);
            return upToDate;
        }

        /// <summary>A scanning server has registered itself in the database.</summary>
        public static bool ScanServerAvailable()
        {
            try { return Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysASServers")) > 0; }
            catch (Exception ex) { ErrorLogging.LogToFile(ex, "ScanServerAvailable"); return false; }
        }

        /// <summary>A scanning server is registered and none is busy updating the database.</summary>
        public static bool ServiceReady() =>
            ScanServerAvailable() && string.IsNullOrEmpty(Convert.ToString(DB.ExecuteScalar("SELECT TOP 1 ServerCurrentlyUpdating FROM tsysconfig")));

        public static void SetIISExpressVersion(bool isIISExpress) => HttpContext.Current.Application["IISExpress"] = isIISExpress;

        public static void RedirectToLogin()
        {
            var context = HttpContext.Current;
            context.Response.Redirect(PathPrefix() + "login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(context.Request.RawUrl));
        }

        /// <summary>Internet Explorer before version 11 cannot show the console: it is sent to BrowserNotSupported.aspx.</summary>
        public static void UnsupportedBrowserRedirect()
        {
            var agent = HttpContext.Current.Request.UserAgent ?? "";
            if (agent.IndexOf("MSIE ", StringComparison.Ordinal) >= 0)
                HttpContext.Current.Response.Redirect(PathPrefix() + "BrowserNotSupported.aspx");
        }

        /// <summary>Hidden form field with the session's anti-forgery token.</summary>
        public static string GetCsrfHtml()
        {
            var session = HttpContext.Current.Session;
            if (!(session["CsrfToken"] is string token))
            {
                token = Guid.NewGuid().ToString("N");
                session["CsrfToken"] = token;
            }
            return "<input type=\"hidden\" name=\"csrftoken\" id=\"csrftoken\" value=\"" + token + "\" />";
        }
    
        /// <summary>An operating system name without the marks and filler words scanning leaves in it (®, ™, "(R)", "(TM)").</summary>
        public static string RemoveJunk(string text)
        {
            if (string.IsNullOrEmpty(text)) return "";
            foreach (var junk in new[] { "\u00AE", "\u2122", "(R)", "(r)", "(TM)", "(tm)" }) text = text.Replace(junk, "");
            return System.Text.RegularExpressions.Regex.Replace(text, @"\s{2,}", " ").Trim();
        }

        /// <summary>A size in bytes (<paramref name="inKilobytes"/>: in KB) as B, KB, MB, GB or TB with up to two decimals.</summary>
        public static string ConvertSizeToHumanReadableFormat(string size, bool inKilobytes)
        {
            if (!double.TryParse(size, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var value)) return size;
            if (inKilobytes) value *= 1024;
            var units = new[] { "B", "KB", "MB", "GB", "TB" };
            int unit = 0;
            while (value >= 1024 && unit < units.Length - 1) { value /= 1024; unit++; }
            return Math.Round(value, 2).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + units[unit];
        }

        /// <summary>An interface speed in bits per second (SNMP ifSpeed) as bps, Kbps, Mbps or Gbps; empty when it is not a number.</summary>
        public static string GetSpeed(object bitsPerSecond)
        {
            if (!double.TryParse(Convert.ToString(bitsPerSecond, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var speed)) return "";
            var units = new[] { "bps", "Kbps", "Mbps", "Gbps", "Tbps" };
            int unit = 0;
            while (speed >= 1000 && unit < units.Length - 1) { speed /= 1000; unit++; }
            return Math.Round(speed, 1).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + units[unit];
        }

        /// <summary>Video memory in bytes as MB.</summary>
        public static string FormatMemoryVideo(string bytes) =>
            decimal.TryParse(bytes, out var b) && b > 0 ? Math.Round(b / 1048576m) + " MB" : "";

        /// <summary>The first address of a comma-separated address list.</summary>
        public static string FirstIPAddress(string addresses) => (addresses ?? "").Split(',')[0].Trim();

        /// <summary>A (HTML-encoded) message with its line breaks as &lt;br /&gt;.</summary>
        public static string FixMessage(string message) => (message ?? "").Replace("\r\n", "<br />").Replace("\n", "<br />");

        /// <summary>A vendor's warranty/support link with the asset's values put in for {serial}, {model} and {sku}.</summary>
        public static string fixlink(string link, string serial, string model, string sku) =>
            (link ?? "").Replace("{serial}", HttpUtility.UrlEncode(serial ?? "")).Replace("{model}", HttpUtility.UrlEncode(model ?? "")).Replace("{sku}", HttpUtility.UrlEncode(sku ?? ""));

        /// <summary>Dell's express service code: the service tag (base 36) written in base 10.</summary>
        public static string GetDellExpressCode(string serviceTag)
        {
            if (string.IsNullOrWhiteSpace(serviceTag)) return "";
            System.Numerics.BigInteger code = 0;
            foreach (var c in serviceTag.Trim().ToUpperInvariant())
            {
                int digit = char.IsDigit(c) ? c - '0' : c >= 'A' && c <= 'Z' ? c - 'A' + 10 : -1;
                if (digit < 0) return "";
                code = code * 36 + digit;
            }
            return code.ToString();
        }

        /// <summary>The image of a quick-search hit: the asset type image for assets (type 1), a user picture otherwise.</summary>
        public static string MakeSearchImageOk(string thumbnail, int type) =>
            PathPrefix() + "images/" + (type == 1 && !string.IsNullOrEmpty(thumbnail) ? thumbnail : "user.png");

        /// <summary>A quick-search hit's text (HTML-encoded) with the searched text in bold.</summary>
        public static string MakeLineok(string line, string query)
        {
            var encoded = HttpUtility.HtmlEncode(line ?? "");
            if (string.IsNullOrEmpty(query)) return encoded;
            var q = HttpUtility.HtmlEncode(query.Trim('%', ' '));
            return q.Length == 0 ? encoded : System.Text.RegularExpressions.Regex.Replace(encoded, System.Text.RegularExpressions.Regex.Escape(q), m => "<b>" + m.Value + "</b>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        /// <summary>The lines of a CSV file (comma or semicolon separated, double quotes around fields); an empty
        /// list when the file has <paramref name="maxLines"/> lines or more.</summary>
        public static System.Collections.Generic.List<string[]> ParseCSV(System.IO.Stream stream, int maxLines)
        {
            var lines = new System.Collections.Generic.List<string[]>();
            using (var reader = new System.IO.StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0) continue;
                    if (lines.Count + 1 >= maxLines) return new System.Collections.Generic.List<string[]>();
                    var separator = line.Contains(";") && !line.Contains(",") ? ';' : ',';
                    var fields = new System.Collections.Generic.List<string>();
                    var field = new System.Text.StringBuilder();
                    bool quoted = false;
                    for (int i = 0; i < line.Length; i++)
                    {
                        var c = line[i];
                        if (c == '"') { if (quoted && i + 1 < line.Length && line[i + 1] == '"') { field.Append('"'); i++; } else quoted = !quoted; }
                        else if (c == separator && !quoted) { fields.Add(field.ToString()); field.Clear(); }
                        else field.Append(c);
                    }
                    fields.Add(field.ToString());
                    lines.Add(fields.ToArray());
                }
            }
            return lines;
        }

        /// <summary>The icon (file in images/) of an attached file, by its extension; picture.png for images.</summary>
        public static string GetIcon(string fileName)
        {
            switch (System.IO.Path.GetExtension(fileName ?? "").ToLowerInvariant())
            {
                case ".png": case ".jpg": case ".jpeg": case ".gif": case ".bmp": case ".tif": case ".tiff": return "picture.png";
                case ".pdf": return "document-pdf.png";
                case ".doc": case ".docx": case ".rtf": case ".odt": return "document-word.png";
                case ".xls": case ".xlsx": case ".csv": case ".ods": return "document-excel.png";
                case ".zip": case ".rar": case ".7z": case ".gz": return "document-zipper.png";
                case ".txt": case ".log": return "document-text.png";
                default: return "document.png";
            }
        }

        /// <summary>Sends a request without a signed-in user to the login page.</summary>
        public static void CheckWebsiteAccess() => User.Current().CheckUserWebsiteAccess();

        /// <summary>A text fit for a menu entry: null becomes "", line breaks and surrounding blanks go.</summary>
        public static string MakeTextok(string text) => (text ?? "").Replace("\r", " ").Replace("\n", " ").Trim();
        /// <summary>Whether <paramref name="det"/> names a report (tsysreports.Reportquery).</summary>
        public static bool IsReport(string det) => WS.ReportRunner.Title(det) != null && det != WS.ReportRunner.All;
        /// <summary>Whether <paramref name="det"/> names an asset group (tblAssetGroups) rather than a report.</summary>
        public static bool IsGroup(string det) =>
            !string.IsNullOrEmpty(det) && System.Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tblAssetGroups WHERE AssetGroup = @det", DB.NewDBParameter("@det", det))) > 0;
        /// <summary>The name an asset is shown by, from its AssetUnique key (DOMAIN\\NAME or NAME): the part after the domain.</summary>
        public static string GetAssetID(string assetUnique) => (assetUnique ?? "").Substring((assetUnique ?? "").LastIndexOf('\\') + 1);

        /// <summary>The lowest version among the registered scanning servers ("" when none is registered).</summary>
        public static string GetLowestServiceVersion()
        {
            var versions = new System.Collections.Generic.List<string>();
            foreach (System.Data.DataRow r in DB.ExecuteDataset("SELECT Version FROM tsysASServers").Rows) versions.Add(Convert.ToString(r["Version"]));
            versions.Sort((a, b) => (Version.TryParse(a, out var va) ? va : new Version(0, 0)).CompareTo(Version.TryParse(b, out var vb) ? vb : new Version(0, 0)));
            return versions.Count > 0 ? versions[0] : "";
        }

        /// <summary>The auto-update settings are offered once an auto-update service is installed (tsysAutoUpdateService).</summary>
        public static bool ShowAutoUpdate() => Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysAutoUpdateService")) > 0;

        /// <summary>The integrations page of the linked cloud site; "#" when the installation is not linked.</summary>
        public static string GetIntegrationUrl(string cloudSiteName) =>
            string.IsNullOrEmpty(cloudSiteName) ? "#" : Models.Cloud.CloudInfoType.Integrations.GetCloudUrl(cloudSiteName);

        /// <summary>The user (domain, name) is the built-in admin.</summary>
        public static bool IsBuiltInAdmin(string domain, string name) => domain == User.BuiltInAdminDomain && name == User.BuiltInAdminName;
}
}
