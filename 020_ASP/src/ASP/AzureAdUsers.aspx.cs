/*
 * Renders a dashboard widget that lists directory tenants taken from the base class's ViewModel,
 * each with a collapsible table of per-group user counts that link to a report. The first
 * constructor call stores the page's file dependencies in static fields. FrameworkInitialize then
 * builds the control tree, which hooks __Render__control1 as the page's render method, and
 * ProcessRequest hands each request to the base pipeline that drives both steps. Rendering turns
 * off caching, runs the View permission check, emits an inline jQuery script for expanding rows,
 * and then writes either a message or the table. Every id and class the script targets ends in
 * TabControlID, so script and markup must change together.
 */
namespace ASP
{
    using System;
    using System.Diagnostics;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"

    #line default
    #line hidden

    #line 1 "..\..\..\Widgets\AzureAdUsers.aspx"

    #line default
    #line hidden

    #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
    using LS;

    #line default
    #line hidden

    #line 18 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
    /// <summary>
    /// WidgetsAzureAdUsers supplies ViewModel and TabControlID. Implementing IHttpHandler lets this
    /// page serve a request directly through ProcessRequest.
    /// </summary>
    public class widgets_azureadusers_aspx : global::WidgetsAzureAdUsers, System.Web.IHttpHandler {
        
        #line hidden
        
        /// <summary>
        /// The dependency list is shared by every instance of this page type. The first constructor
        /// call fills it, and FrameworkInitialize attaches it to each instance.
        /// </summary>
        static object __fileDependencies;
        /// <summary>
        /// Set only after __fileDependencies is filled, so later constructor calls skip rebuilding
        /// the list.
        /// </summary>
        static bool __initialized;
        
