#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// software_licenses_softwarelicenses_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.FileCodeGenerator", "17.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class software_licenses_softwarelicenses_aspx : global::Software_licenses_SoftwareLicenses, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public software_licenses_softwarelicenses_aspx() {
            string[] dependencies;
            ((global::System.Web.UI.Page)(this)).AppRelativeVirtualPath = "~/Software/licenses/SoftwareLicenses.aspx";
            if ((global::ASP.software_licenses_softwarelicenses_aspx.@__initialized == false)) {
                dependencies = new string[6];
                dependencies[0] = "~/Software/licenses/SoftwareLicenses.aspx";
                dependencies[1] = "~/Software/licenses/SoftwareLicenses.aspx.cs";
                dependencies[2] = "~/main.master";
                dependencies[3] = "~/main.master.cs";
                dependencies[4] = "~/Software/Software.master";
                dependencies[5] = "~/Software/Software.master.cs";
                global::ASP.software_licenses_softwarelicenses_aspx.@__fileDependencies = ((object)(this.GetWrappedFileDependencies(dependencies)));
                global::ASP.software_licenses_softwarelicenses_aspx.@__initialized = true;
            }
        }
        
        #line hidden
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        private void @__RenderContent1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n");
            __w.Write("<title>Software License Tracking | Software</title>\r\n");
            __w.Write("<script type=\"text/javascript\">\r\n    \r\n    window.tables = new Array();\r\n " +
                    "   $(document).ready(function () {\r\n        $(\"#navigationLeft a.licensetrackSo" +
                    "ftware\").addClass(\"active\");\r\n        $(document).off(\'click\', \'td.date\');\r\n   " +
                    "     $(document).on(\'click\', \'td.date\', function () {\r\n            var element =" +
                    " $(this);\r\n            element.find(\'label\').remove();\r\n            setTimeout(" +
                    "function () {\r\n                element.find(\'label\').remove();\r\n                " +
                    "element.find(\'input\').off(\'blur\');\r\n                element.find(\'input\').attr(\'ty" +
                    "pe\', \'text\').attr(\'id\', \'tempdatepicker\').addClass(\'datepicker\').datepicker({ da" +
                    "teFormat: \'");
            __w.Write(LS.User.Current().JDateFormat);
            __w.Write("\', onSelect: function () { element.find(\'input\').submit(); }, firstDay: \'");
            __w.Write(LS.User.Current().Firstdayofweek);
            __w.Write("\' });\r\n                element.find(\'input\').datepicker(\'show\');\r\n            }, " +
                    "50);\r\n        });\r\n        $(\"#licensedetails\").css(\"width\", ($(\"#contentSite" +
                    "\").width() - $(\".tblscroll\").width() - 30) + \"px\");\r\n\r\n        $(\'#Tab_informa" +
                    "tion a\').attr(\'href\', $(\'#Tab_information a\').attr(\'href\') + \'&id=\' + $(\'#edit" +
                    "licenses tbody tr:first-child td:nth-child(3)\').html());\r\n\r\n        window.sel" +
                    "ectedtab = -1;\r\n\r\n        //set menu act\r\n        $(\"#navigationLeft a.licensetr" +
                    "ack\").addClass(\"active\");\r\n\r\n        window.tables = MakeConfigtablesArray(\".con" +
                    "figtable\", \"LicenseActions.aspx\");\r\n\r\n        //TABS\r\n        window.tabs = $" +
                    "(\"#licensedetails\").tabs({\r\n            //var tabs = $(\"#licensedetails\").tabs(" +
                    "{\r\n            ajaxOptions: {\r\n                error: function (xhr, status, index" +
                    ", anchor) {\r\n\r\n                    //$(anchor.hash).html(\"<span class=\'error\'>e" +
                    "rror loading tab</span>\");\r\n                }\r\n            },\r\n            se" +
                    "lected: window.selectedtab,\r\n            cache: false,\r\n            spinner: \"l" +
                    "oading details...\",\r\n            select: function (event, ui) {\r\n               " +
                    " window.selectedtab = ui.index;\r\n            },\r\n            load: function (eve" +
                    "nt, ui) {\r\n                $(\".ui-tabs-hide\").empty();\n                $(window).trigger(\'resize\');\r\n            } //Clear tab after" +
                    " deselect! post form ID fix\r\n        });\r\n\r\n\r\n        //Tabs - load\r\n        $(" +
                    "document).on(\"click\", \"#editlicenses tbody tr td:not(:last-child)\", function (ev" +
                    "ent) {\r\n\r\n\r\n            $(\"#editlicenses .selectedrow\").removeClass(\"selectedrow");
            __w.Write("\");\r\n" +
                    "            $(this).parent().addClass(\"selectedrow\");\r\n" +
                    "            var id = $(this).parent().find(\"td[axis='LicenseidID']\").text();\r\n" +
                    "\r\n" +
                    "\r\n" +
                    "            $(\"#licensedetails ul li:nth-child(1) a\").prop(\"href\", \"LicenseActions.aspx?action=getinfo&id=\" + id);\r\n" +
                    "            $(\"#licensedetails ul li:nth-child(2) a\").prop(\"href\", \"LicenseActions.aspx?action=getsoftware&id=\" + id);\r\n" +
                    "            $(\"#licensedetails ul li:nth-child(3) a\").prop(\"href\", \"LicenseActions.aspx?action=getorders&id=\" + id);\r\n" +
                    "            $(\"#licensedetails ul li:nth-child(4) a\").prop(\"href\", \"LicenseActions.aspx?action=getdocs&id=\" + id);\r\n" +
                    "\r\n" +
                    "            if (window.selectedtab == -1) window.selectedtab = 0;\r\n" +
                    "\r\n" +
                    "            window.tabs.tabs(\"option\", \"active\", window.selectedtab);\r\n" +
                    "\r\n" +
                    "            window.tabs.tabs(\"load\", window.selectedtab);\r\n" +
                    "            window.tabs.tabs(\"refresh\");\r\n" +
                    "\r\n" +
                    "\r\n" +
                    "            var title = $(this).closest(\"tr\").find(\"td[axis='softwareName']\").text();\r\n" +
                    "            if ($(this).closest(\"tr\").find(\"td[axis='softwareName']\").find(\"form\").length == 1) title = $(this).closest(\"tr\").find(\"td[axis='softwareName']\").find(\"input\").val();\r\n" +
                    "\r\n" +
                    "            $(\"#licensetitle\").text(title);\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "        $(\"#licensedetails\").css(\"display\", \"\");\r\n" +
                    "\r\n" +
                    "        $(window).resize(function () {\r\n" +
                    "            $(\"#licensedetails\").css(\"width\", ($(\"#contentSite\").width() - $(\".tblscroll\").width() - 30) + \"px\");\r\n" +
                    "        });\r\n" +
                    "\r\n" +
                    "        $('#editlicenses tbody tr:first-child td:first-child').click();\r\n" +
                    "\r\n" +
                    "        $(\".addlicenses\").off(\"click\");\r\n" +
                    "        $(\".addlicenses\").on(\"click\",function (event) {\r\n" +
                    "            event.preventDefault();\r\n" +
                    "            var r = \"\";\r\n" +
                    "            StandardDialog($(this).attr('href'), \"Add license\", function (data) {\r\n" +
                    "                r = $.parseJSON(data);\r\n" +
                    "                if (r.Error) {\r\n" +
                    "                    $(\".ui-dialog-buttonpane .verror\").remove();\r\n" +
                    "                    $(\".ui-dialog-buttonpane\").append(\"<div style='float: right; margin-top:30px;' class='verror'><span class='rred' style='margin-left:-30px'>Error while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n" +
                    "                    return false;\r\n" +
                    "                } else if (r.Emsg != \"\") {\r\n" +
                    "                    CustomAlert(r.Emsg, 'Info', 'error');\r\n" +
                    "                }\r\n" +
                    "                AddtoTable(window.tables['editlicenses'], r);\r\n" +
                    "                return true;\r\n" +
                    "            }, undefined, undefined, undefined, undefined);\r\n" +
                    "\r\n" +
                    "        });\r\n" +
                    "    });\r\n" +
                    "</script>\r\n");
            __w.Write("<style type=\"text/css\">\r\n" +
                    "        \r\n" +
                    "    .ui-tabs {\r\n" +
                    "        min-height: 300px; /*FLASH TAB FIX*/\r\n" +
                    "        \r\n" +
                    "        width: 530px;\r\n" +
                    "        float: left;\r\n" +
                    "        overflow: auto;\r\n" +
                    "    }\r\n" +
                    "    .ui-tabs .configtable \r\n" +
                    "    {\r\n" +
                    "        /*table-layout: fixed;*/ /* TEST IE LAYOUT ISSUE*/\r\n" +
                    "   \r\n" +
                    "    }\r\n" +
                    "    .ui-tabs .configtable td {\r\n" +
                    "        overflow: hidden;\r\n" +
                    "        text-overflow: ellipsis;\r\n" +
                    "        white-space: nowrap;\r\n" +
                    "    }\r\n" +
                    "     .ui-tabs .configtable th \r\n" +
                    "     {\r\n" +
                    "          overflow: hidden;\r\n" +
                    "        text-overflow: ellipsis;\r\n" +
                    "        white-space: nowrap;   \r\n" +
                    "     }\r\n" +
                    "    \r\n" +
                    "    \r\n" +
                    "    #editlicenses tr td img {\r\n" +
                    "        cursor: pointer;\r\n" +
                    "    }   \r\n" +
                    "    #tbloslicenses tr td img {\r\n" +
                    "        cursor: pointer;\r\n" +
                    "    } \r\n" +
                    "    #tblsqllicenses tr td img {\r\n" +
                    "        cursor: pointer;\r\n" +
                    "    } \r\n" +
                    "    #licensetitle {\r\n" +
                    "        height: 25px;\r\n" +
                    "        margin: 0px;       \r\n" +
                    "        white-space: nowrap;\r\n" +
                    "        padding: 0px;\r\n" +
                    "    } \r\n" +
                    "    #Osdetailstitle {\r\n" +
                    "       height: 25px;\r\n" +
                    "        margin: 0px;      \r\n" +
                    "          padding: 0px; \r\n" +
                    "        white-space: nowrap;\r\n" +
                    "    }\r\n" +
                    "    .tblscroll \r\n" +
                    "    {\r\n" +
                    "        \r\n" +
                    "        margin-top: 48px;\r\n" +
                    "        height: 450px;\r\n" +
                    "         width: 306px;\r\n" +
                    "        overflow-y: scroll;\r\n" +
                    "        overflow-x: hidden;\r\n" +
                    "        float: left;        \r\n" +
                    "        border-top: 1px solid #B6B6B6;\r\n" +
                    "        border-bottom: 1px solid #B6B6B6;\r\n" +
                    "        background-repeat: no-repeat;\r\n" +
                    "   \r\n" +
                    "        \r\n" +
                    "    }\r\n" +
                    "    .tblscroll table \r\n" +
                    "    {\r\n" +
                    "       border: none;       \r\n" +
                    "       overflow: hidden;\r\n" +
                    "       table-layout: fixed;           \r\n" +
                    "    }      \r\n" +
                    "    .tblscroll table th\r\n" +
                    "    {\r\n" +
                    "        border-top: 0px;\r\n" +
                    "    }      \r\n" +
                    "        \r\n" +
                    "        .tblscroll table td\r\n" +
                    "    {        \r\n" +
                    "        overflow: hidden;\r\n" +
                    "        text-overflow: ellipsis;\r\n" +
                    "        white-space: nowrap;   \r\n" +
                    "    }\r\n" +
                    "    /*TABS*/\r\n" +
                    "    \r\n" +
                    "    .content .ui-tabs {\r\n" +
                    "        border: none;\r\n" +
                    "   \r\n" +
                    "        padding: 0px;\r\n" +
                    "    }    \r\n" +
                    "    .content .ui-tabs-panel {\r\n" +
                    "        padding: 6px;\r\n" +
                    "        overflow-y: auto;\r\n" +
                    "        height: 439px;\r\n" +
                    "        border: none;\r\n" +
                    "        border-top: 1px solid #B6B6B6;\r\n" +
                    "        border-bottom: 1px solid #B6B6B6;\r\n" +
                    "        border-bottom-right-radius: 0px;\r\n" +
                    "        border-bottom-left-radius: 0px;\r\n" +
                    "             border-bottom-left-radius: 0px;\r\n" +
                    "        border-bottom-right-radius: 0px;\r\n" +
                    "    }    \r\n" +
                    "    .content .ui-widget-header \r\n" +
                    "    {\r\n" +
                    "        background: none;\r\n" +
                    "        border: none;       \r\n" +
                    "    }\r\n" +
                    "    .content .ui-widget-header li{\r\n" +
                    "        height: 18px;\r\n" +
                    "    }\r\n" +
                    "     .content .ui-widget-header li a\r\n" +
                    "     {\r\n" +
                    "         padding: 2px;\r\n" +
                    "         padding-left: 5px;\r\n" +
                    "         padding-right: 5px;\r\n" +
                    "          height: 5px;\r\n" +
                    "         font-style: normal;\r\n" +
                    "         font-weight: normal;\r\n" +
                    "     }    \r\n" +
                    "     \r\n" +
                    "     .ui-tabs-nav li a\r\n" +
                    "     {\r\n" +
                    "        outline:none;\r\n" +
                    "     } \r\n" +
                    "     \r\n" +
                    "     .content table tr th, .content table tr td\r\n" +
                    "     {\r\n" +
                    "        white-space: nowrap;   \r\n" +
                    "     }\r\n" +
                    "     #contentSite \r\n" +
                    "     {\r\n" +
                    "        padding-left: 0px!important;\r\n" +
                    "        padding-bottom: 0px;\r\n" +
                    "        margin-bottom: 0px;\r\n" +
                    "     }\n" +
                    "     #licensedetails {\n" +
                    "         background: var(--surface-page);\r\n" +
                    "     }\r\n" +
                    "</style>\r\n" +
                    "\r\n");
        }
        
        #line default
        #line hidden
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        private void @__RenderContent2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    \r\n<div style=\"padding-left: 10px;\">\n    ");
            __w.Write((object)new LS.CustomControls.LsConfigBarControl(){
                Title = "Software License Tracking", 
                OnlineHelp = "https://docs.example/managing-licenses/managing-software-lice" +
                    "nses", 
                Top = true});
            __w.Write(" \r\n\r\n  <div class=\"content\">\r\n        \r\n        <div style=\"position: absolut" +
                    "e;margin: 0 0 0 10px;\">\r\n            <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Software/licenses/LicenseActions.aspx?action=addsoftware&to=licenses&id=-1\" ti" +
                    "tle=\"add License\" class=\"btn AddForm addlicenses\" rel=\"editlicenses\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add new L" +
                    "icense</a>&nbsp;  <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("software/licenses/licensecalc.aspx\" title=\"License report\" class=\"btn\" ><img src=" +
                    "\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/license.png\" width=\"16\" height=\"16\" />&nbsp;License report</a>\r\n        </" +
                    "div>\r\n        \r\n        <div class=\"tblscroll\">\r\n            <table id=\"editli" +
                    "censes\" width=\"290\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable editablet" +
                    "able selectable\">\r\n                        <thead>\r\n                            <" +
                    "tr>\r\n                                <th width=\"16\" ></th>\r\n                    " +
                    "            <th width=\"213\" >License name</th>\r\n                              " +
                    "  <th width=\"0\" class=\"dummy\"></th>\r\n                                <th width=\"1" +
                    "6\" ></th>\r\n                            </tr>\r\n                        </thead>" +
                    "\r\n                        <tbody>\r\n            ");
            foreach (System.Data.DataRow b in TblLicenses.Rows)
            {
                __w.Write("\r\n                <tr id=\"");
                __w.Write(b["LicenseidID"]);
                __w.Write("\">\r\n                    <td><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/license.png\"/></td>\r\n                    <td class=\"required\" axis=\"" +
                        "softwareName\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(b["softwareName"]));
                __w.Write("</td>\r\n                    <td class=\"dummy\" axis=\"LicenseidID\">");
                __w.Write(System.Web.HttpUtility.HtmlEncode(b["LicenseidID"]));
                __w.Write("</td>\r\n                    <td style=\"text-align: center;\"><a href=\"#\" rel=" +
                        "\"delLicense\" class=\"table-action-deletelink\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/delete16.png\" /></a></td>\r\n                </tr>\r\n            ");
            }
            __w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/license.png\"/></td>\r\n                    <td class=\"required\" axis=\"" +
                    "softwareName\"></td>\r\n                    <td class=\"dummy\" axis=\"LicenseidID\"" +
                    "></td>\r\n                    <td style=\"text-align: center;\"><a href=\"#\" re" +
                    "l=\"delLicense\" class=\"table-action-deletelink\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/delete16.png\" /></a></td>\r\n                </tr>\r\n\r\n                </" +
                    "tbody>\r\n                </table>\r\n          </div>      \r\n        \r\n       " +
                    "\r\n        <div id=\"licensedetails\" style=\"display: none;\" class=\"ui-tabs\">\r\n   " +
                    "          <h3 id=\"licensetitle\"></h3>\r\n            <ul>\r\n                <li i" +
                    "d=\"Tab_information\"><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Software/licenses/LicenseActions.aspx?action=getinfo\">Information</a></li>\r\n       " +
                    "         <li id=\"Tab_software\"><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Software/licenses/LicenseActions.aspx?action=getsoftware\">Software</a></li>\r\n      " +
                    "          <li id=\"Tab_orders\"><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Software/licenses/LicenseActions.aspx?action=getorders\">Orders</a></li>\r\n       " +
                    "         <li id=\"Tab_docs\"><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Software/licenses/LicenseActions.aspx?action=getorders\">Docs</a></li>\r\n          " +
                    "  </ul>\r\n        </div> \r\n\r\n    \r\n        <br  class=\"clear\"/>\r\n        \r\n " +
                    "   </div>   \r\n</div>\r\n");
        }
        
        #line default
        #line hidden
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.software_licenses_softwarelicenses_aspx @__ctrl) {
            this.MasterPageFile = "~/Software/Software.master";
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            #line 1 "C:\Projects\network scan\Software\licenses\SoftwareLicenses.aspx"

            #line default
            #line hidden
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.software_licenses_softwarelicenses_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -135212571;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
