/*
 * Writes a bare HTML fragment, with no master page, listing network interfaces from the Interfaces
 * collection, or a short message when the collection is empty. Entries that follow one another and
 * share a name or description are grouped. Only a group's first row shows the icon, name, enabled
 * checkbox and description. Later rows in the group leave those cells blank, and a row whose
 * address and subnet repeat the row before it is skipped. The row shading changes at each new
 * group. After the tree is built, FrameworkInitialize also turns on request input validation.
 */
#pragma warning disable 1591

using LS;
using LS.Models;

namespace ASP
{
    
    
    /// <summary>
    /// Scanning_AssetRadar_Interfaces
    /// </summary>
    public class scanning_assetradar_interfaces_aspx : global::Scanning_AssetRadar_Interfaces, System.Web.IHttpHandler
    {

        /// <summary>
        /// Shared by all instances; set once by the first constructor.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Filled by the constructor and attached to each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public scanning_assetradar_interfaces_aspx() 
        
        {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Scanning/AssetRadar/Interfaces.aspx";
            if ((global::ASP.scanning_assetradar_interfaces_aspx.@__initialized == false))
            {
                // Only the page and its own code file are listed, since this page uses no master
                // page.
                dependencies = new string[2];
                dependencies[0] = "~/Scanning/AssetRadar/Interfaces.aspx";
                dependencies[1] = "~/Scanning/AssetRadar/Interfaces.aspx.cs";
                global::ASP.scanning_assetradar_interfaces_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.scanning_assetradar_interfaces_aspx.@__initialized = true;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.scanning_assetradar_interfaces_aspx @__ctrl)
        {
 @__ctrl.EnableViewState = false;
            this.InitializeCulture();
 // A single render delegate writes the whole fragment; no child controls are created.
 @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            // An empty collection skips the table and writes the "No interfaces found yet."
            // message instead.
            if (Interfaces.Count > 0)
            {
            @__w.Write("\r\n" +
                    "    <table class=\"configtable scanServerInterfacesTable\" cellpadding=\"0\" cellspacing=\"0\">\r\n" +
                    "        <thead>\r\n" +
                    "            <th></th>\r\n" +
                    "            <th>Name</th>\r\n" +
                    "            <th>Enabled</th>\r\n" +
                    "            <th>Description</th>\r\n" +
                    "            <th>IP Address</th>\r\n" +
                    "            <th>Subnet</th>\r\n" +
                    "            <th>IP Range</th>\r\n" +
                    "        </thead>\r\n" +
                    "        <tbody>\r\n" +
                    "            ");
                 
                        // These hold the previous row's values. Starting them empty means the
                        // first entry opens a new group, unless its Name or Description is itself
                        // empty.
                        string oldName = string.Empty;
                        string oldDescription = string.Empty;
                        string oldIpMachine = string.Empty;
                        string oldIpSubnet = string.Empty;
                        // Starts true so that the first group's flip sets it to false; groups then
                        // alternate, with the second group getting the "even" class.
                        bool even = true;
                     foreach (InitialNetworkInterface networkInterface in Interfaces)
                       {
                          // A new group starts only when both Name and Description differ from the
                          // previous entry. For example, eth0/X followed by eth0/Y stays in the
                          // same group. Clearing the stored address and subnet ensures that a new
                          // group's first row is never skipped.
                          if (oldName != networkInterface.Name && oldDescription != networkInterface.Description)
                          {
                             even = !even;
                             oldIpMachine = string.Empty;
                             oldIpSubnet = string.Empty;
                          }
                          else if (string.Equals(oldIpMachine, networkInterface.IpMachine) && string.Equals(oldIpSubnet, networkInterface.IpSubnet))
                          {
                             // Skipping without updating the stored values is harmless, because
                             // the skipped entry already matches them.
                             continue;
                          }
            @__w.Write("\r\n                    <tr ");
                        if (even)
                        {
            @__w.Write("class=\"even\"");
                        }
            @__w.Write(" data-interfaceid=\"");
            // The interface ID is HTML-encoded into the data-interfaceid attribute so that each
            // row can be found by its ID.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(networkInterface.InterfaceId));
            @__w.Write("\">\r\n                        ");
                         // Repeats the test from the group check above. The stored values are not
                         // updated until after the row is written, so the result is the same.
                         if (oldName != networkInterface.Name && oldDescription != networkInterface.Description)
                         {
            @__w.Write("\r\n" +
                    "                            <td style=\"min-width: 16px; max-width: 16px;\"><img alt=\"\" src=\"");
                                           @__w.Write(General.PathPrefix());
            @__w.Write("images/networkdev.png\" width=\"16\" height=\"16\"/></td>\r\n" +
                    "                            <td ");
                            // Fixed column widths apply only when SingleServer is false; otherwise
                            // the cells size freely.
                            if (!SingleServer)
                            {
            @__w.Write("style=\"min-width: 160px; max-width: 160px;\"");
                            }
            @__w.Write(" title=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(networkInterface.Name));
            @__w.Write("\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(networkInterface.Name));
            @__w.Write("</td>\r\n" +
                    "                            <td style=\"min-width: 30px; max-width: 30px;\"><input type=\"checkbox\" ");
                                                                                           // Without feature access the checkbox is written
                                                                                           // disabled, but it still shows the interface's
                                                                                           // EnabledForAssetRadar state.
                                                                                           if (!Licence.HasAccessToFeatures())
                                                                                           {
            @__w.Write("disabled=\"disabled\"");
                                                                                           }
                                                                                                   if (networkInterface.EnabledForAssetRadar)
                                                                                                   {
            @__w.Write("checked=\"checked\"");
                                                                                                   }
            @__w.Write(" class=\"enableInterface\"/></td>\r\n" +
                    "                            <td ");
                            if (!SingleServer)
                            {
            @__w.Write("style=\"min-width: 240px; max-width: 240px;\"");
                            }
            @__w.Write(" class=\"interfaceDescription\" title=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(networkInterface.Description));
            @__w.Write("\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(networkInterface.Description));
            @__w.Write("</td>\r\n                        ");
                         }
                         else
                         {
            // Four empty cells stand in for the icon, name, checkbox and description columns, so
            // that the address cells stay aligned.
            @__w.Write("\r\n" +
                    "                            <td></td>\r\n" +
                    "                            <td></td>\r\n" +
                    "                            <td></td>\r\n" +
                    "                            <td></td>\r\n" +
                    "                        ");
                         }
            @__w.Write("\r\n                        <td ");
                        if (!SingleServer)
                        {
            @__w.Write("style=\"min-width: 110px; max-width: 110px;\"");
                        }
            @__w.Write(" title=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(networkInterface.IpMachine));
            @__w.Write("\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(networkInterface.IpMachine));
            @__w.Write("</td>\r\n                        <td ");
                        if (!SingleServer)
                        {
            @__w.Write("style=\"min-width: 110px; max-width: 110px;\"");
                        }
            @__w.Write(" title=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(networkInterface.IpSubnet));
            @__w.Write("\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(networkInterface.IpSubnet));
            @__w.Write("</td>\r\n                        <td ");
                        if (!SingleServer)
                        {
            @__w.Write("style=\"min-width: 190px; max-width: 190px;\"");
                        }
            @__w.Write(" title=\"");
            // The range cell shows IpStart and IpEnd joined by " - ", and the title attribute
            // carries the same text.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(networkInterface.IpStart));
            @__w.Write(" - ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(networkInterface.IpEnd));
            @__w.Write("\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(networkInterface.IpStart));
            @__w.Write(" - ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(networkInterface.IpEnd));
            @__w.Write("</td>\r\n                    </tr>\r\n                ");
                          // Updated only after the row is written, so the next entry is compared
                          // with this one.
                          oldName = networkInterface.Name; 
                          oldDescription = networkInterface.Description; 
                          oldIpMachine = networkInterface.IpMachine; 
                          oldIpSubnet = networkInterface.IpSubnet; 
                   }

            @__w.Write("\r\n        </tbody>\r\n    </table>\r\n");
}
else
{
            @__w.Write("\r\n    <div style=\"margin: 10px;\">No interfaces found yet.</div>\r\n");
}
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void @FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.scanning_assetradar_interfaces_aspx.@__fileDependencies);
            // Turns on ASP.NET request validation for the request's input collections.
            this.Request.ValidateInput();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int @GetTypeHashCode()
        {
            // Returns the same constant for every instance.
            return -1028391476;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void @ProcessRequest(System.Web.HttpContext context)
        {
            // Request handling is left entirely to the base page.
            base.@ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
