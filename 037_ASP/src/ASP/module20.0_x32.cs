/*
 * Renders the active-users widget as one HTML fragment. The constructor records this page's file
 * dependencies once per type in static fields. FrameworkInitialize builds the control tree and
 * applies those dependencies. __BuildControlTree sets the page options and hands all rendering to
 * __Render__control1. That method writes a search script, then one table row per row of
 * ActiveClients, then the AutoRefresh(50) output. The script and the markup refer to each other by
 * element IDs that carry the same TabControlID suffix.
 */
namespace ASP {
    
    
    /// <summary>
    ///widgets_activeclients_aspx 的类
    ///</summary>
    /// <remarks>
    ///自动生成的类。
    ///</remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class widgets_activeclients_aspx : global::Widgets_ActiveClients, global::System.Web.IHttpHandler {
        
        #line hidden

		/// <summary>
		/// Static, so it is shared by every instance. It flips to true in the first constructor
		/// call after __fileDependencies is filled, and later instances reuse that value.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private static bool __initialized = false;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private static object __fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public widgets_activeclients_aspx() {
            this.AppRelativeVirtualPath = "~/Widgets/ActiveClients.aspx";
            if ((ASP.widgets_activeclients_aspx.__initialized == false)) {
                string[] dependencies = new string[2] {
                        "~/Widgets/ActiveClients.aspx",
                        "~/Widgets/ActiveClients.aspx.cs"};
                // The wrapped result is kept in a static field so FrameworkInitialize can pass it
                // to AddWrappedFileDependencies on every request.
                ASP.widgets_activeclients_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.widgets_activeclients_aspx.__initialized = true;
            }
        }
        
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.widgets_activeclients_aspx __ctrl) {
            // View state and event validation are switched off, and the output is declared as
            // UTF-8, before any rendering happens.
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // From here on the page renders through __Render__control1 instead of a child control
            // collection.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            // The nonce is HTML-encoded because it is written inside a double-quoted attribute.
            __w.Write("\r\n\r\n<div class=\"dragbox-content\">\r\n    <script nonce=\"");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            // This check runs in the browser after load. When the server wrote no rows, the table
            // has no child elements, so the search box's wrapper div is hidden and a single
            // message row is appended.
            __w.Write("\" type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n\r\n            if ($(\'#agentsTbl");
            __w.Write(this.TabControlID);
            __w.Write("\').children().length == 0) {\r\n                $(\"#agentsearch");
            __w.Write(this.TabControlID);
            __w.Write("\").parent().hide();\r\n                $(\'#agentsTbl");
            __w.Write(this.TabControlID);
            __w.Write("\').append(\'<tr><td>\' + htmlEncode(\'");
            __w.Write(LS.Tr.Do("No users active", LS.Tr.TranslationEncoding.HtmlEncode));
            // The C# "<\\/td>" reaches the page as "<\/td>", so the literal "</" never appears
            // inside the script element.
            __w.Write("\') + \'.<\\/td><\\/tr>\');\r\n            }\r\n\r\n            $(\"#agentsearch");
            __w.Write(this.TabControlID);
            __w.Write("\").on(\"keyup\", function () {\r\n                var search = $(\'#agentsearch");
            __w.Write(this.TabControlID);
            __w.Write("\').val();\r\n                if (search == \'\') {\r\n                    $(\"#agentsTbl");
            __w.Write(this.TabControlID);
            __w.Write(" tbody tr\").show();\r\n                } else {\r\n                    $(\"#agentsTbl");
            __w.Write(this.TabControlID);
            __w.Write(" tbody tr\").hide();\r\n                    $(\"#agentsTbl");
            __w.Write(this.TabControlID);
            // Each keyup re-filters the rows with a case-sensitive indexOf on the second and third
            // cells. For example, typing "adm" shows only rows whose name text contains "adm", and
            // clearing the box shows every row again.
            __w.Write(" tbody tr\").filter(function() {\r\n                        return $(this).find(\'td:nth-child(2)\').text().indexOf(search) !== -1\r\n                            || $(this).find(\'td:nth-child(3)\').text().indexOf(search) !== -1;\r\n                    }).show();\r\n                }\r\n            });\r\n\r\n            $(\'#WTitle");
            __w.Write(this.TabControlID);
            // The title element is looked up in window.top.document, so the widget's title is set
            // in the outermost window, not the widget's own document.
            __w.Write("\', window.top.document).text(\'");
            __w.Write(LS.Tr.Do("Active users", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("\');\r\n        })\r\n        \r\n    </script>\r\n    <div style=\"margin:5px;\">\r\n        <span style=\"margin-right: 5px;\">");
            __w.Write(LS.Tr.Do("Search", LS.Tr.TranslationEncoding.HtmlAttributeEncode));
            __w.Write(" </span><input id=\"agentsearch");
            __w.Write(this.TabControlID);
            __w.Write("\" type=\"text\" style=\"width: 202px;\"/>\r\n    </div>\r\n    <div class=\"lijntje\"></div>\r\n    <table id=\"agentsTbl");
            __w.Write(this.TabControlID);
            __w.Write("\" style=\"width: 100%; margin-top:5px;\">\r\n        ");
 // One tr is written per DataRow. With no rows, the table stays empty, and the script above then
 // inserts the message row.
 foreach (System.Data.DataRow row in this.ActiveClients.Rows) { 
            __w.Write("\r\n            <tr>\r\n                <td><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Thumbnail.aspx?user=");
            // Each query value is URL-encoded separately and joined with &amp; because the URL
            // sits inside an HTML attribute.
            __w.Write(global::System.Web.HttpUtility.UrlEncode(row["username"].ToString()));
            __w.Write("&amp;domain=");
            __w.Write(global::System.Web.HttpUtility.UrlEncode(row["userdomain"].ToString()));
            __w.Write("&amp;size=20&amp;file=");
            __w.Write(global::System.Web.HttpUtility.UrlEncode(row["img"].ToString()));
            // The version string is written directly after the encoded file value, with no
            // separator added here.
            __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", row["userdomain"].ToString(), row["username"].ToString()));
            __w.Write("\" alt=\"\" width=\"20\" height=\"20\" hspace=\"6\" style=\"margin: 0px;\" class=\"avatar\"></td>\r\n                <td class=\"stippel\" style=\"width: 100%;\">\r\n                    ");
 // The non-short-circuit & evaluates both comparisons. The link branch runs only when the row is
 // not the pair "Unauthenticated"/".." and the current user has ManageAccountsAndGroups. For
 // example, a normal user row viewed by an account without that role falls to the span branch.
 if (!(row["username"].ToString() == "Unauthenticated" & row["userdomain"].ToString() == "..") && LS.User.Current().IsInRole(LS.Enums.Permission.ManageAccountsAndGroups)) { 
            __w.Write("\r\n                        <a class=\"popup clientname\" rel=\"u||");
            // The rel value has the form "u||domain||name", with each part HTML-encoded because it
            // sits inside an attribute.
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(row["userdomain"].ToString()));
            __w.Write("||");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(row["username"].ToString()));
            __w.Write("\" style=\"margin-left: 10px;\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("user.aspx?username=");
            __w.Write(global::System.Web.HttpUtility.UrlEncode(row["username"].ToString()));
            __w.Write("&amp;userdomain=");
            __w.Write(global::System.Web.HttpUtility.UrlEncode(row["userdomain"].ToString()));
            __w.Write("\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(row["name"].ToString()));
            __w.Write("</a>\r\n                    ");
 } else { 
            // In this branch the popup is keyed by "hdu||" plus the row's userid instead of the
            // domain and name.
            __w.Write("\r\n                        \r\n                        <span style=\"color: var(--text-link); cursor: pointer; margin-left: 10px;\" class=\"popup\" rel=\"hdu||");
            __w.Write(row["userid"]);
            __w.Write("\" href=\"#\">");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(row["name"].ToString()));
            __w.Write("</span>\r\n                    ");
 } 
            __w.Write("\r\n                </td>\r\n            </tr>    \r\n        ");
 } 
            __w.Write("\r\n    </table>\r\n    ");
            // The refresh markup is written after the table, inside the outer dragbox-content div.
            __w.Write(this.AutoRefresh(50));
            __w.Write("\r\n</div>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The order matters. The base setup runs first, then the tree build installs the
            // render delegate, then the dependencies cached by the constructor are attached.
            // ValidateInput then marks the request collections for validation when they are read.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.widgets_activeclients_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1581674285;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
