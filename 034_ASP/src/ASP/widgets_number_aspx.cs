/*
 * Renders a dashboard widget that shows one number with a title and an optional icon, plus a
 * hidden edit panel for users allowed to reconfigure it. The constructor stores the markup and
 * code-behind paths as file dependencies once. FrameworkInitialize builds a tree of one form
 * holding one save button, added as the page's first child, and installs __Render__control1 as the
 * page render delegate. That method writes script and styles, then renders the form, whose own
 * delegate __RenderWidgetForm writes the edit panel and the value, and finally appends
 * AutoRefresh(60). Data comes from Viewmodel, PossibleIcons and TabControlID inherited from
 * Widgets_Number, and TabControlID is appended to every element id, selector and script variable
 * so several copies of the widget can share one page.
 */
using System;
using System.Collections.Generic;

namespace ASP {
    
    /// <summary>
    /// Represents the widgets_number_aspx ASP.NET page
    /// </summary>
    public class widgets_number_aspx : global::Widgets_Number, global::System.Web.IHttpHandler {
        /// <summary>
        /// Indicates whether the static members of this object have been initialized
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Stores the file dependencies of this page
        /// </summary>
        private static object __fileDependencies;
        /// <summary>
        /// Every instance sets its virtual path, but the two-entry dependency list (the markup file
        /// and its .cs code-behind) is wrapped only while the static __initialized flag is false.
        /// Later instances reuse __fileDependencies, which FrameworkInitialize attaches on every
        /// request.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public widgets_number_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/Number.aspx";
            if ((ASP.widgets_number_aspx.__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Widgets/Number.aspx";
                dependencies[1] = "~/Widgets/Number.aspx.cs";
                ASP.widgets_number_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.widgets_number_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the save button once per page instance; only __BuildControlWidgetForm calls it,
        /// and the button becomes that form's first child.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Button __BuildControlsave() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
              @__ctrl = (System.Web.UI.WebControls.Button)System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button));
            }
            else {
              @__ctrl = new System.Web.UI.WebControls.Button();
            }
            
            #line 78 "..\..\Widgets\Number.aspx"
            // The new button is assigned to the inherited save field before its properties are
            // set, so base-class code reaches this same instance.
            this.save = @__ctrl;
            
            #line default
            #line hidden
            
            #nullable disable
#line 78 "..\..\Widgets\Number.aspx"
            // The skin is applied first, so the CssClass, ID and Text assigned afterwards replace
            // any values the skin set for those properties.
            @__ctrl.ApplyStyleSheetSkin(this);

#line default
#line hidden

#nullable restore
            
            #nullable disable
#line 78 "..\..\Widgets\Number.aspx"
            // The widgetssavebutton class is the only styling assigned directly to the button.
            @__ctrl.CssClass = "widgetssavebutton";

#line default
#line hidden

#nullable restore
            
            #nullable disable
#line 78 "..\..\Widgets\Number.aspx"
            @__ctrl.ID = "save";

#line default
#line hidden

#nullable restore
            
