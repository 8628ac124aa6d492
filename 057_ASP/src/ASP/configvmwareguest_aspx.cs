/*
 * Renders the detail view of a VMware guest inside the asset.master page. The constructor records
 * the page's file dependencies once per process, and FrameworkInitialize builds the control tree,
 * which hooks two content templates into the master. Only the second template writes anything. Its
 * render method first checks the ReportViewer permission and embeds the hardware configuration
 * menu through Server.Execute. It then shows one of three things: a feature error when the license
 * lacks access, a row for each public property declared on the VirtualMachine type with per-type
 * formatting, or a "No information found" notice.
 */
namespace ASP {
    #line 1 "C:\inetpub\wwwroot\configvmwareguest.aspx"
    using System;
    
    #line default
    #line hidden
    using System.Data;
    
    #line 17 "C:\inetpub\wwwroot\configvmwareguest.aspx"
    using Miletra;
    
    #line default
    #line hidden
    
    #line 8 "C:\inetpub\wwwroot\configvmwareguest.aspx"
    using LS.Enums;
    
    #line default
    #line hidden
    
    #line 7 "C:\inetpub\wwwroot\configvmwareguest.aspx"
    using LS.Models.vCenter;
    
    #line default
    #line hidden
    
    #line 14 "C:\inetpub\wwwroot\configvmwareguest.aspx"
    using Miletra.FeatureToggles_8_2_2360;
    
    #line default
    #line hidden
    
    #line 13 "C:\inetpub\wwwroot\configvmwareguest.aspx"
    using Miletra.SNMP;
    
    #line default
    #line hidden
    
    #line 12 "C:\inetpub\wwwroot\configvmwareguest.aspx"
    using Miletra.SNMP.WBEM;
    
    #line default
    #line hidden
    
    #line 18 "C:\inetpub\wwwroot\configvmwareguest.aspx"
    using LS;
    
    #line default
    #line hidden
    using System.Web;
    
    #line 15 "C:\inetpub\wwwroot\configvmwareguest.aspx"
    using System.Web.Security;
    
    #line default
    #line hidden
    using System.Web.SessionState;
    
    #line 10 "C:\inetpub\wwwroot\configvmwareguest.aspx"
    using System.Data.SqlClient;
    
    #line default
    #line hidden
    
    #line 11 "C:\inetpub\wwwroot\configvmwareguest.aspx"
    using System.DirectoryServices;
    
    #line default
    #line hidden
    using System.Linq;
    using System.Web.UI;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Collections.Generic;
    using System.DirectoryServices;
    using Miletra.SNMP.WBEM;
    using Miletra.SNMP;
    using LS.Enums;
    using LS.Models.vCenter;
    using Miletra.FeatureToggles_8_2_2360;
    using Miletra;
    using LS;
    using System.Reflection;
    
    
    #line 17 "C:\inetpub\wwwroot\configvmwareguest.aspx"
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class configvmwareguest_aspx : global::Configvmwareguest, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance of the page; only the first instance
        /// constructed builds the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped result of GetWrappedFileDependencies, which FrameworkInitialize adds
        /// to each new page instance.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configvmwareguest_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configvmwareguest.aspx";
            if ((global::ASP.configvmwareguest_aspx.@__initialized == false)) {
                // Six entries: the page, both master pages and their code files, and the page's
                // own code file; a change to any of them invalidates the compiled page.
                dependencies = new string[6];
                dependencies[0] = "~/configvmwareguest.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/configvmwareguest.aspx.cs";
                global::ASP.configvmwareguest_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configvmwareguest_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// The assethead placeholder of the master gets no content from this page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // With a render delegate, the assetdetail content is written directly by
            // __RenderContent2 instead of through child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            
            #line 19 "C:\inetpub\wwwroot\configvmwareguest.aspx"
            // Runs before any table markup is written, so the permission check happens ahead of
            // the menu and the property rows.
            LS.User.Current().CheckRoleRedirect(Permission.ReportViewer);
            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n    ");
            
            #line 24 "C:\inetpub\wwwroot\configvmwareguest.aspx"
            // Counts rendered rows only; it starts at 1 and rises after each written row, so the
            // 2nd, 4th, 6th rows get the "ne" class even when properties in between are skipped.
            int tabNr = 1;
            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        <" +
                    "tr>\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" cellpadd" +
                    "ing=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n                    <tr>\r\n   " +
                    "                     <td>\r\n                            <table border=\"0\" ce" +
                    "llpadding=\"1\" cellspacing=\"0\">\r\n                                <tr>\r\n      " +
                    "                              ");
            
            #line 33 "C:\inetpub\wwwroot\configvmwareguest.aspx"
 // Forwards the win, lin, vm, xen and showAzure values of the current request, each URL-encoded; a
 // missing value becomes an empty string in the concatenation, and fromhardwarepage is always 0.
 string queryString = "&win=" + HttpUtility.UrlEncode(Request["win"]) + "&lin=" + HttpUtility.UrlEncode(Request["lin"]) + "&vm=" + HttpUtility.UrlEncode(Request["vm"]) + "&xen=" + HttpUtility.UrlEncode(Request["xen"]) + "&showAzure=" + HttpUtility.UrlEncode(Request["showAzure"]) + "&fromhardwarepage=0"; 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    <td>\r\n                                        ");
            
