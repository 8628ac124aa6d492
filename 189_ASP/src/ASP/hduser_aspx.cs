/*
 * Renders a helpdesk user's profile page inside the main.master layout, either read-only or as an
 * edit form, depending on the base page's editing flag. The constructor records the page's file
 * dependencies once per type in static fields. FrameworkInitialize then builds the control tree,
 * which sets the master page and registers two content templates whose build methods hook render
 * delegates. At render time those delegates write all head and body HTML straight to the writer,
 * reading HdUser, Description, editing and tickets from the base page. Client script in the head
 * posts the form, uploads or removes the picture, and drives the ticket list's header.
 */
namespace ASP {
    /// <summary>
    /// Derives from the hduser class, so every member read here without a local definition (HdUser,
    /// editing, Description, tickets) comes from there. IHttpHandler lets the runtime dispatch
    /// requests for ~/hduser.aspx straight to ProcessRequest.
    /// </summary>
    public class hduser_aspx : global::hduser, System.Web.IHttpHandler {
        /// <summary>
        /// Set once the first instance has built the dependency list; later constructors skip that
        /// work because its result is shared by all instances.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Holds the wrapped dependency object returned by GetWrappedFileDependencies. It is shared
        /// by every instance and attached to each page in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        /// <summary>
        /// Runs for each new page instance. Only the virtual path is set per instance; the
        /// dependency setup happens once per type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public hduser_aspx() {
            base.AppRelativeVirtualPath = "~/hduser.aspx";
            // Only the first constructed instance fills the static dependency list. The flag is
            // set only after the static field holds its value.
            if ((ASP.hduser_aspx.__initialized == false)) {
                // This local array shadows the static field of the same name; the static field
                // receives the wrapped result below, not this array. The four entries are the
                // page, its master page and their two code files, so a change to any of them
                // invalidates the cached page.
                string[] __fileDependencies = new string[4];
                __fileDependencies[0] = "~/hduser.aspx";
                __fileDependencies[1] = "~/main.master";
                __fileDependencies[2] = "~/main.master.cs";
                __fileDependencies[3] = "~/hduser.aspx.cs";
                // The wrapped form is what AddWrappedFileDependencies accepts later, in
                // FrameworkInitialize.
                ASP.hduser_aspx.__fileDependencies = base.GetWrappedFileDependencies(__fileDependencies);
                ASP.hduser_aspx.__initialized = true;
            }
        }
        /// <summary>
        /// Called when the HeadContent template is instantiated. Instead of adding child controls,
        /// it assigns __RenderContent1 as the container's render delegate, so the head markup is
        /// written directly when the container renders.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        /// <summary>
        /// Writes the head section: the icon link, a title holding the HTML-encoded user name, the
        /// sortable-table script, page styles, and the inline script for saving, picture upload and
        /// deletion, and the floating ticket header. The parameterContainer argument is not read.
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <link href=\"");
            // Site-relative URLs on the page are prefixed with LS.General.PathPrefix(), so
            // changing that prefix moves all of them together. JSON2.js further down is written
            // without it and resolves relative to the page.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/user.png\" rel=\"icon\" type=\"image/png\" />\r\n    <title>");
            __w.Write(System.Web.HttpUtility.HtmlEncode(HdUser.Name));
            __w.Write("</title>\r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/sorttable.js?");
            // The value from GetWebversion(false) is written as the entire query string of the
            // script URL, so a different value makes the browser request sorttable.js as a new
            // resource.
            __w.Write(LS.General.GetWebversion(false));
            // These handlers bind through $(document).on, so they attach even though
            // #saveUserChanges, #newuserpic and #imgDel are rendered later in MainContent. Those
            // elements exist only in edit mode, so in view mode the handlers never fire. Clearing
            // window.onbeforeunload before posting keeps any leave-page prompt from interrupting
            // the redirect that follows a successful save.
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <style>\r\n        #navigationLeft \r\n        {\r\n            border-right: 1px solid #B6B6B6;\r\n            border-color: var(--border-gentle);\r\n            height: 100%;\r\n            left: 0;\r\n            position: fixed;\r\n            width: 150px;\r\n        }\r\n        \r\n        #usercontent {\r\n            border-top: medium none;\r\n            float: none;\r\n            left: auto;\r\n            margin: 0 0 10px 150px;\r\n            min-height: 575px;\r\n            padding: 0 0 10px 151px;\r\n            position: static;\r\n            top: auto;\r\n            width: auto;\r\n        }\r\n        \r\n        #ticketstblreplace th, #assetUserRelations thead td {\r\n            cursor: pointer;\r\n            color: #000000;\r\n        } \r\n\r\n        .inputWidth {\r\n            width: 279px;\r\n        }\r\n    </style>\r\n    <script src=\"js/JSON2.js\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n        $(document).on(\'click\', \'#saveUserChanges\', function (e) {\r\n            e.preventDefault();\r\n            window.onbeforeunload = null;\r\n            var form = $(\"#");
            // The form's ClientID is written into the selector so the script finds the form the
            // server rendered. form.serialize() sends only its named fields, which is why the edit
            // inputs below carry name attributes.
            __w.Write(this.Page.Form.ClientID);
            __w.Write("\");\r\n            $.post(\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("UserActions.aspx?action=savehduser&uid=");
            // The uid is taken from the raw request value, not from HdUser. It is URL-encoded for
            // the query string and then JavaScript-string-encoded because it lands inside a
            // single-quoted script literal. The same double encoding is used wherever uid goes
            // into script here.
            __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(base.Request["uid"])));
            // pictureHidden has no name attribute, so serialize() skips it; its value reaches the
            // server only through this picture query parameter. The reply is parsed as JSON: a
            // truthy Error shows Emsg, and otherwise the browser goes to the view-mode URL, which
            // carries no edit flag.
            __w.Write("&picture=\' + $(\'#pictureHidden\').val(), form.serialize(), function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                else window.location = \"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hduser.aspx?&uid=");
            __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(base.Request["uid"])));
            // On document ready, the ticket table is made sortable and the floating header is
            // built once. Any failure, such as the table being absent, is swallowed by the empty
            // catch. The #newuserpic click is cancelled, and the upload dialog is set up with a
            // URL that carries the user's id.
            __w.Write("\";\r\n            })\r\n            .fail(function () {\r\n                CustomAlert(\'Database error.\');\r\n            });\r\n        });\r\n        \r\n        $(document).ready(function () {\r\n            try { sorttable.makeSortable($(\"#ticketstable\")[0]); } catch(e){}\r\n            ticketstblReplace();\r\n        });\r\n        \r\n        $(document).on(\'click\', \'#newuserpic\', function (e) {\r\n            e.preventDefault();\r\n            initFileUpload(\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage&id=");
            __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(base.Request["uid"])));
            // ticketstblReplace removes any previous overlay before appending a new one, so
            // repeated resize events leave exactly one header. Each of the seven header widths is
            // copied from the matching cell of the first body row. If those cells measure 16, 110,
            // 40, 200, 90, 80 and 300 pixels, the overlay headers get the same widths. A click on
            // an overlay header clears all overlay spans, clicks the hidden th with the same
            // data-index, and copies that th's HTML back.
            __w.Write("\');\r\n            openFileUploadDialog();\r\n        });\r\n        \r\n        $(window).resize(function () {\r\n            ticketstblReplace();\r\n        });\r\n        \r\n        function ticketstblReplace() {\r\n            if($(\'#ticketstable\').length > 0) {\r\n                $(\'#ticketstblreplace\').remove();\r\n                var table = \'<table id=\"ticketstblreplace\" style=\"position: absolute; left: 0px; top: 0px; z-index: 5;\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\"><thead><tr><th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').width() + \'\">&nbsp;</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').next().width() + \'\">Created</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').next().next().width() + \'\">ID</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').next().next().next().width() + \'\">Subject</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').next().next().next().next().width() + \'\">Type</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').next().next().next().next().next().width() + \'\">State</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').next().next().next().next().next().next().width() + \'\">&nbsp;</th></tr></thead></table>\';\r\n                $(\'#ticketstablediv\').append(table);\r\n            } \r\n        }\r\n        \r\n        var sortticktbl = undefined;\r\n        $(document).on(\'click\', \'#ticketstblreplace th\', function () {\r\n            $(\'#ticketstblreplace th span\').remove();\r\n            $(\'#ticketstable thead tr th[data-index=\"\' + $(this).index() + \'\"]\').trigger(\'click\');\r\n            $(this).html($(\'#ticketstable thead tr th[data-index=\"\' + $(this).index() + \'\"]\').html());\r\n        });\r\n\r\n        $(document).on(\'click\', \'#imgDel\', function(e) {\r\n            e.preventDefault();\r\n            CustomConfirmdialog(\'Are you sure you want to delete this image?\', function (data) {\r\n                if (data) {\r\n                    $(\'#delimg\').val(\'1\');\r\n                    $(\'#imgInfo\').hide();\r\n                    $(\'#picture\').attr(\'src\', \'");
            __w.Write(LS.General.PathPrefix());
            // After confirmation, the delete handler only marks the change on the client. delimg
            // becomes 1 and is posted with the next save, and imgInfo is hidden. The preview first
            // shows the loading image and is then pointed at a thumbnail URL without the file
            // parameter and with forcemetro=1. Declining returns false and changes nothing.
            __w.Write("images/loading.gif\');\r\n                    $(\'#picture\').attr(\'src\', \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Thumbnail.aspx?user=");
            // In this script copy the name is URL-encoded and the uid HTML-encoded, matching the
            // body's img tag, but the separators are plain & because the string lives in script.
            __w.Write(System.Web.HttpUtility.UrlEncode(HdUser.Name));
            __w.Write("&uid=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(HdUser.ClientID));
            __w.Write("&size=100");
            // Whatever GetUserImageVersion returns for this ClientID is concatenated directly
            // after size=100, the same way as for the preview image in the body.
            __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(HdUser.ClientID.ToString(), "", ""));
            __w.Write("&forcemetro=1\');\r\n                }\r\n                else return false;\r\n            });\r\n        });\r\n    </script>\r\n");
        }
        /// <summary>
        /// Same pattern as the head template: the MainContent container renders by calling
        /// __RenderContent2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        /// <summary>
        /// Writes the body: a left options panel, the user's heading, the field table in view or
        /// edit form, and the picture, with upload controls in edit mode. It adds the ticket list
        /// when there is at least one ticket, and two hidden inputs that the head script reads.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n    <tr>\r\n        <td id=\"navigationLeft\" width=\"160\" valign=\"top\">\r\n            <table width=\"100%\"  border=\"0\" cellspacing=\"0\" cellpadding=\"1\" >\r\n                    ");
            // The whole options panel, including the Save, Edit, new ticket and new asset links,
            // appears only for users holding COMP_USERS_USERS. Without that permission the left
            // column is an empty table, and in edit mode there is no Save link to trigger the
            // post.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.COMP_USERS_USERS)) {
                __w.Write("\r\n                        <tr>\r\n                            <td class=\"tabheader\">User options</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td>\r\n                                <table id=\"useroptions\" width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                    ");
                // In edit mode the panel offers Save, whose anchor id the head script listens for,
                // and Go back, which is the view URL without edit=1.
                if (this.editing) {
                    __w.Write("\r\n                                        <tr>\r\n                                            <td align=\"center\" valign=\"middle\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/save.png\" width=\"16\" height=\"16\" style=\"padding-top:2px; float: left; margin-left: 2px;\" hspace=\"1\" /></td>\r\n                                            <td width=\"100%\" align=\"left\" class=\"stippel\"><a href=\"#\" id=\"saveUserChanges\" title=\"Save\" class=\"clicklink\">Save user</a></td>\r\n                                        </tr>\r\n                                        <tr>\r\n                                            <td align=\"center\" valign=\"middle\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/return.png\" width=\"16\" height=\"16\" style=\"padding-top:2px; float: left; margin-left: 2px;\" hspace=\"1\" /></td>\r\n                                            <td width=\"100%\" align=\"left\" class=\"stippel\"><a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("hduser.aspx?uid=");
                    __w.Write(base.HdUser.ClientID);
                    __w.Write("\" title=\"Back\" class=\"clicklink\">Go back</a></td>\r\n                                        </tr>\r\n                                    ");
                }
                else {
                    // View mode offers Edit, which reloads this page with edit=1 next to the uid,
                    // followed by the extra links below.
                    __w.Write("\r\n                                        <tr>\r\n                                            <td align=\"center\" valign=\"middle\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/edit.png\" width=\"16\" height=\"16\" style=\"padding-top:2px; float: left; margin-left: 2px;\" hspace=\"1\" /></td>\r\n                                            <td width=\"100%\" align=\"left\" class=\"stippel\"><a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("hduser.aspx?uid=");
                    __w.Write(base.HdUser.ClientID);
                    __w.Write("&amp;edit=1\" title=\"Edit\" class=\"clicklink\">Edit user</a></td>\r\n                                        </tr>\r\n                                        ");
                    // The new-ticket link is added only when the current user is an agent.
                    if (LS.User.Current().IsAgent()) {
                        __w.Write("\r\n                                            <tr>\r\n                                                <td align=\"center\" valign=\"middle\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/startnew16.png\" width=\"16\" height=\"16\" style=\"padding-top:2px; float: left; margin-left: 2px;\" hspace=\"1\" /></td>\r\n                                                <td width=\"100%\" align=\"left\" class=\"stippel\"><a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("helpdesk/NewTicket.aspx?tid=");
                        // The ticket id comes from the current user's session objects. The
                        // collection is cast to Dictionary<string, object> and the newticket entry
                        // is unboxed to int. A missing key throws KeyNotFoundException and a value
                        // that is not a boxed int throws InvalidCastException during rendering.
                        __w.Write(((int)(((System.Collections.Generic.Dictionary<string, object>)(LS.User.Current().SessionObjects))["newticket"])));
                        __w.Write("&uid=");
                        __w.Write(base.HdUser.ClientID);
                        __w.Write("\" title=\"Create new ticket for this user\" class=\"clicklink\">Create new ticket</a></td>\r\n                                            </tr> \r\n                                        ");
                    }
                    // New asset appears in view mode for anyone with the permission. It links to
                    // editasset.aspx with new=1 and carries nothing about this helpdesk user.
                    __w.Write("\r\n                                        <tr>\r\n                                            <td width=\"16\" align=\"center\" valign=\"middle\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/addtab.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\"/></td>\r\n                                            <td align=\"left\" class=\"stippel\"><a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("editasset.aspx?new=1\" class=\"clicklink\">New asset</a></td>\r\n                                            </tr>\r\n                                        \r\n                                    ");
                }
                __w.Write("\r\n                                </table>\r\n                            </td>\r\n                        </tr>\r\n                    ");
            }
            // From here on, the user content column is written regardless of permission.
            __w.Write("\r\n                </table>\r\n            </td>           \r\n            <td id=\"usercontent\" valign=\"top\">\r\n              <div class=\"compback\" width=\"100%\">\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n                  <tr>\r\n                    <td width=\"50\" class=\"lijntje\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/users_gnome.png\" alt=\"\" width=\"50\" height=\"50\" hspace=\"14\" vspace=\"2\" /></td>\r\n                    <td class=\"lijntje\">\r\n                        <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                        <tr>\r\n                        <td class=\"lijntje\">\r\n                          <span class=\"bigt\">\r\n                              ");
            if (string.IsNullOrEmpty(base.HdUser.Name)) {
                __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Userdomain));
                __w.Write("\\");
                __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Username));
                __w.Write("\r\n                              ");
            }
            else {
                __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Name));
                __w.Write("\r\n                              ");
            }
            __w.Write("\r\n                          </span>\r\n                          </td>\r\n                        </tr>\r\n                    </table>\r\n                    </td>\r\n                    </tr>\r\n                  </table>\r\n                </div>\r\n                <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px; margin-top: -1px;\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/user.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;Helpdesk user information</div>\r\n                <table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                     <tr>\r\n                       <td valign=\"top\">\r\n                        <table class=\"wrapa\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\r\n                            <tbody>\r\n                                <tr>\r\n                                    <td valign=\"top\">\r\n                                        <table width=\"100%\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\r\n                                             ");
            // Each field row follows one rule: it is shown while editing, and in view mode only
            // when its value is non-empty. For example, an empty Company gives no Company row when
            // viewing but an empty input when editing, so every field can be filled in.
            if ((this.editing || (string.IsNullOrEmpty(base.HdUser.Name) == false))) {
                __w.Write("\r\n                                             <tr>\r\n                                               <td align=\"right\" valign=\"top\"><strong>Name:</strong>&nbsp;</td>\r\n                                               <td align=\"left\" class=\"stippel\">\r\n                                                   ");
                // For the built-in admin account, as decided by IsBuiltInAdmin on its domain and
                // user name, the name stays read-only text even in edit mode. No name input is
                // rendered then, so the posted form carries no name field.
                if ((this.editing 
                            && (LS.General.IsBuiltInAdmin(base.HdUser.Userdomain, base.HdUser.Username) == false))) {
                    __w.Write("\r\n                                                        <input id=\"name\" name=\"name\" value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Name));
                    __w.Write("\" class=\"stylish inputWidth\"/>   \r\n                                                    ");
                }
                else {
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Name));
                    __w.Write("\r\n                                                    ");
                }
                __w.Write("\r\n                                               </td>\r\n                                             </tr>\r\n                                             ");
            }
            // Description is read from the page's own Description member rather than from HdUser,
            // unlike the other fields.
            if ((this.editing || (string.IsNullOrEmpty(this.Description) == false))) {
                __w.Write("\r\n                                             <tr>\r\n                                               <td align=\"right\" valign=\"top\"><strong>Description:</strong>&nbsp;</td>\r\n                                               <td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\">\r\n                                                   ");
                if (this.editing) {
                    // Text areas hold the encoded value as their content, while inputs carry it in
                    // value. Each control's name, description here, is the key the save post
                    // sends.
                    __w.Write("\r\n                                                        <textarea cols=\"40\" rows=\"3\" id=\"description\" name=\"description\" class=\"stylish\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Description));
                    __w.Write("</textarea>\r\n                                                    ");
                }
                else {
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Description));
                    __w.Write("\r\n                                                    ");
                }
                __w.Write("\r\n                                               </td>\r\n                                             </tr>\r\n                                             ");
            }
            if ((this.editing || (string.IsNullOrEmpty(base.HdUser.Company) == false))) {
                __w.Write("\r\n                                             <tr>\r\n                                               <td width=\"90\" align=\"right\" valign=\"top\"><strong>Company:</strong>&nbsp;</td>\r\n                                               <td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\">\r\n                                                   ");
                if (this.editing) {
                    __w.Write("\r\n                                                        <input id=\"company\" name=\"company\" value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Company));
                    __w.Write("\" class=\"stylish inputWidth\"/>   \r\n                                                    ");
                }
                else {
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Company));
                    __w.Write("\r\n                                                    ");
                }
                __w.Write("\r\n                                               </td>\r\n                                             </tr>\r\n                                             ");
            }
            if ((this.editing || (string.IsNullOrEmpty(base.HdUser.Department) == false))) {
                __w.Write("\r\n                                                 <tr>\r\n                                                   <td align=\"right\" valign=\"top\"><strong>Department:</strong>&nbsp;</td>\r\n                                                   <td align=\"left\" class=\"stippel\" style=\"white-space: wrap; max-width:300px\">\r\n                                                       ");
                if (this.editing) {
                    __w.Write("\r\n                                                            <textarea cols=\"40\" rows=\"3\" id=\"department\" name=\"department\" class=\"stylish\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Department));
                    __w.Write("</textarea>\r\n                                                        ");
                }
                else {
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Department));
                    __w.Write("\r\n                                                        ");
                }
                __w.Write("\r\n                                                   </td>\r\n                                                 </tr>\r\n                                             ");
            }
            if ((this.editing || (string.IsNullOrEmpty(base.HdUser.Info) == false))) {
                __w.Write("\r\n                                                 <tr>\r\n                                                   <td align=\"right\" valign=\"top\"><strong>Info:</strong>&nbsp;</td>\r\n                                                   <td align=\"left\" class=\"stippel\" style=\"white-space: wrap; max-width:300px\">\r\n                                                       ");
                if (this.editing) {
                    __w.Write("\r\n                                                            <textarea cols=\"40\" rows=\"3\" id=\"info\" name=\"info\" class=\"stylish\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Info));
                    __w.Write("</textarea>\r\n                                                        ");
                }
                else {
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Info));
                    __w.Write("\r\n                                                        ");
                }
                __w.Write("\r\n                                                   </td>\r\n                                                 </tr>\r\n                                             ");
            }
            __w.Write("\r\n                                        </table>\r\n                                        <br/>\r\n                                        <br/>\r\n                                    </td>\r\n                                    <td valign=\"top\" class=\"stipleft\">\r\n                                        <table width=\"100%\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\r\n                                            ");
            if ((this.editing || (string.IsNullOrEmpty(base.HdUser.Email) == false))) {
                __w.Write("\r\n                                                <tr>\r\n                                                    <td align=\"right\" valign=\"top\"><strong>E-mail:</strong>&nbsp;</td>\r\n                                                    <td align=\"left\" class=\"stippel\">\r\n                                                        ");
                if (this.editing) {
                    __w.Write("\r\n                                                            <input id=\"email\" name=\"email\" value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Email));
                    __w.Write("\" class=\"stylish inputWidth\"/>   \r\n                                                        ");
                }
                else {
                    __w.Write("\r\n                                                            <a href=\"mailto:");
                    // In view mode the email becomes a mailto link. The address is HTML-encoded in
                    // both the href and the link text, not URL-encoded.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Email));
                    __w.Write("\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Email));
                    __w.Write("</a>\r\n                                                        ");
                }
                __w.Write("\r\n                                                    </td>\r\n                                                </tr>\r\n                                            ");
            }
            if ((this.editing || (string.IsNullOrEmpty(base.HdUser.Address) == false))) {
                __w.Write("\r\n                                             <tr>\r\n                                               <td align=\"right\" valign=\"top\"><strong>Address:</strong>&nbsp;</td>\r\n                                               <td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\">\r\n                                                   ");
                if (this.editing) {
                    __w.Write("\r\n                                                        <textarea cols=\"40\" rows=\"3\" id=\"address\" name=\"address\" class=\"stylish\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Address));
                    __w.Write("</textarea> \r\n                                                    ");
                }
                else {
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Address));
                    __w.Write("\r\n                                                    ");
                }
                __w.Write("\r\n                                               </td>\r\n                                             </tr>\r\n                                             ");
            }
            if ((this.editing || (string.IsNullOrEmpty(base.HdUser.Telephone) == false))) {
                __w.Write("\r\n                                             <tr>\r\n                                               <td align=\"right\" valign=\"top\"><strong>Telephone:</strong>&nbsp;</td>\r\n                                               <td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\">\r\n                                                   ");
                if (this.editing) {
                    __w.Write("\r\n                                                            <input id=\"telephone\" name=\"telephone\" value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Telephone));
                    __w.Write("\" class=\"stylish inputWidth\"/>   \r\n                                                        ");
                }
                else {
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Telephone));
                    __w.Write("\r\n                                                        ");
                }
                __w.Write("\r\n                                               </td>\r\n                                             </tr>\r\n                                             ");
            }
            if ((this.editing || (string.IsNullOrEmpty(base.HdUser.Mobile) == false))) {
                __w.Write("\r\n                                             <tr>\r\n                                               <td align=\"right\" valign=\"top\"><strong>Mobile:</strong>&nbsp;</td>\r\n                                               <td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\">\r\n                                                   ");
                if (this.editing) {
                    __w.Write("\r\n                                                            <input id=\"mobile\" name=\"mobile\" value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Mobile));
                    __w.Write("\" class=\"stylish inputWidth\"/>   \r\n                                                        ");
                }
                else {
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Mobile));
                    __w.Write("\r\n                                                        ");
                }
                __w.Write("\r\n                                               </td>\r\n                                             </tr>\r\n                                             ");
            }
            if ((this.editing || (string.IsNullOrEmpty(base.HdUser.Fax) == false))) {
                __w.Write("\r\n                                             <tr>\r\n                                               <td align=\"right\" valign=\"top\"><strong>Fax:</strong>&nbsp;</td>\r\n                                               <td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\">\r\n                                                   ");
                if (this.editing) {
                    __w.Write("\r\n                                                            <input id=\"fax\" name=\"fax\" value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Fax));
                    __w.Write("\" class=\"stylish inputWidth\"/>   \r\n                                                        ");
                }
                else {
                    __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Fax));
                    __w.Write("\r\n                                                        ");
                }
                __w.Write("\r\n                                               </td>\r\n                                             </tr>\r\n                                             ");
            }
            // The preview URL includes file=HdUser.Image, so the thumbnail handler receives the
            // stored image name as well as the name and uid. Query separators are written as &amp;
            // because this URL sits in an HTML attribute, not in script.
            __w.Write("\r\n                                        </table>\r\n                                    </td>\r\n                                </tr>\r\n                            </tbody>\r\n                        </table>\r\n                        </td>\r\n                        <td valign=\"top\" class=\"stipleft\">\r\n                            <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                             <tr>\r\n                                <td align=\"center\">\r\n                                    <img class=\"avatar\" id=\"picture\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Thumbnail.aspx?user=");
            __w.Write(System.Web.HttpUtility.UrlEncode(base.HdUser.Name));
            __w.Write("&amp;uid=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.ClientID));
            __w.Write("&amp;file=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(base.HdUser.Image));
            __w.Write("&amp;size=100");
            // The version suffix is built the same way as in the head script, so both preview URLs
            // differ only in the file and forcemetro parameters.
            __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(base.HdUser.ClientID.ToString(), "", ""));
            __w.Write("\" alt=\"\"  hspace=\"6\"width=\"100\" height=\"100\"/>\r\n                                    <br class=\"clear\"/>\r\n                                    ");
            if (this.editing) {
                // The path checked is helpdesk\pictures\ plus the URL-encoded ClientID and .jpg;
                // for example, ClientID 42 gives helpdesk\pictures\42.jpg. Without a leading ~ or
                // slash, MapPath resolves it relative to the current request's directory.
                string str = ("helpdesk\\pictures\\" 
                            + (System.Web.HttpUtility.UrlEncode(base.HdUser.ClientID.ToString()) + ".jpg"));
                __w.Write("\r\n                                        <p id=\"imgInfo\" ");
                // When that file is missing, imgInfo is rendered hidden, so the delete icon shows
                // only for a stored picture. The delete handler hides the same element after
                // confirmation.
                if ((System.IO.File.Exists(this.Server.MapPath(str)) == false)) {
                    __w.Write("style=\"display: none;\"");
                }
                __w.Write(">\r\n                                            Image from Miletra folder <a id=\"imgDel\" href=\"#\"><img alt=\"delete\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/delete.png\"/></a>\r\n                                        </p>\r\n                                        <a id=\"newuserpic\" href=\"");
                __w.Write(LS.General.PathPrefix());
                // Clicks on this link are cancelled by the head script's #newuserpic handler,
                // which opens the upload dialog with a URL that adds the user's id.
                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage\" class=\"btn\" style=\"margin-top: 5px;\">Upload image</a>\r\n                                        ");
            }
            __w.Write(" \r\n                                    <br />\r\n                                </td>\r\n                             </tr>\r\n                           </table>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n                ");
            // The ticket section is written only when tickets has at least one row. With zero rows
            // neither the header bar nor #ticketstable exists, and ticketstblReplace does nothing
            // because its length check fails.
            if ((this.tickets.Rows.Count > 0)) {
                __w.Write("\r\n                    <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/layers-stack.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;Tickets <span style=\"font-weight: normal;\">(");
                // The count is the row total, passed through HtmlEncode's object overload.
                __w.Write(System.Web.HttpUtility.HtmlEncode(tickets.Rows.Count));
                // The real thead is hidden and the table is pushed down 22px; the overlay that
                // ticketstblReplace appends to #ticketstablediv sits in that space. The data-index
                // values 0 to 6 are what the overlay click handler matches, so this column order
                // must stay aligned with the overlay's.
                __w.Write(")</span></div>    \r\n                    <div id=\"ticketstablediv\" style=\"position: relative;\"></div> \r\n                    <div style=\"max-height: 300px; overflow: auto;\">\r\n                        <table id=\"ticketstable\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\"  style=\"margin-top: 22px;\">\r\n                        <thead style=\"display: none;\">\r\n                            <tr>\r\n                                <th data-index=\"0\" class=\"tblcell\">&nbsp;</th>\r\n                                <th data-index=\"1\" class=\"tblcell\">Created</th>\r\n                                <th data-index=\"2\" class=\"tblcell\">ID</th>\r\n                                <th data-index=\"3\" class=\"tblcell\">Subject</th>\r\n                                <th data-index=\"4\" class=\"tblcell\">Type</th>\r\n                                <th data-index=\"5\" class=\"tblcell\">State</th>\r\n                                <th data-index=\"6\" class=\"tblcell\">&nbsp;</th>\r\n                            </tr>\r\n                        </thead>\r\n                        <tbody>\r\n                            ");
                // Each row writes seven cells in the header's order. The date column is cast
                // straight to DateTime, so a DBNull date throws here. The value is formatted with
                // the current user's DateTimeFormat.
                foreach (System.Data.DataRow dr in tickets.Rows) {
                    __w.Write("\r\n                                <tr>\r\n                                    <td class=\"lef\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/startnew16.png\"/></td>\r\n                                    <td class=\"lef\" style=\"white-space: nowrap;\">");
                    __w.Write(((System.DateTime)(dr["date"])).ToString(LS.User.Current().DateTimeFormat));
                    __w.Write("</td>\r\n                                    <td class=\"lef\" style=\"white-space: nowrap;\">");
                    // ticketid is written unencoded three times: as cell text, inside the popup
                    // rel value after hdi||, and as the tid query of the ticket link.
                    __w.Write(dr["ticketid"]);
                    __w.Write("</td>\r\n                                    <td class=\"lef\" style=\"white-space: nowrap;\">\r\n                                        <a class=\"popup\" rel=\"hdi||");
                    __w.Write(dr["ticketid"]);
                    __w.Write("\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("helpdesk/ticket.aspx?tid=");
                    __w.Write(dr["ticketid"]);
                    __w.Write("\">");
                    // The subject goes through HtmlEncode's object overload on the raw column
                    // value.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(dr["subject"]));
                    __w.Write("</a>\r\n                                    </td>\r\n                                    <td class=\"lef\" style=\"white-space: nowrap; color:\">\r\n                                        <img align=\"absbottom\" alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("helpdesk/icons/");
                    // The type icon file name and type name both come from the HDTICKETTYPES
                    // cache, keyed by the row's tickettypeid as a string. The state colour and
                    // name come the same way from HDTICKETSTATES, keyed by ticketstateid.
                    __w.Write(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.HDTICKETTYPES, LS.Enums.TranslationAttribute.ICON, dr["tickettypeid"].ToString(), null));
                    __w.Write("\"/>\r\n                                        &nbsp; ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.HDTICKETTYPES, LS.Enums.TranslationAttribute.NAME, dr["tickettypeid"].ToString(), null)));
                    __w.Write("\r\n                                    </td>\r\n                                    <td class=\"lef\" style=\"white-space: nowrap;\"><span style=\"border-radius: 6px; padding: 2px 5px; background-color: ");
                    // The state colour is HTML-encoded into an inline background-color style, with
                    // white bold text on top.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.HDTICKETSTATES, LS.Enums.TranslationAttribute.COLOR, dr["ticketstateid"].ToString(), null)));
                    __w.Write("; font-weight: bold; color: white; box-shadow: 2px 2px 6px #bbb; margin: 0px 6px 6px 0px;\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.HDTICKETSTATES, LS.Enums.TranslationAttribute.NAME, dr["ticketstateid"].ToString(), null)));
                    // The last cell is empty with width 100%, so it absorbs the spare width and
                    // the other cells stay at their content widths.
                    __w.Write("</span></td>\r\n                                    <td class=\"lef\" style=\"width: 100%;\"></td>\r\n                                </tr>    \r\n                            ");
                }
                __w.Write("\r\n                        </tbody>\r\n                    </table>\r\n                    </div>\r\n                ");
            }
            // pictureHidden starts at 0 and has no name, so it travels only in the save URL.
            // delimg has a name, so it is posted in the serialized form: 1 after a confirmed
            // delete, 0 otherwise.
            __w.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <input type=\"hidden\" id=\"pictureHidden\" value=\"0\"/>\r\n    <input type=\"hidden\" id=\"delimg\" name=\"delimg\" value=\"0\"/>\r\n");
        }
        /// <summary>
        /// Runs from FrameworkInitialize and configures the page before its lifecycle proceeds:
        /// empty title, main.master as master, UTF-8 responses, and view state and event validation
        /// off. Culture is initialised before the content templates are added.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(ASP.hduser_aspx __ctrl) {
            __ctrl.Title = "";
            __ctrl.MasterPageFile = "~/main.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // HeadContent and MainContent must match content placeholder IDs in main.master for
            // the templates to be placed. The build methods run only when those templates are
            // instantiated.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        /// <summary>
        /// Base initialisation runs first, then the control tree is built, then the shared
        /// dependencies are attached. Request validation is enabled last, so later reads of form,
        /// query string and cookie values are checked for markup-like input.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.hduser_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed value that the page framework uses as this page type's hash; no
            // instance state affects it.
            return -487013693;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Delegates to the base Page implementation, which runs the page lifecycle, including
            // FrameworkInitialize and rendering.
            base.ProcessRequest(context);
        }
    }
}
