/*
 * Renders the IoMT part of an asset summary page, but only when the medical-protocols feature
 * toggle is on and the inherited Type equals 248. First, if a scanning sensor or at least one
 * protocol is known, it writes a small table holding a sensor row and a protocol row. Then, if
 * IomtFields has entries, it writes a full-width table with an IoMT header and one row per field.
 * Construction and FrameworkInitialize use the same once-only static dependency setup and request
 * validation as the ChromeOS summary page.
 */
using System;
using System.Web;

namespace ASP {
public class asset_summary_iomt_aspx: global::Asset_Summary_Iomt, IHttpHandler {
    
    private static bool @__initialized;
    
    private static object @__fileDependencies;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public asset_summary_iomt_aspx() {
        this.AppRelativeVirtualPath = "~/Asset/Summary/Iomt.aspx";
        if (asset_summary_iomt_aspx.@__initialized == false) {
            string[] dependencies = new string[2];
            dependencies[0] = "~/Asset/Summary/Iomt.aspx";
            dependencies[1] = "~/Asset/Summary/Iomt.aspx.cs";
            asset_summary_iomt_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
            asset_summary_iomt_aspx.@__initialized = true;
        }
    }
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(asset_summary_iomt_aspx @__ctrl) {
        @__ctrl.EnableViewState = false;
        this.InitializeCulture();
        @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
    }
    
    private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
        if (Miletra.FeatureToggles.FeatureTogglesProvider.IsMedicalProtocolsEnabled && Type == 248) {
            // The scan-info table is opened only when at least one of its two rows will be
            // written, so it is never emitted empty.
            if (ScannedBy != null || Protocols.Count > 0) {
                @__w.Write("\r\n    <table id=\"iomtScanInfoTemp\">\r\n        <tbody>\r\n            ");
                
                if (ScannedBy != null) {
                    var sensorName = ScannedBy.SensorName; 
                    var sensorId = ScannedBy.SensorId.ToString(); 
                    // An empty Guid leaves Url null, so the sensor name is shown without a link;
                    // otherwise the link opens a report of that sensor's assets, with the id and
                    // name each URL-encoded.
                    var sensorUrl = ScannedBy.SensorId != Guid.Empty ? LS.General.PathPrefix() + "Report/report.aspx?det=Web50GetSensorAssets&@sensorid=" + HttpUtility.UrlEncode(sensorId) + "&title=Assets%20from%20sensor%20" + HttpUtility.UrlEncode(sensorName) : null; 
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
        Title = "Sensor",
        Data = sensorName,
        Url = sensorUrl,
    }));
                    @__w.Write("\r\n            ");
                }
                
                if (Protocols.Count > 0) {
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
        Title = Protocols.Count > 1 ? "Protocols" : "Protocol",
        Data = string.Join(", ", Protocols)
    }));
                    @__w.Write("\r\n            ");
                }
                
                @__w.Write("\r\n        </tbody>\r\n    </table>\r\n");
            }
        }
        
        // This table is independent of the scan-info table: it can appear without it, and it needs
        // IomtFields to be non-empty as well as the same toggle and Type test.
        if (Miletra.FeatureToggles.FeatureTogglesProvider.IsMedicalProtocolsEnabled && Type == 248 && IomtFields.Count > 0) {
            @__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"3\" cellspacing=\"1\" style=\"border-collapse: collapse\">\r\n        ");
            @__w.Write(LS.WS.AssetPageActions.MakeSummaryHeaderRow("IoMT", false, 2, "", "", "", "")); 
            @__w.Write("\r\n        ");
            
            // Each field's Name, Value and Icon become one row, written in list order.
            foreach(var row in IomtFields) {
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow {
                    Title = row.Name,
                    Data = row.Value,
                    Icon = row.Icon
                }));
                @__w.Write("\r\n        ");
            }
            
            @__w.Write("\r\n    </table>\r\n");
        }
    }
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.@__BuildControlTree(this);
        this.AddWrappedFileDependencies(asset_summary_iomt_aspx.@__fileDependencies);
        this.Request.ValidateInput();
    }
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetTypeHashCode() {
        return 2103191765;
    }
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override void ProcessRequest(HttpContext context) {
        base.ProcessRequest(context);
    }
}
}
