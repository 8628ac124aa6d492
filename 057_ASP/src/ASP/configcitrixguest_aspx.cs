/*
 * Renders the Citrix guest detail page for the asset given by the "assetid" query value, inside
 * asset.master's "assetdetail" placeholder, while "assethead" stays empty. __RenderContent2 does
 * all the work at render time. It checks the viewer's role, then loads the guest. When "subdet"
 * has the form ExtraInfo_<id>, it also loads a table for that extra info type. It writes a two-tab
 * bar and, except on the guest view, a row of links to the extra info types. The body is a feature
 * error page, the extra info grid, or a list of the guest's properties read by reflection. A
 * shared counter, count, advances once for each data row written.
 */
using System;
using System.Linq;

namespace ASP
{
    public class configcitrixguest_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Shared by all instances; the first constructor fills __fileDependencies and then sets
        /// this, so later instances reuse the list.
        /// </summary>
        private static bool __initialized;

        private static object __fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configcitrixguest_aspx()
        {
            this.AppRelativeVirtualPath = "~/configcitrixguest.aspx";
            if ((global::ASP.configcitrixguest_aspx.__initialized == false))
            {
                // Only five paths are listed: the class derives from Page directly and carries its
                // logic in its render method, so the page itself has no code file entry.
                string[] fileDependencies = new string[5];
                fileDependencies[0] = "~/configcitrixguest.aspx";
                fileDependencies[1] = "~/asset.master";
                fileDependencies[2] = "~/asset.master.cs";
                fileDependencies[3] = "~/main.master";
                fileDependencies[4] = "~/main.master.cs";
                global::ASP.configcitrixguest_aspx.__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.configcitrixguest_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Casts the request's profile to DefaultProfile; the cast fails if the configured profile
        /// is of an unrelated type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returning false stops the framework from wiring Page_Load-style handlers by name; this
        /// page has none, and rendering does all the work.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }

        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Typed access to the master page; the cast throws InvalidCastException if the page runs
        /// under a master of another type.
        /// </summary>
        public new global::ASP.asset_master Master
        {
            get
            {
                return ((global::ASP.asset_master)(base.Master));
            }
        }

        /// <summary>
        /// Left empty, so the "assethead" placeholder renders nothing for this page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl)
        {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(global::System.Web.UI.Control __ctrl)
        {
            // The content renders through __RenderContent2 when the placeholder renders, not
            // through child controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }

        private void __RenderContent2(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            __w.Write("\r\n    ");

            // The role check with the ReadOnly permission runs before any data is loaded or
            // written.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ReadOnly);

            // Starts at 1 and is shared by the appliance row, the property rows and the grid rows;
            // in the grid, even values shade the row.
            int count = 1;
            // int.Parse requires a numeric assetid; a missing or non-numeric value throws before
            // any markup is written. The guest can be null, and the property view checks for that
            // before using it.
            LS.Models.Citrix.CitrixGuest guest = LS.Controllers.Citrix.CitrixGuestController.GetGuestByAssetId(int.Parse(Request["assetid"]));
            LS.License _lic = ((LS.License)(LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License)));

            // The selected view is taken from "subdet", not "maindet". For example,
            // subdet=ExtraInfo_3 selects extra info type "3", and subdet=Citrixguest selects the
            // guest property view.
            String maindet = Request["subdet"];
            System.Data.DataTable extraInfoTable = new System.Data.DataTable();
            String iconName = "";
            // Example: "ExtraInfo_3" splits into "ExtraInfo" and "3", and "3" is looked up as the
            // type. Any other value, or an unknown type, leaves extraInfoTable with no rows and
            // iconName blank.
            if (maindet.Contains("_") && maindet.Split('_')[0] == "ExtraInfo")
            {
                LS.Models.Citrix.CitrixGuestExtraInfoType type = LS.Controllers.Citrix.CitrixGuestController.GetExtraInfoType(maindet.Split('_')[1]);
                if ((type != null))
                {
                    // The stored procedure returns one row per extra info entry for this guest and
                    // type; its columns become the grid's columns.
                    extraInfoTable = LS.DB.ExecuteObject("Web50configcitrixguestExtraInfo", true, LS.DB.NewDBParameter("@guestId", guest.GuestId), LS.DB.NewDBParameter("@infoTypeId", type.InfoTypeId));
                    iconName = type.ExtraInfoTypeIcon16;
                    // Because the column is dropped before rendering, the header loop and the cell
                    // loop below both see the same reduced column set and stay aligned.
                    if ((type.IsDictionary == false))
                    {
                        //remove key column to get a down scaled display
                        extraInfoTable.Columns.RemoveAt(0);
                    }
                }
            }

            // The full list of extra info types drives the sub-tab row below, independent of which
            // type is selected.
            System.Collections.Generic.List<LS.Models.Citrix.CitrixGuestExtraInfoType> extraInfoTypes = LS.Controllers.Citrix.CitrixGuestController.GetExtraInfoTypes();
            __w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        <tr" +
                    ">\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cel" +
                    "lspacing=\"0\" class=\"compmenu\">\r\n                    <tr>\r\n                        <td>\r" +
                    "\n                            <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n           " +
                    "                     <tr>\r\n                                    <td valign=\"middle\">\r\n       " +
                    "                                 <span class=\"small\">\r\n                                        " +
                    "    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/XENServer_Guest16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />" +
                    "\r\n                                        </span>\r\n                                        <" +
                    "a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("configcitrixguest.aspx?AssetID=");
            // The asset id is URL-encoded into each tab link so that the next request receives it
            // unchanged.
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            __w.Write("&amp;maindet=Citrixguest&amp;cfgname=Citrixguest&amp;subdet=Citrixguest&amp;long=0\" class=\"" +
                    "");
            // The CSS class of each tab comes from getSubclass with that tab's key, "Citrixguest"
            // or "ExtraInfo".
            __w.Write(LS.General.getSubclass("Citrixguest"));
            __w.Write("\">Citrix Guest</a>\r\n                                    </td>\r\n                            " +
                    "        <td valign=\"middle\">\r\n                                        <span class=\"small\">" +
                    "\r\n                                            <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/ExtraInfo.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n       " +
                    "                                 </span>\r\n                                        <a href" +
                    "=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("configcitrixguest.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            // The Extra Info tab opens with subdet=ExtraInfo_1, so type id 1 is shown by default.
            __w.Write("&amp;maindet=ExtraInfo&amp;cfgname=ExtraInfo&amp;subdet=ExtraInfo_1&amp;long=0\" class=\"" +
                    "");
            __w.Write(LS.General.getSubclass("ExtraInfo"));
            __w.Write("\">Extra Info</a>\r\n                                    </td>\r\n                           " +
                    "     </tr>\r\n                            </table>\r\n                        </td>\r\n           " +
                    "         </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
 // The comparison ignores case, so any subdet other than "citrixguest" shows the type row. That
 // includes values that did not match the ExtraInfo_ pattern.
 if (maindet.ToLower() != "citrixguest")
            {
                __w.Write("\r\n        <tr>\r\n            <td align=\"left\" valign=\"top\">\r\n                <table bo" +
                        "rder=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                    <tr>\r\n                " +
                        "        ");

                    // One cell per type. Each link carries subdet=ExtraInfo_<InfoTypeId>, which
                    // the parsing at the top of this method reads back, and its class is keyed by
                    // the same "ExtraInfo_" plus id text.
                    foreach (LS.Models.Citrix.CitrixGuestExtraInfoType extraInfoType in extraInfoTypes)
                    {
                        __w.Write("\r\n                        <td>\r\n                            <img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(extraInfoType.ExtraInfoTypeIcon16));
                        __w.Write(" \" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                 " +
                                "           <a href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("configcitrixguest.aspx?AssetID=");
                        __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                        __w.Write("&amp;maindet=extrainfo&amp;cfgname=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(extraInfoType.Name));
                        __w.Write("&amp;subdet=ExtraInfo_");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(extraInfoType.InfoTypeId));
                        __w.Write("&amp;Title=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(extraInfoType.Name));
                        __w.Write("\" class=\"");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("ExtraInfo_" + extraInfoType.InfoTypeId.ToString())));
                        __w.Write("\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(extraInfoType.Name));
                        __w.Write(" </a>\r\n                        </td>\r\n                        ");
                    }
                    __w.Write("\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n    " +
                            "    </tr>\r\n        ");
                }
                __w.Write("\r\n        ");
 // When the license grants no access, the body is replaced by the feature error page and neither
 // the grid nor the property list is written.
 if (!(((assetmaster)Master).license.HasAccessToFeatures()))
            {
                __w.Write("\r\n            <tr>\r\n                <td>\r\n                    ");

                // Server.Execute runs FeatureError.aspx and writes its output into this response
                // at this point. The query passes assetpage=1 and the integer value of
                // FeatureTypes.Citrix.
                Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)LS.Enums.FeatureTypes.Citrix));
                __w.Write("\r\n                </td>\r\n            </tr>\r\n        ");
 }
            else
            {
                __w.Write("\r\n            <tr>\r\n                <td>");
                 
                    // The same subdet test as above chooses between the extra info grid and the
                    // guest property list.
                    if (maindet.ToLower() != "citrixguest")
                    {
                        // A type with no entries, or a subdet that named no valid type, shows "No
                        // information found." instead of a grid.
                        if (extraInfoTable.Rows.Count > 0)
                        {
                            // The header row has a spacer cell, one cell per remaining column
                            // caption and a 100% filler cell, matching the cells of each data row.
                            __w.Write("\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style" +
                                    "=\"border-top: 1px solid #CCCCCC;\">\r\n                                <tr>\r\n                                    <" +
                                    "td width=\"10\" class=\"tblcell\">&nbsp;</td>\r\n                                    ");
 foreach (System.Data.DataColumn column in extraInfoTable.Columns)
                                    {
                                        string title = column.Caption;
                                        __w.Write("\r\n                                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: n" +
                                                "owrap\">");
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(column.Caption));
                                        __w.Write("</td>\r\n\r\n                                    ");
 }
                                    __w.Write("\r\n                                    <td class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n                       " +
                                            "         </tr>\r\n\r\n                                ");
 foreach (System.Data.DataRow row in extraInfoTable.Rows)
                                    {
                                        __w.Write("\r\n                                <tr ");
 // With count starting at 1, the first row is plain, the second gets class "ne", the third is
 // plain, and so on.
 if (count % 2 == 0)
                                        {
                                            __w.Write("class=\"ne\"");
                                        }
                                        __w.Write(">\r\n                                    <td width=\"16\" valign=\"top\" class=\"stippel\">\r\n             " +
                                                "                           <img src=\"");
                                        __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/");
                                        // Every grid row shows the selected type's 16px icon,
                                        // taken from iconName.
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(iconName));
                                        __w.Write("\" width=\"16\" height=\"16\" />\r\n                               " +
                                                "         ");

                                            // Reset for each row, so only the first data column of
                                            // every row gets the stippel class and the rest get
                                            // lef.
                                            int colCount = 0;
                                            __w.Write("                  \r\n                                    </td>\r\n                              " +
                                                "      ");
 foreach (System.Data.DataColumn row2 in extraInfoTable.Columns)
                                            {
                                                colCount++;
                                                __w.Write("\r\n                                    <td valign=\"top\" class=\"");
                                                if (colCount == 1)
                                                {
                                                    __w.Write("stippel");
                                                }
                                                else
                                                {
                                                    __w.Write("lef");
                                                }
                                                __w.Write("\" style=\"white-space: nowrap\">\r\n                                        ");
                                                // The cell is looked up by the column's Caption,
                                                // which matches the column name unless a caption was
                                                // set; DBNull values render as an empty string.
                                                string text = row[row2.Caption].ToString();
                                                __w.Write(System.Web.HttpUtility.HtmlEncode(text));
                                                __w.Write("\r\n                                    </td>\r\n                      " +
                                                        "              ");
                                            }
                                            __w.Write("\r\n                                    <td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n               " +
                                                    "                 </tr>\r\n                                ");
                                            // Advances once per grid row, which drives the
                                            // alternating shading.
                                            count++;
                                        }
                                        __w.Write("\r\n                            </table>\r\n                        ");

                        }
                        else
                        {
                            __w.Write("\r\n                           <div style=\"margin-left: 10px;\">No information found.</div>    \r\n " +
                                    "                       ");

                        }
                    }
                    else if (guest != null)
                    {
                        // Only public instance properties declared on CitrixGuest itself are
                        // listed; inherited properties are left out.
                        System.Reflection.PropertyInfo[] citrixInfo = typeof(LS.Models.Citrix.CitrixGuest).GetProperties((System.Reflection.BindingFlags.DeclaredOnly | (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)));
                        // Property names are lower-cased with the invariant culture before being
                        // matched against this list, so these id, host and display fields never
                        // appear as rows.
                        var filterItems = new System.Collections.Generic.List<string>() { "guestid", "hostid", "assetid", "icon", "hostid", "host", "assettype", "uuid", "instanceuuid", "show","applianceid" };
                        __w.Write("\r\n                    <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing" +
                                "=\"0\" style=\"border-top: 1px solid #CCCCCC;\">\r\n                        ");
 // The appliance row comes first and appears only when ApplianceId is positive and the appliance
 // has a name; a description, if present, is appended after " - ".
 if (guest.ApplianceId != null && guest.ApplianceId > 0)
                            {
                                LS.Models.Citrix.CitrixAppliance appliance = LS.Controllers.Citrix.CitrixGuestController.GetApplicanceByApplianceId((int)guest.ApplianceId);
                                if (appliance != null && !String.IsNullOrEmpty(appliance.Name))
                                {
                                    __w.Write("\r\n                        <tr>\r\n                            <td valign=\"middle\" styl" +
                                            "e=\"white-space: nowrap\" class=\"stippel\"></td>\r\n                     " +
                                            "       <td valign=\"middle\" style=\"white-space: nowrap\" class=\"stippel" +
                                            "\">Appliance</td>\r\n                            <td class=\"lef\" align=\"right\" style=\"whit" +
                                            "e-space: nowrap\">\r\n                                ");
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(appliance.Name));
                                    __w.Write("\r\n                                ");
 if (!String.IsNullOrEmpty(appliance.Description))
                                    {
                                        __w.Write("\r\n                                                - ");
                                        __w.Write(System.Web.HttpUtility.HtmlEncode(appliance.Description));
                                        __w.Write("\r\n                                ");
 }
                                    __w.Write("\r\n                            </td>\r\n                            <td wi" +
                                            "dth=\"100%\" class=\"stippel\">&nbsp;</td>\r\n                        </tr>\r" +
                                            "\n                        ");
 // The appliance row advances count like every property row.
 count++;
                                }
                            }
                            // Properties are written in name order. A property is skipped when its
                            // value is null, when it converts to an empty string, or when its name
                            // is in filterItems.
                            foreach (var prop in citrixInfo.OrderBy(x => x.Name))
                            {
                                if (prop.GetValue(guest, null) == null)
                                {
                                    continue;
                                }
                                if (String.IsNullOrEmpty(prop.GetValue(guest, null).ToString()))
                                {
                                    continue;
                                }
                                if (filterItems.Contains(prop.Name.ToLower(System.Globalization.CultureInfo.InvariantCulture)))
                                {
                                    continue;
                                }
                                __w.Write("\r\n                        <tr>\r\n                            <td valign=\"middle\" style" +
                                        "=\"white-space: nowrap\" class=\"stippel\"></td>\r\n                            <te" +
                                        "d valign=\"middle\" style=\"white-space: nowrap\" class=\"stippel\">");
                                // The label is the property name passed through CamelCaseSplit and
                                // then HTML-encoded.
                                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.CamelCaseSplit(prop.Name)));
                                __w.Write("</td>\r\n                            <td class=\"lef\" align=\"right" +
                                        "\" style=\"white-space: nowrap\">\r\n                                ");
 // DateTime and DateTime? are handled alike. The value is known to be non-null at this point, and
 // a boxed DateTime? unboxes to DateTime.
 if (prop.PropertyType == typeof(System.DateTime) || (prop.PropertyType == typeof(System.Nullable<System.DateTime>)))
                                {
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime)(prop.GetValue(guest, null))).ToString(LS.User.Current().DateTimeFormat)));
                                    __w.Write("\r\n                                ");
 }
                                else if (prop.PropertyType == typeof(bool) || (prop.PropertyType == typeof(System.Nullable<bool>)))
                                {
                                    // Booleans, nullable or not, are shown as "yes" or "no".
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(((bool)(prop.GetValue(guest, null))) ? "yes" : "no"));
                                    __w.Write("\r\n                                ");
 }
                                else if (prop.Name.ToLower() == "memory")
                                {
                                    // Only a property named Memory, matched regardless of case, is
                                    // converted to a readable size from its string value.
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat(prop.GetValue(guest, null).ToString(), true)));
                                    __w.Write("\r\n                                ");
 }
                                else
                                {
                                    // Any other value is converted to text and HTML-encoded.
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(prop.GetValue(guest, null)));
                                    __w.Write("\r\n                                ");
 }
                                __w.Write("\r\n                            </td>\r\n                            <td width" +
                                        "=\"100%\" class=\"stippel\">&nbsp;</td>\r\n                            ");

                                count++;
                                __w.Write("\r\n                        </tr>\r\n                        ");
 }
                            __w.Write("\r\n                    </table>\r\n                    ");
 }
                    __w.Write("\r\n                </td>\r\n            </tr>\r\n        ");
 }
                __w.Write("\r\n    </table>\r\n");
            }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.configcitrixguest_aspx __ctrl)
        {
            __ctrl.MasterPageFile = "~/asset.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Two content templates are added: "assethead" gets the empty builder and
            // "assetdetail" gets the rendering one.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configcitrixguest_aspx.__fileDependencies);
            // Request validation is switched on after the tree is built, so Request values read
            // while rendering are validated.
            this.Request.ValidateInput();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            return -2004410673;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
