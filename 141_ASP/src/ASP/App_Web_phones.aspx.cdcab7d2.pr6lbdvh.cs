/*
 * Renders the phone section of a user's on-premises Active Directory tab as HTML. Its
 * construction, dependency tracking and initialization follow the same pattern as the organization
 * page, while the rendering logic differs. The table is written only when UserPhoneData has rows.
 * Each entry in PhoneTypes pairs a column name with a phone type, and gets a row when the first
 * data row has a value in that column or PhoneList holds entries of that type. A Notes row taken
 * from the "Info" column comes last.
 */
namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using LS;
    using LS.Enums;
    using LS.Extensions;
    
    
    /// <summary>
    /// Reads UserPhoneData, PhoneTypes, PhoneList, CallToType, MakeCallTo and AdUser from its base
    /// class User_Tabs_OnPremisesAd_Phones.
    /// </summary>
    public class user_tabs_onpremisesad_phones_aspx : User_Tabs_OnPremisesAd_Phones, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances; set once the dependency list has been stored.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Set by the first constructor run and attached to each instance in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public user_tabs_onpremisesad_phones_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/User/Tabs/OnPremisesAd/Phones.aspx";
            if ((ASP.user_tabs_onpremisesad_phones_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/User/Tabs/OnPremisesAd/Phones.aspx";
                dependencies[1] = "~/User/Tabs/OnPremisesAd/Phones.aspx.cs";
                ASP.user_tabs_onpremisesad_phones_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.user_tabs_onpremisesad_phones_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.user_tabs_onpremisesad_phones_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// The header works like the organization page's; the body lists phone values grouped by
        /// type.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<div data-parent-id=\"");
            @__w.Write(HttpUtility.HtmlEncode((int)UserDataTab.OnPremisesAd));
            @__w.Write("\" data-id=\"");
            @__w.Write(HttpUtility.HtmlEncode((int)OnPremisesAdUserDataType.PhoneInformation));
            @__w.Write("\" class=\"userdataTab\">\r\n    <div class=\"cbar\" style=\"margin-left: 0px; margin-" +
                    "bottom: 0px; margin-top: -1px;\">\r\n        <img src=\"");
            @__w.Write(General.PathPrefix());
            @__w.Write("images/");
            @__w.Write(HttpUtility.HtmlEncode(OnPremisesAdUserDataTypeMethods.GetIcon(OnPremisesAdUserDataType.PhoneInformation)));
            @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;\r\n      " +
                    "  Active Directory Phone Information\r\n        <span id=\"lastuserscan\" class" +
                    "=\"lastuserscan\">\r\n            ");
            // The last scan time is written only when AdUser exists and LastChanged has a value.
            if (AdUser != null)
            {
                if (AdUser.LastChanged.HasValue)
                {
                    @__w.Write("\r\n                &nbsp;-&nbsp;\r\n                Last scan attempt:&nbsp;");
                    @__w.Write(HttpUtility.HtmlEncode(AdUser.LastChanged.Value.ToString(LS.User.Current().DateTimeFormat)));
                    @__w.Write("\r\n            ");
                }
            }
            @__w.Write("\r\n        </span>\r\n    </div>\r\n    ");
            // With no rows in UserPhoneData, only the header and the closing div are written.
            if (UserPhoneData.Rows.Count > 0)
            {
                @__w.Write("\r\n        <div class=\"inline-block\">\r\n            <table width=\"100%\" border=\"0\" " +
                        "cellpadding=\"2\" cellspacing=\"0\" class=\"tabTable\">\r\n                ");
                // Item1 of each entry is the column read from the first data row, and Item2 is the
                // phone type that is compared with PhoneList TypeId and CallToType.
                foreach (var prop in PhoneTypes)
                {
                    // Only the first data row is read; a DBNull or empty value counts as having no
                    // value.
                    bool hasRowValue = UserPhoneData.Rows.Count > 0 && !string.IsNullOrEmpty(UserPhoneData.Rows[0][prop.Item1].ToString());
                    // A type is skipped when its column is empty and PhoneList has no entry whose
                    // TypeId equals the enum's int value; if either source has a value, the row is
                    // written.
                    if (!hasRowValue && !PhoneList.Any(x => x.TypeId == (int)prop.Item2)) continue;

                    @__w.Write("\r\n                        <tr>\r\n                            <td width=\"95\" al" +
                            "ign=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>");
                    // The row label is the phone type's description followed by "(s):".
                    @__w.Write(HttpUtility.HtmlEncode(EnumExtension.GetDescription(prop.Item2)));
                    @__w.Write("(s):</strong>&nbsp;</td>\r\n                            <td align=\"left\" clas" +
                            "s=\"stippel\">\r\n                                ");
                    if (hasRowValue)
                    {
                        // The column value comes first. Types listed in CallToType are passed
                        // through MakeCallTo and written as it returns them; all other values are
                        // HTML-encoded.
                        @__w.Write(CallToType.Contains(prop.Item2) ? MakeCallTo(UserPhoneData.Rows[0][prop.Item1].ToString()) : HttpUtility.HtmlEncode(UserPhoneData.Rows[0][prop.Item1]));
                        @__w.Write("\r\n                                    <br/>\r\n                                ");
                    }
                    // Further numbers of the same type from PhoneList follow, each on its own line
                    // and formatted by the same CallToType rule.
                    foreach (var property in PhoneList.Where(x => x.TypeId == (int)prop.Item2))
                    {
                        @__w.Write(CallToType.Contains(prop.Item2) ? MakeCallTo(property.Value) : HttpUtility.HtmlEncode(property.Value));
                        @__w.Write("\r\n                                    <br/>  \r\n                                ");
                    }
                    @__w.Write("\r\n                            </td>\r\n                        </tr>\r\n      " +
                            "              ");
                }
                // The Notes row is added only when the first row's "Info" column is non-empty.
                if (UserPhoneData.Rows.Count > 0 && !string.IsNullOrEmpty(UserPhoneData.Rows[0]["Info"].ToString()))
                {
                    @__w.Write("\r\n                    <tr>\r\n                        <td width=\"95\" align=\"rig" +
                            "ht\" valign=\"top\"><strong>Notes:</strong>&nbsp;</td>\r\n                      " +
                            "  <td align=\"left\" class=\"stippel\" style=\"word-break:break-all;max-width:500p" +
                            "x;\">");
                    @__w.Write(HttpUtility.HtmlEncode(UserPhoneData.Rows[0]["Info"]));
                    @__w.Write("</td>\r\n                    </tr>\r\n                ");
                }
                @__w.Write("\r\n            </table>\r\n        </div>\r\n    ");
            }
            @__w.Write("\r\n    \r\n</div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.user_tabs_onpremisesad_phones_aspx.@__fileDependencies);
            // Request validation is enabled after the control tree is built and before rendering.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed number as this page type's hash code.
            return -1665821364;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
