/*
 * Renders the ChromeOS section of an asset summary page as HTML table rows, reading the device,
 * its last user and an annotated-user lookup from the inherited properties ChromeOsEntity,
 * ChromeOsLastUser and UserData. The constructor records the page's virtual path and, for the
 * first instance only, builds the list of markup and code-behind files the page depends on.
 * FrameworkInitialize then builds the control tree, registers those dependencies and turns on
 * request validation. The control tree adds no child controls: a single render delegate writes all
 * output straight to the HtmlTextWriter, emitting only the rows whose source values are present.
 */
using System.Web;

namespace ASP {
public class asset_summary_chromeossummarydata_aspx: global::Asset_Summary_ChromeOsSummaryData, IHttpHandler {
    
    /// <summary>
    /// Static guard so the dependency list is built only by the first constructed instance; later
    /// instances reuse the stored result.
    /// </summary>
    private static bool @__initialized;
    
    /// <summary>
    /// Shared by all instances; it is set in the constructor and read by FrameworkInitialize, so a
    /// constructor must have run before any initialization registers dependencies.
    /// </summary>
    private static object @__fileDependencies;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public asset_summary_chromeossummarydata_aspx() {
        this.AppRelativeVirtualPath = "~/Asset/Summary/ChromeOsSummaryData.aspx";
        if (asset_summary_chromeossummarydata_aspx.@__initialized == false) {
            string[] dependencies = new string[2];
            dependencies[0] = "~/Asset/Summary/ChromeOsSummaryData.aspx";
            dependencies[1] = "~/Asset/Summary/ChromeOsSummaryData.aspx.cs";
            asset_summary_chromeossummarydata_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
            asset_summary_chromeossummarydata_aspx.@__initialized = true;
        }
    }
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(asset_summary_chromeossummarydata_aspx @__ctrl) {
        // With view state off, no state for this page is carried in the hidden view state field
        // between requests; culture is set up before the render delegate is attached.
        @__ctrl.EnableViewState = false;
        this.InitializeCulture();
        // All output of the page comes from this delegate, which replaces normal child-control
        // rendering.
        @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
    }
    
