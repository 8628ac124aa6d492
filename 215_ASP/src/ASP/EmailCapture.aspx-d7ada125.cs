/*
 * Serves a license-key unlock overlay whose whole output, meaning CSS, an inline script and hidden
 * modal markup, comes from one render delegate that writes server values between fixed strings.
 * The constructor computes the page's file dependencies once into static fields.
 * FrameworkInitialize then builds the control tree, which turns off event validation and view
 * state and installs that delegate, and only after that attaches the dependencies. In the browser,
 * the script uses a server-written permission flag and the result of getIsLicenseFilledIn to
 * choose between an administrator-contact screen and the key-entry screen. Its delegated click
 * handlers validate, save and apply the pasted key.
 */
namespace ASP
{
    using System.Diagnostics;
    using System.Net.Mail;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using LS;
    using Newtonsoft.Json.Bson;
    
    /// <summary>
    /// Page handler for the unlock overlay; it inherits from EmailCapture and adds only
    /// construction, control-tree setup and rendering.
    /// </summary>
    public class emailcapture_aspx : global::EmailCapture, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set to true by the first constructor run, so the dependency list is computed once and
        /// every later instance reuses it.
        /// </summary>
        static bool @__initialized;
        
        /// <summary>
        /// Dependency object shared by every instance; the first constructor fills it and
        /// FrameworkInitialize attaches it to each page.
        /// </summary>
        static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public emailcapture_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/EmailCapture.aspx";
            // Only the first instance enters this block; both the markup file and its code-behind
            // file are listed as dependencies.
            if ((ASP.emailcapture_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/EmailCapture.aspx";
                dependencies[1] = "~/EmailCapture.aspx.cs";
                ASP.emailcapture_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.emailcapture_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.emailcapture_aspx @__ctrl) {
            // With event validation off, postback and callback arguments are not checked against
            // values registered during rendering.
            @__ctrl.EnableEventValidation = false;
            // No view state is kept, so nothing from an earlier request is restored into this
            // page.
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            // The page has no child controls and all output comes from the delegate set here, so
            // new markup belongs in __Render__control1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the overlay in one pass: a style block, then the script, then the modal markup,
        /// with the nonce, permission flag, path prefix and CSRF field inserted at fixed points.
        /// The CSS targets the same ids and classes that the script shows and hides, so renaming an
        /// element means changing both places.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write(@"

<style type=""text/css"">
#emailCaptureOverlay {
    background: rgb(0,0,0,0.7);
    position: fixed;
    top: 0;
    left: 0;
    height: 100%;
    width: 100%;
    display: flex;
    align-items: center;
    justify-content: center;
    z-index: 999999;
    color: #555555;
    font-weight: 200;
    line-height: normal;
    font-size: 16px;
}
#emailCaptureModal {
    background: #f4f4f4;
    border-radius: 4px;
    width: 830px;
    height: 715px;
    font-family: 'Segoe UI', Tahoma, Geneva, Verdana, sans-serif;
    padding: 30px;
    box-sizing: border-box;
    position: relative;
}

#emailCaptureModal input,
#emailCaptureModal textarea {
    outline: 0;
}

.screen > div:not(#footerContainer_screen1):not(.emailCaptureHeader):not(#windowsUser),
#submitKey_update {
    display: flex;
    justify-content: center;
    margin-top: 50px;
}

.screen > div:not(.emailCaptureHeader):not(#footerContainer_screen1):not(#windowsUser),
#submitKey_update {
    margin: 25px auto 0;
}
.emailCaptureHeader {
    display: flex;
    justify-content: center;
}
.emailCaptureHeader span {
    font-size: 24px;
    font-weight: normal;
}
#emailCaptureModal_screen1 fieldset {
    border: 1px solid #d5d7d7;
    border-radius: 4px;
    width: 100%;
    font-size: 0.8em;
    padding: 15px;
}
#emailCaptureModal_screen2 fieldset,
#submitKey_update fieldset {
    border: 1px solid #d5d7d7;
    border-radius: 4px;
    font-size: 0.8em;
    padding: 0px;
}
#emailCaptureOverlay fieldset legend {
    width: auto;
    margin-left: auto;
    margin-right: auto;
}
#emailCaptureOverlay fieldset > span,
#footerContainer_screen1 span{
    text-align: center;
    display: block;
}
#emailCaptureOverlay fieldset input:not([type=""checkbox""]),
#emailCaptureOverlay fieldset .orangeBtn,
#btnSubmitKey,
#btnSubmitKey_update {
    display: block;
    margin: 15px auto;
    text-align: center;
    width: 50%;
}
#btnContinue {
    display: block;
    margin: 15px auto;
    height: 30px;
    text-align: center;
    width: 50%;
}
#emailSubmitContainer_screen2 fieldset label {
    display: block;
    margin: 15px auto;
    height: 30px;
    text-align: center;
    min-width: 70%;
}
#newsletterContainer {
    display: flex;
    justify-content: center;
    margin-top: 10px;
}


