<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_ScanningMethods_ShowOptions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" EnableSessionState="ReadOnly" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS" %>
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>

<script type="text/javascript">
    $('.time').LSTimePicker();
</script>
<style type="text/css">
     .scanschedule td { border: none;}
     .scanschedule td:last-child { width: 100%;}
     .scanschedule tbody tr:nth-child(2n + 1) td {background: var(--surface-page);}
</style>

<form id="frmEditIpRangeSchedule" runat="server">
    <table class="scanschedule" style="height:100%; max-width: 250px;">
<%
    if (Request["type"] != null)
    {
        if (OptionInformations.Rows.Count > 0 || SiteInformation.Rows.Count > 0 || ExtraInformation.Rows.Count > 0)
        {
        var row = OptionInformations.Rows.Count > 0 ? OptionInformations.Rows[0] : null;
        if (Request["type"] == "IPrange")
        {
            %>
            <tr style="float:left; width:100%;">
                <td class="scheduleDay"></td>
                <td>Ping Timeout: <%=HttpUtility.HtmlEncode(row["PingTimeout"])%> seconds</td>
            </tr>


                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                    <td><input id="noping" type="checkbox" <% if ((bool)row["DontPing"]) { %>checked="checked" <% }%>disabled="disabled"/></td>
                    <td><label for="noping">Don't Ping</label></td>
                </tr>
        
                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                    <td><input id="savepingdid" type="checkbox" <% if ((bool)row["SavePingedIP"]) { %>checked="checked" <% }%>disabled="disabled"/></td>
                    <td><label for="savepingdid">Save pinged IP</label></td>
                </tr>
            
                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                    <td> <input id="nowindows" type="checkbox" <% if ((bool)row["IPIgnoreWindows"]) { %>checked="checked" <% }%>disabled="disabled"/></td> 
                    <td><label for="nowindows">Ignore Windows</label></td>
                </tr>
        
                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                    <td><input id="scannewwindowsonly" type="checkbox" <% if ((bool)row["IPIgnoreKnownWindows"]) { %>checked="checked" <% }%>disabled="disabled"/></td>
                    <td><label for="scannewwindowsonly">Scan New Windows Only</label></td>
                </tr>

                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                    <td><input id="nossh" type="checkbox" <% if ((bool)row["NoSSH"]) { %>checked="checked" <% }%>disabled="disabled"/> </td>
                    <td><label for="nossh">No SSH</label></td>
                </tr>

                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                    <td> SSH Port: <%=HttpUtility.HtmlEncode(row["SSHPort"])%></td>
                </tr>
            
                <tr style="float:left; width:100%;">
                    <td class="scheduleDay"></td>
                    <td> SIP Port: <%=HttpUtility.HtmlEncode(row["SIPPort"])%></td>
                </tr>
            <%
        }
        if (Request["type"] == "AssetGroup")
        {
            %>
                <tr>
                    <td class="scheduleDay"></td>
                    <% if ((bool)row["DNS"])
                        {%>
                        <td> <input type="checkbox" checked="checked" disabled="disabled"/> </td>
                        <td>Use DNS Name</td>
                    <%
        }
        else
        {%>
                        <td> <input type="checkbox" disabled="disabled"/></td>
                        <td>Use DNS Name</td>
                    <%} %>
                </tr>
            <%
        }
        if (Request["type"] == "ActiveScanning")
        {
            if (ExtraInformation.Rows.Count > 0)
            {
                %>
                    <tr>
                        <td></td>
                        <td>Check Interval:</td>
                        <td><%=HttpUtility.HtmlEncode( Utils.FixDbNull<int>(ExtraInformation.Rows[0]["IntervalInSeconds"]) / 60 )%> Min(s)</td>
                    </tr>

                    <tr>
                        <%
                        var time = new TimeSpan(0, 0, Utils.FixDbNull<int>(ExtraInformation.Rows[0]["MinRescanTimeInSeconds"])); %> 
                        <td></td>
                        <td>Min. Time:</td>
                        <td><%=HttpUtility.HtmlEncode(time.Hours)%> Hour(s), <%=HttpUtility.HtmlEncode(time.Days)%> Day(s)</td>
                    </tr>
                    <tr>
                        <%
                            var time2 = new TimeSpan(0, 0, Utils.FixDbNull<int>(ExtraInformation.Rows[0]["MaxRescanTimeInSeconds"])); %> 
                        <td></td>
                        <td>Max. Time:</td>
                        <td><%=HttpUtility.HtmlEncode(time2.Hours)%> Hour(s), <%=HttpUtility.HtmlEncode(time2.Days)%> Day(s)</td>
                    </tr>
                <%
            }
            if (OptionInformations.Rows.Count > 0)
            {
                foreach (DataRow op in OptionInformations.Rows)
                {
                    %>
                        <tr>
                            <td class="scheduleDay"></td>
                            <td> OU Filter:  </td>
                            <td><%=HttpUtility.HtmlEncode(op["OU"])%></td>
                        </tr>
                    <%
                }
            }
            if (SiteInformation.Rows.Count > 0)
            {
                foreach (DataRow op in SiteInformation.Rows)
                {
                    %>
                        <tr>
                            <td class="scheduleDay"></td>
                            <td> Site Filter:  </td>
                            <td><%=HttpUtility.HtmlEncode(op["Sitename"])%></td>
                        </tr>
                    <%
                }
            }
        }


        if (Request["type"] == "azure" && OptionInformations.Rows.Count > 0)
        {
            foreach (DataRow op in OptionInformations.Rows)
            {
                if ((LS.Enums.AzureFilterType)op["FilterType"] == LS.Enums.AzureFilterType.All)
                {
                    if (OptionInformations.Rows.Count == 1)
                    {
                        %>
                                        <tr style="height:28px;"><td>No Options Configured</td></tr>
                                        <%
                    }
                }
                else
                {
                    %>
                        <tr>
                            <td class="scheduleDay"></td>
                            <% var filterType = (LS.Enums.AzureFilterType)op["FilterType"] == LS.Enums.AzureFilterType.ResourceGroup ? "Resource Group" : ((LS.Enums.AzureFilterType)op["FilterType"]).ToString(); %>
                            <td><%=Server.HtmlEncode(filterType)%>: <%=HttpUtility.HtmlEncode(op["Filter"])%></td>
                        </tr>
                    <%
                }
            }
        }

        if (Request["type"] == "intunev2" && OptionInformations.Rows.Count > 0)
        {
            %>
                    <tr style="float:left; width:100%;">
                        <td class="scheduleDay"></td>
                        <td><input id="alwaysincludeallintunerecords" type="checkbox" <% if (Utils.FixDbNull<bool>(row["AlwaysIncludeAllIntuneRecords"])) { %>checked="checked" <% }%>disabled="disabled"/></td>
                        <td><label for="alwaysincludeallintunerecords">Save incomplete data</label></td>
                    </tr>
                <%
        }
    }
    else
    {
        %>
    <tr style="height:28px;"><td>No Options Configured</td></tr>
    <%
    }
    }
%>
    </table>
  
</form>
