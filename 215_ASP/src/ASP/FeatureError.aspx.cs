/*
 * Renders a small HTML notice for a disabled or limited feature, a license asset-limit warning or
 * a database compatibility warning, picked by the integer "feature" query value. The constructor
 * stores the page's file dependency list once in static fields, and FrameworkInitialize later
 * attaches that list and builds a control tree whose only content is a render delegate. That
 * delegate checks the current user's access, reads the license from the cache and builds a base64
 * "data" string that is appended to most external links. Five feature types get a short inline
 * link. All other types get a warning div with an icon and a message table, and "assetpage=1"
 * swaps in a generic message and icon.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Web;
    using System.Web.Security;
    using System.Web.Security.AntiXss;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// featureerror_aspx
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class featureerror_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance of the page type; it is set to true once the
        /// dependency list below has been computed.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// The wrapped dependency list built by the first constructed instance and reused by every
        /// later one in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public featureerror_aspx() {
            string[] dependencies;
            // The virtual path is set on every instance, while the dependency work below runs only
            // while __initialized is still false.
            this.AppRelativeVirtualPath = "~/FeatureError.aspx";
            if ((global::ASP.featureerror_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/FeatureError.aspx";
                // The result goes into a static field, so later requests skip this call and share
                // the one list.
                global::ASP.featureerror_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.featureerror_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Casts the context profile to DefaultProfile; the cast throws if the configured profile
        /// is of another type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false turns off automatic wiring of Page_Load-style methods by name, so this
        /// page runs only its render delegate.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Throws an InvalidCastException if the running application object is not global_asax.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.featureerror_aspx @__ctrl) {
            // Event validation and view state are turned off for this page, so no view state is
            // saved and posted event arguments are not checked against rendered controls.
            @__ctrl.EnableEventValidation = false;
            @__ctrl.EnableViewState = false;
            // Culture is set while the tree is built, which is before the render delegate runs.
            this.InitializeCulture();
            // With a render delegate set, the framework calls __Render__control1 with the page's
            // writer at render time in place of rendering child controls.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // Runs before the query string is parsed and before anything is written, so its check
            // comes ahead of all output.
            LS.User.Current().CheckUserWebsiteAccess();

            // int.Parse throws on a missing or non-numeric "feature" value. The enum cast accepts
            // any integer, so a value outside the defined members renders only the wrapper div
            // with no message.
            LS.Enums.FeatureErrorType featureType = (LS.Enums.FeatureErrorType)int.Parse(Request["feature"]);
            // The license is read from the cache without a null check, so a missing cache entry
            // makes the next line throw.
            LS.License l = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.license);

            // Builds a query-style string of license fields plus the session asset count, then
            // base64-encodes its UTF-8 bytes. A missing "assetcount" entry adds nothing after
            // "assetcount=". For example, the bytes of "ab" encode to "YWI=".
            string data = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("pid=" + l.OrderReference + "&email=" + l.Orderedby + "&licensetype=" + l.Edition + "&assetlimit=" + l.Assets + "&assetcount=" + LS.User.Current().SessionObjects["assetcount"]));
            // Base64 output uses only letters, digits, "+", "/" and "=", and HtmlEncode leaves all
            // of these unchanged, so authUrl carries the data as built. authUrl is later written
            // without further encoding.
            string authUrl = "https://www.vendor.example/contact/contact-sales/?data=" + HttpUtility.HtmlEncode(data);

            // These five types bypass the warning layout and the switch below, so they get only
            // this one-line inline link.
            if (featureType == LS.Enums.FeatureErrorType.FilelessScripts || featureType == LS.Enums.FeatureErrorType.CloudScanning || featureType == LS.Enums.FeatureErrorType.EventLogs || featureType == LS.Enums.FeatureErrorType.IntuneCompliance || featureType == LS.Enums.FeatureErrorType.PasswordReset) {
            @__w.Write("\r\n    <div style=\"display:inline; color: #000000\"> Feature disabled - <a href=\"https://www.vendor.example/");
            // Picks the link path. PasswordReset uses the description of MscManagementScanning,
            // EventLogs uses Office365Scanning's, IntuneCompliance uses Intune's, CloudScanning
            // uses a fixed path, and the remaining type, FilelessScripts, falls to the last
            // literal.
            @__w.Write(HttpUtility.HtmlEncode((featureType == LS.Enums.FeatureErrorType.PasswordReset ? LS.Extensions.EnumExtension.GetDescription(LS.Enums.FeatureErrorType.MscManagementScanning) : featureType == LS.Enums.FeatureErrorType.EventLogs ? LS.Extensions.EnumExtension.GetDescription(LS.Enums.FeatureErrorType.Office365Scanning) : featureType == LS.Enums.FeatureErrorType.CloudScanning ? "cloud-scanning" : featureType == LS.Enums.FeatureErrorType.IntuneCompliance ? LS.Extensions.EnumExtension.GetDescription(LS.Enums.FeatureErrorType.Intune) : "VirtualEnvironments")));
            @__w.Write("?data=");
            // The same data string is appended as the link's query value so the target page
            // receives the license details.
            @__w.Write(HttpUtility.HtmlEncode(data));
            @__w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Enable this feature</b></a></div>\r\n");

            } else {

            var style = "";
            // Only the exact string "1" counts. Any other value, or none, leaves the margin off
            // and keeps the type-specific message.
            if (Request["assetpage"] == "1") {
                style = "margin: 10px;";
            }
            // Adds a 6px solid red band on the left edge over a grey or dark fill. For assetpage=1
            // with LicenseLimitReached, the final style is "margin: 10px;" followed by the
            // gradient text.
            if (featureType == LS.Enums.FeatureErrorType.LicenseLimitNearReached || featureType == LS.Enums.FeatureErrorType.LicenseLimitReached || featureType == LS.Enums.FeatureErrorType.DatabaseCompatibilityLevelLow) {
                // In dark mode the fill and text colour come from CSS variables, so this markup
                // depends on a stylesheet that defines them.
                style += LS.User.Current().DarkMode ? "background: linear-gradient(to right,  #ff0000 6px,#ff0000 6px,var(--global-dark-30) 6px,var(--global-dark-30) 100%); color: var(--global-white-100);" : "background: linear-gradient(to right,  #ff0000 6px,#ff0000 6px,#eaeaea 6px,#eaeaea 100%);";
            }

            @__w.Write("\r\n    <div class=\"licenseWarning\" ");
            // These two ids mark the expiry and database bars. The two types are different enum
            // values, so at most one id is written.
            if (featureType == LS.Enums.FeatureErrorType.LicenseNearExpiriy) {
                @__w.Write("id=\"licenseWarningBar\"");
            }
            if (featureType == LS.Enums.FeatureErrorType.DatabaseCompatibilityLevelLow) {
                @__w.Write("id=\"databaseWarningBar\"");
            }
            // Written even when style is empty, giving style="" on the div.
            @__w.Write(" style=\"");
            @__w.Write(style);
            @__w.Write("\">\r\n        <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" ");
            if (featureType == LS.Enums.FeatureErrorType.LicenseNearExpiriy || featureType == LS.Enums.FeatureErrorType.DatabaseCompatibilityLevelLow) {
                @__w.Write("style=\"margin: auto; width: 680px; height: 100px; font-size: 16px;\"");
            }
            @__w.Write(">\r\n            <tr>\r\n                <td valign=\"middle\">\r\n                    ");
   
                    // On the asset page the ConfigurationLimited icon is always used, whatever the
                    // feature type.
                    var icon = Request["assetpage"] == "1" ? LS.Enums.FeatureErrorTypeMethods.GetIcon(LS.Enums.FeatureErrorType.ConfigurationLimited) : LS.Enums.FeatureErrorTypeMethods.GetIcon(featureType);
                    @__w.Write("\r\n                    <img src=\"");
            // Icon paths are built from the shared path prefix plus "images/" and the encoded icon
            // file name.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/");
            @__w.Write(HttpUtility.HtmlEncode(icon));
            @__w.Write("\" ");
            if (icon == "Warning32.png" || icon == "Error24.png") {
                @__w.Write("width=\"24\" height=\"24\"");
            } else {
                @__w.Write("width=\"24\" height=\"24\"");
            }
            @__w.Write(" hspace=\"4\" align=\"absbottom\"/>\r\n                </td>\r\n                <td style=\"width: 100%;\">\r\n                    ");

                    // The asset page shows one generic message for every feature type and skips
                    // the switch. The link path is the feature's enum description.
                    if(Request["assetpage"] == "1") {

                    @__w.Write("\r\n                        You\'re missing out on additional information because of your license type.&nbsp;\r\n                        <a href=\"https://www.vendor.example/");
            @__w.Write(HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription(featureType)));
            @__w.Write("/?data=");
            @__w.Write(HttpUtility.HtmlEncode(data));
            @__w.Write("\" target=\"_blank\"><b>Enable This Feature</b></a>\r\n                    ");

                    }
                    else {
                        // Messages use one of two link styles: authUrl, the contact page with data
                        // attached, or a fixed path with data appended directly. Types without a
                        // case write no text, and the table and div still close normally.
                        switch (featureType) {
                            case LS.Enums.FeatureErrorType.ConfigurationLimited:
                                // ConfigurationLimited and DeployLimited write identical text and
                                // links.
                                @__w.Write("\r\n                                    Some features are disabled for your license type. Learn how you can <a href=\"https://www.vendor.example/release-overview/?data=");
            @__w.Write(HttpUtility.HtmlEncode(data));
            @__w.Write("\" target=\"_blank\"><b>enable these features</b></a>.\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.DeployLimited:
                                @__w.Write("\r\n                                    Some features are disabled for your license type. Learn how you can <a href=\"https://www.vendor.example/release-overview/?data=");
            @__w.Write(HttpUtility.HtmlEncode(data));
            @__w.Write("\" target=\"_blank\"><b>enable these features</b></a>.\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.View:
                            case LS.Enums.FeatureErrorType.Scan:
                            case LS.Enums.FeatureErrorType.ActivityHistory:
                                // View, Scan and ActivityHistory share this message through
                                // fall-through case labels.
                                @__w.Write("\r\n                                    This feature is disabled for your license type. Learn how you can <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.ScanGroup:
                                @__w.Write("\r\n                                    <div style=\"display:inline; font-size:13px;\">This feature is disabled for your license type. Learn how you can <a href=\"https://www.vendor.example/release-overview/?data=");
            @__w.Write(HttpUtility.HtmlEncode(data));
            @__w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a></div>\r\n                                    ");
                                break;
                            // FilelessScripts is already handled by the inline branch above, so
                            // this case is reached only through the else path.
                            case LS.Enums.FeatureErrorType.FilelessScripts:
                                @__w.Write("\r\n                                    <div style=\"display:inline; color: #000000\"> Feature disabled - <a href=\"https://www.vendor.example/release-overview/?data=");
            @__w.Write(HttpUtility.HtmlEncode(data));
            @__w.Write("\" target=\"_blank\"><b >Enable this feature</b></a></div>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.File:
                                @__w.Write("\r\n                                    This feature is disabled for your license type. Learn how you can <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.Agent:
                                @__w.Write("\r\n                                    LsAgent Scanning is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.CustomOid:
                                @__w.Write("\r\n                                    Custom OID Scanning is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.MsExchangeServerInfo:
                                @__w.Write("\r\n                                    Microsoft Exchange Server Information is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b >Enable</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.VcenterScanning:
                                @__w.Write("\r\n                                    VMware vCenter Scanning is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.XenscanScanning:
                                @__w.Write("\r\n                                    Citrix XenServer Scanning is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.EasterEgg:
                                // This link carries no data query, unlike most others.
                                @__w.Write("\r\n                                    <div style=\"display:inline; font-size:12px;\">This feature is disabled for your license type. Learn how you can <a href=\"https://www.vendor.example/classic/\" target=\"_blank\"><b>enable this feature</b>.</a></div>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.LicenseAboutToExpire:
                                // Shows the license's asset cap and the percentage in use, both
                                // HTML-encoded.
                                @__w.Write("\r\n                                    <strong>License Warning</strong> | Your license is limited to ");
            @__w.Write(HttpUtility.HtmlEncode(l.Assets));
            @__w.Write(" assets. You\'ve reached <b>");
            // The cast to int throws if the session has no "assetcount" entry or holds another
            // type. The percentage comes from the license's own AssetPercentageInUse. "&#37;" is a
            // literal percent sign.
            @__w.Write(HttpUtility.HtmlEncode(l.AssetPercentageInUse((int)LS.User.Current().SessionObjects["assetcount"])));
            @__w.Write("&#37;</b>. | <a href=\"https://www.vendor.example/limitnear/?data=");
            @__w.Write(HttpUtility.HtmlEncode(data));
            @__w.Write("\" target=\"_blank\"><b>Upgrade Your License</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.LicenseNearExpiriy:
                                @__w.Write("\r\n                                        <strong>License Warning</strong> | You\'ve reached <b>");
            // Same session cast as the expiry-warning case above, so it fails the same way if the
            // count is missing.
            @__w.Write(HttpUtility.HtmlEncode(l.AssetPercentageInUse((int)LS.User.Current().SessionObjects["assetcount"])));
            // Closes the message cell and opens a second one for the button. That second cell is
            // closed by the shared "</td>" written after the switch.
            @__w.Write("&#37;</b> of your asset limit.\r\n                                    </td>\r\n                                    <td>\r\n                                        <a style=\"float: left; margin-top: -5px;\" class=\"upgradeLicenseButton\" href=\"https://www.vendor.example/limitnear/?data=");
            @__w.Write(HttpUtility.HtmlEncode(data));
            @__w.Write("\" target=\"_blank\" style=\"margin-left: 10px;\">Upgrade Your License</a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.LicenseLimitNearReached:
                                // The cap is written and then one of two follow-up sentences,
                                // depending on the license.
                                @__w.Write("\r\n                                    <strong>License Error</strong> | You\'ve exceeded your asset limit of ");
            @__w.Write(HttpUtility.HtmlEncode(l.Assets));
            @__w.Write(" assets.\r\n                                    ");

                                    // When the license allows ignoring the asset limit, only a
                                    // contact sentence is shown and no upgrade link is written.
                                    if(l.IsIgnoreAssetLimitAllowed()) {

                                    @__w.Write("\r\n                                        Please contact your account manager for more information on how to proceed.\r\n                                    ");

                                    }   
                                    else {

                                    // Otherwise an upgrade link with the data string is offered.
                                    @__w.Write("\r\n                                        To continue scanning, please <a href=\"https://www.vendor.example/limitreached/?data=");
            @__w.Write(HttpUtility.HtmlEncode(data));
            @__w.Write("\" target=\"_blank\"><b class=\"rred\">upgrade your license</b></a>. Or connect to the cloud.\r\n                                    ");

                                    }

                                break;
                            case LS.Enums.FeatureErrorType.LicenseLimitReached:
                                @__w.Write("\r\n                                    <strong>License Error</strong> | You\'ve reached your asset limit of ");
            @__w.Write(HttpUtility.HtmlEncode(l.Assets));
            @__w.Write(" assets.\r\n                                    ");

                                    // Same branching as the previous case: the ignore-limit
                                    // permission decides between contact text and an upgrade link.
                                    if(l.IsIgnoreAssetLimitAllowed()) {

                                    @__w.Write("\r\n                                        Please contact your account manager for more information on how to proceed.\r\n                                    ");

                                    }
                                    else {

                                    @__w.Write("\r\n                                        To continue scanning, please <a href=\"https://www.vendor.example/limitreached/?data=");
            @__w.Write(HttpUtility.HtmlEncode(data));
            @__w.Write("\" target=\"_blank\"><b class=\"rred\">upgrade your license</b></a>. Or connect to the cloud.\r\n                                    ");

                                    }
                                break;
                            case LS.Enums.FeatureErrorType.Office365Scanning:
                                @__w.Write("\r\n                                    Office365 Scanning is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.MscManagementScanning:
                                @__w.Write("\r\n                                        Microsoft Cloud Service Scanning is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                        ");
                                break;
                            case LS.Enums.FeatureErrorType.AwsScanning:
                                @__w.Write("\r\n                                    AWS Scanning is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.Ldap:
                                @__w.Write("\r\n                                    This feature is disabled for your license type. Learn how you can <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.EchoScanning:
                                @__w.Write("\r\n                                        This feature is disabled for your license type. Learn how you can <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\r\n                                        ");
                                break;
                            case LS.Enums.FeatureErrorType.IBM_iScanning:
                                @__w.Write("\r\n                                        This feature is disabled for your license type. Learn how you can <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\r\n                                        ");
                                break;
                            case LS.Enums.FeatureErrorType.Traverse:
                                @__w.Write("\r\n                                        This feature is disabled for your license type. Learn how you can <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\r\n                                        ");
                                break;
                            case LS.Enums.FeatureErrorType.AzureScanning:
                                @__w.Write("\r\n                                    Azure Scanning is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.Intune:
                                @__w.Write("\r\n\t                                Intune Scanning is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n\t                                ");
                                break;
                            case LS.Enums.FeatureErrorType.WindowsPerformanceScanning:
                                @__w.Write("\r\n\t                                Windows Performance Scanning is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n\t                                ");
                                break;
                            case LS.Enums.FeatureErrorType.LinuxMaintenance:
                                @__w.Write("\r\n                                    Linux Performance Scanning is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.SqlClustering:
                                @__w.Write("\r\n                                    SQL Server Cluster Scanning is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.DirectShareAccess:
                                @__w.Write("\r\n                                    This feature is disabled for your license type. Learn how you can <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.ChromeOSScanning:
                                @__w.Write("\r\n                                    Chrome OS Scanning is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.Clustering:
                                @__w.Write("\r\n                                    Microsoft Cluster Scanning is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.VmwareWorkspaceOneUem:
                                @__w.Write("\r\n                                    VMwareWorkspaceOneUEM Scanning is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.Sccm:
                                @__w.Write("\r\n                                    SCCM Scanning is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.AssetRadar:
                                @__w.Write("\r\n                                    Asset Radar is disabled. <a href=\"");
            @__w.Write(authUrl);
            @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.AutoUpdateNoLicense:
                                @__w.Write("\r\n                                    <div style=\"display:inline; font-size:12px;\">Auto-update is disabled without a license. Learn how you can <a href=\"https://www.vendor.example/classic/\" target=\"_blank\"><b>enable this feature</b>.</a></div>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.AutoUpdateTip:
                                @__w.Write("\r\n                                        Choose your auto-update maintenance hours carefully. Configure other scan server jobs like scanning and deployments to use other time frames, as these jobs will be interrupted by auto-updates.\r\n                                        ");
                                break;
                            case LS.Enums.FeatureErrorType.ARD:
                                // The label is a fixed literal, so encoding here changes nothing
                                // but keeps all text output going through HtmlEncode.
                                @__w.Write(HttpUtility.HtmlEncode("Credential-free Device Recognition"));
                                @__w.Write(" is disabled. <a href=\"");
                                @__w.Write(authUrl);
                                @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.LsCloudLicense:
                                // A fixed product label, encoded like the label above. The link
                                // that follows points to a help page and carries no data string.
                                @__w.Write(HttpUtility.HtmlEncode("Miletra Cloud"));
                                @__w.Write(" is disabled without a license. <a href=\"https://www.vendor.example/knowledgebase/cloud\" target=\"_blank\"><b>More info</b></a>\r\n                                    ");
                                break;
                            case LS.Enums.FeatureErrorType.DatabaseCompatibilityLevelLow:
                                @__w.Write("\r\n                                        <strong>Database Error</strong> | Your SQL Server database compatibility level is <b>");
            // The current level comes from the database helper and is encoded before output.
            @__w.Write(HttpUtility.HtmlEncode(LS.DB.ResolvedCompatibilityLevel()));
            @__w.Write("</b>, below the ");
            // The required level shown is this literal 130, so changing the requirement means
            // editing this value as well.
            @__w.Write(HttpUtility.HtmlEncode(130));
            // Like the expiry warning, this closes the message cell and opens a padded second cell
            // for the help link.
            @__w.Write(" Miletra requires. Scanning is paused until you raise it.\r\n                                    </td>\r\n                                    <td style=\"padding-left: 20px;\">\r\n                                        <a style=\"float: left; margin-top: -5px; white-space: nowrap;\" class=\"upgradeLicenseButton\" href=\"https://docs.vendor.example/classic/docs/compatible-sql-database-servers-for-hosting-the-database\" target=\"_blank\">How To Fix This</a>\r\n                                    ");

                                    break;
                    }}

                    // Closes the open cell, row and table for every switch outcome, including the
                    // generic asset-page message and types with no case.
                    @__w.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        ");
                    
            // Only the expiry warning gets the dismiss block. This page writes its markup and id
            // and nothing else, so no click handling happens here.
            if (featureType == LS.Enums.FeatureErrorType.LicenseNearExpiriy) {
                        @__w.Write("\r\n            <table id=\"closeLicenseWarning\">\r\n                <tr>\r\n                    <td>\r\n                        <img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/closesmall.png\" align=\"absbottom\" width=\"10\" height=\"10\" title=\"Dismiss\" />\r\n                        Hide and remind me in 30 days\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n        ");
                    }
                    // Closes the licenseWarning div opened at the start of this branch. The inline
                    // branch writes its own complete div.
                    @__w.Write("\r\n    </div>\r\n");

        }

        }
        
        /// <summary>
        /// Called during request processing after construction, so the static dependency list from
        /// the constructor is already set.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base call runs first, then the tree is built, so the render delegate is in place
            // before rendering.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Registers the shared list so a change to the page file invalidates this compiled
            // page.
            this.AddWrappedFileDependencies(global::ASP.featureerror_aspx.@__fileDependencies);
            // Request validation is disabled for this page, so query values reach the render code
            // as sent. Only "feature" and "assetpage" are read, and "feature" must parse as an
            // integer.
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }
        
        /// <summary>
        /// Returns a fixed constant, the same for every instance of this page type.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -631361171;
        }
        
        /// <summary>
        /// Delegates to the base page, which runs the full life cycle, including
        /// FrameworkInitialize and the render delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
