/*
 * Renders a report widget made of a hidden edit panel and an initially empty report table that
 * client-side script fills in. The edit panel is a form holding a report drop-down, height and
 * result-limit boxes and a save button. FrameworkInitialize builds the control tree: the page gets
 * one form, the form gets four children, and render delegates are attached to both. At render time
 * the page delegate sends no-cache headers. When State is non-null it also writes a jQuery script
 * that posts filter and sort values to ReportJson.aspx and rebuilds header and body rows from the
 * returned JSON. It then writes style rules and finally the form. Each element id has TabControlID
 * appended, which keeps ids apart between widget instances whose TabControlID differs.
 */
namespace ASP {
    
    
    /// <summary>
    /// The report, txtheight, txtTop, save and WidgetForm fields, and the State, title, height, top
    /// and TabControlID members used here, are not declared in this class, so they come from
    /// Controls_onereport.
    /// </summary>
    public class widgets_onereport_aspx : global::Controls_onereport, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time dependency setup in the constructor; once true, later instances skip
        /// building the list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency object built by the first instance and attached to every instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Sets the virtual path on every instance, but only the first instance computes the markup
        /// and code-behind dependency list.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public widgets_onereport_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/onereport.aspx";
            if ((ASP.widgets_onereport_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Widgets/onereport.aspx";
                dependencies[1] = "~/Widgets/onereport.aspx.cs";
                ASP.widgets_onereport_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.widgets_onereport_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlreport() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.DropDownList)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.DropDownList();
            }
            // The new drop-down is stored in the inherited report field before the skin and id are
            // applied, so later render code can read report.SelectedValue from it.
            this.@report = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "report";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControltxtheight() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.@txtheight = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "txtheight";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControltxtTop() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.@txtTop = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "txtTop";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlsave() {
            System.Web.UI.WebControls.Button @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.Button)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.@save = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            // Apart from its skin, this button gets only a CSS class and an id here; no click
            // handler is attached in this class.
            @__ctrl.CssClass = "widgetssavebutton";
            @__ctrl.ID = "save";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlWidgetForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.@WidgetForm = @__ctrl;
            @__ctrl.ID = "WidgetForm";
            // The HTML target attribute sends this form's submissions to a window or frame named
            // frmwidget instead of replacing the widget itself.
            @__ctrl.Target = "frmwidget";
            // The order of these Controls.Add calls matters: __RenderWidgetForm picks children by
            // index (0 report, 1 height, 2 limit, 3 save), so reordering them puts a control
            // beside the wrong label.
            System.Web.UI.WebControls.DropDownList __ctrl1 = this.@__BuildControlreport();
            @__ctrl.Controls.Add(__ctrl1);
            System.Web.UI.WebControls.TextBox __ctrl2 = this.@__BuildControltxtheight();
            @__ctrl.Controls.Add(__ctrl2);
            System.Web.UI.WebControls.TextBox __ctrl3 = this.@__BuildControltxtTop();
            @__ctrl.Controls.Add(__ctrl3);
            System.Web.UI.WebControls.Button __ctrl4 = this.@__BuildControlsave();
            @__ctrl.Controls.Add(__ctrl4);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderWidgetForm));
            return @__ctrl;
        }

        /// <summary>
        /// Writes the edit panel, hidden with display none, followed by the empty report table. The
        /// table starts with the class empty, and the script's first Getreport call removes that
        /// class and uses it to decide whether to build the fixed header.
        /// </summary>
        private void @__RenderWidgetForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<div class=\"dragbox-content\"  style=\"padding: 0;\">\r\n    <div class=\"editpanel\" " +
                    "style=\"display: none\">\r\n<table border=\"0\" cellspacing=\"2\" cellpadding=\"2\">\r\n  <tr>\r\n   " +
                    " <td>Report:</td>\r\n    <td>\r\n      ");
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n    </td>\r\n  </tr>\r\n  <tr>\r\n    <td>Height:</td>\r\n    <td>");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("      \r\n    </td>\r\n  </tr>  \r\n  <tr>\r\n    <td>Limit results:</td>\r\n    <td>");
            // Index 2 is txtTop, shown under the Limit results label, and its value also appears
            // as top in the request URL.
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("      \r\n    </td>\r\n  </tr>\r\n  <tr>\r\n    <td>&nbsp;</td>\r\n    <td>\r\n      ");
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("      \r\n    </td>\r\n  </tr>\r\n</table>\r\n    </div>\r\n    <div id=\"reptablewrapper");
            // TabControlID is appended to the wrapper and table ids so the script can address this
            // instance's elements, for example reptablewrapper plus the id.
            @__w.Write(this.TabControlID);
            @__w.Write("\" >\r\n<table id=\"reptable");
            @__w.Write(this.TabControlID);
            @__w.Write("\" class=\"reporttable empty\"  cellpadding=\"0\" cellspacing=\"0\" >\r\n    <thead id=\"reptableh" +
                    "ead\"></thead>\r\n   <tbody></tbody>\r\n   </table></div>\r\n\r\n    </div>\r\n");
        }

        /// <summary>
        /// The form is the page's only added child, which is why __Render__control1 can render it
        /// as Controls[0] after the script and styles.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(widgets_onereport_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm __ctrl1 = this.@__BuildControlWidgetForm();
            @__ctrl.Controls.Add(__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes output in a fixed order: no-cache headers, then the optional script, then the
        /// style block, then the form. The script runs on document ready, so it still finds the
        /// tables even though they are written after it.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            // With State null, no script is written and the widget shows only its styles and the
            // empty form and table.
            if ((this.State != null)) {
                @__w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function() {\r\n        $(\'#" +
                        "WTitle");
                @__w.Write(this.TabControlID);
                // Sets the widget's title element in the top-level window's document, not inside
                // this widget's own document.
                @__w.Write("\', window.top.document).text(\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.title));
                @__w.Write("\");\r\n\r\n\r\n        //scroll ??\r\n        ");
                int n;
                // Only a height that parses as an integer fixes the wrapper size. For example,
                // "250" yields css("height", 250), which jQuery applies as 250px, along with
                // scroll overflow and a 70px minimum. A non-numeric or empty height leaves the
                // wrapper growing with its content.
                if (int.TryParse(this.height, out n)) {
                    @__w.Write("\r\n\r\n        $(\"#reptablewrapper");
                    @__w.Write(this.TabControlID);
                    @__w.Write("\").css(\"height\", ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(n));
                    @__w.Write(");\r\n        $(\"#reptablewrapper");
                    @__w.Write(this.TabControlID);
                    @__w.Write("\").css(\"overflow\", \"scroll\");\r\n        $(\"#reptablewrapper");
                    @__w.Write(this.TabControlID);
                    @__w.Write("\").css(\"min-height\", \"70px\");\r\n\r\n        ");
                }
                @__w.Write("\r\n        $(\"#drbox");
                @__w.Write(this.TabControlID);
                @__w.Write("  #reptablewrapper");
                @__w.Write(this.TabControlID);
                // The fixed header table sits outside the scrolling wrapper. This handler shifts
                // it left by the wrapper's scrollLeft so its columns stay over the body columns;
                // for example, scrollLeft 40 gives margin-left -40.
                @__w.Write("\").show();\r\n\r\n\r\n        //TODO: when scroll -> scroll header\r\n        $(\"#reptable" +
                        "wrapper");
                @__w.Write(this.TabControlID);
                @__w.Write("\").scroll(function() {\r\n            $(\'#fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write("\').css({ \'margin-left\': 0 - $(this).scrollLeft() });\r\n        });\r\n        $(\"#" +
                        "drbox");
                @__w.Write(this.TabControlID);
                @__w.Write("\").closest(\"div.dragbox \").css(\"padding-left\", \"0px\");\r\n\r\n\r\n\r\n\r\n        $(\"#" +
                        "drbox");
                // Each off call removes earlier delegated handlers for the same event and
                // selector, so writing or running this script again does not stack duplicate
                // handlers before on adds the new one.
                @__w.Write(this.TabControlID);
                @__w.Write("\").off(\"click\", \"#fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write(" thead tr:first th:not(:last-child)\");\r\n        $(\"#drbox");
                @__w.Write(this.TabControlID);
                @__w.Write("\").on(\"click\", \"#fixedhead");
                @__w.Write(this.TabControlID);
                // Clicking a header that is unsorted or sorted ascending clears both sort classes
                // on every header and marks it sorting_desc; clicking one marked sorting_desc
                // marks it sorting_asc instead. The first click on a column therefore always asks
                // for descending order, and each click reloads the report.
                @__w.Write(" thead tr:first th:not(:last-child)\", function(event) {\r\n             var d = $" +
                        "(this);\r\n            if (d.hasClass(\"sorting_asc\") || (!d.hasClass(\"sorting_as" +
                        "c\") && !d.hasClass(\"sorting_desc\"))) {\r\n                $(\"#fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write(" th\").removeClass(\"sorting_desc\");\r\n                $(\"#fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write(" th\").removeClass(\"sorting_asc\");\r\n                d.addClass(\"sorting_desc\")" +
                        ";\r\n            }\r\n            else {\r\n                $(\"#fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write(" th\").removeClass(\"sorting_desc\");\r\n                $(\"#fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write(" th\").removeClass(\"sorting_asc\");\r\n                d.addClass(\"sorting_asc\");\r" +
                        "\n            }\r\n            Getreport");
                @__w.Write(this.TabControlID);
                @__w.Write("();\r\n        });\r\n\r\n      $(\"#drbox");
                @__w.Write(this.TabControlID);
                @__w.Write("\").off(\"keyup\", \".filtercol\");\r\n      $(\"#drbox");
                @__w.Write(this.TabControlID);
                // Debounces filter typing. Each keyup cancels the pending timer kept in
                // window.timeout plus the id, so Getreport runs once, 600 ms after the last
                // keystroke.
                @__w.Write("\").on(\"keyup\",\".filtercol\" , function (event) {\r\n            //clear current page\r" +
                        "\n            clearTimeout(window.timeout");
                @__w.Write(this.TabControlID);
                @__w.Write(");\r\n            window.timeout");
                @__w.Write(this.TabControlID);
                @__w.Write(" = setTimeout(function () {  Getreport");
                @__w.Write(this.TabControlID);
                // First load of the report data, run once on document ready.
                @__w.Write("(); }, 600);\r\n        });\r\n        Getreport");
                @__w.Write(this.TabControlID);
                @__w.Write("();\r\n    });\r\n\r\n    function Getreport");
                @__w.Write(this.TabControlID);
                // Reads and then removes the empty class. Only the first call sees it, so only
                // that call builds the fixed header; later calls keep the existing header, whose
                // filter inputs and their typed values stay in place.
                @__w.Write("() {\r\n        var table = $(\"#reptable");
                @__w.Write(this.TabControlID);
                @__w.Write("\");\r\n        var empty = table.hasClass(\"empty\");\r\n        table.removeCla" +
                        "ss(\"empty\");\r\n\r\n         //search fields\r\n        var search = new Object();" +
                        "\r\n        $(\"#fixedhead");
                @__w.Write(this.TabControlID);
                // Builds the posted form data from the non-empty filter inputs. Each input's id is
                // a column name, so for example typing abc under the Name column posts Name=abc.
                @__w.Write(" thead tr input\").each(function() {\r\n            if(this.value != \"\") {\r\n   " +
                        "             search[this.id] = this.value;\r\n            }\r\n        });\r\n      " +
                        "  //get sort\r\n        var sort = \"\";\r\n        var th = $(\"#fixedhead");
                @__w.Write(this.TabControlID);
                // At most one header carries a sort class after a click, because the click handler
                // clears both classes on all headers first. The orderby value is the encoded
                // data-actualTitle, the original column name, not the renamed title shown to the
                // user. A header with empty text adds no sort.
                @__w.Write(" thead tr:first\");\r\n        if(th.find(\"th.sorting_asc\").length == 1) {\r\n     " +
                        "       if (th.find(\"th.sorting_asc\").text() != \"\") sort = \"&order=asc&orderby=\" " +
                        "+ encodeURIComponent(th.find(\"th.sorting_asc\").attr(\'data-actualTitle\'));\r\n     " +
                        "   } else if (th.find(\"th.sorting_desc\").length == 1) {\r\n            if (th.fin" +
                        "d(\"th.sorting_desc\").text() != \"\") sort = \"&order=desc&orderby=\" + encodeURICom" +
                        "ponent(th.find(\"th.sorting_desc\").attr(\'data-actualTitle\'));\r\n        }\r\n     " +
                        "\r\n        $(\'#newhead");
                @__w.Write(this.TabControlID);
                @__w.Write(" tr:first-child th\').off(\"click\");\r\n\r\n        \r\n        var url = \"");
                // Builds the request URL from the path prefix, the selected report value as det,
                // top, page 1 and the sort suffix. For example, report 12, top 50 and a descending
                // sort on Name gives ReportJson.aspx?det=12&top=50&page=1&order=desc&orderby=Name.
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("ReportJson.aspx?det=");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.report.SelectedValue));
                @__w.Write("&top=");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.top));
                // The response text is parsed as JSON and read for Error, Emsg, Columns and
                // AddedRows. On Error, the header and wrapper are removed and Emsg is shown as a
                // red paragraph instead.
                @__w.Write("&page=1\" + sort;\r\n        $.post(url, search, function(ret) {\r\n            var d" +
                        "ata = $.parseJSON(ret);\r\n            if (data.Error) {\r\n                $(\"#fixedhe" +
                        "ad");
                @__w.Write(this.TabControlID);
                @__w.Write("\").remove();\r\n                $(\"#reptablewrapper");
                @__w.Write(this.TabControlID);
                @__w.Write("\").remove();\r\n                $(\"#drbox");
                @__w.Write(this.TabControlID);
                @__w.Write(" .dragbox-content\").append(\"<p class=\'rred\' style=\'margin-left:15px\'>\"+data.Emsg+\"" +
                        "</p>\");\r\n            } else {\r\n                if ( ");
                // In the success case Emsg is compared with top as a count. With top 50 and Emsg
                // 120 the title becomes title (50/120); with Emsg 30 it becomes title (30).
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.top));
                @__w.Write(" < data.Emsg) $(\'#WTitle");
                @__w.Write(this.TabControlID);
                @__w.Write("\', window.top.document).text(\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.title));
                @__w.Write(" (");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.top));
                @__w.Write("/\" + data.Emsg + \")\");\r\n                else $(\'#WTitle");
                @__w.Write(this.TabControlID);
                @__w.Write("\', window.top.document).text(\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.title));
                // The first header row starts with an empty cell and ends with a 100%-width
                // filler. Columns named icon, assetid, thestate, foregroundcolor and
                // backgroundcolor only record their index or flag, reportquery is dropped, and
                // picture gets a header without the min-width style. Display titles come from
                // reportColumnRenames where an entry exists, while data-actualTitle keeps the
                // original name for sorting.
                @__w.Write(" (\" + data.Emsg + \")\");\r\n            }\r\n\r\n            //options\r\n            var" +
                        " hasassetid = -1;\r\n            var hasthestate = -1;\r\n            var hasos = -1;" +
                        "\r\n            var hasicon = false;\r\n            var backgroundcolor = -1;\r\n " +
                        "           var foregroundcolor = -1;\r\n\r\n            //head\r\n            var head" +
                        " = \"<tr><th></th>\";\r\n            for (var i = 0; i < data.Columns.length; i++) {" +
                        "\r\n                var columnTitle = data.Columns[i];\r\n                if (repo" +
                        "rtColumnRenames[columnTitle] !== undefined) {\r\n                    columnTitle =" +
                        " reportColumnRenames[columnTitle];\r\n                }\r\n\r\n                if (dat" +
                        "a.Columns[i].toLowerCase() == \"icon\") hasicon = true;\r\n                else if (d" +
                        "ata.Columns[i].toLowerCase() == \"assetid\") hasassetid = i;\r\n                else" +
                        " if (data.Columns[i].toLowerCase() == \"thestate\") hasthestate = i;\r\n           " +
                        "     else if (data.Columns[i].toLowerCase() == \"foregroundcolor\") foregroundcol" +
                        "or = i;\r\n                else if (data.Columns[i].toLowerCase() == \"backgroundco" +
                        "lor\") backgroundcolor = i;\r\n                else if (data.Columns[i].toLowerCase" +
                        "() == \"os\") {\r\n                    hasos = i;\r\n                    head += (\"<th " +
                        "style=\'min-width: \" + 0 + \"px;\' data-actualTitle=\'\" + data.Columns[i] + \"\'>\" + c" +
                        "olumnTitle + \"</th>\");\r\n                }\r\n                else if (data.Colum" +
                        "ns[i].toLowerCase() != \"picture\" && data.Columns[i].toLowerCase() != \"assetid\" && d" +
                        "ata.Columns[i].toLowerCase() != \"reportquery\" && data.Columns[i].toLowerCase() !" +
                        "= \"thestate\" && data.Columns[i].toLowerCase() != \"foregroundcolor\" && data.Column" +
                        "s[i].toLowerCase() != \"backgroundcolor\") {\r\n                    head += (\"<th styl" +
                        "e=\'min-width: \" + 0 + \"px;\' data-actualTitle=\'\" + data.Columns[i] + \"\'>\" + columnT" +
                        "itle + \"</th>\");\r\n                }\r\n                else if (data.Columns[i].t" +
                        "oLowerCase() == \"picture\")\r\n                    head += (\"<th data-actualTitle=\'" +
                        "\" + data.Columns[i] + \"\'>\" + columnTitle + \"</th>\");\r\n            }\r\n          " +
                        "  head += \"<th style=\'width: 100%;\'></th></tr><tr><th></th>\";\r\n\r\n            //h" +
                        "ead -> search\r\n            for (var f = 0; f < data.Columns.length; f++) {\r\n    " +
                        "            if (data.Columns[f].toLowerCase() == \"icon\") head += \"\";\r\n         " +
                        "       else if (data.Columns[f].toLowerCase() != \"assetid\" && data.Columns[f].to" +
                        "LowerCase() != \"reportquery\" && data.Columns[f].toLowerCase() != \"thestate\" && d" +
                        "ata.Columns[f].toLowerCase() != \"foregroundcolor\" && data.Columns[f].toLowerCase("+
                        ") != \"backgroundcolor\") {\r\n                    head += (\"<th><input type=\'text" +
                        "\' class=\'filtercol reportsearchfield\' id=\'\" + data.Columns[f] + \"\' ></th>\");\r\n " +
                        "               }\r\n            }\r\n            head += \"<th style=\'width: 100%;" +
                        "\'></th></tr>\";\r\n\r\n            if (empty) {\r\n                $(\"#fixedhead");
                // On the first load any old fixed header is removed and a new one is inserted just
                // before the wrapper. The second header row holds one filter input for each column
                // except icon and the hidden columns.
                @__w.Write(this.TabControlID);
                @__w.Write("\").remove();\r\n                $(\"#reptablewrapper");
                @__w.Write(this.TabControlID);
                @__w.Write("\").before(\"<table id=\\\"fixedhead");
                @__w.Write(this.TabControlID);
                // Rows are counted from 1, so the first, third and fifth rows get the uneven
                // class. An os cell equal to Not scanned gives rred, and otherwise a thestate
                // other than 1 gives lgr; for example, row 3 with state 0 gets class lgr uneven.
                // Color columns become an inline style, and an assetid column becomes the row id.
                @__w.Write("\\\" class=\\\"reporttable\\\"  cellpadding=\\\"0\\\" cellspacing=\\\"0\\\" ><thead>\" + head + \"<" +
                        "/thead></table>\");\r\n            }\r\n\r\n            //todo: make body\r\n\r\n        " +
                        "    //create body\r\n            var body = \"\";\r\n            var teller = 0;\r\n     " +
                        "       for (var j = 0; j < data.AddedRows.length; j++) {\r\n                tell" +
                        "er++;\r\n                var trattrs = \"\";\r\n                //if assetid -> set tr" +
                        ".id \r\n                if (hasassetid != -1) trattrs += (\"id=\'\" + data.AddedRows[j" +
                        "][hasassetid] + \"\' \");\r\n\r\n                // if state != 1 -> set tr class = lgr\r" +
                        "\n                // if r[\"OS\"].ToString().ToLower() == \"not scanned\") tr class rred\r" +
                        "\n                if (data.AddedRows[j][hasos] == \"Not scanned\") trattrs += \" clas" +
                        "s=\'rred\" + (teller % 2 != 0 ? \" uneven\" : \"\") + \"\'\";\r\n                else if " +
                        "(hasthestate != -1 && data.AddedRows[j][hasthestate] != 1) trattrs += \" class=\'lgr" +
                        "\" + (teller % 2 != 0 ? \" uneven\" : \"\") + \"\'\";\r\n                else if (teller % 2" +
                        " != 0) trattrs += \" class=\'uneven\'\";\r\n\r\n                body += \"<tr \";\r\n      " +
                        "          if ((backgroundcolor != -1) || (foregroundcolor != -1)) {\r\n            " +
                        "        body += \" style=\'\";\r\n                    if (backgroundcolor != -1) {" +
                        "\r\n                        body += \"background-color:\" + data.AddedRows[j][backgr" +
                        "oundcolor].toString() + \";\";\r\n                    }\r\n                    if" +
                        " (foregroundcolor != -1) {\r\n                        body += \"color:\" + data.Adde" +
                        "dRows[j][foregroundcolor].toString() + \";\";\r\n                    }\r\n            " +
                        "        body += \"\' \";\r\n                }\r\n                body += trattrs + \">\";" +
                        "\r\n\r\n                if (!hasicon) body += \"<td><img width=\'10\' height=\'10\' sr" +
                        "c=\'images/repsm.gif\' style=\'margin-top:2px;margin-bottom:2px;\'></td>\";\r\n\r\n\r\n      " +
                        "          for (var k = 0; k < data.Columns.length; k++) {\r\n                    i" +
                        "f (data.Columns[k].toLowerCase() != \"assetid\" && data.Columns[k].toLowerCase() != \"re" +
                        "portquery\" && data.Columns[k].toLowerCase() != \"thestate\" && data.Columns[k].toLowe" +
                        "rCase() != \"foregroundcolor\" && data.Columns[k].toLowerCase() != \"backgroundcolor" +
                        "\")\r\n                        body += (\'<td><span style=\"white-space: nowrap;\">\' + " +
                        "data.AddedRows[j][k] + \'</span></td>\');\r\n                }\r\n              " +
                        "  body += \"<td></td></tr>\";\r\n            }\r\n            $(\"tbody tr\", table)" +
                        ".remove();\r\n            $(\"tbody\", table).append(body);\r\n\r\n            changeCul" +
                        "umnNames(\'reptable");
                // Calls changeCulumnNames for both the body table and the fixed header table.
                @__w.Write(this.TabControlID);
                @__w.Write("\');\r\n            changeCulumnNames(\'fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write("\');\r\n\r\n            //todo: -> after draw set colmn width\r\n            //calc " +
                        "colmn width\r\n            $(\"#fixedhead");
                // Keeps header and body widths in step. For each header except the filler, the
                // larger of the first body cell's width and the header's own width is set as the
                // header width. It is also set as the body cell's min-width for every column
                // except the first; for example, a body cell of 80 under a header of 60 makes both
                // 80px. The last body cell is then stretched to 100%.
                @__w.Write(this.TabControlID);
                @__w.Write(" thead tr:first th:not(:last-child)\").each(function(key, obj) {\r\n                " +
                        "var w = $(\"tbody tr:first td:nth-child(\" + (key + 1) + \")\", table).width();\r\n       " +
                        "         var minw = $(\"#fixedhead");
                @__w.Write(this.TabControlID);
                @__w.Write(" thead tr:first th:nth-child(\" + (key + 1) + \")\").css(\"min-width\");\r\n           " +
                        "     var ww = $(this).width();\r\n                if (minw > w) w = minw;\r\n         " +
                        "       if (ww > w) w = ww;\r\n                //set min width if not last\r\n" +
                        "\r\n                if (key != 0) $(\"tbody tr:first td:nth-child(\" + (key + 1) + \")" +
                        "\", table).css(\"min-width\", w + \"px\");\r\n\r\n                $(this).css(\"min-width\"" +
                        ", w + \"px\");\r\n                $(this).css(\"width\", w + \"px\");\r\n            });\r" +
                        "\n            $(\"tbody tr:first td:last-child\", table).prop(\"width\", \"100%\");\r\n    " +
                        "    });\r\n        \r\n\r\n    }\r\n     \r\n</script>\r\n    ");
            }
            // The style block is written whether or not State is set. It defines the sort arrow
            // backgrounds and the per-instance table rules that use TabControlID.
            @__w.Write(" \r\n  <style type=\"text/css\">\r\n      \r\n  .sorting_asc {\r\n       background: url(\"" +
                    "images/sort_desc.png\") no-repeat scroll right center transparent;       \r\n  " +
                    "  }\r\n    .sorting_desc {\r\n        \r\n         background: url(\"images/sort_asc.png\"" +
                    ") no-repeat scroll right center transparent;\r\n    }\r\n    #fixedhead");
            @__w.Write(this.TabControlID);
            @__w.Write(",#reptablehead {\r\n        table-layout: fixed;\r\n        cursor: pointer;\r\n        ");
            // The current user's DarkMode setting picks the header background: a gradient built
            // from CSS variables, or a gradient image.
            if (LS.User.Current().DarkMode) {
                @__w.Write("\r\n            background: linear-gradient(to bottom, var(--global-dark-10) 0%,var(--" +
                        "global-dark-20) 100%);\r\n        ");
            }
            else {
                @__w.Write("\r\n            background: url(images/table_header_gradient_1.png);\r\n        ");
            }
            @__w.Write("\r\n    }\r\n    #reptablehead th {" +
                    "\r\n        padding-right: 10px;\r\n            \r\n    }\r\n  \r\n    .reporttable {\r\n  " +
                    "      white-space: nowrap;\r\n    }\r\n\r\n    .borderbot {\r\n     border-bottom: 1px " +
                    "solid #B6B6B6; \r\n    } \r\n\r\n      \r\n    .reporttable th  \r\n    {   \r\n    " +
                    "    color: var(--text-primary);\r\n        font-size: 11px;\r\n        height: 18p" +
                    "x;\r\n        padding-right: 2px;\r\n        text-align: left;      \r\n    }\r\n    .r" +
                    "eporttable th, .reporttable td\r\n    {\r\n        padding-right: 5px;\r\n        paddin" +
                    "g-left: 5px;\r\n        padding-top: 2px;\r\n        padding-bottom: 2px;\r\n   \r\n    }" +
                    "\r\n\r\n \r\n    #reptable");
            @__w.Write(this.TabControlID);
            @__w.Write(" {\r\n        float: left;\r\n        border-left: none;         \r\n    }\r\n    \r\n  " +
                    "  #reptable");
            @__w.Write(this.TabControlID);
            @__w.Write(" td{\r\n        border-bottom: 1px dotted #E1E1E1;\r\n        border-color: var(--bor" +
                    "der-separator);\r\n    }\r\n    .eventheaderchild.even {\r\n        background: var(--" +
                    "surface-hover);\r\n    }\r\n\r\n    #reptitle {\r\n            \r\n        width: 100%;  " +
                    "         \r\n        font-size: 12px;\r\n        font-weight: bold;\r\n        height: " +
                    "16px;\r\n        padding: 6px 5px;           \r\n        text-align: left;\r\n        mar" +
                    "gin: 0px;   \r\n        float: left;\r\n    }\r\n    #reptablewrapper");
            @__w.Write(this.TabControlID);
            @__w.Write(" {\r\n        float: left;           \r\n        width: 100%;\r\n    }\r\n    #loading {" +
                    "\r\n        width: 400px;\r\n        height: 100px;\r\n        background-color: #FF" +
                    "FFFF;\r\n        border: 1px solid #000000;\r\n        position: fixed;\r\n        top: 50" +
                    "%;\r\n        left: 40%;\r\n        text-align: center;           \r\n    } \r\n    #load" +
                    "ing span\r\n    {\r\n        top: 50%;\r\n        left: 190px;  \r\n        position: a" +
                    "bsolute;\r\n    }\r\n    .rred a.replink {\r\n        color: var(--border-subtle);\r\n " +
                    "       cursor: text;\r\n    }\r\n    .rred a.replink:hover {\r\n        text-decoratio" +
                    "n: none;\r\n        cursor: text;              \r\n    }\r\n    .lgr a.replink {\r\n    " +
                    "    color: rgb(214, 214, 214);\r\n        cursor: text;\r\n    }\r\n    .lgr a.replink" +
                    ":hover {\r\n        text-decoration: none;\r\n        cursor: text;              \r\n " +
                    "   }\r\n    #reptablehead {\r\n        -webkit-touch-callout: none;\r\n        user-sel" +
                    "ect: none;    \r\n    }\r\n    #reptable th ,#reptablefixedhead th  \r\n    {   \r\n    " +
                    "color: #000000;\r\n    font-size: 11px;\r\n  \r\n    padding-right: 2px;\r\n    text-align" +
                    ": left;\r\n     cursor: pointer;    \r\n           height: 18px;\r\n    padding-righ" +
                    "t: 3px;\r\n    padding-left: 3px;\r\n    padding-top: 2px;\r\n    padding-bottom: 2px; " +
                    "\r\n    }\r\n\r\n    #reptable");
            @__w.Write(this.TabControlID);
            @__w.Write(" tbody tr:nth-child(odd)\r\n    {\r\n        background-color: var(--surface-muted);" +
                    "\r\n    }\r\n        \r\n    .uneven \r\n    {\r\n        background-color: var(--surfac" +
                    "e-muted);   \r\n    }\r\n  </style>\r\n\r\n");
            // Renders the page's only child, the WidgetForm, whose own delegate writes the edit
            // panel and the empty report table.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n");
        }

        /// <summary>
        /// The order matters: the control tree and render delegates must exist before the page
        /// runs, and the shared dependencies are added afterwards. ValidateInput switches on
        /// request validation, which is checked when the request collections are later read.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.widgets_onereport_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Fixed constant for this page type that the page framework reads; it is not computed
            // at run time.
            return -494986991;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Passes the request straight to the base page, which runs the page lifecycle and so
            // triggers the initialization and render steps above.
            base.ProcessRequest(context);
        }
    }
}
