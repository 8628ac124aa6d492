/*
 * Serves a dashboard widget that shows scanned virtualisation pools as a collapsible tree, with a
 * settings panel above it. The constructor records, once per type, the two files the page depends
 * on, and FrameworkInitialize uses that list when it builds the control tree. The tree is the
 * page, one form with a single save button, and a render delegate on both the page and the form.
 * Rendering first sends no-cache headers and a script that wires collapse, expand and checkbox
 * handlers to ids that end in TabControlID. It then writes the settings panel and the tree from
 * the inherited Pools, HostsWithNoPool, Show*, DefaultExpanded and Height members. The render code
 * finds the form and the button by child index, so the order in which they are added matters.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// widgets_citrixoverview_aspx type.
    /// </summary>
    /// <remarks>
    /// This type was generated from a source file ~/Widgets/CitrixOverview.aspx.
    /// </remarks>
    public class widgets_citrixoverview_aspx : Widgets_CitrixOverview, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of the page type. It starts false and is set once the first
        /// constructor has stored the dependency list, so later instances skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built in the constructor. FrameworkInitialize passes
        /// it to AddWrappedFileDependencies for every instance, so it must be set before any
        /// instance is initialised.
        /// </summary>
        private static object @__fileDependencies;

/// <summary>
/// Initializes a new instance of the <see cref="widgets_citrixoverview_aspx"/> class.
/// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_citrixoverview_aspx() {
            // Set first in each instance so that relative paths resolved later for this page are
            // based on the widget's own folder.
            base.AppRelativeVirtualPath = "~/Widgets/CitrixOverview.aspx";
            // Only the first instance builds the dependency list; every later one reuses the
            // static value.
            if ((global::ASP.widgets_citrixoverview_aspx.@__initialized == false)) {
                string[] dependencies;
                // The list has exactly two entries, the markup file and its code file, so the page
                // is treated as stale when either of them changes.
                dependencies = new string[2];
                dependencies[0] = "~/Widgets/CitrixOverview.aspx";
                dependencies[1] = "~/Widgets/CitrixOverview.aspx.cs";
                // GetWrappedFileDependencies turns the virtual paths into the opaque object that
                // AddWrappedFileDependencies expects. It is stored statically so the conversion
                // happens only once.
                global::ASP.widgets_citrixoverview_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the list is stored, so an instance that sees true can rely on the
                // stored list.
                global::ASP.widgets_citrixoverview_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Creates and configures the form's only child, the save button. __BuildControlWidgetForm
        /// calls it and adds the button to the form at child index 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button @__BuildControlsave() {
            global::System.Web.UI.WebControls.Button @__ctrl;
// The condition is the constant false, so the activator branch never runs and a plain new Button
// is always created.
@__ctrl = false /* Mono has no HttpRuntime.WebObjectActivator */ ? (global::System.Web.UI.WebControls.Button)global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Button)) : new global::System.Web.UI.WebControls.Button();

#line 166 "Widgets/CitrixOverview.aspx"
// The button goes into the page's save member before it is configured. Any code that reads save
// gets this same object, which the builder then finishes setting up and returns.
this.save = @__ctrl;

#line default
#line hidden

#line 166 "Widgets/CitrixOverview.aspx"
// The stylesheet skin is applied before the explicit CssClass, ID and Text below, so those
// assignments override whatever the skin sets for the same properties.
__ctrl.ApplyStyleSheetSkin(this);

#line default
#line hidden
            
            #line 166 "Widgets/CitrixOverview.aspx"
            // Styling class for the button. The widget's stylesheets can target it because the
            // render code writes no inline style for it.
            __ctrl.CssClass = "widgetssavebutton";
            
            #line default
            #line hidden
            
            #line 167 "Widgets/CitrixOverview.aspx"
            // The server ID of the button inside the form. Code-behind and postback handling find
            // the control by this name.
            __ctrl.ID = "save";
            
            #line default
            #line hidden
            
            #line 168 "Widgets/CitrixOverview.aspx"
            // Rendered as the button's caption, which is the value of its submit input.
            __ctrl.Text = "Save Settings";
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the widget's server form, puts the save button inside it, and swaps the form's
        /// normal child rendering for __RenderWidgetForm. The page builder adds the returned form
        /// as the page's first child.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlWidgetForm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
@__ctrl = false /* Mono has no HttpRuntime.WebObjectActivator */ ? (global::System.Web.UI.HtmlControls.HtmlForm)global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm)) : new global::System.Web.UI.HtmlControls.HtmlForm();

#line 162 "Widgets/CitrixOverview.aspx"
// Kept in the WidgetForm member, so code outside this builder can reach the form by name.
this.WidgetForm = @__ctrl;

#line default
#line hidden
            
            #line 163 "Widgets/CitrixOverview.aspx"
            __ctrl.ID = "WidgetForm";
            
            #line default
            #line hidden
            
            #line 163 "Widgets/CitrixOverview.aspx"
            // Submissions go to a window or frame named frmwidget instead of replacing the
            // dashboard page.
            __ctrl.Target = "frmwidget";
            
            #line default
            #line hidden
            
            #line 166 "Widgets/CitrixOverview.aspx"
            // The button is built before it is attached, so that its skin and properties are
            // already set when it joins the form.
            System.Web.UI.WebControls.Button @__ctrl1 = this.__BuildControlsave();
            
            #line default
            #line hidden
            
            #line 166 "Widgets/CitrixOverview.aspx"
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            
            #line default
            #line hidden
            
            #line 166 "Widgets/CitrixOverview.aspx"
            // This is the only child added to the form, so it sits at index 0. __RenderWidgetForm
            // renders parameterContainer.Controls[0] and relies on that position; adding a child
            // before it would put a different control in the panel.
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 167 "Widgets/CitrixOverview.aspx"
            // With a render delegate set, the form writes its own tag and then calls
            // __RenderWidgetForm with itself as parameterContainer, instead of rendering its
            // children directly. The button appears only where the delegate renders it.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderWidgetForm));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes everything inside the form tag: the hidden settings panel with its save button,
        /// then the resource tree or a message in its place. All state comes from inherited
        /// members, and __w is the writer the form passes in.
        /// </summary>
        private void __RenderWidgetForm(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {

#line 170 "Widgets/CitrixOverview.aspx"
    
#line default
#line hidden

            // The settings panel starts hidden. Its id, like every id below, ends in TabControlID
            // so that several copies of the widget on one page keep their elements apart.
            __w.Write("\r\n        <div class=\"editpanel\" style=\"display: none;padding:4px;\" id=\"citrixEditPanel");

#line 173 "Widgets/CitrixOverview.aspx"
 __w.Write(TabControlID);

#line default
#line hidden

            // Each checkbox has a fixed name, so the posted field names are the same for every
            // copy of the widget. Only the id carries the TabControlID suffix, and the label's for
            // attribute uses that id.
            __w.Write("\">\r\n            <table width=\"100%\" style=\"margin-left: -3px;\">\r\n                <tr>\r\n                    <td width=\"30\"><input type=\"checkbox\" name=\"showhosts\" ");

#line 176 "Widgets/CitrixOverview.aspx"
 // Reflects the saved Showhosts setting in the checkbox's initial state.
 if (Showhosts) { __w.Write("checked=\"checked\""); }

#line default
#line hidden

            __w.Write(" id=\"showhosts");

#line 176 "Widgets/CitrixOverview.aspx"
                                                                                                  __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\"/></td>\r\n                    <td><label for=\"showhosts");

#line 177 "Widgets/CitrixOverview.aspx"
                                        __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\"><img alt=\"\" src=\"");

#line 177 "Widgets/CitrixOverview.aspx"
                                                                                       // PathPrefix is written before every image and link
                                                                                       // path, so the paths work from wherever the widget
                                                                                       // is mounted.
                                                                                       __w.Write(LS.General.PathPrefix());

#line default
#line hidden

            __w.Write("images/XenServer_Host16.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Show hosts</label></td>\r\n                </tr>\r\n                <tr>\r\n                    <td width=\"30\"><input type=\"checkbox\" name=\"showguests\" ");

#line 180 "Widgets/CitrixOverview.aspx"
 // Guests show as checked only when both flags are true. With Showhosts false and Showguests true
 // the box renders unchecked and, from the test below, disabled. This matches what the showhosts
 // change handler in the script does in the browser.
 if (Showhosts && Showguests) { __w.Write("checked=\"checked\""); }

