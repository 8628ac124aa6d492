/*
 * Renders a widget listing companies with their enabled and total user counts, two companies per
 * table row, each with a collapsible list of departments linking to user reports. The render
 * method fetches the company totals once and then runs a department query for each company, so one
 * request makes one query plus one more per company. An inline jQuery script toggles each
 * department list and toggles all of them through a show-all link. On page load it folds the
 * two-column layout into one column when the table is wider than its container.
 */
namespace ASP
{
    using System.Diagnostics;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    #line 36 "..\..\..\Widgets\UserDepartments.aspx"
    
    /// <summary>
    /// LS.BaseControl supplies TabControlID. Implementing both session interfaces gives the page
    /// read-only session access.
    /// </summary>
    public class widgets_userdepartments_aspx : LS.BaseControl, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        #line hidden
        
        /// <summary>
        /// Filled by the first constructor call and shared by every instance of this page type.
        /// </summary>
        static object __fileDependencies;
        /// <summary>
        /// Guards the one-time fill of __fileDependencies.
        /// </summary>
        static bool __initialized;
        
        [DebuggerNonUserCode()]
        public widgets_userdepartments_aspx() {
            this.AppRelativeVirtualPath = "~/Widgets/UserDepartments.aspx";
            if ((widgets_userdepartments_aspx.__initialized == false)) {
                string[] dependencies;
                dependencies = new string[] {
                        "~/Widgets/UserDepartments.aspx"};
                widgets_userdepartments_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                widgets_userdepartments_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Gives typed access to the current request's profile, cast to DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Gives typed access to the current application object, cast to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Sets the encoding, view state and event validation on the page, then routes rendering to
        /// __Render__control1. No child controls are added.
        /// </summary>
        [DebuggerNonUserCode()]
        private void __BuildControlTree(widgets_userdepartments_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            
            #line 1 "..\..\..\Widgets\UserDepartments.aspx.cs"
            __ctrl.EnableViewState = false;
            
            #line default
            #line hidden
            
            #line 36 "..\..\..\Widgets\UserDepartments.aspx"
            __ctrl.EnableEventValidation = false;
            
            #line default
            #line hidden
            this.InitializeCulture();
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        [DebuggerNonUserCode()]
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            
            #line 1 "..\..\..\Widgets\UserDepartments.aspx.cs"
            Response.CacheControl = "no-cache"; Response.AddHeader("Pragma", "no-cache"); Response.Expires = -1;
            
            #line default
            #line hidden
            
            #line 1 "..\..\..\Widgets\UserDepartments.aspx.cs"
            // The View permission check runs before any query or markup.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.View);
            
            #line default
            #line hidden
            
            #line 2 "..\..\..\Widgets\UserDepartments.aspx.cs"
            // cs holds one row per company. x holds the department rows of the company being
            // written and is reused for every company.
            global::System.Data.DataTable cs = default(global::System.Data.DataTable);
            
            #line default
            #line hidden
            
            #line 2 "..\..\..\Widgets\UserDepartments.aspx.cs"
            global::System.Data.DataTable x = default(global::System.Data.DataTable);
            
            #line default
            #line hidden
            
            #line 2 "..\..\..\Widgets\UserDepartments.aspx.cs"
            // The company totals come back with the company, Enabled and Total columns that the
            // loop below reads.
            cs = LS.DB.ExecuteObject("web50companytotal", true);
            
            #line default
            #line hidden
            
            #line 1 "..\..\..\Widgets\UserDepartments.aspx.cs"
            // i counts the companies written so far; its parity decides where table rows open and
            // close.
            int i = 0;
            
            #line default
            #line hidden
            
            #line 1 "..\..\..\Widgets\UserDepartments.aspx.cs"
            // x starts as an empty table so that x.Reset() is valid for the first company.
            x = new System.Data.DataTable();
            
            #line default
            #line hidden
            __w.Write("\r\n<script nonce=\"");
            
            #line 37 "..\..\..\Widgets\UserDepartments.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\">\r\n    $(document).on(\'click\', \'#userdepwidget");
            
            #line 38 "..\..\..\Widgets\UserDepartments.aspx"
            // Expander clicks are delegated from document and scoped to this widget's table id.
            __w.Write(this.TabControlID);
            
            #line default
            #line hidden
            // The data-collapsed attribute is absent at first, so attr() returns undefined, which
            // is != '0', and the first click expands the list. The value '0' means open and '1'
            // means closed.
            __w.Write(" .userdepwidgetexpander\', function () {\r\n        if ($(this).attr(\'data-collapsed\'" +
                    ") != \'0\') {\r\n            $(this).attr(\'data-collapsed\', \'0\');\r\n            $(this" +
                    ").find(\'img:first-child\').attr(\'src\', \'");
            
            #line 40 "..\..\..\Widgets\UserDepartments.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // parent() is the expander's cell, next() is the company cell beside it, and find('>
            // table') is that cell's direct child department table. The two cells must keep this
            // layout for show and hide to work.
            __w.Write("images/collapse.gif\');\r\n            $(this).parent().next().find(\'> table\').show" +
                    "();\r\n        }\r\n        else {\r\n            $(this).attr(\'data-collapsed\', \'1\')" +
                    ";\r\n            $(this).find(\'img:first-child\').attr(\'src\', \'");
            
            #line 44 "..\..\..\Widgets\UserDepartments.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Collapsing puts expand.gif back and hides the department table. On page load, if the
            // table is wider than its parent, each row's third and fourth cells, which belong to
            // the second company, are moved into new rows.
            __w.Write("images/expand.gif\');\r\n            $(this).parent().next().find(\'> table\').hide" +
                    "();\r\n        }\r\n    });\r\n\r\n    $(document).ready(function () {\r\n        if ($(" +
                    "\'#userdepwidget");
            
            #line 50 "..\..\..\Widgets\UserDepartments.aspx"
            __w.Write(this.TabControlID);
            
            #line default
            #line hidden
            __w.Write("\').width() > $(\'#userdepwidget");
            
            #line 50 "..\..\..\Widgets\UserDepartments.aspx"
            __w.Write(this.TabControlID);
            
            #line default
            #line hidden
            __w.Write("\').parent().width()) {\r\n            var rows = \'\';\r\n\r\n            $(\'#userdepwidget" +
                    "");
            
            #line 53 "..\..\..\Widgets\UserDepartments.aspx"
            __w.Write(this.TabControlID);
            
            #line default
            #line hidden
            // The moved cells go after every existing row. Example: companies A, B, C and D render
            // as rows (A B) and (C D), and after folding they appear in the order A, C, B, D.
            __w.Write(" .userdepwidgetrow\').each(function () {\r\n                rows += \'<tr><td width=\"35" +
                    "\" align=\"left\" valign=\"top\">\' + $(this).find(\'> td:nth-child(3)\').html() + \'</t" +
                    "d>\';\r\n                rows += \'<td align=\"left\" valign=\"top\">\' + $(this).find(" +
                    "\'> td:nth-child(4)\').html() + \'</td></tr>\';\r\n                $(this).find(\'> td:nt" +
                    "h-child(4)\').remove();\r\n                $(this).find(\'> td:nth-child(3)\').remove(" +
                    ");\r\n            });\r\n            $(\'#userdepwidget");
            
            #line 58 "..\..\..\Widgets\UserDepartments.aspx"
            __w.Write(this.TabControlID);
            
            #line default
            #line hidden
            __w.Write(" > tbody\').append(rows);\r\n        }\r\n    });\r\n\r\n    $(document).on(\'click\', \'#" +
                    "userdepwidgetshow");
            
            #line 61 "..\..\..\Widgets\UserDepartments.aspx"
            // The show-all link decides by its own label instead of a stored flag. While it reads
            // "Show all" it expands every closed list and then switches to "Hide all".
            __w.Write(this.TabControlID);
            
            #line default
            #line hidden
            __w.Write("\', function (e) {\r\n        e.preventDefault();\r\n        if ($(this).html() == \'S" +
                    "how all\') {\r\n            $(\'#userdepwidget");
            
            #line 63 "..\..\..\Widgets\UserDepartments.aspx"
            __w.Write(this.TabControlID);
            
            #line default
            #line hidden
            // Only expanders not marked '0' are clicked, so lists that are already open stay open.
            __w.Write(" .userdepwidgetexpander\').each(function () {\r\n                if ($(this).attr(\'" +
                    "data-collapsed\') != \'0\') $(this).trigger(\'click\');\r\n            });\r\n         " +
                    "   $(this).html(\'Hide all\');\r\n        }\r\n        else {\r\n            $(\'#use" +
                    "rdepwidget");
            
            #line 67 "..\..\..\Widgets\UserDepartments.aspx"
            __w.Write(this.TabControlID);
            
            #line default
            #line hidden
            // The "Hide all" case clicks only the open expanders and then puts back the "Show all"
            // label.
            __w.Write(" .userdepwidgetexpander\').each(function () {\r\n                if ($(this).attr(\'" +
                    "data-collapsed\') == \'0\') $(this).trigger(\'click\');\r\n            });\r\n        " +
                    "    $(this).html(\'Show all\');\r\n        }\r\n    });\r\n</script>\r\n\r\n<div class=\"" +
                    "dragbox-content\">\r\n    <a href=\"#\" id=\"userdepwidgetshow");
            
            #line 72 "..\..\..\Widgets\UserDepartments.aspx"
            __w.Write(this.TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" style=\"float: right; margin-right: 5px;\">Show all</a>\r\n    <table width=\"100%\"" +
                    " border=\"0\" cellpadding=\"1\" cellspacing=\"1\"  id=\"userdepwidget");
            
            #line 73 "..\..\..\Widgets\UserDepartments.aspx"
            __w.Write(this.TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" style=\"margin-top: 5px;\">\r\n        ");
            
            #line 74 "..\..\..\Widgets\UserDepartments.aspx"
            // Reset before the loop so that the first company opens a row.
            i = 0;
            
            #line default
            #line hidden
            
            #line 75 "..\..\..\Widgets\UserDepartments.aspx"
            foreach(System.Data.DataRow dr in cs.Rows) {
                
                #line default
                #line hidden
                
                #line 76 "..\..\..\Widgets\UserDepartments.aspx"
                // An even i opens a row, and the odd-i test further down closes it, so companies
                // pair up. Example: five companies give rows (1,2) and (3,4), then a last row
                // holding only company 5.
                if (i % 2 == 0) {
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n        <tr class=\"userdepwidgetrow\">\r\n            ");
                    
                    #line 78 "..\..\..\Widgets\UserDepartments.aspx"
                }
                
                #line default
                #line hidden
                // Each company writes two cells: the expander cell, then the cell with its name,
                // counts and departments. The second company in a row therefore owns the third and
                // fourth cells, which the load script moves.
                __w.Write("\r\n            <td width=\"10\" align=\"left\" valign=\"top\">\r\n                <div " +
                        "class=\"userdepwidgetexpander\" style=\"width: 35px;\">\r\n                    <img " +
                        "height=\"9\" width=\"9\" style=\"padding-top:4px\" src=\"");
                
                #line 81 "..\..\..\Widgets\UserDepartments.aspx"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/expand.gif\" align=\"top\"> \r\n                    <img src=\"");
                
                #line 82 "..\..\..\Widgets\UserDepartments.aspx"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/company.png\" width=\"16\" height=\"16\" />\r\n                </div> \r\n       " +
                        "     </td>\r\n            <td align=\"left\" valign=\"top\">\r\n                <spa" +
                        "n class=\"bigt\"><a href=\"");
                
                #line 86 "..\..\..\Widgets\UserDepartments.aspx"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                // The report title is "Users in company " followed by the URL-encoded name, and
                // the same encoded name is the @company filter.
                __w.Write("Report/report.aspx?det=web50findbycompany&amp;title=Users in company ");
                
                #line 86 "..\..\..\Widgets\UserDepartments.aspx"
                __w.Write(System.Web.HttpUtility.UrlEncode(dr["company"].ToString()));
                
                #line default
                #line hidden
                __w.Write("&amp;@company=");
                
                #line 86 "..\..\..\Widgets\UserDepartments.aspx"
                __w.Write(System.Web.HttpUtility.UrlEncode(dr["company"].ToString()));
                
                #line default
                #line hidden
                __w.Write("\">\r\n                    ");
                
                #line 87 "..\..\..\Widgets\UserDepartments.aspx"
                // An empty name, which includes a DBNull value because it prints as empty, shows
                // "Blank company". The link still filters on the empty value.
                if (dr["company"].ToString() == "") {
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                    Blank company\r\n                    ");
                    
                    #line 89 "..\..\..\Widgets\UserDepartments.aspx"
                } else {
                    
                    #line default
                    #line hidden
                    
                    #line 90 "..\..\..\Widgets\UserDepartments.aspx"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dr["company"]));
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                    ");
                    
                    #line 91 "..\..\..\Widgets\UserDepartments.aspx"
                }
                
                #line default
                #line hidden
                __w.Write("\r\n                </a><span class=\"lg\">(");
                
                #line 92 "..\..\..\Widgets\UserDepartments.aspx"
                // The counts read as enabled over total. Example: "(4/9 Enabled)".
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Enabled"]));
                
                #line default
                #line hidden
                __w.Write("/");
                
                #line 92 "..\..\..\Widgets\UserDepartments.aspx"
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["Total"]));
                
