/*
 * Serves the HTML fragments of the license-tracking screens from one page, choosing what to write
 * from the action query value. The constructor records the page's file dependencies once per
 * application domain. FrameworkInitialize then builds nine forms as page children, and their
 * render methods fill fields from the inherited Dtresults, Licensetypes and currentsymbol. At
 * render time __Render__control1 sets no-cache headers and tests the action values in a fixed
 * order. It writes the matching script, style and table markup, renders at most one form by child
 * index, and returns. The inline scripts post edits to this page's own action URLs and reload
 * fragments from them.
 */
namespace ASP {
    
    
    /// <summary>
    /// Page handler for ~/Software/licenses/LicenseActions.aspx. It inherits the members it renders
    /// from configuration_LicenseTracking_LicenseActions: Dtresults, Licensetypes, currentsymbol,
    /// FormatCurrency and the form fields frmlicense, Form1 to Form7 and frmos. It adds only
    /// control building and rendering. Implementing IHttpHandler lets the runtime hand each request
    /// straight to ProcessRequest.
    /// </summary>
    public class software_licenses_licenseactions_aspx : global::configuration_LicenseTracking_LicenseActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true during the first constructor call, so later instances skip rebuilding the
        /// dependency list. Being static, it is shared by every instance of this page type in the
        /// application domain.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency object built from the markup file and its code file.
        /// FrameworkInitialize passes it to AddWrappedFileDependencies on every instance, so each
        /// page instance is tied to both files.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// On every instance, sets the page's own virtual path. On the first instance only, it
        /// builds a two-entry dependency list and stores its wrapped form in the static field. The
        /// field is assigned before the flag is set to true, so the flag is never true while the
        /// field is still unset within this sequence.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public software_licenses_licenseactions_aspx() {
            string[] dependencies;
            // The app-relative path belongs to the instance rather than to the shared state, so it
            // is set before the static check and regardless of its outcome.
            base.AppRelativeVirtualPath = "~/Software/licenses/LicenseActions.aspx";
            // After the first instance has run, this test is false and the constructor does
            // nothing beyond setting the path.
            if ((global::ASP.software_licenses_licenseactions_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Software/licenses/LicenseActions.aspx";
                dependencies[1] = "~/Software/licenses/LicenseActions.aspx.cs";
                // GetWrappedFileDependencies turns the two virtual paths, the .aspx file and then
                // its .aspx.cs file, into the object that FrameworkInitialize later attaches to
                // each instance.
                global::ASP.software_licenses_licenseactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.software_licenses_licenseactions_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the form for the general license fields. The if (false) branch never runs, so the
        /// control always comes from new. The instance is stored in the inherited frmlicense field
        /// before its ID, class and render delegate are set, so anything that later reads
        /// frmlicense gets this same object.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmlicense() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            // Assigning the field first makes the form reachable through frmlicense as well as
            // through its position among the page's children.
            this.frmlicense = @__ctrl;
            @__ctrl.ID = "frmlicense";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "tabform");
            // The render delegate replaces normal child rendering, so the form's inner HTML comes
            // entirely from __Renderfrmlicense. The form has no parsed children of its own.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderfrmlicense));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the editable fields of one license from the first row of Dtresults: price, type,
        /// type comments, contract flag, expiration, contact, owner and comments. Every field reads
        /// Rows[0], so Dtresults must hold at least one row when this form renders; otherwise the
        /// first read throws IndexOutOfRangeException. Input names equal the column names, so the
        /// serialized save post carries keys such as Priceperlicense and LicenseType.
        /// </summary>
        private void @__Renderfrmlicense(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <table>\r\n            <thead>\r\n                <tr>\r\n                    <th" +
                    "></th>\r\n                    <th></th>\r\n                    \r\n                </tr>\r\n\r\n       " +
                    "     </thead>\r\n            <tbody>\r\n            <tr>\r\n                <td width=\"160\">P" +
                    "rice per license: </td>\r\n              <td><input class=\"required tempCurrency" +
                    " stylish\" type=\"text\" id=\"Priceperlicense\" name=\"Priceperlicense\" style=\"width:100" +
                    "px\" value=\"");
            // The stored price goes through the inherited FormatCurrency with the current symbol,
            // and the result fills the value attribute. The symbol itself follows the input,
            // HtmlEncoded, as a visible suffix.
            @__w.Write(this.FormatCurrency(this.Dtresults.Rows[0]["Priceperlicense"].ToString(), this.currentsymbol));
            @__w.Write("\" />\r\n              ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.currentsymbol));
            @__w.Write("</td>\r\n             \r\n            </tr>\r\n            <tr>\r\n                <td>Lic" +
                    "ense type: </td>\r\n                <td>\r\n                    <select id=\"LicenseType" +
                    "\" name=\"LicenseType\">\r\n                    ");
            // Writes one option per row of Licensetypes. The value comes from the LicenseType
            // column and the text from LicenseTypeName, both HtmlEncoded. An empty Licensetypes
            // table yields a select with no options.
            foreach (System.Data.DataRow type in this.Licensetypes.Rows) {
                @__w.Write("\r\n                        <option value=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(type["LicenseType"]));
                @__w.Write("\" \r\n                            ");
                // Marks as selected the option whose type text equals the license's stored type
                // text. If no row matches, no option carries selected, and the browser shows the
                // first option.
                if ((this.Dtresults.Rows[0]["LicenseType"].ToString() == type["LicenseType"].ToString())) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">\r\n                            ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(type["LicenseTypeName"]));
                @__w.Write("</option>\r\n  \r\n                    ");
            }
            // The textarea body is the HtmlEncoded LicenseTypeComments value written directly
            // between the tags, so line breaks in the stored text appear as typed.
            @__w.Write("\r\n                    </select>\r\n                </td>\r\n              \r\n            </" +
                    "tr>\r\n             <tr>\r\n                <td width=\"160\">License type comment" +
                    "s: </td>\r\n                <td><textarea name=\"LicenseTypeComments\" class=\"stylish\"" +
                    " cols=\"30\" rows=\"3\" id=\"LicenseTypeComments\" style=\"width:320px\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Dtresults.Rows[0]["LicenseTypeComments"]));
            @__w.Write("</textarea></td>\r\n               \r\n            </tr>\r\n            <tr>\r\n           " +
                    "     <td><label for=\"LicenseContract\">License contract: </label></td>\r\n           " +
                    "     <td><input type=\"checkbox\" id=\"LicenseContract\" name=\"LicenseContract\" ");
            // The contract flag is turned into text and passed to bool.Parse. bool.Parse accepts
            // "True" or "False" in any case, which is what a boolean column yields. Any other
            // text, such as the empty string of a DBNull, throws FormatException out of the
            // render.
            if (bool.Parse(this.Dtresults.Rows[0]["LicenseContract"].ToString())) {
                @__w.Write(" checked=\"checked\" ");
            }
            @__w.Write(" /></td>\r\n              \r\n            </tr>\r\n            <tr>\r\n                <td>Li" +
                    "cense expiration: </td>\r\n                <td><input class=\"datepicker stylish\"  t" +
                    "ype=\"text\" id=\"LicenseExpiration\" value=\"");
            // FormatDateTime is called inside a try with an empty catch. If formatting throws,
            // nothing is written and the value attribute stays empty, so the form still renders,
            // with a blank expiration date.
            try {
                @__w.Write(global::LS.CF.LicenseActions.FormatDateTime(this.Dtresults.Rows[0]["LicenseExpiration"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" name=\"LicenseExpiration\" /></td>\r\n                \r\n            </tr>\r\n            <tr>\r\n " +
                    "             <td>License contact: </td>\r\n              <td><input type=\"text\" id" +
                    "=\"LicenseContact\" class=\"stylish\" value=\"");
            // Free-text columns are HtmlEncoded so quotes and angle brackets cannot end the value
            // attribute early. For example, a stored contact of say "hi" is written as say
            // &quot;hi&quot;.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Dtresults.Rows[0]["LicenseContact"]));
            @__w.Write("\" name=\"LicenseContact\" /></td>\r\n            </tr>           \r\n            <tr>\r\n       " +
                    "         <td>License owner: </td>\r\n                <td><input type=\"text\" id=\"Lice" +
                    "nseOwner\" class=\"stylish\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Dtresults.Rows[0]["LicenseOwner"]));
            @__w.Write("\" name=\"LicenseOwner\" /></td>\r\n               \r\n            </tr>\r\n            <tr>\r\n " +
                    "             <td>Comments: </td>\r\n              <td><textarea name=\"Comments\" co" +
                    "ls=\"30\" class=\"stylish\" rows=\"4\" id=\"Comments\" style=\"width:320px\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Dtresults.Rows[0]["Comments"]));
            // The Save button is type=button, so clicking it does not submit the form by itself.
            // The handler written in the getinfo branch finds it through the savetab class and
            // posts the form. The empty savetabtext span is where that handler shows "saved".
            @__w.Write("</textarea></td>\r\n            </tr> \r\n            <tr>\r\n                <td><span cla" +
                    "ss=\"infotext\" id=\"savetabtext\"></span></td>\r\n                <td><input style=\"fl" +
                    "oat: right\" class=\"btn savetab\" type=\"button\" name=\"Save\" value=\"Save\"/></td>\r\n   " +
                    "            \r\n            </tr>\r\n            \r\n            \r\n            \r\n          " +
                    "  \r\n            \r\n\r\n            </tbody>\r\n        </table>\r\n\r\n        \r\n        \r\n    ");
        }
        
        /// <summary>
        /// Builds a form whose only content is a literal hidden input named selected. The
        /// addsoftware branch renders it as page child 1, and that branch's script writes the JSON
        /// list of chosen rows into the input's value. Form4 and Form7 carry the same literal for
        /// their own pickers.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.Form1 = @__ctrl;
            // The form gets no class and no render delegate, so it renders its single literal
            // child the normal way.
            @__ctrl.ID = "Form1";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <input type=\"hidden\" name=\"selected\" id=\"selected\" />\r\n"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the order-entry form with class frmConfigPopup. Its fields depend on the request,
        /// so __RenderForm2 writes them at render time instead of adding them as children.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm2() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.Form2 = @__ctrl;
            @__ctrl.ID = "Form2";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // The delegate means the fields are written per request, after the to and type query
            // values are known.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderForm2));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the new-order fields. The to query value switches between the plain license form
        /// and the SQL license form. For SQL orders, type=server switches to a per-server order.
        /// Labels change with these values, but the input names stay the same (Nrlicenses,
        /// Priceperlicense, Orderdate, Ordernumber, Comments), so one posted shape serves all
        /// cases.
        /// </summary>
        private void @__RenderForm2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n      \r\n      ");
            string type;
            type = "";
            // Only SQL orders read the stored license type. The id query text is passed as the @id
            // value, and the first cell of the first result row is taken, so an id with no
            // matching row throws before the table is written. For any other order the type stays
            // the empty string.
            if ((this.Request["to"] == "sql")) {
                type = LS.DB.ExecuteDataset("SELECT LicenseType FROM tblSqlLicenses WHERE LicenseID=@id", LS.DB.NewDBParameter("@id", this.Request["id"])).Rows[0][0].ToString();
            }
            @__w.Write("\r\n      <table>\r\n          <tr>\r\n              <td>\r\n                  <label># \r\n  " +
                    "                      ");
            // The count label depends on three cases: not SQL gives "Licenses", SQL with
            // type=server gives "Servers", and any other SQL order is labelled by the stored
            // license type.
            if ((this.Request["to"] != "sql")) {
                @__w.Write(" Licenses: ");
            }
            else {
                if ((this.Request["type"] == "server")) {
                    @__w.Write(" Servers: ");
                }
                else {
                    // Maps the SQL license type to the count label: "2" gives Processors, "3"
                    // Cores, "4" CALs, and any other value, including "5", gives Months. For
                    // example, to=sql without type=server and a stored type of "3" writes "#
                    // Cores:".
                    switch (type) {
                        case "2":
                            @__w.Write(" Processors:");
                            break;
                        case "3":
                            @__w.Write(" Cores:");
                            break;
                        case "4":
                            @__w.Write(" CALs:");
                            break;
                        default:
                            @__w.Write(" Months:");
                            break;
                    }
                }
            }
            @__w.Write("\r\n     " +
                    "             </label>\r\n                </td>\r\n              <td><input type=\"" +
                    "text\" class=\"digits\" id=\"Nrlicenses\" name=\"Nrlicenses\" value=\"1\" /></td>\r\n        " +
                    "     \r\n          </tr>\r\n          <tr>\r\n              <td>\r\n                  <l" +
                    "abel>\r\n                      ");
            // The price label follows the same three cases. For SQL per-term orders, the unit
            // comes from the switch below; for example, type "2" writes "Price / processor:".
            if ((this.Request["to"] != "sql")) {
                @__w.Write("License price: ");
            }
            else {
                if ((this.Request["type"] == "server")) {
                    @__w.Write("Price / Server: ");
                }
                else {
                    @__w.Write("Price /\r\n                         ");
                    // Maps the SQL license type to the price unit: "2" processor, "3" core, "4"
                    // CAL, "5" month, and any other value developer.
                    switch (type) {
                        case "2":
                            @__w.Write("processor:");
                            break;
                        case "3":
                            @__w.Write("core:");
                            break;
                        case "4":
                            @__w.Write("CAL:");
                            break;
                        case "5":
                            @__w.Write("month:");
                            break;
                        default:
                            @__w.Write("developer:");
                            break;
                    }
                }
            }
            @__w.Write(" \r\n                  </label>\r\n              </td>\r\n          " +
                    "    <td><input type=\"text\" class=\"tempCurrency required\" id=\"Text1\" name=\"Pricep" +
                    "erlicense\" value=\"0\" /></td>\r\n              <td></td>\r\n          </tr>\r\n      <tr>" +
                    "\r\n              <td><label>Order Date: </label></td>\r\n              <td> <input" +
                    " class=\"datepicker\" type=\"text\" id=\"Orderdate\" name=\"Orderdate\" value=\"");
            // The order date starts at the current time. DateTime.Now.ToString() in the current
            // culture is passed through FormatDateTime, so the date picker opens on today's date.
            @__w.Write(global::LS.CF.LicenseActions.FormatDateTime(System.DateTime.Now.ToString()));
            @__w.Write("\" /></td>\r\n           \r\n          </tr>\r\n          <tr>\r\n              <td> <label" +
                    ">Order number: </label></td>\r\n              <td> <input type=\"text\" id=\"Ordernum" +
                    "ber\" name=\"Ordernumber\" /></td>\r\n             \r\n          </tr>\r\n          <tr>\r" +
                    "\n              <td><label>Comment: </label></td>\r\n              <td>  <input ty" +
                    "pe=\"text\" id=\"Text3\" name=\"Comments\" /></td>\r\n             \r\n          </tr>" +
                    "\r\n          ");
            // The License key row is written only when to is not sql. This matches the order
            // tables: the plain and operating-system order tables show a License key column, and
            // the SQL order tables have none.
            if ((this.Request["to"] != "sql")) {
                @__w.Write("\r\n          <tr>\r\n              <td> <label>License key: </label></td>" +
                        "\r\n              <td>  <input type=\"text\" id=\"Licensekey\" name=\"Licensekey\" /" +
                        "></td>\r\n             \r\n          </tr>\r\n            ");
            }
            @__w.Write("\r\n      </table>\r\n\r\n  ");
        }
        
        /// <summary>
        /// Builds the file picker for document uploads. It is added to Form3 first, so
        /// __RenderForm3 reaches it as Controls[0]. Besides the ID, a name attribute of fileupload
        /// is set through IAttributeAccessor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.FileUpload @__BuildControlfileupload() {
            System.Web.UI.WebControls.FileUpload @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.FileUpload)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.FileUpload))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.FileUpload();
            }
            this.fileupload = @__ctrl;
            // ApplyStyleSheetSkin applies the page's stylesheet theme skin, if any, before the
            // width is set. The explicit 100% width assigned afterwards therefore overrides any
            // width the skin gives.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(100, System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.ID = "fileupload";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "fileupload");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the document-name text box, child 1 of Form3. It carries the nospecialsigns
        /// class, as the group-name input in Form5 does.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControldocname() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.docname = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(100, System.Web.UI.WebControls.UnitType.Percentage);
            // The server ID docname is what the control renders its name from, so posted values
            // for this box arrive under a key derived from it.
            @__ctrl.ID = "docname";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "nospecialsigns");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the document comment text box, child 2 of Form3. It is set up in the same way as
        /// docname: skin first, then full width, ID and the nospecialsigns class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControldoccomment() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.doccomment = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(100, System.Web.UI.WebControls.UnitType.Percentage);
            @__ctrl.ID = "doccomment";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "nospecialsigns");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the server-side Upload button, child 3 of Form3. __RenderForm3 writes it inside a
        /// div with visibility hidden, so it takes up layout space but is not seen.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnOK() {
            System.Web.UI.WebControls.Button @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.btnOK = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnOK";
            // The button text is set here rather than in markup; the btn class added next gives it
            // the same look as the page's other buttons.
            @__ctrl.Text = "Upload";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "btn");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the upload form and adds its four server controls in a fixed order: file picker,
        /// document name, comment, Upload button. __RenderForm3 renders them by position 0 to 3.
        /// Reordering or inserting children here shifts which control lands in each table cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm3() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.Form3 = @__ctrl;
            @__ctrl.ID = "Form3";
            // The form posts with multipart/form-data encoding so that the browser sends the
            // chosen file's bytes with the form. With the default url-encoded encoding, only the
            // file name would be sent.
            @__ctrl.Method = "post";
            @__ctrl.Enctype = "multipart/form-data";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            // Each child is built through its own builder and then added. Because the builder also
            // stores the control in its field, fileupload, docname, doccomment and btnOK point to
            // the same objects that the form holds.
            System.Web.UI.WebControls.FileUpload @__ctrl1 = this.@__BuildControlfileupload();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm @__parser1 = @__ctrl;
            System.Web.UI.WebControls.TextBox @__ctrl2 = this.@__BuildControldocname();
            ((System.Web.UI.IParserAccessor)(@__parser1)).AddParsedSubObject(@__ctrl2);
            System.Web.UI.WebControls.TextBox @__ctrl3 = this.@__BuildControldoccomment();
            ((System.Web.UI.IParserAccessor)(@__parser1)).AddParsedSubObject(@__ctrl3);
            System.Web.UI.WebControls.Button @__ctrl4 = this.@__BuildControlbtnOK();
            ((System.Web.UI.IParserAccessor)(@__parser1)).AddParsedSubObject(@__ctrl4);
            // The render delegate is set after all four children are added, so the delegate's
            // Controls indexes see the full set.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderForm3));
            return @__ctrl;
        }
        
        /// <summary>
        /// Here parameterContainer is Form3 itself, so Controls[n] indexes the four children added
        /// in __BuildControlForm3. The method writes a two-column table of file, name and comment,
        /// then an error span, the hidden button, and a hidden loading indicator.
        /// </summary>
        private void @__RenderForm3(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n     <table width=\"100%\">\r\n         <tr>\r\n             <td>File location: </" +
                    "td>\r\n             <td style=\"text-align: right\">");
            // Controls[0] is the file picker, rendered right-aligned in the first row.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("</td>\r\n           \r\n         </tr>\r\n         <tr>\r\n             <td>Document nam" +
                    "e:</td>\r\n             <td>");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("</td>\r\n         </tr>\r\n         <tr>\r\n             <td>Comment:</td>\r\n        " +
                    "     <td> ");
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("</td>\r\n         </tr>\r\n     </table>\r\n       \r\n        \r\n   <span class=\"rre" +
                    "d\">");
            // The error query value is echoed, HtmlEncoded, into the red span. For example,
            // ?action=adddoc&error=Too%20large shows "Too large" under the fields. With no error
            // value, the span is empty.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["error"]));
            @__w.Write("</span>\r\n   \r\n   <div style=\"visibility: hidden\">\r\n    ");
            // Controls[3] is the Upload button. Rendering it inside the hidden div keeps it in the
            // posted form while leaving it out of sight.
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n    </div>\r\n\r\n\r\n<div style=\"visibility:hidden; text-align: center; vertical-align" +
                    ": central\" id=\"loading\" >\r\n    <img class=\"loadingGif\" src=\"");
            // The loading image path is built from PathPrefix followed by images/loading.gif. The
            // div starts hidden, and the text beneath the image announces the upload.
            @__w.Write(global::LS.General.PathPrefix());
            @__w.Write("images/loading.gif\" width=\"16\" height=\"16\"/>\r\n    <br class=\"clear\"/>\r\n    <s" +
                    "pan>Uploading File to the webserver ...</span>\r\n</div>\r\n ");
        }
        
        /// <summary>
        /// Builds a second copy of the hidden selected input form. The addos branch renders it as
        /// page child 4, and that branch's script fills it with a JSON array of operating-system
        /// names.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm4() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.Form4 = @__ctrl;
            // Like Form1, this form has no render delegate and renders its literal normally.
            @__ctrl.ID = "Form4";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <input type=\"hidden\" name=\"selected\" id=\"selected\" />\r\n"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the operating-system license form with class tabform. Its fields come from
        /// __Renderfrmos, and it sits at page child 5.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmos() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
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
        /// Writes the editable fields of an operating-system license from Dtresults row 0: price,
        /// contact, owner and comments. It shares field names and ids with __Renderfrmlicense
        /// (Priceperlicense, LicenseContact, LicenseOwner, Comments). Only one of the two forms is
        /// written per request.
        /// </summary>
        private void @__Renderfrmos(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <table>\r\n            <thead>\r\n                <tr>\r\n                    <th" +
                    "></th>\r\n                    <th></th>\r\n                  \r\n                </tr>\r\n" +
                    "\r\n            </thead>\r\n            <tbody>\r\n            <tr>\r\n                <td wi" +
                    "dth=\"120\">Price per license: </td>\r\n              <td><input type=\"text\" class=\"r" +
                    "equired tempCurrency stylish\" id=\"Priceperlicense\" name=\"Priceperlicense\" style=\"wid" +
                    "th:100px\"  value=\"");
            // The price is formatted through FormatCurrency with the current symbol, as in the
            // general license form, and the encoded symbol follows the input.
            @__w.Write(this.FormatCurrency(this.Dtresults.Rows[0]["Priceperlicense"].ToString(), this.currentsymbol));
            @__w.Write("\" /> ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.currentsymbol));
            @__w.Write("</td>\r\n             \r\n            </tr>\r\n            <tr>\r\n                <td>Li" +
                    "cense contact: </td>\r\n                <td><input type=\"text\" class=\"stylish\" id=" +
                    "\"LicenseContact\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Dtresults.Rows[0]["LicenseContact"]));
            @__w.Write("\" name=\"LicenseContact\" /></td>\r\n               \r\n            </tr>           \r" +
                    "\n            <tr>\r\n                <td>License owner: </td>\r\n                <t" +
                    "d><input type=\"text\" class=\"stylish\" id=\"LicenseOwner\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Dtresults.Rows[0]["LicenseOwner"]));
            @__w.Write("\" name=\"LicenseOwner\" /></td>\r\n            \r\n            </tr>\r\n            <tr>\r" +
                    "\n              <td>Comments: </td>\r\n              <td><textarea name=\"Comments\"" +
                    " cols=\"30\" class=\"stylish\" rows=\"4\" id=\"Comments\" style=\"width:300px\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Dtresults.Rows[0]["Comments"]));
            // The Save button has class savetabOS. The getosinfo branch binds the click to that
            // class and reports success in the saveostabtext span.
            @__w.Write("</textarea></td>\r\n             \r\n            </tr> \r\n            <tr>\r\n                <" +
                    "td><span class=\"infotext\" id=\"saveostabtext\"></span></td>\r\n                <td><inpu" +
                    "t style=\"float: right\" class=\"savetabOS btn\" type=\"button\" name=\"Save\" value=\"Save\"" +
                    "/></td>\r\n               \r\n            </tr>\r\n            </tbody>\r\n        </tabl" +
                    "e>\r\n\r\n        \r\n      \r\n    ");
        }
        
        /// <summary>
        /// Builds the group-name form used when a new SQL license is added. Its literal input is
        /// named selected, so the posted group name travels under the same key that Form1, Form4
        /// and Form7 use for their selection lists. The addsqllicense branch renders it as page
        /// child 6.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm5() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.Form5 = @__ctrl;
            @__ctrl.ID = "Form5";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"tblsqlwrap\" style=\"height: 25px; width: 250px;\">\r\n        <table " +
                        "id=\"addsqllicensetable\" style=\"margin: 10px;\">\r\n            <tr>\r\n               " +
                        " <td style=\"white-space: nowrap;\"><label>Group name: </label></td>\r\n               " +
                        " <td> <input class=\"required\" type=\"text\" id=\"Text4\" name=\"selected\" class=\"nos" +
                        "pecialsigns\"/></td>\r\n            </tr>\r\n        </table> \r\n    </div>\r\n"));
            // The whole form is one literal: a required text input inside a fixed 250 by 25 pixel
            // wrapper.
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the SQL license form with class tabform, page child 7. Its fields come from
        /// __RenderForm6.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm6() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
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
        /// Writes the SQL license fields from Dtresults row 0. Rows and inputs are greyed and
        /// disabled according to LicenseType, and the labels for term count and term price follow
        /// the same type. The LicenseTypeSQL change handler in the getsqlinfo branch applies
        /// matching rules in the browser. Changing one set of rules without the other makes the
        /// first render disagree with what appears after a type change.
        /// </summary>
        private void @__RenderForm6(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <table>\r\n            <thead>\r\n                <tr>\r\n                    <th" +
                    "></th>\r\n                    <th></th>\r\n                  \r\n                </tr>\r\n" +
                    "\r\n            </thead>\r\n            <tbody>\r\n                <tr ");
            // Price / Server is active only for types "4" and "1". For example, a type "2" license
            // gets class disabled on the row and disabled on the input. jQuery's serialize() then
            // leaves PriceperlicenseSQL out of the save post.
            if (((this.Dtresults.Rows[0]["LicenseType"].ToString() != "4") 
                        && (this.Dtresults.Rows[0]["LicenseType"].ToString() != "1"))) {
                @__w.Write("class=\"disabled\"");
            }
            @__w.Write(">\r\n                    <td width=\"120\">Price / Server</td>\r\n                    <" +
                    "td><input type=\"text\" id=\"PriceperlicenseSQL\" class=\"required tempCurrency stylish" +
                    "\" name=\"PriceperlicenseSQL\" style=\"width:100px\"  value=\"");
            // This field reads the PricePerServer column, not Priceperlicense, and formats it with
            // FormatCurrency like the other currency fields.
            @__w.Write(this.FormatCurrency(this.Dtresults.Rows[0]["PricePerServer"].ToString(), this.currentsymbol));
            @__w.Write("\" ");
            if (((this.Dtresults.Rows[0]["LicenseType"].ToString() != "4") 
                        && (this.Dtresults.Rows[0]["LicenseType"].ToString() != "1"))) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/> ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.currentsymbol));
            @__w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                    <td>Lic" +
                    "ense type: </td>\r\n                    <td>\r\n                        <select id=\"" +
                    "LicenseTypeSQL\" name=\"LicenseTypeSQL\">\r\n                        ");
            // Writes the same type options as the general form, with class typeOption on each
            // option.
            foreach (System.Data.DataRow type in this.Licensetypes.Rows) {
                @__w.Write("\r\n                            <option class=\"typeOption\" value=\"");
                // The type is URL-encoded and then HTML-encoded. For plain numeric types such as
                // "4", both steps leave the text unchanged, so the posted value still equals the
                // "4" that the client change handler switches on.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(type["LicenseType"].ToString())));
                @__w.Write("\" \r\n                                ");
                // The selected test compares the raw column texts, not the encoded value that was
                // written.
                if ((this.Dtresults.Rows[0]["LicenseType"].ToString() == type["LicenseType"].ToString())) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">\r\n                                ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(type["LicenseTypeName"]));
                @__w.Write("</option>\r\n                        ");
            }
            @__w.Write("\r\n                        </select>\r\n                    </td>\r\n              " +
                    "\r\n                </tr>\r\n                 <tr>\r\n                    <td width=" +
                    "\"160\">License type comments: </td>\r\n                    <td><textarea name=\"Lic" +
                    "enseTypeComments\"  class=\"stylish\" cols=\"30\" rows=\"3\" id=\"LicenseTypeComments\"" +
                    " style=\"width:320px\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Dtresults.Rows[0]["LicenseTypeComments"]));
            @__w.Write("</textarea></td>\r\n               \r\n                </tr>\r\n                <tr ");
            // The shared-CAL row is active only for type "4". The checkbox still shows its stored
            // state while disabled.
            if ((this.Dtresults.Rows[0]["LicenseType"].ToString() != "4")) {
                @__w.Write("class=\"disabled\"");
            }
            @__w.Write(">\r\n                    <td>Servers share CALs: </td>\r\n                    <td><" +
                    "input type=\"checkbox\" id=\"SharedCALs\" name=\"SharedCALs\" ");
            // SharedCAL goes through bool.Parse like LicenseContract, so its text must read true
            // or false in some casing.
            if (bool.Parse(this.Dtresults.Rows[0]["SharedCAL"].ToString())) {
                @__w.Write(" checked=\"checked\" ");
            }
            if ((this.Dtresults.Rows[0]["LicenseType"].ToString() != "4")) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/></td>\r\n                </tr>\r\n                <tr ");
            // The term count row is greyed for types "1" and "5" and active for every other type.
            if (((this.Dtresults.Rows[0]["LicenseType"].ToString() == "1") 
                        || (this.Dtresults.Rows[0]["LicenseType"].ToString() == "5"))) {
                @__w.Write("class=\"disabled\"");
            }
            @__w.Write(">\r\n                    <td width=\"120\" id=\"lblNrOfTerms\">\r\n                 " +
                    "       ");
            // Label by type: "2" gives Processors per server, "3" Cores per server, "4" either "#
            // CALs" when SharedCAL is true or "CALs per server", "5" "# Months", and anything else
            // "# Developers". For example, type "4" with SharedCAL True writes "# CALs:". The cell
            // id lblNrOfTerms lets the client handlers rewrite this text.
            switch (this.Dtresults.Rows[0]["LicenseType"].ToString()) {
                case "2":
                    @__w.Write("Processors per server:");
                    break;
                case "3":
                    @__w.Write("Cores per server:");
                    break;
                case "4":
                    if (bool.Parse(this.Dtresults.Rows[0]["SharedCAL"].ToString())) {
                        @__w.Write("# CALs:");
                    }
                    else {
                        @__w.Write("CALs per server:");
                    }
                    break;
                case "5":
                    @__w.Write("# Months:");
                    break;
                default:
                    @__w.Write("# Developers:");
                    break;
            }
            @__w.Write("\r\n                    </td>\r\n                  <td><input type=\"text\" id=\"N" +
                    "rOfTerms\" class=\"required number stylish\" name=\"NrOfTerms\" style=\"width:60px\"  v" +
                    "alue=\"");
            // NrOfTerms is written as the column object. Writing an object writes its ToString
            // text, so a DBNull leaves the value attribute empty.
            @__w.Write(this.Dtresults.Rows[0]["NrOfTerms"]);
            @__w.Write("\" ");
            if (((this.Dtresults.Rows[0]["LicenseType"].ToString() == "1") 
                        || (this.Dtresults.Rows[0]["LicenseType"].ToString() == "5"))) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/></td>\r\n             \r\n                </tr>\r\n                <tr ");
            // The price-per-term row is greyed only for type "1".
            if ((this.Dtresults.Rows[0]["LicenseType"].ToString() == "1")) {
                @__w.Write("class=\"disabled\"");
            }
            @__w.Write(">\r\n                    <td width=\"120\" id=\"lblPricePerTerm\">\r\n                 " +
                    "       Price / ");
            // Unit label by type: "2" Processor, "3" Core, "4" CAL, "5" Month, otherwise Server.
            // For example, type "1" reads "Price / Server:" and is the one type whose row is
            // greyed.
            switch (this.Dtresults.Rows[0]["LicenseType"].ToString()) {
                case "2":
                    @__w.Write("Processor");
                    break;
                case "3":
                    @__w.Write("Core");
                    break;
                case "4":
                    @__w.Write("CAL");
                    break;
                case "5":
                    @__w.Write("Month");
                    break;
                default:
                    @__w.Write("Server");
                    break;
            }
            @__w.Write(":\r\n                    </td>\r\n                  <td><input type=\"text\" id=" +
                    "\"PricePerTerm\" class=\"required tempCurrency stylish\" name=\"PricePerTerm\" style=\"w" +
                    "idth:100px\"  value=\"");
            // PricePerTerm uses FormatCurrency with the current symbol, and the disabled attribute
            // below follows the same type "1" test as the row class.
            @__w.Write(this.FormatCurrency(this.Dtresults.Rows[0]["PricePerTerm"].ToString(), this.currentsymbol));
            @__w.Write("\" ");
            if ((this.Dtresults.Rows[0]["LicenseType"].ToString() == "1")) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/> ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.currentsymbol));
            @__w.Write("</td>\r\n             \r\n                </tr>\r\n                <tr ");
            // License expiration is active only for type "5". For every other type, the date input
            // is disabled and left out of serialize().
            if ((this.Dtresults.Rows[0]["LicenseType"].ToString() != "5")) {
                @__w.Write("class=\"disabled\"");
            }
            @__w.Write(">\r\n                    <td>License expiration: </td>\r\n                    <td>" +
                    "<input class=\"datepicker required stylish\" type=\"text\" id=\"LicenseExpirationSQL\"" +
                    " value=\"");
            // As in the general form, a formatting failure leaves the expiration value empty
            // instead of stopping the render.
            try {
                @__w.Write(global::LS.CF.LicenseActions.FormatDateTime(this.Dtresults.Rows[0]["LicenseExpiration"].ToString()));
            }
            catch (System.Exception ) {
            }
            @__w.Write("\" name=\"LicenseExpirationSQL\" ");
            if ((this.Dtresults.Rows[0]["LicenseType"].ToString() != "5")) {
                @__w.Write("disabled=\"disabled\"");
            }
            @__w.Write("/></td>\r\n                \r\n                </tr>\r\n                <tr>\r\n        " +
                    "            <td>License contact: </td>\r\n                    <td><input type=\"text" +
                    "\" id=\"Text5\" class=\"stylish\" value=\"");
            // Contact, owner and comments use the ids Text5, Text6 and Textarea2 but keep the
            // names LicenseContact, LicenseOwner and Comments. The posted keys therefore match
            // those of the other two license forms.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Dtresults.Rows[0]["LicenseContact"]));
            @__w.Write("\" name=\"LicenseContact\" /></td>\r\n               \r\n                </tr>        " +
                    "   \r\n                <tr>\r\n                    <td>License owner: </td>\r\n         " +
                    "           <td><input type=\"text\" id=\"Text6\" class=\"stylish\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Dtresults.Rows[0]["LicenseOwner"]));
            @__w.Write("\" name=\"LicenseOwner\" /></td>\r\n            \r\n                </tr>\r\n              " +
                    "  <tr>\r\n                  <td>Comments: </td>\r\n                  <td><textarea n" +
                    "ame=\"Comments\" cols=\"30\" class=\"stylish\" rows=\"4\" id=\"Textarea2\" style=\"width:320" +
                    "px\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Dtresults.Rows[0]["Comments"]));
            // The Save button has class savetabSql. The getsqlinfo branch binds to it through a
            // handler delegated from document, and savesqltabtext shows "saved".
            @__w.Write("</textarea></td>\r\n             \r\n                </tr> \r\n                <tr>\r\n   " +
                    "                 <td><span class=\"infotext\" id=\"savesqltabtext\"></span></td>\r\n       " +
                    "             <td><input style=\"float: right\" class=\"savetabSql btn\" type=\"button" +
                    "\" name=\"Save\" value=\"Save\"/></td>\r\n               \r\n                </tr>\r\n  " +
                    "          </tbody>\r\n        </table>\r\n\r\n        \r\n      \r\n    ");
        }
        
        /// <summary>
        /// Builds a third copy of the hidden selected input form, page child 8. The addsqlserver
        /// branch's script fills it with a JSON array of row ids.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlForm7() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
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
        /// Configures the page and adds the nine forms as its children in a fixed order, then hands
        /// all rendering to __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.software_licenses_licenseactions_aspx @__ctrl) {
            // Sets the response encoding to UTF-8 for every fragment.
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, nothing is carried between requests in view state. Every
            // fragment is rebuilt from Dtresults and the request on each call.
            @__ctrl.EnableViewState = false;
            // With event validation off, the runtime does not check posted control values against
            // those registered at render time. The scripts here post values built in the browser,
            // such as the JSON in the selected inputs.
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture runs before any control is built. Culture-dependent formatting
            // during build and render, such as DateTime.Now.ToString in __RenderForm2, therefore
            // sees any culture it sets.
            this.InitializeCulture();
            // The child order fixes the indexes that the render code uses: 0 frmlicense, 1 Form1,
            // 2 Form2, 3 Form3, 4 Form4, 5 frmos, 6 Form5, 7 Form6, 8 Form7. Inserting a form
            // anywhere but at the end shifts every later Controls[n] in __Render__control1.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.@__BuildControlfrmlicense();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            global::ASP.software_licenses_licenseactions_aspx @__parser1 = @__ctrl;
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3 = this.@__BuildControlForm1();
            ((System.Web.UI.IParserAccessor)(@__parser1)).AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl4 = this.@__BuildControlForm2();
            ((System.Web.UI.IParserAccessor)(@__parser1)).AddParsedSubObject(@__ctrl4);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl5 = this.@__BuildControlForm3();
            ((System.Web.UI.IParserAccessor)(@__parser1)).AddParsedSubObject(@__ctrl5);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl6 = this.@__BuildControlForm4();
            ((System.Web.UI.IParserAccessor)(@__parser1)).AddParsedSubObject(@__ctrl6);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl7 = this.@__BuildControlfrmos();
            ((System.Web.UI.IParserAccessor)(@__parser1)).AddParsedSubObject(@__ctrl7);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl8 = this.@__BuildControlForm5();
            ((System.Web.UI.IParserAccessor)(@__parser1)).AddParsedSubObject(@__ctrl8);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl9 = this.@__BuildControlForm6();
            ((System.Web.UI.IParserAccessor)(@__parser1)).AddParsedSubObject(@__ctrl9);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl10 = this.@__BuildControlForm7();
            ((System.Web.UI.IParserAccessor)(@__parser1)).AddParsedSubObject(@__ctrl10);
            // Because the page's own render delegate is replaced, the children are not rendered in
            // sequence. __Render__control1 decides which single child, if any, is written.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the fragment for one action. Branches test Request["action"] in a fixed order,
        /// and each match writes its markup and returns, so only the first match is produced; an
        /// unknown or missing action makes this method write nothing. The info and add branches
        /// require IsPostBack to be false. The listing branches require id to differ from the empty
        /// string.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The three cache settings run before any branch, so every fragment, including a form
            // reloaded after a save, is fetched fresh rather than from a cache. An Expires value
            // of -1 minutes dates the response in the past.
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            // The general license tab needs three things: the getinfo action, no postback, and a
            // non-empty id.
            if (((this.Request["action"] == "getinfo") 
                        && ((this.IsPostBack == false) 
                        && (this.Request["id"] != "")))) {
                // Each inline script carries the nonce from ContentSecurityPolicyNonce,
                // HtmlEncoded into the attribute, so a Content-Security-Policy listing that nonce
                // lets the script run. Every branch that writes a script repeats the same call.
                @__w.Write("\r\n<script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // The script greys the row after the contract checkbox, the expiration row, and
                // disables its inputs when the box is unchecked, and it reverses this on change.
                // Disabled inputs are skipped by serialize(), so an unchecked contract posts no
                // LicenseExpiration. Calling off before each on keeps handlers from stacking when
                // the fragment is loaded again after a save.
                @__w.Write("\" type=\"text/javascript\">\r\n\r\n    //set datepickers\r\n    $(\"#frmlicense .dat" +
                        "epicker\").datepicker({ dateFormat: \'");
                // The user's date format and first weekday are written inside single-quoted
                // JavaScript strings for the jQuery UI date picker, so each user picks dates in
                // their own format.
                @__w.Write(global::LS.User.Current().JDateFormat);
                @__w.Write("\', firstDay: \'");
                @__w.Write(global::LS.User.Current().Firstdayofweek);
                @__w.Write("\' });\r\n    \r\n    if (!$(\"#LicenseContract\").prop(\"checked\") ) $(\"#LicenseContr" +
                        "act\").parent().parent().next().addClass(\"disabled\");\r\n    $(\"#frmlicense .disabled" +
                        " input\").prop(\"disabled\", true);\r\n    \r\n\r\n    $(\"#LicenseContract\").off(\"change\"" +
                        ");\r\n    $(\"#LicenseContract\").on(\"change\", function (event) {\r\n        var nextr" +
                        "ow = $(this).parent().parent().next();\r\n\r\n        if ($(this).prop(\"checked\") ) {\r\n   " +
                        "         $(\"#frmlicense .disabled input\").prop(\"disabled\", false);\r\n            nex" +
                        "trow.removeClass(\"disabled\");\r\n            \r\n        }\r\n        else {\r\n        " +
                        "    nextrow.addClass(\"disabled\");\r\n            $(\"#frmlicense .disabled input\").prop" +
                        "(\"disabled\", true);\r\n        }\r\n\r\n\r\n    });\r\n\r\n    //save form\r\n    $(\"#frmlicen" +
                        "se .savetab\").off(\"click\");\r\n    $(\"#frmlicense .savetab\").on(\"click\", function (e" +
                        "vent) {\r\n        event.preventDefault();\r\n        var form = $(this).closest(\"for" +
                        "m\");\r\n\r\n        //Validate\r\n        form.validate({\r\n            errorPlacement: " +
                        "function (error, element) {\r\n                //error.appendTo(element.parent().next" +
                        "());\r\n                //element.parent().append(\"<span class=\'rred\'>*</span>\");\r\n\r\n        " +
                        "    },\r\n            invalidHandler: function (e, validator) {\r\n                var e" +
                        "rrors = validator.numberOfInvalids();\r\n                if (errors) {\r\n              " +
                        "      $(this).find(\"div.verror\").remove();\r\n                    $(this).append(\"<d" +
                        "iv class=\'verror\' style=\'float:left;\'></div>\");\r\n                    var message = " +
                        "\"\";\r\n                  \r\n                    $(validator.errorList).each(function (key," +
                        " val) {\r\n                        //only add unique errors\r\n                        if" +
                        " (message.indexOf(val.message) == -1) message += \"<span class=\'rred\'>* \" + val.messa" +
                        "ge + \"</span><br />\";\r\n                    });\r\n                    $(\"div.verr" +
                        "or\").html(message);\r\n                    $(\"div.verror\").show();\r\n                } e" +
                        "lse {\r\n                    $(\"div.verror\").hide();\r\n                }\r\n            }\r\n  " +
                        "      });\r\n        var isValid = form.valid();\r\n\r\n\r\n        if (isValid) {\r\n       " +
                        "     $(\"div.verror\").remove();\r\n            // Save Dialog\r\n            $.post(\"");
                // The save handler validates with the jQuery validation plugin and collects each
                // distinct message once into a div.verror. When the form is valid, it posts
                // form.serialize() to this same action and id. A reply whose parsed JSON has no
                // Error shows "saved" and reloads #frmlicense from the getinfo URL; a reply with
                // Error shows Emsg through CustomAlert.
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("Software/licenses/LicenseActions.aspx?action=getinfo&id=");
                // The id goes through int.Parse, so the URL carries the number's plain form; for
                // example, an id of "007" is written as 7. A non-numeric id throws
                // FormatException, and the fragment ends at this point.
                @__w.Write(int.Parse(this.Request["id"]));
                @__w.Write("\", form.serialize(), function (data) {\r\n                data = JSON.parse(data);\r" +
                        "\n                if (!data.Error) {\r\n                        $(\"#savetabtext\").htm" +
                        "l(\"saved\");\r\n                        $(\"#savetabtext\").show();\r\n                   " +
                        "     $(\"#savetabtext\").fadeToggle(\"slow\", \"linear\");\r\n                    $(\"#frml" +
                        "icense\").load(\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("Software/licenses/LicenseActions.aspx?action=getinfo&id=");
                @__w.Write(int.Parse(this.Request["id"]));
                @__w.Write("\");\r\n                    } else {\r\n                        CustomAlert(data.Emsg" +
                        ", \"\", \"error\");\r\n                    }\r\n            });\r\n        }\r\n        \r\n    }" +
                        ");\r\n</script>\r\n<style type=\"text/css\">\r\n    .disabled {\r\n        font-styl" +
                        "e: italic;\r\n        color: grey;\r\n    }\r\n    .tabform input[type=\"date\"],.tabform " +
                        "[type=\"text\"]{\r\n        width: 100%;\r\n    }\r\n    .tabform select {\r\n        width: 1" +
                        "00%;\r\n    }\r\n    .infotext {\r\n        color: grey;\r\n        float: right;\r\n    }\r\n    " +
                        "#DialogLoader {\r\n        overflow: hidden;\r\n        \r\n    }\r\n\r\n</style>\r\n\r\n\r\n\r\n\r\n    ");
                // Controls[0] is frmlicense. It is written after the script and style, so the
                // fragment's own markup follows them.
                parameterContainer.Controls[0].RenderControl(@__w);
                @__w.Write("\r\n\r\n\r\n");
                // Returning here ends the fragment. No later action test runs, even though none of
                // them could match getinfo.
                return;
            }
            // Lists the software entries tied to the license: one row per Dtresults row, with the
            // name, the LicenseSubID in a cell of class dummy, and the version. The Add software
            // link opens the addsoftware dialog for the same id. A JSON reply without Error goes
            // to AddtoTable for the editsoftware table; a non-empty Emsg without Error is still
            // shown through CustomAlert.
            if (((this.Request["action"] == "getsoftware") 
                        && (this.Request["id"] != ""))) {
                @__w.Write("\r\n  <script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n\r\n      window.tables[\"editsoftware\"] = MakeConfigt" +
                        "ablesArray(\"#editsoftware\", \"LicenseActions.aspx\")[\"editsoftware\"];\r\n\r\n      $(\"[rel" +
                        "=\'editsoftware\']\").off(\"click\");\r\n      $(\"[rel=\'editsoftware\']\").on(\"click\",  fun" +
                        "ction (event) {\r\n          event.preventDefault();\r\n          var r = \"\";\r\n          " +
                        "StandardDialog($(this).attr(\'href\'), \"Add software\", function (data) {\r\n            " +
                        "  r = $.parseJSON(data);\r\n              if (r.Error) {\r\n                  $(\".ui-dia" +
                        "log-buttonpane .verror\").remove();\r\n                  $(\".ui-dialog-buttonpane\").appe" +
                        "nd(\"<div style=\'float: right; margin-top:30px; margin-left:-30px;\' class=\'verror\'><s" +
                        "pan class=\'rred\' style=\'margin-left:-30px;\'>Error while saving:<br /> \" + r.Emsg + \"</s" +
                        "pan><br></div>\");\r\n                  return false;\r\n              } else if (r.Emsg != " +
                        "\"\") {\r\n                  CustomAlert(r.Emsg, \'Info\', \'error\');\r\n              }\r\n  " +
                        "            AddtoTable(window.tables[\'editsoftware\'], r);\r\n              return tru" +
                        "e;\r\n          }, undefined, undefined, undefined, undefined);\r\n\r\n      });\r\n\r\n\r\n      " +
                        "\r\n\r\n  </script>\r\n  <style type=\"text/css\">\r\n      .ui-dialog .ui-dialog-content {\r" +
                        "\n          overflow: hidden;\r\n      }\r\n      \r\n  </style>\r\n\r\n   <a href=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("Software/licenses/LicenseActions.aspx?action=addsoftware&id=");
                // The add link carries the parsed id, so the picker's server-side list is
                // requested for this license.
                @__w.Write(int.Parse(this.Request["id"]));
                @__w.Write("\" title=\"Add software\" class=\"AddForm btn\" rel=\"editsoftware\"><img width=\"10" +
                        "\" height=\"10\" src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/plus.png\" style=\"padding-top:2px\"/>&nbsp;Add software</a>\r\n   <img class" +
                        "=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
                // The help icon carries its text in the rel attribute. The text states that '%' in
                // a name or version acts as a wildcard, for example '%' as the version to match
                // every version.
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1<b>It is possible to use " +
                        "wildcards in order to automatically select all or some versions / software. Exampl" +
                        "e: </b><ul><li>if you want all versions you can insert a \'%\' for the version numb" +
                        "er.</li><li>If you want to select all software starting with \'Microsoft .NET\', th" +
                        "en you can insert \'Microsoft .NET%\' as the software name.</li>\"/>\r\n   <br class=\"cl" +
                        "ear\" />\r\n   <br/>\r\n        <table id=\"editsoftware\" class=\"configtable\" style=\"ta" +
                        "ble-layout: auto;\">\r\n                <col width=\"16\" />\r\n                <col width=" +
                        "\"150\" />\r\n                \r\n                <col width=\"150\" />\r\n                <col w" +
                        "idth=\"16\" />\r\n\r\n            <thead><tr>\r\n                  <th width=\"16\" style" +
                        "=\"width: 16px;\"></th>\r\n                  <th>Software</th>\r\n                  <th cl" +
                        "ass=\"dummy\"></th>\r\n                  <th>Version</th>\r\n                  <th width=\"16\" " +
                        "style=\"width: 16px;\"></th>\r\n            \r\n            </tr>\r\n            </thead>" +
                        "\r\n            <tbody>\r\n                ");
                // Each row keeps LicenseSubID in a hidden axis-named cell, so the row carries its
                // key without showing it. An empty Dtresults gives a table holding only the
                // trailing dummy row.
                foreach (System.Data.DataRow item in this.Dtresults.Rows) {
                    @__w.Write("          \r\n                <tr>\r\n                    <td><img src=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/software.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td a" +
                            "xis=\"softwareName\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["softwareName"]));
                    @__w.Write("</td>\r\n                    <td axis=\"LicenseSubID\" class=\"dummy\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["LicenseSubID"]));
                    @__w.Write("</td>\r\n                    <td axis=\"softwareVersion\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["softwareVersion"]));
                    @__w.Write("</td>\r\n                     <td style=\"text-align: center;\"><a href=\"#\" rel=\"delsoft" +
                            "ware\" class=\"table-action-deletelink\"><img src=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/delete16.png\" /></a></td>\r\n                </tr>\r\n                  ");
                }
                // The trailing row with class dummy is written after the data rows on every call.
                // It has the same cells and axis names as a data row.
                @__w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td style=\"width: 16px;" +
                        "\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/software.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td axi" +
                        "s=\"softwareName\">gfhgfhfghgfh</td>\r\n                    <td axis=\"LicenseSubID\" class" +
                        "=\"dummy\">fghfghfghfgh</td>\r\n                    <td axis=\"softwareVersion\">fghfghfh</td" +
                        ">\r\n                     <td style=\"text-align: center;width: 16px;\"><a href=\"#\" re" +
                        "l=\"delsoftware\" class=\"table-action-deletelink\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr" +
                        ">\r\n\r\n            </tbody>\r\n        </table>\r\n\r\n     \r\n\r\n");
                return;
            }
            // Lists the license's documents. Each name links to getdocfile with the Doclink value
            // as the id, and Doclink is also kept in the hidden LicensesubdocID cell. The Add
            // document link opens the adddoc dialog. Its AddDoc callback either adds the returned
            // row to docstable or shows Emsg in the dialog's button pane and returns false.
            if (((this.Request["action"] == "getdocs") 
                        && (this.Request["id"] != ""))) {
                @__w.Write("\r\n  <script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n      window.tables[\"docstable\"] = MakeConfigtablesA" +
                        "rray(\"#docstable\", \"LicenseActions.aspx\")[\"docstable\"];\r\n\r\n      $(\"#addocd\").off(\"c" +
                        "lick\");\r\n      $(\"#addocd\").on(\"click\", function (event) {\r\n          event.preve" +
                        "ntDefault();\r\n          StandardDialog($(\"#addocd\").attr(\"href\"), \"Upload file\", AddD" +
                        "oc);\r\n      });\r\n\r\n\r\n      function AddDoc(data) {\r\n          var json = JSON.parse(d" +
                        "ata);\r\n          //ADD to GUI\r\n          if (!json.Error) {\r\n              AddtoTable(" +
                        "window.tables[\"docstable\"], json);\r\n          } else {\r\n              $(\'.verror\')." +
                        "html(\'\');\r\n              if ($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane" +
                        " .verror\').length > 0) $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verr" +
                        "or\').html($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').html(" +
                        ") + \'<span class=\"rred\">\' + json.Emsg + \'</span>\');\r\n              else $(\'#Dialog" +
                        "Loader\').parent().find(\'.ui-dialog-buttonpane\').prepend(\'<div class=\"verror\" style=" +
                        "\"float: left;\" data-cy=\"errormessage\"><span class=\"rred\">\' + json.Emsg + \'</span><br>" +
                        "</div>\');\r\n              return false;\r\n          }\r\n      }\r\n\r\n  </script>\r\n    <" +
                        "style type=\"text/css\">\r\n        #frfileupload iframe {\r\n            border: none;" +
                        "\r\n            width: 100%;\r\n            height: 150px;\r\n            overflow: hidden;" +
                        "\r\n            \r\n        }\r\n      \r\n      \r\n    </style>\r\n  \r\n   <a href=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("Software/licenses/LicenseActions.aspx?action=adddoc&id=");
                // The adddoc link carries no to value here, which __RenderForm3 does not read
                // anyway. The plain document list uses only the id.
                @__w.Write(int.Parse(this.Request["id"]));
                @__w.Write("\" id=\"addocd\" title=\"add doc\" class=\"btn\" rel=\"docstable\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add doc" +
                        "ument</a>\r\n    <br class=\"clear\" /><br />\r\n        <table id=\"docstable\" class" +
                        "=\"configtable\" style=\"width: 100%;\">\r\n                <col width=\"2%\" />\r\n     " +
                        "           <col width=\"150\" />\r\n                <col />\r\n                <col wid" +
                        "th=\"2%\" />\r\n            <thead><tr>\r\n                 <th width=\"18\"></th>\r\n     " +
                        "             <th>Document</th>\r\n                  <th class=\"dummy\"></th>\r\n       " +
                        "           <th>Comments</th>\r\n                  <th width=\"18\"></th>\r\n             " +
                        "       \r\n            </tr></thead>\r\n            <tbody>\r\n                ");
                // One table row per document. With no documents, only the dummy row follows the
                // header.
                foreach (System.Data.DataRow item in this.Dtresults.Rows) {
                    @__w.Write("          \r\n                <tr>\r\n                    <td><img src=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/file.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td><a h" +
                            "ref=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("Software/licenses/LicenseActions.aspx?action=getdocfile&id=");
                    // Doclink fills both the file link and the hidden cell. For example, a Doclink
                    // of 42 gives a link ending in ?action=getdocfile&id=42.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Doclink"]));
                    @__w.Write("\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Docname"]));
                    @__w.Write("</a></td>\r\n                    <td axis=\"LicensesubdocID\" class=\"dummy\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Doclink"]));
                    @__w.Write("</td>\r\n                    <td axis=\"Comments\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Comments"]));
                    @__w.Write("</td>\r\n                    <td style=\"text-align: center;\"><a href=\"#\" rel=\"deldo" +
                            "c\" class=\"table-action-deletelink\"><img src=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </" +
                            "tr>\r\n                ");
                }
                @__w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/file.png\"  width=\"16\" height=\"16\"/></td>\r\n                    <td></td>" +
                        "\r\n                    <td axis=\"LicensesubdocID\" class=\"dummy\"></td>\r\n                  " +
                        "  <td axis=\"Comments\"></td>\r\n                    <td style=\"text-align: center;\">" +
                        "<a href=\"#\" rel=\"deldoc\" class=\"table-action-deletelink\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr>" +
                        "\r\n                  \r\n\r\n            </tbody>\r\n        </table>\r\n");
                return;
            }
            // Lists the orders of a plain license, with an Add order link that opens the addorder
            // dialog without a to value. __RenderForm2 then shows the count and price as
            // per-license values, plus a License key field.
            if (((this.Request["action"] == "getorders") 
                        && (this.Request["id"] != ""))) {
                @__w.Write("\r\n  <script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n\r\n      window.tables[\"orderstable\"] = MakeConfigt" +
                        "ablesArray(\"#orderstable\", \"LicenseActions.aspx\")[\"orderstable\"];\r\n\r\n      \r\n  </scr" +
                        "ipt>\r\n\r\n   <a href=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("Software/licenses/LicenseActions.aspx?action=addorder&id=");
                @__w.Write(int.Parse(this.Request["id"]));
                @__w.Write("\" title=\"add order\" class=\"AddForm btn\" rel=\"orderstable\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add ord" +
                        "er</a>\r\n      <br class=\"clear\" />\r\n   <br/>\r\n\r\n        <table id=\"orderstable\" c" +
                        "lass=\"configtable\">\r\n                <col width=\"16\" />\r\n\r\n                <col" +
                        " width=\"60\" />\r\n                <col width=\"60\" />\r\n                <col width=\"60\" />" +
                        "\r\n                <col width=\"60\" />\r\n                <col width=\"60\" />\r\n             " +
                        "   <col width=\"60\" />\r\n\r\n                <col width=\"16\" />\r\n            <thead><" +
                        "tr>\r\n                  <th width=\"16\"></th>\r\n                  <th>Order date</th>" +
                        "\r\n                  <th>#Licenses</th>\r\n                  <th>Price (");
                // The price column header shows the current currency symbol, HtmlEncoded, in
                // parentheses.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.currentsymbol));
                @__w.Write(")</th>\r\n                  <th>Order nr</th>\r\n                  <th>Comments</th>" +
                        "\r\n                  <th>License key</th>\r\n                  <th class=\"dummy\"></th" +
                        ">\r\n                  <th width=\"16\"></th>\r\n                    \r\n            </t" +
                        "r></thead>\r\n            <tbody>\r\n                ");
                // For each order, the cells carry classes date, digits and tempCurrency next to
                // axis names that equal the column names. The hidden LicensesuborderID cell holds
                // the row's key.
                foreach (System.Data.DataRow item in this.Dtresults.Rows) {
                    @__w.Write("          \r\n                <tr>\r\n                    \r\n                 " +
                            "   <td><img src=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/page_edit.png\" width=\"16\" height=\"16\"/></td>\r\n                    <t" +
                            "d axis=\"Orderdate\" class=\"date\">");
                    // Each order date is the column's text passed through FormatDateTime. No try
                    // surrounds this call, unlike the expiration fields in the info forms.
                    @__w.Write(global::LS.CF.LicenseActions.FormatDateTime(item["Orderdate"].ToString()));
                    @__w.Write("</td>\r\n                    <td axis=\"Nrlicenses\" class=\"digits\">");
                    // The license count is written as the column object, without formatting.
                    @__w.Write(item["Nrlicenses"]);
                    @__w.Write("</td>\r\n                    <td axis=\"Priceperlicense\" class=\"tempCurrency\">");
                    // The price per license is formatted with FormatCurrency and the current
                    // symbol, as in the info forms.
                    @__w.Write(this.FormatCurrency(item["Priceperlicense"].ToString(), this.currentsymbol));
                    @__w.Write("</td>\r\n                    <td axis=\"Ordernumber\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Ordernumber"]));
                    @__w.Write("</td>\r\n                    <td axis=\"Comments\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Comments"]));
                    @__w.Write("</td>\r\n                    <td axis=\"Licensekey\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Licensekey"]));
                    @__w.Write("</td>\r\n                    <td class=\"dummy\" axis=\"LicensesuborderID\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["LicensesuborderID"]));
                    @__w.Write("</td>\r\n                    <td style=\"text-align: center;\"><a href=\"#\" rel=\"del" +
                            "order\" class=\"table-action-deletelink\"><img src=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </t" +
                            "r>\r\n                  ");
                }
                @__w.Write("\r\n                  \r\n                <tr class=\"dummy\">\r\n                    " +
                        " <td><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/page_edit.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td" +
                        " axis=\"Orderdate\" class=\"date\"></td>\r\n                    <td axis=\"Nrlicenses\" c" +
                        "lass=\"digits\"></td>\r\n                    <td axis=\"Priceperlicense\" class=\"temp" +
                        "Currency\"></td>\r\n                    <td axis=\"Ordernumber\"></td>\r\n               " +
                        "     <td axis=\"Comments\"></td>\r\n                    <td axis=\"Licensekey\"></td>" +
                        "\r\n                    <td class=\"dummy\" axis=\"LicensesuborderID\"></td>\r\n          " +
                        "          <td style=\"text-align: center;\"><a href=\"#\" rel=\"delorder\" class=\"tabl" +
                        "e-action-deletelink\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr" +
                        ">\r\n                  \r\n\r\n            </tbody>\r\n        </table>\r\n\r\n ");
                return;
            }
            // Writes the software picker dialog. It consists of a DataTables table fed page by
            // page from getsoftwarelist for this id, three column filters, row-click selection and
            // an Add Software to list button. Selections are written as JSON into the hidden
            // selected input of Form1, rendered just above the table. The dialog's first button is
            // disabled until at least one row is selected.
            if (((this.Request["action"] == "addsoftware") 
                        && (this.IsPostBack == false))) {
                @__w.Write("\r\n  \r\n  <script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n      \r\n      $(\".ui-dialog-buttonset\").children().fi" +
                        "rst().addClass(\"ui-state-disabled\");\r\n      $(\".ui-dialog-buttonset\").children().f" +
                        "irst(\"button\").prop(\"disabled\", true);\r\n\r\n      $(\".ui-dialog-buttonset\").children()" +
                        ".first().find(\".ui-button-text\").html(\"Add\");\r\n\r\n      var customAddedSoftware = new" +
                        " Array();\r\n\r\n      var table = $(\'#addsofttable\').dataTable({\r\n          \"bSortCellsTo" +
                        "p\": true,\r\n          \"bProcessing\": true,\r\n          \"bServerSide\": true,\r\n          " +
                        "\"sAjaxSource\": \"LicenseActions.aspx?action=getsoftwarelist&id=");
                // The id is parsed before it goes into sAjaxSource, so "12" becomes
                // getsoftwarelist&id=12.
                @__w.Write(int.Parse(this.Request["id"]));
                // The select-all box refuses to act when all three filters are empty and more than
                // 30 rows are showing; it then unchecks itself and alerts instead. For example, 45
                // unfiltered rows trigger the alert, while a filter leaving 12 rows clicks each
                // unselected row. Each redraw re-inserts the custom-added entries that match the
                // filters, first-added on top, clears select-all and recounts the selection.
                @__w.Write("\",\r\n          \"bScrollInfinite\": true,\r\n          \"bScrollCollapse\": true,\r\n   " +
                        "       \"width\": 720,\r\n          \"bAutoWidth\": false, //speed boost\r\n          \"bDef" +
                        "erRender\": true, //speed boost\r\n          \"sScrollY\": $(\"#tblsoftwrap\").height()-55" +
                        ",\r\n          \"iDisplayLength\": 80,\r\n          \"fnInfoCallback\": function (oSettings," +
                        " iStart, iEnd, iMax, iTotal, sPre) {\r\n              window.itotal = iTotal;\r\n        " +
                        "      $(\"#ui-dialog-title-DialogLoader\").html(\"Add software (\" + iTotal + \")\");\r\n\r\n  " +
                        "            return \"Results: \" + iTotal;\r\n          },\r\n          \"fnInitComplete\"" +
                        ": function(oSettings, json) {\r\n\r\n              $(\"#addsofttable.selecttable tbody th" +
                        "ead tr:first-child td:nth-child(2)\").trigger(\'click\');\r\n              \r\n           " +
                        "   $(document).off(\"click\", \"#addsofttable.selecttable tbody tr\");\r\n              $(" +
                        "document).on(\"click\",\"#addsofttable.selecttable tbody tr\", function (event) {\r\n     " +
                        "             if ($(this).children(\":first\").hasClass(\"dataTables_empty\")) return fal" +
                        "se;\r\n                  if (!$(this).hasClass(\"selectedrow\")) {\r\n                      $" +
                        "(this).addClass(\"selectedrow\");\r\n                      $(this).find(\'.chksoft\').prop" +
                        "(\'checked\', true);\r\n                  }\r\n                  else {\r\n               " +
                        "       $(this).removeClass(\"selectedrow\");\r\n                      $(this).find(\'." +
                        "chksoft\').prop(\'checked\', false);\r\n                  }\r\n\r\n                  handleSo" +
                        "ftwareAddSelection();\r\n              });\r\n\r\n              $(document).on(\'click\', \'" +
                        "#chkallsoft\', function() {\r\n                  if($(this).prop(\'checked\')) {\r\n       " +
                        "               if($(\'#search_1\').val() == \'\' && $(\'#search_2\').val() == \'\' && $(\'#se" +
                        "arch_3\').val() == \'\' && $(\'#addsofttable.selecttable tbody tr\').length > 30) {\r\n     " +
                        "                     $(this).prop(\'checked\', false);\r\n                           CustomA" +
                        "lert(\'Too much software in the list!\', \'Info\', \'info\');\r\n                      }\r\n   " +
                        "                   else $(\'#addsofttable.selecttable tbody tr\').each(function() {\r\n   " +
                        "                       if(!$(this).hasClass(\'selectedrow\')) $(this).trigger(\'click\');\r" +
                        "\n                      });\r\n                  }\r\n                  else {\r\n          " +
                        "            $(\'#addsofttable.selecttable tbody tr\').each(function() {\r\n                  " +
                        "        if($(this).hasClass(\'selectedrow\')) $(this).trigger(\'click\');\r\n               " +
                        "       });\r\n                  }\r\n              });\r\n          },\r\n          \"fnDraw" +
                        "Callback\": function() {\r\n              for (var i = customAddedSoftware.length - 1;" +
                        " i > -1; i--) {\r\n                  addCustomSoftwareItem(customAddedSoftware[i]);\r\n    " +
                        "          }\r\n              if ($(\'#addsofttable tbody tr\').length > 1) {\r\n            " +
                        "      $(\'#addsofttable .dataTables_empty\').parent().remove();\r\n              }\r\n     " +
                        "         $(\'#addsofttable_wrapper .dataTables_scrollBody\').css(\'height\', \'345px\');\r\n " +
                        "             $(\'#chkallsoft\').prop(\'checked\', false);\r\n              handleSoftwareA" +
                        "ddSelection();\r\n          },\r\n          \"aoColumns\": [\r\n              { \"sWidth\": \"2" +
                        "0px\" },\r\n              { \"sWidth\": \"300px\" },\r\n              { \"sWidth\": \"200px\" }," +
                        "\r\n              { \"sWidth\": \"100px\" },\r\n              { \"sWidth\": \"50px\",sClass: \"a" +
                        "lignRight\" },\r\n              null\r\n          ]\r\n      });\r\n\r\n      $(\".colsearch" +
                        "\").on(\"keyup\", function (parameters) {\r\n          table.fnFilter(this.value, $(this" +
                        ").parent().index());\r\n      });\r\n\r\n      $(document).ready(function () {\r\n          " +
                        "$(\".ui-dialog-buttonset\").before($(\".customlicense\"));\r\n      });\r\n\r\n      $(\'.cust" +
                        "omlicense\').off(\"click\");\r\n      $(\'.customlicense\').on(\'click\', function () {\r\n     " +
                        "     //event.preventDefault();\r\n          StandardAppendDialog(\"");
                // The Add new software dialog loads the addnewsoftlicense form. Its reply is cut
                // at the first '<' before JSON parsing, so in a reply like {"Error":false}<div>
                // only the JSON part is read. On success, AddedRows[0] is kept in
                // customAddedSoftware and inserted as a selected row.
                @__w.Write(global::LS.General.PathPrefix());
                // handleSoftwareAddSelection collects, from each selected row, the text of column
                // 2 and column 4, the name and version cells. Two selected rows give #selected a
                // value like [["A","1.0"],["B","2.0"]] and relabel the first dialog button "Add
                // (2)".
                @__w.Write("Software/licenses/LicenseActions.aspx?action=addnewsoftlicense\", \"Add new softwar" +
                        "e\", function (data) {\r\n              data = jQuery.parseJSON(data.split(\'<\')[0])" +
                        ";\r\n              if (data.Error) {\r\n                  $(\'.appendDialog\').parent().f" +
                        "ind(\'.ui-dialog-buttonpane .verror\').remove();\r\n                  $(\'.appendDialog\')" +
                        ".parent().find(\'.ui-dialog-buttonpane\').append(\"<div style=\'float: left;width: 230px" +
                        ";\' class=\'verror\' data-cy=\'errormessage\'><span class=\'rred\'>\" + data.Emsg + \"</span" +
                        "><br></div>\");\r\n                  return false;\r\n              }\r\n              e" +
                        "lse {\r\n                  //var obj = jQuery.parseJSON(data.split(\'<\')[0]);\r\n       " +
                        "           customAddedSoftware.push(data.AddedRows[0]);\r\n                  addCustom" +
                        "SoftwareItem(data.AddedRows[0], true);\r\n                  handleSoftwareAddSelectio" +
                        "n();\r\n              } \r\n          });\r\n\r\n      });\r\n\r\n      function handleSoftwareAd" +
                        "dSelection() {\r\n          //put selected items in array\r\n          var selectedrows =" +
                        " new Array();\r\n          $(\"#addsofttable tr.selectedrow\").each(function (key, value" +
                        ") {\r\n              selectedrows.push([$(value).find(\"td:nth-child(2)\").text(), $(value" +
                        ").find(\"td:nth-child(4)\").text()]);\r\n          });\r\n          $(\"#selected\").prop(\"va" +
                        "lue\", JSON.stringify(selectedrows));\r\n                \r\n          $(\".ui-dialog-button" +
                        "set\").children().first().find(\".ui-button-text\").html(\"Add (\" + selectedrows.length" +
                        " + \")\");\r\n          if (selectedrows.length > 0) {\r\n              $(\".ui-dialog-button" +
                        "set\").children().first().removeClass(\"ui-state-disabled\");\r\n              $(\".ui-dial" +
                        "og-buttonset\").children().first(\"button\").prop(\"disabled\", false);\r\n          }\r\n  " +
                        "        else {\r\n              $(\".ui-dialog-buttonset\").children().first().addClass(" +
                        "\"ui-state-disabled\");\r\n              $(\".ui-dialog-buttonset\").children().first(\"but" +
                        "ton\").prop(\"disabled\", true);\r\n          }\r\n      }\r\n\r\n      function addCustomSoftware" +
                        "Item(item, isnew) {\r\n          var parent = $(\'#addsofttable_wrapper .dataTable\');\r\n" +
                        "          var search1Matches = parent.find(\'#search_1\').val() === \'\' || item[0].index" +
                        "Of(parent.find(\'#search_1\').val()) > -1;\r\n          var search2Matches = parent.find(" +
                        "\'#search_2\').val() === \'\' || item[1].indexOf(parent.find(\'#search_2\').val()) > -1;\r\n  " +
                        "        var search3Matches = parent.find(\'#search_3\').val() === \'\' || item[2].indexOf(" +
                        "parent.find(\'#search_3\').val()) > -1;\r\n          if (search1Matches && search2Matches &&" +
                        " search3Matches) {\r\n              var classname = $(\"#addsofttable tbody tr\").first()." +
                        "hasClass(\'even\') ? \'odd\' : \'even\';\r\n              $(\"#addsofttable tbody tr\").first(" +
                        ").before(\'<tr id=\"\'+item[0]+\'\" class=\"\' + classname + (isnew ? \' selectedrow\' : \'\') " +
                        "+ \'\"><td class=\"sorting_1\"><input type=\"checkbox\" class=\"chksoft\" \' + (isnew ? \'ch" +
                        "ecked=\"checked\"\': \'\') + \'></td><td class=\" \">\'+item[0]+\'</td><td class=\" \"></td><t" +
                        "d class=\" \">\'+item[1]+\'</td><td style=\"text-align:right\" class=\" \">0</td><td class" +
                        "=\"\"></td></tr>\');\r\n              if(isnew) $(\'#addsofttable .dataTables_empty\')." +
                        "parent().remove();\r\n          }\r\n      }\r\n\r\n  </script>\r\n  <style type=\"text/cs" +
                        "s\">\r\n      .dataTables_filter {\r\n          display: none;\r\n      }\r\n      #DialogLoa" +
                        "der {\r\n          padding: 0px;\r\n        \r\n      }\r\n      #addsofttable td {\r\n       " +
                        "   overflow: hidden;\r\n          white-space: nowrap;\r\n          text-overflow: ellip" +
                        "sis;\r\n      }\r\n      #addsofttable {\r\n          table-layout: fixed;\r\n           \r" +
                        "\n      }\r\n       .alignRight { text-align: right; }\r\n    \r\n    #customlicense{\r\n  " +
                        "         background: #0571A6;\r\n            border-color: #045A8B;\r\n            color" +
                        ": #FFFFFF !important;\r\n            border-radius: 3px 3px 3px 3px;\r\n            bor" +
                        "der-style: solid;\r\n            border-width: 1px;\r\n            cursor: pointer;\r\n    " +
                        "        font-size: 12px;\r\n            font-weight:bold;\r\n            margin: 4px;\r\n" +
                        "            overflow: visible;\r\n            padding: 4.8px 8px;\r\n            vert" +
                        "ical-align: top;\r\n            width: auto;\r\n            margin-top: 0;\r\n           " +
                        " font-family: Arial,sans-serif;\r\n            text-decoration: none;\r\n            te" +
                        "xt-shadow: none;  \r\n            float:left !important;\r\n            position:absolute;" +
                        "\r\n     }\r\n       #customlicense:hover{\r\n           background: #0571A6;\r\n            " +
                        "border-color: #045A8B;\r\n            color: #FFFFFF !important;\r\n            border-" +
                        "radius: 3px 3px 3px 3px;\r\n            border-style: solid;\r\n            border-width" +
                        ": 1px;\r\n            cursor: pointer;\r\n            font-size: 12px;\r\n     }\r\n\r\n      " +
                        "\r\n  </style>\r\n\r\n  \r\n\r\n");
                // Controls[1] is Form1, which carries the hidden selected input that the selection
                // code fills.
                parameterContainer.Controls[1].RenderControl(@__w);
                // Only the two header rows are written; the body starts empty, and DataTables
                // fills it from the server-side source. The search_1 to search_3 inputs sit in
                // columns 1 to 3. Each keyup filters the column at its cell's index.
                @__w.Write("\r\n    <div id=\"tblsoftwrap\" style=\"height: 400px; width: 700px; overflow: hidde" +
                        "n;\">\r\n    <table id=\"addsofttable\" class=\"selecttable\">\r\n    <thead>\r\n\r\n        <" +
                        "tr>\r\n            <th>&nbsp;</th>\r\n            <th>Software</th>\r\n            <th>Pub" +
                        "lisher</th>\r\n            <th>Version</th>\r\n            <th>Total</th>\r\n             " +
                        "<th></th>\r\n        </tr>\r\n        <tr>\r\n            <th><input style=\"text-align" +
                        ": left;\" type=\"checkbox\" id=\"chkallsoft\" style=\"width: 100%\" /></th>\r\n            <th" +
                        "><input type=\"text\" id=\"search_1\" class=\"colsearch\" data-testid=\"input-colsearch-sea" +
                        "rch_1\" style=\"width: 100%\" /></th>\r\n            <th><input type=\"text\" id=\"search_" +
                        "2\" class=\"colsearch\" data-testid=\"input-colsearch-search_2\" style=\"width: 100%\" /></th" +
                        ">\r\n            <th><input type=\"text\" id=\"search_3\" class=\"colsearch\" data-testid=\"i" +
                        "nput-colsearch-search_3\" style=\"width: 100%\" /></th>\r\n            <th></th>\r\n        " +
                        "    <th></th>\r\n        </tr>\r\n    </thead>\r\n    <tbody>\r\n\r\n\r\n       </tbody>\r\n      " +
                        " </table>\r\n    </div>\r\n    <div><a style=\"float: left\" id=\"customlicense\" class=\"" +
                        "customlicense btn\" >Add Software to list</a></div>\r\n     <input type=\"hidden\" autof" +
                        "ocus=\"true\" />\r\n  ");
                return;
            }
            // Writes a bare form with required name and version inputs for the Add new software
            // dialog. It carries no script and no submit control.
            if (((this.Request["action"] == "addnewsoftlicense") 
                        && (this.IsPostBack == false))) {
                @__w.Write("\r\n    <form>\r\n        <table>\r\n            <tbody>\r\n                <tr>\r\n  " +
                        "                  <td>Name</td>\r\n                    <td><input type=\"text\" st" +
                        "yle=\"width:300px;margin-left:20px;\" class=\"required\" name=\"name\"/></td>\r\n         " +
                        "       </tr>\r\n                <tr>\r\n                    <td>Version</td>\r\n     " +
                        "               <td><input type=\"text\" style=\"width:300px;margin-left:20px;\" cl" +
                        "ass=\"required\" name=\"version\"/></td>\r\n                </tr>\r\n            </tbody" +
                        ">\r\n        </table>\r\n    </form>\r\n");
                return;
            }
            // Writes the new-order dialog: a date picker set up with the user's format, then
            // Form2. The form's labels depend on the to and type values in the opening link, for
            // example addorder&to=sql&type=server&id=7 from the SQL orders tab.
            if (((this.Request["action"] == "addorder") 
                        && (this.IsPostBack == false))) {
                @__w.Write("    \r\n  \r\n  \r\n          <script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n\r\n              //set datepickers\r\n              $(" +
                        "\".datepicker\").datepicker({ dateFormat: \'");
                @__w.Write(global::LS.User.Current().JDateFormat);
                @__w.Write("\', firstDay: \'");
                @__w.Write(global::LS.User.Current().Firstdayofweek);
                @__w.Write("\' });\r\n              \r\n          </script>\r\n  ");
                // Controls[2] is Form2. It is rendered after the picker script, so the .datepicker
                // selector in that script runs before the Orderdate input is in the fragment.
                parameterContainer.Controls[2].RenderControl(@__w);
                @__w.Write("\r\n  \r\n     ");
                return;
            }
            // Renders only Form3, the multipart upload form. The opening links add to=os or
            // to=sql, but this branch and __RenderForm3 do not read to.
            if (((this.Request["action"] == "adddoc") 
                        && (this.IsPostBack == false))) {
                // Controls[3] is Form3, the upload form with its four server controls.
                parameterContainer.Controls[3].RenderControl(@__w);
                @__w.Write("\r\n \r\n\r\n  ");
                return;
            }
            // Writes the operating-system picker. Unlike the software picker, its rows come from a
            // query run here, and DataTables works on them in the browser without paging requests.
            // Selections are stored as a JSON array of the name cells' HTML in Form4's hidden
            // selected input. New names can be added through the addnewos dialog.
            if (((this.Request["action"] == "addos") 
                        && (this.IsPostBack == false))) {
                @__w.Write("\r\n  \r\n  <script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // Here the select-all box refuses only when the single filter is empty and more
                // than 30 rows are showing. Every redraw re-inserts custom entries, clears all
                // checkboxes and selected rows, and then recounts the selection, leaving it at
                // zero.
                @__w.Write("\" type=\"text/javascript\">\r\n\r\n      var customAddedOS = new Array();\r\n\r\n      var " +
                        "table = $(\'#addsofttable\').dataTable({\r\n          \"bScrollInfinite\": true,\r\n       " +
                        "   \"bScrollCollapse\": true,\r\n          \"width\": 620,\r\n          \"bSort\": false,\r\n   " +
                        "       \"bAutoWidth\": false, //speed boost\r\n          \"bDeferRender\": true, //speed" +
                        " boost\r\n          //\"bStateSave\": true, //cookie for saving state\r\n          \"sSc" +
                        "rollY\": $(\"#tblsoftwrap\").height() - 15,\r\n          \"iDisplayLength\": 80,\r\n        " +
                        "  \"fnInfoCallback\": function (oSettings, iStart, iEnd, iMax, iTotal, sPre) {\r\n        " +
                        "      window.itotal = iTotal;\r\n              $(\"#ui-dialog-title-DialogLoader\").html" +
                        "(\"Add software (\" + iTotal + \")\");\r\n              return \"Results: \" + iTotal;\r\n       " +
                        "   },\r\n          \"fnInitComplete\": function (oSettings, json) {\r\n\r\n              $(\"" +
                        ".ui-dialog-buttonset\").children().first(\"button\").addClass(\"ui-state-disabled\");\r\n    " +
                        "          $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", true" +
                        ");\r\n              $(\".ui-dialog-buttonset\").children().first(\"button\").find(\"span\").tex" +
                        "t(\"Add\");\r\n\r\n              $(document).off(\"click\", \"#addsofttable.selecttable tbody tr" +
                        "\");\r\n              $(document).on(\"click\", \"#addsofttable.selecttable tbody tr\", func" +
                        "tion (event) {\r\n                  if ($(this).children(\":first\").hasClass(\"dataTables" +
                        "_empty\")) return false;\r\n                  if (!$(this).hasClass(\"selectedrow\")) {\r\n  " +
                        "                    $(this).addClass(\"selectedrow\");\r\n                      $(this)." +
                        "find(\'.chkos\').prop(\'checked\', true);\r\n                  }\r\n                  else" +
                        " {\r\n                      $(this).removeClass(\"selectedrow\");\r\n                      " +
                        "$(this).find(\'.chkos\').prop(\'checked\', false);\r\n                  }\r\n             " +
                        "     \r\n                  handleOSAddSelection();\r\n              });\r\n\r\n              " +
                        "$(document).on(\'click\', \'#chkallos\', function () {\r\n                  if ($(this).pro" +
                        "p(\'checked\')) {\r\n                      if ($(\'#search_1\').val() == \'\' && $(\'#addsoftta" +
                        "ble.selecttable tbody tr\').length > 30) {\r\n                          $(this).prop(\'c" +
                        "hecked\', false);\r\n                          CustomAlert(\'Too much software in the lis" +
                        "t!\', \'Info\', \'info\');\r\n                      }\r\n                      else $(\'#ad" +
                        "dsofttable.selecttable tbody tr\').each(function () {\r\n                          if (!" +
                        "$(this).hasClass(\'selectedrow\')) $(this).trigger(\'click\');\r\n                      })" +
                        ";\r\n                  }\r\n                  else {\r\n                      $(\'#addsoft" +
                        "table.selecttable tbody tr\').each(function () {\r\n                          if ($(this" +
                        ").hasClass(\'selectedrow\')) $(this).trigger(\'click\');\r\n                      });\r\n   " +
                        "               }\r\n              });\r\n          },\r\n          \"fnDrawCallback\": funct" +
                        "ion() {\r\n              for (var i = customAddedOS.length - 1; i > -1; i--) {\r\n         " +
                        "         addCustomOSItem(customAddedOS[i]);\r\n              }\r\n              if ($(\'#" +
                        "tblsoftwrap tbody tr\').length > 1) {\r\n                $(\'#tblsoftwrap .dataTables_empty" +
                        "\').parent().remove();\r\n              }\r\n              $(\'#addsofttable_wrapper .dataTabl" +
                        "es_scrollBody\').css(\'height\', \'345px\');\r\n              $(\'#chkallos\').prop(\'checked\'," +
                        " false);\r\n              $(\'#addsofttable .chkos\').prop(\'checked\', false);\r\n            " +
                        "  $(\'#addsofttable tr\').removeClass(\'selectedrow\');\r\n              handleOSAddSelection" +
                        "();\r\n          },\r\n          \"aoColumns\": [\r\n              { \"sWidth\": \"20px\" },\r\n  " +
                        "            { \"sWidth\": \"621px\" },\r\n              { \"sWidth\": \"50px\",sClass: \"alignRig" +
                        "ht\" }\r\n          ]\r\n      });\r\n      $(\".colsearch\").on(\"keyup\", function (parameter" +
                        "s) {\r\n          table.fnFilter(this.value, $(this).parent().index());\r\n      });\r\n      $(" +
                        "document).ready(function () {\r\n          $(\".ui-dialog-buttonset\").before($(\".customl" +
                        "icense\"));\r\n      });\r\n\r\n      $(\".customlicense\").off(\"click\");\r\n      $(\".customl" +
                        "icense\").on(\'click\', function () {\r\n          //event.preventDefault();\r\n          $(" +
                        "\".dataTables_scrollBody\").css(\'height\', \'380px\');\r\n          \r\n          StandardApp" +
                        "endDialog(\"");
                // The Add new OS reply is cut at the first '<' and parsed. Its AddedRows[0] is
                // kept in customAddedOS and inserted as a selected row, and then the selection is
                // recounted.
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("Software/licenses/LicenseActions.aspx?action=addnewos\", \"Add new OS\", function (dat" +
                        "a) {\r\n              var obj = jQuery.parseJSON(data.split(\'<\')[0]);\r\n              cus" +
                        "tomAddedOS.push(obj.AddedRows[0]);\r\n              addCustomOSItem(obj.AddedRows[0], t" +
                        "rue);\r\n              handleOSAddSelection();\r\n          });\r\n\r\n      });\r\n\r\n      function " +
                        "handleOSAddSelection() {\r\n          //put selected items in array\r\n          var sele" +
                        "ctedrows = new Array();\r\n          $(\"#addsofttable tr.selectedrow\").each(function (" +
                        "key, value) {\r\n              selectedrows.push($(value).find(\"td:nth-child(2)\").html" +
                        "());\r\n          });\r\n          $(\"#selected\").prop(\"value\", JSON.stringify(selecte" +
                        "drows));\r\n\r\n          if (selectedrows.length != 0) {\r\n              $(\".ui-dialog-bu" +
                        "ttonset\").children().first(\"button\").prop(\"disabled\", false);\r\n              $(\".ui" +
                        "-dialog-buttonset\").children().first(\"button\").removeClass(\"ui-state-disabled\");\r\n   " +
                        "           $(\".ui-dialog-buttonset\").children().first(\"button\").find(\"span\").text(\"A" +
                        "dd (\" + selectedrows.length + \")\");\r\n          }\r\n          else {\r\n              $" +
                        "(\".ui-dialog-buttonset\").children().first(\"button\").addClass(\"ui-state-disabled\");\r\n" +
                        "              $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", " +
                        "true);\r\n              $(\".ui-dialog-buttonset\").children().first(\"button\").find(\"span\"" +
                        ").text(\"Add\");\r\n          }\r\n      }\r\n\r\n      function addCustomOSItem(item, isnew) {\r\n " +
                        "         var parent = $(\'#addsofttable_wrapper .dataTable\');\r\n          var search1M" +
                        "atches = parent.find(\'#search_1\').val() === \'\' || item[0].indexOf(parent.find(\'#search" +
                        "_1\').val()) > -1;\r\n          if (search1Matches) {\r\n              var classname = $(\"" +
                        "#addsofttable tbody tr\").first().hasClass(\'even\') ? \'odd\' : \'even\';\r\n             " +
                        " $(\"#addsofttable tbody tr\").first().before(\'<tr class=\"\' + classname + (isnew ? \' selec" +
                        "tedrow\' : \'\') + \'\"><td class=\" \"><input type=\"checkbox\" class=\"chkos\" \' + (isnew ? " +
                        "\'checked=\"checked\"\': \'\') + \'></td><td class=\" \">\'+item[0]+\'</td><td style=\"text-align" +
                        ":right\" class=\" \">0</td></tr>\');\r\n              if(isnew) $(\'#tblsoftwrap .dataTab" +
                        "les_empty\').parent().remove();\r\n          }\r\n      }\r\n  </script>\r\n  <style type=" +
                        "\"text/css\">\r\n      #addsofttable_filter {\r\n          display: none;\r\n      }\r\n    " +
                        "  .colsearch {\r\n          background: url(\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/search.png\") no-repeat scroll right center #FFFFFF;\r\n    border: 1px soli" +
                        "d #CCCCCC;\r\n    font-size: 10px;\r\n      }\r\n            #addsofttable td {\r\n     " +
                        "     overflow: hidden;\r\n          white-space: nowrap;\r\n          text-overflow: e" +
                        "llipsis;\r\n      }\r\n      #addsofttable {\r\n          /*table-layout: fixed;*/\r\n   " +
                        "        \r\n      }\r\n            #DialogLoader {\r\n          padding: 0px;\r\n       " +
                        "         overflow: hidden;\r\n        \r\n      }\r\n     #customlicenses{\r\n           " +
                        "background: #0571A6 !important;\r\n            border-color: #045A8B !important;\r\n  " +
                        "          color: #FFFFFF !important;\r\n            border-radius: 3px 3px 3px 3px;" +
                        "\r\n            border-style: solid;\r\n            border-width: 1px;\r\n            c" +
                        "ursor: pointer;\r\n            font-size: 12px;\r\n            font-weight:bold;\r\n     " +
                        "       margin: 4px;\r\n            overflow: visible;\r\n            padding: 4.8px 8p" +
                        "x;\r\n            vertical-align: top;\r\n            width: auto;\r\n            margin-" +
                        "top: 0;\r\n            font-family: Arial,sans-serif;\r\n            text-decoration:" +
                        " none;\r\n            text-shadow: none;  \r\n            float:left !important;\r\n     " +
                        "       position:absolute;\r\n     }\r\n       #customlicenses:hover{\r\n           backgr" +
                        "ound: #0571A6;\r\n            border-color: #045A8B;\r\n            color: #FFFFFF !imp" +
                        "ortant;\r\n            border-radius: 3px 3px 3px 3px;\r\n            border-style: sol" +
                        "id;\r\n            border-width: 1px;\r\n            cursor: pointer;\r\n            font-" +
                        "size: 12px;\r\n     }\r\n     .alignRight { text-align: right; }\r\n\r\n  </style>\r\n\r\n  \r" +
                        "\n\r\n");
                // Controls[4] is Form4 with the hidden selected input. It precedes the table it
                // collects from.
                parameterContainer.Controls[4].RenderControl(@__w);
                @__w.Write("\r\n\r\n    <div id=\"tblsoftwrap\" style=\"height: 400px; width: 700px; overflow: hidde" +
                        "n;\">\r\n    <table cellpadding=\"1\" cellspacing=\"1\" class=\"selecttable\" id=\"addsofttabl" +
                        "e\">\r\n    <thead>\r\n        <tr>\r\n            <th>&nbsp;</th>\r\n            <th>Operatin" +
                        "g System</th>\r\n            <th class=\"alignRight\">Total</th>\r\n        </tr>\r\n   " +
                        "     <tr>\r\n            <th width=\"20\"><input style=\"text-align: left;\" type=\"checkb" +
                        "ox\" id=\"chkallos\" style=\"width: 100%\"/></th>\r\n            <th width=\"625\"><input typ" +
                        "e=\"text\" id=\"search_1\" class=\"colsearch\" data-testid=\"input-colsearch-search_1\" style=" +
                        "\"width: 625px;\" /></th>\r\n            <th></th>\r\n        </tr>\r\n    </thead>\r\n    <tb" +
                        "ody>\r\n        ");
                // The rows for this picker are queried here rather than taken from Dtresults.
                System.Data.DataTable dt;
                // An id of "-1" lists operating systems not present in any row of tblOsLicenses.
                // Any other id lists those not yet linked to that license in tblOssubLicenses.
                // Both queries count only assets whose tblAssetCustom.State is 1 and order by that
                // count, largest first.
                if ((this.Request["id"] == "-1")) {
                    // The name is Caption and OtherTypeDescription joined by one space, with nulls
                    // turned into empty strings and both ends trimmed. For example, Caption "X"
                    // with a null description gives "X " and then "X". The same expression appears
                    // in the SELECT, the WHERE and the GROUP BY, so the NOT IN test compares the
                    // names the list shows.
                    dt = LS.DB.ExecuteDataset("SELECT     RTRIM(LTRIM(COALESCE(tblOperatingsystem.Caption, \'\') + \' \' + COALESCE (tblOperating" +
                                "system.OtherTypeDescription, \'\'))) AS OS, COUNT(tblOperatingsystem.OSID) AS Tot" +
                                "al FROM         tblOperatingsystem INNER JOIN tblAssets ON tblOperatingsyst" +
                                "em.AssetID = tblAssets.AssetID INNER JOIN tblAssetCustom ON tblAssets.AssetID =" +
                                " tblAssetCustom.AssetID WHERE     (tblAssetCustom.State = 1) AND (RTRIM(L" +
                                "TRIM(COALESCE(Caption, \'\') + \' \' + COALESCE(OtherTypeDescription, \'\'))) NOT IN" +
                                " (SELECT OS FROM tblOsLicenses)) GROUP BY RTRIM(LTRIM(COALESCE(tblOperatingsyste" +
                                "m.Caption, \'\') + \' \' + COALESCE (tblOperatingsystem.OtherTypeDescription, \'\'))" +
                                ") order by Total desc");
                }
                else {
                    // This id is parsed to int before it becomes @id, so a non-numeric id throws
                    // FormatException here, before any row is written.
                    dt = LS.DB.ExecuteDataset("SELECT     RTRIM(LTRIM(COALESCE(tblOperatingsystem.Caption, \'\') + \' \' + COALESCE (tblOperating" +
                                "system.OtherTypeDescription, \'\'))) AS OS, COUNT(tblOperatingsystem.OSID) AS Tot" +
                                "al FROM         tblOperatingsystem INNER JOIN tblAssets ON tblOperatingsyst" +
                                "em.AssetID = tblAssets.AssetID INNER JOIN tblAssetCustom ON tblAssets.AssetID =" +
                                " tblAssetCustom.AssetID WHERE     (tblAssetCustom.State = 1) AND (RTRIM(L" +
                                "TRIM(COALESCE(Caption, \'\') + \' \' + COALESCE(OtherTypeDescription,\'\'))) NOT IN (" +
                                "SELECT OS FROM tblOssubLicenses WHERE OSLicenseidID=@id)) GROUP BY RTRIM(LTRIM(" +
                                "COALESCE(tblOperatingsystem.Caption, \'\') + \' \' + COALESCE (tblOperatingsystem." +
                                "OtherTypeDescription, \'\'))) order by Total desc", LS.DB.NewDBParameter("@id", int.Parse(this.Request["id"])));
                }
                // Rows are written in query order. Each checkbox has class chkos, which the
                // row-click handler toggles.
                foreach (System.Data.DataRow row in dt.Rows) {
                    @__w.Write("\r\n           <tr>\r\n               <td><input type=\"checkbox\" class=\"c" +
                            "hkos\"/></td>\r\n               <td>");
                    // The name and count are HtmlEncoded. The name cell is the second column,
                    // which handleOSAddSelection reads.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(row["OS"]));
                    @__w.Write(" </td>\r\n               <td style=\"text-align:right\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Total"]));
                    @__w.Write("</td>\r\n           </tr>\r\n  \r\n           ");
                }
                @__w.Write("\r\n\r\n\r\n       </tbody>\r\n       </table>\r\n       \r\n       </div>\r\n       <div>" +
                        "<a style=\"float: left\" id=\"customlicenses\" class=\"customlicense btn\" >Add Operatin" +
                        "g system to list</a></div>\r\n       <input type=\"hidden\" autofocus=\"true\" />\r\n  ");
                return;
            }
            // Writes a bare form with one required addOS input for the Add new OS dialog, whose
            // reply the addos script parses.
            if (((this.Request["action"] == "addnewos") 
                        && (this.IsPostBack == false))) {
                @__w.Write("\r\n    <form> Operating system  <input type=\"text\" style=\"width:300px;m" +
                        "argin-left:20px;\" class=\"required\" name=\"addOS\"/></form>\r\n  \r\n\r\n  ");
                return;
            }
            // Uses the same save flow as getinfo, bound to the savetabOS class: validate, post the
            // serialized form to getosinfo for this id, then either show "saved" and reload #frmos
            // or show Emsg. The branch then writes frmos. No date picker is set up because that
            // form has no date input.
            if (((this.Request["action"] == "getosinfo") 
                        && ((this.IsPostBack == false) 
                        && (this.Request["id"] != "")))) {
                @__w.Write("\r\n<script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n    //save form\r\n    $(\".savetabOS\").off(\"click\");\r\n  " +
                        "  $(\".savetabOS\").on(\"click\", function (event) {\r\n        event.preventDefault()" +
                        ";\r\n        var form = $(this).closest(\"form\");\r\n\r\n        //Validate\r\n        form." +
                        "validate({\r\n            errorPlacement: function (error, element) {\r\n              " +
                        "  //error.appendTo(element.parent().next());\r\n                //element.parent().a" +
                        "ppend(\"<span class=\'rred\'>*</span>\");\r\n\r\n            },\r\n            invalidHandler: f" +
                        "unction (e, validator) {\r\n                var errors = validator.numberOfInvalids();\r" +
                        "\n                if (errors) {\r\n                    $(this).find(\"div.verror\").remove" +
                        "();\r\n                    $(this).append(\"<div class=\'verror\' style=\'float:left;\'></div>" +
                        "\");\r\n                    var message = \"\";\r\n                   \r\n                    $(v" +
                        "alidator.errorList).each(function (key, val) {\r\n                        //only add uni" +
                        "que errors\r\n                        if (message.indexOf(val.message) == -1) message " +
                        "+= \"<span class=\'rred\'>* \" + val.message + \"</span><br />\";\r\n                    });\r\n" +
                        "                    $(\"div.verror\").html(message);\r\n                    $(\"div.verr" +
                        "or\").show();\r\n                } else {\r\n                    $(\"div.verror\").hide(" +
                        ");\r\n                }\r\n            }\r\n        });\r\n        var isValid = form.valid" +
                        "();\r\n        if (isValid) {\r\n            $(\"div.verror\").remove();\r\n            // S" +
                        "ave Dialog\r\n            $.post(\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("Software/licenses/LicenseActions.aspx?action=getosinfo&id=");
                // The save URL and the reload URL both use the parsed id, so a save reloads the
                // same license's form.
                @__w.Write(int.Parse(this.Request["id"]));
                @__w.Write("\", form.serialize(), function (data) {\r\n                data = JSON.parse(data);\r" +
                        "\n                if (!data.Error) {\r\n                    $(\"#saveostabtext\").html(" +
                        "\"saved\");\r\n                    $(\"#saveostabtext\").show();\r\n                    $(" +
                        "\"#saveostabtext\").fadeToggle(\"slow\", \"linear\");\r\n                    $(\"#frmos\").lo" +
                        "ad(\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("Software/licenses/LicenseActions.aspx?action=getosinfo&id=");
                @__w.Write(int.Parse(this.Request["id"]));
                @__w.Write("\");\r\n                } else {\r\n                    CustomAlert(data.Emsg, \"\", \"e" +
                        "rror\");\r\n                }\r\n                \r\n            });\r\n        }\r\n        " +
                        "\r\n    });\r\n\r\n    \r\n\r\n\r\n</script>\r\n<style type=\"text/css\">\r\n    .disabled {\r\n  " +
                        "      font-style: italic;\r\n        color: grey;\r\n    }\r\n\r\n    .tabform input[typ" +
                        "e=\"date\"],.tabform input[type=\"text\"]{\r\n        width: 100%;\r\n    }\r\n    .tabform se" +
                        "lect {\r\n        width: 100%;\r\n    }\r\n\r\n\r\n</style>\r\n\r\n    \r\n\r\n\r\n    ");
                // Controls[5] is frmos.
                parameterContainer.Controls[5].RenderControl(@__w);
                @__w.Write("\r\n\r\n\r\n    ");
                return;
            }
            // Lists the operating systems linked to the license, with OSLicensesubid kept in a
            // dummy cell. The add link opens the addos dialog. A JSON reply without Error is
            // handed to AddtoTable for ossoftware, and an Emsg is still shown when Error is false.
            if (((this.Request["action"] == "getossoftware") 
                        && (this.Request["id"] != ""))) {
                @__w.Write("\r\n  <script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n\r\n      window.tables[\"ossoftware\"] = MakeConfigtabl" +
                        "esArray(\"#ossoftware\", \"LicenseActions.aspx\")[\"ossoftware\"];\r\n\r\n      $(\"[rel=\'osso" +
                        "ftware\']\").off(\"click\");\r\n      $(\"[rel=\'ossoftware\']\").on(\"click\", function (even" +
                        "t) {\r\n          event.preventDefault();\r\n          var r = \"\";\r\n\r\n          StandardD" +
                        "ialog($(this).attr(\'href\'), \"Add operating system\", function (data) {\r\n              r" +
                        " = $.parseJSON(data);\r\n              if (r.Error) {\r\n                  $(\".ui-dialog-" +
                        "buttonpane .verror\").remove();\r\n                  $(\".ui-dialog-buttonpane\").append(" +
                        "\"<div style=\'float: right; margin-top:30px; margin-left:-30px;\' class=\'verror\'><span" +
                        " class=\'rred\' style=\'margin-left:-30px;\'>Error while saving:<br /> \" + r.Emsg + \"</span" +
                        "><br></div>\");\r\n                  return false;\r\n              } else if (r.Emsg != \"" +
                        "\") {\r\n                  CustomAlert(r.Emsg, \'Info\', \'error\');\r\n              }\r\n\r\n        " +
                        "      AddtoTable(window.tables[\'ossoftware\'], r);\r\n              return true;\r\n     " +
                        "     }, undefined, undefined, undefined, undefined);\r\n\r\n      });\r\n\r\n  </script>\r" +
                        "\n\r\n   <a href=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("Software/licenses/LicenseActions.aspx?action=addos&id=");
                // The link passes the parsed id to addos, so the picker queries tblOssubLicenses
                // for this license. Only an id of "-1" makes it use tblOsLicenses.
                @__w.Write(int.Parse(this.Request["id"]));
                @__w.Write("\" title=\"add software\" class=\"AddForm btn\" rel=\"ossoftware\">   <img width=\"10" +
                        "\" height=\"10\" src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/plus.png\" style=\"padding-top:2px\"/>&nbsp;Add Operating System</a>\r\n      " +
                        "<br class=\"clear\" />\r\n   <br/>\r\n        <table id=\"ossoftware\" class=\"configt" +
                        "able\">\r\n                       <col width=\"16\" />\r\n                <col width=" +
                        "\"350\" />\r\n                \r\n              \r\n                <col width=\"16\" />\r\n" +
                        "            <thead><tr>\r\n                       <th width=\"16\"></th>\r\n           " +
                        "       <th>Operating System</th>\r\n                  <th class=\"dummy\"></th>\r\n     " +
                        "             <th width=\"16\"></th>\r\n            \r\n            </tr></thead>\r\n      " +
                        "      <tbody>\r\n                ");
                // Each row shows the name and keeps OSLicensesubid in the hidden cell that the
                // delossoftware link's row holds.
                foreach (System.Data.DataRow item in this.Dtresults.Rows) {
                    @__w.Write("          \r\n                <tr>\r\n                    <td><img src=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/os.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td axi" +
                            "s=\"OS\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["OS"]));
                    @__w.Write("</td>\r\n                    <td axis=\"OSLicensesubid\" class=\"dummy\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["OSLicensesubid"]));
                    @__w.Write("</td>\r\n                     <td style=\"text-align: center;\"><a href=\"#\" rel=\"delos" +
                            "software\" class=\"table-action-deletelink\"><img src=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </" +
                            "tr>\r\n                  ");
                }
                @__w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/os.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td axis=\"" +
                        "OS\"></td>\r\n                    <td axis=\"OSLicensesubid\" class=\"dummy\"></td>\r\n      " +
                        "       \r\n                     <td style=\"text-align: center;\"><a href=" +
                        "\"#\" rel=\"delossoftware\" class=\"table-action-deletelink\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr" +
                        ">\r\n\r\n            </tbody>\r\n        </table>\r\n");
                return;
            }
            // Order list for an operating-system license. The add link sends to=os, and because
            // __RenderForm2 only tests for to=sql, the dialog shows the plain license labels and
            // the License key field.
            if (((this.Request["action"] == "getosorders") 
                        && (this.Request["id"] != ""))) {
                @__w.Write("\r\n  <script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n\r\n      window.tables[\"osorderstable\"] = MakeConfigt" +
                        "ablesArray(\"#osorderstable\", \"LicenseActions.aspx\")[\"osorderstable\"];\r\n\r\n  </script>" +
                        "\r\n\r\n   <a href=\"");
                @__w.Write(global::LS.General.PathPrefix());
                // The parsed id follows to=os in the add-order URL.
                @__w.Write("Software/licenses/LicenseActions.aspx?action=addorder&to=os&id=");
                @__w.Write(int.Parse(this.Request["id"]));
                @__w.Write("\" title=\"add order\" class=\"AddForm btn\" rel=\"osorderstable\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add ord" +
                        "er</a>\r\n      <br class=\"clear\" />\r\n   <br/>\r\n        <table id=\"osorderstable\"" +
                        " class=\"configtable\">\r\n                       <col width=\"16\" />\r\n               " +
                        " <col width=\"50\" />\r\n                <col width=\"50\" />\r\n                <col width" +
                        "=\"50\" />\r\n                <col width=\"50\" />\r\n                <col width=\"50\" />\r\n " +
                        "               <col width=\"50\" />\r\n\r\n                <col width=\"16\" />\r\n          " +
                        "  <thead><tr>\r\n                  <th width=\"16\"></th>\r\n                  <th>Order da" +
                        "te</th>\r\n                  <th>#Licenses</th>\r\n                  <th>Price (");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.currentsymbol));
                @__w.Write(")</th>\r\n                  <th>Order nr</th>\r\n                  <th>Comments</th>" +
                        "\r\n                  <th>License key</th>\r\n                  <th class=\"dummy\"></th" +
                        ">\r\n                  <th width=\"16\"></th>\r\n                    \r\n            </t" +
                        "r></thead>\r\n            <tbody>\r\n                ");
                // Same columns as the plain order table, with OSLicensesuborderid in the hidden
                // key cell.
                foreach (System.Data.DataRow item in this.Dtresults.Rows) {
                    @__w.Write("          \r\n                <tr>\r\n                    <td><img src=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/page_edit.png\" width=\"16\" height=\"16\"></td>\r\n                    " +
                            "<td axis=\"Orderdate\" class=\"date\">");
                    @__w.Write(global::LS.CF.LicenseActions.FormatDateTime(item["Orderdate"].ToString()));
                    @__w.Write("</td>\r\n                    <td axis=\"Nrlicenses\" class=\"digits\">");
                    @__w.Write(item["Nrlicenses"]);
                    @__w.Write("</td>\r\n                    <td axis=\"Priceperlicense\" class=\"tempCurrency\">");
                    @__w.Write(this.FormatCurrency(item["Priceperlicense"].ToString(), this.currentsymbol));
                    @__w.Write("</td>\r\n                    <td axis=\"Ordernumber\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Ordernumber"]));
                    @__w.Write("</td>\r\n                    <td axis=\"Comments\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Comments"]));
                    @__w.Write("</td>\r\n                    <td axis=\"Licensekey\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Licensekey"]));
                    @__w.Write("</td>\r\n                    <td class=\"dummy\" axis=\"OSLicensesuborderid\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["OSLicensesuborderid"]));
                    @__w.Write("</td>\r\n                    <td style=\"text-align: center;\"><a href=\"#\" rel=\"del" +
                            "osorder\" class=\"table-action-deletelink\"><img src=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </t" +
                            "r>\r\n                  ");
                }
                @__w.Write("\r\n                  \r\n                <tr class=\"dummy\">\r\n                    " +
                        "<td><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/page_edit.png\" width=\"16\" height=\"16\"></td>\r\n                    <td a" +
                        "xis=\"Orderdate\" class=\"date\"></td>\r\n                    <td axis=\"Nrlicenses\" class=" +
                        "\"digits\"></td>\r\n                    <td axis=\"Priceperlicense\" class=\"tempCurren" +
                        "cy\"></td>\r\n                    <td axis=\"Ordernumber\"></td>\r\n                    " +
                        "<td axis=\"Comments\"></td>\r\n                    <td axis=\"Licensekey\"></td>\r\n     " +
                        "               <td class=\"dummy\" axis=\"OSLicensesuborderid\"></td>\r\n                 " +
                        "   <td style=\"text-align: center;\"><a href=\"#\" rel=\"delosorder\" class=\"table-actio" +
                        "n-deletelink\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr" +
                        ">\r\n                  \r\n\r\n            </tbody>\r\n        </table>\r\n");
                return;
            }
            // Document list for an operating-system license. File links go to getosdocfile, the
            // add link sends to=os, and AddDoc adds the returned row to docstableos or shows Emsg
            // in the dialog.
            if (((this.Request["action"] == "getosdocs") 
                        && (this.Request["id"] != ""))) {
                @__w.Write("\r\n  <script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n      window.tables[\"docstableos\"] = MakeConfigtabl" +
                        "esArray(\"#docstableos\", \"LicenseActions.aspx\")[\"docstableos\"];\r\n\r\n      $(\"#addocdo" +
                        "s\").off(\"click\");\r\n      $(\"#addocdos\").on(\"click\", function (event) {\r\n          e" +
                        "vent.preventDefault();\r\n          StandardDialog($(\"#addocdos\").attr(\"href\"), \"Uploa" +
                        "d file\", AddDoc);\r\n      });\r\n\r\n      function AddDoc(data) {\r\n          var json = JS" +
                        "ON.parse(data);\r\n          //ADD to GUI\r\n          if (!json.Error) {\r\n               " +
                        "AddtoTable(window.tables[\"docstableos\"], json);\r\n          } else {\r\n              $" +
                        "(\'.verror\').html(\'\');\r\n              if ($(\'#DialogLoader\').parent().find(\'.ui-dialog-" +
                        "buttonpane .verror\').length > 0) $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpa" +
                        "ne .verror\').html($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').h" +
                        "tml() + \'<span class=\"rred\">\' + json.Emsg + \'</span>\');\r\n              else $(\'#Dial" +
                        "ogLoader\').parent().find(\'.ui-dialog-buttonpane\').prepend(\'<div class=\"verror\" style=" +
                        "\"float: left;\" data-cy=\"errormessage\"><span class=\"rred\">\' + json.Emsg + \'</span><br>" +
                        "</div>\');\r\n              return false;\r\n          }\r\n      }\r\n\r\n  </script>\r\n    <" +
                        "style type=\"text/css\">\r\n        #frfileuploados iframe {\r\n            border: none" +
                        ";\r\n            width: 100%;\r\n            height: 150px;\r\n            overflow: hidde" +
                        "n;\r\n            \r\n        }\r\n      \r\n      \r\n    </style>\r\n  \r\n   <a class=\"btn" +
                        "\" href=\"");
                @__w.Write(global::LS.General.PathPrefix());
                // The add link places to=os before the parsed id.
                @__w.Write("Software/licenses/LicenseActions.aspx?action=adddoc&to=os&id=");
                @__w.Write(int.Parse(this.Request["id"]));
                @__w.Write("\" id=\"addocdos\" title=\"add doc\" rel=\"docstableos\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Do" +
                        "cument</a>\r\n   <br class=\"clear\"/> <br />\r\n        <table id=\"docstableos\" clas" +
                        "s=\"configtable\" style=\"width: 100%\">\r\n                <col width=\"2%\" />\r\n                " +
                        "<col width=\"150\" />\r\n                <col width=\"20%\"/>\r\n                <col width=" +
                        "\"2%\" />\r\n            <thead><tr>\r\n                 <th width=\"18\"></th>\r\n            " +
                        "      <th>document</th>\r\n                  <th class=\"dummy\"></th>\r\n                " +
                        "  <th>Comments</th>\r\n                  <th width=\"18\"></th>\r\n            </tr></the" +
                        "ad>\r\n            <tbody>\r\n                ");
                foreach (System.Data.DataRow item in this.Dtresults.Rows) {
                    @__w.Write("          \r\n                <tr>\r\n                    <td><img src=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/file.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td><a" +
                            " href=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    // Each link uses the row's Doclink as the id for getosdocfile, and Doclink is
                    // also kept in the hidden cell.
                    @__w.Write("Software/licenses/LicenseActions.aspx?action=getosdocfile&id=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Doclink"]));
                    @__w.Write("\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Docname"]));
                    @__w.Write("</a></td>\r\n                    <td axis=\"LicensesubdocID\" class=\"dummy\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Doclink"]));
                    @__w.Write("</td>\r\n                    <td axis=\"Comments\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Comments"]));
                    @__w.Write("</td>\r\n                    <td style=\"text-align: center;\"><a href=\"#\" rel=\"delo" +
                            "sdoc\" class=\"table-action-deletelink\"><img src=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </" +
                            "tr>\r\n                ");
                }
                @__w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/file.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td></td>" +
                        "\r\n                    <td axis=\"LicensesubdocID\" class=\"dummy\"></td>\r\n                  " +
                        "  <td axis=\"Comments\"></td>\r\n                    <td style=\"text-align: center;\">" +
                        "<a href=\"#\" rel=\"delosdoc\" class=\"table-action-deletelink\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr" +
                        ">\r\n            </tbody>\r\n        </table>\r\n\r\n");
                return;
            }
            // Writes Form5, the group-name input for a new SQL license, with a style that removes
            // the dialog container's padding.
            if (((this.Request["action"] == "addsqllicense") 
                        && (this.IsPostBack == false))) {
                @__w.Write("\r\n  \r\n  <script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n      //$(\".ui-dialog-buttonset\").children().first" +
                        "().find(\".ui-button-text\").html(\"Add\");\r\n  </script>\r\n  <style type=\"text/css\">\r" +
                        "\n      #DialogLoader {\r\n        padding: 0px;\r\n      }      \r\n  </style>\r\n\r\n");
                // Controls[6] is Form5, whose input is named selected.
                parameterContainer.Controls[6].RenderControl(@__w);
                @__w.Write("\r\n  \r\n   ");
                return;
            }
            // Sets up the SQL license tab: date pickers, a save handler delegated from document to
            // .savetabSql, and change handlers for the license type and shared CALs. It then
            // writes Form6. Delegating from document, with off first, keeps one save handler even
            // though Form6 is reloaded after each save.
            if (((this.Request["action"] == "getsqlinfo") 
                        && ((this.IsPostBack == false) 
                        && (this.Request["id"] != "")))) {
                @__w.Write("\r\n<script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n    \r\n    $(\".datepicker\").datepicker({ dateFormat: " +
                        "\'");
                @__w.Write(global::LS.User.Current().JDateFormat);
                @__w.Write("\', firstDay: \'");
                @__w.Write(global::LS.User.Current().Firstdayofweek);
                // On a type change, the handler enables or disables the same inputs that
                // __RenderForm6 greys at render time, and rewrites both labels. For example,
                // choosing "5" enables LicenseExpirationSQL and PricePerTerm, disables NrOfTerms,
                // SharedCALs and PriceperlicenseSQL, and labels the price "Price / Month:".
                // DisableInput both sets disabled and greys the row.
                @__w.Write("\' });\r\n\r\n    //save form\r\n    $(document).off(\'click\', \'.savetabSql\');\r\n    $" +
                        "(document).on(\'click\', \'.savetabSql\', function (event) {\r\n        event.preventDe" +
                        "fault();\r\n        var form = $(this).closest(\"form\");\r\n\r\n        //Validate\r\n     " +
                        "   form.validate({\r\n            errorPlacement: function (error, element) {\r\n      " +
                        "          //error.appendTo(element.parent().next());\r\n                //element.p" +
                        "arent().append(\"<span class=\'rred\'>*</span>\");\r\n\r\n            },\r\n            inval" +
                        "idHandler: function (e, validator) {\r\n                var errors = validator.numberOf" +
                        "Invalids();\r\n                if (errors) {\r\n                    $(this).find(\"div.verr" +
                        "or\").remove();\r\n                    $(this).append(\"<div class=\'verror\' style=\'float:l" +
                        "eft;\'></div>\");\r\n                    var message = \"\";\r\n                  \r\n             " +
                        "       $(validator.errorList).each(function (key, val) {\r\n                        //on" +
                        "ly add unique errors\r\n                        if (message.indexOf(val.message) == -1" +
                        ") message += \"<span class=\'rred\'>* \" + val.message + \"</span><br />\";\r\n                   " +
                        " });\r\n                    $(\"div.verror\").html(message);\r\n                    $(\"div" +
                        ".verror\").show();\r\n                } else {\r\n                    $(\"div.verror\").hid" +
                        "e();\r\n                }\r\n            }\r\n        });\r\n        var isValid = form.valid" +
                        "();\r\n        if (isValid) {\r\n            $(\"div.verror\").remove();\r\n            // S" +
                        "ave Dialog\r\n            $.post(\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("Software/licenses/LicenseActions.aspx?action=getsqlinfo&id=");
                // A successful save reloads #Form6 from the same getsqlinfo URL, which rewrites
                // the form from the stored values.
                @__w.Write(int.Parse(this.Request["id"]));
                @__w.Write("\", form.serialize(), function (data) {\r\n                data = JSON.parse(data);\r" +
                        "\n                if (!data.Error) {\r\n                    $(\"#savesqltabtext\").html(\"sav" +
                        "ed\");\r\n                    $(\"#savesqltabtext\").show();\r\n                    $(\"#sav" +
                        "esqltabtext\").fadeToggle(\"slow\", \"linear\");\r\n                    $(\"#Form6\").load(\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("Software/licenses/LicenseActions.aspx?action=getsqlinfo&id=");
                @__w.Write(int.Parse(this.Request["id"]));
                @__w.Write("\");\r\n                } else {\r\n                    CustomAlert(data.Emsg, \"\"" +
                        ", \"error\");\r\n                }\r\n            });\r\n        }\r\n        \r\n    });\r\n    " +
                        "\r\n    $(document).on(\'change\', \'#LicenseTypeSQL\', function() {\r\n        var type = \'" +
                        "\';\r\n        switch($(this).val()) {\r\n        case \'2\':\r\n            type = \'Proc" +
                        "essor\';\r\n            break;\r\n        case \'3\':\r\n            type = \'Core\';\r\n     " +
                        "       break;\r\n        case \'4\':\r\n            type = \'CAL\';\r\n            EnableInp" +
                        "ut($(\'#SharedCALs\'));\r\n            break;\r\n        case \'5\':\r\n            type =" +
                        " \'Month\';\r\n            EnableInput($(\'#LicenseExpirationSQL\'));\r\n            Disa" +
                        "bleInput($(\'#NrOfTerms\'));\r\n            EnableInput($(\'#PricePerTerm\'));\r\n         " +
                        "   break;\r\n        default :\r\n            type = \'Server\';\r\n            DisableInpu" +
                        "t($(\'#NrOfTerms\'));\r\n            DisableInput($(\'#PricePerTerm\'));\r\n            bre" +
                        "ak;      \r\n        }\r\n        \r\n        if($(this).val() != \'4\') {\r\n            Disa" +
                        "bleInput($(\'#SharedCALs\'));\r\n        }\r\n        if($(this).val() != \'5\') {\r\n            " +
                        "DisableInput($(\'#LicenseExpirationSQL\'));\r\n        }\r\n        if($(this).val() != " +
                        "\'1\' && $(this).val() != \'5\') {\r\n            EnableInput($(\'#NrOfTerms\'));\r\n           " +
                        " EnableInput($(\'#PricePerTerm\'));\r\n        }\r\n        \r\n        if($(this).val() ==" +
                        " \'4\' || $(this).val() == \'1\') {\r\n            EnableInput($(\'#PriceperlicenseSQL\'));\r" +
                        "\n        }\r\n        else {\r\n            DisableInput($(\'#PriceperlicenseSQL\'));\r\n   " +
                        "     }\r\n\r\n        if(($(this).val() == \'4\' && $(\'#SharedCALs\').prop(\'checked\')) || $" +
                        "(this).val() == \'1\') {   \r\n            $(\'#lblNrOfTerms\').html(\'# \' + type + \'s:\');" +
                        "\r\n        }\r\n        else {\r\n            $(\'#lblNrOfTerms\').html(type + \'s per serve" +
                        "r:\');\r\n        }\r\n        \r\n        $(\'#lblPricePerTerm\').html(\'Price / \' + type + " +
                        "\':\');\r\n    });\r\n    \r\n    $(document).off(\'change\', \'#SharedCALs\');\r\n    $(docume" +
                        "nt).on(\'change\', \'#SharedCALs\', function (event) {\r\n        var nextrow = $(this)." +
                        "parent().parent().next();\r\n\r\n        if ($(this).prop(\"checked\")) {\r\n            $(" +
                        "\'#lblNrOfTerms\').html(\'# CALs\');\r\n        }\r\n        else {\r\n            $(\'#lblNrOf" +
                        "Terms\').html(\'CALs per server\');\r\n        }\r\n    });\r\n    \r\n    function DisableI" +
                        "nput(object) {\r\n        object.attr(\'disabled\', \'disabled\');\r\n        object.par" +
                        "ent().parent().addClass(\'disabled\');\r\n    }\r\n    \r\n    function EnableInput(objec" +
                        "t) {\r\n        object.removeAttr(\'disabled\');\r\n        object.parent().parent().remov" +
                        "eClass(\'disabled\');\r\n    }\r\n\r\n</script>\r\n<style type=\"text/css\">\r\n    .disabled {" +
                        "\r\n        font-style: italic;\r\n        color: grey;\r\n    }\r\n\r\n    .tabform input[t" +
                        "ype=\"date\"],.tabform input[type=\"text\"]{\r\n        width: 100%;\r\n    }\r\n    .tabform" +
                        " select {\r\n        width: 100%;\r\n    }\r\n\r\n\r\n</style>\r\n\r\n\r\n\r\n\r\n    ");
                // Controls[7] is Form6.
                parameterContainer.Controls[7].RenderControl(@__w);
                @__w.Write("\r\n\r\n\r\n    ");
                return;
            }
            // Document list for a SQL license. File links go to getsqldocfile, the add link puts
            // &to=sql after the id, and the click handler is delegated from document with off
            // first. An iframe wrapper with id frfileuploadsql follows the table, matching the
            // style written above it.
            if (((this.Request["action"] == "getsqldocs") 
                        && (this.Request["id"] != ""))) {
                @__w.Write("\r\n  <script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n      window.tables[\"docstablesql\"] = MakeConfigtab" +
                        "lesArray(\"#docstablesql\", \"LicenseActions.aspx\")[\"docstablesql\"];\r\n\r\n      $(document" +
                        ").off(\'click\', \'#addsqldoc\');\r\n      $(document).on(\'click\', \'#addsqldoc\', function " +
                        "(event) {\r\n          event.preventDefault();\r\n          StandardDialog($(\"#addsqldoc" +
                        "\").attr(\"href\"), \"Upload file\", AddDoc);\r\n      });\r\n\r\n      function AddDoc(data) {" +
                        "\r\n          var json = JSON.parse(data);\r\n          //ADD to GUI\r\n          if (!jso" +
                        "n.Error) {\r\n              AddtoTable(window.tables[\"docstablesql\"], json);\r\n         " +
                        " } else {\r\n              $(\'.verror\').html(\'\');\r\n              if ($(\'#DialogLoader\'" +
                        ").parent().find(\'.ui-dialog-buttonpane .verror\').length > 0) $(\'#DialogLoader\').parent" +
                        "().find(\'.ui-dialog-buttonpane .verror\').html($(\'#DialogLoader\').parent().find(\'.ui-di" +
                        "alog-buttonpane .verror\').html() + \'<span class=\"rred\">\' + json.Emsg + \'</span>\');\r\n " +
                        "             else $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane\').prepend" +
                        "(\'<div class=\"verror\" style=\"float: left;\" data-cy=\"errormessage\"><span class=\"rred\">\' " +
                        "+ json.Emsg + \'</span><br></div>\');\r\n              return false;\r\n          }\r\n      " +
                        "}\r\n\r\n  </script>\r\n    <style type=\"text/css\">\r\n        #frfileuploadsql iframe {" +
                        "\r\n            border: none;\r\n            width: 100%;\r\n            height: 150px;" +
                        "\r\n            overflow: hidden;\r\n        }\r\n    </style>\r\n  \r\n   <a href=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("Software/licenses/LicenseActions.aspx?action=adddoc&id=");
                // The id is parsed, and to=sql follows it in the add-document URL.
                @__w.Write(int.Parse(this.Request["id"]));
                @__w.Write("&to=sql\" id=\"addsqldoc\" title=\"add doc\" class=\"btn\" rel=\"docstablesql\"><img src" +
                        "=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add docu" +
                        "ment</a>\r\n    <br class=\"clear\" /><br />\r\n        <table id=\"docstablesql\" class" +
                        "=\"configtable\" style=\"width: 100%\">\r\n                <col width=\"2%\" />\r\n             " +
                        "   <col width=\"150\" />\r\n                <col width=\"20%\"/>\r\n                <col widt" +
                        "h=\"2%\" />\r\n            <thead><tr>\r\n                 <th width=\"18\"></th>\r\n         " +
                        "         <th>Document</th>\r\n                  <th class=\"dummy\"></th>\r\n             " +
                        "     <th>Comments</th>\r\n                  <th width=\"18\"></th>\r\n                 " +
                        "   \r\n            </tr></thead>\r\n            <tbody>\r\n                ");
                foreach (System.Data.DataRow item in this.Dtresults.Rows) {
                    @__w.Write("          \r\n                <tr>\r\n                    <td><img src=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/file.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td><a" +
                            " href=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    // Each link uses the row's Doclink as the id for getsqldocfile, and the hidden
                    // cell here has the axis name LicensedocID.
                    @__w.Write("Software/licenses/LicenseActions.aspx?action=getsqldocfile&id=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Doclink"]));
                    @__w.Write("\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Docname"]));
                    @__w.Write("</a></td>\r\n                    <td axis=\"LicensedocID\" class=\"dummy\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Doclink"]));
                    @__w.Write("</td>\r\n                    <td axis=\"Comments\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Comments"]));
                    @__w.Write("</td>\r\n                    <td style=\"text-align: center;\"><a href=\"#\" rel=\"dels" +
                            "qldoc\" class=\"table-action-deletelink\"><img src=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </" +
                            "tr>\r\n                ");
                }
                @__w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/file.png\" width=\"16\" height=\"16\"/></td>\r\n                    <td></td>" +
                        "\r\n                    <td axis=\"LicensedocID\" class=\"dummy\"></td>\r\n                    " +
                        "<td axis=\"Comments\"></td>\r\n                    <td style=\"text-align: center;\"><a " +
                        "href=\"#\" rel=\"delsqldoc\" class=\"table-action-deletelink\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr>" +
                        "\r\n                  \r\n\r\n            </tbody>\r\n        </table>\r\n\r\n<div id=\"fr" +
                        "fileuploadsql\">\r\n<iframe></iframe>\r\n</div>\r\n  \r\n\r\n");
                return;
            }
            // Order lists for a SQL license, split into server orders and per-term orders. The
            // license type is read again by id. It decides which add links appear and how the
            // per-term table headers are worded. Each data row goes into exactly one table by its
            // ServerOrder flag and carries a hidden serverorder cell of 1 or 0.
            if (((this.Request["action"] == "getsqlorders") 
                        && (this.Request["id"] != ""))) {
                @__w.Write("\r\n  <script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n\r\n      window.tables[\"sqlorderstable\"] = MakeConfi" +
                        "gtablesArray(\"#sqlorderstable\", \"LicenseActions.aspx\")[\"sqlorderstable\"];\r\n      windo" +
                        "w.tables[\"sqlserverorderstable\"] = MakeConfigtablesArray(\"#sqlserverorderstable\", \"" +
                        "LicenseActions.aspx\")[\"sqlserverorderstable\"];\r\n\r\n  </script>\r\n  \r\n  ");
                string type;
                // The type comes from the first cell of the first result row for this id. A
                // license id with no row throws here, before any table is written.
                type = LS.DB.ExecuteDataset("SELECT LicenseType FROM tblSqlLicenses WHERE LicenseID=@id", LS.DB.NewDBParameter("@id", this.Request["id"])).Rows[0][0].ToString();
                // Every type except "1" gets the plain Add order link, which opens addorder with
                // to=sql.
                if ((type != "1")) {
                    @__w.Write("<a href=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("Software/licenses/LicenseActions.aspx?action=addorder&to=sql&id=");
                    @__w.Write(int.Parse(this.Request["id"]));
                    @__w.Write("\"title=\"add order\" class=\"AddForm btn\" rel=\"sqlorderstable\" style=\"margin-" +
                            "right: 10px;\"><img src=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add" +
                            " order</a>");
                }
                // Types "1" and "4" also get Add server order, which adds type=server so that
                // __RenderForm2 labels the fields per server. Type "1" therefore shows only this
                // link, and "4" shows both.
                if (((type == "1") 
                            || (type == "4"))) {
                    @__w.Write("<a href=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("Software/licenses/LicenseActions.aspx?action=addorder&to=sql&type=server&id=");
                    @__w.Write(int.Parse(this.Request["id"]));
                    @__w.Write("\" title=\"add order\" class=\"AddForm btn\" rel=\"sqlserverorderstable\"><img s" +
                            "rc=\"");
                    @__w.Write(global::LS.General.PathPrefix());
                    @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add" +
                            " server order</a>");
                }
                @__w.Write("\r\n      \r\n        <br class=\"clear\" />\r\n        <br/>\r\n\r\n        <table id" +
                        "=\"sqlserverorderstable\" class=\"configtable\">\r\n                <col width=\"1" +
                        "6\" />\r\n\r\n                <col width=\"50\" />\r\n                <col width=\"50\" />\r\n  " +
                        "              <col width=\"50\" />\r\n                <col width=\"50\" />\r\n               " +
                        " <col width=\"50\" />\r\n\r\n                <col width=\"16\" />\r\n            <thead><tr" +
                        ">\r\n                  <th width=\"16\"></th>\r\n                  <th class=\"dummy\"></t" +
                        "h>\r\n                  <th>Order date</th>\r\n                  <th>#Servers</th>\r\n" +
                        "                  <th>Price/Server (");
                // The per-server price header shows the current symbol in parentheses.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.currentsymbol));
                @__w.Write(")</th>\r\n                  <th>Order nr</th>\r\n                  <th>Comments</th" +
                        ">\r\n                  <th class=\"dummy\"></th>\r\n                  <th width=\"16\"></" +
                        "th>\r\n                    \r\n            </tr></thead>\r\n            <tbody>\r\n      " +
                        "          ");
                // Dtresults is walked twice, once per table. Here only rows whose ServerOrder
                // parses as true are written.
                foreach (System.Data.DataRow item in this.Dtresults.Rows) {
                    // bool.Parse on the ServerOrder text throws FormatException for a value that
                    // is neither true nor false in some casing, such as the empty text of a
                    // DBNull.
                    if (bool.Parse(item["ServerOrder"].ToString())) {
                        @__w.Write("         \r\n                <tr>\r\n                    <td><img src=\"");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("images/page_edit.png\" width=\"16\" height=\"16\"></td>\r\n                  " +
                                "  <td class=\"dummy\" axis=\"serverorder\">1</td>\r\n                    <td ax" +
                                "is=\"Orderdate\" class=\"date\">");
                        @__w.Write(global::LS.CF.LicenseActions.FormatDateTime(item["Orderdate"].ToString()));
                        @__w.Write("</td>\r\n                    <td axis=\"Nrlicenses\" class=\"digits\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Nrlicenses"]));
                        @__w.Write("</td>\r\n                    <td axis=\"Priceperlicense\" class=\"tempCurr" +
                                "ency\">");
                        @__w.Write(this.FormatCurrency(item["Priceperlicense"].ToString(), this.currentsymbol));
                        @__w.Write("</td>\r\n                    <td axis=\"Ordernumber\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Ordernumber"]));
                        @__w.Write("</td>\r\n                    <td axis=\"Comments\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Comments"]));
                        @__w.Write("</td>\r\n                    <td class=\"dummy\" axis=\"Licenseorderid\">" +
                                "");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Licenseorderid"]));
                        @__w.Write("</td>\r\n                    <td style=\"text-align: center;\"><a href=" +
                                "\"#\" rel=\"delsqlorder\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n             " +
                                "   </tr>\r\n                  ");
                    }
                }
                @__w.Write("  \r\n                <tr class=\"dummy\">\r\n                    <td><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/page_edit.png\" width=\"16\" height=\"16\"></td>\r\n                    <td" +
                        " class=\"dummy\" axis=\"serverorder\"></td>\r\n                    <td axis=\"Orderdate\" c" +
                        "lass=\"date\"></td>\r\n                    <td axis=\"Nrlicenses\" class=\"digits\"></td>" +
                        "\r\n                    <td axis=\"Priceperlicense\" class=\"tempCurrency\"></td>\r\n       " +
                        "             <td axis=\"Ordernumber\"></td>\r\n                    <td axis=\"Comments" +
                        "\"></td>\r\n                    <td class=\"dummy\" axis=\"Licenseorderid\"></td>\r\n    " +
                        "                <td style=\"text-align: center;\"><a href=\"#\" rel=\"delsqlorder\" cl" +
                        "ass=\"table-action-deletelink\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" /></a></td>\r\n                </tr>\r\n                  \r" +
                        "\n\r\n            </tbody>\r\n        </table>\r\n        \r\n        <br class=\"clear" +
                        "\" />\r\n        <br/>\r\n        \r\n        <table id=\"sqlorderstable\" class=\"confi" +
                        "gtable\">\r\n                <col width=\"16\" />\r\n\r\n                <col width=\"50\" />" +
                        "\r\n                <col width=\"50\" />\r\n                <col width=\"50\" />\r\n         " +
                        "       <col width=\"50\" />\r\n                <col width=\"50\" />\r\n\r\n                <" +
                        "col width=\"16\" />\r\n            <thead><tr>\r\n                  <th width=\"16\"></th>" +
                        "\r\n                  <th class=\"dummy\"></th>\r\n                  <th>Order date</th" +
                        ">\r\n                  <th>\r\n                      ");
                // Count header by type: "2" #Processors, "3" #Cores, "4" #CALs, "5" #Months,
                // otherwise #Developers. For example, type "1" labels this table #Developers.
                switch (type) {
                    case "2":
                        @__w.Write("#Processors");
                        break;
                    case "3":
                        @__w.Write("#Cores");
                        break;
                    case "4":
                        @__w.Write("#CALs");
                        break;
                    case "5":
                        @__w.Write("#Months");
                        break;
                    default:
                        @__w.Write("#Developers");
                        break;
                }
                @__w.Write("\r\n                  </th>\r\n                  <th>Price/");
                // The price header unit follows the same mapping in lower case, with developer for
                // unlisted types, followed by the current symbol.
                switch (type) {
                    case "2":
                        @__w.Write("processor");
                        break;
                    case "3":
                        @__w.Write("core");
                        break;
                    case "4":
                        @__w.Write("CAL");
                        break;
                    case "5":
                        @__w.Write("month");
                        break;
                    default:
                        @__w.Write("developer");
                        break;
                }
                @__w.Write("\r\n                   (");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.currentsymbol));
                @__w.Write(")</th>\r\n                  <th>Order nr</th>\r\n                  <th>Comments</" +
                        "th>\r\n                  <th class=\"dummy\"></th>\r\n                  <th width=\"16\"" +
                        "></th>\r\n                    \r\n            </tr></thead>\r\n            <tbody>\r\n    " +
                        "            ");
                // The second pass writes the rows whose ServerOrder is false, so each order
                // appears once across the two tables.
                foreach (System.Data.DataRow item in this.Dtresults.Rows) {
                    if (!bool.Parse(item["ServerOrder"].ToString())) {
                        @__w.Write("      \r\n                <tr>\r\n                    <td><img src=\"");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("images/page_edit.png\" width=\"16\" height=\"16\"></td>\r\n                  " +
                                "  <td class=\"dummy\" axis=\"serverorder\">0</td>\r\n                    <td ax" +
                                "is=\"Orderdate\" class=\"date\">");
                        @__w.Write(global::LS.CF.LicenseActions.FormatDateTime(item["Orderdate"].ToString()));
                        @__w.Write("</td>\r\n                    <td axis=\"Nrlicenses\" class=\"digits\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Nrlicenses"]));
                        @__w.Write("</td>\r\n                    <td axis=\"Priceperlicense\" class=\"tempCurr" +
                                "ency\">");
                        @__w.Write(this.FormatCurrency(item["Priceperlicense"].ToString(), this.currentsymbol));
                        @__w.Write("</td>\r\n                    <td axis=\"Ordernumber\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Ordernumber"]));
                        @__w.Write("</td>\r\n                    <td axis=\"Comments\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Comments"]));
                        @__w.Write("</td>\r\n                    <td class=\"dummy\" axis=\"Licenseorderid\">" +
                                "");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Licenseorderid"]));
                        @__w.Write("</td>\r\n                    <td style=\"text-align: center;\"><a href=" +
                                "\"#\" rel=\"delsqlorder\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n             " +
                                "   </tr>\r\n                ");
                    }
                }
                @__w.Write("\r\n                  \r\n                <tr class=\"dummy\">\r\n                   " +
                        " <td><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/page_edit.png\" width=\"16\" height=\"16\"></td>\r\n                    <td" +
                        " class=\"dummy\" axis=\"serverorder\"></td>\r\n                    <td axis=\"Orderdate\" c" +
                        "lass=\"date\"></td>\r\n                    <td axis=\"Nrlicenses\" class=\"digits\"></td>" +
                        "\r\n                    <td axis=\"Priceperlicense\" class=\"tempCurrency\"></td>\r\n       " +
                        "             <td axis=\"Ordernumber\"></td>\r\n                    <td axis=\"Comments" +
                        "\"></td>\r\n                    <td class=\"dummy\" axis=\"Licenseorderid\"></td>\r\n    " +
                        "                <td style=\"text-align: center;\"><a href=\"#\" rel=\"delsqlorder\" cl" +
                        "ass=\"table-action-deletelink\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr>" +
                        "\r\n                  \r\n\r\n            </tbody>\r\n        </table>\r\n\r\n");
                return;
            }
            // Lists the servers linked to the SQL license: name, SubServerID in a dummy cell, and
            // asset name. The add link opens addsqlserver for this id. The help icon's text says
            // '%' patterns may stand for server and asset names.
            if (((this.Request["action"] == "getsqlservers") 
                        && (this.Request["id"] != ""))) {
                @__w.Write("\r\n  <script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n\r\n      window.tables[\"editsservers\"] = MakeConfig" +
                        "tablesArray(\"#editsservers\", \"LicenseActions.aspx\")[\"editsservers\"];\r\n\r\n  </script>\r" +
                        "\n  <style type=\"text/css\">\r\n      .ui-dialog .ui-dialog-content {\r\n          over" +
                        "flow: hidden;\r\n      }\r\n      \r\n  </style>\r\n\r\n   <a href=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("Software/licenses/LicenseActions.aspx?action=addsqlserver&id=");
                @__w.Write(int.Parse(this.Request["id"]));
                @__w.Write("\" title=\"add server\" class=\"AddForm btn\" rel=\"editsservers\"><img width=\"10\"" +
                        " height=\"10\" src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/plus.png\" style=\"padding-top:2px\"/>&nbsp;Add server</a>\r\n   <img class=" +
                        "\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1<b>It is possible to use wi" +
                        "ldcards in order to automatically select a complete group of servers. As an exampl" +
                        "e, if you want all \'SQL Express\' editions independent of their release year you c" +
                        "ould input \'%express%\' for the server name and \'%%\' as assetname in order to select" +
                        " all assets.\"/>\r\n   <br class=\"clear\" />\r\n   <br/>\r\n        <table id=\"editsserve" +
                        "rs\" class=\"configtable\" width=\"500\">\r\n                <col width=\"16\" />\r\n    " +
                        "            <col width=\"200\" />\r\n\r\n                <col width=\"150\" />\r\n            " +
                        "    <col width=\"16\" />\r\n\r\n            <thead><tr>\r\n                  <th width=\"16\"" +
                        " style=\"width: 16px;\"></th>\r\n                  <th>Name</th>\r\n                  <t" +
                        "h class=\"dummy\"></th>\r\n                  <th>Asset</th>\r\n                  <th widt" +
                        "h=\"16\" style=\"width: 16px;\"></th>\r\n            \r\n            </tr>\r\n            <" +
                        "/thead>\r\n            <tbody>\r\n                ");
                // With no rows, the loop is skipped and the table holds only the dummy row.
                if ((this.Dtresults.Rows.Count > 0)) {
                    foreach (System.Data.DataRow item in this.Dtresults.Rows) {
                        @__w.Write("          \r\n                <tr>\r\n                    <td style=\"wi" +
                                "dth: 16px;\"><img src=\"");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("images/sqlserver16.png\" width=\"16\" height=\"16\"/></td>\r\n               " +
                                "     <td axis=\"Name\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(item["Name"]));
                        @__w.Write("</td>\r\n                    <td axis=\"SubServerID\" class=\"dummy\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(item["SubServerID"]));
                        @__w.Write("</td>\r\n                    <td axis=\"AssetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(item["AssetName"]));
                        @__w.Write("</td>\r\n                    <td style=\"text-align: center;width: 16px;\"" +
                                "><a href=\"#\" rel=\"delsqlserver\" class=\"table-action-deletelink\"><img src" +
                                "=\"");
                        @__w.Write(global::LS.General.PathPrefix());
                        @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n              " +
                                "  </tr>\r\n                  ");
                    }
                }
                @__w.Write("\r\n                <tr class=\"dummy\">\r\n                    <td style=\"width: 16" +
                        "px;\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/sqlserver16.png\" width=\"16\" height=\"16\"/></td>\r\n                    <" +
                        "td axis=\"Name\">gfhgfhfghgfh</td>\r\n                    <td axis=\"SubServerID\" class=" +
                        "\"dummy\">fghfghfghfgh</td>\r\n                    <td axis=\"AssetName\">fghfghfghfgh</td>" +
                        "\r\n                    <td style=\"text-align: center;width: 16px;\"><a href=\"#\" rel" +
                        "=\"delsqlserver\" class=\"table-action-deletelink\"><img src=\"");
                @__w.Write(global::LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                </tr" +
                        ">\r\n\r\n            </tbody>\r\n        </table>\r\n\r\n     \r\n\r\n");
                return;
            }
            // Writes the server picker: a DataTables table fed by getsqllicenseslist for this id,
            // three filter inputs, and row selection. Each selected row contributes the data-rowid
            // attribute of its chksqlserv checkbox. For example, Form7's #selected then holds
            // ["5","9"] for two rows, and the first dialog button reads "Add (2)". Typing in a
            // filter also clears the select-all box.
            if (((this.Request["action"] == "addsqlserver") 
                        && (this.IsPostBack == false))) {
                @__w.Write("\r\n  \r\n  <script nonce=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(global::LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n      \r\n      $(\".ui-dialog-buttonset\").children().fi" +
                        "rst().addClass(\"ui-state-disabled\");\r\n      $(\".ui-dialog-buttonset\").children().f" +
                        "irst(\"button\").attr(\"disabled\", \"disabled\");\r\n\r\n      $(\".ui-dialog-buttonset\").child" +
                        "ren().first().find(\".ui-button-text\").html(\"Add\");\r\n      \r\n     \r\n      var table" +
                        " = $(\'#addsqlservertable\').dataTable({\r\n          \"bSortCellsTop\": true,\r\n          \"b" +
                        "Processing\": true,\r\n          \"bServerSide\": true,\r\n          \"sAjaxSource\": \"LicenseA" +
                        "ctions.aspx?action=getsqllicenseslist&id=");
                // The id is parsed before it goes into sAjaxSource, so the list is requested for
                // this license's number.
                @__w.Write(int.Parse(this.Request["id"]));
                @__w.Write("\",\r\n          \"bScrollInfinite\": true,\r\n          \"bScrollCollapse\": true,\r\n    " +
                        "      \"width\": 375,\r\n          \"bAutoWidth\": false, //speed boost\r\n          \"bDefer" +
                        "Render\": true, //speed boost\r\n          //\"bStateSave\": true, //cookie for saving sta" +
                        "te\r\n          \"sScrollY\": $(\"#tblserverwrap\").height()-55,\r\n          \"iDisplayLeng" +
                        "th\": 80,\r\n          \"fnInfoCallback\": function (oSettings, iStart, iEnd, iMax, iTotal" +
                        ", sPre) {\r\n              window.itotal = iTotal;\r\n              $(\"#ui-dialog-title-Di" +
                        "alogLoader\").html(\"Add servers (\" + iTotal + \")\");\r\n\r\n              return \"Results: \" + i" +
                        "Total;\r\n          },\r\n          \"fnInitComplete\": function(oSettings, json) {\r\n     " +
                        "        \r\n              \r\n              $(document).off(\'click\', \'#addsqlservert" +
                        "able.selecttable tbody tr\');\r\n              $(document).on(\'click\', \'#addsqlservertabl" +
                        "e.selecttable tbody tr\', function (event) {\r\n                  if ($(this).children(" +
                        "\":first\").hasClass(\"dataTables_empty\")) return false;\r\n                  if (!$(this)" +
                        ".hasClass(\"selectedrow\")) {\r\n                      $(this).addClass(\"selectedrow\");" +
                        "\r\n                      $(this).find(\'.chksqlserv\').prop(\'checked\', true);\r\n         " +
                        "         }\r\n                  else {\r\n                      $(this).removeClass(\"se" +
                        "lectedrow\");\r\n                      $(this).find(\'.chksqlserv\').prop(\'checked\', false)" +
                        ";\r\n                  }\r\n                  //put selected items in array\r\n             " +
                        "     var selectedrows = new Array();\r\n                  $(\"#addsqlservertable tr.sele" +
                        "ctedrow\").each(function (key, value) {\r\n                      selectedrows.push($(thi" +
                        "s).find(\'.chksqlserv\').attr(\'data-rowid\'));\r\n                  });\r\n               " +
                        "   $(\"#selected\").attr(\"value\", JSON.stringify(selectedrows));\r\n                \r\n\r\n    " +
                        "              $(\".ui-dialog-buttonset\").children().first().find(\".ui-button-text\").ht" +
                        "ml(\"Add (\" + selectedrows.length + \")\");\r\n                  if (selectedrows.length > " +
                        "0) {\r\n                      $(\".ui-dialog-buttonset\").children().first().removeClass" +
                        "(\"ui-state-disabled\");\r\n                      $(\".ui-dialog-buttonset\").children().fi" +
                        "rst(\"button\").removeAttr(\"disabled\");\r\n                  }\r\n                  else {" +
                        "\r\n                      $(\".ui-dialog-buttonset\").children().first().addClass(\"ui-s" +
                        "tate-disabled\");\r\n                      $(\".ui-dialog-buttonset\").children().first(" +
                        "\"button\").attr(\"disabled\", \"disabled\");\r\n                  }\r\n          \r\n         " +
                        "     });\r\n              \r\n              $(document).on(\'click\', \'#chkallsqlserv\', f" +
                        "unction () {\r\n                  if ($(this).prop(\'checked\')) {\r\n                    " +
                        "  $(\'#addsqlservertable.selecttable tbody tr\').each(function () {\r\n                   " +
                        "       if (!$(this).hasClass(\'selectedrow\')) $(this).trigger(\'click\');\r\n              " +
                        "      });\r\n                  }\r\n                  else {\r\n                      $(\'" +
                        "#addsqlservertable.selecttable tbody tr\').each(function () {\r\n                          " +
                        "if ($(this).hasClass(\'selectedrow\')) $(this).trigger(\'click\');\r\n                      " +
                        "});\r\n                  }\r\n              });\r\n          },\r\n          \"aoColumns\": [\r" +
                        "\n              { \"sWidth\": \"20px\" },\r\n              { \"sWidth\": \"100px\" },\r\n       " +
                        "       { \"sWidth\": \"150px\" },\r\n              { \"sWidth\": \"100px\" },\r\n              { \"" +
                        "sWidth\": \"5px\",sClass: \"alignCenter\"}\r\n          ]\r\n   \r\n          \r\n          \r\n " +
                        "     });\r\n      $(document).on(\'keyup\', \'.colsearch\', function (parameters) {\r\n     " +
                        "     table.fnFilter(this.value, $(this).parent().index());\r\n          $(\'#chkallsqls" +
                        "erv\').prop(\'checked\', false);\r\n      });\r\n\r\n  </script>\r\n  <style type=\"text/css\">" +
                        "\r\n      .dataTables_filter {\r\n          display: none;\r\n      }\r\n      #DialogLoad" +
                        "er {\r\n          padding: 0px;\r\n        \r\n      }\r\n      #addsofttable td {\r\n       " +
                        "   overflow: hidden;\r\n          white-space: nowrap;\r\n          text-overflow: ellip" +
                        "sis;\r\n      }\r\n      #addsofttable {\r\n          table-layout: fixed;\r\n           \r" +
                        "\n      }\r\n       .alignCenter { text-align: center; }\r\n\r\n      \r\n  </style>\r\n\r\n  " +
                        "\r\n\r\n");
                // Controls[8] is Form7, whose hidden selected input receives the JSON row ids. It
                // precedes the picker table.
                parameterContainer.Controls[8].RenderControl(@__w);
                @__w.Write("\r\n    <div id=\"tblserverwrap\" style=\"height: 400px; width: 700px;\">\r\n    <table i" +
                        "d=\"addsqlservertable\" class=\"selecttable\">\r\n    <thead>\r\n\r\n        <tr>\r\n            <th" +
                        ">&nbsp;</th>\r\n            <th>Name</th>\r\n            <th>Edition</th>\r\n            <th>" +
                        "Asset</th>\r\n            <th></th>\r\n        </tr>\r\n        <tr>\r\n            <th><in" +
                        "put style=\"text-align: left; float: left;\" type=\"checkbox\" id=\"chkallsqlserv\" style=" +
                        "\"width: 100%\"/></th>\r\n            <th><input type=\"text\" id=\"Text8\" class=\"colsearch" +
                        "\" data-testid=\"input-colsearch-text8\" style=\"width: 100%\"/></th>\r\n            <th><inp" +
                        "ut type=\"text\" id=\"Text9\" class=\"colsearch\" data-testid=\"input-colsearch-text9\" sty" +
                        "le=\"width: 100%\"/></th>\r\n            <th><input type=\"text\" id=\"Text10\" class=\"cols" +
                        "earch\" data-testid=\"input-colsearch-text10\" style=\"width: 100%\"/></th>\r\n            <" +
                        "th></th>\r\n        </tr>\r\n    </thead>\r\n    <tbody>\r\n\r\n\r\n       </tbody>\r\n       </t" +
                        "able>\r\n       </div>\r\n        <input type=\"hidden\" autofocus=\"true\" />\r\n  \r\n   ");
            }
        }
        
        /// <summary>
        /// Runs the base initialization, then builds the control tree, then attaches the
        /// dependencies collected by the constructor. This order puts the nine forms and the render
        /// delegate in place before the rest of the page lifecycle runs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base call comes first so the page's own setup is done before children are added.
            base.FrameworkInitialize();
            // Builds the page settings and the nine child forms, in the order the render code
            // indexes them.
            this.@__BuildControlTree(this);
            // Attaches the static dependency object that the first constructor call filled.
            base.AddWrappedFileDependencies(global::ASP.software_licenses_licenseactions_aspx.@__fileDependencies);
            // Request validation is off for this page, so query and form values arrive unscreened.
            // Values taken from the request are HtmlEncoded or parsed as int before they are
            // written.
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }
        
        /// <summary>
        /// Returns a fixed value identifying this page type to the runtime. It does not depend on
        /// any request.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1381009006;
        }
        
        /// <summary>
        /// Passes the request straight to Page.ProcessRequest, which runs the page lifecycle,
        /// including FrameworkInitialize and the render delegate set in __BuildControlTree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