#line default
#line hidden

            __w.Write(" id=\"showguests");

#line 180 "Widgets/CitrixOverview.aspx"
                                                                                                                     __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\" ");

#line 180 "Widgets/CitrixOverview.aspx"
                                                                                                                                             // A disabled checkbox is left out when the browser
                                                                                                                                             // submits the form, so with hosts hidden the server
                                                                                                                                             // receives no showguests field.
                                                                                                                                             if (!Showhosts) { __w.Write("disabled=\"disabled\""); }

#line default
#line hidden

            __w.Write("/></td>\r\n                    <td><label for=\"showguests");

#line 181 "Widgets/CitrixOverview.aspx"
                                         __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\"><img alt=\"\" src=\"");

#line 181 "Widgets/CitrixOverview.aspx"
                                                                                        __w.Write(LS.General.PathPrefix());

#line default
#line hidden

            __w.Write("images/XENServer_Guest16.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Show guests</label></td>\r\n                </tr>\r\n                <tr>\r\n                    <td width=\"30\"><input type=\"checkbox\" name=\"shownetworks\" ");

#line 184 "Widgets/CitrixOverview.aspx"
 if (Shownetworks) { __w.Write("checked=\"checked\""); }

#line default
#line hidden

            __w.Write(" id=\"shownetworks");

#line 184 "Widgets/CitrixOverview.aspx"
                                                                                                                   __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\"/></td>\r\n                    <td><label for=\"shownetworks");

#line 185 "Widgets/CitrixOverview.aspx"
                                           __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\"><img alt=\"\" src=\"");

#line 185 "Widgets/CitrixOverview.aspx"
                                                                                          __w.Write(LS.General.PathPrefix());

#line default
#line hidden

            __w.Write("images/CitrixNetwork16.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Show networks</label></td>\r\n                </tr>\r\n                <tr>\r\n                    <td width=\"30\"><input type=\"checkbox\" name=\"showstorages\" ");

#line 188 "Widgets/CitrixOverview.aspx"
 if (Showstorages) { __w.Write("checked=\"checked\""); }

#line default
#line hidden

            __w.Write(" id=\"showstorages");

#line 188 "Widgets/CitrixOverview.aspx"
                                                                                                                     __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\"/></td>\r\n                    <td><label for=\"showstorages");

#line 189 "Widgets/CitrixOverview.aspx"
                                         __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\"><img alt=\"\" src=\"");

#line 189 "Widgets/CitrixOverview.aspx"
                                                                                        __w.Write(LS.General.PathPrefix());

#line default
#line hidden

            __w.Write("images/diskpartition.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Show storages</label></td>\r\n                </tr>\r\n                <tr>\r\n                    <td width=\"30\"><input type=\"checkbox\" name=\"showvdi\" ");

#line 192 "Widgets/CitrixOverview.aspx"
 if (Showvdi) { __w.Write("checked=\"checked\""); }

#line default
#line hidden

            __w.Write(" id=\"showvdi");

#line 192 "Widgets/CitrixOverview.aspx"
                                                                                                                 __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\"/></td>\r\n                    <td><label for=\"showvdi");

#line 193 "Widgets/CitrixOverview.aspx"
                                     __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\"><img alt=\"\" src=\"");

#line 193 "Widgets/CitrixOverview.aspx"
                                                                                    __w.Write(LS.General.PathPrefix());

#line default
#line hidden

            __w.Write("images/diskpartition_red.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Show virtual disk images</label></td>\r\n                </tr>\r\n                <tr>\r\n                    <td width=\"30\"><input type=\"checkbox\" name=\"showtemplates\" ");

#line 196 "Widgets/CitrixOverview.aspx"
 if (Showtemplates) { __w.Write("checked=\"checked\""); }

#line default
#line hidden

            __w.Write(" id=\"showtemplates");

#line 196 "Widgets/CitrixOverview.aspx"
                                                                                                                         __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\"/></td>\r\n                    <td><label for=\"showtemplates");

#line 197 "Widgets/CitrixOverview.aspx"
                                          __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\"><img alt=\"\" src=\"");

#line 197 "Widgets/CitrixOverview.aspx"
                                                                                         __w.Write(LS.General.PathPrefix());

#line default
#line hidden

            __w.Write("images/Template.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;Show templates</label></td>\r\n                </tr>\r\n                <tr><td></td><td></td></tr>\r\n                <tr><td></td><td></td></tr>\r\n                <tr>\r\n                    <td width=\"30\"><input type=\"checkbox\" name=\"defaultexpanded\" ");

#line 201 "Widgets/CitrixOverview.aspx"
 // A second group of options follows two empty table rows. This flag controls both the checkbox
 // and the initial open or closed state of every tree node rendered below.
 if (DefaultExpanded) { __w.Write("checked=\"checked\""); }

#line default
#line hidden

            __w.Write(" id=\"defaultexpanded");

#line 201 "Widgets/CitrixOverview.aspx"
                                                                                                                       __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\"/></td>\r\n                    <td><label for=\"defaultexpanded");

#line 202 "Widgets/CitrixOverview.aspx"
                                             __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\">Expanded by default</label></td>\r\n                </tr>\r\n            </table>\r\n            <table>\r\n                <tr>\r\n                    <td><label for=\"citrixheight");

#line 206 "Widgets/CitrixOverview.aspx"
                                          __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\">Height:</label></td>\r\n                    <td><input id=\"citrixheight");

#line 207 "Widgets/CitrixOverview.aspx"
                                    __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\" name=\"citrixheight\" value=\"");

#line 207 "Widgets/CitrixOverview.aspx"
                                                                       // An empty or null Height appears as auto in the
                                                                       // input. The value is HTML-encoded because it sits
                                                                       // inside a quoted attribute. For example, Height 300
                                                                       // gives value="300" and Height "" gives
                                                                       // value="auto".
                                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(string.IsNullOrEmpty(Height) ? "auto" : Height));

#line default
#line hidden

            __w.Write("\" style=\"width: 40px;\"/>&nbsp;(auto/px)</td>\r\n                </tr>\r\n            </table>\r\n            <br/>\r\n            ");

#line 211 "Widgets/CitrixOverview.aspx"
       // Renders the save button, which is the form's child 0 added in __BuildControlWidgetForm,
       // inside the settings panel after the options tables.
       parameterContainer.Controls[0].RenderControl(__w); 
            __w.Write("\r\n        </div>\r\n        <div style=\"margin-left: 5px; overflow: auto; height: ");

#line 213 "Widgets/CitrixOverview.aspx"
         // Only the exact string auto is written bare; any other value gets px appended, so Height
         // 300 becomes height: 300px. The container scrolls when its content is taller than that.
         __w.Write(System.Web.HttpUtility.HtmlEncode(Height == "auto" ? Height : Height + "px"));

#line default
#line hidden

            __w.Write(";\" id=\"citrixpools");

#line 213 "Widgets/CitrixOverview.aspx"
                                                                                                                   // This container id, with the TabControlID suffix,
                                                                                                                   // is the scope of every delegated handler in the
                                                                                                                   // script that __Render__control1 writes.
                                                                                                                   __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\">\r\n            ");