                #line default
                #line hidden
                __w.Write(" Enabled)</span></span><br />\r\n                ");
                
                #line 93 "..\..\..\Widgets\UserDepartments.aspx"
                // Reset removes the previous company's rows and columns. If the query below fails,
                // no departments from the last company are listed under this one.
                x.Reset();
                
                #line default
                #line hidden
                
                #line 94 "..\..\..\Widgets\UserDepartments.aspx"
                try
                {
                    
                    #line default
                    #line hidden
                    
                    #line 95 "..\..\..\Widgets\UserDepartments.aspx"
                    // If the department query throws, the catch discards the exception and x stays
                    // the reset, empty table. The company then gets an empty hidden department
                    // table and rendering continues.
                    x = LS.DB.ExecuteObject("web50getdepartments", true, LS.DB.NewDBParameter("@company", dr["company"].ToString()));
                    
                    #line default
                    #line hidden
                    
                    #line 96 "..\..\..\Widgets\UserDepartments.aspx"
                            }
                catch
                {
                }
                
                #line default
                #line hidden
                // display:none hides the departments until the expander handler shows this table.
                // The table must stay a direct child of the company cell for that lookup.
                __w.Write("\r\n                <table border=\"0\" cellspacing=\"0\" cellpadding=\"1\"  style=\"di" +
                        "splay: none;\">\r\n                    ");
                
