<%@ Page Title="" Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" Inherits="reporttest" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%-- WR-12: 053's markup on 053's report.aspx.cs (class reporttest); CodeFile and ValidateRequestMode (Mono lacks it) dropped --%>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="System.Text" %>
<asp:Content ID="HeadContentBlock" ContentPlaceHolderID="HeadContent" runat="server">
    <title><%: ViewModel.Title %></title>
    <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/report.css.aspx?<%: LS.General.GetWebversion(false) %><%: LS.User.Current().DarkMode ? "dark" : "" %>" />
    <style type="text/css">
        #reptitle 
        { 
            margin-left: 0px; 
        }
        .menuleft 
        { 
            width: 150px; 
        }
        #selectserverd {
            background-color: var(--surface-page);
        }
        #topBanners {
            position: fixed;
            left: <%: LS.General.GetNavigationLeftWidth() + 10 %>px;
            <% if (ViewModel.ScanServers.Count > 1) { %>
                top: <%: LS.General.GetMenuHeight() + 28 %>px;
            <% } else { %>
                top: <%: LS.General.GetMenuHeight() %>px;
            <% } %>
            width: calc(100% - <%: LS.General.GetNavigationLeftWidth() + 10 %>px);
            z-index: 10;
            background-color: var(--surface-page);
        }
    </style>
    <script type="text/javascript">
        var assetRadarReportTimeout;
        var assetRadarActiveRequest = null;
        var isFirefox = navigator.userAgent.indexOf("Firefox") > 0;

