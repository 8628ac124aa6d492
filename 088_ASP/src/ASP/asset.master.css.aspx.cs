/*
 * Serves the stylesheet for the asset pages: spinner widget parts, a three-level popup menu, the
 * asset map with its pin markers, the asset summary table and embedded reports.
 * FrameworkInitialize sets UTF-8 output and turns off view state and event validation, Page_Load
 * sends a text/css type with a seven-day expiry, and Render writes one fixed block of CSS. Unlike
 * the navigation and new-ticket stylesheets, nothing in the output depends on the request or on
 * any setting, so every response has the same body.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ASP
{
    /// <summary>
    /// The page's only output is the literal written by Render, and the control tree is never
    /// rendered.
    /// </summary>
    public class css_asset_master_css_aspx : System.Web.UI.Page
    {
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            ResponseEncoding = "utf-8";
            // View state and event validation exist for postbacks, and a stylesheet response has
            // none.
            EnableViewState = false;
            EnableEventValidation = false;
            // No request input is read here, so skipping request validation changes no output.
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Sets the type browsers expect for a stylesheet, with a charset that matches the
            // ResponseEncoding set in FrameworkInitialize.
            Response.AddHeader("Content-Type", "text/css; charset=utf-8");
            // Expires is in minutes, so 10080 means seven days. Because the body never changes
            // between requests, caching loses nothing until the CSS itself is edited.
            Response.Expires = 10080;
        }

        /// <summary>
        /// Writes the whole stylesheet in one call and skips base.Render, so any markup in the
        /// page's control tree never reaches the response. Within the CSS, summary rows keep the
        /// label column unwrapped and at least 120px wide, while the value column wraps and is
        /// capped at 450px, with its links capped at 430px.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // The three menu levels share one base rule. The first level sits 24px from the top of
            // its positioned container at z-index 100. The second and third levels open 2px to the
            // right of their parent item at z-index 101, so each one stacks above the level it
            // came from. The map pin arrows are :after triangles. Positioned assets use a -14px
            // bottom offset instead of -15px, and their z-index of 10 draws them above ordinary
            // pins at 9.
            writer.Write("\r\n\r\nbody {\r\n    background-color: var(--surface-canvas);\r\n}\r\n\r\n.ui-spinner {\r\n    display: inline-block;\r\n    overflow: hidden;\r\n    padding: 0;\r\n    position: relative;\r\n    vertical-align: middle;\r\n}\r\n\r\n.ui-spinner-input {\r\n    background: none repeat scroll 0 0 transparent;\r\n    border: medium none;\r\n    margin: 0.2em 22px 0.2em 0.4em;\r\n    padding: 0;\r\n    vertical-align: middle;\r\n}\r\n\r\n.ui-spinner-button {\r\n    cursor: default;\r\n    display: block;\r\n    font-size: 0.5em;\r\n    height: 50%;\r\n    margin: 0;\r\n    overflow: hidden;\r\n    padding: 0;\r\n    position: absolute;\r\n    right: 0;\r\n    text-align: center;\r\n    width: 16px;\r\n    z-index: 100;\r\n}\r\n\r\n.ui-spinner a.ui-spinner-button {\r\n    border-bottom: medium none;\r\n    border-right: medium none;\r\n    border-top: medium none;\r\n}\r\n\r\n.ui-spinner .ui-icon {\r\n    left: 0;\r\n    margin-top: -8px;\r\n    position: absolute;\r\n    top: 50%;\r\n}\r\n\r\n.ui-spinner-up {\r\n    top: 0;\r\n}\r\n\r\n.ui-spinner-down {\r\n    bottom: 0;\r\n}\r\n\r\n.ui-spinner .ui-icon-triangle-1-s {\r\n    background-position: -65px -16px;\r\n}\r\n\r\n.lef2 {\r\n    position: relative;\r\n    padding: 4px;\r\n}\r\n\r\n.menupopuptbl, .menupopuptbl2, .menupopuptbl3 {\r\n    position: absolute;\r\n    background: var(--surface-tertiary);\r\n    box-shadow: var(--shadow-menu);\r\n    border: solid 1px #ccc;\r\n    border-color: var(--border-contrast);\r\n    padding: 2px 3px 3px 3px;\r\n    list-style: none;\r\n    margin: 0;\r\n}\r\n\r\n.menupopuptbl > li, .menupopuptbl2 > li, .menupopuptbl3 > li {\r\n    position: relative;\r\n    padding: 3px;\r\n    white-space: nowrap;\r\n    display: flex;\r\n    align-items: center;\r\n}\r\n\r\n.menupopuptbl > li > a, .menupopuptbl2 > li > a, .menupopuptbl3 > li > a {\r\n    flex: 1;\r\n}\r\n\r\n.menupopuptbl {\r\n    left: -1px;\r\n    top: 24px;\r\n    z-index: 100;\r\n}\r\n\r\n.menupopuptbl > li:not(:last-child), .menupopuptbl2 > li:not(:last-child), .menupopuptbl3 > li:not(:last-child) {\r\n    border-bottom: 1px dotted #e1e1e1;\r\n}\r\n\r\n.menupopuptbl2 {\r\n    left: calc(100% + 2px);\r\n    top: -3px;\r\n    z-index: 101;\r\n}\r\n\r\n.menupopuptbl3 {\r\n    left: calc(100% + 2px);\r\n    top: -3px;\r\n    z-index: 101;\r\n}\r\n\r\n.menupopuptbl .popup:hover {\r\n    color: #ff6600 !important;\r\n}\r\n\r\n/* moved from asset page */\r\n\r\n#userRelationsTable p {\r\n    margin-top: 3px;\r\n    margin-bottom: 1px;\r\n}\r\n\r\n#hiddendiv {\r\n    z-index: 1100;\r\n    background: var(--surface-canvas);\r\n    padding: 7px;\r\n}\r\n\r\n.hidden {\r\n    display: none;\r\n}\r\n\r\n.last-child {\r\n    border-bottom: 1px solid grey;\r\n}\r\n\r\n#map {\r\n    float: left;\r\n    position: relative;\r\n    width: 100%;\r\n}\r\n\r\n#map > div {\r\n    height: auto;\r\n    margin: 2px;\r\n    padding: 3px;\r\n    z-index: 9;\r\n    background: #121212;\r\n    background: linear-gradient(#666666, #121212);\r\n    border: 1px solid #555555;\r\n}\r\n\r\n    #map > div span, #map > div img {\r\n        margin-right: 2px;\r\n    }\r\n\r\n#map a {\r\n    color: #ffffff !important;\r\n}\r\n\r\n.draggable {\r\n    box-shadow: 7px 6px 8px #777777;\r\n    border-radius: 5px;\r\n}\r\n\r\n    .draggable img {\r\n        cursor: pointer;\r\n    }\r\n\r\ndiv.assetpin:after {\r\n    content: \"\";\r\n    position: absolute;\r\n    bottom: -15px; /* value = - border-top-width - border-bottom-width */\r\n    left: 2px; /* controls horizontal position */\r\n    border-width: 15px 10px 0; /* vary these values to change the angle of the vertex */\r\n    border-style: solid;\r\n    border-color: #121212 transparent;\r\n    display: block;\r\n    width: 0;\r\n}\r\n\r\n#userRelationsTable thead td {\r\n    color: #333333;\r\n}\r\n\r\n#map > div.positionedasset:after {\r\n    content: \"\";\r\n    position: absolute;\r\n    bottom: -14px; /* value = - border-top-width - border-bottom-width */\r\n    left: 2px; /* controls horizontal position */\r\n    border-width: 15px 10px 0; /* vary these values to change the angle of the vertex */\r\n    border-style: solid;\r\n    border-color: #00333E transparent;\r\n    display: block;\r\n    width: 0;\r\n}\r\n\r\n#map > div.positionedasset {\r\n    height: auto;\r\n    margin: 2px;\r\n    padding: 3px;\r\n    z-index: 10;\r\n    background: #00333E;\r\n    background: linear-gradient(#0077ff, #00333E);\r\n    border: none;\r\n}\r\n\r\n.hiddenpin {\r\n    font-size: 0px;\r\n    line-height: 0;\r\n    margin: 0;\r\n    padding: 0;\r\n    height: 0;\r\n}\r\n\r\n.dragimg {\r\n    vertical-align: middle;\r\n}\r\n\r\n#assetMenuLeft > div {\r\n    overflow-x: hidden;\r\n    overflow-y: auto;\r\n}\r\n\r\n#assetDescription {\r\n    color: #999999;\r\n    overflow: hidden;\r\n    text-overflow: ellipsis;\r\n    width: 420px;\r\n    display: inline-block;\r\n    white-space: nowrap;\r\n    word-break: break-all;\r\n}\r\n\r\ntr.assetsummaryrow > td:first-child {\r\n    white-space: nowrap;\r\n    min-width: 120px;\r\n}\r\n\r\ntr.assetsummaryrow > td:nth-child(2) {\r\n    white-space: normal;\r\n    max-width: 450px;\r\n    word-break: break-all;\r\n}\r\n\r\ntr.assetsummaryrow td:nth-child(2) a {\r\n    max-width: 430px;\r\n    display: inline-block;\r\n    word-wrap: break-word;\r\n    white-space: pre-wrap;\r\n}\r\n\r\ntr.assetsummaryrow td:nth-child(2) img:first-child {\r\n    vertical-align: top;\r\n}\r\n\r\n#switchinterfaces tbody td, #linuxinterfaces tbody td {\r\n    vertical-align: top;\r\n}\r\n\r\n.embeddedReport {\r\n    width: 100%;\r\n    border: none;\r\n    overflow: hidden;\r\n    margin-bottom: 10px;\r\n}\r\n\r\n.embeddedReport:last-child {\r\n    margin-bottom: 0;\r\n}\r\n");
        }
    }
}
