/*
 * Renders the general tab for one Entra ID user, gated first by the cached license. Without
 * feature access, the output of FeatureError.aspx is inserted in place of the tab. With access and
 * a non-null AzureAdUser, it writes a header bar, identity and contact fields, the creation date,
 * a table of the user's groups and then the output of Relations.aspx. With access but no user, it
 * writes a short no-data message. The class shares the setup of the other tab pages: a one-time
 * static dependency list, view state off and a single render delegate.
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
    /// Rendering reads AzureAdUser, including its AdGroups collection, from the
    /// User_Tabs_AzureAd_General base class, and Server, Request and Response from Page.
    /// </summary>
    public class user_tabs_azuread_general_aspx : global::User_Tabs_AzureAd_General, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set after the first constructor call, so the dependency list is built only once per
        /// type.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Holds the list GetWrappedFileDependencies built for General.aspx and General.aspx.cs.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Records the app-relative path on every instance; the static list is filled only while
        /// __initialized is false.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public user_tabs_azuread_general_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/User/Tabs/AzureAd/General.aspx";
            if ((global::ASP.user_tabs_azuread_general_aspx.__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/User/Tabs/AzureAd/General.aspx";
                dependencies[1] = "~/User/Tabs/AzureAd/General.aspx.cs";
                global::ASP.user_tabs_azuread_general_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.user_tabs_azuread_general_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Runs inside FrameworkInitialize: it turns view state off, calls InitializeCulture for
        /// any culture override, then makes __Render__control1 the sole source of output.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.user_tabs_azuread_general_aspx __ctrl) {
            __ctrl.EnableViewState = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the tab in document order; the three outcomes (license error, user data, no data)
        /// share only the opening and closing div.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

            
            #line 1 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write("\r\n\r\n\r\n<div data-parent-id=\"");

            
            #line default
            #line 5 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
// The integer literals 2 and 1 are boxed, encoded and written as the digits 2 and 1 in the data
// attributes.
__w.Write(System.Web.HttpUtility.HtmlEncode(2));

            
            #line default
            #line 5 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write("\" data-id=\"");

            
            #line default
            #line 5 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(1));

            
            #line default
            #line 5 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write("\" class=\"userdataTab\">\r\n    ");

            
            #line 6 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"

        // The cached License item is cast to LS.License, so it must hold that type.
        var license = (LS.License) LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
        // HasAccessToFeatures decides between the feature-error output and the rest of the tab;
        // the user data is not examined when it returns false.
        if (!license.HasAccessToFeatures())
        {
            // Server.Execute runs FeatureError.aspx and writes its output into this response,
            // passing assetpage=1 and the numeric value of LicensedFeatures.AzureAd. None of the
            // user markup below is written in this case.
            Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int) LS.Enums.LicensedFeatures.AzureAd);
        }
        else if (AzureAdUser != null)
        {

            
            #line default
            #line hidden
// Reached only with feature access and a non-null AzureAdUser; opens the header bar.
__w.Write("\r\n        <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px; margin" +
"-top: -1px;\">\r\n            <img src=\"");

            
            #line 15 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
// The icon URL is PathPrefix, then images/, then the icon name that GetIcon returns for
// ExchangeUserDataType.User.
__w.Write(LS.General.PathPrefix());

            
            #line default
            #line 15 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write("images/");

            
            #line default
            #line 15 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ExchangeUserDataTypeMethods.GetIcon(LS.Enums.ExchangeUserDataType.User)));

            
            #line default
            #line 15 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;\r\n            ");

            
            #line default
            #line 16 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
// The service name is a string literal passed through HtmlEncode, which leaves it unchanged
// because it holds no characters that need encoding.
__w.Write(System.Web.HttpUtility.HtmlEncode("Microsoft Entra ID (Azure Active Directory)"));

            
            #line default
            #line 16 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(" Information\r\n            ");

            
            #line default
            #line 17 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"

                // The last-scan text is added only when LastChanged has a value, formatted with
                // the current user's DateTimeFormat.
                if (AzureAdUser.LastChanged.HasValue)
                {

            
            #line default
            #line hidden
__w.Write("\r\n                <span id=\"lastuserscan\" class=\"lastuserscan\">\r\n                    &nbsp;-&nbsp;\r\n                    Last scan attempt:&nbsp;");

            
            #line 20 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.LastChanged.Value.ToString(LS.User.Current().DateTimeFormat)));

            
            #line default
            #line 20 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write("\r\n                </span>\r\n            ");

            
            #line default
            #line 22 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
 } 
            

            
            #line default
            #line hidden
// Opens the two-column layout: the left inner table holds names and addresses, the right one the
// creation date.
__w.Write("\r\n        </div>\r\n        <table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n            <tr>\r\n                <td valign=\"top\">\r\n                    <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                        ");

            
            #line 29 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
 // Each optional field is written only when its string is neither null nor empty; a user with just
 // GivenName and Mail set gets those two rows plus the Azure Id row.
 if (!string.IsNullOrEmpty(AzureAdUser.GivenName)){

            
            #line default
            #line hidden
__w.Write("\r\n                                <tr>\r\n                                    <td widt" +
"h=\"95\" align=\"right\" valign=\"top\"><strong>First name:</strong>&nbsp;</td>\r\n                 " +
"                   <td align=\"left\" class=\"stippel\">");

            
            #line 32 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.GivenName));

            
            #line default
            #line hidden
__w.Write("</td>\r\n                                </tr>\r\n                            ");

            
            #line 34 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
	 } if (!string.IsNullOrEmpty(AzureAdUser.Surname)){

            
            #line default
            #line hidden
__w.Write("\r\n                                <tr>\r\n                                    <td widt" +
"h=\"95\" align=\"right\" valign=\"top\"><strong>Last name:</strong>&nbsp;</td>\r\n                 " +
"                   <td align=\"left\" class=\"stippel\">");

            
            #line 37 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.Surname));

            
            #line default
            #line hidden
__w.Write("</td>\r\n                                </tr>\r\n                            ");

            
            #line 39 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
	 } if (!string.IsNullOrEmpty(AzureAdUser.DisplayName)){

            
            #line default
            #line hidden
__w.Write("\r\n                                <tr>\r\n                                    <td widt" +
"h=\"95\" align=\"right\" valign=\"top\"><strong>Display name:</strong>&nbsp;</td>\r\n              " +
"                      <td align=\"left\" class=\"stippel\">");

            
            #line 42 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.DisplayName));

            
            #line default
            #line hidden
__w.Write("</td>\r\n                                </tr>\r\n                            ");

            
            #line 44 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
	 } if (!string.IsNullOrEmpty(AzureAdUser.UserPrincipalName)){

            
            #line default
            #line hidden
__w.Write("\r\n                                <tr>\r\n                                    <td widt" +
"h=\"95\" align=\"right\" valign=\"top\"><strong>UPN:</strong>&nbsp;</td>\r\n                       " +
"             <td align=\"left\" class=\"stippel\">");

            
            #line 47 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.UserPrincipalName));

            
            #line default
            #line hidden
__w.Write("</td>\r\n                                </tr>\r\n                            ");

            
            #line 49 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
	 } if (!string.IsNullOrEmpty(AzureAdUser.Mail)){

            
            #line default
            #line hidden
// The primary address becomes a mailto link whose href and text are the same HtmlEncode output.
__w.Write("\r\n                                <tr>\r\n                                    <td widt" +
"h=\"95\" align=\"right\" valign=\"top\"><strong>Primary Email:</strong>&nbsp;</td>\r\n             " +
"                       <td align=\"left\" class=\"stippel\">\r\n                                " +
"        <a href=\"mailto:");

            
            #line 53 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
// HtmlEncode turns a double quote in Mail into &quot;, so the value stays inside the href
// attribute.
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.Mail));

            
            #line default
            #line hidden
__w.Write("\">");

            
            #line 53 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.Mail));

            
            #line default
            #line hidden
__w.Write("</a>\r\n                                    </td>\r\n                                </tr>" +
"\r\n                            ");

            
            #line 55 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
	 } if (!string.IsNullOrEmpty(AzureAdUser.OtherMails)){

            
            #line default
            #line hidden
__w.Write("\r\n                                <tr>\r\n                                    <td width=\"95\" align=\"right\" valign=\"top\"><strong>Secondary Emails:</strong>&nbsp;</td>\r\n                                    <td align=\"left\" class=\"stippel\">\r\n                                        ");

            
            #line 59 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"

                                            // OtherMails is one comma-separated string. The
                                            // IsNullOrEmpty check above guarantees at least one
                                            // piece, and Split keeps surrounding spaces, so "p, q"
                                            // yields the links p and " q".
                                            foreach (var otherMail in AzureAdUser.OtherMails.Split(','))
                                            {

            
            #line default
            #line hidden
__w.Write("\r\n                                            <a href=\"mailto:");

            
            #line 61 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(otherMail));

            
            #line default
            #line hidden
__w.Write("\">");

            
            #line 61 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(otherMail));

            
            #line default
            #line hidden
__w.Write("</a>\r\n                                        ");

            
            #line 62 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"

                                            }
                                        

            
            #line default
            #line hidden
// Closes the secondary-address cell and row after the last link; the links sit next to each other
// with only whitespace between them.
__w.Write("\r\n                                    </td>\r\n                                </tr>\r\n                            ");

            
            #line 66 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
	 } if (!string.IsNullOrEmpty(AzureAdUser.ProxyAddresses)){

            
            #line default
            #line hidden
__w.Write("\r\n                                <tr>\r\n                                    <td width=\"95\" align=\"right\" valign=\"top\"><strong>Proxy Addresses:</strong>&nbsp;</td>\r\n                                    <td align=\"left\" class=\"stippel\">\r\n                                        ");

            
            #line 70 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"

                                            // ProxyAddresses is split on commas the same way, and
                                            // every piece, whatever its form, is written as a
                                            // mailto link.
                                            foreach (var proxyAddress in AzureAdUser.ProxyAddresses.Split(','))
                                            {

            
            #line default
            #line hidden
__w.Write("\r\n                                            <a href=\"mailto:");

            
            #line 72 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(proxyAddress));

            
            #line default
            #line hidden
__w.Write("\">");

            
            #line 72 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(proxyAddress));

            
            #line default
            #line hidden
__w.Write("</a>\r\n                                        ");

            
            #line 73 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"

                                            }
                                        

            
            #line default
            #line hidden
__w.Write("\r\n                                    </td>\r\n                                </tr>\r\n                            ");

            
            #line 77 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
	 } if (!string.IsNullOrEmpty(AzureAdUser.ImAddresses)){

            
            #line default
            #line hidden
__w.Write("\r\n                                <tr>\r\n                                    <td width=\"95\" align=\"right\" valign=\"top\"><strong>Instant Message Addresses:</strong>&nbsp;</td>\r\n                                    <td align=\"left\" class=\"stippel\">\r\n                                        ");

            
            #line 81 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"

                                            // ImAddresses pieces are also written as mailto links,
                                            // one anchor per comma-separated entry.
                                            foreach (var imAddress in AzureAdUser.ImAddresses.Split(','))
                                            {

            
            #line default
            #line hidden
__w.Write("\r\n                                            <a href=\"mailto:");

            
            #line 83 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(imAddress));

            
            #line default
            #line hidden
__w.Write("\">");

            
            #line 83 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(imAddress));

            
            #line default
            #line hidden
__w.Write("</a>\r\n                                        ");

            
            #line 84 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"

                                            }
                                        

            
            #line default
            #line hidden
__w.Write("\r\n                                    </td>\r\n                                </tr>\r\n                            ");

            
            #line 88 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
	 }

            
            #line default
            #line hidden
// Unlike the fields above, the Azure Id row has no emptiness check and is always written, with an
// empty cell when AzureId is null or empty.
__w.Write("\r\n                        <tr>\r\n                            <td width=\"95\" align=\"right\" valign=\"top\"><strong>Azure Id:</strong>&nbsp;</td>\r\n                            <td align=\"left\" class=\"stippel\">");

            
            #line 90 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.AzureId));

            
            #line default
            #line hidden
// Closes the left inner table and opens the right column with class stipleft.
__w.Write("</td>\r\n                        </tr>\r\n                    </table>\r\n                   " +
" <br />\r\n                    <br />\r\n                </td>\r\n                <td valign" +
"=\"top\" class=\"stipleft\">\r\n                    <table width=\"100%\" border=\"0\" cellpaddin" +
"g=\"2\" cellspacing=\"0\">\r\n                        ");

            
            #line 97 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
 // The right column shows Created only when CreatedDateTime has a value, formatted with the user's
 // DateTimeFormat and allowed to wrap at any character within 300 pixels.
 if (AzureAdUser.CreatedDateTime.HasValue){

            
            #line default
            #line hidden
__w.Write("\r\n                            <tr>\r\n                                <td width=\"95\" ali" +
"gn=\"right\" valign=\"top\"><strong>Created:</strong>&nbsp;</td>\r\n                             " +
"   <td align=\"left\" class=\"stippel\" style=\"word-break:break-all;max-width:300px;\">");

            
            #line 100 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.CreatedDateTime.Value.ToString(LS.User.Current().DateTimeFormat)));

            
            #line default
            #line hidden
__w.Write("</td>\r\n                            </tr>\r\n                        ");

            
            #line 102 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
	 }

            
            #line default
            #line hidden
__w.Write("\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        \r\n        ");

            
            #line 109 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
 // The groups block is written only when the user has at least one group; with an empty AdGroups
 // collection neither the bar nor the table header appears.
 if (AzureAdUser != null && AzureAdUser.AdGroups.Count > 0)
        { 

            
            #line default
            #line hidden
__w.Write("\r\n            <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px;\"><img src=\"");

            
            #line 110 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(LS.General.PathPrefix());

            
            #line default
            #line hidden
__w.Write("images/group.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbs" +
"p;");

            
            #line 110 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode("Microsoft Entra ID (Azure Active Directory)"));

            
            #line default
            #line hidden
// Column headers are a blank icon column, Name, Description, Azure Id and a full-width filler
// cell.
__w.Write(" Groups</div>\r\n            <div>\r\n                <table width=\"100%\" cellspacing=\"0" +
"\" cellpadding=\"2\" border=\"0\" >\r\n                    <tr>\r\n                        <td v" +
"align=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n                        <td valign=\"middle\" clas" +
"s=\"tblcell\">Name</td>\r\n                        <td valign=\"middle\" class=\"tblcell\">Descripti" +
"on</td>\r\n                        <td valign=\"middle\" class=\"tblcell\">Azure Id</td>\r\n             " +
"           <td width=\"100%\" align=\"right\" valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n       " +
"             </tr>\r\n                    ");

            
            #line 119 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
                     // count numbers the group rows from 1 and drives the stripe class below.
                     int count = 0; 

            
            #line default
            #line hidden
            
            #line 120 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
 // Rows follow the enumeration order of AdGroups, one row per group with icon, name, description
 // and Azure Id.
 foreach (LS.Models.AzureAd.AzureAdGroup adGroup in 
  
                                AzureAdUser.AdGroups)
                        {

            
            #line default
            #line hidden
__w.Write("\r\n                        <tr ");

            
            #line 124 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
 // count is incremented before the test, so the first group gets count 1 and class ne, the second
 // gets 2 and no class, and the third gets 3 and ne again.
 if ((count += 1)%2 != 0){

            
            #line default
            #line hidden
__w.Write("class=\"ne\"");

            
            #line 124 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
}

            
            #line default
            #line hidden
__w.Write(" >\r\n                            <td class=\"lef\" style=\"white-space: nowrap;\"><img src" +
"=\"");

            
            #line 125 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(LS.General.PathPrefix());

            
            #line default
            #line hidden
__w.Write("images/adgroup.png\" alt=\"\" width=\"10\" height=\"10\" /></td>\r\n                  " +
"          <td class=\"lef\" style=\"white-space: nowrap;\">\r\n                                " +
"");

            
            #line 127 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
// Group name, description and Azure Id are each HTML-encoded; the icon and filler cells are fixed
// markup.
__w.Write(System.Web.HttpUtility.HtmlEncode(adGroup.DisplayName));

            
            #line default
            #line hidden
__w.Write("\r\n                                ");

            
            #line 130 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
             

            
            #line default
            #line hidden
__w.Write("\r\n                                \r\n                            </td>\r\n                            <td class=\"lef\" style=\"white-space: nowrap;\">");

            
            #line 133 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(adGroup.Description));

            
            #line default
            #line hidden
__w.Write("</td>\r\n                            <td class=\"lef\" style=\"white-space: nowrap;\">");

            
            #line 134 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(adGroup.AzureId));

            
            #line default
            #line hidden
// Ends each group row with a width 100% cell matching the header's last column.
__w.Write("</td>\r\n                            <td class=\"lef\" width=\"100%\"> </td>\r\n            " +
"            </tr>\r\n                    ");

            
            #line 136 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
 } 
            

            
            #line default
            #line hidden
__w.Write("\r\n                </table>\r\n            </div>\r\n            <br class=\"clear\"/>\r\n        ");

            
            #line 139 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
 }

            // Still inside the user branch, Server.Execute appends the output of Relations.aspx
            // after the groups. It passes the username, userdomain, email and upn values read from
            // this request. Request[name] looks in the query string, form, cookies and server
            // variables in turn, and an absent name adds an empty string to the URL. Because
            // request validation is on, these reads throw if a value looks like markup.
            Server.Execute(LS.General.PathPrefix() + "User/Tabs/SubPages/Relations.aspx?Username=" + Request["username"] + "&Userdomain=" + Request["userdomain"] + "&Email=" + Request["email"] + "&Upn=" + Request["upn"]);
        }
        else
        {

            
            #line default
            #line hidden
// Licensed but without a user, the tab shows only this message.
__w.Write("\r\n        <div style=\"margin: 10px;\">No data found.</div>\r\n       ");

            
            #line 146 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\General.aspx"
  
        }

            
            #line default
            #line hidden
// Closing tag written in all three cases.
__w.Write("\r\n</div>\r\n");


        }
        
        /// <summary>
        /// Order matters here. The base initialization runs first, then the tree with its render
        /// delegate, then the static dependencies on the response, then request validation for
        /// later reads such as those passed to Relations.aspx.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.user_tabs_azuread_general_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Fixed number returned for every instance of this page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1913025844;
        }
        /// <summary>
        /// Runs the base Page pipeline, whose render step calls __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }

        
    }
}
