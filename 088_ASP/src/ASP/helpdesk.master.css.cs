/*
 * Serves a stylesheet as an ASP.NET page. The page turns off view state and event validation,
 * marks its output as UTF-8 CSS that browsers may cache, and writes fixed CSS text with values
 * computed for each request spliced in. Vertical offsets for the content area, left menu, menu bar
 * and quick-actions bar are all derived from LS.General.GetMenuHeight() plus fixed pixel amounts,
 * so these four rules stay aligned with one another. The request values "aa" and "agent" choose
 * between alternative blocks of rules. ProcessRequest runs the base page pipeline, which calls
 * FrameworkInitialize; that installs the render delegate that emits the CSS and attaches the file
 * dependency list shared by all instances.
 */
using Miletra;
using System;

namespace ASP
{
    /// <summary>
    /// Implements IReadOnlySessionState as well as IRequiresSessionState, so session data is
    /// available to the page while it writes the stylesheet, with read-only access.
    /// </summary>
    public class css_helpdesk_master_css_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.IHttpHandler
    {
        /// <summary>
        /// Stays false until the first constructor call completes the dependency setup below. Being
        /// static, it is shared by every instance of this page in the application domain.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Wrapped dependency list built once from the page's own virtual path and handed to
        /// AddWrappedFileDependencies by every instance in FrameworkInitialize; it stays null until
        /// the first constructor has run.
        /// </summary>
        private static global::System.Object __fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public css_helpdesk_master_css_aspx()
        {
            // Set on every instance, before the one-time dependency setup, so each page carries
            // its own app-relative location.
            this.AppRelativeVirtualPath = "~/css/helpdesk.master.css.aspx";
            // Only the first instance builds the list; later instances skip this block and reuse
            // the static value.
            if ((css_helpdesk_master_css_aspx.__initialized == false))
            {
                // The list has a single entry: the page's own .aspx path.
                string[] fileDependencies = new string[1];
                fileDependencies[0] = "~/css/helpdesk.master.css.aspx";
                css_helpdesk_master_css_aspx.__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                css_helpdesk_master_css_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Typed view of the request's profile; the cast throws InvalidCastException if the
        /// configured profile is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returning false turns off automatic wiring of Page_Load-style methods by name; this
        /// class defines none and does all its work in the render delegate.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Typed view of the current application object; the cast throws if the application
        /// instance is not a global_asax.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Configures the page instead of adding child controls: output is encoded as UTF-8, view
        /// state and event validation are off, culture setup runs, and rendering is redirected to
        /// __Render__control1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.css_helpdesk_master_css_aspx __ctrl)
        {
            __ctrl.ResponseEncoding = "utf-8";
            // The page writes only text and no form or postback controls, so neither view state
            // nor event validation has anything to act on.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Registers the method that writes the whole response body; with no child controls,
            // this delegate produces all of the output.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Writes the stylesheet in order: literal CSS chunks alternate with computed numbers, a
        /// path prefix and request-dependent blocks. Chunks break off in the middle of rules, so
        /// each write has to follow the previous one exactly for the output to stay valid CSS.
        /// </summary>
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer)
        {
            // Marks the body as UTF-8 CSS so browsers apply it as a stylesheet even though it
            // comes from an .aspx URL.
            global::System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "text/css; charset=utf-8");
            
            #line 1 "CSS/helpdesk.master.css.aspx"
// Response.Expires is measured in minutes: 10080 minutes is 7 days (7 × 24 × 60), so browsers may
// reuse the stylesheet that long. Because parts of the output depend on request values, a cached
// copy keeps the values of the request that produced it.
Response.Expires = 10080; 

            
            #line default
            #line hidden
            __w.Write(@"

a {
    border:none;
    outline:none;
}


#hdcontent 
{
    margin-top: ");
            
            #line 21 "CSS/helpdesk.master.css.aspx"
// margin-top is the menu height plus 64. If GetMenuHeight() returns 40, this writes 104px, 2px
// below the bottom of #fastactionsbar (40 + 27 + 35 = 102). HtmlEncode turns the sum into text,
// and a number contains no characters it would change.
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + 64));

            
            #line default
            #line hidden
            __w.Write(@"px;
    height: 100%;
    margin-left: 201px;
    overflow: auto;
}
            
#hdMenuLeft 
{
    border-right: 1px solid #B6B6B6;
    border-color: var(--border-default);
    height: 100%;
    left: 0;
    position: fixed;
    width: 200px;
    background-color: var(--surface-page);
    z-index: 80;
    top: ");
            
            #line 36 "CSS/helpdesk.master.css.aspx"
// top is the menu height plus 31. With a menu height of 40 the left menu starts at 71px, 4px below
// the top of #fastactionsbar (67px). The bar's higher z-index (90 against 80) draws it over the
// menu's upper edge.
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + 31));

            
            #line default
            #line hidden
            __w.Write(@"px;
}
            
#MainContent_hdmenubar
{
    top: ");
            
            #line 44 "CSS/helpdesk.master.css.aspx"
// top is the menu height with no offset, for example 40px. With the 25px height below, this bar
// ends at 65px, 2px above #fastactionsbar at 67px.
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));

            
            #line default
            #line hidden
            __w.Write(@"px;
    height: 25px;
}

#fastactionsbar 
{
    height: 35px; 
    width: 100%;
    box-shadow: var(--shadow-bar);
    position: fixed;
    top: ");
            
            #line 56 "CSS/helpdesk.master.css.aspx"
// top is the menu height plus 27, for example 67px for a menu height of 40. With its 35px height
// the bar covers 67px to 102px, which #hdcontent's margin-top allows for.
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + 27));

            
            #line default
            #line hidden
            __w.Write(@"px;
    left: 0px;
    z-index: 90;
    background-color: var(--surface-secondary);
    border-bottom: 1px solid #CCCCCC;
    border-color: var(--border-contrast);
}
#underactionsbar 
{
    height: 1px;
    margin-bottom: 4px;
    width: 100%;
}
#fastactionsbar a.prevbtn, #fastactionsbar a.nextbtn
{
    color: #080808;
}
            
#kbcategoriesleft tr td div 
{
    padding: 5px; 
}
#ticketactions, #sortbtn, #ticketoptions
{
    cursor: pointer;   
}
#ticketactionslist, #sortlist, #ticketoptions ul, #pagealterfollowup ul
{
    display: none;  
    list-style: none;
    box-shadow: var(--shadow-heavy);
    background-color: var(--surface-raised);
    color: var(--text-secondary);
    position: absolute;
    top: 13px;
    padding: 0;
    border: solid 1px #b6b6b6;
    border-color: var(--border-divider);
    border-top: none;
}
#ticketactionslist li ul
{  
    list-style: none;
    box-shadow: var(--shadow-heavy);
    background-color: var(--surface-raised);
    color: var(--text-secondary);
    position: absolute;
    padding: 0;
    border: solid 1px #b6b6b6;
    border-color: var(--border-divider);
}
#ticketactionslist li, #ticketoptions ul li, #pagealterfollowup ul li
{
    padding: 8px 10px; 
    margin: 0px 2px;  
    white-space: nowrap;
    color: var(--text-secondary);
    text-align: left;
    padding-right: 30px;
}

#stateMenu {
    overflow-y: auto;
    max-height: 500px;
}

