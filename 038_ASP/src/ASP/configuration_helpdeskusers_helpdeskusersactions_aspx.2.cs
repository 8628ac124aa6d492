/*
 * Writes the markup for one popup dialog of the helpdesk user configuration page, and chooses
 * which dialog from the request's "action" value. Each branch writes a block of inline CSS and
 * jQuery script, renders one child of parameterContainer by a fixed index, and then returns, so at
 * most one block is written per request. Nearly every branch runs only when IsPostBack is false;
 * "oldwebroles" does not test it. The scripts keep their choices in hidden fields as comma-joined
 * ids, and they call HelpdeskUsersActions.aspx again with other action values, such as
 * showadusers, copyfromagent, uploadhduserimage and clearrolemembers.
 */
#pragma warning disable 1591

namespace ASP
{
    #line 3 "..\..\configuration\HelpdeskUsers\HelpdeskUsersActions.aspx.cs"
    using System;

    #line default
    #line hidden
    #line 1 "..\..\configuration\HelpdeskUsers\HelpdeskUsersActions.aspx.cs"

    #line default
    #line hidden
    #line 2 "..\..\configuration\HelpdeskUsers\HelpdeskUsersActions.aspx.cs"
    using System.Data;

    #line default
    #line hidden
    #line 9 "..\..\configuration\HelpdeskUsers\HelpdeskUsersActions.aspx.cs"
    using System.Web.UI;

    #line default
    #line hidden
    #line 7 "..\..\configuration\HelpdeskUsers\HelpdeskUsersActions.aspx.cs"
    using System.Web.UI.HtmlControls;

    #line default
    #line hidden
    #line 8 "..\..\configuration\HelpdeskUsers\HelpdeskUsersActions.aspx.cs"
    using System.Web.UI.WebControls;

    #line default
    #line hidden
    #line 5 "..\..\configuration\HelpdeskUsers\HelpdeskUsersActions.aspx.cs"
    using LS;

    #line default
    #line hidden

    using System.Data.SqlTypes;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    
    using LS.DataControl;

    #line 2 "..\..\configuration\HelpdeskUsers\HelpdeskUsersActions.aspx.designer.cs"
    using LS;

    #line default
    #line hidden
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS.DataControl;

    
    public partial class configuration_helpdeskusers_helpdeskusersactions_aspx
    {

        #line default
        #line hidden
        #line 11800 "..\..\configuration\HelpdeskUsers\HelpdeskUsersActions.aspx"
        
    #line default
    #line hidden

        /// <summary>
        /// Renders the page body by comparing the action value with each known name in turn. The
        /// first match wins, and the later tests are never reached. parameterContainer must hold
        /// its children in a fixed order, indexes 0 to 15, because every branch picks its child by
        /// position. A container with too few children makes the indexer throw
        /// ArgumentOutOfRangeException when that branch runs. If the action is missing (null) or
        /// matches no name, nothing is written, because no branch acts as a default.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            // The comparison is ordinal and case-sensitive, so "AddTeam" does not select this
            // branch. Request["action"] looks through the query string, form values, cookies and
            // server variables, so the value can come from any of them. Because IsPostBack must be
            // false, this markup is produced only on the first request for the dialog. A postback
            // with the same action skips this branch and moves on to the remaining tests.
            if (((this.Request["action"] == "addteam") 
                        && (this.IsPostBack == false)))
            {

                // Attaches a color picker to #colorSelect1. The picker starts from the element's
                // current background color, converted to hex. On every change it paints the
                // element's background and text in the new color and stores the value, with a
                // leading '#', in #color. When shown, the picker is placed 65px below and 7px to
                // the right of #colorSelect1's position, and the style block gives it z-index
                // 10000. setids() rebuilds #typeids whenever a #ttype row changes: if rows with
                // data-tid 4 and 9 are checked, the value is "4,9".
                __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        " +
                        "$(\'#colorSelect1\').each(function () {\r\n            var element = $(this);\r\n     " +
                        "       element.ColorPicker({\r\n                color: rgb2hex(element.css(\'backgrou" +
                        "ndColor\')),\r\n                onShow: function (colpkr) {\r\n                    " +
                        "$(colpkr).show();\r\n                    if (!$(colpkr).parent().hasClass(\'.ui-dialog" +
                        "\')) $(colpkr).appendTo($(\'#DialogLoader\').parent());\r\n                    $(colpkr" +
                        ").css({ \'top\': parseInt($(\'#colorSelect1\').position().top) + 65 + \'px\', \'left\': " +
                        "parseInt($(\'#colorSelect1\').position().left) + 7 + \'px\' });\r\n                    re" +
                        "turn false;\r\n                },\r\n                onHide: function (colpkr) {\r\n     " +
                        "               $(colpkr).fadeOut(500);\r\n                    return false;\r\n          " +
                        "      },\r\n                onChange: function (hsb, hex, rgb) {\r\n                    " +
                        "element.css(\'backgroundColor\', \'#\' + hex);\r\n                    element.css(\'color" +
                        "\', \'#\' + hex);\r\n                    $(\'#color\').val(\'#\' + hex);\r\n               " +
                        " }\r\n            });\r\n        });\r\n    });\r\n\r\n    $(document).off(\'change\', \'#ttype" +
                        " tr\');\r\n    $(document).on(\'change\', \'#ttype tr\', function () {\r\n        setid" +
                        "s();\r\n    });\r\n\r\n    function setids() {\r\n        var ids = \'\';\r\n        $(\'#ttyp" +
                        "e tr\').each(function () {\r\n            if ($(this).find(\'input\').prop(\'checked\')) {" +
                        "\r\n                if (ids != \'\') ids += \',\';\r\n                ids += $(this).find(" +
                        "\'input\').data(\'tid\');\r\n            }\r\n        });\r\n        $(\'#typeids\').val(ids" +
                        ");\r\n    }\r\n</script>\r\n\r\n<style type=\"text/css\">\r\n    .colorpicker {\r\n        z-i" +
                        "ndex: 10000;\r\n        position: absolute;\r\n        left: 100px;\r\n        top: 100px" +
                        ";\r\n    }\r\n</style>\r\n\r\n");

                System.Web.UI.Control __ctrl;
                // Picks the container's child at index 0, the one reserved for this branch.
                // Reordering the container's children would render another dialog's content here.
                __ctrl = parameterContainer.Controls[0];
                __ctrl.RenderControl(__w);

                __w.Write("    \r\n");
                // Returning here skips every remaining action test, so only this dialog's block is
                // written for the request.
                return;
            }

            // Branch for the add-client dialog. Its script only wires up the picture upload, and
            // the form comes from index 1.
            if (((this.Request["action"] == "addclient") 
                        && (this.IsPostBack == false)))
            {

                // A click on #newuserpic starts the upload with that link's own href as the
                // target, instead of a URL built here, and preventDefault stops the browser from
                // following the link. off() runs before on() and removes any handler left from an
                // earlier load of the dialog, so one click opens one upload dialog however often
                // this dialog has been loaded.
                __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).off(\'click\', \'#newuserpic\');\r" +
                        "\n    $(document).on(\'click\', \'#newuserpic\', function (e) {\r\n        e.preventDef" +
                        "ault();\r\n        initFileUpload($(\"#newuserpic\").attr(\"href\"));\r\n        openFileU" +
                        "ploadDialog();\r\n    });\r\n</script>\r\n");

                System.Web.UI.Control __ctrl;
                // Index 1 holds the add-client form for this action.
                __ctrl = parameterContainer.Controls[1];
                __ctrl.RenderControl(__w);