#line 214 "Widgets/CitrixOverview.aspx"
 // The licence check comes before the empty-data check, so without feature access the error page
 // is shown even when nothing has been scanned. Server.Execute runs FeatureError.aspx with the
 // feature's integer value in the query string and sends its output to the response instead of the
 // tree.
 if (!((LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License)).HasAccessToFeatures()) { Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + (int)LS.Enums.Feature.Citrix); }
            else if (Pools.Count == 0 && HostsWithNoPool.Count == 0) { 
            
#line default
#line hidden
            // Shown only when there are no pools and no hosts outside a pool. If either list has
            // entries, the tree is rendered.
            __w.Write("\r\n                No Citrix XenServers scanned yet.  \r\n            ");

#line 217 "Widgets/CitrixOverview.aspx"
} else {if (DefaultExpanded) {
            
#line default
#line hidden
            // The link's label and class match the initial state: expanded trees offer Hide all
            // and collapsed ones offer Show all. The script swaps both class and label on each
            // click.
            __w.Write("\r\n                <a href=\"#\" class=\"hideallcitrixdata\" style=\"float: right; margin-right: 10px;\">Hide all</a>\r\n                ");

#line 219 "Widgets/CitrixOverview.aspx"
} else {
            
#line default
#line hidden
            __w.Write("\r\n                <a href=\"#\" class=\"showallcitrixdata\" style=\"float: right; margin-right: 10px;\">Show all</a>\r\n                ");

#line 221 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                <br class=\"clear\"/>\r\n                ");

#line 223 "Widgets/CitrixOverview.aspx"
                // Each pool becomes a citrixpool div. It holds a toggle icon, a link to the pool
                // asset, a host list, and optional networks, shared storages, disk images and
                // templates sections, in that order.
                foreach (var pool in Pools)
                {
                    
#line default
#line hidden
            __w.Write("\r\n                    <div class=\"citrixpool\">\r\n                        ");

#line 225 "Widgets/CitrixOverview.aspx"
                           // Collects distinct names of the pool's shared storages, so records
                           // with the same name count once. For example, shared records named A, A
                           // and B give two entries. The count drives both the last-item
                           // connectors and the Shared storages header.
                           var storageShared = pool.Storages.Where(x => x.Shared).Select(x => x.Name).Distinct().ToList();
                        
#line default
#line hidden

#line 226 "Widgets/CitrixOverview.aspx"
 // The toggle icon's data-collapsed attribute records its state: 0 with the collapse image when
 // expanded, 1 with the expand image when collapsed. The click handler reads this attribute to
 // decide what to do.
 if (DefaultExpanded) {
            
#line default
#line hidden
            __w.Write("\r\n                            <img src=\"");

#line 227 "Widgets/CitrixOverview.aspx"
                 __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/collapse.gif\" width=\"9\" height=\"9\" class=\"collapsecitrixpool\" data-collapsed=\"0\">\r\n                        ");

#line 228 "Widgets/CitrixOverview.aspx"
} else {
            
#line default
#line hidden
            __w.Write("\r\n                            <img src=\"");

#line 229 "Widgets/CitrixOverview.aspx"
                 __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/expand.gif\" width=\"9\" height=\"9\" class=\"collapsecitrixpool\" data-collapsed=\"1\">\r\n                        ");

#line 230 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                        <img src=\"");

#line 231 "Widgets/CitrixOverview.aspx"
             __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/XenServer_Pool16.png\" width=\"16\" height=\"16\" align=\"absbottom\">\r\n                        <a href=\"");

#line 232 "Widgets/CitrixOverview.aspx"
            __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("asset.aspx?AssetID=");

#line 232 "Widgets/CitrixOverview.aspx"
                                    // The asset id is used both in the link and in rel. The popup
                                    // class lets page script open the asset in a popup instead of
                                    // following the link.
                                    __w.Write(System.Web.HttpUtility.HtmlEncode(pool.AssetId));

#line default
#line hidden
            __w.Write("\" class=\"popup\" rel=\"");

#line 232 "Widgets/CitrixOverview.aspx"
                                                                                                      __w.Write(System.Web.HttpUtility.HtmlEncode(pool.AssetId));

#line default
#line hidden
            __w.Write("\"><b>");

#line 232 "Widgets/CitrixOverview.aspx"
                                                                                                                                                                   __w.Write(System.Web.HttpUtility.HtmlEncode(pool.Name));

#line default
#line hidden
            __w.Write("</b>&nbsp;<span class=\"lg\">(");

#line 232 "Widgets/CitrixOverview.aspx"
                                                                                                                                                                                                                                      // The number in brackets after the pool name is the
                                                                                                                                                                                                                                      // pool's host count.
                                                                                                                                                                                                                                      __w.Write(System.Web.HttpUtility.HtmlEncode(pool.Hosts.Count));

#line default
#line hidden
            __w.Write(")</span></a>\r\n                        <div style=\"margin-left: 2px; ");

#line 233 "Widgets/CitrixOverview.aspx"
                                                 // This host-list div is a direct child of the pool
                                                 // div, so the toggle's '> div' lookup finds it. It
                                                 // starts hidden when DefaultExpanded is false.
                                                 if (!DefaultExpanded) { __w.Write("display: none;"); }

#line default
#line hidden
            __w.Write("\">\r\n                            ");

#line 234 "Widgets/CitrixOverview.aspx"
                             // An index loop is used instead of foreach because the position
                             // decides which connector image each host gets.
                             for (var i = 0; i < pool.Hosts.Count; i++)
                                {
                            
#line default
#line hidden
            __w.Write("\r\n                                <div class=\"citrixhost\">\r\n                                    ");

#line 236 "Widgets/CitrixOverview.aspx"
                                           // A host's local storages are the pool storages that
                                           // are not shared and carry this host's HostId. The
                                           // filter runs again for each host, and the list decides
                                           // both the host's toggle and its storage block.
                                           var storageNotShared = pool.Storages.Where(x => x.Shared == false && x.HostId == pool.Hosts[i].HostId).ToList();
                                    
#line default
#line hidden
            __w.Write("\r\n                                    <img src=\"images/ar");

#line 237 "Widgets/CitrixOverview.aspx"
                      // A host gets ar3 only when it is the last host and no shared-storage
                      // section follows; every other host gets ar1. For example, with three hosts
                      // and no shared storage, host index 2 gets ar3; with one shared storage, all
                      // three get ar1.
                      __w.Write(i + 1 == pool.Hosts.Count && (storageShared.Count == 0) ? "3" : "1");

#line default
#line hidden
            __w.Write(".png\" width=\"16\" height=\"16\" align=\"absbottom\" class=\"treeviewPart\"/>\r\n                                    ");

#line 238 "Widgets/CitrixOverview.aspx"
 if (DefaultExpanded) {
            
#line default
#line hidden
            __w.Write("\r\n                                        <img src=\"");

#line 239 "Widgets/CitrixOverview.aspx"
                             __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/");

#line 239 "Widgets/CitrixOverview.aspx"
                                              // A host gets a toggle only when it has guests or
                                              // local storages. Otherwise it shows ar2_small.png,
                                              // which has no collapsecitrixpool class, so the
                                              // click handlers never touch it.
                                              __w.Write((pool.Hosts[i].Guests.Count > 0 || (storageNotShared.Count > 0)) ? "collapse.gif" : "ar2_small.png");

#line default
#line hidden
            __w.Write("\" width=\"9\" height=\"9\" ");

#line 239 "Widgets/CitrixOverview.aspx"
                                                                                                                                                                           // This condition must match the image choice above.
                                                                                                                                                                           // The toggle class and data-collapsed belong with
                                                                                                                                                                           // collapse.gif, and only the treeviewPart class goes
                                                                                                                                                                           // with ar2_small.png.
                                                                                                                                                                           if (pool.Hosts[i].Guests.Count > 0 || (storageNotShared.Count > 0)) {
            
#line default
#line hidden
            __w.Write("class=\"collapsecitrixpool treeviewPart\" data-collapsed=\"0\"");

#line 240 "Widgets/CitrixOverview.aspx"
} else {
            
#line default
#line hidden
            __w.Write("class=\"treeviewPart\"");

#line 241 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write(">\r\n                                    ");

#line 242 "Widgets/CitrixOverview.aspx"
} else {
            
#line default
#line hidden
            __w.Write("\r\n                                        <img src=\"");

#line 243 "Widgets/CitrixOverview.aspx"
                             __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/");

#line 243 "Widgets/CitrixOverview.aspx"
                                              // Same rule as the expanded branch, but the toggle
                                              // starts as expand.gif with data-collapsed 1, which
                                              // matches the hidden child divs rendered below.
                                              __w.Write((pool.Hosts[i].Guests.Count > 0 || (storageNotShared.Count > 0)) ? "expand.gif" : "ar2_small.png");

#line default
#line hidden
            __w.Write("\" width=\"9\" height=\"9\" ");

#line 243 "Widgets/CitrixOverview.aspx"
                                                                                                                                                                         if (pool.Hosts[i].Guests.Count > 0 || (storageNotShared.Count > 0)) {
            
#line default
#line hidden
            __w.Write("class=\"collapsecitrixpool treeviewPart\" data-collapsed=\"1\"");

#line 244 "Widgets/CitrixOverview.aspx"
} else {
            
#line default
#line hidden
            __w.Write("class=\"treeviewPart\"");

#line 245 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write(">\r\n                                    ");

#line 246 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                                    <img src=\"");

#line 247 "Widgets/CitrixOverview.aspx"
                         __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/XenServer_Host16.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n                                    <a href=\"");

#line 248 "Widgets/CitrixOverview.aspx"
                        __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("asset.aspx?AssetID=");

#line 248 "Widgets/CitrixOverview.aspx"
                                               __w.Write(System.Web.HttpUtility.HtmlEncode(pool.Hosts[i].AssetId));

#line default
#line hidden
            __w.Write("\" class=\"popup\" rel=\"");

#line 248 "Widgets/CitrixOverview.aspx"
                                                                                                                          __w.Write(System.Web.HttpUtility.HtmlEncode(pool.Hosts[i].AssetId));

#line default
#line hidden
            __w.Write("\"><span ");

#line 248 "Widgets/CitrixOverview.aspx"
                                                                                                                                                                                                                                                               // The host name is bold only when the host has at
                                                                                                                                                                                                                                                               // least one guest.
                                                                                                                                                                                                                                                               if (pool.Hosts[i].Guests.Count > 0) { 
#line default
#line hidden
            __w.Write("style=\"font-weight: bold;\"");

#line 248 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write(">");

#line 248 "Widgets/CitrixOverview.aspx"
 __w.Write(System.Web.HttpUtility.HtmlEncode(pool.Hosts[i].Name));

#line default
#line hidden
            __w.Write("</span>&nbsp;<span class=\"lg\">(");

#line 248 "Widgets/CitrixOverview.aspx"
                                                                                                                                                                                                                                                                              __w.Write(System.Web.HttpUtility.HtmlEncode(pool.Hosts[i].Guests.Count));

#line default
#line hidden
            __w.Write(")</span></a>\r\n                                \r\n                                    ");

#line 250 "Widgets/CitrixOverview.aspx"
 // The guest block is written only when there are guests, so a host without guests has no empty
 // div for its toggle to show.
 if (pool.Hosts[i].Guests.Count > 0) {
            
#line default
#line hidden
            __w.Write("\r\n                                        <div style=\"");

#line 251 "Widgets/CitrixOverview.aspx"
                 if (!DefaultExpanded) { __w.Write("display: none;"); }

#line default
#line hidden
            __w.Write("\">\r\n                                            ");

#line 252 "Widgets/CitrixOverview.aspx"
                                         for (var j = 0; j < pool.Hosts[i].Guests.Count; j++) {
            
#line default
#line hidden
            __w.Write("\r\n                                                <div class=\"citrixguest\">\r\n                                                    <img src=\"");

#line 254 "Widgets/CitrixOverview.aspx"
                                         __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/");

#line 254 "Widgets/CitrixOverview.aspx"
                                                          // The first image is blank.png only when this host
                                                          // is the last one and no shared storages, networks,
                                                          // disk images or templates follow; otherwise it is
                                                          // ar4.png. For example, on the last host of a pool
                                                          // with two networks, ar4.png is used.
                                                          __w.Write(i + 1 == pool.Hosts.Count && (storageShared.Count == 0) && pool.Networks.Count == 0 && pool.VirtualDiskImages.Count == 0 && pool.Templates.Count == 0 ? "blank.png" : "ar4.png");

#line default
#line hidden
            __w.Write("\" class=\"treeviewPart\" align=\"absbottom\" width=\"16\" height=\"16\"/> \r\n                                                    <img src=\"");

#line 255 "Widgets/CitrixOverview.aspx"
                         __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/ar");

#line 255 "Widgets/CitrixOverview.aspx"
                                                                   // A guest gets ar3 when it is the last guest and its
                                                                   // host has no local storages, because those storages
                                                                   // are listed after the guests.
                                                                   __w.Write(j + 1 == pool.Hosts[i].Guests.Count && (storageNotShared.Count == 0) ? "3" : "1");

#line default
#line hidden
            __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"margin-left: 2px;\" class=\"treeviewPart\"/>\r\n                                                    <img src=\"");

#line 256 "Widgets/CitrixOverview.aspx"
                         __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/");

#line 256 "Widgets/CitrixOverview.aspx"
                                                   // The guest's icon file name comes from the data and
                                                   // is HTML-encoded before it goes into the src
                                                   // attribute under images/.
                                                   __w.Write(System.Web.HttpUtility.HtmlEncode(pool.Hosts[i].Guests[j].Icon));

#line default
#line hidden
            __w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/>\r\n                                                    <a href=\"");

#line 257 "Widgets/CitrixOverview.aspx"
                            __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("asset.aspx?AssetID=");

#line 257 "Widgets/CitrixOverview.aspx"
                                                   __w.Write(System.Web.HttpUtility.HtmlEncode(pool.Hosts[i].Guests[j].AssetId));

#line default
#line hidden
            __w.Write("\" rel=\"");

#line 257 "Widgets/CitrixOverview.aspx"
                                                                                                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(pool.Hosts[i].Guests[j].AssetId));

#line default
#line hidden
            __w.Write("\" class=\"popup\">");

#line 257 "Widgets/CitrixOverview.aspx"
                                                                                                                                                                                       __w.Write(System.Web.HttpUtility.HtmlEncode(pool.Hosts[i].Guests[j].Name));

#line default
#line hidden
            __w.Write("</a>\r\n                                                </div>\r\n                                            ");

#line 259 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                                        </div>\r\n                                    ");

#line 261 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden

#line 263 "Widgets/CitrixOverview.aspx"
 // Local storages follow the guests inside the same host div and are hidden in the same way when
 // the tree starts collapsed.
 if (storageNotShared.Count > 0) {
            
#line default
#line hidden
            __w.Write("\r\n                                        <div style=\"");

#line 264 "Widgets/CitrixOverview.aspx"
                 if (!DefaultExpanded) { __w.Write("display: none;"); }

#line default
#line hidden
            __w.Write("\">\r\n                                            ");

#line 265 "Widgets/CitrixOverview.aspx"
                                         for (var j = 0; j < storageNotShared.Count; j++) {
            
#line default
#line hidden
            __w.Write("\r\n                                                <div class=\"citrixstorage\">\r\n                                                    <img src=\"");

#line 267 "Widgets/CitrixOverview.aspx"
                                         __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/");

#line 267 "Widgets/CitrixOverview.aspx"
                                                          // The leading image follows the same rule as for
                                                          // guests: blank.png only on the last host when no
                                                          // pool-level section follows.
                                                          __w.Write(i + 1 == pool.Hosts.Count && (storageShared.Count == 0) && pool.Networks.Count == 0 && pool.VirtualDiskImages.Count == 0 && pool.Templates.Count == 0 ? "blank.png" : "ar4.png");

#line default
#line hidden
            __w.Write("\" class=\"treeviewPart\" align=\"absbottom\" width=\"16\" height=\"16\"/> \r\n                                                    <img src=\"");

#line 268 "Widgets/CitrixOverview.aspx"
                         __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/ar");

#line 268 "Widgets/CitrixOverview.aspx"
                                                                   // Local storages are the last children of a host, so
                                                                   // only the final one gets ar3.
                                                                   __w.Write(j + 1 == storageNotShared.Count ? "3" : "1");

#line default
#line hidden
            __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"margin-left: 2px;\" class=\"treeviewPart\"/>\r\n                                                    <img src=\"");

#line 269 "Widgets/CitrixOverview.aspx"
                         __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/CitrixStorage16.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>\r\n                                                    <span>");

#line 270 "Widgets/CitrixOverview.aspx"
                     // Local storages are plain text and not links; the name is HTML-encoded.
                     __w.Write(System.Web.HttpUtility.HtmlEncode(storageNotShared[j].Name));

#line default
#line hidden
            __w.Write("</span>\r\n                                                </div>\r\n                                            ");

#line 272 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                                        </div>\r\n                                    ");

#line 274 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                                </div>\r\n                            ");

#line 276 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                        </div>\r\n                        ");

#line 278 "Widgets/CitrixOverview.aspx"
           // The networks section, with its own toggle and count, is written only when the pool
           // has networks.
           if (pool.Networks.Count > 0) {
            
#line default
#line hidden
            __w.Write("\r\n                            <div style=\"margin-left: 2px; ");

#line 279 "Widgets/CitrixOverview.aspx"
                                     if (!DefaultExpanded) { __w.Write("display: none;"); }

#line default
#line hidden
            __w.Write("\">\r\n                                <div class=\"citrixpoolnetworks\">\r\n                                    <img src=\"images/ar3.png\" class=\"treeviewPart\" width=\"16\" height=\"16\" align=\"absbottom\"/>   \r\n                                    ");

#line 281 "Widgets/CitrixOverview.aspx"
 if (DefaultExpanded) {
            
#line default
#line hidden
            __w.Write("\r\n                                        <img src=\"");

#line 282 "Widgets/CitrixOverview.aspx"
                             __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/collapse.gif\" width=\"9\" height=\"9\" class=\"collapsecitrixpool\" data-collapsed=\"0\">\r\n                                    ");

#line 283 "Widgets/CitrixOverview.aspx"
} else {
            
#line default
#line hidden
            __w.Write("\r\n                                        <img src=\"");

#line 284 "Widgets/CitrixOverview.aspx"
                             __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/expand.gif\" width=\"9\" height=\"9\" class=\"collapsecitrixpool\" data-collapsed=\"1\">\r\n                                    ");

#line 285 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                                    <img src=\"");

#line 286 "Widgets/CitrixOverview.aspx"
                         __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/CitrixNetwork_2_16.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n                                    <span><b>Networks</b>&nbsp;<span class=\"lg\">(");

#line 287 "Widgets/CitrixOverview.aspx"
                                                                     __w.Write(System.Web.HttpUtility.HtmlEncode(pool.Networks.Count));

#line default
#line hidden
            __w.Write(")</span></span>\r\n                                    <div style=\"");

#line 288 "Widgets/CitrixOverview.aspx"
                             if (!DefaultExpanded) { __w.Write("display: none;"); }

#line default
#line hidden
            __w.Write("\">\r\n                                        ");

#line 289 "Widgets/CitrixOverview.aspx"
                                         // This i is a new loop variable; the host loop's i has
                                         // already gone out of scope.
                                         for (var i = 0; i < pool.Networks.Count; i++) {
            
#line default
#line hidden
            __w.Write("\r\n                                            <div class=\"citrixnetwork\">\r\n                                                <img src=\"");

#line 291 "Widgets/CitrixOverview.aspx"
                                     __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/");

#line 291 "Widgets/CitrixOverview.aspx"
                                                      // A network's leading image is blank.png when no
                                                      // disk images or templates follow in this pool;
                                                      // otherwise it is ar4.png.
                                                      __w.Write(pool.VirtualDiskImages.Count == 0 && pool.Templates.Count == 0 ? "blank.png" : "ar4.png");

#line default
#line hidden
            __w.Write("\" class=\"treeviewPart\" align=\"absbottom\" width=\"16\" height=\"16\"/> \r\n                                                <img src=\"");

#line 292 "Widgets/CitrixOverview.aspx"
                                     __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/ar");

#line 292 "Widgets/CitrixOverview.aspx"
                                                                                __w.Write(i + 1 == pool.Networks.Count ? "3" : "1");

#line default
#line hidden
            __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"margin-left: 2px;\" class=\"treeviewPart\"/>\r\n                                                <img src=\"");

#line 293 "Widgets/CitrixOverview.aspx"
                                     __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/CitrixNetwork16.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>\r\n                                                <a href=\"");

#line 294 "Widgets/CitrixOverview.aspx"
                        __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("Report/report.aspx?det=Web50citrixnetworkinterfaces&amp;@networkid=");

#line 294 "Widgets/CitrixOverview.aspx"
                                                                                                                                  // The link opens a report filtered to this network's
                                                                                                                                  // id. The &amp; written in the attribute reaches the
                                                                                                                                  // browser as a plain & between query parameters.
                                                                                                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(pool.Networks[i].NetworkId));

#line default
#line hidden
            __w.Write("&amp;title=Network%20interfaces%20of%20network:%20");

#line 294 "Widgets/CitrixOverview.aspx"
                                                                                                                                                                                                                                                               // The name is URL-encoded for the title query
                                                                                                                                                                                                                                                               // parameter. A space becomes +, so the name LAN 1 is
                                                                                                                                                                                                                                                               // sent as LAN+1. The name is HTML-encoded separately
                                                                                                                                                                                                                                                               // for the link text below.
                                                                                                                                                                                                                                                               __w.Write(System.Web.HttpUtility.UrlEncode(pool.Networks[i].Name));

#line default
#line hidden
            __w.Write("\">");

#line 294 "Widgets/CitrixOverview.aspx"
                                                                                                                                                                                                                                                                                                        __w.Write(System.Web.HttpUtility.HtmlEncode(pool.Networks[i].Name));

#line default
#line hidden
            __w.Write("</a>\r\n                                            </div>\r\n                                        ");

#line 296 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                                    </div>\r\n                                </div>\r\n                            </div>\r\n                        ");

#line 300 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden

#line 301 "Widgets/CitrixOverview.aspx"
 // The shared-storages section uses the distinct names gathered at the start of the pool.
 if (storageShared.Count > 0) {
            
#line default
#line hidden
            __w.Write("\r\n                            <div style=\"margin-left: 2px; ");

#line 302 "Widgets/CitrixOverview.aspx"
                                     if (!DefaultExpanded) { __w.Write("display: none;"); }

#line default
#line hidden
            __w.Write("\">\r\n                                <div class=\"citrixpoolstorages\">\r\n                                    <img src=\"images/ar");

#line 304 "Widgets/CitrixOverview.aspx"
                              // The section's own connector is ar3 when the pool has no networks
                              // and ar1 otherwise.
                              __w.Write(pool.Networks.Count == 0 ? "3" : "1");

#line default
#line hidden
            __w.Write(".png\" width=\"16\" height=\"16\" align=\"absbottom\" class=\"treeviewPart\"/>\r\n                                    ");

#line 305 "Widgets/CitrixOverview.aspx"
 if (DefaultExpanded) {
            
#line default
#line hidden
            __w.Write("\r\n                                        <img src=\"");

#line 306 "Widgets/CitrixOverview.aspx"
                             __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/collapse.gif\" width=\"9\" height=\"9\" class=\"collapsecitrixpool\" data-collapsed=\"0\">\r\n                                    ");

#line 307 "Widgets/CitrixOverview.aspx"
} else {
            
#line default
#line hidden
            __w.Write("\r\n                                        <img src=\"");

#line 308 "Widgets/CitrixOverview.aspx"
                             __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/expand.gif\" width=\"9\" height=\"9\" class=\"collapsecitrixpool\" data-collapsed=\"1\">\r\n                                    ");

#line 309 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                                    <img src=\"");

#line 310 "Widgets/CitrixOverview.aspx"
                         __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/diskpartition.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n                                    <span><b>Shared storages</b>&nbsp;<span class=\"lg\">(");

#line 311 "Widgets/CitrixOverview.aspx"
                                                                          __w.Write(System.Web.HttpUtility.HtmlEncode(storageShared.Count));

#line default
#line hidden
            __w.Write(")</span></span>\r\n                                    <div style=\"");

#line 312 "Widgets/CitrixOverview.aspx"
                             if (!DefaultExpanded) { __w.Write("display: none;"); }

#line default
#line hidden
            __w.Write("\">\r\n                                        ");

#line 313 "Widgets/CitrixOverview.aspx"
                                         for (var i = 0; i < storageShared.Count; i++) {
            
#line default
#line hidden
            __w.Write("\r\n                                            <div class=\"citrixstorage\">\r\n                                                <img src=\"");

#line 315 "Widgets/CitrixOverview.aspx"
                                     __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/");

#line 315 "Widgets/CitrixOverview.aspx"
                                                      // A shared storage's leading image is blank.png only
                                                      // when the pool has no networks, disk images or
                                                      // templates.
                                                      __w.Write(pool.Networks.Count == 0 && pool.VirtualDiskImages.Count == 0 && pool.Templates.Count == 0 ? "blank.png" : "ar4.png");

#line default
#line hidden
            __w.Write("\" class=\"treeviewPart\" align=\"absbottom\" width=\"16\" height=\"16\"/> \r\n                                                <img src=\"");

#line 316 "Widgets/CitrixOverview.aspx"
                                     __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/ar");

#line 316 "Widgets/CitrixOverview.aspx"
                                                                                __w.Write(i + 1 == storageShared.Count ? "3" : "1");

#line default
#line hidden
            __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"margin-left: 2px;\" class=\"treeviewPart\"/>\r\n                                                <img src=\"");

#line 317 "Widgets/CitrixOverview.aspx"
                                     __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/CitrixStorage16.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>\r\n                                                <span>");

#line 318 "Widgets/CitrixOverview.aspx"
                                     // The entries here are name strings rather than storage
                                     // objects, so they are encoded directly.
                                     __w.Write(System.Web.HttpUtility.HtmlEncode(storageShared[i]));

#line default
#line hidden
            __w.Write("</span>\r\n                                            </div>\r\n                                        ");

#line 320 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                                    </div>\r\n                               </div>\r\n                            </div>\r\n                        ");

#line 324 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden

#line 325 "Widgets/CitrixOverview.aspx"
           // The virtual disk images section is written only when there are images. Its structure,
           // with toggle, header, count and hidden child div, matches the networks section.
           if (pool.VirtualDiskImages.Count > 0) {
            
#line default
#line hidden
            __w.Write("\r\n                            <div style=\"margin-left: 2px; ");

#line 326 "Widgets/CitrixOverview.aspx"
                                     if (!DefaultExpanded) { __w.Write("display: none;"); }

#line default
#line hidden
            __w.Write("\">\r\n                                <div class=\"citrixpooldiskimages\">\r\n                                    <img src=\"images/ar3.png\" class=\"treeviewPart\" width=\"16\" height=\"16\" align=\"absbottom\"/>   \r\n                                    ");

#line 328 "Widgets/CitrixOverview.aspx"
 if (DefaultExpanded) {
            
#line default
#line hidden
            __w.Write("\r\n                                        <img src=\"");

#line 329 "Widgets/CitrixOverview.aspx"
                             __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/collapse.gif\" width=\"9\" height=\"9\" class=\"collapsecitrixpool\" data-collapsed=\"0\">\r\n                                    ");

#line 330 "Widgets/CitrixOverview.aspx"
} else {
            
#line default
#line hidden
            __w.Write("\r\n                                        <img src=\"");

#line 331 "Widgets/CitrixOverview.aspx"
                             __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/expand.gif\" width=\"9\" height=\"9\" class=\"collapsecitrixpool\" data-collapsed=\"1\">\r\n                                    ");

#line 332 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                                    <img src=\"");

#line 333 "Widgets/CitrixOverview.aspx"
                         __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/diskpartition_red.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n                                    <span><b>Virtual Disk Images</b>&nbsp;<span class=\"lg\">(");