#footerContainer_screen1 {
    font-size: 0.8em;
    display: block;
    margin-top: 40px;
}

.stylishEmailCaptureOverlay {
    border: 1px solid rgb(175, 175, 175);
    border-radius: 4px;
    padding: 2px 7px;
    box-sizing: border-box;
}
::placeholder {
    color: #d5d7d7;
    opacity: 1;
}
::-ms-input-placeholder { /* Microsoft Edge */
   color: #d5d7d7;
}
/*BEGIN specific styling 2nd screen/container*/ 
#emailSubmitContainer_screen2 fieldset label {
    background-color: #ffffff;
}
#unlockContainer {
    display: flex;
    justify-content: center;
    flex-direction: column;
    font-size: 18px;
    margin: 30px 0;
}
#unlockContainer label.stylishEmailCaptureOverlay {
    padding: 0;
}
#emailSubmitContainer_screen2 fieldset {
    margin-bottom: 10px;
    padding-top: 23px;
}
.httpsColoring {
    color: #8cb54b;
}
/*END specific styling 2nd screen/container*/
/*BEGIN specific styling 3rd screen/container*/
#emailSubmitContainer_screen3 {
    width: 605px;
}
#emailSubmitContainer_screen3,
#submitKey_update {
    flex-direction: column;
}
#emailSubmitContainer_screen3 > span,
#submitKey_update > span{ 
    text-align: center;
    font-size: 0.8em;
}
#emailSubmitContainer_screen3 fieldset {
    margin-bottom: 10px;
    box-sizing:border-box;
}
#submitKey_update fieldset {
    margin-top: 50px;
    margin-bottom: 10px;
    background-color: #ffffff;
    
}
#emailSubmitContainer_screen3 textarea,
#submitKey_update textarea {
    resize: none;
    border: none;
    width: 100%;
    box-sizing:border-box; 
    padding: 6px;
}
#btnSubmitKey,
#btnSubmitKey_update {
    margin-top: 15px;
}
#emailCaptureModal textarea {
    border: none;
    width: 600px;
    height: 225px;
}
#emailSubmitContainer_screen3 fieldset {
    width: 600px;
}
/*END specific styling 3rd screen/container*/
.unlockIcon {
    margin: 0 3px 3px 3px;
    width: 16px;
}

.orangeBtn{
    background-color: #ff8a00;
    color: #ffffff;
    border-color: #ff8a00;
    cursor: pointer;
    display: inline-block;
    padding: 8px 20px;
    line-height: 14px;
    border: solid 2px #F4F4F4 !important;
}
.orangeBtn:hover {
    background: #ff9911;
    transition: all .5s;
    text-decoration: none;
}

.disabledBtn {
    background: #ffad4d;
    border-color: #ffb55d;
}

.invalidInput {
    border: 1px solid #ff937f;
    box-shadow: 1px 1px 2px rgb(249, 161, 161);
}

.errorBlock {
    color: var(--text-danger);
    text-align: center;
    height: 18px;
    width: 100%;
    font-weight: 300;
}

#btnKeyRequest {
    border-radius: 4px;
    text-align: center;
    font-size: 14px;
    font-weight: 500;
    padding: 8px 20px;
    text-shadow: none;
    background: #f4f4f4 !important;
    border: solid 2px #ff8a00 !important;
    color: #ff8a00 !important;
}
#btnKeyRequest:hover {
    background: #fceede !important;
}
#keyRequestHighlight {
    color: #FFF !important;
    border-radius: 4px;
    text-align: center;
    font-size: 14px;
    font-weight: 500;
    text-decoration: none;
    background: #ff8a00;
    width: auto;
    padding: 8px 20px;
    text-shadow: none;
    margin: 1px;
}
#keyRequestHighlight:hover {
    background: #ff9911;
    transition: all .5s;
    text-decoration: none;
}
#emailCaptureModal a {
    color: #FF6600;
    text-decoration: underline;
    font-weight: 500;
}
#emailCaptureModal a:hover {
    color: #ff8a00;
}

