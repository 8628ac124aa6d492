/*
 * Serves the stylesheet for the new-ticket form, its upload progress bar, attachment labels,
 * selected-item lists and buttons, as a page whose only output is CSS. Setup follows the same
 * sequence as the navigation stylesheet: FrameworkInitialize sets UTF-8 output without view state,
 * Page_Load sends a text/css type with a seven-day expiry, and Render writes the text. The only
 * part computed per request is the path prefix placed in front of the delete icon's URL.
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
    /// Render does not call the base implementation, so only the CSS it writes reaches the
    /// response.
    /// </summary>
    public class css_newticket_css_aspx : System.Web.UI.Page
    {
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            // This page never posts back, so view state and event validation stay off.
            EnableEventValidation = false;
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The charset here must agree with the ResponseEncoding set in FrameworkInitialize.
            Response.AddHeader("Content-Type", "text/css; charset=utf-8");
            // Expires counts minutes, so 10080 gives seven days of client caching, and a changed
            // path prefix may not show until cached copies expire.
            Response.Expires = 10080;
        }

        /// <summary>
        /// The CSS is one literal split around a single dynamic value. The first piece ends inside
        /// url(" and the second begins with the rest of the image path, so the two halves must stay
        /// matched when either one is edited.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("\r\n\r\n#newticketfrm > table\r\n{\r\n    width: 922px;   \r\n    margin-left: 25px;\r\n    border-spacing:1em;\r\n}\r\n    \r\n#newtickettable2 td \r\n{\r\n    width: auto;   \r\n}\r\n    \r\n#newticketfrm table td  label \r\n{\r\n    font-weight: bold;\r\n    white-space: pre;\r\n}\r\n    \r\n.progress { position:relative; width:400px; border-radius: 3px;opacity: 1;height: 50px;}\r\n.waitmessage{ font-weight: bold;font-size: 21px;}\r\n.bar { position: absolute;bottom: 0px;background-color: #B4F5B4; width:0%; height:20px; border-radius: 3px;opacity: 1; }\r\n.barbg {position: absolute;bottom: 0px; background-color: #ffffff; width:100%; height:20px; border-radius: 3px;opacity: 1; }\r\n.percent {color: black ;position:absolute; display:inline-block; top:34px; left:48%;opacity: 1; }\r\n    \r\n#selectedclientassets li\r\n{\r\n    cursor: pointer;   \r\n}\r\n.delclientasset, .subscriberitem td:first-child a, #selectedccclients td:first-child a, .delclientasset, .delassigned\r\n{\r\n    background: url(\"");
            // The prefix is written immediately before images/delete.png. A prefix of /app/ gives
            // /app/images/delete.png, and an empty prefix leaves a path that resolves relative to
            // the stylesheet's own URL.
            writer.Write(LS.General.PathPrefix());
            // The delete rule hides each anchor's text with a -9999px indent and overflow hidden,
            // so only a 10 by 10 pixel clickable icon shows.
            writer.Write("images/delete.png\") no-repeat scroll 0 0 rgba(0, 0, 0, 0);\r\n    display: block;\r\n    height: 10px;\r\n    margin-left: 5px;\r\n    margin-right: 2px;\r\n    margin-top: 3px;\r\n    overflow: hidden;\r\n    text-indent: -9999px;\r\n    width: 10px;\r\n    float: left;\r\n}\r\n.customfield strong \r\n{\r\n    white-space: nowrap;   \r\n}\r\n    \r\n#newticketfrm \r\n{\r\n    margin-left: 39px;\r\n    min-width: 990px; \r\n    margin-top: 10px;\r\n    background-color: var(--surface-page);\r\n    float: left;\r\n}\r\n#hdcontent \r\n{\r\n    background-color: var(--surface-page);\r\n    margin-left: inherit;\r\n}\r\n#fastactionsbar \r\n{\r\n    display: none;\r\n}\r\n    \r\n.knop {\r\n    background: none repeat scroll 0 0 #0571A6;\r\n    border-color: #045A8B;\r\n    border-radius: 3px 3px 3px 3px;\r\n    border-style: solid;\r\n    border-width: 1px;\r\n    color: #FFFFFF !important;\r\n    cursor: pointer;\r\n    font-size: 12px;\r\n    line-height: 1.35;\r\n    overflow: visible;\r\n    padding: 0 4px;\r\n    vertical-align: top;\r\n    width: auto;\r\n    box-shadow: 1px 1px 3px rgb(116, 116, 116);\r\n    padding: 4px 13px;\r\n}\r\n    \r\n.MultiFile-wrap\r\n{\r\n    display: block;\r\n    width: 0px;\r\n    height: 0px;\r\n}\r\n#newticktext \r\n{\r\n    font-weight: bold; \r\n    height: 100%; \r\n    width: 45px; \r\n    font-size: 12px; \r\n    position: fixed; \r\n    left: 10px;\r\n    padding: 3px;\r\n    border-radius: 2px;\r\n}\r\n#newticktext .newtickchar \r\n{\r\n    float: left;\r\n    margin-left: 20px;\r\n}\r\n.MultiFile-label \r\n{\r\n    min-width: 300px;\r\n    margin-right: 15px;\r\n    margin-top: 5px;\r\n}\r\n.MultiFile-label span\r\n{\r\n    overflow: hidden;\r\n    text-overflow: ellipsis;\r\n    white-space: nowrap;\r\n    word-wrap: break-word;\r\n}\r\n#file_wrap_list \r\n{\r\n    margin-top: 5px;  \r\n    width: 340px;\r\n}\r\n\r\n#newtickettable2 tr tr td:nth-child(1)\r\n{\r\n    min-width: 80px;\r\n}\r\n\r\n#newticketfrm input[type='text']:focus, #newticketfrm textarea:focus, #newticketfrm input[type='text']:hover, #newticketfrm textarea:hover\r\n{\r\n    border: 1px solid #C7E2F1;\r\n    border-top: 1px solid #5794BF;  \r\n}\r\n\r\n    \r\n.nowrap {\r\n    white-space: nowrap;\r\n}\r\n    \r\n#ttype option {\r\n    padding-right: 30px;\r\n}\r\n    \r\n#ttype \r\n{\r\n    min-width: 300px;\r\n    width: 300px;\r\n}\r\n    \r\n#insertemplatespan a\r\n{\r\n    display: block;\r\n    float: left;\r\n    background: var(--surface-muted-neutral); \r\n    padding-top: 5px;\r\n\tcolor:black;\r\n}\r\n    \r\n#selectedccclients li \r\n{\r\n    cursor: pointer;   \r\n}\r\n    \r\n.newtickettable a {\r\n    color: #000000;\r\n}\r\n    \r\n.fixed {\r\n    position: fixed;\r\n    left:66px;\r\n    width: 919px; \r\n    z-index: 89;\r\n}\r\n    \r\n#ui-datepicker-div\r\n{\r\n    z-index : 100 !important;\r\n}\r\n\r\n#selectedsubscribers, #selectedccclients, #selectedclientassets \r\n{\r\n    max-height: 110px;\r\n    overflow-y: auto;\r\n}\r\n");
        }
    }
}
