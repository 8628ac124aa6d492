<%@ Page Language="C#" AutoEventWireup="true" CodeFile="TimeChart.aspx.cs" Inherits="Widgets_TimeChart" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>
<script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/jquery.ui.datepicker-variable.js.aspx?<%: LS.General.GetWebversion(false) %>"></script>
<style type="text/css">
    #tabledata tr:first-child 
    {
        font-weight: bold;
        background-color: var(--border-secondary); 
    }
    #tabledata 
    {
        margin-bottom: 5px;   
    }
    #tabledata tr:nth-child(2n) 
    {
        background-color: var(--surface-muted);
    }
    #timeChart<%= TabControlID %> {
        height:<%= ViewModel.Height %>px;
        min-height: 200px;
    }
</style>
<script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() %>" type="text/javascript"> 
    $(document).ready(function () {
        $('#WTitle<%= TabControlID %>', window.top.document).text("<%= LS.Tr.Do("Time Chart", LS.Tr.TranslationEncoding.JavaScript) %>");

        $("#widget<%= TabControlID %> .txtstartdate").datepicker({
            maxDate: 0,
            dateFormat: '<%= LS.User.Current().JDateFormat %>',
            onSelect: function (selected) {
                $("#enddate<%= TabControlID %>").datepicker("option", "minDate", selected);
            },
            firstDay: '<%= LS.User.Current().Firstdayofweek %>',
        });

        $("#widget<%= TabControlID %> .txtenddate").datepicker({
            maxDate: 0,
            dateFormat: '<%= LS.User.Current().JDateFormat %>',
            onSelect: function (selected) {
                $("#startdate<%= TabControlID %>").datepicker("option", "maxDate", selected);
            },
            firstDay: '<%= LS.User.Current().Firstdayofweek %>'
        });

        $('#widget<%= TabControlID %> label').removeAttr('for');
        $(document).on('click', '#widget<%= TabControlID %> label', function () {
            $(this).prev().trigger('click');
            $(this).prev().trigger('focus');
        });

        <% if (ViewModel.TimeRange != LS.Enums.TimeRange.Custom) { %>
            $("#standardRangeSelect<%= TabControlID %>").val("<%= (int)ViewModel.TimeRange %>");
            $("#startdate<%= TabControlID %>").prop("disabled", true);
            $("#enddate<%= TabControlID %>").prop("disabled", true);
            $("#standardRange<%= TabControlID %>").prop("checked", true);
        <% } else { %>
            $("#customRange<%= TabControlID %>").prop("checked", true);
            $("#standardRangeSelect<%= TabControlID %>").prop("disabled", true);
            <% if (ViewModel.Startdate != DateTime.MinValue) { %>
                $("#startdate<%= TabControlID %>").val("<%= ViewModel.Startdate.ToString(LS.User.Current().DateFormat) %>");
            <% }
               if (ViewModel.Enddate != DateTime.MinValue) { %>
                $("#enddate<%= TabControlID %>").val("<%= ViewModel.Enddate.ToString(LS.User.Current().DateFormat) %>");
            <% }
           } %>

        $(document).on('click','body', function() {
            $(".hasDatepicker").datepicker("hide");
        });

        $(document).on('click','.hasDatepicker, .ui-datepicker', function(event){
            event.stopPropagation();
        });     
        
        $(document).on("change","#customRange<%= TabControlID %>, #standardRange<%= TabControlID %>", function(parameters) {
            $("#startdate<%= TabControlID %>").prop("disabled",true);
            $("#enddate<%= TabControlID %>").prop("disabled",true);
            $("#standardRangeSelect<%= TabControlID %>").prop("disabled",true);
            if($(this).is(":checked")) {
                if($(this).attr("id")=="customRange<%= TabControlID %>") {
                    $("#startdate<%= TabControlID %>").prop("disabled",false);
                    $("#enddate<%= TabControlID %>").prop("disabled",false);
                }else if($(this).attr("id")=="standardRange<%= TabControlID %>") {
                    $("#standardRangeSelect<%= TabControlID %>").prop("disabled",false);
                }
            }
        });

        <% if (string.IsNullOrEmpty(ViewModel.Error)) { %>
            $('#WTitle<%= TabControlID %>', window.top.document).text(" <%= LS.Tr.Do("Time Chart", LS.Tr.TranslationEncoding.JavaScript) %>: <%= HttpUtility.JavaScriptStringEncode(ViewModel.Title) %>");

            //CHECK height > window
            var winhei = $(window).height() - 70;
            if ($('#timeChart<%= TabControlID %>').height() >= winhei) $('#timeChart<%= TabControlID %>').height(winhei);

            var lineColors = graphLineColors;
            var labels = <%= ViewModel.TicksList.ToString() %>;

            var ctx = document.getElementById('timeChart<%= TabControlID %>').getContext('2d');
            var myChart = new Chart(ctx, {
                plugins: [ChartDataLabels, htmlLegendPlugin],
                type: '<%: ViewModel.ChartTypeSelected == "column" ? "bar" : ViewModel.ChartTypeSelected %>',
                data: {
                    labels: labels,
                    datasets: [
                        <% for (int i = 0; i < ViewModel.DataList.Count; i++) { %>
                            {
                                label: '<%= HttpUtility.JavaScriptStringEncode(ViewModel.LegendList[i]) %>',
                                data: <%= ViewModel.DataList[i] %>,
                                fill: false,
                                borderColor: lineColors[<%: i %>],
                                backgroundColor: lineColors[<%: i %>],
                                tension: 0.1,
                                pointRadius: 4
                            },
                        <% } %>
                    ]
                },
                options: {
                    responsive: true,
                    maintainAspectRatio: false,
                    hover: { animationDuration: 0 },
                    layout: {
                        padding: {
                            top: 10,
                            bottom: 10,
                            right: 10,
                            left: 10
                        }
                    },
                    scales: {
                        x: {
                            ticks: {
                                font: {
                                    size: <%: ViewModel.AxisFontSize %>,
                                },
                                color: '<%= LS.User.Current().DarkMode ? "white" : "black" %>'
                            },
                            grid: {
                                color: '<%= LS.User.Current().DarkMode ? "#4e4d4c" : "#C1C1C1" %>'
                            }
                        },
                        y: {
                            ticks: {
                                font: {
                                    size: <%: ViewModel.AxisFontSize %>,
                                },
                                color: '<%= LS.User.Current().DarkMode ? "white" : "black" %>'
                            },
                            grid: {
                                color: '<%= LS.User.Current().DarkMode ? "#4e4d4c" : "#C1C1C1" %>'
                            }
                        }
                    },
                    plugins: {
                        datalabels: {
                            align: 'end',
                            anchor: 'end',
                            offset: 1,
                            color: '<%= LS.User.Current().DarkMode ? "white" : "black" %>',
                            font: {
                                size: 12
                            },
                            formatter: function (value) {
                                return Math.round(value * 10) / 10;
                            }
                        },
                        legend: {
                            display: <% if (ViewModel.Showlegend) { %>true<% } else { %>false<% } %>,
                            position: '<%: ViewModel.LegendPosition %>',
                            labels: {
                                fontSize: <%: ViewModel.LegendFontSize %>,
                                color: '<%= LS.User.Current().DarkMode ? "white" : "black" %>',
                                font: {
                                    size: <%: ViewModel.LegendFontSize %>
                                }
                            }
                        },
                    },
                }
            });
        <% } %>
    });
