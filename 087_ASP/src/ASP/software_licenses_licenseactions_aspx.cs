/*
 * Renders LicenseActions.aspx as a set of HTML fragments, one for each value of the request's
 * action parameter, which the license screens load into tabs and dialogs. FrameworkInitialize
 * builds nine HtmlForm children in a fixed order. The page-level render method then picks one
 * branch by action, writes that branch's script, styles and markup, renders at most one child form
 * by its index in Controls, and returns. The branches read data that this class inherits rather
 * than declares: Dtresults, Licensetypes, currentsymbol and FormatCurrency. The detail forms index
 * Dtresults.Rows[0], so that data must be loaded before rendering starts. Several fragments embed
 * script that posts back to this same page with an action and an id, and expects a JSON reply
 * carrying Error and Emsg fields.
 */
namespace ASP {
    using LS;
    using LS.CF;
    using LS.CPChart;
    using ASP;
    using System;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.HtmlControls;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.DataVisualization.Charting;
    using System.Data;
    
    
    /// <summary>
    /// Page class for ~/Software/licenses/LicenseActions.aspx. It takes the data members and
    /// helpers its render methods use from configuration_LicenseTracking_LicenseActions. It also
    /// implements IHttpHandler, so the runtime can hand it a request through ProcessRequest.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class software_licenses_licenseactions_aspx : global::configuration_LicenseTracking_LicenseActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set once the shared dependency list has been built. Because it is static, only the first
        /// instance in the application domain builds the list, and later instances skip that work.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Wrapped dependency list for the page markup file and its code file. The constructor
        /// builds it once and FrameworkInitialize adds it to every instance. It is null until the
        /// first constructor has finished the block below.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Sets the app-relative path on every new instance, then fills the static dependency list
        /// on first use only.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public software_licenses_licenseactions_aspx() {
            this.AppRelativeVirtualPath = "~/Software/licenses/LicenseActions.aspx";
            // Only the first instance enters this block. The flag is set after the list has been
            // stored, so an instance that sees the flag as true also finds the list already
            // assigned.
            if ((global::ASP.software_licenses_licenseactions_aspx.__initialized == false)) {
                // Both the markup file and its code-behind file are listed as application-relative
                // virtual paths, in that order.
                string[] fileList = new string[] {
                        "~/Software/licenses/LicenseActions.aspx",
                        "~/Software/licenses/LicenseActions.aspx.cs"};
                global::ASP.software_licenses_licenseactions_aspx.__fileDependencies = this.GetWrappedFileDependencies(fileList);
                global::ASP.software_licenses_licenseactions_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Creates frmlicense, the license detail form that the getinfo action renders. It carries
        /// the class tabform and draws its content through __Renderfrmlicense instead of through
        /// child controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmlicense() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            // When the runtime has a WebObjectActivator set, the form is requested from it, so a
            // registered service can supply the instance; otherwise it is constructed directly.
            // Every control builder in this class uses the same two-way pattern.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            // The field is assigned before the rest of the setup, so the page's frmlicense member
            // refers to the very control that becomes its child.
            this.frmlicense = @__ctrl;
            @__ctrl.ID = "frmlicense";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "tabform");
            // The render delegate replaces normal child rendering. When the form renders,
            // __Renderfrmlicense writes the table between the form's opening and closing tags.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderfrmlicense));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the editable fields of one license from the first row of Dtresults. Each input is
        /// named after its column, so the posted form maps back by field name. Dtresults must hold
        /// at least one row; with none, the first Rows[0] access throws and nothing after it in the
        /// table is written.
        /// </summary>
        private void @__Renderfrmlicense(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        <table>\r\n            <thead>\r\n                <tr>\r\n                    " +
                    "<th></th>\r\n                    <th></th>\r\n                    \r\n                </" +
                    "tr>\r\n\r\n            </thead>\r\n            <tbody>\r\n            <tr>\r\n          " +
                    "      <td width=\"160\">Price per license: </td>\r\n              <td><input class=" +
                    "\"required tempCurrency stylish\" type=\"text\" id=\"Priceperlicense\" name=\"Priceper" +
                    "license\" style=\"width:100px\" value=\"");
            // The price is passed as text, together with currentsymbol, to FormatCurrency. The
            // result is written into the value attribute exactly as returned.
            __w.Write(FormatCurrency(Dtresults.Rows[0]["Priceperlicense"].ToString(),currentsymbol));
            __w.Write("\" />\r\n              ");
            // The symbol shown after the price box is HTML encoded, so any markup characters in it
            // appear as text.
            __w.Write(System.Web.HttpUtility.HtmlEncode(currentsymbol));
            __w.Write("</td>\r\n             \r\n            </tr>\r\n            <tr>\r\n                <td>License ty" +
                    "pe: </td>\r\n                <td>\r\n                    <select id=\"LicenseType\" na" +
                    "me=\"LicenseType\">\r\n                    ");
            // Writes one option per row of Licensetypes. The option value is the LicenseType
            // column and the visible text is LicenseTypeName, and both are HTML encoded.
            foreach (System.Data.DataRow license in Licensetypes.Rows) {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(license["LicenseType"]));
                __w.Write("\" \r\n                            ");
                // Selection compares the two columns as strings. For example, a stored type of 3
                // and an option whose type is 3 both give "3", so that option gets
                // selected="selected". With no match no option is marked, and the browser then
                // shows the first option.
                if (Dtresults.Rows[0]["LicenseType"].ToString() == license["LicenseType"].ToString()) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">\r\n                            ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(license["LicenseTypeName"]));
                __w.Write("</option>\r\n  \r\n                    ");
            }
            __w.Write("\r\n                    </select>\r\n                </td>\r\n              \r\n            " +
                    "</tr>\r\n             <tr>\r\n                <td width=\"160\">License type comments:" +
                    " </td>\r\n                <td><textarea name=\"LicenseTypeComments\" class=\"stylish" +
                    "\" cols=\"30\" rows=\"3\" id=\"LicenseTypeComments\" style=\"width:320px\">");
            // Textarea content is HTML encoded, so stored text containing < or & appears literally
            // and cannot close the element early.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Dtresults.Rows[0]["LicenseTypeComments"]));
            __w.Write("</textarea></td>\r\n               \r\n            </tr>\r\n            <tr>\r\n        " +
                    "        <td><label for=\"LicenseContract\">License contract: </label></td>\r\n     " +
                    "           <td><input type=\"checkbox\" id=\"LicenseContract\" name=\"LicenseContract\"" +
                    " ");
            // bool.Parse accepts "True" or "False" in any letter case, which is what a boolean
            // column gives through ToString. A DBNull value gives an empty string, and bool.Parse
            // then throws FormatException.
            if (bool.Parse(Dtresults.Rows[0]["LicenseContract"].ToString())) {
                __w.Write(" checked=\"checked\" ");
            }
            __w.Write(" /></td>\r\n              \r\n            </tr>\r\n            <tr>\r\n               " +
                    " <td>License expiration: </td>\r\n                <td><input class=\"datepicker stylis" +
                    "h\"  type=\"text\" id=\"LicenseExpiration\" value=\"");
            // Any exception thrown while reading or formatting LicenseExpiration is caught and an
            // empty string is written instead. The date input is then blank, and the remaining
            // rows of the table still render.
            try {
                __w.Write(LicenseActions.FormatDateTime(Dtresults.Rows[0]["LicenseExpiration"].ToString()));
            }
            catch (System.Exception ex) {
                __w.Write("");
            }
            __w.Write("\" name=\"LicenseExpiration\" /></td>\r\n                \r\n            </tr>\r\n            <" +
                    "tr>\r\n              <td>License contact: </td>\r\n              <td><input type=\"tex" +
                    "t\" id=\"LicenseContact\" class=\"stylish\" value=\"");
            // Contact and owner are HTML encoded before they go into a double-quoted value
            // attribute. That encoding also turns a double quote into &quot;, so the stored text
            // cannot end the attribute.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Dtresults.Rows[0]["LicenseContact"]));
            __w.Write("\" name=\"LicenseContact\" /></td>\r\n            </tr>           \r\n            <tr>\r" +
                    "\n                <td>License owner: </td>\r\n                <td><input type=\"text" +
                    "\" id=\"LicenseOwner\" class=\"stylish\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Dtresults.Rows[0]["LicenseOwner"]));
            __w.Write("\" name=\"LicenseOwner\" /></td>\r\n               \r\n            </tr>\r\n            <tr>" +
                    "\r\n              <td>Comments: </td>\r\n              <td><textarea name=\"Comments" +
                    "\" cols=\"30\" class=\"stylish\" rows=\"4\" id=\"Comments\" style=\"width:320px\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Dtresults.Rows[0]["Comments"]));
            // The Save button is of type button, not submit, so clicking it does not submit the
            // form by itself. The getinfo script binds its click to validation and an AJAX post,
            // and shows the outcome in the savetabtext span.
            __w.Write("</textarea></td>\r\n            </tr> \r\n            <tr>\r\n                <td><span " +
                    "class=\"infotext\" id=\"savetabtext\"></span></td>\r\n                <td><input styl" +
                    "e=\"float: right\" class=\"btn savetab\" type=\"button\" name=\"Save\" value=\"Save\"/></td" +
                    ">\r\n               \r\n            </tr>\r\n            \r\n            \r\n            \r\n  " +
                    "          \r\n            \r\n\r\n            </tbody>\r\n        </tab" +
                    "le>\r\n\r\n        \r\n        \r\n    ");
        }
        
        /// <summary>
        /// Creates Form1, a form holding only a hidden input named selected. The addsoftware action
        /// renders it, and that dialog's script stores the chosen software there as JSON so it is
        /// posted with the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.Form1 = @__ctrl;
            @__ctrl.ID = "Form1";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <input type=\"hidden\" name=\"selected\" id=\"selected\" />\r\n"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates Form2, the add-order form, with the class frmConfigPopup. Its fields are written
        /// by __RenderForm2 and depend on the request's to and type parameters.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm2() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.Form2 = @__ctrl;
            @__ctrl.ID = "Form2";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderForm2));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the fields for a new order. Request["to"] decides the wording. Any value other
        /// than sql gives license wording plus a license key field. to=sql with type=server gives
        /// server wording. Any other to=sql request looks up the SQL license's type to choose the
        /// unit label.
        /// </summary>
        private void @__RenderForm2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n      \r\n      ");
            // Only read when to=sql, and only used by the switches below. Those switches run only
            // for to=sql requests without type=server, so the empty default never reaches a label.
            string sqltype = "";
            // Request["to"] is looked up in the query string first, then in the form, cookies and
            // server variables, so the value can arrive either way. The id goes to the query as a
            // parameter. A tblSqlLicenses row with that LicenseID must exist, because Rows[0]
            // throws when nothing matches.
            if (Request["to"] == "sql") {
                sqltype = DB.ExecuteDataset("SELECT LicenseType FROM tblSqlLicenses WHERE LicenseID=@id", DB.NewDBParameter("@id",Request["id"])).Rows[0][0].ToString();
            }
            __w.Write("\r\n      <table>\r\n          <tr>\r\n              <td>\r\n                  <label># \r\n" +
                    "                        ");
            // Chooses the label for the Nrlicenses quantity field. A request without to gives "#
            // Licenses:". to=sql&type=server gives "# Servers:". to=sql with a stored type of "2"
            // gives "# Processors:".
            if (Request["to"] != "sql") {
                __w.Write(" Licenses: ");
            }
            else if (Request["type"] == "server") {
                __w.Write(" Servers: ");
            }
            else {
                // Any type other than 2, 3 or 4 falls to the default and is labeled as months;
                // that includes "5" and "1".
                switch (sqltype) {
                    case "2":
                        __w.Write(" Processors:");
                        break;
                    case "3":
                        __w.Write(" Cores:");
                        break;
                    case "4":
                        __w.Write(" CALs:");
                        break;
                    default:
                        __w.Write(" Months:");
                        break;
                }
            }
            // The quantity starts at 1 and carries the class digits, a rule name that the jQuery
            // validation plugin reads from class attributes.
            __w.Write("\r\n                  </label>\r\n                </td>\r\n              <td><input " +
                    "type=\"text\" class=\"digits\" id=\"Nrlicenses\" name=\"Nrlicenses\" value=\"1\" /></td>\r" +
                    "\n             \r\n          </tr>\r\n          <tr>\r\n              <td>\r\n         " +
                    "         <label>\r\n                      ");
            // The price label follows the same three-way choice as the quantity label. For
            // example, a to=sql order of type "3" reads "# Cores:" and then "Price / core:".
            if (Request["to"] != "sql") {
                __w.Write("License price: ");
            }
            else if (Request["type"] == "server") {
                __w.Write("Price / Server: ");
            }
            else {
                __w.Write("Price /\r\n                         ");
                // Unlike the quantity switch, this one has its own case for "5" and defaults to
                // "developer:". Tracing type "1" gives " Months:" in the quantity label and
                // "developer:" here.
                switch (sqltype) {
                    case "2":
                        __w.Write("processor:");
                        break;
                    case "3":
                        __w.Write("core:");
                        break;
                    case "4":
                        __w.Write("CAL:");
                        break;
                    case "5":
                        __w.Write("month:");
                        break;
                    default:
                        __w.Write("developer:");
                        break;
                }
            }
            // The price input has the id Text1 but the name Priceperlicense, so it posts under the
            // same field name the license detail form uses. It starts at 0 and is marked required.
            __w.Write(" \r\n                  </label>\r\n              </td>\r\n              <td><input t" +
                    "ype=\"text\" class=\"tempCurrency required\" id=\"Text1\" name=\"Priceperlicense\" value=" +
                    "\"0\" /></td>\r\n              <td></td>\r\n          </tr>\r\n      <tr>\r\n              <" +
                    "td><label>Order Date: </label></td>\r\n              <td> <input class=\"datepicker\" t" +
                    "ype=\"text\" id=\"Orderdate\" name=\"Orderdate\" value=\"");
            // The order date is prefilled with the server's current time. That time is turned into
            // text with the thread's current culture and then passed through
            // LicenseActions.FormatDateTime.
            __w.Write(LicenseActions.FormatDateTime(System.DateTime.Now.ToString()));
            __w.Write("\" /></td>\r\n           \r\n          </tr>\r\n          <tr>\r\n              <td> <lab" +
                    "el>Order number: </label></td>\r\n              <td> <input type=\"text\" id=\"Ordernumb" +
                    "er\" name=\"Ordernumber\" /></td>\r\n             \r\n          </tr>\r\n          <tr>\r\n" +
                    "              <td><label>Comment: </label></td>\r\n              <td>  <input type=\"" +
                    "text\" id=\"Text3\" name=\"Comments\" /></td>\r\n             \r\n          </tr>\r\n      " +
                    "    ");
            // Only non-SQL orders get a license key row. For to=sql the row is left out of the
            // table entirely, so the posted form carries no Licensekey field.
            if (Request["to"] != "sql") {
                __w.Write("\r\n          <tr>\r\n              <td> <label>License key: </label></td>\r\n     " +
                        "         <td>  <input type=\"text\" id=\"Licensekey\" name=\"Licensekey\" /></td>\r\n    " +
                        "         \r\n          </tr>\r\n            ");
            }
            __w.Write("\r\n      </table>\r\n\r\n  ");
        }
        
        /// <summary>
        /// Creates the file input for the upload form. The theme skin is applied before Width is
        /// set, so the 100% width set here overrides any width coming from the skin.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.FileUpload @__BuildControlfileupload() {
            System.Web.UI.WebControls.FileUpload @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.FileUpload)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.FileUpload))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.FileUpload();
            }
            this.fileupload = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(100D, System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.ID = "fileupload";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "fileupload");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the document name text box for the upload form. The skin is applied first, then
        /// full width and the ID. The class nospecialsigns is set as a raw HTML attribute.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControldocname() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.docname = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(100D, System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.ID = "docname";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "nospecialsigns");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the document comment box. It is set up the same way as the name box: skin first,
        /// then full width, ID and the nospecialsigns class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControldoccomment() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.doccomment = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(100D, System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.ID = "doccomment";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "nospecialsigns");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the Upload submit button. It sits inside a hidden div when the upload form
        /// renders, so it stays part of the form but is not shown.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnOK() {
            System.Web.UI.WebControls.Button @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.btnOK = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnOK";
            @__ctrl.Text = "Upload";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "btn");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates Form3, the document upload form. It posts as multipart/form-data, which a
        /// browser needs in order to include a file's contents. Its four child controls are added
        /// in the order __RenderForm3 expects.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm3() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.Form3 = @__ctrl;
            @__ctrl.ID = "Form3";
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // The order of these calls fixes the indexes that __RenderForm3 uses: 0 is the file
            // input, 1 the document name, 2 the comment and 3 the button. Reordering the calls
            // changes which control appears in which table cell.
            global::System.Web.UI.WebControls.FileUpload @__ctrl1 = this.@__BuildControlfileupload();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.TextBox @__ctrl2 = this.@__BuildControldocname();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.WebControls.TextBox @__ctrl3 = this.@__BuildControldoccomment();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.WebControls.Button @__ctrl4 = this.@__BuildControlbtnOK();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl4);
            // With a render delegate set, the children are drawn only where __RenderForm3 calls
            // RenderControl on them.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderForm3));
            return @__ctrl;
        }
        
        /// <summary>
        /// Lays the upload form out as a table and renders each child into its cell by index.
        /// parameterContainer is Form3 itself, so Controls[0] to Controls[3] are the controls added
        /// in __BuildControlForm3.
        /// </summary>
        private void @__RenderForm3(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n     <table width=\"100%\">\r\n         <tr>\r\n             <td>File location: </td>\r\n" +
                    "             <td style=\"text-align: right\">");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("</td>\r\n           \r\n         </tr>\r\n         <tr>\r\n             <td>Document name:</td>\r\n" +
                    "             <td>");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("</td>\r\n         </tr>\r\n         <tr>\r\n             <td>Comment:</td>\r\n             <td> ");
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("</td>\r\n         </tr>\r\n     </table>\r\n       \r\n        \r\n   <span class=\"rred\">");
            // An error message passed back in the request's error value is shown, HTML encoded, in
            // a red span. With no error value the span stays empty.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Request["error"]));
            __w.Write("</span>\r\n   \r\n   <div style=\"visibility: hidden\">\r\n    ");
            // The Upload button is rendered inside a div with visibility hidden, so it keeps its
            // place in the layout but is not seen.
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n    </div>\r\n\r\n\r\n<div style=\"visibility:hidden; text-align: center; vertical-align" +
                    ": central\" id=\"loading\" >\r\n    <img class=\"loadingGif\" src=\"");
            // PathPrefix supplies the leading part of the image URL, the same prefix used by every
            // link and image this page writes. The loading div that holds the image starts hidden.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/loading.gif\" width=\"16\" height=\"16\"/>\r\n    <br class=\"clear\"/>\r\n    <span" +
                    ">Uploading File to the webserver ...</span>\r\n</div>\r\n ");
        }
        
        /// <summary>
        /// Creates Form4, which holds only a hidden input named selected. The addos dialog script
        /// writes the chosen operating system names into that input as a JSON array.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm4() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.Form4 = @__ctrl;
            @__ctrl.ID = "Form4";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <input type=\"hidden\" name=\"selected\" id=\"selected\" />\r\n"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates frmos, the operating system license detail form rendered by the getosinfo
        /// action. Its Save button carries the class savetabOS, which that action's script binds
        /// to.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmos() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmos = @__ctrl;
            @__ctrl.ID = "frmos";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "tabform");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderfrmos));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the OS license fields from Dtresults.Rows[0]: price, contact, owner and comments.
        /// Dtresults needs at least one row. The field names match those of the license form, so
        /// the same names are posted.
        /// </summary>
        private void @__Renderfrmos(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        <table>\r\n            <thead>\r\n                <tr>\r\n                    " +
                    "<th></th>\r\n                    <th></th>\r\n                  \r\n                </t" +
                    "r>\r\n\r\n            </thead>\r\n            <tbody>\r\n            <tr>\r\n              " +
                    "  <td width=\"120\">Price per license: </td>\r\n              <td><input type=\"text" +
                    "\" class=\"required tempCurrency stylish\" id=\"Priceperlicense\" name=\"Priceperlicens" +
                    "e\" style=\"width:100px\"  value=\"");
            // The price text goes through FormatCurrency with currentsymbol, and the result is
            // written into the value attribute as returned.
            __w.Write(FormatCurrency(Dtresults.Rows[0]["Priceperlicense"].ToString(),currentsymbol));
            __w.Write("\" /> ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(currentsymbol));
            __w.Write("</td>\r\n             \r\n            </tr>\r\n            <tr>\r\n                <td" +
                    ">License contact: </td>\r\n                <td><input type=\"text\" class=\"stylish\" i" +
                    "d=\"LicenseContact\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Dtresults.Rows[0]["LicenseContact"]));
            __w.Write("\" name=\"LicenseContact\" /></td>\r\n               \r\n            </tr>           \r" +
                    "\n            <tr>\r\n                <td>License owner: </td>\r\n                <td><" +
                    "input type=\"text\" class=\"stylish\" id=\"LicenseOwner\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Dtresults.Rows[0]["LicenseOwner"]));
            __w.Write("\" name=\"LicenseOwner\" /></td>\r\n            \r\n            </tr>\r\n            <tr>" +
                    "\r\n              <td>Comments: </td>\r\n              <td><textarea name=\"Comments" +
                    "\" cols=\"30\" class=\"stylish\" rows=\"4\" id=\"Comments\" style=\"width:300px\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Dtresults.Rows[0]["Comments"]));
            // Save is a plain button. The getosinfo script validates the enclosing form, posts it,
            // shows "saved" in the saveostabtext span and reloads frmos.
            __w.Write("</textarea></td>\r\n             \r\n            </tr> \r\n            <tr>\r\n         " +
                    "       <td><span class=\"infotext\" id=\"saveostabtext\"></span></td>\r\n              " +
                    "  <td><input style=\"float: right\" class=\"savetabOS btn\" type=\"button\" name=\"Save" +
                    "\" value=\"Save\"/></td>\r\n               \r\n            </tr>\r\n            </tbody" +
                    ">\r\n        </table>\r\n\r\n        \r\n      \r\n    ");
        }
        
        /// <summary>
        /// Creates Form5 for the addsqllicense dialog. Its only input asks for a group name but is
        /// named selected, so the posted value arrives under the field name selected. The required
        /// class marks the input as mandatory for client-side validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm5() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.Form5 = @__ctrl;
            @__ctrl.ID = "Form5";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"tblsqlwrap\" style=\"height: 25px; width: 250px;\">\r\n        <table id=\"a" +
                "ddsqllicensetable\" style=\"margin: 10px;\">\r\n            <tr>\r\n                <td style" +
                "=\"white-space: nowrap;\"><label>Group name: </label></td>\r\n                <td> <input c" +
                "lass=\"required\" type=\"text\" id=\"Text4\" name=\"selected\" class=\"nospecialsigns\"/></td>\r" +
                "\n            </tr>\r\n        </table> \r\n    </div>\r\n"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates Form6, the SQL license detail form rendered by getsqlinfo. Because it is added
        /// directly to the page, it renders with the id Form6, which the getsqlinfo script uses to
        /// reload it after a save.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm6() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.Form6 = @__ctrl;
            @__ctrl.ID = "Form6";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "tabform");
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderForm6));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the SQL license fields from Dtresults.Rows[0]. Rows and inputs are disabled
        /// according to the LicenseType column, compared as text. The per-server price applies to
        /// types 1 and 4, and shared CALs to type 4. The term count applies to all types but 1 and
        /// 5, the per-term price to all but 1, and the expiration date only to 5.
        /// </summary>
        private void @__RenderForm6(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        <table>\r\n            <thead>\r\n                <tr>\r\n                    " +
                    "<th></th>\r\n                    <th></th>\r\n                  \r\n                </t" +
                    "r>\r\n\r\n            </thead>\r\n            <tbody>\r\n                <tr ");
            // The row and the input are marked separately. The row gets the class disabled, which
            // the fragment's style sheet shows as grey italic. The input gets the disabled
            // attribute, which keeps it out of form.serialize(). For example, type "2" disables
            // this price, while type "4" or "1" leaves it editable.
            if (Dtresults.Rows[0]["LicenseType"].ToString() != "4" && Dtresults.Rows[0]["LicenseType"].ToString() != "1") {
                __w.Write("class=\"disabled\"");
            }
            __w.Write(">\r\n                    <td width=\"120\">Price / Server</td>\r\n                    <" +
                    "td><input type=\"text\" id=\"PriceperlicenseSQL\" class=\"required tempCurrency stylish" +
                    "\" name=\"PriceperlicenseSQL\" style=\"width:100px\"  value=\"");
            // PricePerServer is formatted like the other prices but is posted under the name
            // PriceperlicenseSQL.
            __w.Write(FormatCurrency(Dtresults.Rows[0]["PricePerServer"].ToString(),currentsymbol));
            __w.Write("\" ");
            if (Dtresults.Rows[0]["LicenseType"].ToString() != "4" && Dtresults.Rows[0]["LicenseType"].ToString() != "1") {
                __w.Write("disabled=\"disabled\"");
            }
            __w.Write("/> ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(currentsymbol));
            __w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                    <td>Licens" +
                    "e type: </td>\r\n                    <td>\r\n                        <select id=" +
                    "\"LicenseTypeSQL\" name=\"LicenseTypeSQL\">\r\n                        ");
            foreach (System.Data.DataRow license in Licensetypes.Rows) {
                __w.Write("\r\n                            <option class=\"typeOption\" value=\"");
                // The option value is URL encoded first and then HTML encoded. For example, a type
                // value containing a space is written with a plus sign in place of the space.
                __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(license["LicenseType"].ToString())));
                __w.Write("\" \r\n                                ");
                // Selection still compares the raw column values, so the encoding of the value
                // attribute does not change which option is marked selected.
                if (Dtresults.Rows[0]["LicenseType"].ToString() == license["LicenseType"].ToString()) {
                    __w.Write("selected=\"selected\"");
                }
                __w.Write(">\r\n                                ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(license["LicenseTypeName"]));
                __w.Write("</option>\r\n                        ");
            }
            __w.Write("\r\n                        </select>\r\n                    </td>\r\n              " +
                    "\r\n                </tr>\r\n                 <tr>\r\n                    <td width=\"1" +
                    "60\">License type comments: </td>\r\n                    <td><textarea name=\"Licens" +
                    "eTypeComments\"  class=\"stylish\" cols=\"30\" rows=\"3\" id=\"LicenseTypeComments\" style" +
                    "=\"width:320px\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Dtresults.Rows[0]["LicenseTypeComments"]));
            __w.Write("</textarea></td>\r\n               \r\n                </tr>\r\n                <tr ");
            // Shared CALs only apply to type "4". For every other type the row is greyed and the
            // checkbox disabled, while its checked state still follows the stored SharedCAL value.
            if (Dtresults.Rows[0]["LicenseType"].ToString() != "4") {
                __w.Write("class=\"disabled\"");
            }
            __w.Write(">\r\n                    <td>Servers share CALs: </td>\r\n                    <td><inp" +
                    "ut type=\"checkbox\" id=\"SharedCALs\" name=\"SharedCALs\" ");
            // SharedCAL must parse as boolean text. A DBNull value gives an empty string, and
            // bool.Parse then throws FormatException.
            if (bool.Parse(Dtresults.Rows[0]["SharedCAL"].ToString())) {
                __w.Write(" checked=\"checked\" ");
            }
            if (Dtresults.Rows[0]["LicenseType"].ToString() != "4") {
                __w.Write("disabled=\"disabled\"");
            }
            __w.Write("/></td>\r\n                </tr>\r\n                <tr ");
            // The term count is disabled for types "1" and "5". For those two types the NrOfTerms
            // input is therefore left out when the form is serialized.
            if (Dtresults.Rows[0]["LicenseType"].ToString() == "1" || Dtresults.Rows[0]["LicenseType"].ToString() == "5") {
                __w.Write("class=\"disabled\"");
            }
            __w.Write(">\r\n                    <td width=\"120\" id=\"lblNrOfTerms\">\r\n                  " +
                    "      ");
            // The label depends on the type and, for CALs, on SharedCAL. Type "4" with SharedCAL
            // true reads "# CALs:", and with false reads "CALs per server:". Any type outside 2 to
            // 5 reads "# Developers:".
            switch (Dtresults.Rows[0]["LicenseType"].ToString()) {
                case "2":
                    __w.Write("Processors per server:");
                    break;
                case "3":
                    __w.Write("Cores per server:");
                    break;
                case "4":
                    if (bool.Parse(Dtresults.Rows[0]["SharedCAL"].ToString())) {
                        __w.Write("# CALs:");
                    }
                    else {
                        __w.Write("CALs per server:");
                    }
                    break;
                case "5":
                    __w.Write("# Months:");
                    break;
                default:
                    __w.Write("# Developers:");
                    break;
            }
            __w.Write("\r\n                    </td>\r\n                  <td><input type=\"text\" id=\"N" +
                    "rOfTerms\" class=\"required number stylish\" name=\"NrOfTerms\" style=\"width:60px\"  " +
                    "value=\"");
            // NrOfTerms is written as the raw column value, with no formatting or encoding.
            __w.Write(Dtresults.Rows[0]["NrOfTerms"]);
            __w.Write("\" ");
            if (Dtresults.Rows[0]["LicenseType"].ToString() == "1" || Dtresults.Rows[0]["LicenseType"].ToString() == "5") {
                __w.Write("disabled=\"disabled\"");
            }
            __w.Write("/></td>\r\n             \r\n                </tr>\r\n                <tr ");
            // Only type "1" disables the per-term price. For type "5" it stays editable and is
            // labeled Price / Month.
            if (Dtresults.Rows[0]["LicenseType"].ToString() == "1") {
                __w.Write("class=\"disabled\"");
            }
            __w.Write(">\r\n                    <td width=\"120\" id=\"lblPricePerTerm\">\r\n                " +
                    "        Price / ");
            // Chooses the unit for the per-term price: 2 gives Processor, 3 Core, 4 CAL, 5 Month,
            // and any other value, including 1, gives Server.
            switch (Dtresults.Rows[0]["LicenseType"].ToString()) {
                case "2":
                    __w.Write("Processor");
                    break;
                case "3":
                    __w.Write("Core");
                    break;
                case "4":
                    __w.Write("CAL");
                    break;
                case "5":
                    __w.Write("Month");
                    break;
                default:
                    __w.Write("Server");
                    break;
            }
            __w.Write(":\r\n                    </td>\r\n                  <td><input type=\"text\" id=\"Pr" +
                    "icePerTerm\" class=\"required tempCurrency stylish\" name=\"PricePerTerm\" style=\"width:1" +
                    "00px\"  value=\"");
            __w.Write(FormatCurrency(Dtresults.Rows[0]["PricePerTerm"].ToString(),currentsymbol));
            __w.Write("\" ");
            if (Dtresults.Rows[0]["LicenseType"].ToString() == "1") {
                __w.Write("disabled=\"disabled\"");
            }
            __w.Write("/> ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(currentsymbol));
            __w.Write("</td>\r\n             \r\n                </tr>\r\n                <tr ");
            // The expiration date applies only to type "5". For every other type the row is greyed
            // and the input disabled.
            if (Dtresults.Rows[0]["LicenseType"].ToString() != "5") {
                __w.Write("class=\"disabled\"");
            }
            __w.Write(">\r\n                    <td>License expiration: </td>\r\n                    <td>" +
                    "<input class=\"datepicker required stylish\" type=\"text\" id=\"LicenseExpirationSQL\" " +
                    "value=\"");
            // As in the license form, any exception while reading or formatting LicenseExpiration
            // leaves the value empty instead of stopping the render.
            try {
                __w.Write(LicenseActions.FormatDateTime(Dtresults.Rows[0]["LicenseExpiration"].ToString()));
            }
            catch (System.Exception ex) {
                __w.Write("");
            }
            __w.Write("\" name=\"LicenseExpirationSQL\" ");
            if (Dtresults.Rows[0]["LicenseType"].ToString() != "5") {
                __w.Write("disabled=\"disabled\"");
            }
            __w.Write("/></td>\r\n                \r\n                </tr>\r\n                <tr>\r\n      " +
                    "              <td>License contact: </td>\r\n                    <td><input type=\"te" +
                    "xt\" id=\"Text5\" class=\"stylish\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Dtresults.Rows[0]["LicenseContact"]));
            __w.Write("\" name=\"LicenseContact\" /></td>\r\n               \r\n                </tr>         " +
                    "  \r\n                <tr>\r\n                    <td>License owner: </td>\r\n          " +
                    "          <td><input type=\"text\" id=\"Text6\" class=\"stylish\" value=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Dtresults.Rows[0]["LicenseOwner"]));
            __w.Write("\" name=\"LicenseOwner\" /></td>\r\n            \r\n                </tr>\r\n               " +
                    " <tr>\r\n                  <td>Comments: </td>\r\n                  <td><textarea na" +
                    "me=\"Comments\" cols=\"30\" class=\"stylish\" rows=\"4\" id=\"Textarea2\" style=\"width:32" +
                    "0px\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(Dtresults.Rows[0]["Comments"]));
            // The savetabSql button is bound by a document-level handler in the getsqlinfo script,
            // so clicks still reach it after Form6 has been reloaded into the page.
            __w.Write("</textarea></td>\r\n             \r\n                </tr> \r\n                <tr>\r\n    " +
                    "                <td><span class=\"infotext\" id=\"savesqltabtext\"></span></td>\r\n    " +
                    "                <td><input style=\"float: right\" class=\"savetabSql btn\" type=\"but" +
                    "ton\" name=\"Save\" value=\"Save\"/></td>\r\n               \r\n                </tr>\r\n   " +
                    "         </tbody>\r\n        </table>\r\n\r\n        \r\n      \r\n    ");
        }
        
        /// <summary>
        /// Creates Form7, holding only a hidden input named selected. The addsqlserver dialog
        /// script stores the data-rowid values of the chosen servers there as a JSON array.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm7() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.Form7 = @__ctrl;
            @__ctrl.ID = "Form7";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <input type=\"hidden\" name=\"selected\" id=\"selected\" />\r\n"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Configures the page and adds its nine forms as children in a fixed order.
        /// __Render__control1 renders them by position, so the order of the calls below is the
        /// index map: 0 frmlicense, 1 Form1, 2 Form2, 3 Form3, 4 Form4, 5 frmos, 6 Form5, 7 Form6,
        /// 8 Form7.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(software_licenses_licenseactions_aspx @__ctrl) {
            // Responses are encoded as UTF-8.
            @__ctrl.ResponseEncoding = "utf-8";
            // View state is off for the whole page, so controls keep no values between requests
            // through view state. Every fragment is rebuilt from Dtresults and the request on each
            // call.
            @__ctrl.EnableViewState = false;
            // Event validation is off, so posted values are not checked against what the page
            // rendered. The dialogs post fields whose values script fills in, such as the JSON
            // held in selected.
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture runs before any control is built, so the culture it sets is
            // already in effect when dates and prices are formatted during rendering.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControlfrmlicense();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.@__BuildControlForm1();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3 = this.@__BuildControlForm2();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl4 = this.@__BuildControlForm3();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl4);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl5 = this.@__BuildControlForm4();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl5);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl6 = this.@__BuildControlfrmos();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl6);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl7 = this.@__BuildControlForm5();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl7);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl8 = this.@__BuildControlForm6();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl8);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl9 = this.@__BuildControlForm7();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl9);
            // The page itself also renders through a delegate, so none of the nine forms is drawn
            // unless __Render__control1 asks for it by index.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the response body for one action. Each branch tests Request["action"], and some
        /// also require a non-postback request and an id that is not empty. A matching branch
        /// writes its markup and returns, so at most one branch runs and at most one server form
        /// renders per request, as the framework allows only one. An unknown or absent action
        /// produces an empty body.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Together, the three cache settings tell browsers and proxies not to reuse a stored
            // copy, so a tab reloaded with .load after a save shows the new values. Expires = -1
            // puts the expiry one minute in the past.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            // When id is absent, Request["id"] returns null, and null != "" is true, so this
            // branch is still entered. int.Parse(null) further down then throws
            // ArgumentNullException. Callers must therefore pass a numeric id.
            if (Request["action"] == "getinfo" && !IsPostBack && Request["id"] != "")
 {
                // The getinfo script sets up the date pickers, greys the expiration row when
                // License contract is unchecked, and wires the Save button. Each .off call before
                // its matching .on keeps a reloaded fragment from binding a second handler to the
                // same element.
                __w.Write("\r\n<script type=\"text/javascript\">\r\n\r\n    //set datepickers\r\n    $(\"#frmlicen" +
                        "se .datepicker\").datepicker({ dateFormat: \'");
                // JDateFormat and Firstdayofweek from the current user are written into
                // single-quoted script strings as they are, without encoding.
                __w.Write(LS.User.Current().JDateFormat);
                __w.Write("\', firstDay: \'");
                __w.Write(LS.User.Current().Firstdayofweek);
                // Disabled inputs are left out of form.serialize(). So while the contract box is
                // unchecked, the expiration date is not posted with the rest of the form.
                __w.Write("\' });\r\n    \r\n    if (!$(\"#LicenseContract\").prop(\"checked\") ) $(\"#LicenseContra" +
                        "ct\").parent().parent().next().addClass(\"disabled\");\r\n    $(\"#frmlicense .disable" +
                        "d input\").prop(\"disabled\", true);\r\n    \r\n\r\n    $(\"#LicenseContract\").off(\"change\"" +
                        ");\r\n    $(\"#LicenseContract\").on(\"change\", function (event) {\r\n        var nextr" +
                        "ow = $(this).parent().parent().next();\r\n\r\n        if ($(this).prop(\"checked\") )" +
                        " {\r\n            $(\"#frmlicense .disabled input\").prop(\"disabled\", false);\r\n     " +
                        "       nextrow.removeClass(\"disabled\");\r\n            \r\n        }\r\n        else" +
                        " {\r\n            nextrow.addClass(\"disabled\");\r\n            $(\"#frmlicense .disa" +
                        "bled input\").prop(\"disabled\", true);\r\n        }\r\n\r\n\r\n    });\r\n\r\n    //save form" +
                        "\r\n    $(\"#frmlicense .savetab\").off(\"click\");\r\n    $(\"#frmlicense .savetab\").on(" +
                        "\"click\", function (event) {\r\n        event.preventDefault();\r\n        var form =" +
                        " $(this).closest(\"form\");\r\n\r\n        //Validate\r\n        form.validate({\r\n    " +
                        "        errorPlacement: function (error, element) {\r\n                //error.ap" +
                        "pendTo(element.parent().next());\r\n                //element.parent().append(\"<s" +
                        "pan class=\'rred\'>*</span>\");\r\n\r\n            },\r\n            invalidHandler: fun" +
                        "ction (e, validator) {\r\n                var errors = validator.numberOfInvalids(" +
                        ");\r\n                if (errors) {\r\n                    $(this).find(\"div.verror\")" +
                        ".remove();\r\n                    $(this).append(\"<div class=\'verror\' style=\'float:le" +
                        "ft;\'></div>\");\r\n                    var message = \"\";\r\n                  \r\n    " +
                        "                $(validator.errorList).each(function (key, val) {\r\n              " +
                        "          //only add unique errors\r\n                        if (message.indexOf" +
                        "(val.message) == -1) message += \"<span class=\'rred\'>* \" + val.message + \"</spa" +
                        "n><br />\";\r\n                    });\r\n                    $(\"div.verror\").html(mes" +
                        "sage);\r\n                    $(\"div.verror\").show();\r\n                } else {\r\n " +
                        "                   $(\"div.verror\").hide();\r\n                }\r\n            }\r\n " +
                        "       });\r\n        var isValid = form.valid();\r\n\r\n\r\n        if (isValid) {\r\n    " +
                        "        $(\"div.verror\").remove();\r\n            // Save Dialog\r\n            $.post" +
                        "(\"");
                // The save posts the serialized form to this page with action=getinfo and the same
                // id, then parses the reply as JSON. On success it shows "saved" and reloads
                // frmlicense from the same URL. When data.Error is set it shows data.Emsg in an
                // alert.
                __w.Write(LS.General.PathPrefix());
                __w.Write("Software/licenses/LicenseActions.aspx?action=getinfo&id=");
                // The id is parsed and its integer value written, so only digits and an optional
                // minus sign reach the script. For example, an id of "007" is written as 7. A
                // non-numeric id throws FormatException before the fragment is complete.
                __w.Write(int.Parse(Request["id"]));
                __w.Write("\", form.serialize(), function (data) {\r\n                data = JSON.parse(data" +
                        ");\r\n                if (!data.Error) {\r\n                        $(\"#savetabtext\"" +
                        ").html(\"saved\");\r\n                        $(\"#savetabtext\").show();\r\n         " +
                        "               $(\"#savetabtext\").fadeToggle(\"slow\", \"linear\");\r\n              " +
                        "      $(\"#frmlicense\").load(\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Software/licenses/LicenseActions.aspx?action=getinfo&id=");
                __w.Write(int.Parse(Request["id"]));
                __w.Write("\");\r\n                    } else {\r\n                        CustomAlert(data.Er" +
                        "msg, \"\", \"error\");\r\n                    }\r\n            });\r\n        }\r\n       " +
                        " \r\n    });\r\n</script>\r\n<style type=\"text/css\">\r\n    .disabled {\r\n        fon" +
                        "t-style: italic;\r\n        color: grey;\r\n    }\r\n    .tabform input[type=\"date\"]" +
                        ",.tabform [type=\"text\"]{\r\n        width: 100%;\r\n    }\r\n    .tabform select {\r" +
                        "\n        width: 100%;\r\n    }\r\n    .infotext {\r\n        color: grey;\r\n        " +
                        "float: right;\r\n    }\r\n    #DialogLoader {\r\n        overflow: hidden;\r\n        " +
                        "\r\n    }\r\n\r\n</style>\r\n\r\n\r\n\r\n\r\n    ");
                // Controls[0] is frmlicense, whose delegate writes the license table after the
                // script and styles above.
                parameterContainer.Controls[0].RenderControl(__w);
                __w.Write("\r\n\r\n\r\n");
                // Each branch returns right after its markup, which keeps the later action checks
                // from also writing to the same response.
                return ;
            }
            // The software list has no postback check, so it renders for a post as well as for a
            // get.
            if (Request["action"] == "getsoftware" && Request["id"] != "")
 {
                // Registers the editsoftware table with MakeConfigtablesArray and opens the Add
                // software link in a dialog. The dialog callback parses the JSON reply. When
                // r.Error is set it shows r.Emsg in the button pane and returns false. Otherwise
                // it alerts any non-empty r.Emsg and passes r to AddtoTable.
                __w.Write("\r\n  <script type=\"text/javascript\">\r\n\r\n      window.tables[\"editsoftware\"] = MakeC" +
                        "onfigtablesArray(\"#editsoftware\", \"LicenseActions.aspx\")[\"editsoftware\"];\r\n\r\n     " +
                        " $(\"[rel=\'editsoftware\']\").off(\"click\");\r\n      $(\"[rel=\'editsoftware\']\").on(\"cl" +
                        "ick\",  function (event) {\r\n          event.preventDefault();\r\n          var r =" +
                        " \"\";\r\n          StandardDialog($(this).attr(\'href\'), \"Add software\", function (da" +
                        "ta) {\r\n              r = $.parseJSON(data);\r\n              if (r.Error) {\r\n    " +
                        "              $(\".ui-dialog-buttonpane .verror\").remove();\r\n                  $(" +
                        "\".ui-dialog-buttonpane\").append(\"<div style=\'float: right; margin-top:30px; margi" +
                        "n-left:-30px;\' class=\'verror\'><span class=\'rred\' style=\'margin-left:-30px;\'>Error " +
                        "while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n                  return" +
                        " false;\r\n              } else if (r.Emsg != \"\") {\r\n                  CustomAler" +
                        "t(r.Emsg, \'Info\', \'error\');\r\n              }\r\n              AddtoTable(window.ta" +
                        "bles[\'editsoftware\'], r);\r\n              return true;\r\n          }, undefined, u" +
                        "ndefined, undefined, undefined);\r\n\r\n      });\r\n\r\n\r\n      \r\n\r\n  </script>\r\n " +
                        " <style type=\"text/css\">\r\n      .ui-dialog .ui-dialog-content {\r\n          overf" +
                        "low: hidden;\r\n      }\r\n      \r\n  </style>\r\n\r\n   <a href=\"");
                // The Add software link points at the addsoftware action for the same id. Its rel
                // value, editsoftware, is the attribute the click handler above selects on.
                __w.Write(LS.General.PathPrefix());
                __w.Write("Software/licenses/LicenseActions.aspx?action=addsoftware&id=");
                __w.Write(int.Parse(Request["id"]));
                __w.Write("\" title=\"Add software\" class=\"AddForm btn\" rel=\"editsoftware\"><img width=\"10\" " +
                        "height=\"10\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/plus.png\" style=\"padding-top:2px\"/>&nbsp;Add software</a>\r\n   <img cla" +
                        "ss=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1<b>It is possible to use wil" +
                        "dcards in order to automatically select all or some versions / software. Exampl" +
                        "e: </b><ul><li>if you want all versions you can insert a \'%\' for the version num" +
                        "ber.</li><li>If you want to select all software starting with \'Microsoft .NET\', " +
                        "then you can insert \'Microsoft .NET%\' as the software name.</li>\"/>\r\n   <br cla" +
                        "ss=\"clear\" />\r\n   <br/>\r\n        <table id=\"editsoftware\" class=\"configtable\" s" +
                        "tyle=\"table-layout: auto;\">\r\n                <col width=\"16\" />\r\n              " +
                        "  <col width=\"150\" />\r\n                \r\n                <col width=\"150\" />\r\n" +
                        "                <col width=\"16\" />\r\n\r\n            <thead><tr>\r\n                  " +
                        "<th width=\"16\" style=\"width: 16px;\"></th>\r\n                  <th>Software</th" +
                        ">\r\n                  <th class=\"dummy\"></th>\r\n                  <th>Version</th>" +
                        "\r\n                  <th width=\"16\" style=\"width: 16px;\"></th>\r\n            \r\n " +
                        "           </tr>\r\n            </thead>\r\n            <tbody>\r\n                ");
                // Writes one table row per Dtresults row, holding the name, the version and a
                // LicenseSubID cell with class dummy. Each cell's axis attribute names the column
                // it holds. With no rows, the table body holds only the dummy-classed row written
                // after the loop.
                foreach (System.Data.DataRow license in Dtresults.Rows) {
                    __w.Write("          \r\n                <tr>\r\n                    <td><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/software.png\" width=\"16\" height=\"16\"/></td>\r\n                    <" +
                            "td axis=\"softwareName\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["softwareName"]));
                    __w.Write("</td>\r\n                    <td axis=\"LicenseSubID\" class=\"dummy\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["LicenseSubID"]));
                    __w.Write("</td>\r\n                    <td axis=\"softwareVersion\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["softwareVersion"]));
                    __w.Write("</td>\r\n                     <td style=\"text-align: center;\"><a href=\"#\" rel" +
                            "=\"delsoftware\" class=\"table-action-deletelink\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/delete16.png\" /></a></td>\r\n                </tr>\r\n                 " +
                            " ");
                }
                // After the data rows comes one more row with the class dummy and fixed text in
                // each axis cell. It is written whether or not Dtresults has rows.
                __w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td style=\"width: 16" +
                        "px;\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/software.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td a" +
                        "xis=\"softwareName\">gfhgfhfghgfh</td>\r\n                    <td axis=\"LicenseSubID\" cla" +
                        "ss=\"dummy\">fghfghfghfgh</td>\r\n                    <td axis=\"softwareVersion\">fghfghfh" +
                        "</td>\r\n                     <td style=\"text-align: center;width: 16px;\"><a href=\"#" +
                        "\" rel=\"delsoftware\" class=\"table-action-deletelink\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr>\r\n" +
                        "\r\n            </tbody>\r\n        </table>\r\n\r\n     \r\n\r\n");
                return ;
            }
            // Documents tab for a license. It lists one row per document and offers an Add
            // document link that opens the adddoc upload dialog.
            if (Request["action"] == "getdocs" && Request["id"] != "")
 {
                // AddDoc handles the upload dialog's reply. Without Error, the JSON object is
                // added to docstable. With Error, json.Emsg is appended to the dialog's existing
                // error block, or a new error block is prepended to the button pane when none
                // exists.
                __w.Write("\r\n  <script type=\"text/javascript\">\r\n      window.tables[\"docstable\"] = MakeCo" +
                        "nfigtablesArray(\"#docstable\", \"LicenseActions.aspx\")[\"docstable\"];\r\n\r\n      $(\"#ad" +
                        "docd\").off(\"click\");\r\n      $(\"#addocd\").on(\"click\", function (event) {\r\n        " +
                        "  event.preventDefault();\r\n          StandardDialog($(\"#addocd\").attr(\"href\"), \"Up" +
                        "load file\", AddDoc);\r\n      });\r\n\r\n\r\n      function AddDoc(data) {\r\n          var" +
                        " json = JSON.parse(data);\r\n          //ADD to GUI\r\n          if (!json.Error) {\r\n" +
                        "              AddtoTable(window.tables[\"docstable\"], json);\r\n          } else {\r\n " +
                        "             $(\'.verror\').html(\'\');\r\n              if ($(\'#DialogLoader\').parent" +
                        "().find(\'.ui-dialog-buttonpane .verror\').length > 0) $(\'#DialogLoader\').parent().fin" +
                        "d(\'.ui-dialog-buttonpane .verror\').html($(\'#DialogLoader\').parent().find(\'.ui-dialog" +
                        "-buttonpane .verror\').html() + \'<span class=\"rred\">\' + json.Emsg + \'</span>\');\r\n   " +
                        "           else $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane\').prepend(\'<" +
                        "div class=\"verror\" style=\"float: left;\" data-cy=\"errormessage\"><span class=\"rred\">\'" +
                        " + json.Emsg + \'</span><br></div>\');\r\n              return false;\r\n          }\r\n" +
                        "      }\r\n\r\n  </script>\r\n    <style type=\"text/css\">\r\n        #frfileupload ifr" +
                        "ame {\r\n            border: none;\r\n            width: 100%;\r\n            height" +
                        ": 150px;\r\n            overflow: hidden;\r\n            \r\n        }\r\n      \r\n      " +
                        "\r\n    </style>\r\n  \r\n   <a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Software/licenses/LicenseActions.aspx?action=adddoc&id=");
                __w.Write(int.Parse(Request["id"]));
                __w.Write("\" id=\"addocd\" title=\"add doc\" class=\"btn\" rel=\"docstable\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add doc" +
                        "ument</a>\r\n    <br class=\"clear\" /><br />\r\n        <table id=\"docstable\" class=" +
                        "\"configtable\" style=\"width: 100%;\">\r\n                <col width=\"2%\" />\r\n     " +
                        "           <col width=\"150\" />\r\n                <col />\r\n                <col w" +
                        "idth=\"2%\" />\r\n            <thead><tr>\r\n                 <th width=\"18\"></th>\r\n   " +
                        "               <th>Document</th>\r\n                  <th class=\"dummy\"></th>\r\n     " +
                        "             <th>Comments</th>\r\n                  <th width=\"18\"></th>\r\n          " +
                        "          \r\n            </tr></thead>\r\n            <tbody>\r\n                ");
                // Each document name links to the getdocfile action, with the HTML-encoded Doclink
                // value as the id. Doclink is also written into the LicensesubdocID cell that
                // carries the class dummy.
                foreach (System.Data.DataRow doc in Dtresults.Rows) {
                    __w.Write("          \r\n                <tr>\r\n                    <td><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/file.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td><" +
                            "a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Software/licenses/LicenseActions.aspx?action=getdocfile&id=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(doc["Doclink"]));
                    __w.Write("\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(doc["Docname"]));
                    __w.Write("</a></td>\r\n                    <td axis=\"LicensesubdocID\" class=\"dummy\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(doc["Doclink"]));
                    __w.Write("</td>\r\n                    <td axis=\"Comments\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(doc["Comments"]));
                    __w.Write("</td>\r\n                    <td style=\"text-align: center;\"><a href=\"#\" rel" +
                            "=\"deldoc\" class=\"table-action-deletelink\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                " +
                            "</tr>\r\n                ");
                }
                // The trailing dummy-classed row has empty cells but the same axis names as the
                // data rows above it.
                __w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/file.png\"  width=\"16\" height=\"16\"/></td>\r\n                    <td></" +
                        "td>\r\n                    <td axis=\"LicensesubdocID\" class=\"dummy\"></td>\r\n          " +
                        "          <td axis=\"Comments\"></td>\r\n                    <td style=\"text-align: " +
                        "center;\"><a href=\"#\" rel=\"deldoc\" class=\"table-action-deletelink\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr>" +
                        "\r\n                  \r\n\r\n            </tbody>\r\n        </table>\r\n");
                return ;
            }
            // Orders tab for a license: an Add order link to the addorder action and a table with
            // one row per order.
            if (Request["action"] == "getorders" && Request["id"] != "")
 {
                __w.Write("\r\n  <script type=\"text/javascript\">\r\n\r\n      window.tables[\"orderstable\"] = MakeC" +
                        "onfigtablesArray(\"#orderstable\", \"LicenseActions.aspx\")[\"orderstable\"];\r\n\r\n      " +
                        "\r\n  </script>\r\n\r\n   <a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Software/licenses/LicenseActions.aspx?action=addorder&id=");
                __w.Write(int.Parse(Request["id"]));
                __w.Write("\" title=\"add order\" class=\"AddForm btn\" rel=\"orderstable\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add or" +
                        "der</a>\r\n      <br class=\"clear\" />\r\n   <br/>\r\n\r\n        <table id=\"orderstabl" +
                        "e\" class=\"configtable\">\r\n                <col width=\"16\" />\r\n\r\n                " +
                        "<col width=\"60\" />\r\n                <col width=\"60\" />\r\n                <col width" +
                        "=\"60\" />\r\n                <col width=\"60\" />\r\n                <col width=\"60\" />" +
                        "\r\n                <col width=\"60\" />\r\n\r\n                <col width=\"16\" />\r\n  " +
                        "          <thead><tr>\r\n                  <th width=\"16\"></th>\r\n                " +
                        "  <th>Order date</th>\r\n                  <th>#Licenses</th>\r\n                  <th" +
                        ">Price (");
                // The price column header includes the currency symbol, HTML encoded.
                __w.Write(System.Web.HttpUtility.HtmlEncode(currentsymbol));
                __w.Write(")</th>\r\n                  <th>Order nr</th>\r\n                  <th>Comments</t" +
                        "h>\r\n                  <th>License key</th>\r\n                  <th class=\"dummy\"><" +
                        "/th>\r\n                  <th width=\"16\"></th>\r\n                    \r\n            </" +
                        "tr></thead>\r\n            <tbody>\r\n                ");
                // Each order row shows the date through FormatDateTime, the raw license count, and
                // the price through FormatCurrency. The order number, comments and key are HTML
                // encoded. LicensesuborderID goes into a cell with the class dummy.
                foreach (System.Data.DataRow license in Dtresults.Rows) {
                    __w.Write("          \r\n                <tr>\r\n                    \r\n                    <td><img s" +
                            "rc=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/page_edit.png\" width=\"16\" height=\"16\"/></td>\r\n                  " +
                            "  <td axis=\"Orderdate\" class=\"date\">");
                    // This FormatDateTime call has no try/catch around it, so an exception for one
                    // row's date stops the rest of the table from being written.
                    __w.Write(LicenseActions.FormatDateTime(license["Orderdate"].ToString()));
                    __w.Write("</td>\r\n                    <td axis=\"Nrlicenses\" class=\"digits\">");
                    __w.Write(license["Nrlicenses"]);
                    __w.Write("</td>\r\n                    <td axis=\"Priceperlicense\" class=\"tempCurrency\"" +
                            ">");
                    __w.Write(FormatCurrency(license["Priceperlicense"].ToString(),currentsymbol));
                    __w.Write("</td>\r\n                    <td axis=\"Ordernumber\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["Ordernumber"]));
                    __w.Write("</td>\r\n                    <td axis=\"Comments\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["Comments"]));
                    __w.Write("</td>\r\n                    <td axis=\"Licensekey\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["Licensekey"]));
                    __w.Write("</td>\r\n                    <td class=\"dummy\" axis=\"LicensesuborderID\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["LicensesuborderID"]));
                    __w.Write("</td>\r\n                    <td style=\"text-align: center;\"><a href=\"#\" rel" +
                            "=\"delorder\" class=\"table-action-deletelink\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                " +
                            "</tr>\r\n                  ");
                }
                __w.Write("\r\n                  \r\n                <tr class=\"dummy\">\r\n              " +
                        "       <td><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/page_edit.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td" +
                        " axis=\"Orderdate\" class=\"date\"></td>\r\n                    <td axis=\"Nrlicenses\" cla" +
                        "ss=\"digits\"></td>\r\n                    <td axis=\"Priceperlicense\" class=\"tempCurre" +
                        "ncy\"></td>\r\n                    <td axis=\"Ordernumber\"></td>\r\n                    " +
                        "<td axis=\"Comments\"></td>\r\n                    <td axis=\"Licensekey\"></td>\r\n        " +
                        "            <td class=\"dummy\" axis=\"LicensesuborderID\"></td>\r\n                   " +
                        " <td style=\"text-align: center;\"><a href=\"#\" rel=\"delorder\" class=\"table-action-del" +
                        "etelink\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr>" +
                        "\r\n                  \r\n\r\n            </tbody>\r\n        </table>\r\n\r\n ");
                return ;
            }
            // Add software dialog. Its script builds a server-side DataTables list fed by the
            // getsoftwarelist action for this id and tracks the selected rows. It writes the
            // selection as JSON into the hidden selected input of Form1, which is rendered right
            // after the script.
            if (Request["action"] == "addsoftware" && !IsPostBack)
 {
                // The dialog's first button starts disabled and labeled Add.
                // handleSoftwareAddSelection later relabels it "Add (n)" and enables it only when
                // n is above zero.
                __w.Write("\r\n  \r\n  <script type=\"text/javascript\">\r\n      \r\n      $(\".ui-dialog-buttonset\")" +
                        ".children().first().addClass(\"ui-state-disabled\");\r\n      $(\".ui-dialog-buttonse" +
                        "t\").children().first(\"button\").prop(\"disabled\", true);\r\n\r\n      $(\".ui-dialog-but" +
                        "tonset\").children().first().find(\".ui-button-text\").html(\"Add\");\r\n\r\n      var cus" +
                        "tomAddedSoftware = new Array();\r\n\r\n      var table = $(\'#addsofttable\').dataTable" +
                        "({\r\n          \"bSortCellsTop\": true,\r\n          \"bProcessing\": true,\r\n          \"bSe" +
                        "rverSide\": true,\r\n          \"sAjaxSource\": \"LicenseActions.aspx?action=getsoftware" +
                        "list&id=");
                // The id is parsed to an integer before it is written into the AJAX source URL, so
                // a non-numeric id throws here.
                __w.Write(int.Parse(Request["id"]));
                // The check-all box refuses to select every row when all three search boxes are
                // empty and more than 30 rows are listed. For example, 31 unfiltered rows give an
                // alert and the box is unticked again, while 31 rows after a search term has been
                // typed are all selected. Each redraw also clears the check-all box.
                __w.Write("\",\r\n          \"bScrollInfinite\": true,\r\n          \"bScrollCollapse\": true,\r\n" +
                        "          \"width\": 720,\r\n          \"bAutoWidth\": false, //speed boost\r\n         " +
                        " \"bDeferRender\": true, //speed boost\r\n          \"sScrollY\": $(\"#tblsoftwrap\").heigh" +
                        "t()-55,\r\n          \"iDisplayLength\": 80,\r\n          \"fnInfoCallback\": function (oS" +
                        "ettings, iStart, iEnd, iMax, iTotal, sPre) {\r\n              window.itotal = iTotal;" +
                        "\r\n              $(\"#ui-dialog-title-DialogLoader\").html(\"Add software (\" + iTotal + " +
                        "\")\");\r\n\r\n              return \"Results: \" + iTotal;\r\n          },\r\n          \"fnIn" +
                        "itComplete\": function(oSettings, json) {\r\n\r\n              $(\"#addsofttable.selecttabl" +
                        "e tbody thead tr:first-child td:nth-child(2)\").trigger(\'click\');\r\n              \r\n       " +
                        "       $(document).off(\"click\", \"#addsofttable.selecttable tbody tr\");\r\n          " +
                        "    $(document).on(\"click\",\"#addsofttable.selecttable tbody tr\", function (event) {" +
                        "\r\n                  if ($(this).children(\":first\").hasClass(\"dataTables_empty\")) retu" +
                        "rn false;\r\n                  if (!$(this).hasClass(\"selectedrow\")) {\r\n             " +
                        "         $(this).addClass(\"selectedrow\");\r\n                      $(this).find(\'.c" +
                        "hksoft\').prop(\'checked\', true);\r\n                  }\r\n                  else {\r\n   " +
                        "                   $(this).removeClass(\"selectedrow\");\r\n                      $(" +
                        "this).find(\'.chksoft\').prop(\'checked\', false);\r\n                  }\r\n\r\n               " +
                        "   handleSoftwareAddSelection();\r\n              });\r\n\r\n              $(document)." +
                        "on(\'click\', \'#chkallsoft\', function() {\r\n                  if($(this).prop(\'checke" +
                        "d\')) {\r\n                      if($(\'#search_1\').val() == \'\' && $(\'#search_2\').val()" +
                        " == \'\' && $(\'#search_3\').val() == \'\' && $(\'#addsofttable.selecttable tbody tr\').le" +
                        "ngth > 30) {\r\n                          $(this).prop(\'checked\', false);\r\n            " +
                        "              CustomAlert(\'Too much software in the list!\', \'Info\', \'info\');\r\n     " +
                        "                 }\r\n                      else $(\'#addsofttable.selecttable tbody" +
                        " tr\').each(function() {\r\n                          if(!$(this).hasClass(\'selectedr" +
                        "ow\')) $(this).trigger(\'click\');\r\n                      });\r\n                  }\r" +
                        "\n                  else {\r\n                      $(\'#addsofttable.selecttable tbody" +
                        " tr\').each(function() {\r\n                          if($(this).hasClass(\'selectedr" +
                        "ow\')) $(this).trigger(\'click\');\r\n                      });\r\n                  }\r" +
                        "\n              });\r\n          },\r\n          \"fnDrawCallback\": function() {\r\n       " +
                        "       for (var i = customAddedSoftware.length - 1; i > -1; i--) {\r\n                 " +
                        " addCustomSoftwareItem(customAddedSoftware[i]);\r\n              }\r\n              if (" +
                        "$(\'#addsofttable tbody tr\').length > 1) {\r\n                  $(\'#addsofttable .dataT" +
                        "ables_empty\').parent().remove();\r\n              }\r\n              $(\'#addsofttable_wr" +
                        "apper .dataTables_scrollBody\').css(\'height\', \'345px\');\r\n              $(\'#chkallso" +
                        "ft\').prop(\'checked\', false);\r\n              handleSoftwareAddSelection();\r\n          }," +
                        "\r\n          \"aoColumns\": [\r\n              { \"sWidth\": \"20px\" },\r\n              { " +
                        "\"sWidth\": \"300px\" },\r\n              { \"sWidth\": \"200px\" },\r\n              { \"sWidth" +
                        "\": \"100px\" },\r\n              { \"sWidth\": \"50px\",sClass: \"alignRight\" },\r\n       " +
                        "       null\r\n          ]\r\n      });\r\n\r\n      $(\".colsearch\").on(\"keyup\", functio" +
                        "n (parameters) {\r\n          table.fnFilter(this.value, $(this).parent().index());" +
                        "\r\n      });\r\n\r\n      $(document).ready(function () {\r\n          $(\".ui-dialog-but" +
                        "tonset\").before($(\".customlicense\"));\r\n      });\r\n\r\n      $(\'.customlicense\').of" +
                        "f(\"click\");\r\n      $(\'.customlicense\').on(\'click\', function () {\r\n          //event" +
                        ".preventDefault();\r\n          StandardAppendDialog(\"");
                // The new-software dialog posts to addnewsoftlicense. Its reply is cut at the
                // first < before parsing, so only the text before any markup is read as JSON. On
                // Error, Emsg is shown in that dialog's button pane. On success, the first added
                // row is kept in customAddedSoftware, inserted at the top as selected, and counted
                // in the selection.
                __w.Write(LS.General.PathPrefix());
                // addCustomSoftwareItem inserts a kept item above the first row only when each
                // field contains the text of its search box; an empty box matches everything.
                // Redraws re-insert every kept item from last to first, so a filtered view shows
                // only the matching custom items.
                __w.Write("Software/licenses/LicenseActions.aspx?action=addnewsoftlicense\", \"Add new software" +
                        "\", function (data) {\r\n              data = jQuery.parseJSON(data.split(\'<\')[0]);\r\n" +
                        "              if (data.Error) {\r\n                  $(\'.appendDialog\').parent().fin" +
                        "d(\'.ui-dialog-buttonpane .verror\').remove();\r\n                  $(\'.appendDialog\').p" +
                        "arent().find(\'.ui-dialog-buttonpane\').append(\"<div style=\'float: left;width: 230px;" +
                        "\' class=\'verror\' data-cy=\'errormessage\'><span class=\'rred\'>\" + data.Emsg + \"</s" +
                        "pan><br></div>\");\r\n                  return false;\r\n              }\r\n              " +
                        "else {\r\n                  //var obj = jQuery.parseJSON(data.split(\'<\')[0]);\r\n    " +
                        "              customAddedSoftware.push(data.AddedRows[0]);\r\n                  addCu" +
                        "stomSoftwareItem(data.AddedRows[0], true);\r\n                  handleSoftwareAddSele" +
                        "ction();\r\n              } \r\n          });\r\n\r\n      });\r\n\r\n      function handleSof" +
                        "twareAddSelection() {\r\n          //put selected items in array\r\n          var selec" +
                        "tedrows = new Array();\r\n          $(\"#addsofttable tr.selectedrow\").each(function (k" +
                        "ey, value) {\r\n              selectedrows.push([$(value).find(\"td:nth-child(2)\").text()" +
                        ", $(value).find(\"td:nth-child(4)\").text()]);\r\n          });\r\n          $(\"#selecte" +
                        "d\").prop(\"value\", JSON.stringify(selectedrows));\r\n                \r\n          $(\".ui-" +
                        "dialog-buttonset\").children().first().find(\".ui-button-text\").html(\"Add (\" + select" +
                        "edrows.length + \")\");\r\n          if (selectedrows.length > 0) {\r\n              $(\"" +
                        ".ui-dialog-buttonset\").children().first().removeClass(\"ui-state-disabled\");\r\n        " +
                        "      $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", false)" +
                        ";\r\n          }\r\n          else {\r\n              $(\".ui-dialog-buttonset\").children" +
                        "().first().addClass(\"ui-state-disabled\");\r\n              $(\".ui-dialog-buttonset" +
                        "\").children().first(\"button\").prop(\"disabled\", true);\r\n          }\r\n      }\r\n\r\n   " +
                        "   function addCustomSoftwareItem(item, isnew) {\r\n          var parent = $(\'#addso" +
                        "fttable_wrapper .dataTable\');\r\n          var search1Matches = parent.find(\'#search" +
                        "_1\').val() === \'\' || item[0].indexOf(parent.find(\'#search_1\').val()) > -1;\r\n       " +
                        "   var search2Matches = parent.find(\'#search_2\').val() === \'\' || item[1].indexOf" +
                        "(parent.find(\'#search_2\').val()) > -1;\r\n          var search3Matches = parent.find" +
                        "(\'#search_3\').val() === \'\' || item[2].indexOf(parent.find(\'#search_3\').val()) > -1;" +
                        "\r\n          if (search1Matches && search2Matches && search3Matches) {\r\n            " +
                        "  var classname = $(\"#addsofttable tbody tr\").first().hasClass(\'even\') ? \'odd\' :" +
                        " \'even\';\r\n              $(\"#addsofttable tbody tr\").first().before(\'<tr id=\"\'+it" +
                        "em[0]+\'\" class=\"\' + classname + (isnew ? \' selectedrow\' : \'\') + \'\"><td class=\"s" +
                        "orting_1\"><input type=\"checkbox\" class=\"chksoft\" \' + (isnew ? \'checked=\"checked" +
                        "\"\': \'\') + \'></td><td class=\" \">\'+item[0]+\'</td><td class=\" \"></td><td class=" +
                        "\" \">\'+item[1]+\'</td><td style=\"text-align:right\" class=\" \">0</td><td class=\"\"></" +
                        "td></tr>\');\r\n              if(isnew) $(\'#addsofttable .dataTables_empty\').parent(" +
                        ").remove();\r\n          }\r\n      }\r\n\r\n  </script>\r\n  <style type=\"text/css\">\r\n   " +
                        "   .dataTables_filter {\r\n          display: none;\r\n      }\r\n      #DialogLoader {" +
                        "\r\n          padding: 0px;\r\n        \r\n      }\r\n      #addsofttable td {\r\n       " +
                        "   overflow: hidden;\r\n          white-space: nowrap;\r\n          text-overflow: e" +
                        "llipsis;\r\n      }\r\n      #addsofttable {\r\n          table-layout: fixed;\r\n       " +
                        "    \r\n      }\r\n       .alignRight { text-align: right; }\r\n    \r\n    #customlice" +
                        "nse{\r\n           background: #0571A6;\r\n            border-color: #045A8B;\r\n      " +
                        "      color: #FFFFFF !important;\r\n            border-radius: 3px 3px 3px 3px;\r\n  " +
                        "          border-style: solid;\r\n            border-width: 1px;\r\n            cursor" +
                        ": pointer;\r\n            font-size: 12px;\r\n            font-weight:bold;\r\n        " +
                        "    margin: 4px;\r\n            overflow: visible;\r\n            padding: 4.8px 8px;\r" +
                        "\n            vertical-align: top;\r\n            width: auto;\r\n            margin-top" +
                        ": 0;\r\n            font-family: Arial,sans-serif;\r\n            text-decoration: none" +
                        ";\r\n            text-shadow: none;  \r\n            float:left !important;\r\n          " +
                        "  position:absolute;\r\n     }\r\n       #customlicense:hover{\r\n           background" +
                        ": #0571A6;\r\n            border-color: #045A8B;\r\n            color: #FFFFFF !impor" +
                        "tant;\r\n            border-radius: 3px 3px 3px 3px;\r\n            border-style: soli" +
                        "d;\r\n            border-width: 1px;\r\n            cursor: pointer;\r\n            font-si" +
                        "ze: 12px;\r\n     }\r\n\r\n      \r\n  </style>\r\n\r\n  \r\n\r\n");
                // Controls[1] is Form1. Its hidden selected input receives the [name, version]
                // pairs that handleSoftwareAddSelection reads from the second and fourth cells of
                // each selected row. For example, two selected rows give
                // [["A","1.0"],["B","2.0"]].
                parameterContainer.Controls[1].RenderControl(__w);
                __w.Write("\r\n    <div id=\"tblsoftwrap\" style=\"height: 400px; width: 700px; overflow: hidden;" +
                        "\">\r\n    <table id=\"addsofttable\" class=\"selecttable\">\r\n    <thead>\r\n\r\n        <tr>" +
                        "\r\n            <th>&nbsp;</th>\r\n            <th>Software</th>\r\n            <th>Publi" +
                        "sher</th>\r\n            <th>Version</th>\r\n            <th>Total</th>\r\n            " +
                        " <th></th>\r\n        </tr>\r\n        <tr>\r\n            <th><input style=\"text-align" +
                        ": left;\" type=\"checkbox\" id=\"chkallsoft\" style=\"width: 100%\" /></th>\r\n           " +
                        " <th><input type=\"text\" id=\"search_1\" class=\"colsearch\" data-testid=\"input-colsearch" +
                        "-search_1\" style=\"width: 100%\" /></th>\r\n            <th><input type=\"text\" id=\"se" +
                        "arch_2\" class=\"colsearch\" data-testid=\"input-colsearch-search_2\" style=\"width: 100" +
                        "%\" /></th>\r\n            <th><input type=\"text\" id=\"search_3\" class=\"colsearch\" da" +
                        "ta-testid=\"input-colsearch-search_3\" style=\"width: 100%\" /></th>\r\n            <th>" +
                        "</th>\r\n            <th></th>\r\n        </tr>\r\n    </thead>\r\n    <tbody>\r\n\r\n\r\n     " +
                        "  </tbody>\r\n       </table>\r\n    </div>\r\n    <div><a style=\"float: left\" id=\"cus" +
                        "tomlicense\" class=\"customlicense btn\" >Add Software to list</a></div>\r\n     <input" +
                        " type=\"hidden\" autofocus=\"true\" />\r\n  ");
                return ;
            }
            // Form for adding a software entry by hand. It is written as plain HTML, not as one of
            // the page's server forms, and has required name and version fields. It is shown
            // inside a dialog opened from the Add software dialog.
            if (Request["action"] == "addnewsoftlicense" && !IsPostBack)
 {
                __w.Write("\r\n    <form>\r\n        <table>\r\n            <tbody>\r\n                <tr>\r\n   " +
                        "                 <td>Name</td>\r\n                    <td><input type=\"text\" style" +
                        "=\"width:300px;margin-left:20px;\" class=\"required\" name=\"name\"/></td>\r\n           " +
                        "     </tr>\r\n                <tr>\r\n                    <td>Version</td>\r\n        " +
                        "            <td><input type=\"text\" style=\"width:300px;margin-left:20px;\" class=\"req" +
                        "uired\" name=\"version\"/></td>\r\n                </tr>\r\n            </tbody>\r\n    " +
                        "    </table>\r\n    </form>\r\n");
                return ;
            }
            // Add order dialog. It sets up date pickers with the current user's date format and
            // first day of the week, then renders Form2, whose fields depend on the to and type
            // parameters.
            if (Request["action"] == "addorder" && !IsPostBack)
 {
                __w.Write("    \r\n  \r\n  \r\n          <script type=\"text/javascript\">\r\n\r\n              //set d" +
                        "atepickers\r\n              $(\".datepicker\").datepicker({ dateFormat: \'");
                __w.Write(LS.User.Current().JDateFormat);
                __w.Write("\', firstDay: \'");
                __w.Write(LS.User.Current().Firstdayofweek);
                __w.Write("\' });\r\n              \r\n          </script>\r\n  ");
                // Controls[2] is Form2. Its Orderdate input carries the class datepicker, which
                // the script above targets.
                parameterContainer.Controls[2].RenderControl(__w);
                __w.Write("\r\n  \r\n     ");
                return ;
            }
            // Upload dialog. It writes no script of its own and renders only Form3, which is
            // Controls[3].
            if (Request["action"] == "adddoc" && !IsPostBack)
 {
                parameterContainer.Controls[3].RenderControl(__w);
                __w.Write("\r\n \r\n\r\n  ");
                return ;
            }
            // Add operating system dialog. Unlike the software dialog, the list is rendered here
            // from the database instead of fetched by AJAX, and DataTables filters it in the
            // browser. The selected OS names go as a JSON array into Form4's hidden selected
            // input.
            if (Request["action"] == "addos" && !IsPostBack)
 {
                // In this list, check-all is refused when the single search box is empty and more
                // than 30 rows are shown. Each redraw clears every selection and re-inserts the
                // custom operating systems whose name contains the search text.
                __w.Write("\r\n  \r\n  <script type=\"text/javascript\">\r\n\r\n      var customAddedOS = new Array" +
                        "();\r\n\r\n      var table = $(\'#addsofttable\').dataTable({\r\n          \"bScrollInfin" +
                        "ite\": true,\r\n          \"bScrollCollapse\": true,\r\n          \"width\": 620,\r\n        " +
                        "  \"bSort\": false,\r\n          \"bAutoWidth\": false, //speed boost\r\n          \"bDefer" +
                        "Render\": true, //speed boost\r\n          //\"bStateSave\": true, //cookie for savin" +
                        "g state\r\n          \"sScrollY\": $(\"#tblsoftwrap\").height() - 15,\r\n          \"iDispla" +
                        "yLength\": 80,\r\n          \"fnInfoCallback\": function (oSettings, iStart, iEnd, iMa" +
                        "x, iTotal, sPre) {\r\n              window.itotal = iTotal;\r\n              $(\"#ui-dialog" +
                        "-title-DialogLoader\").html(\"Add software (\" + iTotal + \")\");\r\n              return " +
                        "\"Results: \" + iTotal;\r\n          },\r\n          \"fnInitComplete\": function (oSetti" +
                        "ngs, json) {\r\n\r\n              $(\".ui-dialog-buttonset\").children().first(\"button\")" +
                        ".addClass(\"ui-state-disabled\");\r\n              $(\".ui-dialog-buttonset\").children" +
                        "().first(\"button\").prop(\"disabled\", true);\r\n              $(\".ui-dialog-buttonset" +
                        "\").children().first(\"button\").find(\"span\").text(\"Add\");\r\n\r\n              $(document)" +
                        ".off(\"click\", \"#addsofttable.selecttable tbody tr\");\r\n              $(document)." +
                        "on(\"click\", \"#addsofttable.selecttable tbody tr\", function (event) {\r\n            " +
                        "      if ($(this).children(\":first\").hasClass(\"dataTables_empty\")) return false;\r" +
                        "\n                  if (!$(this).hasClass(\"selectedrow\")) {\r\n                      $(" +
                        "this).addClass(\"selectedrow\");\r\n                      $(this).find(\'.chkos\').prop(\'" +
                        "checked\', true);\r\n                  }\r\n                  else {\r\n               " +
                        "       $(this).removeClass(\"selectedrow\");\r\n                      $(this).find(\'.c" +
                        "hkos\').prop(\'checked\', false);\r\n                  }\r\n                  \r\n         " +
                        "         handleOSAddSelection();\r\n              });\r\n\r\n              $(document).on" +
                        "(\'click\', \'#chkallos\', function () {\r\n                  if ($(this).prop(\'checked\'" +
                        ")) {\r\n                      if ($(\'#search_1\').val() == \'\' && $(\'#addsofttable.selectt" +
                        "able tbody tr\').length > 30) {\r\n                          $(this).prop(\'checked\', " +
                        "false);\r\n                          CustomAlert(\'Too much software in the list!\', " +
                        "\'Info\', \'info\');\r\n                      }\r\n                      else $(\'#addsoftta" +
                        "ble.selecttable tbody tr\').each(function () {\r\n                          if (!$(this)" +
                        ".hasClass(\'selectedrow\')) $(this).trigger(\'click\');\r\n                      });\r\n         " +
                        "         }\r\n                  else {\r\n                      $(\'#addsofttable.selec" +
                        "ttable tbody tr\').each(function () {\r\n                          if ($(this).hasCla" +
                        "ss(\'selectedrow\')) $(this).trigger(\'click\');\r\n                      });\r\n          " +
                        "        }\r\n              });\r\n          },\r\n          \"fnDrawCallback\": function() {" +
                        "\r\n              for (var i = customAddedOS.length - 1; i > -1; i--) {\r\n            " +
                        "      addCustomOSItem(customAddedOS[i]);\r\n              }\r\n              if ($(\'#tb" +
                        "lsoftwrap tbody tr\').length > 1) {\r\n                $(\'#tblsoftwrap .dataTables_empty" +
                        "\').parent().remove();\r\n              }\r\n              $(\'#addsofttable_wrapper .dataT" +
                        "ables_scrollBody\').css(\'height\', \'345px\');\r\n              $(\'#chkallos\').prop(\'chec" +
                        "ked\', false);\r\n              $(\'#addsofttable .chkos\').prop(\'checked\', false);\r\n    " +
                        "          $(\'#addsofttable tr\').removeClass(\'selectedrow\');\r\n              handleOS" +
                        "AddSelection();\r\n          },\r\n          \"aoColumns\": [\r\n              { \"sWidth\"" +
                        ": \"20px\" },\r\n              { \"sWidth\": \"621px\" },\r\n              { \"sWidth\": \"50px" +
                        "\",sClass: \"alignRight\" }\r\n          ]\r\n      });\r\n      $(\".colsearch\").on(\"keyup" +
                        "\", function (parameters) {\r\n          table.fnFilter(this.value, $(this).parent()" +
                        ".index());\r\n      });\r\n      $(document).ready(function () {\r\n          $(\".ui-dia" +
                        "log-buttonset\").before($(\".customlicense\"));\r\n      });\r\n\r\n      $(\".customlicen" +
                        "se\").off(\"click\");\r\n      $(\".customlicense\").on(\'click\', function () {\r\n          " +
                        "//event.preventDefault();\r\n          $(\".dataTables_scrollBody\").css(\'height\', \'38" +
                        "0px\');\r\n          \r\n          StandardAppendDialog(\"");
                // The new-OS dialog posts to addnewos. Its reply is cut at the first < and parsed,
                // and the first added row is kept, inserted as selected, and counted in the
                // selection.
                __w.Write(LS.General.PathPrefix());
                __w.Write("Software/licenses/LicenseActions.aspx?action=addnewos\", \"Add new OS\", function (da" +
                        "ta) {\r\n              var obj = jQuery.parseJSON(data.split(\'<\')[0]);\r\n          " +
                        "    customAddedOS.push(obj.AddedRows[0]);\r\n              addCustomOSItem(obj.Adde" +
                        "dRows[0], true);\r\n              handleOSAddSelection();\r\n          });\r\n\r\n      });" +
                        "\r\n\r\n      function handleOSAddSelection() {\r\n          //put selected items in arr" +
                        "ay\r\n          var selectedrows = new Array();\r\n          $(\"#addsofttable tr.selecte" +
                        "drow\").each(function (key, value) {\r\n              selectedrows.push($(value).find(" +
                        "\"td:nth-child(2)\").html());\r\n          });\r\n          $(\"#selected\").prop(\"value" +
                        "\", JSON.stringify(selectedrows));\r\n\r\n          if (selectedrows.length != 0) {\r\n   " +
                        "           $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", " +
                        "false);\r\n              $(\".ui-dialog-buttonset\").children().first(\"button\").remove" +
                        "Class(\"ui-state-disabled\");\r\n              $(\".ui-dialog-buttonset\").children().f" +
                        "irst(\"button\").find(\"span\").text(\"Add (\" + selectedrows.length + \")\");\r\n          " +
                        "}\r\n          else {\r\n              $(\".ui-dialog-buttonset\").children().first(\"but" +
                        "ton\").addClass(\"ui-state-disabled\");\r\n              $(\".ui-dialog-buttonset\").ch" +
                        "ildren().first(\"button\").prop(\"disabled\", true);\r\n              $(\".ui-dialog-butt" +
                        "onset\").children().first(\"button\").find(\"span\").text(\"Add\");\r\n          }\r\n      }" +
                        "\r\n\r\n      function addCustomOSItem(item, isnew) {\r\n          var parent = $(\'#adds" +
                        "ofttable_wrapper .dataTable\');\r\n          var search1Matches = parent.find(\'#search" +
                        "_1\').val() === \'\' || item[0].indexOf(parent.find(\'#search_1\').val()) > -1;\r\n        " +
                        "  if (search1Matches) {\r\n              var classname = $(\"#addsofttable tbody tr\"" +
                        ").first().hasClass(\'even\') ? \'odd\' : \'even\';\r\n              $(\"#addsofttable tbody " +
                        "tr\").first().before(\'<tr class=\"\' + classname + (isnew ? \' selectedrow\' : \'\') + " +
                        "\'\"><td class=\" \"><input type=\"checkbox\" class=\"chkos\" \' + (isnew ? \'checked=\"check" +
                        "ed\"\': \'\') + \'></td><td class=\" \">\'+item[0]+\'</td><td style=\"text-align:right\" cl" +
                        "ass=\" \">0</td></tr>\');\r\n              if(isnew) $(\'#tblsoftwrap .dataTables_empty" +
                        "\').parent().remove();\r\n          }\r\n      }\r\n  </script>\r\n  <style type=\"text/css" +
                        "\">\r\n      #addsofttable_filter {\r\n          display: none;\r\n      }\r\n      .colse" +
                        "arch {\r\n          background: url(\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/search.png\") no-repeat scroll right center #FFFFFF;\r\n    border: 1px" +
                        " solid #CCCCCC;\r\n    font-size: 10px;\r\n      }\r\n            #addsofttable td " +
                        "{\r\n          overflow: hidden;\r\n          white-space: nowrap;\r\n          text-ov" +
                        "erflow: ellipsis;\r\n      }\r\n      #addsofttable {\r\n          /*table-layout: fi" +
                        "xed;*/\r\n           \r\n      }\r\n            #DialogLoader {\r\n          padding: " +
                        "0px;\r\n                overflow: hidden;\r\n        \r\n      }\r\n     #customlicenses" +
                        "{\r\n           background: #0571A6 !important;\r\n            border-color: #045A8B " +
                        "!important;\r\n            color: #FFFFFF !important;\r\n            border-radius" +
                        ": 3px 3px 3px 3px;\r\n            border-style: solid;\r\n            border-width: 1px" +
                        ";\r\n            cursor: pointer;\r\n            font-size: 12px;\r\n            font-weig" +
                        "ht:bold;\r\n            margin: 4px;\r\n            overflow: visible;\r\n            pad" +
                        "ding: 4.8px 8px;\r\n            vertical-align: top;\r\n            width: auto;\r\n    " +
                        "        margin-top: 0;\r\n            font-family: Arial,sans-serif;\r\n            te" +
                        "xt-decoration: none;\r\n            text-shadow: none;  \r\n            float:left !imp" +
                        "ortant;\r\n            position:absolute;\r\n     }\r\n       #customlicenses:hover{\r" +
                        "\n           background: #0571A6;\r\n            border-color: #045A8B;\r\n          " +
                        "  color: #FFFFFF !important;\r\n            border-radius: 3px 3px 3px 3px;\r\n       " +
                        "     border-style: solid;\r\n            border-width: 1px;\r\n            cursor: poin" +
                        "ter;\r\n            font-size: 12px;\r\n     }\r\n     .alignRight { text-align: right;" +
                        " }\r\n\r\n  </style>\r\n\r\n  \r\n\r\n");
                // Controls[4] is Form4. It is written before the table, so its hidden selected
                // input is already in place for handleOSAddSelection.
                parameterContainer.Controls[4].RenderControl(__w);
                __w.Write("\r\n\r\n    <div id=\"tblsoftwrap\" style=\"height: 400px; width: 700px; overflow: hidden;" +
                        "\">\r\n    <table cellpadding=\"1\" cellspacing=\"1\" class=\"selecttable\" id=\"addsofttab" +
                        "le\">\r\n    <thead>\r\n        <tr>\r\n            <th>&nbsp;</th>\r\n            <th>Operat" +
                        "ing System</th>\r\n            <th class=\"alignRight\">Total</th>\r\n        </tr>\r\n    " +
                        "    <tr>\r\n            <th width=\"20\"><input style=\"text-align: left;\" type=\"check" +
                        "box\" id=\"chkallos\" style=\"width: 100%\"/></th>\r\n            <th width=\"625\"><input " +
                        "type=\"text\" id=\"search_1\" class=\"colsearch\" data-testid=\"input-colsearch-search_1\" s" +
                        "tyle=\"width: 625px;\" /></th>\r\n            <th></th>\r\n        </tr>\r\n    </thead>\r" +
                        "\n    <tbody>\r\n        ");
                // alloss lists each operating system name with a count of matching OS entries on
                // assets whose tblAssetCustom.State is 1, largest count first. The name is built
                // as Caption plus a space plus OtherTypeDescription, with NULLs taken as empty and
                // outer spaces trimmed.
                System.Data.DataTable alloss;
                // An id of -1 excludes names already present in tblOsLicenses for any license. Any
                // other id excludes only the names already in tblOssubLicenses for that
                // OSLicenseidID. For example, Caption "X" with a NULL description becomes "X " and
                // then "X", and that is the value compared against those lists.
                if (Request["id"] == "-1") {
                    alloss = DB.ExecuteDataset("SELECT     RTRIM(LTRIM(COALESCE(tblOperatingsystem.Caption, \'\') + \' \' + COALESCE" +
                            " (tblOperatingsystem.OtherTypeDescription, \'\'))) AS OS, COUNT(tblOperatingsys" +
                            "tem.OSID) AS Total FROM         tblOperatingsystem INNER JOIN tblAssets ON tblOpera" +
                            "tingsystem.AssetID = tblAssets.AssetID INNER JOIN tblAssetCustom ON tblAssets.Asse" +
                            "tID = tblAssetCustom.AssetID WHERE     (tblAssetCustom.State = 1) AND (RTRIM(" +
                            "LTRIM(COALESCE(Caption, \'\') + \' \' + COALESCE(OtherTypeDescription, \'\'))) NOT IN" +
                            " (SELECT OS FROM tblOsLicenses)) GROUP BY RTRIM(LTRIM(COALESCE(tblOperatingsyst" +
                            "em.Caption, \'\') + \' \' + COALESCE (tblOperatingsystem.OtherTypeDescription, \'\')))" +
                            " order by Total desc");
                }
                else {
                    // The id is parsed before it is bound as @id, so a non-numeric id throws
                    // FormatException here instead of reaching the query.
                    alloss = DB.ExecuteDataset("SELECT     RTRIM(LTRIM(COALESCE(tblOperatingsystem.Caption, \'\') + \' \' + COALESCE" +
                            " (tblOperatingsystem.OtherTypeDescription, \'\'))) AS OS, COUNT(tblOperatingsys" +
                            "tem.OSID) AS Total FROM         tblOperatingsystem INNER JOIN tblAssets ON tblOpera" +
                            "tingsystem.AssetID = tblAssets.AssetID INNER JOIN tblAssetCustom ON tblAssets.Asse" +
                            "tID = tblAssetCustom.AssetID WHERE     (tblAssetCustom.State = 1) AND (RTRIM(" +
                            "LTRIM(COALESCE(Caption, \'\') + \' \' + COALESCE(OtherTypeDescription,\'\'))) NOT IN (S" +
                            "ELECT OS FROM tblOssubLicenses WHERE OSLicenseidID=@id)) GROUP BY RTRIM(LTRIM(C" +
                            "OALESCE(tblOperatingsystem.Caption, \'\') + \' \' + COALESCE (tblOperatingsystem.Other" +
                            "TypeDescription, \'\'))) order by Total desc", DB.NewDBParameter("@id",int.Parse(Request["id"])));
                }
                // Each row gets an unchecked chkos box, the encoded name and the encoded total, so
                // no row is selected when the list first renders.
                foreach (System.Data.DataRow os in alloss.Rows) {
                    __w.Write("\r\n           <tr>\r\n               <td><input type=\"checkbox\" class=\"ch" +
                            "kos\"/></td>\r\n               <td>");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(os["OS"]));
                    __w.Write(" </td>\r\n               <td style=\"text-align:right\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(os["Total"]));
                    __w.Write("</td>\r\n           </tr>\r\n  \r\n           ");
                }
                __w.Write("\r\n\r\n\r\n       </tbody>\r\n       </table>\r\n       \r\n       </div>\r\n       <" +
                        "div><a style=\"float: left\" id=\"customlicenses\" class=\"customlicense btn\" >Add Ope" +
                        "rating system to list</a></div>\r\n       <input type=\"hidden\" autofocus=\"true\" />" +
                        "\r\n  ");
                return ;
            }
            // Form for entering an operating system name by hand. The value is posted under the
            // field name addOS.
            if (Request["action"] == "addnewos" && !IsPostBack)
 {
                __w.Write("\r\n    <form> Operating system  <input type=\"text\" style=\"width:300px;margin-left:" +
                        "20px;\" class=\"required\" name=\"addOS\"/></form>\r\n  \r\n\r\n  ");
                return ;
            }
            // OS license detail tab. It wires savetabOS to validate the form, post it to getosinfo
            // with the same id, and reload frmos; it then renders frmos.
            if (Request["action"] == "getosinfo" && !IsPostBack && Request["id"] != "")
 {
                // Validation errors are collected into a single div.verror at the end of the form,
                // with each distinct message listed once. A valid form removes that div before
                // posting.
                __w.Write("\r\n<script type=\"text/javascript\">\r\n    //save form\r\n    $(\".savetabOS\").off(\"cl" +
                        "ick\");\r\n    $(\".savetabOS\").on(\"click\", function (event) {\r\n        event.prevent" +
                        "Default();\r\n        var form = $(this).closest(\"form\");\r\n\r\n        //Validate\r\n  " +
                        "      form.validate({\r\n            errorPlacement: function (error, element) {\r" +
                        "\n                //error.appendTo(element.parent().next());\r\n                //ele" +
                        "ment.parent().append(\"<span class=\'rred\'>*</span>\");\r\n\r\n            },\r\n         " +
                        "   invalidHandler: function (e, validator) {\r\n                var errors = valida" +
                        "tor.numberOfInvalids();\r\n                if (errors) {\r\n                    $(this" +
                        ").find(\"div.verror\").remove();\r\n                    $(this).append(\"<div class=\'v" +
                        "error\' style=\'float:left;\'></div>\");\r\n                    var message = \"\";\r\n    " +
                        "               \r\n                    $(validator.errorList).each(function (key" +
                        ", val) {\r\n                        //only add unique errors\r\n                        " +
                        "if (message.indexOf(val.message) == -1) message += \"<span class=\'rred\'>* \" + val." +
                        "message + \"</span><br />\";\r\n                    });\r\n                    $(\"div.v" +
                        "error\").html(message);\r\n                    $(\"div.verror\").show();\r\n            " +
                        "    } else {\r\n                    $(\"div.verror\").hide();\r\n                }\r\n     " +
                        "       }\r\n        });\r\n        var isValid = form.valid();\r\n        if (isValid) {\r\n " +
                        "           $(\"div.verror\").remove();\r\n            // Save Dialog\r\n            $.p" +
                        "ost(\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Software/licenses/LicenseActions.aspx?action=getosinfo&id=");
                __w.Write(int.Parse(Request["id"]));
                __w.Write("\", form.serialize(), function (data) {\r\n                data = JSON.parse(data);\r" +
                        "\n                if (!data.Error) {\r\n                    $(\"#saveostabtext\").html(\"s" +
                        "aved\");\r\n                    $(\"#saveostabtext\").show();\r\n                    $(\"#" +
                        "saveostabtext\").fadeToggle(\"slow\", \"linear\");\r\n                    $(\"#frmos\").load(" +
                        "\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Software/licenses/LicenseActions.aspx?action=getosinfo&id=");
                __w.Write(int.Parse(Request["id"]));
                __w.Write("\");\r\n                } else {\r\n                    CustomAlert(data.Emsg, \"" +
                        "\", \"error\");\r\n                }\r\n                \r\n            });\r\n        }\r" +
                        "\n        \r\n    });\r\n\r\n    \r\n\r\n\r\n</script>\r\n<style type=\"text/css\">\r\n    .dis" +
                        "abled {\r\n        font-style: italic;\r\n        color: grey;\r\n    }\r\n\r\n    .tabform " +
                        "input[type=\"date\"],.tabform input[type=\"text\"]{\r\n        width: 100%;\r\n    }\r\n " +
                        "   .tabform select {\r\n        width: 100%;\r\n    }\r\n\r\n\r\n</style>\r\n\r\n    \r\n\r\n\r\n " +
                        "   ");
                // Controls[5] is frmos.
                parameterContainer.Controls[5].RenderControl(__w);
                __w.Write("\r\n\r\n\r\n    ");
                return ;
            }
            // Operating systems tab for an OS license. The Add Operating System link opens the
            // addos dialog, and the callback handles Error and Emsg and then calls AddtoTable for
            // the ossoftware table, in the same way as the software tab.
            if (Request["action"] == "getossoftware" && Request["id"] != "")
 {
                __w.Write("\r\n  <script type=\"text/javascript\">\r\n\r\n      window.tables[\"ossoftware\"] = MakeCo" +
                        "nfigtablesArray(\"#ossoftware\", \"LicenseActions.aspx\")[\"ossoftware\"];\r\n\r\n      $(\"" +
                        "[rel=\'ossoftware\']\").off(\"click\");\r\n      $(\"[rel=\'ossoftware\']\").on(\"click\", func" +
                        "tion (event) {\r\n          event.preventDefault();\r\n          var r = \"\";\r\n\r\n      " +
                        "    StandardDialog($(this).attr(\'href\'), \"Add operating system\", function (data) {" +
                        "\r\n              r = $.parseJSON(data);\r\n              if (r.Error) {\r\n            " +
                        "      $(\".ui-dialog-buttonpane .verror\").remove();\r\n                  $(\".ui-dialog" +
                        "-buttonpane\").append(\"<div style=\'float: right; margin-top:30px; margin-left:-30px;" +
                        "\' class=\'verror\'><span class=\'rred\' style=\'margin-left:-30px;\'>Error while saving" +
                        ":<br /> \" + r.Emsg + \"</span><br></div>\");\r\n                  return false;\r\n     " +
                        "         } else if (r.Emsg != \"\") {\r\n                  CustomAlert(r.Emsg, \'Info\'" +
                        ", \'error\');\r\n              }\r\n\r\n              AddtoTable(window.tables[\'ossoftware" +
                        "\'], r);\r\n              return true;\r\n          }, undefined, undefined, undefined" +
                        ", undefined);\r\n\r\n      });\r\n\r\n  </script>\r\n\r\n   <a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Software/licenses/LicenseActions.aspx?action=addos&id=");
                __w.Write(int.Parse(Request["id"]));
                __w.Write("\" title=\"add software\" class=\"AddForm btn\" rel=\"ossoftware\">   <img width=\"10\" h" +
                        "eight=\"10\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/plus.png\" style=\"padding-top:2px\"/>&nbsp;Add Operating System</a>\r\n      <" +
                        "br class=\"clear\" />\r\n   <br/>\r\n        <table id=\"ossoftware\" class=\"configtable" +
                        "\">\r\n                       <col width=\"16\" />\r\n                <col width=\"350\" />" +
                        "\r\n                \r\n              \r\n                <col width=\"16\" />\r\n         " +
                        "   <thead><tr>\r\n                       <th width=\"16\"></th>\r\n                  <th" +
                        ">Operating System</th>\r\n                  <th class=\"dummy\"></th>\r\n               " +
                        "   <th width=\"16\"></th>\r\n            \r\n            </tr></thead>\r\n            <tbod" +
                        "y>\r\n                ");
                // Writes one row per assigned operating system, with the HTML-encoded
                // OSLicensesubid in the cell that carries the class dummy.
                foreach (System.Data.DataRow license in Dtresults.Rows) {
                    __w.Write("          \r\n                <tr>\r\n                    <td><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/os.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td axis=" +
                            "\"OS\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["OS"]));
                    __w.Write("</td>\r\n                    <td axis=\"OSLicensesubid\" class=\"dummy\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["OSLicensesubid"]));
                    __w.Write("</td>\r\n                     <td style=\"text-align: center;\"><a href=\"#\" rel" +
                            "=\"delossoftware\" class=\"table-action-deletelink\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                " +
                            "</tr>\r\n                  ");
                }
                __w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/os.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td axis=" +
                        "\"OS\"></td>\r\n                    <td axis=\"OSLicensesubid\" class=\"dummy\"></td>\r\n" +
                        "             \r\n                     <td style=\"text-align: center;\"><a href=\"#" +
                        "\" rel=\"delossoftware\" class=\"table-action-deletelink\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr" +
                        ">\r\n\r\n            </tbody>\r\n        </table>\r\n");
                return ;
            }
            // Orders tab for an OS license. It uses the same layout as the license orders, with
            // to=os on the add link and OSLicensesuborderid as the dummy-classed column.
            if (Request["action"] == "getosorders" && Request["id"] != "")
 {
                __w.Write("\r\n  <script type=\"text/javascript\">\r\n\r\n      window.tables[\"osorderstable\"] = Ma" +
                        "keConfigtablesArray(\"#osorderstable\", \"LicenseActions.aspx\")[\"osorderstable\"];\r\n\r\n " +
                        " </script>\r\n\r\n   <a href=\"");
                __w.Write(LS.General.PathPrefix());
                // to=os is passed to the addorder dialog. Form2 only tells sql apart from
                // everything else, so an OS order shows license wording and the license key field.
                __w.Write("Software/licenses/LicenseActions.aspx?action=addorder&to=os&id=");
                __w.Write(int.Parse(Request["id"]));
                __w.Write("\" title=\"add order\" class=\"AddForm btn\" rel=\"osorderstable\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add ord" +
                        "er</a>\r\n      <br class=\"clear\" />\r\n   <br/>\r\n        <table id=\"osorderstable" +
                        "\" class=\"configtable\">\r\n                       <col width=\"16\" />\r\n           " +
                        "     <col width=\"50\" />\r\n                <col width=\"50\" />\r\n                <col wi" +
                        "dth=\"50\" />\r\n                <col width=\"50\" />\r\n                <col width=\"50\" />" +
                        "\r\n                <col width=\"50\" />\r\n\r\n                <col width=\"16\" />\r\n     " +
                        "       <thead><tr>\r\n                  <th width=\"16\"></th>\r\n                  <" +
                        "th>Order date</th>\r\n                  <th>#Licenses</th>\r\n                  <th>Pri" +
                        "ce (");
                __w.Write(System.Web.HttpUtility.HtmlEncode(currentsymbol));
                __w.Write(")</th>\r\n                  <th>Order nr</th>\r\n                  <th>Comments</th" +
                        ">\r\n                  <th>License key</th>\r\n                  <th class=\"dummy\"></t" +
                        "h>\r\n                  <th width=\"16\"></th>\r\n                    \r\n            </t" +
                        "r></thead>\r\n            <tbody>\r\n                ");
                foreach (System.Data.DataRow license in Dtresults.Rows) {
                    __w.Write("          \r\n                <tr>\r\n                    <td><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/page_edit.png\" width=\"16\" height=\"16\"></td>\r\n                    " +
                            "<td axis=\"Orderdate\" class=\"date\">");
                    __w.Write(LicenseActions.FormatDateTime(license["Orderdate"].ToString()));
                    __w.Write("</td>\r\n                    <td axis=\"Nrlicenses\" class=\"digits\">");
                    __w.Write(license["Nrlicenses"]);
                    __w.Write("</td>\r\n                    <td axis=\"Priceperlicense\" class=\"tempCurrency\"" +
                            ">");
                    __w.Write(FormatCurrency(license["Priceperlicense"].ToString(),currentsymbol));
                    __w.Write("</td>\r\n                    <td axis=\"Ordernumber\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["Ordernumber"]));
                    __w.Write("</td>\r\n                    <td axis=\"Comments\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["Comments"]));
                    __w.Write("</td>\r\n                    <td axis=\"Licensekey\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["Licensekey"]));
                    __w.Write("</td>\r\n                    <td class=\"dummy\" axis=\"OSLicensesuborderid\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["OSLicensesuborderid"]));
                    __w.Write("</td>\r\n                    <td style=\"text-align: center;\"><a href=\"#\" rel" +
                            "=\"delosorder\" class=\"table-action-deletelink\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                " +
                            "</tr>\r\n                  ");
                }
                __w.Write("\r\n                  \r\n                <tr class=\"dummy\">\r\n              " +
                        "      <td><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/page_edit.png\" width=\"16\" height=\"16\"></td>\r\n                    <td" +
                        " axis=\"Orderdate\" class=\"date\"></td>\r\n                    <td axis=\"Nrlicenses\" cla" +
                        "ss=\"digits\"></td>\r\n                    <td axis=\"Priceperlicense\" class=\"tempCurre" +
                        "ncy\"></td>\r\n                    <td axis=\"Ordernumber\"></td>\r\n                    " +
                        "<td axis=\"Comments\"></td>\r\n                    <td axis=\"Licensekey\"></td>\r\n        " +
                        "            <td class=\"dummy\" axis=\"OSLicensesuborderid\"></td>\r\n                " +
                        "    <td style=\"text-align: center;\"><a href=\"#\" rel=\"delosorder\" class=\"table-acti" +
                        "on-deletelink\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                " +
                        "</tr>\r\n                  \r\n\r\n            </tbody>\r\n        </table>\r\n");
                return ;
            }
            // Documents tab for an OS license. The add link carries to=os, and the file links use
            // the getosdocfile action.
            if (Request["action"] == "getosdocs" && Request["id"] != "")
 {
                __w.Write("\r\n  <script type=\"text/javascript\">\r\n      window.tables[\"docstableos\"] = MakeC" +
                        "onfigtablesArray(\"#docstableos\", \"LicenseActions.aspx\")[\"docstableos\"];\r\n\r\n      $" +
                        "(\"#addocdos\").off(\"click\");\r\n      $(\"#addocdos\").on(\"click\", function (event) {\r\n" +
                        "          event.preventDefault();\r\n          StandardDialog($(\"#addocdos\").attr(" +
                        "\"href\"), \"Upload file\", AddDoc);\r\n      });\r\n\r\n      function AddDoc(data) {\r\n   " +
                        "       var json = JSON.parse(data);\r\n          //ADD to GUI\r\n          if (!json.Er" +
                        "ror) {\r\n              AddtoTable(window.tables[\"docstableos\"], json);\r\n          }" +
                        " else {\r\n              $(\'.verror\').html(\'\');\r\n              if ($(\'#DialogLoader\').p" +
                        "arent().find(\'.ui-dialog-buttonpane .verror\').length > 0) $(\'#DialogLoader\').parent(" +
                        ").find(\'.ui-dialog-buttonpane .verror\').html($(\'#DialogLoader\').parent().find(\'.ui-dia" +
                        "log-buttonpane .verror\').html() + \'<span class=\"rred\">\' + json.Emsg + \'</span>\');\r\n  " +
                        "            else $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane\').prepend(" +
                        "\'<div class=\"verror\" style=\"float: left;\" data-cy=\"errormessage\"><span class=\"rred\">" +
                        "\' + json.Emsg + \'</span><br></div>\');\r\n              return false;\r\n          }\r\n" +
                        "      }\r\n\r\n  </script>\r\n    <style type=\"text/css\">\r\n        #frfileuploados i" +
                        "frame {\r\n            border: none;\r\n            width: 100%;\r\n            height" +
                        ": 150px;\r\n            overflow: hidden;\r\n            \r\n        }\r\n      \r\n      " +
                        "\r\n    </style>\r\n  \r\n   <a class=\"btn\" href=\"");
                __w.Write(LS.General.PathPrefix());
                // to=os travels on the adddoc link, but Form3 does not read to, so the upload form
                // looks the same for every kind of license.
                __w.Write("Software/licenses/LicenseActions.aspx?action=adddoc&to=os&id=");
                __w.Write(int.Parse(Request["id"]));
                __w.Write("\" id=\"addocdos\" title=\"add doc\" rel=\"docstableos\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Docum" +
                        "ent</a>\r\n   <br class=\"clear\"/> <br />\r\n        <table id=\"docstableos\" class=\"" +
                        "configtable\" style=\"width: 100%\">\r\n                <col width=\"2%\" />\r\n           " +
                        "     <col width=\"150\" />\r\n                <col width=\"20%\"/>\r\n                <c" +
                        "ol width=\"2%\" />\r\n            <thead><tr>\r\n                 <th width=\"18\"></th>\r" +
                        "\n                  <th>document</th>\r\n                  <th class=\"dummy\"></th>\r\n" +
                        "                  <th>Comments</th>\r\n                  <th width=\"18\"></th>\r\n    " +
                        "        </tr></thead>\r\n            <tbody>\r\n                ");
                foreach (System.Data.DataRow license in Dtresults.Rows) {
                    __w.Write("          \r\n                <tr>\r\n                    <td><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/file.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td><" +
                            "a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Software/licenses/LicenseActions.aspx?action=getosdocfile&id=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["Doclink"]));
                    __w.Write("\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["Docname"]));
                    __w.Write("</a></td>\r\n                    <td axis=\"LicensesubdocID\" class=\"dummy\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["Doclink"]));
                    __w.Write("</td>\r\n                    <td axis=\"Comments\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["Comments"]));
                    __w.Write("</td>\r\n                    <td style=\"text-align: center;\"><a href=\"#\" rel" +
                            "=\"delosdoc\" class=\"table-action-deletelink\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                " +
                            "</tr>\r\n                ");
                }
                __w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/file.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td></" +
                        "td>\r\n                    <td axis=\"LicensesubdocID\" class=\"dummy\"></td>\r\n          " +
                        "          <td axis=\"Comments\"></td>\r\n                    <td style=\"text-align: " +
                        "center;\"><a href=\"#\" rel=\"delosdoc\" class=\"table-action-deletelink\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr>" +
                        "\r\n            </tbody>\r\n        </table>\r\n\r\n");
                return ;
            }
            // Add SQL license dialog. It removes the dialog content padding and renders Form5 with
            // the group name field.
            if (Request["action"] == "addsqllicense" && !IsPostBack)
 {
                __w.Write("\r\n  \r\n  <script type=\"text/javascript\">\r\n      //$(\".ui-dialog-buttonset\").child" +
                        "ren().first().find(\".ui-button-text\").html(\"Add\");\r\n  </script>\r\n  <style type=" +
                        "\"text/css\">\r\n      #DialogLoader {\r\n        padding: 0px;\r\n      }      \r\n  </" +
                        "style>\r\n\r\n");
                // Controls[6] is Form5.
                parameterContainer.Controls[6].RenderControl(__w);
                __w.Write("\r\n  \r\n   ");
                return ;
            }
            // SQL license detail tab. Its script wires the date pickers, Save, and the type and
            // shared-CAL change handlers through document-level delegation, so they keep working
            // after Form6 is reloaded. The .off calls before the save and shared-CAL handlers stop
            // a second load from binding those two twice.
            if (Request["action"] == "getsqlinfo" && !IsPostBack && Request["id"] != "")
 {
                __w.Write("\r\n<script type=\"text/javascript\">\r\n    \r\n    $(\".datepicker\").datepicker({ dateFo" +
                        "rmat: \'");
                __w.Write(LS.User.Current().JDateFormat);
                __w.Write("\', firstDay: \'");
                __w.Write(LS.User.Current().Firstdayofweek);
                // After a successful save, the script reloads #Form6 from getsqlinfo with the same
                // id. Form6 is the id the form renders with, because it sits directly under the
                // page.
                __w.Write("\' });\r\n\r\n    //save form\r\n    $(document).off(\'click\', \'.savetabSql\');\r\n    " +
                        "$(document).on(\'click\', \'.savetabSql\', function (event) {\r\n        event.preventDe" +
                        "fault();\r\n        var form = $(this).closest(\"form\");\r\n\r\n        //Validate\r\n  " +
                        "      form.validate({\r\n            errorPlacement: function (error, element) {\r" +
                        "\n                //error.appendTo(element.parent().next());\r\n                //ele" +
                        "ment.parent().append(\"<span class=\'rred\'>*</span>\");\r\n\r\n            },\r\n         " +
                        "   invalidHandler: function (e, validator) {\r\n                var errors = valida" +
                        "tor.numberOfInvalids();\r\n                if (errors) {\r\n                    $(this" +
                        ").find(\"div.verror\").remove();\r\n                    $(this).append(\"<div class=\'v" +
                        "error\' style=\'float:left;\'></div>\");\r\n                    var message = \"\";\r\n    " +
                        "               \r\n                    $(validator.errorList).each(function (key" +
                        ", val) {\r\n                        //only add unique errors\r\n                        " +
                        "if (message.indexOf(val.message) == -1) message += \"<span class=\'rred\'>* \" + val." +
                        "message + \"</span><br />\";\r\n                    });\r\n                    $(\"div.v" +
                        "error\").html(message);\r\n                    $(\"div.verror\").show();\r\n            " +
                        "    } else {\r\n                    $(\"div.verror\").hide();\r\n                }\r\n     " +
                        "       }\r\n        });\r\n        var isValid = form.valid();\r\n        if (isValid) {\r\n " +
                        "           $(\"div.verror\").remove();\r\n            // Save Dialog\r\n            $.p" +
                        "ost(\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Software/licenses/LicenseActions.aspx?action=getsqlinfo&id=");
                __w.Write(int.Parse(Request["id"]));
                __w.Write("\", form.serialize(), function (data) {\r\n                data = JSON.parse(data);\r" +
                        "\n                if (!data.Error) {\r\n                    $(\"#savesqltabtext\").html(" +
                        "\"saved\");\r\n                    $(\"#savesqltabtext\").show();\r\n                  " +
                        "  $(\"#savesqltabtext\").fadeToggle(\"slow\", \"linear\");\r\n                    $(\"#" +
                        "Form6\").load(\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Software/licenses/LicenseActions.aspx?action=getsqlinfo&id=");
                __w.Write(int.Parse(Request["id"]));
                // The LicenseTypeSQL change handler recomputes which rows are enabled, using the
                // same rules as __RenderForm6, and relabels the term fields. A change to either
                // set of rules needs the matching change in the other. For example, picking "5"
                // enables the expiration date and the per-term price, disables the term count, and
                // labels the price "Price / Month:".
                __w.Write("\");\r\n                } else {\r\n                    CustomAlert(data.Emsg, \"" +
                        "\", \"error\");\r\n                }\r\n            });\r\n        }\r\n        \r\n    });\r" +
                        "\n    \r\n    $(document).on(\'change\', \'#LicenseTypeSQL\', function() {\r\n        var " +
                        "type = \'\';\r\n        switch($(this).val()) {\r\n        case \'2\':\r\n            type =" +
                        " \'Processor\';\r\n            break;\r\n        case \'3\':\r\n            type = \'Core\';" +
                        "\r\n            break;\r\n        case \'4\':\r\n            type = \'CAL\';\r\n            En" +
                        "ableInput($(\'#SharedCALs\'));\r\n            break;\r\n        case \'5\':\r\n            " +
                        "type = \'Month\';\r\n            EnableInput($(\'#LicenseExpirationSQL\'));\r\n         " +
                        "   DisableInput($(\'#NrOfTerms\'));\r\n            EnableInput($(\'#PricePerTerm\'));\r" +
                        "\n            break;\r\n        default :\r\n            type = \'Server\';\r\n          " +
                        "  DisableInput($(\'#NrOfTerms\'));\r\n            DisableInput($(\'#PricePerTerm\'));\r\n " +
                        "           break;      \r\n        }\r\n        \r\n        if($(this).val() != \'4\') {" +
                        "\r\n            DisableInput($(\'#SharedCALs\'));\r\n        }\r\n        if($(this).val(" +
                        ") != \'5\') {\r\n            DisableInput($(\'#LicenseExpirationSQL\'));\r\n        }\r\n        " +
                        "if($(this).val() != \'1\' && $(this).val() != \'5\') {\r\n            EnableInput($(\'#Nr" +
                        "OfTerms\'));\r\n            EnableInput($(\'#PricePerTerm\'));\r\n        }\r\n        \r\n " +
                        "       if($(this).val() == \'4\' || $(this).val() == \'1\') {\r\n            EnableInput" +
                        "($(\'#PriceperlicenseSQL\'));\r\n        }\r\n        else {\r\n            DisableInput($(" +
                        "\'#PriceperlicenseSQL\'));\r\n        }\r\n\r\n        if(($(this).val() == \'4\' && $(\'#Shar" +
                        "edCALs\').prop(\'checked\')) || $(this).val() == \'1\') {   \r\n            $(\'#lblNrOfTer" +
                        "ms\').html(\'# \' + type + \'s:\');\r\n        }\r\n        else {\r\n            $(\'#lblNrOfT" +
                        "erms\').html(type + \'s per server:\');\r\n        }\r\n        \r\n        $(\'#lblPriceP" +
                        "erTerm\').html(\'Price / \' + type + \':\');\r\n    });\r\n    \r\n    $(document).off(\'chang" +
                        "e\', \'#SharedCALs\');\r\n    $(document).on(\'change\', \'#SharedCALs\', function (event) {" +
                        "\r\n        var nextrow = $(this).parent().parent().next();\r\n\r\n        if ($(this).pr" +
                        "op(\"checked\")) {\r\n            $(\'#lblNrOfTerms\').html(\'# CALs\');\r\n        }\r\n      " +
                        "  else {\r\n            $(\'#lblNrOfTerms\').html(\'CALs per server\');\r\n        }\r\n    }" +
                        ");\r\n    \r\n    function DisableInput(object) {\r\n        object.attr(\'disabled\', \'dis" +
                        "abled\');\r\n        object.parent().parent().addClass(\'disabled\');\r\n    }\r\n    \r\n    " +
                        "function EnableInput(object) {\r\n        object.removeAttr(\'disabled\');\r\n        ob" +
                        "ject.parent().parent().removeClass(\'disabled\');\r\n    }\r\n\r\n</script>\r\n<style type=" +
                        "\"text/css\">\r\n    .disabled {\r\n        font-style: italic;\r\n        color: grey;\r" +
                        "\n    }\r\n\r\n    .tabform input[type=\"date\"],.tabform input[type=\"text\"]{\r\n        wid" +
                        "th: 100%;\r\n    }\r\n    .tabform select {\r\n        width: 100%;\r\n    }\r\n\r\n\r\n</style>\r" +
                        "\n\r\n\r\n\r\n\r\n    ");
                // Controls[7] is Form6.
                parameterContainer.Controls[7].RenderControl(__w);
                __w.Write("\r\n\r\n\r\n    ");
                return ;
            }
            // Documents tab for a SQL license. The add link carries to=sql after the id, the file
            // links use getsqldocfile, and an empty iframe inside #frfileuploadsql is written
            // after the table.
            if (Request["action"] == "getsqldocs" && Request["id"] != "")
 {
                __w.Write("\r\n  <script type=\"text/javascript\">\r\n      window.tables[\"docstablesql\"] = MakeC" +
                        "onfigtablesArray(\"#docstablesql\", \"LicenseActions.aspx\")[\"docstablesql\"];\r\n\r\n      $" +
                        "(document).off(\'click\', \'#addsqldoc\');\r\n      $(document).on(\'click\', \'#addsqldoc" +
                        "\', function (event) {\r\n          event.preventDefault();\r\n          StandardDialog(" +
                        "$(\"#addsqldoc\").attr(\"href\"), \"Upload file\", AddDoc);\r\n      });\r\n\r\n      function A" +
                        "ddDoc(data) {\r\n          var json = JSON.parse(data);\r\n          //ADD to GUI\r\n    " +
                        "      if (!json.Error) {\r\n              AddtoTable(window.tables[\"docstablesql\"], " +
                        "json);\r\n          } else {\r\n              $(\'.verror\').html(\'\');\r\n              if " +
                        "($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').length > 0) $(\'#Dialo" +
                        "gLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').html($(\'#DialogLoader\').paren" +
                        "t().find(\'.ui-dialog-buttonpane .verror\').html() + \'<span class=\"rred\">\' + json.Emsg + " +
                        "\'</span>\');\r\n              else $(\'#DialogLoader\').parent().find(\'.ui-dialog-button" +
                        "pane\').prepend(\'<div class=\"verror\" style=\"float: left;\" data-cy=\"errormessage\"><span c" +
                        "lass=\"rred\">\' + json.Emsg + \'</span><br></div>\');\r\n              return false;\r\n    " +
                        "      }\r\n      }\r\n\r\n  </script>\r\n    <style type=\"text/css\">\r\n        #frfileu" +
                        "ploadsql iframe {\r\n            border: none;\r\n            width: 100%;\r\n          " +
                        "  height: 150px;\r\n            overflow: hidden;\r\n        }\r\n    </style>\r\n  " +
                        "\r\n   <a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Software/licenses/LicenseActions.aspx?action=adddoc&id=");
                __w.Write(int.Parse(Request["id"]));
                // to=sql is appended after the id. As with the other document tabs, the upload
                // form itself is unaffected by it.
                __w.Write("&to=sql\" id=\"addsqldoc\" title=\"add doc\" class=\"btn\" rel=\"docstablesql\"><img src=\"" +
                        "");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add docum" +
                        "ent</a>\r\n    <br class=\"clear\" /><br />\r\n        <table id=\"docstablesql\" class=" +
                        "\"configtable\" style=\"width: 100%\">\r\n                <col width=\"2%\" />\r\n         " +
                        "       <col width=\"150\" />\r\n                <col width=\"20%\"/>\r\n                <" +
                        "col width=\"2%\" />\r\n            <thead><tr>\r\n                 <th width=\"18\"></th>" +
                        "\r\n                  <th>Document</th>\r\n                  <th class=\"dummy\"></th>" +
                        "\r\n                  <th>Comments</th>\r\n                  <th width=\"18\"></th>\r\n    " +
                        "                \r\n            </tr></thead>\r\n            <tbody>\r\n                " +
                        "");
                foreach (System.Data.DataRow license in Dtresults.Rows) {
                    __w.Write("          \r\n                <tr>\r\n                    <td><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/file.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td><" +
                            "a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Software/licenses/LicenseActions.aspx?action=getsqldocfile&id=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["Doclink"]));
                    __w.Write("\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["Docname"]));
                    __w.Write("</a></td>\r\n                    <td axis=\"LicensedocID\" class=\"dummy\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["Doclink"]));
                    __w.Write("</td>\r\n                    <td axis=\"Comments\">");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(license["Comments"]));
                    __w.Write("</td>\r\n                    <td style=\"text-align: center;\"><a href=\"#\" rel" +
                            "=\"delsqldoc\" class=\"table-action-deletelink\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                " +
                            "</tr>\r\n                ");
                }
                __w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/file.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td></" +
                        "td>\r\n                    <td axis=\"LicensedocID\" class=\"dummy\"></td>\r\n              " +
                        "      <td axis=\"Comments\"></td>\r\n                    <td style=\"text-align: center" +
                        ";\"><a href=\"#\" rel=\"delsqldoc\" class=\"table-action-deletelink\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr" +
                        ">\r\n                  \r\n\r\n            </tbody>\r\n        </table>\r\n\r\n<div id=" +
                        "\"frfileuploadsql\">\r\n<iframe></iframe>\r\n</div>\r\n  \r\n\r\n");
                return ;
            }
            // Orders tab for a SQL license. The license's type, read again from tblSqlLicenses,
            // decides which add links appear and which unit the second table's headers show.
            // Dtresults rows are split between a server-order table and a unit-order table by
            // their ServerOrder column.
            if (Request["action"] == "getsqlorders" && Request["id"] != "")
 {
                __w.Write("\r\n  <script type=\"text/javascript\">\r\n\r\n      window.tables[\"sqlorderstable\"] = M" +
                        "akeConfigtablesArray(\"#sqlorderstable\", \"LicenseActions.aspx\")[\"sqlorderstable\"];" +
                        "\r\n      window.tables[\"sqlserverorderstable\"] = MakeConfigtablesArray(\"#sqlserveror" +
                        "derstable\", \"LicenseActions.aspx\")[\"sqlserverorderstable\"];\r\n\r\n  </script>\r\n " +
                        " \r\n  ");
                // This lookup needs an existing tblSqlLicenses row for the id, because Rows[0]
                // throws on an empty result.
                string sqltype = DB.ExecuteDataset("SELECT LicenseType FROM tblSqlLicenses WHERE LicenseID=@id", DB.NewDBParameter("@id",Request["id"])).Rows[0][0].ToString();
                // Decides which add links appear. Type "1" gets only the server order link, "4"
                // gets both links, and any other type gets only the unit order link.
                if (sqltype != "1")
 {
                    __w.Write("<a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    // to=sql makes Form2 read this license's type for its unit labels.
                    __w.Write("Software/licenses/LicenseActions.aspx?action=addorder&to=sql&id=");
                    __w.Write(int.Parse(Request["id"]));
                    __w.Write("\"title=\"add order\" class=\"AddForm btn\" rel=\"sqlorderstable\" style=\"margin-" +
                            "right: 10px;\"><img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add o" +
                            "rder</a>");
                }
                if (sqltype == "1" || sqltype == "4")
 {
                    __w.Write("<a href=\"");
                    __w.Write(LS.General.PathPrefix());
                    // to=sql together with type=server makes Form2 use server wording for both of
                    // its labels.
                    __w.Write("Software/licenses/LicenseActions.aspx?action=addorder&to=sql&type=server&id=");
                    __w.Write(int.Parse(Request["id"]));
                    __w.Write("\" title=\"add order\" class=\"AddForm btn\" rel=\"sqlserverorderstable\"><img src=" +
                            "\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add ser" +
                            "ver order</a>");
                }
                // The server-order table is written first and the unit-order table second. The
                // script above registers both with MakeConfigtablesArray under their ids.
                __w.Write("\r\n      \r\n        <br class=\"clear\" />\r\n        <br/>\r\n\r\n        <table " +
                        "id=\"sqlserverorderstable\" class=\"configtable\">\r\n                <col width=\"1" +
                        "6\" />\r\n\r\n                <col width=\"50\" />\r\n                <col width=\"50\" />\r" +
                        "\n                <col width=\"50\" />\r\n                <col width=\"50\" />\r\n        " +
                        "        <col width=\"50\" />\r\n\r\n                <col width=\"16\" />\r\n            <" +
                        "thead><tr>\r\n                  <th width=\"16\"></th>\r\n                  <th class=\"dum" +
                        "my\"></th>\r\n                  <th>Order date</th>\r\n                  <th>#Servers</" +
                        "th>\r\n                  <th>Price/Server (");
                __w.Write(System.Web.HttpUtility.HtmlEncode(currentsymbol));
                __w.Write(")</th>\r\n                  <th>Order nr</th>\r\n                  <th>Comments</th" +
                        ">\r\n                  <th class=\"dummy\"></th>\r\n                  <th width=\"16\"></th>\r" +
                        "\n                    \r\n            </tr></thead>\r\n            <tbody>\r\n             " +
                        "   ");
                // Only rows whose ServerOrder parses to true go here, with 1 in the dummy-classed
                // serverorder cell. The second loop takes the rest, writing 0. Each row therefore
                // lands in exactly one table, as long as ServerOrder holds boolean text; a DBNull
                // value throws FormatException.
                foreach (System.Data.DataRow license in Dtresults.Rows)
 {
                    if (bool.Parse(license["ServerOrder"].ToString()))
 {
                        __w.Write("         \r\n                <tr>\r\n                    <td><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/page_edit.png\" width=\"16\" height=\"16\"></td>\r\n                 " +
                                "   <td class=\"dummy\" axis=\"serverorder\">1</td>\r\n                    <td ax" +
                                "is=\"Orderdate\" class=\"date\">");
                        __w.Write(LicenseActions.FormatDateTime(license["Orderdate"].ToString()));
                        __w.Write("</td>\r\n                    <td axis=\"Nrlicenses\" class=\"digits\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(license["Nrlicenses"]));
                        __w.Write("</td>\r\n                    <td axis=\"Priceperlicense\" class=\"tempCurre" +
                                "ncy\">");
                        __w.Write(FormatCurrency(license["Priceperlicense"].ToString(),currentsymbol));
                        __w.Write("</td>\r\n                    <td axis=\"Ordernumber\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(license["Ordernumber"]));
                        __w.Write("</td>\r\n                    <td axis=\"Comments\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(license["Comments"]));
                        __w.Write("</td>\r\n                    <td class=\"dummy\" axis=\"Licenseorderid\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(license["Licenseorderid"]));
                        __w.Write("</td>\r\n                    <td style=\"text-align: center;\"><a href=\"#\" r" +
                                "el=\"delsqlorder\" class=\"table-action-deletelink\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n              " +
                                "  </tr>\r\n                  ");
                    }
                }
                __w.Write("  \r\n                <tr class=\"dummy\">\r\n                    <td><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/page_edit.png\" width=\"16\" height=\"16\"></td>\r\n                    <td" +
                        " class=\"dummy\" axis=\"serverorder\"></td>\r\n                    <td axis=\"Orderdate\" " +
                        "class=\"date\"></td>\r\n                    <td axis=\"Nrlicenses\" class=\"digits\"></t" +
                        "d>\r\n                    <td axis=\"Priceperlicense\" class=\"tempCurrency\"></td>\r\n" +
                        "                    <td axis=\"Ordernumber\"></td>\r\n                    <td axis=" +
                        "\"Comments\"></td>\r\n                    <td class=\"dummy\" axis=\"Licenseorderid\"" +
                        "></td>\r\n                    <td style=\"text-align: center;\"><a href=\"#\" rel=\"de" +
                        "lsqlorder\" class=\"table-action-deletelink\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/delete16.png\" /></a></td>\r\n                </tr>\r\n                  \r\n" +
                        "\r\n            </tbody>\r\n        </table>\r\n        \r\n        <br class=\"clear\"" +
                        " />\r\n        <br/>\r\n        \r\n        <table id=\"sqlorderstable\" class=\"configtab" +
                        "le\">\r\n                <col width=\"16\" />\r\n\r\n                <col width=\"50\" />" +
                        "\r\n                <col width=\"50\" />\r\n                <col width=\"50\" />\r\n     " +
                        "           <col width=\"50\" />\r\n                <col width=\"50\" />\r\n\r\n           " +
                        "     <col width=\"16\" />\r\n            <thead><tr>\r\n                  <th width=" +
                        "\"16\"></th>\r\n                  <th class=\"dummy\"></th>\r\n                  <th>Ord" +
                        "er date</th>\r\n                  <th>\r\n                      ");
                // Chooses the quantity header by type: 2 gives #Processors, 3 #Cores, 4 #CALs, 5
                // #Months, and anything else #Developers. The price header below follows the same
                // mapping, so type "4" gives Price/CAL.
                switch (sqltype) {
                    case "2":
                        __w.Write("#Processors");
                        break;
                    case "3":
                        __w.Write("#Cores");
                        break;
                    case "4":
                        __w.Write("#CALs");
                        break;
                    case "5":
                        __w.Write("#Months");
                        break;
                    default:
                        __w.Write("#Developers");
                        break;
                }
                __w.Write("\r\n                  </th>\r\n                  <th>Price/");
                switch (sqltype) {
                    case "2":
                        __w.Write("processor");
                        break;
                    case "3":
                        __w.Write("core");
                        break;
                    case "4":
                        __w.Write("CAL");
                        break;
                    case "5":
                        __w.Write("month");
                        break;
                    default:
                        __w.Write("developer");
                        break;
                }
                __w.Write("\r\n                   (");
                __w.Write(System.Web.HttpUtility.HtmlEncode(currentsymbol));
                __w.Write(")</th>\r\n                  <th>Order nr</th>\r\n                  <th>Comments</" +
                        "th>\r\n                  <th class=\"dummy\"></th>\r\n                  <th width=\"1" +
                        "6\"></th>\r\n                    \r\n            </tr></thead>\r\n            <tbody>\r" +
                        "\n                ");
                foreach (System.Data.DataRow license in Dtresults.Rows)
 {
                    // Takes the rows the server table skipped and marks them with 0 in the
                    // serverorder cell.
                    if (!bool.Parse(license["ServerOrder"].ToString()))
 {
                        __w.Write("      \r\n                <tr>\r\n                    <td><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/page_edit.png\" width=\"16\" height=\"16\"></td>\r\n                 " +
                                "   <td class=\"dummy\" axis=\"serverorder\">0</td>\r\n                    <td ax" +
                                "is=\"Orderdate\" class=\"date\">");
                        __w.Write(LicenseActions.FormatDateTime(license["Orderdate"].ToString()));
                        __w.Write("</td>\r\n                    <td axis=\"Nrlicenses\" class=\"digits\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(license["Nrlicenses"]));
                        __w.Write("</td>\r\n                    <td axis=\"Priceperlicense\" class=\"tempCurre" +
                                "ncy\">");
                        __w.Write(FormatCurrency(license["Priceperlicense"].ToString(),currentsymbol));
                        __w.Write("</td>\r\n                    <td axis=\"Ordernumber\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(license["Ordernumber"]));
                        __w.Write("</td>\r\n                    <td axis=\"Comments\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(license["Comments"]));
                        __w.Write("</td>\r\n                    <td class=\"dummy\" axis=\"Licenseorderid\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(license["Licenseorderid"]));
                        __w.Write("</td>\r\n                    <td style=\"text-align: center;\"><a href=\"#\" r" +
                                "el=\"delsqlorder\" class=\"table-action-deletelink\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n              " +
                                "  </tr>\r\n                ");
                    }
                }
                __w.Write("\r\n                  \r\n                <tr class=\"dummy\">\r\n                " +
                        "    <td><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/page_edit.png\" width=\"16\" height=\"16\"></td>\r\n                    <td" +
                        " class=\"dummy\" axis=\"serverorder\"></td>\r\n                    <td axis=\"Orderdate\" " +
                        "class=\"date\"></td>\r\n                    <td axis=\"Nrlicenses\" class=\"digits\"></t" +
                        "d>\r\n                    <td axis=\"Priceperlicense\" class=\"tempCurrency\"></td>\r\n" +
                        "                    <td axis=\"Ordernumber\"></td>\r\n                    <td axis=" +
                        "\"Comments\"></td>\r\n                    <td class=\"dummy\" axis=\"Licenseorderid\"" +
                        "></td>\r\n                    <td style=\"text-align: center;\"><a href=\"#\" rel=\"de" +
                        "lsqlorder\" class=\"table-action-deletelink\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr>" +
                        "\r\n                  \r\n\r\n            </tbody>\r\n        </table>\r\n\r\n");
                return ;
            }
            // SQL servers tab. It writes an Add server link to the addsqlserver dialog, then one
            // row per assigned server with its name, its SubServerID in a dummy-classed cell and
            // its asset name, followed by the dummy-classed row.
            if (Request["action"] == "getsqlservers" && Request["id"] != "")
 {
                __w.Write("\r\n  <script type=\"text/javascript\">\r\n\r\n      window.tables[\"editsservers\"] = Mak" +
                        "eConfigtablesArray(\"#editsservers\", \"LicenseActions.aspx\")[\"editsservers\"];\r\n\r\n  </" +
                        "script>\r\n  <style type=\"text/css\">\r\n      .ui-dialog .ui-dialog-content {\r\n     " +
                        "     overflow: hidden;\r\n      }\r\n      \r\n  </style>\r\n\r\n   <a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Software/licenses/LicenseActions.aspx?action=addsqlserver&id=");
                __w.Write(int.Parse(Request["id"]));
                __w.Write("\" title=\"add server\" class=\"AddForm btn\" rel=\"editsservers\"><img width=\"10\" he" +
                        "ight=\"10\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/plus.png\" style=\"padding-top:2px\"/>&nbsp;Add server</a>\r\n   <img class=" +
                        "\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1<b>It is possible to use wi" +
                        "ldcards in order to automatically select a complete group of servers. As an exa" +
                        "mple, if you want all \'SQL Express\' editions independent of their release year" +
                        " you could input \'%express%\' for the server name and \'%%\' as assetname in order" +
                        " to select all assets.\"/>\r\n   <br class=\"clear\" />\r\n   <br/>\r\n        <table i" +
                        "d=\"editsservers\" class=\"configtable\" width=\"500\">\r\n                <col width=" +
                        "\"16\" />\r\n                <col width=\"200\" />\r\n\r\n                <col width=\"150" +
                        "\" />\r\n                <col width=\"16\" />\r\n\r\n            <thead><tr>\r\n          " +
                        "        <th width=\"16\" style=\"width: 16px;\"></th>\r\n                  <th>Name</th" +
                        ">\r\n                  <th class=\"dummy\"></th>\r\n                  <th>Asset</th>\r\n    " +
                        "              <th width=\"16\" style=\"width: 16px;\"></th>\r\n            \r\n           " +
                        " </tr>\r\n            </thead>\r\n            <tbody>\r\n                ");
                if (Dtresults.Rows.Count > 0) {
                    foreach (System.Data.DataRow license in Dtresults.Rows) {
                        __w.Write("          \r\n                <tr>\r\n                    <td style=\"wid" +
                                "th: 16px;\"><img src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/sqlserver16.png\" width=\"16\" height=\"16\"/></td>\r\n                " +
                                "    <td axis=\"Name\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(license["Name"]));
                        __w.Write("</td>\r\n                    <td axis=\"SubServerID\" class=\"dummy\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(license["SubServerID"]));
                        __w.Write("</td>\r\n                    <td axis=\"AssetName\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(license["AssetName"]));
                        __w.Write("</td>\r\n                    <td style=\"text-align: center;width: 16px;\"><" +
                                "a href=\"#\" rel=\"delsqlserver\" class=\"table-action-deletelink\"><img src=\"" +
                                "");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n              " +
                                "  </tr>\r\n                  ");
                    }
                }
                // This row is written after any data rows, with fixed text in its cells and the
                // class dummy. It appears whether or not Dtresults has rows.
                __w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td style=\"width: 16" +
                        "px;\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/sqlserver16.png\" width=\"16\" height=\"16\"/></td>\r\n                    <" +
                        "td axis=\"Name\">gfhgfhfghgfh</td>\r\n                    <td axis=\"SubServerID\" class=" +
                        "\"dummy\">fghfghfghfgh</td>\r\n                    <td axis=\"AssetName\">fghfghfghfgh</td" +
                        ">\r\n                    <td style=\"text-align: center;width: 16px;\"><a href=\"#\" re" +
                        "l=\"delsqlserver\" class=\"table-action-deletelink\"><img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr>" +
                        "\r\n\r\n            </tbody>\r\n        </table>\r\n\r\n     \r\n\r\n");
                return ;
            }
            // Add SQL server dialog. It builds a server-side DataTables list fed by
            // getsqllicenseslist for this id. Clicking a row toggles its selection, and the
            // data-rowid values of all selected rows are stored as JSON in Form7's hidden selected
            // input.
            if (Request["action"] == "addsqlserver" && !IsPostBack)
 {
                __w.Write("\r\n  \r\n  <script type=\"text/javascript\">\r\n      \r\n      $(\".ui-dialog-buttonse" +
                        "t\").children().first().addClass(\"ui-state-disabled\");\r\n      $(\".ui-dialog-butto" +
                        "nset\").children().first(\"button\").attr(\"disabled\", \"disabled\");\r\n\r\n      $(\".ui-dial" +
                        "og-buttonset\").children().first().find(\".ui-button-text\").html(\"Add\");\r\n      \r\n   " +
                        "  \r\n      var table = $(\'#addsqlservertable\').dataTable({\r\n          \"bSortCellsT" +
                        "op\": true,\r\n          \"bProcessing\": true,\r\n          \"bServerSide\": true,\r\n     " +
                        "     \"sAjaxSource\": \"LicenseActions.aspx?action=getsqllicenseslist&id=");
                __w.Write(int.Parse(Request["id"]));
                // Typing in any search box filters that column and unticks the check-all box, so
                // check-all never stays ticked for a filter it was not applied to.
                __w.Write("\",\r\n          \"bScrollInfinite\": true,\r\n          \"bScrollCollapse\": true,\r\n " +
                        "         \"width\": 375,\r\n          \"bAutoWidth\": false, //speed boost\r\n          " +
                        "\"bDeferRender\": true, //speed boost\r\n          //\"bStateSave\": true, //cookie for " +
                        "saving state\r\n          \"sScrollY\": $(\"#tblserverwrap\").height()-55,\r\n          \"i" +
                        "DisplayLength\": 80,\r\n          \"fnInfoCallback\": function (oSettings, iStart, iEnd" +
                        ", iMax, iTotal, sPre) {\r\n              window.itotal = iTotal;\r\n              $(\"#ui" +
                        "-dialog-title-DialogLoader\").html(\"Add servers (\" + iTotal + \")\");\r\n\r\n             " +
                        " return \"Results: \" + iTotal;\r\n          },\r\n          \"fnInitComplete\": function(" +
                        "oSettings, json) {\r\n             \r\n              \r\n              $(document).off(\'cl" +
                        "ick\', \'#addsqlservertable.selecttable tbody tr\');\r\n              $(document).on(\'click" +
                        "\', \'#addsqlservertable.selecttable tbody tr\', function (event) {\r\n                 " +
                        " if ($(this).children(\":first\").hasClass(\"dataTables_empty\")) return false;\r\n         " +
                        "         if (!$(this).hasClass(\"selectedrow\")) {\r\n                      $(this).add" +
                        "Class(\"selectedrow\");\r\n                      $(this).find(\'.chksqlserv\').prop(\'chec" +
                        "ked\', true);\r\n                  }\r\n                  else {\r\n                     " +
                        " $(this).removeClass(\"selectedrow\");\r\n                      $(this).find(\'.chksqls" +
                        "erv\').prop(\'checked\', false);\r\n                  }\r\n                  //put select" +
                        "ed items in array\r\n                  var selectedrows = new Array();\r\n              " +
                        "    $(\"#addsqlservertable tr.selectedrow\").each(function (key, value) {\r\n            " +
                        "          selectedrows.push($(this).find(\'.chksqlserv\').attr(\'data-rowid\'));\r\n     " +
                        "             });\r\n                  $(\"#selected\").attr(\"value\", JSON.stringify(sel" +
                        "ectedrows));\r\n                \r\n\r\n                  $(\".ui-dialog-buttonset\").children" +
                        "().first().find(\".ui-button-text\").html(\"Add (\" + selectedrows.length + \")\");\r\n      " +
                        "            if (selectedrows.length > 0) {\r\n                      $(\".ui-dialog-but" +
                        "tonset\").children().first().removeClass(\"ui-state-disabled\");\r\n                   " +
                        "   $(\".ui-dialog-buttonset\").children().first(\"button\").removeAttr(\"disabled\");\r\n   " +
                        "               }\r\n                  else {\r\n                      $(\".ui-dialog-bu" +
                        "ttonset\").children().first().addClass(\"ui-state-disabled\");\r\n                      $(" +
                        "\".ui-dialog-buttonset\").children().first(\"button\").attr(\"disabled\", \"disabled\");\r\n    " +
                        "              }\r\n          \r\n              });\r\n              \r\n              $(do" +
                        "cument).on(\'click\', \'#chkallsqlserv\', function () {\r\n                  if ($(this)" +
                        ".prop(\'checked\')) {\r\n                      $(\'#addsqlservertable.selecttable tbody t" +
                        "r\').each(function () {\r\n                          if (!$(this).hasClass(\'selectedrow\')" +
                        ") $(this).trigger(\'click\');\r\n                      });\r\n                  }\r\n      " +
                        "            else {\r\n                      $(\'#addsqlservertable.selecttable tbody" +
                        " tr\').each(function () {\r\n                          if ($(this).hasClass(\'selectedr" +
                        "ow\')) $(this).trigger(\'click\');\r\n                      });\r\n                  }\r" +
                        "\n              });\r\n          },\r\n          \"aoColumns\": [\r\n              { \"sWidth\"" +
                        ": \"20px\" },\r\n              { \"sWidth\": \"100px\" },\r\n              { \"sWidth\": \"150p" +
                        "x\" },\r\n              { \"sWidth\": \"100px\" },\r\n              { \"sWidth\": \"5px\",sClass" +
                        ": \"alignCenter\"}\r\n          ]\r\n   \r\n          \r\n          \r\n      });\r\n      $(doc" +
                        "ument).on(\'keyup\', \'.colsearch\', function (parameters) {\r\n          table.fnFilte" +
                        "r(this.value, $(this).parent().index());\r\n          $(\'#chkallsqlserv\').prop(\'check" +
                        "ed\', false);\r\n      });\r\n\r\n  </script>\r\n  <style type=\"text/css\">\r\n      .dataTa" +
                        "bles_filter {\r\n          display: none;\r\n      }\r\n      #DialogLoader {\r\n        " +
                        "  padding: 0px;\r\n        \r\n      }\r\n      #addsofttable td {\r\n          overflow:" +
                        " hidden;\r\n          white-space: nowrap;\r\n          text-overflow: ellipsis;\r\n    " +
                        "  }\r\n      #addsofttable {\r\n          table-layout: fixed;\r\n           \r\n      }" +
                        "\r\n       .alignCenter { text-align: center; }\r\n\r\n      \r\n  </style>\r\n\r\n  \r\n\r\n");
                // Controls[8] is Form7, written before the server table.
                parameterContainer.Controls[8].RenderControl(__w);
                __w.Write("\r\n    <div id=\"tblserverwrap\" style=\"height: 400px; width: 700px;\">\r\n    <table" +
                        " id=\"addsqlservertable\" class=\"selecttable\">\r\n    <thead>\r\n\r\n        <tr>\r\n     " +
                        "       <th>&nbsp;</th>\r\n            <th>Name</th>\r\n            <th>Edition</th>\r\n " +
                        "           <th>Asset</th>\r\n            <th></th>\r\n        </tr>\r\n        <tr>\r\n " +
                        "           <th><input style=\"text-align: left; float: left;\" type=\"checkbox\" id=\"ch" +
                        "kallsqlserv\" style=\"width: 100%\"/></th>\r\n            <th><input type=\"text\" id=\"Te" +
                        "xt8\" class=\"colsearch\" data-testid=\"input-colsearch-text8\" style=\"width: 100%\"/></th" +
                        ">\r\n            <th><input type=\"text\" id=\"Text9\" class=\"colsearch\" data-testid=\"in" +
                        "put-colsearch-text9\" style=\"width: 100%\"/></th>\r\n            <th><input type=\"text" +
                        "\" id=\"Text10\" class=\"colsearch\" data-testid=\"input-colsearch-text10\" style=\"width: " +
                        "100%\"/></th>\r\n            <th></th>\r\n        </tr>\r\n    </thead>\r\n    <tbody>\r\n\r\n\r" +
                        "\n\r\n       </tbody>\r\n       </table>\r\n       </div>\r\n        <input type=\"hidde" +
                        "n\" autofocus=\"true\" />\r\n  \r\n   ");
            }
        }
        
        /// <summary>
        /// Builds the control tree before anything else runs on the instance, then attaches the
        /// shared file dependencies and turns request validation off for this page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // The list built once by the constructor is reused here for every instance.
            this.AddWrappedFileDependencies(global::ASP.software_licenses_licenseactions_aspx.@__fileDependencies);
            // With request validation disabled, posted and query values that contain markup-like
            // text are not rejected by the framework before the page reads them.
            this.ValidateRequestMode = System.Web.UI.ValidateRequestMode.@Disabled;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 904932930;
        }
        
        /// <summary>
        /// Passes the request to the base page pipeline, which runs FrameworkInitialize and then
        /// the render methods above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
