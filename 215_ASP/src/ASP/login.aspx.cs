/*
 * Builds and renders the login page: a form with a user picture, a user-name box, a password
 * control, a login button, an alternate login button, a custom validator and a validation summary.
 * That form sits inside page markup whose header, footer, message and colours come from
 * customlayout. The constructor records the page's file dependencies once per process in static
 * fields. FrameworkInitialize then builds the control tree: view state is turned off, culture is
 * initialized, the form is created with its seven children, and two render delegates are
 * installed. At render time the page delegate writes the head, styles and scripts and then the
 * form, whose own delegate places each child by index inside a table; CloudFirstBlocked,
 * adminlogin, secure connection and postback decide which rows and scripts appear.
 */
using System;
using System.Web;

namespace ASP
{
    /// <summary>
    /// Extends the login base class. That class supplies the fields assigned below, the two click
    /// handlers, and the values read while rendering: CloudFirstBlocked, adminlogin, thisdomain and
    /// customlayout. Implementing IHttpHandler lets the page be invoked directly through
    /// ProcessRequest.
    /// </summary>
    public class login_aspx : global::login, global::System.Web.IHttpHandler
    {

        /// <summary>
        /// Becomes true after the first constructor run, so the dependency list is built once and
        /// then shared by every later instance of the page.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Holds the wrapped list returned by GetWrappedFileDependencies. FrameworkInitialize hands
        /// it to AddWrappedFileDependencies for each instance, and the constructor has already
        /// filled it because an instance exists before its initialization runs.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Sets the app-relative path on every instance but fills the static dependency list only
        /// on the first construction; later instances reuse that list.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public login_aspx()
        {
            string[] dependencies;
            // This path is per-instance state, so it is assigned outside the one-time block and
            // every new page object gets it.
            this.AppRelativeVirtualPath = "~/login.aspx";
            if ((login_aspx.__initialized == false))
            {
                // Two entries: the page markup file and its code file. These are the files the
                // page is registered as depending on.
                dependencies = new string[2];
                dependencies[0] = "~/login.aspx";
                dependencies[1] = "~/login.aspx.cs";
                // The wrapped form is stored rather than the raw string array, because that
                // wrapped form is what AddWrappedFileDependencies takes later.
                login_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                login_aspx.__initialized = true;
            }
        }


        #region Control Tree Construction

