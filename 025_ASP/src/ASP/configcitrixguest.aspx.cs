/*
 * Renders the detail view for one guest asset inside the asset master page, with tabs for the
 * guest's own properties and for its extra info types. The subdet query value, held in the
 * variable maindet, picks the view. A value of the form ExtraInfo_<id> loads that type's rows into
 * a DataTable through LS.DB.ExecuteObject, while the guest-tab value lists the guest's properties
 * by reflection. The permission check, the guest lookup and the extra info query all run before
 * any markup is written. When the license lacks feature access, the output of FeatureError.aspx
 * replaces the detail area. Every tab link carries AssetID, maindet, cfgname and subdet back to
 * this same page.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;

namespace ASP {
    
    public class configcitrixguest_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set after the first instance builds __fileDependencies; all instances share both static
        /// fields.
        /// </summary>
        private static bool __initialized;
        
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public configcitrixguest_aspx() {
            this.AppRelativeVirtualPath = "~/configcitrixguest.aspx";
            if ((global::ASP.configcitrixguest_aspx.__initialized == false)) {
                string[] dependencies;
                dependencies = new string[5];
                dependencies[0] = "~/configcitrixguest.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                global::ASP.configcitrixguest_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configcitrixguest_aspx.__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Gives typed access to the master page, whose license the feature check below reads.
        /// </summary>
        public asset_master Master {
            get {
                return ((asset_master)(base.Master));
            }
        }
        
        /// <summary>
        /// The assethead placeholder stays empty for this page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }

        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    ");
            // The permission check runs before the guest lookup and before any output.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AssetDetails);
            int guestrowno;
            // assetid must be present and a valid integer, or int.Parse throws before any markup
            // is written. The property view below checks guest for null.
            LS.Models.Citrix.CitrixGuest guest = LS.Controllers.Citrix.CitrixGuestController.GetGuestByAssetId(int.Parse(Request["assetid"]));
            _ = (LS.License) LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
            // Despite its name, maindet holds the subdet query value, which selects the view. It
            // must be present, because Contains and ToLower are called on it with no null check.
            string maindet = Request["subdet"];
            System.Data.DataTable dt = new System.Data.DataTable();
            string iconname = "";
            System.Collections.Generic.List<LS.Models.Citrix.CitrixGuestExtraInfoType> extraInfoTypes;
            LS.Models.Citrix.CitrixGuestExtraInfoType extraInfoType;
            // Example: subdet=ExtraInfo_3 splits into ExtraInfo and 3, so GetExtraInfoType("3") is
            // looked up. A value without an underscore, or with another prefix, leaves dt empty
            // and iconname blank.
            if (maindet.Contains("_") && maindet.Split('_')[0] == "ExtraInfo") {
                extraInfoType = LS.Controllers.Citrix.CitrixGuestController.GetExtraInfoType(maindet.Split('_')[1]);
                if (extraInfoType != null) {
                    // Rows are selected by the guest's GuestId and the type's InfoTypeId. The
                    // type's ExtraInfoTypeIcon16 becomes the icon drawn on every row.
                    dt = LS.DB.ExecuteObject("Web50configcitrixguestExtraInfo", true, LS.DB.NewDBParameter("@guestId", guest.GuestId), LS.DB.NewDBParameter("@infoTypeId", extraInfoType.InfoTypeId));
                    iconname = extraInfoType.ExtraInfoTypeIcon16;
                    // For types that are not dictionaries, the first column is dropped before
                    // rendering. Both the header loop and the cell loop walk dt.Columns, so
                    // headers and cells stay aligned.
                    if (extraInfoType.IsDictionary == false) {
                        dt.Columns.RemoveAt(0);
                    }
                }
            }
            // The full type list feeds the row of extra info sub-tabs.
            extraInfoTypes = LS.Controllers.Citrix.CitrixGuestController.GetExtraInfoTypes();
            __w.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        <tr>\r\n            <td>\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n                    <tr>\r\n                        <td>\r\n                            <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n                                <tr>\r\n                                    <td valign=\"middle\">\r\n                                        <span class=\"small\">\r\n                                            <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/XENServer_Guest16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                                        </span>\r\n                                        <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("configcitrixguest.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            // The guest tab sets subdet to the guest-tab value, which selects the property view.
            // The result of getSubclass becomes each tab's class attribute.
            __w.Write("&amp;maindet=Citrixguest&amp;cfgname=Citrixguest&amp;subdet=Citrixguest&amp;long=0\" class=\"");
            __w.Write(LS.General.getSubclass("Citrixguest"));
            __w.Write("\">Citrix Guest</a>\r\n                                    </td>\r\n                                    <td valign=\"middle\">\r\n                                        <span class=\"small\">\r\n                                            <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/ExtraInfo.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                                        </span>\r\n                                        <a href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("configcitrixguest.aspx?AssetID=");
            __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
            // The Extra Info tab opens the type with id 1 directly through subdet=ExtraInfo_1.
            __w.Write("&amp;maindet=ExtraInfo&amp;cfgname=ExtraInfo&amp;subdet=ExtraInfo_1&amp;long=0\" class=\"");
            __w.Write(LS.General.getSubclass("ExtraInfo"));
            __w.Write("\">Extra Info</a>\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
            // The comparison goes through ToLower, so casing does not matter. The sub-tab row
            // appears for every view except the guest tab, including when subdet names no known
            // type.
            if (maindet.ToLower() != "citrixguest") {
                __w.Write("\r\n        <tr>\r\n            <td align=\"left\" valign=\"top\">\r\n                <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                    <tr>\r\n                        ");
                // Writes one sub-tab per extra info type. Each link puts the type's InfoTypeId
                // into subdet, so clicking it takes the ExtraInfo_<id> branch at the top.
                foreach (var etype in extraInfoTypes) {
                    __w.Write("\r\n                        <td>\r\n                            <img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(etype.ExtraInfoTypeIcon16));
                    __w.Write(" \" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n                            <a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("configcitrixguest.aspx?AssetID=");
                    __w.Write(System.Web.HttpUtility.UrlEncode(Request["assetid"]));
                    __w.Write("&amp;maindet=extrainfo&amp;cfgname=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(etype.Name));
                    __w.Write("&amp;subdet=ExtraInfo_");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(etype.InfoTypeId));
                    __w.Write("&amp;Title=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(etype.Name));
                    __w.Write("\" class=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.getSubclass("ExtraInfo_" + etype.InfoTypeId)));
                    __w.Write("\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(etype.Name));
                    __w.Write(" </a>\r\n                        </td>\r\n                        ");
                }
                __w.Write("\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
            }
            // When the license held by the master page lacks feature access, FeatureError.aspx is
            // executed in place of the detail area, with the Features enum member for this page
            // passed as an integer. Nothing loaded into dt or guest is then shown.
            if (((global::assetmaster) Master).license.HasAccessToFeatures()== false) {
                __w.Write("\r\n            <tr>\r\n                <td>\r\n                    ");
                this.Server.Execute($"{LS.General.PathPrefix()}FeatureError.aspx?assetpage=1&feature={(int)LS.Enums.Features.CitrixGuestDetails}");
                __w.Write("\r\n                </td>\r\n            </tr>\r\n        ");
            }

            else
            {
                __w.Write("\r\n            <tr>\r\n                <td>");
                // guestrowno counts rendered rows from 1. In the extra info table, even counts add
                // class ne, so the second, fourth and later even rows are marked.
                guestrowno = 1;
                if (maindet.ToLower() != "citrixguest") {
                    // An empty result, including the case where no type matched, shows No
                    // information found.
                    if (dt.Rows.Count > 0) {
                        __w.Write("\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"border-top: 1px solid #CCCCCC;\">\r\n                                <tr>\r\n                                    <td width=\"10\" class=\"tblcell\">&nbsp;</td>\r\n                                    ");
                        foreach (System.Data.DataColumn dc in dt.Columns) {
                            __w.Write("\r\n                                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">");
                            // Header cells use each column's Caption; the first 10-pixel cell sits
                            // above the icon column.
                            __w.Write(System.Web.HttpUtility.HtmlEncode(dc.Caption));
                            __w.Write("</td>\r\n\r\n                                    ");
                        }
                        __w.Write("\r\n                                    <td class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n                                </tr>\r\n\r\n                                ");
                        foreach (System.Data.DataRow dr in dt.Rows) {
                            __w.Write("\r\n                                <tr ");
                            if ((guestrowno % 2) == 0) {
                                __w.Write("class=\"ne\"");
                            }
                            __w.Write(">\r\n                                    <td width=\"16\" valign=\"top\" class=\"stippel\">\r\n                                        <img src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(iconname));
                            __w.Write("\" width=\"16\" height=\"16\" />\r\n                                        ");
                            // colNo restarts for each row, so only the first data cell gets class
                            // stippel and the rest get lef; three columns give stippel, lef, lef.
                            int colNo = 0;
                            __w.Write("                  \r\n                                    </td>\r\n                                    ");
                            foreach (System.Data.DataColumn dc in dt.Columns) {
                                colNo = colNo + 1;
                                __w.Write("\r\n                                    <td valign=\"top\" class=\"");
                                __w.Write(((colNo == 1) ? "stippel" : "lef"));
                                __w.Write("\" style=\"white-space: nowrap\">\r\n                                        ");
                                // The cell is read by the column's Caption. This reaches the right
                                // column as long as each Caption equals its ColumnName, which is
                                // the DataColumn default when no caption is set.
                                string cellValue = dr[dc.Caption].ToString();
                                __w.Write(System.Web.HttpUtility.HtmlEncode(cellValue));
                                __w.Write("\r\n                                    </td>\r\n                                    ");
                            }
                            __w.Write("\r\n                                    <td class=\"lef\" width=\"100%\">&nbsp;</td>\r\n                                </tr>\r\n                                ");
                            guestrowno++;
                        }
                        __w.Write("\r\n                            </table>\r\n                        ");
                    }

                    else
                    {
                        __w.Write("\r\n                           <div style=\"margin-left: 10px;\">No information found.</div>    \r\n                        ");
                    }
                }

                else if (guest != null)
                {
                    // This branch runs only on the guest tab and only when a guest was found;
                    // otherwise the cell stays empty. DeclaredOnly limits the list to public
                    // instance properties declared on the guest type itself and leaves out
                    // inherited ones.
                    PropertyInfo[] props = typeof(LS.Models.Citrix.CitrixGuest).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    // Property names are lowercased with the invariant culture before they are
                    // checked against this list, so these fields are never shown, whatever their
                    // casing.
                    System.Collections.Generic.List<string> skippableProps = new System.Collections.Generic.List<string>() { "guestid", "hostid", "assetid", "icon", "hostid", "host", "assettype", "uuid", "instanceuuid" , "show", "applianceid"};
                    __w.Write("\r\n                    <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"border-top: 1px solid #CCCCCC;\">\r\n                        ");
                    // The appliance row is written first, and only when ApplianceId is set,
                    // positive and resolves to an appliance with a non-empty Name. A Description,
                    // if present, follows after a dash.
                    if (guest.ApplianceId != null && guest.ApplianceId > 0) {
                        LS.Models.Citrix.CitrixAppliance applicance = LS.Controllers.Citrix.CitrixGuestController.GetApplicanceByApplianceId((int) guest.ApplianceId);

                        if (applicance != null && !string.IsNullOrEmpty(applicance.Name)) {
                            __w.Write("\r\n                        <tr>\r\n                            <td valign=\"middle\" style=\"white-space: nowrap\" class=\"stippel\"></td>\r\n                            <td valign=\"middle\" style=\"white-space: nowrap\" class=\"stippel\">Appliance</td>\r\n                            <td class=\"lef\" align=\"right\" style=\"white-space: nowrap\">\r\n                                ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(applicance.Name));
                            __w.Write("\r\n                                ");
                            if (!string.IsNullOrEmpty(applicance.Description)) {
                                __w.Write("\r\n                                                - ");
                                __w.Write(System.Web.HttpUtility.HtmlEncode(applicance.Description));
                                __w.Write("\r\n                                ");
                            }
                            __w.Write("\r\n                            </td>\r\n                            <td width=\"100%\" class=\"stippel\">&nbsp;</td>\r\n                        </tr>\r\n                        ");
                            guestrowno++;
                        }
                    }

                    // Properties are listed alphabetically by name. A property is skipped when its
                    // value is null, its string form is empty, or its lowercase name is in
                    // skippableProps.
                    foreach (var prop in props.OrderBy(x => x.Name))
                    {
                        if (prop.GetValue(guest, null) != null && !string.IsNullOrEmpty(prop.GetValue(guest, null).ToString()) && !skippableProps.Contains(prop.Name.ToLower(System.Globalization.CultureInfo.InvariantCulture)))
                        {
                            __w.Write("\r\n                        <tr>\r\n                            <td valign=\"middle\" style=\"white-space: nowrap\" class=\"stippel\"></td>\r\n                            <td valign=\"middle\" style=\"white-space: nowrap\" class=\"stippel\">");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.CamelCaseSplit(prop.Name)));
                            __w.Write("</td>\r\n                            <td class=\"lef\" align=\"right\" style=\"white-space: nowrap\">\r\n                                ");
                            // A non-null boxed DateTime? unboxes as DateTime, and nulls were
                            // already filtered out, so the cast holds for both types. The value is
                            // formatted with the current user's DateTimeFormat.
                            if (prop.PropertyType == typeof(System.DateTime) || prop.PropertyType == typeof(System.DateTime?)) {
                                __w.Write(System.Web.HttpUtility.HtmlEncode(((System.DateTime) (prop.GetValue(guest, null))).ToString(LS.User.Current().DateTimeFormat)));
                                __w.Write("\r\n                                ");
                            }

                            else if (prop.PropertyType == typeof(System.Boolean) || prop.PropertyType == typeof(System.Boolean?)) {
                                // Booleans, nullable or not, print as yes or no.
                                __w.Write(System.Web.HttpUtility.HtmlEncode((((System.Boolean) (prop.GetValue(guest, null))) ? "yes" : "no")));
                                __w.Write("\r\n                                ");
                            }

                            else if (prop.Name.ToLower() == "memory") {
                                // A property named memory, in any casing, goes through
                                // ConvertSizeToHumanReadableFormat with its string value and true.
                                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat(prop.GetValue(guest, null).ToString(), true)));
                                __w.Write("\r\n                                ");
                            }

                            else {
                                // Any other value is HTML-encoded straight from the object.
                                __w.Write(System.Web.HttpUtility.HtmlEncode(prop.GetValue(guest, null)));
                                __w.Write("\r\n                                ");
                            }
                            __w.Write("\r\n                            </td>\r\n                            <td width=\"100%\" class=\"stippel\">&nbsp;</td>\r\n                            ");
                            guestrowno++;
                            __w.Write("\r\n                        </tr>\r\n                        ");
                        }
                    }
                    __w.Write("\r\n                    </table>\r\n                    ");
                }
                __w.Write("\r\n                </td>\r\n            </tr>\r\n        ");
            }
            __w.Write("\r\n    </table>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(configcitrixguest_aspx __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // Binds the page to ~/asset.master and fills its assethead and assetdetail
            // placeholders; view state and event validation are off.
            __ctrl.MasterPageFile = "~/asset.master";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The order is base initialization, then the control tree that sets the master page
            // file, then the shared dependencies, then request validation for later reads of
            // values such as assetid and subdet.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configcitrixguest_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -2004410673;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
