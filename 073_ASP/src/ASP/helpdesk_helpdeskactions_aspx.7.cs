/*
 * Builds the markup for one helpdesk pop-up dialog per request, chosen by the "action" query
 * value. One render method walks a chain of if blocks in fixed order. The first block whose
 * action, and usually !IsPostBack, matches writes its CSS and jQuery script, renders one child of
 * parameterContainer by a fixed index, and returns. The blocks that render a child use indices 0
 * to 32 in the order they appear. Client scripts share browser globals such as window.timeout and
 * window.popuppage, and they rebind handlers with off/on so that reopening a dialog does not stack
 * duplicate handlers.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    
    
    /// <summary>
    ///helpdesk_helpdeskactions_aspx 的类。
    ///</summary>
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Writes straight to __w, so each block's text appears in the response exactly where it is
        /// written, around the child control it renders. Every dialog block but the last ends with
        /// return, which skips all remaining action tests. A block whose own condition includes a
        /// permission or access test does not return when that test fails. Control then drops
        /// through to the later tests, and because each later test names a different action, the
        /// method usually ends with nothing written. A request whose action matches no block also
        /// produces no output from this method.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
 // Every action except getattachement gets a buffered response marked no-cache with Expires = -1,
 // so the browser fetches each dialog anew instead of reusing an earlier copy. That matters
 // because the markup depends on the current user and ticket. The attachment action keeps the
 // response defaults. The assign block that follows serves both assigntickets and assignnewticket,
 // and only on a first GET, not on a postback. Its styles size the two agent lists, one per tab,
 // and mark the picked row with the selectedagent class that the click handlers toggle.
 if (Request["action"] != "getattachement") { Response.BufferOutput = true; Response.CacheControl = "no-cache"; Response.Expires = -1; } if (!IsPostBack && (Request["action"] == "assigntickets" || Request["action"] == "assignnewticket")) { 
            __w.Write("\r\n<style type=\"text/css\">\r\n    #selectagent, #selectagent2\r\n    {\r\n        width: 450px;\r\n        float: left;\r\n        height: 315px;\r\n        margin: 0;\r\n        padding: 0;\r\n        overflow-x: hidden;\r\n        overflow-y: auto;\r\n    }\r\n    #selectagent li, #selectagent2 li\r\n    {\r\n        margin: 1px 3px 0px 3px;\r\n        cursor: pointer;\r\n        padding: 2px;\r\n        background-color: var(--surface-hover);\r\n    }\r\n    #selectagent li.selectedagent, #selectagent2 li.selectedagent\r\n    {\r\n        background-color: #3399FF;\r\n        color: #ffffff;\r\n    }\r\n    #usersearch, #usersearch2\r\n    {\r\n        float: left;\r\n        max-height: 160px;\r\n        width: 450px;\r\n        border-bottom: 1px solid #a5a5a5;\r\n    }\r\n    \r\n    #usertxt, #usertxt2\r\n    {\r\n        float: left;\r\n        max-height: 160px;\r\n        width: 98%;\r\n        margin: 5px;\r\n    }\r\n    \r\n    .subscriptionitempop, .subscriptionitempop2\r\n    {\r\n        cursor: pointer;\r\n        border-radius: 2px;\r\n    }\r\n    \r\n    #frmAssignTicket .menubar a\r\n    {\r\n        text-decoration: none;\r\n    }\r\n\r\n    #SelectServerTab {\r\n        margin-left: 0;\r\n        float: none;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        ");
 // Unless the dialog is opened with me=1, the first dialog button starts disabled and only a click
 // on an agent row enables it again. A missing me parameter takes this path too, because null is
 // never equal to "1". With me=1 the button is left alone and the self-assignment check below runs
 // instead.
 if ((Request["me"] == null) || (Request["me"] != "1")) { 
            __w.Write("\r\n            $(\'#frmAssignTicket\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n            $(\'#frmAssignTicket\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n        ");
 } else 
        if ((Request["id"] != null) && (Request["id"] != "") && (Request["me"] == "1")) { 
            __w.Write("\r\n        ");
 // With me=1 and a non-empty id, the ticket's agentid from the query is compared as text with the
 // current user's AgentId. The id is passed as the @p1 parameter rather than spliced into the SQL.
 // string.Concat turns a null or DBNull result into an empty string, so an unassigned ticket
 // matches only when the AgentId itself concatenates to empty. On a match the script destroys and
 // removes #DialogLoader and shows an info alert, so the self-assign dialog is replaced by a
 // notice.
 if (((string.Concat(LS.DB.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @p1", LS.DB.NewDBParameter("@p1", Request["id"]))) == string.Concat(LS.User.Current().AgentId)))) { 
            __w.Write("\r\n        $(\"#DialogLoader\").dialog(\"destroy\");\r\n        $(\"#DialogLoader\").remove();\r\n        CustomAlert(htmlEncode(\'");
             __w.Write(LS.Tr.Do("You are already assigned to this ticket", LS.Tr.TranslationEncoding.HTML));
            __w.Write("!\'), \'Info\', \'info\');\r\n        ");
 } 
            __w.Write("\r\n    ");
 } 
            // The :Contains pseudo-selector defined here is a case-insensitive form of jQuery's
            // :contains, so typing "smi" shows a row whose text is "Smith". Both search boxes
            // share window.timeout, so a keystroke in either cancels any pending refill, and the
            // list is refiltered 500 ms after the last key. Refiltering disables the confirm
            // button again even though #agentid keeps its value, so the user has to click a
            // visible row again. A click on a row copies its data-aid into #agentid and moves the
            // selectedagent class to that row alone.
            __w.Write("\r\n    });\r\n    \r\n    jQuery.expr[\':\'].Contains = function (a, i, m) {\r\n        return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n    };\r\n\r\n    $(document).off(\'click\', \'#selectagent li\');\r\n    $(document).on(\'click\', \'#selectagent li\', function () {\r\n        $(\'#agentid\').val($(this).data(\'aid\'));\r\n        $(\'#selectagent li\').removeClass(\'selectedagent\');\r\n        $(this).addClass(\'selectedagent\');\r\n        $(\'#frmAssignTicket\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n        $(\'#frmAssignTicket\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n    });\r\n\r\n    $(document).on(\'keyup\', \'#usertxt\', function () {\r\n        clearTimeout(window.timeout);\r\n        window.timeout = setTimeout(function () { refillAgentlist(); }, 500);\r\n    });\r\n\r\n    function refillAgentlist() {\r\n        var search = $(\'#usertxt\').val();\r\n        if (search == \'\') $(\"#selectagent li\").show();\r\n        else {\r\n            $(\"#selectagent li\").hide();\r\n            $(\"#selectagent li:Contains(\'\" + search + \"\')\").show();\r\n        }\r\n        $(\'#frmAssignTicket\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\'#frmAssignTicket\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    }\r\n\r\n    $(document).off(\'click\', \'#selectagent2 li\');\r\n    $(document).on(\'click\', \'#selectagent2 li\', function () {\r\n        $(\'#agentid\').val($(this).data(\'aid\'));\r\n        $(\'#selectagent2 li\').removeClass(\'selectedagent\');\r\n        $(this).addClass(\'selectedagent\');\r\n        $(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n    });\r\n\r\n    $(document).on(\'keyup\', \'#usertxt2\', function () {\r\n        clearTimeout(window.timeout);\r\n        window.timeout = setTimeout(function () { refillAgentlist2(); }, 500);\r\n    });\r\n\r\n    function refillAgentlist2() {\r\n        var search = $(\'#usertxt2\').val();\r\n        if (search == \'\') $(\"#selectagent2 li\").show();\r\n        else {\r\n            $(\"#selectagent2 li\").hide();\r\n            $(\"#selectagent2 li:Contains(\'\" + search + \"\')\").show();\r\n        }\r\n        $(\'#frmAssignTicket\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\'#frmAssignTicket\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    }\r\n\r\n    $(document).off(\'click\', \'.subscriptionitempop\');\r\n    $(document).on(\'click\', \'.subscriptionitempop\', function () {\r\n        $(\'#frmAssignTicket #subscr\').val($(this).attr(\'data-type\'));\r\n        $(this).parent().parent().find(\'.subscriptionitempop\').css({ \'color\': \'var(--text-primary)\', \'background-color\': \'var(--surface-overlay)\' });\r\n        $(this).css({ \'color\': \'var(--global-white-100)\', \'background-color\': \'#39f\'});\r\n    });\r\n\r\n    $(document).off(\'click\', \'.subscriptionitempop2\');\r\n    $(document).on(\'click\', \'.subscriptionitempop2\', function () {\r\n        $(\'#frmAssignTicket #subscr2\').val($(this).attr(\'data-type\'));\r\n        $(this).parent().parent().find(\'.subscriptionitempop2\').css({ \'color\': \'var(--text-primary)\', \'background-color\': \'var(--surface-overlay)\' });\r\n        $(this).css({ \'color\': \'var(--global-white-100)\', \'background-color\': \'#39f\' });\r\n    });\r\n\r\n    $(document).on(\'click\', \'#frmAssignTicket .selectedtab\', function (e) {\r\n        e.preventDefault();\r\n    });\r\n\r\n    $(document).on(\'click\', \'#frmAssignTicket .unselectedtab\', function (e) {\r\n        e.preventDefault();\r\n\r\n        $(\'#frmAssignTicket .selectedtab div:first-child img\').css(\'border-bottom\', \'1px solid #cccccc\').attr(\'src\', \'");
             // Each image URL is the PathPrefix() value followed by images/ and a file name. It is
             // written on the server, so the script already holds the finished path when it runs
             // in the browser.
             __w.Write(LS.General.PathPrefix());
             __w.Write("images/tabl.png\');\r\n        $(\'#frmAssignTicket .selectedtab div:nth-child(2)\').css({ \'background-image\': \'url(");
             __w.Write(LS.General.PathPrefix());
             __w.Write("images/tabback.png)\', \'border-bottom\': \'1px solid #cccccc\' });\r\n        $(\'#frmAssignTicket .selectedtab div:nth-child(3) img\').css(\'border-bottom\', \'1px solid #cccccc\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
             __w.Write("images/tabr.png\');\r\n        $(\'#frmAssignTicket .selectedtab\').attr(\'class\', \'unselectedtab\');\r\n\r\n        $(this).find(\'div:first-child img\').css(\'border-bottom\', \'1px solid #ffffff\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
             __w.Write("images/tablw.png\');\r\n        $(this).find(\'div:nth-child(2)\').css({ \'background-image\': \'url(");
             __w.Write(LS.General.PathPrefix());
             __w.Write("images/tabbackw.png)\', \'border-bottom\': \'1px solid #ffffff\' });\r\n        $(this).find(\'div:nth-child(3) img\').css(\'border-bottom\', \'1px solid #ffffff\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
             // Switching tabs swaps the selected tab's three images for the plain files and the
             // clicked tab's for the files ending in w, then exchanges the two class names. The
             // teamagents tab shows #agentslist1 and any other tab shows #agentslist2. The
             // selection is then dropped: selectedagent rows lose all their classes, their
             // checkboxes are cleared and #agentid is emptied, and the button is disabled. This
             // way an agent picked on one tab is never submitted from the other.
             __w.Write("images/tabrw.png\');\r\n        $(this).attr(\'class\', \'selectedtab\');\r\n\r\n        if ($(this).attr(\'id\') == \'teamagents\') {\r\n            $(\'#agentslist2\').hide();\r\n            $(\'#agentslist1\').show();\r\n        } else {\r\n            $(\'#agentslist1\').hide();\r\n            $(\'#agentslist2\').show();\r\n        }\r\n\r\n        $(\'#frmAssignTicket .selectedagent\').removeClass().find(\'input\').prop(\'checked\', false);\r\n        $(\'#agentid\').val(\'\');\r\n        $(\'#frmAssignTicket\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\'#frmAssignTicket\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    });\r\n</script>\r\n");
 // Controls[0] is rendered after the script. The handlers are delegated from document, so they
 // still reach rows that arrive with this markup, and the ready callback runs once the DOM is
 // complete.
 parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 // The type dialog stores the clicked dd's data-tid in #typeid and enables the confirm button only
 // after a pick. Until then the ready callback keeps the button disabled. The recalculatesla
 // checkbox shows or hides the parent of #nowdate. The priorities dialog below uses
 // parent().parent() instead, so each script is tied to the nesting of its own form.
 if (!IsPostBack && Request["action"] == "changetypes") { 
            __w.Write("\r\n<style type=\"text/css\">\r\n    .selectedteam\r\n    {\r\n        background-color: #3399FF;\r\n        color: #ffffff;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    });\r\n    $(document).off(\'click\', \'#ttype dd\');\r\n    $(document).on(\'click\', \'#ttype dd\', function () {\r\n        $(\'#typeid\').val($(this).data(\'tid\'));\r\n        $(\'#ttype dd\').removeClass(\'selectedteam\');\r\n        $(this).addClass(\'selectedteam\');\r\n        $(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n    });\r\n\r\n    $(document).off(\'change\', \'#recalculatesla\');\r\n    $(document).on(\'change\', \'#recalculatesla\', function () {\r\n        if ($(this).prop(\'checked\')) $(\'#nowdate\').parent().show();\r\n        else $(\'#nowdate\').parent().hide();\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 // Uses the same selection pattern as the type dialog, but the picked dd's data-tid goes into
 // #priority. Both dialogs bind '#ttype dd' and unbind it first, so whichever of the two loaded
 // last owns the click handler.
 if (!IsPostBack && Request["action"] == "changepriorities") { 
            __w.Write("\r\n<style type=\"text/css\">\r\n    .selectedteam\r\n    {\r\n        background-color: #39F;\r\n    }\r\n    .selectedteam span\r\n    {\r\n        color: #ffffff;\r\n    }\r\n    #ttype dd\r\n    {\r\n        padding: 3px 3px 3px 18px;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    });\r\n    $(document).off(\'click\', \'#ttype dd\');\r\n    $(document).on(\'click\', \'#ttype dd\', function () {\r\n        $(\'#priority\').val($(this).data(\'tid\'));\r\n        $(\'#ttype dd\').removeClass(\'selectedteam\');\r\n        $(this).addClass(\'selectedteam\');\r\n        $(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n    });\r\n\r\n    $(document).off(\'change\', \'#recalculatesla\');\r\n    $(document).on(\'change\', \'#recalculatesla\', function () {\r\n        if ($(this).prop(\'checked\')) $(\'#nowdate\').parent().parent().show();\r\n        else $(\'#nowdate\').parent().parent().hide();\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 // Only relabels the first dialog button once the DOM is ready; the form itself comes from
 // Controls[3].
 if (!IsPostBack && Request["action"] == "renamefiler") { 
            __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function() {\r\n        $(\'#DialogLoader\').parent().find(\".ui-dialog-buttonset\").children().first().find(\".ui-button-text\").html(\"");
             __w.Write(LS.Tr.Do("Save", LS.Tr.TranslationEncoding.HTML));
            __w.Write("\");\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (!IsPostBack && Request["action"] == "addasset") {
            int tid = -1;
            // If TryParse fails because tid is missing or not a number, the method ends with
            // nothing written. A positive tid must pass HasTicketAccess. Zero or a negative value
            // skips that check and opens the picker without a ticket. For example, tid="abc"
            // returns empty output, tid="15" is checked, and tid="-1" goes straight on to the
            // markup.
            if (!int.TryParse(Request["tid"], out tid) || (tid > 0 && !LS.Controllers.Helpdesk.TicketController.HasTicketAccess(tid))) { return; } 
            // The asset picker pages through the server list 100 rows at a time using
            // window.popuppage, which starts at 1. It calls refillAgentlist as the script runs,
            // rather than waiting for ready. A click in any of the three lists calls
            // selectticketasset, which toggles the row and writes every selected data-aid from all
            // three lists into #agentid as a JSON array, for example ["4","9"]. The confirm button
            // is enabled only while that array is non-empty. Prev and next do nothing while they
            // carry the disabled class. Typing in #assetfilter resets the page to 1 before the
            // debounced refill.
            __w.Write("\r\n<style type=\"text/css\">\r\n    #DialogLoader\r\n    {\r\n        padding: 0;\r\n    }\r\n    #selectagent, #selectuserasset, #selectloggedon\r\n    {\r\n        width: 100%;\r\n        float: left;\r\n        height: 370px;\r\n        margin: 0;\r\n        padding: 0;\r\n        overflow-x: hidden;\r\n        overflow-y: auto;\r\n        border-top: 1px solid #999999;\r\n        margin-top: 4px;\r\n    }\r\n    #selectagent dt, #selectuserasset dt, #selectloggedon dt\r\n    {\r\n        margin: 5px 0px 5px 0px;\r\n        font-weight: bold;\r\n        cursor: pointer;\r\n    }\r\n    #selectagent dd, #selectuserasset dd, #selectloggedon dd\r\n    {\r\n        margin: 3px 0px 3px 0px;\r\n        cursor: pointer;\r\n        padding: 2px;\r\n    }\r\n    .selectedagent\r\n    {\r\n        background-color: #3399FF;\r\n        color: white;\r\n    }\r\n    #usersearch\r\n    {\r\n        float: left;\r\n        max-height: 160px;\r\n        width: 100%;\r\n        border-bottom: 1px solid #a5a5a5;\r\n    }\r\n    #usertxt\r\n    {\r\n        float: left;\r\n        max-height: 160px;\r\n        width: 98%;\r\n    }\r\n    #addassetfrm .menubar a \r\n    {\r\n        text-decoration: none;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    window.popuppage = 1;\r\n    refillAgentlist();      \r\n\r\n    $(document).ready(function() {\r\n        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    });\r\n    $(document).off(\'click\', \'#selectagent dd\');\r\n    $(document).off(\'click\', \'#selectuserasset dd\');\r\n    $(document).off(\'click\', \'#selectloggedon dd\');\r\n    $(document).on(\'click\', \'#selectagent dd\', function () {\r\n        selectticketasset($(this));\r\n    });\r\n    $(document).on(\'click\', \'#selectuserasset dd\', function () {\r\n        selectticketasset($(this));\r\n    });\r\n    $(document).on(\'click\', \'#selectloggedon dd\', function () {\r\n        selectticketasset($(this));\r\n    });\r\n\r\n    function selectticketasset(item) {\r\n        if(item.hasClass(\'selectedagent\')) {\r\n            item.removeClass(\'selectedagent\');\r\n        }\r\n        else {\r\n            item.addClass(\'selectedagent\');\r\n        }\r\n        var assetids = new Array();\r\n        $(\'#selectagent dd.selectedagent\').each(function() {\r\n            assetids.push($(this).attr(\'data-aid\'));\r\n        });\r\n        $(\'#selectuserasset dd.selectedagent\').each(function() {\r\n            assetids.push($(this).attr(\'data-aid\'));\r\n        });\r\n        $(\'#selectloggedon dd.selectedagent\').each(function() {\r\n            assetids.push($(this).attr(\'data-aid\'));\r\n        });\r\n\r\n        $(\'#agentid\').val(JSON.stringify(assetids));\r\n          \r\n        if(assetids.length > 0) {\r\n            $(\'#addassetfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n            $(\'#addassetfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n        }\r\n        else {\r\n            $(\'#addassetfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n            $(\'#addassetfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n        }\r\n    }\r\n\r\n    $(document).off(\'click\', \'#prevpa\');\r\n    $(document).on(\'click\', \'#prevpa\', function(event) {\r\n        event.preventDefault();\r\n        if(!$(this).hasClass(\'disabled\')) {\r\n            window.popuppage--;\r\n            refillAgentlist();\r\n        }\r\n    });\r\n    $(document).off(\'click\', \'#nextpa\');\r\n    $(document).on(\'click\', \'#nextpa\', function(event) {\r\n        event.preventDefault();\r\n        if(!$(this).hasClass(\'disabled\')) {\r\n            window.popuppage++;\r\n            refillAgentlist();\r\n        }\r\n    });\r\n\r\n    $(document).off(\'keyup\', \'#assetfilter\');\r\n    $(document).on(\'keyup\', \'#assetfilter\', function () {\r\n        window.popuppage = 1;\r\n        clearTimeout(window.timeout);\r\n        window.timeout = setTimeout(function () { refillAgentlist(); }, 500);\r\n    });\r\n\r\n    $(document).off(\'keyup\', \'#userassetfilter\');\r\n    $(document).on(\'keyup\', \'#userassetfilter\', function () {\r\n        var srch = $(\'#userassetfilter\').val();\r\n        if (srch == \'\') $(\"#selectuserasset dd\").show();\r\n        else {\r\n            $(\"#selectuserasset dd\").hide();\r\n            $(\"#selectuserasset dd:Contains(\'\" + srch + \"\')\").show(); \r\n        }\r\n    });\r\n    \r\n    $(document).off(\'keyup\', \'#loggedonassetfilter\');\r\n    $(document).on(\'keyup\', \'#loggedonassetfilter\', function () {\r\n        var srch = $(\'#loggedonassetfilter\').val();\r\n        if (srch == \'\') $(\"#selectloggedon dd\").show();\r\n        else {\r\n            $(\"#selectloggedon dd\").hide();\r\n            $(\"#selectloggedon dd:Contains(\'\" + srch + \"\')\").show();\r\n        }\r\n    });\r\n\r\n    function refillAgentlist() {\r\n        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n        var search = $(\'#assetfilter\').val();\r\n        var page = window.popuppage;\r\n          \r\n        if(page == 1)$(\"#prevpa\").addClass(\'disabled\');\r\n        else $(\"#prevpa\").removeClass(\'disabled\');\r\n          \r\n        $(\'#addassetfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\'#addassetfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n          \r\n        $.getJSON(\"HelpdeskActions.aspx?action=getassets&tid=");
             // int.Parse cannot fail here: the TryParse guard above has already returned for any
             // tid that does not parse. The number written into the getassets URL is therefore the
             // same one that passed or skipped the access check.
             __w.Write(int.Parse(Request["tid"]));
            // The reply carries the total row count in Emsg. Next is disabled when total <=
            // page*100. With 250 assets, page 2 keeps next active (250 > 200) and page 3 disables
            // it (250 <= 300). The totals label reads (page-1)*100 - page*100 / total, so page 2
            // shows "100 - 200 / 250" and page 3 shows "200 - 300 / 250". Columns are read by
            // position: 0 as the id, 1 in parentheses, 3 as the label and 4 as the icon file name.
            __w.Write("&length=100&page=\"+page +\"&s=\"+search,function(data) {\r\n\r\n            if (!data.Error) {\r\n                if(parseInt(data.Emsg) <= (page*100)) $(\"#nextpa\").addClass(\'disabled\');\r\n                else $(\"#nextpa\").removeClass(\'disabled\');\r\n\r\n                //AssetID, Domain, Assettype, AssetName, AssetTypeIcon10\r\n                var buffer = \"\";\r\n                for (var i = 0; i < data.AddedRows.length; i++) {\r\n\r\n                    buffer += \"<dd \";\r\n                    ");
 // Only users with the EditAssets permission get class="popup" and a rel with the asset id on each
 // row. Without it, rows carry just data-aid and can still be selected. The decision is made on
 // the server, so the emitted script differs per user.
 if (LS.User.Current().IsInRole(LS.Enums.Permission.EditAssets)) { 
            __w.Write("\r\n                    buffer += \"class=\\\"popup\\\" rel=\\\"\" + data.AddedRows[i][0] + \"\\\" \";\r\n                    ");
 } 
            __w.Write("\r\n                    buffer += \"data-aid=\\\"\" + data.AddedRows[i][0] + \"\\\">\" +\r\n                        \"<img src=\\\"");
             __w.Write(LS.General.PathPrefix());
            // The whole page of rows is built as one string and swapped in at once: all existing
            // dd rows of #selectagent are removed before the new ones are appended, which also
            // drops any selection on the old page. The totals label is updated in the same step. A
            // reply with Error set leaves the list untouched and shows Emsg in an error alert.
            __w.Write("images/\" + data.AddedRows[i][4] + \"\\\" alt=\\\"\\\" class=\\\"picbox\\\" width=\\\"10\\\" height=\\\"10\\\"/>&nbsp;\" +\r\n                        \"<span style=\\\"margin-top: 15px;\\\">\" + data.AddedRows[i][3] + \"</span><span style=\\\"margin-top: 15px; color: grey;\\\">\" +\r\n                        \"(\"+data.AddedRows[i][1]+\")</span></dd>\";\r\n                }\r\n                $(\"#selectagent dd\").remove();\r\n                $(\"#selectagent\").append(buffer);\r\n                $(\'#assetfrmtotals\').html((page - 1) * 100 + \' - \' + page * 100 + \' / \' + data.Emsg);\r\n\r\n            } else {\r\n                //TODO: show error\r\n                CustomAlert(data.Emsg, \"Error during retrieving asset list...\", \"error\");\r\n            }\r\n        });\r\n    }\r\n    \r\n    $(document).off(\'click\', \'#addassetfrm .scanningblock .unselectedtab\');\r\n    $(document).on(\'click\', \'#addassetfrm .scanningblock .unselectedtab\', function(e) {\r\n        e.preventDefault();\r\n        \r\n        var selectedTab = $(\'#addassetfrm .scanningblock .selectedtab\');\r\n\r\n        ");
             // Dark mode users get the active-dark-tab class moved between the tabs' inner divs.
             // The light path instead rewrites three image sources and one background per tab.
             // Either way the two tab classes are then exchanged and one of three asset panes is
             // shown: allassets shows #allpossibleassets, loggedonassets shows #allloggedonassets,
             // and any other tab id shows #alluserassets.
             if (!(LS.User.Current().DarkMode)) { 
            __w.Write("\r\n            selectedTab.find(\'div:first-child img\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabl.png\');\r\n            selectedTab.find(\'div:nth-child(2)\').css({ \'background-image\': \'url(");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabback.png)\' });\r\n            selectedTab.find(\'div:nth-child(3) img\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabr.png\');\r\n\r\n            $(this).find(\'div:first-child img\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tablw.png\');\r\n            $(this).find(\'div:nth-child(2)\').css({ \'background-image\': \'url(");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabbackw.png)\' });\r\n            $(this).find(\'div:nth-child(3) img\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabrw.png\');\r\n        ");
 } else { 
            __w.Write("\r\n            selectedTab.find(\'> div\').removeClass(\'active-dark-tab\');\r\n            $(this).find(\'> div\').addClass(\'active-dark-tab\');\r\n        ");
 } 
            // After a tab switch, removeClass() with no argument strips every class from the
            // selected rows, including popup, and #agentid is emptied. A selection made on one
            // pane is therefore never submitted from another, and the confirm button is disabled
            // until a new pick.
            __w.Write("\r\n\r\n        selectedTab.attr(\'class\', \'unselectedtab\');\r\n        $(this).attr(\'class\', \'selectedtab\');\r\n        \r\n        if ($(this).attr(\'id\') == \'allassets\') {\r\n            $(\'#alluserassets\').hide();\r\n            $(\'#allloggedonassets\').hide();\r\n            $(\'#allpossibleassets\').show();\r\n        } else if ($(this).attr(\'id\') == \'loggedonassets\') {\r\n            $(\'#allpossibleassets\').hide();\r\n            $(\'#alluserassets\').hide();\r\n            $(\'#allloggedonassets\').show();\r\n        }\r\n        else {\r\n            $(\'#allpossibleassets\').hide();\r\n            $(\'#alluserassets\').show();\r\n            $(\'#allloggedonassets\').hide();\r\n        }\r\n\r\n        $(\'.selectedagent\').removeClass();\r\n        $(\'#agentid\').val(\'\');\r\n        $(\'#addassetfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\'#addassetfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    });\r\n    $(document).on(\'click\', \'#addassetfrm .scanningblock .selectedtab\', function(e) {\r\n        e.preventDefault();\r\n    });\r\n\r\n</script>\r\n");
 parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (!IsPostBack && Request["action"] == "savefrmticket") { 
 // savefrmticket is the ticket edit dialog. A user who is not an agent gets only a script that
 // shows a notice and closes and removes #DialogLoader. For that user the form in Controls[5] is
 // never rendered and nothing else is written.
 if (!LS.User.Current().IsAgent()) { 
            __w.Write("\r\n        <script type=\"text/javascript\">\r\n            $(document).ready(function() {\r\n                CustomAlert(\'");
             __w.Write(LS.Tr.Do("Agent needs to perform some actions first", LS.Tr.TranslationEncoding.Text));
            __w.Write(".\', \'Info\', \'info\');\r\n                $(\"#DialogLoader\").dialog(\'close\');\r\n                $(\"#DialogLoader\").remove();\r\n            });\r\n        </script>\r\n    ");
 return; } 
            // On ready the edit form styles each selectp select at 252px and each selectp2 at
            // 80px, looked up by id, and sets the form's height to its container's height one
            // second later. Changing type, state or priority checks recalculatesla and triggers
            // its change handler, so the #nowdate row appears. A state value of 1 outlines each
            // empty .requiredOnClosing field in tomato and writes Required into the row's
            // validation cell. For a select, the outline goes on the element after its parent.
            __w.Write(" \r\n        <style type=\"text/css\">\r\n            #newtickettable2 .infoImageBalloon\r\n            {\r\n                display: none;\r\n            }\r\n            #edittickfrm select\r\n            {\r\n                width: 220px;\r\n            }\r\n            #edittickfrm label\r\n            {\r\n                white-space: nowrap;\r\n            }\r\n            fieldset\r\n            {\r\n                border: 1px solid var(--border-medium);\r\n                box-shadow: var(--shadow-menu);\r\n            }\r\n            .editfrmsubscriptionitem\r\n            {\r\n                cursor: pointer;\r\n            }\r\n    \r\n            .remeditfrmsubscriber\r\n            {\r\n                cursor: pointer;        \r\n            }\r\n    \r\n            #edittickfrm fieldset div .selectp\r\n            {\r\n                float: left;\r\n            }\r\n            \r\n            #edittickfrm .btn {\r\n                color: #333333;\r\n            }\r\n            \r\n            #edittickfrm #agentselectdiv a {\r\n                margin-right: 3px;\r\n                float: left;\r\n                margin-top: 5px;\r\n            }\r\n            \r\n            #agentselectdiv {\r\n                margin-left: -3px;\r\n                max-width: 290px;\r\n            }\r\n\r\n            #newtickettable #whiterow td {\r\n                height: 10px;\r\n            }\r\n        </style>\r\n        <script type=\"text/javascript\">\r\n            $(document).ready(function () {\r\n                setEditFrmSubscribers();\r\n\r\n                $(\'fieldset .selectp\').each(function () {\r\n                    $(\'#\' + $(this).attr(\'id\')).LSSlimSelect(false, \'width: 252px;\'); \r\n                });\r\n                $(\'fieldset .selectp2\').each(function () {\r\n                    $(\'#\' + $(this).attr(\'id\')).LSSlimSelect(false, \'width: 80px;\');\r\n                });\r\n\r\n                setTimeout(function() {$(\'#edittickfrm\').css(\'height\', $(\'#edittickfrm\').parent().height() + \'px\');}, 1000);\r\n            });\r\n\r\n            $(\".timepicker\").LSTimePicker();\r\n\r\n            $(document).off(\'change\', \'#edittickfrm #ttype\');\r\n            $(document).on(\'change\', \'#edittickfrm #ttype\', function () {\r\n                $(\'#edittickfrm #recalculatesla\').prop(\'checked\', true);\r\n                $(\'#edittickfrm #recalculatesla\').trigger(\'change\');\r\n        \r\n                setCustomFields(\'");
             // int.Parse needs a numeric ticket id, and writing the parsed integer keeps only a
             // plain number in the setCustomFields call. A missing or non-numeric id raises an
             // exception while this block renders.
             __w.Write(int.Parse(Request["id"]));
            // Removing a subscriber appends its row's data-aid to the comma list in
            // #editfrmsubscribersremove, so "" becomes "12" and then "12,30". It then removes the
            // clicked element's parent and rebuilds #editfrmsubscribers. The add button opens the
            // agent selector as an appended dialog, with the ticket id HTML-encoded into its URL.
            __w.Write("\', undefined, $(this).val());\r\n            });\r\n\r\n            $(document).off(\'change\', \'#edittickfrm #state\');\r\n            $(document).on(\'change\', \'#edittickfrm #state\', function () {\r\n                $(\'#edittickfrm #recalculatesla\').prop(\'checked\', true);\r\n                $(\'#edittickfrm #recalculatesla\').trigger(\'change\');\r\n\r\n                if ($(this).val() == 1) {\r\n\r\n                    $.each($(\".requiredOnClosing\"), function () {\r\n                        var dit = $(this);\r\n\r\n                        if (dit.val() == \"\" || dit.val() == undefined) {\r\n                            if (dit.is(\"select\")) {\r\n                                dit.parent().next().css(\"border\", \"1px solid tomato\");\r\n                            } else {\r\n                                dit.css(\"border\", \"1px solid tomato\");\r\n                            }\r\n                            dit.parents(\"td\").siblings(\".validation\").html(\"Required\");\r\n                        }\r\n                    });\r\n                }\r\n            });\r\n\r\n            $(document).off(\'change\', \'#edittickfrm #priority\');\r\n            $(document).on(\'change\', \'#edittickfrm #priority\', function () {\r\n                $(\'#edittickfrm #recalculatesla\').prop(\'checked\', true);\r\n                $(\'#edittickfrm #recalculatesla\').trigger(\'change\');\r\n            });\r\n\r\n            $(document).off(\'change\', \'#recalculatesla\');\r\n            $(document).on(\'change\', \'#recalculatesla\', function () {\r\n                if ($(this).prop(\'checked\')) $(\'#nowdate\').parent().parent().show();\r\n                else $(\'#nowdate\').parent().parent().hide();\r\n            });\r\n\r\n            $(document).on(\'click\', \'.remeditfrmsubscriber\', function (e) {\r\n                var currentremove = $(\'#editfrmsubscribersremove\').val();\r\n                if (currentremove != \'\') currentremove += \',\';\r\n                currentremove += $(this).closest(\'tr\').attr(\'data-aid\');\r\n                $(\'#editfrmsubscribersremove\').val(currentremove);\r\n                $(this).parent().remove();\r\n                setEditFrmSubscribers();\r\n            });\r\n\r\n\r\n            $(document).off(\'click\', \'#addeditfrmsubscriber\');\r\n            $(document).on(\'click\', \'#addeditfrmsubscriber\', function (e) {\r\n                e.preventDefault();\r\n                StandardAppendDialog(\'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=selectsubscribers&id=");
             __w.Write(HttpUtility.HtmlEncode(Request["id"]));
            __w.Write("&Type=1\', \'");
             __w.Write(LS.Tr.Do("Select agent", LS.Tr.TranslationEncoding.HTML));
            // For each returned agent, a row already present with the same data-aid raises a
            // notice instead of adding a second row. Otherwise the hidden template row
            // #addsubscriptiontr is cloned, its id is cleared, it gets the agent id and name, and
            // it is shown and appended. That id is also filtered out of the removal list, so
            // "12,30" minus 30 gives "12", and adding back a removed agent cancels the removal.
            // The dialog scrolls down 50 pixels for each added row.
            __w.Write("\', function (data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    }\r\n                    else {\r\n                        $.each(data.AddedRows, function() {\r\n                            if($(\'#editfrmsubscriberstable tbody tr[data-aid=\"\' + this[0] + \'\"]\').length > 0) CustomAlert(\'");
             __w.Write(LS.Tr.Do("This agent has already been added", LS.Tr.TranslationEncoding.HTML));
            __w.Write(".\');\r\n                            else\r\n                            {\r\n                                var newrow = $(\'#addsubscriptiontr\').clone();\r\n                                newrow.attr(\'id\', \'\');\r\n                                newrow.attr(\'data-aid\', this[0]);\r\n                                newrow.find(\'td:first-child\').html(this[1]);\r\n                                newrow.show();\r\n                                $(\'#editfrmsubscriberstable tbody\').append(newrow);\r\n                                $(\'#DialogLoader\').scrollTop($(\'#DialogLoader\').scrollTop() + 50);\r\n                                var currentremove = $(\'#editfrmsubscribersremove\').val().split(\',\');\r\n                                var newcurrentremove = \'\';\r\n                                for (var i = 0; i < currentremove.length; i++) {\r\n                                    if (currentremove[i] != this[0]) {\r\n                                        if (newcurrentremove != \'\') newcurrentremove += \',\';\r\n                                        newcurrentremove += currentremove[i];\r\n                                    }\r\n                                }\r\n                                $(\'#editfrmsubscribersremove\').val(newcurrentremove);\r\n\r\n                                setEditFrmSubscribers();\r\n                            }\r\n                        });\r\n                        \r\n                    }\r\n                }, \'");
             __w.Write(LS.Tr.Do("Select subscriber", LS.Tr.TranslationEncoding.HTML));
            // setEditFrmSubscribers turns every subscriber row that contains no select into an
            // aid|type pair, joined by commas. Rows with data-aid 5 and type 1 and with data-aid 7
            // and type 2 give "5|1,7|2". Picking a subscription item fades its siblings to 25%
            // opacity, copies its data-type onto its parent element and re-serialises. A label
            // without a for attribute clicks the input just before it.
            __w.Write("\');\r\n\r\n            });\r\n\r\n            $(document).off(\'click\', \'.editfrmsubscriptionitem\');\r\n            $(document).on(\'click\', \'.editfrmsubscriptionitem\', function () {\r\n                $(this).parent().find(\'.editfrmsubscriptionitem\').css({ \'opacity\': \'0.25\', \'filter\': \'alpha(opacity=25)\' });\r\n                $(this).css({ \'opacity\': \'1\', \'filter\': \'alpha(opacity=100)\' });\r\n                $(this).parent().attr(\'data-type\', $(this).attr(\'data-type\'));\r\n                setEditFrmSubscribers();\r\n            });\r\n            function setEditFrmSubscribers() {\r\n                var subss = \'\';\r\n                $(\'#editfrmsubscriberstable tbody tr\').each(function () {\r\n                    if ($(this).find(\'select\').length == 0) {\r\n                        if (subss != \'\') subss += \',\';\r\n                        subss += $(this).attr(\'data-aid\') + \'|\' + $(this).attr(\'data-type\');\r\n                    }\r\n                });\r\n                $(\'#editfrmsubscribers\').val(subss);\r\n            }\r\n\r\n            $(document).on(\'click\', \'label\', function() {\r\n                if (!$(this).attr(\'for\') && $(this).prev().is(\'input\')) $(this).prev().trigger(\'click\');\r\n            });\r\n\r\n    $(document).off(\'click\', \'#edittickfrm #assigntoselfeddit\');\r\n    $(document).on(\'click\', \'#edittickfrm #assigntoselfeddit\', function(e) {\r\n        e.preventDefault();\r\n        $(\'#edittickfrm #agent\').val(\'");
             // Assign-to-self writes the current AgentId into #agent. The value is fixed on the
             // server when the dialog is rendered, so it does not change if the session user
             // changes later. Clearing the assignment with .delassigned writes -1 instead and
             // swaps which of the two links is visible.
             __w.Write(LS.User.Current().AgentId);
            __w.Write("\');\r\n        ");
 var client = LS.Controllers.Helpdesk.ClientController.GetCachedClient(LS.User.Current().UserId); 
            __w.Write("\r\n        $(\'#edittickfrm #agentselecteddiv\').html(\'<span>");
             // Backslashes are doubled before HTML encoding because the name lands inside a
             // single-quoted JS string. A name with one backslash is written with two, and the
             // browser's string parser turns them back into one, so a domain-style name shows
             // unchanged. The name comes from the cached client record for the current UserId.
             __w.Write(HttpUtility.HtmlEncode(client.Name.Replace("\\","\\\\")));
            // The agent button opens the assignnewticket picker as an appended dialog. The
            // callback takes the first returned row as id and name, puts the id into #agent and
            // the name into #agentselecteddiv. It hides assign-to-self only when the id equals the
            // current AgentId, compared as a string with ===. An error reply shows Emsg and
            // changes nothing.
            __w.Write("\');\r\n        $(\'#edittickfrm #assigntoselfeddit\').hide();\r\n        $(\'#edittickfrm .delassigned\').show();\r\n    });\r\n\r\n    $(document).off(\'click\', \'#edittickfrm .delassigned\');\r\n    $(document).on(\'click\', \'#edittickfrm .delassigned\', function(e) {\r\n        e.preventDefault();\r\n        $(\'#edittickfrm #agent\').val(\'-1\');\r\n        $(\'#edittickfrm #agentselecteddiv\').html(\'\');\r\n        $(\'#edittickfrm .delassigned\').hide();\r\n        $(\'#edittickfrm #assigntoselfeddit\').show();\r\n    });\r\n\r\n    $(document).off(\'click\', \'#edittickfrm #agentassignbtn\');\r\n    $(document).on(\'click\', \'#edittickfrm #agentassignbtn\', function(e) {\r\n         e.preventDefault();\r\n         StandardAppendDialog(\'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=assignnewticket\', \'");
             __w.Write(LS.Tr.Do("Select agent", LS.Tr.TranslationEncoding.HTML));
            __w.Write("\', function(data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) {\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            }\r\n            else {\r\n                $(\'#edittickfrm #agent\').val(data.AddedRows[0][0]);\r\n                $(\'#edittickfrm #agentselecteddiv\').html(\'<span>\' + data.AddedRows[0][1] + \'</span>\');\r\n\r\n                if(data.AddedRows[0][0] === \'");
             __w.Write(LS.User.Current().AgentId);
            __w.Write("\') $(\'#edittickfrm #assigntoselfeddit\').hide();\r\n                else $(\'#edittickfrm #assigntoselfeddit\').show();\r\n                $(\'#edittickfrm .delassigned\').show();\r\n            }\r\n         }, \'");
             __w.Write(LS.Tr.Do("Assign", LS.Tr.TranslationEncoding.HTML));
            // The three SLA checkboxes behave like a radio group. Checking changeslatime,
            // removeticketsla or customticketsla unchecks the other two, while unchecking one
            // leaves the others as they are, so all three may end up cleared.
            __w.Write("\');\r\n\r\n    });\r\n\r\n    $(document).off(\'change\', \'#changeslatime, #removeticketsla, #customticketsla\');\r\n    $(document).on(\'change\', \'#changeslatime, #removeticketsla, #customticketsla\', function() {\r\n        if($(this).prop(\'checked\')) {\r\n            if($(this).attr(\'id\') === \'changeslatime\') {\r\n                $(\'#removeticketsla\').prop(\'checked\', false);\r\n                $(\'#customticketsla\').prop(\'checked\', false);\r\n            }\r\n            else if($(this).attr(\'id\') === \'removeticketsla\') {\r\n                $(\'#changeslatime\').prop(\'checked\', false);\r\n                $(\'#customticketsla\').prop(\'checked\', false);\r\n            }\r\n            else if($(this).attr(\'id\') === \'customticketsla\') {\r\n                $(\'#changeslatime\').prop(\'checked\', false);\r\n                $(\'#removeticketsla\').prop(\'checked\', false);\r\n            }\r\n        }\r\n    });\r\n        </script>\r\n        ");
 // Controls[5] is rendered between two script blocks. The first block binds delegated handlers and
 // ready callbacks. The second calls datetimepicker on #deadline directly, so it needs that
 // element to exist already and has to follow the form. Its off/on pairs also run last, so the
 // ttype, state and priority handlers bound there are the ones that remain active.
 parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n        <script type=\"text/javascript\">\r\n\r\n\r\n            $(\'#deadline\').datetimepicker({\r\n                dateFormat: \'");
             // The date format and first day of week come from the current user's settings at
             // render time. The .NET short time pattern is HTML-encoded and its tt designator is
             // upper-cased in the browser, so "h:mm tt" becomes "h:mm TT".
             __w.Write(LS.User.Current().JDateFormat);
            __w.Write("\',\r\n                timeFormat: \'");
             __w.Write(HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
            __w.Write("\'.replace(\'tt\', \'TT\'),\r\n                firstDay: \'");
             __w.Write(LS.User.Current().Firstdayofweek);
            __w.Write("\'\r\n            });\r\n            $(\".timepicker\").LSTimePicker();\r\n\r\n            $(document).off(\'change\', \'#edittickfrm #ttype\');\r\n            $(document).on(\'change\', \'#edittickfrm #ttype\', function () {\r\n                $(\'#edittickfrm #recalculatesla\').prop(\'checked\', true);\r\n                $(\'#edittickfrm #recalculatesla\').trigger(\'change\');\r\n                setCustomFields(\'");
             __w.Write(int.Parse(Request["id"]));
            __w.Write("\', undefined, $(this).val());\r\n            });\r\n\r\n            $(document).off(\'change\', \'#edittickfrm #state\');\r\n            $(document).on(\'change\', \'#edittickfrm #state\', function () {\r\n                $(\'#edittickfrm #recalculatesla\').prop(\'checked\', true);\r\n                $(\'#edittickfrm #recalculatesla\').trigger(\'change\');\r\n            });\r\n\r\n            $(document).off(\'change\', \'#edittickfrm #priority\');\r\n            $(document).on(\'change\', \'#edittickfrm #priority\', function () {\r\n                $(\'#edittickfrm #recalculatesla\').prop(\'checked\', true);\r\n                $(\'#edittickfrm #recalculatesla\').trigger(\'change\');\r\n            });\r\n\r\n            $(document).off(\'change\', \'#recalculatesla\');\r\n            $(document).on(\'change\', \'#recalculatesla\', function () {\r\n                if ($(this).prop(\'checked\')) $(\'#nowdate\').parent().parent().show();\r\n                else $(\'#nowdate\').parent().parent().hide();\r\n            });\r\n\r\n            $(document).off(\'click\', \'.editfrmsubscriptionitem\');\r\n            $(document).on(\'click\', \'.editfrmsubscriptionitem\', function () {\r\n                $(this).parent().find(\'.editfrmsubscriptionitem\').css({ \'opacity\': \'0.25\', \'filter\': \'alpha(opacity=25)\' });\r\n                $(this).css({ \'opacity\': \'1\', \'filter\': \'alpha(opacity=100)\' });\r\n                $(this).parent().attr(\'data-type\', $(this).attr(\'data-type\'));\r\n                setEditFrmSubscribers();\r\n            });\r\n\r\n            ");
 // With closing=1 the three check functions run as soon as the script executes and the global
 // closing flag becomes true, so the form opens already validated for closing the ticket. Any
 // other value, including a missing one, only sets closing to false.
 if (Request["closing"] == "1") { 
            __w.Write("\r\n                checkRequiredFields();\r\n                checkRequiredOnClosingFields();\r\n                checkValidity();\r\n                closing = true;\r\n            ");
 } else { 
            __w.Write("\r\n            closing = false;\r\n            ");
 } 
            __w.Write(" \r\n        </script>\r\n    ");
 return; } 
 // The knowledge picker keeps the confirm button disabled until an article is clicked, and the
 // click stores the li's data-kbid in #kbid. If the list holds no ul at all, a paragraph about no
 // visible articles is appended. When the server's cached article list is empty, a second
 // paragraph is added and the first button is removed outright rather than disabled.
 if (!IsPostBack && Request["action"] == "selectknowledge") { 
            __w.Write("\r\n<style type=\"text/css\">\r\n    #allcatslist ul\r\n    {\r\n        list-style: none;\r\n    }\r\n    #allcatslist ul li\r\n    {\r\n        padding: 5px 5px 5px 25px;\r\n        cursor: pointer;\r\n        background: url(\"/images/file.gif\") no-repeat scroll 3px 5px #ffffff;\r\n        background-color: var(--surface-page);\r\n    }\r\n    #allcatslist ul li:hover\r\n    {\r\n        background: url(\"/images/file.gif\") no-repeat scroll 3px 5px whitesmoke;\r\n        background-color: var(--surface-sunken-alt);\r\n    }\r\n    #allcatslist ul li.selectedknowledge:hover\r\n    {\r\n        background: url(\"/images/file.gif\") no-repeat scroll 3px 5px #777777;\r\n        background-color: var(--surface-neutral);\r\n    }\r\n    #allcatslist ul li.selectedknowledge\r\n    {\r\n        color: white;\r\n        background: url(\"/images/file.gif\") no-repeat scroll 3px 5px #777777;\r\n        background-color: var(--surface-neutral);\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\'#selectknowledgefrm\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\'#selectknowledgefrm\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n        if($(\'#allcatslist ul\').length == 0) if($(\'#allcatslist ul\').length == 0) $(\'#selectknowledgefrm\').append(\'<p>");
             __w.Write(LS.Tr.Do("There are no knowledgebase articles visible to normal users", LS.Tr.TranslationEncoding.Text));
            __w.Write(".</p>\');\r\n        ");
 if (LS.Controllers.Helpdesk.KBArticleController.GetClonedCachedArticles().Count == 0) { 
            __w.Write("\r\n            $(\'#selectknowledgefrm\').append(\'<p>");
             __w.Write(LS.Tr.Do("There are no knowledgebase articles yet", LS.Tr.TranslationEncoding.Text));
            __w.Write(".</p>\');\r\n            $(\'#DialogLoader\').next().find(\'.ui-dialog-buttonset .ui-button:first-child\').remove();\r\n        ");
 } 
            // Filtering hides all items, shows the case-insensitive matches and clears every class
            // on the items, so a hidden article can never stay selected. The button is disabled
            // again. Changing #selectkbcat hides every category list and shows only the ul whose
            // data-catlistid equals the chosen value, and it also clears the selection.
            __w.Write("\r\n\r\n        $(\'#selectkbcat\').LSSlimSelect(false, \'width: 252px;\');\r\n    });\r\n    $(document).off(\'click\', \'#selectknowledgefrm #allcatslist ul li\');\r\n    $(document).on(\'click\', \'#selectknowledgefrm #allcatslist ul li\', function () {\r\n        $(\'#selectknowledgefrm ul li\').removeClass();\r\n        $(this).addClass(\'selectedknowledge\');\r\n        $(\'#kbid\').val($(this).attr(\'data-kbid\'));\r\n        $(\'#selectknowledgefrm\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n        $(\'#selectknowledgefrm\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n    });\r\n    $(document).off(\'keyup\', \'#kbfilter\');\r\n    $(document).on(\'keyup\', \'#kbfilter\', function () {\r\n        var search = $(this).val();\r\n        if (search == \'\') $(\"#selectknowledgefrm ul li\").show();\r\n        else {\r\n            $(\"#selectknowledgefrm ul li\").hide();\r\n            $(\"#selectknowledgefrm ul li:Contains(\'\" + search + \"\')\").show();\r\n        }\r\n\r\n        $visible = $(\'#selectknowledgefrm ul li\').filter(function () {\r\n            return $(this).css(\'display\') != \'none\';\r\n        });\r\n        $(\'#selectknowledgefrm ul li\').removeClass();\r\n\r\n        $(\'#selectknowledgefrm\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\'#selectknowledgefrm\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    });\r\n    \r\n    $(document).on(\'change\', \'#selectkbcat\', function() {\r\n        $(\'#selectknowledgefrm ul li\').removeClass();\r\n        $(\'#allcatslist ul\').hide();\r\n        $(\'#allcatslist ul[data-catlistid=\"\' + $(this).val() + \'\"]\').show();\r\n        $(\'#selectknowledgefrm\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\'#selectknowledgefrm\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (!IsPostBack && Request["action"] == "editnote") { 
            // The note editor is created on ready with width 890 and a height of the window height
            // minus 170, so a 900-pixel window gives 730. Its drop zone is set to z-index 1, below
            // the editor pop-ups at 101, so the pop-ups stay clickable.
            __w.Write("\r\n<style type=\"text/css\">\r\n    .cleditorPopup \r\n    {\r\n        z-index: 101;   \r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        createCLeditor(\'text\', \'\', \'\', 890, parseInt($(window).height()) - 170);\r\n        $(\'#dropzonetext\').css(\'z-index\', \'1\');\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[7].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (!IsPostBack && Request["action"] == "edittickclient") {
            // A failed ticket access check ends the method with nothing written. int.Parse needs
            // tid to be present and numeric; unlike addasset, this block has no TryParse step
            // before it.
            if (!LS.Controllers.Helpdesk.TicketController.HasTicketAccess(int.Parse(Request["tid"])) ) { return; } 
            // Fields in #edituseradtable are disabled, and the form widens to 840px when an
            // #addata block is present. Typing in any field checks the checkbox in its row, so
            // only edited rows are flagged. Clicking an image right after a checkbox toggles that
            // checkbox. Deleting the picture sets #delimg to 1, restores the image from
            // data-oldsrc and hides the info block, leaving the removal itself to the submit.
            __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\'#edituseradtable input, #edituseradtable textarea\').attr(\'disabled\', \'disabled\');\r\n        if ($(\'#addata\').length != 0) $(\'#frmedittickclient\').css(\'width\', \'840px\');\r\n        $(\'#frmedittickclient\').find(\'input, textarea\').addClass(\'stylish\');\r\n    });\r\n    $(document).off(\'click\', \'#newuserpic\');\r\n    $(document).on(\'click\', \'#newuserpic\', function (e) {\r\n        e.preventDefault();\r\n        initFileUpload(\'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage&id=");
             // The id is HTML-encoded because it is written inside a quoted JS string within the
             // HTML page that builds the upload URL.
             __w.Write(HttpUtility.HtmlEncode(Request["id"]));
            __w.Write("\');\r\n        openFileUploadDialog();\r\n\r\n    });\r\n\r\n    $(document).off(\'click\', \'#frmedittickclient table img\');\r\n    $(document).on(\'click\', \'#frmedittickclient table img\', function () {\r\n        if ($(this).prev().is(\'input:checkbox\')) $(this).prev().trigger(\'click\');\r\n    });\r\n    $(document).off(\'keyup\', \'#frmedittickclient table input, #frmedittickclient table textarea\');\r\n    $(document).on(\'keyup\', \'#frmedittickclient table input, #frmedittickclient table textarea\', function () {\r\n        $(this).closest(\'tr\').find(\'input:checkbox\').prop(\'checked\', true);\r\n    });\r\n\r\n    $(document).on(\'click\', \'#frmedittickclient #imgInfo #imgDel\', function (e) {\r\n        e.preventDefault();\r\n        $(\'#frmedittickclient #delimg\').val(\'1\');\r\n        $(\'#frmedittickclient #picture\').attr(\'src\', $(\'#frmedittickclient #picture\').attr(\'data-oldsrc\'));\r\n        $(\'#frmedittickclient #imgInfo\').hide();\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[8].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if ((Request["action"] == "editnotehistory" || Request["action"] == "editdescriptionhistory") && !IsPostBack) { 
            // Both history views are read-only. The cancel button is hidden, OK is relabelled
            // Close and the form scrolls inside the dialog. The action test comes before
            // !IsPostBack here, which gives the same result as the other order.
            __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\"#dialogCancel\").hide();\r\n        $(\"#dialogOK\").find(\".ui-button-text\").text(\'");
             __w.Write(LS.Tr.Do("Close", LS.Tr.TranslationEncoding.HTML));
            __w.Write("\');\r\n    });\r\n</script>\r\n<style type=\"text/css\">\r\n    #DialogLoader form {\r\n        overflow: auto;\r\n    }\r\n</style>\r\n");
 parameterContainer.Controls[9].RenderControl(__w);
            __w.Write("\r\n\r\n");
 return; } 
 if (Request["action"] == "changesla" && !IsPostBack) { 
            // If the form contains #missingsla, the first dialog button is removed, leaving
            // nothing to confirm. The dialog may grow past its usual limits, with overflow visible
            // and no maximum size, so the opened selects are not clipped. Each .selectp becomes a
            // 50px styled select, looked up by its id.
            __w.Write("\r\n<style type=\"text/css\">\r\n    #changeslafrm .slashuve select\r\n    {\r\n        float: left;\r\n        font-size: 11px;\r\n        margin-right: 2px;\r\n        width: auto;\r\n    }\r\n    \r\n    #changeslafrm label\r\n    {\r\n        font-weight: bold;\r\n    }\r\n    #changeslafrm td\r\n    {\r\n        vertical-align: top;\r\n    }\r\n\r\n    #DialogLoader\r\n    {\r\n        overflow: visible !important;\r\n        height: auto !important;\r\n        max-height: none !important;\r\n        max-width: none !important;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        if ($(\'#missingsla\').length > 0) $(\'#DialogLoader\').parent().find(\".ui-dialog-buttonset\").children().first().remove();\r\n        $(\'#changeslafrm .selectp\').each(function () {\r\n            $(\'#\' + $(this).attr(\'id\')).LSSlimSelect(false, \'width: 50px;\');\r\n        });\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[10].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (Request["action"] == "customsla" && !IsPostBack) { 
            // Uses the same layout as the SLA change dialog, but #hours gets a 198px select and
            // every other .selectp gets 50px. Selects without an id are skipped because each one
            // is looked up by '#' + id, and an empty id would give a selector that matches nothing
            // useful.
            __w.Write("\r\n<style type=\"text/css\">\r\n    #customslafrm .slashuve select\r\n    {\r\n        float: left;\r\n        font-size: 11px;\r\n        margin-right: 2px;\r\n        width: auto;\r\n    }\r\n\r\n    #customslafrm label\r\n    {\r\n        font-weight: bold;\r\n    }\r\n    #customslafrm td\r\n    {\r\n        vertical-align: top;\r\n    }\r\n\r\n    #DialogLoader\r\n    {\r\n        overflow: visible !important;\r\n        height: auto !important;\r\n        max-height: none !important;\r\n        max-width: none !important;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\'#customslafrm #hours\').LSSlimSelect(false, \'width: 198px;\');\r\n        $(\'#customslafrm .selectp:not(#hours)\').each(function () {\r\n            if ($(this).attr(\'id\') !== undefined && $(this).attr(\'id\') !== \'\') {\r\n                $(\'#\' + $(this).attr(\'id\')).LSSlimSelect(false, \'width: 50px;\');\r\n            }\r\n        });\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[11].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (Request["action"] == "addcustom" && !IsPostBack) { 
            // A click on a field row removes selected from every row, marks the clicked one and
            // copies its data-aid into the hidden #fieldid, so only one field is chosen at a time.
            __w.Write("\r\n<style type=\"text/css\">\r\n    #customfieldselect dd\r\n    {\r\n        margin: 0px;\r\n        padding-left: 2px;\r\n    }\r\n    #customfieldselect dd:hover\r\n    {\r\n        background-color: Highlight;\r\n        color: HighlightText;\r\n        cursor: pointer;\r\n    }\r\n    #customfieldselect dd.selected\r\n    {\r\n        background-color: Highlight;\r\n        color: HighlightText;\r\n    }\r\n    #customfieldselect dd.selected *\r\n    {\r\n        color: HighlightText;\r\n    }\r\n    #customfieldselect dd:hover *\r\n    {\r\n        color: HighlightText;\r\n    }\r\n    #DialogLoader\r\n    {\r\n        padding: 0px;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).off(\'click\', \'#customfieldselect dd\');\r\n    $(document).on(\'click\', \'#customfieldselect dd\', function (event) {\r\n        $(\"#customfieldselect dd\").removeClass(\"selected\");\r\n        $(this).addClass(\"selected\");\r\n\r\n        $(\"#customfieldselect input#fieldid\").val($(this).attr(\"data-aid\"));\r\n\r\n\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[12].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 // Every test must pass: the action, a first GET, the CreateTicket permission, agent status and
 // access to the ticket. Because && stops at the first false value, int.Parse on id only runs for
 // agents who hold the permission. When any test fails the block is skipped without returning. No
 // later block matches duplicateticket, so the response then ends with nothing written by this
 // method.
 if (Request["action"] == "duplicateticket" && !IsPostBack && LS.User.Current().IsInRole(LS.Enums.Permission.CreateTicket) && LS.User.Current().IsAgent() && LS.Controllers.Helpdesk.TicketController.HasTicketAccess(int.Parse(Request["id"]))) { 
            // On ready every .selectp becomes a 252px select and a window resize event is
            // triggered. The description editor is created at 1000 by 380, and the hidden
            // attachment and CC fields are filled from the boxes that start checked. The drop zone
            // is set to z-index 1, below the editor pop-ups.
            __w.Write("\r\n<style type=\"text/css\">\r\n    #duplicateticketfrm select \r\n    {\r\n        width: 220px;   \r\n    }\r\n        \r\n    #duplicateticketfrm label \r\n    {\r\n        display: block;\r\n    }\r\n    #duplicateticketfrm table tr td:first-child {\r\n        white-space: nowrap;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\'.selectp\').each(function () {\r\n            $(\'#\' + $(this).attr(\'id\')).LSSlimSelect(false, \'width: 252px;\');\r\n        });\r\n        $(window).trigger(\'resize\');\r\n        createCLeditor(\'duplicatedescription\', undefined, undefined, 1000, 380);\r\n        setdupattach();\r\n        setdupccusers();\r\n\r\n        $(\'#dropzoneduplicatedescription\').css(\'z-index\', \'1\');\r\n    });\r\n    $(document).off(\'click\', \'#changeclientforcopy\');\r\n    $(document).on(\'click\', \'#changeclientforcopy\', function (e) {\r\n        e.preventDefault();\r\n        StandardAppendDialog(\'");
             __w.Write(LS.General.PathPrefix());
            // Changing the user opens a single-select client picker. The first returned row
            // supplies the id for #clientforcopydata and a label made of the name followed by the
            // third column in small text. An error reply shows Emsg and keeps the previous user.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=selectclient&single=1\', \'");
             __w.Write(LS.Tr.Do("Select user", LS.Tr.TranslationEncoding.HTML));
            // The select-all link flips between two ids, selectdupattach and unselectdupattach, so
            // one delegated handler per id gives toggle behaviour. Unselecting empties #dupattach
            // directly. Selecting recomputes it from the checked boxes, so ids 3 and 8 checked
            // give "3,8". Single checkbox changes also recompute it.
            __w.Write("\', function (data) {\r\n            data = $.parseJSON(data);\r\n            if (data.Error) {\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            }\r\n            else {\r\n                $(\'#clientforcopydata\').val(data.AddedRows[0][0]);\r\n                $(\'#clientforcopy\').html(data.AddedRows[0][1] + \'<span style=\"font-size: 11px; margin-left: 3px;\">(\' + data.AddedRows[0][2] + \')</span>\');\r\n            }\r\n        });\r\n    });\r\n    $(document).off(\'click\', \'#unselectdupattach\');\r\n    $(document).on(\'click\', \'#unselectdupattach\', function (e) {\r\n        e.preventDefault();\r\n        $(this).parent().find(\'input\').prop(\'checked\', false);\r\n        $(this).attr(\'id\', \'selectdupattach\');\r\n        $(this).html(\'");
             __w.Write(LS.Tr.Do("Select all", LS.Tr.TranslationEncoding.Text));
            __w.Write("\');\r\n        $(\'#dupattach\').val(\'\');\r\n    });\r\n    $(document).off(\'click\', \'#selectdupattach\');\r\n    $(document).on(\'click\', \'#selectdupattach\', function (e) {\r\n        e.preventDefault();\r\n        $(this).parent().find(\'input\').prop(\'checked\', true);\r\n        $(this).attr(\'id\', \'unselectdupattach\');\r\n        $(this).html(\'");
             __w.Write(LS.Tr.Do("Unselect all", LS.Tr.TranslationEncoding.Text));
            __w.Write("\');\r\n        setdupattach();\r\n    });\r\n    function setdupattach() {\r\n        var checkeddupattach = \'\';\r\n        $(\'#dupattachtbl input:checked\').each(function () {\r\n            if (checkeddupattach != \'\') checkeddupattach += \',\';\r\n            checkeddupattach += $(this).attr(\'data-id\');\r\n        });\r\n        $(\'#dupattach\').val(checkeddupattach);\r\n    }\r\n    $(document).off(\'change\', \'#dupattachtbl input\');\r\n    $(document).on(\'change\', \'#dupattachtbl input\', function () {\r\n        setdupattach();\r\n    });\r\n\r\n    $(\"#followupdate\").datepicker({\r\n        buttonImage: \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/cal.png\',\r\n        buttonImageOnly: true,\r\n        showOn: \'both\',\r\n        buttonText: htmlEncode(\'");
             __w.Write(LS.Tr.Do("Select a date...", LS.Tr.TranslationEncoding.HTML));
            // The follow-up date picker stores whole days from now, rounded up, in #custfol.
            // getDate returns the picked day at midnight, so picking tomorrow at 15:00 today
            // leaves 9 hours, or 0.375 days, which becomes 1. Picking today gives a negative
            // fraction that rounds up to 0. #followuptable is shown only while #followuptype is
            // -2.
            __w.Write("\'),\r\n        onSelect: function (dateText, inst) {\r\n            var date = $(this).datepicker(\'getDate\');\r\n            var today = new Date();\r\n            $(\'#custfol\').val(Math.ceil((date - today) / (1000 * 60 * 60 * 24)));\r\n        },\r\n        firstDay: \'");
             __w.Write(LS.User.Current().Firstdayofweek);
            __w.Write("\'\r\n    });\r\n\r\n    $(document).on(\'change\', \'#followuptype\', function() {\r\n        if ($(this).val() === \'-2\') $(\'#followuptable\').show();\r\n        else $(\'#followuptable\').hide();\r\n    });\r\n\r\n    $(document).off(\'click\', \'#unselectdupccusers\');\r\n    $(document).on(\'click\', \'#unselectdupccusers\', function (e) {\r\n        e.preventDefault();\r\n        $(this).parent().find(\'input\').prop(\'checked\', false);\r\n        $(this).attr(\'id\', \'selectdupccusers\');\r\n        $(this).html(\'");
             __w.Write(LS.Tr.Do("Select all", LS.Tr.TranslationEncoding.Text));
            // The CC users list uses the same flip-id toggle as the attachments. Its checked boxes
            // contribute data-uid rather than data-id, comma-joined into #dupccusers.
            __w.Write("\');\r\n        $(\'#dupccusers\').val(\'\');\r\n    });\r\n    $(document).off(\'click\', \'#selectdupccusers\');\r\n    $(document).on(\'click\', \'#selectdupccusers\', function (e) {\r\n        e.preventDefault();\r\n        $(this).parent().find(\'input\').prop(\'checked\', true);\r\n        $(this).attr(\'id\', \'unselectdupccusers\');\r\n        $(this).html(\'");
             __w.Write(LS.Tr.Do("Unselect all", LS.Tr.TranslationEncoding.Text));
            __w.Write("\');\r\n        setdupccusers();\r\n    });\r\n    function setdupccusers() {\r\n        var checkeddupattach = \'\';\r\n        $(\'#dupccuserslist input:checked\').each(function () {\r\n            if (checkeddupattach != \'\') checkeddupattach += \',\';\r\n            checkeddupattach += $(this).attr(\'data-uid\');\r\n        });\r\n        $(\'#dupccusers\').val(checkeddupattach);\r\n    }\r\n    $(document).off(\'change\', \'#dupccuserslist input\');\r\n    $(document).on(\'change\', \'#dupccuserslist input\', function () {\r\n        setdupccusers();\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[13].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (Request["action"] == "addfromoutside" && !IsPostBack) {
            // addfromoutside needs a numeric id that passes the ticket access check; otherwise
            // nothing is written. The script keeps #cctoadd equal to the data-uid values of every
            // checked box in the form's table, comma-joined, and recomputes it on ready and on
            // each change.
            if (!LS.Controllers.Helpdesk.TicketController.HasTicketAccess(int.Parse(Request["id"]))) { return; }
            __w.Write("\r\n<style type=\"text/css\">\r\n    #addfromoutsidefrm span {\r\n        max-width: 450px;\r\n        word-break: break-all;\r\n        word-wrap: break-word;\r\n    }\r\n    .appendDialog {\r\n        overflow-x:hidden; \r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        setCCToAdd();\r\n    });\r\n    function setCCToAdd() {\r\n        var cctoadd = \'\';\r\n        $(\'#addfromoutsidefrm table input:checked\').each(function () {\r\n            if (cctoadd != \'\') cctoadd += \',\';\r\n            cctoadd += $(this).attr(\'data-uid\');\r\n        });\r\n        $(\'#cctoadd\').val(cctoadd);\r\n    }\r\n    $(document).off(\'change\', \'#addfromoutsidefrm input\');\r\n    $(document).on(\'change\', \'#addfromoutsidefrm input\', function () {\r\n        setCCToAdd();\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[14].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (!IsPostBack && Request["action"] == "addassetnewticket") {
            int tid = -1;
            // int.TryParse sets tid to 0 when the value is missing or not a number, overwriting
            // the -1. Such a request therefore skips the access check just as tid=0 does, and only
            // a positive id is checked.
            int.TryParse(Request["tid"], out tid);
            if (tid > 0 && !LS.Controllers.Helpdesk.TicketController.HasTicketAccess(tid)) { return; } 
            // This copy of the asset picker hides prev and next instead of adding a disabled
            // class, and calls refillAgentlist on ready rather than immediately. It also empties
            // #agentid on every refill, so a page change drops the previous picks. Selection still
            // gathers data-aid values from all three lists into a JSON array in #agentid. The
            // menubar loses its top padding when the page has an #hdtitle element.
            __w.Write("\r\n<style type=\"text/css\">\r\n    #DialogLoader\r\n    {\r\n        padding: 0;\r\n    }\r\n    #selectagent, #selectuserasset, #selectloggedon\r\n    {\r\n        width: 440px;\r\n        float: left;\r\n        height: 375px;\r\n        margin: 0;\r\n        padding: 0;\r\n        overflow-x: hidden;\r\n        overflow-y: auto;\r\n        border-top: 1px solid #999999;\r\n        margin-top: 4px;\r\n    }\r\n    #selectagent dt, #selectuserasset dt, #selectloggedon dt\r\n    {\r\n        margin: 5px 0px 5px 0px;\r\n        font-weight: bold;\r\n        cursor: pointer;\r\n    }\r\n    #selectagent dd, #selectuserasset dd, #selectloggedon dd\r\n    {\r\n        margin: 3px 0px 3px 0px;\r\n        cursor: pointer;\r\n        padding: 2px;\r\n    }\r\n    .selectedagent\r\n    {\r\n        background-color: #3399FF;\r\n        color: #ffffff;\r\n    }\r\n    #usersearch\r\n    {\r\n        float: left;\r\n        max-height: 160px;\r\n        width: 100%;\r\n        border-bottom: 1px solid #a5a5a5;\r\n    }\r\n    #usertxt\r\n    {\r\n        float: left;\r\n        max-height: 160px;\r\n        width: 98%;\r\n    }\r\n    .frmConfigPopup a\r\n    {\r\n        text-decoration: none;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    window.popuppage = 1;\r\n\r\n    $(document).ready(function() {\r\n        $(\"#prevpa\").hide();\r\n        refillAgentlist();\r\n        if($(\'#hdtitle\').length > 0) $(\'#addassetnewticketfrm .menubar\').css(\'padding-top\', \'0px\');\r\n    });\r\n\r\n    $(document).off(\'click\', \'#selectagent dd\');\r\n    $(document).off(\'click\', \' #selectuserasset dd\');\r\n    $(document).off(\'click\', \'#selectloggedon dd\');\r\n    $(document).on(\'click\', \'#selectagent dd\', function() {\r\n        assetnewticketselection($(this));\r\n    });\r\n    $(document).on(\'click\', \' #selectuserasset dd\', function() {\r\n        assetnewticketselection($(this));\r\n    });\r\n    $(document).on(\'click\', \'#selectloggedon dd\', function() {\r\n        assetnewticketselection($(this));\r\n    });\r\n    \r\n    function assetnewticketselection(item) {\r\n        if(item.hasClass(\'selectedagent\')) {\r\n            item.removeClass(\'selectedagent\');\r\n        }\r\n        else {\r\n            item.addClass(\'selectedagent\');\r\n        }\r\n        var assetids = new Array();\r\n        $(\'#selectagent dd.selectedagent\').each(function() {\r\n            assetids.push($(this).attr(\'data-aid\'));\r\n        });\r\n        $(\'#selectuserasset dd.selectedagent\').each(function() {\r\n            assetids.push($(this).attr(\'data-aid\'));\r\n        });\r\n        $(\'#selectloggedon dd.selectedagent\').each(function() {\r\n            assetids.push($(this).attr(\'data-aid\'));\r\n        });\r\n        $(\'#agentid\').val(JSON.stringify(assetids));\r\n          \r\n        if(assetids.length > 0) {\r\n            $(\'#addassetnewticketfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n            $(\'#addassetnewticketfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n        }\r\n        else {\r\n            $(\'#addassetnewticketfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n            $(\'#addassetnewticketfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n        }\r\n    }\r\n\r\n\r\n    $(document).off(\'click\', \'#prevpa\');\r\n    $(document).on(\'click\', \'#prevpa\', function(event) {\r\n        event.preventDefault();\r\n        window.popuppage--;\r\n        refillAgentlist();\r\n    });\r\n    $(document).off(\'click\', \'#nextpa\');\r\n    $(document).on(\'click\', \'#nextpa\', function(event) {\r\n        event.preventDefault();\r\n        window.popuppage++;\r\n        refillAgentlist();\r\n    });\r\n\r\n    $(document).off(\'keyup\', \'#assetfilter\');\r\n    $(document).on(\'keyup\', \'#assetfilter\', function () {\r\n        window.popuppage = 1;\r\n        clearTimeout(window.timeout);\r\n        window.timeout = setTimeout(function () { refillAgentlist(); }, 500);\r\n    });\r\n\r\n    $(document).off(\'keyup\', \'#userassetfilter\');\r\n    $(document).on(\'keyup\', \'#userassetfilter\', function () {\r\n        var srch = $(\'#userassetfilter\').val();\r\n        if (srch == \'\') $(\"#selectuserasset dd\").show();\r\n        else {\r\n            $(\"#selectuserasset dd\").hide();\r\n            $(\"#selectuserasset dd:Contains(\'\" + srch + \"\')\").show(); \r\n        }\r\n    });\r\n    \r\n    $(document).off(\'keyup\', \'#loggedonassetfilter\');\r\n    $(document).on(\'keyup\', \'#loggedonassetfilter\', function () {\r\n        var srch = $(\'#loggedonassetfilter\').val();\r\n        if (srch == \'\') $(\"#selectloggedon dd\").show();\r\n        else {\r\n            $(\"#selectloggedon dd\").hide();\r\n            $(\"#selectloggedon dd:Contains(\'\" + srch + \"\')\").show();\r\n        }\r\n    });\r\n\r\n    function refillAgentlist() {\r\n        var search = $(\'#assetfilter\').val();\r\n        var page = window.popuppage;\r\n          \r\n        if(page == 1)$(\"#prevpa\").hide();\r\n        else $(\"#prevpa\").show();\r\n\r\n        $(\'#agentid\').val(\'\');\r\n        $(\'#addassetnewticketfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\'#addassetnewticketfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n          \r\n        $.getJSON(\"");
             __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=getassets&tid=");
             // A missing tid is written into the URL as -1. A present one goes through int.Parse,
             // so the URL always holds a plain integer.
             __w.Write(int.Parse(Request["tid"] == null ? "-1" : Request["tid"].ToString()));
            // The paging arithmetic matches the other picker, but it hides next rather than
            // disabling it: a total of 120 on page 2 gives 120 <= 200, so next disappears. The
            // rows are again rebuilt in full, with the popup class only for EditAssets holders.
            __w.Write("&length=100&page=\"+page +\"&s=\"+search,function(data) {\r\n\r\n            if (!data.Error) {\r\n                if(parseInt(data.Emsg) <= (page*100)) $(\"#nextpa\").hide();\r\n                else $(\"#nextpa\").show();\r\n\r\n                //AssetID, Domain, Assettype, AssetName, AssetTypeIcon10\r\n                var buffer = \"\";\r\n                for (var i = 0; i < data.AddedRows.length; i++) {\r\n\r\n                    buffer += \"<dd \";\r\n                    ");
 if (LS.User.Current().IsInRole(LS.Enums.Permission.EditAssets)) { 
            __w.Write("\r\n                    buffer += \"class=\\\"popup\\\" rel=\\\"\" + data.AddedRows[i][0] + \"\\\" \";\r\n                    ");
 } 
            __w.Write("\r\n                    buffer += \"data-aid=\\\"\" + data.AddedRows[i][0] + \"\\\">\" +\r\n                        \"<img src=\\\"");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/\" + data.AddedRows[i][4] + \"\\\" alt=\\\"\\\" class=\\\"picbox\\\" width=\\\"10\\\" height=\\\"10\\\"/>&nbsp;\" +\r\n                        \"<span style=\\\"margin-top: 15px;\\\">\" + data.AddedRows[i][3] + \"</span><span style=\\\"margin-top: 15px; color: grey;\\\">\" +\r\n                        \"(\"+data.AddedRows[i][1]+\")</span></dd>\";\r\n                }\r\n                $(\"#selectagent dd\").remove();\r\n                $(\"#selectagent\").append(buffer);\r\n                $(\'#assetfrmtotals\').html((page - 1) * 100 + \' - \' + page * 100 + \' / \' + data.Emsg);\r\n\r\n            } else {\r\n                //TODO: show error\r\n                CustomAlert(data.Emsg, \"Error during retrieving asset list...\", \"error\");\r\n            }\r\n        });        \r\n    }\r\n\r\n    $(document).off(\'click\', \'#addassetnewticketfrm .scanningblock .unselectedtab\');\r\n    $(document).on(\'click\', \'#addassetnewticketfrm .scanningblock .unselectedtab\', function(e) {\r\n        e.preventDefault();\r\n        \r\n        var selectedTab = $(\'#addassetnewticketfrm .scanningblock .selectedtab\');\r\n\r\n        ");
             // Tab switching repeats the other asset picker's logic, scoped to
             // #addassetnewticketfrm. Dark mode moves active-dark-tab, the light path swaps
             // images, and every switch clears the selection, #agentid and the confirm button.
             if (!(LS.User.Current().DarkMode)) { 
            __w.Write("\r\n            selectedTab.find(\'div:first-child img\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabl.png\');\r\n            selectedTab.find(\'div:nth-child(2)\').css({ \'background-image\': \'url(");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabback.png)\' });\r\n            selectedTab.find(\'div:nth-child(3) img\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabr.png\');\r\n\r\n            $(this).find(\'div:first-child img\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tablw.png\');\r\n            $(this).find(\'div:nth-child(2)\').css({ \'background-image\': \'url(");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabbackw.png)\' });\r\n            $(this).find(\'div:nth-child(3) img\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabrw.png\');\r\n        ");
 } else { 
            __w.Write("\r\n            selectedTab.find(\'> div\').removeClass(\'active-dark-tab\');\r\n            $(this).find(\'> div\').addClass(\'active-dark-tab\');\r\n        ");
 } 
            __w.Write("\r\n\r\n        selectedTab.attr(\'class\', \'unselectedtab\');\r\n        $(this).attr(\'class\', \'selectedtab\');\r\n\r\n        if ($(this).attr(\'id\') == \'allassets\') {\r\n            $(\'#alluserassets\').hide();\r\n            $(\'#allloggedonassets\').hide();\r\n            $(\'#allpossibleassets\').show();\r\n        } else if ($(this).attr(\'id\') == \'loggedonassets\') {\r\n            $(\'#allpossibleassets\').hide();\r\n            $(\'#alluserassets\').hide();\r\n            $(\'#allloggedonassets\').show();\r\n        }\r\n        else {\r\n            $(\'#allpossibleassets\').hide();\r\n            $(\'#alluserassets\').show();\r\n            $(\'#allloggedonassets\').hide();\r\n        }\r\n\r\n        $(\'.selectedagent\').removeClass();\r\n        $(\'#agentid\').val(\'\');\r\n        $(\'#addassetnewticketfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\'#addassetnewticketfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    });\r\n    $(document).on(\'click\', \'#addassetnewticketfrm .scanningblock .selectedtab\', function(e) {\r\n        e.preventDefault();\r\n    });\r\n\r\n</script>\r\n");
 parameterContainer.Controls[15].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 // One client picker serves four actions. With single=1, a click clears every other selection
 // before selecting the row. Otherwise each click toggles its own row, so several users can be
 // chosen. After any change, setClientIDs recomputes the hidden id fields and the confirm button
 // state. Paging and debounced search work as in the asset picker, but prev and next are hidden
 // rather than disabled.
 if (!IsPostBack && (Request["action"] == "selectclient" || Request["action"] == "addccclient" || Request["action"] == "mergewithaduser" || Request["action"] == "transferfromuser")) { 
            __w.Write("\r\n<style type=\"text/css\">\r\n    #DialogLoader {\r\n        padding: 7px;\r\n        overflow-x: hidden;\r\n    }\r\n    #selectthclient, #selectulclient {\r\n        width: 485px;\r\n    }\r\n    #selectthclient dd, #selectulclient li\r\n    {\r\n        margin: 3px 0px 3px 0px;\r\n        cursor: pointer;\r\n        padding: 2px;\r\n        width: 100%;\r\n        border-bottom: 1px solid #E7E7E7;\r\n    }\r\n    .selectclientemail \r\n    {\r\n        color: #888;   \r\n    }\r\n    #selectthclient dd.selectedclient .selectclientemail, #selectulclient li.selectedclient .selectclientemail\r\n    {\r\n        color: #dddddd;\r\n    }\r\n    #selectthclient dd.selectedclient, #selectulclient li.selectedclient\r\n    {\r\n        background-color: #39f !important;   \r\n        color: #ffffff;  \r\n    }\r\n    #usersearch {    \r\n        max-height: 160px;        \r\n        width: 100%;\r\n        border-bottom: 1px solid #a5a5a5;\r\n    }\r\n    #usertxt \r\n    {       \r\n        max-height: 160px;        \r\n        width: 98%;\r\n    }\r\n    .frmConfigPopup a{\r\n        color: #0084B4;\r\n    }\r\n    .clientticknrs \r\n    {\r\n        background-color: #AAAAAA;\r\n        border-radius: 5px;\r\n        box-shadow: 1px 3px 4px #777777;\r\n        color: #FFFFFF;\r\n        font-size: 12px;\r\n        padding: 2px;\r\n        margin-right: 7px;\r\n        float: right;\r\n    }\r\n    #selectclientfrm span {\r\n        word-break: break-all;\r\n        word-wrap: break-word;\r\n        max-width: 455px;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    window.popuppage = 1;\r\n    $(\"#prevpa\").hide();\r\n    refillClientlist();\r\n\r\n    $(document).ready(function() {\r\n        setClientIDs();\r\n    });\r\n      \r\n    $(document).off(\'click\', \'#selectthclient dd, #selectulclient li\');\r\n    $(document).on(\'click\', \'#selectthclient dd, #selectulclient li\', function () {\r\n        ");
 if (Request["single"] != null && Request["single"] == "1") { 
            __w.Write("\r\n            $(\'#selectthclient dd, #selectulclient li\').removeClass(\'selectedclient\');\r\n            $(this).addClass(\'selectedclient\');\r\n        ");
 } else { 
            __w.Write("\r\n            if($(this).hasClass(\'selectedclient\')) $(this).removeClass(\'selectedclient\');\r\n            else $(this).addClass(\'selectedclient\');\r\n        ");
 } 
            __w.Write("\r\n        setClientIDs();\r\n    });\r\n\r\n\r\n    $(document).off(\'click\', \'#prevpa\');\r\n    $(document).on(\'click\', \'#prevpa\', function(event) {\r\n        event.preventDefault();\r\n        window.popuppage--;\r\n        refillClientlist();\r\n    });\r\n    $(document).off(\'click\', \'#nextpa\');\r\n    $(document).on(\'click\', \'#nextpa\', function(event) {\r\n        event.preventDefault();\r\n        window.popuppage++;\r\n        refillClientlist();\r\n    });\r\n\r\n    $(document).off(\'keyup\', \'#clientfilter\');\r\n    $(document).on(\'keyup\', \'#clientfilter\', function () {\r\n        window.popuppage = 1;\r\n        clearTimeout(window.timeout);\r\n        window.timeout = setTimeout(function () { refillClientlist(); }, 500);\r\n    });\r\n\r\n    function refillClientlist() {\r\n        var search = $(\'#clientfilter\').val();\r\n        var page = window.popuppage;\r\n          \r\n        if(page == 1)$(\"#prevpa\").hide();\r\n        else $(\"#prevpa\").show();\r\n          \r\n        $(\'#selectthclient dd\').removeClass(\'selectedclient\');\r\n        setClientIDs();\r\n\r\n        let getClientsParameters = {};\r\n        getClientsParameters[\'action\'] = \'getclients\';\r\n        getClientsParameters[\'length\'] = \'100\';\r\n        getClientsParameters[\'page\'] = page;\r\n        getClientsParameters[\'hdusersonly\'] = \'");
             // Each refill POSTs a page length of 100. hdusersonly is 1 for transferfromuser and
             // mergewithaduser and 0 otherwise. addccclient also sends the ticket id as
             // ccuserstid, and the excluded query value is passed through. These values are
             // HTML-encoded into single-quoted JS strings on the server, while the search text is
             // read from #clientfilter in the browser. The visible selection is cleared first
             // because the rows are about to be replaced.
             __w.Write(HttpUtility.HtmlEncode(Request["action"] == "transferfromuser" || Request["action"] == "mergewithaduser" ? "1" : "0"));
            __w.Write("\';\r\n        getClientsParameters[\'page\'] = page;\r\n        ");
 if (Request["action"] == "addccclient") { 
            __w.Write("\r\n            getClientsParameters[\'ccuserstid\'] = \'");
             __w.Write(HttpUtility.HtmlEncode(Request["tid"]));
            __w.Write("\';\r\n        ");
 } 
            __w.Write("\r\n        getClientsParameters[\'excluded\'] = \'");
             __w.Write(HttpUtility.HtmlEncode(Request["excluded"]));
            __w.Write("\';\r\n        getClientsParameters[\'s\'] = search;\r\n\r\n        $.ajax({\r\n            url: \'");
             __w.Write(LS.General.PathPrefix());
            // Each row's label is column 2 when that is not empty. Otherwise it is columns 3 and 4
            // joined by a backslash, when both are present. A non-empty column 3 also adds that
            // pair in small text, and column 5 is shown below in the email style. Rows carry
            // data-cid from column 0 and data-adcid from column 1. A user created through
            // #addclient is prepended and clicked, which selects it and runs setClientIDs.
            __w.Write("helpdesk/HelpdeskActions.aspx\',\r\n            type: \"POST\",\r\n            data: getClientsParameters,\r\n            dataType: \"json\",\r\n            success: function (data) {\r\n                if (!data.Error) {\r\n                    if (parseInt(data.Emsg) <= (page * 100)) $(\"#nextpa\").hide();\r\n                    else $(\"#nextpa\").show();\r\n\r\n                    //AssetID, Domain, IPAddress, Assettype, AssetName, AssetTypeIcon10\r\n                    var buffer = \"\";\r\n                    for (var i = 0; i < data.AddedRows.length; i++) {\r\n                        var displayName = \"\";\r\n                        if (data.AddedRows[i][2] != \"\") {\r\n                            displayName = data.AddedRows[i][2];\r\n                        } else if (data.AddedRows[i][3] != \"\" && data.AddedRows[i][4] != \"\") {\r\n                            displayName = data.AddedRows[i][3] + \"\\\\\" + data.AddedRows[i][4];\r\n                        }\r\n                        buffer += \"<dd class=\\\"popup\\\" rel=\\\"hdu||\" + data.AddedRows[i][0] + \"\\\" data-cid=\\\"\" + data.AddedRows[i][0] + \"\\\" data-adcid=\\\"\" + data.AddedRows[i][1] + \"\\\" style=\\\"position: relative; margin:0;\\\"><span style=\\\"margin-top: 15px;display:block\\\">\" + displayName + \" \" + (data.AddedRows[i][3] == \"\" ? \"\" : (\"<span style=\\\"font-size: 11px;color: var(--text-link-sky);\\\"> \" + data.AddedRows[i][3] + \"\\\\\" + data.AddedRows[i][4] + \"</span>\")) + \"</span><span style=\'display:block\' class=\\\"selectclientemail\\\">\" + data.AddedRows[i][5] + \" </span></dd>\";\r\n                    }\r\n                    $(\"#selectthclient dd\").remove();\r\n                    $(\"#selectthclient\").append(buffer);\r\n\r\n                } else {\r\n                    //TODO: show error\r\n                    CustomAlert(data.Emsg, \"Error during retrieving user list...\", \"error\");\r\n                }\r\n            }\r\n        });\r\n    }\r\n\r\n    $(document).off(\'click\', \'#addclient\');\r\n    $(document).on(\'click\', \'#addclient\', function(e) {\r\n        e.preventDefault();\r\n        StandardAppendDialog($(this).attr(\'href\'), \'");
             __w.Write(LS.Tr.Do("Add user", LS.Tr.TranslationEncoding.HTML));
            // setClientIDs splits the selected rows into two comma lists. Rows with a non-empty
            // data-cid go to #clientid, and the rest contribute their data-adcid to #adclientid.
            // Selected rows with data-cid 4, with an empty data-cid and data-adcid 17, and with
            // data-cid 9 give clientid "4,9" and adclientid "17". The confirm button is enabled
            // when either list is non-empty.
            __w.Write("\', function (data) {\r\n            data = JSON.parse(data);\r\n            if(data.Error) {\r\n                var width = Math.round($(\'#DialogLoaderAppend\' + window.numberOfAppendDialogs).next().width() - 155);\r\n                $(\'#DialogLoaderAppend\' + window.numberOfAppendDialogs).next().find(\'.verror\').remove();\r\n                $(\'#DialogLoaderAppend\' + window.numberOfAppendDialogs).next().prepend(\"<div style=\'float: left;width: \" + width + \"px;\' class=\'verror\' data-cy=\'errormessage\'><span class=\'rred\'>Error while saving:<br /> \" +  data.Emsg + \"</span><br/></div>\");\r\n                return false;\r\n            }\r\n            else {\r\n                $(\'#selectthclient\').prepend(\"<dd class=\\\"popup\\\" data-cid=\\\"\" + data.AddedRows[0][0] + \"\\\" rel=\\\"hdu||\" + data.AddedRows[0][0] + \"\\\" style=\\\"position: relative; \\\"><span style=\\\"margin-top: 15px;display:block\\\">\" + data.AddedRows[0][1] + \"</span><span style=\'display:block\' class=\\\"selectclientemail\\\">\" + data.AddedRows[0][2] + \" </span></dd>\");\r\n                $(\'#selectthclient dd:first-child\').trigger(\'click\');\r\n            }\r\n        });\r\n    });\r\n      \r\n    function setClientIDs() {\r\n        var cids = \'\';\r\n        var adcids = \'\';\r\n        $(\'#selectthclient dd.selectedclient\').each(function() {\r\n            var cid = $(this).attr(\'data-cid\');\r\n            if(cid != \"\") {\r\n                if(cids != \'\') cids += \',\';\r\n                cids += cid;\r\n            }else {\r\n                var adcid = $(this).attr(\'data-adcid\');\r\n                if(adcids != \'\') adcids += \',\';\r\n                adcids += adcid;\r\n            }\r\n        });\r\n\r\n        $(\'#selectulclient li.selectedclient\').each(function() {\r\n            var cid = $(this).attr(\'data-cid\');\r\n            if(cid != \"\") {\r\n                if(cids != \'\') cids += \',\';\r\n                cids += cid;\r\n            }else {\r\n                var adcid = $(this).attr(\'data-adcid\');\r\n                if(adcids != \'\') adcids += \',\';\r\n                adcids += adcid;\r\n            }\r\n        });\r\n\r\n        $(\'#clientid\').val(cids);\r\n        $(\'#adclientid\').val(adcids);\r\n        if(cids == \'\' && adcids == \'\') {\r\n            $(\'#selectthclient\').parent().parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n            $(\'#selectthclient\').parent().parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n        }\r\n        else {\r\n            $(\'#selectthclient\').parent().parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n            $(\'#selectthclient\').parent().parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n        }\r\n    }\r\n</script>\r\n");
 parameterContainer.Controls[16].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (!IsPostBack && Request["action"] == "removeccclient") { 
            // Each click toggles a CC row and rebuilds #clients from the data-id values of all
            // selected rows, such as "5,11". An empty list disables the confirm button again. When
            // the form has no rows at all, the dialog is destroyed on ready and a notice that the
            // ticket has no CC users is shown instead.
            __w.Write("\r\n<style type=\"text/css\">\r\n    #removeccclientfrm ul\r\n    {\r\n        padding: 0px;\r\n        list-style: none;\r\n    }\r\n    #removeccclientfrm ul li\r\n    {\r\n        background-color: #f5f5f5;\r\n        cursor: pointer;\r\n        float: left;\r\n        margin: 3px 0;\r\n        padding: 2px;\r\n        width: 100%;\r\n    }\r\n    #removeccclientfrm ul li.selectedcc\r\n    {\r\n        background-color: #3399ff;\r\n        color: #ffffff;\r\n    }\r\n    .clientemail\r\n    {\r\n        color: #888;\r\n    }\r\n    #removeccclientfrm ul li.selectedcc .clientemail\r\n    {\r\n        color: #ccc;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).off(\'click\', \'#removeccclientfrm ul li\');\r\n    $(document).on(\'click\', \'#removeccclientfrm ul li\', function (e) {\r\n        if ($(this).hasClass(\'selectedcc\')) $(this).removeClass(\'selectedcc\');\r\n        else $(this).addClass(\'selectedcc\');\r\n        var clients = \'\';\r\n        $(\'#removeccclientfrm ul li.selectedcc\').each(function () {\r\n            if (clients != \'\') clients += \',\';\r\n            clients += $(this).attr(\'data-id\');\r\n        });\r\n        $(\'#removeccclientfrm #clients\').val(clients);\r\n\r\n        if(clients == \'\') {\r\n            $(\'#removeccclientfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n            $(\'#removeccclientfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n        }\r\n        else {\r\n            $(\'#removeccclientfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n            $(\'#removeccclientfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n        }\r\n    });\r\n    $(document).ready(function () {\r\n        if($(\'#removeccclientfrm li\').length == 0) {\r\n            $(\"#DialogLoader\").dialog(\"destroy\");\r\n            $(\"#DialogLoader\").remove();\r\n            CustomAlert(\'");
             __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("This ticket has no CC users", LS.Tr.TranslationEncoding.HTML)));
            __w.Write("!\', \'Info\', \'info\');\r\n        }\r\n        $(\'#removeccclientfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\'#removeccclientfrm\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[17].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (!IsPostBack && Request["action"] == "selectsubscriber") { 
            // Both lists allow several picks. A click toggles the row's selectedagent class and
            // its checkbox, and multipleSubscribers or multipleSubscribers2 writes that list's
            // chosen data-aid values, comma-joined, into the shared #agentid, so the list changed
            // last decides the value. Filtering first clears that list's selection and calls
            // setSubscribers, then shows the matches and disables the button.
            __w.Write("\r\n<style type=\"text/css\">\r\n    #DialogLoader\r\n    {\r\n        padding: 0;\r\n    }\r\n    #selectsub, #selectsub2\r\n    {\r\n        width: 100%;\r\n        float: left;\r\n        max-height: 380px;\r\n        margin: 0;\r\n        padding: 0;\r\n        overflow-x: hidden;\r\n        overflow-y: auto;\r\n    }\r\n    #selectsub dt, #selectsub2 dt\r\n    {\r\n        margin: 5px 0px 5px 0px;\r\n        font-weight: bold;\r\n        cursor: pointer;\r\n    }\r\n    \r\n    #selectsub dd, #selectsub2 dd\r\n    {\r\n        margin: 1px 3px 0px 3px;\r\n        cursor: pointer;\r\n        padding: 2px;\r\n        background-color: var(--surface-sunken-alt);\r\n    }\r\n    #selectsub dd.selectedagent, #selectsub2 dd.selectedagent\r\n    {\r\n        background-color: #3399FF;\r\n        color: #ffffff;\r\n    }\r\n    #usersearch, #usersearch2\r\n    {\r\n        float: left;\r\n        max-height: 160px;\r\n        width: 100%;\r\n        border-bottom: 1px solid #a5a5a5;\r\n    }\r\n    #usertxt, #usertxt2\r\n    {\r\n        float: left;\r\n        max-height: 160px;\r\n        width: 98%;\r\n        margin: 5px;\r\n    }\r\n    .subscriptionitempop, .subscriptionitempop2\r\n    {\r\n        cursor: pointer;\r\n        border-radius: 2px;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    });\r\n\r\n    jQuery.expr[\':\'].Contains = function (a, i, m) {\r\n        return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n    };\r\n\r\n    $(document).off(\'click\', \'#selectsub dd\');\r\n    $(document).on(\'click\', \'#selectsub dd\', function () {\r\n        if ($(this).hasClass(\'selectedagent\')) {\r\n            $(this).removeClass(\'selectedagent\');\r\n            $(this).find(\'input\').prop(\'checked\', false);\r\n        }\r\n        else {\r\n            $(this).addClass(\'selectedagent\');\r\n            $(this).find(\'input\').prop(\'checked\', true);\r\n        }\r\n        multipleSubscribers();\r\n    });\r\n\r\n    $(document).on(\'keyup\', \'#usertxt\', function () {\r\n        clearTimeout(window.timeout);\r\n        window.timeout = setTimeout(function () { refillAgentlist(); }, 500);\r\n    });\r\n\r\n    function refillAgentlist() {\r\n        var search = $(\'#usertxt\').val();\r\n        $(\"#selectsub dd\").removeClass(\'selectedagent\').find(\'input\').prop(\'checked\', false);\r\n        setSubscribers();\r\n        if (search == \'\') $(\"#selectsub dd\").show();\r\n        else {\r\n            $(\"#selectsub dd\").hide();\r\n            $(\"#selectsub dd:Contains(\'\" + search + \"\')\").show();\r\n        }\r\n        $(\'#frmSelectSubscriber\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\'#frmSelectSubscriber\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    }\r\n\r\n    $(document).off(\'click\', \'.subscriptionitempop\');\r\n    $(document).on(\'click\', \'.subscriptionitempop\', function () {\r\n        $(\'#frmSelectSubscriber #subscr\').val($(this).attr(\'data-type\'));\r\n        $(this).parent().parent().find(\'.subscriptionitempop\').css({ \'color\': \'var(--text-primary)\', \'background-color\': \'var(--surface-overlay)\' });\r\n        $(this).css({ \'color\': \'var(--global-white-100)\', \'background-color\': \'#39f\' });\r\n    });\r\n\r\n    function multipleSubscribers() {\r\n        var subscr = \'\';\r\n        $(\'#selectsub .selectedagent\').each(function () {\r\n            if (subscr != \'\') subscr += \',\';\r\n            subscr += $(this).data(\'aid\');\r\n        });\r\n        $(\'#agentid\').val(subscr);\r\n        if (subscr == \'\') {\r\n            $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n            $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n        }\r\n        else {\r\n            $(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n            $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n        }\r\n    }\r\n\r\n    $(document).off(\'click\', \'#selectsub2 dd\');\r\n    $(document).on(\'click\', \'#selectsub2 dd\', function () {\r\n        if ($(this).hasClass(\'selectedagent\')) {\r\n            $(this).removeClass(\'selectedagent\');\r\n            $(this).find(\'input\').prop(\'checked\', false);\r\n        }\r\n        else {\r\n            $(this).addClass(\'selectedagent\');\r\n            $(this).find(\'input\').prop(\'checked\', true);\r\n        }\r\n        multipleSubscribers2();\r\n    });\r\n\r\n    $(document).on(\'keyup\', \'#usertxt2\', function () {\r\n        clearTimeout(window.timeout);\r\n        window.timeout = setTimeout(function () { refillAgentlist2(); }, 500);\r\n    });\r\n\r\n    function refillAgentlist2() {\r\n        var search = $(\'#usertxt2\').val();\r\n        $(\"#selectsub2 dd\").removeClass(\'selectedagent\').find(\'input\').prop(\'checked\', false);\r\n        setSubscribers();\r\n        if (search == \'\') $(\"#selectsub2 dd\").show();\r\n        else {\r\n            $(\"#selectsub2 dd\").hide();\r\n            $(\"#selectsub2 dd:Contains(\'\" + search + \"\')\").show();\r\n        }\r\n        $(\'#frmSelectSubscriber\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\'#frmSelectSubscriber\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    }\r\n\r\n    function multipleSubscribers2() {\r\n        var subscr = \'\';\r\n        $(\'#selectsub2 .selectedagent\').each(function () {\r\n            if (subscr != \'\') subscr += \',\';\r\n            subscr += $(this).data(\'aid\');\r\n        });\r\n        $(\'#agentid\').val(subscr);\r\n        if (subscr == \'\') {\r\n            $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n            $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n        }\r\n        else {\r\n            $(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n            $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n        }\r\n    }\r\n\r\n    $(document).on(\'click\', \'#frmSelectSubscriber .selectedtab\', function (e) {\r\n        e.preventDefault();\r\n    });\r\n\r\n    $(document).on(\'click\', \'#frmSelectSubscriber .unselectedtab\', function (e) {\r\n        e.preventDefault();\r\n\r\n        $(\'#frmSelectSubscriber .selectedtab div:first-child img\').css(\'border-bottom\', \'1px solid #cccccc\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabl.png\');\r\n        $(\'#frmSelectSubscriber .selectedtab div:nth-child(2)\').css({ \'background-image\': \'url(");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabback.png)\', \'border-bottom\': \'1px solid #cccccc\' });\r\n        $(\'#frmSelectSubscriber .selectedtab div:nth-child(3) img\').css(\'border-bottom\', \'1px solid #cccccc\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabr.png\');\r\n        $(\'#frmSelectSubscriber .selectedtab\').attr(\'class\', \'unselectedtab\');\r\n\r\n        $(this).find(\'div:first-child img\').css(\'border-bottom\', \'1px solid #ffffff\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tablw.png\');\r\n        $(this).find(\'div:nth-child(2)\').css({ \'background-image\': \'url(");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabbackw.png)\', \'border-bottom\': \'1px solid #ffffff\' });\r\n        $(this).find(\'div:nth-child(3) img\').css(\'border-bottom\', \'1px solid #ffffff\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
            // myteamstab shows #myteamsselect and any other tab shows #allagentsselect. Every
            // switch strips all classes from selected rows, clears their checkboxes, empties
            // #agentid and disables the confirm button.
            __w.Write("images/tabrw.png\');\r\n        $(this).attr(\'class\', \'selectedtab\');\r\n\r\n        if ($(this).attr(\'id\') == \'myteamstab\') {\r\n            $(\'#allagentsselect\').hide();\r\n            $(\'#myteamsselect\').show();\r\n        } else {\r\n            $(\'#myteamsselect\').hide();\r\n            $(\'#allagentsselect\').show();\r\n        }\r\n\r\n        $(\'#frmSelectSubscriber .selectedagent\').removeClass().find(\'input\').prop(\'checked\', false);\r\n        $(\'#agentid\').val(\'\');\r\n        $(\'#frmSelectSubscriber\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\'#frmSelectSubscriber\').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[18].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (!IsPostBack && Request["action"] == "submitemail") { 
            // The e-mail dialog cannot be dismissed in the usual ways: Escape is turned off, the
            // title-bar close is hidden and the button whose text contains Cancel is hidden. With
            // custom authentication, a Log out button is inserted after that Cancel button before
            // it is hidden. The new button sends the browser to login.aspx.
            __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\"#DialogLoader\").dialog(\"option\", \"closeOnEscape\", false);\r\n        $(\".ui-dialog-titlebar-close\").hide();\r\n        ");
 if (LS.User.Current().CustomAuth) { 
            __w.Write("\r\n        $(\"span:Contains(\'Cancel\')\").parent().after(\'<button id=\"logoutbtn\" class=\"ui-button ui-widget ui-state-default ui-corner-all ui-button-text-only\" type=\"button\" role=\"button\" aria-disabled=\"false\"><span class=\"ui-button-text\">Log out</span></button>\');\r\n        $(document).on(\'click\', \'#logoutbtn\', function() {\r\n            window.location = \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("login.aspx\';\r\n        });\r\n        ");
 } 
            __w.Write("\r\n        $(\"span:Contains(\'Cancel\')\").parent().hide();\r\n        \r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[19].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (Request["action"] == "jumptoticket" && !IsPostBack) { 
 // jumptoticket writes no script of its own; the form in Controls[20] is the whole dialog.
 parameterContainer.Controls[20].RenderControl(__w); 
            __w.Write("\r\n");
 return; } 
 if (!IsPostBack && Request["action"] == "selecttemplate") { 
            // Templates are filtered by category through one class per category, selectatemplate
            // followed by the category id, so category 3 shows li.selectatemplate3. A click
            // selects a single template into #templateid and enables the confirm button. A double
            // click does the same and then clicks that button. Changing the category refilters and
            // posts the chosen id with action templatecategorytosession.
            __w.Write("\r\n<style type=\"text/css\">\r\n    #selecttemplatelist\r\n    {\r\n        list-style: none;\r\n    }\r\n    #selecttemplatelist li\r\n    {\r\n        padding: 5px;\r\n        cursor: pointer;\r\n        padding-left: 20px;\r\n        background: url(\'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/card-export.png\') left 5px no-repeat;\r\n        float: left;\r\n        width: 455px;\r\n    }\r\n    #selecttemplatelist li:hover\r\n    {\r\n        background-color: var(--surface-sunken-alt);\r\n    }\r\n    #selecttemplatelist li.selectedtemplate:hover\r\n    {\r\n        background-color: #777777;\r\n    }\r\n    #selecttemplatelist li.selectedtemplate\r\n    {\r\n        color: white;\r\n        background: url(\'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/card-export.png\') left 5px no-repeat;\r\n        background-color: #777777;\r\n    }\r\n    #selecttemplatelist li > span {\r\n        width: 385px;\r\n        text-overflow: ellipsis;\r\n        overflow: hidden;\r\n        float: left;\r\n        white-space: nowrap;\r\n    }\r\n    #selecttemplatelist li a {\r\n        float: right;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n        $(\'.selectatemplate\' + $(\'#templatecategoryselect\').val()).show();\r\n        $(\'#templatecategoryselect\').LSSlimSelect(false, \'width: 252px;\');\r\n    });\r\n\r\n    $(document).on(\'click\', \'#selecttemplatelist li\', function () {\r\n        $(\'#selecttemplatelist li\').removeClass(\'selectedtemplate\');\r\n        $(this).addClass(\'selectedtemplate\');\r\n        $(\'#templateid\').val($(this).attr(\'data-templateid\'));\r\n        $(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n    });\r\n    $(document).on(\'dblclick\', \'#selecttemplatelist li\', function () {\r\n        $(\'#selecttemplatelist li\').removeClass(\'selectedtemplate\');\r\n        $(this).addClass(\'selectedtemplate\');\r\n        $(\'#templateid\').val($(this).attr(\'data-templateid\'));\r\n        $(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n        $(\".ui-dialog-buttonset button:first-child\").trigger(\'click\');\r\n    });\r\n    $(document).off(\'keyup\', \'#templatefilter\');\r\n    $(document).on(\'keyup\', \'#templatefilter\', function () {\r\n        causeTemplateFiltering();\r\n    });\r\n\r\n    $(document).off(\'click\', \'#newticktemplate\');\r\n    $(document).on(\'click\', \'#newticktemplate\', function (e) {\r\n        e.preventDefault();\r\n        StandardAppendDialog(\'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=addnewtemplate\', \'");
             __w.Write(LS.Tr.Do("Add new template", LS.Tr.TranslationEncoding.Text));
            // A new template is appended hidden, with its category class. The text filter is
            // cleared, and causeTemplateFiltering decides whether it shows. The list scrolls to
            // the end and the new item is clicked only when its category, column 2, is the one
            // selected. On error the message is added to an existing .verror in the appended
            // dialog's button pane, or a new one is prepended, and the callback returns false.
            __w.Write("\', function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) {\r\n                $(\'.verror\').html(\'\');\r\n                if ($(\'#DialogLoaderAppend\' + window.numberOfAppendDialogs).parent().find(\'.ui-dialog-buttonpane .verror\').length > 0) $(\'#DialogLoaderAppend\' + window.numberOfAppendDialogs).parent().find(\'.ui-dialog-buttonpane .verror\').html($(\'#DialogLoaderAppend\' + window.numberOfAppendDialogs).parent().find(\'.ui-dialog-buttonpane .verror\').html() + \'<span class=\"rred\">\' + data.Emsg + \'</span>\');\r\n                else $(\'#DialogLoaderAppend\' + window.numberOfAppendDialogs).parent().find(\'.ui-dialog-buttonpane\').prepend(\'<div class=\"verror\" style=\"float: left;\" data-cy=\"errormessage\"><span class=\"rred\">\' + data.Emsg + \'</span><br></div>\');\r\n                return false;\r\n            } else {\r\n                $(\'#templatefilter\').val(\'\');\r\n                $(\'#templatefilter\').trigger(\'keyup\');\r\n\r\n                var li = \'<li style=\"display: none;\" data-templateid=\"\' + data.AddedRows[0][0] + \'\" class=\"selectatemplate\' + data.AddedRows[0][2] + \'\">\';\r\n                li += \'<span title=\"\' + data.AddedRows[0][1] + \'\">\' + data.AddedRows[0][1] + \'</span>\';\r\n                ");
 // Delete, translate and edit links are built only for agents with AddTemplates or for users with
 // ChangeConfiguration; everyone else gets an item with just the name.
 if ((LS.User.Current().IsAgent() && LS.User.Current().IsInRole(LS.Enums.Permission.AddTemplates)) || LS.User.Current().IsInRole(LS.Enums.Permission.ChangeConfiguration)) { 
            __w.Write("\r\n                    li += \'<a class=\"deletetemplate\" data-id=\"\' + data.AddedRows[0][0] + \'\" href=\"#\"><img width=\"16\" height=\"16\" src=\"");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/delete16.png\"></a>\';\r\n                    li += \'<a style=\"margin-right: 5px;\" class=\"altertextlanguages\" data-id=\"\' + data.AddedRows[0][0] + \'\" data-type=\"template\" href=\"#\"><img width=\"16\" height=\"16\" src=\"");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/translate.png\" alt=\"lang\"></a>\';\r\n                    li += \'<a style=\"margin-right: 5px;\" class=\"edittemplate\" data-id=\"\' + data.AddedRows[0][0] + \'\"><img alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/edit.png\" /></a>\';\r\n                ");
 } 
            __w.Write("\r\n                $(\'#selecttemplatelist\').append(li + \'</li>\');\r\n                \r\n                causeTemplateFiltering();\r\n                if ($(\'#templatecategoryselect\').val() == data.AddedRows[0][2]) {\r\n                    $(\'#selecttemplatelist\').scrollTop($(\'#selecttemplatefrm ul\')[0].scrollHeight);\r\n                    $(\'#selecttemplatelist li:last-child\').trigger(\'click\');\r\n                }\r\n            }\r\n        });\r\n    });\r\n\r\n    $(document).off(\'change\', \'#templatecategoryselect\');\r\n    $(document).on(\'change\', \'#templatecategoryselect\', function () {\r\n        causeTemplateFiltering();\r\n        $.post(\'");
             __w.Write(LS.General.PathPrefix());
            // causeTemplateFiltering always clears the selection and disables the button first. It
            // then shows the current category's items, narrowed by :Contains when the filter has
            // text. This keeps the button from staying enabled for a template that the new filter
            // may hide.
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=templatecategorytosession&cid=\' + $(this).val());\r\n    });\r\n\r\n    function causeTemplateFiltering() {\r\n        $(\'#selecttemplatelist li\').removeClass(\'selectedtemplate\');\r\n        $(\"#selecttemplatelist li\").hide();\r\n        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n        var search = $(\'#templatefilter\').val();\r\n        if (search == \'\') $(\"#selecttemplatelist li.selectatemplate\" + $(\'#templatecategoryselect\').val()).show();\r\n        else {\r\n            $(\"#selecttemplatelist li.selectatemplate\" + $(\'#templatecategoryselect\').val() + \":Contains(\'\" + search + \"\')\").show();\r\n        }\r\n    }\r\n\r\n    $(document).off(\'click\', \'.altertextlanguages\');\r\n    $(document).on(\'click\', \'.altertextlanguages\', function (e) {\r\n        e.preventDefault();\r\n        var element = $(this);\r\n        StandardAppendDialog(\'");
             __w.Write(LS.General.PathPrefix());
            // The language editor's action is taken from the link's own class attribute, so
            // renaming the altertextlanguages class changes the action sent to the configuration
            // page. The returned text replaces the element two siblings before the link.
            __w.Write("configuration/HdConfigActions.aspx?action=\' + $(this).attr(\'class\') + \'&type=\' + $(this).attr(\'data-type\') + \'&id=\' + $(this).attr(\'data-id\'), \'Alter language data\', function (data) {\r\n            var data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    $(\".ui-dialog-buttonpane .verror\").remove();\r\n                    $(\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;\' class=\'verror\' data-cy=\'errormessage\'>  <span class=\'rred\'>Error while saving:<br /> \" + data.Emsg + \"</span><br></div>\");\r\n\r\n                    return false;\r\n                }\r\n            else {\r\n                element.prev().prev().html(data.AddedRows[0][0]);\r\n            }\r\n        });\r\n    });\r\n\r\n    $(document).off(\'click\', \'#selecttemplatefrm .edittemplate\');\r\n    $(document).on(\'click\', \'#selecttemplatefrm .edittemplate\', function (e) {\r\n        e.preventDefault();\r\n        var element = $(this);\r\n        StandardAppendDialog(\'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=edittemplate&id=\' + element.attr(\'data-id\'), \'");
             __w.Write(LS.Tr.Do("Edit template", LS.Tr.TranslationEncoding.Text));
            __w.Write("\', function (data) {\r\n            data = JSON.parse(data);\r\n            if(data.Error){\r\n                $(\'.verror\').html(\'\');\r\n                if ($(\'#DialogLoaderAppend\' + window.numberOfAppendDialogs).parent().find(\'.ui-dialog-buttonpane .verror\').length > 0) $(\'#DialogLoaderAppend\' + window.numberOfAppendDialogs).parent().find(\'.ui-dialog-buttonpane .verror\').html($(\'#DialogLoaderAppend\' + window.numberOfAppendDialogs).parent().find(\'.ui-dialog-buttonpane .verror\').html() + \'<span class=\"rred\">\' + data.Emsg + \'</span>\');\r\n                else $(\'#DialogLoaderAppend\' + window.numberOfAppendDialogs).parent().find(\'.ui-dialog-buttonpane\').prepend(\'<div class=\"verror\" style=\"float: left;\" data-cy=\"errormessage\"><span class=\"rred\">\' + data.Emsg + \'</span><br></div>\');\r\n                return false;\r\n            }else {\r\n                ");
 // After an edit, only users whose language is English get the shown name replaced by the returned
 // text, three siblings before the edit link. For any other language the list keeps its current
 // text.
 if (LS.User.Current().Lang == LS.Enums.Language.English) { 
            __w.Write("element.prev().prev().prev().html(data.AddedRows[0][0]);");
 } 
            // Deletion asks for confirmation, then posts deltemplate with the link's data-id. On
            // success it removes the item and disables the button, since the removed item may have
            // been the selected one. An error reply shows Emsg and leaves the list as it was.
            __w.Write("\r\n            }\r\n        });\r\n    });\r\n    \r\n    $(document).off(\'click\', \'#selecttemplatefrm .deletetemplate\');\r\n    $(document).on(\'click\', \'#selecttemplatefrm .deletetemplate\', function (e) {\r\n        e.preventDefault();\r\n        var element = $(this);\r\n        CustomConfirmdialog(\'");
             __w.Write(LS.Tr.Do("Are you sure you want to delete this template", LS.Tr.TranslationEncoding.Text));
            __w.Write("?\', function (cont) {\r\n            if (cont) {\r\n                $.post(\'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=deltemplate&tempid=\' + element.attr(\'data-id\'), function (data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    }\r\n                    else {\r\n                        element.parent().remove();\r\n                        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n                        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n                    }\r\n                });\r\n            }\r\n            else return false;\r\n        });\r\n        \r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[21].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (!IsPostBack && Request["action"] == "changefooter") { 
            // The footer dialog loads the editor's stylesheet and scripts itself. The web version
            // is HTML-encoded into the script URL's query string, so a new version gives a new URL
            // that the browser will not serve from cache. The editor is then created on footertext
            // at 890 by 350.
            __w.Write("\r\n<link rel=\"stylesheet\" type=\"text/css\" href=\"");
             __w.Write(LS.General.PathPrefix());
            __w.Write("cleditor/jquery.cleditor.css\" />\r\n<script type=\"text/javascript\" src=\"");
             __w.Write(LS.General.PathPrefix());
            __w.Write("cleditor/jquery.cleditor.min.js.aspx?");
             __w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\"></script>\r\n<script src=\"");
             __w.Write(LS.General.PathPrefix());
            __w.Write("js/DragUpload.js\" type=\"text/javascript\"></script>\r\n<style type=\"text/css\">\r\n    .cleditorPopup\r\n    {\r\n        z-index: 101;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        createCLeditor(\'footertext\', null, null, 890, 350);\r\n        $(\'#dropzonefootertext\').css(\'z-index\', \'1\');\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[22].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (!IsPostBack && Request["action"] == "userconfig") { 
            // The user info dialog has no child control; the whole view is written here. On ready
            // the first dialog button is removed and the remaining one is relabelled Ok, so the
            // dialog only offers closing.
            __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane div button:first-child\').remove();\r\n        $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane div button span\').html(\'");
             __w.Write(LS.Tr.Do("Ok", LS.Tr.TranslationEncoding.Text));
            __w.Write("\');\r\n    });\r\n      \r\n</script>\r\n<style type=\"text/css\">\r\n    #userconfigtbl dl dt\r\n    {\r\n        font-weight: bold;\r\n        font-size: 14px;\r\n    }\r\n    #userconfigtbl dl dd\r\n    {\r\n        margin-bottom: 7px;\r\n        margin-left: 10px;\r\n    }\r\n    #userconfigtbl table tr td:first-child\r\n    {\r\n        font-weight: bold;\r\n        width: 135px;\r\n    }\r\n    #permissionsul, #webrolesul\r\n    {\r\n        list-style: none;\r\n        padding: 0px;\r\n    }\r\n    #permissionsul li, #webrolesul li\r\n    {\r\n        margin-top: 5px;\r\n        white-space: nowrap;\r\n    }\r\n</style>\r\n    ");
 // Reads one row for the current user. Left joins bring in the agent, agent config and directory
 // user tables, so a user without an agent record still gets a row, with nulls in those columns.
 // Rows[0] requires the user id to exist. The CASE expression gives isaduser 1 only when the
 // joined directory row has a non-empty domain.
 System.Data.DataRow drUser = LS.DB.ExecuteDataset("SELECT htblagents.active, htblusers.email, htblusers.img, htblusers.name, htblusers.department, htblagentconfig.emailonassigned, \r\n                        htblagentconfig.emailonagentupdate, htblagentconfig.emailonclientupdate, htblagentconfig.emailonstatechange, htblusers.email, htblusers.img, htblusers.upn, \r\n                        htblusers.username, tblADusers.Displayname, htblusers.userdomain, htblusers.metrocolor, htblusers.description, htblusers.address, htblusers.telephone, \r\n                        htblusers.mobile, htblusers.fax, htblusers.company, tblADusers.OU, htblusers.info, htblusers.department, htblusers.info, CASE WHEN tblADusers.Userdomain <> \'\' AND tblADusers.Userdomain IS NOT NULL THEN 1 ELSE 0 END AS isaduser\r\n                        FROM htblusers LEFT OUTER JOIN htblagents ON htblusers.userid = htblagents.userid LEFT OUTER JOIN\r\n                        htblagentconfig ON htblagentconfig.agentid = htblagents.agentid LEFT OUTER JOIN\r\n                        tblADusers ON htblusers.userdomain = tblADusers.Userdomain AND htblusers.username = tblADusers.Username\r\n                        WHERE htblusers.userid = @userId", LS.DB.NewDBParameter("@userId", LS.User.Current().UserId)).Rows[0];
            
            __w.Write("\r\n<table id=\"userconfigtbl\" class=\"testing\">\r\n    <tr>\r\n        <td valign=\"top\" style=\"padding-right: 15px;\">\r\n            <dl>\r\n                ");
 // sWhere becomes an OR list of the user's web role permission ids: roles 3 and 7 give "
 // tsyspermissions.permissionid = 3 OR tsyspermissions.permissionid = 7". Each id is an enum cast
 // to int, so only numbers enter the query text. The list is used only for users with mapped
 // Windows groups.
 string sWhere = "";
                foreach (LS.Enums.Permission perm in LS.User.Current().WebRoles){
                    if (sWhere != "") sWhere += " OR";
                    sWhere += " tsyspermissions.permissionid = " + ((int)perm);
                }
                // Permissions come from one of three sources. The built-in admin account, with
                // domain ".." and name "Unauthenticated", gets every row of tsyspermissions. A
                // user without mapped Windows groups gets the permissions of the role linked in
                // htblusers. A user with mapped groups gets the ids in sWhere. Both non-admin
                // queries receive @userId, even the one whose text does not use it.
                DataTable Perms = ((LS.User.Current().UserDomain == ".." && LS.User.Current().UserName == "Unauthenticated") ? LS.DB.ExecuteDataset("SELECT * FROM tsyspermissions") : LS.DB.ExecuteDataset(@"SELECT tsyspermissions.* FROM tsyspermissions " + (LS.User.Current().MappedWindowsGroups.Count == 0 ? @"JOIN tsysrolepermissions ON tsysrolepermissions.permissionid = tsyspermissions.permissionid
                                                JOIN tsysroles ON tsysroles.roleid = tsysrolepermissions.roleid
                                                JOIN htblusers ON htblusers.roleid = tsysroles.roleid
                                                WHERE htblusers.userid = @userId" : "WHERE "+sWhere), LS.DB.NewDBParameter("@userId", LS.User.Current().UserId)));

                            
                // RoleInfo stays empty for the built-in admin and for users with mapped groups.
                // Those two cases get their own header labels below; every other user gets their
                // role row here.
                DataTable RoleInfo = ((LS.User.Current().UserDomain == ".." && LS.User.Current().UserName == "Unauthenticated") || LS.User.Current().MappedWindowsGroups.Count > 0) ?
                    new DataTable() :
                    LS.DB.ExecuteDataset(@"SELECT tsysroles.* FROM tsysroles
                                                JOIN htblusers ON htblusers.roleid = tsysroles.roleid
                                                WHERE htblusers.userid = @userId", LS.DB.NewDBParameter("@userId", LS.User.Current().UserId));


                // The permissions section appears when a role row was found or in either of those
                // two cases. A user with no role and no mapped groups sees only the no-role
                // heading. The header label names the admin first, then mapped groups or the role,
                // as the inner tests below decide.
                if (RoleInfo.Rows.Count != 0 || (LS.User.Current().UserDomain == ".." && LS.User.Current().UserName == "Unauthenticated" || LS.User.Current().MappedWindowsGroups.Count > 0)){ 
                __w.Write("\r\n                <dt>\r\n                    ");
 if (LS.User.Current().UserDomain == ".." && LS.User.Current().UserName == "Unauthenticated"){ 
                    __w.Write(LS.Tr.Do("Permissions ", LS.Tr.TranslationEncoding.Text));
                    __w.Write(": (");
                    __w.Write(LS.Tr.Do("Built-in admin has all permissions", LS.Tr.TranslationEncoding.Text));
                    __w.Write(")\r\n                    ");
 }else
                    if (LS.User.Current().MappedWindowsGroups.Count == 0){
                    __w.Write(LS.Tr.Do("Permissions ", LS.Tr.TranslationEncoding.Text));
                    __w.Write(": (");
                    // RoleInfo has a row on this path: the admin and mapped-group cases are
                    // excluded, and the outer test then needed RoleInfo.Rows.Count to be non-zero.
                    __w.Write(HttpUtility.HtmlEncode(RoleInfo.Rows[0]["name"]));
                    __w.Write(")\r\n                    ");
 }else {
                    __w.Write(LS.Tr.Do("Permissions ", LS.Tr.TranslationEncoding.Text));
                    __w.Write(": (");
                    __w.Write(LS.Tr.Do("Mapped Windows groups", LS.Tr.TranslationEncoding.Text));
                    __w.Write(")  \r\n                    ");
 } 
                    __w.Write("\r\n                </dt>\r\n                <dd>\r\n                    <ul id=\"permissionsul\">\r\n                        ");
 if (Perms.Rows.Count != 0)
                        {
                            // An order column is added so that certain permissions sort next to
                            // related ones instead of by raw id. Every other row keeps its id as
                            // its order. For example, id 18 gets 47, so it sorts after id 47 at
                            // 17.6 and after id 48 at 46.5. Ids 6 and 55 share 17.5 and tie.
                            Perms.Columns.Add("order", typeof(double));
                            foreach (DataRow row in Perms.Rows){
                                switch ((int)row["PermissionID"])
                                {
                                    case 44:
                                        row["order"] = 14.0;
                                        break;
                                    case 54:
                                        row["order"] = 14.3;
                                        break;
                                    case 53:
                                        row["order"] = 14.5;
                                        break;
                                    case 14:
                                        row["order"] = 14.7;
                                        break;
                                    case 43:
                                        row["order"] = 15.5;
                                        break;
                                    case 5:
                                        row["order"] = 17.3;
                                        break;
                                    case 6:
                                        row["order"] = 17.5;
                                        break;
                                    case 18:
                                        row["order"] = 47;
                                        break;
                                    case 47:
                                        row["order"] = 17.6;
                                        break;
                                    case 48:
                                        row["order"] = 46.5;
                                        break;
                                    case 49:
                                        row["order"] = 28.5;
                                        break;
                                    case 20:
                                        row["order"] = 37.5;
                                        break;
                                    case 55:
                                        row["order"] = 17.5;
                                        break;
                                    case 56:
                                        row["order"] = 17.7;
                                        break;
                                    case 57:
                                        row["order"] = 17.55;
                                        break;
                                    case 58:
                                        row["order"] = 17.8;
                                        break;
                                    case 59:
                                        row["order"] = 17.85;
                                        break;
                                    default:
                                        row["order"] = (int)row["PermissionID"];
                                        break;
                                }
                            }
                            DataView dv = Perms.DefaultView;
                            dv.Sort = "order ASC";
                            // The sorted view is copied back into Perms with distinct rows, so a
                            // permission returned twice by the query appears once.
                            Perms = dv.ToTable(true);
                            bool helpdeskPermissionsOutputted = false;
                            bool helpdeskAgentAccessOutputted = false;
                            foreach (DataRow permRow in Perms.Rows){
                                int permissionId = (int)permRow["PermissionID"];
                                // Permission 58 is hidden unless both feature toggles it tests are
                                // on, and 59 unless its own toggle is on. A skipped row prints
                                // nothing, and it cannot trigger a heading either, because the
                                // heading tests come after these checks.
                                if ((!Miletra.FeatureToggles.FeatureTogglesProvider.IsLapsEnabled || !Miletra.FeatureToggles.FeatureTogglesProvider.IsViewLapsEnabled) && permissionId == 58)
                                {
                                    continue;
                                }
                                if(!Miletra.FeatureToggles.FeatureTogglesProvider.IsRiskInsightsDashboardEnabled && permissionId == 59)
                                {
                                    continue;
                                }

                                // The General heading is printed only in front of id 1; a list
                                // without id 1 has no General heading.
                                if (permissionId == 1) { 
                                __w.Write("<li style=\"color: #6b6b6b; margin-bottom: 5px; margin-top: 15px;\">");
                                 __w.Write(LS.Tr.Do("General", LS.Tr.TranslationEncoding.Text));
                                __w.Write("</li>");
 }
                                // The agent-only heading goes before the first row whose order
                                // exceeds 18, and the flag keeps it to one. With the mapping
                                // above, id 43 at 15.5 stays above it, while the first default id
                                // above 18, such as 19, opens the group.
                                if (helpdeskPermissionsOutputted == false && Convert.ToDouble(permRow["order"]) > 18) { 
                                __w.Write("<li style=\"color: #6b6b6b; margin-bottom: 5px; margin-top: 15px;\">");
                                 __w.Write(LS.Tr.Do("Helpdesk permissions", LS.Tr.TranslationEncoding.Text));
                                __w.Write(" (");
                                 __w.Write(LS.Tr.Do("agents only", LS.Tr.TranslationEncoding.Text));
                                __w.Write(")</li>");
                                     helpdeskPermissionsOutputted = true; 
                                }
                                // The agent access heading goes before the first row above 46.7,
                                // also only once. Id 48 at 46.5 therefore stays in the agent-only
                                // group, while id 18 at 47 starts the access group.
                                if (!helpdeskAgentAccessOutputted && Convert.ToDouble(permRow["order"]) > 46.7) { 
                                __w.Write("<li style=\"color: #6b6b6b; margin-bottom: 5px; margin-top: 15px;\">");
                                 __w.Write(LS.Tr.Do("Helpdesk Agent Access", LS.Tr.TranslationEncoding.Text));
                                __w.Write("</li>");
                                     helpdeskAgentAccessOutputted = true; 
                                }
                                __w.Write("\r\n                                <li ");
 // Ids in the first list are indented 20px and ids 6, 14 and 54 are indented 40px, so they appear
 // nested under the row sorted before them. Every other permission starts at the margin.
 if (new int[] { 2, 3, 4, 5, 7, 8, 9, 10, 11, 12, 13, 15, 16, 17, 20, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 53, 55, 56, 57, 58, 59 }.Contains(permissionId)){ 
                                __w.Write("style=\"margin-left: 20px;\"");
 } else
                                    if (new int[] { 6, 14, 54 }.Contains(permissionId)){
                                    __w.Write("style=\"margin-left: 40px;\"");
 } 
                                    __w.Write(">\r\n                                    <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                                     __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/");
                                     __w.Write(HttpUtility.HtmlEncode(permRow["icon"]));
                                    __w.Write("\" alt=\"\"/>&nbsp;\r\n                                    ");
                                    if (permissionId == 58)
                                    {
                                                // Permission 58 is wrapped in a span with a fixed
                                                // title attribute for its tooltip; every other
                                                // permission prints its name text alone.
                                                __w.Write("\r\n                                        <span title=\"Local Administrator Password Solution\">");
                                                 __w.Write(LS.Tr.Do(permRow["name"].ToString(), LS.Tr.TranslationEncoding.Text));
                                                __w.Write("</span>\r\n                                    ");
                                    }else {
                                        __w.Write(LS.Tr.Do(permRow["name"].ToString(), LS.Tr.TranslationEncoding.Text));
                                        __w.Write("\r\n                                    ");
                                    } 
                                    __w.Write("\r\n                                </li>\r\n                            ");
                            
                                }
                            } else{
                            // When the chosen source returns no permissions, a single None item is
                            // shown.
                            __w.Write("\r\n                            <li>None</li>\r\n                        ");
 } 
                        __w.Write("\r\n                    </ul>\r\n                </dd>\r\n                ");
}
                else{ 
                __w.Write("\r\n                    <dt style=\"margin-bottom: 5px;\">");
                     __w.Write(LS.Tr.Do("No role assigned", LS.Tr.TranslationEncoding.Text));
                    __w.Write("</dt>\r\n                ");
 } 
                __w.Write("                                                               \r\n            </dl>\r\n        </td>\r\n        <td valign=\"top\" style=\"border-left: 1px solid #cccccc; padding-left: 15px;\">\r\n        <dl>\r\n                <dt>\r\n                    ");
                 __w.Write(LS.Tr.Do("User info", LS.Tr.TranslationEncoding.Text));
                __w.Write(":</dt>\r\n                <dd>\r\n                    <table>\r\n                        <tr>\r\n                            <td>\r\n                                ");
                 __w.Write(LS.Tr.Do("Name", LS.Tr.TranslationEncoding.Text));
                __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                 __w.Write(HttpUtility.HtmlEncode(drUser["name"]));
                __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
 // The account row appears only when both username and userdomain are set. ToString turns DBNull
 // into an empty string, so null values hide the row too. isaduser, computed in the query, picks
 // the directory or workgroup label.
 if (drUser["username"].ToString() != "" && drUser["userdomain"].ToString() != "") { 
                __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                 __w.Write(drUser["isaduser"].ToString() == "1" ? LS.Tr.Do("AD user", LS.Tr.TranslationEncoding.Text) : LS.Tr.Do("Workgroup user", LS.Tr.TranslationEncoding.Text));
                __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
 // Users with EditUsers get a popup link to the user page, except when the row is the built-in
 // admin account. The rel value and the text are HTML-encoded. The query string values are
 // URL-encoded and then HTML-encoded, so a name like a&b becomes a%26b in the URL and stays valid
 // inside the href attribute.
 if (LS.User.Current().IsInRole(LS.Enums.Permission.EditUsers) && !(drUser["userdomain"].ToString() == ".." && drUser["username"].ToString() == "Unauthenticated")) { 
                                        __w.Write("<a\r\n                                    class=\"popup\" rel=\"u||");
                                     __w.Write(HttpUtility.HtmlEncode(drUser["userdomain"]));
                                    __w.Write("||");
                                     __w.Write(HttpUtility.HtmlEncode(drUser["username"]));
                                    __w.Write("\" href=\"");
                                     __w.Write(LS.General.PathPrefix());
                                    __w.Write("user.aspx?username=");
                                     __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(drUser["username"].ToString())));
                                    __w.Write("&userdomain=");
                                     __w.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(drUser["userdomain"].ToString())));
                                    __w.Write("\">");
                                     __w.Write(HttpUtility.HtmlEncode(drUser["Displayname"]));
                                    __w.Write(" (");
                                     __w.Write(HttpUtility.HtmlEncode(drUser["userdomain"]));
                                    __w.Write("\\");
                                     __w.Write(HttpUtility.HtmlEncode(drUser["username"]));
                                    __w.Write(")</a>");
 }else { 
                                __w.Write(HttpUtility.HtmlEncode(drUser["Displayname"]));
                                __w.Write(" (");
                                 __w.Write(HttpUtility.HtmlEncode(drUser["userdomain"]));
                                __w.Write("\\");
                                 __w.Write(HttpUtility.HtmlEncode(drUser["username"]));
                                __w.Write(")");
 } 
                                __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
 } 
                        // Each contact field gets a row only when its value is not empty; nulls
                        // count as empty for the same ToString reason. Values are HTML-encoded
                        // before being written.
                        if (drUser["email"].ToString() != "") { 
                        __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                         __w.Write(LS.Tr.Do("E-mail", LS.Tr.TranslationEncoding.Text));
                        __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                         __w.Write(HttpUtility.HtmlEncode(drUser["email"]));
                        __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
 } 
                        if (drUser["description"].ToString() != "") { 
                        __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                         __w.Write(LS.Tr.Do("Description", LS.Tr.TranslationEncoding.Text));
                        __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                         __w.Write(HttpUtility.HtmlEncode(drUser["description"]));
                        __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
 } 
                        if (drUser["address"].ToString() != "") { 
                        __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                         __w.Write(LS.Tr.Do("Address", LS.Tr.TranslationEncoding.Text));
                        __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                         __w.Write(HttpUtility.HtmlEncode(drUser["address"]));
                        __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
 } 
                        if (drUser["telephone"].ToString() != "") { 
                        __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                         __w.Write(LS.Tr.Do("Telephone", LS.Tr.TranslationEncoding.Text));
                        __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                         __w.Write(HttpUtility.HtmlEncode(drUser["telephone"]));
                        __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
 } 
                        if (drUser["mobile"].ToString() != "") { 
                        __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                         __w.Write(LS.Tr.Do("Mobile", LS.Tr.TranslationEncoding.Text));
                        __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                         __w.Write(HttpUtility.HtmlEncode(drUser["mobile"]));
                        __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
 } 
                        if (drUser["fax"].ToString() != "") { 
                        __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                         __w.Write(LS.Tr.Do("Fax", LS.Tr.TranslationEncoding.Text));
                        __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                         __w.Write(HttpUtility.HtmlEncode(drUser["fax"]));
                        __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
 } 
                        if (drUser["company"].ToString() != "") { 
                        __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                         __w.Write(LS.Tr.Do("Company", LS.Tr.TranslationEncoding.Text));
                        __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                         __w.Write(HttpUtility.HtmlEncode(drUser["company"]));
                        __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
 } 
                        if (drUser["department"].ToString() != "") { 
                        __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                         __w.Write(LS.Tr.Do("Department", LS.Tr.TranslationEncoding.Text));
                        __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                         __w.Write(HttpUtility.HtmlEncode(drUser["department"]));
                        __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
 } 
                        if (drUser["info"].ToString() != "") { 
                        __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                                ");
                         __w.Write(LS.Tr.Do("Info", LS.Tr.TranslationEncoding.Text));
                        __w.Write(":\r\n                            </td>\r\n                            <td>\r\n                                ");
                         __w.Write(HttpUtility.HtmlEncode(drUser["info"]));
                        __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                        ");
 } 
                        __w.Write("\r\n                    </table>\r\n                </dd>\r\n                ");
 if (LS.User.Current().MappedWindowsGroups.Count > 0) { 
                __w.Write("\r\n                    <dt>\r\n                        ");
                     __w.Write(LS.Tr.Do("Mapped Windows groups", LS.Tr.TranslationEncoding.Text));
                    __w.Write("\r\n                    </dt>\r\n                    <dd>\r\n                        <ul style=\"list-style: none; padding: 0px;margin-top: 5px;\">\r\n                            ");
 // Each mapped group name is written twice, as the title and as the text, both HTML-encoded. A
 // name cut off by the ellipsis style can still be read in full on hover.
 foreach (string sGroup in LS.User.Current().MappedWindowsGroups) { 
                            __w.Write("\r\n                                <li title=\"");
                                 __w.Write(HttpUtility.HtmlEncode(sGroup));
                                __w.Write("\" style=\"width: 325px; white-space: nowrap; overflow: hidden; text-overflow: ellipsis; word-wrap: break-word; word-break: break-all;\">");
                                 __w.Write(HttpUtility.HtmlEncode(sGroup));
                                __w.Write("</li>\r\n                            ");
 } 
                        __w.Write("\r\n                        </ul>\r\n                    </dd>\r\n                ");
 } 
                if (LS.User.Current().IsAgent()) {
                    // Agents get further sections read from the helpdesk setup table held in
                    // Application["hdsetup"]; that table must be present and have a first row.
                    System.Data.DataRow drHelpdeskConfig = ((System.Data.DataTable)Application["hdsetup"]).Rows[0];
                        __w.Write("\r\n                    <dt>\r\n                        ");
                         __w.Write(LS.Tr.Do("Agent info", LS.Tr.TranslationEncoding.Text));
                        __w.Write(":</dt>\r\n                    <dd>\r\n                        <table>\r\n                            <tr>\r\n                                <td>\r\n                                    ");
                                 __w.Write(LS.Tr.Do("Active", LS.Tr.TranslationEncoding.Text));
                                __w.Write(":\r\n                                </td>\r\n                                <td>\r\n                                    ");
                                // The active flag comes from the joined agent columns of drUser
                                // and is cast to bool, which needs a non-null value.
                                if ((bool)drUser["active"]){
                                            __w.Write("<img alt=\"yes\" src=\"");
                                             __w.Write(LS.General.PathPrefix());
                                            __w.Write("images/online.png\"\r\n                                        width=\"16\" height=\"16\">");
                                }
                                else{
                                    __w.Write("<img alt=\"no\" src=\"");
                                     __w.Write(LS.General.PathPrefix());
                                    __w.Write("images/bugsmall.png\" width=\"16\" height=\"16\"/>");
                                } 
                                    __w.Write("\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </dd>\r\n                    <dt>\r\n                        ");
                         __w.Write(LS.Tr.Do("Agent teams", LS.Tr.TranslationEncoding.Text));
                        __w.Write(":</dt>\r\n                    <dd>\r\n                        <table style=\"padding: 0px;\">\r\n                            ");
                                // Returns one row per team. Grouping by team keeps the highest
                                // webroleid per team as WRI, and a WRI of 2 adds the crown image.
                                // Team colour and name are HTML-encoded, the colour inside a style
                                // attribute.
                                foreach (DataRow drAgentTeam in LS.DB.ExecuteDataset(@"SELECT htblagentteam.teamid, MAX(htblagentteam.webroleid) AS WRI, htblteams.color, htblteams.teamname
                                                        FROM htblagentteam INNER JOIN htblteams ON htblagentteam.teamid = htblteams.teamid
                                                        WHERE (htblagentteam.agentid = @agentId) GROUP BY htblagentteam.teamid, htblteams.teamname, htblteams.color, htblagentteam.agentid", LS.DB.NewDBParameter("@agentId", LS.User.Current().AgentId)).Rows)
                                { 
                                __w.Write("\r\n                            <tr>\r\n                                <td style=\"width: 20px;\">\r\n                                    ");
                                     if (drAgentTeam["WRI"].ToString() == "2"){ 
                                        __w.Write("<img style=\"float: left;\" src=\"");
                                         __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/crown.png\"\r\n                                        alt=\"\" align=\"absbottom\" width=\"16\" height=\"16\" />&nbsp;");
 }
                                    __w.Write("\r\n                                </td>\r\n                                <td>\r\n                                    <span style=\"color: ");
                                     __w.Write(HttpUtility.HtmlEncode(drAgentTeam["color"]));
                                    __w.Write(";\">\r\n                                        ");
                                     __w.Write(HttpUtility.HtmlEncode(drAgentTeam["teamname"]));
                                    __w.Write("</span>\r\n                                </td>\r\n                            </tr>\r\n                            ");
 } 
                                __w.Write("\r\n                        </table>\r\n                    </dd>\r\n                    <dt>\r\n                        ");
                         __w.Write(LS.Tr.Do("Auto-assign configuration", LS.Tr.TranslationEncoding.Text));
                        __w.Write(":</dt>\r\n                    <dd>\r\n                        ");
                                // An htblassignexclusions entry with type 1 for this agent
                                // replaces the whole auto-assign table with a single excluded
                                // notice. Otherwise the global settings from hdsetup are shown as
                                // yes or no images.
                                if (LS.DB.ExecuteDataset("SELECT * FROM htblassignexclusions WHERE type = 1 AND typeid = @agentId", LS.DB.NewDBParameter("@agentId", LS.User.Current().AgentId)).Rows.Count > 0){
                                        __w.Write("\r\n                            <span style=\"margin-left: 3px;\">");
                                         __w.Write(LS.Tr.Do("Excluded from auto-assignment", LS.Tr.TranslationEncoding.Text));
                                        __w.Write("</span>\r\n                        ");
                                } else{
                                        __w.Write("\r\n                            <table>\r\n                                <tr>\r\n                                    <td>\r\n                                        ");
                                         __w.Write(LS.Tr.Do("Auto-assign enabled", LS.Tr.TranslationEncoding.Text));
                                        __w.Write(":\r\n                                    </td>\r\n                                    <td>\r\n                                        ");
 // The autoassign, assigntocreator and assigntoeditor flags come from the shared setup row, not
 // from the agent's own config, so every agent who is not excluded sees the same three values.
 if ((bool)drHelpdeskConfig["autoassign"]){ 
                                            __w.Write("<img alt=\"yes\" src=\"");
                                             __w.Write(LS.General.PathPrefix());
                                            __w.Write("images/online.png\"\r\n                                            width=\"16\" height=\"16\" />");
                                     } else{
                                        __w.Write("<img alt=\"no\" src=\"");
                                         __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/bugsmall.png\" width=\"16\" height=\"16\" />");
                                     } 
                                        __w.Write("\r\n                                    </td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td>\r\n                                        ");
                                         __w.Write(LS.Tr.Do("Assign to owner", LS.Tr.TranslationEncoding.Text));
                                        __w.Write(":\r\n                                    </td>\r\n                                    <td>\r\n                                        ");
 if ((bool)drHelpdeskConfig["assigntocreator"]){ 
                                            __w.Write("<img alt=\"yes\" src=\"");
                                             __w.Write(LS.General.PathPrefix());
                                            __w.Write("images/online.png\"\r\n                                            width=\"16\" height=\"16\" />");
                                    } else{
                                        __w.Write("<img alt=\"no\" src=\"");
                                         __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/bugsmall.png\"/>");
                                    } 
                                        __w.Write("\r\n                                    </td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td>\r\n                                        ");
                                         __w.Write(LS.Tr.Do("Assign to editor", LS.Tr.TranslationEncoding.Text));
                                        __w.Write(":\r\n                                    </td>\r\n                                    <td>\r\n                                        ");
 if ((bool)drHelpdeskConfig["assigntoeditor"]){ 
                                            __w.Write("<img alt=\"yes\" src=\"");
                                             __w.Write(LS.General.PathPrefix());
                                            __w.Write("images/online.png\"\r\n                                            width=\"16\" height=\"16\" />");
                                    } else{
                                        __w.Write("<img alt=\"no\" src=\"");
                                         __w.Write(LS.General.PathPrefix());
                                        __w.Write("images/bugsmall.png\" width=\"16\" height=\"16\" />");
                                     } 
                                        __w.Write("\r\n                                    </td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td>\r\n                                        ");
                                         __w.Write(LS.Tr.Do("Assign type", LS.Tr.TranslationEncoding.Text));
                                        __w.Write(":\r\n                                    </td>\r\n                                    <td>\r\n                                        ");
 // assigntype values 1 to 4 print their labels; any other value leaves the cell empty.
 switch (drHelpdeskConfig["assigntype"].ToString()){ 
                                            case "1":
                                                            __w.Write(LS.Tr.Do("Manual", LS.Tr.TranslationEncoding.Text));
                                                            __w.Write("\r\n                                        ");
 break;
                                                    case "2":
                                                            __w.Write(LS.Tr.Do("Default agent", LS.Tr.TranslationEncoding.Text));
                                                            __w.Write("\r\n                                        ");
 break;
                                                    case "3":
                                                            __w.Write(LS.Tr.Do("Round robin", LS.Tr.TranslationEncoding.Text));
                                                            __w.Write("\r\n                                        ");
 break;
                                                    case "4":
                                                            __w.Write(LS.Tr.Do("Load balancing", LS.Tr.TranslationEncoding.Text));
                                                            __w.Write("\r\n                                        ");
 break;
                                             } 
                                                __w.Write("\r\n                                    </td>\r\n                                </tr>\r\n                            </table>\r\n                        ");
} 
                            __w.Write("\r\n                    </dd>\r\n                    ");
 // Ticket types whose agentid is this agent are listed with their icons; the section is left out
 // when there are none.
 System.Data.DataTable ttypeInfo = LS.DB.ExecuteDataset("SELECT tickettypeid, typename, icon, agentid FROM htbltickettypes WHERE (agentid = @agentId)", LS.DB.NewDBParameter("@agentId", LS.User.Current().AgentId));
                                    if (ttypeInfo.Rows.Count > 0){
                                            __w.Write("\r\n                        <dt>\r\n                            ");
                                             __w.Write(LS.Tr.Do("Default agent for types", LS.Tr.TranslationEncoding.Text));
                                            __w.Write(":</dt>\r\n                        <dd>\r\n                            <table>\r\n                                ");
                                                foreach (System.Data.DataRow drTypeInfo in ttypeInfo.Rows){
                                                        __w.Write("\r\n                                <tr>\r\n                                    <td style=\"width: 20px;\">\r\n                                        <img style=\"float: left;\" src=\"");
                                                         __w.Write(LS.General.PathPrefix());
                                                        __w.Write("helpdesk/icons/");
                                                         __w.Write(HttpUtility.HtmlEncode(drTypeInfo["icon"]));
                                                        __w.Write("\"\r\n                                            alt=\"\" align=\"absbottom\" width=\"16\" height=\"16\" />\r\n                                    </td>\r\n                                    <td>\r\n                                        ");
                                                         __w.Write(HttpUtility.HtmlEncode(drTypeInfo["typename"]));
                                                        __w.Write("\r\n                                    </td>\r\n                                </tr>\r\n                                ");
 } 
                                                __w.Write("\r\n                            </table>\r\n                        </dd>\r\n                    ");
 } 
 } 
                __w.Write("\r\n            </dl>\r\n        </td>\r\n    </tr>\r\n</table>\r\n");
 return; } 
 // The remaining blocks sit inside this test, so a GET with action importAlert gets nothing from
 // here. Most inner blocks test !IsPostBack themselves. getcustfields does not, and so it also
 // runs on a postback.
 if (IsPostBack || Request["action"] != "importAlert") { 
 // Three actions share one subscription picker. On a postback the inner test fails and control
 // moves on to the later blocks without returning.
 if (Request["action"] == "addsubscription" || Request["action"] == "addmultiplesubscription"  || Request["action"] == "selectsubscribers") { if (!IsPostBack) { 
            // Each list allows several picks. setMultipleSubscribers writes the selected data-aid
            // values, comma-joined, into #agentid, such as "3,8", and enables the confirm button
            // only when that value is non-empty. Filtering clears the list's selection before
            // showing matches and then recomputes, so hidden rows never stay selected. The
            // :Contains selector defined here makes the search case-insensitive.
            __w.Write("\r\n<style type=\"text/css\">\r\n    #selectagent, #selectagent2\r\n    {\r\n        width: 100%;\r\n        float: left;\r\n        height: 420px;\r\n        margin: 0;\r\n        padding: 0;\r\n        overflow-x: hidden;\r\n        overflow-y: auto;\r\n        min-width: 450px;\r\n    }\r\n    #selectagent dt, #selectagent2 dt\r\n    {\r\n        margin: 5px 0px 5px 0px;\r\n        font-weight: bold;\r\n        cursor: pointer;\r\n    }\r\n    \r\n    #selectagent dd, #selectagent2 dd\r\n    {\r\n        margin: 1px 3px 0px 3px;\r\n        cursor: pointer;\r\n        padding-top: 3px;\r\n        padding-bottom: 3px;\r\n        background-color: var(--surface-hover);\r\n    }\r\n    #selectagent dd.selectedagent, #selectagent2 dd.selectedagent\r\n    {\r\n        background-color: #3399FF;\r\n        color: #ffffff;\r\n    }\r\n    #usersearch, #usersearch2\r\n    {\r\n        float: left;\r\n        max-height: 160px;\r\n        width: 100%;\r\n        border-bottom: 1px solid #a5a5a5;\r\n    }\r\n    #usertxt, #usertxt2\r\n    {\r\n        float: left;\r\n        max-height: 160px;\r\n        width: 98%;\r\n        margin: 5px;\r\n    }\r\n    \r\n    #frmAddSubscription .menubar a \r\n    {\r\n        text-decoration: none;\r\n    }\r\n    \r\n    #frmAddSubscription .menubar\r\n    {\r\n        position: static !important;\r\n    }\r\n\r\n    .selectedtab, .unselectedtab {\r\n        margin-bottom: -1px;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\'#frmAddSubscription\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\'#frmAddSubscription\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    });\r\n\r\n    jQuery.expr[\':\'].Contains = function (a, i, m) {\r\n        return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n    };\r\n\r\n    $(document).off(\'click\', \'#selectagent dd\');\r\n    $(document).on(\'click\', \'#selectagent dd\', function () {\r\n        if ($(this).hasClass(\'selectedagent\')) {\r\n            $(this).removeClass(\'selectedagent\');\r\n            $(this).find(\'input\').prop(\'checked\', false);\r\n        }\r\n        else {\r\n            $(this).addClass(\'selectedagent\');\r\n            $(this).find(\'input\').prop(\'checked\', true);\r\n        }\r\n        setMultipleSubscribers();\r\n    });\r\n\r\n    $(document).off(\'keyup\', \'#usertxt\');\r\n    $(document).on(\'keyup\', \'#usertxt\', function () {\r\n        clearTimeout(window.timeout);\r\n        window.timeout = setTimeout(function () { refillAgentlist(); }, 500);\r\n    });\r\n\r\n    function refillAgentlist() {\r\n        var search = $(\'#usertxt\').val();\r\n        $(\'#selectagent dd\').removeClass(\'selectedagent\');\r\n        $(\'#selectagent dd input\').prop(\'checked\', false);\r\n        if (search == \'\') $(\"#selectagent dd\").show();\r\n        else {\r\n            $(\"#selectagent dd\").hide();\r\n            $(\"#selectagent dd:Contains(\'\" + search + \"\')\").show();\r\n        }\r\n        setMultipleSubscribers();\r\n    }\r\n\r\n    function setMultipleSubscribers() {\r\n        var subscr = \'\';\r\n        $(\'#selectagent .selectedagent\').each(function () {\r\n            if (subscr != \'\') subscr += \',\';\r\n            subscr += $(this).data(\'aid\');\r\n        });\r\n        $(\'#agentid\').val(subscr);\r\n        if (subscr == \'\') {\r\n            $(\'#frmAddSubscription\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n            $(\'#frmAddSubscription\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n        }\r\n        else {\r\n            $(\'#frmAddSubscription\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n            $(\'#frmAddSubscription\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n        }\r\n    }\r\n\r\n    $(document).off(\'click\', \'#selectagent2 dd\');\r\n    $(document).on(\'click\', \'#selectagent2 dd\', function () {\r\n        if ($(this).hasClass(\'selectedagent\')) {\r\n            $(this).removeClass(\'selectedagent\');\r\n            $(this).find(\'input\').prop(\'checked\', false);\r\n        }\r\n        else {\r\n            $(this).addClass(\'selectedagent\');\r\n            $(this).find(\'input\').prop(\'checked\', true);\r\n        }\r\n        setMultipleSubscribers2();\r\n    });\r\n\r\n    $(document).off(\'keyup\', \'#usertxt2\');\r\n    $(document).on(\'keyup\', \'#usertxt2\', function () {\r\n        clearTimeout(window.timeout);\r\n        window.timeout = setTimeout(function () { refillAgentlist2(); }, 500);\r\n    });\r\n\r\n    function refillAgentlist2() {\r\n        var search = $(\'#usertxt2\').val();\r\n        $(\'#selectagent2 dd\').removeClass(\'selectedagent\');\r\n        $(\'#selectagent2 dd input\').prop(\'checked\', false);\r\n        if (search == \'\') $(\"#selectagent2 dd\").show();\r\n        else {\r\n            $(\"#selectagent2 dd\").hide();\r\n            $(\"#selectagent2 dd:Contains(\'\" + search + \"\')\").show();\r\n        }\r\n        setMultipleSubscribers2();\r\n    }\r\n\r\n    function setMultipleSubscribers2() {\r\n        var subscr = \'\';\r\n        $(\'#selectagent2 .selectedagent\').each(function () {\r\n            if (subscr != \'\') subscr += \',\';\r\n            subscr += $(this).data(\'aid\');\r\n        });\r\n        $(\'#agentid\').val(subscr);\r\n        if (subscr == \'\') {\r\n            $(\'#frmAddSubscription\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n            $(\'#frmAddSubscription\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n        }\r\n        else {\r\n            $(\'#frmAddSubscription\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n            $(\'#frmAddSubscription\').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n        }\r\n    }\r\n\r\n    $(document).off(\'click\', \'#frmAddSubscription .selectedtab\');\r\n    $(document).on(\'click\', \'#frmAddSubscription .selectedtab\', function (e) {\r\n        e.preventDefault();\r\n    });\r\n\r\n    $(document).off(\'click\', \'#frmAddSubscription .unselectedtab\');\r\n    $(document).on(\'click\', \'#frmAddSubscription .unselectedtab\', function (e) {\r\n        e.preventDefault();\r\n\r\n        $(\'#frmAddSubscription .selectedtab div:first-child img\').css(\'border-bottom\', \'1px solid #cccccc\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabl.png\');\r\n        $(\'#frmAddSubscription .selectedtab div:nth-child(2)\').css({ \'background-image\': \'url(");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabback.png)\', \'border-bottom\': \'1px solid #cccccc\' });\r\n        $(\'#frmAddSubscription .selectedtab div:nth-child(3) img\').css(\'border-bottom\', \'1px solid #cccccc\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabr.png\');\r\n        $(\'#frmAddSubscription .selectedtab\').attr(\'class\', \'unselectedtab\');\r\n\r\n        $(this).find(\'div:first-child img\').css(\'border-bottom\', \'1px solid #ffffff\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tablw.png\');\r\n        $(this).find(\'div:nth-child(2)\').css({ \'background-image\': \'url(");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/tabbackw.png)\', \'border-bottom\': \'1px solid #ffffff\' });\r\n        $(this).find(\'div:nth-child(3) img\').css(\'border-bottom\', \'1px solid #ffffff\').attr(\'src\', \'");
             __w.Write(LS.General.PathPrefix());
            // Switching tabs clears both lists, their checkboxes and #agentid. The serialiser then
            // called finds nothing selected, so it leaves #agentid empty and disables the button.
            // teamagents shows #agentslist1 and any other tab shows #agentslist2.
            __w.Write("images/tabrw.png\');\r\n        $(this).attr(\'class\', \'selectedtab\');\r\n\r\n        if ($(this).attr(\'id\') == \'teamagents\') {\r\n            $(\'#agentslist2\').hide();\r\n            $(\'#agentslist1\').show();\r\n        } else {\r\n            $(\'#agentslist1\').hide();\r\n            $(\'#agentslist2\').show();\r\n        }\r\n\r\n        $(\'#selectagent2 dd\').removeClass(\'selectedagent\');\r\n        $(\'#selectagent2 dd input\').prop(\'checked\', false);\r\n        $(\'#selectagent dd\').removeClass(\'selectedagent\');\r\n        $(\'#selectagent dd input\').prop(\'checked\', false);\r\n\r\n        $(\'#agentid\').val(\'\');\r\n        if ($(\'#allagents\').hasClass(\'unselectedtab\')) setMultipleSubscribers2();\r\n        else setMultipleSubscribers();\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[23].RenderControl(__w);
            __w.Write("\r\n");
 return; } } 
 if (Request["action"] == "addcustomfollowup" || Request["action"] == "addmulticustomfollowup") { if (!IsPostBack) { 
            // The custom follow-up form stores its day count in #custfol the same way as the
            // duplicate dialog: the distance from now to the picked day's midnight, rounded up to
            // whole days.
            __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(\"#followupdate\").datepicker({\r\n        buttonImage: \'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("images/cal.png\',\r\n        buttonImageOnly: true,\r\n        showOn: \'both\',\r\n        buttonText: htmlEncode(\'");
             __w.Write(LS.Tr.Do("Select a date...", LS.Tr.TranslationEncoding.HTML));
            __w.Write("\'),\r\n        onSelect: function (dateText, inst) {\r\n            var date = $(this).datepicker(\'getDate\');\r\n            var today = new Date();\r\n            $(\'#custfol\').val(Math.ceil((date - today) / (1000 * 60 * 60 * 24)));\r\n        },\r\n        firstDay: \'");
             __w.Write(LS.User.Current().Firstdayofweek);
            __w.Write("\'\r\n    });\r\n</script>\r\n<style type=\"text/css\">\r\n    .ui-datepicker-trigger\r\n    {\r\n        cursor: pointer;\r\n    }\r\n</style>\r\n");
 parameterContainer.Controls[24].RenderControl(__w);
            __w.Write("\r\n");
 return; } } 
 if (Request["action"] == "addnewtemplate" && !IsPostBack) { 
            // The template editor loads its own editor assets, with the web version in the script
            // URL to bypass cached copies. On ready, window.inlineattachmentteller is reset to 0,
            // the editor is tied to the file list and the inlineattachmentsadded field, and
            // existing files are moved into the MultiFile list.
            __w.Write("\r\n<link rel=\"stylesheet\" type=\"text/css\" href=\"");
             __w.Write(LS.General.PathPrefix());
            __w.Write("cleditor/jquery.cleditor.css\" />\r\n<script type=\"text/javascript\" src=\"");
             __w.Write(LS.General.PathPrefix());
            __w.Write("cleditor/jquery.cleditor.min.js.aspx?");
             __w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\"></script>\r\n<script src=\"");
             __w.Write(LS.General.PathPrefix());
            // Removing an existing file appends '|||' and its data-name to #filestodelete, so the
            // value starts with the separator: removing a.pdf and then b.png gives
            // "|||a.pdf|||b.png". The file's element is removed from the list at once.
            __w.Write("js/DragUpload.js\" type=\"text/javascript\"></script>\r\n<style type=\"text/css\">\r\n    .cleditorPopup\r\n    {\r\n        z-index: 101;\r\n    }\r\n    #addtemplatefrm .MultiFile-remove\r\n    {\r\n        color: #0084B4;\r\n    }\r\n    #addtemplatefrm .MultiFile-remove:hover\r\n    {\r\n        color: #FF6600;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        window.inlineattachmentteller = 0;\r\n        createCLeditor(\'templatetext\', \'templatefiles_wrap_list\', \'inlineattachmentsadded\', 890, 320);\r\n\r\n        $(document).off(\'click\', \'#ButtonBrowseOverlap\');\r\n        $(document).on(\'click\', \'#ButtonBrowseOverlap\', function (e) {\r\n            e.preventDefault();\r\n            $(this).parent().find(\'.MultiFile-wrap input\').each(function () {\r\n                if ($(this).attr(\'id\').indexOf(\'templateattachment\') == -1 && $(this).attr(\'id\').indexOf(\'inlineattachment\') == -1 && $(this).attr(\'style\') == undefined || $(this).attr(\'style\').indexOf(\'-3000px\') == -1) $(this).trigger(\'click\');\r\n            });\r\n        });\r\n\r\n        $(\'#templatefiles\').MultiFile();\r\n        $(\'#currentfiles li\').each(function () {\r\n            $(\'#templatefiles_list\').append($(this).find(\'div\'));\r\n        });\r\n\r\n        $(document).on(\'click\', \'.ExistingFile a\', function (e) {\r\n            e.preventDefault();\r\n            $(\'#filestodelete\').val($(\'#filestodelete\').val() + \'|||\' + $(this).parent().attr(\'data-name\'));\r\n            $(this).parent().remove();\r\n        });\r\n\r\n        $(\".infoIcon\").tooltip();\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[25].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 // Only agents with AddUsers get this form. For anyone else the block is skipped without
 // returning, and no later block matches addclient, so nothing is written.
 if (Request["action"] == "addclient" && !IsPostBack && LS.User.Current().IsAgent() && LS.User.Current().IsInRole(LS.Enums.Permission.AddUsers)) { 
            __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).off(\'click\', \'#newuserpic\');\r\n    $(document).on(\'click\', \'#newuserpic\', function (e) {\r\n        e.preventDefault();\r\n        initFileUpload(\'");
             __w.Write(LS.General.PathPrefix());
            __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage&id=");
             __w.Write(HttpUtility.HtmlEncode(Request["id"]));
            __w.Write("\');\r\n        openFileUploadDialog();\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[26].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 // Writes the custom field rows for a ticket type here, with no child control. typeid comes from
 // the query when given and otherwise stays 0. With a ticketid other than "0" and access to that
 // ticket, a missing type is read from the ticket, and the ticket's field values plus its
 // independent fields are loaded. Without access, or without a ticket, only the type's cached
 // fields are used and the independent list stays empty.
 if (Request["action"] == "getcustfields") { 

		    Dictionary<int, LS.Models.Helpdesk.HDCustomField> fields = new Dictionary<int, LS.Models.Helpdesk.HDCustomField>();
		    Dictionary<int, LS.Models.Helpdesk.HDCustomField> independantFields = new Dictionary<int, LS.Models.Helpdesk.HDCustomField>();
		    int typeid = 0;
		    int ticketid = 0;
		    if (Request["typeid"] != null){
		        // int.Parse requires typeid to be numeric when it is present; an empty value also
		        // fails.
		        typeid = int.Parse(Request["typeid"]); }
            if(Request["ticketid"] != null && Request["ticketid"] != "0"){
                ticketid = int.Parse(Request["ticketid"]);
                if(LS.Controllers.Helpdesk.TicketController.HasTicketAccess(ticketid)) {
                    if(typeid == 0){
                        // The query result is unboxed straight to int, so it must be a non-null
                        // integer for the ticket.
                        typeid = (int)LS.DB.ExecuteScalar("SELECT tickettypeid FROM htblticket WHERE ticketid = @ticketid", LS.DB.NewDBParameter("@ticketid", Request["ticketid"])); }
                    fields = LS.Controllers.Helpdesk.HDCustomFieldController.GetTicketCustomFields(ticketid, typeid);
                    independantFields = LS.Controllers.Helpdesk.HDCustomFieldController.GetIndependantCustomFields(ticketid, typeid);
                } else {
                    fields = LS.Controllers.Helpdesk.HDCustomFieldController.GetCachedTypeCustomFields(typeid);
                }
            } else{
                fields = LS.Controllers.Helpdesk.HDCustomFieldController.GetCachedTypeCustomFields(typeid);
            }
            int counter = 0;
            foreach (LS.Models.Helpdesk.HDCustomField customField in fields.Values)
            {
                // Only fields with Linked false are rendered from this loop. Each call receives
                // the whole dictionary and the counter by ref, so whatever the calls do to counter
                // carries over to the next field.
                if (!customField.Linked)
                {
                    LS.Controllers.Helpdesk.HDCustomFieldController.RenderCustomField(customField, -1, typeid, false, ref counter, fields, null);
                }
            }

            if (independantFields.Values.Count != 0)
            {
                // The counter is reset before the independent fields, so the separator row is
                // written while it is 0, that is before the first field that has data. Fields with
                // empty Data are skipped and produce no row. Whether the separator repeats depends
                // on RenderCustomField advancing counter through ref. The separator goes through
                // Response.Write rather than __w.
                counter = 0;
                foreach (LS.Models.Helpdesk.HDCustomField customField in independantFields.Values)
                {
                    if (!string.IsNullOrEmpty(customField.Data))
                    {
                        if (counter == 0)
                        {
                            Response.Write("<tr class='fieldSeparator'><td colspan='5'><div class='lijntje' style='margin: 10px 0px;'></div></td></tr>");
                        }
                        LS.Controllers.Helpdesk.HDCustomFieldController.RenderCustomField(customField, -1, typeid, true, ref counter, independantFields, null);
                    }
                }
            }
            

            
            // customFieldTypes maps field type names to the numeric codes in each field's
            // data-type. Selects with an id that are not already followed by .ss-main are styled,
            // so selects initialised earlier are left alone. Checkboxes whose next element is
            // empty start indeterminate. alteredCustomfields records each field's starting value
            // under the second underscore-separated part of its name, so cf_12 is stored under
            // "12", and only when no entry exists yet.
            __w.Write("\r\n<script type=\"text/javascript\" id=\"editTicketScript\">\r\n    var customFieldTypes = { Textbox: 0, Textarea: 1, Date: 2, Checkbox: 3, Combobox: 4, Radiobuttons: 5, Hyperlink: 6, Currency: 7, Numeric: 8, Time: 9, ColorCombobox: 10, DateTime: 11, MultiSelect: 12 };\r\n    $(document).ready(function () {\r\n        $(\"#subjecttd\").css(\"width\", $(\'#newtickettable tbody tr:first-child td:first-child\').css(\"width\"));\r\n        declareCustomFields();\r\n        $(\'.selectp\').each(function () {\r\n            if (!$(this).next().hasClass(\'ss-main\') && $(this).attr(\'id\') !== undefined && $(this).attr(\'id\') !== \'\') {\r\n                $(\'#\' + $(this).attr(\'id\')).LSSlimSelect(false, \'width: 252px;\');\r\n            }\r\n        });\r\n        $(\'.selectpdropup\').each(function () {\r\n            if (!$(this).next().hasClass(\'ss-main\') && $(this).attr(\'id\') !== undefined && $(this).attr(\'id\') !== \'\') {\r\n                $(\'#\' + $(this).attr(\'id\')).LSSlimSelect(false, \'width: 252px;\');\r\n            }\r\n        });\r\n        \r\n        $(\'.customfield input:checkbox\').each(function () {\r\n            if ($(this).next().val() == \'\' || $(this).next().val() == undefined) $(this).prop(\"indeterminate\", true);\r\n        });\r\n\r\n        setDateTimePickers();\r\n        setDatePickers();\r\n        setTimePickers();\r\n        setMultiSelect();\r\n        $(\".numeric\").numeric();\r\n\r\n        $(\".editfield:not(div)\").each(function () {\r\n\r\n            var type = $(this).data(\"type\");\r\n            if (alteredCustomfields[$(this).attr(\"name\").split(\"_\")[1]] == undefined) {\r\n                if (type == customFieldTypes.Checkbox) {\r\n                    alteredCustomfields[$(this).attr(\"name\").split(\"_\")[1]] = $(this).prop(\"indeterminate\") ? \"\" : $(this).is(\":checked\");\r\n                } else if (type == customFieldTypes.Radiobuttons) {\r\n                    var checked = $(this).parents(\".customfield, .independantCustomField\").find(\".editfield\").filter(\":checked\");\r\n                    alteredCustomfields[$(this).attr(\"name\").split(\"_\")[1]] = checked.length != 0 ? checked.val() : \"\";\r\n                } else if (type == customFieldTypes.MultiSelect) {\r\n                    alteredCustomfields[$(this).attr(\"name\").split(\"_\")[1]] = $(this).val() != null ? $(this).val().split(\',\') : [];\r\n                } else {\r\n                    alteredCustomfields[$(this).attr(\"name\").split(\"_\")[1]] = $(this).val() != null ? $(this).val() : \"\";\r\n\r\n                }\r\n            }\r\n        });\r\n    });\r\n</script>\r\n<style type=\"text/css\">\r\n    #newtickettable td {\r\n        vertical-align: middle;\r\n        height: 21px;\r\n    }\r\n\r\n    #newtickettable td textarea {\r\n        box-sizing: initial;\r\n        padding: 5px 10px;\r\n    }\r\n\r\n    form.frmConfigPopup input[type=\"text\"] {\r\n        margin-bottom: 0;\r\n    }\r\n\r\n    #newtickettable td input[type=\"checkbox\"]{\r\n        margin: 2px 0 0 0;\r\n        float: none;\r\n    }\r\n\r\n    #newtickettable td input[type=\"radio\"]{\r\n        margin-left: 0;\r\n    }\r\n</style>\r\n");
 return; } 
 if (!IsPostBack && Request["action"] == "changeteams") { 
            // The team picker stores the clicked li's data-tid in #teamid and enables the confirm
            // button, which starts disabled. The subscription type buttons copy their data-type
            // into #subscr inside #frmChangeteams and highlight the chosen one.
            __w.Write("\r\n<style type=\"text/css\">\r\n\r\n    #selectteam\r\n    {\r\n        max-height: 330px;\r\n        margin: 0;\r\n        padding: 0;\r\n        overflow-x: hidden;\r\n        overflow-y: auto;\r\n        margin-left: 30px;\r\n        background: var(--global-white-100);\r\n    }\r\n    #selectteam li\r\n    {\r\n        margin: 3px 3px 3px 3px;\r\n        cursor: pointer;\r\n        padding: 3px 0px 3px 3px;\r\n    }\r\n      \r\n    #selectteam li.selectedteam\r\n    {\r\n        background-color: #39F;\r\n    }\r\n    #selectteam li.selectedteam span\r\n    {\r\n        color: #ffffff;\r\n    }\r\n    .subscriptionitempop\r\n    {\r\n        cursor: pointer;\r\n        border-radius: 2px;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    });\r\n\r\n    $(document).on(\'click\', \'#selectteam li\', function () {\r\n        $(\'#teamid\').val($(this).data(\'tid\'));\r\n        $(\'#selectteam li\').removeClass(\'selectedteam\');\r\n        $(this).addClass(\'selectedteam\');\r\n        $(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);\r\n    });\r\n\r\n    $(document).off(\'click\', \'.subscriptionitempop\');\r\n    $(document).on(\'click\', \'.subscriptionitempop\', function () {\r\n        $(\'#frmChangeteams #subscr\').val($(this).attr(\'data-type\'));\r\n        $(this).parent().parent().find(\'.subscriptionitempop\').css({ \'color\': \'var(--text-primary)\', \'background-color\': \'var(--surface-overlay)\' });\r\n        $(this).css({ \'color\': \'var(--global-white-100)\', \'background-color\': \'#39f\' });\r\n    });\r\n\r\n</script>\r\n");
 parameterContainer.Controls[27].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 // editdescription requires ticket access and EditTicketContents. int.Parse on id runs inside the
 // condition after the action test, so other actions never parse it. A failed check skips the
 // block without returning.
 if (!IsPostBack && Request["action"] == "editdescription" && LS.Controllers.Helpdesk.TicketController.HasTicketAccess(int.Parse(Request["id"])) && LS.User.Current().IsInRole(LS.Enums.Permission.EditTicketContents)) { 
            // The dialog's container is capped at the window height, and the drop zone is set to
            // z-index 1, below the editor pop-ups at 101.
            __w.Write("\r\n\r\n    <style type=\"text/css\">\r\n        .cleditorPopup \r\n        {\r\n            z-index: 101;   \r\n        }\r\n    </style>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\'#DialogLoader\').parent().css(\'max-height\', $(window).height() + \'px\');\r\n        $(\'#dropzonetext\').css(\'z-index\', \'1\');\r\n    });\r\n</script>\r\n");
 parameterContainer.Controls[28].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (Request["action"] == "editsubjecthistory" && !IsPostBack) { 
 // Subject history is the child control alone, with no script.
 parameterContainer.Controls[29].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (!IsPostBack && Request["action"] == "settimeworked") { 
            // Choosing the radio value remove1 hides #edittimeworked, and any other value shows it
            // again.
            __w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).off(\'change\', \'#settimeworkedfrm input:radio[name=remove]\');\r\n        $(document).on(\'change\', \'#settimeworkedfrm input:radio[name=remove]\', function () {\r\n            if (this.value == \"remove1\") $(\'#settimeworkedfrm #edittimeworked\').hide();\r\n            else $(\'#settimeworkedfrm #edittimeworked\').show();\r\n        });\r\n    </script>\r\n    ");
 parameterContainer.Controls[30].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (!IsPostBack && Request["action"] == "selectcustomfields") { 
            // Add moves the selected options of both source lists into #customfieldsshown. Remove
            // sends rel 1 options back to #ticketfieldslist and rel 2 options back to
            // #customfieldslist. If, after a removal, neither the value 17 nor the value 24 option
            // with rel 1 is left in the shown list, the 24 option is moved back to the top.
            // Passing true to setSelectedCustomFields also clears every selection.
            __w.Write("\r\n    <style type=\"text/css\">\r\n        #selectcustomfieldsfrm select \r\n        {\r\n            width: 300px;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        $(\"#selectcustomfieldsfrm #addcf\").off(\"click\");\r\n        $(\"#selectcustomfieldsfrm #addcf\").on(\"click\", function (event) {\r\n            event.preventDefault();\r\n            $(\"#selectcustomfieldsfrm #ticketfieldslist option:selected\").appendTo(\"#customfieldsshown\");\r\n            $(\"#selectcustomfieldsfrm #customfieldslist option:selected\").appendTo(\"#customfieldsshown\");\r\n            setSelectedCustomFields(true);\r\n        });\r\n        $(\"#selectcustomfieldsfrm #remcf\").off(\"click\");\r\n        $(\"#selectcustomfieldsfrm #remcf\").on(\"click\", function (event) {\r\n            event.preventDefault();\r\n            $(\"#selectcustomfieldsfrm #customfieldsshown option:selected[rel=\'1\']\").appendTo(\"#ticketfieldslist\");\r\n            var noDescr = $(\"#selectcustomfieldsfrm #customfieldsshown option[rel=\'1\'][value=\'");
             __w.Write(17);
            __w.Write("\']\").html() === undefined;\r\n            var noTitle = $(\"#selectcustomfieldsfrm #customfieldsshown option[rel=\'1\'][value=\'");
             __w.Write(24);
            __w.Write("\']\").html() === undefined;\r\n            if (noDescr && noTitle) $(\"#selectcustomfieldsfrm #ticketfieldslist option[value=\'");
             __w.Write(24);
            // Up moves each selected option one place by inserting a copy before its predecessor
            // and removing the original; an option already at the top stays where it is. Down
            // walks the selection in reverse, so two adjacent selected options move together
            // instead of swapping. setSelectedCustomFields then writes rel followed by value for
            // each shown option, joined by '|': rel 1 with value 24 and rel 2 with value 5 give
            // "124|25".
            __w.Write("\']\").prependTo(\"#customfieldsshown\");\r\n            $(\"#selectcustomfieldsfrm #customfieldsshown option:selected[rel=\'2\']\").appendTo(\"#customfieldslist\");\r\n            setSelectedCustomFields(true);\r\n        });\r\n\r\n        $(document).off(\'click\', \'#selectcustomfieldsfrm #btn-up\');\r\n        $(document).on(\'click\', \'#selectcustomfieldsfrm #btn-up\', function (e) {\r\n            e.preventDefault();\r\n            $(\'#selectcustomfieldsfrm #customfieldsshown option:selected\').each(function () {\r\n                var newPos = $(\'#selectcustomfieldsfrm #customfieldsshown option\').index(this) - 1;\r\n                if (newPos > -1) {\r\n                    $(\'#selectcustomfieldsfrm #customfieldsshown option\').eq(newPos).before(\"<option rel=\'\" + $(this).attr(\'rel\') + \"\' value=\'\" + $(this).val() + \"\' selected=\'selected\' title=\'\" + $(this).attr(\'title\') + \"\'>\" + $(this).html() + \"</option>\");\r\n                    $(this).remove();\r\n                }\r\n            });\r\n            setSelectedCustomFields();\r\n        });\r\n        $(document).off(\'click\', \'#selectcustomfieldsfrm #btn-down\');\r\n        $(document).on(\'click\', \'#selectcustomfieldsfrm #btn-down\', function (e) {\r\n            e.preventDefault();\r\n            var countOptions = $(\'#selectcustomfieldsfrm #customfieldsshown option\').size();\r\n            $($(\'#selectcustomfieldsfrm #customfieldsshown option:selected\').get().reverse()).each(function () {\r\n                var newPos = $(this).index() + 1;\r\n                if (newPos < countOptions) {\r\n                    $(\'#selectcustomfieldsfrm #customfieldsshown option\').eq(newPos).after(\"<option rel=\'\" + $(this).attr(\'rel\') + \"\' value=\'\" + $(this).val() + \"\' selected=\'selected\' title=\'\" + $(this).attr(\'title\') + \"\'>\" + $(this).html() + \"</option>\");\r\n                    $(this).remove();\r\n                }\r\n            });\r\n            setSelectedCustomFields();\r\n        });\r\n        \r\n        function setSelectedCustomFields(clear) {\r\n            var dafields = \'\';\r\n            $(\'#customfieldsshown option\').each(function () {\r\n                if (dafields != \'\') dafields += \'|\';\r\n                dafields += $(this).attr(\'rel\')  + $(this).val();\r\n            });\r\n            $(\'#selectedcustomfields\').val(dafields);\r\n\r\n            if (clear) $(\'#selectcustomfieldsfrm option\').prop(\'selected\', false);\r\n        }\r\n    </script>\r\n    ");
 parameterContainer.Controls[31].RenderControl(__w);
            __w.Write("\r\n");
 return; } 
 if (!IsPostBack && Request["action"] == "edittemplate") { 
            // The template edit dialog repeats the new-template setup on ready, with the editor
            // tied to inlineattachmentste instead. This is the last block and has no return, and
            // nothing follows it, so the method ends after the child control either way.
            __w.Write("\r\n    <style type=\"text/css\">\r\n        .cleditorPopup \r\n        {\r\n            z-index: 101;   \r\n        }\r\n        #frmchangetemplatetext .MultiFile-remove, #frmchangetemplatetext .ExistingFile a\r\n        {\r\n            color: #0084B4;\r\n        }\r\n        #frmchangetemplatetext .MultiFile-remove:hover, #frmchangetemplatetext .ExistingFile a:hover\r\n        {\r\n            color: #FF6600;\r\n        }\r\n        #templatefiles_wrap_list \r\n        {\r\n            margin-top: 5px;\r\n        }\r\n        .MultiFile-label {\r\n            float: left;\r\n            margin-top: 5px;\r\n        }\r\n        .MultiFile-label a\r\n        {\r\n            margin-top: 4px;\r\n        }\r\n        \r\n        #DialogLoader \r\n        {\r\n            overflow-y: scroll;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            window.inlineattachmentteller = 0;\r\n            createCLeditor(\'templatetext\', \'templatefiles_wrap_list\', \'inlineattachmentste\', 890, 320);\r\n\r\n            $(document).off(\'click\', \'#ButtonBrowseOverlap\');\r\n            $(document).on(\'click\', \'#ButtonBrowseOverlap\', function (e) {\r\n                e.preventDefault();\r\n                $(this).parent().find(\'.MultiFile-wrap input\').each(function () {\r\n                    if ($(this).attr(\'id\').indexOf(\'templateattachment\') == -1 && $(this).attr(\'id\').indexOf(\'inlineattachment\') == -1 && $(this).attr(\'style\') == undefined || $(this).attr(\'style\').indexOf(\'-3000px\') == -1) $(this).trigger(\'click\');\r\n                });\r\n            });\r\n\r\n            $(\'#templatefiles\').MultiFile();\r\n            $(\'#currentfiles li\').each(function () {\r\n                $(\'#templatefiles_list\').append($(this).find(\'div\'));\r\n            });\r\n\r\n            $(document).on(\'click\', \'.ExistingFile a\', function (e) {\r\n                e.preventDefault();\r\n                $(\'#filestodelete\').val($(\'#filestodelete\').val() + \'|||\' + $(this).parent().attr(\'data-name\'));\r\n                $(this).parent().remove();\r\n            });\r\n\r\n            $(\".infoIcon\").tooltip();\r\n        });\r\n\r\n        \r\n    </script>\r\n    ");
 parameterContainer.Controls[32].RenderControl(__w);
            __w.Write("\r\n");
 } 
 } 
        }
    }
}
