/*
 * Renders the asset list for one group on the Scanning/Echo pages, and provides a factory that
 * creates this page and three sibling pages. Construction records the page's file dependencies
 * once per type. FrameworkInitialize then builds the control tree, which disables view state,
 * initializes culture and installs __Render__control1 as the render delegate, so all markup comes
 * from that method writing straight to the HtmlTextWriter. The output depends on ViewModel: a
 * toolbar, an optional page selector, a sortable table with one row per DataRow in
 * ViewModel.Assets, and a hidden "shown" range.
 */
#pragma warning disable 1591

namespace ASP
{
    
    /// <summary>
    /// Serves as the HTTP handler for ~/Scanning/Echo/EchoAssets.aspx. It inherits ViewModel and
    /// page behaviour from Scanning_Echo_EchoAssets and adds only initialization and rendering.
    /// </summary>
    public class scanning_echo_echoassets_aspx : global::Scanning_Echo_EchoAssets, System.Web.IHttpHandler
    {
        
        /// <summary>
        /// Static, so it is shared by all instances in the application domain; the first
        /// constructed page sets it to true and later pages skip rebuilding the dependency list.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list that the first constructor produces;
        /// FrameworkInitialize hands it back to the page on every request.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// DebuggerNonUserCode makes the debugger step over this member.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public scanning_echo_echoassets_aspx()
        {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Scanning/Echo/EchoAssets.aspx";
            // The markup file and its code-behind file are the two dependencies; a change to
            // either one invalidates this page type.
            if ((global::ASP.scanning_echo_echoassets_aspx.__initialized == false))
            {
                dependencies = new string[2];
                dependencies[0] = "~/Scanning/Echo/EchoAssets.aspx";
                dependencies[1] = "~/Scanning/Echo/EchoAssets.aspx.cs";
                global::ASP.scanning_echo_echoassets_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.scanning_echo_echoassets_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Called from FrameworkInitialize with the page itself as __ctrl, so view state and
        /// culture are set before any rendering happens.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.scanning_echo_echoassets_aspx __ctrl)
        {
            __ctrl.EnableViewState = false;
            this.InitializeCulture();

            // After this call the page renders through __Render__control1 instead of through child
            // controls, which is why the page declares no child controls.
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole page body in one pass. Text values from the view model and the data
        /// rows go through HtmlEncode, while some id values are written as they are.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            // Both sorted-header classes written later by the header logic (sorting_asc and
            // sorting_desc) get content-box background-origin inside .configtable tables.
            __w.Write("\r\n\r\n<style>\r\n    .configtable .sorting_desc {\r\n        background-origin: content-box !imp" +
                    "ortant;\r\n    }\r\n\r\n    .configtable .sorting_asc {\r\n        background-origin: content-" +
                    "box !important;\r\n    }\r\n</style>\r\n<div class=\"echoGroupContent\">\r\n    ");
            
             // Controls the entire table and toolbar. With zero rows only the "no assets" message
             // is written, but the hidden range field at the end is still written from
             // TotalAssets.
             if (ViewModel.Assets.Rows.Count > 0) { 

            __w.Write("\r\n        <table class=\"echoGroupTable\" style=\"width: 100%\">\r\n            <tr>\r\n    " +
                    "            <td>\r\n                    <table>\r\n                        <tr>\r\n     " +
                    "                       <td>\r\n                                <a href=\"");
            
                                   // Each toolbar URL and image path is LS.General.PathPrefix()
                                   // followed by a relative path; only the Move link has a real
                                   // href, and the other actions use "#".
                                   __w.Write(LS.General.PathPrefix());

            __w.Write("scanning/echo/EchoActions.aspx?action=MoveToGroup\" class=\"moveAssets groupAction b" +
                    "tn\" style=\"margin-right: 5px\"><img src=\"");
            
                                   __w.Write(LS.General.PathPrefix());

            __w.Write("images/arrow-045.png\" width=\"14\" height=\"14\" style=\"margin-right: 5px; vertical-al" +
                    "ign: middle\"/><span style=\"vertical-align: middle\">Move</span></a>\r\n            " +
                    "                </td>\r\n                            <td>\r\n                        " +
                    "        <a href=\"#\" class=\"changeStatus groupAction btn\" style=\"margin: 5px\" rel=\"1" +
                    "\"><img src=\"");
            
                                   __w.Write(LS.General.PathPrefix());

            __w.Write("images/check-circle.png\" width=\"12\" height=\"12\" style=\"margin-right: 5px; vertica" +
                    "l-align: middle\"/><span style=\"vertical-align: middle\">Enable</span></a>\r\n        " +
                    "                    </td>\r\n                            <td>\r\n                    " +
                    "            <a href=\"#\" class=\"changeStatus groupAction btn\" style=\"margin: 5px\" rel=\"" +
                    "2\"><img src=\"");
            
                                   __w.Write(LS.General.PathPrefix());

            __w.Write("images/cross-circle.png\" width=\"12\" height=\"12\" style=\"margin-right: 5px; vertica" +
                    "l-align: middle\"/><span style=\"vertical-align: middle\">Disable</span></a>\r\n        " +
                    "                    </td>\r\n                            <td>\r\n                    " +
                    "            <a href=\"#\" class=\"deleteAsset groupAction btn\" style=\"margin: 5px\"><img sr" +
                    "c=\"");
            
                                   __w.Write(LS.General.PathPrefix());

            __w.Write("images/delete16.png\" width=\"14\" height=\"14\" style=\"margin-right: 5px; vertical-a" +
                    "lign: middle\"/><span style=\"vertical-align: middle\">Delete</span></a>\r\n           " +
                    "                 </td>\r\n                            ");
            
                             // The page selector appears only when there are more than 100 assets;
                             // at exactly 100 all of them fit on one page and no selector is
                             // written.
                             if (ViewModel.TotalAssets > 100) { 

            __w.Write("\r\n                                <td>\r\n                                    <b style=" +
                    "\"margin-left: 270px;\">Page:</b>\r\n                                </td>\r\n      " +
                    "                          <td>\r\n                                    <select id=\"s" +
                    "electechoassetspage\" class=\"stylish\" style=\"margin-right: 15px;\">\r\n                " +
                    "                        ");
            
                                         // Writes one option per block of 100 assets. For
                                         // TotalAssets = 250 the test passes for i = 1 (0 < 250),
                                         // 2 (100 < 250) and 3 (200 < 250) and fails at i = 4
                                         // (300), which gives options 1 to 3.
                                         for (int i = 1; (i - 1) * 100 < ViewModel.TotalAssets; i++) { 

            __w.Write("\r\n                                            <option value=\"");
            
                                                                    __w.Write(i);

            __w.Write("\" ");
            
                                                                              // Marks the option that equals ViewModel.Page as
                                                                              // selected; if Page is outside 1..N, no option is
                                                                              // marked.
                                                                              __w.Write(ViewModel.Page == i ? "selected=\"selected\"" : "");

            __w.Write(">");
            
                                                                    __w.Write(i);

            __w.Write("</option> \r\n                                        ");
            
                                         } 

            __w.Write("\r\n                                    </select>\r\n                                " +
                    "</td>\r\n                            ");
            
                             } 

            // The table carries the current sort, order, page and total as data- attributes, so
            // the current sort, order and page can be read from the markup.
            __w.Write("\r\n                        </tr>\r\n                    </table>\r\n                </" +
                    "td>\r\n            </tr>\r\n            <tr>\r\n                <td>\r\n                  " +
                    "  <table class=\"configtable linkedAssets\" style=\"float: none; margin-left: 4px; " +
                    "width: 100%;\" data-sort=\"");
            
                                   __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Sort));

            __w.Write("\" data-order=\"");
            
                                   __w.Write(Server.HtmlEncode(ViewModel.Order));

            __w.Write("\" data-page=\"");
            
                                   __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Page));

