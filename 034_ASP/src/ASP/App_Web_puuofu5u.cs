/*
 * Two Web Forms page handlers write dashboard widgets as HTML. The first builds a form holding two
 * drop-down lists and a button. On render it writes a hidden edit panel with those controls, then
 * a grid of ticket counts per element and month read from the inherited data table, with row
 * totals, month totals and links into the helpdesk ticket list. The second checks a permission,
 * reads chassis counts and writes one linked entry per row. Each class fills a static
 * file-dependency list when it is first constructed, then in FrameworkInitialize builds its
 * control tree, attaches that list and installs the render delegates that produce all markup.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.HtmlControls;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Page handler for the monthly tickets widget. The fields monthwidgettype, monthwidgetyear,
    /// save, WidgetForm, data, year, elementtype, TabControlID and title are not declared in this
    /// class, so they come from the base class Widgets_MonthlyTickets. The build methods assign the
    /// first four, and the render methods read the rest.
    /// </summary>
    public class widgets_monthlytickets_aspx : global::Widgets_MonthlyTickets, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by all instances, so only the first instance constructed computes the
        /// dependency list and later instances reuse the stored result.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the value returned by GetWrappedFileDependencies for the markup and code-behind
        /// files. Each instance passes it to AddWrappedFileDependencies in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_monthlytickets_aspx() {
            string[] dependencies;
            // The virtual path is set on every instance, before the one-time dependency setup that
            // follows.
            base.AppRelativeVirtualPath = "~/Widgets/MonthlyTickets.aspx";
            if ((global::ASP.widgets_monthlytickets_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/Widgets/MonthlyTickets.aspx";
                // Both the markup and its code-behind file are listed, so a change to either one
                // counts as a dependency change.
                dependencies[1] = "~/Widgets/MonthlyTickets.aspx.cs";
                global::ASP.widgets_monthlytickets_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.widgets_monthlytickets_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlmonthwidgettype() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            // When the runtime has an object activator registered, the control comes from it;
            // otherwise a plain new instance is created. Every build method here makes the same
            // choice.
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.DropDownList)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.DropDownList();
            }
            // Storing the control in the base-class field lets render code read its SelectedValue.
            // The report-type switch in __RenderWidgetForm depends on this one.
            this.monthwidgettype = @__ctrl;
            // Applies the page theme's skin for this control type before the ID is set.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "monthwidgettype";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlmonthwidgetyear() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.DropDownList)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.DropDownList();
            }
            // The SelectedValue of this list supplies the year in the grand-total link at the
            // bottom of the grid.
            this.monthwidgetyear = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "monthwidgetyear";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlsave() {
            System.Web.UI.WebControls.Button @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Button)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.save = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            // The CSS class lets page styles target the save button.
            @__ctrl.CssClass = "widgetssavebutton";
            @__ctrl.ID = "save";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlWidgetForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.WidgetForm = @__ctrl;
            @__ctrl.ID = "WidgetForm";
            // Target makes the form submit into the window or frame named frmwidget.
            @__ctrl.Target = "frmwidget";
            // Children are added in a fixed order: type list at index 0, year list at index 1,
            // save button at index 2. __RenderWidgetForm reads them by these indexes, so
            // reordering the adds would render the wrong control in each table cell.
            System.Web.UI.WebControls.DropDownList @__ctrl1 = this.@__BuildControlmonthwidgettype();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.WebControls.DropDownList @__ctrl2 = this.@__BuildControlmonthwidgetyear();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.WebControls.Button @__ctrl3 = this.@__BuildControlsave();
            @__parser.AddParsedSubObject(@__ctrl3);
            // With a render delegate set, the form's content comes only from __RenderWidgetForm.
            // That method places each child control inside hand-written markup instead of
            // rendering the children one after another.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderWidgetForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the form body. parameterContainer is the form, whose Controls hold the three
        /// children in the order they were added. The edit panel with the controls is always
        /// written but starts hidden with display none. After it comes either a message for an
        /// empty data table or the monthly grid.
        /// </summary>
        private void @__RenderWidgetForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <div class=\"dragbox-content\"  style=\"padding: 0;\">\r\n\r\n        <div class=\"edit" +
                    "panel\" style=\"display: none\">\r\n            <table border=\"0\" cellspacing=\"2\" cel" +
                    "lpadding=\"2\">\r\n              <tr>\r\n                <td>");
            @__w.Write(LS.Tr.Do("Report", LS.Tr.TranslationEncoding.Html));
            @__w.Write(":</td>\r\n                <td>\r\n                  ");
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n                </td>\r\n              </tr>\r\n              <tr>\r\n   " +
                    "             <td valign=\"top\">");
            @__w.Write(LS.Tr.Do("Year", LS.Tr.TranslationEncoding.Html));
            @__w.Write(":</td>\r\n                <td>\r\n                    ");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n                </td>\r\n              </tr>\r\n              <tr>\r\n  " +
                    "              <td>&nbsp;</td>\r\n                <td>\r\n                  ");
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("      \r\n                </td>\r\n              </tr>\r\n            </table>\r" +
                    "\n        </div>\r\n        ");
            // With no rows, only a message span is written, and the grid, totals and links are
            // skipped.
            if ((this.data.Rows.Count == 0)) {
                @__w.Write("\r\n            <span class=\"rred\">");
                @__w.Write(LS.Tr.Do("No data to display", LS.Tr.TranslationEncoding.Html));
                @__w.Write(".");
                @__w.Write("</span>    \r\n        ");
            }
            else {
                @__w.Write("\r\n            <div style=\"float: left; overflow-y: auto; overflow-x: auto; width:" +
                        " 100%;\">\r\n                <table id=\"monthlytbl");
                @__w.Write(this.TabControlID);
                @__w.Write("\" class=\"configtable\" style=\"margin-left: 15px; margin-bottom: 10px; margin" +
                        "-top: 15px; border-collapse: collapse;\">\r\n                    <thead>\r\n          " +
                        "              <tr>\r\n                            <th style=\"padding: 2px 5px;\">");
                @__w.Write(LS.Tr.Do("Type", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                @__w.Write(LS.Tr.Do("Jan", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                @__w.Write(LS.Tr.Do("Feb", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                @__w.Write(LS.Tr.Do("Mar", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                @__w.Write(LS.Tr.Do("Apr", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                @__w.Write(LS.Tr.Do("May", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                @__w.Write(LS.Tr.Do("Jun", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                @__w.Write(LS.Tr.Do("Jul", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                @__w.Write(LS.Tr.Do("Aug", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                @__w.Write(LS.Tr.Do("Sep", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                @__w.Write(LS.Tr.Do("Oct", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                @__w.Write(LS.Tr.Do("Nov", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                @__w.Write(LS.Tr.Do("Dec", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                            <th style=\"padding: 2px 5px;\">");
                @__w.Write(LS.Tr.Do("Total", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</th>\r\n                        </tr>\r\n                    </thead>\r\n          " +
                        "          <tbody>\r\n                        ");
                // j is the next month column (1 to 12) still to be written for the current element
                // row, elementTotal sums that element's totals, and monthTotals[m-1] sums month m
                // across all elements. Rows must arrive grouped by elementid and ordered by month
                // within each group, with month values 1 to 12, because cells are written left to
                // right as rows are read.
                int j = 1;
                int elementTotal = 0;
                int[] monthTotals = new int[12];
                System.Web.UI.HtmlTextWriter @__w1;
                string cellText;
                // Compared with the server's current year. In that year, months after the current
                // month show a slash instead of a number.
                bool _isCurYear = (this.year == System.DateTime.Now.Year);
                // Starts as "0" but is replaced in the first iteration before any link writes it,
                // because i equal to zero always enters the row-opening branch.
                string elementId = "0";
                for (int i = 0; (i < 12); i = (i + 1)) {
                    monthTotals[i] = 0;
                }
                for (int i = 0; (i < this.data.Rows.Count); i = (i + 1)) {
                    // A change of elementid closes the previous element's row. This must run
                    // before the opening branch below, because elementId still holds the previous
                    // element's id here and is used in its total link.
                    if (((i != 0) 
                                && (this.data.Rows[i]["elementid"].ToString() != this.data.Rows[(i - 1)]["elementid"].ToString()))) {
                        // x is a zero-based month index that starts at the previous row's month,
                        // so it covers the months after the last one written. Example in October
                        // of the current year with last month 9: x = 9 gives "0" for October, and
                        // x = 10 and 11 give "/" for November and December.
                        for (int x = int.Parse(this.data.Rows[(i - 1)]["month"].ToString()); (x < 12); x = (x + 1)) {
                            @__w.Write("<td class=\"monthamount\">");
                            @__w1 = @__w;
                            if ((_isCurYear && (x >= System.DateTime.Now.Month))) {
                                cellText = "/";
                            }
                            else {
                                cellText = "0";
                            }
                            @__w1.Write(cellText);
                            @__w.Write("</td>");
                        }
                        // The row total links to tickets filtered by the query key held in
                        // elementtype, the previous element's id and the year.
                        @__w.Write("\r\n                                <td class=\"monthamount\" style=\"border-left: 2" +
                                "px solid #B6B6B6;\">\r\n                                    <a href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("helpdesk/Tickets.aspx?");
                        @__w.Write(this.elementtype);
                        @__w.Write("=");
                        @__w.Write(elementId);
                        @__w.Write("&year=");
                        @__w.Write(this.year);
                        @__w.Write("\">");
                        @__w.Write(elementTotal);
                        @__w.Write("</a>\r\n                                </td>\r\n                              " +
                                "  </tr>\r\n                            ");
                    }
                    // Opens a new table row for the first data row or for a new element, resetting
                    // the month cursor and the element sum.
                    if (((i == 0) 
                                || (this.data.Rows[i]["elementid"].ToString() != this.data.Rows[(i - 1)]["elementid"].ToString()))) {
                        j = 1;
                        elementTotal = 0;
                        @__w.Write("\r\n                                <tr>\r\n                                    <td>\r\n                                        <table>\r\n                                            <tr>\r\n                                                ");
                        // The selected report type picks the first cell's content. "3" shows a
                        // status icon plus a colour and name from the cache, with a type link. "4"
                        // shows the row's own icon and name, with a src link. Any other value
                        // shows a bar image plus priority colour and name from the cache, with a
                        // prio link.
                        switch (this.monthwidgettype.SelectedValue) {
                            case "3":
                                @__w.Write("\r\n                                                            <td style=\"bo" +
                                        "rder: none;\"><img style=\"float: left;\" alt=\"\" src=\"");
                                @__w.Write(LS.General.PathPrefix());
                                @__w.Write("helpdesk/icons/");
                                @__w.Write(this.data.Rows[i]["icon"]);
                                @__w.Write("\"/></td>\r\n                                                            <td style=\"bord" +
                                        "er: none;\"><a style=\"color: ");
                                // The cached colour code goes into an inline style attribute and
                                // is HTML-encoded before it is written.
                                @__w.Write(HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Status, LS.Enums.TranslationAttribute.ColorCode, this.data.Rows[i]["elementid"].ToString(), null)));
                                @__w.Write("; font-weight: bold;\" href=\"");
                                @__w.Write(LS.General.PathPrefix());
                                @__w.Write("helpdesk/Tickets.aspx?type=");
                                @__w.Write(this.data.Rows[i]["elementid"]);
                                @__w.Write("\">");
                                @__w.Write(HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Status, LS.Enums.TranslationAttribute.LocalName, this.data.Rows[i]["elementid"].ToString(), null)));
                                @__w.Write("</a></td>\r\n                                                           ");
                                break;
                            case "4":
                                @__w.Write("\r\n                                                            <td style=\"bo" +
                                        "rder: none;\"><img style=\"float: left;\" alt=\"\" src=\"");
                                @__w.Write(LS.General.PathPrefix());
                                @__w.Write("images/");
                                @__w.Write(this.data.Rows[i]["icon"]);
                                @__w.Write("\"/></td>\r\n                                                            <td style=\"bord" +
                                        "er: none;\"><a style=\"color: #000000; font-weight: bold;\" href=\"");
                                @__w.Write(LS.General.PathPrefix());
                                @__w.Write("helpdesk/Tickets.aspx?src=");
                                @__w.Write(this.data.Rows[i]["elementid"]);
                                @__w.Write("\">");
                                @__w.Write(LS.Tr.Do(this.data.Rows[i]["name"].ToString(), LS.Tr.TranslationEncoding.Html));
                                @__w.Write("</a></td>\r\n                                                           ");
                                break;
                            default:
                                @__w.Write("\r\n                                                            <td style=\"border: none;\">\r\n                                                                <img alt=\"\" src=\"");
                                @__w.Write(LS.General.PathPrefix());
                                @__w.Write("images/bar.png\"/>\r\n                                                            </td>\r\n                                                            <td style=\"border: none;\"><a style=\"color: ");
                                @__w.Write(HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Priority, LS.Enums.TranslationAttribute.ColorCode, this.data.Rows[i]["elementid"].ToString(), null)));
                                @__w.Write("; font-weight: bold;\" href=\"");
                                @__w.Write(LS.General.PathPrefix());
                                @__w.Write("helpdesk/Tickets.aspx?prio=");
                                @__w.Write(this.data.Rows[i]["elementid"]);
                                @__w.Write("\">");
                                @__w.Write(HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Priority, LS.Enums.TranslationAttribute.LocalName, this.data.Rows[i]["elementid"].ToString(), null)));
                                @__w.Write("</a></td>\r\n                                                            ");
                                break;
                        }
                        // Recorded after the first cell is written, so the month and total links
                        // below use the current element's id.
                        elementId = this.data.Rows[i]["elementid"].ToString();
                        @__w.Write("\r\n                                            </tr>\r\n                                        </table>\r\n                                    </td>\r\n                            ");
                    }
                    // Fills months that have no data row with zeros. Example: j = 1 and a row for
                    // month 3 give zeros for January and February, leaving j = 3.
                    while ((j < int.Parse(this.data.Rows[i]["month"].ToString()))) {
                        j = (j + 1);
                        @__w.Write("\r\n                                <td  class=\"monthamount\">0</td>\r\n                            ");
                    }
                    // The month link carries the month j, which at this point equals the row's
                    // month.
                    @__w.Write("\r\n                            <td class=\"monthamount\">\r\n                                <a href=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("helpdesk/Tickets.aspx?");
                    @__w.Write(this.elementtype);
                    @__w.Write("=");
                    @__w.Write(elementId);
                    @__w.Write("&year=");
                    @__w.Write(this.year);
                    @__w.Write("&month=");
                    @__w.Write(j);
                    @__w.Write("\">");
                    @__w.Write(this.data.Rows[i]["total"]);
                    @__w.Write("</a>\r\n                            </td>\r\n                            ");
                    // int.Parse throws if month or total is not integer text. Month must be 1 to
                    // 12, or the array index falls out of range.
                    monthTotals[(int.Parse(this.data.Rows[i]["month"].ToString()) - 1)] = (monthTotals[(int.Parse(this.data.Rows[i]["month"].ToString()) - 1)] + int.Parse(this.data.Rows[i]["total"].ToString()));
                    elementTotal = (elementTotal + int.Parse(this.data.Rows[i]["total"].ToString()));
                    // Advances past the month just written. There must be at most one row per
                    // element and month: for a second row with the same month the while loop
                    // writes nothing, and an extra cell follows in that row.
                    j = (j + 1);
                }
                // Closes the last element's row, which the loop above never closes. Here j is
                // incremented before the test, so j > Now.Month + 1 means the column just written
                // comes after the current month. With j = 10 in October of the current year, the
                // three columns get "0", "/" and "/", matching the padding loop above.
                for (; (j < 13); ) {
                    j = (j + 1);
                    @__w.Write("\r\n                            <td class=\"monthamount\">");
                    @__w1 = @__w;
                    if ((_isCurYear && (j > (System.DateTime.Now.Month + 1)))) {
                        cellText = "/";
                    }
                    else {
                        cellText = "0";
                    }
                    @__w1.Write(cellText);
                    @__w.Write("</td>\r\n                        ");
                }
                // elementId still holds the last element's id, so this total cell links to that
                // element.
                @__w.Write("\r\n                        <td class=\"monthamount\" style=\"border-left: 2px solid" +
                        " #B6B6B6;\">\r\n                            <a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("helpdesk/Tickets.aspx?");
                @__w.Write(this.elementtype);
                @__w.Write("=");
                @__w.Write(elementId);
                @__w.Write("&year=");
                @__w.Write(this.year);
                @__w.Write("\">");
                @__w.Write(elementTotal);
                @__w.Write("</a>\r\n                        </td>\r\n                        </tr>\r\n          " +
                        "              <tr style=\"font-weight: bold; border-top: 2px solid #B6B6B6;\">\r\n     " +
                        "                       <td>&nbsp;");
                @__w.Write(LS.Tr.Do("Total", LS.Tr.TranslationEncoding.Html));
                @__w.Write("</td>\r\n                            ");
                // The grand total adds all twelve month sums, including months that are later
                // shown as a slash.
                int total = 0;
                for (int i = 0; (i < 12); i = (i + 1)) {
                    total = (total + monthTotals[i]);
                    @__w.Write("\r\n                                <td class=\"monthamount\">\r\n                    " +
                            "                ");
                    // In the current year, months after the current one show a slash and no link.
                    if ((_isCurYear 
                                && ((i + 1) > System.DateTime.Now.Month))) {
                        @__w.Write("\r\n                                        /\r\n                         " +
                                "           ");
                    }
                    else {
                        @__w.Write("\r\n                                        <a href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("helpdesk/Tickets.aspx?year=");
                        @__w.Write(this.year);
                        @__w.Write("&month=");
                        @__w.Write((i + 1));
                        @__w.Write("\">");
                        @__w.Write(monthTotals[i].ToString());
                        @__w.Write("</a>\r\n                                    ");
                    }
                    @__w.Write("\r\n                                </td>\r\n                            ");
                }
                @__w.Write("\r\n                            <td class=\"monthamount\" style=\"border-left: 2px s" +
                        "olid #B6B6B6; font-weight: 800;\">\r\n                                <a href=\"");
                @__w.Write(LS.General.PathPrefix());
                // The year in this link comes from the year drop-down's selected value, while the
                // other links use the year field.
                @__w.Write("helpdesk/Tickets.aspx?all=1&year=");
                @__w.Write(this.monthwidgetyear.SelectedValue);
                @__w.Write("\">");
                @__w.Write(total);
                @__w.Write("</a>\r\n                            </td>\r\n                        </tr>\r\n     " +
                        "               </tbody>\r\n                </table>\r\n            </div>\r\n   " +
                        "     ");
            }
            @__w.Write("\r\n    </div>\r\n");
        }
        
        /// <summary>
        /// Sets the response encoding, turns off view state and event validation, and calls
        /// InitializeCulture before the form is built. The form becomes the page's only child,
        /// which __Render__control1 reads as Controls[0].
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.widgets_monthlytickets_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControlWidgetForm();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes a script that runs on load and sets the element with id WTitle plus TabControlID,
        /// in the top-level window, to the title. The script also toggles a highlight class on
        /// clicked grid rows, so at most one row of this grid is highlighted at a time. A style
        /// block follows, then the form.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(" +
                    "\'#WTitle");
            @__w.Write(this.TabControlID);
            @__w.Write("\', window.top.document).html(\"");
            @__w.Write(this.title);
            @__w.Write("\");\r\n    });\r\n    $(document).on(\'click\', \'#monthlytbl");
            @__w.Write(this.TabControlID);
            @__w.Write(" tbody tr\', function () {\r\n        if ($(this).hasClass(\'statebluebg\')) $(this).r" +
                    "emoveClass(\'statebluebg\');\r\n        else {\r\n            $(\'#monthlytbl");
            @__w.Write(this.TabControlID);
            @__w.Write(" tbody tr\').removeClass(\'statebluebg\');\r\n            $(this).addClass(\'statebluebg" +
                    "\');\r\n        }\r\n    });\r\n</script>\r\n<style type=\"text/css\">\r\n    #WidgetForm .confi" +
                    "gtable .monthamount \r\n    {\r\n        text-align: center;\r\n        font-weight: bold" +
                    ";   \r\n    }\r\n    .statebluebg \r\n    {\r\n        background-color: #ddeeff;   \r\n    }" +
                    "\r\n</style>\r\n");
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.widgets_monthlytickets_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 2131272463;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.HtmlControls;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    
    
    /// <summary>
    /// Page handler for the chassis overview widget. It has no code-behind base and does all its
    /// work in its render delegate. It declares both IRequiresSessionState and
    /// IReadOnlySessionState, which marks it as using session state with read-only access.
    /// </summary>
    public class widgets_chassisoverview_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Same one-time pattern as the monthly page, but here only the markup file is listed.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_chassisoverview_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/ChassisOverview.aspx";
            if ((global::ASP.widgets_chassisoverview_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/Widgets/ChassisOverview.aspx";
                global::ASP.widgets_chassisoverview_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.widgets_chassisoverview_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts Context.Profile to DefaultProfile; the cast throws if the configured profile is of
        /// another type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false turns off automatic wiring of handlers, such as Page_Load, by their
        /// names.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Typed access to the application instance; the cast throws if it is not global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.widgets_chassisoverview_aspx @__ctrl) {
            // No child controls are added, so the render delegate writes all output.
            @__ctrl.ContentType = "text/html";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            // The permission check runs before the query and before any markup is written.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.HelpDesk);
            // Each row is read through the columns image, chassis, chassistype and Total.
            DataTable data = DB.ExecuteObject("web50chassis", true);
            @__w.Write("\r\n<div class=\"dragbox-content\">\r\n    ");
            // With no rows, only the empty container div is written.
            if ((data.Rows.Count != 0)) {
                foreach (DataRow dr in data.Rows) {
                    @__w.Write("\r\n            <div style=\"float: left;padding-left:2px;padding-right:4px;\">\r\n            " +
                            "    <img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/");
                    @__w.Write(HttpUtility.HtmlEncode(dr["image"]));
                    @__w.Write("\" width=\"10\" height=\"10\" />\r\n                ");
                    // A case-insensitive match on the text "not scanned" yields a fixed link with
                    // chassis 0 and a fixed title, whatever the row's chassistype holds.
                    if ((dr["chassis"].ToString().ToLowerInvariant() == "not scanned")) {
                        @__w.Write("<a href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("Report/report.aspx?det=Web50GetChassis&amp;@chassis=0&amp;title=Compu" +
                                "ters with chassis not scanned\">Not scanned</a>");
                    }
                    else {
                        @__w.Write("<a href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("Report/report.aspx?det=Web50GetChassis&amp;@chassis=");
                        // The chassis type is HTML-encoded into the link's chassis parameter,
                        // while the title parameter takes the URL-encoded chassis name; for
                        // example, "Mini Tower" becomes "Mini+Tower".
                        @__w.Write(HttpUtility.HtmlEncode(dr["chassistype"]));
                        @__w.Write("&amp;title=Computers with chassis ");
                        @__w.Write(HttpUtility.UrlEncode(dr["chassis"].ToString()));
                        @__w.Write("\">");
                        // The link text is the HTML-encoded chassis name.
                        @__w.Write(HttpUtility.HtmlEncode(dr["chassis"]));
                        @__w.Write("</a>\r\n                ");
                    }
                    @__w.Write(": <b>");
                    // The row's count follows in bold, also HTML-encoded.
                    @__w.Write(HttpUtility.HtmlEncode(dr["Total"]));
                    @__w.Write("</b>\r\n            </div>\r\n        ");
                }
            }
            @__w.Write("\r\n</div>");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.widgets_chassisoverview_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1225848638;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
