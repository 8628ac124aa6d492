/*
 * Renders an asset group editor as three HTML tables: assets in the current group (the result
 * table), assets not in it (excluded) and assets only in the default group (freeAssets). An inline
 * jQuery script sorts, filters and selects rows and switches between the two right-hand tables.
 * The constructor computes the page's file dependencies once, guarded by a static flag.
 * FrameworkInitialize builds a small control tree whose only child is an h3 title, then installs
 * __Render__control1 as the render delegate. That delegate writes all markup directly and renders
 * the title in place. The free and GID query values are JavaScript-encoded into the script to seed
 * two hidden inputs.
 */
namespace ASP {
    using System;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    using System.Data;

    /// <summary>
    /// The page class inherits from the code-behind class, which is where result, excluded,
    /// freeAssets and grouptitle come from, since none of them is declared here. Implementing
    /// IHttpHandler lets ASP.NET dispatch requests straight to ProcessRequest.
    /// </summary>
    public class configuration_assetgroups_getgroupcurrent_aspx : global::configuration_Assetgroups_GetGroupCurrent, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance in the application domain. It is false until
        /// the first constructor call has filled __fileDependencies.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the object returned by GetWrappedFileDependencies. Each instance passes it back to
        /// AddWrappedFileDependencies in FrameworkInitialize, so it must be set before the first
        /// FrameworkInitialize runs, which the constructor ensures.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_assetgroups_getgroupcurrent_aspx() {
            string[] dependencies;
            // Set on every instance, not just the first, because AppRelativeVirtualPath is
            // per-instance state that the page framework uses to resolve relative paths such as
            // the ../../ links written during rendering.
            this.AppRelativeVirtualPath = "~/configuration/Assetgroups/GetGroupCurrent.aspx";
            if ((ASP.configuration_assetgroups_getgroupcurrent_aspx.@__initialized == false)) {
                // There are two dependencies, the markup file and its code-behind source, so a
                // change to either one invalidates this page.
                dependencies = new string[2];
                dependencies[0] = "~/configuration/Assetgroups/GetGroupCurrent.aspx";
                dependencies[1] = "~/configuration/Assetgroups/GetGroupCurrent.aspx.cs";
                // The wrapped form is stored rather than the raw string array, so later instances
                // skip the wrapping work entirely.
                ASP.configuration_assetgroups_getgroupcurrent_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is raised only after the field is assigned, so a reader that sees true
                // also finds __fileDependencies populated.
                ASP.configuration_assetgroups_getgroupcurrent_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlgrouptitle() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h3");
            this.@grouptitle = @__ctrl;
            @__ctrl.ID = "grouptitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.configuration_assetgroups_getgroupcurrent_aspx @__ctrl) {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            // Responses are sent as UTF-8, which matters because cell values from the data tables
            // are written straight into the output.
            @__ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are off, so the page emits no view state field and
            // posts back no validated control events. That matches a page that only writes static
            // markup plus client-side script.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is initialized before any child control is created, so culture-sensitive
            // setup in the tree already sees the request's culture.
            this.InitializeCulture();
            @__ctrl1 = this.@__BuildControlgrouptitle();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            // With a render delegate installed, the page no longer renders its children
            // automatically. The delegate is responsible for rendering the title control itself,
            // which it does inside the inGroup div.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the page in a fixed order: the script, the in-group table inside inGroup, the
        /// move buttons and hidden inputs, the not-in-group table, then the default-group-only
        /// table. Each table gets a header row of column names, a second header row of a select-all
        /// checkbox and filter inputs, and one body row per DataRow. The three table blocks repeat
        /// the same logic against different DataTables, with different element IDs and CSS classes.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n");
            // The emitted script makes the three tables sortable on document ready, then starts an
            // assignment to the hidden showFree input whose argument is written next.
            @__w.Write("<script type=\"text/javascript\">\r\n\r\n        $(document).ready(function () {\r\n\r\n            sorttable.makeSortable($(\"#grouptable\")[0]); //sortable bug fix\r\n            sorttable.makeSortable($(\"#assetstable\")[0]); //sortable bug fix\r\n            sorttable.makeSortable($(\"#freeassetstable\")[0]); //sortable bug fix\r\n\r\n            $(\'#showFree\').val(");
            // With addDoubleQuotes set to true, the value arrives as a quoted JavaScript string
            // literal, so quotes or backslashes in the free parameter cannot end the literal
            // early. Any value other than the exact text true makes the script below pick the
            // not-in-group view.
            @__w.Write(HttpUtility.JavaScriptStringEncode(base.Request["free"], true));
            // Each filter handler first clears checkboxes. In the first table every remove
            // checkbox is cleared; in the other two, only boxes in rows still displayed are
            // cleared (input to td to tr is parent().parent()). The handler takes the filter
            // input's position in its header row plus one, because nth-child is one-based. It
            // hides all body rows and re-shows those whose cell in that position contains the
            // typed text. Example: the input in the fourth header cell has index 3 and filters
            // nth-child(4). Select-all boxes toggle only rows whose tr is not display:none, so
            // filtered-out rows keep their state.
            @__w.Write(");\r\n\r\n            $(\".filtercol\").on(\"keyup\", function (parameters) {\r\n                \r\n                $(\'.removeCheckbox\').each(function() {\r\n                    $(this).prop(\'checked\', false);\r\n                });\r\n                $(\'#selectAllInGroup\').prop(\'checked\', false);\r\n\r\n                var value = this.value;\r\n                var index = $(this).parent().index() + 1;\r\n\r\n                if (value == \"\") {\r\n                    $(\"#grouptable tbody tr\").show();\r\n                    return;\r\n                }\r\n\r\n                $(\"#grouptable tbody tr\").hide();\r\n                $(\"#grouptable tbody tr td:nth-child(\" + index + \"):Contains(\'\" + value + \"\')\").parent().show();\r\n            });\r\n\r\n            $(\".filtercol2\").on(\"keyup\", function (parameters) {\r\n\r\n                $(\'.addCheckbox\').each(function() {\r\n                    if($(this).parent().parent().css(\'display\') != \'none\') $(this).prop(\'checked\', false);\r\n                });\r\n                $(\'#selectAllAssets\').prop(\'checked\', false);\r\n\r\n                var value = this.value;\r\n                var index = $(this).parent().index() + 1;\r\n\r\n                if (value == \"\") {\r\n                    $(\"#assetstable tbody tr\").show();\r\n                    return;\r\n                }\r\n\r\n                $(\"#assetstable tbody tr\").hide();\r\n                $(\"#assetstable tbody tr td:nth-child(\" + index + \"):Contains(\'\" + value + \"\')\").parent().show();\r\n            });\r\n            \r\n            $(\".filtercol3\").on(\"keyup\", function (parameters) {\r\n\r\n                $(\'.addFreeCheckbox\').each(function() {\r\n                    if($(this).parent().parent().css(\'display\') != \'none\') $(this).prop(\'checked\', false);\r\n                });\r\n                $(\'#selectAllFree\').prop(\'checked\', false);\r\n\r\n                var value = this.value;\r\n                var index = $(this).parent().index() + 1;\r\n\r\n                if (value == \"\") {\r\n                    $(\"#freeassetstable tbody tr\").show();\r\n                    return;\r\n                }\r\n\r\n                $(\"#freeassetstable tbody tr\").hide();\r\n                $(\"#freeassetstable tbody tr td:nth-child(\" + index + \"):Contains(\'\" + value + \"\')\").parent().show();\r\n            });\r\n\r\n            $(\'#selectAllInGroup\').click(function() {\r\n                if($(this).prop(\'checked\') == true) {\r\n                    $(\'.removeCheckbox\').each(function() {\r\n                        if($(this).parent().parent().css(\'display\') != \'none\') $(this).prop(\'checked\', true);\r\n                    });\r\n                }\r\n                else {\r\n                    $(\'.removeCheckbox\').each(function() {\r\n                        if($(this).parent().parent().css(\'display\') != \'none\') $(this).prop(\'checked\', false);\r\n                    });\r\n                }\r\n            });\r\n            \r\n            $(\'#selectAllAssets\').click(function() {\r\n                if($(this).prop(\'checked\') == true) {\r\n                    $(\'.addCheckbox\').each(function() {\r\n                        if($(this).parent().parent().css(\'display\') != \'none\') $(this).prop(\'checked\', true);\r\n                    });\r\n                }\r\n                else {\r\n                    $(\'.addCheckbox\').each(function() {\r\n                        if($(this).parent().parent().css(\'display\') != \'none\') $(this).prop(\'checked\', false);\r\n                    });\r\n                }\r\n            });\r\n            \r\n            $(\'#selectAllFree\').click(function() {\r\n                if($(this).prop(\'checked\') == true) {\r\n                    $(\'.addFreeCheckbox\').each(function() {\r\n                        if($(this).parent().parent().css(\'display\') != \'none\') $(this).prop(\'checked\', true);\r\n                    });\r\n                }\r\n                else {\r\n                    $(\'.addFreeCheckbox\').each(function() {\r\n                        if($(this).parent().parent().css(\'display\') != \'none\') $(this).prop(\'checked\', false);\r\n                    });\r\n                }\r\n            });\r\n\r\n            $(\'#ButtonFreeAssets\').on(\'click\', function(e) {\r\n                e.preventDefault();\r\n                $(\'#notInGroup\').css(\'display\', \'none\');\r\n                $(\'#addToGroup\').parent().css(\'display\', \'none\');\r\n                $(\'#assetsWitchNoGroup\').css(\'display\', \'\');\r\n                $(\'#addFreeToGroup\').css(\'display\', \'\');\r\n                $(\'#showFree\').val(\"true\");\r\n            });\r\n            \r\n            $(\'#ButtonNotInGroup\').on(\'click\', function(e) {\r\n                e.preventDefault();\r\n                $(\'#assetsWitchNoGroup\').css(\'display\', \'none\');\r\n                $(\'#addFreeToGroup\').css(\'display\', \'none\');\r\n                $(\'#notInGroup\').css(\'display\', \'\');\r\n                $(\'#addToGroup\').parent().css(\'display\', \'\');\r\n                $(\'#showFree\').val(\"false\");\r\n                \r\n            });\r\n\r\n            $(\'#GID\').val(");
            // Seeds the hidden GID input with the request's GID value, encoded the same way as
            // free so it becomes one quoted string literal.
            @__w.Write(HttpUtility.JavaScriptStringEncode(base.Request["GID"], true));
            // Sets the initial view from showFree. When it equals true, the free-assets table and
            // its add button are shown. Otherwise the not-in-group table and addToGroup are shown
            // and showFree is reset to false, so any other seeded value is normalized. The custom
            // :Contains selector uppercases both the element text and m[3], the text inside the
            // parentheses, which makes filtering case-insensitive.
            @__w.Write(");\r\n\r\n            if($(\'#showFree\').val() == \"true\") {\r\n                $(\'#notInGroup\').css(\'display\', \'none\');\r\n                $(\'#addToGroup\').parent().css(\'display\', \'none\');\r\n                $(\'#assetsWitchNoGroup\').css(\'display\', \'\');\r\n                $(\'#addFreeToGroup\').css(\'display\', \'\');\r\n            }\r\n            else {\r\n                $(\'#assetsWitchNoGroup\').css(\'display\', \'none\');\r\n                $(\'#addFreeToGroup\').css(\'display\', \'none\');\r\n                $(\'#notInGroup\').css(\'display\', \'\');\r\n                $(\'#addToGroup\').parent().css(\'display\', \'\');\r\n                $(\'#showFree\').val(\"false\");\r\n            }\r\n        });\r\n\r\n        jQuery.expr[\':\'].Contains = function (a, i, m) {\r\n            return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n        };\r\n        \r\n    </script>\r\n\r\n<div id=\"inGroup\">\r\n\r\n    ");
            // Controls[0] is the h3 title added in __BuildControlTree, rendered at the top of the
            // inGroup div above its table.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n\r\n    <div id=\"grouptablewrapper\" >\r\n        <div class=\"scrollingarea\">\r\n            <table id=\"grouptable\" cellpadding=\"0\" cellspacing=\"0\" class=\"scrollable\">\r\n        \r\n                <thead id=\"grouptablehead\">\r\n                    <tr>\r\n                        ");
            // The 10-pixel placeholder header cell appears only when the table has no icon column.
            // When an icon column exists, the loop below writes an empty th for it instead.
            if (!result.Columns.Contains("icon")) {
                @__w.Write("<th width=\"10\" style=\"padding:2px;\"></th>");
            }
            @__w.Write("\r\n                        <th></th>\r\n                        ");
            // Builds the first header row from the table's columns in their DataTable order. The
            // icon column gets an empty th, the assetid column is left out (compared in lower
            // case) and every other column shows its name.
            foreach (DataColumn theCol in result.Columns) {
                if ((theCol.ColumnName.ToLower() == "icon")) {
                    @__w.Write("\r\n                            <th></th>\r\n                            ");
                }
                else {
                    if ((theCol.ColumnName.ToLower() != "assetid")) {
                        @__w.Write("<th>");
                        // Strips the case-sensitive substrings Name and name from the column name
                        // before showing it. Example: AssetName becomes Asset, Username becomes
                        // User, and Domain is unchanged.
                        @__w.Write(Regex.Replace(Regex.Replace(theCol.ColumnName.ToString(), "Name", ""), "name", ""));
                        @__w.Write("</th>\r\n                                ");
                    }
                }
            }
            @__w.Write("\r\n                        <th></th>\r\n                        <th width=\"100%\"></th>\r\n                    </tr>\r\n                    <tr>\r\n                        ");
            // The second header row gets the same placeholder rule as the first, so both rows
            // start with the same number of cells.
            if (!result.Columns.Contains("icon")) {
                @__w.Write("<th width=\"10\" style=\"padding:2px;margin-top:2px\"></th>");
            }
            @__w.Write("\r\n                        <th><input id=\"selectAllInGroup\" class=\"headerCheckbox\" type=\"checkbox\" /></th>\r\n                        <th></th>\r\n                        ");
            {
                int counter;
                // Starts at 2, so Columns.Count minus 2 filter inputs are written. Example: a
                // table with 6 columns gets 4 filter inputs, and a table with 2 or fewer columns
                // gets none.
                counter = 2;
                while ((counter < result.Columns.Count)) {
                    @__w.Write("\r\n                            <th><input class=\"reportsearchfield filtercol\" type=\"text\"/></th>\r\n                        ");
                    counter = (counter + 1);
                }
            }
            @__w.Write("\r\n                        <th></th>\r\n                        <th width=\"100%\"></th>\r\n                    </tr>\r\n                </thead>\r\n   \r\n                <tbody id=\"grouptablebody\">\r\n                \r\n                    ");
            {
                int counter;
                // An empty result table writes no body rows, leaving an empty tbody under the
                // headers.
                if ((result.Rows.Count > 0)) {
                    counter = 0;
                    foreach (DataRow Row in result.Rows) {
                        @__w.Write("\r\n\r\n                            <tr ");
                        // The post-increment tests the value before adding one. Rows 0, 2, 4 and
                        // so on, which are the first, third and fifth rows, get the even class.
                        if (((counter++ % 2) 
                                    == 0)) {
                            @__w.Write("class=\"even\" ");
                        }
                        @__w.Write(" >\r\n                    \r\n                                <td><input id=\"Checkbox");
                        // Each checkbox ID is the prefix Checkbox followed by the row's AssetID,
                        // which keeps this table's boxes apart from the rCheckbox and rCheckbox2
                        // prefixes used in the other two tables. This read needs an AssetID
                        // column, and it happens outside any try block.
                        @__w.Write(Row["AssetID"]);
                        @__w.Write("\" class=\"removeCheckbox\" type=\"checkbox\" /></td>\r\n\r\n                                ");
                        // Walks the same column order as the header loop and skips assetid in the
                        // same way, so body cells follow the header's column sequence.
                        foreach (DataColumn theCol in result.Columns) {
                            if ((theCol.ColumnName.ToLower() != "assetid")) {
                                string @__t1;
                                // Starts empty so a cell still gets a defined value when no switch
                                // case assigns one.
                                @__t1 = "";
                                // some special fields
                                try {
                                    // Picks the formatting by lower-cased column name, so column
                                    // names that differ only in letter case are treated alike.
                                    // Several cases read other columns of the same row, such as
                                    // AssetID, username, userdomain, Manufacturer, reportquery or
                                    // total. If one of those columns is absent, the lookup throws
                                    // and the catch below falls back to the plain cell text.
                                    switch (theCol.ColumnName.ToLower()) {
                                        case "icon":
                                            // Makes the cell an image whose file name is the cell
                                            // value, taken from the images folder two levels above
                                            // this page.
                                            @__t1 = "<img style=\"margin-top:2px;width:10px;height:10px;valign:top\" src=\"../../images/" + Row[theCol.ColumnName] + "\" />";
                                            break;
                                        case "assetname":
                                            // Links to asset.aspx with the URL-encoded AssetID in
                                            // both the query string and the rel attribute. The
                                            // visible text is the result of General.GetAssetID
                                            // applied to the cell's own value.
                                            @__t1 = "<a href=\"../../asset.aspx?AssetID=" + HttpUtility.UrlEncode(Row["AssetID"].ToString()) + "\" class=\"popup\" rel=\"" + HttpUtility.UrlEncode(Row["AssetID"].ToString()) + "\">" + General.GetAssetID(Row[theCol.ColumnName].ToString()) + "</a>";
                                            break;
                                        case "assetunique":
                                            @__t1 = "<a href=\"../../asset.aspx?AssetID=" + HttpUtility.UrlEncode(Row["AssetID"].ToString()) + "\" class=\"popup\" rel=\"" + HttpUtility.UrlEncode(Row["AssetID"].ToString()) + "\">" + General.GetAssetID(Row[theCol.ColumnName].ToString()) + "</a>";
                                            break;
                                        case "not scanned":
                                            // The cell shows a fixed red Not scanned label
                                            // whatever the column's value is.
                                            @__t1 = "<span class=\"lred\">Not scanned</span>";
                                            break;
                                        case "domain":
                                            // The domain value is URL-encoded twice into the
                                            // report link, once for the title and once for the
                                            // @domain parameter, and is also used as the link
                                            // text.
                                            @__t1 = "<a href=\"" + General.PathPrefix() + "Report/report.aspx?det=Web50getdomain&amp;title=Computers%20in%20domain%20" + HttpUtility.UrlEncode(Row[theCol.ColumnName].ToString()) + "&amp;@domain=" + HttpUtility.UrlEncode(Row[theCol.ColumnName].ToString()) + "\"> " + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "username":
                                            // The username, userdomain and displayname cases all
                                            // build the same user.aspx link. Each needs both a
                                            // username and a userdomain column in the row; without
                                            // either one, the lookup throws and the cell shows its
                                            // plain value.
                                            @__t1 = "<a href=\"../../user.aspx?username=" + HttpUtility.UrlEncode(Row["username"].ToString()) + "&amp;userdomain=" + HttpUtility.UrlEncode(Row["userdomain"].ToString()) + "\"> " + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "userdomain":
                                            @__t1 = "<a href=\"../../user.aspx?username=" + HttpUtility.UrlEncode(Row["username"].ToString()) + "&amp;userdomain=" + HttpUtility.UrlEncode(Row["userdomain"].ToString()) + "\"> " + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "displayname":
                                            @__t1 = "<a href=\"../../user.aspx?username=" + HttpUtility.UrlEncode(Row["username"].ToString()) + "&amp;userdomain=" + HttpUtility.UrlEncode(Row["userdomain"].ToString()) + "\"> " + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "publisher":
                                            // Links to a report of software by this publisher,
                                            // putting the URL-encoded publisher value in both the
                                            // @publisher and title parameters.
                                            @__t1 = "<a href=\"" + General.PathPrefix() + "Report/report.aspx?det=Web50FindSoftwareByPublisher&amp;@publisher=" + HttpUtility.UrlEncode(Row["publisher"].ToString()) + "&amp;title=Software by publisher " + HttpUtility.UrlEncode(Row["publisher"].ToString()) + "\"> " + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "message":
                                            // The inner call handles the double CRLF pattern
                                            // before the outer call handles single \n characters.
                                            // Example: a value with two paragraphs separated by a
                                            // blank line gets one <br> between them rather than
                                            // two.
                                            @__t1 = Strings.Replace(Strings.Replace(Row[theCol.ColumnName].ToString(), "\r\n\r\n", "<br>"), "\n", "<br>");
                                            break;
                                        case "source":
                                            // Removes the Microsoft-Windows- prefix from event
                                            // source names and HTML-encodes the remainder.
                                            @__t1 = HttpUtility.HtmlEncode(Strings.Replace(Row[theCol.ColumnName].ToString(), "Microsoft-Windows-", ""));
                                            break;
                                        case "ou":
                                            // Adds a space after each comma of an OU path so the
                                            // browser can wrap long paths, then HTML-encodes the
                                            // result.
                                            @__t1 = HttpUtility.HtmlEncode(Strings.Replace(Row[theCol.ColumnName].ToString(), ",", ", "));
                                            break;
                                        case "vendor":
                                            // The link parameter and title come from the
                                            // Manufacturer column, while the visible text comes
                                            // from the vendor column itself, so a vendor column
                                            // only formats when Manufacturer is present too.
                                            @__t1 = "<a href=\"" + General.PathPrefix() + "Report/report.aspx?det=Web50findbyvendor&amp;@vendor=" + HttpUtility.UrlEncode(Row["Manufacturer"].ToString()) + "&amp;title=Computer vendor " + HttpUtility.UrlEncode(Row["Manufacturer"].ToString()) + "\">" + Row[theCol.ColumnName].ToString() + "</a>";
                                            break;
                                        case "iplocation":
                                            // Links to the IP-location report, with the
                                            // URL-encoded location in both the @iplocation and
                                            // title parameters.
                                            @__t1 = "<a href=\"" + General.PathPrefix() + "Report/report.aspx?det=web50get1iplocation&amp;@iplocation=" + HttpUtility.UrlEncode(Row["iplocation"].ToString()) + "&amp;title=IP Location " + HttpUtility.UrlEncode(Row["iplocation"].ToString()) + "\"> " + Row[theCol.ColumnName].ToString() + "</a>";
                                            break;
                                        case "model":
                                            // Needs both Manufacturer and model. Both values are
                                            // URL-encoded into the @vendor and @model parameters
                                            // and into the title.
                                            @__t1 = "<a href=\"" + General.PathPrefix() + "Report/report.aspx?det=Web50findbyvendorandmodel&amp;@vendor=" + HttpUtility.UrlEncode(Row["Manufacturer"].ToString()) + "&amp;@model=" + HttpUtility.UrlEncode(Row["model"].ToString()) + "&amp;title=Computer model " + HttpUtility.UrlEncode(Row["Manufacturer"].ToString()) + " " + HttpUtility.UrlEncode(Row["model"].ToString()) + "\">" + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "reporttitle":
                                            // The cell becomes a report link only when reportquery
                                            // has text. The link's id attribute is name followed
                                            // by the query value. An empty reportquery leaves the
                                            // title as plain text.
                                            if ((Row["reportquery"].ToString() != "")) {
                                                @__t1 = "<a class=\"replink\" href=\"" + General.PathPrefix() + "Report/report.aspx?det=" + HttpUtility.UrlEncode(Row["reportquery"].ToString()) + "&amp;title=" + HttpUtility.UrlEncode(Row["Reporttitle"].ToString()) + "\" id=\"name" + Row["reportquery"] + "\" >" + HttpUtility.HtmlEncode(Row["Reporttitle"]) + "</a>";
                                            }
                                            else {
                                                @__t1 = Row[theCol.ColumnName].ToString();
                                            }
                                            break;
                                        case "total":
                                            // Shows error only when the request's det parameter is
                                            // exactly all and the row's total is -1. Every other
                                            // combination shows the total as text, including -1
                                            // when det is anything else.
                                            if (((base.Request["det"] == "all") 
                                                        && (Row["total"].ToString() == "-1"))) {
                                                @__t1 = "error";
                                            }
                                            else {
                                                @__t1 = Row["total"].ToString();
                                            }
                                            break;
                                        default:
                                            // Uses the cell's text as-is. A DBNull value turns
                                            // into an empty string.
                                            @__t1 = Row[theCol.ColumnName].ToString();
                                            break;
                                    }
                                }
                                catch (Exception e) {
                                    // Catches any failure in the switch, typically a missing
                                    // companion column, and falls back to the raw cell text. This
                                    // fallback reads only the column being rendered, which always
                                    // exists in the table.
                                    @__t1 = Row[theCol.ColumnName].ToString();
                                }
                                // dates
                                if ((theCol.DataType
                                            == System.Type.GetType("System.DateTime"))) {
                                    // A DateTime column overrides whatever the switch produced,
                                    // formatted with the current user's DateTimeFormat. A DBNull
                                    // cell fails the cast, and the empty catch keeps the value
                                    // already in __t1.
                                    try {
                                        @__t1 = ((DateTime)(Row[theCol.ColumnName])).ToString(LS.User.Current().DateTimeFormat);
                                    }
                                    catch {
                                    }
                                }
                                // Every data cell is 10 pixels wide and top-aligned. The trailing
                                // 100%-wide cell written after the row absorbs the spare table
                                // width.
                                @__w.Write("\r\n                                    <td width=\"10\" valign=\"top\">");
                                @__w.Write(@__t1);
                                @__w.Write("</td>\r\n\r\n                              ");
                            }
                        }
                        // Each row ends with two extra cells that match the two trailing header
                        // cells written after the column loop.
                        @__w.Write("\r\n                          \r\n                              <td></td>\r\n                              <td width=\"100%\"></td>\r\n                          </tr>\r\n        \r\n                        ");
                    }
                }
            }
            // Between the tables sit the move controls: a >> button with class removeFromgroup,
            // plus two << buttons. The script shows addToGroup or addFreeToGroup depending on the
            // active view. Next come the hidden GID and showFree inputs that the script fills on
            // load, and then the not-in-group section with the button that switches to the
            // free-assets view.
            @__w.Write("\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n    </div>\r\n\r\n</div>\r\n\r\n\r\n<div id=\"moveAssets\">\r\n    \r\n    <p><a class=\"btn removeFromgroup\" href=\"#\">&gt;&gt;</a></p>\r\n    <p><a id=\"addToGroup\" class=\"btn\" href=\"#\">&lt;&lt;</a></p>\r\n    <p><a id=\"addFreeToGroup\" class=\"btn\" href=\"#\">&lt;&lt;</a></p>\r\n    <input id=\"GID\" type=\"hidden\"/>\r\n    <input id=\"showFree\" type=\"hidden\"/>\r\n\r\n</div>\r\n\r\n<div id=\"notInGroup\">\r\n    \r\n    <h3 id=\"assetstitle\">Assets not in this group</h3>\r\n    <input id=\"ButtonFreeAssets\" type=\"button\" class=\"btn\" title=\"Show assets only in the default group\" value=\"Show unassigned\" />\r\n\r\n    <div id=\"assetstablewrapper\" >\r\n        <div class=\"scrollingarea\">\r\n                \r\n            <table id=\"assetstable\" cellpadding=\"0\" cellspacing=\"0\" >\r\n        \r\n                <thead id=\"assetstablehead\">\r\n                    <tr>\r\n                        ");
            // The second table repeats the first table's header, filter and body logic against
            // excluded, using the IDs assetstable and selectAllAssets and the classes filtercol2
            // and addCheckbox that its script handlers target.
            if (!excluded.Columns.Contains("icon")) {
                @__w.Write("<th width=\"10\" style=\"padding:2px;\"></th>");
            }
            @__w.Write("\r\n                            <th></th>\r\n                            ");
            foreach (DataColumn theCol in excluded.Columns) {
                if ((theCol.ColumnName.ToLower() == "icon")) {
                    @__w.Write("\r\n                                <th></th>\r\n                                ");
                }
                else {
                    if ((theCol.ColumnName.ToLower() != "assetid")) {
                        @__w.Write("<th>");
                        // Applies the same Name and name stripping as the first table, so column
                        // headings read the same in both tables.
                        @__w.Write(Regex.Replace(Regex.Replace(theCol.ColumnName.ToString(), "Name", ""), "name", ""));
                        @__w.Write("</th>");
                    }
                }
            }
            @__w.Write("\r\n                        <th></th>\r\n                        <th width=\"100%\"></th>\r\n                    </tr>\r\n                    <tr>\r\n                        ");
            if (!excluded.Columns.Contains("icon")) {
                @__w.Write("<th width=\"10\" style=\"padding:2px;margin-top:2px\"></th>");
            }
            @__w.Write("\r\n                        <th><input id=\"selectAllAssets\" class=\"headerCheckbox\" type=\"checkbox\" /></th>\r\n                        <th></th>\r\n                        ");
            {
                int counter;
                counter = 2;
                // Same count as in the first table: excluded.Columns.Count minus 2 filter inputs,
                // each with class filtercol2 so the second keyup handler filters this table.
                while ((counter < excluded.Columns.Count)) {
                    @__w.Write("\r\n                            <th><input class=\"reportsearchfield filtercol2\" type=\"text\" /></th>\r\n                        ");
                    counter = (counter + 1);
                }
            }
            @__w.Write("\r\n                        <th></th>\r\n                        <th width=\"100%\"></th>\r\n                    </tr>\r\n                </thead>\r\n   \r\n                <tbody>\r\n                    ");
            {
                int counter;
                // With no excluded rows, the table body stays empty and its select-all checkbox
                // has nothing to toggle.
                if ((excluded.Rows.Count > 0)) {
                    counter = 0;
                    foreach (DataRow Row in excluded.Rows) {
                        @__w.Write("\r\n\r\n                            <tr ");
                        // Row striping restarts at zero for this table, so its first row is marked
                        // even regardless of how many rows the first table had.
                        if (((counter++ % 2) 
                                    == 0)) {
                            @__w.Write("class=\"even\" ");
                        }
                        @__w.Write(" >\r\n                    \r\n                                <td><input id=\"rCheckbox");
                        // The rCheckbox prefix together with the addCheckbox class is what the
                        // selectAllAssets handler and the second filter handler act on.
                        @__w.Write(Row["AssetID"]);
                        @__w.Write("\" class=\"addCheckbox\" type=\"checkbox\" /></td>\r\n\r\n                                ");
                        foreach (DataColumn theCol in excluded.Columns) {
                            if ((theCol.ColumnName.ToLower() != "assetid")) {
                                string @__t2;
                                @__t2 = "";
                                // some special fields
                                try {
                                    // Same column formatting as the first table. A change to any
                                    // case has to be made in all three switches to keep the tables
                                    // consistent.
                                    switch (theCol.ColumnName.ToLower()) {
                                        case "icon":
                                            @__t2 = "<img style=\"margin-top:2px;width:10px;height:10px;valign:top\" src=\"../../images/" + Row[theCol.ColumnName] + "\" />";
                                            break;
                                        case "assetname":
                                            @__t2 = "<a href=\"../../asset.aspx?AssetID=" + HttpUtility.UrlEncode(Row["AssetID"].ToString()) + "\" class=\"popup\" rel=\"" + HttpUtility.UrlEncode(Row["AssetID"].ToString()) + "\">" + General.GetAssetID(Row[theCol.ColumnName].ToString()) + "</a>";
                                            break;
                                        case "assetunique":
                                            @__t2 = "<a href=\"../../asset.aspx?AssetID=" + HttpUtility.UrlEncode(Row["AssetID"].ToString()) + "\" class=\"popup\" rel=\"" + HttpUtility.UrlEncode(Row["AssetID"].ToString()) + "\">" + General.GetAssetID(Row[theCol.ColumnName].ToString()) + "</a>";
                                            break;
                                        case "not scanned":
                                            @__t2 = "<span class=\"lred\">Not scanned</span>";
                                            break;
                                        case "domain":
                                            @__t2 = "<a href=\"" + General.PathPrefix() + "Report/report.aspx?det=Web50getdomain&amp;title=Computers%20in%20domain%20" + HttpUtility.UrlEncode(Row[theCol.ColumnName].ToString()) + "&amp;@domain=" + HttpUtility.UrlEncode(Row[theCol.ColumnName].ToString()) + "\"> " + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "username":
                                            @__t2 = "<a href=\"../../user.aspx?username=" + HttpUtility.UrlEncode(Row["username"].ToString()) + "&amp;userdomain=" + HttpUtility.UrlEncode(Row["userdomain"].ToString()) + "\"> " + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "userdomain":
                                            @__t2 = "<a href=\"../../user.aspx?username=" + HttpUtility.UrlEncode(Row["username"].ToString()) + "&amp;userdomain=" + HttpUtility.UrlEncode(Row["userdomain"].ToString()) + "\"> " + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "displayname":
                                            @__t2 = "<a href=\"../../user.aspx?username=" + HttpUtility.UrlEncode(Row["username"].ToString()) + "&amp;userdomain=" + HttpUtility.UrlEncode(Row["userdomain"].ToString()) + "\"> " + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "publisher":
                                            @__t2 = "<a href=\"" + General.PathPrefix() + "Report/report.aspx?det=Web50FindSoftwareByPublisher&amp;@publisher=" + HttpUtility.UrlEncode(Row["publisher"].ToString()) + "&amp;title=Software by publisher " + HttpUtility.UrlEncode(Row["publisher"].ToString()) + "\"> " + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "message":
                                            @__t2 = Strings.Replace(Strings.Replace(Row[theCol.ColumnName].ToString(), "\r\n\r\n", "<br>"), "\n", "<br>");
                                            break;
                                        case "source":
                                            @__t2 = HttpUtility.HtmlEncode(Strings.Replace(Row[theCol.ColumnName].ToString(), "Microsoft-Windows-", ""));
                                            break;
                                        case "ou":
                                            @__t2 = HttpUtility.HtmlEncode(Strings.Replace(Row[theCol.ColumnName].ToString(), ",", ", "));
                                            break;
                                        case "vendor":
                                            @__t2 = "<a href=\"" + General.PathPrefix() + "Report/report.aspx?det=Web50findbyvendor&amp;@vendor=" + HttpUtility.UrlEncode(Row["Manufacturer"].ToString()) + "&amp;title=Computer vendor " + HttpUtility.UrlEncode(Row["Manufacturer"].ToString()) + "\">" + Row[theCol.ColumnName].ToString() + "</a>";
                                            break;
                                        case "iplocation":
                                            @__t2 = "<a href=\"" + General.PathPrefix() + "Report/report.aspx?det=web50get1iplocation&amp;@iplocation=" + HttpUtility.UrlEncode(Row["iplocation"].ToString()) + "&amp;title=IP Location " + HttpUtility.UrlEncode(Row["iplocation"].ToString()) + "\"> " + Row[theCol.ColumnName].ToString() + "</a>";
                                            break;
                                        case "model":
                                            @__t2 = "<a href=\"" + General.PathPrefix() + "Report/report.aspx?det=Web50findbyvendorandmodel&amp;@vendor=" + HttpUtility.UrlEncode(Row["Manufacturer"].ToString()) + "&amp;@model=" + HttpUtility.UrlEncode(Row["model"].ToString()) + "&amp;title=Computer model " + HttpUtility.UrlEncode(Row["Manufacturer"].ToString()) + " " + HttpUtility.UrlEncode(Row["model"].ToString()) + "\">" + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "reporttitle":
                                            if ((Row["reportquery"].ToString() != "")) {
                                                @__t2 = "<a class=\"replink\" href=\"" + General.PathPrefix() + "Report/report.aspx?det=" + HttpUtility.UrlEncode(Row["reportquery"].ToString()) + "&amp;title=" + HttpUtility.UrlEncode(Row["Reporttitle"].ToString()) + "\" id=\"name" + Row["reportquery"] + "\" >" + HttpUtility.HtmlEncode(Row["Reporttitle"]) + "</a>";
                                            }
                                            else {
                                                @__t2 = Row[theCol.ColumnName].ToString();
                                            }
                                            break;
                                        case "total":
                                            if (((base.Request["det"] == "all") 
                                                        && (Row["total"].ToString() == "-1"))) {
                                                @__t2 = "error";
                                            }
                                            else {
                                                @__t2 = Row["total"].ToString();
                                            }
                                            break;
                                        default:
                                            @__t2 = Row[theCol.ColumnName].ToString();
                                            break;
                                    }
                                }
                                catch (Exception e) {
                                    // As in the first table, any formatting failure falls back to
                                    // the plain value of the column being rendered.
                                    @__t2 = Row[theCol.ColumnName].ToString();
                                }
                                // dates
                                if ((theCol.DataType
                                            == System.Type.GetType("System.DateTime"))) {
                                    try {
                                        // Dates are formatted with the same per-user format as in
                                        // the first table, and null dates keep the earlier value.
                                        @__t2 = ((DateTime)(Row[theCol.ColumnName])).ToString(LS.User.Current().DateTimeFormat);
                                    }
                                    catch {
                                    }
                                }
                                @__w.Write("\r\n                                    <td width=\"10\" valign=\"top\">");
                                @__w.Write(@__t2);
                                @__w.Write("</td>\r\n\r\n                                ");
                            }
                        }
                        @__w.Write("\r\n                                <td></td>\r\n                                <td width=\"100%\"></td>\r\n                            </tr>\r\n        \r\n\r\n                        ");
                    }
                }
            }
            // The third section is the default-group-only view. Its button switches back to the
            // not-in-group table, and on load the script hides this section unless showFree is
            // true.
            @__w.Write("\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n    </div>\r\n    \r\n</div>\r\n\r\n<div id=\"assetsWitchNoGroup\">\r\n    \r\n    <h3 id=\"freeassetstitle\">Only in the default group</h3>\r\n    <input id=\"ButtonNotInGroup\" type=\"button\" class=\"btn\" title=\"Show assets not in this group\" value=\"Not in this group\" />\r\n    \r\n    <div id=\"freeassetstablewrapper\" >\r\n        <div class=\"scrollingarea\">\r\n                \r\n            <table id=\"freeassetstable\" cellpadding=\"0\" cellspacing=\"0\" >\r\n        \r\n                <thead id=\"freeassetstablehead\">\r\n                    <tr>\r\n                        ");
            // Builds the free-assets table from freeAssets with the same header rules, using the
            // IDs freeassetstable and selectAllFree and the classes filtercol3 and
            // addFreeCheckbox.
            if (!freeAssets.Columns.Contains("icon")) {
                @__w.Write("<th width=\"10\" style=\"padding:2px;\"></th>");
            }
            @__w.Write("\r\n                            <th></th>\r\n                            ");
            foreach (DataColumn theCol in freeAssets.Columns) {
                if ((theCol.ColumnName.ToLower() == "icon")) {
                    @__w.Write("\r\n                                <th></th>\r\n                                ");
                }
                else {
                    if ((theCol.ColumnName.ToLower() != "assetid")) {
                        @__w.Write("<th>");
                        @__w.Write(Regex.Replace(Regex.Replace(theCol.ColumnName.ToString(), "Name", ""), "name", ""));
                        @__w.Write("</th>");
                    }
                }
            }
            @__w.Write("\r\n                        <th></th>\r\n                        <th width=\"100%\"></th>\r\n                    </tr>\r\n                    <tr>\r\n                        ");
            if (!freeAssets.Columns.Contains("icon")) {
                @__w.Write("<th width=\"10\" style=\"padding:2px;margin-top:2px\"></th>");
            }
            @__w.Write("\r\n                        <th><input id=\"selectAllFree\" class=\"headerCheckbox\" type=\"checkbox\" /></th>\r\n                        <th></th>\r\n                        ");
            {
                int counter;
                counter = 2;
                // Writes freeAssets.Columns.Count minus 2 filter inputs with class filtercol3,
                // which the third keyup handler binds to.
                while ((counter < freeAssets.Columns.Count)) {
                    @__w.Write("\r\n                            <th><input class=\"reportsearchfield filtercol3\" type=\"text\"/></th>\r\n                        ");
                    counter = (counter + 1);
                }
            }
            @__w.Write("\r\n                        <th></th>\r\n                        <th width=\"100%\"></th>\r\n                    </tr>\r\n                </thead>\r\n   \r\n                <tbody id=\"freeassetstablebody\">\r\n                    ");
            {
                int counter;
                // An empty freeAssets table leaves freeassetstablebody without rows.
                if ((freeAssets.Rows.Count > 0)) {
                    counter = 0;
                    foreach (DataRow Row in freeAssets.Rows) {
                        @__w.Write("\r\n\r\n                            <tr ");
                        if (((counter++ % 2) 
                                    == 0)) {
                            @__w.Write("class=\"even\" ");
                        }
                        @__w.Write(" >\r\n                    \r\n                                <td><input id=\"rCheckbox2");
                        // The rCheckbox2 prefix with the addFreeCheckbox class ties these boxes to
                        // the selectAllFree handler and the third filter.
                        @__w.Write(Row["AssetID"]);
                        @__w.Write("\" class=\"addFreeCheckbox\" type=\"checkbox\" /></td>\r\n\r\n                                ");
                        foreach (DataColumn theCol in freeAssets.Columns) {
                            if ((theCol.ColumnName.ToLower() != "assetid")) {
                                string @__t3;
                                @__t3 = "";
                                // some special fields
                                try {
                                    // Identical mapping to the other two tables. Keep the three in
                                    // step when adding or changing a special column.
                                    switch (theCol.ColumnName.ToLower()) {
                                        case "icon":
                                            @__t3 = "<img style=\"margin-top:2px;width:10px;height:10px;valign:top\" src=\"../../images/" + Row[theCol.ColumnName] + "\" />";
                                            break;
                                        case "assetname":
                                            @__t3 = "<a href=\"../../asset.aspx?AssetID=" + HttpUtility.UrlEncode(Row["AssetID"].ToString()) + "\" class=\"popup\" rel=\"" + HttpUtility.UrlEncode(Row["AssetID"].ToString()) + "\">" + General.GetAssetID(Row[theCol.ColumnName].ToString()) + "</a>";
                                            break;
                                        case "assetunique":
                                            @__t3 = "<a href=\"../../asset.aspx?AssetID=" + HttpUtility.UrlEncode(Row["AssetID"].ToString()) + "\" class=\"popup\" rel=\"" + HttpUtility.UrlEncode(Row["AssetID"].ToString()) + "\">" + General.GetAssetID(Row[theCol.ColumnName].ToString()) + "</a>";
                                            break;
                                        case "not scanned":
                                            // Uses single quotes around the class attribute where
                                            // the other two tables use double quotes. Browsers
                                            // treat both forms the same.
                                            @__t3 = "<span class=\'lred\'>Not scanned</span>";
                                            break;
                                        case "domain":
                                            @__t3 = "<a href=\"" + General.PathPrefix() + "Report/report.aspx?det=Web50getdomain&amp;title=Computers%20in%20domain%20" + HttpUtility.UrlEncode(Row[theCol.ColumnName].ToString()) + "&amp;@domain=" + HttpUtility.UrlEncode(Row[theCol.ColumnName].ToString()) + "\"> " + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "username":
                                            @__t3 = "<a href=\"../../user.aspx?username=" + HttpUtility.UrlEncode(Row["username"].ToString()) + "&amp;userdomain=" + HttpUtility.UrlEncode(Row["userdomain"].ToString()) + "\"> " + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "userdomain":
                                            @__t3 = "<a href=\"../../user.aspx?username=" + HttpUtility.UrlEncode(Row["username"].ToString()) + "&amp;userdomain=" + HttpUtility.UrlEncode(Row["userdomain"].ToString()) + "\"> " + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "displayname":
                                            @__t3 = "<a href=\"../../user.aspx?username=" + HttpUtility.UrlEncode(Row["username"].ToString()) + "&amp;userdomain=" + HttpUtility.UrlEncode(Row["userdomain"].ToString()) + "\"> " + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "publisher":
                                            @__t3 = "<a href=\"" + General.PathPrefix() + "Report/report.aspx?det=Web50FindSoftwareByPublisher&amp;@publisher=" + HttpUtility.UrlEncode(Row["publisher"].ToString()) + "&amp;title=Software by publisher " + HttpUtility.UrlEncode(Row["publisher"].ToString()) + "\"> " + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "message":
                                            @__t3 = Strings.Replace(Strings.Replace(Row[theCol.ColumnName].ToString(), "\r\n\r\n", "<br>"), "\n", "<br>");
                                            break;
                                        case "source":
                                            @__t3 = HttpUtility.HtmlEncode(Strings.Replace(Row[theCol.ColumnName].ToString(), "Microsoft-Windows-", ""));
                                            break;
                                        case "ou":
                                            @__t3 = HttpUtility.HtmlEncode(Strings.Replace(Row[theCol.ColumnName].ToString(), ",", ", "));
                                            break;
                                        case "vendor":
                                            @__t3 = "<a href=\"" + General.PathPrefix() + "Report/report.aspx?det=Web50findbyvendor&amp;@vendor=" + HttpUtility.UrlEncode(Row["Manufacturer"].ToString()) + "&amp;title=Computer vendor " + HttpUtility.UrlEncode(Row["Manufacturer"].ToString()) + "\">" + Row[theCol.ColumnName].ToString() + "</a>";
                                            break;
                                        case "iplocation":
                                            @__t3 = "<a href=\"" + General.PathPrefix() + "Report/report.aspx?det=web50get1iplocation&amp;@iplocation=" + HttpUtility.UrlEncode(Row["iplocation"].ToString()) + "&amp;title=IP Location " + HttpUtility.UrlEncode(Row["iplocation"].ToString()) + "\"> " + Row[theCol.ColumnName].ToString() + "</a>";
                                            break;
                                        case "model":
                                            @__t3 = "<a href=\"" + General.PathPrefix() + "Report/report.aspx?det=Web50findbyvendorandmodel&amp;@vendor=" + HttpUtility.UrlEncode(Row["Manufacturer"].ToString()) + "&amp;@model=" + HttpUtility.UrlEncode(Row["model"].ToString()) + "&amp;title=Computer model " + HttpUtility.UrlEncode(Row["Manufacturer"].ToString()) + " " + HttpUtility.UrlEncode(Row["model"].ToString()) + "\">" + Row[theCol.ColumnName] + "</a>";
                                            break;
                                        case "reporttitle":
                                            if ((Row["reportquery"].ToString() != "")) {
                                                @__t3 = "<a class=\"replink\" href=\"" + General.PathPrefix() + "Report/report.aspx?det=" + HttpUtility.UrlEncode(Row["reportquery"].ToString()) + "&amp;title=" + HttpUtility.UrlEncode(Row["Reporttitle"].ToString()) + "\" id=\"name" + Row["reportquery"] + "\" >" + HttpUtility.HtmlEncode(Row["Reporttitle"]) + "</a>";
                                            }
                                            else {
                                                @__t3 = Row[theCol.ColumnName].ToString();
                                            }
                                            break;
                                        case "total":
                                            if (((base.Request["det"] == "all") 
                                                        && (Row["total"].ToString() == "-1"))) {
                                                @__t3 = "error";
                                            }
                                            else {
                                                @__t3 = Row["total"].ToString();
                                            }
                                            break;
                                        default:
                                            @__t3 = Row[theCol.ColumnName].ToString();
                                            break;
                                    }
                                }
                                catch (Exception e) {
                                    // Falls back to the raw column text when a case's companion
                                    // column is missing.
                                    @__t3 = Row[theCol.ColumnName].ToString();
                                }
                                // dates
                                if ((theCol.DataType
                                            == System.Type.GetType("System.DateTime"))) {
                                    try {
                                        // Overwrites the cell with the user-formatted date when
                                        // the value casts to DateTime, and keeps the earlier text
                                        // otherwise.
                                        @__t3 = ((DateTime)(Row[theCol.ColumnName])).ToString(LS.User.Current().DateTimeFormat);
                                    }
                                    catch {
                                    }
                                }
                                @__w.Write("\r\n                                    <td width=\"10\" valign=\"top\">");
                                @__w.Write(@__t3);
                                @__w.Write("</td>\r\n\r\n                                ");
                            }
                        }
                        @__w.Write("\r\n                                <td></td>\r\n                                <td width=\"100%\"></td>\r\n                            </tr>\r\n        \r\n\r\n                        ");
                    }
                }
            }
            // Closes the free-assets table and its wrappers, ending the markup the delegate
            // writes.
            @__w.Write("\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n    </div> \r\n</div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.configuration_assetgroups_getgroupcurrent_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -173960205;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
