/*
 * Renders a dashboard widget that shows a helpdesk report as a table, with a hidden edit panel
 * holding a report selector, a height box, a result-limit box and a save button.
 * FrameworkInitialize calls __BuildControlTree, which builds the form through one builder per
 * control and attaches two render delegates. At render time the page delegate writes no-cache
 * headers, a script block (only when State is non-null) and styles, then renders the form. The
 * form's own delegate writes the edit panel and an empty report table. The script posts to
 * ReportJson.aspx, fills the table from the returned JSON, and fetches again when a sort header is
 * clicked or a filter box changes. Element ids, the script function and the debounce timer all
 * carry the TabControlID suffix, so each widget instance gets distinct names.
 */
namespace ASP {
    
    
    /// <summary>
    /// Page handler built on Widgets_HelpdeskReport, which supplies the fields report, txtheight,
    /// txtTop, save and WidgetForm and the members TabControlID, State, title, height and top used
    /// during rendering.
    /// </summary>
    public class widgets_helpdeskreport_aspx : global::Widgets_HelpdeskReport, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance in the application domain; once the first
        /// constructor has built the dependency list, later constructors skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list from GetWrappedFileDependencies; it is only handed back to
        /// AddWrappedFileDependencies in FrameworkInitialize, so it is kept as an opaque object.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_helpdeskreport_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/HelpdeskReport.aspx";
            if ((widgets_helpdeskreport_aspx.@__initialized == false)) {
                // The two entries are the markup file and its code file, so a change to either one
                // is tracked as a dependency of this page.
                dependencies = new string[2];
                dependencies[0] = "~/Widgets/HelpdeskReport.aspx";
                dependencies[1] = "~/Widgets/HelpdeskReport.aspx.cs";
                widgets_helpdeskreport_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                widgets_helpdeskreport_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlreport() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.DropDownList))));
            }
            else {
                // The condition above is the constant false, so construction always goes through
                // this plain new.
                @__ctrl = new System.Web.UI.WebControls.DropDownList();
            }
            this.report = @__ctrl;
            // Applies the stylesheet-theme skin of the page to the new control before its ID is
            // set.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "report";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControltxtheight() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.txtheight = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtheight";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControltxtTop() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.txtTop = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtTop";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlsave() {
            System.Web.UI.WebControls.Button @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.save = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "widgetssavebutton";
            @__ctrl.ID = "save";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlWidgetForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.WidgetForm = @__ctrl;
            @__ctrl.ID = "WidgetForm";
            // The form submits into the window or frame named frmwidget instead of the current
            // one.
            @__ctrl.Target = "frmwidget";
            System.Web.UI.WebControls.DropDownList @__ctrl1 = this.@__BuildControlreport();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            System.Web.UI.WebControls.TextBox @__ctrl2 = this.@__BuildControltxtheight();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            System.Web.UI.WebControls.TextBox @__ctrl3 = this.@__BuildControltxtTop();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl3);
            System.Web.UI.WebControls.Button @__ctrl4 = this.@__BuildControlsave();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl4);
            // With a render delegate set, the children appear only where __RenderWidgetForm calls
            // RenderControl on them, not through default child rendering.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderWidgetForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the edit panel as a table hidden with display:none, using labels translated and
        /// HTML-encoded through LS.Tr.Do with the child controls in their cells, then the wrapper
        /// div and an empty report table for the script to fill.
        /// </summary>
        private void @__RenderWidgetForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<div class=\"dragbox-content\"  style=\"padding: 0;\">\r\n    <div class=\"editpanel\" style=\"disp" +
                    "lay: none\">\r\n<table border=\"0\" cellspacing=\"2\" cellpadding=\"2\">\r\n  <tr>\r\n    <td>");
            @__w.Write(LS.Tr.Do("Report", LS.Tr.TranslationEncoding.htmlencoded));
            @__w.Write(":</td>\r\n    <td>\r\n      ");
            // Index 0 is the report dropdown, because it was the first child added in
            // __BuildControlWidgetForm.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n    </td>\r\n  </tr>\r\n  <tr>\r\n    <td>");
            @__w.Write(LS.Tr.Do("Height", LS.Tr.TranslationEncoding.htmlencoded));
            @__w.Write(":</td>\r\n    <td>");
            // Index 1 is the txtheight box.
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("      \r\n    </td>\r\n  </tr>  \r\n  <tr>\r\n    <td>");
            @__w.Write(LS.Tr.Do("Limit results", LS.Tr.TranslationEncoding.htmlencoded));
            @__w.Write(":</td>\r\n    <td>");
            // Index 2 is the txtTop box, shown as the result limit.
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("      \r\n    </td>\r\n  </tr>\r\n  \r\n  \r\n  \r\n\r\n  <tr>\r\n    <td>&nbsp;</td>\r\n    <td>\r\n  " +
                    "    ");
            // Index 3 is the save button, placed in the last row beside an empty label cell.
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("      \r\n    </td>\r\n  </tr>\r\n</table>\r\n    </div>\r\n\r\n\r\n\r\n    \r\n\r\n    \r\n    \r" +
                    "\n    <div id=\"reptablewrapper");
            // The wrapper id is reptablewrapper plus TabControlID; the script sizes it, makes it
            // scroll and reads its scroll offset to move the fixed header.
            @__w.Write(this.TabControlID);
            @__w.Write("\" >\r\n<table id=\"reptable");
            @__w.Write(this.TabControlID);
            // The table starts with class "empty". The first Getreport call sees that class,
            // builds the separate fixed header table and removes the class, so later calls keep
            // the existing header with its filter text and sort state.
            @__w.Write("\" class=\"reporttable empty\"  cellpadding=\"0\" cellspacing=\"0\" >\r\n    <thead id=" +
                    "\"reptablehead\"></thead>\r\n   <tbody></tbody>\r\n   </table></div>\r\n\r\n    </div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.widgets_helpdeskreport_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControlWidgetForm();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // These three settings together ask browsers and proxies not to cache the widget;
            // Expires of -1 marks the response as already expired, so each load fetches it again.
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            // The script is written only when State is non-null; otherwise just the styles and the
            // form are output, and the report table stays empty because nothing calls Getreport.
            if ((this.State != null)) {
                @__w.Write("\r\n\r\n<script nonce=\"");
                // The nonce comes from LS.WS.SecurityHeaders so this inline script matches the
                // Content-Security-Policy; it is HTML-encoded because it sits inside an attribute
                // value.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n    $(document).ready(function() {\r\n        $(\'#WTitle" +
                        "");
                @__w.Write(this.TabControlID);
                @__w.Write("\', window.top.document).html(\"");
                // The title is HTML-encoded first because jQuery .html() inserts it as markup,
                // then escaped as a JavaScript string because it is written inside a double-quoted
                // literal.
                @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.HtmlEncode(this.title)));
                @__w.Write("\");\r\n        //scroll ??\r\n        ");
                int height;
                // Only an integer height changes the wrapper: for example "300" emits
                // css("height", 300), which jQuery applies as 300px, together with scroll overflow
                // and a 70px minimum; an empty or non-numeric value leaves the wrapper at its
                // natural height.
                if (int.TryParse(this.height, out height)) {
                    @__w.Write("\r\n\r\n\r\n        $(\"#reptablewrapper");
                    @__w.Write(this.TabControlID);
                    @__w.Write("\").css(\"height\", ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(height));
                    @__w.Write(");\r\n        $(\"#reptablewrapper");
                    @__w.Write(this.TabControlID);
                    @__w.Write("\").css(\"overflow\", \"scroll\");\r\n        $(\"#reptablewrapper");
                    @__w.Write(this.TabControlID);
                    @__w.Write("\").css(\"min-height\", \"70px\");\r\n\r\n\r\n        ");
                }
                @__w.Write("\r\n        $(\"#drbox");
                @__w.Write(this.TabControlID);
                @__w.Write("  #reptablewrapper");
                @__w.Write(this.TabControlID);
                @__w.Write("\").show();\r\n\r\n        $(\"#reptablewrapper");
                @__w.Write(this.TabControlID);
                // Shifts the fixed header table left by the wrapper's horizontal scroll offset, so
                // header columns stay lined up with the body columns while the body scrolls
                // sideways.
                @__w.Write("\").scroll(function() {\r\n            $(\'#fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write("\').css({ \'margin-left\': 0 - $(this).scrollLeft() });\r\n        });\r\n        $(\"" +
                        "#drbox");
                @__w.Write(this.TabControlID);
                @__w.Write("\").closest(\"div.dragbox \").css(\"padding-left\", \"0px\");\r\n        $(\"#drbox");
                @__w.Write(this.TabControlID);
                // The handlers are delegated from the drbox container and removed with off before
                // on; if the script runs again for the same TabControlID, each click still
                // triggers exactly one fetch.
                @__w.Write("\").off(\"click\", \"#fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write(" thead tr:first th:not(:last-child)\");\r\n        $(\"#drbox");
                @__w.Write(this.TabControlID);
                @__w.Write("\").on(\"click\", \"#fixedhead");
                @__w.Write(this.TabControlID);
                // A header with no sort class, or with sorting_asc, becomes sorting_desc; a
                // sorting_desc header becomes sorting_asc. All other headers lose both classes, so
                // at most one column is sorted. For example, a first click on an unsorted column
                // sorts it descending. The last header is the filler column and is excluded.
                @__w.Write(" thead tr:first th:not(:last-child)\", function(event) {\r\n             var d = $(t" +
                        "his);\r\n            if (d.hasClass(\"sorting_asc\") || (!d.hasClass(\"sorting_asc\") " +
                        "&& !d.hasClass(\"sorting_desc\"))) {\r\n                $(\"#fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write(" th\").removeClass(\"sorting_desc\");\r\n                $(\"#fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write(" th\").removeClass(\"sorting_asc\");\r\n                d.addClass(\"sorting_de" +
                        "sc\");\r\n            }\r\n            else {\r\n                $(\"#fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write(" th\").removeClass(\"sorting_desc\");\r\n                $(\"#fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write(" th\").removeClass(\"sorting_asc\");\r\n                d.addClass(\"sorting_as" +
                        "c\");\r\n            }\r\n            Getreport");
                @__w.Write(this.TabControlID);
                @__w.Write("();\r\n        });\r\n\r\n      $(\"#drbox");
                @__w.Write(this.TabControlID);
                @__w.Write("\").off(\"keyup\", \".filtercol\");\r\n      $(\"#drbox");
                @__w.Write(this.TabControlID);
                // Debounces filtering: each keyup cancels the instance's pending timer and starts
                // a new one, so Getreport runs once, 600 ms after the last keystroke.
                @__w.Write("\").on(\"keyup\",\".filtercol\" , function (event) {\r\n            //clear current pag" +
                        "e\r\n            clearTimeout(window.timeout");
                @__w.Write(this.TabControlID);
                @__w.Write(");\r\n            window.timeout");
                @__w.Write(this.TabControlID);
                @__w.Write(" = setTimeout(function () {  Getreport");
                @__w.Write(this.TabControlID);
                @__w.Write("(); }, 600);\r\n        });\r\n      //ENTER would submit the surrounding server fo" +
                        "rm and reload the whole widget -> apply the filter instead\r\n      $(\"#drbox");
                @__w.Write(this.TabControlID);
                @__w.Write("\").off(\"keydown\", \".filtercol\");\r\n      $(\"#drbox");
                @__w.Write(this.TabControlID);
                // Besides applying the filter at once, Enter clears the pending debounce timer and
                // sets it to null, so the delayed call does not fetch a second time.
                @__w.Write("\").on(\"keydown\", \".filtercol\", function (event) {\r\n            if (event.which =" +
                        "= 13) {\r\n                event.preventDefault();\r\n                clearTimeout(wi" +
                        "ndow.timeout");
                @__w.Write(this.TabControlID);
                @__w.Write(");\r\n                window.timeout");
                @__w.Write(this.TabControlID);
                @__w.Write(" = null;\r\n                Getreport");
                @__w.Write(this.TabControlID);
                // The first fetch runs on document ready, after the form markup rendered later in
                // the page exists.
                @__w.Write("();\r\n            }\r\n        });\r\n        Getreport");
                @__w.Write(this.TabControlID);
                // The function name carries the TabControlID suffix, so each widget instance
                // defines its own global Getreport function.
                @__w.Write("();\r\n    });\r\n\r\n    function Getreport");
                @__w.Write(this.TabControlID);
                // Replaces & first so the entities added by the later replacements are not escaped
                // again; for example, "<a&b>" becomes "&lt;a&amp;b&gt;".
                @__w.Write("() {\r\n        function escapeHtml(s) {\r\n            return String(s).replace(/&/g, \"&amp;\").replace(/</g, \"&lt;\").replace(/>/g, \"&gt;\").replace(/\"/g, \"&quot;\").replace(/\'/g, \"&#39;\");\r\n        }\r\n        var table = $(\"#reptable");
                @__w.Write(this.TabControlID);
                // The empty flag is read before the class is removed, so it is true only on the
                // first call for this table.
                @__w.Write("\");\r\n        var empty = table.hasClass(\"empty\");\r\n        table.removeClass(\"empty\");" +
                        "\r\n\r\n\r\n        //get search + sort\r\n\r\n         //search fields\r\n        var search " +
                        "= new Object();\r\n        $(\"#fixedhead");
                @__w.Write(this.TabControlID);
                // Collects the non-empty filter inputs into an object keyed by input id, which is
                // the column name; it is posted as form fields, so empty boxes send nothing.
                @__w.Write(" thead tr input\").each(function() {\r\n            if(this.value != \"\") {\r\n               // sear" +
                        "ch += (\"&\" + this.id + \"=\" + this.value);\r\n                search[this.id] = this.val" +
                        "ue;\r\n            }\r\n        });\r\n        //get sort\r\n        var sort = \"\";\r\n      " +
                        "  var th = $(\"#fixedhead");
                @__w.Write(this.TabControlID);
                // A sort parameter is built only when exactly one header has the class and its
                // text is non-empty, and ascending is checked first; for example, a descending
                // "Subject" header gives "&order=desc&orderby=Subject".
                @__w.Write(" thead tr:first\");\r\n        if(th.find(\"th.sorting_asc\").length == 1) {\r\n         " +
                        "   if( th.find(\"th.sorting_asc\").text() != \"\") sort = \"&order=asc&orderby=\" + encode" +
                        "URIComponent(th.find(\"th.sorting_asc\").text());\r\n        } else if (th.find(\"th.sort" +
                        "ing_desc\").length == 1) {\r\n           if( th.find(\"th.sorting_desc\").text() != \"\")" +
                        "  sort = \"&order=desc&orderby=\" + encodeURIComponent(th.find(\"th.sorting_desc\").text" +
                        "());\r\n        }\r\n     \r\n\r\n            $(\'#newhead");
                @__w.Write(this.TabControlID);
                @__w.Write(" tr:first-child th\').off(\"click\");\r\n\r\n\r\n        var url = \"");
                // The request URL is PathPrefix plus ReportJson.aspx with hd=1, det set to the
                // selected report, top set to the limit, page=1 and the sort suffix.
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("ReportJson.aspx?hd=1&det=");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.report.SelectedValue));
                @__w.Write("&top=");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.top));
                // The response text is parsed with $.parseJSON. When data.Error is set, the fixed
                // header and the wrapper are removed and the escaped data.Emsg is appended as a
                // red paragraph in the widget content.
                @__w.Write("&HDReportWidget=true&page=1\" + sort;\r\n        $.post(url, search,function(ret) {\r\n   " +
                        "         var data = $.parseJSON(ret);\r\n            if (data.Error) {\r\n            " +
                        "    $(\"#fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write("\").remove();\r\n                $(\"#reptablewrapper");
                @__w.Write(this.TabControlID);
                @__w.Write("\").remove();\r\n                $(\"#drbox");
                @__w.Write(this.TabControlID);
                @__w.Write(" .dragbox-content\").append(\"<p class=\'rred\' style=\'margin-left:15px\'>\"+escapeHtml(data.Emsg)+\"</p" +
                        ">\");\r\n            }else {\r\n                \r\n                if(");
                // On success data.Emsg is used as a total count: when top is smaller, the title
                // shows both values, so top 50 and a count of 120 give "Title (50/120)"; top 200
                // and a count of 120 give "Title (120)".
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.top));
                @__w.Write(" < data.Emsg) $(\'#WTitle");
                @__w.Write(this.TabControlID);
                @__w.Write("\', window.top.document).html(\"");
                @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.HtmlEncode(this.title)));
                @__w.Write(" (");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.top));
                @__w.Write("/\"+escapeHtml(data.Emsg)+\")\");\r\n                else $(\'#WTitle");
                @__w.Write(this.TabControlID);
                @__w.Write("\', window.top.document).html(\"");
                @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.HtmlEncode(this.title)));
                // Builds a two-row header. An icon column only sets hasicon. Icon2 and icon3 get
                // empty narrow cells. The assetid, thestate, foregroundcolor and backgroundcolor
                // columns record their index and get no cell, and reportquery is hidden. The os
                // column records its index and is shown. Row one starts with an empty cell for the
                // row icon and ends with a 100% filler. Row two holds filter inputs whose ids are
                // the column names.
                @__w.Write(" (\"+escapeHtml(data.Emsg)+\")\");\r\n            }\r\n            //make header\r\n            //" +
                        "options\r\n            var hasassetid = -1;\r\n            var hasthestate = -1;\r\n " +
                        "           var hasos = -1;\r\n            var hasicon = false;\r\n            var bac" +
                        "kgroundcolor = -1;\r\n            var foregroundcolor = -1;\r\n            \r\n            //" +
                        "head\r\n            var head = \"<tr><th></th>\";\r\n            for (var i = 0; i < data" +
                        ".Columns.length; i++) {\r\n                if (data.Columns[i].toLowerCase() == \"ico" +
                        "n\") hasicon = true;\r\n                else if (data.Columns[i].toLowerCase() == " +
                        "\"icon2\" || data.Columns[i].toLowerCase() == \"icon3\") head += (\"<th style=\'min-wid" +
                        "th: 0px;\'></th>\");\r\n                else if (data.Columns[i].toLowerCase() == \"as" +
                        "setid\") hasassetid = i;\r\n                else if (data.Columns[i].toLowerCase() =" +
                        "= \"thestate\") hasthestate = i;\r\n                else if (data.Columns[i].toLowerCa" +
                        "se() == \"foregroundcolor\") foregroundcolor = i;\r\n                else if (data.Colum" +
                        "ns[i].toLowerCase() == \"backgroundcolor\") backgroundcolor = i;\r\n                else" +
                        " if (data.Columns[i].toLowerCase() == \"os\") {\r\n                    hasos = i;\r\n  " +
                        "                  head += (\"<th style=\'min-width: \" + 0 + \"px;\'>\" +  escapeHtml(data.Columns[" +
                        "i]) + \"</th>\");\r\n                } \r\n                else if (data.Columns[i].toLowe" +
                        "rCase() != \"picture\" && data.Columns[i].toLowerCase() != \"assetid\" && data.Column" +
                        "s[i].toLowerCase() != \"reportquery\" && data.Columns[i].toLowerCase() != \"thestate\"" +
                        " && data.Columns[i].toLowerCase() != \"foregroundcolor\" && data.Columns[i].toLowerC" +
                        "ase() != \"backgroundcolor\") {\r\n                    head += (\"<th style=\'min-width:" +
                        " \" + 0 + \"px;\'>\" + escapeHtml(data.Columns[i]) + \"</th>\");\r\n                }\r\n            " +
                        "    else if (data.Columns[i].toLowerCase() == \"picture\")\r\n                       " +
                        " head += (\"<th>\" + escapeHtml(data.Columns[i]) + \"</th>\");\r\n            }\r\n            head" +
                        " += \"<th style=\'width: 100%;\'></th></tr><tr><th></th>\";\r\n\r\n            //head ->" +
                        " search\r\n            for (var f = 0; f < data.Columns.length; f++) {\r\n             " +
                        "   if (data.Columns[f].toLowerCase() == \"icon\") head += \"\";\r\n                else " +
                        "if (data.Columns[f].toLowerCase() == \"icon2\" || data.Columns[f].toLowerCase() == \"" +
                        "icon3\") head += \"<th></th>\";\r\n                else if (data.Columns[f].toLowerCase" +
                        "() != \"assetid\" && data.Columns[f].toLowerCase() != \"reportquery\" && data.Columns" +
                        "[f].toLowerCase() != \"thestate\" && data.Columns[f].toLowerCase() != \"foregroundcolo" +
                        "r\" && data.Columns[f].toLowerCase() != \"backgroundcolor\") {\r\n                     " +
                        "   head += (\"<th><input type=\'text\' class=\'filtercol reportsearchfield\' id=\'\" + escapeHtml(dat" +
                        "a.Columns[f]) + \"\' ></th>\");\r\n                }\r\n            }\r\n            head " +
                        "+= \"<th style=\'width: 100%;\'></th></tr>\";\r\n\r\n           if(empty) {\r\n             " +
                        "  $(\"#fixedhead");
                // Only on the first call is the fixed header table recreated and inserted before
                // the wrapper; later calls keep the existing one, so typed filters and sort
                // classes survive each refresh.
                @__w.Write(this.TabControlID);
                @__w.Write("\").remove();\r\n                $(\"#reptablewrapper");
                @__w.Write(this.TabControlID);
                @__w.Write("\").before(\"<table id=\\\"fixedhead");
                @__w.Write(this.TabControlID);
                // For each row, teller counts from 1, and the assetid column becomes the tr id. An
                // os value of "Not scanned" gives class rred; otherwise a thestate other than 1
                // gives lgr; uneven is added on odd rows, so row 1 with thestate 0 gets "lgr
                // uneven". The color columns become an inline style.
                @__w.Write("\\\" class=\\\"reporttable\\\"  cellpadding=\\\"0\\\" cellspacing=\\\"0\\\" ><thead>\"+head+\"<" +
                        "/thead></table>\");\r\n           }\r\n\r\n            //todo: make body\r\n            \r\n " +
                        "           //create body\r\n            var body = \"\";\r\n            var teller =" +
                        " 0;\r\n            for (var j = 0; j < data.AddedRows.length; j++) {\r\n               " +
                        " teller++;\r\n                var trattrs = \"\";\r\n                //if assetid -> set" +
                        " tr.id \r\n                if (hasassetid != -1) trattrs += (\"id=\'\" + escapeHtml(data.AddedRows[" +
                        "j][hasassetid]) + \"\' \");\r\n                if (data.AddedRows[j][hasos] == \"Not scan" +
                        "ned\") trattrs += \" class=\'rred\" + (teller % 2 != 0 ? \" uneven\" : \"\") + \"\'\";\r\n    " +
                        "            else if (hasthestate != -1 && data.AddedRows[j][hasthestate] != 1) trat" +
                        "trs += \" class=\'lgr\" + (teller % 2 != 0 ? \" uneven\" : \"\") + \"\'\"; \r\n             " +
                        "   else if(teller % 2 != 0) trattrs += \" class=\'uneven\'\";\r\n                \r\n    " +
                        "            body += \"<tr \";\r\n                if ((backgroundcolor != -1) || (fore" +
                        "groundcolor != -1)) {\r\n                    body += \" style=\'\";\r\n                 " +
                        "   if (backgroundcolor != -1) {\r\n                        body += \"background-color" +
                        ":\" + escapeHtml(data.AddedRows[j][backgroundcolor].toString()) + \";\"; \r\n                    }" +
                        "\r\n                    if (foregroundcolor != -1) {\r\n                        body +=" +
                        " \"color:\" + escapeHtml(data.AddedRows[j][foregroundcolor].toString()) + \";\";  \r\n               " +
                        "     }\r\n                    body += \"\' \";\r\n                }\r\n                body" +
                        " += trattrs + \">\";\r\n\r\n                if (!hasicon) body += \"<td><img width=\'10\' height" +
                        "=\'10\' src=\'");
                // When there is no icon column, each row starts with a small report image,
                // matching the empty first header cell.
                @__w.Write(LS.General.PathPrefix());
                // Adds one cell per visible column and a trailing empty cell for the filler,
                // replaces the old body rows with the new ones, and passes the ids of both tables
                // to changeCulumnNames.
                @__w.Write("images/repsm.gif\' style=\'margin-top:2px;margin-bottom:2px;\'></td>\";\r\n            " +
                        "\r\n            \r\n                for (var k = 0; k < data.Columns.length; k++) {" +
                        "\r\n                    if (data.Columns[k].toLowerCase() != \"assetid\" && data.Colum" +
                        "ns[k].toLowerCase() != \"reportquery\" && data.Columns[k].toLowerCase() != \"thestate" +
                        "\" && data.Columns[k].toLowerCase() != \"foregroundcolor\" && data.Columns[k].toLower" +
                        "Case() != \"backgroundcolor\")\r\n                        body += (\'<td><span style=\"" +
                        "white-space: nowrap;\">\' + data.AddedRows[j][k] + \'</span></td>\');\r\n            " +
                        "    }\r\n                body += \"<td></td></tr>\";\r\n            }\r\n            $(" +
                        "\"tbody tr\",table).remove();\r\n            $(\"tbody\",table).append(body);\r\n\r\n     " +
                        "       changeCulumnNames(\'reptable");
                @__w.Write(this.TabControlID);
                @__w.Write("\');\r\n            changeCulumnNames(\'fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write("\');\r\n\r\n            //todo: -> after draw set colmn width\r\n            //calc col" +
                        "mn width\r\n             $(\"#fixedhead");
                // For each header cell except the filler, the width becomes the largest of the
                // first body cell's width, the header's min-width and the header's own width. That
                // width is set on the header and, except for the first column, as the body cell's
                // min-width, so the two separate tables line up.
                @__w.Write(this.TabControlID);
                @__w.Write(" thead tr:first th:not(:last-child)\").each(function(key, obj) {\r\n               \r" +
                        "\n                var w = $(\"tbody tr:first td:nth-child(\" + (key+1) + \")\",table).wid" +
                        "th();\r\n                var minw = $(\"#fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write(" thead tr:first th:nth-child(\" + (key + 1) + \")\").css(\"min-width\");\r\n                va" +
                        "r ww = $(this).width();\r\n                 \r\n                if(minw>w) w = minw;\r\n " +
                        "               if(ww>w) w = ww;\r\n                //set min width if not last\r\n     " +
                        "           \r\n                if(key != 0) $(\"tbody tr:first td:nth-child(\" + (key" +
                        " + 1) + \")\",table).css(\"min-width\", w+\"px\");\r\n                 \r\n                $(" +
                        "this).css(\"min-width\", w + \"px\");\r\n                $(this).css(\"width\", w + \"px\");\r\n    " +
                        "           \r\n            });\r\n            $(\"tbody tr:first td:last-child\", tabl" +
                        "e).prop(\"width\", \"100%\");\r\n        });\r\n    }\r\n\r\n     \r\n    </script>\r\n      ");
            }
            // The styles are written whether or not State is set; the rules that carry
            // TabControlID apply only to this instance's elements.
            @__w.Write(" \r\n  <style type=\"text/css\">\r\n      \r\n  .sorting_asc {\r\n       background: url(\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/sort_desc.png\") no-repeat scroll right center transparent;       \r\n    }\r\n " +
                    "   .sorting_desc {\r\n        \r\n         background: url(\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/sort_asc.png\") no-repeat scroll right center transparent;\r\n    }\r\n        #f" +
                    "ixedhead");
            @__w.Write(this.TabControlID);
            @__w.Write(",#reptablehead {\r\n            table-layout: fixed;\r\n            cursor: pointer;\r\n" +
                    "            ");
            // The current user's DarkMode setting chooses a CSS gradient or the image background
            // for the header tables.
            if (LS.User.Current().DarkMode) {
                @__w.Write("\r\n                background: linear-gradient(to bottom, var(--global-dark-10" +
                        ") 0%,var(--global-dark-20) 100%);\r\n            ");
            }
            else {
                @__w.Write("\r\n                background: url(images/table_header_gradient_1.png);\r\n     " +
                        "       ");
            }
            @__w.Write("           \r\n        }\r\n        #reptablehead th {\r\n            padding-right: 1" +
                    "0px;\r\n            \r\n        }\r\n  \r\n.reporttable {\r\n\r\n  \r\n    white-space: nowr" +
                    "ap;\r\n}\r\n\r\n.borderbot {\r\n border-bottom: 1px solid #B6B6B6; \r\n} \r\n\r\n      \r\n.re" +
                    "porttable th  \r\n{   \r\n    color: var(--text-primary);\r\n    font-size: 11px;\r\n    he" +
                    "ight: 18px;\r\n    padding-right: 2px;\r\n    text-align: left;\r\n    text-transform: capi" +
                    "talize;   \r\n}\r\n.reporttable th, .reporttable td\r\n{\r\n    padding-right: 5px;\r\n    pad" +
                    "ding-left: 5px;\r\n    padding-top: 2px;\r\n    padding-bottom: 2px;\r\n   \r\n}\r\n        \r\n " +
                    "       #reptable");
            @__w.Write(this.TabControlID);
            @__w.Write(" {\r\n            float: left;\r\n            border-left: none;         \r\n\r\n        \r\n     " +
                    "      \r\n        }\r\n        #reptable");
            @__w.Write(this.TabControlID);
            @__w.Write(" td {\r\n            border-bottom: 1px dotted #E1E1E1;         \r\n            border-co" +
                    "lor: var(--border-separator);\r\n        }\r\n\r\n        #reptitle {\r\n            \r\n       " +
                    "     width: 100%;           \r\n            font-size: 12px;\r\n            font-weight:" +
                    " bold;\r\n            height: 16px;\r\n            padding: 6px 5px;           \r\n       " +
                    "     text-align: left;\r\n            margin: 0px;   \r\n            float: left;\r\n       " +
                    " }\r\n        #reptablewrapper");
            @__w.Write(this.TabControlID);
            @__w.Write(" {\r\n            float: left;           \r\n            width: 100%;\r\n        }\r\n       " +
                    " #loading {\r\n            width: 400px;\r\n            height: 100px;\r\n            backg" +
                    "round-color: #FFFFFF;\r\n            border: 1px solid #000000;\r\n            position: f" +
                    "ixed;\r\n            top: 50%;\r\n            left: 40%;\r\n            text-align: center;" +
                    "           \r\n        } \r\n         #loading span\r\n         {\r\n             top: 50%;" +
                    "\r\n             left: 190px;  \r\n             position: absolute;\r\n         }\r\n       " +
                    " .rred a.replink {\r\n             color: var(--border-subtle);\r\n             cursor: te" +
                    "xt;\r\n         }\r\n         .rred a.replink:hover {\r\n              text-decoration: none" +
                    ";\r\n              cursor: text;              \r\n         }\r\n         .lgr a.replink {" +
                    "\r\n             color: rgb(214, 214, 214);\r\n             cursor: text;\r\n         }\r\n   " +
                    "      .lgr a.replink:hover {\r\n              text-decoration: none;\r\n              cu" +
                    "rsor: text;              \r\n         }\r\n         #reptablehead {\r\n            -webkit-" +
                    "touch-callout: none;\r\n            user-select: none;\r\n         }\r\n         \r\n        #" +
                    "reptable th ,#reptablefixedhead th {   \r\n            color: #000000;\r\n            font" +
                    "-size: 11px;\r\n            padding-right: 2px;\r\n            text-align: left;\r\n         " +
                    "   cursor: pointer;    \r\n            height: 18px;\r\n            padding-right: 3px;\r" +
                    "\n            padding-left: 3px;\r\n            padding-top: 2px;\r\n            padding-bo" +
                    "ttom: 2px; \r\n        }\r\n\r\n        #reptable");
            @__w.Write(this.TabControlID);
            @__w.Write(" tbody tr:nth-child(odd)\r\n        {\r\n            background: var(--surface-hover);" +
                    "\r\n        }\r\n  </style>\r\n\r\n");
            // Controls[0] is the form added in __BuildControlTree; it is rendered after the script
            // and styles, and the script waits for document ready before it reaches the form's
            // elements.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(widgets_helpdeskreport_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -735296155;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
