/*
 * Renders the helpdesk ticket list page by writing head and body markup into two content
 * placeholders of the helpdesk master page. The constructor builds the page's file dependency list
 * once and keeps it in static fields. ASP.NET calls FrameworkInitialize before the page lifecycle;
 * it builds the control tree, attaches those dependencies and turns on request input validation.
 * The head template writes asset links, per-user settings and a document-ready script that sets up
 * paging, sorting and filtering from base-class fields such as startpage, starttop, startfilter
 * and customfilter. The body template writes an error table, a hint for an unconfigured tab, or
 * the ticket table built from firstrunret's rows, so those fields must be filled before rendering.
 */
using System;
using LS;

namespace ASP {
    using System.Web;
    using System.Web.UI;

    /// <summary>
    /// Inherits helpdesk_Tickets, whose fields (filtertabid, showpriority, startpage, starttop,
    /// startfilter, customfilter, showncustomfields, firstrunret) are read here but never assigned
    /// in this class; implementing IHttpHandler lets ASP.NET hand requests straight to
    /// ProcessRequest.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class helpdesk_tickets_aspx : global::helpdesk_Tickets, System.Web.IHttpHandler {

        /// <summary>
        /// Static, so shared by every instance in the application domain; once true, later
        /// constructions skip rebuilding the dependency list.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the wrapped dependency list built in the constructor; each page instance attaches
        /// it in FrameworkInitialize so ASP.NET can watch these files for changes.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public helpdesk_tickets_aspx() {
            // The virtual path the page reports, which ASP.NET uses to resolve '~' paths such as
            // the master page file set in the control tree.
            this.AppRelativeVirtualPath = "~/helpdesk/Tickets.aspx";
            if ((global::ASP.helpdesk_tickets_aspx.@__initialized == false)) {
                // Lists the page and its code file, helpdesk.master and main.master with their
                // code files; a change to any of them invalidates the compiled page.
                global::ASP.helpdesk_tickets_aspx.@__fileDependencies = this.GetWrappedFileDependencies(new string[] {
                            "~/helpdesk/Tickets.aspx",
                            "~/helpdesk/helpdesk.master",
                            "~/helpdesk/helpdesk.master.cs",
                            "~/main.master",
                            "~/main.master.cs",
                            "~/helpdesk/Tickets.aspx.cs"});
                global::ASP.helpdesk_tickets_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            // Instead of adding child controls, sets a render delegate, so the helpdeskhead
            // container's output comes entirely from __RenderContent3.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent3));
        }

