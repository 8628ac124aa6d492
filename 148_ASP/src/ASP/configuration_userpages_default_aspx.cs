/*
 * Serves the User Pages configuration screen as a page handler built on
 * Configuration_UserPages_Default, whose Page_Load fills Tsysuseractions and Iconlist before
 * rendering starts. The constructor builds the page's file dependency list once per type.
 * FrameworkInitialize then builds the control tree, which sets Config.master as the master page
 * and attaches one render delegate to each of its HeadContent and MainContent placeholders. The
 * head delegate writes styles and the client script that drives the user-action table and the
 * paged allowed-administrator list. The body delegate writes the action table from the loaded rows
 * and embeds the first page of administrators by running UserpagesActions.aspx inside the current
 * request.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    /// <summary>
    /// Inherits the loaded data and ConvertChecked from Configuration_UserPages_Default and adds
    /// only construction, control-tree building and the two render methods.
    /// </summary>
    public class configuration_userpages_default_aspx : global::Configuration_UserPages_Default, System.Web.IHttpHandler
    {
        
        /// <summary>
        /// Static, so it is shared by every instance; the first constructed instance sets it, and
        /// later instances skip rebuilding the dependency list.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built in the constructor; FrameworkInitialize attaches
        /// it to every instance, so it has to be set before any instance initializes, which the
        /// constructor does first.
        /// </summary>
        private static object __fileDependencies;
        
        #pragma warning disable 1998
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_userpages_default_aspx() {
            // Fixes the page's app-relative path to the Default.aspx location regardless of the
            // URL the request came in on.
            this.AppRelativeVirtualPath = "~/configuration/UserPages/Default.aspx";
            if ((global::ASP.configuration_userpages_default_aspx.__initialized == false)) {
                string[] dependencies;
                // Covers the markup, both master pages in the chain and each of their code files,
                // and is recorded as the page's file dependencies.
                dependencies = new string[6] {
                        "~/configuration/UserPages/Default.aspx",
                        "~/configuration/Config.master",
                        "~/configuration/Config.master.cs",
                        "~/main.master",
                        "~/main.master.cs",
                        "~/configuration/UserPages/Default.aspx.cs"};
                global::ASP.configuration_userpages_default_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_userpages_default_aspx.__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Order matters: the base setup runs first, then the tree sets MasterPageFile and the
            // content templates before the master is applied, then the dependencies are attached.
            // ValidateInput comes last and turns on request validation for form, query string and
            // cookie values that are read later in the request.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant; no request or instance state affects it.
            return -1085482674;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Forwards to the base handler, which runs the full page lifecycle, including
            // Page_Load and the render delegates below.
            base.ProcessRequest(context);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlHeadContent1(System.Web.UI.Control __ctrl) {
            // Replaces normal child rendering of the HeadContent placeholder, so that region's
            // output is exactly what __RenderHeadContent1 writes.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderHeadContent1));
        }

        /// <summary>
        /// The script keeps adminspage, adminssort and adminsorder as global state. Every pager,
        /// sort and filter handler changes that state and then calls RefreshAllowedAdmins, which
        /// reloads #adminsholder from UserpagesActions.aspx with those values plus the name and
        /// domain filters.
        /// </summary>
        private void __RenderHeadContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Changing the icon select in a row rewrites the image in that row's first cell to the
            // path prefix, then actions/, then the chosen file name. Server-rendered rows build
            // their icon src the same way. On document ready the range label is filled only when
            // the table has more than one row, and Next is unhidden when the value of #adminscount
            // is larger than the row count.
            __w.Write("\r\n  <title>User Pages | Configuration</title>\r\n  <style type=\"text/css\">\r\n        .fi" +
                    "ltercol {\r\n            width: 98%;\r\n        }\r\n        .notshown \r\n        " +
                    "{\r\n            visibility: hidden;   \r\n        }\r\n        #adminsholder tbody t" +
                    "r.selected {\r\n            background-color: #DDEEFF !important;\r\n        }\r\n        #" +
                    "tblallowedadmins tr:nth-child(even) {\r\n            background: none repeat scr" +
                    "oll 0 0 #F0F0F0;\r\n        }\r\n  </style>\r\n  <script type=\"text/javascript\">\r\n      " +
                    "  window.tables = new Array();\r\n        var adminspage = 0;\r\n        var admin" +
                    "ssort = 0;\r\n        var adminsorder = \"asc\";\r\n\r\n        $(document).ready(funct" +
                    "ion () {\r\n            //set menu act\r\n            $(\"#navigationLeft a#userpages\")" +
                    ".addClass(\"active\");\r\n            //standardEditableconfigtable(\".configtable" +
                    "\", \"UserpagesActions.aspx\");\r\n            window.tables = MakeConfigtablesArray" +
                    "(\"#editTsysuseractions\", \"UserpagesActions.aspx\");\r\n\r\n            //change icon " +
                    "after select\r\n\r\n            $(document).on(\'change\', \'#editTsysuseractions tr t" +
                    "d select\', function () {\r\n                $(this).closest(\"tr\").find(\"td:nth-chil" +
                    "d(1) img\").attr(\"src\", \"");
            __w.Write(LS.General.PathPrefix());
            // Sort clicks flip sorting_desc to asc and sorting_asc to desc. A header with neither
            // class keeps the current order and just gains the class for it, and adminssort
            // becomes that header's column index. Filter keyup and change both reset to page 0 and
            // wait one second after the last event, so quickly typing three letters sends a single
            // request.
            __w.Write("actions/\" + $(this).val());\r\n            });\r\n\r\n            if ($(\'#tblallowedad" +
                    "mins tbody\').children().length > 1)\r\n                $(\'.adminsshown\').html(\'1-" +
                    "\' + ($(\'#tblallowedadmins tbody\').children().length) + \' of \' + $(\'#adminscount" +
                    "\').val() + \' shown\');\r\n            else $(\'.adminsshown\').html();\r\n            if" +
                    " (parseInt($(\'#adminscount\').val()) > parseInt($(\'#tblallowedadmins tbody\').child" +
                    "ren().length)) $(\'.nextadminpage\').removeClass(\'notshown\');\r\n        });\r\n\r\n    " +
                    "    $(document).on(\'click\', \'.prevadminpage\', function (e) {\r\n            e.prevent" +
                    "Default();\r\n            adminspage--;\r\n            RefreshAllowedAdmins();\r\n        " +
                    "});\r\n        $(document).on(\'click\', \'.nextadminpage\', function (e) {\r\n            " +
                    "e.preventDefault();\r\n            adminspage++;\r\n            RefreshAllowedAdmins(" +
                    ");\r\n        });\r\n\r\n        $(document).on(\'click\', \'.adminsort \', function () {\r\n           " +
                    " if ($(this).hasClass(\'sorting_desc\')) {\r\n                $(this).removeClass(\'sor" +
                    "ting_desc\');\r\n                adminsorder = \'asc\';\r\n            }\r\n            else if" +
                    " ($(this).hasClass(\'sorting_asc\')) {\r\n                $(this).removeClass(\'sorting_" +
                    "asc\');\r\n                adminsorder = \'desc\';\r\n            }\r\n            $(this).ad" +
                    "dClass(\'sorting_\' + adminsorder);\r\n            adminssort = $(this).index();\r\n     " +
                    "       RefreshAllowedAdmins();\r\n        });\r\n\r\n        $(document).on(\'keyup\', \'#t" +
                    "blallowedadmins .filtercol\', function () {\r\n            clearTimeout(window.timeo" +
                    "ut);\r\n            adminspage = 0;\r\n            window.timeout = setTimeout(functio" +
                    "n () { RefreshAllowedAdmins(); }, 1000);\r\n        });\r\n\r\n        $(document).on(\'ch" +
                    "ange\', \'#tblallowedadmins .selectfilter, checkfilter\', function () {\r\n            cl" +
                    "earTimeout(window.timeout);\r\n            adminspage = 0;\r\n            window.timeou" +
                    "t = setTimeout(function () { RefreshAllowedAdmins(); }, 1000);\r\n        });\r\n\r\n     " +
                    "   function RefreshAllowedAdmins() {\r\n            ShowLoading();\r\n            var a" +
                    "ctivefilter = $(document.activeElement);\r\n            var filter = \'&name=\' + encod" +
                    "eURI($(\'#namefilter\').val()) + \'&dom=\' + encodeURI($(\'#domfilter\').val());\r\n       " +
                    "     $(\'#adminsholder\').load(\'");
            // The query carries page, sort, order and the URI-encoded name and domain filters. The
            // element focused before the load is captured first because the load replaces the
            // contents of #adminsholder, including any filter inputs inside it.
            __w.Write(LS.General.PathPrefix());
            // The range math assumes pages of 100 rows: with adminspage 2, 37 rows and a count of
            // 237, the label reads 201-237 of 237, Next is hidden because 237 is not above 237,
            // and Previous shows because the page is not 0. Focus then goes to the new element
            // with the old id. The caret is set to twice the text length, which browsers clamp to
            // the end of the text.
            __w.Write("configuration/UserPages/UserpagesActions.aspx?action=getallowedadmins&page=\' + a" +
                    "dminspage + \'&sort=\' + adminssort + \'&order=\' + adminsorder + filter, function " +
                    "() {\r\n                $(\'.adminsshown\').html(1 + adminspage * 100 + \'-\' + (admin" +
                    "spage * 100 + ($(\'#tblallowedadmins tbody\').children().length)) + \' of \' + $(\'#ad" +
                    "minscount\').val() + \' shown\');\r\n                if (parseInt($(\'#adminscount\').val" +
                    "()) > (adminspage * 100 + ($(\'#tblallowedadmins tbody\').children().length))) $(\'.n" +
                    "extadminpage\').removeClass(\'notshown\');\r\n                else $(\'.nextadminpage\')." +
                    "addClass(\'notshown\');\r\n                if (adminspage === 0) $(\'.prevadminpage\').a" +
                    "ddClass(\'notshown\');\r\n                else $(\'.prevadminpage\').removeClass(\'nots" +
                    "hown\');\r\n\r\n                HideLoading();\r\n\r\n                $(\'#\' + activefilter.at" +
                    "tr(\'id\')).focus();\r\n                if ($(\'#\' + activefilter.attr(\'id\')).get(0) !=" +
                    " undefined) {\r\n                    if ($(\'#\' + activefilter.attr(\'id\')).get(0).se" +
                    "tSelectionRange) {\r\n                        var len = $(\'#\' + activefilter.attr(\'i" +
                    "d\')).val().length * 2;\r\n                        $(\'#\' + activefilter.attr(\'id\'))." +
                    "get(0).setSelectionRange(len, len);\r\n                    } else {\r\n                 " +
                    "       $(\'#\' + activefilter.attr(\'id\')).val($(\'#\' + activefilter.attr(\'id\')).val" +
                    "());\r\n                    }\r\n                }\r\n            });\r\n        }\r\n\r\n     " +
                    "   function ShowLoading() {\r\n            $(\"#loadingDialog\").show();\r\n            $(" +
                    "\"#loadingDialog2\").show();\r\n        }\r\n        function HideLoading() {\r\n         " +
                    "   $(\"#loadingDialog\").hide();\r\n            $(\"#loadingDialog2\").hide();\r\n        " +
                    "}\r\n\r\n        $(document).on(\'click\', \'.deladmin\', function (e) {\r\n            e.pre" +
                    "ventDefault();\r\n            var id = $(this).attr(\'rel\');\r\n            CustomConfi" +
                    "rmdialog(\'Are you sure you want to delete this row?\', function (data) {\r\n         " +
                    "       if (data) {\r\n                    $.post(\'");
            // Delete runs only after the confirm callback returns true. It posts the link's rel
            // value as IDdom and then reloads the current page of the list.
            __w.Write(LS.General.PathPrefix());
            __w.Write("configuration/UserPages/UserpagesActions.aspx?action=deladmin\', { IDdom: id }, fu" +
                    "nction () {\r\n                        RefreshAllowedAdmins();\r\n                    })" +
                    ";\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on(\'cl" +
                    "ick\', \'.addallowedadmin, .editadmin\', function (e) {\r\n            e.preventDefaul" +
                    "t();\r\n            StandardDialog(\'");
            // Add and edit share one dialog: the add button carries rel 0, and edit links pass
            // their own rel as the id.
            __w.Write(LS.General.PathPrefix());
            // The dialog result is parsed as JSON. When Error is set, any earlier .verror message
            // is removed and a new one is prepended to the button pane, 155 pixels narrower than
            // the pane, and the callback returns false; otherwise the list is reloaded.
            __w.Write("configuration/UserPages/UserpagesActions.aspx?action=actallowedadminadd&id=\' + $(" +
                    "this).attr(\'rel\'), $(this).attr(\'title\'), function (data) {\r\n                data =" +
                    " JSON.parse(data);\r\n                if (data.Error) {\r\n                    var width" +
                    " = Math.round($(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-buttonpane\").width(" +
                    ") - 155);\r\n                    $(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-" +
                    "buttonpane .verror\").remove();\r\n                    $(\"div[aria-describedby=\'Dialo" +
                    "gLoader\'] .ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;width: \" + width" +
                    " + \"px;\' class=\'verror\' data-cy=\'errormessage\'><span class=\'rred\'>Error while savi" +
                    "ng:<br /> \" + data.Emsg + \"</span><br/></div>\");\r\n                    return false;\r" +
                    "\n                }\r\n                else {\r\n                    RefreshAllowedAdmins(" +
                    ");\r\n                }\r\n            });\r\n        });\r\n  </script>\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlMainContent2(System.Web.UI.Control __ctrl) {
            // Same arrangement as the head region: the MainContent placeholder renders only
            // through __RenderMainContent2.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderMainContent2));
        }

        /// <summary>
        /// Writes the hidden loading overlay, then the user-action table from Tsysuseractions and
        /// Iconlist, then the allowed-administrator block with pager links around #adminsholder.
        /// </summary>
        private void __RenderMainContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Both loading elements start hidden and are toggled together by ShowLoading and
            // HideLoading; the message box has a higher z-index than the overlay, so it stays
            // visible above it.
            __w.Write("\r\n  <div id=\'loadingDialog\' class=\'ui-widget-overlay\' style=\'position:fixed;text-" +
                    "align: center; width: 100%; height: 100%; z-index: 1001; display: none;\'></div>\r\n " +
                    " <div id=\'loadingDialog2\' style=\'padding: 5px;border: 1px solid black; background" +
                    "-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-ind" +
                    "ex: 1009; display: none;\'><img class=\"loadingGif\" style=\'float:left;margin-right:5" +
                    "px;\' src=\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/loading.gif\' width=\"24\" height=\"24\"/><div style=\'float:left;\'>Processin" +
                    "g ...</div></div>\r\n    ");
            // The control is passed to Write as an object, so what appears in the page is that
            // object's string form.
            __w.Write(new LS.CustomControls.LsConfigBarControl { Title = "User Actions", Top = true });
            __w.Write("\r\n  <div class=\"config\">\r\n    <div id=\"ScanServerBlock\">\r\n      <div class=\"confi" +
                    "gblock\">\r\n        <div class=\"scanblockcontent\"> <br />\r\n          <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("configuration/UserPages/UserpagesActions.aspx?action=adduseraction\" title=\"Add use" +
                    "r action\" class=\"btn AddForm\" rel=\"editTsysuseractions\" id=\"addallowedadmin\"><img " +
                    "src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add user " +
                    "action</a><br />\r\n          <br />\r\n          <table id=\"editTsysuseractions\" ce" +
                    "llspacing=\"0\" cellpadding=\"0\" class=\"configtable\" data-ctsecret=\"");
            // HTML-encoding keeps quotes or angle brackets in the user's secret from ending the
            // data-ctsecret attribute early.
            __w.Write(HttpUtility.HtmlEncode(LS.User.Current().ConfigTableSecret));
            __w.Write("\">\r\n            <thead>\r\n              <tr>\r\n                <th>&nbsp;</th>\r\n   " +
                    "             <th>Description</th>\r\n                <th>Action</th>\r\n                " +
                    "<th>Icon</th>\r\n                <th>Sortorder</th>\r\n                <th>Enabled</th>" +
                    "\r\n                <th>Confirmation</th>\r\n                <th>Advanced</th>\r\n       " +
                    "         <th>Hyperlink</th>\r\n                <th></th>\r\n              </tr>\r\n   " +
                    "         </thead>\r\n            <tbody>\r\n              ");
            // Writes one table row per record. Every database value is HTML-encoded, and the four
            // checkbox columns go through ConvertChecked, so a box is checked only when its value
            // parses as boolean true.
            foreach (DataRow row in Tsysuseractions.Rows) {
            __w.Write("\r\n              <tr>\r\n                <td ><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("actions/");
            __w.Write(HttpUtility.HtmlEncode(row["icon"].ToString()));
            __w.Write("\" width=\"16\" height=\"16\" /></td>\r\n                <td class=\"required\" axis" +
                    "=\"Description\">");
            __w.Write(HttpUtility.HtmlEncode(row["Description"].ToString()));
            __w.Write("</td>\r\n                <td axis=\"aAction\">");
            __w.Write(HttpUtility.HtmlEncode(row["Action"].ToString()));
            __w.Write("</td>\r\n                <td><select title=\"Icon\" name=\"Icon\"  style=\"font-size:11p" +
                    "x;\">");
 // Every file in the actions folder becomes an option except Thumbs.db. An option gets selected
 // only when its name equals the row's Icon exactly, so a case difference or a missing file leaves
 // the browser showing the first option.
 foreach (System.IO.FileInfo fi in Iconlist) {
                            if (fi.Name != "Thumbs.db") {
            __w.Write("<option value=\"");
            __w.Write(HttpUtility.HtmlEncode(fi.Name));
            __w.Write("\" ");
 if (row["Icon"].ToString() == fi.Name){
            __w.Write(" selected=\'selected\'");
 } 
            __w.Write(">");
            __w.Write(HttpUtility.HtmlEncode(fi.Name));
            __w.Write("</option>");
 }
                            } 
            __w.Write("</select></td>\r\n                <td class=\"digits required\" axis=\"Sortorder\">");
            __w.Write(HttpUtility.HtmlEncode(row["Sortorder"].ToString()));
            __w.Write("</td>\r\n                <td style=\"text-align: center;\"><input title=\"enabled\" t" +
                    "ype=\"checkbox\" ");
            __w.Write(ConvertChecked(row["enabled"].ToString()));
            __w.Write(" /></td>\r\n                <td style=\"text-align: center;\"><input title=\"confir" +
                    "mation\" type=\"checkbox\" ");
            __w.Write(ConvertChecked(row["confirmation"].ToString()));
            __w.Write(" /></td>\r\n                <td style=\"text-align: center;\"><input title=\"advanc" +
                    "ed\" type=\"checkbox\" ");
            __w.Write(ConvertChecked(row["advanced"].ToString()));
            __w.Write(" /></td>\r\n                <td style=\"text-align: center;\"><input title=\"ishyper" +
                    "link\" class=\"hyperlinkCheck\" type=\"checkbox\" ");
            __w.Write(ConvertChecked(row["ishyperlink"].ToString()));
            __w.Write(" /></td>\r\n                <td style=\"text-align: center;\"><a href=\"#\" rel=\"del" +
                    "Tsysuseractions\" class=\"table-action-deletelink\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/delete16.png\" /></a></td>\r\n              </tr>\r\n              ");
 } 
            // A blank row follows the data rows, with class dummy, the action.gif icon, empty
            // cells and unchecked boxes. It is written even when Tsysuseractions has no rows.
            __w.Write("\r\n              <tr class=\"dummy\">\r\n                <td><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("actions/action.gif\" width=\"16\" height=\"16\" /></td>\r\n                <td class=" +
                    "\"required\" axis=\"Description\"></td>\r\n                <td axis=\"aAction\"></td>\r\n  " +
                    "              <td></td>\r\n                <td class=\"digits required\" axis=\"Sorto" +
                    "rder\"></td>\r\n                <td style=\"text-align: center;\"><input title=\"enabled\"" +
                    " type=\"checkbox\" /></td>\r\n                <td style=\"text-align: center;\"><input t" +
                    "itle=\"confirmation\" type=\"checkbox\"  /></td>\r\n                <td style=\"text-align" +
                    ": center;\"><input title=\"advanced\" type=\"checkbox\"  /></td>\r\n                <td st" +
                    "yle=\"text-align: center;\"><input title=\"ishyperlink\" type=\"checkbox\"  /></td>\r\n   " +
                    "             <td style=\"text-align: center;\"><a href=\"#\" rel=\"delTsysuseractions\" c" +
                    "lass=\"table-action-deletelink\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/delete16.png\" /></a></td>\r\n              </tr>\r\n            </tbody>\r\n     " +
                    "     </table>\r\n        </div>\r\n      </div>\r\n    </div>\r\n    <div id=\"Div1\">\r\n " +
                    "     <div class=\"configblock\">\r\n            ");
            // Second config bar, for the allowed-administrators block; unlike the first, it also
            // carries an online help address.
            __w.Write(new LS.CustomControls.LsConfigBarControl { Title = "Allowed administrators", OnlineHelp = "https://docs.example/managing-users/marking-users-as-authorized-administrators" });
            __w.Write("\r\n        <div class=\"scanblockcontent\"> This information is used in the \"Computer" +
                    ": Unauthorized Administrators\" report.<br />\r\n          <br />\r\n            <a ti" +
                    "tle=\"Add allowed Administrator\" class=\"btn AddForm addallowedadmin\" rel=\"0\"><img sr" +
                    "c=\"");
            __w.Write(LS.General.PathPrefix());
            // The Previous link, the range label and the Next link are written twice, once above
            // and once below the list. The script selects them by class, so every update changes
            // both copies. Both links start with notshown, so they stay hidden until the script
            // reveals them.
            __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add allowe" +
                    "d administrator</a><br />\r\n          <br />\r\n          <div>\r\n                <a" +
                    " class=\"prevadminpage notshown prevbtn\" href=\"#\" style=\"float: left; font-weight: " +
                    "bold; margin-right: 7px; margin-top: 7px;\">\r\n                    <img width=\"12\" he" +
                    "ight=\"12\" align=\"middle\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>\r\n   " +
                    "                     Previous\r\n                </a>\r\n                <p class=" +
                    "\"adminsshown\" style=\"font-weight: bold; float: left;\"></p>\r\n                <a cl" +
                    "ass=\"nextadminpage nextbtn notshown\" style=\"float: left; font-weight: bold; margin-l" +
                    "eft: 7px; margin-top: 7px;\" href=\"#\">\r\n                    Next\r\n                  " +
                    "  <img width=\"12\" height=\"12\" align=\"middle\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/images/forward_enabled.png\" style=\"margin-right: -1px; margin-left: 5px;\"/>\r" +
                    "\n                </a>\r\n                <br class=\"clear\"/>\r\n                <div id=" +
                    "\"adminsholder\">\r\n                    ");
            // Runs UserpagesActions.aspx with action getallowedadmins, sorted by column 2
            // ascending, within the current request. The first page of administrators therefore
            // comes from the server, and later pages come from the script's load calls.
            this.Server.Execute("UserpagesActions.aspx?action=getallowedadmins&sort=2&order=asc");
            __w.Write("\r\n                </div>\r\n                <br class=\"clear\"/>\r\n                <a" +
                    " class=\"prevadminpage notshown prevbtn\" href=\"#\" style=\"float: left; font-weight: " +
                    "bold; margin-right: 7px; margin-top: 7px;\">\r\n                    <img width=\"12\" he" +
                    "ight=\"12\" align=\"middle\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>\r\n   " +
                    "                     Previous\r\n                </a>\r\n                <p class=" +
                    "\"adminsshown\" style=\"font-weight: bold; float: left;\"></p>\r\n                <a cl" +
                    "ass=\"nextadminpage nextbtn notshown\" style=\"float: left; font-weight: bold; margin-l" +
                    "eft: 7px; margin-top: 7px;\" href=\"#\">\r\n                    Next\r\n                  " +
                    "  <img width=\"12\" height=\"12\" align=\"middle\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/images/forward_enabled.png\" style=\"margin-right: -1px; margin-left: 5px;\"/>\r" +
                    "\n                </a>\r\n          </div>\r\n          \r\n          \r\n        </div>" +
                    "\r\n      </div>\r\n    </div>\r\n  </div>\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(configuration_userpages_default_aspx __ctrl) {
            // Sets the page's properties before the master is applied: an empty title, UTF-8
            // responses, and view state and event validation both switched off.
            __ctrl.Title = "";
            __ctrl.MasterPageFile = "~/configuration/Config.master"; // the site's folder (Mono looks up masters by exact case)
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.ITemplate @__extraContent_Template;
            System.Web.UI.ITemplate @__main_Template;
            // Each template wraps a build method that only attaches a render delegate, so the
            // content regions are written as text at render time rather than built as child
            // controls.
            @__extraContent_Template = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlHeadContent1));
            this.AddContentTemplate("HeadContent", @__extraContent_Template);
            @__main_Template = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlMainContent2));
            this.AddContentTemplate("MainContent", @__main_Template);
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Only whitespace sits outside the two content regions, and it is added as literal
            // controls.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        #pragma warning restore 1998
    }
}

#pragma warning restore 1591
