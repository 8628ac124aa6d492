/*
 * Renders the helpdesk dashboard inside the helpdesk.master layout by filling two content regions:
 * "helpdeskhead" with head markup and "helpdeskcontent" with the page body. Both regions split on
 * whether the current user is an agent. Non-agents get a news box, a panel of ticket links and
 * counts, up to ten ticket-type links and, when the knowledgebase is on, a search box and recent
 * articles. Agents get a widget dashboard: a hidden header with a template chooser and a draggable
 * widget list, plus client script that sends add, sort, delete and template choices to the server.
 * The render methods read kbenabled, Session["kbcategories"], mytickets, clienttickettypes,
 * lastkb, NumberOfWidgets, tabID and Loadertext, none of which this class assigns, so they must
 * already be set when rendering starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
namespace ASP {
    /// <summary>
    /// Page type for ~/helpdesk/Default.aspx. It inherits its data members and page logic from
    /// helpdesk_Default, and implementing IHttpHandler lets the runtime hand a request straight to
    /// ProcessRequest.
    /// </summary>
    public class helpdesk_default_aspx : global::helpdesk_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of the page. The first constructor sets it to true after
        /// storing the dependency list, so later instances skip rebuilding that list.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Wrapped list of the files this page is built from, shared by all instances.
        /// FrameworkInitialize attaches it to each page object so the runtime can tell when any of
        /// those files changes.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public helpdesk_default_aspx() {
            // Sets the path the page is served from. Relative references written into the markup,
            // such as the "../images/..." template previews, resolve from the ~/helpdesk/ folder.
            this.AppRelativeVirtualPath = "~/helpdesk/Default.aspx";
            if ((global::ASP.helpdesk_default_aspx.__initialized == false)) {
                string[] dependencies;
                // Six entries: the page markup, the helpdesk master and its code file, the main
                // master and its code file, and the page's own code file. A change to any one of
                // them counts as a change to this page.
                dependencies = new string[6];
                dependencies[0] = "~/helpdesk/Default.aspx";
                dependencies[1] = "~/helpdesk/helpdesk.master";
                dependencies[2] = "~/helpdesk/helpdesk.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/helpdesk/default.aspx.cs";
                // Converts the plain path array into the wrapped form that
                // AddWrappedFileDependencies accepts later in FrameworkInitialize. The flag is set
                // only after this assignment.
                global::ASP.helpdesk_default_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.helpdesk_default_aspx.__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            // The head region has no child controls. All of its output comes from
            // __RenderContent1, which writes HTML straight to the writer at render time.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        /// <summary>
        /// Writes the favicon link and the translated title, then one of two blocks. Non-agents get
        /// inline CSS for the news, ticket and knowledgebase panels plus a knowledgebase search
        /// script. Agents get script includes, minimal layout CSS and the whole widget-dashboard
        /// script. Server values are spliced into the markup and script text at render time.
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <link rel=\"shortcut icon\" href=\"");
            // Every site URL on the page is built as PathPrefix() followed by a path with no
            // leading slash, for example PathPrefix() + "images/widget.png".
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/widget.png\" type=\"image/png\" />\r\n    <title>");
            // LS.Tr.Do returns a translated string. The second argument selects the encoding
            // variant: SafeHtml where the text lands in markup, JavaScriptSafeHtml where it lands
            // inside a script string literal.
            __w.Write(LS.Tr.Do("Dashboard", LS.Tr.TranslationEncoding.SafeHtml));
            __w.Write("</title>\r\n    ");
            // Non-agent branch: a static client dashboard. Its panel widths depend on whether the
            // knowledgebase column will be shown.
            if ((LS.User.Current().IsAgent() == false)) {
                __w.Write("\r\n        <style type=\"text/css\">\r\n            \r\n            #ticketsummary\r\n            {\r\n                border: solid 1px lightgrey; \r\n                box-shadow: 5px 5px 10px #DDDDDD; \r\n                border-radius: 4px;\r\n                float: left;\r\n                margin-right: 30px;\r\n            }\r\n            #news \r\n            {\r\n                width: 1000px;\r\n                margin: auto;\r\n                background-color: var(--surface-page);\r\n                border: 1px solid var(--global-neutral-50);\r\n                border-color: var(--border-focus);\r\n                border-radius: 10px;\r\n                margin-top: ");
                // The news box starts below the menu: menu height plus 49 pixels. For example, a
                // menu height of 60 writes "margin-top: 109px". HtmlEncode of an integer yields
                // just its digits.
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + 49));
                __w.Write("px;\r\n            }\r\n            #news > p {\r\n                background-color: #edf1f7;\r\n                background: var(--surface-accent-modal);\r\n                border-top-left-radius: 10px;\r\n                border-top-right-radius: 10px;\r\n            }\r\n            #ticketsummary \r\n            {\r\n                margin-bottom: 15px;   \r\n            }\r\n            #news > div, #ticketsummary > div\r\n            {\r\n                max-height: 200px;\r\n                overflow-y: auto;\r\n                overflow-x: hidden;   \r\n            }\r\n            \r\n            #news > p, #ticketsummary > p\r\n            {\r\n                border-bottom: 1px solid #D3D3D3;\r\n                border-color: var(--border-light);\r\n                font-size: 13px;\r\n                font-weight: bold;\r\n                margin: 0;\r\n                padding: 5px;\r\n            }\r\n            \r\n            #news table\r\n            {\r\n                margin-left: 10px;   \r\n            }\r\n            #ticketsummary table \r\n            {\r\n                width: 100%;   \r\n            }\r\n            #ticketsummarytbl1 a \r\n            {\r\n                color: black; \r\n            }\r\n            #ticketsummary table a > span:first-child\r\n            {\r\n                padding-top: 5px;\r\n                padding-bottom: 10px;\r\n                width: 140px;\r\n            }\r\n            #ticketsummarytbl1 a:hover\r\n            {\r\n                background-color: whitesmoke;   \r\n            }\r\n            #news table tbody tr td:first-child img, #ticketsummary table tbody tr td:first-child img\r\n            {\r\n                margin-right: 6px;\r\n            }\r\n            #news table tbody tr > td\r\n            {\r\n                padding-top: 5px;\r\n                padding-bottom: 10px;\r\n            }\r\n            #defnewtick \r\n            {\r\n                float: left;\r\n                width: 145px;\r\n            }\r\n            #defnewtick a\r\n            {\r\n                margin-left: 20px; \r\n                width: 85px;\r\n            }\r\n            #ticketsummary a:hover\r\n            {\r\n                text-decoration: none;\r\n                -webkit-user-select: none;\r\n                -khtml-user-select: none;\r\n                -moz-user-select: none;\r\n                -o-user-select: none;\r\n                user-select: none;\r\n            }\r\n            #fastactionsbar \r\n            {\r\n                height: 10px;\r\n                box-shadow: none;\r\n                border-bottom: none;\r\n            }\r\n            #hdcontent \r\n            {\r\n                margin-left: auto;\r\n                width: 100%;\r\n                margin-top: 0px;\r\n            }\r\n            #hdclientmain > div {\r\n                border: solid 1px var(--global-neutral-50);\r\n                border-color: var(--border-focus);\r\n                border-radius: 10px;\r\n                ");
                // The knowledgebase column appears only when kbenabled is true and the session's
                // category dictionary is non-empty. With it, three panels share the row at 300px
                // each; without it, two panels use 473px. Because && short-circuits,
                // Session["kbcategories"] is read only when kbenabled is true, and then it must
                // hold a Dictionary<int, bool>. This same test appears again for the divider width
                // and for the panel itself, so all three must stay in step.
                if (((kbenabled == true) 
                            && (((System.Collections.Generic.Dictionary<int, bool>)(this.Session["kbcategories"])).Count > 0))) {
                    __w.Write("\r\n                    width: 300px;\r\n                ");
                }
                else {
                    __w.Write("\r\n                     width: 473px;      \r\n                ");
                }
                __w.Write("\r\n                height: 370px;\r\n                float: left;\r\n                background-color: var(--surface-page);\r\n            }\r\n\r\n            #hdclientmain > div > img {\r\n                float: left;\r\n                margin-top: 10px;\r\n            }\r\n            #hdclientmain > div > span {\r\n                float: left;\r\n                margin-left: 10px;\r\n                margin-top: 33px;\r\n                font-size: 18px;\r\n            }\r\n            #hdclientmain span {\r\n                font-weight: bold;\r\n            }\r\n            #hdclientmain > div .devider {\r\n                margin-left: 15px;\r\n                ");
                // Divider width follows the panel width chosen above: 270px inside a 300px panel,
                // 420px inside a 473px panel.
                if (((kbenabled == true) 
                            && (((System.Collections.Generic.Dictionary<int, bool>)(this.Session["kbcategories"])).Count > 0))) {
                    __w.Write("\r\n                    width: 270px;\r\n                ");
                }
                else {
                    __w.Write("\r\n                     width: 420px;      \r\n                ");
                }
                // The resize handler lets the news list grow to the window height minus 200 pixels
                // once #hdcontent is wider than 1660 pixels; otherwise it caps it at 300px.
                // Triggering resize on document ready applies the rule at load. The search button
                // and the Enter key (key code 13) both go through doSearch, which rejects terms
                // shorter than three characters.
                __w.Write("\r\n                margin-top: 15px;\r\n                margin-bottom: 15px;\r\n                border-top: solid 1px #ddd;\r\n                border-color: var(--border-muted);\r\n            }\r\n            #hdclientmain > div table {\r\n                list-style: none;\r\n                font-size: 15px;\r\n                margin-bottom: 15px;\r\n                margin-left: 30px;\r\n            }\r\n            #hdclientmain > div table tr {\r\n                margin-bottom: 10px;\r\n            }\r\n            #hdclientmain > div table a, #hdclientmain > div table {\r\n                color: var(--text-disabled-light);\r\n            }\r\n        </style>\r\n        <script type=\"text/javascript\">\r\n            $(window).resize(function () {\r\n                if ($(\'#hdcontent\').width() > 1660) {\r\n                    $(\'#news > div\').css({ \'max-height\': $(window).height() - 200 + \'px\' });    \r\n                }\r\n                else {\r\n                    $(\'#news > div\').css({ \'max-height\': \'300px\' });\r\n                }\r\n            });\r\n            $(document).ready(function () {\r\n                $(window).trigger(\'resize\');\r\n            });\r\n\r\n            $(document).on(\'click\', \'#kbsearchbtnmain\', function (e) {\r\n                e.preventDefault();\r\n                doSearch();\r\n            });\r\n\r\n            $(document).on(\'keypress\', \'#kbsearchmain\', function(e) {\r\n                if (e.which == 13) {\r\n                    e.preventDefault();\r\n                    doSearch();\r\n                }\r\n            });\r\n        \r\n            function doSearch() {\r\n                if($(\'#kbsearchmain\').val().length < 3) {\r\n                    $(\'#kbsearcherrmain\').text(\'");
                // JavaScriptSafeHtml is used here because the translation is placed inside a
                // single-quoted JavaScript string literal in doSearch.
                __w.Write(LS.Tr.Do("Too short", LS.Tr.TranslationEncoding.JavaScriptSafeHtml));
                // On a short term, the error label is made visible and then fades out over 5000
                // ms. When the fade ends, the callback resets display and hides it again, so the
                // next short search can show it afresh.
                __w.Write("!\');\r\n                    $(\'#kbsearcherrmain\').css(\'visibility\', \'\');\r\n                    $(\'#kbsearcherrmain\').fadeOut(5000, function () {$(\'#kbsearcherrmain\').css(\'display\', \'\'); $(\'#kbsearcherrmain\').css(\'visibility\', \'hidden\');});\r\n                }\r\n                else {\r\n                    $.post(\'");
                __w.Write(LS.General.PathPrefix());
                // The search term is HTML-escaped through a detached div, then URI-encoded, and
                // sent only in the POST body. On success the browser moves to the knowledgebase
                // page with srch=1 and no term in the URL. On failure the server's response text
                // is shown in an error alert.
                __w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=setkbsearch\', \r\n                    {\r\n                        search: encodeURIComponent($(\'<div/>\').text($(\'#kbsearchmain\').val()).html())\r\n                    }).done( function(msg) { \r\n                        window.location = \'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Knowledgebase/Default.aspx?srch=1\';\r\n                    }).fail( function(xhr, textStatus, errorThrown) {\r\n                        CustomAlert(xhr.responseText, \'Error\', \'error\');\r\n                    });\r\n                }\r\n            }\r\n        </script>\r\n    ");
            }
            else {
                // Agent branch. Each script URL carries GetWebversion(false) as its query string,
                // so a different value gives browsers a different URL to fetch.
                __w.Write("\r\n        <script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/jquery.textarea-expander.js?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\" type=\"text/javascript\"></script> \r\n        <script type=\"text/javascript\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/sorttable.js?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/ConfigTable.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/JSON2.js?");
                __w.Write(LS.General.GetWebversion(false));
                __w.Write("\"  language=\"javascript\"></script>\r\n\r\n        <style type=\"text/css\">\r\n            #hdcontent \r\n            {\r\n                margin-left: 0px;\r\n                width: 100%;\r\n            }\r\n            .menubar \r\n            {\r\n                height: 22px;   \r\n            }\r\n            #fastactionsbar \r\n            {\r\n                position: fixed;\r\n                height: 26px;\r\n            }\r\n        </style>\r\n        <script type=\"text/javascript\">\r\n            var widCount = ");
                // widCount starts at the number of widgets known on the server. The client raises
                // it when a widget is dropped in and lowers it on delete. Whenever it reaches
                // zero, the page header holding the template chooser and widget list is shown, so
                // the user can add widgets again.
                __w.Write(NumberOfWidgets);
                __w.Write(";\r\n            var widgetLoadedCount = 0;\r\n            $.ajaxSetup({ cache: false });\r\n        \r\n            $(document).ready(function() {\r\n                window.WidgetIntervals = new Object();\r\n\r\n                //TODO: improve, no querystring\r\n               ");
                // Completes a round trip. Choosing a template posts savetemplate and then reloads
                // this page with save=1 (see the location set further down). On that reload this
                // injected line clicks #addc once, which toggles the page header.
                if ((base.Request.QueryString["save"] == "1")) {
                    __w.Write("$(\'#addc\').trigger(\'click\');");
                }
                __w.Write("\r\n                $(\".templatelist input\").on(\"change\", function(event) {\r\n                    event.preventDefault();\r\n                    $.post(\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("usersettings.aspx?action=savetemplate&tabID=");
                // tabID scopes the template save, and later the GetWidgets call, to the dashboard
                // tab currently shown.
                __w.Write(tabID);
                __w.Write("&template=\"+$(this).val(), \"\", function(data) {\r\n\r\n                        window.togglehead = true;\r\n                        window.location =\"");
                __w.Write(LS.General.PathPrefix());
                // After a template save the page deliberately reloads, so the layout for the new
                // template comes from the server. The header is then moved into #fastactionsbar,
                // and it is shown at once when the tab has no widgets.
                __w.Write("helpdesk/default.aspx?save=1\";\r\n                    });\r\n                });\r\n                \r\n                $(\'#fastactionsbar\').append($(\'.pageHeader\'));\r\n                \r\n                if(widCount == 0) {\r\n                    ShowPageHeader(true);\r\n                    $(\'#fastactionsbar\').css(\'box-shadow\', \'none\');\r\n                }\r\n\r\n                $(\".deleteTab\").on(\"click\", function(event) {\r\n                    event.preventDefault();\r\n                });\r\n\r\n                $(\'.column\').sortable({\r\n                    connectWith: \'.column\',\r\n                    handle: \'.arrow-4\',\r\n                    cursor: \'move\',\r\n                   // cursorAt: {top: 0, right: 0},\r\n                    tolerance: \'pointer\',\r\n                    placeholder: \'placeholder\',\r\n                    forcePlaceholderSize: true,\r\n                    opacity: 0.8,\r\n                    stop: function(event, ui) {\r\n                        //Add new widget from drag\r\n                    \r\n                        var divID = $(ui.item).parent().attr(\"id\");\r\n                        if ($(ui.item).has(\'.widgetLnk\').length > 0) {\r\n\r\n                            widCount++; //add Widget to counter\r\n                            var id = $(ui.item).attr(\'xml:lang\');\r\n                            $(ui.item).replaceWith(\"<div class=\'ui-widget msg\'><div class=\'ui-state-highlight ui-corner-all\' style=\'padding: 0pt 0.7em; margin-top: 20px;\'> <p><span class=\'ui-icon ui-icon-info\' style=\'float: left; margin-right: 0.3em;\'><\\/span><strong>Adding widget<\\/strong> ...<\\/p><\\/div><\\/div>\");\r\n                        \r\n                            jQuery.post(\'");
                __w.Write(LS.General.PathPrefix());
                // Sortable stop handler, first case: the dropped item contains .widgetLnk, so it
                // came from the widget list. Its xml:lang carries the ControlID bound into the
                // list, and the target column's xml:lang names the column. The item is replaced
                // with an "Adding widget" placeholder until GetWidgets answers.
                __w.Write("WidgetHandler.ashx\', { MethodName: \'GetWidgets\', ID: id, column: $(this).attr(\"xml:lang\"), tabID: \"");
                __w.Write(tabID);
                // A GetWidgets reply other than "error" is split on '|'. txt[0] is used as the
                // widget id, txt[1] as the title, txt[2] as the icon path and txt[4] as the URL of
                // the widget body. txt[3] equal to 'true' selects the variant with an edit button.
                __w.Write("\", _: $.now() }, function(data) {\r\n\r\n                               if (data != \"error\") {\r\n                                    var txt = data.split(\'|\');\r\n                                    if (txt[3] == \'true\') { //check on edit-capabilities\r\n                                        $(\'.msg\').replaceWith($(\"<div class=\'dragbox drbox\' xml:lang=\'\" + txt[0] + \"\' id=DragControl\" + txt[0] + \"><div class=\'box_top\' style=\'padding-left:4px;\'> <div><img id=\'WIcon\" + txt[0] + \"\' src=\'\" + (\"");
                __w.Write(LS.General.PathPrefix());
                // Builds the icon URL so the prefix is not doubled. If txt[2] already starts with
                // PathPrefix, "/" is used instead; then one leading '/' is stripped from txt[2].
                // Example with prefix "/app/": "/app/i/x.png" gives "/" + "app/i/x.png", and
                // "i/x.png" gives "/app/i/x.png".
                __w.Write("\" == txt[2].substring(0, \"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("\".length) ? \"/\" : \"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("\") + (txt[2][0] == \'/\' ? txt[2].substring(1) : txt[2]) + \"\' height=\'16\' width=\'16\'\\/><\\/div><span id=\'WTitle\" + txt[0] + \"\'> \" + txt[1] + \" <\\/span><img class=\'DeleteWidget\' src=\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/close.png\'  height=\'16\' width=\'16\' title=\'");
                // The translated tooltip is placed in a single-quoted HTML attribute inside a
                // double-quoted script string. It is therefore translated with SafeHtml and then
                // passed through JavaScriptStringEncode as well.
                __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Delete", LS.Tr.TranslationEncoding.SafeHtml)));
                __w.Write("\' onclick=\'DeleteWidget(this)\'\\/><img class=\'arrow-4\' src=\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/move.png\' height=\'16\' width=\'16\' title=\'");
                __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Move", LS.Tr.TranslationEncoding.SafeHtml)));
                __w.Write("\'\\/><img class=\'editb\' src=\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/edit.png\' title=\'");
                __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Edit", LS.Tr.TranslationEncoding.SafeHtml)));
                __w.Write("\' onclick=\'EditWidget(this)\'\\/><\\/div><\\/div>\").append(\"<div id=\'drbox\" + txt[0] + \"\' class=\'box_main\'><div style=\'text-align:center\'><img class=\'loadingGif\' src=\'");
                __w.Write(LS.General.PathPrefix());
                // Same box markup as above but without the edit image, used when txt[3] is not
                // 'true'.
                __w.Write("images/loading.gif\' width=\'32\' height=\'32\'\\/><\\/div><\\/div>\"));\r\n                                    } else {\r\n                                        $(\'.msg\').replaceWith($(\"<div class=\'dragbox drbox\' xml:lang=\'\" + txt[0] + \"\' id=DragControl\" + txt[0] + \"><div class=\'box_top\' style=\'padding-left:4px;\'> <div><img id=\'WIcon\" + txt[0] + \"\' src=\'\" + (\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("\" == txt[2].substring(0, \"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("\".length) ? \"/\" : \"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("\") + (txt[2][0] == \'/\' ? txt[2].substring(1) : txt[2]) + \"\' height=\'16\' width=\'16\'\\/><\\/div><span id=\'WTitle\" + txt[0] + \"\'> \" + txt[1] + \" <\\/span><img class=\'DeleteWidget\' src=\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/close.png\' height=\'16\' width=\'16\'  title=\'");
                __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Delete", LS.Tr.TranslationEncoding.SafeHtml)));
                __w.Write("\' onclick=\'DeleteWidget(this)\'\\/><img class=\'arrow-4\' src=\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/move.png\' height=\'16\' width=\'16\' title=\'");
                __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Move", LS.Tr.TranslationEncoding.SafeHtml)));
                __w.Write("\'\\/><\\/div><\\/div>\").append(\"<div id=\'drbox\" + txt[0] + \"\' class=\'box_main\'><div style=\'text-align:center\'><img class=\'loadingGif\' src=\'");
                __w.Write(LS.General.PathPrefix());
                // Once the box is inserted, every .dragbox in the target column is sent a Sort
                // request with its 1-based position. For example, a column holding three boxes
                // sends rows 1, 2 and 3. The body from txt[4] then replaces the loading image and
                // EditWidget opens it for editing. An "error" reply alerts and removes the
                // placeholder instead.
                __w.Write("images/loading.gif\' width=\'32\' height=\'32\'\\/><\\/div><\\/div>\"));\r\n                                    }\r\n                                    $(ui.draggable).addClass(\"drag\");\r\n\r\n                                   $(\'#\' + divID).each(function() {\r\n                                        jQuery(this).find(\'.dragbox\').each(function(index) {\r\n                                            jQuery.get(\'");
                __w.Write(LS.General.PathPrefix());
                // Second case: an existing widget was moved. Report widgets reload through
                // getReports, the moved item gets a resize event, and only the column it landed in
                // is renumbered with Sort. The "_: $.now()" parameter, together with ajaxSetup
                // cache:false, gives each GET a distinct URL.
                __w.Write("WidgetHandler.ashx\', { MethodName: \'Sort\', ID: $(this).attr(\'xml:lang\'), row: index + 1, column: $(this).parent().attr(\'xml:lang\'), _: $.now() }, function(data) { \r\n                                        });\r\n\r\n                                        });\r\n\r\n                                    });\r\n                               \r\n                                    $.get(txt[4], { TabControlID: txt[0], _: $.now() }, function(data) {\r\n                                        $(\'#drbox\' + txt[0]).html(\"\");\r\n                                        $(\'#drbox\' + txt[0]).append(data);\r\n                                        EditWidget($(\'#drbox\' + txt[0]));//open edit\r\n                                    });\r\n\r\n                                } else {\r\n                                    alert(\'error in control\');\r\n                                    $(\'.msg\').replaceWith(\'\');\r\n                                }\r\n                            });\r\n\r\n                        } else {\r\n                        \r\n                            $(\'.searchReportWidget\').each(function() {\r\n                                getReports($(this).attr(\'rel\'));\r\n                            });\r\n\r\n \t\t\t\t\t\t    $(ui.item).trigger(\"resize\"); //trigger resize event drbox\r\n                            $(\'#\' + divID).each(function() {\r\n                                jQuery(this).find(\'.dragbox\').each(function(index) {\r\n                                    jQuery.get(\'");
                __w.Write(LS.General.PathPrefix());
                // Edit buttons toggle the widget's .editpanel and focus its first input. The drag
                // source is cloned onto the body and can link into columns or into #menuheader
                // list items. Dragging does not start from .close, .minimize or input elements.
                __w.Write("WidgetHandler.ashx\', { MethodName: \'Sort\', ID: $(this).attr(\'xml:lang\'), row: index + 1, column: $(this).parent().attr(\'xml:lang\'), _: $.now() }, function(data) {\r\n\r\n                                    });\r\n                                });\r\n\r\n                            });\r\n                        }\r\n                        /*Pass sortorder variable to server using ajax to save state*/\r\n                    }\r\n                });\r\n           \r\n                //makes the edit panel visible inside a widget when clicking on \"edit\" \r\n                  $(\'.editb\').click(function(event) {\r\n                    event.preventDefault();\r\n                    $(this).parents(\".dragbox:first\").find(\".editpanel\").toggle();\r\n                    $(this).parents(\'.dragbox\').find(\'.editpanel\').find(\'input\').first().focus();\r\n                });\r\n\r\n                $(\'.column\').bind(\'mousedown\', function(e) {\r\n                    e.stopPropagation();\r\n                });\r\n                $(\".drag\").draggable({\r\n                    distance:0,\r\n                    connectToSortable: \'.column, #menuheader ul li\',\r\n                    revert: \"false\",\r\n                    helper: \"clone\",\r\n                    appendTo: \"body\",\r\n                    cancel: \'.close, .minimize, input\'\r\n                });\r\n\r\n                $(document).on(\'click\', \'.DeleteWidget\', function(event) {\r\n                    event.preventDefault();\r\n                    var element = $(this);\r\n                    CustomConfirmdialog(\'");
                __w.Write(LS.Tr.Do("Are you sure you want to delete this widget?", LS.Tr.TranslationEncoding.SafeHtml));
                // After confirmation, DeleteWidgets is posted with the widget id. The reply
                // handler clears that widget's timer, stored in window.WidgetIntervals under the
                // same id, and removes the box. widCount drops at once without waiting for the
                // reply, so the header can reappear before the box is gone.
                __w.Write("\', function(data) {\r\n                        if (data) {\r\n                            var $portlet = element.parents(\'.dragbox\');\r\n                            $.post(\'");
                __w.Write(LS.General.PathPrefix());
                // The save-button handler validates the widget form with per-field error placement
                // turned off. It collects each distinct message once into a div.verror in the edit
                // panel. A valid form is posted to its own action URL, and the reply replaces the
                // widget body. Returning false stops the browser's normal form submit.
                __w.Write("WidgetHandler.ashx\', { MethodName: \'DeleteWidgets\', ID: $portlet.attr(\'xml:lang\'), _: $.now() }, function(data2) {\r\n                            clearInterval(window.WidgetIntervals[$portlet.attr(\'xml:lang\')]);\r\n                              $portlet.remove();\r\n                            });\r\n                            widCount--;\r\n                            if(widCount <= 0 && $(\'.pageHeader\').css(\'display\') != \'none\') {\r\n                                ShowPageHeader(true);\r\n                                $(\'#fastactionsbar\').css(\'box-shadow\', \'none\');\r\n                            }\r\n                        }\r\n                    });\r\n                });\r\n            \r\n                if (widCount <= 0) {\r\n                    if (!$(\'.pageHeader\').is(\":visible\")) ShowPageHeader(true);\r\n                    $(\'#fastactionsbar\').css(\'box-shadow\', \'none\');\r\n                }\r\n            \r\n                $(\"body\").on(\"click\", \".drbox form .widgetssavebutton\",function(event) {\r\n                    var from = this;\r\n                    var form = $(this).closest(\"form\");\r\n                    form.validate({\r\n                        errorPlacement: function (error, element) {\r\n                        },\r\n                        invalidHandler: function (e, validator) {\r\n                            var errors = validator.numberOfInvalids();\r\n                            if (errors) {\r\n                               $(form).find(\"div.verror\").remove();\r\n                                $(form).find(\".editpanel\").append(\"<div class=\'verror\' \\/>\");\r\n                                var message = \"\";\r\n                                $(validator.errorList).each(function (key, val) {\r\n                                    //only add unique errors\r\n                                    if (message.indexOf(val.message) == -1) message += \"<span class=\'rred\'>* \" + val.message + \"<\\/span><br \\/>\";\r\n                                });\r\n                                $(form).find(\"div.verror\").html(message);\r\n                                $(form).find(\"div.verror\").show();\r\n                            } else {\r\n                                $(form).find(\"div.verror\").hide();\r\n                            }\r\n                        }\r\n                    });\r\n                    var isValid = form.valid();\r\n\r\n\r\n                    if (isValid) {\r\n                \r\n                        var portlet = $(from).closest(\".dragbox\");\r\n                        $.post(form.attr(\"action\"), form.serialize(), function(result) {\r\n                            $(\'#drbox\' + portlet.attr(\"xml:lang\")).html(result);\r\n                        });\r\n                    }\r\n\r\n                    return false; \r\n          \r\n\r\n                });\r\n                ");
                // Loadertext is written raw into the ready handler and followed by ";". It must
                // therefore be valid script statements, or an empty string.
                __w.Write(Loadertext);
                // #addc toggles the header, and the shadow on #fastactionsbar follows the header's
                // state. ShowPageHeader adds the header height to #hdcontent's top margin when
                // showing and subtracts it when hiding. With a 40px margin and a 120px header, it
                // goes 40 to 160 and back, so show and hide calls must alternate or the margin
                // drifts.
                __w.Write(";\r\n            });\r\n    // end document ready\r\n\r\n            $(document).on(\'click\', \'#addc\', function (event) {\r\n                event.preventDefault();\r\n                if ($(\'.pageHeader\').css(\'display\') == \'none\') {\r\n                    $(\'#fastactionsbar\').css(\'box-shadow\', \'none\');\r\n                    ShowPageHeader(true);\r\n                }\r\n                else {\r\n                    ShowPageHeader(false);\r\n                    $(\'#fastactionsbar\').css(\'box-shadow\', \'-1px 1px 2px 0 #CCCCCC\');\r\n                }\r\n            });\r\n            \r\n            function ShowPageHeader(doit) {\r\n                if(doit) {\r\n                    $(\'.pageHeader\').css(\'display\', \'block\');\r\n                    $(\'#hdcontent\').css(\'margin-top\', (parseInt($(\'#hdcontent\').css(\'margin-top\')) + parseInt($(\'.pageHeader\').height())) + \'px\');\r\n                }\r\n                else {\r\n                    $(\'#hdcontent\').css(\'margin-top\', (parseInt($(\'#hdcontent\').css(\'margin-top\')) - parseInt($(\'.pageHeader\').height())) + \'px\');\r\n                    $(\'.pageHeader\').css(\'display\', \'none\');\r\n                }\r\n            }\r\n        </script>\r\n    ");
            }
        }
        
        /// <summary>
        /// Eight such builders produce the template choices: values "1" to "8", each with an image
        /// preview as its text. The value is what the change handler sends as the template
        /// parameter.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem __BuildControl__control3() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "1";
            @__ctrl.Text = "<img src=\"../images/template1.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem __BuildControl__control4() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "2";
            @__ctrl.Text = "<img src=\"../images/template2.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem __BuildControl__control5() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "3";
            @__ctrl.Text = "<img src=\"../images/template3.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem __BuildControl__control6() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "4";
            @__ctrl.Text = "<img src=\"../images/template4.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem __BuildControl__control7() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "5";
            @__ctrl.Text = "<img src=\"../images/template5.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem __BuildControl__control8() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "6";
            @__ctrl.Text = "<img src=\"../images/template6.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem __BuildControl__control9() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "7";
            @__ctrl.Text = "<img src=\"../images/template7.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem __BuildControl__control10() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "8";
            @__ctrl.Text = "<img src=\"../images/template8.png\" height=\"19\" width=\"60\"/>";
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the eight template items in value order 1 to 8. That order is the order the radio
        /// buttons render in.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control2(System.Web.UI.WebControls.ListItemCollection @__ctrl) {
            System.Web.UI.WebControls.ListItem __ctrl1;
            __ctrl1 = this.__BuildControl__control3();
            @__ctrl.Add(__ctrl1);
            System.Web.UI.WebControls.ListItem __ctrl2;
            __ctrl2 = this.__BuildControl__control4();
            @__ctrl.Add(__ctrl2);
            System.Web.UI.WebControls.ListItem __ctrl3;
            __ctrl3 = this.__BuildControl__control5();
            @__ctrl.Add(__ctrl3);
            System.Web.UI.WebControls.ListItem __ctrl4;
            __ctrl4 = this.__BuildControl__control6();
            @__ctrl.Add(__ctrl4);
            System.Web.UI.WebControls.ListItem __ctrl5;
            __ctrl5 = this.__BuildControl__control7();
            @__ctrl.Add(__ctrl5);
            System.Web.UI.WebControls.ListItem __ctrl6;
            __ctrl6 = this.__BuildControl__control8();
            @__ctrl.Add(__ctrl6);
            System.Web.UI.WebControls.ListItem __ctrl7;
            __ctrl7 = this.__BuildControl__control9();
            @__ctrl.Add(__ctrl7);
            System.Web.UI.WebControls.ListItem __ctrl8;
            __ctrl8 = this.__BuildControl__control10();
            @__ctrl.Add(__ctrl8);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.RadioButtonList __BuildControltemplate() {
            System.Web.UI.WebControls.RadioButtonList @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.RadioButtonList)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.RadioButtonList))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.RadioButtonList();
            }
            // Stores the control in the page's template field before configuring it, so page code
            // can reach it by that name.
            this.template = @__ctrl;
            // The stylesheet theme is applied before the properties below are set. The explicit
            // values assigned here therefore take precedence over the skin.
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "template";
            @__ctrl.CssClass = "templatelist";
            @__ctrl.AutoPostBack = false;
            @__ctrl.RepeatColumns = 2;
            this.__BuildControl__control2(@__ctrl.Items);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.DataBoundLiteralControl __BuildControl__control12() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            // Holds three static pieces and two bound values, rendered interleaved as static0,
            // bound0, static1, bound1, static2. The result is: the div with xml:lang set to
            // ControlID, the img with src "../" plus Icon, and the start of a title attribute on
            // the widget link.
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(3, 2);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "\r\n                                    <div xml:lang=\"");
            @__ctrl.SetStaticString(1, "\" class=\"drag\" style=\"margin-bottom: 2px;\">\r\n                                        <img style=\"margin-bottom: -5px;\" src=\"../");
            @__ctrl.SetStaticString(2, "\" width=\"16\" height=\"16\"/>\r\n                                        <a class=\"widgetLnk\" title=\"");
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBind__control12);
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the two bound slots from the current list item. ControlID goes to slot 0, the
        /// xml:lang that the drop handler reads as the widget id. Icon goes to slot 1, the image
        /// path. Convert.ToString turns a null field into an empty string.
        /// </summary>
        public void __DataBind__control12(object sender, System.EventArgs e) {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            System.Web.UI.WebControls.DataListItem Container;
            Container = ((System.Web.UI.WebControls.DataListItem)(((System.Web.UI.DataBoundLiteralControl)(@__ctrl)).BindingContainer));
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(this.Eval("ControlID"), System.Globalization.CultureInfo.CurrentCulture));
            @__ctrl.SetDataBoundString(1, System.Convert.ToString(this.Eval("Icon"), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.DataBoundLiteralControl __BuildControl__control13() {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            // One bound value between two static pieces: it closes the title attribute and href,
            // writes Controlname as the link text, then closes the link and the div.
            @__ctrl = new System.Web.UI.DataBoundLiteralControl(2, 1);
            @__ctrl.TemplateControl = this;
            @__ctrl.SetStaticString(0, "\" href=\"#1\">\r\n                                            ");
            @__ctrl.SetStaticString(1, "</a>\r\n                                    </div>\r\n                                ");
            @__ctrl.DataBinding += new System.EventHandler(this.__DataBind__control13);
            return @__ctrl;
        }
        
        /// <summary>
        /// Slot 0 receives the Controlname field, formatted with the current culture.
        /// </summary>
        public void __DataBind__control13(object sender, System.EventArgs e) {
            System.Web.UI.DataBoundLiteralControl @__ctrl;
            @__ctrl = ((System.Web.UI.DataBoundLiteralControl)(sender));
            System.Web.UI.WebControls.DataListItem Container;
            Container = ((System.Web.UI.WebControls.DataListItem)(((System.Web.UI.DataBoundLiteralControl)(@__ctrl)).BindingContainer));
            @__ctrl.SetDataBoundString(0, System.Convert.ToString(this.Eval("Controlname"), System.Globalization.CultureInfo.CurrentCulture));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControl__control11(System.Web.UI.Control @__ctrl) {
            System.Web.UI.DataBoundLiteralControl __ctrl1;
            __ctrl1 = this.__BuildControl__control12();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl1);
            System.Web.UI.DataBoundLiteralControl __ctrl2;
            __ctrl2 = this.__BuildControl__control13();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control11));
        }
        
        /// <summary>
        /// Writes the first literal, then the translated hint, then the second literal. Because the
        /// first literal ends inside title=", the hint becomes the link's tooltip.
        /// </summary>
        private void __Render__control11(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write(LS.Tr.Do("Drag and drop this widget below", LS.Tr.TranslationEncoding.SafeHtml));
            parameterContainer.Controls[1].RenderControl(__w);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.DataList __BuildControllistDiv() {
            System.Web.UI.WebControls.DataList @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.DataList)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.DataList))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.DataList();
            }
            this.listDiv = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__control11));
            @__ctrl.ID = "listDiv";
            @__ctrl.RepeatColumns = 4;
            @__ctrl.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Vertical;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlpageHeader() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.pageHeader = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "pageHeader";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "pageHeader");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display: none; float:left; width: 100%;");
            // Child order matters: the template list is Controls[0] and the widget list is
            // Controls[1], matching the indexes used in __RenderpageHeader.
            System.Web.UI.WebControls.RadioButtonList __ctrl1;
            __ctrl1 = this.__BuildControltemplate();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl1);
            System.Web.UI.WebControls.DataList __ctrl2;
            __ctrl2 = this.__BuildControllistDiv();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderpageHeader));
            return @__ctrl;
        }
        
        /// <summary>
        /// Lays out the header as a table: the template chooser, then the widget list, then a
        /// drag-and-drop hint image whose tooltip is translated.
        /// </summary>
        private void __RenderpageHeader(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n            <table>\r\n                <tr>\r\n                    <td width=\"200\" valign=\"top\">\r\n                        ");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n                        <td align=\"left\" valign=\"top\">\r\n                            ");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n                        </td>\r\n                        <td align=\"left\" valign=\"bottom\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/dragdrop.png\" width=\"65\" height=\"70\" title=\"");
            __w.Write(LS.Tr.Do("Drag & Drop Widgets to customize your page", LS.Tr.TranslationEncoding.SafeHtml));
            __w.Write("\"/></td>\r\n                </tr>\r\n            </table>\r\n            <div class=\"bluel\">\r\n            </div>\r\n        ");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlmainWidgets() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.mainWidgets = @__ctrl;
            @__ctrl.ID = "mainWidgets";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlbody() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.body = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "body";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1;
            __ctrl1 = this.__BuildControlmainWidgets();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl1);
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            <div id=\"MessageDialog\" title=\"Loading\" class=\"hide\">\r\n                <div class=\"ajaxLoading\">\r\n                </div>\r\n            </div>\r\n            <iframe name=\"frmwidget\" style=\"display: none\"></iframe>\r\n        "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds pageHeader first and body second. __RenderContent2 renders them by those indexes,
        /// and only in the agent branch; for non-agents they are built but not written.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1;
            __ctrl1 = this.__BuildControlpageHeader();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl1);
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2;
            __ctrl2 = this.__BuildControlbody();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Writes the main content region. Non-agents get hand-built HTML from news, ticket and
        /// knowledgebase data. Agents get the header and widget body controls built in
        /// __BuildControlContent2.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    ");
            if ((LS.User.Current().IsAgent() == false)) {
                // The news box is shown only when the master's news collection has entries and at
                // least one is enabled. Otherwise a 100px spacer takes its place.
                if ((((global::helpdesk_helpdesk)(this.Master)).news.Values.Count > 0)) {
                    if ((System.Linq.Enumerable.Count(System.Linq.Enumerable.Where(((global::helpdesk_helpdesk)(this.Master)).news, (System.Func<System.Collections.Generic.KeyValuePair<int, LS.Models.Helpdesk.News>, bool>)(x => x.Value.Enabled))) > 0)) {
                        __w.Write("\r\n            <div id=\"news\">\r\n                <p><b>");
                        __w.Write(LS.Tr.Do("News", LS.Tr.TranslationEncoding.SafeHtml));
                        __w.Write(":</b></p>\r\n                <div>\r\n                    <table>\r\n                        <tbody>\r\n                            ");
                        int shown = 0;
                        // The rows come from the cloned cached news, not from the master's
                        // collection tested above. If none of these are enabled, shown stays 0 and
                        // a single "No news" row is written.
                        foreach (LS.Models.Helpdesk.News news in LS.Controllers.Helpdesk.NewsController.GetClonedCachedNews().Values) {
                            if (news.Enabled) {
                                __w.Write("\r\n                                        <tr>\r\n                                            ");
                                // Image name defaults to "p" plus the type number, so type 3 gives
                                // "p3.png". Types 1, 2 and 4 map to their own files, and type 5
                                // gets no image at all (see the check below).
                                string newsImg = "p" + news.Type.ToString() + ".png";
                                if ((news.Type == 1)) {
                                    newsImg = "Error32.png";
                                }
                                else {
                                    if ((news.Type == 2)) {
                                        newsImg = "Warning32.png";
                                    }
                                    else {
                                        if ((news.Type == 4)) {
                                            newsImg = "info2.png";
                                        }
                                    }
                                }
                                __w.Write("\r\n                                            <td valign=\"top\">\r\n                                                ");
                                if ((news.Type != 5)) {
                                    __w.Write("\r\n                                                    <img alt=\"\" src=\"");
                                    __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/");
                                    __w.Write(newsImg);
                                    __w.Write("\" width=\"32\" height=\"32\"/>\r\n                                                ");
                                }
                                __w.Write("\r\n                                            </td>\r\n                                            <td width=\"100%\">");
                                // The news text is fetched in the current user's language and
                                // written as markup after passing through
                                // HtmlSanitizer.SanitizeHtml, so formatting in the news body is
                                // kept.
                                __w.Write(LS.Extensions.HtmlSanitizer.HtmlSanitizer.SanitizeHtml(news.GetTextTranslation(LS.User.Current().Lang)));
                                __w.Write("</td>\r\n                                        </tr>\r\n                                    ");
                                shown++;
                            }
                        }
                        if ((shown == 0)) {
                            __w.Write("\r\n                                <tr><td>&nbsp;</td><td>");
                            __w.Write(LS.Tr.Do("No news", LS.Tr.TranslationEncoding.SafeHtml));
                            __w.Write("</td></tr>\r\n                            ");
                        }
                        __w.Write("\r\n                        </tbody>\r\n                    </table>\r\n                </div>\r\n            </div>  \r\n        ");
                    }
                    else {
                        __w.Write("\r\n            <div style=\"margin-top: 100px;\">&nbsp;</div>\r\n        ");
                    }
                }
                else {
                    __w.Write("\r\n            <div style=\"margin-top: 100px;\">&nbsp;</div>\r\n        ");
                }
                __w.Write("\r\n\r\n        <div style=\"margin: auto; width: 1000px; margin-bottom: 15px; margin-top: ");
                // Uses the master's raw news count, enabled or not. Any entry gives a 20px top
                // margin; none gives 45px.
                __w.Write(((global::helpdesk_helpdesk)(this.Master)).news.Values.Count > 0 ? "20" : "45");
                __w.Write("px;\" id=\"hdclientmain\">\r\n            <div>\r\n                <img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/voice-support.png\" width=\"71\" height=\"71\" class=\"dark-invert\"/>\r\n                <span>");
                __w.Write(LS.Tr.Do("Helpdesk", LS.Tr.TranslationEncoding.SafeHtml));
                __w.Write("</span>\r\n                <br class=\"clear\"/>\r\n                <div class=\"devider\"></div>\r\n                <table id=\"clientmainlinks\">\r\n                    <tr>\r\n                        <td><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/startnew16.png\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                        <td><a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/NewTicket.aspx?tid=");
                // The New ticket link takes its tid from the user's session objects. The
                // "newticket" entry must exist and hold a boxed int, or the cast fails.
                __w.Write(System.Web.HttpUtility.HtmlEncode(((int)(((System.Collections.Generic.Dictionary<string, object>)(LS.User.Current().SessionObjects))["newticket"]))));
                __w.Write("\">");
                __w.Write(LS.Tr.Do("New ticket", LS.Tr.TranslationEncoding.SafeHtml));
                __w.Write("</a></td>\r\n                        <td></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/layers-stack.png\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                        <td><a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/Tickets.aspx?tst=-1\">");
                __w.Write(LS.Tr.Do("My open tickets", LS.Tr.TranslationEncoding.SafeHtml));
                __w.Write("</a></td>\r\n                        <td>(");
                // mytickets supplies one row of string counts: column 1 is used for open tickets
                // and column 0 for closed tickets. With no rows, both show 0. Each value must
                // parse as an int.
                __w.Write(((int)(((this.mytickets.AddedRows.Count > 0) ? int.Parse((string)this.mytickets.AddedRows[0][1]) : 0))));
                __w.Write(")</td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tick.png\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                        <td><a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/Tickets.aspx?tst=1\">");
                __w.Write(LS.Tr.Do("My closed tickets", LS.Tr.TranslationEncoding.SafeHtml));
                __w.Write("</a></td>\r\n                        <td>(");
                __w.Write(((int)(((this.mytickets.AddedRows.Count > 0) ? int.Parse((string)this.mytickets.AddedRows[0][0]) : 0))));
                __w.Write(")</td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/layout--arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\"/></td>\r\n                        <td><a id=\"gototicket\" href=\"#\" title=\"");
                __w.Write(LS.Tr.Do("Go to ticket", LS.Tr.TranslationEncoding.SafeHtml));
                __w.Write("\">");
                __w.Write(LS.Tr.Do("Go to ticket", LS.Tr.TranslationEncoding.SafeHtml));
                __w.Write("</a></td>\r\n                        <td></td>\r\n                    </tr>\r\n                </table>\r\n            </div>\r\n            <div style=\"margin-left: 47px;\">\r\n                <img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/layers_big.png\" width=\"75\" height=\"71\" style=\"margin-left: 5px;\"/>\r\n                <span>");
                __w.Write(LS.Tr.Do("My Tickets", LS.Tr.TranslationEncoding.SafeHtml));
                __w.Write("</span>\r\n                <br class=\"clear\"/>\r\n                <div class=\"devider\"></div>\r\n                <table>\r\n                    ");
                // Lists ticket types from clienttickettypes. A row qualifies if its total is
                // non-zero or its type is enabled. The done list skips repeated tids, and the loop
                // stops once 10 links are written. For example, rows for tids 3, 3 and 5 give two
                // links.
                int shownt = 0;
                System.Collections.Generic.List<string> done = new List<string>();
                foreach (System.Data.DataRow row in clienttickettypes.Rows) {
                    if ((((int)(row["total"])) != 0) 
                                || LS.Controllers.Helpdesk.TicketTypeController.GetCachedTicketType(((int)(row["tid"]))).Enabled) {
                        if (done.Contains(row["tid"].ToString()) == false) {
                            if ((shownt >= 10)) {
                                break;
                            }
                            done.Add(row["tid"].ToString());
                            __w.Write("\r\n                            <tr>\r\n                                <td><img alt=\"\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("helpdesk/icons/");
                            __w.Write(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Icon, row["tid"].ToString()));
                            __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                                <td style=\"white-space: nowrap; overflow: hidden; text-overflow: ellipsis; width: 230px;\"><a title=\"");
                            // The tooltip and the link text are built the same way: the
                            // HTML-encoded type name, a space, and the total in parentheses when
                            // it is not "0", such as "Incident (3)".
                            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Type, row["tid"].ToString())));
                            __w.Write("&nbsp;");
                            if ((row["total"].ToString() != "0")) {
                                __w.Write("(");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(row["total"]));
                                __w.Write(")");
                            }
                            __w.Write("\" style=\"float: left; white-space: nowrap; overflow: hidden; text-overflow: ellipsis; width: 230px;\" style=\"white-space: nowrap; overflow: hidden; text-overflow: ellipsis; width: 230px;\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("helpdesk/Tickets.aspx?type=");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(row["tid"]));
                            __w.Write("\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Type, row["tid"].ToString())));
                            __w.Write("&nbsp;");
                            if ((row["total"].ToString() != "0")) {
                                __w.Write("(");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(row["total"]));
                                __w.Write(")");
                            }
                            __w.Write("</a></td>\r\n                            </tr>\r\n                            ");
                            shownt++;
                        }
                    }
                }
                // The ellipsis row depends on the raw row count of clienttickettypes, not on
                // shownt: eleven or more rows add it.
                if ((clienttickettypes.Rows.Count > 10)) {
                    __w.Write("<tr><td></td><td>...</td></tr>");
                }
                __w.Write("\r\n                </table>\r\n            </div>\r\n            ");
                // Same knowledgebase condition as in the head CSS, so this panel appears exactly
                // when the narrower widths were chosen.
                if (((kbenabled == true) 
                            && (((System.Collections.Generic.Dictionary<int, bool>)(this.Session["kbcategories"])).Count > 0))) {
                    __w.Write("\r\n                 <div style=\"margin-left: 47px;\">\r\n                    <img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/info-blog.png\" width=\"71\" height=\"71\"/>\r\n                    <span>");
                    __w.Write(LS.Tr.Do("Knowledgebase", LS.Tr.TranslationEncoding.SafeHtml));
                    __w.Write("</span>\r\n                    <br class=\"clear\"/>\r\n                    <div class=\"devider\"></div>\r\n                    <div><span style=\"margin-left: 20px; font-size: 13px;\">");
                    __w.Write(LS.Tr.Do("Knowledgebase Search", LS.Tr.TranslationEncoding.SafeHtml));
                    __w.Write(":</span></div>\r\n                    <div style=\"padding:4px;\">\r\n                        <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"margin-left: 28px;\">\r\n                            <tr>\r\n                                <td style=\"position: relative;\">\r\n                                    <input type=\"text\" id=\"kbsearchmain\" style=\"width: 150px; padding-right: 30px;\" class=\"stylish\"/>\r\n                                    <a id=\"kbsearchbtnmain\" style=\"float: right; margin-right: 7px; position: absolute; left: 175px; top: 6px; cursor: pointer;\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/searchicon.png\" alt=\"\" class=\"dark-invert\"></a>\r\n                                    <label id=\"kbsearcherrmain\" class=\"rred\" style=\"display: none; padding: 3px 5px; position: absolute; top: 25px; left: 145px; background-color: var(--surface-secondary); border: solid 1px #cccccc; border-radius: 3px; box-shadow: 1px 1px 1px #aaa;\">");
                    __w.Write(LS.Tr.Do("Too short", LS.Tr.TranslationEncoding.SafeHtml));
                    __w.Write("!</label>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </div>\r\n                    <div><span style=\"margin-left: 20px; font-size: 13px;\">");
                    __w.Write(LS.Tr.Do("Last added articles", LS.Tr.TranslationEncoding.SafeHtml));
                    __w.Write(":</span></div>\r\n                    <table>\r\n                        ");
                    // Each recent article becomes a link to Knowledgebase?kbid= followed by its
                    // id. The translated name is HTML-encoded for both the tooltip and the text.
                    foreach (LS.Models.Helpdesk.KBArticle lastk in this.lastkb.Values) {
                        __w.Write("\r\n                            <tr>\r\n                                <td valign=\"top\"><img alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/file.gif\" width=\"16\" height=\"16\" valign=\"absbottom\"/></td>\r\n                                <td style=\"white-space: nowrap; overflow: hidden; text-overflow: ellipsis; width: 230px;\"><a title=\"");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(lastk.GetNameTranslation()));
                        __w.Write("\" style=\"float: left; white-space: nowrap; overflow: hidden; text-overflow: ellipsis; width: 230px;\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("Knowledgebase?kbid=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(lastk.KBArticleID));
                        __w.Write("\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(lastk.GetNameTranslation()));
                        __w.Write("</a></td>\r\n                            </tr>\r\n                        ");
                    }
                    __w.Write("\r\n                    </table>\r\n                </div>  \r\n            ");
                }
                __w.Write("\r\n        </div>\r\n        <br class=\"clear\"/>\r\n        <br class=\"clear\"/>\r\n    ");
            }
            else {
                // Agent branch: Controls[0] is pageHeader and Controls[1] is body, in the order
                // __BuildControlContent2 added them.
                parameterContainer.Controls[0].RenderControl(__w);
                __w.Write("\r\n\r\n        ");
                parameterContainer.Controls[1].RenderControl(__w);
                __w.Write("\r\n    ");
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.helpdesk_default_aspx @__ctrl) {
            // Page settings: helpdesk.master as the layout, utf-8 output, and view state and event
            // validation both off. InitializeCulture runs before the content templates are
            // registered. The template names must match the master's placeholder ids.
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/helpdesk/helpdesk.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            base.AddContentTemplate("helpdeskhead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            base.AddContentTemplate("helpdeskcontent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Order matters: the base setup runs first, then the control tree is built, then the
            // shared file dependencies are attached. ValidateInput turns on request validation for
            // the form, query string and cookie values read afterwards, including the save
            // parameter read while rendering.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.helpdesk_default_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1479322768;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