                #line 98 "..\..\..\Widgets\UserDepartments.aspx"
                // Writes one row per department returned for this company.
                foreach(System.Data.DataRow drx in x.Rows) {
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                    <tr>\r\n                        <td>\r\n                  " +
                            "          <img src=\"");
                    
                    #line 101 "..\..\..\Widgets\UserDepartments.aspx"
                    __w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    __w.Write("images/department.png\" width=\"16\" height=\"16\" />\r\n                       " +
                            " </td>\r\n                        <td>\r\n                            <a href=\"");
                    
                    #line 104 "..\..\..\Widgets\UserDepartments.aspx"
                    __w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    // The title joins the company and department names with a space, both
                    // URL-encoded. Example: "North" and "IT Ops" give "Users in North IT+Ops",
                    // which decodes to "Users in North IT Ops".
                    __w.Write("Report/report.aspx?det=web50findbycompanyanddepartment&amp;title=Users in ");
                    
                    #line 104 "..\..\..\Widgets\UserDepartments.aspx"
                    __w.Write(System.Web.HttpUtility.UrlEncode(dr["company"].ToString()));
                    
                    #line default
                    #line hidden
                    __w.Write(" ");
                    
                    #line 104 "..\..\..\Widgets\UserDepartments.aspx"
                    __w.Write(System.Web.HttpUtility.UrlEncode(drx["department"].ToString()));
                    