#line 334 "Widgets/CitrixOverview.aspx"
                                                                             __w.Write(System.Web.HttpUtility.HtmlEncode(pool.VirtualDiskImages.Count));

#line default
#line hidden
            __w.Write(")</span></span>\r\n                                    <div style=\"");

#line 335 "Widgets/CitrixOverview.aspx"
                             if (!DefaultExpanded) { __w.Write("display: none;"); }

#line default
#line hidden
            __w.Write("\">\r\n                                        ");

#line 336 "Widgets/CitrixOverview.aspx"
                                         for (var i = 0; i < pool.VirtualDiskImages.Count; i++) {
            
#line default
#line hidden
            __w.Write("\r\n                                            <div class=\"citrixdiskimage\">\r\n                                                <img src=\"");

#line 338 "Widgets/CitrixOverview.aspx"
                                     __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/");

#line 338 "Widgets/CitrixOverview.aspx"
                                                      // Only the templates section can follow disk images,
                                                      // so the leading image is blank.png when there are
                                                      // no templates.
                                                      __w.Write(pool.Templates.Count == 0 ? "blank.png" : "ar4.png");

#line default
#line hidden
            __w.Write("\" class=\"treeviewPart\" align=\"absbottom\" width=\"16\" height=\"16\"/> \r\n                                                <img src=\"");

#line 339 "Widgets/CitrixOverview.aspx"
                                     __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/ar");

#line 339 "Widgets/CitrixOverview.aspx"
                                                                                // The last disk image gets ar3 and the others get
                                                                                // ar1.
                                                                                __w.Write(i + 1 == pool.VirtualDiskImages.Count ? "3" : "1");

#line default
#line hidden
            __w.Write(".png\" class=\"treeviewPart\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"margin-left: 2px;\"/>\r\n                                                <img src=\"");

#line 340 "Widgets/CitrixOverview.aspx"
                                     __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/CitrixVDI16.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>\r\n                                                <span>");

#line 341 "Widgets/CitrixOverview.aspx"
                                     __w.Write(System.Web.HttpUtility.HtmlEncode(pool.VirtualDiskImages[i].Name));

#line default
#line hidden
            __w.Write("</span>\r\n                                            </div>\r\n                                        ");

#line 343 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                                    </div>\r\n                                </div>\r\n                            </div>\r\n                        ");

#line 347 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden

#line 348 "Widgets/CitrixOverview.aspx"
           // Templates are the last section of a pool.
           if (pool.Templates.Count > 0) {
            
#line default
#line hidden
            __w.Write("\r\n                            <div style=\"margin-left: 2px; ");

#line 349 "Widgets/CitrixOverview.aspx"
                                     if (!DefaultExpanded) { __w.Write("display: none;"); }

#line default
#line hidden
            __w.Write("\">\r\n                                <div class=\"citrixpooltemplates\">\r\n                                    <img src=\"images/ar3.png\" class=\"treeviewPart\" width=\"16\" height=\"16\" align=\"absbottom\"/>   \r\n                                    ");

#line 351 "Widgets/CitrixOverview.aspx"
 if (DefaultExpanded) {
            
#line default
#line hidden
            __w.Write("\r\n                                        <img src=\"");

#line 352 "Widgets/CitrixOverview.aspx"
                             __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/collapse.gif\" width=\"9\" height=\"9\" class=\"collapsecitrixpool\" data-collapsed=\"0\">\r\n                                    ");

#line 353 "Widgets/CitrixOverview.aspx"
} else {
            
#line default
#line hidden
            __w.Write("\r\n                                        <img src=\"");

#line 354 "Widgets/CitrixOverview.aspx"
                             __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/expand.gif\" width=\"9\" height=\"9\" class=\"collapsecitrixpool\" data-collapsed=\"1\">\r\n                                    ");

#line 355 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                                    <img src=\"");

#line 356 "Widgets/CitrixOverview.aspx"
                         __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/Template.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n                                    <span><b>Templates</b>&nbsp;<span class=\"lg\">(");

