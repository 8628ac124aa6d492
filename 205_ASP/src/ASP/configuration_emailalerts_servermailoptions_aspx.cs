/*
 * Builds the controls of an email-server settings form, then renders that form together with its
 * client script and styles. FrameworkInitialize calls __BuildControlTree. The nested
 * __BuildControl methods each create one control, store it in an inherited field such as protocol
 * or SMTPserver, and attach its children in a fixed order. Render delegates then write
 * hand-written HTML around those children, finding each child by its index. The top render
 * delegate writes output only on a first request that carries none of three action values and
 * lacks the SaveServerInfoExecuted header. The script shows or hides rows by protocol value 1, 2
 * or 3, checks fields when Test is clicked, saves, and then polls for the test result.
 */
namespace ASP {
    using System;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using LS;
    using LS.Models.InfoBlocks;
    using System.Linq;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.Security;
    
    
    /// <summary>
    /// Serves as both the page and its HTTP handler. Every inherited field it fills (protocol,
    /// SMTPserver, clientSecret, forall and the others) stays unset until its build method runs
    /// during FrameworkInitialize, so code that runs before that point must not rely on them.
    /// </summary>
    public class configuration_emailalerts_servermailoptions_aspx : global::Configuration_Emailalerts_ServerMailOptions, System.Web.IHttpHandler {
        
        /// <summary>
        /// This flag is static, so all instances share it. It turns true after the first
        /// constructor has computed the file dependencies, and later constructors then skip that
        /// work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped result of GetWrappedFileDependencies for the markup file and its code
        /// file. Each instance passes this same object to AddWrappedFileDependencies in
        /// FrameworkInitialize, so the list is built once but registered on every page.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_emailalerts_servermailoptions_aspx() {
            string[] dependencies;
            // The virtual path is set on every instance, including those created after
            // initialization. Only the dependency list is skipped once __initialized is set.
            base.AppRelativeVirtualPath = "~/configuration/Emailalerts/ServerMailOptions.aspx";
            if ((global::ASP.configuration_emailalerts_servermailoptions_aspx.@__initialized == false)) {
                // The array holds exactly two entries, the .aspx markup and its .aspx.cs code
                // file, so a change to either one counts as a change to this page.
                dependencies = new string[2];
                dependencies[0] = "~/configuration/Emailalerts/ServerMailOptions.aspx";
                dependencies[1] = "~/configuration/Emailalerts/ServerMailOptions.aspx.cs";
                global::ASP.configuration_emailalerts_servermailoptions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after __fileDependencies is assigned. Any constructor that
                // finds it true can therefore rely on the dependency object being present.
                global::ASP.configuration_emailalerts_servermailoptions_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Option value "1" is the only protocol entry marked Selected, so SMTP is what the form
        /// shows first. Value 1 is also the first case of the client #protocol change handler,
        /// which shows the SMTP rows and sets the port to 25.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control2() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "1";
            @__ctrl.Selected = true;
            @__ctrl.Text = "SMTP";
            return @__ctrl;
        }
        
        /// <summary>
        /// Value "2" selects case 2 of the client protocol handler, which hides the security row
        /// and the port box and sets the port to 0. The "Local Exchange" standard-configuration
        /// entry (data-id 5) chooses this value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control3() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "2";
            @__ctrl.Text = "Exchange (EWS)";
            return @__ctrl;
        }
        