                __w.Write("    \r\n");
                return;
            }

            // Branch for choosing directory users to add. Its script runs a paged, filtered search
            // against this same page and keeps the team and leader choices in hidden fields, ready
            // for the form rendered from index 2.
            if (((this.Request["action"] == "addadclients") 
                        && (this.IsPostBack == false)))
            {

                // On load, the script appends a hidden #loadingHider overlay. It goes after
                // #DialogLoaderN or #DialogLoaderAppendN, where N is window.numberOfAppendDialogs,
                // depending on which one holds #selectuserfrm. Focus then moves to #usertxt.
                // disableAll and enableAll lock and unlock the search inputs and every button
                // around each request. Keyup on #usertxt is debounced: each key clears the pending
                // timer and starts a new 1000 ms one, so quick typing sends a single search. While
                // busy is true, further calls to showUsers do nothing. When no page is given, the
                // search asks for page 1.
                __w.Write("\r\n<style type=\"text/css\">\r\n            \r\n    #selectuserfrm a {\r\n        color: #0" +
                        "084B4;\r\n    }\r\n            \r\n</style>\r\n   \r\n<script type=\"text/javascript\">\r\n\r\n    " +
                        "var busy = false;\r\n\r\n    $(document).ready(function () {\r\n\r\n        if ($(\'#sel" +
                        "ectuserfrm\').parent().attr(\'id\') != \'DialogLoaderAppend\' + window.numberOfAppendDial" +
                        "ogs) $(\'#DialogLoader\' + window.numberOfAppendDialogs).parent().append(\'<div id=\"loa" +
                        "dingHider\"><span>Loading ...</span></div>\');\r\n        else $(\'#DialogLoaderAppend" +
                        "\' + window.numberOfAppendDialogs).parent().append(\'<div id=\"loadingHider\"><span>Load" +
                        "ing ...</span></div>\');\r\n        $(\"#loadingHider\").hide();\r\n        $(\'#usertxt\')." +
                        "focus();\r\n    });\r\n\r\n    function disableAll() {\r\n        $(\'#usertxt\').attr(\'d" +
                        "isabled\', \'disabled\');\r\n        $(\'#userPageSelect\').attr(\'disabled\', \'disabled\');\r" +
                        "\n        $(\'button\').attr(\'disabled\', \'disabled\');\r\n        $(\'#displayUsersSelect" +
                        "\').attr(\'disabled\', \'disabled\');\r\n        $(\"#loadingHider\").show();\r\n    }\r\n\r\n   " +
                        " function enableAll() {\r\n        $(\"#loadingHider\").hide();\r\n        $(\'#displayUs" +
                        "ersSelect\').removeAttr(\'disabled\');\r\n        $(\'#usertxt\').removeAttr(\'disabled\');" +
                        "\r\n        $(\'#userPageSelect\').removeAttr(\'disabled\');\r\n        $(\'button\').remove" +
                        "Attr(\'disabled\');\r\n        $(\'#usertxt\').focus();\r\n    }\r\n\r\n    $(document).on" +
                        "(\'keyup\', \'#usertxt\', function (e) {\r\n        clearTimeout(window.timeout);\r\n      " +
                        "  window.timeout = setTimeout(function () { showUsers(); }, 1000);\r\n    });\r\n\r\n  " +
                        "  $(document).on(\'click\', \'.changeuserpage\', function (e) {\r\n        e.preventDefa" +
                        "ult();\r\n        showUsers($(this).attr(\'href\'));\r\n    });\r\n\r\n    $(document).on" +
                        "(\'change\', \'#displayUsersSelect\', function () {\r\n        showUsers();\r\n    });\r\n" +
                        "\r\n    $(document).on(\'change\', \'#domselect\', function () {\r\n        showUsers();\r\n" +
                        "    });\r\n\r\n    function showUsers(page) {\r\n        if (!busy && $(\"#usertxt\").leng" +
                        "th != 0) {\r\n            busy = true;\r\n            disableAll();\r\n            if" +
                        " (page === undefined) page = 1;\r\n            $.get(\'");

                // The search URL starts with the value of LS.General.PathPrefix(), the same prefix
                // this method uses for every other URL and image path it writes.
                __w.Write(LS.General.PathPrefix());

                // Requests action=showadusers with the lower-cased search text, the page number,
                // the page size from #displayUsersSelect and the domain, each URI-encoded. The
                // reply's ReturnValues supply Amount, DisplayNumber, Values and PageCount. Each
                // value becomes one #userSelect option whose value is field 1 and field 2 joined
                // by '|||', and the first option is preselected. The range shown runs from
                // (page-1)*DisplayNumber+1 to (page-1)*DisplayNumber+values.length. For example,
                // page 3 with DisplayNumber 20, 15 values and Amount 55 shows "(41-55/55)".
                // Previous and next links appear only when that neighbouring page exists.
                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=showadusers&username=" +
                        "\' + encodeURIComponent($(\"#usertxt\").val().toLowerCase()) + \'&page=\' + page + \'&" +
                        "display=\' + encodeURIComponent($(\'#displayUsersSelect\').val()) + \'&dom=\' + encodeU" +
                        "RIComponent($(\'#domselect\').val()), function (data) {\r\n                $(\'#userS" +
                        "elect\').html(\'\');\r\n                $(\'#userPageSelect\').html(\'\');\r\n            " +
                        "    var dat = JSON.parse(data);\r\n                var amount = dat.ReturnValues.Amou" +
                        "nt;\r\n                var displayNumber = dat.ReturnValues.DisplayNumber;\r\n        " +
                        "        var values = dat.ReturnValues.Values;\r\n                var pageCount = d" +
                        "at.ReturnValues.PageCount;\r\n\r\n                $.each(values, function (index) {\r\n     " +
                        "               var selected = index == 0 ? \"selected\" : \"\";\r\n                    $(\'#userSelect\').append(\'<option class=" +
                        "\"popup\" value=\"\' + this[1] + \'|||\' + this[2] + \'\"\' + selected + \' title=\"\' + thi" +
                        "s[4] + \' (\' + this[2] + \'\\\\\' + this[1] + \')\' + \'\">\' + this[4] + \' (\' + this[2] + " +
                        "\'\\\\\' + this[1] + \')\' + \'</option>\');\r\n                });\r\n\r\n                $(" +
                        "\'#totalusers\').html(\'(\' + ((parseInt(page) - 1) * displayNumber + 1) + \'-\' + ((parse" +
                        "Int(page)-1) * displayNumber + values.length) + \'/\' + amount + \')\');\r\n              " +
                        "  $(\'#userPages\').html((parseInt(page) == 1 ? \'previous\' : (\'<a class=\"changeuserp" +
                        "age\" href=\"\' + (parseInt(page) - 1) + \'\">previous</a>\')) + \' - <b>\' + parseInt(pag" +
                        "e) + \'/\' + pageCount + \'</b> - \' + (parseInt(page) < pageCount ? (\'<a class=\"change" +
                        "userpage\" href=\" \' + (parseInt(page) + 1) + \'\">next page</a>\') : \'next page\'));\r\n\r" +
                        "\n                enableAll();\r\n                busy = false;\r\n            });\r\n  " +
                        "      }\r\n    }\r\n\r\n    $(document).on(\'click\', \'.team\', function () {\r\n        " +
                        "if ($(this).prop(\'checked\')) {\r\n            $(this).closest(\'tr\').find(\'.leaderlbl\'" +
                        ").css(\'color\', " +
                        "\'inherit\');\r\n            $(this).closest(\'tr\').find(\'.leader\').removeAttr(\'disable" +
                        "d\');\r\n        }\r\n        else {\r\n            $(this).closest(\'tr\').find(\'.leaderlb" +
                        "l\').css(\'color\', \'#aaa\');\r\n            $(this).closest(\'tr\').find(\'.leader\').attr(\'d" +
                        "isabled\', \'disabled\');\r\n            $(this).closest(\'tr\').find(\'.leader\').attr(\'checke" +
                        "d\', false);\r\n            leaderselect();\r\n        }\r\n        teamselect();\r\n  " +
                        "  });\r\n\r\n    $(document).on(\'click\', \'.leader\', function () {\r\n        leaderselect" +
                        "();\r\n    });\r\n\r\n    function teamselect() {\r\n        var ids = \'\';\r\n        $(\'" +
                        ".team:checked\').each(function () {\r\n            if (ids != \'\') ids += \',\';\r\n        " +
                        "    ids += $(this).val();\r\n        });\r\n        $(\'#teams\').val(ids);\r\n    }\r\n\r\n" +
                        "    function leaderselect() {\r\n        var ids = \'\';\r\n        $(\'.leader:checked" +
                        "\').each(function () {\r\n            if (ids != \'\') ids += \',\';\r\n            ids += $(" +
                        "this).val();\r\n        });\r\n        $(\'#leaders\').val(ids);\r\n    }\r\n\r\n    $(docume" +
                        "nt).on(\'click\', \'#selectagentconfig\', function (e) {\r\n        e.preventDefault();" +
                        "\r\n        StandardAppendDialog(\'");

                // Before this URL, the script wires up the .team and .leader checkboxes. Checking
                // a team enables the leader box in its row. Unchecking a team disables and clears
                // that leader box and rebuilds #leaders. teamselect and leaderselect then write
                // the checked values, joined by commas, into #teams and #leaders, so teams 3 and 7
                // give "3,7". #selectagentconfig opens a nested dialog at a URL that also starts
                // with the PathPrefix value.
                __w.Write(LS.General.PathPrefix());

                // The nested dialog loads action=copyfromagent&senddata=1, and its callback copies
                // the chosen agent's setup. It first unchecks every box and disables every leader.
                // AddedRows[0] holds the active flag at position 0, where only '1' checks #active,
                // and the permission at position 1. Each later row holds a team id and a role, and
                // role '2' marks a leader. For example, rows ['1','4'], ['3','1'] and ['7','2']
                // check #active, select permission 4, check teams 3 and 7, and check and enable
                // #teamleader7. The data-all attribute ('0' or '1') decides which way the
                // select-all links toggle.
                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=copyfromagent&senddata=1" +
                        "\', \'Select agent configuration\', function (data) {\r\n            data = JSON.par" +
                        "se(data);\r\n            if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n" +
                        "            else {\r\n                $(\'#selectuserfrm .leader\').attr(\'disabled\', " +
                        "\'disabled\');\r\n                $(\'#selectuserfrm .leader\').parent().css(\'color\', " +
                        "\'grey\');\r\n                $(\'#selectuserfrm input[type=\"checkbox\"]\').prop(\'checked\', f" +
                        "alse);\r\n                $(\'#selectpermission\').val(data.AddedRows[0][1]);\r\n      " +
                        "          $(\'#active\').prop(\'checked\', data.AddedRows[0][0] == \'1\' ? true : false" +
                        ");\r\n                for (var i = 1; i < data.AddedRows.length; i++) {\r\n             " +
                        "       $(\'#team\' + data.AddedRows[i][0]).prop(\'checked\', true);\r\n                " +
                        "    if (data.AddedRows[i][1] == \'2\') {\r\n                        $(\'#teamleader\' + d" +
                        "ata.AddedRows[i][0]).prop(\'checked\', true);\r\n                        $(\'#teamleader" +
                        "\' + data.AddedRows[i][0]).prop(\'disabled\', false);\r\n                        $(\'#team" +
                        "leader\' + data.AddedRows[i][0]).parent().css(\'color\', \'inherit\');\r\n               " +
                        " }\r\n                }\r\n\r\n                teamselect();\r\n                leadersel" +
                        "ect();\r\n            }\r\n        });\r\n    });\r\n\r\n    $(document).off(\'click\', \'#sele" +
                        "ctallteams\');\r\n    $(document).on(\'click\', \'#selectallteams\', function (e) {\r\n      " +
                        "  e.preventDefault();\r\n        if ($(this).attr(\'data-all\') == \'0\') {\r\n            " +
                        "$(\'#agentteamstbl .team:not(:checked)\').trigger(\'click\');\r\n            $(this).att" +
                        "r(\'data-all\', \'1\');\r\n            $(this).html(\'Deselect all teams\');\r\n        }\r" +
                        "\n        else {\r\n            $(\'#agentteamstbl .team:checked\').trigger(\'click\');\r\n   " +
                        "         $(this).attr(\'data-all\', \'0\');\r\n            $(this).html(\'Select all teams" +
                        "\');\r\n        }\r\n    });\r\n    $(document).off(\'click\', \'#selectallleaders\');\r\n    " +
                        "$(document).on(\'click\', \'#selectallleaders\', function(e) {\r\n        e.preventDefa" +
                        "ult();\r\n        if ($(this).attr(\'data-all\') == \'0\') {\r\n            $(\'#agenttea" +
                        "mstbl .team:not(:checked)\').trigger(\'click\');\r\n            $(\'#agentteamstbl .lead" +
                        "er\').prop(\'checked\', true);\r\n            $(this).attr(\'data-all\', \'1\');\r\n          " +
                        "  $(this).html(\'Deselect all leaders\');\r\n        }\r\n        else {\r\n            $" +
                        "(\'#agentteamstbl .team:not(:checked)\').trigger(\'click\');\r\n            $(\'#agentteamst" +
                        "bl .leader\').prop(\'checked\', false);\r\n            $(this).attr(\'data-all\', \'0\');\r\n     " +
                        "       $(this).html(\'Select all leaders\');\r\n        }\r\n    });\r\n</script>\r\n\r\n    ");

                System.Web.UI.Control __ctrl;
                __ctrl = parameterContainer.Controls[2];
                // Index 2 holds the directory-user selection form that the script above works on.
                __ctrl.RenderControl(__w);

                __w.Write("\r\n    \r\n");
                return;
            }

            // Two action names share this branch, so the team-change and team-select dialogs get
            // the same script and the same child at index 3. This condition tests IsPostBack
            // before the action, but && short-circuits, so either order gives the same result.
            if (((this.IsPostBack == false) 
                        && ((this.Request["action"] == "changeteams") 
                        || (this.Request["action"] == "selectteams"))))
            {

                // The style lets #DialogLoader grow with its content and scroll vertically instead
                // of being capped in size. On ready, teamselect() and leaderselect() run once, so
                // #teams and #leaders already list the boxes that are checked in the rendered form
                // before any click. Each handler is removed with off() before on() binds it, so it
                // runs once per event however many times the dialog is reopened.
                __w.Write("\r\n<style type=\"text/css\">\r\n    #DialogLoader\r\n    {\r\n        height: auto !" +
                        "important;\r\n        max-height: none !important;\r\n        max-width: none !imp" +
                        "ortant;\r\n        overflow-y: auto;\r\n    }\r\n</style>\r\n<script type=\"text/javascri" +
                        "pt\">\r\n    $(document).ready(function () {\r\n        teamselect();\r\n        leadersel" +
                        "ect();\r\n    });\r\n\r\n    $(document).off(\'click\', \'.team\');\r\n    $(document).on(\'cl" +
                        "ick\', \'.team\', function () {\r\n        if ($(this).prop(\'checked\')) {\r\n            " +
                        "$(this).closest(\'tr\').find(\'.leaderlbl\').css(\'color\', \'inherit\');\r\n            $(t" +
                        "his).closest(\'tr\').find(\'.leader\').removeAttr(\'disabled\');\r\n        }\r\n        els" +
                        "e {\r\n            $(this).closest(\'tr\').find(\'.leaderlbl\').css(\'color\', \'#aaa\');\r\n  " +
                        "          $(this).closest(\'tr\').find(\'.leader\').attr(\'disabled\', \'disabled\');\r\n    " +
                        "        $(this).closest(\'tr\').find(\'.leader\').attr(\'checked\', false);\r\n           " +
                        " leaderselect();\r\n        }\r\n        teamselect();\r\n    });\r\n\r\n    $(document)." +
                        "off(\'click\', \'.leader\');\r\n    $(document).on(\'click\', \'.leader\', function () {\r\n " +
                        "       leaderselect();\r\n    });\r\n\r\n    function teamselect() {\r\n        var ids " +
                        "= \'\';\r\n        $(\'.team:checked\').each(function () {\r\n            if (ids != \'\') " +
                        "ids += \',\';\r\n            ids += $(this).val();\r\n        });\r\n        $(\'#teams\'" +
                        ").val(ids);\r\n    }\r\n\r\n    function leaderselect() {\r\n        var ids = \'\';\r\n    " +
                        "    $(\'.leader:checked\').each(function () {\r\n            if (ids != \'\') ids += \',\';" +
                        "\r\n            ids += $(this).val();\r\n        });\r\n        $(\'#leaders\').val(ids);\r" +
                        "\n    }\r\n\r\n    $(document).off(\'click\', \'#selectallteams\');\r\n    $(document).on(" +
                        "\'click\', \'#selectallteams\', function (e) {\r\n        e.preventDefault();\r\n        i" +
                        "f ($(this).attr(\'data-all\') == \'0\') {\r\n            $(\'#agentteamstbl .team:not(:che" +
                        "cked)\').trigger(\'click\');\r\n            $(this).attr(\'data-all\', \'1\');\r\n            $(this).html(\'<img src=\"");

                // The toggle labels carry icons whose paths also start with the PathPrefix value,
                // so the icons resolve from the same root as the script's URLs.
                __w.Write(LS.General.PathPrefix());

                // Deselecting all teams clicks every checked team and then every checked leader.
                // The lists are therefore rebuilt through the normal click handlers rather than
                // edited directly, and the team handler disables each cleared team's leader box.
                // The select-all-leaders label is reset at the same time, since clearing a team
                // also unchecks its leader.
                __w.Write("images/red_cross.png\" width=\"16\" height=\"16\"/>&nbsp; Deselect all teams\');\r\n     " +
                        "   }\r\n        else {\r\n            $(\'#agentteamstbl .team:checked\').trigger(\'clic" +
                        "k\');\r\n            $(\'#agentteamstbl .leader:checked\').trigger(\'click\');\r\n       " +
                        "     $(this).attr(\'data-all\', \'0\');\r\n            $(this).html(\'<img src=\"");

                __w.Write(LS.General.PathPrefix());

                __w.Write("images/tick.png\" />&nbsp; Select all teams\');\r\n            $(\'#selectallleader\').h" +
                        "tml(\'<img src=\"");

                __w.Write(LS.General.PathPrefix());

                // When data-all is '0', #selectallleader first checks every unchecked team, which
                // enables the leader boxes, then clicks the leader boxes and switches both toggle
                // labels to their deselect form. When data-all is '1', it clicks only the checked
                // leaders and leaves the teams as they are.
                __w.Write("images/tick.png\" width=\"16\" height=\"16\"/>&nbsp; Select all leaders\');\r\n        }" +
                        "\r\n    });\r\n\r\n    $(document).off(\'click\', \'#selectallleader\');\r\n    $(document).on" +
                        "(\'click\', \'#selectallleader\', function (e) {\r\n        e.preventDefault();\r\n       " +
                        " if ($(this).attr(\'data-all\') == \'0\') {\r\n            $(\'#agentteamstbl .team:not(" +
                        ":checked)\').trigger(\'click\');\r\n            $(\'#agentteamstbl .leader:unchecked\')." +
                        "trigger(\'click\');\r\n            $(this).attr(\'data-all\', \'1\');\r\n            $(" +
                        "\'#selectallteams\').html(\'<img src=\"");

                __w.Write(LS.General.PathPrefix());

                __w.Write("images/red_cross.png\" width=\"16\" height=\"16\"/>&nbsp; Deselect all teams\');\r\n      " +
                        "      $(this).html(\'<img src=\"");

                __w.Write(LS.General.PathPrefix());

                __w.Write("images/red_cross.png\" width=\"16\" height=\"16\"/>&nbsp; Deselect all leaders\');\r\n   " +
                        "     }\r\n        else {\r\n            $(\'#agentteamstbl .leader:checked\').trigger(\'" +
                        "click\');\r\n            $(this).attr(\'data-all\', \'0\');\r\n            $(this).html(" +
                        "\'<img src=\"");

                __w.Write(LS.General.PathPrefix());

                __w.Write("images/tick.png\" width=\"16\" height=\"16\"/>&nbsp; Select all leaders\');\r\n        }" +
                        "\r\n    });\r\n</script>\r\n\r\n    ");

                System.Web.UI.Control __ctrl;
                // Index 3 serves both changeteams and selectteams.
                __ctrl = parameterContainer.Controls[3];
                __ctrl.RenderControl(__w);

                __w.Write("\r\n");
                return;
            }

            // Branch for the add-permission dialog. Nothing is loaded by request; the script only
            // ties nested inputs to their parent checkbox, and the form comes from index 4.
            if (((this.IsPostBack == false) 
                        && (this.Request["action"] == "addpermission")))
            {

                // The nowrap rule keeps every element inside #frmaddpermission on one line. The
                // script binds the same change handler to six checkboxes, each found by the id
                // "permission_" plus a number that the following call writes.
                __w.Write("\r\n    <style type=\"text/css\">\r\n        #frmaddpermission * {\r\n            white-space" +
                        ": nowrap;\r\n        }\r\n    </style>\r\n\r\n    <script type=\"text/javascript\">\r\n    " +
                        "    $(document).on(\'change\', \'#permission_");

                // HtmlEncode on an integer writes just its digits, so this selector becomes
                // #permission_1. The numbers 1, 5, 29, 44, 15 and 53 get one handler each, in that
                // order.
                __w.Write(System.Web.HttpUtility.HtmlEncode(1));

                // Checking the box enables and checks every input inside the tables under the
                // box's grandparent element. Unchecking it disables and clears them. The nested
                // inputs therefore follow their parent checkbox in both state and availability.
                __w.Write("\', function () {\r\n            if ($(this).prop(\'checked\')) {\r\n                $(thi" +
                        "s).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n                " +
                        "$(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n            }\r" +
                        "\n            else {\r\n                $(this).parent().parent().find(\'table input" +
                        "\').prop(\'disabled\', true);\r\n                $(this).parent().parent().find(\'table inp" +
                        "ut\').prop(\'checked\', false);\r\n            }\r\n        });\r\n\r\n        $(document).o" +
                        "n(\'change\', \'#permission_");

                __w.Write(System.Web.HttpUtility.HtmlEncode(5));

                __w.Write("\', function () {\r\n            if ($(this).prop(\'checked\')) {\r\n                $(thi" +
                        "s).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n                " +
                        "$(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n            }\r" +
                        "\n            else {\r\n                $(this).parent().parent().find(\'table input" +
                        "\').prop(\'disabled\', true);\r\n                $(this).parent().parent().find(\'table inp" +
                        "ut\').prop(\'checked\', false);\r\n            }\r\n        });\r\n\r\n        $(document).o" +
                        "n(\'change\', \'#permission_");

                __w.Write(System.Web.HttpUtility.HtmlEncode(29));

                __w.Write("\', function () {\r\n            if ($(this).prop(\'checked\')) {\r\n                $(thi" +
                        "s).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n                " +
                        "$(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n            }\r" +
                        "\n            else {\r\n                $(this).parent().parent().find(\'table input" +
                        "\').prop(\'disabled\', true);\r\n                $(this).parent().parent().find(\'table inp" +
                        "ut\').prop(\'checked\', false);\r\n            }\r\n        });\r\n\r\n        $(document).o" +
                        "n(\'change\', \'#permission_");

                __w.Write(System.Web.HttpUtility.HtmlEncode(44));

                __w.Write("\', function () {\r\n            if ($(this).prop(\'checked\')) {\r\n                $(thi" +
                        "s).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n                " +
                        "$(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n            }\r" +
                        "\n            else {\r\n                $(this).parent().parent().find(\'table input" +
                        "\').prop(\'disabled\', true);\r\n                $(this).parent().parent().find(\'table inp" +
                        "ut\').prop(\'checked\', false);\r\n            }\r\n        });\r\n\r\n        $(document).o" +
                        "n(\'change\', \'#permission_");

                __w.Write(System.Web.HttpUtility.HtmlEncode(15));

                __w.Write("\', function () {\r\n            if ($(this).prop(\'checked\')) {\r\n                $(thi" +
                        "s).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n                " +
                        "$(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n            }\r" +
                        "\n            else {\r\n                $(this).parent().parent().find(\'table input" +
                        "\').prop(\'disabled\', true);\r\n                $(this).parent().parent().find(\'table inp" +
                        "ut\').prop(\'checked\', false);\r\n            }\r\n        });\r\n\r\n        $(document).o" +
                        "n(\'change\', \'#permission_");

                // Last of the six ids. The changepermission branch writes the same list, so a
                // checkbox that needs this behaviour in both dialogs must be listed in both
                // places.
                __w.Write(System.Web.HttpUtility.HtmlEncode(53));

                __w.Write("\', function () {\r\n            if ($(this).prop(\'checked\')) {\r\n                $(thi" +
                        "s).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n                " +
                        "$(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n            }\r" +
                        "\n            else {\r\n                $(this).parent().parent().find(\'table input" +
                        "\').prop(\'disabled\', true);\r\n                $(this).parent().parent().find(\'table inp" +
                        "ut\').prop(\'checked\', false);\r\n            }\r\n        });\r\n    </script>\r\n    ");

                System.Web.UI.Control __ctrl;
                // Index 4 holds the add-permission form.
                __ctrl = parameterContainer.Controls[4];
                __ctrl.RenderControl(__w);

                __w.Write("\r\n");
                return;
            }

            // Branch for the change-permission dialog. It uses the same six handlers and nowrap
            // rule as the add-permission branch, scoped to #frmchangepermission, and takes its
            // form from index 5.
            if (((this.IsPostBack == false) 
                        && (this.Request["action"] == "changepermission")))
            {

                __w.Write("\r\n    <style type=\"text/css\">\r\n        #frmchangepermission * {\r\n            whit" +
                        "e-space: nowrap;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n " +
                        "       $(document).on(\'change\', \'#permission_");

                __w.Write(System.Web.HttpUtility.HtmlEncode(1));

                __w.Write("\', function () {\r\n            if ($(this).prop(\'checked\')) {\r\n                $(thi" +
                        "s).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n                " +
                        "$(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n            }\r" +
                        "\n            else {\r\n                $(this).parent().parent().find(\'table input" +
                        "\').prop(\'disabled\', true);\r\n                $(this).parent().parent().find(\'table inp" +
                        "ut\').prop(\'checked\', false);\r\n            }\r\n        });\r\n\r\n        $(document).o" +
                        "n(\'change\', \'#permission_");

                __w.Write(System.Web.HttpUtility.HtmlEncode(5));

                __w.Write("\', function () {\r\n            if ($(this).prop(\'checked\')) {\r\n                $(thi" +
                        "s).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n                " +
                        "$(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n            }\r" +
                        "\n            else {\r\n                $(this).parent().parent().find(\'table input" +
                        "\').prop(\'disabled\', true);\r\n                $(this).parent().parent().find(\'table inp" +
                        "ut\').prop(\'checked\', false);\r\n            }\r\n        });\r\n\r\n        $(document).o" +
                        "n(\'change\', \'#permission_");

                __w.Write(System.Web.HttpUtility.HtmlEncode(29));

                __w.Write("\', function () {\r\n            if ($(this).prop(\'checked\')) {\r\n                $(thi" +
                        "s).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n                " +
                        "$(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n            }\r" +
                        "\n            else {\r\n                $(this).parent().parent().find(\'table input" +
                        "\').prop(\'disabled\', true);\r\n                $(this).parent().parent().find(\'table inp" +
                        "ut\').prop(\'checked\', false);\r\n            }\r\n        });\r\n\r\n        $(document).o" +
                        "n(\'change\', \'#permission_");

                __w.Write(System.Web.HttpUtility.HtmlEncode(44));

                __w.Write("\', function () {\r\n            if ($(this).prop(\'checked\')) {\r\n                $(thi" +
                        "s).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n                " +
                        "$(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n            }\r" +
                        "\n            else {\r\n                $(this).parent().parent().find(\'table input" +
                        "\').prop(\'disabled\', true);\r\n                $(this).parent().parent().find(\'table inp" +
                        "ut\').prop(\'checked\', false);\r\n            }\r\n        });\r\n\r\n        $(document).o" +
                        "n(\'change\', \'#permission_");

                __w.Write(System.Web.HttpUtility.HtmlEncode(15));

                __w.Write("\', function () {\r\n            if ($(this).prop(\'checked\')) {\r\n                $(thi" +
                        "s).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n                " +
                        "$(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n            }\r" +
                        "\n            else {\r\n                $(this).parent().parent().find(\'table input" +
                        "\').prop(\'disabled\', true);\r\n                $(this).parent().parent().find(\'table inp" +
                        "ut\').prop(\'checked\', false);\r\n            }\r\n        });\r\n\r\n        $(document).o" +
                        "n(\'change\', \'#permission_");

                __w.Write(System.Web.HttpUtility.HtmlEncode(53));

                __w.Write("\', function () {\r\n            if ($(this).prop(\'checked\')) {\r\n                $(thi" +
                        "s).parent().parent().find(\'table input\').removeAttr(\'disabled\');\r\n                " +
                        "$(this).parent().parent().find(\'table input\').prop(\'checked\', true);\r\n            }\r" +
                        "\n            else {\r\n                $(this).parent().parent().find(\'table input" +
                        "\').prop(\'disabled\', true);\r\n                $(this).parent().parent().find(\'table inp" +
                        "ut\').prop(\'checked\', false);\r\n            }\r\n        });\r\n    </script>\r\n    ");

                System.Web.UI.Control __ctrl;
                // Index 5 holds the change-permission form. Its checkboxes must use the same
                // permission_ ids as the script above, or the handlers find nothing.
                __ctrl = parameterContainer.Controls[5];
                __ctrl.RenderControl(__w);

                __w.Write("\r\n");
                return;
            }

            // Branch for changing the ticket types linked to teams. The choice travels back in
            // #typeids.
            if (((this.IsPostBack == false) 
                        && (this.Request["action"] == "alterteamstypes")))
            {

                // The .selectedteam rule gives highlighted rows a light blue background. setids()
                // runs on ready and after every change inside a #ttypes row. It collects the
                // data-tid of each row whose input is checked and writes them to #typeids, joined
                // by commas. If only a row with data-tid 12 is checked the value is "12"; if none
                // are checked it is an empty string.
                __w.Write("\r\n\r\n<style type=\"text/css\">\r\n    .selectedteam\r\n    {\r\n        background-c" +
                        "olor: lightblue;   \r\n    }\r\n</style>\r\n\r\n<script type=\"text/javascript\">\r\n    $(doc" +
                        "ument).ready(function () {\r\n        setids();\r\n    });\r\n\r\n    $(document).off(\'c" +
                        "hange\', \'#ttypes tr\');\r\n    $(document).on(\'change\', \'#ttypes tr\', function () {\r\n" +
                        "        setids();\r\n    });\r\n\r\n    function setids() {\r\n        var ids = \'\';\r" +
                        "\n        $(\'#ttypes tr\').each(function () {\r\n            if ($(this).find(\'input" +
                        "\').prop(\'checked\')) {\r\n                if (ids != \'\') ids += \',\';\r\n               " +
                        " ids += $(this).find(\'input\').data(\'tid\');\r\n            }\r\n        });\r\n        " +
                        "$(\'#typeids\').val(ids);\r\n    }\r\n</script>\r\n\r\n    ");

                System.Web.UI.Control __ctrl;
                // Index 6 holds the team and type form for this action.
                __ctrl = parameterContainer.Controls[6];
                __ctrl.RenderControl(__w);

                __w.Write("    \r\n");
                return;
            }

            // Branch for the agent list that the addadclients script opens with
            // action=copyfromagent. That script's callback reads the JSON reply that the dialog
            // produces.
            if (((this.IsPostBack == false) 
                        && (this.Request["action"] == "copyfromagent")))
            {

                // The first button in the dialog's button set is disabled on load and after every
                // filter change, and it is enabled only when #agentselect changes. The button can
                // therefore be pressed only after an explicit choice. Typing in #agentsearchtxt is
                // debounced to 500 ms. A custom :Contains selector registered on jQuery matches
                // option text regardless of case, so "desk" matches "Helpdesk Admin".
                // refillAgentlist shows every option when the search is empty. Otherwise it hides
                // them all and shows only the matches, and in both cases it clears the current
                // selection.
                __w.Write("\r\n<style type=\"text/css\">\r\n      \r\n    #agentsearch {\r\n        float: left;  " +
                        "      \r\n        max-height: 160px;        \r\n        width: 100%;\r\n        bo" +
                        "rder-bottom: 1px solid #a5a5a5;\r\n        margin-bottom: 5px;\r\n    }\r\n    #agent" +
                        "searchtxt \r\n    {\r\n        float: left;        \r\n        max-height: 160px;    " +
                        "    \r\n        width: 98%;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n   " +
                        " $(document).ready(function () {\r\n        $(\".ui-dialog-buttonset button:first-chi" +
                        "ld\").addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button:first-" +
                        "child\").prop(\"disabled\", true);\r\n    });\r\n\r\n    $(document).on(\'keyup\', \'#agents" +
                        "earchtxt\', function () {\r\n        clearTimeout(window.timeout);\r\n        window.time" +
                        "out = setTimeout(function () { refillAgentlist(); }, 500);\r\n    });\r\n\r\n    jQuery.e" +
                        "xpr[\':\'].Contains = function (a, i, m) {\r\n        return (a.textContent || a.innerT" +
                        "ext || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n    };\r\n\r\n    function r" +
                        "efillAgentlist() {\r\n        var search = $(\'#agentsearchtxt\').val();\r\n        if (" +
                        "search == \'\') $(\"#agentselect option\").show();\r\n        else {\r\n            $(\"#ag" +
                        "entselect option\").hide();\r\n            $(\"#agentselect option:Contains(\'\" + search + " +
                        "\"\')\").show();\r\n        }\r\n        $(\"#agentselect option\").removeAttr(\'selected\'" +
                        ");\r\n        $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disable" +
                        "d\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r" +
                        "\n    }\r\n\r\n    $(document).off(\'change\', \'#agentselect\');\r\n    $(document).on(\'ch" +
                        "ange\', \'#agentselect\', function () {\r\n        $(\".ui-dialog-buttonset button:first" +
                        "-child\").removeClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-buttonset button" +
                        ":first-child\").removeAttr(\'disabled\');\r\n    });\r\n</script>\r\n\r\n    ");

                System.Web.UI.Control __ctrl;
                // Index 7 holds the agent list that the filter above narrows.
                __ctrl = parameterContainer.Controls[7];
                __ctrl.RenderControl(__w);

                __w.Write("\r\n");
                return;
            }

            // Branch for choosing an agent to transfer from. It uses the same filter as
            // copyfromagent, with a few small differences.
            if (((this.IsPostBack == false) 
                        && (this.Request["action"] == "transferfromagent")))
            {

                // Here #DialogLoader loses its padding, and a click handler on #agentselect
                // enables the first dialog button instead of a change handler. refillAgentlist in
                // this script does not remove existing selections; it only re-disables the button
                // after each filter change.
                __w.Write("\r\n<style type=\"text/css\">\r\n    #DialogLoader {\r\n        padding: 0;\r\n    }" +
                        "\r\n    #agentsearch {\r\n        float: left;        \r\n        max-height: 160px" +
                        ";        \r\n        width: 100%;\r\n        border-bottom: 1px solid #a5a5a5;\r\n   " +
                        "     margin-bottom: 5px;\r\n    }\r\n    #agentsearchtxt \r\n    {\r\n        float: lef" +
                        "t;        \r\n        max-height: 160px;        \r\n        width: 98%;\r\n    }\r\n</s" +
                        "tyle>\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n      " +
                        "  $(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");\r\n     " +
                        "   $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);\r\n    });" +
                        "\r\n\r\n    $(document).on(\'keyup\', \'#agentsearchtxt\', function () {\r\n        clearTi" +
                        "meout(window.timeout);\r\n        window.timeout = setTimeout(function () { refillAgent" +
                        "list(); }, 500);\r\n    });\r\n\r\n    jQuery.expr[\':\'].Contains = function (a, i, m) {\r\n     " +
                        "   return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase" +
                        "()) >= 0;\r\n    };\r\n\r\n    function refillAgentlist() {\r\n        var search = $(\'#age" +
                        "ntsearchtxt\').val();\r\n        if (search == \'\') $(\"#agentselect option\").show();\r\n      " +
                        "  else {\r\n            $(\"#agentselect option\").hide();\r\n            $(\"#agentselect " +
                        "option:Contains(\'\" + search + \"\')\").show();\r\n        }\r\n        $(\".ui-dialog-butto" +
                        "nset button:first-child\").addClass(\"ui-state-disabled\");\r\n        $(\".ui-dialog-bu" +
                        "ttonset button:first-child\").prop(\"disabled\", true);\r\n    }\r\n\r\n    $(document).o" +
                        "ff(\'click\', \'#agentselect\');\r\n    $(document).on(\'click\', \'#agentselect\', function ()" +
                        " {\r\n        $(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disab" +
                        "led\");\r\n        $(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", fals" +
                        "e);\r\n    });\r\n</script>\r\n\r\n    ");

                System.Web.UI.Control __ctrl;
                // Index 8 holds the agent list for this transfer dialog.
                __ctrl = parameterContainer.Controls[8];
                __ctrl.RenderControl(__w);

                __w.Write("\r\n");
                return;
            }

            // Branch for editing one user's data. Its script handles the picture upload, the team
            // and leader choices, and marking edited rows.
            if (((this.IsPostBack == false) 
                        && (this.Request["action"] == "editclientdata")))
            {

                // On ready, every input and textarea inside #edituseradtable is disabled, so those
                // values are shown but cannot be edited. When #addata exists, #frmeditclientdata
                // is widened to 850px. teamselect() and leaderselect() run once so that #teams and
                // #leaders match the boxes already checked.
                __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        " +
                        "$(\'#edituseradtable input, #edituseradtable textarea\').attr(\'disabled\', \'disabled\');" +
                        "\r\n        if ($(\'#addata\').length != 0) $(\'#frmeditclientdata\').css(\'width\', " +
                        "\'850px\');\r\n\r\n        teamselect();\r\n        leaderselect();\r\n    });\r\n    $(do" +
                        "cument).off(\'click\', \'#newuserpic\');\r\n    $(document).on(\'click\', \'#newuserpic\', " +
                        "function (e) {\r\n        e.preventDefault();\r\n        initFileUpload(\'");

                __w.Write(LS.General.PathPrefix());

                // The upload target is this page with action=uploadhduserimage. That branch,
                // further down, renders the body of the upload frame on its first load.
                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=uploadhduserimage&id=" +
                        "");

                // The user id from the request is HTML-encoded and then placed inside the script's
                // quoted upload URL.
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));

                // The .team and .leader handlers and the hidden-list builders are the same as in
                // the team dialogs. Checking a team enables its leader box; unchecking it clears
                // and disables that box, and both lists are rebuilt.
                __w.Write("\');\r\n        openFileUploadDialog();\r\n    });\r\n\r\n    $(document).off(\'click\'" +
                        ", \'.team\');\r\n    $(document).on(\'click\', \'.team\', function () {\r\n        if ($(thi" +
                        "s).prop(\'checked\')) {\r\n            $(this).closest(\'tr\').find(\'.leaderlbl\').css(\'c" +
                        "olor\', " +
                        "\'inherit\');\r\n            $(this).closest(\'tr\').find(\'.leader\').removeAttr(\'disable" +
                        "d\');\r\n        }\r\n        else {\r\n            $(this).closest(\'tr\').find(\'.leaderlb" +
                        "l\').css(\'color\', \'#aaa\');\r\n            $(this).closest(\'tr\').find(\'.leader\').attr(\'d" +
                        "isabled\', \'disabled\');\r\n            $(this).closest(\'tr\').find(\'.leader\').attr(\'checke" +
                        "d\', false);\r\n            leaderselect();\r\n        }\r\n        teamselect();\r\n  " +
                        "  });\r\n\r\n    $(document).off(\'click\', \'.leader\');\r\n    $(document).on(\'click\', " +
                        "\'.leader\', function () {\r\n        leaderselect();\r\n    });\r\n\r\n    function teams" +
                        "elect() {\r\n        var ids = \'\';\r\n        $(\'.team:checked\').each(function () {\r\n" +
                        "            if (ids != \'\') ids += \',\';\r\n            ids += $(this).val();\r\n      " +
                        "  });\r\n        $(\'#teams\').val(ids);\r\n    }\r\n\r\n    function leaderselect() {\r\n   " +
                        "     var ids = \'\';\r\n        $(\'.leader:checked\').each(function () {\r\n           " +
                        " if (ids != \'\') ids += \',\';\r\n            ids += $(this).val();\r\n        });\r\n    " +
                        "    $(\'#leaders\').val(ids);\r\n    }\r\n\r\n    $(document).off(\'click\', \'#selectallteam" +
                        "s\');\r\n    $(document).on(\'click\', \'#selectallteams\', function (e) {\r\n        e.pre" +
                        "ventDefault();\r\n        if ($(this).attr(\'data-all\') == \'0\') {\r\n            $" +
                        "(\'#agentteamstbl .team:not(:checked)\').trigger(\'click\');\r\n            //            $(" +
                        "\'#agentteamstbl .leader:unchecked\').trigger(\'click\');\r\n            $(this).attr(\'d" +
                        "ata-all\', \'1\');\r\n            $(this).html(\'<img src=\"");

                // The label icons use the PathPrefix value as their root, as in the team dialogs.
                __w.Write(LS.General.PathPrefix());

                __w.Write("images/red_cross.png\" width=\"16\" height=\"16\"/>&nbsp; Deselect all teams\');\r\n    " +
                        "    }\r\n        else {\r\n            $(\'#agentteamstbl .team:checked\').trigger(\'cl" +
                        "ick\');\r\n            $(\'#agentteamstbl .leader:checked\').trigger(\'click\');\r\n      " +
                        "      $(this).attr(\'data-all\', \'0\');\r\n            $(this).html(\'<img src=\"");

                __w.Write(LS.General.PathPrefix());

                __w.Write("images/tick.png\" />&nbsp; Select all teams\');\r\n            $(\'#selectallleader\').ht" +
                        "ml(\'<img src=\"");

                __w.Write(LS.General.PathPrefix());

                __w.Write("images/tick.png\" width=\"16\" height=\"16\"/>&nbsp; Select all leaders\');\r\n        " +
                        "}\r\n    });\r\n\r\n    $(document).off(\'click\', \'#selectallleader\');\r\n    $(document" +
                        ").on(\'click\', \'#selectallleader\', function (e) {\r\n        e.preventDefault();\r\n   " +
                        "     if ($(this).attr(\'data-all\') == \'0\') {\r\n            $(\'#agentteamstbl .team" +
                        ":not(:checked)\').trigger(\'click\');\r\n            $(\'#agentteamstbl .leader:uncheck" +
                        "ed\').trigger(\'click\');\r\n            $(this).attr(\'data-all\', \'1\');\r\n            " +
                        "$(\'#selectallteams\').html(\'<img src=\"");

                __w.Write(LS.General.PathPrefix());

                __w.Write("images/red_cross.png\" width=\"16\" height=\"16\"/>&nbsp; Deselect all teams\');\r\n    " +
                        "        $(this).html(\'<img src=\"");

                __w.Write(LS.General.PathPrefix());

                __w.Write("images/red_cross.png\" width=\"16\" height=\"16\"/>&nbsp; Deselect all leaders\');\r\n" +
                        "        }\r\n        else {\r\n            $(\'#agentteamstbl .leader:checked\').trigge" +
                        "r(\'click\');\r\n            $(this).attr(\'data-all\', \'0\');\r\n            $(this).html" +
                        "(\'<img src=\"");

                __w.Write(LS.General.PathPrefix());

                // Clicking an image inside a form table clicks the checkbox just before it, so the
                // image acts as that checkbox's label. Typing in any table input or textarea
                // checks the checkbox in the same row, so every edited row ends up with its
                // checkbox set. Deleting the picture sets #delimg to '1', puts #picture's
                // data-oldsrc back as its src, and hides #imgInfo. The actual removal is carried
                // by the #delimg value.
                __w.Write("images/tick.png\" width=\"16\" height=\"16\"/>&nbsp; Select all leaders\');\r\n        }" +
                        "\r\n    });\r\n\r\n    $(document).off(\'click\', \'#frmeditclientdata table img\');\r\n   " +
                        " $(document).on(\'click\', \'#frmeditclientdata table img\', function () {\r\n        i" +
                        "f ($(this).prev().is(\'input:checkbox\')) $(this).prev().trigger(\'click\');\r\n    });\r" +
                        "\n    $(document).off(\'keyup\', \'#frmeditclientdata table input, #frmeditclientdata t" +
                        "able textarea\');\r\n    $(document).on(\'keyup\', \'#frmeditclientdata table input, #frme" +
                        "ditclientdata table textarea\', function () {\r\n        $(this).closest(\'tr\').find(" +
                        "\'input:checkbox\').prop(\'checked\', true);\r\n    });\r\n\r\n    $(document).on(\'click\', " +
                        "\'#frmeditclientdata #imgInfo #imgDel\', function (e) {\r\n        e.preventDefault();" +
                        "\r\n        $(\'#frmeditclientdata #delimg\').val(\'1\');\r\n        $(\'#frmeditclientdata " +
                        "#picture\').attr(\'src\', $(\'#frmeditclientdata #picture\').attr(\'data-oldsrc\'));\r\n   " +
                        "     $(\'#frmeditclientdata #imgInfo\').hide();\r\n    });\r\n</script>\r\n    ");

                System.Web.UI.Control __ctrl;
                // Index 9 holds the edit form that these handlers act on.
                __ctrl = parameterContainer.Controls[9];
                __ctrl.RenderControl(__w);

                __w.Write("\r\n");
                return;
            }

            // Branch for the upload frame that editclientdata opens. It writes its own body
            // element, colored for the current user.
            if (((this.IsPostBack == false) 
                        && (this.Request["action"] == "uploadhduserimage")))
            {
             // LS.User.Current() is read once, and its DarkMode value decides both colors below.
             bool darkModeActive = LS.User.Current().DarkMode;

                __w.Write("\r\n    <body style=\"background: ");

                // Dark mode gives a dark background with white text; otherwise the background is
                // white and the text black.
                __w.Write(darkModeActive ? "#1D2125" : "#ffffff");

                __w.Write("; color: ");

                __w.Write(darkModeActive ? "#ffffff" : "#000000");

                __w.Write(";\">\r\n    ");

                System.Web.UI.Control __ctrl;
                // Index 10 holds the upload control, placed inside the body element written above.
                __ctrl = parameterContainer.Controls[10];
                __ctrl.RenderControl(__w);

                __w.Write("\r\n    </body>\r\n");
                return;
            }

            // Branch for the user information dialog. It runs one query and writes a fixed heading
            // and table, without rendering any child of the container.
            if (((this.IsPostBack == false) 
                        && (this.Request["action"] == "userinfo")))
            {

                // The query takes no parameters and has no WHERE clause, so Rows[0] is simply the
                // first row the join returns. The outer joins keep users that have no matching
                // agent or directory row, with nulls in those columns. If the result is empty,
                // Rows[0] throws IndexOutOfRangeException and the render fails.
                System.Data.DataRow data = LS.DB.ExecuteDataset(@"SELECT htblusers.email, htblusers.img, htblusers.name, htblusers.metrocolor, htblusers.description, htblusers.address, htblusers.telephone, htblusers.mobile, htblusers.fax, 
                    htblusers.company, htblagents.active, htblagents.footer, tblADusers.Username AS ADusername, tblADusers.Userdomain AS ADuserdomain, htblcustomticketfilters.title,
                    htblusers.userdomain, htblusers.username
                    FROM         htblusers LEFT OUTER JOIN
                    htblagents ON htblusers.userid = htblagents.userid LEFT OUTER JOIN
                    tblADusers ON htblusers.username = tblADusers.Username", System.Array.Empty<System.Data.IDbDataParameter>()).Rows[0];

                __w.Write("\r\n    <h2>User data</h2>\r\n    <table style=\"font-family:Arial, Helvetica, sans-s" +
                        "erif;font-size: 12px;\">\r\n        \r\n        <tr>\r\n            <td></td>\r\n        <" +
                        "/tr>\r\n    </table>\r\n");
                // This branch uses no child of the container, so no index is set aside for it and
                // the next branch continues at index 11.
                return;
            }

            // Branch for choosing local users to add. It writes only the link color rule for
            // #selectuserfrm, with no search script, and renders the form from index 11.
            if (((this.Request["action"] == "addlocalclients") 
                        && (this.IsPostBack == false)))
            {

                __w.Write("\r\n<style type=\"text/css\">\r\n            \r\n    #selectuserfrm a {\r\n        color: #0" +
                        "084B4;\r\n    }\r\n            \r\n</style>\r\n\r\n    ");

                System.Web.UI.Control __ctrl;
                __ctrl = parameterContainer.Controls[11];
                __ctrl.RenderControl(__w);

                __w.Write("\r\n    \r\n");
                return;
            }

            // This test does not check IsPostBack, so the block is written on postbacks too.
            if ((this.Request["action"] == "oldwebroles"))
            {

                // The script removes the first button of the dialog that holds #oldwebrolesfrm,
                // two levels up, and sets the label of the remaining buttons to "Close", so the
                // dialog can only be closed, not confirmed.
                __w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n   " +
                        "         $(\'#oldwebrolesfrm\').parent().parent().find(\'.ui-dialog-buttonset button:f" +
                        "irst-child\').remove();\r\n            $(\'#oldwebrolesfrm\').parent().parent().find(\'.u" +
                        "i-dialog-buttonset button span\').html(\'Close\');\r\n        });\r\n    </script>\r\n   " +
                        " ");

                System.Web.UI.Control __ctrl;
                // Index 12 holds the old web roles listing.
                __ctrl = parameterContainer.Controls[12];
                __ctrl.RenderControl(__w);

                __w.Write("\r\n");
                return;
            }

            // Branch for managing the members of one role. Every URL and call in its script is
            // tied to the role id from the request.
            if (((this.Request["action"] == "changemembers") 
                        && (this.IsPostBack == false)))
            {

                // On ready, #dialogOK is removed and #dialogCancel is relabelled "Close", since
                // each button below posts its change at once. #addRoleMembers opens a nested
                // dialog for adding Windows groups, with a URL that starts with the PathPrefix
                // value.
                __w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function() {\r\n   " +
                        "         $(\'#dialogOK\').remove();\r\n            $(\'#dialogCancel\').text(\'Close\')" +
                        ";\r\n        });\r\n\r\n        $(document).off(\'click\', \'#addRoleMembers\');\r\n     " +
                        "   $(document).on(\'click\', \'#addRoleMembers\', function (e) {\r\n            e.prev" +
                        "entDefault();\r\n            StandardAppendDialog(\'");

                __w.Write(LS.General.PathPrefix());

                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addrolemembers&roleid=" +
                        "");

                // The request's id, HTML-encoded, is written as the role id into every URL and
                // call of this script, so all of them act on the same role.
                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));

                // The callback parses the JSON reply. On error it replaces any earlier .verror
                // message in the button pane with data.Emsg and returns false. On success it
                // appends the returned members and returns true, so StandardAppendDialog can tell
                // the two outcomes apart.
                __w.Write("\', \'Add Windows Groups to Role\', function (data) {\r\n                data = JSON.p" +
                        "arse(data);\r\n                if (data.Error) {\r\n                    $(\".ui-dialog-b" +
                        "uttonpane .verror\").remove();\r\n                    $(\".ui-dialog-buttonpane\").prep" +
                        "end(\"<div style=\'float: left;\' class=\'verror\' data-cy=\'errormessage\'>  <span class=" +
                        "\'rred\'>\" + data.Emsg + \"</span><br></div>\");\r\n                    return false;\r" +
                        "\n                }\r\n                else {\r\n                    addRowsToRoleGroup" +
                        "sTable(data.ReturnValues);\r\n                    return true;\r\n                }\r" +
                        "\n            });\r\n        });\r\n\r\n        $(document).off(\'click\', \'#addCustomRole" +
                        "Member\');\r\n        $(document).on(\'click\', \'#addCustomRoleMember\', function (e) {" +
                        "\r\n            e.preventDefault();\r\n            StandardAppendDialog(\'");

                __w.Write(LS.General.PathPrefix());

                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addcustomrolemember&ro" +
                        "leid=");

                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));

                // The custom member dialog works the same way, except that its error message is
                // placed in the pane of the dialog holding .appendDialog rather than in every
                // button pane.
                __w.Write("\', \'Add Custom User or Group to this role\', function (data) {\r\n                dat" +
                        "a = JSON.parse(data);\r\n                if (data.Error) {\r\n                    $(" +
                        "\'.appendDialog\').parent().find(\'.ui-dialog-buttonpane .verror\').remove();\r\n           " +
                        "         $(\'.appendDialog\').parent().find(\'.ui-dialog-buttonpane\').prepend(\"<div " +
                        "style=\'float: left;\' class=\'verror\' data-cy=\'errormessage\'>  <span class=\'rred\'>\" + dat" +
                        "a.Emsg + \"</span><br></div>\");\r\n                    return false;\r\n               " +
                        " }\r\n                else {\r\n                    addRowsToRoleGroupsTable(data.Retur" +
                        "nValues);\r\n                    return true;\r\n                }\r\n            });\r" +
                        "\n        });\r\n\r\n        $(document).off(\'click\', \'#clearRoleMembers\');\r\n       " +
                        " $(document).on(\'click\', \'#clearRoleMembers\', function (e) {\r\n            e.preven" +
                        "tDefault();\r\n            CustomConfirmdialog(\'Are you sure you want to remove all m" +
                        "embers from this role?\', function (data) {\r\n                if (data) {\r\n              " +
                        "      $.post(\'");

                __w.Write(LS.General.PathPrefix());

                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=clearrolemembers\', { " +
                        "roleid: \'");

                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));

                // Clearing asks for confirmation first, then posts the role id to
                // action=clearrolemembers. On success it removes every row except the hidden
                // .dummy template, hides the table, shows #noRoleMembers and refreshes the summary
                // in the main table. On failure it shows data.Emsg in an alert.
                __w.Write("\' }, function (data) {\r\n                        data = JSON.parse(data);\r\n           " +
                        "             if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n             " +
                        "           else {\r\n                            $(\'#roleMembersTable tbody tr:not(.d" +
                        "ummy)\').remove();\r\n                            $(\'#roleMembersTable\').hide();\r\n     " +
                        "                       $(\'#noRoleMembers\').show();\r\n                            setR" +
                        "oleGroupsInMainTable(\'");

                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));

                __w.Write("\');\r\n                        }\r\n                    });\r\n                }\r\n   " +
                        "             else return false;\r\n            });\r\n        });\r\n\r\n        $(docume" +
                        "nt).off(\'click\', \'.deleteRoleMember\');\r\n        $(document).on(\'click\', \'.deleteRo" +
                        "leMember\', function (e) {\r\n            e.preventDefault();\r\n            var roleTr =" +
                        " $(this).closest(\'tr\');\r\n            var memberId = roleTr.attr(\'data-memberid\');\r\n" +
                        "            var memberName = roleTr.find(\'.roleMemberName\').text();\r\n            C" +
                        "ustomConfirmdialog(\'Are you sure you want to remove this group from this role?\', funct" +
                        "ion (data) {\r\n                if (data) {\r\n                    $.post(\'");

                __w.Write(LS.General.PathPrefix());

                __w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=deleterolemember\', { " +
                        "memberid: memberId, roleid: \'");

                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));

                // Deleting posts the row's data-memberid, the role id and the member's shown name
                // to action=deleterolemember. On success only that row is removed. When no rows
                // but .dummy remain, the table is hidden and #noRoleMembers is shown. The rows are
                // then sorted again and the summary refreshed.
                __w.Write("\', membername: memberName }, function (data) {\r\n                        data = JSON." +
                        "parse(data);\r\n                        if (data.Error) CustomAlert(data.Emsg, \'Error\'" +
                        ", \'error\');\r\n                        else {\r\n                            roleTr.re" +
                        "move();\r\n                            if ($(\'#roleMembersTable tbody tr:not(.dummy)\').leng" +
                        "th === 0) {\r\n                                $(\'#roleMembersTable\').hide();\r\n        " +
                        "                        $(\'#noRoleMembers\').show();\r\n                            }\r" +
                        "\n                            sortMembersTable();\r\n                            setRol" +
                        "eGroupsInMainTable(\'");

                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));

                // addRowsToRoleGroupsTable clones the hidden .dummy row as a template for each
                // entry and clears its class and style, which makes it visible. Each key becomes
                // data-memberid and each value becomes the name and its title. For example,
                // {"12":"Sales"} adds a row with data-memberid 12 that shows "Sales".
                __w.Write("\');\r\n                        }\r\n                    });\r\n                }\r\n " +
                        "               else return false;\r\n            });\r\n        });\r\n\r\n        funct" +
                        "ion addRowsToRoleGroupsTable(returnValues) {\r\n            $.each(returnValues, fun" +
                        "ction (index, value) {\r\n                var dummyCopy = $(\'#roleMembersTable .dummy\')" +
                        ".clone();\r\n                dummyCopy.attr(\'class\', \'\').attr(\'style\', \'\').attr(" +
                        "\'data-memberid\', index);\r\n                dummyCopy.find(\'.roleMemberName\').attr(" +
                        "\'title\', value).text(value);\r\n                $(\'#roleMembersTable tbody\').append(" +
                        "dummyCopy);\r\n            });\r\n\r\n            $(\'#roleMembersTable\').show();\r\n   " +
                        "         $(\'#noRoleMembers\').hide();\r\n            sortMembersTable();\r\n           " +
                        " setRoleGroupsInMainTable(\'");

                __w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["id"]));

                // setRoleGroupsInMainTable builds a short and a long member list from the trimmed
                // text of the rows. With rows A, B, C, D and E, short is "A, B, C..." and long is
                // "A, B, C, D, E". It finds the .permissionid cell in #tblpermissions whose text
                // equals the role id, writes short into the next cell and long into its title.
                // sortMembersTable orders the rows by name with localeCompare. If the dialog's
                // height plus 50 plus its top exceeds the window height, for example 600+50+200 >
                // 700, the dialog's top is moved to the current scroll position.
                __w.Write("\');\r\n        }\r\n\r\n        function setRoleGroupsInMainTable(roleId) {\r\n        " +
                        "    var short = \'\';\r\n            var long = \'\';\r\n            var counter = 0;\r" +
                        "\n            $(\'#roleMembersTable tbody tr:not(.dummy)\').each(function () {\r\n      " +
                        "          if (counter > 0) {\r\n                    if (counter < 3) {\r\n             " +
                        "           short += \', \';\r\n                    }\r\n                    long += " +
                        "\', \';\r\n                }\r\n                if (counter < 3) short += $(this).text().t" +
                        "rim();\r\n                if (counter == 3) {\r\n                    short += \'...\';\r\n " +
                        "               }\r\n                long += $(this).text().trim();\r\n\r\n               " +
                        " counter++;\r\n            });\r\n            $(\'#tblpermissions \').find(\'.permis" +
                        "sionid\').filter(function () {\r\n                return $(this).text() === roleId;\r\n " +
                        "           }).next().text(short).attr(\'title\', long);\r\n        }\r\n\r\n        functio" +
                        "n sortMembersTable() {\r\n            var tbody = $(\'#roleMembersTable tbody\');\r\n       " +
                        "      tbody.find(\'tr\').sort(function (a, b) {\r\n                 return $(\'td.ro" +
                        "leMemberName\', a).text().localeCompare($(\'td.roleMemberName\', b).text());\r\n          " +
                        "   }).appendTo(tbody);\r\n            if (parseInt($(\'#DialogLoader\').height()) + 50 + " +
                        "parseInt($(\'#DialogLoader\').parent().css(\'top\')) > parseInt($(window).height())) {" +
                        "\r\n                $(\'#DialogLoader\').parent().css(\'top\', parseInt($(window).scroll" +
                        "Top()) + \'px\');\r\n            }\r\n        }\r\n    </script>\r\n    ");

                System.Web.UI.Control __ctrl;
                // Index 13 holds the role members table, including its hidden .dummy template row.
                __ctrl = parameterContainer.Controls[13];
                __ctrl.RenderControl(__w);

                __w.Write("\r\n");
                return;
            }

            // Renders only the child at index 14. The script that opens this dialog and reads its
            // JSON reply is the one in the changemembers branch.
            if (((this.Request["action"] == "addcustomrolemember") 
                        && (this.IsPostBack == false)))
            {

                System.Web.UI.Control __ctrl;
                __ctrl = parameterContainer.Controls[14];
                __ctrl.RenderControl(__w);

                __w.Write("\r\n");
                return;
            }

            // Renders only the child at index 15, which the changemembers script opens for adding
            // Windows groups to a role.
            if (((this.Request["action"] == "addrolemembers") 
                        && (this.IsPostBack == false)))
            {

                System.Web.UI.Control __ctrl;
                __ctrl = parameterContainer.Controls[15];
                __ctrl.RenderControl(__w);

                // As the last test, this branch ends the method at its closing braces instead of a
                // return statement. Index 15 is the highest child index the method uses.
                __w.Write("\r\n");

            }
        }
    }
}
