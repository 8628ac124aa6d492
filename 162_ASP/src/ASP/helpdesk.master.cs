/*
 * Builds the helpdesk area's nested master page. It fills the HeadContent and MainContent regions
 * of the site-wide main.master and offers its own helpdeskhead and helpdeskcontent regions to
 * content pages. FrameworkInitialize registers two builder delegates. Each builder creates child
 * controls (the placeholders and the tab menu bar) and then sets a render delegate. That delegate
 * writes the surrounding markup as literal strings and renders the children by their position in
 * the container. The Render methods read request state from base-class members such as tabid,
 * filterid, hdlook and hdSettings, plus the current user, Session and Application, and choose
 * toolbars, menus and filter lists from the user's permissions and the active tab.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS.Enums;
using LS.Models.Helpdesk;

namespace ASP
{
    /// <summary>
    /// Nearly all of this master's markup is written by the Render methods below rather than by
    /// declared controls, so a layout change means editing string literals. Every render path reads
    /// base-class members such as tabid, filterid, opentabs, filtertabs, hdlook, hdSettings and
    /// ticketstates. These must hold usable values by the time rendering starts, because most of
    /// them are dereferenced without null checks.
    /// </summary>
    public class helpdesk_helpdesk_master : global::helpdesk_helpdesk
    {
        /// <summary>
        /// Holds the content page's template for the helpdeskhead region. BuildHeadPlaceHolder
        /// overwrites it from ContentTemplates whenever that collection exists, so a value set
        /// through the property survives only when ContentTemplates is null. It stays null when the
        /// page supplies nothing for that region, and the placeholder is then left empty.
        /// </summary>
        private ITemplate headTemplate;
        /// <summary>
        /// Same role as headTemplate for the helpdeskcontent region. BuildContentPlaceHolder
        /// refreshes it from ContentTemplates before instantiating it into the body placeholder
        /// that RenderMainContent renders as the container's second child.
        /// </summary>
        private ITemplate contentTemplate;

        /// <summary>
        /// The two names registered here are the keys that BuildHeadPlaceHolder and
        /// BuildContentPlaceHolder later look up in ContentTemplates. A content page's Content
        /// controls refer to them by name, so renaming one side alone leaves that region empty or
        /// unmatched.
        /// </summary>
        public helpdesk_helpdesk_master()
        {
            // Sets the app-relative path of this master so that relative paths inside it resolve
            // against the helpdesk folder rather than the requesting page's folder.
            AppRelativeVirtualPath = "~/helpdesk/helpdesk.master";
            ContentPlaceHolders.Add("helpdeskhead");
            ContentPlaceHolders.Add("helpdeskcontent");
        }

        /// <summary>
        /// TemplateInstance.Single means the template is built once. Controls declared inside a
        /// content page's helpdeskhead block can therefore be reached directly instead of through
        /// repeated instances. TemplateContainer names MasterPage as the container type for
        /// data-binding expressions in that content.
        /// </summary>
        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_helpdeskhead
        {
            get { return headTemplate; }
            set { headTemplate = value; }
        }

        /// <summary>
        /// Same attributes and role as Template_helpdeskhead, for the helpdeskcontent region that
        /// carries the page body.
        /// </summary>
        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_helpdeskcontent
        {
            get { return contentTemplate; }
            set { contentTemplate = value; }
        }

        /// <summary>
        /// Runs before the control tree is built. The base call keeps the normal master setup. The
        /// override then nests this master inside main.master and registers the two builders under
        /// main.master's region names. Those builders do not run here; they run when main.master
        /// instantiates its placeholders. The two literal line breaks become this master's own
        /// top-level children.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            // Must come first so the base class can set up its parser state before content
            // templates and parsed children are added.
            base.FrameworkInitialize();
            // Nests this master inside the site-wide main.master, so the helpdesk layout is
            // rendered within main.master's layout.
            MasterPageFile = "~/main.master";
            // The first argument must name a placeholder that exists in main.master. The builder
            // delegates run later, once per request, when that placeholder builds its content.
            AddContentTemplate("HeadContent", new CompiledTemplateBuilder(BuildHeadContent));
            AddContentTemplate("MainContent", new CompiledTemplateBuilder(BuildMainContent));
            ((IParserAccessor)this).AddParsedSubObject(new LiteralControl("\r\n"));
            ((IParserAccessor)this).AddParsedSubObject(new LiteralControl("\r\n"));
        }

        /// <summary>
        /// Shared by both placeholder builders so that each call returns its own new
        /// ContentPlaceHolder for the current request's control tree.
        /// </summary>
        private static ContentPlaceHolder CreatePlaceHolder()
        {
            if (false) // Mono has no HttpRuntime.WebObjectActivator
                return (ContentPlaceHolder)HttpRuntime.WebObjectActivator.GetService(typeof(ContentPlaceHolder));
            return new ContentPlaceHolder();
        }

        /// <summary>
        /// Builds the helpdeskhead region and fills it from the content page's template.
        /// BuildHeadContent calls it once and adds the result as the only child of the HeadContent
        /// container, so RenderHeadContent reaches it as Controls[0]. The steps mirror
        /// BuildContentPlaceHolder; changes to one usually belong in both.
        /// </summary>
        private ContentPlaceHolder BuildHeadPlaceHolder()
        {
            ContentPlaceHolder placeHolder = CreatePlaceHolder();
            // Assigns the base-class field so other code of this master or page can reach the
            // placeholder directly.
            helpdeskhead = placeHolder;
            // Making this master the template control means that relative URLs and other
            // template-relative resolution inside the region use the master's location.
            placeHolder.TemplateControl = this;
            // The ID matches the region name used as the ContentTemplates key two lines below.
            placeHolder.ID = "helpdeskhead";
            // ContentTemplates is null when no content page supplied any templates, and the check
            // keeps the indexer from throwing. When the collection exists but has no helpdeskhead
            // entry, the lookup gives null, and the test below then skips instantiation.
            if (ContentTemplates != null)
                headTemplate = (ITemplate)ContentTemplates["helpdeskhead"];
            // Instantiates the page's content controls inside the placeholder, so they become part
            // of this master's control tree before rendering.
            if (headTemplate != null)
                InstantiateInContentPlaceHolder(placeHolder, headTemplate);
            return placeHolder;
        }

        /// <summary>
        /// Builds the helpdeskcontent region the same way BuildHeadPlaceHolder builds the head
        /// region. Its result is added second in BuildMainContent, which is why RenderMainContent
        /// renders it as Controls[1], between the left menu and the last-tickets panel.
        /// </summary>
        private ContentPlaceHolder BuildContentPlaceHolder()
        {
            ContentPlaceHolder placeHolder = CreatePlaceHolder();
            helpdeskcontent = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "helpdeskcontent";
            if (ContentTemplates != null)
                contentTemplate = (ITemplate)ContentTemplates["helpdeskcontent"];
            if (contentTemplate != null)
                InstantiateInContentPlaceHolder(placeHolder, contentTemplate);
            return placeHolder;
        }

        /// <summary>
        /// Creates the div that holds the ticket and filter tabs. It has no child controls. The
        /// render delegate set below produces everything between its tags, while the control itself
        /// still writes its start tag (with id hdmenubar and class menubar) and its end tag.
        /// BuildMainContent adds it first, and RenderMainContent renders it as Controls[0].
        /// </summary>
        private HtmlGenericControl BuildMenuBar()
        {
            HtmlGenericControl menuBar = new HtmlGenericControl("div");
            // Assigns the base-class field so the menu bar div can be reached directly, as with
            // the placeholders.
            hdmenubar = menuBar;
            menuBar.TemplateControl = this;
            menuBar.ID = "hdmenubar";
            ((IAttributeAccessor)menuBar).SetAttribute("class", "menubar");
            // RenderMenuBar is called in place of normal child rendering, so all tab markup comes
            // from that method.
            menuBar.SetRenderMethodDelegate(RenderMenuBar);
            return menuBar;
        }

        /// <summary>
        /// Builder for main.master's HeadContent region. It adds the helpdeskhead placeholder as
        /// the container's only child and hands rendering to RenderHeadContent. That method writes
        /// the style and script includes and renders the placeholder at a fixed point among them.
        /// </summary>
        private void BuildHeadContent(Control container)
        {
            ((IParserAccessor)container).AddParsedSubObject(BuildHeadPlaceHolder());
            // Once a render delegate is set, the container stops rendering its own children.
            // RenderHeadContent must therefore call RenderControl on Controls[0], or the page's
            // head content is silently dropped.
            container.SetRenderMethodDelegate(RenderHeadContent);
        }

        /// <summary>
        /// Builder for main.master's MainContent region. The order of the two additions fixes the
        /// indexes RenderMainContent relies on: menu bar at 0 and content placeholder at 1.
        /// Swapping them would put the tab strip where the page body belongs.
        /// </summary>
        private void BuildMainContent(Control container)
        {
            ((IParserAccessor)container).AddParsedSubObject(BuildMenuBar());
            ((IParserAccessor)container).AddParsedSubObject(BuildContentPlaceHolder());
            // As with the head region, the delegate takes over child rendering. RenderMainContent
            // writes the surrounding markup and renders both children by index.
            container.SetRenderMethodDelegate(RenderMainContent);
        }

        /// <summary>
        /// Looks up a display string through LS.Tr in HTML mode, so the result goes straight into
        /// markup. Every visible label in the render methods passes through here or through
        /// TranslateUpper.
        /// </summary>
        private static string Translate(string text)
        {
            return LS.Tr.Do(text, LS.Tr.TranslationEncoding.Html);
        }

        /// <summary>
        /// Translates first and then raises the first character with LS.Strings.UCaseFirst. It is
        /// used for filter-sidebar captions such as Search, From and Select all.
        /// </summary>
        private static string TranslateUpper(string text)
        {
            return LS.Strings.UCaseFirst(Translate(text));
        }

        /// <summary>
        /// HTML-encodes any object, such as DataRow cells, ids and strings, before it goes into
        /// attribute values or text. It is used for database-sourced values throughout the render
        /// methods.
        /// </summary>
        private static string Encode(object value)
        {
            return HttpUtility.HtmlEncode(value);
        }

        /// <summary>
        /// Reads the knowledgebase category map that Session keeps under kbcategories. The keys
        /// decide which categories RenderKnowledgebaseMenu lists, and ContainsValue(true) decides
        /// whether article creation is offered. The property does no check of its own. When the
        /// session entry is absent it returns null, and callers that use ContainsKey, ContainsValue
        /// or Count on it then throw, so the entry must be present before any of those branches
        /// run.
        /// </summary>
        private Dictionary<int, bool> SessionKbCategories
        {
            get { return (Dictionary<int, bool>)Session["kbcategories"]; }
        }

        /// <summary>
        /// Writes the helpdesk part of the page head in this order: CSS and script includes, the
        /// page's helpdeskhead content, an inline style block whose colours depend on admin access
        /// and custom-header settings, and a script block that publishes server values on window
        /// for the helpdesk master script. The colour rules read the first row of
        /// Application["hdlook"], while the window variables and the final script URL read the
        /// base-class hdlook.
        /// </summary>
        private void RenderHeadContent(HtmlTextWriter writer, Control container)
        {
            // Every asset URL in this method is built as prefix plus a path, so all of them change
            // together if the prefix does.
            string prefix = LS.General.PathPrefix();
            // The web version is encoded once and appended to several URLs. A new version
            // therefore produces new URLs for the same files, which makes browsers fetch fresh
            // copies instead of cached ones.
            string version = HttpUtility.HtmlEncode(LS.General.GetWebversion(false));
            var user = LS.User.Current();
            // Assumes Application["hdlook"] holds a table with at least one row; an empty table
            // throws here before anything is written.
            DataRow look = ((DataTable)Application["hdlook"]).Rows[0];
            // customHeader and adminAccess together drive every colour branch below, and admin
            // access takes precedence over a custom header wherever both are tested.
            bool customHeader = LS.Utils.FixDbNull<bool>(look["customheader"]);
            bool adminAccess = user.IsInRole(Permission.AdminAccess);

            writer.Write("\r\n    <link href=\"" + prefix + "css/jquery.multiselect.css\" rel=\"stylesheet\" />\r\n    <link href=\"" + prefix + "css/jquery.multiselect.filter.css\" rel=\"stylesheet\" />\r\n    <link href=\"" + prefix + "fullcalendar/fullcalendar.css?" + version + "\" rel=\"stylesheet\" />\r\n    <link href=\"" + prefix + "fullcalendar/fullcalendar.print.css\" rel=\"stylesheet\" media=\"print\" />\r\n    <link href=\"" + prefix + "css/select2.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n");
            writer.Write("    <script src=\"" + prefix + "js/jquery-ui-timepicker-addon-1.6.3.js.aspx\" type=\"text/javascript\"></script>\r\n    <script src=\"" + prefix + "js/jquery.textarea-expander.js\" type=\"text/javascript\"></script>\r\n    <script src=\"" + prefix + "js/globalize.js\" type=\"text/javascript\"></script>   \r\n    <script src=\"" + prefix + "fullcalendar/fullcalendar.js.aspx?" + version + "\" type=\"text/javascript\"></script>\r\n    <script src=\"" + prefix + "js/JSON2.js\" type=\"text/javascript\" language=\"javascript\"></script>\r\n");
            writer.Write("    <script src=\"" + prefix + "js/jquery.ui.datepicker-eng.js\" type=\"text/javascript\"></script> \r\n    <script src=\"" + prefix + "js/jquery.multiselect.js\" type=\"text/javascript\"></script>  \r\n    <script src=\"" + prefix + "js/jquery.multiselect.filter.js\" type=\"text/javascript\"></script>   \r\n    <script src=\"" + prefix + "js/select2.js\" type=\"text/javascript\" ></script>\r\n    <script src=\"" + prefix + "js/jquery.ui.datepicker-variable.js.aspx?" + version + "\" type=\"text/javascript\" ></script>\r\n");
            // The helpdesk stylesheet is a server page whose output depends on the query flags.
            // For example, an agent with admin access, no custom header and dark mode enabled
            // requests customheader=0&aa=1&agent=1&webversion=<version>&dm=dark. Without dark
            // mode, dm is empty.
            writer.Write("    <link href=\"" + prefix + "css/helpdesk.master.css.aspx?customheader=" + (customHeader ? "1" : "0") + "&aa=" + (adminAccess ? "1" : "0") + "&agent=" + (user.IsAgent() ? "1" : "0") + "&webversion=" + version + "&dm=" + HttpUtility.HtmlEncode(user.DarkMode ? "dark" : "") + "\" rel=\"stylesheet\" type=\"text/css\"/>\r\n");
            // Renders the page's helpdeskhead placeholder after the library includes and before
            // the inline style. Page-level CSS therefore comes after the library sheets in cascade
            // order. This is the only place the placeholder is rendered.
            container.Controls[0].RenderControl(writer);

            // The #underactionsbar background is chosen by the first matching case. Admin access
            // uses the modal surface variable, a custom header uses the look row's
            // selectedtabcolor, and otherwise a fixed grey is used together with a one-pixel
            // upward shift.
            writer.Write("\r\n    <style type=\"text/css\">\r\n        #underactionsbar \r\n        {\r\n\t        ");
            if (adminAccess)
                writer.Write("\r\n\t\t        background-color: var(--surface-modal);\r\n\t        ");
            else if (customHeader)
                writer.Write("\r\n\t\t\t        background-color:" + Encode(look["selectedtabcolor"]) + ";\r\n\t\t        ");
            else
                writer.Write("\r\n\t\t\t        background-color: #cccccc;\r\n\t\t\t        margin-top: -1px;\r\n\t\t        ");
            writer.Write("\r\n        }\r\n        ");
            // Custom tab colours apply only to non-admin users whose look row has a custom header.
            // The four conditional blocks below all test this one flag, so they switch on and off
            // together.
            bool customTabs = !adminAccess && customHeader;
            if (customTabs)
                writer.Write("\r\n            #tickettabs a\r\n            {\r\n\t\t        color:" + Encode(look["tabtext"]) + "\r\n            }\r\n        ");
            // The new-tab link colour is written unconditionally, so the New Tab link keeps the
            // soft primary text colour even when custom tab colours are on.
            writer.Write("\r\n        #tickettabs a.newtablink {\r\n            color: var(--text-primary-soft);\r\n        }\r\n        #tickettabs div.selectedtab a\r\n        {\r\n\t        ");
            if (customTabs)
                writer.Write("\r\n\t\t        color:" + Encode(look["selectedtabtext"]) + "\r\n\t        ");
            writer.Write("\r\n        }\r\n\r\n        #actionsbarright \r\n        {\r\n\t        ");
            if (customTabs)
            {
                // singlebg is parsed from its text with bool.Parse, which accepts only true or
                // false in any case. A DBNull cell becomes an empty string and throws. True picks
                // colorbg and false picks colorgradient2 as the right-hand bar background.
                object background = bool.Parse(look["singlebg"].ToString()) ? look["colorbg"] : look["colorgradient2"];
                writer.Write("\r\n\t\t\t        background-color: " + Encode(background) + ";\r\n\t\t        ");
            }
            else
            {
                writer.Write("\r\n\t\t        background-color: #232323;\r\n\t\t        background-color:" + Encode(look["selectedtabcolor"]) + ";\r\n\t        ");
            }
            writer.Write("\r\n\t        border-left: 1px solid #B6B6B6; \r\n        }\r\n        ");
            // With custom tabs, the background images of both tab classes are removed so that the
            // custom colours are not covered.
            if (customTabs)
                writer.Write("\r\n            #tickettabs div.selectedtab, #tickettabs div.notselectedtab {\r\n                background-image: none;\r\n            }\r\n        ");

            // Each value's text is compared with 'True' in the browser. A boolean's text is True
            // or False, so this turns it back into a JavaScript boolean. For example, a false
            // websiteaccess becomes 'False' === 'True', which is false. The ticket id is
            // HTML-encoded before it goes into the quoted string.
            writer.Write("\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        window.askforemail = '" + askforemail + "' === 'True';\r\n        window.websiteaccess = '" + websiteaccess + "' === 'True';\r\n        window.hdticketid = '" + Encode(TicketID) + "';\r\n");
            // These four colour variables come from the base-class hdlook, not from the look row
            // used for the style block above.
            writer.Write("        window.selectedtabcolor = '" + Encode(hdlook["selectedtabcolor"]) + "';\r\n        window.selectedtabtext = '" + Encode(hdlook["selectedtabtext"]) + "';\r\n        window.tabcolor = '" + Encode(hdlook["tabcolor"]) + "';\r\n        window.tabtext = '" + Encode(hdlook["tabtext"]) + "';\r\n");
            // The currency symbol comes from the current culture's number format. tabscount is the
            // number of entries in filtertabs, the same collection RenderMenuBar turns into filter
            // tabs.
            writer.Write("        window.currency = '" + Server.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol) + "';\r\n        window.firstDayOfWeek = '" + user.Firstdayofweek + "';\r\n        window.tabscount = '" + filtertabs.Count + "';\r\n    </script>\r\n");
            // The main helpdesk script is also a server page keyed by its query values. Because
            // user language and Application["LanguageUpdate"] are part of the URL, that
            // application entry must be set or ToString throws. customheader here is parsed from
            // hdlook with bool.Parse, so that cell must read True or False.
            writer.Write("    <script src=\"" + prefix + "js/helpdesk.master.js.aspx?customheader=" + (bool.Parse(hdlook["customheader"].ToString()) ? "1" : "0") + "&agent=" + (user.IsAgent() ? "1" : "0") + "&aa=" + (adminAccess ? "1" : "0") + "&lang=" + user.Lang + "&langupdate=" + Application["LanguageUpdate"].ToString() + "&webversion=" + version + "&dateformat=" + HttpUtility.HtmlEncode(user.DateFormat) + "\" type=\"text/javascript\" ></script>\r\n");
        }

        /// <summary>
        /// Writes the tab strip inside the menubar div in three passes. First come the open tabs
        /// from opentabs in the collection's order: the dashboard, calendar and knowledgebase tabs,
        /// and the ticket and new-ticket tabs. Next come the filter tabs in ascending key order.
        /// Last comes a New Tab link for agents. An open tab counts as selected when its key equals
        /// tabid, and a filter tab when its key equals filterid. The tickettabs list opened at the
        /// start is closed at the end of this method.
        /// </summary>
        private void RenderMenuBar(HtmlTextWriter writer, Control container)
        {
            string prefix = LS.General.PathPrefix();
            var user = LS.User.Current();
            // Rounded edge images frame each tab on both sides only when websiteaccess is on and
            // dark mode is off. In every other case, tabs are written without them.
            bool edges = websiteaccess && !user.DarkMode;

            // Without websiteaccess, the list gets a small top margin and a smaller font inline;
            // with it, the style string adds nothing.
            writer.Write("\r\n            <div id=\"menuheader\">\r\n                <div>\r\n                <ul style=\"float:left; " + HttpUtility.HtmlEncode(websiteaccess ? "" : "margin-top: 2px; font-size: 12px;") + "\" id=\"tickettabs\">\r\n                    <li style=\"width: 2px; float: left;\"></li>\r\n");
            // Reads each entry with ElementAt, so the order is the collection's enumeration order.
            for (int index = 0; index < opentabs.Count; index++)
            {
                KeyValuePair<int, string> tab = opentabs.ElementAt(index);
                // Keys of -4 and above always pass this test. Keys below -4, the new-ticket tabs,
                // pass only when TicketID is at or below -5 and equal to that key. For example,
                // with TicketID -6, a tab keyed -6 is shown and one keyed -5 is skipped; with
                // TicketID 42, every key below -4 is skipped.
                if (!(tab.Key >= -4 || TicketID <= -5 && TicketID == tab.Key))
                    continue;
                // The calendar tab, key -1, is shown only to agents who also hold ViewCalendar.
                if (tab.Key == -1 && !(user.IsAgent() && user.IsInRole(Permission.ViewCalendar)))
                    continue;
                // Users with AdminAccess get no dashboard tab, key -4.
                if (tab.Key == -4 && user.IsInRole(Permission.AdminAccess))
                    continue;

                writer.Write("\r\n    <li ");
                // Only the dashboard tab's li gets the hddashboardtab id, with relative
                // positioning so content positioned absolutely inside it is placed relative to the
                // tab.
                if (tab.Key == -4)
                    writer.Write("id=\"hddashboardtab\" style=\"position: relative;\"");
                writer.Write(">\r\n    ");
                // The knowledgebase tab, key -3, passes only when kbenabled is true and the user
                // is an agent or kbagentonly is false. For example, with kbenabled True and
                // kbagentonly True, a non-agent does not get this tab. Both settings go through
                // bool.Parse, so they must read True or False.
                if (tab.Key == -3 && !(bool.Parse(hdSettings["kbenabled"].ToString()) && (user.IsAgent() || !bool.Parse(hdSettings["kbagentonly"].ToString()))))
                    continue;

                // selected drives the edge images, the tab class and the kind of close link
                // written below.
                bool selected = tab.Key == tabid;
                // Ticket tabs, keys 0 and above, start hidden through an inline display:none.
                // Every other open tab gets no inline hiding.
                string hidden = tab.Key > -1 ? "display: none;" : "";
                if (edges)
                {
                    if (selected)
                        writer.Write("\r\n           <div style=\"margin-left: 4px; " + hidden + "\">\r\n           <img src=\"" + prefix + "images/tablw.png\" width=\"3\" height=\"21\" style=\"border-bottom: 1px solid #FFFFFF;\" alt=\"\"/></div>\r\n        ");
                    else
                        writer.Write("\r\n            <div style=\"margin-left: 4px; " + hidden + "\">\r\n            <img src=\"" + prefix + "images/tabl.png\" width=\"3\" height=\"21\" style=\"border-bottom: 1px solid #cccccc;\" alt=\"\"/></div>\r\n        ");
                }
                writer.Write("\r\n\r\n<div \r\n    ");
                if (websiteaccess)
                {
                    // With websiteaccess, tab colours come only from the selectedtab and
                    // notselectedtab classes. Without it, the background colour is written inline
                    // from hdlook, using selectedtabcolor or tabcolor.
                    writer.Write(selected ? "\r\n            class=\"selectedtab\" style=\"" : "\r\n            class=\"notselectedtab\" style=\"");
                    writer.Write(hidden + "\"\r\n        ");
                }
                else
                {
                    if (selected)
                        writer.Write("\r\n            class=\"selectedtab\" style=\"background-color:" + Encode(hdlook["selectedtabcolor"]));
                    else
                        writer.Write("\r\n            class=\"notselectedtab\" style=\"background-color:" + Encode(hdlook["tabcolor"]));
                    writer.Write(";" + hidden + "\"\r\n        ");
                }
                writer.Write("\r\n>\r\n\r\n");

                // The link depends on the key: 0 and above open that ticket, -1 the calendar, -3
                // the knowledgebase, -4 the dashboard, and below -4 the new-ticket form for that
                // key. Key -2 gets no link.
                if (tab.Key > -1)
                {
                    // Every ticket tab except the selected one gets the updateabletab class. The
                    // full ticket title goes, encoded, into the link's title attribute.
                    writer.Write("\r\n    <a class=\"opentickettab selecttab " + Encode(tab.Key != tabid ? "updateabletab" : "") + "\" style=\"cursor: pointer; margin-left: 2px; margin-right: 2px;\" href=\"" + prefix + "helpdesk/ticket.aspx?tid=" + tab.Key + "\" title=\"" + Encode(tab.Value) + "\">\r\n");
                    // The label shows the type icon, the ticket number and the title. Titles
                    // longer than 20 characters are cut to 17 characters plus three dots, so the
                    // shown title is never longer than 20. For example, a 25-character subject
                    // shows its first 17 characters and ..., and a 20-character one is shown
                    // whole.
                    writer.Write("        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + LS.WS.HelpdeskActions.GetTicketTypeIcon(tab.Key) + "\" width=\"16\" height=\"16\"/>#" + tab.Key + ": " + Encode(tab.Value.Length > 20 ? tab.Value.Substring(0, 17) + "..." : tab.Value) + " \r\n    </a>\r\n");
                }
                else if (tab.Key == -1)
                {
                    writer.Write("\r\n        <a class=\"selecttab\" style=\"cursor: pointer; margin-left: 2px; margin-right: 2px;\" href=\"" + prefix + "Calendar/Default.aspx\">\r\n            <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/cal.png\" width=\"16\" height=\"16\"/>" + Translate("Calendar") + "\r\n        </a> \r\n");
                }
                else if (tab.Key == -3)
                {
                    writer.Write("\r\n            <a class=\"selecttab\" style=\"cursor: pointer; margin-left: 2px; margin-right: 2px;\" href=\"" + prefix + "Knowledgebase/\">\r\n                <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/cards-stack.png\" width=\"16\" height=\"16\"/>" + Translate("Knowledgebase") + "\r\n            </a>\r\n");
                }
                else if (tab.Key == -4)
                {
                    writer.Write("\r\n    <a class=\"selecttab\" style=\"cursor: pointer; margin-left: 2px; margin-right: 2px;\" href=\"" + prefix + "helpdesk/default.aspx\">\r\n        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/widget.png\" width=\"16\" height=\"16\"/>" + Translate("Dashboard") + "\r\n    </a> \r\n");
                }
                else if (tab.Key < -4)
                {
                    writer.Write("\r\n    <a class=\"selecttab\" style=\"cursor: pointer; margin-left: 2px; margin-right: 2px;\" href=\"" + prefix + "helpdesk/NewTicket.aspx?tid=" + Encode(tab.Key) + "\">\r\n        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/startnew16.png\" width=\"16\" height=\"16\"/>" + Translate("New Ticket") + "\r\n    </a>\r\n");
                }

                // Only ticket tabs (0 and above) and new-ticket tabs (below -4) get a close
                // control. The selected tab's link closes it through Tickets.aspx, with fid taken
                // from GetPrevTabs()[1]. Other tabs get a placeholder href with data-id carrying
                // the key. Key 0 always adds the id newtickettabclose; when it is not selected, it
                // also lacks the closetab class.
                if (tab.Key != -1 && tab.Key != -2 && tab.Key != -3 && tab.Key != -4)
                {
                    if (selected)
                        writer.Write("\r\n        <a " + (tab.Key == 0 ? "id=\"newtickettabclose\"" : "") + " class=\"closingtab\" rel=\"close tab\" href=\"" + prefix + "helpdesk/Tickets.aspx?c=" + tab.Key + "&fid=" + LS.WS.HelpdeskActions2.GetPrevTabs()[1] + "\"><img src=\"" + prefix + "images/close.png\" width=\"10\" height=\"10\" border=\"0\" style=\"padding-left: 4px;\" alt=\"\"/></a>\r\n    ");
                    else
                        writer.Write("\r\n        <a " + (tab.Key == 0 ? "id=\"newtickettabclose\"" : "class=\"closetab\"") + " rel=\"close tab\" href=\"#\" data-id=\"" + Encode(tab.Key) + "\"><img src=\"" + prefix + "images/close.png\" width=\"10\" height=\"10\" border=\"0\" style=\"padding-left: 4px;\" alt=\"\"/></a>\r\n    ");
                }
                writer.Write("\r\n</div>\r\n\r\n    ");
                if (edges)
                {
                    if (selected)
                        writer.Write("\r\n            <div style=\"" + hidden + "\">\r\n            <img src=\"" + prefix + "images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" width=\"3\" height=\"21\" alt=\"\"/></div>\r\n        ");
                    else
                        writer.Write("\r\n            <div style=\"" + hidden + "\">\r\n            <img src=\"" + prefix + "images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\" width=\"3\" height=\"21\" alt=\"\"/></div>\r\n        ");
                }
                writer.Write("\r\n    </li>\r\n    ");
            }

            // Filter tabs are read under user.TabsLock and copied into a SortedDictionary. That
            // gives the loop a key-ordered copy, so keys 7, 2 and 5 render as 2, 5, 7. Other code
            // that takes the same lock cannot change filtertabs while these tabs are written.
            lock (user.TabsLock)
            {
                foreach (KeyValuePair<int, DataRow> filterTab in new SortedDictionary<int, DataRow>(filtertabs))
                {
                    // Filter tabs are matched against filterid, not tabid, so an open tab and a
                    // filter tab can both be marked selected in the same strip.
                    bool selected = filterid == filterTab.Key;
                    DataRow row = filterTab.Value;
                    writer.Write("\r\n   <li data-fid=\"" + filterTab.Key + "\" class=\"filtertab\">");
                    // The edge images follow the same rules as for open tabs, except that filter
                    // tabs are never hidden.
                    if (edges)
                    {
                        if (selected)
                            writer.Write("\r\n           <div style=\"margin-left: 4px;\">\r\n           <img src=\"" + prefix + "images/tablw.png\" width=\"3\" height=\"21\" style=\"border-bottom: 1px solid #FFFFFF;\" alt=\"\"/></div>\r\n        ");
                        else
                            writer.Write("\r\n            <div style=\"margin-left: 4px;\">\r\n            <img src=\"" + prefix + "images/tabl.png\" width=\"3\" height=\"21\" style=\"border-bottom: 1px solid #cccccc;\" alt=\"\"/></div>\r\n        ");
                    }
                    writer.Write("\r\n    <div \r\n        ");
                    // As with open tabs, websiteaccess leaves colours to the CSS classes.
                    // Otherwise selectedtabcolor or tabcolor from hdlook is written inline.
                    if (websiteaccess)
                        writer.Write(selected ? "\r\n                class=\"selectedtab\"\r\n            " : "\r\n                class=\"notselectedtab\"\r\n            ");
                    else if (selected)
                        writer.Write("\r\n                class=\"selectedtab\" style=\"background-color:" + Encode(hdlook["selectedtabcolor"]) + ";\"\r\n            ");
                    else
                        writer.Write("\r\n                class=\"notselectedtab\" style=\"background-color:" + Encode(hdlook["tabcolor"]) + ";\"\r\n            ");

                    // Non-agents always get the layers-stack icon. For agents, a positive filterid
                    // column picks book-open-bookmark, and an empty, zero or negative value picks
                    // bookmark. A non-empty value that is not an integer makes int.Parse throw.
                    string icon = !user.IsAgent() ? "layers-stack.png" : row["filterid"].ToString() != "" && int.Parse(row["filterid"].ToString()) > 0 ? "book-open-bookmark.png" : "bookmark.png";
                    // For non-agents, the link tooltip is always the translated My tickets. Agents
                    // see the row's title, encoded.
                    writer.Write("\r\n    >\r\n    <a class=\"selecttab\" style=\"cursor: pointer; margin-left: 2px; margin-right: 2px;\" href=\"" + prefix + "helpdesk/Tickets.aspx?fid=" + filterTab.Key + "\" title=\"" + (!user.IsAgent() ? Translate("My tickets") : Encode(row["title"])) + "\" id=\"filtertab" + filterTab.Key + "\">\r\n");
                    writer.Write("        <img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/" + icon + "\"/>");

                    // A stored title of exactly "0" becomes the translated New tab label for every
                    // user. Otherwise non-agents see My tickets and agents see the stored title,
                    // encoded.
                    string title = row["title"].ToString() == "0" ? Translate("New tab") : !user.IsAgent() ? Translate("My tickets") : Encode(row["title"]);
                    string cacheKey = filterTab.Key.ToString();
                    // filtercache is keyed by the tab key as a string. A hit appends the cached
                    // count in parentheses; for example, key 3 with a cached 12 shows (12) after
                    // the title. A miss appends nothing.
                    string amount = filtercache.ContainsKey(cacheKey) ? " <span class=\"otherfilteramount\"> (" + filtercache[cacheKey].ToString() + ")</span>" : "";
                    writer.Write(title + amount);
                    writer.Write("</a>\r\n\r\n    ");

                    // Close controls appear only for agents with more than one filter tab, so the
                    // last remaining filter tab has no close control. The selected tab links to
                    // Tickets.aspx with cl set to its key and fid set to GetPrevTabs()[0], or to 0
                    // when that previous tab is the one being closed. Closing tab 4 with previous
                    // 4 gives fid=0, and with previous 2 gives fid=2.
                    if (selected && user.IsAgent() && filtertabs.Count > 1)
                    {
                        int previousTab = LS.WS.HelpdeskActions2.GetPrevTabs()[0];
                        writer.Write("\r\n      <a href=\"" + prefix + "helpdesk/Tickets.aspx?cl=" + filterTab.Key + "&fid=" + (previousTab == filterTab.Key ? 0 : previousTab) + "\" class=\"closingtab\"><img src=\"" + prefix + "images/close.png\" width=\"10\" height=\"10\" border=\"0\" style=\"padding-left: 4px;\" alt=\"\"/></a>\r\n    ");
                    }
                    else if (user.IsAgent() && filtertabs.Count > 1)
                    {
                        // A filter tab that is not selected gets a close link with href # and the
                        // key in data-id, so the page stays in place when it is clicked.
                        writer.Write("\r\n      <a class=\"closefiltertab\" rel=\"close tab\" href=\"#\" data-id=\"" + Encode(filterTab.Key) + "\"><img src=\"" + prefix + "images/close.png\" width=\"10\" height=\"10\" border=\"0\" style=\"padding-left: 4px;\" alt=\"\"/></a>\r\n    ");
                    }
                    writer.Write("\r\n    </div>\r\n\r\n    ");
                    if (edges)
                    {
                        if (selected)
                            writer.Write("\r\n            <div>\r\n            <img src=\"" + prefix + "images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" width=\"3\" height=\"21\" alt=\"\"/></div>\r\n        ");
                        else
                            writer.Write("\r\n            <div>\r\n            <img src=\"" + prefix + "images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\" width=\"3\" height=\"21\" alt=\"\"/></div>\r\n        ");
                    }
                    writer.Write("\r\n    </li>  \r\n");
                }
            }

            // Agents get a trailing New Tab link to Tickets.aspx with newtab=1. Other users cannot
            // add filter tabs from the strip.
            if (user.IsAgent())
            {
                writer.Write("\r\n        <li style=\"text-shadow: none;\">\r\n                <a class=\"newtablink\" href=\"" + prefix + "helpdesk/Tickets.aspx?newtab=1\" style=\"float: left; height: 16px; margin-left: 5px; padding: 1px 6px 3px;\" title=\"" + Translate("New Tab") + "\"><img width=\"10\" height=\"10\" align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/plus.png\" align=\"absbottom\" style=\"float: left; padding-top: 5px;\"/><span style=\"float: left; margin-left: 3px; padding-top: 3px; font-size: 11px;\">" + Translate("New Tab") + "</span></a>\r\n        </li>\r\n   ");
            }
            writer.Write("\r\n</ul>\r\n         ");
        }

        /// <summary>
        /// Writes main.master's MainContent region. It renders the top bar with the tab strip
        /// (child 0), a quick-action button row chosen by tab and permissions, the list or
        /// single-ticket toolbar, the left menu, the page body from the helpdeskcontent placeholder
        /// (child 1), and, for non-admin agents, the last viewed panel. Nearly every choice keys
        /// off tabid and filterid from the base class, and any new tab kind must be added to each
        /// of these tests.
        /// </summary>
        private void RenderMainContent(HtmlTextWriter writer, Control container)
        {
            string prefix = LS.General.PathPrefix();
            var user = LS.User.Current();

            writer.Write("\r\n    <!--   START TOP BAR    -->\r\n    <form></form>\r\n            ");
            // Renders the menubar div built by BuildMenuBar; it must stay the container's first
            // child.
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n            <div class=\"clearall\"></div>\r\n        </div>\r\n    </div> \r\n    <div id=\"fastactionsbar\">\r\n        ");
            bool clientClose;
            // TryParse leaves clientClose false when the setting's text is not True or False, so
            // an odd value turns client close off instead of throwing. The flag is passed to both
            // toolbars and widens their state menus.
            bool.TryParse(hdSettings["clientclose"].ToString(), out clientClose);
            writer.Write("\r\n        <div id=\"underactionsbar\">&nbsp;</div>\r\n        <div style=\"width: 197px;display: inline-block; vertical-align: top;\">\r\n            ");

            // The cell is cast straight to bool. The first row of Application["hdsetup"] must
            // therefore exist and hold a non-null disablehelpdesk value.
            bool helpdeskDisabled = (bool)((DataTable)Application["hdsetup"]).Rows[0]["disablehelpdesk"];
            // At most one primary button is written. The calendar tab gives New event to agents
            // with ManageCalendar. The knowledgebase tab gives New article to full-access users,
            // or to agents allowed to create articles who have a session category marked true.
            // Otherwise New ticket appears when the helpdesk is enabled and the view is a tab
            // above -4 or a filter view.
            if (tabid == -1 && user.IsAgent() && user.IsInRole(Permission.ManageCalendar))
            {
                writer.Write("\r\n                <a href=\"#\" class=\"btn\" id=\"addschedule\"><img src=\"" + prefix + "images/cal_add.png\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\"/>&nbsp;" + LS.Strings.CamelCase(Translate("New event")) + "</a> \r\n            ");
            }
            else if (tabid == -3 && (user.IsInRole(Permission.FullAccess) || user.IsAgent() && user.IsInRole(Permission.CreateKnowledgebaseArticles) && SessionKbCategories.ContainsValue(true)))
            {
                // FullAccess short-circuits the condition, so full-access users get New article
                // without the session category map being read.
                writer.Write("\r\n                <a href=\"#\" class=\"btn\" id=\"addknowledge\" data-testid=\"button-addknowledge\" style=\"margin-left: 10px\"><img src=\"" + prefix + "images/card--plus.png\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\"/>&nbsp;" + LS.Strings.CamelCase(Translate("New article")) + "</a> \r\n            ");
            }
            else if (!helpdeskDisabled && (tabid > -4 || filterid > -99999))
            {
                // The link's tid comes from user.SessionObjects["newticket"], cast to int. That
                // entry must exist and hold an int, or the cast throws.
                writer.Write("\r\n                <a style=\"margin-left: 10px;\" href=\"" + prefix + "helpdesk/NewTicket.aspx?tid=" + (int)((Dictionary<string, object>)user.SessionObjects)["newticket"] + "\" class=\"btn\"><img src=\"" + prefix + "images/startnew16.png\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\"/>&nbsp;" + LS.Strings.CamelCase(Translate("New ticket")) + "</a>\r\n            ");
            }
            // Go to ticket is decided separately from the button above. It appears on ticket tabs
            // above 0 and on filter views, as long as the helpdesk is enabled.
            if (!helpdeskDisabled && (tabid > 0 || filterid > -99999))
            {
                writer.Write("\r\n                <a id=\"gototicket\" style=\"margin-left: 5px;\" href=\"#\" class=\"btn\" title=\"" + Translate("Go to ticket") + "\"><img src=\"" + prefix + "images/layout--arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\"/></a>\r\n            ");
            }
            writer.Write("\r\n        </div>\r\n        ");
            if (tabid > -4 || filterid > -9999)
            {
                writer.Write("\r\n            <div style=\"display: inline-block\">\r\n                <span style=\"height: 25px; border-left: solid 1px #b6b6b6; border-color: var(--border-default);\"></span>\r\n            </div> \r\n        ");
            }

            // Filter views and tab -2 get the list toolbar. Failing that, ticket tabs 0 and above
            // get the single-ticket toolbar. Calendar, knowledgebase, dashboard and new-ticket
            // tabs get neither unless a filter view is active.
            if (filterid > -99999 || tabid == -2)
                RenderTicketListBar(writer, prefix, clientClose);
            else if (tabid > -1)
                RenderTicketBar(writer, prefix, clientClose);

            // The knowledgebase tab gets an empty title holder. The dashboard tab gives agents an
            // Add Widgets link and an empty testdialog container.
            if (tabid == -3)
            {
                writer.Write("\r\n            <div id=\"kbtitle\" style=\"font-weight: bold; margin-left: 10px; margin-top: 5px; display: inline-block\" data-cy=\"knowledgebase-allcategories\"></div>\r\n        ");
            }
            else if (tabid == -4 && user.IsAgent())
            {
                writer.Write("\r\n            <span class=\"sml\" style=\"margin-left: 5px; float: left;\">\r\n                <a href=\"#\" id=\"addc\" style=\"cursor: pointer;\"><img alt=\"\" src=\"" + prefix + "images/plus.png\" width=\"11\" height=\"11\" />&nbsp;" + Translate("Add Widgets") + "</a>\r\n            </span>\r\n            <div id=\"testdialog\"></div>\r\n            \r\n        ");
            }
            writer.Write("\r\n    </div>\r\n\r\n    <!--  END TOP BAR -->\r\n    \r\n    ");

            // The left menu is left out for the dashboard tab and new-ticket tabs unless a filter
            // view is active.
            if (tabid > -4 || filterid > -99999)
                RenderLeftMenu(writer, prefix);

            writer.Write("\r\n    \r\n    <div id=\"hdcontent\">\r\n     ");
            // Renders the page's helpdeskcontent placeholder, which must stay the container's
            // second child. The hidden ticketdescription div follows it inside hdcontent.
            container.Controls[1].RenderControl(writer);
            writer.Write("\r\n     <div id=\"ticketdescription\" class=\"hide\">Text</div>\r\n     </div>\r\n\r\n     ");

            // Only agents without AdminAccess get the hidden last viewed tickets panel.
            if (user.IsAgent() && !user.IsInRole(Permission.AdminAccess))
                RenderLastTickets(writer, prefix);
        }

        /// <summary>
        /// Writes the toolbar for ticket lists. Agents with EditTickets get a select-all checkbox
        /// and a bulk Actions menu. All users get a title area, previous/next paging, a page-size
        /// select and, on filter views, a sort menu. Each submenu and item is guarded by its own
        /// permission test, so adding an action means adding both its markup and its guard here.
        /// </summary>
        private void RenderTicketListBar(HtmlTextWriter writer, string prefix, bool clientClose)
        {
            var user = LS.User.Current();
            if (user.IsAgent() && user.IsInRole(Permission.EditTickets))
            {
                writer.Write("\r\n                <div style=\"margin-left: 6px;display: inline-block\">\r\n                    <input type=\"checkbox\" id=\"selectalltickets\" style=\"margin-right: 15px; margin-top: 5px;\"/>\r\n                    <div id=\"ticketactions\" class=\"btn unicodefont\" style=\"position: relative; font-weight: bold; margin-top: -2px;\">\r\n                            <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/lightning.png\" width=\"16\" height=\"16\"/> " + Translate("Actions") + "&nbsp;&#x25BE;\r\n                            <ul id=\"ticketactionslist\">\r\n                                ");
                // The Change submenu appears when client close is on, the user is a team leader,
                // or the user holds the state, priority or type permission. Team and SLA entries
                // inside it also accept team leaders, so a leader without those permissions still
                // gets the submenu with those two entries.
                if (clientClose || isleader || user.IsInRole(Permission.ChangeTicketState) || user.IsInRole(Permission.ChangeTicketPriority) || user.IsInRole(Permission.ChangeTicketType))
                {
                    writer.Write("\r\n                                    <li class=\"arrowmenu\" id=\"ticketchanges\" style=\"position: relative;\">\r\n                                        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/page_edit.png\" width=\"16\" height=\"16\"/>\r\n                                        <span>" + Translate("Change") + "</span>\r\n                                        <img alt=\"\" src=\"" + prefix + "images/arrow_right.png\" style=\"opacity: 0.7; position: absolute;right: 3px;\"/>\r\n                                        <div style=\"position: absolute; display: none; top: -1px; z-index: 200;\">\r\n                                            <ul style=\"padding: 0px; margin: 0px;\">\r\n                                                ");
                    // The state submenu is offered with client close alone, even without
                    // ChangeTicketState.
                    if (clientClose || user.IsInRole(Permission.ChangeTicketState))
                    {
                        writer.Write("\r\n                                                    <li class=\"arrowmenu\" id=\"closetickets\" style=\"position: relative;\">\r\n                                                        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/Performanceinfo.png\" width=\"16\" height=\"16\"/>\r\n                                                        <span>" + Translate("Change state") + "</span>\r\n                                                        <img alt=\"\" src=\"" + prefix + "images/arrow_right.png\" style=\"opacity: 0.7; position: absolute;right: 3px;\"/>\r\n                                                        <div style=\"position: absolute; display: none; top: -1px; z-index: 200;\">\r\n                                                            <ul style=\"padding: 0px; margin: 0px;\" id=\"stateMenu\">\r\n                                                                ");
                        foreach (State state in ticketstates.Values)
                        {
                            // In this agent-only block, a state is listed when the agent holds
                            // ChangeTicketState, client close is on, or the state's ReplacementID
                            // is 0. For example, an agent without ChangeTicketState and with
                            // client close off sees only states whose ReplacementID is 0.
                            if ((clientClose || user.IsAgent()) && (user.IsAgent() && user.IsInRole(Permission.ChangeTicketState) || clientClose || state.ReplacementID == 0))
                            {
                                // Each entry carries the state id in data-id and shows the name
                                // translated to the user's language, styled by GetStateStyle for
                                // that state id.
                                writer.Write("\r\n                                                                    <li style=\"white-space: nowrap; text-align: left; text-shadow: none; padding: 3px 15px 3px 2px;\" class=\"closeticketsli\" data-id=\"" + Encode(state.StateID) + "\">\r\n                                                                        <span class=\"ticketstate\" style=\"" + LS.WS.HelpdeskActions.GetStateStyle(state.StateID.ToString(), (LS.Models.WebUser)null) + "\">" + Encode(state.GetNameTranslation(user.Lang)) + "</span>\r\n                                                                    </li>\r\n                                                                ");
                            }
                        }
                        writer.Write("\r\n                                                            </ul>\r\n                                                        </div>\r\n                                                    </li>\r\n                                                ");
                    }
                    if (user.IsInRole(Permission.ChangeTicketPriority))
                    {
                        writer.Write("\r\n                                                    <li id=\"changepriorities\">\r\n                                                        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/bar.png\" width=\"16\" height=\"16\"/>\r\n                                                        <span>" + Translate("Change priority") + "</span>\r\n                                                    </li>\r\n                                                ");
                    }
                    if (user.IsInRole(Permission.ChangeTicketType))
                    {
                        writer.Write("\r\n                                                    <li id=\"changetypes\">\r\n                                                        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/160.png\" width=\"16\" height=\"16\"/>\r\n                                                        <span>" + Translate("Change type") + "</span>\r\n                                                    </li>\r\n                                                ");
                    }
                    // Team and SLA changes accept team leaders as well as the matching permission.
                    if (isleader || user.IsInRole(Permission.ChangeTicketTeam))
                    {
                        writer.Write("\r\n                                                    <li class=\"arrowmenu\" id=\"changeteams\" style=\"position: relative;\">\r\n                                                        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/groups.png\" width=\"16\" height=\"16\"/>\r\n                                                        <span>" + Translate("Change team") + "</span>\r\n                                                    </li>\r\n                                                ");
                    }
                    if (isleader || user.IsInRole(Permission.ChangeTicketSla))
                    {
                        writer.Write("\r\n                                                    <li class=\"arrowmenu\" id=\"adjustSLAs\" style=\"position: relative;\">\r\n                                                        <img align=\"absbottom\" src=\"" + prefix + "images/alarm-clock-select-remain.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                        <span>" + Translate("Change SLA") + "</span>\r\n                                                        <img alt=\"\" src=\"" + prefix + "images/arrow_right.png\" style=\"opacity: 0.7; position: absolute;right: 3px;\"/>\r\n                                                        <div style=\"position: absolute; display: none; top: -1px; z-index: 200;\">\r\n                                                            <ul style=\"padding: 0px; margin: 0px;\">\r\n");
                        writer.Write("                                                                <li style=\"white-space: nowrap; text-align: left;\" id=\"increaseslatime\">\r\n                                                                    <img align=\"absbottom\" src=\"" + prefix + "images/alarm-clock-select.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                                    <span>" + Translate("Set time left") + "</span>\r\n                                                                </li>\r\n");
                        writer.Write("                                                                <li style=\" white-space: nowrap; text-align: left;\" id=\"addcustomsla\">\r\n                                                                    <img align=\"absbottom\" src=\"" + prefix + "images/alarm-clock--pencil.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                                    <span>" + Translate("Create custom SLA") + "</span>\r\n                                                                </li>\r\n");
                        writer.Write("                                                                <li style=\"white-space: nowrap; text-align: left;\" id=\"removesla\">\r\n                                                                    <img align=\"absbottom\" src=\"" + prefix + "images/alarm-clock--minus.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                                    <span>" + Translate("Remove SLA") + "</span>\r\n                                                                </li>\r\n                                                            </ul>\r\n                                                        </div>\r\n                                                    </li>\r\n                                                ");
                    }
                    writer.Write("\r\n                                            </ul>\r\n                                        </div>\r\n                                    </li>\r\n                                ");
                }
                // The Agents submenu needs AssignTickets or SubscribeToTickets. Inside it, Assign
                // to me needs AssignToSelf, assign and unassign need AssignTickets, and the
                // subscription items need SubscribeToTickets. An AssignToSelf holder without
                // either outer permission does not get the submenu.
                if (user.IsInRole(Permission.AssignTickets) || user.IsInRole(Permission.SubscribeToTickets))
                {
                    writer.Write("\r\n                                    <li class=\"arrowmenu\" id=\"agentsmenuitem\" style=\"position: relative;\">\r\n                                        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/agent.png\" width=\"16\" height=\"16\"/>\r\n                                        <span>" + Translate("Agents") + "</span>\r\n                                        <img alt=\"\" src=\"" + prefix + "images/arrow_right.png\" style=\"opacity: 0.7; position: absolute;right: 3px;\"/>\r\n                                        <div style=\"position: absolute; display: none; top: -1px; z-index: 200;\">\r\n                                            <ul style=\"padding: 0px; margin: 0px;\">\r\n                                                ");
                    if (user.IsInRole(Permission.AssignToSelf))
                    {
                        writer.Write("\r\n                                                    <li id=\"assigntoself\">\r\n                                                        <img align=\"absbottom\" src=\"" + prefix + "images/user--arrow.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                        <span>" + Translate("Assign to me") + "</span>\r\n                                                    </li>\r\n                                                ");
                    }
                    if (user.IsInRole(Permission.AssignTickets))
                    {
                        writer.Write("\r\n                                                    <li id=\"assigntickets\">\r\n                                                        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/user--arrow.png\" width=\"16\" height=\"16\"/>\r\n                                                        <span>" + Translate("Assign to agent") + "</span>\r\n                                                    </li>\r\n                                                    <li id=\"unassignall\">\r\n                                                        <img align=\"absbottom\" src=\"" + prefix + "images/user--minus.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                        <span>" + Translate("Unassign") + "</span>\r\n                                                    </li>\r\n                                                ");
                    }
                    if (user.IsInRole(Permission.SubscribeToTickets))
                    {
                        // data-type -1 marks subscribing the current user. Types 1, 2 and 3 match
                        // the secondary agent, internal-notes-only and view-only labels written
                        // next to them.
                        writer.Write("\r\n                                                    <li style=\"white-space: nowrap; text-align: left;\" data-type=\"-1\" class=\"addsubscriber\">\r\n                                                        <img alt=\"\" src=\"" + prefix + "images/layer--arrow.png\" width=\"16\" height=\"16\"/>\r\n                                                        <span>" + Translate("Subscribe self") + "</span>\r\n                                                    </li>\r\n");
                        writer.Write("                                                    <li class=\"arrowmenu\" id=\"addsubscriber\" style=\"position: relative;\">\r\n                                                        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/layer--arrow.png\" width=\"16\" height=\"16\"/>\r\n                                                        <span>" + Translate("Add ticket subscriber") + "</span>\r\n                                                        <img alt=\"\" src=\"" + prefix + "images/arrow_right.png\" style=\"opacity: 0.7; position: absolute;right: 3px;\"/>\r\n                                                        <div style=\"position: absolute; display: none; top: -1px; z-index: 200;\">\r\n                                                            <ul style=\"padding: 0px; margin: 0px;\">\r\n");
                        writer.Write("                                                                <li style=\"white-space: nowrap; text-align: left;\" data-type=\"1\" class=\"addsubscriber\">\r\n                                                                    <img alt=\"\" src=\"" + prefix + "images/agent.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n                                                                    <span>" + Translate("Secondary agent") + "</span>\r\n                                                                </li>\r\n");
                        writer.Write("                                                                <li style=\" white-space: nowrap; text-align: left;\" data-type=\"2\" class=\"addsubscriber\">\r\n                                                                    <img alt=\"\" src=\"" + prefix + "images/note.gif\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n                                                                    <span>" + Translate("Limited to internal notes") + "</span>\r\n                                                                </li>\r\n");
                        writer.Write("                                                                <li style=\"white-space: nowrap; text-align: left;\" data-type=\"3\" class=\"addsubscriber\">\r\n                                                                    <img alt=\"\" src=\"" + prefix + "images/eye.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n                                                                    <span>" + Translate("Can only view tickets") + "</span>\r\n                                                                </li>\r\n                                                            </ul>\r\n                                                        </div>\r\n                                                    </li>\r\n");
                        writer.Write("                                                    <li id=\"removesubscriptions\">\r\n                                                        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/layers--minus.png\" width=\"16\" height=\"16\"/>\r\n                                                        <span>" + Translate("Remove my subscriptions") + "</span>\r\n                                                    </li>\r\n                                                ");
                    }
                    writer.Write("\r\n                                            </ul>\r\n                                        </div>\r\n                                    </li>\r\n                                ");
                }
                if (user.IsInRole(Permission.EditFollowUps))
                {
                    // Each data-length value matches the label beside it: 0 is Today, 7, 15 and 30
                    // are day counts, -1 is No date, -2 is Custom and -3 is Remove follow up.
                    writer.Write("\r\n                                    <li class=\"arrowmenu\" id=\"addfollowup\" style=\"position: relative;\">\r\n                                        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/flag.png\" width=\"16\" height=\"16\"/>\r\n                                        <span>" + Translate("Add/edit follow up") + "</span>\r\n                                        <img alt=\"\" src=\"" + prefix + "images/arrow_right.png\" style=\"opacity: 0.7; position: absolute;right: 3px;\"/>\r\n                                        <div style=\"position: absolute; display: none; top: -1px; z-index: 200;\">\r\n                                            <ul style=\"padding: 0px; margin: 0px;\">\r\n");
                    writer.Write("                                                <li style=\"white-space: nowrap; text-align: left;\" class=\"followupedit\" data-length=\"0\">\r\n                                                    <img align=\"absbottom\" src=\"" + prefix + "images/flag_red.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                    <span>" + Translate("Today") + "</span>\r\n                                                </li>\r\n");
                    writer.Write("                                                <li style=\"white-space: nowrap; text-align: left;\" class=\"followupedit\" data-length=\"7\">\r\n                                                    <img align=\"absbottom\" src=\"" + prefix + "images/flag_orange.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                    <span>7 " + Translate("days") + "</span>\r\n                                                </li>\r\n");
                    writer.Write("                                                <li style=\"white-space: nowrap; text-align: left;\" class=\"followupedit\" data-length=\"15\">\r\n                                                    <img align=\"absbottom\" src=\"" + prefix + "images/flag_yellow.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                    <span>15 " + Translate("days") + "</span>\r\n                                                </li>\r\n");
                    writer.Write("                                                <li style=\"white-space: nowrap; text-align: left;\" class=\"followupedit\" data-length=\"30\">\r\n                                                    <img align=\"absbottom\" src=\"" + prefix + "images/flag_yellow.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                    <span>30 " + Translate("days") + "</span>\r\n                                                </li>\r\n");
                    writer.Write("                                                <li style=\"white-space: nowrap; text-align: left;\" class=\"followupedit\" data-length=\"-1\">\r\n                                                    <img align=\"absbottom\" src=\"" + prefix + "images/flag_blue.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                    <span>" + Translate("No date") + "</span>\r\n                                                </li>\r\n");
                    writer.Write("                                                <li style=\"white-space: nowrap; text-align: left;\" class=\"followupedit\" data-length=\"-2\">\r\n                                                    <img align=\"absbottom\" src=\"" + prefix + "images/flag_purple.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                    <span>" + Translate("Custom...") + "</span>\r\n                                                </li>\r\n");
                    writer.Write("                                                <li style=\"white-space: nowrap; text-align: left;\" class=\"followupedit\" data-length=\"-3\">\r\n                                                    <img align=\"absbottom\" src=\"" + prefix + "images/flag_grey.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                    <span>" + Translate("Remove follow up") + "</span>\r\n                                                </li>\r\n                                            </ul>\r\n                                        </div>\r\n                                    </li>\r\n                                ");
                }
                // Add asset and Open all in separate tabs need no permission beyond the outer
                // agent and EditTickets test.
                writer.Write("\r\n                                    \r\n\r\n                                <li id=\"addasset\">\r\n                                    <img align=\"absbottom\" src=\"" + prefix + "images/block--plus.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                    <span>" + Translate("Add asset") + "</span>\r\n                                </li>\r\n                                <li id=\"tickstonewtab\">\r\n                                    <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/layer--plus.png\" width=\"16\" height=\"16\"/>\r\n                                    <span>" + Translate("Open all in separate tabs") + "</span>\r\n                                </li>\r\n                                ");
                if (user.IsInRole(Permission.IgnoreTickets))
                {
                    writer.Write("\r\n                                    <li id=\"spamtickets\">\r\n                                        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/layout_ignore.png\" width=\"16\" height=\"16\"/>\r\n                                        <span>" + Translate("Ignore Ticket") + "</span>\r\n                                    </li>\r\n                                ");
                }
                if (user.IsInRole(Permission.SetPersonal))
                {
                    writer.Write("\r\n                                    <li class=\"arrowmenu\" id=\"setpersonal\" style=\"position: relative;\">\r\n                                        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/user_comment.png\" width=\"16\" height=\"16\"/>\r\n                                        <span>" + Translate("Set/unset personal") + "</span>\r\n                                        <img alt=\"\" src=\"" + prefix + "images/arrow_right.png\" style=\"opacity: 0.7; position: absolute;right: 3px;\"/>\r\n                                        <div style=\"position: absolute; display: none; top: -1px; z-index: 200;\">\r\n                                            <ul style=\"padding: 0px; margin: 0px;\">\r\n");
                    writer.Write("                                                <li style=\"white-space: nowrap; text-align: left;\" id=\"setpersonalon\">\r\n                                                    <img align=\"absbottom\" src=\"" + prefix + "images/user_comment.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                    <span>" + Translate("Set personal") + "</span>\r\n                                                </li>\r\n");
                    writer.Write("                                                <li style=\"white-space: nowrap; text-align: left;\" id=\"setpersonaloff\">\r\n                                                    <img align=\"absbottom\" src=\"" + prefix + "images/user_comment_del.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                    <span>" + Translate("Unset personal") + "</span>\r\n                                                </li>\r\n                                            </ul>\r\n                                        </div>\r\n                                    </li>\r\n                                ");
                }
                // Merging needs both the allowmerging setting, parsed with bool.Parse so it must
                // read True or False, and the MergeTickets permission.
                if (bool.Parse(hdSettings["allowmerging"].ToString()) && user.IsInRole(Permission.MergeTickets))
                {
                    writer.Write("\r\n                                    <li id=\"mergetickets\">\r\n                                        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/arrow-merge.png\" width=\"16\" height=\"16\"/>\r\n                                        <span>" + Translate("Merge tickets") + "</span>\r\n                                    </li>\r\n                                ");
                }
                if (user.IsAgent() && user.IsInRole(Permission.DeleteTickets))
                {
                    writer.Write("\r\n                                    <li id=\"deletetickets\">\r\n                                        <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/layers-delete.png\" width=\"16\" height=\"16\"/>\r\n                                        <span>" + Translate("Delete tickets") + "</span>\r\n                                    </li>\r\n                                ");
                }
                writer.Write("\r\n                            </ul>\r\n                    </div>\r\n                </div>\r\n            ");
            }

            // Filter views get the filter title selector. Other list views (tab -2) get an empty
            // summaryresults holder in its place.
            if (filterid > -99999)
            {
                writer.Write("\r\n                <div ");
                if (user.IsAgent())
                    writer.Write("class=\"btn\"");
                writer.Write(" style=\"font-weight: bold; display: inline-block; margin-left: 20px; margin-top: " + (!user.IsAgent() ? "5" : "-2") + "px; position: relative;\" id=\"selectcustomfilter\">\r\n                    ");
                if (user.IsAgent())
                    writer.Write("<span style=\"float: left;\"><img  align=\"absbottom\" src=\"" + prefix + "images/book-bookmark.png\" width=\"16\" height=\"16\" alt=\"\"/>&nbsp;</span>");
                // Agents start with the All tickets (filtered) title and a dropdown of saved
                // filters. Other users see only My tickets, with no dropdown or button styling.
                writer.Write("\r\n                    <span id=\"ticketstitle\" data-id=\"0\">" + (user.IsAgent() ? Translate("All tickets (filtered)") : Translate("My tickets")) + "</span>\r\n                    <span id=\"ticketsshown\"></span>\r\n                    ");
                if (user.IsAgent())
                {
                    writer.Write("\r\n                        &nbsp;<span id=\"ticketstitlearrow\" class=\"unicodefont\">&#x25BE;</span>\r\n                        <span>\r\n                            <a style=\"display: none;\" id=\"delcustomfilter\" href=\"#\"><img src=\"" + prefix + "images/delete.png\" alt=\"Delete\" width=\"10\" height=\"10\"/></a>\r\n                        </span>\r\n                        <div style=\"display: none; position: absolute; top: 25px; left: 0px; min-width: 200px;\">\r\n                            <ul style=\"list-style: none; margin: 0px 20px 0px 0px; padding: 0; width: 100%; position: relative; max-height: 500px; overflow-y: auto;\">\r\n                                ");
                    foreach (DataRow filter in customticketfilters.Rows)
                    {
                        // A saved filter is editable for FullAccess holders or when its userid
                        // text equals the current user's id text. data-edit carries 1 or 0
                        // accordingly, and each entry also links to open that filter in a new
                        // tickets tab.
                        bool editable = user.IsInRole(Permission.FullAccess) || filter["userid"].ToString() == user.UserId.ToString();
                        writer.Write("\r\n                                    <li data-id=\"" + Encode(filter["filterid"]) + "\" data-edit=\"" + (editable ? "1" : "0") + "\">" + Encode(filter["title"]) + "<a class=\"filterToNewTab\" style=\"float: right;\" href=\"" + prefix + "helpdesk/Tickets.aspx?ff=" + Encode(filter["filterid"]) + "\"><img src=\"" + prefix + "images/book-open-bookmark-arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" title=\"" + Translate("Open in new tickets tab") + "\"/></a></li>\r\n                                ");
                    }
                    writer.Write("\r\n                            </ul>\r\n                        </div>\r\n                    ");
                }
                writer.Write("\r\n                </div>\r\n            ");
            }
            else
            {
                writer.Write("\r\n                <div id=\"summaryresults\" style=\"display: inline-block; font-weight: bold; margin-left: 30px; margin-top: 5px;\"></div>\r\n            ");
            }

            // Previous and next start with the disabled class, and the page label starts empty.
            writer.Write("\r\n\r\n            <div style=\"margin-top: 5px; margin-left: 25px;display: inline-block\">\r\n                <a href=\"#\" id=\"prevtickets\" class=\"disabled prevbtn\"><img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-left: -1px; margin-right: 5px;\" src=\"" + prefix + "css/images/back_enabled.png\"/>&nbsp;" + Translate("Previous") + "</a>\r\n                <span> - </span>\r\n                <span id=\"pagetickets\" style=\"font-weight: bold; margin-left: 5px; margin-right: 5px;\"></span>\r\n                <span> - </span>\r\n");
            // The page-size select offers 100, 250, 500 and 1000, with 100 preselected.
            writer.Write("                <a href=\"#\" id=\"nexttickets\" class=\"disabled nextbtn\">" + Translate("Next") + "&nbsp;<img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-right: -1px; margin-left: 5px;\" src=\"" + prefix + "css/images/forward_enabled.png\"></a>\r\n            </div>\r\n        \r\n            <div style=\"float: right; margin-right: 15px; margin-top: 0px;\">\r\n                <select id=\"ticketsperpage\">\r\n                    <option value=\"100\" selected=\"selected\">100</option>\r\n                    <option value=\"250\">250</option>\r\n                    <option value=\"500\">500</option>\r\n                    <option value=\"1000\">1000</option>\r\n                </select>\r\n            </div>\r\n\r\n            ");

            // The sort menu lists eight columns for everyone and three more for agents (Li9 to
            // Li11). Li1 starts active, the hidden sortcolumn starts at 0, and the order link
            // starts at desc with the Z to A label.
            if (filterid > -99999)
            {
                writer.Write("\r\n                <a href=\"#\" id=\"sortorder\" data-sortorder=\"desc\" style=\"float: right; margin-right: 10px; margin-top: 4px; height: 20px;\"><img alt=\"\" align=\"absbottom\" src=\"" + prefix + "images/sort_decrease.png\" width=\"16\" height=\"16\"/>&nbsp;" + Translate("Sort Z to A") + "</a>\r\n                <div id=\"sortbtn\" class=\"btn unicodefont\" style=\"float: right; position: relative; font-weight: bold; margin-top: 0px; margin-right: 7px;\">\r\n                    <div id=\"sortbtncurrent\">" + Translate("Sort") + "</div>\r\n                    <ul id=\"sortlist\" style=\"display: none;\">\r\n");
                writer.Write("                        <li id=\"Li1\" class=\"active\" title=\"" + Translate("Ticket number") + "\"><span>" + Translate("Ticket number") + "</span></li>\r\n");
                writer.Write("                        <li id=\"Li2\" title=\"" + Translate("Subject") + "\"><span>" + Translate("Subject") + "</span></li>\r\n");
                writer.Write("                        <li id=\"Li3\" title=\"" + Translate("User name") + "\"><span>" + Translate("User name") + "</span></li>\r\n");
                writer.Write("                        <li id=\"Li4\" title=\"" + Translate("Last changed") + "\"><span>" + Translate("Last changed") + "</span></li>\r\n");
                writer.Write("                        <li id=\"Li5\" title=\"" + Translate("Type") + "\"><span>" + Translate("Type") + "</span></li>\r\n");
                writer.Write("                        <li id=\"Li6\" title=\"" + Translate("Agent name") + "\"><span>" + Translate("Agent name") + "</span></li>\r\n");
                writer.Write("                        <li id=\"Li7\" title=\"" + Translate("State") + "\"><span>" + Translate("State") + "</span></li>\r\n");
                writer.Write("                        <li id=\"Li8\" title=\"" + Translate("Priority") + "\"><span>" + Translate("Priority") + "</span></li>\r\n                        ");
                if (user.IsAgent())
                {
                    writer.Write("\r\n                            <li id=\"Li9\" title=\"" + Translate("SLA time left") + "\"><span>" + Translate("SLA time left") + "</span></li>\r\n");
                    writer.Write("                            <li id=\"Li10\" title=\"" + Translate("Follow up") + "\"><span>" + Translate("Follow up") + "</span></li>\r\n");
                    writer.Write("                            <li id=\"Li11\" title=\"" + Translate("Last user note") + "\"><span>" + Translate("Last user note") + "</span></li>\r\n                        ");
                }
                writer.Write("\r\n                    </ul>\r\n                    <input type=\"hidden\" id=\"sortcolumn\" value=\"0\"/>\r\n                </div>\r\n            ");
            }
        }

        /// <summary>
        /// Writes the toolbar for a single ticket: go to last note, an Actions menu, Close Ticket,
        /// Edit, and the follow-up and SLA status boxes. canEdit comes from
        /// TicketController.HasEditRights for the tid query value. Most agent items also require
        /// it, while client close and states with ReplacementID 0 can get past it.
        /// </summary>
        private void RenderTicketBar(HtmlTextWriter writer, string prefix, bool clientClose)
        {
            var user = LS.User.Current();
            // Without a tid query value, canEdit defaults to true. A tid that is not an integer
            // makes int.Parse throw before anything is written.
            bool canEdit = Request["tid"] != null ? LS.Controllers.Helpdesk.TicketController.HasEditRights(int.Parse(Request["tid"])) : true;

            writer.Write("\r\n        <div style=\"margin-left: 15px; display: inline-block;\">\r\n            <span style=\" margin-right: 20px;\"><a href=\"#noteanchor\" id=\"gotolastnote\" name=\"gotolastnote\" class=\"btn\"><img align=\"absbottom\" src=\"" + prefix + "images/arrowbottom.png\" alt=\"\" width=\"16\" height=\"16\"/> " + Translate("Go to last note") + "</a></span>\r\n            ");
            // Non-agents always get the Actions menu and the Close Ticket check; agents need
            // EditTickets.
            if (!user.IsAgent() || user.IsInRole(Permission.EditTickets))
            {
                writer.Write("\r\n                <div id=\"ticketoptions\" style=\"position: relative; font-weight: bold\" class=\"btn unicodefont\"><img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/lightning.png\" width=\"16\" height=\"16\"/> " + Translate("Actions") + "&nbsp;&#x25BE;\r\n                    <ul style=\"display: none;\">");
                // Client close alone shows the Change submenu even when canEdit is false.
                // Otherwise canEdit plus team leadership or one of the state, priority, type or
                // field permissions is needed.
                if (clientClose || canEdit && (isleader || user.IsInRole(Permission.ChangeTicketState) || user.IsInRole(Permission.ChangeTicketPriority) || user.IsInRole(Permission.ChangeTicketType) || user.IsInRole(Permission.EditTicketFields)))
                {
                    writer.Write("\r\n                            <li class=\"arrowmenu\" id=\"ticketchanges\" style=\"position: relative;\">\r\n                                <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/page_edit.png\" width=\"16\" height=\"16\"/>\r\n                                <span>" + Translate("Change") + "</span>\r\n                                <img alt=\"\" src=\"" + prefix + "images/arrow_right.png\" style=\"opacity: 0.7; position: absolute;right: 3px;\"/>\r\n                                <div style=\"position: absolute; display: none; top: -15px; z-index: 200;\">\r\n                                    <ul style=\"padding: 0px; margin: 0px;\">\r\n                                        ");
                    if (clientClose || canEdit && user.IsInRole(Permission.ChangeTicketState))
                    {
                        writer.Write("\r\n                                            <li class=\"arrowmenu\" id=\"closetickets\" style=\"position: relative;\">\r\n                                                <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/Performanceinfo.png\" width=\"16\" height=\"16\"/>\r\n                                                <span>" + Translate("Change state") + "</span>\r\n                                                <img alt=\"\" src=\"" + prefix + "images/arrow_right.png\" style=\"opacity: 0.7; position: absolute;right: 3px;\"/>\r\n                                                <div style=\"position: absolute; display: none; top: -15px; z-index: 200;\">\r\n                                                    <ul id=\"stateMenu\" style=\"padding: 0px; margin: 0px;\"> \r\n                                                        ");
                        foreach (State state in ticketstates.Values)
                        {
                            // A state is listed when either the user may change states (as an
                            // agent with ChangeTicketState, or through client close) and canEdit
                            // holds, or the state's ReplacementID is 0. In every case the state
                            // with id 1 also needs hasCloseRights. For example, an agent with
                            // ChangeTicketState and canEdit but without hasCloseRights sees every
                            // state except id 1.
                            if (((user.IsAgent() && user.IsInRole(Permission.ChangeTicketState) || clientClose) && canEdit || state.ReplacementID == 0) && (hasCloseRights || state.StateID != 1))
                            {
                                // The translated state name is first-letter upper-cased and
                                // encoded, and the state id goes into data-id.
                                writer.Write("\r\n                                                            <li style=\"white-space: nowrap; text-align: left; text-shadow: none; padding: 3px 15px 3px 2px;\" class=\"closeticketli\" data-id=\"" + Encode(state.StateID) + "\"><span class=\"ticketstate\" style=\"" + LS.WS.HelpdeskActions.GetStateStyle(state.StateID.ToString(), (LS.Models.WebUser)null) + "\">" + Encode(LS.Strings.UCaseFirst(state.GetNameTranslation(user.Lang))) + "</span></li>\r\n                                                        ");
                            }
                        }
                        writer.Write("\r\n                                                    </ul>\r\n                                                </div>\r\n                                            </li>\r\n                                        ");
                    }
                    if (user.IsAgent() && user.IsInRole(Permission.ChangeTicketPriority) && canEdit)
                    {
                        writer.Write("\r\n                                            <li id=\"changepriority\">\r\n                                                <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/bar.png\" width=\"16\" height=\"16\"/>\r\n                                                <span>" + Translate("Change priority") + "</span>\r\n                                            </li>\r\n                                        ");
                    }
                    if (user.IsAgent() && user.IsInRole(Permission.ChangeTicketType) && canEdit)
                    {
                        writer.Write("\r\n                                            <li id=\"changetype\">\r\n                                                <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/160.png\" width=\"16\" height=\"16\"/>\r\n                                                <span>" + Translate("Change type") + "</span>\r\n                                            </li>\r\n                                        ");
                    }
                    if (user.IsAgent() && (isleader || user.IsInRole(Permission.ChangeTicketTeam)) && canEdit)
                    {
                        writer.Write("\r\n                                            <li class=\"arrowmenu\" id=\"changeteams\" style=\"position: relative;\">\r\n                                                <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/groups.png\" width=\"16\" height=\"16\"/>\r\n                                                <span>" + Translate("Change team") + "</span>\r\n                                            </li>\r\n                                        ");
                    }
                    if (user.IsAgent() && (isleader || user.IsInRole(Permission.ChangeTicketSla)) && canEdit)
                    {
                        // Change SLA is written with display:none and starts hidden. The unassign,
                        // add subscriber and unset personal items below start hidden the same way.
                        writer.Write("\r\n                                            <li class=\"arrowmenu\" id=\"adjustSLAs\" style=\"position: relative; display: none;\">\r\n                                                <img align=\"absbottom\" src=\"" + prefix + "images/alarm-clock-select-remain.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                <span>" + Translate("Change SLA") + "</span>\r\n                                                <img alt=\"\" src=\"" + prefix + "images/arrow_right.png\" style=\"opacity: 0.7; position: absolute;right: 3px;\"/>\r\n                                                <div style=\"position: absolute; display: none; top: -15px; z-index: 200;\">\r\n                                                    <ul style=\"padding: 0px; margin: 0px;\">\r\n");
                        writer.Write("                                                        <li style=\"white-space: nowrap; text-align: left;\" id=\"increaseslatime\">\r\n                                                            <img align=\"absbottom\" src=\"" + prefix + "images/alarm-clock-select.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                            <span>" + Translate("Set time left") + "</span>\r\n                                                        </li>\r\n");
                        writer.Write("                                                        <li style=\" white-space: nowrap; text-align: left;\" id=\"addcustomsla\">\r\n                                                            <img align=\"absbottom\" src=\"" + prefix + "images/alarm-clock--pencil.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                            <span>" + Translate("Create custom SLA") + "</span>\r\n                                                        </li>\r\n");
                        writer.Write("                                                        <li style=\"white-space: nowrap; text-align: left;\" id=\"removesla\">\r\n                                                            <img align=\"absbottom\" src=\"" + prefix + "images/alarm-clock--minus.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                            <span>" + Translate("Remove SLA") + "</span>\r\n                                                        </li>\r\n                                                    </ul>\r\n                                                </div>\r\n                                            </li>\r\n                                        ");
                    }
                    writer.Write("\r\n                                    </ul>\r\n                                </div>\r\n                            </li>\r\n                        ");
                }
                // The full Users submenu needs an agent with EditTicketUsers and canEdit.
                if (user.IsAgent() && user.IsInRole(Permission.EditTicketUsers) && canEdit)
                {
                    writer.Write("\r\n                            <li class=\"arrowmenu\" id=\"clientactionsmenu\" style=\"position: relative;\">\r\n                                <img align=\"absbottom\" src=\"" + prefix + "images/userswidget.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                <span>" + Translate("Users") + "</span>\r\n                                <img alt=\"\" src=\"" + prefix + "images/arrow_right.png\" style=\"opacity: 0.7; position: absolute;right: 3px;\"/>\r\n                                <div style=\"position: absolute; display: none; top: -15px; z-index: 200;\">\r\n                                    <ul style=\"padding: 0px; margin: 0px;\">\r\n");
                    writer.Write("                                        <li style=\"white-space: nowrap; text-align: left;\" id=\"changeuser\">\r\n                                            <img align=\"absbottom\" src=\"" + prefix + "images/groups.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                            <span>" + Translate("Change user") + "</span>\r\n                                        </li>\r\n");
                    writer.Write("                                        <li style=\"white-space: nowrap; text-align: left;\" id=\"edittickclient\">\r\n                                            <img align=\"absbottom\" src=\"" + prefix + "images/user-edit.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                            <span>" + Translate("Edit user data") + "</span>\r\n                                        </li>\r\n");
                    writer.Write("                                        <li style=\"white-space: nowrap; text-align: left;\" id=\"addccclient\">\r\n                                            <img align=\"absbottom\" src=\"" + prefix + "images/users--plus.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                            <span>" + Translate("Add CC user(s)") + "</span>\r\n                                        </li>\r\n");
                    writer.Write("                                        <li style=\"white-space: nowrap; text-align: left;\" id=\"removeccclient\">\r\n                                            <img align=\"absbottom\" src=\"" + prefix + "images/user-delete.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                            <span>" + Translate("Remove CC user(s)") + "</span>\r\n                                        </li>\r\n                                    </ul>\r\n                                </div>\r\n                            </li>\r\n                        ");
                }
                // This condition is the negation of the Users submenu test above, combined with
                // clientcc. At most one of the two places therefore emits the id addccclient. This
                // version starts hidden and carries the clientaddccclient class.
                if ((!user.IsAgent() || !canEdit || !user.IsInRole(Permission.EditTicketUsers)) && clientcc)
                {
                    writer.Write("\r\n                            <li style=\"white-space: nowrap; width: 185px; text-align: left; display: none;\" id=\"addccclient\" class=\"clientaddccclient\">\r\n                                <img align=\"absbottom\" src=\"" + prefix + "images/users--plus.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                <span>" + Translate("Add CC user") + "</span>\r\n                            </li>\r\n                        ");
                }
                if (user.IsAgent() && (user.IsInRole(Permission.AssignTickets) || user.IsInRole(Permission.SubscribeToTickets)) && canEdit)
                {
                    writer.Write("\r\n                                <li class=\"arrowmenu\" id=\"agentsmenuitem\" style=\"position: relative;\">\r\n                                    <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/agent.png\" width=\"16\" height=\"16\"/>\r\n                                    <span>" + Translate("Agents") + "</span>\r\n                                    <img alt=\"\" src=\"" + prefix + "images/arrow_right.png\" style=\"opacity: 0.7; position: absolute;right: 3px;\"/>\r\n                                    <div style=\"position: absolute; display: none; top: -15px; z-index: 200;\">\r\n                                        <ul style=\"padding: 0px; margin: 0px;\">\r\n                                            ");
                    if (user.IsInRole(Permission.AssignToSelf))
                    {
                        writer.Write("\r\n                                                <li id=\"assigntoself\">\r\n                                                    <img align=\"absbottom\" src=\"" + prefix + "images/user--arrow.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                    <span>" + Translate("Assign to me") + "</span>\r\n                                                </li>\r\n                                            ");
                    }
                    if (user.IsInRole(Permission.AssignTickets))
                    {
                        // Assign and unassign are plain links to HelpdeskActions.aspx, with the
                        // action named in the query string.
                        writer.Write("\r\n                                                <li id=\"assign\">\r\n                                                    <img align=\"absbottom\" src=\"" + prefix + "images/user--arrow.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                    <span><a href=\"" + prefix + "helpdesk/HelpdeskActions.aspx?action=assigntickets\">" + Translate("Assign to agent") + "</a></span>\r\n                                                </li>\r\n");
                        writer.Write("                                                <li id=\"unassign\" style=\"display: none;\">\r\n                                                    <img align=\"absbottom\" src=\"" + prefix + "images/user--minus.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                                    <span><a href=\"" + prefix + "helpdesk/HelpdeskActions.aspx?action=unassign\">" + Translate("Unassign") + "</a></span>\r\n                                                </li>\r\n                                            ");
                    }
                    if (user.IsInRole(Permission.SubscribeToTickets))
                    {
                        writer.Write("\r\n                                                <li style=\"white-space: nowrap; width: 185px; text-align: left;\" data-type=\"-1\" class=\"addsubscriber\">\r\n                                                    <img alt=\"\" src=\"" + prefix + "images/layer--arrow.png\" width=\"16\" height=\"16\"/>\r\n                                                    <span>" + Translate("Subscribe self") + "</span>\r\n                                                </li>\r\n");
                        writer.Write("                                                <li class=\"arrowmenu\" id=\"addsubscriber\" style=\"position: relative; display: none;\">\r\n                                                    <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/layer--arrow.png\" width=\"16\" height=\"16\"/>\r\n                                                    <span>" + Translate("Add ticket subscriber") + "</span>\r\n                                                    <img alt=\"\" src=\"" + prefix + "images/arrow_right.png\" style=\"opacity: 0.7; position: absolute;right: 3px;\"/>\r\n                                                    <div style=\"position: absolute; display: none; top: -15px; z-index: 200;\">\r\n                                                        <ul style=\"padding: 0px; margin: 0px;\">\r\n");
                        writer.Write("                                                            <li style=\"white-space: nowrap; text-align: left;\" data-type=\"1\" class=\"addsubscriber\">\r\n                                                                <img alt=\"\" src=\"" + prefix + "images/agent.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n                                                                <span>" + Translate("Secondary agent") + "</span>\r\n                                                            </li>\r\n");
                        writer.Write("                                                            <li style=\" white-space: nowrap; text-align: left;\" data-type=\"2\" class=\"addsubscriber\">\r\n                                                                <img alt=\"\" src=\"" + prefix + "images/note.gif\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n                                                                <span>" + Translate("Limited to internal notes") + "</span>\r\n                                                            </li>\r\n");
                        writer.Write("                                                            <li style=\"white-space: nowrap; text-align: left;\" data-type=\"3\" class=\"addsubscriber\">\r\n                                                                <img alt=\"\" src=\"" + prefix + "images/eye.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>\r\n                                                                <span>" + Translate("Can only view ticket") + "</span>\r\n                                                            </li>\r\n                                                        </ul>\r\n                                                    </div>\r\n                                                </li>\r\n                                            ");
                    }
                    writer.Write("\r\n                                        </ul>\r\n                                    </div>\r\n                                </li>\r\n                            ");
                }
                if (user.IsAgent() && user.IsInRole(Permission.EditFollowUps) && canEdit)
                {
                    writer.Write("\r\n                            <li class=\"arrowmenu\" id=\"addfollowup\" style=\"position: relative;\">\r\n                                <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/flag.png\" width=\"16\" height=\"16\"/>\r\n                                <span>" + Translate("Add/edit follow up") + "</span>\r\n                                <img alt=\"\" src=\"" + prefix + "images/arrow_right.png\" style=\"opacity: 0.7; position: absolute;right: 3px;\"/>\r\n                                <div style=\"position: absolute; display: none; top: -15px; z-index: 200;\">\r\n                                    <ul style=\"padding: 0px; margin: 0px;\">\r\n");
                    writer.Write("                                        <li style=\"white-space: nowrap; text-align: left;\" class=\"followupedit\" data-length=\"0\">\r\n                                            <img align=\"absbottom\" src=\"" + prefix + "images/flag_red.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                            <span><a href=\"#\">" + Translate("Today") + "</a></span>\r\n                                        </li>\r\n");
                    writer.Write("                                        <li style=\"white-space: nowrap; text-align: left;\" class=\"followupedit\" data-length=\"7\">\r\n                                            <img align=\"absbottom\" src=\"" + prefix + "images/flag_orange.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                            <span><a href=\"#\">7 " + Translate("days") + "</a></span>\r\n                                        </li>\r\n");
                    writer.Write("                                        <li style=\"white-space: nowrap; text-align: left;\" class=\"followupedit\" data-length=\"15\">\r\n                                            <img align=\"absbottom\" src=\"" + prefix + "images/flag_yellow.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                            <span><a href=\"#\">15 " + Translate("days") + "</a></span>\r\n                                        </li>\r\n");
                    writer.Write("                                        <li style=\"white-space: nowrap; text-align: left;\" class=\"followupedit\" data-length=\"30\">\r\n                                            <img align=\"absbottom\" src=\"" + prefix + "images/flag_yellow.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                            <span><a href=\"#\">30 " + Translate("days") + "</a></span>\r\n                                        </li>\r\n");
                    writer.Write("                                        <li style=\"white-space: nowrap; text-align: left;\" class=\"followupedit\" data-length=\"-1\">\r\n                                            <img align=\"absbottom\" src=\"" + prefix + "images/flag_blue.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                            <span><a href=\"#\">" + Translate("No date") + "</a></span>\r\n                                        </li>\r\n");
                    writer.Write("                                        <li style=\"white-space: nowrap; text-align: left;\" class=\"followupedit\" data-length=\"-2\">\r\n                                            <img align=\"absbottom\" src=\"" + prefix + "images/flag_purple.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                            <span><a href=\"#\">" + Translate("Custom...") + "</a></span>\r\n                                        </li>\r\n");
                    writer.Write("                                        <li style=\"white-space: nowrap; text-align: left;\" class=\"followupedit\" data-length=\"-3\">\r\n                                            <img align=\"absbottom\" src=\"" + prefix + "images/flag_grey.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                            <span><a href=\"#\">" + Translate("Remove follow up") + "</a></span>\r\n                                        </li>\r\n                                    </ul>\r\n                                </div>\r\n                            </li>\r\n                        ");
                }
                if (user.IsAgent() && user.IsInRole(Permission.ManageCalendar) && canEdit)
                {
                    // Add event and Add asset links carry the current TicketID, encoded, in their
                    // query strings.
                    writer.Write("\r\n                            <li id=\"addtask\">\r\n                                <img align=\"absbottom\" src=\"" + prefix + "images/date.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                <span><a href=\"" + prefix + "Calendar/CalendarActions.aspx?action=scheduleinfo&tid=" + Encode(TicketID) + "\">" + Translate("Add event") + "</a></span>\r\n                            </li>\r\n                        ");
                }
                if (user.IsAgent() && canEdit)
                {
                    writer.Write("\r\n                            <li id=\"addasset\">\r\n                                <img align=\"absbottom\" src=\"" + prefix + "images/block--plus.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                <span><a href=\"" + prefix + "helpdesk/HelpdeskActions.aspx?action=addasset&tid=" + Encode(TicketID) + "\">" + Translate("Add asset") + "</a></span>\r\n                            </li>\r\n                        ");
                }
                // Offering article creation needs a non-empty session category map with at least
                // one true value, besides the agent, permission and canEdit checks.
                if (user.IsAgent() && user.IsInRole(Permission.CreateKnowledgebaseArticles) && SessionKbCategories.Count > 0 && SessionKbCategories.ContainsValue(true) && canEdit)
                {
                    writer.Write("\r\n                            <li id=\"addaskbarticle\">\r\n                                <img align=\"absbottom\" src=\"" + prefix + "images/card--plus.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                <span>" + Translate("Create knowledgebase article") + "</span>\r\n                            </li>\r\n                        ");
                }
                if (user.IsAgent() && user.IsInRole(Permission.IgnoreTickets) && canEdit)
                {
                    // Ignore Ticket appears when ticketData has a row whose spam cell is false.
                    // With no rows, or with spam true, Undo ignore appears instead. The spam cell
                    // is cast directly to bool, so it must not be DBNull.
                    if (ticketData.AsEnumerable().Any() && !(bool)ticketData.Rows[0]["spam"])
                        writer.Write("\r\n                                    <li id=\"declarespam\">\r\n                                        <img align=\"absbottom\" src=\"" + prefix + "images/layout_ignore.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                        <span>" + Translate("Ignore Ticket") + "</span>\r\n                                    </li>\r\n                                ");
                    else
                        writer.Write("\r\n                                    <li id=\"undoIgnore\">\r\n                                        <img align=\"absbottom\" src=\"" + prefix + "images/layout_enabled.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                        <span>" + Translate("Undo ignore") + "</span>\r\n                                    </li>\r\n                                ");
                }
                if (user.IsAgent() && user.IsInRole(Permission.SetPersonal) && canEdit)
                {
                    writer.Write("\r\n                            <li id=\"setpersonaloff\" style=\"display: none;\">\r\n                                <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/user_comment_del.png\" width=\"16\" height=\"16\"/>\r\n                                <span>" + Translate("Unset personal") + "</span>\r\n                            </li>\r\n                        ");
                }
                // allowmerging goes through bool.Parse here too, so the setting must read True or
                // False for this toolbar to render.
                if (user.IsAgent() && bool.Parse(hdSettings["allowmerging"].ToString()) && user.IsInRole(Permission.MergeTickets) && canEdit)
                {
                    writer.Write("\r\n                            <li id=\"merge\">\r\n                                <img align=\"absbottom\" src=\"" + prefix + "images/arrow-merge.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                <span><a href=\"#\">" + Translate("Merge ticket") + "</a></span>\r\n                            </li>\r\n                        ");
                }
                if (user.IsAgent() && user.IsInRole(Permission.DuplicateTickets) && canEdit)
                {
                    writer.Write("\r\n                            <li id=\"duplicateticket\">\r\n                                <img align=\"absbottom\" src=\"" + prefix + "images/startnew16_arrow.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                                <span>" + Translate("Duplicate ticket") + "</span>\r\n                            </li>\r\n                        ");
                }
                if (user.IsAgent() && user.IsInRole(Permission.DeleteTickets) && canEdit)
                {
                    writer.Write("\r\n                            <li id=\"deleteticket\">\r\n                                <img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/layers-delete.png\" width=\"16\" height=\"16\"/>\r\n                                <span>" + Translate("Delete ticket") + "</span>\r\n                            </li>\r\n                        ");
                }
                // Print preview is written for every user who gets the Actions menu, and it closes
                // that menu's list.
                writer.Write("\r\n                        <li id=\"printpreview\">\r\n                            <img align=\"absbottom\" src=\"" + prefix + "images/printers.png\" alt=\"\" width=\"16\" height=\"16\"/>\r\n                            <span>" + Translate("Print preview") + "</span>\r\n                        </li>\r\n                    </ul>\r\n                </div>\r\n                ");
                // Close Ticket follows hasCloseRights. Without client close, it carries
                // data-needscheck="1".
                if (hasCloseRights)
                {
                    writer.Write("\r\n                    <a href=\"#\" id=\"closeticket2\" class=\"btn\" " + (!clientClose ? "data-needscheck=\"1\"" : "") + " style=\"font-weight: bold; color: #000000; margin-left: 20px;\"><img align=\"absbottom\" alt=\"\" src=\"" + prefix + "images/tick.png\" width=\"16\" height=\"16\"/>&nbsp;" + Translate("Close Ticket") + "</a>\r\n                ");
                }
            }
            if (user.IsAgent() && user.IsInRole(Permission.EditTickets) && canEdit)
            {
                // Edit needs EditTickets and canEdit. The beingedited span next to it starts
                // hidden.
                writer.Write("\r\n            <div style=\"display: inline-block; margin-left: 20px;\"><a class=\"btn\" href=\"#\" id=\"editticketdetails\" style=\"position: static; color: #333333;\"><img alt=\"\" src=\"" + prefix + "images/edit.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;<span>" + TranslateUpper("Edit") + "</span></a><span id=\"beingedited\" style=\"display: none;\"></span></div>\r\n            ");
            }
            if (user.IsAgent() && canEdit)
            {
                // singleticket[0] holds the follow-up as a day count and a colour separated by |,
                // or an empty string for none. Empty hides the box. Otherwise the flag image is
                // flag_ plus the colour, blue shows no day count, 0 shows today, and other counts
                // show N days. For example, "7|orange" gives flag_orange.png and Follow up: 7
                // days.
                string followUp = singleticket[0];
                writer.Write("\r\n                <div id=\"singlefollowup\" title=\"Follow up\" style=\"display: " + (followUp != "" ? "inline-block" : "none") + "; border-radius: 2px; margin-left: 20px;\">\r\n                    <a style=\"font-weight: bold;\" class=\"btn\">\r\n                        ");
                if (followUp != "")
                {
                    // The value must contain a |, or parts[1] is out of range and this line's
                    // following writes throw.
                    string[] parts = followUp.Split('|');
                    writer.Write("\r\n                            <img align=\"absbottom\" src=\"" + prefix + "images/flag_" + parts[1] + ".png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;" + Translate("Follow up"));
                    writer.Write(parts[1] == "blue" ? "" : ": " + (parts[0] == "0" ? Translate("today") : parts[0] + " " + Translate("days")));
                    writer.Write("\r\n                            &nbsp;&#x25BE;\r\n                        ");
                }
                // singleticket[1] fills the singleslastatus span next to the follow-up box.
                writer.Write("\r\n                    </a>\r\n                </div>\r\n                <div id=\"singleslastatus\" style=\"display:inline-block; border-radius: 2px; margin-left: 15px;\">\r\n                    <span>" + singleticket[1] + "</span>\r\n                </div>\r\n            ");
            }
            writer.Write("\r\n        </div>\r\n        ");
        }

        /// <summary>
        /// Writes the dt header of one collapsible filter group. It holds the translated title; an
        /// arrow glyph, the down-pointing small triangle when expanded or the up-pointing one plus
        /// class collapsed when not; an optional Select all link, shown as a block when expanded;
        /// and a hidden asterisk marker. The caller writes the matching dd.
        /// </summary>
        private static void WriteFilterCategory(HtmlTextWriter writer, string prefix, string title, bool expanded, bool selectAll, bool markerAlt)
        {
            // The entity is built by appending E or 4 to &#x25B, so expanded gives &#x25BE and
            // collapsed gives &#x25B4.
            writer.Write("<dt class=\"filtercategory\" unselectable=\"on\">" + TranslateUpper(title) + "&nbsp;<span class=\"" + (expanded ? "" : "collapsed ") + " unicodefont\">&#x25B" + (expanded ? "E" : "4") + ";</span>");
            if (selectAll)
                writer.Write("<a href=\"#\" data-sel=\"0\" class=\"filterselectall\" " + (expanded ? "style=\"display: block;\"" : "") + " title=\"" + TranslateUpper("Select all") + "\"><img alt=\"\" src=\"" + prefix + "images/tick.png\" width=\"14\" height=\"14\"/></a>");
            // markerAlt only adds an empty alt attribute to the marker image; the image is
            // otherwise identical.
            writer.Write("<div style=\"position: relative;\"><img " + (markerAlt ? "alt=\"\" " : "") + "class=\"filtercatfilled\" style=\"display: none;\" width=\"8\" height=\"8\" src=\"" + prefix + "images/asterisk_y.png\" title=\"" + TranslateUpper("Has some filters") + "\"/></div></dt>");
        }

        /// <summary>
        /// Returns an inline display:none attribute when the group is collapsed, or nothing. A dd
        /// therefore starts in the same state as the header written for the same filteritems flag.
        /// </summary>
        private static string HiddenWhen(bool hidden)
        {
            return hidden ? "style=\"display: none;\"" : "";
        }

        /// <summary>
        /// Chooses the left column inside hdMenuLeft, testing filter view first and tab values
        /// second. The filter sidebar wins whenever a filter view is active, even on the
        /// knowledgebase tab.
        /// </summary>
        private void RenderLeftMenu(HtmlTextWriter writer, string prefix)
        {
            writer.Write("\r\n        <div id=\"hdMenuLeft\">\r\n            ");
            if (filterid > -99999)
            {
                RenderFilterMenu(writer, prefix);
            }
            else if (tabid == -3)
            {
                // The knowledgebase sidebar is used on tab -3 when no filter view is active.
                RenderKnowledgebaseMenu(writer, prefix);
            }
            else if (tabid < -4 || tabid == 0)
            {
                // Without a filter view, tab 0 (or a tab below -4) gets an empty related articles
                // box.
                writer.Write("\r\n                    <table id=\"configtable\" style=\"width: 100%; z-index: 105;\">\r\n                        <tr>\r\n                            <td>\r\n                                <p style=\"margin-top: 0px; background-image: url('" + prefix + "images/topbar.png'); background-repeat: repeat-x; font-weight: bold; padding: 6px; border-bottom: 1px solid #B6B6B6; margin-bottom: 0px; width: 139px;\">Related articles:</p>\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td>\r\n                                <ul id=\"relatedkb\"></ul>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                ");
            }
            else
            {
                // Every other tab gets a table holding one empty dotted cell.
                writer.Write("\r\n                        <table id=\"configtable\" style=\"width: 100%; z-index: 105;\">\r\n                            <tr>\r\n                                <td>\r\n                                    <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                                        <tr>\r\n                                            <td class=\"stippel\">&nbsp;</td>\r\n                                        </tr>\r\n                                    </table>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    ");
            }
            writer.Write("\r\n            <br />\r\n        </div>\r\n    ");
        }

        /// <summary>
        /// Writes the ticket filter sidebar: an optional demo-data notice, apply/clear/save
        /// buttons, then a definition list of filter groups whose open state comes from
        /// filteritems. Non-agents get the search, date, status and type groups only. Agents also
        /// get priority, team, agent, user, source, follow up, custom fields and other flags.
        /// Checkbox ids join a prefix and the item id; for example, state id 3 gives status3 and
        /// type id 5 gives type5.
        /// </summary>
        private void RenderFilterMenu(HtmlTextWriter writer, string prefix)
        {
            var user = LS.User.Current();
            writer.Write("\r\n                <table id=\"configtable\" style=\"width: 100%; z-index: 105;\">\r\n                    ");
            // The demo-data block appears only when hasdemotickets is set. Its body comes from
            // executing the setup action page.
            if (hasdemotickets)
            {
                writer.Write("\r\n                        <tr>\r\n                            <td class=\"configcategory\" id=\"demodata\" style=\"border-bottom:1px solid #b6b6b6; cursor: pointer;border-color: var(--border-default-alt);\">\r\n                                <div style=\"float: left;\">" + TranslateUpper("Demo data") + "&nbsp;</div>\r\n                                &nbsp;\r\n                                <img style=\"width: 16px; height: 16px;\" alt=\"\" align=\"absbottom\" src=\"" + prefix + "images/lightbulb.png\" />\r\n                                <span style=\"float: right;\" class=\"unicodefont active\">&#x25BE;</span>\r\n                            </td>\r\n                        </tr>\r\n                        <tr class=\"demodatamsg\">\r\n                            <td>\r\n                                ");
                // Server.Execute runs that page within the current request, and its output is
                // written to the response.
                Server.Execute(prefix + "configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deletedemodatadisplay&config=-1");
                writer.Write("\r\n                            </td>\r\n                        </tr>\r\n                    ");
            }
            writer.Write("\r\n                    <tr>\r\n                        <td class=\"configcategory\" id=\"ticketfiltermenu\" style=\"border-bottom:1px solid #b6b6b6; border-color: var(--border-default); cursor: pointer;");
            // A top border separates the filter header from the demo block only when that block
            // exists.
            if (hasdemotickets)
                writer.Write("border-top:1px solid #b6b6b6;");
            writer.Write("border-color: var(--border-default-alt);\">\r\n                            <div style=\"float: left; width: 81px;\">" + TranslateUpper("Ticket filters") + "&nbsp;</div><span style=\"float: right;\" class=\"unicodefont\">&#x25B4;</span>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td>\r\n                            <table>\r\n                                <tr>\r\n");
            writer.Write("                                    <td><a href=\"#\" id=\"executefilters\" class=\"btn\" style=\"text-decoration: none; margin-left: 5px; margin-top: 5px;\" disabled=\"disabled\" title=\"" + Translate("Apply filter") + "\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"" + prefix + "images/lightning.png\" alt=\"\">" + Translate("Apply filter") + "</a></td>\r\n");
            writer.Write("                                    <td><a href=\"#\" id=\"clearfilters\" class=\"btn\" style=\"text-decoration: none; margin-left: 2px; margin-top: 5px; height: 16px; padding-top: 4px;padding: 4px 4px;\" title=\"" + Translate("Clear filter") + "\"><img width=\"14\" height=\"14\" align=\"absbottom\" src=\"" + prefix + "images/minus16.png\" alt=\"\"></a></td>\r\n                                    <td>");
            // Only agents get the save-filter button; the apply and clear buttons are written for
            // everyone.
            if (user.IsAgent())
                writer.Write("<a class=\"btn\" style=\"float: right; font-weight: normal; text-decoration: none; margin-left: 2px; margin-top: 5px;padding: 4px 4px;\" href=\"#\" id=\"addcustomfilter\" title=\"" + Translate("Save filter") + "\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"" + prefix + "images/save.png\" alt=\"\"></a>");
            writer.Write("</td>\r\n                                </tr>\r\n                            </table>\r\n                        </td>\r\n                    </tr>\r\n                    ");
            // The column selector is agent-only and starts with a count of 0.
            if (user.IsAgent())
            {
                writer.Write("\r\n                        <tr>\r\n                            <td>\r\n                                <table>\r\n                                    <tr>\r\n                                        <td>\r\n                                            <a href=\"#\" id=\"showncustomfields\" class=\"btn\" style=\"text-decoration: none; margin-left:5px; margin-top: 5px; margin-bottom: 5px; max-width: 170px; white-space: normal;\"><img width=\"8\" height=\"16\" align=\"absbottom\" src=\"" + prefix + "images/layout.png\" alt=\"\"> <img width=\"8\" height=\"16\" align=\"absbottom\" src=\"" + prefix + "images/customfields.png\" alt=\"\">&nbsp;" + Translate("Select columns") + "&nbsp;(<span>0</span>)</a>\r\n                                        </td>\r\n                                    </tr>\r\n                                </table>\r\n                            </td>\r\n                        </tr>\r\n                    ");
            }

            writer.Write("\r\n            </table>\r\n            <div style=\"overflow-y: auto; overflow-x: hidden; height: 100%; width: 215px; float: left;\" id=\"filtersdiv\">\r\n                <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                        <tr style=\"margin-top: 10px;\">\r\n                            <td>\r\n                                <input type=\"hidden\" id=\"ticketFilter\" style=\"width: 170px;\" placeholder=\"" + TranslateUpper("Search") + "...\" autocomplete=\"off\"/>\r\n                                <dl id=\"ticketfilters\" style=\"width: 200px;\">\r\n                                    <dt class=\"filtercategory\" unselectable=\"on\">\r\n                                        " + TranslateUpper("Search") + "&nbsp;     \r\n");
            writer.Write("                                        <img class=\"infoImageBalloon\" style=\"cursor: help; margin-right-left: 5px; margin-top: 3px;\" src=\"" + prefix + "images/unknown16.png\" width=\"12\" height=\"12\" rel=\"1" + Translate("search_help") + "\"/>\r\n                                        <img class=\"infoImageBalloon buildingindex\" width=\"12\" height=\"12\" alt=\"\" src=\"" + prefix + "images/sign_error.png\" style=\"cursor: help; margin-left: 5px; margin-top: 3px; ");
            // The indexing warning is hidden unless Application["BuildingIndex"] holds true; a
            // missing entry counts as false.
            if (Application["BuildingIndex"] == null || !(bool)Application["BuildingIndex"])
                writer.Write(" display: none;");
            // The warning tooltip depends on the HdUpdateThread app setting: "1" gives the
            // busy-indexing text, and any other or missing value gives the indexing-off text.
            // filteritems[10] decides whether the search group starts open.
            writer.Write("\" rel=\"1" + (ConfigurationManager.AppSettings["HdUpdateThread"] == "1" ? "Busy indexing tickets" : "Ticket indexing is turned off") + ".\">\r\n                                        <span class=\"" + (!filteritems[10] ? "collapsed " : "") + "unicodefont\">&#x25B" + (filteritems[10] ? "E" : "4") + ";</span>\r\n                                    </dt>\r\n                                    <dd " + HiddenWhen(!filteritems[10]) + ">\r\n");
            writer.Write("                                        <div style=\"position: relative;\">\r\n                                            <input type=\"text\" id=\"ticketsearchleft\" placeholder=\"" + TranslateUpper("Search") + "...\" style=\"width: 170px; margin-left: 5px; font-size: 13px; padding-right: 5px; height: 22px; padding-left: 5px;\" class=\"stylish\"/>\r\n                                            <label id=\"ticketsearcherr\" class=\"rred\" style=\"display: none; padding: 3px 5px; position: absolute; top: 23px; left: 30px; background-color: var(--surface-secondary); border: solid 1px #cccccc; border-radius: 3px; box-shadow: 1px 1px 1px #aaa; width: 132px; font-weight: 100;\">" + TranslateUpper("Empty") + "!</label>\r\n                                        </div>\r\n                                    </dd>\r\n                                    ");

            // filteritems indexes map to groups as follows: 10 search, 0 date, 1 status, 2 type, 3
            // priority, 4 agent team, 5 agent, 6 user, 7 source. The bool at each index is the
            // group's starting expanded state.
            WriteFilterCategory(writer, prefix, "Date filter", filteritems[0], true, true);
            writer.Write("\r\n                                    <dd " + HiddenWhen(!filteritems[0]) + " id=\"datefilterdd\">\r\n                                        <div>\r\n                                            <table style=\"margin: 5px;\">\r\n                                                <tr>\r\n                                                    <td><label for=\"datefromon\" style=\"width: 100%;\">" + TranslateUpper("From") + ":&nbsp;</label></td>\r\n                                                    <td><input type=\"checkbox\" id=\"datefromon\" name=\"datefromon\"/></td>\r\n                                                    <td><input type=\"text\" autocomplete=\"off\" id=\"datefromfilter\" name=\"datefromfilter\" class=\"datepicker stylish\" style=\"width: 100px;\"/></td>\r\n                                                </tr>\r\n");
            writer.Write("                                                <tr>\r\n                                                    <td><label for=\"datetoon\" style=\"width: 100%;\">" + TranslateUpper("To") + ":</label></td>\r\n                                                    <td><input type=\"checkbox\" id=\"datetoon\" name=\"datetoon\"/></td>\r\n                                                    <td><input type=\"text\" autocomplete=\"off\" id=\"datetofilter\" name=\"datetofilter\" class=\"datepicker stylish\" style=\"width: 100px;\" value=\"");
            // The To date is prefilled with today's date in the user's date format. If formatting
            // throws, for example on an invalid format string, the value stays empty and rendering
            // continues.
            try
            {
                writer.Write(HttpUtility.HtmlEncode(DateTime.Now.ToString(user.DateFormat)));
            }
            catch
            {
            }
            writer.Write("\"/></td>\r\n                                                </tr>\r\n                                            </table>\r\n                                        </div>\r\n                                    </dd>\r\n");

            bool statusOpen = filteritems[1];
            // The Status header is written inline but produces the same elements as
            // WriteFilterCategory with select-all on and no alt on the marker.
            writer.Write("                                    <dt class=\"filtercategory\" unselectable=\"on\">\r\n                                        " + TranslateUpper("Status") + "&nbsp;\r\n                                        <span class=\"" + (!statusOpen ? "collapsed " : "") + "unicodefont\">&#x25B" + (statusOpen ? "E" : "4") + ";</span>\r\n                                        <a href=\"#\" data-sel=\"0\" class=\"filterselectall\" " + (statusOpen ? "style=\"display: block;\"" : "") + " title=\"" + TranslateUpper("Select all") + "\"><img alt=\"\" src=\"" + prefix + "images/tick.png\" width=\"14\" height=\"14\"/></a>\r\n");
            writer.Write("                                        <div style=\"position: relative;\"><img class=\"filtercatfilled\" style=\"display: none;\" width=\"8\" height=\"8\" src=\"" + prefix + "images/asterisk_y.png\" title=\"" + TranslateUpper("Has some filters") + "\"/></div>\r\n                                    </dt>\r\n                                    <dd  " + HiddenWhen(!statusOpen) + ">\r\n                                        <table id=\"statusfilters\" cellspacing=\"0\" cellpadding=\"1\">\r\n                                            ");
            foreach (State state in ticketstates.Values)
            {
                // Agents see every state. Other users see only states whose ReplacementID is 0.
                if (user.IsAgent() || state.ReplacementID == 0)
                {
                    string id = Encode(state.StateID);
                    writer.Write("\r\n                                                    <tr data-id=\"" + id + "\">\r\n                                                        <td valign=\"top\"><input type=\"checkbox\" id=\"status" + id + "\" name=\"status" + id + "\"/></td>\r\n                                                        <td valign=\"top\"><label for=\"status" + id + "\"><span class=\"ticketstate\" style=\"" + LS.WS.HelpdeskActions.GetStateStyle(state.StateID.ToString(), (LS.Models.WebUser)null) + ";  \" title=\"" + Encode(LS.Strings.UCaseFirst(state.Name)) + "\"><p style=\"text-overflow: ellipsis; overflow:hidden;max-width: 130px; padding:0;margin:0;\">" + Encode(LS.Strings.UCaseFirst(state.GetNameTranslation(user.Lang))) + "</p></span></label></td>\r\n                                                    </tr>  \r\n                                                ");
                }
            }
            writer.Write("\r\n                                        </table>\r\n                                    </dd>\r\n                                    ");

            WriteFilterCategory(writer, prefix, "Type", filteritems[2], true, true);
            writer.Write("\r\n                                    <dd " + HiddenWhen(!filteritems[2]) + ">\r\n                                        <table id=\"typefilters\" cellspacing=\"0\" cellpadding=\"1\">\r\n                                            ");
            // Types come from filteredtickettypes, and the same ReplacementID rule as for states
            // applies to non-agents.
            foreach (TicketType type in filteredtickettypes.Values)
            {
                if (user.IsAgent() || type.ReplacementID == 0)
                {
                    string id = Encode(type.TicketTypeID);
                    writer.Write("\r\n                                                    <tr data-id=\"" + id + "\">\r\n                                                        <td valign=\"top\"><input type=\"checkbox\" id=\"type" + id + "\" name=\"type" + id + "\"/></td>\r\n                                                        <td valign=\"top\"><label style=\"font-weight: bold;white-space: nowrap;overflow: hidden;text-overflow: ellipsis;width: 144px;\" for=\"type" + id + "\" title=\"" + Encode(LS.Strings.UCaseFirst(type.GetNameTranslation(user.Lang))) + "\"><img align=\"absbottom\" alt=\"\" src=\"" + prefix + "helpdesk/icons/" + Encode(type.Icon) + "\" width=\"16\" height=\"16\"/>&nbsp;" + Encode(LS.Strings.UCaseFirst(type.GetNameTranslation(user.Lang))) + "</label></td>\r\n                                                    </tr>  \r\n                                                ");
                }
            }
            writer.Write("\r\n                                        </table>\r\n                                    </dd>\r\n                                    ");

            // Priority, team, agent, user and source groups are written only for agents.
            if (user.IsAgent())
            {
                writer.Write("\r\n                                        ");
                WriteFilterCategory(writer, prefix, "Priority", filteritems[3], true, false);
                writer.Write("\r\n                                        <dd " + HiddenWhen(!filteritems[3]) + ">\r\n                                            <table id=\"priorityfilters\" cellspacing=\"0\" cellpadding=\"1\">\r\n                                                ");
                foreach (Priority priority in priorities.Values)
                {
                    // Each priority row has the priority id in data-id and a label styled by
                    // GetPriorityStyle. The translated name is encoded once and reused for title
                    // and text.
                    string id = Encode(priority.PriorityID);
                    string name = Encode(LS.Strings.UCaseFirst(priority.GetNameTranslation(user.Lang)));
                    writer.Write("\r\n                                                    <tr data-id=\"" + id + "\">\r\n                                                        <td valign=\"top\"><input type=\"checkbox\" id=\"priority" + id + "\" name=\"priority" + id + "\"/></td>\r\n                                                        <td valign=\"top\"><label for=\"priority" + id + "\" ><span class=\"ticketpriority\" style=\"" + LS.WS.HelpdeskActions.GetPriorityStyle(priority.PriorityID.ToString(), (LS.Models.WebUser)null) + " overflow: hidden;max-width: 140px;float: left;\" title=\"" + name + "\">" + name + "</span></label></td>\r\n                                                    </tr>  \r\n                                                ");
                }
                writer.Write("\r\n                                            </table>\r\n                                        </dd>\r\n                                    \r\n                                        ");

                WriteFilterCategory(writer, prefix, "Agentteam", filteritems[4], true, true);
                writer.Write("\r\n                                        <dd " + HiddenWhen(!filteritems[4]) + ">\r\n                                            <table id=\"teamfilters\" cellspacing=\"0\" cellpadding=\"1\">\r\n                                                ");
                foreach (Team team in teams.Values)
                {
                    string id = Encode(team.TeamID);
                    string name = Encode(LS.Strings.UCaseFirst(team.GetNameTranslation(user.Lang)));
                    // In dark mode, team labels use a fixed light colour variable. Otherwise each
                    // team's own colour is written into the label style.
                    writer.Write("\r\n                                                    <tr data-id=\"" + id + "\">\r\n                                                        <td valign=\"top\"><input type=\"checkbox\" id=\"team" + id + "\" name=\"team" + id + "\"/></td>\r\n                                                        <td valign=\"top\"><label style=\"color: " + (user.DarkMode ? "var(--global-white-80)" : team.Color) + ";text-overflow: ellipsis;overflow: hidden;max-width: 140px;display: block;white-space:nowrap;\" for=\"team" + id + "\" title=\"" + name + "\">" + name + "</label></td>\r\n                                                    </tr>  \r\n                                                ");
                }
                writer.Write("\r\n                                            </table>\r\n                                        </dd>\r\n                                        ");

                WriteFilterCategory(writer, prefix, "Agent", filteritems[5], false, false);
                writer.Write("\r\n                                        <dd " + HiddenWhen(!filteritems[5]) + ">\r\n                                            <ul id=\"agentfilters\"></ul>\r\n                                            <input type=\"text\" id=\"addagentfilter\" name=\"addagentfilter\" placeholder=\"" + TranslateUpper("Search") + "...\" autocomplete=\"off\" style=\"width: 150px;margin-left: 6px\" class=\"stylish\"/>\r\n                                            <img id=\"clearagentfilter\" style=\"opacity: 0.5; cursor: pointer\" alt=\"\" src=\"" + prefix + "images/minus.png\"/>\r\n                                            <div style=\"position: relative;\">\r\n                                                <ul id=\"agentslist\" style=\"width: 170px;\">\r\n                                                    ");
                // The agent list holds every agent's encoded name from agents. The user list in
                // the next group starts empty.
                foreach (Agent agent in agents.Values)
                {
                    writer.Write("\r\n                                                        <li>" + Encode(agent.Client.Name) + "</li>  \r\n                                                    ");
                }
                writer.Write("\r\n                                                </ul>\r\n                                            </div>\r\n                                        </dd>\r\n                                        ");

                WriteFilterCategory(writer, prefix, "User", filteritems[6], false, false);
                writer.Write("\r\n                                        <dd " + HiddenWhen(!filteritems[6]) + ">\r\n                                            <ul id=\"clientfilters\"></ul>\r\n                                            <input type=\"text\" id=\"addclientfilter\" name=\"addclientfilter\" placeholder=\"" + TranslateUpper("Search") + "...\" autocomplete=\"off\" style=\"width: 150px;margin-left: 6px;\" class=\"stylish\"/>\r\n                                            <img id=\"clearclientfilter\" style=\"opacity: 0.5;  cursor: pointer\" alt=\"\" src=\"" + prefix + "images/minus.png\"/>\r\n                                            <div style=\"position: relative;\">\r\n                                                <ul id=\"clientslist\" style=\"width: 170px;\">\r\n                                                </ul>\r\n                                            </div>\r\n                                        </dd>\r\n                                    \r\n                                        ");

                WriteFilterCategory(writer, prefix, "Source", filteritems[7], true, false);
                writer.Write("\r\n                                        <dd " + HiddenWhen(!filteritems[7]) + ">\r\n                                            <ul id=\"sourcefilters\">\r\n                                                ");
                // Each source row uses the source id in data-id and in the checkbox id, with its
                // icon from the helpdesk icons folder.
                foreach (HDSource source in hdsource.Values)
                {
                    writer.Write("\r\n                                                    <li data-id=\"" + source.SourceID + "\"><label><input type=\"checkbox\" id=\"source" + source.SourceID + "\" name=\"source" + source.SourceID + "\"/><img align=\"absbottom\" alt=\"\" src=\"" + prefix + "helpdesk/icons/" + source.Icon + "\" width=\"16\" height=\"16\"/>&nbsp;" + Encode(LS.Strings.UCaseFirst(source.GetNameTranslation(null))) + "</label></li>   \r\n                                                ");
                }
                writer.Write("\r\n                                            </ul>\r\n                                        </dd>\r\n                                    ");
            }

            if (user.IsAgent())
            {
                writer.Write("\r\n                                        ");
                WriteFilterCategory(writer, prefix, "Follow up", filteritems[0], false, false);
                writer.Write("\r\n                                        <dd style=\"" + (!filteritems[0] ? "display: none;" : "") + " margin-bottom: 20px;\">\r\n                                            <ul id=\"followupfilters\">\r\n");
                // The four radio values 0 to 3 match the four follow-up rules, and 0 (no specific
                // rule) is checked by default.
                writer.Write("                                                <li><label><input type=\"radio\" name=\"followupfilter\" value=\"0\" checked=\"checked\"/><img align=\"absbottom\" src=\"" + prefix + "images/flag.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;" + TranslateUpper("No specific rule") + "</label></li>\r\n");
                writer.Write("                                                <li><label><input type=\"radio\" name=\"followupfilter\" value=\"1\"/><img align=\"absbottom\" src=\"" + prefix + "images/flag--arrow.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;" + TranslateUpper("Follow ups only") + "</label></li>  \r\n");
                writer.Write("                                                <li><label><input type=\"radio\" name=\"followupfilter\" value=\"2\"/><img align=\"absbottom\" src=\"" + prefix + "images/flag--exclamation.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;" + TranslateUpper("Current and overdue") + "</label></li>\r\n");
                writer.Write("                                                <li><label><input type=\"radio\" name=\"followupfilter\" value=\"3\"/><img align=\"absbottom\" src=\"" + prefix + "images/flag--minus.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;" + TranslateUpper("Hide follow ups") + "</label></li>\r\n                                            </ul>\r\n                                        </dd>\r\n\r\n                                        ");

                // Custom fields come from a cloned cached dictionary, and the group is written
                // only when at least one field exists.
                Dictionary<int, HDCustomField> customFields = LS.Controllers.Helpdesk.HDCustomFieldController.GetClonedCachedCustomFields();
                if (customFields.Count > 0)
                    RenderCustomFieldFilters(writer, prefix, customFields);

                writer.Write("\r\n\r\n                                        ");
                WriteFilterCategory(writer, prefix, "Other", filteritems[0], true, false);
                writer.Write("\r\n                                        <dd style=\"" + (!filteritems[0] ? "display: none;" : "") + " margin-bottom: 20px;\">\r\n                                            <ul id=\"otherfilters\">  \r\n");
                // The other flags are independent checkboxes and start unchecked.
                writer.Write("                                                <li><label><input type=\"checkbox\" id=\"assigned\" name=\"assigned\"/><img align=\"absbottom\" src=\"" + prefix + "images/active_agent.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;" + TranslateUpper("Assigned to me") + "</label></li>\r\n");
                writer.Write("                                                <li><label><input type=\"checkbox\" id=\"unassigned\" name=\"unassigned\"/><img align=\"absbottom\" src=\"" + prefix + "images/user2--minus.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;" + TranslateUpper("Unassigned") + "</label></li>\r\n");
                writer.Write("                                                <li><label><input type=\"checkbox\" id=\"related\" name=\"related\"/><img align=\"absbottom\" src=\"" + prefix + "images/users.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;" + TranslateUpper("Related") + "</label></li>\r\n");
                writer.Write("                                                <li><label><input type=\"checkbox\" id=\"subscribedfilter\" name=\"subscribedfilter\"/><img align=\"absbottom\" src=\"" + prefix + "images/layer--arrow.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;" + TranslateUpper("Subscribed to") + "</label></li>\r\n");
                writer.Write("                                                <li><hr style=\"width:85%; color:#fff; background-color: var(--global-neutral-50); height: 1px; border: solid 1px var(--global-neutral-80);\"/></li>\r\n");
                writer.Write("                                                <li><label><input type=\"checkbox\" id=\"isspam\" name=\"isspam\"/><img align=\"absbottom\" src=\"" + prefix + "images/layout_ignore.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;" + TranslateUpper("Ignored tickets") + "</label></li>\r\n");
                writer.Write("                                                <li><label><input type=\"checkbox\" id=\"slaovertime\" name=\"slaovertime\"/><img align=\"absbottom\" src=\"" + prefix + "images/alarm-clock-select-remain.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;SLA " + TranslateUpper("overtime") + "</label></li>\r\n");
                writer.Write("                                                <li><label><input type=\"checkbox\" id=\"agentinit\" name=\"agentinit\"/><img align=\"absbottom\" src=\"" + prefix + "images/agentinit.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;" + TranslateUpper("Agent initiated") + "</label></li>\r\n");
                writer.Write("                                                <li><label><input type=\"checkbox\" id=\"unanswered\" name=\"unanswered\"/><img align=\"absbottom\" src=\"" + prefix + "images/layers-question.png\" alt=\"\" width=\"16\" height=\"16\"/>&nbsp;" + TranslateUpper("Unanswered") + "</label></li>\r\n                                            </ul>\r\n                                        </dd>\r\n                                    ");
            }
            writer.Write("\r\n                                    <dt style=\"height: 25px; color: var(--text-white-invert);\">...</dt>\r\n                                </dl>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                    </div>\r\n                    ");
        }

        /// <summary>
        /// Writes one collapsible group with an entry per custom field: a checkbox and label, then
        /// a hidden span holding an input that suits the field type. This group always starts
        /// collapsed, with no Select all shown as block, regardless of filteritems. A field whose
        /// type the switch does not handle gets only the checkbox and label.
        /// </summary>
        private void RenderCustomFieldFilters(HtmlTextWriter writer, string prefix, Dictionary<int, HDCustomField> customFields)
        {
            var user = LS.User.Current();
            writer.Write("\r\n                                            <dt class=\"filtercategory\" unselectable=\"on\">" + TranslateUpper("Custom field") + "&nbsp;<span class=\"collapsed unicodefont\">&#x25B4;</span><a href=\"#\" data-sel=\"0\" class=\"filterselectall\" title=\"" + TranslateUpper("Select all") + "\"><img alt=\"\" src=\"" + prefix + "images/tick.png\" width=\"14\" height=\"14\"/></a><div style=\"position: relative;\"><img class=\"filtercatfilled\" style=\"display: none;\" width=\"8\" height=\"8\" src=\"" + prefix + "images/asterisk_y.png\" title=\"" + TranslateUpper("Has some filters") + "\"/></div></dt>\r\n                                            <dd style=\"display: none; margin-bottom: 20px;\">\r\n                                                <ul id=\"customfieldsfilters\">\r\n                                                    ");
            foreach (KeyValuePair<int, HDCustomField> field in customFields)
            {
                // The name is translated to the user's language and encoded wherever it is
                // written. The label also upper-cases its first letter.
                string name = field.Value.GetNameTranslation(user.Lang);
                writer.Write("\r\n                                                    <li data-id=\"" + field.Key + "\" style=\"margin-bottom: 5px;\" title=\"" + Encode(name) + "\">\r\n                                                        <label style=\"white-space: nowrap;overflow: hidden;text-overflow: ellipsis;\" title=\"" + Encode(LS.Strings.UCaseFirst(name)) + "\"><input type=\"checkbox\"/>&nbsp;" + Encode(LS.Strings.UCaseFirst(name)) + "</label>\r\n                                                        <span style=\"margin-left: 25px; display: none;\">\r\n                                                            ");
                // Text, text area, number, email and link fields share a plain text box. Date,
                // time and date-time fields get picker classes. Checkbox fields get a Yes/No
                // select. List types get a select of their values, and multi-select fields get a
                // table of values.
                switch (field.Value.Type)
                {
                    case CustomFieldType.Text:
                    case CustomFieldType.TextArea:
                    case CustomFieldType.Number:
                    case CustomFieldType.Email:
                    case CustomFieldType.Link:
                        writer.Write(" \r\n                                                                    <input type=\"text\" style=\"width: 150px;\" class=\"stylish\"/>\r\n                                                                    ");
                        break;
                    case CustomFieldType.Date:
                        writer.Write(" \r\n                                                                    <input type=\"text\" class=\"datepicker stylish\" style=\"width: 150px;\"/>\r\n                                                                    ");
                        break;
                    case CustomFieldType.Checkbox:
                        // The checkbox select offers an empty None Selected option, a literal No
                        // Value option, and 1 and 0 for yes and no.
                        writer.Write(" \r\n                                                                    <select style=\"width: 150px; font-size: 11px;\" class=\"stylish\">\r\n                                                                        <option value=\"\">" + TranslateUpper("None Selected...") + "</option>\r\n                                                                        <option value=\"No Value\">" + TranslateUpper("No Value") + "</option>\r\n                                                                        <option value=\"1\">" + TranslateUpper("Yes") + "</option>\r\n                                                                        <option value=\"0\">" + TranslateUpper("No") + "</option>\r\n                                                                    </select>\r\n                                                                    ");
                        break;
                    case CustomFieldType.Combobox:
                    case CustomFieldType.RadioButtons:
                    case CustomFieldType.Dropdown:
                        writer.Write(" \r\n                                                                    <select style=\"width: 150px; font-size: 11px;\" class=\"stylish\">\r\n                                                                        <option value=\"\">" + TranslateUpper("None Selected...") + "</option>\r\n                                                                        <option value=\"No Value\">" + TranslateUpper("No Value") + "</option>\r\n                                                                        ");
                        foreach (KeyValuePair<int, CustomFieldValue> value in field.Value.Values)
                        {
                            // Values whose lower-cased name is filled in are left out, so Filled
                            // In and FILLED IN are skipped too. Every other value becomes an
                            // option whose value and text are its encoded name.
                            if (value.Value.Name.ToLowerInvariant() != "filled in")
                                writer.Write("\r\n                                                                               <option value=\"" + Encode(value.Value.Name) + "\">" + Encode(value.Value.Name) + "</option>\r\n                                                                           ");
                        }
                        writer.Write("\r\n                                                                    </select>\r\n                                                                    ");
                        break;
                    case CustomFieldType.Time:
                        writer.Write(" <input type=\"text\" class=\"timepicker stylish\" style=\"width: 150px;\"/>\r\n                                                                    ");
                        break;
                    case CustomFieldType.DateTime:
                        writer.Write("\r\n                                                                    <input type=\"text\"  class='datetimepicker stylish' type='text' style=\"width: 150px;\" />\r\n                                                                    ");
                        break;
                    case CustomFieldType.MultiSelect:
                        // The multi-select table carries the field key in data-id, and the hidden
                        // input after it uses the field key as its id.
                        writer.Write("\r\n                                                                    <table class='multiselect' data-id=\"" + field.Key + "\" style=\"width: 150px;\">\r\n                                                                    ");
                        foreach (KeyValuePair<int, CustomFieldValue> value in field.Value.Values)
                        {
                            if (value.Value.Name.ToLowerInvariant() != "filled in")
                                writer.Write("\r\n                                                                                <tr><td value=\"" + Encode(value.Value.Name) + "\">" + Encode(value.Value.Name) + "</td></tr>\r\n                                                                            ");
                        }
                        writer.Write("\r\n                                                                    </table>\r\n                                                                    <input type='hidden' id=\"" + field.Key + "\"/>\r\n                                                                    ");
                        break;
                }
                writer.Write("\r\n                                                        </span>\r\n                                                    </li>  \r\n                                                    ");
            }
            writer.Write("\r\n                                                </ul>\r\n                                            </dd>\r\n                                        ");
        }

        /// <summary>
        /// Writes the knowledgebase sidebar: a search box prefilled from the session, a short-input
        /// error label, then an All categories row with catid 0 followed by one row per category
        /// the session allows.
        /// </summary>
        private void RenderKnowledgebaseMenu(HtmlTextWriter writer, string prefix)
        {
            // The prefill is used only when the request has srch and Session["kbsrch"] is set. The
            // stored text is URL-decoded, then HTML-decoded, and encoded again on output. For
            // example, a%26amp%3Bb becomes a&amp;b, then a&b, and is written as a&amp;b.
            string search = Request["srch"] != null && Session["kbsrch"] != null ? HttpUtility.HtmlDecode(HttpUtility.UrlDecode(Session["kbsrch"].ToString())) : "";
            writer.Write("\r\n                       <table id=\"configtable\" style=\"width: 100%; z-index: 105;\">\r\n                            <tr>\r\n                                <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6; border-color: var(--border-default);\">\r\n                                    " + Translate("Search") + "\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td >\r\n                                    <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                                        <tr>\r\n                                            <td style=\"position: relative;\">\r\n");
            writer.Write("                                                <input type=\"text\" id=\"kbsearchleft\" style=\"width: 100%; padding-right: 30px;\" class=\"stylish\" value=\"" + Encode(search) + "\"/>\r\n                                                <a id=\"kbsearchbtnleft\" style=\"float: right; margin-right: 7px; position: absolute; left: 175px;top: 4px; cursor: pointer;\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"" + prefix + "images/searchicon.png\" alt=\"\" title=\"" + Translate("Search") + "\" class=\"dark-invert\"></a>\r\n");
            writer.Write("                                                <label id=\"kbsearcherr\" class=\"rred\" style=\"display: none; padding: 3px 5px; position: absolute; top: 25px; left: 145px; background-color: var(--surface-secondary); border: solid 1px #cccccc; border-radius: 3px; box-shadow: 1px 1px 1px #aaa;\">" + Translate("Too short") + "!</label>\r\n                                                <div id=\"kbsearchpreviewleft\" style=\"display: none;\"></div>\r\n                                            </td>\r\n                                        </tr>\r\n                                    </table>\r\n                                </td>\r\n                            </tr>\r\n");
            writer.Write("                            <tr>\r\n                                <td class=\"configcategory\" style=\"border-bottom:1px solid #b6b6b6; border-top:1px solid #b6b6b6; border-color: var(--border-default);\">\r\n                                    " + Translate("Categories") + "\r\n                                </td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>\r\n                                    <div style=\"overflow-x: hidden; overflow-y: auto;\" id=\"kbcategoriesleftlist\">\r\n                                        <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" id=\"kbcategoriesleft\">\r\n                                            <tr data-catid=\"0\">\r\n                                                <td class=\"stippel\"><div><span>" + Translate("All categories") + "</span>&nbsp;<span style=\"font-size: 10px;\"></span></div></td>\r\n                                            </tr>\r\n                                            ");
            foreach (KBCategory category in kbcategories.Values)
            {
                // A category is listed when its id is a key in the session map, whatever its true
                // or false value. Article creation elsewhere instead needs a true value.
                if (SessionKbCategories.ContainsKey(category.KBCatergoryID))
                {
                    // The category colour fills a small dot, and the name and article count
                    // follow, all encoded.
                    writer.Write("\r\n                                                    <tr data-catid=\"" + Encode(category.KBCatergoryID) + "\">\r\n                                                        <td class=\"stippel\"><div style=\"position: relative;\">\r\n                                                            <span style=\"float: left; position: absolute; top: 9px; margin-right: 3px; font-size: 6px; width: 7px; height: 7px; border-radius: 5px; background-color: " + Encode(category.Color) + "; color:  " + Encode(category.Color) + ";\">..</span>\r\n                                                            <span style=\"width: 90%; margin-left: 10px; float: right;\">" + Encode(category.GetNameTranslation(null)) + "&nbsp;&nbsp;(" + Encode(category.ArticleCount) + ")</span>\r\n                                                        </div></td>\r\n                                                    </tr> \r\n                                            ");
                }
            }
            writer.Write("\r\n                                        </table>\r\n                                    </div>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    ");
        }

        /// <summary>
        /// Writes the hidden last viewed tickets panel. When lasttickets is empty, only the empty
        /// table shell and wrappers are written.
        /// </summary>
        private void RenderLastTickets(HtmlTextWriter writer, string prefix)
        {
            writer.Write("\r\n        <div id=\"hddashboardtabdiv\" style=\"display: none;\">\r\n            <div>&nbsp;</div>\r\n            <div>\r\n                <table>\r\n                    ");
            if (lasttickets.Count > 0)
            {
                writer.Write("\r\n                        <td valign=\"top\" class=\"stipleft\">\r\n                             <div class=\"menutopbox\" style=\"border-top:1px solid #CCCCCC; min-width: 115px;\">" + Translate("Last Viewed Tickets") + "</div>\r\n                             <div style=\"padding:4px;\">\r\n                               <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" id=\"hddashboardtabdivtbl\" style=\"border-collapse: collapse;\">\r\n                                    ");
                // The keys are copied into an array so that each loop index can be paired with its
                // ticket id.
                int[] ticketIds = new int[lasttickets.Keys.Count];
                lasttickets.Keys.CopyTo(ticketIds, 0);
                // The loop runs from the last index to the first, so ticket ids come out in
                // reverse of the key order; keys 10, 20 and 30 render as #30, #20, #10. Each row
                // reads lasttickets[index] and pairs it with ticketIds[index].
                for (int index = lasttickets.Keys.Count - 1; index > -1; index--)
                {
                    // ticket[0] is URL-encoded into the icons path, and ticket[1] is encoded into
                    // both the tooltip and the link text after the ticket number.
                    string[] ticket = (string[])lasttickets[index];
                    writer.Write("\r\n                                        <tr>\r\n                                            <td width=\"16\"><img width=\"16\" height=\"16\" src=\"" + prefix + "helpdesk/icons/" + HttpUtility.UrlEncode(ticket[0]) + "\" alt=\"\"/></td>\r\n                                            <td class=\"stippel\"><a style=\"display: block; white-space: nowrap; max-width:300px; overflow: hidden; text-overflow: ellipsis;\" title=\"" + Encode(ticket[1]) + "\" href=\"" + prefix + "helpdesk/ticket.aspx?tid=" + Encode(ticketIds[index]) + "\">#" + Encode(ticketIds[index]) + ":&nbsp;" + Encode(ticket[1]) + "</a></td>\r\n                                        </tr>\r\n                                    ");
                }
                writer.Write("\r\n                               </table>\r\n                             </div>   \r\n                        </td>\r\n                      ");
            }
            writer.Write("\r\n                </table>\r\n            </div>\r\n        </div> \r\n    ");
        }
    }
}
