    /*
     * Renders the notification settings page inside the configuration master page.
     * FrameworkInitialize builds the control tree, which sets the master page and registers the
     * HeadContent and MainContent templates; their render methods write the markup directly. The
     * head template writes a script that, whenever a category checkbox is clicked, posts that
     * box's checked state, id and name to NotificationActions.aspx. The main template lists the
     * categories from the inherited NotificationCategories field, which Page_Load fills before
     * rendering, and shows the category whose id is -1 last as a checked, disabled box. A static
     * flag lets only the first instance build the shared file dependency list.
     */
    namespace ASP {
        
        using global::System;
        using global::System.Collections;
        using global::System.Collections.Specialized;
        using global::System.Configuration;
        using global::System.Linq;
        using global::System.Text;
        using global::System.Text.RegularExpressions;
        using global::System.Web;
        using global::System.Web.Caching;
        using global::System.Web.DynamicData;
        using global::System.Web.Profile;
        using global::System.Web.Security;
        using global::System.Web.SessionState;
        using global::System.Web.UI;
        using global::System.Web.UI.HtmlControls;
        using global::System.Web.UI.WebControls;
        using global::System.Web.UI.WebControls.WebParts;
        using global::System.Xml.Linq;
        
        [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
        [global::System.Runtime.CompilerServices.FileLevelTemplateControlAttribute()]
        [global::System.Runtime.CompilerServices.TemplateControlAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        public class configuration_notifications_default_aspx : global::configuration_Notifications_Default, global::System.Web.IHttpHandler {
            
            /// <summary>
            /// Becomes true once the first instance has stored the dependency list, so later
            /// instances skip building it again.
            /// </summary>
            private static bool @__initialized;
            
            /// <summary>
            /// Wrapped list of the page, master and code files this page depends on. All instances
            /// share it, and FrameworkInitialize attaches it to each one.
            /// </summary>
            private static object @__fileDependencies;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public configuration_notifications_default_aspx() {
                string[] dependencies;
                this.AppRelativeVirtualPath = "~/configuration/Notifications/Default.aspx";
                // Runs only while the static flag is false, and the list is stored before the flag
                // is set to true.
                if ((global::ASP.configuration_notifications_default_aspx.@__initialized == false)) {
                    // Six entries: this page, the two master pages with their code files, and the
                    // page's own code file.
                    dependencies = new string[6];
                    dependencies[0 /* '~/configuration/Notifications/Default.aspx' */] = "~/configuration/Notifications/Default.aspx";
                    dependencies[1 /* '~/configuration/Config.master' */] = "~/configuration/Config.master";
                    dependencies[2 /* '~/configuration/Config.master.cs' */] = "~/configuration/Config.master.cs";
                    dependencies[3 /* '~/main.master' */] = "~/main.master";
                    dependencies[4 /* '~/main.master.cs' */] = "~/main.master.cs";
                    dependencies[5 /* '~/configuration/Notifications/Default.aspx.cs' */] = "~/configuration/Notifications/Default.aspx.cs";
                    global::ASP.configuration_notifications_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                    global::ASP.configuration_notifications_default_aspx.@__initialized = true;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
                // Makes the content container render by calling __RenderContent1 instead of its
                // child controls, so the head markup comes straight from that method.
                @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent1));
            }
            
            private void @__RenderContent1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
                // The script marks the left navigation link with id notifications as active. It
                // then binds one delegated click handler on the document, so it covers every
                // checkbox inside a notificationCategory element, including those that MainContent
                // writes later.
                @__w.Write("\r\n    <title>Notification Options | Configuration</title>\r\n    <script type=\"t" +
                        "ext/javascript\">\r\n        $(document).ready(function() {\r\n            $(\"#navigat" +
                        "ionLeft a#notifications\").addClass(\"active\");\r\n        });\r\n\r\n        $(documen" +
                        "t).on(\'click\', \'.notificationCategory input[type=checkbox]\', function () {\r\n     " +
                        "       UpdateSettings($(this));\r\n        });\r\n\r\n        function UpdateSetting" +
                        "s(element) {\r\n            $.post(\'");
                
                 // The prefix returned by PathPrefix is joined to the relative path that follows
                 // to form the post URL.
                 @__w.Write(LS.General.PathPrefix());
                
                // The posted category field carries the checkbox's checked state (true or false),
                // not a name. The id and name fields carry the rendered attributes; for example,
                // clearing box 3 named Updates posts category false, id 3, name Updates.
                @__w.Write("configuration/Notifications/NotificationActions.aspx?action=enableNotificationC" +
                        "ategory\', { category: element.prop(\'checked\'), id: element.prop(\'id\'), name: el" +
                        "ement.prop(\'name\') }, function () {});\r\n        }\r\n    </script>\r\n");
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
                // Same hookup as the head template, so the main content is written by
                // __RenderContent2.
                @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent2));
            }
            
            private void @__RenderContent2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
                @__w.Write("\r\n    ");
                
