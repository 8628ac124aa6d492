<%@ Page Language="C#" AutoEventWireup="true" CodeFile="editreport.aspx.cs" Inherits="qbtest" EnableViewState="false" %>
<%@ Register Assembly="ActiveQueryBuilder.Web.WebForms" Namespace="ActiveQueryBuilder.Web.WebForms" TagPrefix="AQB" %>

<!DOCTYPE html>

<html data-theme="<%= LS.User.Current().DarkMode ? "dark" : "light" %>">
<head runat="server">
    <title><%: string.IsNullOrEmpty(ViewModel.ReportTitle) ? "Create new report" : "Edit report: " + ViewModel.ReportTitle %></title>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <asp:PlaceHolder ID="PlaceHolderHead" runat="server">
        
        <script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/aqb/jquery.min.js?<%: LS.General.GetWebversion(false) %>"></script>
        <script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/aqb/jquery-ui.min.js?<%: LS.General.GetWebversion(false) %>"></script>
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/design-tokens.css.aspx?<%: LS.General.GetWebversion(false) %>" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/aqb/jquery-ui.min.css?<%: LS.General.GetWebversion(false) %>" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/aqb/jquery-ui.theme.min.css?<%: LS.General.GetWebversion(false) %>" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/style.aspx?<%: LS.General.GetWebversion(false) %><%: LS.User.Current().DarkMode ? "dark" : "" %>" />
        <script src="<%= LS.General.PathPrefix() %>js/jquery.browser.min.js?<%: LS.General.GetWebversion(false) %>" type="text/javascript"></script>
        <script src="<%= LS.General.PathPrefix() %>js/miletra.js.aspx?<%: LS.General.GetWebversion(false) %><%: LS.User.Current().DarkMode ? "dark" : "" %>&lang=<%: (int)LS.User.Current().Lang %>&dateformat=<%: LS.User.Current().DateFormat %>" type="text/javascript" language="javascript"></script>
        <link type="text/css" rel="stylesheet" href="<%= LS.General.PathPrefix() %>css/codemirror.css?<%: LS.General.GetWebversion(false) %>" />
        <script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/codemirror.js"></script>
        <script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/mode/sql.min.js?<%: LS.General.GetWebversion(false) %>"></script>
        
        <link type="text/css" rel="stylesheet" href="<%= LS.General.PathPrefix() %>css/aqb/Custom.css?<%: LS.General.GetWebversion(false) %>" />
        
        <style type="text/css">
            .tabheader {
                border-bottom: none;
            }
            .tabheader a, .tabheader table {
                float: left;
            }
            .tabheader a {
                margin-right: 5px;
            }
             .qb-ui-layout .qb-ui-editor {
                 overflow-x: hidden;
             }
            .qb-ui-layout {
                position: absolute;
                top: 46px;
            }
            .compmenu {
                position: fixed;
                bottom : 0px;
                left: 0px;
                z-index: 9900;
                width: 100%;
            }
            .properties__root .clearfix {
                height: auto;
            }
            .context-menu-item.icon 
            {
                padding: 2px 5px 2px 30px;
                height: auto;
                width: auto;
            }
            .properties__root input.properties__editor {
                box-shadow: 1px 1px 2px rgb(175, 175, 175);
                border: 1px solid rgb(175, 175, 175);
                border-radius: 4px;
                padding: 2px 7px;
                box-sizing: border-box;
            }
            .qb-ui-layout__right .qb-ui-editor-statusbar {
                background-color: transparent;
            }
            .qb-ui-editor-statusbar .qb-ui-editor-statusbar-message {
                color: var(--text-danger);
                padding-top: 2px;
            }
            .qb-ui-editor .error {
                border: none;
                background: transparent;
            }
            .qb-ui-editor-refresh-button-container .qb-ui-editor-refresh-button {
                bottom: 15px;
            }
            .qb-ui-editor-refresh-button-container .ui-state-default {
                cursor: pointer;
            }
            .qb-ui-layout__right {
                border-left: solid 1px #cccccc;
            }
            .ui-widget-overlay {
                opacity: 0.5 !important;
            }
            .qb-ui-tree-items > ul > li.node-collapsed {
                background: url(<%= LS.General.PathPrefix() %>img/spinner.gif) no-repeat top 26px left 120px;
            }
            .breadcrumbs {
                color: #ffffff;
            }
            .qb-ui-tree-items {
                overflow: hidden;
            }
            .qb-ui-overlay {
                display: normal;
                left: -9999px;
                float: left;
            }
            #dragbarBottom {
                cursor: s-resize;
                background: url(/ActiveQueryBuilder/Handler/resources/svg/splitter_h);
                background-repeat: no-repeat;
                background-position: center;
                bottom: 1px;
                height: 7px;
                width: 100%;
                left: 0px;  
            }
            #dragbarMiddle {
                cursor: s-resize;
                background: url(/ActiveQueryBuilder/Handler/resources/svg/splitter_h);
                background-repeat: no-repeat;
                background-position: center;
                bottom: 1px;
                height: 7px;
                width: 100%;
                left: 0px;
                position: relative;
                z-index: 90;
            }
            .qb-ui-layout__right > .qb-ui-canvas {
                border-bottom: solid 1px #cccccc;
                background: var(--surface-page-muted);
            }
            #sqlEditorFrm {
                margin-top: -10px;
            }
            <% if (LS.User.Current().DarkMode) { %>
                #btnSaveAs img {
                    filter: invert(1);
                }
            <% } %>
            #sqlEditorFrm .qb-ui-tree-items ul li ul li:nth-child(2n+1), #sqlEditorFrm .qb-ui-table-field-container > div:nth-child(2n+1) {
                background-color: var(--surface-sunken-alt) !important;
            }
            .qb-ui-tree-item-filter-block {
                background-color: var(--border-muted) !important;
            }
            .ui-widget-content {
                background: var(--surface-page) !important;
                color: var(--text-heading) !important;
            }
            .qb-ui-table-field-name {
                color: var(--text-heading-muted) !important;
            }
            .ui-widget-header {
                background: var(--border-soft) !important;
                color: var(--text-heading) !important;
            }
            .ui-widget.ui-widget-content {
                border-color: var(--border-focus) !important;
            }
            .CodeMirror {
                background: var(--surface-page-subtle) !important;
            }
            .qb-ui-tree-highlight {
                color: var(--global-neutral-100);
                font-weight: 500;
            }
        </style>
        <script type="text/javascript">
            var draggingBottom = false;
            var draggingMiddle = false;
            var codeMirror;

            $(document).ready(function () {

                <% if (string.IsNullOrEmpty(ViewModel.QbId)) { %>
                    setTimeout(CheckAqbIdAvailability, 15000);
                    setInterval(function () {
                        heartbeat();
                    }, 20000);
                <% } else { %>
                    codeMirror = CodeMirror(document.body,
                    {
                        mode: 'text/x-sql',
                        indentWithTabs: true,
                        smartIndent: true,
                        lineNumbers: true,
                        matchBrackets: true,
                        lineWrapping: true
                    });

                    $(window).resize(function () {
                        var windowHeight = parseInt($(window).height());
                        if (!navigator.userAgent.match(/Trident\/7\./)) {
                            windowHeight = parseInt(window.innerHeight) - 2;
                        }

                        $('.qb-ui-layout').css('height', windowHeight - 42 + 'px');

                        var itemHeight = parseInt((windowHeight - 63) / 3);
                        $('.qb-ui-layout__right .qb-ui-canvas').css({'height':itemHeight + 'px', 'min-height':'100px'});
                        $('.qb-ui-layout__right .ui-qb-grid').css({'height':(itemHeight - 45) + 'px', 'box-shadow':'0px 3px 0px #ddd'});
                        $('.qb-ui-layout__right').css('height', itemHeight * 2 + 'px');
                        $('.qb-ui-layout__top').css('height', itemHeight * 2 + 'px');
                        $('.qb-ui-layout__left').css('height', itemHeight * 2 + 5 + 'px');
                        $('.qb-ui-structure-tabs__content').css('height', itemHeight * 2 -27 + 'px');
                        $('.qb-ui-tree-view').css('height', itemHeight * 2 - 38 + 'px');
                        $('.qb-ui-layout__bottom .qb-ui-editor').css('height', itemHeight + 'px');
                        $('.qb-ui-layout__bottom .qb-ui-editor textarea, .CodeMirror').css('height', itemHeight - 7 + 'px');
                        $('.qb-ui-layout__bottom').css('height', itemHeight + 'px');

                        $('.qb-ui-tree-item-block').css('height', itemHeight * 2 - 76 + 'px');

                        window.AQB.Web.QueryBuilder.refreshSql();

                        $('#dragbarMiddle').css('bottom', '1px');

                        setTimeout(function() {
                            if (parseInt($('.ui-qb-grid-row-header').width()) < parseInt($('.ui-qb-grid').width())) {
                                $('.ui-qb-grid').css('overflow-x', 'hidden');
                            }
                        }, 1000);
                    });

                    window.AQB.Web.onApplicationReady(function (qb) {
                        $('.qb-ui-layout__bottom .ui-resizable-handle').remove();

                        HideLoadingx();

                        setTimeout(function() {
                            $(window).trigger('resize');
                        }, 500);
                    
                        $('.qb-ui-layout__bottom').prepend('<div id="dragbarBottom" style="background-size: 56px;"></div>');
                        $('.qb-ui-layout__right .ui-resizable-handle.ui-resizable-s').remove();
                        $('.qb-ui-layout__right .ui-qb-grid').before('<div id="dragbarMiddle" style="background-size: 56px;"></div>');

                        $('#dragbarBottom').mousedown(function(e) {
                            e.preventDefault();
                            draggingBottom = true;

                            $(document).mousemove(function (e) {

                                var position = parseInt($(window).height()) - e.pageY;
                                if (!/webkit/.test(navigator.userAgent.toLowerCase()) && /mozilla/.test(navigator.userAgent.toLowerCase())) position += 35;
                                var newItemHeight = parseInt((e.pageY - 63) / 2);

                                $('.qb-ui-layout__right .qb-ui-canvas').css({'height':newItemHeight + 'px', 'min-height':'100px'});
                                $('.qb-ui-layout__right .ui-qb-grid').css({'height':(newItemHeight - 45) + 'px', 'box-shadow':'0px 3px 0px #ddd'});
                                $('.qb-ui-layout__right').css('height', newItemHeight * 2 + 'px');
                                $('.qb-ui-layout__top').css('height', newItemHeight * 2 + 'px');
                                $('.qb-ui-layout__left').css('height', newItemHeight * 2 + 5 + 'px');
                                $('.qb-ui-structure-tabs__content').css('height', newItemHeight * 2 - 27 + 'px');
                                $('.qb-ui-tree-view').css('height', newItemHeight * 2 - 38 + 'px');

                                $('.qb-ui-tree-item-block').css('height', newItemHeight * 2 - 76 + 'px');

                                $('.qb-ui-layout__bottom').css('height', position + 'px');
                                $('.qb-ui-layout__bottom .qb-ui-editor').css('height', position + 'px');
                                $('.qb-ui-layout__bottom .qb-ui-editor textarea, .CodeMirror').css('height', position - 7 + 'px');
                            });
                        });

                        $('#dragbarMiddle').mousedown(function(e) {
                            e.preventDefault();
                            draggingBottom = true;
                        
                            $(document).mousemove(function(e) {
                                var cursorheight = parseInt(e.pageY) - 80;
                                if(cursorheight < 100) cursorheight = 100;

                                var newItemHeight = parseInt($('.qb-ui-layout__left').height()) - cursorheight;

                                $('.qb-ui-layout__right .qb-ui-canvas').css({'height':cursorheight + 'px', 'min-height':'100px'});
                                $('.qb-ui-layout__right .ui-qb-grid').css({'height':(newItemHeight - 50) + 'px', 'box-shadow':'0px 3px 0px #ddd'});
                            });
                        });

                        $(document).mouseup(function(e){
                            if (draggingBottom) 
                            {
                                $(document).unbind('mousemove');
                                draggingBottom = false;
                            }
                            else if(draggingMiddle) {
                                $(document).unbind('mousemove');
                                draggingMiddle = false;
                            }
                        });

                        setTimeout(function() {
                            $('.qb-ui-layout__right .ui-resizable-handle.ui-resizable-s').remove();
                        }, 500);

                        setSyntaxHighlighting();

                        $('.tabheader a').removeClass('disabled');

                        setTimeout(function() {
                            $('.tree-node-icon').filter(function() {
                                return $(this).next().text() === 'Tables';
                            }).attr('db-type', 'database');

                            $('.tree-node-icon').filter(function() {
                                return $(this).next().text() === 'Views';
                            }).attr('db-type', 'schema');
                        }, 1);

                        $('.qb-ui-tree-item-filter-block input').attr('placeholder', 'Search...');

                        $(document).on('mouseup', '.ui-resizable-handle', function () {
                            var newGridHeight = parseInt($('.qb-ui-layout__left').height()) - parseInt($('.qb-ui-layout__right .qb-ui-canvas').height());
                            $('.qb-ui-layout__right .ui-qb-grid').css({ 'height': (newGridHeight - 50) + 'px', 'box-shadow': '0px 3px 0px #ddd' });
                        });

                        <% if (string.IsNullOrWhiteSpace(Request["det"])) { %>
                            setReportSQL(true);
                        <% } else { %>
                            setReportSQL(false);
                        <% } %>
                    });

                    setInterval(function () {
                        heartbeat();
                    }, 20000);

                    //Save As form
                    $("#dialog-saveasform").dialog({
                        autoOpen: false,
                        height: 150,
                        width: 400,
                        modal: true,
                        buttons: {
                            "Save": function () {
                                var title = $('#dialog-saveasform #title').val();
                                if (title === '') showSaveAsError('Please enter a title before running/saving the report.');
                                else {
                                    ShowLoadingx();
                                    $.post('<%= LS.General.PathPrefix() %>Report/EditReportActions.aspx?action=isacceptedtitle', { title: title }, function (data) {
                                        data = JSON.parse(data);
                                        if (data.Error) {
                                            showSaveAsError(data.Emsg);
                                            HideLoadingx();
                                        } else {
                                            $("#reporttitle").val($("#dialog-saveasform #title").val());
                                            window.saveas = true;
                                            window.AQB.Web.QueryBuilder.update();
                                            $("#dialog-saveasform").dialog("close");
                                            saveQuery($("#reporttitle").val(), 'saveas');
                                        }
                                    });    
                                }               
                            },
                            Cancel: function () {
                                window.saveas = false;
                                $(this).dialog("close");
                            }
                        },
                        close: function () {
                            $("#dialog-saveasform #title").removeClass("verror");
                            $(".ui-dialog-buttonpane div.verror").remove();
                        }
                    });
                <% } %>
            });

            function showSaveAsError(errorMessage) {
                $("#dialog-saveasform #title").removeClass("verror");
                $("#dialog-saveasform #title").addClass("verror");
                $(".ui-dialog-buttonpane div.verror").remove();
                $(".ui-dialog-buttonpane").append("<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>* " + errorMessage + "</span><br></div>");
                window.saveas = false;
                return false;
            }

            $(document).on('focusout', 'textarea, input', function (e) {
                if ($('.qb-ui-editor-refresh-button-container').css('display') != 'none') {
                    $('.qb-ui-editor-refresh-button').trigger('click').trigger('click');
                    setTimeout(function () {
                        $('.qb-ui-editor-refresh-button').trigger('click').trigger('click');
                    }, 100);
                }
                setTimeout(function () {
                    if (!$('.qb-ui-editor-refresh-button-container').is(":visible") || !$('.qb-ui-editor-refresh-button-container').hasClass('error')) {
                        $.post('<%= LS.General.PathPrefix() %>Report/EditReportActions.aspx?action=testquery', { qbid: '<%: ViewModel.QbId %>' }, function (data) {
                            data = JSON.parse(data);
                            if (data.Error) {
                                setErrorMessage(data.Emsg, true);
                            } else {
                                setErrorMessage('');
                            }
                        });
                    }
                }, 2000);
            });

            $(document).on('change keyup paste', 'input', function (e) {
                setErrorMessage('');
            });
            $(document).on('change keyup paste', 'textarea', function (e) {
                setErrorMessage('');
            });
            
            $(document).on('click', '#btnNewCrep', function (event) {
                event.preventDefault();
                setReportSQL(true);
            });

            function heartbeat () {
                $.post('<%= LS.General.PathPrefix() %>helpdesk/SessionHeartbeat.ashx', {aqb: '<%= HttpUtility.UrlEncode(ViewModel.QbId) %>'});
            }

            $(document).on('click', '.sqlEditorSave', function (e) {
                e.preventDefault();
                var actionId = $(this).attr('id');
                if (!$(this).hasClass('disabled')) {
                    if (codeMirror.getValue() === '') setErrorMessage('Query not filled in.', true);
                    else {
                        if (actionId === 'asavereport' || actionId === 'arunreport') {
                            var title = $('#reporttitle').val();
                            if (title === '') CustomAlert('Please enter a title before running/saving the report.', 'Error', 'error');
                            else {
                                ShowLoadingx();
                                $.post('<%= LS.General.PathPrefix() %>Report/EditReportActions.aspx?action=isacceptedtitle', { title: title }, function (data) {
                                    data = JSON.parse(data);
                                    if (data.Error) {
                                        HideLoadingx();
                                        CustomAlert(data.Emsg, 'Error', 'error');
                                    } else {
                                        saveQuery(title, actionId);
                                    }
                                });
                            }
                        }
                        else {
                            $("#dialog-saveasform").dialog("open");
                        }
                    }
                }
            });

            function saveQuery(title, actionId) {
                if ($('.qb-ui-editor-refresh-button-container').css('display') != 'none') {
                    $('.qb-ui-editor-refresh-button').trigger('click');
                }
                setTimeout(function () {
                    if (!$('.qb-ui-editor-refresh-button-container').is(":visible") || !$('.qb-ui-editor-refresh-button-container').hasClass('error')) {
                        var sqlValue = codeMirror.getValue();
                        $.post('<%= LS.General.PathPrefix() %>Report/EditReportActions.aspx?action=savereport', { title: encodeURI(title), qbid: '<%: ViewModel.QbId %>', det: actionId === 'saveas' ? '' : '<%= HttpUtility.JavaScriptStringEncode(Request["det"] ?? "") %>' }, function (data) {
                            data = JSON.parse(data);
                            if (data.Error) {
                                setErrorMessage(data.Emsg, true);
                                HideLoadingx();
                            } else {
                                if (actionId === 'arunreport') {
                                    freeAqbAndRedirect('<%= LS.General.PathPrefix() %>Report/report.aspx?det=' + data.ReturnValues.Det + '&title=' + data.ReturnValues.Title);
                                }
                                else if (actionId === 'saveas') {
                                    freeAqbAndRedirect('<%= LS.General.PathPrefix() %>Report/editreport.aspx?det=' + data.ReturnValues.Det + '&title=' + data.ReturnValues.Title);
                                }
                                else {
                                    <% if (string.IsNullOrEmpty(Request["det"])) { %>
                                    freeAqbAndRedirect('<%= LS.General.PathPrefix() %>Report/editreport.aspx?det=' + data.ReturnValues.Det + '&title=' + data.ReturnValues.Title);
                                    <% } else { %>
                                    $('#lastsaved').html(data.ReturnValues.LastSaved);
                                    $('#lastsavedby').html(data.ReturnValues.LastSavedBy);
                                    HideLoadingx();
                                    $('#querylastsaved').show();
                                    CustomAlert(data.Emsg, 'Info', 'info');
                                    <% } %>
                                }
                            }
                        });
                    }
                    else
                    {
                        HideLoadingx();
                    }
                }, 1000);
            }

            function freeAqbAndRedirect(redirectLocation) {
                $.post('<%= LS.General.PathPrefix() %>Report/EditReportActions.aspx?action=freeaqb', { aqbid: '<%: ViewModel.QbId %>' }, function () {
                    window.location = redirectLocation;
                });
            }

            function setErrorMessage(msg, error) {
                if(msg === '' || $('.qb-ui-editor-refresh-button-container').is(':visible')) {
                    $('.qb-ui-editor-statusbar-message').html(' ');
                    $('.qb-ui-editor-statusbar').addClass('slideup').hide();
                    $('#dragbarMiddle').css('bottom', '1px');
                } else {
                    if(error) {
                        $('.qb-ui-editor-statusbar-message').css('color', '#ff0000');
                        $('.qb-ui-editor-statusbar').css('background-color', '#ffefef');
                    } else {
                        $('.qb-ui-editor-statusbar-message').css('color', '#000000');
                        $('.qb-ui-editor-statusbar').css('background-color', '#f0f0f0');
                    }

                    var image = error ? 'warning.gif' : 'evinformation.png';
                    $('.qb-ui-editor-statusbar-message').html(msg);
                    
                    $('.qb-ui-editor-statusbar').removeClass('slideup');

                    $('#dragbarMiddle').css('bottom', '66px');
                    $('.qb-ui-editor-statusbar').show();
                    $('.qb-ui-editor-statusbar-message').effect('highlight', 2000);

                    console.info(parseInt($('.qb-ui-editor-statusbar-message').height()));
                    if (parseInt($('.qb-ui-editor-statusbar-message').height()) > 26) {
                        $('#dragbarMiddle').css('bottom', '66px');
                        $('.qb-ui-editor-statusbar').css('height', '52px');
                    } else {
                        $('#dragbarMiddle').css('bottom', '40px');
                        $('.qb-ui-editor-statusbar').css('height', '26px');
                    }
                }
            }

            $(document).on('click', '.ui-state-default', function() {setErrorMessage('');});

            function ShowLoadingx() {
                $("#loadingDialogx").show();
                $("#loadingDialogx2").show();
            }
            function HideLoadingx() {
                $("#loadingDialogx").hide();
                $("#loadingDialogx2").hide();
            }

            function setReportSQL(useDefaultQuery) {
                if (useDefaultQuery) {
                    codeMirror.setValue(fixAt('<%= HttpUtility.JavaScriptStringEncode(ViewModel.DefaultSql) %>'));
                } else {
                    codeMirror.setValue(fixAt('<%= HttpUtility.JavaScriptStringEncode(ViewModel.ReportSql) %>'));
                }
                
                window.AQB.Web.QueryBuilder.refreshSql();
                setErrorMessage('');
            }

            function setSyntaxHighlighting() {
                window.AQB.Web.QueryBuilder.setEditor({
                    element: document.querySelector('.CodeMirror'),
                    getSql: function () {
                        return codeMirror.getValue();
                    },
                    setSql: function (sql) {
                        codeMirror.setValue(fixAt(sql));
                    },
                    setCursorPosition: function (pos, col, line) {
                        this.focus();
                        codeMirror.setCursor(line - 1, col - 1, { scroll: true });
                    },
                    focus: function () {
                        codeMirror.focus();
                    },
                    onChange: function (callback) {
                        this.changeCallback = callback;
                        codeMirror.on('change', this.changeCallback);
                    },
                    remove: function () {
                        codeMirror.off('change', this.changeCallback);
                        this.element.remove();
                    }
                });
                setTimeout(function() {
                    window.AQB.Web.QueryBuilder.refreshSql();
                }, 500);
            }

            $(document).on('click', '#CloseReport', function (e) {
                e.preventDefault();
                freeAqbAndRedirect('<%= HttpUtility.JavaScriptStringEncode(ViewModel.PrevLink) %>');
            });

            function CheckAqbIdAvailability() {

                $.post('<%= LS.General.PathPrefix() %>Report/EditReportActions.aspx?action=checkaqbavailability', function (data) {
                    data = JSON.parse(data);
                    if (!data.Error && parseInt(data.ReturnValue) > 0) {
                        window.location.reload();
                    }
                    else {
                        setTimeout(CheckAqbIdAvailability, 15000);
                    }
                });
            }

            window.onbeforeunload = function () {
                ShowLoadingx();
                $.ajax({
                    type: 'POST',
                    url: '<%= LS.General.PathPrefix() %>Report/EditReportActions.aspx?action=freeaqb',
                    data: { aqbid: '<%: ViewModel.QbId %>' },
                    async: false
                });
            };

            

            function fixAt(query) {
                var newQuery = query.replace(new RegExp(' as at ', 'ig'), ' AS [at] ');
                newQuery = newQuery.replace(new RegExp('as at\n', 'ig'), 'AS [at]\n');
                newQuery = newQuery.replace(new RegExp(' at\\.', 'ig'), ' [at].');
                newQuery = newQuery.replace(new RegExp(',at\\.', 'ig'), ',[at].');
                newQuery = newQuery.replace(new RegExp('\nat\\.', 'ig'), '\n[at].');
                newQuery = newQuery.replace(new RegExp('\\(at\\.', 'ig'), '([at].');
                newQuery = newQuery.replace(new RegExp('at on \\[at\\]', 'ig'), '[at] on [at]');
                return newQuery;
            }
        </script>
    </asp:PlaceHolder>