            __w.Write("\" data-total=\"");
            
                                   __w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.TotalAssets));

            __w.Write("\">               \r\n                        <tr>\r\n                            <th styl" +
                    "e=\"text-align: center\"  width=\"24\"><input type=\"checkbox\" id=\"checkAll\"/></th>\r" +
                    "\n                            <th style=\"width: 50px; cursor: pointer;\" ");
            
                                   // Sort values 1 to 5 map to the Enabled, Name, IP Address,
                                   // last-scan and Version headers. For Sort = 2 and Order =
                                   // "DESC" the Name header gets class="sorting_desc". Order must
                                   // be non-null whenever Sort is in 1..5, because ToLower is
                                   // called on it.
                                   __w.Write(ViewModel.Sort == 1 ? "class=\"sorting_" + Server.HtmlEncode(ViewModel.Order.ToLower()) + "\"" : "");

            __w.Write(">Enabled</th>\r\n                            <th style=\"width: 305px; cursor: pointer;" +
                    "\" ");
            
                                   __w.Write(ViewModel.Sort == 2 ? "class=\"sorting_" + Server.HtmlEncode(ViewModel.Order.ToLower()) + "\"" : "");

            __w.Write(">Name</th>\r\n                            <th style=\"width: 90px; cursor: pointer;\" " +
                    "");
            
                                   __w.Write(ViewModel.Sort == 3 ? "class=\"sorting_" + Server.HtmlEncode(ViewModel.Order.ToLower()) + "\"" : "");

            __w.Write(">IP Address</th>\r\n                            <th style=\"width: 120px; cursor: poin" +
                    "ter;\" ");
            
                                   __w.Write(ViewModel.Sort == 4 ? "class=\"sorting_" + Server.HtmlEncode(ViewModel.Order.ToLower()) + "\"" : "");

            __w.Write(">Last LsAgent Scan</th>\r\n                            <th style=\"width: 90px; curso" +
                    "r: pointer;\" ");
            
                                   __w.Write(ViewModel.Sort == 5 ? "class=\"sorting_" + Server.HtmlEncode(ViewModel.Order.ToLower()) + "\"" : "");

            __w.Write(">Version</th>\r\n                            <th style=\"width: 16px;\"></th>\r\n       " +
                    "                     <th style=\"width: 16px;\"></th>\r\n                        </tr>" +
                    "\r\n                     \r\n                        ");
            
                         // Writes one table row per DataRow. Each row reads the columns
                         // LsAgentAssetID, Status, AssetID, AssetName, IPAddress, LastLsAgent,
                         // AssetType, and either Version or LsAgentVersion.
                         foreach (System.Data.DataRow a in ViewModel.Assets.Rows) {

            __w.Write("\r\n                            <tr data-assetId=\"");
            
                                   __w.Write(a["LsAgentAssetID"]);

            __w.Write("\" data-status=\"");
            
                                   // Enum.ToObject accepts any integral column type and writes the
                                   // enum member's name; if the value matches no member, the
                                   // number is written instead.
                                   __w.Write((LS.Enums.LsAgentAssetState)System.Enum.ToObject(typeof(LS.Enums.LsAgentAssetState), a["Status"]));

            __w.Write("\">\r\n                                <td><input type=\"checkbox\" class=\"row-selector" +
                    "\"/></td>\r\n                                <td style=\"text-align: center\">\r\n     " +
                    "                               ");
            
                                     // Unboxing with a direct cast needs the boxed Status value to
                                     // be of the enum's underlying type. Any value other than
                                     // Enabled, including undefined values, shows the disabled
                                     // icon.
                                     if ((LS.Enums.LsAgentAssetState)a["Status"] == LS.Enums.LsAgentAssetState.Enabled) { 

            __w.Write("\r\n                                        <img src=\"");
            
                                              __w.Write(LS.General.PathPrefix());

            __w.Write("images/check-circle.png\" title=\"enabled\" alt=\"enabled\" width=\"16\" class=\"assetSt" +
                    "atusIcon\"/>\r\n                                    ");
            
                                     } else { 

            __w.Write("\r\n                                        <img src=\"");
            
                                              __w.Write(LS.General.PathPrefix());

            __w.Write("images/cross-circle.png\" title=\"disabled\" alt=\"disabled\" width=\"16\"  class=\"assetS" +
                    "tatusIcon\"/>\r\n                                    ");
            
                                     } 

            __w.Write("\r\n                                </td>\r\n                                <td ");
            
                                      // A row with no linked asset (AssetID is DBNull) gets the
                                      // name as a cell tooltip and as plain text; a row with a
                                      // linked asset instead gets a popup link to asset.aspx with
                                      // that AssetID.
                                      if (a["AssetID"] == System.DBNull.Value) { 
                                            __w.Write( "title=\"" + Server.HtmlEncode(a["AssetName"].ToString()) + "\"" );
                                       } 

            __w.Write(">\r\n                                ");
            
                                 if (a["AssetID"] != System.DBNull.Value) { 

            __w.Write("\r\n                                    <a rel=\"");
            
                                       __w.Write(Server.HtmlEncode(a["AssetID"].ToString()));

            __w.Write("\" class=\"popup\" href=\"");
            
                                       __w.Write(LS.General.PathPrefix());

            __w.Write("asset.aspx?AssetID=");
            
                                       __w.Write(Server.HtmlEncode(a["AssetID"].ToString()));

            __w.Write("\">");
            
                                       __w.Write(Server.HtmlEncode(a["AssetName"].ToString()));

            __w.Write("</a>\r\n                                ");
            
                                 } else { 

                               __w.Write(Server.HtmlEncode(a["AssetName"].ToString()));

            __w.Write("\r\n                                ");
            
                                 } 

            __w.Write("\r\n                                </td>\r\n                                <td>");
            
                              __w.Write(Server.HtmlEncode(a["IPAddress"].ToString()));

            __w.Write("</td>\r\n                                <td>");
            
                              // A DBNull last-scan time becomes an empty cell; otherwise the value
                              // must be a DateTime, and it is formatted with the current user's
                              // DateTimeFormat before encoding.
                              __w.Write(Server.HtmlEncode((a["LastLsAgent"] != System.DBNull.Value) ? ((System.DateTime)a["LastLsAgent"]).ToString(LS.User.Current().DateTimeFormat) : string.Empty));

            __w.Write("</td>\r\n                                ");
            
                                 // The feature toggle chooses which column fills the Version cell:
                                 // Version when the toggle is on, LsAgentVersion when it is off.
                                 // The header text stays "Version" either way.
                                 if (Miletra.FeatureToggles.FeatureTogglesProvider.IsLsAgentGroupUpdateEnabled){

            __w.Write("\r\n                                    <td title=\"");
            
                                          __w.Write(Server.HtmlEncode(a["Version"].ToString()));

            __w.Write("\">");
            
                                          __w.Write(Server.HtmlEncode(a["Version"].ToString()));

            __w.Write("</td>\r\n                                ");
            
                                 } else { 

            __w.Write("\r\n                                    <td title=\"");
            
                                          __w.Write(Server.HtmlEncode(a["LsAgentVersion"].ToString()));

            __w.Write("\">");
            
                                          __w.Write(Server.HtmlEncode(a["LsAgentVersion"].ToString()));

            __w.Write("</td>\r\n                                ");
            
                                 } 

            __w.Write("\r\n                                <td style=\"text-align: center\">\r\n              " +
                    "                      ");
            
                                     // A DBNull AssetType leaves the cell empty. Otherwise the
                                     // cast needs an underlying-type value, and the switch picks
                                     // the icon.
                                     if (a["AssetType"] != System.DBNull.Value) 
                                    {
                                        string icon;
                                        // LinuxOS maps to linux16.png, MacOS to applemac16.png,
                                        // and every other type, including undefined values, maps
                                        // to os.png.
                                        switch ((LS.Enums.AssetType)a["AssetType"]) {
                                            case LS.Enums.AssetType.LinuxOS:
                                                icon = "linux16.png";
                                                break;
                                            case LS.Enums.AssetType.MacOS:
                                                icon = "applemac16.png";
                                                break;
                                            default:
                                                icon = "os.png";
                                                break;
                                        }
                                        __w.Write("\r\n                                        <img src=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/");
                                        __w.Write(Server.HtmlEncode(icon));
                                        __w.Write("\" alt=\"assetType\" width=\"16\" height=\"16\"/>\r\n                                    ");
                                    } 

            __w.Write("\r\n                                </td>\r\n                                <td style=" +
                    "\"text-align: center\">\r\n                                    <a href=\"#\" class=\"d" +
                    "eleteechoasset\">\r\n                                        <img alt=\"\" src=\"");
            
                                     __w.Write(LS.General.PathPrefix());

            __w.Write("images/delete16.png\" width=\"16\" height=\"16\" style=\"display: flex;\"/>\r\n         " +
                    "                           </a>\r\n                                </td>\r\n         " +
                    "                   </tr>\r\n                        ");
            
                         } 

            __w.Write("\r\n                    </table>\r\n                </td>\r\n            </tr>\r\n      " +
                    "  </table>\r\n    ");
            
        	} else { 

            __w.Write("\r\n        There are no assets linked to this group.\r\n    ");
            
        	} 

            __w.Write("\r\n    <input type=\"hidden\" id=\"echoassetsshown\" value=\"");
            
                                                  // Writes the range text. For TotalAssets 80 it gives
                                                  // "80 shown". For TotalAssets 250 and Page 3 it
                                                  // gives "201 - 250 of 250 shown", because 3*100
                                                  // exceeds 250 and the upper bound is clamped to the
                                                  // total. For Page 2 it gives "101 - 200 of 250
                                                  // shown".
                                                  __w.Write(ViewModel.TotalAssets <= 100 ? ViewModel.TotalAssets.ToString() + " shown" : ((ViewModel.Page - 1) * 100 + 1).ToString() + " - " + ((ViewModel.Page * 100 > ViewModel.TotalAssets) ? ViewModel.TotalAssets : ViewModel.Page * 100).ToString() + " of " + ViewModel.TotalAssets.ToString() + " shown" );

            __w.Write("\"/>\r\n</div>\r\n");
        }

        /// <summary>
        /// The order of calls matters. The base setup runs first, then the control tree installs
        /// the render delegate, then the dependencies recorded by the constructor are attached, and
        /// last, request input validation runs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.scanning_echo_echoassets_aspx.__fileDependencies);
            // Request.ValidateInput turns on request validation, so a later read of form, query
            // string or cookie values that look dangerous throws instead of returning the value.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            // Returns a fixed value that identifies this page type; it must stay constant for the
            // type.
            return -211330688;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            // Adds nothing of its own; the base page runs the full request lifecycle, including
            // the render delegate set above.
            base.ProcessRequest(context);
        }
    }
}

