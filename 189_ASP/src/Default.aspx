<%@ Page Title="" Language="C#" MasterPageFile="~/main.master" AutoEventWireup="true" Inherits="ViewPage" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<asp:Content ID="HeaderContent" ContentPlaceHolderID="HeadContent" runat="server">
        <%
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
        %>
 <script src="js/jquery.textarea-expander.js?<%: LS.General.GetWebversion(false) %>" type="text/javascript"></script> 
<script type="text/javascript" src="js/sorttable.js?<%: LS.General.GetWebversion(false) %>"></script>
<script type="text/javascript" src="js/ConfigTable.js.aspx?<%: LS.General.GetWebversion(false) %>"></script>
<script type="text/javascript" src="js/JSON2.js?<%= LS.General.GetWebversion(false) %>"  language="javascript"></script>
<script type="text/javascript" src="js/widget-loader.js?<%= LS.General.GetWebversion(false) %>"></script>


<style type="text/css">
    #tabdrag > a:first-child 
    {
        cursor: move;
    }
    #tabdrag > a:first-child:hover
    {
        text-decoration: none;
        color: #0084B4;
    }
    #menuheader ul li
    {
        float: left; 
        min-height: 15px;
    }
    
    .globalSq
    {
        width: 8px;
        height: 8px;
        background: #0084B4;
        display: inline-block;
    }

    .specialSq
    {
        width: 8px;
        height: 8px;
        background: var(--global-orange-50-base);
        display: inline-block;
    }
    
    #tabdrag a
    {
        cursor: move;    
    } 
    
    #tabdrag a:hover
    {
        text-decoration: none;
        color: #0084B4; 
    } 
    
    #tabdrag a img
    {
        cursor: pointer;    
    }    
    
