/*
 * Renders an HTML hardware and software report for one asset, chosen by the AssetID request value.
 * When the framework builds the page, FrameworkInitialize configures the response and installs
 * __Render__control1 as the page's only render step. That method checks the user's permission and
 * runs thirteen queries that all use the same AssetID. It then writes each report section straight
 * to the HtmlTextWriter. With print=1 the output is a complete HTML document at a fixed width with
 * a header and a footer; otherwise it is a bare table at full width. The two static fields hold
 * one file-dependency list that every instance of the page shares.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.IO.Compression;
    using System.Management;
    using System.Resources;
    using System.Runtime.Serialization.Json;
    using System.Security;
    using System.Security.Cryptography;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Timers;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Hosting;
    using System.Web.Mail;
    using System.Web.Management;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Util;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using Miletra;
    using Miletra.FeatureToggles;
    
    
    /// <summary>
    /// IReadOnlySessionState derives from IRequiresSessionState and tells ASP.NET the handler only
    /// reads session state, so the request gets session access without an exclusive session lock.
    /// </summary>
    public class reportdet_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Starts false and is set to true by the first constructor call. It is static, so every
        /// later instance in the same application domain reuses the dependency list built that one
        /// time.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list for the page's own virtual path. The constructor fills
        /// it once, and FrameworkInitialize hands it to AddWrappedFileDependencies on every
        /// request.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public reportdet_aspx() {
            // The virtual path is assigned before the dependency list is built, and that list
            // names this same path.
            this.AppRelativeVirtualPath = "~/reportdet.aspx";
            // Only the first construction pays for GetWrappedFileDependencies. Later constructions
            // skip this block and rely on the static field already being filled.
            if ((global::ASP.reportdet_aspx.__initialized == false)) {
                global::ASP.reportdet_aspx.__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                            "~/reportdet.aspx"});
                global::ASP.reportdet_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts Context.Profile to DefaultProfile. If the application is configured with a profile
        /// object of another type, this cast throws InvalidCastException.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops the framework from binding handlers such as Page_Load by method
        /// name. All work here happens in the render delegate instead.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Gives typed access to the application object by casting Context.ApplicationInstance to
        /// global_asax. Any other runtime type throws InvalidCastException.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.reportdet_aspx __ctrl) {
            // These settings are applied to the page object itself, which FrameworkInitialize
            // passes in as __ctrl, before any output is written.
            __ctrl.ContentType = "text/html";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            // Event validation and view state are both switched off. The markup written below
            // contains no server controls or postback fields that would need them.
            __ctrl.EnableEventValidation = false;
            // Runs during initialization, so any culture it sets is already in place at render
            // time. At that point HtmlEncode(object) turns numeric fields into text using the
            // current culture.
            InitializeCulture();
            // No child controls are added, so the page's Render calls only this delegate.
            // __Render__control1 therefore produces every byte of the response body.
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the entire report in one fixed sequence: OS, system model, processor, video,
        /// sound, BIOS, memory, drives, network and software. The variable numbers do not follow
        /// this order; for example dt7 (video) is written before dt6 (sound).
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Comes before any query or write. Whatever this call does about the AssetDetails
            // permission happens before any asset data is read.
            global::LS.User.Current().CheckRoleRedirect(global::LS.Enums.Permission.AssetDetails);
            
            // All thirteen queries run up front in every mode, including those whose sections are
            // later skipped because they return no rows. Each query gets the raw AssetID request
            // value as its only parameter. The Request indexer looks that value up across query
            // string, form, cookies and server variables.
            DataTable dt1 = LS.DB.ExecuteObject("web50oneasset", true, LS.DB.NewDBParameter("@assetid", Request["AssetID"]));
            DataTable dt2 = LS.DB.ExecuteObject("web50hwos", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            DataTable dt3 = LS.DB.ExecuteObject("web50hwsystem", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            DataTable dt4 = LS.DB.ExecuteObject("web50hwchassis", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            DataTable dt5 = LS.DB.ExecuteObject("web50hwprocessor", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            DataTable dt6 = LS.DB.ExecuteObject("web50hwsound", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            DataTable dt7 = LS.DB.ExecuteObject("web50hwvideo", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            DataTable dt8 = LS.DB.ExecuteObject("web50hwdrives", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            DataTable dt9 = LS.DB.ExecuteObject("web50hwbios", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            DataTable dt10 = LS.DB.ExecuteObject("web50hwmemory", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            DataTable dt11 = LS.DB.ExecuteObject("web50hwmemoryarray", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            DataTable dt12 = LS.DB.ExecuteObject("web50hwnetworkdetail", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            DataTable dt13 = LS.DB.ExecuteObject("web50hwsoftware", true, LS.DB.NewDBParameter("@AssetID", Request["AssetID"]));
            
            // Print mode opens a full HTML document. The same print=1 test is repeated five times
            // further down, to pick the table width, add the header row, add the footer row and
            // close body and html.
            if (Request["print"] == "1") { 
                __w.Write("\r\n<!DOCTYPE html>\r\n<html>\r\n<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; " +
                        "charset=utf-8\" />\r\n<title>Miletra report </title>\r\n<link href=\"");
                // The stylesheet href is built by plain concatenation: path prefix,
                // "css/style.aspx", the encoded web version string, and then "dark" when the
                // current user has DarkMode on. There is no separator between these parts.
                __w.Write(LS.General.PathPrefix());
                __w.Write("css/style.aspx");
                __w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write(HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : ""));
                __w.Write("\" rel=\"stylesheet\" type=\"text/css\" />\r\n</head>\r\n<body style=\"background:#FFFFFF\">\r\n");
            } 
            // In print mode the outer table is 770 pixels wide; otherwise it fills its container
            // at 100%.
            __w.Write("\r\n<table ");
            if (Request["print"] == "1") { 
                __w.Write("width=\"770\"");
            } else { 
                __w.Write("width=\"100%\"");
            } 
            __w.Write(" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n  ");
            // The print header shows the asset name, description and vendor logo, all taken from
            // the first row of dt1.
            if (Request["print"] == "1") { 
                __w.Write("\r\n  <tr >\r\n    <td align=\"right\" class=\"lijntje\"><table width=\"100%\" border=\"0\" cellp" +
                        "adding=\"0\" cellspacing=\"0\" >\r\n      <tr>\r\n        <td width=\"50\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/computerbig.png\" hspace=\"14\" vspace=\"2\" /></td>\r\n        <td><table borde" +
                        "r=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n            <tr>\r\n              <td class" +
                        "=\"lijntje\"><span class=\"bigt\" >");
                // dt1 is read at row 0 with no count check, here and in the OS, system and memory
                // sections. If the first query returns no rows, the indexer throws
                // IndexOutOfRangeException and rendering stops partway.
                __w.Write(HttpUtility.HtmlEncode(dt1.Rows[0]["Assetname"]));
                __w.Write("</span>              </td>\r\n            </tr>\r\n            <tr>\r\n              <td >");
                __w.Write(HttpUtility.HtmlEncode(dt1.Rows[0]["Description"]));
                __w.Write("</td>\r\n            </tr>\r\n        </table></td>\r\n        <td align=\"right\"><table " +
                        "border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n            <tr>\r\n              <td >" +
                        "<img src=\"vendors/");
                // The vendorlogo field is turned into a string and HTML-encoded before it goes
                // into the img src. A DBNull field therefore produces src="vendors/".
                __w.Write(HttpUtility.HtmlEncode(dt1.Rows[0]["vendorlogo"].ToString()));
                __w.Write("\"  hspace=\"4\" border=\"0\" align=\"middle\" /></td>\r\n              </tr>\r\n        <" +
                        "/table></td>\r\n      </tr>\r\n    </table></td>\r\n  </tr>\r\n  ");
            } 
            // The operating-system section is always written. It reads row 0 of dt2 without a
            // count check, so an empty dt2 ends rendering with an exception here.
            __w.Write("\r\n  <tr>\r\n    <td>\r\n        <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpad" +
                    "ding=\"2\">\r\n            <tr>\r\n              <td class=\"mhead\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/os.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Operating system</td>" +
                    "\r\n            </tr>\r\n            <tr>\r\n              <td class=\"updown\"><table " +
                    "border=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n                <tr>\r\n             " +
                    "     <td width=\"160\" align=\"right\" valign=\"top\"><strong>Operating system:</strong>" +
                    "&nbsp;</td>\r\n                  <td>");
            // The caption is passed through LS.Strings.Replace with "(R)" and an empty replacement
            // before encoding. For example, "Xyz(R) Edition" is shown as "Xyz Edition".
            __w.Write(HttpUtility.HtmlEncode(LS.Strings.Replace(dt2.Rows[0]["Caption"].ToString(), "(R)", "")));
            __w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                  <td align=\"right" +
                    "\" valign=\"top\"><strong>Service pack:</strong>&nbsp;</td>\r\n                  <td>");
            // HtmlEncode(object) turns the field into text with Convert.ToString. A DBNull value
            // therefore shows as an empty cell instead of causing an error, and the same holds for
            // every encoded field below.
            __w.Write(HttpUtility.HtmlEncode(dt2.Rows[0]["ServicePackMajorVersion"]));
            __w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                  <td align=\"rig" +
                    "ht\" valign=\"top\"><strong>Windows folder:&nbsp;</strong></td>\r\n                  <td" +
                    ">");
            __w.Write(HttpUtility.HtmlEncode(dt2.Rows[0]["WindowsDirectory"]));
            __w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                  <td align=\"ri" +
                    "ght\" valign=\"top\"><strong>Registered user:&nbsp;</strong></td>\r\n                  <" +
                    "td>");
            __w.Write(HttpUtility.HtmlEncode(dt2.Rows[0]["RegisteredUser"]));
            __w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                  <td align=\"ri" +
                    "ght\" valign=\"top\"><strong>Organization:&nbsp;</strong></td>\r\n                  <t" +
                    "d>");
            __w.Write(HttpUtility.HtmlEncode(dt2.Rows[0]["Organization"]));
            __w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                  <td align=\"ri" +
                    "ght\" valign=\"top\">\r\n                      <strong>\r\n                        ");
            // The label is chosen in three cases. With no dt3 row it reads "Domain/Workgroup".
            // When FixDbNull<bool> of Partofdomain on the first row is true it reads "Domain". Any
            // other result reads "Workgroup".
            if(dt3.Rows.Count == 0){ 
                __w.Write("\r\n                            Domain/Workgroup\r\n                        ");
            }else if(LS.Utils.FixDbNull<bool>(dt3.Rows[0]["Partofdomain"])){ 
                __w.Write("\r\n                            Domain\r\n                        ");
            }else{ 
                __w.Write("\r\n                            Workgroup\r\n                        ");
            } 
            __w.Write(":&nbsp;\r\n                      </strong>\r\n                  </td>\r\n                  <td" +
                    ">");
            // The value beside that label comes from dt1's Domain column, not from dt3. It is
            // therefore written even when dt3 is empty.
            __w.Write(HttpUtility.HtmlEncode(dt1.Rows[0]["Domain"]));
            __w.Write("</td>\r\n                </tr>\r\n                ");
            // The system Type row appears only when dt3 returned at least one row, and it uses the
            // first row's SystemType.
            if(dt3.Rows.Count > 0){ 
                __w.Write("\r\n                  <tr>\r\n                      <td align=\"right\" valign=\"top\"><" +
                        "strong>Type:</strong>&nbsp;</td>\r\n                      <td>");
                __w.Write(HttpUtility.HtmlEncode(dt3.Rows[0]["SystemType"]));
                __w.Write("</td>\r\n                    </tr>\r\n                ");
            } 
            __w.Write("\r\n                <tr>\r\n                  <td align=\"right\" valign=\"top\"><stro" +
                    "ng>Serial number:&nbsp;</strong></td>\r\n                  <td>");
            __w.Write(HttpUtility.HtmlEncode(dt2.Rows[0]["SerialNumber"]));
            __w.Write("</td>\r\n                </tr>\r\n                ");
            // A DBNull InstallDate becomes an empty string through ToString, so the row is left
            // out. Any non-empty value is expected to be a DateTime by the cast on the next write.
            if(!string.IsNullOrEmpty(dt2.Rows[0]["InstallDate"].ToString())) { 
                __w.Write("\r\n                    <tr>\r\n                        <td align=\"right\" valign" +
                        "=\"top\"><strong>Install date:&nbsp;</strong></td>\r\n                        <td>");
                // Formats the date with the current user's DateTimeFormat pattern. Unlike the
                // neighbouring fields, the result is written without HtmlEncode.
                __w.Write( ((DateTime)dt2.Rows[0]["InstallDate"]).ToString(LS.User.Current().DateTimeFormat));
                __w.Write("</td>\r\n                    </tr>\r\n                ");
            } 
            __w.Write("\r\n              </table>\r\n          </td>\r\n        </tr>\r\n      </table>\r\n\r\n " +
                    "     <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n        <t" +
                    "r>\r\n          <td class=\"mhead\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/system.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> System model</td>\r" +
                    "\n        </tr>\r\n        <tr>\r\n          <td class=\"updown\"><table border=\"0\" ce" +
                    "llpadding=\"1\" cellspacing=\"0\" >\r\n              <tr>\r\n                <td width=\"1" +
                    "60\" align=\"right\" valign=\"top\"><strong>Manufacturer:</strong>&nbsp;</td>\r\n            " +
                    "    <td>");
            // Manufacturer, model and service tag all come from the same first row of dt1 that the
            // print header used.
            __w.Write(HttpUtility.HtmlEncode(dt1.Rows[0]["Manufacturer"]));
            __w.Write("</td>\r\n              </tr>\r\n             \r\n              <tr>\r\n                <t" +
                    "d align=\"right\" valign=\"top\"><strong>Model:</strong>&nbsp;</td>\r\n                <t" +
                    "d>");
            __w.Write(HttpUtility.HtmlEncode(dt1.Rows[0]["Model"]));
            __w.Write("</td>\r\n              </tr>\r\n              <tr>\r\n                <td align=\"right\" " +
                    "valign=\"top\"><strong>Service tag:</strong>&nbsp;</td>\r\n                <td>");
            __w.Write(HttpUtility.HtmlEncode(dt1.Rows[0]["Serialnumber"]));
            __w.Write("</td>\r\n              </tr>\r\n                    ");
            // Writes one Chassis row per dt4 row, in the form "name - manufacturer". When dt4
            // returns no rows, the section simply ends after the service tag.
            foreach(DataRow rs in dt4.Rows){ 
                __w.Write("\r\n                  <tr>\r\n                    <td align=\"right\" valign=\"top\"" +
                        "><strong>Chassis:</strong>&nbsp;</td>\r\n                    <td>");
                __w.Write(HttpUtility.HtmlEncode(rs["Chassisname"]));
                __w.Write(" - ");
                __w.Write(HttpUtility.HtmlEncode(rs["Manufacturer"]));
                __w.Write("</td>\r\n                  </tr>\r\n              ");
            } 
            __w.Write("\r\n\r\n          </table>          </td>\r\n        </tr>\r\n      </table>\r\n\r\n   " +
                    " ");
            // The processor section is left out entirely when dt5 is empty. When it is present,
            // every field except the count comes from the first row only.
            if(dt5.Rows.Count > 0) { 
                __w.Write("\r\n      <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n   " +
                        "     <tr>\r\n          <td class=\"mhead\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/processor.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Processor</td>" +
                        "\r\n        </tr>\r\n        <tr>\r\n          <td class=\"updown\"><table border=\"0\" " +
                        "cellpadding=\"1\" cellspacing=\"0\" >\r\n\r\n            <tr>\r\n              <td width=" +
                        "\"160\" align=\"right\" valign=\"top\"><strong>Description:</strong>&nbsp;</td>\r\n        " +
                        "      <td>");
                __w.Write(HttpUtility.HtmlEncode(dt5.Rows[0]["Caption"]));
                __w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" valig" +
                        "n=\"top\"><strong>Name:</strong>&nbsp;</td>\r\n              <td>");
                // The two replacements run in sequence, first removing "(R)" and then "(TM)".
                // "Abc(R) Core(TM) X" is shown as "Abc Core X".
                __w.Write(HttpUtility.HtmlEncode(LS.Strings.Replace(LS.Strings.Replace(dt5.Rows[0]["Name"].ToString(), "(R)", ""), "(TM)", "")));
                __w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" valig" +
                        "n=\"top\"><strong>Nr of processors:</strong>&nbsp;</td>\r\n              <td>");
                // The number of processors is the number of rows dt5 returned, not a column value.
                // For example, two rows show "2" here while the name and clock speed still come
                // from the first row alone.
                __w.Write(HttpUtility.HtmlEncode(dt5.Rows.Count));
                __w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" valig" +
                        "n=\"top\"><strong>Manufacturer:&nbsp;</strong></td>\r\n              <td>");
                __w.Write(HttpUtility.HtmlEncode(dt5.Rows[0]["Manufacturer"]));
                __w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" valig" +
                        "n=\"top\"><strong>Datawidth:&nbsp;</strong></td>\r\n              <td>");
                __w.Write(HttpUtility.HtmlEncode(dt5.Rows[0]["DataWidth"]));
                __w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" valig" +
                        "n=\"top\"><strong>L2 Cache Size:&nbsp;</strong></td>\r\n              <td>");
                __w.Write(HttpUtility.HtmlEncode(dt5.Rows[0]["L2CacheSize"]));
                __w.Write("</td>\r\n            </tr>\r\n\r\n            <tr>\r\n              <td align=\"right\" val" +
                        "ign=\"top\"><strong>Clock speed:</strong>&nbsp;</td>\r\n              <td>");
                // " Mhz" is added after whatever MaxClockSpeed holds, so a DBNull value shows as
                // just " Mhz".
                __w.Write(HttpUtility.HtmlEncode(dt5.Rows[0]["MaxClockSpeed"]));
                __w.Write(" Mhz</td>\r\n            </tr>\r\n\r\n          </table></td>\r\n        </tr>\r\n      <" +
                        "/table>\r\n    ");
            } 
            // Video is written before sound. Each dt7 row gets its own inner table, so two
            // adapters produce two stacked blocks under a single heading.
            if (dt7.Rows.Count > 0) { 
                __w.Write("\r\n      <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n   " +
                        "     <tr>\r\n          <td class=\"mhead\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/video.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Video card</td>\r\n   " +
                        "     </tr>\r\n        <tr>\r\n          <td class=\"updown\">\r\n                ");
                foreach(DataRow rs in dt7.Rows){ 
                    __w.Write("\r\n\r\n              <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\" >\r\n       " +
                            "         <tr>\r\n                  <td width=\"160\" align=\"right\" valign=\"top\"><stron" +
                            "g>Name:</strong>&nbsp;</td>\r\n                  <td>");
                    __w.Write(HttpUtility.HtmlEncode(rs["Caption"]));
                    __w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                  <td align=\"ri" +
                            "ght\" valign=\"top\"><strong>Compatibility:</strong>&nbsp;</td>\r\n                  <t" +
                            "d>");
                    __w.Write(HttpUtility.HtmlEncode(rs["AdapterCompatibility"]));
                    __w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                  <td align=\"ri" +
                            "ght\" valign=\"top\"><strong>Memory:&nbsp;</strong></td>\r\n                  <td>");
                    // AdapterRam is printed as stored and then followed by " MB". This line does
                    // no unit conversion.
                    __w.Write(HttpUtility.HtmlEncode(rs["AdapterRam"]));
                    __w.Write(" MB</td>\r\n                </tr>\r\n                <tr>\r\n                  <td align=\"" +
                            "right\" valign=\"top\"><strong>Driver:&nbsp;</strong></td>\r\n                  <td>");
                    __w.Write(HttpUtility.HtmlEncode(rs["DriverVersion"]));
                    __w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                  <td align=\"ri" +
                            "ght\" valign=\"top\"><strong>Mode:&nbsp;</strong></td>\r\n                  <td>");
                    __w.Write(HttpUtility.HtmlEncode(rs["VideoModeDescription"]));
                    __w.Write("</td>\r\n                </tr>\r\n              </table>\r\n         ");
                } 
                __w.Write("\r\n          </td>\r\n        </tr>\r\n      </table>\r\n    ");
            } 
            // The sound section appears only when dt6 has rows, and it shows the first row only,
            // even when several rows are returned.
            if (dt6.Rows.Count > 0) { 
                __w.Write("\r\n      <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n   " +
                        "     <tr>\r\n          <td class=\"mhead\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/sound.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Sound card</td>\r\n" +
                        "        </tr>\r\n        <tr>\r\n          <td class=\"updown\"><table border=\"0\" ce" +
                        "llpadding=\"1\" cellspacing=\"0\" >\r\n            <tr>\r\n              <td width=\"160" +
                        "\" align=\"right\" valign=\"top\"><strong>Name:</strong>&nbsp;</td>\r\n              <td>");
                __w.Write(HttpUtility.HtmlEncode(dt6.Rows[0]["Caption"]));
                __w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" valig" +
                        "n=\"top\"><strong>Manufacturer:</strong>&nbsp;</td>\r\n              <td>");
                __w.Write(HttpUtility.HtmlEncode(dt6.Rows[0]["Manufacturer"]));
                __w.Write("</td>\r\n            </tr>\r\n\r\n          </table></td>\r\n        </tr>\r\n      </t" +
                        "able>\r\n    ");
            } 
            // The BIOS section follows the same pattern: it is left out when dt9 is empty, and
            // otherwise uses only the first row.
            if (dt9.Rows.Count > 0) { 
                __w.Write("\r\n      <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n   " +
                        "     <tr>\r\n          <td class=\"mhead\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/bios.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Bios</td>\r\n        <" +
                        "/tr>\r\n        <tr>\r\n          <td class=\"updown\"><table border=\"0\" cellpadding=" +
                        "\"1\" cellspacing=\"0\" >\r\n            <tr>\r\n              <td width=\"160\" align=" +
                        "\"right\" valign=\"top\"><strong>Name:</strong>&nbsp;</td>\r\n              <td>");
                __w.Write(HttpUtility.HtmlEncode(dt9.Rows[0]["Caption"]));
                __w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" valig" +
                        "n=\"top\"><strong>Manufacturer:</strong>&nbsp;</td>\r\n              <td>");
                __w.Write(HttpUtility.HtmlEncode(dt9.Rows[0]["Manufacturer"]));
                __w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" valig" +
                        "n=\"top\"><strong>Version:</strong>&nbsp;</td>\r\n              <td>");
                __w.Write(HttpUtility.HtmlEncode(dt9.Rows[0]["SMBIOSBIOSVersion"]));
                __w.Write("</td>\r\n            </tr>\r\n            <tr>\r\n              <td align=\"right\" valig" +
                        "n=\"top\"><strong>Serial number:&nbsp;</strong></td>\r\n              <td>");
                __w.Write(HttpUtility.HtmlEncode(dt9.Rows[0]["Serialnumber"]));
                __w.Write("</td>\r\n            </tr>\r\n\r\n          </table></td>\r\n        </tr>\r\n      </t" +
                        "able>\r\n    ");
            } 
            // The memory section is always written because it starts from dt1's Memory value. Its
            // array and module parts depend on dt11 and dt10.
            __w.Write("\r\n\r\n      <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n    " +
                    "    <tr>\r\n          <td class=\"mhead\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/memory.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> Memory</td>\r\n    " +
                    "    </tr>\r\n        <tr>\r\n          <td class=\"updown\"><table border=\"0\" cellpaddi" +
                    "ng=\"1\" cellspacing=\"0\" >\r\n              <tr>\r\n                <td align=\"right" +
                    "\" valign=\"top\"><strong>Total memory:&nbsp;</strong></td>\r\n                <td>");
            // Total memory is printed as dt1 holds it, with no unit added here, unlike the
            // capacity rows below that add " MB".
            __w.Write(HttpUtility.HtmlEncode(dt1.Rows[0]["Memory"]));
            __w.Write("</td>\r\n              </tr>  ");
            // Maximum capacity and slot count appear only when dt11 returned a row, and they use
            // the first row.
            if(dt11.Rows.Count > 0){ 
                __w.Write("\r\n              <tr>\r\n                <td width=\"160\" align=\"right\" valign=\"" +
                        "top\"><strong>Maximum capacity:&nbsp;</strong></td>\r\n                <td>");
                // The column names "MaxCapacity (MB)" and "Capacity (MB)" include a space and
                // parentheses and must match the query's result columns exactly. A mismatch makes
                // the DataRow indexer throw ArgumentException.
                __w.Write(HttpUtility.HtmlEncode(dt11.Rows[0]["MaxCapacity (MB)"]));
                __w.Write(" MB</td>\r\n              </tr>\r\n              <tr>\r\n                <td align=" +
                        "\"right\" valign=\"top\"><strong>Nr of slots:</strong>&nbsp;</td>\r\n                <td" +
                        " >");
                __w.Write(HttpUtility.HtmlEncode(dt11.Rows[0]["MemoryDevices"]));
                __w.Write("</td>\r\n              </tr>");
            }
            __w.Write("\r\n              <tr>\r\n                <td align=\"right\" valign=\"top\"><stron" +
                    "g>Slots used:</strong>&nbsp;</td>\r\n                <td >");
            // Slots used is dt10's row count, written as an int directly. For example, four module
            // rows print "4" even when the Nr of slots above reads 8.
            __w.Write(dt10.Rows.Count);
            __w.Write("</td>\r\n              </tr>\r\n          </table>\r\n          </td>\r\n        </tr>" +
                    "\r\n        <tr>\r\n          <td >  ");
            // Writes one block per dt10 row. Its last row uses the stippel class on both cells,
            // which visually separates one module from the next.
            foreach(DataRow rs in dt10.Rows){ 
                __w.Write("\r\n              <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\"" +
                        " >\r\n                <tr>\r\n                  <td width=\"160\" align=\"right\" vali" +
                        "gn=\"top\"><strong>Location:</strong>&nbsp;</td>\r\n                  <td>");
                __w.Write(HttpUtility.HtmlEncode(rs["DeviceLocator"]));
                __w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                  <td align=\"r" +
                        "ight\" valign=\"top\"><strong>Capacity:</strong>&nbsp;</td>\r\n                  <td>");
                __w.Write(HttpUtility.HtmlEncode(rs["Capacity (MB)"]));
                __w.Write(" MB</td>\r\n                </tr>\r\n                <tr>\r\n                  <td alig" +
                        "n=\"right\" valign=\"top\"><strong>Type:&nbsp; </strong></td>\r\n                  <" +
                        "td>");
                __w.Write(HttpUtility.HtmlEncode(rs["TypeDetail"]));
                __w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                  <td align=\"r" +
                        "ight\" valign=\"top\" class=\"stippel\"><strong>Speed:&nbsp;</strong></td>\r\n          " +
                        "        <td class=\"stippel\">");
                // "Mhz" is added with no space, unlike the processor clock speed, which uses "
                // Mhz".
                __w.Write(HttpUtility.HtmlEncode(rs["Speed"]));
                __w.Write("Mhz</td>\r\n                </tr>\r\n              </table>\r\n            ");
            } 
            __w.Write("</td>\r\n        </tr>\r\n      </table>\r\n\r\n    ");
            // The drive table, with its header row, is written only when dt8 has rows. An empty
            // result leaves no table and no trailing line break.
            if(dt8.Rows.Count > 0){ 
                __w.Write("\r\n      <table cellspacing=\"0\" cellpadding=\"1\" border=\"0\">\r\n        <tbody>" +
                        "<tr>\r\n          <td width=\"16\" class=\"tblcell\"><img width=\"16\" height=\"16\" alig" +
                        "n=\"absbottom\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/diskpartition.png\"></td>\r\n          \r\n" +
                        "          <td valign=\"middle\" class=\"tblcell\">Name&nbsp;\r\n            </td>\r\n          \r\n" +
                        "          <td valign=\"middle\" class=\"tblcell\">Description&nbsp;\r\n            </td>\r\n          \r\n" +
                        "          <td valign=\"middle\" class=\"tblcell\">FileSystem&nbsp;\r\n            </td>\r\n          \r\n" +
                        "          <td valign=\"middle\" class=\"tblcell\">Free space&nbsp;\r\n            </td>\r\n          \r\n" +
                        "          <td valign=\"middle\" class=\"tblcell\">Total size&nbsp;\r\n            </td>\r\n          \r\n" +
                        "          <td valign=\"middle\" class=\"tblcell\">Serial&nbsp;\r\n            </td>\r\n          \r\n" +
                        "        </tr>\r\n        ");
                // Each dt8 row becomes one table row whose six cells match the six header columns
                // written above, after the icon column.
                foreach(DataRow rs in dt8.Rows){ 
                    __w.Write("\r\n        <tr>\r\n          <td width=\"16\" valign=\"top\" class=\"stippel\"><img wi" +
                            "dth=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/diskpartition.png\">\r\n            \r\n            </td>\r\n          \r\n    " +
                            "      <td valign=\"top\" class=\"stippel\">");
                    __w.Write(HttpUtility.HtmlEncode(rs["name"]));
                    __w.Write("\r\n            </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                    __w.Write(HttpUtility.HtmlEncode(rs["description"]));
                    __w.Write("\r\n            </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                    __w.Write(HttpUtility.HtmlEncode(rs["FileSystem"]));
                    __w.Write("\r\n            </td>\r\n          \r\n          <td valign=\"top\" align=\"right\" cl" +
                            "ass=\"lef\">");
                    // Lowercase and spaced names such as "free space" and "Total size" are looked
                    // up by the DataRow indexer. Column lookup by name in a DataTable ignores case
                    // when there is no exact match, but the spaces must match.
                    __w.Write(HttpUtility.HtmlEncode(rs["free space"]));
                    __w.Write("\r\n            </td>\r\n          \r\n          <td valign=\"top\" align=\"right\" cl" +
                            "ass=\"lef\">");
                    __w.Write(HttpUtility.HtmlEncode(rs["Total size"]));
                    __w.Write("\r\n            </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                    __w.Write(HttpUtility.HtmlEncode(rs["serial"]));
                    __w.Write("\r\n            </td>\r\n          \r\n        </tr>\r\n        ");
                } 
                __w.Write("\r\n        </tbody>\r\n      </table>\r\n      <br />\r\n    ");
            } 
            // The network table, like the drive table, is written only when dt12 has rows. It
            // holds one row per adapter with seven value columns after the icon.
            if(dt12.Rows.Count > 0){ 
                __w.Write("\r\n      <table cellspacing=\"0\" cellpadding=\"1\" border=\"0\">\r\n        <tbody>" +
                        "\r\n        <tr>\r\n          \r\n          <td width=\"16\" class=\"tblcell\"><img widt" +
                        "h=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/network.png\"></td>\r\n          \r\n" +
                        "          <td valign=\"middle\" class=\"tblcell\">Description&nbsp;\r\n            </td>\r\n          \r\n" +
                        "          <td valign=\"middle\" class=\"tblcell\">IP Address&nbsp;\r\n            </td>\r\n          \r\n" +
                        "          <td valign=\"middle\" class=\"tblcell\">Mac&nbsp;\r\n            </td>\r\n          \r\n" +
                        "          <td valign=\"middle\" class=\"tblcell\">DHCP&nbsp;\r\n            </td>\r\n          \r\n" +
                        "          <td valign=\"middle\" class=\"tblcell\">Gateway&nbsp;\r\n            </td>\r\n          \r\n" +
                        "          <td valign=\"middle\" class=\"tblcell\">DNS&nbsp;\r\n            </td>\r\n          \r\n" +
                        "          <td valign=\"middle\" class=\"tblcell\">IPSubnet&nbsp;\r\n            </td>\r\n          \r\n" +
                        "        </tr>\r\n        ");
                foreach(DataRow rs in dt12.Rows){ 
                    __w.Write("\r\n        <tr>\r\n          <td width=\"16\" valign=\"top\" class=\"stippel\"><img wi" +
                            "dth=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/network.png\">\r\n              \r\n          </td>\r\n          \r\n          <td" +
                            " valign=\"top\" class=\"stippel\">");
                    __w.Write(HttpUtility.HtmlEncode(rs["Description"]));
                    __w.Write("\r\n              </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                    __w.Write(HttpUtility.HtmlEncode(rs["ip address"]));
                    __w.Write("\r\n              </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                    __w.Write(HttpUtility.HtmlEncode(rs["Mac"]));
                    __w.Write("\r\n              </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                    __w.Write(HttpUtility.HtmlEncode(rs["DHCP"]));
                    __w.Write("\r\n              </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                    __w.Write(HttpUtility.HtmlEncode(rs["Gateway"]));
                    __w.Write("\r\n              </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                    __w.Write(HttpUtility.HtmlEncode(rs["DNS"]));
                    __w.Write("\r\n              </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                    __w.Write(HttpUtility.HtmlEncode(rs["IPSubnet"]));
                    __w.Write("\r\n              </td>\r\n          \r\n        </tr>\r\n        ");
                } 
                __w.Write("\r\n        </tbody>\r\n      </table>\r\n      <br />\r\n    ");
            } 
            // The software table header is always written. When dt13 is empty, the report still
            // ends with a header row that has no entries below it.
            __w.Write("\r\n\r\n      <table cellspacing=\"0\" cellpadding=\"1\" border=\"0\" >\r\n        <tbody" +
                    "><tr>\r\n          \r\n          <td width=\"16\" class=\"tblcell\"><img width=\"16\" hei" +
                    "ght=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/software.png\"></td>\r\n          \r\n          <td valign=\"middle\" class=\"tblce" +
                    "ll\">Software&nbsp;\r\n            </td>\r\n          \r\n          <td valign=\"middle" +
                    "\" class=\"tblcell\">Version&nbsp;\r\n            </td>\r\n          \r\n          <td va" +
                    "lign=\"middle\" class=\"tblcell\">Publisher&nbsp;\r\n            </td>\r\n          \r\n   " +
                    "     </tr>\r\n           ");
            // Writes one row per dt13 row, showing the software name, version and publisher, each
            // HTML-encoded.
            foreach(DataRow rs in dt13.Rows){ 
                __w.Write("\r\n        <tr>\r\n          <td width=\"16\" valign=\"top\" class=\"stippel\"><img wid" +
                        "th=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/software.png\">\r\n              \r\n          </td>\r\n          \r\n          <td" +
                        " valign=\"top\" class=\"stippel\">");
                __w.Write(HttpUtility.HtmlEncode(rs["Software"]));
                __w.Write("\r\n              </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                __w.Write(HttpUtility.HtmlEncode(rs["Version"]));
                __w.Write("\r\n              </td>\r\n          \r\n          <td valign=\"top\" class=\"lef\">");
                __w.Write(HttpUtility.HtmlEncode(rs["Publisher"]));
                __w.Write("\r\n              </td>\r\n          \r\n        </tr>");
            } 
            __w.Write("\r\n        \r\n      </tbody></table><br />\r\n    </tr>\r\n  ");
            // Print mode adds a centered credit row as the last row of the outer table.
            if (Request["print"] == "1") { 
                __w.Write("\r\n  <tr>\r\n    <td><table border=\"0\" align=\"center\" cellpadding=\"2\" cellspacing=" +
                        "\"0\">\r\n      <tr>\r\n        <td>Miletra Asset Management &copy; <a href=\"https:/" +
                        "/www.assetvendor.example\" target=\"_blank\">https://www.assetvendor.example</a></td>\r\n      " +
                        "</tr>\r\n    </table></td>\r\n  </tr>\r\n  ");
            } 
            __w.Write("\r\n</table>\r\n");
            // Closes the body and html elements that were opened only in print mode, so the
            // document structure matches the test at the top.
            if (Request["print"] == "1") { 
                __w.Write("\r\n</body>\r\n</html>\r\n");
            }
        }
        
        /// <summary>
        /// The order of steps matters. The base call prepares the page, the control tree then sets
        /// response options and the render delegate, the file dependencies are added, and input
        /// validation is switched on before any code reads Request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.reportdet_aspx.__fileDependencies);
            // Marks the request collections for validation when they are read. The
            // Request["AssetID"] and Request["print"] reads during render therefore go through
            // request validation.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1020239051;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