namespace __ASP {
    
    
    /// <summary>
    ///FastObjectFactory_app_web_bmbeywmj class.  This class is used by the <see cref="System.Web.Compilation.ObjectFactoryCodeDomTreeGenerator"/> to efficiently create objects.  This is used instead of <see cref="System.Activator"/> or
    ///<see cref="System.Web.HttpServerUtility.CreateObject(System.String)"/> for performance reasons.  The(se) class(es) uses <see cref="System.Runtime.Serialization.FormatterServices"/> to create the objects without invoking the constructors..  The CreateInstance methods provide a way to quickly instantiate a given type.  The Register method can also be used to override the creation of a type if <see cref="System.Runtime.Serialization.FormatterServices.GetUninitializedObject"/> does not meet the required needs.
    ///</summary>
    internal class FastObjectFactory_app_web_bmbeywmj
    {
        /// <summary>
        /// The private constructor and the static-only members mean this class is never
        /// instantiated.
        /// </summary>
        private FastObjectFactory_app_web_bmbeywmj()
        {
        }

        /// <summary>
        ///Object creation method for <see cref="ASP.scanning_echo_echoassets_aspx"/>.
        ///</summary>
        private static object Create_ASP_scanning_echo_echoassets_aspx()
        {
            // Every Create method follows the same pattern: when HttpRuntime.WebObjectActivator is
            // set, the service provider builds the page, and otherwise the public constructor
            // runs. The cast passes a null from GetService straight back to the caller.
            System.IServiceProvider webObjActivator = System.Web.HttpRuntime.WebObjectActivator;
            
