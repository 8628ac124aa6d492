/*
 * Builds a page that shows a one-week schedule: seven rows, one per weekday, each with a checkbox
 * and two time boxes separated by the word "to", plus a hidden field, all inside one form. The
 * constructor fills a static list of the page's two files the first time the type is constructed.
 * FrameworkInitialize then builds the control tree, attaches those dependencies and turns on
 * request validation. __BuildControlTree asks __BuildControlfrmEditZoneDays for the form, and that
 * method calls each per-control builder in table order and stores every control in a member
 * inherited from the base page. Rendering is redirected to __Render__control1. It sets no-cache
 * headers, writes a script that turns the "time" inputs into spinners and posts the serialized
 * form on every change, and then renders the form.
 */
namespace ASP {
    using System.Linq;
    using System.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Diagnostics;
    
    
    /// <summary>
    /// The class derives from the configuration_HelpdeskSetup_ShowDays page class and implements
    /// IHttpHandler, so the runtime can send requests for ShowDays.aspx straight to it. The
    /// controls it builds are assigned to members declared in that base class, so base-class code
    /// and this class share the same control instances.
    /// </summary>
    public class configuration_helpdesksetup_showdays_aspx : global::configuration_HelpdeskSetup_ShowDays, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so a single flag is shared by every instance of the page. It starts false, and
        /// the constructor sets it to true once the dependency list below has been stored.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the object returned by GetWrappedFileDependencies for the page's markup and code
        /// files. Each instance passes it to AddWrappedFileDependencies in FrameworkInitialize, so
        /// the list is built once and reused for every request.
        /// </summary>
        private static object __fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_helpdesksetup_showdays_aspx() {
            string[] dependencies;
            // Set on each instance, not only the first, because every new page object needs its
            // own app-relative path before the framework starts its lifecycle.
            base.AppRelativeVirtualPath = "~/configuration/HelpdeskSetup/ShowDays.aspx";
            // Only the first constructed instance takes this branch. Later instances skip it and
            // reuse the stored dependency object.
            if ((global::ASP.configuration_helpdesksetup_showdays_aspx.@__initialized == false)) {
                // The array has exactly two entries, the markup file and its code-behind file, in
                // that order.
                dependencies = new string[2];
                dependencies[0] = "~/configuration/HelpdeskSetup/ShowDays.aspx";
                dependencies[1] = "~/configuration/HelpdeskSetup/ShowDays.aspx.cs";
                // The wrapped result goes into the static field, not the local array, so later
                // instances never rebuild the array.
                global::ASP.configuration_helpdesksetup_showdays_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after the dependency object has been stored.
                global::ASP.configuration_helpdesksetup_showdays_aspx.@__initialized = true;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchMon() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.chMon = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chMon";
            // Text is the caption rendered beside the checkbox, and it is the only visible label
            // for the row.
            @__ctrl.Text = "Monday";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtMon() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.txtMon = @__ctrl;
            // Writes the raw style attribute. The value is a plain CSS string, not a parsed style
            // collection.
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtMon";
            @__ctrl.Name = "txtMon";
            // The "time" class is the hook that the rendered script's $(".time") selector uses to
            // attach the timespinner widget to this box.
            @__ctrl.Attributes["class"] = "time";
            // This default goes through the spinner's _parse. "12:00 PM" is not numeric, so
            // Number(value) == value is false. The string is then passed to Globalize.parseDate,
            // and unary plus turns the resulting Date into a millisecond timestamp.
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtMon2() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.txtMon2 = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtMon2";
            @__ctrl.Name = "txtMon2";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchTue() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.chTue = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chTue";
            @__ctrl.Text = "Tuesday";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtTue() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.txtTue = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtTue";
            @__ctrl.Name = "txtTue";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtTue2() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.txtTue2 = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtTue2";
            @__ctrl.Name = "txtTue2";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchWed() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.chWed = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chWed";
            @__ctrl.Text = "Wednesday";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtWed() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.txtWed = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtWed";
            @__ctrl.Name = "txtWed";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtWed2() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.txtWed2 = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtWed2";
            @__ctrl.Name = "txtWed2";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchThu() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.chThu = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chThu";
            @__ctrl.Text = "Thursday";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtThu() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.txtThu = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtThu";
            @__ctrl.Name = "txtThu";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtThu2() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.txtThu2 = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtThu2";
            @__ctrl.Name = "txtThu2";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchFri() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.chFri = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chFri";
            @__ctrl.Text = "Friday";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtFri() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.txtFri = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtFri";
            @__ctrl.Name = "txtFri";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtFri2() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.txtFri2 = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtFri2";
            @__ctrl.Name = "txtFri2";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchSat() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.chSat = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chSat";
            @__ctrl.Text = "Saturday";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtSat() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.txtSat = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtSat";
            @__ctrl.Name = "txtSat";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtSat2() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.txtSat2 = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtSat2";
            @__ctrl.Name = "txtSat2";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox __BuildControlchSun() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.chSun = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "chSun";
            @__ctrl.Text = "Sunday";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtSun() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.txtSun = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtSun";
            @__ctrl.Name = "txtSun";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputText __BuildControltxtSun2() {
            global::System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputText)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputText();
            }
            this.txtSun2 = @__ctrl;
            @__ctrl.Attributes["style"] = "width: 85px;";
            @__ctrl.ID = "txtSun2";
            @__ctrl.Name = "txtSun2";
            @__ctrl.Attributes["class"] = "time";
            @__ctrl.Value = "12:00 PM";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.HiddenField __BuildControlzoneid() {
            global::System.Web.UI.WebControls.HiddenField @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.WebControls.HiddenField)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.HiddenField))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.HiddenField();
            }
            this.zoneid = @__ctrl;
            @__ctrl.ID = "zoneid";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmEditZoneDays() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmEditZoneDays = @__ctrl;
            @__ctrl.ID = "frmEditZoneDays";
            // Fixes the form's size inline at 300 by 175 pixels. The table inside is not otherwise
            // sized here.
            @__ctrl.Attributes["style"] = "width: 300px; height: 175px;";
            // Opens the table with class "scanschedule", which the style block written in
            // __Render__control1 uses to remove cell borders. This literal also opens the first
            // row and its "scheduleDay" cell.
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n\r\n    <table class=\"scanschedule\">\r\n    <tr>\r\n        <td class=\"scheduleDay\">\r\n            "));
            // Each builder returns a control that is already stored in its member, so adding the
            // returned value puts that same instance into the form.
            global::System.Web.UI.WebControls.CheckBox __ctrl1 = this.__BuildControlchMon();
            @__ctrl.Controls.Add(__ctrl1);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td>\r\n            "));
            global::System.Web.UI.HtmlControls.HtmlInputText __ctrl2 = this.__BuildControltxtMon();
            @__ctrl.Controls.Add(__ctrl2);
            // Closes the first time cell and emits a plain "to" cell between the two time boxes of
            // the row.
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td>to</td>\r\n        <td>\r\n            "));
            global::System.Web.UI.HtmlControls.HtmlInputText __ctrl3 = this.__BuildControltxtMon2();
            @__ctrl.Controls.Add(__ctrl3);
            // Closes the Monday row and opens the Tuesday row. The same literal pattern repeats
            // between every pair of days.
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td class=\"scheduleDay\">\r\n            "));
            global::System.Web.UI.WebControls.CheckBox __ctrl4 = this.__BuildControlchTue();
            @__ctrl.Controls.Add(__ctrl4);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td>\r\n            "));
            global::System.Web.UI.HtmlControls.HtmlInputText __ctrl5 = this.__BuildControltxtTue();
            @__ctrl.Controls.Add(__ctrl5);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td>to</td>\r\n        <td>\r\n            "));
            global::System.Web.UI.HtmlControls.HtmlInputText __ctrl6 = this.__BuildControltxtTue2();
            @__ctrl.Controls.Add(__ctrl6);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td class=\"scheduleDay\">\r\n            "));
            global::System.Web.UI.WebControls.CheckBox __ctrl7 = this.__BuildControlchWed();
            @__ctrl.Controls.Add(__ctrl7);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td>\r\n            "));
            global::System.Web.UI.HtmlControls.HtmlInputText __ctrl8 = this.__BuildControltxtWed();
            @__ctrl.Controls.Add(__ctrl8);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td>to</td>\r\n        <td>\r\n            "));
            global::System.Web.UI.HtmlControls.HtmlInputText __ctrl9 = this.__BuildControltxtWed2();
            @__ctrl.Controls.Add(__ctrl9);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td class=\"scheduleDay\">\r\n            "));
            global::System.Web.UI.WebControls.CheckBox __ctrl10 = this.__BuildControlchThu();
            @__ctrl.Controls.Add(__ctrl10);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td>\r\n            "));
            global::System.Web.UI.HtmlControls.HtmlInputText __ctrl11 = this.__BuildControltxtThu();
            @__ctrl.Controls.Add(__ctrl11);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td>to</td>\r\n        <td>\r\n            "));
            global::System.Web.UI.HtmlControls.HtmlInputText __ctrl12 = this.__BuildControltxtThu2();
            @__ctrl.Controls.Add(__ctrl12);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td class=\"scheduleDay\">\r\n            "));
            global::System.Web.UI.WebControls.CheckBox __ctrl13 = this.__BuildControlchFri();
            @__ctrl.Controls.Add(__ctrl13);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td>\r\n            "));
            global::System.Web.UI.HtmlControls.HtmlInputText __ctrl14 = this.__BuildControltxtFri();
            @__ctrl.Controls.Add(__ctrl14);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td>to</td>\r\n        <td>\r\n            "));
            global::System.Web.UI.HtmlControls.HtmlInputText __ctrl15 = this.__BuildControltxtFri2();
            @__ctrl.Controls.Add(__ctrl15);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td class=\"scheduleDay\">\r\n            "));
            global::System.Web.UI.WebControls.CheckBox __ctrl16 = this.__BuildControlchSat();
            @__ctrl.Controls.Add(__ctrl16);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td>\r\n            "));
            global::System.Web.UI.HtmlControls.HtmlInputText __ctrl17 = this.__BuildControltxtSat();
            @__ctrl.Controls.Add(__ctrl17);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td>to</td>\r\n        <td>\r\n            "));
            global::System.Web.UI.HtmlControls.HtmlInputText __ctrl18 = this.__BuildControltxtSat2();
            @__ctrl.Controls.Add(__ctrl18);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <td class=\"scheduleDay\">\r\n            "));
            global::System.Web.UI.WebControls.CheckBox __ctrl19 = this.__BuildControlchSun();
            @__ctrl.Controls.Add(__ctrl19);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td>\r\n            "));
            global::System.Web.UI.HtmlControls.HtmlInputText __ctrl20 = this.__BuildControltxtSun();
            @__ctrl.Controls.Add(__ctrl20);
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td>to</td>\r\n        <td>\r\n            "));
            global::System.Web.UI.HtmlControls.HtmlInputText __ctrl21 = this.__BuildControltxtSun2();
            @__ctrl.Controls.Add(__ctrl21);
            // Closes the Sunday row and the table. The hidden field is added after this, so it
            // sits inside the form but outside the table, and jQuery's serialize on the form still
            // includes it.
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n    </tr>\r\n    </table>\r\n\r\n    "));
            global::System.Web.UI.WebControls.HiddenField __ctrl22 = this.__BuildControlzoneid();
            @__ctrl.Controls.Add(__ctrl22);
            // Trailing whitespace literal. It is the form's last child and adds no controls.
            @__ctrl.Controls.Add(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.configuration_helpdesksetup_showdays_aspx @__ctrl) {
            // Sets UTF-8 as the response encoding for the page output.
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, the controls here carry no saved state between requests. The
            // time boxes get their values from posted form fields or from the defaults set in
            // their builders.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Called before any control is built, so culture settings applied during that call are
            // already in effect while the tree is created.
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlForm __ctrl1 = this.__BuildControlfrmEditZoneDays();
            @__ctrl.Controls.Add(__ctrl1);
            // From this point the page no longer renders its children one by one. It renders
            // through __Render__control1, which writes script and style first and renders the form
            // itself.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole page output in a fixed order: cache headers, the script, the style
        /// block, the form and a trailing newline. The headers are set before any markup is written
        /// to the writer.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // This line and the next two mark the response as not cacheable. A negative Expires
            // value makes the response already expired, so a repeated load asks the server again
            // instead of reusing a cached copy.
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            // Defines a jQuery UI widget "timespinner" based on $.ui.spinner. With step =
            // 60*60*1000, one step is 3,600,000 ms, which is one hour, and page = 60 makes one
            // page move 60 steps. The stop option fires a change event when spinning ends, which
            // triggers the delegated handler below. _format turns the timestamp back into text
            // with Globalize's "t" short-time pattern.
            __w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n\r\n    $.widget(\"ui.timespinner\", $.ui.spinn" +
                    "er, {\r\n        options: {\r\n            // seconds\r\n            step: 60*60 * 10" +
                    "00,\r\n            // hours\r\n            page: 60,\r\n             stop: function( " +
                    "event, ui ) {\r\n                 $(this).trigger(\"change\");\r\n             }\r\n  " +
                    "      },\r\n        _parse: function (value) {\r\n            if (typeof value ===" +
                    " \"string\") {\r\n                // already a timestamp\r\n                if (Number" +
                    "(value) == value) {\r\n                    return Number(value);\r\n                }\r" +
                    "\n                return +Globalize.parseDate(value);\r\n            }\r\n            re" +
                    "turn value;\r\n        },\r\n\r\n        _format: function (value) {\r\n            ret" +
                    "urn Globalize.format(new Date(value), \"t\");\r\n        }\r\n    });\r\n\r\n    $(\".time");
            // Completes $(".time").timespinner() and removes any existing delegated change handler
            // for the same selectors before binding a new one. When this markup is loaded again
            // into the same document, the off call keeps handlers from piling up and posting more
            // than once per change.
            __w.Write("\").timespinner();\r\n\r\n    $(document).off(\'change\', \'#frmEditZoneDays");
            // The request's zoneid value is HTML-encoded and appended to "#frmEditZoneDays" to
            // form an id selector. For example, zoneid=5 gives "#frmEditZoneDays5
            // select,#frmEditZoneDays5 input". The same value is written again in each of the
            // following selector pieces.
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["zoneid"]));
            __w.Write(" select,#frmEditZoneDays");
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["zoneid"]));
            __w.Write(" input\');\r\n    $(document).on(\'change\', \'#frmEditZoneDays");
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["zoneid"]));
            __w.Write(" select,#frmEditZoneDays");
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["zoneid"]));
            // The handler captures the changed element in a variable and then posts through $.post
            // with no success callback, so the server's response to each change is not used by the
            // page.
            __w.Write(" input\', function(event) {\r\n        var from = $(this);\r\n        $.post(\"");
            // The value returned by LS.General.PathPrefix() is written directly in front of the
            // relative page path to form the POST URL.
            __w.Write(LS.General.PathPrefix());
            // The POST target is this same page, and the body is the form's fields serialized by
            // jQuery, covering the checkboxes, the time boxes and the zoneid field.
            __w.Write("configuration/HelpdeskSetup/ShowDays.aspx\", $(\"#frmEditZoneDays");
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["zoneid"]));
            // Closes the script and writes a style rule that removes borders from cells of the
            // "scanschedule" table built in the form.
            __w.Write("\").serialize());\r\n    });\r\n\r\n</script>\r\n<style type=\"text/css\">\r\n     .scanschedule" +
                    " td\r\n     {       \r\n         border: none;\r\n     }\r\n\r\n</style>\r\n\r\n");
            // Controls[0] is the form that __BuildControlTree added as the page's first child.
            // Rendering it here places the form after the script and style in the output.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_helpdesksetup_showdays_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1810835881;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
