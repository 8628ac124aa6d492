// Stand-in for the console's performance chart script (this file; the first commit does not hold it), which the asset
// performance pages (Asset/Performance) load: initPerformanceChart draws a metric's scanned values as a line chart with Chart.js
// and moment (both loaded by the main master), one line per series (a disk, an interface, "Total"), from startDate to endDate;
// `charts` holds each page's charts by metric. An interval button (1H ... 1M) stores the metric's chart interval
// (PerformanceActions.aspx, action SetChartInterval) and loads the metric's chart again (PerformanceChart.aspx).
var charts = {};

function initPerformanceChart(canvasId, data, options, startDate, endDate) {
    var colors = ['#1f77b4', '#ff7f0e', '#2ca02c', '#d62728', '#9467bd', '#8c564b', '#e377c2', '#7f7f7f', '#bcbd22', '#17becf'];
    var datasets = $.map(data, function (series, i) {
        return [{
            label: series.Identifier,
            data: $.map(series.Scans, function (p) { return [{ x: moment(p.ScanDateTime).valueOf(), y: p.Value }]; }),
            borderColor: colors[i % colors.length],
            backgroundColor: colors[i % colors.length],
            borderWidth: 1,
            pointRadius: 1,
            fill: false
        }];
    });
    var axis = function (extra) {
        return $.extend({ ticks: { color: window.chartTextColor }, grid: { color: window.chartGridColor } }, extra);
    };
    return new Chart(document.getElementById(canvasId), {
        type: 'line',
        data: { datasets: datasets },
        options: {
            animation: false,
            plugins: {
                title: { display: true, text: options.title, color: window.chartTextColor },
                legend: { labels: { color: window.chartTextColor } }
            },
            scales: {
                x: axis({
                    type: 'linear', min: startDate.getTime(), max: endDate.getTime(),
                    ticks: { color: window.chartTextColor, callback: function (value) { return moment(value).format('DD-MM HH:mm'); } }
                }),
                y: axis({ beginAtZero: true, suggestedMax: options.suggestedMaxY })
            }
        }
    });
}

$(document).on('click', '.chartContainer .chartInterval', function () {
    var container = $(this).closest('.chartContainer');
    var metric = container.data('metrictype');
    $.post('PerformanceActions.aspx', { action: 'SetChartInterval', MetricType: metric, chartInterval: $(this).data('value') }, function (result) {
        if (result.Error) { alert(result.Emsg); return; }
        $.get('PerformanceChart.aspx', { assetId: window.assetId, performanceMetricType: metric }, function (html) {
            if (charts[metric]) charts[metric].destroy();
            container.replaceWith(html);
        });
    }, 'json');
});