            if (( webObjActivator != null ))
            {
                return ((ASP.scanning_echo_echoassets_aspx)(webObjActivator.GetService(typeof(ASP.scanning_echo_echoassets_aspx))));
            }
            
            // Using the constructor here also triggers the one-time dependency setup on the first
            // instance.
            return new ASP.scanning_echo_echoassets_aspx();
        }
        
        /// <summary>
        ///Object creation method for <see cref="ASP.scanning_echo_echoactions_aspx"/>.
        ///</summary>
        private static object Create_ASP_scanning_echo_echoactions_aspx()
        {
            // Same activator-or-constructor pattern, for the EchoActions page that the Move
            // toolbar link targets.
            System.IServiceProvider webObjActivator = System.Web.HttpRuntime.WebObjectActivator;
            
            if (( webObjActivator != null ))
            {
                return ((ASP.scanning_echo_echoactions_aspx)(webObjActivator.GetService(typeof(ASP.scanning_echo_echoactions_aspx))));
            }
            
            return new ASP.scanning_echo_echoactions_aspx();
        }
        
        /// <summary>
        ///Object creation method for <see cref="ASP.scanning_echo_relayconfiguration_aspx"/>.
        ///</summary>
        private static object Create_ASP_scanning_echo_relayconfiguration_aspx()
        {
            // Same pattern, for the relay configuration page.
            System.IServiceProvider webObjActivator = System.Web.HttpRuntime.WebObjectActivator;
            
            if (( webObjActivator != null ))
            {
                return ((ASP.scanning_echo_relayconfiguration_aspx)(webObjActivator.GetService(typeof(ASP.scanning_echo_relayconfiguration_aspx))));
            }
            
            return new ASP.scanning_echo_relayconfiguration_aspx();
        }
        
        /// <summary>
        ///Object creation method for <see cref="ASP.scanning_echo_default_aspx"/>.
        ///</summary>
        private static object Create_ASP_scanning_echo_default_aspx()
        {
            // Same pattern, for the Echo default page. When an activator is set it must be able to
            // supply this exact type, or callers get null.
            System.IServiceProvider webObjActivator = System.Web.HttpRuntime.WebObjectActivator;
            
            if (( webObjActivator != null ))
            {
                return ((ASP.scanning_echo_default_aspx)(webObjActivator.GetService(typeof(ASP.scanning_echo_default_aspx))));
            }
            
            return new ASP.scanning_echo_default_aspx();
        }
    }
}

#pragma warning restore 1591