            #line 35 "C:\inetpub\wwwroot\configvmwareguest.aspx"
             // Server.Execute runs the menu page in the same request and inserts its output here;
             // assetid and maindet are passed on in addition to queryString.
             Server.Execute(LS.General.PathPrefix() + "HardwareConfigMenu.aspx?AssetID=" + HttpUtility.UrlEncode(Request["assetid"]) + "&maindet=" + HttpUtility.UrlEncode(Request["maindet"]) + queryString);
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>\r\n                                </" +
                    "tr>\r\n                            </table>\r\n                        </td>\r\n     " +
                    "               </tr>\r\n                </table>\r\n            </td>\r\n        </" +
                    "tr>\r\n        ");
            
            #line 46 "C:\inetpub\wwwroot\configvmwareguest.aspx"
         // The master page must be an assetmaster, or the cast throws; the same license check is
         // repeated below for the "No information found" case.
         if (!((assetmaster)Master).license.HasAccessToFeatures())
        {
            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr>\r\n            <td>\r\n                ");
            
            #line 49 "C:\inetpub\wwwroot\configvmwareguest.aspx"
                 // The feature is passed as the integer value of Feature.VmwareVms.
                 Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)LS.Enums.Feature.VmwareVms).ToString());
            
            #line default
            #line hidden
            @__w.Write("\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 52 "C:\inetpub\wwwroot\configvmwareguest.aspx"
        }
        else if (VirtualMachine != null)
        {
            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr>\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" " +
                    "cellpadding=\"2\" cellspacing=\"0\">\r\n                    ");
            
            #line 57 "C:\inetpub\wwwroot\configvmwareguest.aspx"
                      
                        // DeclaredOnly limits the list to public instance properties declared on
                        // VirtualMachine itself, so inherited properties never appear.
                        var properties = typeof(VirtualMachine).GetProperties(System.Reflection.BindingFlags.DeclaredOnly |
                            BindingFlags.Public | BindingFlags.Instance);
                        // Names here are lowercase and are compared with the lowercased property
                        // name, so hiding is case-insensitive.
                        List<string> Exceptions = new List<string> { "id", "guestid", "assetid", "icon", "hostid", "host", "assettype", "uuid", "instanceuuid", "show", "internalkey", "esxikey"};
                        // Sorting by name gives an alphabetical row order that does not depend on
                        // reflection order.
                        foreach (var prop in properties.OrderBy(x  => x.Name))
                        {
                            // A property is skipped when its value is null, when its ToString is
                            // empty, or when its name is in Exceptions; GetValue is called
                            // separately for each test.
                            if (prop.GetValue(VirtualMachine) != null && !String.IsNullOrEmpty(prop.GetValue(VirtualMachine).ToString()) && !Exceptions.Contains(prop.Name.ToLower(System.Globalization.CultureInfo.InvariantCulture)))
                            {
                                // Any name ending in "mb" counts, e.g. "MemoryMB" gives the label
                                // from "Memory" and a value such as "2048 MB"; this uses
                                // current-culture lowercasing, while the filter above uses the
                                // invariant culture.
                                bool isMemoryProperty = prop.Name.ToLower().EndsWith("mb");
                                
                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr ");
            
            #line 68 "C:\inetpub\wwwroot\configvmwareguest.aspx"
                         // An even counter marks every second rendered row with the "ne" class;
                         // odd rows get no class attribute.
                         if (tabNr % 2 == 0)
                        {
                            
            
            #line default
            #line hidden
            @__w.Write("class=\"ne\"\r\n                        ");
            
            #line 70 "C:\inetpub\wwwroot\configvmwareguest.aspx"
                        }
            
            #line default
            #line hidden
            @__w.Write(">\r\n                        <td align=\"right\" valign=\"top\" class=\"stippel\" w" +
                    "idth=\"24\" style=\"white-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>\r\n            " +
                    "            <td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-spa" +
                    "ce: nowrap\"><b>");
            
            #line 74 "C:\inetpub\wwwroot\configvmwareguest.aspx"
                                                                                                      // For memory properties the last two characters are
                                                                                                      // cut before CamelCaseSplit, e.g. "MemoryMB" (length
                                                                                                      // 8) becomes Substring(0, 6) = "Memory"; the label
                                                                                                      // is HTML-encoded either way.
                                                                                                      @__w.Write(HttpUtility.HtmlEncode(isMemoryProperty ? LS.Strings.CamelCaseSplit(prop.Name.Substring(0, prop.Name.Length - 2)) : LS.Strings.CamelCaseSplit(prop.Name)));
            
            #line default
            #line hidden
            @__w.Write(":&nbsp;</b></td>\r\n                        <td valign=\"top\" class=\"stippel\" s" +
                    "tyle=\"white-space: nowrap\">\r\n\r\n                            ");
            
            #line 78 "C:\inetpub\wwwroot\configvmwareguest.aspx"
                             // Nullable DateTime is covered too; null values were already filtered
                             // out, and a boxed DateTime? with a value unboxes as DateTime in the
                             // cast below.
                             if (prop.PropertyType == typeof(System.DateTime) ||
                                prop.PropertyType == typeof(System.DateTime?))
                            {
                                
                                    // Dates are formatted with the current user's DateTimeFormat
                                    // string.
                                    @__w.Write(HttpUtility.HtmlEncode(((DateTime)prop.GetValue(VirtualMachine)).ToString(LS.User.Current().DateTimeFormat)));
                                
            #line default
            #line hidden
            @__w.Write("\r\n                            ");

                            }
                            else if (isMemoryProperty)
                            {
                                
                                    // The date branch is tested first, so a DateTime property
                                    // whose name ends in "mb" is shown as a date and not with the
                                    // " MB" suffix.
                                    @__w.Write(HttpUtility.HtmlEncode(prop.GetValue(VirtualMachine)?.ToString() + " MB"));
                                
            #line default
            #line hidden
            @__w.Write("\r\n                            ");

                            }
                            else if (prop.Name.ToLower() == "unsharedstorage")
                            {
                                
                                    // The cast from object requires the property to be exactly
                                    // long, or it throws; the value is multiplied by 1024 and
                                    // passed as an invariant string, e.g. 500 becomes "512000".
                                    @__w.Write(HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat(((long)prop.GetValue(VirtualMachine) * 1024L).ToString(System.Globalization.CultureInfo.InvariantCulture),true)));
                                
            #line default
            #line hidden
            @__w.Write("\r\n                            ");

                            }
                            else if (prop.Name.ToLower() == "toolsrunningstatus")
                            {
                                
                                    // Each of the three VMware Tools properties maps its raw
                                    // string through its own VmwareTools helper before encoding.
                                    @__w.Write(HttpUtility.HtmlEncode(LS.VmwareTools.ToolsRunningStatus(prop.GetValue(VirtualMachine).ToString())));
                                
            #line default
            #line hidden
            @__w.Write("\r\n                            ");

                            }
                            else if (prop.Name.ToLower() == "toolsversionstatus")
                            {
                                
                                    @__w.Write(HttpUtility.HtmlEncode(LS.VmwareTools.ToolsVersionStatus(prop.GetValue(VirtualMachine).ToString())));
                                
            #line default
            #line hidden
            @__w.Write("\r\n                            ");

                            }
                            else if (prop.Name.ToLower() == "toolsstatus")
                            {
                                
                                    @__w.Write(HttpUtility.HtmlEncode(LS.VmwareTools.ToolsStatus(prop.GetValue(VirtualMachine).ToString())));
                                
            #line default
            #line hidden
            @__w.Write("\r\n                            ");

                            }
                            else
                            {
                                
 // Any other type is shown through ToString and HTML-encoded, so enums and booleans appear as
 // their names.
 @__w.Write(HttpUtility.HtmlEncode(prop.GetValue(VirtualMachine).ToString())); 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            ");
 }
                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                        </td>\r\n                        <td valign=\"top" +
                    "\" class=\"stippel\" width=\"100%\">&nbsp;</td>\r\n                    </tr>\r\n      " +
                    "              ");
            
            #line 159 "C:\inetpub\wwwroot\configvmwareguest.aspx"

                                
                                // Incremented only inside the filter, after a row's markup is
                                // complete, which keeps the striping tied to visible rows.
                                tabNr++;
                            }
                        }
                    
            
            #line default
            #line hidden
            @__w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 165 "C:\inetpub\wwwroot\configvmwareguest.aspx"
        }
        
            
            #line default
            #line hidden
            @__w.Write("\r\n    </table>\r\n\r\n    ");
            
            #line 168 "C:\inetpub\wwwroot\configvmwareguest.aspx"
     // Requiring license access here means the notice and the feature error never both appear;
     // with no access only the error is shown.
     if (VirtualMachine == null && ((assetmaster)Master).license.HasAccessToFeatures())
    {
        
            
            #line default
            #line hidden
            @__w.Write("\r\n    <div style=\"padding: 10px;\">No information found.</div>\r\n    ");
            
            #line 170 "C:\inetpub\wwwroot\configvmwareguest.aspx"
    }
    
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configvmwareguest_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The page writes UTF-8 HTML and takes its layout from asset.master; view state and
            // event validation are both switched off.
            @__ctrl.ContentType = "text/html";
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // The names "assethead" and "assetdetail" must match the ContentPlaceHolder IDs in
            // asset.master for the templates to be placed.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            // Two literal line breaks from the page markup outside the Content blocks.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base setup runs first, then the control tree and the master assignment, then the
            // shared dependencies. ValidateInput comes last, so request validation applies when
            // Form, QueryString or Cookies values are read later, such as the Request lookups
            // during rendering.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configvmwareguest_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // A fixed value identifying this page type to the framework.
            return -2082186532;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Request handling is left entirely to the Page base class.
            base.ProcessRequest(context);
        }
    }
}