    /// <summary>
    /// Emits nothing at all when ChromeOsEntity is null; otherwise writes the header row, then the
    /// last-user and annotated-user rows, then one summary row per populated field in a fixed
    /// order.
    /// </summary>
    private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
        if (ChromeOsEntity != null) {
            @__w.Write(LS.WS.AssetPageActions.MakeSummaryHeaderRow("ChromeOS", false, 2, "", "", "", ""));
            @__w.Write("\r\n    ");
            
            // The last-user row needs a non-null ChromeOsLastUser; inside it, the presence of both
            // domain and username chooses between a linked avatar and a plain email.
            if (ChromeOsLastUser != null) {
                @__w.Write("\r\n        <tr>\r\n            <td align=\"right\" valign=\"top\" style=\"white-space: nowrap\"><b>Last user:</b>&nbsp;</td>\r\n  " +
                        "          <td align=\"left\" style=\"white-space: wrap;max-width:300px; word-break: break-al" +
                        "l;\" >\r\n                ");
                
                // Both parts must be non-empty; a user with username "jdoe" but an empty domain
                // falls to the else branch and shows only the HTML-encoded email beside the
                // generic user icon.
                if (!string.IsNullOrEmpty(ChromeOsLastUser.Userdomain) && !string.IsNullOrEmpty(ChromeOsLastUser.Username)) {
                    @__w.Write("\r\n                    <img src=\"Thumbnail.aspx?user=");
                    // Values placed in query strings are URL-encoded, and the ampersands between
                    // parameters are written as &amp; because they sit inside an HTML attribute.
                    @__w.Write(HttpUtility.UrlEncode(ChromeOsLastUser.Username));
                    @__w.Write("&amp;domain=");
                    @__w.Write(HttpUtility.UrlEncode(ChromeOsLastUser.Userdomain));
                    @__w.Write("&amp;size=16");
                    // The version text is appended directly after size=16 inside the src
                    // attribute, so whatever it returns becomes part of the thumbnail query
                    // string.
                    @__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", ChromeOsLastUser.Userdomain, ChromeOsLastUser.Username));
                    @__w.Write("\" alt=\"\" border=\"0\" class=\"avatar\" style=\"border: 0px;\" align=\"absbottom\" width=" +
                            "\"16\" height=\"16\"/>\r\n                    <a href=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("user.aspx?username=");
                    @__w.Write(HttpUtility.UrlEncode(ChromeOsLastUser.Username));
                    @__w.Write("&amp;userdomain=");
                    @__w.Write(HttpUtility.UrlEncode(ChromeOsLastUser.Userdomain));
                    // The rel value is "u||" followed by the URL-encoded domain, "||" and the
                    // URL-encoded username; domain comes first here, while the href lists the
                    // username first.
                    @__w.Write("\" class=\"popup\" rel=\"u||");
                    @__w.Write(HttpUtility.UrlEncode(ChromeOsLastUser.Userdomain));
                    @__w.Write("||");
                    @__w.Write(HttpUtility.UrlEncode(ChromeOsLastUser.Username));
                    @__w.Write("\" style=\"color: var(--text-link);\">\r\n                        ");
                    // Only an exact empty string falls back to domain and username joined by a
                    // backslash; for example, domain CORP and user jdoe display as CORP\jdoe. The
                    // result is HTML-encoded as one string.
                    @__w.Write(HttpUtility.HtmlEncode(ChromeOsLastUser.Displayname != "" ? ChromeOsLastUser.Displayname : ChromeOsLastUser.Userdomain + "\\" + ChromeOsLastUser.Username));
                    @__w.Write("\r\n                    </a>\r\n                ");
                }
                else {
                    @__w.Write("\r\n                    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/user.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n             " +
                            "       ");
                    @__w.Write(HttpUtility.HtmlEncode(ChromeOsLastUser.Email));
                    @__w.Write("\r\n                ");
                }
                
                @__w.Write("\r\n            </td>\r\n        </tr>\r\n    ");
            }
            
            // The row is shown whenever the entity has AnnotatedUser text, but the avatar and link
            // are built from the first row of UserData using its ChromeUsername, ChromeUserdomain
            // and ChromeDisplayname columns.
            if (!string.IsNullOrEmpty(ChromeOsEntity.AnnotatedUser)) {
                @__w.Write("\r\n        <tr>\r\n            <td align=\"right\" valign=\"top\" style=\"white-space: nowrap\">" +
                        "<b>Annotated user:</b>&nbsp;</td>\r\n            <td align=\"left\" class=\"stippel\"" +
                        " style=\"white-space: wrap;max-width:300px; word-break: break-all;\" >\r\n              " +
                        "  ");
                
                // Rows.Count is tested first so Rows[0] is read only when a row exists; with no
                // row, or an empty domain or username in it, the else branch prints the raw
                // AnnotatedUser text instead.
                if (UserData.Rows.Count > 0 && !string.IsNullOrEmpty(UserData.Rows[0]["ChromeUserdomain"].ToString()) && !string.IsNullOrEmpty(UserData.Rows[0]["ChromeUsername"].ToString())) {
                    @__w.Write("\r\n                    <img src=\"Thumbnail.aspx?user=");
                    @__w.Write(HttpUtility.UrlEncode(UserData.Rows[0]["ChromeUsername"].ToString()));
                    @__w.Write("&amp;domain=");
                    @__w.Write(HttpUtility.UrlEncode(UserData.Rows[0]["ChromeUserdomain"].ToString()));
                    @__w.Write("&amp;size=16");
                    @__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", UserData.Rows[0]["ChromeUserdomain"].ToString(), UserData.Rows[0]["ChromeUsername"].ToString()));
                    @__w.Write("\" alt=\"\" border=\"0\" class=\"avatar\" style=\"border: 0px;\" align=\"absbottom\" width=" +
                            "\"16\" height=\"16\"/>\r\n                    <a href=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("user.aspx?username=");
                    @__w.Write(HttpUtility.UrlEncode(UserData.Rows[0]["ChromeUsername"].ToString()));
                    @__w.Write("&amp;userdomain=");
                    @__w.Write(HttpUtility.UrlEncode(UserData.Rows[0]["ChromeUserdomain"].ToString()));
                    @__w.Write("\" class=\"popup\" rel=\"u||");
                    @__w.Write(HttpUtility.UrlEncode(UserData.Rows[0]["ChromeUserdomain"].ToString()));
                    @__w.Write("||");
                    @__w.Write(HttpUtility.UrlEncode(UserData.Rows[0]["ChromeUsername"].ToString()));
                    @__w.Write("\" style=\"color: var(--text-link);\">\r\n                        ");
                    
                    // An empty display name falls back to domain, a literal backslash and
                    // username, each part HTML-encoded on its own.
                    if (UserData.Rows[0]["ChromeDisplayname"].ToString() != "") {
                        @__w.Write(HttpUtility.HtmlEncode(UserData.Rows[0]["ChromeDisplayname"]));
                        @__w.Write("\r\n                        ");
                    } else {
                        @__w.Write(HttpUtility.HtmlEncode(UserData.Rows[0]["ChromeUserdomain"]));
                        @__w.Write("\\");
                        @__w.Write(HttpUtility.HtmlEncode(UserData.Rows[0]["ChromeUsername"].ToString()));
                        @__w.Write("\r\n                        ");
                    }
                    
                    @__w.Write("\r\n                    </a>\r\n                ");
                }
                else {
                    @__w.Write("\r\n                    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/user.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n             " +
                            "       ");
                    // Without a usable lookup row, the entity's own AnnotatedUser value is shown,
                    // HTML-encoded, with no link.
                    @__w.Write(HttpUtility.HtmlEncode(ChromeOsEntity.AnnotatedUser));
                    @__w.Write("\r\n                ");
                }
                
                @__w.Write("\r\n            </td>\r\n        </tr>\r\n    ");
            }
            
            // Each following block adds its row only when the string is non-empty or the nullable
            // value is set, so missing data leaves out the row rather than showing a blank one.
            if (!string.IsNullOrEmpty(ChromeOsEntity.FirmwareVersion)) {
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
        Title = "Firmware version",
        Data = ChromeOsEntity.FirmwareVersion,
        Icon = "version.png"
    }));
                @__w.Write("\r\n    ");
            }
            