        /// <summary>
        /// Writes the head in a fixed order: title, icon, scripts and styles, an inline script with
        /// page variables, the Tickets.js.aspx loader, a menu style rule, then the document-ready
        /// script; parameterContainer is not read.
        /// </summary>
        private void @__RenderContent3(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <title>");
            // Translates the label and encodes the result for HTML, since it lands inside the
            // title element.
            @__w.Write(Tr.Do( "Tickets", Tr.TranslationEncoding.Html ));
            @__w.Write("</title>\r\n    <link rel=\"shortcut icon\" href=\"");
            // PathPrefix is written before every asset URL on this page, so all links share the
            // same base it returns.
            @__w.Write(General.PathPrefix());
            @__w.Write("images/layers-stack.png\" type=\"image/png\" />\r\n    <script type=\"text/javascrip" +
                        "t\" src=\"");
            @__w.Write(General.PathPrefix());
            @__w.Write("js/jquery.multi-select.js\"></script>\r\n    <link rel=\"stylesheet\" type=\"text/" +
                        "css\" href=\"");
            @__w.Write(General.PathPrefix());
            @__w.Write("css/multi-select.css\" />\r\n    <script type=\"text/javascript\" src=\"");
            @__w.Write(General.PathPrefix());
            @__w.Write("js/jquery.highlight-5.js\"></script>\r\n    <link rel=\"stylesheet\" type=\"text/cs" +
                        "s\" href=\"");
            @__w.Write(General.PathPrefix());
            // The web version goes into the query string, so a new version yields a new URL and
            // browsers fetch the stylesheet again rather than reuse a cached copy.
            @__w.Write("css/Tickets.css?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(General.GetWebversion(false)));
            @__w.Write("\" />\r\n    <script nonce=\"");
            // Each inline script block carries the Content Security Policy nonce returned here, so
            // a policy requiring a nonce lets the block run; the second script block calls the
            // same method.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            @__w.Write("\" type=\"text/javascript\">\r\n        var filtertabid = \'");
            // filtertabid is converted to text and escaped for a single-quoted JavaScript string,
            // so quotes or backslashes in it cannot end the literal early.
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Convert.ToString(filtertabid)));
            @__w.Write("\';\r\n        var HIGHLIGHT = \'");
            // HIGHLIGHT is always written as '0'.
            @__w.Write("0");
            @__w.Write("\';\r\n        var showpriority = \'");
            // Boolean flags reach the script as the strings '1' or '0'.
            @__w.Write((showpriority ? "1" : "0"));
            @__w.Write("\';\r\n        var cagentid = \'");
            @__w.Write(User.Current().AgentId);
            @__w.Write("\';\r\n    </script>\r\n    <script type=\"text/javascript\" src=\"");
            @__w.Write(General.PathPrefix());
            // The script URL carries the language and role flags as query values, each flag '1' or
            // '0', so each user setting combination requests a distinct URL.
            @__w.Write("js/Tickets.js.aspx?lang=");
            @__w.Write((object)User.Current().Lang);
            @__w.Write("&aa=");
            @__w.Write((User.Current().IsInRole(Enums.Permission.Administrator) ? "1" : "0"));
            @__w.Write("&agent=");
            @__w.Write((User.Current().IsAgent() ? "1" : "0"));
            @__w.Write("&assignself=");
            @__w.Write((User.Current().IsInRole(Enums.Permission.CanSwitchAssignedTicketOnOff) ? "1" : "0"));
            @__w.Write("&otheragentstates=");
            @__w.Write((User.Current().IsInRole(Enums.Permission.IsAgentView) ? "1" : "0"));
            @__w.Write("&dt");
            @__w.Write(System.Web.HttpUtility.UrlEncode(User.Current().DateTimeFormat));
            @__w.Write("&langupdate=");
            // Application state must hold LanguageUpdate before this renders; a missing key makes
            // the ToString call throw.
            @__w.Write(Application[ "LanguageUpdate" ].ToString());
            @__w.Write("&webversion=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(General.GetWebversion(false)));
            // Appends 'dark' right after the version with no separator when dark mode is on;
            // version 5 gives webversion=5dark.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((User.Current().DarkMode ? "dark" : "")));
            @__w.Write("\">\r\n    </script>\r\n    <style type=\"text/css\">\r\n        #hdMenuLeft\r\n        {\r\n   " +
                        "         top : ");
            // Places the left menu 64 pixels below the menu height; a menu height of 40 gives top
            // : 104px.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(General.GetMenuHeight() + 64)));
            @__w.Write("px;\r\n        }\r\n    </style>\r\n    <script nonce=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            @__w.Write("\" type=\"text/javascript\">\r\n        var customfieldsshown = \'");
            // showncustomfields is a '|'-separated list counted by the ready handler: an empty
            // string shows 0 fields, and 'a|b' shows 2.
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(showncustomfields));
            @__w.Write("\';\r\n        $(document).ready(function (event) {\r\n\r\n            window.current" +
                        "page = \'");
            // startpage is the 1-based current page; it becomes window.currentpage and decides
            // whether the previous-page button starts disabled.
            @__w.Write(startpage);
            @__w.Write("\';\r\n            ");
            // Page 1 has no previous page, so the previous button is disabled only there.
            if (startpage == 1)
            {
                @__w.Write("$(\'#prevtickets\').addClass(\'disabled\');");
            }
            else
            {
                @__w.Write("$(\'#prevtickets\').removeClass(\'disabled\');");
            }
            // Next stays enabled only while the total in data-amount exceeds starttop times
            // startpage; with 250 tickets at 100 per page, page 2 covers 200 so next is enabled,
            // page 3 covers 300 so it is disabled.
            @__w.Write("\r\n            if ($(\'#ticketstable\').attr(\'data-amount\') > (parseInt(\'");
            @__w.Write(starttop);
            @__w.Write("\') * parseInt(\'");
            @__w.Write(startpage);
            @__w.Write("\'))) $(\'#nexttickets\').removeClass(\'disabled\');\r\n            else $(\'#nex" +
                        "ttickets\').addClass(\'disabled\');\r\n            $(\'#ticketsshown\').html(\'(\' + ((" +
                        "window.currentpage - 1) * \'");
            // Builds the '(first-last/total)' label; the script multiplies by the quoted number,
            // which JavaScript turns into a number, so page 2 at 100 per page with 37 rows shown
            // reads (101-137/137).
            @__w.Write(starttop);
            @__w.Write("\' + 1) + \'-\' + ((window.currentpage - 1) * \'");
            @__w.Write(starttop);
            @__w.Write("\' + $(\'#ticketstable > tbody > tr\').length) + \'/\' + $(\'#ticketstable\').attr(" +
                        "\'data-amount\') + \')\');\r\n            var pageselect = \'<select id=\"pageselect\">\'" +
                        ";\r\n            for(var i = 1; i <= Math.ceil($(\'#ticketstable\').attr(\'data-am" +
                        "ount\') / \'");
            // The dropdown loop falls back to 100 per page when starttop is 0, keeping the loop
            // bound finite; 250 tickets at 100 per page gives options 1 to 3.
            @__w.Write((starttop == 0 ? 100 : starttop));
            @__w.Write("\'); i++) {\r\n                pageselect += \'<option value=\"\' + i + \'\"\' + (window.cu" +
                        "rrentpage == i ? \'selected=\"selected\"\' : \'\') + \'>\' + i + \"</option>\";\r\n          " +
                        "  }\r\n            var selcomp = Math.ceil($(\'#ticketstable\').attr(\'data-amoun" +
                        "t\') / \'");
            // When there is at most one page, the plain page count replaces the dropdown; 80
            // tickets at 100 per page gives selcomp 1 and the text 1 / 1.
            @__w.Write(starttop);
            @__w.Write("\');\r\n            $(\'#pagetickets\').html((selcomp - 1 < 1 ? selcomp : (pageselect " +
                        "+ \'</select>\')) + \'&nbsp;/&nbsp;\' + Math.ceil(($(\'#ticketstable\').attr(\'data-amou" +
                        "nt\')) / \'");
            @__w.Write(starttop);
            @__w.Write("\'));\r\n            $(\'.selectedtab .otherfilteramount\').html(\' (\' + $(\'#ticketsta" +
                        "ble\').attr(\'data-amount\') + \')\');\r\n\r\n            setTicketsFavicon(\'bookmark.png\')" +
                        ";\r\n            \r\n            if(customfieldsshown == \'\') $(\'#showncustomfield" +
                        "s span\').html(0);\r\n            else $(\'#showncustomfields span\').html(customf" +
                        "ieldsshown.split(\'|\').length);\r\n\r\n            $(\'#sortlist li\').removeClass();\r\n " +
                        "           $(\'#sortcolumn\').val(\'");
            // startfilter must supply sort, order, filterid, title and search entries, each read
            // through ToString; the sort name fills the hidden sort value and forms the id 'Li'
            // plus name of the list item marked active.
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(startfilter["sort"].ToString()));
            @__w.Write("\');\r\n            $(\'#sortlist li#Li");
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(startfilter["sort"].ToString()));
            @__w.Write("\').addClass(\'active\');\r\n            ");
            // The order is lowercased before comparing, so 'ASC' also matches; only ascending
            // rewrites the sort-order control to the A-to-Z icon and label, and any other value
            // leaves its existing markup.
            if (startfilter["order"].ToString().ToLower() == "asc")
            {
                @__w.Write("$(\'#sortorder\').attr(\'data-sortorder\', \'asc\'); $(\'#sortorder\').html(\'<img align=\"" +
                                "absbottom\" alt=\"\" src=\"");
                @__w.Write(General.PathPrefix());
                @__w.Write("images/sort_incr.png\" width=\"16\" height=\"16\"/>&nbsp;\' + htmlEncode(\'");
                // Encoded for JavaScript because it sits inside a single-quoted script string,
                // which htmlEncode then escapes for the HTML it is inserted into.
                @__w.Write(Tr.Do( "Sort A to Z", Tr.TranslationEncoding.JavaScript ));
                @__w.Write("\'));");
            }
            @__w.Write("\r\n            $(\'#ticketsperpage\').val(\'");
            // The page-size select starts at starttop, the same value used as the page size in the
            // paging script above.
            @__w.Write(starttop);
            @__w.Write("\');\r\n            displayFilter(\'");
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(startfilter["filterid"].ToString()));
            @__w.Write("\');\r\n            document.title = $(\"<div/>\").html($(\'.selectedtab\').html())" +
                        ".text();/*\'");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(startfilter["title"].ToString() == "0" ? Tr.Do( "New tab", Tr.TranslationEncoding.Html ) : startfilter["title"].ToString()));
            @__w.Write("\').text();*/\r\n            $(\'#sortbtncurrent\').html($(\'<div/>\').text(\'");
            @__w.Write(Tr.Do( "Sort", Tr.TranslationEncoding.JavaScript ));
            @__w.Write("\').html() + \':&nbsp;<span id=\"sortbtncurrentspan\" style=\"font-weight: normal;\">" +
                        "\' + $(\'#sortlist li#Li");
            @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(startfilter["sort"].ToString()));
            @__w.Write(" span\').html() + \'</span>&nbsp;&#x25BE;\');\r\n\r\n            //setFilter(false, nul" +
                        "l);\r\n            ");
            // A title of '0' marks a tab with no filter applied yet: a configured tab replays its
            // filter through setFilterContinued, while an unconfigured one disables sorting and
            // page size and hides the sort order.
            if (startfilter["title"].ToString() != "0")
            {
                @__w.Write("\r\n            setFilterContinued(\'");
                // The JSON goes into a single-quoted script literal, so backslashes are doubled
                // before single quotes are escaped; the reverse order would double the backslashes
                // added for the quotes.
                @__w.Write(customfilter.GetJson().Replace("\\","\\\\").Replace("\'","\\\'"));
                @__w.Write("\', false, null);\r\n            isfilter = true;\r\n            ");
            }
            else
            {
                @__w.Write("\r\n            $(\'#sortbtn\').attr(\'disabled\', \'disabled\');\r\n            $(\'#tickets" +
                                "perpage\').attr(\'disabled\', \'disabled\');\r\n            $(\'#sortorder\').css(\'" +
                                "visibility\', \'hidden\');\r\n            ");
            }
            @__w.Write("\r\n\r\n            $(\".datepicker\").datetimepicker({ \r\n                dateFormat: \'");
            // Uses the user's date format and first weekday with an empty time format, so only
            // dates are picked; closing a picker unchecks and then clicks the preceding element
            // and fires change on the picker 250 ms later.
            @__w.Write(User.Current().JDateFormat);
            @__w.Write("\', \r\n                timeFormat: \"\",\r\n                onClose: function() {\r\n      " +
                        "              $(this).prev().prop(\'checked\', false);\r\n                    $(t" +
                        "his).prev().trigger(\'click\');\r\n                    var currentdatepick = $(t" +
                        "his);\r\n                    setTimeout(function() {currentdatepick.trigger(\'chang" +
                        "e\');}, 250);\r\n                },\r\n                onChangeMonthYear: function(yea" +
                        "r, month, dpInst, tpInst) {\r\n                    this.value = $.trim(this.valu" +
                        "e);\r\n                },\r\n                onSelect: function(date) {\r\n             " +
                        "       this.value = $.trim(this.value);\r\n                },\r\n                f" +
                        "irstDay: \'");
            // After the picker setup the script refreshes layout via resize, styles the page-size
            // select only when its next sibling is not already the styled wrapper so a rerun does
            // not wrap it twice, schedules tryUpdate after 60 seconds and sets pageloaded after 15
            // seconds.
            @__w.Write(User.Current().Firstdayofweek);
            @__w.Write("\'\r\n            });\r\n            \r\n            $(window).trigger(\'resize\');\r\n\r\n" +
                        "            if ($(\'#ticketsperpage\').next().length === 0 || !$(\'#ticketsperpage\'" +
                        ").next().hasClass(\'ss-main\')) {\r\n                $(\'#ticketsperpage\').LSSlimSele" +
                        "ct(false, \'width: 80px;\');\r\n            }\r\n\r\n            filteredOptions = getFi" +
                        "lteredOptions();\r\n\r\n            window.t = setTimeout(tryUpdate,60000);\r\n         " +
                        "   \r\n            $(\".tooltip\").tooltip();\r\n\r\n            setTimeout(function() { p" +
                        "ageloaded = true; }, 15000);\r\n            ");
            // Only the exact string 'true' shows the message; a missing key gives null, which does
            // not match.
            if (Request["notAllowed"] == "true")
            {
                @__w.Write("\r\n                showMessage(\"");
                @__w.Write(Tr.Do( "You do not have access to this ticket", Tr.TranslationEncoding.JavaScript ));
                @__w.Write(".\", \"error\");\r\n            ");
            }
            @__w.Write("\r\n        });\r\n        // END DOC READY\r\n    </script>\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent4(System.Web.UI.Control @__ctrl) {
            // Same pattern as the head template: the helpdeskcontent container's output comes
            // entirely from __RenderContent4.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent4));
        }

        /// <summary>
        /// Writes the loading overlays, then, by state, the new-tab hint, an error table or the
        /// ticket table; the error path returns early, so the hint can precede an error table but
        /// the ticket table never follows an error.
        /// </summary>
        private void @__RenderContent4(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <div id=\'loadingDialog\' class=\'ui-widget-overlay\' style=\'position:fi" +
                        "xed;text-align: center; width: 100%; height: 100%; z-index: 1001; display: none" +
                        ";\'></div>\r\n    <div id=\'loadingDialog2\' style=\'padding: 5px;border: 1px solid bla" +
                        "ck; background-color: white;color: black; font-size: 20px;position:fixed;top:50" +
                        "%;left:40%; z-index: 1009; display: none;\'><img class=\"loadingGif\" style=" +
                        "\'float:left;margin-right:5px;\' src=\'");
            @__w.Write(General.PathPrefix());
            @__w.Write("images/loading.gif\' width=\"24\" height=\"24\"/><div style=\'float:" +
                        "left;\'>Processing ...</div></div>\r\n    ");
            // For an unconfigured tab a full-size overlay with two arrowed hints points at the
            // filter options and the saved filters.
            if (startfilter["title"].ToString() == "0")
            {
                @__w.Write("\r\n        <div id=\"newtabdiv\" style=\"position: absolute; left: 0px; top: 0px" +
                            "; width: 100%; height: 100%; background-color: #cccccc; color: #333333; font-wei" +
                            "ght: bold; font-size: 14px;\">\r\n            <div style=\"position: absolute; top" +
                            ": 140px; left: 15px;\">\r\n                <div style=\"background-image: url(\'");
                @__w.Write(General.PathPrefix());
                @__w.Write("images/tarrow.png\'); width: 16px; height: 16px; float: left; margin-top: 4" +
                            "px; -webkit-transform: rotate(90deg);-moz-transform: rotate(-90deg);-ms-transfor" +
                            "m: rotate(-90deg);-o-transform: rotate(-90deg);transform: rotate(-90deg);\"></di" +
                            "v>\r\n                <div style=\"float: left; background-color: #ffffff; padding:" +
                            " 3px 5px; border-radius: 5px; box-shadow: 3px 4px 4px #aaa; border: solid 1px #" +
                            "ccc; margin-left: -1px;\">");
                @__w.Write(Tr.Do( "Select filter options and press \'Apply filter\'", Tr.TranslationEncoding.Html ));
                @__w.Write("</div>\r\n            </div>\r\n            <div style=\"position: absolute; top:" +
                            " 0px; left: 165px;\">\r\n                <div style=\"background-image: url(\'");
                @__w.Write(General.PathPrefix());
                @__w.Write("images/tarrow.png\'); width: 16px; height: 16px; float: left; margin-left:" +
                            " 120px; -webkit-transform: rotate(0deg);-moz-transform: rotate(0deg);-ms-transfo" +
                            "rm: rotate(0deg);-o-transform: rotate(0deg);transform: rotate(0deg);\"></div>\r\n  " +
                            "              <br/>\r\n                <div style=\"float: left; background-co" +
                            "lor: #ffffff; padding: 3px 5px; border-radius: 5px; box-shadow: 3px 4px 4px #aa" +
                            "a; border: solid 1px #ccc; margin-top: -2px;\">");
                @__w.Write( Tr.Do( "Select a previously created filter", Tr.TranslationEncoding.Html ));
                @__w.Write("</div>\r\n            </div>\r\n        </div>\r\n    ");
            }
            if (firstrunret.Error)
            {
                @__w.Write("\r\n                <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\" id=\"ticketsta" +
                                "ble\">\r\n            <tbody>\r\n                <tr><td><p class=\"rred\">");
                // A 'known' error shows the text before the first comma of Emsg; any other error
                // type shows a fixed translated message instead of Emsg.
                @__w.Write((firstrunret.ErrorType == "known" ? firstrunret.Emsg.Split(',')[0] : Tr.Do( "An error occurred while getting the data from the database", Tr.TranslationEncoding.Html )));
                @__w.Write("</p></td></tr>\r\n            </tbody>\r\n        </table>\r\n    ");
                // Returning here skips the error paragraph, the ticket table and the closing
                // markup below, since the error branch writes its own complete table.
                return;
            }
            @__w.Write("\r\n        <p id=\"errorMessage\" class=\"rred\" style=\"text-align: center;background: " +
                        "rgba(248, 185, 185, 0.67);margin: 0;padding: 10px;display:none;position: fixed;" +
                        " z-index: 11;\"></p>\r\n               <table width=\"100%\" border=\"0\" cellpadding=\"" +
                        "1\" cellspacing=\"0\" id=\"ticketstable\" rel=\"");
            // rel is '1' when the filter has a non-empty search term, otherwise '0'.
            @__w.Write((startfilter["search"].ToString() != "" ? "1" : "0"));
            @__w.Write("\" data-amount=\"");
            // On success the first comma-separated part of Emsg becomes data-amount, which the
            // script treats as the total ticket count; an empty part gives 0, and Emsg '250,x'
            // gives 250.
            @__w.Write((String.IsNullOrEmpty(firstrunret.Emsg.Split(',')[0]) ? "0" : firstrunret.Emsg.Split(',')[0]));
            @__w.Write("\">\r\n                ");
            if (startfilter["title"].ToString() != "0")
            {
                // Index 0 of AddedRows is the header markup and later indexes are rows, each
                // taking its markup from element 0, so fewer than two entries means no ticket
                // rows.
                if (firstrunret.AddedRows.Count < 2)
                {
                    @__w.Write("\r\n                        <tr id=\"nothingtodisplaytr\"><td><p class=\"rred\">");
                    @__w.Write( Tr.Do( "Nothing to display.", Tr.TranslationEncoding.Html ));
                    @__w.Write(".</p></td></tr>\r\n                    ");
                }
                else
                {
                    @__w.Write("\r\n                        <thead>\r\n                            ");
                    @__w.Write(firstrunret.AddedRows[0][0]);
                    @__w.Write("\r\n                        </thead>\r\n                        <tbody>\r\n              " +
                                "              ");
                    // Starts at 1 because index 0 was already written as the header.
                    for (int i = 1; i < firstrunret.AddedRows.Count; i ++)
                    {
                        @__w.Write(firstrunret.AddedRows[i][0]);
                        @__w.Write("    \r\n                            ");
                    }
                    @__w.Write("\r\n                        </tbody>\r\n                    ");
                }
            }
            // Closes the table for both configured and unconfigured tabs; an unconfigured tab gets
            // an empty table whose data-amount still comes from Emsg.
            @__w.Write("\r\n        </table>\r\n    ");
        }

        /// <summary>
        /// Applies the page settings: helpdesk master page, UTF-8 responses, view state and event
        /// validation off; InitializeCulture runs before the templates are registered.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.helpdesk_tickets_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/helpdesk/helpdesk.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Each template is bound by placeholder name to one builder, so helpdeskhead gets the
            // head renderer and helpdeskcontent the table renderer.
            this.AddContentTemplate("helpdeskhead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent3)));
            this.AddContentTemplate("helpdeskcontent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent4)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.helpdesk_tickets_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -2115678416;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
