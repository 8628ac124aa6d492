using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.WS;
using Environment = System.Environment;

namespace ASP {
	using System;
	using System.Diagnostics;
	using System.Web;
	using System.Web.Caching;
	using System.Web.SessionState;
	using System.Web.Security;
	using System.Web.Profile;
	using System.Web.UI;

	public class global_asax : System.Web.HttpApplication {

		private static bool __initialized;

		private void Application_BeginRequest(object sender, System.EventArgs e) {
			// check if DB is updated
			var context = HttpContext.Current;
			int libVersion;
			// Runs the normal pipeline only when no update is flagged and the request is not for
			// the upgrade page itself.
			if (!context.Application["updateinprogress"]?.Equals(true) == true && !context.Request.RawUrl.ToLower().Contains("upgradeinprogress.aspx")) {
				// The HTTPS redirect applies only under IIS Express, detected by the config name
				// on the command line; the toggleHttps action is exempt so the setting can still
				// be switched back.
				if (context.Request["action"] != "toggleHttps" && context.Application != null && context.Application["forceHttps"] != null && context.Application["httpsPort"] != null && Strings.InStr(Environment.CommandLine.ToLowerInvariant(), "iisexpress.config") != -1) {
					if ((context.Application["forceHttps"] as bool? ?? false) && !context.Request.IsSecureConnection && (context.Application["httpsPort"] as string) != "")
					{
						// The redirect keeps the raw URL, so path and query string are carried
						// over to the configured HTTPS port.
						Response.Redirect($"https://{Request.ServerVariables["SERVER_NAME"]}:{context.Application["httpsPort"]}{context.Request.RawUrl}");
					}
					else
					{
						Global.Application_BeginRequest(sender, e);
					}
				}
				else
				{
					Global.Application_BeginRequest(sender, e);
				}
			} else if (!context.Request.RawUrl.ToLower().Contains("upgradeinprogress.aspx") && !context.Request.RawUrl.ToLower().Contains("compilecheck.aspx"))
			{
				bool dbUpdateCompleted = false;
				try
				{
					// An exception during the schema check counts as not up to date.
					dbUpdateCompleted = General.SchemaVersionUpToDate(out libVersion);
				}
				catch { }
				if (dbUpdateCompleted && General.ScanServerAvailable())
				{
					// Once both checks pass, the flag is cleared and the deferred application
					// startup runs on this request.
					context.Application["updateinprogress"] = false;
					Global.Application_Start(sender, e);
				}
				else if (!context.Request.RawUrl.ToLower().Contains("compilecheck.aspx"))
				{
				  context.Response.Redirect($"{General.PathPrefix()}UpgradeInProgress.aspx?action=schema");
				}
			}

			// Runs after the update handling, so any stored startup error surfaces on whatever
			// page is being requested.
			if (Application["error"] != null) {
				//if Application_Start() had an Exception then make it to throw on the current page
				throw (Exception) Application["error"];
			}
		}

		void Application_PreRequestHandlerExecute(Object sender, EventArgs e) {
			if (AqbStyleFilter.AppliesTo(Request.Path)) {
				Response.Filter = new AqbStyleFilter(Response.Filter);
			}
		}

		private void Application_PreSendRequestHeaders() {
			Response.Headers.Remove("Server");
			SecurityHeaders.ApplySecurityHeaders(Response, Request.IsSecureConnection);
			Global.HardenApplicationCookies(Response.Cookies, Request.IsSecureConnection);
		}

		private void Application_AcquireRequestState(object sender, System.EventArgs e) {
			// See if the URL contains possible XSS attack, and redirect if it does
			var context = HttpContext.Current;
			PossibleXssRedirect(context);
			Global.Application_AcquireRequestState(sender, e);
			// Covers sessions that began while the update was in progress: Session_Start skipped
			// the global handler then, so it runs here once the flag is false.
			if (context.Application["updateinprogress"] != null && context.Application["sessionInitiated"] != null && (context.Application["updateinprogress"] as bool? == false) && (context.Application["sessionInitiated"] as bool? == false) && context.Session != null) {
				// Execute Session_Start for the new session
				Global.Session_Start(sender, e);
				context.Application["sessionInitiated"] = true;
			}
		}

		private void PossibleXssRedirect(HttpContext c) {
			var legalExceptions = new List<string>{"/css/aqb/Custom.css", "/js/aqb/jquery.min.js?" + General.GetWebversion(false)};
			var parent = General.PathPrefix();
			var parentLen = parent.Length;
			// Strips the application path prefix, compared case-insensitively, so the checks below
			// see a path relative to the site root. Example: prefix "/app" and path "/app/x.aspx"
			// give "/x.aspx". A prefix of length 1 ("/") is not stripped.
			var requestPath = parentLen > 1 && c.Request.Path.Length >= parentLen && string.Equals(c.Request.Path.Substring(0, parentLen), parent, StringComparison.InvariantCultureIgnoreCase) ? (c.Request.Path.Length == parentLen ? "" : c.Request.Path.Substring(parentLen)) : c.Request.Path;

			if (requestPath.Contains("ActiveQueryBuilder/Handler/") && !requestPath.Contains('.'))
			{
				//Do not check for existence of folder or redirect, since legit requests go there, meanwhile any attacks there would be unsuccessful (thx to validating query string and sent variables).
				return;
			}
			// Exceptions
			if (legalExceptions.Contains(requestPath)) return;

			// Paths without a dot are treated as folders and paths with one as files; a missing
			// target is sent to the 404 page.
			var filepath = c.Server.MapPath("~/") + requestPath;
			// Detect possible XSS attacks in 404
			if (!requestPath.Contains(".") && !PathExistenceCache.DirectoryExists(filepath) || //could be a path since no "." in it
			    requestPath.Contains(".") && requestPath[requestPath.Length - 1] != '/' && !PathExistenceCache.FileExists(filepath))
			{
				//Check path existance it its not a folder since there's no '.' in it and it's not '/' at the end.
				c.Response.Redirect(parent + "404.aspx");
			}

			// Check possible cross attack in query string
			if (string.Equals(requestPath, "/api.aspx", StringComparison.InvariantCultureIgnoreCase)) // This file is anticipated to have the "<" and ">" sign
				return;
			// Decoded before testing, so encoded angle brackets are caught too. Both '<' and '>'
			// must be present to trigger the redirect.
			var query = HttpUtility.UrlDecode(c.Request.QueryString.ToString());
			if (query.Contains('<') && query.Contains('>')) {
				//redirect to site entry page
				var sPath = requestPath.Length > 0 ? requestPath.Substring(1) : "";
				c.Response.Redirect(General.PathPrefix() + sPath);
			}
		}

