/*
 * Renders the virtualization summary part of an asset page as raw HTML written to an
 * HtmlTextWriter. The constructor sets the page's virtual path and, in the first instance only,
 * caches a file dependency object in static fields. FrameworkInitialize then builds the tree,
 * which turns off view state, initializes culture and installs __Render__control1 as the render
 * delegate, and afterwards attaches the cached dependencies and enables request validation.
 * __Render__control1 reads data members and the Type value inherited from the base class. It
 * writes, in a fixed order, tables for guest networks, snapshots, network interfaces per network
 * type, guests, datacenters, host clusters, hosts, datastore clusters and datastores, then a
 * key-value summary block, with a local counter i carrying row-shading state from the interface
 * tables into the guest table.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Linq;
    
    
    /// <summary>
    ///vmwaresummarydata_aspx class.
    ///</summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class asset_summary_vmwaresummarydata_aspx : global::Asset_Summary_VmwareSummaryData, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Flips to true in the first constructor run of this page type within the application
        /// domain; every later instance skips the dependency setup and reuses __fileDependencies as
        /// it stands.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Shared by all instances: it holds the object GetWrappedFileDependencies built from the
        /// markup path and its code file path. FrameworkInitialize passes this same object to
        /// AddWrappedFileDependencies on each request, so it must be filled before the first
        /// FrameworkInitialize call.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        ///Default constructor.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_summary_vmwaresummarydata_aspx() {
            // Runs for every instance, not just the first, because AppRelativeVirtualPath is
            // per-instance state; it names the same markup file that heads the dependency list
            // below.
            base.AppRelativeVirtualPath = "~/Asset/Summary/VmwareSummaryData.aspx";
            // Only the first instance in the application domain enters this block; every later
            // construction sees true and leaves the static fields untouched.
            if ((global::ASP.asset_summary_vmwaresummarydata_aspx.@__initialized == false)) {
                string[] dependencies;
                // A fixed two-element list holding the markup file and its code file, both as
                // app-relative paths starting with ~/, in the same form as the virtual path set
                // above.
                dependencies = new string[2];
                dependencies[0] = "~/Asset/Summary/VmwareSummaryData.aspx";
                dependencies[1] = "~/Asset/Summary/VmwareSummaryData.aspx.cs";
                // The wrapped result is computed once here and cached; the raw string array is not
                // kept, so any change to the list has to be made before this call.
                global::ASP.asset_summary_vmwaresummarydata_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the cached object has been stored, so within one thread an
                // instance that reads true always finds __fileDependencies already assigned.
                global::ASP.asset_summary_vmwaresummarydata_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        ///BuildControlTree method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(asset_summary_vmwaresummarydata_aspx @__ctrl) {
            #line 1 "NA"
            // Disables view state for the page as a whole, so none of the rendered output carries
            // state back to the server in a hidden field; the render method writes plain markup
            // with no server controls whose state would need restoring.
            this.EnableViewState = false;
            #line default
            #line hidden
            // Called while the tree is built and before the render delegate is registered, so
            // whatever culture it sets is already in effect when the render method later formats
            // numbers and dates.
            this.InitializeCulture();
            #line 1 "NA"
            #line default
            #line hidden
            // The page gets no child controls; its entire output comes from __Render__control1,
            // which ASP.NET calls through this delegate when the page renders, so every change to
            // the markup must be made in that method.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        ///__Render__control1 method.
        ///</summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // A single counter shared by several sections. The interface tables reset it to 1 and
            // count the rows they write, the guest table reads it for row shading without
            // resetting it, and the datastore table sets it back to 0 before using it. Its value
            // after one section is therefore the starting shade of the next section that reads it.
            int i = 0;
            
            #line 3 "VmwareSummaryData.aspx"
            // The guest network table is written when DsGuestNetwork has any entry, or when Type
            // equals 70 even with none. Example: Type 70 with an empty list gives the heading and
            // the column header row but no data rows, while any other Type with an empty list
            // writes nothing.
            if (DsGuestNetwork.Count > 0 || Type == 70) {
                
                #line default
                #line hidden
            // Opens the outer two-row layout table whose first row carries the bold section
            // heading. Every image and link in the method is addressed by writing the result of
            // LS.General.PathPrefix() immediately before a relative path such as images/ or
            // asset.aspx.
            @__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n      <tr>\r\n" +
                    "          <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"white-space: n" +
                    "owrap;\"><strong><img src=\"");
            
            #line 6 "VmwareSummaryData.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Inner table header: two unlabeled narrow cells for the status dot and the interface
            // icon, nine labeled columns, then a 100% wide empty cell that absorbs spare width so
            // the data columns keep their natural size. Each data row below writes twelve cells in
            // the same order.
            @__w.Write("images/CitrixVirtualInterface_2_16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" " +
                    "align=\"absbottom\" />VMware Guest Networks</strong></td>\r\n      </tr>\r\n      <t" +
                    "r>\r\n          <td valign=\"top\"><table width=\"100%\" border=\"0\" cellpadding=\"2\" " +
                    "cellspacing=\"0\">\r\n              <thead>\r\n              <tr class=\"sml\">\r\n     " +
                    "             <td valign=\"middle\" class=\"tblcell\" width=\"16\"></td>\r\n             " +
                    "     <td valign=\"middle\" class=\"tblcell\"></td>\r\n                  <td valign=\"mid" +
                    "dle\" class=\"tblcell\">Name</td>\r\n                  <td valign=\"middle\" class=\"tb" +
                    "lcell\">MAC</td>\r\n                  <td valign=\"middle\" class=\"tblcell\"style=\"whi" +
                    "te-space: nowrap;\">IP Address</td> \r\n                  <td valign=\"middle\" class=" +
                    "\"tblcell\"style=\"white-space: nowrap;\">Domain Name</td>\r\n                  <td v" +
                    "align=\"middle\" class=\"tblcell\">DNS</td> \r\n                  <td valign=\"middle\" " +
                    "class=\"tblcell\">Mask</td>\r\n                  <td valign=\"middle\" class=\"tblcell" +
                    "\"style=\"white-space: nowrap;\">IPv6 Address</td>\r\n                  <td valign=\"m" +
                    "iddle\" class=\"tblcell\"style=\"white-space: nowrap;\">IPv4 DHCP Enabled</td>\r\n     " +
                    "             <td valign=\"middle\" class=\"tblcell\"style=\"white-space: nowrap;\">IPv6" +
                    " DHCP Enabled</td>\r\n                  <td valign=\"middle\" class=\"tblcell\" width=" +
                    "\"100%\">&nbsp;</td>\r\n              </tr>\r\n              </thead>\r\n              ");
            
            #line 30 "VmwareSummaryData.aspx"
                // Indexes the list from 0 to Count - 1 and writes one row per entry with no
                // filtering; unlike the later tables, these rows get no alternating ne class.
                for (int j = 0; j < DsGuestNetwork.Count; j++) {
                
            #line default
            #line hidden
            @__w.Write("\r\n                  <tr>\r\n                      <td width=\"20\" align=\"center\">\r\n" +
                    "                            ");
            
            #line 33 "VmwareSummaryData.aspx"
                          // IsConnected alone chooses the status dot: true gives ok.png titled
                          // Connected, false gives neutral.png titled Not connected; no other
                          // state is shown.
                          if (DsGuestNetwork[j].IsConnected) {
                            
            #line default
            #line hidden
            @__w.Write("\r\n                                <img src=\"");
            
            #line 34 "VmwareSummaryData.aspx"
                                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/ok.png\" alt=\"\" width=\"10\" height=\"10\" title=\"Connected\"/>\r\n        " +
                    "                        ");
            
            #line 35 "VmwareSummaryData.aspx"
                          } else {
                            
            #line default
            #line hidden
            @__w.Write("\r\n                                <img src=\"");
            
            #line 36 "VmwareSummaryData.aspx"
                                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/neutral.png\" alt=\"\" width=\"10\" height=\"10\" title=\"Not connected\"/>\r\n" +
                    "                                ");
            
            #line 37 "VmwareSummaryData.aspx"
                          }
                        
            #line default
            #line hidden
            @__w.Write("\r\n                      </td>\r\n                      <td width=\"20\" align=\"" +
                    "center\"><img src=\"");
            
            #line 39 "VmwareSummaryData.aspx"
                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The second cell always shows the same interface icon; only the first cell varies
            // with connection state.
            @__w.Write("images/CitrixVirtualInterface16.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n  " +
                    "                    <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 40 "VmwareSummaryData.aspx"
                                                       // Every text field of the entry is HTML-encoded
                                                       // before it is written, so characters such as < or &
                                                       // in a name, address or domain appear as text
                                                       // instead of breaking the table markup.
                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(DsGuestNetwork[j].Name));
            
            #line default
            #line hidden
            @__w.Write("</td> \r\n                      <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 41 "VmwareSummaryData.aspx"
                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(DsGuestNetwork[j].Mac));
            
            #line default
            #line hidden
            @__w.Write("</td> \r\n                      <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 42 "VmwareSummaryData.aspx"
                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(DsGuestNetwork[j].IpAddress));
            
            #line default
            #line hidden
            @__w.Write("</td> \r\n                      <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 43 "VmwareSummaryData.aspx"
                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(DsGuestNetwork[j].DomainName));
            
            #line default
            #line hidden
            @__w.Write("</td> \r\n                      <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 44 "VmwareSummaryData.aspx"
                                                       // DnsAddresses and, further down, Ipv6Addresses are
                                                       // each written as one encoded string in one cell, so
                                                       // several addresses appear with whatever separators
                                                       // that string already holds.
                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(DsGuestNetwork[j].DnsAddresses));
            
            #line default
            #line hidden
            @__w.Write("</td> \r\n                      <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 45 "VmwareSummaryData.aspx"
                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(DsGuestNetwork[j].SubnetMask));
            
            #line default
            #line hidden
            @__w.Write("</td> \r\n                      <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 46 "VmwareSummaryData.aspx"
                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(DsGuestNetwork[j].Ipv6Addresses));
            
            #line default
            #line hidden
            @__w.Write("</td> \r\n                      <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 47 "VmwareSummaryData.aspx"
                                                       // Ipv4DhcpEnabled is nullable, and GetValueOrDefault
                                                       // turns null into false, so an unknown setting
                                                       // prints no exactly like an explicit false. Example:
                                                       // null gives no, false gives no, true gives yes.
                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(DsGuestNetwork[j].Ipv4DhcpEnabled.GetValueOrDefault() ? "yes" : "no"));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                      <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 48 "VmwareSummaryData.aspx"
                                                       // The IPv6 flag follows the same rule: only a stored
                                                       // true prints yes.
                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(DsGuestNetwork[j].Ipv6DhcpEnabled.GetValueOrDefault() ? "yes" : "no"));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                      <td class=\"lef\" style=\"white-space: nowrap\">&nbs" +
                    "p;</td>\r\n                  </tr>\r\n              ");
            
            #line 50 "VmwareSummaryData.aspx"
                }
            
            #line default
            #line hidden
            // Closes the inner table, its cell and row, then the outer table; the trailing br
            // spaces this section from whatever section is written next.
            @__w.Write("\r\n          </table></td>\r\n      </tr>\r\n  </table>\r\n  <br />    \r\n");
            
            #line 54 "VmwareSummaryData.aspx"
            }
            
            #line default
            #line hidden
            
            #line 55 "VmwareSummaryData.aspx"
            // Snapshots use the same gate as guest networks: any snapshot at all, or Type 70 with
            // an empty list, which yields only the heading and the column header.
            if (DsGuestSnapshot.Count > 0 || Type == 70) {
                
                #line default
                #line hidden
            @__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n      <tr>\r\n" +
                    "          <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"white-space: n" +
                    "owrap;\"><strong><img src=\"");
            
            #line 58 "VmwareSummaryData.aspx"
                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Four header cells (icon, Name, Created and the wide spacer) match the four cells
            // each snapshot row writes.
            @__w.Write("images/camera.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom" +
                    "\" />VMware Guest Snapshots</strong></td>\r\n      </tr>\r\n      <tr>\r\n          <td" +
                    " valign=\"top\"><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">" +
                    "\r\n              <thead>\r\n              <tr class=\"sml\">\r\n                  <td" +
                    " valign=\"middle\" class=\"tblcell\"></td>\r\n                  <td valign=\"middle\"" +
                    " class=\"tblcell\">Name</td>\r\n                  <td valign=\"middle\" class=\"tblcel" +
                    "l\">Created</td>\r\n                  <td valign=\"middle\" class=\"tblcell\" width=\"1" +
                    "00%\">&nbsp;</td>\r\n              </tr>\r\n              </thead>\r\n              ");
            
            #line 69 "VmwareSummaryData.aspx"
                // One row per snapshot in list order, without filtering and without alternating
                // row shading.
                for (int j = 0; j < DsGuestSnapshot.Count; j++) {
                
            #line default
            #line hidden
            @__w.Write("\r\n                  <tr>\r\n                      <td width=\"20\" align=\"cente" +
                    "r\"><img src=\"");
            
            #line 71 "VmwareSummaryData.aspx"
                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/slide.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                   " +
                    "   <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 72 "VmwareSummaryData.aspx"
                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(DsGuestSnapshot[j].Name));
            
            #line default
            #line hidden
            @__w.Write("</td> \r\n                      <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 73 "VmwareSummaryData.aspx"
                                                       // CreateTime is formatted with the DateTimeFormat
                                                       // string of the object LS.User.Current() returns and
                                                       // then HTML-encoded. That lookup is repeated for
                                                       // every row and for every date column in the later
                                                       // tables.
                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(DsGuestSnapshot[j].CreateTime.ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            @__w.Write("</td> \r\n                      <td class=\"lef\" style=\"white-space: nowrap\">&nbs" +
                    "p;</td>\r\n                  </tr>\r\n              ");
            
            #line 75 "VmwareSummaryData.aspx"
                }
            
            #line default
            #line hidden
            // Closes the snapshot section the same way the network section was closed, including
            // the spacing br.
            @__w.Write("\r\n          </table></td>\r\n      </tr>\r\n  </table>\r\n  <br />\r\n");
            
            #line 79 "VmwareSummaryData.aspx"
            }
            
            #line default
            #line hidden
            
            #line 80 "VmwareSummaryData.aspx"
            // Goes through every value of LS.Enums.VCenterNetworkType in the order Enum.GetValues
            // returns them and opens at most one interface table per value; the foreach unboxes
            // each value from GetValues to the enum.
            foreach (LS.Enums.VCenterNetworkType networkType in Enum.GetValues(typeof(LS.Enums.VCenterNetworkType))) {
                
            #line default
            #line hidden
            
            #line 81 "VmwareSummaryData.aspx"
                // A table for this type opens when the Any check succeeds. Because && binds
                // tighter than ||, each row is tested as: NetworkType equal to this type, or (Type
                // is 18 or 69, and Type is not 18), and that second part is true exactly when Type
                // is 69. Example: with Type 69, any non-empty DsVmwareNetwork opens a table for
                // every type, while an empty one opens none; with Type 18, only types that have
                // rows get a table. Field<int> needs NetworkType to hold an int.
                if (DsVmwareNetwork.AsEnumerable().Any(x => x.Field<int>("NetworkType") == (int)networkType
                                                    || (Type == 18 || Type == 69) && Type != 18)) {
                
                #line default
                #line hidden
            // Heading row of the per-type table: the image file name comes from GetHeadIcon for
            // this type, and the label is the type's description from GetDescription, lower-cased,
            // between fixed words; both are HTML-encoded.
            @__w.Write(" \t\t\r\n\t\t<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n\t" +
                    "\t\t<tr>\r\n\t\t\t\t<td width=\"50%\" valign=\"middle\" class=\"compmenu\"><strong><img" +
                    " src=\"");
            
            #line 88 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 88 "VmwareSummaryData.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.vCenterNetworkTypeMethods.GetHeadIcon(networkType)));
            
            #line default
            #line hidden
            @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> VMware ");
            
            #line 88 "VmwareSummaryData.aspx"
                                                                                                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Extensions.EnumExtension.GetDescription(networkType).ToLower()));
            
            #line default
            #line hidden
            // Twelve header cells: icon, Name, IP Address, Subnet, MAC, Connection, IPv6 Address,
            // Speed, Mtu, Last Seen, Last Changed and the wide spacer. Each row written below
            // produces the same twelve cells.
            @__w.Write(" interfaces</strong></td>\r\n\t\t\t</tr>\r\n\t\t\t<tr>\r\n\t\t\t\t<td valign=\"top\" >\r\n" +
                    "\t\t\t\t\t<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n\t\t" +
                    "\t\t\t\t<tr class=\"sml\">\r\n\t\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell\">&" +
                    "nbsp;</td>\r\n\t\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell\">Name</td>\r\n\t\t\t\t\t" +
                    "\t\t<td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">IP Addres" +
                    "s</td>\r\n\t\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowra" +
                    "p\">Subnet</td>\r\n\t\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell\" style=\"white-space:" +
                    " nowrap\">MAC</td>\r\n\t\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell\" style=\"white-" +
                    "space: nowrap\">Connection</td>\r\n\t\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell\" " +
                    "style=\"white-space: nowrap\">IPv6 Address</td>\r\n\t\t\t\t\t\t\t<td valign=\"middle\" cl" +
                    "ass=\"tblcell\" style=\"white-space: nowrap\">Speed</td>\r\n\t\t\t\t\t\t\t<td valign=\"mi" +
                    "ddle\" class=\"tblcell\" style=\"white-space: nowrap\">Mtu</td>\r\n\t\t\t\t\t\t\t<td valign" +
                    "=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Last Seen</td>\r\n\t\t\t\t\t\t\t" +
                    "<td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Last Changed</td>" +
                    "\r\n\t\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n\t" +
                    "\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t");
            
            #line 96 "VmwareSummaryData.aspx"
						// Restarts the counter for each type table that opens and raises it once
						// per row written. After the enum loop, i is 1 plus the rows written into
						// the last table opened, or 1 if that table's type was neither virtual nor
						// physical, or 0 if no table opened at all. The guest table starts its
						// shading from that value.
						i = 1;
						// Rows are listed only for types whose description, lower-cased, is
						// exactly virtual or physical; a table opened for any other type keeps its
						// heading and column header but gets no rows. The description is computed
						// twice in this condition and once more in the heading above.
						if (LS.Extensions.EnumExtension.GetDescription(networkType).ToLower() == "virtual" || LS.Extensions.EnumExtension.GetDescription(networkType).ToLower() == "physical")
						{
							// Scans the whole DataTable by position instead of filtering, because
							// the duplicate test below compares each row with the row directly
							// before it in table order, which may belong to another network type.
							for (int j = 0; j < DsVmwareNetwork.Rows.Count; j++) {
								// The cast unboxes the NetworkType cell, so the column must hold
								// an int for every row reached here; rows of other types are
								// skipped without writing anything or changing i.
								if ((int) DsVmwareNetwork.Rows[j]["NetworkType"] == (int) networkType) {
									
									// Filter duplicate records, as lan index table contains multiple copies of the samer record
									if (j <= 0 || !(DsVmwareNetwork.Rows[j]["LastSeen"].ToString() != "")
										|| !(DsVmwareNetwork.Rows[j]["name"].ToString() == DsVmwareNetwork.Rows[j - 1]["name"].ToString())
										|| !(DsVmwareNetwork.Rows[j]["ipaddress"].ToString() == DsVmwareNetwork.Rows[j - 1]["ipaddress"].ToString()))
									{
										
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t\t<tr ");
            
            #line 104 "VmwareSummaryData.aspx"
													// Shading uses j, the row's position in
													// DsVmwareNetwork, rather than its position in this
													// table, so the ne class depends on where the row
													// sits in the full DataTable.
													if (j % 2 == 0) {
														
            #line default
            #line hidden
            @__w.Write("class=\"ne\" ");
            
            #line 104 "VmwareSummaryData.aspx"
													}
												
            #line default
            #line hidden
            @__w.Write(">\r\n\t\t\t\t\t\t\t\t\t<td class=\"lef\" ><img src=\"");
            
            #line 105 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 105 "VmwareSummaryData.aspx"
                                                                                   // The icon file name comes from GetIcon on the row's
                                                                                   // own NetworkType cell cast back to the enum; since
                                                                                   // the row already matched the table's type, this
                                                                                   // equals GetIcon of networkType.
                                                                                   __w.Write(LS.Enums.vCenterNetworkTypeMethods.GetIcon((LS.Enums.VCenterNetworkType)DsVmwareNetwork.Rows[j]["NetworkType"]));
            
            #line default
            #line hidden
            @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n\t\t\t\t\t\t\t\t\t<td class=\"lef\" styl" +
                    "e=\"white-space: nowrap\">");
            
            #line 106 "VmwareSummaryData.aspx"
                                                       // The object overload of HtmlEncode turns the cell
                                                       // into text first, so a DBNull cell becomes an empty
                                                       // cell rather than an error.
                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(DsVmwareNetwork.Rows[j]["name"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 107 "VmwareSummaryData.aspx"
                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(DsVmwareNetwork.Rows[j]["ipaddress"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 108 "VmwareSummaryData.aspx"
                                                       // Subnet and MAC come straight from their columns,
                                                       // with the same encoding and null handling as name
                                                       // and ipaddress.
                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(DsVmwareNetwork.Rows[j]["subnet"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 109 "VmwareSummaryData.aspx"
                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(DsVmwareNetwork.Rows[j]["mac"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: nowrap\">\r\n\t\t\t\t" +
                    "\t\t\t\t\t\t");
            
            #line 111 "VmwareSummaryData.aspx"
													// The Connection cell gets switch details only when
													// both switchassetid and ipaddress have text.
													// ToString on a DBNull cell gives an empty string,
													// so a null in either column leaves the cell blank.
													if (!string.IsNullOrEmpty(DsVmwareNetwork.Rows[j]["switchassetid"].ToString()) && !string.IsNullOrEmpty(DsVmwareNetwork.Rows[j]["ipaddress"].ToString())) {
														
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t\t\t\t\t\t<img src=\"");
            
            #line 112 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Writes a switch icon, then a link to the switch's asset page whose rel attribute and
            // assetid query value both carry switchassetid and whose text is switchassetname, then
            // a connected-port image.
            @__w.Write("images/switch16.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n\t\t\t\t\t\t\t\t" +
                    "\t\t\t\t<a class=\"popup\" rel=\"");
            
            #line 113 "VmwareSummaryData.aspx"
                                                   __w.Write(System.Web.HttpUtility.HtmlEncode(DsVmwareNetwork.Rows[j]["switchassetid"]));
            
            #line default
            #line hidden
            @__w.Write("\" href=\"");
            
            #line 113 "VmwareSummaryData.aspx"
                                                                                                                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("asset.aspx?assetid=");
            
            #line 113 "VmwareSummaryData.aspx"
                                                                                                                                                                          __w.Write(System.Web.HttpUtility.HtmlEncode(DsVmwareNetwork.Rows[j]["switchassetid"]));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 113 "VmwareSummaryData.aspx"
                                                                                                                                                                                                               __w.Write(System.Web.HttpUtility.HtmlEncode(DsVmwareNetwork.Rows[j]["switchassetname"]));
            
            #line default
            #line hidden
            @__w.Write("</a> \r\n\t\t\t\t\t\t\t\t\t\t\t\t<img src=\"");
            
            #line 114 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/ethernet-connected.png\" height=\"12\" align=\"textbottom\" />\r\n\t\t\t\t\t\t\t\t" +
                    "\t\r\n\t\t\t\t\t\t\t\t\t\t\t\t");
            
            #line 116 "VmwareSummaryData.aspx"
															// Chooses how the port is named. When IfDescription
															// is empty and Portname has text, the cell reads
															// port followed by Portname; in every other case it
															// reads ifIndex, a bar and IfDescription, even when
															// both IfDescription and Portname are empty.
															if (String.IsNullOrEmpty(DsVmwareNetwork.Rows[j]["IfDescription"].ToString()) && !String.IsNullOrEmpty(DsVmwareNetwork.Rows[j]["Portname"].ToString()))
															{
																
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\tport ");
            
            #line 118 "VmwareSummaryData.aspx"
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsVmwareNetwork.Rows[j]["Portname"]));
            
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t");
            
            #line 119 "VmwareSummaryData.aspx"
															} else {
																
            #line default
            #line hidden
            
            #line 120 "VmwareSummaryData.aspx"
                                                // Example: ifIndex 3, IfDescription
                                                // GigabitEthernet0/3, ifName Gi0/3 and ifAlias
                                                // uplink give 3 | GigabitEthernet0/3 (Gi0/3 -
                                                // uplink); with ifAlias empty, the result is 3 |
                                                // GigabitEthernet0/3 (Gi0/3).
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(DsVmwareNetwork.Rows[j]["ifIndex"]));
            
            #line default
            #line hidden
            @__w.Write(" | ");
            
            #line 120 "VmwareSummaryData.aspx"
                                                                                          __w.Write(System.Web.HttpUtility.HtmlEncode(DsVmwareNetwork.Rows[j]["IfDescription"]));
            
            #line default
            #line hidden
            @__w.Write(" ");
            
            #line 120 "VmwareSummaryData.aspx"
                                                                                                                             
																// The bracketed part appears only when ifName has
																// text; ifAlias is nested inside it, so an alias
																// without a name is never shown.
																if (!String.IsNullOrEmpty(DsVmwareNetwork.Rows[j]["ifName"].ToString())) {
																	
            #line default
            #line hidden
            @__w.Write("(");
            
            #line 122 "VmwareSummaryData.aspx"
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(DsVmwareNetwork.Rows[j]["ifName"]));
            
            #line default
            #line hidden
            
            #line 122 "VmwareSummaryData.aspx"
                                                                            
																	if (!String.IsNullOrEmpty(DsVmwareNetwork.Rows[j]["ifAlias"].ToString())) {
																		
            #line default
            #line hidden
            @__w.Write(" - ");
            
            #line 124 "VmwareSummaryData.aspx"
                                                 __w.Write(System.Web.HttpUtility.HtmlEncode(DsVmwareNetwork.Rows[j]["ifAlias"]));
            
            #line default
            #line hidden
            
            #line 124 "VmwareSummaryData.aspx"
												   															}
												
            #line default
            #line hidden
            // Closes the bracket inside the same ifName check that opened it, so the output never
            // holds an unmatched bracket.
            @__w.Write(")");
            
            #line 125 "VmwareSummaryData.aspx"
  }
															}				
														}
													
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: no" +
                    "wrap\">");
            
            #line 127 "VmwareSummaryData.aspx"
                                               // IPv6Addresses is one column written as a single
                                               // encoded value.
                                               __w.Write(System.Web.HttpUtility.HtmlEncode(DsVmwareNetwork.Rows[j]["IPv6Addresses"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: nowrap\" align=\"righ" +
                    "t\">");
            
            #line 128 "VmwareSummaryData.aspx"
                                                     // Speed and Mtu are right-aligned and written as the
                                                     // raw cell values; no unit or scaling is applied
                                                     // here, unlike the memory and size columns later on.
                                                     __w.Write(System.Web.HttpUtility.HtmlEncode(DsVmwareNetwork.Rows[j]["Speed"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: nowrap\" align=\"righ" +
                    "t\">");
            
            #line 129 "VmwareSummaryData.aspx"
                                                     __w.Write(System.Web.HttpUtility.HtmlEncode(DsVmwareNetwork.Rows[j]["Mtu"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: nowrap;\">\r\n\t\t\t\t" +
                    "\t\t\t\t\t\t");
            
            #line 131 "VmwareSummaryData.aspx"
                                                // LastSeen is cast only when its text is non-empty,
                                                // so DBNull leaves the cell blank; when it has text,
                                                // the cell must hold a DateTime for the cast to
                                                // work.
                                                if (DsVmwareNetwork.Rows[j]["LastSeen"].ToString() != "") {
                                                    
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t\t\t\t\t<span>");
            
            #line 132 "VmwareSummaryData.aspx"
                                             // Formatted with the DateTimeFormat string of the
                                             // object LS.User.Current() returns, the same format
                                             // used for the other date-time columns on the page.
                                             __w.Write(((DateTime)(DsVmwareNetwork.Rows[j]["LastSeen"])).ToString(LS.User.Current().DateTimeFormat));
            
            #line default
            #line hidden
            @__w.Write("</span>\r\n\t\t\t\t\t\t\t\t\t\t");
            
            #line 133 "VmwareSummaryData.aspx"
                                                }
                                            
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: no" +
                    "wrap\">\r\n\t\t\t\t\t\t\t\t\t\t");
            
            #line 135 "VmwareSummaryData.aspx"
                                                // lastchanged follows the same rule as LastSeen:
                                                // blank for null, a formatted DateTime otherwise.
                                                if (DsVmwareNetwork.Rows[j]["lastchanged"].ToString() != "") {
                                                    
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t\t\t\t\t<span>");
            
            #line 136 "VmwareSummaryData.aspx"
                                             __w.Write(((DateTime)(DsVmwareNetwork.Rows[j]["lastchanged"])).ToString(LS.User.Current().DateTimeFormat));
            
            #line default
            #line hidden
            @__w.Write("</span>\r\n\t\t\t\t\t\t\t\t\t\t");
            
            #line 137 "VmwareSummaryData.aspx"
                                                }
                                            
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: no" +
                    "wrap\">&nbsp;</td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t\t");
            
            #line 140 "VmwareSummaryData.aspx"
													// Counts only rows that were written; rows of other
													// types and rows dropped as duplicates leave i
													// unchanged.
													i++;
												}
											}
										}
						}
						
            #line default
            #line hidden
            // Closes the type's table. This runs whenever the table was opened, so a type with no
            // qualifying rows still leaves an empty table with its heading.
            @__w.Write("\r\n\t\t\t\t\t</table>\r\n\t\t\t\t</td>\r\n\t\t\t</tr>\r\n\t\t</table>\r\n        <br />\r\n " +
                    "   ");
            
            #line 146 "VmwareSummaryData.aspx"
                }

            }
            
            #line default
            #line hidden
            
            #line 147 "VmwareSummaryData.aspx"
            // The guest table needs both a non-empty VmwareGuests and Type 18 or 69; with any
            // other Type value, nothing is written however many guests exist.
            if (VmwareGuests.Count > 0) {
					if(Type == 18 || Type == 69) {
			
            #line default
            #line hidden
            @__w.Write("\r\n\t<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n\t\t<tr" +
                    ">\r\n\t\t\t<td width=\"50%\" valign=\"middle\" class=\"compmenu\"><strong><img src=\"");
            
            #line 152 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Thirteen header cells: status, Name, Memory, Domain, Full Name, Tools Running
            // Status, Tools Version Status, CPU Count, Power State, Last Seen, Last Tried, Last
            // Changed and the spacer. The guest icon sits inside the Name cell, not in a column of
            // its own.
            @__w.Write("images/vmware.gif\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbotto" +
                    "m\" /></strong> <strong>VMware Guests</strong></td>\r\n\t\t</tr>\r\n\t\t<tr>\r\n\t\t\t<td " +
                    "valign=\"top\">\r\n\t\t\t\t<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspac" +
                    "ing=\"0\">\r\n\t\t\t\t\t<thead>\r\n\t\t\t\t\t\t<tr class=\"sml\">\r\n\t\t\t\t\t\t\t<td width" +
                    "=\"16\" valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n\t\t\t\t\t\t\t<td valign=" +
                    "\"middle\" class=\"tblcell\">Name</td>\r\n\t\t\t\t\t\t\t<td valign=\"middle\" class=\"t" +
                    "blcell\" style=\"white-space: nowrap\">Memory</td>\r\n\t\t\t\t\t\t\t<td valign=\"middle" +
                    "\" class=\"tblcell\" style=\"white-space: nowrap\">Domain</td>\r\n\t\t\t\t\t\t\t<td valign" +
                    "=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Full Name</td>\r\n\t\t\t\t\t\t" +
                    "\t<td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Tools Runnin" +
                    "g Status</td>\r\n\t\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell\" style=\"white-space" +
                    ": nowrap\">Tools Version Status</td>\r\n\t\t\t\t\t\t\t<td valign=\"middle\" class=\"tblc" +
                    "ell\" style=\"white-space: nowrap\">CPU Count</td>\r\n\t\t\t\t\t\t\t<td valign=\"middle\" " +
                    "class=\"tblcell\" style=\"white-space: nowrap\">Power State</td>\r\n\t\t\t\t\t\t    <td " +
                    "valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Last Seen</td>\r\n\t" +
                    "\t\t\t\t    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Last T" +
                    "ried</td>\r\n\t\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell\" style=\"white-space: no" +
                    "wrap\">Last Changed</td>\r\n\t\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell\" width=\"1" +
                    "00%\">&nbsp;</td>\r\n\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t</thead>\r\n\t\t \r\n\t\t\t\t\t");
            
            #line 168 "VmwareSummaryData.aspx"
						// Walks the guests in collection order and writes only those whose Show
						// equals 1; a guest with any other value is skipped entirely and does not
						// move the shading counter.
						foreach (LS.Models.vCenter.VirtualMachine guest in VmwareGuests) {
							if (guest.Show == 1) {
								
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t<tr ");
            
            #line 170 "VmwareSummaryData.aspx"
									// Shading here reads i as the interface tables left it.
									// Example: if the last table opened wrote two rows, i is 3, so
									// the first shown guest is unshaded and the second is shaded;
									// if no interface table opened, i is 0 and the first guest is
									// shaded.
									if (i % 2 == 0) { 
            #line default
            #line hidden
            @__w.Write("class=\"ne\" ");
            
            #line 170 "VmwareSummaryData.aspx"
                                             }
									
            #line default
            #line hidden
            @__w.Write(">\r\n\t\t\t\t\t\t\t<td width=\"20\" align=\"center\">\r\n\t\t\t\t\t\t\t\t");
            
            #line 171 "VmwareSummaryData.aspx"
							  // IsRunning is compared case-sensitively as a string: poweredOn
							  // gives ok.png, poweredOff gives nok.png, and any other value gives
							  // neutral.png with a title built from the value, lower-cased and
							  // passed through LS.Strings.UCaseFirst.
							  switch (guest.IsRunning) {
							    case "poweredOn":
							      
            #line default
            #line hidden
            @__w.Write("\r\n                            <img src=\"");
            
            #line 173 "VmwareSummaryData.aspx"
                            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/ok.png\" alt=\"\" width=\"10\" height=\"10\" title=\"Powered On\"/>\r\n\t\t\t\t\t\t\t\t\t\t\t");
            
            #line 174 "VmwareSummaryData.aspx"
							    					break;
							    case "poweredOff":
							      
            #line default
            #line hidden
            @__w.Write("\r\n                            <img src=\"");
            
            #line 176 "VmwareSummaryData.aspx"
                            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/nok.png\" alt=\"\" width=\"10\" height=\"10\" title=\"Powered Off\"/>\r\n\t\t\t\t\t\t\t\t\t\t\t");
            
            #line 177 "VmwareSummaryData.aspx"
							    					break;
							    default:
							      
            #line default
            #line hidden
            @__w.Write("\r\n                            <img src=\"");
            
            #line 179 "VmwareSummaryData.aspx"
                            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/neutral.png\" alt=\"\" width=\"10\" height=\"10\" title=\"");
            
            #line 179 "VmwareSummaryData.aspx"
                                                                                                             __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(guest.IsRunning.ToLower())));
            
            #line default
            #line hidden
            @__w.Write("\"/>\r\n\t\t\t\t\t\t\t\t\t\t\t");
            
            #line 180 "VmwareSummaryData.aspx"
							    					break;
							  }
							
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: nowrap\">\r" +
                    "\n\t\t\t\t\t\t\t\t<img src=\"");
            
            #line 182 "VmwareSummaryData.aspx"
                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 182 "VmwareSummaryData.aspx"
                                                   // Icon is a file name under images/ shown before the
                                                   // guest name; the same value also decides below
                                                   // whether the Domain cell gets a link.
                                                   __w.Write(System.Web.HttpUtility.HtmlEncode(guest.Icon));
            
            #line default
            #line hidden
            @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;\r\n\t\t\t\t\t\t\t\t<a cla" +
                    "ss=\"popup\" rel=\"");
            
            #line 183 "VmwareSummaryData.aspx"
                                    // AssetId fills both the rel attribute and the assetid query
                                    // of the link to asset.aspx, and the guest's Name is the
                                    // visible text.
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(guest.AssetId));
            
            #line default
            #line hidden
            @__w.Write("\" href=\"");
            
            #line 183 "VmwareSummaryData.aspx"
                                                                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("asset.aspx?assetid=");
            
            #line 183 "VmwareSummaryData.aspx"
                                                                                              __w.Write(System.Web.HttpUtility.HtmlEncode(guest.AssetId));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 183 "VmwareSummaryData.aspx"
                                                                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(guest.Name));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"whi" +
                    "te-space: nowrap\">");
            
            #line 184 "VmwareSummaryData.aspx"
                                                  // Memory is printed with a fixed MB suffix and no
                                                  // conversion, unlike the host and cluster memory
                                                  // columns, which go through the size formatter.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(guest.Memory));
            
            #line default
            #line hidden
            @__w.Write(" MB</td>\r\n\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: nowrap\">\r\n\t\t\t\t\t\t\t" +
                    "\t");
            
            #line 186 "VmwareSummaryData.aspx"
							   // The Domain cell gets a report link only when Icon is exactly
							   // os.png; for any other icon the cell stays empty even when Domain
							   // has a value.
							   if (guest.Icon == "os.png")
							   {
								   
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t\t\t<a href=\"");
            
            #line 188 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The &amp; sequences are the HTML form of &, so the browser sends & between query
            // parameters. The domain appears URL-encoded in the title text and HTML-encoded as the
            // @domain value.
            @__w.Write("Report/report.aspx?det=Web50getdomain&amp;title=Computers in domain ");
            
            #line 188 "VmwareSummaryData.aspx"
                                                                __w.Write(System.Web.HttpUtility.UrlEncode(guest.Domain));
            
            #line default
            #line hidden
            @__w.Write("&amp;@domain=");
            
            #line 188 "VmwareSummaryData.aspx"
                                                                                                             __w.Write(System.Web.HttpUtility.HtmlEncode(guest.Domain));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 188 "VmwareSummaryData.aspx"
                                                                                                                                                                                                                                        __w.Write(System.Web.HttpUtility.UrlEncode(guest.Domain));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n\t\t\t\t\t\t\t\t");
            
            #line 189 "VmwareSummaryData.aspx"
							   }
							
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 191 "VmwareSummaryData.aspx"
                                                    // GuestFullName is written as one encoded string.
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(guest.GuestFullName));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 192 "VmwareSummaryData.aspx"
                                                    // Both tools status values are converted with
                                                    // ToString and passed to
                                                    // LS.VmwareTools.ToolsRunningStatus and
                                                    // ToolsVersionStatus; the strings they return are
                                                    // written into the cell as they come back.
                                                    __w.Write(LS.VmwareTools.ToolsRunningStatus(guest.ToolsRunningStatus.ToString()));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 193 "VmwareSummaryData.aspx"
                                                    __w.Write(LS.VmwareTools.ToolsVersionStatus(guest.ToolsVersionStatus.ToString()));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 194 "VmwareSummaryData.aspx"
                                                  // CPU count is right-aligned and written as the raw
                                                  // encoded value.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(guest.CpuCount));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 195 "VmwareSummaryData.aspx"
                                                  // The Power State column repeats the raw IsRunning
                                                  // string that chose the status image in the first
                                                  // cell, so the two always agree.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(guest.IsRunning));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 196 "VmwareSummaryData.aspx"
                                                  // LastSeen and LastTried are nullable: a missing
                                                  // value prints an empty cell, and a present one uses
                                                  // the user's date-time format.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(guest.LastSeen.HasValue ? guest.LastSeen.Value.ToString(LS.User.Current().DateTimeFormat) : ""));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 197 "VmwareSummaryData.aspx"
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(guest.LastTried.HasValue ? guest.LastTried.Value.ToString(LS.User.Current().DateTimeFormat) : ""));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 198 "VmwareSummaryData.aspx"
                                                  // LastChanged is formatted without a HasValue check,
                                                  // unlike the two dates before it.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(guest.LastChanged.ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: nowrap\">&nbsp;</td>" +
                    "\r\n\t\t\t\t\t\t</tr>\r\n\t\t \r\n\t\t\t\t\t\t");
            
            #line 201 "VmwareSummaryData.aspx"
								// Counts only guests that were shown, so the shading keeps
								// alternating across visible rows even when hidden guests sit
								// between them.
								i++;
							}
						}
						
            #line default
            #line hidden
            // Closes the guest table. It appears whenever the Type gate passed, so if every guest
            // had Show other than 1, only the header row is shown.
            @__w.Write("\r\n\t\t\t\t</table>\r\n\t\t\t</td>\r\n\t\t</tr>\r\n\t</table>\r\n\t<br />\t\r\n");
            
            #line 206 "VmwareSummaryData.aspx"
					}
			}
            
            #line default
            #line hidden
            
            #line 208 "VmwareSummaryData.aspx"
			// Datacenters use the same double gate as guests: a non-empty VmwareDatacenters and
			// Type 18 or 69.
			if (VmwareDatacenters.Count > 0) {
					if(Type == 18 || Type == 69) {
				
            #line default
            #line hidden
            @__w.Write("\r\n\t<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n\t\t<tr" +
                    ">\r\n\t\t\t<td width=\"50%\" valign=\"middle\" class=\"compmenu\"><strong><img src=\"");
            
            #line 213 "VmwareSummaryData.aspx"
        __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/XenServer_Pool16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=" +
                    "\"absbottom\" /></strong> <strong>Datacenters</strong></td>\r\n\t\t</tr>\r\n\t\t<tr>\r\n" +
                    "\t\t\t<td valign=\"top\">\r\n\r\n\t\t\t\t<table width=\"100%\" border=\"0\" cellpadding=\"2" +
                    "\" cellspacing=\"0\">\r\n\t\t\t\t\t<thead>\r\n\t\t\t\t\t\t<tr class=\"sml\">\r\n\t\t\t\t\t\t\t<t" +
                    "d width=\"16\" valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n\t\t\t\t\t\t\t<td va" +
                    "lign=\"middle\" class=\"tblcell\">Name</td>\r\n\t\t\t\t\t\t\t<td valign=\"middle\" class=" +
                    "\"tblcell\" width=\"100%\">&nbsp;</td>\r\n\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t</thead>\r\n\t\t\t\t\t" +
                    "<tbody>\r\n\t\t\t\t\t\t");
            
            #line 228 "VmwareSummaryData.aspx"
							// Datacenter rows are shaded on their own index j, so the first row is
							// always shaded regardless of i; the same holds for the cluster, host
							// and datastore-cluster tables that follow.
							for(int j = 0; j < VmwareDatacenters.Count; j++) {
			
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t<tr ");
            
            #line 230 "VmwareSummaryData.aspx"
								if (j % 2 == 0) {  
            #line default
            #line hidden
            @__w.Write("class=\"ne\" ");
            
            #line 230 "VmwareSummaryData.aspx"
                                 }
								
            #line default
            #line hidden
            @__w.Write(">\r\n\t\t\t\t\t\t\t\t<td width=\"20\" align=\"center\"><img src=\"");
            
            #line 231 "VmwareSummaryData.aspx"
                        __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/XenServer_Host16.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n\t\t\t\t\t" +
                    "\t\t\t<td class=\"lef\" style=\"white-space: nowrap\">\r\n\t\t\t\t\t\t\t\t\t<a href=\"");
            
            #line 233 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Each datacenter name links to a report. The id goes HTML-encoded into @datacenterid,
            // and the name goes URL-encoded after a fixed title prefix whose spaces and colon are
            // already escaped. Example: id 7 and name Main Site give @datacenterid=7 and a title
            // ending in Main+Site, which decodes back to Main Site when the query string is read.
            @__w.Write("Report/report.aspx?det=web50datacenteresxis&amp;@datacenterid=");
            
            #line 233 "VmwareSummaryData.aspx"
                                                                                                             __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareDatacenters[j].DatacenterID));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=ESXi%20hosts%20in%20datacenter:%20");
            
            #line 233 "VmwareSummaryData.aspx"
                                                                                                                                                                              __w.Write(System.Web.HttpUtility.UrlEncode(VmwareDatacenters[j].Name));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 233 "VmwareSummaryData.aspx"
                                                                                                                                                                                                              __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareDatacenters[j].Name));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n\t\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space" +
                    ": nowrap\">&nbsp;</td>\r\n\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t");
            
            #line 236 "VmwareSummaryData.aspx"
							}
			
            #line default
            #line hidden
            // Closes the datacenter table and its spacing br.
            @__w.Write("\r\n\t\t\t\t\t</tbody>\r\n\t\t\t\t</table>\r\n\t\t\t</td>\r\n\t\t</tr>\r\n\t</table>\r\n\t<br" +
                    " />\r\n");
            
            #line 241 "VmwareSummaryData.aspx"
					}
			}
		
            #line default
            #line hidden
            
            #line 242 "VmwareSummaryData.aspx"
			// Host clusters use the same double gate: a non-empty list and Type 18 or 69.
			if (VmwareHostClusters.Count > 0) {
					if(Type == 18 || Type == 69) {
				
            #line default
            #line hidden
            @__w.Write("\r\n\t<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n\t\t<tr" +
                    ">\r\n\t\t\t<td width=\"50%\" valign=\"middle\" class=\"compmenu\"><strong><img src=\"");
            
            #line 247 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Eighteen header cells: status, icon, Name, Datacenter, Parent Folder, Total CPU,
            // Total Memory, CPU Cores, CPU Threads, Effective CPU, Effective Memory, Hosts,
            // Effective Hosts, Virtual Machine Movements, Default VM Behavior, DRS Enabled, HA
            // Enabled and the spacer. They match each row below cell for cell.
            @__w.Write("images/clusters_red16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"a" +
                    "bsbottom\" /></strong> <strong>ESXi clusters</strong></td>\r\n\t\t</tr>\r\n\t\t<tr>\r\n\t\t\t" +
                    "<td valign=\"top\">\r\n\r\n\t\t\t\t<table width=\"100%\" border=\"0\" cellpadding=\"2\" cel" +
                    "lspacing=\"0\">\r\n\t\t\t\t\t<thead>\r\n\t\t\t\t\t<tr class=\"sml\">\r\n\t\t\t\t\t\t<td width=\"1" +
                    "6\" valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n\t\t\t\t\t\t<td width=\"16\" va" +
                    "lign=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n\t\t\t\t\t\t<td valign=\"middle\" cla" +
                    "ss=\"tblcell\">Name</td>\r\n\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell\">Datacenter</" +
                    "td>\r\n\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell\"style=\"white-space: nowrap;\">Pa" +
                    "rent Folder</td>\r\n\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell\"style=\"white-space:" +
                    " nowrap;\">Total CPU</td>\r\n\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell\"style=\"whi" +
                    "te-space: nowrap;\">Total Memory</td>\r\n\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcel" +
                    "l\"style=\"white-space: nowrap;\">CPU Cores</td>\r\n\t\t\t\t\t\t<td valign=\"middle\" class=" +
                    "\"tblcell\"style=\"white-space: nowrap;\">CPU Threads</td>\r\n\t\t\t\t\t\t<td valign=\"mid" +
                    "dle\" class=\"tblcell\"style=\"white-space: nowrap;\">Effective CPU</td>\r\n\t\t\t\t\t\t<td " +
                    "valign=\"middle\" class=\"tblcell\"style=\"white-space: nowrap;\">Effective Memory</td>" +
                    "\r\n\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell\">Hosts</td>\r\n\t\t\t\t\t\t<td valign=" +
                    "\"middle\" class=\"tblcell\"style=\"white-space: nowrap;\">Effective Hosts</td>\r\n\t\t\t\t" +
                    "\t\t<td valign=\"middle\" class=\"tblcell\"style=\"white-space: nowrap;\">Virtual Machi" +
                    "ne Movements</td>\r\n\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell\"style=\"white-space:" +
                    " nowrap;\">Default VM Behavior</td>\r\n\t\t\t\t\t\t<td valign=\"middle\" class=\"tblcell" +
                    "\"style=\"white-space: nowrap;\">DRS Enabled</td>\r\n\t\t\t\t\t\t<td valign=\"middle\" cla" +
                    "ss=\"tblcell\"style=\"white-space: nowrap;\">HA Enabled</td>\r\n\r\n\t\t\t\t\t\t<td valign=" +
                    "\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t\t</th" +
                    "ead>\r\n\t\t\t\t\t<tbody>\r\n\t\t\t\t\t");
            
            #line 273 "VmwareSummaryData.aspx"
						// One row per cluster in list order, with no filtering, shaded on even j.
						for(int j = 0; j < VmwareHostClusters.Count; j++) {
						
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t<tr ");
            
            #line 275 "VmwareSummaryData.aspx"
							 if (j % 2 == 0) { 
            #line default
            #line hidden
            @__w.Write("class=\"ne\" ");
            
            #line 275 "VmwareSummaryData.aspx"
                                     }
							
            #line default
            #line hidden
            @__w.Write(">\r\n\t\t\t\t\t\t\t<td width=\"16\" align=\"center\">\r\n\t\t\t\t\t\t\t\t");
            
            #line 276 "VmwareSummaryData.aspx"
						  // OverallStatus is matched case-sensitively: green gives ok.png, red
						  // gives nok.png, yellow gives failpending.png, and anything else,
						  // including null or an empty string, gives neutral.png with a
						  // not-monitored title.
						  switch (VmwareHostClusters[j].OverallStatus) {
						    case "green":
						      
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t\t\t\t<img src=\"");
            
            #line 278 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/ok.png\" alt=\"\" width=\"10\" height=\"10\" title=\"No issues\"/>\r\n\t\t\t\t\t\t\t" +
                    "\t\t\t");
            
            #line 279 "VmwareSummaryData.aspx"
						    					break;
						    case "red":
						      
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t\t\t\t<img src=\"");
            
            #line 281 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/nok.png\" alt=\"\" width=\"10\" height=\"10\" title=\"Problems detected\"/>\r\n\t\t" +
                    "\t\t\t\t\t\t\t\t");
            
            #line 282 "VmwareSummaryData.aspx"
						    					break;
						    case "yellow":
						      
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t\t\t\t<img src=\"");
            
            #line 284 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/failpending.png\" alt=\"\" width=\"10\" height=\"10\" title=\"Problems imminent" +
                    "\"/>\r\n\t\t\t\t\t\t\t\t\t\t");
            
            #line 285 "VmwareSummaryData.aspx"
						    					break;
						    default:
							  
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t\t\t\t<img src=\"");
            
            #line 287 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/neutral.png\" alt=\"\" width=\"10\" height=\"10\" title=\"Status is not being" +
                    " monitored\"/>\r\n\t\t\t\t\t\t\t\t\t\t");
            
            #line 288 "VmwareSummaryData.aspx"
						        					break;
						  }
						
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t<td width=\"20\" align=\"center\"><img src=\"");
            
            #line 290 "VmwareSummaryData.aspx"
                        __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/cluster_red16.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n\t\t\t\t\t\t" +
                    "\t<td class=\"lef\" style=\"white-space: nowrap\">\r\n\t\t\t\t\t\t\t\t<a href=\"");
            
            #line 292 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The cluster name links to a report keyed by EsxiClusterID, built the same way as the
            // datacenter links: an HTML-encoded id parameter and the URL-encoded name in the
            // title.
            @__w.Write("Report/report.aspx?det=web50clusteresxis&amp;@clusterid=");
            
            #line 292 "VmwareSummaryData.aspx"
                                                                                                        __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostClusters[j].EsxiClusterID));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=ESXi%20hosts%20in%20cluster:%20");
            
            #line 292 "VmwareSummaryData.aspx"
                                                                                                                                                                           __w.Write(System.Web.HttpUtility.UrlEncode(VmwareHostClusters[j].Name));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 292 "VmwareSummaryData.aspx"
                                                                                                                                                                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostClusters[j].Name));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: now" +
                    "rap\">\r\n\t\t\t\t\t\t\t\t<a href=\"");
            
            #line 294 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/report.aspx?det=web50datacenteresxis&amp;@datacenterid=");
            
            #line 294 "VmwareSummaryData.aspx"
                                                                                                             // The Datacenter column links to the same report the
                                                                                                             // datacenter table uses, filled from the cluster's
                                                                                                             // DatacenterID and DatacenterName.
                                                                                                             __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostClusters[j].DatacenterID));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=ESXi%20hosts%20in%20datacenter:%20");
            
            #line 294 "VmwareSummaryData.aspx"
                                                                                                                                                                       __w.Write(System.Web.HttpUtility.UrlEncode(VmwareHostClusters[j].DatacenterName));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 294 "VmwareSummaryData.aspx"
                                                                                                                                                                                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostClusters[j].DatacenterName));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: nowr" +
                    "ap\">");
            
            #line 295 "VmwareSummaryData.aspx"
                                                  // ParentFolder is written as a plain encoded string.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostClusters[j].ParentFolder));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 296 "VmwareSummaryData.aspx"
                                                  // CPU totals get a fixed MHz suffix with no scaling.
                                                  // Memory totals are converted to strings and passed
                                                  // to LS.General.ConvertSizeToHumanReadableFormat
                                                  // with true, and its result is encoded and written
                                                  // with no unit added here.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostClusters[j].TotalCpu));
            
            #line default
            #line hidden
            @__w.Write(" MHz</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\"" +
                    ">");
            
            #line 297 "VmwareSummaryData.aspx"
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat(VmwareHostClusters[j].TotalMemory.ToString(), true)));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\"" +
                    ">");
            
            #line 298 "VmwareSummaryData.aspx"
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostClusters[j].NumCpuCores));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\"" +
                    ">");
            
            #line 299 "VmwareSummaryData.aspx"
                                                  // Core and thread counts are raw encoded values,
                                                  // right-aligned like every numeric column of this
                                                  // table.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostClusters[j].NumCpuThreads));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\"" +
                    ">");
            
            #line 300 "VmwareSummaryData.aspx"
                                                  // Effective CPU uses the same MHz suffix as Total
                                                  // CPU, and Effective Memory uses the same size
                                                  // formatter as Total Memory, so each pair reads in
                                                  // the same units.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostClusters[j].EffectiveCpu));
            
            #line default
            #line hidden
            @__w.Write(" MHz</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowra" +
                    "p\">");
            
            #line 301 "VmwareSummaryData.aspx"
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat(VmwareHostClusters[j].EffectiveMemory.ToString(), true)));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\"" +
                    ">");
            
            #line 302 "VmwareSummaryData.aspx"
                                                  // The host counts and the movement count are raw
                                                  // encoded numbers.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostClusters[j].NumHosts));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\"" +
                    ">");
            
            #line 303 "VmwareSummaryData.aspx"
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostClusters[j].NumEffectiveHosts));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\"" +
                    ">");
            
            #line 304 "VmwareSummaryData.aspx"
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostClusters[j].NumVmotions));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\"" +
                    ">");
            
            #line 305 "VmwareSummaryData.aspx"
                                                  // DefaultVmBehavior is written as the encoded raw
                                                  // value.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostClusters[j].DefaultVmBehavior));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\"" +
                    ">");
            
            #line 306 "VmwareSummaryData.aspx"
                                                  // DrsEnabled and HaEnabled are nullable: the nested
                                                  // conditional yields yes or no when a value exists
                                                  // and an empty string when it is null. The cast to
                                                  // bool runs only after HasValue is true.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostClusters[j].DrsEnabled.HasValue ? (bool) VmwareHostClusters[j].DrsEnabled ? "yes" : "no" : ""));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td align=\"right\" class=\"lef\" style=\"white-space: nowrap\"" +
                    ">");
            
            #line 307 "VmwareSummaryData.aspx"
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostClusters[j].HaEnabled.HasValue ? (bool) VmwareHostClusters[j].HaEnabled ? "yes" : "no" : ""));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n\t\t\t\t\t\t\t<td class=\"lef\" style=\"white-space: nowrap\">&nbsp;</td>\r" +
                    "\n\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t");
            
            #line 310 "VmwareSummaryData.aspx"
						}
						
            #line default
            #line hidden
            // Closes the cluster table with its spacing br.
            @__w.Write("\r\n\t\t\t\t\t</tbody>\r\n\t\t\t\t</table>\r\n\t\t\t</td>\r\n\t\t</tr>\r\n    </table>\r\n" +
                    "\t<br />\r\n");
            
            #line 316 "VmwareSummaryData.aspx"
					}
			}
			
			if (VmwareHosts.Count > 0) {
				
			#line default
			#line hidden
            
            #line 319 "VmwareSummaryData.aspx"
			     // Hosts use the same gate: the outer check needs a non-empty VmwareHosts, and
			     // this one needs Type 18 or 69.
			     if(Type == 18 || Type == 69) {
			
            #line default
            #line hidden
            @__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n     " +
                    "   <tr>\r\n            <td width=\"50%\" valign=\"middle\" class=\"compmenu\"><strong>" +
                    "<img src=\"");
            
            #line 323 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Fifteen header cells: power status, icon, Name, Datacenter, cluster, Memory, Domain,
            // Version, CPU Cores, Guests, Last Seen, Last Tried, Last Changed, Connection State
            // and the spacer, matching each host row.
            @__w.Write("images/vmwares16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbo" +
                    "ttom\" /></strong> <strong>ESXi servers</strong></td>\r\n        </tr>\r\n        <tr" +
                    ">\r\n            <td valign=\"top\">\r\n\r\n                <table width=\"100%\" border=" +
                    "\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                    <thead>\r\n          " +
                    "          <tr class=\"sml\">\r\n                        <td width=\"16\" valign=\"midd" +
                    "le\" class=\"tblcellleft\">&nbsp;</td>\r\n                        <td width=\"16\" valig" +
                    "n=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n                        <td valign=\"mi" +
                    "ddle\" class=\"tblcell\">Name</td>\r\n                        <td valign=\"middle\" cla" +
                    "ss=\"tblcell\">Datacenter</td>\r\n                        <td valign=\"middle\" class=\"t" +
                    "blcell\"style=\"white-space: nowrap;\">ESXi Cluster</td>\r\n                        <td va" +
                    "lign=\"middle\" class=\"tblcell\">Memory</td>\r\n                        <td valign=\"mid" +
                    "dle\" class=\"tblcell\">Domain</td>\r\n                        <td valign=\"middle\" class" +
                    "=\"tblcell\">Version</td>\r\n                        <td valign=\"middle\" class=\"tblcell" +
                    "\"style=\"white-space: nowrap;\">CPU Cores</td>\r\n                        <td valign=\"m" +
                    "iddle\" class=\"tblcell\">Guests</td>\r\n                        <td valign=\"middle\" cl" +
                    "ass=\"tblcell\">Last Seen</td>\r\n                        <td valign=\"middle\" class=\"t" +
                    "blcell\">Last Tried</td>\r\n                        <td valign=\"middle\" class=\"tblcell\"" +
                    ">Last Changed</td>\r\n                        <td valign=\"middle\" class=\"tblcell\">Conn" +
                    "ection State</td>\r\n                        <td valign=\"middle\" class=\"tblcell\" widt" +
                    "h=\"100%\">&nbsp;</td>\r\n                    </tr>\r\n                    </thead>\r\n   " +
                    "                 <tbody>\r\n                    ");
            
            #line 353 "VmwareSummaryData.aspx"
						// One row per host in list order, with no filtering, shaded on even j.
						for(int j = 0; j < VmwareHosts.Count; j++) {
						
            #line default
            #line hidden
            @__w.Write("\r\n                        <tr ");
            
            #line 355 "VmwareSummaryData.aspx"
							if (j % 2 == 0) {  
            #line default
            #line hidden
            @__w.Write("class=\"ne\" ");
            
            #line 355 "VmwareSummaryData.aspx"
                                 }
							
            #line default
            #line hidden
            @__w.Write(">\r\n                            <td width=\"16\" align=\"center\">\r\n               " +
                    "                 ");
            
            #line 356 "VmwareSummaryData.aspx"
							  // PowerState uses the same case-sensitive mapping as the guest
							  // table, but the fallback title passes PowerState to UCaseFirst as
							  // given, without lower-casing it first.
							  switch (VmwareHosts[j].PowerState) {
							    case "poweredOn":
							      
            #line default
            #line hidden
            @__w.Write("\r\n                                        <img src=\"");
            
            #line 358 "VmwareSummaryData.aspx"
                                        __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/ok.png\" alt=\"\" width=\"10\" height=\"10\" title=\"Powered On\"/>\r\n           " +
                    "                             ");
            
            #line 359 "VmwareSummaryData.aspx"
							    					break;
							    case "poweredOff":
							      
            #line default
            #line hidden
            @__w.Write("\r\n                                        <img src=\"");
            
            #line 361 "VmwareSummaryData.aspx"
                                        __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/nok.png\" alt=\"\" width=\"10\" height=\"10\" title=\"Powered Off\"/>\r\n        " +
                    "                                ");
            
            #line 362 "VmwareSummaryData.aspx"
							    					break;
							    default:
							      
            #line default
            #line hidden
            @__w.Write("\r\n                                        <img src=\"");
            
            #line 364 "VmwareSummaryData.aspx"
                                        __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/neutral.png\" alt=\"\" width=\"10\" height=\"10\" title=\"");
            
            #line 364 "VmwareSummaryData.aspx"
                                                                                                           __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(VmwareHosts[j].PowerState)));
            
            #line default
            #line hidden
            @__w.Write("\"/>\r\n                                        ");
            
            #line 365 "VmwareSummaryData.aspx"
							    					break;
							  }
							
            #line default
            #line hidden
            @__w.Write("\r\n                            </td>\r\n                            <td width=\"20\"" +
                    " align=\"center\"><img src=\"");
            
            #line 367 "VmwareSummaryData.aspx"
                                            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 367 "VmwareSummaryData.aspx"
                                                                   // Icon is a file name appended to images/ for the
                                                                   // second cell.
                                                                   __w.Write(VmwareHosts[j].Icon);
            
            #line default
            #line hidden
            @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                            <td cl" +
                    "ass=\"lef\" style=\"white-space: nowrap\">\r\n                                <a h" +
                    "ref=\"");
            
            #line 369 "VmwareSummaryData.aspx"
                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The host link carries AssetId in both the AssetID query value and rel, and shows
            // Hostname as its text.
            @__w.Write("asset.aspx?AssetID=");
            
            #line 369 "VmwareSummaryData.aspx"
                                                                 __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHosts[j].AssetId));
            
            #line default
            #line hidden
            @__w.Write("\" rel=\"");
            
            #line 369 "VmwareSummaryData.aspx"
                                                                                                __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHosts[j].AssetId));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"popup\">");
            
            #line 369 "VmwareSummaryData.aspx"
                                                                                                                                                      __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHosts[j].Hostname));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n                            </td>\r\n                            <td class=" +
                    "\"lef\" style=\"white-space: nowrap\">\r\n                                <a href=" +
                    "\"");
            
            #line 372 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/report.aspx?det=web50datacenteresxis&amp;@datacenterid=");
            
            #line 372 "VmwareSummaryData.aspx"
                                                                                                                 // The datacenter and cluster columns link to the
                                                                                                                 // same two reports used by the tables above, filled
                                                                                                                 // from the host's DatacenterId and DatacenterName
                                                                                                                 // and its EsxiClusterId and EsxiClusterName.
                                                                                                                 __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHosts[j].DatacenterId));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=ESXi%20hosts%20in%20datacenter:%20");
            
            #line 372 "VmwareSummaryData.aspx"
                                                                                                                                                                       __w.Write(System.Web.HttpUtility.UrlEncode(VmwareHosts[j].DatacenterName));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 372 "VmwareSummaryData.aspx"
                                                                                                                                                                                                                         __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHosts[j].DatacenterName));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n                            </td>\r\n                            <td class" +
                    "=\"lef\" style=\"white-space: nowrap\">\r\n                                <a href" +
                    "=\"");
            
            #line 375 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/report.aspx?det=web50clusteresxis&amp;@clusterid=");
            
            #line 375 "VmwareSummaryData.aspx"
                                                                                                              __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHosts[j].EsxiClusterId));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=ESXi%20hosts%20in%20cluster:%20");
            
            #line 375 "VmwareSummaryData.aspx"
                                                                                                                                                                                      __w.Write(System.Web.HttpUtility.UrlEncode(VmwareHosts[j].EsxiClusterName));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 375 "VmwareSummaryData.aspx"
                                                                                                                                                                                                                        __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHosts[j].EsxiClusterName));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n                            </td>\r\n                            <td align=" +
                    "\"right\" class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 377 "VmwareSummaryData.aspx"
                                                  // MemorySize goes through the size formatter as a
                                                  // string, the same way cluster memory does.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat(VmwareHosts[j].MemorySize.ToString(), true)));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                            <td class=\"lef\" style=\"white-space: nowr" +
                    "ap\">");
            
            #line 378 "VmwareSummaryData.aspx"
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHosts[j].DomainName));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                            <td class=\"lef\" style=\"white-space: nowr" +
                    "ap\">");
            
            #line 379 "VmwareSummaryData.aspx"
                                                  // Domain and Version are plain encoded strings.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHosts[j].Version));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                            <td align=\"right\" class=\"lef\" style=\"whi" +
                    "te-space: nowrap\">");
            
            #line 380 "VmwareSummaryData.aspx"
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHosts[j].NumCpuCores));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                            <td align=\"right\" class=\"lef\" style=\"whi" +
                    "te-space: nowrap\">");
            
            #line 381 "VmwareSummaryData.aspx"
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHosts[j].NumGuests));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                            <td class=\"lef\" style=\"white-space: nowr" +
                    "ap\">");
            
            #line 382 "VmwareSummaryData.aspx"
                                                  // Lastseen, Lasttried and Lastchanged are formatted
                                                  // directly with the user's date-time format and no
                                                  // null checks, unlike the guest table's nullable
                                                  // LastSeen and LastTried.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHosts[j].Lastseen.ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                            <td class=\"lef\" style=\"white-space: nowr" +
                    "ap\">");
            
            #line 383 "VmwareSummaryData.aspx"
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHosts[j].Lasttried.ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                            <td class=\"lef\" style=\"white-space: nowr" +
                    "ap\">");
            
            #line 384 "VmwareSummaryData.aspx"
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHosts[j].Lastchanged.ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                            <td class=\"lef\" style=\"white-space: nowr" +
                    "ap\">");
            
            #line 385 "VmwareSummaryData.aspx"
                                                  // ConnectionState is lower-cased and then passed to
                                                  // LS.Strings.UCaseFirst before encoding, the same
                                                  // treatment the guest power-state fallback title
                                                  // gets.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(VmwareHosts[j].ConnectionState.ToLower())));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                            <td class=\"lef\" style=\"white-space: nowr" +
                    "ap\">&nbsp;</td>\r\n                        </tr>\r\n                    ");
            
            #line 387 "VmwareSummaryData.aspx"
						}
						
            #line default
            #line hidden
            // Closes the host table with its spacing br.
            @__w.Write("\r\n                    </tbody>\r\n                </table>\r\n            </td>" +
                    "\r\n        </tr>\r\n    </table>\r\n    <br />\r\n");
            
            #line 393 "VmwareSummaryData.aspx"
					}
			}
			
			
			if (VmwareDatastoreClusters.Count > 0) {
				
			#line default
			#line hidden
            
            #line 396 "VmwareSummaryData.aspx"
			     // Datastore clusters: the outer check needs a non-empty list, and this one needs
			     // Type 18 or 69.
			     if(Type == 18 || Type == 69) {
			
            #line default
            #line hidden
            @__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n     " +
                    "   <tr>\r\n            <td width=\"50%\" valign=\"middle\" class=\"compmenu\"><strong>" +
                    "<img src=\"");
            
            #line 400 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Six header cells: icon, Name, Datacenter, Capacity, Free space and the spacer.
            @__w.Write("images/clusters16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absb" +
                    "ottom\" /></strong> <strong>Datastore clusters</strong></td>\r\n        </tr>\r\n   " +
                    "     <tr>\r\n            <td valign=\"top\">\r\n\r\n                <table width=\"100%\" " +
                    "border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                    <thead>\r\n     " +
                    "                   <tr class=\"sml\">\r\n                        <td width=\"16\" valig" +
                    "n=\"middle\" class=\"tblcellleft\">&nbsp;</td>\r\n                        <td valign=\"mi" +
                    "ddle\" class=\"tblcell\">Name</td>\r\n                        <td valign=\"middle\" cla" +
                    "ss=\"tblcell\">Datacenter</td>\r\n                        <td valign=\"middle\" class=\"t" +
                    "blcell\">Capacity</td>\r\n                        <td valign=\"middle\" class=\"tblcell\"" +
                    "style=\"white-space: nowrap;\">Free space</td>\r\n                        <td valign=\"middle\" class=\"" +
                    "tblcell\" width=\"100%\">&nbsp;</td>\r\n                    </tr>\r\n                    " +
                    "</thead>\r\n                    <tbody>\r\n                    ");
            
            #line 414 "VmwareSummaryData.aspx"
						// One row per datastore cluster, shaded on even j.
						for(int j = 0; j < VmwareDatastoreClusters.Count; j++) {
						
            #line default
            #line hidden
            @__w.Write("\r\n                        <tr ");
            
            #line 416 "VmwareSummaryData.aspx"
							if (j % 2 == 0) {  
            #line default
            #line hidden
            @__w.Write("class=\"ne\" ");
            
            #line 416 "VmwareSummaryData.aspx"
                                 }
							
            #line default
            #line hidden
            @__w.Write(">\r\n                            <td width=\"20\" align=\"center\"><img src=\"");
            
            #line 417 "VmwareSummaryData.aspx"
                                            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/cluster16.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n                " +
                    "            <td class=\"lef\" style=\"white-space: nowrap\">\r\n                       " +
                    "         <a href=\"");
            
            #line 419 "VmwareSummaryData.aspx"
                     __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The name links to a report of datastores in this cluster, keyed by
            // DatastoreClusterID; the title gets the URL-encoded name after an already escaped
            // prefix.
            @__w.Write("Report/report.aspx?det=web50datastoreclusterdatastores&amp;@datastoreclusterid=");
            
            #line 419 "VmwareSummaryData.aspx"
                                                                                                        __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareDatastoreClusters[j].DatastoreClusterID));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=Datastores%20in%20datastore%20cluster:%20");
            
            #line 419 "VmwareSummaryData.aspx"
                                                                                                                                                                                         __w.Write(System.Web.HttpUtility.UrlEncode(VmwareDatastoreClusters[j].Name));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 419 "VmwareSummaryData.aspx"
                                                                                                                                                                                                                           __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareDatastoreClusters[j].Name));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n                            </td>\r\n                            <td class=" +
                    "\"lef\" style=\"white-space: nowrap\">\r\n                                <a href=" +
                    "\"");
            
            #line 422 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/report.aspx?det=web50datacenteresxis&amp;@datacenterid=");
            
            #line 422 "VmwareSummaryData.aspx"
                                                                                                                 // The Datacenter column reuses the datacenter report
                                                                                                                 // link with this cluster's DatacenterID and
                                                                                                                 // DatacenterName.
                                                                                                                 __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareDatastoreClusters[j].DatacenterID));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=ESXi%20hosts%20in%20datacenter:%20");
            
            #line 422 "VmwareSummaryData.aspx"
                                                                                                                                                                       __w.Write(System.Web.HttpUtility.UrlEncode(VmwareDatastoreClusters[j].DatacenterName));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 422 "VmwareSummaryData.aspx"
                                                                                                                                                                                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareDatastoreClusters[j].DatacenterName));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n                            </td>\r\n                            <td align=" +
                    "\"right\" class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 424 "VmwareSummaryData.aspx"
                                                  // Capacity and FreeSpace are converted to strings
                                                  // and passed to the size formatter with true;
                                                  // neither has the zero special case the datastore
                                                  // table uses.
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat(VmwareDatastoreClusters[j].Capacity.ToString(), true)));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                            <td align=\"right\" class=\"lef\" style=\"whi" +
                    "te-space: nowrap\">");
            
            #line 425 "VmwareSummaryData.aspx"
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat(VmwareDatastoreClusters[j].FreeSpace.ToString(), true)));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                            <td class=\"lef\" style=\"white-space: nowr" +
                    "ap\">&nbsp;</td>\r\n                        </tr>\r\n                    ");
            
            #line 427 "VmwareSummaryData.aspx"
						}
						
            #line default
            #line hidden
            // Closes the datastore cluster table with its spacing br.
            @__w.Write("\r\n                    </tbody>\r\n                </table>\r\n            </td>" +
                    "\r\n        </tr>\r\n    </table>\r\n\t<br />\r\n");
            
            #line 433 "VmwareSummaryData.aspx"
					}
			}
			
			if (VmwareDatastores.Count > 0) {
				
			#line default
			#line hidden
            
            #line 435 "VmwareSummaryData.aspx"
			     // Datastores: the outer check needs a non-empty VmwareDatastores, and this one
			     // needs Type 18 or 69.
			     if(Type == 18 || Type == 69) {
			
            #line default
            #line hidden
            @__w.Write("\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n    <t" +
                    "r>\r\n        <td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"white-spac" +
                    "e: nowrap;\"><strong><img src=\"");
            
            #line 439 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Twenty header cells, from the icon through Timestamp plus the spacer. This table has
            // no thead or tbody, and each datastore row writes twenty cells in the same order.
            @__w.Write("images/diskpartition.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"ab" +
                    "sbottom\" /> Datastores</strong></td>\r\n    </tr>\r\n    <tr>\r\n        <td valign=\"to" +
                    "p\">\r\n            <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0" +
                    "\">\r\n                <tr class=\"sml\">\r\n                    <td valign=\"middle\" cl" +
                    "ass=\"tblcell\">&nbsp;</td>\r\n                    <td valign=\"middle\" class=\"tblcell" +
                    "\" style=\"white-space: nowrap\">Name</td>\r\n                    <td valign=\"middle" +
                    "\" class=\"tblcell\" style=\"white-space: nowrap\">Url</td>\r\n                    <td" +
                    " valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Datacenter</td>\r\n  " +
                    "                  <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap" +
                    "\">Datastore Cluster</td>\r\n                    <td valign=\"middle\" class=\"tblcell\" " +
                    "style=\"white-space: nowrap\">Shared With</td>\r\n                    <td valign=\"midd" +
                    "le\" class=\"tblcell\" style=\"white-space: nowrap\">Space</td>\r\n                   " +
                    " <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Free</td>\r\n     " +
                    "               <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Typ" +
                    "e</td>\r\n                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space:" +
                    " nowrap\">Uncommitted</td>\r\n                    <td valign=\"middle\" class=\"tblcell" +
                    "\" style=\"white-space: nowrap\">Accessible</td>\r\n                    <td valign=\"mid" +
                    "dle\" class=\"tblcell\" style=\"white-space: nowrap\">Multiple Host Access</td>\r\n   " +
                    "                 <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap" +
                    "\">Maintenance Mode</td>\r\n                    <td valign=\"middle\" class=\"tblcell\" " +
                    "style=\"white-space: nowrap\">Max Physical Rdm File Size</td>\r\n                    <" +
                    "td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Max Virtual Rdm F" +
                    "ile Size</td>\r\n                    <td valign=\"middle\" class=\"tblcell\" style=\"whi" +
                    "te-space: nowrap\">Max File Size</td>\r\n                    <td valign=\"middle\" cla" +
                    "ss=\"tblcell\" style=\"white-space: nowrap\">Max Virtual Disk Capacity</td>\r\n         " +
                    "           <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Max Me" +
                    "mory File Size</td>\r\n                    <td valign=\"middle\" class=\"tblcell\" style" +
                    "=\"white-space: nowrap\">Timestamp</td>\r\n                    <td valign=\"middle\" cla" +
                    "ss=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n                </tr>\r\n                  \r\n" +
                    "                ");
            
            #line 475 "VmwareSummaryData.aspx"
					// Resets the shared counter so datastore shading does not depend on earlier
					// sections; the first datastore row is always shaded.
					i = 0;
					
                // Every datastore is written in collection order, with no Show filter like the
                // guest table's.
                foreach (LS.Models.vCenter.Datastore datastore in VmwareDatastores)
                {
                
            #line default
            #line hidden
            @__w.Write("\r\n                 \r\n                <tr ");
            
            #line 478 "VmwareSummaryData.aspx"
                    // An even i gives class ne, so rows 0, 2, 4 and so on are shaded.
                    if (i % 2 == 0) { 
            #line default
            #line hidden
            @__w.Write("class=\"ne\" ");
            
            #line 478 "VmwareSummaryData.aspx"
                                     } 
            
            #line default
            #line hidden
            @__w.Write(">\r\n                    <td class=\"lef\"><img src=\"");
            
            #line 479 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/CitrixStorage16.png\" alt=\"\" width=\"16\" height=\"16\" /></td>\r\n            " +
                    "        <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 480 "VmwareSummaryData.aspx"
                                                              // Name and Url are written as encoded strings.
                                                              __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.Name));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 481 "VmwareSummaryData.aspx"
                                                              __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.Url));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">\r\n      " +
                    "                  <a href=\"");
            
            #line 483 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/report.aspx?det=web50datacenteresxis&amp;@datacenterid=");
            
            #line 483 "VmwareSummaryData.aspx"
                                                                                               // The datacenter and datastore cluster columns link
                                                                                               // to the same reports as the tables above, using the
                                                                                               // datastore's own id and name properties.
                                                                                               __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.DatacenterId));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=ESXi%20hosts%20in%20datacenter:%20");
            
            #line 483 "VmwareSummaryData.aspx"
                                                                                                                                            __w.Write(System.Web.HttpUtility.UrlEncode(datastore.DatacenterName));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 483 "VmwareSummaryData.aspx"
                                                                                                                                                                             __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.DatacenterName));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n                    </td>\r\n                    <td class=\"lef\" styl" +
                    "e=\"white-space: nowrap\">\r\n                        <a href=\"");
            
            #line 485 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/report.aspx?det=web50datastoreclusterdatastores&amp;@datastoreclusterid=");
            
            #line 485 "VmwareSummaryData.aspx"
                                                                                                        __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.DatastoreClusterId));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=Datastores%20in%20datastore%20cluster:%20");
            
            #line 485 "VmwareSummaryData.aspx"
                                                                                                                                                                                         __w.Write(System.Web.HttpUtility.UrlEncode(datastore.DatastoreClusterName));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 485 "VmwareSummaryData.aspx"
                                                                                                                                                                                                                              __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.DatastoreClusterName));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n                    </td>\r\n                    <td class=\"lef\" styl" +
                    "e=\"white-space: nowrap\" align=\"left\">\r\n                        ");
            
            #line 487 "VmwareSummaryData.aspx"
                    // The Shared With cell lists one link per entry of SharedDatastoresAssetInfo,
                    // whose key is an asset id and whose value is the display text. The total is
                    // read first so the loop can tell which entry is last.
                    int totalSharedDatastores = datastore.SharedDatastoresAssetInfo.Count;
                    int currentSharedDatastore = 1;

                    foreach (var itemSharedDatastoresAssetInfo in datastore.SharedDatastoresAssetInfo)
                    {
                        // Every entry but the last gets a 2 pixel bottom margin and the last gets
                        // 0, so the links are spaced without extra space under the final one.
                        // Example: with three entries, currentSharedDatastore runs 1, 2, 3 and the
                        // margins are 2, 2 and 0; with one entry the margin is 0.
                        int paddingBottom = totalSharedDatastores - currentSharedDatastore != 0 ? 2 : 0;
                    
            #line default
            #line hidden
            @__w.Write("\r\n                            <div style=\"margin-bottom: ");
            
            #line 491 "VmwareSummaryData.aspx"
                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(paddingBottom));
            
            #line default
            #line hidden
            @__w.Write("px;\">\r\n                                <a class=\"popup\" rel=\"");
            
            #line 492 "VmwareSummaryData.aspx"
                                               // The key fills both rel and the AssetID query value
                                               // of the asset link; the value is the link text.
                                               __w.Write(System.Web.HttpUtility.HtmlEncode(itemSharedDatastoresAssetInfo.Key));
            
            #line default
            #line hidden
            @__w.Write("\" href=\"");
            
            #line 492 "VmwareSummaryData.aspx"
                                                                                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("asset.aspx?AssetID=");
            
            #line 492 "VmwareSummaryData.aspx"
                                                                                                             __w.Write(System.Web.HttpUtility.HtmlEncode(itemSharedDatastoresAssetInfo.Key));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 492 "VmwareSummaryData.aspx"
                                                                                                                                                           __w.Write(System.Web.HttpUtility.HtmlEncode(itemSharedDatastoresAssetInfo.Value));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n                            </div>\r\n                        ");
            
            #line 494 "VmwareSummaryData.aspx"
                        // Advances after each entry so the margin test above can spot the last
                        // one.
                        currentSharedDatastore++;
                    }
                    
            #line default
            #line hidden
            @__w.Write("\r\n                    </td>\r\n                    <td class=\"lef\" style=\"whi" +
                    "te-space: nowrap\" align=\"right\">");
            
            #line 497 "VmwareSummaryData.aspx"
                                                // TotalSpace and FreeSpace go through the size
                                                // formatter without a zero special case.
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat(datastore.TotalSpace.ToString(), true)));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\" align" +
                    "=\"right\">");
            
            #line 498 "VmwareSummaryData.aspx"
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat(datastore.FreeSpace.ToString(), true)));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 499 "VmwareSummaryData.aspx"
                                                              // Type is the datastore's type as an encoded string.
                                                              __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.Type));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\" align" +
                    "=\"right\">");
            
            #line 500 "VmwareSummaryData.aspx"
                                                // A zero Uncommitted prints the fixed text 0 GB
                                                // instead of calling the size formatter; the five
                                                // Max columns below apply the same rule, comparing
                                                // with 0L or 0. Example: Uncommitted 0 gives 0 GB,
                                                // and any other value gives whatever the formatter
                                                // returns for it.
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.Uncommitted == 0 ? "0 GB" : LS.General.ConvertSizeToHumanReadableFormat(datastore.Uncommitted.ToString(), true)));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 501 "VmwareSummaryData.aspx"
                                                // Accessible is a plain bool and prints yes or no.
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.Accessible ? "yes" : "no"));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 502 "VmwareSummaryData.aspx"
                                                // MultipleHostAccess is nullable; null and false
                                                // both print no, and only true prints yes.
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.MultipleHostAccess == null || datastore.MultipleHostAccess == false ? "no" : "yes"));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 503 "VmwareSummaryData.aspx"
                                                // MaintenanceMode is written as the encoded raw
                                                // value.
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.MaintenanceMode));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\" align" +
                    "=\"right\">");
            
            #line 504 "VmwareSummaryData.aspx"
                                                // Checked for zero and then formatted, as with
                                                // Uncommitted; the two file-size limits differ only
                                                // in which property is read.
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.MaxPhysicalRdmFileSize != 0L ? LS.General.ConvertSizeToHumanReadableFormat(datastore.MaxPhysicalRdmFileSize.ToString(), true) : "0 GB"));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\" align" +
                    "=\"right\">");
            
            #line 505 "VmwareSummaryData.aspx"
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.MaxVirtualRdmFileSize != 0L ? LS.General.ConvertSizeToHumanReadableFormat(datastore.MaxVirtualRdmFileSize.ToString(), true) : "0 GB"));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\" align" +
                    "=\"right\">");
            
            #line 506 "VmwareSummaryData.aspx"
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.MaxFileSize != 0L ? LS.General.ConvertSizeToHumanReadableFormat(datastore.MaxFileSize.ToString(), true) : "0 GB"));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\" align" +
                    "=\"right\">");
            
            #line 507 "VmwareSummaryData.aspx"
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.MaxVirtualDiskCapacity == 0 ? "0 GB" : LS.General.ConvertSizeToHumanReadableFormat(datastore.MaxVirtualDiskCapacity.ToString(), true)));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\" align" +
                    "=\"right\">");
            
            #line 508 "VmwareSummaryData.aspx"
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.MaxMemoryFileSize != 0L ? LS.General.ConvertSizeToHumanReadableFormat(datastore.MaxMemoryFileSize.ToString(), true) : "0 GB"));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">");
            
            #line 509 "VmwareSummaryData.aspx"
                                                // A null Timestamp gives an empty cell; otherwise it
                                                // uses the user's date-time format like the other
                                                // dates.
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(datastore.Timestamp == null ? "" : datastore.Timestamp.Value.ToString(LS.User.Current().DateTimeFormat)));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                    <td class=\"lef\" style=\"white-space: nowrap\">&nbsp" +
                    ";</td>\r\n                </tr>\r\n                 \r\n                ");
            
            #line 512 "VmwareSummaryData.aspx"
						// Advances the shading counter once per datastore; every datastore is
						// written, so shading alternates strictly.
						i++;
                }
				
            #line default
            #line hidden
            // Closes the datastore table with its spacing br.
            @__w.Write("\r\n            </table>\r\n        </td>\r\n    </tr>\r\n  </table>\r\n  <br />\r\n");
            
            #line 519 "VmwareSummaryData.aspx"
					}
			}
        
            
            #line default
            #line hidden
            // The summary block is written unconditionally inside the div with id
            // vmwareSummaryTemp; if none of the four objects below is set, the div holds an empty
            // table.
            @__w.Write("\r\n\r\n<div id=\"vmwareSummaryTemp\">\r\n    <table width=\"100%\" border=\"0\" cellpaddi" +
                    "ng=\"3\" cellspacing=\"1\" style=\"border-collapse: collapse\">\r\n        ");
            
            #line 524 "VmwareSummaryData.aspx"
            // The header row is written only when at least one of VmwareDataCenter,
            // VmwareHostCluster, VmwareProductInfo or VmwareHost is non-null, so an empty block
            // has no orphan header.
            if (VmwareDataCenter != null || VmwareHostCluster != null || VmwareProductInfo != null || VmwareHost != null) {
            
            #line default
            #line hidden
            
            #line 525 "VmwareSummaryData.aspx"
             // MakeSummaryHeaderRow returns markup that is written as returned; the label and the
             // false and 2 arguments are passed through as they stand.
             __w.Write(LS.WS.AssetPageActions.MakeSummaryHeaderRow("VMware", false, 2));
            
            #line default
            #line hidden
            @__w.Write("\r\n        ");
            
            #line 526 "VmwareSummaryData.aspx"
            }
            
            #line default
            #line hidden
            
            #line 527 "VmwareSummaryData.aspx"
            // Datacenter row: a label cell, then a cell with an icon and the datacenter report
            // link, built the same way as in the datacenter table.
            if (VmwareDataCenter != null) {
            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr>\r\n            <td width=\"90\" align=\"right\" valign=\"top\"><stro" +
                    "ng>Datacenter:</strong>&nbsp;</td>\r\n            <td align=\"left\">\r\n                 " +
                    "   <img src=\"");
            
            #line 530 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/XenServer_Host16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom" +
                    "\" />\r\n                    <a href=\"");
            
            #line 531 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/report.aspx?det=web50datacenteresxis&amp;@datacenterid=");
            
            #line 531 "VmwareSummaryData.aspx"
                                                                               __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareDataCenter.DatacenterID));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=ESXi%20hosts%20in%20datacenter:%20");
            
            #line 531 "VmwareSummaryData.aspx"
                                                                                                                         __w.Write(System.Web.HttpUtility.UrlEncode(VmwareDataCenter.Name));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 531 "VmwareSummaryData.aspx"
                                                                                                                                                           __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareDataCenter.Name));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n            </td>\r\n        </tr>\r\n        ");
            
            #line 533 "VmwareSummaryData.aspx"
            }
            
            #line default
            #line hidden
            
            #line 534 "VmwareSummaryData.aspx"
            // Cluster row with the same layout as the datacenter row, linking to the cluster
            // report by EsxiClusterID.
            if (VmwareHostCluster != null) {
            
            #line default
            #line hidden
            @__w.Write("\r\n        <tr>\r\n            <td width=\"90\" align=\"right\" valign=\"top\"><stro" +
                    "ng>ESXi cluster:</strong>&nbsp;</td>\r\n            <td align=\"left\">\r\n                " +
                    "    <img src=\"");
            
            #line 537 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/cluster_red16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" " +
                    "/> \r\n                    <a href=\"");
            
            #line 538 "VmwareSummaryData.aspx"
__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/report.aspx?det=web50clusteresxis&amp;@clusterid=");
            
            #line 538 "VmwareSummaryData.aspx"
                                                                             __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostCluster.EsxiClusterID));
            
            #line default
            #line hidden
            @__w.Write("&amp;title=ESXi%20hosts%20in%20cluster:%20");
            
            #line 538 "VmwareSummaryData.aspx"
                                                                                                                __w.Write(System.Web.HttpUtility.UrlEncode(VmwareHostCluster.Name));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 538 "VmwareSummaryData.aspx"
                                                                                                                                                        __w.Write(System.Web.HttpUtility.HtmlEncode(VmwareHostCluster.Name));
            
            #line default
            #line hidden
            @__w.Write("</a>           \r\n                </td>\r\n            </tr>\r\n        ");
            
            #line 540 "VmwareSummaryData.aspx"
            }
            
            #line default
            #line hidden
            
            #line 541 "VmwareSummaryData.aspx"
            // Each product field becomes a summary row only when it has text. The rows come out in
            // a fixed order, each built as an AssetSummaryRow of title, data and icon file name
            // and turned into markup by MakeSummaryRow.
            if (VmwareProductInfo != null) {
            
            #line default
            #line hidden
            
            #line 542 "VmwareSummaryData.aspx"
                if (!String.IsNullOrEmpty(VmwareProductInfo.Version)) {
            
            #line default
            #line hidden
            
            #line 543 "VmwareSummaryData.aspx"
             __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow() { Title = "Version", Data = VmwareProductInfo.Version, Icon = "disc-blue.png"}));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 544 "VmwareSummaryData.aspx"
                }
            
            #line default
            #line hidden
            
            #line 545 "VmwareSummaryData.aspx"
                if (!String.IsNullOrEmpty(VmwareProductInfo.Build)) {
            
            #line default
            #line hidden
            
            #line 546 "VmwareSummaryData.aspx"
             __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow() { Title = "Build", Data = VmwareProductInfo.Build, Icon = "building-old.png"}));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 547 "VmwareSummaryData.aspx"
                }
            
            #line default
            #line hidden
            
            #line 548 "VmwareSummaryData.aspx"
                if (!String.IsNullOrEmpty(VmwareProductInfo.FullName)) {
            
            #line default
            #line hidden
            
            #line 549 "VmwareSummaryData.aspx"
             __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow() { Title = "Full name", Data = VmwareProductInfo.FullName, Icon = "pencil.png"}));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 550 "VmwareSummaryData.aspx"
                }
            
            #line default
            #line hidden
            
            #line 551 "VmwareSummaryData.aspx"
                if (!String.IsNullOrEmpty(VmwareProductInfo.Vendor)) {
            
            #line default
            #line hidden
            
            #line 552 "VmwareSummaryData.aspx"
             __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow() { Title = "Vendor", Data = VmwareProductInfo.Vendor, Icon = "vendor.png"}));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 553 "VmwareSummaryData.aspx"
                }
            
            #line default
            #line hidden
            
            #line 554 "VmwareSummaryData.aspx"
                if (!String.IsNullOrEmpty(VmwareProductInfo.LicenseProductName)) {
            
            #line default
            #line hidden
            
            #line 555 "VmwareSummaryData.aspx"
             // Both license fields share key.png, both API fields share gear.png, and both locale
             // fields share anchor.png; only the title and data differ.
             __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow() { Title = "License product name", Data = VmwareProductInfo.LicenseProductName, Icon = "key.png"}));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 556 "VmwareSummaryData.aspx"
                }
            
            #line default
            #line hidden
            
            #line 557 "VmwareSummaryData.aspx"
                if (!String.IsNullOrEmpty(VmwareProductInfo.LicenseProductVersion)) {
            
            #line default
            #line hidden
            
            #line 558 "VmwareSummaryData.aspx"
             __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow() { Title = "License product version", Data = VmwareProductInfo.LicenseProductVersion, Icon = "key.png"}));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 559 "VmwareSummaryData.aspx"
                }
            
            #line default
            #line hidden
            
            #line 560 "VmwareSummaryData.aspx"
                if (!String.IsNullOrEmpty(VmwareProductInfo.ApiType)) {
            
            #line default
            #line hidden
            
            #line 561 "VmwareSummaryData.aspx"
             __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow() { Title = "API type", Data = VmwareProductInfo.ApiType, Icon = "gear.png"}));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 562 "VmwareSummaryData.aspx"
                }
            
            #line default
            #line hidden
            
            #line 563 "VmwareSummaryData.aspx"
                if (!String.IsNullOrEmpty(VmwareProductInfo.ApiVersion)) {
            
            #line default
            #line hidden
            
            #line 564 "VmwareSummaryData.aspx"
             __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow() { Title = "API version", Data = VmwareProductInfo.ApiVersion, Icon = "gear.png"}));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 565 "VmwareSummaryData.aspx"
                }
            
            #line default
            #line hidden
            
            #line 566 "VmwareSummaryData.aspx"
                if (!String.IsNullOrEmpty(VmwareProductInfo.LocaleBuild)) {
            
            #line default
            #line hidden
            
            #line 567 "VmwareSummaryData.aspx"
             __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow() { Title = "Locale build", Data = VmwareProductInfo.LocaleBuild, Icon = "anchor.png"}));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 568 "VmwareSummaryData.aspx"
                }
            
            #line default
            #line hidden
            
            #line 569 "VmwareSummaryData.aspx"
                if (!String.IsNullOrEmpty(VmwareProductInfo.LocaleVersion)) {
            
            #line default
            #line hidden
            
            #line 570 "VmwareSummaryData.aspx"
             __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow() { Title = "Locale version", Data = VmwareProductInfo.LocaleVersion, Icon = "anchor.png"}));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 571 "VmwareSummaryData.aspx"
                }
            
            #line default
            #line hidden
            
            #line 572 "VmwareSummaryData.aspx"
                if (!String.IsNullOrEmpty(VmwareProductInfo.OsType)) {
            
            #line default
            #line hidden
            
            #line 573 "VmwareSummaryData.aspx"
             // The icon depends on OsType: when its lower-cased text contains linux the row uses
             // linux16.png, otherwise anchor.png. Example: Linux-x64 lowers to linux-x64 and gets
             // linux16.png, while win32 gets anchor.png.
             __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow() { Title = "OS type", Data = VmwareProductInfo.OsType, Icon = VmwareProductInfo.OsType.ToLower().Contains("linux") ? "linux16.png" : "anchor.png"}));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 574 "VmwareSummaryData.aspx"
                }
            
            #line default
            #line hidden
            
            #line 575 "VmwareSummaryData.aspx"
                if (!String.IsNullOrEmpty(VmwareProductInfo.ProductLineId)) {
            
            #line default
            #line hidden
            
            #line 576 "VmwareSummaryData.aspx"
             // ProductLineId is written under the title OS type, and its icon is chosen from
             // OsType, not from ProductLineId.
             __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow() { Title = "OS type", Data = VmwareProductInfo.ProductLineId, Icon = VmwareProductInfo.OsType.ToLower().Contains("linux") ? "linux16.png" : "anchor.png"}));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 577 "VmwareSummaryData.aspx"
                }
            }
            
            #line default
            #line hidden
            
            #line 578 "VmwareSummaryData.aspx"
            // Host rows: Version and BiosVersion each appear when they have text, and BiosDate
            // when it has a value.
            if (VmwareHost != null) {
            
            #line default
            #line hidden
            
            #line 579 "VmwareSummaryData.aspx"
                if (!String.IsNullOrEmpty(VmwareHost.Version)) {
            
            #line default
            #line hidden
            
            #line 580 "VmwareSummaryData.aspx"
             __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow() { Title = "Version", Data = VmwareHost.Version, Icon = "vmware16.png"}));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 581 "VmwareSummaryData.aspx"
                }
            
            #line default
            #line hidden
            
            #line 582 "VmwareSummaryData.aspx"
                if (!String.IsNullOrEmpty(VmwareHost.BiosVersion)) {
            
            #line default
            #line hidden
            
            #line 583 "VmwareSummaryData.aspx"
             __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow() { Title = "BIOS", Data = VmwareHost.BiosVersion, Icon = "bios.png"}));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 584 "VmwareSummaryData.aspx"
                }
            
            #line default
            #line hidden
            
            #line 585 "VmwareSummaryData.aspx"
                if (VmwareHost.BiosDate.HasValue) {
            
            #line default
            #line hidden
            
            #line 586 "VmwareSummaryData.aspx"
             // BiosDate uses the user's DateFormat string rather than the DateTimeFormat used for
             // every other date on the page.
             __w.Write(LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow() { Title = "BIOS date", Data = VmwareHost.BiosDate.Value.ToString(LS.User.Current().DateFormat), Icon = "bios.png"}));
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 587 "VmwareSummaryData.aspx"
                }
            }
            
            #line default
            #line hidden
            // Closes the summary table and the div; this runs even when no rows were written.
            @__w.Write("\r\n    </table>\r\n</div>\r\n");
        }
        
        /// <summary>
        ///FrameworkInitialize method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, then the tree is built and the render delegate
            // installed, then the dependency object cached by the constructor is attached; request
            // validation is enabled last.
            base.FrameworkInitialize();
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // Turns on request validation, so later reads of form, query string or cookie values
            // are checked for markup-like input and raise an error when it is found.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        ///GetTypeHashCode method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed number, so every instance of this page type reports the same hash.
            return -985401289;
        }
        
        /// <summary>
        ///ProcessRequest method.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Defers entirely to the base class, which runs the page lifecycle that ends in the
            // render delegate set above.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
