// What global.asax (ASP.global_asax) hands on: application start once the database is ready, per-request
// culture, the session list, cookie hardening, error logging.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using LS.Controllers;
using LS.Enums;

namespace LS
{
    public static class Global
    {
        /// <summary>Fills the application values the pages read (version, banner, HTTPS settings, helpdesk settings) and the licence.</summary>
        /// <summary>The helpdesk settings the pages read from the application (hdsetup); read again when a setting changes (WR-8).</summary>
        public static void LoadHelpdeskSetup(HttpApplicationState application) =>
            application["hdsetup"] = DB.ExecuteDataset("SELECT disablehelpdesk, kbenabled, kbagentonly, showpriority, allowselectotheruser, kbsort, kbattachmentstop, maxkbarticles, showkbembeddedimages, selectunrelated, autoassign, assigntocreator, assigntoeditor, assigntype FROM htblsettings");

        public static void Application_Start(object sender, EventArgs e)
        {
            var application = HttpContext.Current.Application;
            var config = DB.ExecuteDataset("SELECT banner, showbanner, ForceHttps FROM tsysconfig").Rows[0];
            application["webversion"] = General.GetWebversion(true);
            application["banner"] = Convert.ToBoolean(config["showbanner"]) ? Convert.ToString(config["banner"]) : "";
            application["LanguageUpdate"] = "false";
            application["forceHttps"] = Convert.ToBoolean(config["ForceHttps"]);
            application["httpsPort"] = HttpsPort();
            LoadHelpdeskSetup(application);
            application["runningSessions"] = new Dictionary<string, Models.WebUser>();
            application["lock_runningSessions"] = new object();
            application["AdGroupsLookupIssue"] = "";
            application["personalfooter"] = Convert.ToBoolean(DB.ExecuteScalar("SELECT personalfooter FROM htblsettings"));
            LoadHelpdeskLook(application);
            CacheController.SetCacheItem(CacheItem.License, License.Load());
            CacheController.SetCacheItem(CacheItem.Reports, DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysreports ORDER BY Reporttitle")); // the all reports widget's list
            Controllers.Helpdesk.KBCategoryController.GetCachedKbCategories(); // pages lock this cache item before they read it
            application["ApplicatonStarted"] = true;
        }

        /// <summary>The helpdesk look (htbllook) the helpdesk pages and the look configuration draw with.</summary>
        public static void LoadHelpdeskLook(HttpApplicationState application) =>
            application["hdlook"] = DB.ExecuteDataset("SELECT customheader, colorbg, singlebg, colorgradient1, colorgradient2, colortext, selectedtabcolor, selectedtabtext, tabcolor, tabtext, font, name, showname, nameshadow FROM htbllook");

        // The https port of the site in IIS Express's configuration (..\IISexpress\iisexpress.config beside the site
        // folder); "" when the site has no https binding.
        private static string HttpsPort()
        {
            var config = System.IO.Path.Combine(HttpRuntime.AppDomainAppPath, "..", "IISexpress", "iisexpress.config");
            if (!System.IO.File.Exists(config)) return "";
            var doc = new System.Xml.XmlDocument();
            doc.Load(config);
            var binding = doc.SelectSingleNode("//system.applicationHost/sites/site[@name='Miletra']/bindings/binding[@protocol='https']") as System.Xml.XmlElement;
            var parts = binding?.GetAttribute("bindingInformation").Split(':');
            return parts != null && parts.Length > 1 ? parts[1] : "";
        }

        public static void Application_BeginRequest(object sender, EventArgs e) =>
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

        /// <summary>The session's user is read per request through User.Current(); nothing else is kept per request.</summary>
        public static void Application_AcquireRequestState(object sender, EventArgs e) { }

        public static void Session_Start(object sender, EventArgs e) => HttpContext.Current.Session["loginerror"] = "";

        /// <summary>Puts a signed-in session on the list the web users page shows (Application["runningSessions"]).</summary>
        public static void AddRunningSession(HttpContext context, User user)
        {
            if (!(context.Application["lock_runningSessions"] is object lockObject)) return;
            lock (lockObject)
                ((Dictionary<string, Models.WebUser>)context.Application["runningSessions"])[context.Session.SessionID] = Models.WebUser.From(user);
        }

        /// <summary>Takes the ended session off the application's session list.</summary>
        public static void Session_End(object sender, EventArgs e, HttpSessionState session, HttpApplicationState application)
        {
            if (session != null && application?["lock_runningSessions"] is object runningLock)
                lock (runningLock) ((Dictionary<string, Models.WebUser>)application["runningSessions"]).Remove(session.SessionID);
            var lockObject = CacheController.GetFromCache(CacheItem.AppLockObject);
            if (lockObject == null || session == null) return;
            lock (lockObject)
            {
                if (CacheController.GetFromCache(CacheItem.SessionList) is Dictionary<string, int> list && list.ContainsKey(session.SessionID))
                {
                    if (--list[session.SessionID] <= 0) list.Remove(session.SessionID);
                }
            }
        }

        public static void Application_Error(object sender, EventArgs e)
        {
            var ex = HttpContext.Current?.Server.GetLastError();
            if (ex != null) ErrorLogging.LogException(ex);
        }

        /// <summary>Cookies are not readable from script, and over HTTPS not sent over plain HTTP.</summary>
        public static void HardenApplicationCookies(HttpCookieCollection cookies, bool isSecureConnection)
        {
            for (int i = 0; i < cookies.Count; i++)
            {
                cookies[i].HttpOnly = true;
                if (isSecureConnection) cookies[i].Secure = true;
            }
        }

        /// <summary>Records which database server the console runs on.</summary>
        public static void SetDatabaseInfo()
        {
            var application = HttpContext.Current.Application;
            try
            {
                CacheController.SetCacheItem(CacheItem.SqlServerVersion, Convert.ToString(DB.ExecuteScalar("SELECT @@VERSION")));
                application["IsSqlServer"] = true;
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "SetDatabaseInfo: the database cannot be reached");
                application["IsSqlServer"] = false;
            }
        }
    }
}
