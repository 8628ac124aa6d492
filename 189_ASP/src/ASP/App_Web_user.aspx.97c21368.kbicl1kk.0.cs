/*
 * Renders the user detail page inside the main master page. The head template writes icon, script
 * and style links plus the client script that drives tabs, saving, deleting and picture upload;
 * the main template writes the header, the main and sub tab strips and the content pages for each
 * data source. Both templates read the same ViewModel and request values, and each tab's numeric
 * id is written from the same enum cast the script compares against. The constructor fills the
 * page's file dependency list once into static fields. FrameworkInitialize then builds the control
 * tree, attaches both templates and registers those dependencies before the request is processed.
 */
#pragma checksum "C:\inetpub\wwwroot\user.aspx.cs" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "2071CD2F98D7E2D7A84E996B8DD80F2029D9C2BC26317B527AA797C809212F19"
using LS.Enums; // the sub tab enums' GetIcon/GetDescription (the site's imported namespaces)
namespace ASP {
    
    
    /// <summary>
    /// user_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class user_aspx : global::user, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructed instance, so later instances of this page type skip
        /// building the dependency list and reuse the one already stored.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped list of the four files this page depends on. It is filled once in the
        /// constructor, stays null until then, and is handed to AddWrappedFileDependencies on every
        /// FrameworkInitialize call.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public user_aspx() {
            string[] dependencies;
            // The path the page reports as its own, the same value as the first entry of the
            // dependency list below.
            this.AppRelativeVirtualPath = "~/user.aspx";
            // The flag check keeps the array allocation and wrapping out of every later
            // construction of this page.
            if ((global::ASP.user_aspx.@__initialized == false)) {
                // Four entries: the page markup, the master page and its code file, and this
                // page's code file.
                dependencies = new string[4];
                dependencies[0] = "~/user.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/user.aspx.cs";
                // Wraps the path list into the object form that FrameworkInitialize passes to
                // AddWrappedFileDependencies, so later requests reuse it instead of rebuilding the
                // array.
                global::ASP.user_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after the list is stored, so in this constructor's order
                // the list already exists whenever the flag reads true.
                global::ASP.user_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Runs when the master page instantiates the HeadContent template. It adds no child
        /// controls; it gives the container a render delegate, so the container's output is
        /// whatever __RenderHeadContent1 writes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlHeadContent1(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderHeadContent1));
        }
        
