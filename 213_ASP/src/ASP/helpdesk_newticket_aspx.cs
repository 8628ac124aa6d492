/*
 * Renders the page for creating a new helpdesk ticket: a head section with styles and a large
 * client script, and a body section holding the ticket form. The constructor fills static
 * dependency fields on first use, FrameworkInitialize builds the control tree, and
 * __BuildControlTree registers two content templates whose build methods attach render delegates,
 * so __RenderContent1 and __RenderContent2 write straight to the writer when the master renders
 * its placeholders. Master-page data (ticket types, priorities, sources, settings), ViewModel and
 * the current user decide which rows, options and script branches appear. The script gathers
 * choices into hidden inputs and posts the form with ajaxSubmit to HelpdeskActions.aspx, then
 * redirects to the created ticket.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using LS;
    using LS.Controllers.Helpdesk;
    using LS.Enums;
    using LS.Models.Helpdesk;
    using Newtonsoft.Json;

    /// <summary>
    /// Derives from the code-behind class helpdesk_NewTicket, which supplies ViewModel and the page
    /// lifecycle. It also implements IHttpHandler so the runtime can hand requests to it directly
    /// through ProcessRequest.
    /// </summary>
    public class helpdesk_newticket_aspx : global::helpdesk_NewTicket, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by every instance of this page type. It stays false until the first
        /// constructor run has filled __fileDependencies, and later constructions skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built once in the constructor. It is read back in
        /// FrameworkInitialize, so the constructor must have run first, which instance creation
        /// guarantees.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public helpdesk_newticket_aspx() {
            // The array is only allocated on the first construction; later instances leave it
            // unassigned because the static list already exists.
            string[] dependencies;
            // Sets the page's own virtual path before anything else, so path-relative work done
            // later in the lifecycle resolves against the helpdesk folder.
            this.AppRelativeVirtualPath = "~/helpdesk/NewTicket.aspx";
            // The check and the assignment at the end of this block are not under a lock. Two
            // first requests arriving together could both build the list, and each simply stores
            // an equivalent result.
            if ((helpdesk_newticket_aspx.@__initialized == false)) {
                // Six entries: this page, the helpdesk master and its code file, the main master
                // and its code file, and this page's code file. A change to any of them should
                // make the page be rebuilt.
                dependencies = new string[6];
                dependencies[0] = "~/helpdesk/NewTicket.aspx";
                dependencies[1] = "~/helpdesk/helpdesk.master";
                dependencies[2] = "~/helpdesk/helpdesk.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/helpdesk/NewTicket.aspx.cs";
                // GetWrappedFileDependencies turns the virtual paths into the form that
                // AddWrappedFileDependencies expects later in FrameworkInitialize.
                helpdesk_newticket_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the list is stored, so an exception in the wrapping call leaves
                // the flag false and the next construction tries again.
                helpdesk_newticket_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Build method for the "helpdeskhead" content template. It adds no child controls; it only
        /// installs a render delegate, so the template's output comes entirely from
        /// __RenderContent1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.RenderMethod @__tempRenderMethod1 = new System.Web.UI.RenderMethod(this.@__RenderContent1);
            // After this call, rendering the container invokes __RenderContent1 with the
            // container's writer instead of rendering child controls.
            @__ctrl.SetRenderMethodDelegate(@__tempRenderMethod1);
        }

        /// <summary>
        /// Writes the head content: title, favicon, script and style links, position offsets, and
        /// one inline script block. Server-side conditions pick which script branches are emitted,
        /// so non-agents and users without DB_VIEW receive different client code rather than hidden
        /// code. Several sections sit in try blocks that log with a numbered tag and rethrow, so a
        /// failure still aborts rendering but the log names the block that failed.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <title>");
            // The HTML_ENCODE member is chosen here because the result lands in element text.
            // Later calls use JAVASCRIPT_STRING where the result lands inside a JavaScript string
            // literal instead.
            __w.Write(LS.Tr.Do("New ticket", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                }));
            __w.Write("</title>\r\n    <link rel=\"shortcut icon\" href=\"");
            // PathPrefix is prepended to every site-relative URL on this page, so links keep
            // working however deep the page sits below the site root.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/startnew16.png\" type=\"image/png\" />\r\n    \r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery.form.min.js?");
            // The value from GetWebversion is appended as a query string so that each new version
            // produces a new URL for the script. It is HTML-encoded because it sits inside an
            // attribute.
            __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)))));
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery.blockUI.js.aspx?");
            __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)))));
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <link href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/NewTicket.css.aspx?");
            __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)))));
            // Appends "dark" directly after the version text when the user has dark mode on. For
            // example, a version of "5.2" yields "?5.2dark", so the dark and light stylesheets get
            // different URLs.
            __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : ""))));
            __w.Write("\" type=\"text/css\" rel=\"stylesheet\"/>\r\n<style type=\"text/css\">\r\n    #hdcontent \r\n    {\r\n        margin-top: ");
            // Offsets are derived from GetMenuHeight so the fixed elements clear the menu. With a
            // menu height of 40, hdcontent gets 69px here, fastactionsbar 68px, newticktext 74px
            // and .fixed 70px.
            __w.Write(((string)(System.Web.HttpUtility.HtmlEncode((object)(LS.General.GetMenuHeight() + 29)))));
            __w.Write("px;\r\n    }\r\n    \r\n    #fastactionsbar \r\n    {\r\n        top: ");
            __w.Write(((string)(System.Web.HttpUtility.HtmlEncode((object)(LS.General.GetMenuHeight() + 28)))));
            __w.Write("px;\r\n    }\r\n    \r\n    #newticktext \r\n    {\r\n        top: ");
            __w.Write(((string)(System.Web.HttpUtility.HtmlEncode((object)(LS.General.GetMenuHeight() + 34)))));
            __w.Write("px;\r\n    }\r\n    \r\n    .fixed {\r\n        top: ");
            __w.Write(((string)(System.Web.HttpUtility.HtmlEncode((object)(LS.General.GetMenuHeight() + 30)))));
            // The two counters set here are script state. inlineattachmentteller is passed into
            // createCLeditor's setup, and templateattachmentteller numbers the hidden inputs added
            // by the template dialog further down.
            __w.Write("px;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n\r\n    var d = $(document);\r\n    window.inlineattachmentteller = 0;\r\n    window.templateattachmentteller = 0;\r\n    ");
             
            try
            {
                // Builds a replacement dictionary keyed like the master's filteredtickettypes.
                // Each value is a clone passed through EncodeTicketType, so the encoding is
                // applied to copies and not to the TicketType objects held by the original
                // dictionary.
                Dictionary<int, TicketType> redactedTicketTypes = new Dictionary<int, TicketType>();
                foreach (KeyValuePair<int, TicketType> keyValue in ((global::helpdesk_helpdesk)Master).filteredtickettypes)
                {
                    TicketType clonedTicketType = keyValue.Value.Clone();
                    redactedTicketTypes[keyValue.Key] = TicketTypeController.EncodeTicketType(clonedTicketType);
                }
                ((global::helpdesk_helpdesk)Master).filteredtickettypes = redactedTicketTypes;
                // Serializes the encoded dictionary to JSON, then applies JavaScriptStringEncode
                // so the text can sit inside the double-quoted JSON.parse argument written next.
                // Without the second step, any quote or backslash in the JSON would end the
                // literal early.
                string inlineDataJSON = HttpUtility.JavaScriptStringEncode(JsonConvert.SerializeObject(((global::helpdesk_helpdesk)Master).filteredtickettypes));
            
                __w.Write("\r\n    \r\n    var customFieldCollection = JSON.parse(\"");
                __w.Write(inlineDataJSON);
                __w.Write("\");    // inladen van alle customfields (ook geneste)\r\n    var typedescriptions = new Object();\r\n    var extraticketoptions = new Object();\r\n    var initialpriority = new Object();\r\n    var addccusers = new Object();\r\n    ");

                // Emits one assignment per type into four script lookup objects keyed by
                // TicketTypeID. The #ttype change handler reads these lookups to show or hide
                // parts of the form without another request.
                foreach (TicketType ticketType in ((global::helpdesk_helpdesk)Master).filteredtickettypes.Values)
                {    
                    __w.Write("\r\n         typedescriptions[");
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(ticketType.TicketTypeID))));
                    __w.Write("] = ");
                    // Initialdescription is written as a bare script value. The #ttype handler
                    // compares it with 3 (hide the description and show the top Send button) and 1
                    // (description required).
                    __w.Write(ticketType.Initialdescription);
                    __w.Write(";\r\n         extraticketoptions[");
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(ticketType.TicketTypeID))));
                    __w.Write("] = ");
                    // Extraticketoptions is written as a bare number. The #ttype handler treats 1
                    // as show to everyone, 2 as show to agents only, and 3 as hiding the CC row
                    // for non-agents.
                    __w.Write(ticketType.Extraticketoptions);
                    __w.Write(";\r\n         initialpriority[");
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(ticketType.TicketTypeID))));
                    __w.Write("] = ");
                    // An agent always gets 1. A non-agent gets 0 only when the type's
                    // Initialpriority is false: for example, a non-agent with Initialpriority
                    // false sees 0, so the priority row is hidden when that type is chosen.
                    __w.Write(!LS.User.Current().IsAgent() && !ticketType.Initialpriority ? 0 : 1);
                    __w.Write(";\r\n         addccusers[");
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(ticketType.TicketTypeID))));
                    __w.Write("] = ");
                    // Uses the same rule as initialpriority, applied to Addccusers. It is combined
                    // later with the agent flag and Extraticketoptions to decide whether
                    // #addccclientrow is shown.
                    __w.Write(!LS.User.Current().IsAgent() && !ticketType.Addccusers ? 0 : 1);
                    __w.Write(";\r\n    ");
                } 
            }
            catch(Exception e)
            {
                // Logs with its own tag and then rethrows with a bare throw, which keeps the
                // original stack trace. The page still fails; the tag only shows which block
                // raised the error.
                ErrorLogging.LogToFile(e, "Error 2");
                throw;
            }
        
            // The datetimepicker options take the user's date format and first day of the week
            // from the server, so every .datepicker field follows the user's settings.
            __w.Write("\r\n    window.sendfileteller = 0;\r\n    window.sendfiles = undefined;\r\n    window.fileErrors = '';\r\n\r\n    d.ready(function () {\r\n\r\n        $(\".datepicker\").datetimepicker({\r\n            dateFormat: '");
            __w.Write(LS.User.Current().JDateFormat);
            __w.Write("',\r\n            timeFormat: \"HH:mm\",\r\n            firstDay: '");
            __w.Write(LS.User.Current().Firstdayofweek);
            // The embedded script sets several things up. onbeforeunload asks before leaving once
            // the editor body holds more than three characters after tags are stripped, or once
            // the subject is non-empty. It also builds the editor for tdescription and preselects
            // the initial type and the default source; the selection must happen before the
            // LSSlimSelect conversion that follows.
            __w.Write("'\r\n    });\r\n\r\n        window.onbeforeunload = function () {\r\n        if($(\"#tdescriptioniframe\").contents().find(\"body\").html() != undefined && $(\"#tdescriptioniframe\").contents().find(\"body\").html().toString().replace(/<(?:.|\\n)*?>/gm, \'\').length > 3 || $(\"#tsubject\").val().length > 0)\r\n            return \"Continue without saving?\";\r\n        };\r\n\r\n\r\n        var style = $(\'<style>.MultiFile-wrap input { width: 0px; height: 0px; }</style>\');\r\n        $(\'html > head\').append(style);\r\n\r\n        createCLeditor(\'tdescription\', \'file_wrap_list\', \'inlineattachments\', 917, 200);\r\n\r\n        $(\'#ttype\').val(\'");
            // The initial type ID is written without encoding into the script literal that
            // preselects #ttype. It matches the option marked selected in __RenderContent2.
            __w.Write(ViewModel.InitialTicketType.TicketTypeID);
            __w.Write("\');\r\n        $(\'#sourceselect\').val(\'");
            // defaultsourceid is read from the master's hdSettings and written as-is into the
            // script that preselects #sourceselect.
            __w.Write(((global::helpdesk_helpdesk)Master).hdSettings["defaultsourceid"]);
            __w.Write("\');\r\n\r\n        $(\'.selectp\').each(function () {\r\n            $(\'#\' + $(this).attr(\'id\')).LSSlimSelect(false, \'width: 252px;\');\r\n        });\r\n\r\n        $(\".infoIcon\").tooltip();\r\n        \r\n        ");
            // Only agents get the Template link in the editor toolbar. Its click handler,
            // #inserttemplate, is emitted for everyone further down but has nothing to bind to for
            // non-agents.
            if (LS.User.Current().IsAgent()) { 
                __w.Write("\r\n            $(\'.cleditorToolbar\').append(\'<div class=\"cleditorGroup\"><span id=\"insertemplatespan\"><a style=\"margin-left: 5px; margin-top: 1px;\" href=\"#\" id=\"inserttemplate\">\' + htmlEncode(\'");
                __w.Write(LS.Tr.Do("Template", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] {
                    }));
                __w.Write("\') + \'</a></span></div>\');\r\n        ");
            } 
            __w.Write("\r\n\r\n        setTimeout(function() { $(\'#tsubject\').trigger(\'focus\'); }, 100);\r\n\r\n        ");
            // bool.Parse requires the setting's text to be "True" or "False" in any letter case.
            // Any other value throws FormatException, which is not caught by a try block in this
            // method.
            if (bool.Parse(((global::helpdesk_helpdesk)Master).hdSettings["shortcuts"].ToString()))
            { 
                // If the global shortcut setting is on, non-agents always get the shortcut. Agents
                // also need the shortcuts column in row 0 of the agentconfig DataTable stored in
                // the session, which must therefore exist with at least one row.
                if (!LS.User.Current().IsAgent()
                    || LS.User.Current().IsAgent() && bool.Parse(((DataTable)Session["agentconfig"]).Rows[0]["shortcuts"].ToString())
                    )
                { 
                    // The keydown handler is bound inside the editor iframe's document, because
                    // keystrokes typed in the editor do not reach the outer page. Ctrl+Enter
                    // (keyCode 10 or 13) clicks the Send button.
                    __w.Write("\r\n            $(document.getElementById(\'tdescriptioniframe\').contentWindow.document).keydown(function(e) {\r\n                if ((e.keyCode === 10 || e.keyCode === 13) && e.ctrlKey)\r\n                {\r\n                    $(\'#savenewticket\').trigger(\'click\');\r\n                }\r\n            });\r\n        ");
                } } 
            // The sticky toolbar gets class fixed once the scroll position passes 105px above the
            // drop zone. The save handler empties the description when it has no image and no
            // visible text, and uses the disabled class to block a second submit while one is
            // running. It checks file sizes, and in browsers with FileReader it reads the chosen
            // files before continuing.
            __w.Write("\r\n    });\r\n\r\n    $(window).scroll(function(){\r\n    var sticky = $(\'#dropeditortdescription .cleditorToolbar\');\r\n    var scroll = $(window).scrollTop();\r\n      if ($(\"#dropzonetdescription\").offset() != undefined && scroll >= $(\"#dropzonetdescription\").offset().top - 105) sticky.addClass(\'fixed\');\r\n      else sticky.removeClass(\'fixed\');\r\n    });\r\n    \r\n    d.on(\'click\', \'#savenewticket\', function (e) {\r\n        e.preventDefault();\r\n        if($(\'#tdescription\').val().indexOf(\'<img\') === -1 && $(\"<div/>\").html($(\'#tdescription\').val()).text() === \'\') {\r\n             $(\'#tdescription\').val(\'\');\r\n             $(\'#tdescription\').cleditor()[0].updateFrame(\'\');\r\n        }\r\n        window.sendfileteller = 0;\r\n        window.fileErrors = \'\';\r\n        if(!$(\"#savenewticket\").hasClass(\'disabled\')) {\r\n            $(\'#savenewticket\').addClass(\'disabled\');\r\n            var filesError = checkInputFileSizes($(\'#newticketfrm .MultiFile-wrap input\'));\r\n            if(filesError != \'\') CustomAlert(\'");
            __w.Write(LS.Tr.Do("The file is too big to upload to the webserver", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                }));
            __w.Write(". ");
            __w.Write(LS.Tr.Do("Maximum file size is", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                }));
            // The size limit is shown in MB as maxFileSize divided by 1024 with two decimals, so
            // 4096 becomes "4.00MB". testFileExists reads the chosen files one at a time, moving
            // to the next in onload or onerror. Names that fail to read are gathered
            // comma-separated, and continueSaveTicket runs once the counter passes the last file.
            __w.Write(" \' + parseFloat(window.maxFileSize / 1024).toFixed(2) + \'MB.\' + filesError, \'Upload error\', \'error\');\r\n            else {\r\n                if(window.FileReader && window.File && window.FileList) {\r\n                    window.sendfiles = $(\'#newticketfrm .MultiFile-wrap input\').prop(\'files\');\r\n                    if(window.sendfiles != undefined && window.sendfiles.length > 0) testFileExists($(this)); \r\n                    else continueSaveTicket($(this));\r\n                }\r\n                else continueSaveTicket($(this));\r\n            }\r\n        }\r\n    });\r\n\r\n    function testFileExists(element) {\r\n        if (window.sendfileteller < window.sendfiles.length) {\r\n            if (window.sendfiles[window.sendfileteller]) {\r\n                var name = window.sendfiles[window.sendfileteller].name;\r\n                var reader = new FileReader();\r\n                reader.readAsText(window.sendfiles[window.sendfileteller]);\r\n                reader.onerror = function() {\r\n                    if(window.fileErrors != \'\') window.fileErrors += \', \';\r\n                    window.fileErrors += name;\r\n                    window.sendfileteller++;\r\n                    testFileExists(element);\r\n                };\r\n                reader.onload = function() {\r\n                    window.sendfileteller++;\r\n                    testFileExists(element);\r\n                }\r\n            }\r\n        }\r\n        else continueSaveTicket(element);\r\n    }\r\n\r\n\r\n\r\n    function continueSaveTicket(element) {\r\n        if(window.fileErrors != \'\') {\r\n            window.CustomAlert(\'");
            __w.Write(LS.Tr.Do("These files can no longer be found:", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] {
                }));
            // If any file could not be read, an alert lists the collected names and the Send
            // button is enabled again, so nothing is posted.
            __w.Write(" \' + window.fileErrors + \'.\', \'File error\', \'error\');\r\n            $(\'#savenewticket\').removeClass(\'disabled\');\r\n        }\r\n        else {\r\n            var errorImg = $(\"<img src=\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/everror.png\' title=\'\" + $(\'<div/>\').text(\'");
            __w.Write(LS.Tr.Do("Required", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] {
                }));
            // Validation runs both checkRequiredFields and checkValidity rather than stopping at
            // the first failure, so every faulty field gets marked in one pass. Text is rejected
            // only when it contains both an opening and a closing script tag.
            __w.Write("\').html() + \"\' class=\'errorTooltip\' style=\'vertical-align: middle;margin-top: 2px;margin-left:4px\'/>\");\r\n            var valid = true;\r\n            if (!checkRequiredFields()) valid = false;\r\n            if (!checkValidity()) valid = false;\r\n\r\n            if (($(\"#tsubject\").val().indexOf(\'<script>\') >= 0 && $(\"#tsubject\").val().indexOf(\'<\\/script>\') >= 0)\r\n                || ($(\"#tdescription\").val().indexOf(\'<script>\') >= 0 && $(\"#tdescription\").val().indexOf(\'<\\/script>\') >= 0)) {\r\n                valid = false;\r\n                window.CustomAlert(\"");
            __w.Write("The use of a SCRIPT element is not allowed.");
            // Applies the same script-tag test to every custom field whose name starts with c_ and
            // whose data-type is Textbox or TextArea; other field types are not checked.
            __w.Write("\");\r\n            }\r\n            \r\n            var customFields = $(\":input[name^=\'c_\']\");\r\n            for (var i = 0; i < customFields.length; i++)\r\n            {\r\n                var customField = customFields[i];\r\n\r\n                if (customField.getAttribute(\"data-type\") === \'Textbox\' || customField.getAttribute(\"data-type\") === \'TextArea\') {\r\n                    if(customField.value.indexOf(\'<script>\') >= 0 && customField.value.indexOf(\'<\\/script>\') >= 0) {\r\n                            valid = false;\r\n                            window.CustomAlert(\"");
            __w.Write("The use of a SCRIPT element is not allowed.");
            // An empty subject adds an error icon with a tooltip and red styling. The old icon is
            // removed first, so repeated clicks leave only one. A filled subject clears the
            // styling again.
            __w.Write("\");\r\n                    }\r\n                }\r\n            }\r\n\r\n            if ($(\'#tsubject\').val() == \'\') {\r\n                valid = false;\r\n                errorImg.attr(\'id\', \'subjectErrorDot\');\r\n                $(\"#subjectErrorDot\").remove();\r\n                $(\"#subjecterror\").append(errorImg);\r\n                $(\"#subjectErrorDot\").tooltip({\r\n                        tooltipClass: \"errTooltip\",\r\n                        position: {\r\n                            at: \"center top+50\",\r\n                            my: \"center bottom\"\r\n                        }\r\n                    });\r\n                $(\"#tsubject\").css(\"box-shadow\", \"inset 0px 0px 5px rgb(255, 99, 99)\");\r\n                $(\"#subjecttd\").css(\"color\", \"tomato\");\r\n            } else {\r\n                $(\"#subjectErrorDot\").remove();\r\n                $(\"#tsubject\").css(\"box-shadow\", \"none\");\r\n                $(\"#subjecttd\").css(\"color\", \"black\");\r\n            }\r\n            errorImg = $(\"<img src=\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/everror.png\' title=\'\" + $(\'<div/>\').text(\'");
            __w.Write(LS.Tr.Do("Required", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] {
                }));
            // The description is checked after tags and non-breaking spaces are stripped and the
            // rest is trimmed. For example, "<p>&nbsp;</p>" reduces to an empty string and fails
            // when the field is marked required, unless it contains an image.
            __w.Write("\').html() + \"\' class=\'errorTooltip\' style=\'vertical-align: middle;margin-top: 3px;margin-left:4px\'/>\");\r\n            var newdescription = $.trim($(\'#tdescription\').val().replace(/(<([^>]+)>)/ig,\"\").replace(/&nbsp;/ig,\"\"));\r\n\r\n            $(\"#descriptionError\").empty();\r\n            $(\"#dropzonetdescription\").css(\"box-shadow\", \"none\");\r\n            if ($(\'#tdescription\').hasClass(\'required\') && newdescription === \'\' && $(\'#tdescription\').val().indexOf(\"<img\") === -1) {\r\n                valid = false;\r\n                $(\"#descriptionError\").append(\"<div class=\'rred\' style=\'margin-bottom: 12px;\'>");
            __w.Write(LS.Tr.Do("A description is required", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] {
                }));
            // On success the description is HTML-encoded just before ajaxSubmit and decoded again
            // in complete, so the editor shows the original text afterwards. The upload progress
            // fills the bar from 0% to 100%. A response with Error set shows Emsg; otherwise the
            // unload prompt is cleared and the page goes to ticket.aspx with Emsg as tid.
            __w.Write(".</div>\");\r\n                $(\"#dropzonetdescription\").css(\"box-shadow\", \"inset 0px 0px 5px rgb(255, 99, 99)\");\r\n            }\r\n\r\n            var bar = $(\'.bar\');\r\n            var percent = $(\'.percent\');\r\n            var status = $(\'#status\');\r\n            if (valid) {\r\n                $(\"#tdescription\").val(htmlEncode($(\"#tdescription\").val()));\r\n                $(\'#newticketfrm\').ajaxSubmit({\r\n                    beforeSend: function () {\r\n                        $.blockUI({\r\n                            message: $(\'.progress\').show(),\r\n                            onUnblock: function () { $(\'.progress\').hide(); },\r\n                            fadeIn: 300,\r\n                            fadeOut: 700,\r\n                            showOverlay: false,\r\n                            css: {\r\n                                width: null,\r\n                                border: \'none\',\r\n                                padding: \'4px\',\r\n                                backgroundColor: \'#000\',\r\n                                \'-webkit-border-radius\': \'5px\',\r\n                                \'border-radius\': \'5px\',\r\n                                \'-moz-border-radius\': \'5px\',\r\n                                opacity: 0.75,\r\n                                color: \'#fff\'\r\n                            }\r\n\r\n                        });\r\n\r\n                        status.empty();\r\n                        var percentVal = \'0%\';\r\n                        bar.width(percentVal);\r\n                        percent.text(percentVal);\r\n                    },\r\n                    uploadProgress: function (event, position, total, percentComplete) {\r\n                        var percentVal = percentComplete + \'%\';\r\n                        bar.width(percentVal);\r\n                        percent.text(percentVal);\r\n                    },\r\n                    success: function () {\r\n                        var percentVal = \'100%\';\r\n                        bar.width(percentVal);\r\n                        percent.text(percentVal);\r\n                    },\r\n                    complete: function (xhr) {\r\n                        //check on error\r\n                        try {\r\n                            var json = $.parseJSON(xhr.responseText);\r\n                            if (json.Error) {\r\n                                window.CustomAlert(json.Emsg, \"Error during sending ticket...\", \"error\");\r\n                                $(\'#savenewticket\').removeClass(\'disabled\');\r\n                            }\r\n                            else {\r\n                                window.onbeforeunload = null;\r\n                                window.location = \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/ticket.aspx?nonew=");
            // Passes this page's own tid request value through as nonew on the redirect. It is
            // HTML-encoded before landing in the script string.
            __w.Write(System.Web.HttpUtility.HtmlEncode(base.Request["tid"]));
            __w.Write("&tid=\' + json.Emsg;\r\n                            }\r\n                        }\r\n                        catch (ex) {\r\n                            if (xhr.responseText == \'\') window.CustomAlert(\'");
            __w.Write(LS.Tr.Do("Unexpected error occurred", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] {
                }));
            // A response that is not JSON shows either a generic message, when the body is empty,
            // or the raw body, then unblocks the page and rethrows. setAssetsConcerning joins the
            // listed asset IDs with semicolons into #assetsconcerning, so assets 5 and 9 give
            // "5;9".
            __w.Write(".\', \"Error\", \"error\");\r\n                            else window.CustomAlert(xhr.responseText, \"Error\", \"error\");\r\n                            $(\'#savenewticket\').removeClass(\'disabled\');\r\n                            $.unblockUI();\r\n                            throw ex;\r\n                        }\r\n                        $(\'#savenewticket\').removeClass(\'disabled\');\r\n                        $(\"#tdescription\").val(htmlDecode($(\"#tdescription\").val()));\r\n                        $.unblockUI();\r\n                    }\r\n                });\r\n            }\r\n            else $(\'#savenewticket\').removeClass(\'disabled\');\r\n        }\r\n    }\r\n\r\n    d.on(\'keyup paste\', \'#tsubject\', function () {\r\n        var element = $(this);\r\n        setTimeout(function () {\r\n            if (element.val() != \'\') $(\"#subjectErrorDot\").remove();\r\n        }, 500);\r\n    });\r\n    \r\n    d.on(\'keyup paste\', \'#tdescription\', function () {\r\n        var element = $(this);\r\n        setTimeout(function () {\r\n            if (element.val() != \'\') $(\"#descriptionErrorDot\").remove();\r\n        }, 500);\r\n    });\r\n\r\n    d.on(\'click\', \'.delclientasset\', function (e) {\r\n        e.preventDefault();\r\n        $(this).closest(\'li\').remove();\r\n        setAssetsConcerning();\r\n    });\r\n\r\n    function setAssetsConcerning() {\r\n        var assets = \'\';\r\n        $(\'#selectedclientassets li\').each(function () {\r\n            if (assets != \'\') assets += \';\';\r\n            assets += $(this).data(\'assetid\');\r\n        });\r\n        $(\'#assetsconcerning\').val(assets);\r\n    }\r\n\r\n    ");
            try {
                __w.Write("\r\n    d.on(\'click\', \'#selectconcerning\', function (e) {\r\n        e.preventDefault();\r\n\r\n        StandardDialog(\'");
                __w.Write(LS.General.PathPrefix());
                // The asset dialog URL carries tid=0, the current #clientconcerning value read at
                // click time, and the master's usercomputer. usercomputer is URL-encoded because
                // it is a query value.
                __w.Write("helpdesk/HelpdeskActions.aspx?action=addassetnewticket&tid=0&cid=\' + $(\'#clientconcerning\').val() + \'&uc=");
                __w.Write(System.Web.HttpUtility.UrlEncode(((global::helpdesk_helpdesk)Master).usercomputer));
                __w.Write("\', \'");
                __w.Write(LS.Tr.Do("Add asset", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] {
                    }));
                // In the returned rows, dat[0] is the asset ID, dat[1] the name, dat[2] the icon
                // file and dat[3] the domain. Any list item with the same ID is removed before a
                // new one is added, so selecting an asset twice does not list it twice.
                __w.Write("\', function (data) {\r\n            data = $.parseJSON(data);\r\n            if (data.Error) {\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            }\r\n            else {\r\n                for (var i = 0; i < data.AddedRows.length; i++) {\r\n                    var dat = data.AddedRows[i];\r\n                    $(\'#selectedclientassets li[data-assetid=\"\' + dat[0] + \'\"]\').remove();\r\n                    ");
                // Users with DB_VIEW get each asset as a link to asset.aspx. Others get plain
                // text, so the choice of markup is made on the server per user.
                if (LS.User.Current().IsInRole(Permission.DB_VIEW))
                {
                    __w.Write("\r\n                        $(\'#selectedclientassets\').append(\'<li data-assetid=\"\' + dat[0] + \'\"><table class=\"clientassetitem\"><tr><td><a class=\"delclientasset\" href=\"#\">x</a></td><td><span><img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/\' + dat[2] + \'\" width=\"10\" height=\"10\"/></td><td><a class=\"popup\" rel=\"\' + dat[0] + \'\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("asset.aspx?AssetID=\' + dat[0] + \'\">\' + $(\'<div/>\').text(dat[1]).html() + \'</a></td></tr></table></li>\');\r\n                    ");
                }
                else
                {
                    __w.Write("\r\n                        $(\'#selectedclientassets\').append(\'<li data-assetid=\"\' + dat[0] + \'\"><table class=\"clientassetitem\"><tr><td><a class=\"delclientasset\" href=\"#\">x</a></td><td><span><img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    // Without DB_VIEW the text is the domain, a backslash and the name, or the
                    // name alone when the domain is empty. For example, dat[3] "CORP" and dat[1]
                    // "PC1" show as "CORP\PC1". Both parts are escaped through a detached div's
                    // text.
                    __w.Write("images/\' + dat[2] + \'\" width=\"10\" height=\"10\"/></td><td><span>\' + (dat[3] === \'\' ? \'\' : $(\'<div/>\').text(dat[3]).html() + \'\\\\\') + $(\'<div/>\').text(dat[1]).html() + \'</span></td></tr></table></li>\');\r\n                    ");
                } 
                __w.Write(" \r\n                }\r\n                setAssetsConcerning();\r\n            }\r\n        }, \'");
                // The dialog's confirm button label is passed as the last StandardDialog argument,
                // with its first letter upper-cased.
                __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Add", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] {
                    })));
                __w.Write("\');\r\n    });\r\n    ");
            } catch(Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Error 3");
                throw;
            } 
            __w.Write("\r\n    $(document).on(\'click\', \'#relatedkb li\', function() {\r\n        window.location = \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Knowledgebase/Default.aspx#kbid=\' + $(this).data(\'id\');\r\n    });\r\n\r\n    $(document).on(\'click\', \'#relatedkb li a\', function (e) {\r\n        e.stopPropagation();\r\n    });\r\n\r\n    $(window).resize(function() {\r\n        $(\'#relatedkb\').css(\'height\', $(window).height() - 165 + \'px\');\r\n    });\r\n\r\n    $(document).on(\'click\', \'#selectclient\', function (e) {\r\n        e.preventDefault();\r\n        StandardDialog(\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=selectclient&single=1\', \'");
            __w.Write(LS.Tr.Do("Select user", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] {
                }));
            // Choosing a user first removes the current row above the button, so only one user
            // concerning is ever shown.
            __w.Write("\', function (data) {\r\n            data = $.parseJSON(data);\r\n            if (data.Error) {\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            }\r\n            else {\r\n                $(\'#selectclient\').prev().find(\'tr\').remove();\r\n                \r\n                ");
            if (LS.User.Current().IsInRole(Permission.DB_VIEW))
            {
                // With DB_VIEW, a row that has both a domain and a username, and is not the
                // ".."/"Unauthenticated" pair, becomes a user.aspx link. All other rows fall back
                // to a span holding the row's ID.
                __w.Write("\r\n                    if(data.AddedRows[0][2] != \'\' && data.AddedRows[0][4] != \'\' && !(data.AddedRows[0][2] == \"..\" && data.AddedRows[0][4] == \"Unauthenticated\"))\r\n                        $(\'#selectclient\').prev().find(\'tbody\').append(\'<tr><td><a class=\"popup\" rel=\"u||\' + data.AddedRows[0][2] + \'||\' + data.AddedRows[0][4] + \'\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("user.aspx?username=\' + data.AddedRows[0][4] + \'&userdomain=\' + data.AddedRows[0][2] + \'\" style=\"font-weight: bold;\">\' + $(\'<div/>\').text(data.AddedRows[0][1]).html() + \'</a></td></tr>\');\r\n                    else \r\n                        $(\'#selectclient\').prev().find(\'tbody\').append(\'<tr><td><span class=\"popup clientname\" rel=\"hdu||\' + data.AddedRows[0][0] + \'\" href=\"#\">\' + $(\'<div/>\').text(data.AddedRows[0][1]).html() + \'</span></td></tr>\');\r\n                ");
            }
            else
            {
                __w.Write("\r\n                    $(\'#selectclient\').prev().find(\'tbody\').append(\'<tr><td><span class=\"popup clientname\" rel=\"hdu||\' + data.AddedRows[0][0] + \'\" href=\"#\">\' + $(\'<div/>\').text(data.AddedRows[0][1]).html() + \'</span></td></tr>\');\r\n                ");
            }
            // The hidden #clientconcerning takes the chosen user's ID, which is what the form
            // posts. An empty AddedRows[0][3] triggers the notice that the user has no e-mail
            // address.
            __w.Write("\r\n\r\n                $(\'#clientconcerning\').val(data.AddedRows[0][0]);\r\n                if (data.AddedRows[0][3] == \'\') CustomAlert(\'");
            __w.Write(LS.Tr.Do("Warning: one of these users has no E-mail address assigned and will not be able to receive any E-mail notifications.", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                }));
            __w.Write("\', \'Info\', \'info\');\r\n            }\r\n        });\r\n    });\r\n\r\n    ");
            try {
                __w.Write("\r\n    $(document).on(\'click\', \'#selectclient2\', function (e) {\r\n        e.preventDefault();\r\n        $(\'#selectclient\').prev().find(\'tr\').remove();\r\n        ");
         
                // Looks up the current user in the client cache. Each value below falls back to
                // LS.User.Current() when the lookup returns null, so the DB_VIEW branch still has
                // a domain, username and name.
                Client selfUser = ClientController.GetCachedClient(LS.User.Current().UserId);
                string selfUserDomain = selfUser == null ? LS.User.Current().UserDomain : selfUser.Userdomain;
                string selfUserName = selfUser == null ? LS.User.Current().UserName : selfUser.Username;
                string selfDisplayName = (selfUser == null ? LS.User.Current().Displayname : selfUser.Name).Replace("\\", "\\\\");
			    
                if (LS.User.Current().IsInRole(Permission.DB_VIEW))
                {
                    // The server-side values are embedded now, at render time, in the
                    // #selectclient2 handler. Clicking Set self therefore shows whoever was signed
                    // in when the page was built.
                    __w.Write("            $(\'#selectclient\').prev().find(\'tbody\').append(\'<tr><td><a class=\"popup\" rel=\"u||");
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(selfUserDomain))));
                    __w.Write("||");
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(selfUserName))));
                    __w.Write("\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("user.aspx?username=");
                    // Username and domain are URL-encoded inside the href but HTML-encoded in the
                    // rel attribute, each matching where it lands.
                    __w.Write(System.Web.HttpUtility.UrlEncode(selfUserName));
                    __w.Write("&userdomain=");
                    __w.Write(System.Web.HttpUtility.UrlEncode(selfUserDomain));
                    __w.Write("\" style=\"font-weight: bold;\">");
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(selfDisplayName))));
                    __w.Write("</a></td></tr>\');\r\n        ");
                }
                else
                {
                    __w.Write("\r\n            $(\'#selectclient\').prev().find(\'tbody\').append(\'<tr><td><span class=\"popup clientname\" rel=\"hdu||");
                    // The branch without DB_VIEW reads selfUser.ClientID directly; unlike the
                    // DB_VIEW branch it has no fallback to LS.User.Current() when the cache lookup
                    // returned null.
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(selfUser.ClientID))));
                    __w.Write("\" href=\"#\">");
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(selfDisplayName))));
                    __w.Write("</span></td></tr>\');\r\n        ");
                }
                __w.Write("\r\n        $(\'#clientconcerning\').val(\'");
                // Set self puts the current user's UserId into #clientconcerning, the same value
                // the hidden input defaults to when ViewModel.ForUser is empty.
                __w.Write(LS.User.Current().UserId);
                __w.Write("\');\r\n    });\r\n    ");
            } catch(Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Error 4");
                throw;
            } 
            __w.Write("\r\n    $(document).on(\'click\', \'#inserttemplate\', function (e) {\r\n        e.preventDefault();\r\n        StandardDialog(\'");
            __w.Write(LS.General.PathPrefix());
            // The template dialog receives the current #clientconcerning value at click time, so
            // the template list depends on the chosen user.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=selecttemplate&new=1&clientid=\'+$(\"#clientconcerning\").val(), \'");
            __w.Write(LS.Tr.Do("Insert template", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] {
                }));
            // A template's text is appended to the description and the editor frame is refreshed.
            // AddedRows[1][0] is used as a substring offset for display names, entries from index
            // 1 are the files, and AddedRows[2][i-1] is the matching icon. Each file becomes a
            // hidden templateattachmentN input, and #templateattachments is set to the latest
            // counter value.
            __w.Write("\', function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) {\r\n                CustomAlert(\'A database error occurred.\', \'Error\', \'error\');\r\n            }\r\n            else {\r\n                $(\'#tdescription\').val($(\'#tdescription\').val() + data.AddedRows[0][0]);\r\n                $(\'#tdescription\').cleditor()[0].updateFrame();\r\n                $(\'#tdescription\').cleditor()[0].focus();\r\n                \r\n                if(data.AddedRows[1] != undefined && data.AddedRows[1].length > 1) {\r\n                    for(var i = 1; i < data.AddedRows[1].length; i++) {\r\n                        window.templateattachmentteller++;\r\n                        $(\'#messageButtonContainer .MultiFile-wrap\').append(\'<div class=\"MultiFile-label templateattachment\"><a class=\"MultiFile-remove\" href=\"#\">x</a><span class=\"MultiFile-title\" title=\"File selected: \' + data.AddedRows[1][i].substring(data.AddedRows[1][0]) + \'\">&nbsp;<img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // The Add attachment button clicks the hidden file inputs whose IDs mention neither
            // templateattachment nor inlineattachment and that are not moved off-screen by a
            // -3000px style.
            __w.Write("images/\' + data.AddedRows[2][i - 1] + \'\" alt=\"\"/><b>\' + data.AddedRows[1][i].substring(data.AddedRows[1][0]) + \'</b></span><input type=\"hidden\" id=\"templateattachment\' + window.templateattachmentteller + \'\" name=\"templateattachment\' + window.templateattachmentteller + \'\" value=\"\' + data.AddedRows[1][i] + \'\"/>\');\r\n                        $(\'#messageButtonContainer .MultiFile-wrap > div:last-child\').effect(\'highlight\', 1000);\r\n                        $(\'#templateattachments\').val(window.templateattachmentteller);\r\n                    }        \r\n                }  \r\n            }\r\n        });\r\n    });\r\n\r\n    $(document).on(\'click\', \'.datepicker, .datepicker2, .timepicker, .datetimepicker\', function () { $(\'#ui-datepicker-div\').css(\'z-index\', \'5\'); });\r\n\r\n    $(document).on(\'click\', \'#ButtonBrowseOverlap\', function(e) {\r\n        e.preventDefault();\r\n        $(this).parent().find(\'.MultiFile-wrap input\').each(function() {\r\n            if($(this).attr(\'id\').indexOf(\'templateattachment\') == -1 && $(this).attr(\'id\').indexOf(\'inlineattachment\') == -1 && $(this).attr(\'style\') == undefined || $(this).attr(\'style\').indexOf(\'-3000px\') == -1) $(this).trigger(\'click\');\r\n        });\r\n    });\r\n\r\n    $(document).on(\'click\', \'#selectsubscriber\', function(e) {\r\n        e.preventDefault();\r\n        StandardDialog(\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=selectsubscriber\', \'");
            __w.Write(LS.Tr.Do("Select subscriber", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] {
                }));
            // Each subscriber starts with the agent icon and label. Type '2' switches to the
            // internal-notes icon and '3' to the view-only icon, and any other type keeps the
            // defaults.
            __w.Write("\', function (data) {\r\n            data = $.parseJSON(data);\r\n            if (data.Error) {\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            }\r\n            else {\r\n                for(var i = 0; i < data.AddedRows.length; i++) {\r\n                    var subimg = \'agent.png\';\r\n                    var subtitle = \'");
            // The label comes back encoded for a script string and is then HTML-encoded again,
            // because it also ends up in a title attribute.
            __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(LS.Tr.Do("Secondary agent", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] { })))));
            __w.Write("\';\r\n                    switch (data.AddedRows[i][4]) {\r\n                    case \'2\':\r\n                        subimg = \'note.gif\';\r\n                        subtitle = \'");
            __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(LS.Tr.Do("Limited to internal notes", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] { })))));
            __w.Write("\';\r\n                        break;\r\n                    case \'3\':\r\n                        subimg = \'eye.png\';\r\n                        subtitle = \'");
            __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(LS.Tr.Do("Can only view ticket", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] { })))));
            // Removes any existing item with the same subscriber ID before appending, so
            // re-selecting a subscriber replaces its entry, including a changed type.
            __w.Write("\';\r\n                    }\r\n                    $(\'#selectedsubscribers li[data-id=\"\' + data.AddedRows[i][0] + \'\"]\').remove();\r\n\r\n                    ");
            if (LS.User.Current().IsInRole(Permission.DB_VIEW))
            {
                // This test reads the username from index 2 and the domain from index 3, the
                // reverse of the user dialogs above, which fits the href built below.
                __w.Write("\r\n                        if(data.AddedRows[i][2] != \'\' && data.AddedRows[i][3] != \'\' && !(data.AddedRows[i][3] == \"..\" && data.AddedRows[i][2] == \"Unauthenticated\"))\r\n                            $(\'#selectedsubscribers\').append(\'<li title=\"\' + subtitle + \'\" data-id=\"\' + data.AddedRows[i][0] + \'\" data-type=\"\' + data.AddedRows[i][4] + \'\" style=\"position: relative;\"><table class=\"subscriberitem\"><tr><td><a href=\"#\" class=\"delsubscriber\">x</a></td><td><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/\' + subimg + \'\" width=\"16\" height=\"16\" style=\"margin-left: 3px;\" align=\"absbottom\"/></td><td><a class=\"popup\" rel=\"u||\' + data.AddedRows[i][3] + \'||\' + data.AddedRows[i][2] + \'\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("user.aspx?username=\' + data.AddedRows[i][2] + \'&userdomain=\' + data.AddedRows[i][3] + \'\" style=\"font-weight: bold;\">\' + $(\'<div/>\').text(data.AddedRows[i][1]).html() + \'</a></td></tr></table></li>\');\r\n                        else \r\n                            $(\'#selectedsubscribers\').append(\'<li title=\"\' + subtitle + \'\" data-id=\"\' + data.AddedRows[i][0] + \'\" data-type=\"\' + data.AddedRows[i][4] + \'\" style=\"position: relative;\"><table class=\"subscriberitem\"><tr><td><a href=\"#\" class=\"delsubscriber\">x</a></td><td><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/\' + subimg + \'\" width=\"16\" height=\"16\" style=\"margin-left: 3px;\" align=\"absbottom\"/></td><td><span class=\"popup clientname\" rel=\"hdu||\' + data.AddedRows[i][5] + \'\" href=\"#\">\' + $(\'<div/>\').text(data.AddedRows[i][1]).html() + \'</span></td></tr></table></li>\');\r\n                    ");
            }
            else
            {
                __w.Write("\r\n                        $(\'#selectedsubscribers\').append(\'<li title=\"\' + subtitle + \'\" data-id=\"\' + data.AddedRows[i][0] + \'\" data-type=\"\' + data.AddedRows[i][4] + \'\" style=\"position: relative;\"><table class=\"subscriberitem\"><tr><td><a href=\"#\" class=\"delsubscriber\">x</a></td><td><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/\' + subimg + \'\" width=\"16\" height=\"16\" style=\"margin-left: 3px;\" align=\"absbottom\"/></td><td><span class=\"popup clientname\" rel=\"hdu||\' + data.AddedRows[i][5] + \'\" href=\"#\">\' + $(\'<div/>\').text(data.AddedRows[i][1]).html() + \'</span></td></tr></table></li>\');\r\n                    ");
            }
            // setSubscribers serializes the list as ID|type pairs joined by commas, so subscribers
            // 12 (type 2) and 15 (type 3) give "12|2,15|3" in #subscribers.
            __w.Write("\r\n                }\r\n                setSubscribers();\r\n            }\r\n        });\r\n    });\r\n\r\n    $(document).on(\'click\', \'.delsubscriber\', function(e) {\r\n        e.preventDefault();\r\n        $(this).closest(\'li\').remove();\r\n        setSubscribers();\r\n    });\r\n    \r\n    function setSubscribers() {\r\n        var subs = \'\';\r\n        $(\'#selectedsubscribers li\').each(function() {\r\n            if(subs != \'\') subs += \',\';\r\n            subs += $(this).attr(\'data-id\') + \'|\' + $(this).attr(\'data-type\');\r\n        });\r\n        $(\'#subscribers\').val(subs);\r\n    }\r\n    \r\n    $(document).on(\'click\', \'#selectccclient\', function (e) {\r\n        e.preventDefault();\r\n        StandardDialog(\'");
            __w.Write(LS.General.PathPrefix());
            // The current #ccclients value is sent as excluded, so users already on the CC list
            // are passed to the dialog.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=selectclient&excluded=\' + $(\'#ccclients\').val(), \'");
            __w.Write(LS.Tr.Do("Select user", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] {
                }));
            __w.Write("\', function (data) {\r\n            data = $.parseJSON(data);\r\n            if (data.Error) {\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            }\r\n            else {\r\n                for(var i = 0; i < data.AddedRows.length; i++) {\r\n                    \r\n                    ");
            if (LS.User.Current().IsInRole(Permission.DB_VIEW))
            {
                // Same DB_VIEW test as the single user dialog: domain at index 2 and username at
                // index 4, with the ".."/"Unauthenticated" pair falling back to a span.
                __w.Write("\r\n                        if(data.AddedRows[i][2] != \'\' && data.AddedRows[i][4] != \'\' && !(data.AddedRows[i][2] == \"..\" && data.AddedRows[i][4] == \"Unauthenticated\"))\r\n                            $(\'#selectedccclients\').append(\'<li data-id=\"\' + data.AddedRows[i][0] + \'\" style=\"position: relative;\"><table><tr><td><a href=\"#\" class=\"delccclient\">x</a></td><td><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/user.png\" width=\"16\" height=\"16\" style=\"margin-left: 3px;\" align=\"absbottom\"/></td><td><a class=\"popup\" rel=\"u||\' + data.AddedRows[i][2] + \'||\' + data.AddedRows[i][4] + \'\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("user.aspx?username=\' + data.AddedRows[i][4] + \'&userdomain=\' + data.AddedRows[i][2] + \'\" style=\"font-weight: bold;\">\' + $(\'<div/>\').text(data.AddedRows[i][1]).html() + \'</a></td></tr></table></li>\');\r\n                        else \r\n                            $(\'#selectedccclients\').append(\'<li data-id=\"\' + data.AddedRows[i][0] + \'\" style=\"position: relative;\"><table><tr><td><a href=\"#\" class=\"delccclient\">x</a></td><td><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/user.png\" width=\"16\" height=\"16\" style=\"margin-left: 3px;\" align=\"absbottom\"/></td><td><span class=\"popup clientname\" rel=\"hdu||\' + data.AddedRows[i][0] + \'\" href=\"#\">\' + $(\'<div/>\').text(data.AddedRows[i][1]).html() + \'</span></td></tr></table></li>\');\r\n                    ");
            }
            else
            {
                __w.Write("\r\n                        $(\'#selectedccclients\').append(\'<li data-id=\"\' + data.AddedRows[i][0] + \'\" style=\"position: relative;\"><table><tr><td><a href=\"#\" class=\"delccclient\">x</a></td><td><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/user.png\" width=\"16\" height=\"16\" style=\"margin-left: 3px;\" align=\"absbottom\"/></td><td><span class=\"popup clientname\" rel=\"hdu||\' + data.AddedRows[i][0] + \'\" href=\"#\">\' + $(\'<div/>\').text(data.AddedRows[i][1]).html() + \'</span></td></tr></table></li>\');\r\n                    ");
            }
            __w.Write("\r\n\r\n                    if (data.AddedRows[i][3] == \'\') CustomAlert(\'");
            __w.Write(LS.Tr.Do("Warning: One of these users has no E-mail address assigned and will not be able to receive any E-mail notifications.", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                }));
            // The missing e-mail notice is raised once per row that lacks an address. setCCClients
            // then writes the listed IDs joined by commas, for example "3,8", into #ccclients.
            __w.Write("\', \'Info\', \'info\');\r\n                }\r\n                setCCClients();\r\n            }\r\n        });\r\n    });\r\n\r\n    $(document).on(\'click\', \'.delccclient\', function(e) {\r\n        e.preventDefault();\r\n        $(this).closest(\'li\').remove();\r\n        setCCClients();\r\n    });\r\n    \r\n    function setCCClients() {\r\n        var ccc = \'\';\r\n        $(\'#selectedccclients li\').each(function() {\r\n            if(ccc != \'\') ccc += \',\';\r\n            ccc += $(this).attr(\'data-id\');\r\n        });\r\n        $(\'#ccclients\').val(ccc);\r\n    }\r\n    ");
            try {
                // Ticking Agent initiated while the user concerning is still the current user
                // opens the user dialog, so the ticket is not left on the agent themself.
                __w.Write("\r\n\r\n    $(document).on(\'change\', \'#agentinit\', function() {\r\n        if($(this).prop(\'checked\') && $(\'#clientconcerning\').val() == \'");
                __w.Write(LS.User.Current().UserId);
                // If no agent is assigned ('0'), ticking assigns the current AgentId and triggers
                // change. Unticking resets to '0' only while the agent selector is visible, so an
                // assignment made another way stays.
                __w.Write("\') $(\'#selectclient\').trigger(\'click\');\r\n        if($(this).prop(\'checked\') && $(\'#agentassign\').val() === \'0\') {\r\n            $(\'#agentassign\').val(\'");
                __w.Write(LS.User.Current().AgentId);
                __w.Write("\');\r\n            $(\'#agentassign\').trigger(\'change\');\r\n        }\r\n        else if(!$(this).prop(\'checked\') && $(\'#agentselectdiv\').css(\'display\') != \'none\') {\r\n            $(\'#agentassign\').val(\'0\');\r\n            $(\'#agentassign\').trigger(\'change\');\r\n        }\r\n    });\r\n\r\n    ");
            } catch(Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Error 5");
                throw;
            } 
            // When the type changes, the lookups written earlier drive the form.
            // Initialdescription 3 hides the description and shows the top Send button, 1 marks
            // the description required, and any other value makes it optional.
            __w.Write("\r\n\r\n    $(document).on(\'change\', \'#ttype\', function () {\r\n        if(typedescriptions[$(\'#ttype\').val()] == 3) {\r\n            $(\'#descriptiontable\').hide();\r\n            $(\'#savebtnreplace\').show();\r\n            $(\'#descriptionline\').hide();\r\n            $(\'#tdescription\').attr(\'class\', \'\');\r\n        }\r\n        else {\r\n            $(\'#descriptiontable\').show();\r\n            $(\'#descriptionline\').show();\r\n            if(typedescriptions[$(\'#ttype\').val()] == 1) $(\'#tdescription\').attr(\'class\', \'required\');\r\n            else $(\'#tdescription\').attr(\'class\', \'\');\r\n            $(\'#savebtnreplace\').hide();\r\n        }\r\n\r\n        var showExtraOptions = extraticketoptions[$(\'#ttype\').val()] === 1 || (extraticketoptions[$(\'#ttype\').val()] === 2 && \'");
            // The agent flag is written as '1' or '0' and compared as a string in the script. With
            // Extraticketoptions 2 the extra options therefore appear only for agents.
            __w.Write(LS.User.Current().IsAgent() ? 1 : 0);
            __w.Write("\' === \'1\');\r\n\r\n        if(showExtraOptions) $(\'#extraticketoptions tr\').show();\r\n        else $(\'#extraticketoptions tr\').hide();\r\n        \r\n        if(initialpriority[$(\'#ttype\').val()] == 1) $(\'#setinitialpriority\').show();\r\n        else $(\'#setinitialpriority\').hide();\r\n\r\n        if(addccusers[$(\'#ttype\').val()] != 1 && (\'");
            __w.Write(LS.User.Current().IsAgent() ? 1 : 0);
            // The CC row is hidden when the type's addccusers is not 1 and either the user is not
            // an agent or Extraticketoptions is 3. This is the same rule the server uses for the
            // first render of #addccclientrow.
            __w.Write("\' != \'1\' || extraticketoptions[$(\'#ttype\').val()] === 3)) $(\'#addccclientrow\').hide();\r\n        else $(\'#addccclientrow\').show();\r\n    });\r\n     ");
            try {
                __w.Write("\r\n    $(document).on(\'click\', \'#assigntoself\', function(e) {\r\n        e.preventDefault();\r\n        $(\'#agentassign\').val(\'");
                // Set self for assignment puts the current AgentId into #agentassign and hides the
                // selector. The markup for the chosen agent is built on the server below.
                __w.Write(LS.User.Current().AgentId);
                __w.Write("\');\r\n        $(\'#agentselectdiv\').hide();\r\n        ");
         
                // A second cache lookup for the current user. Both branches below read its fields
                // directly, with no fallback for a null result.
                Client selfUser = ClientController.GetCachedClient(LS.User.Current().UserId);
			    
                if (LS.User.Current().IsInRole(Permission.DB_VIEW))
                {
                    __w.Write("\r\n            $(\'#agentselecteddiv\').html(\'<a class=\"delassigned\" href=\"#\">x</a><img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/agent.png\" width=\"16\" height=\"16\" align=\"absbottom\" style=\"margin-left: 10px;\"/>&nbsp;<a class=\"popup\" rel=\"u||");
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(selfUser.Userdomain))));
                    __w.Write("||");
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(selfUser.Username))));
                    __w.Write("\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("user.aspx?username=");
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(selfUser.Username))));
                    __w.Write("&userdomain=");
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(selfUser.Userdomain))));
                    __w.Write("\" style=\"font-weight: bold;\">");
                    // Backslashes in the name are doubled before HTML-encoding because the markup
                    // sits inside a single-quoted script string.
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(selfUser.Name.Replace("\\", "\\\\")))));
                    __w.Write("</a>\');\r\n        ");
                }
                else
                {
                    __w.Write("\r\n            $(\'#agentselecteddiv\').html(\'<a class=\"delassigned\" href=\"#\">x</a><img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/user--arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\" style=\"margin-left: 10px;\"/>&nbsp;<span class=\"popup clientname\" rel=\"hdu||");
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(selfUser.ClientID))));
                    __w.Write("\" href=\"#\">");
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(selfUser.Name.Replace("\\", "\\\\")))));
                    __w.Write("\');\r\n        ");
                }
                __w.Write("\r\n    });\r\n\r\n    ");
            } catch(Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Error 6");
                throw;
            } 
            // Removing the assignment resets #agentassign to '0', the value the save action
            // receives when no agent is assigned, and shows the selector again.
            __w.Write("\r\n\r\n    $(document).on(\'click\', \'.delassigned\', function(e) {\r\n        e.preventDefault();\r\n        $(\'#agentassign\').val(\'0\');\r\n        $(\'#agentselecteddiv\').html(\'\');\r\n        $(\'#agentselectdiv\').show();\r\n    });\r\n\r\n    $(document).on(\'click\', \'#agentassignbtn\', function(e) {\r\n         e.preventDefault();\r\n         StandardDialog(\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=assignnewticket\', \'");
            __w.Write(LS.Tr.Do("Select agent", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] {
                }));
            // A chosen agent's ID goes into #agentassign. For DB_VIEW users the link uses username
            // at index 2 and domain at index 3; others get a span keyed by index 4.
            __w.Write("\', function(data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) {\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            }\r\n            else {\r\n                $(\'#agentselectdiv\').hide();\r\n                $(\'#agentassign\').val(data.AddedRows[0][0]);\r\n                ");
            if (LS.User.Current().IsInRole(Permission.DB_VIEW))
            {
                __w.Write("\r\n                    $(\'#agentselecteddiv\').html(\'<a class=\"delassigned\" href=\"#\">x</a><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/agent.png\" width=\"16\" height=\"16\" align=\"absbottom\" style=\"margin-left: 10px;\"/>&nbsp;<a class=\"popup\" rel=\"u||\' + data.AddedRows[0][3] + \'||\' + data.AddedRows[0][2] + \'\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("user.aspx?username=\' + data.AddedRows[0][2] + \'&userdomain=\' + data.AddedRows[0][3] + \'\" style=\"font-weight: bold;\">\' + $(\'<div/>\').text(data.AddedRows[0][1]).html() + \'</a>\');\r\n                ");
            }
            else
            {
                __w.Write("\r\n                    $(\'#agentselecteddiv\').html(\'<a class=\"delassigned\" href=\"#\">x</a><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/user--arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\" style=\"margin-left: 10px;\"/>&nbsp;<span class=\"popup clientname\" rel=\"hdu||\' + data.AddedRows[0][4] + \'\" href=\"#\">\' + $(\'<div/>\').text(data.AddedRows[0][1]).html() + \'</span>\');\r\n                ");
            }
            __w.Write("\r\n            }\r\n        }, \'");
            __w.Write(LS.Tr.Do("Assign", LS.Tr.TranslationEncoding.JAVASCRIPT_STRING, new object[0] {
                }));
            // Pressing Enter in any text input of the form is blocked, so the form is only sent
            // through the Send button handler and its checks.
            __w.Write("\');\r\n    });\r\n\r\n    $(document).on(\"keypress\", \"form#newticketfrm input[type=\'text\']\", function(e) {\r\n        if(e.which == 13) {\r\n            e.preventDefault();\r\n            return false;\r\n        }\r\n    });\r\n</script>\r\n");
        }

        /// <summary>
        /// Build method for the "helpdeskcontent" template. Like the head template, it only
        /// installs __RenderContent2 as the render delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.RenderMethod @__tempRenderMethod1 = new System.Web.UI.RenderMethod(this.@__RenderContent2);
            @__ctrl.SetRenderMethodDelegate(@__tempRenderMethod1);
        }

        /// <summary>
        /// Writes the ticket form. It holds the subject, type and priority selects, custom fields,
        /// the extra options column, the description editor area and the hidden inputs the client
        /// script fills. The initial type from ViewModel sets the starting visibility of each
        /// conditional part, with the same rules the #ttype change handler applies later, so the
        /// first render and later type changes agree.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <form id=\"newticketfrm\" name=\"newticketfrm\" class=\"frmConfigPopup\" action=\"");
            __w.Write(LS.General.PathPrefix());
            // The form posts as multipart/form-data to the savenewticket action of
            // HelpdeskActions.aspx. The script sends it with ajaxSubmit instead of a normal
            // submit, which is why the response is read as JSON.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=savenewticket\" method=\"post\" enctype=\"multipart/form-data\">\r\n        <br class=\"clear\"/>\r\n        <div style=\"margin-left: 21px;\">\r\n        <table style=\"width: 932px;\">\r\n            <tr>\r\n                <td valign=\"top\" style=\"padding-right:4px;width: 57px;\" id=\"subjecttd\"><label for=\"tsubject\">");
            __w.Write(LS.Tr.Do("Subject", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                }));
            __w.Write(":</label></td>\r\n                <td style=\"padding-left: 4px\"><input type=\"text\" id=\"tsubject\" name=\"tsubject\" style=\"width: 100%; box-sizing : border-box\" class=\"required stylish \" /></td>\r\n                <td id=\"subjecterror\"  style=\"width: 20px;vertical-align: top\"></td>\r\n            </tr>\r\n        </table>\r\n        <table style=\"margin-top: 0px;\" class=\"newtickettable\" >\r\n            <tbody>\r\n                <tr>\r\n                    <td valign=\"top\" style=\"min-width: 500px\">\r\n                        <table cellpadding=\"4\" cellspacing=\"1\" style=\"margin-left: -4px;\" id=\"newtickettable\">\r\n                            <tr>\r\n                                <td valign=\"top\" style=\"width: 47px\"><label for=\"ttype\">");
            __w.Write(LS.Tr.Do("Type", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                }));
            __w.Write(":</label></td>\r\n                                <td>\r\n                                    <select id=\"ttype\" name=\"ttype\" class=\"selectp\">\r\n                                        ");
                                         
            try
            {
                // Types are read from GetClonedCachedTicketTypes rather than the master's filtered
                // list, and only enabled types are listed.
                foreach (TicketType ticketType in TicketTypeController.GetClonedCachedTicketTypes().Values)
                {
                    if (ticketType.Enabled)	
                    {
                        // Non-agents see a type only when its ReplacementID is 0 or equals its own
                        // ID; agents see every enabled type. For example, type 7 with
                        // ReplacementID 4 is listed for agents only.
                        if(ticketType.ReplacementID == 0 || ticketType.TicketTypeID == ticketType.ReplacementID || LS.User.Current().IsAgent())
                        {
                            __w.Write("\r\n                                                <option value=\"");
                            __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(ticketType.TicketTypeID))));
                            __w.Write("\" style=\"background-image: url(");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("helpdesk/icons/");
                            __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(ticketType.Icon))));
                            __w.Write("); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\" ");
                            // The option matching the initial type is marked selected, which
                            // agrees with the script that sets #ttype to the same ID on ready.
                            if (ViewModel.InitialTicketType.TicketTypeID == ticketType.TicketTypeID) {
                                __w.Write("selected=\"selected\"");
                            } 
                            __w.Write(">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(ticketType.GetNameTranslation(LS.User.Current().Lang))));
                            __w.Write("</option>\r\n                                            ");
                        } } }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Error 7");
                throw;
            }
                                        
            __w.Write("\r\n                                    </select>\r\n                                </td>\r\n                                <td></td>\r\n                                <td style=\"visibility: hidden; color: white;\">");
            __w.Write(LS.Tr.Do("Required", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                }));
            __w.Write("</td>\r\n                            </tr>\r\n                            <tr id=\"setinitialpriority\" ");
            // The priority row starts hidden only for a non-agent whose initial type has
            // Initialpriority false, the same rule as the initialpriority lookup.
            if (!ViewModel.InitialTicketType.Initialpriority && !LS.User.Current().IsAgent()) {
                __w.Write("style=\"display: none;\"");
            } 
            __w.Write(">\r\n                                <td valign=\"top\" style=\"width: 47px\"><label for=\"tpriority\">");
            __w.Write(LS.Tr.Do("Priority", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                }));
            __w.Write(":</label></td>\r\n                                <td>\r\n                                    <select id=\"tpriority\" name=\"tpriority\" class=\"selectp\">\r\n                                        ");
                                         
            try
            {
                foreach (Priority priority in ((global::helpdesk_helpdesk)Master).priorities.Values)
                {
                    __w.Write("\r\n                                            <option value=\"");
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(priority.PriorityID))));
                    __w.Write("\" ");
                    // The (int) cast unboxes the setting, so the stored value must be a boxed int;
                    // any other type throws InvalidCastException and is logged as Error 8.
                    if ((int)((global::helpdesk_helpdesk)Master).hdSettings["defaultpriority"] == priority.PriorityID) { 
                        __w.Write("selected=\"selected\"");
                    } 
                    __w.Write(" style=\"color: ");
                    // In dark mode every priority uses the same CSS variable instead of its own
                    // colour, so the option text stays readable on the dark background.
                    __w.Write(LS.User.Current().DarkMode ? "var(--global-white-80)" : priority.Color);
                    __w.Write(";\">");
                    __w.Write(((string)(System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(priority.GetNameTranslation(LS.User.Current().Lang))))));
                    __w.Write("</option>\r\n                                        ");
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Error 8");
                throw;
            }
                                        
            __w.Write("\r\n                                    </select>\r\n                                </td>\r\n                                <td></td>\r\n                                <td>&nbsp;</td>\r\n                            </tr>\r\n                            <tr id=\"whiterow\">\r\n                                <td style=\"width: 47px\"></td>\r\n                            </tr>\r\n                            ");
                             
            try
            {
                // Runs HelpdeskActions.aspx with action getcustfields for the initial type and
                // ticket ID 0, so the custom fields of the starting type are produced by that page
                // during this render.
                Server.Execute(LS.General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getcustfields&typeid=" + 
                                ViewModel.InitialTicketType.TicketTypeID.ToString() + "&ticketid=" + 0.ToString());
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Error 9");
                throw;
            }
                            
            __w.Write("\r\n                        </table>\r\n                    </td>\r\n                    <td valign=\"top\" id=\"extraticketoptions\">\r\n                        <table cellpadding=\"4\" cellspacing=\"1\">\r\n                            ");
                             
            try
            {
                // Worked case: Extraticketoptions 1 gives true for everyone, 2 gives true only for
                // agents, and 0 or 3 give false. Every extra option row below gets display none
                // when this is false, matching the script's showExtraOptions.
                bool show = (ViewModel.InitialTicketType.Extraticketoptions == 1 || (ViewModel.InitialTicketType.Extraticketoptions == 2 && LS.User.Current().IsAgent()));

                if (LS.User.Current().IsAgent())
                { 
                    // The agent assignment row needs either Team_AssignTickets or
                    // Team_SolveAssigned, while the Set self button inside it needs
                    // Team_AssignTickets.
                    if (LS.User.Current().IsInRole(Permission.Team_AssignTickets) || LS.User.Current().IsInRole(Permission.Team_SolveAssigned))
                    { 
                        __w.Write("\r\n                                        <tr style=\"");
                        if (!show) { 
                            __w.Write("display: none;");
                        } 
                        __w.Write("\">\r\n                                            <td valign=\"top\"><label for=\"agentassign\">");
                        __w.Write(LS.Tr.Do("Assign to agent", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                            }));
                        __w.Write(":</label></td>\r\n                                            <td>\r\n                                                <div id=\"agentselecteddiv\"></div>\r\n                                                <div id=\"agentselectdiv\">\r\n                                                    <a id=\"agentassignbtn\" class=\"btn\"><img width=\"16\" height=\"16\" alt=\"\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/agent.png\" align=\"absbottom\"/>&nbsp;");
                        __w.Write(LS.Tr.Do("Select agent", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                            }));
                        __w.Write("</a>&nbsp;\r\n                                                    ");
                        if (LS.User.Current().IsInRole(Permission.Team_AssignTickets)) { 
                            __w.Write("\r\n                                                        <a id=\"assigntoself\" class=\"btn\"><img width=\"16\" height=\"16\" alt=\"\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/user--arrow.png\" align=\"absbottom\"/>&nbsp;");
                            __w.Write(LS.Tr.Do("Set self", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                                }));
                            __w.Write("</a>\r\n                                                    ");
                        } 
                        __w.Write("\r\n                                                </div>\r\n                                            </td>\r\n                                        </tr>\r\n                                    ");
                    } if(LS.User.Current().IsAgent() && LS.User.Current().IsInRole(Permission.Team_EditSubscribers)) { 
                        __w.Write("\r\n                                        <tr style=\"");
                        if (!show) { 
                            __w.Write("display: none;");
                        } 
                        __w.Write("\">\r\n                                            <td valign=\"top\"><label for=\"addsubscriber\">");
                        __w.Write(LS.Tr.Do("Add subscribers", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                            }));
                        __w.Write(":</label></td>\r\n                    \r\n                                            <td>\r\n                                                <a href=\"#\" id=\"selectsubscriber\" class=\"btn\"><img width=\"16\" height=\"16\" style=\"padding-top:0px\" align=\"absmiddle\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/layer--plus.png\">&nbsp;");
                        __w.Write(LS.Tr.Do("Subscriber", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                            }));
                        __w.Write("</a>\r\n                                                <ul id=\"selectedsubscribers\" style=\"width: 100%; margin: 0px; list-style: none; padding: 0px; margin-top: 2px;\"></ul>\r\n                                            </td>\r\n                                        </tr>\r\n                                    ");
                    }
                } 
                __w.Write("\r\n                            \r\n                            <tr style=\"");
                if (!show) { 
                    __w.Write("display: none;");
                } 
                __w.Write("\">\r\n                                <td valign=\"top\"><label>");
                __w.Write(LS.Tr.Do("Assets concerning", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                    }));
                __w.Write(":</label></td>\r\n                                <td>\r\n                                    <a href=\"#\" id=\"selectconcerning\" class=\"btn\"><img width=\"16\" height=\"16\" style=\"padding-top:0px\" align=\"absmiddle\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/block--plus.png\">&nbsp;");
                __w.Write(LS.Tr.Do("Asset", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                    }));
                __w.Write("</a>\r\n                                    <ul style=\"width: 100%; margin: 0px; list-style: none; padding: 0px; margin-top: 2px;\" id=\"selectedclientassets\">\r\n                                        ");
                // When ViewModel.Asset has rows, only the first row is listed as a preselected
                // asset. Its ID is also put into the hidden #assetsconcerning input near the end
                // of the form.
                if (ViewModel.Asset.Rows.Count > 0) {
                    __w.Write("\r\n                                            <li data-assetid=\"");
                    __w.Write(ViewModel.Asset.Rows[0]["AssetID"]);
                    __w.Write("\"><a class=\"delclientasset\" href=\"#\">x</a>&nbsp;<span><img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    // The icon name is URL-encoded because it becomes part of an image path.
                    __w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Asset.Rows[0]["AssetTypeIcon10"].ToString()));
                    __w.Write("\" width=\"10\" height=\"10\" />");
                    // Prefixes the domain and a backslash only when the domain is non-empty, the
                    // same format the script uses for assets picked in the dialog.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Asset.Rows[0]["Domain"].ToString() == "" ? "" : ViewModel.Asset.Rows[0]["Domain"].ToString() + "\\"));
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Asset.Rows[0]["AssetName"]));
                    __w.Write("</span></li>\r\n                                        ");
                }
                __w.Write("\r\n                                    </ul>\r\n                                </td>\r\n                            </tr>\r\n\r\n                            ");
                // Non-agents see the User concerning row only when the allowselectotheruser column
                // in row 0 of the application's hdsetup table is true; the cast requires that
                // column to hold a bool.
                if (LS.User.Current().IsAgent() || (bool)((DataTable)Application["hdsetup"]).Rows[0]["allowselectotheruser"]) {
                    __w.Write("\r\n                                <tr style=\"");
                    if (!show) { 
                        __w.Write("display: none;");
                    } 
                    __w.Write("\">\r\n                                    <td valign=\"top\"><label>");
                    __w.Write(LS.Tr.Do("User concerning", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                        }));
                    __w.Write(":</label></td>\r\n                                    <td>\r\n                                        <table><tbody><tr><td>\r\n                                            ");
                    // A user passed in through ViewModel.ForUser takes precedence; otherwise the
                    // current user is shown as the user concerning.
                    if (ViewModel.ForUser.Rows.Count > 0) {
                        // Uses the same link rule as the script: DB_VIEW plus a non-empty domain
                        // and username that are not the ".."/"Unauthenticated" pair. Otherwise a
                        // span carries the row's userid.
                        if (LS.User.Current().IsInRole(Permission.DB_VIEW) && ViewModel.ForUser.Rows[0]["userdomain"].ToString() != ""
                            && ViewModel.ForUser.Rows[0]["username"].ToString() != "" && !(ViewModel.ForUser.Rows[0]["username"].ToString() == "Unauthenticated"
                            && ViewModel.ForUser.Rows[0]["userdomain"].ToString() == "..")) { 
                            __w.Write("\r\n                                                   <a class=\"popup\" rel=\"u||");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ForUser.Rows[0]["userdomain"]));
                            __w.Write("||");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ForUser.Rows[0]["username"]));
                            __w.Write("\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("user.aspx?username=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.ForUser.Rows[0]["username"].ToString()));
                            __w.Write("&userdomain=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.ForUser.Rows[0]["userdomain"].ToString()));
                            __w.Write("\" style=\"font-weight: bold;\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ForUser.Rows[0]["name"]));
                            __w.Write("</a> \r\n                                                ");
                        } else { 
                            __w.Write("\r\n                                                        <span class=\"popup clientname\" rel=\"hdu||");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ForUser.Rows[0]["userid"]));
                            __w.Write("\" href=\"#\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.ForUser.Rows[0]["name"]));
                            __w.Write("</span>  \r\n                                                ");
                        }
                    } else { 
                        // For the current user, the link needs DB_VIEW and anything other than the
                        // ".."/"Unauthenticated" identity; every other case takes the span branch,
                        // which needs a user ID.
                        if (LS.User.Current().IsInRole(Permission.DB_VIEW) && !(LS.User.Current().UserName == "Unauthenticated" && LS.User.Current().UserDomain == "..")) { 
                            __w.Write("\r\n                                                   <a class=\"popup\" rel=\"u||");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().UserDomain));
                            __w.Write("||");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().UserName));
                            __w.Write("\" href=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("user.aspx?username=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(LS.User.Current().UserName));
                            __w.Write("&userdomain=");
                            __w.Write(System.Web.HttpUtility.UrlEncode(LS.User.Current().UserDomain));
                            __w.Write("\" style=\"font-weight: bold;\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().Displayname));
                            __w.Write("</a> \r\n                                                ");
                        } else {
                            // The query is parameterized with @p1 and @p2 for username and domain,
                            // and its scalar result is turned into text with ToString for the rel
                            // attribute.
                            var userid = DB.ExecuteScalar("SELECT userid FROM htblusers WHERE username = @p1 AND userdomain = @p2",
                                                        DB.NewDBParameter("@p1", LS.User.Current().UserName),
                                                        DB.NewDBParameter("@p2", LS.User.Current().UserDomain)).ToString();
                            __w.Write("\r\n                                                    <span class=\"popup clientname\" rel=\"hdu||");
                            __w.Write(userid);
                            __w.Write("\" href=\"#\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().Displayname));
                            __w.Write("</span>  \r\n                                                ");
                        }
                    }
                    __w.Write("\r\n                                        </td></tr></tbody></table>\r\n                                        <a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("helpdesk\\helpdeskactions.aspx?action=selectclient\" id=\"selectclient\" class=\"btn\"><img width=\"16\" height=\"16\" style=\"padding-top:0px\" align=\"absmiddle\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/user.png\">&nbsp;");
                    __w.Write(LS.Tr.Do("Change user", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                        }));
                    __w.Write("</a>\r\n                                        <a href=\"\" id=\"selectclient2\" class=\"btn\"><img width=\"16\" height=\"16\" style=\"padding-top:0px\" align=\"absmiddle\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/user--arrow.png\">&nbsp;");
                    __w.Write(LS.Tr.Do("Set self", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                        }));
                    __w.Write("</a>\r\n                                    </td>\r\n                                </tr>\r\n                            ");
                }
                __w.Write("\r\n                            <tr id=\"sourceRow\" style=\"");
                if (!show) { 
                    __w.Write("display: none;");
                } 
                __w.Write("\">\r\n                                <td valign=\"top\"><label>");
                __w.Write(LS.Tr.Do("Source", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                    }));
                __w.Write(":</label></td>\r\n                                <td>\r\n                                    <select id=\"sourceselect\" name=\"sourceselect\" style=\"width: 282px\" class=\"selectp\">\r\n                                        ");
                foreach (HDSource hdsource in ((global::helpdesk_helpdesk)Master).hdsource.Values)
                {
                    // Sources with ID 2 and 3 are left out of the list. The script preselects
                    // defaultsourceid on ready, so that setting should name a source that is
                    // listed.
                    if (hdsource.SourceID != 2 && hdsource.SourceID != 3) { 
                        __w.Write("\r\n                                            <option value=\"");
                        __w.Write(hdsource.SourceID);
                        __w.Write("\" style=\"background-image: url(");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("helpdesk/icons/");
                        __w.Write(System.Web.HttpUtility.UrlEncode(hdsource.Icon));
                        __w.Write("); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(hdsource.GetNameTranslation()));
                        __w.Write("</option>\r\n                                        ");
                    }
                }
                __w.Write("\r\n                                    </select>\r\n                                </td>\r\n                            </tr>\r\n                            ");
                // The Agent initiated row and the Set personal row are only rendered for agents;
                // Set personal further needs Tkt_EditSetAFT.
                if (LS.User.Current().IsAgent()) { 
                    __w.Write("\r\n                                <tr id=\"agentinitiated\" style=\"");
                    if (!show) { 
                        __w.Write("display: none;");
                    } 
                    __w.Write("\">\r\n                                    <td valign=\"top\"><label for=\"agentinit\">");
                    __w.Write(LS.Tr.Do("Agent initiated", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                        }));
                    __w.Write(":</label></td>\r\n                                    <td>\r\n                                        <input type=\"checkbox\" id=\"agentinit\" name=\"agentinit\"/>\r\n                                        &nbsp;\r\n                                        <img class=\"infoImageBalloon\" width=\"14\" height=\"14\" align=\"absbottom\" rel=\"1");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Tr.Do("If selected, the user concerning will be mailed the initial ticket description", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                        })));
                    __w.Write(".\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/unknown16.png\" style=\"cursor: help; margin-right-left: 5px; margin-top: 3px;\">\r\n                                    </td>\r\n                                    <td>\r\n                                        &nbsp;\r\n                                    </td>\r\n                                </tr>\r\n                                ");
                    if (LS.User.Current().IsInRole(Permission.Tkt_EditSetAFT)) { 
                        __w.Write("\r\n                                    <tr style=\"");
                        if (!show) { 
                            __w.Write("display: none;");
                        } 
                        __w.Write("\">\r\n                                        <td valign=\"top\"><label for=\"setpersonal\">");
                        __w.Write(LS.Tr.Do("Set personal", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                            }));
                        __w.Write(":</label></td>\r\n                                        <td>\r\n                                            <input type=\"checkbox\" id=\"setpersonal\" name=\"setpersonal\"/>\r\n                                            &nbsp;\r\n                                            <img class=\"infoImageBalloon\" width=\"14\" height=\"14\" align=\"absbottom\" rel=\"1");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Tr.Do("If selected, users will be able to see agent\'s names in E-mails", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                            })));
                        __w.Write(".\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/unknown16.png\" style=\"cursor: help; margin-right-left: 5px; margin-top: 3px;\">\r\n                                        </td>\r\n                                        <td>\r\n                                            &nbsp;\r\n                                        </td>\r\n                                    </tr>\r\n                                ");
                    } } 
                            
                // The CC row exists for agents, or when ViewModel.ClientCc is true.
                if (ViewModel.ClientCc || LS.User.Current().IsAgent()) { 
                    __w.Write("\r\n                                <tr id=\"addccclientrow\" style=\"");
                    // The row starts hidden only when the initial type lacks Addccusers and either
                    // the user is not an agent or Extraticketoptions is 3. For example, an agent
                    // with a type that has Addccusers false and Extraticketoptions 2 still sees
                    // the row.
                    if (!ViewModel.InitialTicketType.Addccusers) {
                        if(!LS.User.Current().IsAgent() || ViewModel.InitialTicketType.Extraticketoptions == 3) { 
                            __w.Write("display: none;");
                        } }
                    __w.Write("\">\r\n                                    <td valign=\"top\"><label for=\"addccclient\">");
                    __w.Write(LS.Tr.Do("Add CC user", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                        }));
                    __w.Write(":</label></td>\r\n                                    <td>\r\n                                        <a href=\"#\" id=\"selectccclient\" class=\"btn\"><img width=\"16\" height=\"16\" style=\"padding-top:0px\" align=\"absmiddle\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/users--plus.png\">&nbsp;");
                    __w.Write(LS.Tr.Do("CC User", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                        }));
                    __w.Write("</a>\r\n                                        <ul id=\"selectedccclients\" style=\"width: 100%; margin: 0px; list-style: none; padding: 0px; margin-top: 2px;\"></ul>\r\n                                    </td>\r\n                                </tr>\r\n                            ");
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Error 10");
                throw;
            }
                        
            __w.Write("\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n        </div>\r\n        ");
         
            try
            {
                __w.Write("\r\n        <div id=\"savebtnreplace\" style=\"");
                // The upper Send button is shown only when Initialdescription is 3, the case where
                // the description table and line are hidden and the lower button would not be
                // visible.
                if (ViewModel.InitialTicketType.Initialdescription != 3) { 
                    __w.Write("display: none;");
                } 
                __w.Write(" float: left; margin-left: 870px;\">\r\n            <a href=\"#\" id=\"savenewticket\" style=\"\" class=\"knop ui-button ui-widget ui-state-default ui-corner-all ui-button-text-only\"><span><img align=\"absbottom\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/mail.png\" style=\"margin-right: 2px;\" width=\"16\" height=\"16\"/>");
                __w.Write(LS.Tr.Do("Send", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                    }));
                __w.Write("</span></a>\r\n            <br class=\"clear\"/>\r\n        </div>\r\n        <br/>\r\n        <div id=\"descriptionline\" style=\" box-shadow: 1px 1px 1px rgb(233, 233, 233);margin: 15px 44px 0px 24px;border-bottom: #E1E1E1 1px solid;");
                if (ViewModel.InitialTicketType.Initialdescription == 3) { 
                    __w.Write("display: none;");
                } 
                __w.Write("\"></div>\r\n        <br class=\"clear\"/>\r\n        \r\n        <table id=\"descriptiontable\" cellpadding=\"0\" cellspacing=\"0\" class=\"newtickettable\" style=\"border-spacing: 0px; float: left; margin-bottom: 15px; ");
                if (ViewModel.InitialTicketType.Initialdescription == 3) { 
                    __w.Write("display: none;");
                } 
                __w.Write("\">\r\n            <tbody>\r\n                <tr>\r\n                    <td colspan=\"2\" id=\"descriptionError\"></td>\r\n                </tr>\r\n                <tr>\r\n                    <td><textarea id=\"tdescription\" name=\"tdescription\" style=\"width: 919px; height: 455px;\" ");
                // Initialdescription 1 marks the textarea required. The change handler later
                // replaces the class attribute, setting it to required or clearing it, when a
                // different type is picked.
                if (ViewModel.InitialTicketType.Initialdescription == 1) { 
                    __w.Write("class=\"required \"");
                } 
                __w.Write("></textarea></td>\r\n                </tr>\r\n                <tr>\r\n                    <td style=\"background-color: var(--surface-muted-input); border: 1px solid #999999; border-top: none; border-bottom-left-radius: 3px; border-bottom-right-radius: 3px;\">\r\n                        <div style=\"position: relative; width: 100%;padding: 5px 5px 10px;box-sizing: border-box;min-height: 37px;\" id=\"messageButtonContainer\">\r\n                            ");
                // The attachment controls appear only when allowattachments parses as true.
                // bool.Parse throws on any text other than True or False, which the surrounding
                // catch logs as Error 11.
                if (bool.Parse(((global::helpdesk_helpdesk)Master).hdSettings["allowattachments"].ToString()))
                {                    
                    __w.Write("\r\n                                        <div style=\"display: inline-block;height:0px;\">\r\n                                            <a id=\"ButtonBrowseOverlap\" title=\"");
                    __w.Write(LS.Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                        }));
                    __w.Write(".\" class=\"btn\" style=\"z-index: 2;margin-left:20px;\"><img alt=\"\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/icon-paperclip.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
                    __w.Write(LS.Tr.Do("Add attachment", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                        }));
                    __w.Write("</a>\r\n                                            <input type=\"file\" class=\"multi\" name=\"file\" id=\"file\" style=\"margin-top: -5px; z-index: 3; float: left;\"/>\r\n                                            <br class=\"clear\"/><br class=\"clear\"/>\r\n                                        </div>\r\n                                    ");
                } 
                // A second element with the ID savenewticket is written here. The delegated click
                // handler matches both, so either button starts the same save path.
                __w.Write("\r\n                            <div style=\"display: inline-block; vertical-align: top;\" id=\"pasteBtn\"></div>\r\n                            <a href=\"#\" id=\"savenewticket\" style=\"position: absolute; right: 10px;\" class=\"knop ui-button ui-widget ui-state-default ui-corner-all ui-button-text-only\"><span><img align=\"absbottom\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/mail.png\" style=\"margin-right: 2px;\" width=\"16\" height=\"16\"/>");
                __w.Write(LS.Tr.Do("Send", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                    }));
                __w.Write("</span></a>\r\n                        </div>\r\n                    </td>\r\n                    <td>&nbsp;</td>\r\n                </tr>\r\n            </tbody>\r\n        </table>\r\n        <br class=\"clear\"/>\r\n        \r\n        <input type=\"hidden\" id=\"assetsconcerning\" name=\"assetsconcerning\" ");
                if (ViewModel.Asset.Rows.Count > 0) {
                    __w.Write("value=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Asset.Rows[0]["AssetID"]));
                    __w.Write("\"");
                } 
                __w.Write(" />\r\n        <input type=\"hidden\" id=\"clientconcerning\" name=\"clientconcerning\" value=\"");
                // Defaults to the ForUser row's userid, or else the current UserId. This is the
                // same choice made for the visible User concerning entry, so the posted value
                // matches what is shown.
                __w.Write(ViewModel.ForUser.Rows.Count > 0 ? ViewModel.ForUser.Rows[0]["userid"] : (object)LS.User.Current().UserId);
                __w.Write("\"/>\r\n        <input type=\"hidden\" id=\"usercomputer\" name=\"usercomputer\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(((global::helpdesk_helpdesk)Master).usercomputer));
                __w.Write("\"/>\r\n        <input type=\"hidden\" id=\"userip\" name=\"userip\" value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().IP));
                // These hidden inputs carry the client-side state to the save action. The asset,
                // subscriber, CC and agent handlers fill them, and agentassign starts at "0",
                // meaning no agent.
                __w.Write("\"/>\r\n        <input type=\"hidden\" id=\"customfields\" name=\"customfields\" value=\"\"/>\r\n        <input type=\"hidden\" id=\"inlineattachments\" name=\"inlineattachments\" value=\"0\"/>\r\n        <input type=\"hidden\" id=\"templateattachments\" name=\"templateattachments\" value=\"0\"/>\r\n        <input type=\"hidden\" id=\"subscribers\" name=\"subscribers\" value=\"\"/>\r\n        <input type=\"hidden\" id=\"ccclients\" name=\"ccclients\" value=\"\"/>\r\n        <input type=\"hidden\" id=\"agentassign\" name=\"agentassign\" value=\"0\"/>\r\n        <div class=\"progress\" style=\"display: none;\">\r\n            <div class=\"waitmessage\">");
                __w.Write(LS.Tr.Do("Please wait", LS.Tr.TranslationEncoding.HTML_ENCODE, new object[0] {
                    }));
                __w.Write(" ...</div>\r\n            <div class=\"barbg\"></div>         \r\n            <div class=\"bar\"></div>\r\n            <div class=\"percent\">0%</div >\r\n        </div>\r\n    \r\n        <div id=\"status\"></div>\r\n        ");
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Error 11");
                throw;
            }
        
            // Writes the markup returned by LS.General.GetCsrfHtml inside the form, just before it
            // closes, so any fields it contains are posted along with the rest by ajaxSubmit.
            __w.Write(LS.General.GetCsrfHtml());
            __w.Write("\r\n    </form>\r\n");
        }

        /// <summary>
        /// Sets page properties and registers the two content templates. Called from
        /// FrameworkInitialize, so it runs before the page's load events.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(helpdesk_newticket_aspx @__ctrl) {
            @__ctrl.Title = "New ticket - Miletra";
            @__ctrl.MasterPageFile = "~/helpdesk/helpdesk.master";
            @__ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are turned off. The form posts to
            // HelpdeskActions.aspx rather than back to this page, so this page's postback state is
            // never read.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture runs here, before any content is rendered, so culture-dependent
            // output in the render methods uses the request's culture.
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.CompiledTemplateBuilder @__tempTemplateBuilder1 = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1));
            // The names "helpdeskhead" and "helpdeskcontent" must match the content placeholder
            // IDs in helpdesk.master; a template whose name matches no placeholder is not placed
            // anywhere.
            base.AddContentTemplate("helpdeskhead", @__tempTemplateBuilder1);
            System.Web.UI.CompiledTemplateBuilder @__tempTemplateBuilder2 = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2));
            base.AddContentTemplate("helpdeskcontent", @__tempTemplateBuilder2);
            // Literal whitespace parsed from the page outside the content blocks, added as plain
            // child controls.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base call must come first so the page is ready before the control tree and the
            // dependencies are added.
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            // Attaches the dependency list built by the constructor, so changes to any of the six
            // listed files invalidate this page.
            this.AddWrappedFileDependencies(helpdesk_newticket_aspx.@__fileDependencies);
            // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value that the runtime uses as this page type's hash code.
            return 1265740700;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Passes the request to the base Page pipeline unchanged. The override exists to
            // satisfy the IHttpHandler declaration on this class.
            base.ProcessRequest(context);
        }
    }
}
