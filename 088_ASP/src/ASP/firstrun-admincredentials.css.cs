/*
 * Serves the stylesheet for a first-run administrator credentials dialog as a page that writes CSS
 * text directly. The first constructed instance stores the page file's wrapped dependency list in
 * static fields. FrameworkInitialize then runs __BuildControlTree and registers that list, and the
 * tree routes all output to __Render__control1. The render method sets a CSS content type and a
 * seven-day expiry and writes a fixed block of rules for the overlay, modal, buttons, inputs,
 * error text and requirement lists. Two list-style image URLs are built at request time from
 * LS.General.PathPrefix() followed by an image path under images/.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ASP {
    /// <summary>
    /// Through IReadOnlySessionState this page gets session state in read-only mode, so values it
    /// writes to session are not kept.
    /// </summary>
    public class css_firstrun_admincredentials_css_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time setup in the constructor and stays true for the life of the type
        /// once the first instance is built.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list for all instances; FrameworkInitialize passes it to
        /// AddWrappedFileDependencies on every request.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public css_firstrun_admincredentials_css_aspx() {
            string[] dependencies;
            // Set on every instance, before the static check, so each page object knows its own
            // app-relative path.
            this.AppRelativeVirtualPath = "~/css/firstrun-admincredentials.css.aspx";
            if ((css_firstrun_admincredentials_css_aspx.__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/css/firstrun-admincredentials.css.aspx";
                css_firstrun_admincredentials_css_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                css_firstrun_admincredentials_css_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Exposes the request's profile typed as DefaultProfile; the cast fails with
        /// InvalidCastException if the profile object is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// With false, methods named like Page_Load or Page_Init are not hooked up by name, so any
        /// handler must be attached in code.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(css_firstrun_admincredentials_css_aspx __ctrl) {
            // Marks the response as UTF-8, matching the charset named in the Content-Type header
            // that the render method adds.
            __ctrl.ResponseEncoding = "utf-8";
            // The response is a stylesheet with no form or postback, so view state and event
            // validation have nothing to carry.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            #line 1 "..\..\css\firstrun-admincredentials.css.aspx"
            // Runs before the render delegate is set, so any culture chosen for the request is in
            // place when output is written.
            this.InitializeCulture();
            #line default
            #line hidden
            // From here on, rendering calls __Render__control1 instead of walking child controls,
            // so every byte of the body comes from that method.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // AddHeader appends a Content-Type header with a UTF-8 charset so browsers treat the
            // body as CSS.
            System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css; charset=utf-8");
            #line 1 "..\..\css\firstrun-admincredentials.css.aspx"
 
// Expires counts minutes: 10080 minutes is seven days, during which a browser may keep using a
// cached copy of these rules.
Response.Expires = 10080;

            #line default
            #line hidden
            __w.Write("\r\n\r\n#builtInCredentialsOverlay {\r\n    background: rgb(0,0,0,0.7);\r\n    posit" +
                    "ion: fixed;\r\n    top: 0;\r\n    left: 0;\r\n    height: 100%;\r\n    width: 100%;\r" +
                    "\n    display: flex;\r\n    align-items: center;\r\n    justify-content: center;\r\n" +
                    "    z-index: 999999;\r\n    color: #555555;\r\n    font-weight: 200;\r\n    line-" +
                    "height: normal;\r\n    font-size: 16px;\r\n}\r\n\r\n#builtInCredentialsModal {\r\n   " +
                    " background: #f4f4f4;\r\n    border-radius: 4px;\r\n    width: 830px;\r\n    height" +
                    ": 715px;\r\n    font-family: \'Segoe UI\', Tahoma, Geneva, Verdana, sans-serif;\r\n" +
                    "    padding: 30px;\r\n    box-sizing: border-box;\r\n    position: relative;\r\n}\r\n\r\n" +
                    "    #builtInCredentialsModal input,\r\n    #builtInCredentialsModal textarea {" +
                    "\r\n        outline: 0;\r\n    }\r\n\r\n.builtInCredentialsHeader {\r\n    display: f" +
                    "lex;\r\n    justify-content: center;\r\n}\r\n\r\n    .builtInCredentialsHeader span" +
                    " {\r\n        font-size: 24px;\r\n        font-weight: normal;\r\n    }\r\n\r\n#buil" +
                    "tInCredentialsModal_screen1 fieldset {\r\n    border: 1px solid #d5d7d7;\r\n    bor" +
                    "der-radius: 4px;\r\n    width: 100%;\r\n    font-size: 0.8em;\r\n    padding: 15px;\r" +
                    "\n}\r\n\r\n#builtInCredentialsModal_screen2 fieldset,\r\n#btnAdminCredentialSubmitKey" +
                    "_update fieldset {\r\n    border: 1px solid #d5d7d7;\r\n    border-radius: 4px;\r\n " +
                    "   font-size: 0.8em;\r\n    padding: 0px;\r\n}\r\n\r\n#builtInCredentialsOverlay field" +
                    "set legend {\r\n    width: auto;\r\n    margin-left: auto;\r\n    margin-right: aut" +
                    "o;\r\n}\r\n\r\n#builtInCredentialsOverlay fieldset > span,\r\n#footerContainer_screen" +
                    "1 span {\r\n    text-align: center;\r\n    display: block;\r\n}\r\n\r\n#builtInCredenti" +
                    "alsOverlay fieldset input:not([type=\"checkbox\"]),\r\n#builtInCredentialsOverlay" +
                    " fieldset .orangeBtn,\r\n#btnAdminCredentialSubmitKey,\r\n#btnAdminCredentialSubmit" +
                    "Key_update {\r\n    display: block;\r\n    margin: 15px auto;\r\n    text-align: cen" +
                    "ter;\r\n    width: 50%;\r\n}\r\n\r\n#btnContinue {\r\n    display: block;\r\n    margin: 1" +
                    "5px auto;\r\n    height: 30px;\r\n    text-align: center;\r\n    width: 50%;\r\n}\r\n\r\n." +
                    "stylishbuiltInCredentialsOverlay {\r\n    border: 1px solid rgb(175, 175, 175);" +
                    "\r\n    border-radius: 4px;\r\n    padding: 2px 7px;\r\n    box-sizing: border-box;" +
                    "\r\n}\r\n\r\n::placeholder {\r\n    color: #d5d7d7;\r\n    opacity: 1; /* Firefox */\r\n}" +
                    "\r\n\r\n::-ms-input-placeholder { /* Microsoft Edge */\r\n    color: #d5d7d7;\r\n}" +
                    "\r\n\r\n#submitKey_update fieldset {\r\n    margin-top: 50px;\r\n    margin-bottom: 1" +
                    "0px;\r\n    background-color: #ffffff;\r\n}\r\n\r\n#btnAdminCredentialSubmitKey,\r\n#bt" +
                    "nAdminCredentialSubmitKey_update {\r\n    margin-top: 15px;\r\n}\r\n\r\n.orangeBtn {\r\n" +
                    "    background-color: #ff8a00;\r\n    color: #ffffff;\r\n    border-color: #ff8a" +
                    "00;\r\n    cursor: pointer;\r\n    display: inline-block;\r\n    padding: 8px 20px;" +
                    "\r\n    line-height: 14px;\r\n    border: solid 2px #F4F4F4 !important;\r\n}\r\n\r\n    ." +
                    "orangeBtn:hover {\r\n        background: #ff9911;\r\n        transition: all .5s;" +
                    "\r\n        text-decoration: none;\r\n    }\r\n\r\n.disabledBtn {\r\n    background: #" +
                    "ffad4d;\r\n    border-color: #ffb55d;\r\n}\r\n\r\n.invalidInput {\r\n    border: 1px so" +
                    "lid #ff937f;\r\n    box-shadow: 1px 1px 2px rgb(249, 161, 161);\r\n}\r\n\r\n.errorBlock" +
                    " {\r\n    color: #ff0000;\r\n    text-align: center;\r\n    height: 18px;\r\n    widt" +
                    "h: 100%;\r\n    font-weight: 300;\r\n}\r\n\r\n#adminAccountUsername, #adminAccountPass" +
                    "word, #winUsername {\r\n    border-radius: 4px;\r\n    width: 250px;\r\n    padding: " +
                    "3px;\r\n    margin-top: 5px;\r\n    position: relative;\r\n}\r\n\r\n#showPasswordButto" +
                    "n {\r\n    margin-left: -40px;\r\n    font-size: 10px;\r\n    font-weight: bold;\r\n  " +
                    "  cursor: pointer;\r\n    position: relative;\r\n}\r\n\r\n#passwordError, #usernameErr" +
                    "or, #winUsernameError, #globalAdminCredsError {\r\n    font-weight: 400;\r\n    col" +
                    "or: #ff0000;\r\n}\r\n#winUsernameError {\r\n    display: inline-block;\r\n    max-widt" +
                    "h: 390px;\r\n}\r\n\r\n#globalAdminCredsError {\r\n    max-height: 45px;\r\n    float: l" +
                    "eft;\r\n    overflow: hidden;\r\n    margin-top: -5px;\r\n}\r\n\r\n.titles {\r\n    font-" +
                    "weight: 500;\r\n    color: #555555 !important;\r\n}\r\n\r\n.inputError {\r\n    border-" +
                    "color: #ff0000;\r\n    color:#ff0000;\r\n}\r\n\r\n#reqUppercaseImg, #reqLowercaseImg, #" +
                    "reqNumberImg, #reqLengthImg {\r\n    width: 16px;\r\n    height: 16px;\r\n    margin-" +
                    "right: 5px;\r\n}\r\n\r\n.adminCredentialDiv {\r\n    text-align: left; \r\n    color: #8" +
                    "08080;\r\n    width: 100%\r\n}\r\n\r\nli.reqError {\r\n    list-style-image: url(\'");
            #line 338 "..\..\css\firstrun-admincredentials.css.aspx"
            // The prefix is written as-is, directly followed by "images/cross-circle.png". With a
            // prefix of "/app/" the rule reads url('/app/images/cross-circle.png'), so the prefix
            // has to supply any trailing slash.
            __w.Write(LS.General.PathPrefix());
            #line default
            #line hidden
            __w.Write("images/cross-circle.png\');\r\n    color: #ff0000;\r\n}\r\n\r\nli.reqOk {\r\n    list-styl" +
                    "e-image: url(\'");
            #line 342 "..\..\css\firstrun-admincredentials.css.aspx"
            // Same pattern for the success icon: the prefix plus "images/check-circle.png" forms
            // the li.reqOk image URL.
            __w.Write(LS.General.PathPrefix());
            #line default
            #line hidden
            __w.Write("images/check-circle.png\');\r\n    color: #008000;\r\n}\r\n\r\nhr {\r\n    color: #eeeeee;" +
                    "\r\n}\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            // Registers the list built in the constructor; the constructor runs before this, so
            // the static field is filled by then.
            this.AddWrappedFileDependencies(css_firstrun_admincredentials_css_aspx.__fileDependencies);
            // ASP.NET request validation is not applied to this page's input.
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }
        
        /// <summary>
        /// Returns a fixed value for this page type rather than one computed at run time.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1252864441;
        }
        
        /// <summary>
        /// Passes straight to Page.ProcessRequest, which runs the page life cycle that ends in
        /// __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