            #nullable disable
#line 78 "..\..\Widgets\Number.aspx"
            // The caption is a fixed literal string.
            @__ctrl.Text = "Save Settings";

#line default
#line hidden

#nullable restore
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the form that wraps the edit panel and the number display. Its Target of
        /// "frmwidget" makes a submit load the response into the window or frame of that name
        /// instead of the current document. The save button is added as a parsed child, and a
        /// render delegate then takes over the form's content, so the button is drawn only where
        /// __RenderWidgetForm renders Controls[0] explicitly.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlWidgetForm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
              @__ctrl = (System.Web.UI.HtmlControls.HtmlForm)System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm));
            }
            else {
              @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            
            #line 18 "..\..\Widgets\Number.aspx"
            // Assigning the inherited WidgetForm field gives base-class code access to the form
            // before its ID and Target are set.
            this.WidgetForm = @__ctrl;
            
            #line default
            #line hidden
            
            #nullable disable
#line 18 "..\..\Widgets\Number.aspx"
            @__ctrl.ID = "WidgetForm";

#line default
#line hidden

#nullable restore
            
            #nullable disable
#line 18 "..\..\Widgets\Number.aspx"
            @__ctrl.Target = "frmwidget";

#line default
#line hidden

#nullable restore
            // The button is the first and only child added here, which makes it Controls[0] of the
            // form; __RenderWidgetForm relies on that index.
            global::System.Web.UI.WebControls.Button @__ctrl1 = this.__BuildControlsave();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #nullable disable
#line 18 "..\..\Widgets\Number.aspx"
            // From here on the content inside the form comes from __RenderWidgetForm, while the
            // form tag itself is still written by HtmlForm.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderWidgetForm));

#line default
#line hidden

#nullable restore
            return @__ctrl;
        }
        
        /// <summary>
        /// parameterContainer is the form being rendered; the method writes the optional edit panel
        /// and then the number display.
        /// </summary>
        private void __RenderWidgetForm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <div class=\"dragbox-content\"  style=\"padding: 0;\">\r\n        ");
            
            #line 20 "..\..\Widgets\Number.aspx"
             // The whole edit panel, save button included, is written only for users who pass the
             // _WidgetColorControl role check, and it starts hidden with display: none.
             if (LS.User.Current().IsInRole(LS.Enums.Permission._WidgetColorControl)) {
            
            #line default
            #line hidden
            __w.Write("\r\n            <div class=\"editpanel\" style=\"display: none\">\r\n                " +
                    "<table border=\"0\" cellspacing=\"2\" cellpadding=\"2\">\r\n                    <t" +
                    "r>\r\n                        <td><label for=\"numbertitle");
            
            #line 24 "..\..\Widgets\Number.aspx"
            // Each field id and name gets TabControlID appended, for example numbertitle12 for
            // widget 12, so two copies of the widget never share inputs, and posted field names
            // carry the same suffix.
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" style=\"margin: 5px 0px 0px 7px;\">Title:</label></td>\r\n                        <t" +
                    "d><input type=\"text\" id=\"numbertitle");
            
            #line 25 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" name=\"numbertitle");
            
            #line 25 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" value=\"");
            
            #line 25 "..\..\Widgets\Number.aspx"
            // The stored title is HTML-encoded so that quotes or angle brackets in it cannot end
            // the value attribute early.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Viewmodel.NumberTitle));
            
            #line default
            #line hidden
            __w.Write("\" class=\"stylish\"/></td>\r\n                    </tr>\r\n                    <t" +
                    "r>\r\n                        <td><label for=\"numbericon");
            
            #line 28 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" style=\"margin: 5px 0px 0px 7px;\">Icon:</label></td>\r\n                        <t" +
                    "d>\r\n                            <select id=\"numbericon");
            
            #line 30 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" name=\"numbericon");
            
            #line 30 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" class=\"stylish\">\r\n                                ");
            
            #line 31 "..\..\Widgets\Number.aspx"
                                 // Each PossibleIcons pair becomes an option whose value is the
                                 // icon file name (the pair's Value) and whose visible text is the
                                 // pair's Key.
                                 foreach (KeyValuePair<string, string> ico in PossibleIcons) {
            
            #line default
            #line hidden
            __w.Write("\r\n                                    <option value=\"");
            
            #line 32 "..\..\Widgets\Number.aspx"
                              __w.Write(System.Web.HttpUtility.HtmlEncode(ico.Value));
            
            #line default
            #line hidden
            __w.Write("\" ");
            
            #line 32 "..\..\Widgets\Number.aspx"
                                                                     // This comparison is ordinal and case-sensitive,
                                                                     // unlike the report and table selects below, so
                                                                     // "Chart.png" and "chart.png" do not match.
                                                                     if (Viewmodel.Icon == ico.Value) { __w.Write("selected=\"selected\""); }
            
            #line default
            #line hidden
            __w.Write("\r\n                                        style=\"background-image: url(/images" +
                    "/");
            
            #line 33 "..\..\Widgets\Number.aspx"
                                                                      // An empty file name falls back to blank.png only
                                                                      // for the preview background, while the option value
                                                                      // itself stays empty; for example, a pair ("None",
                                                                      // "") yields value "" with background
                                                                      // /images/blank.png.
                                                                      __w.Write(System.Web.HttpUtility.HtmlEncode(!string.IsNullOrEmpty(ico.Value) ? ico.Value : "blank.png"));
            
            #line default
            #line hidden
            __w.Write("); background-repeat: no-repeat; background-position-y: center; background-size" +
                    ": 16px; padding-left: 20px; margin-left: 5px;\">\r\n                                " +
                    "        ");
            
            #line 34 "..\..\Widgets\Number.aspx"
                                   __w.Write(System.Web.HttpUtility.HtmlEncode(ico.Key));
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                ");
            
            #line 35 "..\..\Widgets\Number.aspx"
                                 }
            
            #line default
            #line hidden
            __w.Write("\r\n                            </select>\r\n                        </td>\r\n   " +
                    "                 </tr>\r\n                    <tr>\r\n                        <" +
                    "td>\r\n                            <table>\r\n                                <tr>\r\n" +
                    "                                    <td><input type=\"radio\" id=\"isreport");
            
            #line 43 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" name=\"isreport");
            
            #line 43 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" value=\"1\" ");
            
            #line 43 "..\..\Widgets\Number.aspx"
            // Both radio buttons share the name isreport plus TabControlID, so the browser keeps
            // exactly one checked: value 1 means the number comes from a report and value 0 means
            // it comes from a table column. IsReport decides which one starts checked.
            if (Viewmodel.IsReport) {
            
            #line default
            #line hidden
            __w.Write("checked=\"checked\"");
            
            #line 43 "..\..\Widgets\Number.aspx"
            }
            
            #line default
            #line hidden
            __w.Write("/></td>\r\n                                    <td><label for=\"isreport");
            
            #line 44 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\">Report:</label></td>\r\n                                </tr>\r\n                " +
                    "            </table>\r\n                        </td>\r\n                     " +
                    "   <td>\r\n                            <select id=\"reportquery");
            
            #line 49 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" name=\"reportquery");
            
            #line 49 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" class=\"stylish\" ");
            
            #line 49 "..\..\Widgets\Number.aspx"
            // The report select starts disabled when the widget uses a table column; browsers
            // leave disabled controls out of a form submission, so only the fields of the active
            // source are posted.
            if (!Viewmodel.IsReport) { __w.Write("disabled=\"disabled\""); }
            
            #line default
            #line hidden
            __w.Write(">\r\n                                <option value=\"\">None selected...</option>" +
                    "\r\n                                ");
            
            #line 51 "..\..\Widgets\Number.aspx"
                                 // Each Reports entry gives an option with its Key as value and
                                 // its Value as visible text, both HTML-encoded. The stored
                                 // ReportQuery is matched case-insensitively, so "abc" selects an
                                 // option keyed "ABC".
                                 foreach (KeyValuePair<string, string> query in Viewmodel.Reports) {
            
            #line default
            #line hidden
            __w.Write("\r\n                                    <option value=\"");
            
            #line 52 "..\..\Widgets\Number.aspx"
                              __w.Write(System.Web.HttpUtility.HtmlEncode(query.Key));
            
            #line default
            #line hidden
            __w.Write("\" ");
            
            #line 52 "..\..\Widgets\Number.aspx"
                                              if (string.Equals(query.Key, Viewmodel.ReportQuery, StringComparison.InvariantCultureIgnoreCase)) { __w.Write("selected=\"selected\""); }
            
            #line default
            #line hidden
            __w.Write(">");
            
            #line 52 "..\..\Widgets\Number.aspx"
                                                                                                 __w.Write(System.Web.HttpUtility.HtmlEncode(query.Value));
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                ");
            
            #line 53 "..\..\Widgets\Number.aspx"
                                 }
            
            #line default
            #line hidden
            __w.Write("\r\n                            </select>\r\n                            <img class=" +
                    "\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            
            #line 55 "..\..\Widgets\Number.aspx"
            // Each info image uses the same icon file; only its rel text differs per field.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/unknown16.png\" rel=\"1Count of rows in report.\" width=\"16\" height=\"16\">\r\n     " +
                    "                   </td>\r\n                    </tr>\r\n                    <t" +
                    "r>\r\n                        <td style=\"vertical-align: top;\">\r\n               " +
                    "             <table>\r\n                                <tr>\r\n                    " +
                    "                <td><input type=\"radio\" id=\"isnotreport");
            
            #line 64 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" name=\"isreport");
            
            #line 64 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" value=\"0\" ");
            
            #line 64 "..\..\Widgets\Number.aspx"
            if (!Viewmodel.IsReport) { __w.Write("checked=\"checked\""); }
            
            #line default
            #line hidden
            __w.Write("/></td>\r\n                                    <td><label for=\"isnotreport");
            
            #line 65 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\">Table column:</label></td>\r\n                                </tr>\r\n           " +
                    "                 </table>\r\n                        </td>\r\n                 " +
                    "       <td>\r\n                            <select id=\"tablename");
            
            #line 70 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" name=\"tablename");
            
            #line 70 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" class=\"stylish\" style=\"margin-bottom: 5px;\" ");
            
            #line 70 "..\..\Widgets\Number.aspx"
            // The table, column and aggregation selects mirror the report select: they start
            // disabled when the report source is active.
            if (Viewmodel.IsReport) { __w.Write("disabled=\"disabled\""); }
            
            #line default
            #line hidden
            __w.Write(">\r\n                                <option value=\"\">None selected...</option>" +
                    "\r\n                                ");
            
            #line 72 "..\..\Widgets\Number.aspx"
                                 // Table names serve as both option value and visible text, and
                                 // the stored TableName is matched case-insensitively.
                                 foreach (string table in Viewmodel.Tables) {
            
            #line default
            #line hidden
            __w.Write("\r\n                                    <option value=\"");
            
            #line 73 "..\..\Widgets\Number.aspx"
                              __w.Write(System.Web.HttpUtility.HtmlEncode(table));
            
            #line default
            #line hidden
            __w.Write("\" ");
            
            #line 73 "..\..\Widgets\Number.aspx"
                                             if (string.Equals(table, Viewmodel.TableName, StringComparison.InvariantCultureIgnoreCase)) { __w.Write("selected=\"selected\""); }
            
            #line default
            #line hidden
            __w.Write(">");
            
            #line 73 "..\..\Widgets\Number.aspx"
                                                                                                __w.Write(System.Web.HttpUtility.HtmlEncode(table));
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                ");
            
            #line 74 "..\..\Widgets\Number.aspx"
                                 }
            
            #line default
            #line hidden
            __w.Write("\r\n                            </select>\r\n                            <img class=" +
                    "\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            
            #line 76 "..\..\Widgets\Number.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/unknown16.png\" rel=\"1Count of rows in table if no column selected.\" wid" +
                    "th=\"16\" height=\"16\">\r\n                            <br />\r\n              " +
                    "              <select id=\"columnname");
            
            #line 78 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" name=\"columnname");
            
            #line 78 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" class=\"stylish\" style=\"margin-bottom: 5px;\" ");
            
            #line 78 "..\..\Widgets\Number.aspx"
            // The column select is written with only its "None selected..." option. The real
            // column list is loaded in the browser by SetWidgetColumns once a table is known, and
            // the stored ColumnName is selected at that point.
            if (Viewmodel.IsReport) { __w.Write("disabled=\"disabled\""); }
            
            #line default
            #line hidden
            __w.Write(">\r\n                                <option value=\"\">None selected...</option>" +
                    "\r\n                            </select>\r\n                            <img class=" +
                    "\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            
            #line 80 "..\..\Widgets\Number.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/unknown16.png\" rel=\"1Sum, minimum or maximum value of column entries.\" wi" +
                    "dth=\"16\" height=\"16\">\r\n                            <br />\r\n              " +
                    "              <select id=\"columnagg");
            
            #line 82 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" name=\"columnagg");
            
            #line 82 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" class=\"stylish\" ");
            
            #line 82 "..\..\Widgets\Number.aspx"
            if (Viewmodel.IsReport) { __w.Write("disabled=\"disabled\""); }
            
            #line default
            #line hidden
            __w.Write(">\r\n                                <option value=\"");
            
            #line 83 "..\..\Widgets\Number.aspx"
                              // Option values are the integer values of ColumnAggregationType.SUM,
                              // MIN and MAX, so the posted value is a number, not a name. The
                              // option equal to Viewmodel.ColumnAgg is marked selected, and if
                              // ColumnAgg matches none of the three, no option gets the attribute.
                              __w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.ColumnAggregationType.SUM));
            
            #line default
            #line hidden
            __w.Write("\" ");
            
            #line 83 "..\..\Widgets\Number.aspx"
                                                                        if (Viewmodel.ColumnAgg == LS.Enums.ColumnAggregationType.SUM) { __w.Write("selected=\"selected\""); }
            
            #line default
            #line hidden
            __w.Write(">Sum</option>\r\n                                <option value=\"");
            
            #line 84 "..\..\Widgets\Number.aspx"
                              __w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.ColumnAggregationType.MIN));
            
            #line default
            #line hidden
            __w.Write("\" ");
            
            #line 84 "..\..\Widgets\Number.aspx"
                                                                        if (Viewmodel.ColumnAgg == LS.Enums.ColumnAggregationType.MIN) { __w.Write("selected=\"selected\""); }
            
            #line default
            #line hidden
            __w.Write(">Min</option>\r\n                                <option value=\"");
            
            #line 85 "..\..\Widgets\Number.aspx"
                              __w.Write(System.Web.HttpUtility.HtmlEncode((int)LS.Enums.ColumnAggregationType.MAX));
            
            #line default
            #line hidden
            __w.Write("\" ");
            
            #line 85 "..\..\Widgets\Number.aspx"
                                                                        if (Viewmodel.ColumnAgg == LS.Enums.ColumnAggregationType.MAX) { __w.Write("selected=\"selected\""); }
            
            #line default
            #line hidden
            __w.Write(">Max</option>\r\n                            </select>\r\n                      " +
                    "  </td>\r\n                    </tr>\r\n                    <tr>\r\n               " +
                    "         <td>&nbsp;</td>\r\n                        <td><span id=\"columnnameErro" +
                    "r");
            
            #line 90 "..\..\Widgets\Number.aspx"
            // Empty span that SetWidgetColumns fills with the error message when loading the
            // columns fails.
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\" class=\"rred\"></span></td>\r\n                    </tr>\r\n                </t" +
                    "able>\r\n                ");
            
            #line 93 "..\..\Widgets\Number.aspx"
                // Renders the save button built in __BuildControlsave inside the edit panel; this
                // is the only place it is rendered, so users without the role receive no button in
                // the markup.
                parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n            </div>\r\n        ");
            
            #line 95 "..\..\Widgets\Number.aspx"
             }
            
            #line default
            #line hidden
            __w.Write(" \r\n        <div id=\"numberWidgetData");
            
            #line 96 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\">\r\n            ");
            
            #line 97 "..\..\Widgets\Number.aspx"
             // The number is wrapped in a link in only two cases. A report source links to
             // Report/report.aspx with the encoded ReportQuery and title. The table "tblAssets"
             // (exact, case-sensitive match) with no column links to Assets.aspx. Every other
             // table or column choice gets no link.
             if (Viewmodel.IsReport) {
            
            #line default
            #line hidden
            __w.Write("\r\n                <a class=\"numberWidgetValue\" href=\"");
            
            #line 98 "..\..\Widgets\Number.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("Report/report.aspx?det=");
            
            #line 98 "..\..\Widgets\Number.aspx"
            // ReportQuery and NumberTitle are URL-encoded separately, so a title such as "A&B"
            // arrives as title=A%26B instead of starting a new query parameter.
            __w.Write(System.Web.HttpUtility.UrlEncode(Viewmodel.ReportQuery));
            
            #line default
            #line hidden
            __w.Write("&title=");
            
            #line 98 "..\..\Widgets\Number.aspx"
            __w.Write(System.Web.HttpUtility.UrlEncode(Viewmodel.NumberTitle));
            
            #line default
            #line hidden
            __w.Write("\">\r\n            ");
            
            #line 99 "..\..\Widgets\Number.aspx"
             } else if (string.Equals(Viewmodel.TableName, "tblAssets") && string.IsNullOrEmpty(Viewmodel.ColumnName)) {
            
            #line default
            #line hidden
            __w.Write("\r\n                <a class=\"numberWidgetValue\" href=\"");
            
            #line 100 "..\..\Widgets\Number.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The asset link carries no query string.
            __w.Write("Assets.aspx\">\r\n            ");
            
            #line 101 "..\..\Widgets\Number.aspx"
             }
            
            #line default
            #line hidden
            
            #line 102 "..\..\Widgets\Number.aspx"
             // Without an icon, the value and title are centred. With one, they go into the left
             // cell of a two-cell table whose right cell holds the icon.
             if (string.IsNullOrEmpty(Viewmodel.Icon)) {
            
            #line default
            #line hidden
            __w.Write("\r\n                <center>\r\n            ");
            
            #line 104 "..\..\Widgets\Number.aspx"
            } else {
            
            #line default
            #line hidden
            __w.Write("\r\n                <table style=\"margin-left: 35px;\">\r\n                    <tr" +
                    ">\r\n                        <td style=\"width: 100%;\">\r\n            ");
            
            #line 107 "..\..\Widgets\Number.aspx"
            }
            
            #line default
            #line hidden
            __w.Write("\r\n\r\n\r\n            <span class=\"numberWidgetValue\"><b>");
            
            #line 110 "..\..\Widgets\Number.aspx"
            // NumberValue is numeric (it is compared with 1 further down) and is HTML-encoded
            // through its string form.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Viewmodel.NumberValue));
            
            #line default
            #line hidden
            __w.Write("</b></span>\r\n            <br class=\"clear\"/><br />\r\n            <span class=\"" +
                    "numberWidgetTitle\">");
            
            #line 112 "..\..\Widgets\Number.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(Viewmodel.NumberTitle));
            
            #line default
            #line hidden
            __w.Write("</span>\r\n\r\n            ");
            
            #line 114 "..\..\Widgets\Number.aspx"
             // Same Icon test as above, so the centre element or the table opened there is closed
             // here.
             if (string.IsNullOrEmpty(Viewmodel.Icon)) {
            
            #line default
            #line hidden
            __w.Write("\r\n                </center>\r\n            ");
            
            #line 116 "..\..\Widgets\Number.aspx"
            } else {
            
            #line default
            #line hidden
            __w.Write("\r\n                        </td>\r\n                        <td style=\"vertical" +
                    "-align: top;\"><img alt=\"\" src=\"");
            
            #line 118 "..\..\Widgets\Number.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/");
            
            #line 118 "..\..\Widgets\Number.aspx"
            // The icon name is HTML-encoded and appended to PathPrefix() + "images/", and the
            // image is shown at 40 by 40 pixels.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Viewmodel.Icon));
            
            #line default
            #line hidden
            __w.Write("\" width=\"40\" height=\"40\" style=\"margin-right: 30px;\"/></td>\r\n                " +
                    "    </tr>\r\n                </table>\r\n            ");
            
            #line 120 "..\..\Widgets\Number.aspx"
            }
            
            #line default
            #line hidden
            
            #line 121 "..\..\Widgets\Number.aspx"
             // Closes the anchor under the same condition that opened it. Because && binds tighter
             // than ||, the test reads IsReport, or tblAssets with no column, which is exactly the
             // union of the two opening branches. With IsReport false, TableName "tblAssets" and
             // ColumnName "Cost", neither the opening nor the closing tag is written.
             if (Viewmodel.IsReport || string.Equals(Viewmodel.TableName, "tblAssets") && string.IsNullOrEmpty(Viewmodel.ColumnName)) {
                
            
            #line default
            #line hidden
            __w.Write("\r\n                </a>\r\n            ");
            
            #line 123 "..\..\Widgets\Number.aspx"
             }
            
            #line default
            #line hidden
            __w.Write("\r\n        </div>\r\n    </div>\r\n");
            
        }
        /// <summary>
        /// Turns off view state and runs InitializeCulture. It then adds the form as the page's
        /// first parsed child, so the form becomes Controls[0], and makes __Render__control1
        /// responsible for the page's markup.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.widgets_number_aspx __ctrl) {
            __ctrl.EnableViewState = false;
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlForm WidgetForm1 = this.__BuildControlWidgetForm();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(WidgetForm1);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the page around the form: script first, then scoped styles, then the form via
        /// Controls[0], then the auto-refresh output.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
        // No-cache headers and an Expires of -1 minute mark the response as already stale, so each
        // refresh of the widget asks the server for the current number.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        
            __w.Write("\r\n<script type=\"text/javascript\">\r\n    ");
            
            #line 130 "..\..\Widgets\Number.aspx"
             // Declares four page-level script variables per widget, suffixed with TabControlID,
             // to hold the objects returned by LSSlimSelect. They are declared under the same
             // condition (the role plus TabControlID above 0) that later fills and uses them, so
             // every reference has its declaration.
             if (LS.User.Current().IsInRole(LS.Enums.Permission._WidgetColorControl) && TabControlID > 0) {
            
            #line default
            #line hidden
            __w.Write("\r\n        var reportquery");
            
            #line 131 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(";\r\n        var tablename");
            
            #line 132 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(";\r\n        var columnname");
            
            #line 133 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(";\r\n        var columnagg");
            
            #line 134 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(";\r\n    ");
            
            #line 135 "..\..\Widgets\Number.aspx"
             }
            
            #line default
            #line hidden
            __w.Write("\r\n\r\n    $(document).ready(function () {\r\n        ");
            
            #line 138 "..\..\Widgets\Number.aspx"
             // This is the complement of the edit condition: for a whole-number TabControlID, "<
             // 1" is the negation of "> 0". A user without the role, or a widget with TabControlID
             // 0, has the .editb element inside the element before #drbox removed.
             if (!LS.User.Current().IsInRole(LS.Enums.Permission._WidgetColorControl) || TabControlID < 1) {
            
            #line default
            #line hidden
            __w.Write("\r\n            $(\'#drbox");
            
            #line 139 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\').prev().find(\'.editb\').remove();\r\n        ");
            
            #line 140 "..\..\Widgets\Number.aspx"
             }
            
            #line default
            #line hidden
            
            #line 141 "..\..\Widgets\Number.aspx"
             // When an icon is set, the image with id WIcon plus TabControlID gets its src pointed
             // at the same icon file shown in the widget body.
             if (!string.IsNullOrEmpty(Viewmodel.Icon)) {
            
            #line default
            #line hidden
            __w.Write("\r\n            $(\'#WIcon");
            
            #line 142 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\').attr(\'src\', \'");
            
            #line 142 "..\..\Widgets\Number.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/");
            
            #line 142 "..\..\Widgets\Number.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(Viewmodel.Icon));
            
            #line default
            #line hidden
            __w.Write("\');\r\n        ");
            
            #line 143 "..\..\Widgets\Number.aspx"
             }
            
            #line default
            #line hidden
            __w.Write("\r\n\r\n        $(\'#WTitle");
            
            #line 145 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\', window.top.document).text(\'");
            
            #line 145 "..\..\Widgets\Number.aspx"
            // The title is HTML-encoded, placed in a single-quoted script string, and set as the
            // text of the WTitle element in window.top.document, the document of the outermost
            // window.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Viewmodel.NumberTitle));
            
            #line default
            #line hidden
            __w.Write("\');\r\n\r\n        ");
            
            #line 147 "..\..\Widgets\Number.aspx"
             if (LS.User.Current().IsInRole(LS.Enums.Permission._WidgetColorControl) && TabControlID > 0) {
            
            #line default
            #line hidden
            __w.Write("\r\n            if ($(\'#drbox");
            
            #line 148 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #tablename");
            
            #line 148 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            // On load, if the table select already holds a value, the column list is fetched for
            // it with the stored ColumnName passed as the value to preselect, so the column chosen
            // before shows again.
            __w.Write("\').val() !== \'\') {\r\n                SetWidgetColumns(\'");
            
            #line 149 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\', \'");
            
            #line 149 "..\..\Widgets\Number.aspx"
            // ColumnName is HTML-encoded before it is placed inside the single-quoted script
            // string.
            __w.Write(System.Web.HttpUtility.HtmlEncode(Viewmodel.ColumnName));
            
            #line default
            #line hidden
            __w.Write("\');\r\n            }\r\n\r\n            $(\'#drbox");
            
            #line 152 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #numbericon");
            
            #line 152 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            // Each select is wrapped by LSSlimSelect with its own style string. The four returned
            // objects stored in the variables are what the radio handlers later call enable() and
            // disable() on, while the numbericon wrapper is not stored because no handler toggles
            // it.
            __w.Write("\').LSSlimSelect(false, \'width: 250px\');\r\n            reportquery");
            
            #line 153 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" = $(\'#drbox");
            
            #line 153 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #reportquery");
            
            #line 153 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\').LSSlimSelect(true, \'width: 250px\');\r\n            tablename");
            
            #line 154 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" = $(\'#drbox");
            
            #line 154 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #tablename");
            
            #line 154 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\').LSSlimSelect(true, \'width: 250px; margin-bottom: 5px;\');\r\n            column" +
                    "name");
            
            #line 155 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" = $(\'#drbox");
            
            #line 155 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #columnname");
            
            #line 155 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\').LSSlimSelect(false, \'width: 250px; margin-bottom: 5px;\');\r\n            column" +
                    "agg");
            
            #line 156 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" = $(\'#drbox");
            
            #line 156 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #columnagg");
            
            #line 156 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\').LSSlimSelect(false, \'width: 250px\');\r\n        ");
            
            #line 157 "..\..\Widgets\Number.aspx"
             }
            
            #line default
            #line hidden
            __w.Write("\r\n    });\r\n\r\n    ");
            
            #line 160 "..\..\Widgets\Number.aspx"
             if (LS.User.Current().IsInRole(LS.Enums.Permission._WidgetColorControl) && TabControlID > 0) {
            
            #line default
            #line hidden
            // Each delegated handler is first removed with off() for the same event and selector
            // and then bound with on(). The handlers sit on document, so if this script runs again
            // in the same document they would otherwise pile up, and one change would fire the
            // handler several times.
            __w.Write("\r\n        $(document).off(\'change\', \'#drbox");
            
            #line 161 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #isreport");
            
            #line 161 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\');\r\n        $(document).on(\'change\', \'#drbox");
            
            #line 162 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #isreport");
            
            #line 162 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            // Choosing the report radio disables the table, column and aggregation selects and
            // enables the report select. It does this both through the disabled attribute, which
            // decides what the form posts, and through the stored LSSlimSelect objects.
            __w.Write("\', function () {\r\n            $(\'#drbox");
            
            #line 163 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #tablename");
            
            #line 163 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\').attr(\'disabled\', \'disabled\');\r\n            $(\'#drbox");
            
            #line 164 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #columnname");
            
            #line 164 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\').attr(\'disabled\', \'disabled\');\r\n            $(\'#drbox");
            
            #line 165 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #columnagg");
            
            #line 165 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\').attr(\'disabled\', \'disabled\');\r\n            $(\'#drbox");
            
            #line 166 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #reportquery");
            
            #line 166 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\').removeAttr(\'disabled\');\r\n\r\n            reportquery");
            
            #line 168 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(".enable();\r\n            tablename");
            
            #line 169 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(".disable();\r\n            columnname");
            
            #line 170 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(".disable();\r\n            columnagg");
            
            #line 171 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(".disable();\r\n        });\r\n\r\n        $(document).off(\'change\', \'#drbox");
            
            #line 174 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #isnotreport");
            
            #line 174 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\');\r\n        $(document).on(\'change\', \'#drbox");
            
            #line 175 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #isnotreport");
            
            #line 175 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            // Choosing the table-column radio does the reverse: the report select is disabled and
            // the three table selects are enabled, again on both the attribute and the stored
            // objects.
            __w.Write("\', function () {\r\n            $(\'#drbox");
            
            #line 176 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #reportquery");
            
            #line 176 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\').attr(\'disabled\', \'disabled\');\r\n            $(\'#drbox");
            
            #line 177 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #tablename");
            
            #line 177 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\').removeAttr(\'disabled\');\r\n            $(\'#drbox");
            
            #line 178 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #columnname");
            
            #line 178 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\').removeAttr(\'disabled\');\r\n            $(\'#drbox");
            
            #line 179 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #columnagg");
            
            #line 179 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\').removeAttr(\'disabled\');\r\n\r\n            reportquery");
            
            #line 181 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(".disable();\r\n            tablename");
            
            #line 182 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(".enable();\r\n            columnname");
            
            #line 183 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(".enable();\r\n            columnagg");
            
            #line 184 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(".enable();\r\n        });\r\n\r\n        $(document).off(\'change\', \'#drbox");
            
            #line 187 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #tablename");
            
            #line 187 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write("\');\r\n        $(document).on(\'change\', \'#drbox");
            
            #line 188 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" #tablename");
            
            #line 188 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            // A new table choice reloads the column list; only the widget id is passed, so value
            // is undefined and no column is preselected.
            __w.Write("\', function () {\r\n            SetWidgetColumns(\'");
            
            #line 189 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            // SetWidgetColumns clears the error span, posts action getcolumns with the chosen
            // table to widgetactions.aspx, and parses the reply text as JSON. If Error is truthy,
            // Emsg goes into the span and the column list stays as it was. Otherwise the list is
            // rebuilt from a "None selected..." option plus one option per entry, so Columns
            // ["Name", "Cost"] gives three options, and value, when given, is selected. The widget
            // id is a parameter, so one definition works for every widget id on the page.
            __w.Write("\');\r\n        });\r\n\r\n        function SetWidgetColumns(tci, value) {\r\n         " +
                    "   $(\'#drbox\' + tci + \' #columnnameError\' + tci).text(\'\');\r\n            $.post" +
                    "(\'");
            
            #line 193 "..\..\Widgets\Number.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("Widgets/widgetactions.aspx\', { action: \'getcolumns\', table: $(\'#drbox\' + tci + \' #" +
                    "tablename\' + tci).val() }, function (data) {\r\n                data = JSON.parse(d" +
                    "ata);\r\n                if (data.Error) {\r\n                    $(\'#drbox\' + tci +" +
                    " \' #columnnameError\' + tci).text(data.Emsg);\r\n                }\r\n                el" +
                    "se {\r\n                    var options = \'<option value=\"\">None selected...</option" +
                    ">\';\r\n                    for (var i = 0; i < data.Columns.length; i++) {\r\n        " +
                    "                options += \'<option value=\"\' + data.Columns[i] + \'\">\' + data.Colum" +
                    "ns[i]+ \'</option>\';\r\n                    }\r\n                    $(\'#drbox\' + tci +" +
                    " \' #columnname\' + tci).html(options);\r\n                    if (value !== undefined" +
                    ") {\r\n                        $(\'#drbox\' + tci + \' #columnname\' + tci).val(value);\r\n" +
                    "                    }\r\n                }\r\n            });\r\n        }\r\n    ");
            
            #line 213 "..\..\Widgets\Number.aspx"
             }
            
            #line default
            #line hidden
            // Styles are scoped with #drbox or #numberWidgetData plus TabControlID, so these rules
            // apply to this widget only.
            __w.Write("\r\n</script>\r\n\r\n<style type=\"text/css\">\r\n    #drbox");
            
            #line 217 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" input[type=\"text\"], #drbox");
            
            #line 217 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" select {\r\n        width: 250px;\r\n    }\r\n    #numberWidgetData");
            
            #line 219 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" {\r\n        margin: ");
            
            #line 220 "..\..\Widgets\Number.aspx"
             // The vertical margin depends on the layout: 30px top and bottom with an icon, and
             // 35px top with 30px bottom when the value is centred without one.
             if (!string.IsNullOrEmpty(Viewmodel.Icon)) {
            
            #line default
            #line hidden
            __w.Write("30px 0px");
            
            #line 220 "..\..\Widgets\Number.aspx"
             } else {
            
            #line default
            #line hidden
            __w.Write("35px 0px 30px 0px");
            
            #line 220 "..\..\Widgets\Number.aspx"
             }
            
            #line default
            #line hidden
            __w.Write(";\r\n        width: 100%;\r\n    }\r\n    #numberWidgetData");
            
            #line 224 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" a {\r\n        color: var(--text-heading-muted);\r\n        text-decoration: none;" +
                    "\r\n    }\r\n    #numberWidgetData");
            
            #line 228 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" a:hover {\r\n        color: #FF6600;\r\n    }\r\n    ");
            
            #line 231 "..\..\Widgets\Number.aspx"
             // With an icon, the value and title spans float left with a 10px top margin, which
             // places them beside the icon cell.
             if (!string.IsNullOrEmpty(Viewmodel.Icon)) {
            
            #line default
            #line hidden
            __w.Write("\r\n        #numberWidgetData");
            
            #line 232 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" span {\r\n            float: left;\r\n            margin-top: 10px;\r\n        }" +
                    "\r\n    ");
            
            #line 235 "..\..\Widgets\Number.aspx"
             }
            
            #line default
            #line hidden
            __w.Write("\r\n    #numberWidgetData");
            
            #line 236 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" a.numberWidgetValue, #numberWidgetData");
            
            #line 236 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            // The value text is 30px and the title 16px, whether they are rendered inside a link
            // or as plain spans.
            __w.Write(" span.numberWidgetValue {\r\n        font-size: 30px;\r\n    }\r\n    #numberWidget" +
                    "Data");
            
            #line 239 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" a.numberWidgetTitle, #numberWidgetData");
            
            #line 239 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" span.numberWidgetTitle {\r\n        font-size: 16px;\r\n    }\r\n    ");
            
            #line 242 "..\..\Widgets\Number.aspx"
             // A NumberValue below 1, for example 0 or a negative total, renders each image inside
             // this widget's data area, the icon included, in grayscale.
             if (Viewmodel.NumberValue < 1) {
            
            #line default
            #line hidden
            __w.Write("\r\n        #numberWidgetData");
            
            #line 243 "..\..\Widgets\Number.aspx"
            __w.Write(TabControlID);
            
            #line default
            #line hidden
            __w.Write(" img {\r\n            filter: grayscale(100%);\r\n        }\r\n    ");
            
            #line 246 "..\..\Widgets\Number.aspx"
             }
            
            #line default
            #line hidden
            __w.Write("\r\n</style>\r\n\r\n");
            
            #line 249 "..\..\Widgets\Number.aspx"
            // Controls[0] of the page is the form added in __BuildControlTree; rendering it here
            // places the edit panel and the number after the script and styles.
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n");
            
            #line 250 "..\..\Widgets\Number.aspx"
            // The string returned by the inherited AutoRefresh for the argument 60 is written
            // last, after the form.
            __w.Write(AutoRefresh(60));
            
            #line default
            #line hidden
            __w.Write("\r\n");
            
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Runs the base setup, builds the tree and attaches the dependencies stored by the
            // constructor. It then calls Request.ValidateInput, so form, query string and cookie
            // values, including the fields posted from the edit panel, are validated when read.
            base.FrameworkInitialize();
            __BuildControlTree(this);
            AddWrappedFileDependencies(ASP.widgets_number_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Gets a unique identifier for the <see cref="M:ASP.widgets_number_aspx.GetTypeHashCode" /> method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant rather than a value computed from instance state.
            return -1063735372;
        }
        
        /// <summary>
        /// Processes the request.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Forwards to the base handler, which runs the page lifecycle that ends in the two
            // render delegates.
            base.ProcessRequest(context);
        }
    }
}
