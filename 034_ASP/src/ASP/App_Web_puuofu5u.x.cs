/*
 * Renders the helpdesk news widget. The constructor stores the markup path as a file dependency
 * once per process. FrameworkInitialize builds the control tree, registers that dependency and
 * validates request input, and __BuildControlTree makes __Render__control1 the render delegate, so
 * all output comes from that method. At render time it turns off response caching and writes a
 * script that sets the widget title in the top-level window. It then lists each enabled news item
 * returned by NewsController.GetClonedCachedNews, with a type-based icon and sanitized text in the
 * current user's language, or writes a single message when none is enabled. Users holding
 * _ManageHelpdeskApplications also get a link to configuration/MainPage.
 */
using System.Collections.Generic;
using System.Linq;

namespace ASP {
    
    /// <summary>
    /// Represents the widgets_helpdesknews_aspx ASP.NET page
    /// </summary>
    public class widgets_helpdesknews_aspx : LS.BaseControl, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.IHttpHandler {
        /// <summary>
        /// Indicates whether the static members of this object have been initialized
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Stores the file dependencies of this page
        /// </summary>
        private static object __fileDependencies;
        /// <summary>
        /// Every instance sets its virtual path, but the dependency array is built only while the
        /// static __initialized flag is false; later instances skip the block and reuse the stored
        /// __fileDependencies.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public widgets_helpdesknews_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/HelpdeskNews.aspx";
            if ((ASP.widgets_helpdesknews_aspx.__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/Widgets/HelpdeskNews.aspx";
                // The wrapped result is kept in a static field because FrameworkInitialize hands
                // it to AddWrappedFileDependencies on every request.
                ASP.widgets_helpdesknews_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.widgets_helpdesknews_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Gets the profile object used to manage the profile personalization data for the current user.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            // The cast yields null when Context.Profile is null and throws InvalidCastException
            // when the profile is of some other type.
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Gets the application instance for the current request.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            // Same pattern: the running application object is cast to global_asax, which throws if
            // the application uses a different class.
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Sets UTF-8 response encoding and turns off view state and event validation before
        /// InitializeCulture runs; no child controls are added, so the render delegate is the only
        /// source of markup.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.widgets_helpdesknews_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole widget: HTML fragments go out in order, and C# conditions and loops
        /// decide which fragments appear.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        
            __w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n\r\n    $(document).ready(function () {\r\n        " +
                    "$(\'#WTitle");
            
            #line 17 "..\..\Widgets\HelpdeskNews.aspx"
            // TabControlID is appended to "#WTitle" to select this widget's title element in
            // window.top.document, which lets the page running inside a frame change a heading in
            // its host page.
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\', window.top.document).text(\'");
            
            #line 17 "..\..\Widgets\HelpdeskNews.aspx"
            // The result of LS.Tr.Do for "News", requested with the Html option, lands inside a
            // single-quoted JavaScript string passed to jQuery's text().
            __w.Write(LS.Tr.Do("News", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            __w.Write("\');\r\n    });\r\n    \r\n</script>\r\n<div class=\"dragbox-content\">\r\n    ");
            
            #line 22 "..\..\Widgets\HelpdeskNews.aspx"

    // Keeps only entries whose Value.Enabled is true and keeps their original keys; for example,
    // entries 3 (enabled) and 7 (disabled) leave only key 3. If the call returns no entries, NLIST
    // is empty and the else branch renders.
    Dictionary<int, LS.Models.Helpdesk.News> NLIST = LS.Controllers.Helpdesk.NewsController.GetClonedCachedNews().AsEnumerable().Where(row => row.Value.Enabled).ToDictionary(row => row.Key, row => row.Value);

            
            #line default
            #line hidden
            
            #line 24 "..\..\Widgets\HelpdeskNews.aspx"
             if (NLIST.Values.Count > 0) {
            
            #line default
            #line hidden
            __w.Write("\r\n        <div id=\"news\" style=\"overflow: auto; line-height: normal; background:" +
                    " var(--surface-page);\">\r\n            <div>\r\n                <table>\r\n    " +
                    "                <tbody>\r\n                        ");
            
            #line 30 "..\..\Widgets\HelpdeskNews.aspx"
                         foreach (LS.Models.Helpdesk.News n in NLIST.Values) {
            
            #line default
            #line hidden
            __w.Write("\r\n                                <tr>\r\n                                    <td" +
                    " valign=\"top\">\r\n                                        ");
            
            #line 33 "..\..\Widgets\HelpdeskNews.aspx"
                                     // Type 5 skips the image and leaves the first cell empty.
                                     // Other types map to an icon file: 1 gives Error32.png, 2
                                     // gives Warning32.png and 4 gives info2.png. Any other value
                                     // falls back to "p" + Type + ".png", so Type 3 gives p3.png.
                                     if (n.Type != 5) {
                                         string icon = "p" + n.Type + ".png";
                                         if (n.Type == 1) {
                                             icon = "Error32.png";
                                         } else if (n.Type == 2) {
                                             icon = "Warning32.png";
                                         } else if (n.Type == 4) {
                                             icon = "info2.png";
                                         }
            
            #line default
            #line hidden
            __w.Write("\r\n                                            <img alt=\"\" src=\"");
            
            #line 42 "..\..\Widgets\HelpdeskNews.aspx"
                                         // PathPrefix() is prepended so the URL points into the
                                         // images/ folder under the application path.
                                         __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/");
            
            #line 42 "..\..\Widgets\HelpdeskNews.aspx"
                                                               __w.Write(icon);
            
            #line default
            #line hidden
            __w.Write("\"/>\r\n                                        ");
            
            #line 43 "..\..\Widgets\HelpdeskNews.aspx"
                                     } 
            
            #line default
            #line hidden
            __w.Write("\r\n                                    </td>\r\n                                 " +
                    "   <td width=\"100%\">");
            
            #line 45 "..\..\Widgets\HelpdeskNews.aspx"
                                                   // The text is picked for the current user's Lang,
                                                   // passed through SanitizeHtmlForNews and written as
                                                   // raw HTML, so news may carry markup, but only what
                                                   // the sanitizer returns.
                                                   __w.Write(LS.Extensions.HtmlSanitizer.HtmlSanitizer.SanitizeHtmlForNews(n.GetTextTranslation(LS.User.Current().Lang)));
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                                </tr>\r\n                        ");
            
            #line 47 "..\..\Widgets\HelpdeskNews.aspx"
                         }
            
            #line default
            #line hidden
            __w.Write("\r\n                    </tbody>\r\n                </table>\r\n            </di" +
                    "v>\r\n        </div>  \r\n    ");
            
            #line 51 "..\..\Widgets\HelpdeskNews.aspx"
                } else {
            
            #line default
            #line hidden
            __w.Write("\r\n        <p>");
            
            #line 52 "..\..\Widgets\HelpdeskNews.aspx"
            // Reached only when no enabled news exists; a literal period follows the message.
            __w.Write(LS.Tr.Do("No news", LS.Tr.TranslationEncoding.JavaScript));
            
            #line default
            #line hidden
            __w.Write(".</p>\r\n    ");
            
            #line 53 "..\..\Widgets\HelpdeskNews.aspx"
                }
            
            #line default
            #line hidden
            
            #line 54 "..\..\Widgets\HelpdeskNews.aspx"
             // The config link appears only for users whose IsInRole check passes for
             // _ManageHelpdeskApplications, and it is written whether or not any news exists.
             if (LS.User.Current().IsInRole(LS.Enums.Permission._ManageHelpdeskApplications)) {
            
            #line default
            #line hidden
            __w.Write("\r\n        <div style=\"float: right\">\r\n            <a class=\"sml\" href=\"");
            
            #line 56 "..\..\Widgets\HelpdeskNews.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("configuration/MainPage\">config</a>\r\n        </div>\r\n    ");
            
            #line 58 "..\..\Widgets\HelpdeskNews.aspx"
                }
            
            #line default
            #line hidden
            __w.Write("\r\n</div>\r\n");
            
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base setup runs first, then the control tree is built and the constructor's
            // dependencies are attached. Request.ValidateInput comes last and switches on
            // validation of form, query string and cookie values for when they are read.
            base.FrameworkInitialize();
            __BuildControlTree(this);
            AddWrappedFileDependencies(global::ASP.widgets_helpdesknews_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Gets a unique identifier for the <see cref="M:ASP.widgets_helpdesknews_aspx.GetTypeHashCode" /> method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant rather than a value computed from instance state.
            return -2139407452;
        }
        
        /// <summary>
        /// Processes the request.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Passes straight to the base page handler, which runs the page lifecycle that ends in
            // the render delegate.
            base.ProcessRequest(context);
        }
    }
}