// The config bar is passed to Write as an object, so the text written is whatever its string
// conversion returns.
__w.Write((object)new LS.CustomControls.LsConfigBarControl(){Title = "Notifications Settings", OnlineHelp = "https://docs.example/knowledgebase/Notifications/", Top = true});
                
                @__w.Write("\r\n    \r\n    <div class=\"infoBlock\">\r\n        <table>\r\n            <tbody>\r\n  " +
                        "          <tr>\r\n                <td><img src=\"");
                
                 @__w.Write(LS.General.PathPrefix());
                
                @__w.Write("images/lightbulb_new.png\"></td>\r\n                <td>\r\n                    <" +
                        "p>\r\n                        Notification privacy settings. Here you can pick w" +
                        "hich notification categories you want to see in your web console.\r\n              " +
                        "      </p>\r\n                </td>\r\n            </tr>\r\n            </tbody>\r\n " +
                        "       </table>\r\n    </div>\r\n    <div id=\"categoriesBlock\">\r\n        <div id" +
                        "=\"categoryTitle\">Select the notification categories you want to see:</div>\r\n  " +
                        "      ");
                
                  // Skips the category with id -1, which is rendered on its own after the loop.
                  // Every other category gets a checkbox named by its CategoryName and identified
                  // by its NotificationCategoryId. For example, id 3, name Updates and IsSelected
                  // true render name="Updates" id="3" checked="checked", and the label's for="3"
                  // ties the label text to that box. A null NotificationCategories makes Where
                  // throw.
                  foreach (LS.Models.Dto.NotificationCategory n in NotificationCategories.Where(x => x.NotificationCategoryId != -1)) { 
                
                @__w.Write("\r\n            <div class=\"notificationCategory\" style=\"margin-left: 15px;" +
                        "\">\r\n                <table>\r\n                    <tr style=\"line-height: 15" +
                        "px;\">\r\n                        <td>\r\n                            <input type=" +
                        "\"checkbox\" name=\"");
                
                                                                                    // Each value is HTML-encoded before it goes into an
                                                                                    // attribute or label text, so quotes and angle
                                                                                    // brackets in names and descriptions are written as
                                                                                    // entities.
                                                                                    @__w.Write(HttpUtility.HtmlEncode(n.CategoryName));
                
                @__w.Write("\" id=\"");
                
                                                                                                                          // The numeric id goes through the object overload of
                                                                                                                          // HtmlEncode, which turns it into its string form
                                                                                                                          // first.
                                                                                                                          @__w.Write(HttpUtility.HtmlEncode(n.NotificationCategoryId));
                
                @__w.Write("\" ");
                
                                                                                                                                                            // Only selected categories start checked; the script
                                                                                                                                                            // posts each later change as it happens.
                                                                                                                                                            if (n.IsSelected) {
                                @__w.Write("checked=\"checked\" ");
                            }
                
                @__w.Write(" />\r\n                        </td>\r\n                        <td>\r\n       " +
                        "                     <label for=\"");
                
                                                                @__w.Write(HttpUtility.HtmlEncode(n.NotificationCategoryId));
                
                @__w.Write("\">");
                
                                                                                                          @__w.Write(HttpUtility.HtmlEncode(n.CategoryName));
                
                @__w.Write("</label>\r\n                            <img class=\"infoImageBalloon\" style" +
                        "=\"cursor: help; padding-left: 2px; margin-bottom: -2px;\" src=\"");
                
                                                                                    @__w.Write(LS.General.PathPrefix());
                
                @__w.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1");
                
                                                                                                                                                @__w.Write(HttpUtility.HtmlEncode(n.Description));
                
                @__w.Write("\" />\r\n                        </td>\r\n                    </tr>\r\n           " +
                        "     </table>\r\n            </div>\r\n        ");
                
                  } 
                
                   // First throws InvalidOperationException when no category has id -1, so the
                   // list must hold that entry for the page to render at all.
                   var teamViewerKnow = NotificationCategories.First(x => x.NotificationCategoryId == -1); 
                
                @__w.Write("\r\n        <div class=\"notificationCategory\" style=\"margin: 30px 0 0 15px;\"" +
                        ">\r\n            <table>\r\n                <tr style=\"line-height: 15px;\">\r\n" +
                        "                    <td>\r\n                        <input type=\"checkbox\" n" +
                        "ame=\"");
                
                                                                            @__w.Write(HttpUtility.HtmlEncode(teamViewerKnow.CategoryName)); 
                
                @__w.Write("\" id=\"");
                
                                                                                                                                           @__w.Write(HttpUtility.HtmlEncode(teamViewerKnow.NotificationCategoryId)); 
                
                // Written checked and disabled whatever its IsSelected value is, so the user
                // cannot toggle this category.
                @__w.Write("\" checked=\"checked\" disabled/>\r\n                    </td>\r\n                " +
                        "    <td>\r\n                        <label for=\"");
                
                                                                @__w.Write(HttpUtility.HtmlEncode(teamViewerKnow.NotificationCategoryId)); 
                
                @__w.Write("\">");
                
                                                                                                          @__w.Write(HttpUtility.HtmlEncode(teamViewerKnow.CategoryName)); 
                
                @__w.Write("</label>\r\n                        <img class=\"infoImageBalloon\" style=\"curs" +
                        "or: help; padding-left: 2px; margin-bottom: -2px;\" src=\"");
                
                                                                                    @__w.Write(LS.General.PathPrefix());
                
                @__w.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1");
                
                                                                                                                                                @__w.Write(HttpUtility.HtmlEncode(teamViewerKnow.Description)); 
                
                @__w.Write("\" />\r\n                    </td>\r\n                </tr>\r\n            </" +
                        "table>\r\n        </div>\r\n    </div>\r\n");
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void @__BuildControlTree(global::ASP.configuration_notifications_default_aspx @__ctrl) {
                // The master page path, the UTF-8 response encoding and the disabled view state
                // and event validation are set on the page before its content templates are
                // registered.
                @__ctrl.Title = "";
                @__ctrl.MasterPageFile = "~/Configuration/Config.master";
                @__ctrl.ResponseEncoding = "utf-8";
                @__ctrl.EnableViewState = false;
                @__ctrl.EnableEventValidation = false;
                // Called before the templates are added, so any culture the page sets is in place
                // while its content is built.
                this.InitializeCulture();
                // The template names must match ContentPlaceHolder ids in the master page. Each
                // builder calls the matching __BuildControlContent method, which then hooks up
                // that template's render method.
                this.AddContentTemplate("HeadContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
                this.AddContentTemplate("MainContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
                ((global::System.Web.UI.IParserAccessor)@__ctrl).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
                ((global::System.Web.UI.IParserAccessor)@__ctrl).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void FrameworkInitialize() {
                // The base call runs first, then the tree is built, and then the shared dependency
                // list is attached.
                base.FrameworkInitialize();
                @__BuildControlTree(this);
                this.AddWrappedFileDependencies(global::ASP.configuration_notifications_default_aspx.@__fileDependencies);
                // Turns on request validation for this request, so form, query string and cookie
                // values are checked when they are first read.
                this.Request.ValidateInput();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override int GetTypeHashCode() {
                // Fixed value that identifies this page type to ASP.NET; it is the same for every
                // instance.
                return 1889038114;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override void ProcessRequest(global::System.Web.HttpContext context) {
                // Hands the request to the base page handler, which runs the page life cycle,
                // including Page_Load and the render methods above.
                base.ProcessRequest(context);
            }
        }
    }
