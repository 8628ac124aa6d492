/*
 * Renders the body of a page that serves many dialog forms, choosing one fragment from the
 * request's "action" value and whether the request is a postback. Each branch writes inline style
 * and script blocks, then renders one child control of parameterContainer at a fixed index, from 0
 * to 15, and returns. Only the first matching branch runs. The scripts share one pattern. Checkbox
 * clicks recompute comma-separated id lists into hidden inputs such as #teams, #leaders and
 * #typeids. Delegated document handlers are unbound before being rebound, so reloading a fragment
 * does not stack duplicate handlers.
 */
namespace ASP
{
    using System.Data;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Security.Cryptography;
    using System.Web.UI.WebControls.Adapters;
    using System.Data.SqlClient;
    using LS;
    using System.Web.Configuration;
    
    
    public partial class configuration_helpdeskusers_helpdeskusersactions_aspx : global::configuration_HelpdeskUsers_HelpdeskUsersActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Writes the markup for one action into __w. parameterContainer must hold child controls
        /// in a fixed order, because each branch renders Controls[n] by position: 0 for addteam up
        /// to 15 for addrolemembers. Reordering those controls would make an action render another
        /// action's form. Every test compares strings with C#'s ordinal, case-sensitive ==, so
        /// "AddTeam" matches nothing. When the action parameter is absent, the indexer yields null
        /// and no branch matches. When no branch matches, including postbacks for most actions, the
        /// method writes nothing at all.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // HttpRequest's default indexer looks in the query string, then the form, cookies and
            // server variables, so the action can come from any of them. This branch handles the
            // first, non-postback load of the add-team form. It emits a colour picker and the
            // team-type id collector before rendering Controls[0]. The early return after the
            // control keeps later branches from also writing output.
            if ((((this.Request["action"] == "addteam") 
                        && (this.IsPostBack != true)))) {
                __w.Write("\r\n");
                __w.Write("<script nonce=\"");
                // The per-request nonce is HTML-encoded because it sits inside an attribute value.
                // Browsers run an inline script under a nonce-based Content-Security-Policy only
                // when this value matches the nonce in the response's policy header. The same call
                // is repeated in every branch that emits a script.
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write("\" type=\"text/javascript\">\r\n");
                __w.Write("    $(document).ready(function () {\r\n");
                // Attaches the colour picker to the #colorSelect1 swatch. The picker starts from
                // the swatch's current background converted by rgb2hex. On each change, onChange
                // paints both the background and the text in the new colour, so the swatch shows
                // as a solid block. It also writes "#" plus the hex value into #color, the input
                // that carries the chosen colour.
                __w.Write("        $(\'#colorSelect1\').each(function () {\r\n");
                __w.Write("            var element = $(this);\r\n");
                __w.Write("            element.ColorPicker({\r\n");
                __w.Write("                color: rgb2hex(element.css(\'backgroundColor\')),\r\n");
                __w.Write("                onShow: function (colpkr) {\r\n");
                __w.Write("                    $(colpkr).show();\r\n");
                // On show, the picker panel is moved into the element that contains #DialogLoader,
                // so it lives inside the dialog. It is then placed 65px below and 7px to the right
                // of the swatch. For example, a swatch at top 120 and left 40 puts the panel at
                // top 185px and left 47px. Returning false from these callbacks keeps the picker's
                // own default show and hide behaviour from running.
                __w.Write("                    if (!$(colpkr).parent().hasClass(\'.ui-dialog\')) $(colpkr).appendTo($(\'#Di" +
                        "alogLoader\').parent());\r\n");
                __w.Write("                    $(colpkr).css({ \'top\': parseInt($(\'#colorSelect1\').position().top) + " +
                        "65 + \'px\', \'left\': parseInt($(\'#colorSelect1\').position().left) + 7 + \'px\' });\r\n");
                __w.Write("                    return false;\r\n");
                __w.Write("                },\r\n");
                __w.Write("                onHide: function (colpkr) {\r\n");
                __w.Write("                    $(colpkr).fadeOut(500);\r\n");
                __w.Write("                    return false;\r\n");
                __w.Write("                },\r\n");
                __w.Write("                onChange: function (hsb, hex, rgb) {\r\n");
                __w.Write("                    element.css(\'backgroundColor\', \'#\' + hex);\r\n");
                __w.Write("                    element.css(\'color\', \'#\' + hex);\r\n");
                __w.Write("                    $(\'#color\').val(\'#\' + hex);\r\n");
                __w.Write("                }\r\n");
                __w.Write("            });\r\n");
                __w.Write("        });\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                // Delegated handlers bound on document outlive the dialog content that is swapped
                // in and out. Calling off first removes any handler from an earlier load of this
                // fragment. Without it, each reopening would add another handler, and setids would
                // run once per stacked copy.
                __w.Write("    $(document).off(\'change\', \'#ttype tr\');\r\n");
                __w.Write("    $(document).on(\'change\', \'#ttype tr\', function () {\r\n");
                __w.Write("        setids();\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                // Builds the comma-separated list from the data-tid values of rows in #ttype whose
                // checkbox is ticked, in table order. For example, rows with tid 3 and 7 ticked
                // give "3,7". With nothing ticked, #typeids is set to an empty string. Note that
                // this form reads #ttype, while the alterteamstypes branch reads #ttypes.
                __w.Write("    function setids() {\r\n");
                __w.Write("        var ids = \'\';\r\n");
                __w.Write("        $(\'#ttype tr\').each(function () {\r\n");
                __w.Write("            if ($(this).find(\'input\').prop(\'checked\')) {\r\n");
                __w.Write("                if (ids != \'\') ids += \',\';\r\n");
                __w.Write("                ids += $(this).find(\'input\').data(\'tid\');\r\n");
                __w.Write("            }\r\n");
                __w.Write("        });\r\n");
                __w.Write("        $(\'#typeids\').val(ids);\r\n");
                __w.Write("    }\r\n");
                __w.Write("</script>\r\n");
                __w.Write("\r\n");
                // The z-index of 10000 and absolute positioning let the picker panel float above
                // the dialog. The left and top values here are only starting points. The onShow
                // handler above replaces them with offsets from the swatch.
                __w.Write("<style type=\"text/css\">\r\n");
                __w.Write("    .colorpicker {\r\n");
                __w.Write("        z-index: 10000;\r\n");
                __w.Write("        position: absolute;\r\n");
                __w.Write("        left: 100px;\r\n");
                __w.Write("        top: 100px;\r\n");
                __w.Write("    }\r\n");
                __w.Write("</style>\r\n");
                __w.Write("\r\n");
                __w.Write("");
                // Controls[0] holds the add-team form markup. It is written after the script so
                // that the document-delegated handlers already exist by the time the form's
                // elements appear.
                parameterContainer.Controls[0].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            // First, non-postback load of the add-client form. The only script binds the
            // picture-upload link before Controls[1] is rendered.
            if ((((this.Request["action"] == "addclient") 
                        && (this.IsPostBack != true)))) {
                __w.Write("\r\n");
                __w.Write("<script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write("\" type=\"text/javascript\">\r\n");
                // Clicking #newuserpic cancels the link's navigation with preventDefault. Instead,
                // its href is handed to initFileUpload as the upload address, and then the upload
                // dialog is opened. The off/on pair keeps a reloaded form from opening the dialog
                // twice.
                __w.Write("    $(document).off(\'click\', \'#newuserpic\');\r\n");
                __w.Write("    $(document).on(\'click\', \'#newuserpic\', function (e) {\r\n");
                __w.Write("        e.preventDefault();\r\n");
                __w.Write("        initFileUpload($(\"#newuserpic\").attr(\"href\"));\r\n");
                __w.Write("        openFileUploadDialog();\r\n");
                __w.Write("    });\r\n");
                __w.Write("</script>\r\n");
                __w.Write("");
                parameterContainer.Controls[1].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            // First, non-postback load of the directory-user picker. Its script searches directory
            // users page by page through the showadusers action of this same page. It also
            // collects the team and leader ids that are picked in the form rendered from
            // Controls[2].
            if ((((this.Request["action"] == "addadclients") 
                        && (this.IsPostBack != true)))) {
                __w.Write("\r\n");
                __w.Write("<style type=\"text/css\">\r\n");
                __w.Write("            \r\n");
                __w.Write("    #selectuserfrm a {\r\n");
                __w.Write("        color: #0084B4;\r\n");
                __w.Write("    }\r\n");
                __w.Write("            \r\n");
                __w.Write("</style>\r\n");
                __w.Write("   \r\n");
                __w.Write("<script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write("\" type=\"text/javascript\">\r\n");
                __w.Write("\r\n");
                // busy is a page-level flag that keeps showUsers from starting a second request
                // while one is in flight. It is set before the GET and cleared in the response
                // callback, together with enableAll.
                __w.Write("    var busy = false;\r\n");
                __w.Write("\r\n");
                __w.Write("    $(document).ready(function () {\r\n");
                __w.Write("\r\n");
                // Adds a "Loading ..." overlay next to the dialog that holds #selectuserfrm. If
                // the form's parent has the id DialogLoaderAppend plus
                // window.numberOfAppendDialogs, the overlay goes into that element's parent.
                // Otherwise it goes into the parent of DialogLoader plus the same number. For
                // example, with numberOfAppendDialogs 2 and the form inside #DialogLoaderAppend2,
                // the overlay is appended beside #DialogLoaderAppend2. The overlay starts hidden,
                // and the search box gets focus.
                __w.Write("        if ($(\'#selectuserfrm\').parent().attr(\'id\') != \'DialogLoaderAppend\' + windo" +
                        "w.numberOfAppendDialogs) $(\'#DialogLoader\' + window.numberOfAppendDialogs).parent()" +
                        ".append(\'<div id=\"loadingHider\"><span>Loading ...</span></div>\');\r\n");
                __w.Write("        else $(\'#DialogLoaderAppend\' + window.numberOfAppendDialogs).parent().append" +
                        "(\'<div id=\"loadingHider\"><span>Loading ...</span></div>\');\r\n");
                __w.Write("        $(\"#loadingHider\").hide();\r\n");
                __w.Write("        $(\'#usertxt\').focus();\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                // disableAll and enableAll bracket each search. disableAll locks the search box,
                // the page selector, every button and the page-size selector, then shows the
                // overlay. enableAll reverses all of that and puts focus back in the search box.
                __w.Write("    function disableAll() {\r\n");
                __w.Write("        $(\'#usertxt\').attr(\'disabled\', \'disabled\');\r\n");
                __w.Write("        $(\'#userPageSelect\').attr(\'disabled\', \'disabled\');\r\n");
                __w.Write("        $(\'button\').attr(\'disabled\', \'disabled\');\r\n");
                __w.Write("        $(\'#displayUsersSelect\').attr(\'disabled\', \'disabled\');\r\n");
                __w.Write("        $(\"#loadingHider\").show();\r\n");
                __w.Write("    }\r\n");
                __w.Write("\r\n");
                __w.Write("    function enableAll() {\r\n");
                __w.Write("        $(\"#loadingHider\").hide();\r\n");
                __w.Write("        $(\'#displayUsersSelect\').removeAttr(\'disabled\');\r\n");
                __w.Write("        $(\'#usertxt\').removeAttr(\'disabled\');\r\n");
                __w.Write("        $(\'#userPageSelect\').removeAttr(\'disabled\');\r\n");
                __w.Write("        $(\'button\').removeAttr(\'disabled\');\r\n");
                __w.Write("        $(\'#usertxt\').focus();\r\n");
                __w.Write("    }\r\n");
                __w.Write("\r\n");
                // Debounces the search. Each keyup cancels the pending timer and starts a new 1000
                // ms one. For example, typing five letters within a second sends one request, one
                // second after the last key.
                __w.Write("    $(document).on(\'keyup\', \'#usertxt\', function (e) {\r\n");
                __w.Write("        clearTimeout(window.timeout);\r\n");
                __w.Write("        window.timeout = setTimeout(function () { showUsers(); }, 1000);\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                // Pager links carry the target page number in their href. The click is cancelled,
                // and the href value is passed to showUsers as the page.
                __w.Write("    $(document).on(\'click\', \'.changeuserpage\', function (e) {\r\n");
                __w.Write("        e.preventDefault();\r\n");
                __w.Write("        showUsers($(this).attr(\'href\'));\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                __w.Write("    $(document).on(\'change\', \'#displayUsersSelect\', function () {\r\n");
                __w.Write("        showUsers();\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                __w.Write("    $(document).on(\'change\', \'#domselect\', function () {\r\n");
                __w.Write("        showUsers();\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                // Runs only when no request is pending and the search box exists. A missing page
                // defaults to 1. The query sends the lower-cased search text, the page, the
                // page-size choice from #displayUsersSelect and the domain from #domselect. Each
                // value is passed through encodeURIComponent, so spaces and backslashes survive in
                // the URL.
                __w.Write("    function showUsers(page) {\r\n");
                __w.Write("        if (!busy && $(\"#usertxt\").length != 0) {\r\n");
                __w.Write("            busy = true;\r\n");
                __w.Write("            disableAll();\r\n");
                __w.Write("            if (page === undefined) page = 1;\r\n");
                __w.Write("            $.get(\'");
                // PathPrefix is placed in front of the relative path, so the request URL points
                // back at this same page no matter where the page that opened the dialog lives.
                __w.Write(LS.General.PathPrefix());
                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=showadusers&username=\' + e" +
                        "ncodeURIComponent($(\"#usertxt\").val().toLowerCase()) + \'&page=\' + page + \'&display=" +
                        "\' + encodeURIComponent($(\'#displayUsersSelect\').val()) + \'&dom=\' + encodeURIComponent" +
                        "($(\'#domselect\').val()), function (data) {\r\n");
                // The list and pager are emptied before the reply is parsed. ReturnValues must
                // hold Amount (the total number of matches), DisplayNumber (the page size), Values
                // (the rows on this page) and PageCount.
                __w.Write("                $(\'#userSelect\').html(\'\');\r\n");
                __w.Write("                $(\'#userPageSelect\').html(\'\');\r\n");
                __w.Write("                var dat = JSON.parse(data);\r\n");
                __w.Write("                var amount = dat.ReturnValues.Amount;\r\n");
                __w.Write("                var displayNumber = dat.ReturnValues.DisplayNumber;\r\n");
                __w.Write("                var values = dat.ReturnValues.Values;\r\n");
                __w.Write("                var pageCount = dat.ReturnValues.PageCount;\r\n");
                __w.Write("\r\n");
                __w.Write("                $.each(values, function (index) {\r\n");
                __w.Write("                    var selected = index == 0 ? \"selected\" : \"\";\r\n");
                __w.Write("                    $(\'#userSelect\').append(\'<option class=\"popup\" value=\"\' + this[1] + \'|" +
                        "||\' + this[2] + \'\"\' + selected + \' title=\"\' + this[4] + \' (\' + this[2] + \'\\\\\' + thi" +
                        "s[1] + \')\' + \'\">\' + this[4] + \' (\' + this[2] + \'\\\\\' + this[1] + \')\' + \'</option>\');\r\n");
                __w.Write("                });\r\n");
                __w.Write("\r\n");
                // Shows which rows are on screen out of the total. For example, page 3,
                // DisplayNumber 25, 10 returned rows and Amount 60 give "(51-60/60)". The upper
                // bound uses the number of rows actually returned, so a short last page shows its
                // true end.
                __w.Write("                $(\'#totalusers\').html(\'(\' + ((parseInt(page) - 1) * displayNumber + 1" +
                        ") + \'-\' + ((parseInt(page)-1) * displayNumber + values.length) + \'/\' + amount + \')\');\r\n");
                // On page 1, "previous" is plain text. Otherwise it is a changeuserpage link to
                // page minus one. "next page" is a link only while the page is below PageCount.
                // For example, page 2 of 2 shows a previous link to page 1, "2/2" and plain "next
                // page".
                __w.Write("                $(\'#userPages\').html((parseInt(page) == 1 ? \'previous\' : (\'<a class=" +
                        "\"changeuserpage\" href=\"\' + (parseInt(page) - 1) + \'\">previous</a>\')) + \' - <b>\' + par" +
                        "seInt(page) + \'/\' + pageCount + \'</b> - \' + (parseInt(page) < pageCount ? (\'<a class=\"" +
                        "changeuserpage\" href=\" \' + (parseInt(page) + 1) + \'\">next page</a>\') : \'next page\'));\r\n");
                __w.Write("\r\n");
                __w.Write("                enableAll();\r\n");
                __w.Write("                busy = false;\r\n");
                __w.Write("            });\r\n");
                __w.Write("        }\r\n");
                __w.Write("    }\r\n");
                __w.Write("\r\n");
                // Ticking a team enables the leader checkbox in the same row and shows its label
                // at normal colour. Unticking greys the label, disables and unticks the leader,
                // and recomputes the leader list first. It then recomputes the team list, so a
                // leader can never stay recorded for a team that is no longer selected.
                __w.Write("    $(document).on(\'click\', \'.team\', function () {\r\n");
                __w.Write("        if ($(this).prop(\'checked\')) {\r\n");
                __w.Write("            $(this).closest(\'tr\').find(\'.leaderlbl\').css(\'color\', \'inherit\');\r\n");
                __w.Write("            $(this).closest(\'tr\').find(\'.leader\').removeAttr(\'disabled\');\r\n");
                __w.Write("        }\r\n");
                __w.Write("        else {\r\n");
                __w.Write("            $(this).closest(\'tr\').find(\'.leaderlbl\').css(\'color\', \'#aaa\');\r\n");
                __w.Write("            $(this).closest(\'tr\').find(\'.leader\').attr(\'disabled\', \'disabled\');\r\n");
                __w.Write("            $(this).closest(\'tr\').find(\'.leader\').attr(\'checked\', false);\r\n");
                __w.Write("            leaderselect();\r\n");
                __w.Write("        }\r\n");
                __w.Write("        teamselect();\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                __w.Write("    $(document).on(\'click\', \'.leader\', function () {\r\n");
                __w.Write("        leaderselect();\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                // Both functions read the values of the ticked checkboxes in document order and
                // store them joined by commas. For example, teams with values 2 and 5 ticked give
                // "2,5" in #teams. With none ticked, the field becomes an empty string.
                __w.Write("    function teamselect() {\r\n");
                __w.Write("        var ids = \'\';\r\n");
                __w.Write("        $(\'.team:checked\').each(function () {\r\n");
                __w.Write("            if (ids != \'\') ids += \',\';\r\n");
                __w.Write("            ids += $(this).val();\r\n");
                __w.Write("        });\r\n");
                __w.Write("        $(\'#teams\').val(ids);\r\n");
                __w.Write("    }\r\n");
                __w.Write("\r\n");
                __w.Write("    function leaderselect() {\r\n");
                __w.Write("        var ids = \'\';\r\n");
                __w.Write("        $(\'.leader:checked\').each(function () {\r\n");
                __w.Write("            if (ids != \'\') ids += \',\';\r\n");
                __w.Write("            ids += $(this).val();\r\n");
                __w.Write("        });\r\n");
                __w.Write("        $(\'#leaders\').val(ids);\r\n");
                __w.Write("    }\r\n");
                __w.Write("\r\n");
                // Opens a nested dialog that lists agents, using copyfromagent with senddata=1.
                // The callback gets that dialog's JSON result. On error it shows Emsg in an alert.
                // On success, row 0 of AddedRows holds the active flag and the permission value.
                // Each later row holds a team id and a second value. A second value of "2" also
                // ticks, enables and un-greys that team's leader box.
                __w.Write("    $(document).on(\'click\', \'#selectagentconfig\', function (e) {\r\n");
                __w.Write("        e.preventDefault();\r\n");
                __w.Write("        StandardAppendDialog(\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=copyfromagent&senddata=1\', \'" +
                        "Select agent configuration\', function (data) {\r\n");
                __w.Write("            data = JSON.parse(data);\r\n");
                __w.Write("            if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n");
                __w.Write("            else {\r\n");
                __w.Write("                $(\'#selectuserfrm .leader\').attr(\'disabled\', \'disabled\');\r\n");
                __w.Write("                $(\'#selectuserfrm .leader\').parent().css(\'color\', \'grey\');\r\n");
                // Every checkbox in the form is unticked, and every leader box disabled and
                // greyed, before the copied settings are applied. This way the result reflects
                // only the chosen agent. For example, AddedRows [["1","4"],["3","1"],["6","2"]]
                // sets permission 4, ticks #active, ticks team 3, and ticks team 6 together with
                // its leader.
                __w.Write("                $(\'#selectuserfrm input[type=\"checkbox\"]\').prop(\'checked\', false);\r\n");
                __w.Write("                $(\'#selectpermission\').val(data.AddedRows[0][1]);\r\n");
                __w.Write("                $(\'#active\').prop(\'checked\', data.AddedRows[0][0] == \'1\' ? true : false)" +
                        ";\r\n");
                __w.Write("                for (var i = 1; i < data.AddedRows.length; i++) {\r\n");
                __w.Write("                    $(\'#team\' + data.AddedRows[i][0]).prop(\'checked\', true);\r\n");
                __w.Write("                    if (data.AddedRows[i][1] == \'2\') {\r\n");
                __w.Write("                        $(\'#teamleader\' + data.AddedRows[i][0]).prop(\'checked\', true);\r\n" +
                        "                        $(\'#teamleader\' + data.AddedRows[i][0]).prop(\'disabled\', false);\r\n" +
                        "                        $(\'#teamleader\' + data.AddedRows[i][0]).parent().css(\'color\', \'inhe" +
                        "rit\');\r\n");
                __w.Write("                    }\r\n");
                __w.Write("                }\r\n");
                __w.Write("\r\n");
                // Setting checkboxes with prop does not fire their click handlers. So the hidden
                // #teams and #leaders lists are rebuilt explicitly here, after the copy.
                __w.Write("                teamselect();\r\n");
                __w.Write("                leaderselect();\r\n");
                __w.Write("            }\r\n");
                __w.Write("        });\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                // The data-all attribute, "0" or "1", records which way the button toggles next.
                // Selecting triggers a real click on each unticked team, so the per-row handler
                // enables the leader boxes and updates #teams. Deselecting clicks each ticked
                // team. Then the flag and the label are flipped.
                __w.Write("    $(document).off(\'click\', \'#selectallteams\');\r\n");
                __w.Write("    $(document).on(\'click\', \'#selectallteams\', function (e) {\r\n");
                __w.Write("        e.preventDefault();\r\n");
                __w.Write("        if ($(this).attr(\'data-all\') == \'0\') {\r\n");
                __w.Write("            $(\'#agentteamstbl .team:not(:checked)\').trigger(\'click\');\r\n");
                __w.Write("            $(this).attr(\'data-all\', \'1\');\r\n");
                __w.Write("            $(this).html(\'Deselect all teams\');\r\n");
                __w.Write("        }\r\n");
                __w.Write("        else {\r\n");
                __w.Write("            $(\'#agentteamstbl .team:checked\').trigger(\'click\');\r\n");
                __w.Write("            $(this).attr(\'data-all\', \'0\');\r\n");
                __w.Write("            $(this).html(\'Select all teams\');\r\n");
                __w.Write("        }\r\n");
                __w.Write("    });\r\n");
                // When data-all is "0", every unticked team is clicked first, which enables its
                // leader box. Then every leader box in #agentteamstbl is ticked through prop. The
                // other branch unticks the leader boxes the same way. The flag and the label flip
                // in both cases.
                __w.Write("    $(document).off(\'click\', \'#selectallleaders\');\r\n");
                __w.Write("    $(document).on(\'click\', \'#selectallleaders\', function(e) {\r\n");
                __w.Write("        e.preventDefault();\r\n");
                __w.Write("        if ($(this).attr(\'data-all\') == \'0\') {\r\n");
                __w.Write("            $(\'#agentteamstbl .team:not(:checked)\').trigger(\'click\');\r\n");
                __w.Write("            $(\'#agentteamstbl .leader\').prop(\'checked\', true);\r\n");
                __w.Write("            $(this).attr(\'data-all\', \'1\');\r\n");
                __w.Write("            $(this).html(\'Deselect all leaders\');\r\n");
                __w.Write("        }\r\n");
                __w.Write("        else {\r\n");
                __w.Write("            $(\'#agentteamstbl .team:not(:checked)\').trigger(\'click\');\r\n");
                __w.Write("            $(\'#agentteamstbl .leader\').prop(\'checked\', false);\r\n");
                __w.Write("            $(this).attr(\'data-all\', \'0\');\r\n");
                __w.Write("            $(this).html(\'Select all leaders\');\r\n");
                __w.Write("        }\r\n");
                __w.Write("    });\r\n");
                __w.Write("</script>\r\n");
                __w.Write("\r\n");
                __w.Write("    ");
                // Controls[2] holds the picker form. It contains the elements the script uses,
                // such as #usertxt, #userSelect, #agentteamstbl, #teams and #leaders.
                parameterContainer.Controls[2].RenderControl(__w);
                __w.Write("\r\n");
                __w.Write("    \r\n");
                return;
            }
            // Postbacks skip this whole block. Both changeteams and selectteams get the same
            // team-and-leader script and render the same Controls[3].
            if ((this.IsPostBack != true)) {
                if (((this.Request["action"] == "changeteams") 
                            || (this.Request["action"] == "selectteams"))) {
                    __w.Write("\r\n");
                    __w.Write("<style type=\"text/css\">\r\n");
                    // The !important overrides remove the dialog's height caps, so a long team
                    // table grows the dialog. overflow-y: auto adds a scrollbar when the content
                    // still runs past it.
                    __w.Write("    #DialogLoader\r\n");
                    __w.Write("    {\r\n");
                    __w.Write("        height: auto !important;\r\n");
                    __w.Write("        max-height: none !important;\r\n");
                    __w.Write("        max-width: none !important;\r\n");
                    __w.Write("        overflow-y: auto;\r\n");
                    __w.Write("    }\r\n");
                    __w.Write("</style>\r\n");
                    __w.Write("<script nonce=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                    __w.Write("\" type=\"text/javascript\">\r\n");
                    // When the page is ready, #teams and #leaders are filled from the checkboxes
                    // the server rendered as ticked. Submitting without touching anything
                    // therefore still sends the current assignment rather than empty lists.
                    __w.Write("    $(document).ready(function () {\r\n");
                    __w.Write("        teamselect();\r\n");
                    __w.Write("        leaderselect();\r\n");
                    __w.Write("    });\r\n");
                    __w.Write("\r\n");
                    __w.Write("    $(document).off(\'click\', \'.team\');\r\n");
                    __w.Write("    $(document).on(\'click\', \'.team\', function () {\r\n");
                    __w.Write("        if ($(this).prop(\'checked\')) {\r\n");
                    __w.Write("            $(this).closest(\'tr\').find(\'.leaderlbl\').css(\'color\', \'inherit\');\r\n");
                    __w.Write("            $(this).closest(\'tr\').find(\'.leader\').removeAttr(\'disabled\');\r\n");
                    __w.Write("        }\r\n");
                    __w.Write("        else {\r\n");
                    __w.Write("            $(this).closest(\'tr\').find(\'.leaderlbl\').css(\'color\', \'#aaa\');\r\n");
                    __w.Write("            $(this).closest(\'tr\').find(\'.leader\').attr(\'disabled\', \'disabled\');\r\n");
                    __w.Write("            $(this).closest(\'tr\').find(\'.leader\').attr(\'checked\', false);\r\n");
                    __w.Write("            leaderselect();\r\n");
                    __w.Write("        }\r\n");
                    __w.Write("        teamselect();\r\n");
                    __w.Write("    });\r\n");
                    __w.Write("\r\n");
                    __w.Write("    $(document).off(\'click\', \'.leader\');\r\n");
                    __w.Write("    $(document).on(\'click\', \'.leader\', function () {\r\n");
                    __w.Write("        leaderselect();\r\n");
                    __w.Write("    });\r\n");
                    __w.Write("\r\n");
                    __w.Write("    function teamselect() {\r\n");
                    __w.Write("        var ids = \'\';\r\n");
                    __w.Write("        $(\'.team:checked\').each(function () {\r\n");
                    __w.Write("            if (ids != \'\') ids += \',\';\r\n");
                    __w.Write("            ids += $(this).val();\r\n");
                    __w.Write("        });\r\n");
                    __w.Write("        $(\'#teams\').val(ids);\r\n");
                    __w.Write("    }\r\n");
                    __w.Write("\r\n");
                    __w.Write("    function leaderselect() {\r\n");
                    __w.Write("        var ids = \'\';\r\n");
                    __w.Write("        $(\'.leader:checked\').each(function () {\r\n");
                    __w.Write("            if (ids != \'\') ids += \',\';\r\n");
                    __w.Write("            ids += $(this).val();\r\n");
                    __w.Write("        });\r\n");
                    __w.Write("        $(\'#leaders\').val(ids);\r\n");
                    __w.Write("    }\r\n");
                    __w.Write("\r\n");
                    __w.Write("    $(document).off(\'click\', \'#selectallteams\');\r\n");
                    __w.Write("    $(document).on(\'click\', \'#selectallteams\', function (e) {\r\n");
                    __w.Write("        e.preventDefault();\r\n");
                    __w.Write("        if ($(this).attr(\'data-all\') == \'0\') {\r\n");
                    __w.Write("            $(\'#agentteamstbl .team:not(:checked)\').trigger(\'click\');\r\n");
                    __w.Write("            $(this).attr(\'data-all\', \'1\');\r\n");
                    // The button label is rebuilt as an icon plus text. PathPrefix is written into
                    // the image path, so the icon resolves from the site root wherever the dialog
                    // is hosted.
                    __w.Write("            $(this).html(\'<img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/red_cross.png\" width=\"16\" height=\"16\"/>&nbsp; Deselect all teams\');\r\n");
                    __w.Write("        }\r\n");
                    __w.Write("        else {\r\n");
                    __w.Write("            $(\'#agentteamstbl .team:checked\').trigger(\'click\');\r\n");
                    // Deselecting also clicks every ticked leader, so each leader's handler runs
                    // and #leaders is recomputed. The #selectallleader label is reset too, because
                    // no leader is left ticked.
                    __w.Write("            $(\'#agentteamstbl .leader:checked\').trigger(\'click\');\r\n");
                    __w.Write("            $(this).attr(\'data-all\', \'0\');\r\n");
                    __w.Write("            $(this).html(\'<img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tick.png\" />&nbsp; Select all teams\');\r\n");
                    __w.Write("            $(\'#selectallleader\').html(\'<img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tick.png\" width=\"16\" height=\"16\"/>&nbsp; Select all leaders\');\r\n");
                    __w.Write("        }\r\n");
                    __w.Write("    });\r\n");
                    __w.Write("\r\n");
                    // The select-all-leaders toggle in this form uses the id #selectallleader,
                    // singular. The picker form uses #selectallleaders. Selecting clicks unticked
                    // teams, then leader boxes, and switches both button labels to their
                    // "Deselect" form. Deselecting clicks only the ticked leaders and leaves the
                    // teams ticked.
                    __w.Write("    $(document).off(\'click\', \'#selectallleader\');\r\n");
                    __w.Write("    $(document).on(\'click\', \'#selectallleader\', function (e) {\r\n");
                    __w.Write("        e.preventDefault();\r\n");
                    __w.Write("        if ($(this).attr(\'data-all\') == \'0\') {\r\n");
                    __w.Write("            $(\'#agentteamstbl .team:not(:checked)\').trigger(\'click\');\r\n");
                    __w.Write("            $(\'#agentteamstbl .leader:unchecked\').trigger(\'click\');\r\n");
                    __w.Write("            $(this).attr(\'data-all\', \'1\');\r\n");
                    __w.Write("            $(\'#selectallteams\').html(\'<img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/red_cross.png\" width=\"16\" height=\"16\"/>&nbsp; Deselect all teams\');\r\n");
                    __w.Write("            $(this).html(\'<img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/red_cross.png\" width=\"16\" height=\"16\"/>&nbsp; Deselect all leaders\');\r\n");
                    __w.Write("        }\r\n");
                    __w.Write("        else {\r\n");
                    __w.Write("            $(\'#agentteamstbl .leader:checked\').trigger(\'click\');\r\n");
                    __w.Write("            $(this).attr(\'data-all\', \'0\');\r\n");
                    __w.Write("            $(this).html(\'<img src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tick.png\" width=\"16\" height=\"16\"/>&nbsp; Select all leaders\');\r\n");
                    __w.Write("        }\r\n");
                    __w.Write("    });\r\n");
                    __w.Write("</script>\r\n");
                    __w.Write("\r\n");
                    __w.Write("    ");
                    parameterContainer.Controls[3].RenderControl(__w);
                    __w.Write("\r\n");
                    return;
                }
            }
            // First, non-postback load of the add-permission form. It writes one script handler
            // per listed parent checkbox, then renders Controls[4].
            if (((this.IsPostBack != true) 
                        && (this.Request["action"] == "addpermission"))) {
                __w.Write("\r\n");
                __w.Write("    <style type=\"text/css\">\r\n");
                __w.Write("        #frmaddpermission * {\r\n");
                __w.Write("            white-space: nowrap;\r\n");
                __w.Write("        }\r\n");
                __w.Write("    </style>\r\n");
                __w.Write("\r\n");
                __w.Write("    <script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write("\" type=\"text/javascript\">\r\n");
                // Each of the six handlers watches one parent checkbox whose id is permission_
                // followed by a fixed number. HtmlEncode of an int simply writes its digits.
                // Ticking the parent enables and ticks every input in the table inside its
                // grandparent element. Unticking disables and unticks them all, so child options
                // are never sent without their parent.
                __w.Write("        $(document).on(\'change\', \'#permission_");
                __w.Write(System.Web.HttpUtility.HtmlEncode(1));
                __w.Write("\', function () {\r\n");
                __w.Write("            if ($(this).prop(\'checked\')) {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n");
                __w.Write("            }\r\n");
                __w.Write("            else {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'disabled\', true);\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', false);\r\n");
                __w.Write("            }\r\n");
                __w.Write("        });\r\n");
                __w.Write("\r\n");
                __w.Write("        $(document).on(\'change\', \'#permission_");
                __w.Write(System.Web.HttpUtility.HtmlEncode(5));
                __w.Write("\', function () {\r\n");
                __w.Write("            if ($(this).prop(\'checked\')) {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n");
                __w.Write("            }\r\n");
                __w.Write("            else {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'disabled\', true);\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', false);\r\n");
                __w.Write("            }\r\n");
                __w.Write("        });\r\n");
                __w.Write("\r\n");
                __w.Write("        $(document).on(\'change\', \'#permission_");
                __w.Write(System.Web.HttpUtility.HtmlEncode(29));
                __w.Write("\', function () {\r\n");
                __w.Write("            if ($(this).prop(\'checked\')) {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n");
                __w.Write("            }\r\n");
                __w.Write("            else {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'disabled\', true);\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', false);\r\n");
                __w.Write("            }\r\n");
                __w.Write("        });\r\n");
                __w.Write("\r\n");
                __w.Write("        $(document).on(\'change\', \'#permission_");
                __w.Write(System.Web.HttpUtility.HtmlEncode(44));
                __w.Write("\', function () {\r\n");
                __w.Write("            if ($(this).prop(\'checked\')) {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n");
                __w.Write("            }\r\n");
                __w.Write("            else {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'disabled\', true);\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', false);\r\n");
                __w.Write("            }\r\n");
                __w.Write("        });\r\n");
                __w.Write("\r\n");
                __w.Write("        $(document).on(\'change\', \'#permission_");
                __w.Write(System.Web.HttpUtility.HtmlEncode(15));
                __w.Write("\', function () {\r\n");
                __w.Write("            if ($(this).prop(\'checked\')) {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n");
                __w.Write("            }\r\n");
                __w.Write("            else {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'disabled\', true);\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', false);\r\n");
                __w.Write("            }\r\n");
                __w.Write("        });\r\n");
                __w.Write("\r\n");
                __w.Write("        $(document).on(\'change\', \'#permission_");
                __w.Write(System.Web.HttpUtility.HtmlEncode(53));
                __w.Write("\', function () {\r\n");
                __w.Write("            if ($(this).prop(\'checked\')) {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n");
                __w.Write("            }\r\n");
                __w.Write("            else {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'disabled\', true);\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', false);\r\n");
                __w.Write("            }\r\n");
                __w.Write("        });\r\n");
                __w.Write("    </script>\r\n");
                __w.Write("    ");
                // Controls[4] is the add-permission form. Its ids must include the permission_
                // numbers bound above for the cascading behaviour to work.
                parameterContainer.Controls[4].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // Same cascading parent-and-child handlers as the add-permission branch, with the same
            // six ids. They are paired with the #frmchangepermission styling and with Controls[5].
            if (((this.IsPostBack != true) 
                        && (this.Request["action"] == "changepermission"))) {
                __w.Write("\r\n");
                __w.Write("    <style type=\"text/css\">\r\n");
                __w.Write("        #frmchangepermission * {\r\n");
                __w.Write("            white-space: nowrap;\r\n");
                __w.Write("        }\r\n");
                __w.Write("    </style>\r\n");
                __w.Write("    <script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write("\" type=\"text/javascript\">\r\n");
                __w.Write("        $(document).on(\'change\', \'#permission_");
                __w.Write(System.Web.HttpUtility.HtmlEncode(1));
                __w.Write("\', function () {\r\n");
                __w.Write("            if ($(this).prop(\'checked\')) {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n");
                __w.Write("            }\r\n");
                __w.Write("            else {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'disabled\', true);\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', false);\r\n");
                __w.Write("            }\r\n");
                __w.Write("        });\r\n");
                __w.Write("\r\n");
                __w.Write("        $(document).on(\'change\', \'#permission_");
                __w.Write(System.Web.HttpUtility.HtmlEncode(5));
                __w.Write("\', function () {\r\n");
                __w.Write("            if ($(this).prop(\'checked\')) {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n");
                __w.Write("            }\r\n");
                __w.Write("            else {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'disabled\', true);\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', false);\r\n");
                __w.Write("            }\r\n");
                __w.Write("        });\r\n");
                __w.Write("\r\n");
                __w.Write("        $(document).on(\'change\', \'#permission_");
                __w.Write(System.Web.HttpUtility.HtmlEncode(29));
                __w.Write("\', function () {\r\n");
                __w.Write("            if ($(this).prop(\'checked\')) {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n");
                __w.Write("            }\r\n");
                __w.Write("            else {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'disabled\', true);\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', false);\r\n");
                __w.Write("            }\r\n");
                __w.Write("        });\r\n");
                __w.Write("\r\n");
                __w.Write("        $(document).on(\'change\', \'#permission_");
                __w.Write(System.Web.HttpUtility.HtmlEncode(44));
                __w.Write("\', function () {\r\n");
                __w.Write("            if ($(this).prop(\'checked\')) {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n");
                __w.Write("            }\r\n");
                __w.Write("            else {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'disabled\', true);\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', false);\r\n");
                __w.Write("            }\r\n");
                __w.Write("        });\r\n");
                __w.Write("\r\n");
                __w.Write("        $(document).on(\'change\', \'#permission_");
                __w.Write(System.Web.HttpUtility.HtmlEncode(15));
                __w.Write("\', function () {\r\n");
                __w.Write("            if ($(this).prop(\'checked\')) {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n");
                __w.Write("            }\r\n");
                __w.Write("            else {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'disabled\', true);\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', false);\r\n");
                __w.Write("            }\r\n");
                __w.Write("        });\r\n");
                __w.Write("\r\n");
                __w.Write("        $(document).on(\'change\', \'#permission_");
                __w.Write(System.Web.HttpUtility.HtmlEncode(53));
                __w.Write("\', function () {\r\n");
                __w.Write("            if ($(this).prop(\'checked\')) {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n");
                __w.Write("            }\r\n");
                __w.Write("            else {\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'disabled\', true);\r\n");
                __w.Write("                $(this).parent().parent().find(\'table input\').prop(\'checked\', false);\r\n");
                __w.Write("            }\r\n");
                __w.Write("        });\r\n");
                __w.Write("    </script>\r\n");
                __w.Write("    ");
                parameterContainer.Controls[5].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // First, non-postback load of the team-type editor. setids runs when the page is
            // ready, so #typeids already holds the types the server rendered as ticked. Every
            // later change to a row in #ttypes rebuilds the list.
            if (((this.IsPostBack != true) 
                        && (this.Request["action"] == "alterteamstypes"))) {
                __w.Write("\r\n");
                __w.Write("\r\n");
                // Team rows given the selectedteam class are shown with a light blue background.
                __w.Write("<style type=\"text/css\">\r\n");
                __w.Write("    .selectedteam\r\n");
                __w.Write("    {\r\n");
                __w.Write("        background-color: lightblue;   \r\n");
                __w.Write("    }\r\n");
                __w.Write("</style>\r\n");
                __w.Write("\r\n");
                __w.Write("<script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write("\" type=\"text/javascript\">\r\n");
                __w.Write("    $(document).ready(function () {\r\n");
                __w.Write("        setids();\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                __w.Write("    $(document).off(\'change\', \'#ttypes tr\');\r\n");
                __w.Write("    $(document).on(\'change\', \'#ttypes tr\', function () {\r\n");
                __w.Write("        setids();\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                __w.Write("    function setids() {\r\n");
                __w.Write("        var ids = \'\';\r\n");
                __w.Write("        $(\'#ttypes tr\').each(function () {\r\n");
                __w.Write("            if ($(this).find(\'input\').prop(\'checked\')) {\r\n");
                __w.Write("                if (ids != \'\') ids += \',\';\r\n");
                __w.Write("                ids += $(this).find(\'input\').data(\'tid\');\r\n");
                __w.Write("            }\r\n");
                __w.Write("        });\r\n");
                __w.Write("        $(\'#typeids\').val(ids);\r\n");
                __w.Write("    }\r\n");
                __w.Write("</script>\r\n");
                __w.Write("\r\n");
                __w.Write("    ");
                parameterContainer.Controls[6].RenderControl(__w);
                __w.Write("    \r\n");
                return;
            }
            // First, non-postback load of the agent list used for copying. The first dialog button
            // starts disabled and stays disabled until an agent is chosen, so the dialog cannot
            // confirm with no selection.
            if (((this.IsPostBack != true) 
                        && (this.Request["action"] == "copyfromagent"))) {
                __w.Write("\r\n");
                __w.Write("<style type=\"text/css\">\r\n");
                __w.Write("      \r\n");
                __w.Write("    #agentsearch {\r\n");
                __w.Write("        float: left;        \r\n");
                __w.Write("        max-height: 160px;        \r\n");
                __w.Write("        width: 100%;\r\n");
                __w.Write("        border-bottom: 1px solid #a5a5a5;\r\n");
                __w.Write("        margin-bottom: 5px;\r\n");
                __w.Write("    }\r\n");
                __w.Write("    #agentsearchtxt \r\n");
                __w.Write("    {\r\n");
                __w.Write("        float: left;        \r\n");
                __w.Write("        max-height: 160px;        \r\n");
                __w.Write("        width: 98%;\r\n");
                __w.Write("    }\r\n");
                __w.Write("</style>\r\n");
                __w.Write("<script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write("\" type=\"text/javascript\">\r\n");
                __w.Write("    $(document).ready(function () {\r\n");
                __w.Write("        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n" +
                        "");
                __w.Write("        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                // Filtering is debounced at 500 ms. Each keyup restarts the timer, so only the
                // last pause in typing runs refillAgentlist.
                __w.Write("    $(document).on(\'keyup\', \'#agentsearchtxt\', function () {\r\n");
                __w.Write("        clearTimeout(window.timeout);\r\n");
                __w.Write("        window.timeout = setTimeout(function () { refillAgentlist(); }, 500);\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                // Defines a case-insensitive :Contains pseudo-selector. m[3] is the text inside
                // the parentheses, and both sides are upper-cased before the substring test. For
                // example, a search for "ann" matches an option reading "Anna". An element with no
                // text counts as an empty string.
                __w.Write("    jQuery.expr[\':\'].Contains = function (a, i, m) {\r\n");
                __w.Write("        return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperC" +
                        "ase()) >= 0;\r\n");
                __w.Write("    };\r\n");
                __w.Write("\r\n");
                // An empty search shows every option. Otherwise all options are hidden and only
                // the matches shown. Any selection is then cleared and the first button disabled
                // again, so an option hidden by the filter cannot stay selected with the button
                // active.
                __w.Write("    function refillAgentlist() {\r\n");
                __w.Write("        var search = $(\'#agentsearchtxt\').val();\r\n");
                __w.Write("        if (search == \'\') $(\"#agentselect option\").show();\r\n");
                __w.Write("        else {\r\n");
                __w.Write("            $(\"#agentselect option\").hide();\r\n");
                __w.Write("            $(\"#agentselect option:Contains(\'\" + search + \"\')\").show();\r\n");
                __w.Write("        }\r\n");
                __w.Write("        $(\"#agentselect option\").removeAttr(\'selected\');\r\n");
                __w.Write("        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n" +
                        "");
                __w.Write("        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n");
                __w.Write("    }\r\n");
                __w.Write("\r\n");
                // Choosing an agent from the list removes the disabled state and class from the
                // first dialog button, which allows the copy to be confirmed.
                __w.Write("    $(document).off(\'change\', \'#agentselect\');\r\n");
                __w.Write("    $(document).on(\'change\', \'#agentselect\', function () {\r\n");
                __w.Write("        $(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\")" +
                        ";\r\n");
                __w.Write("        $(\".ui-dialog-buttonset button:first-child\").removeAttr(\'disabled\');\r\n");
                __w.Write("    });\r\n");
                __w.Write("</script>\r\n");
                __w.Write("\r\n");
                __w.Write("    ");
                parameterContainer.Controls[7].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // First, non-postback load of the transfer dialog. It works like the copy dialog, with
            // two differences: a click on the list enables the button, and the filter does not
            // clear the current selection.
            if (((this.IsPostBack != true) 
                        && (this.Request["action"] == "transferfromagent"))) {
                __w.Write("\r\n");
                __w.Write("<style type=\"text/css\">\r\n");
                __w.Write("    #DialogLoader {\r\n");
                __w.Write("        padding: 0;\r\n");
                __w.Write("    }\r\n");
                __w.Write("    #agentsearch {\r\n");
                __w.Write("        float: left;        \r\n");
                __w.Write("        max-height: 160px;        \r\n");
                __w.Write("        width: 100%;\r\n");
                __w.Write("        border-bottom: 1px solid #a5a5a5;\r\n");
                __w.Write("        margin-bottom: 5px;\r\n");
                __w.Write("    }\r\n");
                __w.Write("    #agentsearchtxt \r\n");
                __w.Write("    {\r\n");
                __w.Write("        float: left;        \r\n");
                __w.Write("        max-height: 160px;        \r\n");
                __w.Write("        width: 98%;\r\n");
                __w.Write("    }\r\n");
                __w.Write("</style>\r\n");
                __w.Write("<script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write("\" type=\"text/javascript\">\r\n");
                __w.Write("    $(document).ready(function () {\r\n");
                __w.Write("        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n" +
                        "");
                __w.Write("        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                __w.Write("    $(document).on(\'keyup\', \'#agentsearchtxt\', function () {\r\n");
                __w.Write("        clearTimeout(window.timeout);\r\n");
                __w.Write("        window.timeout = setTimeout(function () { refillAgentlist(); }, 500);\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                __w.Write("    jQuery.expr[\':\'].Contains = function (a, i, m) {\r\n");
                __w.Write("        return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperC" +
                        "ase()) >= 0;\r\n");
                __w.Write("    };\r\n");
                __w.Write("\r\n");
                __w.Write("    function refillAgentlist() {\r\n");
                __w.Write("        var search = $(\'#agentsearchtxt\').val();\r\n");
                __w.Write("        if (search == \'\') $(\"#agentselect option\").show();\r\n");
                __w.Write("        else {\r\n");
                __w.Write("            $(\"#agentselect option\").hide();\r\n");
                __w.Write("            $(\"#agentselect option:Contains(\'\" + search + \"\')\").show();\r\n");
                __w.Write("        }\r\n");
                __w.Write("        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n" +
                        "");
                __w.Write("        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n");
                __w.Write("    }\r\n");
                __w.Write("\r\n");
                __w.Write("    $(document).off(\'click\', \'#agentselect\');\r\n");
                __w.Write("    $(document).on(\'click\', \'#agentselect\', function () {\r\n");
                __w.Write("        $(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\")" +
                        ";\r\n");
                __w.Write("        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n");
                __w.Write("    });\r\n");
                __w.Write("</script>\r\n");
                __w.Write("\r\n");
                __w.Write("    ");
                parameterContainer.Controls[8].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // First, non-postback load of the edit form for an existing user. The id from the
            // request is fed into the upload URL, and the form is rendered from Controls[9].
            if (((this.IsPostBack != true) 
                        && (this.Request["action"] == "editclientdata"))) {
                __w.Write("\r\n");
                __w.Write("<script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write("\" type=\"text/javascript\">\r\n");
                __w.Write("    $(document).ready(function () {\r\n");
                // The inputs and text areas of the directory-data table are disabled, so those
                // values are display-only. When #addata is present, the form is widened to 850px
                // to fit the extra column.
                __w.Write("        $(\'#edituseradtable input, #edituseradtable textarea\').attr(\'disabled\', \'dis" +
                        "abled\');\r\n");
                __w.Write("        if ($(\'#addata\').length != 0) $(\'#frmeditclientdata\').css(\'width\', \'850px\');" +
                        "\r\n");
                __w.Write("\r\n");
                __w.Write("        teamselect();\r\n");
                __w.Write("        leaderselect();\r\n");
                __w.Write("    });\r\n");
                __w.Write("    $(document).off(\'click\', \'#newuserpic\');\r\n");
                __w.Write("    $(document).on(\'click\', \'#newuserpic\', function (e) {\r\n");
                __w.Write("        e.preventDefault();\r\n");
                // The request id is HTML-encoded and placed inside a quoted JavaScript string that
                // forms the uploadhduserimage URL for this user. That action is served by the
                // upload branch further down.
                __w.Write("        initFileUpload(\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage&id=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                __w.Write("\');\r\n");
                __w.Write("        openFileUploadDialog();\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                __w.Write("    $(document).off(\'click\', \'.team\');\r\n");
                __w.Write("    $(document).on(\'click\', \'.team\', function () {\r\n");
                __w.Write("        if ($(this).prop(\'checked\')) {\r\n");
                __w.Write("            $(this).closest(\'tr\').find(\'.leaderlbl\').css(\'color\', \'inherit\');\r\n");
                __w.Write("            $(this).closest(\'tr\').find(\'.leader\').removeAttr(\'disabled\');\r\n");
                __w.Write("        }\r\n");
                __w.Write("        else {\r\n");
                __w.Write("            $(this).closest(\'tr\').find(\'.leaderlbl\').css(\'color\', \'#aaa\');\r\n");
                __w.Write("            $(this).closest(\'tr\').find(\'.leader\').attr(\'disabled\', \'disabled\');\r\n");
                __w.Write("            $(this).closest(\'tr\').find(\'.leader\').attr(\'checked\', false);\r\n");
                __w.Write("            leaderselect();\r\n");
                __w.Write("        }\r\n");
                __w.Write("        teamselect();\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                __w.Write("    $(document).off(\'click\', \'.leader\');\r\n");
                __w.Write("    $(document).on(\'click\', \'.leader\', function () {\r\n");
                __w.Write("        leaderselect();\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                __w.Write("    function teamselect() {\r\n");
                __w.Write("        var ids = \'\';\r\n");
                __w.Write("        $(\'.team:checked\').each(function () {\r\n");
                __w.Write("            if (ids != \'\') ids += \',\';\r\n");
                __w.Write("            ids += $(this).val();\r\n");
                __w.Write("        });\r\n");
                __w.Write("        $(\'#teams\').val(ids);\r\n");
                __w.Write("    }\r\n");
                __w.Write("\r\n");
                __w.Write("    function leaderselect() {\r\n");
                __w.Write("        var ids = \'\';\r\n");
                __w.Write("        $(\'.leader:checked\').each(function () {\r\n");
                __w.Write("            if (ids != \'\') ids += \',\';\r\n");
                __w.Write("            ids += $(this).val();\r\n");
                __w.Write("        });\r\n");
                __w.Write("        $(\'#leaders\').val(ids);\r\n");
                __w.Write("    }\r\n");
                __w.Write("\r\n");
                __w.Write("    $(document).off(\'click\', \'#selectallteams\');\r\n");
                __w.Write("    $(document).on(\'click\', \'#selectallteams\', function (e) {\r\n");
                __w.Write("        e.preventDefault();\r\n");
                __w.Write("        if ($(this).attr(\'data-all\') == \'0\') {\r\n");
                __w.Write("            $(\'#agentteamstbl .team:not(:checked)\').trigger(\'click\');\r\n");
                // The written line begins with //, so the browser treats it as a script comment.
                // Selecting all teams here clicks only the team boxes.
                __w.Write("            //            $(\'#agentteamstbl .leader:unchecked\').trigger(\'click\');\r\n");
                __w.Write("            $(this).attr(\'data-all\', \'1\');\r\n");
                __w.Write("            $(this).html(\'<img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/red_cross.png\" width=\"16\" height=\"16\"/>&nbsp; Deselect all teams\');\r\n");
                __w.Write("        }\r\n");
                __w.Write("        else {\r\n");
                __w.Write("            $(\'#agentteamstbl .team:checked\').trigger(\'click\');\r\n");
                __w.Write("            $(\'#agentteamstbl .leader:checked\').trigger(\'click\');\r\n");
                __w.Write("            $(this).attr(\'data-all\', \'0\');\r\n");
                __w.Write("            $(this).html(\'<img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tick.png\" />&nbsp; Select all teams\');\r\n");
                __w.Write("            $(\'#selectallleader\').html(\'<img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tick.png\" width=\"16\" height=\"16\"/>&nbsp; Select all leaders\');\r\n");
                __w.Write("        }\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                __w.Write("    $(document).off(\'click\', \'#selectallleader\');\r\n");
                __w.Write("    $(document).on(\'click\', \'#selectallleader\', function (e) {\r\n");
                __w.Write("        e.preventDefault();\r\n");
                __w.Write("        if ($(this).attr(\'data-all\') == \'0\') {\r\n");
                __w.Write("            $(\'#agentteamstbl .team:not(:checked)\').trigger(\'click\');\r\n");
                __w.Write("            $(\'#agentteamstbl .leader:unchecked\').trigger(\'click\');\r\n");
                __w.Write("            $(this).attr(\'data-all\', \'1\');\r\n");
                __w.Write("            $(\'#selectallteams\').html(\'<img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/red_cross.png\" width=\"16\" height=\"16\"/>&nbsp; Deselect all teams\');\r\n");
                __w.Write("            $(this).html(\'<img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/red_cross.png\" width=\"16\" height=\"16\"/>&nbsp; Deselect all leaders\');\r\n");
                __w.Write("        }\r\n");
                __w.Write("        else {\r\n");
                __w.Write("            $(\'#agentteamstbl .leader:checked\').trigger(\'click\');\r\n");
                __w.Write("            $(this).attr(\'data-all\', \'0\');\r\n");
                __w.Write("            $(this).html(\'<img src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/tick.png\" width=\"16\" height=\"16\"/>&nbsp; Select all leaders\');\r\n");
                __w.Write("        }\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                // Clicking an icon that directly follows a checkbox in the form's tables forwards
                // the click to that checkbox, so the icon acts as a toggle for it.
                __w.Write("    $(document).off(\'click\', \'#frmeditclientdata table img\');\r\n");
                __w.Write("    $(document).on(\'click\', \'#frmeditclientdata table img\', function () {\r\n");
                __w.Write("        if ($(this).prev().is(\'input:checkbox\')) $(this).prev().trigger(\'click\');\r\n" +
                        "    });\r\n");
                // Typing in any input or text area of a table row ticks that row's checkbox. This
                // flags the row as edited without the user ticking it by hand.
                __w.Write("    $(document).off(\'keyup\', \'#frmeditclientdata table input, #frmeditclientdata tab" +
                        "le textarea\');\r\n");
                __w.Write("    $(document).on(\'keyup\', \'#frmeditclientdata table input, #frmeditclientdata tabl" +
                        "e textarea\', function () {\r\n");
                __w.Write("        $(this).closest(\'tr\').find(\'input:checkbox\').prop(\'checked\', true);\r\n");
                __w.Write("    });\r\n");
                __w.Write("\r\n");
                // Removing the picture sets the hidden #delimg field to "1" and puts the image
                // back to the address stored in its data-oldsrc attribute. It also hides the image
                // info block. The picture itself is not removed until the form is sent.
                __w.Write("    $(document).on(\'click\', \'#frmeditclientdata #imgInfo #imgDel\', function (e) {\r\n");
                __w.Write("        e.preventDefault();\r\n");
                __w.Write("        $(\'#frmeditclientdata #delimg\').val(\'1\');\r\n");
                __w.Write("        $(\'#frmeditclientdata #picture\').attr(\'src\', $(\'#frmeditclientdata #pictu" +
                        "re\').attr(\'data-oldsrc\'));\r\n");
                __w.Write("        $(\'#frmeditclientdata #imgInfo\').hide();\r\n");
                __w.Write("    });\r\n");
                __w.Write("</script>\r\n");
                __w.Write("    ");
                parameterContainer.Controls[9].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // Non-postback load of the picture-upload frame. It wraps Controls[10] in a body
            // element whose colours follow the current user's dark-mode setting.
            if (((this.IsPostBack != true) 
                        && (this.Request["action"] == "uploadhduserimage"))) {
                bool CurrentUserDarkMode = LS.User.Current().DarkMode;
                __w.Write("\r\n");
                __w.Write("    <body style=\"background: ");
                // In dark mode the background is #1D2125 with white text. Otherwise the page is
                // white with black text.
                __w.Write(CurrentUserDarkMode ? "#1D2125" : "#ffffff");
                __w.Write("; color: ");
                __w.Write(CurrentUserDarkMode ? "#ffffff" : "#000000");
                __w.Write(";\">\r\n");
                __w.Write("    ");
                parameterContainer.Controls[10].RenderControl(__w);
                __w.Write("\r\n");
                __w.Write("    </body>\r\n");
                return;
            }
            if (((this.IsPostBack != true) 
                        && (this.Request["action"] == "userinfo"))) {
                // Runs the user-details query and takes its first row. DataRowCollection's indexer
                // throws when the result has no rows, so an empty result aborts the render with an
                // exception.
                DataRow tblinfo = LS.DB.ExecuteDataset(@"SELECT htblusers.email, htblusers.img, htblusers.name, htblusers.metrocolor, htblusers.description, htblusers.address, htblusers.telephone, htblusers.mobile, htblusers.fax, 
                    htblusers.company, htblagents.active, htblagents.footer, tblADusers.Username AS ADusername, tblADusers.Userdomain AS ADuserdomain, htblcustomticketfilters.title,
                    htblusers.userdomain, htblusers.username
                    FROM         htblusers LEFT OUTER JOIN
                    htblagents ON htblusers.userid = htblagents.userid LEFT OUTER JOIN
                    tblADusers ON htblusers.username = tblADusers.Username").Rows[0];
                __w.Write("\r\n");
                // Writes a "User data" heading followed by a table holding one empty cell.
                __w.Write("    <h2>User data</h2>\r\n");
                __w.Write("    <table style=\"font-family:Arial, Helvetica, sans-serif;font-size: 12px;\">\r\n");
                __w.Write("        \r\n");
                __w.Write("        <tr>\r\n");
                __w.Write("            <td></td>\r\n");
                __w.Write("        </tr>\r\n");
                __w.Write("    </table>\r\n");
                return;
            }
            // First, non-postback load of the local-user picker. It only adds a link colour for
            // #selectuserfrm before rendering Controls[11].
            if ((((this.Request["action"] == "addlocalclients") 
                        && (this.IsPostBack != true)))) {
                __w.Write("\r\n");
                __w.Write("<style type=\"text/css\">\r\n");
                __w.Write("            \r\n");
                __w.Write("    #selectuserfrm a {\r\n");
                __w.Write("        color: #0084B4;\r\n");
                __w.Write("    }\r\n");
                __w.Write("            \r\n");
                __w.Write("</style>\r\n");
                __w.Write("\r\n");
                __w.Write("    ");
                parameterContainer.Controls[11].RenderControl(__w);
                __w.Write("\r\n");
                __w.Write("    \r\n");
                return;
            }
            // This branch has no postback test, so it renders on postbacks as well. Once the page
            // is ready, the first dialog button is removed and the remaining button's text becomes
            // "Close", making the dialog view-only around Controls[12].
            if ((this.Request["action"] == "oldwebroles")) {
                __w.Write("\r\n");
                __w.Write("    <script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write("\" type=\"text/javascript\">\r\n");
                __w.Write("        $(document).ready(function () {\r\n");
                __w.Write("            $(\'#oldwebrolesfrm\').parent().parent().find(\'.ui-dialog-buttonset button:" +
                        "first-child\').remove();\r\n");
                __w.Write("            $(\'#oldwebrolesfrm\').parent().parent().find(\'.ui-dialog-buttonset butto" +
                        "n span\').html(\'Close\');\r\n");
                __w.Write("        });\r\n");
                __w.Write("    </script>\r\n");
                __w.Write("    ");
                parameterContainer.Controls[12].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // First, non-postback load of the role-members manager. The request id is used as the
            // role id in every script call.
            if (((this.Request["action"] == "changemembers") 
                        && (this.IsPostBack != true))) {
                __w.Write("\r\n");
                __w.Write("    <script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write("\" type=\"text/javascript\">\r\n");
                __w.Write("        $(document).ready(function() {\r\n");
                // The OK button is removed and Cancel is relabelled "Close". Changes take effect
                // through the add and remove actions below rather than through one confirm step.
                __w.Write("            $(\'#dialogOK\').remove();\r\n");
                __w.Write("            $(\'#dialogCancel\').text(\'Close\');\r\n");
                __w.Write("        });\r\n");
                __w.Write("\r\n");
                // Opens a nested dialog for addrolemembers with the current role id. The callback
                // parses its JSON. On error it replaces any earlier .verror message in the button
                // pane with the new Emsg and returns false. On success it adds the returned
                // members and returns true.
                __w.Write("        $(document).off(\'click\', \'#addRoleMembers\');\r\n");
                __w.Write("        $(document).on(\'click\', \'#addRoleMembers\', function (e) {\r\n");
                __w.Write("            e.preventDefault();\r\n");
                __w.Write("            StandardAppendDialog(\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addrolemembers&roleid=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                __w.Write("\', \'Add Windows Groups to Role\', function (data) {\r\n");
                __w.Write("                data = JSON.parse(data);\r\n");
                __w.Write("                if (data.Error) {\r\n");
                __w.Write("                    $(\".ui-dialog-buttonpane .verror\").remove();\r\n");
                __w.Write("                    $(\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;\' class=\'v" +
                        "error\' data-cy=\'errormessage\'>  <span class=\'rred\'>\" + data.Emsg + \"</span><br></div" +
                        ">\");\r\n");
                __w.Write("                    return false;\r\n");
                __w.Write("                }\r\n");
                __w.Write("                else {\r\n");
                __w.Write("                    addRowsToRoleGroupsTable(data.ReturnValues);\r\n");
                __w.Write("                    return true;\r\n");
                __w.Write("                }\r\n");
                __w.Write("            });\r\n");
                __w.Write("        });\r\n");
                __w.Write("\r\n");
                __w.Write("        $(document).off(\'click\', \'#addCustomRoleMember\');\r\n");
                __w.Write("        $(document).on(\'click\', \'#addCustomRoleMember\', function (e) {\r\n");
                __w.Write("            e.preventDefault();\r\n");
                __w.Write("            StandardAppendDialog(\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addcustomrolemember&roleid=");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                __w.Write("\', \'Add Custom User or Group to this role\', function (data) {\r\n");
                __w.Write("                data = JSON.parse(data);\r\n");
                __w.Write("                if (data.Error) {\r\n");
                // Errors for the custom-member dialog are placed only in the button pane of the
                // .appendDialog dialog. This keeps the message on the dialog that is open rather
                // than on every dialog pane.
                __w.Write("                    $(\'.appendDialog\').parent().find(\'.ui-dialog-buttonpane .verror\').remo" +
                        "ve();\r\n");
                __w.Write("                    $(\'.appendDialog\').parent().find(\'.ui-dialog-buttonpane\').prepend(\"<div " +
                        "style=\'float: left;\' class=\'verror\' data-cy=\'errormessage\'>  <span class=\'rred\'>\" + data." +
                        "Emsg + \"</span><br></div>\");\r\n");
                __w.Write("                    return false;\r\n");
                __w.Write("                }\r\n");
                __w.Write("                else {\r\n");
                __w.Write("                    addRowsToRoleGroupsTable(data.ReturnValues);\r\n");
                __w.Write("                    return true;\r\n");
                __w.Write("                }\r\n");
                __w.Write("            });\r\n");
                __w.Write("        });\r\n");
                __w.Write("\r\n");
                // After the user confirms, this posts clearrolemembers with the role id. On
                // success it removes every row except the .dummy template, hides the table, shows
                // the "no members" note and refreshes the summary in the main table. Declining the
                // confirmation returns false and sends nothing.
                __w.Write("        $(document).off(\'click\', \'#clearRoleMembers\');\r\n");
                __w.Write("        $(document).on(\'click\', \'#clearRoleMembers\', function (e) {\r\n");
                __w.Write("            e.preventDefault();\r\n");
                __w.Write("            CustomConfirmdialog(\'Are you sure you want to remove all members from this" +
                        " role?\', function (data) {\r\n");
                __w.Write("                if (data) {\r\n");
                __w.Write("                    $.post(\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=clearrolemembers\', { roleid:" +
                        " \'");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                __w.Write("\' }, function (data) {\r\n");
                __w.Write("                        data = JSON.parse(data);\r\n");
                __w.Write("                        if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n");
                __w.Write("                        else {\r\n");
                __w.Write("                            $(\'#roleMembersTable tbody tr:not(.dummy)\').remove();\r\n");
                __w.Write("                            $(\'#roleMembersTable\').hide();\r\n");
                __w.Write("                            $(\'#noRoleMembers\').show();\r\n");
                __w.Write("                            setRoleGroupsInMainTable(\'");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                __w.Write("\');\r\n");
                __w.Write("                        }\r\n");
                __w.Write("                    });\r\n");
                __w.Write("                }\r\n");
                __w.Write("                else return false;\r\n");
                __w.Write("            });\r\n");
                __w.Write("        });\r\n");
                __w.Write("\r\n");
                __w.Write("        $(document).off(\'click\', \'.deleteRoleMember\');\r\n");
                __w.Write("        $(document).on(\'click\', \'.deleteRoleMember\', function (e) {\r\n");
                __w.Write("            e.preventDefault();\r\n");
                // The row, member id and member name are captured before the confirmation opens.
                // The asynchronous callbacks therefore still refer to the clicked row. When the
                // last real row is removed, the table is swapped for the "no members" note.
                __w.Write("            var roleTr = $(this).closest(\'tr\');\r\n");
                __w.Write("            var memberId = roleTr.attr(\'data-memberid\');\r\n");
                __w.Write("            var memberName = roleTr.find(\'.roleMemberName\').text();\r\n");
                __w.Write("            CustomConfirmdialog(\'Are you sure you want to remove this group from this" +
                        " role?\', function (data) {\r\n");
                __w.Write("                if (data) {\r\n");
                __w.Write("                    $.post(\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=deleterolemember\', { membe" +
                        "rid: memberId, roleid: \'");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                __w.Write("\', membername: memberName }, function (data) {\r\n");
                __w.Write("                        data = JSON.parse(data);\r\n");
                __w.Write("                        if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n");
                __w.Write("                        else {\r\n");
                __w.Write("                            roleTr.remove();\r\n");
                __w.Write("                            if ($(\'#roleMembersTable tbody tr:not(.dummy)\').length" +
                        " === 0) {\r\n");
                __w.Write("                                $(\'#roleMembersTable\').hide();\r\n");
                __w.Write("                                $(\'#noRoleMembers\').show();\r\n");
                __w.Write("                            }\r\n");
                __w.Write("                            sortMembersTable();\r\n");
                __w.Write("                            setRoleGroupsInMainTable(\'");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                __w.Write("\');\r\n");
                __w.Write("                        }\r\n");
                __w.Write("                    });\r\n");
                __w.Write("                }\r\n");
                __w.Write("                else return false;\r\n");
                __w.Write("            });\r\n");
                __w.Write("        });\r\n");
                __w.Write("\r\n");
                // Each new member row is a clone of the hidden .dummy template. Clearing its class
                // and style makes it visible and keeps it out of the :not(.dummy) selectors.
                // $.each over an object passes each key as index, so ReturnValues {"12":"GroupA"}
                // produces a row with data-memberid 12 and the name GroupA.
                __w.Write("        function addRowsToRoleGroupsTable(returnValues) {\r\n");
                __w.Write("            $.each(returnValues, function (index, value) {\r\n");
                __w.Write("                var dummyCopy = $(\'#roleMembersTable .dummy\').clone();\r\n");
                __w.Write("                dummyCopy.attr(\'class\', \'\').attr(\'style\', \'\').attr(\'data-memberid" +
                        "\', index);\r\n");
                __w.Write("                dummyCopy.find(\'.roleMemberName\').attr(\'title\', value).text(value);\r\n");
                __w.Write("                $(\'#roleMembersTable tbody\').append(dummyCopy);\r\n");
                __w.Write("            });\r\n");
                __w.Write("\r\n");
                __w.Write("            $(\'#roleMembersTable\').show();\r\n");
                __w.Write("            $(\'#noRoleMembers\').hide();\r\n");
                __w.Write("            sortMembersTable();\r\n");
                __w.Write("            setRoleGroupsInMainTable(\'");
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));
                __w.Write("\');\r\n");
                __w.Write("        }\r\n");
                __w.Write("\r\n");
                // Builds a short and a long list of member names for the role's row in the main
                // permissions table. short holds the first three names, followed by "..." when
                // there are more. long holds all names and becomes the title tooltip. For example,
                // members A to E give short "A, B, C..." and long "A, B, C, D, E". With exactly
                // three members, short is "A, B, C".
                __w.Write("        function setRoleGroupsInMainTable(roleId) {\r\n");
                __w.Write("            var short = \'\';\r\n");
                __w.Write("            var long = \'\';\r\n");
                __w.Write("            var counter = 0;\r\n");
                __w.Write("            $(\'#roleMembersTable tbody tr:not(.dummy)\').each(function () {\r\n");
                __w.Write("                if (counter > 0) {\r\n");
                __w.Write("                    if (counter < 3) {\r\n");
                __w.Write("                        short += \', \';\r\n");
                __w.Write("                    }\r\n");
                __w.Write("                    long += \', \';\r\n");
                __w.Write("                }\r\n");
                __w.Write("                if (counter < 3) short += $(this).text().trim();\r\n");
                __w.Write("                if (counter == 3) {\r\n");
                __w.Write("                    short += \'...\';\r\n");
                __w.Write("                }\r\n");
                __w.Write("                long += $(this).text().trim();\r\n");
                __w.Write("\r\n");
                __w.Write("                counter++;\r\n");
                __w.Write("            });\r\n");
                // The role's row is found by matching the exact text of a .permissionid cell to
                // roleId. The summary is written into the cell right after it.
                __w.Write("            $(\'#tblpermissions \').find(\'.permissionid\').filter(function () {\r\n");
                __w.Write("                return $(this).text() === roleId;\r\n");
                __w.Write("            }).next().text(short).attr(\'title\', long);\r\n");
                __w.Write("        }\r\n");
                __w.Write("\r\n");
                // Rows are sorted by member name with localeCompare and appended back in that
                // order. Appending an existing row moves it rather than copying it.
                __w.Write("        function sortMembersTable() {\r\n");
                __w.Write("            var tbody = $(\'#roleMembersTable tbody\');\r\n");
                __w.Write("             tbody.find(\'tr\').sort(function (a, b) {\r\n");
                __w.Write("                 return $(\'td.roleMemberName\', a).text().localeCompare($(\'td.roleMembe" +
                        "rName\', b).text());\r\n");
                __w.Write("             }).appendTo(tbody);\r\n");
                // If the dialog's bottom edge plus a 50px margin runs past the window, the dialog
                // is moved up to the current scroll position. For example, a height of 600 with
                // top 200 in a 700px window gives 850 > 700, so top is set to scrollTop.
                __w.Write("            if (parseInt($(\'#DialogLoader\').height()) + 50 + parseInt($(\'#DialogLoader" +
                        "\').parent().css(\'top\')) > parseInt($(window).height())) {\r\n");
                __w.Write("                $(\'#DialogLoader\').parent().css(\'top\', parseInt($(window).scrollTop()" +
                        ") + \'px\');\r\n");
                __w.Write("            }\r\n");
                __w.Write("        }\r\n");
                __w.Write("    </script>\r\n");
                __w.Write("    ");
                parameterContainer.Controls[13].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // First, non-postback load of the custom-member form. It renders Controls[14] with no
            // added script.
            if ((((this.Request["action"] == "addcustomrolemember") 
                        && (this.IsPostBack != true)))) {
                parameterContainer.Controls[14].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            // Last branch, using Controls[15]. It has no return because nothing follows it in the
            // method.
            if ((((this.Request["action"] == "addrolemembers") 
                        && (this.IsPostBack != true)))) {
                parameterContainer.Controls[15].RenderControl(__w);
                __w.Write("\r\n");
            }
        }
    }
}
