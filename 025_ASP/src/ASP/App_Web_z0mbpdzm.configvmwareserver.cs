namespace ASP {
    using Miletra;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Web;
    using System.Web.Script.Serialization;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Page handler for the ESXi host detail page; the base class supplies EsxiMachine, ProductInfo
    /// and Master, and the asset master page supplies the license check.
    /// </summary>
    public class configvmwareserver_aspx : Configvmwareserver, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configvmwareserver_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configvmwareserver.aspx";
            // The dependency list is built once per type and shared by every request, because the
            // static flag is set after the first construction.
            if ((configvmwareserver_aspx.@__initialized == false)) {
                dependencies = new string[6];
                dependencies[0] = "~/configvmwareserver.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/configvmwareserver.aspx.cs";
                configvmwareserver_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                configvmwareserver_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, Control parameterContainer) {
            @__w.Write("\r\n    ");

    // Check User in Role else redirect
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.view_reports);

    // Row counter shared by both property tables, so the alternating "ne" row class continues
    // across sections instead of restarting.
    int k = 1;
    
            @__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        " +
                    "<tr>\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" cellp" +
                    "adding=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n                    <tr>\r\n            " +
                    "            <td>\r\n                            <table border=\"0\" cellpadding=\"1\" c" +
                    "ellspacing=\"0\">\r\n                                <tr>\r\n                           " +
                    "         <td valign=\"middle\">\r\n                                        <span class" +
                    "=\"small\">\r\n                                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/vmware16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n");
            @__w.Write("\r\n                                        </span>\r\n                                 " +
                    "       <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configvmwareserver.aspx?AssetID=");
            // The asset id from the query string is URL-encoded before it goes into the tab link,
            // so the link always stays one parameter even if the id holds '&' or '#'.
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            @__w.Write("&amp;subdet=Vmwareserver&amp;long=1\" class=\"");
            @__w.Write(LS.General.getSubclass("Vmwareserver"));
            @__w.Write("\">ESXi server</a>\r\n                                    </td>\r\n                     " +
                    "               <td valign=\"middle\">\r\n                                        <s" +
                    "pan class=\"small\">\r\n                                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/systemproduct.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r" +
                    "\n");
            @__w.Write("\r\n                                        </span>\r\n                                 " +
                    "       <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configvmwareserver.aspx?AssetID=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            @__w.Write("&amp;subdet=Productinfo&amp;long=1\" class=\"");
            @__w.Write(LS.General.getSubclass("Productinfo"));
            @__w.Write("\">Product info</a>\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        \r\n        ");
            
                    // Without the licensed feature, only the feature error page is executed inline
                    // and no host data is rendered at all.
                    if (!((global::assetmaster)Master).license.HasAccessToFeatures()) {

            
            @__w.Write("\r\n            <tr>\r\n                <td>\r\n                    ");
            // Server.Execute writes the error page's output into the current response at this
            // point, inside the table cell.
            this.Server.Execute(@"" + LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + (int) @LS.Enums.Features.Vcenter + "");
            @__w.Write("\r\n                </td>\r\n            </tr>\r\n        ");

                    }
                    else {
                    // The "subdet" query value picks exactly one section; any other value, or
                    // none, renders only the tab menu.
                    if (EsxiMachine != null && Request["subdet"] == "Vmwareserver") {

            
            @__w.Write("\r\n                <tr>\r\n                    <td>\r\n                        <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                            ");

                            // DeclaredOnly limits the table to properties defined on Esxi itself,
                            // so inherited members never show up as rows.
                            var esxiServerProperties = typeof(LS.Models.vCenter.Esxi).GetProperties(BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance);
                            // Names are compared in lower case, so each entry here has to be the
                            // lower-cased property name to hide it.
                            var columnsNotToShow = new List<string> { "id", "datacenterid", "datastoreid", "assetid", "vmwareid", "assettype", "datastoreclusterid", "numguests", "internalkey", "esxiclusterid" };

                            // Sorting by property name gives a stable alphabetical row order,
                            // because reflection does not promise any order.
                            foreach (var esxiServerProperty in esxiServerProperties.OrderBy(x => x.Name))
                            {
                            // Null values and values whose text is empty are skipped, so an unset
                            // property never produces an empty row.
                            if (esxiServerProperty.GetValue(EsxiMachine, null) != null && !string.IsNullOrEmpty(esxiServerProperty.GetValue(EsxiMachine, null).ToString()) && !columnsNotToShow.Contains(esxiServerProperty.Name.ToLower(CultureInfo.InvariantCulture)))
                            {
                                // A name ending in "MB" is shown without that suffix; for example
                                // "FreeSpaceMB" becomes the label split from "FreeSpace".
                                bool isMB = esxiServerProperty.Name.ToLower().EndsWith("mb");
                            
                            @__w.Write("\r\n                                    <tr ");
                            if ((k % 2) == 0) {
                            @__w.Write("class=\"ne\"");
                            }
                            @__w.Write(">\r\n                                        <td align=\"right\" valign=\"top\" class=\"stippel\" width=\"24\" style=\"white-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>\r\n                                        <td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\"><b>");

                                            @__w.Write(HttpUtility.HtmlEncode((isMB) ? LS.Strings.CamelCaseSplit(esxiServerProperty.Name.Substring(0, esxiServerProperty.Name.Length - 2)) : LS.Strings.CamelCaseSplit(esxiServerProperty.Name)));
                                        
                            @__w.Write(":&nbsp;</b></td>\r\n                                        <td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">\r\n                                        \r\n                                            ");

                                                // A nullable DateTime reaches this cast only when it
                                                // has a value, because null values were filtered out
                                                // above.
                                                if (esxiServerProperty.PropertyType == typeof(DateTime) || esxiServerProperty.PropertyType == typeof(DateTime?)) {
                                                
                            @__w.Write(HttpUtility.HtmlEncode((((DateTime)esxiServerProperty.GetValue(EsxiMachine, null)).ToString(LS.User.Current().DateTimeFormat))));
                            
                            @__w.Write("\r\n                                            ");

                                                } else if (esxiServerProperty.Name.ToLower() == "hostmaxvirtualdiskcapacity" || esxiServerProperty.Name.ToLower() == "memorysize") {
                                                
                            @__w.Write(HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat(esxiServerProperty.GetValue(EsxiMachine, null).ToString(), true)));
                            
                            @__w.Write("\r\n                                            ");

                                                } else if (esxiServerProperty.PropertyType == typeof(bool) || esxiServerProperty.PropertyType == typeof(bool?)) {
                                                
                            @__w.Write(HttpUtility.HtmlEncode(((bool)esxiServerProperty.GetValue(EsxiMachine, null)) ? "yes" : "no"));
                            
                            @__w.Write("\r\n                                            ");

                                                } else {
                                                
                            @__w.Write(HttpUtility.HtmlEncode(esxiServerProperty.GetValue(EsxiMachine, null).ToString()));
                            
                            @__w.Write("\r\n                                            ");

                                                }
                                            
                            @__w.Write("\r\n                                        </td>\r\n                                        <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\r\n                                    </tr>\r\n                                    ");

                            k++;
                             }
                             }
            
            @__w.Write("\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n            ");

                    }
                    // Product info needs both the host and its product record; if either is
                    // missing, the fallback message below covers it.
                    if (EsxiMachine != null && Request["subdet"] == "Productinfo" && ProductInfo != null) {

            
            @__w.Write("\r\n                    <tr>\r\n                        <td>\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                                ");

                                var hostProductInfoProperties = typeof(LS.Models.vCenter.VmwareProductInfo).GetProperties(BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance);
                                var columnsNotToShowInfoProduct = new List<string> { "id", "vcenterid" };

                                // Same rendering rules as the host table: declared public
                                // properties only, alphabetical order, empty values skipped, and
                                // the MB suffix stripped from labels.
                                foreach (var peuhProductInfoProperty in hostProductInfoProperties.OrderBy(x => x.Name))
                                {
                                // Only the id columns are hidden here, compared in lower case.
                                if (peuhProductInfoProperty.GetValue(ProductInfo, null) != null && !string.IsNullOrEmpty(peuhProductInfoProperty.GetValue(ProductInfo, null).ToString()) && !columnsNotToShowInfoProduct.Contains(peuhProductInfoProperty.Name.ToLower(CultureInfo.InvariantCulture)))
                                {
                                    bool isMB = peuhProductInfoProperty.Name.ToLower().EndsWith("mb");
                                
                            
            @__w.Write("\r\n                                        <tr ");
                                if ((k % 2) == 0) {
                                
            @__w.Write("class=\"ne\"");
                                
                            }
            @__w.Write(">\r\n                                            <td align=\"right\" valign=\"top\" class=\"stippel\" width=\"24\" style=\"white-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>\r\n                                            <td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\"><b>");

                                                @__w.Write(HttpUtility.HtmlEncode((isMB) ? LS.Strings.CamelCaseSplit(peuhProductInfoProperty.Name.Substring(0, peuhProductInfoProperty.Name.Length - 2)) : LS.Strings.CamelCaseSplit(peuhProductInfoProperty.Name)));
                                            
            @__w.Write(":&nbsp;</b></td>\r\n                                            <td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">\r\n                                        \r\n                                                ");

                                                    if (peuhProductInfoProperty.PropertyType == typeof(DateTime) || peuhProductInfoProperty.PropertyType == typeof(DateTime?)) {
                                                    
            @__w.Write(HttpUtility.HtmlEncode((((DateTime)peuhProductInfoProperty.GetValue(ProductInfo, null)).ToString(LS.User.Current().DateTimeFormat))));
            
            @__w.Write("\r\n                                                ");

                                                    } else if (peuhProductInfoProperty.PropertyType == typeof(bool) || peuhProductInfoProperty.PropertyType == typeof(bool?)) {
                                                    
            @__w.Write(HttpUtility.HtmlEncode(((bool)peuhProductInfoProperty.GetValue(ProductInfo, null)) ? "yes" : "no"));
            
            @__w.Write("\r\n                                                ");

                                                    } else {
                                                    
            @__w.Write(HttpUtility.HtmlEncode(peuhProductInfoProperty.GetValue(ProductInfo, null).ToString()));
            
            @__w.Write("\r\n                                                ");

                                                    }
                                                
            @__w.Write("\r\n                                            </td>\r\n                                            <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\r\n                                        </tr>\r\n                                        ");

                            k++;
                             }
                             }
            
            @__w.Write("\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                ");

                    }
                
            }
            
            @__w.Write("\r\n    </table>\r\n    \r\n    ");

                // The "No information found" message is shown only to licensed users; unlicensed
                // users already saw the feature error.
                if (((global::assetmaster)Master).license.HasAccessToFeatures()) {
                    // This matches the section conditions above, so the message appears exactly
                    // when the selected section had no data to render.
                    if ((EsxiMachine == null && Request["subdet"] == "Vmwareserver") || (ProductInfo == null && Request["subdet"] == "Productinfo")) {
            
            @__w.Write("\r\n        <div style=\"padding: 10px;\">No information found.</div>\r\n    ");

                    }
                }
            
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(configvmwareserver_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.ContentType = "text/html";
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.ResponseEncoding = "utf-8";
            // ViewState and event validation are off because this page only renders read-only
            // output and posts nothing back.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.@InitializeCulture();
            this.@AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.@AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(configvmwareserver_aspx.@__fileDependencies);
            // Request validation runs here, after the control tree is built, and covers the query
            // values read during rendering.
            this.@Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1609319133;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