        /// <summary>
        /// Value "3" selects case 3 of the client protocol handler, which shows the Graph endpoint,
        /// Graph credentials and tooltip and hides every SMTP row. The standard-configuration entry
        /// with data-id 6 chooses this value and changes nothing else.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control4() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "3";
            @__ctrl.Text = "Microsoft Graph (REST)";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the protocol drop-down. The script finds it by its ID "protocol" in
        /// $('#protocol'). The three options are added in value order, so an option's index is its
        /// value minus one; for example, "Exchange (EWS)" sits at index 1 with value 2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlSelect @__BuildControlprotocol() {
            System.Web.UI.HtmlControls.HtmlSelect @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlSelect)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlSelect))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlSelect();
            }
            // The inherited field is assigned before the options are added, so it refers to this
            // same select instance throughout the build.
            this.protocol = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "stylish");
            @__ctrl.ID = "protocol";
            @__ctrl.Name = "Protocol";
            System.Web.UI.WebControls.ListItem __ctrl2 = this.@__BuildControl__control2();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            System.Web.UI.HtmlControls.HtmlSelect __ctrl3 = @__ctrl;
            System.Web.UI.WebControls.ListItem __ctrl4 = this.@__BuildControl__control3();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl4);
            System.Web.UI.WebControls.ListItem __ctrl5 = this.@__BuildControl__control4();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl5);
            // The form adds this select as its child 0, and __RenderfrmEmailServeroptions writes
            // it in the Protocol cell as Controls[0].
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the div that holds the Graph help icon. The script hides it for protocols 1 and 2
        /// and shows it only for protocol 3. The form adds it as child 1, right after the protocol
        /// select, in the same table cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlgraphTooltipContainer() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.graphTooltipContainer = @__ctrl;
            @__ctrl.ID = "graphTooltipContainer";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "inline-block");
            // Because a render delegate is set, the div's content comes from
            // __RendergraphTooltipContainer instead of from child controls, and none are added.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RendergraphTooltipContainer));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes one help image. Its title attribute carries GraphTooltipContent. The
        /// document-ready script attaches a tooltip to .graphTooltip whose content callback returns
        /// that title, so this text is what the user sees on hover.
        /// </summary>
        private void @__RendergraphTooltipContainer(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n                        <img width=\"16\" height=\"16\" align=\"absmiddle\" class=\"graphTooltip\" title=\"");
            @__w.Write(this.GraphTooltipContent);
            @__w.Write("\" src=\"");
            // The image path is built as PathPrefix() + "images/unknown16.png". Every image and
            // URL on this page is built the same way, so all of them follow the same prefix.
            @__w.Write((LS.General.PathPrefix()));
            @__w.Write("images/unknown16.png\" style=\"cursor: help;\" />\r\n                    ");
        }
        
        /// <summary>
        /// First cell of the Graph endpoint row, holding only the label. It is added before the
        /// select cell, so the label sits in the left column.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control6() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("for", "GraphEndpoint");
            System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = new System.Web.UI.LiteralControl();
            __ctrl2.Text = "<label>Graph endpoint:</label>";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            return @__ctrl;
        }
        
        /// <summary>
        /// First of the five endpoint options, values "1" to "5" in order. Only this one is marked
        /// Selected, so an endpoint that has not been set otherwise shows value 1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control8() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "1";
            @__ctrl.Selected = true;
            @__ctrl.Text = "Default and Government Community Cloud (GCC)";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control9() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "2";
            @__ctrl.Text = "Department of Defense (DoD)";
            return @__ctrl;
        }
        
        /// <summary>
        /// Value "3", the third endpoint option. As with the other four, the submitted value is the
        /// number, not the display text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control10() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "3";
            @__ctrl.Text = "Government Community Cloud High (GCC High)";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control11() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "4";
            @__ctrl.Text = "Germany";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control12() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "5";
            @__ctrl.Text = "China";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the endpoint drop-down inside msGraphEndpointRow. The five options are added in
        /// value order, so option index = value − 1; for example, "Germany" sits at index 3 with
        /// value 4.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlSelect @__BuildControlgraphEndpoint() {
            System.Web.UI.HtmlControls.HtmlSelect @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlSelect)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlSelect))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlSelect();
            }
            this.graphEndpoint = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "stylish");
            @__ctrl.ID = "graphEndpoint";
            @__ctrl.Name = "GraphEndpoint";
            System.Web.UI.WebControls.ListItem __ctrl2 = this.@__BuildControl__control8();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            System.Web.UI.HtmlControls.HtmlSelect __ctrl3 = @__ctrl;
            System.Web.UI.WebControls.ListItem __ctrl4 = this.@__BuildControl__control9();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl4);
            System.Web.UI.WebControls.ListItem __ctrl5 = this.@__BuildControl__control10();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl5);
            System.Web.UI.WebControls.ListItem __ctrl6 = this.@__BuildControl__control11();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl6);
            System.Web.UI.WebControls.ListItem __ctrl7 = this.@__BuildControl__control12();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl7);
            return @__ctrl;
        }
        
        /// <summary>
        /// Second cell of the endpoint row. The select sits between two whitespace literals, so it
        /// is child 1 of this cell. No render delegate is set here, so all three children render in
        /// order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control7() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = new System.Web.UI.LiteralControl();
            __ctrl2.Text = "\r\n                    ";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            System.Web.UI.HtmlControls.HtmlSelect __ctrl3 = this.@__BuildControlgraphEndpoint();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl3);
            System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = new System.Web.UI.LiteralControl();
            __ctrl4.Text = "\r\n                ";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl4);
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the row's Cells collection: the label cell first, then the input cell. The order
        /// in which cells are added is the column order on screen.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control5(System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl1 = this.@__BuildControl__control6();
            @__ctrl.Add(__ctrl1);
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl2 = this.@__BuildControl__control7();
            @__ctrl.Add(__ctrl2);
        }
        
        /// <summary>
        /// Builds the table row with ID msGraphEndpointRow. The client protocol handler shows this
        /// row only for value 3. The form adds it as child 2 and writes it straight into the
        /// settings table, because the row outputs its own tr element.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableRow @__BuildControlmsGraphEndpointRow() {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlTableRow)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlTableRow))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlTableRow();
            }
            this.msGraphEndpointRow = @__ctrl;
            @__ctrl.ID = "msGraphEndpointRow";
            this.@__BuildControl__control5(@__ctrl.Cells);
            return @__ctrl;
        }
        
        /// <summary>
        /// Label cell of the SMTP server row. It has no label-for link, so clicking the text does
        /// not move focus to the box.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control14() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = new System.Web.UI.LiteralControl();
            __ctrl2.Text = "<label>SMTP server:</label>";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            return @__ctrl;
        }
        
        /// <summary>
        /// Server-name box. ApplyStyleSheetSkin runs before the explicit settings below it, so the
        /// CssClass, style and MaxLength given here take precedence over any skin values for those
        /// properties.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlSMTPserver() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.SMTPserver = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPserver";
            @__ctrl.CssClass = "stylish nospecialsigns";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:240px");
            // The 250-character limit matches the Test-click check, which marks SMTPserver with
            // verror and shows smtpServerErrorLabel when the length is over 250. The script can
            // also set the value directly, and that path does not go through the browser's limit.
            @__ctrl.MaxLength = 250;
            return @__ctrl;
        }
        
        /// <summary>
        /// Port box, 60 px wide, with no MaxLength. The Test click adds the "digits" class only for
        /// the moment it validates, and validates this box only while it is visible. The protocol
        /// handler sets the value to 25 for SMTP and 0 for Exchange.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlSMTPport() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.SMTPport = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPport";
            @__ctrl.CssClass = "stylish nospecialsigns";
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(60D, System.Web.UI.WebControls.UnitType.Pixel);
            return @__ctrl;
        }
        
        /// <summary>
        /// Cell holding the server box (child 0) and the port box (child 1). The render delegate
        /// writes both by these indexes, so adding a control before them would make it write the
        /// wrong ones.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control15() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            System.Web.UI.WebControls.TextBox __ctrl2 = this.@__BuildControlSMTPserver();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            System.Web.UI.WebControls.TextBox __ctrl3 = this.@__BuildControlSMTPport();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl3);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control15));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the server and port boxes, then a help image with ID "exchange" that starts out
        /// hidden, and an error span that also starts out hidden. The standard-configuration entry
        /// with data-id 5 shows the image. The Test click shows the span when the server name is
        /// longer than 250 characters.
        /// </summary>
        private void @__Render__control15(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n                    ");
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n                    ");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n                    <img align=\"absmiddle\" class=\"infoImageBalloon\" id=\"exchange\" sty" +
                    "le=\"cursor: help; display: none\" src=\"");
            @__w.Write((LS.General.PathPrefix()));
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1This field requires on" +
                    "e of these values:<ul><li>Server name</li><li>Server IP</li></ul>\"/>\r\n          " +
                    "          <span id=\"smtpServerErrorLabel\" style=\"display: none; color: tomato;\"" +
                    ">Maximum 250 characters allowed!</span>\r\n                ");
        }
        
        /// <summary>
        /// Cells for the SMTP server row: the label cell first, then the cell with the server and
        /// port boxes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control13(System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl1 = this.@__BuildControl__control14();
            @__ctrl.Add(__ctrl1);
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl2 = this.@__BuildControl__control15();
            @__ctrl.Add(__ctrl2);
        }
        
        /// <summary>
        /// Row with ID smtpServerRow. The client protocol handler shows it for values 1 and 2 and
        /// hides it for 3, so the server and port boxes disappear in Graph mode.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableRow @__BuildControlsmtpServerRow() {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlTableRow)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlTableRow))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlTableRow();
            }
            this.smtpServerRow = @__ctrl;
            @__ctrl.ID = "smtpServerRow";
            this.@__BuildControl__control13(@__ctrl.Cells);
            return @__ctrl;
        }
        
        /// <summary>
        /// Sender-address box. It is not wrapped in a row control; the form adds it as child 4 and
        /// writes it inside a hand-written row. During the Test click it is given 'required' and
        /// 'email', and it is checked whatever the protocol.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlSMTPFROM() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.SMTPFROM = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPFROM";
            @__ctrl.CssClass = "stylish";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:240px");
            // Matches the 250-character length check in the Test click, which shows
            // smtpFromErrorLabel and adds verror when the trimmed value is longer than 250.
            @__ctrl.MaxLength = 250;
            return @__ctrl;
        }
        
        /// <summary>
        /// Display-name box, child 5 of the form. Its value is trimmed and required on the Test
        /// click, and it has the same 250-character limit and matching error span as the sender
        /// address.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlSMTPFROMDISPLAY() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.SMTPFROMDISPLAY = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPFROMDISPLAY";
            @__ctrl.CssClass = "stylish nospecialsigns";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:240px");
            @__ctrl.MaxLength = 250;
            return @__ctrl;
        }
        
        /// <summary>
        /// Label cell for the security select. The label's for attribute points at SMTPSSL, which
        /// is also the select's ID, so clicking the label focuses the select.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control17() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = new System.Web.UI.LiteralControl();
            __ctrl2.Text = "<label for=\"SMTPSSL\">Security:</label>";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            return @__ctrl;
        }
        
        /// <summary>
        /// Security value "0". None of the three security options is marked Selected, so on first
        /// render the browser shows this first one.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control19() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "0";
            @__ctrl.Text = "No security";
            return @__ctrl;
        }
        
        /// <summary>
        /// Value "1". The Gmail and both Yahoo standard configurations set SMTPSSL to this value,
        /// together with port 587.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control20() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "1";
            @__ctrl.Text = "Explicit TLS/SSl";
            return @__ctrl;
        }
        
        /// <summary>
        /// Value "2", the third security option.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control21() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "2";
            @__ctrl.Text = "Implicit TLS/SSL";
            return @__ctrl;
        }
        
        /// <summary>
        /// Security drop-down. The standard-configuration handler shows or hides the whole row
        /// through $('#SMTPSSL').parent().parent(). That works only while this select sits directly
        /// in its td, whose parent is securityRow's tr.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlSelect @__BuildControlSMTPSSL() {
            System.Web.UI.HtmlControls.HtmlSelect @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlSelect)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlSelect))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlSelect();
            }
            this.SMTPSSL = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "stylish");
            @__ctrl.ID = "SMTPSSL";
            @__ctrl.Name = "SMTPSSL";
            System.Web.UI.WebControls.ListItem __ctrl2 = this.@__BuildControl__control19();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            System.Web.UI.HtmlControls.HtmlSelect __ctrl3 = @__ctrl;
            System.Web.UI.WebControls.ListItem __ctrl4 = this.@__BuildControl__control20();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl4);
            System.Web.UI.WebControls.ListItem __ctrl5 = this.@__BuildControl__control21();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl5);
            return @__ctrl;
        }
        
        /// <summary>
        /// Input cell of the security row. It is the select's direct parent, which the
        /// parent().parent() lookup depends on.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control18() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = new System.Web.UI.LiteralControl();
            __ctrl2.Text = "\r\n                    ";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            System.Web.UI.HtmlControls.HtmlSelect __ctrl3 = this.@__BuildControlSMTPSSL();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl3);
            System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = new System.Web.UI.LiteralControl();
            __ctrl4.Text = "\r\n                ";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl4);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control16(System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl1 = this.@__BuildControl__control17();
            @__ctrl.Add(__ctrl1);
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl2 = this.@__BuildControl__control18();
            @__ctrl.Add(__ctrl2);
        }
        
        /// <summary>
        /// Row with ID securityRow. The client protocol handler shows it only for value 1 and hides
        /// it for 2 and 3. The standard-configuration case 5 also hides it, after first showing it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableRow @__BuildControlsecurityRow() {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlTableRow)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlTableRow))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlTableRow();
            }
            this.securityRow = @__ctrl;
            @__ctrl.ID = "securityRow";
            this.@__BuildControl__control16(@__ctrl.Cells);
            return @__ctrl;
        }
        
        /// <summary>
        /// An empty cell, so that the authentication checkbox lines up with the input column and
        /// not with the labels.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control23() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            return @__ctrl;
        }
        
        /// <summary>
        /// "Server requires authentication" checkbox. Its client change handler enables or disables
        /// every input under #tblauth and adds or removes 'required' on the username and password.
        /// The protocol handler checks it for values 1 and 2 and clears it for 3, raising change
        /// each time.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.CheckBox @__BuildControlSMTPAuthenticate() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.CheckBox();
            }
            this.SMTPAuthenticate = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPAuthenticate";
            @__ctrl.Text = "Server requires authentication";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control24() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            System.Web.UI.WebControls.CheckBox __ctrl2 = this.@__BuildControlSMTPAuthenticate();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control22(System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl1 = this.@__BuildControl__control23();
            @__ctrl.Add(__ctrl1);
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl2 = this.@__BuildControl__control24();
            @__ctrl.Add(__ctrl2);
        }
        
        /// <summary>
        /// Row with ID SMTPAuthenticateRow. It is hidden only for protocol 3, the same case that
        /// clears the checkbox, so in Graph mode the username and password end up disabled.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableRow @__BuildControlSMTPAuthenticateRow() {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlTableRow)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlTableRow))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlTableRow();
            }
            this.SMTPAuthenticateRow = @__ctrl;
            @__ctrl.ID = "SMTPAuthenticateRow";
            this.@__BuildControl__control22(@__ctrl.Cells);
            return @__ctrl;
        }
        
        /// <summary>
        /// Label cell with class authenticationCell. The page style gives that class top padding
        /// and top alignment, so the label lines up with the first row of the nested credentials
        /// table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control26() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "authenticationCell");
            System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = new System.Web.UI.LiteralControl();
            __ctrl2.Text = "Authentication:&nbsp;";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            return @__ctrl;
        }
        
        /// <summary>
        /// Username box, limited to 255 characters. It is disabled whenever SMTPAuthenticate is
        /// unchecked. It is validated on Test only when the checkbox is checked, and verror is
        /// added when that check fails.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlSMTPUsername() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.SMTPUsername = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "SMTPUsername";
            @__ctrl.CssClass = "stylish nospecialsigns";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("autocomplete", "off");
            @__ctrl.MaxLength = 255;
            return @__ctrl;
        }
        
        /// <summary>
        /// Password box, shown as a password input. The client script treats a value of exactly
        /// "*****" as a placeholder: focusing the box clears it, and switching to plain text drops
        /// it. Because of this, the posted password is empty unless the user types a new one.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlSMTPPassword() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.SMTPPassword = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.Password;
            @__ctrl.ID = "SMTPPassword";
            @__ctrl.CssClass = "stylish";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("autocomplete", "off");
            @__ctrl.MaxLength = 255;
            return @__ctrl;
        }
        
        /// <summary>
        /// Despite its name, this builds a table cell, not a row. The show-password checkbox's
        /// parent is this cell, so the SMTPAuthenticate handler's .togglePasswordMode2
        /// parent().show()/hide() shows or hides the entire cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControlpasswordCheckboxRow() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            // The class togglePasswordMode2 is what the change handler binds to. The handler swaps
            // SMTPPassword between a password and a text input, copying the value with single
            // quotes written as &#39;.
            this.passwordCheckboxRow = @__ctrl;
            @__ctrl.ID = "passwordCheckboxRow";
            System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = new System.Web.UI.LiteralControl();
            __ctrl2.Text = "\r\n                        <input type=\"checkbox\" class=\"togglePasswordMode2\" id=\"togg" +
                "lepassword2\"/>\r\n                        <label for=\"togglepassword2\">Show password</lab" +
                "el>\r\n                    ";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the inner table with ID tblauth out of literal markup, with the username and
        /// password boxes set into its cells. Since '#tblauth input' covers both boxes and the
        /// show-password checkbox, unchecking SMTPAuthenticate disables all three together.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control27() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = new System.Web.UI.LiteralControl();
            __ctrl2.Text = "<table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" id=\"tblauth\">\r\n                  <tr>\r\n" +
                "                    <td>User:</td>\r\n                    <td>";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            System.Web.UI.WebControls.TextBox __ctrl3 = this.@__BuildControlSMTPUsername();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl3);
            System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = new System.Web.UI.LiteralControl();
            // The literal text closes the username row and opens a new row for the password. The
            // password cell and the show-password cell therefore share one tr, and the literal in
            // __ctrl8 closes it.
            __ctrl4.Text = "</td>\r\n                  </tr>\r\n                  <tr>\r\n" +
                "                    <td>Password:&nbsp;</td>\r\n                    <td>";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl4);
            System.Web.UI.WebControls.TextBox __ctrl5 = this.@__BuildControlSMTPPassword();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl5);
            System.Web.UI.LiteralControl __ctrl6;
            __ctrl6 = new System.Web.UI.LiteralControl();
            __ctrl6.Text = "</td>\r\n                    ";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl6);
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl7 = this.@__BuildControlpasswordCheckboxRow();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl7);
            System.Web.UI.LiteralControl __ctrl8;
            __ctrl8 = new System.Web.UI.LiteralControl();
            __ctrl8.Text = "\r\n                  </tr>\r\n\r\n              </table>";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl8);
            return @__ctrl;
        }
        
        /// <summary>
        /// Cells for the basic-authentication row: the "Authentication:" label cell, then the cell
        /// with the nested credentials table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control25(System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl1 = this.@__BuildControl__control26();
            @__ctrl.Add(__ctrl1);
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl2 = this.@__BuildControl__control27();
            @__ctrl.Add(__ctrl2);
        }
        
        /// <summary>
        /// Row with ID basicAuthenticationRow. It is shown for protocols 1 and 2 and hidden for 3,
        /// where the Graph credentials row takes its place.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableRow @__BuildControlbasicAuthenticationRow() {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlTableRow)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlTableRow))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlTableRow();
            }
            this.basicAuthenticationRow = @__ctrl;
            @__ctrl.ID = "basicAuthenticationRow";
            this.@__BuildControl__control25(@__ctrl.Cells);
            return @__ctrl;
        }
        
        /// <summary>
        /// Has the same text and class as the basic-authentication label. Only one of the two rows
        /// is visible for any given protocol, so the page shows a single "Authentication:" label.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control29() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "authenticationCell");
            System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = new System.Web.UI.LiteralControl();
            __ctrl2.Text = "Authentication:&nbsp;";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            return @__ctrl;
        }
        
        /// <summary>
        /// Graph application ID box. The msGraphInput class sets its width to 240 px in the page
        /// style. The Test click requires it only while it is visible, which means protocol 3.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlclientId() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.clientId = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "clientId";
            @__ctrl.CssClass = "stylish msGraphInput";
            return @__ctrl;
        }
        
        /// <summary>
        /// Graph tenant ID box. Like clientId, it is required on Test only while visible, and its
        /// 'required' class is added just for validation and then removed again.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControltenantId() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.tenantId = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "tenantId";
            @__ctrl.CssClass = "stylish msGraphInput";
            return @__ctrl;
        }
        
        /// <summary>
        /// Graph client secret, shown as a password input. Unlike SMTPPassword, it has no
        /// show-password toggle and no "*****" handling in the script.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlclientSecret() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.clientSecret = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "clientSecret";
            @__ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.Password;
            @__ctrl.CssClass = "stylish msGraphInput";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds a nested table of literal text for the three Graph credentials, with clientId,
        /// tenantId and clientSecret in that order as its control children 1, 3 and 5.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control30() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = new System.Web.UI.LiteralControl();
            __ctrl2.Text = "\r\n                    <table>\r\n                        <tr>\r\n" +
                "                            <td>Application (client) ID:&nbsp;</td>\r\n" +
                "                            <td>\r\n                                ";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            System.Web.UI.WebControls.TextBox __ctrl3 = this.@__BuildControlclientId();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl3);
            System.Web.UI.LiteralControl __ctrl4;
            __ctrl4 = new System.Web.UI.LiteralControl();
            __ctrl4.Text = "\r\n                            </td>\r\n                        </tr>\r\n" +
                "                        <tr>\r\n                            <td>Directory (tenant) ID:&nbsp;</td>\r\n" +
                "                            <td>";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl4);
            System.Web.UI.WebControls.TextBox __ctrl5 = this.@__BuildControltenantId();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl5);
            System.Web.UI.LiteralControl __ctrl6;
            __ctrl6 = new System.Web.UI.LiteralControl();
            __ctrl6.Text = "\r\n                            </td>\r\n                            <td></td>\r\n" +
                "                        </tr>\r\n                        <tr>\r\n" +
                "                            <td>Client secret:&nbsp;</td>\r\n                            <td>";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl6);
            System.Web.UI.WebControls.TextBox __ctrl7 = this.@__BuildControlclientSecret();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl7);
            System.Web.UI.LiteralControl __ctrl8;
            __ctrl8 = new System.Web.UI.LiteralControl();
            __ctrl8.Text = "\r\n                            </td>\r\n                            <td></td>\r\n" +
                "                        </tr>\r\n                    </table>\r\n                ";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl8);
            return @__ctrl;
        }
        
        /// <summary>
        /// Cells for the Graph credentials row: the label cell, then the nested table cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control28(System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl1 = this.@__BuildControl__control29();
            @__ctrl.Add(__ctrl1);
            System.Web.UI.HtmlControls.HtmlTableCell __ctrl2 = this.@__BuildControl__control30();
            @__ctrl.Add(__ctrl2);
        }
        
        /// <summary>
        /// Row with ID msGraphAuthenticationRow, shown by the client protocol handler only for
        /// value 3. Together with msGraphEndpointRow and graphTooltipContainer, it makes up the
        /// Graph-only part of the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTableRow @__BuildControlmsGraphAuthenticationRow() {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlTableRow)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlTableRow))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlTableRow();
            }
            this.msGraphAuthenticationRow = @__ctrl;
            @__ctrl.ID = "msGraphAuthenticationRow";
            this.@__BuildControl__control28(@__ctrl.Cells);
            return @__ctrl;
        }
        
        /// <summary>
        /// Checkbox with ID "forall", rendered inside the useforall placeholder. Its type attribute
        /// is set through the attribute accessor in addition to the control's own type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputCheckBox @__BuildControlforall() {
            System.Web.UI.HtmlControls.HtmlInputCheckBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputCheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputCheckBox))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputCheckBox();
            }
            this.forall = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "checkbox");
            @__ctrl.ID = "forall";
            @__ctrl.Name = "forall";
            return @__ctrl;
        }
        
        /// <summary>
        /// Placeholder holding a small literal table with the forall checkbox and its label. The
        /// form adds it as child 10 and writes it after the settings table closes, just before the
        /// Test button.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.PlaceHolder @__BuildControluseforall() {
            System.Web.UI.WebControls.PlaceHolder @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.PlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.PlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.PlaceHolder();
            }
            this.useforall = @__ctrl;
            @__ctrl.ID = "useforall";
            System.Web.UI.LiteralControl __ctrl2;
            __ctrl2 = new System.Web.UI.LiteralControl();
            __ctrl2.Text = "\r\n            <table cellspacing=\"0\" cellpadding=\"1\">\r\n                <tr>\r\n                    <td>";
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            System.Web.UI.WebControls.PlaceHolder __ctrl3 = @__ctrl;
            System.Web.UI.HtmlControls.HtmlInputCheckBox __ctrl4 = this.@__BuildControlforall();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl4);
            System.Web.UI.LiteralControl __ctrl5;
            __ctrl5 = new System.Web.UI.LiteralControl();
            __ctrl5.Text = "</td>\r\n                    <td><label for=\"forall\">Use this configuration for all scanservers.</label></td>\r\n" +
                "                </tr>\r\n            </table>\r\n            <br/>\r\n        ";
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl5);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the form and adds exactly eleven children in this order: 0 protocol, 1
        /// graphTooltipContainer, 2 msGraphEndpointRow, 3 smtpServerRow, 4 SMTPFROM, 5
        /// SMTPFROMDISPLAY, 6 securityRow, 7 SMTPAuthenticateRow, 8 basicAuthenticationRow, 9
        /// msGraphAuthenticationRow, 10 useforall. __RenderfrmEmailServeroptions refers to them
        /// only by these indexes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmEmailServeroptions() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmEmailServeroptions = @__ctrl;
            @__ctrl.ID = "frmEmailServeroptions";
            System.Web.UI.HtmlControls.HtmlSelect __ctrl2 = this.@__BuildControlprotocol();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            System.Web.UI.HtmlControls.HtmlForm __ctrl3 = @__ctrl;
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl4 = this.@__BuildControlgraphTooltipContainer();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl4);
            System.Web.UI.HtmlControls.HtmlTableRow __ctrl5 = this.@__BuildControlmsGraphEndpointRow();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl5);
            System.Web.UI.HtmlControls.HtmlTableRow __ctrl6 = this.@__BuildControlsmtpServerRow();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl6);
            System.Web.UI.WebControls.TextBox __ctrl7 = this.@__BuildControlSMTPFROM();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl7);
            System.Web.UI.WebControls.TextBox __ctrl8 = this.@__BuildControlSMTPFROMDISPLAY();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl8);
            System.Web.UI.HtmlControls.HtmlTableRow __ctrl9 = this.@__BuildControlsecurityRow();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl9);
            System.Web.UI.HtmlControls.HtmlTableRow __ctrl10 = this.@__BuildControlSMTPAuthenticateRow();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl10);
            System.Web.UI.HtmlControls.HtmlTableRow __ctrl11 = this.@__BuildControlbasicAuthenticationRow();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl11);
            System.Web.UI.HtmlControls.HtmlTableRow __ctrl12 = this.@__BuildControlmsGraphAuthenticationRow();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl12);
            System.Web.UI.WebControls.PlaceHolder __ctrl13 = this.@__BuildControluseforall();
            ((System.Web.UI.IParserAccessor)(__ctrl3)).AddParsedSubObject(__ctrl13);
            // With this delegate set, the form's inner HTML comes only from
            // __RenderfrmEmailServeroptions. Any new child must also be written there by index, or
            // it is never output.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderfrmEmailServeroptions));
            return @__ctrl;
        }
        
        /// <summary>
        /// Wraps all fields in a div with ID mailSettings. changeMailConfig serializes and disables
        /// '#mailSettings input, #mailSettings select', so any field meant to be saved must be
        /// rendered inside this div.
        /// </summary>
        private void @__RenderfrmEmailServeroptions(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <div id=\"mailSettings\">\r\n        <input type=\"hidden\" id=\"servername\" " +
                    "name=\"servername\" value=\"");
            // Copies the request's servername into a hidden field, HTML-encoded. The script builds
            // its action URLs from the same request value, but URL-encoded.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["servername"]));
            @__w.Write("\"/>\r\n        <a href=\"#\" id=\"standardconfigparent\" class=\"btn\"><img alt=\"\" s" +
                    "rc=\"");
            @__w.Write((LS.General.PathPrefix()));
            @__w.Write("images/spanner_email.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;S" +
                    "elect standard configuration</a>\r\n        &nbsp;\r\n        <img id=\"gmaillesssec" +
                    "ure\" align=\"absmiddle\" class=\"infoImageBalloon2\" style=\"cursor: help; margin-t" +
                    "op: 2px; margin-left: 5px; display: none;\" src=\"");
            @__w.Write((LS.General.PathPrefix()));
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Access for less secure app" +
                    "s needs to be turned on when using Gmail.<br/>Please follow this link to make su" +
                    "re access is enabled:<br/> <a href=\'https://www.google.com/settings/security/les" +
                    "ssecureapps\'>https://www.google.com/settings/security/lesssecureapps</a><br/><im" +
                    "g width=\'90%\' height=\'90%\' alt=\'\' src=\'");
            @__w.Write((LS.General.PathPrefix()));
            // The standard-configuration list has entries with data-id 1, 5, 6, 3 and 4. Each one
            // matches a case in the client click handler; no entry has data-id 2, and that handler
            // has no case for it.
            @__w.Write("images/gmailLessSecure.jpg\'/>\"/>\r\n        <br/>\r\n        <br class=\"clear\"/>\r\n  " +
                    "      <div style=\"position: relative;\">\r\n            <div id=\"standardconfig\">\r" +
                    "\n                <ul style=\"list-style: none; padding: 0px; margin: 0px;\">\r\n     " +
                    "               <li data-id=\"1\"><img alt=\"\" src=\"");
            @__w.Write((LS.General.PathPrefix()));
            @__w.Write("images/gmail.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Gmail</li>\r\n  " +
                    "                  <li data-id=\"5\"><img alt=\"\" src=\"");
            @__w.Write((LS.General.PathPrefix()));
            @__w.Write("images/Exchange.jpg\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Local Exchan" +
                    "ge (EWS)</li>\r\n                    <li data-id=\"6\"><img alt=\"\" src=\"");
            @__w.Write((LS.General.PathPrefix()));
            @__w.Write("images/office365.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            @__w.Write(System.Web.HttpUtility.HtmlEncode("Microsoft 365"));
            @__w.Write(" / Outlook</li>\r\n                    <li data-id=\"3\"><img alt=\"\" src=\"");
            @__w.Write((LS.General.PathPrefix()));
            @__w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail</l" +
                    "i>\r\n                    <li data-id=\"4\"><img alt=\"\" src=\"");
            @__w.Write((LS.General.PathPrefix()));
            @__w.Write("images/yahoo.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Yahoo! Mail Plu" +
                    "s</li>\r\n                </ul>\r\n            </div>\r\n        </div>\r\n       " +
                    " <table cellspacing=\"0\" cellpadding=\"1\">\r\n            <tr>\r\n                <td fo" +
                    "r=\"Protocol\"><label>Protocol:</label></td>\r\n                <td>\r\n                 " +
                    "   ");
            // Controls[0] (protocol) and Controls[1] (the tooltip div) are written into the same
            // cell, so the help icon appears right beside the drop-down.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n                    ");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n                </td>\r\n            </tr>\r\n            ");
            // Controls[2] and [3] are table rows that output their own tr, so they are written
            // directly between hand-written rows of the same table.
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("\r\n            ");
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n            <tr>\r\n                <td><label>From address:</label></td>\r\n        " +
                    "        <td>\r\n                    ");
            // Controls[4], the sender address, goes inside a hand-written row together with its
            // error span, which starts out hidden.
            parameterContainer.Controls[4].RenderControl(@__w);
            @__w.Write("\r\n                    <span id=\"smtpFromErrorLabel\" style=\"display: none; color:" +
                    " tomato;\">Maximum 250 characters allowed!</span>\r\n                </td>\r\n      " +
                    "          \r\n            </tr>\r\n            <tr>\r\n                <td><label>Fro" +
                    "m display name:&nbsp;</label></td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[5].RenderControl(@__w);
            @__w.Write("\r\n                    <span id=\"smtpFromDisplayErrorLabel\" style=\"display: none;" +
                    " color: tomato;\">Maximum 250 characters allowed!</span>\r\n                </td>\r" +
                    "\n            </tr>\r\n            ");
            // Controls[6] to [9] are the security, authenticate, basic-authentication and
            // Graph-authentication rows, written in that order to close the settings table.
            parameterContainer.Controls[6].RenderControl(@__w);
            @__w.Write("\r\n            ");
            parameterContainer.Controls[7].RenderControl(@__w);
            @__w.Write("\r\n            ");
            parameterContainer.Controls[8].RenderControl(@__w);
            @__w.Write("\r\n            ");
            parameterContainer.Controls[9].RenderControl(@__w);
            @__w.Write("\r\n        </table>\r\n\r\n        ");
            // Controls[10], the forall placeholder, is written after the settings table has
            // closed.
            parameterContainer.Controls[10].RenderControl(@__w);
            @__w.Write("\r\n        <table cellspacing=\"0\" cellpadding=\"1\">\r\n            <tr>\r\n                <td>\r\n" +
                    "                    <a href=\"#\" id=\"testemailsettings\" class=\"btn\"><img alt=\"\" src=\"");
            @__w.Write((LS.General.PathPrefix()));
            @__w.Write("images/scannow.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-to" +
                    "p: 2px;\"/>&nbsp;Test</a>\r\n                </td>\r\n                <td>\r\n           " +
                    "         <p id=\"emailinfo\" style=\"margin: 10px; width: 500px;\">\r\n                " +
                    "        ");
            // Writes the status text unless Error holds exactly 0. For example, Error null shows
            // "Not verified"; Error 0 shows nothing; Error 3 with empty ErrorText also shows "Not
            // verified". "(Last tried: …)" is added only when LastTried has a value, formatted
            // with the current user's DateTimeFormat.
            if ((!ViewModel.MailConfig.Error.HasValue || (ViewModel.MailConfig.Error.Value != 0))) {
                @__w.Write("\r\n                            <span class=\"rred\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(string.IsNullOrEmpty(ViewModel.MailConfig.ErrorText) ? "Not verified" : ViewModel.MailConfig.ErrorText));
                @__w.Write("&nbsp;");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.MailConfig.LastTried.HasValue ? "(Last tried: " + ViewModel.MailConfig.LastTried.Value.ToString(LS.User.Current().DateTimeFormat) + ")" : ""));
                @__w.Write("</span>\r\n                        ");
            }
            // The hidden chkr and chksm fields start at a fixed value. changeMailConfig calls
            // setChksm before it serializes the form, so every save post sends the values
            // recomputed in the browser, not these initial ones.
            @__w.Write("\r\n                    </p>\r\n                </td>\r\n            </tr>\r\n      " +
                    "  </table>\r\n        <input type=\"hidden\" id=\"chkr\" name=\"chkr\" value=\"10101" +
                    "0\"/>\r\n        <input type=\"hidden\" id=\"chksm\" name=\"chksm\" value=\"101010\"/>\r" +
                    "\n        <input type=\"hidden\" id=\"ualertReports\" name=\"ualertReports\" value=\"");
            // The two booleans are written as 1 or 0, so the hidden inputs always post a digit and
            // never the words true or false.
            @__w.Write(ViewModel.AlertReports ? 1 : 0);
            @__w.Write("\"/>\r\n        <input type=\"hidden\" id=\"ueventAlerts\" name=\"ueventAlerts\" valu" +
                    "e=\"");
            @__w.Write(ViewModel.EventAlerts ? 1 : 0);
            @__w.Write("\"/>\r\n        <input type=\"hidden\" id=\"uscanserver\" name=\"uscanserver\" value=" +
                    "\"");
            @__w.Write(ViewModel.ScanServer);
            @__w.Write("\"/>\r\n\r\n        ");
            // Runs InfoBlock.aspx with display=1 when BasicAuthenticationConfigured is true and 0
            // otherwise, with the block ID basicMailAuthentication. After a successful save,
            // checkBasicEmailAuthentication shows or hides the element with that ID.
            Server.Execute((LS.General.PathPrefix() + ("InfoBlock.aspx?display=" + ((ViewModel.BasicAuthenticationConfigured ? "1" : "0") + ("&id=basicMailAuthentication&type=" + (InfoBlock.Type.EducationalHintStatic.ToString() + ("&static=" + LS.Models.InfoBlocks.StaticInfoBlock.BasicMailAuthentication.InfoBlockId.ToString())))))));
            @__w.Write("\r\n    </div>\r\n");
        }
        
        /// <summary>
        /// Sets up the page before any controls exist: UTF-8 responses, no view state, no event
        /// validation. It calls InitializeCulture before the form is built, then makes the form the
        /// page's only parsed child, which __Render__control1 writes as Controls[0].
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.configuration_emailalerts_servermailoptions_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, values shown on a later render come from posted data or from
            // code that sets them, not from saved control state.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm __ctrl0 = this.@__BuildControlfrmEmailServeroptions();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl0);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Renders the whole page. The no-cache headers are set every time. Everything else,
        /// including the form itself, is written only when the condition below holds.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {

    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    
            // Writes output only on a non-postback request whose action is none of
            // savealertsetting, savereportsetting and basicemailauthentication, and whose response
            // lacks SaveServerInfoExecuted = "true". For example, a plain GET writes script, style
            // and form; a GET with action=basicemailauthentication makes this method write nothing
            // at all, not even the form.
            if (((Page.IsPostBack == false) 
                        && ((Request["action"] != "savealertsetting") 
                        && ((Request["action"] != "savereportsetting") 
                        && ((Request["action"] != "basicemailauthentication") 
                        && (Response.Headers.Get("SaveServerInfoExecuted") != "true")))))) {
                // The testing variable is shared by three pieces of script: the save success path
                // sets it true, any field change or keyup sets it false, and
                // testReportEmailSettings polls only while it is true.
                @__w.Write("\r\n<script type=\"text/javascript\">\r\n    var testing = false;\r\n    $(document).ready(function() " +
                        "{\r\n        $(\"#testConnection\").on(\"click\", function(event) {\r\n            eve" +
                        "nt.preventDefault();\r\n            $(\"#responseMessage\").removeClass(\"hide\");\r\n " +
                        "           $.post(\"Emailactions.aspx?servername=");
                // Uses the same request servername as the hidden field, URL-encoded here because
                // it is placed into a query string.
                @__w.Write(System.Web.HttpUtility.UrlEncode(Request["servername"]));
                // The change/keyup handler skips the show-password checkbox (togglepassword2). Any
                // other edit clears testing, which stops the result polling at its next tick,
                // relabels the Test button "Save", and asks the user to save before a result is
                // shown.
                @__w.Write("&action=testconnection\",\"\", function(data) {\r\n                $(\"#responseMessa" +
                        "ge\").text(data);\r\n            }).fail(function() {\r\n                $(\"#respons" +
                        "eMessage\").text(data);\r\n            });\r\n        });\r\n\r\n        $(\"#ServerEma" +
                        "iloptions input, #ServerEmailoptions select\").off(\"change keyup\");\r\n        $(" +
                        "\"#ServerEmailoptions input, #ServerEmailoptions select\").on(\"change keyup\", fu" +
                        "nction (event) {\r\n            if(!$(\"#SMTPAuthenticate\").prop(\"checked\") ) {\r\n   " +
                        "             $(\"#SMTPUsername\").prop(\"disabled\", true);\r\n                $" +
                        "(\"#SMTPPassword\").prop(\"disabled\", true);\r\n                $(\'#SMTPUsername\').removeClass(\'verror\');\r\n" +
                        "                $(\'#SMTPPassword\').removeClass(\'verror\');\r\n            }else {\r\n               " +
                        " $(\"#SMTPUsername\").prop(\"disabled\", false);\r\n                $(\"#SMTPPassword\"" +
                        ").prop(\"disabled\", false);\r\n            }\r\n            \r\n            if((ev" +
                        "ent.type === \'change\' || event.type === \'keyup\') && $(this).attr(\'id\') != \'t" +
                        "ogglepassword2\') {\r\n                testing = false;\r\n                $(\'#test" +
                        "emailsettings\').html(\'<img alt=\"\" src=\"");
                // After an edit, the button shows the same scannow image as the rendered Test
                // button. Only its label changes to Save, and the Test click changes it back after
                // a valid save.
                @__w.Write((LS.General.PathPrefix()));
                // In the standard-configuration click handler, trigger("change") on #protocol runs
                // the protocol handler synchronously before the next lines. Case 1 therefore sets
                // the port to 25 first, and this code then overwrites it with 587 and sets SMTPSSL
                // to 1.
                @__w.Write("images/scannow.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-to" +
                        "p: 2px;\"/>&nbsp;Save\');\r\n                $(\'#emailinfo\').html(\'<span class=\"r" +
                        "red\">Click the save button to test these settings.</span>\');\r\n            }\r\n" +
                        "        });\r\n\r\n        $(document).off(\'click\', \'#standardconfig ul li\');\r\n  " +
                        "      $(document).on(\'click\', \'#standardconfig ul li\', function () {\r\n            " +
                        "$(\'#SMTPport\').show();\r\n            $(\'#SMTPSSL\').parent().parent().show();\r\n  " +
                        "          $(\'#exchange\').hide();\r\n\r\n\r\n            switch ($(this).attr(\'data-id" +
                        "\')) {\r\n            case \'1\':\r\n                $(\'#protocol\').val(\'1\').trigger(\"ch" +
                        "ange\");\r\n                $(\'#SMTPserver\').val(\'smtp.gmail.com\');\r\n               " +
                        " $(\'#SMTPport\').val(\'587\');\r\n                $(\'#SMTPSSL\').val(\'1\');\r\n            " +
                        "    // show popup (less secure apps for gmail) only when test/save button is clic" +
                        "ked, instead of on #SMTPserver input field change/keyup event\r\n                 " +
                        "   CustomAlert(\"When using Gmail, 2-Step Verification needs to be enabled and you " +
                        "need to use an app password.<br/>Please follow <a href=\'https://docs.mailsetup.e" +
                        "xample/knowledgebase/gmail-configuration\'  target=\'_blank\'>this link</a> to learn mo" +
                        "re.<br/><img width=\'600\' alt=\'\' src=\'");
                // The Gmail case also shows an informational dialog with an image, built from the
                // same path prefix as the rest of the page.
                @__w.Write((LS.General.PathPrefix()));
                // Case 5 sets protocol 2, clears the server and port, and hides the port box and
                // the security row. It shows the Exchange help image, which every click first
                // hides. Case 6 only sets protocol 3, so the Graph fields keep any values already
                // entered.
                @__w.Write("images/google-app-password.png\'/>\", \"Info\", \"\");\r\n                break;\r\n  " +
                        "          case \'3\':\r\n                $(\'#protocol\').val(\'1\').trigger(\"change" +
                        "\");\r\n                $(\'#SMTPserver\').val(\'smtp.mail.yahoo.com\');\r\n             " +
                        "   $(\'#SMTPport\').val(\'587\');\r\n                $(\'#SMTPSSL\').val(\'1\');\r\n         " +
                        "       break;\r\n            case \'4\':\r\n                $(\'#protocol\').val(\'1" +
                        "\').trigger(\"change\");\r\n                $(\'#SMTPserver\').val(\'plus.smtp.mail.yah" +
                        "oo.com\');\r\n                $(\'#SMTPport\').val(\'587\');\r\n                $(\'#SMT" +
                        "PSSL\').val(\'1\');\r\n                break;\r\n            case \'5\':\r\n             " +
                        "   $(\'#protocol\').val(\'2\').trigger(\"change\");\r\n                $(\'#SMTPserver" +
                        "\').val(\'\');\r\n                $(\'#SMTPport\').val(\'\');\r\n                $(\'#SMTPp" +
                        "ort\').hide();\r\n                $(\'#SMTPSSL\').parent().parent().hide();\r\n       " +
                        "         $(\'#exchange\').show();\r\n                break;\r\n            case \'6\'" +
                        ":\r\n                $(\'#protocol\').val(\'3\').trigger(\"change\");\r\n               " +
                        " break;\r\n            }\r\n\r\n            $(\'#standardconfig\').hide();\r\n            $" +
                        "(\'#testemailsettings\').html(\'<img alt=\"\" src=\"");
                // After any entry is chosen, the list closes, and the button and status line are
                // reset to Save with a "click the save button" prompt, just as a manual edit
                // resets them.
                @__w.Write((LS.General.PathPrefix()));
                // The script strips 'required' and verror from the fields before calling valid()
                // on #serverform, then puts 'required' back. Filling the fields from a template
                // therefore removes their error marks without showing new "required" errors at
                // that moment.
                @__w.Write("images/scannow.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-to" +
                        "p: 2px;\"/>&nbsp;Save\');\r\n            $(\'#emailinfo\').html(\'<span class=\"rred\">" +
                        "Click the save button to test these settings.</span>\');\r\n\r\n            $(\'#SM" +
                        "TPserver\').removeClass(\'required\').removeClass(\'verror\');     //\r\n            $(\'#" +
                        "SMTPFROM\').removeClass(\'required\').removeClass(\'verror\');       //---> temporari" +
                        "ly disable the validation on these fields to remove\r\n            $(\'#SMTPUsername" +
                        "\').removeClass(\'required\').removeClass(\'verror\');   //---> inproper validation e" +
                        "rrors. Validation will happen on save/test button click\r\n            $(\'#SMTPPass" +
                        "word\').removeClass(\'required\').removeClass(\'verror\');   //\r\n            $(\'#SMTPp" +
                        "ort\').removeClass(\'required\').removeClass(\'verror\');       //\r\n            $(\'#c" +
                        "lientId\').removeClass(\'required\').removeClass(\'verror\');       //\r\n            " +
                        "$(\'#tenantId\').removeClass(\'required\').removeClass(\'verror\');       //\r\n         " +
                        "   $(\'#clientSecret\').removeClass(\'required\').removeClass(\'verror\');   //\r\n\r\n  " +
                        "          $(\"#serverform\").valid(); // triggers the form validation/validation" +
                        " messages (which are shown in the interface)\r\n\r\n            $(\'#SMTPserver\').addC" +
                        "lass(\'required\');      //\r\n            $(\'#SMTPFROM\').addClass(\'required\');     " +
                        "   //---> re-enable the validation on these fields so\r\n            $(\'#SMTPUserna" +
                        "me\').addClass(\'required\');    //---> the validation can happen on save/test butt" +
                        "on click\r\n            $(\'#SMTPPassword\').addClass(\'required\');    //\r\n         " +
                        "   $(\'#SMTPport\').addClass(\'required\');        //\r\n            $(\'#clientId\').a" +
                        "ddClass(\'required\');        //\r\n            $(\'#tenantId\').addClass(\'required\');" +
                        "        //\r\n            $(\'#clientSecret\').addClass(\'required\');        //\r\n  " +
                        "      });\r\n\r\n        if ($(\'#SMTPserver\').val().indexOf(\"gmail\") != -1)\r\n   " +
                        "         $(\'#gmaillesssecure\').show();\r\n\r\n        $(\".graphTooltip\").tooltip(" +
                        "{\r\n                content: function () {\r\n                    return $(this).pro" +
                        "p(\'title\');\r\n                },\r\n                position: { my: \"left+15 c" +
                        "enter\", at: \"right center\" },\r\n                open: function (event, ui) {\r\n  " +
                        "                  if (typeof (event.originalEvent) === \'undefined\') {\r\n         " +
                        "               return false;\r\n                    }\r\n                    va" +
                        "r $id = $(ui.tooltip).attr(\'id\');\r\n                    $(\'div.ui-tooltip\').not" +
                        "(\'#\' + $id).remove();\r\n                },\r\n                close: function " +
                        "(event, ui) {\r\n                    ui.tooltip.hover(function () {\r\n            " +
                        "                $(this).stop(true).fadeTo(400, 1);\r\n                        },\r\n" +
                        "                        function () {\r\n                            $(this).fade" +
                        "Out(\'400\', function () {\r\n                                $(this).remove();\r" +
                        "\n                            });\r\n                        });\r\n                }\r" +
                        "\n            }\r\n        );\r\n    });\r\n\r\n    function changeMailConfig() {\r\n        setChk" +
                        "sm();\r\n        $(\'#emailinfo\').html(\'<img alt=\"\" width=\"16\" height=\"16\" src" +
                        "=\"");
                // changeMailConfig calls setChksm first, shows a spinner, serializes the form, and
                // only then disables the inputs. The order matters because jQuery's serialize
                // skips disabled fields, so disabling first would post an empty form.
                @__w.Write((LS.General.PathPrefix()));
                @__w.Write("img/spinner.gif\"/>\');\r\n        var formData = $(\"#mailSettings input, #mailSetti" +
                        "ngs select\").serialize();\r\n        $(\'#mailSettings input, #mailSettings select" +
                        "\').prop(\'disabled\', true);\r\n        $(\'#standardconfigparent\').attr(\'disabled\', " +
                        "\'disabled\');\r\n        $.post(\'");
                // Saves by posting to this same page with action=savemailconfig. That value is not
                // among the three actions excluded in __Render__control1, so whether this method
                // writes markup for it depends on the SaveServerInfoExecuted header.
                @__w.Write((LS.General.PathPrefix()));
                @__w.Write("configuration/Emailalerts/ServerMailOptions.aspx?action=savemailconfig&servernam" +
                        "e=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(Request["servername"]));
                // On a save error, only the inputs are re-enabled and Emsg is shown. On success,
                // testing becomes true and the result polling and the basic-authentication check
                // both start.
                @__w.Write("\',\r\n            formData,\r\n            function (data) {\r\n                dat" +
                        "a = JSON.parse(data);\r\n                if (data.Error) {\r\n                    $" +
                        "(\'#emailinfo\').html(\'<span class=\"rred\">\' + data.Emsg +\'</span>\');\r\n            " +
                        "        $(\'#mailSettings input, #mailSettings select\').removeAttr(\'disabled\');\r\n" +
                        "                } else {\r\n                    testing = true;\r\n                 " +
                        "   testReportEmailSettings();\r\n                    checkBasicEmailAuthentication()" +
                        ";\r\n                }\r\n            });\r\n        ready=true;\r\n    }\r\n\r\n    function " +
                        "checkBasicEmailAuthentication() {\r\n        $.get(\'");
                // Checks basic authentication with action=basicemailauthentication, one of the
                // values that makes __Render__control1 write nothing. The JSON reply's Emsg of '1'
                // shows #basicMailAuthentication; any other value hides it.
                @__w.Write((LS.General.PathPrefix()));
                @__w.Write("configuration/Emailalerts/ServerMailOptions.aspx?action=basicemailauthentication&" +
                        "servername=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(Request["servername"]));
                @__w.Write("\', function (data) {\r\n            data = JSON.parse(data);\r\n            if (" +
                        "data.Emsg === \'1\') $(\'#basicMailAuthentication\').show();\r\n            else $(\'#b" +
                        "asicMailAuthentication\').hide();\r\n        });\r\n    }\r\n    \r\n    function setChks" +
                        "m() {\r\n        $(\'#chkr\').val(\'");
                // GetRandomFileName runs once per render, so its value is fixed into the script.
                // Every setChksm call during one page load therefore writes the same chkr, and
                // chksm comes out the same each time.
                @__w.Write(System.IO.Path.GetRandomFileName());
                // setChksm joins the character codes of chkr, divides that digit string by 15,
                // removes the first '.' and the first ',', and keeps at most ten characters. For
                // "ab": 97 and 98 give "9798", and 9798 / 15 = 653.2, which becomes "6532".
                // Further on, the protocol handler sets port 25 for value 1 and 0 for value 2.
                @__w.Write("\');\r\n        var chksm = $(\'#chkr\').val();\r\n        var chksm2 = \'\';\r\n        f" +
                        "or (var j = 0; j < chksm.length; j++) {\r\n            chksm2 += chksm.charCodeAt(" +
                        "j);\r\n        }\r\n        $(\'#chksm\').val(((chksm2 / 15) + \"\").replace(\'.\', " +
                        "\'\').replace(\',\', \'\').substring(0, 10));\r\n    }\r\n    \r\n    $(document).off(\'click" +
                        "\', \'#standardconfigparent\');\r\n    $(document).on(\'click\', \'#standardconfigparen" +
                        "t\', function (e) {\r\n        e.preventDefault();\r\n        $(\'#standardconfig\').to" +
                        "ggle(\'fast\');\r\n    });\r\n\r\n    $(document).on(\'click\', function (e) {\r\n        if (e" +
                        ".target.id != \'standardconfigparent\') $(\'#standardconfig\').hide();\r\n    });\r\n\r\n    $" +
                        "(document).off(\'change\', \'#protocol\');\r\n    $(document).on(\'change\', \'#protocol\'" +
                        ", function () {\r\n        switch (parseInt($(this).val())) {\r\n        case 1:\r\n    " +
                        "        $(\'#basicAuthenticationRow\').show();\r\n            $(\'#smtpServerRow\').sh" +
                        "ow();\r\n            $(\'#securityRow\').show();\r\n            $(\'#SMTPport\').show();\r" +
                        "\n            $(\'#graphTooltipContainer\').hide();\r\n            $(\'#msGraphEndpointR" +
                        "ow\').hide();\r\n            $(\'#msGraphAuthenticationRow\').hide();\r\n            $" +
                        "(\'#SMTPAuthenticateRow\').show();\r\n            $(\'#SMTPport\').val(\'25\');\r\n          " +
                        "  $(\'#SMTPAuthenticate\').prop(\'checked\', true).trigger(\'change\');\r\n            b" +
                        "reak;\r\n        case 2:\r\n            $(\'#basicAuthenticationRow\').show();\r\n        " +
                        "    $(\'#smtpServerRow\').show();\r\n            $(\'#graphTooltipContainer\').hide();" +
                        "\r\n            $(\'#msGraphAuthenticationRow\').hide();\r\n            $(\'#msGraphEn" +
                        "dpointRow\').hide();\r\n            $(\'#securityRow\').hide();\r\n            $(\'#SMTPp" +
                        "ort\').hide();\r\n            $(\'#SMTPAuthenticateRow\').show();\r\n            $(\'#S" +
                        "MTPport\').val(\'0\');\r\n            $(\'#SMTPAuthenticate\').prop(\'checked\', true).t" +
                        "rigger(\'change\');\r\n            break;\r\n            case 3:\r\n            $(\'#msGr" +
                        "aphEndpointRow\').show();\r\n            $(\'#msGraphAuthenticationRow\').show();\r\n  " +
                        "          $(\'#graphTooltipContainer\').show();\r\n            $(\'#securityRow\').h" +
                        "ide();\r\n            $(\'#SMTPport\').hide();\r\n            $(\'#basicAuthenticationR" +
                        "ow\').hide();\r\n            $(\'#smtpServerRow\').hide();\r\n            $(\'#SMTPAuth" +
                        "enticateRow\').hide();\r\n            $(\'#SMTPAuthenticate\').prop(\'checked\', false)" +
                        ".trigger(\'change\');\r\n            break;\r\n        }\r\n    });\r\n\r\n    $(document).o" +
                        "n(\'change\', \'#SMTPAuthenticate\', function (ev) {\r\n        if ($(this).prop(\'chec" +
                        "ked\')) {\r\n            $(\'#tblauth input\').prop(\'disabled\', false);\r\n            $" +
                        "(\'#SMTPUsername\').addClass(\'required\');\r\n            $(\'#SMTPPassword\').addClas" +
                        "s(\'required\');\r\n            $(\'#mailSettings .togglePasswordMode2\').parent().sh" +
                        "ow();\r\n        }\r\n        else {\r\n            $(\'#tblauth input\').prop(\'disabled" +
                        "\', true);\r\n            $(\'#SMTPUsername\').removeClass(\'required\');\r\n          " +
                        "  $(\'#SMTPPassword\').removeClass(\'required\');\r\n            $(\'#mailSettings .tog" +
                        "glePasswordMode2\').parent().hide();\r\n            $(\'#SMTPUsername\').valid();\r\n        " +
                        "    $(\'#SMTPPassword\').valid();\r\n        }\r\n    });\r\n\r\n    $(document).on(\'chang" +
                        "e\', \'#mailSettings .togglePasswordMode2\', function (event) {\r\n        var id = \"" +
                        "SMTPPassword\";\r\n        var text = $(\"#\" + id).val().replace(/\\\'/g, \'&#39;\');" +
                        "\r\n\r\n        if ($(\"#\" + id).prop(\"type\") == \"password\") {\r\n            if (" +
                        "text == \"*****\") text = \"\";\r\n            $(\"#\" + id).after(\'<input type=\"tex" +
                        "t\" id=\"\' + id + \'\" name=\"\' + id + \'\" value=\"\' + text + \'\" class=\"stylish\" sp" +
                        "ellcheck=\"false\" autocomplete=\"off\" MaxLength=\"255\"/>\');\r\n            $(\"#\" +" +
                        " id).remove();\r\n        } else if ($(\"#\" + id).prop(\"type\") == \"text\") {\r\n      " +
                        "      $(\"#\" + id).after(\'<input type=\"password\" id=\"\' + id + \'\" name=\"\' + id + " +
                        "\'\" value=\"\' + text + \'\" class=\"stylish\" spellcheck=\"false\" autocomplete=\"off" +
                        "\" MaxLength=\"255\"/>\');\r\n            $(\"#\" + id).remove();\r\n        } else {" +
                        "\r\n            CustomAlert(\"error showing/hiding password\", \"Error\", \"error\");\r" +
                        "\n        }\r\n    });\r\n\r\n    $(document).off(\'click\', \'#testemailsettings\');\r\n    " +
                        "$(document).on(\'click\', \'#testemailsettings\', function (e) {\r\n        e.preventD" +
                        "efault();\r\n\r\n        $(\'#SMTPserver\').val($(\'#SMTPserver\').val().trim());\r\n   " +
                        "     $(\'#SMTPFROM\').val($(\'#SMTPFROM\').val().trim());\r\n        $(\'#SMTPFROMDISPL" +
                        "AY\').val($(\'#SMTPFROMDISPLAY\').val().trim());\r\n\r\n        // manually add validati" +
                        "on attributes to the elements that need validation, so the validation only happ" +
                        "ens when the test/save button is clicked\r\n        $(\'#SMTPserver\').addClass(\'r" +
                        "equired\');\r\n        $(\'#SMTPport\').addClass(\'required\').addClass(\'digits\');\r\n " +
                        "       $(\'#SMTPFROM\').addClass(\'required\').addClass(\'email\');\r\n        $(\'#SMTP" +
                        "FROMDISPLAY\').addClass(\'required\');\r\n        $(\'#SMTPUsername\').addClass(\'requir" +
                        "ed\');\r\n        $(\'#SMTPPassword\').addClass(\'required\');\r\n        $(\'#clientId" +
                        "\').addClass(\'required\');\r\n        $(\'#tenantId\').addClass(\'required\');\r\n     " +
                        "   $(\'#clientSecret\').addClass(\'required\');\r\n\r\n        var valid = true;\r\n    " +
                        "    if (!$(\'#SMTPserver:visible\').length == 0) { // only validate the SMTPserver f" +
                        "ield when it is visible on screen\r\n            if (!$(\'#SMTPserver\').valid()) val" +
                        "id = false;\r\n        }\r\n        \r\n        if (!$(\'#SMTPport:visible\').length " +
                        "== 0) { // only validate the SMTPport field when it is visible on screen\r\n        " +
                        "    if (!$(\'#SMTPport\').valid()) valid = false;\r\n        }\r\n        if(!$(\'#SMTPFR" +
                        "OM\').valid()) valid = false;\r\n        if (!$(\'#SMTPFROMDISPLAY\').valid()) valid =" +
                        " false;\r\n        if (!$(\'#SMTPAuthenticate\').prop(\'checked\')) {\r\n            $(" +
                        "\'#SMTPUsername\').removeClass(\'verror\');\r\n            $(\'#SMTPPassword\').removeCl" +
                        "ass(\'verror\');\r\n        } else {\r\n            if (!$(\'#SMTPUsername\').valid()) " +
                        "{\r\n                $(\'#SMTPUsername\').addClass(\'verror\');\r\n                valid " +
                        "= false; \r\n            }\r\n            if (!$(\'#SMTPPassword\').valid()) {\r\n       " +
                        "         $(\'#SMTPPassword\').addClass(\'verror\');\r\n                valid = false; " +
                        "\r\n            }\r\n        }\r\n\r\n        if (!$(\'#clientId:visible\').length == 0) {" +
                        " // only validate the clientId field when it is visible on screen\r\n            if (" +
                        "!$(\'#clientId\').valid()) valid = false;\r\n        }\r\n        if (!$(\'#tenantId:vi" +
                        "sible\').length == 0) { // only validate the tenantId field when it is visible on" +
                        " screen\r\n            if (!$(\'#tenantId\').valid()) valid = false;\r\n        }\r\n   " +
                        "     if (!$(\'#clientSecret:visible\').length == 0) { // only validate the clientSec" +
                        "ret field when it is visible on screen\r\n            if (!$(\'#clientSecret\').valid(" +
                        ")) valid = false;\r\n        }\r\n        \r\n        \r\n        \r\n\r\n        //length " +
                        "validation fields\r\n        var smtpserver = $(\'#SMTPserver\').val();\r\n        var" +
                        " smtpfrom = $(\'#SMTPFROM\').val();\r\n        var smtpfromdisplay = $(\'#SMTPFROMDISP" +
                        "LAY\').val();\r\n\r\n        if (smtpserver.length > 250) {\r\n            valid = fals" +
                        "e;\r\n            $(\'#smtpServerErrorLabel\').show();\r\n            $(\'#SMTPserver\'" +
                        ").addClass(\'verror\');\r\n\r\n        } else {\r\n            $(\'#smtpServerErrorLabe" +
                        "l\').hide();\r\n        }\r\n\r\n        if (smtpfrom.length > 250) {\r\n            vali" +
                        "d = false;\r\n            $(\'#smtpFromErrorLabel\').show();\r\n            $(\'#SMTP" +
                        "FROM\').addClass(\'verror\');\r\n        } else {\r\n            $(\'#smtpFromErrorLabel" +
                        "\').hide();\r\n        }\r\n\r\n        if (smtpfromdisplay.length > 250) {\r\n           " +
                        " valid = false;\r\n            $(\'#smtpFromDisplayErrorLabel\').show();\r\n           " +
                        " $(\'#SMTPFROMDISPLAY\').addClass(\'verror\');\r\n        } else {\r\n            $(\'#smt" +
                        "pFromDisplayErrorLabel\').hide();\r\n        }\r\n\r\n        if(valid)\r\n        {\r\n     " +
                        "       changeMailConfig();\r\n            $(\'#testemailsettings\').html(\'<img alt=\"" +
                        "\" src=\"");
                // On the Test click, the server, sender and display name are trimmed, 'required',
                // 'digits' and 'email' are added, and only visible fields are checked. Credentials
                // are checked only while SMTPAuthenticate is checked. Any value over 250
                // characters also fails. changeMailConfig runs only when every check passes.
                @__w.Write((LS.General.PathPrefix()));
                // Whatever the result, the validation classes are removed again afterwards, so
                // typing never raises required-field errors; only the next Test click does. The
                // blur handler offers to change the port to 587 when the server is exactly
                // smtp.gmail.com.
                @__w.Write("images/scannow.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-to" +
                        "p: 2px;\"/>&nbsp;Test\');\r\n        }\r\n        $(\"#edittsysreports tr\").each(funct" +
                        "ion () {\r\n            var row = $(this);\r\n            checkSendRequirements(row);" +
                        "\r\n        });\r\n\r\n        // manually remove validation attributes from the eleme" +
                        "nts that need validation, so the validation only happens when the test/save but" +
                        "ton is clicked\r\n        $(\'#SMTPserver\').removeClass(\'required\');\r\n        $(\'#SM" +
                        "TPport\').removeClass(\'required\').removeClass(\'digits\');\r\n        $(\'#SMTPFROM\').re" +
                        "moveClass(\'required\').removeClass(\'email\');\r\n        $(\'#SMTPFROMDISPLAY\').removeC" +
                        "lass(\'required\');\r\n        $(\'#SMTPUsername\').removeClass(\'required\');\r\n        $" +
                        "(\'#SMTPPassword\').removeClass(\'required\');\r\n        $(\'#clientId\').removeClass(\'" +
                        "required\');\r\n        $(\'#tenantId\').removeClass(\'required\');\r\n        $(\'#clientSe" +
                        "cret\').removeClass(\'required\');\r\n\r\n    });\r\n\r\n    $(document).off(\'blur\');\r\n    $" +
                        "(document).on(\'blur\', \'#SMTPport\', function () {\r\n        if ($(\'#SMTPserver\').va" +
                        "l() == \'smtp.gmail.com\' && $(\'#SMTPport\').val() != \'587\') {\r\n            CustomConf" +
                        "irmdialog(\'Gmail \\\'s SMTP server is supposed to be configured with port 587, do yo" +
                        "u want to revert back to this default port number?\', function (data) {\r\n        " +
                        "        if (data) {\r\n                    $(\'#SMTPport\').val(\'587\');\r\n                   " +
                        " $(\'#SMTPport\').trigger(\'change\');\r\n                }\r\n            });\r\n        }\r\n " +
                        "   });\r\n    \r\n    function testReportEmailSettings() {\r\n        if(testing) $.post(\'" +
                        "");
                @__w.Write((LS.General.PathPrefix()));
                // The test result is fetched from Emailactions.aspx with action=testmailconfig.
                // Its JSON reply is read from AddedRows[0]: column 0 is the status, 1 the
                // last-tried time, 2 the message, and 3 a Gmail flag given as the string "true".
                @__w.Write("configuration/Emailalerts/Emailactions.aspx?action=testmailconfig&servername=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(Request["servername"]));
                // A reply with Error set shows an alert and re-enables the form, and no further
                // request is scheduled. Otherwise status '0' shows success and sets
                // mailConfigSuccess to 1, while '-1' keeps the spinner and leaves the inputs
                // disabled.
                @__w.Write("\', function (data) {\r\n            data = JSON.parse(data);\r\n            if(d" +
                        "ata.Error) {\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n       " +
                        "         $(\'#mailSettings input, #mailSettings select\').removeAttr(\'disabled\');\r\n" +
                        "                $(\'#standardconfigparent\').removeAttr(\'disabled\');\r\n            }" +
                        "\r\n            else {\r\n                if(data.AddedRows[0][0] === \'0\') {\r\n        " +
                        "            $(\'#emailinfo\').html(\'<span style=\"color: #5BA753;\"><img align=\"abs" +
                        "bottom\" alt=\"\" src=\"");
                @__w.Write((LS.General.PathPrefix()));
                // On success the inputs are re-enabled, and requiresAuthenticationCheck then
                // disables username and password again if authentication is unchecked, since the
                // blanket re-enable also reached those two fields.
                @__w.Write("images/tick.png\"/>&nbsp;Success!&nbsp;(Last tried: \' + data.AddedRows[0][1] + \')<" +
                        "/span>\');\r\n                    $(\'#mailSettings input, #mailSettings select\'" +
                        ").removeAttr(\'disabled\');\r\n                    requiresAuthenticationCheck();\r\n  " +
                        "                  $(\'#standardconfigparent\').removeAttr(\'disabled\');\r\n           " +
                        "         window.mailConfigSuccess = 1;\r\n                }\r\n                else " +
                        "if(data.AddedRows[0][0] === \'-1\') {\r\n                    $(\'#emailinfo\').html(\'<" +
                        "img alt=\"\" width=\"16\" height=\"16\" src=\"");
                @__w.Write((LS.General.PathPrefix()));
                // Any status other than '0' or '-1' shows column 2 with the last-tried time,
                // adding the Gmail notice first when column 3 is "true". While testing stays true,
                // the request repeats every 5000 ms after each non-error reply.
                @__w.Write("img/spinner.gif\"/>\');\r\n                    $(\'#standardconfigparent\').removeAt" +
                        "tr(\'disabled\');\r\n                    requiresAuthenticationCheck();\r\n             " +
                        "       window.mailConfigSuccess = -1;\r\n                }\r\n                else" +
                        " {\r\n                    var gmailError = \'<span class=\"error\">When using Gmail, " +
                        "2-Step Verification needs to be enabled and you need to use an app password. Pl" +
                        "ease follow <a href=\"https://docs.mailsetup.example/knowledgebase/gmail-configuration" +
                        "\" target=\"_blank\">this link</a> to learn more.</span><br/>\';\r\n                  " +
                        "  var isGmailError = data.AddedRows[0][3] == \"true\";\r\n                    $(\'#" +
                        "emailinfo\').html((isGmailError ? gmailError : \"\") + \'<span class=\"rred\">\' + da" +
                        "ta.AddedRows[0][2] + \'&nbsp;(Last tried: \' + data.AddedRows[0][1] + \')</span>\');\r" +
                        "\n                    $(\'#mailSettings input, #mailSettings select\').removeAttr(\'" +
                        "disabled\');\r\n                    requiresAuthenticationCheck();\r\n               " +
                        "     $(\'#standardconfigparent\').removeAttr(\'disabled\');\r\n                    win" +
                        "dow.mailConfigSuccess = -1;\r\n                }\r\n                checkSendRequir" +
                        "ementsForAll();\r\n                if(testing) setTimeout(testReportEmailSettings," +
                        " 5000);\r\n            }\r\n        });\r\n    }\r\n\r\n    function requiresAuthenticatio" +
                        "nCheck() {\r\n        if (!$(\'#SMTPAuthenticate\').prop(\'checked\')) {\r\n            $(" +
                        "\'#SMTPUsername\').prop(\'disabled\', true);\r\n            $(\'#SMTPPassword\').prop(\'di" +
                        "sabled\', true);\r\n        }\r\n    }\r\n\r\n    $(document).off(\'change\', \'#SMTPserver" +
                        "\');\r\n    $(document).on(\'change\', \'#SMTPserver\', function() {\r\n        if ($(\'#S" +
                        "MTPserver\').val().indexOf(\"gmail\") != -1) {\r\n            $(\'#gmaillesssecure\').sho" +
                        "w();\r\n        }\r\n        else $(\'#gmaillesssecure\').hide();\r\n    });\r\n\r\n    $(docu" +
                        "ment).on(\'focus\', \'#SMTPPassword\', function() {\r\n        if ($(this).val() == \'*" +
                        "****\')\r\n            $(this).val(\'\');\r\n    });\r\n</script>\r\n<style type=\"text/cs" +
                        "s\">\r\n    #ServerEmailoptions table tr td input {\r\n        margin-right: 10px;\r\n  " +
                        "      \r\n    }\r\n    #ServerEmailoptions table tr td{\r\n        padding-top: 2px;\r\n" +
                        "    }\r\n    #standardconfig ul li\r\n    {\r\n        padding: 5px;\r\n        cursor" +
                        ": pointer;\r\n    }\r\n    #standardconfig ul li:hover\r\n    {\r\n        background-" +
                        "color: var(--surface-sunken-alt);\r\n    }\r\n\r\n    .msGraphInput {\r\n        width: 2" +
                        "40px;\r\n    }\r\n\r\n    #graphTooltip {\r\n        margin: 3px 5px;\r\n    }\r\n\r\n    #S" +
                        "erverEmailoptions table tr td.authenticationCell {\r\n        padding-top: 8px;\r\n  " +
                        "      vertical-align: top;\r\n    }\r\n\r\n    #standardconfig {\r\n        display: none" +
                        ";\r\n        position: absolute;\r\n        left: 0px;\r\n        top: -15px;\r\n      " +
                        "  background-color: var(--surface-raised);\r\n        ");
                // The shadow of the standard-configuration list depends on the current user's
                // DarkMode setting, and this is chosen on the server when the page renders.
                // Switching modes takes effect only after the page loads again.
                if (LS.User.Current().DarkMode) {
                    @__w.Write("\r\n            box-shadow: 1px 5px 5px var(--global-dark-30);\r\n        ");
                }
                else {
                    // The light-mode shadow uses a fixed grey; the dark-mode branch uses a theme
                    // variable.
                    @__w.Write("\r\n            box-shadow: 1px 5px 5px #aaa;\r\n        ");
                }
                // The list's border has a fixed rgb color followed by a border-color variable. The
                // later declaration takes effect wherever the browser supports custom properties.
                @__w.Write("\r\n        padding: 5px;\r\n        border: 1px solid rgb(223, 223, 223);\r\n      " +
                        "  border-color: var(--border-muted);\r\n    }\r\n</style>\r\n\r\n");
                // Controls[0] is the form from __BuildControlTree. Because it is written inside
                // the condition, after the script and style, a request that fails the condition
                // receives no form.
                parameterContainer.Controls[0].RenderControl(@__w);
                @__w.Write("\r\n");
            }
        }
        
        /// <summary>
        /// The order matters: the base initialization runs first, the control tree is built on top
        /// of it, and the shared dependency object is registered last, the same one for every
        /// instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_emailalerts_servermailoptions_aspx.@__fileDependencies);
            // Request validation is disabled for this page, so posted fields are not rejected when
            // they contain markup-like text such as a password with angle brackets.
            // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
        }
        
        /// <summary>
        /// Returns a constant, so every instance of this page reports the same type hash.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -412236391;
        }
        
        /// <summary>
        /// The IHttpHandler entry point. It hands the request to the base page, which runs the
        /// lifecycle that calls FrameworkInitialize and then the render delegates above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
