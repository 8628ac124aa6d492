/*
 * Renders a printable, rearrangeable view of one helpdesk ticket as a full HTML page, written by
 * hand instead of through a control tree. FrameworkInitialize adds one HtmlForm and hooks
 * RenderPage to the page and RenderForm to the form. RenderPage writes the head, header and ticket
 * title. When hasaccess is true it renders the form, whose delegate RenderForm emits one fieldset
 * per section through helper methods that read rows from tables such as ticketdetails, user, notes
 * and files. The embedded jQuery script lets the reader drag fieldsets to reorder them or remove
 * them, and blocks link navigation inside the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ASP
{
    /// <summary>
    /// The page's output comes from the two render delegates set in FrameworkInitialize, and form1
    /// is the only control this class adds.
    /// </summary>
    public class helpdesk_printpreview_aspx : global::helpdesk_PrintPreview, IHttpHandler
    {
        /// <summary>
        /// Script files written into the head in this order, each with the web version appended as
        /// a query string. The jQuery core comes first because the jQuery plugins after it attach
        /// themselves to the jQuery object when they load.
        /// </summary>
        private static readonly string[] Scripts =
        {
            "js/jquery.min.js",
            "js/jquery.browser.min.js",
            "js/miletra.js.aspx",
            "js/jquery-ui.min.js",
            "js/jquery.dataTables.js",
            "js/jquery.form.min.js"
        };

        /// <summary>
        /// Inline styles for the print layout. The note classes (systemnote, publicnote,
        /// internalnote, outsidenote) and the notearrow variants match the class names RenderNote
        /// picks. The .sort and .removefieldset rules style the legend handles that OpenFieldset
        /// writes.
        /// </summary>
        private const string PageStyles = @"    <style type=""text/css"">
        fieldset { width: 660px; margin-left: 15px; margin-bottom: 15px; border: 1px solid #ccc; box-shadow: 1px 1px 6px #ddd; padding: 5px; }
        legend { background-color: #f0f5fa; border: 1px solid #ccc; margin-bottom: 10px; padding: 2px 2px 3px 2px; margin-left: 10px; box-shadow: 1px 1px 3px #eee; }
        .sort { cursor: move; }
        .removefieldset { cursor: pointer; }
        .paperclip { position: absolute; left: 22px; top: 27px; transform:rotate(23deg); -ms-transform:rotate(23deg); -webkit-transform:rotate(23deg); }
        #notesloadingdiv > div { position: relative; }
        #ticketdetails #ticketfiles a:link { text-decoration: none; color: #000000!important; }
        .noteheader { height: 25px; line-height: 25px; padding:5px 15px; margin: -1px -1px 0px -1px; }
        #notes .systemnote { background: url(""images/none"") repeat-x scroll 50% 50% #FFB7C6; border: 1px solid #E57272; border-radius: 5px; overflow: hidden; }
        #notes .systemnote .noteheader { border-bottom: solid 1px #EF8181; background-color: #F993A7; }
        #notes .publicnote { background-color: #ffffff; border: solid 1px #ccc; border-radius: 3px; overflow: hidden; }
        #notes .publicnote .noteheader { border-bottom: solid 1px #dfdfdf; background-color: #f7f7f7; }
        #notes .internalnote { background-color: #FFFFDD; border: solid 1px #E5E552; border-radius: 3px; overflow: hidden; }
        #notes .internalnote .noteheader { border-bottom: solid 1px #EAEA64; background-color: #F9F9AC; }
        #notes .outsidenote { background-color: #D7B3FA; border: solid 1px #C288FC; border-radius: 3px; overflow: hidden; }
        #notes .outsidenote .noteheader { border-bottom: solid 1px #C792FC; background-color: #D0A4FC; }
        #notesloadingdiv div table a.tryresendingnote { text-decoration: none; color: #0084b4; }
        #hdcontent .attach a { color: #000000; }
        tr td:first-child { white-space: nowrap; }
        #notes > div  a { color:#0563C1; text-decoration:underline; }
        #notes > div a:link { color:#0563C1; text-decoration:underline; }
        #notes > div a:visited { color:#0563C1; text-decoration:underline; }
        #notes > div table tbody td:nth-child(2) img { max-width: 560px; }
        legend span { font-weight: bold; font-size: 16px; margin-right: 30px; }
        #noteswrap #notes .notetext, fieldset table td { max-width: 570px; }
        #notes a, fieldset table a { white-space: normal; word-wrap: break-word; }
        .notearrow { position: absolute; left: 40px; top: 10px; width: 0; height: 0; border-top: 8px solid transparent; border-bottom: 8px solid transparent; border-right:10px solid #ccc; }
        .notearrow2 { position: absolute; left: 41px; top: 12px; width: 0; height: 0; border-top: 6px solid transparent; border-bottom: 6px solid transparent; border-right: 9px solid #f7f7f7; }
        .notearrowoutside { border-right-color: #c288fc; }
        .notearrow2outside { border-right-color: #d0a4fc; }
        .notearrowsystem { border-right-color: #e57272; }
        .notearrow2system { border-right-color: #f993a7; }
        .notearrowinternal { border-right-color: #E5E552; }
        .notearrow2internal { border-right-color: #f9f9ac; }
        *, #description table tr td { word-wrap: break-word; white-space: normal; }
        #description * { max-width: 550px; }
        .taskdot { float: left; position: absolute; top: 3px; font-size: 6px; width: 8px; height: 8px; border-radius: 5px; }
        fieldset { background-color: white; }
        .notedatasplitter { width: 927px; border: 0; height: 1px; background-image: linear-gradient(left, rgba(0,60,180,0.05), rgba(0,60,180,0.15), rgba(0,60,180,0.15)); float: left; margin-left: 10px; }
        .attach a:link { text-decoration: none !important; color: #000000 !important; }
    </style>
";

        /// <summary>
        /// Opens the document-ready handler and makes the fieldsets of each form sortable by
        /// dragging their .sort handle. The handler is left open so RenderPage can write the
        /// extra-info snippet inside it, and the first line of ScriptEnd closes it. Writing one of
        /// the two without the other leaves the script unbalanced. The start callback gives the
        /// drag helper and the placeholder the dragged item's height, so the gap matches the
        /// fieldset being moved.
        /// </summary>
        private const string ScriptStart = @"    <script type=""text/javascript"">
        $(document).ready(function () {
            $('form').sortable({
                connectWith: 'form',
                tolerance: 'pointer',
                items: ""fieldset"",
                opacity: 0.6,
                revert: true,
                cursor: 'move',
                handle: '.sort',
                forcePlaceholderSize: true,
                placeholder: 'ui-state-highlight',
                start: function (e, ui) {
                    ui.helper.height(ui.item.height());
                    ui.placeholder.height(ui.item.height());
                }
            });
";

        /// <summary>
        /// Closes the ready handler and adds handlers delegated from document, so they cover every
        /// fieldset whenever it appears. Hovering a fieldset shows its move and close handles, and
        /// leaving it hides them again. Clicking a close handle removes its fieldset: the image's
        /// parent is the legend, and the legend's parent is the fieldset. Clicks on links inside
        /// the form have their default action prevented, so the preview can be rearranged without
        /// navigating away.
        /// </summary>
        private const string ScriptEnd = @"        });
        $(document).on('mouseover', 'fieldset', function () {
            $(this).find('.removefieldset').css('visibility', 'visible');
            $(this).find('.sort').css('visibility', 'visible');
        });
        $(document).on('mouseout', 'fieldset', function () {
            $(this).find('.removefieldset').css('visibility', 'hidden');
            $(this).find('.sort').css('visibility', 'hidden');
        });
        $(document).on('click', '.removefieldset', function () {
            $(this).parent().parent().remove();
        });
        $(document).on('click', 'form a', function (e) {
            e.preventDefault();
        });
    </script>
";

        protected override void FrameworkInitialize()
        {
            // Calling base first means the assignments that follow take effect over anything it
            // sets.
            base.FrameworkInitialize();
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
            InitializeCulture();
            // form1 is later rendered by RenderPage as container.Controls[0]. Because its render
            // delegate is RenderForm, the form tag wraps everything RenderForm writes, which the
            // $('form') selector of the sortable script depends on.
            form1 = new HtmlForm();
            form1.ID = "form1";
            form1.SetRenderMethodDelegate(RenderForm);
            ((IParserAccessor)this).AddParsedSubObject(form1);
            // Replaces the page's normal child rendering with RenderPage, so the whole document,
            // doctype and head included, comes from that method.
            SetRenderMethodDelegate(RenderPage);
            // Turns on request validation, so later reads of the form, query string and cookie
            // collections are checked for markup.
            Request.ValidateInput();
        }

        /// <summary>
        /// Every label and the source name pass through here with the Html encoding option. Callers
        /// write the result straight into markup, including as the title given to OpenFieldset.
        /// </summary>
        private static string Translate(string text)
        {
            return LS.Tr.Do(text, LS.Tr.TranslationEncoding.Html);
        }

        /// <summary>
        /// Appends a 24-hour time to the current user's date format, so a format of yyyy-MM-dd
        /// becomes yyyy-MM-dd HH:mm. The cast throws when value is not a DateTime, for example
        /// DBNull. RenderEvents and RenderNote catch that and leave the date blank, while
        /// RenderTicketInfo lets it propagate.
        /// </summary>
        private static string FormatDate(object value)
        {
            return ((DateTime)value).ToString(LS.User.Current().DateFormat + " HH:mm");
        }

        /// <summary>
        /// Writes the whole document around the form: the head with styles and scripts, a corner
        /// badge with the ticket number, the logo/name header link, and then either the ticket
        /// title plus the rendered form or an access-denied message, depending on hasaccess.
        /// </summary>
        private void RenderPage(HtmlTextWriter w, Control container)
        {
            string prefix = LS.General.PathPrefix();
            // The encoded web version is appended as a query string to the stylesheet and to each
            // script URL, so those URLs change whenever the version changes.
            string version = HttpUtility.HtmlEncode(LS.General.GetWebversion(false));
            // ticketdetails and hdheader must each hold at least one row. Only row 0 of each is
            // read, and an empty table throws here before this method writes anything.
            DataRow ticket = ticketdetails.Rows[0];
            DataRow header = hdheader.Rows[0];

            w.Write("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html>\r\n<head>\r\n    <title></title>\r\n");
            w.Write("    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\r\n");
            w.Write("    <link rel=\"shortcut icon\" href=\"" + prefix + "favicon.ico\" type=\"image/x-icon\" />\r\n");
            w.Write("    <link rel=\"stylesheet\" type=\"text/css\" href=\"" + prefix + "css/style.aspx?" + version + "\" />\r\n");
            w.Write("    <link rel=\"stylesheet\" type=\"text/css\" href=\"" + prefix + "css/miletra/jquery-ui-1.14.1.custom.css\" />\r\n");
            foreach (string script in Scripts)
            {
                w.Write("    <script src=\"" + prefix + script + "?" + version + "\" type=\"text/javascript\"></script>\r\n");
            }
            // Exposes the current user's date format to client scripts as window.dateFormat,
            // HTML-encoded before it is placed in the string literal.
            w.Write("    <script type=\"text/javascript\">\r\n        window.dateFormat = \"" + HttpUtility.HtmlEncode(LS.User.Current().DateFormat) + "\";\r\n    </script>\r\n");
            w.Write(PageStyles);
            w.Write(ScriptStart);
            // Only an agent with a custompage.aspx session entry gets extra content, loaded from
            // the custom page with the ticket's username, email and id. After loading, the script
            // strips script, noscript and style elements from a clone and trims its text. If
            // nothing is left, the Extra info fieldset (the div's parent) is removed. In every
            // other case that fieldset is removed as soon as the page is ready. The snippet sits
            // between ScriptStart and ScriptEnd, so it runs inside the ready handler after
            // #extraUserData exists.
            if (LS.User.Current().IsAgent() && Session["custompage.aspx"] != null)
            {
                w.Write("            $('#extraUserData').load('" + prefix + "helpdesk/CustomPages/CustomPage.aspx?username=");
                w.Write(HttpUtility.UrlEncode(ticket["fromusername"].ToString()));
                w.Write("&email=" + HttpUtility.UrlEncode(ticket["fromemail"].ToString()));
                w.Write("&tid=" + ticket["ticketid"] + "', function() {\r\n");
                w.Write("                var extrainfoclone = $('#extraUserData').clone();\r\n");
                w.Write("                extrainfoclone = $.trim(extrainfoclone.find('script,noscript,style').remove().end().text());\r\n");
                w.Write("                if(extrainfoclone === '') $('#extraUserData').parent().remove();\r\n");
                w.Write("            });\r\n");
            }
            else
            {
                w.Write("            $('#extraUserData').parent().remove();\r\n");
            }
            w.Write(ScriptEnd);
            w.Write("</head>\r\n<body>\r\n");
            // Badge fixed in the top-right corner, showing the ticket number.
            w.Write("    <div style=\"position: absolute; top: 5px; right: 5px; font-size: 20px; background-color: #f0f5fa; border-radius: 3px; padding: 3px; box-shadow: 1px 1px 6px #ddd; border: 1px solid #ccc;\"><b>#");
            w.Write(HttpUtility.HtmlEncode(ticket["ticketid"]) + "</b></div>\r\n");
            w.Write("    <div style=\"height: 71px;\">\r\n        <a id=\"hdlogo\" href=\"" + prefix + "helpdesk/Default.aspx\">\r\n");

            // How the header resolves: customheader false draws the default logo and no name.
            // customheader true with a non-empty hdlogo draws the custom logo, plus the name when
            // showname is true. customheader true with an empty hdlogo draws the default logo when
            // showname is false, and only the name when showname is true.
            bool customHeader = (bool)header["customheader"];
            bool showName = (bool)header["showname"];
            if (hdlogo != "" && customHeader)
            {
                w.Write("            <img style=\"float: left; max-height: 70px; padding-left: 3px; padding-top: 3px;\" src=\"" + prefix + "helpdesk/logo/" + HttpUtility.HtmlEncode(hdlogo) + "\" alt=\"\"/>\r\n");
            }
            else if (!customHeader || !showName)
            {
                w.Write("            <img style=\"float: left; max-height: 70px; padding-left: 3px; padding-top: 3px;\" src=\"" + prefix + "images/logo_orange.png\" alt=\"\"/>\r\n");
            }
            if (showName && customHeader)
            {
                // The font and the name both come from hdheader and are HTML-encoded into the
                // style attribute and the text.
                w.Write("            <span style=\"font-family: " + HttpUtility.HtmlEncode(header["font"]) + "; text-decoration: none; float: left; font-size: 24px; color: #000000; margin-left: 10px; margin-top: 20px;\">");
                w.Write(HttpUtility.HtmlEncode(header["name"]) + "</span>\r\n");
            }
            w.Write("        </a>\r\n    </div>\r\n    <br/>\r\n");

            // When hasaccess is false, neither the title nor the form is rendered, so RenderForm
            // and all the section methods never run.
            if (hasaccess)
            {
                w.Write("    <h2 style=\"font-size: 16px; margin:0px 0px 25px 15px; padding: 5px 0px 5px 15px; background-color: #f0f5fa; width: 655px; border-radius: 3px; font-weight: bold; box-shadow: 1px 1px 6px #ddd; border: 1px solid #ccc;\"><span style=\"font-size: 20px;\">#");
                w.Write(ticket["ticketid"] + "&nbsp;</span><span>" + HttpUtility.HtmlEncode(ticket["subject"]) + "</span></h2>\r\n");
                // Rendering this child invokes form1's delegate, RenderForm, inside the form tag.
                // This relies on form1 being the first child of the page, as added in
                // FrameworkInitialize.
                container.Controls[0].RenderControl(w);
                w.Write("\r\n");
            }
            else
            {
                w.Write("    <p style=\"color: #ff2222; margin-left: 15px;\">Access denied!</p>\r\n");
            }
            // The clearing break and the closing body and html tags are written after both the
            // access and the denied branch.
            w.Write("<br class=\"clear\"/>\r\n</body>\r\n</html>\r\n");
        }

        /// <summary>
        /// Emits the sections in their starting order. User info, Extra info and Ticket info are
        /// always written, while Assets, Events and Notes appear only when their tables have rows.
        /// The reader can reorder or remove the sections afterwards in the browser.
        /// </summary>
        private void RenderForm(HtmlTextWriter w, Control container)
        {
            RenderUserInfo(w);
            OpenFieldset(w, 12, "user-info24.png", Translate("Extra info"));
            // The extra-info div starts empty. The script from RenderPage either fills it or
            // removes its parent, so the div must stay a direct child of this fieldset.
            w.Write("<div id=\"extraUserData\" style=\"float: left; width: 240px; padding: 5px;\"></div>\r\n</fieldset>\r\n");
            RenderTicketInfo(w);
            if (assets.Rows.Count > 0)
            {
                RenderAssets(w);
            }
            if (schedule.Rows.Count > 0)
            {
                RenderEvents(w);
            }
            if (notes.Rows.Count > 0)
            {
                RenderNotes(w);
            }
        }

        /// <summary>
        /// Writes an opening fieldset and its legend: move and close handles at handleSize pixels,
        /// followed by a 24-pixel icon and the title. The fieldset is left open, so every caller
        /// must write the closing fieldset tag after its content. Both handles start hidden, and
        /// ScriptEnd shows them on hover, finding them by their sort and removefieldset classes.
        /// </summary>
        private static void OpenFieldset(HtmlTextWriter w, int handleSize, string icon, string title)
        {
            string prefix = LS.General.PathPrefix();
            w.Write("\r\n<fieldset>\r\n    <legend>\r\n");
            w.Write("        <img class=\"sort\" style=\"visibility: hidden; margin-right: 2px;\" width=\"" + handleSize + "\" height=\"" + handleSize + "\" alt=\"\" src=\"" + prefix + "images/move.png\">\r\n");
            w.Write("        <img class=\"removefieldset\" style=\"visibility: hidden; margin-right: 2px;\" width=\"" + handleSize + "\" height=\"" + handleSize + "\" alt=\"\" src=\"" + prefix + "images/closesmall.png\">\r\n");
            // title is written with no further encoding here. Every caller passes the output of
            // Translate.
            w.Write("        <span><img width=\"24\" height=\"24\" alt=\"\" src=\"" + prefix + "images/" + icon + "\" align=\"absbottom\">&nbsp;" + title + "</span>\r\n");
            w.Write("    </legend>\r\n");
        }

        /// <summary>
        /// Builds the User info fieldset from row 0 of user: the requester, ticket-count rows, an
        /// info row, then each cc user. RenderPerson leaves its table open, so the extra rows
        /// written here land in the requester's table. Each person's table is then closed with an
        /// explicit table end tag.
        /// </summary>
        private void RenderUserInfo(HtmlTextWriter w)
        {
            DataRow requester = user.Rows[0];
            OpenFieldset(w, 12, "usersbig.png", Translate("User info"));
            RenderPerson(w, requester, 32, true);

            // Ticket history rows appear only when nroftickets is above 1. firstticket and
            // lastticket use the same date-and-time format as FormatDate.
            if (nroftickets > 1)
            {
                w.Write("<tr><td align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><b># " + Translate("tickets") + ":</b>&nbsp;</td><td>" + nroftickets + "</td></tr>\r\n");
                w.Write("<tr><td align=\"right\" valign=\"top\"><b>" + Translate("First") + ":</b>&nbsp;</td><td>" + firstticket.ToString(LS.User.Current().DateFormat + " HH:mm") + "</td></tr>\r\n");
                w.Write("<tr><td align=\"right\" valign=\"top\"><b>" + Translate("Last") + ":</b>&nbsp;</td><td>" + lastticket.ToString(LS.User.Current().DateFormat + " HH:mm") + "</td></tr>\r\n");
            }
            if (requester["info"].ToString() != "")
            {
                w.Write("<tr><td width=\"16\" align=\"right\" valign=\"top\" style=\"color: var(--text-info);\"><b>" + Translate("Info") + ":</b>&nbsp;</td>");
                // The info text is HTML-encoded and wrapped in a 100-pixel div that breaks long
                // words.
                w.Write("<td><div style=\"width: 100px; word-wrap: break-word; color: var(--text-info);\">" + HttpUtility.HtmlEncode(requester["info"]) + "</div></td></tr>\r\n");
            }
            w.Write("</table>\r\n");

            // Each cc user gets a separator line and a 30-pixel avatar instead of 32, and no
            // department is shown. An empty ccusers table adds nothing.
            foreach (DataRow ccUser in ccusers.Rows)
            {
                w.Write("<hr style=\"color: #fff; float: left; width: 100%; border-color: #fff; opacity: 0.35;\"/>\r\n");
                RenderPerson(w, ccUser, 30, false);
                w.Write("</table>\r\n");
            }
            w.Write("</fieldset>\r\n");
        }

        /// <summary>
        /// Builds a thumbnail.aspx URL in one of two forms. When both username and userdomain are
        /// non-empty, user carries the username and a domain parameter follows. Otherwise user
        /// carries the display name and the row's userid goes in uid. Both forms add size and name,
        /// and the text returned by GetUserImageVersion is appended directly at the end of the
        /// query string.
        /// </summary>
        private static void RenderAvatar(HtmlTextWriter w, DataRow person, int size)
        {
            w.Write("<img src=\"" + LS.General.PathPrefix() + "thumbnail.aspx?user=");
            if (person["username"].ToString() != "" && person["userdomain"].ToString() != "")
            {
                w.Write(HttpUtility.UrlEncode(person["username"].ToString()));
                w.Write("&domain=" + HttpUtility.UrlEncode(person["userdomain"].ToString()));
                w.Write("&size=" + size + "&name=" + HttpUtility.UrlEncode(person["name"].ToString()));
                w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", person["userdomain"].ToString(), person["username"].ToString()));
            }
            else
            {
                w.Write(HttpUtility.UrlEncode(person["name"].ToString()));
                w.Write("&size=" + size + "&uid=" + HttpUtility.HtmlEncode(person["userid"]));
                w.Write("&name=" + HttpUtility.UrlEncode(person["name"].ToString()));
                w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(person["userid"].ToString(), "", ""));
            }
            w.Write("\" alt=\"\" width=\"" + size + "\" height=\"" + size + "\" style=\"float: left;\" class=\"avatar\"/>\r\n");
        }

        /// <summary>
        /// Writes the person's avatar and name block, then opens a table and adds the
        /// address/company and phone rows. The table is left open for the caller to append rows and
        /// close. requester switches the outer div margins, the department suffix and the phone
        /// cell layout.
        /// </summary>
        private static void RenderPerson(HtmlTextWriter w, DataRow person, int avatarSize, bool requester)
        {
            string email = person["email"].ToString();
            w.Write(requester
                ? "<div style=\"width: 100%; float: left;\">\r\n"
                : "<div style=\"width: 100%; float: left; margin-top: 10px; position: relative;\">\r\n");
            RenderAvatar(w, person, avatarSize);
            w.Write("<span style=\"float: left; padding-left: 5px; white-space: nowrap;\" title=\"");
            // The tooltip is the name, a space and the email in angle brackets, encoded as one
            // string. For name N and email E it reads N <E>, and with no email it is N followed by
            // a single space.
            w.Write(HttpUtility.HtmlEncode(person["name"] + " " + (email == "" ? "" : "<" + email + ">")));
            w.Write("\">\r\n<b>" + HttpUtility.HtmlEncode(person["name"]) + "</b>\r\n");
            if (email != "")
            {
                w.Write("<br/>&lt;" + HttpUtility.HtmlEncode(person["email"]) + "&gt;\r\n");
            }
            w.Write("</span>\r\n</div>\r\n<table style=\"margin-top: 5px; float: left;\">\r\n");

            // The address row appears when either address or company is non-empty. With only a
            // company, the cell holds the bold company, a line break and an empty address. The
            // department is appended only for the requester.
            if (person["address"].ToString() != "" || person["company"].ToString() != "")
            {
                w.Write("<tr><td colspan=\"2\" valign=\"top\"> ");
                if (person["company"].ToString() != "")
                {
                    w.Write("<b>" + HttpUtility.HtmlEncode(person["company"]));
                    if (requester && person["department"].ToString() != "")
                    {
                        w.Write(" - " + HttpUtility.HtmlEncode(person["department"]));
                    }
                    w.Write("</b><br />");
                }
                w.Write(HttpUtility.HtmlEncode(person["address"]) + "</td></tr>\r\n");
            }
            RenderPhoneRow(w, person["telephone"], "tel2.gif", 18, 15, requester);
            RenderPhoneRow(w, person["mobile"], "mobile-phone.png", 16, 16, requester);
        }

        /// <summary>
        /// Writes nothing for an empty number, so a missing phone adds no row. For the requester,
        /// the icon cell is right-aligned and the image gets horizontal spacing, while cc users get
        /// neither. The callers pass 18x15 for the landline icon and 16x16 for the mobile icon.
        /// </summary>
        private static void RenderPhoneRow(HtmlTextWriter w, object number, string icon, int width, int height, bool requester)
        {
            if (number.ToString() == "")
            {
                return;
            }
            w.Write("<tr><td width=\"16\"" + (requester ? " align=\"right\"" : "") + " valign=\"top\">");
            w.Write("<img src=\"" + LS.General.PathPrefix() + "images/" + icon + "\" width=\"" + width + "\" height=\"" + height + "\"" + (requester ? " hspace=\"4\"" : "") + " /></td>");
            w.Write("<td>" + HttpUtility.HtmlEncode(number) + "</td></tr>\r\n");
        }

        /// <summary>
        /// Writes the Ticket info fieldset as a single table. State, type and team text come from
        /// CacheController lookups by the ids in the ticket row, while the team color comes from
        /// the row itself.
        /// </summary>
        private void RenderTicketInfo(HtmlTextWriter w)
        {
            string prefix = LS.General.PathPrefix();
            DataRow ticket = ticketdetails.Rows[0];
            string stateId = ticket["ticketstateid"].ToString();
            string typeId = ticket["tickettypeid"].ToString();

            OpenFieldset(w, 12, "starnew.png", Translate("Ticket info"));
            w.Write("<table width=\"100%\">\r\n");
            w.Write("<tr><td valign=\"top\"><b>" + Translate("Subject") + ":</b></td>");
            w.Write("<td><div style=\"width: 100%; white-space: wrap; word-break: break-word;\">" + HttpUtility.HtmlEncode(ticket["subject"]) + "</div></td></tr>\r\n");

            w.Write("<tr><td><b>" + Translate("Creation date") + ":</b></td><td>");
            w.Write(HttpUtility.HtmlEncode(FormatDate(ticket["date"])) + "&nbsp;");
            // agentinitiated is parsed from its string form. bool.Parse accepts only True or False
            // (any letter case, surrounding whitespace ignored) and throws on anything else,
            // including the empty string produced by DBNull.
            w.Write(bool.Parse(ticket["agentinitiated"].ToString()) ? "(" + Translate("agent initiated") + ")" : "");
            w.Write("</td></tr>\r\n");

            // Only the first lastupdater row is shown, and with no rows the line is left out.
            if (lastupdater.Rows.Count > 0)
            {
                w.Write("<tr><td><b>" + Translate("Last updated") + ":</b></td><td>");
                w.Write(HttpUtility.HtmlEncode(FormatDate(lastupdater.Rows[0]["date"])));
                w.Write("&nbsp;<b>" + Translate("by") + "</b>&nbsp;" + HttpUtility.HtmlEncode(lastupdater.Rows[0]["name"]) + "</td></tr>\r\n");
            }

            w.Write("<tr><td><b>" + Translate("Source") + ":</b></td>");
            w.Write("<td><img src=\"" + prefix + "images/" + HttpUtility.HtmlEncode(ticket["sourceicon"]) + "\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            w.Write(Translate(ticket["sourcename"].ToString()) + "</td></tr>\r\n");

            w.Write("<tr><td><b>" + Translate("State") + ":</b></td>");
            w.Write("<td><span class=\"Cstate\" style=\"border-radius: 6px; padding: 2px 5px; float: left; background-color: ");
            // The cached state color becomes the badge background and the cached state name its
            // text, both looked up with the same state id.
            w.Write(HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketState, LS.Enums.TranslationAttribute.Color, stateId, null)));
            w.Write("; font-weight: bold; color: white; box-shadow: 2px 2px 6px #bbb; margin: 0px 6px 6px 0px;\">");
            w.Write(HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketState, LS.Enums.TranslationAttribute.Name, stateId, null)));
            w.Write("</span></td></tr>\r\n");

            w.Write("<tr><td><b>" + Translate("Agent") + ":</b></td><td>");
            // A ticket with no agent name shows a red Unassigned label. When a name exists, the
            // email is written next to it in encoded angle brackets, even when the email is empty.
            if (ticket["agentname"].ToString() != "")
            {
                w.Write("<span>" + HttpUtility.HtmlEncode(ticket["agentname"]) + "</span>\r\n");
                w.Write("<span>&lt;" + HttpUtility.HtmlEncode(ticket["agentemail"]) + "&gt;</span>");
            }
            else
            {
                w.Write("<span class=\"rred\">" + Translate("Unassigned") + "</span>");
            }
            w.Write("</td></tr>\r\n");

            w.Write("<tr><td><b>" + LS.Strings.UCaseFirst(Translate("Ticket type")) + ":</b></td><td>\r\n");
            w.Write("<img alt=\"\" src=\"" + prefix + "helpdesk/icons/");
            // The cached type icon name goes into the image path as returned, while the type name
            // below is HTML-encoded.
            w.Write(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Icon, typeId, null));
            w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/>\r\n<span style=\"font-weight: bold;\" class=\"Ctype\">");
            w.Write(HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Name, typeId, null)));
            w.Write("</span></td></tr>\r\n");

            w.Write("<tr><td><b>" + Translate("Team") + ":</b></td><td>\r\n");
            w.Write("<img align=\"absbottom\" src=\"" + prefix + "images/group.png\" width=\"16\" height=\"16\" />\r\n");
            w.Write("<span class=\"Cteam\" style=\"color: " + HttpUtility.HtmlEncode(ticket["teamcolor"]) + ";\">");
            w.Write(HttpUtility.HtmlEncode(LS.Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Team, LS.Enums.TranslationAttribute.Name, ticket["teamid"].ToString(), null)));
            w.Write("</span></td></tr>\r\n");

            // The Attachments row appears whenever files has any row, but rows flagged deleted are
            // skipped. A table holding only deleted files therefore shows the label with an empty
            // list. Each ticket file passes its own noteid column as the note id.
            if (files.Rows.Count > 0)
            {
                w.Write("<tr><td valign=\"top\"><b>" + Translate("Attachments") + ":</b></td><td>");
                w.Write("<div style=\"width: 100%; float: left;max-width: 1200px; \"><div id=\"contfiles\"><div id=\"ticketfiles\">\r\n");
                foreach (DataRow file in files.Rows)
                {
                    if (!Convert.ToBoolean(file["deleted"]))
                    {
                        RenderAttachment(w, file, file["noteid"], true);
                    }
                }
                w.Write("</div></div></div></td></tr>\r\n");
            }
            if (customfields.Rows.Count != 0)
            {
                // Custom fields are produced for this ticket id and type id. Both columns are
                // unboxed as int, which throws if a cell holds another type.
                Response.Write(LS.WS.HelpdeskActions.RenderTicketCustomFields((int)ticket["ticketid"], (int)ticket["tickettypeid"], false));
            }

            // The description is inserted as stored, so its HTML formatting is kept. PageStyles
            // caps the width of every element inside #description at 550 pixels.
            w.Write(" \r\n<tr><td valign=\"top\"><b>" + Translate("Description") + ":</b></td><td>");
            w.Write("<div style=\"word-wrap: normal;\" id=\"description\">\r\n");
            w.Write(ticket["description"].ToString());
            w.Write("\r\n</div></td></tr>\r\n</table>\r\n</fieldset>\r\n");
        }

        /// <summary>
        /// Writes one link to HelpdeskActions.aspx carrying the file uid and the given note id.
        /// ticketFile adds data-hash and data-fid attributes. When GetIcon returns picture.png for
        /// the filename, the link gets rel=lightbox. The visible name is passed through Shorten
        /// with 50 and 4, while the icon name is HTML-encoded into the image path.
        /// </summary>
        private static void RenderAttachment(HtmlTextWriter w, DataRow file, object noteId, bool ticketFile)
        {
            string prefix = LS.General.PathPrefix();
            string icon = LS.General.GetIcon(file["filename"].ToString());
            w.Write("<div class=\"attach\"" + (ticketFile ? " data-hash=\"" + file["bithash"] + "\"" : "") + ">\r\n");
            w.Write("<a " + (ticketFile ? "data-fid=\"" + file["fileid"] + "\" " : "") + "href=\"" + prefix + "helpdesk/HelpdeskActions.aspx?action=getattachement&fileuid=");
            w.Write(HttpUtility.HtmlEncode(file["uid"]) + "&nid=" + noteId + "\" ");
            if (icon == "picture.png")
            {
                w.Write("rel=\"lightbox\"");
            }
            w.Write(">\r\n<img align=\"absbottom\" src=\"" + prefix + "images/" + HttpUtility.HtmlEncode(icon) + "\" alt=\"\" width=\"16\" height=\"16\" /> ");
            w.Write(HttpUtility.HtmlEncode(LS.Strings.Shorten(file["filename"].ToString(), 50, 4)));
            w.Write("</a>\r\n</div>\r\n");
        }

        /// <summary>
        /// Lists each asset as a 10-pixel type icon next to its encoded name, one table row per
        /// asset.
        /// </summary>
        private void RenderAssets(HtmlTextWriter w)
        {
            string prefix = LS.General.PathPrefix();
            OpenFieldset(w, 10, "block48.png", Translate("Assets"));
            w.Write("<table>\r\n");
            foreach (DataRow asset in assets.Rows)
            {
                w.Write("<tr><td align=\"left\" valign=\"top\"><img src=\"" + prefix + "images/" + HttpUtility.HtmlEncode(asset["AssetTypeIcon10"]) + "\" width=\"10\" height=\"10\" hspace=\"3\" vspace=\"2\" /></td>");
                w.Write("<td align=\"left\" valign=\"top\">" + HttpUtility.HtmlEncode(asset["AssetName"]) + "</td></tr>\r\n");
            }
            w.Write("</table>\r\n</fieldset>\r\n");
        }

        /// <summary>
        /// Writes one table row per schedule entry: a colored dot, the formatted date, the entry's
        /// agents in parentheses, and the bold title followed by the grey description.
        /// </summary>
        private void RenderEvents(HtmlTextWriter w)
        {
            OpenFieldset(w, 10, "calendar24.png", Translate("Events"));
            w.Write("<table cellspacing=\"2\">\r\n");
            foreach (DataRow scheduleRow in schedule.Rows)
            {
                // The encoded entry color is used for both the dot's background and its text
                // color.
                string color = HttpUtility.HtmlEncode(scheduleRow["color"]);
                w.Write("<tr><td align=\"left\" valign=\"top\"><div style=\"position: relative; width: 12px;\">");
                w.Write("<span class=\"taskdot\" style=\"background-color: " + color + "; color:  " + color + ";\"></span></div></td>");
                w.Write("<td align=\"left\" valign=\"top\"><div style=\"width: 100px;\">");
                // If the date cell is not a DateTime, FormatDate throws. The empty catch leaves
                // the date div blank and the rest of the row is still written.
                try
                {
                    w.Write(HttpUtility.HtmlEncode(FormatDate(scheduleRow["date"])));
                }
                catch
                {
                }
                w.Write("</div></td><td valign=\"top\"><span style=\"\">\r\n");
                // Agents are matched to this entry by scheduleid, scanning the whole agents table
                // once per entry, and both columns are unboxed as int. Names are joined with a
                // bare comma, so agents A and B give (A,B), and an entry with no agents gives ().
                List<string> agentNames = agents.AsEnumerable()
                    .Where(row => (int)row["scheduleid"] == (int)scheduleRow["scheduleid"])
                    .Select(row => row.Field<string>("agentname"))
                    .ToList();
                w.Write("(" + HttpUtility.HtmlEncode(string.Join(",", agentNames)) + ")\r\n</span></td>");
                w.Write("<td valign=\"top\"><span style=\"font-weight: bold;\">" + HttpUtility.HtmlEncode(scheduleRow["title"]) + "</span>&nbsp;:&nbsp;");
                w.Write("<span style=\"color: grey;\">" + HttpUtility.HtmlEncode(scheduleRow["description"]) + "</span></td></tr>\r\n");
            }
            w.Write("</table>\r\n</fieldset>\r\n");
        }

        /// <summary>
        /// Decides whether internal notes are shown. A non-agent sees them only when the
        /// showagentnotes setting parses as true. An agent sees them when that setting is true or
        /// when assigned to the ticket. Failing those, the agent sees them when subscribed to the
        /// ticket, when holding SeeAllTickets, or when belonging to the ticket's team, checked in
        /// that order.
        /// </summary>
        private bool CanSeeInternalNotes()
        {
            bool showAgentNotes = false;
            // TryParse leaves showAgentNotes false when the setting is empty or not a boolean.
            bool.TryParse(hdSettings["showagentnotes"].ToString(), out showAgentNotes);
            var current = LS.User.Current();
            if (!current.IsAgent())
            {
                return showAgentNotes;
            }
            DataRow ticket = ticketdetails.Rows[0];
            if (showAgentNotes || current.AgentId.ToString() == ticket["agentid"].ToString())
            {
                return true;
            }
            // The || operators short-circuit, so the team query runs only when the subscription
            // query returns no row and the SeeAllTickets check fails. Each query counts as a match
            // when it returns any row at all.
            return LS.DB.ExecuteDataset("SELECT subscriberid FROM htblticketsubscribers WHERE agentid = @agentId AND ticketid = @ticketId",
                       new IDbDataParameter[] { LS.DB.NewDBParameter("@agentId", current.AgentId), LS.DB.NewDBParameter("@ticketId", ticket["ticketid"]) }).Rows.Count > 0
                   || current.IsInRole(LS.Enums.Permission.SeeAllTickets)
                   || LS.DB.ExecuteDataset("SELECT webroleid FROM htblagentteam WHERE agentid = @agentId AND teamid = @teamId",
                       new IDbDataParameter[] { LS.DB.NewDBParameter("@agentId", current.AgentId), LS.DB.NewDBParameter("@teamId", ticket["teamid"]) }).Rows.Count > 0;
        }

        /// <summary>
        /// Writes the Notes fieldset and its nested wrappers, with the notes in table order and
        /// filtered by type.
        /// </summary>
        private void RenderNotes(HtmlTextWriter w)
        {
            OpenFieldset(w, 10, "notes32.png", Translate("Notes"));
            w.Write("<div id=\"noteswrap\" style=\"width: 659px;float:left;background-color:#ffffff; padding-top: 5px;\">\r\n");
            w.Write("<div id=\"notes\" style=\"width: 100%; float: left; margin-bottom: 5px;\">\r\n");
            w.Write("<div id=\"notesloadingdiv\" style=\"width: 100%;\">\r\n");

            // Permission is computed once before the loop, so its queries run at most once per
            // render, however many notes there are.
            bool showInternal = CanSeeInternalNotes();
            foreach (DataRow note in notes.Rows)
            {
                // notetype 2 is rendered as an internal note when permission allows it or when the
                // current user wrote the note. notetype 1 is always rendered as a public note. Any
                // other value is skipped.
                int noteType = (int)note["notetype"];
                if (noteType == 2)
                {
                    if (showInternal || note["userid"].ToString() == LS.User.Current().UserId.ToString())
                    {
                        RenderNote(w, note, true);
                    }
                }
                else if (noteType == 1)
                {
                    RenderNote(w, note, false);
                }
            }
            w.Write("</div>\r\n</div>\r\n</div>\r\n</fieldset>\r\n");
        }

        /// <summary>
        /// Writes one note as a two-cell table: an avatar cell with a speech arrow and an optional
        /// paperclip, and a body cell holding the header, the text and the attachment links.
        /// </summary>
        private static void RenderNote(HtmlTextWriter w, DataRow note, bool internalNote)
        {
            string prefix = LS.General.PathPrefix();
            // The files cell holds a nested DataTable of this note's attachments, and the cast
            // throws if it holds anything else.
            DataTable noteFiles = (DataTable)note["files"];
            // systemNote is true when userid is -1. outsideNote is true only for a public note
            // whose dtype is -2, so an internal note is never treated as outside.
            bool systemNote = note["userid"].ToString() == "-1";
            bool outsideNote = !internalNote && note["dtype"].ToString() == "-2";

            w.Write("<div id=\"notenr" + note["noteid"] + "\" data-nid=\"" + note["noteid"] + "\" style=\"width: 100%; float: left; margin-bottom: 10px; padding-top: 5px;\">\r\n");
            w.Write("<table style=\"width: 100%; float: left;padding-bottom: 5px;" + (internalNote ? " table-layout: fixed;" : "") + "\"><tbody><tr>\r\n");
            w.Write("<td width=\"45\" valign=\"top\" style=\"position: relative;\">\r\n");
            w.Write("<img " + (internalNote ? "" : "align=\"absbottom\" ") + "src=\"" + prefix + "thumbnail.aspx?user=");
            // The avatar's user parameter falls back to the display name when username is empty.
            // Unlike RenderAvatar, domain and uid are always passed together here.
            w.Write(HttpUtility.UrlEncode(note["username"].ToString() == "" ? note["name"].ToString() : note["username"].ToString()));
            w.Write("&domain=" + HttpUtility.UrlEncode(note["userdomain"].ToString()));
            w.Write("&size=32&uid=" + HttpUtility.HtmlEncode(note["userid"]));
            w.Write("&name=" + HttpUtility.UrlEncode(note["name"].ToString()));
            w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", note["userdomain"].ToString(), note["username"].ToString()));
            w.Write("\" style=\"float: left; margin-right: 5px;\" alt=\"\" width=\"32\" height=\"32\" class=\"avatar\"/>\r\n");

            string arrow;
            string innerArrow;
            string noteClass;
            // Class choice, matching PageStyles: an internal system note gets systemnote and the
            // system arrows; any other internal note gets internalnote; a public note with dtype
            // -2 gets outsidenote and the outside arrows; any other public note gets publicnote
            // and the plain arrows. Only internal notes also carry the note class.
            if (internalNote)
            {
                arrow = systemNote ? " notearrowsystem" : " notearrowinternal";
                innerArrow = systemNote ? " notearrow2system" : " notearrow2internal";
                noteClass = "note" + (systemNote ? " systemnote" : " internalnote");
            }
            else
            {
                arrow = outsideNote ? " notearrowoutside" : "";
                innerArrow = outsideNote ? " notearrow2outside" : "";
                noteClass = outsideNote ? "outsidenote" : "publicnote";
            }
            w.Write("<div class=\"notearrow" + arrow + "\"></div>\r\n<div class=\"notearrow2" + innerArrow + "\"></div>\r\n");
            // The paperclip and the separator line appear only when the note has files, but the
            // notefiles container is always written and stays empty for notes without files.
            if (noteFiles.Rows.Count > 0)
            {
                w.Write("<img class=\"paperclip\" alt=\"\" src=\"" + prefix + "images/paper_clip_attachment.png\" width=\"25\" height=\"25\"/>");
            }
            w.Write("\r\n</td>\r\n<td valign=\"top\" class=\"" + noteClass + "\">\r\n<div class=\"noteheader\">\r\n");

            // Internal notes wrap the author in a 150-pixel span that clips overflow, while public
            // notes write the author directly into the header.
            if (internalNote)
            {
                w.Write("<span style=\"float: left; padding-left: 5px; word-break: break-all; word-wrap: normal; overflow: hidden; width: 150px; white-space: nowrap;\">\r\n");
            }
            RenderNoteAuthor(w, note);
            if (internalNote)
            {
                w.Write("\r\n</span>");
            }
            w.Write("\r\n<span style=\"float: right; margin-right: 5px;" + (internalNote ? " margin-left: 5px;" : "") + "\">");
            // Same empty catch as in RenderEvents: a missing or non-date value leaves the right
            // side of the header empty.
            try
            {
                w.Write(HttpUtility.HtmlEncode(FormatDate(note["date"])));
            }
            catch
            {
            }
            w.Write("</span>\r\n</div>\r\n");

            w.Write("<div class=\"notetext\" data-noteid=\"" + note["noteid"] + "\" style=\"overflow: hidden; float: left; width: 95%; ");
            w.Write(internalNote ? "margin-top: 5px; margin-left: 10px;" : "margin-top: 2px; margin-left: 2px;");
            w.Write("font-size:13px; padding: 10px;\">");
            // The note text and then its appendage are written as stored, one right after the
            // other, so their HTML renders.
            w.Write(note["note"].ToString());
            w.Write(note["appendage"].ToString());
            w.Write("</div>\r\n");
            if (noteFiles.Rows.Count > 0)
            {
                w.Write("<hr class=\"notedatasplitter\"/>");
            }
            w.Write("\r\n<div class=\"notefiles\" style=\"float: right; margin-right: 5px; margin-bottom: 7px;\">\r\n");
            foreach (DataRow file in noteFiles.Rows)
            {
                RenderAttachment(w, file, note["noteid"], false);
            }
            w.Write("</div>\r\n</td>\r\n</tr></tbody></table>\r\n</div>\r\n");
        }

        /// <summary>
        /// Non-agents always see the author as plain bold text. An agent sees a link to user.aspx
        /// with a u||domain||username rel value when the note has both username and domain and the
        /// agent holds ViewUsers. Otherwise the agent sees a span with an hdu||userid rel value.
        /// Both agent forms carry the popup class.
        /// </summary>
        private static void RenderNoteAuthor(HtmlTextWriter w, DataRow note)
        {
            var current = LS.User.Current();
            if (!current.IsAgent())
            {
                w.Write("<b>" + HttpUtility.HtmlEncode(note["name"]) + "</b>");
                return;
            }
            string username = note["username"].ToString();
            string userdomain = note["userdomain"].ToString();
            if (username != "" && userdomain != "" && current.IsInRole(LS.Enums.Permission.ViewUsers))
            {
                w.Write("<a style=\"font-weight: bold; color: #000000;\" href=\"" + LS.General.PathPrefix() + "user.aspx?username=" + HttpUtility.HtmlEncode(username));
                w.Write("&userdomain=" + HttpUtility.HtmlEncode(userdomain) + "\" class=\"popup\" rel=\"u||" + HttpUtility.HtmlEncode(userdomain) + "||" + HttpUtility.HtmlEncode(username) + "\">");
                w.Write(HttpUtility.HtmlEncode(note["name"]) + "</a>");
            }
            else
            {
                w.Write("<span class=\"popup clientname\" href=\"#\" rel=\"hdu||" + HttpUtility.HtmlEncode(note["userid"]) + "\" style=\"font-weight: bold;\">");
                w.Write(HttpUtility.HtmlEncode(note["name"]) + "</span>");
            }
        }
    }
}
