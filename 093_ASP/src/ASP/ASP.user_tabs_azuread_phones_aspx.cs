/*
 * Renders the phone tab for one Entra ID user: a header bar with the service name and, when known,
 * the last scan attempt, then a table of business, mobile and fax numbers. Unlike the address tab,
 * the header bar and its lastuserscan span are always written, even when AzureAdUser is null; only
 * the table depends on the user. Setup matches the other tab pages: a one-time static dependency
 * list, view state off and a single render delegate.
 */
namespace ASP {
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Miletra;

    
    /// <summary>
    /// AzureAdUser is read from the User_Tabs_AzureAd_Phones base class each time it is tested
    /// during rendering.
    /// </summary>
    public class user_tabs_azuread_phones_aspx : global::User_Tabs_AzureAd_Phones, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared across instances; true once the dependency list has been stored.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Dependency list for Phones.aspx and Phones.aspx.cs, filled on first construction.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Sets the virtual path on every instance and fills the static fields only on the first
        /// construction.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public user_tabs_azuread_phones_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/User/Tabs/AzureAd/Phones.aspx";
            if ((global::ASP.user_tabs_azuread_phones_aspx.__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/User/Tabs/AzureAd/Phones.aspx";
                dependencies[1] = "~/User/Tabs/AzureAd/Phones.aspx.cs";
                global::ASP.user_tabs_azuread_phones_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.user_tabs_azuread_phones_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Disables view state, calls InitializeCulture, and hands all rendering to
        /// __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.user_tabs_azuread_phones_aspx __ctrl) {
            __ctrl.EnableViewState = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the header bar, then the phone table when there is a user, then the closing div.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

            
            #line 1 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
__w.Write("\r\n\r\n<div data-parent-id=\"");

            #line default
            #line 4 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(2));

            
            #line default
            #line 4 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
__w.Write("\" data-id=\"");

            
            #line default
            #line 4 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
// data-id is written from the integer 3 here, where the address and general tabs write 1.
__w.Write(System.Web.HttpUtility.HtmlEncode(3));

            
            #line default
            #line 4 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
__w.Write("\" class=\"userdataTab\">\r\n    <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px; margin-top: -1px;\">\r\n" +
"        <img src=\"");

            
            #line default
            #line 6 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
__w.Write(LS.General.PathPrefix());

            
            #line default
            #line 6 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
__w.Write("images/");

            
            #line default
            #line 6 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
// The icon comes from the AzureAd entry of the on-premises AD data type enum, not from the
// Exchange enum the general tab uses.
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.OnPremisesAdUserDataTypeMethods.GetIcon(LS.Enums.OnPremisesAdUserDataType.AzureAd)));

            
            #line default
            #line 6 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
__w.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;\r\n        ");

            
            #line default
            #line 7 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode("Microsoft Entra ID (Azure Active Directory)"));

            
            #line default
            #line 7 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
__w.Write(" Phone Information\r\n        <span id=\"lastuserscan\" class=\"lastuserscan\">\r\n            ");

            
            #line default
            #line 9 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"

                // The span is always emitted, but its text appears only for a non-null user whose
                // LastChanged has a value, so a null user leaves the span empty.
                if (AzureAdUser != null)
                {
                    if (AzureAdUser.LastChanged.HasValue)
                    {

            
            #line default
            #line hidden
__w.Write("\r\n                &nbsp;-&nbsp;\r\n                Last scan attempt:&nbsp;");

            
            #line 14 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
// Formats LastChanged with the current user's DateTimeFormat before encoding it.
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.LastChanged.Value.ToString(LS.User.Current().DateTimeFormat)));

            
            #line default
            #line 14 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
__w.Write("\r\n            ");

            
            #line default
            #line 15 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
 
                    }
                }

            
            #line default
            #line hidden
__w.Write("\r\n        </span>\r\n    </div>\r\n    ");

            
            #line 20 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"

        // Without a user, nothing follows the header bar except the closing div.
        if (AzureAdUser != null)
        {

            
            #line default
            #line hidden
__w.Write("\r\n        <div class=\"inline-block\">\r\n            <table width=\"100%\" border=\"0\" cel" +
"lpadding=\"2\" cellspacing=\"0\" class=\"tabTable\">\r\n                ");

            
            #line 24 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
 // Each phone field is tested on its own; a user with none of the three set gets an empty table
 // inside the inline-block div.
 if (!string.IsNullOrEmpty(AzureAdUser.BusinessPhones)){

            
            #line default
            #line hidden
__w.Write("\r\n                    <tr>\r\n                        <td width=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Bussiness Phone(s):</strong>&nbsp;</td>\r\n                        <td align=\"left\" class=\"stippel\">\r\n                            ");

            
            #line 28 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"

                                // BusinessPhones is a single comma-separated string, and each
                                // piece is encoded and followed by a line break. So "1,2" prints 1
                                // and 2 on separate lines, and spaces after a comma are kept.
                                foreach(var phone in AzureAdUser.BusinessPhones.Split(','))
                                {

            
            #line default
            #line hidden
            
            #line 30 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(phone));

            
            #line default
            #line hidden
__w.Write("\r\n                                <br/>  \r\n                            ");

            
            #line 32 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"

                                }
                            

            
            #line default
            #line hidden
__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                ");

            
            #line 36 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
	                    }
 // Mobile and fax are single values, encoded and written without splitting.
 if (!string.IsNullOrEmpty(AzureAdUser.MobilePhone) ){

            
            #line default
            #line hidden
__w.Write("\r\n                    <tr>\r\n                        <td width=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Mobile Phone:</strong>&nbsp;</td>\r\n                        <td align=\"left\" class=\"stippel\">");

            
            #line 39 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.MobilePhone));

            
            #line default
            #line hidden
__w.Write("</td>\r\n                    </tr>\r\n                ");

            
            #line 41 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
	                    }
 if (!string.IsNullOrEmpty(AzureAdUser.FaxNumber)){

            
            #line default
            #line hidden
__w.Write("\r\n                    <tr>\r\n                        <td width=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Fax Number:</strong>&nbsp;</td>\r\n                        <td align=\"left\" class=\"stippel\">");

            
            #line 44 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.FaxNumber));

            
            #line default
            #line hidden
__w.Write("</td>\r\n                    </tr>\r\n                ");

            
            #line 46 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
		} 
     

            
            #line default
            #line hidden
// Closes the phone table and its wrapper inside the user branch.
__w.Write("\r\n            </table>\r\n        </div>\r\n    ");

            
            #line 49 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Phones.aspx"
 } 
     

            
            #line default
            #line hidden
// Closes the tab's div in every case.
__w.Write("\r\n    \r\n</div>\r\n");


        }
        
        /// <summary>
        /// Base initialization runs first, then the render delegate is set, then the static
        /// dependencies go on the response, then request validation is enabled.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.user_tabs_azuread_phones_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Fixed number returned for every instance of this page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1044437092;
        }
        /// <summary>
        /// Runs the base Page pipeline, which renders through __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }

        
    }
}