</style>
<script nonce=""");
            // HTML-encoding keeps the nonce inside the quoted attribute. Under a nonce-based
            // Content Security Policy, the browser runs this inline script only when the attribute
            // matches the policy's nonce.
            System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce(), @__w);
            @__w.Write(@""" type=""text/javascript"">
    var licenseIsFilledIn = true;
    var hasRights = '");
            // Writes 1 or 0 between the quotes of a JavaScript string, which is why the script
            // compares hasRights with the string '0'. A user without ChangeLicenseKey rights who
            // has no license filled in gets the contact-administrator screen instead of key entry.
            @__w.Write(LS.User.Current().IsInRole(LS.Enums.Permission.ChangeLicenseKey) ? 1 : 0);
            // When no license is filled in, document ready shows the overlay. Without rights, it
            // hides the key entry, the button and the error block and shows screen4. With rights,
            // it sets up initiateUnlockArea and, outside first run, shows the screen2 container
            // instead of screen1 when doesConnectionExist returns false. A .submitKey click reads
            // the nearest .keyArea and reloads the page on an HttpAntiForgeryException save
            // result. It shows other save errors in the error block, turns the fields red on an
            // invalid key, and on success either continues the first-run wizard or reloads.
            @__w.Write(@"';

    $(document).ready(function () {
        licenseIsFilledIn = getIsLicenseFilledIn();
        if (hasRights === '0' && !licenseIsFilledIn) {
            $(""#emailCaptureOverlay"").show();
            $('#emailCaptureModal_screen2').hide();
            $('#btnSubmitKey').hide();
            $('.errorBlock').hide();
            $('.errorBlock').next().hide();
            $('#emailSubmitContainer_screen4').show();
            $('#emailCaptureModal_screen4').show();
            $(""#emailCaptureModal"").css({ ""min-height"": ""300px"" });
            $(""#emailCaptureOverlay"").show();
            if (typeof isFirstRun !== 'undefined' && isFirstRun) {
                $('#firstrunOverlay').hide();
            }
        } else {
            if (!licenseIsFilledIn) {
                initiateUnlockArea($('#keyArea'), isValidLicense);
                if (!(typeof isFirstRun !== 'undefined' && isFirstRun)) {
                    $(""#emailCaptureOverlay"").show();
                    if (!doesConnectionExist()) {
                        $('#emailSubmitContainer_screen2').show();
                        $('#emailSubmitContainer_screen1').hide();
                    }
                }
            }
        }

        //dirty fix for jquery ui focus stealing bug
        if (window.jQuery && window.jQuery.ui.dialog) {
            setTimeout(function() {
                $(document).unbind(""focusin.dialog"");
            }, 500);
        }
    });

    $(document).on('click', '.submitKey', function(e) {
        // if valid license, remove overlay
        var license = $(this).parent().find('.keyArea').val();
        var container = $(this).parents(""div"").first();
        var errorBlock = container.find("".errorBlock"");

        if (unlocked) {
            openActivationTab(activationUrl);
        }

        if (typeof isFirstRun !== 'undefined' && isFirstRun) {
            ShowLoading();
        }
        
        var valid = checkIsValidLicense(license, errorBlock);

        if (valid) {
            var result = saveLicense(license);
            if (result && result.Error) {
                if (result.Emsg === 'HttpAntiForgeryException') {
                    window.location.reload();
                    return;
                }
                errorBlock.text(result.Emsg);
                $(this).parent().find('fieldset').addClass('rred');
                $(this).parent().find('.keyArea').addClass('rred');
                if (typeof isFirstRun !== 'undefined' && isFirstRun) {
                    HideLoading();
                }
                return;
            }

            //Open tab when activationUrl is available
            licenseIsFilledIn = true;

            if (typeof isFirstRun !== 'undefined' && isFirstRun) {
                firstRunNextContinue();
            }
            else {
                location.reload();
            }
        }
        else {
            $(this).parent().find('fieldset').css('border-color', '#ff0000');
            $(this).parent().find('.keyArea').css('color', '#ff0000');
        }
        if (typeof isFirstRun !== 'undefined' && isFirstRun) {
            HideLoading();
        }
    });

    $(document).on('click', '#btnContinue', function (e) {
        // remove overlay and continue the first run wizard
        $(""#emailCaptureOverlay"").remove();
        if (typeof isFirstRun !== 'undefined' && isFirstRun) {
            location.reload();
        }
    });

    $(document).on('click', '#btnBackToLoginKey', function (e) {
        location.href = """);
            // The login URL gets the server path prefix plus lo=1. btnContinue removes the overlay
            // from the page rather than hiding it, and reloads only during first run.
            // btnBackToLoginKey also carries the submitKey class, so its clicks run the key
            // handler as well.
            @__w.Write(LS.General.PathPrefix());
            // doesConnectionExist blocks on a synchronous GET and counts any completed response as
            // reachable except status 503 or 0, where 0 is what the browser reports when no
            // response arrives. The paste handler clears the error text so that an old message
            // does not stay after a new key is pasted.
            @__w.Write(@"login.aspx?lo=1"";
    });

    $(document).on('paste', '#keyArea', function () {
        $('.errorBlock').html('');
    });

    function doesConnectionExist() {
        var url = ""https://api.product-vendor.example/ls-instances/unlock"";
        var success = false;
        $.ajax({
            type: 'GET',
            url: url,
            complete: function (response) {
                if (response.status !== 503 && response.status !== 0){ success = true;}
            },
            async: false
        });
        return success;
    }
</script>

<div id=""emailCaptureOverlay"" style=""display: none;"">
    <div id=""emailCaptureModal"">
        <div id=""emailCaptureModal_screen2"" class=""screen"">
            <div class=""emailCaptureHeader"">
                <span>Unlock your installation</span>
            </div>
            <div>
                <div style=""text-align: center; color: grey;"">
                    Copy-paste or drag-and-drop your trial or license key below.
                </div>
            </div>
            <div>
                <div style=""text-align: center; color: grey;"">
                    Don't have a key? Contact the <a href=""https://www.product-vendor.example/classic/"" target=""_blank"">Miletra Sales department</a> to request a new trial key.
                </div>
            </div>
            <div id=""emailSubmitContainer_screen3"">
                <div style=""padding-top:15px;"">
                    <div align=""center""><img src=""");
            @__w.Write(LS.General.PathPrefix());
            // The submit handler finds this textarea by its keyArea class, searching from the
            // button's parent, while the ready and paste code use the keyArea id, so both the
            // class and the id are relied on.
            @__w.Write(@"images/Unlock_icon.png"" class=""unlockIcon"" /></div>
                    <fieldset>                        
                        <textarea id=""keyArea"" rows=""10"" class=""keyArea"" spellcheck=""false""></textarea>
                        ");
            // The CSRF markup is written inside the same fieldset as the key textarea, within the
            // modal.
            @__w.Write(LS.General.GetCsrfHtml());
            // In the no-rights case the script hides .errorBlock and its next sibling, which is
            // the Continue button, and shows screen4, which sits inside the same modal.
            @__w.Write(@"
                    </fieldset>
                </div>
            </div>
        </div>
        <div class=""errorBlock"">
            <div class=""rred"" style=""text-align: center; font-weight: 400; margin-bottom: 10px; height: 45px;"">
            </div>
        </div>
        <div id=""btnSubmitKey"" class=""stylishEmailCaptureOverlay orangeBtn submitKey"">Continue</div>
        <div id=""emailCaptureModal_screen4"" class=""screen"" style=""display: none;"">
            <div class=""emailThankHeader emailThankTop"">
                <span style=""text-align: center;"">No license key found. <br /> Please contact your system administrator <br />to unlock your installation.</span>
            </div>
            
            <div id=""btnBackToLoginKey"" class=""stylishEmailCaptureOverlay orangeBtn submitKey""><span>Return to the Login screen</span></div>
        </div>
    </div>
</div>
");
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Order matters: base setup runs first, then the control tree with its render
            // delegate, then the dependencies stored by the constructor.
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.emailcapture_aspx.@__fileDependencies);
            // Request validation is disabled for this page, so pasted key text with markup-like
            // characters is not rejected before it reaches page code.
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a constant, so every instance reports the same type value.
            return -957128423;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Hands the request to the base page, which runs the page lifecycle, including
            // FrameworkInitialize and rendering.
            base.ProcessRequest(context);
        }
    }
}
