/*
 * Serves the stylesheet for the left navigation panel, its link frames, the zoom slider and the
 * navigation popups, as a page whose only output is CSS text. FrameworkInitialize sets UTF-8
 * output and turns off view state and event validation, Page_Load marks the response as cacheable
 * CSS, and Render writes the rules. Most of the stylesheet is fixed text. Seven width declarations
 * come from NavigationWidth, which subtracts a fixed offset from the width GetNavigationLeftWidth
 * returns, so all of them grow or shrink together with that one setting.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ASP
{
    /// <summary>
    /// The response body comes entirely from Render, and the control tree is never rendered because
    /// Render does not call the base implementation.
    /// </summary>
    public class css_navigation_css_aspx : System.Web.UI.Page
    {
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // UTF-8 here matches the charset named in the Content-Type header in Page_Load; if the
            // two differed, the browser would decode the bytes with the wrong encoding.
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            // View state and event validation both serve postbacks, and this page only returns a
            // stylesheet, so neither is needed.
            EnableEventValidation = false;
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without this header the response would carry the page's default HTML type, and
            // browsers that check stylesheet types would refuse to apply it.
            Response.AddHeader("Content-Type", "text/css; charset=utf-8");
            // Expires is in minutes, so 10080 lets clients cache the CSS for seven days, and a
            // change to the navigation width may not reach a browser until its cached copy
            // expires.
            Response.Expires = 10080;
        }

        /// <summary>
        /// Returns the base navigation width minus offset as text for a CSS pixel value: a base of
        /// 240 with offset 40 gives "200". A base smaller than the offset gives a negative number,
        /// and CSS drops a negative width declaration.
        /// </summary>
        private static string NavigationWidth(int offset)
        {
            // The int difference goes through the object overload of HtmlEncode, which converts it
            // to its string form, and digits and a minus sign come out unchanged.
            return HttpUtility.HtmlEncode(LS.General.GetNavigationLeftWidth() - offset);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The rules are written in document order. Each computed width is spliced in between a
            // literal ending in "width: " and a literal starting with "px;", so every literal must
            // keep its opening and closing pieces matched.
            writer.Write("\r\n\r\n#navigationLeft {\r\n    display: flex;\r\n    flex-direction: column;\r\n    align-items: flex-start;\r\n    padding: 0px 24px 16px 24px;\r\n    position: fixed;\r\n    width: ");
            writer.Write(NavigationWidth(40));
            writer.Write("px;\r\n    height: 100%;\r\n    background: var(--surface-sunken-canvas);\r\n    flex: none;\r\n    order: 0;\r\n    flex-grow: 0;\r\n    margin: 0px 0px;\r\n    overflow-y: auto;\r\n    font-family: 'Inter';\r\n    overflow-x: hidden;\r\n    font-style: normal;\r\n    font-size: 12px;\r\n    line-height: 100%;\r\n    font-feature-settings: 'salt' on;\r\n    border-right: solid 3px var(--border-gentle);\r\n    z-index: 11;\r\n    user-select: none;\r\n}\r\n\r\n.navigation-frame {\r\n    display: flex;\r\n    flex-direction: column;\r\n    align-items: flex-start;\r\n    padding: 0px;\r\n    position: static;\r\n    width: ");
            // The .navigation-frame groups use a larger offset of 94, so they are 54px narrower
            // than the panel width written above.
            writer.Write(NavigationWidth(94));
            writer.Write("px;\r\n    flex: none;\r\n    flex-grow: 0;\r\n    margin-top: 16px;\r\n}\r\n\r\n.navigation-frame .navigation-link {\r\n    display: flex;\r\n    flex-direction: column;\r\n    align-items: flex-start;\r\n    position: static;\r\n    flex: none;\r\n    flex-grow: 0;\r\n    \r\n}\r\n\r\n.navigation-frame .navigation-link:not(:last-child) {\r\n    margin-bottom: 2px;\r\n}\r\n\r\n.navigation-frame > span {\r\n    font-weight: 600;\r\n    margin-bottom: 8px;\r\n    padding-left: 8px;\r\n}\r\n\r\n.navigation-frame .navigation-link > a {\r\n    font-weight: 400;\r\n    color: var(--text-secondary);\r\n    text-decoration: none;\r\n    padding: 4px 8px;\r\n    width: ");
            // Link anchors use the base width minus 54. The a.Button-sm rule further down has
            // higher specificity and sets width: auto, which overrides this value.
            writer.Write(NavigationWidth(54));
            writer.Write("px;\r\n    border-radius: 4px;\r\n    height: 16px;\r\n    line-height: 100%;\r\n    display: flex;\r\n    align-items: center;\r\n}\r\n\r\n.navigation-frame .navigation-link > a .nav-icon {\r\n    width: 20px;\r\n    flex-shrink: 0;\r\n}\r\n\r\n.navigation-frame .navigation-link > a:not(.Button-sm) .nav-chevron {\r\n    width: 16px;\r\n    flex-shrink: 0;\r\n}\r\n\r\n.navigation-frame .navigation-link > a:not(.Button-sm) .nav-text {\r\n    width: ");
            // Non-button link text gets base minus 90 as both width and max-width, so a long label
            // is clipped with an ellipsis at exactly that size.
            writer.Write(NavigationWidth(90));
            writer.Write("px;\r\n    max-width: ");
            writer.Write(NavigationWidth(90));
            writer.Write("px;\r\n    word-wrap: break-word;\r\n    overflow: hidden;\r\n    text-overflow: ellipsis;\r\n    height: 16px;\r\n    line-height: 16px;\r\n}\r\n\r\n.navigation-frame .navigation-link > a.Button-sm .nav-text {\r\n    height: 15px;\r\n}\r\n\r\n.navigation-frame .nav-icon img {\r\n    margin-right: 8px;\r\n}\r\n\r\n.navigation-frame .navigation-link:not(.inactive-link) > a:not(.Button-sm):hover {\r\n    background: var(--surface-active) !important;\r\n    color: var(--text-inverse) !important;\r\n    text-decoration: none;\r\n}\r\n\r\n.navigation-frame .navigation-link:not(.inactive-link) .cloudInfo.is-new:not(.active) {\r\n    background: var(--surface-accent-info);\r\n}\r\n\r\n.navigation-frame .navigation-link > a.active {\r\n    background: var(--surface-active);\r\n    color: var(--text-inverse);\r\n    font-weight: 600;\r\n}\r\n\r\n.navigation-frame .navigation-link .left-menu-chevron:hover {\r\n    background-color: var(--surface-overlay);\r\n}\r\n\r\n.navigation-frame .navigation-link .navigation-amount {\r\n    color: var(--global-neutral-60);\r\n    margin-left: 8px;\r\n}\r\n\r\n.navigation-frame .inactive-link a {\r\n    color: var(--global-neutral-60);\r\n}\r\n\r\n/* button */\r\n\r\n.navigation-frame .navigation-link a.Button-sm {\r\n    padding: 4px 8px;\r\n    background: var(--text-secondary-invert);\r\n    border: 1px solid var(--border-panel);\r\n    border-radius: 4px;\r\n    color: var(--global-white-100);\r\n    width: auto;\r\n    font-size: 14px;\r\n}\r\n\r\n.navigation-frame .navigation-link a.Button-sm:hover {\r\n    background: var(--text-inverse-deep);\r\n    color: var(--global-white-100);\r\n}\r\n\r\n/* zoom */\r\n\r\n.navigation-zoom {\r\n    padding: 16px;\r\n    background-color: var(--surface-canvas);\r\n    width: ");
            // The zoom panel uses the base width minus 70. The popup rules after the slider use
            // fixed sizes and do not depend on the base width.
            writer.Write(NavigationWidth(70));
            writer.Write("px;\r\n    font-weight: 600;\r\n}\r\n\r\n.navigation-zoom a {\r\n    font-weight: normal;\r\n}\r\n\r\n.navigation-zoom .zoom-header {\r\n    display: flex;\r\n    justify-content: space-between;\r\n    align-items: center;\r\n}\r\n\r\n.navigation-zoom .zoom-data {\r\n    text-align: center;\r\n}\r\n\r\n.navigation-zoom #slider-range {\r\n    width: ");
            // The slider uses offset 79, which makes it nine pixels narrower than the zoom panel's
            // own width value.
            writer.Write(NavigationWidth(79));
            writer.Write("px;\r\n    margin-top: 12px;\r\n    height: 2px;\r\n}\r\n\r\n.navigation-zoom #sliderdata {\r\n    background: var(--global-cyan-50);\r\n    border-radius: 100px;\r\n    width: 30px;\r\n    color: var(--global-white-100);\r\n    font-weight: normal;\r\n    font-weight: 500;\r\n    font-size: 10px;\r\n    line-height: 100%;\r\n    margin-top: 12px;\r\n    padding: 3px 4px;\r\n}\r\n\r\n.navigation-zoom .ui-slider-range {\r\n    background: var(--global-cyan-60);\r\n}\r\n\r\n.navigation-zoom .ui-slider-handle {\r\n    background: var(--global-cyan-60);\r\n    border-radius: 100px;\r\n    height: 12px;\r\n    width: 12px;\r\n    top: -6px;\r\n}\r\n\r\n/* popup */\r\n\r\n.navigation-popup {\r\n    display: none;\r\n    left: -999px;\r\n    position: fixed;\r\n    border: 1px solid var(--global-neutral-30);\r\n    border-color: var(--border-soft);\r\n    background-color: var(--surface-raised);\r\n    padding: 16px;\r\n    z-index: 100;\r\n    border-radius: 6px;\r\n    box-shadow: 0px 4px 100px rgba(176, 178, 181, 0.25);\r\n    font-family: 'Inter';\r\n    font-style: normal;\r\n    font-size: 12px;\r\n    line-height: 100%;\r\n    font-feature-settings: 'salt' on;\r\n    max-height: 140px;\r\n    overflow-x: hidden;\r\n    overflow-y: auto;\r\n}\r\n\r\n.navigation-popup > a {\r\n    font-weight: 400;\r\n    color: var(--text-secondary);\r\n    text-decoration: none;\r\n    padding: 5px 8px;\r\n    width: 150px;\r\n    border-radius: 4px;\r\n    display: flex;\r\n    align-items: center;\r\n    word-wrap: break-word;\r\n    overflow: hidden;\r\n    text-overflow: ellipsis;\r\n}\r\n\r\n.navigation-popup > a .nav-text {\r\n    overflow: hidden;\r\n    text-overflow: ellipsis;\r\n}\r\n\r\n.navigation-popup > a img {\r\n    margin-right: 8px;\r\n}\r\n\r\n.navigation-popup > a:hover {\r\n    background: var(--surface-tooltip);\r\n    color: var(--text-inverse);\r\n    text-decoration: none;\r\n}\r\n");
        }
    }
}
