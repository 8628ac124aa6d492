/*
 * Renders a single performance chart as an HTML fragment with no master page, writing its entire
 * output from the one RenderChart delegate. It emits a document-ready script that builds the chart
 * from serialized scans over a time window taken from the chart settings, then the markup that
 * script targets: interval buttons, a canvas and a statistics table. The enum name of MetricType
 * prefixes the element ids and its number keys the global charts entry and data-metrictype, so
 * script and markup must agree on both strings.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS;
using LS.WS;
using Newtonsoft.Json;

public partial class Asset_Performance_PerformanceChart
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        EnableViewState = false;
        InitializeCulture();
        // Rendering is handed entirely to RenderChart, which writes the complete output of this
        // page.
        SetRenderMethodDelegate(RenderChart);
        Request.ValidateInput();
    }

    private void RenderChart(HtmlTextWriter writer, Control container)
    {
        // HtmlEncode(object) uses the enum's ToString, giving the member name for the ids; the
        // cast gives the numeric value.
        string metricName = HttpUtility.HtmlEncode(MetricType);
        string metricNumber = HttpUtility.HtmlEncode((long)MetricType);

        writer.Write("\r\n<script nonce=\"" + HttpUtility.HtmlEncode(SecurityHeaders.ContentSecurityPolicyNonce()) + "\">");
        writer.Write("\r\n    $(document).ready(function () {");
        // The interval is in hours, matching the button data-value attributes below; for example
        // 168 marks the 1W button as selected.
        writer.Write("\r\n        var interval = " + HttpUtility.HtmlEncode(Chart.Settings.ChartInterval) + ";");
        writer.Write("\r\n        /* Append timezone info to the database times, because chart.js will otherwise convert these presumed (by chart.js) UTC datetimes to browser locale timezone */");
        writer.Write("\r\n        var dateText = new moment().format();");
        // moment's default format ends with the offset, for example "+02:00", so the last six
        // characters are the browser's UTC offset.
        writer.Write("\r\n        var timezone = dateText.substring(dateText.length - 6);");
        // The round-trip "O" string has that offset appended, so the browser reads the time as its
        // own local wall time.
        writer.Write("\r\n        var startDate = moment('" + HttpUtility.HtmlEncode(Chart.Settings.ChartStartDateTime.ToString("O")) + "' + timezone, moment.ISO_8601);");
        writer.Write("\r\n        var endDate = moment('" + HttpUtility.HtmlEncode(Chart.Settings.ReferenceDate.ToString("O")) + "' + timezone, moment.ISO_8601);");
        // Scans are embedded as a Json.NET literal, so the chart data arrives inline with the
        // page.
        writer.Write("\r\n        var data = " + JsonConvert.SerializeObject(Chart.Scans) + ";");
        // A "%" unit suggests 100 as the Y maximum; any other unit passes undefined and leaves the
        // scale to the chart.
        writer.Write("\r\n        var chart = initPerformanceChart(\"" + metricName + "Chart\", data, { title : \"" + HttpUtility.HtmlEncode(Chart.Settings.ChartName) + "\" , suggestedMaxY: " + HttpUtility.HtmlEncode(PerformanceMetric.Unit == "%" ? "100" : "undefined") + "}, startDate.toDate(), endDate.toDate());");
        // charts must already exist as a global; keying by metric number lets several charts on
        // one page keep separate entries.
        writer.Write("\r\n        charts[" + metricNumber + "] = chart;");
        // The emitted selector joins the interval into the attribute match on the client, marking
        // the button whose data-value equals it.
        writer.Write("\r\n        $(\"#" + metricName + "Container .chartInterval[data-value='\" + interval + \"']\").addClass(\"selected\");");
        writer.Write("\r\n    });\r\n</script>");

        // The container id and the canvas id below are the ones the script above looks up.
        writer.Write("\r\n<div id=\"" + metricName + "Container\" class=\"chartContainer\" data-metrictype=\"" + metricNumber + "\">");
        writer.Write("\r\n    <div style=\"display: inline-block; vertical-align: top;\" class=\"chartBlock\" >");
        writer.Write("\r\n        <div class=\"chartIntervalContainer\">");
        writer.Write("\r\n            <span class=\"btn chartInterval\" data-value=\"1\">1H</span>");
        writer.Write("\r\n            <span class=\"btn chartInterval\" data-value=\"24\">1D</span>");
        writer.Write("\r\n            <span class=\"btn chartInterval\" data-value=\"168\">1W</span>");
        writer.Write("\r\n            <span class=\"btn chartInterval\" data-value=\"336\">2W</span>");
        writer.Write("\r\n            <span class=\"btn chartInterval\" data-value=\"720\">1M</span>");
        writer.Write("\r\n        </div>");
        writer.Write("\r\n        <canvas id=\"" + metricName + "Chart\"></canvas>");
        writer.Write("\r\n    </div>");
        writer.Write("\r\n    <div style=\"display: inline-block; vertical-align: top;\" class=\"chartStatistics\">");

        // One statistics entry gives a three-row table without a key column; several give a headed
        // table with one row per key; none leaves the statistics block empty.
        if (Chart.Statistics.Count == 1)
        {
            writer.Write("\r\n        <table>");
            foreach (var statistic in Chart.Statistics)
            {
                writer.Write("\r\n                <tr><th style=\"padding-right: 4px\">Minimum</th><td>" + HttpUtility.HtmlEncode(statistic.Value.Minimum) + "</td></tr>");
                writer.Write("\r\n                <tr><th style=\"padding-right: 4px\">Maximum</th><td>" + HttpUtility.HtmlEncode(statistic.Value.Maximum) + "</td></tr>");
                writer.Write("\r\n                <tr><th style=\"padding-right: 4px\">95 Percentile</th><td>" + HttpUtility.HtmlEncode(statistic.Value.Percentile95) + "</td></tr>");
            }
            writer.Write("\r\n        </table>");
        }
        else if (Chart.Statistics.Count > 1)
        {
            writer.Write("\r\n            <table>");
            writer.Write("\r\n                <thead>");
            writer.Write("\r\n                <tr>");
            writer.Write("\r\n                    <th></th>");
            writer.Write("\r\n                    <th style=\"padding-right: 10px\">Minimum</th>");
            writer.Write("\r\n                    <th style=\"padding-right: 10px\">Maximum</th>");
            writer.Write("\r\n                    <th style=\"padding-right: 10px\">95 Percentile</th>");
            writer.Write("\r\n                </tr>");
            writer.Write("\r\n                </thead>");

            // Total sorts last, matched case-insensitively; other keys follow default string
            // order, so Total, C:, D: come out as C:, D:, Total.
            var ordered = Chart.Statistics
                .OrderBy(x => string.Equals(x.Key, "Total", StringComparison.InvariantCultureIgnoreCase) ? 1 : 0)
                .ThenBy(x => x.Key);
            foreach (var statistic in ordered)
            {
                writer.Write("\r\n                    <tr>");
                writer.Write("\r\n                        <td>" + HttpUtility.HtmlEncode(statistic.Key) + "</td>");
                writer.Write("\r\n                        <td>" + HttpUtility.HtmlEncode(statistic.Value.Minimum) + "</td>");
                writer.Write("\r\n                        <td>" + HttpUtility.HtmlEncode(statistic.Value.Maximum) + "</td>");
                writer.Write("\r\n                        <td>" + HttpUtility.HtmlEncode(statistic.Value.Percentile95) + "</td>");
                writer.Write("\r\n                    </tr>");
            }
            writer.Write("\r\n            </table>");
        }

        // Closes the statistics block and the chart container opened above.
        writer.Write("\r\n    </div>\r\n</div>\r\n");
    }
}
