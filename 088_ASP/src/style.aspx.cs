/*
 * Serves the application's shared stylesheet as a generated CSS response instead of an HTML page.
 * FrameworkInitialize runs first and fixes UTF-8 output while turning off view state and event
 * validation. Render then sets a CSS content type and a one-week browser expiry, and streams one
 * long stylesheet to the writer in consecutive pieces. The text is split only so that
 * General.PathPrefix() can be placed in front of eight image paths: the filter search icon, five
 * credential-type icons, and the tick and bell icons. Every other image reference in the
 * stylesheet stays relative. The class takes read-only session state, and its Profile and
 * ApplicationInstance properties return typed casts of objects on the current HttpContext.
 */
using LS;

using System;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

    /// <summary>
    /// Page subclass whose whole output comes from the Render override rather than from markup
    /// controls. The IReadOnlySessionState marker interface makes ASP.NET give the request read
    /// access to session state without the session's exclusive lock. This lets the stylesheet
    /// request run alongside other read-only requests from the same session instead of queuing
    /// behind them. A request that holds the session for writing still blocks it, and code added
    /// here should only read from Session.
    /// </summary>
    public class css_style : System.Web.UI.Page, IReadOnlySessionState
    {
        /// <summary>
        /// Exposes the current request's profile typed as DefaultProfile, so callers reach its
        /// members without casting Context.Profile themselves. The value is fetched on every access
        /// rather than stored, so it reflects whatever profile is attached to the context at that
        /// moment.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                // A direct cast: if Context.Profile holds an object of another type this throws
                // InvalidCastException. If it is null, the property returns null rather than
                // failing.
                return (DefaultProfile)Context.Profile;
            }
        }
        /// <summary>
        /// Returning false stops ASP.NET from binding handlers by naming convention, so methods
        /// such as Page_Load or Page_Init written on this class would not be called automatically.
        /// Behavior has to come from overrides, like FrameworkInitialize and Render here, or from
        /// subscribing to events explicitly.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Gives the application object for the current request typed as ASP.global_asax, the class
        /// ASP.NET generates from Global.asax, so its members can be reached without a cast at the
        /// call site.
        /// </summary>
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                // Like Profile, this is a plain cast evaluated on each access. An application
                // instance of any other type throws InvalidCastException, and a null one comes
                // back as null.
                return (ASP.global_asax)Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// ASP.NET calls this early in request processing, before the page's lifecycle events, so
        /// the settings made here are already in effect when Render writes the stylesheet.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            // Runs the base initialization first; the three assignments follow it so that they are
            // the values left in place for the rest of the request.
            base.FrameworkInitialize();
            // Sets the encoding used to turn the written text into response bytes. It must stay in
            // step with the charset named in the Content-Type header added in Render. If the two
            // disagreed, a browser would decode any non-ASCII characters in the stylesheet with
            // the wrong table.
            ResponseEncoding = "utf-8";
            // Turns off view state for the page and its controls. Render writes raw CSS text and
            // emits no form or hidden field, so saved state would have nowhere to go.
            EnableViewState = false;
            // Turns off postback event validation, which registers the values controls may post
            // back and checks them later. This page renders no controls that post back, so there
            // is nothing for validation to register.
            EnableEventValidation = false;
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }

        /// <summary>
        /// Replaces the page's rendering entirely and never calls base.Render, so no child controls
        /// or template markup reach the output. The response body is exactly the sequence of
        /// writer.Write calls below, in order. Reordering them would corrupt the CSS, because
        /// several calls end in the middle of a url( value that the next calls complete.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // Labels the body as CSS in UTF-8; browsers that check MIME types strictly refuse to
            // apply a stylesheet sent with an HTML type. During normal request processing,
            // HttpContext.Current.Response is the same response object as the page's Response used
            // on the next line.
            HttpContext.Current.Response.AddHeader("Content-Type", "text/css; charset=utf-8");
            // Expires is measured in minutes: 7 days × 24 hours × 60 minutes = 10080, so browsers
            // may reuse a cached copy for one week. A change to the CSS text below may therefore
            // not reach users until their copy expires or the stylesheet is requested under a
            // different URL.
            Response.Expires = 10080;
            // Writes the first part of the stylesheet as a C# verbatim string, where each doubled
            // quote "" becomes one " in the CSS and a single quote mark closes the C# string. This
            // piece ends with url(""") , which emits url(" and stops, leaving the image path to
            // the next two calls. Within the text, a later rule beats an earlier one of equal
            // specificity, so order matters. The :root rule reads --color-scheme. This output
            // assigns none of the custom properties it reads, and in CSS an unset var() without a
            // fallback makes its declaration behave as unset.
            writer.Write(@"
    :root {
        color-scheme: var(--color-scheme);
    }

#reptable {
    margin: 0px;
    padding: 0px;
    border-collapse: collapse;
    border-spacing: 0;
}

#reptable tbody tr:hover td, #reptable2 tbody tr:hover td, #reporttable tbody tr:hover td, .configtable tbody tr:hover td,
#reptable tbody tr.rowhover td, #reptable2 tbody tr.rowhover td {
  background-color: var(--border-subtle) !important;
}

#reptitle {
    color: var(--text-heading);
    background: var(--bg-topbar);
    border-bottom: 1px solid var(--border-bar);
    border-right: 1px solid var(--border-bar);
    border-left: 1px solid var(--border-bar);
}

#reportPageSelect {
    position: fixed;
    left: 50%;
    top: 90px;
    background: var(--bg-topbar);
    height: 20px;
    padding-top: 2px;
}

.filtercol {
    width: 100%;
    font-size: 10px;
    border-radius: 3px;
    border: 1px solid var(--border-muted);
    background: var(--surface-overlay);
}

