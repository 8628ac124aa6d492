/*
 * Builds and renders the agent tracker widget page: a hidden settings form of drop-downs, range
 * inputs, chart options and a save button, followed by one panel per tracked agent with a chart,
 * optional ticket metrics and an optional data table. FrameworkInitialize calls
 * __BuildControlTree, which creates the form and its child controls in a fixed order through the
 * __BuildControl methods, assigns each to a field of the base class, then installs
 * __Render__control1 as the page's render method. At render time that method writes styles and a
 * jQuery and Chart.js script whose chart setup comes from ViewModel.Data and the chosen chart type
 * and legend options, then renders the form, whose own delegate __RenderWidgetForm places the
 * fields in a table by child index. Element ids and CSS classes carry TabControlID as a suffix so
 * several copies of the widget on one page do not clash.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// widgets_agenttracker_aspx 的类。
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class widgets_agenttracker_aspx : global::Widgets_AgentTracker, System.Web.IHttpHandler {
        /// <summary>
        /// Set once the first instance has computed __fileDependencies; being static it is shared
        /// by every request to this page in the application domain, so the dependency list is built
        /// only on the first construction.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped form of the two dependency paths, produced by
        /// GetWrappedFileDependencies in the constructor and handed to AddWrappedFileDependencies
        /// in FrameworkInitialize on each request; it stays null until the constructor's first run.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Sets the page's app-relative virtual path on every instance and, on the first
        /// construction only, builds the shared dependency list from the markup file and its
        /// code-behind file.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_agenttracker_aspx() {
            this.AppRelativeVirtualPath = "~/Widgets/AgentTracker.aspx";
            if ((global::ASP.widgets_agenttracker_aspx.__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/Widgets/AgentTracker.aspx";
                dependencies[1] = "~/Widgets/AgentTracker.aspx.cs";
                global::ASP.widgets_agenttracker_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.widgets_agenttracker_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Creates the team drop-down and stores it in the Selectteams field; the page script hides
        /// both agent rows whenever this list's value is anything other than '0'. No items are
        /// added to it here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlSelectteams() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            // When an activator is registered with the runtime, the control instance comes from
            // its GetService; otherwise it is constructed directly. Every control builder in this
            // class follows the same pattern, so a change in how controls are created has to be
            // made in each of them.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            }
            // The base-class field is how other code reaches this control; the form later receives
            // the same instance as its child 0.
            this.Selectteams = @__ctrl;
            // Applies the default skin of the page's style sheet theme, if one is set; properties
            // assigned after this call, such as ID here and CssClass on the save button, take
            // precedence over skin values.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "Selectteams";
            return @__ctrl;
        }

        /// <summary>
        /// Creates the first agent drop-down; its table row is shown only while the team list has
        /// value '0', and the page script compares its value with selectagent2.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlselectagent() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            }
            this.selectagent = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "selectagent";
            return @__ctrl;
        }

        /// <summary>
        /// Creates the second agent drop-down; a change handler in the page script resets it to 0
        /// when it matches the first agent list, so after a change the two never hold the same
        /// value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlselectagent2() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            }
            this.selectagent2 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "selectagent2";
            return @__ctrl;
        }

        /// <summary>
        /// Builds the first report option; its value '0' is what the page script tests to fall back
        /// to the generic widget title instead of the option text.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control3() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "None";
            @__ctrl.Value = "0";
            return @__ctrl;
        }

        /// <summary>
        /// Builds the report option with value '1'; like its siblings it is a plain ListItem
        /// created with new rather than through the activator.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control4() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "Public notes before closed";
            @__ctrl.Value = "1";
            return @__ctrl;
        }

        /// <summary>
        /// Builds the report option with value '2', the last of the three.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control5() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "Ticket types solved";
            @__ctrl.Value = "2";
            return @__ctrl;
        }

        /// <summary>
        /// Adds the three report options in the order 0, 1, 2; this is the order they appear in the
        /// rendered list, and the first is the selected item when nothing else is chosen.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control2(global::System.Web.UI.WebControls.ListItemCollection @__ctrl) {
            global::System.Web.UI.WebControls.ListItem @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control3();
            @__ctrl.Add(@__ctrl3);
            global::System.Web.UI.WebControls.ListItem @__ctrl4;
            @__ctrl4 = this.@__BuildControl__control4();
            @__ctrl.Add(@__ctrl4);
            global::System.Web.UI.WebControls.ListItem @__ctrl5;
            @__ctrl5 = this.@__BuildControl__control5();
            @__ctrl.Add(@__ctrl5);
        }

        /// <summary>
        /// Creates the report drop-down and fills its Items with the three fixed options; the
        /// selected value feeds the widget title in the page script.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlselectreport() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            }
            this.selectreport = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "selectreport";
            this.@__BuildControl__control2(@__ctrl.Items);
            return @__ctrl;
        }

        /// <summary>
        /// Creates the lower bound text box of the amount range; it renders at child index 4, left
        /// of the dash, and carries the 'required' class alongside an inline width.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControltxtrange1() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.txtrange1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtrange1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 50px;margin-right: 5px");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "required");
            return @__ctrl;
        }

        /// <summary>
        /// Creates the upper bound text box of the amount range, rendered at child index 5 right of
        /// the dash; only the side of its margin differs from txtrange1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControltxtrange2() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.txtrange2 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtrange2";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 50px;margin-left: 5px");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "required");
            return @__ctrl;
        }

        /// <summary>
        /// Creates the first date-range radio button; while it is checked, the rangeEnabling script
        /// enables the rangeselect list and disables the explicit start and end date inputs and the
        /// today checkbox.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputRadioButton @__BuildControlrangeTypeAT1() {
            global::System.Web.UI.HtmlControls.HtmlInputRadioButton @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputRadioButton)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputRadioButton))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputRadioButton();
            }
            this.rangeTypeAT1 = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "radio");
            // Both range radio buttons share the group name rangeTypeAT, so the browser lets only
            // one of them be checked; they are told apart by Value '0' here and '1' on
            // rangeTypeAT2.
            @__ctrl.Name = "rangeTypeAT";
            @__ctrl.ID = "rangeTypeAT1";
            @__ctrl.Value = "0";
            return @__ctrl;
        }

        /// <summary>
        /// Creates the preset range list as a plain HTML select with matching ID and Name; the
        /// title script reads the text of its selected option when rangeTypeAT1 is checked.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlSelect @__BuildControlrangeselect() {
            global::System.Web.UI.HtmlControls.HtmlSelect @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlSelect)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlSelect))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlSelect();
            }
            this.rangeselect = @__ctrl;
            @__ctrl.ID = "rangeselect";
            @__ctrl.Name = "rangeselect";
            return @__ctrl;
        }

        /// <summary>
        /// Creates the second date-range radio button, value '1'; choosing it enables the explicit
        /// start and end date inputs and the today checkbox and disables rangeselect.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputRadioButton @__BuildControlrangeTypeAT2() {
            global::System.Web.UI.HtmlControls.HtmlInputRadioButton @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlInputRadioButton)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputRadioButton))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputRadioButton();
            }
            this.rangeTypeAT2 = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "radio");
            @__ctrl.Name = "rangeTypeAT";
            @__ctrl.ID = "rangeTypeAT2";
            @__ctrl.Value = "1";
            return @__ctrl;
        }

        /// <summary>
        /// Builds the Pie chart option; the Value is what the page script lower-cases and compares,
        /// while Text carries an icon tag plus the label for display.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control7() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "Pie";
            @__ctrl.Text = "<img src=\"images/chart_pie.png\" width=\"16\" height=\"16\" /> Pie";
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control8() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "Doughnut";
            @__ctrl.Text = "<img src=\"images/donut-chart.png.png\" width=\"16\" height=\"16\" /> Doughnut";
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control9() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "Column";
            @__ctrl.Text = "<img src=\"images/chart_column.png\" width=\"16\" height=\"16\" /> Column";
            return @__ctrl;
        }

        /// <summary>
        /// Builds the Bar option; the script renders it as a Chart.js bar chart with indexAxis 'y',
        /// giving horizontal bars, whereas Column becomes an ordinary vertical bar chart.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control10() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "Bar";
            @__ctrl.Text = "<img src=\"images/bar.png\" width=\"16\" height=\"16\" /> Bar";
            return @__ctrl;
        }

        /// <summary>
        /// Builds the Line option, the only type that gets suggestedMin and suggestedMax on the y
        /// axis.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control11() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "Line";
            @__ctrl.Text = "<img src=\"images/chart_line.png\" width=\"16\" height=\"16\" /> Line";
            return @__ctrl;
        }

        /// <summary>
        /// Adds the five chart options in the order Pie, Doughnut, Column, Bar, Line.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control6(global::System.Web.UI.WebControls.ListItemCollection @__ctrl) {
            global::System.Web.UI.WebControls.ListItem @__ctrl7;
            @__ctrl7 = this.@__BuildControl__control7();
            @__ctrl.Add(@__ctrl7);
            global::System.Web.UI.WebControls.ListItem @__ctrl8;
            @__ctrl8 = this.@__BuildControl__control8();
            @__ctrl.Add(@__ctrl8);
            global::System.Web.UI.WebControls.ListItem @__ctrl9;
            @__ctrl9 = this.@__BuildControl__control9();
            @__ctrl.Add(@__ctrl9);
            global::System.Web.UI.WebControls.ListItem @__ctrl10;
            @__ctrl10 = this.@__BuildControl__control10();
            @__ctrl.Add(@__ctrl10);
            global::System.Web.UI.WebControls.ListItem @__ctrl11;
            @__ctrl11 = this.@__BuildControl__control11();
            @__ctrl.Add(@__ctrl11);
        }

        /// <summary>
        /// Creates the chart type radio list, laid out horizontally, 350 pixels wide and wrapping
        /// after four columns, so with five options Line sits alone on a second row.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.RadioButtonList @__BuildControlcharttype() {
            global::System.Web.UI.WebControls.RadioButtonList @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.RadioButtonList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.RadioButtonList))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.RadioButtonList();
            }
            this.charttype = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "charttype";
            @__ctrl.RepeatDirection = System.Web.UI.WebControls.RepeatDirection.Horizontal;
            @__ctrl.Width = new System.Web.UI.WebControls.Unit(350d, System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.RepeatColumns = 4;
            this.@__BuildControl__control6(@__ctrl.Items);
            return @__ctrl;
        }

        /// <summary>
        /// Creates the checkbox that, when checked, renders a two-column table of each agent's
        /// chart data under the chart; the table also needs the data to have at least two columns.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlchkdatatable() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.chkdatatable = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Text = "Show data table";
            @__ctrl.ID = "chkdatatable";
            return @__ctrl;
        }

        /// <summary>
        /// Creates the legend checkbox; for pie and doughnut charts it decides whether the HTML
        /// legend container is written, and for the other types it sets the Chart.js legend display
        /// flag.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlchkShowlegend() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.chkShowlegend = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Text = "Show legend";
            @__ctrl.ID = "chkShowlegend";
            return @__ctrl;
        }

        /// <summary>
        /// Builds the 'top' legend position; the four position values are passed on as the Chart.js
        /// legend position and are also matched exactly to place the HTML legend container for pie
        /// and doughnut charts.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control13() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "top";
            @__ctrl.Text = "Top";
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control14() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "right";
            @__ctrl.Text = "Right";
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control15() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "bottom";
            @__ctrl.Text = "Bottom";
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.ListItem @__BuildControl__control16() {
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.ListItem();
            @__ctrl.Value = "left";
            @__ctrl.Text = "Left";
            return @__ctrl;
        }

        /// <summary>
        /// Adds the legend positions top, right, bottom and left in that order, so top is selected
        /// when nothing else is chosen.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control12(global::System.Web.UI.WebControls.ListItemCollection @__ctrl) {
            global::System.Web.UI.WebControls.ListItem @__ctrl13;
            @__ctrl13 = this.@__BuildControl__control13();
            @__ctrl.Add(@__ctrl13);
            global::System.Web.UI.WebControls.ListItem @__ctrl14;
            @__ctrl14 = this.@__BuildControl__control14();
            @__ctrl.Add(@__ctrl14);
            global::System.Web.UI.WebControls.ListItem @__ctrl15;
            @__ctrl15 = this.@__BuildControl__control15();
            @__ctrl.Add(@__ctrl15);
            global::System.Web.UI.WebControls.ListItem @__ctrl16;
            @__ctrl16 = this.@__BuildControl__control16();
            @__ctrl.Add(@__ctrl16);
        }

        /// <summary>
        /// Creates the legend position drop-down with its four fixed items; left and right also
        /// make horizontal bar charts shorten long y-axis labels.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControldrplegendposition() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            }
            this.drplegendposition = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "drplegendposition";
            this.@__BuildControl__control12(@__ctrl.Items);
            return @__ctrl;
        }

        /// <summary>
        /// Creates the checkbox that switches on each agent's ticket counts, SLA bar and timing
        /// details in the page body.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlchkagentdata() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.chkagentdata = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.Text = "Show agent data";
            @__ctrl.ID = "chkagentdata";
            return @__ctrl;
        }

        /// <summary>
        /// Creates the save button; its CssClass is set after the skin is applied, so
        /// widgetssavebutton overrides any class the skin gives.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button @__BuildControlsave() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Button();
            }
            this.save = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "widgetssavebutton";
            @__ctrl.ID = "save";
            return @__ctrl;
        }

        /// <summary>
        /// Creates the settings form and adds fifteen controls as its children in a fixed order;
        /// __RenderWidgetForm renders them by position, so Selectteams is child 0 and save is child
        /// 14, and inserting, removing or reordering a builder call here shifts every later index.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlWidgetForm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.WidgetForm = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmwidget");
            @__ctrl.ID = "WidgetForm";
            // The form's target names a frame or window called frmwidget, matching its class, so a
            // submit loads its response there rather than in the containing page.
            @__ctrl.Target = "frmwidget";
            global::System.Web.UI.WebControls.DropDownList @__ctrl2;
            @__ctrl2 = this.@__BuildControlSelectteams();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            global::System.Web.UI.WebControls.DropDownList @__ctrl3;
            @__ctrl3 = this.@__BuildControlselectagent();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl3);
            global::System.Web.UI.WebControls.DropDownList @__ctrl4;
            @__ctrl4 = this.@__BuildControlselectagent2();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl4);
            global::System.Web.UI.WebControls.DropDownList @__ctrl5;
            @__ctrl5 = this.@__BuildControlselectreport();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl5);
            global::System.Web.UI.WebControls.TextBox @__ctrl6;
            @__ctrl6 = this.@__BuildControltxtrange1();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl6);
            global::System.Web.UI.WebControls.TextBox @__ctrl11;
            @__ctrl11 = this.@__BuildControltxtrange2();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl11);
            global::System.Web.UI.HtmlControls.HtmlInputRadioButton @__ctrl12;
            @__ctrl12 = this.@__BuildControlrangeTypeAT1();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl12);
            global::System.Web.UI.HtmlControls.HtmlSelect @__ctrl13;
            @__ctrl13 = this.@__BuildControlrangeselect();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl13);
            global::System.Web.UI.HtmlControls.HtmlInputRadioButton @__ctrl14;
            @__ctrl14 = this.@__BuildControlrangeTypeAT2();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl14);
            global::System.Web.UI.WebControls.RadioButtonList @__ctrl15;
            @__ctrl15 = this.@__BuildControlcharttype();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl15);
            global::System.Web.UI.WebControls.CheckBox @__ctrl16;
            @__ctrl16 = this.@__BuildControlchkdatatable();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl16);
            global::System.Web.UI.WebControls.CheckBox @__ctrl17;
            @__ctrl17 = this.@__BuildControlchkShowlegend();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl17);
            global::System.Web.UI.WebControls.DropDownList @__ctrl18;
            @__ctrl18 = this.@__BuildControldrplegendposition();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl18);
            global::System.Web.UI.WebControls.CheckBox @__ctrl19;
            @__ctrl19 = this.@__BuildControlchkagentdata();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl19);
            global::System.Web.UI.WebControls.Button @__ctrl20;
            @__ctrl20 = this.@__BuildControlsave();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl20);
            // Installs the layout delegate, so the form writes its markup through
            // __RenderWidgetForm instead of rendering its children one after another.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderWidgetForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the settings panel as a two-column table, rendering each child of the form by
        /// index between labels returned by LS.Tr.Do with Html encoding; the indexes must stay in
        /// step with the add order in __BuildControlWidgetForm.
        /// </summary>
        private void @__RenderWidgetForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The editpanel wrapper is written with display none, so the settings table is hidden
            // when the page first renders.
            @__w.Write("\r\n        <div class=\"editpanel\" style=\"display: none\">\r\n            <table border=\"0\" cellspacing=\"2\" cellpadding=\"2\">\r\n                <tr>\r\n                    <td>");
            @__w.Write(LS.Tr.Do("Team", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write(":</td>\r\n                    <td>\r\n                        ");
            // Index 0 is the team list, 1 and 2 the two agent lists and 3 the report list.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>");
            @__w.Write(LS.Tr.Do("Agent", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write(":</td>\r\n                    <td>\r\n                        ");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>");
            // The second agent row reuses the 'Agent' label and appends a literal ' 2'.
            @__w.Write(LS.Tr.Do("Agent", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write(" 2:</td>\r\n                    <td>\r\n                        ");
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>");
            @__w.Write(LS.Tr.Do("Report", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write(":</td>\r\n                    <td>\r\n                        ");
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td>");
            @__w.Write(LS.Tr.Do("Amount range", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write(":</td>\r\n                    <td>\r\n                        ");
            // Indexes 4 and 5 are the two amount text boxes, separated by a literal dash.
            parameterContainer.Controls[4].RenderControl(@__w);
            @__w.Write("-");
            parameterContainer.Controls[5].RenderControl(@__w);
            @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td valign=\"top\">");
            @__w.Write(LS.Tr.Do("Date range", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write(":</td>\r\n                    <td>\r\n                        <table>\r\n                            <tr>\r\n                                <td valign=\"top\">");
            // Index 6 is rangeTypeAT1 next to index 7, the preset range select; index 8,
            // rangeTypeAT2, heads the next row with the explicit dates.
            parameterContainer.Controls[6].RenderControl(@__w);
            @__w.Write("</td>\r\n                                <td>\r\n                                    ");
            parameterContainer.Controls[7].RenderControl(@__w);
            @__w.Write("\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td valign=\"top\">");
            parameterContainer.Controls[8].RenderControl(@__w);
            // The start and end date inputs and the today checkbox are literal HTML, not server
            // controls; their ids and names end in TabControlID, which the datepicker and enabling
            // scripts rely on to find them within this widget.
            @__w.Write("</td>\r\n                                <td>\r\n                                    <input type=\"hidden\"/>\r\n                                    <input type=\"text\" id=\"txtstartdate");
            @__w.Write(TabControlID);
            @__w.Write("\" name=\"txtstartdate");
            @__w.Write(TabControlID);
            @__w.Write("\" class=\"required\" value=\"");
            // Prefilled from ViewModel.Datestart and ViewModel.Dateend, the same strings shown in
            // the widget title when rangeTypeAT2 is chosen.
            @__w.Write(ViewModel.Datestart);
            @__w.Write("\" style=\"margin-right: 5px\"/>-<input type=\"text\" id=\"txtenddate");
            @__w.Write(TabControlID);
            @__w.Write("\" name=\"txtenddate");
            @__w.Write(TabControlID);
            @__w.Write("\" class=\"required\" value=\"");
            @__w.Write(ViewModel.Dateend);
            @__w.Write("\" style=\"margin-left: 5px\"/>\r\n                                    <br/>\r\n                                    <input type=\"checkbox\" id=\"chktoday");
            @__w.Write(TabControlID);
            @__w.Write("\" name=\"chktoday");
            @__w.Write(TabControlID);
            @__w.Write("\"/>\r\n                                    <label for=\"chktoday");
            @__w.Write(TabControlID);
            @__w.Write("\">");
            @__w.Write(LS.Tr.Do("Use today as end range", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write("</label>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td width=\"68\">");
            @__w.Write(LS.Tr.Do("Chart", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write(":</td>\r\n                    <td>");
            // Index 9 is the chart type list, 10 the data table checkbox, 11 and 12 the legend
            // checkbox and position list sharing one cell, 13 the agent data checkbox, and 14 the
            // save button below the table.
            parameterContainer.Controls[9].RenderControl(@__w);
            @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td colspan=\"2\">");
            parameterContainer.Controls[10].RenderControl(@__w);
            @__w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                    <td colspan=\"2\">");
            parameterContainer.Controls[11].RenderControl(@__w);
            @__w.Write("\r\n                        ");
            parameterContainer.Controls[12].RenderControl(@__w);
            @__w.Write("\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td colspan=\"2\">");
            parameterContainer.Controls[13].RenderControl(@__w);
            @__w.Write("</td>\r\n                </tr>\r\n            </table>\r\n\r\n            ");
            parameterContainer.Controls[14].RenderControl(@__w);
            @__w.Write("\r\n        </div>        \r\n    ");
        }

        /// <summary>
        /// Sets page-level options, builds the form and makes it the page's only child, then
        /// installs the page render delegate; __Render__control1 therefore reaches the form as
        /// Controls[0].
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.widgets_agenttracker_aspx @__ctrl) {
            // Responses are sent as UTF-8.
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, settings chosen in these controls are not carried in a hidden
            // field; each request starts from the values set in the builders plus whatever the
            // request posts.
            @__ctrl.EnableViewState = false;
            // Event validation is off, so posted values the server did not render, such as a value
            // set by client script, are not rejected by the framework.
            @__ctrl.EnableEventValidation = false;
            // Runs before any control is built, so any culture it sets is active for everything
            // created after it.
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControlWidgetForm();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole widget: scoped styles, a document-ready script that sets the title, the
        /// date pickers and one chart per data entry with rows, the shared client handlers, and
        /// then the body with one panel per entry in ViewModel.Data; the chart script and the
        /// panels walk the same index i and must agree on which entries have rows.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<style type=\"text/css\">\r\n    .trackerpart");
            @__w.Write(TabControlID);
            @__w.Write(" \r\n    {\r\n        float: left; \r\n        padding: 5px; \r\n        border: solid 1px #ccc;\n        border-color: var(--border-input);\n        ");
            // In dark mode the tracker panels get no box shadow; the border colour comes from the
            // --border-input variable in both modes.
            if (!LS.User.Current().DarkMode) { 
                @__w.Write("\r\n            box-shadow: 1px 1px 1px #ddd; \r\n        ");
            } 
            // The legend container styles cap its height at 180 pixels with vertical scrolling and
            // draw each colour swatch span as a 40 by 10 pixel block.
            @__w.Write("\r\n        margin-right: 10px; \r\n        margin-bottom: 10px; \r\n        min-width: 350px; \r\n        width: 96%;\r\n    }\n    .agentTrackerLegend {\r\n        overflow-x: hidden;\r\n        overflow-y: auto;\r\n        max-height: 180px;\r\n        border: solid 1px #cccccc;\n        border-color: var(--border-input);\r\n        padding: 5px;\r\n        font-size: 10px;\r\n    }\r\n    .agentTrackerLegend td {\r\n        padding-bottom: 5px;\r\n    }\r\n    .agentTrackerLegend span {\r\n        display: inline-block;\r\n        width: 40px;\r\n        height: 10px;\n        margin-top: 7px;\n        margin-right: 2px;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function() {\r\n        $('#WTitle");
            @__w.Write(TabControlID);
            @__w.Write("', window.top.document).text('");
            // Chooses the title text: when the report value is '0' the generic agent tracker label
            // is used, otherwise the selected report item's text. The script then appends, in
            // parentheses, either the selected rangeselect option text when rangeTypeAT1 is
            // checked or 'Datestart - Dateend', and writes the result into the WTitle element of
            // the top-level document.
            @__w.Write(selectreport.SelectedValue=="0" ? LS.Tr.Do("Agent tracker", LS.Tr.TranslationEncoding.JavaScript, new object[0]) : selectreport.SelectedItem.Text);
            @__w.Write(" (' + ($(\"#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #rangeTypeAT1\").prop('checked') ? $(\"#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #rangeselect option:selected\").text() : '");
            @__w.Write(ViewModel.Datestart);
            @__w.Write(" - ");
            @__w.Write(ViewModel.Dateend);
            @__w.Write("') + ')');\r\n        \r\n        $(\"#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #txtstartdate");
            @__w.Write(TabControlID);
            // Both pickers have maxDate 0, so no date after today can be picked; choosing a start
            // date sets the end picker's minDate and choosing an end date sets the start picker's
            // maxDate, keeping start on or before end. Date format and first weekday come from the
            // current user.
            @__w.Write("\").datepicker({\r\n            maxDate: 0,\r\n            dateFormat: '");
            @__w.Write(LS.User.Current().JDateFormat);
            @__w.Write("',\r\n            onSelect: function(selected) {\r\n                $(\"#txtenddate");
            @__w.Write(TabControlID);
            @__w.Write("\").datepicker(\"option\", \"minDate\", selected);\r\n            },\r\n            firstDay: '");
            @__w.Write(LS.User.Current().Firstdayofweek);
            @__w.Write("'\r\n        });\r\n        \r\n        $(\"#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #txtenddate");
            @__w.Write(TabControlID);
            @__w.Write("\").datepicker({\r\n            maxDate: 0,\r\n            dateFormat: '");
            @__w.Write(LS.User.Current().JDateFormat);
            @__w.Write("',\r\n            onSelect: function(selected) {\r\n                $(\"#txtstartdate");
            @__w.Write(TabControlID);
            @__w.Write("\").datepicker(\"option\", \"maxDate\", selected);\r\n            },\r\n            firstDay: '");
            @__w.Write(LS.User.Current().Firstdayofweek);
            // Any click on the body hides open datepickers, while clicks inside an input with a
            // picker or inside the picker itself stop propagation so they don't trigger that hide.
            @__w.Write("'\r\n        });\r\n        \r\n        $(document).on('click','body', function() {\r\n            $(\".hasDatepicker\").datepicker(\"hide\");\r\n        });\r\n        \r\n        $(document).on('click','.hasDatepicker, .ui-datepicker', function(event){\r\n            event.stopPropagation();\r\n        });\n\n        var lineColors = graphLineColors;\n        var showlegend = \"");
            // The chart palette is taken from the page-level graphLineColors array, and showlegend
            // receives the HTML-encoded legend position value.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(drplegendposition.SelectedValue));
            @__w.Write("\";\n\n        ");
            
                // Emits one chart block per entry of ViewModel.Data, skipping entries with no
                // rows; the body loop writes the matching canvas chart{i}{TabControlID} under the
                // same Rows.Count test, and that is the id getElementById looks up here.
                for (int i = 0; i < ViewModel.Data.Count; i++)
                {
                    if (ViewModel.Data[i].Rows.Count > 0)
                    {
            @__w.Write("\n                var labels = [];\r\n                var dataList = [];\r\n\r\n                ");
            
                            // Column 0 of each row supplies the label and column 1 the value; both
                            // are pushed in row order, so the chart shows rows in the order the
                            // table holds them.
                            foreach (DataRow row in ViewModel.Data[i].Rows)
                            {
            @__w.Write("\r\n                    labels.push('");
            // Labels are written with JavaScript string encoding; values go in as quoted strings,
            // so dataList holds strings that the numeric code further down coerces to numbers.
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(row[0].ToString()));
            @__w.Write("');\r\n                    dataList.push('");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(row[1].ToString()));
            @__w.Write("');\r\n                ");
            
                            }
            @__w.Write("\n\n                var ctx = document.getElementById('chart");
            @__w.Write(i);
            @__w.Write(TabControlID);
            @__w.Write("').getContext('2d');\r\n                var myChart = new Chart(ctx, {\r\n                    plugins: [ChartDataLabels, htmlLegendPlugin],\r\n                    type: '");
            // Maps the chosen chart type to a Chart.js type: 'column' becomes 'bar' and every
            // other value is used lower-cased, so Column and Bar both produce bar charts and
            // differ only in the indexAxis set below.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(charttype.SelectedValue.ToLower()=="column" ? "bar" : charttype.SelectedValue.ToLower()));
            @__w.Write("',\r\n                    data: {\r\n                        labels: labels,\r\n                        datasets: [{\r\n                            label: '");
            // The dataset label is the name of the table's second column.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Data[i].Columns[1].ColumnName));
            @__w.Write("',\r\n                            data: dataList,\r\n                            fill: false,\r\n                            ");
            
                                // Non-circular charts draw the single dataset in the first palette
                                // colour; pie and doughnut charts take the whole palette as
                                // backgroundColor so each slice gets its own colour.
                                if (charttype.SelectedValue.ToLower() != "pie" && charttype.SelectedValue.ToLower() != "doughnut")
                                {
            @__w.Write("\r\n                                borderColor: lineColors[0],\r\n                                backgroundColor: lineColors[0],\r\n                            ");
            
                                }
                                else
                                {
            @__w.Write("\r\n                                backgroundColor: lineColors,\r\n                            ");
            
                                }
            @__w.Write("\r\n                            tension: 0.1,\r\n                            pointRadius: 4\r\n                        }]\r\n                    },\r\n                    options: {\r\n                        ");
            
                            // Only the Bar choice sets indexAxis 'y', turning the bars horizontal.
                            if(charttype.SelectedValue.ToLower() == "bar")
                            {
            @__w.Write("\r\n                            indexAxis: 'y',\r\n                        ");
            
                            }
            @__w.Write("\r\n                        responsive: true,\r\n                        maintainAspectRatio: false,\r\n                        hover: { animationDuration: 0 },\r\n                        ");
            
                            // Every type except pie and doughnut gets padding, stacked x and y
                            // scales with 9-point ticks, value labels at the end of each bar or
                            // point, and the built-in legend; labels are rounded to one decimal,
                            // so 3.46 becomes 34.6, rounds to 35 and shows 3.5. Pie and doughnut
                            // take the else branch.
                            if (charttype.SelectedValue.ToLower() != "pie" && charttype.SelectedValue.ToLower() != "doughnut")
                            {
            @__w.Write("\r\n                        layout: {\r\n                            padding: {\r\n                                top: 10,\r\n                                bottom: 10,\r\n                                right: 10,\r\n                                left: 10\r\n                            }\r\n                        },\r\n                        scales: {\r\n                            x: {\r\n                                stacked: true,\r\n                                ticks: {\r\n                                    font: {\r\n                                        size: 9,\r\n                                    }\r\n                                },\n                                grid: {\r\n                                    color: '");
            // Grid lines use a darker grey in dark mode and a light grey otherwise; the same
            // choice repeats for the y axis.
            @__w.Write(LS.User.Current().DarkMode ? "#4e4d4c" : "#C1C1C1");
            @__w.Write("'\n                                }\r\n                            },\r\n                            y: {\r\n                                    ");
            
                                        // Line charts widen the y range by 2 beyond the data on
                                        // each side: values 5 and 9 give suggestedMin 3 and
                                        // suggestedMax 11.
                                        if(charttype.SelectedValue.ToLower() == "line")
                                        {
            @__w.Write("\r\n                                        suggestedMax: Math.max.apply(Math, dataList) + 2,\r\n                                        suggestedMin: Math.min.apply(Math, dataList) - 2,\r\n                                    ");
            
                                        }
            @__w.Write("\r\n                                    stacked: true,\r\n                                    ticks: {\r\n                                        ");
            
                                        // Horizontal bar charts with the legend shown at left or
                                        // right cut each y tick label to 20 characters plus '...',
                                        // so a 25-character label keeps its first 20 characters;
                                        // other combinations keep full labels.
                                        if(charttype.SelectedValue.ToLower() == "bar" && chkShowlegend.Checked)
                                        {
                                            if(drplegendposition.SelectedValue == "left" || drplegendposition.SelectedValue == "right")
                                            {
            @__w.Write("\r\n                                            callback: function (value, index) {\r\n                                                return labels[index].substr(0, 20) + (labels[index].length > 20 ? '...' : '');\r\n                                            },\r\n                                        ");
            
                                            }
                                        }
            @__w.Write("\r\n                                        font: {\r\n                                            size: 9,\r\n                                        }\r\n                                    },\n                                    grid: {\r\n                                        color: '");
            @__w.Write(LS.User.Current().DarkMode ? "#4e4d4c" : "#C1C1C1");
            @__w.Write("'\n                                    }\r\n                                }\r\n                            },\r\n                            plugins: {\r\n                                datalabels: {\r\n                                    align: 'end',\r\n                                    anchor: 'end',\r\n                                    offset: 1,\r\n                                    color: '#000000',\r\n                                    font: {\r\n                                        size: 9\r\n                                    },\r\n                                    formatter: function (value) {\r\n                                        return Math.round(value * 10) / 10;\r\n                                    }\r\n                                },\r\n                                legend: {\r\n                                    display: ");
            
                                    // The built-in legend shows only when the legend checkbox is
                                    // checked, at the position chosen in drplegendposition.
                                    if(chkShowlegend.Checked)
                                    {
            @__w.Write("true");
            
                                    }
                                    else
                                    {
            @__w.Write("false");
            
                                    }
            @__w.Write(",\r\n                                    position: '");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(drplegendposition.SelectedValue));
            @__w.Write("',\r\n                                    labels: {\r\n                                        fontSize: 10\r\n                                    }\r\n                                },\r\n                            },\r\n                        ");
            
                            }
                            else
                            {
            // Pie and doughnut value labels show each slice's share of the parseInt sum of all
            // values with two decimals, and stay empty below 5 percent: for values 2, 3 and 45 the
            // sum is 50, so 2 gives 4.00 and no label while 45 gives '90.00%'.
            @__w.Write("\r\n                            plugins: {\r\n                                datalabels: {\r\n                                    formatter: (value, ctx) => {\r\n                                        let sum = 0;\r\n                                        let dataArr = ctx.chart.data.datasets[0].data;\r\n                                        dataArr.map(data => {\r\n                                            sum += parseInt(data);\r\n                                        });\r\n                                        let percentage = (value * 100 / sum).toFixed(2);\r\n                                        return percentage >= 5 ? (percentage + \"%\") : '';\r\n                                    },\r\n                                    color: '#fff',\r\n                                },\r\n                                htmlLegend: {\r\n                                    containerID: 'legend");
            // The HTML legend plugin is pointed at legend{i}{TabControlID}, the div the body
            // writes for this chart when the legend is enabled, and the built-in legend is turned
            // off.
            @__w.Write(i);
            @__w.Write(TabControlID);
            @__w.Write("',\r\n                                },\r\n                                legend: {\r\n                                    display: false\r\n                                }\r\n                            },\r\n                        ");
            
                            }
            @__w.Write("\r\n                    }\r\n                });\n            ");
            
                    }
                }
            // Strips the for attribute from every label in this widget and instead makes a click
            // on a label click and focus the element just before it, so labels act on their
            // neighbouring input only within this widget.
            @__w.Write("\r\n        \r\n        $('#widget");
            @__w.Write(TabControlID);
            @__w.Write(" label').removeAttr('for');\r\n        $(document).on('click', '#widget");
            @__w.Write(TabControlID);
            // On load, the end date input starts disabled when the today checkbox is already
            // checked.
            @__w.Write(" label', function() {\r\n            $(this).prev().trigger('click');\r\n            $(this).prev().trigger('focus');\r\n        });\r\n        \r\n        if($('#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #chktoday");
            @__w.Write(TabControlID);
            @__w.Write("').prop('checked')) $('#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #txtenddate");
            @__w.Write(TabControlID);
            @__w.Write("').prop('disabled', true);\r\n        else $('#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #txtenddate");
            @__w.Write(TabControlID);
            // Gives every tracker panel the height of the tallest one, and every extradetails
            // table the height of the tallest extradetails table, so panels floated side by side
            // line up.
            @__w.Write("').prop('disabled', false);\r\n\r\n        var hh = 0;\r\n        $('.trackerpart");
            @__w.Write(TabControlID);
            @__w.Write("').each(function() {\r\n            if(hh < $(this).height()) hh = $(this).height();\r\n        });\r\n        $('.trackerpart");
            @__w.Write(TabControlID);
            @__w.Write("').css('height', hh + 'px');\r\n\r\n        var detheight = 0;\r\n        $('.extradetails");
            @__w.Write(TabControlID);
            @__w.Write("').each(function() {\r\n            if($(this).height() > detheight) detheight = $(this).height();\r\n        });\r\n        $('.extradetails");
            @__w.Write(TabControlID);
            // Applies the team and range visibility rules once at load, using the same functions
            // the change handlers call.
            @__w.Write("').css('height', detheight + 'px');\r\n        \r\n        teamselect();\r\n\r\n        rangeEnabling('");
            @__w.Write(TabControlID);
            // When the second agent is changed to the same value as the first, it is reset to 0.
            @__w.Write("');\r\n    });\r\n    \r\n    $(document).on('change', '#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #selectagent2', function (e) {\r\n        if ($('#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #selectagent').val() == $('#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #selectagent2').val()) {\r\n            $('#widget");
            @__w.Write(TabControlID);
            // Ticking today disables the end date input; unticking enables it again.
            @__w.Write(" #selectagent2').val(0);\r\n        }\r\n    });\r\n\r\n    $(document).on('change', '#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #chktoday");
            @__w.Write(TabControlID);
            @__w.Write("', function() {\r\n        if($(this).prop('checked')) $('#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #txtenddate");
            @__w.Write(TabControlID);
            @__w.Write("').prop('disabled', true);\r\n        else $('#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #txtenddate");
            @__w.Write(TabControlID);
            // teamselect shows the rows holding both agent lists only when the team value is '0'
            // and hides them otherwise; parent().parent() climbs from the select through its td to
            // the tr.
            @__w.Write("').prop('disabled', false);\r\n    });\r\n    \r\n    $(document).on('change', '#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #Selectteams', function() {\r\n        teamselect();\r\n    });\r\n    function teamselect() {\r\n        if ($('#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #Selectteams').val() == '0') {\r\n            $('#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #selectagent').parent().parent().show();\r\n            $('#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #selectagent2').parent().parent().show();\r\n        }\r\n        else {\r\n            $('#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #selectagent').parent().parent().css('display', 'none');\r\n            $('#widget");
            @__w.Write(TabControlID);
            // A change on either range radio button re-runs rangeEnabling for this widget's tab
            // id.
            @__w.Write(" #selectagent2').parent().parent().css('display', 'none');\r\n        }   \r\n    }\r\n    \r\n    $(document).on('change', '#widget");
            @__w.Write(TabControlID);
            @__w.Write(" #rangeTypeAT1, #widget");
            @__w.Write(TabControlID);
            @__w.Write(" #rangeTypeAT2', function() {\r\n        rangeEnabling('");
            @__w.Write(TabControlID);
            // rangeEnabling takes the tab id as an argument so it can serve several widgets; with
            // rangeTypeAT1 checked it disables the today box and both date inputs and enables
            // rangeselect, otherwise the reverse, except that the end date stays disabled while
            // today is checked.
            @__w.Write("');\r\n    });\r\n    function rangeEnabling(tab) {\r\n        if($('#widget' + tab + ' #rangeTypeAT1').prop('checked')) {\r\n            $('#widget' + tab + ' #chktoday' + tab).prop('disabled', 'disabled');\r\n            $('#widget' + tab + ' #txtstartdate'  + tab).prop('disabled', 'disabled');\r\n            $('#widget' + tab + ' #txtenddate'  + tab).prop('disabled', 'disabled');\r\n            $('#widget' + tab + ' #rangeselect').prop('disabled', '');\r\n        }\r\n        else {\r\n            $('#widget' + tab + ' #chktoday'  + tab).prop('disabled', '');\r\n            $('#widget' + tab + ' #txtstartdate'  + tab).prop('disabled', '');\r\n            if(!$('#widget' + tab + ' #chktoday'  + tab).prop('checked')) $('#widget' + tab + ' #txtenddate' + tab).prop('disabled', '');\r\n            $('#widget' + tab + ' #rangeselect').prop('disabled', 'disabled');\r\n        }\r\n    }\r\n</script>\r\n<style type=\"text/css\">\r\n    #tabledatax tr:first-child, #tabledatay tr:first-child\r\n    {\r\n        font-weight: bold;\r\n        background-color: #D5D5D5;\r\n    }\r\n</style>\r\n<div class=\"dragbox-content\" id=\"widget");
            @__w.Write(TabControlID);
            @__w.Write("\">\r\n    ");
            // Child 0 of the page is the settings form built in __BuildControlTree.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n\r\n    <div style=\"float: left; width: 100%; margin-bottom: 10px;\">\r\n        ");
            
                // Writes one tracker panel per entry of ViewModel.Data; the index i also selects
                // the agent in ViewModel.Agentslist and the matching entry of every per-agent list
                // used below, so each of them must be at least as long as Data.
                for (int i = 0; i < ViewModel.Data.Count; i++)
                {
            @__w.Write("\r\n            <div class=\"trackerpart");
            @__w.Write(TabControlID);
            @__w.Write("\">\r\n                ");
            
                    // Runs the SELECT on htblusers with @p1 bound to ViewModel.Agentslist[i]
                    // through LS.DB.ExecuteDataset and takes Rows[0] of the result, once per panel
                    // on every render.
                    DataRow getUserInfo = LS.DB.ExecuteDataset("SELECT htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htblusers.img FROM htblusers WHERE userid = @p1", LS.DB.NewDBParameter("@p1", ViewModel.Agentslist[i])).Rows[0];
                
            @__w.Write("\r\n                <table>\r\n                    <tr>\r\n                        <td>\r\n                            <img src=\"");
            // Builds the 20 pixel avatar URL from the URL-encoded username, domain and image file,
            // then appends the string returned by GetUserImageVersion for the same user.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Thumbnail.aspx?user=");
            @__w.Write(HttpUtility.UrlEncode(getUserInfo["username"].ToString()));
            @__w.Write("&amp;domain=");
            @__w.Write(HttpUtility.UrlEncode(getUserInfo["userdomain"].ToString()));
            @__w.Write("&amp;size=20&amp;file=");
            @__w.Write(HttpUtility.UrlEncode(getUserInfo["img"].ToString()));
            @__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", getUserInfo["userdomain"].ToString(), getUserInfo["username"].ToString()));
            @__w.Write("\" alt=\"\" width=\"20\" height=\"20\" hspace=\"6\" style=\"margin: 0px;\" class=\"avatar\">\r\n                        </td>\r\n                        <td>\r\n                            ");
            
                            // The bold Built-in Admin label is used only when the domain is '..'
                            // and the username is 'Unauthenticated' together; any other user gets
                            // a name link or a span.
                            if (getUserInfo["userdomain"].ToString() != ".." || getUserInfo["username"].ToString() != "Unauthenticated")
                            {
                                // Callers holding the User permission get a link to user.aspx with
                                // a popup rel of the form u||domain||username; all others get a
                                // span whose rel is hdu||userid.
                                if (LS.User.Current().IsInRole(LS.Enums.Permission.User))
                                {
            @__w.Write("\r\n                                    <a class=\"popup clientname\" rel=\"u||");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(getUserInfo["userdomain"]));
            @__w.Write("||");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(getUserInfo["username"]));
            @__w.Write("\" style=\"margin-left: 10px;\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("user.aspx?username=");
            @__w.Write(HttpUtility.UrlEncode(getUserInfo["username"].ToString()));
            @__w.Write("&amp;userdomain=");
            @__w.Write(HttpUtility.UrlEncode(getUserInfo["userdomain"].ToString()));
            @__w.Write("\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(getUserInfo["name"]));
            @__w.Write("</a>\r\n                                ");
            
                                }
                                else
                                {
            @__w.Write("\r\n                                    <span class=\"popup\" href=\"#\" rel=\"hdu||");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(getUserInfo["userid"]));
            @__w.Write("\" style=\"font-weight: bold; cursor: pointer; margin-left: 10px; white-space: nowrap;\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(getUserInfo["name"]));
            @__w.Write("</span>\r\n                                ");
            
                                }
                            }
                            else
                            {
            @__w.Write("\r\n                                <b style=\"white-space: nowrap;\">Built-in Admin</b>\r\n                            ");
            
                            }
            @__w.Write("\r\n                        </td>\r\n                        <td width=\"100%\"></td>\r\n                    </tr>\r\n                </table>\r\n\r\n                ");
            
                        // The counts, SLA bar and details tables are written only when the agent
                        // data box is checked, and they read ViewModel.Agentdata[i], which must
                        // then hold at least two rows.
                        if(chkagentdata.Checked)
                        {
            @__w.Write("\r\n                        <table class=\"agentticketstbl");
            @__w.Write(TabControlID);
            @__w.Write("\" style=\"margin-left: 15px; margin-top: 7px;\" cellpadding=\"2\">\r\n                            <tr>\r\n                                <td>\r\n                                    <span style=\"font-weight: bold; font-size: 24px; margin-right: 5px; color: var(--text-muted);\">");
            // Row 1 of Agentdata holds the assigned count and row 0 the resolved count; a count
            // other than '0' adds an arrow link to the ticket list filtered by user id and the
            // Date1 to Date2 range.
            @__w.Write(ViewModel.Agentdata[i].Rows[1]["cnt"]);
            @__w.Write("</span>\r\n                                    ");
            
                                    if (ViewModel.Agentdata[i].Rows[1]["cnt"].ToString() != "0")
                                    {
            @__w.Write("<a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/Tickets.aspx?uid=");
            @__w.Write(getUserInfo["userid"]);
            @__w.Write("&date1=");
            @__w.Write(ViewModel.Date1);
            @__w.Write("&date2=");
            @__w.Write(ViewModel.Date2);
            @__w.Write("\" style=\"font-weight: bold; font-size: 24px; margin-right: 5px; color: #0084B4;\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/arrow-045.png\"/></a>");
            
                                    }
            @__w.Write("\r\n                                    <br/>\r\n                                    <span  style=\"margin-right: 5px;\">");
            @__w.Write(LS.Tr.Do("Assigned", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write("</span>\r\n                                </td>\r\n                                <td style=\"border-left: solid 1px #ccc;\">\r\n                                    <span style=\"font-weight: bold; font-size: 24px; margin-left: 5px; color: var(--text-muted);\">");
            @__w.Write(ViewModel.Agentdata[i].Rows[0]["cnt"]);
            @__w.Write("</span>\r\n                                    ");
            
                                    if (ViewModel.Agentdata[i].Rows[0]["cnt"].ToString() != "0")
                                    {
            @__w.Write("<a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/Tickets.aspx?uid=");
            @__w.Write(getUserInfo["userid"]);
            // The resolved link adds tst=1 to the same filter.
            @__w.Write("&tst=1&date1=");
            @__w.Write(ViewModel.Date1);
            @__w.Write("&date2=");
            @__w.Write(ViewModel.Date2);
            @__w.Write("\" style=\"font-weight: bold; font-size: 24px; margin-left: 5px; color: #0084B4;\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/arrow-045.png\"/></a>");
            
                                    }
            @__w.Write("\r\n                                    <br/>\r\n                                    <span style=\"margin-left: 5px;\">");
            @__w.Write(LS.Tr.Do("Resolved", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write("</span>\r\n                                </td>\r\n                                <td style=\"border-left: solid 1px #ccc; position: relative;\">\r\n                                    <span style=\"position: absolute; left: 45px; top: 2px;\"><b>");
            // Slapercentage is written both as the label and as the pixel width of the green image
            // inside a 100 pixel red strip, so 75 shows '75%' with three quarters green; the red
            // arrow link with sla=1 appears for any value other than 100.
            @__w.Write(ViewModel.Slapercentage[i]);
            @__w.Write("%</b></span>\r\n                                    <span style=\"margin-left: 5px; background: url('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/red_gradient.png') repeat-x; float: left; width: 100px;\">\r\n                                        <img style=\"float: left;\" height=\"15\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/green_gradient.png\" width=\"");
            @__w.Write(ViewModel.Slapercentage[i]);
            @__w.Write("\" />\r\n                                    </span>\r\n                                    ");
            
                                    if(ViewModel.Slapercentage[i] != 100)
                                    {
            @__w.Write("<a style=\"margin-left: 5px;\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/Tickets.aspx?uid=");
            @__w.Write(getUserInfo["userid"]);
            @__w.Write("&sla=1&date1=");
            @__w.Write(ViewModel.Date1);
            @__w.Write("&date2=");
            @__w.Write(ViewModel.Date2);
            @__w.Write("\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/arrow-045-red.png\"/></a>");
            
                                    }
            @__w.Write("\r\n                                    <br/>\r\n                                    <span style=\"margin-left: 5px;\">");
            @__w.Write(LS.Tr.Do("SLA compliance", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write("</span>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                        <table class=\"extradetails");
            @__w.Write(TabControlID);
            @__w.Write("\" style=\"margin-left: 15px;\">\r\n                            ");
            
                                // The subscriptions row appears only when the table has rows, and
                                // each row whose cnt is not '0' adds one cell.
                                if (ViewModel.Subscriptions[i].Rows.Count > 0)
                                {
            @__w.Write("\r\n                                <tr>\r\n                                    <td>");
            @__w.Write(LS.Tr.Do("Subscriptions", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write(": </td>\r\n                                    ");
            
                                        foreach (DataRow row in ViewModel.Subscriptions[i].Rows)
                                        {
                                            if (row["cnt"].ToString() != "0")
                                            {
            @__w.Write("\r\n                                            <td title=\"");
            // Type '1' gets the secondary agent title and agent.png, type '2' the internal notes
            // title and note.gif, and any other type the view-only title and eye.png.
            @__w.Write(row["type"].ToString() == "1" ? LS.Tr.Do("Secondary agent", LS.Tr.TranslationEncoding.Html, new object[0]) :
                                                   row["type"].ToString() == "2" ? LS.Tr.Do("Limited to internal notes", LS.Tr.TranslationEncoding.Html, new object[0]) :
                                                            LS.Tr.Do("Can only view tickets", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write("\">\r\n                                                <table>\r\n                                                    <tr>\r\n                                                        <td><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/");
            @__w.Write(row["type"].ToString() == "1" ? "agent.png" : row["type"].ToString() == "2" ? "note.gif" : "eye.png");
            @__w.Write("\"/></td>\r\n                                                        <td><b>");
            @__w.Write(row["cnt"]);
            @__w.Write("</b></td>\r\n                                                    </tr>\r\n                                                </table>\r\n                                            </td>\r\n                                        ");
            
                                            }
                                        }
            @__w.Write("\r\n                                </tr>\r\n                            ");
            
                                }
                                // A value of -1 skips the row; 0 is still shown, as '0m'.
                                if(ViewModel.Avgwork[i] != -1)
                                {
                                    // Splits a minute count into days, hours and minutes: 1570
                                    // gives day 1, hour 26 - 24 = 2 and 1570 - 1440 - 120 = 10
                                    // minutes, shown as '1d 2h 10m'. Zero parts are left out,
                                    // except that minutes are shown when day and hour are both 0,
                                    // so 0 shows '0m' and 60 shows '1h '.
                                    int worktime = int.Parse(ViewModel.Avgwork[i].ToString());
                                    int day = worktime / 60 / 24;
                                    int hour = (worktime / 60 - (day * 24));
                                    worktime = (worktime-(day * 24 * 60)) - (hour * 60);
            @__w.Write("\r\n                                <tr>\r\n                                    <td>");
            @__w.Write(LS.Tr.Do("Average time worked on tickets", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write(":</td>\r\n                                    <td>");
            @__w.Write(day > 0 ? day + "d " : "");
            @__w.Write(hour > 0 ? hour + "h " : "");
            @__w.Write(worktime > 0 || (day == 0 && hour == 0) ? worktime + "m" : "");
            @__w.Write("</td>\r\n                                </tr>\r\n                            ");
            
                                }

                                // Item1 holds two comma-separated parts, a minute count and a
                                // ticket id; the literal '0, 0' skips the row, and here a negative
                                // minute count skips it too.
                                if (ViewModel.Leastworkedon[i].Item1 != "0, 0" && int.Parse(ViewModel.Leastworkedon[i].Item1.Split(',')[0].ToString()) >= 0)
                                {
                                    int worktime = int.Parse(ViewModel.Leastworkedon[i].Item1.Split(',')[0].ToString());
                                    int day = worktime / 60 / 24;
                                    int hour = (worktime / 60 - (day * 24));
                                    worktime = (worktime-(day * 24 * 60)) - (hour * 60);

            @__w.Write("\r\n                                <tr>\r\n                                    <td>");
            @__w.Write(LS.Tr.Do("Least worked on", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write("&nbsp;(");
            @__w.Write(day > 0 ? day + "d " : "");
            @__w.Write(hour > 0 ? hour + "h " : "");
            @__w.Write(worktime > 0 || (day == 0 && hour == 0) ? worktime + "m" : "");
            @__w.Write("):</td>\r\n                                    <td style=\"text-overflow: ellipsis; max-width: 200px; word-wrap: break-word;\"><a style=\"display: block; overflow: hidden; text-decoration: none; text-overflow: '...'; word-wrap: break-word;\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/ticket.aspx?tid=");
            // The second part of Item1 becomes the tid in the ticket link and, after '#', the
            // start of the title and link text; Item2 supplies the rest.
            @__w.Write(ViewModel.Leastworkedon[i].Item1.Split(',')[1]);
            @__w.Write("\" title=\"#");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Leastworkedon[i].Item1.Split(',')[1].Replace("\"", "&quot;")));
            @__w.Write(": ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Leastworkedon[i].Item2));
            @__w.Write("\">#");
            @__w.Write(ViewModel.Leastworkedon[i].Item1.Split(',')[1]);
            @__w.Write(": ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Leastworkedon[i].Item2));
            @__w.Write("</a></td>\r\n                                </tr>\r\n                            ");
            
                                }
                                
                                // Unlike the least-worked row, this one is skipped only for '0,
                                // 0', not for a negative minute count.
                                if (ViewModel.Mostworkedon[i].Item1 != "0, 0")
                                {
                                    int worktime = int.Parse(ViewModel.Mostworkedon[i].Item1.Split(',')[0].ToString());
                                    int day = worktime / 60 / 24;
                                    int hour = (worktime / 60 - (day * 24));
                                    worktime = (worktime-(day * 24 * 60)) - (hour * 60);
                                    
            @__w.Write("\r\n                                <tr>\r\n                                    <td>");
            @__w.Write(LS.Tr.Do("Most worked on", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write("&nbsp;(");
            @__w.Write(day > 0 ? day + "d " : "");
            @__w.Write(hour > 0 ? hour + "h " : "");
            @__w.Write(worktime > 0 || (day == 0 && hour == 0) ? worktime + "m" : "");
            @__w.Write("):</td>\r\n                                    <td style=\"text-overflow: ellipsis; max-width: 200px; word-wrap: break-word;\"><a style=\"display: block; overflow: hidden; text-decoration: none; text-overflow: '...'; word-wrap: break-word;\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/ticket.aspx?tid=");
            @__w.Write(ViewModel.Mostworkedon[i].Item1.Split(',')[1]);
            @__w.Write("\" title=\"#");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Mostworkedon[i].Item1.Split(',')[1]));
            @__w.Write(": ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Mostworkedon[i].Item2));
            @__w.Write("\">#");
            @__w.Write(ViewModel.Mostworkedon[i].Item1.Split(',')[1]);
            @__w.Write(": ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Mostworkedon[i].Item2));
            @__w.Write("</a></td>\r\n                                </tr>\r\n                            ");
            
                                }
                                
                                // Skipped at exactly 0; here 0, not -1 as for Avgwork, is the
                                // value that hides the row.
                                if (ViewModel.Avgresponse[i] != 0)
                                {
                                    int worktime = int.Parse(ViewModel.Avgresponse[i].ToString());
                                    int day = worktime / 60 / 24;
                                    int hour = (worktime / 60 - (day * 24));
                                    worktime = (worktime-(day * 24 * 60)) - (hour * 60);
            @__w.Write("\r\n                                <tr>\r\n                                    <td>");
            @__w.Write(LS.Tr.Do("Average initial response", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write(":</td>\r\n                                    <td>");
            @__w.Write(day > 0 ? day + "d " : "");
            @__w.Write(hour > 0 ? hour + "h " : "");
            @__w.Write(worktime > 0 || (day == 0 && hour == 0) ? worktime + "m" : "");
            @__w.Write("</td>\r\n                                </tr>\r\n                            ");
            
                                }

                                // Best response follows the least-worked rule: skipped for '0, 0'
                                // or a negative minute count, and shown with the same day, hour
                                // and minute split.
                                if(ViewModel.Bestresponse[i].Item1 != "0, 0" && int.Parse(ViewModel.Bestresponse[i].Item1.Split(',')[0].ToString()) >= 0)
                                {
                                    int worktime = int.Parse(ViewModel.Bestresponse[i].Item1.Split(',')[0].ToString());
                                    int day = worktime / 60 / 24;
                                    int hour = (worktime / 60 - (day * 24));
                                    worktime = (worktime-(day * 24 * 60)) - (hour * 60);

            @__w.Write("\r\n                                <tr>\r\n                                    <td>");
            @__w.Write(LS.Tr.Do("Best initial response", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write("&nbsp;(");
            @__w.Write(day > 0 ? day + "d " : "");
            @__w.Write(hour > 0 ? hour + "h " : "");
            @__w.Write(worktime > 0 || (day == 0 && hour == 0) ? worktime + " m" : "");
            @__w.Write("):</td>\r\n                                    <td style=\"text-overflow: ellipsis; max-width: 200px; word-wrap: break-word;\"><a style=\"display: block; overflow: hidden; text-decoration: none; text-overflow: '...'; word-wrap: break-word;\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/ticket.aspx?tid=");
            @__w.Write(ViewModel.Bestresponse[i].Item1.Split(',')[1]);
            @__w.Write("\" title=\"#");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Bestresponse[i].Item1.Split(',')[1].Replace("\"", "&quot;")));
            @__w.Write(": ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Bestresponse[i].Item2));
            @__w.Write("\">#");
            @__w.Write(ViewModel.Bestresponse[i].Item1.Split(',')[1]);
            @__w.Write(": ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Bestresponse[i].Item2));
            @__w.Write("</a></td>\r\n                                </tr>\r\n                            ");
            
                                }
                                
                                // Worst response follows the most-worked rule and is skipped only
                                // for '0, 0'.
                                if(ViewModel.Worstresponse[i].Item1 != "0, 0")
                                {
                                    int worktime = int.Parse(ViewModel.Worstresponse[i].Item1.Split(',')[0].ToString());
                                    int day = worktime / 60 / 24;
                                    int hour = (worktime / 60 - (day * 24));
                                    worktime = (worktime-(day * 24 * 60)) - (hour * 60);
            @__w.Write("\r\n                                <tr>\r\n                                    <td>");
            @__w.Write(LS.Tr.Do("Worst initial response", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write("&nbsp;(");
            @__w.Write(day > 0 ? day + "d " : "");
            @__w.Write(hour > 0 ? hour + "h " : "");
            @__w.Write(worktime > 0 || (day == 0 && hour == 0) ? worktime + "m" : "");
            @__w.Write("):</td>\r\n                                    <td style=\"text-overflow: ellipsis; max-width: 200px; word-wrap: break-word;\"><a style=\"display: block; overflow: hidden; text-decoration: none; text-overflow: '...'; word-wrap: break-word;\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/ticket.aspx?tid=");
            @__w.Write(ViewModel.Worstresponse[i].Item1.Split(',')[1]);
            @__w.Write("\" title=\"#");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Worstresponse[i].Item1.Split(',')[1]));
            @__w.Write(": ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Worstresponse[i].Item2));
            @__w.Write("\">#");
            @__w.Write(ViewModel.Worstresponse[i].Item1.Split(',')[1]);
            @__w.Write(": ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Worstresponse[i].Item2));
            @__w.Write("</a></td>\r\n                                </tr>\r\n                            ");
            
                                }
                                
                                // Average resolution is skipped at exactly 0.
                                if (ViewModel.Avgresolution[i] != 0)
                                {
                                    int worktime = int.Parse(ViewModel.Avgresolution[i].ToString());
                                    int day = worktime / 60 / 24;
                                    int hour = (worktime / 60 - (day * 24));
                                    worktime = (worktime-(day * 24 * 60)) - (hour * 60);
            @__w.Write("\r\n                                <tr>\r\n                                    <td>");
            @__w.Write(LS.Tr.Do("Average resolution", LS.Tr.TranslationEncoding.Html, new object[0]));
            @__w.Write(":</td>\r\n                                    <td>");
            @__w.Write(day > 0 ? day + "d " : "");
            @__w.Write(hour > 0 ? hour + "h " : "");
            @__w.Write(worktime > 0 || (day == 0 && hour == 0) ? worktime + "m" : "");
            @__w.Write("</td>\r\n                                </tr>\r\n                            ");
            
                                }
            @__w.Write(" \r\n                        </table>\r\n                    ");
            
                        }

                        // Chart markup is written only for entries with rows, matching the
                        // condition in the chart script.
                        if (ViewModel.Data[i].Rows.Count > 0)
                        {
                            // An HTML legend container is written only for pie or doughnut charts
                            // with the legend checked, in whichever of four places matches
                            // drplegendposition: above the table, in a cell left or right of the
                            // canvas, or below it.
                            bool showLegend = ((charttype.SelectedValue.ToLower() == "pie" || charttype.SelectedValue.ToLower() == "doughnut") && chkShowlegend.Checked);
                            if (showLegend && drplegendposition.SelectedValue == "top")
                            {
            @__w.Write("\r\n                        <div class=\"agentTrackerLegend\" id=\"legend");
            @__w.Write(i);
            @__w.Write(TabControlID);
            @__w.Write("\"></div>\r\n                    ");
            
                            }
            @__w.Write("\r\n                    <table width=\"100%\" style=\"table-layout:fixed;\">\r\n                        <tr>\r\n                            ");
            
                            if (showLegend && drplegendposition.SelectedValue == "left")
                            {
            @__w.Write("\r\n                                <td><div class=\"agentTrackerLegend\" id=\"legend");
            @__w.Write(i);
            @__w.Write(TabControlID);
            @__w.Write("\"></div></td>\r\n                            ");
            
                            }
            // The canvas id chart{i}{TabControlID} is the id the chart script looks up; its fixed
            // 200 pixel height works with maintainAspectRatio false in the chart options.
            @__w.Write("\r\n                            <td>\r\n                                <canvas id=\"chart");
            @__w.Write(i);
            @__w.Write(TabControlID);
            @__w.Write("\" style=\"min-height: 200px; height: 200px;\"></canvas>\r\n                            </td>\r\n                            ");
            
                            if (showLegend && drplegendposition.SelectedValue == "right")
                            {
            @__w.Write("\r\n                                <td><div class=\"agentTrackerLegend\" id=\"legend");
            @__w.Write(i);
            @__w.Write(TabControlID);
            @__w.Write("\"></div></td>\r\n                            ");
            
                            }
            @__w.Write("\r\n                        </tr>\r\n                    </table>\r\n                    ");
            
                            if (showLegend && drplegendposition.SelectedValue == "bottom")
                            {
            @__w.Write("\r\n                        <div class=\"agentTrackerLegend\" id=\"legend");
            @__w.Write(i);
            @__w.Write(TabControlID);
            @__w.Write("\"></div>\r\n                    ");
            
                            }
                        }
            // The dataTable div is written for every entry, even when the table inside is not.
            @__w.Write("\r\n                <div id=\"dataTable");
            @__w.Write(i);
            @__w.Write(TabControlID);
            @__w.Write("\" style=\"margin-top: 5px;\">\r\n                ");
            
                    // The data table needs the checkbox and at least two columns; it lists columns
                    // 0 and 1 of every row, HTML-encoded, under their column names.
                    if(chkdatatable.Checked && ViewModel.Data[i].Columns.Count > 1)
                    {
            @__w.Write("\r\n                    <table class=\"configtable\" style=\"width: 100%;\">\r\n                        <thead>\r\n                            <tr>\r\n                                <th>");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Data[i].Columns[0].ColumnName));
            @__w.Write("</th>\r\n                                <th>");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Data[i].Columns[1].ColumnName));
            @__w.Write("</th>\r\n                            </tr>\r\n                        </thead>\r\n                        <tbody>\r\n                            ");
            
                                foreach (DataRow row in ViewModel.Data[i].Rows)
                                {
            @__w.Write("\r\n                                <tr>\r\n                                    <td>");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(row[0]));
            @__w.Write("</td>\r\n                                    <td>");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(row[1]));
            @__w.Write("</td>\r\n                                </tr>\r\n                            ");
            
                                }
            @__w.Write("\r\n                        </tbody>\r\n                    </table>\r\n                ");
            
                    }
            @__w.Write(" \r\n                </div>\r\n            </div>\r\n        ");
            
                }
            @__w.Write("\r\n    </div>\r\n    ");
            // Writes whatever AutoRefresh returns for the argument 500 at the end of the widget
            // container.
            @__w.Write(this.AutoRefresh(500));
            @__w.Write("\r\n</div>\r\n");
            
        }

        /// <summary>
        /// Runs when the page is set up: builds the control tree, registers the shared file
        /// dependencies and turns on request validation, in that order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.widgets_agenttracker_aspx.@__fileDependencies);
            // ValidateInput marks the request's form, query string and cookie collections for
            // validation, which takes place when those values are read.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed hash for this page type, which the framework uses when it checks view
        /// state.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1259594777;
        }

        /// <summary>
        /// Handles the request through the base page pipeline, which calls FrameworkInitialize
        /// before the page lifecycle runs.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
