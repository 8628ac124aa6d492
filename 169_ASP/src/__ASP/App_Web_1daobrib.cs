/*
 * Serves the auto-update configuration pages: each code-behind class fills public fields in
 * Page_Load from LS loader, controller or service calls, and the subclasses in the ASP namespace
 * write the page's HTML by hand from those fields. Each subclass runs the same way: the
 * constructor records its file dependencies once per type, FrameworkInitialize turns off view
 * state and installs the render delegate, Page_Load fills the fields, and the render method then
 * reads them. The render method therefore depends on Page_Load having run first. HiddenStatuses
 * and Statuses are static, so every request to the history page shares them, while ViewModel,
 * Updates, Services and AutoUpdateConfig belong to each page instance. The factory class builds
 * page instances through HttpRuntime.WebObjectActivator when one is registered, and with the
 * constructor otherwise.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;

/// <summary>
/// Code-behind for the auto-update overview page. Its only work is to load a view model that the
/// page markup reads while rendering.
/// </summary>
public class configuration_AutoUpdate_Default : LS.NoViewStatePage, 
    System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// Typed access to the request's profile. The cast throws InvalidCastException if
    /// Context.Profile holds any other profile type, so it only suits sites that use the default
    /// profile provider.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// Typed access to the running application object. The cast requires the application class to
    /// be ASP.global_asax.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

        /// <summary>
        /// Public so the page markup can read it. It stays null until Page_Load assigns it, so
        /// nothing should read it before the Load stage.
        /// </summary>
        public LS.Models.ViewModels.AutoUpdate.AutoUpdateViewModel ViewModel;

        protected void Page_Load(object sender, EventArgs e)
        {
            ViewModel = LS.WS.AutoUpdate.AutoUpdate.Load();
        }
}


/// <summary>
/// Code-behind for the update history page. It decides which statuses to hide, builds the status
/// filter entries from the statuses left over, and loads the history view model.
/// </summary>
public class configuration_AutoUpdate_AutoUpdateHistory : LS.NoViewStatePage, 
    System.Web.SessionState.IRequiresSessionState {
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

        /// <summary>
        /// Set once, when the type is first used, and then shared by all requests. When the
        /// ShowAllAutoUpdateHistory app setting is anything other than "1", the list is { "None",
        /// "Downloaded" }. A missing setting gives null, and null != "1", so those two statuses are
        /// hidden in that case as well. Only the exact value "1" gives an empty list, which hides
        /// nothing.
        /// </summary>
        private static List<string> HiddenStatuses = ConfigurationManager.AppSettings[LS.Utility.AppSettings.ShowAllAutoUpdateHistory] != "1" ? new List<string> { "None", "Downloaded" } : new List<string>();
        public LS.Models.ViewModels.AutoUpdate.AutoUpdateHistoryViewModel ViewModel;
        /// <summary>
        /// Static fields start up in the order they appear in the file, so HiddenStatuses must stay
        /// declared above this field. If the two were swapped, the Where call would see a null list
        /// and the type initializer would throw. The statuses that pass the filter become
        /// Id/Name/Color entries, sorted by display name rather than by Id, which is the order the
        /// status drop-downs show.
        /// </summary>
        public static readonly List<LS.Models.AutoUpdate.AutoUpdateStatusObject> Statuses = LS.Enums.AutoUpdateStatusMethods.GetAllStatuses().Where(status => !HiddenStatuses.Contains(status))
            .Select(x => new LS.Models.AutoUpdate.AutoUpdateStatusObject
            {
                Id = x,
                Name = LS.Enums.AutoUpdateStatusMethods.GetDescription(x),
                Color = LS.Enums.AutoUpdateStatusMethods.GetColor(x)
            })
            .OrderBy(x => x.Name)
            .ToList();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Passes the same hidden-status list that filtered Statuses to the history loader.
            ViewModel = LS.WS.AutoUpdate.AutoUpdateHistoryPage.Load(HiddenStatuses);
        }
}


/// <summary>
/// Code-behind for the page listing updates found. The loader fills both the update list and the
/// update configuration, and the render method reads both of them.
/// </summary>
public class configuration_AutoUpdate_AutoUpdatesFound : LS.NoViewStatePage, 
    System.Web.SessionState.IRequiresSessionState {
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
        /// <summary>
        /// Starts as an empty list so the render method's Count check works even if the loader adds
        /// nothing. Because the field is passed by ref, the loader may swap it for a different
        /// list.
        /// </summary>
        public List<LS.Models.AutoUpdate.AutoUpdateVersion> Updates = new List<LS.Models.AutoUpdate.AutoUpdateVersion>();
        /// <summary>
        /// Null until the loader assigns it. The render method reads it only for the first update
        /// row.
        /// </summary>
        public LS.Models.AutoUpdate.AutoUpdateConfig AutoUpdateConfig;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both arguments are passed by ref, so the loader can replace the field values
            // themselves, not only change the objects they point to.
            LS.WS.AutoUpdate.AutoUpdatesFoundPage.Load(ref Updates, ref AutoUpdateConfig);
        }
}


/// <summary>
/// Code-behind for the page listing auto-update services. It checks permission and the feature
/// switch before it loads the services.
/// </summary>
public class configuration_AutoUpdate_autoUpdateServices : LS.NoViewStatePage, 
    System.Web.SessionState.IRequiresSessionState {
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

        public List<LS.Models.AutoUpdate.AutoUpdateService> Services = new List<LS.Models.AutoUpdate.AutoUpdateService>();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The current user is looked up first so that the permission check runs before any
            // service data is read.
            var user = LS.User.Current();
            // Checks the user against the AutoUpdateActions permission. The method name suggests
            // it redirects when the permission is missing.
            user.CheckRoleRedirect(LS.Enums.Permission.AutoUpdateActions);

            // When the auto-update feature is turned off, the user is sent to the site's
            // Default.aspx under the application path prefix.
            if (!LS.General.ShowAutoUpdate())
            {
                // Response.Redirect with just a URL ends the response. Because of that, the
                // GetServices call below does not run for a redirected request.
                HttpContext.Current.Response.Redirect(LS.General.PathPrefix() + "Default.aspx");
            }

            // Replaces the empty starting list. The render method checks only Count, so this call
            // must not return null.
            Services = LS.Controllers.AutoUpdate.AutoUpdateServiceController.GetServices();
        }
}


/// <summary>
/// Code-behind for the maintenance-period actions page. Its Page_Load fills the update
/// configuration through a ref argument.
/// </summary>
public class configuration_AutoUpdate_AutoUpdateActions : LS.NoViewStatePage, 
    System.Web.SessionState.IRequiresSessionState {
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

        /// <summary>
        /// The week in Monday-to-Sunday order. The DayOfWeek enum itself starts at Sunday (value
        /// 0), so walking this array gives a Monday-first week instead.
        /// </summary>
        public DayOfWeek[] Days = new DayOfWeek[]
        {
            DayOfWeek.Monday,
            DayOfWeek.Tuesday,
            DayOfWeek.Wednesday,
            DayOfWeek.Thursday,
            DayOfWeek.Friday,
            DayOfWeek.Saturday,
            DayOfWeek.Sunday
        };

        /// <summary>
        /// The form
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm frmAutoUpdateMaintenancePeriod;

        /// <summary>
        /// Null until Load assigns it through the ref argument below.
        /// </summary>
        public LS.Models.AutoUpdate.AutoUpdateConfig AutoUpdateConfig;

        protected void Page_Load(object sender, EventArgs e)
        {
            LS.CF.AutoUpdateActions.Load(ref AutoUpdateConfig);
        }
}


namespace __ASP {
    using System;
    using System.Web;
    
    /// <summary>
    /// Creates instances of the page classes. The private constructor means the class is never
    /// instantiated; it only holds static creation methods.
    /// </summary>
    internal class FastObjectFactory_app_web_1daobrib {
        
        private FastObjectFactory_app_web_1daobrib() {
        }

        /// <summary>
        /// If the application has registered an activator in HttpRuntime.WebObjectActivator, the
        /// page comes from its GetService, which lets a container build it. Otherwise the page is
        /// created directly with its parameterless constructor. The four methods below follow the
        /// same pattern for the other pages.
        /// </summary>
        private static object Create_ASP_configuration_autoupdate_autoupdatehistory_aspx() {
            var objectServices = System.Web.HttpRuntime.WebObjectActivator;
            if (objectServices != null) {
                return objectServices.GetService(typeof(ASP.configuration_autoupdate_autoupdatehistory_aspx));
            }
            return new ASP.configuration_autoupdate_autoupdatehistory_aspx();
        }

        private static object Create_ASP_configuration_autoupdate_autoupdatesfound_aspx() {
            var objectServices = System.Web.HttpRuntime.WebObjectActivator;
            if (objectServices != null) {
                return objectServices.GetService(typeof(ASP.configuration_autoupdate_autoupdatesfound_aspx));
            }
            return new ASP.configuration_autoupdate_autoupdatesfound_aspx();
        }

        private static object Create_ASP_configuration_autoupdate_autoupdateservices_aspx() {
            var objectServices = System.Web.HttpRuntime.WebObjectActivator;
            if (objectServices != null) {
                return objectServices.GetService(typeof(ASP.configuration_autoupdate_autoupdateservices_aspx));
            }
            return new ASP.configuration_autoupdate_autoupdateservices_aspx();
        }

        private static object Create_ASP_configuration_autoupdate_default_aspx() {
            var objectServices = System.Web.HttpRuntime.WebObjectActivator;
            if (objectServices != null) {
                return objectServices.GetService(typeof(ASP.configuration_autoupdate_default_aspx));
            }
            return new ASP.configuration_autoupdate_default_aspx();
        }

        private static object Create_ASP_configuration_autoupdate_autoupdateactions_aspx() {
            var objectServices = System.Web.HttpRuntime.WebObjectActivator;
            if (objectServices != null) {
                return objectServices.GetService(typeof(ASP.configuration_autoupdate_autoupdateactions_aspx));
            }
            return new ASP.configuration_autoupdate_autoupdateactions_aspx();
        }
    }
}

namespace ASP {

    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    ///configuration_autoupdate_autoupdatehistory_aspx 的 ASP.NET 应用程序类
    ///</summary>
    public class configuration_autoupdate_autoupdatehistory_aspx : global::configuration_AutoUpdate_AutoUpdateHistory, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of this page. It makes sure the dependency list is built only
        /// once, by the first instance.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// The wrapped dependency list built by the first constructor and added to each instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        ///配置此页的构造方法
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_autoupdate_autoupdatehistory_aspx() {
            // Sets the virtual path on every instance. The two-entry dependency array (the .aspx
            // file and its .cs file) is wrapped only while __initialized is still false.
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/AutoUpdate/AutoUpdateHistory.aspx";
            if ((global::ASP.configuration_autoupdate_autoupdatehistory_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/AutoUpdate/AutoUpdateHistory.aspx";
                dependencies[1] = "~/configuration/AutoUpdate/AutoUpdateHistory.aspx.cs";
                global::ASP.configuration_autoupdate_autoupdatehistory_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_autoupdate_autoupdatehistory_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Prepares the page before it loads: it turns off view state, applies the culture, and
        /// makes rendering go through __Render__control1 instead of through child controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(configuration_autoupdate_autoupdatehistory_aspx __ctrl) {
            __ctrl.EnableViewState = false;

            this.InitializeCulture();

            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes either the history table or a "nothing installed" message, depending on
        /// ViewModel.Any. ViewModel must already be filled in by Page_Load. Each version becomes
        /// one outer row with an expandable details table that holds one row per history entry.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            if (ViewModel.Any)
            {
                // Sets up the client-side highlighting when the document is ready, then opens the
                // outer table. Its second header row has a free-text version filter.
                __w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            setHistoryHighlighting();\r\n        });\r\n</script>\r\n\r\n    <table id=\"autoUpdateHistoryTable\" data-testid=\"autoUpdateHistoryTable\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable\">\r\n        <thead>\r\n            <tr class=\"targetssortrow\">\r\n                <th>&nbsp;</th>\r\n                <th>Version</th>\r\n                <th>Status</th>\r\n            </tr>\r\n            <tr>\r\n                <th>&nbsp;</th>\r\n                <th><input type=\"text\" id=\"versionFilter\" class=\"filtercol\" style=\"width: 110px;\"/></th>\r\n                <th>&nbsp;</th>\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n            ");

// Counts the versions written so far, so the number shown can be capped when the full history is
// not turned on.
var versionRowCounter = 0;

                foreach (var version in ViewModel.Versions)
                {
                    ++versionRowCounter;

                    // The counter goes up before this check. Unless ShowAllAutoUpdateHistory is
                    // "1", the tenth version stops the loop before it is written. Example: with 12
                    // versions, versions 1 to 9 are written and the rest are left out. With the
                    // setting at "1", all 12 are written.
                    if (ConfigurationManager.AppSettings[LS.Utility.AppSettings.ShowAllAutoUpdateHistory] != "1" && versionRowCounter >= 10)
                    {
                        break;
                    }

                    // The version is HTML-encoded into the data-historyVersion attribute so
                    // client-side code can find the row.
                    __w.Write("\r\n                <tr data-historyVersion=\"");

                    __w.Write(HttpUtility.HtmlEncode(version.Version));

                    __w.Write("\">\r\n                    <td class=\"historyTabletoTopTd\">\r\n                        <span>\r\n                            ");

                                                // The outer row's icon comes from the version's
                                                // general status, while its last cell shows
                                                // version.Status as text.
                                                __w.Write(new LS.CustomControls.LsIconControl(LS.Enums.AutoUpdateStatusMethods.GetIcon(version.GeneralStatus), "", 10, "", "", "", ""));

                    __w.Write("\r\n                        </span>\r\n                    </td>\r\n                    <td>\r\n                        <div class=\"historyVersionExpander\">\r\n                            ");

                                                // The expand icon is clicked on the client to show
                                                // the details table, which starts out hidden with
                                                // display: none.
                                                __w.Write(new LS.CustomControls.LsIconControl { Image = "expand.gif", Size = 8, CustomStyle = "margin: 0px 2px;" });

                    __w.Write("\r\n                            ");

                            __w.Write(HttpUtility.HtmlEncode(version.Version));

                    __w.Write("\r\n                        </div>\r\n                        <table class=\"configtable historyVersionDetails\" style=\"display: none;\" cellspacing=\"0\" cellpadding=\"0\" data-version=\"");

                            // Dots are removed from the version so it can be used as an
                            // identifier. For example, "1.2.3" becomes "123", which then appears
                            // in the data-version attribute and in the historyDetailsServer_ and
                            // historyDetailsStatus_ ids.
                            __w.Write(HttpUtility.HtmlEncode(version.Version.Replace(".", "")));

                    __w.Write("\">\r\n                            <thead>\r\n                                <tr>\r\n                                    <th>&nbsp;</th>\r\n                                    ");

                                        // The server column is written only when there is more
                                        // than one server. The same check appears in both header
                                        // rows and in every data row, so the table's columns
                                        // always line up.
                                        if (ViewModel.Servers.Count() > 1)
                                        {

                    __w.Write("\r\n                                        <th>Server</th>\r\n                                    ");

                                        }

                    __w.Write("\r\n                                    <th>Description</th>\r\n                                    <th>Installation date</th>\r\n                                    <th>Status</th>\r\n                                </tr>\r\n                                <tr>\r\n                                    <th>&nbsp;</th>\r\n                                    ");

                                        if (ViewModel.Servers.Count() > 1)
                                        {

                    // Server filter drop-down. Its first option has an empty value, labelled All,
                    // followed by one option per server, with each server name encoded as both the
                    // value and the label.
                    __w.Write("\r\n                                        <th>\r\n                                            <select class=\"historyDetailsServer\" id=\"historyDetailsServer_");

                                                __w.Write(HttpUtility.HtmlEncode(version.Version.Replace(".", "")));

                    __w.Write("\">\r\n                                                <option value=\"\">All</option>\r\n                                                ");

                                                    foreach (var server in ViewModel.Servers)
                                                    {

                    __w.Write("\r\n                                                    <option value=\"");

                                                            __w.Write(HttpUtility.HtmlEncode(server));

                    __w.Write("\">");

                                                            __w.Write(HttpUtility.HtmlEncode(server));

                    __w.Write("</option>\r\n                                                ");

                                                    }

                    __w.Write("\r\n                                            </select>\r\n                                        </th>\r\n                                    ");

                                        }

                    __w.Write("\r\n                                    <th><input type=\"text\" class=\"filtercol historyDetailsDescription\"/></th>\r\n                                    <th>&nbsp;</th>\r\n                                    <th>\r\n                                        <select class=\"historyDetailsStatus\" id=\"historyDetailsStatus_");

                                            __w.Write(HttpUtility.HtmlEncode(version.Version.Replace(".", "")));

                    __w.Write("\">\r\n                                            <option value=\"\" style=\"color: var(--text-primary);\">All</option>\r\n                                            ");

                                                // Status filter options come from the static
                                                // Statuses list, so statuses hidden by
                                                // HiddenStatuses never appear here. Option values
                                                // are the status Ids, and the labels are their
                                                // descriptions.
                                                foreach (var statusValue in Statuses)
                                                {

                    __w.Write("\r\n                                                <option value=\"");

                                                        __w.Write(HttpUtility.HtmlEncode(statusValue.Id));

                    __w.Write("\" style=\"color: ");

                                                                         __w.Write(statusValue.Color);

                    __w.Write(";\">");

                                                                                       __w.Write(HttpUtility.HtmlEncode(statusValue.Name));

                    __w.Write("</option>\r\n                                            ");

                                                }

                    __w.Write("\r\n                                        </select>\r\n                                    </th>\r\n                                </tr>\r\n                            </thead>\r\n                            <tbody>\r\n                                ");

                                    // One details row per history entry of this version, in the
                                    // order version.History gives them.
                                    foreach (var history in version.History)
                                    {

                    __w.Write("\r\n                                    <tr>\r\n                                        <td>\r\n                                            ");

                                                                // The icon here is size 8, smaller than the outer
                                                                // row's size 10, and it comes from the entry's own
                                                                // status rather than the version's general status.
                                                                __w.Write(new LS.CustomControls.LsIconControl(LS.Enums.AutoUpdateStatusMethods.GetIcon(history.Status), "", 8, "", "", "", ""));

                    __w.Write("\r\n                                        </td>\r\n                                        ");

                                            if (ViewModel.Servers.Count() > 1)
                                            {

                    __w.Write("\r\n                                            <td class=\"autoUpdateServer\">");

                                                    // The scan server is written only when the server
                                                    // column exists, as set by the same Count() > 1
                                                    // check used in the headers.
                                                    __w.Write(HttpUtility.HtmlEncode(history.ScanServer));

                    __w.Write("</td>\r\n                                        ");

                                            }

                    __w.Write("\r\n                                        <td><div class=\"autoUpdateDescription\" title=\"");

                                                // The full description is also placed in the title
                                                // attribute, so it shows as a tooltip when the div's
                                                // styling cuts the visible text short.
                                                __w.Write(HttpUtility.HtmlEncode(history.Description));

                    __w.Write("\">");

                                                                        __w.Write(HttpUtility.HtmlEncode(history.Description));

                    __w.Write("</div></td>\r\n                                        <td>");

                                                        // The installation date is formatted with the
                                                        // current user's DateTimeFormat, so different users
                                                        // can see the same date written differently.
                                                        __w.Write(HttpUtility.HtmlEncode(history.InstallationDate.ToString(LS.User.Current().DateTimeFormat)));

                    __w.Write("</td>\r\n                                        <td class=\"autoUpdateStatus\" style=\"color: ");

                                                                             __w.Write(LS.Enums.AutoUpdateStatusMethods.GetColor(history.Status));

                    __w.Write(";\">\r\n                                            ");

                                                // The status cell shows the status's description and
                                                // is coloured with the same colour that the status
                                                // filter option uses.
                                                __w.Write(HttpUtility.HtmlEncode(LS.Enums.AutoUpdateStatusMethods.GetDescription(history.Status)));

                    __w.Write("\r\n                                        </td>\r\n                                    </tr>\r\n                                ");

                                    }

                    __w.Write("\r\n                            </tbody>\r\n                        </table>\r\n                    </td>\r\n                    <td class=\"historyTabletoTopTd\">\r\n                        <span>\r\n                            ");

                                                __w.Write(HttpUtility.HtmlEncode(version.Status));

                    __w.Write("\r\n                        </span>\r\n                    </td>\r\n                </tr>\r\n            ");

                }

                // Closes the outer table. The return that follows stops the "not installed yet"
                // message from also being written.
                __w.Write("\r\n        </tbody>\r\n    </table>\r\n");

                return;
            }

            // Reached only when ViewModel.Any is false.
            __w.Write("\r\n    No auto-updates have been installed yet.\r\n");

        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The control tree has to be built right after the base set-up, because that step
            // installs the render delegate. The shared dependencies recorded by the constructor
            // are then added to this instance. ValidateInput turns on request validation, so
            // reading form, query-string or cookie values that contain markup-like input throws
            // HttpRequestValidationException.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_autoupdate_autoupdatehistory_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1028391476;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Simply hands the request to the base page pipeline.
            base.ProcessRequest(context);
        }
    }
    
    /// <summary>
    ///configuration_autoupdate_autoupdatesfound_aspx 的 ASP.NET 应用程序类
    ///</summary>
    public class configuration_autoupdate_autoupdatesfound_aspx : global::configuration_AutoUpdate_AutoUpdatesFound, System.Web.IHttpHandler {
        
        /// <summary>
        /// The same once-per-type dependency pattern as the history page, here for
        /// AutoUpdatesFound.aspx and its .cs file.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        /// <summary>
        ///配置此页的构造方法
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_autoupdate_autoupdatesfound_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/AutoUpdate/AutoUpdatesFound.aspx";
            if ((global::ASP.configuration_autoupdate_autoupdatesfound_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/AutoUpdate/AutoUpdatesFound.aspx";
                dependencies[1] = "~/configuration/AutoUpdate/AutoUpdatesFound.aspx.cs";
                global::ASP.configuration_autoupdate_autoupdatesfound_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_autoupdate_autoupdatesfound_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Turns off view state, applies the culture, and sends rendering to this page's
        /// __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(configuration_autoupdate_autoupdatesfound_aspx __ctrl) {
            __ctrl.EnableViewState = false;

            this.InitializeCulture();

            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes one row per found update, or a message saying the software is up to date when
        /// Updates is empty. Only the first row can show an installing or triggered status taken
        /// from AutoUpdateConfig.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
if (Updates.Count > 0)
            {
                __w.Write("\r\n    <table id=\"autoUpdatesFoundTable\" data-testid=\"autoUpdatesFoundTable\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable\" style=\"*table-layout: fixed;\">\r\n        <thead>\r\n            <tr class=\"targetssortrow\">\r\n                <th>&nbsp;</th>\r\n                <th>Version&nbsp;<img class=\"infoImageBalloon2\" align=\"absmiddle\" style=\"cursor: help;\" src=\"");

// The image path is written relative to the application's path prefix, so the page works whatever
// the virtual directory is.
__w.Write(LS.General.PathPrefix());

                    __w.Write("images\\unknown16.png\" width=\"14\" height=\"14\" rel=\"1<p>Information on the changes included in each Miletra version can be found in the online changelog. <a href='https://www.vendor.example/changelog/?type[0]=on-prem' target='_blank'>View changelog</a></p>\"></th>\r\n                <th>Downloaded</th>\r\n                <th>Status</th>\r\n                <th>Changelog</th>\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n            ");

// Position of the current row. Zero marks the first update in the list.
var counter = 0;

                foreach (var version in Updates)
                {
                    __w.Write("\r\n                <tr>\r\n                    <td>");

                                        __w.Write(new LS.CustomControls.LsIconControl("software.png", "", 12, "", "", "", ""));

                    __w.Write("</td>\r\n                    <td class=\"autoUpdateLsVersion\">");

                                                            __w.Write(HttpUtility.HtmlEncode(version.Version));

                    __w.Write("</td>\r\n                    <td>");

                                        // An update with no download timestamp gets an empty cell.
                                        // Otherwise the timestamp is formatted with the current
                                        // user's DateTimeFormat.
                                        __w.Write(HttpUtility.HtmlEncode(version.DownloadTimestamp.HasValue ? version.DownloadTimestamp.Value.ToString(LS.User.Current().DateTimeFormat) : string.Empty));

                    __w.Write("</td>\r\n                    <td>\r\n                        ");

                                            string statusString;

                                            // The order of these checks sets the priority for the
                                            // first row: "Installing update" wins over "Triggered
                                            // by user", and the update's own Status is used only
                                            // when neither flag is set. Example: if both flags are
                                            // true, row 0 shows "Installing update" and every
                                            // later row shows its own Status.
                                            if (counter == 0 && AutoUpdateConfig.IsAutoUpdateInstalling)
                                            {
                                                statusString = "Installing update";
                                            }
                                            else if (counter == 0 && AutoUpdateConfig.IsAutoUpdateTriggeredByUser)
                                            {
                                                statusString = "Triggered by user";
                                            }
                                            else
                                            {
                                                statusString = version.Status;
                                            }

                        __w.Write(HttpUtility.HtmlEncode(statusString));

                    // Each row links to a changelog search, with the encoded version as the search
                    // term.
                    __w.Write("\r\n                    </td>\r\n                    <td><a href=\"https://www.vendor.example/product/changelog/?type[0]=on-prem&search=");

                                         __w.Write(HttpUtility.HtmlEncode(version.Version));

                    __w.Write("\" target=\"_blank\">Changes</a></td>\r\n                </tr>\r\n                ");

                    // The counter is increased at the end of the loop body, so the first row is
                    // checked while counter is still 0.
                    counter++;
                }

                __w.Write("\r\n        </tbody>\r\n    </table>\r\n");

                // Stops here so the "up to date" message is written only for an empty list.
                return;
            }

            __w.Write("\r\n    No update available, your software is up to date.\r\n");

        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_autoupdate_autoupdatesfound_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1343367297;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
    
    /// <summary>
    ///configuration_autoupdate_autoupdateservices_aspx 的 ASP.NET 应用程序类
    ///</summary>
    public class configuration_autoupdate_autoupdateservices_aspx : global::configuration_AutoUpdate_autoUpdateServices, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        /// <summary>
        ///配置此页的构造方法
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_autoupdate_autoupdateservices_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/AutoUpdate/autoUpdateServices.aspx";
            if ((global::ASP.configuration_autoupdate_autoupdateservices_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/configuration/AutoUpdate/autoUpdateServices.aspx";
                dependencies[1] = "~/configuration/AutoUpdate/autoUpdateServices.aspx.cs";
                global::ASP.configuration_autoupdate_autoupdateservices_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_autoupdate_autoupdateservices_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Turns off view state, applies the culture, and sends rendering to this page's
        /// __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(configuration_autoupdate_autoupdateservices_aspx __ctrl) {
            __ctrl.EnableViewState = false;

            this.InitializeCulture();

            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes one row per auto-update service, showing its machine name, version and whether it
        /// is up or down, or a message when no services were returned.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

            if (Services.Count > 0)
            {
                __w.Write("\r\n    <table id=\"autoUpdateServicesTable\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable\">\r\n        <thead style=\"position: sticky; top: 0;\">\r\n            <tr>\r\n                <th>&nbsp;</th>\r\n                <th>Machine name</th>\r\n                <th>Version</th>\r\n                <th>Status</th>\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n            ");

foreach (var service in Services)
                {
                    __w.Write("\r\n                <tr>\r\n                    <td><img src=\"");

                    // The image name is put together in pieces: primary services get
                    // "refresh_yellow.png" and all others get "refresh.png".
                    __w.Write(LS.General.PathPrefix());

                    __w.Write("images/refresh");

if (service.IsPrimary) {

                    __w.Write("_yellow");

}

                    __w.Write(".png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                    <td>");

                                                __w.Write(HttpUtility.HtmlEncode(service.ServerName));

                    __w.Write("</td>\r\n                    <td>");

                                                __w.Write(HttpUtility.HtmlEncode(service.Version));

                    __w.Write("</td>\r\n                    <td style=\"display: flex; flex-direction: row; align-items: center;\">\r\n                        ");

                            // A service counts as Up when it was last polled no more than 90
                            // seconds before the current UTC time. Example: polled 60 seconds ago
                            // gives Up, and polled 120 seconds ago gives Down. Both sides are UTC,
                            // so the server's time zone does not matter.
                            if (service.ServiceLastPolledUtc >= DateTime.UtcNow.AddSeconds(-90))
                                            {

                    __w.Write("\r\n                            <img alt=\"\" src=\"");

                     __w.Write(LS.General.PathPrefix());

                    __w.Write("images/Scanserver-up.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;\r\n                            <span style=\"color: var(--text-success);\">Up</span>\r\n                        ");

                                            }
                                            else
                                            {

                    __w.Write("\r\n                            <img alt=\"\" src=\"");

                     __w.Write(LS.General.PathPrefix());

                    __w.Write("images/Scanserver-down.png\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;\r\n                            <span class=\"rred\">Down</span>\r\n                        ");

                                            }

                    __w.Write("\r\n                    </td>\r\n                </tr>\r\n            ");

                }

                __w.Write("\r\n        </tbody>\r\n    </table>\r\n");

                return;
            }

            // Written only when Services is empty.
            __w.Write("\r\n    No auto-update services seem to be running.\r\n");

        }

        /// <summary>
        /// Same order as the other pages: base set-up, then the control tree, then this page's
        /// dependencies, then request validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_autoupdate_autoupdateservices_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1225848638;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
