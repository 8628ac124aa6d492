/*
 * Serves the first-run page where the built-in admin login, and optionally a Windows account, is
 * set up. The constructor fixes the page's virtual path and records its file dependencies once per
 * process in static fields. FrameworkInitialize then applies the page settings, points rendering
 * at a single delegate and registers those dependencies. The delegate writes the whole page as
 * literal script and markup, splicing in two server values: a path prefix for the save URL and a
 * CSRF block. In the browser, the script checks each field, combines per-field flags into one
 * validity state, and posts the values to a separate action page, then shows any errors from its
 * JSON reply.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// firstrun_admincredentials_aspx
    /// </summary>
    public class firstrun_admincredentials_aspx : global::Firstrun_AdminCredentials, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of the page. Once it is true, later constructors skip building
        /// the dependency list, so that work runs only on first construction.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency object made from the two paths in the constructor.
        /// FrameworkInitialize reads it, so it must already be filled before any instance
        /// initializes.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Every instance gets AppRelativeVirtualPath. Only the first instance also builds the
        /// static dependency list.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public firstrun_admincredentials_aspx() {
            // Filled only inside the guarded branch, so on later constructions this local stays
            // unassigned and unused.
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Firstrun/AdminCredentials.aspx";
            if ((firstrun_admincredentials_aspx.@__initialized == false)) {
                // There are two entries: the markup file and its code-behind. With both listed, a
                // change to either file counts as a change to this page.
                dependencies = new string[2];
                dependencies[0] = "~/Firstrun/AdminCredentials.aspx";
                dependencies[1] = "~/Firstrun/AdminCredentials.aspx.cs";
                // Converts the app-relative paths through the base class and stores the result
                // statically, so all later instances share it.
                firstrun_admincredentials_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // This is set only after the dependencies are stored, so an instance that sees the
                // flag as true also finds the dependency object in place.
                firstrun_admincredentials_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Applies the page-level settings to the given page and installs the render delegate. It
        /// adds no child controls, so all output comes from __Render__control1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.firstrun_admincredentials_aspx @__ctrl) {
            
            #line 1 "..\..\Firstrun\AdminCredentials.aspx"
            // With event validation off, incoming form posts are not checked against the controls
            // that were rendered. Saving goes through script to a separate action URL, not through
            // a postback.
            @__ctrl.EnableEventValidation = false;
            
            #line default
            #line hidden
            
            #line 1 "..\..\Firstrun\AdminCredentials.aspx"
            // With view state off, no hidden view-state field is written and the page keeps no
            // state between requests. Every request renders the same fresh form.
            @__ctrl.EnableViewState = false;
            
            #line default
            #line hidden
            
            #line 1 "..\..\Firstrun\AdminCredentials.aspx"
            // Culture setup runs during tree building. This is before the render delegate is
            // attached and before anything is written.
            this.InitializeCulture();
            
            #line default
            #line hidden
            // The delegate replaces rendering of child controls, so the response body is exactly
            // what __Render__control1 writes, in its order.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes three literal segments with two server calls between them. The order matters: the
        /// path prefix lands inside the quoted url value of the save request, and the CSRF markup
        /// lands inside the hidden fieldset. The container parameter is not used.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {

        
        #line 1 "..\..\Firstrun\AdminCredentials.aspx"
        __w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n\r\n    var passwordValid = false;\r\n    var usern" +
                "ameValid = false;\r\n    var winAccountValid = false;\r\n    var isValid = false;\r\n\r\n " +
                "   $(document).on(\'click\', \'#showPasswordButton\', function () {\r\n        var inpu" +
                "t = $($(this).attr(\"data-toggle\"));\r\n        if (input.attr(\"type\") === \"password" +
                "\") {\r\n            input.attr(\"type\", \"text\");\r\n            $(this).text(\"HIDE\");" +
                "\r\n        } else {\r\n            input.attr(\"type\", \"password\");\r\n            $(thi" +
                "s).text(\"SHOW\");\r\n        }\r\n    });\r\n    $(document).on(\'click\', \'#btnAdminCrede" +
                "ntialSubmitKey\', function (e) {\r\n        var validPass = checkPassword();\r\n        v" +
                "ar validName = checkUserName();\r\n        var validWinAccount = !$(\'#winUserAsAdminC" +
                "heckbox\').is(\':checked\') || checkWinAccount();\r\n        isValid = validPass && valid" +
                "Name && validWinAccount;\r\n        if (isValid) {\r\n            ShowLoading();\r\n    " +
                "        var saveResponse = saveAdminCredentials();\r\n\r\n            if (saveResponse." +
                "ReturnValues.usernameError) {\r\n                $(\'#adminAccountUsername\').addClass(\'inp" +
                "utError\');\r\n                $(\'#usernameError\').text(saveResponse.ReturnValues.usern" +
                "ameError);\r\n                usernameValid = false;\r\n            } else {\r\n           " +
                "     resetUsernameError();\r\n            }\r\n            if (saveResponse.ReturnValues." +
                "passwordError) {\r\n                $(\'#adminAccountPassword\').addClass(\'inputError\');" +
                "\r\n                $(\'#passwordError\').text(saveResponse.ReturnValues.passwordError);\r\n" +
                "                passwordValid = false;\r\n            } else {\r\n                resetPas" +
                "swordError();\r\n            }\r\n            if (saveResponse.ReturnValues.winUserError" +
                ") {\r\n                $(\'#winUsername\').addClass(\'inputError\');\r\n                $(\'" +
                "#winUsernameError\').text(saveResponse.ReturnValues.winUserError);\r\n                win" +
                "AccountValid = false;\r\n            } else {\r\n                resetWinAccountError();" +
                "\r\n            }\r\n            HideLoading();\r\n            if (saveResponse.Error) {\r" +
                "\n                $(\'#globalAdminCredsError\').text(saveResponse.Emsg).attr(\'title\', sav" +
                "eResponse.Emsg);\r\n            }\r\n            else {\r\n                $(\'#globalAdmin" +
                "CredsError\').text(\'\');\r\n                checkIfValid();\r\n                if (isValid) {" +
                "\r\n                    //$(\"#builtInCredentialsOverlay\").remove();\r\n                    ad" +
                "minCredentialsFilledIn = true;\r\n                    if (typeof isFirstRun !== \'undefin" +
                "ed\' && isFirstRun) {\r\n                        firstRunNextContinue();\r\n              " +
                "      }\r\n                }\r\n            }\r\n        }\r\n    });\r\n    $(document).on(" +
                "\'keyup\', \'#adminAccountUsername\', function (e) {\r\n        if ($(this).val() !== \'\') " +
                "{\r\n            checkUserName();\r\n            checkIfValid();\r\n        }\r\n    });\r\n  " +
                "  $(document).on(\'focusout\', \'#adminAccountUsername\', function (e) {\r\n        check" +
                "UserName();\r\n        checkIfValid();\r\n\r\n    });\r\n    $(document).on(\'focus\', \'#admin" +
                "AccountPassword\', function (e) {\r\n        $(\"#passwordReqs\").css(\'visibility\', \'inheri" +
                "t\');\r\n    });\r\n    $(document).on(\'keyup\', \'#adminAccountPassword\', function (e) {\r\n" +
                "        if ($(this).val() !== \'\') {\r\n            checkPasswordWhileTyping();\r\n         " +
                "   checkIfValid();\r\n        }\r\n    });\r\n    $(document).on(\'focusout, keyup\', \'#admin" +
                "AccountPassword\', function (e) {\r\n            checkPassword();\r\n            checkIfV" +
                "alid();\r\n    });\r\n    $(document).on(\'change\', \'#winUserAsAdminCheckbox\', function(e) {" +
                "\r\n        setWindowsUserCheckBox();\r\n    });\r\n    $(document).on(\'focusout, keyup\', " +
                "\'#winUsername\', function (e) {\r\n        if ($(\'#winUserAsAdminCheckbox\').is(\':checked\'" +
                ")) {\r\n            checkWinAccount();\r\n            checkIfValid();\r\n        }\r\n    });\r\n\r" +
                "\n    function setWindowsUserCheckBox() {\r\n        if ($(\'#winUserAsAdminCheckbox\').is(" +
                "\':checked\')) {\r\n            $(\'#winUserReq\').css(\'visibility\', \'inherit\')\r\n        " +
                "    $(\'#winUserData\').show();\r\n            $(\'#winUsername\').focus();\r\n        } els" +
                "e {\r\n            $(\'#winUserReq\').css(\'visibility\', \'hidden\')\r\n            $(\'#winUser" +
                "Data\').hide();\r\n        }\r\n    }\r\n    function checkUserName() {\r\n        var us" +
                "erName = $(\'#adminAccountUsername\').val();\r\n        if (userName.length === 0) {\r\n  " +
                "          $(\'#adminAccountUsername\').addClass(\'inputError\');\r\n            $(\'#userna" +
                "meError\').text(\"This field cannot be empty.\").show();\r\n            usernameValid = fals" +
                "e;\r\n        } else if (userName.length > 50) {\r\n            $(\'#adminAccountUsername" +
                "\').addClass(\'inputError\');\r\n            $(\'#usernameError\').text(\"This field cannot c" +
                "ontain more than 50 characters.\").show();\r\n            usernameValid = false;\r\n      " +
                "  } else if (userName.indexOf(\' \') >= 0) {\r\n            $(\'#adminAccountUsername\').ad" +
                "dClass(\'inputError\');\r\n            $(\'#usernameError\').text(\"This field cannot contain" +
                " white spaces.\").show();\r\n            usernameValid = false;\r\n        } else if (user" +
                "Name.match(\'^\\\\s+$|[<!@$#%^&:*()>]\')) {\r\n            $(\'#adminAccountUsername\').addClass" +
                "(\'inputError\');\r\n            $(\'#usernameError\').text(\"This field cannot contain spe" +
                "cial characters.\").show();\r\n            usernameValid = false;\r\n        } else {\r\n   " +
                "         resetUsernameError();\r\n        }\r\n        return usernameValid;\r\n    }\r\n    f" +
                "unction checkPasswordWhileTyping() {\r\n        var password = $(\'#adminAccountPassword" +
                "\').val();\r\n        if (password.length > 10) {\r\n            setSuccess($(\'#reqLength\')" +
                ");\r\n        } else {\r\n            setDefault($(\'#reqLength\'));\r\n        }\r\n        if" +
                " (password.match(\'(?=.*?[0-9])\')) {\r\n            setSuccess($(\'#reqNumber\'));\r\n       " +
                " } else {\r\n            setDefault($(\'#reqNumber\'));\r\n        }\r\n        if (password." +
                "match(\'(?=.*?[A-Z])\')) {\r\n            setSuccess($(\'#reqUppercase\'));\r\n        } else" +
                " {\r\n            setDefault($(\'#reqUppercase\'));\r\n        }\r\n        if (password.matc" +
                "h(\'(?=.*?[a-z])\')) {\r\n            setSuccess($(\'#reqLowercase\'));\r\n        } else {\r\n   " +
                "         setDefault($(\'#reqLowercase\'));\r\n        }\r\n    }\r\n    function checkPassword" +
                "() {\r\n        var allOk = true;\r\n        var password = $(\'#adminAccountPassword\').v" +
                "al();\r\n        if (password.length === 0) {\r\n            $(\'#passwordError\').text(\"This" +
                " field cannot be empty.\").show();\r\n            passwordValid = false;\r\n            all" +
                "Ok = false;\r\n        } else if (password.length > 100) {\r\n            $(\'#passwordError" +
                "\').text(\"This field cannot contain more than 100 characters.\").show();\r\n            pass" +
                "wordValid = false;\r\n            allOk = false;\r\n        } else {\r\n            $(\'#pass" +
                "wordError\').html(\'&nbsp;\');\r\n            $(\'#adminAccountPassword\').removeClass(\'inpu" +
                "tError\');\r\n        }\r\n        if (password.length < 10) {\r\n            setFailure($(" +
                "\'#reqLength\'));\r\n            passwordValid = false;\r\n            allOk = false;\r\n      " +
                "  } else {;\r\n            setSuccess($(\'#reqLength\'));\r\n        }\r\n        if (!passw" +
                "ord.match(\'(?=.*?[0-9])\')) {\r\n            setFailure($(\'#reqNumber\'));\r\n            pass" +
                "wordValid = false;\r\n            allOk = false;\r\n        } else {\r\n            setSuccess" +
                "($(\'#reqNumber\'));\r\n        }\r\n        if (!password.match(\'(?=.*?[A-Z])\')) {\r\n       " +
                "     setFailure($(\'#reqUppercase\'));\r\n            passwordValid = false;\r\n            al" +
                "lOk = false;\r\n        } else {\r\n            setSuccess($(\'#reqUppercase\'));\r\n        }" +
                "\r\n        if (!password.match(\'(?=.*?[a-z])\')) {\r\n            setFailure($(\'#reqLowerca" +
                "se\'));\r\n            passwordValid = false;\r\n            allOk = false;\r\n        } else {" +
                "\r\n            setSuccess($(\'#reqLowercase\'));\r\n        }\r\n        if (allOk) {\r\n      " +
                "      resetPasswordError();\r\n        } else {\r\n            $(\'#adminAccountPassword" +
                "\').addClass(\'inputError\');\r\n        }\r\n        return passwordValid;\r\n    }\r\n    fun" +
                "ction checkWinAccount() {\r\n        var winUser = $(\'#winUsername\').val();\r\n        " +
                "if (winUser.length === 0) {\r\n            $(\'#winUsername\').addClass(\'inputError\');\r\n " +
                "           $(\'#winUsernameError\').text(\"This field cannot be empty.\").show();\r\n       " +
                "     winAccountValid = false;\r\n        } else if (winUser.length > 150) {\r\n            " +
                "$(\'#winUsername\').addClass(\'inputError\');\r\n            $(\'#winUsernameError\').text(\"" +
                "This field cannot contain more than 150 characters.\").show();\r\n            winAccountV" +
                "alid = false;\r\n        } else if (winUser.indexOf(\' \') >= 0) {\r\n            $(\'#winUser" +
                "name\').addClass(\'inputError\');\r\n            $(\'#winUsernameError\').text(\"This field ca" +
                "nnot contain white spaces.\").show();\r\n            winAccountValid = false;\r\n        } els" +
                "e if (winUser.match(\'^s+$|[<!$#%^&:*()>]\')) {\r\n            $(\'#winUsername\').addClass(" +
                "\'inputError\');\r\n            $(\'#winUsernameError\').text(\"This field cannot contain sp" +
                "ecial characters.\").show();\r\n            winAccountValid = false;\r\n        }else\r\n     " +
                "   {\r\n            resetWinAccountError();\r\n        }\r\n        return winAccountValid;\r" +
                "\n    }\r\n    function setFailure(element) {\r\n        element.addClass(\'reqError\').removeC" +
                "lass(\'reqOk\');\r\n    }\r\n\r\n    function setSuccess(element) {\r\n        element.addClass(" +
                "\'reqOk\').removeClass(\'reqError\');\r\n    }\r\n    function setDefault(element) {\r\n        " +
                "element.removeClass(\'reqOk\').removeClass(\'reqError\');\r\n    }\r\n    function checkIfVali" +
                "d() {\r\n        if (usernameValid && passwordValid) {\r\n            if ($(\'#winUserAsAdmin" +
                "Checkbox\').is(\':checked\')) {\r\n                if (winAccountValid) {\r\n                 " +
                "   setAllValid();\r\n                } else {\r\n                    setAllInvalid();\r\n    " +
                "            }\r\n            } else {\r\n                setAllValid();\r\n            }\r\n    " +
                "    } else {\r\n            setAllInvalid();\r\n        }\r\n    }\r\n\r\n    function setAllInvali" +
                "d() {\r\n        isValid = false;\r\n        $(\"#btnAdminCredentialSubmitKey\").addClass(" +
                "\'disabledBtn\');\r\n        $(\"#btnAdminCredentialSubmitKey\").removeClass(\'orangeBtn\');" +
                "\r\n    }\r\n    function setAllValid() {\r\n        isValid = true;\r\n        $(\"#btnAdminCre" +
                "dentialSubmitKey\").addClass(\'orangeBtn\');\r\n        $(\"#btnAdminCredentialSubmitKey\")" +
                ".removeClass(\'disabledBtn\');\r\n    }\r\n\r\n    function saveAdminCredentials() {\r\n     " +
                "   var returnObject;\r\n        var dataArray = {};\r\n        dataArray[\'adminAccountPa" +
                "ssword\'] = $(\'#adminAccountPassword\').val();\r\n        dataArray[\'adminAccountUsername" +
                "\'] = $(\'#adminAccountUsername\').val();\r\n        dataArray[\'winUsername\'] = $(\'#winUsern" +
                "ame\').val();\r\n        dataArray[\'winUserAsAdminCheckbox\'] = $(\'#winUserAsAdminCheckbox" +
                "\').is(\':checked\');\r\n        $.ajax({\r\n            type: \'POST\',\r\n           " +
                " data: dataArray,\r\n            url: \'");
        
        #line default
        #line hidden
        
        #line 285 "..\..\Firstrun\AdminCredentials.aspx"
        // The prefix is written straight into the single-quoted url string. The request therefore
        // goes to the prefix followed by Firstrun/FirstRunActions.aspx with
        // action=saveadmincredentials in the query.
        __w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        
        #line 285 "..\..\Firstrun\AdminCredentials.aspx"
        // Ends the save URL and the script. With async false, $.ajax returns only after the
        // success callback has parsed the reply into returnObject, which is why
        // saveAdminCredentials can return it directly. The caller then reads its ReturnValues,
        // Error and Emsg members. The reset functions set their flag true and put a non-breaking
        // space back into the error span, which keeps the line height. The markup follows. The
        // overlay starts hidden. Input maxlength values of 50, 100 and 150 match the script's
        // length limits. The password rules panel stays hidden until the password field gets
        // focus. The Windows user row stays hidden until setWindowsUserCheckBox shows it.
        // globalAdminCredsError sits inside the rules panel, so general save errors appear there.
        __w.Write("Firstrun/FirstRunActions.aspx?action=saveadmincredentials\',\r\n            success: f" +
                "unction (result) {\r\n                returnObject = JSON.parse(result);\r\n            " +
                "},\r\n            async: false,\r\n            cache: false\r\n        });\r\n        return " +
                "returnObject;\r\n    }\r\n    function resetUsernameError() {\r\n        usernameValid = t" +
                "rue;\r\n        $(\'#usernameError\').html(\'&nbsp;\');\r\n        $(\'#adminAccountUsername\')" +
                ".removeClass(\'inputError\');\r\n    }\r\n    function resetPasswordError() {\r\n        pass" +
                "wordValid = true;\r\n        $(\'#passwordError\').html(\'&nbsp;\');\r\n        $(\'#adminAccou" +
                "ntPassword\').removeClass(\'inputError\');\r\n    }\r\n    function resetWinAccountError() " +
                "{\r\n        winAccountValid = true;\r\n        $(\'#winUsernameError\').html(\'&nbsp;\');\r\n " +
                "       $(\'#winUsername\').removeClass(\'inputError\');\r\n    }\r\n" +
                "</script>\r\n" +
                "<div id=\"builtInCredentialsOverlay\" style=\"display: none;\">\r\n" +
                "    <div id=\"builtInCredentialsModal\">\r\n" +
                "        <div id=\"builtInCredentialsModal_screen2\" class=\"screen\">\r\n" +
                "            <div class=\"builtInCredentialsHeader\">\r\n" +
                "                    <span>Configure your Miletra login details</span>\r\n" +
                "                </div>\r\n" +
                "                <div id=\"builtInCredentialsMessage\" style=\"text-align: center;\">\r\n" +
                "                    <span>Next time you access the web console, you\'ll be asked to log in.<br />\r\n" +
                "                        Choose below how you\'d like to log in.</span>\r\n" +
                "                </div>\r\n" +
                "                <div style=\"margin-top: 0px;\">\r\n" +
                "                    <div class=\"adminCredentialDiv\">\r\n" +
                "                        <label class=\"titles\">Built-in admin</label>\r\n" +
                "                        <hr />\r\n" +
                "                        <span>Miletra has a built-in admin account that you can use to log in and perform your initial configuration.</span>\r\n" +
                "                        <br />\r\n" +
                "                        <br />\r\n" +
                "                        <div class=\"adminCredentialDiv\">\r\n" +
                "                            <div style=\"float: left;  width:50%\">\r\n" +
                "                                <span class=\"titles\">Username</span>\r\n" +
                "                                <br />\r\n" +
                "                                <input type=\"text\" class=\"nospecialsigns\" id=\"adminAccountUsername\" data-testid=\"input-adminAccountUsername\" placeholder=\"Username\" maxlength=\"50\" autofocus/><br />\r\n" +
                "                                <span id=\"usernameError\">&nbsp;</span>\r\n" +
                "                                <br />\r\n" +
                "                                <span class=\"titles\">Password</span>\r\n" +
                "                                <br />\r\n" +
                "                                <input type=\"password\" id=\"adminAccountPassword\" data-testid=\"input-adminAccountPassword\" maxlength=\"100\" placeholder=\"Password\" autocomplete=\"off\"/>\r\n" +
                "                                <span data-toggle=\"#adminAccountPassword\" id=\"showPasswordButton\">SHOW</span><br />\r\n" +
                "                                <span id=\"passwordError\">&nbsp;</span>\r\n" +
                "                            </div>\r\n" +
                "                            <div style=\"float: right; visibility: hidden; width:50%\" id=\"passwordReqs\">\r\n" +
                "                                <label style=\"margin-left: 5%\" class=\"titles\">Password must include</label>\r\n" +
                "                                <ul>\r\n" +
                "                                    <li id=\"reqUppercase\">One uppercase character</li>\r\n" +
                "                                    <li id=\"reqLowercase\">One lowercase character</li>\r\n" +
                "                                    <li id=\"reqNumber\">One number</li>\r\n" +
                "                                    <li id=\"reqLength\">At least 10 characters</li>\r\n" +
                "                                </ul>\r\n" +
                "                                <span id=\"globalAdminCredsError\"></span>\r\n" +
                "                            </div>\r\n" +
                "                        </div>\r\n" +
                "                    </div>\r\n" +
                "                </div>\r\n" +
                "                <div style=\"margin-top: 0px; float: left;\">\r\n" +
                "                    <div class=\"winCredentialDiv\">\r\n" +
                "                        <label class=\"titles\">Current Windows user</label>\r\n" +
                "                        <hr />\r\n" +
                "                        <span style=\"color: #808080;\">Optionally, you can give one of your Windows user accounts full web console access too. You can give more Windows users access later.</span>\r\n" +
                "                    </div>\r\n" +
                "                </div> \r\n" +
                "                <div id=\"windowsUser\" style=\"margin-top: 15px; float: left;\">\r\n" +
                "                    <table>\r\n" +
                "                        <tr style=\"vertical-align: top;\">\r\n" +
                "                            <td>\r\n" +
                "                                <input type=\"checkbox\" id=\"winUserAsAdminCheckbox\" data-testid=\"checkbox-winUserAsAdminCheckbox\" />\r\n" +
                "                                <label for=\"winUserAsAdminCheckbox\">Give one of my Windows users full web console access.</label>\r\n" +
                "                            </td>\r\n" +
                "                            <td rowspan=\"2\" id=\"winUserReq\" style=\"visibility: hidden;\">\r\n" +
                "                                <label style=\"margin-left: 7%\" class=\"titles\">Allowed user formats:</label>\r\n" +
                "                                <ul>\r\n" +
                "                                    <li>NetBIOS domain name\\username</li>\r\n" +
                "                                    <li>username@domain.com</li>\r\n" +
                "                                    <li>.\\localusername</li>\r\n" +
                "                                </ul>\r\n" +
                "                            </td>\r\n" +
                "                        </tr>\r\n" +
                "                        <tr style=\"vertical-align: top;\">\r\n" +
                "                            <td id=\"winUserData\" style=\"display: none\">\r\n" +
                "                                <input type=\"text\" class=\"nospecialsigns\" id=\"winUsername\" data-testid=\"input-winUsername\" placeholder=\"User\" maxlength=\"150\" autofocus/><br />\r\n" +
                "                                <span id=\"winUsernameError\">&nbsp;</span>\r\n" +
                "                            </td>\r\n" +
                "                            <td></td>\r\n" +
                "                        </tr>\r\n" +
                "                    </table>\r\n" +
                "                </div>\r\n" +
                "                <fieldset style=\"display: none;\">                        \r\n" +
                "                    ");
        
        #line default
        #line hidden
        
        #line 367 "..\..\Firstrun\AdminCredentials.aspx"
        // The CSRF markup is written inside a fieldset styled display:none, so it is part of the
        // document but not shown.
        __w.Write(LS.General.GetCsrfHtml());
        
        #line default
        #line hidden
        
        #line 367 "..\..\Firstrun\AdminCredentials.aspx"
        // Closes the fieldset and adds the Continue div whose id the click handler and
        // setAllValid/setAllInvalid target. It then closes the screen, modal and overlay
        // containers opened earlier.
        __w.Write("\r\n                </fieldset>\r\n                <div id=\"btnAdminCredentialSubmitKey\" c" +
                "lass=\"stylishbuiltInCredentialsOverlay submitKey\">Continue</div>\r\n        </div>\r\n    </d" +
                "iv>\r\n</div>\r\n");

        
        #line default
        #line hidden
        }
        
        /// <summary>
        /// Runs when the page's framework setup begins. The order is base setup, then this page's
        /// control tree and render delegate, then the dependencies stored by the first constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, so the settings applied by __BuildControlTree are
            // set on a page the framework has already prepared.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Registers the static dependency object. It relies on the constructor having filled
            // __fileDependencies before this point.
            this.AddWrappedFileDependencies(firstrun_admincredentials_aspx.@__fileDependencies);
            // With request validation disabled, field values are not screened for markup by the
            // framework; the client format checks and whatever the action page does are the checks
            // left.
            // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
        }
        
        /// <summary>
        /// Returns a fixed value that identifies this page type to the framework. It does not
        /// depend on any instance state.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1252864441;
        }
        
        /// <summary>
        /// Public entry point for handling a request. It passes straight to the base Page, whose
        /// request lifecycle runs initialization and then rendering through the delegate set above.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
