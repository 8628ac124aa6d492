<%@ Page Language="C#" AutoEventWireup="true" Inherits="uptime" MasterPageFile="~/asset.master" EnableViewState="false"
    EnableEventValidation="false" Title="" %>

<asp:Content ContentPlaceHolderID="assethead" runat="server" EnableViewState="false">
    <style type="text/css">
        /* week and asset calendar */
        
         #uptimeData, #uptimeWeekData {
            position: relative;
            margin: 2px;
        } 
        #uptimeData ul, #uptimeWeekData ul {
            padding: 0px; 
        }
        #uptimeData ul li, #uptimeWeekData ul li {
            float: left;
            list-style: none; 
            display: inline;
        }
        #uptimeData ul li p, #uptimeData ul li div, #uptimeWeekData ul li p, #uptimeWeekData ul li div {
            font-size: 9px;
            margin: 0px;
        }
        #uptimeData ul li p sup, #uptimeWeekData ul li p sup {
            font-size: 8px;
        }
        ul#calendarGradientMap, ul#calendarWeekGradientMap {
            margin: 0px;
            float: left;
            position: relative; 
            z-index: 50; 
            border-top: 1px solid grey;
            border-left: 1px solid grey;
            border-right: 1px solid grey;
        }
        #calendarWeekGradientMap li p, #calendarWeekGradientMap li div {
            width: 75px;
            padding-left: 5px;
        }
        #calendarHours li.first-child, #calendarWeekHours li.first-child {
            margin-left: 130px;
        }
        #hiddendiv {
            z-index: 1100;
            background-color: var(--surface-tertiary);
            padding: 7px;
            border-radius: 3px;
            border: solid 2px #566;
        }
        .hidden {
            display: none;
        }
        .last-child {
            border-bottom: 1px solid grey;
        }
        .assetOn {
            font-size: 9px;
            margin-left: 10px;
            padding-top: <%: (heightCalendarrows - 5) / 3 %>px;
        }
        
        /* week calendar */
        
        #uptimeData {
            padding-right: 55px;
        }

        #calendarGradientMap li p, #calendarGradientMap li div {
            width: 95px;
            padding-left: 5px;
            padding-top: <%: (heightCalendarrows - 10) / 5 %>px;
        }
        #calendarGradientMap li {
            white-space: nowrap;
           
            
        }
        #calendarHours {
            margin-bottom: 1px;
            white-space: no-wrap;
            margin-left: <%if(minutesPerPixel == 1){ %>221px<%}else if(minutesPerPixel == 2){ %>160px<%}else if(minutesPerPixel == 3){ %>140px;<%}else if(minutesPerPixel == 4){ %>131px;<%}else{  %>124px;<%} %>
        }
        
        /* month calendar*/
        
        ul#calendarWeekGradientMap {
            width: 870px;
        }
        #calendarWeekGradientMap li p, #calendarWeekGradientMap li div {
            width: 75px;
            padding-left: 5px;
        }
        #calendarWeekHours {
            margin-bottom: 1px;
            margin-left: <%if(minutesPerPixelMonth == 1){ %>200px<%}else if(minutesPerPixelMonth == 2){ %>139px<%}else if(minutesPerPixelMonth == 3){ %>119px<%}else if(minutesPerPixelMonth == 4){ %>110px<%}else{  %>103px<%} %>
        }
        #calendarYear {
            position: absolute;
            top: -35px;
            font-weight: bold;
            left: <%if(minutesPerPixelMonth == 1){ %>730px<%}else if(minutesPerPixelMonth == 2){ %>400px<%}else if(minutesPerPixelMonth == 3){ %>285px<%}else if(minutesPerPixelMonth == 4){ %>235px<%}else{  %>200px<%} %>
        }
        #uptimeData .calendarMonthsReset 
        {
            top: -7px;
            margin-top: 25px;
        }
    </style>
    <script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()%>" type="text/javascript">
        $(document).ready(function() {
            
            var weeksBack = 0;
            var month = <%: DateTime.Now.Month %>;
            var xposition;
            var yposition;
            var yearsBack = 0;
            var previousmonth = 0;
            
            $(document).mousemove(function (e) {
                xposition = e.pageX + 10;
                yposition = e.pageY + 20;
            });

            /* displaying calendar dates on hover */

            $(document).on('mouseenter', '.calendarColor', function () {
                var status = $(this).parents('li').data('stat');
                switch (status) {
                    case 1:
                        status = 'Poweron';
                        break;
                    case 2:
                        status = 'Poweroff';
                        break;
                    case 3:
                        status = 'Start sleep';
                        break;
                    case 4:
                        status = 'End sleep';
                        break;
                    case 5:
                        status = 'Unexpected shutdown';
                        break;
                    default:
                        status = 'Unknown';
                        break;
                }
                var date1 = $(this).parents('li').data('date1');
                var date2 = $(this).parents('li').data('date2');
                var day1 = $(this).parents('li').data('day1');
                var day2 = $(this).parents('li').data('day2');
                var dat = '';

                if((parseInt(day2) - parseInt(day1) == 1 || parseInt(day2) - parseInt(day1) < 0) && $(this).parents('li').data('otherday') == '1') {
                    dat = date1 + ' - 24:00';
                }
                else if (parseInt(day2) - parseInt(day1) == 1) {
                    dat = '00:00 - ' + (date2 == '?' ? '24:00' : date2);
                }
                else if (parseInt(day2) - parseInt(day1) > 1) {
                    if($(this).parents('li').next().data('stat') != '1') dat = '00:00 - 24:00';
                    else dat = '00:00' + ' - ' + (date2 == '?' ? '24:00' : date2);
                }
                else dat = (date1 == '?' ? '00:00' : date1) + ' - ' + (date2 == '?' ? '24:00' : date2);
                ShowDiv(status, dat);
            });

            $(document).on('mouseleave', '.calendarColor', function () {
                HideDiv();
            });

            function ShowDiv(stat, dat) {
                document.getElementById('hiddendiv').style.cssText = 'display: block; position:absolute; left:' + xposition + 'px;top:' + yposition + 'px;';
                $('#hiddendiv').html(stat + ' ' + dat);
            }

            function HideDiv() {
                document.getElementById('hiddendiv').style.cssText = 'display: none;';
                $('#hiddendiv').html('');
            }
            
            /* month calendar */
            
            $(document).on('click', '#showCalendarMonths', function (e) {
                e.preventDefault();
                month = <%: DateTime.Now.Month %>;
                yearsBack = 0;
                previousmonth = 0;
                var monthHtml = '<table width="<%: 1440/minutesPerPixelMonth+75%>px" height="515px" border="0" cellpadding="0" cellspacing="0" style="margin-right: 10px; margin-bottom: 5px;"><tr><td valign="top" id="calendarWeekData"><\/td><\/tr><\/table>';
                CustomAlert(monthHtml, 'Month Calendar', '');
                $('#DialogLoader2 img:first-child').addClass('hidden');
                $('#DialogLoader2').css('max-height', '700px');
                $('#DialogLoader2').css('overflow-x', 'hidden');
                $("#calendarWeekData").html('<img src="<%=LS.General.PathPrefix()%>img/spinnerLarge.gif"/>');
                $.get('<%=LS.General.PathPrefix() %>AssetUptime.aspx?AssetID=<%: Request["AssetID"] %>&action=month&month=' + month + '&minpix=' + <%: minutesPerPixelMonth%> + '&height=<%=heightCalendarrowsMonth%>&lastSeen=<%=DsAsset.Rows[0]["Lastseen"]%>', function (data) {
                    document.getElementById('calendarWeekData').innerHTML = data;
                    $('#nextMonth').addClass('hidden');
                    $('#calendarWeekLoader').addClass('hidden');
                });
            });

            $(document).on('click','#previousMonth', function(e) {
                e.preventDefault();
                changeCalendarMonth(false);
            });
            
            $(document).on('click', '#nextMonth', function(e) {
                e.preventDefault();
                changeCalendarMonth(true);
            });
            
            function changeCalendarMonth(next) {
                $('#calendarWeekLoader').removeClass('hidden');
                $('#calendarWeekBrowse').addClass('hidden');
                if(next) {
                    previousmonth--;
                    if(month == 12) {
                        month = 1;
                        yearsBack--;
                    }
                    else month++;
                }
                else {
                    if(month == 1) {
                        yearsBack++;
                        month = 12;
                    } else month--;
                    previousmonth++;
                }
                $.get('<%=LS.General.PathPrefix() %>AssetUptime.aspx?AssetID=<%: Request["AssetID"] %>&action=month&month=' + month + '&year=' + yearsBack + '&minpix=' + <%: minutesPerPixelMonth%> + '&height=<%=heightCalendarrowsMonth%>&lastSeen=<%=DsAsset.Rows[0]["Lastseen"]%>', function (data) {
                    document.getElementById('calendarWeekData').innerHTML = data;
                    $('#calendarWeekBrowse').removeClass('hidden');
                    if(previousmonth == 0) $('#nextMonth').addClass('hidden');
                    if(!next)$('#nextMonth').removeClass('hidden');
                    $('#calendarWeekLoader').addClass('hidden');
                });
            }

            /* week browsing on main asset page */

            <% if(Request["maindet"] != "month"){ %>
                changeCalendarWeek();
            <%} %>

            $(document).on('click', '#previousSevenDays', function (e) {
                e.preventDefault();
                weeksBack++;
                changeCalendarWeek();
            });

            $(document).on('click', '#nextSevenDays', function (e) {
                e.preventDefault();
                weeksBack--;
                changeCalendarWeek();
            });
            
            function changeCalendarWeek(skip) {
                $('#calendarBrowse').addClass('hidden');
                $('#calendarLoader').removeClass('hidden');
                $.get('<%=LS.General.PathPrefix() %>AssetUptime.aspx?AssetID=<%: Request["AssetID"] %>&action=week&weeksback=' + weeksBack + '&minpix=<%=minutesPerPixel%>&height=<%=heightCalendarrows%>&lastSeen=<%=DsAsset.Rows[0]["Lastseen"]%>', function (data) {
                    if(data.indexOf("No data available") > 0 && data.indexOf("id=\"showdaysbefore\"") > 0) {
                        weeksBack++;
                        changeCalendarWeek(1);
                    }
                    else if(data.indexOf("No data available") > 0) {
                        $('#uptimeData').css('height', '45px');
                        $('#calendarLoadingData').html('<span style="margin-left: 120px; margin-top: 15px;">' + data + '<\/span>');
                        $('#calendarLoader').addClass('hidden');
                        $('#calendarHours').addClass('hidden');
                        $('#showCalendarMonths').addClass('calendarMonthsReset');
                        if(weeksBack > 1 && !$('#showdaysbefore').length) $('#previousSevenDays').addClass('hidden');
                        if(weeksBack == 0) $('#nextSevenDays').addClass('hidden');
                    }
                    else {
                        $('#uptimeData').css('height', '<%=90+heightCalendarrows*8%>px');
                        $('#calendarLoadingData').html(data);
                        $('#nextSevenDays').removeClass('hidden');
                        if (weeksBack == 0) $('#nextSevenDays').addClass('hidden');
                        $('#calendarLoader').addClass('hidden');
                        $('#calendarHours').removeClass('hidden');
                        $('#showCalendarMonths').removeClass('calendarMonthsReset');
                        if($('#calendarLoadingData ul:first-child li:nth-child(2)').data('stat') == '-1') $('#previousSevenDays').addClass('hidden');
                        else $('#previousSevenDays').removeClass('hidden');
                    }  
                    if(skip === 1) $('#nextSevenDays').addClass('hidden');
                    $('#calendarBrowse').removeClass('hidden');
                });
            }

            $('#nextMonth').addClass('hidden');
            $('#calendarWeekLoader').addClass('hidden');
        });
    </script>