        /// <summary>
        /// Creates the 75 by 75 pixel user picture and stores it in the inherited userpicbox field.
        /// It becomes child 0 of the form, and __Renderloginform writes it inside the
        /// userpicboxcontainer div in every case, blocked or not.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Image __BuildControluserpicbox()
        {
            global::System.Web.UI.WebControls.Image @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Image)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Image))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Image();
            }
            // The inherited field is assigned before the control is configured and returned, so
            // base-class code works with the same instance that ends up in the form.
            this.userpicbox = @__ctrl;
            // Assignments after this call replace whatever the style-sheet skin set, so the ID,
            // alt text and pixel sizes below take effect regardless of the skin.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "userpicbox";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("alt", "");
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(75D, System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.Height = new global::System.Web.UI.WebControls.Unit(75D, System.Web.UI.WebControls.UnitType.Pixel);
            return @__ctrl;
        }

        /// <summary>
        /// Builds the user-name box, child 1 of the form, at full width of its table cell.
        /// Autocomplete is switched off twice: through AutoCompleteType None and through a literal
        /// autocomplete attribute, and the form itself carries the same attribute. The page script
        /// later reads this box by its ID to set focus, to add ErrorControl and to call
        /// setUserImage on change.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlNameTextBox()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.NameTextBox = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "NameTextBox";
            @__ctrl.AutoCompleteType = System.Web.UI.WebControls.AutoCompleteType.None;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("autocomplete", "off");
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(100D, System.Web.UI.WebControls.UnitType.Percentage);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("data-cy", "NameTextBox");
            return @__ctrl;
        }

        /// <summary>
        /// Builds the custom password control, child 2 of the form. The values set here reappear
        /// elsewhere on the page: the styles and script address #PasswordTextBox and
        /// #PasswordInput, and Trigger matches the ID of the login button. Renaming any of them
        /// means updating the matching style rules, script selectors or button ID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private LS.CustomControls.LsPasswordControl __BuildControlpasswordControl()
        {
            LS.CustomControls.LsPasswordControl @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((LS.CustomControls.LsPasswordControl)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(LS.CustomControls.LsPasswordControl))));
            }
            else
            {
                @__ctrl = new LS.CustomControls.LsPasswordControl();
            }
            this.passwordControl = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "passwordControl";
            @__ctrl.RealName = "PasswordTextBox";
            @__ctrl.FakeName = "PasswordInput";
            @__ctrl.Trigger = "LoginButton";
            return @__ctrl;
        }

        /// <summary>
        /// Builds the main login button, child 3, with Click wired to LoginButton_OnClick from the
        /// base class. Because CausesValidation is false, no validator runs automatically on this
        /// postback, so any validation happens inside the handler. A click on this ID also shows
        /// the loading overlay through the page script.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button __BuildControlLoginButton()
        {
            global::System.Web.UI.WebControls.Button @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Button))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Button();
            }
            this.LoginButton = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "btn");
            @__ctrl.ID = "LoginButton";
            @__ctrl.CausesValidation = false;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("data-cy", "LoginButton");
            // The handler is attached while the control is built, before the page lifecycle raises
            // postback events, so a click posted back from the browser reaches it.
            @__ctrl.Click += new global::System.EventHandler(this.LoginButton_OnClick);
            return @__ctrl;
        }

        /// <summary>
        /// Builds the alternate login button, child 4, with Click wired to defaultuser_OnClick. It
        /// is rendered only when adminlogin is true. The page script clicks it on Ctrl+Space; when
        /// the button is not rendered, that jQuery trigger matches no element and does nothing.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button __BuildControldefaultuser()
        {
            global::System.Web.UI.WebControls.Button @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Button))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Button();
            }
            this.defaultuser = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "btn");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("href", "#");
            @__ctrl.ID = "defaultuser";
            // As with the main button, a postback from this button runs no validators
            // automatically.
            @__ctrl.CausesValidation = false;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("data-cy", "logindefaultuser");
            @__ctrl.Click += new global::System.EventHandler(this.defaultuser_OnClick);
            return @__ctrl;
        }

        /// <summary>
        /// Builds the validator, child 5. With Display None it shows nothing where it sits, and its
        /// error message reaches the user only through the validation summary. Client script is
        /// off, so it is checked only on the server.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CustomValidator __BuildControlCustomValidator()
        {
            global::System.Web.UI.WebControls.CustomValidator @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.WebControls.CustomValidator)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CustomValidator))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.CustomValidator();
            }
            this.CustomValidator = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "CustomValidator";
            @__ctrl.Display = global::System.Web.UI.WebControls.ValidatorDisplay.None;
            @__ctrl.EnableClientScript = false;
            return @__ctrl;
        }

        /// <summary>
        /// Builds the summary, child 6. With client script off, its list appears only in
        /// server-rendered HTML. The page script then inspects '#ValidationSummary1 ul li' to
        /// decide whether to inject Session loginerror and whether to flag the inputs after a
        /// postback.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ValidationSummary __BuildControlValidationSummary1()
        {
            global::System.Web.UI.WebControls.ValidationSummary @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.WebControls.ValidationSummary)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.ValidationSummary))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.ValidationSummary();
            }
            this.ValidationSummary1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "ValidationSummary1";
            @__ctrl.EnableClientScript = false;
            return @__ctrl;
        }

        /// <summary>
        /// Creates the form and adds the seven children in a fixed order: picture 0, name 1,
        /// password 2, login button 3, alternate button 4, validator 5, summary 6.
        /// __Renderloginform reaches them only by those indices. Inserting, removing or reordering
        /// a child here shifts every later index, so the wrong control is rendered in each slot.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlloginform()
        {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.loginform = @__ctrl;
            @__ctrl.ID = "loginform";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "loginform");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("autocomplete", "off");
            global::System.Web.UI.WebControls.Image __ctrl1 = this.__BuildControluserpicbox();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            // This is a second reference to the same form, so every later cast and
            // AddParsedSubObject call targets that one form.
            global::System.Web.UI.HtmlControls.HtmlForm __ctrl2 = @__ctrl;
            global::System.Web.UI.WebControls.TextBox __ctrl3 = this.__BuildControlNameTextBox();
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl2));
            __parser.AddParsedSubObject(__ctrl3);
            LS.CustomControls.LsPasswordControl __ctrl4 = this.__BuildControlpasswordControl();
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl2));
            __parser.AddParsedSubObject(__ctrl4);
            global::System.Web.UI.WebControls.Button __ctrl5 = this.__BuildControlLoginButton();
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl2));
            __parser.AddParsedSubObject(__ctrl5);
            global::System.Web.UI.WebControls.Button __ctrl6 = this.__BuildControldefaultuser();
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl2));
            __parser.AddParsedSubObject(__ctrl6);
            global::System.Web.UI.WebControls.CustomValidator __ctrl7 = this.__BuildControlCustomValidator();
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl2));
            __parser.AddParsedSubObject(__ctrl7);
            global::System.Web.UI.WebControls.ValidationSummary __ctrl8 = this.__BuildControlValidationSummary1();
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl2));
            __parser.AddParsedSubObject(__ctrl8);
            // Replaces the form's default child rendering with __Renderloginform. Children appear
            // only where that method writes them, and a child it skips is left out of the output.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderloginform));
            return @__ctrl;
        }

        /// <summary>
        /// Writes the form body. The picture is always written. Next comes either a disabled
        /// placeholder block, when CloudFirstBlocked is true, or the live name, password, domain
        /// and button rows. The validator and summary close the table in both cases.
        /// parameterContainer is the form, so Controls[n] are the children in the order
        /// __BuildControlloginform added them.
        /// </summary>
        private void __Renderloginform(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n        <div id=\"loginfirstelement\">\r\n            <div id=\"logincontent\">\r\n                <div id=\"userpicboxcontainer\">\r\n                    ");
            // Index 0 is the picture added first in __BuildControlloginform.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n                </div>\r\n                <table cellpadding=\"3\" cellspacing=\"2\" id=\"logintbl\">\r\n                    ");
            // While blocked, children 1 to 4 are never rendered. The user sees inert inputs and
            // buttons styled by the disabledItem rules, plus a warning with a link, instead of a
            // usable form.
            if (CloudFirstBlocked)
            {
                __w.Write("\r\n                        <tr class=\"disabledItem\">\r\n                            <td colspan=\"2\"><input id=\"FakeNameTextBox\" disabled=\"disabled\" placeholder=\"Username\"/></td>\r\n                            <td>&nbsp;</td>\r\n                        </tr>\r\n                        <tr class=\"disabledItem\">\r\n                            <td colspan=\"2\"><input id=\"FakePasswordControl\" disabled=\"disabled\" placeholder=\"Password\"/></td>\r\n                            <td>&nbsp;</td>\r\n                        </tr>\r\n                        <tr class=\"disabledItem\">\r\n                            <td colspan=\"2\">                                \r\n\t\t\t\t\t\t\t    <div style=\"margin: auto; position: relative;\">\r\n                                    <a class=\"btn\">WINDOWS LOGIN</a>\r\n                                </div> \r\n                            </td>\r\n                        </tr>\r\n                        <tr class=\"disabledItem\">\r\n                            <td colspan=\"2\">                                \r\n                                <div style=\"margin: auto; position: relative;\">\r\n                                    <a class=\"btn\">BUILT-IN ADMIN</a>\r\n                                </div> \r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td colspan=\"2\">\r\n                                <img alt=\"\" src=\"");
                // PathPrefix is joined directly to 'images/...' with no separator added here. The
                // same pattern is used for every image, style, script and page link in this
                // document.
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/warning-icon-orange.png\" width=\"32\" height=\"28\" style=\"margin: auto; margin-top: 32px; margin-bottom: 8px;\"/>\r\n                                <div style=\"width: 250px; color: var(--text-secondary); margin: auto; font-size: 14px;\">\r\n                                    Access to the local web console is disabled. To regain access, <a href=\"https://www.miletra.example/local-access/\" target=\"_blank\" style=\"text-decoration: underline; color: var(--text-secondary); font-weight: bold;\">click here</a>.\r\n                                </div>\r\n                            </td>\r\n                            <td>&nbsp;</td>\r\n                        </tr>\r\n                    ");
            }
            else
            {
                __w.Write("\r\n                        <tr>\r\n                            <td colspan=\"2\">");
                // Index 1 is the user-name box and index 2, just below, the password control; each
                // sits in a two-column cell followed by an empty cell.
                parameterContainer.Controls[1].RenderControl(__w);
                __w.Write("</td>\r\n                            <td>&nbsp;</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td colspan=\"2\">\r\n                                ");
                parameterContainer.Controls[2].RenderControl(__w);
                __w.Write("\r\n                            </td>\r\n                            <td>&nbsp;</td>\r\n                        </tr>\r\n                        ");
                // Over plain HTTP an extra warning row is written. This matches the page styles,
                // which give #loginfirstelement a height of 510 pixels on a non-secure connection
                // against 450 otherwise.
                if (!base.Request.IsSecureConnection)
                {
                    __w.Write("\r\n                            <tr>\r\n                                <td colspan=\"2\">\r\n                                    <div id=\"httpsWarning\">\r\n                                        Your company is using Miletra over HTTP which is less secure than HTTPS. Please contact your system administrator for more info.\r\n                                    </div>\r\n                                </td>\r\n                                <td>&nbsp;</td>\r\n                            </tr>    \r\n                        ");
                }
                __w.Write("\r\n                        <tr>\r\n                            <td colspan=\"2\">\r\n                                <div style=\"margin-top: 15px; margin-bottom: 10px;\">\r\n                                    <span>");
                // The label goes through the translator with its HTML encoding option, and the
                // domain value written next passes through HtmlEncode.
                __w.Write(LS.Tr.Do("Domain", LS.Tr.TranslationEncoding.Html));
                __w.Write(":</span>\r\n                                    <span id=\"userdomain\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(thisdomain));
                __w.Write("</span>\r\n                                </div>\r\n                            </td>\r\n                            <td>&nbsp;</td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td colspan=\"2\">                                \r\n\t\t\t\t\t\t\t    <div style=\"margin: auto; position: relative;\">\r\n                                    ");
                // Index 3 is the main login button, written in every non-blocked render.
                parameterContainer.Controls[3].RenderControl(__w);
                __w.Write("\r\n                                </div> \r\n                            </td>\r\n                        </tr>\r\n                        ");
                // The OR separator and the alternate button, index 4, appear only for adminlogin.
                // The summary height in the styles follows the same flag: 46 pixels with it and
                // 100 without.
                if (adminlogin)
                {
                    __w.Write("\r\n                            <tr>\r\n                                <td colspan=\"2\">                                \r\n                                    <div style=\"margin: 3px; position: relative; font-size: 11px;\">\r\n                                        OR\r\n                                    </div>\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td colspan=\"2\">                                \r\n                                    <div style=\"margin: auto; position: relative;\">\r\n                                        ");
                    parameterContainer.Controls[4].RenderControl(__w);
                    __w.Write("\r\n                                    </div> \r\n                                </td>\r\n                            </tr>\r\n                        ");
                }
            }
            __w.Write("\r\n                    <tr>\r\n                        <td>\r\n                            \r\n                            ");
            // The validator, index 5, and the summary, index 6, are written after both branches,
            // so server-side error messages still show when the form is blocked.
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n                            <div style=\"width: 210px; line-height: 14px;\" data-cy=\"ValidationSummary1\">");
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("</div>\r\n                        </td>\r\n                        <td>&nbsp;</td> \r\n                    </tr>\r\n                </table>\r\n            </div>\r\n        </div>\r\n    ");
        }

        /// <summary>
        /// Configures the page, attaches its only child, the form, and routes page rendering to
        /// __Render__control1. Culture is initialized before any control is built. With view state
        /// disabled at page level, the page and its controls carry no view state across postbacks;
        /// only posted form values come back.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(login_aspx __ctrl)
        {
            // The response is sent as UTF-8, which matches the charset declared in the meta tag
            // that __Render__control1 writes.
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm __ctrl1 = this.__BuildControlloginform();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The form becomes Controls[0] of the page, the index __Render__control1 uses to
            // render it inside body.
            __parser.AddParsedSubObject(__ctrl1);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Writes the whole HTML document around the form. The head holds the asset links, inline
        /// styles built partly from customlayout, and a script carrying a CSP nonce. The body holds
        /// the optional header, message and footer, then the form at Controls[0], a submit script
        /// written only over HTTPS, and the hidden loading overlay.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write(@"

<!DOCTYPE html>

<html style=""height: 100%;"">
<head>
    <title>Miletra - Login</title>
    <meta http-equiv=""Content-Type"" content=""text/html; charset=utf-8"" />
    <meta name=""robots"" content=""noindex,nofollow""/>
    <link rel=""shortcut icon"" href=""");
            // Each asset URL is PathPrefix plus a relative path.
            __w.Write(LS.General.PathPrefix());
            __w.Write(@"favicon.ico"" type=""image/x-icon"" />
    <link rel=""stylesheet"" type=""text/css"" href=""");
            __w.Write(LS.General.PathPrefix());
            __w.Write(@"css/style.aspx?");
            // Styles and scripts get GetWebversion(false) as their query string, so their URLs
            // change whenever that value changes and browsers fetch them again.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" />\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/design-tokens.css.aspx?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" />\r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery.min.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery.browser.min.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/CustomControls.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <style type=\"text/css\">\r\n        body \r\n        {\r\n            background-color: #6D6D6D;\r\n            color: #000000;\r\n            position: relative;\r\n        }\r\n        #logintopbar {\r\n            height: ");
            // loginheaderheight becomes the pixel height of the top bar. The same entry is also
            // cast to int for the message offset and written as the logo height, so it has to hold
            // a number for all three uses to agree.
            __w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheaderheight"]));
            __w.Write("px;\r\n            position: fixed;\r\n            top: 0px;\r\n            left: 0px;\r\n            width: 100%;\r\n            background: ");
            //background
            if (customlayout["loginheaderimg"].ToString() != "")
            {
                //background image
                __w.Write(" url(");
                // With a header image set, the background is that file under customdata,
                // URL-encoded and tiled. With an empty image entry, the stored header colour goes
                // through SafeCssColor and then HtmlEncode.
                __w.Write(LS.General.PathPrefix());
                __w.Write("customdata/");
                __w.Write(System.Web.HttpUtility.UrlEncode(customlayout["loginheaderimg"].ToString()));
                __w.Write(") repeat");
            }
            else
            {
                //background color
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(customlayout["loginheadercolor"].ToString())));
            }
            __w.Write(";\r\n        }\r\n        #logintopbar .hidem {\r\n            margin: 0 auto;\r\n            text-align: center;\r\n            width: auto;\r\n        }\r\n        #loginmessagecover {\r\n\r\n            position: fixed;\r\n            width: 100%;\r\n            ");
            //position
            if (customlayout["loginmessageposition"].ToString() == "2")
            {
                //bottom
                __w.Write("\r\n                bottom: ");
                // Position '2' anchors the message above the footer at footer height plus 15; for
                // example, a footer height of 40 gives bottom: 55px. If the entry holds a value
                // this int cast cannot convert, rendering throws.
                __w.Write(15 + (int)customlayout["loginfooterheight"]);
                __w.Write("px;    \r\n            ");

            }
            else
            {
                //top
                __w.Write("\r\n                top: ");
                // Every position value other than '2' anchors the message below the header at
                // header height plus 15; for example, 60 gives top: 75px.
                __w.Write(15 + (int)customlayout["loginheaderheight"]);
                __w.Write("px; \r\n            ");
            }
            __w.Write("\r\n            \r\n        }\r\n        #innerLoginMessageCover {\r\n            margin: 0 auto;\r\n            width: 300px;\r\n        }\r\n        #loginform {\r\n            position: relative;\r\n        }\r\n        #logintbl {\r\n            position: absolute;\r\n            top: 140px;\r\n            left: 40px;\r\n        }\r\n        #logintbl tr td span, #logintbl tr td label\r\n        {\r\n            font-size: 14px;\r\n        }\r\n        ul \r\n        {\r\n            margin: 0px;\r\n            padding: 0px;\r\n            list-style: none;\r\n            font-weight: bold;   \r\n        }\r\n        #userpicbox \r\n        {\r\n            border-radius: 1px;\r\n            border: solid 1px #666666;\r\n            float: left;\r\n            margin-left: 5px;\r\n            margin-top: 5px;\r\n        }\r\n        #userpicboxcontainer \r\n        {\r\n            position: absolute;\r\n            top: 30px;\r\n            left: 136px;\r\n            width: 87px;\r\n            height: 87px;\r\n            border-radius: 1px;\r\n            background: #dedede;  \r\n            border: 1px solid #aaaaaa;\r\n            overflow: hidden;\r\n        }\r\n        #loginfirstelement \r\n        {\r\n            margin: auto;\r\n            width: 360px;\r\n            background-color: #F2F2F2;\r\n            height: ");
            // The card is 450 pixels tall over HTTPS and 510 over HTTP, where the extra warning
            // row is rendered. The resize script reads this height when it centres the card
            // vertically.
            __w.Write(System.Web.HttpUtility.HtmlEncode((object)(base.Request.IsSecureConnection ? 450 : 510)));
            __w.Write("px;\r\n            box-shadow: #333333 0px 2px 7px;\r\n            position: relative;\r\n            border-radius: 3px;\r\n            color: #777777;\r\n            text-align: center;\r\n        }\r\n        #ValidationSummary1 ul\r\n        {\r\n            width: 270px;\r\n            text-align: left;\r\n        }\r\n\t\t#ValidationSummary1 li {\r\n            max-width: 250px;\r\n\t\t    padding-left: 20px;\r\n\t\t    padding-top: 1px;\r\n        }\r\n        .ErrorControl\r\n        {\r\n            background-color: #FBE3E4 !important;\r\n            border: solid 1px Red !important;\r\n        }\r\n        #ValidationSummary1 \r\n        {\r\n            background: url(\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/everror.png\') left top no-repeat transparent;\r\n            margin-top: 15px;\r\n            height: ");
            // The summary box is 46 pixels tall when the alternate button and OR row are shown and
            // 100 pixels otherwise.
            __w.Write(adminlogin ? 46 : 100);
            __w.Write(@"px;
            overflow-y: auto;
            overflow-x: hidden;
            width: 270px;
            white-space: normal;
            font-size: 12px;
        }
        .customPasswordControl input {
            width: 100%;
        }
        #footer {
            width: 100%;
            position: fixed;
            bottom: 0px;
            left: 0px;
        }
        #footer > div {
            background: ");
            //background
            if (customlayout["loginfooterimg"].ToString() != "")
            {
                //background image
                __w.Write("url(");
                // The footer background follows the same rule as the header: a tiled image under
                // customdata when loginfooterimg is non-empty, otherwise the checked footer
                // colour.
                __w.Write(LS.General.PathPrefix());
                __w.Write("customdata/");
                __w.Write(System.Web.HttpUtility.UrlEncode(customlayout["loginfooterimg"].ToString()));
                __w.Write(") repeat");
            }
            else
            {
                //background color
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(customlayout["loginfootercolor"].ToString())));
            }
            __w.Write(";\r\n            background-repeat: repeat-x;\r\n            /* Inside a style element, so the value is judged as a colour rather than encoded:\r\n               encoding stops a tag but not \"red; } body { ... }\". Keep the colour check here. */\r\n            color: ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(customlayout["loginfootertextcolor"].ToString())));
            __w.Write(";\r\n            height: ");
            // The footer height is written as both height and line-height, which vertically
            // centres a single line of footer text in the bar.
            __w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginfooterheight"]));
            __w.Write(@"px;
            line-height: ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginfooterheight"]));
            __w.Write("px;\r\n        }\r\n        #footertext {\r\n            margin: auto;\r\n        }\r\n        input[type=\'text\'], input[type=\'password\'] {\r\n            border: 1px solid #cccccc;\r\n            border-radius: 4px;\r\n            padding: 7px 7px 7px 36px;\r\n            box-sizing: border-box;\r\n            font-size: 14px;\r\n            width: 270px;\r\n        }\r\n        input[type=\'text\']:focus, input[type=\'password\']:focus {\r\n            border: 1px solid #aaaaaa;\r\n            box-shadow: #dddddd 2px 2px 3px;\r\n        }\r\n        #logintbl .btn {\r\n            color: #FFF !important;\r\n            border-radius: 4px;\r\n            text-align: center;\r\n            font-size: 12px;\r\n            font-weight: 500;\r\n            text-decoration: none;\r\n            background: #ff8900;\r\n            width: auto;\r\n            padding: 8px 20px;\r\n            width: 270px;\r\n            text-shadow: none;\r\n            cursor: pointer;\r\n        }\r\n        #logintbl .btn:hover {\r\n            background: #ff9911;\r\n            transition: all .5s;\r\n            text-decoration: none;\r\n        }\r\n        #NameTextBox {\r\n            margin-bottom: 10px;\r\n        }\r\n        #loginmessage {\r\n            padding: 15px;\r\n            max-width: 500px;\r\n            color: ");
            //color
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(customlayout["loginmessagecolor"].ToString())));
            __w.Write(";\r\n            background-color: #fff;\r\n            border: 1px solid #555;\r\n            box-shadow: #333333 0px 2px 7px;\r\n            border-radius: 5px;\r\n            text-align: center;\r\n            max-height: 135px;\r\n            overflow-x: auto;\r\n            overflow-y: auto;\r\n        }\r\n        #NameTextBox, #FakeNameTextBox {\r\n            background: url(\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/user_login.png\') 10px center no-repeat #ffffff;\r\n        }\r\n        #PasswordInput, #PasswordTextBox, #FakePasswordControl {\r\n            background: url(\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/lock_login.png\') 10px center no-repeat #ffffff;\r\n        }\r\n        #loginloading {\r\n            z-index: 1000;\r\n            background-color: #ddeeff;\r\n            width: 100%;\r\n            height: 100%;\r\n            position: fixed;\r\n            top: 0px;\r\n            left: 0px;\r\n            opacity: 0.75;\r\n            user-select: none;\r\n        }\r\n        #loginloading center {\r\n            font-weight: bold;\r\n            font-size: 14px;\r\n        }\r\n        #logintbl tr td #httpsWarning {\r\n            margin-top: 5px;\r\n            padding-left: 10px;\r\n            width: 255px;\r\n            text-align: left;\r\n            font-size: 11px;\r\n        }\r\n        #logintbl tr td #httpsWarning a {\r\n            color: #ff8900;\r\n        }\r\n        #FakeNameTextBox, #FakePasswordControl {\r\n            opacity: 0.5;\r\n            border: 1px solid #cccccc;\r\n            border-radius: 4px;\r\n            padding: 7px 7px 7px 36px;\r\n            box-sizing: border-box;\r\n            font-size: 14px;\r\n            width: 270px;\r\n        }\r\n        .disabledItem *:hover {\r\n            cursor: not-allowed;\r\n        }\r\n        #logintbl .disabledItem .btn {\r\n            background-color: var(--global-neutral-40) !important;\r\n            color: var(--global-neutral-60) !important;\r\n            width: 228px;\r\n            box-shadow: none;\r\n        }\r\n        @media (prefers-color-scheme: dark) {\r\n            body {\r\n                background-color: #0D1117;\r\n                color: #ffffff;\r\n            }\r\n            #loginfirstelement {\r\n                background-color: #1D2125;\r\n                color: #c9d1d9;\r\n                box-shadow: #000000 0px 2px 7px;\r\n            }\r\n            #logintopbar {\r\n                background-color: #0D1117;\r\n            }\r\n            #footer > div {\r\n                background-color: #0D1117;\r\n            }\r\n            #userpicboxcontainer {\r\n                background: #2c333a;\r\n                border: 1px solid #333333;\r\n            }\r\n            #userpicbox {\r\n                border-color: #888888;\r\n            }\r\n            input[type=\'text\'], input[type=\'password\'],\r\n            #PasswordInput, #FakeNameTextBox, #FakePasswordControl {\r\n                filter: invert(1);\r\n            }\r\n            #logintbl .btn {\r\n                background: #e67c00;\r\n            }\r\n            #logintbl .btn:hover {\r\n                background: #ff8900;\r\n            }\r\n            #loginloading {\r\n                background-color: #0D1117;\r\n            }\r\n            #loginloading center img {\r\n                filter: invert(1);\r\n            }\r\n        }\r\n    </style>\r\n    <script nonce=\"");
            // The inline script carries a nonce from SecurityHeaders. Under a Content Security
            // Policy that uses nonces, the browser runs this block only when the nonce matches the
            // one in the response's policy header, which is why the second script tag takes its
            // nonce from the same source.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            // On document ready the script first empties the password fields, whatever the browser
            // may have filled in, and then sets focus after 200 ms.
            __w.Write("\" type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            $(\'.PasswordInput\').val(\'\');\r\n            $(\'.NewPasswordInput\').val(\'\');\r\n            $(\'#PasswordTextBox\').val(\'\');            \r\n\r\n            setTimeout(function() {\r\n                if($(\'#NameTextBox\').val() === \'\') $(\'#NameTextBox\').focus();\r\n                $(\'#PasswordInput\').focus();\r\n            }, 200);\r\n\r\n            ");
            // A non-empty Session loginerror is injected into the summary by script. With a
            // non-empty kbUrl, any summary items after the first are removed and the first is
            // replaced by the error plus an info link. Without one, a new list is written only
            // when the summary has no items, so a server-rendered list is left as it is.
            if (this.Session["loginerror"] != null && this.Session["loginerror"].ToString() != "")
            {
                __w.Write(@"
                var kbUrl = """";
                ");
                if (this.Session["kbUrl"] != null && this.Session["kbUrl"].ToString() != "")
                {
                    __w.Write("\r\n                    kbUrl = \"<a href=\" + \"\'");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Session["kbUrl"].ToString()));
                    __w.Write("\'\'\" + \" target=\'_blank\'>Click for info</a>\";\r\n                    if ($(\'#ValidationSummary1 ul li\').length > 1) {\r\n                        $(\'#ValidationSummary1 ul li:not(:first-child)\').remove();\r\n                    }\r\n                    $(\'#ValidationSummary1 ul li\').html(\'");
                    // The error is JavaScript-string-encoded for the single-quoted script string
                    // and then HTML-encoded, because jQuery html() parses the result as markup.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(this.Session["loginerror"].ToString())));
                    __w.Write("<br/>\' + kbUrl);\r\n                ");

                }
                else
                {
                    __w.Write("\r\n                    if ($(\'#ValidationSummary1 ul li\').length === 0) {\r\n                        $(\'#ValidationSummary1\').html(\'<ul><li>");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(this.Session["loginerror"]));
                    __w.Write("</li></ul\').show();\r\n                    }\r\n                ");
                }
            }
            // After a postback, setUserImage runs, and both the name and password inputs get
            // ErrorControl when the summary holds a list. A keyup in any input of the login table
            // removes that class and hides the summary again.
            if (base.IsPostBack)
            {
                __w.Write("\r\n                setUserImage();\r\n                if($(\'#ValidationSummary1 ul\').length > 0) {\r\n                    $(\'#NameTextBox\').addClass(\'ErrorControl\');\r\n                    $(\'#PasswordInput\').addClass(\'ErrorControl\');\r\n                }\r\n            ");
            }
            __w.Write("\r\n            $(window).trigger(\'resize\');\r\n            ");
            // Unless the request carries ref=1, any .loginform whose parent is not body is
            // replaced with an inactivity message linking to login.aspx?ref=1. Here the form is
            // rendered directly inside body, so the replacement affects this markup only when it
            // sits inside another element, and the ref=1 link stops it on the reloaded page.
            if (base.Request["ref"] == null || base.Request["ref"].ToString() != "1")
            {
                __w.Write("\r\n                $(\'.loginform\').each(function() {\r\n                    if (!$(this).parent().is(\'body\')) {\r\n                        $(this).html(\'You were logged out due to inactivity. Renew your session by logging in <a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("login.aspx?ref=1\">here</a>.\');\r\n                    }\r\n                });\r\n            ");
            }
            // The resize handler centres the card with margin-top = floor((window - footer -
            // topbar - card) / 2) + topbar, counting a missing header or footer as 0. For example,
            // 900, 40, 60 and 450 give 175 + 60 = 235px, and the resize triggered on ready applies
            // this once at load. textWidth measures content by appending a span copy, reading its
            // width and restoring the HTML, then adds 1. That width is given to #footertext so its
            // auto margins centre it.
            __w.Write(@"

            $('input').removeClass('stylish');
            $('.makePassVisible').css('top', '12px');
            $('#footertext').css('width', $('#footertext').textWidth() + 'px');
        });
        $(document).on('click', '#LoginButton', function () {
            addLoaderOverlay();
        });
        $(document).on('click', '#defaultuser', function () {
            addLoaderOverlay();
        });
        $(document).on('change', '#NameTextBox', function() {
            setUserImage();
        });
        $(window).resize(function () {
            var footerheight = $('#footer').length > 0 ? parseInt($('#footer').height()) : 0;
            var topbarheight = $('#logintopbar').length > 0 ? parseInt($('#logintopbar').height()) : 0;
            var centerheight = parseInt($('#loginfirstelement').height());
            $('#loginfirstelement').css('margin-top', (parseInt(parseInt($(window).height() - footerheight - topbarheight - centerheight) / 2) + topbarheight) + 'px');
        });
        function setUserImage() {
        }

        $(document).on('keyup', '#logintbl input', function() {
            $('#logintbl input').removeClass('ErrorControl');
            $('#ValidationSummary1').hide();
        });

        $(document).on('keyup', 'body', function(e) {
            if(e.ctrlKey && e.which == 32) $('#defaultuser').trigger('click');
        });

        function addLoaderOverlay() {
            $('#loginloading center').css('margin-top', parseInt(parseInt($(window).height()) / 2 - 30) + 'px');
            $('#loginloading').show();
        }

        $.fn.textWidth = function(){
            var html_org = $(this).html();
            var html_calc = '<span>' + html_org + '</span>';
            $(this).append(html_calc);
            var width = parseInt($(this).find('span:first').width());
            $(this).html(html_org);
            return width + 1;
        };
    </script>
</head>
<body>
    ");
            // The header, message and footer sections are each gated by a bool entry in
            // customlayout; if an entry holds a value this bool cast cannot convert, rendering
            // throws. The header logo links to Default.aspx and uses loginheaderheight as its
            // image height.
            if ((bool)customlayout["showloginheader"])
            {
                __w.Write("\r\n        <div class=\"topbar\" id=\"logintopbar\">\r\n            <div class=\"hidem\">\r\n                <a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Default.aspx\">\r\n                    <img border=\"0\" style=\"padding-left:0px;padding-top:0px;\" height=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheaderheight"]));
                __w.Write("\" alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("customdata/");
                // The logo file name is URL-encoded and served from customdata, the same folder
                // the header and footer background images use.
                __w.Write(System.Web.HttpUtility.UrlEncode(customlayout["loginlogo"].ToString()));
                __w.Write("\">\r\n                </a>\r\n            </div>\r\n        </div>\r\n    ");
            }
            if ((bool)customlayout["showloginmessage"])
            {
                __w.Write("\r\n        <div id=\"loginmessagecover\">\r\n            <div id=\"innerLoginMessageCover\">\r\n                <div id=\"loginmessage\" data-cy=\"loginmessage\">\r\n                    ");
                __w.Write(customlayout["loginmessage"]);
                __w.Write("\r\n                </div>\r\n            </div>    \r\n        </div>\r\n    ");
            }
            if ((bool)customlayout["showloginfooter"])
            {
                __w.Write("\r\n        <div id=\"footer\">\r\n            <div>\r\n                <div id=\"footertext\">\r\n                    ");
                __w.Write(customlayout["loginfootertext"]);
                __w.Write("\r\n                </div>\r\n            </div>\r\n        </div>\r\n    ");
            }
            // Page Controls[0] is the form added in __BuildControlTree. It is written after the
            // optional header, message and footer and directly inside body, which the ref check in
            // the script relies on.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n");
            // The submit hook is written only over HTTPS. When ValidatorOnSubmit exists and
            // returns false, it loops over Page_Validators. Each pass first clears ErrorControl
            // from PasswordTextBox, then adds the class to an invalid validator's target or
            // removes it from a valid one. Returning false cancels the submit; in every other case
            // the submit goes ahead.
            if (base.Request.IsSecureConnection)
            {
                __w.Write("\r\n    <script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write("\" type=\"text/javascript\">\r\n        function WebForm_OnSubmit() {\r\n            if (typeof (ValidatorOnSubmit) == \"function\" && ValidatorOnSubmit() == false) {\r\n                for (var i in Page_Validators) {\r\n                    try {\r\n                        $(\'#PasswordTextBox\').removeClass(\'ErrorControl\');\r\n                        var control = $(\'#\' + Page_Validators[i].controltovalidate);\r\n                        if (!Page_Validators[i].isvalid) {\r\n                            control.addClass(\'ErrorControl\');\r\n                        } else {\r\n                            control.removeClass(\'ErrorControl\');\r\n                        }\r\n                    } catch (e) { }\r\n                }\r\n                return false;\r\n            }\r\n            return true;\r\n        }\r\n    </script>\r\n");
            }
            __w.Write("\r\n    \r\n    <div id=\"loginloading\" style=\"display: none;\">\r\n        <center>\r\n            <img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("img/spinner.gif\"/>\r\n            <br/>\r\n            <p>");
            // The overlay text is translated with HTML encoding. The overlay stays hidden until
            // addLoaderOverlay shows it after a click on either login button, placing the text at
            // half the window height minus 30 pixels.
            __w.Write(LS.Tr.Do("Initiating, please stand by", LS.Tr.TranslationEncoding.Html));
            __w.Write("...</p>\r\n        </center>\r\n    </div>\r\n</body>\r\n</html>\r\n");
        }

        #endregion

        /// <summary>
        /// Runs the base initialization, builds the control tree, and then registers the shared
        /// dependency list. The tree must exist before the rest of the page lifecycle reads its
        /// controls, and the list was already filled by the constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(login_aspx.__fileDependencies);
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }

        /// <summary>
        /// Returns the same constant for every instance, so the value depends only on this type.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            return 1524486281;
        }

        /// <summary>
        /// Passes request handling to the base page, whose lifecycle calls FrameworkInitialize,
        /// raises the button events and finally invokes the render delegates installed here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
