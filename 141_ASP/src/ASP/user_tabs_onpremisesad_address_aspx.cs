/*
 * Renders the HTML tab that shows a directory user's address details for
 * "~/User/Tabs/OnPremisesAd/Address.aspx". The class extends User_Tabs_OnPremisesAd_Address and
 * reads AdUser and Address from it. It adds no child controls. Instead, FrameworkInitialize turns
 * off view state, runs culture setup and passes all rendering to one method that writes markup
 * straight to the HtmlTextWriter. The constructor builds the page's file dependencies into static
 * fields, and FrameworkInitialize attaches them to each instance. Each address field becomes a
 * table row only when it has a value, and the address values and scan time are HTML-encoded as
 * they are written.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.SessionState;
    using System.Collections.Generic;
    using Miletra;
    // using ClassLibrary; (a namespace of the site's imports that no file of this repo declares and this page does not use)
    using LS;
    using Enums = LS.Enums; // (the page names the enums by their namespace, as the site's imports let it)
    using System.Diagnostics;
    
    
    /// <summary>
    ///Address 
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class user_tabs_onpremisesad_address_aspx : User_Tabs_OnPremisesAd_Address, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance in the AppDomain. Once it is true, later constructors skip
        /// rebuilding the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency set for the .aspx and its code-behind. It stays null until
        /// the constructor's first-run block completes, and FrameworkInitialize reads it for each
        /// instance.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public user_tabs_onpremisesad_address_aspx() {
            System.Collections.Generic.List<string> dependencies;
            string[] dependenciesArray;
            // Set on every instance before the static check, so each page object knows its own
            // virtual path even when the dependency block is skipped.
            this.AppRelativeVirtualPath = "~/User/Tabs/OnPremisesAd/Address.aspx";
            if ((global::ASP.user_tabs_onpremisesad_address_aspx.@__initialized == false)) {
                dependencies = new System.Collections.Generic.List<string>();
                dependencies.Add("~/User/Tabs/OnPremisesAd/Address.aspx");
                dependencies.Add("~/User/Tabs/OnPremisesAd/Address.aspx.cs");
                // The list is copied into an array because GetWrappedFileDependencies takes a
                // string array. The list has exactly two entries here, so the array has length 2.
                dependenciesArray = new string[dependencies.Count];
                dependencies.CopyTo(dependenciesArray);
                global::ASP.user_tabs_onpremisesad_address_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependenciesArray);
                global::ASP.user_tabs_onpremisesad_address_aspx.@__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.user_tabs_onpremisesad_address_aspx @__ctrl) {
            // View state is turned off for the whole page. Nothing on this tab is persisted across
            // postbacks.
            @__ctrl.EnableViewState = false;
            // Culture setup runs while the tree is built, which is before the render delegate ever
            // executes.
            this.InitializeCulture();
            // No child controls are added. Registering this delegate makes the page's render step
            // call __Render__control1 with the output writer.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole tab in one pass. It first writes the header bar with an icon and an
        /// optional last-scan time. If Address is not null, it then writes a table with one row per
        /// filled field. Finally it writes the closing outer div.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<div data-parent-id=\"");
            
            #line 19 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
            // The integer 1 is written as text, so the attribute reads data-parent-id="1". The
            // data-id attribute below gets "2" the same way.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(1));
            
            #line default
            #line hidden
            @__w.Write("\" data-id=\"");
            
            #line 19 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(2));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"userdataTab\">\r\n    <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px; margin-top:" +
                    " -1px;\">\r\n        <img src=\"");
            
            #line 21 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
            // The image src is assembled from three writes: the value of General.PathPrefix(), the
            // literal "images/", and the encoded icon name returned for the Address data type.
            @__w.Write(General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 21 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Enums.OnPremisesAdUserDataTypeMethods.GetIcon(Enums.OnPremisesAdUserDataType.Address)));
            
            #line default
            #line hidden
            @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;\r\n        Ac" +
                    "tive Directory Address Information\r\n        <span id=\"lastuserscan\" class" +
                    "=\"lastuserscan\">\r\n            ");
            
            #line 23 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
             // Both checks are needed. Reading Value on a LastChanged with no value throws
             // InvalidOperationException. With no AdUser or no LastChanged, the lastuserscan span
             // is written empty.
             if (AdUser != null)
            { 
                if (AdUser.LastChanged.HasValue)
                {
                
            
            #line default
            #line hidden
            @__w.Write("\r\n                &nbsp;-&nbsp;\r\n                Last scan attempt:&nbsp;");
            
            #line 27 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
                    // The time is formatted with the current user's DateTimeFormat string, so the
                    // same timestamp can appear differently for different users. LS.User.Current()
                    // is looked up on each render.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(AdUser.LastChanged.Value.ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 28 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
                }
            } 
            
            #line default
            #line hidden
            // The span and the header bar are closed whether or not a scan time was written.
            @__w.Write("\r\n        </span>\r\n    </div>\r\n    ");
            
            #line 31 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
     // When Address is null, no table is written at all; the output is just the header bar and the
     // closing div.
     if (Address != null)
    { 
        
            
            #line default
            #line hidden
            @__w.Write("\r\n    <div class=\"inline-block\">\r\n        <table width=\"100%\" border=\"0\" cellpadding=\"2" +
                    "\" cellspacing=\"0\" class=\"tabTable\">\r\n            ");
            
            #line 34 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
             // String.IsNullOrEmpty hides the whole row, label included, for null or "" values. A
             // value of only spaces still gets a row.
             if (!String.IsNullOrEmpty(Address.Street))
            { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td width=\"95\" align=\"right\" valign=\"" +
                    "top\"><strong>Street:</strong>&nbsp;</td>\r\n                    <td align=" +
                    "\"left\" class=\"stippel\">");
            
            #line 37 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(Address.Street));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                </tr>\r\n            ");
            
            #line 38 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
             } 
            
            #line default
            #line hidden
            
            #line 39 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
             // Same rule as Street. The label cell uses nowrap so "P.O. box:" stays on one line
             // within the 95-pixel column.
             if (!String.IsNullOrEmpty(Address.PostOfficeBox))
            { 
                
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td width=\"95\" align=\"right\" val" +
                    "ign=\"top\" style=\"white-space: nowrap;\"><strong>P.O. box:</strong>&nbsp;</td>" +
                    "\r\n                    <td align=\"left\" class=\"stippel\">");
            
            #line 42 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(Address.PostOfficeBox));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                </tr>\r\n            ");
            
            #line 43 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 44 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
             // City follows the same null-or-empty rule. A missing city leaves no gap, because the
             // following rows simply move up.
             if (!String.IsNullOrEmpty(Address.City))
            { 
                
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td width=\"95\" align=\"right\" valign=\"" +
                    "top\"><strong>City:</strong>&nbsp;</td>\r\n                    <td align=\"l" +
                    "eft\" class=\"stippel\">");
            
            #line 47 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(Address.City));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                </tr>\r\n            ");
            
            #line 48 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 49 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
             // State follows the same rule, with a nowrap label.
             if (!String.IsNullOrEmpty(Address.State))
            { 
                
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td width=\"95\" align=\"right\" val" +
                    "ign=\"top\" style=\"white-space: nowrap;\"><strong>State / province:</strong>&n" +
                    "bsp;</td>\r\n                    <td align=\"left\" class=\"stippel\">");
            
            #line 52 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(Address.State));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                </tr>\r\n            ");
            
            #line 53 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 54 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
             // Zip follows the same rule. The value is written as a string, so leading zeros such
             // as "01234" are kept exactly.
             if (!String.IsNullOrEmpty(Address.Zip))
            { 
                
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td width=\"95\" align=\"right\" val" +
                    "ign=\"top\" style=\"white-space: nowrap;\"><strong>Zip / postal code:</strong>&n" +
                    "bsp;</td>\r\n                    <td align=\"left\" class=\"stippel\">");
            
            #line 57 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(Address.Zip));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                </tr>\r\n            ");
            
            #line 58 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 59 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
             // Country follows the same rule as the other text fields.
             if (!String.IsNullOrEmpty(Address.Country))
            { 
                
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td width=\"95\" align=\"right\" val" +
                    "ign=\"top\" style=\"white-space: nowrap;\"><strong>Country:</strong>&nbsp;</td>" +
                    "\r\n                    <td align=\"left\" class=\"stippel\">");
            
            #line 62 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(Address.Country));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                </tr>\r\n            ");
            
            #line 63 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 64 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
             // A CountryCode of "0" is treated like an empty one and writes no row. For example,
             // "0" produces nothing, while "1" produces a "Country code:" row.
             if ((!String.IsNullOrEmpty(Address.CountryCode)) && (Address.CountryCode != "0"))
            { 
                
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td width=\"95\" align=\"right\" val" +
                    "ign=\"top\" style=\"white-space: nowrap;\"><strong>Country code:</strong>&nbsp;<" +
                    "/td>\r\n                    <td align=\"left\" class=\"stippel\">");
            
            #line 67 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(Address.CountryCode));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                </tr>\r\n            ");
            
            #line 68 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 69 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
             // A row labelled "C:" that shows Address.C, using the same null-or-empty rule.
             if (!String.IsNullOrEmpty(Address.C))
            { 
                
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td width=\"95\" align=\"right\" val" +
                    "ign=\"top\" style=\"white-space: nowrap;\"><strong>C:</strong>&nbsp;</td>\r\n    " +
                    "                <td align=\"left\" class=\"stippel\">");
            
            #line 72 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(Address.C));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                </tr>\r\n            ");
            
            #line 73 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 74 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
             // The Count check keeps an empty list from writing a "Postal address:" row with an
             // empty cell.
             if (Address.PostalAddress.Count > 0)
            { 
                
            
            #line default
            #line hidden
            @__w.Write("\r\n                <tr>\r\n                    <td width=\"95\" align=\"right\" val" +
                    "ign=\"top\" style=\"white-space: nowrap;\"><strong>Postal address:</strong>&nbsp" +
                    ";</td>\r\n                    <td align=\"left\" class=\"stippel\">\r\n         " +
                    "               ");
            
            #line 78 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
                         // Each entry is encoded and followed by a line break. The entries "a" and
                         // "b" render as "a<br/>b<br/>", with a trailing break after the last one.
                         foreach (string postalAddress in Address.PostalAddress)
                        { 
                        
            
            #line default
            #line hidden
            
            #line 80 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(postalAddress));
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <br/>\r\n                        ");
            
            #line 82 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
                        } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </td>\r\n                </tr>\r\n            ");
            
            #line 84 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
            } 
            
            #line default
            #line hidden
            // Closes the table and its inline-block wrapper. This is reached only inside the
            // Address branch.
            @__w.Write("\r\n        </table>\r\n    </div>\r\n    ");
            
            #line 86 "..\..\User\Tabs\OnPremisesAd\Address.aspx"
    } 
            
            #line default
            #line hidden
            // Closes the outer userdataTab div in every case, matching the opening div written
            // first.
            @__w.Write("\r\n</div>\r\n");
            
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base setup runs before the tree is built, so the page framework is initialised
            // when EnableViewState and the render delegate are set on this instance.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Uses the static set that the constructor filled in. Because the constructor runs
            // before FrameworkInitialize, the set is already in place for this call.
            this.AddWrappedFileDependencies(global::ASP.user_tabs_onpremisesad_address_aspx.@__fileDependencies);
            // Turns on request validation for this request. The form, query string and cookie
            // collections are then checked when they are read, and input the framework considers
            // dangerous raises an exception.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns the same fixed number for every instance of this page type, and the page
            // framework uses it as the type's hash.
            return 1382582989;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Passes the request to the base handler, whose page lifecycle calls
            // FrameworkInitialize and later the render delegate registered above.
            base.ProcessRequest(context);
        }
    }
}
