/*
 * Defines the two ticket-transfer configuration page handlers and a factory that creates them.
 * Each page class builds its list of source-file dependencies once, on its first construction,
 * into static fields. FrameworkInitialize then applies the page settings, attaches those
 * dependencies and turns on request-input validation. The import page uses a master page and
 * registers two content templates. Their render delegates write the head block (styles plus a
 * jQuery upload script) and the main form straight to the output writer. Warning 1591 (missing XML
 * doc comment) is suppressed for the whole file and restored after the factory.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// Handler for TicketTransferActions.aspx. It inherits Page_Load, with its permission check,
    /// from its base class. Its own control tree only sets encoding, view state and
    /// event-validation options, so it adds no markup.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class configuration_tickettransfer_tickettransferactions_aspx : global::configuration_TicketTransfer_TicketTransferActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of this class: once true, later constructions skip rebuilding
        /// the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped form of the .aspx and .aspx.cs paths, built by the first constructor and reused
        /// by FrameworkInitialize on every instance.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public configuration_tickettransfer_tickettransferactions_aspx()  {
            this.AppRelativeVirtualPath = "~/configuration/TicketTransfer/TicketTransferActions.aspx";
            // The flag is checked and set only here, so the array is allocated and wrapped on the
            // first construction only.
            if ((ASP.configuration_tickettransfer_tickettransferactions_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/configuration/TicketTransfer/TicketTransferActions.aspx";
                dependencies[1] = "~/configuration/TicketTransfer/TicketTransferActions.aspx.cs";
                // GetWrappedFileDependencies turns the virtual paths into the object that
                // AddWrappedFileDependencies later accepts. The flag is set only after this
                // succeeds, so a throw here leaves it false and the next construction tries again.
                ASP.configuration_tickettransfer_tickettransferactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.configuration_tickettransfer_tickettransferactions_aspx.@__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void @__BuildControlTree(ASP.configuration_tickettransfer_tickettransferactions_aspx @__ctrl) {
            // Responses are written as UTF-8. With view state and event validation off, no
            // view-state field is emitted and posted values are not checked against registered
            // ones.
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is set up after the page options and before any content is built.
            this.InitializeCulture();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected override void FrameworkInitialize() {
            // Order matters: the base setup runs first, then this page's options, then the
            // dependencies from the static field, then input validation.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.configuration_tickettransfer_tickettransferactions_aspx.@__fileDependencies);
            // ValidateInput marks the Form, QueryString and Cookies collections so that they are
            // checked for potentially dangerous input when they are read later in the request.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override int GetTypeHashCode() {
            // A fixed per-type constant. The import page returns a different value, so the two
            // page types are told apart.
            return 5381;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Only forwards to the base page pipeline, which runs Page_Load and rendering.
            base.ProcessRequest(context);
        }
    }
}

namespace ASP {
    
    
    /// <summary>
    /// Handler for TicketTransfer.aspx, the ticket import screen. It renders inside Config.master,
    /// and main.master also appears in its dependencies. Its output comes entirely from the two
    /// render delegates registered in __BuildControlTree.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class configuration_tickettransfer_tickettransfer_aspx : global::configuration_TicketTransfer_TicketTransfer, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public configuration_tickettransfer_tickettransfer_aspx()  {
            this.AppRelativeVirtualPath = "~/configuration/TicketTransfer/TicketTransfer.aspx";
            if ((ASP.configuration_tickettransfer_tickettransfer_aspx.@__initialized == false)) {
                string[] dependencies;
                // Six entries: the page and its .cs, plus Config.master and main.master with their
                // .cs files. A change to any of them is tracked as a dependency of this page.
                dependencies = new string[6];
                dependencies[0] = "~/configuration/TicketTransfer/TicketTransfer.aspx";
                dependencies[1] = "~/configuration/TicketTransfer/TicketTransfer.aspx.cs";
                dependencies[2] = "~/configuration/Config.master";
                dependencies[3] = "~/configuration/Config.master.cs";
                dependencies[4] = "~/main.master";
                dependencies[5] = "~/main.master.cs";
                ASP.configuration_tickettransfer_tickettransfer_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.configuration_tickettransfer_tickettransfer_aspx.@__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // With a render delegate set, the head placeholder's output comes from
            // __RenderContent1 rather than from child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Head script: choosing a file stores the FileList, sets ready and enables #importBtn.
            // Clicking posts only the first file as form field importFile. Before the request,
            // ready is cleared and the button is disabled, so a second click does nothing until a
            // new file is chosen. processData and contentType are false so that jQuery sends the
            // FormData as multipart as-is.
            @__w.Write("\r\n        <title>Import Tickets | Configuration</title>\r\n    <style>\r\n         .standardTable tr:nth-child(even) {\r\n             background: none repeat scroll 0 0 var(--global-neutral-10);\r\n         }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n            var importFile;\r\n            var ready = false;\r\n            \r\n            $(document).ready(function() {\r\n                $(\"#navigationLeft a#tickettransfer\").addClass(\"active\");\r\n            });\r\n\r\n            $(document).on('change', '#importFileInput', function (event) {\r\n                importFile = event.target.files;\r\n                ready = true;\r\n                $('#importBtn').removeClass('disabled');\r\n            });\r\n\r\n            $(document).on('click', \"#importBtn\", function () {\r\n                if (ready) {\r\n                    var data = new FormData();\r\n                    data.append(\"importFile\", importFile[0]);\r\n                    $('#frfileupload').contents().find('#loading').css(\"visibility\", \"visible\");\r\n                    ready = false;\r\n                    $('#importBtn').addClass('disabled');\r\n\r\n                    $.ajax({\r\n                        url: '");
            // PathPrefix() is written between the literal chunks, so the AJAX URL and the icon
            // paths start with the same prefix as the other links on the page.
            @__w.Write(LS.General.PathPrefix());
            // The success callback first removes any earlier #errormessage span so that messages
            // do not pile up. If data.error is falsy, it shows the information icon and the
            // success count, and hides the failure count and the row-error table.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=importtickets',\r\n                        type: 'POST',\r\n                        data: data,\r\n                        cache: true,\r\n                        dataType: 'json',\r\n                        processData: false,\r\n                        contentType: false,\r\n                        beforeSend: function () {\r\n                            ready = false;\r\n                            $(\"#importInfo\").hide(\"slide\", { direction: 'up' }, 600, function () {\r\n                                $(\"#loading\").show(\"fade\");\r\n                            });\r\n                        },\r\n                        success: function (data) {\r\n                            $(\"#errormessage\").remove();\r\n                            if (!data.error) {\r\n                                $(\"#messageIcon\").attr(\"src\", \"");
            @__w.Write(LS.General.PathPrefix());
            // Error branch: shows data.message in the danger colour and the failure count. It
            // rebuilds #rowErrors from data.rowerrors (rowNumber, message), inserting both with
            // .text() so they are not parsed as HTML. With zero row errors the table is hidden.
            // After 700 ms, #loading fades out and #importInfo slides in.
            @__w.Write("images/evinformation.png\");\r\n                                $(\"#messageblock\").append($(\"<span/>\", { id: \"errormessage\", text: \"The ticket import was successful.\" }));\r\n                                $(\"#importInfo\").show(\"slide\", { direction: 'up' }, 1000);\r\n                                $(\"#successCount\").html(data.success).parent().parent().show();\r\n                                $(\"#failCount\").html(data.failure).parent().parent().hide();\r\n                                $('#rowErrors').hide();\r\n\r\n                            } else {\r\n                                $(\"#messageIcon\").attr(\"src\", \"");
            @__w.Write(LS.General.PathPrefix());
            // Both the success and error callbacks hide #loading at once, then after 1000 ms hide
            // it again if still shown and clear the file input. Because ready stays false, the
            // user must pick a file again before another import.
            @__w.Write("images/everror.png\");\r\n                                $(\"#messageblock\").append($(\"<span/>\", { id: \"errormessage\", text: data.message }).css(\"color\", \"var(--text-danger)\"));\r\n                                $(\"#successCount\").html(data.success).parent().parent().hide();\r\n                                $(\"#failCount\").html(data.failure).parent().parent().show();\r\n\r\n                                var table = $(\"#rowErrors\");\r\n                                table.find(\"tbody\").empty();\r\n\r\n                                if (data.rowerrors.length != 0) {\r\n                                    $.each(data.rowerrors, function (index, rowError) {\r\n                                        var row = $(\"<tr/>\");\r\n                                        row.append($(\"<td/>\").text(rowError.rowNumber).css(\"padding-left\", \"5px\"));\r\n                                        row.append($(\"<td/>\").text(rowError.message).css(\"color\", \"var(--text-danger)\"));\r\n                                        table.append(row);\r\n\r\n                                    });\r\n                                    table.show();\r\n                                } else {\r\n                                    table.hide();\r\n                                }\r\n                                timeout = window.setTimeout(function () {\r\n                                    $(\"#loading\").hide(\"fade\", function () {\r\n                                        $(\"#importInfo\").show(\"slide\", { direction: 'up' }, 600, function () { });\r\n                                    });\r\n                                }, 700);\r\n\r\n                            }\r\n                            $(\"#loading\").hide();\r\n                            setTimeout(function () { if ($(\"#loading\").css('display') != 'none') $(\"#loading\").hide(); resetForm(); }, 1000);\r\n                        },\r\n                        error: function (data, error) {\r\n                            $(\"#loading\").hide();\r\n                            setTimeout(function () { if ($(\"#loading\").css('display') != 'none') $(\"#loading\").hide(); resetForm(); }, 1000);\r\n                        }\r\n                    });\r\n                }\r\n            });\r\n            \r\n            function resetForm() {\r\n                resetFormElement($('#importFileInput'));\r\n            }\r\n    </script>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void @__BuildControlContent(System.Web.UI.Control @__ctrl) {
            // Same delegate approach for the MainContent placeholder, rendered by __RenderContent.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent));
        }
        
        private void @__RenderContent(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            // The config bar control is passed to Write(object), so the text it writes is whatever
            // its string form produces.
            @__w.Write(new LS.CustomControls.LsConfigBarControl { Title = "Import Tickets", Top = true}
);
            @__w.Write("\r\n            <div>\r\n                <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            // Link to the downloadable import template, under the same path prefix as the rest of
            // the page.
            @__w.Write("templates\\ImportTickets.xlsx\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/page_excel.png\"/> Download Import Template</a>\r\n            </div>\r\n            <div class=\"lijntje\" style=\"margin: 15px 0; width: 615px\"></div>\r\n            <div class=\"yellowmessage\" style=\"width:600px;\">\r\n                <table>\r\n                    <tr>\r\n                        <td valign=\"top\"><img style=\"width: 16px; height: 16px;\" alt=\"\" align=\"absbottom\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lightbulb.png\" /></td>\r\n                        <td valign=\"top\">\r\n                            Consecutive rows with the same value for the OLD_TICKET_ID column will be imported as notes of a single ticket.\r\n                            <br /><br />\r\n                            The date format used in your .CSV must be the same one configured in the upper right corner of the web console, followed by the time. If your date format is ");
            // The user's date format is shown with single quotes stripped, because quotes in a
            // .NET format string only mark literal text. The result is HTML-encoded because it is
            // user data.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DateFormat.Replace("\'", "")));
            @__w.Write(" for instance, a correct date entry would be ");
            // The sample entry formats the current time with the user's format plus " hh:mm". hh
            // is the 12-hour clock without an AM/PM marker, so 14:30 appears as 02:30.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.DateTime.Now.ToString(LS.User.Current().DateFormat + " hh:mm")));
            @__w.Write(".\r\n                            <br /><br />\r\n                            Users and agents can be added using either their domain + username combination or e-mail address.\r\n                            <br /><br />\r\n                            If your tickets have CC users, submit their e-mail addresses in the CCUsers column, separating multiple users with '|'.\r\n                            <br /><br />\r\n                            If you've set up more custom fields for your tickets than indicated in the import template, add each field as a column at the end of the template's column list. Make sure to use the exact field name as configured under Configuration\\Ticket Content in the web console.\r\n                            <br /><br />\r\n                            If your tickets have attached files, place these files in the following website folder prior to importing your .CSV: ");
            // The physical application root is HTML-encoded and followed directly by the literal
            // helpdesk\ticketimportfiles. The shown folder is the root path with that text
            // appended.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpRuntime.AppDomainAppPath));
            @__w.Write("helpdesk\\ticketimportfiles. Within your .CSV file, submit the file names in the Attachments column, separating multiple attachments with '|'.\r\n                            <br /><br />\r\n                            It is advised not to actively use the helpdesk while importing data.\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </div>\r\n            <div class=\"lijntje\" style=\"margin: 15px 0; width: 615px\"></div>\r\n            <div style=\"padding:6px; background: var(--surface-dimmed); border: 1px solid rgb(189, 189, 189); border-radius: 3px;width: 600px; margin-bottom: 15px\">\r\n                <table style=\"width: 100%\">\r\n                     <tr>\r\n                         <td style=\"vertical-align: top\"><div style=\"width:96px;background: var(--surface-modal);height: 21px;padding: 5px;border: 1px solid rgb(189, 189, 189);border-radius: 3px;\"><span style=\"position: relative; top: 3px;\">");
            // Tr.Do with DefaultHtmlEscape returns the label already escaped for HTML, so it is
            // written without further encoding.
            @__w.Write(LS.Tr.Do("File location", LS.Tr.TranslationEncoding.DefaultHtmlEscape));
            // The ids below (importFileInput, importBtn, loading, importInfo, messageblock,
            // messageIcon, successCount, failCount, rowErrors) are the ones the head script
            // queries. Renaming any of them breaks the upload flow. importBtn starts with class
            // disabled until a file is chosen.
            @__w.Write(":</span></div></td>\r\n                         <td><input type=\"file\" accept=\".csv\" id=\"importFileInput\" name=\"importFileInput\" style=\"width:470px; border: 1px solid rgb(189, 189, 189); padding: 5px; border-radius: 4px; background: var(--surface-modal);\"/></td>\r\n                     </tr>\r\n                     <tr>\r\n                         <td>&nbsp;</td>\r\n                         <td>\r\n                            <label style=\"margin-left: 15px;\">Only .CSV files are accepted.</label>\r\n                            <input style=\"float: right;\" type=\"button\" id=\"importBtn\" value=\"Import\" class=\"btn disabled\"/>\r\n                         </td>\r\n                     </tr>\r\n                </table>\r\n            </div>\r\n            <div style=\"display:none; text-align: center; vertical-align: central; margin:10px; width: 600px;\" id=\"loading\" >\r\n                <img class=\"loadingGif\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/loading.gif\" width=\"24\" height=\"24\"/>\r\n                <br class=\"clear\"/>\r\n                <span>");
            @__w.Write(LS.Tr.Do("Treating File", LS.Tr.TranslationEncoding.DefaultHtmlEscape));
            // #importInfo starts hidden and is only revealed by the upload callbacks. Its
            // #messageblock is where the script appends the #errormessage span.
            @__w.Write(" ...</span>\r\n            </div>\r\n            <div style=\"display: none\" id=\"importInfo\">\r\n                    <div id=\"messageblock\" style=\"border: 1px solid rgb(189, 189, 189); border-radius: 4px; background: var(--surface-sunken); margin-bottom: 5px; padding:10px;width: 592px;\">\r\n                        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/evinformation.png\" style=\"vertical-align: middle\" id=\"messageIcon\" width=\"16\" height=\"16\"/>\r\n                    </div>\r\n                    <div style=\"background: var(--surface-sunken); padding: 10px; border-radius: 3px; border: 1px solid rgb(189, 189, 189);width: 592px;\">\r\n                        <div style=\"background: var(--surface-raised); padding: 5px; border-radius: 3px; margin-bottom: 5px; border: 1px solid rgb(158, 158, 158); display: inline-block;\">\r\n                            <table>\r\n                            <tbody>\r\n                                <tr>\r\n                                    <td><img src=\"/images/s1.png\" width=\"10\" height=\"10\"></td>\r\n                                    <td><span>Successful Imports:</span></td>\r\n                                    <td><span id=\"successCount\"></span></td>\r\n                                </tr>\r\n                                \r\n                                <tr>\r\n                                    <td><img src=\"/images/s2.png\" width=\"10\" height=\"10\"></td>\r\n                                    <td><span>Errors:</span></td>\r\n                                    <td><span id=\"failCount\"></span></td>\r\n                                </tr>\r\n                            </tbody>\r\n                            </table>\r\n                        </div>\r\n                        <table id=\"rowErrors\" class=\"standardTable configtable\" style=\"white-space: normal; float: inherit; width: 591px;\">\r\n                            <thead>\r\n                                <tr>\r\n                                    <th style=\"width: 25px\">Row</th>\r\n                                    <th>Message</th>\r\n                                </tr>\r\n                            </thead>\r\n                            <tbody></tbody>\r\n                        </table>\r\n                    </div>    \r\n            </div>                 \r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private void @__BuildControlTree(ASP.configuration_tickettransfer_tickettransfer_aspx @__ctrl) {
            // The master page must be set here, before the content templates are added.
            // HeadContent and MainContent must match placeholder ids in Config.master for the
            // templates to be placed.
            @__ctrl.MasterPageFile = "~/configuration/Config.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Each template wraps a build method that only installs a render delegate, so the
            // content is produced at render time.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent)));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Same order as the actions page: base setup first, then the control tree with the master
        /// page, then dependencies, then input validation.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.configuration_tickettransfer_tickettransfer_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override int GetTypeHashCode() {
            // Fixed constant for this page type, distinct from the actions page's value.
            return -948902190;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Forwards to the base pipeline, where the inherited Page_Load permission check runs
            // before rendering.
            base.ProcessRequest(context);
        }
    }
}

namespace __ASP {
    
    
    #line hidden
    /// <summary>
    /// Static creators for the two page types. The private constructor means the class is never
    /// instantiated; only its static methods are used.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class FastObjectFactory_app_web_xlrdpvre {
        
        private FastObjectFactory_app_web_xlrdpvre() {
        }
        
        private static object Create_ASP_configuration_tickettransfer_tickettransferactions_aspx() {
            // If the application registered a WebObjectActivator, the page comes from that service
            // provider, so any construction logic it applies is used. Otherwise the page is
            // constructed directly.
            System.IServiceProvider activator = (System.IServiceProvider)(System.Web.HttpRuntime.WebObjectActivator);
            if ((activator != null)) {
                return activator.GetService(typeof(ASP.configuration_tickettransfer_tickettransferactions_aspx));
            }
            else {
                return new ASP.configuration_tickettransfer_tickettransferactions_aspx();
            }
        }
        
        /// <summary>
        /// Same pattern for the import page: activator first when set, otherwise plain
        /// construction.
        /// </summary>
        private static object Create_ASP_configuration_tickettransfer_tickettransfer_aspx() {
            System.IServiceProvider activator = (System.IServiceProvider)(System.Web.HttpRuntime.WebObjectActivator);
            if ((activator != null)) {
                return activator.GetService(typeof(ASP.configuration_tickettransfer_tickettransfer_aspx));
            }
            else {
                return new ASP.configuration_tickettransfer_tickettransfer_aspx();
            }
        }
    }
}

#pragma warning restore 1591
