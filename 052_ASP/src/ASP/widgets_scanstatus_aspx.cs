/*
 * Renders a scan status panel with one row per scan server, showing availability and the
 * in-process and queued counts for two kinds of work. Below that it shows the database size,
 * license expiry notes for administrators, optional warnings and the AutoRefresh output. Only one
 * render delegate is set and no child controls are built, so all markup comes from
 * __Render__control1. The data it shows (DsScanqueue, Used, Totalsize, Free, Barsize, Barcolor,
 * license, SiteMode and the two warning flags) is not declared here and is read from the base
 * class. The inherited Serverdown field is overwritten for each server row during rendering.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Net.NetworkInformation;
    using LS;
    using Permission = LS.Enums.Permission;
    using LicenseStatus = LS.LicenseStatus;

    /// <summary>
    /// DsScanqueue must hold the servername, cpuInprocess, cpuinqueue, IPInprocess and IPInqueue
    /// columns, because each row reads all five by name.
    /// </summary>
    public class widgets_scanstatus_aspx : global::Widgets_scanstatus, System.Web.IHttpHandler {

        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControlTree(widgets_scanstatus_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Writes the header row with the server column and two icon columns, then one row per
        /// server, and then the size, license and warning sections.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            __w.Write("\r\n<div class=\"dragbox-content\">\r\n    <div style=\"display: inline-block; vertical-align: top;\">\r\n" +
                "    <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\" style=\"margin-right: 10px; margin-bottom: 5px;\">\r\n" +
                "        <tr>\r\n            <td class=\"lijntje\">&nbsp;\r\n                \r\n            </td>\r\n" +
                "            <td class=\"lijntje\">\r\n                <strong>Server</strong>\r\n            </td>\r\n" +
                "            <td align=\"right\" class=\"lijntje\">\r\n                <img src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/comp.gif\" alt=\"\" width=\"16\" height=\"16\" hspace=\"4\" />\r\n            </td>\r\n" +
                "            <td align=\"right\" class=\"lijntje\">\r\n                <img src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/network16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"4\" />\r\n            </td>\r\n        </tr>\r\n        ");
            // This flag becomes true if any row is down and never resets, so the troubleshooting
            // link at the end appears if even one server is unavailable.
            bool isServersDown = false;
            foreach (System.Data.DataRow row in DsScanqueue.Rows) {
                // ServiceDown is called once per row and its result is reused three times in that
                // row. After the loop, Serverdown holds the last row's value.
                Serverdown = General.ServiceDown(row["servername"].ToString());
                if (Serverdown) {
                    isServersDown = true;
                }
                __w.Write("\r\n        <tr>\r\n            <td width=\"18\" align=\"center\">\r\n                ");
                if (Serverdown) {
                    __w.Write("\r\n                <img src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/nok.png\" width=\"10\" height=\"10\" />\r\n                ");
                } else if (row["cpuInprocess"].ToString() != "0" || row["IPInprocess"].ToString() != "0") {
                    __w.Write("\r\n                <img src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/scanning.gif\" alt=\"\" width=\"16\" height=\"11\" align=\"absbottom\" class=\"scanimage\"/>\r\n                ");
                } else {
                    __w.Write("<img src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/idle.png\" alt=\"\" width=\"16\" height=\"11\" align=\"absbottom\" class=\"scanimage\"/>\r\n                ");
                }
                __w.Write("\r\n            </td>\r\n            <td>\r\n                ");
                // The server name is HTML-encoded here, although the lookup above used the raw
                // name.
                __w.Write(HttpUtility.HtmlEncode(row["servername"].ToString()));
                __w.Write("&nbsp;\r\n            </td>\r\n            ");
                // A down server gets a single cell spanning both count columns with "Unavailable",
                // so its counts are not shown.
                if (Serverdown) {
                    __w.Write("<td class=\"lef2\" colspan=\"2\">\r\n                  <span class=\"rred\">Unavailable</span>\r\n              </td>\r\n            ");
                } else {
                    __w.Write("\r\n            <td class=\"lef2\">\r\n                &nbsp;");
                    // Each cell shows the in-process count followed by the queued count in grey
                    // parentheses, for example 3 (12).
                    __w.Write(HttpUtility.HtmlEncode(row["cpuInprocess"].ToString()));
                    __w.Write("\r\n                <span class=\"lgr\">(");
                    __w.Write(HttpUtility.HtmlEncode(row["cpuinqueue"].ToString()));
                    __w.Write(")</span>&nbsp;\r\n            </td>\r\n            <td class=\"lef2\">\r\n                &nbsp;");
                    __w.Write(HttpUtility.HtmlEncode(row["IPInprocess"].ToString()));
                    __w.Write("\r\n                <span class=\"lgr\">(");
                    __w.Write(HttpUtility.HtmlEncode(row["IPInqueue"].ToString()));
                    __w.Write(")</span>&nbsp;\r\n            </td>\r\n            ");
                }
                __w.Write("\r\n        </tr>\r\n        ");
            }
            // The server table is closed in both branches. A zero Used value skips the whole
            // database size section.
            if (Used != 0) {
                __w.Write("\r\n        </table>\r\n        </div>\r\n        <div style=\"padding-left: 5px; margin-bottom: 5px;display: inline-block\">\r\n" +
                    "            <p style=\"margin: 0px;\"><b>Database size:</b></p>\r\n            ");
                // When a total size is known, a bar image Barsize pixels wide and named after
                // Barcolor is drawn, followed by a line such as "300 MB free of 2048 MB".
                // Otherwise only the used amount is shown, for example 512MB.
                if (Totalsize > 0) {
                    __w.Write("\r\n            <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\" style=\"margin-left: 5px;\">\r\n" +
                        "                <tr>\r\n                    <td width=\"18\" align=\"center\">\r\n                        <img src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/database_SQL.png\" width=\"16\" height=\"16\" />\r\n                    </td>\r\n" +
                        "                    <td colspan=\"5\">\r\n" +
                        "                        <table width=\"140\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\">\r\n" +
                        "                            <tbody>\r\n                                <tr>\r\n" +
                        "                                    <td style=\"border-top: solid 1px #b2b2b2; border-bottom: solid 1px #8c8c8c; border-left: solid 1px #b2b2b2;\r\n" +
                        "                                        border-right: solid 1px #b2b2b2;\">\r\n" +
                        "                                        <img height=\"9\" width=\"");
                    __w.Write(HttpUtility.HtmlEncode((object)Barsize));
                    __w.Write("\" src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(Barcolor);
                    __w.Write(".png\">\r\n                                    </td>\r\n                                </tr>\r\n" +
                        "                            </tbody>\r\n                        </table>\r\n                    </td>\r\n" +
                        "                </tr>\r\n                <tr>\r\n                    <td align=\"center\">&nbsp;\r\n                \r\n" +
                        "                    </td>\r\n                    <td colspan=\"5\">\r\n                        ");
                    __w.Write(HttpUtility.HtmlEncode((object)Free));
                    __w.Write("\r\n                        MB free of\r\n                        ");
                    __w.Write(HttpUtility.HtmlEncode((object)Totalsize));
                    __w.Write("\r\n                        MB\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n            ");
                } else {
                    __w.Write(HttpUtility.HtmlEncode((object)Used));
                    __w.Write("MB  \r\n               ");
                }
                __w.Write("\r\n        </div>\r\n        ");
            } else {
                __w.Write("\r\n            </table>\r\n        ");
            }
            __w.Write("\r\n    <div>\r\n        ");
            // The license section appears only for users in the Administration role.
            if (LS.User.Current().IsInRole(Permission.Administration)) {
                // Any status other than Valid shows the free-version note and the upgrade link.
                if (license.Status != LicenseStatus.Valid) {
                    __w.Write("\r\n                <span class=\"rred\">Free version: </span>\r\n                <img src=\"");
                    __w.Write(General.PathPrefix());
                    __w.Write("images/hand.png\" align=\"absbottom\" />\r\n" +
                        "                <a href=\"https://www.vendor.example/pricing\" target=\"_blank\">Upgrade now</a>   \r\n            ");
                } else {
                    // A valid license whose end date is more than 7 days away writes nothing.
                    // Within 7 days, and also after the end date, the expiry date is shown in red
                    // using the user's date format.
                    if (license.Validto <= DateTime.Now.AddDays(7)) {
                        __w.Write("\r\n                    <br />\r\n                    ");
                        // Outside the default site mode, the license display name and "Version."
                        // appear above the expiry line.
                        if (SiteMode != LS.Enums.SiteMode.Default) {
                            __w.Write(license.DisplayName);
                            __w.Write("\r\n                        Version.<br />\r\n                    ");
                        }
                        __w.Write("\r\n                    License expires:\r\n                    ");
                        if (license.Validto <= DateTime.Now.AddDays(7)) {
                            __w.Write("\r\n                        <span class=\"rred\">\r\n                            ");
                            __w.Write(license.Validto.ToString(LS.User.Current().DateFormat));
                            __w.Write("\r\n                        </span><br />\r\n                        ");
                            // A grace period of 10 days follows Validto. For example, if Validto
                            // was 12 days ago, Validto plus 10 days is 2 days ago and "License
                            // disabled" is shown. If Validto is 3 days from now, "Working till"
                            // shows the date 13 days from now.
                            if (license.Validto.AddDays(10) < DateTime.Now) {
                                __w.Write("\r\n                            <span class=\"rred\"><b>License disabled<br /></b></span>\r\n                        ");
                            } else {
                                __w.Write("\r\n                            Working till:\r\n                            ");
                                __w.Write(license.Validto.AddDays(10).ToString(LS.User.Current().DateFormat));
                                __w.Write("\r\n                        ");
                            }
                        } else {
                            __w.Write(license.Validto.ToString(LS.User.Current().DateFormat));
                            __w.Write("\r\n                    ");
                        }
                    }
                }
            }
            // ShowSizeWarning and AssetRecommedation are independent, so both notes can appear
            // together with the down-server note.
            if (ShowSizeWarning) {
                __w.Write("<br /><br />\r\n        <em><strong><span style=\"color:#F00\">Your database has nearly reac" +
                    "hed your database server's built-in size limit.</span></strong> SQL LocalDB and" +
                    " SQL Express databases are limited in size by Microsoft.<br />\r\n            Info" +
                    "rmation on resolving this issue can be found in <a href=\"https://community.vendor" +
                    ".example/t5/troubleshooting-your/clearing-tables-to-free-up-space-and-improve" +
                    "-performance/ta-p/64359\" target=\"_blank\">this knowledge base article</a>.</em>" +
                    "\r\n        ");
            }
            if (AssetRecommedation) {
                __w.Write("<br /><br />\r\n        <em>Your database has over 1,000 assets. We recommend moving your" +
                    " database to the free SQL Server Express for better performance.\r\n            Mig" +
                    "ration steps can be found in <a href=\"https://community.vendor.example/t5/main" +
                    "tenance/move-your-database-from-sql-compact-to-sql-server/ta-p/64307\" " +
                    "target=\"_blank\">this knowledge base article</a>.</em>\r\n        ");
            }
            // Set by the row loop above when at least one server reported as down.
            if (isServersDown) {
                __w.Write("<br /><br />\r\n        <div><em>Not sure why your server is unavailable? Check out <a href=" +
                    "\"https://community.vendor.example/t5/troubleshooting-your/scanserver-down-unava" +
                    "ilable-or-scanning-server-not-listed-in-web-console/ta-p/64405\" target=\"_blank\"" +
                    ">this knowledge base article</a>.</em></div>\r\n        ");
            }
            __w.Write("\r\n    </div>\r\n    ");
            // Appends whatever AutoRefresh returns for argument 10 as the last part of the widget
            // content.
            __w.Write(AutoRefresh(10));
            __w.Write("\r\n</div>\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            __BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public override int GetTypeHashCode() {
            return 491313547; }

        [System.Diagnostics.DebuggerNonUserCode]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public widgets_scanstatus_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/ScanStatus.aspx";
            if ((global::ASP.widgets_scanstatus_aspx.__initialized == false)) {
                dependencies = new string[] {
                        "~/Widgets/ScanStatus.aspx",
                        "~/Widgets/scanstatus.aspx.cs"};
                global::ASP.widgets_scanstatus_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.widgets_scanstatus_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Set once __fileDependencies has been filled.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// The shared dependency list that FrameworkInitialize registers on each request.
        /// </summary>
        private static object __fileDependencies;
    }
}
