/*
 * Renders a detail view for one asset as the content of the asset master page. It shows a row of
 * category tabs, then a sub-menu of links for the category chosen by the maindet query value, then
 * a table of rows fetched for the asset. The constructor records the page's file dependencies once
 * per type. FrameworkInitialize then builds the control tree, which binds the master page and
 * registers two content templates. The second template hands rendering to __RenderContent2, which
 * writes all markup straight to the writer from the assetid, subdet, maindet and long query
 * values. Each link leads back to this page, or to the Sccm configuration page, carrying a new set
 * of those values.
 */
namespace ASP {
    
    
    /// <summary>
    /// hardwaremac_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class hardwaremac_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState
    {
        
        /// <summary>
        /// Gets the <see cref="global::ASP.asset_master"/> web form&#39;s master.
        /// </summary>
        /// <value>
        /// The master.
        /// </value>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        public new global::ASP.asset_master Master
        {
            get
            {
                // This is a direct cast, so it throws InvalidCastException if the page's master is
                // of another type. __BuildControlTree sets MasterPageFile to the asset master,
                // which is the type expected here.
                return ((global::ASP.asset_master)(base.Master));
            }
        }
        
        /// <summary>
        /// Casts the request's profile object with a direct cast, so a profile of any other type
        /// throws InvalidCastException instead of returning null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false turns off the automatic binding of handlers found by method name, such
        /// as Page_Load. Only handlers attached explicitly run for this page's events.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// Gets the <see cref="global::ASP.global_asax"/> web application instance.
        /// </summary>
        /// <value>
        /// The web application instance.
        /// </value>
        /// <remarks>
        /// If there are multiple Application_OnXXX handlers and you do not define
        /// ApplicationInstance, there will be one error per handler and all errors
        /// will be identical and will be reported.  If you do define the property
        /// you get one instance of the error message.  This is a problem only in IIS7+
        /// running in Integrated Pipeline mode.
        /// </remarks>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                // Casts the running HttpApplication to global_asax; like the other accessors, a
                // mismatched type throws rather than yielding null.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// The assethead placeholder gets no content: this builder adds nothing to the container it
        /// is given.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl)
        {
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(global::System.Web.UI.Control __ctrl)
        {
            // Rather than adding child controls, this gives the container a render delegate, so
            // the whole assetdetail region is produced by __RenderContent2 when the container
            // renders.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderContent2));
        }

        /// <summary>
        /// Writes the assetdetail markup in three stages: the category tabs, then the sub-menu
        /// picked by maindet, then the data table in either a per-record layout (long=1) or a grid
        /// layout. Query values are read from Request throughout, and each one is encoded at the
        /// point it is written.
        /// </summary>
        private void __RenderContent2(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n    ");

            // maindet holds the chosen category; Line drives alternate-row striping; Output holds
            // a column caption in the grid header loop.
            string maindet;
            int Line;
            // Output starts empty and is only assigned inside the grid header loop.
            string Output = "";

            // The ViewInventory permission check runs before any query is made, and before any
            // markup beyond the leading whitespace is written.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewInventory);

            // The query name is "Web50hwmac" plus subdet with every character other than letters,
            // digits and underscore removed. For example, subdet "Memorydevices" gives
            // "Web50hwmacMemorydevices", "Disk;x" gives "Web50hwmacDiskx", and a missing subdet
            // gives just "Web50hwmac". The asset id goes in as the @assetid parameter, not into
            // the name.
            var Info = LS.DB.ExecuteObject("Web50hwmac" + System.Text.RegularExpressions.Regex.Replace(Request["subdet"] ?? "", "[^A-Za-z0-9_]", ""), true, LS.DB.NewDBParameter("@assetid", Request["assetid"]));

            // int.Parse throws if assetid is missing or not a whole number, so such a request
            // fails before any tab is written. A null result from the lookup only hides the Sccm
            // tab.
            var ssi = new LS.Controllers.Sccm.SccmController(new LS.DAL.SccmRepository()).GetSccmInfoByAssetId(int.Parse(Request["assetid"]));

            // maindet picks which sub-menu the switch below renders; a missing or unknown value
            // writes none.
            maindet = Request["maindet"];
            // Opens the tab row. Each tab repeats the same pattern: PathPrefix before the icon
            // path and before the link path, the URL-encoded asset id, and a fixed set of query
            // values for that category.
            __w.Write("\r\n\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n        <tr>\r\n            <td>\r\n                <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                    <tr>\r\n                        <td valign=\"middle\">\r\n                            <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/macos.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                            <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            // UrlEncode keeps characters in the raw asset id from breaking the href or adding
            // extra query pairs.
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            // The tab's maindet chooses its sub-menu, cfgname and subdet choose the data, long=1
            // chooses the per-record layout, and Title is carried along. getSubclass gets a key
            // per tab to pick the link's CSS class.
            __w.Write("&amp;maindet=applemac&amp;cfgname=OS&amp;subdet=MacOS&amp;long=1&amp;Title=Apple Mac : OS\" class=\"" +
                    "");
            __w.Write(LS.General.getSubclass("applemac"));
            __w.Write("\">Apple Mac</a></td>\r\n                        <td valign=\"middle\">\r\n                            <img src=\"" +
                    "");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/hardware.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                      " +
                    "      <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=COMPSYSPROD&amp;subdet=System&amp;long=1&amp;title=Hardware :" +
                    " System hardware\" class=\"");
            __w.Write(LS.General.getSubclass("hardware"));
            __w.Write("\">Hardware</a></td>\r\n                        <td valign=\"middle\">\r\n                            <i" +
                    "mg src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/devices.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                 " +
                    "           <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=devices&amp;cfgname=Modem&amp;subdet=Modem&amp;long=1&amp;Title=Devices : Mo" +
                    "dem\" class=\"");
            __w.Write(LS.General.getSubclass("devices"));
            __w.Write("\">Devices</a></td>\r\n                        <td valign=\"middle\">\r\n                            <" +
                    "img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/display.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n               " +
                    "             <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=display&amp;cfgname=DESKTOPMON&amp;subdet=Display&amp;long=1&amp;title=Display\" c" +
                    "lass=\"");
            __w.Write(LS.General.getSubclass("Display"));
            __w.Write("\">Display</a></td>\r\n                        <td valign=\"middle\">\r\n                            <i" +
                    "mg src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/networkclient.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n           " +
                    "                 <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            // This link carries no long value, so arriving through the Network tab renders the
            // grid layout.
            __w.Write("&amp;maindet=networkinfo&amp;cfgname=Network&amp;subdet=Network&amp;Title=Network\" class=\"");
            __w.Write(LS.General.getSubclass("NetworkInfo"));
            __w.Write("\">Network</a></td>\r\n                        <td valign=\"middle\">\r\n                       " +
                    "     <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n           " +
                    "                 <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=disk&amp;cfgname=DISKPARTITION&amp;subdet=Diskpartition&amp;Title=Disk : Partiti" +
                    "ons\" class=\"");
            __w.Write(LS.General.getSubclass("Disk"));
            __w.Write("\">Disk</a></td>\r\n                        <td valign=\"middle\">\r\n                         " +
                    "   <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/users.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                " +
                    "            <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=users&amp;cfgname=USERINFO&amp;subdet=LogonInfo&amp;Title=User info : Last " +
                    "logon\" class=\"");
            __w.Write(LS.General.getSubclass("LogonInfo"));
            __w.Write("\">User info</a>\r\n                        </td>\r\n                        ");

                // The Sccm tab appears only when the Sccm lookup found a record for this asset.
                if (ssi != null)
                {

            __w.Write("\r\n                        <td valign=\"middle\">\r\n                            <img src=\"" +
                    "");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/sccm16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                " +
                    "            <a href=\"");
            __w.Write(LS.General.PathPrefix());
            // This tab leaves this page for the separate Sccm configuration page and adds Mac=1 to
            // the query.
            __w.Write("Asset/SCCM/SccmConfig.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=sccm&amp;subdet=generalSccmInfo&amp;Mac=1&amp;Title=SCCM : General Info\" " +
                    "class=\"");
            __w.Write(LS.General.getSubclass("sccm"));
            __w.Write("\">SCCM</a></td>\r\n                        ");

                }

            // Closes the tab row and opens the outer content table that the sub-menu rows and data
            // rows below are written into.
            __w.Write("\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r" +
                    "\n    </table>\r\n\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r" +
                    "\n        ");

            // String switch matching is exact and case-sensitive, so for example "Hardware" falls
            // through to the default case.
            switch (maindet)
            {
                // The first sub-menu link uses subdet=macOS. The regex keeps case, so the query
                // name and the icon name come from that spelling.
                case "applemac":

            __w.Write("\r\n        <tr>\r\n            <td>\r\n                <table border=\"0\" cellpadding=\"2\" cel" +
                    "lspacing=\"2\">\r\n                    <tr>\r\n\r\n                        <td>\r\n                 " +
                    "           <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/macos.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=applemac&amp;cfgname=OS&amp;subdet=macOS&amp;long=1&amp;Title=Apple Mac : Op" +
                    "erating system\" class=\"");
            __w.Write(LS.General.getSubclass("MacOS"));
            __w.Write("\">OS</a>\r\n                        </td>\r\n                        ");

                                        // The firewall rules link is written only while this
                                        // feature toggle property is true.
                                        if (Miletra.FeatureToggles.FeatureTogglesProvider.IsFirewallRulesMacScanningEnabled)
                                        {
            
            __w.Write("\r\n                            <td>\r\n                                <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/firewall.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            // icon=firewall is added to this link's query but is not read anywhere in this method.
            __w.Write("&amp;maindet=applemac&amp;cfgname=macfirewallrules&amp;subdet=firewall&amp;icon=firewall&amp;T" +
                    "itle=Mac OS : Firewall rules\" class=\"");
            __w.Write(LS.General.getSubclass("firewall"));
            __w.Write("\">Firewall rules</a>\r\n                            </td>\r\n                        ");

                                        }
            
            __w.Write("\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>" +
                    "\r\n        ");

                    break;
                case "hardware":

            // Each sub-menu case writes one table row holding a small inner table of icon-and-link
            // cells.
            __w.Write("\r\n        <tr>\r\n            <td>\r\n                <table border=\"0\" cellpadding=\"2\" cel" +
                    "lspacing=\"2\">\r\n                    <tr>\r\n                        <td>\r\n                 " +
                    "           <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/systemproduct.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a hr" +
                    "ef=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=COMPSYSPROD&amp;subdet=System&amp;long=1&amp;title=Har" +
                    "dware : System hardware\" class=\"");
            __w.Write(LS.General.getSubclass("System"));
            __w.Write("\">System hardware</a></td>\r\n                        <td>\r\n                            <" +
                    "img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/memoryarray.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"" +
                    "");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=hardware&amp;cfgname=memory&amp;subdet=Memorydevices&amp;long=1&amp;title=Hardw" +
                    "are : Memory\" class=\"");
            __w.Write(LS.General.getSubclass("Memorydevices"));
            __w.Write("\">Memory</a></td>\r\n                    </tr>\r\n                </table>\r\n            </" +
                    "td>\r\n        </tr>\r\n        ");

                    break;
                case "devices":

            __w.Write("\r\n        <tr>\r\n            <td>\r\n                <table border=\"0\" cellpadding=\"2\" cel" +
                    "lspacing=\"2\">\r\n                    <tr>\r\n                        <td>\r\n                 " +
                    "           <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/modem.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=devices&amp;cfgname=Modem&amp;subdet=Modem&amp;long=1&amp;title=Devices : Mod" +
                    "em\" class=\"");
            __w.Write(LS.General.getSubclass("Modem"));
            __w.Write("\">Modem</a></td>\r\n                        <td>\r\n                            <img src" +
                    "=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/firewire.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=devices&amp;cfgname=Firewire&amp;subdet=Firewire&amp;long=1&amp;title=Devices" +
                    " : Firewire\" class=\"");
            __w.Write(LS.General.getSubclass("Firewire"));
            __w.Write("\">Firewire</a></td>\r\n                    </tr>\r\n                </table>\r\n            </" +
                    "td>\r\n        </tr>\r\n        ");

                    break;
                case "display":

            __w.Write("\r\n        <tr>\r\n            <td>\r\n                <table border=\"0\" cellpadding=\"2\" cel" +
                    "lspacing=\"2\">\r\n                    <tr>\r\n                        <td>\r\n                 " +
                    "           <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/video.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=display&amp;cfgname=DESKTOPMON&amp;subdet=Display&amp;long=1&amp;Title=Displa" +
                    "y\" class=\"");
            __w.Write(LS.General.getSubclass("Display"));
            __w.Write("\">Display</a></td>\r\n                    </tr>\r\n                </table>\r\n            </" +
                    "td>\r\n        </tr>\r\n        ");

                    break;
                case "networkinfo":

            __w.Write("\r\n        <tr>\r\n            <td>\r\n                <table border=\"0\" cellpadding=\"2\" cel" +
                    "lspacing=\"2\">\r\n                    <tr>\r\n                        <td>\r\n                 " +
                    "           <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/network.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=networkinfo&amp;cfgname=Network&amp;subdet=Network&amp;title=Network\" class" +
                    "=\"");
            __w.Write(LS.General.getSubclass("Network"));
            __w.Write("\">Network</a></td>\r\n                        <td>\r\n                            <img src=" +
                    "\"");
            // Both network links share the same icon file.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/network.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\"" +
                    " /><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=networkinfo&amp;cfgname=networkvolumes&amp;subdet=NetworkVolumes&amp;Title=Net" +
                    "work : Network volumes\" class=\"");
            __w.Write(LS.General.getSubclass("NetworkVolumes"));
            __w.Write("\">Network volumes</a></td>\r\n                    </tr>\r\n                </table>\r\n " +
                    "           </td>\r\n        </tr>\r\n        ");

                    break;
                case "disk":

            __w.Write("\r\n        <tr>\r\n            <td>\r\n                <table border=\"0\" cellpadding=\"2\" cel" +
                    "lspacing=\"2\">\r\n                    <tr>\r\n                        <td>\r\n                 " +
                    "           <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a hre" +
                    "f=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            // long=0 is not "1", so partitions open in the grid layout, while CDrom, with long=1,
            // opens per record.
            __w.Write("&amp;maindet=disk&amp;cfgname=DISKPARTITION&amp;subdet=Diskpartition&amp;long=0&amp;Title=Di" +
                    "sk : Partition\" class=\"");
            __w.Write(LS.General.getSubclass("Diskpartition"));
            __w.Write("\">Partitions</a></td>\r\n                        <td>\r\n                            <img s" +
                    "rc=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/cdrom.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a hre" +
                    "f=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=disk&amp;cfgname=Cdrom&amp;subdet=Cdrom&amp;long=1&amp;title=Disk : CDro" +
                    "m\" class=\"");
            __w.Write(LS.General.getSubclass("Cdrom"));
            __w.Write("\">CDrom</a></td>\r\n                    </tr>\r\n                </table>\r\n            </" +
                    "td>\r\n        </tr>\r\n\r\n            ");

                    break;
                case "users":

            // This case's markup is indented differently from the others, but it produces the same
            // one-row inner table.
            __w.Write("\r\n                <tr>\r\n                    <td>\r\n                        <table border=" +
                    "\"0\" cellpadding=\"2\" cellspacing=\"2\">\r\n                            <tr>\r\n                " +
                    "                <td>\r\n                                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/MAC16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("hardwaremac.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=users&amp;cfgname=USERINFO&amp;subdet=LogonInfo&amp;title=User info : Last l" +
                    "ogon\" class=\"");
            __w.Write(LS.General.getSubclass("LogonInfo"));
            __w.Write("\">Last logon</a>\r\n                                </td>\r\n                            </tr>\r" +
                    "\n                        </table>\r\n                    </td>\r\n                </tr>\r\n  " +
                    "          ");

                    break;
                // With no matching category no sub-menu is written, but the data section below
                // still runs for whatever subdet named.
                default:

                    break;
            }

            // Zero rows skips both layouts and writes only the "No information found" row.
            if ((Info.Rows.Count > 0))
            {
                // si numbers the records in the per-record layout; column_name holds a caption
                // passed through LS.Strings.LCase for the exclusion tests.
                int si = 0;
                string column_name;
                // Only the exact string "1" selects the per-record layout; "0", a missing value or
                // any other value gives the grid.
                if ((Request["long"] == "1"))
                {

            __w.Write("\r\n        <tr>\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" cellpa" +
                    "dding=\"2\" cellspacing=\"0\">\r\n                    ");

                    foreach (System.Data.DataRow Row in Info.Rows)
                    {
                        // si counts records from 1. It is printed after the heading only when
                        // there is more than one row, giving headings such as "Memorydevices 1"
                        // and "Memorydevices 2".
                        si++;

            __w.Write("\r\n                    <tr>\r\n                        <td colspan=\"4\" class=\"mhead lij" +
                    "ntje\" style=\"border-top: 1px solid #CCCCCC;\">&nbsp;<img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            // The raw subdet, HTML-encoded, names both the heading icon and the heading text. This
            // is not the regex-stripped form used for the query name.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["subdet"]));
            __w.Write(".png\" align=\"absbottom\" />&nbsp;");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["subdet"]));
            __w.Write(" ");

                            if ((Info.Rows.Count > 1))
                            {
                                __w.Write(si);
                            }

            __w.Write("</td>\r\n                    </tr>\r\n                    <tr>\r\n                        ");

                            // Line restarts at 1 for each record, so the striping of caption/value
                            // rows starts over in every block.
                            Line = 1;
                            foreach (System.Data.DataColumn Col in Info.Columns)
                            {
                                // A column whose caption, after LS.Strings.LCase, equals
                                // "notscanned" is never shown in this layout.
                                if ((LS.Strings.LCase(Col.Caption) != "notscanned"))
                                {

            __w.Write("\r\n                    </tr>\r\n                    ");

                                    // Empty values are skipped. DBNull.Value.ToString() returns an
                                    // empty string, so null database values are skipped too.
                                    if ((Row[Col.Caption].ToString() != ""))
                                    {
                                        column_name = LS.Strings.LCase(Col.Caption);
                                        // Six timestamp-style captions are left out of the block.
                                        // The non-short-circuit & evaluates every comparison, but
                                        // the result is the same as with &&.
                                        if (!column_name.Equals("lastseen") & !column_name.Equals("last scanned") & !column_name.Equals("last changed") & !column_name.Equals("lastchanged") & !column_name.Equals("last seen") & !column_name.Equals("lastscanned"))
                                        {

            __w.Write("<tr ");

                                            if (((Line % 2) == 0))
                                            {

            __w.Write("class=\"ne\"\r\n                                                     ");

                                            }

            __w.Write(">\r\n                                                     <td align=\"right\" valign=\"top\" class=\"stippel\" width=\"24\" style=\"white-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>\r\n                                                     <td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\"><b>");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Col.Caption));
            __w.Write(":&nbsp;</b></td>\r\n                                                     <td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">");
            // The object overload of HtmlEncode converts the cell value to text and encodes it.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Row[Col.Caption]));
            __w.Write("</td>\r\n                                                     <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\r\n                                                 </tr>\r\n                    ");

                                            Line = (Line + 1);
                                        }
                                    }
                                }

                            }

                        }

            __w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");

                }
                else
                {

            // Grid layout: one header row of captions, then one table row per record.
            __w.Write("\r\n        <tr>\r\n            <td>");

                    Line = 1;

            __w.Write("\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"bo" +
                    "rder-top: 1px solid #CCCCCC; border-color: var(--border-contrast);\">\r\n                    <" +
                    "tr>\r\n                        <td width=\"10\" class=\"tblcell\">&nbsp;</td>\r\n\r\n                 " +
                    "       ");

                    // The header uses the same six timestamp exclusions as the body loop below, so
                    // header cells and body cells stay aligned column for column.
                    foreach (System.Data.DataColumn Col in Info.Columns)
                    {
                        // Output is reassigned for every column, so after this loop it holds the
                        // caption of the last column.
                        Output = Col.Caption;
                        if (((LS.Strings.LCase(Output) != "lastseen") 
                                    && ((LS.Strings.LCase(Output) != "last scanned") 
                                    && ((LS.Strings.LCase(Output) != "last changed") 
                                    && ((LS.Strings.LCase(Output) != "lastchanged") 
                                    && ((LS.Strings.LCase(Output) != "last seen") 
                                    && (LS.Strings.LCase(Output) != "lastscanned")))))))
                        {

            __w.Write("\r\n                        <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowr" +
                    "ap\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Col.Caption));
            __w.Write("</td>\r\n                        ");

                        }
                    }

            __w.Write("\r\n                        <td class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n                  " +
                    "  </tr>\r\n\r\n                    ");

                    foreach (System.Data.DataRow Row in Info.Rows)
                    {
                        if ((LS.Strings.LCase(Output) != "notscanned"))
                        {

            __w.Write("\r\n                    <tr ");

                            // Line starts at 1 and grows by one per written row, so every second
                            // record row gets the "ne" class.
                            if (((Line % 2) == 0))
                            {

            __w.Write("class=\"ne\"\r\n                        ");

                            }

            __w.Write(">\r\n                        <td width=\"16\" valign=\"top\" class=\"stippel\">\r\n                    " +
                    "        <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            // A subdet of "logoninfo", in any letter case, uses the MAC16 icon; every other subdet
            // names its own icon file.
            __w.Write(System.Web.HttpUtility.HtmlEncode(
                                    Request["subdet"].ToLowerInvariant() == "logoninfo" 
                                        ? "MAC16" 
                                        : Request["subdet"]));
            __w.Write(".png\" />\r\n                            ");

                            // columnNr counts only the columns actually written, so the first
                            // visible column gets the "stippel" class and the others get "lef",
                            // even when an excluded column comes first.
                            int columnNr = 0;

            __w.Write("                  </td>\r\n                        ");

                            foreach (System.Data.DataColumn Col in Info.Columns)
                            {
                                column_name = LS.Strings.LCase(Col.Caption);
                                if (((column_name != "lastseen") 
                                            && ((column_name != "last scanned") 
                                            && ((column_name != "last changed") 
                                            && ((column_name != "lastchanged") 
                                            && ((column_name != "last seen") 
                                            && (column_name != "lastscanned")))))))
                                {
                                    columnNr = (columnNr + 1);

            __w.Write("\r\n                        <td valign=\"top\" ");

                                    if ((columnNr != 1))
                                    {

            __w.Write("class=\"lef\"");

                                    }
                                    else
                                    {

            __w.Write("class=\"stippel\" ");

                                    }

            __w.Write(" style=\"white-space: nowrap\">\r\n                            ");
            // A DateTime column with a non-empty value is cast and formatted with the current
            // user's DateTimeFormat. An empty or DBNull cell fails the test and is written as-is,
            // which avoids casting DBNull to DateTime, which would throw. Other types go through
            // the object HtmlEncode overload.
            __w.Write(System.Web.HttpUtility.HtmlEncode(
                                        (Col.DataType == typeof(System.DateTime) 
                                                    && !string.IsNullOrEmpty(Row[Col.Caption].ToString())) 
                                        ? ((System.DateTime)(Row[Col.Caption])).ToString(LS.User.Current().DateTimeFormat) 
                                        : Row[Col.Caption]));
            __w.Write("\r\n                        </td>\r\n                        ");

                                }
                            }

            // The trailing full-width filler cell takes up the leftover width so the data columns
            // stay packed to the left.
            __w.Write("<td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n                    </tr>\r\n                 " +
                    "   ");

                            Line = (Line + 1);
                        }
                    }

            __w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");

                }

            }
            else
            {

            // Written in place of both layouts when the query returned no rows.
            __w.Write("<tr>\r\n                     <td>\r\n                         <br />\r\n                     " +
                    "    &nbsp;No information found<br />\r\n                         <br />\r\n\r\n                " +
                    "     </td>\r\n                 </tr>\r\n        ");

            }

            // Closes the outer content table opened after the tab row.
            __w.Write("\r\n    </table>\r\n");

        }
        
        /// <summary>
        /// Build the control tree for hardwaremac.aspx.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(hardwaremac_aspx __ctrl) {
            // Binds the asset master, sets UTF-8 output, and turns off view state and event
            // validation. This page posts nothing back and only writes markup.
            __ctrl.MasterPageFile = "~/asset.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // Culture is set up before the content templates are registered and rendered, so
            // culture-dependent output such as DateTime formatting follows it.
            this.InitializeCulture();
            // The names must match content placeholder IDs in the master; assethead gets the empty
            // builder.
            this.AddContentTemplate("assethead", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            // assetdetail gets the builder that attaches the __RenderContent2 delegate.
            this.AddContentTemplate("assetdetail", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            ((global::System.Web.UI.IParserAccessor)__ctrl).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            ((global::System.Web.UI.IParserAccessor)__ctrl).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Framework initialization.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base initialization runs first, then the tree is built, so master and template
            // setup happen on an initialized page.
            base.FrameworkInitialize();

            this.__BuildControlTree(this);
            // Attaches the dependency list built once in the constructor, so a change to any
            // listed file invalidates this compiled page.
            this.AddWrappedFileDependencies(__fileDependencies);
            // Turns on request validation for this request; input collections are checked as they
            // are read, and unsafe-looking values throw HttpRequestValidationException.
            this.Request.ValidateInput();
        }


        /// <summary>
        /// Static, so it is shared by every instance of the page; it stays false until the first
        /// constructor has built the dependency list.
        /// </summary>
        private static bool __initialized = false;

        /// <summary>
        /// Holds the wrapped dependency list shared by all instances and passed on in
        /// FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public hardwaremac_aspx() {
            string[] dependencies;
            // Sets the page's app-relative path on every instance, before the one-time dependency
            // setup.
            this.AppRelativeVirtualPath = "~/hardwaremac.aspx";
            // Only the first instance builds the list, and later instances reuse the static field.
            if ((global::ASP.hardwaremac_aspx.__initialized == false)) {
                // Five paths: this page, the asset master and its code file, and the main master
                // and its code file.
                dependencies = new string[5];
                dependencies[0] = "~/hardwaremac.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                global::ASP.hardwaremac_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.hardwaremac_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// GetTypeHashCode implementation.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed value, the same for every instance of this page type.
            return 1616449155;
        }
        
        /// <summary>
        /// ProcessRequest implementation.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Request processing is left entirely to the base Page pipeline.
            base.ProcessRequest(context);
        }
    }
}
