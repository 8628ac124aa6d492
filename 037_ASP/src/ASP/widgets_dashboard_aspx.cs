/*
 * Builds and renders a dashboard widget that lists alert reports grouped by priority. The
 * constructor records the page and code-behind files the page depends on, once per type.
 * FrameworkInitialize then builds the control tree, adds those dependencies and turns on request
 * validation. The tree holds one form with a page selector and a save button. A render delegate
 * replaces normal child rendering: it writes the surrounding markup, renders the form inside a
 * hidden edit panel, emits one table row per report in dsreports, and adds a script that sets the
 * widget title from the selected page.
 */
namespace ASP
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    public class widgets_dashboard_aspx : global::DashBoard, System.Web.IHttpHandler
    {
        /// <summary>
        /// Set by the first constructed instance, so the dependency list is built only once and
        /// then shared by every later instance through the static field below.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped form of the dependency paths, produced by GetWrappedFileDependencies
        /// and handed to AddWrappedFileDependencies in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public widgets_dashboard_aspx()
        {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/DashBoard.aspx";
            if ((ASP.widgets_dashboard_aspx.@__initialized == false))
            {
                dependencies = new string[2];
                dependencies[0] = "~/Widgets/DashBoard.aspx";
                dependencies[1] = "~/Widgets/DashBoard.aspx.cs";
                ASP.widgets_dashboard_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.widgets_dashboard_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Creates the page selector and stores it in SelectPage before configuring it. Items are
        /// bound elsewhere, and whatever source is bound must supply columns named pagename for the
        /// visible text and pageid for the value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlSelectPage()
        {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            // When an object activator is registered, the control comes from it so a container can
            // supply it; otherwise a plain instance is constructed. Each of the three control
            // builders in this class makes the same choice.
            if ((System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((System.Web.UI.WebControls.DropDownList)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.DropDownList))));
            }
            else
            {
                @__ctrl = new System.Web.UI.WebControls.DropDownList();
            }
            this.SelectPage = @__ctrl;
            // The skin is applied before the ID and other properties are set, so values assigned
            // below take precedence over skin values.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SelectPage";
            @__ctrl.DataTextField = "pagename";
            @__ctrl.DataValueField = "pageid";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the save button and exposes it through the save field. View state is off, so the
        /// button's own state is not carried between postbacks.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlsave()
        {
            System.Web.UI.WebControls.Button @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((System.Web.UI.WebControls.Button)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else
            {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.save = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "widgetssavebutton";
            @__ctrl.ID = "save";
            @__ctrl.EnableViewState = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the server form that holds the selector and button. Children are added in markup
        /// order, so the form's Controls collection reads: label text, SelectPage, line breaks,
        /// save, then trailing whitespace. Any index-based access to these children depends on that
        /// order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlWidgetForm()
        {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else
            {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.WidgetForm = @__ctrl;
            @__ctrl.ID = "WidgetForm";
            // Submissions from this form are directed at the window or frame named frmwidget
            // rather than the current one.
            @__ctrl.Target = "frmwidget";
            System.Web.UI.HtmlControls.HtmlForm @__parser1 = @__ctrl;
            System.Web.UI.LiteralControl @__ctrl1 = new System.Web.UI.LiteralControl();
            ((System.Web.UI.IParserAccessor)(@__parser1)).AddParsedSubObject(@__ctrl1);
            @__ctrl1.Text = "\r\n        Page:\r\n        ";
            System.Web.UI.HtmlControls.HtmlForm @__parser2 = @__ctrl;
            System.Web.UI.WebControls.DropDownList @__ctrl2 = this.@__BuildControlSelectPage();
            ((System.Web.UI.IParserAccessor)(@__parser2)).AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlForm @__parser3 = @__ctrl;
            System.Web.UI.LiteralControl @__ctrl3 = new System.Web.UI.LiteralControl();
            ((System.Web.UI.IParserAccessor)(@__parser3)).AddParsedSubObject(@__ctrl3);
            @__ctrl3.Text = "\r\n        <br />\r\n        <br class=\"clear\" />\r\n        ";
            System.Web.UI.HtmlControls.HtmlForm @__parser4 = @__ctrl;
            System.Web.UI.WebControls.Button @__ctrl4 = this.@__BuildControlsave();
            ((System.Web.UI.IParserAccessor)(@__parser4)).AddParsedSubObject(@__ctrl4);
            System.Web.UI.HtmlControls.HtmlForm @__parser5 = @__ctrl;
            System.Web.UI.LiteralControl @__ctrl5 = new System.Web.UI.LiteralControl();
            ((System.Web.UI.IParserAccessor)(@__parser5)).AddParsedSubObject(@__ctrl5);
            @__ctrl5.Text = "\r\n        ";
            return @__ctrl;
        }
        
        /// <summary>
        /// Configures the page itself as HTML in UTF-8, with view state and event validation both
        /// off, and initializes culture before any child control exists. The form becomes the
        /// page's only parsed child, which is why the render method can reach it as Controls[0].
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.widgets_dashboard_aspx @__ctrl)
        {
            @__ctrl.ContentType = "text/html";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControlWidgetForm();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            // From here on the page does not render its children by default; the delegate writes
            // all output and must render the form explicitly.
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole widget. Caching is disabled first, and the Reporting permission check
        /// runs before any markup is written. The report rows are then rendered from dsreports,
        /// with each row's status chosen from its Total and showcolor columns.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Reporting);
            
            @__w.Write("\r\n<div class=\"dragbox-content\">\r\n    <div class=\"editpanel\" style=\"display" +
                    ": none\">\r\n        <form>\r\n        </form>\r\n        ");
            
            // Controls[0] is the form added in the control tree; placing it inside the hidden edit
            // panel makes the selector and save button start out invisible.
            parameterContainer.Controls[0].RenderControl(@__w);
            
            @__w.Write("\r\n    </div>\r\n    <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\"" +
                    " width=\"100%\">\r\n        ");
            
            // isError and total are reset for every row. lastpriority starts at "0", so the first
            // row always opens a group unless its priority text is "0".
            bool isError;
            int priority = -1;
            string lastpriority = "0";
            
            string strServiceName = "";
            int total = 0;
            
            foreach (System.Data.DataRow row in dsreports.Rows)
            {
                // A group header is written each time the priority text differs from the previous
                // row's. Rows with priorities 1, 1, 2 produce two headers, while a sequence such
                // as 1, 2, 1 repeats the first label, so rows are expected to arrive ordered by
                // priority.
                if ((lastpriority != row["priority"].ToString()))
                {
                    lastpriority = row["priority"].ToString();
                    
                    @__w.Write("\r\n        <tr>\r\n            <td colspan=\"6\">\r\n                <table bor" +
                            "der=\"0\" cellspacing=\"0\" cellpadding=\"0\" width=\"100%\">\r\n                    ");
                    
                    if ((priority != -1))
                    {
                        
                        @__w.Write("\r\n                    <tr>\r\n                        <td>\r\n            " +
                                "                <img src=\"");
                           @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/space.gif\" width=\"5\" height=\"14\" />\r\n                        </" +
                                "td>\r\n                    </tr>\r\n                    ");
                    }
                    @__w.Write("\r\n                    <tr class=\"lef\">\r\n                        <td>\r\n      " +
                            "                      <table width=\"100%\" border=\"0\" cellpadding=\"1\" ce" +
                            "llspacing=\"0\">\r\n                                <tr>\r\n                         " +
                            "           <td>\r\n                                        <table w" +
                            "idth=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                  " +
                            "                          <tr>\r\n                                       " +
                            "         <td class=\"lijntje\">\r\n                                           " +
                            "         <span class=\"grr\">\r\n                                              " +
                            "          ");
                    // Only priorities 1 to 3 have labels; with no default case, any other number
                    // leaves the header span empty.
                    switch (System.Convert.ToInt32(row["priority"]))
                    {
                        case 1:
                            @__w.Write("High priority");
                            break;
                        case 2:
                            @__w.Write("Important");
                            break;
                        case 3:
                            @__w.Write("Informational");
                            break;
                    }
                    @__w.Write("\r\n                                                    </span>\r\n            " +
                            "                                    </td>\r\n                                  " +
                            "      </tr>\r\n                                        </table>\r\n           " +
                            "                         </td>\r\n                                </tr>\r\n " +
                            "                           </table>\r\n                        </td>\r\n       " +
                            "             </tr>\r\n                </table>\r\n            </td>\r\n        <" +
                            "/tr>\r\n        ");
                }
                // The row id joins rep_ with the HTML-encoded query name, tying each row element
                // to its report query.
                @__w.Write("\r\n        <tr id=\"rep_");
                   @__w.Write(HttpUtility.HtmlEncode(row["HomepageQuery"].ToString()));
                @__w.Write("\">\r\n            ");
                
                total = 0;
                isError = false;
                strServiceName = "";
                
                // The cast throws when Total is null or not an int, and a value of -1 is turned
                // into an exception on purpose. Both paths land in the catch and mark the row as
                // an error, so such a row shows the error link instead of a count.
                try
                {
                    total = ((int)(row["Total"]));
                    if ((total == -1))
                    {
                        throw new System.Exception("Error while opening report");
                    }
                    else
                    {
                        if ((strServiceName != ""))
                        {
                            isError = true;
                        }
                    }
                }
                catch
                {
                    isError = true;
                }
                if ((isError == false))
                {
                    // With showcolor set, a zero total shows the ok icon and a disabled link with
                    // (0). Any other total shows the nok icon, a link styled as errorr, and the
                    // count; for example, Total 3 renders nok.png and (3).
                    if (((bool)(row["showcolor"])))
                    {
                        if ((total == 0))
                        {
                            @__w.Write("\r\n            <td width=\"10\">\r\n                <img src=\"");
                               @__w.Write(LS.General.PathPrefix());
                            @__w.Write("images/ok.png\" width=\"10\" height=\"10\" hspace=\"4\" align=\"absbotto" +
                                    "m\" />\r\n            </td>\r\n            <td>\r\n                <a cla" +
                                    "ss=\"disabled\" href=\"");
                               @__w.Write(LS.General.PathPrefix());
                            @__w.Write("Report/report.aspx?det=");
                               // Query and title are URL-encoded for the link, while the visible
                               // title is HTML-encoded separately, because each lands in a
                               // different context.
                               @__w.Write(HttpUtility.UrlEncode(row["HomepageQuery"].ToString()));
                            @__w.Write("&amp;title=");
                               @__w.Write(HttpUtility.UrlEncode(row["HomepageTitle"].ToString()));
                            @__w.Write("\">\r\n                    ");
                               @__w.Write(HttpUtility.HtmlEncode(row["HomepageTitle"]));
                            @__w.Write("\r\n                </a><span class=\"lg\">(0)</span>\r\n            </" +
                                    "td>\r\n            ");
                        }
                        else
                        {
                            @__w.Write("\r\n            <td width=\"10\">\r\n                <img src=\"");
                               @__w.Write(LS.General.PathPrefix());
                            @__w.Write("images/nok.png\" width=\"10\" height=\"10\" hspace=\"4\"\r\n              " +
                                    "      align=\"absbottom\" />\r\n            </td>\r\n            <td>\r" +
                                    "\n                <a href=\"");
                               @__w.Write(LS.General.PathPrefix());
                            @__w.Write("Report/report.aspx?det=");
                               @__w.Write(HttpUtility.UrlEncode(row["HomepageQuery"].ToString()));
                            @__w.Write("&amp;title=");
                               @__w.Write(HttpUtility.UrlEncode(row["HomepageTitle"].ToString()));
                            @__w.Write("\"\r\n                    class=\"errorr\">\r\n                    ");
                               @__w.Write(HttpUtility.HtmlEncode(row["HomepageTitle"]));
                            @__w.Write("</a> <span class=\"lg\">(");
                               @__w.Write(total);
                            @__w.Write(")</span>\r\n            </td>\r\n            ");
                        }
                    }
                    else
                    {
                        // Without showcolor, every row gets the neutral button icon. The total
                        // only decides whether the link is marked disabled, and the count is
                        // printed even when it is zero.
                        @__w.Write("\r\n            <td width=\"10\">\r\n                <img src=\"");
                           @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/button.gif\" width=\"10\" height=\"10\" align=\"absbottom\"\r\n     " +
                                "               hspace=\"4\" />\r\n            </td>\r\n            <td>\r\n  " +
                                "              ");
                        if ((total == 0))
                        {
                            @__w.Write("\r\n                <a class=\"disabled\" href=\"");
                               @__w.Write(LS.General.PathPrefix());
                            @__w.Write("Report/report.aspx?det=");
                               @__w.Write(HttpUtility.UrlEncode(row["HomepageQuery"].ToString()));
                            @__w.Write("&amp;title=");
                               @__w.Write(HttpUtility.UrlEncode(row["HomepageTitle"].ToString()));
                            @__w.Write("\">\r\n                    ");
                               @__w.Write(HttpUtility.HtmlEncode(row["HomepageTitle"]));
                            @__w.Write("</a> <span class=\"lg\">(");
                               @__w.Write(total);
                            @__w.Write(")</span>\r\n                ");
                        }
                        else
                        {
                            @__w.Write("\r\n                <a href=\"");
                               @__w.Write(LS.General.PathPrefix());
                            @__w.Write("Report/report.aspx?det=");
                               @__w.Write(HttpUtility.UrlEncode(row["HomepageQuery"].ToString()));
                            @__w.Write("&amp;title=");
                               @__w.Write(HttpUtility.UrlEncode(row["HomepageTitle"].ToString()));
                            @__w.Write("\">\r\n                    ");
                               @__w.Write(HttpUtility.HtmlEncode(row["HomepageTitle"]));
                            @__w.Write("</a> <span class=\"lg\">(");
                               @__w.Write(total);
                            @__w.Write(")</span>\r\n                ");
                        }
                        @__w.Write("\r\n            </td>\r\n            ");
                    }
                }
                else
                {
                    // Error rows keep the link to the report but style it as both error and
                    // disabled, prefix the title with an error notice, and leave the count empty.
                    @__w.Write("\r\n            <td width=\"10\">\r\n                <img src=\"");
                       @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/nok.png\" width=\"10\" height=\"10\" align=\"absbottom\"\r\n             " +
                            "       hspace=\"4\" />\r\n            </td>\r\n            <td>\r\n                <" +
                            "a class=\"errorr disabled\" href=\"");
                       @__w.Write(LS.General.PathPrefix());
                    @__w.Write("Report/report.aspx?det=");
                       @__w.Write(HttpUtility.UrlEncode(row["HomepageQuery"].ToString()));
                    @__w.Write("&amp;title=");
                       @__w.Write(HttpUtility.UrlEncode(row["HomepageTitle"].ToString()));
                    @__w.Write("\">\r\n                    ##ERROR: Cannot open report\r\n                    ");
                       @__w.Write(HttpUtility.HtmlEncode(row["Homepagetitle"]));
                    @__w.Write("</a> <span class=\"lg\"></span>\r\n            </td>\r\n            ");
                }
                @__w.Write("\r\n        </tr>\r\n        ");
            }
            @__w.Write("\r\n    </table>\r\n    ");
            // The config link is written only for users holding the Configuration permission;
            // other users see the table alone.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Configuration)) {
                   @__w.Write("<div style=\"float: right\">\r\n          <a href=\"");
                      @__w.Write(LS.General.PathPrefix());
                   @__w.Write("configuration/Reports/\" class=\"sml\">config</a></div>\r\n    ");
                }
            // The inline script carries the per-request CSP nonce, HTML-encoded into the
            // attribute, so a content security policy requiring that nonce allows it to run.
            @__w.Write("\r\n</div>\r\n<style type=\"text/css\">\r\n    a.errorr\r\n    {\r\n        color: var" +
                    "(--text-danger);\r\n    }\r\n    a.errorr:hover\r\n    {\r\n        color: var(--tex" +
                    "t-danger-bright);\r\n    }\r\n</style>\r\n<script nonce=\"");
               @__w.Write(HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            // The script targets the element #WTitle plus TabControlID in the top-level window and
            // sets its text to the selected page. The page name is JavaScript-string-encoded so
            // quotes in it cannot break the string literal.
            @__w.Write("\" type=\"text/javascript\">\r\n    $(\'#WTitle");
               @__w.Write(TabControlID);
            @__w.Write("\', window.top.document).text(\" Alert Report: ");
               @__w.Write(HttpUtility.JavaScriptStringEncode(SelectPage.SelectedItem.ToString()));
            @__w.Write("\");\r\n</script>\r\n");
             // A value of -1 disables automatic refresh. Any other value is multiplied by 60
             // before being passed to AutoRefresh, so 5 becomes 300.
             if (AlertReportRefresh != -1) {
                   @__w.Write(this.AutoRefresh(AlertReportRefresh * 60));
                @__w.Write("\r\n");
            }
        }
        
        /// <summary>
        /// Runs before the page lifecycle in this order: base setup, the control tree, then file
        /// dependencies so edits to the listed files invalidate this page type. Request validation
        /// comes last and checks submitted values when the request collections are read.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.widgets_dashboard_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a constant that identifies this page type and stays the same for every instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            return 871068533;
        }
        
        /// <summary>
        /// Handler entry point that defers entirely to the base Page pipeline.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