</script>

<div class="dragbox-content" id="widget<%= TabControlID %>" style="padding: 20px;">
  <form class="frmwidget" id="WidgetForm" target="frmwidget" runat="server">
    <div class="editpanel" style="display: none">
      <table width="100%">
        <tr>
          <td width="68"><%= LS.Tr.Do("Chart", LS.Tr.TranslationEncoding.Html) %>:</td>
          <td>
              <asp:RadioButtonList ID="charttype" runat="server" RepeatDirection="Horizontal" Width="250px" RepeatColumns="2" />
            </td>
        </tr>
        <tr>
          <td><%= LS.Tr.Do("Report", LS.Tr.TranslationEncoding.Html) %>:</td>
          <td><asp:DropDownList ID="report" runat="server" style="width: 260px" /></td>
        </tr>
        <tr><td></td><td><asp:CheckBox ID="chkAverages" runat="server" CssClass="chkOption" name="option" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkTotals" runat="server" CssClass="chkOption" name="option" /></td></tr>
        <tr>
            <td></td>
          <td><asp:CheckBox ID="chkShowlegend" runat="server" />
          <asp:DropDownList ID="drplegendposition" runat="server" style="width:165px" />
          </td>
        </tr>
        <tr><td style="white-space: nowrap"><%= LS.Tr.Do("Time Range", LS.Tr.TranslationEncoding.Html) %>:</td></tr>
        <tr>
            <td></td>
            <td colspan="2">
                <input type="radio" name="rangeType" id="standardRange<%= TabControlID %>" value="standard" style="margin-left: 0px"/>
                <select style="width: 237px; margin-left: -1px;" id="standardRangeSelect<%= TabControlID %>" name="standardTimeRange">
                    <option value="1"><%= LS.Tr.Do("Last 24 Hours", LS.Tr.TranslationEncoding.Html) %></option>   
                    <option value="2"><%= LS.Tr.Do("Today", LS.Tr.TranslationEncoding.Html) %></option> 
                    <option value="3"><%= LS.Tr.Do("Yesterday", LS.Tr.TranslationEncoding.Html) %></option>   
                    <option value="4"><%= LS.Tr.Do("This Week", LS.Tr.TranslationEncoding.Html) %></option> 
                    <option value="5"><%= LS.Tr.Do("Last 7 Days", LS.Tr.TranslationEncoding.Html) %></option>    
                    <option value="6"><%= LS.Tr.Do("This Month", LS.Tr.TranslationEncoding.Html) %></option>    
                    <option value="7"><%= LS.Tr.Do("Last 30 Days", LS.Tr.TranslationEncoding.Html) %></option>    
                    <option value="8"><%= LS.Tr.Do("This Year", LS.Tr.TranslationEncoding.Html) %></option>    
                    <option value="9"><%= LS.Tr.Do("Last 12 Months", LS.Tr.TranslationEncoding.Html) %></option>   
                    <option value="10"><%= LS.Tr.Do("Previous Year", LS.Tr.TranslationEncoding.Html) %></option>   
                    <option value="11"><%= LS.Tr.Do("Last 5 years", LS.Tr.TranslationEncoding.Html) %></option>     
                </select>
            </td>
        </tr>
        <tr>
            <td></td>
            <td colspan="2">
                <input type="radio" name="rangeType" id="customRange<%= TabControlID %>" value="custom" style="margin-left: 0px"/>
                <input class="txtstartdate" id="startdate<%= TabControlID %>" style="width:112px" name="startdate"/>-<input class="txtenddate" id="enddate<%= TabControlID %>" style="width:112px"  name="enddate"/>
            </td>
        </tr>
        <tr>
          <td><%= LS.Tr.Do("Height", LS.Tr.TranslationEncoding.Html) %>:</td>
          <td><asp:TextBox Width="100%" ID="txtheight" runat="server" style="width:40px;" />&nbsp;(<%= LS.Tr.Do("auto/px", LS.Tr.TranslationEncoding.Html) %>)</td>
        </tr>
        <tr>
            <td><span style="white-space: nowrap;">Legend font size:</span></td>
            <td><asp:TextBox Width="100%" ID="txtLegendFontSize" runat="server" style="width: 40px;" Class="number required" min="9" max="20" />(px)</td>
        </tr>
        <tr>
            <td><span style="white-space: nowrap;">Axis font size:</span></td>
            <td><asp:TextBox Width="100%" ID="txtAxisFontSize" runat="server" style="width: 40px;" Class="number required" min="9" max="14" />(px)</td>
        </tr>
        <tr><td></td><td><asp:Button CssClass="widgetssavebutton" ID="save" runat="server" /></td></tr>
      </table>
      </div>
      </form>

    <% if (!string.IsNullOrEmpty(ViewModel.Error)) { %>
        <span class="rred"><%: ViewModel.Error %></span>
    <% } else { %>
    <table width="100%" style="table-layout:fixed;">
        <tr>
            <td><canvas id="timeChart<%= TabControlID %>"></canvas></td>
        </tr>
    </table>
           
    <% } %>
  </div>
