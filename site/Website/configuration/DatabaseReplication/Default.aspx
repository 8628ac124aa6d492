<% @Page Language="C#" MasterPageFile="~/configuration/Config.master" ResponseEncoding="utf-8" Title="" Inherits="configuration_DatabaseReplication_Default" EnableViewState="False" EnableEventValidation="false" %>   

<%@ Import Namespace="System.Globalization"  %>
<%@ Import Namespace="System.Collections.Generic"  %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS" %>

<%@ Register TagPrefix="LS" Namespace="LS.CustomControls" %>

<script runat="server">
        List<int> bitIntToNumbers(int bits)
        {
            char[] BinaryChars = Convert.ToString(bits,2).ToCharArray();
            List<int> Numbers = new List<int>();
            for (int i = BinaryChars.Length-1; i >= 0; i--)
            {
                if (BinaryChars[i].CompareTo('1') == 0)
                {
                    Numbers.Add(BinaryChars.Length-i);
                }
            }
            return Numbers;
        }
        
        string WeekIntToString(int bits)
        {
            string[] days = new CultureInfo("en-US").DateTimeFormat.AbbreviatedDayNames;
            List<int> Numbers = bitIntToNumbers(bits);
            List<string> DayList = new List<string>();
            foreach (int Number in Numbers)
            {
                DayList.Add(days[Number-1]);
            }
            return String.Join(", ", DayList.ToArray());
        }
        
        string MonthIntToString(int bits)
        {
            char[] BinaryChars = Convert.ToString(bits,2).ToCharArray();
            System.Collections.ArrayList Numbers = new System.Collections.ArrayList();
            for (int i = BinaryChars.Length-1; i >= 0; i--)
            {
                if (BinaryChars[i].CompareTo('1') == 0)
                {
                    Numbers.Add(BinaryChars.Length-i);
                }
            }
            System.Collections.ArrayList DayList = new System.Collections.ArrayList();
            foreach (int Number in Numbers)
            { 
                string thed;
                if (Number >= 11 && Number <= 13)
                {
                    thed = "th";
                }
                else if (Number.ToString().Substring(Number.ToString().Length-1, 1) == "1")
                {
                    thed = "st";
                }
                else if (Number.ToString().Substring(Number.ToString().Length-1, 1) == "2")
                {
                    thed = "nd";
                }
                else if (Number.ToString().Substring(Number.ToString().Length-1, 1) == "3")
                {
                    thed = "rd";
                }
                else
                {
                    thed = "th";
                }
                
                DayList.Add(Number.ToString() + thed);
            }
            return String.Join(", ", DayList.ToArray());
        }
        
        string IntervalTicksToString(long ticks)
        {
            TimeSpan timeSpan = new TimeSpan(ticks);
            double days = timeSpan.Days;
            double hours = timeSpan.Hours;
            double minutes = timeSpan.Minutes;
            return days.ToString() + "d, " + hours.ToString() + "h, " + minutes.ToString() + "m";
        }
