<%@ Page Title="" Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" Inherits="configuration_HelpdeskEmail_Default" EnableViewState="false" EnableEventValidation="false" ResponseEncoding="utf-8" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.CustomControls" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="LS.Extensions" %>
<%@ Import Namespace="LS.Models.Helpdesk" %>
<%@ Import Namespace="LS.Models.InfoBlocks" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="Server">
        
    <title>Helpdesk E-mail Settings | Configuration</title>
    <script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/jquery.multi-select.js"></script>
    <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/multi-select.css" />
    <style type="text/css">
        #tblHelpdeskEmail tr td input {
            margin-right: 10px;
        }
        #tblHelpdeskEmail tr td{
            padding-top: 2px;
        }
        input 
        {
               
        }
        .cleditorMain 
        {
            margin-top: 5px;            
        }
        .cleditorPrompt input 
        {
            height: 22px;   
        }
        #tbltemplates tr td img, #tbltemplates tr td div
        {
            float: left;  
            margin: 0px;
            padding: 0px; 
        }
        .down, .up 
        {
            float: left;   
        }
        #tblautomaticclose a 
        {
            display: block;
            margin: 0 auto;
            width: 16px;
        }

        #tblautomaticclose tr td:nth-child(4):hover, #tblautomaticclose tr td:nth-child(5):hover
        {
            cursor: pointer;
            color: #ff6600;
        }
        #tblautomaticclose tr td img, #tblautomaticclose tr td div 
        {
            float: left;
        }
        
        <%=(hasherror ? "" : "#emailaccounts .emailaccountsTablePasswordHash {\r\n                display: none;\r\n            }")%>
        
        #tbltemplates tr td span {
            padding-bottom: 1px;
        }

        ::-webkit-input-placeholder {
            font-style: italic;
        }
        :-moz-placeholder {
            font-style: italic;  
        }
        ::-moz-placeholder {
            font-style: italic;  
        }
        :-ms-input-placeholder {  
            font-style: italic; 
        }
        .autocloseMainTbl {
            border: solid 1px #ccc;
            border-color: var(--border-subtle);
            padding: 5px;
            background-color: var(--surface-hover);
            margin-bottom: 7px;
            box-shadow: var(--shadow-inset);
        }
        .autocloseTbl {
            display: block;
            max-height: 150px;
            overflow-y: auto;
            float: left;
            min-width: 200px;
            border: solid 1px #cccccc;
            border-color: var(--border-subtle);
            background-color: var(--surface-hover);
            box-shadow: var(--shadow-inset);
        }
    </style>

    <script type="text/javascript">
        var emailprefix = '<%= HttpUtility.JavaScriptStringEncode(DsSetup["emailprefix"].ToString())%>';
        var intervalDuration;
        $(document).ready(function () {
            $("#navigationLeft a#hdemail").addClass("active");
            if ($("#emailaccounts tbody tr").length > 1) {
                $("#testemailsettings").show();
            }
            intervalDuration = 30000;
            window.emailTestInterval = setInterval(testEmailAccounts, intervalDuration);
            window.tables = MakeConfigtablesArray(".configtable", "HelpdeskEmailActions.aspx", '{"bDestroy": true}', '', function (data, callbacktype, extra) {
                if (callbacktype === 'insert') {
                    if($('#emailaccounts tbody tr').length > 2) $('#changedefaultemailaccount').show();
                    if (data === 'emailaccounts') {
                        $('#defaultemailaccount').append('<option value="' + extra[1] + '">' + htmlEncode(extra[2]) + '</option>');
                        $("#testemailsettings").show();
                        intervalDuration = 1000;
                        clearInterval(window.emailTestInterval);
                        window.emailTestInterval = setInterval(testEmailAccounts, intervalDuration);
                    }
                    if (data === 'tbldispatching') {
                        $('#tbldispatching tbody').append($('#tbldispatching tr.dummy'));
                    }
                } else if (callbacktype === 'delete') {
                    if (data.action === 'deleteemailaccount') {
                            if($("#emailaccounts tbody tr").length <= 1) $("#testemailsettings").hide();
                            $('#defaultemailaccount option[value="' + data.accountid + '"]').remove();
                            if($('#emailaccounts tbody tr').length <= 2) $('#changedefaultemailaccount').hide();
                    }
                }
                checkBasicEmailAuthentication();
            }, { preSubmitCheck: function (e) {
                var valid = true;
                $.each($("#actionstable .actiontd"), function () {
                    var actionType = $(this).find(".actiontype").val();
                    if (actionType == 6) {
                        var agentsSelect = $(this).find(".agents").val();
                        if (agentsSelect == null) {
                            valid = false;
                            $(this).find(".ms-selection ul").first().css("border", "1px solid tomato");
                        }
                    }

                });

                if (!valid) {
                    $(".ui-dialog-buttonpane .verror").remove();
                    $(".ui-dialog-buttonpane").prepend("<div style='float: left' class='verror' data-cy='errormessage'><span class='rred'>* <%= LS.Tr.Do("This field is required") %></span><br/></div>");
                }
                return valid;
            }, invalidCallback: function (validator) {
                $.each(validator.errorList, function () {
                    var tabid = $(this.element).parents(".emailacctabdiv").attr("rel");
                    var tab = $("#" + tabid).find("a");
                    tab.css("color", "tomato");
                });
            }
            });

            createCLeditor('footer', null, null, 900, 200);

            $('#footerexample').next().hide();

            testEmailAccounts();

            $("#timeout").numeric();
            $("#historytime").numeric();

            $.each($('.filter'), function () {
                var testInput = $(this).parents().filter('tr').find(".testField").find('.testfilterinput');
                testFilter($(this), testInput);
            });
        });

        function checkBasicEmailAuthentication() {
            $.get('<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=basicemailauthentication', function (data) {
                data = JSON.parse(data);
                if (data.Emsg === '1') $('#basicMailAuthentication').show();
                else $('#basicMailAuthentication').hide();
            });
        }

        $(document).on('click', '#footerexample', function (e) {
            e.preventDefault();
            $('#savefooter').show();
            $('#footer').cleditor()[0].updateFrame();
            $('#footer').cleditor()[0].focus();
            $(this).hide();
            $('#footercancel').show();
            $('#footerexample').next().show();
            $('#dropzonefooter').css('z-index', '1');
        });

        $(document).on('click', '#savefooter', function (e) {
            e.preventDefault();
            $('#savefooter').hide();
            $('#footercancel').hide();
            $.post('<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=editsetting&field=footer&type=1', { value: encodeURIComponent($('#footer').val()) }, function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                    $('#savefooter').show();
                    $('#footercancel').show();
                }
                else {
                    $('#footerexample').next().hide();
                    $('#footerexample').html(data.AddedRows[0][0]);
                    $('#footerexample').show();
                }
            });
        });

        $(document).on('click', '#footercancel', function (e) {
            e.preventDefault();
            $('#footer').val($('#footerexample').html());
            $('#footerexample').next().hide();
            $('#savefooter').hide();
            $('#footerexample').show();
            $(this).hide();
        });

        $(document).on('click', '.editemailaccount', function (e) {
            e.preventDefault();
            var element = $(this);
            StandardDialog('<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=editemailaccount&id=' + $(this).attr('rel'), 'Edit E-mail account', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    $('.verror').html('');
                    if ($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').length > 0) $('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html() + '<span class="rred">' + data.Emsg + '</span>');
                    else $('#DialogLoader').parent().find('.ui-dialog-buttonpane').prepend('<div class="verror" style="float: left;" data-cy="errormessage"><span class="rred">' + data.Emsg + '</span><br></div>');
                    return false;
                }
                else {
                    element.parent().prev().prev().prev().prev().prev().html(data.AddedRows[0][0]);
                    element.parent().prev().prev().html('<img src="<%= LS.General.PathPrefix() %>img/spinnerSmall.gif" class="loadingGif" width="16" height="16" style="float: left;"/>');
                    element.parent().prev().prev().prev().html('<img src="<%= LS.General.PathPrefix() %>img/spinnerSmall.gif" class="loadingGif" width="16" height="16" style="float: left;"/>');
                    element.parent().prev().prev().prev().prev().html('<img src="<%= LS.General.PathPrefix() %>img/spinnerSmall.gif" class="loadingGif" width="16" height="16" style="float: left;"/>');
                    element.parent().parent().effect("highlight", 2000);
                    if (data.AddedRows[0][1] == '1') element.parent().prev().html('<img src="<%= LS.General.PathPrefix() %>images/online.png" style="margin: 0 auto;"/>');
                    intervalDuration = 1000;
                    clearInterval(window.emailTestInterval);
                    window.emailTestInterval = setInterval(testEmailAccounts, intervalDuration);
                    checkBasicEmailAuthentication();
                }
            }, undefined, undefined, undefined, {
                invalidCallback: function (validator) {
                    $.each(validator.errorList, function () {
                        var tabid = $(this.element).parents(".emailacctabdiv").attr("rel");
                        var tab = $("#" + tabid).find("a");
                        tab.css("color", "tomato");
                    });
            }});
        });

        $(document).on('change', '.hdemailsettings select', function () { UpdateSettings($(this), 1); });
        $(document).on('focusout', '.hdemailsettings input[type=text]', function () { if (!$(this).hasClass('filter')) UpdateSettings($(this), 1); });
        $(document).on('click', '.hdemailsettings input[type=checkbox]', function () { UpdateSettings($(this), 2); });
        $(document).on('click', '.hdemailsettings input[type=radio]', function () { UpdateSettings($(this), 1); });
        $(document).on('focusout', '.hdemailsettings textarea', function () { if($(this).attr('id') != 'footer') UpdateSettings($(this), 1); });

        function UpdateSettings(element, type) {
            if (element.attr('name') != undefined) {
                if (element.attr('name') === 'emailprefix' && element.val().toLowerCase() === 'lan') {
                    $('#emailprefixhint').html("Cannot use 'LAN' as a prefix.");
                    $('#emailprefixhint').show('slide', { direction: 'left' }, 500);
                    element.val(emailprefix);
                } else if (element.val().indexOf("[") >= 0 || element.val().indexOf("]") >= 0) {
                    $('#emailprefixhint').html("Cannot use brackets in the prefix");
                    $('#emailprefixhint').show('slide', { direction: 'left' }, 500);
                    element.val(emailprefix);
                } else {
                    if (element.attr('name') === 'emailprefix') emailprefix = element.val();
                    $('#emailprefixhint').hide();
                    var tmprow = new Object();
                    if (element.attr('type') == 'checkbox') tmprow[element.attr('name')] = element.prop('checked') ? "on" : "";
                    else tmprow[element.attr('name')] = element.val();
                    if (element.attr('name') != undefined) {
                        $.post('<%=LS.General.PathPrefix()%>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=editsetting&field=' + element.attr('name') + '&type=' + type, { "value": JSON.stringify(tmprow) });
                    }
                }
            }
        }

        $(document).on('click', '.addfilter', function (e) {
            e.preventDefault();
            var element = $(this);
            $.post('<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=addfilter&type=' + element.data('type'), function (data) {
                var row = '<tr data-id="' + JSON.parse(data).AddedRows[0] + '">';
                row += '<td class="filterField"><input style="margin-left: 30px; width: 250px;" type="text"  class="filter stylish"></td>';
                row += '<td><a href="#" class="delfilter"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete.png" width="10" height="10"/></a></td>';
                row += '<td><a class="btn testfilter">Show Test Field</a></td>';
                row += '<td class="testField"></td>';
                row += '<td class="testResult"></td>';
                row += '</tr>';
                $('#filters' + element.data('type')).append(row);
            });
        });

        $(document).on('click', '.delfilter', function (e) {
            e.preventDefault();
            var element = $(this);
            CustomConfirmdialog('Are you sure you want to delete this filter?', function (data) {
                if (data) {
                    $.post('<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=deletefilter&id=' + element.parent().parent().data('id'), '', function () {
                        element.parent().parent().remove();
                    });
                }
                else return false;
            });
        });

        $(document).on('focusout', '.filter', function () {
            var tmprow = new Object();
            tmprow['filter'] = $(this).val();
            $.post('<%= LS.General.PathPrefix()%>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=editfilter&id=' + $(this).parent().parent().data('id'), { "filter": JSON.stringify(tmprow) });
        });

        $(document).on('click', '.testfilter', function (e) {
            e.preventDefault();
            var testTd = $(this).parents().filter("tr").find(".testField");
            var placeholder = getPlaceholder($(this).closest("table").prop("id"));
            var testResult = $(this).parents().filter('tr').find(".testResult");

            var testInput = testTd.find("input.testfilterinput");
            if (testInput.length == 0) 
                $('<td class="testField"><input type="text" class="testfilterinput stylish" style="width: 250px;" placeholder="' + placeholder + '"/></td>').insertBefore(testResult);
            
            $(this).parent().parent().find('.testfilterinput').focus();
        });

        $(document).on('keyup', '.testfilterinput', function () {
            var filter = $(this).parents().filter('tr').find(".filterField").find('.filter');
            testFilter(filter, $(this));
        });

        $(document).on('keyup', '.filter', function () {
            var testInput = $(this).parents().filter('tr').find(".testField").find('.testfilterinput');
            testFilter($(this), testInput);
        });

        function getPlaceholder(tableId) {
            var placeholder = "";

            switch (tableId) {
            case "filters1":
                placeholder = "test subject";
                break;
            case "filters2":
                placeholder = "test.exe";
                break;
            case "filters3":
                placeholder = "test content";
                break;
            case "filters4":
                placeholder = "test@mail.com";
                break;
            }

            return placeholder;
        }

        function testFilter(filter, testField) {
            var regex;
            var regexOK = true;
            try {
                regex = new RegExp(filter.val(), 'i');
            } catch (err) {
                regexOK = false;
            }

            if (regexOK) {
                if (filter.val() == '') {
                    filter.parents().filter('tr').find('.testResult').html('');
                    return;
                }
                if (testField.length != 0) {
                    if (testField.val() == '') {
                        filter.parents().filter('tr').find('.testResult').html('');
                        return;
                    }
                    if (regex.test(testField.val())) {
                        filter.parents().filter('tr').find('.testResult').html('<span class="greenText">Match found!</span>');
                    } else {
                        filter.parents().filter('tr').find('.testResult').html('<span class="rred">No Match!</span>');
                    }
                } else {
                    filter.parents().filter('tr').find('.testResult').html('');
                }
            } else {
                filter.parents().filter('tr').find('.testResult').html('<span class="rred">Invalid Regex!</span>');
            }
        }

        $(document).on('click', '.changetemplate', function (e) {
            e.preventDefault();
            var element = $(this).parent();
            StandardDialog($(this).attr('href') + '&id=' + element.prev().prev().prev().prev().prev().prev().prev().prev().html(), 'Edit template', function (data) {
                var dat = JSON.parse(data);
                if (!dat.Error) {
                    element.prev().prev().prev().prev().prev().prev().prev().html(dat.AddedRows[0][0]);
                    element.prev().prev().prev().prev().prev().prev().html(dat.AddedRows[0][1]);
                    element.prev().prev().prev().prev().prev().html(dat.AddedRows[0][2]);
                    element.prev().prev().prev().prev().html(dat.AddedRows[0][3]);
                    element.prev().prev().prev().html(dat.AddedRows[0][4]);
                    element.prev().prev().find('input').prop('checked', dat.AddedRows[0][5] === '1');
                    element.prev().find('input').prop('checked', dat.AddedRows[0][6] === '1');
                    element.parent().effect("highlight", 2000);
                }
                else {
                    $('.verror').html('');
                    if ($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').length > 0) $('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html() + '<span class="rred">' + dat.Emsg + '</span>');
                    else $('#DialogLoader').parent().find('.ui-dialog-buttonpane').prepend('<div class="verror" style="float: left;" data-cy="errormessage"><span class="rred">' + dat.Emsg + '</span><br></div>');
                    return false;
                }
            });
        });

        $(document).on('click', '.changeinctemplate', function (e) {
            e.preventDefault();
            var element = $(this).parent();
            StandardDialog($(this).attr('href') + '&id=' + element.prev().prev().html(), 'Edit template', function (data) {
                element.parent().effect("highlight", 2000);
            });
        });

        function testEmailAccounts() {
            var testReady = true;
            $.get('<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=testemailaccounts', function (data) {
                data = JSON.parse(data);
                if (!data.Error) {
                    for (var i = 0; i < data.AddedRows.length; i++) {
                        if(data.AddedRows[i][4] === '-1') {
                            $('#defaultemailaccount option[value="' + data.AddedRows[i][0] + '"]').attr('data-noincoming', '1');
                        } else {
                            $('#defaultemailaccount option[value="' + data.AddedRows[i][0] + '"]').attr('data-noincoming', '');
                        }
                        if(data.AddedRows[i][5] === '-1') {
                            $('#defaultemailaccount option[value="' + data.AddedRows[i][0] + '"]').attr('data-nooutgoing', '1');
                        } else {
                            $('#defaultemailaccount option[value="' + data.AddedRows[i][0] + '"]').attr('data-nooutgoing', '');
                        }
                        $('#emailaccounts tbody tr').each(function () {
                            if ($(this).find('td:nth-child(2)').html() == data.AddedRows[i][0]) {
                                var correctemail = '<img src="<%= LS.General.PathPrefix() %>images/online.png" align="absbottom" width="16" height="16" style="padding-top: 1px; margin: auto;"/>';
                                if (data.AddedRows[i][1] == '0') {
                                    $(this).find('td:nth-child(4)').html(data.AddedRows[i][4] == '-1' ? 'Not configured' : correctemail);
                                    $(this).find('td:nth-child(5)').html(data.AddedRows[i][5] == '-1' ? 'Not configured' : correctemail);
                                    $(this).find('td:nth-child(6)').html(data.AddedRows[i][6]);
                                    $(this).find('td:nth-child(4)').css('width', 24 + 'px');
                                    $(this).find('td:nth-child(5)').css('width', 24 + 'px');
                                }
                                else {
                                    if (data.AddedRows[i][1] == '1') {
                                        var gmailError = '<br/>When using Gmail, 2-Step Verification needs to be enabled and you need to use an app password. <br/>Please follow <a href="https://www.vendor.example/knowledgebase/gmail-configuration" target="_blank">this link</a> to learn more.';
                                        var isIncomingGmailError = data.AddedRows[0][7] == "true";
                                        var isOutgoingGmailError = data.AddedRows[0][8] == "true";
                                        if(data.AddedRows[i][4] === '-1') {
                                            $(this).find('td:nth-child(4)').html('Not configured');
                                        }
                                        else if (data.AddedRows[i][4] != '') {
                                            $(this).find('td:nth-child(4)').html('<span class="rred" data-cy="errormessage"><img src="<%= LS.General.PathPrefix() %>images/everror.png" width="16" height="16" style="display: inline; vertical-align: top"/>&nbsp;Incoming mail error: ' + data.AddedRows[i][4] + (isIncomingGmailError ? gmailError : "") + '</span>' );
                                        }
                                        else $(this).find('td:nth-child(4)').html(correctemail);

                                        if(data.AddedRows[i][5] === '-1') {
                                            $(this).find('td:nth-child(5)').html('Not configured');
                                        }
                                        else if (data.AddedRows[i][5] != '') {
                                            $(this).find('td:nth-child(5)').html('<span class="rred" data-cy="errormessage"><img src="<%= LS.General.PathPrefix() %>images/everror.png" width="16" height="16" style="display: inline; vertical-align: top"/>&nbsp;Outgoing mail error: ' + data.AddedRows[i][5] + (isOutgoingGmailError ? gmailError : "") + '</span>');
                                        }
                                        else $(this).find('td:nth-child(5)').html(correctemail);
                                        $(this).find('td:nth-child(6)').html(data.AddedRows[i][6]);
                                    }
                                    else if (data.AddedRows[i][1] == '2') {
                                        $(this).find('td:nth-child(4)').html(data.AddedRows[i][4] === '-1' ? 'Not configured' : '<span class="rred" style="float: left;" data-cy="errormessage"><img src="<%= LS.General.PathPrefix() %>images/everror.png" width="16" height="16" style="float: left;"/>&nbsp;No mailing server selected.</span>');
                                        $(this).find('td:nth-child(5)').html(data.AddedRows[i][5] === '-1' ? 'Not configured' : '<span class="rred" style="float: left;" data-cy="errormessage"><img src="<%= LS.General.PathPrefix() %>images/everror.png" width="16" height="16" style="float: left;"/>&nbsp;No mailing server selected.</span>');
                                        $(this).find('td:nth-child(6)').html(data.AddedRows[i][6]);
                                    }
                                    else if (data.AddedRows[i][1] == '3') {
                                        $(this).find('td:nth-child(4)').html(data.AddedRows[i][4] === '-1' ? 'Not configured' : '<span class="rred" style="float: left;" data-cy="errormessage"><img src="<%= LS.General.PathPrefix() %>images/everror.png" width="16" height="16" style="float: left;"/>&nbsp;Scanserver down.</span>');
                                        $(this).find('td:nth-child(5)').html(data.AddedRows[i][5] === '-1' ? 'Not configured' : '<span class="rred" style="float: left;" data-cy="errormessage"><img src="<%= LS.General.PathPrefix() %>images/everror.png" width="16" height="16" style="float: left;"/>&nbsp;Scanserver down.</span>');
                                        $(this).find('td:nth-child(6)').html(data.AddedRows[i][6]);
                                    }
                                    else if (data.AddedRows[i][1] == '4') {
                                        testReady = false;
                                        $(this).find('td:nth-child(4)').html(data.AddedRows[i][4] === '-1' ? 'Not configured' : '<span class="rred" style="float: left;" data-cy="errormessage"><img src="<%= LS.General.PathPrefix() %>img/spinnerSmall.gif" class="loadingGif" width="16" height="16" style="float: left;"/>&nbsp;</span>');
                                        $(this).find('td:nth-child(5)').html(data.AddedRows[i][5] === '-1' ? 'Not configured' : '<span class="rred" style="float: left;" data-cy="errormessage"><img src="<%= LS.General.PathPrefix() %>img/spinnerSmall.gif" class="loadingGif" width="16" height="16" style="float: left;"/>&nbsp;</span>');
                                        $(this).find('td:nth-child(6)').html('<span class="rred" style="float: left;"><img src="<%= LS.General.PathPrefix() %>img/spinnerSmall.gif" class="loadingGif" width="16" height="16" style="float: left;"/>&nbsp;</span>');
                                    }
                                    $(this).find('td:nth-child(4)').css('width', $(this).find('td:nth-child(4) span').width() + 25 + 'px');
                                    $(this).find('td:nth-child(5)').css('width', $(this).find('td:nth-child(5) span').width() + 25 + 'px');
                                }
                            }
                        });
                    }

                    setDefaultAccountWarning();
                }
                if (testReady) {
                    intervalDuration = 30000;
                    clearInterval(window.emailTestInterval);
                    window.emailTestInterval = setInterval(testEmailAccounts, intervalDuration);
                }
            });
        }

        function setDefaultAccountWarning() {
            var incomingError = $('#defaultemailaccount option[value="' + $('#defaultemailaccount').val() + '"]').attr('data-noincoming') === '1';
            var outgoingError = $('#defaultemailaccount option[value="' + $('#defaultemailaccount').val() + '"]').attr('data-nooutgoing') === '1';
            if(incomingError || outgoingError) {
                $('#defaultAccountWarning span').html('Mailing might not work as intended due to the following issue with the default E-mail account: ' + (incomingError ? 'missing incoming configuration. Mails sent to this account will not be added to the helpdesk.' : '') + (outgoingError ? 'missing outgoing configuration. E-mails will not be sent from this account.' : '') + '</ul>');
                $('#defaultAccountWarning').show();
            }
            else $('#defaultAccountWarning').hide();
        }

        $(document).on('change', '#addnewclienttabl tr input', function () {
            if ($('#addnewclient3').prop('checked')) $('#accepteddomains').slideDown(500);
            else $('#accepteddomains').slideUp(500);

            if ($('#addnewclient1').prop('checked')) $('#cannotaddclientdiv').slideUp(500);
            else $('#cannotaddclientdiv').slideDown(500);
        });

        $(document).on('change', '#cannotaddclient', function () {
            if ($(this).prop('checked')) $('#cannotaddclienttext').slideDown(500);
            else $('#cannotaddclienttext').slideUp(500);
        });

        $(document).on('change', '#clientlayouttbl select', function () {
            var element = $(this);
            var val = $(this).val() == '0' ? '-1' : $(this).val();
            if (val != '0') {
                $('#clientlayouttbl select').each(function () {
                    if ($(this).attr('id') != element.attr('id') && $(this).val() == val) {
                        $(this).val('0');
                        $(this).trigger('change');
                    }
                });
            }
        });

        $(document).on('change', '#agentlayouttbl select', function () {
            var element = $(this);
            var val = $(this).val() == '0' ? '-1' : $(this).val();
            if (val != '0') {
                $('#agentlayouttbl select').each(function () {
                    if ($(this).attr('id') != element.attr('id') && $(this).val() == val) {
                        $(this).val('0');
                        $(this).trigger('change');
                    }
                });
            }
        });

        $(document).on('click', '.editdispatchingrule', function (e) {
            e.preventDefault();
            var element = $(this).parent();
            StandardDialog('<%= LS.General.PathPrefix()%>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=editrule&id=' + $(this).attr('rel'), 'Edit rule', function (data) {
                var dat = JSON.parse(data);
                element.prev().prev().prev().prev().prev().html(dat.AddedRows[0]);
                element.prev().prev().prev().prev().html(dat.AddedRows[1]);
                element.prev().find('input').prop('checked', dat.AddedRows[2] == '1');
                element.parent().effect("highlight", 2000);
            });
        });

        $(document).on('click', '#tbldispatching .up', function (e) {
            e.preventDefault();
            var element = $(this).parent().parent();
            if (element.index() != 0) {
                var thisclass = element.attr('class');
                element.attr('class', element.prev().attr('class'));
                element.prev().attr('class', thisclass);
                element.after(element.prev());
                element.effect("highlight", 2000);
                element.next().effect("highlight", 2000);
                sendDispatchingSort();
            }
        });

        $(document).on('click', '#tbldispatching .down', function (e) {
            e.preventDefault();
            var element = $(this).parent().parent();
            if (element.index() != $('#tbldispatching tbody tr').length - 2) {
                var thisclass = element.attr('class');
                element.attr('class', element.next().attr('class'));
                element.next().attr('class', thisclass);
                element.before(element.next());
                element.effect("highlight", 2000);
                element.prev().effect("highlight", 2000);
                sendDispatchingSort();
            }
        });

        $(document).on('click', '#tbldispatching thead th', function (e) {
            if ($('#tbldispatching tbody tr.dummy').index() != $('#tbldispatching tbody tr').length - 2) {
                $('#tbldispatching tbody tr:last-child').after($('#tbldispatching tbody tr.dummy'));
            }
            sendDispatchingSort();
        });

        function sendDispatchingSort() {
            var list = '';
            $('#tbldispatching tbody tr:not(.dummy)').each(function () {
                list += list == '' ? '' : ',';
                list += $(this).find('td:nth-child(2)').html();
            });
            $.post('<%= LS.General.PathPrefix()%>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=dispatchingsort', { ids: list }, function (data) {

            });
        }

        $(document).on('change', '#tblautomaticclose input, #tblautomaticclose select', function () {
            var tr = $(this).closest('tr');
            $.post('<%= LS.General.PathPrefix()%>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=autoclosechange', { id: tr.find('td:nth-child(2)').html(), time1: tr.find('.actime1').val(), time2: tr.find('.actime2').val(), time3: tr.find('.actime3').val(), day1: tr.find('.acday1').val(), day2: tr.find('.acday2').val(), day3: tr.find('.acday3').val(), mail1: (tr.find('.acmail1').prop('checked') ? 1 : 0), mail2: (tr.find('.acmail2').prop('checked') ? 1 : 0) }, function (data) {
                data = JSON.parse(data);
                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
            });
        });

        $(document).on('click', '#tblautomaticclose tr td:nth-child(4), #tblautomaticclose tr td:nth-child(5)', function () {
            var element = $(this);
            StandardDialog('<%= LS.General.PathPrefix()%>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=alterautoclosetypes&id=' + element.parent().find('td:nth-child(2)').html(), 'Alter auto-close states and ticket types', function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                }
                else {
                    element.parent().find('td:nth-child(4)').html(data.ReturnValues.states);
                    element.parent().find('td:nth-child(5)').html(data.ReturnValues.types);
                }
            });
        });

        $(document).on('click', '#testemailsettings', function (e) {
            e.preventDefault();
            $.post('<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=testEmailSettings', function () {
                intervalDuration = 1000;
                clearInterval(window.emailTestInterval);
                window.emailTestInterval = setInterval(testEmailAccounts, intervalDuration);
            });
        });

        $(document).on('keyup', '#emailprefix', function (e) {
            var thisval = this.value;
            this.value = this.value.replace(/[^a-zA-Z 0-9]+/g, '');
            if(this.value != thisval) CustomAlert('Only alphanumerical characters are allowed.', 'Info', 'info');
        });

        $(document).on('change', '#defaultemailaccount', function() {
            $.post('<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=changedefaultaccount&accountid=' + $(this).val(), function (data) {
                data = JSON.parse(data);
                if(data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                setDefaultAccountWarning();
            });
        });
    </script>

</asp:Content>

<asp:Content ContentPlaceHolderID="MainContent" runat="Server">
<%=new LsConfigBarControl { Title = "E-mail account", Top = true }%>
    
    <table style="margin-left: -3px; <%= DsEmailAccounts.Rows.Count > 1 ? "" : "display: none;" %>" id="changedefaultemailaccount">
        <tr>
            <td><label>Default E-mail account:</label></td>
            <td>
                <select id="defaultemailaccount" name="defaultemailaccount" class="stylish">
                    <% foreach (DataRow row in DsEmailAccounts.Rows)
                        { %>
                        <option value="<%= HttpUtility.HtmlEncode(row["accountid"]) %>" <%= Utils.FixDbNull<bool>(row["default"]) ? "selected=\"selected\"" : "" %>><%= HttpUtility.HtmlEncode(row["displayname"]) %></option>
                    <% } %>
                </select>
            </td>
            <td>
                <img class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1Tickets created on the Miletra website will behave as follows:<ul><li>A ticket created by an agent will be sent using the E-mail account which has an alias matching the agent's E-mail address.</li><li>A ticket created by a normal user or an agent without a matching alias will be sent using the default E-mail account.</li></ul>"/>
            </td>
            <td>
                <div id="defaultAccountWarning" style="width:550px;background:#ffefef;border: solid 1px #fce0e0;padding:3px;color:#262626;line-height:20px;border-radius: 3px; display: none;">
                    <table>
                        <tbody>
                            <tr>
                                <td valign="top"><img style="margin-top: 2px;" alt="" src="/images/sign_error.png" width="16" height="16"></td>
                                <td valign="top">
                                    <span></span>
                                </td>
                            </tr>
                        </tbody>
                    </table>
                </div>
            </td>
        </tr>
    </table>
    <br/>

    <a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=addemailaccount" rel="emailaccounts" class="btn AddForm" title="Add E-mail account"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add E-mail account</a>
    <a href="#" id="testemailsettings" class="btn" style="width: 45px; display:none; margin-left: 10px;"><img alt="" src="<%= LS.General.PathPrefix() %>images/scannow.png" align="absbottom" width="10" height="10" style="padding-top: 2px;"/>&nbsp;Test</a>
    <br /><br />
    <table class="configtable" id="emailaccounts">
        <thead>
            <th width="16">&nbsp;</th>
            <th class="dummy"></th>
            <th>Displayname</th>
            <th style="min-width: 205px;">Incoming Status</th>
            <th style="min-width: 205px;">Outgoing Status</th>
            <th style="min-width: 115px;">Last Tried</th>
            <th class="emailaccountsTablePasswordHash">Password Hash</th>
            <th class="lock"></th>
            <th width="16"></th>
            <th width="16"></th>
        </thead>
        <tbody>
            <% foreach (DataRow row in DsEmailAccounts.Rows)
               { %>
                <tr>
                    <td><img alt="" src="<%= LS.General.PathPrefix() %>images/globe-green.png" width="16" height="16"/></td>
                    <td class="dummy lock" axis="accountid"><%= HttpUtility.HtmlEncode(row["accountid"]) %></td>
                    <td axis="displayname"><%= HttpUtility.HtmlEncode(row["displayname"]) %></td>
                    <td class="lock"><img alt="" src="<%= LS.General.PathPrefix() %>img/spinnerSmall.gif" class="loadingGif" width="16" height="16"/></td>
                    <td class="lock"><img alt="" src="<%= LS.General.PathPrefix() %>img/spinnerSmall.gif" class="loadingGif" width="16" height="16"/></td>
                    <td class="lock"><img alt="" src="<%= LS.General.PathPrefix() %>img/spinnerSmall.gif" class="loadingGif" width="16" height="16"/></td>
                    <td class="lock emailaccountsTablePasswordHash" style="text-align: center"><%= row["password"].ToString() == "" ? "<img src=\"" + LS.General.PathPrefix() + "images/online.png\" style=\"margin: 0 auto;\"/>" : "<img src=\"" + LS.General.PathPrefix() + "images/bugsmall.gif\" style=\"margin: 0 auto;\" title=\"E-mail account password and website hashes don't match.\"/>"%></td>
                    <td><a href="#" class="editemailaccount" rel="<%= HttpUtility.HtmlEncode(row["accountid"]) %>"><img alt="" src="<%= LS.General.PathPrefix() %>images/edit.png" width="16" height="16"/></a></td>
                    <td class="lock"><a href="#" class="alteritemlanguages" data-type="emailaccount" data-id="<%= HttpUtility.HtmlEncode(row["accountid"]) %>"><img alt="lang" src="<%= LS.General.PathPrefix() %>images/translate.png" width="16" height="16"/></a></td>
                    <td class="lock" style="text-align: center;"><a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=deleteemailaccount" rel="deleteemailaccount" class="table-action-deletelink"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
                </tr>   
            <% } %>
            <tr class="dummy">
                <td class="lock"><img alt="" src="<%= LS.General.PathPrefix() %>images/globe-green.png" width="16" height="16"/></td>
                <td class="dummy lock" axis="accountid"></td>
                <td axis="displayname"></td>
                <td class="lock"></td>
                <td class="lock"></td>
                <td class="lock"></td>
                <td class="lock emailaccountsTablePasswordHash" style="text-align: center"></td>
                <td></td>
                <td class="lock"></td>
                <td class="lock" style="text-align: center;"><a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=deleteemailaccount" rel="deleteemailaccount" class="table-action-deletelink"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
            </tr>
        </tbody>
    </table>

    <br class="clear"/>
    <br />

    <% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=" + (BasicAuthenticationConfigured ? "1" : "0") + "&id=basicMailAuthentication&type=" + (int)LS.Enums.InfoBlockType.Info + "&static=" + StaticInfoBlock.BasicMailAuthentication.InfoBlockId);

        Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + (int)LS.Enums.InfoBlockType.Info + "&static=" + StaticInfoBlock.EmailAccounts.InfoBlockId);