#sortlist li 
{
    padding: 8px 6px; 
    white-space: nowrap;
    color: var(--text-primary-muted);
    text-align: left;
}
            
#addfollowup ul li 
{
    width: 160px;   
}
#ticketoptions ul li A:hover, #singlefollowup ul li:hover
{
    text-decoration: none;
}
#flagoptions li 
{
    width: 80px;   
}
#ticketactionslist li img, #sortlist liimg, #ticketoptions ul li img, #pagealterfollowup ul li img
{
    margin-right: 5px;   
}
#ticketactionslist li img, #ticketactionslist li span, #sortlist li span, #sortlist li img, #ticketoptions ul li img, #ticketoptions ul li span, #pagealterfollowup ul li span, #pagealterfollowup ul li img
{
    max-width: 185px;
    overflow: hidden;
    text-overflow: ellipsis;
}
#ticketactionslist li:hover, #sortlist li:hover, #ticketoptions ul li:hover, #pagealterfollowup ul li:hover
{
    background-color: var(--surface-sunken-alt);   
}
#ticketactionslist li:active:not(.arrowmenu), #sortlist li:active, #ticketoptions ul li:active:not(.arrowmenu)
{
    color: black;
    background-color: #aaa;   
}
.menubar {
    position: fixed;
    ");
            
            #line 240 "CSS/helpdesk.master.css.aspx"
// Request["aa"] looks the name up in the query string, form, cookies and server variables. When it
// is missing the indexer yields null, which is not "1", so the else block is written. With "1" the
// menu bar gets a background colour and is 41px tall; otherwise it has no background image and is
// 23px tall.
if (Request["aa"] == "1") {

            
            #line default
            #line hidden
            __w.Write(@"
        background-color: var(--surface-secondary);
        z-index: 90;
        height: 41px;
    ");
            
            #line 246 "CSS/helpdesk.master.css.aspx"
} else {

            
            #line default
            #line hidden
            __w.Write(@"
        z-index: 90;
        background-image: none;
        height: 23px;
    ");
            
            #line 252 "CSS/helpdesk.master.css.aspx"
}

            
            #line default
            #line hidden
            __w.Write(@"

    left: 0px;
}
                 
.newmessagesdiv
{
    position: absolute;
    ");
            
            #line 262 "CSS/helpdesk.master.css.aspx"
// Uses the same "aa" test as .menubar, so the two rules switch together. With "1" the badge sits
// at right -8px, top 10px; otherwise at right -5px, top 18px.
if (Request["aa"] == "1") {

            
            #line default
            #line hidden
            __w.Write(@"
        right: -8px;
        top: 10px;
    ");
            
            #line 266 "CSS/helpdesk.master.css.aspx"
} else {

            
            #line default
            #line hidden
            __w.Write(@"
        right: -5px;
        top: 18px;  
    ");
            
            #line 270 "CSS/helpdesk.master.css.aspx"
}

            
            #line default
            #line hidden
            __w.Write(@"
}
            
#sortlist {
    padding-left: 5px;    
}
            
#sortlist li 
{
    padding-left: 20px;
}
#sortlist li.active
{
    background-image:url('");
            
            #line 287 "CSS/helpdesk.master.css.aspx"
// The result of PathPrefix() is written directly before images/hand.png with no separator added,
// and together they form the image URL for the active sort entry.
__w.Write(LS.General.PathPrefix());

            
            #line default
            #line hidden
            __w.Write(@"images/hand.png');
    background-repeat:no-repeat;
    background-position:left center;
}
#configtable #kbsearchbtnleft:hover 
{
    color: #333;
    text-decoration: none;
}
.ui-timepicker-rtl dl dd { margin: 0 65px 10px 10px; }
            
#hdtitle:hover 
{
    text-decoration: none;   
}

/* default left menu filters */
            
.filtercategory {
    background: var(--surface-dimmed);
    padding: 3px 7px;
    border-radius: 3px;
    margin: 3px 5px 5px 10px;
    border: 1px solid rgb(213, 213, 213);
    border-color: var(--border-panel-deep);
}
            
#hdMenuLeft dt
{
    font-weight: bold;
    cursor: pointer;
}
#hdMenuLeft dd
{
    margin-left: 5px;
    margin-bottom: 15px;
    -webkit-user-select: none; /* Chrome/Safari */        
    -moz-user-select: none; /* Firefox */
}
#hdMenuLeft dd ul 
{
    padding: 0px;
    list-style: none;   
}
#ticketfilters dd ul
{
    margin: 0;
}
#ticketfilters dd ul#agentfilters, #ticketfilters dd ul#clientfilters 
{
    margin-left: 2px;
    margin-bottom: 5px;
}
#hdMenuLeft dd label {
    display: block;
    margin-bottom: 5px;
    font-weight: bold;
}
#hdMenuLeft dd input {
    vertical-align: bottom;
    top: -1px;
    overflow: hidden;
}
#ticketfilters input[type='text'] {
    font-size: 11px; 
}

#selectcustomfilter span
{
	");
            
            #line 355 "CSS/helpdesk.master.css.aspx"
// cursor: pointer is written only when "agent" is exactly "1"; for any other or missing value this
// span rule stays empty.
if (Request["agent"] == "1") {

            
            #line default
            #line hidden
            __w.Write(@"
		cursor: pointer;
	");
            
            #line 359 "CSS/helpdesk.master.css.aspx"
}

            
            #line default
            #line hidden
            __w.Write(@"
}

#selectcustomfilter > div
{
    position: absolute; 
    top: 26px; 
    left: 291px; 
    ");
            
            #line 366 "CSS/helpdesk.master.css.aspx"
// When "agent" is not "1", a second left declaration follows left: 291px in the same rule. The
// later one wins, so the panel sits at 164px.
if (Request["agent"] != "1") {
            
            #line default
            #line hidden
            __w.Write("left: 164px;");
            
            #line 366 "CSS/helpdesk.master.css.aspx"
}

            
            #line default
            #line hidden
            __w.Write(@"
    background-color: var(--surface-raised); 
    padding: 5px;
    border-radius: 0px 0px 5px 5px;
    box-shadow: var(--shadow-heavy-alt);
    border: solid 1px #b6b6b6; 
    border-top: none;
}

");
            
            #line 374 "CSS/helpdesk.master.css.aspx"
// Repeats the 164px override under the same condition as a separate !important rule, so it also
// wins over any non-important left value for this selector elsewhere.
if (Request["agent"] != "1") {
            
            #line default
            #line hidden
            __w.Write(@"
	#selectcustomfilter > div
	{
		left: 164px !important;
	}
");
            
            #line 380 "CSS/helpdesk.master.css.aspx"
}

            
            #line default
            #line hidden
            __w.Write(@"
            
#selectcustomfilter > div ul li
{
    padding: 5px;
    color: var(--text-primary);
    cursor: pointer;
    text-align: left;
    word-wrap: normal;
    white-space: nowrap;
}
            
#selectcustomfilter > div ul li:hover
{
    background-color: var(--surface-header);
}

#agentslist, #clientslist
{
    list-style: none;
    font-size: 11px;
    border: solid 1px lightgrey;
    border-top: none;
    width: 110px;
    display: none;
    position: absolute;
    background-color: var(--surface-secondary);
    overflow-y: auto;
    z-index: 100;
    left: 0px;
    overflow: hidden;  
}
#agentslist li, #clientslist li
{
    margin-left: 3px;
    cursor: pointer;
    word-wrap: break-word;
    display: none;
    margin-top: 1px;
}
#statusfilters > li, #priorityfilters > li {
    margin-bottom: 6px;
}
#statusfilters
{
    margin-top:10px;
}
#statusfilters tr
{
    height:26px;
}
#tickettabs 
{
    float: left;
    width: 9999px;
    list-style: none;
    margin: 0px;
    padding: 0px;
}
#tickettabs li 
{
    float: left;
}
#tickettabs div a {
    color: 
}
#tickettabs div.selectedtab a:hover
{
    text-decoration: none;   
}
#tickettabs li div.notselectedtab > a > img, a.selecttab > img {
    padding-right: 3px;
}
#tickettabs .selectedtab, #tickettabs .notselectedtab {
    padding: 3px 5px 0px 5px;
    position: relative;
    border-radius: 5px 5px 0 0;
    border: solid 1px var(--border-panel);
    border-bottom: none;
}
#tickettabs .selectedtab {
    background: var(--bg-tab-selected);
    border-bottom: 1px solid var(--border-tab-bottom);
}
#tickettabs .selectedtab a {
    color: var(--text-heading-faded);
}
#tickettabs .notselectedtab {
    background: var(--bg-tab-unselected);
    border-bottom: 1px solid var(--border-input);
}
            
#relatedkb
{
    padding: 0px;
    list-style: none;   
    margin-top: 0px;
    overflow-x: hidden;
    overflow-y: auto;
    height: 150px;
    width: 151px;
    margin-top: 10px;
    margin-left: 0px;
    margin-top: 164px;
    position: fixed;
    top: 0;
    left: 0;
}
#relatedkb li
{
    border-bottom: solid 1px #ddd; 
    height: 28px;
    padding: 5px;
    width: 141px;
    overflow: hidden;
    text-overflow: ellipsis;
    white-space: normal;
    font-size: 11px;
    cursor: pointer;
    word-break: break-all;
    word-break: break-word;
    -webkit-hyphens: auto;
    -moz-hyphens: auto;
    hyphens: auto;  
}
#relatedkb li:hover
{
    background-color: #F5F5F5;
}
#relatedkb li a
{
    height: 28px;
    width: 100px;
    text-overflow: ""..."";
    word-wrap: break-word;
    white-space: pre;
    float: left;
}
#relatedkb li div
{
    float: left;
    width: 22px;
}
#relatedkb li a:hover
{
    color: black;
}
#relatedkb li span
{
    float: left;
}
            
a 
{
    cursor: pointer;   
}

          
#ticketoptions ul li a
{
    color: var(--text-secondary);
}
pre { overflow: auto; width: 850px; white-space: pre-wrap; }
            
#sendmessage:hover, #savenewticket:hover 
{
    box-shadow: 0px 0px 1px #DEDEDE inset,1px 1px 3px rgb(116, 116, 116);  
}
#sendmessage:active, #savenewticket:active 
{
    box-shadow: 1px 1px 1px #333 inset;   
}
            
.menuleftevent
{
    word-wrap: break-word;
    white-space: nowrap !important;
    overflow: hidden;    
}
            
.filterselectall 
{
    float: right;
    display: none;
    margin-right: 3px;
    font-size: 10px;
}
#selectcustomfilter ul li 
{
    position: relative;   
}
#selectcustomfilter ul li a 
{
    -moz-border-bottom-colors: none;
    -moz-border-left-colors: none;
    -moz-border-right-colors: none;
    -moz-border-top-colors: none;
    background-color: #f5f5f5;
    background-image: -moz-linear-gradient(center top , #ffffff, #e6e6e6);
    background-repeat: repeat-x;
    border-color: #cccccc #cccccc #bbbbbb;
    border-image: none;
    border-radius: 4px;
    border-style: solid;
    border-width: 1px;
    box-shadow: 0 1px 0 rgba(255, 255, 255, 0.2) inset, 0 1px 2px rgba(0, 0, 0, 0.05);
    color: #333333;
    display: inline-block;
    font-size: 12px;
    margin-bottom: 0;
    outline: medium none !important;
    text-align: center;
    text-shadow: 0 1px 1px rgba(255, 255, 255, 0.75);
    vertical-align: middle;
    position: absolute;
    right: 0px;
    top: 2px;
    line-height: 10px;
    padding: 2px 5px 1px;
}
#selectcustomfilter ul li a:focus {
    outline: medium none !important;
    outline: thin dotted #333333;
    outline-offset: -2px;
}
#selectcustomfilter ul li a:hover, #selectcustomfilter ul li a:active, #selectcustomfilter ul li a.active, #selectcustomfilter ul li a.disabled, #selectcustomfilter ul li a[disabled] {
    -moz-transition: background-position 0.1s linear 0s;
    background-color: #E6E6E6;
    background-position: 0 -15px;
    color: #333333;
    text-decoration: none;
}
#selectcustomfilter ul li a.active, #selectcustomfilter ul li a:active {
    background-color: #E6E6E6;
    background-image: none;
    box-shadow: 0 2px 4px rgba(0, 0, 0, 0.15) inset, 0 1px 2px rgba(0, 0, 0, 0.05);
    outline: 0 none;
}
            