</asp:Content>
<asp:Content ContentPlaceHolderID="assetdetail" runat="server">
    <% if (LS.User.Current().IsInRole(LS.Enums.Permission.ReadUptimeModule)) 
         { %>
    <table width="100%" >
        <tr><td>
        <table width="100%" border="0" cellpadding="0" cellspacing="0" >
      <tr>
        <td><table border="0" cellpadding="1" cellspacing="0">
          <tr>
            <td align="left" valign="middle"><img src="<%=LS.General.PathPrefix()%>images/book_open.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<%=LS.General.PathPrefix()%>uptime.aspx?AssetID=<%= HttpUtility.UrlEncode(Request["assetid"]) %>&amp;maindet=week&amp;Title=Uptime : Week" class="<% if (Request["maindet"] == "week") { %>seltext<% } %>">Week Calendar</a></td>
            <td align="left" valign="middle"><img src="<%=LS.General.PathPrefix()%>images/book.png" width="16" height="16" hspace="2" align="absbottom" /><a href="<%=LS.General.PathPrefix()%>uptime.aspx?AssetID=<%= HttpUtility.UrlEncode(Request["assetid"]) %>&amp;maindet=month&amp;Title=Uptime : Month" class="<% if (Request["maindet"] == "month") { %>seltext<% } %>">Month Calendar</a></td>
          </tr>
        </table></td>
      </tr>
    </table>
    </td></tr>
    </table>
    <% if (Request["maindet"] == "month") { %>
        <table width="100%" border="0" cellpadding="0" cellspacing="0">
            <tr>
                <td width="50%" valign="middle" class="compmenu">
                    <img src="<%=LS.General.PathPrefix()%>images/book.png" alt="" width="16" height="16" hspace="1"
                        align="absbottom" />
                    <strong>Uptime Month Calendar </strong>
                </td>
            </tr>
            <tr><td><div style="margin-top: 10px;">&nbsp;</div></td></tr>
            <tr>
                <td style="width: 100%;">
                    <table border="0" cellpadding="0" cellspacing="0" style="margin-bottom: 5px;">
                        <tr>
                            <td valign="top" id="calendarWeekData" style="width: 850px;">
                                <% Server.Execute(LS.General.PathPrefix() + "AssetUptime.aspx?AssetID=" + Request["AssetID"] + "&month=" + DateTime.Now.Month.ToString() + "&minpix=" + minutesPerPixelMonth.ToString() + "&height=" + heightCalendarrowsMonth.ToString() + "&lastSeen=" + HttpUtility.UrlEncode(DsAsset.Rows[0]["Lastseen"].ToString())); %>
                            </td>
                        </tr>
                    </table>
                </td>
            </tr>
        </table>
    <% } else { %>
        <table width="100%" border="0" cellpadding="0" cellspacing="0">
            <tr>
                <td width="50%" valign="middle" class="compmenu">
                    <img src="<%=LS.General.PathPrefix()%>images/book_open.png" alt="" width="16" height="16" hspace="1"
                        align="absbottom" />
                    <strong>Uptime Week Calendar </strong>
                </td>
            </tr>
            <tr>
                <td id="uptimeCalendar" style="width: 100%;">
                    <table border="0" cellpadding="0" cellspacing="0" style="margin-bottom: 5px;">
                        <tr>
                            <td valign="top">
                                    <div id="uptimeData" style="height: <%=95+heightCalendarrows*7%>px; margin-top: 10px; width: 850px;">
                                            
                                        <div id="calendarBrowse">
                                            <a class="calendarBrowse btn" href="#" id="previousSevenDays" style="position: absolute; top: -7px; left: 2px; padding: 2px 6px;" title="Previous 7 days"><img width="12" height="12" align="middle" src="<%=LS.General.PathPrefix() %>css\images\back_enabled.png"></a>
                                            <a class="calendarBrowse btn" href="#" id="nextSevenDays" style="position: absolute; top: -7px; left: 80px; padding: 2px 6px;" title="Next 7 days"><img width="12" height="12" align="middle" src="<%=LS.General.PathPrefix() %>css\images\forward_enabled.png"></a>
                                        </div>
                                    
                                        <ul id="calendarHours" style="width: 100%;">
                            
                                            <li style="width: <%: 120/minutesPerPixel-1 %>px"><p>2<sup>00</sup></p></li>
                                            <li style="width: <%: 120/minutesPerPixel %>px"><p>4<sup>00</sup></p></li>
                                            <li style="width: <%: 120/minutesPerPixel %>px"><p>6<sup>00</sup></p></li>
                                            <li style="width: <%: 120/minutesPerPixel-2 %>px"><p>8<sup>00</sup></p></li>
                                            <li style="width: <%: 120/minutesPerPixel %>px"><p>10<sup>00</sup></p></li>
                                            <li style="width: <%: 120/minutesPerPixel-1 %>px"><p>12<sup>00</sup></p></li>
                                            <li style="width: <%: 120/minutesPerPixel %>px"><p>14<sup>00</sup></p></li>
                                            <li style="width: <%: 120/minutesPerPixel-1 %>px"><p>16<sup>00</sup></p></li>
                                            <li style="width: <%: 120/minutesPerPixel+1 %>px"><p>18<sup>00</sup></p></li>
                                            <li style="width: <%: 120/minutesPerPixel %>px"><p>20<sup>00</sup></p></li>
                                            <li style="width: <%: 120/minutesPerPixel+5 %>px"><p>22<sup>00</sup></p></li>
                                            <li><p style="padding: 4px; margin-top: -4px; margin-left: 5px;">Asset on</p></li>
                                        </ul>
                    
                                        <div id="calendarLoadingData" style="min-height: 30px;">
                                        
                                        </div>
                                    
                                        <img class="loadingGif" style="position: absolute; top: -11px; left: 30px; padding: 2px 6px;" id="calendarLoader" src="<%=LS.General.PathPrefix() %>images/loading.gif"/>
                             </div>
                            </td>
                        </tr>
                    </table>
                </td>
            </tr>      
        </table>  
    <%} %>

    <div id="hiddendiv" style="position: absolute; left: -9999px;"></div>
    <%
    } %>

</asp:Content>
