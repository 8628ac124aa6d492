/*
 * Builds and renders an RSS feed widget page: a hidden edit form with a feed URL box, an item
 * count list, a refresh interval box, a layout list and a save button, followed by styles and a
 * jQuery script that loads and shows the feed. FrameworkInitialize calls __BuildControlTree, which
 * creates the form through one builder per control and attaches two render delegates. The
 * delegates write literal markup around the child controls, which they look up by index, so the
 * order in which children are added must match the order in which they are rendered. Every id and
 * function name the script uses ends in TabControlID, so each widget's script works only on its
 * own elements. The server-side Layout value decides which JavaScript loop body is written into
 * the page, and so how each feed item is drawn in the browser.
 */
namespace ASP {
    
    
    /// <summary>
    /// Page handler built on Controls_RssReader. The builders below store each control into base
    /// members (FeedUrl, FeedCount, refresh, layout, save, WidgetForm), and rendering reads
    /// TabControlID, MyCount, Layout and State from the base.
    /// </summary>
    public class widgets_rss_aspx : global::Controls_RssReader, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by every instance. The first constructor sets it after it fills
        /// __fileDependencies, so later instances skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the value returned by GetWrappedFileDependencies for the page and its code file.
        /// The constructor sets it once, and FrameworkInitialize passes it to
        /// AddWrappedFileDependencies on every request.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_rss_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/RSS.aspx";
            if ((ASP.widgets_rss_aspx.@__initialized == false)) {
                // Two entries: the markup file and its code-behind file. If either path is
                // renamed, the matching entry here has to change with it.
                dependencies = new string[2];
                dependencies[0] = "~/Widgets/RSS.aspx";
                dependencies[1] = "~/Widgets/RSS.aspx.cs";
                ASP.widgets_rss_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.widgets_rss_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlFeedUrl() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.FeedUrl = @__ctrl;
            // The skin is applied before ID, MaxLength and style are set, so those assignments
            // override whatever the skin supplies.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "FeedUrl";
            // The browser accepts at most 1024 characters. The width is written as a raw style
            // attribute rather than through a typed property.
            @__ctrl.MaxLength = 1024;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width:100%;");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control3() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control4() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "2";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control5() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "3";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control6() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "4";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control7() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "5";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control8() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "6";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control9() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "7";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control10() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "8";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control11() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "9";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control12() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "10";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control13() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "11";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control14() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "12";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control15() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "13";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control16() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "14";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control17() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "15";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control18() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "16";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control19() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "17";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control20() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "18";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control21() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "19";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ListItem @__BuildControl__control22() {
            System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ListItem();
            @__ctrl.Text = "20";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control2(System.Web.UI.WebControls.ListItemCollection @__ctrl) {
            System.Web.UI.WebControls.ListItem @__ctrl3 = this.@__BuildControl__control3();
            @__ctrl.Add(@__ctrl3);
            System.Web.UI.WebControls.ListItem @__ctrl4 = this.@__BuildControl__control4();
            @__ctrl.Add(@__ctrl4);
            System.Web.UI.WebControls.ListItem @__ctrl5 = this.@__BuildControl__control5();
            @__ctrl.Add(@__ctrl5);
            System.Web.UI.WebControls.ListItem @__ctrl6 = this.@__BuildControl__control6();
            @__ctrl.Add(@__ctrl6);
            System.Web.UI.WebControls.ListItem @__ctrl7 = this.@__BuildControl__control7();
            @__ctrl.Add(@__ctrl7);
            System.Web.UI.WebControls.ListItem @__ctrl8 = this.@__BuildControl__control8();
            @__ctrl.Add(@__ctrl8);
            System.Web.UI.WebControls.ListItem @__ctrl9 = this.@__BuildControl__control9();
            @__ctrl.Add(@__ctrl9);
            System.Web.UI.WebControls.ListItem @__ctrl10 = this.@__BuildControl__control10();
            @__ctrl.Add(@__ctrl10);
            System.Web.UI.WebControls.ListItem @__ctrl11 = this.@__BuildControl__control11();
            @__ctrl.Add(@__ctrl11);
            System.Web.UI.WebControls.ListItem @__ctrl12 = this.@__BuildControl__control12();
            @__ctrl.Add(@__ctrl12);
            System.Web.UI.WebControls.ListItem @__ctrl13 = this.@__BuildControl__control13();
            @__ctrl.Add(@__ctrl13);
            System.Web.UI.WebControls.ListItem @__ctrl14 = this.@__BuildControl__control14();
            @__ctrl.Add(@__ctrl14);
            System.Web.UI.WebControls.ListItem @__ctrl15 = this.@__BuildControl__control15();
            @__ctrl.Add(@__ctrl15);
            System.Web.UI.WebControls.ListItem @__ctrl16 = this.@__BuildControl__control16();
            @__ctrl.Add(@__ctrl16);
            System.Web.UI.WebControls.ListItem @__ctrl17 = this.@__BuildControl__control17();
            @__ctrl.Add(@__ctrl17);
            System.Web.UI.WebControls.ListItem @__ctrl18 = this.@__BuildControl__control18();
            @__ctrl.Add(@__ctrl18);
            System.Web.UI.WebControls.ListItem @__ctrl19 = this.@__BuildControl__control19();
            @__ctrl.Add(@__ctrl19);
            System.Web.UI.WebControls.ListItem @__ctrl20 = this.@__BuildControl__control20();
            @__ctrl.Add(@__ctrl20);
            System.Web.UI.WebControls.ListItem @__ctrl21 = this.@__BuildControl__control21();
            @__ctrl.Add(@__ctrl21);
            System.Web.UI.WebControls.ListItem @__ctrl22 = this.@__BuildControl__control22();
            @__ctrl.Add(@__ctrl22);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlFeedCount() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.DropDownList)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.DropDownList();
            }
            this.FeedCount = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "FeedCount";
            this.@__BuildControl__control2(@__ctrl.Items);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlrefresh() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.refresh = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "refresh";
            @__ctrl.CssClass = "number required";
            @__ctrl.MaxLength = 1024;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 25px;");
            @__ctrl.ViewStateMode = System.Web.UI.ViewStateMode.Disabled;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.DropDownList @__BuildControllayout() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.DropDownList)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.DropDownList();
            }
            this.layout = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "layout";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlsave() {
            System.Web.UI.WebControls.Button @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.Button)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.save = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "widgetssavebutton";
            @__ctrl.ID = "save";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlWidgetForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.WidgetForm = @__ctrl;
            @__ctrl.ID = "WidgetForm";
            @__ctrl.Target = "frmwidget";
            // Children are added as FeedUrl, FeedCount, refresh, layout, save, which makes them
            // Controls[0] to Controls[4] in __RenderWidgetForm. Changing this order moves controls
            // into the wrong table cells.
            System.Web.UI.WebControls.TextBox @__ctrl1 = this.@__BuildControlFeedUrl();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            System.Web.UI.WebControls.DropDownList @__ctrl2 = this.@__BuildControlFeedCount();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            System.Web.UI.WebControls.TextBox @__ctrl27 = this.@__BuildControlrefresh();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl27);
            System.Web.UI.WebControls.DropDownList @__ctrl28 = this.@__BuildControllayout();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl28);
            System.Web.UI.WebControls.Button @__ctrl29 = this.@__BuildControlsave();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl29);
            // From here on the form draws its contents through __RenderWidgetForm instead of
            // rendering its children one after another.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderWidgetForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the edit panel as a table hidden with display:none, placing each child control by
        /// index next to a label produced by LS.Tr.Do. It then writes an empty div with the id
        /// RSSfeed plus TabControlID, which the script fills. For example, a TabControlID of "7"
        /// gives "RSSfeed7".
        /// </summary>
        private void @__RenderWidgetForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<div class=\"dragbox-content\">\r\n    <div class=\"editpanel\" style=\"display: none\"><table b" +
                    "order=\"0\" cellspacing=\"2\" cellpadding=\"2\" width=\"100%\">\r\n  <tr>\r\n    <td width=\"7" +
                    "0\">");
            @__w.Write(LS.Tr.Do("Url", ((LS.Tr.TranslationEncoding)(1))));
            @__w.Write(":</td>\r\n    <td>");
            // Index 0 is the feed URL text box.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("</td>\r\n  </tr>\r\n  <tr>\r\n    <td>");
            @__w.Write(LS.Tr.Do("Show", ((LS.Tr.TranslationEncoding)(1))));
            @__w.Write(":</td>\r\n    <td>");
            // Index 1 is the item count drop-down.
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("</td>\r\n    <td></td>\r\n  </tr>\r\n  <tr>\r\n      <td>");
            @__w.Write(LS.Tr.Do("Refresh", ((LS.Tr.TranslationEncoding)(1))));
            @__w.Write(":</td>\r\n      <td>");
            // Index 2 is the refresh box. The LS.Tr.Do string for "seconds" follows it, matching
            // how the script multiplies the value by 1000.
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write(" ");
            @__w.Write(LS.Tr.Do("seconds", ((LS.Tr.TranslationEncoding)(1))));
            @__w.Write("</td>\r\n      <td></td>\r\n  </tr>\r\n  <tr>\r\n    <td>");
            @__w.Write(LS.Tr.Do("Layout", ((LS.Tr.TranslationEncoding)(1))));
            @__w.Write(":</td>\r\n    <td> ");
            // Index 3 is the layout drop-down.
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("</td>\r\n        <td></td>\r\n  </tr>\r\n  <tr>\r\n    <td>&nbsp;</td>\r\n    <td>");
            // Index 4 is the save button, in a row whose label cell holds only a non-breaking
            // space.
            parameterContainer.Controls[4].RenderControl(@__w);
            @__w.Write("</td>\r\n    <td></td>\r\n  </tr>\r\n    </table>\r\n\r\n     \r\n    </div>\r\n    <div id" +
                    "=\"RSSfeed");
            // The script reaches this div both directly by id and through .prev() to find the edit
            // panel's refresh box, so the div must stay right after the edit panel.
            @__w.Write(this.TabControlID);
            @__w.Write("\">\r\n    </div>\r\n</div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.widgets_rss_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControlWidgetForm();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes no-cache headers, then the form, then the style block and the script.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            // The page's only child is the form added in __BuildControlTree.
            parameterContainer.Controls[0].RenderControl(@__w);
            // Feed tables use a fixed layout with ellipsis so long titles and text are cut off
            // instead of widening the widget. The search button rule that follows is keyed by
            // TabControlID.
            @__w.Write("\r\n<style type=\"text/css\">\r\n    \r\n  .secrsstable td{  \r\n    overflow: hid" +
                    "den;\r\n    padding: 2px 5px;\r\n    text-overflow: ellipsis;\r\n  \r\n    }\r\n    .secrss" +
                    "table{\r\n    table-layout:fixed;\r\n\tborder-collapse: collapse;\r\n\tfont-size:14px;line-" +
                    "height:16px;\r\n    }\r\n        .secrsstable table{\r\n            table-layout:fixe" +
                    "d;\r\n            width: 100%;\r\n    }\r\n    \r\n    .secfeeddate {\r\n        color: g" +
                    "rey;\r\n        font-size: 10px;\r\n        float: right;\r\n    }\r\n\r\n\r\n#searchfeed");
            @__w.Write(this.TabControlID);
            @__w.Write(" {\r\n    background: url(\"");
            // The value of LS.General.PathPrefix is put in front of the relative image path, and
            // also in front of every page URL the script calls below.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/search.png\") no-repeat scroll 0px 3px #F5F5F5;\r\n    border-color: #CCCCCC #" +
                    "CCCCCC #BBBBBB;\r\n    border-radius: 4px 4px 4px 4px;\r\n    border-style: solid;\r\n    " +
                    "border-width: 1px;\r\n    box-shadow: 0 1px 0 rgba(255, 255, 255, 0.2) inset, 0 1px 2" +
                    "px rgba(0, 0, 0, 0.05);\r\n    color: #0084B4;\r\n    cursor: pointer;\r\n    display: " +
                    "inline-block;\r\n    font-size: 12px;\r\n    line-height: 14px;\r\n    margin-bottom" +
                    ": 0;\r\n    outline: medium none !important;\r\n    padding: 4px 8px 4px 20px;\r\n    posit" +
                    "ion: relative;\r\n    text-align: center;\r\n    text-shadow: 0 1px 1px rgba(255, 255," +
                    " 255, 0.75);\r\n    vertical-align: middle;\r\n}\r\n#searchfeed");
            @__w.Write(this.TabControlID);
            @__w.Write(":hover {\r\n\r\n    color: black;\r\n    text-decoration: none;\r\n}\r\n    \r\n</style>\r\n" +
                    "\r\n  <script type=\"text/javascript\">      \r\n\r\n   $(document).ready(function () {" +
                    "\r\n      Getdata");
            // On document ready the script loads the feed once right away, then sets up periodic
            // reloads.
            @__w.Write(this.TabControlID);
            // The refresh value in seconds is turned into milliseconds and raised to at least
            // 1000. For example, "30" becomes 30000, while an empty box or "0" gives 0 and is
            // raised to 1000.
            @__w.Write("();\r\n\r\n      var refresh = $(\"#RSSfeed");
            @__w.Write(this.TabControlID);
            @__w.Write("\").prev().find(\"#refresh\").val() * 1000;\r\n       if(refresh < 1000) refr" +
                    "esh = 1000;//min 1 sec\r\n        clearInterval(window.WidgetIntervals[\"");
            // Any interval already stored under this TabControlID in window.WidgetIntervals is
            // cleared before a new one is stored, so rendering the widget again does not stack
            // reload timers.
            @__w.Write(this.TabControlID);
            @__w.Write("\"]);\r\n        window.WidgetIntervals[\"");
            @__w.Write(this.TabControlID);
            @__w.Write("\"] = setInterval(Getdata");
            @__w.Write(this.TabControlID);
            @__w.Write(", refresh);\r\n      \r\n\r\n\r\n      //SEARCHFEED\r\n      //https://ajax.googleapis.co" +
                    "m/ajax/services/feed/find?v=1.0&q=TEST\r\n      $(\"#searchfeed");
            @__w.Write(this.TabControlID);
            // Removing click handlers before binding one keeps repeated renders from firing the
            // search dialog more than once per click.
            @__w.Write("\").off(\"click\");\r\n      $(\"#searchfeed");
            @__w.Write(this.TabControlID);
            @__w.Write("\").on(\"click\", function(event) {\r\n            event.preventDefault();\r\n          v" +
                    "ar s = $.trim($(\"#drbox");
            @__w.Write(this.TabControlID);
            @__w.Write(" #FeedUrl\").val());\r\n          //trim if nes\r\n\r\n\r\n          if(s.indexOf(\"http" +
                    "://\") != -1) s = \"\";\r\n          s = encodeURI(s);\r\n\r\n          StandardDialog(\"");
            @__w.Write(LS.General.PathPrefix());
            // The dialog callback parses the returned JSON. When Error is falsy, it takes
            // AddedRows[0][0] as the chosen feed URL, writes it into this widget's URL box, and
            // clicks this widget's save button.
            @__w.Write("Widgets/RSS_search.aspx?s=\"+s, \"Select RSS feed\", function(data) {\r\n              \r" +
                    "\n            var json = $.parseJSON(data);\r\n              \r\n            if(!json" +
                    ".Error) {\r\n                  var feed = json.AddedRows[0][0];\r\n\r\n                 " +
                    " $(\"#drbox");
            @__w.Write(this.TabControlID);
            @__w.Write(" #FeedUrl\").val(feed);\r\n                $(\"#drbox");
            @__w.Write(this.TabControlID);
            @__w.Write(" .widgetssavebutton\").trigger(\"click\");\r\n              }\r\n          });\r\n   " +
                    "   });\r\n  });\r\n\r\n   function Getdata");
            @__w.Write(this.TabControlID);
            // Turning off jQuery's cache makes each GET carry a timestamp parameter, so every
            // interval tick fetches fresh data.
            @__w.Write("() {\r\n       $.ajaxSetup({ cache: false });\r\n       $.get(\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Widgets/widgetactions.aspx?action=readRSSFeed&url=");
            // The feed URL comes from the "feedurl" element of State. It is HTML-encoded by the
            // server while the page is rendered, not when the request is sent.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.State.Element("feedurl").Value));
            // The response is read as JSON with Items, Error, Emsg and Title. The div is cleared
            // before any branch, so an error or empty result replaces the previous list.
            @__w.Write("\",\r\n           function(data) {\r\n               var feed = JSON.parse(data);\r\n  " +
                    "             var feedLength = feed.Items.length;\r\n               $(\"#RSSfeed");
            @__w.Write(this.TabControlID);
            @__w.Write("\").empty();\r\n               if (feed.Error) {\r\n                    $(\"#RSSfeed");
            @__w.Write(this.TabControlID);
            // On Error the server message Emsg is shown with a fixed list of possible network
            // causes.
            @__w.Write("\")\r\n                        .append(\r\n                            \'<span class=\"r" +
                    "red\">\'+feed.Emsg+\'<br/><br/>The error may be caused by one of the following:<br/" +
                    ">- No Internet access.<br/>- Internet access through a proxy server.<br/>- TLS 1.2" +
                    " not enabled.</span>\');\r\n               }\r\n               else if (feedLength == 0" +
                    ") {\r\n                   $(\"#RSSfeed");
            @__w.Write(this.TabControlID);
            @__w.Write("\")\r\n                       .append(\r\n                           \'<span class" +
                    "=\"rred\">");
            // The translated text is passed through JavaScriptStringEncode because it lands inside
            // a single-quoted JavaScript string literal.
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(LS.Tr.Do("There was an error loading this feed", ((LS.Tr.TranslationEncoding)(1)))));
            @__w.Write(".</span>\');\r\n               } \r\n               else {\r\n                   if (fee" +
                    "dLength > ");
            // MyCount is written into the script as a literal cap. For example, with 25 items and
            // MyCount 10, only 10 rows are built and the title shows "(10)".
            @__w.Write(this.MyCount);
            @__w.Write(") {\r\n                       feedLength = ");
            @__w.Write(this.MyCount);
            @__w.Write(";\r\n                   }\r\n                   var widgetTitle = htmlDecode(feed.Ti" +
                    "tle);\r\n                   $(\'#WTitle");
            // The feed title is HTML-decoded and set with .text(), followed by the number of rows
            // shown.
            @__w.Write(this.TabControlID);
            // Each item's Title and Url go through escapeHtml before being concatenated into the
            // table markup.
            @__w.Write("\').text(\" \" + widgetTitle + \" (\" + feedLength + \")\");\r\n\r\n                   var " +
                    "html = \"<table class=\'secrsstable\' border=\'0\' cellspacing=\'0\' cellpadding=\'2\' width" +
                    "=\'100%\'>\";\r\n                   for (var i = 0; i < feedLength; i++) {\r\n                " +
                    "       var entry = feed.Items[i];\r\n                       var title = escapeHtml(en" +
                    "try.Title);\r\n                       var link = escapeHtml(entry.Url);\r\n\r\n             " +
                    "          ");
            // Layout is compared on the server, so only one loop body reaches the browser. If
            // Layout is none of "1" to "5", the loop body is empty and an empty table is shown.
            if ((this.Layout == "1")) {
                // Layout "1": the description is parsed in a detached div and only its plain text
                // is kept. Each row shows a bullet image, the linked title, and the text below it,
                // with the text also used as the tooltip.
                @__w.Write("\r\n                       //STRIP HTML + ADDS (keep only text)\r\n                   " +
                        "    var divv = document.createElement(\"div\");\r\n                       div" +
                        "v.innerHTML = entry.Description;\r\n                       var text = escapeHtml" +
                        "(divv.textContent || divv.innerText || \"\");\r\n\r\n                       //continue" +
                        "\r\n                       html += \"<tr class=\'stippel\'>\";\r\n                       htm" +
                        "l +=\r\n                           \"<td width=\'7\' valign=\'top\'><img src=\'");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/show.gif\' width=\'7\' height=\'7\' vspace=\'2\' /></td>\";\r\n                " +
                        "       html += \"<td><a target=\'_blank\' href=\'\" +\r\n                          " +
                        " link +\r\n                           \"\' title=\'\" +\r\n                           text +\r\n      " +
                        "                     \"\'>\" +\r\n                           title +\r\n                           \"<" +
                        "/a><br /><div title=\'\" +\r\n                           text +\r\n                           \"" +
                        "\'>\" +\r\n                           text +\r\n                           \"</div></td>\";\r\n  " +
                        "                     html += \"</tr>\";\r\n                    \r\n                      \r\n" +
                        "                       ");
            }
            else {
                if ((this.Layout == "2")) {
                    // Layout "2": each row shows only the linked title, and the stripped
                    // description text appears as the link's tooltip.
                    @__w.Write(" //TITLES ONLY\r\n                       //STRIP HTML\r\n                       divv = d" +
                            "ocument.createElement(\"div\");\r\n                       divv.innerHTML = ent" +
                            "ry.Description;\r\n                       var text = escapeHtml(divv.textCont" +
                            "ent || divv.innerText || \"\");\r\n                       //continue\r\n             " +
                            "          html += \"<tr class=\'stippel\'>\";\r\n                       html +=\r\n     " +
                            "                      \"<td width=\'7\' valign=\'top\'><img src=\'");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/show.gif\' width=\'7\' height=\'7\' vspace=\'2\' /></td>\";\r\n               " +
                            "        html += \"<td><a target=\'_blank\' href=\'\" + link + \"\' title=\'\" + text " +
                            "+ \"\'>\" + title + \"</a></td>\";\r\n                       html += \"</tr>\";\r\n   " +
                            "                    ");
                }
                else {
                    if ((this.Layout == "3")) {
                        // Layout "3": each row shows the linked title, the stripped description
                        // text, and the item's PublishDate floated right in the secfeeddate style.
                        @__w.Write(" //FULL HTML\r\n                       var divv = document.createElement(\"" +
                                "div\");\r\n                       divv.innerHTML = entry.Description;\r\n" +
                                "                       var text = escapeHtml(divv.textContent || divv" +
                                ".innerText || \"\");\r\n                       html += \"<tr class=\'stippel\'>" +
                                "\";\r\n                       html +=\r\n                           \"<td width=\'" +
                                "7\' valign=\'top\'><img src=\'");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/show.gif\' width=\'7\' height=\'7\' vspace=\'2\' /></td>\";\r\n              " +
                                "         html += \"<td><a target=\'_blank\' href=\'\" +\r\n                " +
                                "           link +\r\n                           \"\'>\" +\r\n                           title +\r" +
                                "\n                           \"</a><div title=\'\" +\r\n                           " +
                                "text +\r\n                           \"\'> \" +\r\n                           text +\r\n       " +
                                "                    \"</div><span class=\'secfeeddate\'>\" +\r\n                    " +
                                "       entry.PublishDate +\r\n                           \"</span></td>" +
                                "\";\r\n                       html += \"</tr>\";\t\r\n             \r\n                       ");
                    }
                    else {
                        if ((this.Layout == "4")) {
                            // Layout "4": each row shows only the first img found in the
                            // description, centered and spanning both columns, or a "No image
                            // found..." row when there is none.
                            @__w.Write(" //First image only\r\n                               //STRIP HTML" +
                                    "\r\n                               divv = document.createElement(" +
                                    "\"div\");\r\n                               divv.innerHTML = entry.Desc" +
                                    "ription;\r\n                               var imm = $(divv).find(\"" +
                                    "img:first\");\r\n                               //continue?\r\n             " +
                                    "                  if (imm.length == 1) {\r\n                           " +
                                    "        html += \"<tr>\";\r\n                                   html +" +
                                    "= \"<td colspan=\'2\' style=\'text-align:center;\'><img src=\'\" +\r\n          " +
                                    "                             imm.attr(\"src\") +\r\n                   " +
                                    "                \"\' /></td>\";\r\n                                   html" +
                                    " += \"</tr>\";\r\n                               } \r\n                      " +
                                    "         else {\r\n                                   //NO IMAGE FOUND" +
                                    "\r\n                                   html += \"<tr class=\'stippel\'>\";\r" +
                                    "\n                                   html += \"<td colspan=\'2\'><spa" +
                                    "n class=\'error\'>No image found...</span></td>\";\r\n                        " +
                                    "           html += \"</tr>\";\r\n                               }\r\n           " +
                                    "            ");
                        }
                        else {
                            if ((this.Layout == "5")) {
                                // Layout "5": each row shows the description inserted as HTML with
                                // no title or date, and its plain text as the tooltip.
                                @__w.Write(" //FULL HTML no titles and date\r\n                       var divv" +
                                        " = document.createElement(\"div\");\r\n                       div" +
                                        "v.innerHTML = entry.Description;\r\n                       var te" +
                                        "xt = escapeHtml(divv.textContent || divv.innerText || \"\");\r\n    " +
                                        "                   html += \"<tr class=\'stippel\'>\";\r\n                  " +
                                        "     html += \"<td colspan=\'2\'><div title=\'\" + text + \"\'> \" + entry.Des" +
                                        "cription + \"</div></td>\";\r\n                       html += \"</t" +
                                        "r>\";\t\r\n             \r\n                       ");
                            }
                        }
                    }
                }
            }
            // Closes the loop and the table, then replaces the RSSfeed div's contents with the
            // built markup in one step.
            @__w.Write("\r\n                   }\r\n                   html += \"</table>\";\r\n                   " +
                    "$(\"#RSSfeed");
            @__w.Write(this.TabControlID);
            @__w.Write("\").html(html);\r\n               }\r\n           });\r\n   }\r\n  </script>  \r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.widgets_rss_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1720137622;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
