/*
 * Serves the HTML bodies of several helpdesk dialogs, choosing one by the "action" request value
 * and by whether the request is a postback. Building the page adds three forms to the control tree
 * in a fixed order: the custom-filter form, the merge-selected-tickets form and the interactive
 * merge/select form. Each form draws its own markup through a render delegate. The page's own
 * render method writes dialog-specific inline script and then renders exactly one form by its
 * position in the page's Controls collection, so the order in which the forms are added must match
 * the indexes 0, 1 and 2 used there. The interactive form's script pages through tickets fetched
 * from HelpdeskActions.aspx and keeps hidden fields in step with the user's selection.
 */
#pragma warning disable 1591

namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using LS;
    using LS.Controllers.Helpdesk;
    
    
    /// <summary>
    /// helpdesk_helpdeskactions2_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class helpdesk_helpdeskactions2_aspx : global::helpdesk_HelpdeskActions2, System.Web.IHttpHandler {
        /// <summary>
        /// Static flag shared by every instance of the page; the first constructor call sets it so
        /// the dependency list is built only once.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped list of the markup and code-behind paths, built by the first constructor and
        /// attached to every instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public helpdesk_helpdeskactions2_aspx() {
            string[] dependencies;
            // The virtual path is set on every instance, but the dependency list below is built
            // only while the static flag is still false.
            this.AppRelativeVirtualPath = "~/helpdesk/HelpdeskActions2.aspx";
            if ((ASP.helpdesk_helpdeskactions2_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/helpdesk/HelpdeskActions2.aspx";
                dependencies[1] = "~/helpdesk/HelpdeskActions2.aspx.cs";
                ASP.helpdesk_helpdeskactions2_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.helpdesk_helpdeskactions2_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Creates the custom-filter form through the configured WebObjectActivator when one
        /// exists, otherwise with new, and stores it in the customticketsfilterfrm field. It posts
        /// as multipart/form-data. Setting a render delegate means the form's body comes from the
        /// method below rather than from child controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlcustomticketsfilterfrm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.customticketsfilterfrm = @__ctrl;
            @__ctrl.ID = "customticketsfilterfrm";
            @__ctrl.Method = "post";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.Enctype = "multipart/form-data";
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Rendercustomticketsfilterfrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the body of the save-custom-filter dialog. It offers an "Overwrite existing
        /// filter" select, whose first option has value 0 for "None" followed by one option per
        /// saved filter of the current user, and a title text box. The script written by the page's
        /// render method copies the chosen option's text into the title box.
        /// </summary>
        private void @__Rendercustomticketsfilterfrm(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        ");

            // The user id is passed as a parameter, so only the current user's filters are listed,
            // sorted by title for display.
            System.Data.DataTable dt = DB.ExecuteDataset(@"SELECT filterid, title FROM htblcustomticketfilters
                WHERE userid = @userId ORDER BY title", DB.NewDBParameter("@userId", LS.User.Current().UserId));

            __w.Write("\r\n        <table>\r\n            <tr>\r\n                <td>\r\n                    <label for=\"title" +
                    "\">\r\n                        ");
            __w.Write(Tr.Do("Overwrite existing filter"));
            __w.Write(":</label>\r\n                </td>\r\n                <td>\r\n                    <select id=" +
                    "\"overwritefilter\" name=\"overwritefilter\">\r\n                        <option value=\"0\"" +
                    ">\r\n                            ");
            __w.Write(Tr.Do("None"));
            __w.Write("</option>\r\n                        ");
 foreach (System.Data.DataRow dr in dt.Rows) { 
            __w.Write("\r\n                        <option value=\"");
            // The option value is the raw filter id. The label is the trimmed, HTML-encoded title,
            // so the text the change handler copies into the title box is the trimmed title.
            __w.Write(dr["filterid"]);
            __w.Write("\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["title"].ToString().Trim()));
            __w.Write("</option>\r\n                        ");
 } 
            __w.Write("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n            <tr" +
                    ">\r\n                <td>\r\n                    <label for=\"title\">\r\n                     " +
                    "   ");
            __w.Write(Tr.Do("Title"));
            __w.Write(":</label>\r\n                </td>\r\n                <td>\r\n                    <input" +
                    " type=\"text\" name=\"title\" id=\"title\" data-testid=\"input-title\" class=\"required\"" +
                    " style=\"width: 309px;\" />\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    " +
                    "");
        }
        
        /// <summary>
        /// Creates the merge-selected-tickets form with the same activator fallback, post method,
        /// multipart encoding and popup class as the filter form, and routes its body to the render
        /// method below.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmmergetickets() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmmergetickets = @__ctrl;
            @__ctrl.ID = "frmmergetickets";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Renderfrmmergetickets));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the dialog for merging tickets that were already chosen elsewhere. It parses the
        /// dash-separated "ids" value, refuses more than 100 distinct tickets, and checks edit
        /// rights for each one. It then lists the permitted tickets as candidate parents and, for
        /// users with the merge permission, adds a state picker. Any refusal replaces the whole
        /// body with an error message.
        /// </summary>
        private void @__Renderfrmmergetickets(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");

            string sqlParticipantIds = "";
            string notByOrganizationMessages = "";
            string amountExceededMessage = null;

            // For example, "12-7-12" becomes [12, 7], so duplicates do not count toward the limit.
            // A missing "ids" value makes Split run on null, and any non-numeric or empty segment
            // makes int.Parse throw; both escape the render. Split always yields at least one
            // segment, so a list that parses is never empty.
            List<int> ids = Request["ids"].Split('-').Select(int.Parse).Distinct().ToList();
            // Over the limit, the edit-rights checks are skipped entirely and only the limit
            // message is shown.
            if (ids.Count > 100)
            {
                amountExceededMessage = $"{Strings.UCaseFirst(Tr.Do("Please select 100 tickets or less", Tr.TranslationEncoding.None))}.";
            }
            else
            {
                foreach (int i in ids)
                {
                    // Tickets the user cannot edit are collected as "#3, #9" and left out of the
                    // WHERE clause.
                    if (!TicketController.HasEditRights(i))
                    {
                        notByOrganizationMessages += (notByOrganizationMessages == "" ? "" : ", ") + "#" + i.ToString();
                        continue;
                    }

                    if (sqlParticipantIds != "") sqlParticipantIds += " OR ";
                    sqlParticipantIds += "ticketid = " + i.ToString();
                }

                // The same message variable carries the rights error, so a single unauthorised
                // ticket blocks the whole dialog rather than just dropping that ticket.
                if (notByOrganizationMessages != "") amountExceededMessage = "You have no edit rights to ticket: " + notByOrganizationMessages;
            }


            // The error path writes the encoded message plus a nonce-tagged script that disables
            // the dialog's OK button. It then returns before any query runs.
            if (amountExceededMessage != null)
            {
                __w.Write("\r\n<p class=\"rred\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(amountExceededMessage));
                __w.Write("</p>\r\n<script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write("\">\r\n    // There is no parent ticket to post, so the OK button that StandardDialog always " +
                        "adds must not submit.\r\n    $(\"#DialogLoader\").parent().find(\"#dialogOK\").addClas" +
                        "s(\"ui-state-disabled\").prop(\"disabled\", true);\r\n</script>\r\n");

                return;
            }


            // Reaching this point means every id passed the rights check and there is at least
            // one, so the clause is never empty. The clause is built only from parsed integers:
            // [12, 7] becomes "ticketid = 12 OR ticketid = 7". Sorting by ticketid lists candidate
            // parents in ascending order.
            DataTable dt = DB.ExecuteDataset("SELECT ticketid, subject FROM htblticket WHERE " + sqlParticipantIds + " ORDER BY ticketid");


            __w.Write("\r\n<table cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif; font-s" +
                    "ize: 12px\">\r\n    <tr>\r\n        <td>\r\n            ");
            __w.Write(Tr.Do("Select parent ticket"));
            __w.Write(":\r\n        </td>\r\n        <td>\r\n            <select id=\"parentid\" name=\"parentid\"" +
                    " style=\"width: 300px;\">\r\n                ");
 // Each option's value is the ticket id. Its tooltip and text are both "#id subject",
 // HTML-encoded.
 foreach (DataRow dr in dt.Rows) { 
            __w.Write("\r\n                    <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["ticketid"]));
            __w.Write("\" title=\"#");
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["ticketid"]));
            __w.Write(" ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["subject"]));
            __w.Write("\">#");
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["ticketid"]));
            __w.Write(" ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["subject"]));
            __w.Write("</option>\r\n                ");
 } 
            __w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    ");
 // The state picker appears only for users holding the MergeTickets permission. Its first option,
 // -1, means the state is left unchanged; the other values are the keys of the cached state
 // dictionary, each coloured with the state's colour.
 if (LS.User.Current().IsInRole(Enums.Permission.MergeTickets)) { 
            __w.Write("\r\n        <tr>\r\n            <td>\r\n                ");
            __w.Write(Tr.Do("New state"));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <select id=\"mergestatus\" n" +
                    "ame=\"mergestatus\" style=\"width: 300px;\">\r\n                    <option value=\"-1\">");
            __w.Write(Tr.Do("Don't change"));
            __w.Write(" ...</option>\r\n                    ");
 foreach (KeyValuePair<int, LS.Models.Helpdesk.State> state in StateController.GetCachedStates()) { 
            __w.Write("\r\n                        <option value=\"");
            __w.Write(state.Key);
            __w.Write("\" style=\"color: ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(state.Value.Color));
            __w.Write(";\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(state.Value.GetNameTranslation()));
            __w.Write("</option>\r\n                    ");
 } 
            __w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n    ");
 } 
            // This closing notice warns that every non-parent ticket is deleted and merged into
            // the parent; the image path is prefixed by General.PathPrefix.
            __w.Write("\r\n</table>\r\n<table style=\"background: #ffffd5; padding: 3px; color: #262626; line-hei" +
                    "ght: 20px; border-radius: 3px; margin: 5px;\">\r\n    <tr>\r\n        <td valign=\"top\"><img " +
                    "alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/p2.gif\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 2px;\"" +
                    "/></td>\r\n        <td valign=\"top\"><p style=\"width: 430px; margin: 0px 0px 0px 5px" +
                    ";\">");
            __w.Write(Tr.Do("All other selected tickets will be deleted and merged into the parent ticket"));
            __w.Write(".</p></td>\r\n    </tr>\r\n</table>\r\n");
        }
        
        /// <summary>
        /// Creates the interactive merge/select form. Unlike the other two forms, it sets neither a
        /// method nor an encoding type, only the ID, popup class and render delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlmergefrm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.mergefrm = @__ctrl;
            @__ctrl.ID = "mergefrm";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Rendermergefrm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the body of the interactive dialog. It contains a filter box, Previous and Next
        /// links, a loading overlay and an empty list that the page script fills. In "merge" mode
        /// it adds a header naming the parent ticket, a warning, a parent select and the optional
        /// state picker. Hidden "ids" and "parentid" fields always close the form.
        /// </summary>
        private void @__Rendermergefrm(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");

            string parentTitle = "";
            DataTable parentDR = new DataTable();
            if (Request["action"] == "merge")
            {
                // The id is passed as a parameter. This body is rendered for "merge" only after
                // the page's render method has confirmed that the id parses as an integer and the
                // user may edit that ticket. Rows[0] is read without a row-count check.
                parentDR = DB.ExecuteDataset("SELECT ticketid, subject, agentid FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", Request["id"]));
                // For example, ticket 42 with the subject "Printer down" gives "#42: Printer
                // down", used as the parent option's tooltip and label.
                parentTitle = "#" + parentDR.Rows[0]["ticketid"]?.ToString() + ": " + parentDR.Rows[0]["subject"]?.ToString();


            __w.Write("\r\n    <div style=\"margin-bottom: 10px; margin-left: 3px; height: 36px;\">");
            __w.Write(Tr.Do("Choose the tickets which you want to merge with"));
            __w.Write("\r\n        <strong title=\"");
            // The header uses the raw request id, encoded, rather than the id read from the row,
            // together with the row's subject.
            __w.Write(System.Web.HttpUtility.HtmlEncode("#" + Request["id"] + ": " + parentDR.Rows[0]["subject"]?.ToString()));
            __w.Write("\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode("#" + Request["id"] + ": " + parentDR.Rows[0]["subject"]?.ToString()));
            __w.Write("</strong>.\r\n    </div>\r\n ");
 } 
            __w.Write("\r\n<input type=\"text\" autocomplete=\"off\" id=\"mergefilter\" style=\"width: 488px; marg" +
                    "in-left: 3px; float: none\" />\r\n<div style=\"margin-top: 10px;\">\r\n    <a class=\"prevbtn " +
                    "disabled\" style=\"margin-left: 5px;\">\r\n        <img alt=\"\" width=\"12\" align=\"middle\" " +
                    "height=\"12\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("css/images/back_enabled.png\"style=\"margin-left: -1px; margin-right: 5px;\"/>&nbsp;");
            __w.Write(Tr.Do("Previous"));
            __w.Write("</a>\r\n    <span style=\"margin-left: 100px;\"></span><a class=\"nextbtn\" style=\"float" +
                    ": right;margin-right: 5px;\">\r\n        ");
            __w.Write(Tr.Do("Next"));
            __w.Write("&nbsp;<img alt=\"\" width=\"12\" align=\"middle\" height=\"12\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("css/images/forward_enabled.png\"style=\"margin-left: -1px; margin-right: 5px;\"/></a>\r\n" +
                    "    <div id=\"mergeselectloading\" style=\"position: absolute; left: 20px; height: 300px;" +
                    " ");
 // The loading overlay is absolutely positioned over the list. It starts lower in "merge" mode,
 // where the header block above the filter box pushes the list down.
 if (Request["action"] == "merge") { 
            __w.Write("top: 134px;");
 } else { 
            __w.Write("top: 88px;");
 } 
            __w.Write(" width: 500px; background-color: white;\">\r\n        <img class=\"loadingGif\" alt=\"\" src" +
                    "=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/loading.gif\" style=\"float: left; margin-left: 242px; margin-top: 100px;\" />" +
                    "\r\n    </div>\r\n</div>\r\n<ul style=\"border-top: solid 1px #999999; width: 100%; border" +
                    "-bottom: solid 1px #999999;margin-bottom: 0\">\r\n</ul>\r\n");
 if (Request["action"] == "merge") {  
            __w.Write("\r\n    <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-height" +
                    ": 20px; border-radius: 3px; margin: 7px;\">\r\n        <tr>\r\n            <td valign=\"top" +
                    "\"><img alt=\"\" src=\"");
            __w.Write(General.PathPrefix());
            __w.Write("images/p2.gif\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 2px;\"/" +
                    "></td>\r\n            <td valign=\"top\"><p style=\"width: 425px; margin: 0px 0px 0px 5" +
                    "px;\">");
            __w.Write(Tr.Do("All tickets will be deleted and merged into the parent ticket"));
            __w.Write(".</p></td>\r\n        </tr>\r\n    </table>\r\n    <table>            \r\n        <tr>\r\n    " +
                    "        <td style=\"padding-left: 7px\">\r\n                ");
            __w.Write(Tr.Do("Parent Ticket"));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <select id=\"mergeparent\" na" +
                    "me=\"mergeparent\" style=\"width: 300px;\">\r\n                    <option value=\"-1\" title=" +
                    "\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(parentTitle));
            __w.Write("\">\r\n                        ");
            // Labels longer than 45 characters are cut: a 50-character title shows its first 45
            // characters plus "...". Options added later by the script are cut at 45 characters
            // with no ellipsis.
            __w.Write(System.Web.HttpUtility.HtmlEncode(parentTitle.Length > 45 ? parentTitle.Substring(0, 45) + "..." : parentTitle));
            __w.Write("</option>\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        ");
 if (LS.User.Current().IsInRole(Enums.Permission.MergeTickets)) { 
            __w.Write("\r\n            <tr>\r\n                <td style=\"padding-left: 7px\">\r\n                 " +
                    "   ");
            __w.Write(Tr.Do("New state"));
            __w.Write(":\r\n                </td>\r\n                <td>\r\n                    <select id=\"Selec" +
                    "t1\" name=\"mergestatus\" style=\"width: 300px;\">\r\n                        <option valu" +
                    "e=\"-1\">");
            __w.Write(Tr.Do("Don't change"));
            __w.Write(" ...</option>\r\n                        ");
 foreach (KeyValuePair<int, LS.Models.Helpdesk.State> state in StateController.GetCachedStates()) { 
            __w.Write("\r\n                            <option value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(state.Key));
            __w.Write("\" style=\"color: ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(state.Value.Color));
            __w.Write(";\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(state.Value.GetNameTranslation()));
            __w.Write("</option>\r\n                        ");
 } 
            __w.Write("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n        ");
 } 
            __w.Write("\r\n    </table>\r\n");
 } 
            // setTicketIds fills the hidden "ids" field with pipe-separated ticket ids. "parentid"
            // echoes the encoded request id.
            __w.Write("\r\n<input type=\"hidden\" id=\"ids\" name=\"ids\" />\r\n<input type=\"hidden\" id=\"Hidden1\" " +
                    "name=\"parentid\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
            __w.Write("\" />\r\n");
        }
        
        /// <summary>
        /// Sets UTF-8 output and turns off view state and event validation for the page. It then
        /// adds the three forms in the order the render method expects them (filter form at 0,
        /// merge-selected form at 1, interactive form at 2) and installs the page-level render
        /// delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.helpdesk_helpdeskactions2_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;

            #line default
            #line hidden
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            @__ctrl1 = this.@__BuildControlcustomticketsfilterfrm();
            @__ctrl.Controls.Add(@__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControlfrmmergetickets();
            @__ctrl.Controls.Add(@__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl3;
            @__ctrl3 = this.@__BuildControlmergefrm();
            @__ctrl.Controls.Add(@__ctrl3);
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Chooses which dialog to emit. "addcustomfilter" and "mergetickets" each render their
        /// form and return early. "merge" and "selectticketforevent" share the interactive form. On
        /// a postback, or with any other action, only whitespace is written.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {

            #line default
            #line hidden

            #line 2 "~/helpdesk/HelpdeskActions2.aspx"
     
    // Output is buffered, and caching is disabled with an immediate expiry, so the dialog body is
    // fetched fresh each time it opens.
    Response.BufferOutput = true;
    Response.CacheControl = "no-cache";
    Response.Expires = -1;

            #line default
            #line hidden
            __w.Write("\r\n");

            #line 8 "~/helpdesk/HelpdeskActions2.aspx"
 // On a first load of the add-filter dialog, a script relabels the first dialog button with a
 // JavaScript-encoded "Save". It also binds the overwrite select so that choosing a filter copies
 // its text into the title box, and choosing "None" clears it.
 if (Request["action"] == "addcustomfilter" && !IsPostBack) { 
                
            #line default
            #line hidden
            __w.Write("\r\n    <script nonce=\"");
            
            #line 9 "~/helpdesk/HelpdeskActions2.aspx"
         __w.Write(HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            
            #line default
            #line hidden
            __w.Write("\" type=\"text/javascript\">\r\n        $(document).ready(function() {\r\n            $(\'#Dialo" +
                    "gLoader\').parent().find(\".ui-dialog-buttonset\").children().first().find(\".ui-button-" +
                    "text\").text(\"");
            
            #line 11 "~/helpdesk/HelpdeskActions2.aspx"
                                       __w.Write(Tr.Do("Save", Tr.TranslationEncoding.JavaScript));
            
            #line default
            #line hidden
            // Handlers are attached to the document by delegation, so each is unbound with off
            // before on. Without this, every reload of the dialog would stack another copy of the
            // handler.
            __w.Write("\");\r\n        });\r\n        $(document).off(\'change\', \'#customticketsfilterfrm #ove" +
                    "rwritefilter\');\r\n        $(document).on(\'change\', \'#customticketsfilterfrm #overwrit" +
                    "efilter\', function () {\r\n            if ($(this).val() != \'0\') $(\'#customticketsfil" +
                    "terfrm #title\').val($(this).find(\':selected\').text());\r\n            else $(\'#customtic" +
                    "ketsfilterfrm #title\').val(\'\');\r\n        }); \r\n    </script>\r\n    ");
            
            #line 17 "~/helpdesk/HelpdeskActions2.aspx"
     // Index 0 is the custom-filter form. Returning here stops the remaining branches from writing
     // anything else.
     parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n");

            #line 18 "~/helpdesk/HelpdeskActions2.aspx"
     return;
}

            
            #line default
            #line hidden
            __w.Write("\r\n");

            #line 20 "~/helpdesk/HelpdeskActions2.aspx"
 // On a first load of the merge-selected-tickets dialog, style overrides let the dialog container
 // grow to fit its content. A script then turns both selects into LSSlimSelect widgets before the
 // form at index 1 is rendered.
 if(!IsPostBack && Request["action"] == "mergetickets") { 
            
            #line default
            #line hidden
            __w.Write("\r\n<style type=\"text/css\">\r\n    #DialogLoader\r\n    {\r\n        overflow: visible !impo" +
                    "rtant;\r\n        height: auto !important;\r\n        max-height: none !important;\r\n        " +
                    "max-width: none !important;\r\n    }\r\n</style>\r\n<script nonce=\"");
            
            #line 30 "~/helpdesk/HelpdeskActions2.aspx"
             __w.Write(HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            
            #line default
            #line hidden
            __w.Write("\">\r\n    $(document).ready(function () {\r\n        $(\'#frmmergetickets #parentid\').LSSlimS" +
                    "elect(false, \'width: 300px;\');\r\n        $(\'#frmmergetickets #mergestatus\').LSSlimSelect" +
                    "(false, \'width: 300px;\');\r\n    });\r\n</script>\r\n");
            
            #line 35 "~/helpdesk/HelpdeskActions2.aspx"
     parameterContainer.Controls[1].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n");

            #line 36 "~/helpdesk/HelpdeskActions2.aspx"
     return;
}

            
            #line default
            #line hidden
            __w.Write("\r\n");

            #line 38 "~/helpdesk/HelpdeskActions2.aspx"
 // Everything below is emitted only on a non-postback request.
 if(!IsPostBack)
{

            
            #line default
            #line hidden
            
            #line 40 "~/helpdesk/HelpdeskActions2.aspx"
 // "selectticketforevent" needs no id. "merge" requires an integer id that the user has edit
 // rights to; otherwise the method returns and the response stays empty apart from whitespace.
 if(Request["action"] == "merge" || Request["action"] == "selectticketforevent" ) {
    int id;
    if (Request["action"] == "merge") {
        if(!int.TryParse(Request["id"], out id) || !TicketController.HasEditRights(id)) {
            return;
        }
    }

            
            #line default
            #line hidden
            __w.Write("\r\n<style type=\"text/css\">\r\n    #mergefrm\r\n    {\r\n        width: 500px;\r\n    }\r\n    #" +
                    "mergefrm ul\r\n    {\r\n        list-style: none;\r\n        padding-left: 0px;\r\n       " +
                    " width: 100%;\r\n        height: 300px;\r\n        overflow-y: auto;\r\n        overflow-x" +
                    ": hidden;\r\n        width: 500px;\r\n    }\r\n    #mergefrm ul li\r\n    {\r\n        padding" +
                    ": 2px;\r\n        width: 100%;\r\n        cursor: pointer;\r\n    }\r\n    .selectedticket\r" +
                    "\n    {\r\n        background-color: #3399FF;\r\n        color: white;\r\n    }\r\n\r\n    #merge" +
                    "frm .prevbtn, #mergefrm .nextbtn\r\n    {\r\n        color: #0084B4;\r\n    }\r\n    #mergefrm" +
                    " .disabled\r\n    {\r\n        color: #808080;\r\n    }\r\n</style>\r\n<script nonce=\"");
            
            #line 75 "~/helpdesk/HelpdeskActions2.aspx"
     __w.Write(HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            
            #line default
            #line hidden
            // popuppage holds the current 1-based page of the ticket list shared by the paging
            // handlers. The ready handler loads the first page and keeps the OK button disabled
            // until something is selected.
            __w.Write("\" type=\"text/javascript\">\r\n    var popuppage = 1;\r\n\r\n    $(document).ready(function" +
                    " () {\r\n        getTickets();\r\n        ");
            
            #line 80 "~/helpdesk/HelpdeskActions2.aspx"
         if (Request["action"] == "merge") {
            
            #line default
            #line hidden
            __w.Write("\r\n            $(\"#DialogLoader\").parent().find(\"#dialogOK\").addClass(\"ui-state-disabl" +
                    "ed\");\r\n            $(\"#DialogLoader\").parent().find(\"#dialogOK\").prop(\"disabled\", true" +
                    ");\r\n        ");
            
            #line 83 "~/helpdesk/HelpdeskActions2.aspx"
     } else if (Request["action"] == "selectticketforevent") {
            
            #line default
            #line hidden
            __w.Write("\r\n            $(\".appendDialog\").parent().find(\".dialogOK\").addClass(\"ui-state-disab" +
                    "led\");\r\n            $(\".appendDialog\").parent().find(\".dialogOK\").prop(\"disabled\", " +
                    "true);\r\n        ");
            
            #line 86 "~/helpdesk/HelpdeskActions2.aspx"
         } 
            
            #line default
            #line hidden
            // In "selectticketforevent" mode, a click first strips every class from the currently
            // selected items, so at most one ticket stays selected. In "merge" mode, clicks toggle
            // items independently, so any number can be chosen.
            __w.Write("\r\n    });\r\n\r\n    $(document).off(\'click\', \'#mergefrm ul li\');\r\n    $(document).on(\'cli" +
                    "ck\', \'#mergefrm ul li\', function () {\r\n        ");
            
            #line 91 "~/helpdesk/HelpdeskActions2.aspx"
         if (Request["action"] != "merge") {
            
            #line default
            #line hidden
            __w.Write("\r\n        $(\'.selectedticket\').removeClass();\r\n        ");
            
            #line 93 "~/helpdesk/HelpdeskActions2.aspx"
     }
            
            #line default
            #line hidden
            // setTicketIds first drops parent options whose list items are no longer selected. It
            // then pipe-joins the selected ids into the hidden field and adds a parent option for
            // each newly selected ticket. The options are re-sorted numerically by value, so the
            // -1 parent option stays first, and the previous choice is restored. The OK button is
            // enabled exactly when the id list is non-empty.
            __w.Write("\r\n        if ($(this).hasClass(\'selectedticket\')) $(this).removeClass();  \r\n       " +
                    " else $(this).addClass(\'selectedticket\');\r\n        \r\n        \r\n        setTicketIds" +
                    "();\r\n    });\r\n\r\n    function setTicketIds() {\r\n        var ids = \'\';\r\n        $(\'#m" +
                    "ergeparent option[value!=\"-1\"]\').each(function () {\r\n            if (!$(\'#mergefrm u" +
                    "l li[data-id=\"\' + $(this).attr(\'value\') + \'\"]\').hasClass(\'selectedticket\')) {\r\n   " +
                    "            $(this).remove();\r\n            }\r\n        });\r\n        $(\'#mergefrm ul " +
                    "li.selectedticket\').each(function () {\r\n            if (ids != \'\') ids += \'|\';\r\n   " +
                    "         ids += $(this).data(\'id\');\r\n            if ($(\'#mergeparent option[value=\"" +
                    "\' + $(this).data(\'id\') + \'\"]\').length == 0) $(\'#mergeparent\').append(\'<option value" +
                    "=\"\' + $(this).data(\'id\') + \'\" title=\"\' + $(this).html() + \'\">\' + $(this).html().su" +
                    "bstring(0, 45) + \'</option>\');\r\n        });\r\n\r\n        var mergelist = $(\'#mergepa" +
                    "rent option\');\r\n        var mergeselected = $(\'#mergeparent\').val();\r\n        mergel" +
                    "ist.sort(function(a,b){\r\n            a = a.value;\r\n            b = b.value;\r\n          " +
                    "  return a-b;\r\n        });\r\n        $(\'#mergeparent\').html(mergelist);\r\n        $(\'#" +
                    "mergeparent\').val(mergeselected);\r\n\r\n        $(\'#ids\').val(ids);\r\n        if (ids === " +
                    "\'\') {\r\n            ");
            
            #line 117 "~/helpdesk/HelpdeskActions2.aspx"
             if (Request["action"] == "merge") {
            
            #line default
            #line hidden
            __w.Write("\r\n                $(\"#DialogLoader\").parent().find(\"#dialogOK\").addClass(\"ui-state-" +
                    "disabled\");\r\n                $(\"#DialogLoader\").parent().find(\"#dialogOK\").prop(\"d" +
                    "isabled\", true);\r\n            ");
            
            #line 120 "~/helpdesk/HelpdeskActions2.aspx"
         }
            else if (Request["action"] == "selectticketforevent") {
            
            #line default
            #line hidden
            __w.Write("\r\n                   $(\".appendDialog\").parent().find(\".dialogOK\").addClass(\"ui-stat" +
                    "e-disabled\");\r\n                   $(\".appendDialog\").parent().find(\".dialogOK\").prop" +
                    "(\"disabled\", true);\r\n            ");
            
            #line 123 "~/helpdesk/HelpdeskActions2.aspx"
         }
            
            #line default
            #line hidden
            __w.Write("\r\n        }\r\n        else {\r\n            ");
            
            #line 126 "~/helpdesk/HelpdeskActions2.aspx"
             if (Request["action"] == "merge") {
            
            #line default
            #line hidden
            __w.Write("\r\n                $(\"#DialogLoader\").parent().find(\"#dialogOK\").removeClass(\"ui-stat" +
                    "e-disabled\");\r\n                $(\"#DialogLoader\").parent().find(\"#dialogOK\").prop(\"" +
                    "disabled\", false);\r\n            ");
            
            #line 129 "~/helpdesk/HelpdeskActions2.aspx"
         } else if (Request["action"] == "selectticketforevent") {
            
            #line default
            #line hidden
            __w.Write("\r\n                   $(\".appendDialog\").parent().find(\".dialogOK\").removeClass(\"ui-" +
                    "state-disabled\");\r\n                   $(\".appendDialog\").parent().find(\".dialogOK\"" +
                    ").prop(\"disabled\", false);\r\n            ");
            
            #line 132 "~/helpdesk/HelpdeskActions2.aspx"
         }
            
            #line default
            #line hidden
            // getTickets disables OK, shows the loading overlay and posts the filter text and
            // current ticket id to HelpdeskActions.aspx with action=selectmergeable and the page
            // number. The reply is JSON: Error and Emsg signal a failure shown via CustomAlert,
            // and on success AddedRows holds [id, subject] pairs while Emsg carries the total
            // count.
            __w.Write("\r\n        }\r\n    }\r\n\r\n    function getTickets() {\r\n        ");
            
            #line 137 "~/helpdesk/HelpdeskActions2.aspx"
         if (Request["action"] == "merge") {
            
            #line default
            #line hidden
            __w.Write("\r\n            $(\"#DialogLoader\").parent().find(\"#dialogOK\").addClass(\"ui-state-disab" +
                    "led\");\r\n            $(\"#DialogLoader\").parent().find(\"#dialogOK\").prop(\"disabled\", " +
                    "true);\r\n        ");
            
            #line 139 "~/helpdesk/HelpdeskActions2.aspx"
     } else if (Request["action"] == "selectticketforevent") {
            
            #line default
            #line hidden
            __w.Write("\r\n            $(\".appendDialog\").parent().find(\".dialogOK\").addClass(\"ui-state-dis" +
                    "abled\");\r\n            $(\".appendDialog\").parent().find(\".dialogOK\").prop(\"disabled" +
                    "\", true);\r\n        ");
            
            #line 142 "~/helpdesk/HelpdeskActions2.aspx"
         }
            
            #line default
            #line hidden
            __w.Write("\r\n        $(\'#mergeselectloading\').show();\r\n        $.post(\'");
            
            #line 144 "~/helpdesk/HelpdeskActions2.aspx"
        __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=selectmergeable&page=\' + popuppage, { filter: $(\'" +
                    "#mergefilter\').val(), tid: \'");
            
            #line 144 "~/helpdesk/HelpdeskActions2.aspx"
                                                                                                                                          __w.Write(HttpUtility.HtmlEncode(Request["id"]));

            
            #line default
            #line hidden
            __w.Write("\' }, function (data) {\r\n            data = JSON.parse(data);\r\n            if (data." +
                    "Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            else {\r\n                v" +
                    "ar lis = \'\';\r\n                for (var i = 0; i < data.AddedRows.length; i++) {\r\n   " +
                    "                 if (\'");
            
            #line 149 "~/helpdesk/HelpdeskActions2.aspx"
                   // Rows whose id equals the current ticket are skipped, so a ticket cannot be
                   // offered for merging into itself. Subjects pass through a jQuery text()/html()
                   // round trip before being inserted into the list.
                   __w.Write(HttpUtility.HtmlEncode(Request["id"]));
            
            #line default
            #line hidden
            // The pages hold 100 tickets each. With a total of 250, page 2 shows "100 - 200 / 250"
            // and enables Next because 200 < 250, while page 3 shows "200 - 250 / 250" and
            // disables it. After each load the script removes every parent option except -1.
            // Typing in the filter restarts a 500 ms timer, so only the last keystroke reloads,
            // starting again from page 1.
            __w.Write("\' != data.AddedRows[i][0]) lis += \'<li class=\"popup\" rel=\"hdi||\' + data.AddedRows[i" +
                    "][0] + \'\" data-id=\"\' + data.AddedRows[i][0] + \'\">#\' + data.AddedRows[i][0] + \': \' + $" +
                    "(\'<div/>\').text(data.AddedRows[i][1]).html() + \'</li>\';\r\n                }\r\n          " +
                    "      $(\'#mergefrm ul\').html(lis);\r\n\r\n                if (popuppage > 1) $(\'#mergefrm " +
                    ".prevbtn\').removeClass(\'disabled\');\r\n                else $(\'#mergefrm .prevbtn\').addCl" +
                    "ass(\'disabled\');\r\n\r\n                if (popuppage * 100 < data.Emsg) $(\'#mergefrm .ne" +
                    "xtbtn\').removeClass(\'disabled\');\r\n                else $(\'#mergefrm .nextbtn\').addClass(" +
                    "\'disabled\');\r\n\r\n                $(\'#mergefrm div span\').html(((popuppage - 1) * 100) +" +
                    " \' - \' + ((popuppage * 100) > data.Emsg ? data.Emsg : (popuppage * 100)) + \' / \' + data.E" +
                    "msg);\r\n                $(\'#mergeselectloading\').hide();\r\n\r\n                $(\'#merg" +
                    "eparent option[value!=\"-1\"]\').remove();\r\n            }\r\n        });\r\n    }\r\n\r\n " +
                    "   $(document).off(\'keyup\', \'#mergefilter\');\r\n    $(document).on(\'keyup\', \'#mergefilte" +
                    "r\', function () {\r\n        clearTimeout(window.timeout);\r\n        window.timeout = s" +
                    "etTimeout(function () { popuppage = 1; getTickets(); }, 500);\r\n    });\r\n\r\n    $(documen" +
                    "t).off(\'click\', \'#mergefrm .prevbtn\');\r\n    $(document).on(\'click\', \'#mergefrm .prevbt" +
                    "n\', function () {\r\n        if (!$(this).hasClass(\'disabled\')) {\r\n            popupp" +
                    "age--;\r\n            getTickets();\r\n        }\r\n    });\r\n\r\n    $(document).off(\'click" +
                    "\', \'#mergefrm .nextbtn\');\r\n    $(document).on(\'click\', \'#mergefrm .nextbtn\', function" +
                    " () {\r\n        if (!$(this).hasClass(\'disabled\')) {\r\n            popuppage++;\r\n      " +
                    "      getTickets();\r\n        }\r\n    });\r\n</script>\r\n");
            
            #line 183 "~/helpdesk/HelpdeskActions2.aspx"
     // Index 2 is the interactive merge/select form, rendered after its styles and script.
     parameterContainer.Controls[2].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n");

            #line 184 "~/helpdesk/HelpdeskActions2.aspx"
 }
} 

            #line default
            #line hidden
        }
        
        /// <summary>
        /// The base class runs first, then the control tree is built and the markup and code-behind
        /// paths are attached as dependencies of the page. Request validation is turned off for
        /// this page, so request values reach the code without the framework's input screening.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.helpdesk_helpdeskactions2_aspx.@__fileDependencies);
            this.ValidateRequestMode = global::System.Web.UI.ValidateRequestMode.Disabled;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 674488398;
        }
        
        /// <summary>
        /// Delegates to the base Page handler, which runs the full page lifecycle, including
        /// FrameworkInitialize and the render delegates above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