</script>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" Runat="Server">
    
    <script type="text/javascript">
        $(document).ready(function () {
            window.tables = MakeConfigtablesArray(".configtable", "RemoteDatabaseActions.aspx");

            $(".infoIcon").tooltip();
        });

        $(document).on('click', '.addremotedatabase', function (e) {
            e.preventDefault();
            StandardDialog("RemoteDatabaseActions.aspx?action=addRemoteDatabase", "Add Remote Database", function (newdata) {
                var data = JSON.parse(newdata);
                AddtoTable(window.tables['actDatabaseReplication'], data);
            });
        });

         $(document).on("click", ".scannow", function (event) {
                event.preventDefault();
                var from = this;
                if ($(this).attr('disabled') != 'disabled') {
                    CustomConfirmdialog('Are you sure you want to scan this now?', function (data) {
                        if (data) {
                            $.post(from.href, function (data) {
                                if ($(from).prev().length == 0) $(from).parent().html("<span class=\"lastScan\">In scanning queue <\/span>");
                                else {
                                    $(from).hide();
                                    $(from).prev().show();
                                }
                                CustomAlert("Target added to the scanning queue.", "", "info");
                            });
                        }
                        else return false;
                    });
                }
            });
            $(document).on("click", ".actEditRemoteDatabase", function (event) {
                event.preventDefault();
                var editconfig = $(this);
                StandardDialog(this.href, "Edit Remote Database", function (newdata) {
                    var data = JSON.parse(newdata);
                    editconfig.parent().parent().find(".rmdbnow").html(data.AddedRows[0][0]);
                    editconfig.parent().parent().find(".dbrepenabled").html(data.AddedRows[0][1]);
                    editconfig.parent().parent().find(".ipdns").html(data.AddedRows[0][2]);
                    editconfig.parent().parent().find(".port").html(data.AddedRows[0][3]);
                    editconfig.parent().parent().find(".desc").html(data.AddedRows[0][4]);
                });

            });

            
    </script>
    <style type="text/css">
        .lastScan 
        {
            color: grey;
            font-size: 10px;
            white-space: nowrap;
        }
        .ui-tooltip{max-width: 160px;}
        
        .infoIcon {
            top: 0px;
        }

        
    </style>
</asp:Content>

