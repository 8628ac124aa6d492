/*
 * Renders the HTML fragments behind the asset group, filter and IP location configuration dialogs,
 * choosing one fragment per request from the "action" value. FrameworkInitialize runs
 * BuildControlTree, which creates five forms, stores each in a field and then hands all page
 * rendering to RenderPage. Because of that render delegate, a form appears only where RenderPage
 * explicitly renders it. For the chosen action, RenderPage writes no-cache headers, any inline
 * script (each carrying the CSP nonce) and that fragment's markup, then returns. Data such as
 * CurrentIPLocation, CurrentFilter, Filters, CustomFields and IPLocations comes from base class
 * members that are read only while rendering, and most branches render nothing on a postback.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ASP
{
    /// <summary>
    /// Page class bound to AssetgroupsActions.aspx. Its base class supplies the data members and
    /// form fields read during rendering, and the members shown here only build controls and write
    /// markup.
    /// </summary>
    public class configuration_assetgroups_assetgroupsactions_aspx : global::configuration_AssetGroups_AssetgroupsActions
    {
        /// <summary>
        /// Filter form created by BuildFilterForm. Unlike the other forms it is held in this class
        /// rather than in a base field, and only the addFilter/editFilter branch of RenderPage
        /// renders it.
        /// </summary>
        private HtmlForm filterForm;

        public configuration_assetgroups_assetgroupsactions_aspx()
        {
            // The page framework resolves the page's relative paths and template directory from
            // this app-relative path, so it must match where the page sits under
            // configuration/Assetgroups.
            AppRelativeVirtualPath = "~/configuration/Assetgroups/AssetgroupsActions.aspx";
        }

        /// <summary>
        /// Base initialization runs first, and the control tree is built right after it, so the
        /// forms and their child controls exist before Init and every later lifecycle stage.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
            // Set after the control tree is built, so request validation is off for this page's
            // request values. The pop-up forms post free text such as share paths and filter
            // values.
            // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
        }

        /// <summary>
        /// Sets page-wide options, adds the five forms as the page's children and then installs
        /// RenderPage as the page's render delegate. With view state off, no view state data is
        /// carried between dialog loads. With event validation off, posted values are not checked
        /// against what the server controls rendered.
        /// </summary>
        private void BuildControlTree()
        {
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
            // Called before any form is built, so whatever culture InitializeCulture sets is
            // already in place when rendering later uses CultureInfo.CurrentCulture for
            // DateTime.Parse and the currency symbol.
            InitializeCulture();
            // The order of these calls fixes the order of the page's child controls but not the
            // output, because RenderPage decides which single form, if any, to render.
            AddParsedSubObject(BuildIPLocationForm());
            AddParsedSubObject(BuildGroupForm());
            AddParsedSubObject(BuildFilterForm());
            AddParsedSubObject(BuildImportForm());
            AddParsedSubObject(BuildImportRangesADForm());
            // After this, the page's children are no longer rendered automatically.
            // Control.RenderChildren calls RenderPage instead, passing the page as the container,
            // so any form that RenderPage skips produces no markup.
            SetRenderMethodDelegate(RenderPage);
        }

        /// <summary>
        /// HTML-encodes the per-request Content-Security-Policy nonce so it can sit inside a
        /// double-quoted nonce attribute. Every inline script tag written by RenderPage carries it,
        /// so a nonce-based policy lets those scripts run.
        /// </summary>
        private static string ScriptNonce()
        {
            return HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce());
        }

        /// <summary>
        /// Builds the IP location form. It has no child controls, so all of its inner markup comes
        /// from RenderIPLocationForm. It is stored in the base field Form1, which RenderPage
        /// renders for the add and edit IP location actions, and autocomplete is turned off on the
        /// whole form.
        /// </summary>
        private HtmlForm BuildIPLocationForm()
        {
            var form = new HtmlForm();
            Form1 = form;
            form.ID = "Form1";
            form.Attributes["class"] = "frmConfigPopup";
            form.Attributes["autocomplete"] = "off";
            form.SetRenderMethodDelegate(RenderIPLocationForm);
            return form;
        }

        /// <summary>
        /// Writes the IP location inputs as literal markup. Each value attribute is written only
        /// when the action is editIPLocation, taken from CurrentIPLocation and attribute-encoded.
        /// As a result, the add dialog gets empty inputs and never reads CurrentIPLocation, because
        /// each lookup sits behind the editing test.
        /// </summary>
        private void RenderIPLocationForm(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n            ");
            bool editing = Request["action"] == "editIPLocation";
            // OldStartIP, OldEndIP and LocationID are hidden copies of the row as it was loaded. A
            // post therefore still carries the original range and ID even after the visible start
            // and end fields have been changed.
            writer.Write("\r\n            <input type=\"hidden\" ");
            if (editing)
                Response.Write("value='" + HttpUtility.HtmlAttributeEncode(Convert.ToString(CurrentIPLocation["RealStart"])) + "'");
            writer.Write(" name=\"OldStartIP\"/>\r\n            <input type=\"hidden\" ");
            if (editing)
                Response.Write("value='" + HttpUtility.HtmlAttributeEncode(Convert.ToString(CurrentIPLocation["RealEnd"])) + "'");
            writer.Write(" name=\"OldEndIP\"/>\r\n            <input type=\"hidden\" ");
            if (editing)
                Response.Write("value='" + HttpUtility.HtmlAttributeEncode(Convert.ToString(CurrentIPLocation["LocationID"])) + "'");
            // The location name input is prefilled with the stored IPLocation value only when
            // editing. It carries the required class, as do both IP inputs.
            writer.Write(@" name=""LocationID""/>

            <label style=""width: 110px;"">Location name:</label>
            <input type=""text"" id=""txtlocationname"" name=""IPLocation"" class=""required stylish"" style=""width: 240px;"" ");
            if (editing)
                Response.Write("value='" + HttpUtility.HtmlAttributeEncode(CurrentIPLocation["IPLocation"].ToString()) + "'");
            writer.Write(@" data-cy=""deployments-securityoptions-addiprangelocation-locationname""> </input>
            <br class=""clear"" />
            <label style=""width: 110px;"">
                Start IP address:
            </label>
            <input type=""text"" id=""txtstartip"" name=""Realstart"" class=""required ipv4 stylish"" style=""width: 240px;"" ");
            // RealStart is written both here and into the hidden OldStartIP. On an edit that
            // leaves the start address untouched, the posted Realstart and OldStartIP are
            // therefore equal.
            if (editing)
                Response.Write("value='" + HttpUtility.HtmlAttributeEncode(Convert.ToString(CurrentIPLocation["RealStart"])) + "'");
            writer.Write(@" data-cy=""deployments-securityoptions-addiprangelocation-startipaddress""> </input>
            <br class=""clear"" />
            <label style=""width: 110px;"">
                End IP address:
            </label>
            <input type=""text"" id=""txtendip"" name=""Realend"" class=""required ipv4 stylish"" style=""width: 240px;"" ");
            // The same pairing holds for the end address: when it is left unchanged, the posted
            // Realend equals the hidden OldEndIP.
            if (editing)
                Response.Write("value='" + HttpUtility.HtmlAttributeEncode(Convert.ToString(CurrentIPLocation["RealEnd"])) + "'");
            writer.Write(@" data-cy=""deployments-securityoptions-addiprangelocation-endipaddress""> </input>
            <br class=""clear"" />
            <label style=""width: 110px;"">
                Package share:
            </label>
            <input type=""text"" id=""txtpackageshare"" name=""PackageShare"" class=""stylish nospecialsigns"" style=""width: 240px;"" ");
            if (editing)
                Response.Write("value='" + HttpUtility.HtmlAttributeEncode(CurrentIPLocation["PackageShare"].ToString()) + "'");
            // The info icon's title text becomes a tooltip through the .tooltip() call in
            // RenderPage's script. The share field's change handler there also makes the username
            // and password required whenever a share is entered.
            writer.Write(@" data-cy=""deployments-securityoptions-addiprangelocation-packageshare""> </input>
            <img class=""infoIcon"" src=""/images/unknown16.png"" style=""margin-left: 5px; position: relative; top: 6px;"" title=""This share will be used by deployment. The username and password for this share are required when filled in."">
            <br class=""clear"" />
            <label style=""width: 110px;"">
                Share username:
            </label>
            <input type=""text"" id=""txtshareusername"" name=""ShareUsername"" class=""stylish nospecialsigns"" style=""width: 240px;"" autocomplete=""off"" ");
            // The share username is prefilled only when editing, and autocomplete is off on this
            // field as well as on the form.
            if (editing)
                Response.Write("value='" + HttpUtility.HtmlAttributeEncode(CurrentIPLocation["ShareUsername"].ToString()) + "'");
            // The password input is never prefilled from CurrentIPLocation and always starts with
            // the five-asterisk placeholder. The show-password script in RenderPage treats exactly
            // that placeholder as empty when revealing the field.
            writer.Write(@" data-cy=""deployments-securityoptions-addiprangelocation-shareusername""> </input>
            <br class=""clear"" />
            <label style=""width: 110px;"">
                Share password:
            </label>
            
            <input style=""display: none""/><input type=""password"" id=""txtsharepassword"" name=""SharePassword"" class=""stylish"" style=""width: 240px;"" autocomplete=""off"" value=""*****"" data-cy=""deployments-securityoptions-addiprangelocation-sharepassword""> </input>
            <br class=""clear""/>
            <table style=""margin-left: 105px;"">
                <tr>
                    <td><input type=""checkbox"" class=""togglePasswordMode"" id=""togglepassword""/></td>
                    <td><label for=""togglepassword"">Show password</label></td>
                </tr>
            </table>
        ");
        }

        /// <summary>
        /// Builds the group name form from a leading label literal, a TextBox stored in the base
        /// field groupname and a trailing newline literal. With no render delegate on this form,
        /// those three children render in that order inside the form tag.
        /// </summary>
        private HtmlForm BuildGroupForm()
        {
            var form = new HtmlForm();
            Form2 = form;
            form.ID = "Form2";
            form.Attributes["class"] = "frmConfigPopup";
            form.Controls.Add(new LiteralControl("\r\n<label style=\"width: 90px; margin-top: 10px\">\r\n    Group name:\r\n</label>\r\n"));

            var textBox = new TextBox();
            groupname = textBox;
            // Applies the page's style sheet theme skin, if one exists, to the new TextBox. The
            // class, style and data-cy attributes set next are written onto the rendered input as
            // given.
            textBox.ApplyStyleSheetSkin(this);
            textBox.Attributes["type"] = "text";
            textBox.Attributes["class"] = "required stylish";
            textBox.ID = "groupname";
            textBox.Attributes["style"] = "width: 256px; max-width: none; margin-top: 10px";
            textBox.Attributes["data-cy"] = "assetgroups-addassetgroup-groupname";
            form.Controls.Add(textBox);

            form.Controls.Add(new LiteralControl("\r\n"));
            return form;
        }

        /// <summary>
        /// Creates the filter form with no ID and no child controls. Everything inside it comes
        /// from RenderFilterForm when the addFilter/editFilter branch renders it.
        /// </summary>
        private HtmlForm BuildFilterForm()
        {
            var form = new HtmlForm();
            filterForm = form;
            form.SetRenderMethodDelegate(RenderFilterForm);
            return form;
        }

        /// <summary>
        /// Writes the compare-type dropdown, the operator dropdown and an empty filterSection cell
        /// that the swapFilterType script fills with the matching value input. For editFilter, the
        /// options matching CurrentFilter's Compare and Operator are marked selected. For
        /// addFilter, CurrentFilter is never read, because each check starts with the editing flag.
        /// </summary>
        private void RenderFilterForm(HtmlTextWriter writer, Control container)
        {
            bool editingFilter = Request["action"] == "editFilter";
            writer.Write(@"
        <input type=""hidden"" value=""" + HttpUtility.HtmlEncode(Request["assetGroupID"]) + @"""/>
        <table id=""filterTable"">
            <tr>
                <td>
                    <select name=""filterType"" id=""filterTypeDrp"" class=""stylish"">
                        ");
            // Built-in compare types come first, one option per FilterTypes key. The key and the
            // stored Compare value are compared as strings, so key 7 matches a stored "7".
            foreach (int key in FilterTypes.Keys)
            {
                writer.Write("\r\n                        <option value=\"" + key + "\" ");
                if (editingFilter && CurrentFilter["Compare"].ToString() == key.ToString())
                    Response.Write("selected");
                writer.Write(">" + FilterTypes[key] + "</option>\r\n                        ");
            }
            // Custom fields follow the built-in types. Each option's value is the CustomNames key
            // whose value equals the row's Customname. Single requires exactly one such entry, so
            // a missing or duplicated name throws and stops rendering. The row's Values go into
            // the data attribute and its Customname into the id.
            foreach (DataRow row in CustomFields.Rows)
            {
                string customName = row["Customname"].ToString();
                writer.Write("\r\n                        <option data=\"" + HttpUtility.HtmlAttributeEncode(row["Values"].ToString()) +
                             "\" value=\"" + HttpUtility.HtmlAttributeEncode(CustomNames.Single(x => x.Value == customName).Key.ToString()) +
                             "\" id=\"" + HttpUtility.HtmlAttributeEncode(customName) + "\" ");
                // Custom compare codes are above 18. A stored code of 20, for example, selects the
                // option whose Customname equals CustomNames[20]. For codes up to 18, the &&
                // short-circuits, so CustomNames is indexed only for custom codes, and int.Parse
                // throws if Compare is not numeric.
                if (editingFilter && int.Parse(CurrentFilter["Compare"].ToString()) > 18 &&
                    CustomNames[int.Parse(CurrentFilter["Compare"].ToString())] == customName)
                    Response.Write("selected");
                writer.Write(">" + HttpUtility.HtmlEncode(row["Displayname"].ToString()) + "</option>\r\n                        ");
            }
            // Operator codes 1 to 6 are fixed here. They must stay in step with the operator
            // switch in the loadFilters branch of RenderPage, which maps the same numbers to
            // display names, showing 5 and 6 as >= and <=.
            writer.Write(@"
                    </select>
                </td>
                <td>
                    <select name=""operator"" id=""operatorDrp"" class=""stylish"">
                        <option value=""1"" ");
            if (editingFilter && int.Parse(CurrentFilter["Operator"].ToString()) == 1)
                Response.Write("selected");
            writer.Write(">Equal To</option>\r\n                        <option value=\"2\"");
            if (editingFilter && int.Parse(CurrentFilter["Operator"].ToString()) == 2)
                Response.Write("selected");
            writer.Write(">Not Equal To</option>\r\n                        <option value=\"3\" ");
            if (editingFilter && int.Parse(CurrentFilter["Operator"].ToString()) == 3)
                Response.Write("selected");
            writer.Write(">Like</option>\r\n                        <option value=\"4\" ");
            if (editingFilter && int.Parse(CurrentFilter["Operator"].ToString()) == 4)
                Response.Write("selected");
            writer.Write(">Not Like</option>\r\n                        <option value=\"5\" ");
            if (editingFilter && int.Parse(CurrentFilter["Operator"].ToString()) == 5)
                Response.Write("selected");
            writer.Write(">Greater Than or Equal To</option>\r\n                        <option value=\"6\" ");
            if (editingFilter && int.Parse(CurrentFilter["Operator"].ToString()) == 6)
                Response.Write("selected");
            writer.Write(@">Less Than or Equal To</option>
                    </select>
                </td>
                <td id=""filterSection"">
                </td>
            </tr>
        </table>
    ");
        }

        /// <summary>
        /// Builds the CSV import form as a multipart post to action importiplocation, targeting the
        /// hidden iframe upload_target. The server's reply therefore loads into that iframe while
        /// the dialog stays in place. The importipranges script in RenderPage later replaces the
        /// action with a path-prefixed URL and reads the reply from the iframe body.
        /// </summary>
        private HtmlForm BuildImportForm()
        {
            var form = new HtmlForm();
            importForm = form;
            form.ID = "importForm";
            form.Method = "post";
            form.Action = "AssetgroupsActions.aspx?action=importiplocation";
            form.Enctype = "multipart/form-data";
            form.Target = "upload_target";

            // The FileUpload is the form's only child, which RenderImportForm relies on when it
            // renders Controls[0]. The accept attribute only limits the browser's file picker to
            // .csv files.
            var upload = new FileUpload();
            FileText = upload;
            upload.ApplyStyleSheetSkin(this);
            upload.ID = "FileText";
            upload.Attributes["size"] = "35";
            upload.Attributes["accept"] = ".csv";
            form.Controls.Add(upload);

            form.SetRenderMethodDelegate(RenderImportForm);
            return form;
        }

        /// <summary>
        /// Writes the import form's inner markup and places the file input inside the table cell by
        /// rendering the form's first child at that point. The form's children are rendered only
        /// through this delegate, so without that call the upload control would not appear at all.
        /// </summary>
        private void RenderImportForm(HtmlTextWriter writer, Control container)
        {
            writer.Write(@"
       <div>
           <table>
               <tr>
                   <td style=""padding-right:10px;""><label>Import File (CSV) </label></td>
                   <td>");
            container.Controls[0].RenderControl(writer);
            writer.Write(@"</td>
               </tr>
               <iframe id=""upload_target"" name=""upload_target"" style=""width:0;height:0;border:0px solid #fff;""></iframe>
           </table>
       </div>
       ");
            // The CSRF markup is written inside the form element, so it is posted together with
            // the uploaded file.
            writer.Write(LS.General.GetCsrfHtml());
            writer.Write("\r\n   ");
        }

        /// <summary>
        /// Builds the Active Directory import form, which posts multipart to importiplocationAD
        /// into the iframe upload_target2 and carries the hidden field tempSelectedOptions. The
        /// loadimportrangesADScreen script keeps a JSON object of the selected table rows in that
        /// field, so the field is the selection the post sends.
        /// </summary>
        private HtmlForm BuildImportRangesADForm()
        {
            var form = new HtmlForm();
            ImportRangesAD = form;
            form.ID = "ImportRangesAD";
            form.Method = "post";
            form.Action = "AssetgroupsActions.aspx?action=importiplocationAD";
            form.Enctype = "multipart/form-data";
            form.Target = "upload_target2";

            // As the form's only child, this hidden field is what RenderImportRangesADForm renders
            // through Controls[0]. Scripts find it by the id tempSelectedOptions.
            var hidden = new HtmlInputHidden();
            tempSelectedOptions = hidden;
            hidden.Attributes["type"] = "hidden";
            hidden.ID = "tempSelectedOptions";
            form.Controls.Add(hidden);

            form.SetRenderMethodDelegate(RenderImportRangesADForm);
            return form;
        }

        /// <summary>
        /// Writes the AD import markup: the hidden selection field first, then the selecttable
        /// whose body is left empty for the server-side DataTable to fill, then the CSRF markup
        /// inside the form.
        /// </summary>
        private void RenderImportRangesADForm(HtmlTextWriter writer, Control container)
        {
            // The wrapper's 376px height drives the DataTable's scroll area, which the script sets
            // to this height minus 55, giving 321px.
            writer.Write(@"
    <div id=""tblImportOptionswrap"" style=""height: 376px; width: 341px;max-width: 341px;"">
        ");
            container.Controls[0].RenderControl(writer);
            writer.Write(@"
        <table id=""addImportOptions"" class=""selecttable"" style=""width: 100%"">
            
            <thead>
                <tr>
                    <th class=""focusedElement"" width=""20px;""></th>
                    <th>Active directory IP Ranges</th>
                </tr>
                <tr>
                    <th width=""20px;""></th>
                    <th style=""padding-right: 4px""><input type=""text"" id=""search_1"" class=""colsearch"" data-testid=""input-colsearch-search_1"" style=""width: 100%"" /></th>
                </tr>
            </thead>
            <iframe id=""upload_target2"" name=""upload_target2"" style=""width:0;height:0;border:0px solid #fff;""></iframe>
            <tbody></tbody>
       </table>
    </div>
    ");
            writer.Write(LS.General.GetCsrfHtml());
            writer.Write("\r\n");
        }

        /// <summary>
        /// Picks one fragment from Request["action"], which the HttpRequest indexer looks up in the
        /// query string, form, cookies and server variables in that order. Every matched branch
        /// writes its fragment, and all but the last end with return. An unknown or absent action
        /// writes only the cache headers, as does a postback for the branches that test IsPostBack.
        /// </summary>
        private void RenderPage(HtmlTextWriter writer, Control container)
        {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            // Adding and editing an IP location share one form. Only editIPLocation fills in
            // values and, on load, can make the share credentials required.
            if ((Request["action"] == "frmaddiprangelocation" ||
                 Request["action"] == "editIPLocation"))
            {
                if (!IsPostBack)
                {
                    writer.Write("\r\n        <script nonce=\"" + ScriptNonce() + "\">\r\n            $(document).ready(function() {\r\n                ");
                    // When editing a location that already has a package share, the username and
                    // password are made required at load time, because the change handler below
                    // only reacts to later edits of the share field.
                    if (Request["action"] == "editIPLocation" && CurrentIPLocation["PackageShare"].ToString() != "")
                    {
                        writer.Write(@"
                $(""#txtshareusername"").prop(""required"", true);
                $(""#txtsharepassword"").prop(""required"", true);
                ");
                    }
                    // The rest of the script attaches tooltips to the info icons and adds a
                    // delegated change handler that ties required on username and password to
                    // whether the share field is empty. The show-password checkbox swaps the
                    // password input for a text input with the same id and name, and back. Single
                    // quotes become &#39; because the value is spliced into a single-quoted
                    // attribute, and the asterisk placeholder is cleared when revealing. The IP
                    // fields block the space key (keyCode 32) and are trimmed on focus loss.
                    writer.Write(@"
                $("".infoIcon"").tooltip();
            });
            
            $(document).on(""change"", ""#txtpackageshare"", function () {
                if ($(this).val() != """") {
                    $(""#txtshareusername"").prop(""required"", true);
                    $(""#txtsharepassword"").prop(""required"", true);
                } else {
                    $(""#txtshareusername"").prop(""required"", false);
                    $(""#txtsharepassword"").prop(""required"", false);
                }
            });
            
            $(""#Form1 .togglePasswordMode"").change(function (event) {
                var id = ""txtsharepassword"";
                var text = $(""#"" + id).val().replace(/\'/g, '&#39;');
                if ($(""#"" + id).prop(""type"") == ""password"") {
                    if (text == ""*****"") text = """";
                    $(""#"" + id).after('<input type=""text""  id=""txtsharepassword"" name=""SharePassword"" style=""width:240px"" class=""stylish"" value=""' + text + '"" spellcheck=""false"" autocomplete=""off""/>');
                    $(""#"" + id).remove();
                } else if ($(""#"" + id).prop(""type"") == ""text"") {
                    $(""#"" + id).after('<input type=""password""  id=""txtsharepassword"" name=""SharePassword"" style=""width:240px"" class=""stylish"" value=""' + text + '"" spellcheck=""false"" autocomplete=""off""/>');
                    $(""#"" + id).remove();
                } else {
                    CustomAlert(""error showing/hiding password"", ""Error"", ""error"");
                }
            });

            $(document).ready(function () {
                $(""#txtstartip, #txtendip"").keydown(function (event) {
                    if (event.keyCode == 32) {
                        event.preventDefault();
                    }
                });

                $(""#txtstartip, #txtendip"").focusout(function (event) {
                    var trimmedStartIp = $.trim($(""#txtstartip"").val());
                    var trimmedEndIp = $.trim($(""#txtendip"").val());
                    $(""#txtstartip"").val(trimmedStartIp);
                    $(""#txtendip"").val(trimmedEndIp);
                });
            });
        </script>

        ");
                    // Form1 is written after its script in the same fragment. The return then
                    // keeps any later branch from adding markup.
                    Form1.RenderControl(writer);
                    writer.Write("\r\n");
                    return;
                }
            }
            // The add-group and add-dynamic-group actions both show the same single-field group
            // name form.
            if ((Request["action"] == "frmAddGroup" ||
                 Request["action"] == "addDynamicGroup"))
            {
                if (!IsPostBack)
                {
                    // Form2 has no render delegate of its own, so rendering it writes its label,
                    // TextBox and newline children in order.
                    Form2.RenderControl(writer);
                    writer.Write("\r\n");
                    return;
                }
            }
            // Unlike the other branches, loadFilters has no IsPostBack test, so it renders on GET
            // and POST alike. It lists the filters for the asset group named by assetGroupID.
            if ((Request["action"] == "loadFilters"))
            {
                // MakeConfigtablesArray binds #filterTbl to this page, drawing column 6 (first of
                // the two trailing blank headers) as an edit link. The link sits directly in a td,
                // so parents().eq(1) is the row, and children().eq(1) is the hidden filterID cell.
                // The edit dialog's save callback parses the JSON reply. On Error it shows Emsg in
                // the button pane and returns false; otherwise it reloads #filterBox from
                // loadFilters for the same group.
                writer.Write(@"
<script nonce=""" + ScriptNonce() + @""" type=""text/javascript"">
    $(document).ready(function () {
        window.tables[""filterTbl""] = MakeConfigtablesArray(""#filterTbl"", ""AssetgroupsActions.aspx"",
        {
            ""aoColumnDefs"": [
                {
                    ""aTargets"": [6],
                    ""mData"": """",
                    ""mRender"": function () {
                        var temp = $(""<div/>"");
                        var link = $(""<a/>"", { href: '#' }).addClass(""editFilter"");
                        var img = $(""<img />"", { src: '" + LS.General.PathPrefix() + @"images/edit.png' }).addClass(""left icon2"");
                        img.appendTo(link);
                        link.appendTo(temp);
                        return temp.html();
                    }
                }
            ]
        })[""filterTbl""];
            
        $("".rightBlock"").show();
    });
        
    $(document).on(""click"", "".editFilter"", function (event) {
        event.preventDefault();
        var filterId = $(this).parents().eq(1).children().eq(1).text();
        StandardDialog(""" + LS.General.PathPrefix() + @"configuration/Assetgroups/AssetgroupsActions.aspx?action=editFilter&assetGroupID=" + HttpUtility.HtmlEncode(Request["assetGroupID"]) + @"&filterID=""+filterId,""Edit Filter"", function (data) {
            var r = $.parseJSON(data);
            if (r.Error) {
                $("".ui-dialog-buttonpane .verror"").remove();
                $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> "" + r.Emsg + ""</span><br></div>"");
                return false;
            }
            $(""#filterBox"").load(""" + LS.General.PathPrefix() + @"configuration/Assetgroups/AssetgroupsActions.aspx?action=loadFilters&assetGroupID=" + HttpUtility.HtmlEncode(Request["assetGroupID"]) + @""");
            return true;
        });
    });
</script>
");
                // HtmlTextWriter.Write(object) writes the object's ToString result, so the
                // configuration bar control's own text output is what lands here.
                writer.Write(new LS.CustomControls.LsConfigBarControl { ID = "assetGroupTitle", Title = "Filters", CustomStyle = "float: inherit; margin:0px;", Top = true });
                // The header has eight cells: icon, two hidden ID columns, Compare, Operator,
                // Filter, and two blank cells. Each row below must keep that count, because the
                // table script addresses columns by index.
                writer.Write(@" 
<div class=""smallGeneralMargin"">
    <a href=""" + LS.General.PathPrefix() + @"configuration/Assetgroups/AssetgroupsActions.aspx?action=addFilter&assetGroupID=" + HttpUtility.HtmlEncode(Request["assetGroupID"]) + @""" class=""btn AddForm"" title=""Add Filter""
        rel=""filterTbl"">
        <img src=""../../images/plus.png"" width=""10"" height=""10"" style=""padding-top: 2px"" />&nbsp;Add Filter</a>
    <table class=""configtable verySmallTopMargin"" id=""filterTbl"">
        <thead>
            <tr>
                <th></th>
                <th class=""dummy""></th>
                <th class=""dummy""></th>
                <th>Compare</th>
                <th>Operator</th>
                <th>Filter</th>
                <th></th>
                <th></th>
            </tr>
        </thead>
        <tbody>
            ");
                // Writes one row per filter in Filters: icon, hidden FilterID, hidden Compare
                // code, compare name, operator name, displayed value, an empty cell where the edit
                // link is drawn, and the delete link.
                foreach (DataRow row in Filters.Rows)
                {
                    writer.Write(@"
            <tr>
                <td><img src=""" + LS.General.PathPrefix() + @"images/filter.png"" width=""16"" height=""16"" class=""assetgrimg"" /></td>
                <td class=""dummy"" axis=""filterID"">" + HttpUtility.HtmlEncode(row["FilterID"]) + @"</td>
                <td class=""lock dummy"" axis=""filterTypeID"">" + row["Compare"] + @"</td>
                <td class=""lock"">
                    ");
                    // Codes below 19 are built-in and named through FilterTypes. Higher codes are
                    // custom fields, resolved by taking CustomNames[code], selecting the
                    // CustomFields row whose Customname equals it and using that row's
                    // Displayname. If no row matches, [0] throws, so every stored custom code
                    // needs a matching custom field.
                    int compare = int.Parse(row["Compare"].ToString());
                    string compareName = compare < 19
                        ? FilterTypes[compare]
                        : CustomFields.Select("Customname = '" + CustomNames[int.Parse(row["Compare"].ToString())] + "'")[0]["Displayname"].ToString();
                    Response.Write(HttpUtility.HtmlEncode(compareName));
                    writer.Write("\r\n                </td>\r\n                <td class=\"lock centeredText\">\r\n                    ");
                    string operatorName;
                    // Operator codes map to the same six operators as the editor dropdown, with 5
                    // and 6 shown as >= and <=. Any other code leaves the cell empty.
                    switch (int.Parse(row["Operator"].ToString()))
                    {
                        case 1:
                            operatorName = "Equal To";
                            break;
                        case 2:
                            operatorName = "Not Equal To";
                            break;
                        case 3:
                            operatorName = "Like";
                            break;
                        case 4:
                            operatorName = "Not Like";
                            break;
                        case 5:
                            operatorName = ">=";
                            break;
                        case 6:
                            operatorName = "<=";
                            break;
                        default:
                            operatorName = "";
                            break;
                    }
                    Response.Write(operatorName);
                    writer.Write("\r\n                </td>\r\n                <td class=\"lock\">\r\n                    ");
                    var comparevalue = row["Comparevalue"].ToString();
                    // Some built-in codes store an ID that is turned back into a name for display,
                    // each after int.Parse of the stored value: 7 through GetAssetTypeByID, 12
                    // through GetStateByID, 14 through GetDomainRoleByID and 18 through
                    // GetChassisByID. Code 3 joins the value and VersionCompareValue with a space,
                    // so "A" and "2" give "A 2". Every other code shows the value as stored.
                    switch (int.Parse(row["Compare"].ToString()))
                    {
                        case 3:
                            comparevalue = row["Comparevalue"] + " " + row["VersionCompareValue"];
                            break;
                        case 7:
                            comparevalue = LS.CF.AssetgroupsActions.GetAssetTypeByID(int.Parse(comparevalue));
                            break;
                        case 12:
                            comparevalue = LS.CF.AssetgroupsActions.GetStateByID(int.Parse(comparevalue));
                            break;
                        case 14:
                            comparevalue = LS.CF.AssetgroupsActions.GetDomainRoleByID(int.Parse(comparevalue));
                            break;
                        case 18:
                            comparevalue = LS.CF.AssetgroupsActions.GetChassisByID(int.Parse(comparevalue));
                            break;
                    }
                    // Custom fields whose GetCustomType is 2 hold dates. The stored text is parsed
                    // and re-formatted with the current user's DateFormat, and only the part
                    // before the first space is kept, so any time part is dropped. The > 18 test
                    // runs first, so GetCustomType is never called for built-in codes, and text
                    // that DateTime.Parse cannot read throws.
                    if (int.Parse(row["Compare"].ToString()) > 18 && LS.CF.AssetgroupsActions.GetCustomType(int.Parse(row["Compare"].ToString())) == 2)
                    {
                        DateTime temp = DateTime.Parse(comparevalue);
                        comparevalue = temp.ToString(LS.User.Current().DateFormat).Split(' ')[0];
                    }
                    Response.Write(HttpUtility.HtmlAttributeEncode(comparevalue));
                    writer.Write(@"
                </td>
                <td class=""lock"">
                </td>
                <td class=""lock"">
                    <a class=""table-action-deletelink"" href=""#"" rel=""delFilter"">
                        <img src=""" + LS.General.PathPrefix() + @"images/delete16.png"" /></a>
                </td>
            </tr>
            ");
                }
                // After the data rows comes one more row with class dummy, empty cells and only a
                // delete link. It is written even when Filters has no rows.
                writer.Write(@"
            <tr class=""dummy"">
                <td>
                    <img src=""" + LS.General.PathPrefix() + @"images/filter.png"" width=""16"" height=""16"" class=""assetgrimg"" />
                </td>
                <td class=""dummy"" axis=""filterID"">
                </td>
                <td class=""lock dummy"" axis=""filterTypeID""></td>
                <td class=""lock"">
                </td>
                <td class=""lock centeredText"" style=""text-align: center"">
                </td>
                <td class=""lock"">
                </td>
                <td>
                </td>
                <td>
                    <a class=""table-action-deletelink"" href=""#"" rel=""delFilter"">
                        <img src=""" + LS.General.PathPrefix() + @"images/delete16.png"" /></a>
                </td>
            </tr>
        </tbody>
    </table>
</div>
");
                return;
            }
            // Adding and editing a filter share one editor. Only editFilter reads CurrentFilter,
            // to preselect options and prefill values.
            if ((Request["action"] == "addFilter" ||
                 Request["action"] == "editFilter"))
            {
                if (!IsPostBack)
                {
                    var editingFilter = Request["action"] == "editFilter";

                    // writeTextValue emits the stored value, JavaScript-string encoded, only into
                    // the swapFilterType case whose code matches the filter being edited. For
                    // example, editing a filter saved with code 9 fills only case "9", so
                    // switching to another type starts empty. On addFilter it writes nothing.
                    Action<string> writeTextValue = compare =>
                    {
                        if (editingFilter && CurrentFilter["Compare"].ToString() == compare)
                            Response.Write(HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()));
                    };
                    // writeSelectValue applies the same code match for select-based types. It
                    // emits a whole input.val(...) statement placed after the option-building
                    // code, so the stored option is chosen once all options exist.
                    Action<string> writeSelectValue = compare =>
                    {
                        if (editingFilter && CurrentFilter["Compare"].ToString() == compare)
                            writer.Write("input.val(\"" + HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()) + "\");");
                    };

                    // The type dropdown handler rebuilds the value input on every change and
                    // resets a select input to its first option. The operator handler is removed
                    // from document before it is bound again, because delegated document handlers
                    // outlive each reload of this fragment and would otherwise stack. Changing the
                    // operator also rebuilds the input, which matters for code 5, where the
                    // operator chooses between a text box and a select.
                    writer.Write(@"
  <script nonce=""" + ScriptNonce() + @""" type=""text/javascript"">
      $(""#filterTypeDrp"").on(""change"", function () {
          if($(this).find(""option:selected"").attr(""type"") != undefined) {
              swapFilterType($(this).find(""option:selected"").attr(""id""));
          }else {
              swapFilterType($(this).val());
              $(""select#filterInput"").prop('selectedIndex', 0);
          }
      });

     $(document).off('change', '#operatorDrp');
     $(document).on('change', '#operatorDrp', function (){
        swapFilterType($(""#filterTypeDrp"").val());
        $(""select#filterInput"").prop('selectedIndex', 0);
     });

      $(document).ready(function () {
          ");
                    // On load the editor starts at the stored compare code when editing; otherwise
                    // it starts at code 11.
                    if (editingFilter)
                    {
                        writer.Write("\r\n          swapFilterType(\"" + CurrentFilter["Compare"] + "\");\r\n          ");
                    }
                    else
                    {
                        writer.Write("\r\n          swapFilterType(\"11\");    \r\n          ");
                    }
                    // swapFilterType first removes any earlier version row, so switching away from
                    // code 3 drops it. Codes below 19 are built locally. The < 19 test coerces the
                    // string code to a number, but a JavaScript switch matches cases strictly, so
                    // the code must arrive as a string such as "9". Codes 0, 1, 2, 6, 15, 16 and
                    // 17 get plain text boxes, while 9 and 13 get numeric, required ones.
                    writer.Write(@"
          $("".numeric"").numeric();
      });
      

      //INPUT TYPE SWAPPEN
      function swapFilterType(type) {
          var input;
          var option;
          var operatorValue = $(""#operatorDrp option:selected"").val();
          $(""#versionRow"").remove();
          if(type < 19){
              switch (type) {
                  case ""0"":
                  input = $(""<input/>"", { type: ""text"", name: ""filter"", id: ""filterInput"", value:""");
                    writeTextValue("0");
                    writer.Write(@"""}).addClass(""stylish"");
                      break;
              case ""1"":
                  input = $(""<input/>"", { type: ""text"", name: ""filter"", id: ""filterInput"", value:""");
                    writeTextValue("1");
                    writer.Write(@"""}).addClass(""stylish"");
                      break;
              case ""2"":
                  input = $(""<input/>"", { type: ""text"", name: ""filter"", id: ""filterInput"", value:""");
                    writeTextValue("2");
                    writer.Write(@"""}).addClass(""stylish"");
                      break;
              case ""6"":
                  input = $(""<input/>"", { type: ""text"", name: ""filter"", id: ""filterInput"", value:""");
                    writeTextValue("6");
                    writer.Write(@"""}).addClass(""stylish"");
                      break;
              case ""9"":
                  input = $(""<input/>"", { type: ""text"", name: ""filter"", id: ""filterInput"", value:""");
                    writeTextValue("9");
                    writer.Write(@"""}).addClass(""stylish numeric number required"");
                      break;
              case ""13"":
                  input = $(""<input/>"", { type: ""text"", name: ""filter"", id: ""filterInput"", value:""");
                    writeTextValue("13");
                    writer.Write(@"""}).addClass(""stylish numeric number required"");
                      break;
              case ""15"":
                  input = $(""<input/>"", { type: ""text"", name: ""filter"", id: ""filterInput"", value:""");
                    writeTextValue("15");
                    writer.Write(@"""}).addClass(""stylish"");
                      break;
              case ""16"":
                  input = $(""<input/>"", { type: ""text"", name: ""filter"", id: ""filterInput"", value:""");
                    writeTextValue("16");
                    writer.Write(@"""}).addClass(""stylish"");
                      break;
              case ""17"":
                  input = $(""<input/>"", { type: ""text"", name: ""filter"", id: ""filterInput"", value:""");
                    writeTextValue("17");
                    writer.Write(@"""}).addClass(""stylish"");
                      break;
              case ""3"":
                  input = $(""<input/>"", { type: ""text"", name: ""filter"", id: ""filterInput"", value:""");
                    // Code 3 also appends a second row to #filterTable with a text input named
                    // version, labelled Software Version and Like, so a post carries both filter
                    // and version.
                    writeTextValue("3");
                    writer.Write(@"""}).addClass(""stylish"");
                      var tr = $(""<tr/>"",{id:""versionRow""});
                  var td = $(""<td/>"").css(""padding-left"",""8px"");
                  var versionInput = $(""<input/>"",{name:""version"", value:""");
                    // The version box is prefilled from VersionComparevalue only when the filter
                    // being edited was saved with code 3.
                    if (editingFilter && HttpUtility.JavaScriptStringEncode(CurrentFilter["Compare"].ToString()) == "3")
                        Response.Write(HttpUtility.JavaScriptStringEncode(CurrentFilter["VersionComparevalue"].ToString()));
                    writer.Write(@"""}).addClass(""stylish"");
                      td.html(""Software Version"");
                  tr.append(td);
                  td = $(""<td/>"").css(""padding-left"",""8px"");
                  td.html(""Like"");
                  tr.append(td);
                  td = $(""<td/>"");
                  td.append(versionInput);
                  tr.append(td);
                  $(""#filterTable"").append(tr);
                  break;
	          case ""5"" :
                  if (operatorValue === ""3"" || operatorValue === ""4"") {
                    input = $(""<input/>"", { type: ""text"", name: ""filter"", id: ""filterInput"", value:""");
                    // Code 5 depends on the operator selected when swapFilterType runs. Like and
                    // Not Like (3 and 4) get a free-text box, and any other operator gets a select
                    // with one option per IPLocations row, using the location name as both value
                    // and text. With Equal To selected, for example, only an existing location can
                    // be picked.
                    writeTextValue("5");
                    writer.Write(@"""}).addClass(""stylish"");
                  } else {
                    input = $(""<select/>"", { name: ""filter"", id: ""filterInput""}).addClass(""stylish"");
                    ");
                    foreach (DataRow row in IPLocations.Rows)
                    {
                        writer.Write("\r\n                    option = $(\"<option/>\", { value: '" + HttpUtility.JavaScriptStringEncode(row["IPLocation"].ToString()) +
                                     "' });\r\n                    option.text(\"" + HttpUtility.JavaScriptStringEncode(row["IPLocation"].ToString()) +
                                     "\");\r\n                    option.appendTo(input);\r\n                    ");
                    }
                    writeSelectValue("5");
                    writer.Write(@"
                  }
                  break;
              case ""7"":
                  input = $(""<select/>"", { name: ""filter"", id: ""filterInput""}).addClass(""stylish"");
                  ");
                    // Code 7 options use the AssetType ID as the value and AssetTypeName as the
                    // text. The loadFilters list turns the stored ID back into a name through
                    // GetAssetTypeByID.
                    foreach (DataRow row in AssetTypes.Rows)
                    {
                        writer.Write("\r\n                  option = $(\"<option/>\", { value: '" + HttpUtility.JavaScriptStringEncode(row["AssetType"].ToString()) +
                                     "' });\r\n                  option.text(\"" + HttpUtility.JavaScriptStringEncode(row["AssetTypeName"].ToString()) +
                                     "\");\r\n                  option.appendTo(input);\r\n                  ");
                    }
                    writeSelectValue("7");
                    writer.Write(@"
                  break;
              case ""8"":
                  input = $(""<select/>"", { name: ""filter"", id: ""filterInput""}).addClass(""stylish"");
                  ");
                    // Code 8 options use OSname as both value and text, so the stored value is the
                    // name itself.
                    foreach (DataRow row in Oss.Rows)
                    {
                        writer.Write("\r\n                  option = $(\"<option/>\",{value:\"" + HttpUtility.JavaScriptStringEncode(row["OSname"].ToString()) +
                                     "\", text:\"" + HttpUtility.JavaScriptStringEncode(row["OSname"].ToString()) +
                                     "\"});\r\n                  option.appendTo(input);\r\n                  ");
                    }
                    writeSelectValue("8");
                    writer.Write(@"
                  break;
              case ""10"":
                  input = $(""<select/>"", { name: ""filter"", id: ""filterInput""}).addClass(""stylish"");
                  ");
                    // Code 10 options use Servername as both value and text.
                    foreach (DataRow row in ScanServers.Rows)
                    {
                        writer.Write("\r\n                  option = $(\"<option/>\",{value:\"" + HttpUtility.JavaScriptStringEncode(row["Servername"].ToString()) +
                                     "\", text:\"" + HttpUtility.JavaScriptStringEncode(row["Servername"].ToString()) +
                                     "\"});\r\n                  option.appendTo(input);\r\n                  ");
                    }
                    writeSelectValue("10");
                    // Code 11 offers two fixed architecture values, and it is also the type the
                    // add dialog starts with.
                    writer.Write(@"
                  break;
              case ""11"":
                  input = $(""<select/>"", { name: ""filter"", id: ""filterInput""}).addClass(""stylish"");
                  option = $(""<option/>"",{value:""X86-based PC"", text:""X86-based PC""});
                  option.appendTo(input);
                  option = $(""<option/>"",{value:""X64-based PC"", text:""X64-based PC""});
                  option.appendTo(input);
                  ");
                    writeSelectValue("11");
                    writer.Write(@"
                  break;
              case ""12"":
                  input = $(""<select/>"", { name: ""filter"", id: ""filterInput""}).addClass(""stylish"");
                  ");
                    // Code 12 options use the State value with StateName as the text, matching the
                    // GetStateByID lookup used when listing.
                    foreach (DataRow row in States.Rows)
                    {
                        writer.Write("\r\n                  option = $(\"<option/>\",{value:\"" + HttpUtility.JavaScriptStringEncode(row["State"].ToString()) +
                                     "\", text:\"" + HttpUtility.JavaScriptStringEncode(row["StateName"].ToString()) +
                                     "\"});\r\n                  option.appendTo(input);\r\n                  ");
                    }
                    writeSelectValue("12");
                    writer.Write(@"
                  break;
              case ""14"":
                  input = $(""<select/>"", { name: ""filter"", id: ""filterInput""}).addClass(""stylish"");
                  ");
                    // Code 14 options use Domainrole with Domainrolename as the text, matching
                    // GetDomainRoleByID in the list view.
                    foreach (DataRow row in DomainRoles.Rows)
                    {
                        writer.Write("\r\n                  option = $(\"<option/>\",{value:\"" + HttpUtility.JavaScriptStringEncode(row["Domainrole"].ToString()) +
                                     "\", text:\"" + HttpUtility.JavaScriptStringEncode(row["Domainrolename"].ToString()) +
                                     "\"});\r\n                  option.appendTo(input);\r\n                  ");
                    }
                    writeSelectValue("14");
                    writer.Write(@"
                  break;  
              case ""18"":
                  input = $(""<select/>"", { name: ""filter"", id: ""filterInput""}).addClass(""stylish"");
                  ");
                    // Code 18 options use ChassisType as the value and ChassisName as the text,
                    // matching GetChassisByID in the list view.
                    foreach (DataRow row in Chassiss.Rows)
                    {
                        writer.Write("\r\n                  option = $(\"<option/>\", { value: '" + HttpUtility.JavaScriptStringEncode(row["ChassisType"].ToString()) +
                                     "' });\r\n                  option.text(\"" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(row["ChassisName"].ToString())) +
                                     "\");\r\n                  option.appendTo(input);\r\n                  ");
                    }
                    writeSelectValue("18");
                    // Built-in codes without a case of their own, such as 4, get a plain text box.
                    // When editing, it is prefilled with the stored value whatever the stored code
                    // is.
                    writer.Write(@"
                  break;
              default:
                  input = $(""<input/>"", { type: ""text"",  name: ""filter"", id: ""filterInput"" }).addClass(""stylish"");
                  input.val(""");
                    if (editingFilter)
                        Response.Write(HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()));
                    // After the switch, the new input replaces the filterSection content, and the
                    // date picker (using the user's JDateFormat and first weekday), time picker
                    // and numeric plugins are applied to it. Codes of 19 and above take the else
                    // path. That path posts getCustomType with the code and builds the input from
                    // the JSON reply's type and values.
                    writer.Write(@""");
              }
              $(""#filterSection"").empty();
              $(""#filterSection"").append(input);
              $("".datepicker"").datepicker({ dateFormat: '" + LS.User.Current().JDateFormat + @"', firstDay: '" + LS.User.Current().Firstdayofweek + @"' });
              $("".timepicker"").LSTimePicker();
              $("".numeric"").numeric();
          }
          else
          {
              $.post(""" + LS.General.PathPrefix() + @"configuration/Assetgroups/AssetgroupsActions.aspx"",{action:""getCustomType"",compare:type},function (data) {
                  var custom = $.parseJSON(data);
                  switch(custom.type){
                  case ""1"":
                      input = $(""<textarea/>"", { type: ""text"", name: ""filter"", id: ""filterInput"", rows:5}).addClass(""stylish"");
                      ");
                    // Each custom-type prefill sits inside a client-side check that type equals
                    // the stored code. The same generated script runs for whichever custom field
                    // is chosen, so only the field the filter was saved with gets its value.
                    if (editingFilter)
                    {
                        writer.Write("\r\n                      if(type == " + CurrentFilter["Compare"] + "){\r\n                          input.text(\"" +
                                     HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()) +
                                     "\");\r\n                      }\r\n                      ");
                    }
                    // Custom type 1 is a five-row textarea, type 2 a required date box, and type 3
                    // a checkbox whose posted value is Yes.
                    writer.Write(@"
                      break;
                  case ""2"":
                      input = $(""<input/>"", { type: ""text"", name: ""filter"", id: ""filterInput""}).addClass(""datepicker stylish date required"");
                      break;
                  case ""3"":
                      input = $(""<input/>"", { type: ""checkbox"", name: ""filter"", id: ""filterInput"", value: ""Yes""});
                      ");
                    // For a checkbox, a stored value of exactly "Yes" checks it, and any other
                    // value leaves it unchecked.
                    if (editingFilter)
                    {
                        writer.Write("\r\n                      if(type == " + CurrentFilter["Compare"] + ") {\r\n                          if (\"" +
                                     HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()) + @""" == ""Yes"") {
                              input.prop(""checked"", true);
                          } else {
                              input.prop(""checked"", false);
                          }
                      }
                      ");
                    }
                    // Type 4 builds a select from custom.values split on commas, so "a,b" gives
                    // the options a and b.
                    writer.Write(@"
                      break;
                  case ""4"":
                      input = $(""<select/>"", { name: ""filter"", id: ""filterInput""}).addClass(""stylish"");
                      $.each(custom.values.split("",""),function () {
                          option = $(""<option/>"",{value:this, text:this});
                          option.appendTo(input);
                      }); 
                      ");
                    if (editingFilter)
                    {
                        writer.Write("\r\n                      if(type == " + CurrentFilter["Compare"] + ") {\r\n                          input.val(\"" +
                                     HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()) +
                                     "\");\r\n                      }\r\n                      ");
                    }
                    // Type 5 builds one radio button per comma-separated value, all named filter
                    // so a single value is posted. When editing, the radio whose value equals the
                    // stored value is checked.
                    writer.Write(@"
                      break;
                  case ""5"":
                      input = $(""<div/>"");
                      $.each(custom.values.split("",""),function () {                     
                          var rbtn = $(""<input/>"",{type:""radio"",name:""filter"",value:this});
                          input.append(rbtn);
                          ");
                    if (editingFilter)
                    {
                        writer.Write("\r\n                          if(type == " + CurrentFilter["Compare"] + ") {\r\n                              if (\"" +
                                     HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()) + @""" == this) {
                                  rbtn.prop(""checked"", true);
                              }
                          }
                          ");
                    }
                    // Type 7 is a required numeric box followed by the current culture's currency
                    // symbol as a label, type 8 a required numeric box, and type 9 a required time
                    // box.
                    writer.Write(@"
                           
                          var label = $(""<label/>"",{text: this});
                          input.append(label);
                      });
                      break;
                  case ""7"":
                      input = $(""<div/>"");                     
                      var field = $(""<input/>"", { type: ""text"",  name: ""filter"", id: ""filterInput""}).addClass(""stylish numeric number required"");
                      input.append(field);
                      var currency = $(""<label/>"",{text: """ + HttpUtility.HtmlEncode(Server.HtmlEncode(CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol)) + @"""});
                      input.append(currency);
                      ");
                    if (editingFilter)
                    {
                        writer.Write("\r\n                      if(type == " + CurrentFilter["Compare"] + ") {\r\n                          field.val(\"" +
                                     HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()) +
                                     "\");\r\n                      }\r\n                      ");
                    }
                    writer.Write(@"
                      break;
                  case ""8"":
                      input = $(""<input/>"", { type: ""text"",  name: ""filter"", id: ""filterInput""}).addClass(""stylish numeric number required"");
                      ");
                    if (editingFilter)
                    {
                        writer.Write("\r\n                      if(type == " + CurrentFilter["Compare"] + ") {\r\n                          input.val(\"" +
                                     HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()) +
                                     "\");\r\n                      }\r\n                      ");
                    }
                    writer.Write(@"
                      break;
                  case ""9"":
                      input = $(""<input/>"", { type: ""text"",  name: ""filter"", id: ""filterInput""}).addClass(""timepicker"").addClass(""stylish time required"");
                      ");
                    if (editingFilter)
                    {
                        writer.Write("\r\n                      if(type == " + CurrentFilter["Compare"] + ") {\r\n                          input.val(\"" +
                                     HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()) +
                                     "\");\r\n                      }\r\n                      ");
                    }
                    // Any other custom type falls back to a plain text box, prefilled only for the
                    // saved field.
                    writer.Write(@"
                          break; 
                  default:
                      input = $(""<input/>"", { type: ""text"",  name: ""filter"", id: ""filterInput"" }).addClass(""stylish"");
                      ");
                    if (editingFilter)
                    {
                        writer.Write("\r\n                      if(type == " + CurrentFilter["Compare"] + ") {\r\n                          input.val(\"" +
                                     HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()) +
                                     "\");\r\n                      }\r\n                      ");
                    }
                    // The custom input replaces the filterSection content. Date fields then get a
                    // date picker, and when editing they also get the stored date.
                    writer.Write(@"
                  }
                  $(""#filterSection"").empty();
                  $(""#filterSection"").append(input);
                  if(custom.type == ""2""){
                      $("".datepicker"").datepicker({ dateFormat: '" + LS.User.Current().JDateFormat + @"', firstDay: '" + LS.User.Current().Firstdayofweek + @"' });
                      ");
                    // The stored date is parsed on the server, and its ToString() text up to the
                    // first space is passed to new Date, so only the date part reaches the picker.
                    // If parsing fails, no setDate call is written and the field stays empty.
                    DateTime compareValue;
                    if (editingFilter && DateTime.TryParse(HttpUtility.JavaScriptStringEncode(CurrentFilter["Comparevalue"].ToString()), out compareValue))
                    {
                        writer.Write("\r\n                      $('.datepicker').datepicker('setDate', new Date(\"" +
                                     compareValue.ToString().Split(' ')[0] + "\"));\r\n                      ");
                    }
                    // The time picker is applied only for type 9, and the numeric plugin runs for
                    // every custom type.
                    writer.Write(@"
                  }
                  if(custom.type == ""9"") {
                      $("".timepicker"").LSTimePicker();
                  }
                  $("".numeric"").numeric();
              }); 
          }
      }
  </script>
<div>
    ");
                    // The filter form follows its script inside a div, so the dropdowns and the
                    // filterSection cell arrive in the same fragment.
                    filterForm.RenderControl(writer);
                    writer.Write("\r\n</div>\r\n");
                    return;
                }
            }
            // Lists the IP range locations, and renders only when the request is not a postback.
            if ((Request["action"] == "loadiplocations" && !IsPostBack))
            {
                writer.Write("\r\n <style type=\"text/css\">\r\n     ");
                // When hasherror is false, the password hash column is hidden by CSS on both its
                // header and cells.
                if (!hasherror)
                {
                    writer.Write(@"
        #iprangelocations .iprangelocationsPasswordHash {
            display: none;
        } 
      ");
                }
                // The import button handler is removed and rebound, then loads the importipranges
                // fragment into a new #DialogLoader div and opens it as a modal dialog. OK submits
                // the #importForm from that fragment, while Cancel and close destroy and remove
                // the div so the next open starts fresh. An edit link reads the start and end
                // addresses from the row's third and fourth cells, opens editIPLocation with them
                // and reloads the list after a successful save.
                writer.Write(@"
 </style>
 <script nonce=""" + ScriptNonce() + @""" type=""text/javascript"">
     $(document).ready(function() {

         $(""#importBtn"").off(""click"");
         $(""#importBtn"").on(""click"", function(e) {
             e.preventDefault();
             $(""body"").append(""<div id='DialogLoader'></div>"");
             $(""#DialogLoader"").load(""" + LS.General.PathPrefix() + @"configuration/AssetGroups/AssetgroupsActions.aspx?action=importipranges"", function() {
                 $(""#DialogLoader"").dialog({
                     maxHeight: $(window).height(),
                     modal: ""true"",
                     title: ""Import"",
                     width: ""450px"",
                     resizable: false,
                     close: function() {
                         $(""#DialogLoader"").dialog('destroy');
                         $(""#DialogLoader"").remove();
                     },
                     buttons: {
                         ""OK"": function() {
                             $(""#importForm"").submit();
                         },
                         ""Cancel"": function() {
                             $(""#DialogLoader"").dialog('destroy');
                             $(""#DialogLoader"").remove();
                         }
                     }
                 });
             });
         });

        $(document).off('click','.editLocation');
        $(document).on('click','.editLocation', function (event) {
                event.preventDefault();
                var startIP = $(this).parents().eq(1).children().eq(2).text();
                var endIP = $(this).parents().eq(1).children().eq(3).text();
                StandardDialog(""" + LS.General.PathPrefix() + @"configuration/Assetgroups/AssetgroupsActions.aspx?action=editIPLocation&startIP=""+startIP+""&endIP=""+ endIP ,""Edit IP Location"", function (data) {
                    var r = $.parseJSON(data);
                    if (r.Error) {
                        $("".ui-dialog-buttonpane .verror"").remove();
                        $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> "" + r.Emsg + ""</span><br></div>"");

                        return false;
                    }else{
                        loadIPLocations();
                    }
                    return true;
                });
            });
        });


 </script>
 
 
 
    <div class=""content"">
        <table id=""iprangelocations"" cellspacing=""0"" cellpadding=""0"" class=""configtable configtableGO"">
            <thead>
                <tr>
                    <th>&nbsp;</th>
                    <th style=""cursor: pointer;"" class=""iplocsorter"">Location name</th>
                    <th style=""cursor: pointer;"" class=""iplocsorter"">IP-range start</th>
                    <th style=""cursor: pointer;"" class=""iplocsorter"">IP-range end</th>
                    <th style=""cursor: pointer;"" class=""iplocsorter"">Package share</th>
                    <th style=""cursor: pointer;"" class=""iplocsorter"">Share Username</th>
                    <th style=""cursor: pointer;"" class=""iplocsorter iprangelocationsPasswordHash"">Password Hash</th>
                    <th width=""16""></th>
                    <th width=""16""></th>
                </tr>
                <tr>
                    <th>&nbsp;</th>
                    <th><input type=""text"" id=""iplocfilter1"" class=""filtercol"" value=""" + HttpUtility.HtmlEncode(Request["name"] ?? "") + @"""/></th>
                    <th><input type=""text"" id=""iplocfilter2"" class=""filtercol"" value=""" + HttpUtility.HtmlEncode(Request["start"] ?? "") + @"""/></th>
                    <th><input type=""text"" id=""iplocfilter3"" class=""filtercol"" value=""" + HttpUtility.HtmlEncode(Request["end"] ?? "") + @"""/></th>
                    <th><input type=""text"" id=""iplocfilter4"" class=""filtercol"" value=""" + HttpUtility.HtmlEncode(Request["share"] ?? "") + @"""/></th>
                    <th><input type=""text"" id=""iplocfilter5"" class=""filtercol"" value=""" + HttpUtility.HtmlEncode(Request["sharename"] ?? "") + @"""/></th>
                    <th class=""iprangelocationsPasswordHash""></th>
                    <th width=""16""></th>
                    <th width=""16""></th>
                </tr>
            </thead>
            <tbody>
                ");
                // rowNumber counts only the rows actually written, so striping is not broken by
                // skipped rows. With IDs 5, -1 and 8, row 5 gets number 1 and no class, and row 8
                // gets number 2 and the class "even".
                var rowNumber = 0;
                foreach (DataRow row in IPLocations.Rows)
                {
                    // Rows with LocationID -1 are left out of the list. The cast requires the
                    // column to hold a boxed int, so a DBNull or another numeric type throws.
                    if ((int)row["LocationID"] != -1)
                    {
                        rowNumber++;
                        writer.Write("\r\n                <tr ");
                        if (rowNumber % 2 == 0)
                        {
                            writer.Write("class=\"even\"");
                        }
                        writer.Write(@">
                    <td><img src=""" + LS.General.PathPrefix() + @"images/scanning-ip-range-16.png"" width=""16"" height=""16"" /></td>
                    <td axis=""IPLocation"">" + HttpUtility.HtmlEncode(row["IPLocation"].ToString()) + @"</td>
                    <td axis=""Realstart"" class=""ipv4 required startip lock"">" + HttpUtility.HtmlEncode(row["Realstart"].ToString()) + @"</td>
                    <td axis=""Realend"" class=""ipv4 required endip lock"">" + HttpUtility.HtmlEncode(row["Realend"].ToString()) + @"</td>
                    <td axis=""PackageShare""class=""lock"">" + HttpUtility.HtmlEncode(row["PackageShare"].ToString()) + @"</td>
                    <td axis=""ShareUsername"" class=""lock"">" + HttpUtility.HtmlEncode(row["ShareUsername"].ToString()) + @"</td>
                    <td class=""lock iprangelocationsPasswordHash"" style=""text-align: center"">");
                        // An empty SharePassword shows the online icon. Any other value shows the
                        // bug icon, whose title says the share password and website hashes do not
                        // match.
                        if (row["SharePassword"].ToString() == "")
                        {
                            writer.Write("<img src=\"" + LS.General.PathPrefix() + "images/online.png\" style=\"margin: 0 auto;\"/>");
                        }
                        else
                        {
                            writer.Write("<img src=\"" + LS.General.PathPrefix() + "images/bugsmall.gif\" style=\"margin: 0 auto;\" title=\"Packet share password and website hashes don't match.\"/>");
                        }
                        writer.Write(@"</td>
                    <td style=""text-align: center;"" class=""lock""><a href=""#"" class=""editLocation""><img alt="""" src=""" + LS.General.PathPrefix() + @"images/edit.png"" width=""16"" height=""16""/></a></td>
                    <td style=""text-align: center;""><a href=""#"" class=""deliplocation"" rel=""deliplocation"" class=""table-action-deletelink""><img src=""" + LS.General.PathPrefix() + @"images/delete16.png"" /></a></td>
                </tr>
                    ");
                    }
                }
                // The trailing dummy row has empty cells and only a delete link. The hidden
                // iplocationscount input carries the base count value to the page's scripts.
                writer.Write(@"
                <tr class=""dummy"">
                    <td><img src=""" + LS.General.PathPrefix() + @"images/scanning-ip-range-16.png"" width=""16"" height=""16"" /></td>
                    <td axis=""IPLocation""></td>
                    <td axis=""Realstart"" class=""ipv4 required lock""></td>
                    <td axis=""Realend"" class=""ipv4 required lock""></td>
                    <td axis=""PackageShare"" class=""lock""></td>
                    <td axis=""ShareUsername"" class=""lock""></td>
                    <td class=""lock iprangelocationsPasswordHash"" style=""text-align: center""></td>
                    <td style=""text-align: center;"" class=""lock""></td>
                    <td style=""text-align: center;""><a href=""#"" rel=""deliplocation"" class=""table-action-deletelink""><img src=""" + LS.General.PathPrefix() + @"images/delete16.png"" /></a></td>
                </tr>
            </tbody>
        </table>
        <input type=""hidden"" id=""iplocationscount"" value=""" + count + @"""/>
    </div>
");
                return;
            }
            // Renders the CSV import dialog content, which the import button in the location list
            // loads into #DialogLoader.
            if ((Request["action"] == "importipranges" && !IsPostBack))
            {
                // The script replaces the form action with a path-prefixed URL. On submit, it sets
                // the iframe target, shows the loader and rebinds the iframe's load handler,
                // removing the old one first so each upload runs uploadDone once. uploadDone
                // parses the iframe body as JSON and ignores an empty body. Without Error, it
                // resets locationspage to 0, reloads the list, shows Emsg as info and closes the
                // dialog. With Error, it shows Emsg as an error and leaves the dialog open.
                writer.Write(@"
    
        <script nonce=""" + ScriptNonce() + @""" type=""text/javascript"">
            $(document).ready(function () {
                $('#importForm').attr('action', '" + LS.General.PathPrefix() + @"configuration/Assetgroups/AssetgroupsActions.aspx?action=importiplocation');
                document.getElementById('importForm').onsubmit = function () {
                    document.getElementById('importForm').target = 'upload_target'; //'upload_target' is the name of the iframe
                    ShowLoading();
                    $(""#upload_target"").off('load');
                    $(""#upload_target"").on('load', function () { uploadDone(); });
                };
            });

            function uploadDone() {
                HideLoading();
                var ret = frames['upload_target'].document.getElementsByTagName(""body"")[0].innerHTML;
                if (ret != """") {
                    var r = $.parseJSON(ret); //Parse JSON
                    for (var i = 0; i < r.AddedRows.length; i++) {
                        r.AddedRows[i][5] = '<img style=""margin: 0 auto;"" src=""" + LS.General.PathPrefix() + @"images/online.png"">';
                    }
                    var succes = true;
                    if (!r.Error) {
                        window.locationspage = 0;
                        loadIPLocations();
                        CustomAlert(r.Emsg, ""Import"", ""info"");
                    } else {
                        succes = false;
                        CustomAlert(r.Emsg, ""Import"", ""error"");
                    }
                    if (succes) {
                        $(""#DialogLoader"").dialog('destroy');
                        $(""#DialogLoader"").remove();
                    }
                }
            }
        </script>
 
    ");
                // The import form follows its script in the same fragment.
                importForm.RenderControl(writer);
                writer.Write("   \r\n    \r\n    ");
                return;
            }
            // The selection lives in tempSelectedOptions as JSON mapping each row id to its second
            // cell's HTML. After every draw, listed rows are checked and highlighted again,
            // because server-side paging replaces the row elements. On init, rows that arrive
            // already checked are added. A row click toggles the highlight, checkbox and entry,
            // then rewrites the field, and clicks on the empty-table placeholder are ignored.
            if ((Request["action"] == "loadimportrangesADScreen" && !IsPostBack))
            {
                // Each keyup in the search box hides every row, then shows rows with a cell whose
                // lowercased HTML contains the typed text. uploadDone shows Emsg for an error
                // reply. Otherwise it reloads the list and shows the overlap message as an error
                // when AddedRows is empty, or the success text when rows were added, followed by
                // Emsg. The DataTable fetches rows from loadimportrangesAD for the given
                // servername, 80 per fetch with infinite scrolling.
                writer.Write(@"
   
     <script nonce=""" + ScriptNonce() + @""" type=""text/javascript"">
     
     $(document).ready(function () {

        $('#ImportRangesAD').attr('action', '" + LS.General.PathPrefix() + @"configuration/Assetgroups/AssetgroupsActions.aspx?action=importiplocationAD');

                document.getElementById('ImportRangesAD').onsubmit = function () {
                    document.getElementById('ImportRangesAD').target = 'upload_target2';
                    ShowLoading();
                    $(""#upload_target2"").off('load');
                    $(""#upload_target2"").on('load', function () { uploadDone(); });
                };
                            
                $('#search_1').on(""keyup"", function (event) {
                    var field = $(event.target);
                    var value = field.val();
                    $(""#addImportOptions tr"").hide();
                    $(""#addImportOptions td"").filter(function() {
                        if($(this).html().toLowerCase().indexOf(value)!=-1) {
                            return true;
                        } else {
                            return false;
                        }
                    }).parent().show();
                    $("".sorting_1"").width('20');
            });

            });

            function uploadDone() {
                HideLoading();
                var ret = frames['upload_target2'].document.getElementsByTagName(""body"")[0].innerHTML;
                if (ret != """") {
                    var r = JSON.parse(ret); //Parse JSON
                    var succes = true;
                    if (!r.Error) {
                        window.locationspage = 0;
                        loadIPLocations();
                        var msg = r.AddedRows.length === 0 ? ""The IP ranges below overlap with ones already present in the system, which is not allowed.<br/>Please adjust the IP ranges below and re-import.<br/>"" : ""The locations from Active Directory have been succesfully imported."";
                        CustomAlert(msg + ""<br>"" + r.Emsg, ""Import"", r.AddedRows.length === 0 ? ""error"" : ""info"");
                    }else{
                        succes = false;
                        CustomAlert(r.Emsg, ""Import"", ""error"");
                    }
                    if (succes) {
                        $("".sorting_1"").width('20');
                        $(""#DialogLoader"").dialog('destroy');
                        $(""#DialogLoader"").remove();
                    }
                }
            }
         
            var table = $('#addImportOptions').dataTable({
                ""bSortCellsTop"": true,
                ""bProcessing"": true,
                ""bServerSide"": true,
                ""sAjaxSource"": """ + LS.General.PathPrefix() + @"configuration/AssetGroups/AssetgroupsActions.aspx?action=loadimportrangesAD&servername=" + HttpUtility.HtmlEncode(Request["servername"]) + @""",
                ""bScrollInfinite"": true,
                ""bScrollCollapse"": true,
                ""width"": 350,
                ""bAutoWidth"": false, //speed boost
                ""bDeferRender"": true, //speed boost
                ""sScrollY"": $(""#tblImportOptionswrap"").height() - 55,
                ""iDisplayLength"": 80,
                ""fnDrawCallback"": function (oSettings) {
                    var addLocationsTable = $(""#addImportOptions"");
                    var selectedOptionsStr = $(""#tempSelectedOptions"").val();
                    var selectedOptions = selectedOptionsStr != """" ? JSON.parse(selectedOptionsStr) : new Object();
                    if (Object.keys(selectedOptions).length != 0) {
                        $.each(Object.keys(selectedOptions), function () {
                            var OptionsRow = addLocationsTable.find(""#"" + this);
                            OptionsRow.children().first().find(""input"").prop(""checked"", true);
                            OptionsRow.addClass(""selectedrow"");
                        });
                    }
                },
                ""fnInitComplete"": function (oSettings, json) {
                $(""#search_1"").focus();
                var selectedOptionsStr = $(""#tempSelectedOptions"").val();
                var selectedOptions = selectedOptionsStr != """" ? JSON.parse(selectedOptionsStr) : new Object();
                var addLocationsTable = $(""#addImportOptions"");
                if (Object.keys(selectedOptions).length != 0) {
                    $.each(Object.keys(selectedOptions), function () {
                        var OptionsRow = addLocationsTable.find(""#"" + this);
                        OptionsRow.children().first().find(""input"").prop(""checked"", true);
                        OptionsRow.addClass(""selectedrow"");
                    });
                }
                
                $.each($(addLocationsTable).find('.chksoft'), function() {
                    if ($(this).prop('checked')) {
                        $(this).closest('tr').addClass(""selectedrow"");
                        selectedOptions[$(this).closest('tr').attr(""id"")] = $(this).closest('tr').find(""td:nth-child(2)"").html();
                    }
                });

                $(""#tempSelectedOptions"").val(JSON.stringify(selectedOptions));
                $(document).off(""click"", ""#addImportOptions.selecttable tbody tr"");
                $(document).on(""click"", ""#addImportOptions.selecttable tbody tr"", function (event){
                    if ($(this).children("":first"").hasClass(""dataTables_empty"")) return false;
                    var clickedid = $(this).attr(""id"");
                    if (!$(this).hasClass(""selectedrow"")) {
                        var clickedname = $(this).find(""td:nth-child(2)"").html();
                        $(this).addClass(""selectedrow"");
                        $(this).find('.chksoft').prop('checked', true);
                        selectedOptions[clickedid] = clickedname;
                    }
                    else {
                        $(this).removeClass(""selectedrow"");
                        $(this).find('.chksoft').prop('checked', false);
                        delete selectedOptions[clickedid];
                    }
                    var assetHidden = $(""#tempSelectedOptions"");
                    assetHidden.val(JSON.stringify(selectedOptions));
                });
            },
            ""aoColumns"": [
                { ""sWidth"": ""20px"" },
                { ""sWidth"": ""300px"" }
            ]
        });

       
     </script>
  <style type=""text/css"">
      
      .dataTables_filter {
          display: none;
      }
      
      #DialogLoader {
          padding: 0px;
        
      }
      #addImportOptions td {
          overflow: hidden;
          white-space: nowrap;
          text-overflow: ellipsis;
      }
      #addImportOptions {
          table-layout: fixed;
      }
      .alignRight {
          text-align: right;
      }
      
      .focusedElement:focus {
          outline: none;
      }
  </style>

");
                // The AD form, holding the hidden selection field, follows the script. This is the
                // last branch, so no return is needed after it.
                ImportRangesAD.RenderControl(writer);
                writer.Write("\r\n       \r\n  ");
            }
        }
    }
}