// makes it possible for a referred page to refresh on 'back' button pressed
        window.onbeforeunload = function() {
    window.name = "reloader";
        };

        $(document).ready(function () {
            switch('<%: Request["det"] %>') {
                case 'web50scannedinlast7days':
                    $("#navigationLeft a.scannedin7days").addClass("active");
                    break;
                case 'web50scannedinlast24hours':
                    $("#navigationLeft a.scannedin24hours").addClass("active");
                    break;
                case 'web50neverscannedOS':
                    $("#navigationLeft a.neverscannedos").addClass("active");
                    break;
                case 'web50dnserrors':
                    $("#navigationLeft a.dnserrors").addClass("active");
                    break;
                case 'web50accessdeniederrors':
                    $("#navigationLeft a.accessdeniederrors").addClass("active");
                    break;
                case 'web50offlineorfirewalled':
                    $("#navigationLeft a.offlineerrors").addClass("active");
                    break;
                case 'web50otherscanningerrors':
                    $("#navigationLeft a.otherscanningerrors").addClass("active");
                    break;
                case 'web50getecholog':
                    $("#navigationLeft a#echolog").addClass("active");
                    break;
                case 'web50AssetRadarLogForAllServers':
                case 'web50AssetRadarLogForServer':
                    $('#navigationLeft #assetradarlogs').addClass("active");
                    break; 
            }

            window.firstrun = true;
            $("#reptitle div:first-child").hide();
            $("#reptitle div").css("top", parseInt($(".grtop").height()));

            <% if (ViewModel.IsAssetRadar) {
                   if (ViewModel.ScanServers.Count > 1 || !ViewModel.IsCdrEnabled) { %>
                let serverSelectHeight = $('#selectserverd') != undefined && $('#selectserverd').length > 0 ? parseInt($('#selectserverd').height()) : (isFirefox ? 11 : 10);
                let bannersHeight = $('#topBanners') != undefined && $('#topBanners').length > 0 ? parseInt($('#topBanners').height()) + 2 + (isFirefox ? -1 : 0) : 0;
                let extraHeight = serverSelectHeight + bannersHeight;

                $('#reptitle').css({ 'margin-top': extraHeight - 12 + 'px', 'border-top': 'solid 1px #ccc' });
                $('#reptablewrapper').css({ 'margin-top': extraHeight + 16 + 'px' });
                $('#pagesizeDiv').css('top', extraHeight + <%: LS.General.GetMenuHeight() %> + 4 + 'px');
                $('#pagingButtonsDiv').css('top', extraHeight + <%: LS.General.GetMenuHeight() %> + 4 + 'px');
            <%     }
               } %>
            <% if (Request["det"] == "all") { %>
            window.progressbar = $( "#progressbar" ).progressbar({
                value: false
            });
            <% } %>
            <% if (ViewModel.License.HasAccessToFeatures() || (!string.Equals(Request["det"], "web50AssetRadarLogForServer", System.StringComparison.InvariantCultureIgnoreCase) && !string.Equals(Request["det"], "web50AssetRadarLogForAllServers", System.StringComparison.InvariantCultureIgnoreCase))) { %>
                Getreport();
            <% } %>

            $(window).scroll(function () {
                $('#newheadwrap').css({ 'left': 0 - $(this).scrollLeft() });
                $('.menuleft').css({ 'left': 0 - $(this).scrollLeft() });
            });
            $(window).resize(function () {
                adjustheader();
            });

            //#curpage
            $("#pagesize").on("change", function (event) {
                $("#curpage").text("1");
                Getreport();
            });
            $("#nextp").on("click", function (event) {
                event.preventDefault();
                if ($("#nextp").hasClass("disabled")) return;
                $("#curpage").text(parseInt($("#curpage").text()) + 1);
                Getreport();
            });
            $("#prevp").on("click", function (event) {
                event.preventDefault();
                if (parseInt($("#curpage").text()) == 1) return;
                $("#curpage").text(parseInt($("#curpage").text()) - 1);
                Getreport();
            });
            $(document).on("keyup",".filtercol" , function (event) {
                //clear current page
            
                clearTimeout(window.timeout);
                window.timeout = setTimeout(function () {  $("#curpage").text("1");Getreport(); }, 1500);
            });
            $(document).on("click", "#reptable thead tr:first th:not(:last-child)", function (event) {
            
                var d = $(this);
                if (d.hasClass("sorting_asc") || (!d.hasClass("sorting_asc") && !d.hasClass("sorting_desc"))) {
                    $("#reptable th").removeClass("sorting_desc");
                    $("#reptable th").removeClass("sorting_asc");
                    d.addClass("sorting_desc");
                    window.sortdir = "desc";
                }
                else {
                    $("#reptable th").removeClass("sorting_desc");
                    $("#reptable th").removeClass("sorting_asc");
                    d.addClass("sorting_asc");
                    window.sortdir = "asc";
                }
                $("#curpage").text("1");
            
                if(!d.hasClass("colpingth")) Getreport();
                else sortping(d.hasClass("sorting_desc") &&  !$('#pinglink').hasClass("disabled"));
            });

            //sidebalk functions
            $(".clickrescan").on("click", function (event) {
                //rescan report
                event.preventDefault();
                if ($('#reptable tbody tr:not(.reporterror)').length > 0) {
                    <% var license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
                       if (!ViewModel.License.IsAssetScanningAllowed(ViewModel.LicensedAssets)) { %>
                    CustomAlert("<div style='display:block;float:right;'>This installation's licensed asset limit has been reached. Your Miletra license is limited to <%= license.Assets %> assets.<br>To resume scanning assets, please upgrade your license.<br>You can request an upgrade via <a href=\'https://vendor.example/pricing'>this page</a> or contact our sales team directly via <a href='https://vendor.example/contact-sales/' target = '_blank' >sales</a><br>We advise you to select ''I want to add assets or helpdesk agents to my license'' in the ''How can we help you today'' section.</div>", 'Licensed asset limit reached', '');
                    <% } else { %>
               
                    var url = $(this).attr('href');
                    $('#reptablefixedhead thead tr:nth-child(2) th').each(function() {
                        if($(this).find('input').length > 0 && $(this).find('input').val() != '') {
                            url += '&' + $(this).find('input').attr('id').toLowerCase() + '=' + $(this).find('input').val();
                        }
                    });
                    var cl = $(this).clone();
                    cl.attr('href', url);
                    askrescanrep(cl.get(0));
                    <% } %>
                }
                else CustomAlert('No assets in the list.', 'Info', 'info');
            }); 
            $(".clickwol").on("click", function (event) {
                //wake on lan report
                event.preventDefault();
                if ($('#reptable tbody tr:not(.reporterror)').length > 0) {
                    var url = $(this).attr('href');
                    $('#reptablefixedhead thead tr:nth-child(2) th').each(function() {
                        if($(this).find('input').length > 0 && $(this).find('input').val() != '') {
                            url += '&' + $(this).find('input').attr('id').toLowerCase() + '=' + $(this).find('input').val();
                        }
                    });
                    var cl = $(this).clone();
                    cl.attr('href', url);
                    askrescanwol(cl.get(0));
                }
                else CustomAlert('No assets in the list.', 'Info', 'info');
            }); 
        });

    //if rev = true -> just reverse rows
        function sortping(rev) {
            var tr = $("#reptable tbody tr");
            $("#reptable tbody tr").remove();
            if(rev) {
                //if reverse
                $.fn.reverse = [].reverse;
                $("#reptable").append(tr.reverse());

            } else {
                //if no reverse
                $("#reptable").append(tr.get().sort(function(a, b) {
                 
                    switch ($(a).children().first().children().first().attr("src")) {
                    case "<%= LS.General.PathPrefix() %>images/nok.png":
                        a = 2;  
                        break;
                    case "<%= LS.General.PathPrefix() %>images/ok.png":
                        a = 1;
                        break;
                    default:
                        a = 3;
                        break;
                    }
                    switch ($(b).children().first().children().first().attr("src")) {
                    case "<%= LS.General.PathPrefix() %>images/nok.png":
                        b = 2;  
                        break;
                    case "<%= LS.General.PathPrefix() %>images/ok.png":
                        b = 1;
                        break;
                    default:
                        b = 3;
                        break;
                    }
                    return parseInt(a) - parseInt(b);
                }));
            
            }
        }


        function Getreport(allowCache, loadscreen) {
            <% if (ViewModel.IsAssetRadar) { %>
            clearTimeout(assetRadarReportTimeout);
            <% } %>

            var scrollTop = 0;

            if (loadscreen == undefined || loadscreen == true) {
                ShowLoading();
            } else {
                scrollTop = $(window).scrollTop();
            } 

            //scroll to top
            try {
                $(window).scrollTop(0);
            }catch(e){}
        

            //clear all ajax requests and reset ping
            if(window.xhr != undefined){
                $(window.xhr).each(function() {
                    this.abort();
                });
                window.xhr = undefined;
           
                $('#indi').css("display", "none");
                $('#pinglink').attr("href", "javascript:pingassets()");
                $('#pinglink').removeClass("disabled");
                $(".filtercol").removeAttr("disabled");
            }

            var page = parseInt($("#curpage").text());
            var top = parseInt($("#pagesize").val());

            if (page == 1) $("#prevp").addClass("disabled");
            else $("#prevp").removeClass("disabled");


            //search fields
            var search = new Object();
            $("#reptable thead tr input").each(function() {
                if(this.value != "") {
                    search[this.id] = this.value;
                }
            });
            //get sort
            var sort = "";
            var th = $("#reptable thead tr:first");
            if(th.find("th.sorting_asc").length == 1) {
                if (th.find("th.sorting_asc").text() != "") sort = "&order=asc&orderby=" + encodeURIComponent(th.find("th.sorting_asc").attr('data-actualTitle'));
            } else if (th.find("th.sorting_desc").length == 1) {
                if (th.find("th.sorting_desc").text() != "") sort = "&order=desc&orderby=" + encodeURIComponent(th.find("th.sorting_desc").attr('data-actualTitle'));
            }

            var cache = "&cache=1";
            if (window.firstrun ||  window.refresh || allowCache == false ) cache = "&cache=0";


            var url = "<%= LS.General.PathPrefix() %>ReportJson.aspx?det=<%: Server.UrlEncode(ViewModel.ReportName) %><%= ViewModel.DbParams %>&top=" + top + "&page=" + page + sort+cache;
      

            if(window.xhr != undefined){
                $(window.xhr).each(function() {
                    this.abort();
                });
                window.xhr = new Array();
            }else {window.xhr = new Array();}

            <% if (ViewModel.IsAssetRadar) { %>
            assetRadarActiveRequest = null;
            <% } %>

            var t = $.post(url, search, function(data, textStatus) {

            var columnsCounter = new Array();
            var allNewNames = new Array();
            var columnsNameCounter = new Object();
            var dataCounter = 0;

                //FIRST time: create header + set options
                if (window.firstrun) {
                    window.hasassetid = -1;
                    window.hasthestate = -1;
                    window.backgroundcolor = -1;
                    window.foregroundcolor = -1;
                    window.hasos = -1;
                    window.hasicon = false;
                    var head = ""; 


                    for (var i = 0; i < data.Columns.length; i++) {
                        var columnTitle = data.Columns[i];
                        if (reportColumnRenames[columnTitle] !== undefined) {
                            columnTitle = reportColumnRenames[columnTitle];
                        }
                        if (data.Columns[i].toLowerCase() == "icon") {
                            window.hasicon = true;
                            head += "<th style='min-width: 0px;'></th>";
                        } 
                        else if (data.Columns[i].toLowerCase() == "icon2" || data.Columns[i].toLowerCase() == "icon3") head += ("<th style='min-width: 0px;'></th>");
                        else if (data.Columns[i].toLowerCase() == "deviceassetid") head += "";
                        else if (data.Columns[i].toLowerCase() == "assetidvpc") head += "";
                        else if (data.Columns[i].toLowerCase() == "foregroundcolor") window.foregroundcolor = i;
                        else if (data.Columns[i].toLowerCase() == "backgroundcolor") window.backgroundcolor = i;
                        else if (data.Columns[i].toLowerCase() == "assetid") window.hasassetid = i;
                        else if (data.Columns[i].toLowerCase() == "thestate") window.hasthestate = i;
                        else if (data.Columns[i].toLowerCase() == "deviceid") window.hasdeviceid = i; 
                        else if (data.Columns[i].toLowerCase() == "os") {
                            window.hasos = i;
                       
                            head += ("<th style='min-width: " + 0 + "px;' data-actualTitle='" + data.Columns[i] + "'>" + columnTitle + "</th>");
                        } else if (data.Columns[i].toLowerCase() != "picture" && data.Columns[i].toLowerCase() != "assetid" && data.Columns[i].toLowerCase() != "foregroundcolor" && data.Columns[i].toLowerCase() != "backgroundcolor" && data.Columns[i].toLowerCase() != "reportquery" && data.Columns[i].toLowerCase() != "thestate" && data.Columns[i].toLowerCase() != "packageid" && data.Columns[i].toLowerCase().indexOf("hyperlink_name_") != 0) {
                        
                            <% if (Request["det"] == "all") { %>
                            head += ("<th data-actualTitle='" + data.Columns[i] + "'>" + columnTitle + "</th>");
                         
                            <% } else { %>
                            head += ("<th style='min-width: 0px;' data-actualTitle='" + data.Columns[i] + "'>" + columnTitle + "</th>");
                            <% } %>
                        
                        }else if (data.Columns[i].toLowerCase() == "picture")
                            head += ("<th data-actualTitle='" + data.Columns[i] + "'>" + columnTitle + "</th>");

                    
                        if (data.Columns[i].toLowerCase().indexOf("hyperlink_") == 0 && data.Columns[i].toLowerCase().indexOf("hyperlink_name_") != 0) {
                            columnsCounter.push(i);
                        }

                        if (data.Columns[i].toLowerCase().indexOf("hyperlink_name_") == 0) {
                            if(data.AddedRows[i] != undefined){
                                columnsNameCounter[dataCounter] = data.AddedRows[0][i];   
                                dataCounter++;
                            }
                        }

                        if (data.Columns[i].toLowerCase() === "ipv4address") window.hasipv4 = i;
                        if (data.Columns[i].toLowerCase() === "discoveredby") window.hasdiscoveredby = i; 
                    }

                    <% if (ViewModel.IsAssetRadar) { %> 
                    if (window.hasassetid && window.hasipv4 && window.hasdiscoveredby) {
                        head = "<th></th>" + head;
                    }
                    <% } %> 
                    head = "<tr><th></th>" + head;

                    var arrayCounter = 0;
                    for (var da = 0; da < data.AddedRows.length; da++) {
                        for (var cc = 0; cc < columnsCounter.length; cc++) {
                            allNewNames[arrayCounter] = data.AddedRows[da][columnsCounter[cc]+1];
                            arrayCounter++;
                        }

                    }
                    
                    <% if (Request["det"] == "all" && LS.User.Current().IsInRole(LS.Enums.Permission.ManageReports)) { %>
                    head += "<th></th><th style='width: 100%;'></th></tr><tr><th></th>";
                    <% } else { %>
                    head += "<th style='width: 100%;'></th></tr><tr><th></th>";
                    <% } %>
                    <% if (ViewModel.IsAssetRadar) { %> 
                    if (window.hasassetid && window.hasipv4 && window.hasdiscoveredby) {
                        head += "<th><input type='checkbox' class='checkall' style='margin-left: 6px;'/></th>";
                    }
                    <% } %> 
                    if (window.hasicon) {
                        head += "<th></th>";
                    } 

                    for (var f = 0; f < data.Columns.length; f++) {
                        if (data.Columns[f].toLowerCase() == "icon" || data.Columns[f].toLowerCase() == "deviceassetid" || data.Columns[f].toLowerCase() == "assetidvpc" || data.Columns[f].toLowerCase() == "deviceid") { 
                            head += "";
                        }
                        else if (data.Columns[f].toLowerCase() == "icon2" || data.Columns[f].toLowerCase() == "icon3") {
                            head += "<th></th>";
                        }
                        else if (data.Columns[f].toLowerCase() != "assetid" && data.Columns[f].toLowerCase() != "reportquery" && data.Columns[f].toLowerCase() != "thestate" && data.Columns[f].toLowerCase() != "foregroundcolor" && data.Columns[f].toLowerCase() != "backgroundcolor" && data.Columns[f].toLowerCase() != "packageid" && data.Columns[f].toLowerCase().indexOf("hyperlink_name_") != 0) {
                            head += ("<th><input type='text' class='filtercol reportsearchfield stylish' id='" + data.Columns[f] + "' ></th>");
                        }
                    }

                    <% if (Request["det"] == "all" && LS.User.Current().IsInRole(LS.Enums.Permission.ManageReports)) { %>
                    head += "<th></th><th style='width: 100%;'></th></tr>";
                    <% } else { %>
                    head += "<th style='width: 100%;'></th></tr>";
                    <% } %>
                
                    $("#reptable").prepend("<thead>" + head + "</thead>");

                    
                    <% if (ViewModel.IsAssetRadar) { %>
                    $("#reptable thead tr:first th[data-actualTitle='Last successful scan']").addClass("sorting_desc");
                    window.sortdir = "desc";
                    <% } %>

                    //Create fixed head
                    CreateFixedhead();

                    window.firstrun = false;

                    //edit left column, show right links
                    if (window.hasassetid != -1) {
                        $("#pinglink").parent().show();
                        $(".clickrescan").parent().show();
                        $(".clickwol").parent().show();
                        
                        if('<%= (Request["det"] != "web50deploymentLogs" || LS.General.IsGroup(Request["det"])) && LS.User.Current().IsInRole(LS.Enums.Permission.Deployment) %>' == "True") {
                            $(".deploymentMenu").show();    
                        }
                    }
                }

                //reset ping column
                if ($("td.colping").length != 0) $("th.colpingth").remove();

                $('#newheadwrap .checkall').prop('checked', false); 

                //create body
                var body = "";
                var teller = 0;
                var nameCounter = 0;
                for (var j = 0; j < data.AddedRows.length; j++) {
                    teller++;
                                
                    var trattrs = "";
                    //if assetid -> set tr.id 
                    if (window.hasassetid != -1) trattrs += ("id='" + htmlEncode(data.AddedRows[j][window.hasassetid]) + "' ");
                    <% if (Request["det"] == "all") { %>
                    trattrs += ("id='" + htmlEncode(data.AddedRows[j][1]) + "' ");

                    if (data.AddedRows[j][2] == "0") trattrs += "class='lgr'";


                    <% } %>

                    if (window.foregroundcolor != -1 && data.AddedRows[j][window.foregroundcolor].toString() === 'red') trattrs += " class='rred'";
                    else if (window.hasthestate != -1 && data.AddedRows[j][window.hasthestate] != 1) trattrs += " class='lgr'";


                    body += "<tr ";
                
                    if ((window.backgroundcolor != -1) || (window.foregroundcolor != -1)) {
                        body += " style='";
                    
                        if (window.backgroundcolor != -1) {
                            body += "background-color:" + htmlEncode(data.AddedRows[j][window.backgroundcolor].toString()) + ";"; 
                        }
                        if (window.foregroundcolor != -1) {
                            body += "color:" + htmlEncode(data.AddedRows[j][window.foregroundcolor].toString()) + ";";  
                        }
                        body += "'";

                    }
               
                    body += trattrs;
                    if(teller % 2 != 0) body += ' class="uneven"';
                    body += "><td></td>";

                    <% if (ViewModel.IsAssetRadar) { %> 
                    if (window.hasassetid && window.hasipv4 && window.hasdiscoveredby) {
                        body += "<td><input type='checkbox' class='chkrem' data-assetid='" + htmlEncode(data.AddedRows[j][window.hasassetid]) + "' data-ipv4='" + htmlEncode(data.AddedRows[j][window.hasipv4]) + "' data-server='" + htmlEncode(data.AddedRows[j][window.hasdiscoveredby]) + "' data-deviceid='" + htmlEncode(data.AddedRows[j][window.hasdeviceid]) + "'/></td>";
                    }
                    <% } %>
                    <% if (Request["det"] == "all" && LS.User.Current().IsInRole(LS.Enums.Permission.ManageReports)) { %>
                    body += "<td><a title='edit report' href='<%= LS.General.PathPrefix() %>Report/editreport.aspx?det="+htmlEncode(data.AddedRows[j][1])+"'><img src='<%= LS.General.PathPrefix() %>images/report_edit.png'' width='16' height='16' border='0' /></a></td>";
                    <% } else { %> 
                    if (!window.hasicon) body += "<td><img width='10' height='10' src='<%= LS.General.PathPrefix() %>images/repsm.gif' style='margin-top:2px;margin-bottom:2px;'></td>";
                    <% } %>
                
                var contentWritten;

                    for (var k = 0; k < data.Columns.length; k++) {
                        if (data.Columns[k].toLowerCase().indexOf("hyperlink_name_") != 0 && data.Columns[k].toLowerCase() != "assetid" && data.Columns[k].toLowerCase() != "reportquery" && data.Columns[k].toLowerCase() != "foregroundcolor" && data.Columns[k].toLowerCase() != "backgroundcolor" && data.Columns[k].toLowerCase() != "thestate" && data.Columns[k].toLowerCase() != "deviceassetid" && data.Columns[k].toLowerCase() != "assetidvpc" && data.Columns[k].toLowerCase() != "packageid" && data.Columns[k].toLowerCase() != "deviceid") { 
                            contentWritten = false;
                            for (var vv = 0; vv < columnsCounter.length; vv++) {
                                if (k == columnsCounter[vv]) {
                                    body += ('<td><span style="white-space: nowrap;"><a href="' + htmlEncode(data.AddedRows[j][k]) + '" target="_blanc">'+ htmlEncode(allNewNames[nameCounter]) +'</a></span></td>');
                                    contentWritten = true;
                                    nameCounter++;
                                }
                            }

                            if (!contentWritten) {
                                var cellValue = data.AddedRows[j][k];
                                var cellColumn = data.Columns[k].toLowerCase();
                                if (cellColumn != "icon" && cellColumn != "icon2" && cellColumn != "icon3" && cellColumn != "picture") {
                                    cellValue = htmlEncode(cellValue);
                                }
                                body += ('<td><span style="white-space: nowrap;">' + cellValue + '</span></td>');
                            }
                        }
                    }

                    <% if (Request["det"] == "all" && LS.User.Current().IsInRole(LS.Enums.Permission.ManageReports)) { %>
                    body += "<td><a href='#' title='delete report' class='delreport' data-testid='button-deleteReport' id='"+htmlEncode(data.AddedRows[j][1])+"'><img src='<%= LS.General.PathPrefix() %>images/delete.png'/></a></td>";
                    <% } %>
                    body += "<td></td></tr>";
               
               
                }
                $("#reptable tbody tr").remove();
                $("#reptable tbody").html(body);


                //calc total
                var total = parseInt(data.Emsg);
                $('#reptable').attr('rel', total);
                var lastpage = $("#pagesize").val() * page;
                if (lastpage > total) lastpage = total;
                if (total <= $("#pagesize").val()) $("#totalassets").text(total);
                else $("#totalassets").text((((page - 1) * $("#pagesize").val()) + 1) + "-" + lastpage + "/" + total);

                //if no paging
                if (total < 250) $("#reptitle div").hide();
                else if (total < $("#pagesize").val()) { $("#reptitle div").show(); $("#reptitle div#pagingButtonsDiv").hide(); }
                else $("#reptitle div").show();
            
            
                //disable next page 
                if (page * $("#pagesize").val() >= total) $("#nextp").addClass("disabled");
                else $("#nextp").removeClass("disabled");

                //align numeric right
                $('#reptable tbody tr td').filter(function() {
                    return this.innerHTML.match( /^[0-9\s\,]+$/ );
                }).css('text-align', 'right');
                
                //if no rows, display error
                if (data.AddedRows.length == 0) {
                    body = "<tr class='reporterror rred'>";
                    body += "<td><img width='10' height='10' src='<%= LS.General.PathPrefix() %>images/warning.gif' style='margin-top:2px;margin-bottom:2px' valign='top' /></td>";
                    body += "<td style='width:100%' colspan='" + (data.Columns.length) + "'>This report has no results!</td>";
                    body += "</tr>";
                    $("#reptable tbody tr").remove();
                    $("#reptable tbody").html(body);
                
                }
                if (data.Error) {
                    body = "<tr class='reporterror rred'>";
                    body += "<td><img width='10' height='10' src='<%= LS.General.PathPrefix() %>images/warning.gif' style='margin-top:2px;margin-bottom:2px' valign='top' /></td>";
                    body += "<td style='width:100%' colspan='" + (data.Columns.length)+ "'>Error: " + data.Emsg + "</td>";
                    body += "</tr>";
                    $("#reptable tbody tr").remove();
                    $("#reptable tbody").html(body);
                    $("#reptitle div").hide();
                    $("#totalassets").text("0");
                    $("#newheadwrap").hide();
                    $("#reptable thead").hide();
                }

            changeCulumnNames('reptable');
            changeCulumnNames('reptablefixedhead');

            //adjust header sizes
            adjustheader();

            //remove hh:mm:ss if they're 00:00:00
            var tempVar;
            $("#reptable tbody tr td").each(function() {
                tempVar = $(this).text();
                if (tempVar.indexOf("00:00:00") > 0) {
                    tempVar = tempVar.replace("00:00:00","");
                    $(this).text(tempVar);
                }
            });
            if(loadscreen == undefined || loadscreen == true){
                HideLoading();
            }
            <% if (Request["det"] == "all") { %>
            //start getting totals if det=all
            if(window.totalss == undefined) gettotals();
            <% } %>

            }, "json").always(function() {
                assetRadarActiveRequest = null;
            });
            window.xhr.push(t);
            <% if (ViewModel.IsAssetRadar) { %>
            assetRadarActiveRequest = t;
            <% } %>

            if (scrollTop > 0) {
                $(window).scrollTop(scrollTop);
            }

            <% if (ViewModel.IsAssetRadar) { %>
            if (!document.hidden) {
                assetRadarReportTimeout = setTimeout(function () { assetRadarRefresh(); }, 10000);
            }
            <% } %>
        }

        function assetRadarRefresh() {
            if (document.hidden) {
                clearTimeout(assetRadarReportTimeout);
                return;
            }
            if (assetRadarActiveRequest && assetRadarActiveRequest.readyState !== 4) {
                clearTimeout(assetRadarReportTimeout);
                assetRadarReportTimeout = setTimeout(function () { assetRadarRefresh(); }, 10000);
                return;
            }
            if ($('.chkrem:checked').length === 0) {
                Getreport(false, false);
            }
            else {
                clearTimeout(assetRadarReportTimeout);
                assetRadarReportTimeout = setTimeout(function () { assetRadarRefresh(); }, 10000);
            }
        }

        document.addEventListener('visibilitychange', function () {
            if (!document.hidden) {
                <% if (ViewModel.IsAssetRadar) { %>
                clearTimeout(assetRadarReportTimeout);
                assetRadarRefresh();
                <% } %>
            }
        }); 

        function htmlEncode(value) {
            return String(value).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/"/g, '&quot;').replace(/'/g, '&#39;');
        }

        function ShowLoading() {
            $("#loadingDialog").show();
            $("#loadingDialog2").show();
        }
        function HideLoading() {
            $("#loadingDialog").hide();
            $("#loadingDialog2").hide();
        }
        function AdjustLastcolumn() {
            $("#reptable colgroup col:last-child").attr("width", $("#reptable colgroup col:last-child").attr("width") - 23);
        }
   
        function pingassets() {
            if($('#reptable tbody tr:not(.reporterror)').length > 0) {
                $('#pinglink').attr("href", "#");
                $('#pinglink').addClass("disabled");
                $(".filtercol").attr("disabled", "disabled");

                var firsttime = false;

                if ($(".colping").length == 0) {
                    //head
                    $("#reptable thead tr:nth-child(1)").prepend("<th class='colpingth' style='padding:2px;'></th>");
                    $("#reptable thead tr:nth-child(2)").prepend("<th class='colpingth' style='padding:2px;'><img width='16' height='16' src='<%= LS.General.PathPrefix() %>images/tester.png' />P</th>");
                    $("#reptablefixedhead thead tr:nth-child(1)").prepend("<th class='colpingth' style='padding:2px;width:15px;'>Ping</th>");
                    $("#reptablefixedhead thead tr:nth-child(2)").prepend("<th class='colpingth' style='padding:2px;width:15px;'><img width='16' height='16' src='<%= LS.General.PathPrefix() %>images/tester.png' /></th>");
                    //Colgroup

                    AdjustLastcolumn();

                    firsttime = true;
                }
                //pingers
                window.pingers =[];
                window.repingers = [];
                $("#reptable tbody tr").each(function (key, value) {
                    if (firsttime) {
                        $(value).prepend("<td class='colping' width='10' style='padding:2px;' valign='top'><img width='10' height='10' style='margin-top:2px' class='pinger' rel='" + $(this).attr("id") + "' class='scanningIndicator' src='<%= LS.General.PathPrefix() %>images/indicator.gif' name='indi'></td>");
                    }
                
                    if($.inArray($(this).attr("id"), window.pingers) == -1)window.pingers.push($(this).attr("id"));
                 
                });
                $('.colping').css("display", "");

                adjustheader();

                $('.pinger').attr("src", "<%= LS.General.PathPrefix() %>images/indicator.gif");
           
                $.ajaxSetup({ cache: false });
                window.pingassets.count = 0;
                window.pingassets.total = $(".pinger").length;
                $(window.pingers).each(function (key, value) {
                    PingAsset($("#reptable tbody tr#"+value +" .pinger"));
                });
            }
            else CustomAlert('No assets in the list.', 'Info', 'info');
        }
        
        function PingAsset(asset) {
            var $asset = $(asset);

            $.ajaxSetup(({ cache: false }));
            
            var t= $.getJSON('<%= LS.General.PathPrefix() %>ping.aspx', { assetid: $asset.attr("rel") }, function (data) {
                window.pingassets.count += $asset.length;
                 switch (data.Status) {
                        case 1: //online
                            $($asset).attr("src", "<%= LS.General.PathPrefix() %>images/ok.png");
                            break;
                        case 2: //offline
                           $($asset).attr("src", "<%= LS.General.PathPrefix() %>images/nok.png");
                            break;
                        case 3: //vproAMT
                            $($asset).attr("src", "<%= LS.General.PathPrefix() %>images/orange.png");
                            break;
                        default: //neutral response
                        $($asset).attr("src", "<%= LS.General.PathPrefix() %>images/neutral.png"); 
                        }
                $asset.className = $asset.className;//force faster redraw trick
                if (window.pingassets.count == window.pingassets.total) {
                    if(window.repingers.length == 0) {
                        //check if really complete
                        $('#indi').css("display", "none");
                        $('#pinglink').attr("href", "javascript:pingassets()");
                        $('#pinglink').removeClass("disabled");
                        $(".filtercol").removeAttr("disabled");
                        window.pingers = null;
                    }
                    else {
                        window.pingassets.count = window.pingassets.count - window.repingers.length;
                        for(var i = 0; i < window.repingers.length; i++) {
                            PingAsset(window.repingers[i]);
                        }   
                        window.repingers = [];
                    }            
                } 
            }).fail(function() {
                window.pingassets.count += $asset.length;
                repingers.push(asset);
                if (window.pingassets.count == window.pingassets.total) {
                    window.pingassets.count = window.pingassets.count - window.repingers.length;
                        for(var i = 0; i < window.repingers.length; i++) {
                            PingAsset(window.repingers[i]);
                        }
                    window.repingers = [];
                }
            });
        
            if(window.xhr == undefined)window.xhr = new Array();
            window.xhr.push(t);
        }
        jQuery.expr[':'].Contains = function (a, i, m) {
            return (a.textContent || a.innerText || "").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
        };
        
        function CreateFixedhead() {
            var head = $("#reptable thead").clone();

            var top = $('#TopBar').height();
            top += parseInt($("div#reptitle").height()) + 13;
            if ($('#topBanners') !== undefined && $('#topBanners').length > 0) {
                top += parseInt($('#topBanners').height()) + 2 + (isFirefox ? -1 : 0);
            }
            <% if (ViewModel.IsAssetRadar) {
                   if (ViewModel.ScanServers.Count > 1) { %>
                    top += ($("div#selectserverd").height() + (isFirefox ? 4 : 3));
                <% } else if (!ViewModel.IsCdrEnabled) { %>
                    top -= isFirefox ? 0 : 1;
                <% }
               } %>

            var table = $("<div id='newheadwrap' style='border-left: 1px solid #B6B6B6;border-bottom: 1px solid #B6B6B6;position: fixed; width:100%; top:" + top +"px;left:0px; margin-left: <%: LS.General.GetNavigationLeftWidth() + 10 %>px;'><table id='reptablefixedhead' class='reptable' style='width: 100%;table-layout:fixed;' cellspacing='0' cellpadding='0'></table></div>");
            $("#reptablewrapper").before(table);
            $("#reptablefixedhead").html(head);
            

            
           
            $("#reptablefixedhead thead tr:first").on("click","th", function (event) {

              
                var index = ($(this).index()+1);
                
              
                $("#reptable thead tr:first th:nth-child(" + index + ")").trigger("click");
                //sorting icon
                var th = $(this);
                if (th.hasClass("sorting_desc")) {
                    $("#reptablefixedhead th").removeClass("sorting_desc");
                    $("#reptablefixedhead th").removeClass("sorting_asc");
                    th.addClass("sorting_asc");
                } else {
                    $("#reptablefixedhead th").removeClass("sorting_desc");
                    $("#reptablefixedhead th").removeClass("sorting_asc");
                    th.addClass("sorting_desc");
                }
            });


            //search
            $("#reptablefixedhead thead input.filtercol").on("keyup", function (event) {

              
                //copy val
                $("#reptable thead tr:nth-child(2) th:nth-child(" + ($(this).parent().index()+1) + ") input.filtercol").val(this.value);
                //trigger
                $("#reptable thead input.filtercol").trigger("keyup");
            });


        }
        function adjustheader() {
            var reptableWidth = $("#reptable").width();
            if (reptableWidth) {
                $("#reptablefixedhead").css("width", $("#reptable").width() + "px");
                $("#reptitle").css("width", $("#reptable").width() - 11 + "px");
                $("#newheadwrap").css("width", $("#reptable").width() + "px");

                $("#reptablefixedhead thead tr:first th:not(:last-child)").each(function (key, obj) {
                    var w = $("#reptable thead tr:first th:nth-child(" + (key+1) + ")").width();
                    var minw = $("#reptable thead tr:first th:nth-child(" + (key + 1) + ")").css("min-width");
                    var ww = $(this).width();
                    if(w <  minw) w = minw;
                    if(ww>w) w = ww;
                    //set min width if not first
                
                    if(key != 0) $("#reptable thead tr:first th:nth-child(" + (key + 1) + ")").css("min-width", w+"px");

                    $(this).css("width", w + "px");
                });
            }
        }
        function gettotals() {
            $.ajaxSetup({ cache: false });
            window.totalss = new Array();
            //put all in window array
            $('#reptable tbody tr').each(function () {
                window.totalss.push(this.id);
            });

              
            window.progressbar.progressbar("option", "max", window.totalss.length);
            gettotal();
            //get json status and start next gettotal()
        }

        function gettotal() {
            var id = window.totalss.shift();
            var $report = $("#reptable tbody tr#" + id + " td:nth-child(3)");
            $.ajaxSetup(({ cache: false }));
            $.getJSON('<%= LS.General.PathPrefix() %>totalreport.aspx', { report: id }, function (data) {
                  
                var $par = $report.parent();
                if (data.Status == '-1') {
                    $($report).html('error');
                    $par.addClass("rred");
                    $par.removeClass("lgr");

                } else {
                    $($report).html(data.Status);
                    $par.removeClass("rred");
                    $par.removeClass("lgr");
                    if (data.Status == '0') {
                        $par.addClass("lgr");
                    }
                }
                //effect
                window.progressbar.progressbar("value", (window.progressbar.progressbar("option", "max" ) -window.totalss.length) );
                $report.hide().fadeIn();
                if(window.totalss.length > 0) setTimeout(gettotal,500);//continue loop
                else {
                    window.progressbar.progressbar("destroy"); //hide progressbar
                    $("#totalprogress").hide();
                }
            });

        }

        function redirectToExport(id, hyperlink) {
            //no export to xlsx if total > 1048576
            if (id == 'exportxls' && parseInt($('#reptable').attr('rel')) > 1048576)
                    CustomAlert("This report is too large for a xlsx file. Please export as .csv or .xml ", "Error", "error");
            else {
                var url = hyperlink;
                var asccol = $("#reptable thead tr:first").find("th.sorting_asc").text();
                var desccol = $("#reptable thead tr:first").find("th.sorting_desc").text();
                url += '&orderby=' + (asccol == '' ? desccol.toLowerCase() : asccol.toLowerCase());
                if ($("#reptable thead tr:first").find("th.sorting_asc").length == 1) url += '&order=asc';
                else if ($("#reptable thead tr:first").find("th.sorting_desc").length == 1) url += '&order=desc';
                $('#reptablefixedhead thead tr:nth-child(2) th').each(function() {
                    if ($(this).find('input').length > 0 && $(this).find('input').val() != '' && $(this).find('input').attr('id') !== undefined && $(this).find('input').attr('id') !== '') { 
                        url += '&[' + $(this).find('input').attr('id').toLowerCase() + ']=' + $(this).find('input').val();
                    }
                });
                window.location = url;
            }
        };

        $(document).on('click', '.exportlink', function (e) {
            e.preventDefault();
            var element = $(this);

            $.post('<%= LS.General.PathPrefix() %>Export.aspx?action=checkIsAllowed', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                }
                else {
                    if (!data.ReturnValues.IsAllowed) {
                        CustomAlert(data.ReturnValues.Message, 'Exporting not allowed', 'warning');
                    }
                    else {
                        redirectToExport(element.attr('id'), element.attr('href'));
                    }
                }
            })
        });

        $(document).on("click", ".executeNow", function(e) {
            e.preventDefault();
                if("<%= LS.CF.DeploymentActions.IsShareFilledIn() %>".toLowerCase() == "true"){
                    var filters = new Object();
                    $("#reptablefixedhead .reportsearchfield").each(function() {
                        if(this.value != "") {
                            filters[this.id] = this.value;
                        }
                    });
                    var filtersJSON = JSON.stringify(filters);
                <% if (LS.General.IsGroup(Request["det"])) { %>
                StandardDialog("<%= LS.General.PathPrefix() %>deployment/ScheduleActions.aspx?action=addConfig&source=group&groupID=<%= HttpUtility.UrlEncode(Request["@assetgroupid"]) %>&filters="+encodeURIComponent(filtersJSON), "Deploy", function (data) {
                    var r = $.parseJSON(data);
                    if (r.Error) {
                        $(".ui-dialog-buttonpane .verror").remove();
                        $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> " + r.Emsg + "</span><br></div>");

                        return false;
                    } else {
                        return true;
                    }
                }, undefined, undefined, "Are you sure you want to deploy this package?");
                <% } else if (Request["det"] != "web50deploymentLogs") {
                       bool isFirstParameter = true;
                       List<string> requestKeys = Request.Params.AllKeys.ToList();
                       StringBuilder reportParameters = new StringBuilder();
                       foreach (string requestKey in requestKeys)
                       {
                           if (requestKey == null || requestKey.IndexOf('@') != 0)
                               continue;
                           string parameterValue = Request[requestKey];
                           reportParameters.Append(isFirstParameter ? requestKey + "=" + parameterValue : ";-;" + requestKey + "=" + parameterValue);
                           isFirstParameter = false;
                       }
                       string encodedParameters = HttpUtility.UrlEncode(reportParameters.ToString()); %>
                    StandardDialog("<%= LS.General.PathPrefix() %>deployment/ScheduleActions.aspx?action=addConfig&report=<%= HttpUtility.UrlEncode(Request["det"]) %>&source=report&params=<%= encodedParameters %>&filters="+encodeURIComponent(filtersJSON), "Deploy", function (data) {
                        var r = $.parseJSON(data);
                        if (r.Error) {
                            $(".ui-dialog-buttonpane .verror").remove();
                            $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> " + r.Emsg + "</span><br></div>");
                            return false;
                        } else {
                            return true;
                        }
                    },undefined, undefined, "Are you sure you want to deploy this package?");
                <% } %>
                }else{
                    CustomAlert("Provide an account with read-execute rights only on the shared folder.<br/>Using an administrator account is a severe security risk!<br/>This password will be accessible to all users. Click <a href='<%= LS.General.PathPrefix() %>deployment/packageshares.aspx'>here</a> to enter the details.","Warning","warning");
                }
        });

        /* Asset Radar logs */
        $(document).on('click', '#newheadwrap .checkall', function () {
            $('#reptable .chkrem').prop('checked', $(this).prop('checked'));
        });

        $(document).on('click', '#assetRadarAddToQueue', function (e) {
            e.preventDefault();
            var counter = 0;
            var tmprow = new Object();
            $("#reptable tbody tr:visible input.chkrem:checked").each(function (key) {
                if (tmprow[$(this).attr('data-ipv4')] === undefined) {
                    tmprow[$(this).attr('data-ipv4')] = $(this).attr('data-assetid') + '|||' + $(this).attr('data-server');
                    counter++;
                }
            });

            if (counter === 0) {
                CustomAlert("No logs selected.", "", "warning");
            }
            else {
                CustomConfirmdialog('Are you sure you want to add the selected ' + counter + ' log(s) to the scanning queue?', function (dat) {
                    if (dat) {
                        ShowLoading();
                        $.post('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/AssetRadarActions.aspx?action=addtoqueue', { "targets": JSON.stringify(tmprow) }, function (data) {
                            HideLoading();
                            data = JSON.parse(data);
                            if (data.Error) {
                                CustomAlert(data.Emsg, "Error", "error");
                            }
                            else {
                                CustomAlert("Your selection has been added to the scanning queue.", "Info", "info");
                            }
                        });
                    }
                    else return false;
                });
            }
        });

        $(document).on('click', '#assetRadarDelete', function (e) {
            e.preventDefault();
            var assetIds = 0;
            var counter = 0;
            var tmprow = new Object();
            $("#reptable tbody tr:visible input.chkrem:checked").each(function (key) {
                tmprow[$(this).attr('data-deviceid')] = $(this).attr('data-assetid');
                counter++;
                if ($(this).attr('data-assetid') !== undefined && $(this).attr('data-assetid').length > 0) {
                    assetIds++;
                }
            });

            if (counter === 0) {
                CustomAlert("No logs selected.", "", "warning");
            }
            else {
                if (assetIds === 0) {
                    CustomConfirmdialog('Are you sure you want to delete the selected ' + counter + ' log(s)?', function (dat) {
                        if (dat) {
                            ShowLoading();
                            $.post('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/AssetRadarActions.aspx?action=deletelogswithoutassets', { Ok: JSON.stringify(tmprow) }, function (data) {
                                HideLoading();
                                data = JSON.parse(data);
                                if (data.Error) {
                                    CustomAlert(data.Emsg, 'Error', 'error');
                                }
                                else {
                                    Getreport();
                                }
                            });
                        }
                        else return false;
                    });
                }
                else {
                    StandardDialog('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/AssetRadarActions.aspx?action=deletelogs&assets=' + assetIds, "Delete Asset Radar Logs", function (data) {
                        data = JSON.parse(data);
                        if (data.Error) {
                            CustomAlert(data.Emsg, 'Error', 'error');
                        }
                        else {
                            Getreport();
                        }
                    }, "Ok", tmprow);
                }
            }
        });

        $(document).on('click', '#assetRadarDeleteAll', function (e) {
            e.preventDefault();
            var server = '<%: ViewModel.Servername == "All Scanservers" ? "" : ViewModel.Servername %>';
            CustomConfirmdialog('Are you sure you want to delete all log(s)' + (server === '' ? '' : (' detected by ' + server)) + '?', function (dat) {
                if (dat) {
                    ShowLoading();
                    $.post('<%= LS.General.PathPrefix() %>Scanning/AssetRadar/AssetRadarActions.aspx?action=' + (server === '' ? 'deletealllogs' : 'deletelogsforserver'), { server: server }, function (data) {
                        HideLoading();
                        data = JSON.parse(data);
                        if (data.Error) {
                            CustomAlert(data.Emsg, "Error", "error");
                        }
                        else {
                            Getreport();
                        }
                    });
                }
                else return false;
            });
        }); 
    </script>
