/*
 * Renders the credential dialogs as HTML fragments: an edit form for one stored credential, an add
 * form covering every credential type, and a CSV import form. FrameworkInitialize builds the three
 * forms in a fixed order and hands page rendering to RenderPage. RenderPage reads the "action"
 * request value, writes a nonce-tagged inline script, and then renders one form by its index in
 * the page's control collection. Each form draws its own markup through a render delegate that
 * writes HTML strings directly. Numeric CredentialType values are formatted into the scripts, so
 * the client-side comparisons follow the server's enum values.
 */
#pragma warning disable RCS1090

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Miletra.FeatureToggles;
using LS.Controllers;
using LS.CustomControls;
using LS.Enums;
using LS.Extensions;

public partial class configuration_Credentials_credentialsactions : LSPage
{
    /// <summary>
    /// Types that get the warning icon and the embedded feature-error row in the edit form when the
    /// license lacks feature access. The add form's warning script keeps its own, longer list and
    /// does not read this array.
    /// </summary>
    private static readonly CredentialType[] UnlimitedAssetsTypes =
    {
        CredentialType.IbmI, CredentialType.Mac, CredentialType.Aws, CredentialType.Office365,
        CredentialType.Azure, CredentialType.Intune, CredentialType.ChromeOs, CredentialType.AirWatch
    };

    /// <summary>
    /// Types that IsExcludedFromMapping offers only for "ipaddress" or "iprange" mappings. For any
    /// other mapping value, including an empty one, these types are left out of the type dropdown.
    /// </summary>
    private static readonly CredentialType[] IpCredentialTypes =
    {
        CredentialType.IbmI, CredentialType.Snmp, CredentialType.SnmpV3,
        CredentialType.Ssh, CredentialType.Mac, CredentialType.VMware
    };

    /// <summary>
    /// Builds the whole control tree in code at framework initialisation. Nothing comes from
    /// declarative markup, and the designer fields are assigned here.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        // The base call comes first so the page's own setup is done before properties are changed
        // and children are added.
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        // With view state off, no control state is kept between requests. Each render must rebuild
        // all values from the credential and the request.
        EnableViewState = false;
        // Posts back to these forms are not checked by the framework's event validation.
        EnableEventValidation = false;
        // Called here so the culture is set before any form markup is built or rendered.
        InitializeCulture();