.filtercol:not(select) {
    background: var(--surface-overlay) url(""");
            // Inserts the value of General.PathPrefix() between the open url(" and the image path
            // with nothing in between, giving url(" + prefix + images/search.png"). No slash is
            // added here, so the prefix has to be in a form to which images/ can be appended
            // directly. The same three-call pattern repeats for the credential, tick and bell
            // icons further down.
            writer.Write(General.PathPrefix());
            // Closes the URL with ") and places the icon at the right edge without tiling, giving
            // filter boxes a search icon on their right; :not(select) keeps dropdowns with the
            // filtercol class from getting it. This long segment defines several selectors twice,
            // and the later block wins for properties both blocks set. .boxg2 ends with padding
            // 2px rather than 0px, and .configexpl gains float: left from its second block.
            // .addnewcred keeps the first block's margin-left of 599px because its second block
            // never resets it. The segment ends inside url(" for the Windows icon.
            writer.Write(@"images/search.png"") no-repeat right;
}

input.filtercol:focus, input.filtercol:focus-visible, .configtable input[type=""text""]:focus, .configtable input[type=""text""]:focus-visible {
    outline: none;
    border: 1px solid var(--global-cyan-50) !important;
}

body
{
    background: var(--surface-page);
    font-family: Arial, sans-serif;
    font-size: 12px;
    padding: 0px;
    margin: 0px;
    color: var(--text-muted);
}

html
{
    padding: 0;
    margin: 0;
}

div
{
    margin: 0;
    padding: 0;
}

.rimage
{
    border: 1px solid var(--border-contrast);
    border-radius: 3px 3px 3px 3px;
    display: inline;
}

.selected
{
    color: var(--text-info);
}

.DeleteWidget
{
    padding: 6px 2px 0px 2px;
    float: right;
    cursor: pointer;
}

.mnu
{
    color: var(--text-info);
    margin-left: 3px;
    margin-left: 3px;
}

.arrow-4
{
    padding: 6px 2px 0px 4px;
    float: right;
    cursor: move;
}

/* Utility classes
------------------------------------*/

a:focus {
    outline: none;
}

.lijntje
{
    border-bottom: #CCCCCC 1px solid;
    border-color: var(--border-subtle);
}

.info
{
    font-size: 10px;
    font-style: italic;
}

.left
{
    float: left;
}

.right
{
    float: right;
}

.position-relative{
    position: relative;
}

.verySmallLeftMargin
{
    margin-left: 5px;
}

.verySmallTopMargin
{
    margin-top: 5px;
}
.verySmallRightMargin
{
    margin-right: 5px;
}
.verySerySmallBottomMargin
{
    margin-bottom: 5px;
}

.verySmallVerticalMargin
{
    margin-top: 5px;
    margin-bottom: 5px;
}

.verySmallHorizontalMargin
{
    margin-left: 5px;
    margin-right: 5px;
}

.verySmallGeneralMargin
{
    margin: 5px;
}

.smallLeftMargin
{
    margin-left: 15px;
}

.smallTopMargin
{
    margin-top: 15px;
}
.smallRightMargin
{
    margin-right: 15px;
}
.smallBottomMargin
{
    margin-bottom: 15px;
}

.smallVerticalMargin
{
    margin-top: 15px;
    margin-bottom: 15px;
}

.smallHorizontalMargin
{
    margin-left: 15px;
    margin-right: 15px;
}

.smallGeneralMargin
{
    margin: 15px;
}

.mediumLeftMargin {
    margin-left: 40px;
}

.mediumGeneralMargin
{
    margin: 40px;
}

.italic
{
    font-style: italic;
}

.bold
{
    font-weight: bold;
}

.underline {
    text-decoration: underline;
}

.noBorderSpacing {
    border-spacing: 0px;
}

.greenText
{
    color: var(--text-success);
}

.redText
{
    color: var(--text-danger);
}

.blueText {
    color: var(--text-link-vivid);
}

.darkBlueText {
    color: var(--text-link-alt);
}

.nowrap{
    white-space: nowrap;
}

.noHover:hover {
    text-decoration: none;
}
.centeredText {
    text-align: center;
}

.fullWidth
{
    width: 100%;
}

.readOnly {
    color: var(--text-tertiary);
    outline: none;
}

.disabledRow td{
    color: var(--text-disabled);
}

.leftBlock {
    float: left;
}

.rightBlock {
    overflow: hidden;
}

.shortendText {
    overflow: hidden;
    text-overflow: ellipsis;
}

.inline-block {
    display: inline-block;
}

.align-right {
    margin-left: auto;
}

.display-flex{
    display: flex;
}

.display-none {
    display: none;
}

.vertical-align-top {
    vertical-align: top;
}

.vertical-align-middle {
    vertical-align: middle;
}

.vertical-align-bottom {
    vertical-align: bottom;
}

input.stylish, .configtable input[type='text'] {
    border: 1px solid rgb(175, 175, 175);
    border-color: var(--border-default) !important;
    border-radius: 4px;
    padding: 2px 7px;
    box-sizing: border-box;
}

input.stylish:focus, input.stylish:focus-visible {
    outline: none;
    border: 1px solid var(--global-cyan-50) !important;
}

textarea.stylish {
    border: 1px solid rgb(175, 175, 175);
    border-color: var(--border-default) !important;
    border-radius: 3px;
    padding: 5px 10px;
}

select.stylish {
    border: 1px solid rgb(175, 175, 175);
    border-color: var(--border-default) !important;
    border-radius: 3px;
    padding: 2px 3px;
}

select.verror  {
    border: solid 1px #ff0000 !important;
    border-color: var(--text-danger);
    box-shadow: 0 0 1px 1px red !important;
}

.settingsseparator {
    width: calc(100% - 230px);
    box-shadow: 1px 1px 1px rgb(233, 233, 233);
    margin: 15px 0px 15px 0px;
    border-bottom: #E1E1E1 1px solid;
    border-color: var(--border-muted-deep);
}

.yellowmessage {
    background: var(--surface-warning-subtle);
    color:var(--text-heading-strong);
    padding:7px;
    line-height:20px;
    border-radius: 3px;
}

#yellowlabel {
    background: var(--surface-warning-subtle);
    color: var(--text-heading-strong);
}

span.ui-spinner {
    background: none repeat scroll 0 0 transparent;
    background: var(--surface-raised);
    border-color: var(--border-light);
}

.scanningIndicator, .infoImageBalloon:not(.customicon):not(.agentWarning), .infoImageBalloon2:not(.customicon), .treeviewPart,
.paperclip, img.popup, .ss-arrow, img.info, #addcustomfilter img, #ButtonBrowseOverlap img, .closefiltertab img, .closingtab img,
.dark-invert, .menu__linktocloud.readyToSync img, .loadingGif, .DeleteWidget {
    filter: var(--icon-filter);
}

#scanstatus img, #scanimage, .scanimage {
    filter: var(--icon-filter-soft);
}

[data-theme=""light""] .white-invert {
    filter: invert(1);
}

[data-theme=""dark""] .dark-tabs > div {
    float: left;
    margin-bottom: 2px;
}

[data-theme=""dark""] .dark-tab {
    vertical-align: top;
    float: left;
    height: 18px;
    padding: 3px 5px 0px 5px;
    background: var(--global-dark-50);
    border-top-left-radius: 5px;
    border-top-right-radius: 5px;
    border: solid 2px var(--global-dark-40);
    line-height: 12px;
}

[data-theme=""dark""] .dark-tab a {
    color: var(--global-white-100) !important;
    font-weight: bold;
}

[data-theme=""dark""] .dark-tab a:first-child {
    cursor: pointer;
    margin-left: 2px;
    margin-right: 2px;
}

[data-theme=""dark""] .active-dark-tab {
    background: var(--global-dark-7) !important;
    border-bottom: none;
}

/* search form
-------------------------------------- */
.searchfield
{
    border: 0px;
    width:180px;
    font-size: 13px;
    margin: 0;
    padding: 4px;
}
.searchfield:focus
{
    border: 0px;
    box-shadow:none;
}
.searchend{
    -moz-border-bottom-colors: none;
    -moz-border-left-colors: none;
    -moz-border-right-colors: none;
    -moz-border-top-colors: none;

    border-bottom-right-radius: 4px;
    border-top-right-radius: 4px;
    border-bottom-left-radius: 4px;
    border-top-left-radius: 4px;

    border-color: #1A2229 -moz-use-text-color #1A2229 -moz-use-text-color;
    border-image: none;
    border-style: solid none solid none;
    border-width: 1px medium 1px medium;
    display: block;
    width:216px;
    padding-left: 4px;
    background-attachment: scroll;
    background-color: var(--surface-raised);
    background-image: none;
    background-repeat: repeat;

}


.editb
{
    padding: 6px 0px 0px 0px;
    float: right;
    cursor: pointer;
}

h1, h2, h3, h4, h5, h6
{
    font-size: 100%;
    font-weight: normal;
}

.clearfix:after
{
    content: ""."";
    display: block;
    height: 0;
    clear: both;
    visibility: hidden;
    overflow: hidden;
}
.clearfix
{
    display: inline-block;
    clear: both;
    width: 0px;
    height: 0px;
    overflow: hidden;
}
/* Hide from IE Mac */
.clearfix
{
    display: block;
    overflow: hidden;
    clear: both;
    width: 0px;
    height: 0px;
}
/* End hide from IE Mac */

.boxie
{
    width: 300px;
    margin: 0px 0px 10px 0px;
}

.widgeth
{
    background: var(--surface-muted);
    width: 100%;
    border-bottom: 1px solid var(--border-light);
}

.gridcss
{
    border: 0px solid;
    background: var(--surface-raised);
}

.box_main
{
    overflow: hidden;
    border-left: 1px solid var(--border-panel);
    border-right: 1px solid var(--border-panel);
    border-bottom: 1px solid var(--border-panel);
    border-bottom-left-radius: 3px;
    border-bottom-right-radius: 3px;
    background: var(--surface-page);
}

.box_bottom
{
    height: 2px;
    overflow: hidden;
    background: url(../images/wpbr.png) right 0px no-repeat;
}

.box_bottom .box_bottom_right
{
    height: 2px;
    overflow: hidden;
    margin-right: 3px;
    border-bottom: 1px solid var(--border-light);
    background: url(../images/wpbl.png) left 0px no-repeat;
}



.topl
{
    height: 1px;
    width: 100%;
    background-color: #4C5898;
}

.backl
{
    background: url(../images/back.png) repeat-x;
    padding: 10px;
}

.configbartop, .configbartab, .configbar {
    background: var(--bg-topbar);
    border-bottom: 1px solid var(--border-bar-mid);
    border-top: 1px solid var(--border-bar-mid);
}

.configbartop
{
    height:20px;
    margin-left: -10px;
    font-size:12px;
    font-weight:bold;
    text-align:left;
    color: var(--text-secondary);
    padding-left:6px;
    padding-top:4px;
    padding-bottom:2px;
    margin-bottom:12px;
}
.configbartab
{
    height:20px;
    margin-left: -10px;
    font-size:12px;
    font-weight:bold;
    text-align:left;
    color: var(--text-secondary);
    padding-left:6px;
    padding-top:4px;
    padding-bottom:2px;
    margin-bottom:12px;
    margin-top:12px;
}

.configbar
{
    color: var(--text-secondary);
    height:20px;
    margin-left: -10px;
    font-size:12px;
    font-weight:bold;
    text-align:left;
    padding-left:6px;
    padding-top:4px;
    padding-bottom:2px;
    margin-bottom:12px;
    margin-top:20px;
}

.cbar
{
     background: var(--bg-topbar-deep);
     border-bottom: solid 1px var(--border-header);
     border-top: solid 1px var(--border-header);
    height:18px;
    margin-left: -6px;
    text-align:left;
    font-size:12px;
    font-weight:bold;
    padding-left:6px;
    padding-top:4px;
    padding-bottom:2px;
    margin-bottom:2px;
    margin-top:2px;
}

.eventheader
{
    background: var(--bg-topbar-v);

    height:20px;
    font-size:12px;
    padding-left:6px;
    padding-top:4px;
    padding-bottom:2px;
    text-align:left;
    color: var(--text-heading);

    border-bottom:1px solid var(--border-default);
    border-top:1px solid var(--border-default);

}
.menubar
{
    width: 100%;
    height: 28px;
    position: relative;
    background: var(--bg-menubar);
    background-repeat: repeat-x;
    padding-top: 6px;
}


.scroll
{
    overflow: auto;
    height: 152px;
}

.scroll2
{
    overflow: auto;
    height: 101px;
}



.Header
{
    background: #1b212b url(../images/grayBottom.gif) no-repeat left bottom;
    width: 954px;
    position: relative;
    clear: left;
    height: 40px;
    margin-top: 0px;
    margin-right: 0px;
    margin-bottom: 4px;
    margin-left: 0px;
    padding-top: 10px;
    padding-right: 10px;
    padding-bottom: 10px;
    padding-left: 20px;
}


.HR
{
    background: #3c414a no-repeat left bottom;
    width: 784px;
    position: relative;
    float: right;
    padding: 2px;
    height: 52px;
}


.Container
{
    background: var(--surface-raised);
    width: 976px;
    float: left;
    padding: 4px;
    position: relative;
    height: auto;
}
.ContainerTop
{
    background: url(../images/HeadTop.gif) no-repeat left top;
    width: 984px;
    height: 5px;
    top: 0px;
    left: 0px;
    position: absolute;
}


.hw
{
    font-size: 11px;
}
.ev
{
    font-size: 10px;
    line-height: 12px;
}

.diskspace
{
    background-color: var(--surface-sunken);
    border-left: var(--border-subtle) 1px solid;
    border-right: var(--border-subtle) 1px solid;
    border-top: var(--border-subtle) 1px solid;
    border-bottom: var(--border-subtle) 1px solid;
}

.drp
{
    font-size: 10px;
    border: solid var(--border-default) 1px;
}


.sml
{
    font-size: 11px;
}

.smlt
{
    font-size: 9px;
    border-top: #C5C5C5 1px solid;
    border-color: var(--border-medium);
}


.disa
{
    color: var(--text-placeholder);
    font-style: italic;
}

.error
{
    border-left: #FF5B5B 1px solid;
    border-right: #FF5B5B 1px solid;
    border-color: var(--text-danger-vivid);
    background-color: var(--surface-danger-muted);
}
.errorbox
{
    border-left: var(--text-danger) 1px solid;
    border-right: var(--text-danger) 1px solid;
    border-top: var(--text-danger) 1px solid;
    border-bottom: var(--text-danger) 1px solid;
    background-color: var(--text-danger-vivid);
}
.rred
{
    color: var(--text-danger) !important;
}

a.disabled {
    color: var(--text-placeholder) !important;
}
a.disabled:hover {
    color: var(--text-placeholder) !important;
    text-decoration: none;
    cursor: default;
}

.license
{
    color: var(--text-muted-subtle);
}

.toplijntje
{
    border-top: #CCCCCC 1px solid;
    border-color: var(--border-contrast);
}


.updown
{
    border-top: var(--border-subtle) 1px solid;
    border-bottom: var(--border-subtle) 1px solid;
}

.m1
{
    background-color: var(--surface-raised);
    border-right-width: 1px;
    border-right-style: solid;
    border-right-color: var(--border-default);
    border-left-width: 1px;
    border-left-style: solid;
    border-left-color: var(--border-default);
    border-bottom-width: 1px;
    border-bottom-style: solid;
    border-bottom-color: var(--border-default);
}


.toprow
{
    border-top: var(--border-subtle) 1px solid;
}

.tblcell
{
    padding-right: 4px;
    padding-left: 2px;
    padding-bottom: 3px;
    padding-top: 3px;
    background: var(--bg-section);
    text-decoration: none;
    font-weight: bold;
    border-top: 0px;
    border-left: var(--global-white-80) 1px dotted;
    border-bottom: var(--global-white-80) 1px solid;
    border-color: var(--border-subtle);
    font-size:11px;
}

.dataTables_scrollHead
{
    background: var(--bg-section);
    border-top: 0px;
    border-left: 0px;
    border-bottom: var(--border-subtle) 1px solid;
}
.tblcellleft
{
    padding-right: 2px;
    padding-left: 3px;
    padding-bottom: 3px;
    padding-top: 3px;
    background: var(--bg-section);
    text-decoration: none;
    font-weight: bold;
    border-top: 0px;
    border-left: 0px;
    border-bottom: var(--global-white-80) 1px solid;
    border-color: var(--border-subtle);
    font-size:10px;
}

.pic
{
    border-left: #343469 1px solid;
    border-right: #343469 1px solid;
    border-top: #343469 1px solid;
    border-bottom: #343469 1px solid;
}

.lef
{
    border-left: var(--global-neutral-40) 1px dotted;
    border-bottom: var(--global-neutral-40) 1px dotted;
    border-color: var(--border-strong);
    padding-left:2px;
    padding-right:4px;
}

.leftop
{
    border-left: #E1E1E1 1px dotted;
    border-top: #E1E1E1 1px dotted;
    border-bottom: #E1E1E1 1px dotted;
    border-color: var(--border-separator);
    padding-left:2px;
    padding-right:4px;
}

.cll
{
    border-bottom: #E1E1E1 1px dotted;
    border-color: var(--border-strong);
    padding-left:2px;
    padding-right:4px;
}

.lgr
{
    color: var(--text-muted-subtle);
}
.lred
{
    color: var(--text-danger);
}
.lef2
{
    border-left: #C0C0C0 1px solid;
    border-color: var(--border-medium);
}
.right2
{
    border-right: var(--border-medium) 1px solid;
}
.lg
{
    color: var(--text-placeholder);
}
.ne
{
    background: var(--surface-sunken);
}

.warning
{
    color: var(--text-danger);
}
.som
{
    border-top: var(--border-default) 2px solid;
}
.no
{
    cursor: pointer;
}

.box
{
    padding-right: 2px;
    padding-left: 2px;
    padding-bottom: 2px;
    vertical-align: top;
    padding-top: 2px;
    background-color: var(--surface-sunken);
    border-left: var(--border-default) 1px solid;
    border-right: var(--border-default) 1px solid;
    border-top: var(--border-default) 1px solid;
    border-bottom: var(--border-default) 1px solid;
}
.borderbox
{
    border-left: var(--border-default) 1px solid;
    border-right: var(--border-default) 1px solid;
    border-top: var(--border-default) 1px solid;
    border-bottom: var(--border-default) 1px solid;
}
.statbox
{
    vertical-align: top;
    background-color: var(--surface-sunken);
    border: 1px solid var(--border-strong);
    padding: 1px;
    margin-bottom: 4px;
}
.evbox
{
    vertical-align: top;
    border-bottom: 1px solid var(--border-subtle);
    padding: 1px;
    margin-bottom: 2px;
}

.boxg
{
    background-color: var(--surface-muted);
    border: 1px solid var(--border-muted);
    vertical-align: top;
    padding: 1px;
}

.boxg2
{
    vertical-align: top;
    background-color: var(--surface-muted);
    border: 1px solid var(--border-strong);
    padding: 0px;
}

.actionbox
{
    vertical-align: top;
    background-color: var(--surface-muted);
    border-bottom: 0px;
    padding-left: 0px;
    padding-bottom: 0px;
    padding-top: 0px;
    padding-right: 0px;
}

.compbox
{
    vertical-align: top;
    background-color: var(--surface-muted);
    border-bottom: 1px solid var(--border-strong);
    padding-left: 0px;
    padding-right: 0px;
    padding-top: 0px;
    padding-bottom: 0px;
}
.stipleft
{
    border-left: 1px dotted #E1E1E1;
    border-color: var(--border-strong);
}

[data-theme=""light""] .stippel {
    border-bottom: 1px dotted var(--border-strong);
}
[data-theme=""light""] .stiptop {
    border-top: 1px dotted var(--border-strong);
}
[data-theme=""light""] .evstippel {
    border-bottom: 1px dotted var(--border-strong);
    padding: 2px;
}

.boxg2
{
    vertical-align: top;
    background-color: var(--surface-muted);
    border: 1px solid var(--border-strong);
    padding: 2px;
}
.boxl
{
    vertical-align: top;
    border: 1px solid var(--border-strong);
}
.bluel
{
    border-bottom-width: 1px;
    border-bottom-style: dotted;
    border-bottom-color: var(--border-medium);
}
.priob
{
    padding-bottom: 2px;
    padding-top: 2px;
    border-bottom: #7ba9c9 1px solid;
}
.prio
{
    padding-bottom: 2px;
    padding-top: 2px;
    background-color: #edf2f5;
    border-bottom: #7ba9c9 1px solid;
}

.stip
{
    border-left-width: 1px;
    border-left-style: dotted;
    border-left-color: var(--border-subtle);
}

.prio1
{
    padding-bottom: 2px;
    padding-top: 2px;
    background-color: #FAD0C0;
    border-bottom: #7ba9c9 1px solid;
}
.prio2
{
    padding-bottom: 2px;
    padding-top: 2px;
    background-color: #FBDB9B;
    border-bottom: #7ba9c9 1px solid;
}
.prio3
{
    padding-bottom: 2px;
    padding-top: 2px;
    background-color: #edf2f5;
    border-bottom: #7ba9c9 1px solid;
}


.big
{
    font-size: 14px;
}

.picbox
{
    padding-right: 2px;
    padding-left: 2px;
    padding-bottom: 2px;
    vertical-align: top;
    padding-top: 2px;
    background-color: var(--surface-muted);
    border-left: var(--border-default) 1px solid;
    border-right: var(--border-default) 1px solid;
    border-top: var(--border-default) 1px solid;
    border-bottom: var(--border-default) 1px solid;
    border-radius: 2px;
}

.normaltext
{
    text-decoration: none;
}

.boxc
{
    padding-right: 2px;
    padding-left: 2px;
    padding-bottom: 3px;
    padding-top: 3px;
    background-color: #edf2f5;
    border-bottom: #7ba9c9 1px solid;
    border-top: #7ba9c9 1px solid;
    color: #0066CC;
    text-decoration: underline;
}


.bigt
{
    font-size: 12px;
    color: var(--text-heading-faded);
    font-weight: bold;
    font-family: Geneva, Arial, Helvetica, sans-serif;
}
.grr
{
    font-size: 12px;
    color: var(--text-heading-muted);
    font-weight: bold;
    font-style: italic;
    font-family: Geneva, Arial, Helvetica, sans-serif;
    padding-left: 4px;
}



/* Links */

A:link
{
    color: var(--text-info);
    text-decoration: none;
}

A:active
{
    color: var(--text-info);
    text-decoration: none;
}
A:visited
{
    color: var(--text-info);
    text-decoration: none;
}
A:hover
{
    color: var(--text-warning-static);
    text-decoration: underline;
}

A.seltext
{
    color: var(--text-warning-static);
}

A.piclink
{
    border-style: none;
}
A.piclink:hover
{
    border-style: none;
}
A.piclink:active
{
    border-style: none;
}
A.piclink:visited
{
    border-style: none;
}

A.clicklink
{
    color: var(--text-heading-soft);
    text-decoration: none;
}
A.clicklink:hover
{
    text-decoration: underline;
    color: var(--text-warning-static);
}


A.comphover
{
    color: var(--text-link);
    text-decoration: none;
}
A.comphover:hover
{
    text-decoration: underline;
}


A.redlink, A.redlink:hover, A.redlink:active, A.redlink:visited
{
    color: var(--text-danger);
}

A.normaltextor
{
    color: var(--text-muted-subtle);
}
A.normaltextor:hover
{
    color: var(--text-danger);
    text-decoration: underline;
}
A.normaltextor:visited
{
    color: var(--text-muted-subtle);
}


/*AutoComplete flyout */

.autocomplete_completionListElement
{
    visibility: hidden;
    margin: 0px;
    background-color: var(--surface-raised);
    color: var(--text-heading);
    border: var(--text-primary);
    border-width: 1px;
    border-style: solid;
    cursor: default;
    overflow: auto;
    padding: 0px;
    height: auto;
    text-align: left;
    list-style-type: none;
}
/* AutoComplete highlighted item */

.autocomplete_highlightedListItem
{
    background-color: var(--interactive-highlight);
    font-size: 12px;
    font-family: Arial, sans-serif;
    color: var(--surface-raised);
    padding: 2px;
    border-bottom: var(--border-subtle) 1px solid;
    height: 34px;
}
/* AutoComplete item */

.autocomplete_listItem
{
    font-size: 12px;
    font-family: Arial, sans-serif;
    background-color: var(--surface-raised);
    color: var(--text-primary);
    padding: 2px;
    border-bottom: var(--border-subtle) 1px solid;
    height: 34px;
}

/* Sortable tables */
table.sortable thead
{
    cursor: pointer;
}
.sortable
{
    font-size: 12px;
}

.sorttable_sorted
{
    color: var(--text-link-pure);
}
.sorttable_sorted_reverse
{
    color: var(--text-link-pure);
}

.sorttable_nosort
{
   border-left:0px  !important;
}

/* Forms */

FORM
{
    padding-right: 0px;
    padding-left: 0px;
    padding-bottom: 0px;
    margin: 0px;
    padding-top: 0px;
}


.ing
{
    background-color: var(--surface-raised);
    border-right: var(--border-subtle) 1px solid;
    border-top: var(--border-subtle) 1px solid;
    border-left: var(--border-subtle) 1px solid;
    border-bottom: var(--border-subtle) 1px solid;
    color: var(--text-heading);
    width: 360px;
    height: 190px;
}

.ing2
{
    background-color: var(--surface-raised);
    border-right: var(--border-subtle) 1px solid;
    border-top: var(--border-subtle) 1px solid;
    border-left: var(--border-subtle) 1px solid;
    border-bottom: var(--border-subtle) 1px solid;
    color: var(--text-heading);
    width: 360px;
    height: 190px;
}


.searchback
{
    border-right: 0px hidden;
    border-top: 0px hidden;
    border-left: 0px hidden;
    border-bottom: 0px hidden;
    width: 300px;
    height: 18px;
    padding-left: 4px;
    color: var(--text-heading);
    font-family: arial, sans-serif;
}


.mybutton
{
    color: var(--text-primary);
    font-family: tahoma, verdana, Helvetica, sans-serif;
    text-align: center;
    font-size: 10px;
    font-weight: normal;
    border: 1px double var(--border-subtle);
    width: auto;
    background: url(../images/button_bg.png) repeat-x;
    padding: 0px 5px;
    line-height: 18px;
    line-height: 16px;
    height: 22px;
    margin: 1px;
}

.scanbutton
{
    color: var(--text-primary);
    font-family: arial,tahoma verdana, Helvetica, sans-serif;
    text-align: center;
    font-size: 10px;
    font-weight: normal;
    border: 1px double var(--border-subtle);
    width: auto;
    background: url(../images/button_bg.png) repeat-x;
    height: 16px;
    margin: 0px;
}

.mybuttondel
{
    color: var(--text-primary);
    font-family: tahoma, verdana, Helvetica, sans-serif;
    text-align: center;
    font-size: 10px;
    font-weight: normal;
    color: var(--text-danger);
    border: 1px double var(--text-danger);
    width: auto;
    background: url(../images/button_bg.png) repeat-x;
    padding: 0px 5px;
    line-height: 18px;
    line-height: 16px;
    height: 22px;
    margin: 1px;
}

.mhead
{
    background: var(--bg-header);
    border-bottom: solid 1px var(--border-contrast);
    border-top: solid 1px var(--border-contrast);
    color: var(--text-muted);
    font-weight: bold;
    font-family: Geneva, Arial, Helvetica, sans-serif;
    padding-left: 6px;
    height: 23px;
}
.compback
{
    background: var(--bg-gradient-bar);
}
.mcontent0
{
    background: var(--surface-canvas);
    padding: 0px;
}

.mcontent
{
    background: var(--surface-canvas);
    padding: 1px;
}
.mcontentpc
{
    background: var(--surface-input);
    padding: 2px;
}
.Footer A
{
    color: #e5ebf0;
}

.compmenu
{
    padding-left: 2px;
    min-height: 23px;
    background: var(--bg-section-deep);
    border-bottom: solid 1px var(--border-header);
    border-top: solid 1px var(--border-header);
}

#main-asset-menu a {
    display: inline-block;
    width: 100%;
}

[data-theme=""dark""] #main-asset-menu a {
    color: var(--text-primary);
}
[data-theme=""dark""] #main-asset-menu a:hover {
    color: var(--text-primary);
    text-decoration: none;
}
[data-theme=""dark""] #main-asset-menu li li:hover {
    background-color: var(--surface-raised);
}
[data-theme=""dark""] #main-asset-menu li li {
    cursor: pointer;
}

.compmenu2
{
    vertical-align: top;
    padding-left: 2px;
    height: 23px;
    background-image: url(../images/bgtop.png);
    background-position: bottom;
}

.softmenu
{
    padding-left: 2px;
    height: 23px;
    background-image: url(../images/bgtop.png);
}


/* calendar icon */
img.tcalIcon
{
    cursor: pointer;
    margin-left: 1px;
    vertical-align: middle;
}
/* calendar container element */
div#tcal
{
    position: absolute;
    visibility: hidden;
    z-index: 100;
    width: 158px;
    padding: 2px 0 0 0;
}
/* all tables in calendar */
div#tcal table
{
    width: 100%;
    border: 1px solid silver;
    border-collapse: collapse;
    background-color: white;
}
/* navigation table */
div#tcal table.ctrl
{
    border-bottom: 0;
}
/* navigation buttons */
div#tcal table.ctrl td
{
    width: 15px;
    height: 20px;
}
/* month year header */
div#tcal table.ctrl th
{
    background-color: white;
    color: black;
    border: 0;
}
/* week days header */
div#tcal th
{
    border: 1px solid silver;
    border-collapse: collapse;
    text-align: center;
    padding: 3px 0;
    font-family: tahoma, verdana, arial;
    background-color: gray;
    color: white;
}
/* date cells */
div#tcal td
{
    border: 0;
    border-collapse: collapse;
    text-align: center;
    padding: 2px 0;
    font-family: tahoma, verdana, arial;
    width: 22px;
    cursor: pointer;
}
/* date highlight
   in case of conflicting settings order here determines the priority from least to most important */
div#tcal td.othermonth
{
    color: silver;
}
div#tcal td.weekend
{
    background-color: #ACD6F5;
}
div#tcal td.today
{
    border: 1px solid red;
}
div#tcal td.selected
{
    background-color: #FFB3BE;
}
/* iframe element used to suppress windowed controls in IE5/6 */
iframe#tcalIF
{
    position: absolute;
    visibility: hidden;
    z-index: 98;
    border: 0;
}
/* transparent shadow */
div#tcalShade
{
    position: absolute;
    visibility: hidden;
    z-index: 99;
}
div#tcalShade table
{
    border: 0;
    border-collapse: collapse;
    width: 100%;
}
div#tcalShade table td
{
    border: 0;
    border-collapse: collapse;
    padding: 0;
}

/*
the parent element of an autosuggest input should have a relative position
*/
.asholder
{
    position: relative;
}

div.ajlist
{
    z-index: 9999;
    position: fixed;
    padding: 0 0 0 0;
    background: var(--surface-canvas);
    width: 340px;
    border-radius: 6px;
}


div.ajlist ul
{
    list-style: none;
    margin: 0 0 0px 0;
    padding: 0;
    overflow: hidden;
    background: var(--surface-raised);
    border: solid 1px #ccc;
    width: 340px;
    border: 1px solid var(--global-neutral-30);
    border-color: var(--surface-tooltip);
    box-shadow: var(--shadow-overlay);
    border-radius: 6px;
}

div.ajlist ul li
{
    color: var(--text-primary-muted);
    padding: 0;
    text-align: left;
    border-bottom: 1px solid var(--global-neutral-30);
    border-color: var(--surface-tooltip);
}

div.ajlist ul li a
{
    color: var(--text-inverse-muted);
    display: block;
    text-decoration: none;
    background-color: transparent;
    position: relative;
    padding: 6px 24px;
}

/* specify the font and default color of list item */
div.ajlist table
{
    font-family: Arial, sans-serif;
    font-family: 'Inter';
    font-style: normal;
    font-weight: 400;
    color: var(--text-inverse-muted);
}

/* This is the class to highlight the selected item */

div.ajlist ul li.as_highlight
{
    background-color: var(--surface-muted-overlay);
}
div.ajlist ul li div
{
    text-overflow: ellipsis;
    overflow: hidden;
    max-width: 270px;
}

/* This is the class to specify the highlight of selection */
div.ajlist table tr td em
{
    font-weight: bold;
    text-decoration: underline;
    color: var(--text-primary);
    font-style: normal;
}

div.ajlist table tr td small
{
    font-size: 11px;
}

a.darkBlueText {
    color: var(--text-link-alt);
}

A.popup
{
    color: var(--text-link) !important;
    text-decoration: none;
}

A.popup:hover
{
    text-decoration: underline;
}

#load
{
    border:1px solid #ccc;
    border-color: var(--border-input);
    overflow:visible;
    width:420px;
    position:fixed;
    display:none;
    z-index: 99999;
    padding:0px;
    position: fixed;
    background: var(--surface-input);
    box-shadow: 0px 4px 16px rgba(0, 0, 0, 0.2);
    border-radius: 4px;
}


#ac
{
    padding: 0px;
}

.topLeftArrow {
    position: relative;
    background: var(--surface-input);
    border: 1px solid var(--border-default);
}

.topLeftArrow:after, .topLeftArrow:before {
    bottom: 100%;
    left: 35px;
    border: solid transparent;
    content: "" "";
    height: 0;
    width: 0;
    position: absolute;
    pointer-events: none;
}

.topLeftArrow:after {
    border-color: var(--border-fade-out);
    border-bottom-color: var(--surface-input);
    border-width: 7px;
    margin-left: -7px;
}

.topLeftArrow:before {
    border-color: var(--border-fade-in);
    border-bottom-color: var(--border-default);
    border-width: 8px;
    margin-left: -8px;
}

.rightTopArrow {
    position: relative;
    background: var(--surface-input);
    border: 1px solid var(--border-default);
}
.rightTopArrow:after, .rightTopArrow:before {
    left: 100%;
    top: 29px;
    border: solid transparent;
    content: "" "";
    height: 0;
    width: 0;
    position: absolute;
    pointer-events: none;
}

.rightTopArrow:after {
    border-color: var(--border-fade-out);
    border-left-color: var(--surface-input);
    border-width: 7px;
    margin-top: -7px;
}
.rightTopArrow:before {
    border-color: var(--border-fade-in);
    border-left-color: var(--border-default);
    border-width: 8px;
    margin-top: -8px;
}

.bottomLeftArrow {
    position: relative;
    background: var(--surface-input);
    border: 1px solid var(--border-default);
}
.bottomLeftArrow:after, .bottomLeftArrow:before {
    top: 100%;
    left: 35px;
    border: solid transparent;
    content: "" "";
    height: 0;
    width: 0;
    position: absolute;
    pointer-events: none;
}

.bottomLeftArrow:after {
    border-color: var(--border-fade-out);
    border-top-color: var(--surface-input);
    border-width: 7px;
    margin-left: -7px;
}
.bottomLeftArrow:before {
    border-color: var(--border-fade-in);
    border-top-color: var(--border-default);
    border-width: 8px;
    margin-left: -8px;
}

.leftTopArrow {
    position: relative;
    background: var(--surface-input);
    border: 1px solid var(--border-default);
}
.leftTopArrow:after, .leftTopArrow:before {
    right: 100%;
    top: 29px;
    border: solid transparent;
    content: "" "";
    height: 0;
    width: 0;
    position: absolute;
    pointer-events: none;
}

.leftTopArrow:after {
    border-color: var(--border-fade-out);
    border-right-color: var(--surface-input);
    border-width: 7px;
    margin-top: -7px;
}
.leftTopArrow:before {
    border-color: var(--border-fade-in);
    border-right-color: var(--border-default);
    border-width: 8px;
    margin-top: -8px;
}




.topRightArrow {
    position: relative;
    background: var(--surface-input);
    border: 1px solid var(--border-default);
}

.topRightArrow:after, .topRightArrow:before {
    bottom: 100%;
    left: 350px;
    border: solid transparent;
    content: "" "";
    height: 0;
    width: 0;
    position: absolute;
    pointer-events: none;
}

.topRightArrow:after {
    border-color: var(--border-fade-out);
    border-bottom-color: var(--surface-input);
    border-width: 7px;
    margin-left: -7px;
}

.topRightArrow:before {
    border-color: var(--border-fade-in);
    border-bottom-color: var(--border-default);
    border-width: 8px;
    margin-left: -8px;
}

.topRightArrow:after, .topRightArrow:before {
    bottom: 100%;
    left: 350px;
    border: solid transparent;
    content: "" "";
    height: 0;
    width: 0;
    position: absolute;
    pointer-events: none;
}

.topMiddleArrow {
    position: relative;
    background: var(--surface-input);
    border: 1px solid var(--border-default);
}

.topMiddleArrow:after, .topMiddleArrow:before {
    bottom: 100%;
    left: 219px;
    border: solid transparent;
    content: "" "";
    height: 0;
    width: 0;
    position: absolute;
    pointer-events: none;
}

.topMiddleArrow:after {
    border-color:  var(--border-fade-out);
    border-bottom-color: var(--surface-input);
    border-width: 7px;
    margin-left: -7px;
}

.topMiddleArrow:before {
    border-color: var(--border-fade-in);
    border-bottom-color: var(--border-default);
    border-width: 8px;
    margin-left: -8px;
}

.rightBottomArrow {
    position: relative;
    background: var(--surface-input);
    border: 1px solid var(--border-default);
}
.rightBottomArrow:after, .rightBottomArrow:before {
    left: 100%;
    top: 142px;
    border: solid transparent;
    content: "" "";
    height: 0;
    width: 0;
    position: absolute;
    pointer-events: none;
}

.rightBottomArrow:after {
    border-color: var(--border-fade-out);
    border-left-color: var(--surface-input);
    border-width: 7px;
    margin-top: -7px;
}
.rightBottomArrow:before {
    border-color: var(--border-fade-in);
    border-left-color: var(--border-default);
    border-width: 8px;
    margin-top: -8px;
}

.botttomRightArrow {
    position: relative;
    background: var(--surface-input);
    border: 1px solid var(--border-default);
}
.botttomRightArrow:after, .botttomRightArrow:before {
    top: 100%;
    left: 350px;
    border: solid transparent;
    content: "" "";
    height: 0;
    width: 0;
    position: absolute;
    pointer-events: none;
}

.botttomRightArrow:after {
    border-color: var(--border-fade-out);
    border-top-color: var(--surface-input);
    border-width: 7px;
    margin-left: -7px;
}
.botttomRightArrow:before {
    border-color: var(--border-fade-in);
    border-top-color: var(--border-default);
    border-width: 8px;
    margin-left: -8px;
}

.leftBottomArrow {
    position: relative;
    background: var(--surface-input);
    border: 1px solid var(--border-default);
}
.leftBottomArrow:after, .leftBottomArrow:before {
    right: 100%;
    top: 94%;
    border: solid transparent;
    content: "" "";
    height: 0;
    width: 0;
    position: absolute;
    pointer-events: none;
}

.leftBottomArrow:after {
    border-color: var(--border-fade-out);
    border-right-color: var(--surface-input);
    border-width: 7px;
    margin-top: -7px;
}
.leftBottomArrow:before {
    border-color: var(--border-fade-in);
    border-right-color: var(--border-default);
    border-width: 8px;
    margin-top: -8px;
}

.rbblue
{
    left: 420px;
    bottom: 15px;
    background: url(../images/rarrowblue.png);
}

.pageHeader
{
    margin-left: auto;
    margin-right: auto;
    width: 100%;
    background: var(--surface-page);
}

.editpanel
{
    padding-bottom: 4px;
    margin-bottom: 2px;
    border-width: 1px;
    border-bottom-color: var(--border-medium);
    border-bottom-style: dotted;
}


.column
{
    margin: 0px;
    padding: 0px;
    border: 0px;
    min-height: 200px;
}

.shad
{
    background: url(""../images/shadow2.png"") no-repeat scroll left bottom transparent;
    border: 0 none;
    width: 100%;
    height: 7px;
    overflow: hidden;
}
.shad2
{
    background: url(""../images/shadow2.png"") no-repeat scroll right bottom transparent;
    border: 0 none;
    width: 100%;
    height: 7px;
    overflow: hidden;
}

.column .dragbox
{
    padding: 6px 4px 0px 4px;
    margin: 0px;
}

.dragbox-content
{
    background: var(--surface-page);
    min-height: 20px;
    margin: 0px;
    padding: 4px;
    font-size: 12px;
    line-height: 1.5em;
}
.column div.placeholder
{
    background: var(--surface-muted-modal);
    border: 3px dashed #2175bc;
    min-height: 100px;
    list-style-type: none;
}

.portlet-header
{
    margin: 0.2em;
    padding-bottom: 4px;
    padding-left: 0.2em;
}
.portlet-header .ui-icon
{
    float: right;
}
.ui-sortable-placeholder
{
    border: 1px dotted var(--text-primary);
    visibility: visible !important;
    height: 50px !important;
}
.ui-sortable-placeholder *
{
    visibility: hidden;
}

.hide
{
    display: none;
}
#button
{
    width: 10em;
    border-right: 1px solid var(--text-primary);
    padding: 0 0 1em 0;
    margin-bottom: 1em;
    font-family: 'Trebuchet MS' , 'Lucida Grande' , Verdana, Arial, sans-serif;
    background-color: #90bade;
    color: var(--text-heading);
}

#button ul
{
    list-style: none;
    margin: 0;
    padding: 0;
    border: none;
}

#button li
{
    border-bottom: 1px solid #90bade;
    margin: 0;
    list-style: none;
    list-style-image: none;
}

#button li a
{
    display: block;
    padding: 5px 5px 5px 0.5em;
    border-left: 10px solid #1958b7;
    border-right: 10px solid #508fc4;
    background-color: #2175bc;
    color: #fff;
    text-decoration: none;
    width: 100%;
    cursor: move;
}

html > body #button li a
{
    width: auto;
}
#button li a:hover
{
    border-left: 10px solid #1c64d1;
    border-right: 10px solid #5ba3e0;
    background-color: #2586d7;
    color: #fff;
}
#button li a.selected
{
    border-left: 10px solid #1c64d1;
    border-right: 10px solid #5ba3e0;
    background-color: #2586d7;
    color: #fff;
}
.ui-icon-arrow-4
{
    cursor: move;
}
.ui-icon-minusthick, .ui-icon-close, .ui-icon-pencil
{
    cursor: pointer;
}

.button
{
    margin: 0;
    list-style: none;
    list-style-image: none;
    min-height: 10px;
}

.button a
{
    display: block;
    padding: 5px 5px 5px 0.5em;
    border-left: 10px solid #1958b7;
    border-right: 10px solid #508fc4;
    background-color: #2175bc;
    color: #fff;
    text-decoration: none;
    width: 100px;
    cursor: move;
    min-height: 10px;
}
.column .placeholder .button
{
    height: 100px;
}
.clear
{
    clear: both;
}

.bluebtn {
  background: -moz-linear-gradient(center top , #73AEC9 0pt, #73AEC9 1px, #338AB0 1px, #0571A6 100%) repeat scroll 0 0 transparent;
  border-color: #045A8B;
  color: #FFFFFF !important;
  border-radius: 3px 3px 3px 3px;
  border-style: solid;
  border-width: 1px;
  cursor: pointer;
  font-size: 12px;
  line-height: 1.35;
  margin: 0;
  overflow: visible;
  padding: 3px 10px 2px;
  vertical-align: top;
  width: auto;
}

a.bluebtn:hover {
  text-decoration:none;
}

.bluebtn:hover {
    background: -moz-linear-gradient(center top , #69A0B6 0pt, #69A0B6 1px, #277696 1px, #04608E 100%) repeat scroll 0 0 transparent;
    border-color: #004A73;
}

.assetgroup
{   background-color: var(--surface-accent-raised);
    border: 1px solid #7BA9C9;
    font-size: 12px;
    padding: 2px 6px 2px 4px;
    border-radius: 3px 3px 3px 3px;
    margin-left:6px;
    margin-top:4px;
    margin-bottom:4px;
}

.attach
{
    background-color: var(--surface-accent-alt);
    border: 1px solid #b1c6f5;
    border-color: var(--surface-accent-soft);
    border-radius: 3px;
    font-size: 12px;
    padding: 2px 4px 0px 3px;
    margin-left:6px;
    margin-top:4px;
    margin-bottom:4px;
    height: 20px;
    float: left;
    color: var(--text-primary-muted);
    font-family:Arial, Helvetica, sans-serif;
}
.attach a
{
    color: var(--text-primary-muted);
}

.adgroup
        {
            background-color: var(--surface-muted);
            border: 1px solid var(--border-subtle);
            border-radius: 3px 3px 3px 3px;
            font-size: 12px;
            margin-bottom: 4px;
            margin-left: 6px;
            margin-top: 4px;
            padding: 2px 6px 2px 4px;
        }

.btn:focus {
    outline: medium none !important;
}

.btn {
    -moz-border-bottom-colors: none;
    -moz-border-image: none;
    -moz-border-left-colors: none;
    -moz-border-right-colors: none;
    -moz-border-top-colors: none;
    background-color: var(--surface-header-fixed);
    border-radius: 4px;
    border-style: solid;
    border-width: 1px;
    box-shadow: 0 1px 0 rgba(255, 255, 255, 0.2) inset, 0 1px 2px rgba(0, 0, 0, 0.05);
    color: var(--text-heading) !important;
    cursor: pointer;
    display: inline-block;
    font-size: 12px;
    line-height: 14px;
    margin-bottom: 0;
    outline: medium none !important;
    padding: 4px 8px;
    position: relative;
    text-align: center;
    vertical-align: middle;
    user-select: none;
}
[data-theme=""dark""] .btn {
    border-color: var(--global-dark-10);
    border-radius: 6px;
}
[data-theme=""light""] .btn {
    background-image: -moz-linear-gradient(center top , #FFFFFF, #E6E6E6);
    background-repeat: repeat-x;
    border-color: #CCCCCC #CCCCCC #BBBBBB;
    text-shadow: 0 1px 1px rgba(255, 255, 255, 0.75);
}

.scanbtn
{
    float: left;
    font-size: 11px;
    height: 10px;
    line-height: 11px;
    white-space: nowrap;
}

.btnsave
{
    background: url(""../images/plus.png"") no-repeat scroll left center transparent;
    padding-left: 16px;
}

.showdetails:focus {
    outline: medium none !important;
}

.showdetails
{
    background-color: var(--surface-header-fixed);
    border-radius: 2px 2px 2px 2px;
    border-style: solid;
    border-width: 1px;
    color: var(--text-heading-muted) !important;
    border-color: var(--surface-muted-alt);
    cursor: pointer;
    display: inline-block;
    font-size: 11px;
    line-height: 13px;
    margin-bottom: 0;
    outline: medium none !important;
    padding: 2px 4px;
    position: relative;
    text-align: center;
    vertical-align: middle;
    text-decoration:none;
}
[data-theme=""light""] .showdetails {
    background-image: -moz-linear-gradient(center top , #FFFFFF, #E6E6E6);
    background-repeat: repeat-x;
    border-color: #CCCCCC #CCCCCC #BBBBBB;
    box-shadow: 0 1px 0 rgba(255, 255, 255, 0.2) inset, 0 1px 2px rgba(0, 0, 0, 0.05);
}

.showdetails:hover
{
    text-decoration: none !important;
    background-color: var(--surface-disabled);
}

.smaller{
    font-size: 12px;
    border-radius: 2px 2px 2px 2px;
    line-height: 12px;
    padding: 3px 4px;
}

.btn:hover, .btn:active, .btn.active, .btn.disabled, .btn[disabled] {
    background-color: var(--border-muted);
    color: var(--text-sunken);
}
.btn:active, .btn.active {
}
.btn:first-child {
}
.btn:hover {
    -moz-transition: background-position 0.1s linear 0s;
    background-color: var(--surface-disabled);
    background-position: 0 -15px;
    color: var(--text-heading);
    text-decoration: none;
}
.btn:focus {
    outline: thin dotted var(--text-heading);
    outline-offset: -2px;
}
.btn.active, .btn:active {
    background-color: var(--surface-disabled);
    background-image: none;
    box-shadow: 0 2px 4px rgba(0, 0, 0, 0.15) inset, 0 1px 2px rgba(0, 0, 0, 0.05);
    outline: 0 none;
}
.btn.disabled, .btn[disabled] {
    color: var(--text-sunken);
    background-color: var(--border-muted);
    background-image: none;
    box-shadow: none;
    cursor: default;
    opacity: 0.65;
}

.even {
    background: var(--surface-muted);
}

.onlinehelp
{
    background-color: var(--surface-accent);
    border: 1px solid var(--border-accent);
    font-size: 9px;
    font-weight:normal;
    padding: 2px 3px 1px 3px;
    border-radius: 4px;
    margin-left:4px;
    margin-top:3px;
    margin-bottom:2px;
}

/*Configuration window index table*/
#configtable{ /*Main table*/
    font-family:inherit;
    width:inherit;
    border-collapse:collapse;
}

#configtable td{ /*All cells within table*/
    font-size:12px;
    text-align:left;
}

#configtable td.configcategory{ /*Only cells containing category items*/
    background: var(--bg-topbar);
    padding:6px;
    font-weight:bold;
}

#configtable td.configtopcategory{ /*Only the cell containing the top category*/
    background: var(--bg-topbar);
    border-bottom:1px solid var(--border-default);
    border-top:0px solid var(--border-muted);
    padding:6px;
    font-weight:bold;
}

#configtable a:link{ /*Change behavior of config links*/
    color: var(--text-link);
    text-decoration: none;
}

#configtable a:visited{
    color: var(--text-link);
    text-decoration: none;
}

#configtable a:hover:not(.btn) {
    color: var(--text-warning-static);
    text-decoration: underline;
}

#configtable a:active{
    color: var(--text-link);
    text-decoration: none;
}

/*Configuration window content window*/

td#configcontenttable{ /*Configuration window content cell*/
    font-family:inherit;
    border-collapse:collapse;
    font-size:12px;
    text-align:left;
    border-width:0px 0px 0px 0px;
    border-style:solid;
    border-color: var(--border-default);
    border-top-color: var(--border-muted);
    margin-left:5px;
    padding:0px;
}

#withscroll div { /*Add scrollbar to configuration window content cell*/
    height:547px;
    overflow-y:scroll;
}

td.configheader{ /*Header at top of configuration content*/
    background-image:url(../images/topbar.png);
    background-repeat:repeat-x;
    height:25px;
    font-size:12px;
    font-weight:bold;
    text-align:left;
    color: var(--text-heading);
    padding-left:5px;
    border-bottom:1px solid var(--border-default);
}

p.configsmallheader{ /*Smaller headers for subcategories within configuration content*/
    background-color:#33a7d3;
    font-size:12px;
    font-weight:bold;
    text-align:left;
    color:#FFFFFF;
    padding:5px;
    margin-bottom:0px;
}



/*Scanning Credentials page within configuration*/
.scanningcredentialstable{ /*Credentials table*/
    font-family:inherit;
    border-collapse:collapse;
    border:1px solid var(--border-light);
    margin-left:35px;
    margin-top:10px;
}

.scanningcredentialstable td{ /*All cells within table*/
    font-size:12px;
    text-align:left;
    border:0px;
    padding:2px 10px;
    height:35px;
    color: var(--text-primary);
}

.scanningcredentialstable tr.problemrow td{ /*Rows with warnings/error messages*/
    background-color: var(--surface-danger-muted);
}

.scanningcredentialstable th{ /*Only headers within table*/
    background-color: var(--surface-muted);
    font-size:11px;
    text-align:left;
    text-transform:uppercase;
    border:1px solid var(--border-light);
    padding:2px 10px;
    height:30px;
    color: var(--text-primary);
    font-weight:bold;
}

.scanningcredentialstable a:link{ /*Change behavior of ""CHANGE"" links in scanning credentials table*/
    color: var(--text-info);
    text-decoration: none;
}

.scanningcredentialstable a:visited{
    color: var(--text-info);
    text-decoration: none;
}

.scanningcredentialstable a:hover{
    color: var(--text-warning-static);
    text-decoration: underline;
}

.scanningcredentialstable a:active{
    color: var(--text-info);
    text-decoration: none;
}

.addnewcred{ /*Add new credential*/
    font-family:inherit;
    border-collapse:collapse;
    border-top:0px;
    border-bottom:1px solid var(--border-medium);
    border-left:1px solid var(--border-medium);
    border-right:1px solid var(--border-medium);
    margin-left:599px;
    margin-top:0px;
}

.addnewcred td{ /*All cells within add new credential table*/
    background-color: var(--surface-muted);
    font-size:12px;
    text-align:center;
    padding:2px 10px;
    border:0px;
    width:65px;
    height:35px;
}

/*Configuration content explanation snippets*/
.configexpl{ /*Table housing icon + text*/
    font-family:inherit;
    width:797px;
    border-spacing:0px;
    margin:10px;
    margin-top:12px;
}

.configexpl td.explicon{ /*The icon accompanying the explanation*/
    width:50px;
    background-color: var(--surface-selected);
    padding:10px 0px 10px 12px;
    border-radius:10px 0px 0px 10px;
}

.configexpl td.expltext{ /*The explanation text*/
    background-color: var(--surface-selected);
    font-size:12px;
    text-align:left;
    color: var(--text-heading);
    padding:10px 10px 10px 0px;
    border-radius:0px 10px 10px 0px;
    line-height:20px;
}

.configexpl1{ /*Explanation text without icon*/
    font-family:inherit;
    width:797px;
    margin:10px;
    margin-top:12px;
    background-color: var(--surface-selected);
    font-size:12px;
    text-align:left;
    color: var(--text-heading);
    padding:10px;
    border-radius:10px;
    line-height:20px;
}

  /*/////////////////////////////////////
 ///            Global Form          ///
/////////////////////////////////////*/

input:focus {
    box-shadow: 0 0 1px 1px #2390FC;
    -webkit-box-shadow: none; /* No glow effect on chrome*/
}
select:focus {
    box-shadow: 0 0 1px 1px #2390FC;
    -webkit-box-shadow: none; /* No glow effect on chrome*/
}

.ui-dialog-content  {
    max-height: 500px; /* Firstrun wizard fix */
}
.dummy {
    display: none;
    visibility: hidden;
}
table input {
    padding: 0;
}


  /*/////////////////////////////////////
 ///       Start CONFIGURATION       ///
/////////////////////////////////////*/


  /* Standard Form Popup  */
.loading {
    background: url(../images/loading.gif) center no-repeat;
    position:fixed;
    top: 500px;
    left: 500px;
    width: 300px;
    height: 300px;
    z-index: 999999;
}

form.frmConfigPopup input[type=""text""] {
    float: left;
    margin-bottom: 5px;
     width: 160px;
}
form.frmConfigPopup input[type=""password""] {
    float: left;
    margin-bottom: 5px;
     width: 160px;
}
form.frmConfigPopup select {
    float: left;
    margin-bottom: 1px;
    width: 160px;
}
form.frmConfigPopup input[type=""checkbox""] {
    float: left;
    text-align: left;
    }
form.frmConfigPopup label {
    float: left;
}

.scanblockcontent {
    float: left;
}

/* Validation Form */
span.error {
    display: block;
    width: auto;
    margin-top: 10px;
    border: none;
    background: none;
    color: var(--text-danger);
}
label.verror {
    background: none;
    color: var(--text-danger);
    border: none;
}
input.verror, textarea.verror {
    color: var(--text-danger) !important;
    box-shadow: 0 0 1px 1px red !important;
}

.ui-dialog-buttonpane .verror {
    max-width: 480px;
    word-wrap: break-word;
}

#dialog2text {
    max-width: 800px;
    display: inline-block;
    white-space: pre-wrap !important;
    word-wrap: break-word;
}


/* Standard config table */
.configtable .lock {
    cursor: default;
}
.configtable select {
    width: 150px;
}
.configtable {
    font-family:inherit;
    border-collapse:collapse;
    float: left;
    text-overflow: ellipsis;
    white-space: nowrap;
    box-shadow: 0 1px 2px #888888;
}

.configtable td{ /*All cells within table*/
    font-size:12px;
    text-align:left;
    border:0px;
    padding: 2px;
    height:18px;
    border: 1px solid var(--border-default);

}
.configtable tr td form input[type='text'] {

    border: none;


}
.dataTable tr td form input{
    border: none;
}

.configtable .odd{ /*All uneven rows within table*/


}

.configtable .even{ /*All even rows within table*/

}

.configtable tr.problemrow td{ /*Rows with warnings/error messages*/
    background-color:var(--surface-danger-deep) !important;
}

.configtable tr.globalrow td {
    background-color: var(--surface-info-alt) !important;
}

.configtable th{ /*Only headers within table*/
background-image:url(../images/topbar.png);
    background-size:600px 23px; /* FIX UPDATE FF */
    height: 18px;

    background-position:0 0;
    border-bottom:1px solid var(--border-default);
    font-size:12px;
    text-align:left;
    color: var(--text-primary-muted);
    padding: 2px;
    border: 1px solid var(--border-default);
}

.configtable a:link { /*Change behavior of ""CHANGE"" links in scanning credentials table*/
    color: var(--text-info);
    text-decoration: none;
}

.configtable a:visited:not(.popup) {
    color: var(--text-info);
    text-decoration: none;
}

.configtable a:not(.btn):hover{
    color: var(--text-warning-static);
    text-decoration: underline;
}

.configtable a:active{
    color: var(--text-info);
    text-decoration: none;
}
.configtable tr td input{
    display:block; margin: 0 auto;
}
.configtable tr td img{
   display:block;
}


/* Schedule part */
.ShowSchedule fieldset{
    width: 150px;
    float: left;
    border: none;
}
.ShowSchedule input{
    float: left;
    margin: 5px;
}
.ShowSchedule label{
    float: left;
    margin: 2px;
}

.ShowSchedule select
{
    float: right;
    width: 60px;
    margin: 2px;
}



/*Forms content explanation snippets*/

        form#formAddNewRow input[type=""text""] {
            float: left;
            margin-bottom: 5px;
            width: 70%;
        }
        form#formAddNewRow select {
            float: left;
            margin-bottom: 5px;
            width: 70%;
        }
        form#formAddNewRow input[type=""checkbox""] {
            float: left;
            text-align: left;

        }
        form#formAddNewRow label {
            float: left;
            width: 25%;
        }
        .add_row {
            float: right;
            height: 30px;
        }

.addInput input {
    background-color: transparent;
    border: none;
    margin: 0;
    padding: 0;
}
.addInput  select{
    background-color: transparent;
    border: none;
    margin: 0;
    padding: 0;
}


/*Configuration Master */

.configexpl{ /*Table housing icon + text*/
    margin-top:12px;
    float: left;
    background-color: var(--surface-selected);
    padding:2px 2px 2px 2px;
    border-radius:10px 10px 10px 10px;
}
.configexplLink {
    float: left;
    width: 36px;
    height: 100%;
    margin: 20px;
    margin-left: 2px;
}
.configexpl p{ /*The explanation text*/
    font-size:12px;
    text-align:left;
    color: var(--text-subtle);
    line-height:20px;
}
.configexpl img {
    float: left;

}



/* ScanningCredentials.aspx */

.addnewcred{ /*Add new credential*/
    border-bottom:1px solid var(--border-medium);
    border-left:1px solid var(--border-medium);
    border-right:1px solid var(--border-medium);
    margin-top:0px;
    margin-right: 14px;
    float: left;
    display: block;
    width:65px;
    height:25px;
    background-color: var(--surface-muted);
    text-align: center;
    padding: 10px 10px 0px 10px;

}

.credentialType {text-indent: -16000px;}
.credentialType[title=""Windows""]{background: url(""");
            // The five .credentialType rules share a base rule that pushes the element's text
            // 16000px to the left, so only the background icon shows. Each rule picks its icon by
            // an exact, case-sensitive match on the title attribute. A title of Windows gets the
            // Windows icon, while a title with other spelling or case, or any other type name,
            // matches none of the five and shows no icon. This call supplies the prefix for the
            // first of them.
            writer.Write(General.PathPrefix());
            // Finishes the Windows rule with Windows16.png, centered and not tiled, and closes the
            // block with ;} on the same output line. It then opens the SNMP rule up to url(" for
            // the next prefix.
            writer.Write(@"images/Windows16.png"") no-repeat center;}
.credentialType[title=""SNMP""]{background: url(""");
            // Prefix for the SNMP icon. General.PathPrefix() is called again rather than stored,
            // so each of the eight prefixed paths gets whatever the method returns at the moment
            // of that call.
            writer.Write(General.PathPrefix());
            // Completes SNMP16.png and opens the SSH rule. The quoting follows the same doubling
            // rule as above: "") in the C# text becomes ") in the output, and the closing """ on
            // the next rule leaves url(" open.
            writer.Write(@"images/SNMP16.png"") no-repeat center;}
.credentialType[title=""SSH""]{background: url(""");
            // Prefix for the SSH icon. Adding another credential type means copying this pattern:
            // a literal ending in url(", a PathPrefix call, and a literal starting with the image
            // name and ending with ;}.
            writer.Write(General.PathPrefix());
            // Completes SSH16.png and opens the VMware rule. The = attribute match compares the
            // whole title, so [title="SSH"] does not also catch SSHCertificate; that type keeps
            // its own rule below.
            writer.Write(@"images/SSH16.png"") no-repeat center;}
.credentialType[title=""VMware""]{background: url(""");
            // Prefix for the VMware icon.
            writer.Write(General.PathPrefix());
            // Completes VMware16.png and opens the SSHCertificate rule, the last of the five
            // credential icons.
            writer.Write(@"images/VMware16.png"") no-repeat center;}
.credentialType[title=""SSHCertificate""]{background: url(""");
            // Prefix for the SSHCertificate icon.
            writer.Write(General.PathPrefix());
            // Completes SSHCertificate16.png and writes the next long segment. Several rules here
            // refine earlier ones by coming later: .configtable select now gets width 100px over
            // the earlier 150px, and .eventheader gains nowrap with ellipsis.
            // .unicodefont:not(#foo) matches the same elements as .unicodefont, but the id inside
            // :not raises its specificity, so its Arial, sans-serif font wins. The segment ends
            // inside url(' for the tick icon; single quotes need no doubling in a verbatim string.
            writer.Write(@"images/SSHCertificate16.png"") no-repeat center;}

.configTableWrap {
    float: left;
    width: 100%;
    padding-top: 20px;
}
#CredentialsTable_info {
    visibility: hidden;
}



/* CREDENTIALS SORTABLE*/

.CredentialBlock {
    width: 160px;
    display: inline-block;
    vertical-align: top;
    border-collapse: collapse;
    margin: 0px;


}
/*credentials widget*/
.litypeimg {
    float: left;
    margin-top: 2px;
}
.CredentialBlock .liText
{
    float: left;
    padding: 0px;
    margin: 0px;
    width:200px;
    overflow: hidden;
    white-space: nowrap;
    text-overflow: ellipsis;
    font-size: 11px;
    padding-left: 5px;
    padding-top: 2px;
    font-size: 11px;
    height: 12px;
    padding: 1px;
    display: inline;


}

li.ui-state-disabled {
    width: 96%;
}
.addCredential {
    float: right;
}
.SortCredentialList li {
    opacity: 1;
    border: none;
}
.SortCredentialList { list-style-type: none; margin: 0; padding: 0; }
.SortCredentialList li {  height: 10px; }
.SortCredentialList li span { position: absolute; margin-left: -12px; }
.SortCredentialList li:not(.ui-state-disabled):hover
{
   background-color: var(--surface-yellow-muted);

}
.SortCredentialList li:not(.ui-state-disabled) {
    cursor: move;
}
.liDelete {
    float: right;
    margin-left: 10px;
}
.CredentialBlock img
{
    float: left;
    display:block;
}
.liDelete {
    float: right;
    margin-left: 10px;
}
.CredentialBlock ul li
{
    height: 10px;
    padding: 3px;


}
.CredentialBlock h5 {
    text-align: center;
    text-transform: uppercase;
    padding-top: 2px;
    padding-right: 10px;
    padding-bottom: 2px;
    padding-left: 10px;
    margin: 0px;
    background-image: url(""../images/bgtop.png"");
    border-bottom: 1px solid var(--border-subtle);
    border-top: 0 none;
    font-size: 10px;
    font-weight: bold;
}
.removeIpRange {
    float: right;
}.removeDomain {
     float: right;
 }
.moveDown {
    float: right;
}
.moveUp {
    float: right;
}



/* SELECT Table popup */
.selecttable {
    cellspacing: 0;
    cellpadding: 0;
    border: none;
    padding: 0;
    border-spacing: 0;
    width: 100%;
}
.selecttable tr {
    cursor: pointer;
    height: 12px;
}

.selecttable tr.selected {
    background: Highlight;
    color: HighlightText;
}



  /*/////////////////////////////////////
 ///      Config/ScanServer.aspx     ///
/////////////////////////////////////*/



.selectedServertab {
    color: var(--text-danger);
}
.selectedServertab a
{
    color: var(--text-danger);
}



#configtable td.active{
    background-color: var(--surface-info);
}
#configtable td.active a{
    color: var(--text-warning-static);
    text-decoration: underline;
}



        .dataTables_info {
            visibility: hidden;
            display: none;
        }
        .scanningcredentialstable {
            min-width: 200px;
        }

        #frmServerOptions fieldset {
            float: left;
        }
         .scanningblock {
             float: left;
             padding-right: 25px;

         }

.ui-dialog {
    border-top: none;
    padding: 0px;
}
#SelectServerTab {
    margin-top: 5px;
    float: left;
    border-bottom: 1px solid #CCCCCC;
    border-color: var(--border-subtle);
    height: 21px;
}

/* DIALOG CUSTOMALERT */
#DialogLoader2 span {
    white-space: nowrap;
}



/* Default.aspx */

.box_top
{
    height: 26px;
    line-height: 26px;
    background: var(--bg-box-header);
    border: 1px solid var(--border-panel);
    border-top-left-radius: 3px;
    border-top-right-radius: 3px;
    border-bottom: 1px solid var(--border-strong);
    overflow: hidden;
}

.box_top div {
    float: left;
    width: 20px;
    height: 20px;
    margin-top: 5px;
}
.box_top span {
    float: left;
    max-width: 66%;
    max-height: 30px;
     overflow: hidden;
     white-space: nowrap;
    text-overflow: ellipsis;
}
.box_top span img
{
    margin-top: 5px;
    margin-right: 5px;
}
.box_top img
{
    top: 0px;
}
        #body
        {
            background: var(--global-neutral-88);
            width: 100%;
        }
        .main
        {
            float: left;
            width: 100%;
        }
        .drop
        {
            border: 1px dotted black;
            margin: 7px 0px;
            width: 100%;
        }
        .widgets
        {
            float: left;
            margin: 11px 0px;
            width: 120px;
        }
        #listDiv
        {
            margin-top: -15px;
            width: 600px;
        }
        #navlist li
        {
            display: inline;
            list-style-type: none;
            padding-right: 20px;
        }
        .drag a, .drag img {
            cursor: url(../images/openhand.cur), move !important;
        }
        .ui-draggable-dragging a, .ui-draggable-dragging img {
            cursor: url(../images/closedhand.cur), move !important;
        }
        .drag a:active {
             cursor: url(../images/closedhand.cur), move !important;
        }


.widgetssavebutton {
    background: url(../images/save11.gif) no-repeat left;
    background-color: var(--surface-header-fixed);
    background-image: url(../images/save11.gif) no-repeat left;
    background-repeat: no-repeat;
    background-position: 5px 7px;
    border-color: var(--border-focus);
    border-radius: 4px 4px 4px 4px;
    border-style: solid;
    border-width: 1px;
    box-shadow: 0 1px 0 rgba(255, 255, 255, 0.2) inset, 0 1px 2px rgba(0, 0, 0, 0.05);
    cursor: pointer;
    display: inline-block;
    font-size: 12px;
    line-height: 14px;
    margin-bottom: 0;
    outline: medium none !important;
    padding: 4px 8px 4px 20px;
    position: relative;
    text-align: center;
    text-shadow: 0 1px 1px rgba(255, 255, 255, 0.75);
    vertical-align: middle;
    color: var(--text-info-muted);
}

.widgetssavebutton:hover {
    color: var(--text-primary);
}

/* EVENTHEADER OVERFLOW */
.eventheader {
    white-space: nowrap;
    text-overflow: ellipsis;
    overflow: hidden;
}
.eventheader, .eventheaderchild {
    width: 100%;
    float: left;
}
.eventheaderchild > div {
    float:left;
}
.eventheaderchild > div:first-child {
    padding-top: 1px;
    width:12px;
    margin-left:4px;
    padding-right: 2px;
}


        .sml {
            white-space: nowrap;
        }
        a {
            white-space: nowrap;
        }
        #minwidth {
    min-width: 1000px;
    width: 100%;
    float: left;

}
#MenuLeftBuffer {
    width: 130px;
    height: 500px;
    float: left;
}



/* Configmaster */



        .configtable {
            background-color: var(--surface-canvas);
        }

        .configtable td {
            cursor: default;
        }
        .configtable td[title=""Click to edit""]:hover {
            color: var(--text-warning-static);
            cursor: text;
        }

        .configtable tbody tr:nth-child(2n) td {
            background: var(--surface-muted);
        }

        .configtable tbody tr:nth-child(2n).selectedrow td {
            background-color: HighLight;
            color: HighLightText;
        }

        .configtable select {
            width:100px;font-size:10px;
        }

        .configtable label.verror {
            position: absolute;
            border: 1px dashed red;
            background-color: white;
            margin-top: 5px;
            padding: 3px;
            z-index: 800;
        }
        .configtable form
        {
            margin: 0px;
            padding: 0px;
            border: 0px;
            top: 0px;
            float: left;
            width: 100%;
            height: 100%;


        }
        .configtable label.tooltip {
            position: absolute;

            border: 1px dashed grey;
            background-color: yellow;
            color: black;

             margin-top: 5px;

            padding: 3px;
            z-index: 799;
            opacity: 0.8;


        }



        .configtable .sorting {
            cursor: pointer;
            -webkit-touch-callout: none;
        -webkit-user-select: none;
        -khtml-user-select: none;
        -moz-user-select: none;
        -ms-user-select: none;
        user-select: none;

        }
        .configtable .sorting_asc {
                       cursor: pointer;
            -webkit-touch-callout: none;
        -webkit-user-select: none;
        -khtml-user-select: none;
        -moz-user-select: none;
        -ms-user-select: none;
        user-select: none;
        }
          .configtable .sorting_desc {
                        cursor: pointer;
            -webkit-touch-callout: none;
        -webkit-user-select: none;
        -khtml-user-select: none;
        -moz-user-select: none;
        -ms-user-select: none;
        user-select: none;
        }



        /* TOP BAR */

        #navigationTop {
            position: fixed;
            top: 0px;
            left: 0px;
            background-image: url(""../images/topbar.png"");
            background-repeat: repeat-x;
            height: 40px;
            width: 100%;
            z-index: 900;

        }
        #navigationTopContent {
            height: 30px;
            width: 100%;
            position: fixed;
            top: 0px;
            left: 0px;
        }

.tabheader {
    background-color: var(--surface-modal);
    border: 1px solid #B6B6B6;
    border-color: var(--border-divider);
    border-top: none;
    z-index: 300;
    font-size:12px;
    font-weight:bold;
    text-align:left;
    padding:6px 5px;
    width: 100%;
    display:table-cell;
    left: 0px;
    position: static;
    border-right: none;
    height: 16px;
    top: 0px;
    background: var(--bg-topbar);
    background-repeat: repeat-x;
}

.configheader {

    position: fixed;
    top: 37px;
    left: 150px;
    background-color: var(--surface-raised);
    border: 1px solid var(--border-default);
    border-top: none;
    z-index: 300;
    height:17px;
    font-size:12px;
    font-weight:bold;
    text-align:left;

    padding:5px 5px;
    width: 100%;
    display: none;
}


/* MAIN */
    .grtop {
    width: 100%;
    position:absolute;
    position: fixed;
    top: 0;
    z-index:98;
    min-width: 950px;
    padding: 0px;
      margin: 0px;
    }

        /* MENU LEFT*/
    #navLeft {
    width: inherit;
    position: fixed;
        left: 0px;
    background-color:  var(--global-neutral-10);
    z-index:900;
    width: 130px;
    }

    #userdetailsdiv {
        background: var(--surface-raised);
        position: absolute;
        text-align: left;
        z-index: 1002;
        width: 350px;
        height: 125px;
        padding: 16px 16px 0px 16px;
        font-family: 'Inter';
        font-style: normal;
        font-weight: 400;
        color: var(--text-inverse);
        border: 1px solid var(--global-neutral-30);
        border-color: var(--border-raised);
        box-shadow: var(--shadow-modal);
        border-radius: 6px;
        overflow-x: hidden;
        overflow-y: auto;
    }

    #userdetailsdiv > form > * {
        float: left;
    }
    .userdetailsDivider {
        height: 0px;
        border-top: 1px solid var(--global-neutral-30);
        border-color: var(--border-raised);
        margin: 12px -16px;
        width: 382px;
        float: left;
    }
    #userdetailsdiv label {
        margin-right: 20px;
    }
    .userdetailsActions {
        margin: 14px 0px 0px -16px;
        padding: 12px 0px 12px 16px;
        background: var(--surface-dimmed);
        width: 366px;
    }
    .userdetailsButton {
        padding: 5px 8px;
        background: var(--surface-hover);
        border: 1px solid var(--global-neutral-60);
        border-color: var(--border-default);
        border-radius: 4px;
        color: var(--text-subtle) !important;
        float: left;
        margin-right: 8px;
        margin-bottom: 8px;
    }
    .userdetailsButton:hover {
        text-decoration: none;
        background: var(--surface-active);
        color: var(--text-subtle);
    }
    #custlogout {
        padding: 5px 8px;
        background: var(--text-secondary);
        border-radius: 4px;
        color: var(--surface-tertiary);
        float: left;
    }
    #custlogout:hover {
        text-decoration: none;
        background: var(--text-inverse-muted);
    }

    /* WIDGET IP LOCATION BUGFIX */
         .iploctable td{
       white-space: normal;
             vertical-align: top;
    }
    .iploctable{
    table-layout:fixed;
    border-collapse: collapse;
    }
        .iploctable td a{
    white-space: normal;
      word-wrap: break-word;
    }
.iploctable td img
{
    margin-top: 5px;

    }

    /* WIDGET SECURITY LAYOUT PERFORMANCE FIX*/
      .secrsstable td{
    overflow: hidden;
    text-overflow: ellipsis;

    }
    .secrsstable{
    table-layout:fixed;
    border-collapse: collapse;
    }

    .secfeeddate {
        color: var(--text-tertiary);
        font-size: 10px;
        float: right;
    }

        /* WIDGET  widget2table BUGFIX */
.widget2table td{

    white-space: normal;
    vertical-align: top;
}

    .widget2table td a{
    white-space: normal;
        word-wrap: break-word;
    }
.widget2table td img
{
    margin-top: 5px;

    }
    .widget2table{
    table-layout:fixed;
    border-collapse: collapse;
    }


    .twitt a {


   }
   .twitat {
       color: var(--text-placeholder);
   }
   .twitat:hover
   {
       text-decoration: none;
       color: var(--text-muted-mid);
   }

   .twitt a:hover>.twitat {
       color: var(--text-muted-mid);
        text-decoration: none;
   }
   .twitt {
       border-bottom: 1px solid var(--border-subtle);
       min-height: 40px;

   }
   a.twituser {
          font-size: 14px;
        line-height: 16px;
       font-weight: bold;
       color: var(--text-primary);
   }

    /* prevbtn & nextbtn */

    a.prevbtn, a.nextbtn, .paginate_button.previous, .paginate_button.next {
        text-decoration: none;
       -moz-border-bottom-colors: none;
        -moz-border-left-colors: none;
        -moz-border-right-colors: none;
        -moz-border-top-colors: none;
        background-color: var(--surface-header-fixed);
        border-image: none;
        border-radius: 4px 4px 4px 4px;
        border-style: solid;
        border-width: 1px;
        box-shadow: 0 1px 0 rgba(255, 255, 255, 0.2) inset, 0 1px 2px rgba(0, 0, 0, 0.05);
        cursor: pointer;
        display: inline-block;
        font-size: 12px;
        line-height: 12px;
        margin-bottom: 0;
        outline: medium none !important;
        padding: 4px 5px 3px 6px;
        position: relative;
        text-align: center;
        vertical-align: middle;
        white-space: nowrap;
        font-weight: bold;
        margin-top: -4px;
    }
    [data-theme=""dark""] a.prevbtn, [data-theme=""dark""] a.nextbtn,
    [data-theme=""dark""] .paginate_button.previous, [data-theme=""dark""] .paginate_button.next {
        border-color: var(--global-dark-10);
        border-radius: 6px;
    }
    [data-theme=""light""] a.prevbtn, [data-theme=""light""] a.nextbtn,
    [data-theme=""light""] .paginate_button.previous, [data-theme=""light""] .paginate_button.next {
        background-image: -moz-linear-gradient(center top , #FFFFFF, #E6E6E6);
        background-repeat: repeat-x;
        border-color: #CCCCCC #CCCCCC #BBBBBB;
        text-shadow: 0 1px 1px rgba(255, 255, 255, 0.75);
    }

    a.prevbtn img, a.nextbtn img {
        margin-top: -9px;
    }

    @supports (-ms-ime-align:auto) {
        a.prevbtn img, a.nextbtn img { margin-top: -2px; } /* Edge */
    }

    a.prevbtn:hover, a.nextbtn:hover {
        background-color: var(--border-muted);
        text-decoration: none;
    }

    a.prevbtn.disabled, a.nextbtn.disabled {
        background-color: var(--border-muted);
        box-shadow: none;
        cursor: default;
        opacity: 0.65;
    }

    a.prevbtn.disabled:hover, a.nextbtn.disabled:hover {
        cursor: default;
    }

    html.noscroll
    {
        position: fixed;
        overflow-y: scroll;
        width: 100%;
    }

    .unicodefont {
        font-family: Lucida Sans Unicode, Arial Unicode MS, Arial;
    }
    .unicodefont:not(#foo) {
        font-family: Arial,sans-serif;
    }

    #infoBalloon ul{
        margin-left: 20px;
        padding: 0px;
    }
    #infoBalloon {
        max-width: 300px;
        position: fixed;
        z-index:1001;
        background-color: var(--surface-raised);
        border-radius: 5px;
        border: 1px solid var(--border-muted);
        box-shadow: var(--shadow-popup);
    }

     p.MsoNormal, li.MsoNormal, div.MsoNormal
    {
        margin:0cm;
        margin-bottom:.0001pt;
    }

    p.MsoListParagraph, li.MsoListParagraph, div.MsoListParagraph
    {
        margin-top:0in;
        margin-right:0in;
        margin-bottom:0in;
        margin-left:.5in;
        margin-bottom:.0001pt;
    }

    .MultiFile-label a {
        background: url(""../images/delete16.png"") no-repeat;
        text-indent: -9999px;
        width: 16px;
        height: 16px;
        display: block;
        overflow: hidden;
        float: left;
        margin-right: 5px;
        margin-top: 5px;
        margin-left: 5px;
        opacity: 0.80;
    }

    .MultiFile-label a:hover {
        opacity: 0.90;
    }

    .MultiFile-label span {
        display: block;
        background-color: var(--surface-accent-alt);
        border: 1px solid #b1c6f5;
        border-color: var(--surface-accent-soft);
        border-radius: 3px;
        color: var(--text-primary-muted);
        font-family: Arial,Helvetica,sans-serif;
        font-size: 12px;
        padding: 4px 5px 0 4px;
        height: 20px;
        max-width: 250px;
        white-space: nowrap;
        text-overflow: ellipsis;
        overflow: hidden;
    }

    .MultiFile-label {
        margin-top: 5px;
    }

    .MultiFile-label:last-child {
        margin-bottom: 5px;
    }

    .MultiFile-label span b {
        font-weight: 100;
        overflow: hidden;
        text-overflow: ellipsis;
        max-width: 175px;
        white-space: nowrap;
        margin-left: 3px;
    }

    @media screen and (-webkit-min-device-pixel-ratio:0)
    {
        .MultiFile-applied {
            position: absolute;
            top: -10000000px;
        }
    }

    /* helpdesk notifications */
a.notifications, a.unassignedtickets, a.eventreminders, a.warningsFeaturesInfo, a.scanservernotifications
    {
        text-decoration: none;
    }

    .notifications > span, .unassignedtickets > span, .eventreminders > span, .warningsFeaturesInfo > span, .scanservernotifications > span
    {
        padding: 3px 5px;
        border-radius: 100px;
        margin: 0px 2px;
        font-weight: 500;
        font-size: 10px;
        display: inline-block;
        line-height: 10px;
        background-color: var(--text-danger-warm);
        color: var(--surface-canvas);
    }

    #notifications, #unassignedtickets, #eventreminders,  #scanservernotifications, #licensewarnings
    {
        z-index: 1001;
        position: relative;
        vertical-align: top;
        width: auto;
    }

    #notifications table, #unassignedtickets table, table, #eventreminders table, #scanservernotifications table, #licensewarnings table
    {
        border-collapse: collapse;
    }

    #notificationsdiv, #unassignedticketsdiv, #eventremindersdiv, #scanservernotificationsdiv, #licensewarningsdiv
    {
        list-style: none;
        min-width: 390px;
        max-width: 450px;
        top: 55px;
        border: 1px solid var(--global-neutral-30);
        border-color: var(--border-default-alt);
        box-shadow: 0px 10px 30px rgba(176, 178, 181, 0.2);
        border-radius: 6px;
        background-color: var(--surface-muted-alt);
        font-family: 'Inter';
        font-style: normal;
        font-weight: 400;
        color: var(--global-neutral-100);
        user-select: none;
        z-index: 100;
        right: 10px;
        overflow-y: auto;
        overflow-x: hidden;
        position: fixed;
    }

    #eventremindersdiv {
        min-width: 420px;
        width: 438px;
    }

    #unassignedticketsdiv > div
    {
        max-height: 430px;
    }

    #notificationsdiv > div, #unassignedticketsdiv > div, .widgettasksdiv > div
    {
        overflow-y: auto;
        overflow-x: hidden;
    }

    #notificationsdiv > p, #unassignedticketsdiv > p, #eventremindersdiv p, .widgettasksdiv p, #licensewarningsdiv p
    {
        margin: 0;
        padding: 5px;
        border-bottom: 1px solid var(--global-neutral-30);
        border-color: var(--surface-tooltip);
        font-weight: bold;
    }

    #notificationsdiv > p:not(.rightmenuitemarrow), #unassignedticketsdiv > p:not(.rightmenuitemarrow), #eventremindersdiv p:not(.rightmenuitemarrow), #licensewarningsdiv p:not(.rightmenuitemarrow), #scanservernotificationsdiv p:not(.rightmenuitemarrow) {
        padding: 10px 16px;
        background: var(--surface-raised);
        font-size: 12px;
        font-weight: 600;
        border-top-left-radius: 6px;
        border-top-right-radius: 6px;
        margin-top: -1px;
        color: var(--text-secondary);
        margin-bottom: 0px;
    }

    #notificationsdiv tr td, #unassignedticketsdiv tr td, #eventremindersdiv tr td, #scanservernotificationsdiv tr td, #licensewarningsdiv tr td {
        background: var(--surface-modal);
    }
    #notificationsdiv > div > table, #unassignedticketsdiv > div > table, #eventremindersdiv > div > table, #scanservernotificationsdiv table, #licensewarningsdiv > div table {
        border-collapse: separate;
        border-spacing: 0 2px;
        padding: 8px;
    }
    #notificationsdiv td:first-child, #unassignedticketsdiv td:first-child, #eventremindersdiv td:first-child, #scanservernotificationsdiv td:first-child, #licensewarningsdiv td:first-child {
        border-top-left-radius: 4px;
        border-bottom-left-radius: 4px;
        padding-left: 12px;
        padding-right: 10px;
    }
    #notificationsdiv td:last-child, #unassignedticketsdiv td:last-child, #eventremindersdiv td:last-child, #scanservernotificationsdiv td:last-child, #licensewarningsdiv td:last-child {
        border-top-right-radius: 4px;
        border-bottom-right-radius: 4px;
        padding-right: 12px;
    }
    #notificationsdiv td, #unassignedticketsdiv td, #eventremindersdiv td, #scanservernotificationsdiv td, #licensewarningsdiv td {
        padding-top: 12px;
        padding-bottom: 12px;
    }
    #notificationsdiv table *, #unassignedticketsdiv table *, #eventremindersdiv table *, #scanservernotificationsdiv table *, #licensewarningsdiv table * {
        color: var(--text-subtle);
        font-weight: 400;
    }
    #notificationsdiv table b, #unassignedticketsdiv table b, #eventremindersdiv table b, #scanservernotificationsdiv table b, #licensewarningsdiv table b {
        color: var(--text-inverse);
        font-weight: 600;
    }
    #eventremindersdiv .snoozeevent, #licensewarningsdiv a, #scanservernotificationsdiv a {
        padding: 5px 8px;
        background-color: var(--surface-header-fixed);
        border: 1px solid var(--global-neutral-60);
        border-color: var(--border-default-faint);
        border-radius: 6px;
        color: var(--text-subtle-bright) !important;
        float: left;
        margin-right: 8px;
    }
    #eventremindersdiv .snoozeevent:hover, #licensewarningsdiv a:hover, #scanservernotificationsdiv a:hover {
        text-decoration: none;
        background-color: var(--surface-active);
        color: var(--text-subtle-soft);
    }
    #eventremindersdiv img.dismissevent, #eventremindersdiv img.checkevent, #notificationsdiv img.notificationcheck, #licensewarningsdiv img.closeFeatureInfo, #licensewarningsdiv img.closeLocalInstallationNotification {
        float: right;
        opacity: 0.9;
        cursor: pointer;
        filter: var(--icon-filter);
    }
    #eventremindersdiv img.dismissevent:hover, #eventremindersdiv img.checkevent:hover, #notificationsdiv img.notificationcheck:hover, #licensewarningsdiv img.closeFeatureInfo:hover, #licensewarningsdiv img.closeLocalInstallationNotification:hover {
        opacity: 0.7;
    }
    #eventremindersdiv .snoozeselect {
        background: var(--surface-raised);
        border: 1px solid var(--global-neutral-60);
        border-color: var(--border-default);
        border-radius: 4px;
        padding: 5px 8px;
        height: 27px;
    }
    #noEventsRow td, #noUnassignedTicketsRow td, #noNotificationsRow td, #noInstallationStatusesTable td, #noInstallationStatusAlertsRow td {
        background: transparent !important;
        padding: 8px 16px 10px 16px;
    }
    #noEventsRow div, #noUnassignedTicketsRow div, #noNotificationsRow div, #noInstallationStatusesTable div, #noInstallationStatusAlertsRow div {
        text-align: center;
        color: var(--global-neutral-80);
    }
    #noEventsRow div b, #noUnassignedTicketsRow b, #noNotificationsRow div b, #noInstallationStatusesTable div b, #noInstallationStatusAlertsRow div b {
        color: var(--text-secondary);
    }
    #noEventsRow td img, #noUnassignedTicketsRow img, #noNotificationsRow img, #noInstallationStatusesTable img, #noInstallationStatusAlertsRow img {
        margin-bottom: 8px;
    }
    .coloredDot {
        font-size: 6px;
        width: 8px;
        height: 8px;
        border-radius: 5px;
        display: inline-block;
        margin: 4px 0px 0px 4px;
    }

    td.NotificationBorderWarning {
        border: 0px solid var(--global-orange-50-base);
        border-radius: 4px;
        border-left-width: 4px;
        padding-top: 6px;
        background-color: var(--surface-raised);
    }
    td.NotificationBorderInfo {
        border: 0px solid var(--global-cyan-50);
        border-radius: 4px;
        border-left-width: 4px;
        padding-top: 6px;
        background-color: var(--surface-raised);
    }
    td.NotificationBorderError {
        border: 0px solid var(--global-red-50-base);
        border-radius: 4px;
        border-left-width: 4px;
        padding-top: 6px;
        background-color: var(--surface-raised);
    }

    #notificationsdiv table tr:not(:last-child) td, #unassignedticketsdiv table tr:not(:last-child) td, #eventremindersdiv table tr:not(:last-child) td, #scanservernotifications div table tr:not(:last-child) td, .widgettasksdiv table tr:not(:last-child) td, #licensewarnings div table tr:not(:last-child) td
    {
        border-bottom: solid 1px lightgrey;
        border-color: var(--border-secondary);
        vertical-align: top;
    }

    #notificationsdiv table tr > td div
    {
        margin-bottom: 3px;
        width: 100%;
    }

    #licensewarnings dl ,
    #serverErrorDetails dl,
    #cloudConfigErrorDetails dl,
    #aboveassetlimitdetails dl {
        margin: 0px;
    }
    #licensewarnings dd ,
    #serverErrorDetails dd,
    #cloudConfigErrorDetails dd,
    #aboveassetlimitdetails dd {
        margin: 8px 0px 8px 5px;
    }
    #licensewarnings b,
    #serverErrorLinks b,
    #cloudConfigErrorLinks b {
        color: var(--text-primary);
    }

    .snoozeselect
    {
        font-size: 12px;
        height: 24px;
        vertical-align: middle;
    }
    .snoozeselect, .snoozeevent, .dismissevent
    {
        display: inline-block;
    }
    .dismissevent b
    {
        padding-left: 14px;
        background: url('");
            // Prefix for the tick image used by .dismissevent b. Unlike the credential icons, this
            // URL is quoted with single quotes in the CSS.
            writer.Write(General.PathPrefix());
            // Completes tick.png. The bold text gets 14px of left padding while the icon is scaled
            // to 12px, leaving a 2px gap between icon and text. It then opens the bell URL for
            // .snoozeevent b.
            writer.Write(@"images/tick.png') no-repeat;
        background-size: 12px;
    }
    .snoozeevent b
    {
        padding-left: 14px;
        background: url('");
            // Prefix for the bell image, the last of the eight prefixed paths.
            writer.Write(General.PathPrefix());
            // Completes bell.png, offset 1px down, with the same 14px padding and 12px size as the
            // tick, then writes the rest of the stylesheet. A print block forces some containers
            // to position: relative. In .customswitch, the 14px knob sits at left 0 and moves to
            // left 18px when checked, inside a 36px track. .LsCheckBoxContainer hides the real
            // input at zero size and opacity 0, styles the following span through the ~
            // combinator, and draws the tick as a rotated border. The Slimselect rules use
            // !important, which wins over normal declarations of any specificity.
            writer.Write(@"images/bell.png') 0px 1px no-repeat;
        background-size: 12px;
    }
    .stoppropagation {
        color: var(--text-primary);
        white-space: normal;
    }
    .stoppropagation:hover{
        color: var(--text-primary);
        text-decoration: none;
    }

    #frmusersettings
    {
        font-family: 'Inter';
        font-style: normal;
        font-weight: 400;
        color: var(--text-inverse);
    }

    /* DEPLOYMENT */

    /* GENERAL */
textarea
{
    resize: none;
    font: -webkit-small-control;
    font-family: Arial, sans-serif;
    font-size: 12px;
    color: var(--text-dark-invert);
    border: 2px var(--surface-muted) inset;
}

.icon
{
    width: 10px;
    height: 10px;
    padding-top: 2px;
    margin-right: 2px;
}

.icon2
{
    padding-top: 2px;
    margin-right: 1px;
}

.configtable .noHover:hover {
    text-decoration: none;
}

.infoIcon {
    margin-left: 5px;
    position: relative;
    top: 6px;
}

.executeNow.disabledBtn:link {
    color: var(--text-disabled);
}

.executeNow.disabledBtn:visited {
    color: var(--text-disabled);
}

.executeNow.disabledBtn:hover {
    color: var(--text-disabled);
    text-decoration: initial;
    background: var(--surface-muted);
}

.executeNow.disabledBtn:active {
    box-shadow: none !important;
}

.executeNow.disabledBtn:hover {
    background: var(--surface-sunken) !important;
}


.oddEvenTable tr:nth-child(even){
    background: var(--surface-sunken)
}

/* DEPLOYMENT */

.leftContent
{
    width: 392px;
    float: left;
    background-image: url(""../images/arrowup.png"");
    background-repeat: no-repeat;
    margin-top: 15px;
}

.leftContent table
{
    border: none;
    overflow: hidden;
}
.leftContent table th
{
    border-top: 0px;
}

.leftContent table td
{
    overflow: hidden;
    text-overflow: ellipsis;
    white-space: nowrap;
}

#rightContent
{
    padding: 6px 15px 20px 15px;
    border-bottom: 1px solid var(--border-default);
    border-left: 1px solid var(--border-default);
}

#leftPanel
{
    width: 381px;
}

.topBar
{
    background: var(--bg-topbar);
    border-bottom: 1px solid var(--border-bar);
    border-top: 1px solid var(--border-bar);
    overflow: hidden;

    height: 20px;
    font-size: 12px;
    font-weight: bold;
    text-align: left;
    color: var(--text-heading);
    padding-left: 6px;
    padding-top: 4px;
    padding-bottom: 2px;
}

.contentTbl td
{
    padding-top: 10px;
}

.contentTbl td td
{
    padding-top: 0;
}

.contentTbl td:nth-child(1)
{
    vertical-align: top;
    width: 100px;
}

.contentTbl td:nth-child(1):not([colspan=""4""])
{
    padding-right: 15px;
}

.contentTbl td td:nth-child(1)
{
    padding-right: 2px !important;
    vertical-align: middle;
    width: inherit;
}

.contentTblDeployment td
{
    padding-top: 10px;
}

.contentTblDeployment td td
{
    padding-top: 0;
}

.contentTblDeployment td td:nth-child(1)
{
    padding-right: 2px !important;
    vertical-align: middle;
    width: inherit;
}

#packageTbl {
    max-width: 390px;
    width: 390px;
    display: block;
    table-layout: fixed;
}

#packageTbl td:nth-child(2){
    max-width: 162px;
}

#packageTbl th {
    border-top: 1px solid var(--border-default);
}

.packageTblNoPaging {
    margin-top: 15px;
}

#stepTbl {
    width: 100%;
}

#stepTbl td:nth-child(4){
    width: 261px;
    max-width: 261px;
    text-overflow: ellipsis;
    overflow: hidden;
}

#packageDetails
{
    margin-top: 39px;
}

.selectedrow
{
    background-color: HighLight;
    color: HighLightText;
}

#stepTypeSection
{
    margin-top: 20px;
}

.spinner
{
    width: 20px;
}

#packageDescription
{
    height: 75px;
    width: 96.5%;
    white-space: pre-wrap;
}

.maxWidth {
    width: 100%;
}

.dialogTxt, .dialogTxtarea {
    width: 100%;
    min-width: 373px;
}

#conditionTbl td.disabled {
    background-color: silver;
}

#conditionTbl select{
    width: 80px;
}

#conditionTd {
    width: 600px;
}

.bigTd {
    max-width: 300px;
}

.mediumTd {
    max-width: 150px;
}

#softTable_wrapper {
    width: 505px !important;
    background: var(--surface-active);
    box-shadow: 1px 1px 5px;
}

.dataTables_filter {
    display: none;
}

.pName {
    max-width: 200px;
}
/*Schedules */

#scheduleTbl {
    float: none;
}

#configTbl {
    float: none;
}

#serverTabs {
    border: none;
}

#serverTabs .ui-tabs {
    border: none;
    padding: 0px;
}

#serverTabs .ui-tabs-panel {
    padding: 6px;
    overflow-y: auto;
    max-height: 400px;
    border: none;
    border-left: 1px solid var(--border-default);
    border-top: 1px solid var(--border-default);
    border-bottom: 1px solid var(--border-default);
    border-right: 1px solid var(--border-default);
    border-bottom-right-radius: 0px;
    border-bottom-left-radius: 0px;
    border-bottom-left-radius: 0px;
    border-bottom-right-radius: 0px;
}
#serverTabs .ui-widget-header
{
    background: none;
    border: none;
}
#serverTabs .ui-widget-header li{
    height: 18px;
    margin-left: -2px;
}
#serverTabs .ui-widget-header li a
{
    padding: 2px;
    padding-left: 5px;
    padding-right: 5px;
    height: 5px;
    font-style: normal;
    font-weight: normal;
}

.ui-tabs-nav li a
{
outline:none;
}
/* weekday picker */

#weekdayPicker {
    border: 1px solid var(--border-default);
    border-radius: 3px;
    padding: 10px;
    width: 297px;
    background: var(--surface-muted-alt);
}

.day
{
    display: inline-block;
    zoom: 1;
    border: 1px solid var(--border-default);
    height: 27px;
    width: 37px;
    border-radius: 5px;
    cursor: pointer;
    background: var(--surface-muted);
    user-select: none;
}

.selectedDay {
    background: var(--surface-blue);
}


/* timepickers */

#dayPicker {
    border: 1px solid var(--border-default);
    border-radius: 3px;
    padding: 10px;
    width: 232px;
    height: 171px;
    background: var(--surface-muted-alt);
    box-shadow: 1px 1px 3px;
}

#dayPickerHeader
{
    text-align: center;
    background: var(--border-muted-deep);;
    border-radius: 3px;
    margin-bottom: 10px;
    border: 1px solid #c5dbec;
    padding-top: 5px;
    height: 20px;
    font-weight: bold;

    background: #5c9ccc url(../css/miletra/images/ui-bg_gloss-wave_55_5c9ccc_500x100.png) 50% 50% repeat-x;
    color: #ffffff;


}

.ui-datepicker-calendar a{
    outline: none;
}

#dayPicker .ui-datepicker-today a{
    border: 1px solid #c5dbec ;
    background: #dfeffc;
    font-weight: bold;
    color: #2e6e9e;
}

#dayPicker .ui-datepicker-today a.ui-state-active  {
    border: 1px solid #c5dbec ;
    background: #dfeffc;
    font-weight: bold;
    color: #2e6e9e;
}

#dayPicker a.ui-state-active {
    border: 1px solid #c5dbec ;
    background  : #dfeffc;
    font-weight: bold;
    color: #2e6e9e;
}

#dayPicker .ui-state-highlight {
    border: none;
    background: none;
}

#dayPicker .ui-datepicker-header {
    display: none;
}

#dayPicker thead {
    display: none;
}

#dayPicker .ui-datepicker-today.ui-state-highlight a {
    background: #54B4FF;
    color: #FFFFFF;
}

#dayPicker .ui-state-highlight a {
    background: #54B4FF;
    color: #FFFFFF;
}

.timepicker a.ui-state-active {
    background: #54B4FF;
    color: #FFFFFF;
}

/* css for timepicker */
.ui-timepicker-div .ui-widget-header { margin-bottom: 8px; }
.ui-timepicker-div dl { text-align: left; }
.ui-timepicker-div dl dt { height: 25px; margin-bottom: -25px; }
.ui-timepicker-div dl dd { margin: 0 10px 10px 65px; }
.ui-timepicker-div td { font-size: 90%; }
.ui-tpicker-grid-label { background: none; border: none; margin: 0; padding: 0; }

.ui-timepicker-rtl{ direction: rtl; }
.ui-timepicker-rtl dl { text-align: right; }

/* END css for timepicker */


.soberList {
    list-style-type: none;
    padding: 0px;
    margin: 0px;
}


/* Security Options */

#defaultShareTbl {
    border: 1px solid var(--border-default);
    border-radius: 3px;
    width: 400px;
}

#defaultShareTbl td:first-child{
    background: var(--surface-hover);
    border-right: 1px solid var(--border-default);
    width: 150px;
}

#defaultShareTbl td{
    padding: 5px 10px;
}

#defaultShareTbl tr:first-child td:first-child{
    border-top-left-radius: 3px;
}

#defaultShareTbl tr:first-child td:last-child{
    border-top-right-radius: 3px;
}

#defaultShareTbl tr:last-child td:first-child{
    border-bottom-left-radius: 3px;
}

#defaultShareTbl tr:last-child td:last-child{
    border-bottom-right-radius: 3px;
}

img.avatar {
-webkit-border-radius: 50% !important;
-moz-border-radius: 50% !important;
-ms-border-radius: 50% !important;
-o-border-radius: 50% !important;
border-radius: 50% !important;
}

.ticketstate, .ticketpriority {
    padding: 3px 6px;
    color: white !important;
    font-weight: bold;
    border-radius: 3px !important;
    margin-right: 6px;
    text-decoration:none;
    white-space: nowrap;
    zoom: 1;
    display: inline-block;
    text-overflow: ellipsis;
}
.ticketpriority {
    border-radius: 3px !important;
}

table.configtable th
{
    background-image:none;
    border: none;
    border-bottom: 1px solid var(--border-header);
    background: var(--bg-light-gradient);
}

table.configtable > thead tr {
    background: var(--bg-light-gradient);
}

table.configtable td
{
    border-top: none;
    border-bottom: none;
    border-right: none;
    border-left: none;
    height: 20px;
}

table.configtable>tbody>tr>td:not(:last-child)
{
    border-right: 1px solid var(--border-muted);
}


table.configtable
{
    border-spacing: 0px;
    border-collapse: inherit;
    border-radius: 3px;
    border: 1px solid var(--border-muted);
    box-shadow: var(--shadow-widget);
}



#DialogLoader input[type='text'], #DialogLoader input[type='number'], #DialogLoader textarea , #DialogLoader input[type='password']{
    border: 1px solid var(--border-default);
    border-radius: 4px;
    padding: 2px 7px;
    box-sizing: border-box;
}

.appendDialog input[type='text'], #DialogLoader input[type='number'], .appendDialog input[type='password'] , .appendDialog textarea{
    border: 1px solid var(--border-default);
    border-radius: 4px;
    padding: 2px 7px;
    box-sizing: border-box;
}

#DialogLoader select{
    border: 1px solid var(--border-default);
    border-radius: 3px;
    padding: 2px 3px;
}

.appendDialog select{
    border: 1px solid var(--border-default);
    border-radius: 3px;
    padding: 2px 3px;
}


h1 {
    font-weight: bold;
    font-size: 32px;
    margin-top: 15px;
    margin-bottom: 15px;
}
h2 {
    font-weight: bold;
    font-size: 18px;
    margin-top: 15px;
    margin-bottom: 15px;
}
h3 {
    font-weight: bold;
    font-size: 15px;
    margin-top: 15px;
    margin-bottom: 15px;
}
h4 {
    font-weight: bold;
    font-size: 13px;
    margin-top: 15px;
    margin-bottom: 15px;
}
h5 {
    font-weight: bold;
    font-size: 11px;
    margin-top: 15px;
    margin-bottom: 15px;
}
h6 {
    font-weight: bold;
    font-size: 9px;
    margin-top: 15px;
    margin-bottom: 15px;
}

input::-ms-clear { display: none; width: 0px; height: 0px; }

#DialogLoader form, #DialogLoader2 form, .appendDialog form {
    max-height: 650px !important;
}

/* kb preview */

#kbsearchpreviewleft, #kbsearchpreviewinmenu {
    background-color: var(--surface-raised);
    left: 0;
    position: fixed;
    top: 26;
    z-index: 3;
    box-shadow: 1px 2px 2px #555;
    border: solid 1px #888;
    margin-left: 1px;
    border-radius: 3px;
    width: 330px;
}
#kbsearchpreviewleft table, #kbsearchpreviewinmenu table {
    padding: 0px;
    margin: 0px;
    table-layout: fixed;
    width: 330px;
}
#kbsearchpreviewleft table tr, #kbsearchpreviewinmenu table tr {
    color: var(--text-primary);
}
#kbsearchpreviewleft  table tr td, #kbsearchpreviewinmenu table tr td {
    text-overflow: ellipsis;
    overflow: hidden;
    word-wrap: break-word;
}
#kbsearchpreviewleft table tr a, #kbsearchpreviewinmenu table tr a {
    color: var(--text-primary) !important;
    white-space: nowrap;
    display: block;
}
#kbsearchpreviewleft table tr:nth-child(2n), #kbsearchpreviewinmenu table tr:nth-child(2n) {
    background-color: var(--surface-sunken);
}
#kbsearchpreviewleft table tr:hover, #kbsearchpreviewinmenu table tr:hover {
    background-color: var(--surface-muted);
}
#kbsearchpreviewleft:hover, #kbsearchpreviewinmenu:hover {
    z-index: 5;
}

#fileUploadContainer iframe {
    border: none;
    width: 100%;
    height: 130px;
    overflow: hidden;
    border:0;
    width: 100%;
    height: 100%;
}

.MultiFile-title {
  -webkit-touch-callout: none;
  -webkit-user-select: none;
  -khtml-user-select: none;
  -moz-user-select: none;
  -ms-user-select: none;
  user-select: none;
  cursor: default;
}

.center {
    margin: auto;
    display: block;
}

/* timepicker, datetimepicker */
.ui-datepicker-buttonpane .ui-priority-secondary{opacity:1 !important;filter:Alpha(Opacity=100) !important;font-weight:bold !important;}

.infoBlock {
    background: linear-gradient(to right, #81ca1c 6px, #81ca1c 6px, var(--surface-muted) 6px, var(--surface-muted) 100%);
    color: var(--text-primary);

    font-size: 13px;
    margin-top: 4px;
    padding: 5px 10px;
    z-index: 100000;
    max-width: 600px;
    box-sizing: border-box;
}

.infoBlock td div span {
    white-space: break-spaces;
}

.infoBlock td:first-child {
    vertical-align: top;
}

.infoBlock td:nth-child(2) {
    width: 100%;
}

.infoBlock td > img {
    margin-right: 10px;
    vertical-align: middle;
    display: inline-block;
}

.infoBlock td:first-child > img {
    width: 24px;
}

.infoBlock b {
    color: var(--global-orange-50-base);
}

.infoBlock a:not(.btn) {
    color: var(--global-orange-50-base);
}

.infoBlock a.btn {
    margin-top: 5px;
}

.infoBlock ul {
    margin: 5px 0px;
    padding: 0px 0px 0px 20px;
}

/* license warnings */
.licenseWarning {
    background: linear-gradient(to right, var(--global-orange-50-base) 6px, var(--global-orange-50-base) 6px, var(--surface-muted) 6px, var(--surface-muted) 100%);
    color: var(--text-primary);
    font-size: 13px;
    margin-top: 4px;
    padding: 5px 10px;
    z-index: 99;
    max-width: 600px;
    box-sizing: border-box;
}
.licenseWarning img {
    margin-right: 10px;
}

#licenseWarningBar {
    width: 100%;
    box-sizing: border-box;
    box-shadow: 0px 0px 12px #aaa;
    height: 100px;
    position: fixed;
    bottom: 0px;
    width: 100%;
    max-width: 100%;
}
.licenseWarning #closeLicenseWarning {
    cursor: pointer;
    position: absolute;
    right: 15px;
    top: 40px;
}
.licenseWarning #closeLicenseWarning:hover {
    text-decoration: underline;
}

.licenseWarning #closeLicenseWarning img {
    margin: 0px;
}

.licenseWarning #closeLicenseWarning td {
    display: flex;
    align-items: center;
    column-gap: 5px;
}

#notificationGroup div td > strong a img, #notificationGroup div td > strong a {
    width: 100vw;
    height: 13vh;
    display: block;
}

#dismissNotification {
    cursor: pointer;
    position: absolute;
    right: 20px;
    top: 20px;
}

#nextNotification {
    cursor: pointer;
    position: absolute;
    right: 20px;
    top: 55px;
}

.NotificationBar {
    z-index: 1000;
    box-sizing: border-box;
    position: fixed;
    bottom: 0px;
    background: var(--surface-invert) 100%;
}

.upgradeLicenseButton {
    color: #FFF !important;
    border-radius: 4px;
    text-align: center;
    font-size: 14px;
    font-weight: 500;
    text-decoration: none;
    background: var(--global-orange-50-base);
    width: auto;
    padding: 12px 20px;
}
.upgradeLicenseButton:hover {
    background: #f1592a;
    transition: all .5s;
    text-decoration: none;
}

.office365error {
    background: linear-gradient(to right,  #e60000 6px, #e60000 6px,#eaeaea 6px,#eaeaea 100%);
    font-size: 13px;
    z-index: 100000;
    max-width: 600px;
    color: #656565;
}
.office365error img {
    float: left;
    margin: 3px 10px 3px 10px;
}
.office365error span {
    float: left;
    padding-top: 4px;
    width: 80%;
    padding-bottom: 4px;
}

/* Exchange widget */
.exchangewidgettable tbody tr:nth-child(2n) {
    background-color: var(--surface-muted);
}
.mainexchangecount {
    font-size: 14px;
    font-weight: bold;
    padding: 0px 5px;
}
.subexchangecount {
    font-weight: bold;
    padding: 0px 3px;
}
.exchangecount {
    text-align: center !important;
}
.exchangewidget > table tr {
    vertical-align: top;
}
.mainexchangetitle {
    font-size: 14px;
}

.greyRelation *, .greyRelation a {
    color: var(--text-placeholder) !important;
}
.greyRelation img {
    opacity: 0.6;
    filter: alpha(opacity=60);
    -webkit-filter: grayscale(100%);
    -moz-filter: grayscale(100%);
    -o-filter: grayscale(100%);
    -ms-filter: grayscale(100%);
    filter: grayscale(100%);
}
.relationSelectionLink {
    overflow: hidden;
    text-overflow: ellipsis;
    width: 150px;
}

.closeFeatureInfo , .closeAbove95Percent, .closeNotification {
    cursor: pointer;
}
.closeFeatureInfo:hover, .closeAbove95Percent:hover, .closeNotification:hover {
    text-decoration: underline;
}

.closeinfoblock {
    width: 30px;
    cursor: pointer;
}
.closeinfoblock img {
    width: 10px;
    height: 10px;
    margin: 0px 0px 0px 10px;
}
.closeinfoblock:hover img {
    width: 11px;
    height: 11px;
}

.summaryGroupHeader {
    padding-top: 7px;
    padding-bottom: 7px;
    margin-left: 10px;
    float: left;
    width: 100%;
    border-bottom: 1px solid #E1E1E1;
    border-color: var(--border-strong);
    color: var(--text-near-black);
}

/* ScanIssues */
.scanIssues {
    background: linear-gradient(to right, var(--global-orange-50-base) 6px, var(--global-orange-50-base) 6px, var(--surface-muted) 6px, var(--surface-muted) 100%);
    color: var(--text-primary);

    font-size: 13px;
    margin: 10px;
    padding: 10px;
    max-width: 800px;
    box-sizing: border-box;
}
.scanIssuesPopup {
    margin: 10px;
    padding: 10px;
    max-width: 420px;
    position: relative;
}
.scanIssues ul, .scanIssuesPopup ul {
    margin: 0px;
padding-left: 15px;
}
.scanIssues a, .scanIssuesPopup a {
    color: var(--global-orange-50-base);
    font-weight: bold;
}
.scanIssues td td, .scanIssuesPopup td td {
    line-height:18px;
    word-break: break-word;
    width: 650px;
}
.scanIssuesPopup td td {
    width: 380px;
}
.scanIssueDateTag {
    position: absolute;
    top: 0px;
    right: 0px;
    color: var(--text-placeholder);
}
.warningTab {
    border-left: var(--global-orange-50-base) 1px solid;
    border-right: var(--global-orange-50-base) 1px solid;
    background-color: var(--surface-warning);
}

.shortColumnText {
    white-space: nowrap;
    max-width: 300px;
    text-overflow: ellipsis;
    overflow: hidden;
    border-left: #E1E1E1 1px dotted;
    border-bottom: #E1E1E1 1px dotted;
    border-color: var(--border-strong);
    padding-left:2px;
    padding-right:4px;
    cursor: pointer;
}

@media print {
    #TopBar {
        position: relative !important;
    }

    #Maincontent {
        margin-top: 0px !important;
    }
    #assetMenuLeft {
        position: relative !important;
    }
    #navigationLeft {
        position: relative !important;
    }
    #assetcontent {
        padding-left: 0px !important;
    }
}

#assetcontent {
    background: var(--surface-page);
}

.ss-single-selected {
    max-height: 24px !important;
    padding: 2px !important;
}

.hidden {
    display: none !important;
    visibility: hidden !important;
}

/* customswitch */
.customswitch {
    -webkit-appearance: none;
    -moz-appearance: none;
    appearance: none;
    position: relative;
    font-size: inherit;
    width: 36px;
    height: 20px;
    box-sizing: content-box;
    border-radius: 1em;
    vertical-align: text-bottom;
    margin: auto;
    color: var(--surface-contrast);
    transition: .2s;
    background-color: var(--border-contrast-mid);
    margin-right: 6px;
    cursor: pointer;
    box-shadow: var(--shadow-switch);
}
.customswitch:active {
    opacity: 0.6;
}
.customswitch:checked {
    background-color: var(--text-success-alt);
}
.customswitch::before {
    content: """";
    position: absolute;
    top: 50%;
    left: 0;
    transform: translate(0, -50%);
    box-sizing: border-box;
    width: 14px;
    height: 14px;
    margin: 0 0.15em;
    border: 1px solid;
    border-radius: 50%;
    background: currentcolor;
}
.customswitch:checked::before {
    left: 18px;
}
.customswitch:disabled {
    opacity: 0.3;
}

/* LsCheckBox */
.LsCheckBoxContainer {
    display: block;
    position: relative;
    padding-left: 19px;
    cursor: pointer;
    font-size: inherit;
    -webkit-user-select: none;
    -moz-user-select: none;
    -ms-user-select: none;
    user-select: none;
}
.LsCheckBoxContainer input {
    position: absolute;
    opacity: 0;
    cursor: pointer;
    height: 0;
    width: 0;
}
.LsCheckBoxContainer span {
    position: absolute;
    top: -1px;
    left: 0;
    height: 13px;
    width: 13px;
    background-color: var(--surface-raised);
    border: solid 2px var(--border-default);
    border-radius: 2px;
    box-shadow: var(--shadow-card-soft);
}
.LsCheckBoxContainer:hover input ~ span {
    border-color: #555555;
}
.LsCheckBoxContainer:hover input:checked ~ span {
    border-color: #888888 !important;
}
.LsCheckBoxContainer input:checked ~ span {
    background-color: #2196F3;
    border-color: #2196F3;
}
.LsCheckBoxContainer input:checked ~ span.LsCheckBoxGreen {
    background-color: #4FCE9B;
    border-color: #4FCE9B;
}
.LsCheckBoxContainer span:after {
    content: """";
    position: absolute;
    display: none;
}
.LsCheckBoxContainer input:checked ~ span:after {
    display: block;
}
.LsCheckBoxContainer span:after {
    left: 4px;
    top: 1px;
    width: 3px;
    height: 7px;
    border: solid white;
    border-width: 0 3px 3px 0;
    -webkit-transform: rotate(45deg);
    -ms-transform: rotate(45deg);
    transform: rotate(45deg);
}

/* Slimselect */

.ss-main {
    color: var(--text-subtle) !important;
}
.ss-main .ss-single-selected {
    background-color: var(--surface-overlay) !important;
    border-color: var(--border-muted) !important;
}
.ss-list {
    background-color: var(--surface-overlay) !important;
}
.ss-content .ss-list .ss-option.ss-disabled {
    background-color: var(--surface-overlay) !important;
    color:  var(--border-muted-faint) !important;
}
.ss-content .ss-list .ss-option.ss-highlighted, .ss-content .ss-list .ss-option:hover {
    background-color: var(--interactive-highlight) !important;
}
.ss-search {
    background: var(--surface-overlay) !important;
}
.ss-search input {
    background-color: var(--surface-overlay) !important;
}
.ss-content .ss-list .ss-option {
    overflow: hidden;
    text-overflow: ellipsis;
}
.ss-content .ss-list .ss-optgroup-label {
    color: var(--text-heading) !important
}
.ss-content .ss-list .ss-optgroup .ss-option {
    padding-left: 15px;
}
.ss-main .ss-multi-selected {
    background-color: var(--surface-overlay) !important;
    border-color: var(--border-muted) !important;
}
.ss-main .ss-multi-selected .ss-values .ss-value {
    background-color: var(--interactive-select) !important;
    color: var(--text-primary) !important;
}
.ss-main .ss-multi-selected .ss-values .ss-value .ss-value-delete {
    color: var(--text-primary) !important;
}
.ss-content .ss-list .ss-option:not(.ss-disabled).ss-option-selected {
    color: var(--text-secondary) !important;
    background-color: var(--surface-sunken) !important;
}
.ss-content {
    background-color: var(--surface-overlay) !important;
    border-color: var(--border-muted) !important;
}
.ss-content .ss-search input {
    border-color: var(--border-muted) !important;
    color: var(--text-primary) !important;
}
.ss-content .ss-search input:focus {
    box-shadow: 0 0 5px var(--interactive-select) !important;
}
.ss-main .ss-single-selected .placeholder .ss-disabled,
.ss-main .ss-multi-selected .ss-values .ss-disabled {
    color: var(--text-disabled) !important;
}

");
        }
    }