                    #line default
                    #line hidden
                    __w.Write("&amp;@company=");
                    
                    #line 104 "..\..\..\Widgets\UserDepartments.aspx"
                    __w.Write(System.Web.HttpUtility.UrlEncode(dr["company"].ToString()));
                    
                    #line default
                    #line hidden
                    __w.Write("&amp;@department=");
                    
                    #line 104 "..\..\..\Widgets\UserDepartments.aspx"
                    __w.Write(System.Web.HttpUtility.UrlEncode(drx["department"].ToString()));
                    
                    #line default
                    #line hidden
                    __w.Write("\">\r\n                                ");
                    
                    #line 105 "..\..\..\Widgets\UserDepartments.aspx"
                    // An empty department shows "Blank department", while its link still filters
                    // on the empty value.
                    if (drx["department"].ToString() == "") {
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                                Blank department\r\n               " +
                                "                 ");
                        
                        #line 107 "..\..\..\Widgets\UserDepartments.aspx"
                    } else {
                        
                        #line default
                        #line hidden
                        
                        #line 108 "..\..\..\Widgets\UserDepartments.aspx"
                        __w.Write(System.Web.HttpUtility.HtmlEncode(drx["department"]));
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                                ");
                        
                        #line 109 "..\..\..\Widgets\UserDepartments.aspx"
                    }
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n                            </a><span class=\"lg\">(");
                    
                    #line 110 "..\..\..\Widgets\UserDepartments.aspx"
                    // Department counts read as "(Enabled/Total)", without the word Enabled that
                    // the company line carries.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(drx["Enabled"]));
                    
                    #line default
                    #line hidden
                    __w.Write("/");
                    
                    #line 110 "..\..\..\Widgets\UserDepartments.aspx"
                    __w.Write(System.Web.HttpUtility.HtmlEncode(drx["Total"]));
                    
                    #line default
                    #line hidden
                    __w.Write(")</span>\r\n                        </td>\r\n                    </t" +
                            "r>\r\n                    ");
                    
                    #line 113 "..\..\..\Widgets\UserDepartments.aspx"
                }
                
                #line default
                #line hidden
                // Closes the department table and the company cell.
                __w.Write("\r\n                </table>\r\n                <br />\r\n            </td>\r\n   " +
                        "         ");
                
                #line 117 "..\..\..\Widgets\UserDepartments.aspx"
                // An odd i closes the row that the previous company opened.
                if (i % 2 == 1) {
                    
                    #line default
                    #line hidden
                    __w.Write("\r\n        </tr>\r\n        ");
                    
                    #line 119 "..\..\..\Widgets\UserDepartments.aspx"
                }
                
                #line default
                #line hidden
                
                #line 120 "..\..\..\Widgets\UserDepartments.aspx"
                // i is incremented after the close test, so the next company sees the correct
                // parity.
                i += 1;
                
                #line default
                #line hidden
                
                #line 121 "..\..\..\Widgets\UserDepartments.aspx"
            }
            
            #line default
            #line hidden
            // Closes the company table and the content div.
            __w.Write("\r\n    </table>\r\n</div>\r\n");
            
            #line 123 "..\..\..\Widgets\UserDepartments.aspx"
            // Drops the reference to the last department table once rendering is done.
            x = null;
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Builds the control tree, attaches the shared dependency list, and then enables request
        /// validation for later reads of form, query string and cookie values.
        /// </summary>
        [DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(widgets_userdepartments_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a constant for this page type instead of computing a hash at run time.
        /// </summary>
        [DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1783877905;
        }
        
        /// <summary>
        /// Passes the request to the base pipeline, which calls FrameworkInitialize and then
        /// renders through the delegate set in __BuildControlTree.
        /// </summary>
        [DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
