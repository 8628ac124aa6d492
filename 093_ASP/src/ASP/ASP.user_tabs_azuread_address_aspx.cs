/*
 * Renders the address tab for one Entra ID user as a fixed HTML fragment, with no server controls
 * and no view state. The constructor records the page's virtual path and, once per type, builds a
 * file dependency list. FrameworkInitialize then builds the control tree, attaches those
 * dependencies to the response and turns on request validation. Building the tree only installs
 * __Render__control1 as the render delegate, so all output comes from that one method. That method
 * reads AzureAdUser from the base class and writes a two-column table of the address fields that
 * are set.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Miletra;

    
    /// <summary>
    /// AzureAdUser is read from the User_Tabs_AzureAd_Address base class during rendering, and
    /// whatever value it holds at that moment decides which rows appear.
    /// </summary>
    public class user_tabs_azuread_address_aspx : global::User_Tabs_AzureAd_Address, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by every instance of this page type; it turns true after the first
        /// constructor call has built the dependency list, so later instances skip that work.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Dependency list for the .aspx and .aspx.cs files, built by GetWrappedFileDependencies in
        /// the first constructor call and attached to each later request in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Sets the app-relative path every instance needs and, only while __initialized is false,
        /// computes and stores the two-entry dependency list in the static fields.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public user_tabs_azuread_address_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/User/Tabs/AzureAd/Address.aspx";
            if ((global::ASP.user_tabs_azuread_address_aspx.__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/User/Tabs/AzureAd/Address.aspx";
                dependencies[1] = "~/User/Tabs/AzureAd/Address.aspx.cs";
                global::ASP.user_tabs_azuread_address_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.user_tabs_azuread_address_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Runs from FrameworkInitialize before any lifecycle event. It turns view state off, calls
        /// InitializeCulture so any culture override takes effect before output is written, and
        /// replaces child-control rendering with __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.user_tabs_azuread_address_aspx __ctrl) {
            __ctrl.EnableViewState = false;
            this.InitializeCulture();
            // With this delegate set, rendering the page calls __Render__control1 with the
            // response writer instead of rendering child controls; this method adds none.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the whole tab in document order. The outer div and table are always written, but
        /// rows appear only when AzureAdUser is non-null, and each field row only when its string
        /// is neither null nor empty. Every field value goes through HttpUtility.HtmlEncode, so a
        /// street such as "A &amp; B &lt;1&gt;" is written as "A &amp;amp; B &amp;lt;1&amp;gt;".
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

            
            #line 1 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
__w.Write("\r\n\r\n<div data-parent-id=\"");

            
            #line default
            #line 5 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
// HtmlEncode receives the integer 2 boxed as an object and writes its string form "2"; the data-id
// attribute below is written the same way from 1.
__w.Write(System.Web.HttpUtility.HtmlEncode(2));

            
            #line default
            #line 5 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
__w.Write("\" data-id=\"");

            
            #line default
            #line 5 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(1));

            
            #line default
            #line 5 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
__w.Write("\" class=\"userdataTab\">\r\n    <table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpaddi" +
"ng=\"2\">\r\n    ");

            
            #line 6 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"

    // When AzureAdUser is null the method writes only the outer div and an empty table, with no
    // rows and no message.
    if (AzureAdUser != null)
    {

            
            #line default
            #line hidden
__w.Write("        <tr>\r\n            <td valign=\"top\">\r\n                <table width=\"100%\" bor" +
"der=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                    ");

            
            #line 11 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
 // Each field block opens with its own IsNullOrEmpty check and is closed by the first statement of
 // the next block, so a user with only City set gets exactly one row in the left column.
 if (!string.IsNullOrEmpty(AzureAdUser.StreetAddress)){

            
            #line default
            #line hidden
__w.Write("\r\n                        <tr>\r\n                            <td width=\"95\" align=\"ri" +
"ght\" valign=\"top\"><strong>Street:</strong>&nbsp;</td>\r\n                            <td align" +
"=\"left\" class=\"stippel\">");

            
            #line 14 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.StreetAddress));

            
            #line default
            #line hidden
__w.Write("</td>\r\n                        </tr>\r\n                        ");

            
            #line 16 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
	 } if (!string.IsNullOrEmpty(AzureAdUser.City)){

            
            #line default
            #line hidden
__w.Write("\r\n                        <tr>\r\n                            <td width=\"95\" align=\"ri" +
"ght\" valign=\"top\"><strong>City:</strong>&nbsp;</td>\r\n                            <td align" +
"=\"left\" class=\"stippel\">");

            
            #line 19 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.City));

            
            #line default
            #line hidden
__w.Write("</td>\r\n                        </tr>\r\n                        ");

            
            #line 21 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
	 } if (!string.IsNullOrEmpty(AzureAdUser.PostalCode)){

            
            #line default
            #line hidden
__w.Write("\r\n                        <tr>\r\n                            <td width=\"95\" align=\"ri" +
"ght\" valign=\"top\"><strong>Postal Code:</strong>&nbsp;</td>\r\n                            <t" +
"d align=\"left\" class=\"stippel\">");

            
            #line 24 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.PostalCode));

            
            #line default
            #line hidden
__w.Write("</td>\r\n                        </tr>\r\n                        ");

            
            #line 26 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
	 } if (!string.IsNullOrEmpty(AzureAdUser.State)){

            
            #line default
            #line hidden
__w.Write("\r\n                        <tr>\r\n                            <td width=\"95\" align=\"ri" +
"ght\" valign=\"top\"><strong>State:</strong>&nbsp;</td>\r\n                            <td align" +
"=\"left\" class=\"stippel\">");

            
            #line 29 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.State));

            
            #line default
            #line hidden
__w.Write("</td>\r\n                        </tr>\r\n                        ");

            
            #line 31 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
	 } if (!string.IsNullOrEmpty(AzureAdUser.Country)){

            
            #line default
            #line hidden
__w.Write("\r\n                        <tr>\r\n                            <td width=\"95\" align=\"ri" +
"ght\" valign=\"top\"><strong>Country:</strong>&nbsp;</td>\r\n                            <td al" +
"ign=\"left\" class=\"stippel\">");

            
            #line 34 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.Country));

            
            #line default
            #line hidden
__w.Write("</td>\r\n                        </tr>\r\n                        ");

            
            #line 36 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
	 }

            
            #line default
            #line hidden
// Closes the left inner table and opens the right column, whose cell uses the stipleft class and
// holds a second inner table.
__w.Write("                    </table>\r\n                </td>\r\n                <td valign=\"top\"" +
" class=\"stipleft\">\r\n                    <table width=\"100%\" border=\"0\" cellpadding=\"2\" " +
"cellspacing=\"0\">\r\n                        ");

            
            #line 41 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
 if (!string.IsNullOrEmpty(AzureAdUser.OfficeLocation)){

            
            #line default
            #line hidden
__w.Write("\r\n                            <tr>\r\n                                <td width=\"95\" ali" +
"gn=\"right\" valign=\"top\"><strong>Office Location:</strong>&nbsp;</td>\r\n                  " +
"              <td align=\"left\" class=\"stippel\">");

            
            #line 44 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.OfficeLocation));

            
            #line default
            #line hidden
__w.Write("</td>\r\n                            </tr>\r\n                        ");

            
            #line 46 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
	 } if (!string.IsNullOrEmpty(AzureAdUser.PostalCode)){

            
            #line default
            #line hidden
// Uses the same PostalCode check and value as the left column, so a set postal code is written in
// both columns.
__w.Write("\r\n                            <tr>\r\n                                <td width=\"95\" ali" +
"gn=\"right\" valign=\"top\"><strong>Postal Code:</strong>&nbsp;</td>\r\n                     " +
"           <td align=\"left\" class=\"stippel\">");

            
            #line 49 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(AzureAdUser.PostalCode));

            
            #line default
            #line hidden
__w.Write("</td>\r\n                            </tr>\r\n                        ");

            
            #line 51 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
	 }

            
            #line default
            #line hidden
__w.Write("                    </table>\r\n                </td>\r\n            </tr>\r\n        ");

            
            #line 55 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Address.aspx"
 } 

            
            #line default
            #line hidden
// Closes the outer table and div; this write runs whether or not AzureAdUser was null.
__w.Write("    </table>\r\n   \r\n</div>");


        }
        
        /// <summary>
        /// Called by the framework before the page lifecycle starts; the control tree is built here
        /// so the render delegate is in place by the time Render runs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.user_tabs_azuread_address_aspx.__fileDependencies);
            // Request.ValidateInput only marks the request collections for validation. A form,
            // query string or cookie value that looks like markup therefore throws when that
            // collection is read later, not at this call.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed number, the same for every instance of this page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1043137760;
        }
        /// <summary>
        /// Hands the request to the base Page pipeline, which runs initialization, loading and
        /// rendering and so ends in __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }

        
    }
}
