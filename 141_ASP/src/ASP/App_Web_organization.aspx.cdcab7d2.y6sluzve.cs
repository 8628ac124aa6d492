/*
 * Renders one section of a user's on-premises Active Directory tab, the organization details, as
 * HTML written straight to the output. The constructor records the page's path and, once per
 * process, stores its file dependencies in static fields. FrameworkInitialize then builds a
 * control tree with no child controls, attaches those dependencies and turns on request
 * validation. At render time __Render__control1 writes a header with an icon and the last scan
 * time, one table row per non-empty organization field plus a manager link, and finally runs the
 * subordinates page for the user named in the request.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using LS;
    using LS.Enums;
    
    
    /// <summary>
    /// Page handler whose rendering reads AdUser and Organization from its base class
    /// User_Tabs_OnPremisesAd_Organization; implementing IHttpHandler lets the runtime serve it
    /// directly.
    /// </summary>
    public class user_tabs_onpremisesad_organization_aspx : User_Tabs_OnPremisesAd_Organization, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by all instances: once set, later instances skip building the
        /// dependency list.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the result of GetWrappedFileDependencies from the first constructed instance;
        /// FrameworkInitialize hands it to AddWrappedFileDependencies for every instance.
        /// </summary>
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public user_tabs_onpremisesad_organization_aspx() {
            string[] dependencies;
            // Set on every instance, before the one-time check, because the path belongs to each
            // page object.
            this.AppRelativeVirtualPath = "~/User/Tabs/OnPremisesAd/Organization.aspx";
            // Only the first instance computes the dependencies; later ones reuse the stored
            // value.
            if ((ASP.user_tabs_onpremisesad_organization_aspx.@__initialized == false)) {
                dependencies = new string[2];
                // The markup file and its code file are the two dependencies recorded for this
                // page.
                dependencies[0] = "~/User/Tabs/OnPremisesAd/Organization.aspx";
                dependencies[1] = "~/User/Tabs/OnPremisesAd/Organization.aspx.cs";
                ASP.user_tabs_onpremisesad_organization_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.user_tabs_onpremisesad_organization_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.user_tabs_onpremisesad_organization_aspx @__ctrl) {
            // View state is switched off for the whole page, so nothing rendered here is carried
            // across postbacks.
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            // The page has no child controls; all of its output comes from this render delegate.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole tab: an outer div, a header bar, an optional field table and the
        /// subordinates section, in that order.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<div data-parent-id=\"");
            // Both enum values are cast to int, so the data-parent-id and data-id attributes carry
            // numbers that identify the tab and this section.
            @__w.Write(HttpUtility.HtmlEncode((int)UserDataTab.OnPremisesAd));
            @__w.Write("\" data-id=\"");
            @__w.Write(HttpUtility.HtmlEncode((int)OnPremisesAdUserDataType.OrganizationInformation));
            @__w.Write("\" class=\"userdataTab\">\r\n    <div class=\"cbar\" style=\"margin-left: 0px; margin-" +
                    "bottom: 0px; margin-top: -1px;\">\r\n        <img src=\"");
            // The icon path is built as PathPrefix() + "images/" + the icon name for the
            // organization section.
            @__w.Write(General.PathPrefix());
            @__w.Write("images/");
            @__w.Write(HttpUtility.HtmlEncode(OnPremisesAdUserDataTypeMethods.GetIcon(OnPremisesAdUserDataType.OrganizationInformation)));
            @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;\r\n      " +
                    "  Active Directory Organization Information\r\n        <span id=\"lastuserscan\" class" +
                    "=\"lastuserscan\">\r\n            ");
            // The scan time appears only when AdUser is non-null and LastChanged has a value;
            // otherwise the lastuserscan span is written empty.
            if (AdUser != null)
            {
                if (AdUser.LastChanged.HasValue)
                {
                    @__w.Write("\r\n                &nbsp;-&nbsp;\r\n                Last scan attempt:&nbsp;");
                    // Formatted with the current user's DateTimeFormat pattern and HTML-encoded.
                    @__w.Write(HttpUtility.HtmlEncode(AdUser.LastChanged.Value.ToString(LS.User.Current().DateTimeFormat)));
                    @__w.Write("\r\n            ");
                }
            }
            @__w.Write("\r\n        </span>\r\n    </div>\r\n    ");
            // When Organization is null, the table and the subordinates section are skipped,
            // leaving only the header and the closing div.
            if (Organization != null)
            {
                @__w.Write("\r\n        <div class=\"inline-block\">\r\n            <table width=\"100%\" border=\"0\" " +
                        "cellpadding=\"2\" cellspacing=\"0\" class=\"tabTable\">   \r\n                ");
                // Each field gets a row only when it is non-null and non-empty, so missing fields
                // leave no blank rows.
                if (!string.IsNullOrEmpty(Organization.Company))
                {
                    @__w.Write("\r\n                    <tr>\r\n                        <td width=\"90\" align=\"right\" valign=\"top\"><strong>Company:</" +
                            "strong>&nbsp;</td>\r\n                        <td align=\"left\" class=\"stippel" +
                            "\" style=\"white-space: wrap;max-width:300px\">\r\n                            <a " +
                            "href=\"");
                    @__w.Write(General.PathPrefix());
                    // Company appears twice in the link, once in the report title and once as the
                    // @company parameter, each URL-encoded; the ampersands are written as &amp;
                    // because they sit inside an HTML attribute.
                    @__w.Write("Report/report.aspx?det=web50findbycompany&amp;title=Users in company ");
                    @__w.Write(HttpUtility.UrlEncode(Organization.Company));
                    @__w.Write("&amp;@company=");
                    @__w.Write(HttpUtility.UrlEncode(Organization.Company));
                    @__w.Write("\"> ");
                    // The link text is HTML-encoded, while the parts inside href are URL-encoded.
                    @__w.Write(HttpUtility.HtmlEncode(Organization.Company));
                    @__w.Write("</a>\r\n                        </td>\r\n                    </tr>\r\n                ");
                }
                if (!string.IsNullOrEmpty(Organization.Division))
                {
                    @__w.Write("\r\n                    <tr>\r\n                        <td width=\"90\" align=\"right\" valign=\"top\"><strong>Division:" +
                            "</strong>&nbsp;</td>\r\n                        <td align=\"left\" class=\"stippel\"" +
                            ">\r\n                            ");
                    @__w.Write(HttpUtility.HtmlEncode(Organization.Division));
                    @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                ");
                }
                // This row checks only Department, so an empty Company still produces the link,
                // with the company parts of the title and parameters left empty.
                if (!string.IsNullOrEmpty(Organization.Department))
                {
                    @__w.Write("\r\n                    <tr>\r\n                        <td width=\"90\" align=\"right\" valign=\"top\"><strong>Department" +
                            ":</strong>&nbsp;</td>\r\n                        <td align=\"left\" class=\"stippel" +
                            "\" style=\"white-space: wrap; max-width:300px\">\r\n                            <a" +
                            " href=\"");
                    @__w.Write(General.PathPrefix());
                    // The title reads "Users in " followed by company and department separated by
                    // a space, and the link passes both values as @company and @department
                    // parameters.
                    @__w.Write("Report/report.aspx?det=web50findbycompanyanddepartment&amp;title=Users in ");
                    @__w.Write(HttpUtility.UrlEncode(Organization.Company));
                    @__w.Write(" ");
                    @__w.Write(HttpUtility.UrlEncode(Organization.Department));
                    @__w.Write("&amp;@company=");
                    @__w.Write(HttpUtility.UrlEncode(Organization.Company));
                    @__w.Write("&amp;@department=");
                    @__w.Write(HttpUtility.UrlEncode(Organization.Department));
                    @__w.Write("\">");
                    @__w.Write(HttpUtility.HtmlEncode(Organization.Department));
                    @__w.Write("</a>\r\n                        </td>\r\n                    </tr>\r\n                ");
                }
                if (!string.IsNullOrEmpty(Organization.Office))
                {
                    @__w.Write("\r\n                    <tr>\r\n                        <td width=\"90\" align=\"right\" valign=\"top\"><strong>Office:" +
                            "</strong>&nbsp;</td>\r\n                        <td align=\"left\" class=\"stippel\"" +
                            ">\r\n                            ");
                    @__w.Write(HttpUtility.HtmlEncode(Organization.Office));
                    @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                ");
                }
                if (!string.IsNullOrEmpty(Organization.Title))
                {
                    @__w.Write("\r\n                    <tr>\r\n                        <td width=\"90\" align=\"right\" valign=\"top\"><strong>Title:</" +
                            "strong>&nbsp;</td>\r\n                        <td align=\"left\" class=\"stippel" +
                            "\">\r\n                            ");
                    @__w.Write(HttpUtility.HtmlEncode(Organization.Title));
                    @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                ");
                }
                if (!string.IsNullOrEmpty(Organization.EmployeeId))
                {
                    @__w.Write("\r\n                    <tr>\r\n                        <td width=\"90\" align=\"right\" valign=\"top\" style=\"white-space:" +
                            " nowrap;\"><strong>Employee ID:</strong>&nbsp;</td>\r\n                        <td al" +
                            "ign=\"left\" class=\"stippel\">\r\n                            ");
                    @__w.Write(HttpUtility.HtmlEncode(Organization.EmployeeId));
                    @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                ");
                }
                if (!string.IsNullOrEmpty(Organization.EmployeeNumber))
                {
                    @__w.Write("\r\n                    <tr>\r\n                        <td width=\"90\" align=\"right\" valign=\"top\" style=\"white-space:" +
                            " nowrap;\"><strong>Employee number:</strong>&nbsp;</td>\r\n                        <" +
                            "td align=\"left\" class=\"stippel\">\r\n                            ");
                    @__w.Write(HttpUtility.HtmlEncode(Organization.EmployeeNumber));
                    @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                ");
                }
                if (!string.IsNullOrEmpty(Organization.EmployeeType))
                {
                    @__w.Write("\r\n                    <tr>\r\n                        <td width=\"90\" align=\"right\" valign=\"top\" style=\"white-space:" +
                            " nowrap;\"><strong>Employee type:</strong>&nbsp;</td>\r\n                        <td" +
                            " align=\"left\" class=\"stippel\">\r\n                            ");
                    @__w.Write(HttpUtility.HtmlEncode(Organization.EmployeeType));
                    @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                ");
                }
                // The manager row needs both domain and username to be non-empty; the display name
                // alone is not enough.
                if (!string.IsNullOrEmpty(Organization.ManagerUserdomain) && !string.IsNullOrEmpty(Organization.ManagerUsername))
                {
                    @__w.Write("\r\n                    <tr>\r\n                        <td align=\"right\" valign=\"top\" style=\"white-space:" +
                            " nowrap;\"><strong>Direct manager:</strong>&nbsp;</td>\r\n                        <t" +
                            "d align=\"left\" class=\"stippel\">\r\n                            ");
                    // The link is shown unless the domain is exactly ".." and the username is
                    // exactly "Unauthenticated" at once; for example, domain ".." with username
                    // "jdoe" still gets a link.
                    if (!Organization.ManagerUserdomain.Equals("..") || !Organization.ManagerUsername.Equals("Unauthenticated"))
                    {
                        @__w.Write("\r\n                                <a class=\"popup userpopup\" rel=\"u||");
                        // The rel value has the form u||domain||username; each part is URL-encoded
                        // and then HTML-encoded because it sits inside an attribute.
                        @__w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(Organization.ManagerUserdomain)));
                        @__w.Write("||");
                        @__w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(Organization.ManagerUsername)));
                        @__w.Write("\" href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("user.aspx?username=");
                        @__w.Write(HttpUtility.UrlEncode(Organization.ManagerUsername));
                        @__w.Write("&amp;userdomain=");
                        @__w.Write(HttpUtility.UrlEncode(Organization.ManagerUserdomain));
                        @__w.Write("\">\r\n                                    ");
                        @__w.Write(HttpUtility.HtmlEncode(string.IsNullOrEmpty(Organization.ManagerDisplayname) ? Organization.ManagerUserdomain + @"\" + Organization.ManagerUsername : Organization.ManagerDisplayname));
                        @__w.Write("\r\n                                </a>\r\n                            ");
                    }
                    else
                    {
                        // Reached only for the ".." / "Unauthenticated" pair, which is labelled as
                        // the built-in admin.
                        @__w.Write("\r\n                                <span>Built-in Admin</span>;\r\n                            ");
                    }
                    @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                ");
                }
                @__w.Write("\r\n            </table>\r\n        </div>\r\n        ");
                // Runs only when Organization is non-null; it executes the subordinates page
                // through Server.Execute, passing userdomain and username from the current
                // request, URL-encoded.
                this.Server.Execute(General.PathPrefix() + "User/Tabs/SubPages/Subordinates.aspx?userdomain=" + HttpUtility.UrlEncode(this.Request["userdomain"]) + "&username=" + HttpUtility.UrlEncode(this.Request["username"]));
            }
            @__w.Write("\r\n    <br />\r\n</div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.user_tabs_onpremisesad_organization_aspx.@__fileDependencies);
            // Turns on validation of the request collections, so later reads such as
            // Request["username"] while rendering are checked.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed number as this page type's hash code rather than computing one.
            return -1962993123;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