#line 357 "Widgets/CitrixOverview.aspx"
                                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(pool.Templates.Count));

#line default
#line hidden
            __w.Write(")</span></span>\r\n                                    <div style=\"");

#line 358 "Widgets/CitrixOverview.aspx"
                             if (!DefaultExpanded) { __w.Write("display: none;"); }

#line default
#line hidden
            __w.Write("\">\r\n                                        ");

#line 359 "Widgets/CitrixOverview.aspx"
                                         for (var i = 0; i < pool.Templates.Count; i++) {
            
#line default
#line hidden
            __w.Write("\r\n                                            <div class=\"citrixtemplate\">\r\n                                                <img src=\"");

#line 361 "Widgets/CitrixOverview.aspx"
                                     __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            // The leading image is always blank.png here because nothing follows templates in a
            // pool.
            __w.Write("images/blank.png\" align=\"absbottom\" width=\"16\" height=\"16\"/> \r\n                                                <img src=\"");

#line 362 "Widgets/CitrixOverview.aspx"
                                     __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/ar");

#line 362 "Widgets/CitrixOverview.aspx"
                                                                // The last template gets ar3 and the others get ar1.
                                                                __w.Write(i + 1 == pool.Templates.Count ? "3" : "1");

#line default
#line hidden
            __w.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"margin-left: 2px;\" class=\"treeviewPart\"/>\r\n                                                <img src=\"");

