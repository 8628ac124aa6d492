/*
 * Renders a user's direct reports as up to two scrollable lists. One list comes from the
 * Subordinates table and the other from the AzureAdSubordinates collection, both from
 * User_Subordinates. Each list is written only when its source is non-null and non-empty, so the
 * output can hold neither block, either one or both, each with its own header and count. The first
 * constructor call records file dependencies for the type. FrameworkInitialize makes
 * __Render__control1 the render delegate, attaches those dependencies and enables request
 * validation.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    // using System.Web.UI.WebControls.DataVisualization.Charting; (not in Mono; this page draws no chart)
    
    
    public class user_tabs_subpages_subordinates_aspx : global::User_Subordinates, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance; it becomes true after the first constructor call stores the
        /// dependency list.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Wrapped markup and code-behind paths, built once and added to each instance during
        /// FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public user_tabs_subpages_subordinates_aspx() {
            this.AppRelativeVirtualPath = "~/User/Tabs/SubPages/Subordinates.aspx";
            if ((global::ASP.user_tabs_subpages_subordinates_aspx.__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/User/Tabs/SubPages/Subordinates.aspx";
                dependencies[1] = "~/User/Tabs/SubPages/Subordinates.aspx.cs";
                global::ASP.user_tabs_subpages_subordinates_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.user_tabs_subpages_subordinates_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Turns off view state, applies the request culture and hands all rendering to
        /// __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.user_tabs_subpages_subordinates_aspx __ctrl) {
            __ctrl.EnableViewState = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            // The null check comes before Rows is read, so both a missing table and an empty one
            // skip this block.
            if (((Subordinates != null) 
                        && (Subordinates.Rows.Count > 0))) {
                __w.Write("\r\n    <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"><img s" +
                        "rc=\"");
                __w.Write( LS.General.PathPrefix() );
                __w.Write("images/user-white.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"ab" +
                        "sbottom\" />&nbsp;\r\n        Direct Reports <span style=\"font-weight: normal;\">(");
                __w.Write(HttpUtility.HtmlEncode(Subordinates.Rows.Count));
                __w.Write(")</span>\r\n    </div>\r\n    <div style=\"margin-bottom: -17px;\">\r\n        <dl styl" +
                        "e=\"max-height: 155px; overflow-y: auto; margin: 0;margin-bottom:4px;\">\r\n          " +
                        "  ");
                // i starts at 0 and the test is i % 2 == 0, so the first, third and fifth entries
                // get class ne.
                for (int i = 0; (i < Subordinates.Rows.Count); i = (i + 1)) {
                    __w.Write("\r\n                <dt ");
                    if (((i % 2) 
                                == 0)) {
                        __w.Write("class=\"ne\"");
                    }
                    __w.Write(" style=\"padding: 3px;\">\r\n                    <img alt=\"\" src=\"");
                    __w.Write( LS.General.PathPrefix() );
                    __w.Write("images/users.png\" align=\"absbottom\" style=\"margin-left: 5px;\"/>&nbsp;\r\n      " +
                            "              ");
                    // The link is left out only when Userdomain is ".." and Username is
                    // "Unauthenticated" together; that pair shows the plain text Built-in Admin,
                    // while for example domain ".." with any other name still gets a link.
                    if (((Subordinates.Rows[i]["Userdomain"].ToString() != "..") 
                                || (Subordinates.Rows[i]["Username"].ToString() != "Unauthenticated"))) {
                        __w.Write("\r\n                        <a class=\"popup userpopup\" rel=\"u||");
                        // Domain and name are URL-encoded so that spaces or ampersands survive in
                        // the query string and rel value, then HTML-encoded for the attribute; the
                        // rel value has the form u||domain||name.
                        __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(Subordinates.Rows[i]["Userdomain"].ToString())));
                        __w.Write("||");
                        __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(Subordinates.Rows[i]["Username"].ToString())));
                        __w.Write("\" href=\"");
                        __w.Write( LS.General.PathPrefix() );
                        __w.Write("user.aspx?username=");
                        __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(Subordinates.Rows[i]["Username"].ToString())));
                        __w.Write("&amp;userdomain=");
                        __w.Write(HttpUtility.UrlEncode(Subordinates.Rows[i]["Userdomain"].ToString()));
                        __w.Write("\">\r\n                            ");
                        __w.Write(HttpUtility.HtmlEncode(Subordinates.Rows[i]["Displayname"]));
                        __w.Write("\r\n                        </a>\r\n                    ");
                    }
                    else {
                        __w.Write("\r\n                        <span>Built-in Admin</span>\r\n                    ");
                    }
                    __w.Write("\r\n                </dt>\r\n            ");
                }
                __w.Write("\r\n        </dl>\r\n        <br />\r\n    </div>\r\n");
            }
            // This block is tested independently of the first, so a user with entries in both
            // sources gets two Direct Reports headers.
            if (((AzureAdSubordinates != null) 
                        && (AzureAdSubordinates.Count > 0))) {
                __w.Write("\r\n    <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"><img s" +
                        "rc=\"");
                __w.Write( LS.General.PathPrefix() );
                __w.Write("images/user-white.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"ab" +
                        "sbottom\" />&nbsp;\r\n        Direct Reports <span style=\"font-weight: normal;\">(");
                __w.Write(HttpUtility.HtmlEncode(AzureAdSubordinates.Count));
                __w.Write(")</span>\r\n    </div>\r\n    <div style=\"margin-bottom: -17px;\">\r\n        <dl styl" +
                        "e=\"max-height: 155px; overflow-y: auto; margin: 0;margin-bottom:4px;\">\r\n          " +
                        "  ");
                // A fresh counter for this list, increased at the end of each pass, so the
                // striping again starts with the first entry.
                int i = 0;
                foreach (var subordinate in AzureAdSubordinates) {
                    __w.Write("\r\n                <dt ");
                    if (((i % 2) 
                                == 0)) {
                        __w.Write("class=\"ne\"");
                    }
                    __w.Write(" style=\"padding: 3px;\">\r\n                    <img alt=\"\" src=\"");
                    __w.Write( LS.General.PathPrefix() );
                    __w.Write("images/users.png\" align=\"absbottom\" style=\"margin-left: 5px;\"/>&nbsp;\r\n      " +
                            "              <a class=\"popup userpopup\" rel=\"upn||");
                    // These entries are keyed only by user principal name, both in the rel value
                    // after upn|| and in the upn query parameter.
                    __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(subordinate.UserPrincipalName)));
                    __w.Write("\" href=\"");
                    __w.Write( LS.General.PathPrefix() );
                    __w.Write("user.aspx?upn=");
                    __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(subordinate.UserPrincipalName)));
                    __w.Write("\">\r\n                        ");
                    // A null or empty DisplayName falls back to the principal name, so the link
                    // text is blank only if both are empty.
                    __w.Write(HttpUtility.HtmlEncode(string.IsNullOrEmpty(subordinate.DisplayName) ? subordinate.UserPrincipalName : subordinate.DisplayName));
                    __w.Write("\r\n                    </a>\r\n                </dt>\r\n            ");
                    i++;
                }
                __w.Write("\r\n        </dl>\r\n        <br />\r\n    </div>\r\n");
            }
        }
        
        /// <summary>
        /// Base initialisation runs first, then the render delegate is installed, then the shared
        /// dependencies are attached, and last, request validation is enabled for later reads of
        /// request input.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.user_tabs_subpages_subordinates_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -384567972;
        }
        
        /// <summary>
        /// Hands the request to the base page handler, whose life cycle calls FrameworkInitialize
        /// and later the render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