        [DebuggerNonUserCode()]
        public widgets_azureadusers_aspx() {
            // Identifies the page by its app-relative path. The dependency list below names this
            // markup file together with its code file.
            this.AppRelativeVirtualPath = "~/Widgets/AzureAdUsers.aspx";
            if ((widgets_azureadusers_aspx.__initialized == false)) {
                string[] dependencies;
                // Both the markup and its code file are listed, so a change to either one counts
                // as a change to this page.
                dependencies = new string[] {
                        "~/Widgets/AzureAdUsers.aspx",
                        "~/Widgets/AzureAdUsers.aspx.cs"};
                widgets_azureadusers_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                widgets_azureadusers_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Configures the page object itself and adds no child controls. View state is switched
        /// off, culture is initialised, and rendering is routed to __Render__control1, which writes
        /// all markup straight to the writer.
        /// </summary>
        [DebuggerNonUserCode()]
        private void __BuildControlTree(widgets_azureadusers_aspx __ctrl) {
            #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            // No view state is saved, so the widget is rebuilt from ViewModel on every request and
            // no hidden state field is written.
            __ctrl.EnableViewState = false;
            
            #line default
            #line hidden
            this.InitializeCulture();
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole widget in one pass, in this order: headers, the permission check, the
        /// script, then either the empty-state message or the tenant table. parameterContainer is
        /// not used; every value comes from this page or from static LS helpers.
        /// </summary>
        [DebuggerNonUserCode()]
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            
            #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            Response.CacheControl = "no-cache"; Response.AddHeader("Pragma", "no-cache"); Response.Expires = -1;
            
            #line default
            #line hidden
            
            #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            // The View permission check runs before any markup reaches the writer, so whatever it
            // does to the response happens before the widget body is sent.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.View);
            
            #line default
            #line hidden
            __w.Write("\r\n\r\n<script nonce=\"");
            
            #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            // When a Content-Security-Policy lists a nonce, the browser runs an inline script only
            // if its nonce attribute matches that value. The attribute therefore has to carry the
            // nonce issued for this response.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            
            #line default
            #line hidden
            // The handlers are bound on document with a selector, so they also fire for elements
            // that appear after the script runs. Scoping the selector to the table id keeps the
            // clicks of each widget instance apart.
            __w.Write("\" type=\"text/javascript\">\r\n    $(document).on('click', \'#azureAdUserTenantWidget");
            
            #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.TabControlID));
            
            #line default
            #line hidden
            // jQuery's data() reads the attribute data-collapsed="true" as the boolean true, so
            // the first click on an expander takes this branch. The arrow image changes to
            // collapse.gif and the row's group table is shown.
            __w.Write(" .azureAdUserWidgetExpander\', function () {\r\n        if ($(this).data(\'collapsed\')) " +
                    "{\r\n            $(this).find(\'img:first-child\').attr(\'src\', \'");
            
            #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            // parents() climbs from the expander to its tenant row, and find() then picks the
            // hidden group table inside that row. Both class names end in TabControlID, so only
            // this widget's rows match.
            __w.Write("images/collapse.gif\');\r\n            $(this).parents(\".azureAdUserWidgetRow");
            
            #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.TabControlID));
            
            #line default
            #line hidden
            __w.Write("\").find(\".azureAdUserTenantWidgetDetail");
            
            #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.TabControlID));
            
            #line default
            #line hidden
            // On the next click the arrow goes back to expand.gif and the group table is hidden
            // again.
            __w.Write("\").show();\r\n        }\r\n        else {\r\n            $(this).find(\'img:first-child" +
                    "\').attr(\'src\', \'");
            
            #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            
            #line default
            #line hidden
            __w.Write("images/expand.gif\');\r\n            $(this).parents(\".azureAdUserWidgetRow");
            
            #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.TabControlID));
            
            #line default
            #line hidden
            __w.Write("\").find(\".azureAdUserTenantWidgetDetail");
            
            #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.TabControlID));
            
            #line default
            #line hidden
            // The stored flag is flipped after the branch so that it matches what is on screen:
            // true means hidden, false means shown. The show-all handler below reads this flag to
            // decide which expanders to click.
            __w.Write("\").hide();\r\n        }\r\n        $(this).data(\'collapsed\', !$(this).data(\'collapse" +
                    "d\'));\r\n    });\r\n\r\n    $(document).on(\'click\', \'#azureAdUserWidgetShowAll");
            
            #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.TabControlID));
            
            #line default
            #line hidden
            // preventDefault stops the href="#" link from jumping to the top of the page. The link
            // starts with data-collapsed="true", so its first click expands the rows.
            __w.Write("\', function (e) {\r\n        e.preventDefault();\r\n        if ($(this).data(\'collaps" +
                    "ed\')) {\r\n            $(\'#azureAdUserTenantWidget");
            
            #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.TabControlID));
            
            #line default
            #line hidden
            // Clicks only the expanders that are still collapsed, reusing the row handler so that
            // arrows and flags stay consistent. Example: if row A is open and rows B and C are
            // closed, only B and C are clicked, and all three end up open.
            __w.Write(" .azureAdUserWidgetExpander\').each(function () {\r\n                if ($(this).dat" +
                    "a(\'collapsed\')) $(this).trigger(\'click\');\r\n            });\r\n            $(this" +
                    ").html(\'Hide all\');\r\n        }\r\n        else {\r\n            $(\'#azureAdUserTena" +
                    "ntWidget");
            
            #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.TabControlID));
            
            #line default
            #line hidden
            // This is the reverse case: it clicks only the open expanders and puts back the "Show
            // all" label. The content div opened after the script caps its height at 300px and
            // scrolls beyond that.
            __w.Write(" .azureAdUserWidgetExpander\').each(function () {\r\n                if (!$(this).dat" +
                    "a(\'collapsed\')) $(this).trigger(\'click\');\r\n            });\r\n            $(this" +
                    ").html(\'Show all\');\r\n        }\r\n        $(this).data(\'collapsed\', !$(this).data(" +
                    "\'collapsed\'));\r\n    });\r\n</script>\r\n\r\n<div class=\"dragbox-content\" style=\"max" +
                    "-height: 300px; overflow-y:auto;\">\r\n    ");
            
            #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            // An empty tenant list gets a one-line message instead of the table, and the show-all
            // link is not written at all. Count is read directly, so ViewModel and its tenant list
            // must be set before rendering.
            if (this.ViewModel.AzureAdTenantUserAmounts.Count == 0) {
                
                #line default
                #line hidden
                __w.Write("\r\n            <div>No ");
                
                #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                // The label is a fixed literal, passed through HtmlEncode like every other value
                // this method writes.
                __w.Write(System.Web.HttpUtility.HtmlEncode("Microsoft Entra ID (Azure Active Directory)"));
                
                #line default
                #line hidden
                __w.Write(" Users.</div>\r\n    ");
                
                #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            }
            else {
                
                #line default
                #line hidden
                // The link's id ends in TabControlID so that it matches the show-all selector
                // bound in the script.
                __w.Write("\r\n            <a href=\"#\" id=\"azureAdUserWidgetShowAll");
                
                #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.TabControlID));
                
                #line default
                #line hidden
                // This table id is the scope that the expander handler and the show-all loop
                // search within.
                __w.Write("\" style=\"float: right; margin-right: 5px;\" data-collapsed=\"true\">Show all</a>\r\n    " +
                        "        <table id=\"azureAdUserTenantWidget");
                
                #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.TabControlID));
                
                #line default
                #line hidden
                __w.Write("\" width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"1\" style=\"margin-top: 5px;" +
                        "\">\r\n            ");
                
                #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                // Writes one outer row per tenant. Each row holds the expander cell and a cell
                // containing the tenant heading and its group table.
                foreach (var tenant in this.ViewModel.AzureAdTenantUserAmounts) {
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                    <tr class=\"azureAdUserWidgetRow");
                    
                    #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.TabControlID));
                    
                    #line default
                    #line hidden
                    // Each expander starts collapsed in both its data attribute and its expand.gif
                    // arrow, which matches the hidden group table written further down.
                    __w.Write("\">\r\n                        <td width=\"10\" align=\"left\" valign=\"top\">\r\n                         " +
                            "   <div class=\"azureAdUserWidgetExpander\" data-collapsed=\"true\" style=\"width: 35p" +
                            "x;\">\r\n                                <img height=\"9\" width=\"9\" style=\"padding-" +
                            "top:4px\" src=\"");
                    
                    #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                    // Image paths are built from PathPrefix followed by images/..., and are
                    // HTML-encoded because they sit inside a src attribute.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                    
                    #line default
                    #line hidden
                    __w.Write("images/expand.gif\" align=\"top\"> \r\n                                <img src=\"");
                    
                    #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                    
                    #line default
                    #line hidden
                    __w.Write("images/azureAd.png\" width=\"16\" height=\"16\" />\r\n                            </div> \r" +
                            "\n                        </td>\r\n                        <td align=\"left\" valig" +
                            "n=\"top\">\r\n                            <span class=\"bigt\">\r\n                   " +
                            "             ");
                    
                    #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                    // The heading reads as the name, a dash, then the id. Example: TenantName
                    // "Main" with id 7 is written as "Main - 7".
                    __w.Write(System.Web.HttpUtility.HtmlEncode(tenant.TenantName));
                    
                    #line default
                    #line hidden
                    __w.Write(" - ");
                    
                    #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(tenant.TenantId));
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                            </span><br/>\r\n                            <table cla" +
                            "ss=\"azureAdUserTenantWidgetDetail");
                    
                    #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.TabControlID));
                    
                    #line default
                    #line hidden
                    // display:none keeps the group table hidden until the expander handler calls
                    // show() on it.
                    __w.Write("\" border=\"0\" cellspacing=\"0\" cellpadding=\"1\" style=\"display: none;\">\r\n      " +
                            "                          ");
                    
                    #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                    // Writes one line per group in the tenant. Each line links to the users
                    // report, filtered by tenant id and group name.
                    foreach (var group in tenant.UserAmountsPerGroup) {
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                                    <tr>\r\n                               " +
                                "         <td>\r\n                                            <img src=\"");
                        
                        #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                        __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                        
                        #line default
                        #line hidden
                        __w.Write("images/group.png\" width=\"16\" height=\"16\" />\r\n                             " +
                                "           </td>\r\n                                        <td>\r\n            " +
                                "                                <a href=\"");
                        
                        #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                        __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                        
                        #line default
                        #line hidden
                        // The href sits inside an HTML attribute. Query values are therefore
                        // URL-encoded first and HTML-encoded second, and the & separators are
                        // written as &amp;.
                        __w.Write("Report/report.aspx?det=web50GetAzureAdUsersByTenantIdAndGroupName&amp;title=U" +
                                "sers in group ");
                        
                        #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                        // A null or empty GroupName becomes "(No group)" in the report title. The
                        // same test is repeated for the visible link text below.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(String.IsNullOrEmpty(group.GroupName) ? "(No group)" : group.GroupName));
                        
                        #line default
                        #line hidden
                        __w.Write(" from tenant ");
                        
                        #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                        // Worked example of the double encoding: a tenant name "R&D" becomes
                        // "R%26D" after UrlEncode, which HtmlEncode then leaves unchanged, so the
                        // href carries it as a single query value.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(tenant.TenantName)));
                        
                        #line default
                        #line hidden
                        __w.Write(" &amp;@TenantId=");
                        
                        #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                        __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(tenant.TenantId.ToString())));
                        
                        #line default
                        #line hidden
                        __w.Write("&amp;@GroupName=");
                        
                        #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                        // A null or empty GroupName produces an empty @GroupName value. The link
                        // then filters on an empty name, not on the "(No group)" text shown to the
                        // user.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(group.GroupName)));
                        
                        #line default
                        #line hidden
                        __w.Write("\">\r\n                                                ");
                        
                        #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                        __w.Write(System.Web.HttpUtility.HtmlEncode(String.IsNullOrEmpty(group.GroupName) ? "(No group)" : group.GroupName));
                        
                        #line default
                        #line hidden
                        __w.Write(" (");
                        
                        #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                        // The counts read as enabled over total. Example: Enabled 3 and Total 10
                        // are written as "(3/10 enabled)".
                        __w.Write(System.Web.HttpUtility.HtmlEncode(group.Enabled));
                        
                        #line default
                        #line hidden
                        __w.Write("/");
                        
                        #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                        __w.Write(System.Web.HttpUtility.HtmlEncode(group.Total));
                        
                        #line default
                        #line hidden
                        __w.Write(" enabled)\r\n                                            </a>\r\n            " +
                                "                            </td>\r\n                                     " +
                                "</tr>\r\n                                ");
                        
                        #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                    }
                    
                    #line default
                    #line hidden
                    // Closes the group table, then the cell and the tenant row that hold it.
                    __w.Write("\r\n                            </table>\r\n                            <br/" +
                            ">\r\n                        </td>\r\n                    </tr>\r\n            ");
                    
                    #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
                }
                
                #line default
                #line hidden
                // Closes the tenant table once every tenant has been written.
                __w.Write("\r\n            </table>\r\n    ");
                
                #line 1 "..\..\..\Widgets\AzureAdUsers.aspx.cs"
            }
            
            #line default
            #line hidden
            // Closes the scrolling content div that was opened before the empty check, so it is
            // written on both branches.
            __w.Write("\r\n</div>\r\n");
        }
        
        /// <summary>
        /// Builds the control tree first, which installs the render delegate, then attaches the
        /// shared dependency list. It then turns on request validation, so later reads of form,
        /// query string or cookie values are checked by ASP.NET.
        /// </summary>
        [DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(widgets_azureadusers_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a constant for this page type instead of computing a hash at run time.
        /// </summary>
        [DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1426583158;
        }
        
        /// <summary>
        /// Passes the request to the base page pipeline, which calls FrameworkInitialize and then
        /// renders through the delegate set in __BuildControlTree.
        /// </summary>
        [DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
