using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Controls_chart
{
    protected HtmlForm WidgetForm;
    protected RadioButtonList charttype;
    protected DropDownList report;
    protected TextBox txtshowtop;
    protected TextBox txtheight;
    protected CheckBox chkdatatable;
    protected CheckBox chkShowlegend;
    protected DropDownList drplegendposition;
    protected TextBox txtLegendFontSize;
    protected TextBox txtAxisFontSize;
    protected Button save;
    protected DataGrid tabledata;

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        BuildControlTree();
    }

    private T Skinned<T>(T control) where T : Control
    {
        control.ApplyStyleSheetSkin(this);
        return control;
    }

    private static string Tr(string text)
    {
        return LS.Tr.Do(text, LS.Tr.TranslationEncoding.Html);
    }

    private TextBox CreateNumberBox(string id)
    {
        TextBox box = Skinned(new TextBox());
        box.Width = Unit.Percentage(100);
        box.ID = id;
        box.Attributes["style"] = "width: 40px;";
        return box;
    }

    private void BuildControlTree()
    {
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();

        WidgetForm = new HtmlForm();
        WidgetForm.Attributes["class"] = "frmwidget";
        WidgetForm.ID = "WidgetForm";
        WidgetForm.Target = "frmwidget";

        charttype = Skinned(new RadioButtonList());
        charttype.ID = "charttype";
        charttype.RepeatDirection = RepeatDirection.Horizontal;
        charttype.Width = Unit.Pixel(380);
        charttype.RepeatColumns = 5;

        report = Skinned(new DropDownList());
        report.ID = "report";

        txtshowtop = CreateNumberBox("txtshowtop");
        txtshowtop.Attributes["Class"] = "number required";

        txtheight = CreateNumberBox("txtheight");

        chkdatatable = Skinned(new CheckBox());
        chkdatatable.Text = "Show data table";
        chkdatatable.ID = "chkdatatable";

        chkShowlegend = Skinned(new CheckBox());
        chkShowlegend.Text = "Show legend";
        chkShowlegend.ID = "chkShowlegend";

        drplegendposition = Skinned(new DropDownList());
        drplegendposition.ID = "drplegendposition";
        drplegendposition.Items.Add(new ListItem("Top", "n"));
        drplegendposition.Items.Add(new ListItem("Right", "e"));
        drplegendposition.Items.Add(new ListItem("Bottom", "s"));
        drplegendposition.Items.Add(new ListItem("Left", "w"));

        txtLegendFontSize = CreateNumberBox("txtLegendFontSize");
        txtLegendFontSize.Attributes["Class"] = "number required";
        txtLegendFontSize.Attributes["min"] = "9";
        txtLegendFontSize.Attributes["max"] = "20";

        txtAxisFontSize = CreateNumberBox("txtAxisFontSize");
        txtAxisFontSize.Attributes["Class"] = "number required";
        txtAxisFontSize.Attributes["min"] = "9";
        txtAxisFontSize.Attributes["max"] = "14";

        save = Skinned(new Button());
        save.CssClass = "widgetssavebutton chartSubmit";
        save.ID = "save";

        WidgetForm.Controls.Add(charttype);
        WidgetForm.Controls.Add(report);
        WidgetForm.Controls.Add(txtshowtop);
        WidgetForm.Controls.Add(txtheight);
        WidgetForm.Controls.Add(chkdatatable);
        WidgetForm.Controls.Add(chkShowlegend);
        WidgetForm.Controls.Add(drplegendposition);
        WidgetForm.Controls.Add(txtLegendFontSize);
        WidgetForm.Controls.Add(txtAxisFontSize);
        WidgetForm.Controls.Add(save);
        WidgetForm.SetRenderMethodDelegate(RenderWidgetForm);

        tabledata = Skinned(new DataGrid());
        tabledata.ID = "tabledata";
        tabledata.CssClass = "configtable";
        tabledata.Width = Unit.Percentage(100);

        Controls.Add(WidgetForm);
        Controls.Add(tabledata);
        SetRenderMethodDelegate(RenderPage);
    }

    private static void WriteFieldRow(HtmlTextWriter w, string label, Control field, string suffix)
    {
        w.Write("<tr>\r\n<td>" + label + "</td>\r\n<td>");
        field.RenderControl(w);
        w.Write(suffix + "</td>\r\n</tr>\r\n");
    }

    private void RenderWidgetForm(HtmlTextWriter w, Control container)
    {
        w.Write("\r\n<div class=\"editpanel\" style=\"display: none\">\r\n<table width=\"100%\">\r\n");

        w.Write("<tr>\r\n<td width=\"68\"> " + Tr("Chart") + ":</td>\r\n<td>\r\n");
        charttype.RenderControl(w);
        w.Write("\r\n</td>\r\n</tr>\r\n");

        WriteFieldRow(w, Tr("Report") + ":", report, "");
        WriteFieldRow(w, Tr("Show top") + ":", txtshowtop, "");
        WriteFieldRow(w, Tr("Height") + ":", txtheight, "&nbsp;(" + Tr("auto/px") + ")");

        w.Write("<tr>\r\n<td colspan=\"2\">");
        chkdatatable.RenderControl(w);
        w.Write("</td>\r\n</tr>\r\n");

        w.Write("<tr>\r\n<td colspan=\"2\">");
        chkShowlegend.RenderControl(w);
        w.Write("\r\n");
        drplegendposition.RenderControl(w);
        w.Write("\r\n</td>\r\n</tr>\r\n");

        WriteFieldRow(w, "<span style=\"white-space: nowrap;\">Legend font size:</span>", txtLegendFontSize, "(px)");
        WriteFieldRow(w, "<span style=\"white-space: nowrap;\">Axis font size:</span>", txtAxisFontSize, "(px)");

        w.Write("</table>\r\n");
        save.RenderControl(w);
        w.Write("\r\n</div>\r\n");
    }

    private void RenderPage(HtmlTextWriter w, Control container)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        RenderStyles(w);

        if (ViewModel.Error == "")
        {
            RenderScript(w);
        }

        w.Write("\r\n<div class=\"dragbox-content\" id=\"widget" + Convert.ToString(TabControlID) + "\">\r\n");
        WidgetForm.RenderControl(w);
        w.Write("\r\n");

        if (ViewModel.Error != "")
        {
            w.Write("<span class=\"rred\">" + HttpUtility.HtmlEncode(ViewModel.Error) + "</span>\r\n");
        }
        else
        {
            RenderChartArea(w);
        }

        w.Write("\r\n</div>\r\n");
    }

    private void RenderStyles(HtmlTextWriter w)
    {
        string id = Convert.ToString(TabControlID);
        string legendFontSize = HttpUtility.HtmlEncode(ViewModel.LegendFontSize);
        int legendMaxHeight = (ViewModel.Height < 50 ? 50 : ViewModel.Height) - 20;
        string legendMarginTop = HttpUtility.HtmlEncode(7d - Math.Round((double)(ViewModel.LegendFontSize / 4)));

        w.Write("\r\n<style type=\"text/css\">\r\n");
        w.Write("#tabledata tr:first-child { font-weight: bold; background-color: var(--border-secondary); }\r\n");
        w.Write("#tabledata { margin-bottom: 5px; }\r\n");
        w.Write("#tabledata tr:nth-child(2n) { background-color: var(--surface-muted); }\r\n");
        w.Write("#legend" + id + " { overflow-x: hidden; overflow-y: auto; max-height: " + legendMaxHeight
            + "px; border: solid 1px #cccccc; padding: 5px; font-size: " + legendFontSize + "px; }\r\n");
        w.Write("#legend" + id + " td { padding-bottom: 5px; }\r\n");
        w.Write("#legend" + id + " span { display: inline-block; width: 40px; height: " + legendFontSize
            + "px; margin-top: " + legendMarginTop + "px; margin-right: 2px; }\r\n");
        w.Write("#chart" + id + " { height:" + (ViewModel.Height - 20) + "px; min-height: 200px; margin: 10px 0px; }\r\n");
        w.Write("#charttype td, #charttype label { display: inline-flex; align-items: center; }\r\n");
        w.Write("</style>\r\n");
    }

    private void RenderScript(HtmlTextWriter w)
    {
        string id = Convert.ToString(TabControlID);
        string chartType = ViewModel.ChartTypeSelected;
        bool isRound = chartType == "pie" || chartType == "doughnut";
        bool isTreemap = chartType == "treemap";
        DataTable data = ViewModel.Data;

        w.Write("\r\n<script type=\"text/javascript\">\r\n$(document).ready(function () {\r\n");
        w.Write("$('#WTitle" + id + "', window.top.document).text(\""
            + LS.Tr.Do("Chart", LS.Tr.TranslationEncoding.JavaScript) + ": "
            + HttpUtility.JavaScriptStringEncode(ViewModel.Title) + "\");\r\n\r\n");

        w.Write("var winhei = $(window).height() - 70;\r\n");
        w.Write("if ($('#chart" + id + "').height() >= winhei) $('#chart" + id + "').height(winhei);\r\n\r\n");

        w.Write("var lineColors = [];\r\n");
        if (ViewModel.CustomColors.Any())
        {
            foreach (string color in ViewModel.CustomColors)
            {
                w.Write("lineColors.push('" + HttpUtility.HtmlEncode(color) + "');\r\n");
            }
        }
        else
        {
            w.Write("lineColors = graphLineColors;\r\n");
        }

        w.Write("\r\nvar pieDataList = [];\r\nvar labels = [];\r\n");
        if (isRound || isTreemap)
        {
            for (int column = 1; column < data.Columns.Count; column++)
            {
                foreach (DataRow row in data.Rows)
                {
                    w.Write("pieDataList.push('" + HttpUtility.HtmlEncode(row[column].ToString()) + "');\r\n");
                    string label = HttpUtility.JavaScriptStringEncode(row[0].ToString());
                    if (!isTreemap)
                    {
                        label += " - " + HttpUtility.HtmlEncode(data.Columns[column].ColumnName);
                    }
                    w.Write("labels.push('" + label + "');\r\n");
                }
            }
        }
        else
        {
            for (int rowIndex = 0; rowIndex < data.Rows.Count; rowIndex++)
            {
                w.Write("labels.push('" + HttpUtility.JavaScriptStringEncode(data.Rows[rowIndex][0].ToString()) + "');\r\n");
            }
        }

        w.Write("\r\nfunction getLineColor(bgIndex) {\r\n    return lineColors[bgIndex.index];\r\n}\r\n\r\n");
        w.Write("var ctx = document.getElementById('chart" + id + "').getContext('2d');\r\n\r\n");

        if (isTreemap)
        {
            RenderTreemapChart(w, id);
        }
        else
        {
            RenderStandardChart(w, id, chartType, isRound);
        }

        w.Write("\r\n$(document).off('click', '#widget" + id + " label');\r\n");
        w.Write("$(document).on('click', '#widget" + id + " label', function () {\r\n"
            + "    var prev = $(this).prev();\r\n"
            + "    if (prev.attr('type') == 'radio' || prev.attr('type') == 'checkbox') {\r\n"
            + "        prev.trigger('click');\r\n"
            + "    }\r\n"
            + "});\r\n");
        w.Write("});\r\n</script>\r\n");
    }

    private void RenderTreemapChart(HtmlTextWriter w, string id)
    {
        string axisFontSize = HttpUtility.HtmlEncode(ViewModel.AxisFontSize);

        w.Write("var myChart = new Chart(ctx, {\r\n"
            + "    plugins: [htmlLegendPlugin],\r\n"
            + "    type: 'treemap',\r\n"
            + "    data: {\r\n"
            + "        datasets: [\r\n"
            + "            {\r\n"
            + "                tree: pieDataList,\r\n"
            + "                borderColor: '#eeeeee',\r\n"
            + "                borderWidth: 1,\r\n"
            + "                spacing: 0,\r\n"
            + "                backgroundColor: (bgIndex) => getLineColor(bgIndex),\r\n"
            + "                labels: {\r\n"
            + "                    align: 'left',\r\n"
            + "                    display: true,\r\n"
            + "                    formatter(ctx) {\r\n"
            + "                        let sum = 0;\r\n"
            + "                        pieDataList.map(data => {\r\n"
            + "                            sum += parseInt(data) || 0;\r\n"
            + "                        });\r\n"
            + "                        let percentage = ((parseInt(pieDataList[ctx.index])) * 100 / sum).toFixed(2);\r\n"
            + "                        if (percentage >= 1) {\r\n"
            + "                            return [labels[ctx.index], percentage + \"%\"];\r\n"
            + "                        }\r\n"
            + "                        return '';\r\n"
            + "                    },\r\n"
            + "                    color: ['white'],\r\n"
            + "                    hoverColor: ['white'],\r\n"
            + "                    font: [{ size: " + axisFontSize + ", weight: 'bold' }],\r\n"
            + "                    position: 'top'\r\n"
            + "                }\r\n"
            + "            }\r\n"
            + "        ],\r\n"
            + "    },\r\n"
            + "    options: {\r\n"
            + "        plugins: {\r\n"
            + "            tooltip: {\r\n"
            + "                callbacks: {\r\n"
            + "                    label: (ctx) => {\r\n"
            + "                        let sum = 0;\r\n"
            + "                        pieDataList.map(data => {\r\n"
            + "                            sum += parseInt(data) || 0;\r\n"
            + "                        });\r\n"
            + "                        let percentage = ((parseInt(pieDataList[ctx.dataIndex])) * 100 / sum).toFixed(2);\r\n"
            + "                        return [labels[ctx.dataIndex] + ' (' + percentage + \"%\" + ')', 'Total: ' + ctx.raw.v];\r\n"
            + "                    }\r\n"
            + "                }\r\n"
            + "            },\r\n"
            + "            legend: {\r\n"
            + "                labels: {\r\n"
            + "                    onHover: null\r\n"
            + "                }\r\n"
            + "            },\r\n"
            + "            htmlLegend: {\r\n"
            + "                containerID: 'legend" + id + "',\r\n"
            + "                backgroundColors: lineColors,\r\n"
            + "                labels: labels\r\n"
            + "            },\r\n"
            + "            legend: {\r\n"
            + "                display: false\r\n"
            + "            }\r\n"
            + "        }\r\n"
            + "    }\r\n"
            + "});\r\n");
    }

    private void RenderStandardChart(HtmlTextWriter w, string id, string chartType, bool isRound)
    {
        string axisFontSize = HttpUtility.HtmlEncode(ViewModel.AxisFontSize);
        DataTable data = ViewModel.Data;

        w.Write("var myChart = new Chart(ctx, {\r\n");
        w.Write("    plugins: [ChartDataLabels, htmlLegendPlugin],\r\n");
        w.Write("    type: '" + HttpUtility.HtmlEncode(chartType == "column" ? "bar" : chartType) + "',\r\n");
        w.Write("    data: {\r\n        labels: labels,\r\n        datasets: [\r\n");

        if (isRound)
        {
            w.Write("            {\r\n"
                + "                label: '" + HttpUtility.HtmlEncode(data.Columns[1].ColumnName) + "',\r\n"
                + "                data: pieDataList,\r\n"
                + "                fill: false,\r\n"
                + "                backgroundColor: lineColors,\r\n"
                + "                tension: 0.1,\r\n"
                + "                pointRadius: 4\r\n"
                + "            },\r\n");
        }
        else
        {
            for (int column = 1; column < data.Columns.Count; column++)
            {
                string colorIndex = HttpUtility.HtmlEncode(column - 1);
                w.Write("            {\r\n"
                    + "                label: '" + HttpUtility.HtmlEncode(data.Columns[column].ColumnName) + "',\r\n"
                    + "                data: ");
                w.Write(ViewModel.DataList[column - 1]);
                w.Write(",\r\n"
                    + "                fill: false,\r\n"
                    + "                borderColor: lineColors[" + colorIndex + "],\r\n"
                    + "                backgroundColor: lineColors[" + colorIndex + "],\r\n"
                    + "                tension: 0.1,\r\n"
                    + "                pointRadius: 4\r\n"
                    + "            },\r\n");
            }
        }

        w.Write("        ]\r\n    },\r\n    options: {\r\n");
        if (chartType == "bar")
        {
            w.Write("        indexAxis: 'y',\r\n");
        }
        w.Write("        responsive: true,\r\n        maintainAspectRatio: false,\r\n        hover: { animationDuration: 0 },\r\n");

        if (!isRound)
        {
            RenderAxisOptions(w, chartType, axisFontSize);
        }
        else
        {
            w.Write("        plugins: {\r\n"
                + "            datalabels: {\r\n"
                + "                formatter: (value, ctx) => {\r\n"
                + "                    let sum = 0;\r\n"
                + "                    let dataArr = ctx.chart.data.datasets[0].data;\r\n"
                + "                    dataArr.map(data => {\r\n"
                + "                        sum += parseInt(data) || 0;\r\n"
                + "                    });\r\n"
                + "                    let percentage = (value * 100 / sum).toFixed(2);\r\n"
                + "                    return percentage >= 5 ? (percentage + \"%\") : '';\r\n"
                + "                },\r\n"
                + "                color: '#fff',\r\n"
                + "                font: {\r\n"
                + "                    size: " + axisFontSize + "\r\n"
                + "                }\r\n"
                + "            },\r\n"
                + "            htmlLegend: {\r\n"
                + "                containerID: 'legend" + id + "',\r\n"
                + "            },\r\n"
                + "            legend: {\r\n"
                + "                display: false\r\n"
                + "            }\r\n"
                + "        },\r\n");
        }

        w.Write("    }\r\n});\r\n");
    }

    private void RenderAxisOptions(HtmlTextWriter w, string chartType, string axisFontSize)
    {
        string textColor = LS.User.Current().DarkMode ? "white" : "black";
        string gridColor = LS.User.Current().DarkMode ? "#4e4d4c" : "#C1C1C1";
        string legendFontSize = HttpUtility.HtmlEncode(ViewModel.LegendFontSize);

        w.Write("        layout: {\r\n"
            + "            padding: {\r\n"
            + "                top: 16,\r\n"
            + "                bottom: 10,\r\n"
            + "                right: 16,\r\n"
            + "                left: 10\r\n"
            + "            }\r\n"
            + "        },\r\n");

        w.Write("        scales: {\r\n"
            + "            x: {\r\n"
            + "                stacked: false,\r\n"
            + "                ticks: {\r\n"
            + "                    font: {\r\n"
            + "                        size: " + axisFontSize + "\r\n"
            + "                    },\r\n"
            + "                    color: '" + textColor + "'\r\n"
            + "                },\r\n"
            + "                grid: {\r\n"
            + "                    color: '" + gridColor + "'\r\n"
            + "                }\r\n"
            + "            },\r\n"
            + "            y: {\r\n");

        if (chartType == "line")
        {
            w.Write("                suggestedMax: parseInt('" + HttpUtility.HtmlEncode(ViewModel.Max) + "') + 2,\r\n");
            w.Write("                suggestedMin: parseInt('" + HttpUtility.HtmlEncode(ViewModel.Min) + "') - 2,\r\n");
        }

        w.Write("                stacked: false,\r\n                ticks: {\r\n");

        if (chartType == "bar" && ViewModel.Showlegend
            && (ViewModel.LegendPosition == "left" || ViewModel.LegendPosition == "right"))
        {
            w.Write("                    callback: function (value, index) {\r\n"
                + "                        return labels[index].substr(0, 20) + (labels[index].length > 20 ? '...' : '');\r\n"
                + "                    },\r\n");
        }

        w.Write("                    font: {\r\n"
            + "                        size: " + axisFontSize + ",\r\n"
            + "                    },\r\n"
            + "                    color: '" + textColor + "'\r\n"
            + "                },\r\n"
            + "                grid: {\r\n"
            + "                    color: '" + gridColor + "'\r\n"
            + "                }\r\n"
            + "            }\r\n"
            + "        },\r\n");

        w.Write("        plugins: {\r\n"
            + "            datalabels: {\r\n"
            + "                align: 'end',\r\n"
            + "                anchor: 'end',\r\n"
            + "                offset: 1,\r\n"
            + "                color: '" + textColor + "',\r\n"
            + "                font: {\r\n"
            + "                    size: 12\r\n"
            + "                },\r\n"
            + "                formatter: function (value) {\r\n"
            + "                    return Math.round(value * 10) / 10;\r\n"
            + "                }\r\n"
            + "            },\r\n"
            + "            legend: {\r\n"
            + "                display: " + (ViewModel.Showlegend ? "true" : "false") + ",\r\n"
            + "                position: '" + HttpUtility.HtmlEncode(ViewModel.LegendPosition) + "',\r\n"
            + "                labels: {\r\n"
            + "                    fontSize: " + legendFontSize + ",\r\n"
            + "                    color: '" + textColor + "',\r\n"
            + "                    font: {\r\n"
            + "                        size: " + legendFontSize + "\r\n"
            + "                    }\r\n"
            + "                }\r\n"
            + "            },\r\n"
            + "        },\r\n");
    }

    private void RenderChartArea(HtmlTextWriter w)
    {
        string id = Convert.ToString(TabControlID);
        string chartType = ViewModel.ChartTypeSelected;
        bool htmlLegend = (chartType == "pie" || chartType == "doughnut" || chartType == "treemap") && ViewModel.Showlegend;
        string legendPosition = ViewModel.LegendPosition;
        string legend = "<div id=\"legend" + id + "\"></div>";

        if (htmlLegend && legendPosition == "top")
        {
            w.Write(legend + "\r\n");
        }

        w.Write("<table width=\"100%\" style=\"table-layout:fixed;\">\r\n<tr>\r\n");
        if (htmlLegend && legendPosition == "left")
        {
            w.Write("<td>" + legend + "</td>\r\n");
        }
        w.Write("<td>\r\n<canvas id=\"chart" + id + "\"></canvas>\r\n</td>\r\n");
        if (htmlLegend && legendPosition == "right")
        {
            w.Write("<td>" + legend + "</td>\r\n");
        }
        w.Write("</tr>\r\n</table>\r\n");

        if (htmlLegend && legendPosition == "bottom")
        {
            w.Write(legend + "\r\n");
        }

        w.Write("<div id=\"dataTable" + id + "\">\r\n");
        if (ViewModel.Showdata)
        {
            tabledata.RenderControl(w);
            w.Write("\r\n");
        }
        w.Write("</div>\r\n");
    }
}
