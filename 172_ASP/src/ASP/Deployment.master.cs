/*
 * Supplies a master page nested inside ~/main.master that fills that outer page's head and main
 * regions and passes each region on to content pages. On framework initialization it registers two
 * content templates. When these run, each one creates a ContentPlaceHolder, fills it from the
 * content page's template, and installs a render delegate that takes over the region's output. The
 * head delegate sets no-cache headers and writes a stylesheet link, inline CSS, script tags and
 * client-side command-builder helpers, and then renders the placeholder. The main delegate writes
 * a left navigation frame with fixed deployment links plus one log link per ScanServers row, and
 * then renders the placeholder inside the content div.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Linq;
    using System.Data;
    using Miletra;
    using LS.CustomControls;
    
    
    /// <summary>
    /// HeadContent, MainContent and ScanServers are not declared in this class, so they come from
    /// the base type. The build methods assign the two placeholders, and the main render delegate
    /// reads ScanServers as a DataTable.
    /// </summary>
    public class deployment_deployment_master : global::deployment_Deployment {
        
        /// <summary>
        /// Holds the content page's template for the head region. __BuildControlHeadContent loads
        /// it from ContentTemplates, and it stays null when no content page supplies one.
        /// </summary>
        private System.Web.UI.ITemplate __Template_HeadContent;
        
        /// <summary>
        /// Holds the content page's template for the main region, loaded the same way. When it is
        /// null, the main placeholder is left with no children.
        /// </summary>
        private System.Web.UI.ITemplate __Template_MainContent;
        
        private static bool @__initialized;
        
        /// <summary>
        /// Sets the virtual path and registers the ContentPlaceholders
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public deployment_deployment_master() {
            // Relative URLs and paths resolved by this master are based on this path, so it must
            // match the .master file's location.
            this.AppRelativeVirtualPath = "~/deployment/Deployment.master";
            if ((global::ASP.deployment_deployment_master.@__initialized == false)) {
                global::ASP.deployment_deployment_master.@__initialized = true;
            }
            // Registers the names of the regions that content pages may target. Both match the IDs
            // given to the placeholders in the build methods below.
            ContentPlaceHolders.Add("headcontent");
            ContentPlaceHolders.Add("maincontent");
        }
        
        #region Template Properties
        /// <summary>
        /// TemplateInstance.Single means the template is instantiated once per page, so controls
        /// inside it can be reached directly rather than through repeated containers.
        /// </summary>
        [global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_HeadContent {
            get {
                return __Template_HeadContent;
            }
            set {
                __Template_HeadContent = value;
            }
        }

        [global::System.Web.UI.TemplateContainer(typeof(global::System.Web.UI.MasterPage))]
        [global::System.Web.UI.TemplateInstanceAttribute(global::System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_MainContent {
            get {
                return __Template_MainContent;
            }
            set {
                __Template_MainContent = value;
            }
        }
        #endregion

        #region Build Controls
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlHeadContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            // The field is assigned before any content is added, so HeadContent refers to the
            // placeholder even when no template exists.
            this.HeadContent = @__ctrl;
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl1 = @__ctrl;
            // Makes this master the owning template control, so paths and controls inside the
            // placeholder resolve against this page rather than the outer master.
            __ctrl1.TemplateControl = this;
            __ctrl1.ID = "HeadContent";
            // ContentTemplates is null when no content templates were supplied, and this guard
            // avoids dereferencing it in that case.
            if ((this.ContentTemplates != null)) {
                // ContentTemplates is a non-generic dictionary, so a missing key yields null here
                // rather than throwing. A null result falls through to the default-content branch.
                this.__Template_HeadContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["HeadContent"]));
            }
            if ((this.__Template_HeadContent != null)) {
                // Builds the content page's controls inside the placeholder, so they become its
                // children and render wherever the placeholder is rendered.
                this.InstantiateInContentPlaceHolder(__ctrl1, this.__Template_HeadContent);
            }
            else {
                ((System.Web.UI.IParserAccessor)(__ctrl1)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            }
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            // Runs when main.master instantiates this master's head template. The placeholder is
            // added as a child of the container, and the render delegate then replaces the
            // container's default rendering. __RenderContent1 therefore has to render that child
            // itself.
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.__BuildControlHeadContent();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl1);
            // Once the delegate is set, the container calls __RenderContent1 instead of rendering
            // its children in order. Without the explicit RenderControl call in that method, the
            // content page's head markup would be dropped.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head markup in a fixed order: cache headers, stylesheet link, inline styles,
        /// script includes, inline script, and finally the content page's head placeholder. Because
        /// the placeholder comes last, a content page's own head elements follow and can override
        /// or use everything written before them.
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    ");
            
 this.Response.CacheControl = "no-cache"; this.Response.AddHeader("Pragma", "no-cache"); this.Response.Expires = -1;

            __w.Write("\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            // Each asset URL is prefixed with PathPrefix, so the same markup works from any folder
            // depth under the application.
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/Navigation.css.aspx?");
            // The query string is the web version followed directly by "dark" when the current
            // user has dark mode on, for example "<version>dark". A different version or theme
            // gives a different URL, so each gets its own browser cache entry.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // LS.User.Current() is dereferenced directly, so rendering needs a current user object
            // to be available.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : ""));
            // Inline styles for the page body, the #contentSite content area, headings, the
            // deployment menu table, jQuery UI spinner parts and accordion parts. The left margin
            // of #contentSite is filled in from the navigation width on the next write.
            __w.Write("\" />\r\n    <style type=\"text/css\">\r\n                body {\r\n            " +
                    " \r\n                font-family: Arial, sans-serif;\r\n                font-size" +
                    ": 12px;\r\n                margin: 1px 0px 20px 0px;\r\n                min-width: " +
                    "1000px;\r\n                padding: 0;\r\n                margin: 0;\r\n        }\r\n   " +
                    "     html {\r\n             padding: 0;\r\n             margin: 0;\r\n        }\r\n    " +
                    "    \r\n        /* SITE CONTENT */\r\n        #contentSite {\r\n            position: " +
                    "static;\r\n            left: auto;\r\n            top: auto;\r\n            margin: 0px" +
                    ";\r\n            margin-left: ");
            // The content area starts 10 pixels right of the left navigation. For example, a
            // navigation width of 200 gives "margin-left: 210px".
            __w.Write(System.Web.HttpUtility.HtmlEncode((LS.General.GetNavigationLeftWidth()+10)));
            __w.Write("px;\r\n            margin-bottom: 10px;\r\n            border-top: none;\r\n            " +
                    "min-height: 575px;\r\n                         /*EDITTED*/\r\n            padding-le" +
                    "ft: 10px;\r\n            padding-bottom: 10px;\r\n            float: none;\r\n            " +
                    "width: auto;\r\n            white-space: nowrap;\r\n        }\r\n\r\n       h3 { \r\n            " +
                    "color: var(--text-primary);       \r\n            font-size: 12px;\r\n            fon" +
                    "t-weight: bold;\r\n            margin-left: -10px; \r\n\t\t\tpadding-left: 10px;     \r\n   " +
                    "         text-align: left;\r\n            width: 100%;\r\n        }\r\n\r\n        .btn img" +
                    " {\r\n            float: left;\r\n        }\r\n\r\n        #deploymentmenutable td.config" +
                    "category {\r\n            background-image: url(\"../images/topbar.png\");\r\n           " +
                    " background-repeat: repeat-x;\r\n            font-weight: bold;\r\n            padding:" +
                    " 6px;\r\n        }\r\n        #deploymentmenutable td {\r\n            font-size: 12px;" +
                    "\r\n            text-align: left;\r\n        }\r\n        \r\n        /* UI SPINNER TIME" +
                    " */\r\n\r\n\r\n\r\n        .ui-spinner {\r\n            display: inline-block;\r\n          " +
                    "  overflow: hidden;\r\n            padding: 0;\r\n            position: relative;\r\n   " +
                    "         vertical-align: middle;\r\n        }\r\n        .ui-spinner-input {\r\n         " +
                    "   background: none repeat scroll 0 0 transparent;\r\n            border: medium no" +
                    "ne;\r\n            margin: 0.2em 22px 0.2em 0.4em;\r\n            padding: 0;\r\n          " +
                    "  vertical-align: middle;\r\n        }\r\n        .ui-spinner-button {\r\n            curs" +
                    "or: default;\r\n            display: block;\r\n            font-size: 0.5em;\r\n         " +
                    "   height: 50%;\r\n            margin: 0;\r\n            overflow: hidden;\r\n            p" +
                    "adding: 0;\r\n            position: absolute;\r\n            right: 0;\r\n            tex" +
                    "t-align: center;\r\n            width: 16px;\r\n            z-index: 100;\r\n        }\r\n" +
                    "        .ui-spinner a.ui-spinner-button {\r\n            border-bottom: medium none" +
                    ";\r\n            border-right: medium none;\r\n            border-top: medium none;\r\n    " +
                    "    }\r\n        .ui-spinner-up {\r\n            top: 0;\r\n        }\r\n        .ui-spinner" +
                    "-down {\r\n            bottom: 0;\r\n        }\r\n        .ui-spinner .ui-icon-triangle-" +
                    "1-s {\r\n            background-position: -65px -16px;\r\n        }    \r\n        \r\n   " +
                    "     #deploymentmenutable .ui-accordion-header {\r\n            font-weight: normal" +
                    ";\r\n            padding: 0px;\r\n        }\r\n        \r\n        #deploymentmenutable" +
                    " .ui-accordion-header-icon {\r\n            float: left;\r\n            margin-top: 0px;" +
                    "\r\n            position: inherit;\r\n            left: 0px;\r\n            display: none" +
                    ";\r\n        }\r\n        \r\n        #deploymentmenutable .ui-accordion-content {\r\n  " +
                    "          padding: 0px;\r\n            border: none;\r\n        }\r\n        \r\n      " +
                    "  #deploymentmenutable .ui-widget-content a {\r\n            color: #0084B4;\r\n     " +
                    "   }\r\n\r\n    </style>\r\n    <script src=\"");
            // Each script is requested with the same version query string, so a new version forces
            // the browser to fetch it again.
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/globalize.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery.jeditable.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/ConfigTable.js.aspx?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery.dataTables.Tomextensions.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/JSON2.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // On ready, the script disables jQuery AJAX caching. It also shifts #navigationLeft
            // and .configheader left by the horizontal scroll, floats #contentSite when the
            // .configtable is wider than the content area minus 50, and starts the accordion.
            // createInstallCommand uses "{PackageShare}\" when the path box is empty, and adds
            // msiexec switches only for .msi or .msp paths. For example, "C:\a.msi" with install
            // and quiet checked becomes: msiexec.exe /i "C:\a.msi" /qn followed by the parameters.
            // createKillCommand builds a taskkill command, and createScriptCommand quotes the
            // script path.
            __w.Write("\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n\r\n        " +
                    "$(document).ready(function () {\r\n            $.ajaxSetup({ cache: false });\r\n    " +
                    "        var confhleft = parseInt($(\'.configheader\').css(\'left\'));\r\n\r\n\r\n\r\n        " +
                    "    $(window).scroll(function () {\r\n                $(\'#navigationLeft\').css({ \'le" +
                    "ft\': 0 - $(this).scrollLeft() });\r\n                $(\'.configheader\').css({ \'left\': " +
                    "confhleft - $(this).scrollLeft() });\r\n\r\n            });\r\n\r\n            var w = $(\"#" +
                    "contentSite\").width() - 50;\r\n            var w2 = Math.max($(\".configtable\").width(" +
                    "));\r\n            if (w < w2) $(\"#contentSite\").css(\"float\", \"left\"); //panic! let\'s" +
                    " float...\r\n\r\n            $(function () {\r\n                $(\"#accordion\").accordio" +
                    "n({\r\n                    collapsible: true\r\n                });\r\n            });\r\n " +
                    "       });\r\n\r\n        function displayMsi(srcElement, targetElement) {\r\n            " +
                    "var path = srcElement.val();\r\n            if (isMsi(path) == false) {\r\n             " +
                    "   targetElement.css(\"display\", \"none\");\r\n            } else {\r\n                " +
                    "targetElement.css(\"display\", \"table-row\");\r\n            }\r\n        }\r\n\r\n        funct" +
                    "ion createInstallCommand() {\r\n            var path = $(\'#pathTxt\').val() != \"\" ? $(" +
                    "\'#pathTxt\').val() : \"{PackageShare}\\\\\";\r\n            var msiInstallOptions = \"" +
                    "\";\r\n            var msiRestartOptions = \"\";\r\n            var parameters = \"\";\r\n   " +
                    "         var command = \"\";\r\n\r\n            if (isMsi(path) == true) {\r\n            " +
                    "    msiInstallOptions += \"msiexec.exe \";\r\n                if ($(\"#installRbtn\").pr" +
                    "op(\"checked\")) {\r\n                    msiInstallOptions += \"/i \";\r\n                " +
                    "} else if ($(\"#repairRbtn\").prop(\"checked\")) {\r\n                    msiInstallOption" +
                    "s += \"/f \";\r\n                } else if ($(\"#uninstallRbtn\").prop(\"checked\")) {\r\n    " +
                    "                msiInstallOptions += \"/x \";\r\n                }\r\n\r\n                if (" +
                    "$(\"#noRestartChk\").prop(\"checked\")) {\r\n                    msiRestartOptions += \"/" +
                    "norestart \";\r\n                }\r\n                if ($(\"#quietChk\").prop(\"checked\")) {" +
                    "\r\n                    msiRestartOptions += \"/qn \";\r\n                }\r\n          " +
                    "  }\r\n\r\n            parameters += $(\"#paramTxt\").val() + \" \";\r\n            com" +
                    "mand += msiInstallOptions + \"\\\"\" + path + \"\\\" \" + msiRestartOptions + paramete" +
                    "rs;\r\n            $(\'#installCommandTxt\').val(command);\r\n        }\r\n\r\n        funct" +
                    "ion createKillCommand() {\r\n            var processName = $(\'#processTxt\').val();" +
                    "\r\n            var parameters = \"\";\r\n            var command = \"\";\r\n\r\n          " +
                    "  if ($(\"#forceCheck\").is(\':checked\')) {\r\n                parameters += \"/f \";\r" +
                    "\n            }\r\n            if ($(\"#childKillCheck\").is(\':checked\')) {\r\n           " +
                    "     parameters += \"/t \";\r\n            }\r\n\r\n            command += \"taskkill /im" +
                    " \" + processName + \" \" + parameters;\r\n            $(\'#killCommandTxt\').val(comma" +
                    "nd);\r\n        }\r\n\r\n        function createScriptCommand() {\r\n            var path" +
                    " = $(\'#scriptPathTxt\').val() != \"\" ? $(\'#scriptPathTxt\').val() : \"{PackageShare" +
                    "}\\\\\";\r\n            var parameters = \"\";\r\n            var command = \"\";\r\n\r\n      " +
                    "      parameters += $(\"#scriptParamsTxt\").val() + \" \";\r\n            command += " +
                    "\"\\\"\" + path + \"\\\" \" + parameters;\r\n            $(\'#scriptCommandTxt\').val(co" +
                    "mmand);\r\n        }\r\n\r\n        function isMsi(path) {\r\n            var extention =" +
                    " path.substr(path.length - 4);\r\n            if (extention != \'.msi\' && extention !" +
                    "= \'.msp\') {\r\n                return false;\r\n            } else {\r\n               " +
                    " return true;\r\n            }\r\n        }\r\n\r\n        function enableField(enabled, " +
                    "targetElement) {\r\n            if (enabled) {\r\n                targetElement.attr(\'" +
                    "readonly\', false);\r\n                targetElement.removeClass(\"readOnly\");\r\n      " +
                    "      } else {\r\n                targetElement.attr(\'readonly\', true);\r\n              " +
                    "  targetElement.addClass(\"readOnly\");\r\n            }\r\n\r\n        }\r\n\r\n        //To s" +
                    "wap sections :\r\n        //                     -Set id of the section (div) to the" +
                    " text of the dropdown option you want it to belong to.\r\n        //               " +
                    "      -Set the class of the section to \"typeSection\"\r\n\r\n\r\n        function setTyp" +
                    "eForm(type, elements, subSections) {\r\n            elements.each(function () {\r\n    " +
                    "            if ($(this).attr(\"id\").toLowerCase() != type.toLowerCase()) {\r\n          " +
                    "          var input;\r\n                    if (subSections != undefined) {\r\n          " +
                    "              input = $(this).find(\":input\").filter($(\":input:not(.conditionType" +
                    "Section :input)\"));\r\n                    } else {\r\n                        input =" +
                    " $(this).find(\":input\");\r\n                    }\r\n                    input.prop(\'di" +
                    "sabled\', true);\r\n                    $(this).css(\"display\", \"none\");\r\n            " +
                    "    } else {\r\n                    if (subSections != undefined) {\r\n                   " +
                    "     $(this).find(\":input\").not(\".disabled\").not(subSections).filter($(\":input:n" +
                    "ot(.conditionTypeSection :input)\")).prop(\'disabled\', false);\r\n                    }" +
                    " else {\r\n                        $(this).find(\":input:not(.disabled)\").prop(\'disab" +
                    "led\', false);\r\n                    }\r\n\r\n                    $(this).css(\'display\'," +
                    " \'block\');\r\n                }\r\n            });\r\n        }\r\n\r\n        //To use :" +
                    "  - give parent radiobtns a name\r\n        //          - give child radiobtns a nam" +
                    "e\r\n        //          - give parent radiobtn a ref attribute with the childname as" +
                    " value\r\n\r\n        function setLinkedRadioButtons(selectedRbtn, childValue) {\r\n  " +
                    "          $.each(selectedRbtn, function () {\r\n                //clear other buttons" +
                    "\r\n                var buttonGroup = $(\"input[name=\'\" + $(this).attr(\"name\") + \"\']\");" +
                    "\r\n                $.each(buttonGroup, function () {\r\n                    var linkedEl" +
                    "ementsName = $(this).attr(\"ref\");\r\n                    $(\"[name=\'\" + linkedElements" +
                    "Name + \"\']\").prop(\'disabled\', true);\r\n                    $(\"[name=\'\" + linkedElemen" +
                    "tsName + \"\']\").addClass(\"disabled\");\r\n                    $(\"[name=\'\" + linkedElemen" +
                    "tsName + \"\']\").prop(\'checked\', false);\r\n                });\r\n\r\n                //en" +
                    "able selected btn and child\r\n                $(this).prop(\'checked\', true);\r\n       " +
                    "         var selectLinkedBtnsName = $(this).attr(\"ref\");\r\n                $(\"[name=" +
                    "\'\" + selectLinkedBtnsName + \"\']\").prop(\'disabled\', false);\r\n                $(\"[nam" +
                    "e=\'\" + selectLinkedBtnsName + \"\']\").removeClass(\"disabled\");\r\n                if " +
                    "(childValue != undefined) {\r\n                    $(\"[name=\'\" + selectLinkedBtnsName " +
                    "+ \"\'][value=\'\" + childValue + \"\']\").prop(\'checked\', true);\r\n                } else " +
                    "{\r\n                    $(\"[name=\'\" + selectLinkedBtnsName + \"\']\").eq(0).prop(\'checke" +
                    "d\', true);\r\n                }\r\n            });\r\n        }\r\n\r\n\r\n\r\n    </script>\r\n" +
                    "    ");
            
 // parameterContainer is the container filled by __BuildControlContent1. Its first child is the
 // head placeholder, because that is the only control added to it, so index 0 relies on that
 // order.
 var ssss = parameterContainer.Controls[0]; 

            __w.Write("\r\n    ");
            
 // Rendering the placeholder here puts the content page's head markup after the shared scripts,
 // inside the outer master's head region.
 ssss.RenderControl(__w); 

            __w.Write("\r\n    \r\n\r\n    \r\n\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlMainContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            // The MainContent field points at the placeholder from this point on, whether or not a
            // template is instantiated into it.
            this.MainContent = @__ctrl;
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl1 = @__ctrl;
            __ctrl1.TemplateControl = this;
            __ctrl1.ID = "MainContent";
            if ((this.ContentTemplates != null)) {
                // As in the head builder, a missing key yields null and leaves the placeholder
                // empty.
                this.__Template_MainContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["MainContent"]));
            }
            if ((this.__Template_MainContent != null)) {
                this.InstantiateInContentPlaceHolder(__ctrl1, this.__Template_MainContent);
            }
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            // Runs when main.master instantiates this master's main template. The placeholder is
            // added as the container's only child, and the delegate then renders it inside the
            // page layout.
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.__BuildControlMainContent();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl1);
            // After this call, __RenderContent2 alone decides the region's markup. It must call
            // RenderControl on the placeholder, or the content page's main content will not
            // appear.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Writes the left navigation div, then the #contentSite div with the content page's main
        /// placeholder inside it, followed by a clearing div. The placeholder is rendered within
        /// #contentSite so it picks up that element's margin and layout rules.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <div id=\"navigationLeft\" >\r\n        ");
            // Write(object) emits the object's string form, so the navigation markup is whatever
            // NavigationFrameControl produces as a string. Three fixed links are followed by one
            // link per ScanServers row. For a row "Build Server" among two rows, the link ID is
            // "Build_Serverlogs" and the text is "Build Server logs". With exactly one row the
            // text is just "Deployment logs". The link gets the "active" class when the request's
            // @ServerName matches the row case-insensitively. ASP.NET request keys are
            // case-insensitive, so the generated "@Servername" parameter matches that lookup.
            __w.Write(
                   new NavigationFrameControl{
            Text = "Deployment",
            Links = Enumerable.Concat(new List<NavigationLinkControl>
            {
                new NavigationLinkControl{ID = "installLink", Image = "package.png",                Text = "Deployment packages",    Link = LS.General.PathPrefix() + "deployment/" },
                new NavigationLinkControl{ID = "schedulesLink", Image = "clock_yellow.png",         Text = "Scheduled deployments",  Link = LS.General.PathPrefix() + "deployment/deploymentSchedules.aspx" },
                new NavigationLinkControl{ID = "sharesLink", Image = "lock.png",                     Text = "Security options",       Link = LS.General.PathPrefix() + "deployment/packageShares.aspx" },
            }, ScanServers.AsEnumerable().Select(x => new NavigationLinkControl
            {
                ID = x.Field<string>("ServerName").Replace(' ', '_') + "logs",
                CssClass = !string.IsNullOrEmpty(Request["@ServerName"]) && string.Equals(Request["@ServerName"], x.Field<string>("ServerName"), StringComparison.InvariantCultureIgnoreCase) ? "active" : string.Empty,
                Image = "serverlog.png",
                Text = ScanServers.Rows.Count == 1 ?   "Deployment logs" : x.Field<string>("ServerName") + " logs"    ,
                Link = LS.General.PathPrefix() + "Report/report.aspx?det=web50deploymentLogs&title=" + HttpUtility.UrlEncode("Deployment logs: " + x.Field<string>("ServerName"))+"&@Servername=" + HttpUtility.UrlEncode(x.Field<string>("ServerName"))
            }).ToList()).ToArray()
        });

            // Opens #contentSite, whose left margin comes from the navigation width written into
            // the inline CSS.
            __w.Write("\r\n    </div>\r\n    <div id=\"contentSite\">\r\n          \r\n    ");
            
 // As in the head renderer, the first child of the container is the placeholder added by
 // __BuildControlContent2.
 var ssss = parameterContainer.Controls[0]; 

            __w.Write("\r\n    ");
            
 // Renders the content page's main controls in place, between the opening of #contentSite and the
 // clearing div.
 ssss.RenderControl(__w); 

            __w.Write("\r\n    <div class=\"clear\"></div>    \r\n    </div>\r\n\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.deployment_deployment_master __ctrl) {
            // Setting an outer master makes this a nested master, so its templates fill regions of
            // ~/main.master rather than being rendered directly.
            __ctrl.MasterPageFile = "~/main.master";
            // Turns off view state for this master, so its controls do not save state across
            // postbacks unless a setting elsewhere overrides this.
            __ctrl.EnableViewState = false;
            // Each CompiledTemplateBuilder wraps a build method. The method runs only when the
            // template is instantiated, and it receives the container control to fill.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        #endregion
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
