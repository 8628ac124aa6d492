// Site-wide helpers of the console.
using System;
using System.Reflection;
using System.Web;

namespace LS
{
    public static class General
    {
        /// <summary>Schema version this console is written for: the version the scanning service upgrades the
        /// database to (128 UpgradeManager).</summary>
        public const int LibraryVersion = 1500;

        /// <summary>The site's virtual root, ending in "/".</summary>
        public static string PathPrefix()
        {
            var root = HttpRuntime.AppDomainAppVirtualPath ?? "/";
            return root.EndsWith("/") ? root : root + "/";
        }

        /// <summary>The console's version, used in pages and as cache-busting query string.</summary>
        public static string GetWebversion(bool full)
        {
            var version = typeof(General).Assembly.GetName().Version;
            return full ? version.ToString() : version.ToString(3);
        }

        /// <summary>Height in pixels of the top bar (logo, search, user menu and the navigation bar below).</summary>
        public static int GetMenuHeight() => 95;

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
    }
}
