/*
 * Renders the active-agents widget as one HTML fragment: a jQuery script, a search box and a table
 * with one row per entry in ActiveAgents.Rows. Each row holds a 20-pixel avatar and either a
 * profile link or a plain name. FrameworkInitialize builds the control tree, and that step
 * installs __Render__control1 as the render delegate, so all output comes from that method rather
 * than from child controls. The static fields keep the wrapped file dependencies once for the
 * whole type. Every element id and jQuery selector carries the TabControlID suffix, so the script
 * only touches this instance's elements.
 */
namespace ASP {
    using System.Data;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    
    /// <summary>
    /// TabControlID, ActiveAgents and AutoRefresh are not declared here and come from the
    /// Widgets_ActiveAgents base. This class adds only the page setup and the code that writes the
    /// markup.
    /// </summary>
    public class widgets_activeagents_aspx : global::Widgets_ActiveAgents {
        
        /// <summary>
        /// The first instance to be constructed sets this flag after it wraps the dependency list.
        /// Every later instance skips that work and reuses __fileDependencies.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped form of the dependency paths, shared by all instances. The constructor
        /// fills it, and FrameworkInitialize adds it to each instance, which works because
        /// construction always finishes before initialization.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_activeagents_aspx() {
            // Set on every instance, unlike the static dependency list, because each page object
            // must report the virtual path it serves.
            this.AppRelativeVirtualPath = "~/Widgets/ActiveAgents.aspx";
            if ((global::ASP.widgets_activeagents_aspx.@__initialized == false)) {
                // Both the page file and its code file are listed, so both count as dependencies
                // of this page type.
                string[] fileDependencies = new string[] {
                        "~/Widgets/ActiveAgents.aspx",
                        "~/Widgets/ActiveAgents.aspx.cs"};
                global::ASP.widgets_activeagents_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.widgets_activeagents_aspx.@__initialized = true;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.widgets_activeagents_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, nothing from earlier requests is carried back, so every render
            // rebuilds the table from ActiveAgents. Event validation is also turned off for this
            // page.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // After this call the page's whole output comes from __Render__control1, with no child
            // controls involved.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes literal markup interleaved with values. Many JavaScript statements and HTML
        /// attributes are split across several Write calls, so any edit to one literal must keep
        /// its neighbours consistent.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // On document ready, an agents table with no child elements means the server loop
            // wrote no rows. In that case the search box's container is hidden and a single
            // message row is appended instead.
            @__w.Write("\r\n\r\n<div class=\"dragbox-content\">\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function() {\r\n\r\n            if ($(\'#agentsTbl");
            
            #line 9 "Widgets/ActiveAgents.aspx"
                              @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write("\').children().length == 0) {\r\n                $(\"#agentsearch");
            
            #line 10 "Widgets/ActiveAgents.aspx"
                                 @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write("\").parent().hide();\r\n                $(\'#agentsTbl");
            
            #line 11 "Widgets/ActiveAgents.aspx"
                        @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write("\').append(\'<tr><td>");
            
            #line 11 "Widgets/ActiveAgents.aspx"
                                                                                   // JavaScript encoding is used because this text
                                                                                   // lands inside a single-quoted JavaScript string.
                                                                                   // The Search label further down goes into element
                                                                                   // text and uses Html encoding instead.
                                                                                   @__w.Write(LS.Tr.Do("No other agents in your team(s) active", LS.Tr.TranslationEncoding.JavaScript));

#line default
#line hidden
            @__w.Write(".<\\/td><\\/tr>\');\r\n            }\r\n\r\n            $(\"#agentsearch");
            
            #line 14 "Widgets/ActiveAgents.aspx"
                         @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write("\").on(\"keyup\", function() {\r\n                $(\"#agentsearch");
            
            #line 15 "Widgets/ActiveAgents.aspx"
                            @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write("\").on(\"keyup\", function() {\r\n                    var search = $(\'#agentsearch");
            
            #line 16 "Widgets/ActiveAgents.aspx"
                                                @__w.Write(TabControlID);

#line default
#line hidden
            // If the search text is empty, every body row is shown. Otherwise all rows are hidden,
            // and rows whose second or third cell matches the typed text under the :Contains
            // filter are shown again. The typed text is joined straight into the selector string.
            @__w.Write("\').val();\r\n                    if (search == \'\') $(\"#agentsTbl");
            
            #line 17 "Widgets/ActiveAgents.aspx"
                                                @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write(" tbody tr\").show();\r\n                    else {\r\n                        $(\"#agentsTbl");
            
            #line 19 "Widgets/ActiveAgents.aspx"
                                   @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write(" tbody tr\").hide();\r\n                        $(\"#agentsTbl");
            
            #line 20 "Widgets/ActiveAgents.aspx"
                                   @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write(" tbody tr td:nth-child(2):Contains(\'\" + search + \"\')\").parent().show();\r\n                        $(\"#agentsTbl");
            
            #line 21 "Widgets/ActiveAgents.aspx"
                                   @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write(" tbody tr td:nth-child(3):Contains(\'\" + search + \"\')\").parent().show();\r\n                    }\r\n                });\r\n            });\r\n\r\n            $(\'#WTitle");
            
            #line 25 "Widgets/ActiveAgents.aspx"
                               // Looks up the WTitle element with the same suffix in the topmost
                               // window's document, not the current one, and sets its text to the
                               // translated title.
                               @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write("\', window.top.document).text(\'");
            
            #line 25 "Widgets/ActiveAgents.aspx"
                                                                   @__w.Write(LS.Tr.Do("Active agents", LS.Tr.TranslationEncoding.JavaScript));

#line default
#line hidden
            @__w.Write("\');\r\n        });\r\n        \r\n    </script>\r\n    <div style=\"margin:5px;\">\r\n        <span style=\"margin-right: 5px;\">");
            
            #line 29 "Widgets/ActiveAgents.aspx"
                                   @__w.Write(LS.Tr.Do("Search", LS.Tr.TranslationEncoding.Html));

#line default
#line hidden
            @__w.Write(" </span><input id=\"agentsearch");
            
            #line 29 "Widgets/ActiveAgents.aspx"
                                                                  // This id must stay identical to the agentsearch
                                                                  // selectors in the script above, including the
                                                                  // TabControlID suffix.
                                                                  @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write("\" type=\"text\" style=\"width: 202px;\"/>\r\n    </div>\r\n    <div class=\"lijntje\"></div>\r\n    <table id=\"agentsTbl");
            
            #line 31 "Widgets/ActiveAgents.aspx"
                                      // This id matches every agentsTbl selector in the script,
                                      // including the empty-table check that decides whether the
                                      // message row is shown.
                                      @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write("\" style=\"width: 100%; margin-top:5px;\">\r\n        ");
            
            #line 32 "Widgets/ActiveAgents.aspx"
        // Writes one table row per DataRow. When there are none, the table body stays empty and
        // the client script replaces it with the message row.
        foreach(DataRow row in ActiveAgents.Rows){ 

#line default
#line hidden
            @__w.Write("\r\n            <tr>\r\n                <td><img src=\"");
            
            #line 34 "Widgets/ActiveAgents.aspx"
                           @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            @__w.Write("Thumbnail.aspx?user=");
            
            #line 34 "Widgets/ActiveAgents.aspx"
                                                 // The avatar URL is PathPrefix followed by
                                                 // Thumbnail.aspx, with URL-encoded user and domain,
                                                 // size=20 and file from the img column. &amp; is the
                                                 // HTML escape for &, so the browser sends ordinary &
                                                 // separators. For example, user agent1 in domain DOM
                                                 // with img a.png gives
                                                 // Thumbnail.aspx?user=agent1&domain=DOM&size=20&file=a.png,
                                                 // followed by the version text.
                                                 @__w.Write(HttpUtility.UrlEncode(row["username"].ToString()));

#line default
#line hidden
            @__w.Write("&amp;domain=");
            
            #line 34 "Widgets/ActiveAgents.aspx"
                                                                                    @__w.Write(HttpUtility.UrlEncode(row["userdomain"].ToString()));

#line default
#line hidden
            @__w.Write("&amp;size=20&amp;file=");
            
            #line 34 "Widgets/ActiveAgents.aspx"
                                                                                                                                          @__w.Write(HttpUtility.HtmlEncode(row["img"]));

#line default
#line hidden
            // The result of GetUserImageVersion is appended directly after the file value, with no
            // separator written here. Its arguments are an empty first value, then the domain,
            // then the username.
            @__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", row["userdomain"].ToString(), row["username"].ToString()));

#line default
#line hidden
            @__w.Write("\" alt=\"\" width=\"20\" height=\"20\" hspace=\"6\" style=\"margin: 0px;\" class=\"avatar\"></td>\r\n                <td class=\"stippel\" style=\"width: 100%;\">\r\n                    ");
            
            #line 36 "Widgets/ActiveAgents.aspx"
                        // The link branch needs two things: the current user has AddHelpdeskLog,
                        // and the row is not the Unauthenticated user in domain "..". If either
                        // test fails, the name is written as a plain span.
                        if (LS.User.Current().IsInRole(LS.Enums.Permission.AddHelpdeskLog) && !(row["username"].ToString() == "Unauthenticated" && row["userdomain"].ToString() == "..")) { 

#line default
#line hidden
            @__w.Write("\r\n                        <a class=\"popup clientname\" rel=\"u||");
            
            #line 37 "Widgets/ActiveAgents.aspx"
                                                                  // The rel value u||domain||username packs the
                                                                  // popup's target as fields separated by "||". The
                                                                  // span branch below writes hdu||userid instead, so
                                                                  // whatever reads rel must handle both prefixes.
                                                                  @__w.Write(HttpUtility.HtmlEncode(row["userdomain"]));

#line default
#line hidden
            @__w.Write("||");
            
            #line 37 "Widgets/ActiveAgents.aspx"
                                                                                            @__w.Write(HttpUtility.HtmlEncode(row["username"]));

#line default
#line hidden
            @__w.Write("\" style=\"margin-left: 10px;\" href=\"");
            
            #line 37 "Widgets/ActiveAgents.aspx"
                                                                                                                                                           @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            @__w.Write("user.aspx?username=");
            
            #line 37 "Widgets/ActiveAgents.aspx"
                                                                                                                                                                                                // The profile link sends username and userdomain
                                                                                                                                                                                                // URL-encoded, while the visible text comes from the
                                                                                                                                                                                                // name column and is HTML-encoded.
                                                                                                                                                                                                @__w.Write(HttpUtility.UrlEncode(row["username"].ToString()));

#line default
#line hidden
            @__w.Write("&amp;userdomain=");
            
            #line 37 "Widgets/ActiveAgents.aspx"
                                                                                                                                                                                                                                          @__w.Write(HttpUtility.UrlEncode(row["userdomain"].ToString()));

#line default
#line hidden
            @__w.Write("\">");
            
            #line 37 "Widgets/ActiveAgents.aspx"
                                                                                                                                                                                                                                                                       @__w.Write(HttpUtility.HtmlEncode(row["name"].ToString()));

#line default
#line hidden
            @__w.Write("</a>\r\n                    ");
            
            #line 38 "Widgets/ActiveAgents.aspx"
                        } else { 

#line default
#line hidden
            @__w.Write("\r\n                        <span style=\"font-weight: bold; cursor: pointer; margin-left: 10px;\" class=\"popup\" rel=\"hdu||");
            
            #line 39 "Widgets/ActiveAgents.aspx"
                                                                                                                                                                                              // This branch identifies the person by the userid
                                                                                                                                                                                              // column alone, rather than by the username and
                                                                                                                                                                                              // domain pair.
                                                                                                                                                                                              @__w.Write(HttpUtility.HtmlEncode(row["userid"]));

#line default
#line hidden
            @__w.Write("\" href=\"#\">");
            
            #line 39 "Widgets/ActiveAgents.aspx"
                                                                                                                                                                                                                   @__w.Write(HttpUtility.HtmlEncode(row["name"].ToString()));

#line default
#line hidden
            @__w.Write("</span>\r\n                    ");
            
            #line 40 "Widgets/ActiveAgents.aspx"
                        } 

#line default
#line hidden
            @__w.Write("\r\n                </td>\r\n            </tr>    \r\n        ");
            
            #line 43 "Widgets/ActiveAgents.aspx"
        } 

#line default
#line hidden
            @__w.Write("\r\n    </table>\r\n    ");
            
            #line 45 "Widgets/ActiveAgents.aspx"
// The text returned by AutoRefresh(50) is written unchanged just before the content div closes.
@__w.Write(AutoRefresh(50));

#line default
#line hidden
            @__w.Write("\r\n</div>\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base setup must run before the control tree is built, because building the tree
            // sets encoding and state flags on the page that base setup prepares.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Attaches the type-wide dependency list that the constructor filled.
            this.AddWrappedFileDependencies(global::ASP.widgets_activeagents_aspx.@__fileDependencies);
            // Marks the request's form, query-string and cookie values for validation when they
            // are next read.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant; nothing here derives it at run time.
            return -647610838;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Only forwards to the base handler, which runs the page life cycle and with it the
            // render delegate.
            base.ProcessRequest(context);
        }
    }
}