        // The order of these three Add calls fixes the indices RenderPage uses: edit form at 0,
        // add form at 1, import form at 2. Reordering them renders the wrong form for an action.
        Controls.Add(BuildEditCredentialsForm());
        Controls.Add(BuildAddCredentialForm());
        Controls.Add(BuildImportForm());
        // Replaces the page's default child rendering. Only what RenderPage writes reaches the
        // response, and a form is output only when RenderPage renders it explicitly.
        SetRenderMethodDelegate(RenderPage);
    }

    /// <summary>
    /// Creates the edit form with no child controls. All of its content comes from
    /// RenderEditCredentialsForm.
    /// </summary>
    private HtmlForm BuildEditCredentialsForm()
    {
        frmEditCredentials = new HtmlForm { ID = "frmEditCredentials" };
        frmEditCredentials.Attributes["class"] = "frmConfigPopup";
        // Routes the form's rendering to RenderEditCredentialsForm, which writes the editcredd
        // table from the current credential.
        frmEditCredentials.SetRenderMethodDelegate(RenderEditCredentialsForm);
        return frmEditCredentials;
    }

    /// <summary>
    /// Creates the add form with two child checkboxes. Their insertion order matters because
    /// RenderAddCredentialForm renders Controls[0] in the password row and Controls[1] in the
    /// certificate thumbprint row.
    /// </summary>
    private HtmlForm BuildAddCredentialForm()
    {
        // Multipart encoding lets the form post file content as well as fields.
        addcredfrm = new HtmlForm { ID = "addcredfrm", Method = "post", Enctype = "multipart/form-data" };
        addcredfrm.Attributes["class"] = "frmConfigPopup";

        // The client type-change handler rewrites this checkbox's label text through
        // label[for="ScanSSHLink"], for example to "Show community" for SNMP or "Show secret" for
        // Azure and the cloud service type. The fixed ID keeps that selector working.
        ScanSSHLink = new CheckBox { ID = "ScanSSHLink", Text = "Show password" };
        // The class is the hook the add-form script's change handler binds to. The handler uses it
        // to pick which input to swap between password and text.
        ScanSSHLink.Attributes["class"] = "togglePasswordMode";
        ScanSSHLink.Attributes["rel"] = "password1";
        addcredfrm.Controls.Add(ScanSSHLink);

        // This checkbox has no ID, so the framework generates one. The script finds it only
        // through the toggleCertificateThumbprintMode class.
        CheckBox showThumbprint = new CheckBox { Text = "Show thumbprint" };
        showThumbprint.Attributes["class"] = "toggleCertificateThumbprintMode";
        showThumbprint.Attributes["rel"] = "thumbprint";
        addcredfrm.Controls.Add(showThumbprint);

        addcredfrm.SetRenderMethodDelegate(RenderAddCredentialForm);
        return addcredfrm;
    }

    /// <summary>
    /// The import form posts the chosen file back to this page with action=importcredentials. Its
    /// target is the hidden upload_target iframe, so the response loads there and the dialog is not
    /// replaced. The uploadDone script then reads the iframe's body.
    /// </summary>
    private HtmlForm BuildImportForm()
    {
        importForm = new HtmlForm
        {
            ID = "importForm",
            Method = "post",
            Action = "/Scanning/credentials/credentialsactions.aspx?action=importcredentials",
            Enctype = "multipart/form-data",
            Target = "upload_target"
        };

        // The only child of the import form, rendered by RenderImportForm as Controls[0].
        FileText = new FileUpload { ID = "FileText" };
        FileText.Attributes["size"] = "35";
        // The accept attribute only filters the browser's file picker. It does not stop other
        // files from being posted.
        FileText.Attributes["accept"] = ".csv";
        FileText.Attributes["data-cy"] = "credentials-choosefile";
        importForm.Controls.Add(FileText);

        // Routes the import form's rendering to RenderImportForm, which places the file input next
        // to the hidden iframe.
        importForm.SetRenderMethodDelegate(RenderImportForm);
        return importForm;
    }

    /// <summary>
    /// Picks the fragment to emit from the action request value: "editcred", "addcred" or
    /// "loadimportcredentials". Each one writes its script first and then the matching form. On a
    /// postback, or for any other action value, nothing is written.
    /// </summary>
    private void RenderPage(HtmlTextWriter writer, Control container)
    {
        // Expires set to -1 together with the no-cache headers makes browsers and proxies fetch
        // the dialog fresh each time. A stale fragment could otherwise show an old credential or
        // an old type list.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        //Load Possible imports
        if (!IsPostBack)
        {

            // Edit dialog. It reads "action" from the query string only, then renders the edit
            // form, which is Controls[0].
            if (Request.QueryString["action"] == "editcred")
            {
                // Placeholders: {0} HTML-encoded CSP nonce, {1} and {2} path prefix, {3} icon file
                // for the credential's type, {4} an extra statement that drops "required" from the
                // toggled input only when the "id" query value is "SNMP", and {5} status text
                // colour by dark mode. The script hides the show-toggles until the user types,
                // because the fields start with the "*****" placeholder. Showing a field rebuilds
                // the input as text or password, emptying "*****" and escaping single quotes as
                // &#39; so the rebuilt value attribute stays intact.
                writer.Write(string.Format(@"
<script nonce=""{0}"" type=""text/javascript"">

    $(document).ready(function () {{

        $("".infoIcon"").tooltip({{ 
            content: ""<img src='{1}images/exampleSSH2.png' />""        
        }});
        $("".jsonKeyInfoIcon"").tooltip({{ 
            content: ""<img src='{1}images/exampleJSONKey.png' />""        
        }});

        $('#privacytype').trigger('change');
        $('#authtype').trigger('change');
    }});
    $("".togglePasswordMode"").closest(""td"").hide();
    $("".togglePasswordMode2"").closest(""td"").hide();
    $("".togglePasswordModeSudo"").closest(""td"").hide();
    $("".toggleCertificateThumbprintMode"").closest(""td"").hide();
    $("".toggleClientSecretMode"").closest(""td"").hide();
    $(""#chkWinp"").closest(""span"").hide();
    $(""#password"").on(""keyup"", function (event) {{
        $("".togglePasswordMode"").closest(""td"").show();
    }});
    $(""#password2"").on(""keyup"", function(event) {{
        $("".togglePasswordMode2"").closest(""td"").show();
    }});
    $(""#passwordsudo"").on(""keyup"", function (event) {{
        $("".togglePasswordModeSudo"").closest(""td"").show();
    }});
    $(""#certificateThumbprint"").on(""keyup"", function (event) {{
        $("".toggleCertificateThumbprintMode"").closest(""td"").show();
    }});    
    $(""#clientSecret"").on(""keyup"", function (event) {{
        $("".toggleClientSecretMode"").closest(""td"").show();
    }});

    $(""#ui-dialog-title-DialogLoader"").before(""<img style='float:left; padding-right:5px;' src='{2}images/{3}' />"");

    //Show Hide password
    $("".togglePasswordMode, .togglePasswordMode2, .togglePasswordModeSudo"").change(function (event) {{
        var id = """";
        var p = """";

        if (event.currentTarget.getAttribute('class') == 'togglePasswordMode') {{
            id = ""password"";
            p = $(""#password"");
        }} else if (event.currentTarget.getAttribute('class') == 'togglePasswordMode2'){{
            id = ""password2"";
            p = $(""#password2"");
        }} else {{
            id = ""passwordsudo"";
            p = $(""#passwordsudo"");
        }}

        var text = p.val().replace(/\'/g, '&#39;');

        //Password is not always required
        var credType = $('#type').val();
        if (!credType) {{
            credType = $('#labelType').html();
            if (credType === 'SSH' && $('#sshCertificateRadio').prop('checked')) {{
                credType = 'SSH Certificate';
            }}
        }}

        var classLevel = """";
        if (credType !== 'SNMP(v3)' && credType !== 'SSH' && credType !== 'SSH Certificate') {{
            classLevel = ""class='required'"";
        }}

        if (p.prop(""type"") == ""password"") {{
            if (text == ""*****"") text = """";
            p.after(""<input type='text' "" + classLevel + "" id='"" + id + ""' value='"" + text + ""' name='"" + id + ""' style='width: 300px;'/>"");
            p.remove();
        }} else if (p.prop(""type"") == ""text"") {{
            p.after(""<input type='password' "" + classLevel + "" id='"" + id + ""' value='"" + text + ""' name='"" + id + ""' style='width: 300px;'/>"");
            p.remove();
        }} else {{
            CustomAlert(""error showing/hiding password"", ""Error"", ""error"");
        }}

        $('#privacytype').trigger('change');
        $('#authtype').trigger('change');

        //event.preventDefault();
        {4}
    }});

    $(""input[type=password]"").focus(function (event) {{
        if ($(this).val() == ""*****"") $(this).val("""");
    }});

    //Encryption key is obligatory if an privacy type is selected
    $(document).off('change', '#privacytype');
    $(document).on('change', '#privacytype', function () {{
        if ($(this).val() == '0') {{
            $('#password2').removeClass('required');
        }}
        else $('#password2').addClass('required');
    }});

    $(document).off('change', '#authtype');
    $(document).on('change', '#authtype', function () {{
        if ($(this).val() == '0') {{
            $('#password').removeClass('required');
        }}
        else $('#password').addClass('required');
    }});

    //Trigger event right after event handler is bound
    $('#authtype').trigger('change');
    
    //Not all fields are required
    var selectedCred = $('#type').val();
    if (selectedCred == 'SNMP(v3)') {{
        $(""#password"").removeClass('required');
        $(""#password2"").removeClass('required');
    }} else if (selectedCred == 'SSH') {{
        $(""#password"").removeClass('required');
    }} else if (selectedCred == 'SSHCertificate') {{
        $(""#password"").removeClass('required');
        $('.sshKey').show();
    }}

    $(document).off(""keyup change"", '#name');
    $(document).on('keyup change', '#name', function () {{
        var currentTarget = $(this);
        var inputLength = currentTarget.val().length;
        $("".ui-dialog-buttonpane .verror"").remove();

        if (inputLength >= 100) {{
            $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the name is 100 characters.<br /></span><br></div>"");
        }}
    }});

    $(document).off(""keyup change"", '#login, #password');
    $(document).on('keyup change', '#login, #password', function () {{
        var currentTarget = $(this);
        var inputLength = currentTarget.val().length;
        $("".ui-dialog-buttonpane .verror"").remove();

        if (inputLength >= 500) {{
            var fieldname = $(this).closest('td').prev().text();
            fieldname = fieldname.substring(0, fieldname.length - 1).toLowerCase();
            $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the "" + fieldname + "" is 500 characters.<br /></span><br></div>"");
        }}

        if ($(this).attr('id') === 'password') $('#windowsCredsTest').css('visibility', 'visible');
    }});

    $("".sshSubType"").change(function (event) {{
        if (event.currentTarget.value == 1) {{
            $(""#cellpassword"").text(""Password:"");
            $(""#password"").addClass(""required"");
            $('.sshKey').hide();
        }} else if (event.currentTarget.value == 2) {{
            $(""#cellpassword"").text(""Passphrase:"");
            $(""#password"").removeClass('required');
            $('.sshKey').show();
        }}
    }});

    $(""#microsoftcloudserviceAuthType"").change(function (event) {{
        $("".toggleCertificateThumbprintMode"").closest(""td"").hide();
        $("".toggleClientSecretMode"").closest(""td"").hide();
        if (event.currentTarget.value == 0) {{
            $('#cellClientSecret').show();
            $('#labelClientSecret').show();
            $('#cellCertificateThumbprint').hide();
            $('#labelCertificateThumbprint').hide();
        }} else if (event.currentTarget.value == 1) {{
            $('#cellClientSecret').hide();
            $('#labelClientSecret').hide();
            $('#cellCertificateThumbprint').show();
            $('#labelCertificateThumbprint').show();
        }}
        $('#clientSecret').val('');
        $('#certificateThumbprint').val('');
    }});

    $(document).off('click', '#testWindowsCred');
    $(document).on('click', '#testWindowsCred', function (e) {{
        e.preventDefault();
        if ($(this).attr('disabled') == 'disabled') return false;
        disableWindowsInputs();
        $.ajax({{
            type: ""POST"",
            url: ""{1}Scanning/credentials/credentialsactions.aspx?action=testwc"",
            data: {{ un: $('#login').val(), pw: $('#password').val() }},
            success: function (response) {{
                var resp = JSON.parse(response);
                if (!resp.Error && resp.ReturnValues.un !== '') {{
                    $('#login').val(resp.ReturnValues.un);
                }}
                $('#testWindowsCredResult').text(resp.Emsg).css('color', resp.ReturnValues.color);
                enableWindowsInputs();
            }},
            error: function (xhr, ajaxOptions, thrownError) {{
                CustomAlert(xhr.responseText, 'Error', 'error');
                enableWindowsInputs();
            }}
        }});
    }});

    function disableWindowsInputs() {{
        $('#testWindowsCred').attr('disabled', 'disabled');
        $('#editcredd #name').prop('disabled', true);
        $('#editcredd #login').prop('disabled', true);
        $('#editcredd #password').prop('disabled', true);
        $('#editcredd #togglepassword').prop('disabled', true);
        $('#testWindowsCredResult').text('Validating...').css('color', '{5}');
    }}

    function enableWindowsInputs() {{
        $('#testWindowsCred').removeAttr('disabled');
        $('#editcredd #name').prop('disabled', false);
        $('#editcredd #login').prop('disabled', false);
        $('#editcredd #password').prop('disabled', false);
        $('#editcredd #togglepassword').prop('disabled', false);
    }} 
</script>

<style> 
.ui-tooltip{{min-width: 440px;}}
#frmEditCredentials{{min-width: 480px !important;}}
.togglePasswordMode, #ScanSSHLink, .togglePasswordModeSudo, .toggleCertificateThumbprintMode, .toggleClientSecretMode {{margin-top: 2px;}}
</style>

 ", HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()), LS.General.PathPrefix(), LS.General.PathPrefix(), CredentialTypeMethods.GetIcon(Credential.CredType), Request.QueryString["id"] == "SNMP" ? "$(\"#\"+id).removeClass(\"required\");" : "", HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "#ffffff" : "#000000")));

                //Form for edit cred
                container.Controls[0].RenderControl(writer);
                // The edit form has just been rendered. The trailing line breaks only pad the
                // fragment.
                writer.Write(" \r\n\r\n\r\n");

                return;
            }
            else if (Request["action"] == "addcred" && !IsPostBack)
            {
                // Placeholders: {0} nonce, {1} path prefix, {2} to {15} and {18} numeric
                // CredentialType values matched against the type select, {16} GetOffice365Script
                // output inside the Office365 branch, {17} the unlimited-assets script at the end
                // of the handler, {19} the FIPS flag as "True" or "False", {20} status colour. On
                // each type change the handler first empties all inputs and resets the selects,
                // then runs its type checks in sequence. The last check that touches #password
                // decides whether it is required: for the SnmpV3 value it ends up not required.
                writer.Write(string.Format(@"

<script nonce=""{0}"" type=""text/javascript"">
    $(document).ready(function () {{
        $("".infoIcon"").tooltip({{
            content: ""<img src='{1}images/exampleSSH2.png' />""
        }});
        $("".jsonKeyInfoIcon"").tooltip({{
            content: ""<img src='{1}images/exampleJSONKey.png' />""
        }});
        $('#addcreddd #type').LSSlimSelect(true, 'width: 300px', true);
        $('#addcreddd #scanserver').LSSlimSelect();
        $('#addcreddd #authtype').LSSlimSelect(false);
        $('#addcreddd #privacytype').LSSlimSelect(false);
        $('#addcreddd #microsoftcloudserviceAuthType').LSSlimSelect(false);
        $('#addcreddd #azureAdScanserverSelect').LSSlimSelect();
        $('#addcreddd #office365V2ScanserverSelect').LSSlimSelect();
        $('#addcreddd #intuneV2scanserverSelect').LSSlimSelect();
        $('#addcredfrm #__VIEWSTATE').attr('id', '__VIEWSTATE2');

        setTimeout(function() {{ $('#type').trigger('change'); }}, 5);
    }});
    $(""#ui-dialog-title-DialogLoader"").before(""<img id='tmpdialogicon' style='float:left; padding-right:5px;' src='{1}images/windows16.png' />"");

    $(document).on('change', '#type', function () {{
        //Remove all errors
        $('#addcreddd').find('*').removeClass('verror');
        $('div.verror').remove();
        $('#testWindowsCredResult').text('');

        //Remove all previous entries
        $('#addcreddd').find('input:text').val('');
        $('#addcreddd').find('input:password').val('');
        $('#addcreddd').find('textarea').val('');
        $('#authtype').val('0');
        $('#privacytype').val('0');
        $('#microsoftcloudserviceAuthType').val('0');
        $('#sshRadio').prop(""checked"", true);
        $('.scanserverinfo').hide();
        $('.office365info').hide();
        $('.office365error').hide();
        $('#namerow').show();
        $('#loginrow').show();
        $('#passwordRow').show();
        $('#dialogOK').show();
        $('.apiurl').hide();
        $('.apikey').hide();
        $('.scanserverinfo').hide();
        $('.sccmServer').hide();
        $(""#sshSubTypeRow"").hide();

        //Update infoType
        $(""#infoType"").attr('rel', ""i||"" + this.value);
        $(""#infoType"").show();

        if (this.value !== '{7}' && this.value !== '{8}' && this.value !== '{10}'
            && this.value !== '{11}') {{
            $('#loginlabel').html('Login:');
            $('#cellpassword').html('Password:');
        }}

        if (this.value === '{3}') {{
            $(""#NoSnmp"").prop(""visibility"", false);

            $(""#login"").prop(""value"", ""Community String"");
            $(""#login"").prop(""disabled"", true);
            $(""#password"").removeClass(""required"");

            $(""#tmpdialogicon"").prop(""src"", ""{1}images/SNMP16.png"");

            $(""#loginrow"").hide();


            $('label[for=""ScanSSHLink""]').text(""Show community"");

            $(""#cellpassword"").text(""Community:"");

            $('.snmpv12items').show();

        }} else {{
            $(""#cellpassword"").text(""Password:"");
            $('label[for=""ScanSSHLink""]').text(""Show password"");
            $(""#tmpdialogicon"").prop(""src"", ""{1}images/"" + $(this).find('option:selected').text() + ""16.png"");
            $(""#login"").prop(""disabled"", false);
            $(""#password"").addClass(""required"");
            $('.snmpv12items').hide();
        }}

        if (this.value === '{4}') {{
            $(""#sshSubTypeRow"").show();
        }}

        if (this.value === '{2}') {{
            $(""#login"").addClass(""windowslogin"");
            $(""#login"").addClass(""nospecialsigns"");
            $(""#login"").addClass(""usernamecheck"");
            $('#windowsCredsTest').show();
        }} else {{
            $(""#login"").removeClass(""windowslogin"");
            $(""#login"").removeClass(""nospecialsigns"");
            $(""#login"").removeClass(""usernamecheck"");
            $('#windowsCredsTest').hide();
        }}

        if (this.value === '{5}') {{
            $('.snmpv3items').show();
            $('#authtype').trigger('change');
            $(""#password"").removeClass('required');
        }} else {{
            $('.snmpv3items').hide();
            $(""#password"").addClass('required');  
        }}

        if (this.value === '{3}') {{
            $(""#password"").removeClass('required');
        }} else {{
            if (this.value != '{5}') $(""#password"").addClass('required'); 
        }}

        if (this.value != '{3}') $(""#cellpassword"").text(""Password:"");
        $('.sshKey').hide();
        if (this.value != '{5}' && this.value != '{4}') $(""#password"").addClass('required');   
        

        if (this.value === '{6}') {{
            $('.apiurl').show();
            $('.apiurl input').addClass('required');  
        }} else {{
            $('.apiurl').hide();
            $('.apiurl input').removeClass('required');
        }}

        if (this.value === '{8}') {{
            $('#loginlabel').html('Directory (tenant) ID:');
            $('#cellpassword').html('Client secret:');
            $('label[for=""ScanSSHLink""]').text(""Show secret"");
            $('.azure').show();
            $('.azure .azureRequired').addClass('required');  
        }} else {{
            $('.azure').hide();
            $('.azure .azureRequired').removeClass('required');
        }}

        if (this.value === '{10}') {{
            $('#loginlabel').html('Username:');
            $('#cellpassword').html('Password:');
            $('.intune').show();
            $('.intune .intuneRequired').addClass('required');  
            $('.scanserverinfo').show();
        }} else {{
            $('.intune').hide();
            $('.intune .intuneRequired').removeClass('required');
        }}

        if (this.value === '{11}') {{
            $('#loginlabel').html('Username:');
            $('#passwordRow').hide();
            $('.chromeOs').show();
            $('.chromeOs .chromeOsRequired').addClass('required');  
            $('.scanserverinfo').show();
        }} else {{
            $('.chromeOs').hide();
            $('.chromeOs .chromeOsRequired').removeClass('required');
        }}

        if (this.value === '{7}') {{
            $('#loginlabel').html('Access Key:');
            $('#cellpassword').html('Secret Key:');
        }}

        if (this.value === '{9}') {{
            {16}
        }} else if (this.value === '{10}') {{
            $('.scanserverinfo').show();
        }}

        if (this.value === '{12}') {{
            $('#apiurl').addClass('required');
            $('.apiurl').show();
            $('.apikey').show();
            $('#loginlabel').html('Username:');
            $('.scanserverinfo').show();
        }}

        if (this.value === '{13}') {{
            $('.sccmServer').show();
            $('.sccmServer input').addClass('required');  
            $('#loginlabel').html('Username:');
            $('.scanserverinfo').show();
        }} else {{
            $('.sccmServer').hide();
            $('.sccmServer input').removeClass('required');
        }}

        if (this.value === '{14}') {{
            $('#loginlabel').html('Directory (tenant) ID:');
            $('#cellpassword').html('Client secret:');
            $('label[for=""ScanSSHLink""]').text(""Show secret"");
            $('.microsoftcloudservice').show();
        }} else {{
            $('.microsoftcloudservice').hide();
            $('#cellpassword').css({{ 'padding-left': '0px' }});
        }}

        if (this.value === '{15}') {{
            $('.lapsServer, .lapsGpo').show();
            $('.lapsServer input, .lapsGpo input').addClass('required');
            $('#loginlabel').html('Username:');
        }} else {{
            $('.lapsServer, .lapsGpo').hide();
            $('.lapsServer input, .lapsGpo input').removeClass('required');
        }}

        {17}
    }});

    $("".sshSubType"").change(function (event) {{
        $('#login').val('');
        $('#password').val('');
        $('#sshKeyArea').val('');
        $('#passwordsudo').val('');
        if (event.currentTarget.value == 1) {{
            $(""#cellpassword"").text(""Password:"");
            $(""#password"").addClass(""required"");
            $('.sshKey').hide();
        }} else if (event.currentTarget.value == 2) {{
            $(""#cellpassword"").text(""Passphrase:"");
            $(""#password"").removeClass('required');
            $('.sshKey').show();
        }}
    }});

    $(""#microsoftcloudserviceAuthType"").change(function(event) {{
        if (event.currentTarget.value == 0) {{
            $('#passwordRow').show();
            $('#certificateThumbprintRow').hide();
        }} else if (event.currentTarget.value == 1) {{
            $('#passwordRow').hide();
            $('#certificateThumbprintRow').show();
        }}
        $('#password').val('');
        $('#certificateThumbprint').val('');
    }});

    $("".togglePasswordMode, .togglePasswordMode2, .togglePasswordModeSudo, .toggleCertificateThumbprintMode"").change(function (event) {{
        var id = """";

        if (event.currentTarget.getAttribute('class') == 'togglePasswordMode') 
            id = ""password"";
        else if (event.currentTarget.getAttribute('class') == 'togglePasswordMode2')
            id = ""password2"";
        else if (event.currentTarget.getAttribute('class') == 'toggleCertificateThumbprintMode')
            id = ""certificateThumbprint"";
        else
            id = ""passwordsudo"";

        var text = $(""#"" + id).val().replace(/\'/g, '&#39;');

        //Password is not always required
        var credType = $('#type').val();
        var classLevel = """";
        if (credType === '{2}' || credType === '{3}' || credType === '{18}')
            classLevel = ""class='required'"";

        if ($(""#"" + id).prop(""type"") == ""password"" || $(""#"" + id).prop(""type"") == ""password2"") {{
            if (text == ""*****"") text = """";
            $(""#"" + id).after(""<input type='text' "" + classLevel + "" id='"" + id + ""' value='"" + text + ""' name='"" + id + ""' style='width: 300px;'/>"");
            $(""#"" + id).remove();
        }} else if ($(""#"" + id).prop(""type"") == ""text"") {{
            $(""#"" + id).after(""<input type='password'"" + classLevel + "" id='"" + id + ""' value='"" + text + ""' name='"" + id + ""' style='width: 300px;'/>"");
            $(""#"" + id).remove();
        }} else {{
            CustomAlert(""error showing/hiding password"", ""Error"", ""error"");
        }}

        $('#privacytype').trigger('change');
        $('#authtype').trigger('change');

        //event.preventDefault();
    }});

    $(""input[type=password]"").focus(function (event) {{
        if ($(this).val() == ""*****"") $(this).val("""");
    }});


    $(""#password"").on(""blur"", function (event) {{
        event.preventDefault();
    }});

    //Encryption key is obligatory if an privacy type is selected
    $(document).off('change', '#privacytype');
    $(document).on('change', '#privacytype', function () {{
        if ($(this).val() == '0') {{
            $('#password2').removeClass('required');
        }}
        else $('#password2').addClass('required');
    }});

    $(document).off('change', '#authtype');
    $(document).on('change', '#authtype', function () {{
        if ($(this).val() == '0') {{
            $('#password').removeClass('required');
        }}
        else $('#password').addClass('required');
        var fipsEnabled = false;
        if ('True' === '{19}') {{
            fipsEnabled = true;
        }}
        if ($(this).val() === '1' && fipsEnabled === true) {{
            $('#fipsenabled').removeClass('hidden');
        }}
        else $('#fipsenabled').addClass('hidden');
    }});

    $(document).off(""keyup change"", '#name');
    $(document).on('keyup change', '#name', function () {{
        var currentTarget = $(this);
        if (currentTarget.val() != '') currentTarget.removeClass('verror');
        var inputLength = currentTarget.val().length;
        $("".ui-dialog-buttonpane .verror"").remove();

        if (inputLength >= 100) {{
            $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the name is 100 characters.<br /></span><br></div>"");
        }}
    }});

    $(document).off(""keyup change"", '#login, #password');
    $(document).on('keyup change', '#login, #password', function () {{
        var currentTarget = $(this);
        var inputLength = currentTarget.val().length;
        $("".ui-dialog-buttonpane .verror"").remove();
        $('#testWindowsCredResult').text('');

        if (inputLength >= 500) {{
            var fieldname = $(this).closest('td').prev().text();
            fieldname = fieldname.substring(0, fieldname.length - 1).toLowerCase();
            $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror'><span class='rred'>The allowed max. length of the "" + fieldname + "" is 500 characters.<br /></span><br></div>"");
        }}
    }});

    $(document).off('click', '#testWindowsCred');
    $(document).on('click', '#testWindowsCred', function (e) {{
        e.preventDefault();
        disableWindowsInputs();
        $.ajax({{
            type: ""POST"",
            url: ""{1}Scanning/credentials/credentialsactions.aspx?action=testwc"",
            data: {{un: $('#login').val(), pw: $('#password').val()}},
            success: function (response) {{
                var resp = JSON.parse(response);
                if (!resp.Error && resp.ReturnValues.un !== '') {{
                    $('#login').val(resp.ReturnValues.un);
                }}
                $('#testWindowsCredResult').text(resp.Emsg).css('color', resp.ReturnValues.color);
                enableWindowsInputs();
            }},
            error: function (xhr, ajaxOptions, thrownError)
            {{
                CustomAlert(xhr.responseText, 'Error', 'error');
                enableWindowsInputs();
            }}
        }});
    }});

    function disableWindowsInputs() {{
        $('#testWindowsCred').attr('disabled', 'disabled');
        $('#addcreddd #name').prop('disabled', true);
        $('#addcreddd #login').prop('disabled', true);
        $('#addcreddd #password').prop('disabled', true);
        $('#addcreddd #ScanSSHLink').prop('disabled', true);
        $('#addcreddd #type').next().css('pointer-events', 'none');
        $('#testWindowsCredResult').text('Validating...').css('color', '{20}');
    }}

    function enableWindowsInputs() {{
        $('#testWindowsCred').removeAttr('disabled');
        $('#addcreddd #name').prop('disabled', false);
        $('#addcreddd #login').prop('disabled', false);
        $('#addcreddd #password').prop('disabled', false);
        $('#addcreddd #ScanSSHLink').prop('disabled', false);
        $('#addcreddd #type').next().css('pointer-events', 'inherit');
    }}
</script>
<style type=""text/css"">
    .ui-tooltip{{min-width: 440px;}}
    #add button.btn img {{
        float: none;
    }}
    #DialogLoader, .appendDialog 
    {{
        overflow: visible !important;
        height: auto !important;
        max-height: none !important;
        max-width: none !important;
    }}
    .togglePasswordMode, #ScanSSHLink, .togglePasswordModeSudo, .toggleCertificateThumbprintMode {{margin-top: 2px;}}

    form.frmConfigPopup .scanserverSelect {{
        width: 203px
    }}

    .mcsCreateTargetForTable {{
        width: max-content
    }}

    .scanserverLabel {{
        float: none;
    }}
</style>

",
                    HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()),
                    LS.General.PathPrefix(),
                    (int)CredentialType.Windows,
                    (int)CredentialType.Snmp,
                    (int)CredentialType.Ssh,
                    (int)CredentialType.SnmpV3,
                    (int)CredentialType.Citrix,
                    (int)CredentialType.Aws,
                    (int)CredentialType.Azure,
                    (int)CredentialType.Office365,
                    (int)CredentialType.Intune,
                    (int)CredentialType.ChromeOs,
                    (int)CredentialType.AirWatch,
                    (int)CredentialType.Sccm,
                    (int)CredentialType.MicrosoftCloudService,
                    (int)CredentialType.Laps,
                    GetOffice365Script(),
                    GetUnlimitedAssetsWarningScript(),
                    (int)CredentialType.VMware,
                    HttpUtility.HtmlEncode((object)CryptoConfig.AllowOnlyFipsAlgorithms),
                    HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "#ffffff" : "#000000")));

                // The add form is the second control added in FrameworkInitialize.
                container.Controls[1].RenderControl(writer);
                writer.Write("\r\n\r\n\r\n");
                // Ends the add branch once the add form has been written.
                return;
            }
            else if (Request["action"] == "loadimportcredentials" && !IsPostBack)
            {
                // Import dialog. On each submit the script re-targets the form at the iframe and
                // rebinds its load handler, so one upload triggers one uploadDone. uploadDone
                // parses the iframe body as JSON. With Error false, Emsg is read as a row count,
                // and "s" is added when it is above 1; the dialog is then destroyed and
                // RefreshCredentials(true) runs. With Error true, Emsg is shown as the failure
                // reason and the dialog stays. With an empty body nothing is shown.
                writer.Write(string.Format(@"
    
        <script nonce=""{0}"" type=""text/javascript"">
            $(document).ready(function () {{
                document.getElementById('importForm').onsubmit = function () {{
                    document.getElementById('importForm').target = 'upload_target'; //'upload_target' is the name of the iframe
                    $(""#upload_target"").off('load');
                    $(""#upload_target"").on('load', function () {{ uploadDone(); }});
                }};
            }});

            function uploadDone() {{
                var ret = frames['upload_target'].document.getElementsByTagName(""body"")[0].innerHTML;
                var success = false;

                if (ret != """") {{
                    var r = $.parseJSON(ret); //Parse JSON
                    if (!r.Error) {{
                        success = true;
                        CustomAlert(r.Emsg + "" row"" + (parseInt(r.Emsg) > 1 ? ""s"" : """") + "" successfully imported."", ""Import"", ""info"");
                    }} else {{
                        success = false;
                        CustomAlert(""The csv file could not be imported. </br> "" + r.Emsg, ""Import"", ""error"");
                    }}
                }}
                if (success) {{
                    $(""#DialogLoader"").dialog('destroy');
                    $(""#DialogLoader"").remove();
                    RefreshCredentials(true);
                }}
            }}

        </script>
 
    ", HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce())));

                // The import form is the third control added in FrameworkInitialize.
                container.Controls[2].RenderControl(writer);
                writer.Write("   \r\n    \r\n");
            }
        }

    }

    /// <summary>
    /// Builds the statements run when Office365 is chosen in the add form. With no 64-bit servers,
    /// the script hides the name, login and password rows and the OK button and shows the
    /// office365error row. Otherwise it shows the office365info row.
    /// </summary>
    private string GetOffice365Script()
    {
        // The office365error row is written by RenderAddCredentialForm only when this count is
        // zero, so both sides use the same condition.
        if (Servers64Bit.Count == 0)
        {
            return @"
                $('#namerow').hide();
                $('#loginrow').hide();
                $('#passwordRow').hide();
                $('#dialogOK').hide();
                $('.office365error').show();
            ";
        }

        // The office365info row exists only when there are more than one 64-bit servers. With
        // exactly one, this statement matches nothing and no server select is shown.
        return @"
                $('.office365info').show();
            ";
    }

    /// <summary>
    /// Returns the script fragment that sets the add form's unlimited-assets warning for the
    /// selected type. With feature access it always hides the warning. Otherwise it shows the
    /// warning for the listed types.
    /// </summary>
    private string GetUnlimitedAssetsWarningScript()
    {
        // Reads the cached license and decides between the two script variants.
        if (((LS.License)CacheController.GetFromCache(CacheItem.License)).HasAccessToFeatures())
        {
            return @"
            $('.unlimitedassetswarning').hide();    
        ";
        }

        // {4} is the 64-bit server count as text, so Office365 gets the warning only when that
        // text is not "0". For example, with 0 servers, '0' !== '0' is false and no warning
        // appears; the office365error row from GetOffice365Script shows instead. {0} to {3} and
        // {5} to {11} are numeric type values.
        return string.Format(@"
            if (this.value === '{0}' ||
                this.value === '{1}' ||
                this.value === '{2}' ||
                (this.value === '{3}' && '{4}' !== '0') ||
                this.value === '{5}' ||
                this.value === '{6}' ||
                this.value === '{7}' ||
                this.value === '{8}' ||
                this.value === '{9}' ||
                this.value === '{10}' ||
                this.value === '{11}') {{
                $('.unlimitedassetswarning').show();
            }} else {{
                $('.unlimitedassetswarning').hide();            
            }}
        ",
            (int)CredentialType.IbmI,
            (int)CredentialType.Mac,
            (int)CredentialType.Aws,
            (int)CredentialType.Office365,
            HttpUtility.HtmlEncode((object)Servers64Bit.Count),
            (int)CredentialType.MicrosoftCloudService,
            (int)CredentialType.Azure,
            (int)CredentialType.Intune,
            (int)CredentialType.ChromeOs,
            (int)CredentialType.Sccm,
            (int)CredentialType.AirWatch,
            (int)CredentialType.Laps);
    }

    /// <summary>
    /// Writes the editcredd table for the loaded credential, adding rows only for its type. Stored
    /// secrets are never written back. Password-like inputs and key textareas hold the literal
    /// "*****", which the edit script empties on focus or when toggled to text. Row IDs and classes
    /// such as cellpassword, sshKey and snmpv3items are what that script targets.
    /// </summary>
    private void RenderEditCredentialsForm(HtmlTextWriter writer, Control container)
    {
        // The type is read once and drives every branch below.
        CredentialType type = Credential.CredType;
        string pathPrefix = LS.General.PathPrefix();
        // True when the cached license has no feature access. It decides both the warning icon and
        // the feature-error row.
        bool limitedLicense = !((LS.License)CacheController.GetFromCache(CacheItem.License)).HasAccessToFeatures();

        writer.Write(@"
<table id=""editcredd"">
<tr>
    ");
        // Sccm gets the warning icon here but not the feature-error row written near the end,
        // because that later check tests only UnlimitedAssetsTypes.
        if (limitedLicense && (UnlimitedAssetsTypes.Contains(type) || type == CredentialType.Sccm))
        {
            writer.Write(string.Format(@"<td>Type: <img alt="""" src=""{0}images/Warning16.png"" width=""16"" height=""16"" align=""right""/></td>", pathPrefix));
        }
        else
        {
            writer.Write("<td>Type: </td>");
        }

        // {3} puts the numeric type into rel as "i||N", the same pattern the add script sets on
        // #infoType. The type description is HTML-encoded before it goes into the label.
        writer.Write(string.Format(@"
    <td>
        <img alt="""" src=""{0}images/{1}"" width=""16"" height=""16"" align=""absbottom""/>
        <label id=""labelType"" style=""float: none;"">{2}</label>
    </td>
    <td> 
        <img id=""infoType"" class=""popup"" width=""16"" height=""16"" align=""absmiddle"" title="""" src=""{0}images/unknown16.png"" style=""cursor: help;"" rel=""i||{3}"">
    </td>
</tr>
<tr>
    <td>Name: </td>
    <td>
        ", pathPrefix, CredentialTypeMethods.GetIcon(type), HttpUtility.HtmlEncode(EnumExtension.GetDescription(type)), (int)type));

        // The name is HTML-encoded once and used both as plain text and as the input's value.
        string credentialName = HttpUtility.HtmlEncode(Credential.CredName);
        // With global=1 the name is shown read-only and no input named "name" is written, so the
        // form posts no name field.
        if (Request["global"] == "1")
        {
            writer.Write(credentialName);
        }
        else
        {
            writer.Write(string.Format(@"<input type=""text"" name=""name"" id=""name"" class=""required"" value=""{0}"" autocomplete=""off"" style=""width: 300px"" maxlength=""100"" data-cy=""text-field-name""/>", credentialName));
        }
        writer.Write(@"
    </td>
    <td></td>
</tr>
");

        // SSH credentials get the sub-type radios. The one matching the stored SshSubType is
        // checked; if it matches neither, no radio is checked.
        if (type == CredentialType.Ssh)
        {
            writer.Write(string.Format(@"
<tr id=""sshSubTypeRow"">
    <td>Select Type:</td>
    <td>
        <span class=""inline-block"" style=""float: none;""><input type=""radio"" value=""{0}"" class=""sshSubType"" name=""sshSubType"" id=""sshRadio"" {1} style=""float: left;""/><label for=""sshRadio"" style=""padding-top: 2px;"">SSH</label></span>
        <span class=""inline-block"" style=""float: none;""><input type=""radio"" value=""{2}"" class=""sshSubType"" name=""sshSubType"" id=""sshCertificateRadio"" {3} style=""float: left;""/><label for=""sshCertificateRadio"" style=""padding-top: 2px;"">SSH Certificate</label></span>
    </td>
</tr>

",
                (int)SshCredentialSubType.Ssh,
                Credential.SshSubType == SshCredentialSubType.Ssh ? "checked" : "",
                (int)SshCredentialSubType.SshCertificate,
                Credential.SshSubType == SshCredentialSubType.SshCertificate ? "checked" : ""));
        }

        // The cloud service application ID input has the id microsoftcloudserviceAppId but posts
        // as "appId", the same field name the Azure row below uses.
        if (type == CredentialType.MicrosoftCloudService)
        {
            writer.Write(string.Format(@"
    <tr class=""microsoftcloudserviceAppId"">
        <td><label for=""microsoftcloudserviceAppId"">Application (client) ID:</label></td>
        <td><input type=""text"" name=""appId"" id=""microsoftcloudserviceAppId"" autocomplete=""off"" class=""required"" style=""width: 300px;"" value=""{0}""/></td>
    </tr>
", HttpUtility.HtmlEncode((object)Credential.AzureApplicationId)));
        }

        if (type == CredentialType.Azure)
        {
            writer.Write(string.Format(@"    
    <tr class=""azure"">
        <td><label for=""appId"">Application (client) ID:</label></td>
        <td><input type=""text"" name=""appId"" id=""appId"" class=""required"" autocomplete=""off"" placeholder="""" style=""width: 300px;"" value=""{0}""/></td>
    </tr>
", HttpUtility.HtmlEncode((object)Credential.AzureApplicationId)));
        }

        // For SNMP the login row is hidden and its input disabled. Browsers do not post disabled
        // inputs, so no login value is sent for SNMP. Windows gets the extra classes that the
        // client-side checks select on.
        writer.Write(string.Format(@"
<tr {0} >
    <td>{1} </td>
    <td><input type=""text"" autocomplete=""off"" {2} class=""required {3}"" name=""login"" id=""login"" value=""{4}"" style=""width: 300px"" data-testid=""input-cred-login""/></td>
</tr>
",
            type == CredentialType.Snmp ? "style=\"display: none;\"" : "",
            GetEditLoginLabel(type),
            Credential.CredType == CredentialType.Snmp ? "disabled=\"disabled\"" : "",
            type == CredentialType.Windows ? "windowslogin nospecialsigns usernamecheck" : "",
            HttpUtility.HtmlEncode(Credential.Username)));

        // A non-null thumbprint means certificate authentication. It picks the selected option
        // below and which secret cell is visible.
        bool usesThumbprint = Credential.CertificateThumbprint != null;

        // Cloud service credentials get an authentication-type select. The edit script's change
        // handler swaps the visible cells and clears both secret inputs.
        if (type == CredentialType.MicrosoftCloudService)
        {
            writer.Write(string.Format(@"    
    <tr class=""microsoftcloudservice"">  
        <td>Authentication type:</td>
        <td>
            <select id=""microsoftcloudserviceAuthType"" name=""microsoftcloudserviceAuthType"" style=""width: 300px"" data-cy=""select-authentication-type"">
                <option value=""0"" {0} data-cy=""select-item-client-secret"">Client secret</option>
                <option value=""1"" {1} data-cy=""select-item-certificate-thumbprint"">Certificate thumbprint</option>
            </select>
        </td>
    </tr>
", usesThumbprint ? "" : "selected", usesThumbprint ? "selected" : ""));
        }

        // ChromeOs credentials have no password row; they use the JSON key textarea further down.
        if (type != CredentialType.ChromeOs)
        {
            writer.Write("\r\n<tr>\r\n    ");
            // Both the thumbprint cells and the client-secret cells are written, and one pair is
            // hidden. For example, with a thumbprint stored, {0} is empty and {1} is
            // class="display-none", so only the thumbprint input shows.
            if (type == CredentialType.MicrosoftCloudService)
            {
                writer.Write(string.Format(@"
            <td id=""cellCertificateThumbprint"" class=""{0}"">Certificate thumbprint:</td>  
            <td id=""cellClientSecret"" {1}>Client secret:</td>
            <td id=""labelCertificateThumbprint"" class=""{0}"">
                <input type=""password"" name=""certificateThumbprint"" id=""certificateThumbprint"" class=""required"" value=""*****"" autocomplete=""off"" style=""width: 300px""/>
            </td>
            <td id=""labelClientSecret"" {1}>
                <input type=""password"" name=""clientSecret"" id=""clientSecret"" class=""required"" value=""*****"" autocomplete=""off"" style=""width: 300px""/>
            </td>
            <td>
                <input type=""checkbox"" class=""toggleCertificateThumbprintMode""/>
                <label class=""toggleCertificateThumbprintMode"">Show Thumbprint</label>
            </td>
            <td>
                <input type=""checkbox"" class=""toggleClientSecretMode""/>
                <label class=""toggleClientSecretMode"">Show Secret</label>
            </td>
    ", usesThumbprint ? "" : " display-none ", usesThumbprint ? "class=\"display-none\"" : ""));
            }
            else if (type == CredentialType.Ssh)
            {
                // A plain SSH credential needs its password, so that input is required. The
                // certificate sub-type below uses an optional passphrase. If the sub-type is
                // neither, no password cells are written and the row holds only the toggle.
                if (Credential.SshSubType == SshCredentialSubType.Ssh)
                {
                    writer.Write(@"
            <td id=""cellpassword"">
                Password:
            </td>
            <td>
                <input type=""password"" name=""password"" id=""password"" class=""required"" value=""*****"" autocomplete=""off"" style=""width: 300px""/>
            </td>
           ");
                }
                else if (Credential.SshSubType == SshCredentialSubType.SshCertificate)
                {
                    writer.Write(@"
            <td id=""cellpassword"">Passphrase:</td>
            <td>
                <input type=""password"" name=""password"" id=""password"" value=""*****"" autocomplete=""off"" style=""width: 300px""/>
            </td>
           ");
                }
            }
            else
            {
                // Every other type uses a required password input, labelled by
                // GetEditPasswordLabel.
                writer.Write(string.Format(@"
        <td id=""cellpassword"">
            {0}
        </td>
        <td>
            <input type=""password"" name=""password"" id=""password"" class=""required"" value=""*****"" autocomplete=""off"" style=""width: 300px""/>
        </td>
   ", GetEditPasswordLabel(type)));
            }

            // Toggle label text: "Show Community" for SNMP, "Show secret" for Azure, and "Show
            // password" for any other type.
            string toggleText = type == CredentialType.Snmp ? "Show Community"
                : type == CredentialType.Azure ? "Show secret"
                : "Show password";
            writer.Write(string.Format(@"
     
     <td><input type=""checkbox"" class=""togglePasswordMode"" id=""togglepassword""/>
     <label for=""togglepassword"" class=""togglePasswordMode"">
            {0}
     </label></td>
</tr>
", toggleText));
        }

        if (type == CredentialType.Intune)
        {
            writer.Write(string.Format(@"    
    <tr class=""intune"">
        <td><label for=""intuneAppId"">Application ID:</label></td>
        <td><input type=""text"" name=""intuneAppId"" id=""intuneAppId"" class=""required"" autocomplete=""off"" placeholder="""" style=""width: 300px;"" value=""{0}""/></td>
    </tr>
", HttpUtility.HtmlEncode((object)Credential.IntuneApplicationId)));
        }

        if (type == CredentialType.ChromeOs)
        {
            writer.Write(string.Format(@" 
        <tr class=""chromeOs"">
            <td style=""vertical-align: top;""><label for=""chromeOsJsonKey"">JSON Key:</label></td>
            <td><textarea name=""jsonKey"" id=""jsonKey"" class=""required json"" rows=""13"" style=""width: 300px"" data-cy=""textarea-field-json-key"">*****</textarea></td>
            <td  style=""vertical-align:top""><img class=""jsonKeyInfoIcon"" width=""16"" height=""16"" style=""float:right;"" align=""absmiddle"" title="""" src=""{0}images/unknown16.png"" style=""cursor: help;""></td>
        </tr>
    ", pathPrefix));
        }

        // Decides which SNMP version boxes are pre-checked. Flags 1 checks only v1, flags 2 checks
        // only v2, and any other value, such as 0 or 3, checks both.
        int flags = Credential.Flags;
        if (type == CredentialType.Snmp)
        {
            writer.Write(string.Format(@"
        <tr>
            <td>&nbsp;</td>
            <td>
                <table>
                    <tr>
                        <td><input type=""checkbox"" autofocus=""true"" id=""usesnmp1"" name=""usesnmp1"" {0}/></td>
                        <td><label for=""usesnmp1"">Use SNMP(v1)</label></td>
                    </tr>
                    <tr>
                        <td><input type=""checkbox"" id=""usesnmp2"" name=""usesnmp2"" {1}/></td>
                        <td><label for=""usesnmp2"">Use SNMP(v2)</label></td>
                    </tr>
                </table>
            </td>
        </tr>
    ", flags != 2 ? "checked=\"checked\"" : "", flags != 1 ? "checked=\"checked\"" : ""));
        }

        // The SnmpV3 encryption key is not required in the markup. The edit script's privacytype
        // handler adds "required" whenever the privacy type is not "0".
        if (type == CredentialType.SnmpV3)
        {
            writer.Write(@"

    <tr>
        <td><label for=""password2"">Encryption key:</label></td>
        <td><input type=""password"" name=""password2"" id=""password2"" value=""*****"" autocomplete=""off"" style=""width: 300px"" data-cy=""input-encryption-key""/></td>
        <td>
            <input type=""checkbox"" class=""togglePasswordMode2"" id=""togglepassword2""/>
            <label for=""togglepassword2"">Show encryption key</label>
        </td>
    </tr>
    <tr class=""snmpv3items"">  
       <td>Authentication type:</td>
        <td>
            <select id=""authtype"" name=""authtype"" style=""width: 300px"" data-cy=""select-authentication-type"">");
            // Each option carries the enum's numeric value, and the option equal to the stored
            // digest is marked selected.
            AuthenticationDigests digest = Credential.AuthenticationDigest;
            writer.Write(Option((int)AuthenticationDigests.None, digest == AuthenticationDigests.None, "select-item-none", "None"));
            writer.Write(Option((int)AuthenticationDigests.MD5, digest == AuthenticationDigests.MD5, "select-item-md5", "MD5"));
            writer.Write(Option((int)AuthenticationDigests.SHA1, digest == AuthenticationDigests.SHA1, "select-item-sha1", "SHA1"));
            writer.Write(Option((int)AuthenticationDigests.SHA256, digest == AuthenticationDigests.SHA256, "select-item-sha256", "SHA256"));
            writer.Write(Option((int)AuthenticationDigests.SHA384, digest == AuthenticationDigests.SHA384, "select-item-sha384", "SHA384"));
            writer.Write(Option((int)AuthenticationDigests.SHA512, digest == AuthenticationDigests.SHA512, "select-item-sha512", "SHA512"));
            writer.Write(@"
            </select>
        </td>
    </tr>
    <tr class=""snmpv3items"">  
       <td>Privacy type:</td>
        <td>
            <select id=""privacytype"" name=""privacytype"" style=""width: 300px"" data-cy=""select-privacy-type"">");
            // Privacy protocol options are built the same way: numeric enum value, with the stored
            // protocol selected.
            PrivacyProtocols privacy = Credential.PrivacyProtocol;
            writer.Write(Option((int)PrivacyProtocols.None, privacy == PrivacyProtocols.None, "select-item-none", "None"));
            writer.Write(Option((int)PrivacyProtocols.DES, privacy == PrivacyProtocols.DES, "select-item-des", "DES"));
            writer.Write(Option((int)PrivacyProtocols.AES128, privacy == PrivacyProtocols.AES128, "select-item-aes128", "AES 128"));
            writer.Write(Option((int)PrivacyProtocols.AES192, privacy == PrivacyProtocols.AES192, "select-item-aes192", "AES 192"));
            writer.Write(Option((int)PrivacyProtocols.AES256, privacy == PrivacyProtocols.AES256, "select-item-aes256", "AES 256"));
            writer.Write(Option((int)PrivacyProtocols.TripleDES, privacy == PrivacyProtocols.TripleDES, "select-item-triple-des", "Triple DES"));
            // The SNMP context is HTML-encoded into the value attribute.
            writer.Write(string.Format(@"
            </select>
        </td>
    </tr>
    <tr class=""snmpv3items"">  
        <td>Context:</td>
        <td>
            <input type=""text"" name=""context"" id=""context"" autocomplete=""off"" style=""width: 300px"" maxlength=""100"" value=""{0}""/>
        </td>
    </tr>
", HttpUtility.HtmlEncode(Credential.Context)));
        }

        if (type == CredentialType.Ssh)
        {
            // The key rows are visible when SshSubType is None or SshCertificate and carry
            // display-none for any other value, such as Ssh. The edit script's sshSubType handler
            // shows or hides them when the radio changes.
            string sshKeyClass = Credential.SshSubType != SshCredentialSubType.None && Credential.SshSubType != SshCredentialSubType.SshCertificate ? "display-none" : "";
            writer.Write(string.Format(@"    
    <tr class=""sshKey {0}""> 
        <td style=""vertical-align:top"">Private SSH key:</td> 
        <td><textarea name=""sshKey"" id=""sshKeyArea"" class=""required"" rows=""13"" style=""width: 300px;"" data-cy=""input-private-ssh-key"">*****</textarea></td> 
        <td  style=""vertical-align:top""><img class=""infoIcon"" width=""16"" height=""16"" style=""float:right;"" align=""absmiddle"" title="""" src=""{1}images/unknown16.png"" style=""cursor: help;""></td> 
    </tr> 
    <tr class=""sshKey {0}""> 
        <td><label for=""passwordsudo"">Sudo Password</label></td> 
        <td><input type=""password"" name=""passwordsudo"" id=""passwordsudo"" value=""*****"" autocomplete=""off"" style=""width: 300px""/></td> 
        <td class=""frmerrorcontainer""> 
            <input type=""checkbox"" class=""togglePasswordModeSudo"" id=""togglepasswordsudo""/> 
            <label for=""togglepasswordsudo"">Show password</label> 
        </td> 
        <td> 
            <img class=""infoImageBalloon"" width=""16"" height=""16"" style=""float:right;"" align=""absmiddle"" title="""" src=""{1}images/unknown16.png"" rel=""1Used for sudo after initial connection"" style=""cursor: help;""/> 
        </td> 
 
    </tr> 
", sshKeyClass, pathPrefix));
        }

        // Citrix and AirWatch share the server URL row; AirWatch also gets the API key row below.
        if (type == CredentialType.Citrix || type == CredentialType.AirWatch)
        {
            writer.Write(string.Format(@"    
    <tr class=""apiurl"">
        <td><label for=""apiurl"">Server URL:</label></td>
        <td><input type=""text"" name=""apiurl"" id=""apiurl"" class=""url required"" autocomplete=""off"" placeholder=""https://"" style=""width: 300px;"" value=""{0}""/></td>
    </tr>
", HttpUtility.HtmlEncode(Credential.ApiURL)));
        }

        // The API key is never echoed back. The textarea starts with the "*****" placeholder.
        if (type == CredentialType.AirWatch)
        {
            writer.Write(@"  
    <tr class=""apikey"">
        <td style=""vertical-align: top;""><label for=""apikey"">API Key:</label></td>
        <td><textarea name=""apikey"" id=""apikey"" class=""required"" rows=""13"" style=""width: 300px"">*****</textarea></td>
    </tr>
");
        }

        // The stored SCCM server is HTML-encoded into the input's value.
        if (type == CredentialType.Sccm)
        {
            writer.Write(string.Format(@"    
    <tr class=""sccmServer"">
        <td><label for=""sccmServer"">SCCM Server:</label></td>
        <td><input type=""text"" name=""sccmServer"" id=""sccmServer"" class=""required"" autocomplete=""off""  style=""width: 300px;"" value=""{0}"" data-cy=""input-sccm-server""/></td>
        <td><img align=""absmiddle"" class=""infoImageBalloon"" style=""cursor: help; padding-bottom: 4px;"" src=""{1}images/unknown16.png"" width=""16"" height=""16"" rel=""1FQDN, Computer Name or IP address"">
        </td>
    </tr>
", HttpUtility.HtmlEncode(Credential.SccmServer), pathPrefix));
        }

        // Writes both LAPS rows with the stored domain controller and GPO name, each HTML-encoded.
        if (type == CredentialType.Laps)
        {
            writer.Write(string.Format(@"    
    <tr class=""lapsServer"">
        <td><label for=""lapsServer"" title=""Active Directory Local Administrator Password Server"">Domain Controller:</label></td>
        <td><input type=""text"" name=""lapsServer"" id=""lapsServer"" class=""required"" autocomplete=""off"" style=""width: 300px;"" value=""{0}"" data-cy=""input-domain-controller"" /></td>
        <td>
            <img align=""absmiddle"" class=""infoImageBalloon"" style=""cursor: help; padding-bottom: 4px;"" src=""{1}images/unknown16.png"" width=""16"" height=""16"" rel=""1FQDN or IP address"">
        </td>
    </tr>
    <tr class=""lapsGpo"">
        <td><label for=""lapsGpo"" title=""Laps GPO name"">LAPS GPO Name:</label></td>
        <td><input type=""text"" name=""lapsGpo"" id=""lapsGpo"" class=""required"" autocomplete=""off"" style=""width: 300px;"" value=""{2}"" data-cy=""input-laps-gpo-name"" /></td>
    </tr>
", HttpUtility.HtmlEncode(Credential.LapsServer), pathPrefix, HttpUtility.HtmlEncode(Credential.LapsGpo)));
        }

        // Windows credentials get the test row. visibility:hidden keeps its layout space until the
        // edit script makes it visible on a password keyup.
        if (type == CredentialType.Windows)
        {
            writer.Write(@" 
    <tr id=""windowsCredsTest"" style=""visibility: hidden;"">
        <td></td>
        <td colspan=""3"" style=""display: flex; flex-direction: row;"">
            ");
            // The button's ID, testWindowsCred, matches the edit script's delegated click handler.
            // That handler posts the login and password to action=testwc.
            writer.Write(CreateTestButton());
            writer.Write(@"
            <span id=""testWindowsCredResult"" style=""margin: 5px 0px 0px 5px; width: 230px;""></span>
        </td>
    </tr>
");
        }

        // Embeds the output of FeatureError.aspx with feature=13 for limited licenses on the
        // listed types.
        if (limitedLicense && UnlimitedAssetsTypes.Contains(type))
        {
            writer.Write("\r\n    <tr>\r\n        <td colspan=\"2\">\r\n        ");
            Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=13");
            writer.Write("\r\n        </td>\r\n    </tr>\r\n");
        }

        // The hidden credtype field posts the credential's numeric type with the form.
        writer.Write(string.Format(@"
</table>

<input type=""hidden"" id=""credtype"" name=""credtype"" value=""{0}""/>
        
", (int)Credential.CredType));
    }

    /// <summary>
    /// Maps a credential type to the login label shown in the edit form. Any type not listed falls
    /// back to "Login:".
    /// </summary>
    private static string GetEditLoginLabel(CredentialType type)
    {
        switch (type)
        {
            case CredentialType.Aws:
                return "Access Key:";
            case CredentialType.Azure:
            case CredentialType.MicrosoftCloudService:
                return "Directory (tenant) ID:";
            case CredentialType.Intune:
            case CredentialType.ChromeOs:
            case CredentialType.AirWatch:
            case CredentialType.Sccm:
            case CredentialType.Laps:
                return "Username:";
            default:
                return "Login:";
        }
    }

    /// <summary>
    /// Only the general password branch of RenderEditCredentialsForm uses this label. SSH and
    /// MicrosoftCloudService write their own cells, and ChromeOs has no password row.
    /// </summary>
    private static string GetEditPasswordLabel(CredentialType type)
    {
        switch (type)
        {
            case CredentialType.Snmp:
                return "Community:";
            case CredentialType.Aws:
                return "Secret Key:";
            case CredentialType.Azure:
                return "Client secret:";
            default:
                return "Password:";
        }
    }

    /// <summary>
    /// Builds one option element and marks it selected when asked. dataCy and text are written as
    /// they are, without encoding; the callers pass fixed literals.
    /// </summary>
    private static string Option(int value, bool selected, string dataCy, string text)
    {
        return string.Format("\r\n                <option value=\"{0}\" {1} data-cy=\"{2}\">{3}</option>",
            value, selected ? "selected=\"selected\"" : "", dataCy, text);
    }

    /// <summary>
    /// Returns a new button on each call, so the edit and add forms each get their own instance
    /// with the ID testWindowsCred that the scripts bind to.
    /// </summary>
    private static LsButtonControl CreateTestButton()
    {
        return new LsButtonControl
        {
            ID = "testWindowsCred",
            Text = "Test",
            Icon = new LsIconControl("action.png", "", 12, "", "", "", ""),
            CustomStyle = "width: 37px; height: 14px;"
        };
    }

    /// <summary>
    /// Writes one option per ScanServers row. The HTML-encoded Servername serves as value, data-cy
    /// suffix and visible text.
    /// </summary>
    private void WriteScanServerOptions(HtmlTextWriter writer)
    {
        foreach (DataRow row in ScanServers.Rows)
        {
            string serverName = HttpUtility.HtmlEncode(row["Servername"]);
            writer.Write(string.Format("\r\n                <option value=\"{0}\" data-cy=\"option-{0}\">{0}</option>", serverName));
        }
    }

    /// <summary>
    /// Decides one cloud type's exclusion. If the mapping is of this kind, every other type is
    /// excluded; otherwise, when a mapping was given, this cloud type is excluded. For example,
    /// with "aws" the Windows type gives true and Aws gives false. With "iprange", Aws gives true.
    /// With an empty mapping it always gives false.
    /// </summary>
    private static bool MismatchesMapping(bool isMappingType, bool mappingSpecified, CredentialType type, CredentialType mappingCredentialType)
    {
        // isMappingType selects which rule applies: keep only mappingCredentialType, or drop it
        // whenever any mapping is set.
        return isMappingType ? type != mappingCredentialType : mappingSpecified && type == mappingCredentialType;
    }

    /// <summary>
    /// Tells whether a type is left out of the add form's dropdown for a mapping. rawMappingType
    /// must not be null, because ToLowerInvariant is called on it. Worked cases: "windows" keeps
    /// Windows and Laps; "ipaddress" keeps Windows and Ssh but drops AirWatch and ChromeOs; an
    /// empty value drops Ssh, because only IP mappings keep the IP types.
    /// </summary>
    private static bool IsExcludedFromMapping(CredentialType type, string rawMappingType, List<string> microsoftCloudServiceTargets)
    {
        // Matching ignores case, so "AWS" and "aws" select the same rule.
        string mappingType = rawMappingType.ToLowerInvariant();
        // Specified means non-empty before lowercasing, so a whitespace-only value still counts as
        // a mapping.
        bool mappingSpecified = rawMappingType != "";

        // Windows-style mappings keep only Windows and Laps. Every other type returns here as
        // excluded.
        bool windowsMapping = mappingType == "dom" || mappingType == "windows" || mappingType == "windowscomputer" || mappingType == "workgroupordomain";
        if (windowsMapping && type != CredentialType.Windows && type != CredentialType.Laps)
            return true;

        // Each cloud mapping keeps only its own type. The cloud service type matches any of the
        // three names in microsoftCloudServiceTargets.
        if (MismatchesMapping(mappingType == "aws", mappingSpecified, type, CredentialType.Aws)
            || MismatchesMapping(mappingType == "office365", mappingSpecified, type, CredentialType.Office365)
            || MismatchesMapping(mappingType == "azure", mappingSpecified, type, CredentialType.Azure)
            || MismatchesMapping(mappingType == "intune", mappingSpecified, type, CredentialType.Intune)
            || MismatchesMapping(microsoftCloudServiceTargets.Contains(mappingType), mappingSpecified, type, CredentialType.MicrosoftCloudService)
            || MismatchesMapping(mappingType == "sccm", mappingSpecified, type, CredentialType.Sccm))
            return true;

        // Types in IpCredentialTypes are offered only for IP address or IP range mappings.
        bool ipMapping = mappingType == "ipaddress" || mappingType == "iprange";
        if (!ipMapping && IpCredentialTypes.Contains(type))
            return true;

        // AirWatch and ChromeOs are dropped for IP mappings. Every other type that reaches this
        // line is kept.
        return ipMapping && (type == CredentialType.AirWatch || type == CredentialType.ChromeOs);
    }

    /// <summary>
    /// Writes the addcreddd table with rows for every credential type, most marked display-none.
    /// The add script's type-change handler shows the rows for the chosen type and sets their
    /// "required" classes. The two child checkboxes are rendered inside rows, and scan server
    /// selects appear only when there are more than one scan server.
    /// </summary>
    private void RenderAddCredentialForm(HtmlTextWriter writer, Control container)
    {
        string pathPrefix = LS.General.PathPrefix();

        // When "to" is Windows or uniquewin, the type select is disabled. Browsers do not post
        // disabled selects, so "type" is then missing from the form data.
        writer.Write(string.Format(@"
    <div>
        <table id=""addcreddd"" style=""width: 650px; table-layout: fixed;"">
            <colgroup>
                <col width=""150""/>
                <col width=""300""/>
                <col width=""25"" />
                <col width=""140""/>
            </colgroup>
            <tr>
                <td>
                    <span style=""margin-bottom: 10px;"">Type: 
                        <img class=""unlimitedassetswarning display-none"" alt="""" src=""{0}images/Warning16.png"" width=""16"" height=""16"" align=""right""/>
                    </span>
                </td>                    
                <td>                   
                    <select id=""type"" data-cy=""addCredentialTypeSelection"" name=""type"" {1} style=""width: 300px;"">
                        ", pathPrefix, Request["to"] == "Windows" || Request["to"] == "uniquewin" ? "disabled=\"disabled\"" : ""));

        // These lowercase names are compared with the lowercased mtype value in
        // IsExcludedFromMapping.
        List<string> microsoftCloudServiceTargets = new List<string> { "intunev2", "office365v2", "azuread" };
        // These types never appear in the dropdown. Laps joins them when its feature toggle is
        // off.
        List<CredentialType> hiddenTypes = new List<CredentialType> { CredentialType.Citrix, CredentialType.Intune, CredentialType.Office365 };
        if (!FeatureTogglesProvider.IsLapsEnabled)
        {
            hiddenTypes.Add(CredentialType.Laps);
        }

        // Sorting by description orders the dropdown by display text rather than by numeric enum
        // value.
        IEnumerable<CredentialType> credentialTypes = Enum.GetValues(typeof(CredentialType))
            .Cast<CredentialType>()
            .OrderBy(credentialType => EnumExtension.GetDescription(credentialType));

        foreach (CredentialType type in credentialTypes)
        {
            // Hidden types are skipped before the mapping filter is applied.
            if (hiddenTypes.Contains(type))
                continue;
            // The mapping filter applies only when "to" is "mapping", with "mtype" as the mapping
            // kind.
            if (Request["to"] == "mapping" && IsExcludedFromMapping(type, Request["mtype"], microsoftCloudServiceTargets))
                continue;

            // The data-cy value is HTML-encoded and used as both id and data-cy of the option.
            string dataCy = HttpUtility.HtmlEncode(CredentialTypeMethods.GetDataCyValue(type));
            // Windows is pre-selected. If a mapping filter removes Windows, no option carries
            // selected and the browser selects the first one listed.
            writer.Write(string.Format(@"
                                <option {0}
                                    value=""{1}"" style=""background-image: url({2}images/{3}); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;"" class=""credTypeOption"" id=""{4}"" data-cy=""{4}"">{5}
                                </option> 
                       
                        ",
                type == CredentialType.Windows ? "selected=\"selected\"" : "",
                (int)type,
                pathPrefix,
                CredentialTypeMethods.GetIcon(type),
                dataCy,
                HttpUtility.HtmlEncode(EnumExtension.GetDescription(type))));
        }

        // Writes the rows from the name down to the password row: {0} path prefix, {1} and {2} the
        // numeric SSH sub-type values for the radios. The password row's last cell stays open so
        // the checkbox can be rendered into it next.
        writer.Write(string.Format(@"
                    </select>
                </td>
                <td>
                    <img id=""infoType"" class=""popup"" width=""16"" height=""16"" align=""absmiddle"" title="""" src=""{0}images/unknown16.png"" style=""cursor: help;"" >
                </td>
            </tr>
            <tr id=""namerow"">
                <td>Name:</td>
                <td><input type=""text"" name=""name"" id=""name"" data-cy=""input-cred-name"" class=""required"" autocomplete=""off"" style=""width: 300px"" maxlength=""100""/></td>
            </tr>
            <tr id=""sshSubTypeRow"" class=""display-none"">
                <td>Select Type:</td>
                <td>
                    <span class=""inline-block"" style=""float: none;""><input type=""radio"" value=""{1}"" class=""sshSubType"" name=""sshSubType"" id=""sshRadio"" checked=""checked"" style=""float: left;""/><label for=""sshRadio"" style=""padding-top: 3px;"">SSH</label></span>
                    <span class=""inline-block"" style=""float: none;""><input type=""radio"" value=""{2}"" class=""sshSubType"" name=""sshSubType"" id=""sshCertificateRadio"" style=""float: left;""/><label for=""sshCertificateRadio"" style=""padding-top: 3px;"">SSH Certificate</label></span>
                </td>
            </tr>
            <tr class=""microsoftcloudservice display-none"">
                <td><label for=""overridingApplicationId"">Application (client) ID:</label></td>
                <td><input type=""text"" name=""microsoftcloudserviceAppId"" id=""appId"" data-cy=""input-cred-application-id"" class=""required appId"" autocomplete=""off"" style=""width: 300px;""/></td>
            </tr>
            <tr class=""azure display-none"">
                <td><label for=""appId"">Application (client) ID:</label></td>
                <td><input type=""text"" name=""appId"" id=""appId"" class=""azureRequired"" autocomplete=""off"" placeholder="""" style=""width: 300px;"" data-cy=""text-field-application-client-id""/></td>
            </tr>
            <tr id=""loginrow"">
                <td><label id=""loginlabel"" for=""login"">Login:</label></td>
                <td>
                <input type=""text"" name=""login"" id=""login"" data-cy=""input-cred-login"" class=""required windowslogin nospecialsigns"" autocomplete=""off"" style=""width: 300px"" maxlength=""500""/>
                </td>
            </tr>
            <tr class=""microsoftcloudservice display-none"">  
                <td>Authentication type:</td>
                <td>
                    <select id=""microsoftcloudserviceAuthType"" name=""microsoftcloudserviceAuthType"" style=""width: 300px"" data-cy=""select-authentication-type"">
                        <option value=""0"" data-cy=""select-item-client-secret"">Client secret</option>
                        <option value=""1"" data-cy=""select-item-certificate-thumbprint"">Certificate thumbprint</option>
                    </select>
                </td>
            </tr>
            <tr id=""passwordRow"">  
               <td id=""cellpassword"">Password:</td>
                <td><input type=""password"" name=""password"" id=""password"" data-cy=""input-cred-password"" class=""required"" autocomplete=""off"" style=""width: 300px"" maxlength=""500""/></td>
                <td></td>
                <td>", pathPrefix, (int)SshCredentialSubType.Ssh, (int)SshCredentialSubType.SshCertificate));

        // Controls[0] is the ScanSSHLink show-password checkbox; it closes the open cell of the
        // password row.
        container.Controls[0].RenderControl(writer);

        writer.Write(@"</td>
            </tr>
            <tr id=""windowsCredsTest"">
                <td></td>
                <td colspan=""3"" style=""display: flex; flex-direction: row;"">
                    ");
        // The test row is visible in the markup. The type-change handler hides it for every type
        // except Windows.
        writer.Write(CreateTestButton());
        writer.Write(@"
                    <span id=""testWindowsCredResult"" style=""margin: 5px 0px 0px 5px; width: 230px;""></span>
                </td>
            </tr>
            <tr id=""certificateThumbprintRow"" class=""display-none"">  
                <td id=""cellCertificateThumbprint"">Certificate thumbprint:</td>
                <td><input type=""password"" name=""certificateThumbprint"" id=""certificateThumbprint"" class=""required"" autocomplete=""off"" style=""width: 300px"" maxlength=""500""/>
                <td></td>
                <td>");

        // Controls[1] is the show-thumbprint checkbox, placed in the certificate thumbprint row.
        container.Controls[1].RenderControl(writer);

        writer.Write(@"</td>
            </tr>
            <tr class=""intune display-none"">
                <td><label for=""intuneAppId"">Application ID:</label></td>
                <td><input type=""text"" name=""intuneAppId"" id=""intuneAppId"" class=""intuneRequired"" autocomplete=""off"" placeholder="""" style=""width: 300px;""/></td>
            </tr>
        <tr class=""microsoftcloudservice display-none"">
                <td><label for=""createMicrosoftCloudServiceTargets"">Create target for:</label></td>
                <td>
                    <table class=""mcsCreateTargetForTable"">
                        ");

        // With one scan server or none, the target and scan server selects are left out, and the
        // choice of server is not posted.
        bool multipleScanServers = ScanServers.Rows.Count > 1;

        // The Azure AD target checkbox is offered only when its feature toggle is on; the other
        // two target checkboxes are always written.
        if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
        {
            writer.Write(string.Format(@"
                            <tr>
                                <td><input type=""checkbox"" data-cy=""check-create-azuread-target"" id=""toggleCreateAzureAdTarget"" name=""toggleCreateAzureAdTarget"" /></td>
                                <td><label for=""toggleCreateAzureAdTarget"">{0}</label></td>
                            </tr>
                            ", HttpUtility.HtmlEncode("Microsoft Entra ID (Azure Active Directory)")));
            if (multipleScanServers)
            {
                writer.Write(@"
                                <tr>
                                    <td></td>
                                    <td>
                                        Scanserver:
                                        <select class=""scanserverSelect"" id=""azureAdScanserverSelect"" name=""azureAdScanserverSelect"">    
                                            ");
                WriteScanServerOptions(writer);
                writer.Write(@"
                                        </select>
                                </td></tr>
                                ");
            }
        }

        // The label text is HTML-encoded, like the Azure AD label above.
        writer.Write(string.Format(@"
                        <tr>
                            <td><input type=""checkbox"" data-cy=""check-create-office365v2-target"" id=""toggleCreateOffice365V2Target"" name=""toggleCreateOffice365V2Target"" /></td>
                            <td><label for=""toggleCreateOffice365V2Target"">{0}</label></td>                   
                        </tr>
                        ", HttpUtility.HtmlEncode("Microsoft 365")));
        if (multipleScanServers)
        {
            writer.Write(@"
                            <tr>
                                <td ></td>
                                <td>
                                    Scanserver:
                                    <select class=""scanserverSelect"" id=""office365V2ScanserverSelect"" name=""office365V2ScanserverSelect"">
    
                                        ");
            WriteScanServerOptions(writer);
            writer.Write(@"
                                    </select>
                                </td>
                            </tr>
                        ");
        }

        // Intune target checkbox; a scan server select follows only when there is more than one
        // server.
        writer.Write(@"
                        <tr>
                            <td><input type=""checkbox"" data-cy=""check-create-intunev2-target"" id=""toggleCreateIntuneV2Target"" name=""toggleCreateIntuneV2Target"" /></td>
                            <td><label for=""toggleCreateIntuneV2Target"">Intune</label></td>
                        </tr>
                        ");
        if (multipleScanServers)
        {
            writer.Write(@"
                            <tr>
                                <td ></td>
                                <td>Scanserver:
                                    <select class=""scanserverSelect"" id=""intuneV2scanserverSelect"" name=""intuneV2scanserverSelect"">
    
                                        ");
            WriteScanServerOptions(writer);
            writer.Write(@"
                                    </select>
                                </td>
                            </tr>
                        ");
        }

        // Writes the remaining hidden rows. The FIPS image starts with the "hidden" class; the
        // authtype handler removes it only when the value is "1" and the FIPS flag is "True". Both
        // SNMP version boxes start checked. The textareas start with one space, which the
        // type-change handler empties along with the other inputs.
        writer.Write(string.Format(@"
                    </table>
                </td>
            </tr>
            <tr class=""snmpv3items display-none"">
                <td><label for=""password2"">Encryption key:</label></td>
                <td><input type=""password"" name=""password2"" id=""password2"" autocomplete=""off"" style=""width: 300px"" data-cy=""input-encryption-key""/></td>
                <td></td>
                <td>
                    <input type=""checkbox"" class=""togglePasswordMode2"" id=""togglepassword2""/>
                    <label for=""togglepassword2"">Show encryption key</label>
                </td>
            </tr>
            <tr class=""snmpv3items display-none"">  
               <td>Authentication type:</td>
                <td>
                    <select id=""authtype"" name=""authtype"" style=""width: 300px"" data-cy=""select-authentication-type"">
                        <option value=""0"" data-cy=""select-item-none"">None</option>
                        <option value=""1"" data-cy=""select-item-md5"">MD5</option>
                        <option value=""2"" data-cy=""select-item-sha1"">SHA1</option>
                        <option value=""3"" data-cy=""select-item-sha256"">SHA256</option>
                        <option value=""4"" data-cy=""select-item-sha384"">SHA384</option>
                        <option value=""5"" data-cy=""select-item-sha512"">SHA512</option>
                    </select>
                </td>
                <td>
                    <img id=""fipsenabled"" class=""infoImageBalloon hidden"" alt="""" style=""cursor: help;"" src=""{0}images/Warning16.png"" width=""16"" height=""16"" align=""left"" rel=""1FIPS is enabled on this server. Authentication Type: MD5 is not a FIPS compliant protocol which may result in a failing scan on a FIPS compliant scanserver!"" />
                </td> 
            </tr>
            <tr class=""snmpv3items display-none"">  
               <td>Privacy type:</td>
                <td>
                    <select id=""privacytype"" name=""privacytype"" style=""width: 300px"" data-cy=""select-privacy-type"">
                        <option value=""0"" data-cy=""select-item-none"">None</option>
                        <option value=""1"" data-cy=""select-item-des"">DES</option>
                        <option value=""2"" data-cy=""select-item-aes128"">AES 128</option>
                        <option value=""3"" data-cy=""select-item-aes192"">AES 192</option>
                        <option value=""4"" data-cy=""select-item-aes256"">AES 256</option>
                        <option value=""5"" data-cy=""select-item-triple-des"">Triple DES</option>
                    </select>
                </td>
            </tr>
            <tr class=""snmpv3items display-none"">  
                <td>Context:</td>
                <td>
                    <input type=""text"" name=""context"" id=""context"" autocomplete=""off"" style=""width: 300px"" maxlength=""100"" data-cy=""input-context""/>
                </td>
            </tr>
            <tr class=""snmpv12items display-none"">
                <td>&nbsp;</td>
                <td>
                    <table>
                        <tr>
                            <td><input type=""checkbox"" id=""usesnmp1"" name=""usesnmp1"" checked=""checked""/></td>
                            <td><label for=""usesnmp1"">Use SNMP(v1)</label></td>
                        </tr>
                        <tr>
                            <td><input type=""checkbox"" id=""usesnmp2"" name=""usesnmp2"" checked=""checked""/></td>
                            <td><label for=""usesnmp2"">Use SNMP(v2)</label></td>
                        </tr>
                    </table>
                </td>
            </tr>
             <tr class=""sshKey display-none"">
                    <td style=""vertical-align: top;"">Private SSH key:</td>
                    <td><textarea name=""sshKey"" id=""sshKey"" class=""required"" rows=""13"" style=""width: 300px"" data-cy=""input-private-ssh-key""> </textarea></td>
                 <td style=""vertical-align: top;""><img class=""infoIcon"" width=""16"" height=""16"" align=""absmiddle"" title="""" src=""{0}images/unknown16.png"" style=""cursor: help; margin-left: 0px;""></td>
            </tr>
            <tr class=""sshKey display-none"">
                <td><label for=""passwordsudo"">Sudo Password:</label></td>
                <td><input type=""password"" name=""passwordsudo"" id=""passwordsudo"" autocomplete=""off"" style=""width: 300px""/></td>
                <td><img class=""infoImageBalloon"" width=""16"" height=""16"" align=""absmiddle"" title="""" src=""{0}images/unknown16.png"" rel=""1Used for sudo after initial connection"" style=""cursor: help;""/></td>
                <td>
                    <input type=""checkbox"" class=""togglePasswordModeSudo"" id=""togglepasswordsudo""/>
                    <label for=""togglepasswordsudo"">Show password</label>                    
                </td>
            </tr>
            <tr class=""chromeOs display-none"">
                <td style=""vertical-align: top;""><label for=""chromeOsJsonKey"">JSON Key:</label></td>
                <td><textarea name=""jsonKey"" id=""jsonKey"" class=""required json"" rows=""13"" style=""width: 300px"" data-cy=""textarea-field-json-key""> </textarea></td>
                <td style=""vertical-align: top;""><img class=""jsonKeyInfoIcon"" width=""16"" height=""16"" align=""absmiddle"" title="""" src=""{0}images/unknown16.png"" style=""cursor: help; margin-left: 0px;""></td>
            </tr>
            <tr class=""apiurl display-none"">
                <td><label for=""apiurl"">Server URL:</label></td>
                <td><input type=""text"" name=""apiurl"" id=""apiurl"" class=""url"" autocomplete=""off"" placeholder=""https://"" style=""width: 300px;""/></td>
            </tr>
            <tr class=""apikey display-none"">
                <td style=""vertical-align: top;""><label for=""apiurlvalue"">API Key:</label></td>
                <td><textarea name=""apikey"" id=""apikey"" class=""required"" rows=""13"" style=""width: 300px""> </textarea></td>
            </tr>
            <tr class=""sccmServer display-none"">
                <td><label for=""sccmServerValue"">SCCM Server:</label></td>
                <td><input type=""text"" name=""sccmServer"" id=""sccmServer"" class="""" autocomplete=""off"" style=""width: 300px;""  data-cy=""input-sccm-server""/></td>
                <td>
                    <img align=""absmiddle"" class=""infoImageBalloon"" style=""cursor: help; padding-bottom: 4px;"" src=""{0}images/unknown16.png"" width=""16"" height=""16"" rel=""1FQDN, Computer Name or IP address"">
                </td>
            </tr>
            <tr class=""lapsServer display-none"">
                <td><label for=""lapsServer"" title=""Active Directory Local Administrator Password Server"">Domain Controller:</label></td>
                <td><input type=""text"" name=""lapsServer"" id=""lapsServer"" class="""" autocomplete=""off"" style=""width: 300px;"" data-cy=""input-domain-controller"" /></td>
                <td>
                    <img align=""absmiddle"" class=""infoImageBalloon"" style=""cursor: help; padding-bottom: 4px;"" src=""{0}images/unknown16.png"" width=""16"" height=""16"" rel=""1FQDN or IP address"">
                </td>
            </tr>
            <tr class=""lapsGpo display-none"">
                <td><label for=""lapsGpo"" title=""Laps GPO name"">LAPS GPO Name:</label></td>
                <td><input type=""text"" name=""lapsGpo"" id=""lapsGpo"" autocomplete=""off"" style=""width: 300px;"" data-cy=""input-laps-gpo-name"" /></td>
            </tr>
            ", pathPrefix));

        // The Office365 scan server select needs more than one 64-bit server. Each name is
        // HTML-encoded as value, data-cy suffix and text.
        if (Servers64Bit.Count > 1)
        {
            writer.Write(@"
                <tr class=""office365info display-none"">
                    <td><label for=""scanserver"">Scanserver:</label></td>
                    <td>
                        <select id=""o365scanserver"" name =""o365scanserver"">
                            ");
            foreach (string server in Servers64Bit)
            {
                string serverName = HttpUtility.HtmlEncode(server);
                writer.Write(string.Format("\r\n                                <option value=\"{0}\" data-cy=\"option-{0}\">{0}</option>", serverName));
            }
            writer.Write(@"
                        </select>
                    </td>
                </tr>
            ");
        }

        // The error row exists only when there are no 64-bit servers, matching the condition in
        // GetOffice365Script that shows it.
        if (Servers64Bit.Count == 0)
        {
            writer.Write(string.Format(@"
                <tr><td colspan=""4""></td></tr>
                <tr class=""office365error display-none"">
                    <td colspan=""4"">
                        <img src=""{0}images/Error32.png"" alt=""error""/>
                        <span>{1} scanning only works when your scanning server is installed on a 64-bit operating system.</span>
                    </td>
                </tr>
            ", pathPrefix, HttpUtility.HtmlEncode("Microsoft 365")));
        }

        // The generic scan server select, shown by the type-change handler for types such as
        // Intune, ChromeOs, AirWatch and Sccm.
        if (multipleScanServers)
        {
            writer.Write(@"
                <tr class=""scanserverinfo display-none"">
                    <td><label for=""scanserver"">Scanserver:</label></td>
                    <td>
                        <select id=""scanserver"" name =""scanserver"">
                            ");
            WriteScanServerOptions(writer);
            writer.Write(@"
                        </select>
                    </td>
                </tr>
            ");
        }

        // The warning row is always written; the script from GetUnlimitedAssetsWarningScript
        // decides per type whether it shows.
        writer.Write(@"
           <tr class=""unlimitedassetswarning display-none"">
                <td colspan=""4"">
                    ");
        // Embeds the FeatureError.aspx output for feature=13 inside the warning row.
        Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=13");
        writer.Write(@"
                </td>
            </tr>
        </table>
    </div>
");
    }

    /// <summary>
    /// Writes the import form's body: a label, the file input from Controls[0], and the zero-size
    /// upload_target iframe the form posts into.
    /// </summary>
    private void RenderImportForm(HtmlTextWriter writer, Control container)
    {
        writer.Write(@"
       <div>
           <table>
               <tr>
                   <td style=""padding-right:10px;""><label>Import File (CSV) </label></td>
                   <td>");
        // Controls[0] is the FileText upload control added in BuildImportForm.
        container.Controls[0].RenderControl(writer);
        writer.Write(@"</td>
               </tr>
               <iframe id=""upload_target"" name=""upload_target"" style=""width:0;height:0;border:0px solid #fff;""></iframe>
           </table>
       </div>
       ");
        // The markup from GetCsrfHtml is written inside the form, so it is posted together with
        // the file.
        writer.Write(LS.General.GetCsrfHtml());
        writer.Write("\r\n   ");
    }
}
