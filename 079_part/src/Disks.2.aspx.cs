/*
 * Renders an asset's disk performance page through a master page, writing raw HTML from two render
 * delegates. FrameworkInitialize binds RenderHead to the "assethead" placeholder and RenderDetail
 * to "assetdetail", and both run only when the page renders. RenderHead loads the chart script and
 * stylesheet and sets browser globals for the asset id and theme colours. RenderDetail writes the
 * asset menu and the last-scan page, then a licence error, one executed chart page per entry of
 * MetricsToRender, or a no-data notice.
 */
using System.Linq;
using System.Web;
using System.Web.UI;
using LS;
using LS.Models.Assets;
using LS.Models.PerformanceCounters;
using LS.WS;
using Enums = LS.Enums;

public partial class Asset_Performance_Disks
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        // MasterPageFile may only be set up to PreInit, and FrameworkInitialize runs before the
        // page events, so it can be set here.
        MasterPageFile = "~/asset.master";
        EnableViewState = false;
        InitializeCulture();
        // The keys must match ContentPlaceHolder IDs in asset.master; each delegate writes that
        // placeholder's whole content.
        AddContentTemplate("assethead", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderHead)));
        AddContentTemplate("assetdetail", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderDetail)));
        // Turns on request validation, so later reads of request values such as AssetID throw on
        // markup-like input.
        Request.ValidateInput();
    }

    private void RenderHead(HtmlTextWriter writer, Control container)
    {
        string prefix = General.PathPrefix();
        // Appending the version as a query string gives the assets new URLs after each new web
        // version, so the browser does not reuse stale cached copies.
        string version = HttpUtility.HtmlEncode(General.GetWebversion(false));
        bool darkMode = LS.User.Current().DarkMode;

        writer.Write("\r\n    <script type=\"text/javascript\" src=\"" + prefix + "js/performanceChart.js?" + version + "\"></script>");
        writer.Write("\r\n    <link rel=\"stylesheet\" href=\"" + prefix + "css/performanceChart.css?" + version + "\"/>");
        // The nonce must equal the one in the Content-Security-Policy header, or the browser
        // refuses to run this inline script.
        writer.Write("\r\n    <script nonce=\"" + HttpUtility.HtmlEncode(SecurityHeaders.ContentSecurityPolicyNonce()) + "\" type=\"text/javascript\">");
        // No quotes are added, so the value must form a valid JavaScript literal on its own.
        writer.Write("\r\n        window.assetId = " + HttpUtility.HtmlEncode(AssetId) + ";");
        writer.Write("\r\n        window.chartTextColor = '" + HttpUtility.HtmlEncode(darkMode ? "white" : "black") + "';");
        writer.Write("\r\n        window.chartGridColor = '" + HttpUtility.HtmlEncode(darkMode ? "#4e4d4c" : "#C1C1C1") + "';");
        writer.Write("\r\n    </script>\r\n");
    }

    private void RenderDetail(HtmlTextWriter writer, Control container)
    {
        string prefix = General.PathPrefix();

        writer.Write("\r\n<table width=\"100%\" class=\"lijntje\">\r\n    <tr><td>\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n  <tr>\r\n    <td><table border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n      <tr>");
        foreach (AssetMenuItem item in MenuItems)
        {
            writer.Write("\r\n                <td class=\"left\" valign=\"middle\">");
            writer.Write("\r\n\t\t\t\t\t<img src=\"" + prefix + "images/" + item.Image + "\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\"/> ");
            writer.Write("\r\n\t\t\t\t\t<a href=\"" + item.Link + "\" class=\"" + item.Classname + "\">" + HttpUtility.HtmlEncode(item.Title) + "</a>&nbsp;");
            writer.Write("\r\n                </td>");
        }
        writer.Write("\r\n      </tr>\r\n    </table></td>\r\n  </tr>\r\n</table>\r\n</td></tr>\r\n</table>\r\n");

        // Server.Execute writes the last-scan page's output into the current response, passing the
        // requested asset id and this page's fixed metric number.
        Server.Execute(prefix + "Asset/Performance/LastScan.aspx?assetId=" + Request["AssetID"] + "&metric=" + 3968);

        writer.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\" id=\"softtbl\">\r\n    <tr>");
        writer.Write("\r\n    <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"white-space: nowrap;\"><strong><span class=\"stippel\"><img src=\"" + prefix + "images/drives.png\" hspace=\"1\" align=\"absbottom\" /></span>Disks </strong></td>");
        writer.Write("\r\n  </tr>\r\n</table>\r\n");

        // Without licence access the feature error page takes the place of the charts and
        // rendering stops; the feature number is 24 when AssetType is -1 and 36 otherwise.
        if (!License.HasAccessToFeatures())
        {
            writer.Write("\r\n        <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n            <tr>\r\n                <td>\r\n");
            Server.Execute(prefix + "FeatureError.aspx?assetpage=1&feature=" + (AssetType == -1 ? 24 : 36));
            writer.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n");
            return;
        }

        // Flattens two levels of Scans across every metric; charts are drawn if any inner scan
        // exists, so metrics whose scan groups are all empty lead to the notice.
        if (MetricData.Values.SelectMany(x => x.Scans).SelectMany(x => x.Scans).ToList().Any())
        {
            foreach (Enums.PerformanceMetricType type in MetricsToRender)
            {
                // Each executed chart page emits its own script and container for one metric type,
                // passed as its integer value along with the URL-encoded asset id.
                base.Server.Execute("PerformanceChart.aspx?assetId=" + HttpUtility.UrlEncode(Request["assetId"]) + "&performanceMetricType=" + (int)type);
            }
        }
        else
        {
            writer.Write("\r\n            <div class=\"infoBlock\" style=\"margin-left: 5px\">");
            writer.Write("\r\n                <table><tr><td><img src=\"" + prefix + "images/lightbulb_new.png\" alt=\"info\"/></td>");
            writer.Write("<td>There is currently no performance data available. To scan this asset's performance you can add it to a performance target <a href=\"" + prefix + "Scanning/PerformanceScanning\">here</a>.</td></tr></table>");
            writer.Write("\r\n            </div>\r\n");
        }
    }
}
