/*
 * Renders the style and jQuery script for one of several helpdesk email configuration dialogs,
 * picked by the request's action value, and then renders the matching child control of the
 * container passed in. A single render method walks an if/else chain covering mail-account add and
 * edit, template add and text change, rule add and edit, and automatic-close add and type change.
 * Every branch but changetemplatetextin writes its own script before rendering one child by fixed
 * index; that branch renders its child alone. The scripts keep state in hidden inputs and window
 * flags and call back to HelpdeskEmailActions.aspx with further action values over AJAX to fill
 * state, type, priority and action lists. Postbacks and unmatched actions write nothing.
 */
using System.Web;
using System.Web.UI;

namespace ASP
{
    public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, IHttpHandler
    {
        /// <summary>
        /// Takes the writer and the container whose Controls list holds the per-action markup.
        /// Indexes 0 through 8 match the nine action values tested below in order, so reordering
        /// those children or these branches changes which markup each dialog gets. Branches are
        /// tested top to bottom and the first match wins. Every branch also requires IsPostBack to
        /// be false, so a postback to this page renders nothing from here. Server-side values
        /// written into the script are LS.General.PathPrefix() for image and AJAX paths, the
        /// DarkMode flag of LS.User.Current(), and the HTML-encoded request id where a lookup needs
        /// origid.
        /// </summary>
        private void __Render__control1(HtmlTextWriter writer, Control parameterContainer)
        {
            // Add-account dialog. Its script works on unsuffixed ids (protocol, protocol2,
            // mailserver, SMTPserver, authentication, password) inside #addemailaccountfrm, while
            // the edit branch uses numbered ids inside #Form2. The #authentication checkbox cannot
            // be cleared while #protocol is 3: its change handler stops propagation and re-checks
            // it. #authentication2 is pinned the same way while #protocol2 is 2. When checked,
            // each one enables the inputs of its #tblauth or #tblauth2 table and shows its
            // password toggle; when cleared, it disables them and hides the toggle. Protocol 4 (or
            // 3 on the outgoing side) also forces the matching graph endpoint field to '1'.
            if (!IsPostBack && Request["action"] == "addemailaccount")
            {
                // Opens the style for the preset menus #standardconfig and #standardconfig2. They
                // start hidden and are placed absolutely 15px above their parent, and the script
                // toggles them later. The box-shadow line in the middle is chosen on the server
                // just below, so the CSS text is split across several writes. A change to this
                // rule has to keep all three parts in step, or the closing brace of the rule ends
                // up in the wrong write.
                writer.Write(@"

<style type=""text/css"">
    #standardconfig, #standardconfig2 {
        display: none;
        position: absolute;
        left: 0px;
        top: -15px;
        background-color: var(--surface-raised);
        ");
                // The shadow colour depends on the current user's DarkMode flag. The check runs on
                // the server each time this branch renders, so a changed setting shows up the next
                // time the dialog is loaded.
                if (LS.User.Current().DarkMode)
                {
                    // Dark mode takes the shadow colour from the --global-dark-30 CSS variable,
                    // not from a fixed grey.
                    writer.Write(@"
            box-shadow: 1px 5px 5px var(--global-dark-30);
        ");
                }
                else
                {
                    // Light mode keeps a fixed #aaa shadow.
                    writer.Write(@"
            box-shadow: 1px 5px 5px #aaa;
        ");
                }
                // After the rest of the CSS, the ready handler sets window.addemailChangeTriggered
                // to true. It clones #dialogOK into a visible #fakeOKbtn and hides the real
                // button. A click on the copy is forwarded to the real button only while the flag
                // is true. The SMTP change handler clears the flag when the host is smtp.gmail.com
                // and the port is not 587. After 500 ms it disables OK, sets the flag again and
                // asks whether to revert the port. Example: with port 25 typed and OK pressed 200
                // ms later, nothing submits. The IMAP handler does the same for imap.gmail.com and
                // 993.
                writer.Write(@"
        padding: 5px;
        border: 1px solid rgb(223, 223, 223);
        border-color: var(--border-muted);
    }
    #standardconfig ul li, #standardconfig2 ul li
    {
        padding: 5px;
        cursor: pointer;
    }
    #standardconfig ul li:hover, #standardconfig2 ul li:hover
    {
        background-color: var(--surface-sunken-alt);
    }
    #DialogLoader {
        padding: 0px;
        position: initial;
    }
    .delalias {
        float: left;
        margin-left: 5px;
        margin-top: -2px;
    }
    .padding-top-8 {
        padding-top: 8px;
    }
    #addemailaccountfrm a
    {
        text-decoration: none;
    }

    .graphTooltip {
        margin: 3px 5px;
    }

    #selectserverd a {
        color: #0084B4 !important;
    }
</style>

<script type=""text/javascript"">

    $(document).ready(function () {
        $('#addemailaccountfrm').parent().css({ 'overflow-x': 'hidden', 'overflow-y': 'auto' });

        window.addemailChangeTriggered = true;
        var fakeOKbtn = $('.ui-dialog-buttonset #dialogOK').clone();
        fakeOKbtn.attr('id', 'fakeOKbtn');
        $('.ui-dialog-buttonset').prepend(fakeOKbtn);
        $('.ui-dialog-buttonset #dialogOK').hide();

        $(document).on('click', '.ui-dialog-buttonset #fakeOKbtn', function () {
            if (window.addemailChangeTriggered) {
                $('.ui-dialog-buttonset #fakeOKbtn').hide();
                $('.ui-dialog-buttonset #dialogOK').show().trigger('click');
                $('.ui-dialog-buttonset #fakeOKbtn').show();
                $('.ui-dialog-buttonset #dialogOK').hide();
            }
        });

        $("".graphTooltip"").tooltip({
            content: function () {
                return $(this).prop('title');
            },
            position: { my: ""left+15 center"", at: ""right center"" },
            open: function (event, ui) {
                if (typeof (event.originalEvent) === 'undefined') {
                    return false;
                }
                var $id = $(ui.tooltip).attr('id');
                $('div.ui-tooltip').not('#' + $id).remove();
            },
            close: function (event, ui) {
                ui.tooltip.hover(function () {
                        $(this).stop(true).fadeTo(400, 1);
                    },
                    function () {
                        $(this).fadeOut('400', function () {
                            $(this).remove();
                        });
                    });
            }
        }
        );
    });

    $(document).off('change', '#tteams tr input');
    $(document).on('change', '#tteams tr input', function () {
        setids();
    });

    function setids() {
        var ids = '';
        $('#tteams tr').each(function () {
            if ($(this).find('input').prop('checked')) {
                if (ids != '') ids += ',';
                ids += $(this).find('input').data('tid');
            }
        });
        $('#teams').val(ids);
    }

    $(document).on('change', '#authentication', function (ev) {
        if ($(""#protocol"").val() == 3) {
            ev.stopPropagation();
            $(this).prop(""checked"", true);
        }

        if ($(""#protocol"").val() == 4) {
            $('#graphEndpointIncomingAdd').val('1').trigger(""change"");
        }

        if ($(this).prop('checked')) {
            $('#tblauth input').prop('disabled', '');
            $('#addemailaccountfrm .togglePasswordMode').parent().show();
        }
        else {
            $('#tblauth input').prop('disabled', 'disabled');
            $('#addemailaccountfrm .togglePasswordMode').parent().hide();
        }
    });

    $(document).on('change', '#authentication2', function (ev) {
        if ($(""#protocol2"").val() == 2) {
            ev.stopPropagation();
            $(this).prop(""checked"", true);
        }

        if ($(""#protocol2"").val() == 3) {
            $('#graphEndpointOutgoingAdd').val('1').trigger(""change"");
        }

        if ($(this).prop('checked')) {
            $('#tblauth2 input').prop('disabled', '');
            $('#addemailaccountfrm .togglePasswordMode2').parent().show();
        }
        else {
            $('#tblauth2 input').prop('disabled', 'disabled');
            $('#addemailaccountfrm .togglePasswordMode2').parent().hide();
        }
    });

    $(document).off('keydown', '#SMTPserver, #SMTPport');
    $(document).on('keydown', '#SMTPserver, #SMTPport', function (e) {
        if (e.keyCode === 13) {
            e.preventDefault();
            e.stopPropagation();
            $(this).trigger('change');
        }
    });

    $(document).off('change', '#SMTPserver, #SMTPport');
    $(document).on('change', '#SMTPserver, #SMTPport', function () {
        if ($('#SMTPserver').val() == 'smtp.gmail.com' && $('#SMTPport').val() != '587') {
            window.addemailChangeTriggered = false;
            setTimeout(function () {
                if ($('#addemailaccountfrm').length > 0) {
                    $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').addClass(""ui-state-disabled"");
                    $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').prop(""disabled"", true);
                    window.addemailChangeTriggered = true;
                    CustomConfirmdialog('Gmail \'s SMTP server is supposed to be configured with port 587, do you want to revert back to this default port number?', function (data) {
                        if (data) {
                            $('#SMTPport').val('587');
                        }
                        $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').removeClass(""ui-state-disabled"");
                        $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').prop(""disabled"", false);
                    });
                }
            }, 500);
        }
        if ($('#SMTPserver').val() == 'smtp.gmail.com') $('#ssl2').prop('checked', true);
    });

    $(document).off('keydown', '#mailserver, #serverport');
    $(document).on('keydown', '#mailserver, #serverport', function (e) {
        if (e.keyCode === 13) {
            e.preventDefault();
            e.stopPropagation();
            $(this).trigger('change');
        }
    });

    $(document).off('change', '#mailserver, #serverport');
    $(document).on('change', '#mailserver, #serverport', function (e) {
        if ($('#mailserver').val() == 'imap.gmail.com' && $('#serverport').val() != '993') {
            window.addemailChangeTriggered = false;
            setTimeout(function () {
                if ($('#addemailaccountfrm').length > 0) {
                    $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').addClass(""ui-state-disabled"");
                    $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').prop(""disabled"", true);
                    window.addemailChangeTriggered = true;
                    CustomConfirmdialog('Gmail \'s IMAP server is supposed to be configured with port 993, do you want to revert back to this default port number?', function (data) {
                        if (data) {
                            $('#serverport').val('993');
                        }
                        $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').removeClass(""ui-state-disabled"");
                        $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').prop(""disabled"", false);
                    });
                }
            }, 500);
        }
        if ($('#mailserver').val().indexOf(""gmail"") != -1) {
            $('#gmaillesssecure').show();
            $('#inboxFoldersInfo').show();
        } else {
            $('#gmaillesssecure').hide();
            $('#inboxFoldersInfo').hide();
        }

        if ($(this).attr('id') === 'mailserver' && $('#mailserver').val().indexOf('gmail') > -1) {
            CustomAlert(""Access for less secure apps needs to be turned on when using Gmail.<br/>Please follow this link to make sure access is enabled:<br/> <a href='https://www.google.com/settings/security/lesssecureapps'>https://www.google.com/settings/security/lesssecureapps</a><br/><br/><img width='600' alt='' src='");
                // The prefix goes into the img src of the Gmail alert. That alert opens only when
                // the #mailserver field itself changed and its value contains 'gmail'. A port
                // change alone only shows or hides #gmaillesssecure and #inboxFoldersInfo.
                writer.Write(LS.General.PathPrefix());
                // Closes the alert call, then binds the preset menus. A click on
                // #standardconfigparent or #standardconfigparent2 toggles its list. Any other
                // click on the page hides both lists, because the document-wide handler spares
                // only the opener's own id. Choosing an incoming preset first hides #exchangeIMAP,
                // then sets #protocol and triggers its change before writing the host. The
                // protocol handler therefore swaps host names based on the old host, and the
                // preset then overwrites that host. data-id '1' picks protocol '2' and
                // imap.gmail.com, shows both Gmail hints and opens the app-password alert.
                writer.Write(@"images/gmailLessSecure.jpg'/>"", ""Info"", """");
        }
    });

    $(document).off('click', '#standardconfigparent');
    $(document).on('click', '#standardconfigparent', function (e) {
        e.preventDefault();
        $('#standardconfig').toggle('fast');
    });

    $(document).off('click', '#standardconfigparent2');
    $(document).on('click', '#standardconfigparent2', function (e) {
        e.preventDefault();
        $('#standardconfig2').toggle('fast');
    });

    $(document).on('click', function (e) {
        if (e.target.id != 'standardconfigparent') $('#standardconfig').hide();
        if (e.target.id != 'standardconfigparent2') $('#standardconfig2').hide();
    });

    $(document).off('click', '#standardconfig ul li');
    $(document).on('click', '#standardconfig ul li', function () {
        $('#exchangeIMAP').hide();

        switch ($(this).attr('data-id')) {
            case '1':
                $('#protocol').val('2').trigger(""change"");
                $('#mailserver').val('imap.gmail.com');
                $('#gmaillesssecure').show();
                $('#inboxFoldersInfo').show();
                CustomAlert(""When using Gmail, 2-Step Verification needs to be enabled and you need to use an app password.<br/>Please follow <a href='https://www.vendor.example/knowledgebase/gmail-configuration' target='_blank'>this link</a> to learn more.<br/><br/><img width='600' alt='' src='");
                // Same path prefix, for the app-password image in the Gmail incoming preset alert.
                writer.Write(LS.General.PathPrefix());
                // Ends the Gmail preset. data-id '3' and '6' set protocol '2' with the two Yahoo
                // IMAP hosts. '4' sets protocol '4', clears the host and forces
                // #graphEndpointIncomingAdd to '1' with a change event. '5' sets protocol '3',
                // clears the host and shows #exchangeIMAP. Any other data-id changes neither
                // protocol nor host. After every choice, #ssl becomes 2, the list hides, and
                // #authentication is clicked if it was unchecked, which runs its change handler.
                // The outgoing menu then follows the same pattern on #protocol2 and #SMTPserver.
                writer.Write(@"images/google-app-password.png'/>"", ""Info"", """");
                break;
            case '3':
                $('#protocol').val('2').trigger(""change"");
                $('#mailserver').val('imap.mail.yahoo.com');
                $('#gmaillesssecure').hide();
                $('#inboxFoldersInfo').show();
                break;
            case '4':
                $('#protocol').val('4').trigger(""change"");
                $('#mailserver').val('');
                $('#gmaillesssecure').hide();
                $('#inboxFoldersInfo').show();
                $('#graphEndpointIncomingAdd').val('1').trigger(""change"");
                break;
            case '5':
                $('#protocol').val('3').trigger(""change"");
                $('#mailserver').val('');
                $('#gmaillesssecure').hide();
                $('#exchangeIMAP').show();
                break;
            case '6':
                $('#protocol').val('2').trigger(""change"");
                $('#mailserver').val('plus.imap.mail.yahoo.com');
                $('#gmaillesssecure').hide();
                $('#inboxFoldersInfo').show();
                break;
        }
        $('#ssl').val(2);
        $('#standardconfig').hide();
        if (!$('#authentication').prop('checked')) $('#authentication').trigger('click');
    });

    $(document).off('click', '#standardconfig2 ul li');
    $(document).on('click', '#standardconfig2 ul li', function () {
        $('#exchangeSMTP').hide();

        switch ($(this).attr('data-id')) {
        case '1':
            $('#protocol2').val('1').trigger(""change"");
            $('#SMTPserver').val('smtp.gmail.com');
            $('#SMTPport').val('587');
                CustomAlert(""When using Gmail, 2-Step Verification needs to be enabled and you need to use an app password.<br/>Please follow <a href='https://www.vendor.example/knowledgebase/gmail-configuration' target='_blank'>this link</a> to learn more.<br/><br/><img width='600' alt='' src='");
                // Path prefix for the app-password image in the Gmail outgoing preset, which also
                // fixes #SMTPport at 587.
                writer.Write(LS.General.PathPrefix());
                // The outgoing presets end with #ssl2 set to 1 and #authentication2 clicked on.
                // The #protocol handler shows .extraimapconfig for any value but '1', then sets
                // the visible rows by value. '1' and '2' swap known hosts between their pop and
                // imap forms and set port 995 or 993. '3' hides security and port and forces
                // #authentication on. '4' shows only the .msGraph rows. Example: imap.gmail.com
                // switched to '1' becomes pop.gmail.com on 995; an unknown host keeps its name and
                // only the port changes. #protocol2 does the same with three values, and '2'
                // forces #authentication2 on.
                writer.Write(@"images/google-app-password.png'/>"", ""Info"", """");
            break;
        case '3':
            $('#protocol2').val('1').trigger(""change"");
            $('#SMTPserver').val('smtp.mail.yahoo.com');
            $('#SMTPport').val('587');
            break;
        case '4':
            $('#protocol2').val('3').trigger(""change"");
            $('#SMTPserver').val('');
            break;
        case '5':
            $('#protocol2').val('2').trigger(""change"");
            $('#SMTPserver').val('');
            $('#exchangeSMTP').show();
            break;
        case '6':
            $('#protocol2').val('1').trigger(""change"");
            $('#SMTPserver').val('plus.smtp.mail.yahoo.com');
            $('#SMTPport').val('587');
            break;
        }
        $('#ssl2').val(1);
        $('#standardconfig2').hide();
        if (!$('#authentication2').prop('checked')) $('#authentication2').trigger('click');
    });

    $(document).off('change', '#protocol');
    $(document).on('change', '#protocol', function () {
        if ($(this).val() != '1') $('.extraimapconfig').show();
        else $('.extraimapconfig').hide();
        switch ($(this).val()) {
            case ""1"":
                $('.msGraphIncomingRow').hide();
                $('.msGraphEndpointRow').hide();
                $('#securityRow').show();
                $('#serverport').show();
                $('#incomingMailServerRow').show();
                $('.basicAuthenticationIncomingRow').show();
                $('#graphTooltipIncoming').hide();
                switch ($('#mailserver').val()) {
                case 'imap.gmail.com':
                    $('#mailserver').val('pop.gmail.com');
                    break;
                case 'imap-mail.outlook.com':
                    $('#mailserver').val('pop3.live.com');
                    break;
                case 'imap.mail.yahoo.com':
                    $('#mailserver').val('pop.mail.yahoo.com');
                    break;
                case 'plus.imap.mail.yahoo.com':
                    $('#mailserver').val('plus.pop.mail.yahoo.com');
                    break;
                }
                $('#serverport').val('995');
                break;
            case ""2"":
                $('.msGraphIncomingRow').hide();
                $('.msGraphEndpointRow').hide();
                $('#securityRow').show();
                $('#serverport').show();
                $('#incomingMailServerRow').show();
                $('.basicAuthenticationIncomingRow').show();
                $('#graphTooltipIncoming').hide();
                switch ($('#mailserver').val()) {
                case 'pop.gmail.com':
                    $('#mailserver').val('imap.gmail.com');
                    break;
                case 'pop3.live.com':
                    $('#mailserver').val('imap-mail.outlook.com');
                    break;
                case 'pop.mail.yahoo.com':
                    $('#mailserver').val('imap.mail.yahoo.com');
                    break;
                case 'plus.pop.mail.yahoo.com':
                    $('#mailserver').val('plus.imap.mail.yahoo.com');
                    break;
                }
                $('#serverport').val('993');
                break;
            case ""3"":
                $('#incomingMailServerRow').show();
                $('.basicAuthenticationIncomingRow').show();
                $('.msGraphIncomingRow').hide();
                $('.msGraphEndpointRow').hide();
                $('#securityRow').hide();
                $('#serverport').hide();
                $('#graphTooltipIncoming').hide();
                $('#authentication').prop(""checked"", true);
                $('#authentication').trigger(""change"");
                break;
            case ""4"":
                $('#incomingMailServerRow').hide();
                $('#securityRow').hide();
                $('.basicAuthenticationIncomingRow').hide();
                $('.msGraphIncomingRow').show();
                $('.msGraphEndpointRow').show();
                $('#graphTooltipIncoming').show();
                break;
        }
    });

    $(document).off('change', '#protocol2');
    $(document).on('change', '#protocol2', function () {
        switch ($(this).val()) {
            case ""1"":
                $('.msGraphOutgoingRow').hide();
                $('.basicAuthenticationOutgoingRow').show();
                $('#smtpServerRow').show();
                $('#securityRow2').show();
                $('#SMTPport').show();
                $('#graphTooltipOutgoing').hide();
                $('.msGraphEndpointOutgoingRow').hide();
                break;
            case ""2"":
                $('#securityRow2').hide();
                $('#SMTPport').hide();
                $('#smtpServerRow').show();
                $('.msGraphOutgoingRow').hide();
                $('.basicAuthenticationOutgoingRow').show();
                $('#graphTooltipOutgoing').hide();
                $('#authentication2').prop(""checked"", true).trigger(""change"");
                $('.msGraphEndpointOutgoingRow').hide();
                break;
            case ""3"":
                $('.msGraphOutgoingRow').show();
                $('.basicAuthenticationOutgoingRow').hide();
                $('#securityRow2').hide();
                $('#smtpServerRow').hide();
                $('#graphTooltipOutgoing').show();
                $('.msGraphEndpointOutgoingRow').show();
                break;
        }
    });

    $(document).off('click', '#addalias');
    $(document).on('click', '#addalias', function (e) {
        e.preventDefault();
        var aliasteller = parseInt($('#aliasteller').val()) + 1;
        $('#aliasteller').val(aliasteller);
        var clone = $('#aliasestable tbody tr:first-child').clone();
        clone.find('input').val('');
        clone.find('input').removeAttr('value');
        clone.find('input.emaildisplayname').attr('name', 'aliasemailname' + aliasteller).attr('id', 'aliasemailname' + aliasteller);
        clone.find('input.email').attr('name', 'aliasemail' + aliasteller).attr('id', 'aliasemail' + aliasteller);
        clone.append('<td><a href=""#"" class=""delalias""><img alt="""" src=""");
                // Path prefix for the minus icon added to each new alias row. The .delalias link
                // in that icon removes its own row.
                writer.Write(LS.General.PathPrefix());
                // Each alias row is a copy of the first row of #aliasestable with its inputs
                // emptied. It is named from the counter #aliasteller: with the counter at 2, the
                // new inputs become aliasemailname3 and aliasemail3. The counter only grows, so
                // numbers freed by deleted rows are not reused. Alias inputs get the 'required'
                // class while filled and lose it when emptied. Each password toggle replaces its
                // input with a new one of the other type. The value is carried over with
                // apostrophes turned into &#39;, and a '*****' value is dropped when revealing.
                // The tab click handler starts at the end of this write.
                writer.Write(@"images/minus.png"" align=""absbottom"" width=""10"" height=""10""/></a></td>');
        $('#aliasestable').append(clone);
    });
    $(document).off('keyup', '#aliasestable input');
    $(document).on('keyup', '#aliasestable input', function () {
        if ($(this).val() === '') $(this).removeClass('required');
        else $(this).addClass('required');
    });
    $(document).off('click', '.delalias');
    $(document).on('click', '.delalias', function(e) {
        e.preventDefault();
        $(this).closest('tr').remove();
        $('#aliasesul li:first-child input').trigger('keyup');
    });

    $(""#addemailaccountfrm .togglePasswordMode"").change(function (event) {
        var id = ""password"";
        var text = $(""#"" + id).val().replace(/\'/g, '&#39;');
        if ($(""#"" + id).prop(""type"") == ""password"") {
            if (text == ""*****"") text = """";
            $(""#"" + id).after('<input type=""text""  id=""password"" name=""password"" value=""' + text + '"" spellcheck=""false"" autocomplete=""off"" required/>');
            $(""#"" + id).remove();
        } else if ($(""#"" + id).prop(""type"") == ""text"") {
            $(""#"" + id).after('<input type=""password""  id=""password"" name=""password"" value=""' + text + '"" spellcheck=""false"" autocomplete=""off"" required/>');
            $(""#"" + id).remove();
        } else {
            CustomAlert(""error showing/hiding password"", ""Error"", ""error"");
        }
    });

    $(""#addemailaccountfrm .togglePasswordMode2"").change(function (event) {
        var id = ""password2"";
        var text = $(""#"" + id).val().replace(/\'/g, '&#39;');
        if ($(""#"" + id).prop(""type"") == ""password"") {
            if (text == ""*****"") text = """";
            $(""#"" + id).after('<input type=""text""  id=""password2"" name=""password2"" value=""' + text + '"" spellcheck=""false"" autocomplete=""off"" required/>');
            $(""#"" + id).remove();
        } else if ($(""#"" + id).prop(""type"") == ""text"") {
            $(""#"" + id).after('<input type=""password""  id=""password2"" name=""password2"" value=""' + text + '"" spellcheck=""false"" autocomplete=""off"" required/>');
            $(""#"" + id).remove();
        } else {
            CustomAlert(""error showing/hiding password"", ""Error"", ""error"");
        }
    });

    $(""#addemailaccountfrm .togglePasswordModeMsGraph"").change(function (event) {
        var id = $(this).attr(""id"") == ""togglepassword"" ? ""clientSecretIncoming"" : ""clientSecretOutgoing"";
        var text = $(""#"" + id).val().replace(/\'/g, '&#39;');
        if ($(""#"" + id).prop(""type"") == ""password"") {
            if (text == ""*****"") text = """";
            $(""#"" + id).after('<input type=""text""  id=""' + id + '"" name=""' + id + '"" value=""' + text + '"" spellcheck=""false"" autocomplete=""off"" required/>');
            $(""#"" + id).remove();
        } else if ($(""#"" + id).prop(""type"") == ""text"") {
            $(""#"" + id).after('<input type=""password""  id=""' + id + '"" name=""' + id + '"" value=""' + text + '"" spellcheck=""false"" autocomplete=""off"" required/>');
            $(""#"" + id).remove();
        } else {
            CustomAlert(""error showing/hiding password"", ""Error"", ""error"");
        }
    });

    $(document).on('click', '#addemailaccountfrm .selectedtab', function (e) {
        e.preventDefault();
    });

    $(document).on('click', '#addemailaccountfrm .unselectedtab', function (e) {
        e.preventDefault();

        var selectedTab = $('#addemailaccountfrm div.selectedtab');

        ");
                // Light mode swaps tab artwork by image file. Dark mode only moves a class, so the
                // server writes one of the two scripts.
                if (!LS.User.Current().DarkMode)
                {
                    // The tab being left gets the tabl, tabback and tabr images, and the clicked
                    // tab gets the w-suffixed set. Each path is prefixed on its own, so the prefix
                    // is written six times.
                    writer.Write(@"
            selectedTab.find('div:first-child img').attr('src', '");
                    // Prefix for the first-child image of the tab being left.
                    writer.Write(LS.General.PathPrefix());
                    writer.Write(@"images/tabl.png');
            selectedTab.find('div:nth-child(2)').css({ 'background-image': 'url(");
                    // Prefix for the background image of the middle div of the tab being left.
                    writer.Write(LS.General.PathPrefix());
                    writer.Write(@"images/tabback.png)' });
            selectedTab.find('div:nth-child(3) img').attr('src', '");
                    // Prefix for the third image of the tab being left.
                    writer.Write(LS.General.PathPrefix());
                    writer.Write(@"images/tabr.png');

            $(this).find('div:first-child img').attr('src', '");
                    // Prefix for the first-child image of the clicked tab, w-suffixed set.
                    writer.Write(LS.General.PathPrefix());
                    writer.Write(@"images/tablw.png');
            $(this).find('div:nth-child(2)').css({ 'background-image': 'url(");
                    // Prefix for the middle-div background of the clicked tab.
                    writer.Write(LS.General.PathPrefix());
                    writer.Write(@"images/tabbackw.png)' });
            $(this).find('div:nth-child(3) img').attr('src', '");
                    // Prefix for the third image of the clicked tab.
                    writer.Write(LS.General.PathPrefix());
                    writer.Write(@"images/tabrw.png');
        ");
                }
                else
                {
                    // Dark mode moves only the active-dark-tab class from the old tab's inner divs
                    // to the new tab's.
                    writer.Write(@"
            selectedTab.find('> div').removeClass('active-dark-tab');
            $(this).find('> div').addClass('active-dark-tab');
        ");
                }
                // Both paths then swap the selectedtab and unselectedtab classes. The old tab
                // becomes clickable again, and clicks on the active tab are swallowed by its
                // preventDefault handler. Every .emailacctabdiv panel is moved to left -9999px,
                // and only the one whose id is the tab id plus 'div' comes back. For example, tab
                // emailacctab2 shows #emailacctab2div. When checked, #noincomingmail and
                // #nooutgoingmail slide their data sections up in 300 ms and show a notice.
                // Unchecking hides the notice and slides the data back down in 500 ms.
                writer.Write(@"

        selectedTab.attr('class', 'unselectedtab');
        $(this).attr('class', 'selectedtab');

        $('.emailacctabdiv').css({ 'position': 'absolute', 'left': '-9999px' });
        $('#' + $(this).attr('id') + 'div').css({ 'position': 'relative', 'left': '0px' });
    });

    $(document).off('change', '#noincomingmail');
    $(document).on('change', '#noincomingmail', function () {
        if ($(this).prop('checked')) {
            $('#incomingmaildata').slideUp(300);
            $('#noincomingmailmsg').show();
        }
        else {
            $('#noincomingmailmsg').hide();
            $('#incomingmaildata').slideDown(500);
        }
    });

    $(document).off('change', '#nooutgoingmail');
    $(document).on('change', '#nooutgoingmail', function () {
        if ($(this).prop('checked')) {
            $('#outgoingmaildata').slideUp(300);
            $('#nooutgoingmailmsg').show();
        }
        else {
            $('#nooutgoingmailmsg').hide();
            $('#outgoingmaildata').slideDown(500);
        }
    });

    $(document).off('', '#nooutgoingmail');
    $(document).on('change', '#nooutgoingmail', function () {
        if ($(this).prop('checked')) {
            $('#outgoingmaildata').slideUp(300);
            $('#nooutgoingmailmsg').show();
        }
        else {
            $('#nooutgoingmailmsg').hide();
            $('#outgoingmaildata').slideDown(500);
        }
    });
    
</script>
    ");
                // Renders the container's child at index 0 after the script. Team checkboxes in
                // #tteams, handled by a document-delegated handler above, feed #teams as a comma
                // list of their data-tid values. For example, rows with tid 4 and 9 checked give
                // '4,9'.
                parameterContainer.Controls[0].RenderControl(writer);
                writer.Write("\r\n");
            }
            else if (!IsPostBack && Request["action"] == "editemailaccount")
            {
                // Edit-account dialog. It uses the same layout as the add branch, with numbered
                // ids (protocol3 and protocol4, mailserver2, SMTPserver2, authentication3 and
                // authentication4, password3 and password4), scoped to #Form2. Its flag is
                // window.editemailChangeTriggered. The extra #aliasesul rules give the alias list
                // a fixed 300px column.
                writer.Write(@"

<style type=""text/css"">
    #standardconfig, #standardconfig2 {
        display: none;
        position: absolute;
        left: 0px;
        top: -15px;
        background-color: var(--surface-raised);
        ");
                // Same server-side shadow choice by DarkMode as in the add branch.
                if (LS.User.Current().DarkMode)
                {
                    writer.Write(@"
            box-shadow: 1px 5px 5px var(--global-dark-30);
        ");
                }
                else
                {
                    writer.Write(@"
            box-shadow: 1px 5px 5px #aaa;
        ");
                }
                // This write repeats the fake OK button and the Gmail port checks for the numbered
                // fields. .graphTooltip tooltips take their text from the title. Tooltips not
                // opened by a real event return false. Opening one removes any other open tooltip.
                // A closed tooltip stays hoverable until the pointer leaves, then fades out and is
                // removed. #authentication3 is pinned on while #protocol3 is 3, and
                // #authentication4 while #protocol4 is 2. A change to smtp.gmail.com ticks #ssl4.
                // Editing #mailserver2 to a gmail host shows the app-password alert, not the
                // less-secure-apps alert the add branch shows.
                writer.Write(@"
        padding: 5px;
        border: 1px solid rgb(223, 223, 223);
        border-color: var(--border-muted);
    }
    #standardconfig ul li, #standardconfig2 ul li
    {
        padding: 5px;
        cursor: pointer;
    }
    #standardconfig ul li:hover, #standardconfig2 ul li:hover
    {
        background-color: var(--surface-sunken-alt);
    }
    #aliasesul {
        width: 300px;
        float: left;
    }
    #aliasesul li {
        float: none;
        width: 295px;
    }
    #DialogLoader {
        padding: 0px;
        position: initial;
    }
    .delalias {
        float: left;
        margin-left: 5px;
        margin-top: -2px;
    }
    #Form2 a
    {
        text-decoration: none;
    }
    .padding-top-8 {
        padding-top: 8px;
    }

    .graphTooltip {
        margin: 3px 5px;
    }

    #selectserverd a {
        color: #0084B4 !important;
    }
</style>

<script type=""text/javascript"">

    $(document).ready(function () {
        window.editemailChangeTriggered = true;
        var fakeOKbtn = $('.ui-dialog-buttonset #dialogOK').clone();
        fakeOKbtn.attr('id', 'fakeOKbtn');
        $('.ui-dialog-buttonset').prepend(fakeOKbtn);
        $('.ui-dialog-buttonset #dialogOK').hide();

        $(document).on('click', '.ui-dialog-buttonset #fakeOKbtn', function () {
            if (window.editemailChangeTriggered) {
                $('.ui-dialog-buttonset #fakeOKbtn').hide();
                $('.ui-dialog-buttonset #dialogOK').show().trigger('click');
                $('.ui-dialog-buttonset #fakeOKbtn').show();
                $('.ui-dialog-buttonset #dialogOK').hide();
            }
        });

        $("".graphTooltip"").tooltip({
                content: function () {
                    return $(this).prop('title');
                },
                position: { my: ""left+15 center"", at: ""right center"" },
                open: function (event, ui) {
                    if (typeof (event.originalEvent) === 'undefined') {
                        return false;
                    }
                    var $id = $(ui.tooltip).attr('id');
                    $('div.ui-tooltip').not('#' + $id).remove();
                },
                close: function (event, ui) {
                    ui.tooltip.hover(function () {
                            $(this).stop(true).fadeTo(400, 1);
                        },
                        function () {
                            $(this).fadeOut('400', function () {
                                $(this).remove();
                            });
                        });
                }
            }
        );
    });

    $(document).off('change', '#tteams tr input');
    $(document).on('change', '#tteams tr input', function () {
        setids();
    });

    function setids() {
        var ids = '';
        $('#tteams tr').each(function () {
            if ($(this).find('input').prop('checked')) {
                if (ids != '') ids += ',';
                ids += $(this).find('input').data('tid');
            }
        });
        $('#teams').val(ids);
    }

    $(document).on('change', '#authentication3', function (ev) {
        if ($(""#protocol3"").val() == 3) {
            ev.stopPropagation();
            $(this).prop(""checked"", true);
        }

        if ($(""#protocol3"").val() == 4) {
            $('#graphEndpointIncomingEdit').val('1').trigger(""change"");
        }

        if ($(this).prop('checked')) {
            $('#tblauth3 input').prop('disabled', '');
            $('#Form2 .togglePasswordMode3').parent().show();
        }
        else {
            $('#tblauth3 input').prop('disabled', 'disabled');
            $('#Form2 .togglePasswordMode3').parent().hide();
        }
    });

    $(document).on('change', '#authentication4', function (ev) {
        if ($(""#protocol4"").val() == 2) {
            ev.stopPropagation();
            $(this).prop(""checked"", true);
        }

        if ($(""#protocol4"").val() == 4) {
            $('#graphEndpointOutgoingEdit').val('1').trigger(""change"");
        }
        if ($(this).prop('checked')) {
            $('#tblauth4 input').prop('disabled', '');
            $('#Form2 .togglePasswordMode4').parent().show();
        }
        else {
            $('#tblauth4 input').prop('disabled', 'disabled');
            $('#Form2 .togglePasswordMode4').parent().hide();
        }

    });

    $(document).off('keydown', '#SMTPserver2, #SMTPport2');
    $(document).on('keydown', '#SMTPserver2, #SMTPport2', function (e) {
        if (e.keyCode === 13) {
            e.preventDefault();
            e.stopPropagation();
            $(this).trigger('change');
        }
    });

    $(document).off('change', '#SMTPserver2, #SMTPport2');
    $(document).on('change', '#SMTPserver2, #SMTPport2', function () {
        if ($('#SMTPserver2').val() == 'smtp.gmail.com' && $('#SMTPport2').val() != '587') {
            window.editemailChangeTriggered = false;
            setTimeout(function () {
                if ($('#Form2').length > 0) {
                    $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').addClass(""ui-state-disabled"");
                    $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').prop(""disabled"", true);
                    window.editemailChangeTriggered = true;
                    CustomConfirmdialog('Gmail \'s SMTP server is supposed to be configured with port 587, do you want to revert back to this default port number?', function (data) {
                        if (data) {
                            $('#SMTPport2').val('587');
                        }
                        $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').removeClass(""ui-state-disabled"");
                        $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').prop(""disabled"", false);
                    });
                }
            }, 500);
        }
        if ($('#SMTPserver2').val() == 'smtp.gmail.com') $('#ssl4').prop('checked', true);
    });

    $(document).off('keydown', '#mailserver2, #serverport2');
    $(document).on('keydown', '#mailserver2, #serverport2', function (e) {
        if (e.keyCode === 13) {
            e.preventDefault();
            e.stopPropagation();
            $(this).trigger('change');
        }
    });

    $(document).off('change', '#mailserver2, #serverport2');
    $(document).on('change', '#mailserver2, #serverport2', function () {
        if ($('#mailserver2').val() == 'imap.gmail.com' && $('#serverport2').val() != '993') {
            window.editemailChangeTriggered = false;
            setTimeout(function () {
                if ($('#Form2').length > 0) {
                    $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').addClass(""ui-state-disabled"");
                    $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').prop(""disabled"", true);
                    window.editemailChangeTriggered = true;
                    CustomConfirmdialog('Gmail \'s IMAP server is supposed to be configured with port 993, do you want to revert back to this default port number?', function (data) {
                        if (data) {
                            $('#serverport2').val('993');
                        }
                        $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').removeClass(""ui-state-disabled"");
                        $('#DialogLoader').parent().find('.ui-dialog-buttonset').children('#dialogOK').prop(""disabled"", false);
                    });
                }
            }, 500);
        }
        if($('#mailserver2').val().indexOf(""gmail"") != -1) {
            $('#gmaillesssecure').show();
            $('#inboxFoldersInfo').show();
        } else {
            $('#gmaillesssecure').hide();
            $('#inboxFoldersInfo').hide();
        }

        if($(this).attr('id') === 'mailserver2' && $('#mailserver2').val().indexOf('gmail') > -1) {
            CustomAlert(""When using Gmail, 2-Step Verification needs to be enabled and you need to use an app password.<br/>Please follow <a href='https://www.vendor.example/knowledgebase/gmail-configuration' target='_blank'>this link</a> to learn more.<br/><br/><img width='600' alt='' src='");
                // Path prefix for the app-password image shown when an edited incoming host
                // contains 'gmail'.
                writer.Write(LS.General.PathPrefix());
                // After the alert come the same preset menus as in the add branch. The menu ids
                // #standardconfig and #standardconfig2 are shared with that branch. Each on() here
                // is preceded by an off() on the same event and selector, so only the handlers of
                // the dialog rendered last stay bound. Incoming presets here hide
                // #exchangeIMAPedit first. The Gmail choice sets #protocol3 to '2' and
                // #mailserver2 to imap.gmail.com, then shows both Gmail hints.
                writer.Write(@"images/google-app-password.png'/>"", ""Info"", """");;
        }
    });

    $(document).off('click', '#standardconfigparent');
    $(document).on('click', '#standardconfigparent', function (e) {
        e.preventDefault();
        $('#standardconfig').toggle('fast');
    });
    $(document).off('click', '#standardconfigparent2');
    $(document).on('click', '#standardconfigparent2', function (e) {
        e.preventDefault();
        $('#standardconfig2').toggle('fast');
    });

    $(document).on('click', function (e) {
        if (e.target.id != 'standardconfigparent') $('#standardconfig').hide();
        if (e.target.id != 'standardconfigparent2') $('#standardconfig2').hide();
    });

    $(document).off('click', '#standardconfig ul li');
    $(document).on('click', '#standardconfig ul li', function () {
        $('#exchangeIMAPedit').hide();

        switch ($(this).attr('data-id')) {
        case '1':
            $('#protocol3').val('2').trigger(""change"");
            $('#mailserver2').val('imap.gmail.com');
            $('#gmaillesssecure').show();
            $('#inboxFoldersInfo').show();
                CustomAlert(""When using Gmail, 2-Step Verification needs to be enabled and you need to use an app password.<br/>Please follow <a href='https://www.vendor.example/knowledgebase/gmail-configuration' target='_blank'>this link</a> to learn more.<br/><br/><img width='600' alt='' src='");
                // Path prefix for the app-password image in the Gmail incoming edit preset.
                writer.Write(LS.General.PathPrefix());
                // In the rest of the edit presets, the Yahoo choices '3' and '6' hide
                // #inboxFoldersInfo, while the add branch shows it. '4' switches #protocol3 to '4'
                // and clears the host without touching the endpoint field. '5' sets protocol '3'
                // and shows #exchangeIMAPedit. After each choice, #ssl3 is set to 2, the list
                // hides and #authentication3 is clicked on if needed.
                writer.Write(@"images/google-app-password.png'/>"", ""Info"", """");
            break;
        case '3':
            $('#protocol3').val('2').trigger(""change"");
            $('#mailserver2').val('imap.mail.yahoo.com');
            $('#gmaillesssecure').hide();
            $('#inboxFoldersInfo').hide();
            break;
        case '4':
            $('#protocol3').val('4').trigger(""change"");
            $('#mailserver2').val('');
            $('#gmaillesssecure').hide();
            $('#inboxFoldersInfo').show();
            break;
        case '5':
            $('#protocol3').val('3').trigger(""change"");
            $('#mailserver2').val('');
            $('#exchangeIMAPedit').show();
            $('#gmaillesssecure').hide();
            break;
        case '6':
            $('#protocol3').val('2').trigger(""change"");
            $('#mailserver2').val('plus.imap.mail.yahoo.com');
            $('#gmaillesssecure').hide();
            $('#inboxFoldersInfo').hide();
            break;
        }
        $('#ssl3').val(2);
        $('#standardconfig').hide();
        if (!$('#authentication3').prop('checked')) $('#authentication3').trigger('click');
    });

    $(document).off('click', '#standardconfig2 ul li');
    $(document).on('click', '#standardconfig2 ul li', function () {
        $('#exchangeSMTPedit').hide();

        switch ($(this).attr('data-id')) {
        case '1':
            $('#protocol4').val('1').trigger(""change"");
            $('#SMTPserver2').val('smtp.gmail.com');
            $('#SMTPport2').val('587');
                CustomAlert(""When using Gmail, 2-Step Verification needs to be enabled and you need to use an app password.<br/>Please follow <a href='https://www.vendor.example/knowledgebase/gmail-configuration' target='_blank'>this link</a> to learn more.<br/><br/><img width='600' alt='' src='");
                // Path prefix for the app-password image in the Gmail outgoing edit preset, which
                // also sets #SMTPport2 to 587.
                writer.Write(LS.General.PathPrefix());
                // Outgoing presets end with #ssl4 set to 1 and #authentication4 clicked on.
                // #protocol3 places .extraimapconfig per case: '1' hides it and the other values
                // show it. '4' also hides #serverport2. Host swapping and the 995 and 993 ports
                // match the add branch, applied to #mailserver2 and #serverport2. #protocol4 '3'
                // hides #SMTPport2 along with the SMTP server and security rows. '2' forces
                // #authentication4 on. Alias rows use the same #aliasteller counter scheme as in
                // the add branch.
                writer.Write(@"images/google-app-password.png'/>"", ""Info"", """");
            break;
        case '3':
            $('#protocol4').val('1').trigger(""change"");
            $('#SMTPserver2').val('smtp.mail.yahoo.com');
            $('#SMTPport2').val('587');
            break;
        case '4':
            $('#protocol4').val('3').trigger(""change"");
            $('#SMTPserver2').val('');
            break;
        case '5':
            $('#protocol4').val('2').trigger(""change"");
            $('#SMTPserver2').val('');
            $('#exchangeSMTPedit').show();
            break;
        case '6':
            $('#protocol4').val('1').trigger(""change"");
            $('#SMTPserver2').val('plus.smtp.mail.yahoo.com');
            $('#SMTPport2').val('587');
            break;
        }
        $('#ssl4').val(1);
        $('#standardconfig2').hide();
        if (!$('#authentication4').prop('checked')) $('#authentication4').trigger('click');
    });

    $(document).off('change', '#protocol3');
    $(document).on('change', '#protocol3', function () {
        switch ($(this).val()) {
            case ""1"":
                $('.msGraphIncomingRow').hide();
                $('.msGraphEndpointRow').hide();
                $('.extraimapconfig').hide();
                $('#incomingMailServerRow').show();
                $('#securityRow3').show();
                $('#serverport2').show();
                $('.basicAuthenticationIncomingRow').show();
                $('#graphTooltipIncoming').hide();
                switch ($('#mailserver2').val()) {
                case 'imap.gmail.com':
                    $('#mailserver2').val('pop.gmail.com');
                    break;
                case 'imap-mail.outlook.com':
                    $('#mailserver2').val('pop3.live.com');
                    break;
                case 'imap.mail.yahoo.com':
                    $('#mailserver2').val('pop.mail.yahoo.com');
                    break;
                case 'plus.imap.mail.yahoo.com':
                    $('#mailserver2').val('plus.pop.mail.yahoo.com');
                    break;
                }
                $('#serverport2').val('995');
                break;
            case ""2"":
                $('.msGraphIncomingRow').hide();
                $('.msGraphEndpointRow').hide();
                $('#incomingMailServerRow').show();
                $('#securityRow3').show();
                $('#serverport2').show();
                $('.basicAuthenticationIncomingRow').show();
                $('.extraimapconfig').show();
                $('#graphTooltipIncoming').hide();
                switch ($('#mailserver2').val()) {
                case 'pop.gmail.com':
                    $('#mailserver2').val('imap.gmail.com');
                    break;
                case 'pop3.live.com':
                    $('#mailserver2').val('imap-mail.outlook.com');
                    break;
                case 'pop.mail.yahoo.com':
                    $('#mailserver2').val('imap.mail.yahoo.com');
                    break;
                case 'plus.pop.mail.yahoo.com':
                    $('#mailserver2').val('plus.imap.mail.yahoo.com');
                    break;
                }
                $('#serverport2').val('993');
                break;
            case ""3"":
                $('.msGraphIncomingRow').hide();
                $('.msGraphEndpointRow').hide();
                $('#securityRow3').hide();
                $('#serverport2').hide();
                $('#incomingMailServerRow').show();
                $('.extraimapconfig').show();
                $('.basicAuthenticationIncomingRow').show();
                $('#authentication3').prop(""checked"", true).trigger(""change"");
                $('#graphTooltipIncoming').hide();
                break;
            case ""4"":
                $('.extraimapconfig').show();
                $('#serverport2').hide();
                $('#incomingMailServerRow').hide();
                $('#securityRow3').hide();
                $('.basicAuthenticationIncomingRow').hide();
                $('.msGraphIncomingRow').show();
                $('.msGraphEndpointRow').show();
                $('#graphTooltipIncoming').show();
                break;
        }
    });

    $(document).off('change', '#protocol4');
    $(document).on('change', '#protocol4', function () {
        switch ($(this).val()) {
            case ""1"":
                $('.msGraphOutgoingRow').hide();
                $('#smtpServerRow').show();
                $('#securityRow4').show();
                $('#SMTPport2').show();
                $('.basicAuthenticationOutgoingRow').show();
                $('#graphTooltipOutgoing').hide();
                $('.msGraphEndpointOutgoingRow').hide();
                break;
            case ""2"":
                $('.msGraphOutgoingRow').hide();
                $('#securityRow4').hide();
                $('#SMTPport2').hide();
                $('#smtpServerRow').show();
                $('.basicAuthenticationOutgoingRow').show();
                $('#authentication4').prop(""checked"", true).trigger(""change"");
                $('#graphTooltipOutgoing').hide();
                $('.msGraphEndpointOutgoingRow').hide();
                break;
            case ""3"":
                $('.basicAuthenticationOutgoingRow').hide();
                $('#securityRow4').hide();
                $('#smtpServerRow').hide();
                $('#SMTPport2').hide();
                $('.msGraphOutgoingRow').show();
                $('#graphTooltipOutgoing').show();
                $('.msGraphEndpointOutgoingRow').show();
                break;
        }
    });

    $(document).off('click', '#addalias');
    $(document).on('click', '#addalias', function (e) {
        e.preventDefault();
        var aliasteller = parseInt($('#aliasteller').val()) + 1;
        $('#aliasteller').val(aliasteller);
        var clone = $('#aliasestable tbody tr:first-child').clone();
        clone.find('input').val('');
        clone.find('input').removeAttr('value');
        clone.find('input.emaildisplayname').attr('name', 'aliasemailname' + aliasteller).attr('id', 'aliasemailname' + aliasteller);
        clone.find('input.email').attr('name', 'aliasemail' + aliasteller).attr('id', 'aliasemail' + aliasteller);
        clone.append('<td><a href=""#"" class=""delalias""><img alt="""" src=""");
                // Path prefix for the minus icon on each new alias row in the edit dialog.
                writer.Write(LS.General.PathPrefix());
                // The password toggles for password3 and password4 behave like the add form's. The
                // client-secret toggle picks clientSecretIncoming when its own id is
                // 'togglepassword' and clientSecretOutgoing otherwise. The replacement input keeps
                // the same id and name, so it is still the field posted with the form. Tab clicks
                // are scoped to #Form2 here.
                writer.Write(@"images/minus.png"" align=""absbottom"" width=""10"" height=""10""/></a></td>');
        $('#aliasestable').append(clone);
    });
    $(document).off('keyup', '#aliasestable input');
    $(document).on('keyup', '#aliasestable input', function () {
        if ($(this).val() === '') $(this).removeClass('required');
        else $(this).addClass('required');
    });
    $(document).off('click', '.delalias');
    $(document).on('click', '.delalias', function (e) {
        e.preventDefault();
        $(this).closest('tr').remove();
        $('#aliasesul li:first-child input').trigger('keyup');
    });

    $(""#Form2 .togglePasswordMode3"").change(function (event) {
        var id = ""password3"";
        var text = $(""#"" + id).val().replace(/\'/g, '&#39;');
        if ($(""#"" + id).prop(""type"") == ""password"") {
            if (text == ""*****"") text = """";
            $(""#"" + id).after('<input type=""text""  id=""password3"" name=""password3"" value=""' + text + '"" spellcheck=""false"" autocomplete=""off"" required/>');
            $(""#"" + id).remove();
        } else if ($(""#"" + id).prop(""type"") == ""text"") {
            $(""#"" + id).after('<input type=""password""  id=""password3"" name=""password3"" value=""' + text + '"" spellcheck=""false"" autocomplete=""off"" required/>');
            $(""#"" + id).remove();
        } else {
            CustomAlert(""error showing/hiding password"", ""Error"", ""error"");
        }
    });

    $(""#Form2 .togglePasswordMode4"").change(function (event) {
        var id = ""password4"";
        var text = $(""#"" + id).val().replace(/\'/g, '&#39;');
        if ($(""#"" + id).prop(""type"") == ""password"") {
            if (text == ""*****"") text = """";
            $(""#"" + id).after('<input type=""text""  id=""password4"" name=""password4"" value=""' + text + '"" spellcheck=""false"" autocomplete=""off"" required/>');
            $(""#"" + id).remove();
        } else if ($(""#"" + id).prop(""type"") == ""text"") {
            $(""#"" + id).after('<input type=""password""  id=""password4"" name=""password4"" value=""' + text + '"" spellcheck=""false"" autocomplete=""off"" required/>');
            $(""#"" + id).remove();
        } else {
            CustomAlert(""error showing/hiding password"", ""Error"", ""error"");
        }
    });

    $(""#Form2 .togglePasswordModeMsGraph"").change(function (event) {
        var id = $(this).attr(""id"") == ""togglepassword"" ? ""clientSecretIncoming"" : ""clientSecretOutgoing"";
        var text = $(""#"" + id).val().replace(/\'/g, '&#39;');
        if ($(""#"" + id).prop(""type"") == ""password"") {
            if (text == ""*****"") text = """";
            $(""#"" + id).after('<input type=""text""  id=""' + id + '"" name=""' + id + '"" value=""' + text + '"" spellcheck=""false"" autocomplete=""off"" required/>');
            $(""#"" + id).remove();
        } else if ($(""#"" + id).prop(""type"") == ""text"") {
            $(""#"" + id).after('<input type=""password""  id=""' + id + '"" name=""' + id + '"" value=""' + text + '"" spellcheck=""false"" autocomplete=""off"" required/>');
            $(""#"" + id).remove();
        } else {
            CustomAlert(""error showing/hiding password"", ""Error"", ""error"");
        }
    });

    $(document).on('click', '#Form2 .selectedtab', function (e) {
        e.preventDefault();
    });

    $(document).on('click', '#Form2 .unselectedtab', function (e) {
        e.preventDefault();

        var selectedTab = $('#Form2 div.selectedtab');

        ");
                // Chooses the tab styling script by the user's DarkMode flag, as in the add
                // branch.
                if (!LS.User.Current().DarkMode)
                {
                    // Light-mode image swaps for the edit dialog's tabs, each path written with
                    // its own prefix.
                    writer.Write(@"
            selectedTab.find('div:first-child img').attr('src', '");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write(@"images/tabl.png');
            selectedTab.find('div:nth-child(2)').css({ 'background-image': 'url(");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write(@"images/tabback.png)' });
            selectedTab.find('div:nth-child(3) img').attr('src', '");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write(@"images/tabr.png');

            $(this).find('div:first-child img').attr('src', '");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write(@"images/tablw.png');
            $(this).find('div:nth-child(2)').css({ 'background-image': 'url(");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write(@"images/tabbackw.png)' });
            $(this).find('div:nth-child(3) img').attr('src', '");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write(@"images/tabrw.png');
        ");
                }
                else
                {
                    // Dark mode only moves the active-dark-tab class.
                    writer.Write(@"
            selectedTab.find('> div').removeClass('active-dark-tab');
            $(this).find('> div').addClass('active-dark-tab');
        ");
                }
                // Besides the shared tab and no-mail handlers, the edit script sorts the #tteams
                // rows on ready. It compares their label HTML as strings, puts the rows back in
                // that order, then calls setids so #teams starts as the list of checked data-tid
                // values. Clicking #emailacctab3 re-applies port and security visibility for
                // #protocol4 and forces #authentication4 on when it is 2. #emailacctab2 does the
                // same for #protocol3, forcing #authentication3 on when it is 3. Focusing a
                // password or client-secret field that still holds '*****' empties it so a new
                // value can be typed.
                writer.Write(@"

        selectedTab.attr('class', 'unselectedtab');
        $(this).attr('class', 'selectedtab');

        $('.emailacctabdiv').css({ 'position': 'absolute', 'left': '-9999px' });
        $('#' + $(this).attr('id') + 'div').css({ 'position': 'relative', 'left': '0px' });
    });

    $(document).off('change', '#noincomingmail');
    $(document).on('change', '#noincomingmail', function () {
        if ($(this).prop('checked')) {
            $('#incomingmaildata').slideUp(300);
            $('#noincomingmailmsg').show();
        }
        else {
            $('#noincomingmailmsg').hide();
            $('#incomingmaildata').slideDown(500);
        }
    });

    $(document).off('change', '#nooutgoingmail');
    $(document).on('change', '#nooutgoingmail', function () {
        if ($(this).prop('checked')) {
            $('#outgoingmaildata').slideUp(300);
            $('#nooutgoingmailmsg').show();
        }
        else {
            $('#nooutgoingmailmsg').hide();
            $('#outgoingmaildata').slideDown(500);
        }
    });

    $(document).ready(function () {
        $('#Form2').parent().css({ 'overflow-x': 'hidden', 'overflow-y': 'auto' });
        var my_options = $('#tteams tr');

        my_options.sort(function (a, b) {
            if ($(a).find('label').html() > $(b).find('label').html()) return 1;
            else if ($(a).find('label').html() < $(b).find('label').html()) return -1;
            else return 0;
        });

        $('#tteams').empty().append(my_options);

        setids();

        
    });

    $(document).on('click', '#emailacctab3', function () {
            if ($('#protocol4').val() == 1) {
                $('#securityRow4').show();
                $('#SMTPport2').show();
            }
            else if ($('#protocol4').val() == 2) {
                $('#securityRow4').hide();
                $('#SMTPport2').hide();
                $('#authentication4').prop(""checked"", true).trigger(""change"");
            }
    });

    $(document).on('click', '#emailacctab2', function () {
        if ($('#protocol3').val() == 1 || $('#protocol3').val() == 2) {
            $('#securityRow3').show();
            $('#serverport2').show();
        }
        else if ($('#protocol3').val() == 3) {
            $('#securityRow3').hide();
            $('#serverport2').hide();
            $('#authentication3').prop(""checked"", true).trigger(""change"");
        }
    });

    $(document).on('focus', '#password3, #password4, #clientSecretIncoming, #clientSecretOutgoing', function () {
        if ($(this).val() == '*****')
            $(this).val('');
    });
</script>

   ");
                // Renders the container's child at index 1 for the editemailaccount action.
                parameterContainer.Controls[1].RenderControl(writer);
                writer.Write("\r\n");
            }
            else if (Request["action"] == "addtemplate" && !IsPostBack)
            {
                // Template-add dialog. The style lays out the #tagbtns and #subjecttagbtns strips.
                // On ready the script calls fillStates, runs createCLeditor on templatetext at 890
                // by 300, and limits the dialog height to the window. The lists are chained.
                // fillStates loads states for the #autoreplyoptions value. statestosave writes the
                // ticked ids to #shownstates and calls fillTypes, whose reply leads through
                // typesToSave to fillPriorities and prioritiesToSave. Each step reads the hidden
                // comma lists written by the step before.
                writer.Write(@"
<style type=""text/css"">
    #tagbtns ul li, #subjecttagbtns ul li
    {
        border: 1px solid #ffffff;
        float: left;
        margin-right: 7px;
        padding: 2px;
    }
    #tagbtns ul li:hover, #subjecttagbtns ul li:hover 
    {
        border-color: highlight;   
    }
    #tagbtns ul li a:hover, #subjecttagbtns ul li a:hover 
    {
        text-decoration: none;
    }
    #tagbtns, #subjecttagbtns
    { 
        width: 500px;
        height: 42px;
        background-color: var(--surface-raised);
        box-shadow: 2px 2px 2px #aaaaaa;
        border: solid 1px #ccc;
        border-radius: 3px;
        padding: 2px;
    }
    .cleditorPopup 
    {
        z-index: 101;   
    }
    #DialogLoader {
        max-height: 600px !important;
    }
</style>
<script type=""text/javascript"">

    $(document).ready(function () {
        fillStates();
        createCLeditor('templatetext', null, null, 890, 300);
        $('#DialogLoader').parent().css('max-height', $(window).height() + 'px');

        $('#dropzonetemplatetext').css('z-index', '1');
    });

    $(document).off('change', '#autoreplyoptions');
    $(document).on('change', '#autoreplyoptions', function () {
        fillStates();
    });

    function fillStates() {
        $('.templateoptionslists').hide();
        $('.templateoptionstypes').hide();
        $.get('");
                // Path prefix for the state lookup, a GET to HelpdeskEmailActions.aspx with
                // action=unfilledstates and art set to the chosen auto-reply option.
                writer.Write(LS.General.PathPrefix());
                // The reply is parsed as JSON whose AddedRows entries are used as [id, label,
                // colour]. Each entry becomes a checkbox row coloured by val[2] and numbered ts1,
                // ts2 and so on. A row starts ticked when its id is found in the split
                // #shownstates list. fillTypes is called directly only when rows came back.
                // statestosave always runs and calls fillTypes again, so two type requests can be
                // in flight, and the later reply decides the shown rows.
                writer.Write(@"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=unfilledstates&art=' + $('#autoreplyoptions').val(), function (data) {
            var dat = JSON.parse(data);
            var options = '';
            var teller = 0;
            var splitted = $('#shownstates').val().split(',');
            $.each(dat.AddedRows, function (key, val) {
                teller++;
                options += '<tr style=""color: ' + val[2] + ';""><td><input type=""checkbox"" class=""tsselect"" data-typeid=""' + val[0] + '"" id=""ts' + teller + '"" ' + ($.inArray(val[0], splitted) > -1 ? 'checked=""checked""' : '') + '></td><td><label for=""ts' + teller + '"">' + val[1] + '</label></td></tr>';
            });
            $('#tstates').html(options);
            if (dat.AddedRows.length > 0) {
                fillTypes();
            }
            statestosave();
        });
    }
    
    function fillTypes() {
        $.get('");
                // Path prefix for the typesnotinstate lookup.
                writer.Write(LS.General.PathPrefix());
                // The type query sends #shownstates as stateid and the auto-reply option as art.
                // Each returned type becomes a .ttselect checkbox numbered tt1, tt2 and so on,
                // pre-ticked when found in #showntypes.
                writer.Write(@"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=typesnotinstate&stateid=' + $('#shownstates').val() + '&art=' + $('#autoreplyoptions').val(), function (data) {
            dat = JSON.parse(data);
            options = '';
            var teller = 0;
            var splitted = $('#showntypes').val().split(',');
            $.each(dat.AddedRows, function (key, val) {
                teller++;
                options += '<tr><td><input type=""checkbox"" class=""ttselect"" data-typeid=""' + val[0] + '"" id=""tt' + teller + '"" ' + ($.inArray(val[0], splitted) > -1 ? 'checked=""checked""' : '') + '></td><td><label for=""tt' + teller + '""><img alt="""" src=""");
                // Path prefix for the type icon folder. The file name comes from val[2] of each
                // row.
                writer.Write(LS.General.PathPrefix());
                // With the type rows in place, typesToSave records the ticked ones and calls
                // fillPriorities. It shows #templateoptions when #tstates has rows and
                // #templateoptionserr when it has none.
                writer.Write(@"helpdesk/icons/' + val[2] + '"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;' + val[1] + '</label></td></tr>';
            });
            $('#ttypes').html(options);
            typesToSave();
        });
    }

    function fillPriorities() {
        $.get('");
                // Path prefix for the prioritynotused lookup.
                writer.Write(LS.General.PathPrefix());
                // The priority query sends the state and type lists, the auto-reply option, and
                // origid.
                writer.Write(@"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=prioritynotused&stateid=' + $('#shownstates').val() + '&typeid=' + $('#showntypes').val() + '&art=' + $('#autoreplyoptions').val() + '&origid=");
                // Writes the request's id into the script string, HTML-encoded.
                writer.Write(HttpUtility.HtmlEncode(Request["id"]));
                // fillPriorities fills #tpriorities and adds one blank row when nothing comes
                // back. prioritiesToSave disables the first dialog button until states, types and
                // priorities each have a tick. It also sets the select-all links: rel 1 means the
                // next click ticks everything, rel 2 that it clears everything. For example, three
                // of three types ticked sets rel 2 and 'Deselect all types', while one of three
                // leaves the link unchanged. Type rows show only once a state is ticked, and the
                // lists show only when a state and a type are both ticked. Tag links insert their
                // HTML into the editor.
                writer.Write(@"', function (data) {
            var dat = JSON.parse(data);
            var options = '';
            var teller = 0;
            var splitted = $('#shownpriorities').val().split(',');
            $.each(dat.AddedRows, function (key, val) {
                teller++;
                options += '<tr><td><input type=""checkbox"" class=""tpselect"" data-typeid=""' + val[0] + '"" id=""tp' + teller + '"" ' + ($.inArray(val[0], splitted) > -1 ? 'checked=""checked""' : '') + '></td><td><label for=""tp' + teller + '"" style=""color: ' + val[2] + ';"">' + val[1] + '</label></td></tr>';
            });
            $('#tpriorities').html(options);
            if (dat.AddedRows.length == 0) $('#tpriorities').html('<tr><td>&nbsp;</td></tr>');
            prioritiesToSave();
        });
    }

    $(document).off('click', '.ttselect');
    $(document).on('click', '.ttselect', function () {
        typesToSave();
    });

    $(document).off('click', '.tsselect');
    $(document).on('click', '.tsselect', function () {
        statestosave();
    });

    $(document).off('click', '.tpselect');
    $(document).on('click', '.tpselect', function () {
        prioritiesToSave();
    });

    $(document).off('click', '.addtag');
    $(document).on('click', '.addtag', function (e) {
        e.preventDefault();
        $('#addtemplatefrm #templatetext').cleditor()[0].execCommand('inserthtml', $(this).html(), false);
        $('#addtemplatefrm #templatetext').cleditor()[0].updateFrame();
        $('#addtemplatefrm #templatetext').cleditor()[0].focus();
    });
    
    function statestosave() {
        var stateids = '';
        $('.tsselect').each(function () {
            if ($(this).prop('checked')) {
                if (stateids != '') stateids += ',';
                stateids += $(this).data('typeid');
            }
        });
        $('#shownstates').val(stateids);
        fillTypes();
    }
    
    function typesToSave() {
        var typeids = '';
        $('.ttselect').each(function () {
            if ($(this).prop('checked')) {
                if (typeids != '') typeids += ',';
                typeids += $(this).data('typeid');
            }
        });
        $('#showntypes').val(typeids);
        if ($('#tstates tr').length === 0) {
            $('#templateoptions').hide();
            $('#templateoptionserr').show();
        }
        else {
            $('#templateoptions').show();
            $('#templateoptionserr').hide();
        }

        fillPriorities();
    }

    function prioritiesToSave() {
        var priorityids = '';
        $('.tpselect').each(function () {
            if ($(this).prop('checked')) {
                if (priorityids != '') priorityids += ',';
                priorityids += $(this).data('typeid');
            }
        });
        $('#shownpriorities').val(priorityids);
        if ($('#showntypes').val() === '' || $('#shownstates').val() === '' || $('#shownpriorities').val() === '') {
            $("".ui-dialog-buttonset"").children().first().addClass(""ui-state-disabled"");
            $("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", true);
        } else {
            $("".ui-dialog-buttonset"").children().first().removeClass(""ui-state-disabled"");
            $("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", false);
        }

        if ($('#ttypes input:checked').length === $('#ttypes input').length) {
            $('#selectalltypes').html('Deselect all types');
            $('#selectalltypes').attr('rel', 2);
        }
        else if($('#ttypes input:checked').length === 0) {
            $('#selectalltypes').html('Select all available types');
            $('#selectalltypes').attr('rel', 1);
        }

        if ($('#tstates input:not(:checked)').length === 0) {
            $('#selectallstates').html('Deselect all states');
            $('#selectallstates').attr('rel', 2);
        }
        else if ($('#tstates input:checked').length === 0) {
            $('#selectallstates').html('Select all available states');
            $('#selectallstates').attr('rel', 1);
        }

        if ($('#tpriorities input:not(:checked)').length === 0) {
            $('#selectallpriorities').html('Deselect all priorities');
            $('#selectallpriorities').attr('rel', 2);
        }
        else if ($('#tpriorities input:checked').length === 0) {
            $('#selectallpriorities').html('Select all available priorities');
            $('#selectallpriorities').attr('rel', 1);
        }

        if($('#tstates input:checkbox:checked').length > 0) {
            $('.templateoptionstypes').show();
            if($('#ttypes tr').length === 0) {
                $('.templateoptionstypes').hide();
                $('#templateoptionstypeserr').show();
            } else {
                $('.templateoptionstypes').show();
                $('#templateoptionstypeserr').hide();
            }
        } else {
            $('.templateoptionstypes').hide();
            $('.templateoptionslists').hide();
        }
        if($('#tstates input:checkbox:checked').length > 0 && $('#ttypes input:checkbox:checked').length > 0) {
            $('.templateoptionslists').show();
        } else {
            $('.templateoptionslists').hide();
        }
    }

    $(document).off('click', '#selectalltypes');
    $(document).on('click', '#selectalltypes', function (e) {
        e.preventDefault();
        if ($(this).attr('rel') === '1') {
            $('#ttypes input').each(function () {
                if (!$(this).prop('checked')) $(this).prop('checked', true);
            });
            $(this).html('Deselect all types');
            $(this).attr('rel', 2);
        }
        else {
            $('#ttypes input').each(function () {
                if ($(this).prop('checked')) $(this).prop('checked', false);
            });
            $(this).html('Select all available types');
            $(this).attr('rel', 1);
        }
        typesToSave();
    });

    $(document).off('click', '#selectallstates');
    $(document).on('click', '#selectallstates', function (e) {
        e.preventDefault();
        if ($(this).attr('rel') === '1') {
            $('#tstates input').each(function () {
                if (!$(this).prop('checked')) $(this).prop('checked', true);
            });
            $(this).html('Deselect all states');
            $(this).attr('rel', 2);
        }
        else {
            $('#tstates input').each(function () {
                if ($(this).prop('checked')) $(this).prop('checked', false);
            });
            $(this).html('Select all available states');
            $(this).attr('rel', 1);
        }
        statestosave();
    });

    $(document).off('click', '#selectallpriorities');
    $(document).on('click', '#selectallpriorities', function (e) {
        e.preventDefault();
        if ($(this).attr('rel') === '1') {
            $('#tpriorities input').each(function () {
                if (!$(this).prop('checked')) $(this).prop('checked', true);
            });
            $(this).html('Deselect all priorities');
            $(this).attr('rel', 2);
        }
        else {
            $('#tpriorities input').each(function () {
                if ($(this).prop('checked')) $(this).prop('checked', false);
            });
            $(this).html('Select all available priorities');
            $(this).attr('rel', 1);
        }
        prioritiesToSave();
    });

    $(document).on('click', '#autoreplyoptions', function (e) {
        e.preventDefault();
        if ($(this).val() == 6) {
            $(""#autoreplyinfo"").show();
        } else {
            $(""#autoreplyinfo"").hide();
        }
    });
    
</script>

    ");
                // Renders the container's child at index 2 for the addtemplate action.
                parameterContainer.Controls[2].RenderControl(writer);
                writer.Write("\r\n");
            }
            else if (Request["action"] == "changetemplatetext" && !IsPostBack)
            {
                // Template text change dialog. It uses the same chained state, type and priority
                // lists as adding. The differences: every lookup also passes origid, a #state
                // change re-runs fillTypes, and #autoreplyinfo is shown on ready when the current
                // option is 6 as well as on click. The dialog height limit is 500px, not 600px.
                writer.Write(@"
<style type=""text/css"">
    #tagbtns ul li, #subjecttagbtns ul li
    {
        border: 1px solid #ffffff;
        float: left;
        margin-right: 7px;
        padding: 2px;
    }
    #tagbtns ul li:hover, #subjecttagbtns ul li:hover 
    {
        border-color: highlight;   
    }
    #tagbtns ul li a:hover, #subjecttagbtns ul li a:hover 
    {
        text-decoration: none;
    }
    #tagbtns, #subjecttagbtns
    { 
        width: 500px;
        height: 42px;
        background-color: var(--surface-raised);
        box-shadow: 2px 2px 2px #aaaaaa;
        border: solid 1px #ccc;
        border-radius: 3px;
        padding: 2px;
    }
    .cleditorPopup 
    {
        z-index: 101;   
    }
    #DialogLoader {
        max-height: 500px !important;
    }
</style>
<script type=""text/javascript"">
    $(document).ready(function () {
        fillStates();
        createCLeditor('templatetext', null, null, 890, 300);
        if ($(""#autoreplyoptions"").val() == 6) {
            $(""#autoreplyinfo"").show();
        } else {
            $(""#autoreplyinfo"").hide();
        }
        $('#DialogLoader').parent().css('max-height', $(window).height() + 'px');

        $('#dropzonetemplatetext').css('z-index', '1');
    });

    $(document).off('change', '#autoreplyoptions');
    $(document).on('change', '#autoreplyoptions', function () {
        fillStates();
    });

    $(document).off('change', '#state');
    $(document).on('change', '#state', function () {
        fillTypes();
    });

    function fillStates() {
        $('.templateoptionslists').hide();
        $('.templateoptionstypes').hide();
        $.get('");
                // Path prefix for the unfilledstates lookup of the text change dialog.
                writer.Write(LS.General.PathPrefix());
                // Unlike the add dialog, the state lookup also carries origid.
                writer.Write(@"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=unfilledstates&art=' + $('#autoreplyoptions').val() + '&origid=");
                // Writes the request's id, HTML-encoded, as the origid value.
                writer.Write(HttpUtility.HtmlEncode(Request["id"]));
                // The state rows are built as in the add dialog, pre-ticked from #shownstates.
                writer.Write(@"', function (data) {
            var dat = JSON.parse(data);
            var options = '';
            var teller = 0;
            var splitted = $('#shownstates').val().split(',');
            $.each(dat.AddedRows, function (key, val) {
                teller++;
                options += '<tr style=""color: ' + val[2] + ';""><td><input type=""checkbox"" class=""tsselect"" data-typeid=""' + val[0] + '"" id=""ts' + teller + '"" ' + ($.inArray(val[0], splitted) > -1 ? 'checked=""checked""' : '') + '></td><td><label for=""ts' + teller + '"">' + val[1] + '</label></td></tr>';
            });
            $('#tstates').html(options);
            if (dat.AddedRows.length > 0) {
                fillTypes();
            }
            statestosave();
        });
    }

    function fillTypes() {
        $.get('");
                // Path prefix for the typesnotinstate lookup of the text change dialog.
                writer.Write(LS.General.PathPrefix());
                // The type lookup sends the state list, the option and origid.
                writer.Write(@"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=typesnotinstate&stateid=' + $('#shownstates').val() + '&art=' + $('#autoreplyoptions').val() + '&origid=");
                // Writes the request's id, HTML-encoded.
                writer.Write(HttpUtility.HtmlEncode(Request["id"]));
                // Type rows are built from the reply as in the add dialog, pre-ticked from
                // #showntypes.
                writer.Write(@"', function (data) {
            var dat = JSON.parse(data);
            var options = '';
            var teller = 0;
            var splitted = $('#showntypes').val().split(',');
            $.each(dat.AddedRows, function (key, val) {
                teller++;
                options += '<tr><td><input type=""checkbox"" class=""ttselect"" data-typeid=""' + val[0] + '"" id=""tt' + teller + '"" ' + ($.inArray(val[0], splitted) > -1 ? 'checked=""checked""' : '') + '></td><td><label for=""tt' + teller + '""><img alt="""" src=""");
                // Path prefix for the type icons.
                writer.Write(LS.General.PathPrefix());
                // An empty type reply gets one blank row in #ttypes before typesToSave runs.
                // typesToSave here goes straight to fillPriorities, without the #templateoptions
                // check the add dialog makes.
                writer.Write(@"helpdesk/icons/' + val[2] + '"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;' + val[1] + '</label></td></tr>';
            });
            $('#ttypes').html(options);
            if (dat.AddedRows.length == 0) $('#ttypes').html('<tr><td>&nbsp;</td></tr>');
            typesToSave();
        });
    }

    function fillPriorities() {
        $.get('");
                // Path prefix for the prioritynotused lookup of the text change dialog.
                writer.Write(LS.General.PathPrefix());
                // The priority lookup sends the state and type lists, the option and origid.
                writer.Write(@"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=prioritynotused&stateid=' + $('#shownstates').val() + '&typeid=' + $('#showntypes').val() + '&art=' + $('#autoreplyoptions').val() + '&origid=");
                // Writes the request's id, HTML-encoded.
                writer.Write(HttpUtility.HtmlEncode(Request["id"]));
                // The save functions match the add dialog, except that the OK gate finds #dialogOK
                // by id rather than taking the first button. Flow example: ticking a state calls
                // statestosave, which rewrites #shownstates and requests types. The type reply
                // calls typesToSave, which rewrites #showntypes and requests priorities. The
                // priority reply enables OK only if all three lists are non-empty. Each select-all
                // link flips its rel between 1 and 2 and then runs the matching save function, so
                // the later lists reload. Tag buttons insert into the editor inside
                // #frmchangetemplatetext.
                writer.Write(@"', function (data) {
            var dat = JSON.parse(data);
            var options = '';
            var teller = 0;
            var splitted = $('#shownpriorities').val().split(',');
            $.each(dat.AddedRows, function (key, val) {
                teller++;
                options += '<tr><td><input type=""checkbox"" class=""tpselect"" data-typeid=""' + val[0] + '"" id=""tp' + teller + '"" ' + ($.inArray(val[0], splitted) > -1 ? 'checked=""checked""' : '') + '></td><td><label for=""tp' + teller + '"" style=""color: ' + val[2] + ';"">' + val[1] + '</label></td></tr>';
            });
            $('#tpriorities').html(options);
            if (dat.AddedRows.length == 0) $('#tpriorities').html('<tr><td>&nbsp;</td></tr>');
            prioritiesToSave();
        });
    }

    $(document).off('click', '.ttselect');
    $(document).on('click', '.ttselect', function () {
        typesToSave();
    });

    $(document).off('click', '.tsselect');
    $(document).on('click', '.tsselect', function () {
        statestosave();
    });

    $(document).off('click', '.tpselect');
    $(document).on('click', '.tpselect', function () {
        prioritiesToSave();
    });

    $(document).off('click', '.addtag');
    $(document).on('click', '.addtag', function (e) {
        e.preventDefault();
        $('#frmchangetemplatetext #templatetext').cleditor()[0].execCommand('inserthtml', $(this).html(), false);
        $('#frmchangetemplatetext #templatetext').cleditor()[0].updateFrame();
        $('#frmchangetemplatetext #templatetext').cleditor()[0].focus();
    });

    function statestosave() {
        var stateids = '';
        $('.tsselect').each(function () {
            if ($(this).prop('checked')) {
                if (stateids != '') stateids += ',';
                stateids += $(this).data('typeid');
            }
        });
        $('#shownstates').val(stateids);
        fillTypes();
    }

    function typesToSave() {
        var typeids = '';
        $('.ttselect').each(function () {
            if ($(this).prop('checked')) {
                if (typeids != '') typeids += ',';
                typeids += $(this).data('typeid');
            }
        });
        $('#showntypes').val(typeids);
        fillPriorities();
    }

    function prioritiesToSave() {
        var priorityids = '';
        $('.tpselect').each(function () {
            if ($(this).prop('checked')) {
                if (priorityids != '') priorityids += ',';
                priorityids += $(this).data('typeid');
            }
        });
        $('#shownpriorities').val(priorityids);
        if ($('#showntypes').val() === '' || $('#shownstates').val() === '' || $('#shownpriorities').val() === '') {
            $("".ui-dialog-buttonset"").children('#dialogOK').addClass(""ui-state-disabled"");
            $("".ui-dialog-buttonset"").children('#dialogOK').prop(""disabled"", true);
        } else {
            $("".ui-dialog-buttonset"").children('#dialogOK').removeClass(""ui-state-disabled"");
            $("".ui-dialog-buttonset"").children('#dialogOK').prop(""disabled"", false);
        }

        if ($('#ttypes input:checked').length === $('#ttypes input').length) {
            $('#selectalltypes').html('Deselect all types');
            $('#selectalltypes').attr('rel', 2);
        }
        else if ($('#ttypes input:checked').length === 0) {
            $('#selectalltypes').html('Select all available types');
            $('#selectalltypes').attr('rel', 1);
        }

        if ($('#tstates input:not(:checked)').length === 0) {
            $('#selectallstates').html('Deselect all states');
            $('#selectallstates').attr('rel', 2);
        }
        else if ($('#tstates input:checked').length === 0) {
            $('#selectallstates').html('Select all available states');
            $('#selectallstates').attr('rel', 1);
        }

        if ($('#tpriorities input:not(:checked)').length === 0) {
            $('#selectallpriorities').html('Deselect all priorities');
            $('#selectallpriorities').attr('rel', 2);
        }
        else if ($('#tpriorities input:checked').length === 0) {
            $('#selectallpriorities').html('Select all available priorities');
            $('#selectallpriorities').attr('rel', 1);
        }

        if ($('#tstates input:checkbox:checked').length > 0) {
            $('.templateoptionstypes').show();
            if ($('#ttypes tr').length === 0) {
                $('.templateoptionstypes').hide();
                $('#templateoptionstypeserr').show();
            } else {
                $('.templateoptionstypes').show();
                $('#templateoptionstypeserr').hide();
            }
        } else {
            $('.templateoptionstypes').hide();
            $('.templateoptionslists').hide();
        }
        if ($('#tstates input:checkbox:checked').length > 0 && $('#ttypes input:checkbox:checked').length > 0) {
            $('.templateoptionslists').show();
        } else {
            $('.templateoptionslists').hide();
        }
    }

    $(document).off('click', '#selectalltypes');
    $(document).on('click', '#selectalltypes', function (e) {
        e.preventDefault();
        if ($(this).attr('rel') == '1') {
            $('#ttypes input').each(function () {
                if (!$(this).prop('checked')) $(this).prop('checked', true);
            });
            $(this).html('Deselect all types');
            $(this).attr('rel', 2);
        }
        else {
            $('#ttypes input').each(function () {
                if ($(this).prop('checked')) $(this).prop('checked', false);
            });
            $(this).html('Select all available types');
            $(this).attr('rel', 1);
        }
        typesToSave();
    });

    $(document).off('click', '#selectallstates');
    $(document).on('click', '#selectallstates', function (e) {
        e.preventDefault();
        if ($(this).attr('rel') == '1') {
            $('#tstates input').each(function () {
                if (!$(this).prop('checked')) $(this).prop('checked', true);
            });
            $(this).html('Deselect all states');
            $(this).attr('rel', 2);
        }
        else {
            $('#tstates input').each(function () {
                if ($(this).prop('checked')) $(this).prop('checked', false);
            });
            $(this).html('Select all available states');
            $(this).attr('rel', 1);
        }
        statestosave();
    });

    $(document).off('click', '#selectallpriorities');
    $(document).on('click', '#selectallpriorities', function (e) {
        e.preventDefault();
        if ($(this).attr('rel') == '1') {
            $('#tpriorities input').each(function () {
                if (!$(this).prop('checked')) $(this).prop('checked', true);
            });
            $(this).html('Deselect all priorities');
            $(this).attr('rel', 2);
        }
        else {
            $('#tpriorities input').each(function () {
                if ($(this).prop('checked')) $(this).prop('checked', false);
            });
            $(this).html('Select all available priorities');
            $(this).attr('rel', 1);
        }
        prioritiesToSave();
    });

    $(document).on('click', '#autoreplyoptions', function (e) {
        e.preventDefault();
        if ($(this).val() == 6) {
            $(""#autoreplyinfo"").show();
        } else {
            $(""#autoreplyinfo"").hide();
        }
    });
</script>

    ");
                // Renders the container's child at index 3 for the changetemplatetext action.
                parameterContainer.Controls[3].RenderControl(writer);
                writer.Write("\r\n");
            }
            else if (Request["action"] == "changetemplatetextin" && !IsPostBack)
            {
                // changetemplatetextin writes no script of its own. It renders only the
                // container's child at index 4.
                parameterContainer.Controls[4].RenderControl(writer);
                writer.Write("\r\n");
            }
            else if (!IsPostBack && Request["action"] == "addrule")
            {
                // Rule-add dialog. On ready the script stores the HTML of #actiontr in dummyRow as
                // the source for new action rows, fills the first row's action list and applies
                // numeric() to .number fields. A .taskrequired value below 15 is raised to 15 on
                // change, so 10 becomes 15. fillActionlist hides the action select and the dynamic
                // blocks. It then shows the task block for type 6 and the follow-up block for type
                // 7, shows nothing for type 8, and for any other type loads the select from
                // getdata.
                writer.Write(@"
<style type=""text/css"">
    #actiontr .removeAction
    {
        display: none;
    }
    #DialogLoader
    {
        overflow-x: hidden;
    }
    fieldset 
    {
        margin-top: 7px;
    }
    #DialogLoader 
    {
        min-width: 540px;   
    }
</style>

<script type=""text/javascript"">
    var dummyRow;

    $(document).ready(function () {
        dummyRow = $('#actiontr').html();
        fillActionlist($('.actiontype'));
        $("".number"").numeric();
    });

    $(document).off('change', '.taskrequired');
    $(document).on('change', '.taskrequired', function () {
        if ($(this).val() < 15) {
            $(this).val(15);
        }
    });

    $(document).off('change', '.actiontype');
    $(document).on('change', '.actiontype', function () {
        fillActionlist($(this));
    });

    function fillActionlist(element) {

        element.parent().parent().find('.actionaction').hide();
        element.parent().parent().find('div.dynBlock').hide();
        if (element.val() == '6') {
            element.parent().parent().find('.taskconstruction').show();
        }
        else if(element.val() == '7') {
            element.parent().parent().find('.followupconstruction').show();
        }
        else if (element.val() == '8') {
        }
        else {
            $.ajaxSetup(({ cache: false }));
            $.getJSON('");
                // Path prefix for the getdata lookup, keyed by the action type value.
                writer.Write(LS.General.PathPrefix());
                // $.ajaxSetup turns caching off for every later jQuery request on the page, not
                // just this one. The select is shown at once and filled when the JSON arrives; for
                // types 5 and 9 inactive items are skipped. The last condition row cannot be
                // removed. Removing the row with id conditiontr hands that id to the next row, so
                // #addCondition still has a row to copy. New conditions and actions get numbered
                // names from #nrofconditions and #nrofactions, so the third action gets
                // actiontype3. setAvailableActions allows each type other than 6 on one row only.
                writer.Write(@"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=getdata&type=' + element.val(), function (data) {
                if (!data.Error) {
                    var options = '';
                    $.each(data.ReturnValues.Items, function (key, val) {
                        if ((element.val() != '5' && element.val() != '9' ) || val.active) {
                            options += '<option value=""' + val.id + '"">' + val.name + '</option>';
                        }
                    });
                    element.parent().parent().find('.actionaction').html(options);
                }
            });
            element.parent().parent().find('.actionaction').show();
        }

        setAvailableActions();
    }

    $(document).off('click', '.removeCondition');
    $(document).on('click', '.removeCondition', function (e) {
        e.preventDefault();
        if ($('#conditionstable tr').length == 1) CustomAlert('Need at least one condition.');
        else {
            if ($(this).parent().parent().attr('id') == 'conditiontr') $(this).parent().parent().next().attr('id', 'conditiontr');
            $(this).parent().parent().remove();
        }
    });

    $(document).off('click', '.removeAction');
    $(document).on('click', '.removeAction', function (e) {
        e.preventDefault();
        $(this).closest('.actiontd').parent().remove();
        setAvailableActions();
    });

    $(document).off('click', '#addCondition');
    $(document).on('click', '#addCondition', function (e) {
        e.preventDefault();
        $('#conditionstable').append('<tr>' + $('#conditiontr').html() + '</tr>');
        $('#conditionstable tbody > tr:last-child').find('.conditiontype').val(1);
        $('#conditionstable tbody > tr:last-child').find('.removeCondition').show();
        $('#nrofconditions').val(parseInt($('#nrofconditions').val()) + 1);
        $('#conditionstable tr:last-child').find('.conditiontype').attr('name', 'conditiontype' + $('#nrofconditions').val());
        $('#conditionstable tr:last-child').find('.conditioncondition').attr('name', 'conditioncondition' + $('#nrofconditions').val());
        $('#conditionstable tr:last-child').find('.conditiontext').attr('name', 'conditiontext' + $('#nrofconditions').val());
        $('#conditionstable tr:last-child').find('.conditiontype').attr('id', 'conditiontype' + $('#nrofconditions').val());
        $('#conditionstable tr:last-child').find('.conditioncondition').attr('id', 'conditioncondition' + $('#nrofconditions').val());
        $('#conditionstable tr:last-child').find('.conditiontext').attr('id', 'conditiontext' + $('#nrofconditions').val());
        $('#conditionstable tr:last-child').find('.errorTd').find("".regexerror"").hide();
    });

    $(document).off('click', '#addAction');
    $(document).on('click', '#addAction', function (e) {
        e.preventDefault();
        var radios = '';
        $('#frmAddRule input:radio:checked').each(function () {
            radios += (radios == '' ? '' : ',') + $(this).attr('id');
        });

        var action = $('<tr>' + dummyRow + '</tr>');

        $('#actionstable .actiontype').each(function () {
            if ($(this).val() != '6') action.find('.actiontype option[value=""' + $(this).val() + '""]').remove();
        });

        $('#actionstable > tbody').append(action);
        action.find('.actiontype').val(1);
        fillActionlist(action.find('.actiontype'));
        $('#nrofactions').val(parseInt($('#nrofactions').val()) + 1);

        action.find('.actiontype').attr('name', 'actiontype' + $('#nrofactions').val()).attr('id', 'actiontype' + $('#nrofactions').val());
        action.find('.actionaction').attr('name', 'actionaction' + $('#nrofactions').val()).attr('id', 'actionaction' + $('#nrofactions').val());
        action.find('.agentsHdn').attr('name', 'agents' + $('#nrofactions').val());
        action.find('.teamsHdn').attr('name', 'teams' + $('#nrofactions').val());
        action.find('.tasktypeselect').attr('name', 'tasktypeselect' + $('#nrofactions').val()).attr('id', 'tasktypeselect' + $('#nrofactions').val());
        action.find('.taskdelay').attr('name', 'taskdelay' + $('#nrofactions').val()).attr('id', 'taskdelay' + $('#nrofactions').val());
        action.find('.taskrequired').attr('name', 'taskrequired' + $('#nrofactions').val()).attr('id', 'taskrequired' + $('#nrofactions').val());
        action.find('.tasktitle').attr('name', 'tasktitle' + $('#nrofactions').val()).attr('id', 'tasktitle' + $('#nrofactions').val());
        action.find('.taskdescription').attr('name', 'taskdescription' + $('#nrofactions').val()).attr('id', 'taskdescription' + $('#nrofactions').val());
        action.find('.followupdays').attr('name', 'followupdays' + $('#nrofactions').val()).attr('id', 'followupdays' + $('#nrofactions').val());
        action.find('.followuptypex').attr('name', 'followuptype' + $('#nrofactions').val()).attr('id', 'followuptypex' + $('#nrofactions').val());
        action.find('.followuptypey').attr('name', 'followuptype' + $('#nrofactions').val()).attr('id', 'followuptypey' + $('#nrofactions').val());
        action.find('.followuptypexlabel').attr('for', 'followuptypex' + $('#nrofactions').val());
        action.find('.followuptypeylabel').attr('for', 'followuptypey' + $('#nrofactions').val());
        action.find('.allday').attr('name', 'allday' + $('#nrofactions').val()).attr('id', 'allday' + $('#nrofactions').val()).parent().prev().find('label').attr('for', 'allday' + $('#nrofactions').val());
        action.find('.showtoteam').attr('name', 'showtoteam' + $('#nrofactions').val()).attr('id', 'showtoteam' + $('#nrofactions').val()).parent().prev().find('label').attr('for', 'showtoteam' + $('#nrofactions').val());

        var arr = radios.split(',');
        $.each(arr, function (key, value) {
            $('#' + value).trigger('click');
        });

        action.find("".agents option:selected"").removeAttr(""selected"");
        action.find('.ms-container').remove();
        $("".number"").numeric();
    });

    function setAvailableActions() {
        var tempDummy = $('<tr>' + dummyRow + '</tr>');
        $('#actionstable .actiontype').each(function () {
            tempDummy.find('.actiontype option[value=""' + $(this).val() + '""]').remove();
        });
        $('#actionstable .actiontype').each(function () {
            var element = $(this);
            element.find('option').each(function () {
                if ($(this).attr('value') != '6' && !$(this).is(':selected') && tempDummy.find('.actiontype option[value=""' + $(this).attr('value') + '""]').html() === undefined) $(this).remove();
            });
            tempDummy.find('.actiontype option').each(function () {
                if (element.find('option[value=""' + $(this).attr('value') + '""]').html() === undefined) element.append('<option value=""' + $(this).attr('value') + '"">' + $(this).html() + '</option>');
            });
            sortSelectOptions($(this));
        });
    }

    $(document).off('change', '.followuptypey');
    $(document).on('change', '.followuptypey', function () {
        if ($(this).prop('checked')) $(this).parent().parent().find('.followupdays').prop('disabled', '');
        else $(this).parent().parent().find('.followupdays').prop('disabled', 'disabled');
    });
    $(document).off('change', '.followuptypex');
    $(document).on('change', '.followuptypex', function () {
        if ($(this).prop('checked')) $(this).parent().parent().parent().find('.followupdays').prop('disabled', 'disabled');
        else $(this).parent().parent().parent().find('.followupdays').prop('disabled', '');
    });

    $(document).on('keyup', '.conditiontext', function () {
        try {
            var regex = new RegExp($(this).val(), 'i');
            $(this).parents().filter(""tr"").find('.errorTd').find("".regexerror"").hide();
        } catch (err) {
            $(this).parents().filter(""tr"").find('.errorTd').find("".regexerror"").show();
        }
    });
    
    
    $(document).off(""click"", "".agents .selectable > tbody > tr"");
    $(document).on(""click"", "".agents .selectable > tbody > tr"", function () {
        if (!$(this).is("".disabled"")) {
            var selectedTable = $(this).parents("".agents"").find("".selecteds"");
            var selectableTable = $(this).parents("".agents"").find("".selectable"");
            var id = $(this).data(""id"");

            $(this).append(""<td><input type='checkbox' class='allowEdit' checked/></td>"");

            selectedTable.find(""tbody"").append($(this));

            var agentRows = selectedTable.find(""tbody tr"");
            agentRows.sort(function (a, b) {
                var aName = $(a).find(""td.name"").html(),
                    bName = $(b).find(""td.name"").html();

                if (aName > bName) {
                    return 1;
                }
                if (aName < bName) {
                    return -1;
                }
                return 0;
            });
            agentRows.detach().appendTo(selectedTable);

            selectableTable.find(""tr[data-id='"" + id + ""']"").remove();
            addAgent(id, undefined, $(this).parents("".agents"").find("".agentsHdn""));
        }
    });

    $(document).off(""click"", "".agents .selecteds > tbody > tr"");
    $(document).on(""click"", "".agents .selecteds > tbody > tr"", function () {
        if (!$(this).is("".disabled"")) {
            var selectableTable = $(this).parents("".agents"").find("".selectable"");
            var row = $(this);
            row.find(""input"").parent().remove();

            selectableTable.append(row.clone());
            var agentRows = selectableTable.find(""tbody tr"");
            agentRows.sort(function (a, b) {
                var aName = $(a).find(""td.name"").html(),
                    bName = $(b).find(""td.name"").html();

                if (aName > bName) {
                    return 1;
                }
                if (aName < bName) {
                    return -1;
                }
                return 0;
            });

            agentRows.detach().appendTo(selectableTable);
            removeAgent($(this).data(""id""), $(this).parents("".agents"").find("".agentsHdn""));
            $(this).remove();
        }
    });

    $(document).on(""click"", "".agents .selecteds > tbody > tr td:last-child"", function (ev) {
        ev.stopPropagation();
    });

    $(document).off(""click"", "".agents .selecteds input.allowEdit"");
    $(document).on(""click"", "".agents .selecteds input.allowEdit"", function (e) {
        e.stopPropagation();
        var row = $(this).parents(""tr"").first();
        allowAgentEdit(row.data(""id""), $(this).is("":checked""), $(this).parents("".agents"").find("".agentsHdn""));
    });
    
    function addAgent(id, editAllowed, hiddenElement) {
        var selectedAgents = new Object();
        if (hiddenElement.val() != """" && hiddenElement.val() != undefined) {
            selectedAgents = JSON.parse(hiddenElement.val());
        }
        if (editAllowed == undefined) editAllowed = true;
        selectedAgents[id] = { id: parseInt(id), editAllowed: editAllowed };
        hiddenElement.val(JSON.stringify(selectedAgents));
    }

    function removeAgent(id, hiddenElement) {
        var selectedAgents = new Object();
        if (hiddenElement.val() != """" && hiddenElement.val() != undefined) {
            selectedAgents = JSON.parse(hiddenElement.val());
        }
        delete selectedAgents[id];
        hiddenElement.val(JSON.stringify(selectedAgents));
    }

    function allowAgentEdit(id, allowed, hiddenElement) {
        var selectedAgents = new Object();
        if (hiddenElement.val() != """" && hiddenElement.val() != undefined) {
            selectedAgents = JSON.parse(hiddenElement.val());
        }
        selectedAgents[id].editAllowed = allowed;
        hiddenElement.val(JSON.stringify(selectedAgents));
    }
    
    $(document).off(""click"", "".teams .selectable > tbody > tr"");
    $(document).on(""click"", "".teams .selectable > tbody > tr"", function () {
        if (!$(this).is("".disabled"")) {
            var row = $(this);
            var id = row.data(""id"");
            var selectedTable = $(this).parents("".teams"").find("".selecteds"");
            var selectableTable = $(this).parents("".teams"").find("".selectable"");
            $(this).append(""<td><input type='checkbox' class='allowEdit'/></td>"");

            selectedTable.find(""tbody"").append(row);

            var teamRows = selectedTable.find(""tbody tr"");

            //sort
            teamRows.sort(function (a, b) {
                var aName = $(a).find(""td.name"").html(),
                    bName = $(b).find(""td.name"").html();

                if (aName > bName) {
                    return 1;
                }
                if (aName < bName) {
                    return -1;
                }
                return 0;
            });
            teamRows.detach().appendTo(selectedTable);

            selectableTable.find(""tr[data-id='"" + id + ""']"").remove();
            addTeam(id, undefined, $(this).parents("".teams"").find("".teamsHdn""));
        }
    });

    $(document).off(""click"", "".teams .selecteds > tbody > tr"");
    $(document).on(""click"", "".teams .selecteds > tbody > tr"", function () {
        if (!$(this).is("".disabled"")) {
            var selectableTable = $(this).parents("".teams"").find("".selectable"");
            $(this).find(""input"").parent().remove();

            selectableTable.append($(this).clone());
            var teamRows = selectableTable.find(""tbody tr"");
            
            //sort
            teamRows.sort(function (a, b) {
                var aName = $(a).find(""td.name"").html(),
                    bName = $(b).find(""td.name"").html();

                if (aName > bName) {
                    return 1;
                }
                if (aName < bName) {
                    return -1;
                }
                return 0;
            });
            teamRows.detach().appendTo(selectableTable);
            removeTeam($(this).data(""id""), $(this).parents("".teams"").find("".teamsHdn""));
            $(this).remove();
        }
    });

    $(document).on(""click"", "".teams .selecteds > tbody > tr td:last-child"", function (ev) {
        ev.stopPropagation();
    });

    $(document).off(""click"", "".teams .selecteds input.allowEdit"");
    $(document).on(""click"", "".teams .selecteds input.allowEdit"", function (e) {
        e.stopPropagation();
        var row = $(this).parents(""tr"").first();
        allowTeamEdit(row.data(""id""), $(this).is("":checked""), $(this).parents("".teams"").find("".teamsHdn""));
    });

    function addTeam(id, editAllowed, hiddenElement) {
        var selectedTeams = new Object();
        if (hiddenElement.val() != """" && hiddenElement.val() != undefined) {
            selectedTeams = JSON.parse(hiddenElement.val());
        }
        if (editAllowed == undefined) editAllowed = false;
        selectedTeams[id] = { id: parseInt(id), editAllowed: editAllowed };
        hiddenElement.val(JSON.stringify(selectedTeams));
    }

    function removeTeam(id, hiddenElement) {
        var selectedTeams = new Object();
        if (hiddenElement.val() != """" && hiddenElement.val() != undefined) {
            selectedTeams = JSON.parse(hiddenElement.val());
        }
        delete selectedTeams[id];
        hiddenElement.val(JSON.stringify(selectedTeams));
    }

    function allowTeamEdit(id, allowed, hiddenElement) {
        var selectedTeams = new Object();
        if (hiddenElement.val() != """" && hiddenElement.val() != undefined) {
            selectedTeams = JSON.parse(hiddenElement.val());
        }
        selectedTeams[id].editAllowed = allowed;
        hiddenElement.val(JSON.stringify(selectedTeams));
    }
</script>

    ");
                // Renders the container's child at index 5 for the addrule action. The script
                // above keeps its agent and team pickers in hidden .agentsHdn and .teamsHdn fields
                // as JSON keyed by id. For example, {"5":{"id":5,"editAllowed":true}} after agent
                // 5 is picked. Agents default to editAllowed true and teams to false. Clicks on a
                // selected row's last cell stop propagation, so ticking allowEdit does not move
                // the row back.
                parameterContainer.Controls[5].RenderControl(writer);
                writer.Write("\r\n\r\n");
            }
            else if (!IsPostBack && Request["action"] == "editrule")
            {
                // Rule-edit dialog. On ready, each action row whose type is not 6 or 7 loads its
                // select from getdata and marks the option matching the row's data-selected value.
                // For types 5 and 9, an inactive item is still listed when it is the selected one,
                // shown grey and flagged data-inactive. Every .conditiontext is test-compiled as a
                // case-insensitive RegExp to show or hide its .regexerror. setMemberValues then
                // rebuilds the agent and team JSON fields from the rows already selected, and
                // setAvailableActions trims the type lists.
                writer.Write(@"
<style type=""text/css"">
    #actiontr .removeAction
    {
        display: none;
    }
    #DialogLoader
    {
        overflow-x: hidden;
    }
    fieldset 
    {
        margin-top: 7px;
    }
</style>

<script type=""text/javascript"">
    var selectedAgents = new Object();
    var selectedTeams = new Object();

    $(document).ready(function () {
        $('#actionstable > tbody > tr').each(function () {
            var element = $(this);
            var selected = $(this).find('.actionaction').data('selected');
            var type = $(this).find('.actiontype').val();
            if ((type != '6' && type != '7') || type == undefined) {
                $.ajaxSetup(({ cache: false }));
                $.getJSON('");
                // Path prefix for the getdata lookup of each existing action row.
                writer.Write(LS.General.PathPrefix());
                // The callback captures element and selected from its own row, so replies that
                // arrive in any order still fill the right select.
                writer.Write(@"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=getdata&type=' + type, function (data) {
                    if (!data.Error) {
                        var options = '';
                        var inactiveAgentSelected = false;
                        $.each(data.ReturnValues.Items, function (key, val) {
                            if ((type != '5' && type != '9') || val.active || selected == val.id) {
                                var inactive = ((type == '5' || type == '9') && selected == val.id && !val.active);
                                if (inactive) inactiveAgentSelected = true;
                                options += '<option value=""' + val.id + '""' + (selected == val.id ? 'selected=""selected""' : '') + (inactive ? 'data-inactive=""true"" style=""color:gray""' : '') +'>' + val.name + '</option>';
                                
                            }
                        });
                        var inactiveAgentMsg = """";
                        if (inactiveAgentSelected) inactiveAgentMsg = ""<span id='inactiveAgentWarning' style='color: tomato; margin-left: 5px'><img src='");
                // Path prefix for the warning icon inside the inactive-agent notice.
                writer.Write(LS.General.PathPrefix());
                // When an inactive item is selected, the notice span, with the fixed id
                // inactiveAgentWarning, goes right after that row's select. fillActionlist here
                // also hides .taskconstruction and .followupconstruction and removes any
                // #inactiveAgentWarning before choosing what to show, so changing a row's type
                // clears the notice.
                writer.Write(@"images/warning.gif'/> An inactive agent is selected</span>"";

                        element.find('.actionaction').html(options).after(inactiveAgentMsg);
                    }
                });
            }
            $.each($('.conditiontext'),
                function() {
                    try {
                        var regex = new RegExp($(this).val(), 'i');
                        $(this).parents().filter(""tr"").find('.errorTd').find("".regexerror"").hide();
                    } catch (err) {
                        $(this).parents().filter(""tr"").find('.errorTd').find("".regexerror"").show();
                    }
                });
        });

        setMemberValues();
        $("".number"").numeric();

        setAvailableActions();
    });

    $(document).off('change', '.taskrequired');
    $(document).on('change', '.taskrequired', function () {
        if ($(this).val() < 15) {
            $(this).val(15);
        }
    });

    $(document).off('change', '.actiontype');
    $(document).on('change', '.actiontype', function () {
        fillActionlist($(this));
    });

    function fillActionlist(element) {
        element.parent().parent().find('.actionaction').hide();
        element.parent().parent().find('div.taskconstruction').hide();
        element.parent().parent().find('div.followupconstruction').hide();
        $(""#inactiveAgentWarning"").remove();
        if (element.val() == '6') {
            element.parent().parent().find('.taskconstruction').show();
        }
        else if (element.val() == '7')
        {
            element.parent().parent().find('.followupconstruction').show();
        }
        else if (element.val() == '8') {
        }
        else {
            $.ajaxSetup(({ cache: false }));
            $.getJSON('");
                // Path prefix for the getdata lookup when an action type changes.
                writer.Write(LS.General.PathPrefix());
                // A changed type lists only active items for types 5 and 9 and pre-selects
                // nothing. New conditions get an emptied .conditiontext. #addAction copies
                // #actiontr live, and the removal loop and setAvailableActions skip the select
                // with id actiontypedummy, so that select keeps its full option list. After the
                // copy is renamed, the radios that were checked before it went in are clicked
                // again. The copied agent options are unselected and enabled, and
                // setAvailableActions runs once more.
                writer.Write(@"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=getdata&type=' + element.val(), function (data) {
                if (!data.Error) {
                    var options = '';

                    $.each(data.ReturnValues.Items, function (key, val) {
                        if ((element.val() != '5' && element.val() != '9') || val.active) {
                            options += '<option value=""' + val.id + '"">' + val.name + '</option>';
                        }
                    });
                    element.parent().parent().find('.actionaction').html(options);
                }
            });
            element.parent().parent().find('.actionaction').show();
        }

        setAvailableActions();
    }

    $(document).off('click', '.removeCondition');
    $(document).on('click', '.removeCondition', function (e) {
        e.preventDefault();
        if ($('#conditionstable tr').length == 1) CustomAlert('Need at least one condition.');
        else {
            if ($(this).parent().parent().attr('id') == 'conditiontr') $(this).parent().parent().next().attr('id', 'conditiontr');
            $(this).parent().parent().remove();
        }
    });

    $(document).off('click', '.removeAction');
    $(document).on('click', '.removeAction', function (e) {
        e.preventDefault();
        $(this).closest('.actiontd').parent().remove();
        setAvailableActions();
    });

    $(document).off('click', '#addCondition');
    $(document).on('click', '#addCondition', function (e) {
        e.preventDefault();
        $('#conditionstable').append('<tr>' + $('#conditiontr').html() + '</tr>');
        $('#conditionstable tr:last-child').find('.conditiontype').val(1);
        $('#conditionstable tbody > tr:last-child').find('.removeCondition').show();
        $('#nrofconditions').val(parseInt($('#nrofconditions').val()) + 1);
        $('#conditionstable tr:last-child').find('.conditiontype').attr('name', 'conditiontype' + $('#nrofconditions').val());
        $('#conditionstable tr:last-child').find('.conditioncondition').attr('name', 'conditioncondition' + $('#nrofconditions').val());
        $('#conditionstable tr:last-child').find('.conditiontext').val("""");
        $('#conditionstable tr:last-child').find('.conditiontext').attr('name', 'conditiontext' + $('#nrofconditions').val());
        $('#conditionstable tr:last-child').find('.conditiontype').attr('id', 'conditiontype' + $('#nrofconditions').val());
        $('#conditionstable tr:last-child').find('.conditioncondition').attr('id', 'conditioncondition' + $('#nrofconditions').val());
        $('#conditionstable tr:last-child').find('.conditiontext').attr('id', 'conditiontext' + $('#nrofconditions').val());
        $('#conditionstable tr:last-child').find('.errorTd').find("".regexerror"").hide();
    });

    $(document).off('click', '#addAction');
    $(document).on('click', '#addAction', function (e) {
        e.preventDefault();
        var radios = '';
        $('#frmAddRule input:radio:checked').each(function () {
            radios += (radios == '' ? '' : ',') + $(this).attr('id');
        });

        var action = $('<tr>' + $('#actiontr').html() + '</tr>');

        $('#actionstable .actiontype').each(function () {
            if ($(this).attr('id') != 'actiontypedummy' && $(this).val() != '6') action.find('.actiontype option[value=""' + $(this).val() + '""]').remove();
        });

        $('#actionstable').append(action);
        action.find('.actiontype').val(1);
        fillActionlist(action.find('.actiontype'));
        $('#nrofactions').val(parseInt($('#nrofactions').val()) + 1);

        action.find('.actiontype').attr('name', 'actiontype' + $('#nrofactions').val()).attr('id', 'actiontype' + $('#nrofactions').val());
        action.find('.actionaction').attr('name', 'actionaction' + $('#nrofactions').val()).attr('id', 'actionaction' + $('#nrofactions').val());
        action.find('.agentsHdn').attr('name', 'agents' + $('#nrofactions').val());
        action.find('.teamsHdn').attr('name', 'teams' + $('#nrofactions').val());
        action.find('.tasktypeselect').attr('name', 'tasktypeselect' + $('#nrofactions').val()).attr('id', 'tasktypeselect' + $('#nrofactions').val());
        action.find('.taskdelay').attr('name', 'taskdelay' + $('#nrofactions').val()).attr('id', 'taskdelay' + $('#nrofactions').val());
        action.find('.taskrequired').attr('name', 'taskrequired' + $('#nrofactions').val()).attr('id', 'taskrequired' + $('#nrofactions').val());
        action.find('.tasktitle').attr('name', 'tasktitle' + $('#nrofactions').val()).attr('id', 'tasktitle' + $('#nrofactions').val());
        action.find('.taskdescription').attr('name', 'taskdescription' + $('#nrofactions').val()).attr('id', 'taskdescription' + $('#nrofactions').val());
        action.find('.followupdays').attr('name', 'followupdays' + $('#nrofactions').val()).attr('id', 'followupdays' + $('#nrofactions').val());
        action.find('.followuptypex').attr('name', 'followuptype' + $('#nrofactions').val()).attr('id', 'followuptypex' + $('#nrofactions').val());
        action.find('.followuptypey').attr('name', 'followuptype' + $('#nrofactions').val()).attr('id', 'followuptypey' + $('#nrofactions').val());
        action.find('.followuptypexlabel').attr('for', 'followuptypex' + $('#nrofactions').val());
        action.find('.followuptypeylabel').attr('for', 'followuptypey' + $('#nrofactions').val());
        action.find('.allday').attr('name', 'allday' + $('#nrofactions').val()).attr('id', 'allday' + $('#nrofactions').val()).parent().prev().find('label').attr('for', 'allday' + $('#nrofactions').val());
        action.find('.showtoteam').attr('name', 'showtoteam' + $('#nrofactions').val()).attr('id', 'showtoteam' + $('#nrofactions').val()).parent().prev().find('label').attr('for', 'showtoteam' + $('#nrofactions').val());

        var arr = radios.split(',');
        $.each(arr, function (key, value) {
            $('#' + value).trigger('click');
        });
        action.find('.agents').find(""option"").attr(""selected"", false);
        action.find('.agents').find(""option"").prop(""disabled"", false);
        action.find('.ms-container').remove();
        $("".number"").numeric();

        setAvailableActions();
    });

    function setAvailableActions() {
        var tempDummy = $('<tr>' + $('#actiontr').html() + '</tr>');
        $('#actionstable .actiontype').each(function () {
            if ($(this).attr('id') != 'actiontypedummy') tempDummy.find('.actiontype option[value=""' + $(this).val() + '""]').remove();
        });
        $('#actionstable .actiontype').each(function () {
            if ($(this).attr('id') != 'actiontypedummy') {
                var element = $(this);
                element.find('option').each(function () {
                    if ($(this).attr('value') != '6' && !$(this).is(':selected') && tempDummy.find('.actiontype option[value=""' + $(this).attr('value') + '""]').html() === undefined) $(this).remove();
                });
                tempDummy.find('.actiontype option').each(function () {
                    if (element.find('option[value=""' + $(this).attr('value') + '""]').html() === undefined) element.append('<option value=""' + $(this).attr('value') + '"">' + $(this).html() + '</option>');
                });
                sortSelectOptions($(this));
            }
        });
    }

    $(document).off('change', '.followuptypey');
    $(document).on('change', '.followuptypey', function () {
        if ($(this).prop('checked')) $(this).parent().parent().find('.followupdays').prop('disabled', '');
        else $(this).parent().parent().find('.followupdays').prop('disabled', 'disabled');
    });
    $(document).off('change', '.followuptypex');
    $(document).on('change', '.followuptypex', function () {
        if ($(this).prop('checked')) $(this).parent().parent().parent().find('.followupdays').prop('disabled', 'disabled');
        else $(this).parent().parent().parent().find('.followupdays').prop('disabled', '');
    });

    $(document).on('keyup', '.conditiontext', function () {
        try {
            var regex = new RegExp($(this).val(), 'i');
            $(this).parents().filter(""tr"").find('.errorTd').find("".regexerror"").hide();
        } catch (err) {
            $(this).parents().filter(""tr"").find('.errorTd').find("".regexerror"").show();
        }
    });

    $(document).off('change', '.actionaction');
    $(document).on('change', '.actionaction', function () {
        if($(this).find("":selected"").data(""inactive"") == true) {
            var inactiveAgentMsg = ""<span id='inactiveAgentWarning' style='color: tomato; margin-left: 5px'><img src='");
                // Path prefix for the warning icon shown when a user picks an inactive item.
                writer.Write(LS.General.PathPrefix());
                // A change on any .actionaction adds the warning when the newly selected option
                // carries data-inactive, and removes it otherwise. The agent and team pickers,
                // their JSON helpers and their defaults match the add-rule script. allowAgentEdit
                // and allowTeamEdit write into an entry that addAgent or addTeam made earlier.
                // setMemberValues reads each selected row's allowEdit box and data-id and calls
                // addAgent or addTeam with them, so the hidden fields match the rendered selection
                // before any click.
                writer.Write(@"images/warning.gif'/> An inactive agent is selected</span>"";
            $(this).after(inactiveAgentMsg);
        }else {
            $(""#inactiveAgentWarning"").remove();
        }
    });

    $(document).off(""click"", "".agents .selectable > tbody > tr"");
    $(document).on(""click"", "".agents .selectable > tbody > tr"", function () {
        if (!$(this).is("".disabled"")) {
            var selectedTable = $(this).parents("".agents"").find("".selecteds"");
            var selectableTable = $(this).parents("".agents"").find("".selectable"");
            var id = $(this).data(""id"");

            $(this).append(""<td><input type='checkbox' class='allowEdit' checked/></td>"");

            selectedTable.find(""tbody"").append($(this));

            var agentRows = selectedTable.find(""tbody tr"");
            agentRows.sort(function (a, b) {
                var aName = $(a).find(""td.name"").html(),
                    bName = $(b).find(""td.name"").html();

                if (aName > bName) {
                    return 1;
                }
                if (aName < bName) {
                    return -1;
                }
                return 0;
            });
            agentRows.detach().appendTo(selectedTable);

            selectableTable.find(""tr[data-id='"" + id + ""']"").remove();
            addAgent(id, undefined, $(this).parents("".agents"").find("".agentsHdn""));
        }
    });

    $(document).off(""click"", "".agents .selecteds > tbody > tr"");
    $(document).on(""click"", "".agents .selecteds > tbody > tr"", function () {
        if (!$(this).is("".disabled"")) {
            var selectableTable = $(this).parents("".agents"").find("".selectable"");
            var row = $(this);
            row.find(""input"").parent().remove();

            selectableTable.append(row.clone());
            var agentRows = selectableTable.find(""tbody tr"");
            agentRows.sort(function (a, b) {
                var aName = $(a).find(""td.name"").html(),
                    bName = $(b).find(""td.name"").html();

                if (aName > bName) {
                    return 1;
                }
                if (aName < bName) {
                    return -1;
                }
                return 0;
            });

            agentRows.detach().appendTo(selectableTable);
            removeAgent($(this).data(""id""), $(this).parents("".agents"").find("".agentsHdn""));
            $(this).remove();
        }
    });

    $(document).on(""click"", "".agents .selecteds > tbody > tr td:last-child"", function (ev) {
        ev.stopPropagation();
    });

    $(document).off(""click"", "".agents .selecteds input.allowEdit"");
    $(document).on(""click"", "".agents .selecteds input.allowEdit"", function (e) {
        e.stopPropagation();
        var row = $(this).parents(""tr"").first();
        allowAgentEdit(row.data(""id""), $(this).is("":checked""), $(this).parents("".agents"").find("".agentsHdn""));
    });

    function addAgent(id, editAllowed, hiddenElement) {
        var selectedAgents = new Object();
        if (hiddenElement.val() != """" && hiddenElement.val() != undefined) {
            selectedAgents = JSON.parse(hiddenElement.val());
        }
        if (editAllowed == undefined) editAllowed = true;
        selectedAgents[id] = { id: parseInt(id), editAllowed: editAllowed };
        hiddenElement.val(JSON.stringify(selectedAgents));
    }

    function removeAgent(id, hiddenElement) {
        var selectedAgents = new Object();
        if (hiddenElement.val() != """" && hiddenElement.val() != undefined) {
            selectedAgents = JSON.parse(hiddenElement.val());
        }
        delete selectedAgents[id];
        hiddenElement.val(JSON.stringify(selectedAgents));
    }

    function allowAgentEdit(id, allowed, hiddenElement) {
        var selectedAgents = new Object();
        if (hiddenElement.val() != """" && hiddenElement.val() != undefined) {
            selectedAgents = JSON.parse(hiddenElement.val());
        }
        selectedAgents[id].editAllowed = allowed;
        hiddenElement.val(JSON.stringify(selectedAgents));
    }

    $(document).off(""click"", "".teams .selectable > tbody > tr"");
    $(document).on(""click"", "".teams .selectable > tbody > tr"", function () {
        if (!$(this).is("".disabled"")) {
            var row = $(this);
            var id = row.data(""id"");
            var selectedTable = $(this).parents("".teams"").find("".selecteds"");
            var selectableTable = $(this).parents("".teams"").find("".selectable"");
            $(this).append(""<td><input type='checkbox' class='allowEdit'/></td>"");

            selectedTable.find(""tbody"").append(row);

            var teamRows = selectedTable.find(""tbody tr"");

            //sort
            teamRows.sort(function (a, b) {
                var aName = $(a).find(""td.name"").html(),
                    bName = $(b).find(""td.name"").html();

                if (aName > bName) {
                    return 1;
                }
                if (aName < bName) {
                    return -1;
                }
                return 0;
            });
            teamRows.detach().appendTo(selectedTable);

            selectableTable.find(""tr[data-id='"" + id + ""']"").remove();
            addTeam(id, undefined, $(this).parents("".teams"").find("".teamsHdn""));
        }
    });

    $(document).off(""click"", "".teams .selecteds > tbody > tr"");
    $(document).on(""click"", "".teams .selecteds > tbody > tr"", function () {
        if (!$(this).is("".disabled"")) {
            var selectableTable = $(this).parents("".teams"").find("".selectable"");
            $(this).find(""input"").parent().remove();

            selectableTable.append($(this).clone());
            var teamRows = selectableTable.find(""tbody tr"");

            //sort
            teamRows.sort(function (a, b) {
                var aName = $(a).find(""td.name"").html(),
                    bName = $(b).find(""td.name"").html();

                if (aName > bName) {
                    return 1;
                }
                if (aName < bName) {
                    return -1;
                }
                return 0;
            });
            teamRows.detach().appendTo(selectableTable);
            removeTeam($(this).data(""id""), $(this).parents("".teams"").find("".teamsHdn""));
            $(this).remove();
        }
    });

    $(document).on(""click"", "".teams .selecteds > tbody > tr td:last-child"", function (ev) {
        ev.stopPropagation();
    });

    $(document).off(""click"", "".teams .selecteds input.allowEdit"");
    $(document).on(""click"", "".teams .selecteds input.allowEdit"", function (e) {
        e.stopPropagation();
        var row = $(this).parents(""tr"").first();
        allowTeamEdit(row.data(""id""), $(this).is("":checked""), $(this).parents("".teams"").find("".teamsHdn""));
    });

    function addTeam(id, editAllowed, hiddenElement) {
        var selectedTeams = new Object();
        if (hiddenElement.val() != """" && hiddenElement.val() != undefined) {
            selectedTeams = JSON.parse(hiddenElement.val());
        }
        if (editAllowed == undefined) editAllowed = false;
        selectedTeams[id] = { id: parseInt(id), editAllowed: editAllowed };
        hiddenElement.val(JSON.stringify(selectedTeams));
    }

    function removeTeam(id, hiddenElement) {
        var selectedTeams = new Object();
        if (hiddenElement.val() != """" && hiddenElement.val() != undefined) {
            selectedTeams = JSON.parse(hiddenElement.val());
        }
        delete selectedTeams[id];
        hiddenElement.val(JSON.stringify(selectedTeams));
    }

    function allowTeamEdit(id, allowed, hiddenElement) {
        var selectedTeams = new Object();
        if (hiddenElement.val() != """" && hiddenElement.val() != undefined) {
            selectedTeams = JSON.parse(hiddenElement.val());
        }
        selectedTeams[id].editAllowed = allowed;
        hiddenElement.val(JSON.stringify(selectedTeams));
    }


    function setMemberValues() {
        var agentSelected = $("".agents .selecteds"");
        var teamSelected = $("".teams .selecteds"");

        $.each(agentSelected, function() {
            $.each($(this).find(""tbody tr""), function () {
                var editAllowed = $(this).find(""input.allowEdit"").is("":checked"");
                var id = $(this).data(""id"");
                var hiddenElement = $(this).parents("".agents"").find("".agentsHdn"");
                addAgent(id, editAllowed, hiddenElement);
            });
        });

        $.each(teamSelected, function () {
            $.each($(this).find(""tbody tr""), function () {
                var editAllowed = $(this).find(""input.allowEdit"").is("":checked"");
                var id = $(this).data(""id"");
                var hiddenElement = $(this).parents("".teams"").find("".teamsHdn"");
                addTeam(id, editAllowed, hiddenElement);
            });
        });

        
    }

</script>

    ");
                // Renders the container's child at index 6 for the editrule action.
                parameterContainer.Controls[6].RenderControl(writer);
                writer.Write("\r\n\r\n");
            }
            else if (!IsPostBack && Request["action"] == "addautomaticclose")
            {
                // Automatic-close add dialog. Ticking types in #actickettypes writes their data-id
                // values into #selectedactypes as a comma list. A .closependingtag link appends
                // its HTML to the textarea in the row above, but only while that textarea is
                // visible. #mail1 and #mail2 slide their message areas down or up, and the
                // placeholder shows again only once the slide up has finished. On ready,
                // fillStates requests acunfilledstates.
                writer.Write(@"
<script type=""text/javascript"">
    $(document).ready(function () {
        fillStates();
    });

    $(document).off('change', '#actickettypes input');
    $(document).on('change', '#actickettypes input', function() {
        setSelectedactypes();
    });

    function setSelectedactypes() {
        var typeids = '';
        $('#actickettypes input:checked').each(function () {
            if (typeids != '') typeids += ',';
            typeids += $(this).attr('data-id');
        });
        $('#selectedactypes').val(typeids);
    }

    $(document).off('click', '.closependingtag');
    $(document).on('click', '.closependingtag', function (e) {
        e.preventDefault();
        var id = $(this).parent().parent().prev().find('textarea').attr('id');
        if ($('#' + id).is("":visible"")) $('#' + id).val($('#' + id).val() + $(this).html());
    });

    $(document).off('change', '#mail1');
    $(document).on('change', '#mail1', function () {
        if ($(this).prop('checked')) {
            $('#m1placeholder').hide();
            $('#message1').slideDown();
        }
        else {
            $('#message1').slideUp(function () { $('#m1placeholder').show(); });
        }
    });
    $(document).off('change', '#mail2');
    $(document).on('change', '#mail2', function () {
        if ($(this).prop('checked')) {
            $('#m2placeholder').hide();
            $('#message2').slideDown();
        }
        else {
            $('#message2').slideUp(function () { $('#m2placeholder').show(); });
        }
    });

    function fillStates() {
        $.get('");
                // Path prefix for the acunfilledstates lookup.
                writer.Write(LS.General.PathPrefix());
                // State rows are built from [id, label, colour] entries as in the template
                // dialogs. fillTypes requests actypesnotinstate with the ticked state list.
                writer.Write(@"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=acunfilledstates', function (data) {
            var dat = JSON.parse(data);
            var options = '';
            var teller = 0;
            var splitted = $('#shownstates').val().split(',');
            $.each(dat.AddedRows, function (key, val) {
                teller++;
                options += '<tr style=""color: ' + val[2] + ';""><td><input type=""checkbox"" class=""tsselect"" data-typeid=""' + val[0] + '"" id=""ts' + teller + '"" ' + ($.inArray(val[0], splitted) > -1 ? 'checked=""checked""' : '') + '></td><td><label for=""ts' + teller + '"">' + val[1] + '</label></td></tr>';
            });
            $('#tstates').html(options);
            if (dat.AddedRows.length > 0) {
                fillTypes();
            }
            statestosave();
        });
    }

    function fillTypes() {
        $.get('");
                // Path prefix for the actypesnotinstate lookup.
                writer.Write(LS.General.PathPrefix());
                // Type rows come from the reply, pre-ticked when found in #showntypes.
                writer.Write(@"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=actypesnotinstate&stateid=' + $('#shownstates').val(), function (data) {
            dat = JSON.parse(data);
            options = '';
            var teller = 0;
            var splitted = $('#showntypes').val().split(',');
            $.each(dat.AddedRows, function (key, val) {
                teller++;
                options += '<tr><td><input type=""checkbox"" class=""ttselect"" data-typeid=""' + val[0] + '"" id=""tt' + teller + '"" ' + ($.inArray(val[0], splitted) > -1 ? 'checked=""checked""' : '') + '></td><td><label for=""tt' + teller + '""><img alt="""" src=""");
                // Path prefix for the type icons, named by val[2].
                writer.Write(LS.General.PathPrefix());
                // With no state ticked, statestosave hides .autoclosetypes and disables #dialogOK
                // without requesting types. Otherwise it shows them and calls fillTypes.
                // typesToSave enables OK only when at least one type and one state are ticked, so
                // a ticked state with no type keeps OK disabled. An empty type reply leaves one
                // blank row. The select-all links use rel '1' to tick everything and '2' to clear,
                // then run the matching save function.
                writer.Write(@"helpdesk/icons/' + val[2] + '"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;' + val[1] + '</label></td></tr>';
            });
            $('#ttypes').html(options);
            if (dat.AddedRows.length == 0) $('#ttypes').html('<tr><td>&nbsp;</td></tr>');
            typesToSave();
        });
    }

    function statestosave() {
        var stateids = '';
        $('.tsselect').each(function () {
            if ($(this).prop('checked')) {
                if (stateids != '') stateids += ',';
                stateids += $(this).data('typeid');
            }
        });
        $('#shownstates').val(stateids);
        if (stateids === '') {
            $('.autoclosetypes').hide();
            $("".ui-dialog-buttonset"").children('#dialogOK').addClass(""ui-state-disabled"");
            $("".ui-dialog-buttonset"").children('#dialogOK').prop(""disabled"", true);
        }
        else {
            $('.autoclosetypes').show();
            fillTypes();
        }
    }

    function typesToSave() {
        var typeids = '';
        $('.ttselect').each(function () {
            if ($(this).prop('checked')) {
                if (typeids != '') typeids += ',';
                typeids += $(this).data('typeid');
            }
        });
        $('#showntypes').val(typeids);
        if (typeids === '' || $('.tsselect:checked').length === 0) {
            $("".ui-dialog-buttonset"").children('#dialogOK').addClass(""ui-state-disabled"");
            $("".ui-dialog-buttonset"").children('#dialogOK').prop(""disabled"", true);
        } else {
            $("".ui-dialog-buttonset"").children('#dialogOK').removeClass(""ui-state-disabled"");
            $("".ui-dialog-buttonset"").children('#dialogOK').prop(""disabled"", false);
        }
    }

    $(document).off('click', '.ttselect');
    $(document).on('click', '.ttselect', function () {
        typesToSave();
    });

    $(document).off('click', '.tsselect');
    $(document).on('click', '.tsselect', function () {
        statestosave();
    });

    $(document).off('click', '#selectalltypes');
    $(document).on('click', '#selectalltypes', function (e) {
        e.preventDefault();
        if ($(this).attr('rel') == '1') {
            $('#ttypes input').each(function () {
                if (!$(this).prop('checked')) $(this).prop('checked', true);
            });
            $(this).html('Deselect all types');
            $(this).attr('rel', 2);
        }
        else {
            $('#ttypes input').each(function () {
                if ($(this).prop('checked')) $(this).prop('checked', false);
            });
            $(this).html('Select all available types');
            $(this).attr('rel', 1);
        }
        typesToSave();
    });

    $(document).off('click', '#selectallstates');
    $(document).on('click', '#selectallstates', function (e) {
        e.preventDefault();
        if ($(this).attr('rel') == '1') {
            $('#tstates input').each(function () {
                if (!$(this).prop('checked')) $(this).prop('checked', true);
            });
            $(this).html('Deselect all states');
            $(this).attr('rel', 2);
        }
        else {
            $('#tstates input').each(function () {
                if ($(this).prop('checked')) $(this).prop('checked', false);
            });
            $(this).html('Select all available states');
            $(this).attr('rel', 1);
        }
        statestosave();
    });
</script>
    ");
                // Renders the container's child at index 7 for the addautomaticclose action.
                parameterContainer.Controls[7].RenderControl(writer);
                writer.Write("\r\n");
            }
            else if (!IsPostBack && Request["action"] == "alterautoclosetypes")
            {
                // Automatic-close type change dialog. On ready, fillStates requests
                // acunfilledstates with the request's id as origid.
                writer.Write(@"
<script type=""text/javascript"">
    $(document).ready(function () {
        fillStates();
    });

    function fillStates() {
        $.get('");
                // Path prefix for the acunfilledstates lookup of the type change dialog.
                writer.Write(LS.General.PathPrefix());
                writer.Write(@"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=acunfilledstates&origid=");
                // Writes the request's id, HTML-encoded, as origid.
                writer.Write(HttpUtility.HtmlEncode(Request["id"]));
                // State rows are built as in the add dialog. Here statestosave always calls
                // fillTypes, even with no state ticked. In that case typesToSave keeps OK
                // disabled, because no .tsselect is checked.
                writer.Write(@"', function (data) {
            var dat = JSON.parse(data);
            var options = '';
            var teller = 0;
            var splitted = $('#shownstates').val().split(',');
            $.each(dat.AddedRows, function (key, val) {
                teller++;
                options += '<tr style=""color: ' + val[2] + ';""><td><input type=""checkbox"" class=""tsselect"" data-typeid=""' + val[0] + '"" id=""ts' + teller + '"" ' + ($.inArray(val[0], splitted) > -1 ? 'checked=""checked""' : '') + '></td><td><label for=""ts' + teller + '"">' + val[1] + '</label></td></tr>';
            });
            $('#tstates').html(options);
            if (dat.AddedRows.length > 0) {
                fillTypes();
            }
            statestosave();
        });
    }

    function fillTypes() {
        $.get('");
                // Path prefix for the actypesnotinstate lookup of the type change dialog.
                writer.Write(LS.General.PathPrefix());
                writer.Write(@"configuration/HelpdeskEmail/HelpdeskEmailActions.aspx?action=actypesnotinstate&stateid=' + $('#shownstates').val() + '&origid=");
                // Writes the request's id, HTML-encoded, as origid.
                writer.Write(HttpUtility.HtmlEncode(Request["id"]));
                writer.Write(@"', function (data) {
            dat = JSON.parse(data);
            options = '';
            var teller = 0;
            var splitted = $('#showntypes').val().split(',');
            $.each(dat.AddedRows, function (key, val) {
                teller++;
                options += '<tr><td><input type=""checkbox"" class=""ttselect"" data-typeid=""' + val[0] + '"" id=""tt' + teller + '"" ' + ($.inArray(val[0], splitted) > -1 ? 'checked=""checked""' : '') + '></td><td><label for=""tt' + teller + '""><img alt="""" src=""");
                // Path prefix for the type icons.
                writer.Write(LS.General.PathPrefix());
                // An empty type reply gets one blank row. This dialog has no select-all links;
                // only single ticks call statestosave and typesToSave.
                writer.Write(@"helpdesk/icons/' + val[2] + '"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;' + val[1] + '</label></td></tr>';
            });
            $('#ttypes').html(options);
            if (dat.AddedRows.length == 0) $('#ttypes').html('<tr><td>&nbsp;</td></tr>');
            typesToSave();
        });
    }

    function statestosave() {
        var stateids = '';
        $('.tsselect').each(function () {
            if ($(this).prop('checked')) {
                if (stateids != '') stateids += ',';
                stateids += $(this).data('typeid');
            }
        });
        $('#shownstates').val(stateids);
        fillTypes();
    }

    function typesToSave() {
        var typeids = '';
        $('.ttselect').each(function () {
            if ($(this).prop('checked')) {
                if (typeids != '') typeids += ',';
                typeids += $(this).data('typeid');
            }
        });
        $('#showntypes').val(typeids);
        if (typeids === '' || $('.tsselect:checked').length === 0) {
            $("".ui-dialog-buttonset"").children('#dialogOK').addClass(""ui-state-disabled"");
            $("".ui-dialog-buttonset"").children('#dialogOK').prop(""disabled"", true);
        } else {
            $("".ui-dialog-buttonset"").children('#dialogOK').removeClass(""ui-state-disabled"");
            $("".ui-dialog-buttonset"").children('#dialogOK').prop(""disabled"", false);
        }
    }

    $(document).off('click', '.ttselect');
    $(document).on('click', '.ttselect', function () {
        typesToSave();
    });

    $(document).off('click', '.tsselect');
    $(document).on('click', '.tsselect', function () {
        statestosave();
    });
</script>
    ");
                // Renders the container's child at index 8 for the alterautoclosetypes action.
                parameterContainer.Controls[8].RenderControl(writer);
                writer.Write("\r\n");
            }
        }
    }
}