</style>

    <script type="text/javascript">

        var widCount = <%= NumberOfWidgets %>;
        var widgetLoadedCount = 0;
        var isGlobalPage = false;
        $.ajaxSetup({ cache: false });

       function DeleteTab(obj) {
            if($(".selecttab").length == 1) {
                CustomAlert("Last tab can not be deleted.", "Warning", "warning");
                return false;
            }else {

                CustomConfirmdialog('Are you sure you want to delete this tab?', function(data) {
                    if (data) {
                        $.post('<%= LS.General.PathPrefix() %>WidgetHandler.ashx', { MethodName: 'DeleteTabs', ID: jQuery(obj).parent().attr('xml:lang'), PageID: '<%= LS.User.Current().PageId %>', tabID: <%= tabID %> , _: $.now()}, function(data2) {
                            if (data2 == "0") {
                                CustomAlert("Last tab can not be deleted.", "Warning", "warning");
                            } else {
                                window.document.location.href = "default.aspx?tabid=" + data2;
                            }
                        });
                    }
                });
            }
            return false;
        }
        $(document).ready(function() {
            window.WidgetIntervals = new Object();

           <% if (Request.QueryString["save"] == "1") { %>AddWidgetsToggle();<% } %>
            $(".templatelist input").on("change", function(event) {
                event.preventDefault();
                $.post("<%= LS.General.PathPrefix() %>usersettings.aspx?action=savetemplate&tabID=<%= tabID %>&template="+$(this).val(), "", function(data) {

                    window.togglehead = true;
                    window.location ="<%= LS.General.PathPrefix() %>default.aspx?tabID=<%= tabID %>&save=1";
                });
            });
            if (widCount == 0)
                AddWidgetsToggle();

            $(".deleteTab").on("click", function(event) {
                event.preventDefault();
            });

            <% if (tabID > 0) { %>
                $('.column').sortable({
                    connectWith: '.column',
                    handle: '.arrow-4',
                    cursor: 'move',
                    tolerance: 'pointer',
                    placeholder: 'placeholder',
                    forcePlaceholderSize: true,
                    opacity: 0.8,
                    stop: function(event, ui) {
                        //Add new widget from drag
                    
                        var divID = $(ui.item).parent().attr("id");
                        if ($(ui.item).has('.widgetLnk').length > 0) {

                            widCount++; //add Widget to counter
                            var id = $(ui.item).attr('xml:lang');
                            $(ui.item).replaceWith("<div class='ui-widget msg'><div class='ui-state-highlight ui-corner-all' style='padding: 0pt 0.7em; margin-top: 20px;'> <p><span class='ui-icon ui-icon-info' style='float: left; margin-right: 0.3em;'></span><strong>Adding widget</strong> ...</p></div></div>");
                        
                            $.post('<%= LS.General.PathPrefix() %>WidgetHandler.ashx', { MethodName: 'GetWidgets', ID: id, column: $(this).attr("xml:lang"), tabID: "<%= tabID %>", _: $.now() }, function(data) {
                               if (data != "error" && data != "nopermissions") {
                                    var txt = data.split('|');
                                    if (txt[3] == 'true') { //check on edit-capabilities
                                        $('.msg').replaceWith($("<div class='dragbox drbox' xml:lang='" + txt[0] + "' id=DragControl" + txt[0] + "><div class='box_top' style='padding-left:4px;'> <div><img id='WIcon" + txt[0] + "' src='" + ("<%= LS.General.PathPrefix() %>" == txt[2].substring(0, "<%= LS.General.PathPrefix() %>".length) ? "/" : "<%= LS.General.PathPrefix() %>") + (txt[2][0] == '/' ? txt[2].substring(1) : txt[2]) + "' height='16' width='16'\/><\/div><span id='WTitle" + txt[0] + "'> " + $('<div/>').text(txt[1]).html() + " <\/span><img class='DeleteWidget' src='<%= LS.General.PathPrefix() %>images/close.png'  height='16' width='16' title='<%= HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Delete", LS.Tr.TranslationEncoding.None)) %>' onclick='DeleteWidget(this)'\/><img class='arrow-4' src='<%= LS.General.PathPrefix() %>images/move.png' height='16' width='16' title='<%= HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Move", LS.Tr.TranslationEncoding.None)) %>'\/><img class='editb' src='<%= LS.General.PathPrefix() %>images/edit.png' title='<%= HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Edit", LS.Tr.TranslationEncoding.None)) %>' onclick='EditWidget(this)'\/><\/div><\/div>").append("<div id='drbox" + txt[0] + "' class='box_main'><div style='text-align:center'><img class='loadingGif' src='<%= LS.General.PathPrefix() %>images/loading.gif' width='32' height='32'\/><\/div><\/div>"));
                                    } else {
                                        $('.msg').replaceWith($("<div class='dragbox drbox' xml:lang='" + txt[0] + "' id=DragControl" + txt[0] + "><div class='box_top' style='padding-left:4px;'> <div><img id='WIcon" + txt[0] + "' src='" + ("<%= LS.General.PathPrefix() %>" == txt[2].substring(0, "<%= LS.General.PathPrefix() %>".length) ? "/" : "<%= LS.General.PathPrefix() %>") + (txt[2][0] == '/' ? txt[2].substring(1) : txt[2]) + "' height='16' width='16'\/><\/div><span id='WTitle" + txt[0] + "'> " + $('<div/>').text(txt[1]).html() + " <\/span><img class='DeleteWidget' src='<%= LS.General.PathPrefix() %>images/close.png' height='16' width='16'  title='<%= HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Delete", LS.Tr.TranslationEncoding.None)) %>' onclick='DeleteWidget(this)'\/><img class='arrow-4' src='<%= LS.General.PathPrefix() %>images/move.png' height='16' width='16' title='<%= HttpUtility.JavaScriptStringEncode(LS.Tr.Do("Move", LS.Tr.TranslationEncoding.None)) %>'\/><\/div><\/div>").append("<div id='drbox" + txt[0] + "' class='box_main'><div style='text-align:center'><img class='loadingGif' src='<%= LS.General.PathPrefix() %>images/loading.gif' width='32' height='32'\/><\/div><\/div>"));
                                    }
                                    $(ui.draggable).addClass("drag");

                                   $('#' + divID).each(function() {
                                        jQuery(this).find('.dragbox').each(function(index) {
                                            $.post('<%= LS.General.PathPrefix() %>WidgetHandler.ashx', { MethodName: 'Sort', ID: $(this).attr('xml:lang'), row: index + 1, column: $(this).parent().attr('xml:lang'), _: $.now() }, function(data) { 
                                        });

                                        });

                                    });
                               
                                    $.get(txt[4], { TabControlID: txt[0], _: $.now() }, function(data) {
                                        $('#drbox' + txt[0]).html("");
                                        $('#drbox' + txt[0]).append(data);
                                        EditWidget($('#drbox' + txt[0]));//open edit
                                    });

                                } else if (data == "nopermissions") {
                                   CustomAlert("You have no permissions to add widgets to this shared tab.",
                                       "Error",
                                       "Error");
                                   $('.msg').hide();
                               } 
                                else
                                {
                                   alert('error in control');
                                   $('.msg').replaceWith('');
                                }
                            });

                        } else {
                        
                            $('.searchReportWidget').each(function() {
                                getReports($(this).attr('rel'));
                            });

                            $(ui.item).trigger("resize"); //trigger resize event drbox
                            $('#' + divID).each(function() {
                                jQuery(this).find('.dragbox').each(function(index) {
                                    $.post('<%= LS.General.PathPrefix() %>WidgetHandler.ashx', { MethodName: 'Sort', ID: $(this).attr('xml:lang'), row: index + 1, column: $(this).parent().attr('xml:lang'), _: $.now() }, function(data) {

                                    });
                                });

                            });
                        }
                        /*Pass sortorder variable to server using ajax to save state*/
                    }
                });
           
                //makes the edit panel visible inside a widget when clicking on "edit" 
                  $('.editb').click(function(event) {
                    event.preventDefault();
                    $(this).parents(".dragbox:first").find(".editpanel").toggle();
                    $(this).parents('.dragbox').find('.editpanel').find('input').first().focus();
                });

                $('.column').bind('mousedown', function(e) {
                    e.stopPropagation();
                });

                $('.DeleteWidget').click(function (event) {
                    event.preventDefault();
                    var element = $(this);
                    CustomConfirmdialog('Are you sure you want to delete this widget?', function (data) {
                        if (data) {
                            var $portlet = element.parents('.dragbox');
                            $.post('<%= LS.General.PathPrefix() %>WidgetHandler.ashx', { MethodName: 'DeleteWidgets', ID: $portlet.attr('xml:lang'), _: $.now() }, function (data2) {

                                clearInterval(window.WidgetIntervals[$portlet.attr('xml:lang')]);
                                $portlet.remove();
                            });
                            widCount--;
                            RefreshGUI();
                        }
                    });
                });

                $(document).on('click', '.editTab', function (event) {
                    event.preventDefault();
                    StandardDialog($(this).attr("href"), $(this).attr("rel"), function (data) {
                        data = JSON.parse(data);
                        let buttonPane = $('#DialogLoader').parents('.ui-dialog').first().find('.ui-dialog-buttonpane');
                        if (data.Error) {
                            buttonPane.find('.verror').remove();
                            buttonPane.append('<div class="verror" data-cy="errormessage"><span class="rred">' + data.Emsg + '</span><br></div>');
                            return false;
                        }
                        else {
                            buttonPane.find('.verror').remove();
                            location.reload();
                        }
                    });
                });
            <% } %>

            $(".drag").draggable({
                distance:0,
                connectToSortable: '.column, #menuheader ul li',
                revert: "false",
                helper: "clone",
                appendTo: "body",
                cancel: '.close, .minimize, input'
            });
            
            $("#menuheader ul").sortable({

                placeholder: 'ui-state-highlight', 
                tolerance: 'pointer',
                items: "li:not(.nodrop)",
                cancel: ".nodrag",
                forcePlaceholderSize:true,
                start: function(e, ui){
                    ui.helper.height('15');
                    ui.placeholder.height('15');
                },
                change: function(event, ui){
                    

                    if(ui.placeholder.index() == 0){
                         $(ui.placeholder).hide();
                    }

                },
                stop: function(event, ui) {
                    var prId = "0";
                    if($(ui.item).prev().attr('id') != undefined) {
                        prId = $(ui.item).prev().attr('id').replace('tabid', '');
                    }

                    var order = '';
                    $('#menuheader ul li').each(function () {
                        if(order != '') order += ',';
                        order += $(this).attr('id').substring(5); 
                    });
                    $.post('<%= LS.General.PathPrefix() %>WidgetHandler.ashx', { MethodName: 'ChangeTabOrder', order: order }, function(data) {
                            var dat = JSON.parse(data);
                            if(dat.Error) {
                                $(this).sortable('cancel');
                                CustomAlert(dat.Emsg, "Error", "error");
                            }
                    });
                }
            });

            $(".addnewtab").on("click", function(event) {
                event.preventDefault();
                StandardDialog($(this).attr("href"), $(this).attr("rel"), function (data) {
                    data = JSON.parse(data);
                    let buttonPane = $('#DialogLoader').parents('.ui-dialog').first().find('.ui-dialog-buttonpane');
                    if (data.Error) {
                        buttonPane.find('.verror').remove();
                        buttonPane.append('<div class="verror" data-cy="errormessage"><span class="rred">' + data.Emsg + '</span><br></div>');
                        return false;
                    }
                    else {
                        buttonPane.find('.verror').remove();
                        window.document.location.href = "default.aspx?tabid=" + data.Emsg;
                    }
                });
            });
            
            if (widCount <= 0) {
                if (!$('.pageHeader').is(":visible")) $('.pageHeader').toggle();
            }
            
            $("body").on("click", ".drbox form .widgetssavebutton",function(event) {
                var from = this;
                var form = $(this).closest("form");
                form.validate({
                    errorPlacement: function (error, element) {

                    },
                    invalidHandler: function (e, validator) {
                        var errors = validator.numberOfInvalids();
                        if (errors) {

                           $(form).find("div.verror").remove();
                            $(form).find(".editpanel").append("<div class='verror' />");


                            var message = "";
                      
                            $(validator.errorList).each(function (key, val) {
                                //only add unique errors
                                if (message.indexOf(val.message) == -1) message += "<span class='rred'>* " + val.message + "</span><br />";
                            });
                            $(form).find("div.verror").html(message);
                            $(form).find("div.verror").show();
                        } else {
                            $(form).find("div.verror").hide();
                        }
                    }
                });
                var isValid = form.valid();


                if (isValid) {
                
                    var portlet = $(from).closest(".dragbox");
                    $.post(form.attr("action"), form.serialize(), function(result) {
                        $('#drbox' + portlet.attr("xml:lang")).html(result);
                    });
                }

                return false; 
          

            });



             //makes the widgets visible when clicking on "add content"
            $('#addc').click(function(event) {
                event.preventDefault();
                AddWidgetsToggle();
            });
            <%= Loadertext %>;

            <% if (isGlobal && !LS.User.Current().IsInRole(LS.Enums.Permission.GlobalTabs)) { %> 
                $(".DeleteWidget, .arrow-4, .editb, #btnDeleteTab, .editTab, #addc").remove();
                $('#MainContent_pageHeader').hide();
            <% }
               if (!LS.User.Current().IsInRole(LS.Enums.Permission.GlobalTabs)) { %> 
                $("#globalConfig").remove();
            <% } %>
        });