#line 363 "Widgets/CitrixOverview.aspx"
                                     __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/Template.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>\r\n                                                <span>");

#line 364 "Widgets/CitrixOverview.aspx"
                                     __w.Write(System.Web.HttpUtility.HtmlEncode(pool.Templates[i].Name));

#line default
#line hidden
            __w.Write("</span>\r\n                                            </div>\r\n                                        ");

#line 366 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                                    </div>\r\n                                </div>\r\n                            </div>\r\n                        ");

#line 370 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            // Closes this pool's citrixpool div before the next pool starts.
            __w.Write("\r\n                    </div>\r\n                ");

#line 372 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden

#line 373 "Widgets/CitrixOverview.aspx"
 // Hosts that belong to no pool are listed after all pools, in one extra citrixpool group with its
 // own toggle. Like the pools, this group is skipped when the licence check or the empty-data
 // message applies.
 if (HostsWithNoPool.Count > 0) {
            
#line default
#line hidden
            __w.Write("\r\n                    <br class=\"clear\"/>\r\n                    <div class=\"citrixpool\">\r\n                        ");

#line 376 "Widgets/CitrixOverview.aspx"
 if (DefaultExpanded) {
            
#line default
#line hidden
            __w.Write("\r\n                            <img src=\"");

#line 377 "Widgets/CitrixOverview.aspx"
                 __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/collapse.gif\" width=\"9\" height=\"9\" class=\"collapsecitrixpool\" data-collapsed=\"0\">\r\n                        ");

#line 378 "Widgets/CitrixOverview.aspx"
} else {
            
#line default
#line hidden
            __w.Write("\r\n                            <img src=\"");

#line 379 "Widgets/CitrixOverview.aspx"
                 __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/expand.gif\" width=\"9\" height=\"9\" class=\"collapsecitrixpool\" data-collapsed=\"1\">\r\n                        ");

