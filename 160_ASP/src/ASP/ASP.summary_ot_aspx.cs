/*
 * Renders an OT summary for an asset, and only when a feature toggle is on, Type equals 296 and
 * DsOt holds at least one row; otherwise it writes nothing. The first table shows a header, then
 * component type, route and part number from the first DsOt row, each only when its column text is
 * non-empty, then one row for each key/value pair in DsOtExtendedInfo. A second table shows
 * sensor, target, protocol and port. For each of these it prefers the OtScannedBy object when that
 * is set and falls back to DsOt columns when it is not. Every row is built by passing an
 * AssetSummaryRow to MakeSummaryRow, and the setup order matches the Antiviruses page.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Serves the OT summary page as an HTTP handler; DsOt, DsOtExtendedInfo, Type and OtScannedBy
    /// come from the Asset_Summary_Ot base class.
    /// </summary>
    public class asset_summary_ot_aspx : Asset_Summary_Ot, System.Web.IHttpHandler {
        /// <summary>
        /// Static flag, so the dependency list below is built once for every instance in the
        /// application domain.
        /// </summary>
        private static bool @__initialized;
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public asset_summary_ot_aspx() {
            base.AppRelativeVirtualPath = "~/Asset/Summary/Ot.aspx";
            if ((@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/Asset/Summary/Ot.aspx";
                dependencies[1] = "~/Asset/Summary/Ot.aspx.cs";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(@asset_summary_ot_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(@System.Web.UI.HtmlTextWriter @__w, @System.Web.UI.Control parameterContainer) {
            
            // The row count is tested last, and every later DsOt.Rows[0] access relies on it; when
            // any of the three conditions fails, the page output is empty.
            if (Miletra.FeatureToggles.FeatureTogglesProvider.IsSyncOtDataToClassicEnabled && Type == 296 && DsOt.Rows.Count > 0) {
                   __w.Write("\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"3\" cellspacing=\"1\" style=\"border-collapse: collapse\"" +
                        ">\r\n        ");
                    
                #line 10 ".\Summary\Ot.aspx"
                __w.Write(LS.WS.AssetPageActions.MakeSummaryHeaderRow("OT"));
                
                #line default
                #line hidden
                __w.Write("\r\n        ");
                
                #line 11 ".\Summary\Ot.aspx"
// A DBNull cell turns into an empty string, which skips the row. The stored integer is cast to
// OtComponentType, so a value with no named member shows as its digits, for example "7".
if (!string.IsNullOrEmpty(DsOt.Rows[0]["OtComponentType"].ToString()))
            {
                
                #line default
                #line hidden
                __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
                    Title = "Component type",
                    Data = ((LS.Enums.OtComponentType)LS.Utils.FixDbNull<int>(DsOt.Rows[0]["OtComponentType"])).ToString(),
                    Icon = "hardware.gif"
                }));
                
                #line 16 ".\Summary\Ot.aspx"
__w.Write("\r\n        ");
                
                #line default
                #line hidden
            }
                
                #line 17 ".\Summary\Ot.aspx"
// Follows the same empty-text test as the component type, but shows the route text as it is,
// without an enum cast.
if (!string.IsNullOrEmpty(DsOt.Rows[0]["OTMainModuleRoute"].ToString()))
            {
                
                #line default
                #line hidden
                __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
                    Title = "Route",
                    Data = LS.Utils.FixDbNull<string>(DsOt.Rows[0]["OTMainModuleRoute"]),
                    Icon = "cluster16.png"
                }));
                
                #line 22 ".\Summary\Ot.aspx"
__w.Write("\r\n        ");
                
                #line default
                #line hidden
            }
                
                #line 23 ".\Summary\Ot.aspx"
// The part number row is shown only when the OtPartNumber column has text.
if (!string.IsNullOrEmpty(DsOt.Rows[0]["OtPartNumber"].ToString()))
            {
                
                #line default
                #line hidden
                __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
                    Title = "Part number",
                    Data = LS.Utils.FixDbNull<string>(DsOt.Rows[0]["OtPartNumber"]),
                    Icon = "sort-number.png"
                }));
                
                #line 28 ".\Summary\Ot.aspx"
__w.Write("\r\n        ");
                
                #line default
                #line hidden
            }

                // Each extended-info row becomes a summary row with its Key as the title and its
                // Value as the data, all with the same services icon.
                if (DsOtExtendedInfo.Rows.Count > 0)
                {
                    foreach (DataRow row in DsOtExtendedInfo.Rows)
                    {
                
                #line default
                #line hidden
                __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
                    Title = row["Key"].ToString(),
                    Data = row["Value"].ToString(),
                    Icon = "services.png"
                }));
                
                #line 34 ".\Summary\Ot.aspx"
__w.Write("\r\n            ");
                
                #line default
                #line hidden
                    }
                }
                
                #line default
                #line hidden
                // Closes the details table and opens the scan-info table with id otScanInfoTemp,
                // whose body gets the sensor rows below.
                __w.Write("\r\n    </table>\r\n\r\n    <table id=\"otScanInfoTemp\">\r\n        <tbody>\r\n            ");
                
                #line 39 ".\Summary\Ot.aspx"
// The scan section appears when OtScannedBy is set or the row has a scan target name; otherwise
// the second table is written empty.
if (OtScannedBy != null || !string.IsNullOrEmpty(LS.Utils.FixDbNull<string>(DsOt.Rows[0]["OtScanTargetName"])))
            {
                var sensorName = OtScannedBy == null ? DsOt.Rows[0]["OtSensorName"].ToString() : OtScannedBy.SensorName;
                // The null-conditional call gives a null sensorId when the cell is null, and the
                // null leads to no link in the next step.
                var sensorId = OtScannedBy == null ? DsOt.Rows[0]["OtSensorId"]?.ToString() : OtScannedBy.SensorId.ToString();

                // The sensor link is left out when sensorId is empty or equals the all-zero GUID
                // text. Otherwise the sensor id and name are URL-encoded into a report query, so a
                // name such as "Line A" becomes "Line+A".
                var linkUrl = string.IsNullOrEmpty(sensorId) || sensorId == Guid.Empty.ToString()
                    ? null
                    : LS.General.PathPrefix() + $"Report/report.aspx?det=Web50GetSensorAssets&@sensorid={HttpUtility.UrlEncode(sensorId)}&title=Assets%20from%20sensor%20{HttpUtility.UrlEncode(sensorName)}";
                
                #line default
                #line hidden
                __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
                    Title = "Sensor",
                    Data = sensorName,
                    Url = linkUrl
                }));
                
                #line 45 ".\Summary\Ot.aspx"
__w.Write("\r\n                ");
                
                #line default
                #line hidden
                // Like the sensor row, the target comes from OtScannedBy when it is set and from
                // the DsOt column when it is not.
                __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
                    Title = "Target",
                    Data = OtScannedBy == null ? DsOt.Rows[0]["OtScanTargetName"].ToString() : OtScannedBy.ScanTargetName
                }));
                
                #line 51 ".\Summary\Ot.aspx"
__w.Write("\r\n                ");
                
                #line default
                #line hidden
                __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
                    Title = "Protocol",
                    Data = OtScannedBy == null ? DsOt.Rows[0]["OtProtocolName"].ToString(): OtScannedBy.ProtocolName
                }));
                
                #line 56 ".\Summary\Ot.aspx"
__w.Write("\r\n                ");
                
                #line default
                #line hidden
                // When OtScannedBy is set, the port is its Port value turned into text; otherwise
                // it is the raw OtPort column text.
                __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
                    Title = "On Port",
                    Data = OtScannedBy == null ? DsOt.Rows[0]["OtPort"].ToString(): OtScannedBy.Port.ToString()
                }));
                
                #line 60 ".\Summary\Ot.aspx"
__w.Write("\r\n            ");
                
                #line default
                #line hidden
            }

                // Closes the scan-info table; it sits inside the outer condition, so both tables
                // appear together or not at all.
                __w.Write("\r\n        </tbody>\r\n    </table>\r\n");
}
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Runs the base setup first and then builds the control tree, so the render delegate
            // is set before any output is written.
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Runs ASP.NET request validation on this page's incoming input collections.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 152256275;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Adds nothing to the base page's request processing.
            base.ProcessRequest(context);
        }
    }
}
