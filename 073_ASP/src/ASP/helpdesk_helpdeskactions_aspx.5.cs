/*
 * Builds several popup forms for the helpdesk actions page: adding a reply template, adding a
 * client, changing a ticket's team, editing a ticket's subject and description, viewing a ticket's
 * subject history, and the time-worked form. Each __BuildControl method creates an HtmlForm,
 * stores it in the page field of the same name, sets its id, method, encoding and CSS attributes,
 * and binds the matching __Render method as its render delegate. The render methods write the form
 * body as literal HTML. Database queries, Request["id"], Request["tid"], the strdata member and
 * User.Current() are read inside the render methods, so these reads happen when the form renders,
 * not when it is built.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.SessionState;
    using System.Runtime.CompilerServices;
    using LS.Controllers.Helpdesk;
    using LS.Models.Helpdesk;
    using System.Linq;
    using System.Text.RegularExpressions;
    using LS;
    using System.Globalization;
    using System.Data;
    
    
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Writes the add-template form body: name and text fields, a hint listing the
        /// %USERNAME%-style placeholders, a category drop-down, a file picker, the
        /// General.GetCsrfHtml() output and two hidden fields. No fields are pre-filled; only the
        /// category list comes from the database.
        /// </summary>
        private void __Renderaddtemplatefrm(HtmlTextWriter __w, Control parameterContainer) {
            __w.Write("\r\n");
            
            #line 622 ""
            // Every row and column of htbltemplatecategories is fetched with no filter or
            // ordering. The rows are listed in the category drop-down below in the order the query
            // returns them.
            DataTable arr = DB.ExecuteDataset("SELECT * FROM htbltemplatecategories");
            
            #line default
            #line hidden
            // The text area is named "text", carries data-encode="1" and the id "templatetext".
            // Its id matches the prefix of the hidden "templatetextEncoded" field written at the
            // end of the method.
            __w.Write(@"
<table cellpadding=""2"" style=""font-family: Arial, Helvetica, sans-serif; font-size: 12px"">
    <tr>
        <td>
            ");
            
            #line 626 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Name"));
            
            #line default
            #line hidden
            __w.Write(@":
        </td>
        <td>
            <input type=""text"" id=""name"" name=""name"" style=""width: 300px;"" class=""required"" />
        </td>
    </tr>
    <tr>
        <td valign=""top"">
            ");
            
            #line 632 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Text"));
            
            #line default
            #line hidden
            __w.Write(@":
        </td>
        <td>
            <textarea rows=""10"" cols=""170"" style=""resize: none;"" id=""templatetext"" name=""text"" class=""text required"" data-encode=""1""></textarea>
        </td>
    </tr>
    <tr><td></td><td><img src=""");
            
            #line 636 "Helpdesk/HelpdeskActions.aspx"
            // General.PathPrefix() is written in front of each relative image or page path, so
            // paths resolve from the same prefix wherever this form is shown.
            __w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/lightbulb.png\"/><span class=\"blueText\"> &nbsp;");
            
            #line 636 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Hint: You can add following variables to automatically insert user and/or agent information"));
            
            #line default
            #line hidden
            // The placeholder names are plain literal text in the hint. This method does not
            // replace or check them; it only shows them to the person writing the template.
            __w.Write(" : <br/><br/>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;%USERNAME% , %USERCOMPANY" +
                    "% , %USEREMAIL% , %AGENTNAME% , %AGENTEMAIL%</span></td></tr>\r\n    <tr>\r\n        " +
                    "<td>\r\n            <label for=\"category\">\r\n                ");
            
            #line 640 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Category"));
            
            #line default
            #line hidden
            __w.Write(@":</label>
        </td>
        <td>
            <select id=""category"" data-testid=""select-category"" name=""category"">
                ");
            
            #line 644 "Helpdesk/HelpdeskActions.aspx"
            // One option is written per category row. If htbltemplatecategories has no rows, the
            // select is rendered with no options, and the browser then has no category value to
            // submit.
            foreach (DataRow r in arr.Rows) {
                
                #line default
                #line hidden
                __w.Write("\r\n                <option data-testid=\"");
                
                #line 645 "Helpdesk/HelpdeskActions.aspx"
                // categoryid is written twice, once as the data-testid and once as the option
                // value. The value attribute is what the form posts as "category".
                __w.Write(r["categoryid"]);
                
                #line default
                #line hidden
                __w.Write("\" value=\"");
                
                #line 645 "Helpdesk/HelpdeskActions.aspx"
                __w.Write(r["categoryid"]);
                
                #line default
                #line hidden
                __w.Write("\">\r\n                    ");
                
                #line 646 "Helpdesk/HelpdeskActions.aspx"
                // Only the category name is HTML-encoded before it is written, so names such as
                // "R&D <IT>" show as typed and do not break the option markup.
                __w.Write(HttpUtility.HtmlEncode(r["name"]));
                
                #line default
                #line hidden
                __w.Write("</option>\r\n                ");
                
                #line 647 "Helpdesk/HelpdeskActions.aspx"
                }
                
                #line default
                #line hidden
                __w.Write(@"
            </select>
        </td>
    </tr>
</table>
<table>
    <tbody>
        <tr>
            <td valign=""top"">
                <label for=""templatefiles"" style=""width: 55px;"">
                    ");
            
            #line 657 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Files"));
            
            #line default
            #line hidden
            // The "Add attachment" link and the real file input named "templatefiles" sit side by
            // side. Files reach the server through the file input, which needs the multipart
            // encoding set on the form.
            __w.Write(":</label>\r\n            </td>\r\n            <td>\r\n                <a id=\"ButtonBro" +
                    "wseOverlap\" title=\"");
            
            #line 659 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once"));
            
            #line default
            #line hidden
            __w.Write(".\" class=\"btn infoIcon\" style=\"min-width: 105px;margin-left:0px;margin-bottom: " +
                    "5px;\"><img alt=\"\" src=\"");
            
            #line 659 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            
            #line 659 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Add attachment"));
            
            #line default
            #line hidden
            __w.Write(@"</a>
                <input type=""file"" name=""templatefiles"" id=""templatefiles"" />
            </td>
            <td>
                &nbsp;
            </td>
        </tr>
    </tbody>
</table>
");
            
            #line 667 "Helpdesk/HelpdeskActions.aspx"
            // The General.GetCsrfHtml() output is written inside this form's body, so it is posted
            // together with the template fields.
            __w.Write(General.GetCsrfHtml());
            
            #line default
            #line hidden
            // Both hidden fields are written empty or with a default. "textEncoded" gets no value
            // here, and "inlineattachments" starts at "0". This method never sets either one.
            __w.Write("\r\n<input type=\"hidden\" id=\"templatetextEncoded\" name=\"textEncoded\"/>\r\n<input" +
                    " type=\"hidden\" id=\"inlineattachmentsadded\" name=\"inlineattachments\" value=\"0\" /" +
                    ">\r\n");
        }
        
        /// <summary>
        /// Creates the add-client form and returns it. The form posts as multipart/form-data, has
        /// the CSS class frmConfigPopup, and draws its body through __Renderaddclientfrm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControladdclientfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = (System.Web.UI.HtmlControls.HtmlForm)HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            // The new form is stored in the page's addclientfrm field before its properties are
            // set. Page code then refers to this same instance.
            this.addclientfrm = @__ctrl;
            
            #line 382 "Helpdesk/HelpdeskActions.aspx"
            ((System.Web.UI.HtmlControls.HtmlForm)(@__ctrl)).ID = "addclientfrm";
            
            #line default
            #line hidden
            
            #line 382 "Helpdesk/HelpdeskActions.aspx"
            ((System.Web.UI.HtmlControls.HtmlForm)(@__ctrl)).Method = "post";
            
            #line default
            #line hidden
            
            #line 382 "Helpdesk/HelpdeskActions.aspx"
            ((System.Web.UI.HtmlControls.HtmlForm)(@__ctrl)).Enctype = "multipart/form-data";
            
            #line default
            #line hidden
            
            #line 382 "Helpdesk/HelpdeskActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            
            #line default
            #line hidden
            #line 382 ""
            // The render delegate makes the form write its body with __Renderaddclientfrm when it
            // renders. The body is not built from child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddclientfrm));
            
            #line default
            #line hidden
            // The form is returned fully configured. The caller must add it to the control tree
            // for the delegate to run.
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the add-client fields: name, e-mail, picture, description, address, telephone,
        /// mobile, fax, company and department. Nothing is read from the database or the request,
        /// so every field renders empty.
        /// </summary>
        private void __Renderaddclientfrm(HtmlTextWriter __w, Control parameterContainer) {
            __w.Write(@"
<table cellpadding=""2"" style=""font-family: Arial, Helvetica, sans-serif; font-size: 12px"">
    <tr>
        <td>
            ");
            
            #line 385 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Name"));
            
            #line default
            #line hidden
            // Only name and e-mail have the "required" class, and e-mail also has "email". Every
            // text field has "nospecialsigns". These classes are the only input rules written by
            // this method.
            __w.Write(@":
        </td>
        <td>
            <input type=""text"" id=""name"" name=""name"" class=""required nospecialsigns"" />
        </td>
    </tr>
    <tr>
        <td>
            ");
            
            #line 392 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("E-mail"));
            
            #line default
            #line hidden
            __w.Write(@":
        </td>
        <td>
            <input type=""text"" id=""email"" name=""email"" class=""required email nospecialsigns"" style=""width: 240px;"" />
        </td>
    </tr>
    <tr>
        <td>
            ");
            
            #line 399 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Picture"));
            
            #line default
            #line hidden
            // The preview image asks Thumbnail.aspx for an empty user, domain and name at size
            // 100. The "picture" text input next to it is hidden with display:none and starts
            // empty.
            __w.Write(@":
        </td>
        <td>
            <img width=""100"" height=""100"" class=""picbox"" alt="""" src=""");
            
            #line 401 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("Thumbnail.aspx?user=&domain=&name=&size=100\" />\r\n            <input type=\"text\" " +
                    "id=\"picture\" name=\"picture\" style=\"display: none;\" />\r\n        </td>\r\n    </t" +
                    "r>\r\n    <tr>\r\n        <td>\r\n        </td>\r\n        <td>\r\n            <a class" +
                    "=\"btn\" id=\"newuserpic\" href=\"#\">\r\n                <img width=\"16\" height=\"16\" s" +
                    "rc=\"");
            
            #line 406 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            // The "New picture" link has href="#" and the id "newuserpic". This method attaches no
            // action to it, so whatever it does must be bound to that id elsewhere.
            __w.Write("images/108.png\" border=\"0\" style=\"margin-left: -3px;\" align=\"absbottom\"/>&nbsp;");
            
            #line 406 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("New picture"));
            
            #line default
            #line hidden
            __w.Write(@"</a>
        </td>
    </tr>
    <tr>
        <td valign=""top"">
            ");
            
            #line 411 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Description"));
            
            #line default
            #line hidden
            __w.Write(@":
        </td>
        <td>
            <textarea id=""description"" name=""description"" rows=""3"" cols=""40"" class=""nospecialsigns""></textarea>
        </td>
    </tr>
    <tr>
        <td valign=""top"">
            ");
            
            #line 418 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Address"));
            
            #line default
            #line hidden
            __w.Write(@":
        </td>
        <td>
            <textarea id=""address"" name=""address"" rows=""3"" cols=""40"" class=""nospecialsigns""></textarea>
        </td>
    </tr>
    <tr>
        <td>
            ");
            
            #line 425 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Telephone"));
            
            #line default
            #line hidden
            __w.Write(@":
        </td>
        <td>
            <input type=""text"" id=""telephone"" name=""telephone"" class=""nospecialsigns""/>
        </td>
    </tr>
    <tr>
        <td>
            ");
            
            #line 432 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Mobile"));
            
            #line default
            #line hidden
            __w.Write(@":
        </td>
        <td>
            <input type=""text"" id=""mobile"" name=""mobile"" class=""nospecialsigns""/>
        </td>
    </tr>
    <tr>
        <td>
            ");
            
            #line 439 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Fax"));
            
            #line default
            #line hidden
            __w.Write(@":
        </td>
        <td>
            <input type=""text"" id=""fax"" name=""fax"" class=""nospecialsigns"" />
        </td>
    </tr>
    <tr>
        <td>
            ");
            
            #line 446 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Company"));
            
            #line default
            #line hidden
            __w.Write(@":
        </td>
        <td>
            <input type=""text"" id=""company"" name=""company"" class=""nospecialsigns""/>
        </td>
    </tr>
    <tr>
        <td valign=""top"">
            ");
            
            #line 453 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Department"));
            
            #line default
            #line hidden
            __w.Write(@":
        </td>
        <td>
            <textarea id=""department"" name=""department"" rows=""2"" cols=""40"" class=""nospecialsigns""></textarea>
        </td>
    </tr>
</table>
");
        }
        
        /// <summary>
        /// Creates the change-team form, stores it in frmChangeteams and binds
        /// __RenderfrmChangeteams as its render delegate. Unlike the other build methods here, it
        /// sets no Method or Enctype, so HtmlForm's defaults apply.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmChangeteams() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = (System.Web.UI.HtmlControls.HtmlForm)HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            // The new form is stored in the page field before it is configured, so the field and
            // the returned control are the same object.
            this.frmChangeteams = @__ctrl;
            
            #line 489 "Helpdesk/HelpdeskActions.aspx"
            ((System.Web.UI.HtmlControls.HtmlForm)(@__ctrl)).ID = "frmChangeteams";
            
            #line default
            #line hidden
            
            #line 489 "Helpdesk/HelpdeskActions.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            
            #line default
            #line hidden
            #line 489 ""
            // The form's body is written by __RenderfrmChangeteams at render time. The team list
            // therefore reflects the cached teams as they are at that moment.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmChangeteams));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes a clickable list of all cached teams and marks the ticket's current team. If the
        /// user has the Undocumented_3 permission, it adds a table of subscriber-type choices. It
        /// ends with two hidden inputs, "teamid" and "subscr".
        /// </summary>
        private void __RenderfrmChangeteams(HtmlTextWriter __w, Control parameterContainer) {
            __w.Write("\r\n<p style=\"margin-top: -10px; font-weight: bold; margin-bottom: 5px;\">");
            
            #line 491 "Helpdesk/HelpdeskActions.aspx"
            __w.Write(Tr.Do("Select new ticket team"));
            
            #line default
            #line hidden
            __w.Write("</p>\r\n");
            
            #line 492 ""
            // teamid stays 0 when "tid" is missing or when the lookup below throws. In either case
            // no list item gets class="selectedteam", unless some team itself has TeamID 0.
            int teamid = 0;
            
            #line default
            #line hidden
            
            #line 493 "Helpdesk/HelpdeskActions.aspx"
            // The team lookup runs only when the request carries "tid". The value is passed as the
            // parameter @p1, not pasted into the SQL text.
            if (Request["tid"] != null) {
                try {
                    
                    #line 495 "Helpdesk/HelpdeskActions.aspx"
                    // ExecuteScalar's result is turned into a string and parsed as an int. A null
                    // result throws on ToString, and a non-numeric value throws in Int32.Parse.
                    // The empty catch below swallows both, leaving teamid at 0.
                    teamid = Int32.Parse(DB.ExecuteScalar("SELECT teamid FROM htblticketteam WHERE ticketid = @p1", DB.NewDBParameter("@p1", Request["tid"])).ToString());
                    
                    #line default
                    #line hidden
                } 
                catch {
                }
                
                #line 498 "Helpdesk/HelpdeskActions.aspx"
            }
            
            #line default
            #line hidden
            __w.Write("\r\n<ul id=\"selectteam\">\r\n    ");
            
            #line 500 "Helpdesk/HelpdeskActions.aspx"
            // Teams are sorted by their name in the current user's language when NameTranslations
            // holds that language, and by Name otherwise. For example, with Lang "de" and a team
            // whose translations hold only "fr", its plain Name is used as the sort key. The
            // sorted pairs are then rebuilt into a dictionary, and its Values are what the loop
            // walks.
            foreach (var t in TeamController.GetClonedCachedTeams().OrderBy((kvp) => (kvp.Value.NameTranslations.ContainsKey(User.Current().Lang) ? kvp.Value.NameTranslations[User.Current().Lang] : kvp.Value.Name)).ToDictionary(x => x.Key, x => x.Value).Values) {
                
                #line default
                #line hidden
                __w.Write("\r\n        <li data-tid=\"");
                
                #line 501 "Helpdesk/HelpdeskActions.aspx"
                // Each item carries the team's id in data-tid and its colour as inline CSS. The id
                // is written unencoded as the TeamID value.
                __w.Write(t.TeamID);
                
                #line default
                #line hidden
                __w.Write("\" style=\"color: ");
                
                #line 501 "Helpdesk/HelpdeskActions.aspx"
                __w.Write(t.Color);
                
                #line default
                #line hidden
                __w.Write("\" ");
                
                #line 501 "Helpdesk/HelpdeskActions.aspx"
                // The ticket's current team is marked by comparing ids. Exactly the items whose
                // TeamID equals teamid get the selectedteam class.
                if (teamid == @t.TeamID) {
                    
                    #line default
                    #line hidden
                    __w.Write("class=\"selectedteam\"");
                }
                
                #line default
                #line hidden
                __w.Write(">\r\n            <span>");
                
                #line 502 "Helpdesk/HelpdeskActions.aspx"
                // The shown label comes from GetNameTranslation for the user's language, passed
                // through Strings.UCaseFirst, then HTML-encoded. This is a separate call from the
                // expression used as the sort key above, so the two texts can differ.
                __w.Write(HttpUtility.HtmlEncode(Strings.UCaseFirst(t.GetNameTranslation(User.Current().Lang))));
                
                #line default
                #line hidden
                __w.Write("</span>\r\n        </li>\r\n    ");
                
                #line 504 "Helpdesk/HelpdeskActions.aspx"
            }
            
            #line default
            #line hidden
            __w.Write("\r\n</ul>\r\n<br class=\"clear\"/>\r\n");
            
            #line 507 "Helpdesk/HelpdeskActions.aspx"
            // The subscriber-type table is written only for users with the Undocumented_3
            // permission. Users without it still get the team list and the hidden fields.
            if (User.Current().IsInRole(LS.Enums.Permission.Undocumented_3)) {
                
                #line default
                #line hidden
                __w.Write("\r\n<div style=\" margin-top: 7px; margin-bottom: 3px;\">\r\n    <p style=\"margin" +
                        "-bottom: 5px; margin-top: 0px; font-weight: bold; padding-right: 5px;\">\r\n       ");
                
                #line 510 "Helpdesk/HelpdeskActions.aspx"
                __w.Write(Tr.Do("Set self as subscriber type"));
                
                #line default
                #line hidden
                __w.Write("</p>\r\n    <table style=\"white-space: nowrap; margin-left: 10px; background-col" +
                        "or: var(--surface-overlay);\">\r\n        <tr>\r\n            <td title=\"");
                
                #line 513 "Helpdesk/HelpdeskActions.aspx"
                __w.Write(Tr.Do("Secondary agent"));
                
                #line default
                #line hidden
                // Each choice cell carries a data-type value: 1 for "Secondary agent", 2 for
                // "Limited to internal notes", 3 for "Can only view ticket" and 0 for "Don't
                // subscribe". The cells share the class subscriptionitempop, which is how they can
                // be found as a group.
                __w.Write("\" data-type=\"1\"  class=\"subscriptionitempop\" style=\"color: var(--global-white-1" +
                        "00); background-color: #39F;\">\r\n                <img align=\"absbottom\" alt=\"\" s" +
                        "rc=\"");
                
                #line 514 "Helpdesk/HelpdeskActions.aspx"
                __w.Write(General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/agent.png\" width=\"16\" height=\"16\" />&nbsp;");
                
                #line 514 "Helpdesk/HelpdeskActions.aspx"
                __w.Write(Tr.Do("Secondary agent"));
                
                #line default
                #line hidden
                __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
                
                #line 517 "Helpdesk/HelpdeskActions.aspx"
                __w.Write(Tr.Do("Limited to internal notes"));
                
                #line default
                #line hidden
                __w.Write("\" style=\"color: var(--text-primary);\" data-type=\"2\" class=\"subscriptionitemp" +
                        "op\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
                
                #line 518 "Helpdesk/HelpdeskActions.aspx"
                __w.Write(General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/note.gif\" width=\"16\" height=\"16\" />&nbsp;");
                
                #line 518 "Helpdesk/HelpdeskActions.aspx"
                __w.Write(Tr.Do("Limited to internal notes"));
                
                #line default
                #line hidden
                __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
                
                #line 521 "Helpdesk/HelpdeskActions.aspx"
                __w.Write(Tr.Do("Can only view ticket"));
                
                #line default
                #line hidden
                __w.Write("\" style=\"color: var(--text-primary);\" data-type=\"3\" class=\"subscriptionitemp" +
                        "op\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
                
                #line 522 "Helpdesk/HelpdeskActions.aspx"
                __w.Write(General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/eye.png\" width=\"16\" height=\"16\" />&nbsp;");
                
                #line 522 "Helpdesk/HelpdeskActions.aspx"
                __w.Write(Tr.Do("Can only view ticket"));
                
                #line default
                #line hidden
                __w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td title=\"");
                
                #line 525 "Helpdesk/HelpdeskActions.aspx"
                __w.Write(Tr.Do("Don't subscribe"));
                
                #line default
                #line hidden
                // "Don't subscribe" is the last row even though its data-type is 0, so the row
                // order does not follow the numeric order of data-type.
                __w.Write("\" style=\"color: var(--text-primary);\" data-type=\"0\" class=\"subscriptionitempop" +
                        "\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"");
                
                #line 526 "Helpdesk/HelpdeskActions.aspx"
                __w.Write(General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\" />&nbsp;");
                
                #line 526 "Helpdesk/HelpdeskActions.aspx"
                __w.Write(Tr.Do("Don't subscribe"));
                
                #line default
                #line hidden
                __w.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n\r\n");
                
                #line 530 "Helpdesk/HelpdeskActions.aspx"
            }
            
            #line default
            #line hidden
            // Both hidden fields are written for every user. teamid starts empty and subscr starts
            // at "1", even when the subscriber table above was not rendered. This method does not
            // change either value after rendering.
            __w.Write(@"
<input type=""hidden"" id=""teamid"" name=""teamid"" />
<input type=""hidden"" id=""subscr"" name=""subscr"" value=""1"" />
");
        }
        
        /// <summary>
        /// Creates the edit-description form with post, multipart/form-data and the frmConfigPopup
        /// class. It stores the form in frmEditDescription and binds __RenderfrmEditDescription to
        /// draw it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmEditDescription() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = (System.Web.UI.HtmlControls.HtmlForm)HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmEditDescription = @__ctrl;
            
            #line 38 "tickets/EditDescription.aspx"
            ((System.Web.UI.HtmlControls.HtmlForm)(@__ctrl)).ID = "frmEditDescription";
            
            #line default
            #line hidden
            
            #line 38 "tickets/EditDescription.aspx"
            ((System.Web.UI.HtmlControls.HtmlForm)(@__ctrl)).Method = "post";
            
            #line default
            #line hidden
            
            #line 38 "tickets/EditDescription.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            
            #line default
            #line hidden
            
            #line 38 "tickets/EditDescription.aspx"
            ((System.Web.UI.HtmlControls.HtmlForm)(@__ctrl)).Enctype = "multipart/form-data";
            
            #line default
            #line hidden
            #line 38 ""
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmEditDescription));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the subject field pre-filled with the ticket's current subject. It adds the
        /// description editor only under the condition below, then writes hidden "textEncoded" and
        /// "id" fields. Request["id"] selects the ticket for both queries and is echoed back in the
        /// hidden "id" field.
        /// </summary>
        private void __RenderfrmEditDescription(HtmlTextWriter __w, Control parameterContainer) {
            __w.Write("\r\n");
            
            #line 40 "tickets/EditDescription.aspx"
            // The ticket's current subject is read by ticket id, with the id passed as a
            // parameter. The result is turned into a string with ToString before use.
            string subject = DB.ExecuteScalar("SELECT subject FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", Request["id"])).ToString();
            
            #line default
            #line hidden
            
            #line 41 "tickets/EditDescription.aspx"
            // Reads initialdescription from the ticket's type, reached by joining the ticket's
            // tickettypeid. The value is compared as a string to "3" below.
            string filterdescription = DB.ExecuteScalar("SELECT htbltickettypes.initialdescription FROM htbltickettypes LEFT JOIN htblticket ON htbltickettypes.tickettypeid = htblticket.tickettypeid WHERE htblticket.ticketid = @p1", DB.NewDBParameter("@p1", Request["id"])).ToString();
            
            #line default
            #line hidden
            __w.Write(@"
<table>
    <tr>
        <td><label>");
            
            #line 45 "tickets/EditDescription.aspx"
            __w.Write(Tr.Do("Subject"));
            
            #line default
            #line hidden
            __w.Write(":</label></td>\r\n        <td>\r\n            <input type=\"text\" value=\"");
            
            #line 47 "tickets/EditDescription.aspx"
            __w.Write(HttpUtility.HtmlEncode(subject));
            
            #line default
            #line hidden
            __w.Write("\" id=\"subject\" name=\"subject\" class=\"required\" style=\"width: 894px;\"/>\r\n        " +
                    "</td>\r\n    </tr>\r\n    ");
            
            #line 49 "tickets/EditDescription.aspx"
            // The description row is shown unless all three parts are false: the type's value is
            // "3", strdata has no text left after removing tags and entities, and strdata contains
            // no "<img". Example: with "3" and strdata "<p>&nbsp;</p>", the regex removes "<p>",
            // "&nbsp;" and "</p>", leaving empty text. There is no image, so the row is left out.
            // With strdata "<p>Hi</p>", "Hi" remains and the row is shown.
            if (filterdescription != "3" || !string.IsNullOrEmpty(Regex.Replace(strdata, "<.*?>|&.*?;", string.Empty).Trim())
                || strdata.ToLowerInvariant().Contains("<img")) {
                
                #line default
                #line hidden
                // The script calls createCLeditor on the "text" element with width 890 and a
                // height of the window height minus 210 pixels. On a 900-pixel-tall window that
                // gives 690. The script sits inside the same condition, so it is written only when
                // the text area is.
                __w.Write("\r\n    <script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n    " +
                        "    createCLeditor(\'text\', \'\', \'\', 890, parseInt($(window).height()) - 210);\r\n   " +
                        "     });\r\n    </script>\r\n    <tr>\r\n        <td valign=\"top\">\r\n          " +
                        "  <label for=\"text\">");
                
                #line 59 "tickets/EditDescription.aspx"
                __w.Write(Tr.Do("Description"));
                
                #line default
                #line hidden
                __w.Write(":</label>\r\n        </td>\r\n        <td>\r\n            <textarea id=\"text" +
                        "\" data-testid=\"input-text\" name=\"text\" cols=\"110\" rows=\"10\" data-encode=\"1\">");
                
                #line 61 "tickets/EditDescription.aspx"
                // strdata is HTML-encoded inside the text area. Any markup in it then appears as
                // text in the raw text area and is not parsed as page elements.
                __w.Write(HttpUtility.HtmlEncode(strdata));
                
                #line default
                #line hidden
                __w.Write("</textarea>\r\n        </td>\r\n    </tr>\r\n    ");
                
                #line 63 "tickets/EditDescription.aspx"
            }
            
            #line default
            #line hidden
            // When the description row is skipped, the form still posts the subject, the empty
            // textEncoded field and the ticket id, but has no "text" field.
            __w.Write("\r\n    \r\n</table>\r\n<input type=\"hidden\" id=\"textEncoded\" name=\"textEncoded\" />\r\n<input" +
                    " type=\"hidden\" id=\"id\" name=\"id\" value=\"");
            
            #line 67 "tickets/EditDescription.aspx"
            // The incoming id is HTML-encoded before being echoed into the hidden input. The
            // posted id then matches the ticket whose subject was loaded above.
            __w.Write(HttpUtility.HtmlEncode(Request["id"]));
            
            #line default
            #line hidden
            __w.Write("\" />\r\n");
        }
        
        /// <summary>
        /// Creates the subject-history form with post, multipart/form-data and the frmConfigPopup
        /// class, plus an inline max and min width. It stores the form in editsubjecthistoryfrm and
        /// binds __Rendereditsubjecthistoryfrm as its renderer.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControleditsubjecthistoryfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = (System.Web.UI.HtmlControls.HtmlForm)HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.editsubjecthistoryfrm = @__ctrl;
            
            #line 18 "tickets/EditSubjectHistory.aspx"
            ((System.Web.UI.HtmlControls.HtmlForm)(@__ctrl)).ID = "editsubjecthistoryfrm";
            
            #line default
            #line hidden
            
            #line 18 "tickets/EditSubjectHistory.aspx"
            ((System.Web.UI.HtmlControls.HtmlForm)(@__ctrl)).Method = "post";
            
            #line default
            #line hidden
            
            #line 18 "tickets/EditSubjectHistory.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            
            #line default
            #line hidden
            
            #line 18 "tickets/EditSubjectHistory.aspx"
            ((System.Web.UI.HtmlControls.HtmlForm)(@__ctrl)).Enctype = "multipart/form-data";
            
            #line default
            #line hidden
            
            #line 18 "tickets/EditSubjectHistory.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "max-width:1165px; min-width:102%;");
            
            #line default
            #line hidden
            #line 18 ""
            // The history body is built when the form renders, so both history queries run only if
            // this form is actually rendered.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendereditsubjecthistoryfrm));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Lists every recorded subject change of the ticket in Request["id"], oldest first. Each
        /// entry shows who made the change, when, the subject before the change and the subject
        /// after it. Nothing is written unless TicketController.HasTicketAccess allows the ticket.
        /// </summary>
        private void __Rendereditsubjecthistoryfrm(HtmlTextWriter __w, Control parameterContainer) {
            __w.Write("\r\n\r\n    \r\n   ");
            
            #line 42 "tickets/EditSubjectHistory.aspx"
            // Each htbloldticketsubjects row holds a subject as it was before one change, plus the
            // changing user and the time. The rows are ordered by changed ascending, and the
            // pairing further down depends on that order.
            DataTable his = DB.ExecuteDataset(@"SELECT htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htbloldticketsubjects.subject, htbloldticketsubjects.changed
                                            FROM htbloldticketsubjects INNER JOIN htblusers ON htbloldticketsubjects.userid = htblusers.userid
                                            WHERE htbloldticketsubjects.ticketid = @p1 ORDER BY htbloldticketsubjects.changed ASC", DB.NewDBParameter("@p1", Request["id"]));
            
            #line default
            #line hidden
            
            #line 44 "tickets/EditSubjectHistory.aspx"
            // Loads the ticket's current subject and its ticket id. The INNER JOIN on fromuserid
            // means a ticket whose from-user has no htblusers row yields no row here.
            DataTable ticketSub = DB.ExecuteDataset(@"SELECT htblticket.subject, htblusers.name, htblusers.username, htblusers.userdomain,htblticket.ticketid FROM htblticket INNER JOIN
                                                    htblusers ON htblusers.userid = htblticket.fromuserid WHERE htblticket.ticketid = @p1", DB.NewDBParameter("@p1", Request["id"]));
            
            #line default
            #line hidden
            
            #line 46 "tickets/EditSubjectHistory.aspx"
            // The access check reads Rows[0], so an id that matches no row makes DataTable throw
            // an index error before any output. A denied check writes nothing at all, not even the
            // "not altered" message.
            if (TicketController.HasTicketAccess((int)ticketSub.Rows[0]["ticketid"])) {
                
                #line 47 "tickets/EditSubjectHistory.aspx"
                // An empty history gives a single message instead of entries.
                if (his.Rows.Count == 0) {
                    
                    #line default
                    #line hidden
                    __w.Write("<p style=\"float: left;\">\r\n    ");
                    
                    #line 49 "tickets/EditSubjectHistory.aspx"
                    __w.Write(Tr.Do("This subject has not been altered"));
                    
                    #line default
                    #line hidden
                    __w.Write(".</p>\r\n");
                    
                    #line 50 "tickets/EditSubjectHistory.aspx"
                } else {
                    
                    #line 51 "tickets/EditSubjectHistory.aspx"
                    // Entries are numbered i+1 of the row count. For example, with three history
                    // rows the headings read 1/3, 2/3 and 3/3.
                    for (int i = 0; i < his.Rows.Count; i++) {
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n        <div class=\"stippel\" style=\"float: left; padding-bottom: 10px;" +
                                "\">\r\n            <p style=\"float: left; font-weight: bold; margin-bottom" +
                                ": 10px;\">\r\n                <img alt=\"\" src=\"");
                        
                        #line 54 "tickets/EditSubjectHistory.aspx"
                        __w.Write(General.PathPrefix());
                        
                        #line default
                        #line hidden
                        __w.Write("images/user_edit.gif\" align=\"absbottom\" width=\"16\"\r\n                   " +
                                " height=\"16\" />&nbsp;");
                        
                        #line 55 "tickets/EditSubjectHistory.aspx"
                        __w.Write(Tr.Do("Change"));
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                ");
                        
                        #line 56 "tickets/EditSubjectHistory.aspx"
                        // i + 1 and the row count are integers passed through HtmlEncode. They are
                        // written as plain numbers.
                        __w.Write(HttpUtility.HtmlEncode((i + 1)));
                        
                        #line default
                        #line hidden
                        __w.Write("/");
                        
                        #line 56 "tickets/EditSubjectHistory.aspx"
                        __w.Write(HttpUtility.HtmlEncode(his.Rows.Count));
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                ");
                        
                        #line 57 "tickets/EditSubjectHistory.aspx"
                        __w.Write(Tr.Do("by"));
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                ");
                        
                        #line 58 "tickets/EditSubjectHistory.aspx"
                        // A profile link is written when the viewer has the ViewRemoteComputers
                        // permission, unless the changer's domain is ".." and username is
                        // "Unauthenticated". Only that exact pair is excluded. For example, domain
                        // ".." with username "bob" still gets a link.
                        if (User.Current().IsInRole(LS.Enums.Permission.ViewRemoteComputers)
                            && (his.Rows[i]["userdomain"].ToString() != ".." || his.Rows[i]["username"].ToString() != "Unauthenticated")) {
                            
                            #line default
                            #line hidden
                            __w.Write("\r\n                <a class=\"popup\" rel=\"u||");
                            
                            #line 60 "tickets/EditSubjectHistory.aspx"
                            __w.Write(his.Rows[i]["userdomain"]);
                            
                            #line default
                            #line hidden
                            __w.Write("||");
                            
                            #line 60 "tickets/EditSubjectHistory.aspx"
                            __w.Write(his.Rows[i]["username"]);
                            
                            #line default
                            #line hidden
                            __w.Write("\"\r\n                    href=\"");
                            
                            #line 61 "tickets/EditSubjectHistory.aspx"
                            __w.Write(General.PathPrefix());
                            
                            #line default
                            #line hidden
                            __w.Write("user.aspx?username=");
                            
                            #line 61 "tickets/EditSubjectHistory.aspx"
                            __w.Write(his.Rows[i]["username"]);
                            
                            #line default
                            #line hidden
                            __w.Write("&userdomain=");
                            
                            #line 61 "tickets/EditSubjectHistory.aspx"
                            __w.Write(his.Rows[i]["userdomain"]);
                            
                            #line default
                            #line hidden
                            __w.Write("\">\r\n                    ");
                            
                            #line 62 "tickets/EditSubjectHistory.aspx"
                            __w.Write(HttpUtility.HtmlEncode(his.Rows[i]["name"]));
                            
                            #line default
                            #line hidden
                            __w.Write("</a>\r\n                ");
                            
                            #line 63 "tickets/EditSubjectHistory.aspx"
                        }
                        else {
                            
                            #line default
                            #line hidden
                            // Without the link, the changer's name goes in a span with rel "hdu||"
                            // plus the userid. The name is HTML-encoded in both branches.
                            __w.Write("\r\n                <span class=\"popup\" rel=\"hdu||");
                            
                            #line 65 "tickets/EditSubjectHistory.aspx"
                            __w.Write(his.Rows[i]["userid"]);
                            
                            #line default
                            #line hidden
                            __w.Write("\" href=\"#\">\r\n                    ");
                            
                            #line 66 "tickets/EditSubjectHistory.aspx"
                            __w.Write(HttpUtility.HtmlEncode(his.Rows[i]["name"]));
                            
                            #line default
                            #line hidden
                            __w.Write("</span>\r\n                ");
                            
                            #line 67 "tickets/EditSubjectHistory.aspx"
                        }
                        
                        #line 69 "tickets/EditSubjectHistory.aspx"
                        __w.Write(Tr.Do("on"));
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                ");
                        
                        #line 70 "tickets/EditSubjectHistory.aspx"
                        // changed is cast to DateTime and formatted with the viewer's
                        // DateTimeFormat pattern under the invariant culture. The output therefore
                        // follows the user's pattern, not the server culture's month or day names.
                        __w.Write(HttpUtility.HtmlEncode(((DateTime)his.Rows[i]["changed"]).ToString(User.Current().DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture)));
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n            </p>\r\n            <br class=\"clear\" />\r\n            <" +
                                "div>\r\n            <span style=\"font-style: italic;color: gray;\">Original<" +
                                "/span>\r\n                <div style=\"padding: 3px;margin: 15px;overflow-" +
                                "x: auto;max-width: 900px\">\r\n                    ");
                        
                        #line 73 "tickets/EditSubjectHistory.aspx"
                        // The "Original" box shows this row's stored subject, which is the subject
                        // as it was before change i+1.
                        __w.Write(HttpUtility.HtmlEncode(his.Rows[i]["subject"]));
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                </div>\r\n                <br />\r\n                <span" +
                                " style=\"font-style: italic;color: gray;\">Changed</span>\r\n                <" +
                                "div style=\"padding: 3px; margin: 15px;overflow-x: auto;max-width: 900px\"" +
                                ">\r\n            \r\n                    ");
                        
                        #line 77 "tickets/EditSubjectHistory.aspx"
                        // The "Changed" subject is taken from the next history row, or from the
                        // ticket's current subject for the last row. For example, with stored
                        // subjects A, B, C and current subject D, the entries show A→B, B→C and
                        // C→D.
                        if (i == his.Rows.Count - 1) {
                            
                            #line 78 "tickets/EditSubjectHistory.aspx"
                            __w.Write(HttpUtility.HtmlEncode(ticketSub.Rows[0]["subject"]));
                            
                            #line default
                            #line hidden
                            __w.Write("\r\n                    ");
                            
                            #line 79 "tickets/EditSubjectHistory.aspx"
                        } else {
                            
                            #line 80 "tickets/EditSubjectHistory.aspx"
                            // i + 1 is always a valid index here because this branch runs only
                            // when i is not the last row.
                            __w.Write(HttpUtility.HtmlEncode(his.Rows[i + 1]["subject"]));
                            
                            #line default
                            #line hidden
                            __w.Write("\r\n                    ");
                            
                            #line 81 "tickets/EditSubjectHistory.aspx"
                        }
                        
                        #line default
                        #line hidden
                        __w.Write("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    " +
                                "    <br />\r\n        <br class=\"clear\" />\r\n    ");
                        
                        #line 86 "tickets/EditSubjectHistory.aspx"
                    }
                    
                    #line default
                    #line hidden
                    
                    #line 87 "tickets/EditSubjectHistory.aspx"
                }
                
                #line 88 "tickets/EditSubjectHistory.aspx"
            }
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Creates the time-worked form with post, multipart/form-data, the frmConfigPopup class
        /// and relative positioning. It stores the form in settimeworkedfrm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlsettimeworkedfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = (System.Web.UI.HtmlControls.HtmlForm)HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.settimeworkedfrm = @__ctrl;
            
            #line 44 "tickets/SetTimeWorked.aspx"
            ((System.Web.UI.HtmlControls.HtmlForm)(@__ctrl)).ID = "settimeworkedfrm";
            
            #line default
            #line hidden
            
            #line 44 "tickets/SetTimeWorked.aspx"
            ((System.Web.UI.HtmlControls.HtmlForm)(@__ctrl)).Method = "post";
            
            #line default
            #line hidden
            
            #line 44 "tickets/SetTimeWorked.aspx"
            ((System.Web.UI.HtmlControls.HtmlForm)(@__ctrl)).Enctype = "multipart/form-data";
            
            #line default
            #line hidden
            
            #line 44 "tickets/SetTimeWorked.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            
            #line default
            #line hidden
            
            #line 44 "tickets/SetTimeWorked.aspx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "position: relative;");
            
            #line default
            #line hidden
            #line 44 ""
            // Binds __Rendersettimeworkedfrm so the form's body is written by that method when the
            // form renders.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendersettimeworkedfrm));
            
            #line default
            #line hidden
            return @__ctrl;
        }
    }
}
