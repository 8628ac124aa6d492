<%@ Page Title="" Language="C#" MasterPageFile="~/helpdesk/helpdesk.master" AutoEventWireup="true" Inherits="helpdesk_Tickets" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="LS" %>

<asp:Content ID="Content3" ContentPlaceHolderID="helpdeskhead" Runat="Server">
    <title><%=Tr.Do("Tickets")%></title>
    <link rel="shortcut icon" href="<%=General.PathPrefix() %>images/layers-stack.png" type="image/png" />
    <script type="text/javascript" src="<%=General.PathPrefix() %>js/jquery.multi-select.js"></script>
    <link rel="stylesheet" type="text/css" href="<%=General.PathPrefix() %>css/multi-select.css" />
    <script type="text/javascript" src="<%=General.PathPrefix() %>js/jquery.highlight-5.js"></script>
    <link rel="stylesheet" type="text/css" href="<%=General.PathPrefix() %>css/Tickets.css?<%: LS.General.GetWebversion(false) %>" />
    <script type="text/javascript">
        var filtertabid = '<%=HttpUtility.JavaScriptStringEncode(filtertabid.ToString())%>';
        var HIGHLIGHT = '<%=HIGHLIGHT%>';
        var showpriority = '<%=showpriority ? "1" : "0"%>';
        var cagentid = '<%=LS.User.Current().AgentId%>';
    </script>
    <script type="text/javascript" src="<%=General.PathPrefix() %>js/Tickets.js.aspx?lang=<%=LS.User.Current().Lang %>&aa=<%=LS.User.Current().IsInRole(LS.Enums.Permission.EditPermissions) ? "1" : "0" %>&agent=<%=LS.User.Current().IsAgent() ? "1" : "0" %>&assignself=<%=LS.User.Current().IsInRole(LS.Enums.Permission.TicketCanAssignSelf) ? "1" : "0" %>&otheragentstates=<%=LS.User.Current().IsInRole(LS.Enums.Permission.TicketCanViewOtherAgentsState) ? "1" : "0" %>&dt<%=HttpUtility.UrlEncode(LS.User.Current().DateTimeFormat) %>&langupdate=<%=Application["LanguageUpdate"].ToString() %>&webversion=<%= HttpUtility.HtmlEncode(General.GetWebversion(false)) %><%=HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : "") %>">
    </script>
    <style type="text/css">
        #hdMenuLeft
        {
            top : <%:General.GetMenuHeight() + 64 %>px;
        }
    </style>
    <script type="text/javascript">
        var customfieldsshown = '<%=HttpUtility.JavaScriptStringEncode(showncustomfields)%>';
        $(document).ready(function (event) {

            window.currentpage = '<%=startfilter["page"].ToString() %>';
            <%if (startfilter["page"].ToString() == "1") { %>$('#prevtickets').addClass('disabled');<% } else { %>$('#prevtickets').removeClass('disabled');<% } %>
            if ($('#ticketstable').attr('data-amount') > (parseInt('<%=startfilter["top"]%>') * parseInt('<%=startfilter["page"].ToString()%>'))) $('#nexttickets').removeClass('disabled');
            else $('#nexttickets').addClass('disabled');
            $('#ticketsshown').html('(' + ((window.currentpage - 1) * '<%=startfilter["top"]%>' + 1) + '-' + ((window.currentpage - 1) * '<%=startfilter["top"]%>' + $('#ticketstable > tbody > tr').length) + '/' + $('#ticketstable').attr('data-amount') + ')');
            var pageselect = '<select id="pageselect">';
            for(var i = 1; i <= Math.ceil($('#ticketstable').attr('data-amount') / '<%=startfilter["top"].ToString() == "0" ? "100" : startfilter["top"].ToString() %>'); i++) {
                pageselect += '<option value="' + i + '"' + (window.currentpage == i ? 'selected="selected"' : '') + '>' + i + "</option>";
            }
            var selcomp = Math.ceil($('#ticketstable').attr('data-amount') / '<%=startfilter["top"]%>');
            $('#pagetickets').html((selcomp - 1 < 1 ? selcomp : (pageselect + '</select>')) + '&nbsp;/&nbsp;' + Math.ceil(($('#ticketstable').attr('data-amount')) / '<%=startfilter["top"]%>'));
            $('.selectedtab .otherfilteramount').html(' (' + $('#ticketstable').attr('data-amount') + ')');

            setTicketsFavicon('bookmark.png');
            
            if(customfieldsshown == '') $('#showncustomfields span').html(0);
            else $('#showncustomfields span').html(customfieldsshown.split('|').length);

            $('#sortlist li').removeClass();
            $('#sortcolumn').val('<%=startfilter["sort"] %>');
            $('#sortlist li#Li<%=startfilter["sort"] %>').addClass('active');
            <%if (startfilter["order"].ToString().ToLower() == "asc") { %>$('#sortorder').attr('data-sortorder', 'asc'); $('#sortorder').html('<img align="absbottom" alt="" src="<%=General.PathPrefix() %>images/sort_incr.png" width="16" height="16"/>&nbsp;' + htmlEncode('<%=Tr.Do("Sort A to Z", Tr.TranslationEncoding.JavaScript) %>'));<%} %>
            $('#ticketsperpage').val('<%=startfilter["top"] %>');
            displayFilter('<%=startfilter["filterid"] %>');
            document.title = $("<div/>").html($('.selectedtab').html()).text();
            $('#sortbtncurrent').html($('<div/>').text('<%=Tr.Do("Sort", Tr.TranslationEncoding.JavaScript) %>').html() + ':&nbsp;<span id="sortbtncurrentspan" style="font-weight: normal;">' + $('#sortlist li#Li<%=startfilter["sort"] %> span').html() + '</span>&nbsp;&#x25BE;');

            <% if (startfilter["title"].ToString() != "0") { %>
            setFilterContinued('<%=customfilter.GetJson().Replace("\\", "\\\\").Replace("'", "\\'")%>', false, null);
            isfilter = true;
            <% } else { %>
            $('#sortbtn').attr('disabled', 'disabled');
            $('#ticketsperpage').attr('disabled', 'disabled');
            $('#sortorder').css('visibility', 'hidden');
            <% } %>

            $(".datepicker").datetimepicker({ 
                dateFormat: '<%=LS.User.Current().JDateFormat %>', 
                timeFormat: "",
                onClose: function() {
                    $(this).prev().prop('checked', false);
                    $(this).prev().trigger('click');
                    var currentdatepick = $(this);
                    setTimeout(function() {currentdatepick.trigger('change');}, 250);
                },
                onChangeMonthYear: function(year, month, dpInst, tpInst) {
                    this.value = $.trim(this.value);
                },
                onSelect: function(date) {
                    this.value = $.trim(this.value);
                },
                firstDay: '<%=LS.User.Current().Firstdayofweek%>'
            });
            
            $(window).trigger('resize');

            if ($('#ticketsperpage').next().length === 0 || !$('#ticketsperpage').next().hasClass('ss-main')) {
                $('#ticketsperpage').LSSlimSelect(false, 'width: 80px;');
            }

            filteredOptions = getFilteredOptions();

            window.t = setTimeout(tryUpdate,60000);
            
            $(".tooltip").tooltip();

            setTimeout(function() { pageloaded = true; }, 15000);
            <% if (Request["notAllowed"] == "true") { %>
                showMessage("<%=Tr.Do("You do not have access to this ticket", Tr.TranslationEncoding.JavaScript) %>.", "error");
            <% } %>
        });
        // END DOC READY
    </script>