		private void Application_Start(object sender, System.EventArgs e) {
			// ignore validation of unobtrusive javascripts that only works with EF
			// (Mono has no ValidationSettings: its validators never use unobtrusive validation)
			// configure the logging engine
			log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log4Net.config")));
			ErrorLogging.Info("Execution Application_Start()");
			ErrorLogging.Info("Clear cache");
			System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
				
			var context = HttpContext.Current;
			// The application lock is held while every entry is removed from the runtime cache.
			context.Application.Lock();
			if (HttpRuntime.Cache != null) {
				foreach (DictionaryEntry entry in HttpRuntime.Cache) {
					ErrorLogging.Info($"cache {(string)entry.Key} cleared");
					HttpRuntime.Cache.Remove((string)entry.Key);
				}
			}
			context.Application.UnLock();

			ErrorLogging.Info("fill cache");
			// Fill default cache
			CacheController.SetCacheItem(CacheItem.SessionList, new Dictionary<string, int>());
			CacheController.SetCacheItem(CacheItem.AppLockObject, new object());
			CacheController.SetCacheItem(CacheItem.ServerMessage, "");
			CacheController.SetCacheItem(CacheItem.ServerState, true); // ready
			CacheController.SetCacheItem(CacheItem.UpdateAvailable, true);
			CacheController.SetCacheItem(CacheItem.UpdateVersion, "");
			var isIISExpress = String.Compare(System.Diagnostics.Process.GetCurrentProcess().ProcessName, "iisexpress") == 0;
			CacheController.SetCacheItem(CacheItem.IISVersion, isIISExpress ? "IIS Express" : "IIS Server");
			CacheController.SetCacheItem(CacheItem.LibraryVersion, 0);
			Global.SetDatabaseInfo();

			ErrorLogging.Info("Verify DB script progress");
			
			int libraryVersion;
			bool dbUpdateCompleted = false;
			try
			{
				dbUpdateCompleted = General.SchemaVersionUpToDate(out libraryVersion);
			}
			catch { }
			// Update mode is set when the schema check fails or throws, or when the scan server is
			// unreachable; the full startup is then deferred to Application_BeginRequest.
			context.Application["updateinprogress"] = !dbUpdateCompleted || !General.ScanServerAvailable(); //When database is not up to date or the scan server is not available
			// Execute Application_Start ( without update in progress )
			HttpContext.Current.Application["sessionInitiated"] = false; // if true ==> execute Session_Start without Application_Start
			if (!(bool)context.Application["updateinprogress"]) {
				General.SetIISExpressVersion(isIISExpress);
				Global.Application_Start(sender, e);
			}
			// Encrypt ConnectionString
			ErrorLogging.Info("Encrypt ConnectionString");
			if (Utils.RunningInproductionmode()) {
				try {
					PasswordChanger.EncryptConnectionString();
				} catch (Exception ex) {
				    ErrorLogging.LogException(ex);
				}
			}
		}

		private void Session_Start(object sender, System.EventArgs states) {
			ErrorLogging.Info("Execution Session_Start()");
			System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

			// Add session to session list
			lock (CacheController.GetFromCache(CacheItem.AppLockObject)) {
				var sessionList = CacheController.GetFromCache(CacheItem.SessionList) as Dictionary<string, int>;
				if (sessionList.ContainsKey(Session.SessionID)) {
					sessionList[Session.SessionID]++;
				} else {
					sessionList.Add(Session.SessionID, 1);
				}
			}

			// execute Session_Start event in Global.asax
			if (!(bool)System.Web.HttpContext.Current.Application["updateinprogress"]) {
				Global.Session_Start(sender, states);
				System.Web.HttpContext.Current.Application["sessionInitiated"] = true;
			}

			if (Application["error"] != null) {
				//if Application_Start() had an Exception then make it to throw on the current page
				throw (Exception) Application["error"];
			}


		}

		private void Application_Error(object sender, System.EventArgs e) {
			Global.Application_Error(sender, e);
		}

		private void Session_End(object sender, System.EventArgs e) {
			Global.Session_End(sender, e, Session, Application);
		}

		[System.Diagnostics.DebuggerNonUserCode()]
        public global_asax() {
            if ((__initialized == false)) {
                __initialized = true;
            }
        }

		protected DefaultProfile Profile {
			get {
				return ((DefaultProfile)(this.Context.Profile));
			}
		}
	}
}
