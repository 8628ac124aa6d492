/*
 * Produces a JavaScript resource instead of HTML. Render reads a few request and user values once,
 * then eight private writers append their sections of one client script to the same HtmlTextWriter
 * in a fixed order. Server values are spliced into string literals as the script is written: the
 * path prefix, the menu height, query flags, the user's language and date formats, and text from
 * LS.Tr.Do. The emitted sections share global variables such as webaccess, shuvtabs,
 * alteredCustomfields and closing. Most of the script drives ticket custom fields: setCustomFields
 * loads rows, editAction records changes and inserts linked child rows built by makeCustomField,
 * and the validation functions mark empty or malformed inputs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ASP
{
/// <summary>
/// Page whose whole response is script text. IReadOnlySessionState gives the request read-only
/// access to session state, without a writable session lock.
/// </summary>
public class js_helpdesk_master_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState // the generated page class carried the session marker
{
    /// <summary>
    /// Runs before the page lifecycle events, so the headers and request checks set here are in
    /// place before Render writes anything. base.FrameworkInitialize is called first, and these
    /// settings are then applied on top of it.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        // The text/javascript content type makes the browser treat the body as script. The utf-8
        // response encoding writes any non-ASCII characters in spliced text as UTF-8.
        ContentType = "text/javascript";
        ResponseEncoding = "utf-8";
        // Render never emits form markup or server controls, so view state and event validation
        // have nothing to act on in this response.
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();
        // Turns on request validation for the query, form and cookie collections. The values read
        // later through Request[...] (agent, aa and customheader) are checked when accessed, and a
        // value that looks like markup raises HttpRequestValidationException instead of reaching
        // the script.
        Request.ValidateInput();
    }

    /// <summary>
    /// Replaces normal control rendering. base.Render is never called, so the response consists
    /// only of the text the section writers produce. Values that several sections need are computed
    /// once here and passed down rather than re-read in each writer.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
        // Response.Expires is measured in minutes, so 10080 lets browsers cache the script for
        // seven days. The output depends on the agent, aa and customheader query values and on the
        // current user's language, date formats and agent status, so a cached copy keeps whatever
        // those were when it was fetched.
        Response.Expires = 10080;
        // PathPrefix and GetMenuHeight are each called once per request, and their results are
        // handed to every section that splices them in.
        string prefix = LS.General.PathPrefix();
        int menuHeight = LS.General.GetMenuHeight();
        // Only the exact query value "1" selects the agent variant; a missing value or any other
        // text, such as "true", gives false. The flag decides where the open ticket tab goes, and
        // whether the sortable filter tabs and the dashboard hover popup are written at all.
        bool agent = Request["agent"] == "1";

        // The call order fixes the order of sections in the output, and statements that run
        // immediately (global var declarations, delegated handler registrations) execute in that
        // order when the browser loads the script. Function declarations are hoisted within the
        // script, so calls from one section to a function in another resolve regardless of order.
        WriteStartup(writer, prefix, menuHeight, agent);
        WriteTabHandlers(writer, prefix, menuHeight);
        WriteCustomFieldBuilder(writer, prefix);
        WriteCustomFieldEditing(writer, prefix);
        WriteValidation(writer, prefix);
        WriteArrowMenu(writer);
        WriteTabScrolling(writer, prefix, agent);
        WriteNotifications(writer, menuHeight);
    }

    /// <summary>
    /// Writes the page-wide global flags and the document-ready block: the optional e-mail prompt,
    /// the left menu height, placement of the open ticket tab and, for agents, drag-to-reorder
    /// filter tabs.
    /// </summary>
    private void WriteStartup(HtmlTextWriter writer, string prefix, int menuHeight, bool agent)
    {
        writer.Write(@"

var webaccess = '");
        // The aa value is escaped with JavaScriptStringEncode, so quotes or backslashes in it
        // cannot end the surrounding single-quoted literal. A missing value becomes the empty
        // string, so webaccess is true only when aa is exactly "1". For example, aa=1 produces '1'
        // == '1', which is true, and aa=yes produces false.
        writer.Write(HttpUtility.JavaScriptStringEncode(Request["aa"] ?? ""));
        // shuvtabs is the scroll direction that the tab-scrolling section reads and writes. When
        // window.askforemail is set, the ready handler opens a dialog whose form posts to the
        // submitemail action. Its callback parses the JSON reply and branches on the first cell of
        // the first added row: -1 offers to ask an administrator, -2 alerts that the address
        // belongs to another user, -3 shows the server's message inside the dialog, and any other
        // value reloads the page.
        writer.Write(@"' == '1' ? true : false;
var nrjump = '';
var shorcutignore = false;
var shuvtabs = 0;

$(document).ready(function() {

    if(window.askforemail)
    {
        StandardDialog('");
        // The prefix is written directly before every relative handler path. For a prefix of
        // "/app/", the URL becomes /app/helpdesk/HelpdeskActions.aspx?action=submitemail.
        writer.Write(prefix);
        writer.Write("helpdesk/HelpdeskActions.aspx?action=submitemail','");
        // Each LS.Tr.Do result in this block lands inside a single-quoted JavaScript literal; the
        // second argument selects the encoding applied to the returned text.
        writer.Write(LS.Tr.Do("Getting Started", LS.Tr.TranslationEncoding.JavaScript));
        writer.Write(@"',function(data){
            data = JSON.parse(data);
            if (data.AddedRows[0][0] == '-1') {
                var test;
                CustomConfirmdialog('");
        // The -1 confirmation text is built from two LS.Tr.Do results joined by ". " and closed
        // with "?", all inside the one literal passed to CustomConfirmdialog.
        writer.Write(LS.Tr.Do("This email-address is already found in the database", LS.Tr.TranslationEncoding.Html));
        writer.Write(". ");
        writer.Write(LS.Tr.Do("Do you want to ask an administrator to assign it to you", LS.Tr.TranslationEncoding.JavaScript));
        writer.Write(@"?', function(conf2) {
                    test = conf2;
                    if (conf2) {
                        $.post('");
        writer.Write(prefix);
        // On confirmation, the address from the second cell of the first added row is posted to
        // asksubmitemail. When that post succeeds, an info alert is shown, the #DialogLoader
        // dialog is destroyed and the page reloads.
        writer.Write(@"helpdesk/HelpdeskActions2.aspx?action=asksubmitemail', { email: data.AddedRows[0][1] }, function() {
                            CustomAlert('");
        writer.Write(LS.Tr.Do("A request has been sent", LS.Tr.TranslationEncoding.JavaScript));
        writer.Write(".', '");
        writer.Write(LS.Tr.Do("Info", LS.Tr.TranslationEncoding.JavaScript));
        writer.Write(@"', 'info');
                            $( ""#DialogLoader"" ).dialog( ""destroy"" );
                            window.location.reload();
                        });
                    } else return false;
                });
                return false;
            }
            else if (data.AddedRows[0][0] == '-2') {
                CustomAlert('");
        writer.Write(LS.Tr.Do("This email-address is already assigned to another user! Please enter another email-address", LS.Tr.TranslationEncoding.Html));
        writer.Write("!', '");
        writer.Write(LS.Tr.Do("Info", LS.Tr.TranslationEncoding.JavaScript));
        // For -3, any earlier .verror block is removed before a new one is prepended to the
        // dialog's button pane, so repeated failed submissions show a single message. The message
        // is the server-provided second cell, inserted as HTML.
        writer.Write(@"', 'info');
                return false;
            }
            else if (data.AddedRows[0][0] == '-3') {
                $('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').remove();
                $('#DialogLoader').parent().find('.ui-dialog-buttonpane').prepend(""<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>"" + data.AddedRows[0][1] + ""</span><br></div>"");
                return false;
            }
            else window.location.reload();
        });
    }

    $('#hdMenuLeft').css('height', $(window).height() - parseInt('");
        // The sum is computed on the server and written as digits that parseInt reads back. With a
        // menu height of 61, the literal is '126', so a 900px window gives #hdMenuLeft a height of
        // 774px. The resize handler in WriteTabHandlers repeats the same formula.
        writer.Write(HttpUtility.HtmlEncode(menuHeight + 65));
        writer.Write(@"') + 'px');

    ");
        // For agents, the open ticket tab's list item is moved before the last tab of #tickettabs;
        // for everyone else it goes after the last tab.
        if (agent)
        {
            writer.Write(@"
        $('#tickettabs > li:last').before($('.opentickettab').parent().parent());
    ");
        }
        else
        {
            writer.Write(@"
        $('#tickettabs > li:last').after($('.opentickettab').parent().parent());
    ");
        }
        // Triggering resize right after the tabs are placed runs the resize handler once at load,
        // so the content heights are set without waiting for the user to resize the window.
        writer.Write(@"
    $('.opentickettab').parent().parent().find('div').show();


    $(window).trigger('resize');

    if($.browser.chrome) $('#tickstonewtab').remove();

    ");
        // Agent-only drag-and-drop ordering of filter tabs. Only li.filtertab items move, and a
        // drag cannot start on a .nodrag element. start shrinks the helper and placeholder to 15px
        // high and sets window.isActive to false until stop sets it back to true; change hides the
        // placeholder whenever it would sit at index 0.
        if (agent)
        {
            writer.Write(@"
        $(""#tickettabs"").sortable({

            placeholder: 'ui-state-highlight',
            tolerance: 'pointer',
            items: ""li.filtertab"",
            cancel: "".nodrag"",
            forcePlaceholderSize:true,
            start: function(e, ui){
                ui.helper.height('15');
                ui.helper.width(parseInt($(ui.item).width()) + 10);
                ui.placeholder.height('15');
                window.isActive = false;
            },
            change: function(event, ui){
                if(ui.placeholder.index() == 0){
                        $(ui.placeholder).hide();
                }
            },
            stop: function(event, ui) {
                if($(ui.item).prev().attr('id') != undefined) {
                    $(ui.item).prev().attr('id').replace('tabid', '');
                }
                var order = '';
                $('#tickettabs li.filtertab').each(function() {
                    if (order != '') order += ',';
                    order += $(this).attr('data-fid');
                });
                $.post('");
            writer.Write(prefix);
            // After a drop, data-fid of every filter tab is read in its new DOM order, joined with
            // commas and posted to changefiltersorder; tabs holding 2, 0 and 1 give "2,0,1". On an
            // error reply, the server's Emsg is shown and the tabs stay in the dragged order.
            // Otherwise, every tab is renumbered from 0 by its new position.
            writer.Write(@"helpdesk/HelpdeskActions2.aspx?action=changefiltersorder', { order: order }, function(data) {
                    data = JSON.parse(data);
                    if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                    else {
                        var teller = 0;
                        $('#tickettabs li.filtertab').each(function() {
                            $(this).find('.selecttab').attr('id', 'filtertab' + teller);
                            $(this).attr('data-fid', teller);
                            $(this).find('div a:first-child').attr('href', '");
            writer.Write(prefix);
            // teller++ is a post-increment, so the first tab links to Tickets.aspx?fid=0 and the
            // second to fid=1. These match the filtertab ids and data-fid values assigned in the
            // same pass.
            writer.Write(@"helpdesk/Tickets.aspx?fid=' + (teller++));
                        });
                    }
                });
                window.isActive = true;
            }
        });
    ");
        }
        // Every item in the ticket action and option lists gets a title copied from the text of
        // its direct child span. Once window.filtercount parses to 30 or more, the links under
        // #selectcustomfilter are removed. If filtercount is missing, parseInt gives NaN, the
        // comparison is false and the links stay.
        writer.Write(@"

    $('#ticketactionslist li').each(function() {
        $(this).attr('title', $(this).find('> span').text());
    });
    $('#ticketoptions ul li').each(function() {
        $(this).attr('title', $(this).find('> span').text());
    });

    if(parseInt(window.filtercount) > 29) $('#selectcustomfilter ul a').remove();
});");
    }

    /// <summary>
    /// Writes the handlers that close ticket and filter tabs, plus the window resize handler that
    /// sizes the menu, filter list and content areas from the window height.
    /// </summary>
    private void WriteTabHandlers(HtmlTextWriter writer, string prefix, int menuHeight)
    {
        // Closing the unsaved new-ticket tab asks for confirmation first. When the close link's
        // href is '#', the server is told to close tab id 0, and the tab's container is removed
        // together with its previous and next siblings. Any other href is followed, so the page
        // navigates away.
        writer.Write(@"

$(document).on('click', '#newtickettabclose', function (e) {
    e.preventDefault();
    var link = $(this).attr('href');
    var element = $(this);
    CustomConfirmdialog('Are you sure you want to close this tab without saving?', function (data) {
        if (data) {
            if (link == '#') {
                $.post('");
        writer.Write(prefix);
        writer.Write(@"helpdesk/HelpdeskActions2.aspx?action=closetab', { ""id"": '0' }, function (dat) {
                    element.parent().next().remove();
                    element.parent().prev().remove();
                    element.parent().remove();
                });
            }
            else window.location = link;
        }
        else return false;
    });
});

$(document).on('click', '.closetab, .closefiltertab', function (e) {
    e.preventDefault();
    var element = $(this);
    if(webaccess || '");
        // customheader is escaped the same way as aa. The siblings around a closed tab are removed
        // unless webaccess is false and customheader is exactly "1". With aa=1 they are removed
        // regardless of customheader, and with neither parameter present they are removed as well.
        writer.Write(HttpUtility.JavaScriptStringEncode(Request["customheader"] ?? ""));
        writer.Write(@"' != '1')
    {
        element.parent().next().remove();
        element.parent().prev().remove();
    }
    $('.hdfiltermenuitem[data-id=""' + element.data('id') + '""]').remove();
    element.parent().remove();
    $(window).trigger('resize');
    $.post('");
        writer.Write(prefix);
        // The tab and its matching .hdfiltermenuitem disappear before the server replies. The type
        // parameter is 1 for .closetab and 2 for .closefiltertab, and the reply text is parsed as
        // an integer into window.tabscount.
        writer.Write(@"helpdesk/HelpdeskActions2.aspx?action=closetab&type=' + (element.hasClass('closetab') ? '1' : '2'), { ""id"": $(this).data('id') }, function (dat) {
        window.tabscount = parseInt(dat);
    });
});

$(window).resize(function() {
    $('#hdMenuLeft').css('height', $(window).height() - parseInt('");
        // Both offsets are computed on the server and spliced in as digits. The filter list also
        // subtracts the current #configtable height. With a menu height of 61, a 900px window and
        // a 200px config table, #filtersdiv becomes 900 - 125 - 200 = 575px.
        writer.Write(menuHeight + 65);
        writer.Write(@"') + 'px');
    $('#filtersdiv').css('height', $(window).height() - parseInt('");
        writer.Write(menuHeight + 64);
        // #hdcontent is set to the window height minus 101 only when a new-ticket form exists and
        // is shorter than the window height minus 115; otherwise it goes back to auto. #ticketcont
        // follows the same test but subtracts 140. In an 800px window, a 500px #ticketcont becomes
        // 660px, while a 700px one has its inline height cleared.
        writer.Write(@"') - parseInt($('#configtable').height()) + 'px');

    if($('#newticketfrm').length != 0 && $('#newticketfrm').height() < ($(window).height() - 115)) $('#hdcontent').css('height', $(window).height() - 101 + 'px');
    else $('#hdcontent').css('height', 'auto');

    if($('#ticketcont').height() < ($(window).height() - 115)) $('#ticketcont').css('height', $(window).height() - 140 + 'px');
    else $('#ticketcont').css('height', '');
});
");
    }

    /// <summary>
    /// Writes makeCustomField, which turns one custom-field definition into the HTML of a form row.
    /// Also writes the helpers that sort value lists and attach date, time, date-time and
    /// multi-select behaviour to rows already in the document.
    /// </summary>
    private void WriteCustomFieldBuilder(HtmlTextWriter writer, string prefix)
    {
        // The current user's language is converted to text and escaped once. It is then used as
        // the key into each field's NameTranslations and LabelTextTranslations maps.
        string lang = HttpUtility.JavaScriptStringEncode(LS.User.Current().Lang.ToString());

        // makeCustomField returns a string, not elements; callers wrap it with $(...) and insert
        // it themselves. Each input's id uses TypeCustomFieldID, and its name uses HDCustomFieldID
        // with a c_ prefix (cc_ for a visible checkbox). editAction later reads the field id back
        // from the part of the name after the underscore, so that naming must be kept.
        writer.Write(@"
function makeCustomField(field, editaction) {
    var required = field.Required ? 'req' : '';
    var requiredOnClosing = field.RequiredOnClosing ? 'requiredOnClosing' : '';
    var fieldName;

    if (field.NameTranslations[""");
        writer.Write(lang);
        // A translation is used only when its entry is truthy. A missing or empty entry for the
        // user's language falls back to the untranslated Name here and to LabelText just below.
        writer.Write(@"""]) {
        fieldName = field.NameTranslations[""");
        writer.Write(lang);
        writer.Write(@"""];
    } else {
        fieldName = field.Name;
    }

    var labelText;

    if (field.LabelTextTranslations[""");
        writer.Write(lang);
        writer.Write(@"""]) {
        labelText = field.LabelTextTranslations[""");
        writer.Write(lang);
        // For checkboxes, the label's for attribute gains an extra c so it points at the visible
        // cc_ checkbox rather than its hidden c_ partner. filledInLinked holds the
        // CustomFieldValueID of the value named "filled in", matched in any letter case. Textbox
        // and Hyperlink write field.Type as data-type; the other cases write literal numbers.
        // editAction, SetFieldValues and isValid compare data-type with customFieldTypes members,
        // so each literal must equal its member's value. A checkbox's hidden c_ input holds 1 or
        // 0, and onLinked and offLinked hold the ids of the values named "1" and "0".
        writer.Write(@"""];
    } else {
        labelText = field.LabelText;
    }

    var row = '<tr data-fid=""' + field.TypeCustomFieldID + '"" data-cfid=""'+field.HDCustomFieldID+'""><td valign=""top""><label for=""' + (field.Type == customFieldTypes.Checkbox ? 'c' : '')  + 'c_' + field.TypeCustomFieldID + '"" ' + (field.Type == customFieldTypes.Checkbox ? "" class='checkboxLbl' "" : """")+' style=""white-space:nowrap; float: none;display:inline-block""> ' + fieldName + ' : <\/label><\/td><td style=""  white-space: nowrap;"">';
    row += '<div class=""displayspan"" style=""display: none;""><\/div>';

    var filledInLinked;
    $.each(field.Values, function () {
        if(this.Name.toLowerCase() == ""filled in"") filledInLinked = this.CustomFieldValueID;
    });
    switch (field.Type)
    {
        case customFieldTypes.Textbox:
        case customFieldTypes.Hyperlink:
            row += '<input class=""editfield stylish ' + required + ' ' + requiredOnClosing + '"" data-type=""' + field.Type + '"" id=""c_' + field.TypeCustomFieldID + '"" name=""c_' + field.HDCustomFieldID + '"" value=""' + field.Data + '"" filledInLinked=""'+filledInLinked+'""';
            row += 'style=""width: 252px;"" type=""text"" \/>';
            break;
        case customFieldTypes.Textarea:
            row += '<textarea class=""editfield stylish ' + required + ' ' + requiredOnClosing + '"" data-type=""1"" id=""c_' + field.TypeCustomFieldID + '"" name=""c_' + field.HDCustomFieldID + '"" filledInLinked=""'+filledInLinked+'"" ';
            row += 'style=""width: 230px; height:100px;"" >' + field.Data + '<\/textarea>';
            break;
        case customFieldTypes.Date:
            row += '<input data-type=""2"" class=""datepicker2 editfield stylish ' + required + ' ' + requiredOnClosing + '"" type=""text""  id=""c_' + field.TypeCustomFieldID + '"" name=""c_' + field.HDCustomFieldID + '"" value=""' + field.Data + '"" filledInLinked=""'+filledInLinked+'""';
            row += 'style=""width: 80px;"" \/>';
            break;
        case customFieldTypes.Checkbox:
            var onLinked = """";
            var offLinked = """";
            $.each(field.Values, function () {
                if(this.Name == ""1"") onLinked = this.CustomFieldValueID;
                if(this.Name == ""0"") offLinked = this.CustomFieldValueID;
            });
            row += '<input class=""editfield ' + required + ' ' + requiredOnClosing + '"" data-type=""3"" type=""checkbox"" name=""cc_' + field.HDCustomFieldID + '"" filledInLinked=""'+filledInLinked+'"" onLinked=""'+onLinked+'"" offLinked=""'+offLinked+'"" id=""cc_' + field.TypeCustomFieldID + '"" ' + (field.Data== '1' ? 'checked=""checked"" ' : ' ');
            row += ' \/><input type=""hidden"" name=""c_' + field.HDCustomFieldID + '"" id=""c_' + field.TypeCustomFieldID + '"" value=""' + field.Data + '""\/>';
            break;
        case customFieldTypes.Combobox:
            row += '<select class=""editfield selectp ' + required + ' ' + requiredOnClosing + '"" data-type=""4"" id=""c_' + field.TypeCustomFieldID + '"" name=""c_' + field.HDCustomFieldID + '"" filledInLinked=""'+filledInLinked+'"">';
            row += '<option value="""">' + htmlEncode('");
        writer.Write(LS.Tr.Do("None selected", LS.Tr.TranslationEncoding.JavaScript));
        // Combobox values are copied into a plain array and sorted with SortValueByName when there
        // are two or more. The leading option has an empty value, so a required combobox left on
        // it fails isFilledIn. The "filled in" value never becomes an option. The selected option
        // is the one whose name equals field.Data ignoring case, so Data "high" selects an option
        // named "High".
        writer.Write(@"') + '...<\/option>';

            var values = new Array();
            $.each(field.Values, function () {          //omzetten naar array om sortorder om te sorteren
                values.push(this);
            });
            if(values.length > 1) values.sort(SortValueByName);

            $.each(values,function () {
                if(this.Name.toLowerCase() != 'filled in'){
                    row += '<option data-color=""' + this.Color1 + '"" data-color2=""' + this.Color2 + '"" data-fid=""' + field.HDCustomFieldID + '"" value=""' + this.Name + '"" data-fvid=""' + this.CustomFieldValueID + '"" ' + (this.Name.toLowerCase() == field.Data.toLowerCase() ? 'selected=""selected""' : '') + '>' + this.Name + '<\/option>';
                }
            });
            row += '<\/select>';
            break;
        case customFieldTypes.ColorCombobox:
            row += '<select class=""editfield selectp ' + required + ' ' + requiredOnClosing + '"" data-type=""10"" id=""c_' + field.TypeCustomFieldID + '"" name=""c_' + field.HDCustomFieldID + '"" filledInLinked=""'+filledInLinked+'""';
            row += '>';
            row += '<option value="""" style=""background-image: url(");
        writer.Write(prefix);
        writer.Write(@"images/blank.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;"">' + htmlEncode('");
        writer.Write(LS.Tr.Do("None selected", LS.Tr.TranslationEncoding.JavaScript));
        // ColorCombobox repeats the combobox steps. Its empty option shows blank.png from the
        // prefix path as a left-side background image.
        writer.Write(@"') + '...<\/option>';

            var values = new Array();
            $.each(field.Values, function () {          //omzetten naar array om sortorder om te sorteren
                values.push(this);
            });
            if(values.length > 1) values.sort(SortValueByName);

            $.each(values,function () {
                if(this.Name.toLowerCase() != 'filled in'){
                    row += '<option style=""background-image: url(");
        writer.Write(prefix);
        // Each colour option's background image is named after Color2 with its first "#" removed,
        // so a Color2 of "#3a7" loads images/dynamic/3a7.png under the prefix. Radio buttons keep
        // the order of field.Values and are checked when their name equals field.Data ignoring
        // case. Currency shows window.currency after its box. A MultiSelect cell is marked checked
        // when its lower-cased name is among field.Data split on commas, and a hidden c_ input
        // holds the list. The help icon appears whenever labelText is not the empty string, with
        // the text in its rel attribute.
        writer.Write(@"images/dynamic/' + this.Color2.replace(""#"","""") + '.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;"" data-color2=""'+ this.Color1 + '"" data-color2=""' + this.Color2 + '"" data-fid=""' + field.HDCustomFieldID + '"" value=""' + this.Name + '"" data-fvid=""' + this.CustomFieldValueID + '"" ' + (this.Name.toLowerCase() == field.Data.toLowerCase() ? 'selected=""selected""' : '') + '>' + this.Name + '<\/option>';
                }
            });
            row += '<\/select>';
            break;
        case customFieldTypes.Radiobuttons:
            row += ""<div style='display: inline-block;vertical-align: top;margin-right: 1px;'>"";
            $.each(field.Values,function () {
                if(this.Name.toLowerCase() != 'filled in'){
                    row += '<div style=""margin-bottom: 3px;""><label style=""float:none; margin-top: 3px; display:inline-block; width:100%; max-width:252px;overflow:hidden; text-overflow:ellipsis;"">';
                    row += '<input data-fid=""' + field.HDCustomFieldID + '"" style=""vertical-align: sub;"" class=""radio editfield ' + required + ' ' + requiredOnClosing + '"" data-type=""5"" type=""radio"" name=""c_' + field.HDCustomFieldID + '"" value=""' + this.Name + '"" filledInLinked=""'+filledInLinked+'"" data-fvid=""' + this.CustomFieldValueID + '"" ' + (field.Data.toLowerCase() == this.Name.toLowerCase() ? 'checked=""checked""' : '') + '\/>' + this.Name + '<\/label>';
                    row += ""<\/div>"";
                }
            });
            row += ""</div>"";
            break;
        case customFieldTypes.Currency:
            row += '<input data-type=""7"" pattern=""[0-9]*"" class=""numeric editfield stylish ' + required + ' ' + requiredOnClosing + '"" type=""text"" id=""c_' + field.TypeCustomFieldID + '"" name=""c_' + field.HDCustomFieldID + '"" filledInLinked=""'+filledInLinked+'"" value=""' + field.Data + '"" ';
            row += ' style=""width: 237px;"" /><span style=""line-height:21px; display: inline-block; margin: 0 4px"">' + window.currency + '</span>';
            break;
        case customFieldTypes.Numeric:
            row += '<input class=""editfield stylish numeric ' + required + ' ' + requiredOnClosing + '"" data-type=""8"" pattern=""[0-9]*"" type=""text""  id=""c_' + field.TypeCustomFieldID + '"" name=""c_' + field.HDCustomFieldID + '"" value=""' + field.Data + '"" filledInLinked=""'+filledInLinked+'""';
            row += 'style=""width: 252px;"" \/>';
            break;
        case customFieldTypes.Time:
            row += '<input data-type=""9"" class=""timepicker editfield stylish ' + required + ' ' + requiredOnClosing + '"" type=""text""  id=""c_' + field.TypeCustomFieldID + '"" name=""c_' + field.HDCustomFieldID + '"" value=""' + field.Data + '"" filledInLinked=""'+filledInLinked+'""';
            row += 'style=""width: 80px;""\/>';
            break;
        case customFieldTypes.DateTime:
            row += '<input data-type=""11"" class=""datetimepicker editfield stylish ' + required + ' ' + requiredOnClosing + '"" type=""text""  id=""c_' + field.TypeCustomFieldID + '"" name=""c_' + field.HDCustomFieldID + '"" value=""' + field.Data + '"" filledInLinked=""'+filledInLinked+'""';
            row += 'style=""width: 252px;""\/>';
            break;
        case customFieldTypes.MultiSelect:
            row += '<table class=""multiselect"" data-type=""12"" data-id=""c_' + field.TypeCustomFieldID + '"" filledInLinked=""'+filledInLinked+'"">';
            var values = new Array();
            $.each(field.Values, function () {          //omzetten naar array om sortorder om te sorteren
                values.push(this);
            });
            if(values.length > 1) values.sort(SortValueByName);
            var enteredValues = field.Data.split("","");
            enteredValues = enteredValues.map(function(elem) { return elem.toLowerCase(); });
            $.each(values,function () {
                if(this.Name.toLowerCase() != 'filled in'){
                    row += '<tr><td style=""max-width:245px;overflow:hidden; text-overflow:ellipsis;"" class='+($.inArray(this.Name.toLowerCase(), enteredValues) != -1 ? 'checked' : '')+' value=""' + this.Name + '"" data-fvid=""' + this.CustomFieldValueID + '"" >' + this.Name + '<\/td><\/tr>';
                }
            });
            row += '<\/table>';
            row += ""<input data-type='12' class='editfield stylish "" + required + "" "" + requiredOnClosing + ""' type='hidden'  id='c_"" + field.TypeCustomFieldID + ""' name='c_"" + field.HDCustomFieldID + ""' value='"" + field.Data + ""'  filledInLinked='"" + filledInLinked + ""'>"";;
            break;
    }
    if(labelText != '') {
        row += ""<img align='absbottom' class='infoImageBalloon' style='cursor: help;margin-left: 5px;width: 14px;height: 14px;margin-top:2px;vertical-align:top;' src='");
        writer.Write(prefix);
        // SortValueByName compares an item's value property when it has one and its Name
        // otherwise, both lower-cased. So "apple" against "Banana" returns -1, and "Low" against
        // "low" returns 0. setDatePickers binds only the .datepicker2 elements present when it is
        // called, so rows inserted later need another call, which editAction makes after adding a
        // Date field.
        writer.Write(@"images/unknown16.png' width='12' height='12' rel=\""1"" + labelText  + ""\""/>"";
    }
    row += '<\/td>';
    return row;
}

function SortValueByName(a, b) {
    var aName = (a.value === undefined ? a.Name : a.value).toLowerCase();
    var bName = (b.value === undefined ? b.Name : b.value).toLowerCase();
    return ((aName < bName) ? -1 : ((aName > bName) ? 1 : 0));
}

function setDatePickers() {
    $("".datepicker2"").datepicker({
        dateFormat: '");
        writer.Write(HttpUtility.JavaScriptStringEncode(LS.User.Current().JDateFormat));
        // The date format is the current user's JDateFormat, escaped for the literal, and the
        // first day of the week comes from window.firstDayOfWeek. setDateTimePickers applies the
        // same settings and also seeds the picker with the current hour and minute read from
        // moment.
        writer.Write(@"',
        firstDay: window.firstDayOfWeek
    });
}

function setTimePickers() {
    $("".timepicker"").LSTimePicker();
}

function setDateTimePickers() {
    var hour = new moment().hour();
    var minutes = new moment().minutes();
    $("".datetimepicker"").datetimepicker({
        dateFormat: '");
        writer.Write(HttpUtility.JavaScriptStringEncode(LS.User.Current().JDateFormat));
        // setMultiSelect removes its delegated click handler before adding it, so repeated calls
        // leave a single handler. A click toggles the cell's checked class. parents().eq(2) passes
        // the row and the tbody the browser inserts and reaches the table, whose data-id names the
        // hidden input. The texts of all checked cells are joined with commas (for example
        // "Red,Blue") into that input, and a change event is raised so the edit-field change
        // handler sends it to editAction.
        writer.Write(@"',
        timeFormat: 'HH:mm',
        firstDay: window.firstDayOfWeek,
        hour: hour,
        minute: minutes
    });
}

function setMultiSelect() {
    $(document).off(""click"", "".multiselect td"");
    $(document).on(""click"", "".multiselect td"", function (event) {
        var parent = $(this).parents().eq(2);
        var selected = new Array();
        if (!$(this).hasClass(""checked"")) {
            $(this).addClass(""checked"");
        }
        else {
            $(this).removeClass(""checked"");
        }
        $.each(parent.find(""td.checked""),function () {
            selected.push($(this).text());
        });
        var hidden = $(""#"" + parent.data(""id""));
        hidden.val(selected.join("",""));
        hidden.trigger('change');
    });
}
");
    }

    /// <summary>
    /// Writes the client functions that load a ticket type's custom fields, replay values already
    /// chosen, add or remove linked child rows as values change, and search the nested field
    /// definitions. alteredCustomfields maps each field id to its last value and survives field
    /// reloads. When closing is true, every change reruns all three validation checks.
    /// </summary>
    private void WriteCustomFieldEditing(HtmlTextWriter writer, string prefix)
    {
        // setCustomFields stores the requested type in the global tickettype and asks the
        // getcustfields action for an HTML fragment of rows. Existing custom, separator and
        // independent rows, and the #editTicketScript element, are removed before the fragment is
        // added to #newtickettable, so switching type does not stack rows. SetFieldValues then
        // replays alteredCustomfields so answers given under the previous type reappear in
        // matching fields, and mergeIndependantFields folds independent rows into type rows.
        writer.Write(@"
    /* customfield methods for newticket & ticket */