</head>
<body>
    <% if (!string.IsNullOrEmpty(ViewModel.QbId)) { %>
        <div id="loadingDialogx" class="ui-widget-overlay" style="position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001;"></div>
        <div id="loadingDialogx2" style="padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009;"><img class="loadingGif" style="float:left;margin-right:5px;" src="<%= LS.General.PathPrefix() %>images/loading.gif" /><div style="float:left;">Loading ...</div></div>
    <% } else { %>
        <div class="ui-widget-overlay" style="position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001;"></div>
        <div style="border: 1px solid black; background-color: white;color: black; position:fixed; top:50%; left:40%; z-index: 1009; user-select: none;">
            <div class="ui-dialog-titlebar ui-corner-all ui-widget-header ui-helper-clearfix" style="padding: 10px; font-size: 14px;">Too many reports being added or edited</div>
            <div style="float:left; padding: 10px; font-size: 16px;">
                Only <%: LS.User.Current().AqbIdStore.MaxPossibleAqbIds %> reports can be added or edited at the same time per user.<br />
                Please close another browser tab or window containing the report builder.
            </div>
        </div>
    <% } %><form id="sqlEditorFrm" name="sqlEditorFrm" runat="server">
        <div class="grtop">
            <table width="100%" border="0" cellspacing="0" cellpadding="0">
                <tr>
                    <td valign="middle" class="tabheader">
                        <% if (!string.IsNullOrEmpty(ViewModel.QbId)) { %>
                            <a class="btn sqlEditorSave disabled" href="#" title="Save report" id="asavereport" data-testid="button-saveReport">
                                <img src="<%= LS.General.PathPrefix() %>images/savereport.png" width="16" height="16" align="absbottom" /> Save
                            </a> 
                            <a class="btn sqlEditorSave disabled" title="Run report" href="#" id="arunreport" data-testid="button-runReport">
                                <img src="<%= LS.General.PathPrefix() %>images/runreport.png" width="16" height="16" align="absbottom"/> Save &amp; Run
                            </a> 
                            <% if (ViewModel.ShowTitle) { %>
                                <a class="btn sqlEditorSave disabled" title="Save as new report" href="#" id="btnSaveAs" data-testid="button-saveAsReport"><img src="<%= LS.General.PathPrefix() %>images/save.png" width="16" height="16" align="absbottom"/> Save As</a>
                                <a class="btn" href="#" title="New computer report" id="btnNewCrep" data-testid="button-NewCrep"><img src="<%= LS.General.PathPrefix() %>images/rep.png" width="16" height="16" align="absbottom" /> Default SQL</a> 
                                <table>
                                    <tr>
                                        <td>
                                            <label for="reporttitle">Title: </label>
                                        </td>
                                        <td>
                                            <input name="reporttitle" id="reporttitle" data-testid="input-reportTitle" type="text" style="width:315px;" value="<%: ViewModel.ReportTitle %>" class="stylish"/>
                                        </td>
                                    </tr>
                                </table>
                                <table style="margin-top: 3px;">
                                    <tr>
                                        <td>
                                            <img src="<%= LS.General.PathPrefix() %>images/lightbulb.png" width="16" height="16" />
                                        </td>
                                        <td>
                                            <a href="<%= LS.General.PathPrefix() %>Report/DatabaseDocumentation.aspx" target="_blank">View Database Documentation</a>
                                        </td>
                                    </tr>
                                </table>
                            <% } %>
                        <% } %>
                        <a class="btn" style="position:fixed;right: 30px;" title="Close editor" data-testid="button-closeEditor" href="#" id="CloseReport"><img src="<%= LS.General.PathPrefix() %>images/return.png" width="16" height="16" align="absbottom"/> Leave Editor</a>
                    </td>
                </tr>
                <tr>
                    <td></td>
                </tr>
            </table>
        </div>
        <% if (!string.IsNullOrEmpty(ViewModel.QbId)) { %><asp:PlaceHolder ID="PlaceHolder1" runat="server"><AQB:QueryBuilderControl ID="QueryBuilderControl1" runat="server" Theme="jqueryui" />
                <div class="qb-ui-layout">
                    <div class="qb-ui-layout__top">
                        <div class="qb-ui-layout__left">
                            <div class="qb-ui-structure-tabs">
                                <div class="qb-ui-structure-tabs__tab">
                                    <input type="radio" id="tree-tab" name="qb-tabs" checked />
                                    <label class="ui-widget-header qb-widget-header" for="tree-tab">Database</label>
                                    <div class="qb-ui-structure-tabs__content">
                                        <AQB:ObjectTreeView ID="ObjectTreeView1" runat="server" SortingType="Name" />
                                    </div>
                                </div>
                            </div>
                        </div>
                        <div class="qb-ui-layout__right">
                            <AQB:SubQueryNavigationBar ID="SubQueryNavigationBar1" runat="server" /><AQB:Canvas ID="Canvas1" runat="server" /><AQB:StatusBar ID="StatusBar1" runat="server" /><AQB:Grid ID="Grid1" runat="server" />
                        </div>
                    </div>
                    <div class="qb-ui-layout__bottom">
                        <AQB:SqlEditor ID="SqlEditor1" runat="server" />
                    </div>
                </div>
            </asp:PlaceHolder>
            <div class="compmenu sml" style="color:#727272">
                <div style="float: right;">
                    <img src="<%= LS.General.PathPrefix() %>images/dashboardsm.gif" width="10" height="10" style="float: left; margin-right: 2px; padding-top: 5px;" align="absbottom"/>
                    <div id="querylastsaved" style="<% if (string.IsNullOrWhiteSpace(ViewModel.LastSavedBy)) { %>display: none;<% } %> float: left; margin-right: 5px; padding-top: 4px;">Last saved on <span id="lastsaved"><%: ViewModel.LastSaved %></span> by <span id="lastsavedby"><%: ViewModel.LastSavedBy %></span></div>
                </div>
            </div>
        <% } %><%= LS.General.GetCsrfHtml() %>
    </form>
    <% if (!string.IsNullOrEmpty(ViewModel.QbId)) { %>
        <div id="dialog-message" title="Info"></div>
        <div id="dialog-saveasform" title="Save As">
            <form>
                <br class="clear"/>
                <label for="title">Title:</label>
                <input type="text" name="name" id="title" data-testid="input-title" class="text ui-widget-content ui-corner-all" style="width: 320px;" />
                <br class="clear"/>
            </form>
        </div>
    <% } %>
    </body>
</html>