            if (!string.IsNullOrEmpty(ChromeOsEntity.OsVersion)) {
                // The OS version row links to a report filtered on that version, passed
                // URL-encoded both in the report title and as @version; for example, version 114.0
                // yields a title ending in "OS%20version%20114.0" and @version=114.0.
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
        Title = "OS version",
        Data = ChromeOsEntity.OsVersion,
        Url = LS.General.PathPrefix() + 
              "Report/report.aspx?det=web50getbychromeososversion&title=All%20Chrome%20OS%20assets%20with%20OS%20version%20" + HttpUtility.UrlEncode(ChromeOsEntity.OsVersion) + "&@version=" + HttpUtility.UrlEncode(ChromeOsEntity.OsVersion),
        Icon = "ChromeOs16.png"}));
                @__w.Write("\r\n    ");
            }
            
            if (!string.IsNullOrEmpty(ChromeOsEntity.PlatformVersion)) {
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
        Title = "Platform version",
        Data = ChromeOsEntity.PlatformVersion,
        Icon = "ChromeOs16.png"
    }));
                @__w.Write("\r\n    ");
            }
            
            if (!string.IsNullOrEmpty(ChromeOsEntity.BootMode)) {
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
        Title = "Boot mode",
        Data = ChromeOsEntity.BootMode,
        Icon = "boot.png"
    }));
                @__w.Write("\r\n    ");
            }
            
            if (!string.IsNullOrEmpty(ChromeOsEntity.Meid)) {
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
        Title = "MEID",
        Data = ChromeOsEntity.Meid,
        Icon = "barcode.png"
    }));
                @__w.Write("\r\n    ");
            }
            
            // Dates use the current user's DateTimeFormat, so the same timestamp can read
            // differently for different users; LS.User.Current() is called again for each date
            // row.
            if (ChromeOsEntity.LastEnrollmentTime.HasValue) {
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
        Title = "Last enrollment",
        Data = ChromeOsEntity.LastEnrollmentTime.Value.ToString(LS.User.Current().DateTimeFormat),
        Icon = "calendar-select.png"
    }));
                @__w.Write("\r\n    ");
            }
            
            if (ChromeOsEntity.LastSync.HasValue) {
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
        Title = "Last sync",
        Data = ChromeOsEntity.LastSync.Value.ToString(LS.User.Current().DateTimeFormat),
        Icon = "arrow_refresh.png"
    }));
                @__w.Write("\r\n    ");
            }
            
            if (!string.IsNullOrEmpty(ChromeOsEntity.Notes)) {
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
        Title = "Notes",
        Data = ChromeOsEntity.Notes,
        Icon = "pencil.png"
    }));
                @__w.Write("\r\n    ");
            }
            
            if (!string.IsNullOrEmpty(ChromeOsEntity.Status)) {
                // Only this row sets Id, besides linking to a report filtered on the URL-encoded
                // status that appears both in the title and as @status.
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
        Id = "ChromeOsDeviceStatusSummaryRow",
        Title = "Device status",
        Data = ChromeOsEntity.Status,
        Url = LS.General.PathPrefix() + 
              "Report/report.aspx?det=web50getbychromeosstatus&title=All%20Chrome%20OS%20assets%20with%20the%20status%20" + HttpUtility.UrlEncode(ChromeOsEntity.Status) + "&@status=" + HttpUtility.UrlEncode(ChromeOsEntity.Status)
    }));
                @__w.Write("\r\n    ");
            }
            
            if (!string.IsNullOrEmpty(ChromeOsEntity.OrgUnitPath)) {
                // Unlike the version and status links, the OU report title is just the URL-encoded
                // org unit path, which is also passed as @ou.
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
        Title = "OU",
        Data = ChromeOsEntity.OrgUnitPath,
        Url = LS.General.PathPrefix() + 
              "Report/report.aspx?det=web50getbychromeosou&title=" + HttpUtility.UrlEncode(ChromeOsEntity.OrgUnitPath) + "&@ou=" + HttpUtility.UrlEncode(ChromeOsEntity.OrgUnitPath)}));
                @__w.Write("\r\n    ");
            }
            
            // DeviceId passes string.IsNullOrEmpty, so it is already a string and ToString yields
            // the same text.
            if (!string.IsNullOrEmpty(ChromeOsEntity.DeviceId)) {
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
        Title = "Device ID",
        Data = ChromeOsEntity.DeviceId.ToString()
    }));
                @__w.Write("\r\n    ");
            }
            
            if (!string.IsNullOrEmpty(ChromeOsEntity.OrderNumber)) {
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
        Title = "Order number",
        Data = ChromeOsEntity.OrderNumber
    }));
                @__w.Write("\r\n    ");
            }
            
            if (ChromeOsEntity.SupportEndDate.HasValue) {
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
        Title = "Support end date",
        Data = ChromeOsEntity.SupportEndDate.Value.ToString(LS.User.Current().DateTimeFormat)}));
                @__w.Write("\r\n    ");
            }
            
            // A null WillAutoRenew hides the row; true and false are shown as "yes" and "no".
            if (ChromeOsEntity.WillAutoRenew.HasValue) {
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
        Title = "Will auto renew",
        Data = ChromeOsEntity.WillAutoRenew.Value ? "yes" : "no" }));
                @__w.Write("\r\n    ");
            }
        }
    }
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.@__BuildControlTree(this);
        this.AddWrappedFileDependencies(asset_summary_chromeossummarydata_aspx.@__fileDependencies);
        this.Request.ValidateInput();
    }
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetTypeHashCode() {
        return -879922402;
    }
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override void ProcessRequest(HttpContext context) {
        base.ProcessRequest(context);
    }
}
}