// end document ready

        $(document).on('click', '#tabdrag a:first-child', function(e) {
            e.preventDefault();
        });
    </script>
</asp:Content>
<asp:Content ID="BodyContent" ContentPlaceHolderID="MainContent" runat="server">
    <div id="body" runat="server">
        <div id="Div1" runat="server" class="menubar">
            <div id="menuheader" data-cy="dashboard-tabsheader">
                <div><ul style="float:left; list-style:none; padding: 0px; margin: 0px;">
                    <% foreach (System.Data.DataRow row in DsTabs.Rows) { %>
                           <li id="tabid<%= row["tabid"].ToString() %>" <% if ((int)row["tabid"] < 0) { %>class="nodrop" style="margin-left: 15px;"<% } %>>
                           <% if (!LS.User.Current().DarkMode) {
                                  if (row["tabid"].ToString() == tabID.ToString()) { %>
                                <div style="float: left; margin-left: 4px;">
                                    <img src="<%= LS.General.PathPrefix() %>images/tablw.png" width="3" height="21" style="border-bottom: 1px solid #FFFFFF;"/></div>
                                <% } else { %>
                                <div style="float: left; margin-left: 4px;">
                                    <img src="<%= LS.General.PathPrefix() %>images/tabl.png" width="3" height="21" style="border-bottom: 1px solid #cccccc;"/></div>
                                <% }
                              } %>

                        <div <% if (tabID > 0 && row["tabid"].ToString() == tabID.ToString()) { %>id="tabdrag"<% } %> style="float:left;height:18px;
                                <% if (LS.User.Current().DarkMode) { %>
                                    border-radius: 5px 5px 0px 0px;
                                    margin: 1px 1px 0px 1px;
                                    <% if (row["tabid"].ToString() == tabID.ToString()) { %>
                                        background: var(--global-dark-7);
                                        padding:3px 5px 6px 5px;
                                    <% } else { %>
                                        background: var(--global-dark-20);
                                        padding:3px 5px 5px 5px;
                                    <% }
                                   } else { %>
                                    padding:3px 5px 0px 5px;
                                    <% if (row["tabid"].ToString() == tabID.ToString()) { %>
                                        background-image:url(images/tabbackw.png); border-bottom:1px solid #FFFFFF;
                                    <% } else { %>
                                        background-image:url(images/tabback.png); border-bottom:1px solid #cccccc;
                                    <% }
                                   } %>
                                ">
                                <% if (row["GlobalTabs"].ToString() == "True") {
                                       if ((int)row["tabid"] < 0) { %>
                                        <span class="specialSq"></span>
                                    <% } else { %>
                                        <span class="globalSq"></span>
                                    <% }
                                   } %> 
                                <a class="selecttab" style="margin-left: 2px; margin-right: 2px;" href="<%= LS.General.PathPrefix() %>Default.aspx?tabID=<%= row["tabid"] %>" data-cy="dashboard-selecttab">
                                <%: row["TabName"].ToString() %></a>
                            
                                <% if (tabID > 0 && row["tabid"].ToString() == tabID.ToString()) { %>
                                    <a class="editTab" rel="Edit Tab" href="<%= LS.General.PathPrefix() %>EditTab.aspx?tabID=<%= row["tabid"].ToString() %>" data-cy="dashboard-edittab"><img src="<%= LS.General.PathPrefix() %>images/editsm.png" width="10" height="10" border="0" style="padding-left: 4px;" /></a>
                                <% } %>
                        </div>
                        <% if (!LS.User.Current().DarkMode) {
                               if (row["tabid"].ToString() == tabID.ToString()) { %>
                            <div style="float: left;">
                                <img src="<%= LS.General.PathPrefix() %>images/tabrw.png" style="border-bottom: 1px solid #FFFFFF;" width="3" height="21"/></div>
                            <% } else { %>
                            <div style="float: left;">
                                <img src="<%= LS.General.PathPrefix() %>images/tabr.png" style="border-bottom: 1px solid #cccccc;" width="3" height="21"/></div>
                            <% }
                           } %>
                    </li>

                <% } %></ul>
                <div style="float: left;padding-top:3px;">
                    &nbsp;&nbsp;<span class="sml">
                        <% if (tabID > 0) { %>
                            <a href="#" id="addc" style="cursor: pointer;">
                                <img src="<%= LS.General.PathPrefix() %>images/plus.png" width="11" height="11" />Add Widgets
                            </a>
                            &nbsp;&nbsp;
                        <% } %>
                        <a class="addnewtab dialog" rel="Add Tab" href="<%= LS.General.PathPrefix() %>AddTabs.aspx" data-cy="dashboard-addtab"><img
                            src="<%= LS.General.PathPrefix() %>images/plus.png" width="11" height="11" />
                            Add New Tab</a></span></div>
            </div>
            <div class="clearall"></div>
        </div>
    </div>
    <div id="testdialog"></div>
    <div id="pageHeader" runat="server" class="pageHeader" style="display: none;float:left;">
        <table style="background-color: <% if (LS.User.Current().DarkMode) { %>var(--global-dark-7);<% } else { %>#FFFFFF;<% } %>">
            <tr>
                <td width="200" valign="top">
                    <asp:RadioButtonList ID="template" runat="server" CssClass="templatelist" AutoPostBack="false" RepeatColumns="2">
                        <asp:ListItem Value="1"><img src="images/template1.png" height="19" width="60"/></asp:ListItem>
                        <asp:ListItem Value="2"><img src="images/template2.png" height="19" width="60"/></asp:ListItem>
                        <asp:ListItem Value="3"><img src="images/template3.png" height="19" width="60"/></asp:ListItem>
                        <asp:ListItem Value="4"><img src="images/template4.png" height="19" width="60"/></asp:ListItem>
                        <asp:ListItem Value="5"><img src="images/template5.png" height="19" width="60"/></asp:ListItem>
                        <asp:ListItem Value="6"><img src="images/template6.png" height="19" width="60"/></asp:ListItem>
                        <asp:ListItem Value="7"><img src="images/template7.png" height="19" width="60"/></asp:ListItem>
                        <asp:ListItem Value="8"><img src="images/template8.png" height="19" width="60"/></asp:ListItem>
                    </asp:RadioButtonList>
                    <td align="left" valign="top">
                        <asp:DataList ID="listDiv" runat="server" RepeatColumns="5" RepeatDirection="Vertical">
                            <ItemTemplate>
                                <div xml:lang="<%# HttpUtility.HtmlEncode(Eval("ControlID")) %>" class="drag" style="margin-bottom: 2px;">
                                    <img style="margin-bottom: -5px;" src="<%# HttpUtility.HtmlEncode(Eval("Icon", "{0}")) %>" width="16" height="16"/>
                                    <a class="widgetLnk" title="Drag and drop this widget below" href="#1">
                                        <%# HttpUtility.HtmlEncode(Eval("Controlname")) %></a>
                                </div>
                            </ItemTemplate>
                        </asp:DataList>
                    </td>
                    <td align="left" valign="bottom"><img src="<%= LS.General.PathPrefix() %>images/dragdrop.png" width="65" height="70" title="Drag & Drop Widgets to customize your page" style="position:absolute;z-index:97;top:136px;"/></td>
            </tr>
        </table>
        <div class="bluel">
        </div>
    </div>
    <div class="clear">
    </div>
    <% if (tabID == -10)
       {
           Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=0&static=" + LS.Models.InfoBlocks.StaticInfoBlock.RiskInsightsDashboard.InfoBlockId.ToString());
       }
       if (LastScan.HasValue) { %>
        <div class="box_top" style="width: calc(100% - 20px); margin: 0px 5px; padding: 0px 5px;"><span class="specialSq" style="margin: 9px 9px 0px 1px;"></span> Last synchronization: <%: LastScan.Value.ToString(LS.User.Current().DateTimeFormat) %> UTC</div>
    <% } %>
    <div id="mainWidgets" runat="server">
    </div>
    <div id="MessageDialog" title="Loading" class="hide">
        <div class="ajaxLoading">
        </div>
    </div>
    <iframe name="frmwidget" style="display: none"></iframe>
    </div>
</asp:Content>
