/*
 * Renders a ticket table inside the asset master page. The constructor builds the static
 * file-dependency list once. FrameworkInitialize then builds the control tree, which binds the
 * page to ~/asset.master, registers two content templates and attaches those dependencies. When
 * the master renders its placeholders, the first template writes a script include and the second
 * writes the table, one row for each row of DsTickets. Every database value written into the
 * markup passes through HtmlEncode, except the date, which is formatted with the current user's
 * DateTimeFormat.
 */
using System;
using System.Data;

namespace ASP {
    
    public class assettickets_aspx : global::AssetTickets, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set once the first instance has built __fileDependencies. Every instance of this page
        /// type shares it, so the list is built only on first construction.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built in the constructor; FrameworkInitialize attaches
        /// it to each instance.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public assettickets_aspx() {
            base.AppRelativeVirtualPath = "~/AssetTickets.aspx";
            // Only the first constructed instance fills the static list; later instances skip this
            // block and reuse the stored value.
            if ((global::ASP.assettickets_aspx.__initialized == false)) {
                string[] dependencies;
                // The six paths are the page markup and its code file, plus both master pages the
                // page renders inside and their code files.
                dependencies = new string[6];
                dependencies[0] = "~/AssetTickets.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/AssetTickets.aspx.cs";
                global::ASP.assettickets_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.assettickets_aspx.__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            // Content for the assethead placeholder is drawn by __RenderContent1 rather than by
            // child controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
		}

        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            // Writes a script tag for sorttable.js with the HTML-encoded GetWebversion(false)
            // value as its query string, so the script URL changes whenever that value does.
            __w.Write("\r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/sorttable.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }

        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // The nonce from ContentSecurityPolicyNonce lets this inline script run under a
            // Content Security Policy that demands a matching nonce. The try/catch swallows any
            // error thrown by makeSortable.
            __w.Write("\r\n    <script nonce=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            // The header has seven columns, which must stay in step with the seven cells each data
            // row writes below: icon, date, subject, type, state, user and filler.
            __w.Write("\">\r\n        try { sorttable.makeSortable($(\"#ticketstable\")[0]); } catch (e) { }\r\n    </script>\r\n    <table id=\"ticketstable\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n        <thead>\r\n            <tr>\r\n                <th class=\"tblcell\">&nbsp;</th>\r\n                <th class=\"tblcell\">Created</th>\r\n                <th class=\"tblcell\">Subject</th>\r\n                <th class=\"tblcell\">Type</th>\r\n                <th class=\"tblcell\">State</th>\r\n                <th class=\"tblcell\">User</th>\r\n                <th class=\"tblcell\">&nbsp;</th>\r\n            </tr>\r\n        </thead>\r\n        <tbody>\r\n            ");
            // Writes one table row per DataRow; an empty DsTickets leaves only the header and an
            // empty tbody.
            foreach (DataRow dr in DsTickets.Rows)
            {
                __w.Write("\r\n                <tr>\r\n                    <td class=\"lef\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/startnew16.png\"/></td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap;\">");
                // The date column is cast straight to DateTime, so it must hold a non-null
                // DateTime; the format string comes from the current user's settings.
                __w.Write(((DateTime)dr["date"]).ToString(LS.User.Current().DateTimeFormat));
                // The ticket id is written twice: once in the rel value after the hdi|| prefix of
                // the popup anchor, and once as the tid query parameter of the ticket link.
                __w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap;\">\r\n                        <a class=\"popup\" rel=\"hdi||");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["ticketid"]));
                __w.Write("\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/ticket.aspx?tid=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["ticketid"]));
                __w.Write("\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["subject"]));
                __w.Write("</a>\r\n                    </td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap; color:\"><img align=\"absbottom\" alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/icons/");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["icon"]));
                __w.Write("\"/>&nbsp;");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["typename"]));
                __w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap;\"><span style=\"border-radius: 6px; padding: 2px 5px; background-color: ");
                // The state's color value becomes the badge background, with bold white text on
                // top.
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["color"]));
                __w.Write("; font-weight: bold; color: white; box-shadow: 2px 2px 6px #bbb; margin: 0px 6px 6px 0px;\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(dr["statename"]));
                __w.Write("</span></td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap;\">\r\n                    ");
                // A row shows the fixed label Built-in Admin only when the domain is ".." and the
                // user name is "Unauthenticated" together. Any other pair renders a link to
                // user.aspx; for example, domain ".." with user "admin" still gets a link, because
                // both must match.
                if (!((dr["hduserdomain"]).ToString() == ".." && (dr["hdusername"]).ToString() == "Unauthenticated"))
                {
                    __w.Write("\r\n                        <a class=\"popup\" rel=\"u||");
                    // Domain and name are URL-encoded before they are HTML-encoded, so a '|'
                    // inside either becomes %7c and cannot be mistaken for the || separators in
                    // the rel value.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode((dr["hduserdomain"]).ToString())));
                    __w.Write("||");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode((dr["hdusername"]).ToString())));
                    __w.Write("\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("user.aspx?username=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dr["hdusername"]));
                    __w.Write("&amp;userdomain=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dr["hduserdomain"]));
                    __w.Write("\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dr["name"]));
                    __w.Write("</a>\r\n                    ");
                }
                else
                {
                    __w.Write("\r\n                        <span>Built-in Admin</span>\r\n                    ");
                }
                // The last cell takes width 100%, so the data columns stay as narrow as their
                // nowrap content.
                __w.Write("\r\n                    </td>\r\n                    <td class=\"lef\" style=\"width: 100%;\"></td>\r\n                </tr>    \r\n            ");
            }
            __w.Write("\r\n        </tbody>\r\n    </table>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(assettickets_aspx __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.Title = "";
            // Binds the page to ~/asset.master; the two AddContentTemplate calls below fill its
            // assethead and assetdetail placeholders.
            __ctrl.MasterPageFile = "~/asset.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // CompiledTemplateBuilder calls the given build method when the master instantiates
            // that placeholder's content.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The order matters. Base initialization runs first, then the control tree sets
            // MasterPageFile, which must happen before the master page is applied later in the
            // lifecycle, and then the shared dependencies are attached.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.assettickets_aspx.__fileDependencies);
            // Turns on request validation, so later reads of form, query string and cookie values
            // throw when they contain input that validation rejects.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1399495255;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Runs the standard page lifecycle for this request.
            base.ProcessRequest(context);
        }
    }
}