function setCustomFields(ticketid, callback, type)   {
    tickettype = type;                      //tickettype is globaal gedefineerd om bij te houden van welk type de velden getoond moeten worden

    $.post('");
        // mergeIndependantFields looks for another row with the same data-cfid as each independent
        // row, found two levels above an edit field. That row's field receives the independent
        // row's first value, through selectpicker for comboboxes, and the independent row is
        // removed; with cfid 7 on both, only the type row remains. Deleting an independent row
        // appends its cfid to #deletedCustomFields with '|' separators: "" becomes "7", then
        // "7|9".
        writer.Write(prefix);
        // SetFieldValues finds each stored field by name c_<id> or cc_<id>. A checkbox stored as
        // true or false is checked or cleared, and its hidden partner is set to 1 or 0; any other
        // stored value makes it indeterminate. A combobox has the element after it removed, its
        // value set and LSSlimSelect applied again. A radio group checks the input whose value
        // matches, and a MultiSelect re-marks cells by text and rebuilds its list. editAction then
        // runs unless no radio matched, so linked children return.
        writer.Write(@"helpdesk/HelpdeskActions.aspx?action=getcustfields&typeSwap=true&ticketid='+ticketid+'&typeid='+type, function(html){
        $("".customfield"").remove();
        $("".fieldSeparator"").remove();
        $("".independantCustomField"").remove();
        $(""#editTicketScript"").remove();
        $(""#subjecttd"").css(""width"", $('#newtickettable tbody tr:first-child td:first-child').css(""width""));
        if($("".fieldSeparator"").length != 0){
            $("".fieldSeparator"").before(html);
        }else{
            $(""#newtickettable"").append(html);
        }

        SetFieldValues();
        mergeIndependantFields();
    },'html');

}

function SetFieldValues() {
    $.each(alteredCustomfields, function (key, value) {
        var field = $("".editfield:not(div)[name='c_""+key+""'],.editfield:not(div)[name='cc_""+key+""']"");
        if(field.length != 0){
            var type = field.data(""type"");
            if(type == customFieldTypes.Checkbox) {                  //checkbox (element wordt niet gevonden omdat name begint met cc_ ipv c_)
                if(value === true || value === false){
                    field.prop(""indeterminate"",false);
                    field.prop(""checked"",value);
                    field.parent().find(""[name='c_""+key+""']"").val(value ? 1 : 0);
                }else {
                    field.prop(""indeterminate"",true);
                }
            }else if(type == customFieldTypes.Combobox || type == customFieldTypes.ColorCombobox) {
                $(field).next().remove();
                $(field).val(value);
                $(field).LSSlimSelect(false, 'width: 252px;');
            }else if(type == customFieldTypes.Radiobuttons) {
                field = field.filter(""input[value='""+value+""']"");
                field.prop(""checked"",true);
            }else if(type == customFieldTypes.MultiSelect) {
                field.parent().find("".multiselect td"").removeClass(""checked"");
                $.each(value, function() {
                    var dit = this;
                    field.parent().find("".multiselect td"").filter(function() { return $(this).text() == dit; }).addClass(""checked"");
                });
                var selected = new Array();
                $.each(field.parent().find("".multiselect td.checked""),function () {
                    selected.push($(this).html());
                });
                field.val(selected.join("",""));
                field.trigger('change');
            }else {
                field.val(value);
            }

            if(field.length != 0){          //nog eens checken voor radiobuttons
                editAction(field);
            }
        }
    });
}

function mergeIndependantFields() {
    $.each($("".independantCustomField""), function () {
        var dit = $(this);
        var visible = true;

        $("".editfield:not(div)"").each(function () {
            var parent = $(this).parents().eq(1);
            if(dit.data('cfid') == parent.data(""cfid"") && dit[0] !== parent[0]) {
                var type = $(this).data(""type"");
                if(type == customFieldTypes.Combobox || type == customFieldTypes.ColorCombobox) {
                    $(this).selectpicker('val', dit.find("".editfield:not(div)"").eq(0).val());
                }else {
                    $(this).val(dit.find("".editfield:not(div)"").eq(0).val());
                }
                visible = false;
            }
        });

        if(!visible) {
            dit.remove();
        }

    });
}

$(document).on('click', "".deleteCustomField"", function () {
    var row = $(this).parents("".independantCustomField"");
    var id = row.data(""cfid"");
    var deleted = $(""#deletedCustomFields"").val();
    if ($(""#deletedCustomFields"").val() != '') deleted += '|';
    deleted += id;
    $(""#deletedCustomFields"").val(deleted);
    row.remove();
});

var alteredCustomfields = new Object();
var closing = false;
$(document).on('change', '#newtickettable .editfield:not(div)', function () {
    editAction($(this));
});

function editAction(element) {
    if(element.length != 0){
        var fieldid = element.attr(""name"").split(""_"")[1];
        var ticketid = $('#newtickettable').attr('data-tick') == undefined ? 0 : $('#newtickettable').attr('data-tick');
        var tickettype = $(""#ttype"").val();
        var linkedValues = new Array();
        var value = """";

        //get linked values
        switch(element.data('type')) {
            case customFieldTypes.Combobox:
            case customFieldTypes.ColorCombobox:
                alteredCustomfields[fieldid] = element.val();
                value = element.val();
                if (element.find('option:selected').attr('data-fvid') != undefined) {
                    if(element.attr('filledInLinked') != undefined) linkedValues.push(element.attr('filledInLinked'));
                    linkedValues.push(element.find('option:selected').attr('data-fvid'));
                }
                break;
            case customFieldTypes.MultiSelect:
                alteredCustomfields[fieldid] = element.val().split(',');
                value = element.val();
                $.each(element.parent().find("".multiselect td.checked""), function () {
                    if ($(this).attr('data-fvid') != undefined) {
                        if(element.attr('filledInLinked') != undefined) linkedValues.push(element.attr('filledInLinked'));
                        linkedValues.push($(this).attr('data-fvid'));
                    }
                });
                break;
            case customFieldTypes.Checkbox:
                alteredCustomfields[fieldid] = element.prop(""indeterminate"") ? """" : element.is("":checked"");
                value = element.prop(""indeterminate"") ? """" : (element.is("":checked"") ? ""1"" : ""0"");
                if(!element.prop(""indeterminate"") && element.attr('filledInLinked') != undefined && element.attr('filledInLinked') != """") {
                    linkedValues.push(element.attr('filledInLinked'));
                }
                if(element.is("":checked"")) {
                    if(element.attr('onLinked') != undefined && element.attr('onLinked') != """") {
                        linkedValues.push(element.attr('onLinked'));
                    }
                }else {
                    if(element.attr('offLinked') != undefined && element.attr('offLinked') != """") {
                        linkedValues.push(element.attr('offLinked'));
                    }
                }
                break;
            case customFieldTypes.Radiobuttons:
                var selected = element.filter("":checked"");
                if(selected.length != 0){
                    alteredCustomfields[fieldid] = selected.val();
                    value = selected.val();
                    if(selected.attr('filledInLinked') != undefined && selected.attr('filledInLinked') != """") {
                        linkedValues.push(selected.attr('filledInLinked'));
                    }
                    if (selected.attr('data-fvid') != undefined && selected.attr('data-fvid') != """" ) {
                        linkedValues.push(selected.attr('data-fvid'));
                    }
                }
                break;
            default:
                alteredCustomfields[fieldid] = element.val();
                value = element.val();
                if(element.val() != """"){
                    if(element.attr('filledInLinked') != undefined && element.attr('filledInLinked') != """") {
                        linkedValues.push(element.attr('filledInLinked'));
                    }
                }
                break;
        }
        var field = searchCustomField(customFieldCollection[tickettype].CustomFields, fieldid);
        if(field != undefined){
            RemoveCustomFieldsChained(fieldid, field, value);
            $(""#subjecttd"").css(""width"", $('#newtickettable tbody tr:first-child td:first-child').css(""width""));

            $.each(linkedValues, function (){
                var linkedFields = field.Values[this] === undefined ? new Array() : field.Values[this].LinkedFields;         //customFieldCollection is gedefinieerd in helpdeskactions savefrm

                var sortedFields = new Array();
                $.each(linkedFields, function () {
                    sortedFields.push(this);
                });
                sortedFields.sort(function(a, b) {return a.OrderIndex - b.OrderIndex});

                $.each(sortedFields, function () {
                    var linkedField = this;
                    var exists = $(""tr.customfield .editfield:not(div)"").filter(function() {                       //Is het veld al aanwezig in de form: ja -> laten staan , nee -> toevoegen
                        if ($(this).attr(""name"") != undefined && $(this).attr('name') != '') {
                            if($(this).attr(""name"").split('_')[1] == linkedField.HDCustomFieldID) {
                                return true;
                            }
                        }
                        return false;
                    }).length != 0;

                    if(!exists && (this.AgentsOnly == false || this.AgentsOnly == (""");
        // editAction takes the id after the underscore (c_12 and cc_12 both give 12), stores the
        // value and gathers linkedValues: ids of values whose LinkedFields should now show. A
        // combobox adds its filled-in and selected ids only when the chosen option has data-fvid,
        // so the empty option adds none. A checkbox adds onLinked or offLinked by its checked
        // state, and other inputs add the filled-in id only when non-empty. searchCustomField
        // finds the definition depth-first under #ttype's entry in customFieldCollection, and
        // RemoveCustomFieldsChained first drops child rows the new value no longer links.
        writer.Write(LS.User.Current().IsAgent());
        // IsAgent is written as True or False inside quotes, so the test becomes "True" === "True"
        // for agents and "False" === "True" for others. An agent therefore sees fields with
        // AgentsOnly true or false, while others see only AgentsOnly false. A field already
        // present by name is not added twice. The new row's marker image is indented 20px past the
        // parent's marker: 0 for a top-level parent without one, 20px under it, 40px a level
        // deeper.
        writer.Write(@""" === ""True""))){
                            var newrow = $(makeCustomField(linkedField, element.hasClass('selectpdropup')));
                            newrow.addClass('customfield');
                            var marginforparent = element.closest('td').prev().find('> label:first-child img').length <= 0 ? 0 : parseInt(element.closest('td').prev().find('img:first-child').css('margin-left')) + 20;
                            newrow.find('td:first-child > label:first-child').prepend('<img style=""margin-left: ' + marginforparent + 'px; margin-right: 5px;vertical-align: top;"" alt="""" src=""");
        // The class c_<parent id> marks the row as a child of the changed field.
        // RemoveCustomFieldsChained keeps such a row only while the parent's non-empty value, or
        // its "filled in" value, still links to the child's id. Otherwise it removes the child's
        // own c_ rows first; that recursive call passes no definition, so nothing below is kept.
        // The first child goes right after the parent row and later ones after the last existing
        // child, preserving OrderIndex order.
        writer.Write(prefix);
        // Stored answers for the new field are restored the way SetFieldValues does it, and
        // editAction runs on it so its own children appear recursively. The widget setup for the
        // added type runs afterwards, because those setups bind only elements already present. For
        // a ticket with a non-zero data-tick, editAction runs again on the new row's field, or on
        // only the checked radio. After each linked value, independent rows are merged, resize
        // fires and declareCustomFields rewrites the id lists.
        writer.Write(@"images/ar3.png"" class=""treeviewPart""  width=""16"" height=""16""/>');

                            newrow.addClass(""c_""+fieldid);

                            if($(""#newtickettable tr.customfield.c_""+fieldid).length == 0){
                                $(""#newtickettable tr.customfield[data-cfid='"" + fieldid + ""']"").after(newrow);
                            }else{
                                $(""#newtickettable tr.customfield.c_""+fieldid).last().after(newrow);
                            }

                            $(""#subjecttd"").css(""width"", $('#newtickettable tbody tr:first-child td:first-child').css(""width""));

                            var field = $("".editfield:not(div)[name='c_""+linkedField.HDCustomFieldID+""'],.editfield:not(div)[name='cc_""+linkedField.HDCustomFieldID +""']"");
                            if(field.length != 0){
                                var type = field.data(""type"");
                                if(type == customFieldTypes.Checkbox) {                  //checkbox (element wordt niet gevonden omdat name begint met cc_ ipv c_)
                                    if(alteredCustomfields[linkedField.HDCustomFieldID ] === true || alteredCustomfields[linkedField.HDCustomFieldID] === false){
                                        field.prop(""indeterminate"",false);
                                        field.prop(""checked"",alteredCustomfields[linkedField.HDCustomFieldID]);
                                        field.parent().find(""[name='c_""+linkedField.HDCustomFieldID+""']"").val(alteredCustomfields[linkedField.HDCustomFieldID] ? 1 : 0);
                                    }else {
                                        field.prop(""indeterminate"",true);
                                    }
                                }else if(type == customFieldTypes.Combobox || type == customFieldTypes.ColorCombobox) {
                                    $(field).val(alteredCustomfields[linkedField.HDCustomFieldID]);
                                    $(field).next().remove();
                                    $(field).LSSlimSelect(false, 'width: 252px;');
                                }else if(type == customFieldTypes.Radiobuttons) {
                                    field = field.filter(""input[value='""+alteredCustomfields[linkedField.HDCustomFieldID]+""']"");
                                    field.prop(""checked"",true);
                                }else if(type == customFieldTypes.MultiSelect) {
                                    if(alteredCustomfields[linkedField.HDCustomFieldID] != undefined && alteredCustomfields[linkedField.HDCustomFieldID] != """") {
                                        var selectedValues = alteredCustomfields[linkedField.HDCustomFieldID];
                                        $.each(selectedValues, function () {
                                            var dit = this;
                                            field.parent().find("".multiselect td"").filter(function() { return $(this).text() == dit; }).addClass(""checked"");
                                        });
                                        field.val(alteredCustomfields[linkedField.HDCustomFieldID].join(','));
                                        field.trigger('change');
                                    }
                                }else {
                                    field.val(alteredCustomfields[linkedField.HDCustomFieldID]);
                                }

                                if(field.length != 0){          //nog eens checken voor radiobuttons
                                    editAction(field);
                                }
                            }

                            if (linkedField.Type == customFieldTypes.Date) setDatePickers();
                            else if (linkedField.Type == customFieldTypes.Time) setTimePickers();
                            else if (linkedField.Type == customFieldTypes.DateTime) setDateTimePickers();
                            else if (linkedField.Type == customFieldTypes.MultiSelect) setMultiSelect();
                            else if (linkedField.Type == customFieldTypes.Numeric || linkedField.Type == customFieldTypes.Currency) $("".numeric"").numeric();

                            if(ticketid != 0){
                                if(linkedField.Type != customFieldTypes.Radiobuttons) {
                                    editAction(newrow.find('.editfield'));
                                }else{
                                    editAction(newrow.find('.editfield:checked'));
                                }
                            }
                            newrow.find('input:checkbox.editfield').each(function() {
                                if($(this).parent().find(""[name='c_""+fieldid+""']"").val() == '' || $(this).parent().find(""[name='c_""+fieldid+""']"").val() == undefined) $(this).prop(""indeterminate"", true);
                            });
                    }
                });

                mergeIndependantFields();

                $(window).trigger('resize');
                declareCustomFields();
            });
        }

        if(closing) {
            checkRequiredFields();
            checkRequiredOnClosingFields();
            checkValidity();
        }
    }
}

function RemoveCustomFieldsChained(fieldid, field, value) {
    $.each($("".c_""+fieldid), function() {
        var child = $(this).find("".editfield"");
        var childid = child.attr(""name"").split('_')[1];
        var exists = false;

        if(field != undefined) {
            if(value != """" && value != null && value != undefined) {
                $.each(field.Values,function () {
                    if(this.Name == value || this.Name.toLowerCase() == ""filled in"") {
                        $.each(this.LinkedFields, function () {
                            if(childid == this.HDCustomFieldID) {
                                exists = true;
                            }
                        });
                    }

                });
            }
        }

        if(!exists){
            $(this).each(function () {
                RemoveCustomFieldsChained(childid);
            });
            $(this).remove();
        }
    });
}

function searchCustomField(customFields, fieldid) {
    var field;
    $.each(customFields, function () {
        if(this.HDCustomFieldID == fieldid) {
            field = this;
            return;
        }
        $.each(this.Values, function() {
            var result = searchCustomField(this.LinkedFields, fieldid);
            if(result != undefined) {
                field = result;
                return;
            }
        });
    });
    return field;
}
");
    }

    /// <summary>
    /// Writes the client checks run on the ticket form: presence checks for required and
    /// required-on-closing fields, format checks for dates, times and numbers, helpers that paint
    /// or clear an error marker, and declareCustomFields, which records which custom-field rows are
    /// on the form.
    /// </summary>
    private void WriteValidation(HtmlTextWriter writer, string prefix)
    {
        // Both required checks visit every matching field instead of stopping at the first
        // failure, so each empty field gets its marker, and they return false if any field fails.
        // The req and requiredOnClosing classes they select are the ones makeCustomField adds from
        // Required and RequiredOnClosing.
        writer.Write(@"
function checkRequiredFields() {
    var valid = true;
    $.each($("".req""), function () {
        if(!isFilledIn($(this))) valid = false;
    });
    return valid;
}

function checkRequiredOnClosingFields() {
    var valid = true;
    $.each($("".requiredOnClosing""), function () {
        if(!isFilledIn($(this))) valid = false;
    });
    return valid;
}

function isFilledIn(field){
    var valid = true;
    var errorImg = $(""<img src='");
        writer.Write(prefix);
        // A non-radio field counts as empty when it is an unchecked checkbox or its trimmed value
        // is empty or undefined; div elements are neither marked nor cleared. An empty field turns
        // its row tomato and loses any earlier tooltip icon, so only one icon remains. It also
        // gets a red inner shadow, placed on the button inside the element after a select. A
        // filled field gets the normal shadow and black text back. A radio counts as filled when
        // any radio with its name is checked.
        writer.Write(@"images/everror.png' title='Required' class='errorTooltip' style='vertical-align: top;width: 16px;height: 16px;margin-left:5px;'/>"");

    if (!field.is(""input[type='radio']"")) {
        if (((field.is("":checkbox"") && !field.is("":checked"")) || ($.trim(field.val()) == """" || field.val() == undefined)) && !field.is(""div"")) {                                //Een paar extra checks voor selectbox plugin

            field.parents(""tr"").first().css(""color"", ""tomato"");
            field.parents(""tr"").first().find("".errorTooltip"").remove();
            if (field.is(""select"")) {
                field.next().find(""button"").css(""box-shadow"",""inset 0px 0px 5px rgb(255, 99, 99)"");
            } else if(!field.is("":checkbox"")) {
                field.css(""box-shadow"",""inset 0px 0px 5px rgb(255, 99, 99)"");
            }

            field.parents(""td"").first().append(errorImg);

            $("".errorTooltip"").tooltip({
                tooltipClass: ""errTooltip"",
                position: {
                    at: ""center top+50"",
                    my: ""center bottom""
                }
            });
            valid = false;
        }  else if(!field.is(""div"")){
            if (field.is(""select"")) {
                field.next().find(""button"").css(""box-shadow"",""1px 1px 2px rgb(175, 175, 175)"");
            } else {
                field.css(""box-shadow"",""1px 1px 2px rgb(175, 175, 175)"");
            }
            field.parents(""tr"").first().find("".errorTooltip"").remove();
            field.parents(""tr"").first().css(""color"", ""black"");
        }
    }
    else {
        if ($(""input[name='""+$(field).attr(""name"")+""']:checked"").val() == """" || $(""input[name='""+$(field).attr(""name"")+""']:checked"").val() == undefined) {
            field.parents(""tr"").first().find("".errorTooltip"").remove();
            field.parents(""tr"").first().css(""color"", ""tomato"");
            field.parents(""td"").first().find(""label"").css(""color"", ""tomato"");
            field.parents(""td"").first().append(errorImg);
            $("".errorTooltip"").tooltip({
                tooltipClass: ""errTooltip"",
                position: {
                    at: ""center top+50"",
                    my: ""center bottom""
                }
            });
            valid = false;
        }else {
                field.parents(""tr"").first().find("".errorTooltip"").remove();
                field.parents(""tr"").first().css(""color"", ""black"");
                field.parents(""td"").first().find(""label"").css(""color"", ""black"");
        }
    }
    return valid;
}

function checkValidity(){
    var valid = true;
    $.each($("".editfield""), function () {
        if(!isValid($(this))) valid = false;
    });
    return valid;
}

function isValid(field){
    var valid = true;
    var value = field.val();
    if(value != """"){
        switch(field.data(""type"")){
            case customFieldTypes.Date:
                var date = new moment(value, """);
        // isValid checks only non-empty values, and only for the Date, DateTime, Time, Numeric and
        // Currency types; every other type stays valid. Dates and times are parsed by moment in
        // strict mode (the third argument, true) against the user's format for that kind. Each
        // format is escaped here for the literal, and the value must match it exactly.
        writer.Write(HttpUtility.JavaScriptStringEncode(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.Date)));
        writer.Write(@""", true);
                if(!date.isValid()) valid = false;
                break;
            case customFieldTypes.DateTime:
                var date = new moment(value, """);
        // DateTime and Time values go through the same strict parse, each against its own format
        // from GetJMoment.
        writer.Write(HttpUtility.JavaScriptStringEncode(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.DateTime)));
        writer.Write(@""", true);
                if(!date.isValid()) valid = false;
                break;
            case customFieldTypes.Time:
                var date = new moment(value, """);
        writer.Write(HttpUtility.JavaScriptStringEncode(LS.User.Current().GetJMoment(LS.Enums.DateTimeFormats.Time)));
        // Numeric and Currency use $.isNumeric, so "12.5" passes while "12,5" and "1 000" fail.
        // Only text inputs are painted by setInvalid or resetInvalid; other edit fields, such as
        // the hidden list behind a MultiSelect, only affect the returned result.
        writer.Write(@""", true);
                if(!date.isValid()) valid = false;
                break;
            case customFieldTypes.Numeric:
            case customFieldTypes.Currency:
                if(!$.isNumeric(value)) valid = false;
                break;
        }

        if(field.is(""input[type='text']"")){
            if(!valid) {
                setInvalid(field)
            }else{
                resetInvalid(field)
            }
        }
    }


    return valid;
}

function setInvalid(field){
    var errorImg = $(""<img src='");
        writer.Write(prefix);
        // setInvalid paints the same marker as an empty required field but with the title 'Invalid
        // value', and resetInvalid restores the shadow and colour and removes the icon.
        // declareCustomFields joins the data-cfid of every tr.customfield with '|' into
        // #customfields; rows 3 and 8 give "3|8". It does the same for independent rows into
        // #customfieldsIndependant, and an empty set gives an empty string.
        writer.Write(@"images/everror.png' title='Invalid value' class='errorTooltip' style='vertical-align: top;width: 16px;height: 16px;margin-left:5px;'/>"");
    field.parents(""tr"").first().css(""color"", ""tomato"");
    field.parents(""tr"").first().find("".errorTooltip"").remove();
    field.css(""box-shadow"",""inset 0px 0px 5px rgb(255, 99, 99)"");
    field.parents(""td"").first().append(errorImg);

    $("".errorTooltip"").tooltip({
        tooltipClass: ""errTooltip"",
        position: {
            at: ""center top+50"",
            my: ""center bottom""
        }
    });
}

function resetInvalid(field){
    field.css(""box-shadow"",""1px 1px 2px rgb(175, 175, 175)"");
    field.parents(""tr"").first().find("".errorTooltip"").remove();
    field.parents(""tr"").first().css(""color"", ""black"");
}

function declareCustomFields() {
    var custs = '';
    var custsIndependant = '';
    $('tr.customfield').each(function () {
            if (custs != '') custs += '|';
            custs += $(this).data('cfid');
    });
    $('tr.independantCustomField ').each(function () {
        if (custsIndependant != '') custsIndependant += '|';
        custsIndependant += $(this).data('cfid');
    });

    $('#customfields').val(custs);
    $('#customfieldsIndependant').val(custsIndependant);
}

function titlealign() {}
");
    }

    /// <summary>
    /// Writes the hover handlers for the ticket action submenus. Each menu id has a global boolean
    /// flag, assigned without var, that records whether the pointer is over that item or its
    /// submenu.
    /// </summary>
    private void WriteArrowMenu(HtmlTextWriter writer)
    {
        // Entering an item sets its own flag, clears the others, hides the other submenus it lists
        // and positions its submenu at the item's outer width plus its left margin: 150 plus 10
        // gives left 160px. Leaving the item or its submenu clears the flag and schedules a hide
        // after 500ms, skipped if the pointer re-entered either, so moving onto the submenu within
        // half a second keeps it open. The lists differ per item: #closetickets leaves
        // #changeteams and #ticketchanges alone, and #agentsmenuitem and #ticketchanges show only
        // their direct child div.
        writer.Write(@"
/* start arrow menu */

$(document).on('mouseover', '#addsubscriber', function(ev) {
    ev.stopPropagation();
    addfollowupmouseover = false;
    closeticketsmouseover = false;
    changeteamsmouseover = false;
    addsubscribermouseover = true;
    adjustslasmouseover = false;
    clientactionsmenumouseover = false;
    ticketchangesmouseover = false;
    setpersonalmouseover = false;
    $('#addfollowup').find('div').hide();
    $('#closetickets').find('div').hide();
    $('#changeteams').find('div').hide();
    $('#adjustSLAs').find('div').hide();
    $('#clientactionsmenu').find('div').hide();
    $('#ticketchanges').find('div').hide();
    $('#setpersonal').find('div').hide();
    $(this).find(' > div').css('left', ($(this).outerWidth() + parseInt($(this).css(""margin-left"")) + 'px'));
    $(this).find('div').show();
    $(this).find('div ul').show();
});
$(document).on('mouseleave', '#addsubscriber', function() {
    addsubscribermouseover = false;
    window.slatimeout = setTimeout(function() {
        if(!addsubscribermouseover) $('#addsubscriber').find('div').hide();
    }, 500);
});
$(document).on('mouseover', '#addsubscriber > div', function() {
    addsubscribermouseover = true;
});
$(document).on('mouseleave', '#addsubscriber > div', function() {
    addsubscribermouseover = false;
    window.slatimeout = setTimeout(function() {
        if(!addsubscribermouseover) $('#addsubscriber').find('div').hide();
    }, 500);
});

$(document).on('mouseover', '#addfollowup', function(ev) {
    ev.stopPropagation();
    addsubscribermouseover = false;
    closeticketsmouseover = false;
    changeteamsmouseover = false;
    addfollowupmouseover = true;
    adjustslasmouseover = false;
    agentsmenuitemmouseover = false;
    clientactionsmenumouseover = false;
    ticketchangesmouseover = false;
    setpersonalmouseover = false;
    $('#addsubscriber').find('div').hide();
    $('#closetickets').find('div').hide();
    $('#changeteams').find('div').hide();
    $('#adjustSLAs').find('div').hide();
    $('#agentsmenuitem').find('div').hide();
    $('#clientactionsmenu').find('div').hide();
    $('#ticketchanges').find('div').hide();
    $('#setpersonal').find('div').hide();
    $(this).find(' > div').css('left', ($(this).outerWidth() + parseInt($(this).css(""margin-left"")) + 'px'));
    $(this).find('div').show();
    $(this).find('div ul').show();
});

$(document).on('mouseleave', '#addfollowup', function() {
    addfollowupmouseover = false;
    window.slatimeout = setTimeout(function() {
        if(!addfollowupmouseover) $('#addfollowup').find('div').hide();
    }, 500);
});
$(document).on('mouseover', '#addfollowup > div', function() {
    addfollowupmouseover = true;
});
$(document).on('mouseleave', '#addfollowup > div', function() {
    addfollowupmouseover = false;
    window.slatimeout = setTimeout(function() {
        if(!addfollowupmouseover) $('#addfollowup').find('div').hide();
    }, 500);
});

$(document).on('mouseover', '#closetickets', function(ev) {
    ev.stopPropagation();
    addsubscribermouseover = false;
    addfollowupmouseover = false;
    closeticketsmouseover = true;
    adjustslasmouseover = false;
    agentsmenuitemmouseover = false;
    clientactionsmenumouseover = false;
    setpersonalmouseover = false;
    $('#addsubscriber').find('div').hide();
    $('#addfollowup').find('div').hide();
    $('#adjustSLAs').find('div').hide();
    $('#agentsmenuitem').find('div').hide();
    $('#clientactionsmenu').find('div').hide();
    $('#setpersonal').find('div').hide();
    $(this).find(' > div').css('left', ($(this).outerWidth() + parseInt($(this).css(""margin-left"")) + 'px'));
    $(this).find('div').show();
    $(this).find('div ul').show();
});
$(document).on('mouseleave', '#closetickets', function() {
    closeticketsmouseover = false;
    window.slatimeout = setTimeout(function() {
        if(!closeticketsmouseover) $('#closetickets').find('div').hide();
    }, 500);
});
$(document).on('mouseover', '#closetickets > div', function() {
    closeticketsmouseover = true;
});
$(document).on('mouseleave', '#closetickets > div', function() {
    closeticketsmouseover = false;
    window.slatimeout = setTimeout(function() {
        if(!closeticketsmouseover) $('#closetickets').find('div').hide();
    }, 500);
});

$(document).on('mouseover', '#adjustSLAs', function(ev) {
    ev.stopPropagation();
    addsubscribermouseover = false;
    addfollowupmouseover = false;
    closeticketsmouseover = false;
    adjustslasmouseover = true;
    agentsmenuitemmouseover = false;
    clientactionsmenumouseover = false;
    setpersonalmouseover = false;
    $('#addsubscriber').find('div').hide();
    $('#addfollowup').find('div').hide();
    $('#closetickets').find('div').hide();
    $('#agentsmenuitem').find('div').hide();
    $('#clientactionsmenu').find('div').hide();
    $('#setpersonal').find('div').hide();
    $(this).find(' > div').css('left', ($(this).outerWidth() + parseInt($(this).css(""margin-left"")) + 'px'));
    $(this).find('div').show();
    $(this).find('div ul').show();
});
$(document).on('mouseleave', '#adjustSLAs', function() {
    adjustslasmouseover = false;
    window.slatimeout = setTimeout(function() {
        if(!adjustslasmouseover) $('#adjustSLAs').find('div').hide();
    }, 500);
});
$(document).on('mouseover', '#adjustSLAs > div', function() {
    adjustslasmouseover = true;
});
$(document).on('mouseleave', '#adjustSLAs > div', function() {
    adjustslasmouseover = false;
    window.slatimeout = setTimeout(function() {
        if(!adjustslasmouseover) $('#adjustSLAs').find('div').hide();
    }, 500);
});

$(document).on('mouseover', '#agentsmenuitem', function(ev) {
    ev.stopPropagation();
    addfollowupmouseover = false;
    closeticketsmouseover = false;
    adjustslasmouseover = false;
    agentsmenuitemmouseover = true;
    clientactionsmenumouseover = false;
    ticketchangesmouseover = false;
    setpersonalmouseover = false;
    $('#addfollowup').find('div').hide();
    $('#closetickets').find('div').hide();
    $('#adjustSLAs').find('div').hide();
    $('#clientactionsmenu').find('div').hide();
    $('#ticketchanges').find('div').hide();
    $('#setpersonal').find('div').hide();
    $(this).find(' > div').css('left', ($(this).outerWidth() + parseInt($(this).css(""margin-left"")) + 'px'));
    $(this).find(' > div').show();
    $(this).find('div ul').show();
});
$(document).on('mouseleave', '#agentsmenuitem', function() {
    agentsmenuitemmouseover = false;
    window.slatimeout = setTimeout(function() {
        if(!agentsmenuitemmouseover) $('#agentsmenuitem').find('div').hide();
    }, 500);
});
$(document).on('mouseover', '#agentsmenuitem > div', function() {
    agentsmenuitemmouseover = true;
});
$(document).on('mouseleave', '#agentsmenuitem > div', function() {
    agentsmenuitemmouseover = false;
    window.slatimeout = setTimeout(function() {
        if(!agentsmenuitemmouseover) $('#agentsmenuitem').find('div').hide();
    }, 500);
});

$(document).on('mouseover', '#clientactionsmenu', function(ev) {
    ev.stopPropagation();
    addfollowupmouseover = false;
    closeticketsmouseover = false;
    adjustslasmouseover = false;
    agentsmenuitemmouseover = false;
    clientactionsmenumouseover = true;
    ticketchangesmouseover = false;
    setpersonalmouseover = false;
    $('#addfollowup').find('div').hide();
    $('#closetickets').find('div').hide();
    $('#adjustSLAs').find('div').hide();
    $('#agentsmenuitem').find('div').hide();
    $('#ticketchanges').find('div').hide();
    $('#setpersonal').find('div').hide();
    $(this).find(' > div').css('left', ($(this).outerWidth() + parseInt($(this).css(""margin-left"")) + 'px'));
    $(this).find('div').show();
    $(this).find('div ul').show();
});
$(document).on('mouseleave', '#clientactionsmenu', function() {
    clientactionsmenumouseover = false;
    window.slatimeout = setTimeout(function() {
        if(!clientactionsmenumouseover) $('#clientactionsmenu').find('div').hide();
    }, 500);
});
$(document).on('mouseover', '#clientactionsmenu > div', function() {
    clientactionsmenumouseover = true;
});
$(document).on('mouseleave', '#clientactionsmenu > div', function() {
    clientactionsmenumouseover = false;
    window.slatimeout = setTimeout(function() {
        if(!clientactionsmenumouseover) $('#clientactionsmenu').find('div').hide();
    }, 500);
});

$(document).on('mouseover', '#ticketchanges', function(ev) {
    ev.stopPropagation();
    addfollowupmouseover = false;
    agentsmenuitemmouseover = false;
    clientactionsmenumouseover = false;
    ticketchangesmouseover = true;
    setpersonalmouseover = false;
    $('#clientactionsmenu').find('div').hide();
    $('#addfollowup').find('div').hide();
    $('#agentsmenuitem').find('div').hide();
    $('#setpersonal').find('div').hide();
    $(this).find(' > div').css('left', ($(this).outerWidth() + parseInt($(this).css(""margin-left"")) + 'px'));
    $(this).find(' > div').show();
    $(this).find('div ul').show();
});
$(document).on('mouseleave', '#ticketchanges', function() {
    ticketchangesmouseover = false;
    window.slatimeout = setTimeout(function() {
        if(!ticketchangesmouseover) $('#ticketchanges').find('div').hide();
    }, 500);
});
$(document).on('mouseover', '#ticketchanges > div', function() {
    ticketchangesmouseover = true;
});
$(document).on('mouseleave', '#ticketchanges > div', function() {
    ticketchangesmouseover = false;
    window.slatimeout = setTimeout(function() {
        if(!ticketchangesmouseover) $('#ticketchanges').find('div').hide();
    }, 500);
});

$(document).on('mouseover', '#setpersonal', function(ev) {
    ev.stopPropagation();
    addfollowupmouseover = false;
    closeticketsmouseover = false;
    adjustslasmouseover = false;
    agentsmenuitemmouseover = false;
    clientactionsmenumouseover = false;
    ticketchangesmouseover = false;
    setpersonalmouseover = true;
    $('#addfollowup').find('div').hide();
    $('#closetickets').find('div').hide();
    $('#adjustSLAs').find('div').hide();
    $('#agentsmenuitem').find('div').hide();
    $('#ticketchanges').find('div').hide();
    $('#clientactionsmenu').find('div').hide();
    $(this).find(' > div').css('left', ($(this).outerWidth() + parseInt($(this).css(""margin-left"")) + 'px'));
    $(this).find('div').show();
    $(this).find('div ul').show();
});
$(document).on('mouseleave', '#setpersonal', function() {
    setpersonalmouseover = false;
    window.slatimeout = setTimeout(function() {
        if(!setpersonalmouseover) $('#setpersonal').find('div').hide();
    }, 500);
});
$(document).on('mouseover', '#setpersonal > div', function() {
    setpersonalmouseover = true;
});
$(document).on('mouseleave', '#setpersonal > div', function() {
    setpersonalmouseover = false;
    window.slatimeout = setTimeout(function() {
        if(!setpersonalmouseover) $('#setpersonal').find('div').hide();
    }, 500);
});

/* end arrow menu */
");
    }

    /// <summary>
    /// Writes edge-hover scrolling for the tab strip, syncing of checkbox state into hidden values,
    /// close-icon hover swaps and, for agents, the dashboard tab popup.
    /// </summary>
    private void WriteTabScrolling(HtmlTextWriter writer, string prefix, bool agent)
    {
        // While no mouse button is down, a pointer within 30px of the left edge and with clientY
        // strictly between 70 and 100 sets shuvtabs to -1. The same band at the right edge sets 1,
        // anywhere else sets 0, and leaving the document also sets 0. movetab shifts #tickettabs
        // by 2px per step, to the right only while the last tab extends past the window and to the
        // left only while the first tab starts left of 0. It reschedules itself every 45ms until
        // shuvtabs is 0, about 44px per second.
        writer.Write(@"
var down = false;
$(document).mousedown(function() {
    down = true;
}).mouseup(function() {
    down = false;
});
$(document).mousemove(function(e){
    if(down) shuvtabs = 0;
    else if(e.clientX < 30 && e.clientY > 70 && e.clientY < 100) shuvtabs = -1;
    else if(($(window).width() - e.clientX) < 30 && e.clientY > 70 && e.clientY < 100) shuvtabs = 1;
    else shuvtabs = 0;
    if(shuvtabs == 1 || shuvtabs == -1) movetab();
});
$(document).mouseout(function() {
    shuvtabs = 0;
});

function movetab() {
    if($('#tickettabs li').length > 0){
        if(shuvtabs == 1 && $('#tickettabs li:last').offset().left + $('#tickettabs li:last').width() > $(window).width()) {
            $('#tickettabs').css('margin-left', parseInt($('#tickettabs').css('margin-left')) - 2 + 'px');
        }
        else if(shuvtabs == -1 && $('#tickettabs li:first-child').offset().left < 0) {
            $('#tickettabs').css('margin-left', parseInt($('#tickettabs').css('margin-left')) + 2 + 'px');
        }
    }
    if(shuvtabs == 1 || shuvtabs == -1) setTimeout(movetab, 45);
}

$(document).on('click', '.editfield:checkbox', function() {
    var id = $(this).attr(""name"").split('_')[1];
    $(this).parent().find(""[name='c_""+id+""']"").val($(this).prop('checked') ? 1 : 0);
});
$(document).on('click', '.customfield label.checkboxLbl', function() {
    var element = $(this).parent().next().find('input:checkbox');
    var id = element.attr(""name"").split('_')[1];
    element.parent().find(""[name='c_""+id+""']"").val(element.prop('checked') ? 1 : 0);
});

$(document).on('click', '#tickettabs a:first-child img', function(e) {
    e.stopPropagation();
    e.preventDefault();
});

$(document).on('mouseover', '.closefiltertab, .closetab, .closingtab', function() {
    $(this).find('img').attr('src', '");
        // Clicking a visible cc_ checkbox, or the checkboxLbl label in the cell before it, copies
        // its checked state as 1 or 0 into the hidden c_ input carrying the same field id. Clicks
        // on the image inside a tab's first link neither bubble nor follow the link.
        writer.Write(prefix);
        writer.Write(@"images/closesmall.png');
});
$(document).on('mouseout', '.closefiltertab, .closetab, .closingtab', function() {
    $(this).find('img').attr('src', '");
        // Hovering a close control shows closesmall.png under the prefix, and leaving it puts
        // close.png back.
        writer.Write(prefix);
        writer.Write(@"images/close.png');
});

");
        // Agents also get the dashboard tab popup. Hovering the tab shows #hddashboardtabdiv 20px
        // below the tab's top and hides it again at once when its table body has no rows.
        // Otherwise the first inner div is sized to its next sibling plus 16px each way and takes
        // #underactionsbar's background colour. Leaving the tab or the popup hides it after 500ms
        // unless the pointer is back over either.
        if (agent)
        {
            writer.Write(@"
    var dashboardhover = false;
    $(document).on('mouseover', '#hddashboardtab', function() {
        dashboardhover = true;
        $('#hddashboardtabdiv').css({'top': $('#hddashboardtab').offset().top + 20 + 'px'}).show();
        if($('#hddashboardtabdivtbl tbody tr').length == 0) $('#hddashboardtabdiv').hide();
        else $('#hddashboardtabdiv > div:first-child').css({'width': $('#hddashboardtabdiv > div:first-child').next().width() + 16 + 'px', 'height': $('#hddashboardtabdiv > div:first-child').next().height() + 16 + 'px', 'background-color': $('#underactionsbar').css('background-color')});
    });
    $(document).on('mouseover', '#hddashboardtabdiv', function () {
        dashboardhover = true;
    });
    $(document).on('mouseout', '#hddashboardtabdiv', function () {
        dashboardhover = false;
        setTimeout(function () {
            if(!dashboardhover) $('#hddashboardtabdiv').hide();
        }, 500);
    });
    $(document).on('mouseout', '#hddashboardtab', function() {
        dashboardhover = false;
        setTimeout(function () {
            if(!dashboardhover) $('#hddashboardtabdiv').hide();
        }, 500);
    });
");
        }
    }

    /// <summary>
    /// Writes badge-count upkeep for notifications, unassigned tickets and event reminders,
    /// placement of the right-menu arrows, tab hover colours, and the handler that reloads custom
    /// fields when the ticket type changes.
    /// </summary>
    private void WriteNotifications(HtmlTextWriter writer, int menuHeight)
    {
        // Each remove function deletes the row for the given id and lowers its badge by one, so a
        // badge of 3 becomes 2. When no row matches, nothing changes, so a repeated call for one
        // id decrements only once. At zero or below, the matching disable function runs.
        // disableUnassinged narrows #unassignedtickets to 11px, hides the count and shows the
        // placeholder row. disableEventReminders clears visibility while reminder rows remain, and
        // otherwise hides the count and the panel after realigning the arrows.
        writer.Write(@"

function removeTicketNotification(ticketid) {
    var notification = $(""#notificationsdiv table tr[data-tid='""+ticketid+""']"");
    if(notification.length > 0) {
        notification.remove();
        var count = parseInt($("".notifications span"").html());
        $("".notifications span"").html(count - 1);
        if(count - 1 <= 0) {
            disableNotifications();
        }
    }
}

function removeUnassigned(ticketid) {
    var unassigned = $(""#unassignedtickets table tr[data-tid='""+ticketid+""']"");
    if(unassigned.length > 0) {
        unassigned.remove();
        var count = parseInt($("".unassignedtickets span"").html());
        $("".unassignedtickets span"").html(count - 1);
        if(count - 1 <= 0) {
            disableUnassinged();
        }
    }
}

function disableUnassinged() {
    $('#unassignedtickets').width(11);
    $('#unassignedtickets span').hide();
    $('#noUnassignedTicketsRow').show();
    notificationsListDisplay();
}

function removeEventNotification(eventid) {
    var notification = $(""#eventreminders table tr.eventInfo[data-id='""+eventid+""']"");
    if(notification.length > 0) {
        notification.remove();
        var count = parseInt($("".eventreminders span"").html());
        $("".eventreminders span"").html(count - 1);
        if(count - 1 <= 0) {
            disableEventReminders();
        }
    }
}

function disableEventReminders() {
   if($('#eventremindersdiv table tr').length > 0) $('#eventreminders').css('visibility', '');
    else {
        $('#eventreminders span').css('display', 'none');
        setPositionRightMenuItemArrow();
        $('#eventremindersdiv').hide();
    }
}

function setPositionRightMenuItemArrow() {
    var userwidth = $('#userdetails').prev().width();
    $('#eventremindersdiv .rightmenuitemarrow').css({'right': userwidth + 109 + 'px'});
    $('#notificationsdiv .rightmenuitemarrow').css({'right': userwidth + parseInt('");
        // The notifications arrow offset is computed on the server as 153 minus the amount the
        // menu height exceeds 61, so a height of 61 gives 153px and 71 gives 143px. The offset is
        // added to the width of the element just before #userdetails, while the event reminders
        // arrow uses a fixed 109px.
        writer.Write(153 - (menuHeight - 61));
        writer.Write(@"') + 'px'});
    $('#unassignedticketsdiv .rightmenuitemarrow').css({'right' : userwidth +  parseInt('");
        // The unassigned tickets arrow follows the same pattern with 214 and 51: a menu height of
        // 61 gives 204px, and 51 gives 214px.
        writer.Write(214 - (menuHeight - 51));
        // Unless website access is on, hovering an unselected tab's link applies
        // window.selectedtabcolor and selectedtabtext, and leaving restores tabcolor and tabtext.
        // Changing #ttype in the new-ticket form reloads custom fields for the chosen type,
        // passing window.hdticketid when it is non-zero and 0 otherwise; answers already given
        // come back through alteredCustomfields. Links in #singlefollowup have their default
        // navigation prevented.
        writer.Write(@"') + 'px'});
}

if(!window.websiteaccess)
{
    $(document).on('mouseover', '.notselectedtab a', function() {
        $(this).parent().css('background-color', window.selectedtabcolor);
        $(this).css('color', window.selectedtabtext);
    });
    $(document).on('mouseout', '.notselectedtab a', function() {
        $(this).parent().css('background-color', window.tabcolor);
        $(this).css('color', window.tabtext);
    });
}

$(document).on('change', '#newticketfrm #ttype', function () {
    if(window.hdticketid != 0) {
        setCustomFields(window.hdticketid,undefined,$(this).val());
    }else {
        setCustomFields(0,undefined,$(this).val());
    }
});

$(document).on('click', '#singlefollowup a', function(e) {
    e.preventDefault();
});
");
    }
}
}