</asp:Content>
<asp:Content ID="Content4" ContentPlaceHolderID="helpdeskcontent" Runat="Server">
    <div id='loadingDialog' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001; display: none;'></div>
    <div id='loadingDialog2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009; display: none;'><img class="loadingGif" style='float:left;margin-right:5px;' src='<%=General.PathPrefix() %>images/loading.gif' width="24" height="24"/><div style='float:left;'>Processing ...</div></div>
    <% if (startfilter["title"].ToString() == "0") { %>
        <div id="newtabdiv" style="position: absolute; left: 0px; top: 0px; width: 100%; height: 100%; background-color: #cccccc; color: #333333; font-weight: bold; font-size: 14px;">
            <div style="position: absolute; top: 140px; left: 15px;">
                <div style="background-image: url('<%=General.PathPrefix() %>images/tarrow.png'); width: 16px; height: 16px; float: left; margin-top: 4px; -webkit-transform: rotate(90deg);-moz-transform: rotate(-90deg);-ms-transform: rotate(-90deg);-o-transform: rotate(-90deg);transform: rotate(-90deg);"></div>
                <div style="float: left; background-color: #ffffff; padding: 3px 5px; border-radius: 5px; box-shadow: 3px 4px 4px #aaa; border: solid 1px #ccc; margin-left: -1px;"><%=Tr.Do("Select filter options and press 'Apply filter'")%></div>
            </div>
            <div style="position: absolute; top: 0px; left: 165px;">
                <div style="background-image: url('<%=General.PathPrefix() %>images/tarrow.png'); width: 16px; height: 16px; float: left; margin-left: 120px; -webkit-transform: rotate(0deg);-moz-transform: rotate(0deg);-ms-transform: rotate(0deg);-o-transform: rotate(0deg);transform: rotate(0deg);"></div>
                <br/>
                <div style="float: left; background-color: #ffffff; padding: 3px 5px; border-radius: 5px; box-shadow: 3px 4px 4px #aaa; border: solid 1px #ccc; margin-top: -2px;"><%=Tr.Do("Select a previously created filter")%></div>
            </div>
        </div>
    <% } %>
    <% if (firstrunret.Error) { %>
                <table border="0" cellpadding="1" cellspacing="0" id="ticketstable">
            <tbody>
                <tr><td><p class="rred"><%= firstrunret.ErrorType == "known" ? firstrunret.Emsg.Split(',')[0] : Tr.Do("An error occurred while getting the data from the database") %></p></td></tr>
            </tbody>
        </table>
    <% return; } %>
        <p id="errorMessage" class="rred" style="text-align: center;background: rgba(248, 185, 185, 0.67);margin: 0;padding: 10px;display:none;position: fixed; z-index: 11;"></p>
               <table width="100%" border="0" cellpadding="1" cellspacing="0" id="ticketstable" rel="<%=(startfilter["search"].ToString() != "" ? "1" : "0") %>" data-amount="<%=(string.IsNullOrEmpty(firstrunret.Emsg.Split(',')[0]) ? "0" : firstrunret.Emsg.Split(',')[0]) %>">
                <% if (startfilter["title"].ToString() != "0") {
                    if (firstrunret.AddedRows.Count < 2) { %>
                        <tr id="nothingtodisplaytr"><td><p class="rred"><%=Tr.Do("Nothing to display.") %>.</p></td></tr>
                    <% } else { %>
                        <thead>
                            <%=firstrunret.AddedRows[0][0] %>
                        </thead>
                        <tbody>
                            <% 
                        for (int i = 1; i < firstrunret.AddedRows.Count; i++) { %>
                            <%=firstrunret.AddedRows[i][0] %>    
                            <% } %>
                        </tbody>
                    <% } 
                } %>
        </table>
    
</asp:Content>
