/*
 * Renders an edition notice when the cached license's edition number differs from the integer in
 * the req request value, and renders nothing when the two match. The class derives directly from
 * Page and exposes typed Profile and ApplicationInstance accessors. Its control tree produces
 * output only through the render delegate, after FrameworkInitialize has marked request input for
 * validation.
 */
namespace ASP
{
    using System.Diagnostics;
    using System.Net.Mail;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    using LS.Extensions;
    
    public class inclicense_aspx : System.Web.UI.Page, System.Web.IHttpHandler {
        
        static bool @__initialized;
        
        static object @__fileDependencies;

        /// <summary>
        /// Casts the context profile to DefaultProfile; any other profile type makes the cast
        /// throw.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returning false stops the page from wiring Page_Load-style methods by name, so only
        /// overrides and explicit handlers run.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Casts the running application instance to the global_asax class.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public inclicense_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/IncLicense.aspx";
            if ((ASP.inclicense_aspx.@__initialized == false)) {
                // Only the markup file is listed, since this page inherits Page directly.
                dependencies = new string[1];
                dependencies[0] = "~/IncLicense.aspx";
                ASP.inclicense_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.inclicense_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.inclicense_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Reads the license from the cache entry for database version and licenses; the cast
            // assumes that entry holds a License.
            LS.License lic = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.DBVersionAndLicenses);

            // Request["req"] is looked up across the query string, form, cookies and server
            // variables. A missing value makes int.Parse throw ArgumentNullException, and
            // non-numeric text makes it throw FormatException. Example: an edition of 2 with req=2
            // renders nothing, while req=3 renders the notice.
            if (((int)(lic.Edition)) != int.Parse(Request["req"]))
            {
                @__w.Write("\r\n    <div class=\"yellowmessage\" id=\"inclicensediv\" style=\"width:480px;\">\r\n        " +
                        "<table width=\"100%\" border=\"0\" cellspacing=\"8\" cellpadding=\"2\">\r\n            " +
                        "<tr>\r\n                <td>\r\n                    " +
                        "<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                        " +
                        "<tr>\r\n                            <td width=\"34\" valign=\"top\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/premiumbig_noshadow.png\" width=\"32\" height=\"32\" style=\"margin-right" +
                        ": 15px;\"/></td>\r\n                            <td valign=\"middle\">" +
                        "\r\n                                <strong>\r\n                                    " +
                        "This feature is NOT available in the ");
                // The edition's enum description is HTML-encoded before it is written into the
                // message.
                @__w.Write(HttpUtility.HtmlEncode(EnumExtension.GetDescription<LS.Enums.LicenseType>(lic.Edition)));
                @__w.Write(" version of Miletra.\r\n                                    <br/>\r\n                                    " +
                        "<img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/hand.png\" align=\"absbottom\" />&nbsp;<a href=\"https://www.product-vendor.example/" +
                        "pricing\" target=\"_blank\">Learn more</a>\r\n                                </strong>\r\n" +
                        "                            </td>\r\n                        </tr>\r\n                    </table>\r\n" +
                        "                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n    <br/>\r\n");
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.inclicense_aspx.@__fileDependencies);
            // Marks the request collections for validation, so reading Request["req"] during
            // rendering is checked at that point.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Constant, so every instance reports the same type value.
            return 369184611;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