%>

<%=new LsConfigBarControl { Title = "E-mail settings" }%>

    <div class="hdemailsettings">
        <table style="margin-left: -3px; <%= scanservers.Rows.Count < 2 ? "display: none;" : "" %>">
            <tr>
                <td>Helpdesk mailserver:</td>
                <td>
                    <select id="servername" name="servername" class="stylish">
                        <option value="0">None selected...</option>
                        <% foreach (DataRow row in scanservers.Rows)
                           { %>
                            <option value="<%= HttpUtility.HtmlEncode(row["Servername"]) %>" <%= (bool)row["mailserver"] ? "selected=\"selected\"" : "" %>><%= HttpUtility.HtmlEncode(row["Servername"]) %></option>
                        <% } %>
                    </select>
                </td>
                <td>
                    <img align="absbottom" class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1This scanserver will be responsible for sending and receiving mails."/>
                </td>
            </tr>
        </table>
        <table style="margin-left: -3px;">
            <tr>
                <td>
                    <label for="disableemails">Don't send note e-mails: <input id="disableemails" type="checkbox" name="disableemails" <%=ConvertChecked(DsSetup["disablenoteemails"].ToString())%>/></label>
                </td>
                <td>
                    <img align="absbottom" class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1Enabling this option will stop the system from sending e-mails when notes are added to tickets or when tickets are created. <br/></br>This excludes outgoing e-mail template texts and note history added to outgoing e-mail templates."/>
                </td>
            </tr>
        </table>
        <table style="margin-left: -3px;">
            <tr>
                <td>
                    <label for="timeout">Connection timeout: <input id="timeout" name="timeout" type="text" style="width: 60px;" class="required digits stylish" value="<%= HttpUtility.HtmlEncode(DsSetup["timeout"]) %>"/>&nbsp;seconds</label>
                </td>
                <td>
                    <img align="absbottom" class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1When testing, sending to or receiving from an E-mail account; this is the amount of seconds that will be waited before timing out."/>
                </td>
            </tr>
        </table>

        <table style="margin-left: -3px;">
            <tr>
                <td>
                    <label>E-mail prefix: <input type="text" id="emailprefix" name="emailprefix" class="stylish" value="<%= HttpUtility.HtmlEncode(DsSetup["emailprefix"]) %>"/></label>
                </td>
                <td>
                    <img align="absbottom" class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1This prefix will be used in the subject of outgoing E-mails in order to distinguish from possible mails coming from other helpdesk systems. Only alphanumerical characters are allowed."/>
                </td>
                <td><div id="emailprefixhint" class="ui-state-highlight ui-corner-all" style="padding: 2px; display: none;">Cannot use 'LAN' as a prefix.</div></td>   
            </tr>
        </table>
    </div>
    
    <%=new LsConfigBarControl { Title = "Incoming mail" }%>

    <div class="hdemailsettings">
        <label>When the ID in the subject is not recognized:</label>
        <img align="absbottom" class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1Indicates whether E-mails with an unrecognized ticket ID in their subject are to be discarded or be used to create a new ticket.<br/>Current subject format is: [[<%= HttpUtility.HtmlEncode(DsSetup["emailprefix"]) %> Ticket #1]]"/>
        <br/>
        <table style="margin-left: 15px;">
            <tr>
                <td><input style="margin: 0px;" id="rejectunknownid1" value="1" name="rejectunknownid" type="radio" <% if (Boolean.Parse(DsSetup["rejectunknownid"].ToString())) { %>checked="checked"<% } %>/></td>
                <td><label for="rejectunknownid1">Reject E-mail</label></td>
            </tr>
            <tr>
                <td><input style="margin: 0px;" id="rejectunknownid0" value="0" name="rejectunknownid" type="radio" <% if (!Boolean.Parse(DsSetup["rejectunknownid"].ToString())) { %>checked="checked"<% } %>/></td>
                <td><label for="rejectunknownid0">Make new ticket</label></td>
            </tr>
        </table>
        <br class="clear" />

        <label>Allow user when E-mail address not found:</label>
        <img align="absbottom" class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1Indicates whether E-mails are accepted from unknown users, to restrict acceptance to certain domains (Example: testdomain.com, vendor.example) or to simply reject all unknown E-mail addresses.<br/>There is also an option to send a reply E-mail in case a user was not accepted."/>
        <br/>
        <table style="margin-left: 15px;" id="addnewclienttabl">
            <tr>
                <td><input style="margin: 0px;" id="addnewclient1" name="addnewclient" value="1" type="radio" <% if (DsSetup["addnewclient"].ToString() == "1") { %>checked="checked"<% } %>/></td>
                <td><label for="addnewclient1">Yes</label></td>
            </tr>
            <tr>
                <td><input style="margin: 0px;" id="addnewclient2" name="addnewclient" value="2" type="radio" <% if (DsSetup["addnewclient"].ToString() == "2") { %>checked="checked"<% } %>/></td>
                <td><label for="addnewclient2">No</label></td>
            </tr>
            <tr>
                <td><input style="margin: 0px;" id="addnewclient3" name="addnewclient" value="3" type="radio" <% if (DsSetup["addnewclient"].ToString() == "3") { %>checked="checked"<% } %>/></td>
                <td><label for="addnewclient3">For these domains (comma separated): </label></td>
            </tr>
        </table>
        <textarea cols="60" rows="5" style="margin-left: 45px; margin-bottom: 15px; <%= DsSetup["addnewclient"].ToString() != "3" ? "display: none;" : "" %>" id="accepteddomains" name="accepteddomains"><%= HttpUtility.HtmlEncode(DsSetup["accepteddomains"]) %></textarea>
        <div id="cannotaddclientdiv" style="<%= DsSetup["addnewclient"].ToString() == "1" ? "display: none;" : "" %>">
            <table style="margin-left: 17px;">
                <tr>
                    <td><input id="cannotaddclient" name="cannotaddclient" value="3" type="checkbox" <% if (Boolean.Parse(DsSetup["cannotaddclient"].ToString())) { %>checked="checked"<% } %>/></td>
                    <td><label for="cannotaddclient">Send reply E-mail:</label></td>
                </tr>
            </table>
            <textarea cols="60" rows="5" style="margin-left: 45px; margin-bottom: 15px; <%= !Boolean.Parse(DsSetup["cannotaddclient"].ToString()) ? "display: none;" : "" %>" id="cannotaddclienttext" name="cannotaddclienttext"><%= HttpUtility.HtmlEncode(DsSetup["cannotaddclienttext"]) %></textarea>
        </div>
        <br class="clear"/>

        <% int count = 0; %>
        <label>Ignored subject filters (regular expressions):</label>
        <img align="absbottom" class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1All E-mails which subject matches one of these regular expressions will be ignored."/>
        <br/>
        <table id="filters1">
            <%  for (int i = count; i < DsFilters.Rows.Count; i++)
                { 
                    if (DsFilters.Rows[i]["type"].ToString() == "1")
                    {
                        count++; %>
                        <tr data-id="<%= HttpUtility.HtmlEncode(DsFilters.Rows[i]["filterid"]) %>">
                            <td class="filterField"><input style="margin-left: 30px; width: 250px;" type="text" value="<%= HttpUtility.HtmlEncode(DsFilters.Rows[i]["filter"]) %>" class="filter stylish"></td>
                            <td><a href="#" class="delfilter"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete.png"/></a></td>
                            <td><a class="btn testfilter">Show Test Field</a></td>
                            <td class="testResult"><label style="margin-left: 7px;"></label></td>
                        </tr>
                    <% }
                    else break;
                } %>
        </table>
        <a class="btn addfilter" data-type="1" style="margin-left: 30px; margin-bottom: 15px; margin-top: 7px;"><img alt="" src="<%= LS.General.PathPrefix() %>images/plusbl.png" align="absbottom" width="10" height="10" style="padding-top: 2px;"/>&nbsp;Add filter</a>
        <br class="clear"/>

        <label>Ignored attachment filters (regular expressions):</label>
        <img align="absbottom" class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1All attachments in E-mails which match one of these regular expressions will not be saved to the web server."/>
        <br/>
        <table id="filters2">
            <%  for (int i = count; i < DsFilters.Rows.Count; i++)
                { 
                    if (DsFilters.Rows[i]["type"].ToString() == "2")
                    {
                        count++; %>
                        <tr data-id="<%= HttpUtility.HtmlEncode(DsFilters.Rows[i]["filterid"]) %>">
                            <td class="filterField"><input style="margin-left: 30px; width: 250px;" type="text" value="<%= HttpUtility.HtmlEncode(DsFilters.Rows[i]["filter"]) %>" class="filter stylish"></td>
                            <td><a href="#" class="delfilter"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete.png" width="10" height="10"/></a></td>
                            <td><a class="btn testfilter">Show Test Field</a></td>
                            <td class="testField"></td>
                            <td class="testResult"><label style="margin-left: 7px;"></label></td>
                        </tr>
                    <% }
                    else break;
                } %>
        </table>
        <a class="btn addfilter" data-type="2" style="margin-left: 30px; margin-bottom: 15px; margin-top: 7px;"><img alt="" src="<%= LS.General.PathPrefix() %>images/plusbl.png" align="absbottom" width="10" height="10" style="padding-top: 2px;"/>&nbsp;Add filter</a>
        <br class="clear"/>

        <label>Ignored content filters (regular expressions):</label>
        <img align="absbottom" class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1All E-mails which content matches one of these regular expressions will be ignored."/>
        <br/>
        <table id="filters3">
            <%  for (int i = count; i < DsFilters.Rows.Count; i++)
                { 
                    if (DsFilters.Rows[i]["type"].ToString() == "3")
                    {
                        count++; %>
                        <tr data-id="<%= HttpUtility.HtmlEncode(DsFilters.Rows[i]["filterid"]) %>">
                            <td class="filterField"><input style="margin-left: 30px; width: 250px;" type="text" value="<%= HttpUtility.HtmlEncode(DsFilters.Rows[i]["filter"]) %>" class="filter stylish"></td>
                            <td><a href="#" class="delfilter"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete.png" width="10" height="10"/></a></td>
                            <td><a class="btn testfilter">Show Test Field</a></td>
                            <td class="testField"></td>
                            <td class="testResult"><label style="margin-left: 7px;"></label></td>
                        </tr>
                    <% }
                    else break;
                } %>
        </table>
        <a class="btn addfilter" data-type="3" style="margin-left: 30px; margin-bottom: 15px; margin-top: 7px;"><img alt="" src="<%= LS.General.PathPrefix() %>images/plusbl.png" align="absbottom" width="10" height="10" style="padding-top: 2px;"/>&nbsp;Add filter</a>
        <br class="clear"/>

        <label>Ignore these senders (regular expressions):</label>
        <img align="absbottom" class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1All E-mails which sender matches one of these regular expressions will be ignored. In this case there will also not be a new user created. Example: noreply@, test@"/>
        <br/>
        <table id="filters4">
            <%  for (int i = count; i < DsFilters.Rows.Count; i++)
                { 
                    if (DsFilters.Rows[i]["type"].ToString() == "4")
                    {
                        count++; %>
                        <tr data-id="<%= HttpUtility.HtmlEncode(DsFilters.Rows[i]["filterid"]) %>">
                            <td class="filterField"><input style="margin-left: 30px; width: 250px;" type="text" value="<%= HttpUtility.HtmlEncode(DsFilters.Rows[i]["filter"]) %>" class="filter stylish"></td>
                            <td><a href="#" class="delfilter"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete.png" width="10" height="10"/></a></td>
                            <td><a class="btn testfilter">Show Test Field</a></td>
                            <td class="testField"></td>
                            <td class="testResult"><label style="margin-left: 7px;"></label></td>
                        </tr>
                    <% }
                    else break;
                } %>
        </table>
        <a class="btn addfilter" data-type="4" style="margin-left: 30px; margin-bottom: 15px; margin-top: 7px;"><img alt="" src="<%= LS.General.PathPrefix() %>images/plusbl.png" align="absbottom" width="10" height="10" style="padding-top: 2px;"/>&nbsp;Add filter</a>
        <br class="clear"/>

        <div style="margin-left: -3px;">
            <img src="<%= LS.General.PathPrefix() %>images/lightbulb.png" width="16" height="16" align="absbottom" /> <a href="https://learn.microsoft.com/en-us/dotnet/standard/base-types/regular-expression-language-quick-reference" target="_blank">Info on regular expressions</a>
            <img src="<%= LS.General.PathPrefix() %>images/lightbulb.png" width="16" height="16" align="absbottom" style="margin-left: 15px;"/> <a href="https://regex101.com/" target="_blank">Test regular expressions online</a>
        </div>
    </div>

    <%=new LsConfigBarControl { Title = "Ticket dispatching" }%>
    <a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=addrule" rel="tbldispatching" class="btn AddForm" title="Add rule"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px;"/>&nbsp;Add rule</a>
    <img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1Ticket dispatching allows special assignment rules to be created, which have an effect on incoming E-mails. This includes ticket assignment, adding tasks and altering ticket details. As an example one could make a rule which assigns tickets coming from a specific E-mail domain to a specific agent or team and set its status to In Progress.</br></br>Ticket dispatching will be performed before other assignment rules.</br></br>Rules can be ordered depending on dispatching needs.</br></br>You can choose to stop the dispatching process after a rule has been found (adjustable separately for each rule)."/>
    <br class="clear" />
    <br/>
    <table class="configtable" id="tbldispatching">
        <thead>
            <th width="16">&nbsp;</th>
            <th class="dummy"></th>
            <th>Name</th>
            <th>Description</th>
            <th width="36" style="min-width: 36px;">&nbsp;</th>
            <th>Enabled</th>
            <th>Stop processing</th>
            <th width="16">&nbsp;</th>
            <th width="16">&nbsp;</th>
        </thead>
        <tbody>
            <% foreach (DataRow row in DsRules.Rows)
               { %>
                <tr>
                    <td><img alt="" src="<%= LS.General.PathPrefix() %>images/application--arrow.png" width="16" height="16"/></td>
                    <td class="dummy lock" axis="ruleid"><%= HttpUtility.HtmlEncode(row["ruleid"]) %></td>
                    <td axis="name"><%= HttpUtility.HtmlEncode(row["name"]) %></td>
                    <td axis="description"><%= HttpUtility.HtmlEncode(row["description"]) %></td>
                    <td class="lock">
                        <a href="#" class="down"><img src="<%= LS.General.PathPrefix() %>img/ContextMenu/arrow_down.png" width="16" height="16"/></a>
                        <a href="#" class="up"><img src="<%= LS.General.PathPrefix() %>img/ContextMenu/arrow_up.png" width="16" height="16"/></a>
                    </td>
                    <td><input type="checkbox" title="enabled" name="enabled" <% if (Boolean.Parse(row["enabled"].ToString())) { %>checked="checked"<% } %>/></td>
                    <td><input type="checkbox" title="stopdispatching" name="stopdispatching" <% if (Boolean.Parse(row["stopdispatching"].ToString())) { %>checked="checked"<% } %>/></td>
                    <td><a href="#" class="editdispatchingrule" rel="<%= HttpUtility.HtmlEncode(row["ruleid"]) %>"><img alt="" src="<%= LS.General.PathPrefix() %>images/edit.png" width="16" height="16"/></a></td>
                    <td class="lock" style="text-align: center;"><a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=deleterule" rel="deleterule" class="table-action-deletelink"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
                </tr>
            <% } %>

                <tr class="dummy">
                    <td><img alt="" src="<%= LS.General.PathPrefix() %>images/application--arrow.png" width="16" height="16"/></td>
                    <td class="dummy lock" axis="ruleid"></td>
                    <td axis="name"></td>
                    <td axis="description"></td>
                    <td class="lock"></td>
                    <td></td>
                    <td></td>
                    <th class="lock"></th>
                    <td class="lock" style="text-align: center;"><a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=deleterule" rel="deleterule" class="table-action-deletelink"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
                </tr>
        </tbody>
    </table>
    <br class="clear" />

    <%=new LsConfigBarControl { Title = "Automatic ticket closing" }%>
    <a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=addautomaticclose" rel="tblautomaticclose" class="btn AddForm" title="Add rule"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px;"/>&nbsp;Add rule</a>
    <img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1Allow tickets to be automatically closed after a period of time. Only if all periods have been passed will the ticket be closed. Ex: If the time until first follow-up is 7 days, the time until close pending is 5 days, and the time until closed is 1 day, then the ticket will be closed after 13 days."/>
    <br class="clear" />
    <br/>
    <table class="configtable" id="tblautomaticclose">
        <thead>
            <th width="16">&nbsp;</th>
            <th class="dummy"></th>
            <th>Name</th>
            <th>Ticket states</th>
            <th>Ticket types</th>
            <th width="125" style="min-width: 125px;">Time until first follow-up</th>
            <th>Send mail</th>
            <th>First message</th>
            <th width="125" style="min-width: 125px;">Time until close pending</th>
            <th>Send close pending mail</th>
            <th>Second message</th>
            <th width="125" style="min-width: 125px;">Time until closed</th>
            <th width="16">&nbsp;</th>
            <th width="16">&nbsp;</th>
        </thead>
        <tbody>
            <% foreach (AutomaticClosingRule row in DsAutomaticClose.Values)
               { %>
                <tr>
                    <td valign="top"><img alt="" src="<%= LS.General.PathPrefix() %>images/tick.png" width="16" height="16"/></td>
                    <td class="dummy lock" axis="autocloseid"><%=HttpUtility.HtmlEncode(row.AutoCloseID)%></td>
                    <td axis="name"><%= HttpUtility.HtmlEncode(row.Name) %></td>
                    <td class="lock"><%= row.PrintTicketStates() %></td>
                    <td class="lock"><%= row.PrintTicketTypes() %></td>
                    <td class="lock">
                        <input type="text" class="actime1 stylish" value="<%= HttpUtility.HtmlEncode(row.Time1) %>" style="width: 50px; float: left; margin-left: 5px;" title="time1a"/>
                        <select style="width: 60px; float: left; margin-left: 5px;" title="time1b" class="acday1 stylish">
                            <option value="0">hours</option>
                            <option value="1" <%=row.Day1 ? "selected=\"selected\"" : ""%>>days</option>
                        </select>
                    </td>
                    <td class="lock"><input type="checkbox" title="mail1" class="acmail1" <%=row.Mail1 ? "checked=\"checked\"" : ""%>/></td>
                    <td class="lock"><a class="alteritemlanguages" data-type="autoclosemessage" data-id="<%=HttpUtility.HtmlEncode(row.AutoCloseID)%>" href="#"><img alt="" src="<%= LS.General.PathPrefix() %>images/edit.png" width="16" height="16"/></a></td>
                    <td class="lock">
                        <input type="text" value="<%= HttpUtility.HtmlEncode(row.Time2) %>" style="width: 50px; float: left; margin-left: 5px;" title="time2a" class="actime2 stylish"/>
                        <select style="width: 60px; float: left; margin-left: 5px;" title="time2b" class="acday2 stylish">
                            <option value="0">hours</option>
                            <option value="1" <%=row.Day2 ? "selected=\"selected\"" : ""%>>days</option>
                        </select>
                    </td>
                    <td class="lock"><input type="checkbox" title="mail2" class="acmail2" <%=row.Mail2 ? "checked=\"checked\"" : ""%>/></td>
                    <td class="lock"><a class="alteritemlanguages" data-type="autoclosemessage" data-id="<%=HttpUtility.HtmlEncode(row.AutoCloseID)%>" href="#"><img alt="" src="<%= LS.General.PathPrefix() %>images/edit.png" width="16" height="16"/></a></td>
                    <td class="lock">
                        <input type="text" value="<%= HttpUtility.HtmlEncode(row.Time3) %>" style="width: 50px; float: left; margin-left: 5px;" title="time3a" class="actime3 stylish"/>
                        <select style="width: 60px; float: left; margin-left: 5px;" title="time3b" class="acday3 stylish">
                            <option value="0">hours</option>
                            <option value="1" <%=row.Day3 ? "selected=\"selected\"" : ""%>>days</option>
                        </select>
                    </td>
                    <td class="lock"><a class="alteritemlanguages" data-type="autoclosemessage" data-id="<%=HttpUtility.HtmlEncode(row.AutoCloseID)%>" href="#"><img alt="" src="<%= LS.General.PathPrefix() %>images/translate.png" width="16" height="16"/></a></td>
                    <td class="lock" style="text-align: center;"><a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=deleteautomaticclose" rel="deleteautomaticclose" class="table-action-deletelink"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
                </tr>
            <% } %>

                <tr class="dummy">
                    <td valign="top"><img alt="" src="<%= LS.General.PathPrefix() %>images/tick.png" width="16" height="16"/></td>
                    <td valign="top" class="dummy lock" axis="autocloseid"></td>
                    <td axis="name"></td>
                    <td valign="top" class="lock"></td>
                    <td valign="top" class="lock"></td>
                    <td valign="top" class="lock"></td>
                    <td valign="top" class="lock"></td>
                    <td valign="top" class="lock"></td>
                    <td valign="top" class="lock"></td>
                    <td valign="top" class="lock"></td>
                    <td valign="top" class="lock"></td>
                    <td valign="top" class="lock"></td>
                    <td valign="top" class="lock"></td>
                    <td valign="top" class="lock" style="text-align: center;"><a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=deleteautomaticclose" rel="deleteautomaticclose" class="table-action-deletelink"><img alt="" src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
                </tr>
        </tbody>
    </table>
    <br class="clear" />

    <%=new LsConfigBarControl { Title = "Outgoing mail" }%>
    <div class="hdemailsettings">
        <table style="margin-left: -3px; display: none;">
            <tr>
                <td>
                    <label>E-mail delivery threshold: <input id="threshold" name="threshold" type="text" style="width: 35px; margin-bottom: 5px;" class="stylish" value="<%= HttpUtility.HtmlEncode(DsSetup["threshold"]) %>"/></label>
                </td>
                <td>
                    <img class="infoImageBalloon" style="cursor: help; margin-top: -6px;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1This is the amount of mails the Miletra service will try to send in one go. Put -1 to try and send all mails at any time."/>
                </td>
            </tr>
        </table>

        <label for="footer">Global E-mail signature:</label>
        <br/>
        <div title="click to edit" style="float: left; overflow-y: auto; min-height: 150px; width: 890px; margin-left: 10px; margin-top: 5px; padding: 5px; border: dashed 1px lightgrey;" id="footerexample"><%=DsSetup["footer"].ToString()%></div>
        <textarea style="display: none;" id="footer" name="footer" rows="5" cols="100"><%= HttpUtility.HtmlEncode(DsSetup["footer"]) %></textarea>
        <a id="savefooter" href="#" style="margin-left: 5px; margin-top: 5px; display: none;" class="btn">Save</a>
        <a id="footercancel" href="#" style="margin-left: 15px; margin-top: 5px; display: none;" class="btn">Cancel</a>
        <br class="clear" />
        <br />
        <label>Signature to show:</label>
        <img align="absbottom" class="infoImageBalloon" style="cursor: help; margin-left: 5px;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1The global signature will be used in case the agent does not have a personal signature."/>
        <br/>
        <table style="margin-left: 15px;">
            <tr>
                <td valign="top"><input type="radio" id="footertype1" name="footertype" value="1" style="margin: 0px;" <% if (DsSetup["footertype"].ToString() == "1") { %>checked="checked"<% } %>/></td>
                <td><label for="footertype1">Global signature only</label></td>
            </tr>
            <tr>
                <td valign="top"><input type="radio" id="footertype3" name="footertype" value="3" style="margin: 0px;" <% if (DsSetup["footertype"].ToString() == "3") { %>checked="checked"<% } %>/></td>
                <td><label for="footertype3">Personal signature for personal tickets only</label></td>
            </tr>
            <tr>
                <td valign="top"><input type="radio" id="footertype2" name="footertype" value="2" style="margin: 0px;" <% if (DsSetup["footertype"].ToString() == "2") { %>checked="checked"<% } %>/></td>
                <td><label for="footertype2">Personal signature</label></td>
            </tr>
        </table>
    </div>

    
    <div class="config" style="width: 100%; float: left;">
        <%=new LsConfigBarControl { Title = "Outgoing E-mail templates" }%>

        <a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=addtemplate" rel="tbltemplates" class="btn AddForm" title="Add Template"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Template</a>
        <img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1Templates can be made according to a ticket's status change, depending on it's type. The auto-reply option for status changes needs to be enabled for this."/>
        <br/><br/>
        <table id="tbltemplates" cellspacing="0" cellpadding="0" class="configtable">
            <thead>
                <tr>
                    <th class="lock">&nbsp;</th>
                    <th class="dummy">&nbsp;</th>
                    <th>Name</th>
                    <th>Reply type</th>
                    <th>Ticket state</th>
                    <th>Ticket types</th>
                    <th>Priorities</th>
                    <th>Add note history</th>
                    <th>Enabled</th>
                    <th width="16"></th>
                    <th width="16"></th>
                    <th width="16"></th>
                </tr>
            </thead>
            <tbody>
                <% foreach (EmailTemplate row in DsTemplates.Values)
                   { %>
                    <tr>
                        <td><img src="<%= LS.General.PathPrefix() %>images/document-template.png" width="16" height="16" /></td>
                        <td axis="templateid" class="dummy lock"><%=HttpUtility.HtmlEncode(row.TemplateID)%></td>
                        <td axis="name"><%= HttpUtility.HtmlEncode(row.Name) %></td>
                        <td class="lock"><%=row.ReplyType.GetDescription()%></td>
                        <td class="lock"><%=row.PrintTicketStates()%></td>
                        <td class="lock"><%=row.PrintTicketTypes()%></td>
                        <td class="lock"><%=row.PrintPriorities()%></td>
                        <td><input type="checkbox" title="addnotehistory" <%=row.AddNoteHistory ? "checked=\"checked\"" : ""%>/></td>
                        <td><input type="checkbox" title="enabled" <%=row.Enabled ? "checked=\"checked\"" : ""%>/></td>
                        <td><a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=changetemplatetext" class="changetemplate"><img src="<%= LS.General.PathPrefix() %>images/edit.png" width="16" height="16"/></a></td>
                        <td class="lock"><a href="#" class="altertextlanguages" data-type="emailtemplate" data-id="<%=HttpUtility.HtmlEncode(row.TemplateID)%>"><img alt="lang" src="<%= LS.General.PathPrefix() %>images/translate.png" width="16" height="16"/></a></td>
                        <td><a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx" rel="deltemplate" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
                    </tr>
                <% } %>
                    <tr class="dummy">
                        <td><img src="<%= LS.General.PathPrefix() %>images/document-template.png" width="16" height="16" /></td>
                        <td axis="templateid" class="dummy lock"></td>
                        <td axis="name"></td>
                        <td class="lock"></td>
                        <td class="lock"></td>
                        <td class="lock"></td>
                        <td class="lock"></td>
                        <td></td>
                        <td></td>
                        <td><a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=changetemplatetext" class="changetemplate"><img src="<%= LS.General.PathPrefix() %>images/edit.png" width="16" height="16"/></a></td>
                        <td class="lock"></td>
                        <td><a href="<%= LS.General.PathPrefix() %>configuration/HelpdeskEmail/HelpdeskEmailActions.aspx" rel="deltemplate" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
                    </tr>
            </tbody>
        </table>
    </div>

    
</asp:Content>
