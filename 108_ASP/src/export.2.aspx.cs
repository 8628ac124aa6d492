/*
 * Picks one exporter by the exact, case-sensitive value of the 'src' request parameter and passes
 * control to it. A missing or unrecognised value matches no case, so nothing is exported.
 */
using System;
using System.Web;
using System.IO.Compression;
using System.Web.Routing;


public partial class export : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Turns on validation of the request collections, so it has to come before reading
        // Request["src"]; input that ASP.NET judges dangerous then throws
        // HttpRequestValidationException when it is accessed.
        Request.ValidateInput();

        switch (Request["src"])
        {
            case "assetview":
                LS.AssetViewResultsExport.Export();
                break;
            case "assetviewcsv":
                LS.AssetViewResultsExport.ExportCsv();
                break;
            case "assetviewexcel":
                LS.AssetViewResultsExport.ExportExcel();
                break;
            case "elevationsettings":
                LS.ElevationManager.ExportSettings();
                break;
            case "websitemgt":
                LS.MANAGEMENT.Website.Export();
                break;                
            case "keys":
                Država.Run();
                break;
            case "scanlog":
                LS.ScanManager.ExportScanLog();
                break;
            case "tmspolicy":
                LS.RemediationJobsManager.ExportPolicy();
                break;
            case "approles":
                LS.AccessManager.ExportAppRoles();
                break;
        } 
    }
}