#line 380 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                        <img src=\"");

#line 381 "Widgets/CitrixOverview.aspx"
             __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/XenServer_Pool16.png\" width=\"16\" height=\"16\" align=\"absbottom\">\r\n                        <span><b>No pool scanned</b>&nbsp;<span class=\"lg\">(");

#line 382 "Widgets/CitrixOverview.aspx"
                                                           __w.Write(System.Web.HttpUtility.HtmlEncode(HostsWithNoPool.Count));

#line default
#line hidden
            __w.Write(")</span></span>\r\n                        <div style=\"margin-left: 2px; ");

#line 383 "Widgets/CitrixOverview.aspx"
                                 if (!DefaultExpanded) { __w.Write("display: none;"); }

#line default
#line hidden
            __w.Write("\">\r\n                            ");

#line 384 "Widgets/CitrixOverview.aspx"
                             for (var i = 0; i < HostsWithNoPool.Count; i++)
                            {
                            
#line default
#line hidden
            __w.Write("\r\n                                <div class=\"citrixhost\">\r\n                                    <img src=\"images/ar");

#line 386 "Widgets/CitrixOverview.aspx"
                              // The last host without a pool gets ar3 and the others get ar1.
                              __w.Write(i + 1 == HostsWithNoPool.Count ? "3" : "1");

#line default
#line hidden
            // These hosts have no children, so each gets a fixed ar2_small.png without the toggle
            // class, and clicks do nothing.
            __w.Write(".png\" width=\"16\" height=\"16\" align=\"absbottom\" class=\"treeviewPart\"/>\r\n                                    <img src=\"images/ar2_small.png\" class=\"treeviewPart\" width=\"9\" height=\"9\" />\r\n                                    <img src=\"");

#line 388 "Widgets/CitrixOverview.aspx"
                         __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/XENserver1_16.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n                                    <a href=\"");

#line 389 "Widgets/CitrixOverview.aspx"
                        __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("asset.aspx?AssetID=");

#line 389 "Widgets/CitrixOverview.aspx"
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(HostsWithNoPool[i].AssetId));

#line default
#line hidden
            __w.Write("\" class=\"popup\" rel=\"");

#line 389 "Widgets/CitrixOverview.aspx"
                                                                                                                         __w.Write(System.Web.HttpUtility.HtmlEncode(HostsWithNoPool[i].AssetId));

#line default
#line hidden
            __w.Write("\">");

#line 389 "Widgets/CitrixOverview.aspx"
                                                                                                                                                                     // The name is HTML-encoded and used as link text to
                                                                                                                                                                     // the host's asset page, like pool hosts but without
                                                                                                                                                                     // a guest count.
                                                                                                                                                                     __w.Write(System.Web.HttpUtility.HtmlEncode(HostsWithNoPool[i].Name));

#line default
#line hidden
            __w.Write("</a>\r\n                                </div>\r\n                            ");

#line 391 "Widgets/CitrixOverview.aspx"
}
            
#line default
#line hidden
            __w.Write("\r\n                        </div>\r\n                    </div>\r\n                ");

#line 394 "Widgets/CitrixOverview.aspx"
}
                }

#line default
#line hidden
            // Closes the pools container and the tree section; after it the form tag is closed.
            __w.Write("\r\n            <div style=\"margin-bottom: 15px;\"></div>\r\n        </div>\r\n    ");

#line 396 "Widgets/CitrixOverview.aspx"
}
        
        /// <summary>
        /// Applies the page directives, builds the form, adds it as the page's first child, and
        /// sets the page's render delegate. FrameworkInitialize calls this once per request before
        /// anything is rendered.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.widgets_citrixoverview_aspx @__ctrl) {
            
            #line 1 "Widgets/CitrixOverview.aspx"
            // Responses are sent in UTF-8.
            @__ctrl.ResponseEncoding = "utf-8";
            
            #line default
            #line hidden
            
            #line 1 "Widgets/CitrixOverview.aspx"
            // View state is off, so the page writes no stored control state and posts carry none
            // back. Settings come only from the posted field values.
            @__ctrl.EnableViewState = false;
            
            #line default
            #line hidden
            
            #line 1 "Widgets/CitrixOverview.aspx"
            // With event validation off, posted values and postback events are not checked against
            // what the page rendered.
            @__ctrl.EnableEventValidation = false;
            
            #line default
            #line hidden
            
            #line 1 "Widgets/CitrixOverview.aspx"
            // Runs before the child controls are built, so culture settings are already in place
            // when controls are created and configured.
            this.InitializeCulture();
            
            #line default
            #line hidden
            
            #line 162 "Widgets/CitrixOverview.aspx"
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.__BuildControlWidgetForm();
            
            #line default
            #line hidden
            
            #line 162 "Widgets/CitrixOverview.aspx"
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line default
            #line hidden
            
            #line 162 "Widgets/CitrixOverview.aspx"
            // The form becomes child 0 of the page, which is the control __Render__control1
            // renders through parameterContainer.Controls[0].
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 169 "Widgets/CitrixOverview.aspx"
            // The page renders through __Render__control1 and passes itself as parameterContainer.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Writes the headers, the inline script and the outer content div, then renders the form.
        /// The form's own delegate writes the panel and tree inside it.
        /// </summary>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {

#line 2 "Widgets/CitrixOverview.aspx"
// The three header settings work together so that neither the browser nor a proxy serves a cached
// copy. Response.Expires is in minutes, so -1 gives an expiry that has already passed.
this.Response.CacheControl = "no-cache";

#line default
#line hidden

#line 3 "Widgets/CitrixOverview.aspx"
this.Response.AddHeader("Pragma", "no-cache");

#line default
#line hidden

#line 4 "Widgets/CitrixOverview.aspx"
this.Response.Expires = -1;

#line default
#line hidden

            __w.Write("\r\n\r\n<script nonce=\"");

#line 6 "Widgets/CitrixOverview.aspx"
              // The nonce is HTML-encoded into the script tag. Under a Content-Security-Policy
              // that lists the same nonce, the browser allows this inline script to run.
              __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));

#line default
#line hidden

            // Each handler is removed with off before it is added with on, using the same
            // selector. Loading the widget again then replaces the handler instead of adding a
            // second one, which would toggle twice per click. The selector is scoped to this
            // copy's pools container.
            __w.Write("\" type=\"text/javascript\">\r\n    $(document).off('click', '#citrixpools");

#line 7 "Widgets/CitrixOverview.aspx"
                                         __w.Write(TabControlID);

#line default
#line hidden

            __w.Write(" .collapsecitrixpool');\r\n    $(document).on('click', '#citrixpools");

#line 8 "Widgets/CitrixOverview.aspx"
                                        __w.Write(TabControlID);