        /// <summary>
        /// Writes the head template as one stream of literal text mixed with values from
        /// LS.General, the current user and ViewModel; parameterContainer is not read. The styles
        /// and script it emits are the client half of the tab, save, delete and upload behaviour
        /// that the elements written by the main template depend on.
        /// </summary>
        private void @__RenderHeadContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <link href=\"");
            
            #line 107 "C:\inetpub\wwwroot\user.aspx.cs"
            // The same PathPrefix value is placed before every image, script, style and page URL
            // this method writes, so all of them change together if the prefix changes.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/user3.png\" rel=\"icon\" type=\"image/png\" />\r\n    <script src=\"");
            
            #line 108 "C:\inetpub\wwwroot\user.aspx.cs"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("js/sorttable.js?");
            
            #line 108 "C:\inetpub\wwwroot\user.aspx.cs"
            // The web version is HTML-encoded and appended as a query string to the script URL. A
            // new version value gives a new URL, so the browser fetches the changed file instead
            // of reusing a cached copy.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            
            #line 109 "C:\inetpub\wwwroot\user.aspx.cs"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The stylesheet gets the version through a named webversion parameter, while the
            // sorttable script gets the bare value after the question mark; in both cases it only
            // changes the URL.
            @__w.Write("css/User.css?webversion=");
            
            #line 109 "C:\inetpub\wwwroot\user.aspx.cs"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            @__w.Write("\"/>\r\n    <style type=\"text/css\">\r\n        ");
            
            #line 111 "C:\inetpub\wwwroot\user.aspx.cs"
             // The edit-only rules are written only while ViewModel.Editing is true. The picture
             // then gets a pointer cursor on hover, and date and comment fields get an edit arrow
             // background. Outside edit mode the style element is written empty.
             if (ViewModel.Editing) { 
            
            #line default
            #line hidden
            @__w.Write(" \r\n            #userPicture:hover \r\n            {\r\n                cursor: pointer;   \r\n            }\r\n            \r\n            .reldate, .changeComment \r\n            {\r\n                background: url(\"");
            
            #line 118 "C:\inetpub\wwwroot\user.aspx.cs"
                        @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The arrow image also goes through PathPrefix, and the rule's closing brace ends the
            // edit-only branch.
            @__w.Write("images/editArrow.png\") no-repeat scroll right bottom rgba(0, 0, 0, 0);   \r\n            }\r\n        ");
            
            #line 119 "C:\inetpub\wwwroot\user.aspx.cs"
             } 
            
            #line default
            #line hidden
            // Writes the ready handler. It selects tabs first and hides the element before
            // #hduseredittbl when that table has no rows. It then binds the save click, which
            // clears onbeforeunload before posting, so the edit-mode leave prompt does not appear
            // on the redirect that follows a successful save.
            @__w.Write("\r\n    </style>\r\n    <script src=\"js/JSON2.js\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n\r\n        $(document).ready(function () {\r\n            initializeTabs();\r\n\r\n            if($(\'#hduseredittbl table tr\').length == 0) $(\'#hduseredittbl\').prev().hide();\r\n            \r\n            $(document).on(\'click\', \'#saveUserChanges\', function (e) {\r\n                e.preventDefault();\r\n                window.onbeforeunload = null;\r\n                var form = $(\"#");
            
            #line 131 "C:\inetpub\wwwroot\user.aspx.cs"
                       // ClientID is written raw into the jQuery id selector. form.serialize()
                       // therefore posts the fields inside the page's server form, which include
                       // the hidden delimg and makehd inputs written at the end of the main
                       // template.
                       @__w.Write(this.Page.Form.ClientID);
            
            #line default
            #line hidden
            @__w.Write("\");\r\n                $.post(\'");
            
            #line 132 "C:\inetpub\wwwroot\user.aspx.cs"
                   @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The save request goes to UserActions.aspx with action=saveuser. The user is
            // identified in the query string, and the edited values travel in the POST body.
            @__w.Write("UserActions.aspx?action=saveuser&username=");
            
            #line 132 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                  // Username, domain and Ou are URL-encoded so that
                                                                  // characters such as '&', '=' or spaces stay inside
                                                                  // their own parameter. For example, an Ou of "Sales
                                                                  // & Ops" is sent as "Sales+%26+Ops".
                                                                  @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Username));
            
            #line default
            #line hidden
            @__w.Write("&userdomain=");
            
            #line 132 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                      @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Userdomain));
            
            #line default
            #line hidden
            @__w.Write("&Ou=");
            
            #line 132 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                                // Ou is sent only with the save request. The reload
                                                                                                                                                                                                // URL written below does not carry it.
                                                                                                                                                                                                @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Ou));
            
            #line default
            #line hidden
            // The response text is parsed as JSON. A truthy Error shows Emsg in an error alert and
            // leaves the page as it is. Any other result reloads this page for the saved user, and
            // a failed request shows a generic database alert.
            @__w.Write("\', form.serialize(), function (data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    else window.location = \"");
            
            #line 135 "C:\inetpub\wwwroot\user.aspx.cs"
                                       @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("user.aspx?username=");
            
            #line 135 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                           // The reload URL carries username, userdomain and
                                                                                                           // upn, each URL-encoded, so the page reopens on the
                                                                                                           // same user after saving.
                                                                                                           @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Username));
            
            #line default
            #line hidden
            @__w.Write("&userdomain=");
            
            #line 135 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                                  @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Userdomain));
            
            #line default
            #line hidden
            @__w.Write("&upn=");
            
            #line 135 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                                                                                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Upn));
            
            #line default
            #line hidden
            // The fail handler covers only a failed request. A response that is not valid JSON
            // makes JSON.parse throw inside the success callback instead.
            @__w.Write("\";\r\n                })\r\n                .fail(function () {\r\n                    CustomAlert(\'Database error.\');\r\n                });\r\n            });\r\n\r\n            $(document).on(\'click\', \'#deleteuser\', function(e) {\r\n                e.preventDefault();\r\n                StandardDialog(\'");
            
            #line 142 "C:\inetpub\wwwroot\user.aspx.cs"
                           // Delete goes through StandardDialog with the deleteuser URL and a
                           // title. Only its callback clears the leave prompt and sends the
                           // browser to Default.aspx.
                           @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("UserActions.aspx?action=deleteuser&username=");
            
            #line 142 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Username));
            
            #line default
            #line hidden
            @__w.Write("&userdomain=");
            
            #line 142 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                                @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Userdomain));
            
            #line default
            #line hidden
            // The dialog title is the fixed text "Deleting a user"; the callback's data argument
            // is not read.
            @__w.Write("\', \'Deleting a user\', function(data) {\r\n                    window.onbeforeunload = null;\r\n                    window.location = \'");
            
            #line 144 "C:\inetpub\wwwroot\user.aspx.cs"
                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Sets up the upload dialog around the #frfileupload iframe. The iframe's src is first
            // reassigned to itself so its form loads fresh. The Ok button clicks the iframe's own
            // #btnOK and shows its loading indicator, and closing the dialog reloads the iframe
            // through UploadImg. Clicks on #imgUpload and #userPicture are unbound with off()
            // before on(), so running this setup again does not stack duplicate handlers. Clicking
            // the picture just clicks #imgUpload, which loads that link's href into the iframe and
            // opens the dialog.
            @__w.Write("Default.aspx\';\r\n                });\r\n            });\r\n            \r\n            $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\")); //reload iframe FIX\r\n\r\n            $(\"#frfileupload\").dialog({\r\n                autoOpen: false,\r\n                title: \"Upload user image\",\r\n                width: \"440px\",\r\n                close: function (event, ui) { UploadImg(event, ui); },\r\n                modal: true,\r\n                draggable: false,\r\n                buttons: {\r\n                    \"Ok\": function () {\r\n                        //access iframe trick\r\n                        $(\'#frfileupload iframe\').contents().find(\'#btnOK\').click();\r\n                        $(\'#frfileupload iframe\').contents().find(\'#loading\').css(\"visibility\", \"visible\");\r\n\r\n                    },\r\n                    \"Cancel\": function () {\r\n                        $(this).dialog(\"close\");\r\n                    }\r\n                }\r\n            });\r\n            \r\n            $(document).off(\'click\', \'#imgUpload\');\r\n            $(document).on(\'click\', \'#imgUpload\', function (event) {\r\n                event.preventDefault();\r\n                $(\"#frfileupload iframe\").attr(\"src\", $(\"#imgUpload\").attr(\"href\"));\r\n                $(\'#frfileupload iframe\').contents().find(\'#btnOK\').css(\"display\", \"none\");\r\n                $(\"#frfileupload\").dialog(\'open\');\r\n            });\r\n            $(document).off(\'click\', \'#userPicture\');\r\n            $(document).on(\'click\', \'#userPicture\', function (){ $(\'#imgUpload\').click();});\r\n            \r\n            $(\".datepicker\").datepicker({ dateFormat: \'");
            
            #line 179 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 // The datepicker format comes from the signed-in
                                                 // user's settings and is written raw inside a quoted
                                                 // script string.
                                                 @__w.Write(LS.User.Current().JDateFormat);
            
            #line default
            #line hidden
            @__w.Write("\', firstDay: \'");
            
            #line 179 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                  // The first day of the week comes from the same
                                                                                  // current user and is also written inside quotes.
                                                                                  @__w.Write(LS.User.Current().Firstdayofweek);
            
            #line default
            #line hidden
            // After the date pickers, the ticket header overlay is built once. Every .userdataTab
            // that contains a table.tabTable with no rows gets a "No data found." note after its
            // first div.cbar. A tab without such a table is left unchanged.
            @__w.Write("\' });\r\n\r\n            ticketstblReplace();\r\n\r\n            $(\'.userdataTab\').each(function () {\r\n                if ($(this).find(\'table.tabTable\').length !== 0 && $(this).find(\'table.tabTable tr\').length === 0) {\r\n                    $(this).find(\'div.cbar:first-child\').after(\'<div style=\"margin: 10px;\">No data found.</div>\');\r\n                }\r\n            });\r\n        });\r\n\r\n        function initializeTabs() {\r\n            var mainTabId = ");
            
            #line 189 "C:\inetpub\wwwroot\user.aspx.cs"
                        // The requested main tab comes from the maintab query value and defaults
                        // to 1 when that value is missing or empty. For maintab=3 the script line
                        // reads "var mainTabId = 3;". A value that int.Parse cannot read, such as
                        // "abc", throws a FormatException and stops the rendering of this
                        // template.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode((!string.IsNullOrEmpty(Request["maintab"]) ? int.Parse(Request["maintab"]) : 1)));
            
            #line default
            #line hidden
            @__w.Write(";\r\n            var subTabId = ");
            
            #line 190 "C:\inetpub\wwwroot\user.aspx.cs"
                        // The same rule applies to subtab: missing or empty gives 1, a number is
                        // written as is, and a non-numeric value throws during rendering.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode((!string.IsNullOrEmpty(Request["subtab"]) ? int.Parse(Request["subtab"]) : 1)));
            
            #line default
            #line hidden
            // The requested pair is used only when the main tab cell and a sub tab cell under that
            // parent both exist. Otherwise the first main tab is chosen together with the
            // requested sub tab id. When no main tab exists at all, the content with main id 1 and
            // sub id 1 is shown directly.
            @__w.Write(";\r\n\r\n            var mainTab = $(\"#mainTabs tr:first-child td[data-id=\" + mainTabId + \"]\");\r\n            var subTab = $(\".subTabRow[data-parent-id=\" + mainTabId + \"] tr:first-child td[data-id=\" + subTabId + \"]\");\r\n\r\n            if (mainTab.length !== 0 && subTab.length !== 0) {\r\n                selectMainAndSubTab(mainTabId, subTabId);\r\n            } else {\r\n                var firstMainTab = $(\"#mainTabs tr:first-child td:first-child\");\r\n                if (firstMainTab.length !== 0) {\r\n                    selectMainAndSubTab(firstMainTab.attr(\'data-id\'), subTabId);\r\n                } else {\r\n                    // if there are no tabs, still show general data\r\n                    showTabContent(");
            
            #line 203 "C:\inetpub\wwwroot\user.aspx.cs"
                              // Both arguments are the literal 1, the same value as the query
                              // string defaults above.
                              @__w.Write(System.Web.HttpUtility.HtmlEncode(1));
            
            #line default
            #line hidden
            @__w.Write(", ");
            
            #line 203 "C:\inetpub\wwwroot\user.aspx.cs"
                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode(1));
            
            #line default
            #line hidden
            // closeIframe receives the upload page's result text and compares it with three exact
            // error strings. Each match shows an alert, reloads the iframe and hides its #btnOK
            // again. Any other text counts as success: the picture info rows and the default image
            // controls are shown, and the picture source is replaced with a new thumbnail URL.
            @__w.Write(");\r\n                }\r\n                \r\n            }\r\n        }\r\n\r\n        function UploadImg(event, ui) {\r\n            //reload iframe\r\n            $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n        }\r\n\r\n\r\n        function closeIframe(data) {\r\n            if (data == \"error: no file selected\") {\r\n                CustomAlert(\"please select file\", \"Error\", \"error\");\r\n                //reload iframe\r\n                $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n                $(\'#frfileupload iframe\').contents().find(\'#btnOK\').css(\"display\", \"none\");\r\n            } else if (data == \"Error: during uploading script\") {\r\n                CustomAlert(\"error during uploading file\", \"Error\", \"error\");\r\n                //reload iframe\r\n                $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n                $(\'#frfileupload iframe\').contents().find(\'#btnOK\').css(\"display\", \"none\");\r\n            } else if (data == \"Error: filesize exeeded\") {\r\n                CustomAlert(\"Max size exceeded(standard 4MB)\", \"Error\", \"error\");\r\n                $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n                $(\'#frfileupload iframe\').contents().find(\'#btnOK\').css(\"display\", \"none\");\r\n            }\r\n            else {\r\n                $(\'#imgInfo\').show();\r\n                $(\'#imgInfo td\').show();\r\n                $(\'.customdefaultimg\').show();\r\n                $(\'#userPicture\').attr(\'src\', \'");
            
            #line 236 "C:\inetpub\wwwroot\user.aspx.cs"
                                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/loading.gif\');\r\n                $(\'#userPicture\').attr(\'src\', \'Thumbnail.aspx?user=");
            
            #line 237 "C:\inetpub\wwwroot\user.aspx.cs"
                                         // The thumbnail URL names the user and the domain, both
                                         // URL-encoded, and asks for size=100 with temp=1.
                                         @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Username));
            
            #line default
            #line hidden
            @__w.Write("&domain=");
            
            #line 237 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                              @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Userdomain));
            
            #line default
            #line hidden
            // ddd gets a fresh random number from 0 to 10000 on each call. Consecutive uploads
            // therefore produce different URLs, and the browser requests the image again instead
            // of reusing its cached copy.
            @__w.Write("&size=100&temp=1&ddd=\' + Math.round(Math.random()*10000) + \'");
            
            #line 237 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                                              if (Application["UserThumbnailVersions"] != null && ((System.Collections.Generic.Dictionary<string, int>)Application["UserThumbnailVersions"]).ContainsKey(ViewModel.Userdomain + "\\" + ViewModel.Username)) { Response.Write("&imageversion=" + ((System.Collections.Generic.Dictionary<string, int>)Application["UserThumbnailVersions"])[ViewModel.Userdomain + "\\" + ViewModel.Username].ToString()); }
            
            #line default
            #line hidden
            // After a successful upload, delimg is set back to "0" in the hidden field that the
            // save form posts, and the upload dialog is closed.
            @__w.Write("\');\r\n                $(\'#delimg\').val(\'0\');\r\n                $(\'#frfileupload\').dialog(\'close\');\r\n            }\r\n        }\r\n        \r\n        ");
            
            #line 243 "C:\inetpub\wwwroot\user.aspx.cs"
         // The leave prompt is installed only in edit mode. The save and delete handlers set
         // onbeforeunload to null before they navigate, so the prompt appears only when the page
         // is left some other way.
         if (ViewModel.Editing) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n            window.onbeforeunload = function() {\r\n                return \"Continue without saving?\";\r\n            };\r\n        ");
            
            #line 247 "C:\inetpub\wwwroot\user.aspx.cs"
         } 
            
            #line default
            #line hidden
            // The ticket table's header is recreated as an absolutely positioned overlay whose
            // seven column widths are read from the first body row of #ticketstable, and it is
            // rebuilt on every resize. Clicking an overlay header forwards the click to the real
            // header with the same data-index, then copies that header's content back. In
            // #hduseredittbl, clicking an image next to a checkbox toggles the checkbox, and
            // typing in a row checks that row's box. The make-helpdesk button sets makehd to "1",
            // shows the .ishduser elements and removes itself.
            @__w.Write("\r\n\r\n        $(window).resize(function () {\r\n            ticketstblReplace();\r\n        });\r\n        \r\n        function ticketstblReplace() {\r\n            if($(\'#ticketstable\').length > 0) {\r\n                $(\'#ticketstblreplace\').remove();\r\n                var table = \'<table id=\"ticketstblreplace\" style=\"position: absolute; left: 0px; top: 0px; z-index: 5;\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\"><thead><tr><th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').width() + \'\">&nbsp;</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').next().width() + \'\">Created</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').next().next().width() + \'\">ID</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').next().next().next().width() + \'\">Subject</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').next().next().next().next().width() + \'\">Type</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').next().next().next().next().next().width() + \'\">State</th>\';\r\n                table += \'<th class=\"tblcell\" width=\"\' + $(\'#ticketstable tbody tr:first-child td:first-child\').next().next().next().next().next().next().width() + \'\">&nbsp;</th></tr></thead></table>\';\r\n                $(\'#ticketstablediv\').append(table);\r\n            } \r\n        }\r\n        \r\n        var sortticktbl = undefined;\r\n        $(document).on(\'click\', \'#ticketstblreplace th\', function () {\r\n            $(\'#ticketstblreplace th span\').remove();\r\n            $(\'#ticketstable thead tr th[data-index=\"\' + $(this).index() + \'\"]\').trigger(\'click\');\r\n            $(this).html($(\'#ticketstable thead tr th[data-index=\"\' + $(this).index() + \'\"]\').html());\r\n        });\r\n\r\n        $(document).on(\'click\', \'#hduseredittbl img\', function() {\r\n            if($(this).prev().is(\'input:checkbox\')) $(this).prev().trigger(\'click\');\r\n        });\r\n        $(document).on(\'keyup\', \'#hduseredittbl input, #hduseredittbl textarea\', function() {\r\n            $(this).closest(\'tr\').find(\'input:checkbox\').prop(\'checked\', true);\r\n        });\r\n\r\n        $(document).on(\'click\', \'#makehduser\', function(e) {\r\n            e.preventDefault();\r\n            $(\'#makehd\').val(\'1\');\r\n            $(\'.ishduser\').show();\r\n            $(this).remove();\r\n        });\r\n\r\n        $(document).on(\'click\', \'#mainTabs tr td:not(.selected)\', function () {\r\n            var id = $(this).data(\'id\');\r\n            selectMainAndSubTab(id);\r\n        });\r\n\r\n        $(document).on(\'click\', \'.subTabTable tr td:not(.selected)\', function () {\r\n            var mainTabId = $(this).parents(\".subTabRow\").data(\"parent-id\");\r\n            var subTabId = $(this).data(\'id\');\r\n            selectSubTab(mainTabId, subTabId);\r\n        });\r\n\r\n        function selectMainAndSubTab(mainTabId, subTabId) {\r\n            if (!mainTabId) {\r\n                var firstMainTab = $(\"#mainTabs tr:first-child td:first-child\");\r\n                mainTabId = firstMainTab.data(\"id\");\r\n            }\r\n\r\n            selectMainTab(mainTabId);\r\n            var subTabRow = $(\'.subTabRow[data-parent-id=\' + mainTabId + \']\');\r\n            if (!subTabId) {\r\n                var firstSubTab = subTabRow.find(\".subTabTable tr:first-child td:first-child\");\r\n                subTabId = firstSubTab.data(\"id\");\r\n            }\r\n            selectSubTab(mainTabId, subTabId);\r\n        }\r\n\r\n        function selectMainTab(mainTabId) {\r\n            var mainTab = $(\'#mainTabs tr td[data-id=\'+mainTabId+\']\');\r\n            $(\'#mainTabs tr td\').removeClass(\'selected\');\r\n            selectTab(mainTab);\r\n            $(\'.subTabRow\').hide();\r\n            var subTabRow = $(\'.subTabRow[data-parent-id=\' + mainTabId + \']\');\r\n            var subTabs = $(subTabRow.find(\'.subTabTable tr td\'));\r\n            if (subTabs.length > 1) {\r\n                $(\"#mainTabsDivider\").show();\r\n                subTabRow.show();\r\n            } else {\r\n                $(\"#mainTabsDivider\").hide();\r\n            }\r\n        }\r\n\r\n        function selectSubTab(mainTabId, subTabId) {\r\n            var subTabRow = $(\'.subTabRow[data-parent-id=\' + mainTabId + \']\');\r\n            var subTab = subTabRow.find(\'tr td[data-id=\' + subTabId + \']\');\r\n            subTabRow.find(\'.subTabTable tr td\').removeClass(\'selected\');\r\n            selectTab(subTab);\r\n            showTabContent(mainTabId, subTabId);\r\n\r\n            // exception for helpdesk\r\n            if (mainTabId == \'");
            
            #line 405 "C:\inetpub\wwwroot\user.aspx.cs"
                         // selectMainAndSubTab falls back to the first main tab, and then to the
                         // first sub tab under it, when either id is missing. selectMainTab hides
                         // every sub tab row and shows its own row only when it holds more than
                         // one sub tab. The Helpdesk id written here comes from the same enum cast
                         // used for that tab's data-id, so the string comparison matches.
                         @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.UserDataType.Helpdesk));
            
            #line default
            #line hidden
            @__w.Write("\' && subTabId == \'");
            
            #line 405 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                       // The exception applies only to the General sub tab
                                                                                                       // of the Helpdesk main tab. Showing it rebuilds the
                                                                                                       // ticket header overlay from the table that is now
                                                                                                       // displayed.
                                                                                                       @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.HelpdeskUserDataType.General));
            
            #line default
            #line hidden
            // showTabContent hides every .userdataTab and shows only the one whose data-id and
            // data-parent-id both match. When none matches, all content stays hidden.
            @__w.Write("\') {\r\n                ticketstblReplace();\r\n            }\r\n        }\r\n\r\n        function showTabContent(parentId, subTabId) {\r\n            $(\'.userdataTab\').css(\'display\', \'none\');\r\n            var tabContent = $(\'.userdataTab[data-id=\' + subTabId + \'][data-parent-id=\' + parentId + \']\');\r\n            tabContent.show();\r\n        }\r\n\r\n        function selectTab(tab) {\r\n            tab.addClass(\'selected\');\r\n        }\r\n\r\n    </script>\r\n");
        }
        
        /// <summary>
        /// Runs when the master page instantiates the MainContent template and gives the container
        /// __RenderContent2 as its render delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the main content template. It stops with a "Missing username" notice when nothing
        /// identifies a user. Otherwise it runs the navigation page, writes the header and both tab
        /// strips, runs the content page for each data source the ViewModel reports, and ends with
        /// the hidden delimg and makehd inputs that the save form posts.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n");
            
            #line 421 "C:\inetpub\wwwroot\user.aspx.cs"
 // The notice is shown only when all five are absent: no Office 365 data, no Azure AD data, no
 // username and no upn in the request, and no Exchange entries. Any one of them is enough to
 // render the full page; for example, a request with only upn set still continues.
 if (!ViewModel.HasOffice365Data
    && !ViewModel.HasAzureAdData
    && string.IsNullOrEmpty(Request["username"])
    && ViewModel.ExchangeUserIdsAndServernames.Count == 0
    && string.IsNullOrEmpty(Request["upn"])) 
{ 
    
            #line default
            #line hidden
            // The notice places a "?" over the users icon, using absolute positioning inside a
            // relatively positioned cell.
            @__w.Write("\r\n    <table style=\"margin-left: 10px; margin-top: 0px; float: left; font-weight: bold;\">\r\n        <tr>\r\n            <td style=\"position: relative;\">\r\n                <img alt=\"\" src=\"");
            
            #line 427 "C:\inetpub\wwwroot\user.aspx.cs"
                           @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/users_gnome.png\" width=\"64\" height=\"64\"/>\r\n                <span style=\"position: absolute; top: 42px; left: 37px;\">?</span>\r\n            </td>\r\n            <td>\r\n                <span class=\"rred\">Missing username.</span>\r\n            </td>\r\n        </tr>\r\n    </table>     \r\n");
            
            #line 434 "C:\inetpub\wwwroot\user.aspx.cs"
     // Returning here ends this template's output after the notice, so no navigation, tabs,
     // content pages or hidden inputs are written for this request.
     return;
}

            
            #line default
            #line hidden
            // The outer table puts the navigation in a 160-pixel left column and the user content
            // beside it.
            @__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n      <tr>\r\n        <td id=\"navigationLeft\" width=\"160\" valign=\"top\">\r\n            ");
            
            #line 438 "C:\inetpub\wwwroot\user.aspx.cs"
        // Runs the navigation page within the current request. The flags are appended with '&',
        // relying on TabUrlParameters to supply the '?' and the leading parameters.
        // existsindatabase and islocaluser become "1" or "0", and hduserid is written as its
        // number, giving for example "&existsindatabase=1&islocaluser=0&hduserid=0".
        Server.Execute(LS.General.PathPrefix() + "User/Navigation.aspx" + (ViewModel.TabUrlParameters) + "&existsindatabase=" + (ViewModel.HasOnPremisesAdData ? "1" : "0") + "&islocaluser=" + (ViewModel.IsLocalUser ? "1" : "0") + "&hduserid=" + ViewModel.HdUserId);
            
            #line default
            #line hidden
            @__w.Write("\r\n        </td>\r\n\r\n        <td id=\"usercontent\" valign=\"top\"><div class=\"mcontent0\">\r\n          <div class=\"compback\" width=\"100%\">\r\n            <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n              <tr>\r\n                <td width=\"50\"><img src=\"");
            
            #line 443 "C:\inetpub\wwwroot\user.aspx.cs"
                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/usersbig.png\" alt=\"\" width=\"50\" height=\"50\" hspace=\"14\" vspace=\"2\" /></td>\r\n                <td><table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                  <tr>\r\n                    <td class=\"lijntje\"><span class=\"bigt\">\r\n                      ");
            
            #line 446 "C:\inetpub\wwwroot\user.aspx.cs"
                 // The display name is HTML-encoded before output, as is the title written below.
                 @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.GetUserDisplayName()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                      </span>\r\n                      ");
            
            #line 448 "C:\inetpub\wwwroot\user.aspx.cs"
                       // "Disabled in AD" is appended only when on-premises AD data exists and
                       // reports the account as not enabled. Without AD data, the enabled state is
                       // not shown at all.
                       if (ViewModel.HasOnPremisesAdData && !ViewModel.IsEnabled) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            - <span class=\"bigt rred\">Disabled in AD</span>\r\n                      ");
            
            #line 450 "C:\inetpub\wwwroot\user.aspx.cs"
                       } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </td>\r\n                  </tr>\r\n                  <tr>\r\n                    <td>");
            
            #line 454 "C:\inetpub\wwwroot\user.aspx.cs"
                   // This writes the page Title, which starts as an empty string when the control
                   // tree is built.
                   @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Title));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                  </tr>\r\n                </table></td>\r\n                </tr>\r\n                <tr>\r\n                    <td colspan=\"2\">\r\n                        <div id=\"mainTabs\" class=\"tabs\">\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" ");
            
            #line 460 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                         // When at most one source holds data, the main tab
                                                                         // strip is still written but hidden with
                                                                         // display:none. The script can still find its cells,
                                                                         // and the user sees no tab bar.
                                                                         if (ViewModel.NumberOfSourcesWithData <= 1) { 
            
            #line default
            #line hidden
            @__w.Write("style=\"display:none\" ");
            
            #line 460 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                             }
            
            #line default
            #line hidden
            @__w.Write(">\r\n                                <tr>\r\n                                    ");
            
            #line 462 "C:\inetpub\wwwroot\user.aspx.cs"
                                     // Exactly one first main tab is always written, and it always
                                     // uses the OnPremisesAd id. It shows the directory icon and
                                     // label when on-premises data exists or the user is not
                                     // local, and the local user icon and label otherwise. The
                                     // else branch's test is always true when it is reached,
                                     // because failing the first test means IsLocalUser is true.
                                     if (ViewModel.HasOnPremisesAdData || !ViewModel.IsLocalUser) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        <td data-id=\"");
            
            #line 463 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.UserDataType.OnPremisesAd));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"selected\" valign=\"top\">\r\n                                            <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 464 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 464 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               // Icon file names and labels come from the GetIcon
                                                                                                                               // and GetDescription extensions on the enum value,
                                                                                                                               // and both are HTML-encoded.
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.OnPremisesAd.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 464 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.OnPremisesAd.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                    ");
            
            #line 466 "C:\inetpub\wwwroot\user.aspx.cs"
                                     } else if (ViewModel.IsLocalUser) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        <td data-id=\"");
            
            #line 467 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.UserDataType.OnPremisesAd));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"selected\" valign=\"top\">\r\n                                            <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 468 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 468 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               // The local user tab keeps the OnPremisesAd data-id
                                                                                                                               // but takes its icon and label from LocalUser, so
                                                                                                                               // the script pairs it with the on-premises sub tab
                                                                                                                               // row and content.
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.LocalUser.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 468 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.LocalUser.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                    ");
            
            #line 470 "C:\inetpub\wwwroot\user.aspx.cs"
                                     } 
                                     // The Azure AD tab is written only when Azure AD data exists.
                                     // Like every tab after the first, it carries no selected
                                     // class.
                                     if (ViewModel.HasAzureAdData) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        <td data-id=\"");
            
            #line 471 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.UserDataType.AzureAd));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 472 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 472 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.AzureAd.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 472 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                          @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.AzureAd.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                    ");
            
            #line 474 "C:\inetpub\wwwroot\user.aspx.cs"
                                     } 
                                     // The Helpdesk tab appears for a user whose helpdesk id is
                                     // above zero or while editing, so in edit mode the tab exists
                                     // even when HdUserId is 0 or below.
                                     if (ViewModel.HdUserId > 0 || ViewModel.Editing) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        <td data-id=\"");
            
            #line 475 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.UserDataType.Helpdesk));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 476 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 476 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.Helpdesk.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 476 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.Helpdesk.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                    ");
            
            #line 478 "C:\inetpub\wwwroot\user.aspx.cs"
                                     } 
                                     // The Office 365 tab is written only when Office 365 data
                                     // exists.
                                     if (ViewModel.HasOffice365Data) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        <td data-id=\"");
            
            #line 479 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.UserDataType.O365));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 480 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 480 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.O365.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 480 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                          @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.O365.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                    ");
            
            #line 482 "C:\inetpub\wwwroot\user.aspx.cs"
                                     } 
                                     if (ViewModel.ExchangeUserIdsAndServernames.Count > 0) { 
                                        // One Exchange main tab is written for each entry in
                                        // ExchangeUserIdsAndServernames, in the collection's
                                        // iteration order.
                                        foreach (var entry in ViewModel.ExchangeUserIdsAndServernames) {
            
            #line default
            #line hidden
            @__w.Write("\r\n                                            <td data-id=\"");
            
            #line 484 "C:\inetpub\wwwroot\user.aspx.cs"
                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.UserDataType.ExchangeOnPremises));
            
            #line default
            #line hidden
            @__w.Write("-");
            
            #line 484 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                             // The data-id is the ExchangeOnPremises number, a
                                                                                                             // hyphen and the entry key, so each Exchange tab and
                                                                                                             // its sub tab row share an id that differs from
                                                                                                             // every other entry's. For key 12 the id ends in
                                                                                                             // "-12".
                                                                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode(entry.Key));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                                <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 485 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                         @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 485 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                   @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.ExchangeOnPremises.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>\r\n                                                    &nbsp;");
            
            #line 486 "C:\inetpub\wwwroot\user.aspx.cs"
                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.UserDataType.ExchangeOnPremises.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                                    ");
            
            #line 487 "C:\inetpub\wwwroot\user.aspx.cs"
                                                // The server name, which is the entry's value,
                                                // follows the label only when there are two or more
                                                // entries. With a single entry the label is the
                                                // plain description.
                                                if (ViewModel.ExchangeUserIdsAndServernames.Count > 1) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                                        - ");
            
            #line 488 "C:\inetpub\wwwroot\user.aspx.cs"
                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode(entry.Value));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                                    ");
            
            #line 489 "C:\inetpub\wwwroot\user.aspx.cs"
                                                } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                            </td>\r\n                                    ");
            
            #line 491 "C:\inetpub\wwwroot\user.aspx.cs"
                                        }
                                    } 
            
            #line default
            #line hidden
            // This closes the main strip and starts the sub tab rows. Each row starts hidden
            // through the display-none class and carries its main tab's id in data-parent-id,
            // which is how the script pairs a main tab with its sub tabs and content.
            @__w.Write("\r\n                                </tr>  \r\n                            </table>\r\n                            <div id=\"mainTabsDivider\" class=\"lijntje\"/>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"display-none subTabRow\" data-parent-id=\"");
            
            #line 498 "C:\inetpub\wwwroot\user.aspx.cs"
                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.UserDataType.OnPremisesAd));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                    <td colspan=\"2\">\r\n                        <div class=\"tabs\">\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" class=\"subTabTable\">\r\n                                <tr>\r\n                                    <td data-id=\"");
            
            #line 502 "C:\inetpub\wwwroot\user.aspx.cs"
                                                         // Each sub tab row starts with a General cell marked
                                                         // as selected. For on-premises AD, four more sub
                                                         // tabs follow only for a non-local user with AD
                                                         // data. A local user's row therefore has one cell,
                                                         // and selectMainTab keeps it hidden.
                                                         @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.OnPremisesAdUserDataType.General));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"selected\" valign=\"top\">\r\n                                        <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 503 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 503 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.General.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 503 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                                    @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.General.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>        \r\n                                    ");
            
            #line 505 "C:\inetpub\wwwroot\user.aspx.cs"
                                     if (!ViewModel.IsLocalUser && ViewModel.HasOnPremisesAdData) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        <td data-id=\"");
            
            #line 506 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 // The Address, Phone, Organization, Audit and
                                                 // ExtensionAttributes sub tabs each get their enum
                                                 // id, icon and label in the same cell layout as
                                                 // General.
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.OnPremisesAdUserDataType.Address));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 507 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 507 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.Address.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 507 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                       @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.Address.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                        <td data-id=\"");
            
            #line 509 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.OnPremisesAdUserDataType.Phone));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 510 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 510 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.Phone.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 510 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                       @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.Phone.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                        <td data-id=\"");
            
            #line 512 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.OnPremisesAdUserDataType.Organization));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 513 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 513 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.Organization.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 513 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.Organization.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                        <td data-id=\"");
            
            #line 515 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.OnPremisesAdUserDataType.Audit));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 516 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 516 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.Audit.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 516 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                       @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.Audit.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                        <td data-id=\"");
            
            #line 518 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.OnPremisesAdUserDataType.ExtensionAttributes));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                            <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 519 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 519 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.ExtensionAttributes.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 519 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataType.ExtensionAttributes.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        </td>\r\n                                    ");
            
            #line 521 "C:\inetpub\wwwroot\user.aspx.cs"
                                     } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                </tr>  \r\n                            </table>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"display-none subTabRow\" data-parent-id=\"");
            
            #line 527 "C:\inetpub\wwwroot\user.aspx.cs"
                                                             // The Azure AD sub tab row is written in every case,
                                                             // with five sub tabs. Without Azure AD data no main
                                                             // tab carries its id, so the row is never shown.
                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.UserDataType.AzureAd));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                    <td colspan=\"2\">\r\n                        <div class=\"tabs\">\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" class=\"subTabTable\">\r\n                                <tr>\r\n                                    <td data-id=\"");
            
            #line 531 "C:\inetpub\wwwroot\user.aspx.cs"
                                                         @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.AzureAdUserDataType.General));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"selected\" valign=\"top\">\r\n                                        <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 532 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 532 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataType.General.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 532 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                          @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataType.General.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>\r\n                                    <td data-id=\"");
            
            #line 534 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.AzureAdUserDataType.Address));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                        <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 535 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 535 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataType.Address.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 535 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                       @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataType.Address.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>\r\n                                    <td data-id=\"");
            
            #line 537 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.AzureAdUserDataType.Phone));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                        <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 538 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 538 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataType.Phone.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 538 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                       @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataType.Phone.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>\r\n                                    <td data-id=\"");
            
            #line 540 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.AzureAdUserDataType.Organization));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                        <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 541 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 541 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataType.Organization.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 541 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataType.Organization.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>\r\n                                    <td data-id=\"");
            
            #line 543 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.AzureAdUserDataType.Audit));
            
            #line default
            #line hidden
            @__w.Write("\" valign=\"top\">\r\n                                        <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 544 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 544 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataType.Audit.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 544 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                       @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.AzureAdUserDataType.Audit.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>\r\n                                </tr>  \r\n                            </table>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                ");
            
            #line 550 "C:\inetpub\wwwroot\user.aspx.cs"
                 // One sub tab row is written for each Exchange entry, keyed with the same
                 // number-and-key id as its main tab. Each row holds a single OnPremises sub tab,
                 // so selectMainTab never shows it.
                 if (ViewModel.ExchangeUserIdsAndServernames.Count > 0) { 
                    foreach (var entry in ViewModel.ExchangeUserIdsAndServernames) {
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <tr class=\"display-none subTabRow\" data-parent-id=\"");
            
            #line 552 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.UserDataType.ExchangeOnPremises));
            
            #line default
            #line hidden
            @__w.Write("-");
            
            #line 552 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                         @__w.Write(System.Web.HttpUtility.HtmlEncode(entry.Key));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                            <td colspan=\"2\">\r\n                                <div class=\"tabs\">\r\n                                    <table cellpadding=\"0\" cellspacing=\"0\" class=\"subTabTable\">\r\n                                        <tr>\r\n                                            <td data-id=\"");
            
            #line 556 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.ExchangeUserDataType.OnPremises));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"selected\" valign=\"top\">\r\n                                                <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 557 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                         @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 557 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                   @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ExchangeUserDataType.OnPremises.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>\r\n                                                &nbsp;");
            
            #line 558 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ExchangeUserDataType.OnPremises.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                                ");
            
            #line 559 "C:\inetpub\wwwroot\user.aspx.cs"
                                            // The same rule applies as in the main tab: the server
                                            // name is added only when there are two or more
                                            // entries.
                                            if (ViewModel.ExchangeUserIdsAndServernames.Count > 1) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                                - ");
            
            #line 560 "C:\inetpub\wwwroot\user.aspx.cs"
                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode(entry.Value));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                                ");
            
            #line 561 "C:\inetpub\wwwroot\user.aspx.cs"
                                            } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                            </td>\r\n                                        </tr>  \r\n                                    </table>\r\n                                </div>\r\n                            </td>\r\n                        </tr>\r\n                ");
            
            #line 567 "C:\inetpub\wwwroot\user.aspx.cs"
                    }
                }
            
            #line default
            #line hidden
            // The Office 365 and Helpdesk sub tab rows are always written, each with one General
            // cell. Because each has a single cell, they stay hidden under the same rule.
            @__w.Write("\r\n                <tr class=\"display-none subTabRow\" data-parent-id=\"");
            
            #line 569 "C:\inetpub\wwwroot\user.aspx.cs"
                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.UserDataType.O365));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                    <td colspan=\"2\">\r\n                        <div class=\"tabs\">\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" class=\"subTabTable\">\r\n                                <tr>\r\n                                    <td data-id=\"");
            
            #line 573 "C:\inetpub\wwwroot\user.aspx.cs"
                                                         @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.Office365UserDataType.General));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"selected\" valign=\"top\">\r\n                                        <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 574 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 574 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.Office365UserDataType.General.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 574 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                          @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.Office365UserDataType.General.GetDescription()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>\r\n                                </tr>  \r\n                            </table>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n                <tr class=\"display-none subTabRow\" data-parent-id=\"");
            
            #line 580 "C:\inetpub\wwwroot\user.aspx.cs"
                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.UserDataType.Helpdesk));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                    <td colspan=\"2\">\r\n                        <div class=\"tabs\">\r\n                            <table cellpadding=\"0\" cellspacing=\"0\" class=\"subTabTable\">\r\n                                <tr>\r\n                                    <td data-id=\"");
            
            #line 584 "C:\inetpub\wwwroot\user.aspx.cs"
                                                         @__w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.HelpdeskUserDataType.General));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"selected\" valign=\"top\">\r\n                                        <img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            
            #line 585 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 585 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.HelpdeskUserDataType.General.GetIcon()));
            
            #line default
            #line hidden
            @__w.Write("\"/>&nbsp;");
            
            #line 585 "C:\inetpub\wwwroot\user.aspx.cs"
                                                                                                                                                                                              @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.HelpdeskUserDataType.General.GetDescription()));
            
            #line default
            #line hidden
            // This closes the header table. Each page executed below writes its output into the
            // content area in this order.
            @__w.Write("\r\n                                    </td>\r\n                                </tr>  \r\n                            </table>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n            </div>\r\n            ");
            
            #line 592 "C:\inetpub\wwwroot\user.aspx.cs"
        // The on-premises AD General page runs for every user that gets past the missing-username
        // check. It pairs with the first main tab, which is always written.
        Server.Execute(LS.General.PathPrefix() + "User/Tabs/OnPremisesAd/General.aspx" + ViewModel.TabUrlParameters);
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 593 "C:\inetpub\wwwroot\user.aspx.cs"
             // Helpdesk General runs for users with on-premises data, for local users, and for
             // users whose helpdesk id is above zero.
             if (ViewModel.HasOnPremisesAdData || ViewModel.IsLocalUser || ViewModel.HdUserId > 0) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                ");
            
            #line 594 "C:\inetpub\wwwroot\user.aspx.cs"
            Server.Execute(LS.General.PathPrefix() + "User/Tabs/Helpdesk/General.aspx" + ViewModel.TabUrlParameters);
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 595 "C:\inetpub\wwwroot\user.aspx.cs"
             } 
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 596 "C:\inetpub\wwwroot\user.aspx.cs"
             // The five on-premises sub pages run whenever AD data exists. Their sub tab cells
             // additionally require a non-local user.
             if (ViewModel.HasOnPremisesAdData) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                ");
            
            #line 597 "C:\inetpub\wwwroot\user.aspx.cs"
            Server.Execute(LS.General.PathPrefix() + "User/Tabs/OnPremisesAd/Address.aspx" + ViewModel.TabUrlParameters);
            
            #line default
            #line hidden
            @__w.Write("\r\n                ");
            
            #line 598 "C:\inetpub\wwwroot\user.aspx.cs"
            Server.Execute(LS.General.PathPrefix() + "User/Tabs/OnPremisesAd/Phones.aspx" + ViewModel.TabUrlParameters);
            
            #line default
            #line hidden
            @__w.Write("\r\n                ");
            
            #line 599 "C:\inetpub\wwwroot\user.aspx.cs"
            Server.Execute(LS.General.PathPrefix() + "User/Tabs/OnPremisesAd/Organization.aspx" + ViewModel.TabUrlParameters);
            
            #line default
            #line hidden
            @__w.Write("\r\n                ");
            
            #line 600 "C:\inetpub\wwwroot\user.aspx.cs"
            Server.Execute(LS.General.PathPrefix() + "User/Tabs/OnPremisesAd/Audit.aspx" + ViewModel.TabUrlParameters);
            
            #line default
            #line hidden
            @__w.Write("\r\n                ");
            
            #line 601 "C:\inetpub\wwwroot\user.aspx.cs"
            Server.Execute(LS.General.PathPrefix() + "User/Tabs/OnPremisesAd/ExtensionAttributes.aspx" + ViewModel.TabUrlParameters);
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 602 "C:\inetpub\wwwroot\user.aspx.cs"
             } 
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 603 "C:\inetpub\wwwroot\user.aspx.cs"
             // The five Azure AD pages run only with Azure AD data, the same test that writes the
             // Azure AD main tab.
             if (ViewModel.HasAzureAdData) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                ");
            
            #line 604 "C:\inetpub\wwwroot\user.aspx.cs"
            Server.Execute(LS.General.PathPrefix() + "User/Tabs/AzureAd/General.aspx" + ViewModel.TabUrlParameters);
            
            #line default
            #line hidden
            @__w.Write("\r\n                ");
            
            #line 605 "C:\inetpub\wwwroot\user.aspx.cs"
            Server.Execute(LS.General.PathPrefix() + "User/Tabs/AzureAd/Address.aspx" + ViewModel.TabUrlParameters);
            
            #line default
            #line hidden
            @__w.Write("\r\n                ");
            
            #line 606 "C:\inetpub\wwwroot\user.aspx.cs"
            Server.Execute(LS.General.PathPrefix() + "User/Tabs/AzureAd/Phones.aspx" + ViewModel.TabUrlParameters);
            
            #line default
            #line hidden
            @__w.Write("\r\n                ");
            
            #line 607 "C:\inetpub\wwwroot\user.aspx.cs"
            Server.Execute(LS.General.PathPrefix() + "User/Tabs/AzureAd/Organization.aspx" + ViewModel.TabUrlParameters);
            
            #line default
            #line hidden
            @__w.Write("\r\n                ");
            
            #line 608 "C:\inetpub\wwwroot\user.aspx.cs"
            Server.Execute(LS.General.PathPrefix() + "User/Tabs/AzureAd/Audit.aspx" + ViewModel.TabUrlParameters);
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 609 "C:\inetpub\wwwroot\user.aspx.cs"
             } 
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 610 "C:\inetpub\wwwroot\user.aspx.cs"
             if (ViewModel.HasOffice365Data) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                ");
            
            #line 611 "C:\inetpub\wwwroot\user.aspx.cs"
            // The Office 365 page receives only the upn in its query string, not the shared
            // TabUrlParameters.
            Server.Execute(LS.General.PathPrefix() + "User/Tabs/Office365/General.aspx?upn=" + ViewModel.Upn);
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 612 "C:\inetpub\wwwroot\user.aspx.cs"
            } 
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 613 "C:\inetpub\wwwroot\user.aspx.cs"
             if (ViewModel.ExchangeUserIdsAndServernames.Count > 0) { 
                // Iterates the same collection, in the same order, as both Exchange tab loops
                // above, so content pages follow the order of their tabs.
                foreach (var entry in ViewModel.ExchangeUserIdsAndServernames) {
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 615 "C:\inetpub\wwwroot\user.aspx.cs"
                    // Each Exchange entry runs the Exchange General page once, with the entry key
                    // as userId.
                    Server.Execute(LS.General.PathPrefix() + "User/Tabs/Exchange/General.aspx?userId=" + entry.Key);
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 616 "C:\inetpub\wwwroot\user.aspx.cs"
                } 
            }
            
            #line default
            #line hidden
            // Both hidden inputs start at "0" and sit inside the server form, so every save post
            // includes them. The script sets makehd to "1" from the make-helpdesk button and sets
            // delimg back to "0" after an upload.
            @__w.Write("\r\n            </div>\r\n          </td>\r\n      </tr>\r\n      <tr><td><input type=\"hidden\" id=\"delimg\" name=\"delimg\" value=\"0\"/></td></tr>\r\n      <tr><td><input type=\"hidden\" id=\"makehd\" name=\"makehd\" value=\"0\"/></td></tr>\r\n    </table>\r\n");
        }
        
        /// <summary>
        /// Configures the page before its lifecycle starts: title, master page, encoding, state
        /// options, culture and the two content templates, followed by two literal line breaks
        /// added as parsed children.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.user_aspx @__ctrl) {
            // The title starts empty; the header's second row writes whatever Title holds at
            // render time.
            @__ctrl.Title = "";
            // The master page is assigned during FrameworkInitialize, which runs before PreInit.
            // ASP.NET throws if MasterPageFile is assigned after PreInit.
            @__ctrl.MasterPageFile = "~/main.master";
            // Output is sent as UTF-8, the same encoding HttpUtility.UrlEncode uses by default for
            // the query values written above.
            @__ctrl.ResponseEncoding = "utf-8";
            // View state is off for the whole page, so no hidden view state field is written or
            // read.
            @__ctrl.EnableViewState = false;
            // With event validation off, posted values are not checked against the values the page
            // rendered.
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture is virtual on Page and runs here, before the templates are
            // attached.
            this.InitializeCulture();
            // The names must match ContentPlaceHolder ids in main.master. Each builder calls its
            // __BuildControl method when the master instantiates the template, and that call
            // attaches the render delegates above.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlHeadContent1));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The tree is built after the base initialization, so the master page and templates
            // are set before the lifecycle moves on.
            this.@__BuildControlTree(this);
            // Adds the dependency list that the constructor stored. The constructor runs before
            // this method, so the list exists by the time it is passed here.
            this.AddWrappedFileDependencies(global::ASP.user_aspx.@__fileDependencies);
            // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
        }

        /// <summary>
        /// Returns one fixed number for every instance and request; it does not depend on any
        /// state.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1844685731;
        }

        /// <summary>
        /// Passes the request to the base Page, which runs the full lifecycle, including
        /// FrameworkInitialize and the render delegates set up above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
