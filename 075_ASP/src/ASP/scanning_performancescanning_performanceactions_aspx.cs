/*
 * Builds the form for adding or editing a performance scan target and adds the client script that
 * drives it. The constructor records the page's file dependencies once per process.
 * FrameworkInitialize builds the control tree, which places the form as the page's only child. The
 * page render delegate writes the script and styles, then renders that form, but only for the add
 * and edit actions and only when the request is not a postback. The form lets the user pick a
 * target group (asset group, report or a hand-picked selection) along with metric types and a scan
 * interval. The script asks the CalculateScanTime action of the same page for a scan-time estimate
 * and shows a warning when one comes back.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    using LS.Enums;
    using LS.Extensions;
    using LS.Models;
    using LS.Models.Assets;
    using LS.Models.PerformanceCounters;
    using Newtonsoft.Json;
    
    
    /// <summary>
    /// The page class extends the PerformanceActions code-behind, so members such as
    /// PerformanceTarget, AssetGroups, Reports and PerformanceMetrics come from that base class and
    /// must be filled before rendering starts.
    /// </summary>
    public class scanning_performancescanning_performanceactions_aspx : global::Scanning_PerformanceScanning_PerformanceActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of this page; once set, later constructors skip rebuilding the
        /// dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built by the first constructed instance.
        /// FrameworkInitialize attaches it to every later instance.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public scanning_performancescanning_performanceactions_aspx() {
            this.AppRelativeVirtualPath = "~/Scanning/PerformanceScanning/PerformanceActions.aspx";
            // The check and the two assignments below are plain static reads and writes, so the
            // list is built by whichever instance gets here first and is then reused.
            if ((scanning_performancescanning_performanceactions_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/Scanning/PerformanceScanning/PerformanceActions.aspx";
                dependencies[1] = "~/Scanning/PerformanceScanning/PerformanceActions.aspx.cs";
                scanning_performancescanning_performanceactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                scanning_performancescanning_performanceactions_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Creates the HtmlForm that holds every input on this page. Its contents come from
        /// __Render__control2 through the render delegate, not from child controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            // The condition is the literal false, so the else branch always runs and the form is
            // constructed directly.
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control2));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the whole form body: the hidden id field, the target name, the target group
        /// radios, the three group selectors, the metric checkboxes, the interval fields and the
        /// warning box. All three selectors start hidden with display:none, and the page script
        /// later shows the one that matches the target's group type.
        /// </summary>
        private void @__Render__control2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 5 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\r\n        <input type=\"hidden\" name=\"id\" value=\"");
            
            #line 6 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            // The TargetId query value is HTML-encoded into a hidden input named id. A missing
            // value renders an empty attribute.
            __w.Write(HttpUtility.HtmlEncode(Request["TargetId"]));
            
            #line 6 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\"/>\r\n        <div class=\"infoBlock\">\r\n            <table><tr><td><img src=\"" +
                    "");
            
            #line 8 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line 8 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("images/lightbulb_new.png\" alt=\"info\"/></td><td>Performance can only be measured " +
                    "on <b>Windows</b> and <b>Linux</b> assets.<br/>Other asset types in the selecte" +
                    "d asset group or report will be ignored.</td></tr></table>\r\n        </div>\r\n   " +
                    "     <table class=\"contentTbl\">\r\n            <tr>\r\n                <td>Targe" +
                    "t Name</td>\r\n                <td>\r\n                    <input type=\"text\" s" +
                    "tyle=\"width: 100%;\" name=\"name\" value=\"");
            
            #line 15 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode(PerformanceTarget.Name));
            
            #line 15 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\" class=\"required\"/>\r\n                </td>\r\n            </tr>\r\n            <" +
                    "tr>\r\n                <td style=\"width:50px; white-space: nowrap\">Target Group" +
                    "</td>\r\n                <td>\r\n                    <input type=\"radio\" id=\"ass" +
                    "etGroupRbtn\" class=\"targetGroupRbtn\" data-testid=\"radio-assetGroupRbtn\" name" +
                    "=\"targetGroupType\" ref=\"assetGroupDrp\" value=\"1\" checked/><label for=\"asset" +
                    "GroupRbtn\" style=\"margin-right:47px; padding-left: 3px;\">Asset Group</label>\r" +
                    "\n                    <input type=\"radio\" id=\"reportRbtn\" class=\"targetGroupR" +
                    "btn\" data-testid=\"radio-reportRbtn\" name=\"targetGroupType\" ref=\"reportDrp\" " +
                    "value=\"2\" ");
            
            #line 16 "Scanning/PerformanceScanning/PerformanceActions.aspx"
             // Writes checked through Response.Write, not through the form writer __w, when the
             // stored target uses a report. The asset group radio carries a fixed checked
             // attribute in the markup.
             if (PerformanceTarget.TargetGroupType == TargetGroupType.Report) { Response.Write("checked"); } 
            
            #line default
            #line hidden
            
            #line 16 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("/><label for=\"reportRbtn\" style=\"margin-right:44px; padding-left: 3px;\">Report" +
                    "</label>\r\n                    <input type=\"radio\" id=\"assetsRbtn\" class=\"targe" +
                    "tGroupRbtn\" data-testid=\"radio-assetsRbtn\" name=\"targetGroupType\" ref=\"assetsb" +
                    "ox\" value=\"3\" ");
            
            #line 17 "Scanning/PerformanceScanning/PerformanceActions.aspx"
             if (PerformanceTarget.TargetGroupType == TargetGroupType.Assets) { Response.Write("checked"); } 
            
            #line default
            #line hidden
            
            #line 17 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("/><label for=\"assetsRbtn\" style=\"padding-left: 3px;\">Selection</label>\r\n      " +
                    "          </td>\r\n            </tr>\r\n            <tr>\r\n               " +
                    " <td style=\"width:50px;\"></td>\r\n                <td colspan=\"3\">\r\n            " +
                    "        <select id=\"assetGroupDrp\" name=\"assetGroup\" data-testid=\"select-assetG" +
                    "roupDrp\" rel=\"1\" style=\"width: 300px;height:24px;margin-bottom:5px;display: none" +
                    ";\" class=\"assetSelector stylish\">\r\n                        ");
            
            #line 22 "Scanning/PerformanceScanning/PerformanceActions.aspx"
             // Writes one option per asset group. Its value is AssetGroupId, and it is marked
             // selected when that id equals the target's AssetGroupId.
             foreach (var assetGroup in AssetGroups) { 
            
            #line default
            #line hidden
            
            #line 22 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("      \r\n                            <option value=\"");
            
            #line 23 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode(assetGroup.AssetGroupId));
            
            #line 23 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\" ");
            
            #line 23 "Scanning/PerformanceScanning/PerformanceActions.aspx"
             if (assetGroup.AssetGroupId == PerformanceTarget.AssetGroupId) { Response.Write("selected"); } 
            
            #line default
            #line hidden
            
            #line 23 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(">");
            
            #line 23 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode(assetGroup.Name));
            
            #line 23 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("</option>\r\n                        ");
            
            #line 24 "Scanning/PerformanceScanning/PerformanceActions.aspx"
             } 
            
            #line default
            #line hidden
            
            #line 24 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(" \r\n                    </select>\r\n                    <select id=\"reportDrp\" " +
                    "name=\"reportQuery\" data-testid=\"select-reportDrp\" rel=\"2\" style=\"width: 300px; " +
                    "display: none; height:24px;margin-bottom:5px;\" class=\"assetSelector stylish\">\r\n  " +
                    "                      ");
            
            #line 27 "Scanning/PerformanceScanning/PerformanceActions.aspx"
             // Writes one option per report. The option value is the report query string itself,
             // and an option is selected when it equals the target's ReportQuery exactly.
             foreach (var report in Reports) { 
            
            #line default
            #line hidden
            
            #line 27 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\r\n                            <option value=\"");
            
            #line 28 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode(report.Reportquery));
            
            #line 28 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\" ");
            
            #line 28 "Scanning/PerformanceScanning/PerformanceActions.aspx"
             if (report.Reportquery == PerformanceTarget.ReportQuery) { Response.Write("selected"); } 
            
            #line default
            #line hidden
            
            #line 28 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(">");
            
            #line 28 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode(report.ReportTitle));
            
            #line 28 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("</option>\r\n                        ");
            
            #line 29 "Scanning/PerformanceScanning/PerformanceActions.aspx"
             } 
            
            #line default
            #line hidden
            
            #line 29 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\r\n                    </select>\r\n                    <div class=\"assetSelector\" " +
                    "rel=\"3\" style=\"display: none;\" id=\"assetsbox\">\r\n                        <input " +
                    "type=\"hidden\" name=\"assets\" id=\"selectedAssetIds\" value=\"");
            
            #line 31 "Scanning/PerformanceScanning/PerformanceActions.aspx"
             // The hidden assets field receives the comma-joined asset ids only for Assets
             // targets. For example, ids 5 and 7 give "5,7". For any other group type the value
             // stays empty.
             if (PerformanceTarget.TargetGroupType == TargetGroupType.Assets)
                                                                                   { 
            
            #line default
            #line hidden
            
            #line 31 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode(string.Join(",", PerformanceTarget.Assets.Select(x => x.AssetId))));
            
            #line 31 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\r\n                                                                                 ");
            
            #line 31 "Scanning/PerformanceScanning/PerformanceActions.aspx"
             } 
            
            #line default
            #line hidden
            
            #line 31 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\" />\r\n                        <input type=\"hidden\" id=\"selectedAssets\" ");
            
            #line 32 "Scanning/PerformanceScanning/PerformanceActions.aspx"
             
                            // Builds a JSON-like object in the selectedAssets field, keyed
                            // "asset_<id>" with values "<icon>|||||<name>". The add-assets dialog
                            // callback uses the same layout: it strips "asset_" from each key and
                            // splits each value on '|||||'.
                            if (PerformanceTarget.TargetGroupType == TargetGroupType.Assets)
                            {
                                StringBuilder sb = new StringBuilder();
                                sb.Append("{");
                                foreach (var asset in PerformanceTarget.Assets)
                                {
                                    // The icon and name are attribute-encoded before they go into
                                    // the single-quoted value attribute. Each entry ends with ",
                                    // ".
                                    sb.Append("\"asset_" + asset.AssetId + "\" : \"" + HttpUtility.HtmlAttributeEncode(asset.AssetTypeIcon16) + "|||||" + HttpUtility.HtmlAttributeEncode(asset.AssetName) + "\", ");
                                }
                                // Removes the trailing ", " left after the last entry. With two
                                // assets the text ends "...|||||B", }" until those two characters
                                // are trimmed, which gives "...|||||B"}". With no assets nothing
                                // is trimmed, and the result is {}.
                                if (PerformanceTarget.Assets.Count != 0) sb.Length -= 2;
                                sb.Append("}");
                                Response.Write("value='" + sb + "'");
                            }
                         
            
            #line default
            #line hidden
            
            #line 45 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(" />\r\n                        <a class=\"btn\" id=\"addAssetsBtn\" data-testid=\"bu" +
                    "tton-addAssetsBtn\" style=\"margin-bottom: 5px;\"><img class=\"icon\" src=\"");
            
            #line 46 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line 46 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("images/plus.png\"/>Select Assets</a>\r\n                        <div style=\"max-h" +
                    "eight: 200px; overflow:auto; border: 1px solid silver; box-shadow: 1px 1px 3px #b" +
                    "8b8b8; width: 298px; display: none;\" id=\"selectedAssetsBox\">\r\n                " +
                    "            <table class=\"oddEvenTable\" style=\"width: 100%\" id=\"selectedAssetsT" +
                    "bl\">\r\n                                ");
            
            #line 49 "Scanning/PerformanceScanning/PerformanceActions.aspx"
                                
                                // Prefills the selected-assets table for Assets targets. The ready
                                // handler shows the box only when this table has rows.
                                if (PerformanceTarget.TargetGroupType == TargetGroupType.Assets)
                                {
                                    foreach (var asset in PerformanceTarget.Assets)
                                    {
                        
            
            #line default
            #line hidden
            
            #line 54 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\r\n                                        <tr ");
            
            #line 55 "Scanning/PerformanceScanning/PerformanceActions.aspx"
                                         // Each asset is checked against the same Assets list it
                                         // came from, and the row gets the selected class when a
                                         // match is found.
                                         if (PerformanceTarget.Assets.Any(x => x.AssetId == asset.AssetId))
                                        { 
            
            #line default
            #line hidden
            
            #line 55 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            Response.Write("class=\"selected\"");
            
            #line default
            #line hidden
            
            #line 55 "Scanning/PerformanceScanning/PerformanceActions.aspx"
                                        } 
            
            #line default
            #line hidden
            
            #line 55 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(">\r\n                                            <td style=\"display:none\">");
            
            #line 56 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            // The first cell is hidden and holds the asset id, matching the rows that the
            // add-assets callback rebuilds.
            __w.Write(HttpUtility.HtmlEncode(asset.AssetId));
            
            #line 56 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("</td>\r\n                                            <td style=\"width: 16px\"><i" +
                    "mg src=\"");
            
            #line 57 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line 57 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("images/");
            
            #line 57 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode(asset.AssetTypeIcon16));
            
            #line 57 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\" width=\"16\" height=\"16\" alt=\"\"/></td>\r\n                                  " +
                    "          <td>");
            
            #line 58 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode(asset.AssetName));
            
            #line 58 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("</td>\r\n                                        </tr>\r\n                       " +
                    "             ");
            
            #line 60 "Scanning/PerformanceScanning/PerformanceActions.aspx"
                                    }
                                }
                            
            
            #line default
            #line hidden
            
            #line 61 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\r\n                            </table>\r\n                        </div>\r\n        " +
                    "            </div>\r\n                </td>\r\n            </tr>\r\n            <t" +
                    "r>\r\n                <td>Metric Types</td>\r\n                <td>\r\n               " +
                    "     <table style=\"margin-left: -5px;\">\r\n                        <tbody>\r\n   " +
                    "                         ");
            
            #line 69 "Scanning/PerformanceScanning/PerformanceActions.aspx"
                             
                                // A Metrics value of zero is replaced by 4095 before the cast to
                                // the flags enum. For each metric type, HasFlag below then checks
                                // that value. A stored target with nonzero Metrics only checks the
                                // types whose bits are all set in its value.
                                var selectedValues = (PerformanceMetricType)(PerformanceTarget.Metrics == 0 ? 4095L : PerformanceTarget.Metrics); 
                            
            
            #line default
            #line hidden
            
            #line 70 "Scanning/PerformanceScanning/PerformanceActions.aspx"
             // Writes one checkbox per entry in PerformanceMetrics. Its id and name are
             // "performanceGroup" followed by the type's integer value, so the posted field name
             // identifies the metric.
             foreach (var type in PerformanceMetrics) { 
            
            #line default
            #line hidden
            
            #line 70 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(@"
                                <tr>
                                    <td>
                                        <input type=""checkbox"" id=""performanceGroup");
            
            #line 72 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode((int)type));
            
            #line 72 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\" name=\"performanceGroup");
            
            #line 72 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode((int)type));
            
            #line 72 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\" ");
            
            #line 72 "Scanning/PerformanceScanning/PerformanceActions.aspx"
             if (selectedValues.HasFlag(type)) {  __w.Write("checked=\"checked\""); } 
            
            #line default
            #line hidden
            
            #line 72 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(@"/>
                                    </td>
                                    <td>
                                        <label for=""performanceGroup");
            
            #line 75 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            // The label's for attribute matches the checkbox id written above, so clicking the
            // icon or the description toggles that checkbox.
            __w.Write(HttpUtility.HtmlEncode((int)type));
            
            #line 75 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\">\r\n                                            <table>\r\n                       " +
                    "                         <tbody>\r\n                                             " +
                    "       <tr>\r\n                                                        <td>\r\n  " +
                    "                                                          <img alt=\"\" src=\"");
            
            #line 80 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line 80 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("images/");
            
            #line 80 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            // The icon file name and the visible text both come from extension methods on the
            // metric type. Each is HTML-encoded.
            __w.Write(HttpUtility.HtmlEncode(type.GetIcon()));
            
            #line 80 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\" width=\"16\" height=\"16\"/>\r\n                                               " +
                    "         </td>\r\n                                                        <td>\r" +
                    "\n                                                            ");
            
            #line 83 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode(type.GetDescription()));
            
            #line 83 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\r\n                                                        </td>\r\n             " +
                    "                                       </tr>\r\n                                 " +
                    "           </tbody>\r\n                                            </table>\r\n" +
                    "                                        </label>\r\n                               " +
                    "     </td>\r\n                                </tr>\r\n                       " +
                    "     ");
            
            #line 89 "Scanning/PerformanceScanning/PerformanceActions.aspx"
             } 
            
            #line default
            #line hidden
            
            #line 89 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\r\n                        </tbody>\r\n                    </table>\r\n               " +
                    " </td>\r\n            </tr>\r\n            <tr>\r\n                <td>Scan Interva" +
                    "l</td>\r\n                <td>\r\n                    <input type=\"number\" name=" +
                    "\"intervalHours\" id=\"intervalHours\" min=\"0\" style=\"width: 60px;margin-right: 7p" +
                    "x\" value=\"");
            
            #line 94 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            // The stored interval is in minutes and is split into hours and minutes for the two
            // inputs. For an integral Interval of 135, the hours input shows 2 and the minutes
            // input shows 15.
            __w.Write(HttpUtility.HtmlEncode(PerformanceTarget.Interval / 60));
            
            #line 94 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\"/> Hours\r\n                    <input type=\"number\" name=\"intervalMin\" id=" +
                    "\"intervalMin\" min=\"0\" style=\"width: 60px;margin: 0 7px\" value=\"");
            
            #line 95 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode(PerformanceTarget.Interval % 60));
            
            #line 95 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            // The performanceScanTime div starts empty. The script's CalculateScanTime callback
            // fills it or hides it.
            __w.Write("\"/>Minutes\r\n                </td>\r\n            </tr>\r\n        </table>\r\n" +
                    "        <div class=\"rred\" id=\"performanceScanTime\"></div>\r\n    ");
            
            #line 98 "Scanning/PerformanceScanning/PerformanceActions.aspx"
        }
        
        /// <summary>
        /// Sets up the page: it turns off view state, applies culture, adds the form as the first
        /// parsed child and routes page rendering to __Render__control1. Because the form is added
        /// first, Controls[0] in the render method refers to it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(scanning_performancescanning_performanceactions_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl2);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes output only when the action query value is addperformancetarget or
        /// editperformancetarget, compared case-insensitively through ToLower, and the request is
        /// not a postback. In every other case the page body is empty, including the form.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 100 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            if (Request["action"].ToLower() == "addperformancetarget" || Request["action"].ToLower() == "editperformancetarget") {
                if (!IsPostBack) {
            
            #line default
            #line hidden
            
            #line 102 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            // targetType carries the integer group type. The ready handler uses it to find the
            // selector whose rel attribute equals it. The values 1, 2 and 3 on the radios and the
            // rel values on the selectors must stay in step.
            __w.Write("\r\n    <script type=\"text/javascript\">\r\n        var targetType = ");
            
            #line 103 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode((int)PerformanceTarget.TargetGroupType));
            
            #line 103 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            // Each handler is removed with off before it is bound with on, so running this script
            // again in the same document does not attach a second copy. swapAssetSelector disables
            // the inputs in every hidden selector. Browsers do not submit disabled controls, so
            // only the visible group choice is posted.
            __w.Write(@";

        $(document).ready(function () {
            var assetSelector = $("".assetSelector[rel='"" + targetType + ""']"");
            swapAssetSelector(assetSelector);
            if ($(""#selectedAssetsBox table tr"").length > 0) $(""#selectedAssetsBox"").show();            //hide empty asset table
        });

        $(document).off('change', '.targetGroupRbtn');
        $(document).on('change', '.targetGroupRbtn', function () {
            var assetSelectorId = $(this).attr(""ref"");
            var assetSelector = $(""#"" + assetSelectorId);
            swapAssetSelector(assetSelector);
        });

        function swapAssetSelector(assetSelector) {
            $("".assetSelector"").hide();
            $("".assetSelector input"").prop(""disabled"", true);
            $(""select.assetSelector"").prop(""disabled"", true);
            
            assetSelector.prop(""disabled"", false);
            assetSelector.find(""input"").prop(""disabled"", false);
            assetSelector.show(); 
        }

        $(document).off('click', '#addAssetsBtn');
        $(document).on('click', '#addAssetsBtn', function () {
            StandardAppendDialog(""");
            
            #line 130 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            // Opens the add-assets dialog from the deployment ScheduleActions page. The callback
            // reads that dialog's #tempSelectedAssets value, copies it into #selectedAssets and
            // rebuilds the table rows from it. It also rewrites #selectedAssetIds as a comma list,
            // or clears it and hides the box when nothing is selected.
            __w.Write(LS.General.PathPrefix());
            
            #line 130 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("deployment/ScheduleActions.aspx?action=addassets&selectedAssets&assettype=");
            
            #line 130 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode(-1));
            
            #line 130 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("&assettype=");
            
            #line 130 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode(11));
            
            #line 130 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\", \"Add Assets\", function(parameters) {\r\n                var selectedAssetTbl" +
                    " = $(\"#selectedAssetsTbl\");\r\n                selectedAssetTbl.empty();\r\n       " +
                    "         $(\"#selectedAssets\").val($(\"#tempSelectedAssets\").val());\r\n             " +
                    "   var selectedAssets = $(\"#tempSelectedAssets\").val() != \"\" ? JSON.parse($(\"#te" +
                    "mpSelectedAssets\").val()) : new Object();\r\n                if(Object.keys(selecte" +
                    "dAssets).length != 0){\r\n                    var assetIDs = new Array();\r\n          " +
                    "          $.each(Object.keys(selectedAssets),function () {\r\n                     " +
                    "   assetIDs.push(this.toString().replace(\"asset_\", \"\"));\r\n                        " +
                    "var assetData = selectedAssets[this].split(\'|||||\'); \r\n                        se" +
                    "lectedAssetTbl.append(\"<tr><td style=\'display:none\'>\"+this+\"</td><td style=\'width" +
                    ":16px\'><img src=\'");
            
            #line 145 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line 145 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("images/\" + assetData[0] + \"\' width=\'16\' height=\'16\' alt=\'\' align=\'absbottom");
            
            #line 145 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\'></td><td class=\'selected\'>\"+ assetData[1] +\"</td></tr>\");\r\n                 " +
                    "   });\r\n                    $(\"#selectedAssetIds\").val(assetIDs.join(\",\"));\r" +
                    "\n                    $(\"#selectedAssetsBox\").show();\r\n                }else" +
                    "{\r\n                    $(\"#selectedAssetIds\").val(\"\");\r\n                    $(\"" +
                    "#selectedAssetsBox\").hide();\r\n                }\r\n            });\r\n        });\r" +
                    "\n\r\n        $(document).off(\'change\', \'#assetGroupRbtn, #reportRbtn, #assetsRbtn, " +
                    "#intervalHours, #intervalMin\');\r\n        $(document).on(\'change\', \'#assetGroupR" +
                    "btn, #reportRbtn, #assetsRbtn, #intervalHours, #intervalMin\', function () {\r\n    " +
                    "        if ($(this).attr(\'id\') === \'intervalHours\' && $(this).val() == \'0\' && par" +
                    "seInt($(\'#intervalMin\').val()) < parseInt(\'");
            
            #line 169 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            // Sets a 15-minute floor. When hours is set to 0 and minutes is below 15, minutes is
            // raised to 15. For example, 0 hours and 10 minutes becomes 0 hours and 15 minutes.
            __w.Write(HttpUtility.HtmlEncode(15));
            
            #line 169 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\')) {\r\n                $(\'#intervalMin\').val(\'");
            
            #line 170 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode(15));
            
            #line 170 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(@"')
            }
            if ($(this).attr('id') === 'intervalMin' && parseInt($('#intervalHours').val()) == 0 && parseInt($(this).val()) < parseInt('");
            
            #line 173 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            // Applies the same floor when minutes is the field that changed and hours is 0.
            __w.Write(HttpUtility.HtmlEncode(15));
            
            #line 173 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("')) {\r\n                $(this).val(\'");
            
            #line 174 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write(HttpUtility.HtmlEncode(15));
            
            #line 174 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            // After clamping, the handler works out which group radio is checked and counts the
            // selected-asset rows. It then passes these, along with both dropdown values, to
            // performancescantimes, which posts only when both interval fields are non-empty.
            __w.Write(@"');
            }

            var isChecked = '';
            if(document.getElementById('assetGroupRbtn').checked) {
                isChecked = 'assetGroupRbtn';
            }else if (document.getElementById('reportRbtn').checked) {
                isChecked = 'reportRbtn';
            }else if (document.getElementById('assetsRbtn').checked) {
                isChecked = 'assetsRbtn';
            }
            var rowCount = $('#selectedAssetsTbl >tbody >tr').length;
            var reportName = reportDrp.value;
            var dynamicGroupName = assetGroupDrp.value;
            performancescantimes($(""#intervalHours"").val(), $(""#intervalMin"").val(), rowCount, reportName, dynamicGroupName, isChecked);
        });

        function performancescantimes(intervalHours, intervalMinutes, assetCount, reportName, dynamicGroupName, isChecked) {
            if (intervalHours !== """" && intervalMinutes !== """") {
                $.post(""");
            
            #line 196 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            // The estimate request goes to this same page with action=CalculateScanTime. The
            // response is parsed as JSON, and a non-empty ReturnObject shows the warning that the
            // scan may take longer than the interval. An empty ReturnObject hides the warning.
            __w.Write(LS.General.PathPrefix());
            
            #line 196 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("Scanning/PerformanceScanning/PerformanceActions.aspx?action=CalculateScanTime&hour" +
                    "s=\" + intervalHours + \"&minutes=\" + intervalMinutes + \"&assetcount=\" + assetCou" +
                    "nt + \"&reportName=\" + reportName + \"&assetGroup=\" + dynamicGroupName + \"&isChec" +
                    "ked=\" + isChecked, function (data) {\r\n                    var scanTime = JSON.pa" +
                    "rse(data);\r\n                    if (scanTime.ReturnObject !== \"\") {\r\n        " +
                    "                $(\"#performanceScanTime\").show();\r\n                        $" +
                    "(\"#performanceScanTime\").html(\"The estimated scan time is longer than the set sca" +
                    "nning interval. This could lead to unexpected results.\" );\r\n                    " +
                    "} else {\r\n                        $(\"#performanceScanTime\").hide();\r\n           " +
                    "         }\r\n                });\r\n            }\r\n\r\n        }\r\n    </script" +
                    ">\r\n    <style>\r\n        #selectedAssetsTbl {\r\n            border-spacing: 0;\r" +
                    "\n        }\r\n        #selectedAssetsTbl td {\r\n            padding: 5px;\r\n        " +
                    "}\r\n    </style>\r\n    ");
            
            #line 222 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            // Renders the form after the script and styles. This is the only place the form is
            // written, so it inherits the action and postback conditions above.
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line 222 "Scanning/PerformanceScanning/PerformanceActions.aspx"
            __w.Write("\r\n");
            
            #line 223 "Scanning/PerformanceScanning/PerformanceActions.aspx"
                }
            }
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(scanning_performancescanning_performanceactions_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 919230859;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
