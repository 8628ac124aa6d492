/*
 * Renders the privacy options configuration page inside the Config.master layout. The constructor
 * records the page's virtual path and, once per type, a wrapped list of the files it depends on.
 * FrameworkInitialize then calls BuildControlTree, which registers the HeadContent and MainContent
 * templates, and attaches that dependency list. Each template's build method only installs a
 * render delegate, so the markup is written at render time, after the base class's Page_Load has
 * filled AllowsAdvancedMetrics, ScanServers, ActiveScanServer and LastSentDate. The emitted script
 * posts the user's choices and requests to PrivacyConfigurationActions.aspx, selecting the
 * operation with an action query value.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// configuration_privacyoptions_default_aspx class.
    /// </summary>
    public class configuration_privacyoptions_default_aspx : global::configuration_PrivacyOptions_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance; once the first construction sets it, later
        /// constructions skip rebuilding the dependency list.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Built once in the constructor and then attached to every page instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        public configuration_privacyoptions_default_aspx() {
            this.AppRelativeVirtualPath = "~/configuration/PrivacyOptions/Default.aspx";
            if (!__initialized) {
                string[] dependencies = new string[] {
                    "~/configuration/PrivacyOptions/Default.aspx",
                    "~/configuration/Config.master",
                    "~/configuration/Config.master.cs",
                    "~/main.master",
                    "~/main.master.cs",
                    "~/configuration/PrivacyOptions/Default.aspx.cs"
                };
                // The flag is set only after the wrapped list is stored, so the list is in place
                // before any instance skips this block.
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }
        
        private void BuildHeadContent(System.Web.UI.Control container) {
            // The delegate runs when the content renders, not when the template is built, so the
            // fields filled during Page_Load are already set when the head script is written.
            container.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(RenderHeadContent));
        }
        
        private void RenderHeadContent(System.Web.UI.HtmlTextWriter writer, System.Web.UI.Control parameterContainer) {
            // Three handlers are bound on document so they keep working for elements present at
            // load. The checkbox handler posts its checked state, and a reply with Error set shows
            // Emsg through CustomAlert. myList is a page-wide variable that the click handler
            // fills and buildHtmlTable reads.
            writer.Write("\r\n    <title>Privacy Options | Configuration</title>\r\n    <style>\r\n        #lastSentMetrics table {\r\n            border-collapse: collapse;\r\n        }\r\n\r\n            #lastSentMetrics table tr:nth-child(odd) {\r\n                background: var(--surface-muted);\r\n            }\r\n\r\n            #lastSentMetrics table tr:nth-child(even) {\r\n                background: var(--surface-tertiary);\r\n            }\r\n\r\n        #lastSentMetrics td {\r\n            padding: 5px;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n\r\n        var myList = [];\r\n\r\n        $(document).ready(function() {\r\n            $(\"#navigationLeft a#privacyoptions\").addClass(\"active\");\r\n        });\r\n\r\n        $(document).on('change', '#enableAdvancedMetrics', function () {\r\n            $.post('");
            // The path prefix is written inside a JavaScript string literal, so each post URL is
            // built from that prefix plus the configuration path.
            writer.Write(LS.General.PathPrefix());
            // Option value 0 is the "None selected..." placeholder, so choosing it sends no
            // request.
            writer.Write("configuration/PrivacyOptions/PrivacyConfigurationActions.aspx?action=changeallowAMFlag', { allowsAdvancedMetrics: $('#enableAdvancedMetrics').prop('checked') }, function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n            }).fail(function (error) {\r\n                CustomAlert(error, 'Error', 'error');\r\n            });\r\n        });\r\n\r\n        \r\n\r\n        $(document).on('change', '#scanServer', function () {\r\n            var selectedScanServer = $(this).children(\"option:selected\").val();\r\n            if (selectedScanServer != 0) {\r\n                $.post('");
            writer.Write(LS.General.PathPrefix());
            writer.Write("configuration/PrivacyOptions/PrivacyConfigurationActions.aspx?action=changescanserver', { serverName: $(this).val() }, function (data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n                }).fail(function (error) {\r\n                    CustomAlert(error, 'Error', 'error');\r\n                });\r\n            }\r\n        });\r\n\r\n        $(document).on('click', '#btnLastMetrics', function () {\r\n            $('#lastSentMetrics').empty();\r\n\r\n            $.post('");
            writer.Write(LS.General.PathPrefix());
            // The reply's AddedRows[0] is itself a JSON string holding an array of entries with
            // Title, Description and Data. A null Description shows as empty. A Data value that is
            // empty or exactly "[]" gives "No data available"; otherwise it must parse as JSON to
            // become a table, and anything that does not parse shows "Invalid Formatted data."
            writer.Write("configuration/PrivacyOptions/PrivacyConfigurationActions.aspx?action=getlastsentmetrics', function (data) {\r\n                var container = $('#lastSentMetrics');\r\n                container.show();\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg, 'Error', 'error');\r\n                } else {\r\n                    var metricsData = JSON.parse(data.AddedRows[0]);\r\n                    for (var i = 0; i < metricsData.length; i++) {\r\n                        var rowData = metricsData[i].Data;\r\n                        var rowTitle = metricsData[i].Title;\r\n                        var rowDescription = metricsData[i].Description != null? metricsData[i].Description:\"\";\r\n                        if (!isNullOrEmpty(rowData) && rowData !== \"[]\") {\r\n                            var resultContainer = $('<div style=\"margin: 0px 10px 25px 0;\">');\r\n                            resultContainer.append($('<label style=\"font-weight: bolder; margin-bottom: 10px; display: inline-block;\">').text(rowTitle));\r\n                            resultContainer.append($('<br/\">'));\r\n                            resultContainer.append($('<label style=\"font-style: italic; margin-bottom: 10px; display: inline-block;\">').text(rowDescription));\r\n                            if(IsValidJSONString(rowData)) {\r\n                                myList = JSON.parse(rowData);\r\n                                           \r\n                                var table = $('<table class=\"configtable dataTable\" style=\"margin: 0 10px 40px 0; float: none !important;\">');\r\n                                buildHtmlTable(table, resultContainer);\r\n                            } else {\r\n                                resultContainer.append($('<br/\">'));\r\n                                resultContainer.append($('<label style=\"margin: 0 10px 20px 0px; display: inline-block;\">').text(\"Invalid Formatted data.\"));\r\n                            }\r\n                            \r\n                        } else {\r\n                            var resultContainer = $('<div style=\"margin: 0px 10px 10px 0;\">');\r\n                            resultContainer.append($('<label style=\"font-weight: bolder; margin-bottom: 10px; display: inline-block;\">').text(rowTitle));\r\n                            resultContainer.append($('<br/\">'));\r\n                            resultContainer.append($('<label style=\"font-style: italic; margin-bottom: 10px; display: inline-block;\">').text(rowDescription));\r\n                            resultContainer.append($('<br/>'));\r\n                            resultContainer.append($('<label style=\"margin: 0 10px 20px 0px; display: inline-block;\">').text(\"No data available.\"));\r\n                        }\r\n\r\n                        $(container).append(resultContainer);\r\n                        $(container).append($('<span>Last sent on: ");
            // The date is fixed when the page renders, not when the button is clicked. It is
            // HTML-encoded, formatted with the current user's DateTimeFormat, and falls back to
            // the translated "never" when LastSentDate has no value.
            writer.Write(System.Web.HttpUtility.HtmlEncode(LastSentDate.HasValue ? LastSentDate.Value.ToString(LS.User.Current().DateTimeFormat) : LS.Tr.Do("never", LS.Tr.TranslationEncoding.Html)));
            // addAllColumnHeaders takes the union of keys in first-seen order. For example, rows
            // {a,b} and {b,c} give the columns a, b, c, and the missing cells a in the second row
            // and c in the first become empty strings.
            writer.Write("</span>'));\r\n                    }\r\n                }\r\n            }).fail(function (error) {\r\n                CustomAlert(error, 'Error', 'error');\r\n            });\r\n        });\r\n\r\n        // Builds the HTML Table out of myList.\r\n        function buildHtmlTable(selector, parentContainer) {\r\n            var columns = addAllColumnHeaders(myList, selector);\r\n\r\n            for (var i = 0; i < myList.length; i++) {\r\n                var row$ = $('<tr/>');\r\n                for (var colIndex = 0; colIndex < columns.length; colIndex++) {\r\n                    var cellValue = myList[i][columns[colIndex]];\r\n                    if (cellValue == null) cellValue = \"\";\r\n                    row$.append($('<td/>').html(cellValue));\r\n                }\r\n                $(selector).append(row$);\r\n            }\r\n            $(parentContainer).append(selector);\r\n            $('#lastSentMetrics').append(parentContainer);\r\n        }\r\n\r\n        // Adds a header row to the table and returns the set of columns.\r\n        // Need to do union of keys from all records as some records may not contain\r\n        // all records.\r\n        function addAllColumnHeaders(myList, selector) {\r\n            var columnSet = [];\r\n            var headerTr$ = $('<tr/>');\r\n\r\n            for (var i = 0; i < myList.length; i++) {\r\n                var rowHash = myList[i];\r\n                for (var key in rowHash) {\r\n                    if ($.inArray(key, columnSet) == -1) {\r\n                        columnSet.push(key);\r\n                        headerTr$.append($('<th/>').html(key));\r\n                    }\r\n                }\r\n            }\r\n            $(selector).append(headerTr$);\r\n\r\n            return columnSet;\r\n        }\r\n\r\n        function isNullOrEmpty(str) {\r\n            return (!str || 0 === str.length);\r\n        }\r\n\r\n        function IsValidJSONString(str) {\r\n            try {\r\n                JSON.parse(str);\r\n            } catch (e) {\r\n                return false;\r\n            }\r\n            return true;\r\n        }\r\n    </script>\r\n");
        }
        
        private void BuildMainContent(System.Web.UI.Control container) {
            container.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(RenderMainContent));
        }
        
        private void RenderMainContent(System.Web.UI.HtmlTextWriter writer, System.Web.UI.Control parameterContainer) {
            writer.Write("\n    ");
            // Write(object) emits the control's string form; Top = true is set only on this first
            // bar.
            writer.Write((object)new LS.CustomControls.LsConfigBarControl { Title = "Metrics Settings", Top = true });
            writer.Write("\r\n    <table>\r\n        <tr>\r\n            <td>\r\n                <input type=\"checkbox\" name=\"enableAdvancedMetrics\" id=\"enableAdvancedMetrics\" ");
            // The checked attribute is emitted only when AllowsAdvancedMetrics is true, so the box
            // starts unchecked otherwise.
            if (AllowsAdvancedMetrics) {
                writer.Write("checked=\"checked\"\r\n                    ");
            }
            writer.Write(" />\r\n            </td>\r\n            <td>\r\n                <label for=\"enableAdvancedMetrics\">Allow Miletra to gather metrics</label>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n\r\n    ");
            // The scan server picker appears only with two or more servers. With zero or one, the
            // whole table is omitted and the #scanServer change handler never fires.
            if (ScanServers.Count > 1) {
                writer.Write("\r\n    <table>\r\n        <tr>\r\n            <td style=\"width: 100px;\">Scanning server:</td>\r\n            <td>\r\n\r\n                <select id=\"scanServer\" class=\"configscanserver stylish\">\r\n                    <option value=\"0\">None selected...</option>\r\n                    ");
                foreach (LS.Models.ScanServer scanServer in ScanServers) {
                    writer.Write("\r\n                    <option value=\"");
                    // The server name is HTML-encoded both in the value attribute and in the
                    // visible text, so the value posted by the script is the decoded name.
                    writer.Write(System.Web.HttpUtility.HtmlEncode(scanServer.ServerName));
                    writer.Write("\" ");
                    // The comparison is ordinal and ignores case, so "SCAN01" matches an
                    // ActiveScanServer of "scan01". When nothing matches, the browser shows the
                    // placeholder option first.
                    if (string.Equals(scanServer.ServerName, ActiveScanServer, System.StringComparison.InvariantCultureIgnoreCase)) {
                        writer.Write("selected=\"selected\"\r\n                        ");
                    }
                    writer.Write(">");
                    writer.Write(System.Web.HttpUtility.HtmlEncode(scanServer.ServerName));
                    writer.Write("</option>\r\n                    ");
                }
                writer.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    ");
            }
            writer.Write("\r\n\r\n    <br class=\"clear\" />\r\n\n    ");
            writer.Write((object)new LS.CustomControls.LsConfigBarControl { Title = "Collected Metrics" });
            // The results div stays hidden until a metrics reply arrives, and it is emptied at the
            // start of each click so repeated clicks do not stack results.
            writer.Write("\r\n    <a class=\"btn\" id=\"btnLastMetrics\" style=\"margin-bottom: 25px;\">\r\n        <img src=\"../../images/scannow.png\" width=\"10\" height=\"10\" style=\"padding-top: 2px;\" />&nbsp;Show last collected metrics\r\n    </a>\r\n    <div id=\"lastSentMetrics\" style=\"display: none; margin-top: 10px;\">\r\n       \r\n    </div>\r\n");
        }
        
        private void BuildControlTree(configuration_privacyoptions_default_aspx page) {
            // The title is left blank here because the HeadContent template writes its own title
            // element.
            page.Title = "";
            page.MasterPageFile = "~/configuration/Config.master"; // the site's folder (Mono looks up masters by exact case)
            page.EnableViewState = false;
            this.InitializeCulture();
            // These names must match ContentPlaceHolder IDs in the master page for the templates
            // to be placed.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(BuildHeadContent)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(BuildMainContent)));
            System.Web.UI.IParserAccessor parser = page;
            parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            BuildControlTree(this);
            // Attaching the list ties this page to every listed file, including both masters and
            // their code files.
            this.AddWrappedFileDependencies(__fileDependencies);
            // This turns on request validation, so form, query string and cookie values are
            // checked when the page reads them.
            this.Request.ValidateInput();
        }
        
        public override int GetTypeHashCode() {
            return 1357319368;
        }
        
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
