using System;
using System.Collections.Generic;
using System.Linq;

namespace ASP {
    public class software_organizationoffice365_aspx : global::Software_OrganizationOffice365, System.Web.IHttpHandler {
        private static bool __initialized;
        
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public software_organizationoffice365_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Software/OrganizationOffice365.aspx";
            if ((ASP.software_organizationoffice365_aspx.@__initialized == false)) {
                dependencies = new string[6];
                dependencies[0] = "~/Software/OrganizationOffice365.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Software/Software.master";
                dependencies[4] = "~/Software/Software.master.cs";
                dependencies[5] = "~/Software/OrganizationOffice365.aspx.cs";
                ASP.software_organizationoffice365_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.software_organizationoffice365_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <title>");
            @__w.Write(System.Web.HttpUtility.HtmlEncode("Microsoft 365"));
            @__w.Write(" - ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(((Organization == null) ? "" : Organization.Displayname)));
            @__w.Write("</title>\r\n    <link href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/office365_16.png\" rel=\"icon\" type=\"image/png\" />\r\n    <style type=\"text/css\">\r\n        #contentSite {\r\n            padding-left: 1px;\r\n            margin-bottom: 0px;\r\n            padding-bottom: 0px;\r\n            min-height: 410px;\r\n        }\r\n        #organizationcontent th, #organizationcontent td {\r\n            white-space: nowrap;\r\n        }\r\n        #organizationcontent td {\r\n            vertical-align: top;\r\n        }\r\n        #organizationcontent iframe {\r\n            width: 100%;\r\n            height: 500px;\r\n            border: none;\r\n            margin-top: -15px;\r\n        }\r\n        #deleteOrganization {\r\n            margin-left: 25px;\r\n        }\r\n        #organizationtabs a {\r\n            text-decoration: none;\r\n        }\r\n        #organizationtabs > div {\r\n            cursor: pointer;\r\n        }\r\n        #organizationtabs {\r\n            height: 21px;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        $(document).on('click', '#organizationtabs  > div', function () {\r\n            var selectedTab = $(\'#organizationtabs > div.selectedtab\');\r\n\r\n            ");
            if ((LS.User.Current().DarkMode == false)) {
                @__w.Write("\r\n                selectedTab.find(\'div:first-child img\').attr(\'src\', \'");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/tabl.png\');\r\n                selectedTab.find(\'div:nth-child(2)\').css({ \'background-image\': \'url(");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/tabback.png)\' });\r\n                selectedTab.find(\'div:nth-child(3) img\').attr(\'src\', \'");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/tabr.png\');\r\n\r\n                $(this).find(\'div:first-child img\').attr(\'src\', \'");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/tablw.png\');\r\n                $(this).find(\'div:nth-child(2)\').css({ \'background-image\': \'url(");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/tabbackw.png)\' });\r\n                $(this).find(\'div:nth-child(3) img\').attr(\'src\', \'");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/tabrw.png\');\r\n            ");
            }
            else {
                @__w.Write("\r\n                selectedTab.find(\'> div\').removeClass(\'active-dark-tab\');\r\n                $(this).find(\'> div\').addClass(\'active-dark-tab\');\r\n            ");
            }
            @__w.Write("\r\n\r\n            selectedTab.attr(\'class\', \'unselectedtab\');\r\n            $(this).attr(\'class\', \'selectedtab\');\r\n\r\n            $(\'.organizationdata\').hide();\r\n            $(\'#\' + $(this).attr(\'id\') + \'Data\').show();\r\n\r\n            $(window).trigger(\'resize\');\r\n        });\r\n\r\n        $(document).on(\'click\', \'#organizationtabs  a\', function (e) {\r\n            e.preventDefault();\r\n        });\r\n\r\n        $(document).on(\'click\', \'#organizationtabs > div.selectedtab\', function (e) {\r\n            e.preventDefault();\r\n        });\r\n\r\n        $(window).resize(function() {\r\n            $(\'#organizationcontent iframe\').css(\'height\', (parseInt($(window).height()) - 155) + \'px\');\r\n        });\r\n\r\n        $(document).ready(function() {\r\n            $(\"#navigationLeft a#office365organization");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["tenantid"]));
            @__w.Write("\").addClass(\"active\");\r\n        });\r\n\r\n        $(document).on(\'click\', \'#deleteOrganization\', function () {\r\n            CustomConfirmdialog(\'Are you sure you want to remove this organization?\', function (data) {\r\n                if (data) {\r\n                    const url = \'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            @__w.Write("Software/OrganizationOffice365Actions.aspx?action=DeleteOrganization&tenantId=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["tenantid"]));
            @__w.Write("\';\r\n                    const success = () => window.location = \"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
            @__w.Write("Default.aspx\";\r\n                    const failure = (resp) => {\r\n                        if(resp && resp.status === 403 && resp.responseText) {\r\n                            var resultObject = JSON.parse(resp.responseText);\r\n\r\n                            if(resultObject && resultObject.ReturnObject && resultObject.ReturnObject.RedirectUrl) {\r\n                                window.location = resultObject.ReturnObject.RedirectUrl;\r\n                            }\r\n                        }\r\n                    };\r\n                    \r\n                    $.post(url, success).fail(failure);\r\n                }\r\n                else return false;\r\n            });\r\n        });\r\n    </script>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            if (String.IsNullOrEmpty(Request["tenantid"])) {
                @__w.Write("\r\n        <table style=\"margin-left: 10px; margin-top: 0px; float: left; font-weight: bold;\">\r\n            <tr>\r\n                <td>\r\n                    <span class=\"rred\">Missing Tenant ID.</span>\r\n                </td>\r\n            </tr>\r\n        </table>     \r\n    ");
                return;
            }
            if ((LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License) as LS.License).HasAccessToFeatures() == false) {
                @__w.Write("\r\n        <div style=\"margin: 15px; float: left;\">\r\n            ");
                this.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)(LS.Enums.Feature.Office365)).ToString());
                @__w.Write("\r\n        </div>\r\n    ");
                return;
            }
            if ((Organization == null)) {
                @__w.Write("\r\n        <table style=\"margin-left: 10px; margin-top: 0px; float: left; font-weight: bold;\">\r\n            <tr>\r\n                <td>\r\n                    <span class=\"rred\">Organization not found.</span>\r\n                </td>\r\n            </tr>\r\n        </table>   \r\n    ");
                return;
            }
            @__w.Write("\r\n        <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n            <tr>\r\n                <td id=\"organizationcontent\" valign=\"top\">\r\n                    <div class=\"compback\" width=\"100%\">\r\n                        <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n                            <tr>\r\n                                <td width=\"48\">\r\n                                    <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/office365_48.png\" alt=\"\" width=\"48\" height=\"48\" hspace=\"14\" vspace=\"2\" />\r\n                                </td>\r\n                                <td>\r\n                                    <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                                        <tr>\r\n                                            <td class=\"lijntje\">\r\n                                                <span class=\"bigt\">\r\n                                                    ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Organization.Displayname));
            @__w.Write("\r\n                                                </span>\r\n                                            </td>\r\n                                        </tr>\r\n                                        <tr>\r\n                                            <td>\r\n                                                ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Organization.TenantId));
            @__w.Write("\r\n                                            </td>\r\n                                        </tr>\r\n                                    </table>\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td colspan=\"2\">\r\n                                    ");
            @__w.Write(new LS.CustomControls.LsTabsControl() { ID = "organizationtabs", Selected = "Summary", CustomStyle = "float: left;", Names = new List<string>() { "Summary", "Groups", "Licenses", "Users", "Mailboxes", "Contacts", "Active Sync Devices" }, Icons = new List<string>() { "office365_16.png", "group.png", "license.png", "user.png", "mail.png", "user-white.png", "arrow_refresh.png" }, Ids = new List<string>() { "organizationTabSummary", "organizationTabGroups", "organizationTabLicenses", "organizationTabUsers", "organizationTabMailboxes", "organizationTabContacts", "organizationTabASD" } });
            @__w.Write("\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </div>\r\n                    <br/>\r\n\r\n                    <div id=\"organizationTabSummaryData\" class=\"organizationdata\">\r\n                    <div>\r\n                        <div class=\"inline-block vertical-align-top\">\r\n                            <table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n                                <tr>\r\n                                    <td valign=\"top\">\r\n                                        <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                                            ");
            if ((String.IsNullOrEmpty(Organization.Country) == false)) {
                @__w.Write("\r\n                                                <tr>\r\n                                                    <td align=\"right\" valign=\"top\"><strong>Country:</strong>&nbsp;</td>\r\n                                                    <td align=\"left\" class=\"stippel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(Organization.Country));
                @__w.Write("</td>\r\n                                                </tr>\r\n                                            ");
            }
            if ((String.IsNullOrEmpty(Organization.CountryName) == false)) {
                @__w.Write("\r\n                                                <tr>\r\n                                                    <td align=\"right\" valign=\"top\"><strong>Country Name:</strong>&nbsp;</td>\r\n                                                    <td align=\"left\" class=\"stippel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(Organization.CountryName));
                @__w.Write("</td>\r\n                                                </tr>\r\n                                            ");
            }
            if ((String.IsNullOrEmpty(Organization.City) == false)) {
                @__w.Write("\r\n                                                <tr>\r\n                                                    <td align=\"right\" valign=\"top\"><strong>City:</strong>&nbsp;</td>\r\n                                                    <td align=\"left\" class=\"stippel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(Organization.City));
                @__w.Write("</td>\r\n                                                </tr>\r\n                                            ");
            }
            if ((Organization.PostalCode != null)) {
                @__w.Write("\r\n                                                <tr>\r\n                                                    <td align=\"right\" valign=\"top\"><strong>Postal Code:</strong>&nbsp;</td>\r\n                                                    <td align=\"left\" class=\"stippel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode((object)Organization.PostalCode));
                @__w.Write("</td>\r\n                                                </tr>\r\n                                            ");
            }
            if ((String.IsNullOrEmpty(Organization.State) == false)) {
                @__w.Write("\r\n                                                <tr>\r\n                                                    <td align=\"right\" valign=\"top\"><strong>State:</strong>&nbsp;</td>\r\n                                                    <td align=\"left\" class=\"stippel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(Organization.State));
                @__w.Write("</td>\r\n                                                </tr>\r\n                                            ");
            }
            if ((String.IsNullOrEmpty(Organization.Street) == false)) {
                @__w.Write("\r\n                                                <tr>\r\n                                                    <td align=\"right\" valign=\"top\"><strong>Street:</strong>&nbsp;</td>\r\n                                                    <td align=\"left\" class=\"stippel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(Organization.Street));
                @__w.Write("</td>\r\n                                                </tr>\r\n                                            ");
            }
            if ((String.IsNullOrEmpty(Organization.TelephoneNumber) == false)) {
                @__w.Write("\r\n                                                <tr>\r\n                                                    <td align=\"right\" valign=\"top\"><strong>Telephone Number:</strong>&nbsp;</td>\r\n                                                    <td align=\"left\" class=\"stippel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(Organization.TelephoneNumber));
                @__w.Write("</td>\r\n                                                </tr>\r\n                                            ");
            }
            if ((Organization.DirSyncEnabled != null)) {
                @__w.Write("\r\n                                                <tr>\r\n                                                    <td align=\"right\" valign=\"top\"><strong>Directory Sync:</strong>&nbsp;</td>\r\n                                                    <td align=\"left\" class=\"stippel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((Organization.DirSyncEnabled.Value == true) ? "Enabled" : "Disabled")));
                @__w.Write("</td>\r\n                                                </tr>\r\n                                            ");
            }
            if ((Organization.CompanyLastDirSyncTime != null)) {
                @__w.Write("\r\n                                                <tr>\r\n                                                    <td align=\"right\" valign=\"top\"><strong>Last Directory Sync:</strong>&nbsp;</td>\r\n                                                    <td align=\"left\" class=\"stippel\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(Organization.CompanyLastDirSyncTime.Value.ToString(LS.User.Current().DateTimeFormat)));
                @__w.Write("</td>\r\n                                                </tr>\r\n                                            ");
            }
            @__w.Write("\r\n                                            <tr>\r\n                                                <td align=\"right\" valign=\"top\"><strong>Last Scanned:</strong>&nbsp;</td>\r\n                                                <td align=\"left\" class=\"stippel\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Organization.LastScan.ToString(LS.User.Current().DateTimeFormat)));
            @__w.Write("</td>\r\n                                            </tr>\r\n                                        </table>\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                            </div>\r\n                            ");
            if (LS.User.Current().IsInRole(LS.Enums.Permission.DeleteAssets)) {
                @__w.Write("\r\n                            <div class=\"inline-block\">\r\n                                <a href=\"#\" id=\"deleteOrganization\" class=\"btn\">\r\n                                    <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" width=\"14\" height=\"14\" style=\"margin-right: 5px; vertical-align: middle\"/>\r\n                                    <span style=\"vertical-align: middle\">Delete Organisation</span>\r\n                                </a>\r\n                            </div>\r\n                            ");
            }
            @__w.Write("\r\n                        </div>\r\n                        <br />\r\n\r\n                        <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\">\r\n                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/administrator.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;Global Administrators (");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Organization.Administrators.Count));
            @__w.Write(")\r\n                        </div>\r\n                        <div>\r\n                            ");
            if ((Organization.Administrators.Count > 0)) {
                @__w.Write("\r\n                                <table width=\"100%\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\r\n                                    <thead>\r\n                                        <th class=\"tblcell\" valign=\"middle\" align=\"left\" style=\"width: 10px;\">&nbsp;</th>\r\n                                        <th class=\"tblcell\" valign=\"middle\" align=\"left\">Name</th>\r\n                                        <th class=\"tblcell\" valign=\"middle\" align=\"left\">Is Licensed</th>\r\n                                        <th class=\"tblcell\" valign=\"middle\" align=\"left\">Email Address</th>\r\n                                        <th width=\"100%\" class=\"tblcell\">&nbsp;</th>\r\n                                    </thead>\r\n                                    <tbody>\r\n                                        ");
                int i = 0;
                foreach (LS.Models.Office365.Office365Administrator admin in Organization.Administrators) {
                    @__w.Write("\r\n                                            <tr ");
                    if ((((i = (i + 1)) % 2) 
                                != 0)) {
                        @__w.Write("class=\"ne\"");
                    }
                    @__w.Write(">\r\n                                                <td class=\"lef\">\r\n                                                    <img alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/administrator.png\" width=\"10\" height=\"10\"/>\r\n                                                </td>\r\n                                                <td class=\"lef\">\r\n                                                    ");
                    if ((!String.IsNullOrEmpty(admin.Userdomain) 
                                && !String.IsNullOrEmpty(admin.Username))) {
                        @__w.Write("\r\n                                                        <a href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("User.aspx?username=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(admin.Username));
                        @__w.Write("&userdomain=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(admin.Userdomain));
                        @__w.Write("\" class=\"popup\" rel=\"u||");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(admin.Userdomain));
                        @__w.Write("||");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(admin.Username));
                        @__w.Write("\" style=\"color: var(--text-link);\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(admin.DisplayName));
                        @__w.Write("</a>\r\n                                                    ");
                    }
                    else {
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(admin.DisplayName));
                        @__w.Write("\r\n                                                    ");
                    }
                    @__w.Write("\r\n                                                </td>\r\n                                                <td class=\"lef\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(((admin.IsLicensed == true) ? "yes" : "no")));
                    @__w.Write("</td>\r\n                                                <td class=\"lef\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(admin.Mail));
                    @__w.Write("</td>\r\n                                                <td width=\"100%\" class=\"lef\">&nbsp;</td>\r\n                                            </tr>\r\n                                        ");
                }
                @__w.Write("\r\n                                    </tbody>\r\n                                </table>\r\n                            ");
            }
            else {
                @__w.Write("\r\n                                <span style=\"padding-left: 5px;\">No global administrators found.</span>\r\n                            ");
            }
            @__w.Write("\r\n                        </div>\r\n                        <br/>\r\n                        \r\n                        <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\">\r\n                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/domain.gif\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;Domains (");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Organization.Domains.Count));
            @__w.Write(")\r\n                        </div>\r\n                        <div>\r\n                            ");
            if ((Organization.Domains.Count > 0)) {
                @__w.Write("\r\n                                <table width=\"100%\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\r\n                                    <thead>\r\n                                        <th class=\"tblcell\" valign=\"middle\" align=\"left\" style=\"width: 10px;\">&nbsp;</th>\r\n                                        <th class=\"tblcell\" valign=\"middle\" align=\"left\">Domain Name</th>\r\n                                        <th class=\"tblcell\" valign=\"middle\" align=\"left\">Authentication Type</th>\r\n                                        <th class=\"tblcell\" valign=\"middle\" align=\"left\">Is Admin Managed</th>\r\n                                        <th class=\"tblcell\" valign=\"middle\" align=\"left\">Is Default</th>\r\n                                        <th class=\"tblcell\" valign=\"middle\" align=\"left\">Is Initial</th>\r\n                                        <th class=\"tblcell\" valign=\"middle\" align=\"left\">Is Root</th>\r\n                                        <th class=\"tblcell\" valign=\"middle\" align=\"left\">Is Verified</th>\r\n                                        <th class=\"tblcell\" valign=\"middle\" align=\"left\">Supported Services</th>\r\n                                        <th width=\"100%\" class=\"tblcell\">&nbsp;</th>\r\n                                    </thead>\r\n                                    <tbody>\r\n                                        ");
                int j = 0;
                foreach (LS.Models.Office365.Office365Domain d in Organization.Domains) {
                    @__w.Write("\r\n                                            <tr ");
                    if ((((j = (j + 1)) % 2) 
                                != 0)) {
                        @__w.Write("class=\"ne\"");
                    }
                    @__w.Write(">\r\n                                                <td class=\"lef\" style=\"white-space: nowrap;\">\r\n                                                    <img alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/domain.gif\" width=\"10\" height=\"10\"/>\r\n                                                </td>\r\n                                                <td class=\"lef\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(d.DomainName));
                    @__w.Write("</td>\r\n                                                <td class=\"lef\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(d.AuthenticationType));
                    @__w.Write("</td>\r\n                                                <td class=\"lef\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(((d.IsAdminManaged.HasValue == false 
                                    || (d.IsAdminManaged.Value == false)) 
                                    ? "no" 
                                    : "yes")));
                    @__w.Write("</td>\r\n                                                <td class=\"lef\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(((d.IsDefault.HasValue == false 
                                    || (d.IsDefault.Value == false)) 
                                    ? "no" 
                                    : "yes")));
                    @__w.Write("</td>\r\n                                                <td class=\"lef\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(((d.IsInitial.HasValue == false 
                                    || (d.IsInitial.Value == false)) 
                                    ? "no" 
                                    : "yes")));
                    @__w.Write("</td>\r\n                                                <td class=\"lef\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(((d.IsRoot.HasValue == false 
                                    || (d.IsRoot.Value == false)) 
                                    ? "no" 
                                    : "yes")));
                    @__w.Write("</td>\r\n                                                <td class=\"lef\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(((d.IsVerified.HasValue == false 
                                    || (d.IsVerified.Value == false)) 
                                    ? "no" 
                                    : "yes")));
                    @__w.Write("</td>\r\n                                                <td class=\"lef\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(d.SupportedServices));
                    @__w.Write("</td>\r\n                                                <td width=\"100%\" class=\"lef\">&nbsp;</td>\r\n                                            </tr>\r\n                                        ");
                }
                @__w.Write("\r\n                                    </tbody>\r\n                                </table>\r\n                            ");
            }
            else {
                @__w.Write("\r\n                            <span style=\"padding-left: 5px;\">No domains found.</span>   \r\n                            ");
            }
            @__w.Write("\r\n                        </div>\r\n                        <br/>\r\n                        \r\n                    ");
            List<LS.Models.Office365.Office365User> usersWithStrongPasswordEnforcementDisabled = Organization.Users.Where(x => x.PasswordPolicies == "DisableStrongPassword").ToList();
            @__w.Write("\r\n                        <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\">\r\n                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/user.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;Users With Strong Password Enforcement Disabled (");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(usersWithStrongPasswordEnforcementDisabled.Count));
            @__w.Write(")\r\n                        </div>\r\n                        <div>\r\n                            ");
            if ((usersWithStrongPasswordEnforcementDisabled.Count > 0)) {
                @__w.Write("\r\n                                <table width=\"100%\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\r\n                                    <thead>\r\n                                        <th class=\"tblcell\" valign=\"middle\" align=\"left\" style=\"width: 10px;\">&nbsp;</th>\r\n                                        <th class=\"tblcell\" valign=\"middle\" align=\"left\">Display Name</th>\r\n                                        <th class=\"tblcell\" valign=\"middle\" align=\"left\">User Principal Name</th>\r\n                                        <th width=\"100%\" class=\"tblcell\">&nbsp;</th>\r\n                                    </thead>\r\n                                    <tbody>\r\n                                        ");
                int k = 0;
                foreach (LS.Models.Office365.Office365User u in usersWithStrongPasswordEnforcementDisabled) {
                    @__w.Write("\r\n                                            <tr ");
                    if ((((k = (k + 1)) % 2) 
                                != 0)) {
                        @__w.Write("class=\"ne\"");
                    }
                    @__w.Write(">\r\n                                                <td class=\"lef\">\r\n                                                    <img alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/user.png\" width=\"10\" height=\"10\"/>\r\n                                                </td>\r\n                                                <td class=\"lef\">\r\n                                                    ");
                    if ((!String.IsNullOrEmpty(u.Userdomain) 
                                && !String.IsNullOrEmpty(u.Username))) {
                        @__w.Write("\r\n                                                        <a href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("User.aspx?username=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(u.Username));
                        @__w.Write("&userdomain=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(u.Userdomain));
                        @__w.Write("\" class=\"popup\" rel=\"u||");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(u.Userdomain));
                        @__w.Write("||");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(u.Username));
                        @__w.Write(" || ");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(u.UserPrincipalName));
                        @__w.Write("\" style=\"color: var(--text-link);\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(u.DisplayName));
                        @__w.Write("</a>\r\n                                                    ");
                    }
                    else {
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(u.DisplayName));
                        @__w.Write("\r\n                                                    ");
                    }
                    @__w.Write("\r\n                                                </td>\r\n                                                <td class=\"lef\" >");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(u.UserPrincipalName));
                    @__w.Write("</td>\r\n                                                <td width=\"100%\" class=\"lef\">&nbsp;</td>\r\n                                            </tr>\r\n                                        ");
                }
                @__w.Write("\r\n                                    </tbody>\r\n                                </table>\r\n                            ");
            }
            else {
                @__w.Write("\r\n                            <span style=\"padding-left: 5px;\">No users with strong password enforcement disabled found.</span>\r\n                            ");
            }
            @__w.Write("\r\n                        </div>\r\n                        <br/>\r\n                    </div>\r\n                    \r\n                    <div id=\"organizationTabGroupsData\" class=\"organizationdata\" style=\"display: none;\">\r\n                        <iframe src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("ReportInsert.aspx?det=web50Office365TenantGroups&@tenantid=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Organization.TenantId.ToString()));
            @__w.Write("&title=Groups\"></iframe>\r\n                    </div>\r\n                    \r\n                    <div id=\"organizationTabLicensesData\" class=\"organizationdata\" style=\"display: none;\">\r\n                        <iframe src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("ReportInsert.aspx?det=web50Office365TenantLicenses&@tenantid=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Organization.TenantId.ToString()));
            @__w.Write("&title=Licenses\"></iframe>\r\n                    </div>\r\n                    \r\n                    <div id=\"organizationTabUsersData\" class=\"organizationdata\" style=\"display: none;\">\r\n                        <iframe src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("ReportInsert.aspx?det=web50Office365TenantUsers&@tenantid=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Organization.TenantId.ToString()));
            @__w.Write("&title=Users\"></iframe>\r\n                    </div>\r\n                    \r\n                    <div id=\"organizationTabMailboxesData\" class=\"organizationdata\" style=\"display: none;\">\r\n                        <iframe src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("ReportInsert.aspx?det=web50Office365TenantMailboxes&@tenantid=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Organization.TenantId.ToString()));
            @__w.Write("&title=Mailboxes\"></iframe>\r\n                    </div>\r\n                    \r\n                    <div id=\"organizationTabContactsData\" class=\"organizationdata\" style=\"display: none;\">\r\n                        <iframe src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("ReportInsert.aspx?det=web50Office365TenantContacts&@tenantid=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Organization.TenantId.ToString()));
            @__w.Write("&title=Contacts\"></iframe>\r\n                    </div>\r\n                    \r\n                    <div id=\"organizationTabASDData\" class=\"organizationdata\" style=\"display: none;\">\r\n                        <iframe src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("ReportInsert.aspx?det=web50Office365TenantActiveSyncDevices&@tenantid=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Organization.TenantId.ToString()));
            @__w.Write("&title=Active%20Sync%20Devices\"></iframe>\r\n                    </div>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    ");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.software_organizationoffice365_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/Software/Software.master";
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.software_organizationoffice365_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1072715558;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