<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" Runat="Server">

    <%= new LS.CustomControls.LsConfigBarControl(){ Title = "Replication Options", Top = true}%>
    <a href="#" title="Add Remote Database" rel="actadddatabase" class="btn AddForm addremotedatabase"><img src="../../images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Remote Database</a>&nbsp;&nbsp;

    <table id="actDatabaseReplication" cellspacing="0" cellpadding="0" class="configtable" style="*table-layout: fixed;">
        <thead>
          <tr>
            <th>Quick scan</th>
            <th class="dummy"></th>
            <th>Enabled</th>
            <th>&nbsp;</th>
            <th>IP or DNS</th>
            <th>Port</th>
            <th>Description</th>
            <th>Schedule</th>
            <th>Last scan</th>
            <th width="16"></th>
            <th width="16"></th>
          </tr>
        </thead>
        <tbody>  <%                                
                foreach (DataRow remote in RemoteServers.Rows)
                {%> 
                
          <tr>
            <td class="lock rmdbnow scannowtd" >
                <%if(remote["RunNow"].ToString() == "True" )
                {%>
                    <span class="lastScan" >In scanning queue</span>
                <%}
                else
                {%>
                    <a class="btn scannow scanbtn" href="<%=General.PathPrefix()%>configuration/DatabaseReplication/RemoteDatabaseActions.aspx?action=scannow&id=<%= remote["RemoteDatabaseID"].ToString()%>"><img src="../../images/scannow.png" width="10" height="10" />Scan now</a>
                <%}%>
            </td>
            <td class="dummy" id="id" axis="ID"><%=Server.HtmlEncode(remote["RemoteDatabaseID"].ToString())%></td>
            <td style="text-align: center" class="dbrepenabled"><input title="Enabled" type="checkbox" class="checkenabled" name="chkEnabled" <%=ConvertChecked(remote["Enabled"].ToString())%>/></td>
            <td><img src="../../images/dbrep.png" width="16" height="16" /></td>
            
            <td class="lock ipdns" ><%=Server.HtmlEncode(remote["IP/DNS"].ToString())%></td>
            <td class="lock port" ><%=Server.HtmlEncode(remote["Port"].ToString())%></td>
            <td class="lock desc"><%=Server.HtmlEncode(remote["Description"].ToString())%></td>
            <%
                foreach (DataRow sched in Schedules.Rows)
                {
                    if (sched["ScheduleID"].ToString() == remote["ScheduleID"].ToString())
                    {
                        string ctooltip = "";
                        string weekString;
                        string monthString;
                        if (sched["ExecutionMode"].ToString() == "Weekly")
                        {
                            weekString = WeekIntToString(int.Parse(sched["WeekDays"].ToString()));
                            if (weekString != "")
                            {
                                ctooltip = "Every " + weekString;
                            }
                        }
                        else if (sched["ExecutionMode"].ToString() == "Daily")
                        {
                            ctooltip = "Everyday";
                        }
                        else if (sched["ExecutionMode"].ToString() == "Monthly")
                        {
                            monthString = MonthIntToString(int.Parse(sched["MonthDays"].ToString()));
                            if (monthString != "")
                            {
                                ctooltip = "Every " + monthString;
                            }
                        }
                        else if (sched["ExecutionMode"].ToString() == "Interval")
                        {
                            ctooltip = "Starts on " + ((DateTime)sched["StartTime"]).ToString(LS.User.Current().DateTimeFormat).Split(' ')[0];
                        }
                        else if (sched["ExecutionMode"].ToString() == "Once")
                        {
                            ctooltip = "On " + ((DateTime)sched["StartTime"]).ToString(LS.User.Current().DateTimeFormat).Split(' ')[0];
                        }
                        
                        string itooltip = "";
                        if (sched["ExecutionMode"].ToString() != "Once" && sched["Interval"].ToString() != "0")
                        {
                            if (sched["ExecutionMode"].ToString() != "Interval")
                            {
                                long tics = long.Parse(sched["Interval"].ToString());
                                TimeSpan ts = new TimeSpan(tics);
                                int hours = ts.Hours;
                                if (hours != 0)
                                {
                                    itooltip = "Every "+ hours +" hours";
                                }
                                else{
                                    itooltip = "None";
                                }
                            }
                            else
                            {
                                string IntervalString = IntervalTicksToString(long.Parse(sched["Interval"].ToString()));
                                itooltip = "Every "+ IntervalString;
                            }
                        }
                        else{
                            itooltip = "None";
                        }                        
            %>

                      <td style="height:100%;" ><%=Server.HtmlEncode(sched["ScheduleName"].ToString())%> <img class="infoIcon" width="16" height="16" style="float:right;" align="absmiddle" title="Execution mode:&#09; <%= Server.HtmlEncode(sched["ExecutionMode"].ToString())%> &#13;&#10; Execution:&#09; <%= Server.HtmlEncode(ctooltip)%>  Interval:&#09; <%= Server.HtmlEncode(itooltip)%>" src="<%= General.PathPrefix() %>images/unknown16.png" style="cursor: help;"></td>
            <%}}%>
            <td class="lock lastscanned"><span class="lastScan"><%:remote["LastScan"] == System.DBNull.Value ? "" : ((DateTime)remote["LastScan"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)remote["Lastscan"]).ToString("HH:mm")%></span></td>
            <td style="text-align: center;" class="editlink"><a href="<%=General.PathPrefix()%>configuration/DatabaseReplication/RemoteDatabaseActions.aspx?action=editRemoteDatabase&amp;ID=<%= Server.HtmlEncode(remote["RemoteDatabaseID"].ToString()) %>" class="actEditRemoteDatabase"><img src="../../images/edit.png" /></a></td>
            <td style="text-align: center;"><a href="#" rel="actDelRemoteDatabase" class="table-action-deletelink"><img src="../../images/delete16.png" /></a></td>
            </tr><%} %>  

            
        <tr class="dummy">
            <td class="lock iprangenow scannowtd" ></td>
            <td class="dummy" axis="ID"></td>
            <td style="text-align: center" class="dbrepenabled"></td>
            <td></td>
            <td class="lock" ></td>
            <td class="lock" ></td>
            <td class="lock"></td>
            <td style="height:100%;" ></td>
            <td class="lock lastscanned"></td>
            <td style="text-align: center;" class="editlink"></td>
            <td style="text-align: center;"><a href="#" rel="actDelScanTarget" data-testid="button-delete-scanning-target" class="table-action-deletelink"><img src="../../images/delete16.png" /></a></td>
        </tr>
        </tbody>
    </table><br class="clear"/><br />
</asp:Content>
