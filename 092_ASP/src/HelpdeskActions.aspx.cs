/*
 * Builds the pop-up dialog content for the helpdesk action screens, choosing what to write from
 * the request's action value. A single render method checks the action values one after another.
 * For the first one that matches on a non-postback request, it writes that dialog's inline CSS and
 * a jQuery script tagged with the CSP nonce, renders one child of parameterContainer by a fixed
 * index, and returns. Several branches first check ticket access, agent status or roles, and
 * return with no output when a check fails. The userconfig branch builds a permissions and profile
 * view from database rows instead of rendering a child control, and getcustfields renders custom
 * fields directly.
 */
using LS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static LS.Tr;
namespace ASP
{
    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler
    {
        /// <summary>
        /// Render method for the page body. Branches are tested in source order and each matching
        /// branch ends with a return, so only the first match writes anything. parameterContainer
        /// holds the server-side forms; nearly every branch renders one child by a hard-coded index
        /// (0 to 32). Reordering those children without updating these indexes would show the wrong
        /// form under another dialog's script. A postback request is handled only by the few
        /// branches that do not require !IsPostBack. A request that matches nothing, or fails a
        /// guard, writes an empty body from this method.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            // The getattachement action is kept out of the header block, so buffering and no-cache
            // settings apply to every other action only. Checking the raw action value means a
            // null action also gets these headers.
            if (Request["action"] != "getattachement")
            {
                // Buffered output means the dialog HTML is sent in one piece rather than streamed
                // while the many Write calls below run.
                Response.BufferOutput = true;
                // no-cache together with an Expires of -1 minutes marks the dialog as already
                // stale, so reopening it fetches fresh markup instead of a cached copy.
                Response.CacheControl = "no-cache";
                Response.Expires = -1;
            }

            // This outer guard only wraps the assign-dialog branch. Later branches repeat their
            // own IsPostBack tests because some of them, such as getcustfields, must also run on
            // postbacks.
            if (!IsPostBack)
            {
                // Both assignment actions share one dialog: the agent picker with two lists
                // (#selectagent and #selectagent2) plus subscription type buttons. A ticket id
                // only matters when me=1 (see below).
                if (Request["action"] == "assigntickets" || Request["action"] == "assignnewticket")
                {
                    __w.Write(@"
<style type=""text/css"">
    #selectagent, #selectagent2
    {
        width: 450px;
        float: left;
        height: 315px;
        margin: 0;
        padding: 0;
        overflow-x: hidden;
        overflow-y: auto;
    }
    #selectagent li, #selectagent2 li
    {
        margin: 1px 3px 0px 3px;
        cursor: pointer;
        padding: 2px;
        background-color: var(--surface-hover);
    }
    #selectagent li.selectedagent, #selectagent2 li.selectedagent
    {
        background-color: #3399FF;
        color: #ffffff;
    }
    #usersearch, #usersearch2
    {
        float: left;
        max-height: 160px;
        width: 450px;
        border-bottom: 1px solid #a5a5a5;
    }
    
    #usertxt, #usertxt2
    {
        float: left;
        max-height: 160px;
        width: 98%;
        margin: 5px;
    }
    
    .subscriptionitempop, .subscriptionitempop2
    {
        cursor: pointer;
        border-radius: 2px;
    }
    
    #frmAssignTicket .menubar a
    {
        text-decoration: none;
    }

    #SelectServerTab {
        margin-left: 0;
        float: none;
    }
</style>
<script nonce=""");
                    // The per-request CSP nonce is HTML-encoded into the script tag's nonce
                    // attribute so the browser runs this inline script under the content security
                    // policy. The same pattern opens every inline script in this method.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                    __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        ");
                    // Unless me=1 is passed, the dialog's first button (OK) starts disabled and is
                    // enabled only when an agent is clicked. With me=1 and a non-empty id, the OK
                    // button is left as is and the current assignment is checked instead.
                    if (Request["me"] == null || Request["me"] != "1")
                    {
                        __w.Write(@"
            $('#frmAssignTicket').parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
            $('#frmAssignTicket').parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
        ");
                    }
                    else if (Request["id"] != null && Request["id"] != "" && Request["me"] == "1")
                    {
                        // Reads the agent currently assigned to the ticket. Request["id"] is bound
                        // as the @p1 value instead of being placed in the SQL text, and the result
                        // is compared as a string.
                        string previousAgentId = DB.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", Request["id"])).ToString();
                        // Compares the ticket's agent with User.Current().AgentId as strings. For
                        // example, if the ticket holds agent 12 and the user's AgentId is 12, the
                        // script destroys and removes #DialogLoader and shows an info alert, so
                        // the assign form is never used.
                        if (previousAgentId == LS.User.Current().AgentId.ToString())
                        {
                            __w.Write(@"
        $(""#DialogLoader"").dialog(""destroy"");
        $(""#DialogLoader"").remove();
        CustomAlert(htmlEncode('");
                            // The message passes through Do with ToggleHTMLEncode and is then
                            // placed inside a single-quoted JS string that the client also wraps
                            // in htmlEncode. The trailing "!" is written as literal text after it.
                            __w.Write(Do("You are already assigned to this ticket", TranslationEncoding.ToggleHTMLEncode));
                            __w.Write(@"!'), 'Info', 'info');
        ");
                        }
                    }
                    // Rest of the assign script. It closes document.ready and adds a
                    // case-insensitive :Contains selector, so a search for "jan" matches "Jansen"
                    // and "JANSSEN". Clicking an agent copies its data-aid into #agentid, marks it
                    // with selectedagent and enables OK. Keyup on a search box restarts a 500 ms
                    // timer, so the list is refiltered only after typing pauses. Every refilter
                    // disables OK again, so a pick hidden by the filter must be made again. The
                    // two subscription-type button groups write their data-type into #subscr and
                    // #subscr2.
                    __w.Write(@"
    });
    
    jQuery.expr[':'].Contains = function (a, i, m) {
        return (a.textContent || a.innerText || """").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
    };

    $(document).off('click', '#selectagent li');
    $(document).on('click', '#selectagent li', function () {
        $('#agentid').val($(this).data('aid'));
        $('#selectagent li').removeClass('selectedagent');
        $(this).addClass('selectedagent');
        $('#frmAssignTicket').parent().parent().find("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
        $('#frmAssignTicket').parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
    });

    $(document).on('keyup', '#usertxt', function () {
        clearTimeout(window.timeout);
        window.timeout = setTimeout(function () { refillAgentlist(); }, 500);
    });

    function refillAgentlist() {
        var search = $('#usertxt').val();
        if (search == '') $(""#selectagent li"").show();
        else {
            $(""#selectagent li"").hide();
            $(""#selectagent li:Contains('"" + search + ""')"").show();
        }
        $('#frmAssignTicket').parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $('#frmAssignTicket').parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    }

    $(document).off('click', '#selectagent2 li');
    $(document).on('click', '#selectagent2 li', function () {
        $('#agentid').val($(this).data('aid'));
        $('#selectagent2 li').removeClass('selectedagent');
        $(this).addClass('selectedagent');
        $("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
    });

    $(document).on('keyup', '#usertxt2', function () {
        clearTimeout(window.timeout);
        window.timeout = setTimeout(function () { refillAgentlist2(); }, 500);
    });

    function refillAgentlist2() {
        var search = $('#usertxt2').val();
        if (search == '') $(""#selectagent2 li"").show();
        else {
            $(""#selectagent2 li"").hide();
            $(""#selectagent2 li:Contains('"" + search + ""')"").show();
        }
        $('#frmAssignTicket').parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $('#frmAssignTicket').parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    }

    $(document).off('click', '.subscriptionitempop');
    $(document).on('click', '.subscriptionitempop', function () {
        $('#frmAssignTicket #subscr').val($(this).attr('data-type'));
        $(this).parent().parent().find('.subscriptionitempop').css({ 'color': 'var(--text-primary)', 'background-color': 'var(--surface-overlay)' });
        $(this).css({ 'color': 'var(--global-white-100)', 'background-color': '#39f'});
    });

    $(document).off('click', '.subscriptionitempop2');
    $(document).on('click', '.subscriptionitempop2', function () {
        $('#frmAssignTicket #subscr2').val($(this).attr('data-type'));
        $(this).parent().parent().find('.subscriptionitempop2').css({ 'color': 'var(--text-primary)', 'background-color': 'var(--surface-overlay)' });
        $(this).css({ 'color': 'var(--global-white-100)', 'background-color': '#39f' });
    });

    $(document).on('click', '#frmAssignTicket .selectedtab', function (e) {
        e.preventDefault();
    });

    $(document).on('click', '#frmAssignTicket .unselectedtab', function (e) {
        e.preventDefault();

        $('#frmAssignTicket .selectedtab div:first-child img').css('border-bottom', '1px solid #cccccc').attr('src', '");
                    // The tab switcher swaps the left, middle and right tab images from the white
                    // (w-suffixed) set to the grey set for the old tab, and the reverse for the
                    // clicked one. Each image URL starts with PathPrefix(), so the paths are built
                    // from that prefix rather than the page's own folder.
                    __w.Write(LS.General.PathPrefix());
                    __w.Write(@"images/tabl.png');
        $('#frmAssignTicket .selectedtab div:nth-child(2)').css({ 'background-image': 'url(");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write(@"images/tabback.png)', 'border-bottom': '1px solid #cccccc' });
        $('#frmAssignTicket .selectedtab div:nth-child(3) img').css('border-bottom', '1px solid #cccccc').attr('src', '");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write(@"images/tabr.png');
        $('#frmAssignTicket .selectedtab').attr('class', 'unselectedtab');

        $(this).find('div:first-child img').css('border-bottom', '1px solid #ffffff').attr('src', '");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write(@"images/tablw.png');
        $(this).find('div:nth-child(2)').css({ 'background-image': 'url(");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write(@"images/tabbackw.png)', 'border-bottom': '1px solid #ffffff' });
        $(this).find('div:nth-child(3) img').css('border-bottom', '1px solid #ffffff').attr('src', '");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write(@"images/tabrw.png');
        $(this).attr('class', 'selectedtab');

        if ($(this).attr('id') == 'teamagents') {
            $('#agentslist2').hide();
            $('#agentslist1').show();
        } else {
            $('#agentslist1').hide();
            $('#agentslist2').show();
        }

        $('#frmAssignTicket .selectedagent').removeClass().find('input').prop('checked', false);
        $('#agentid').val('');
        $('#frmAssignTicket').parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $('#frmAssignTicket').parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    });
</script>
");
                    // Child 0 is the assign form that these ids (#frmAssignTicket, #agentid,
                    // #selectagent) refer to. The script is written first and the form after it;
                    // the handlers are delegated from document, so they still catch clicks on the
                    // form rendered later.
                    parameterContainer.Controls[0].RenderControl(__w);
                    __w.Write("\r\n");
                    return;
                }
            }

            // Ticket type change dialog. The script disables OK until an entry in #ttype is
            // clicked, then stores that entry's data-tid in #typeid.
            if (!IsPostBack && Request["action"] == "changetypes")
            {
                __w.Write(@"
<style type=""text/css"">
    .selectedteam
    {
        background-color: #3399FF;
        color: #ffffff;
    }
</style>
<script nonce=""");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // The #recalculatesla checkbox shows or hides the parent of #nowdate. Here one
                // parent() is used; the priorities dialog goes two levels up, so the two forms
                // must nest #nowdate differently.
                __w.Write("\" type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\".ui-dialog-buttonse" +
                        "t button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonse" +
                        "t button:first-child\").prop(\"disabled\", true);\r\n    });\r\n    $(document).off(\'click" +
                        "\', \'#ttype dd\');\r\n    $(document).on(\'click\', \'#ttype dd\', function () {\r\n        $(" +
                        "\'#typeid\').val($(this).data(\'tid\'));\r\n        $(\'#ttype dd\').removeClass(\'selectedte" +
                        "am\');\r\n        $(this).addClass(\'selectedteam\');\r\n        $(\".ui-dialog-buttonset bu" +
                        "tton:first-child\").removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonse" +
                        "t button:first-child\").prop(\"disabled\", false);\r\n    });\r\n\r\n    $(document).off(\'ch" +
                        "ange\', \'#recalculatesla\');\r\n    $(document).on(\'change\', \'#recalculatesla\', function " +
                        "() {\r\n        if ($(this).prop(\'checked\')) $(\'#nowdate\').parent().show();\r\n        els" +
                        "e $(\'#nowdate\').parent().hide();\r\n    });\r\n</script>\r\n");
                // Child 1 is the change-types form. The script and the form must agree on #ttype,
                // #typeid, #recalculatesla and #nowdate.
                parameterContainer.Controls[1].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // Priority change dialog. It reuses the #ttype dd list and the selectedteam class, but
            // writes the clicked data-tid into #priority instead of #typeid.
            if (!IsPostBack && Request["action"] == "changepriorities")
            {
                __w.Write(@"
<style type=""text/css"">
    .selectedteam
    {
        background-color: #39F;
    }
    .selectedteam span
    {
        color: #ffffff;
    }
    #ttype dd
    {
        padding: 3px 3px 3px 18px;
    }
</style>
<script nonce=""");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // Same enable-on-pick flow as changetypes. Here the #nowdate row is toggled
                // through parent().parent(), which matches a form where the input sits one element
                // deeper.
                __w.Write("\" type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(\".ui-dialog-" +
                        "buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-" +
                        "buttonset button:first-child\").prop(\"disabled\", true);\r\n    });\r\n    $(document).off" +
                        "(\'click\', \'#ttype dd\');\r\n    $(document).on(\'click\', \'#ttype dd\', function () {\r\n        " +
                        "$(\'#priority\').val($(this).data(\'tid\'));\r\n        $(\'#ttype dd\').removeClass(\'selected" +
                        "team\');\r\n        $(this).addClass(\'selectedteam\');\r\n        $(\".ui-dialog-buttonset" +
                        " button:first-child\").removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttons" +
                        "et button:first-child\").prop(\"disabled\", false);\r\n    });\r\n\r\n    $(document).off(\'ch" +
                        "ange\', \'#recalculatesla\');\r\n    $(document).on(\'change\', \'#recalculatesla\', function " +
                        "() {\r\n        if ($(this).prop(\'checked\')) $(\'#nowdate\').parent().parent().show();\r\n   " +
                        "     else $(\'#nowdate\').parent().parent().hide();\r\n    });\r\n</script>\r\n");
                // Child 2 is the change-priorities form.
                parameterContainer.Controls[2].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // Rename dialog. It only changes the label of the first dialog button to the Save
            // text; the form itself comes from child 3.
            if (!IsPostBack && Request["action"] == "renamefiler")
            {
                __w.Write("\r\n<script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // The label is changed through the .ui-button-text span of the first button under
                // #DialogLoader's parent, so the dialog must already be built around #DialogLoader
                // when document.ready fires.
                __w.Write("\" type=\"text/javascript\">\r\n    $(document).ready(function() {\r\n        $(\'#DialogLoa" +
                        "der\').parent().find(\".ui-dialog-buttonset\").children().first().find(\".ui-button-tex" +
                        "t\").html(\"");
                __w.Write(Do("Save", TranslationEncoding.ToggleHTMLEncode));
                __w.Write("\");\r\n    });\r\n</script>\r\n");
                parameterContainer.Controls[3].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // Add-asset dialog for an existing ticket. It lists assets in pages of 100 fetched
            // from the getassets action.
            if (!IsPostBack && Request["action"] == "addasset")
            {
                // The check parses as !TryParse || (tid > 0 && no access). For example, tid=abc
                // writes nothing, tid=0 renders without an access check, and tid=55 renders only
                // if HasTicketAccess(55) is true.
                if (!int.TryParse(Request["tid"], out int tmpint) || tmpint > 0 && !LS.Controllers.Helpdesk.TicketController.HasTicketAccess(tmpint))
                {
                    return;
                }

                // Three scrolling lists share these styles: all assets (#selectagent), the user's
                // assets (#selectuserasset) and logged-on assets (#selectloggedon). The
                // .selectedagent class marks picks in any of them.
                __w.Write(@"
<style type=""text/css"">
    #DialogLoader
    {
        padding: 0;
    }
    #selectagent, #selectuserasset, #selectloggedon
    {
        width: 100%;
        float: left;
        height: 370px;
        margin: 0;
        padding: 0;
        overflow-x: hidden;
        overflow-y: auto;
        border-top: 1px solid #999999;
        margin-top: 4px;
    }
    #selectagent dt, #selectuserasset dt, #selectloggedon dt
    {
        margin: 5px 0px 5px 0px;
        font-weight: bold;
        cursor: pointer;
    }
    #selectagent dd, #selectuserasset dd, #selectloggedon dd
    {
        margin: 3px 0px 3px 0px;
        cursor: pointer;
        padding: 2px;
    }
    .selectedagent
    {
        background-color: #3399FF;
        color: white;
    }
    #usersearch
    {
        float: left;
        max-height: 160px;
        width: 100%;
        border-bottom: 1px solid #a5a5a5;
    }
    #usertxt
    {
        float: left;
        max-height: 160px;
        width: 98%;
    }
    #addassetfrm .menubar a 
    {
        text-decoration: none;
    }
</style>
<script nonce=""");
                // Nonce for the add-asset script, as in the other branches.
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // window.popuppage holds the current page number across handlers.
                // refillAgentlist() is called at top level, before document.ready, so the first
                // page is requested as soon as the script runs. Clicking a row toggles it, and
                // selectticketasset collects the selected data-aid values from all three lists
                // into a JSON array in #agentid, e.g. ["5","9"]. OK is enabled only while that
                // array is non-empty. Paging links are ignored while they have the disabled class.
                // The asset filter resets to page 1 and waits 500 ms, while the two other filters
                // only hide rows locally with :Contains.
                __w.Write(@""" type=""text/javascript"">
    window.popuppage = 1;
    refillAgentlist();      

    $(document).ready(function() {
        $("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    });
    $(document).off('click', '#selectagent dd');
    $(document).off('click', '#selectuserasset dd');
    $(document).off('click', '#selectloggedon dd');
    $(document).on('click', '#selectagent dd', function () {
        selectticketasset($(this));
    });
    $(document).on('click', '#selectuserasset dd', function () {
        selectticketasset($(this));
    });
    $(document).on('click', '#selectloggedon dd', function () {
        selectticketasset($(this));
    });

    function selectticketasset(item) {
        if(item.hasClass('selectedagent')) {
            item.removeClass('selectedagent');
        }
        else {
            item.addClass('selectedagent');
        }
        var assetids = new Array();
        $('#selectagent dd.selectedagent').each(function() {
            assetids.push($(this).attr('data-aid'));
        });
        $('#selectuserasset dd.selectedagent').each(function() {
            assetids.push($(this).attr('data-aid'));
        });
        $('#selectloggedon dd.selectedagent').each(function() {
            assetids.push($(this).attr('data-aid'));
        });

        $('#agentid').val(JSON.stringify(assetids));
          
        if(assetids.length > 0) {
            $('#addassetfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
            $('#addassetfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
        }
        else {
            $('#addassetfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
            $('#addassetfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
        }
    }

    $(document).off('click', '#prevpa');
    $(document).on('click', '#prevpa', function(event) {
        event.preventDefault();
        if(!$(this).hasClass('disabled')) {
            window.popuppage--;
            refillAgentlist();
        }
    });
    $(document).off('click', '#nextpa');
    $(document).on('click', '#nextpa', function(event) {
        event.preventDefault();
        if(!$(this).hasClass('disabled')) {
            window.popuppage++;
            refillAgentlist();
        }
    });

    $(document).off('keyup', '#assetfilter');
    $(document).on('keyup', '#assetfilter', function () {
        window.popuppage = 1;
        clearTimeout(window.timeout);
        window.timeout = setTimeout(function () { refillAgentlist(); }, 500);
    });

    $(document).off('keyup', '#userassetfilter');
    $(document).on('keyup', '#userassetfilter', function () {
        var srch = $('#userassetfilter').val();
        if (srch == '') $(""#selectuserasset dd"").show();
        else {
            $(""#selectuserasset dd"").hide();
            $(""#selectuserasset dd:Contains('"" + srch + ""')"").show(); 
        }
    });
    
    $(document).off('keyup', '#loggedonassetfilter');
    $(document).on('keyup', '#loggedonassetfilter', function () {
        var srch = $('#loggedonassetfilter').val();
        if (srch == '') $(""#selectloggedon dd"").show();
        else {
            $(""#selectloggedon dd"").hide();
            $(""#selectloggedon dd:Contains('"" + srch + ""')"").show();
        }
    });

    function refillAgentlist() {
        $("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
        var search = $('#assetfilter').val();
        var page = window.popuppage;
          
        if(page == 1)$(""#prevpa"").addClass('disabled');
        else $(""#prevpa"").removeClass('disabled');
          
        $('#addassetfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $('#addassetfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
          
        $.getJSON(""HelpdeskActions.aspx?action=getassets&tid=");
                // The TryParse guard above already accepted tid, so int.Parse cannot fail here.
                // Writing the parsed integer puts only the number into the request URL, not the
                // raw query text.
                __w.Write(int.Parse(Request["tid"]));
                // The getassets reply carries the total asset count in Emsg, and "Next" is
                // disabled once page*100 reaches that total. For example, with 250 assets, page 2
                // (200) keeps Next enabled, page 3 (300) disables it, and the totals label reads
                // "200 - 300 / 250". Each row uses column 0 as the asset id, 4 as the icon file, 3
                // as the name and 1 as the domain.
                __w.Write(@"&length=100&page=""+page +""&s=""+search,function(data) {

            if (!data.Error) {
                if(parseInt(data.Emsg) <= (page*100)) $(""#nextpa"").addClass('disabled');
                else $(""#nextpa"").removeClass('disabled');

                //AssetID, Domain, Assettype, AssetName, AssetTypeIcon10
                var buffer = """";
                for (var i = 0; i < data.AddedRows.length; i++) {

                    buffer += ""<dd "";
                    ");
                // Only users with the ADManagement permission get class="popup" and rel set to the
                // asset id on each row; other users get plain rows.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.ADManagement))
                {
                    __w.Write(@"
                    buffer += ""class=\""popup\"" rel=\"""" + data.AddedRows[i][0] + ""\"" "";
                    ");
                }
                __w.Write(@"
                    buffer += ""data-aid=\"""" + data.AddedRows[i][0] + ""\"">"" +
                        ""<img src=\""");
                __w.Write(LS.General.PathPrefix());
                // Name and domain go through the client's htmlEncode before being added to the row
                // markup, while the icon file name is placed straight into the image path. Old
                // rows are removed before the new page is appended, which clears any selection on
                // the previous page.
                __w.Write("images/\" + data.AddedRows[i][4] + \"\\\" alt=\\\"\\\" class=\\\"picbox\\\" width=" +
                        "\\\"10\\\" height=\\\"10\\\"/>&nbsp;\" +\r\n                        \"<span style=\\\"marg" +
                        "in-top: 15px;\\\">\" + htmlEncode(data.AddedRows[i][3]) + \"</span><span style=\\\"margin-top: 15p" +
                        "x; color: grey;\\\">\" +\r\n                        \"(\"+htmlEncode(data.AddedRows[i][1])+\")</span><" +
                        "/dd>\";\r\n                }\r\n                $(\"#selectagent dd\").remove();\r\n    " +
                        "            $(\"#selectagent\").append(buffer);\r\n                $(\'#assetfrmtotals\')" +
                        ".html((page - 1) * 100 + \' - \' + page * 100 + \' / \' + data.Emsg);\r\n\r\n            } " +
                        "else {\r\n                //TODO: show error\r\n                CustomAlert(data.Emsg" +
                        ", \"Error during retrieving asset list...\", \"error\");\r\n            }\r\n        });\r\n " +
                        "   }\r\n    \r\n    $(document).off(\'click\', \'#addassetfrm .scanningblock .unselecte" +
                        "dtab\');\r\n    $(document).on(\'click\', \'#addassetfrm .scanningblock .unselectedtab\', f" +
                        "unction(e) {\r\n        e.preventDefault();\r\n        \r\n        var selectedTab = $(\'" +
                        "#addassetfrm .scanningblock .selectedtab\');\r\n\r\n        ");
                // Light mode swaps tab images as in the assign dialog. Dark mode (the else branch)
                // moves the active-dark-tab class instead, so no image paths are written for it.
                if (!LS.User.Current().DarkMode)
                {
                    __w.Write("\r\n            selectedTab.find(\'div:first-child img\').attr(\'src\', \'");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tabl.png\');\r\n            selectedTab.find(\'div:nth-child(2)\').css({ \'back" +
                            "ground-image\': \'url(");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tabback.png)\' });\r\n            selectedTab.find(\'div:nth-child(3) img\').at" +
                            "tr(\'src\', \'");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tabr.png\');\r\n\r\n            $(this).find(\'div:first-child img\').attr(\'sr" +
                            "c\', \'");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tablw.png\');\r\n            $(this).find(\'div:nth-child(2)\').css({ \'backg" +
                            "round-image\': \'url(");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tabbackw.png)\' });\r\n            $(this).find(\'div:nth-child(3) img\').att" +
                            "r(\'src\', \'");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tabrw.png\');\r\n        ");
                }
                else
                {
                    __w.Write(@"
            selectedTab.find('> div').removeClass('active-dark-tab');
            $(this).find('> div').addClass('active-dark-tab');
        ");
                }
                // Switching tabs shows exactly one of the three asset containers, selected by the
                // clicked tab's id: allassets, loggedonassets, or otherwise the user's assets. It
                // then clears every .selectedagent, empties #agentid and disables OK, so picks are
                // never carried over between tabs.
                __w.Write(@"

        selectedTab.attr('class', 'unselectedtab');
        $(this).attr('class', 'selectedtab');
        
        if ($(this).attr('id') == 'allassets') {
            $('#alluserassets').hide();
            $('#allloggedonassets').hide();
            $('#allpossibleassets').show();
        } else if ($(this).attr('id') == 'loggedonassets') {
            $('#allpossibleassets').hide();
            $('#alluserassets').hide();
            $('#allloggedonassets').show();
        }
        else {
            $('#allpossibleassets').hide();
            $('#alluserassets').show();
            $('#allloggedonassets').hide();
        }

        $('.selectedagent').removeClass();
        $('#agentid').val('');
        $('#addassetfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $('#addassetfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    });
    $(document).on('click', '#addassetfrm .scanningblock .selectedtab', function(e) {
        e.preventDefault();
    });

</script>
");
                // Child 4 is the add-asset form (#addassetfrm). The button lookups climb three
                // parents from it, so its nesting inside the dialog must stay as is.
                parameterContainer.Controls[4].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // Ticket edit dialog. Unlike the other branches, its script is written in two parts,
            // before and after the form.
            if (!IsPostBack && Request["action"] == "savefrmticket")
            {
                // Here the id must parse and the user must have access to that ticket, with no
                // exception for 0. A failed check writes nothing.
                if (!int.TryParse(Request["id"], out int tmpint) || !LS.Controllers.Helpdesk.TicketController.HasTicketAccess(tmpint))
                {
                    return;
                }

                // A user who is not an agent gets only a script that shows an info alert and then
                // closes and removes #DialogLoader; no edit form is rendered.
                if (!LS.User.Current().IsAgent())
                {
                    __w.Write("\r\n        <script nonce=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                    __w.Write("\" type=\"text/javascript\">\r\n            $(document).ready(function() {\r\n            " +
                            "    CustomAlert(\'");
                    // The message passes through Do with Toggle, not ToggleHTMLEncode, and is put
                    // directly between single quotes in CustomAlert.
                    __w.Write(Do("Agent needs to perform some actions first", TranslationEncoding.Toggle));
                    __w.Write(@".', 'Info', 'info');
                $(""#DialogLoader"").dialog('close');
                $(""#DialogLoader"").remove();
            });
        </script>
    ");
                    return;
                }
                // Styles for the edit form. .infoImageBalloon is hidden in #newtickettable2, and
                // selects in #edittickfrm are fixed at 220px.
                __w.Write(" \r\n        <style type=\"text/css\">\r\n            #newtickettable2 .infoImageBalloon\r\n " +
                        "           {\r\n                display: none;\r\n            }\r\n            #edittic" +
                        "kfrm select\r\n            {\r\n                width: 220px;\r\n            }\r\n     " +
                        "       #edittickfrm label\r\n            {\r\n                white-space: nowrap;\r\n   " +
                        "         }\r\n            fieldset\r\n            {\r\n                border: 1px sol" +
                        "id var(--border-medium);\r\n                box-shadow: var(--shadow-menu);\r\n        " +
                        "    }\r\n            .editfrmsubscriptionitem\r\n            {\r\n                cursor" +
                        ": pointer;\r\n            }\r\n    \r\n            .remeditfrmsubscriber\r\n            {\r" +
                        "\n                cursor: pointer;        \r\n            }\r\n    \r\n            #edittic" +
                        "kfrm fieldset div .selectp\r\n            {\r\n                float: left;\r\n          " +
                        "  }\r\n            \r\n            #edittickfrm .btn {\r\n                color: #333" +
                        "333;\r\n            }\r\n            \r\n            #edittickfrm #agentselectdiv a {\r\n" +
                        "                margin-right: 3px;\r\n                float: left;\r\n                " +
                        "margin-top: 5px;\r\n            }\r\n            \r\n            #agentselectdiv {\r\n   " +
                        "             margin-left: -3px;\r\n                max-width: 290px;\r\n            }\r\n\r" +
                        "\n            #newtickettable #whiterow td {\r\n                height: 10px;\r\n         " +
                        "   }\r\n        </style>\r\n        <script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // On ready, the script first builds the hidden subscriber value, then applies
                // LSSlimSelect at 252px to .selectp and 80px to .selectp2 fieldset selects. After
                // one second it fixes the form height to its parent's height, giving the dialog
                // time to lay out first. Changing the ticket type ticks #recalculatesla and
                // reloads the custom fields for this ticket and the new type.
                __w.Write("\" type=\"text/javascript\">\r\n            $(document).ready(function () {\r\n      " +
                        "          setEditFrmSubscribers();\r\n\r\n                $(\'fieldset .selectp\').each(" +
                        "function () {\r\n                    $(\'#\' + $(this).attr(\'id\')).LSSlimSelect(false," +
                        " \'width: 252px;\'); \r\n                });\r\n                $(\'fieldset .selectp2\').e" +
                        "ach(function () {\r\n                    $(\'#\' + $(this).attr(\'id\')).LSSlimSelect(fals" +
                        "e, \'width: 80px;\');\r\n                });\r\n\r\n                setTimeout(function() {" +
                        "$(\'#edittickfrm\').css(\'height\', $(\'#edittickfrm\').parent().height() + \'px\');}, 100" +
                        "0);\r\n            });\r\n\r\n            $(\".timepicker\").LSTimePicker();\r\n\r\n            $" +
                        "(document).off(\'change\', \'#edittickfrm #ttype\');\r\n            $(document).on(\'chan" +
                        "ge\', \'#edittickfrm #ttype\', function () {\r\n                $(\'#edittickfrm #recalcul" +
                        "atesla\').prop(\'checked\', true);\r\n                $(\'#edittickfrm #recalculatesla\')." +
                        "trigger(\'change\');\r\n        \r\n                setCustomFields(\'");
                // The id was already validated by TryParse above, so this writes the ticket number
                // into the setCustomFields call.
                __w.Write(int.Parse(Request["id"]));
                // Changing state or priority also ticks and triggers #recalculatesla. When the new
                // state value is 1, every empty .requiredOnClosing field gets a tomato border and
                // the text "Required". For a select, the border goes on the element after its
                // parent rather than on the select itself.
                __w.Write(@"', undefined, $(this).val());
            });

            $(document).off('change', '#edittickfrm #state');
            $(document).on('change', '#edittickfrm #state', function () {
                $('#edittickfrm #recalculatesla').prop('checked', true);
                $('#edittickfrm #recalculatesla').trigger('change');

                if ($(this).val() == 1) {

                    $.each($("".requiredOnClosing""), function () {
                        var dit = $(this);

                        if (dit.val() == """" || dit.val() == undefined) {
                            if (dit.is(""select"")) {
                                dit.parent().next().css(""border"", ""1px solid tomato"");
                            } else {
                                dit.css(""border"", ""1px solid tomato"");
                            }
                            dit.parents(""td"").siblings("".validation"").html(""Required"");
                        }
                    });
                }
            });

            $(document).off('change', '#edittickfrm #priority');
            $(document).on('change', '#edittickfrm #priority', function () {
                $('#edittickfrm #recalculatesla').prop('checked', true);
                $('#edittickfrm #recalculatesla').trigger('change');
            });

            $(document).off('change', '#recalculatesla');
            $(document).on('change', '#recalculatesla', function () {
                if ($(this).prop('checked')) $('#nowdate').parent().parent().show();
                else $('#nowdate').parent().parent().hide();
            });

            $(document).on('click', '.remeditfrmsubscriber', function (e) {
                var currentremove = $('#editfrmsubscribersremove').val();
                if (currentremove != '') currentremove += ',';
                currentremove += $(this).closest('tr').attr('data-aid');
                $('#editfrmsubscribersremove').val(currentremove);
                $(this).parent().remove();
                setEditFrmSubscribers();
            });


            $(document).off('click', '#addeditfrmsubscriber');
            $(document).on('click', '#addeditfrmsubscriber', function (e) {
                e.preventDefault();
                StandardAppendDialog('");
                // The subscriber picker opens the selectsubscribers action on this same page, with
                // this ticket's id and Type=1.
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/HelpdeskActions.aspx?action=selectsubscribers&id=");
                // The raw id is HTML-encoded before being placed in the URL inside the script.
                // TryParse above has already accepted it as an integer.
                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
                __w.Write("&Type=1', \'");
                __w.Write(Do("Select agent", TranslationEncoding.ToggleHTMLEncode));
                // The picker's callback receives a JSON string with Error and Emsg, or AddedRows
                // of [agentId, name]. An agent already in #editfrmsubscriberstable triggers an
                // alert. Otherwise the hidden #addsubscriptiontr template row is cloned, given the
                // agent id, shown and appended.
                __w.Write(@"', function (data) {
                    data = JSON.parse(data);
                    if (data.Error) {
                        CustomAlert(data.Emsg, 'Error', 'error');
                    }
                    else {
                        $.each(data.AddedRows, function() {
                            if($('#editfrmsubscriberstable tbody tr[data-aid=""' + this[0] + '""]').length > 0) CustomAlert('");
                __w.Write(Do("This agent has already been added", TranslationEncoding.ToggleHTMLEncode));
                // Re-adding an agent also drops its id from the pending-remove list. For example,
                // if #editfrmsubscribersremove holds "4,9" and agent 9 is added back, the list
                // becomes "4", so the save does not remove someone who was just added.
                __w.Write(@".');
                            else
                            {
                                var newrow = $('#addsubscriptiontr').clone();
                                newrow.attr('id', '');
                                newrow.attr('data-aid', this[0]);
                                newrow.find('td:first-child').html(this[1]);
                                newrow.show();
                                $('#editfrmsubscriberstable tbody').append(newrow);
                                $('#DialogLoader').scrollTop($('#DialogLoader').scrollTop() + 50);
                                var currentremove = $('#editfrmsubscribersremove').val().split(',');
                                var newcurrentremove = '';
                                for (var i = 0; i < currentremove.length; i++) {
                                    if (currentremove[i] != this[0]) {
                                        if (newcurrentremove != '') newcurrentremove += ',';
                                        newcurrentremove += currentremove[i];
                                    }
                                }
                                $('#editfrmsubscribersremove').val(newcurrentremove);

                                setEditFrmSubscribers();
                            }
                        });
                        
                    }
                }, '");
                __w.Write(Do("Select subscriber", TranslationEncoding.ToggleHTMLEncode));
                // Clicking a subscription type dims its siblings to 25% opacity, stores the choice
                // as the row's data-type and rebuilds the hidden value. setEditFrmSubscribers
                // skips rows that still contain a select and joins the rest as id|type pairs, e.g.
                // "4|1,9|2". A label without a for attribute passes its click to the input just
                // before it.
                __w.Write(@"');

            });

            $(document).off('click', '.editfrmsubscriptionitem');
            $(document).on('click', '.editfrmsubscriptionitem', function () {
                $(this).parent().find('.editfrmsubscriptionitem').css({ 'opacity': '0.25', 'filter': 'alpha(opacity=25)' });
                $(this).css({ 'opacity': '1', 'filter': 'alpha(opacity=100)' });
                $(this).parent().attr('data-type', $(this).attr('data-type'));
                setEditFrmSubscribers();
            });
            function setEditFrmSubscribers() {
                var subss = '';
                $('#editfrmsubscriberstable tbody tr').each(function () {
                    if ($(this).find('select').length == 0) {
                        if (subss != '') subss += ',';
                        subss += $(this).attr('data-aid') + '|' + $(this).attr('data-type');
                    }
                });
                $('#editfrmsubscribers').val(subss);
            }

            $(document).on('click', 'label', function() {
                if (!$(this).attr('for') && $(this).prev().is('input')) $(this).prev().trigger('click');
            });

    $(document).off('click', '#edittickfrm #assigntoselfeddit');
    $(document).on('click', '#edittickfrm #assigntoselfeddit', function(e) {
        e.preventDefault();
        $('#edittickfrm #agent').val('");
                // The current agent id is written into the script, so "assign to self" can fill
                // #agent without another request.
                __w.Write(LS.User.Current().AgentId);
                __w.Write("');\r\n        ");
                // The current user's client record is fetched once on the server, only to show its
                // name in the "assign to self" handler.
                LS.Models.Helpdesk.Client holderClient = LS.Controllers.Helpdesk.ClientController.GetCachedClient(LS.User.Current().UserId);
                __w.Write("\r\n        $(\'#edittickfrm #agentselecteddiv\').html(\'<span>");
                __w.Write(System.Web.HttpUtility.HtmlEncode(holderClient.Name.Replace("\\", "\\\\")));
                // Clearing the assignment stores -1 in #agent, empties the name display and swaps
                // the delete link back to the assign-to-self link. The agent picker button opens
                // the assignnewticket action handled by the first branch of this method.
                __w.Write("\');\r\n        $(\'#edittickfrm #assigntoselfeddit\').hide();\r\n        $(\'#edittickfrm" +
                        " .delassigned\').show();\r\n    });\r\n\r\n    $(document).off(\'click\', \'#edittickfrm .delas" +
                        "signed\');\r\n    $(document).on(\'click\', \'#edittickfrm .delassigned\', function(e) {\r\n " +
                        "       e.preventDefault();\r\n        $(\'#edittickfrm #agent\').val(\'-1\');\r\n        $" +
                        "(\'#edittickfrm #agentselecteddiv\').html(\'\');\r\n        $(\'#edittickfrm .delassigned\'" +
                        ").hide();\r\n        $(\'#edittickfrm #assigntoselfeddit\').show();\r\n    });\r\n\r\n    $(do" +
                        "cument).off(\'click\', \'#edittickfrm #agentassignbtn\');\r\n    $(document).on(\'click\', \'#e" +
                        "dittickfrm #agentassignbtn\', function(e) {\r\n         e.preventDefault();\r\n         Sta" +
                        "ndardAppendDialog(\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/HelpdeskActions.aspx?action=assignnewticket\', \'");
                __w.Write(Do("Select agent", TranslationEncoding.ToggleHTMLEncode));
                __w.Write("\', function(data) {\r\n            data = JSON.parse(data);\r\n            if (data.Erro" +
                        "r) {\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            }\r\n    " +
                        "        else {\r\n                $(\'#edittickfrm #agent\').val(data.AddedRows[0][0]);" +
                        "\r\n                $(\'#edittickfrm #agentselecteddiv\').empty().append($(\'<span/>\').te" +
                        "xt(data.AddedRows[0][1]));\r\n\r\n                if(data.AddedRows[0][0] === \'");
                // If the picked agent equals the current user's AgentId, the assign-to-self link
                // is hidden, since it would do nothing. The names come back through .text(), so
                // they are not read as HTML.
                __w.Write(LS.User.Current().AgentId);
                __w.Write("\') $(\'#edittickfrm #assigntoselfeddit\').hide();\r\n                else $(\'#edittickfr" +
                        "m #assigntoselfeddit\').show();\r\n                $(\'#edittickfrm .delassigned\').sho" +
                        "w();\r\n            }\r\n         }, \'");
                __w.Write(Do("Assign", TranslationEncoding.ToggleHTMLEncode));
                // #changeslatime, #removeticketsla and #customticketsla behave like radio buttons:
                // ticking one unticks the other two, while unticking leaves all three unticked.
                __w.Write(@"');

    });

    $(document).off('change', '#changeslatime, #removeticketsla, #customticketsla');
    $(document).on('change', '#changeslatime, #removeticketsla, #customticketsla', function() {
        if($(this).prop('checked')) {
            if($(this).attr('id') === 'changeslatime') {
                $('#removeticketsla').prop('checked', false);
                $('#customticketsla').prop('checked', false);
            }
            else if($(this).attr('id') === 'removeticketsla') {
                $('#changeslatime').prop('checked', false);
                $('#customticketsla').prop('checked', false);
            }
            else if($(this).attr('id') === 'customticketsla') {
                $('#changeslatime').prop('checked', false);
                $('#removeticketsla').prop('checked', false);
            }
        }
    });
        </script>
        ");
                // Child 5 is the edit form. The second script must come after it because it
                // attaches the date-time picker directly to #deadline, which only exists once the
                // form has been written.
                parameterContainer.Controls[5].RenderControl(__w);
                __w.Write("\r\n        <script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // The second script repeats the type, state, priority and recalculate handlers
                // with off before on, so these bindings replace the earlier ones. The state
                // handler bound here does not do the requiredOnClosing marking.
                __w.Write(@""" type=""text/javascript"">


            $('#deadline').datetimepicker({
                dateFormat: '");
                // The picker uses the user's JDateFormat for dates and their Firstdayofweek as the
                // first day of the week.
                __w.Write(LS.User.Current().JDateFormat);
                __w.Write("\',\r\n                timeFormat: \'");
                // The server culture's short time pattern is HTML-encoded and then given
                // .replace('tt','TT') on the client. For example, "h:mm tt" becomes "h:mm TT", so
                // the AM/PM token matches the picker's format.
                __w.Write(System.Web.HttpUtility.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern));
                __w.Write("\'.replace(\'tt\', \'TT\'),\r\n                firstDay: \'");
                __w.Write(LS.User.Current().Firstdayofweek);
                __w.Write("\'\r\n            });\r\n            $(\".timepicker\").LSTimePicker();\r\n\r\n            $(do" +
                        "cument).off(\'change\', \'#edittickfrm #ttype\');\r\n            $(document).on(\'change\', \'" +
                        "#edittickfrm #ttype\', function () {\r\n                $(\'#edittickfrm #recalculatesla" +
                        "\').prop(\'checked\', true);\r\n                $(\'#edittickfrm #recalculatesla\').trigger(" +
                        "\'change\');\r\n                setCustomFields(\'");
                __w.Write(int.Parse(Request["id"]));
                __w.Write(@"', undefined, $(this).val());
            });

            $(document).off('change', '#edittickfrm #state');
            $(document).on('change', '#edittickfrm #state', function () {
                $('#edittickfrm #recalculatesla').prop('checked', true);
                $('#edittickfrm #recalculatesla').trigger('change');
            });

            $(document).off('change', '#edittickfrm #priority');
            $(document).on('change', '#edittickfrm #priority', function () {
                $('#edittickfrm #recalculatesla').prop('checked', true);
                $('#edittickfrm #recalculatesla').trigger('change');
            });

            $(document).off('change', '#recalculatesla');
            $(document).on('change', '#recalculatesla', function () {
                if ($(this).prop('checked')) $('#nowdate').parent().parent().show();
                else $('#nowdate').parent().parent().hide();
            });

            $(document).off('click', '.editfrmsubscriptionitem');
            $(document).on('click', '.editfrmsubscriptionitem', function () {
                $(this).parent().find('.editfrmsubscriptionitem').css({ 'opacity': '0.25', 'filter': 'alpha(opacity=25)' });
                $(this).css({ 'opacity': '1', 'filter': 'alpha(opacity=100)' });
                $(this).parent().attr('data-type', $(this).attr('data-type'));
                setEditFrmSubscribers();
            });

            ");
                // With closing=1, the dialog runs the required-field, required-on-closing and
                // validity checks at once and sets the global closing flag to true. Otherwise the
                // flag is reset to false, so a flag left over from an earlier dialog does not
                // carry over.
                if (Request["closing"] == "1")
                {
                    __w.Write(@"
                checkRequiredFields();
                checkRequiredOnClosingFields();
                checkValidity();
                closing = true;
            ");
                }
                else
                {
                    __w.Write(@"
            closing = false;
            ");
                }
                __w.Write(" \r\n        </script>\r\n    ");
                return;
            }

            // Knowledge base article picker. OK stays disabled until an article is clicked, and
            // the article's data-kbid goes into #kbid.
            if (!IsPostBack && Request["action"] == "selectknowledge")
            {
                __w.Write(@"
<style type=""text/css"">
    #allcatslist ul
    {
        list-style: none;
    }
    #allcatslist ul li
    {
        padding: 5px 5px 5px 25px;
        cursor: pointer;
        background: url(""/images/file.gif"") no-repeat scroll 3px 5px #ffffff;
        background-color: var(--surface-page);
    }
    #allcatslist ul li:hover
    {
        background: url(""/images/file.gif"") no-repeat scroll 3px 5px whitesmoke;
        background-color: var(--surface-sunken-alt);
    }
    #allcatslist ul li.selectedknowledge:hover
    {
        background: url(""/images/file.gif"") no-repeat scroll 3px 5px #777777;
        background-color: var(--surface-neutral);
    }
    #allcatslist ul li.selectedknowledge
    {
        color: white;
        background: url(""/images/file.gif"") no-repeat scroll 3px 5px #777777;
        background-color: var(--surface-neutral);
    }
</style>
<script nonce=""");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // The "no visible articles" note is added when the form holds no category list at
                // all; the condition is written twice, which has the same effect as once.
                __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        $('#selectknowledgefrm').parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $('#selectknowledgefrm').parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
        if($('#allcatslist ul').length == 0) if($('#allcatslist ul').length == 0) $('#selectknowledgefrm').append('<p>");
                __w.Write(Do("There are no knowledgebase articles visible to normal users", TranslationEncoding.Toggle));
                __w.Write(@".</p>');
        ");
                // When the cached article collection is empty, a second note is added and the
                // first dialog button is removed entirely, so nothing can be submitted.
                if (LS.Controllers.Helpdesk.KBArticleController.GetClonedCachedArticles().Count == 0)
                {
                    __w.Write("\r\n            $(\'#selectknowledgefrm\').append(\'<p>");
                    __w.Write(Do("There are no knowledgebase articles yet", TranslationEncoding.Toggle));
                    __w.Write(@".</p>');
            $('#DialogLoader').next().find('.ui-dialog-buttonset .ui-button:first-child').remove();
        ");
                }
                // Filtering by text or changing category clears the selection and disables OK
                // again. A category change shows only the list whose data-catlistid equals the
                // selected value.
                __w.Write(@"

        $('#selectkbcat').LSSlimSelect(false, 'width: 252px;');
    });
    $(document).off('click', '#selectknowledgefrm #allcatslist ul li');
    $(document).on('click', '#selectknowledgefrm #allcatslist ul li', function () {
        $('#selectknowledgefrm ul li').removeClass();
        $(this).addClass('selectedknowledge');
        $('#kbid').val($(this).attr('data-kbid'));
        $('#selectknowledgefrm').parent().parent().find("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
        $('#selectknowledgefrm').parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
    });
    $(document).off('keyup', '#kbfilter');
    $(document).on('keyup', '#kbfilter', function () {
        var search = $(this).val();
        if (search == '') $(""#selectknowledgefrm ul li"").show();
        else {
            $(""#selectknowledgefrm ul li"").hide();
            $(""#selectknowledgefrm ul li:Contains('"" + search + ""')"").show();
        }

        $visible = $('#selectknowledgefrm ul li').filter(function () {
            return $(this).css('display') != 'none';
        });
        $('#selectknowledgefrm ul li').removeClass();

        $('#selectknowledgefrm').parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $('#selectknowledgefrm').parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    });
    
    $(document).on('change', '#selectkbcat', function() {
        $('#selectknowledgefrm ul li').removeClass();
        $('#allcatslist ul').hide();
        $('#allcatslist ul[data-catlistid=""' + $(this).val() + '""]').show();
        $('#selectknowledgefrm').parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $('#selectknowledgefrm').parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    });
</script>
");
                parameterContainer.Controls[6].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // Note editor dialog. It opens the text editor on the 'text' field, 890px wide and
            // 170px shorter than the window, and keeps the drop zone behind editor pop-ups.
            if (!IsPostBack && Request["action"] == "editnote")
            {
                __w.Write("\r\n<style type=\"text/css\">\r\n    .cleditorPopup \r\n    {\r\n        z-index: 101;   \r\n    }\r\n</style" +
                        ">\r\n<script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        createCLeditor('text', '', '', 890, parseInt($(window).height()) - 170);
        $('#dropzonetext').css('z-index', '1');
    });
</script>
");
                // Child 7 is the note editor form. The editor is created in document.ready, so the
                // 'text' field exists by the time it runs.
                parameterContainer.Controls[7].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // Dialog for editing a ticket's client.
            if (!IsPostBack && Request["action"] == "edittickclient")
            {
                // tid is read with int.Parse, so a missing or non-numeric value throws before the
                // access check. A valid tid without access writes nothing.
                if (!LS.Controllers.Helpdesk.TicketController.HasTicketAccess(int.Parse(Request["tid"])))
                {
                    return;
                }
                __w.Write("\r\n<script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // The AD data table is made read-only, and the form widens to 840px when #addata
                // is present. Typing in a row ticks that row's checkbox, and clicking a row's
                // image clicks the checkbox just before it. Deleting the picture sets #delimg to 1
                // and restores the src kept in data-oldsrc.
                __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        $('#edituseradtable input, #edituseradtable textarea').attr('disabled', 'disabled');
        if ($('#addata').length != 0) $('#frmedittickclient').css('width', '840px');
        $('#frmedittickclient').find('input, textarea').addClass('stylish');
    });
    $(document).off('click', '#newuserpic');
    $(document).on('click', '#newuserpic', function (e) {
        e.preventDefault();
        initFileUpload('");
                __w.Write(LS.General.PathPrefix());
                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage&id=");
                // The upload URL carries the HTML-encoded id to the user-image upload action.
                __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
                __w.Write(@"');
        openFileUploadDialog();

    });

    $(document).off('click', '#frmedittickclient table img');
    $(document).on('click', '#frmedittickclient table img', function () {
        if ($(this).prev().is('input:checkbox')) $(this).prev().trigger('click');
    });
    $(document).off('keyup', '#frmedittickclient table input, #frmedittickclient table textarea');
    $(document).on('keyup', '#frmedittickclient table input, #frmedittickclient table textarea', function () {
        $(this).closest('tr').find('input:checkbox').prop('checked', true);
    });

    $(document).on('click', '#frmedittickclient #imgInfo #imgDel', function (e) {
        e.preventDefault();
        $('#frmedittickclient #delimg').val('1');
        $('#frmedittickclient #picture').attr('src', $('#frmedittickclient #picture').attr('data-oldsrc'));
        $('#frmedittickclient #imgInfo').hide();
    });
</script>
");
                parameterContainer.Controls[8].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // Read-only history views for notes and descriptions. Cancel is hidden and OK is
            // relabelled with the "Close" text, so the only button just closes the dialog.
            if (Request["action"] == "editnotehistory" || Request["action"] == "editdescriptionhistory")
            {
                if (!IsPostBack)
                {
                    __w.Write("\r\n<script nonce=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                    __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        $(""#dialogCancel"").hide();
        $(""#dialogOK"").find("".ui-button-text"").text('");
                    __w.Write(Do("Close", TranslationEncoding.ToggleHTMLEncode));
                    __w.Write(@"');
    });
</script>
<style type=""text/css"">
    #DialogLoader form {
        overflow: auto;
    }
</style>
");
                    // Child 9 is the history view. On a postback this branch writes nothing and
                    // falls through to the later checks.
                    parameterContainer.Controls[9].RenderControl(__w);
                    __w.Write("\r\n\r\n");
                    return;
                }
            }

            // SLA change dialog. If the form contains #missingsla, the first dialog button is
            // removed, so there is nothing to confirm.
            if (Request["action"] == "changesla" && !IsPostBack)
            {
                __w.Write(@"
<style type=""text/css"">
    #changeslafrm .slashuve select
    {
        float: left;
        font-size: 11px;
        margin-right: 2px;
        width: auto;
    }
    
    #changeslafrm label
    {
        font-weight: bold;
    }
    #changeslafrm td
    {
        vertical-align: top;
    }

    #DialogLoader
    {
        overflow: visible !important;
        height: auto !important;
        max-height: none !important;
        max-width: none !important;
    }
</style>
<script nonce=""");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // Each .selectp in the form is turned into a 50px LSSlimSelect by looking it up
                // again through its id.
                __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        if ($('#missingsla').length > 0) $('#DialogLoader').parent().find("".ui-dialog-buttonset"").children().first().remove();
        $('#changeslafrm .selectp').each(function () {
            $('#' + $(this).attr('id')).LSSlimSelect(false, 'width: 50px;');
        });
    });
</script>
");
                parameterContainer.Controls[10].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // Custom SLA dialog. #hours gets a 198px slim select; the other .selectp elements get
            // 50px, but only when they have a non-empty id, because the lookup goes through '#'
            // plus the id.
            if (Request["action"] == "customsla" && !IsPostBack)
            {
                __w.Write(@"
<style type=""text/css"">
    #customslafrm .slashuve select
    {
        float: left;
        font-size: 11px;
        margin-right: 2px;
        width: auto;
    }

    #customslafrm label
    {
        font-weight: bold;
    }
    #customslafrm td
    {
        vertical-align: top;
    }

    #DialogLoader
    {
        overflow: visible !important;
        height: auto !important;
        max-height: none !important;
        max-width: none !important;
    }
</style>
<script nonce=""");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        $('#customslafrm #hours').LSSlimSelect(false, 'width: 198px;');
        $('#customslafrm .selectp:not(#hours)').each(function () {
            if ($(this).attr('id') !== undefined && $(this).attr('id') !== '') {
                $('#' + $(this).attr('id')).LSSlimSelect(false, 'width: 50px;');
            }
        });
    });
</script>
");
                parameterContainer.Controls[11].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // Custom field picker. Clicking an entry highlights it and stores its data-aid in
            // #fieldid; there is no button enabling here.
            if (Request["action"] == "addcustom" && !IsPostBack)
            {
                __w.Write(@"
<style type=""text/css"">
    #customfieldselect dd
    {
        margin: 0px;
        padding-left: 2px;
    }
    #customfieldselect dd:hover
    {
        background-color: Highlight;
        color: HighlightText;
        cursor: pointer;
    }
    #customfieldselect dd.selected
    {
        background-color: Highlight;
        color: HighlightText;
    }
    #customfieldselect dd.selected *
    {
        color: HighlightText;
    }
    #customfieldselect dd:hover *
    {
        color: HighlightText;
    }
    #DialogLoader
    {
        padding: 0px;
    }
</style>
<script nonce=""");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write(@""" type=""text/javascript"">
    $(document).off('click', '#customfieldselect dd');
    $(document).on('click', '#customfieldselect dd', function (event) {
        $(""#customfieldselect dd"").removeClass(""selected"");
        $(this).addClass(""selected"");

        $(""#customfieldselect input#fieldid"").val($(this).attr(""data-aid""));


    });
</script>
");
                parameterContainer.Controls[12].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // The four conditions are checked left to right, so int.Parse(id) only runs after the
            // DuplicateTickets role and agent checks pass. If any condition fails, no later branch
            // handles duplicateticket and nothing is written.
            if (Request["action"] == "duplicateticket" && !IsPostBack && LS.User.Current().IsInRole(LS.Enums.Permission.DuplicateTickets) && LS.User.Current().IsAgent() && LS.Controllers.Helpdesk.TicketController.HasTicketAccess(int.Parse(Request["id"])))
            {
                __w.Write(@"
<style type=""text/css"">
    #duplicateticketfrm select 
    {
        width: 220px;   
    }
        
    #duplicateticketfrm label 
    {
        display: block;
    }
    #duplicateticketfrm table tr td:first-child {
        white-space: nowrap;
    }
</style>
<script nonce=""");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // The duplicate form opens the description editor at 1000 by 380 and fills the
                // hidden attachment and CC lists from the checkboxes ticked at load. The "change
                // client" link opens the selectclient action with single=1, so exactly one user
                // comes back. Its id goes into #clientforcopydata, and its name and second column
                // are shown, both HTML-encoded.
                __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        $('.selectp').each(function () {
            $('#' + $(this).attr('id')).LSSlimSelect(false, 'width: 252px;');
        });
        $(window).trigger('resize');
        createCLeditor('duplicatedescription', undefined, undefined, 1000, 380);
        setdupattach();
        setdupccusers();

        $('#dropzoneduplicatedescription').css('z-index', '1');
    });
    $(document).off('click', '#changeclientforcopy');
    $(document).on('click', '#changeclientforcopy', function (e) {
        e.preventDefault();
        StandardAppendDialog('");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/HelpdeskActions.aspx?action=selectclient&single=1\', \'");
                __w.Write(Do("Select user", TranslationEncoding.ToggleHTMLEncode));
                __w.Write(@"', function (data) {
            data = $.parseJSON(data);
            if (data.Error) {
                CustomAlert(data.Emsg, 'Error', 'error');
            }
            else {
                $('#clientforcopydata').val(data.AddedRows[0][0]);
                $('#clientforcopy').html(htmlEncode(data.AddedRows[0][1]) + '<span style=""font-size: 11px; margin-left: 3px;"">(' + htmlEncode(data.AddedRows[0][2]) + ')</span>');
            }
        });
    });
    $(document).off('click', '#unselectdupattach');
    $(document).on('click', '#unselectdupattach', function (e) {
        e.preventDefault();
        $(this).parent().find('input').prop('checked', false);
        $(this).attr('id', 'selectdupattach');
        $(this).html('");
                __w.Write(Do("Select all", TranslationEncoding.Toggle));
                __w.Write(@"');
        $('#dupattach').val('');
    });
    $(document).off('click', '#selectdupattach');
    $(document).on('click', '#selectdupattach', function (e) {
        e.preventDefault();
        $(this).parent().find('input').prop('checked', true);
        $(this).attr('id', 'unselectdupattach');
        $(this).html('");
                __w.Write(Do("Unselect all", TranslationEncoding.Toggle));
                // The select-all link swaps its own id between selectdupattach and
                // unselectdupattach, so one element toggles between both handlers. setdupattach
                // joins the data-id of every ticked attachment, e.g. "3,8", into #dupattach.
                __w.Write(@"');
        setdupattach();
    });
    function setdupattach() {
        var checkeddupattach = '';
        $('#dupattachtbl input:checked').each(function () {
            if (checkeddupattach != '') checkeddupattach += ',';
            checkeddupattach += $(this).attr('data-id');
        });
        $('#dupattach').val(checkeddupattach);
    }
    $(document).off('change', '#dupattachtbl input');
    $(document).on('change', '#dupattachtbl input', function () {
        setdupattach();
    });

    $(""#followupdate"").datepicker({
        buttonImage: '");
                __w.Write(LS.General.PathPrefix());
                __w.Write(@"images/cal.png',
        buttonImageOnly: true,
        showOn: 'both',
        buttonText: htmlEncode('");
                __w.Write(Do("Select a date...", TranslationEncoding.ToggleHTMLEncode));
                // The follow-up value is the number of days from now, rounded up. For example,
                // picking a date 36 hours ahead gives ceil(1.5) = 2. The custom date table is
                // shown only while #followuptype is '-2'.
                __w.Write(@"'),
        onSelect: function (dateText, inst) {
            var date = $(this).datepicker('getDate');
            var today = new Date();
            $('#custfol').val(Math.ceil((date - today) / (1000 * 60 * 60 * 24)));
        },
        firstDay: '");
                __w.Write(LS.User.Current().Firstdayofweek);
                // The CC-user select-all uses the same id-swapping toggle. setdupccusers collects
                // data-uid values into #dupccusers.
                __w.Write(@"'
    });

    $(document).on('change', '#followuptype', function() {
        if ($(this).val() === '-2') $('#followuptable').show();
        else $('#followuptable').hide();
    });

    $(document).off('click', '#unselectdupccusers');
    $(document).on('click', '#unselectdupccusers', function (e) {
        e.preventDefault();
        $(this).parent().find('input').prop('checked', false);
        $(this).attr('id', 'selectdupccusers');
        $(this).html('");
                __w.Write(Do("Select all", TranslationEncoding.Toggle));
                __w.Write(@"');
        $('#dupccusers').val('');
    });
    $(document).off('click', '#selectdupccusers');
    $(document).on('click', '#selectdupccusers', function (e) {
        e.preventDefault();
        $(this).parent().find('input').prop('checked', true);
        $(this).attr('id', 'unselectdupccusers');
        $(this).html('");
                __w.Write(Do("Unselect all", TranslationEncoding.Toggle));
                __w.Write(@"');
        setdupccusers();
    });
    function setdupccusers() {
        var checkeddupattach = '';
        $('#dupccuserslist input:checked').each(function () {
            if (checkeddupattach != '') checkeddupattach += ',';
            checkeddupattach += $(this).attr('data-uid');
        });
        $('#dupccusers').val(checkeddupattach);
    }
    $(document).off('change', '#dupccuserslist input');
    $(document).on('change', '#dupccuserslist input', function () {
        setdupccusers();
    });
</script>
");
                parameterContainer.Controls[13].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // Adds people from outside the ticket. The id is read with int.Parse, so a non-numeric
            // id throws. Without ticket access nothing is written.
            if (Request["action"] == "addfromoutside" && !IsPostBack)
            {
                if (!LS.Controllers.Helpdesk.TicketController.HasTicketAccess(int.Parse(Request["id"])))
                {
                    return;
                }
                __w.Write(@"
<style type=""text/css"">
    #addfromoutsidefrm span {
        max-width: 450px;
        word-break: break-all;
        word-wrap: break-word;
    }
    .appendDialog {
        overflow-x:hidden; 
    }
</style>
<script nonce=""");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // setCCToAdd runs once on ready and again on every checkbox change, so #cctoadd
                // always holds the ticked data-uid values as a comma list, e.g. "12,40".
                __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        setCCToAdd();
    });
    function setCCToAdd() {
        var cctoadd = '';
        $('#addfromoutsidefrm table input:checked').each(function () {
            if (cctoadd != '') cctoadd += ',';
            cctoadd += $(this).attr('data-uid');
        });
        $('#cctoadd').val(cctoadd);
    }
    $(document).off('change', '#addfromoutsidefrm input');
    $(document).on('change', '#addfromoutsidefrm input', function () {
        setCCToAdd();
    });
</script>
");
                parameterContainer.Controls[14].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // Asset picker for a ticket being created. It has the same layout as addasset, but the
            // tid rules differ.
            if (!IsPostBack && Request["action"] == "addassetnewticket")
            {
                int tid;
                // A failed parse is ignored and leaves tid at 0, which skips the access check. So
                // a missing tid still renders, and only a positive tid the user cannot access is
                // refused.
                int.TryParse(Request["tid"], out tid);
                if (tid > 0 && !LS.Controllers.Helpdesk.TicketController.HasTicketAccess(tid))
                {
                    return;
                }
                __w.Write(@"
<style type=""text/css"">
    #DialogLoader
    {
        padding: 0;
    }
    #selectagent, #selectuserasset, #selectloggedon
    {
        width: 440px;
        float: left;
        height: 375px;
        margin: 0;
        padding: 0;
        overflow-x: hidden;
        overflow-y: auto;
        border-top: 1px solid #999999;
        margin-top: 4px;
    }
    #selectagent dt, #selectuserasset dt, #selectloggedon dt
    {
        margin: 5px 0px 5px 0px;
        font-weight: bold;
        cursor: pointer;
    }
    #selectagent dd, #selectuserasset dd, #selectloggedon dd
    {
        margin: 3px 0px 3px 0px;
        cursor: pointer;
        padding: 2px;
    }
    .selectedagent
    {
        background-color: #3399FF;
        color: #ffffff;
    }
    #usersearch
    {
        float: left;
        max-height: 160px;
        width: 100%;
        border-bottom: 1px solid #a5a5a5;
    }
    #usertxt
    {
        float: left;
        max-height: 160px;
        width: 98%;
    }
    .frmConfigPopup a
    {
        text-decoration: none;
    }
</style>
<script nonce=""");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // Paging here hides and shows #prevpa and #nextpa instead of giving them a
                // disabled class, so the prev and next handlers do not need the disabled check.
                // refillAgentlist runs in document.ready, also empties #agentid and disables OK,
                // so a new page always starts with no selection.
                __w.Write(@""" type=""text/javascript"">
    window.popuppage = 1;

    $(document).ready(function() {
        $(""#prevpa"").hide();
        refillAgentlist();
        if($('#hdtitle').length > 0) $('#addassetnewticketfrm .menubar').css('padding-top', '0px');
    });

    $(document).off('click', '#selectagent dd');
    $(document).off('click', ' #selectuserasset dd');
    $(document).off('click', '#selectloggedon dd');
    $(document).on('click', '#selectagent dd', function() {
        assetnewticketselection($(this));
    });
    $(document).on('click', ' #selectuserasset dd', function() {
        assetnewticketselection($(this));
    });
    $(document).on('click', '#selectloggedon dd', function() {
        assetnewticketselection($(this));
    });
    
    function assetnewticketselection(item) {
        if(item.hasClass('selectedagent')) {
            item.removeClass('selectedagent');
        }
        else {
            item.addClass('selectedagent');
        }
        var assetids = new Array();
        $('#selectagent dd.selectedagent').each(function() {
            assetids.push($(this).attr('data-aid'));
        });
        $('#selectuserasset dd.selectedagent').each(function() {
            assetids.push($(this).attr('data-aid'));
        });
        $('#selectloggedon dd.selectedagent').each(function() {
            assetids.push($(this).attr('data-aid'));
        });
        $('#agentid').val(JSON.stringify(assetids));
          
        if(assetids.length > 0) {
            $('#addassetnewticketfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
            $('#addassetnewticketfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
        }
        else {
            $('#addassetnewticketfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
            $('#addassetnewticketfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
        }
    }


    $(document).off('click', '#prevpa');
    $(document).on('click', '#prevpa', function(event) {
        event.preventDefault();
        window.popuppage--;
        refillAgentlist();
    });
    $(document).off('click', '#nextpa');
    $(document).on('click', '#nextpa', function(event) {
        event.preventDefault();
        window.popuppage++;
        refillAgentlist();
    });

    $(document).off('keyup', '#assetfilter');
    $(document).on('keyup', '#assetfilter', function () {
        window.popuppage = 1;
        clearTimeout(window.timeout);
        window.timeout = setTimeout(function () { refillAgentlist(); }, 500);
    });

    $(document).off('keyup', '#userassetfilter');
    $(document).on('keyup', '#userassetfilter', function () {
        var srch = $('#userassetfilter').val();
        if (srch == '') $(""#selectuserasset dd"").show();
        else {
            $(""#selectuserasset dd"").hide();
            $(""#selectuserasset dd:Contains('"" + srch + ""')"").show(); 
        }
    });
    
    $(document).off('keyup', '#loggedonassetfilter');
    $(document).on('keyup', '#loggedonassetfilter', function () {
        var srch = $('#loggedonassetfilter').val();
        if (srch == '') $(""#selectloggedon dd"").show();
        else {
            $(""#selectloggedon dd"").hide();
            $(""#selectloggedon dd:Contains('"" + srch + ""')"").show();
        }
    });

    function refillAgentlist() {
        var search = $('#assetfilter').val();
        var page = window.popuppage;
          
        if(page == 1)$(""#prevpa"").hide();
        else $(""#prevpa"").show();

        $('#agentid').val('');
        $('#addassetnewticketfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $('#addassetnewticketfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
          
        $.getJSON(""");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/HelpdeskActions.aspx?action=getassets&tid=");
                // A missing tid becomes -1 in the URL. A tid that is present but not numeric
                // passed the TryParse above as 0, yet int.Parse here throws on it.
                __w.Write(int.Parse(Request["tid"] == null ? "-1" : Request["tid"].ToString()));
                // The reply is handled as in addasset: Emsg is the total, columns 0, 4, 3 and 1
                // give the id, icon, name and domain, and Next is hidden once page*100 reaches the
                // total.
                __w.Write(@"&length=100&page=""+page +""&s=""+search,function(data) {

            if (!data.Error) {
                if(parseInt(data.Emsg) <= (page*100)) $(""#nextpa"").hide();
                else $(""#nextpa"").show();

                //AssetID, Domain, Assettype, AssetName, AssetTypeIcon10
                var buffer = """";
                for (var i = 0; i < data.AddedRows.length; i++) {

                    buffer += ""<dd "";
                    ");
                if (LS.User.Current().IsInRole(LS.Enums.Permission.ADManagement))
                {
                    __w.Write(@"
                    buffer += ""class=\""popup\"" rel=\"""" + data.AddedRows[i][0] + ""\"" "";
                    ");
                }
                __w.Write(@"
                    buffer += ""data-aid=\"""" + data.AddedRows[i][0] + ""\"">"" +
                        ""<img src=\""");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/\" + data.AddedRows[i][4] + \"\\\" alt=\\\"\\\" class=\\\"picbox\\\" width=" +
                        "\\\"10\\\" height=\\\"10\\\"/>&nbsp;\" +\r\n                        \"<span style=\\\"marg" +
                        "in-top: 15px;\\\">\" + htmlEncode(data.AddedRows[i][3]) + \"</span><span style=\\\"margin-top: 15p" +
                        "x; color: grey;\\\">\" +\r\n                        \"(\"+htmlEncode(data.AddedRows[i][1])+\")</span><" +
                        "/dd>\";\r\n                }\r\n                $(\"#selectagent dd\").remove();\r\n    " +
                        "            $(\"#selectagent\").append(buffer);\r\n                $(\'#assetfrmtotals\')" +
                        ".html((page - 1) * 100 + \' - \' + page * 100 + \' / \' + data.Emsg);\r\n\r\n            } " +
                        "else {\r\n                //TODO: show error\r\n                CustomAlert(data.Emsg" +
                        ", \"Error during retrieving asset list...\", \"error\");\r\n            }\r\n        });        " +
                        "\r\n    }\r\n\r\n    $(document).off(\'click\', \'#addassetnewticketfrm .scanningblock .unse" +
                        "lectedtab\');\r\n    $(document).on(\'click\', \'#addassetnewticketfrm .scanningblock .unsel" +
                        "ectedtab\', function(e) {\r\n        e.preventDefault();\r\n        \r\n        var selecte" +
                        "dTab = $(\'#addassetnewticketfrm .scanningblock .selectedtab\');\r\n\r\n        ");
                if (!LS.User.Current().DarkMode)
                {
                    __w.Write("\r\n            selectedTab.find(\'div:first-child img\').attr(\'src\', \'");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tabl.png\');\r\n            selectedTab.find(\'div:nth-child(2)\').css({ \'back" +
                            "ground-image\': \'url(");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tabback.png)\' });\r\n            selectedTab.find(\'div:nth-child(3) img\').at" +
                            "tr(\'src\', \'");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tabr.png\');\r\n\r\n            $(this).find(\'div:first-child img\').attr(\'sr" +
                            "c\', \'");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tablw.png\');\r\n            $(this).find(\'div:nth-child(2)\').css({ \'backg" +
                            "round-image\': \'url(");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tabbackw.png)\' });\r\n            $(this).find(\'div:nth-child(3) img\').att" +
                            "r(\'src\', \'");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/tabrw.png\');\r\n        ");
                }
                else
                {
                    __w.Write(@"
            selectedTab.find('> div').removeClass('active-dark-tab');
            $(this).find('> div').addClass('active-dark-tab');
        ");
                }
                __w.Write(@"

        selectedTab.attr('class', 'unselectedtab');
        $(this).attr('class', 'selectedtab');

        if ($(this).attr('id') == 'allassets') {
            $('#alluserassets').hide();
            $('#allloggedonassets').hide();
            $('#allpossibleassets').show();
        } else if ($(this).attr('id') == 'loggedonassets') {
            $('#allpossibleassets').hide();
            $('#alluserassets').hide();
            $('#allloggedonassets').show();
        }
        else {
            $('#allpossibleassets').hide();
            $('#alluserassets').show();
            $('#allloggedonassets').hide();
        }

        $('.selectedagent').removeClass();
        $('#agentid').val('');
        $('#addassetnewticketfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $('#addassetnewticketfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    });
    $(document).on('click', '#addassetnewticketfrm .scanningblock .selectedtab', function(e) {
        e.preventDefault();
    });

</script>
");
                parameterContainer.Controls[15].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            if (!IsPostBack)
            {
                // One client picker serves four actions. Only addccclient has an extra server
                // check; the others differ in the hdusersonly and ccuserstid parameters sent to
                // getclients.
                if (Request["action"] == "selectclient" || Request["action"] == "addccclient" || Request["action"] == "mergewithaduser" || Request["action"] == "transferfromuser")
                {
                    if (Request["action"] == "addccclient")
                    {
                        int tmpint;
                        // addccclient needs a numeric tid for which MayAddCcUsers is true;
                        // otherwise the dialog is empty.
                        if (!int.TryParse(Request["tid"], out tmpint) || !LS.Controllers.Helpdesk.TicketController.MayAddCcUsers(tmpint))
                        {
                            return;
                        }
                    }
                    __w.Write(@"
<style type=""text/css"">
    #DialogLoader {
        padding: 7px;
        overflow-x: hidden;
    }
    #selectthclient, #selectulclient {
        width: 485px;
    }
    #selectthclient dd, #selectulclient li
    {
        margin: 3px 0px 3px 0px;
        cursor: pointer;
        padding: 2px;
        width: 100%;
        border-bottom: 1px solid #E7E7E7;
    }
    .selectclientemail 
    {
        color: #888;   
    }
    #selectthclient dd.selectedclient .selectclientemail, #selectulclient li.selectedclient .selectclientemail
    {
        color: #dddddd;
    }
    #selectthclient dd.selectedclient, #selectulclient li.selectedclient
    {
        background-color: #39f !important;   
        color: #ffffff;  
    }
    #usersearch {    
        max-height: 160px;        
        width: 100%;
        border-bottom: 1px solid #a5a5a5;
    }
    #usertxt 
    {       
        max-height: 160px;        
        width: 98%;
    }
    .frmConfigPopup a{
        color: #0084B4;
    }
    .clientticknrs 
    {
        background-color: #AAAAAA;
        border-radius: 5px;
        box-shadow: 1px 3px 4px #777777;
        color: #FFFFFF;
        font-size: 12px;
        padding: 2px;
        margin-right: 7px;
        float: right;
    }
    #selectclientfrm span {
        word-break: break-all;
        word-wrap: break-word;
        max-width: 455px;
    }
</style>
<script nonce=""");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                    // window.popuppage starts at 1 and the first page is requested right away. The
                    // click handler marks rows with selectedclient, and setClientIDs turns the
                    // marks into the hidden ids and the OK button state.
                    __w.Write(@""" type=""text/javascript"">
    window.popuppage = 1;
    $(""#prevpa"").hide();
    refillClientlist();

    $(document).ready(function() {
        setClientIDs();
    });
      
    $(document).off('click', '#selectthclient dd, #selectulclient li');
    $(document).on('click', '#selectthclient dd, #selectulclient li', function () {
        ");
                    // With single=1, a click clears every other mark first, so at most one client
                    // is selected. Otherwise each click toggles just that row.
                    if (Request["single"] != null && Request["single"] == "1")
                    {
                        __w.Write(@"
            $('#selectthclient dd, #selectulclient li').removeClass('selectedclient');
            $(this).addClass('selectedclient');
        ");
                    }
                    else
                    {
                        // The multi-select branch lets clicks add and remove rows from the
                        // selection one at a time.
                        __w.Write(@"
            if($(this).hasClass('selectedclient')) $(this).removeClass('selectedclient');
            else $(this).addClass('selectedclient');
        ");
                    }
                    __w.Write(@"
        setClientIDs();
    });


    $(document).off('click', '#prevpa');
    $(document).on('click', '#prevpa', function(event) {
        event.preventDefault();
        window.popuppage--;
        refillClientlist();
    });
    $(document).off('click', '#nextpa');
    $(document).on('click', '#nextpa', function(event) {
        event.preventDefault();
        window.popuppage++;
        refillClientlist();
    });

    $(document).off('keyup', '#clientfilter');
    $(document).on('keyup', '#clientfilter', function () {
        window.popuppage = 1;
        clearTimeout(window.timeout);
        window.timeout = setTimeout(function () { refillClientlist(); }, 500);
    });

    function refillClientlist() {
        var search = $('#clientfilter').val();
        var page = window.popuppage;
          
        if(page == 1)$(""#prevpa"").hide();
        else $(""#prevpa"").show();
          
        $('#selectthclient dd').removeClass('selectedclient');
        setClientIDs();

        let getClientsParameters = {};
        getClientsParameters['action'] = 'getclients';
        getClientsParameters['length'] = '100';
        getClientsParameters['page'] = page;
        getClientsParameters['hdusersonly'] = '");
                    // hdusersonly is "1" only for transferfromuser and mergewithaduser, so those
                    // two actions ask getclients for a narrower list than selectclient and
                    // addccclient.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["action"] == "transferfromuser" || Request["action"] == "mergewithaduser" ? "1" : "0"));
                    __w.Write("\';\r\n        getClientsParameters[\'page\'] = page;\r\n        ");
                    if (Request["action"] == "addccclient")
                    {
                        __w.Write(@"
            getClientsParameters['ccuserstid'] = '");
                        // Only addccclient sends ccuserstid, with the HTML-encoded tid, to
                        // getclients.
                        __w.Write(System.Web.HttpUtility.HtmlEncode(Request["tid"]));
                        __w.Write("\';\r\n        ");
                    }
                    __w.Write("\r\n        getClientsParameters[\'excluded\'] = \'");
                    // The excluded parameter is passed through, HTML-encoded, from the dialog's
                    // URL to every page request.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["excluded"]));
                    __w.Write("\';\r\n        getClientsParameters[\'s\'] = search;\r\n\r\n        $.ajax({\r\n           " +
                            " url: \'");
                    __w.Write(LS.General.PathPrefix());
                    // Each row's display name is column 2 if it is non-empty, otherwise column 3
                    // and column 4 joined by a backslash if both are set. For example, ("",
                    // "CORP", "jdoe") shows CORP\jdoe. The row keeps column 0 as data-cid and
                    // column 1 as data-adcid, and column 5 is shown as the email line. Before
                    // every page load the selection is cleared and setClientIDs is run again.
                    __w.Write("helpdesk/HelpdeskActions.aspx\',\r\n            type: \"POST\",\r\n            data: get" +
                            "ClientsParameters,\r\n            dataType: \"json\",\r\n            success: functio" +
                            "n (data) {\r\n                if (!data.Error) {\r\n                    if (parseInt" +
                            "(data.Emsg) <= (page * 100)) $(\"#nextpa\").hide();\r\n                    else $(\"#" +
                            "nextpa\").show();\r\n\r\n                    //AssetID, Domain, IPAddress, Assettype, " +
                            "AssetName, AssetTypeIcon10\r\n                    var buffer = \"\";\r\n               " +
                            "     for (var i = 0; i < data.AddedRows.length; i++) {\r\n                        var" +
                            " displayName = \"\";\r\n                        if (data.AddedRows[i][2] != \"\") {\r" +
                            "\n                            displayName = data.AddedRows[i][2];\r\n               " +
                            "         } else if (data.AddedRows[i][3] != \"\" && data.AddedRows[i][4] != \"\") {\r" +
                            "\n                            displayName = data.AddedRows[i][3] + \"\\\\\" + data.Ad" +
                            "dedRows[i][4];\r\n                        }\r\n                        buffer += \"" +
                            "<dd class=\\\"popup\\\" rel=\\\"hdu||\" + data.AddedRows[i][0] + \"\\\" data-cid=\\\"\" + d" +
                            "ata.AddedRows[i][0] + \"\\\" data-adcid=\\\"\" + data.AddedRows[i][1] + \"\\\" style=\\\"p" +
                            "osition: relative; margin:0;\\\"><span style=\\\"margin-top: 15px;display:block\\\">\"" +
                            " + htmlEncode(displayName) + \" \" + (data.AddedRows[i][3] == \"\" ? \"\" : (\"<span style=\\\"font" +
                            "-size: 11px;color: var(--text-link-sky);\\\"> \" + htmlEncode(data.AddedRows[i][3]) + \"\\\\\" +" +
                            " htmlEncode(data.AddedRows[i][4]) + \"</span>\")) + \"</span><span style=\'display:block\' class=" +
                            "\\\"selectclientemail\\\">\" + htmlEncode(data.AddedRows[i][5]) + \" </span></dd>\";\r\n           " +
                            "         }\r\n                    $(\"#selectthclient dd\").remove();\r\n         " +
                            "           $(\"#selectthclient\").append(buffer);\r\n\r\n                } else {" +
                            "\r\n                    //TODO: show error\r\n                    CustomAlert(data.Emsg," +
                            " \"Error during retrieving user list...\", \"error\");\r\n                }\r\n            }" +
                            "\r\n        });\r\n    }\r\n\r\n    $(document).off(\'click\', \'#addclient\');\r\n    $(docume" +
                            "nt).on(\'click\', \'#addclient\', function(e) {\r\n        e.preventDefault();\r\n        St" +
                            "andardAppendDialog($(this).attr(\'href\'), \'");
                    __w.Write(Do("Add user", TranslationEncoding.ToggleHTMLEncode));
                    // A failed "add user" save prepends an error block to the top append dialog
                    // and returns false, which keeps that dialog open. On success the new user is
                    // prepended as the first row and clicked, so it becomes the selection.
                    __w.Write(@"', function (data) {
            data = JSON.parse(data);
            if(data.Error) {
                var width = Math.round($('#DialogLoaderAppend' + window.numberOfAppendDialogs).next().width() - 155);
                $('#DialogLoaderAppend' + window.numberOfAppendDialogs).next().find('.verror').remove();
                $('#DialogLoaderAppend' + window.numberOfAppendDialogs).next().prepend(""<div style='float: left;width: "" + width + ""px;' class='verror' data-cy='errormessage'><span class='rred'>Error while saving:<br /> "" +  data.Emsg + ""</span><br/></div>"");
                return false;
            }
            else {
                $('#selectthclient').prepend(""<dd class=\""popup\"" data-cid=\"""" + data.AddedRows[0][0] + ""\"" rel=\""hdu||"" + data.AddedRows[0][0] + ""\"" style=\""position: relative; \""><span style=\""margin-top: 15px;display:block\"">"" + htmlEncode(data.AddedRows[0][1]) + ""</span><span style='display:block' class=\""selectclientemail\"">"" + htmlEncode(data.AddedRows[0][2]) + "" </span></dd>"");
                $('#selectthclient dd:first-child').trigger('click');
            }
        });
    });
      
    function setClientIDs() {
        var cids = '';
        var adcids = '';
        $('#selectthclient dd.selectedclient').each(function() {
            var cid = $(this).attr('data-cid');
            if(cid != """") {
                if(cids != '') cids += ',';
                cids += cid;
            }else {
                var adcid = $(this).attr('data-adcid');
                if(adcids != '') adcids += ',';
                adcids += adcid;
            }
        });

        $('#selectulclient li.selectedclient').each(function() {
            var cid = $(this).attr('data-cid');
            if(cid != """") {
                if(cids != '') cids += ',';
                cids += cid;
            }else {
                var adcid = $(this).attr('data-adcid');
                if(adcids != '') adcids += ',';
                adcids += adcid;
            }
        });

        $('#clientid').val(cids);
        $('#adclientid').val(adcids);
        if(cids == '' && adcids == '') {
            $('#selectthclient').parent().parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
            $('#selectthclient').parent().parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
        }
        else {
            $('#selectthclient').parent().parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
            $('#selectthclient').parent().parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
        }
    }
</script>
");
                    parameterContainer.Controls[16].RenderControl(__w);
                    __w.Write("\r\n");
                    return;
                }
            }

            if (!IsPostBack && Request["action"] == "removeccclient")
            {
                __w.Write(@"
<style type=""text/css"">
    #removeccclientfrm ul
    {
        padding: 0px;
        list-style: none;
    }
    #removeccclientfrm ul li
    {
        background-color: #f5f5f5;
        cursor: pointer;
        float: left;
        margin: 3px 0;
        padding: 2px;
        width: 100%;
    }
    #removeccclientfrm ul li.selectedcc
    {
        background-color: #3399ff;
        color: #ffffff;
    }
    .clientemail
    {
        color: #888;
    }
    #removeccclientfrm ul li.selectedcc .clientemail
    {
        color: #ccc;
    }
</style>
<script nonce=""");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // Clicking a CC user toggles selectedcc and rewrites #clients as the comma list of
                // data-id values; OK is enabled only while that list is non-empty. If the form has
                // no entries at all, the dialog is destroyed and an info alert is shown instead.
                __w.Write(@""" type=""text/javascript"">
    $(document).off('click', '#removeccclientfrm ul li');
    $(document).on('click', '#removeccclientfrm ul li', function (e) {
        if ($(this).hasClass('selectedcc')) $(this).removeClass('selectedcc');
        else $(this).addClass('selectedcc');
        var clients = '';
        $('#removeccclientfrm ul li.selectedcc').each(function () {
            if (clients != '') clients += ',';
            clients += $(this).attr('data-id');
        });
        $('#removeccclientfrm #clients').val(clients);

        if(clients == '') {
            $('#removeccclientfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
            $('#removeccclientfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
        }
        else {
            $('#removeccclientfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
            $('#removeccclientfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
        }
    });
    $(document).ready(function () {
        if($('#removeccclientfrm li').length == 0) {
            $(""#DialogLoader"").dialog(""destroy"");
            $(""#DialogLoader"").remove();
            CustomAlert('");
                // The "no CC users" text goes through Do with ToggleHTMLEncode and then
                // UCaseFirst, so it starts with a capital letter inside the alert.
                __w.Write(LS.Strings.UCaseFirst(Do("This ticket has no CC users", TranslationEncoding.ToggleHTMLEncode)));
                __w.Write(@"!', 'Info', 'info');
        }
        $('#removeccclientfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $('#removeccclientfrm').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    });
</script>
");
                parameterContainer.Controls[17].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // Subscriber picker with two lists, #selectsub and #selectsub2. Clicking a row toggles
            // both its selectedagent class and its checkbox, and the list's function joins the
            // data-aid values into #agentid.
            if (!IsPostBack && Request["action"] == "selectsubscriber")
            {
                __w.Write(@"
<style type=""text/css"">
    #DialogLoader
    {
        padding: 0;
    }
    #selectsub, #selectsub2
    {
        width: 100%;
        float: left;
        max-height: 380px;
        margin: 0;
        padding: 0;
        overflow-x: hidden;
        overflow-y: auto;
    }
    #selectsub dt, #selectsub2 dt
    {
        margin: 5px 0px 5px 0px;
        font-weight: bold;
        cursor: pointer;
    }
    
    #selectsub dd, #selectsub2 dd
    {
        margin: 1px 3px 0px 3px;
        cursor: pointer;
        padding: 2px;
        background-color: var(--surface-sunken-alt);
    }
    #selectsub dd.selectedagent, #selectsub2 dd.selectedagent
    {
        background-color: #3399FF;
        color: #ffffff;
    }
    #usersearch, #usersearch2
    {
        float: left;
        max-height: 160px;
        width: 100%;
        border-bottom: 1px solid #a5a5a5;
    }
    #usertxt, #usertxt2
    {
        float: left;
        max-height: 160px;
        width: 98%;
        margin: 5px;
    }
    .subscriptionitempop, .subscriptionitempop2
    {
        cursor: pointer;
        border-radius: 2px;
    }
</style>
<script nonce=""");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // Refiltering a list unticks all its rows and calls setSubscribers before hiding
                // non-matches, so no hidden row stays selected. The tab switcher moves between
                // #myteamsselect and #allagentsselect, clears every selection in
                // #frmSelectSubscriber and disables OK.
                __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        $("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    });

    jQuery.expr[':'].Contains = function (a, i, m) {
        return (a.textContent || a.innerText || """").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
    };

    $(document).off('click', '#selectsub dd');
    $(document).on('click', '#selectsub dd', function () {
        if ($(this).hasClass('selectedagent')) {
            $(this).removeClass('selectedagent');
            $(this).find('input').prop('checked', false);
        }
        else {
            $(this).addClass('selectedagent');
            $(this).find('input').prop('checked', true);
        }
        multipleSubscribers();
    });

    $(document).on('keyup', '#usertxt', function () {
        clearTimeout(window.timeout);
        window.timeout = setTimeout(function () { refillAgentlist(); }, 500);
    });

    function refillAgentlist() {
        var search = $('#usertxt').val();
        $(""#selectsub dd"").removeClass('selectedagent').find('input').prop('checked', false);
        setSubscribers();
        if (search == '') $(""#selectsub dd"").show();
        else {
            $(""#selectsub dd"").hide();
            $(""#selectsub dd:Contains('"" + search + ""')"").show();
        }
        $('#frmSelectSubscriber').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $('#frmSelectSubscriber').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    }

    $(document).off('click', '.subscriptionitempop');
    $(document).on('click', '.subscriptionitempop', function () {
        $('#frmSelectSubscriber #subscr').val($(this).attr('data-type'));
        $(this).parent().parent().find('.subscriptionitempop').css({ 'color': 'var(--text-primary)', 'background-color': 'var(--surface-overlay)' });
        $(this).css({ 'color': 'var(--global-white-100)', 'background-color': '#39f' });
    });

    function multipleSubscribers() {
        var subscr = '';
        $('#selectsub .selectedagent').each(function () {
            if (subscr != '') subscr += ',';
            subscr += $(this).data('aid');
        });
        $('#agentid').val(subscr);
        if (subscr == '') {
            $("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
            $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
        }
        else {
            $("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
            $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
        }
    }

    $(document).off('click', '#selectsub2 dd');
    $(document).on('click', '#selectsub2 dd', function () {
        if ($(this).hasClass('selectedagent')) {
            $(this).removeClass('selectedagent');
            $(this).find('input').prop('checked', false);
        }
        else {
            $(this).addClass('selectedagent');
            $(this).find('input').prop('checked', true);
        }
        multipleSubscribers2();
    });

    $(document).on('keyup', '#usertxt2', function () {
        clearTimeout(window.timeout);
        window.timeout = setTimeout(function () { refillAgentlist2(); }, 500);
    });

    function refillAgentlist2() {
        var search = $('#usertxt2').val();
        $(""#selectsub2 dd"").removeClass('selectedagent').find('input').prop('checked', false);
        setSubscribers();
        if (search == '') $(""#selectsub2 dd"").show();
        else {
            $(""#selectsub2 dd"").hide();
            $(""#selectsub2 dd:Contains('"" + search + ""')"").show();
        }
        $('#frmSelectSubscriber').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $('#frmSelectSubscriber').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    }

    function multipleSubscribers2() {
        var subscr = '';
        $('#selectsub2 .selectedagent').each(function () {
            if (subscr != '') subscr += ',';
            subscr += $(this).data('aid');
        });
        $('#agentid').val(subscr);
        if (subscr == '') {
            $("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
            $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
        }
        else {
            $("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
            $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
        }
    }

    $(document).on('click', '#frmSelectSubscriber .selectedtab', function (e) {
        e.preventDefault();
    });

    $(document).on('click', '#frmSelectSubscriber .unselectedtab', function (e) {
        e.preventDefault();

        $('#frmSelectSubscriber .selectedtab div:first-child img').css('border-bottom', '1px solid #cccccc').attr('src', '");
                __w.Write(LS.General.PathPrefix());
                __w.Write(@"images/tabl.png');
        $('#frmSelectSubscriber .selectedtab div:nth-child(2)').css({ 'background-image': 'url(");
                __w.Write(LS.General.PathPrefix());
                __w.Write(@"images/tabback.png)', 'border-bottom': '1px solid #cccccc' });
        $('#frmSelectSubscriber .selectedtab div:nth-child(3) img').css('border-bottom', '1px solid #cccccc').attr('src', '");
                __w.Write(LS.General.PathPrefix());
                __w.Write(@"images/tabr.png');
        $('#frmSelectSubscriber .selectedtab').attr('class', 'unselectedtab');

        $(this).find('div:first-child img').css('border-bottom', '1px solid #ffffff').attr('src', '");
                __w.Write(LS.General.PathPrefix());
                __w.Write(@"images/tablw.png');
        $(this).find('div:nth-child(2)').css({ 'background-image': 'url(");
                __w.Write(LS.General.PathPrefix());
                __w.Write(@"images/tabbackw.png)', 'border-bottom': '1px solid #ffffff' });
        $(this).find('div:nth-child(3) img').css('border-bottom', '1px solid #ffffff').attr('src', '");
                __w.Write(LS.General.PathPrefix());
                __w.Write(@"images/tabrw.png');
        $(this).attr('class', 'selectedtab');

        if ($(this).attr('id') == 'myteamstab') {
            $('#allagentsselect').hide();
            $('#myteamsselect').show();
        } else {
            $('#myteamsselect').hide();
            $('#allagentsselect').show();
        }

        $('#frmSelectSubscriber .selectedagent').removeClass().find('input').prop('checked', false);
        $('#agentid').val('');
        $('#frmSelectSubscriber').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $('#frmSelectSubscriber').parent().parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    });
</script>
");
                parameterContainer.Controls[18].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // The e-mail prompt cannot be escaped. closeOnEscape is turned off, the title-bar
            // close button is hidden and so is the button whose text contains "Cancel", leaving
            // only the submit button.
            if (!IsPostBack && Request["action"] == "submitemail")
            {
                __w.Write("\r\n<script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        $(""#DialogLoader"").dialog(""option"", ""closeOnEscape"", false);
        $("".ui-dialog-titlebar-close"").hide();
        ");
                // For CustomAuth users a "Log out" button is added next to the Cancel button
                // before Cancel is hidden, and it sends the browser to login.aspx. This gives such
                // a user a way out of a prompt they cannot close.
                if (LS.User.Current().CustomAuth)
                {
                    __w.Write("\r\n        $(\"span:Contains(\'Cancel\')\").parent().after(\'<button id=\"logoutbtn\" cl" +
                            "ass=\"ui-button ui-widget ui-state-default ui-corner-all ui-button-text-only\" type" +
                            "=\"button\" role=\"button\" aria-disabled=\"false\"><span class=\"ui-button-text\">Log ou" +
                            "t</span></button>\');\r\n        $(document).on(\'click\', \'#logoutbtn\', function() {" +
                            "\r\n            window.location = \'");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("login.aspx\';\r\n        });\r\n        ");
                }
                __w.Write("\r\n        $(\"span:Contains(\'Cancel\')\").parent().hide();\r\n        \r\n    });\r\n</scrip" +
                        "t>\r\n");
                parameterContainer.Controls[19].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // Jump-to-ticket needs no script or style, so only child 20 is rendered.
            if (Request["action"] == "jumptoticket" && !IsPostBack)
            {
                parameterContainer.Controls[20].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // Ticket template picker. Templates are filtered by the chosen category (class
            // selectatemplate plus the category id) and by a text search.
            if (!IsPostBack && Request["action"] == "selecttemplate")
            {
                __w.Write(@"
<style type=""text/css"">
    #selecttemplatelist
    {
        list-style: none;
    }
    #selecttemplatelist li
    {
        padding: 5px;
        cursor: pointer;
        padding-left: 20px;
        background: url('");
                __w.Write(LS.General.PathPrefix());
                __w.Write(@"images/card-export.png') left 5px no-repeat;
        float: left;
        width: 455px;
    }
    #selecttemplatelist li:hover
    {
        background-color: var(--surface-sunken-alt);
    }
    #selecttemplatelist li.selectedtemplate:hover
    {
        background-color: #777777;
    }
    #selecttemplatelist li.selectedtemplate
    {
        color: white;
        background: url('");
                __w.Write(LS.General.PathPrefix());
                __w.Write(@"images/card-export.png') left 5px no-repeat;
        background-color: #777777;
    }
    #selecttemplatelist li > span {
        width: 385px;
        text-overflow: ellipsis;
        overflow: hidden;
        float: left;
        white-space: nowrap;
    }
    #selecttemplatelist li a {
        float: right;
    }
</style>
<script nonce=""");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                // A single click selects a template and enables OK. A double click does the same
                // and then clicks OK, so the template is applied at once.
                __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        $("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
        $('.selectatemplate' + $('#templatecategoryselect').val()).show();
        $('#templatecategoryselect').LSSlimSelect(false, 'width: 252px;');
    });

    $(document).on('click', '#selecttemplatelist li', function () {
        $('#selecttemplatelist li').removeClass('selectedtemplate');
        $(this).addClass('selectedtemplate');
        $('#templateid').val($(this).attr('data-templateid'));
        $("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
    });
    $(document).on('dblclick', '#selecttemplatelist li', function () {
        $('#selecttemplatelist li').removeClass('selectedtemplate');
        $(this).addClass('selectedtemplate');
        $('#templateid').val($(this).attr('data-templateid'));
        $("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
        $("".ui-dialog-buttonset button:first-child"").trigger('click');
    });
    $(document).off('keyup', '#templatefilter');
    $(document).on('keyup', '#templatefilter', function () {
        causeTemplateFiltering();
    });

    $(document).off('click', '#newticktemplate');
    $(document).on('click', '#newticktemplate', function (e) {
        e.preventDefault();
        StandardAppendDialog('");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/HelpdeskActions.aspx?action=addnewtemplate\', \'");
                __w.Write(Do("Add new template", TranslationEncoding.Toggle));
                // A failed save adds the error to the top append dialog's existing .verror block,
                // or creates one, and returns false so the dialog stays open. On success the
                // filter is cleared and a hidden list item is built from AddedRows[0]: column 0 is
                // the id, column 1 the name (HTML-encoded) and column 2 the category.
                __w.Write(@"', function (data) {
            data = JSON.parse(data);
            if (data.Error) {
                $('.verror').html('');
                if ($('#DialogLoaderAppend' + window.numberOfAppendDialogs).parent().find('.ui-dialog-buttonpane .verror').length > 0) $('#DialogLoaderAppend' + window.numberOfAppendDialogs).parent().find('.ui-dialog-buttonpane .verror').html($('#DialogLoaderAppend' + window.numberOfAppendDialogs).parent().find('.ui-dialog-buttonpane .verror').html() + '<span class=""rred"">' + data.Emsg + '</span>');
                else $('#DialogLoaderAppend' + window.numberOfAppendDialogs).parent().find('.ui-dialog-buttonpane').prepend('<div class=""verror"" style=""float: left;"" data-cy=""errormessage""><span class=""rred"">' + data.Emsg + '</span><br></div>');
                return false;
            } else {
                $('#templatefilter').val('');
                $('#templatefilter').trigger('keyup');

                var li = '<li style=""display: none;"" data-templateid=""' + data.AddedRows[0][0] + '"" class=""selectatemplate' + data.AddedRows[0][2] + '"">';
                var safeName = htmlEncode(data.AddedRows[0][1]);
                li += '<span title=""' + safeName + '"">' + safeName + '</span>';
                ");
                // The delete, translate and edit links are added to the new item only when
                // CanManageTemplates() is true, the same check that allows the addnewtemplate
                // dialog below.
                if (LS.CF.Helpdesk.TicketTemplateActions.CanManageTemplates())
                {
                    __w.Write("\r\n                    li += \'<a class=\"deletetemplate\" data-id=\"\' + data.AddedRow" +
                            "s[0][0] + \'\" href=\"#\"><img width=\"16\" height=\"16\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/delete16.png\"></a>\';\r\n                    li += \'<a style=\"margin-right: " +
                            "5px;\" class=\"altertextlanguages\" data-id=\"\' + data.AddedRows[0][0] + \'\" data-typ" +
                            "e=\"template\" href=\"#\"><img width=\"16\" height=\"16\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/translate.png\" alt=\"lang\"></a>\';\r\n                    li += \'<a style=\"mar" +
                            "gin-right: 5px;\" class=\"edittemplate\" data-id=\"\' + data.AddedRows[0][0] + \'\"><img" +
                            " alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("images/edit.png\" /></a>\';\r\n                ");
                }
                // The new item is appended hidden and causeTemplateFiltering decides whether it is
                // shown. Only if its category is the one selected is the list scrolled to the
                // bottom and the item clicked.
                __w.Write("\r\n                $(\'#selecttemplatelist\').append(li + \'</li>\');\r\n                \r\n  " +
                        "              causeTemplateFiltering();\r\n                if ($(\'#templatecategory" +
                        "select\').val() == data.AddedRows[0][2]) {\r\n                    $(\'#selecttemplatelis" +
                        "t\').scrollTop($(\'#selecttemplatefrm ul\')[0].scrollHeight);\r\n                    $(\'#" +
                        "selecttemplatelist li:last-child\').trigger(\'click\');\r\n                }\r\n          " +
                        "  }\r\n        });\r\n    });\r\n\r\n    $(document).off(\'change\', \'#templatecategoryselect" +
                        "\');\r\n    $(document).on(\'change\', \'#templatecategoryselect\', function () {\r\n       " +
                        " causeTemplateFiltering();\r\n        $.post(\'");
                // Changing the category refilters the list and posts the chosen category id to the
                // templatecategorytosession action of HelpdeskActions2.aspx; the reply is not
                // used.
                __w.Write(LS.General.PathPrefix());
                __w.Write(@"helpdesk/HelpdeskActions2.aspx?action=templatecategorytosession&cid=' + $(this).val());
    });

    function causeTemplateFiltering() {
        $('#selecttemplatelist li').removeClass('selectedtemplate');
        $(""#selecttemplatelist li"").hide();
        $("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
        var search = $('#templatefilter').val();
        if (search == '') $(""#selecttemplatelist li.selectatemplate"" + $('#templatecategoryselect').val()).show();
        else {
            $(""#selecttemplatelist li.selectatemplate"" + $('#templatecategoryselect').val() + "":Contains('"" + search + ""')"").show();
        }
    }

    $(document).off('click', '.altertextlanguages');
    $(document).on('click', '.altertextlanguages', function (e) {
        e.preventDefault();
        var element = $(this);
        StandardAppendDialog('");
                __w.Write(LS.General.PathPrefix());
                __w.Write("configuration/HdConfigActions.aspx?action=\' + $(this).attr(\'class\') + \'&type=" +
                        "\' + $(this).attr(\'data-type\') + \'&id=\' + $(this).attr(\'data-id\'), \'Alter language" +
                        " data\', function (data) {\r\n            var data = JSON.parse(data);\r\n            " +
                        "    if (data.Error) {\r\n                    $(\".ui-dialog-buttonpane .verror\").remo" +
                        "ve();\r\n                    $(\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: le" +
                        "ft;\' class=\'verror\' data-cy=\'errormessage\'>  <span class=\'rred\'>Error while savin" +
                        "g:<br /> \" + data.Emsg + \"</span><br></div>\");\r\n\r\n                    return false;\r" +
                        "\n                }\r\n            else {\r\n                element.prev().prev().h" +
                        "tml(data.AddedRows[0][0]);\r\n            }\r\n        });\r\n    });\r\n\r\n    $(document" +
                        ").off(\'click\', \'#selecttemplatefrm .edittemplate\');\r\n    $(document).on(\'click\', \'#" +
                        "selecttemplatefrm .edittemplate\', function (e) {\r\n        e.preventDefault();\r\n    " +
                        "    var element = $(this);\r\n        StandardAppendDialog(\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/HelpdeskActions.aspx?action=edittemplate&id=\' + element.attr(\'data-id\'), " +
                        "\'");
                __w.Write(Do("Edit template", TranslationEncoding.Toggle));
                __w.Write(@"', function (data) {
            data = JSON.parse(data);
            if(data.Error){
                $('.verror').html('');
                if ($('#DialogLoaderAppend' + window.numberOfAppendDialogs).parent().find('.ui-dialog-buttonpane .verror').length > 0) $('#DialogLoaderAppend' + window.numberOfAppendDialogs).parent().find('.ui-dialog-buttonpane .verror').html($('#DialogLoaderAppend' + window.numberOfAppendDialogs).parent().find('.ui-dialog-buttonpane .verror').html() + '<span class=""rred"">' + data.Emsg + '</span>');
                else $('#DialogLoaderAppend' + window.numberOfAppendDialogs).parent().find('.ui-dialog-buttonpane').prepend('<div class=""verror"" style=""float: left;"" data-cy=""errormessage""><span class=""rred"">' + data.Emsg + '</span><br></div>');
                return false;
            }else {
                ");
                if (LS.User.Current().Lang == LS.Enums.Language.Dutch)
                {
                    __w.Write(@"element.prev().prev().prev().html(data.AddedRows[0][0]);");
                }
                __w.Write(@"
            }
        });
    });
    
    $(document).off('click', '#selecttemplatefrm .deletetemplate');
    $(document).on('click', '#selecttemplatefrm .deletetemplate', function (e) {
        e.preventDefault();
        var element = $(this);
        CustomConfirmdialog('");
                // Deleting asks for confirmation, then posts deltemplate with the template id. On
                // success the item is removed and OK is disabled, because the removed item may
                // have been the selection.
                __w.Write(Do("Are you sure you want to delete this template", TranslationEncoding.Toggle));
                __w.Write("?\', function (cont) {\r\n            if (cont) {\r\n                $.post(\'");
                __w.Write(LS.General.PathPrefix());
                __w.Write("helpdesk/HelpdeskActions.aspx?action=deltemplate&tempid=\' + element.attr(\'data-id\')," +
                        " function (data) {\r\n                    data = JSON.parse(data);\r\n              " +
                        "      if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', " +
                        "\'error\');\r\n                    }\r\n                    else {\r\n                  " +
                        "      element.parent().remove();\r\n                        $(\".ui-dialog-buttonset b" +
                        "utton:first-child\").addClass(\"ui-state-disabled\");\r\n                        $(\".ui" +
                        "-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n                   " +
                        " }\r\n                });\r\n            }\r\n            else return false;\r\n        }" +
                        ");\r\n        \r\n    });\r\n</script>\r\n");
                parameterContainer.Controls[21].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // Footer editor dialog. The editor's CSS and scripts are loaded here because this
            // dialog creates its own editor on 'footertext'.
            if (!IsPostBack && Request["action"] == "changefooter")
            {
                __w.Write("\r\n<link rel=\"stylesheet\" type=\"text/css\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("cleditor/jquery.cleditor.css\" />\r\n<script type=\"text/javascript\" src=\"");
                __w.Write(LS.General.PathPrefix());
                // The web version string is HTML-encoded into the script URL's query string, so
                // the URL changes whenever that version changes.
                __w.Write("cleditor/jquery.cleditor.min.js.aspx?");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                __w.Write("\"></script>\r\n<script src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("js/DragUpload.js\" type=\"text/javascript\"></script>\r\n<style type=\"text/css\">\r\n    .c" +
                        "leditorPopup\r\n    {\r\n        z-index: 101;\r\n    }\r\n</style>\r\n<script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        createCLeditor('footertext', null, null, 890, 350);
        $('#dropzonefootertext').css('z-index', '1');
    });
</script>
");
                parameterContainer.Controls[22].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }

            // Read-only "my configuration" view. The first dialog button is removed and the
            // remaining one is relabelled Ok. No child control is used; the whole table is built
            // from the rows queried below.
            if (!IsPostBack && Request["action"] == "userconfig")
            {
                __w.Write("\r\n<script nonce=\"");
                __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        $('#DialogLoader').parent().find('.ui-dialog-buttonpane div button:first-child').remove();
        $('#DialogLoader').parent().find('.ui-dialog-buttonpane div button span').html('");
                __w.Write(Do("Ok", TranslationEncoding.Toggle));
                __w.Write(@"');
    });
      
</script>
<style type=""text/css"">
    #userconfigtbl dl dt
    {
        font-weight: bold;
        font-size: 14px;
    }
    #userconfigtbl dl dd
    {
        margin-bottom: 7px;
        margin-left: 10px;
    }
    #userconfigtbl table tr td:first-child
    {
        font-weight: bold;
        width: 135px;
    }
    #permissionsul, #webrolesul
    {
        list-style: none;
        padding: 0px;
    }
    #permissionsul li, #webrolesul li
    {
        margin-top: 5px;
        white-space: nowrap;
    }
</style>
    ");
                // One row per user: the user joined to its agent, agent settings and AD user rows
                // by LEFT OUTER JOIN, so a user who is not an agent still returns a row, with NULL
                // agent columns. isaduser is 1 only when a matching AD user has a non-empty
                // domain. Rows[0] requires the current UserId to exist in htblusers.
                DataRow userInfo = DB.ExecuteDataset(@"SELECT htblagents.active, htblusers.email, htblusers.img, htblusers.name, htblusers.department, htblagentconfig.emailonassigned, 
                        htblagentconfig.emailonagentupdate, htblagentconfig.emailonclientupdate, htblagentconfig.emailonstatechange, htblusers.email, htblusers.img, htblusers.upn, 
                        htblusers.username, tblADusers.Displayname, htblusers.userdomain, htblusers.metrocolor, htblusers.description, htblusers.address, htblusers.telephone, 
                        htblusers.mobile, htblusers.fax, htblusers.company, tblADusers.OU, htblusers.info, htblusers.department, htblusers.info, CASE WHEN tblADusers.Userdomain <> '' AND tblADusers.Userdomain IS NOT NULL THEN 1 ELSE 0 END AS isaduser
                        FROM htblusers LEFT OUTER JOIN htblagents ON htblusers.userid = htblagents.userid LEFT OUTER JOIN
                        htblagentconfig ON htblagentconfig.agentid = htblagents.agentid LEFT OUTER JOIN
                        tblADusers ON htblusers.userdomain = tblADusers.Userdomain AND htblusers.username = tblADusers.Username
                        WHERE htblusers.userid = @userId", DB.NewDBParameter("@userId", LS.User.Current().UserId)).Rows[0];
                // The clause ORs one permission test per web role. For example, WebRoles holding 1
                // and 7 give " tsyspermissions.permissionid = 1 OR tsyspermissions.permissionid =
                // 7". It is only used for users with mapped Windows groups.
                string clause = "";
                foreach (LS.Enums.Permission p in LS.User.Current().WebRoles)
                {
                    if (clause != "")
                    {
                        clause += " OR";
                    }
                    // Each value is the permission enum cast to int, so the SQL text only ever
                    // holds integers, not user text.
                    clause += " tsyspermissions.permissionid = " + (int)p;
                }
                DataTable rd;

                // The built-in account, domain ".." and name "Unauthenticated", is shown every row
                // of tsyspermissions.
                if (LS.User.Current().UserDomain == ".." && LS.User.Current().UserName == "Unauthenticated")
                {
                    rd = DB.ExecuteDataset("SELECT * FROM tsyspermissions");
                }
                else
                {
                    // Without mapped Windows groups, permissions come from the user's role via the
                    // role-permission join, bound to @userId. With mapped groups, they come from
                    // the OR clause built from WebRoles.
                    rd = DB.ExecuteDataset(@"SELECT tsyspermissions.* FROM tsyspermissions " + (LS.User.Current().MappedWindowsGroups.Count == 0 ? @"JOIN tsysrolepermissions ON tsysrolepermissions.permissionid = tsyspermissions.permissionid
                                                JOIN tsysroles ON tsysroles.roleid = tsysrolepermissions.roleid
                                                JOIN htblusers ON htblusers.roleid = tsysroles.roleid
                                                WHERE htblusers.userid = @userId" : " WHERE " + clause),
                           DB.NewDBParameter("@userId", LS.User.Current().UserId));
                }

                // The role row is only needed to print a role name, so it is not queried for the
                // built-in account or for mapped-group users; an empty DataTable stands in for it.
                DataTable webRole = (LS.User.Current().UserDomain == ".." && LS.User.Current().UserName == "Unauthenticated") || LS.User.Current().MappedWindowsGroups.Count > 0 ? new DataTable() : DB.ExecuteDataset(@"SELECT tsysroles.* FROM tsysroles
                                                JOIN htblusers ON htblusers.roleid = tsysroles.roleid
                                                WHERE htblusers.userid = @userId", DB.NewDBParameter("@userId", LS.User.Current().UserId));

                __w.Write("\r\n<table id=\"userconfigtbl\" class=\"testing\">\r\n    <tr>\r\n        <td valign=\"top" +
                        "\" style=\"padding-right: 15px;\">\r\n            <dl>\r\n                ");
                // The permissions list is shown if the user has a role row, is the built-in
                // account or has mapped groups. Otherwise only "No role assigned" is written.
                if (webRole.Rows.Count != 0 || (LS.User.Current().UserDomain == ".." && LS.User.Current().UserName == "Unauthenticated") || LS.User.Current().MappedWindowsGroups.Count > 0)
                {
                    __w.Write("\r\n                <dt>\r\n                    ");
                    if (LS.User.Current().UserDomain == ".." && LS.User.Current().UserName == "Unauthenticated")
                    {
                        __w.Write(Do("Permissions ", TranslationEncoding.Toggle));
                        __w.Write(": (");
                        __w.Write(Do("Built-in admin has all permissions", TranslationEncoding.Toggle));
                        __w.Write(")\r\n                    ");
                    }
                    else if (LS.User.Current().MappedWindowsGroups.Count == 0)
                    {
                        __w.Write(Do("Permissions ", TranslationEncoding.Toggle));
                        __w.Write(": (");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(webRole.Rows[0]["name"]));
                        __w.Write(")\r\n                    ");
                    }
                    else
                    {
                        __w.Write(Do("Permissions ", TranslationEncoding.Toggle));
                        __w.Write(": (");
                        __w.Write(Do("Mapped Windows groups", TranslationEncoding.Toggle));
                        __w.Write(")  \r\n                    ");
                    }
                    __w.Write("\r\n                </dt>\r\n                <dd>\r\n                    <ul id=\"pe" +
                            "rmissionsul\">\r\n                        ");
                    if (rd.Rows.Count > 0)
                    {
                        // An extra double column "order" sets the display order. Most permissions
                        // sort by their own id; the ids in the switch get fractional slots
                        // instead. For example, 44, 54, 53 and 14 become 14, 14.3, 14.5 and 14.7,
                        // so they appear in that order. 18 is moved to 47, after the ids in the
                        // 40s.
                        rd.Columns.Add("order", typeof(double));
                        foreach (DataRow dr in rd.Rows)
                        {
                            switch ((int)dr["PermissionID"])
                            {
                                case 44:
                                    dr["order"] = (double)14;
                                    break;
                                case 54:
                                    dr["order"] = (double)14.3;
                                    break;
                                case 53:
                                    dr["order"] = (double)14.5;
                                    break;
                                case 14:
                                    dr["order"] = (double)14.7;
                                    break;
                                case 43:
                                    dr["order"] = (double)15.5;
                                    break;
                                case 5:
                                    dr["order"] = (double)17.3;
                                    break;
                                case 6:
                                    dr["order"] = (double)17.5;
                                    break;
                                case 18:
                                    dr["order"] = (double)47;
                                    break;
                                case 47:
                                    dr["order"] = (double)17.6;
                                    break;
                                case 48:
                                    dr["order"] = (double)46.5;
                                    break;
                                case 49:
                                    dr["order"] = (double)28.5;
                                    break;
                                case 20:
                                    dr["order"] = (double)37.5;
                                    break;
                                case 55:
                                    dr["order"] = (double)17.5;
                                    break;
                                case 56:
                                    dr["order"] = (double)17.7;
                                    break;
                                case 57:
                                    dr["order"] = (double)17.55;
                                    break;
                                case 58:
                                    dr["order"] = (double)17.8;
                                    break;
                                case 59:
                                    dr["order"] = (double)17.85;
                                    break;
                                default:
                                    // The default stores the id itself as the order, so
                                    // permissions not listed keep their numeric position among the
                                    // placed ones.
                                    dr["order"] = (int)dr["PermissionID"];
                                    break;
                            }
                        }
                        DataView view = rd.DefaultView;
                        view.Sort = "order ASC";
                        // Sorting by order and then ToTable(true) copies the view with distinct
                        // rows, so duplicate rows from the role joins show up only once.
                        rd = view.ToTable(true);
                        // Each of the two heading flags is set at its first crossing, so each
                        // group heading is written at most once.
                        bool written1 = false; bool written2 = false;
                        foreach (DataRow dr in rd.Rows)
                        {
                            // Permission 58 is hidden unless both the Laps and the ViewLaps
                            // feature toggles are on, and permission 59 is hidden unless the
                            // risk-insights dashboard toggle is on.
                            if ((!Miletra.FeatureToggles.FeatureTogglesProvider.IsLapsEnabled || !Miletra.FeatureToggles.FeatureTogglesProvider.IsViewLapsEnabled) && (int)dr["PermissionID"] == 58)
                            {
                                continue;
                            }
                            if (!Miletra.FeatureToggles.FeatureTogglesProvider.IsRiskInsightsDashboardEnabled && (int)dr["PermissionID"] == 59)
                            {
                                continue;
                            }
                            if ((int)dr["PermissionID"] == 1)
                            {
                                __w.Write("<li style=\"color: #6b6b6b; margin-bottom: 5px; margin-top: 15px;\">");
                                __w.Write(Do("General", TranslationEncoding.Toggle));
                                __w.Write("</li>");
                            }
                            // Headings are placed by sort value. The first row with order above 18
                            // gets "Helpdesk permissions", and the first above 46.7 gets "Helpdesk
                            // Agent Access". For example, orders 17.85, 20, 46.5, 47 put the first
                            // heading before 20 and the second before 47. Permission 1 always gets
                            // the "General" heading.
                            if (!written1 && (double)dr["order"] > 18d)
                            {
                                __w.Write("<li style=\"color: #6b6b6b; margin-bottom: 5px; margin-top: 15px;\">");
                                __w.Write(Do("Helpdesk permissions", TranslationEncoding.Toggle));
                                __w.Write(" (");
                                __w.Write(Do("agents only", TranslationEncoding.Toggle));
                                __w.Write(")</li>");
                                written1 = true;
                            }
                            if (!written2 && (double)dr["order"] > 46.7)
                            {
                                __w.Write("<li style=\"color: #6b6b6b; margin-bottom: 5px; margin-top: 15px;\">");
                                __w.Write(Do("Helpdesk Agent Access", TranslationEncoding.Toggle));
                                __w.Write("</li>");
                                written2 = true;
                            }

                            __w.Write("\r\n                                <li ");
                            // Ids in the first list are indented 20px and 6, 14 and 54 are
                            // indented 40px, so they appear nested under the entries sorted just
                            // before them. All other ids stay flush left.
                            if (new int[] { 2, 3, 4, 5, 7, 8, 9, 10, 11, 12, 13, 15, 16, 17, 20, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 53, 55, 56, 57, 58, 59 }.Contains((int)dr["PermissionID"]))
                            {
                                __w.Write("style=\"margin-left: 20px;\"");
                            }
                            else if (new int[] { 6, 14, 54 }.Contains((int)dr["PermissionID"]))
                            {
                                __w.Write("style=\"margin-left: 40px;\"");
                            }
                            __w.Write(@">
                                    <img width=""16"" height=""16"" align=""absbottom"" src=""");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/");
                            __w.Write(dr["icon"]);
                            __w.Write("\" alt=\"\"/>&nbsp;\r\n                                    ");
                            // Only permission 58 gets a title tooltip with the full name; every
                            // name still goes through Do with Toggle.
                            if ((int)dr["PermissionID"] == 58)
                            {
                                __w.Write("\r\n                                        <span title=\"Local Administrator Pas" +
                                        "sword Solution\">");
                                __w.Write(Do(dr["name"].ToString(), TranslationEncoding.Toggle));
                                __w.Write("</span>\r\n                                    ");
                            }
                            else
                            {
                                __w.Write(Do(dr["name"].ToString(), TranslationEncoding.Toggle));
                                __w.Write("\r\n                                    ");
                            }
                            __w.Write("\r\n                                </li>\r\n                            ");
                        }
                    }
                    else
                    {
                        __w.Write("\r\n                            <li>None</li>\r\n                        ");
                    }
                    __w.Write("\r\n                    </ul>\r\n                </dd>\r\n                ");
                }
                else
                {
                    __w.Write("\r\n                    <dt style=\"margin-bottom: 5px;\">");
                    __w.Write(Do("No role assigned", TranslationEncoding.Toggle));
                    __w.Write("</dt>\r\n                ");
                }
                __w.Write("                                                               \r\n            </" +
                        "dl>\r\n        </td>\r\n        <td valign=\"top\" style=\"border-left: 1px solid #ccccc" +
                        "c; padding-left: 15px;\">\r\n        <dl>\r\n                <dt>\r\n                    ");
                __w.Write(Do("User info", TranslationEncoding.Toggle));
                __w.Write(@":</dt>
                <dd>
                    <table>
                        <tr>
                            <td>
                                ");
                __w.Write(Do("Name", TranslationEncoding.Toggle));
                __w.Write(@":
                            </td>
                            <td>
                                ");
                __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["name"]));
                __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                " +
                        "        ");
                // The account row appears only when both username and userdomain are non-empty.
                // Its label is chosen from the isaduser flag computed in the query.
                if (userInfo["username"].ToString() != "" && userInfo["userdomain"].ToString() != "")
                {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                  " +
                            "              ");
                    __w.Write(userInfo["isaduser"].ToString() == "1" ? Do("AD user", TranslationEncoding.Toggle) : Do("Workgroup user", TranslationEncoding.Toggle));
                    __w.Write(@":
                            </td>
                            <td>
                                ");
                    // With ADManagement, and when the shown user is not the built-in account, the
                    // account becomes a popup link to user.aspx. Its query values are URL-encoded
                    // and then HTML-encoded, since they sit inside an href attribute.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.ADManagement) && !(userInfo["userdomain"].ToString() == ".." && userInfo["username"].ToString() == "Unauthenticated"))
                    {
                        __w.Write("<a\r\n                                    class=\"popup\" rel=\"u||");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["userdomain"]));
                        __w.Write("||");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["username"]));
                        __w.Write("\" href=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("user.aspx?username=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(userInfo["username"].ToString())));
                        __w.Write("&userdomain=");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(userInfo["userdomain"].ToString())));
                        __w.Write("\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["Displayname"]));
                        __w.Write(" (");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["userdomain"]));
                        __w.Write("\\");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["username"]));
                        __w.Write(")</a>");
                    }
                    else
                    {
                        __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["Displayname"]));
                        __w.Write(" (");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["userdomain"]));
                        __w.Write("\\");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["username"]));
                        __w.Write(")");
                    }
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                " +
                            "        ");
                }
                // Each profile field gets a row only when its text is non-empty. A NULL column
                // turns into "" through ToString, so NULLs are skipped the same way.
                if (userInfo["email"].ToString() != "")
                {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                  " +
                            "              ");
                    __w.Write(Do("E-mail", TranslationEncoding.Toggle));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n           " +
                            "                     ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["email"]));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                " +
                            "        ");
                }
                if (userInfo["description"].ToString() != "")
                {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                  " +
                            "              ");
                    __w.Write(Do("Description", TranslationEncoding.Toggle));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n           " +
                            "                     ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["description"]));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                " +
                            "        ");
                }
                if (userInfo["address"].ToString() != "")
                {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                  " +
                            "              ");
                    __w.Write(Do("Address", TranslationEncoding.Toggle));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n           " +
                            "                     ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["address"]));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                " +
                            "        ");
                }
                if (userInfo["telephone"].ToString() != "")
                {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                  " +
                            "              ");
                    __w.Write(Do("Telephone", TranslationEncoding.Toggle));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n           " +
                            "                     ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["telephone"]));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                " +
                            "        ");
                }
                if (userInfo["mobile"].ToString() != "")
                {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                  " +
                            "              ");
                    __w.Write(Do("Mobile", TranslationEncoding.Toggle));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n           " +
                            "                     ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["mobile"]));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                " +
                            "        ");
                }
                if (userInfo["fax"].ToString() != "")
                {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                  " +
                            "              ");
                    __w.Write(Do("Fax", TranslationEncoding.Toggle));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n           " +
                            "                     ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["fax"]));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                " +
                            "        ");
                }
                if (userInfo["company"].ToString() != "")
                {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                  " +
                            "              ");
                    __w.Write(Do("Company", TranslationEncoding.Toggle));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n           " +
                            "                     ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["company"]));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                " +
                            "        ");
                }
                if (userInfo["department"].ToString() != "")
                {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                  " +
                            "              ");
                    __w.Write(Do("Department", TranslationEncoding.Toggle));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n           " +
                            "                     ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["department"]));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                " +
                            "        ");
                }
                if (userInfo["info"].ToString() != "")
                {
                    __w.Write("\r\n                        <tr>\r\n                            <td>\r\n                  " +
                            "              ");
                    __w.Write(Do("Info", TranslationEncoding.Toggle));
                    __w.Write(":\r\n                            </td>\r\n                            <td>\r\n           " +
                            "                     ");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(userInfo["info"]));
                    __w.Write("\r\n                            </td>\r\n                        </tr>\r\n                " +
                            "        ");
                }
                __w.Write("\r\n                    </table>\r\n                </dd>\r\n                ");
                // Mapped Windows groups are listed one per line, each cut off with an ellipsis at
                // 325px, with the full name in the title.
                if (LS.User.Current().MappedWindowsGroups.Count > 0)
                {
                    __w.Write("\r\n                    <dt>\r\n                        ");
                    __w.Write(Do("Mapped Windows groups", TranslationEncoding.Toggle));
                    __w.Write("\r\n                    </dt>\r\n                    <dd>\r\n                        <" +
                            "ul style=\"list-style: none; padding: 0px;margin-top: 5px;\">\r\n                    " +
                            "        ");
                    foreach (string grp in LS.User.Current().MappedWindowsGroups)
                    {
                        __w.Write("\r\n                                <li title=\"");
                        __w.Write(grp);
                        __w.Write("\" style=\"width: 325px; white-space: nowrap; overflow: hidden; text-overflow: ell" +
                                "ipsis; word-wrap: break-word; word-break: break-all;\">");
                        __w.Write(grp);
                        __w.Write("</li>\r\n                            ");
                    }
                    __w.Write("\r\n                        </ul>\r\n                    </dd>\r\n                ");
                }
                // The agent section appears only for agents. It shows the active flag, teams,
                // auto-assign settings and the ticket types that use this agent by default.
                if (LS.User.Current().IsAgent())
                {
                    // Global helpdesk settings come from the first row of the DataTable kept in
                    // Application["hdsetup"]. They give the autoassign, assigntocreator,
                    // assigntoeditor and assigntype values shown below.
                    DataRow hdSetup = ((DataTable)this.Application["hdsetup"]).Rows[0];
                    DataTable rd3;
                    __w.Write("\r\n                    <dt>\r\n                        ");
                    __w.Write(Do("Agent info", TranslationEncoding.Toggle));
                    __w.Write(@":</dt>
                    <dd>
                        <table>
                            <tr>
                                <td>
                                    ");
                    __w.Write(Do("Active", TranslationEncoding.Toggle));
                    __w.Write(@":
                                </td>
                                <td>
                                    ");
                    // For an agent, the LEFT JOIN to htblagents filled active, so the value can be
                    // cast to bool. A green image means active; the other image means inactive.
                    if ((bool)userInfo["active"])
                    {
                        __w.Write("<img alt=\"yes\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/online.png\"\r\n                                        width=\"16\" height=\"1" +
                                "6\">");
                    }
                    else
                    {
                        __w.Write("<img alt=\"no\" src=\"");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/bugsmall.png\" width=\"16\" height=\"16\"/>");
                    }
                    __w.Write("\r\n                                </td>\r\n                            </tr>\r\n       " +
                            "                 </table>\r\n                    </dd>\r\n                    <dt" +
                            ">\r\n                        ");
                    __w.Write(Do("Agent teams", TranslationEncoding.Toggle));
                    __w.Write(@":</dt>
                    <dd>
                        <table style=""padding: 0px;"">
                            ");
                    // Teams are grouped so each team appears once, with the highest webroleid the
                    // agent has in it (WRI). A WRI of "2" puts a crown image before the name. Team
                    // colour and name are HTML-encoded.
                    foreach (DataRow dr in DB.ExecuteDataset(@"SELECT htblagentteam.teamid, MAX(htblagentteam.webroleid) AS WRI, htblteams.color, htblteams.teamname
                                                        FROM htblagentteam INNER JOIN htblteams ON htblagentteam.teamid = htblteams.teamid
                                                        WHERE (htblagentteam.agentid = @agentId) GROUP BY htblagentteam.teamid, htblteams.teamname, htblteams.color, htblagentteam.agentid", DB.NewDBParameter("@agentId", LS.User.Current().AgentId)).Rows)
                    {
                        __w.Write("\r\n                            <tr>\r\n                                <td style=\"wid" +
                                "th: 20px;\">\r\n                                    ");
                        if (dr["WRI"].ToString() == "2")
                        {
                            __w.Write("<img style=\"float: left;\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/crown.png\"\r\n                                        alt=\"\" align=\"absbot" +
                                    "tom\" width=\"16\" height=\"16\" />&nbsp;");
                        }
                        __w.Write("\r\n                                </td>\r\n                                <td>\r\n   " +
                                "                                 <span style=\"color: ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dr["color"]));
                        __w.Write(";\">\r\n                                        ");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(dr["teamname"]));
                        __w.Write("</span>\r\n                                </td>\r\n                            </tr>\r\n " +
                                "                           ");
                    }
                    __w.Write("\r\n                        </table>\r\n                    </dd>\r\n                " +
                            "    <dt>\r\n                        ");
                    __w.Write(Do("Auto-assign configuration", TranslationEncoding.Toggle));
                    __w.Write(":</dt>\r\n                    <dd>\r\n                        ");
                    // Any row in htblassignexclusions with type 1 for this agent replaces the
                    // whole auto-assign table with a single "Excluded" line.
                    if (DB.ExecuteDataset("SELECT * FROM htblassignexclusions WHERE type = 1 AND typeid = @agentId", DB.NewDBParameter("@agentId", LS.User.Current().AgentId)).Rows.Count > 0)
                    {
                        __w.Write("\r\n                            <span style=\"margin-left: 3px;\">");
                        __w.Write(Do("Excluded from auto-assignment", TranslationEncoding.Toggle));
                        __w.Write("</span>\r\n                        ");
                    }
                    else
                    {
                        __w.Write(@"
                            <table>
                                <tr>
                                    <td>
                                        ");
                        __w.Write(Do("Auto-assign enabled", TranslationEncoding.Toggle));
                        __w.Write(":\r\n                                    </td>\r\n                                    <" +
                                "td>\r\n                                        ");
                        if ((bool)hdSetup["autoassign"])
                        {
                            __w.Write("<img alt=\"yes\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/online.png\"\r\n                                            width=\"16\" height" +
                                    "=\"16\" />");
                        }
                        else
                        {
                            __w.Write("<img alt=\"no\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/bugsmall.png\" width=\"16\" height=\"16\" />");
                        }
                        __w.Write(@"
                                    </td>
                                </tr>
                                <tr>
                                    <td>
                                        ");
                        __w.Write(Do("Assign to owner", TranslationEncoding.Toggle));
                        __w.Write(@":
                                    </td>
                                    <td>
                                        ");
                        if ((bool)hdSetup["assigntocreator"])
                        {
                            __w.Write("<img alt=\"yes\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/online.png\"\r\n                                            width=\"16\" height" +
                                    "=\"16\" />");
                        }
                        else
                        {
                            __w.Write("<img alt=\"no\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/bugsmall.png\"/>");
                        }
                        __w.Write(@"
                                    </td>
                                </tr>
                                <tr>
                                    <td>
                                        ");
                        __w.Write(Do("Assign to editor", TranslationEncoding.Toggle));
                        __w.Write(@":
                                    </td>
                                    <td>
                                        ");
                        if ((bool)hdSetup["assigntoeditor"])
                        {
                            __w.Write("<img alt=\"yes\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/online.png\"\r\n                                            width=\"16\" height" +
                                    "=\"16\" />");
                        }
                        else
                        {
                            __w.Write("<img alt=\"no\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("images/bugsmall.png\" width=\"16\" height=\"16\" />");
                        }
                        __w.Write(@"
                                    </td>
                                </tr>
                                <tr>
                                    <td>
                                        ");
                        __w.Write(Do("Assign type", TranslationEncoding.Toggle));
                        __w.Write(@":
                                    </td>
                                    <td>
                                        ");
                        // assigntype values 1 to 4 each print a label. Any other value leaves the
                        // cell empty.
                        switch (hdSetup["assigntype"].ToString())
                        {
                            case "1":
                                __w.Write(Do("Manual", TranslationEncoding.Toggle));
                                __w.Write("\r\n                                        ");
                                break;
                            case "2":
                                __w.Write(Do("Default agent", TranslationEncoding.Toggle));
                                __w.Write("\r\n                                        ");
                                break;
                            case "3":
                                __w.Write(Do("Round robin", TranslationEncoding.Toggle));
                                __w.Write("\r\n                                        ");
                                break;
                            case "4":
                                __w.Write(Do("Load balancing", TranslationEncoding.Toggle));
                                __w.Write("\r\n                                        ");
                                break;
                        }
                        __w.Write(@"
                                    </td>
                                </tr>
                            </table>
                        ");
                    }
                    __w.Write("\r\n                    </dd>\r\n                    ");
                    // Ticket types whose default agent is this agent are listed with their icon
                    // and name; the section is left out when there are none.
                    rd3 = DB.ExecuteDataset("SELECT tickettypeid, typename, icon, agentid FROM htbltickettypes WHERE (agentid = @agentId)", DB.NewDBParameter("@agentId", LS.User.Current().AgentId));
                    if (rd3.Rows.Count > 0)
                    {
                        __w.Write("\r\n                        <dt>\r\n                            ");
                        __w.Write(Do("Default agent for types", TranslationEncoding.Toggle));
                        __w.Write(":</dt>\r\n                        <dd>\r\n                            <table>\r\n      " +
                                "                          ");
                        foreach (DataRow dr in rd3.Rows)
                        {
                            __w.Write("\r\n                                <tr>\r\n                                    <td s" +
                                    "tyle=\"width: 20px;\">\r\n                                        <img style=\"float" +
                                    ": left;\" src=\"");
                            __w.Write(LS.General.PathPrefix());
                            __w.Write("helpdesk/icons/");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["icon"]));
                            __w.Write("\"\r\n                                            alt=\"\" align=\"absbottom\" wi" +
                                    "dth=\"16\" height=\"16\" />\r\n                                    </td>\r\n             " +
                                    "                       <td>\r\n                                        ");
                            __w.Write(System.Web.HttpUtility.HtmlEncode(dr["typename"]));
                            __w.Write(@"
                                    </td>
                                </tr>
                                ");
                        }
                        __w.Write("\r\n                            </table>\r\n                        </dd>\r\n            " +
                                "        ");
                    }
                }
                __w.Write("\r\n            </dl>\r\n        </td>\r\n    </tr>\r\n</table>\r\n");
                return;
            }

            // This block covers postbacks and every action except importAlert. A first load of
            // importAlert therefore writes nothing here.
            if (IsPostBack || Request["action"] != "importAlert")
            {
                // Three actions share the subscription dialog. Only the first load renders it; a
                // postback for them falls through to the checks below.
                if (Request["action"] == "addsubscription" || Request["action"] == "addmultiplesubscription" || Request["action"] == "selectsubscribers")
                {
                    if (!IsPostBack)
                    {
                        __w.Write(@"
<style type=""text/css"">
    #selectagent, #selectagent2
    {
        width: 100%;
        float: left;
        height: 420px;
        margin: 0;
        padding: 0;
        overflow-x: hidden;
        overflow-y: auto;
        min-width: 450px;
    }
    #selectagent dt, #selectagent2 dt
    {
        margin: 5px 0px 5px 0px;
        font-weight: bold;
        cursor: pointer;
    }
    
    #selectagent dd, #selectagent2 dd
    {
        margin: 1px 3px 0px 3px;
        cursor: pointer;
        padding-top: 3px;
        padding-bottom: 3px;
        background-color: var(--surface-hover);
    }
    #selectagent dd.selectedagent, #selectagent2 dd.selectedagent
    {
        background-color: #3399FF;
        color: #ffffff;
    }
    #usersearch, #usersearch2
    {
        float: left;
        max-height: 160px;
        width: 100%;
        border-bottom: 1px solid #a5a5a5;
    }
    #usertxt, #usertxt2
    {
        float: left;
        max-height: 160px;
        width: 98%;
        margin: 5px;
    }
    
    #frmAddSubscription .menubar a 
    {
        text-decoration: none;
    }
    
    #frmAddSubscription .menubar
    {
        position: static !important;
    }

    .selectedtab, .unselectedtab {
        margin-bottom: -1px;
    }
</style>
<script nonce=""");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                        // Clicking a row toggles its selectedagent class and checkbox.
                        // setMultipleSubscribers joins the data-aid values of selected rows into
                        // #agentid, e.g. "3,7", and enables OK only when that is non-empty.
                        // Refiltering unticks every row of that list first, so hidden rows are
                        // never sent. Switching tabs clears both lists and then recomputes from
                        // whichever list's tab is active, which leaves OK disabled.
                        __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        $('#frmAddSubscription').parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $('#frmAddSubscription').parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    });

    jQuery.expr[':'].Contains = function (a, i, m) {
        return (a.textContent || a.innerText || """").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
    };

    $(document).off('click', '#selectagent dd');
    $(document).on('click', '#selectagent dd', function () {
        if ($(this).hasClass('selectedagent')) {
            $(this).removeClass('selectedagent');
            $(this).find('input').prop('checked', false);
        }
        else {
            $(this).addClass('selectedagent');
            $(this).find('input').prop('checked', true);
        }
        setMultipleSubscribers();
    });

    $(document).off('keyup', '#usertxt');
    $(document).on('keyup', '#usertxt', function () {
        clearTimeout(window.timeout);
        window.timeout = setTimeout(function () { refillAgentlist(); }, 500);
    });

    function refillAgentlist() {
        var search = $('#usertxt').val();
        $('#selectagent dd').removeClass('selectedagent');
        $('#selectagent dd input').prop('checked', false);
        if (search == '') $(""#selectagent dd"").show();
        else {
            $(""#selectagent dd"").hide();
            $(""#selectagent dd:Contains('"" + search + ""')"").show();
        }
        setMultipleSubscribers();
    }

    function setMultipleSubscribers() {
        var subscr = '';
        $('#selectagent .selectedagent').each(function () {
            if (subscr != '') subscr += ',';
            subscr += $(this).data('aid');
        });
        $('#agentid').val(subscr);
        if (subscr == '') {
            $('#frmAddSubscription').parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
            $('#frmAddSubscription').parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
        }
        else {
            $('#frmAddSubscription').parent().parent().find("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
            $('#frmAddSubscription').parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
        }
    }

    $(document).off('click', '#selectagent2 dd');
    $(document).on('click', '#selectagent2 dd', function () {
        if ($(this).hasClass('selectedagent')) {
            $(this).removeClass('selectedagent');
            $(this).find('input').prop('checked', false);
        }
        else {
            $(this).addClass('selectedagent');
            $(this).find('input').prop('checked', true);
        }
        setMultipleSubscribers2();
    });

    $(document).off('keyup', '#usertxt2');
    $(document).on('keyup', '#usertxt2', function () {
        clearTimeout(window.timeout);
        window.timeout = setTimeout(function () { refillAgentlist2(); }, 500);
    });

    function refillAgentlist2() {
        var search = $('#usertxt2').val();
        $('#selectagent2 dd').removeClass('selectedagent');
        $('#selectagent2 dd input').prop('checked', false);
        if (search == '') $(""#selectagent2 dd"").show();
        else {
            $(""#selectagent2 dd"").hide();
            $(""#selectagent2 dd:Contains('"" + search + ""')"").show();
        }
        setMultipleSubscribers2();
    }

    function setMultipleSubscribers2() {
        var subscr = '';
        $('#selectagent2 .selectedagent').each(function () {
            if (subscr != '') subscr += ',';
            subscr += $(this).data('aid');
        });
        $('#agentid').val(subscr);
        if (subscr == '') {
            $('#frmAddSubscription').parent().parent().find("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
            $('#frmAddSubscription').parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
        }
        else {
            $('#frmAddSubscription').parent().parent().find("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
            $('#frmAddSubscription').parent().parent().find("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
        }
    }

    $(document).off('click', '#frmAddSubscription .selectedtab');
    $(document).on('click', '#frmAddSubscription .selectedtab', function (e) {
        e.preventDefault();
    });

    $(document).off('click', '#frmAddSubscription .unselectedtab');
    $(document).on('click', '#frmAddSubscription .unselectedtab', function (e) {
        e.preventDefault();

        $('#frmAddSubscription .selectedtab div:first-child img').css('border-bottom', '1px solid #cccccc').attr('src', '");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write(@"images/tabl.png');
        $('#frmAddSubscription .selectedtab div:nth-child(2)').css({ 'background-image': 'url(");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write(@"images/tabback.png)', 'border-bottom': '1px solid #cccccc' });
        $('#frmAddSubscription .selectedtab div:nth-child(3) img').css('border-bottom', '1px solid #cccccc').attr('src', '");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write(@"images/tabr.png');
        $('#frmAddSubscription .selectedtab').attr('class', 'unselectedtab');

        $(this).find('div:first-child img').css('border-bottom', '1px solid #ffffff').attr('src', '");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write(@"images/tablw.png');
        $(this).find('div:nth-child(2)').css({ 'background-image': 'url(");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write(@"images/tabbackw.png)', 'border-bottom': '1px solid #ffffff' });
        $(this).find('div:nth-child(3) img').css('border-bottom', '1px solid #ffffff').attr('src', '");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write(@"images/tabrw.png');
        $(this).attr('class', 'selectedtab');

        if ($(this).attr('id') == 'teamagents') {
            $('#agentslist2').hide();
            $('#agentslist1').show();
        } else {
            $('#agentslist1').hide();
            $('#agentslist2').show();
        }

        $('#selectagent2 dd').removeClass('selectedagent');
        $('#selectagent2 dd input').prop('checked', false);
        $('#selectagent dd').removeClass('selectedagent');
        $('#selectagent dd input').prop('checked', false);

        $('#agentid').val('');
        if ($('#allagents').hasClass('unselectedtab')) setMultipleSubscribers2();
        else setMultipleSubscribers();
    });
</script>
");
                        parameterContainer.Controls[23].RenderControl(__w);
                        __w.Write("\r\n");
                        return;
                    }
                }

                // Custom follow-up dialog for one ticket or several. The date picker turns the
                // picked date into a day count, rounded up, in #custfol.
                if (Request["action"] == "addcustomfollowup" || Request["action"] == "addmulticustomfollowup")
                {
                    if (!IsPostBack)
                    {
                        __w.Write("\r\n<script nonce=\"");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                        // The picker shows the calendar image, opens on both the button and the
                        // field, and uses the user's first day of the week. For example, a date 30
                        // hours ahead gives ceil(1.25) = 2 days.
                        __w.Write("\" type=\"text/javascript\">\r\n    $(\"#followupdate\").datepicker({\r\n        buttonIma" +
                                "ge: \'");
                        __w.Write(LS.General.PathPrefix());
                        __w.Write("images/cal.png\',\r\n        buttonImageOnly: true,\r\n        showOn: \'both\',\r\n       " +
                                " buttonText: htmlEncode(\'");
                        __w.Write(Do("Select a date...", TranslationEncoding.ToggleHTMLEncode));
                        __w.Write(@"'),
        onSelect: function (dateText, inst) {
            var date = $(this).datepicker('getDate');
            var today = new Date();
            $('#custfol').val(Math.ceil((date - today) / (1000 * 60 * 60 * 24)));
        },
        firstDay: '");
                        __w.Write(LS.User.Current().Firstdayofweek);
                        __w.Write(@"'
    });
</script>
<style type=""text/css"">
    .ui-datepicker-trigger
    {
        cursor: pointer;
    }
</style>
");
                        parameterContainer.Controls[24].RenderControl(__w);
                        __w.Write("\r\n");
                        return;
                    }
                }

                // A new template needs CanManageTemplates(); without it the dialog is empty.
                if (Request["action"] == "addnewtemplate" && !IsPostBack)
                {
                    if (!LS.CF.Helpdesk.TicketTemplateActions.CanManageTemplates())
                    {
                        return;
                    }

                    __w.Write("\r\n<link rel=\"stylesheet\" type=\"text/css\" href=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("cleditor/jquery.cleditor.css\" />\r\n<script type=\"text/javascript\" src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("cleditor/jquery.cleditor.min.js.aspx?");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                    __w.Write("\"></script>\r\n<script src=\"");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("js/DragUpload.js\" type=\"text/javascript\"></script>\r\n<style type=\"text/css\">\r\n    .c" +
                            "leditorPopup\r\n    {\r\n        z-index: 101;\r\n    }\r\n    #addtemplatefrm .MultiFil" +
                            "e-remove\r\n    {\r\n        color: #0084B4;\r\n    }\r\n    #addtemplatefrm .MultiFile-r" +
                            "emove:hover\r\n    {\r\n        color: #FF6600;\r\n    }\r\n</style>\r\n<script nonce=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                    // The editor is created on 'templatetext' with the attachment list and
                    // inline-attachment counter wired in. Existing files are moved into the
                    // MultiFile list. Removing an existing file appends "|||" and its name to
                    // #filestodelete, so deleting a.pdf and then b.png gives "|||a.pdf|||b.png".
                    __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        window.inlineattachmentteller = 0;
        createCLeditor('templatetext', 'templatefiles_wrap_list', 'inlineattachmentsadded', 890, 320);

        $(document).off('click', '#ButtonBrowseOverlap');
        $(document).on('click', '#ButtonBrowseOverlap', function (e) {
            e.preventDefault();
            $(this).parent().find('.MultiFile-wrap input').each(function () {
                if ($(this).attr('id').indexOf('templateattachment') == -1 && $(this).attr('id').indexOf('inlineattachment') == -1 && $(this).attr('style') == undefined || $(this).attr('style').indexOf('-3000px') == -1) $(this).trigger('click');
            });
        });

        $('#templatefiles').MultiFile();
        $('#currentfiles li').each(function () {
            $('#templatefiles_list').append($(this).find('div'));
        });

        $(document).on('click', '.ExistingFile a', function (e) {
            e.preventDefault();
            $('#filestodelete').val($('#filestodelete').val() + '|||' + $(this).parent().attr('data-name'));
            $(this).parent().remove();
        });

        $("".infoIcon"").tooltip();
    });
</script>
");
                    parameterContainer.Controls[25].RenderControl(__w);
                    __w.Write("\r\n");
                    return;
                }

                // Adding a user requires an agent with the CreateClient permission. If either
                // check fails, nothing is written, since no later branch handles addclient.
                if (Request["action"] == "addclient" && !IsPostBack && LS.User.Current().IsAgent() && LS.User.Current().IsInRole(LS.Enums.Permission.CreateClient))
                {
                    __w.Write("\r\n<script nonce=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                    __w.Write(@""" type=""text/javascript"">
    $(document).off('click', '#newuserpic');
    $(document).on('click', '#newuserpic', function (e) {
        e.preventDefault();
        initFileUpload('");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage&id=");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(Request["id"]));
                    __w.Write("\');\r\n        openFileUploadDialog();\r\n    });\r\n</script>\r\n");
                    parameterContainer.Controls[26].RenderControl(__w);
                    __w.Write("\r\n");
                    return;
                }

                // Custom fields for a ticket form. This branch has no IsPostBack check and runs on
                // postbacks too. It writes the field rows, then a script that records each field's
                // starting value.
                if (Request["action"] == "getcustfields")
                {
                    Dictionary<int, LS.Models.Helpdesk.HDCustomField> customfields = new Dictionary<int, LS.Models.Helpdesk.HDCustomField>();
                    Dictionary<int, LS.Models.Helpdesk.HDCustomField> independantCustomFields = new Dictionary<int, LS.Models.Helpdesk.HDCustomField>();
                    int typeid = 0;
                    int ticketid = 0;
                    // A missing typeid leaves it at 0, while a typeid that is present but not
                    // numeric makes int.Parse throw.
                    if (Request["typeid"] != null)
                    {
                        typeid = int.Parse(Request["typeid"]);
                    }
                    // A ticketid of "0", or none at all, means a new ticket, so only the type's
                    // cached fields are used.
                    if (Request["ticketid"] != null && Request["ticketid"] != "0")
                    {
                        ticketid = int.Parse(Request["ticketid"]);
                        // With ticket access, fields come from the ticket itself, together with
                        // the independent fields. Without access, the code uses the plain field
                        // set for the type and skips the independent fields.
                        if (LS.Controllers.Helpdesk.TicketController.HasTicketAccess(ticketid))
                        {
                            if (typeid == 0)
                            {
                                // If no typeid was given, the ticket's own type is read, so fields
                                // match its current type. For example, ticketid=42 with no typeid
                                // uses ticket 42's tickettypeid.
                                typeid = (int)DB.ExecuteScalar("SELECT tickettypeid FROM htblticket WHERE ticketid = @ticketid", DB.NewDBParameter("@ticketid", Request["ticketid"]));
                            }
                            customfields = LS.Controllers.Helpdesk.HDCustomFieldController.GetTicketCustomFields(ticketid, typeid);
                            independantCustomFields = LS.Controllers.Helpdesk.HDCustomFieldController.GetIndependantCustomFields(ticketid, typeid);
                        }
                        else
                        {
                            // Without ticket access, the ticket's values are not loaded; only the
                            // type's cached definitions are rendered.
                            customfields = LS.Controllers.Helpdesk.HDCustomFieldController.GetCachedTypeCustomFields(typeid);
                        }
                    }
                    else
                    {
                        customfields = LS.Controllers.Helpdesk.HDCustomFieldController.GetCachedTypeCustomFields(typeid);
                    }
                    // teller is passed by ref across RenderCustomField calls, so each call sees
                    // the counter left by the previous one. Linked fields are not rendered
                    // directly in this loop.
                    int teller = 0;
                    foreach (LS.Models.Helpdesk.HDCustomField customfield in customfields.Values)
                    {
                        if (!customfield.Linked)
                        {
                            LS.Controllers.Helpdesk.HDCustomFieldController.RenderCustomField(customfield, -1, typeid, false, ref teller, customfields);
                        }
                    }
                    // Independent fields are shown only when their Data is non-empty. teller is
                    // reset, and the separator row is written while it is still 0, which places it
                    // before the first such field.
                    if (independantCustomFields.Values.Count > 0)
                    {
                        teller = 0;
                        foreach (LS.Models.Helpdesk.HDCustomField customfield in independantCustomFields.Values)
                        {
                            if (!string.IsNullOrEmpty(customfield.Data))
                            {
                                if (teller == 0) Response.Write("<tr class='fieldSeparator'><td colspan='5'><div class='lijntje' style='margin: 10px 0px;'></div></td></tr>");
                                LS.Controllers.Helpdesk.HDCustomFieldController.RenderCustomField(customfield, -1, typeid, true, ref teller, independantCustomFields);
                            }
                        }
                    }

                    __w.Write("\r\n<script nonce=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                    // customFieldTypes repeats the numeric field kinds on the client. After the
                    // rows are set up, each .editfield that is not a div records its starting
                    // value in alteredCustomfields, keyed by the part of its name after the first
                    // underscore, e.g. "cf_12" gives key "12". A checkbox with an empty hidden
                    // value is marked indeterminate and recorded as "". Radio groups record the
                    // checked value. MultiSelect values are split on commas into an array.
                    __w.Write("\" type=\"text/javascript\" id=\"editTicketScript\">\r\n    var customFieldTypes = { Te" +
                            "xtbox: 0, Textarea: 1, Date: 2, Checkbox: 3, Combobox: 4, Radiobuttons: 5, Hyperli" +
                            "nk: 6, Currency: 7, Numeric: 8, Time: 9, ColorCombobox: 10, DateTime: 11, MultiSele" +
                            "ct: 12 };\r\n    $(document).ready(function () {\r\n        $(\"#subjecttd\").css(" +
                            "\"width\", $(\'#newtickettable tbody tr:first-child td:first-child\').css(\"width\"));" +
                            "\r\n        declareCustomFields();\r\n        $(\'.selectp\').each(function () {\r\n     " +
                            "       if (!$(this).next().hasClass(\'ss-main\') && $(this).attr(\'id\') !== undefined " +
                            "&& $(this).attr(\'id\') !== \'\') {\r\n                $(\'#\' + $(this).attr(\'id\')).LSSlimSe" +
                            "lect(false, \'width: 252px;\');\r\n            }\r\n        });\r\n        $(\'.selectpdrop" +
                            "up\').each(function () {\r\n            if (!$(this).next().hasClass(\'ss-main\') && $(th" +
                            "is).attr(\'id\') !== undefined && $(this).attr(\'id\') !== \'\') {\r\n                $(\'#" +
                            "\' + $(this).attr(\'id\')).LSSlimSelect(false, \'width: 252px;\');\r\n            }\r\n    " +
                            "    });\r\n        \r\n        $(\'.customfield input:checkbox\').each(function () {\r\n  " +
                            "          if ($(this).next().val() == \'\' || $(this).next().val() == undefined) $(thi" +
                            "s).prop(\"indeterminate\", true);\r\n        });\r\n\r\n        setDateTimePickers();\r\n   " +
                            "     setDatePickers();\r\n        setTimePickers();\r\n        setMultiSelect();\r\n   " +
                            "     $(\".numeric\").numeric();\r\n\r\n        $(\".editfield:not(div)\").each(function () {" +
                            "\r\n\r\n            var type = $(this).data(\"type\");\r\n            if (alteredCusto" +
                            "mfields[$(this).attr(\"name\").split(\"_\")[1]] == undefined) {\r\n                if (t" +
                            "ype == customFieldTypes.Checkbox) {\r\n                    alteredCustomfields[$(thi" +
                            "s).attr(\"name\").split(\"_\")[1]] = $(this).prop(\"indeterminate\") ? \"\" : $(this).i" +
                            "s(\":checked\");\r\n                } else if (type == customFieldTypes.Radiobuttons) {" +
                            "\r\n                    var checked = $(this).parents(\".customfield, .independantCu" +
                            "stomField\").find(\".editfield\").filter(\":checked\");\r\n                    alteredCus" +
                            "tomfields[$(this).attr(\"name\").split(\"_\")[1]] = checked.length != 0 ? checked.val()" +
                            " : \"\";\r\n                } else if (type == customFieldTypes.MultiSelect) {\r\n     " +
                            "               alteredCustomfields[$(this).attr(\"name\").split(\"_\")[1]] = $(this).v" +
                            "al() != null ? $(this).val().split(\',\') : [];\r\n                } else {\r\n           " +
                            "         alteredCustomfields[$(this).attr(\"name\").split(\"_\")[1]] = $(this).val() != " +
                            "null ? $(this).val() : \"\";\r\n\r\n                }\r\n            }\r\n        });\r\n  " +
                            "  });\r\n</script>\r\n<style type=\"text/css\">\r\n    #newtickettable td {\r\n        ve" +
                            "rtical-align: middle;\r\n        height: 21px;\r\n    }\r\n\r\n    #newtickettable td tex" +
                            "tarea {\r\n        box-sizing: initial;\r\n        padding: 5px 10px;\r\n    }\r\n\r\n    form.f" +
                            "rmConfigPopup input[type=\"text\"] {\r\n        margin-bottom: 0;\r\n    }\r\n\r\n    #newtickett" +
                            "able td input[type=\"checkbox\"]{\r\n        margin: 2px 0 0 0;\r\n        float: none;\r\n  " +
                            "  }\r\n\r\n    #newtickettable td input[type=\"radio\"]{\r\n        margin-left: 0;\r\n    }" +
                            "\r\n</style>\r\n");
                    return;
                }

                // Team change dialog. OK stays disabled until a team is clicked, which stores its
                // data-tid in #teamid; the subscription buttons set #subscr inside
                // #frmChangeteams.
                if (!IsPostBack && Request["action"] == "changeteams")
                {
                    __w.Write(@"
<style type=""text/css"">

    #selectteam
    {
        max-height: 330px;
        margin: 0;
        padding: 0;
        overflow-x: hidden;
        overflow-y: auto;
        margin-left: 30px;
        background: var(--global-white-100);
    }
    #selectteam li
    {
        margin: 3px 3px 3px 3px;
        cursor: pointer;
        padding: 3px 0px 3px 3px;
    }
      
    #selectteam li.selectedteam
    {
        background-color: #39F;
    }
    #selectteam li.selectedteam span
    {
        color: #ffffff;
    }
    .subscriptionitempop
    {
        cursor: pointer;
        border-radius: 2px;
    }
</style>
<script nonce=""");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                    __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        $("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    });

    $(document).on('click', '#selectteam li', function () {
        $('#teamid').val($(this).data('tid'));
        $('#selectteam li').removeClass('selectedteam');
        $(this).addClass('selectedteam');
        $("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
    });

    $(document).off('click', '.subscriptionitempop');
    $(document).on('click', '.subscriptionitempop', function () {
        $('#frmChangeteams #subscr').val($(this).attr('data-type'));
        $(this).parent().parent().find('.subscriptionitempop').css({ 'color': 'var(--text-primary)', 'background-color': 'var(--surface-overlay)' });
        $(this).css({ 'color': 'var(--global-white-100)', 'background-color': '#39f' });
    });

</script>
");
                    parameterContainer.Controls[27].RenderControl(__w);
                    __w.Write("\r\n");
                    return;
                }

                // Editing the description requires access to the ticket given by id and the
                // EditDescription permission. int.Parse runs before the permission check, so a
                // non-numeric id throws even for users without that permission.
                if (!IsPostBack && Request["action"] == "editdescription" && LS.Controllers.Helpdesk.TicketController.HasTicketAccess(int.Parse(Request["id"])) && LS.User.Current().IsInRole(LS.Enums.Permission.EditDescription))
                {
                    __w.Write("\r\n\r\n    <style type=\"text/css\">\r\n        .cleditorPopup \r\n        {\r\n            z-index: 101;   \r\n        }\r\n" +
                            "    </style>\r\n<script nonce=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                    // The dialog's height is capped at the window height so the editor does not
                    // push the buttons off screen, and the drop zone is kept below editor pop-ups.
                    __w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        $('#DialogLoader').parent().css('max-height', $(window).height() + 'px');
        $('#dropzonetext').css('z-index', '1');
    });
</script>
");
                    parameterContainer.Controls[28].RenderControl(__w);
                    __w.Write("\r\n");
                    return;
                }

                // Subject history needs no script, so only child 29 is rendered.
                if (Request["action"] == "editsubjecthistory" && !IsPostBack)
                {
                    parameterContainer.Controls[29].RenderControl(__w);
                    __w.Write("\r\n");
                    return;
                }

                // Time-worked dialog. Choosing the radio value remove1 hides #edittimeworked; any
                // other choice shows it again.
                if (!IsPostBack && Request["action"] == "settimeworked")
                {
                    __w.Write("\r\n    <script nonce=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                    __w.Write(@""" type=""text/javascript"">
        $(document).off('change', '#settimeworkedfrm input:radio[name=remove]');
        $(document).on('change', '#settimeworkedfrm input:radio[name=remove]', function () {
            if (this.value == ""remove1"") $('#settimeworkedfrm #edittimeworked').hide();
            else $('#settimeworkedfrm #edittimeworked').show();
        });
    </script>
    ");
                    parameterContainer.Controls[30].RenderControl(__w);
                    __w.Write("\r\n");
                    return;
                }

                // Column chooser that moves options between three lists. rel='1' options belong to
                // #ticketfieldslist and rel='2' options to #customfieldslist, and removing an
                // option sends it back to the list its rel names.
                if (!IsPostBack && Request["action"] == "selectcustomfields")
                {
                    __w.Write("\r\n    <style type=\"text/css\">\r\n        #selectcustomfieldsfrm select \r\n        {\r\n" +
                            "            width: 300px;\r\n        }\r\n    </style>\r\n    <script nonce=\"");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                    // Adding moves the selected options from both source lists to the end of
                    // #customfieldsshown. setSelectedCustomFields then joins rel plus value with
                    // '|'. For example, rel 1 value 24 followed by rel 2 value 7 gives "124|27",
                    // so the rel digit comes first in each entry.
                    __w.Write(@""" type=""text/javascript"">
        $(""#selectcustomfieldsfrm #addcf"").off(""click"");
        $(""#selectcustomfieldsfrm #addcf"").on(""click"", function (event) {
            event.preventDefault();
            $(""#selectcustomfieldsfrm #ticketfieldslist option:selected"").appendTo(""#customfieldsshown"");
            $(""#selectcustomfieldsfrm #customfieldslist option:selected"").appendTo(""#customfieldsshown"");
            setSelectedCustomFields(true);
        });
        $(""#selectcustomfieldsfrm #remcf"").off(""click"");
        $(""#selectcustomfieldsfrm #remcf"").on(""click"", function (event) {
            event.preventDefault();
            $(""#selectcustomfieldsfrm #customfieldsshown option:selected[rel='1']"").appendTo(""#ticketfieldslist"");
            var noDescr = $(""#selectcustomfieldsfrm #customfieldsshown option[rel='1'][value='");
                    // After a removal, the code checks whether the rel-1 options with values 17
                    // and 24 are still shown. If neither is, option 24 is moved back to the front,
                    // so the shown list never loses both of them.
                    __w.Write(17);
                    __w.Write("\']\").html() === undefined;\r\n            var noTitle = $(\"#selectcustomfieldsfrm " +
                            "#customfieldsshown option[rel=\'1\'][value=\'");
                    __w.Write(24);
                    __w.Write("\']\").html() === undefined;\r\n            if (noDescr && noTitle) $(\"#selectcustomf" +
                            "ieldsfrm #ticketfieldslist option[value=\'");
                    __w.Write(24);
                    // Moving up or down rebuilds the option at its new position (rel, value,
                    // title, text, selected) and removes the old one. Moving down walks the
                    // selection in reverse so neighbouring selected options do not pass each
                    // other. Options already at the top or bottom stay where they are.
                    __w.Write("\']\").prependTo(\"#customfieldsshown\");\r\n            $(\"#selectcustomfieldsfrm #cust" +
                            "omfieldsshown option:selected[rel=\'2\']\").appendTo(\"#customfieldslist\");\r\n" +
                            "            setSelectedCustomFields(true);\r\n        });\r\n\r\n        $(document)" +
                            ".off(\'click\', \'#selectcustomfieldsfrm #btn-up\');\r\n        $(document).on(\'click\'" +
                            ", \'#selectcustomfieldsfrm #btn-up\', function (e) {\r\n            e.preventDefault();" +
                            "\r\n            $(\'#selectcustomfieldsfrm #customfieldsshown option:selected\').each(" +
                            "function () {\r\n                var newPos = $(\'#selectcustomfieldsfrm #customfieldsh" +
                            "own option\').index(this) - 1;\r\n                if (newPos > -1) {\r\n                " +
                            "    $(\'#selectcustomfieldsfrm #customfieldsshown option\').eq(newPos).before(\"<optio" +
                            "n rel=\'\" + $(this).attr(\'rel\') + \"\' value=\'\" + $(this).val() + \"\' selected=\'select" +
                            "ed\' title=\'\" + $(this).attr(\'title\') + \"\'>\" + $(this).html() + \"</option>\");\r\n     " +
                            "               $(this).remove();\r\n                }\r\n            });\r\n            s" +
                            "etSelectedCustomFields();\r\n        });\r\n        $(document).off(\'click\', \'#selectc" +
                            "ustomfieldsfrm #btn-down\');\r\n        $(document).on(\'click\', \'#selectcustomfieldsfrm " +
                            "#btn-down\', function (e) {\r\n            e.preventDefault();\r\n            var countO" +
                            "ptions = $(\'#selectcustomfieldsfrm #customfieldsshown option\').size();\r\n            " +
                            "$($(\'#selectcustomfieldsfrm #customfieldsshown option:selected\').get().reverse()).ea" +
                            "ch(function () {\r\n                var newPos = $(this).index() + 1;\r\n              " +
                            "  if (newPos < countOptions) {\r\n                    $(\'#selectcustomfieldsfrm #cust" +
                            "omfieldsshown option\').eq(newPos).after(\"<option rel=\'\" + $(this).attr(\'rel\') + \"\' va" +
                            "lue=\'\" + $(this).val() + \"\' selected=\'selected\' title=\'\" + $(this).attr(\'title\') + \"" +
                            "\'>\" + $(this).html() + \"</option>\");\r\n                    $(this).remove();\r\n    " +
                            "            }\r\n            });\r\n            setSelectedCustomFields();\r\n        });" +
                            "\r\n        \r\n        function setSelectedCustomFields(clear) {\r\n            var daf" +
                            "ields = \'\';\r\n            $(\'#customfieldsshown option\').each(function () {\r\n       " +
                            "         if (dafields != \'\') dafields += \'|\';\r\n                dafields += $(this" +
                            ").attr(\'rel\')  + $(this).val();\r\n            });\r\n            $(\'#selectedcustomfie" +
                            "lds\').val(dafields);\r\n\r\n            if (clear) $(\'#selectcustomfieldsfrm option\').p" +
                            "rop(\'selected\', false);\r\n        }\r\n    </script>\r\n    ");
                    parameterContainer.Controls[31].RenderControl(__w);
                    __w.Write("\r\n");
                    return;
                }

                // Template edit dialog. It sets up the editor and file list like addnewtemplate,
                // but the counter element is 'inlineattachmentste' instead of
                // 'inlineattachmentsadded'.
                if (!IsPostBack && Request["action"] == "edittemplate")
                {
                    __w.Write(@"
    <style type=""text/css"">
        .cleditorPopup 
        {
            z-index: 101;   
        }
        #frmchangetemplatetext .MultiFile-remove, #frmchangetemplatetext .ExistingFile a
        {
            color: #0084B4;
        }
        #frmchangetemplatetext .MultiFile-remove:hover, #frmchangetemplatetext .ExistingFile a:hover
        {
            color: #FF6600;
        }
        #templatefiles_wrap_list 
        {
            margin-top: 5px;
        }
        .MultiFile-label {
            float: left;
            margin-top: 5px;
        }
        .MultiFile-label a
        {
            margin-top: 4px;
        }
        
        #DialogLoader 
        {
            overflow-y: scroll;
        }
    </style>
    <script nonce=""");
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                    // Same script as addnewtemplate: removed existing files build the
                    // '|||'-separated #filestodelete list, and the tooltip is set up on .infoIcon.
                    __w.Write(@""" type=""text/javascript"">
        $(document).ready(function () {
            window.inlineattachmentteller = 0;
            createCLeditor('templatetext', 'templatefiles_wrap_list', 'inlineattachmentste', 890, 320);

            $(document).off('click', '#ButtonBrowseOverlap');
            $(document).on('click', '#ButtonBrowseOverlap', function (e) {
                e.preventDefault();
                $(this).parent().find('.MultiFile-wrap input').each(function () {
                    if ($(this).attr('id').indexOf('templateattachment') == -1 && $(this).attr('id').indexOf('inlineattachment') == -1 && $(this).attr('style') == undefined || $(this).attr('style').indexOf('-3000px') == -1) $(this).trigger('click');
                });
            });

            $('#templatefiles').MultiFile();
            $('#currentfiles li').each(function () {
                $('#templatefiles_list').append($(this).find('div'));
            });

            $(document).on('click', '.ExistingFile a', function (e) {
                e.preventDefault();
                $('#filestodelete').val($('#filestodelete').val() + '|||' + $(this).parent().attr('data-name'));
                $(this).parent().remove();
            });

            $("".infoIcon"").tooltip();
        });

        
    </script>
    ");
                    // Child 32 is the template edit form. It is the last branch, so the method
                    // ends right after it.
                    parameterContainer.Controls[32].RenderControl(__w);
                    __w.Write("\r\n");
                }
            }
        }
    }
}