#line default
#line hidden

            // A click toggles the direct child divs of the icon's parent element, flips
            // data-collapsed between 0 and 1, and swaps the image between collapse.gif and
            // expand.gif.
            __w.Write(" .collapsecitrixpool', function (e) {\r\n        var collapsed = $(this).attr('data-collapsed') === \'1\';\r\n        if(collapsed) {\r\n            $(this).parent().find(\'> div\').show();\r\n            $(this).attr(\'data-collapsed\', \'0\');\r\n            $(this).attr(\'src\', \'");

#line 13 "Widgets/CitrixOverview.aspx"
                        __w.Write(LS.General.PathPrefix());

#line default
#line hidden

            __w.Write("images/collapse.gif\');\r\n        } else {\r\n            $(this).parent().find(\'> div\').hide();\r\n            $(this).attr(\'data-collapsed\', \'1\');\r\n            $(this).attr(\'src\', \'");

#line 17 "Widgets/CitrixOverview.aspx"
                        __w.Write(LS.General.PathPrefix());

#line default
#line hidden

            __w.Write("images/expand.gif\');\r\n        }\r\n    });\r\n\r\n    $(document).off(\'dblclick\', \'#citrixpools");

#line 21 "Widgets/CitrixOverview.aspx"
                                       __w.Write(TabControlID);

#line default
#line hidden

            __w.Write(" .collapsecitrixpool\');\r\n    $(document).on(\'dblclick\', \'#citrixpools");

#line 22 "Widgets/CitrixOverview.aspx"
                                      __w.Write(TabControlID);

#line default
#line hidden

            // A double click applies the clicked icon's state to every toggle under its parent,
            // including nested ones. Because a double click first fires two click events, the icon
            // is back to its original state when data-collapsed is read here.
            __w.Write(" .collapsecitrixpool\', function (e) {\r\n        var collapsed = $(this).attr(\'data-collapsed\') === \'1\';\r\n        $(this).parent().find(\'.collapsecitrixpool\').each(function () {\r\n            if (collapsed) {\r\n                $(this).parent().find(\'> div\').show();\r\n                $(this).attr(\'data-collapsed\', \'0\');\r\n                $(this).attr(\'src\', \'");

#line 27 "Widgets/CitrixOverview.aspx"
                                __w.Write(LS.General.PathPrefix());

#line default
#line hidden

            __w.Write("images/collapse.gif\');\r\n            } else {\r\n                $(this).parent().find(\'> div\').hide();\r\n                $(this).attr(\'data-collapsed\', \'1\');\r\n                $(this).attr(\'src\', \'");

#line 31 "Widgets/CitrixOverview.aspx"
                                __w.Write(LS.General.PathPrefix());

#line default
#line hidden

            __w.Write("images/expand.gif\');\r\n            }\r\n        });\r\n    });\r\n\r\n    $(document).off(\'click\', \'#citrixpools");

#line 36 "Widgets/CitrixOverview.aspx"
                                        __w.Write(TabControlID);

#line default
#line hidden

            __w.Write(" .showallcitrixdata\');\r\n    $(document).on(\'click\', \'#citrixpools");

#line 37 "Widgets/CitrixOverview.aspx"
                                       __w.Write(TabControlID);

#line default
#line hidden

            // The link's parent is the pools container, so every section class inside it is
            // searched. All their direct child divs are shown, every toggle is set to expanded,
            // and the link becomes a hide link. The delegated hide handler matches on its next
            // click because the selector is checked at click time.
            __w.Write(" .showallcitrixdata\', function (e) {\r\n        e.preventDefault();\r\n        var parent = $(this).parent();\r\n        parent.find(\'.citrixpool\').find(\'> div\').show();\r\n        parent.find(\'.citrixhost\').find(\'> div\').show();\r\n        parent.find(\'.citrixpoolstorages\').find(\'> div\').show();\r\n        parent.find(\'.citrixpoolnetworks\').find(\'> div\').show();\r\n        parent.find(\'.citrixpooldiskimages\').find(\'> div\').show();\r\n        parent.find(\'.citrixpooltemplates\').find(\'> div\').show();\r\n        parent.find(\'.collapsecitrixpool\').attr(\'data-collapsed\', \'0\').attr(\'src\', \'");

#line 46 "Widgets/CitrixOverview.aspx"
                                                                                                                                                                                                                 __w.Write(LS.General.PathPrefix());

#line default
#line hidden

            __w.Write("images/collapse.gif\');\r\n        $(this).attr(\'class\', \'hideallcitrixdata\');\r\n        $(this).html(\'Hide all\');\r\n    });\r\n\r\n    $(document).off(\'click\', \'#citrixpools");

#line 50 "Widgets/CitrixOverview.aspx"
                                        __w.Write(TabControlID);

#line default
#line hidden

            __w.Write(" .hideallcitrixdata\');\r\n    $(document).on(\'click\', \'#citrixpools");

#line 51 "Widgets/CitrixOverview.aspx"
                                       __w.Write(TabControlID);

#line default
#line hidden

            // This mirrors show-all: it hides every section's direct child divs, marks all toggles
            // collapsed, and turns the link back into Show all.
            __w.Write(" .hideallcitrixdata\', function (e) {\r\n        e.preventDefault();\r\n        var parent = $(this).parent();\r\n        parent.find(\'.citrixpool\').find(\'> div\').hide();\r\n        parent.find(\'.citrixhost\').find(\'> div\').hide();\r\n        parent.find(\'.citrixpoolstorages\').find(\'> div\').hide();\r\n        parent.find(\'.citrixpoolnetworks\').find(\'> div\').hide();\r\n        parent.find(\'.citrixpooldiskimages\').find(\'> div\').hide();\r\n        parent.find(\'.citrixpooltemplates\').find(\'> div\').hide();\r\n        parent.find(\'.collapsecitrixpool\').attr(\'data-collapsed\', \'1\').attr(\'src\', \'");

#line 60 "Widgets/CitrixOverview.aspx"
                                                                                                                                                                                                                 __w.Write(LS.General.PathPrefix());

#line default
#line hidden

            __w.Write("images/expand.gif\');\r\n        $(this).attr(\'class\', \'showallcitrixdata\');\r\n        $(this).html(\'Show all\');\r\n    });\r\n\r\n    $(document).off(\'change\', \'#showhosts");

#line 64 "Widgets/CitrixOverview.aspx"
                                     __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\');\r\n    $(document).on(\'change\', \'#showhosts");

#line 65 "Widgets/CitrixOverview.aspx"
                                    __w.Write(TabControlID);

#line default
#line hidden

            // When hosts are checked, the guests box is checked and enabled; when hosts are
            // unchecked, it is unchecked and disabled. The server applies the same rule when it
            // first renders the two boxes.
            __w.Write("\', function () {\r\n        if ($(this).prop(\'checked\')) $(\'#showguests");

#line 66 "Widgets/CitrixOverview.aspx"
                                                            __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\').prop(\'checked\', true).removeAttr(\'disabled\');\r\n        else $(\'#showguests");

#line 67 "Widgets/CitrixOverview.aspx"
                               __w.Write(TabControlID);

#line default
#line hidden

            __w.Write("\').prop(\'checked\', false).attr(\'disabled\', \'disabled\');\r\n    });\r\n</script>\r\n\r\n<div class=\"dragbox-content\">\r\n    <form>\r\n    </form>\r\n    ");

#line 74 "Widgets/CitrixOverview.aspx"
     // Renders the page's child 0, the server form built in __BuildControlWidgetForm, after the
     // empty form element above.
     parameterContainer.Controls[0].RenderControl(__w); 
            __w.Write("\r\n</div>\r\n");

        }
        
        /// <summary>
        /// Runs once per request before the page life cycle. The order matters: base setup first,
        /// then the control tree, then the stored dependencies, then request validation.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Uses the static list that the constructor filled in. Every instance is constructed
            // before it is initialised, so the list is always there.
            this.AddWrappedFileDependencies(global::ASP.widgets_citrixoverview_aspx.@__fileDependencies);
            // Turns on validation of request input. Form, query string and cookie values are
            // checked when they are read, and values that look like markup cause an exception
            // instead of reaching the page.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value that the page framework uses for this page type.
            return 708550509;
        }
        
        /// <summary>
        /// The handler entry point simply passes the request to the base page, which runs the full
        /// life cycle, including FrameworkInitialize and rendering.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