</asp:Content>
<asp:Content ID="MainContentBlock" ContentPlaceHolderID="MainContent" runat="server">
    <div id='loadingDialog' class='ui-widget-overlay' style='position: fixed; text-align: center;
        width: 100%; height: 100%; z-index: 1001; display: none;'>
    </div>
    <div id='loadingDialog2' style='padding: 5px; border: 1px solid black; background-color: white;
        color: black; font-size: 20px; position: fixed; top: 50%; left: 40%; z-index: 1009; display: none;'>
        <img class='loadingGif' style='float: left; margin-right: 5px;' src='<%= LS.General.PathPrefix() %>images/loading.gif' /><div style='float: left;'>
            Processing ...</div>
    </div>
    
    
    <% if (ViewModel.ScanServers.Count > 1 && ViewModel.IsAssetRadar) { %>
    <div class="config" style="position: fixed; width: 100%;">
        <div class="scanningblock" style="width: 100%; padding-right: 0; top: 0;">
            <div id="SelectServerTab" style="margin-top: 0px;width:100%">
                <div class="menubar" id="MainContent_Div1">
                    <div id="menuheader">
                        <div>
                            <%= new LS.CustomControls.LsTabsControl
                                {
                                    ID = "selectserverd",
                                    Selected = ViewModel.Servername,
                                    CustomStyle = "float: left;",
                                    Names = ViewModel.ScanServers.Select(server => server.ServerName).ToList(),
                                    Links = ViewModel.ScanServers.Select(server => LS.General.PathPrefix() + "Scanning/report.aspx?det=web50AssetRadarLogFor"
                                        + (server.ServerName == "All Scanservers" ? "AllServers" : "Server")
                                        + "&r&title=Asset+Radar+Log+For+"
                                        + (server.ServerName == "All Scanservers" ? "All Servers" : "Server+" + HttpUtility.UrlEncode(server.ServerName))
                                        + "&@server=" + HttpUtility.UrlEncode(server.ServerName)).ToList(),
                                    Icons = new List<string> { "server.png" }
                                } %>
                        </div>
                        <div class="clearall">
                        </div>
                    </div>
                </div>
            </div>
        </div>
    </div>
        <br class="clear" />
        <% } %>
    <% if (ViewModel.IsAssetRadar && !ViewModel.IsCdrEnabled) { %>
        <div id="topBanners">
            <% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?id=CdrIsDisabled&display=1&type=0&static=" + LS.Models.InfoBlocks.StaticInfoBlock.CdrIsDisabled.InfoBlockId.ToString()); %>
        </div>
    <% } %>
    <% if (Request["det"] == "all") { %>
    <div id="totalprogress" style="background-color: var(--surface-raised); position: fixed; bottom: 10px;
        left: 5px; width: 140px; height: 25px; z-index: 9999;">
        <span style="width: 100%; display: block; text-align: center;">updating report totals</span>
        <div id="progressbar" style="width: 140px; height: 10px; z-index: 9999;">
        </div>
    </div>
    <% } %>
    <div id="reptitle" data-cy="scanning-reptitle">
        <span id="titletext">
            <%: ViewModel.Title %></span> (<span id="totalassets"></span>)
        <div style="float: right; position: fixed; right: 0; top: <%: LS.General.GetMenuHeight() %>px; padding-top: 6px;" id="pagesizeDiv"> 
            <span>Display: </span>
            <select style="margin-top: -2px; margin-right: 20px;" id="pagesize">
                <option value="250">250</option>
                <option <% if (Request["det"] == "all") { %> selected="selected" <% } %> value="500">500</option>
                <option value="1000">1000</option>
                <% if (!ViewModel.IsAssetRadar) { %><option value="1000000">All</option><% } %> 
            </select>
        </div>
        <div style="left: 50%; top: <%: LS.General.GetMenuHeight() %>px;" id="pagingButtonsDiv"> 
            <div style="float: left; margin-right: 60px;">
                <a style="" href="#" id="prevp" rel="1" class="disabled prevbtn">
                    <img width="12" height="12" align="middle" style="margin-left: -1px; margin-right: 5px;"
                        src="<%= LS.General.PathPrefix() %>css\images\back_enabled.png">&nbsp;Previous</a> <span>- </span><span id="curpage"
                            style="margin-left: 5px; margin-right: 5px;">1</span> <span>- </span>
                <a href="#" id="nextp" rel="2" class="nextbtn">Next&nbsp;<img width="12" height="12"
                    align="middle" style="margin-right: -1px; margin-left: 5px;" src="<%= LS.General.PathPrefix() %>css\images\forward_enabled.png"></a>
            </div>
        </div>
    </div>
    <% if (!ViewModel.License.HasAccessToFeatures()
           && (string.Equals(Request["det"], "web50AssetRadarLogForServer", System.StringComparison.InvariantCultureIgnoreCase)
               || string.Equals(Request["det"], "web50AssetRadarLogForAllServers", System.StringComparison.InvariantCultureIgnoreCase))) { %>
        <br />
        <div style="margin: 40px 15px;">
            <% Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=38");
               Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=39"); %>
        </div>
      
    <%     return;
       } %>
    <% if (Request["det"] == "web50getecholog" && ViewModel.License.Edition != LS.Enums.LicenseType.Enterprise) { %>
        <div style="margin-top: 50px; float: left;">
            <% Server.Execute(LS.General.PathPrefix() + "IncLicense.aspx?req=8"); %>
        </div>
    <%     return;
       } %>
        <div id="reptablewrapper">
            <table id="reptable" class="reporttable" cellpadding="0" cellspacing="0">
                <tbody>
                </tbody>
            </table>
        </div>
</asp:Content>
