/*
 * Renders the Performance Scanning configuration page inside the Scanning master page. It writes a
 * head section with styles and client script, and a main section with a toolbar and a table of
 * performance targets. The constructor records the page's virtual path. On the first run only,
 * guarded by a static flag, it also builds a shared list of file dependencies. FrameworkInitialize
 * then builds the control tree, attaches those dependencies and turns on request validation. The
 * two content templates only set render delegates, so all markup is written straight to the
 * HtmlTextWriter, using base-class members such as MigrateToNetworkDiscovery, ScanServer, License
 * and PerformanceTargets.
 */
namespace ASP {
    using ASP;
    using System;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Inherits Scanning_PerformanceScanning so the render methods can read its members directly.
    /// Implementing IHttpHandler lets the page serve requests through ProcessRequest.
    /// </summary>
    public class scanning_performancescanning_default_aspx : global::Scanning_PerformanceScanning, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true after the first constructor run, so the dependency list is built once and
        /// then reused by every later instance.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list shared by all instances. The constructor sets it once, and
        /// FrameworkInitialize attaches it to each page.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public scanning_performancescanning_default_aspx() {
            string[] dependencies;
            // Set on every instance, before the static check, so each page knows its own path even
            // when the dependency list already exists.
            base.AppRelativeVirtualPath = "~/Scanning/PerformanceScanning/Default.aspx";
            if ((ASP.scanning_performancescanning_default_aspx.@__initialized == false)) {
                // Six entries: the page markup and its code file, plus main.master and
                // Scanning.master with their code files. If a master page is added or renamed,
                // change the array size and its entries together.
                dependencies = new string[6];
                dependencies[0] = "~/Scanning/PerformanceScanning/Default.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Scanning/Scanning.master";
                dependencies[4] = "~/Scanning/Scanning.master.cs";
                dependencies[5] = "~/Scanning/PerformanceScanning/Default.aspx.cs";
                // GetWrappedFileDependencies turns the path array into the form that
                // AddWrappedFileDependencies takes later. The flag is set only after this
                // succeeds.
                ASP.scanning_performancescanning_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.scanning_performancescanning_default_aspx.@__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control2(System.Web.UI.Control @__ctrl) {
            // Adds no child controls. The delegate makes the content container call
            // __Render__control2 when it renders.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control2));
        }
        
        /// <summary>
        /// Writes the head content: the title, the sortable-table script, the page styles and the
        /// inline script that drives the table. parameterContainer is not read.
        /// </summary>
        private void @__Render__control2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <title>Performance Scanning</title>\r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            // The encoded web version becomes the script's query string, so the script URL changes
            // whenever the reported version changes.
            @__w.Write("js/sorttable.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <style type=\"text/css\">\r\n        .disabledbutton {\r\n            pointer-events: none;\r\n            opacity: 0.4;\r\n        }\r\n        #tblPerformanceTargets td {\r\n            vertical-align: top;\r\n        }\r\n        .targetLastScansTable tbody tr:nth-child(2n) {\r\n            background-color: #f0f0f0;\r\n        }\r\n        .lastscans {\r\n            height: 13px;\r\n            font-size: 11px;\r\n            padding: 2px 4px;\r\n            width: 100px;\r\n        }\r\n        .lastScansList {\r\n            position: relative;\r\n        }\r\n        .lastScansList > table {\r\n            margin-top: 5px;\r\n        }\r\n        .sorttable_sorted, .sorttable_sorted_reverse {\r\n            color: inherit !important;\r\n        }\n        ");
            // When MigrateToNetworkDiscovery is true, extra CSS dims the edit, delete,
            // enabled-checkbox and add controls and blocks pointer events on them. The table is
            // then read-only in the browser, which matches IsDisabled on the add button further
            // down.
            if (MigrateToNetworkDiscovery) { 
            @__w.Write(" \r\n            #tblPerformanceTargets .editTarget img, #tblPerformanceTargets .table-action-deletelink img, #tblPerformanceTargets .enbledCell input {\r\n                filter: opacity(0.3);\r\n                cursor: default;\r\n            }\n            #tblPerformanceTargets .editTarget, #tblPerformanceTargets .table-action-deletelink, #tblPerformanceTargets .enbledCell input, #addPerformanceTargetBtn {\r\n                pointer-events: none;\r\n            }\r\n        ");
            }
            @__w.Write("\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        var server = \"");
            // ScanServer is HTML-encoded into a JavaScript string. The ready handler uses it to
            // highlight the tab whose id is "Tab_" followed by that value.
            __w.Write(System.Web.HttpUtility.HtmlEncode(ScanServer));
            @__w.Write("\";\r\n        $(document).ready(function () {\r\n\r\n            //set menu act\r\n            $(\"#navigationLeft a#PerformanceScanning\").addClass(\"active\");\r\n\r\n            ");
            // Without feature access, the browser adds disabledbutton to the whole configuration
            // panel (pointer-events none, opacity 0.4). The same check in the main content writes
            // the feature error messages.
            if (!License.HasAccessToFeatures()) {
            @__w.Write("\r\n            $(\"#performanceTargetConfigurationPanel\").addClass(\"disabledbutton\");\r\n            ");
            }
            // MakeConfigtablesArray wires the table to PerformanceActions.aspx. On insert, the
            // callback copies data[1] into the new row's data-id. The edit handler reads that
            // data-id, and after a save it looks up the row by tr[data-id], so a new row without
            // it could not be edited or refreshed. The edit callback returns false on json.Error
            // to keep the dialog open with the message, and true after copying the returned texts
            // into the row's cells.
            @__w.Write("\r\n\r\n            //Set active server\r\n            $(\".selectedServertab\").removeClass(\"selectedServertab\");\r\n            $(\"#Tab_\" + server).addClass(\"selectedServertab\");\r\n\r\n\r\n            window.tables = MakeConfigtablesArray(\'#tblPerformanceTargets\', \'PerformanceActions.aspx\', \'\', \'\', function (table, action, data, addedRow) {\r\n                if (action === \"insert\") {\r\n                    var newId = data[1];\r\n                    $(addedRow).attr(\"data-id\", newId);\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on(\"click\", \".editTarget\", function (event) {\r\n            event.preventDefault();\r\n            var targetId = $(this).parents(\"tr\").first().data(\"id\");\r\n            StandardDialog(\"");
            __w.Write(LS.General.PathPrefix());
            // The per-target toggle checks data-shown. For anything other than '1', it reloads
            // PerformanceLastScans.aspx for that id into the next sibling div on every show. After
            // one-millisecond and ten-millisecond timers it makes the loaded table sortable and
            // clicks the first header, and errors there are swallowed. Hiding only hides the div
            // and resets data-shown to '0'.
            @__w.Write("Scanning/PerformanceScanning/PerformanceActions.aspx?action=EditPerformanceTarget&targetId=\"+targetId ,\"Edit Performance Target\", function (data) {\r\n                var json = $.parseJSON(data);\r\n                if (json.Error) {\r\n                    $(\".ui-dialog-buttonpane .verror\").remove();\r\n                    $(\".ui-dialog-buttonpane\")\r\n                        .prepend(\r\n                            \"<div style=\'float: left;\' class=\'verror\' data-cy=\'errormessage\'>  <span class=\'rred\'>Error while saving:<br /> \" +\r\n                            json.Emsg +\r\n                            \"</span><br></div>\");\r\n\r\n                    return false;\r\n                } else {\r\n                    var row = $(\"#tblPerformanceTargets tr[data-id=\'\" + json.ReturnObject.Id + \"\']\");\r\n                    row.find(\".nameCell\").text(json.ReturnObject.Name);\r\n                    row.find(\".targetGroupTypeCell\").text(json.ReturnObject.TargetGroupTypeText);\r\n                    row.find(\".targetGroupCell\").text(json.ReturnObject.TargetGroupText);\r\n                    row.find(\".intervalCell\").text(json.ReturnObject.IntervalText);\r\n                    row.find(\".metricGroupsCell\").text(json.ReturnObject.MetricsText);\r\n\r\n                    return true;\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on(\'click\', \'.lastscans\', function (e) {\r\n            e.preventDefault();\r\n            var lastScansButton = $(this);\r\n            var lastScanCntainer = $(this).next();\r\n            if (lastScansButton.attr(\'data-shown\') != \'1\') {\r\n                var targetId = $(this).attr(\'data-id\');\r\n                lastScanCntainer.show().load(\'");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/PerformanceScanning/PerformanceLastScans.aspx?id=\' + targetId, function () {\r\n                    setTimeout(function () {\r\n                        try {\r\n                            sorttable.makeSortable($(\'#targetLastScansTable\' + targetId)[0]);\r\n                            setTimeout(function () {\r\n                                $(\'#targetLastScansTable\' + targetId + \' thead tr th:first-child\').trigger(\'click\');\r\n                            }, 10);\r\n                        } catch(e) {}\r\n                    }, 1);\r\n                });\r\n                lastScansButton.html(\'<img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/collapse.gif\" width=\"9\" height=\"9\" style=\"padding-top: 2px;\" />&nbsp;Hide last scans\');\r\n                lastScansButton.attr(\'data-shown\', \'1\');\r\n            }\r\n            else {\r\n                lastScanCntainer.hide();\r\n                lastScansButton.html(\'<img src=\"");
            __w.Write(LS.General.PathPrefix());
            // Show-all clicks every per-target button still in the opposite state ('0' when
            // showing, '1' when hiding). Each row therefore goes through its own toggle, and rows
            // already in the wanted state are left alone.
            @__w.Write("images/expand.gif\" width=\"9\" height=\"9\" style=\"padding-top: 2px;\" />&nbsp;Show last scans\');\r\n                lastScansButton.attr(\'data-shown\', \'0\');\r\n            }\r\n        });\r\n\r\n        $(document).on(\'click\', \'#showAllLastScans\', function (e) {\r\n            e.preventDefault();\r\n            if ($(this).attr(\'data-shown\') === \'0\') {\r\n                $(\'.lastscans[data-shown=\"0\"]\').trigger(\'click\');\r\n                $(this).html(\'<img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/collapse.gif\" width=\"9\" height=\"9\" style=\"padding-top: 2px;\" />&nbsp;Hide all last scans\');\r\n                $(this).attr(\'data-shown\', \'1\');\r\n            }\r\n            else {\r\n                $(\'.lastscans[data-shown=\"1\"]\').trigger(\'click\');\r\n                $(this).html(\'<img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/expand.gif\" width=\"9\" height=\"9\" style=\"padding-top: 2px;\" />&nbsp;Show all last scans\');\r\n                $(this).attr(\'data-shown\', \'0\');\r\n            }\r\n        });\r\n    </script>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control3(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control3));
        }
        
        /// <summary>
        /// Writes the main content: the config bar, optional feature errors, the add and show-all
        /// buttons, and the target table with a hidden template row and one row per target.
        /// </summary>
        private void @__Render__control3(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <div>\n        ");
            // HtmlTextWriter.Write(object) writes the object's ToString(), so the control's
            // ToString produces the bar's markup. Top is set to true.
            __w.Write((new LS.CustomControls.LsConfigBarControl { Title="Performance Scanning Targets", OnlineHelp="https://help.example/knowledgebase/performanceCounters/\" class=\"onlinehelp", Top=true}));
            @__w.Write("\r\n\r\n        ");
            if (!License.HasAccessToFeatures()) {
            @__w.Write("\r\n            <div style=\"margin-bottom: 10px;\">\r\n                ");
            // Executes FeatureError.aspx twice, with the numeric values of the PerformanceScanning
            // and CryptoScanning features, so a message is shown for each feature.
            Server.Execute(LS.General.PathPrefix()+"FeatureError.aspx?feature="+((int)LS.Feature.PerformanceScanning).ToString());
            @__w.Write("\r\n            </div>\r\n            <div style=\"margin-bottom: 10px;\">\r\n                ");
            Server.Execute(LS.General.PathPrefix()+"FeatureError.aspx?feature="+((int)LS.Feature.CryptoScanning).ToString());
            @__w.Write("\r\n            </div>\r\n        ");
            }
            @__w.Write("\r\n        <div id=\"performanceTargetConfigurationPanel\">\n            ");
            // __w1 refers to the same writer as __w, so output order does not change.
            System.Web.UI.HtmlTextWriter __w1 = __w;
            // The add button links to the AddPerformanceTarget action, names the target table in
            // Rel and is disabled whenever MigrateToNetworkDiscovery is true.
            __w1.Write((new LS.CustomControls.LsButtonControl { ID="addPerformanceTargetBtn", Text="Add performance target", Title="Add performance target", Link=LS.General.PathPrefix() + "Scanning/PerformanceScanning/PerformanceActions.aspx?action=AddPerformanceTarget", IsDisabled=MigrateToNetworkDiscovery, Rel="tblPerformanceTargets", CypressAttribute="scanning-addperformancetarget", Class="AddForm", Icon=new LS.CustomControls.LsIconControl{Image="plus.png", CustomStyle="padding-top: 2px;", Size=10}}));
            @__w.Write("\r\n            &nbsp;\r\n            <a href=\"#\" title=\"Show all last scans\" class=\"btn\" id=\"showAllLastScans\" data-shown=\"0\" data-cy=\"scanning-showalllastscans\">\r\n                <img src=\"");
            __w.Write(LS.General.PathPrefix());
            // Eleven header columns. The second is the hidden dummy column that holds the target
            // id, and the last two hold the edit and delete links.
            @__w.Write("images/expand.gif\" width=\"9\" height=\"9\" style=\"padding-top: 2px;\" />&nbsp;Show all last scans\r\n            </a>\r\n            <table id=\"tblPerformanceTargets\" width=\"290\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable\" style=\"float: none; margin-top: 10px;\">\r\n                <thead>\r\n                    <tr>\r\n                        <th width=\"16\"></th>\r\n                        <th class=\"dummy\"></th>\r\n                        <th>Enabled</th>\r\n                        <th>Target Name</th>\r\n                        <th>Target Type</th>\r\n                        <th>Target Group</th>\r\n                        <th>Metric Types</th>\r\n                        <th>Scan Interval</th>\r\n                        <th>Last Scans</th>\r\n                        <th></th>\r\n                        <th></th>\r\n                    </tr>\r\n                </thead>\r\n                <tbody>\r\n                    <tr class=\"dummy\">\r\n                        <td class=\"lock\">\r\n                            <img src=\"");
            __w.Write(LS.General.PathPrefix());
            // The dummy row has empty cells with the same classes and axis as the data rows. If a
            // column is added or moved, keep this row and the loop's rows in step.
            @__w.Write("images/performance.png\" width=\"16\"/>\r\n                        </td>\r\n                        <td class=\"dummy\" axis=\"TargetId\"></td>\r\n                        <td class=\"enbledCell\"></td>\r\n                        <td class=\"nameCell lock\" ></td>\r\n                        <td class=\"targetGroupTypeCell lock\"></td>\r\n                        <td class=\"targetGroupCell lock\"></td>\r\n                        <td class=\"metricGroupsCell lock\"></td>\r\n                        <td class=\"intervalCell lock\"></td>\r\n                        <td class=\"lock\"></td>\r\n                        <td>\r\n                            <a title=\"Edit Performance Target\" class=\"editTarget\" style=\"cursor: pointer\"><img alt=\"edit\" src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/edit.png\" width=\"16\" height=\"16\"></a>\r\n                        </td>\r\n                        <td style=\"text-align: center;\" class=\"lock\">\r\n                            <a class=\"table-action-deletelink\" rel=\"DeletePerformanceTarget\" href=\"#\">\r\n                                <img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete16.png\"/>\r\n                            </a>\r\n                        </td>\r\n                    </tr>\r\n                    ");
            // Writes one row per target. An empty collection leaves only the header and the dummy
            // row, and a null collection makes foreach throw a NullReferenceException.
            foreach (LS.Models.PerformanceCounters.PerformanceTarget target in PerformanceTargets) { 
            @__w.Write("\r\n                        <tr data-id=\"");
            // The encoded Id goes into the row's data-id, which the edit handler and the row
            // refresh after a save rely on.
            __w.Write(System.Web.HttpUtility.HtmlEncode(target.Id));
            @__w.Write("\" class=\"groupRow\">\r\n                            <td class=\"lock\">\r\n                                <img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/performance.png\" width=\"16\"/>\r\n                            </td>\r\n                            <td class=\"dummy\" axis=\"TargetId\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(target.Id));
            @__w.Write("</td>\r\n                            <td class=\"enbledCell\"><input type=\"checkbox\" title=\"enabled\" ");
            // The checked attribute is written only for enabled targets, so the checkbox shows the
            // stored state when the page loads.
            if (target.Enabled) {
            @__w.Write("checked");
            }
            @__w.Write("/></td>\r\n                            <td class=\"nameCell lock\" axis=\"name\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(target.Name));
            @__w.Write("</td>\r\n                            <td class=\"targetGroupTypeCell lock\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(target.TargetGroupTypeText));
            @__w.Write("</td>\r\n                            <td class=\"targetGroupCell lock\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(target.TargetGroupText));
            @__w.Write("</td>\r\n                            <td class=\"metricGroupsCell lock\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(target.MetricsText));
            @__w.Write("</td>\r\n                            <td class=\"intervalCell lock\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(target.IntervalText));
            @__w.Write("</td> \r\n                            <td class=\"lock\">\r\n                                <a href=\"#\" data-id=\"");
            // The button's data-id is read by the toggle script to build both the
            // PerformanceLastScans.aspx query and the id of the sortable table.
            __w.Write(System.Web.HttpUtility.HtmlEncode(target.Id));
            @__w.Write("\" class=\"lastscans btn\" data-shown=\"0\">\r\n                                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/expand.gif\" style=\"padding-top:2px;\" width=\"9\" height=\"9\">&nbsp;Show last scans\r\n                                </a>\r\n                                <div class=\"lastScansList\" style=\"display: none;\"></div>\r\n                            </td>\r\n                            <td>\r\n                                <a title=\"Edit Performance Target\" class=\"editTarget\" style=\"cursor: pointer\"><img alt=\"edit\" src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/edit.png\" width=\"16\" height=\"16\"></a>\r\n                            </td>\r\n                            <td style=\"text-align: center;\" class=\"lock\">\r\n                                <a class=\"table-action-deletelink\" rel=\"DeletePerformanceTarget\" href=\"#\">\r\n                                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete16.png\" />\r\n                                </a>\r\n                            </td>\r\n                        </tr>\r\n                    ");
            } 
            @__w.Write("\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n    </div>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.scanning_performancescanning_default_aspx @__ctrl) {
            this.MasterPageFile = "~/Scanning/Scanning.master";
            // View state is off, so every request renders again from the base-class properties.
            this.EnableViewState = false;
            // Culture is set before the templates are built, so any culture-dependent formatting
            // during rendering uses it.
            this.InitializeCulture();
            System.Web.UI.ITemplate @__template_hc = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control2));
            // "HeadContent" and "MainContent" must match content placeholder ids in
            // Scanning.master, or the templates have nowhere to render.
            this.AddContentTemplate("HeadContent", @__template_hc);
            System.Web.UI.ITemplate @__template_mc = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control3));
            this.AddContentTemplate("MainContent", @__template_mc);
            // The two literals carry the whitespace outside the content regions.
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base initialization runs first. Building the tree, adding the dependencies and
            // validating input come after it, in that order.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.scanning_performancescanning_default_aspx.@__fileDependencies);
            // Marks the request collections for validation, so suspicious form, query or cookie
            // values raise an error when they are read.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value.
            return -1253436351;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Only passes the request to the base page's processing pipeline.
            base.ProcessRequest(context);
        }
    }
}