.errTooltip {
    color: tomato;
    border: none;
    font-size: 13px;
    font-weight: bold;
    box-shadow: 1px 1px 3px rgb(148, 148, 148);
    border-radius: 3px;
}
            
.filtercatfilled {
    position: absolute;
    left: -13px;
    top: -13px;
}
#filtersdiv {
    box-shadow: inset 0 20px 20px -25px #ccc;
}
#tickettabs.ui-sortable li.filtertab a:first-child img {
    cursor: move;
}
            
.multiselect
{
    border: 1px solid #CFCFCF;
    border-radius: 3px;
    width: 252px;
    border-spacing: 0px;
    display: inline-table;
    box-shadow: 1px 1px 2px rgb(175, 175, 175);
}
            
.multiselect td
{
    padding: 2px 3px;
    cursor: pointer;
}
            
.multiselect .checked
{
    background: var(--surface-accent-header);
    color: var(--text-inherit);
}
#hddashboardtabdiv {
    z-index: 95;
    border: 0 none;
    border-radius: 5px;
    line-height: 16px;
    outline: 0 none;
    overflow: hidden;
    padding: 8px;
    position: absolute;
    top: 0px;
    left: 0px;
    background-color: #181818;
}
#hddashboardtabdiv > div:nth-child(1) {
    zoom: 1;
	position: absolute;
	top: 0px;
	left: 0px;
	z-index: 95;
	filter: alpha(opacity=50);
    opacity: 0.6;
}
#hddashboardtabdiv > div:nth-child(2) {
    float: left;
    z-index: 96;
    position: relative;
    background-color: var(--surface-raised);
}
#tickettabs li > div {
    float: left;
}
#tickettabs .selectedtab, #tickettabs .notselectedtab {
    height:18px;
}
#hdMenuLeft > table > tbody > tr {
    height: 29px;
}
.agentstatusicon {
    position: absolute;
    top: 24px;
    left: 23px;
    border: solid 1px #ffffff;
    border-radius: 50px;
    background-color: #ffffff;
    border-radius: 20px;
}
.agentassignedcount {
    background-color: #aaa;
    position: absolute;
    right: 7px;
    top: 7px;
    border-radius: 3px;
    padding: 2px;
    font-size: 12px;
    color: white;
    height: 14px;
}
.customfield .dropdown-menu li a {
    max-width: 350px;
    overflow: hidden;
    text-overflow: ellipsis;
}
");
        }

        /// <summary>
        /// The base call runs first, then the control tree installs the render delegate, and the
        /// shared dependency list is attached last. The constructor always runs before this method,
        /// so the list is already set here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(css_helpdesk_master_css_aspx.__fileDependencies);
            // Request validation is off, so reading Request["aa"] and Request["agent"] never
            // throws for unusual input. Those values are only compared against "1".
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            // Returns a fixed value, the same for every instance of this page type.
            return -1665821364;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context)
        {
            // The base handler runs the page lifecycle, which calls FrameworkInitialize and later
            // renders through the delegate set in __BuildControlTree.
            base.ProcessRequest(context);
        }
    }
}
