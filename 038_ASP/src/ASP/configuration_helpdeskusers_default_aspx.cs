/*
 * Builds the helpdesk users configuration page from three parts: head markup with stylesheets,
 * scripts and a large inline script, and body markup with a teams table, a roles table, a paged
 * users list and a CSV import form. The constructor records the page's virtual path and, once per
 * process, its file dependencies. FrameworkInitialize builds the control tree, which registers two
 * content templates for the master page's HeadContent and MainContent placeholders. Each
 * template's build method attaches a render delegate that writes markup straight to the
 * HtmlTextWriter, reading DsTeams, DsRoles, OldWebroles, hasdemotickets and HasCloudConfiguration
 * from the base class. In the browser the script posts edits to HelpdeskUsersActions.aspx and
 * reloads CurrentUsers.aspx into #agentholder for paging, sorting and filtering.
 */
using System.Linq;

namespace ASP {
    
    
    /// <summary>
    /// Derives from the page's code-behind class, which supplies the data members read during
    /// rendering, and implements IHttpHandler so ASP.NET can hand requests to ProcessRequest.
    /// </summary>
    public class configuration_helpdeskusers_default_aspx : global::configuration_HelpdeskUsers_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by every instance of this page in the application domain; the
        /// constructor sets it after building the dependency list, so the list is built on the
        /// first construction and reused afterwards.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the wrapped dependency list returned by GetWrappedFileDependencies;
        /// FrameworkInitialize passes it to AddWrappedFileDependencies on every request. It is
        /// typed as object because the wrapped form is only handed back to the framework, never
        /// read here.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// DebuggerNonUserCode makes the debugger step over this constructor. Each request creates
        /// a new instance; the path assignment runs every time, the dependency setup only while the
        /// static flag is false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_helpdeskusers_default_aspx() {
            // Local array used only inside the first-construction branch.
            string[] dependencies;
            // Set on every instance, outside the flag check, because the value belongs to the
            // instance and a later request would otherwise leave it unset.
            this.AppRelativeVirtualPath = "~/configuration/HelpdeskUsers/Default.aspx";
            if ((global::ASP.configuration_helpdeskusers_default_aspx.@__initialized == false)) {
                // Six entries: the page, its code-behind, the configuration master page and its
                // code-behind, and the outer main master page and its code-behind. A change to any
                // listed file marks the page as out of date.
                dependencies = new string[6];
                dependencies[0] = "~/configuration/HelpdeskUsers/Default.aspx";
                dependencies[1] = "~/configuration/Config.master";
                dependencies[2] = "~/configuration/Config.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/configuration/HelpdeskUsers/Default.aspx.cs";
                // Wrap and store the list before setting the flag, so any instance that sees the
                // flag set within the same thread also sees the stored list.
                global::ASP.configuration_helpdeskusers_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // From here on later constructions skip the block and reuse the stored
                // dependencies.
                global::ASP.configuration_helpdeskusers_default_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Builder for the HeadContent template. It adds no child controls; it only installs a
        /// render delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control __ctrl) {
            // With the delegate set, rendering the container calls __RenderContent1 instead of
            // rendering child controls, so the head markup is produced entirely by writes to the
            // writer.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head section: the page title, the colour-picker stylesheet and script, the
        /// access-group stylesheet and script, inline CSS, and the inline script that drives the
        /// whole page. parameterContainer is not read here.
        /// </summary>
        private void @__RenderContent1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <title>User Access & Roles | Configuration</title>\r\n    <link rel=\"stylesheet\" media=\"screen\" type=\"text/css\" href=\"");
            // The result of PathPrefix is prepended to every relative resource and action URL on
            // the page and is written without HTML encoding.
            __w.Write(LS.General.PathPrefix());
            @__w.Write("css/colorpicker/colorpicker.css\" />\r\n    <script type=\"text/javascript\" src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("js/colorpickerv2.js\"></script>\r\n    <link type=\"text/css\" rel=\"stylesheet\" href=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("css/WebsiteAccessGroups.css.aspx?");
            // The value from GetWebversion(false) is HTML-encoded and appended as the query string
            // of the stylesheet URL, so when that value changes the URL changes and the browser
            // requests the file again.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\"/>\r\n    <script type=\"text/javascript\" src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("js/WebsiteAccessGroups.js.aspx?");
            // Same query-string suffix for the script, so the script and stylesheet URLs change
            // together.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // Starts the inline CSS and the main script. The globals userpage, usersort and
            // userorder hold the users list state that the paging, sort and filter handlers change
            // and RefreshUsers reads; importFile and ready hold the chosen CSV and whether Import
            // may run. On document ready the shown range uses the row count of #tblusers minus
            // one: with 101 body rows and #countagents 250 it shows "1-100 of 250 shown" and
            // reveals the next link because 250 > 100. The license line omits " of N" when
            // #agentlicenses reads 'inf'.
            @__w.Write("\"></script>\r\n    <style type=\"text/css\">\r\n        .ellipsis \r\n        {\r\n            width: 75px; text-overflow: ellipsis; overflow: hidden; white-space: no-wrap;   \r\n        }\r\n        .colorSelect \r\n        {\r\n            width: 23px;   \r\n            cursor: pointer;\r\n        }\r\n        #tblusers .changepass, #tblclients .changepass\r\n        {\r\n            cursor: pointer;\r\n        }\r\n        .filtercol \r\n        {\r\n            background: url(\"");
            __w.Write(LS.General.PathPrefix());
            // Continues the ready handler. Each .changeteams list gets a width equal to the sum of
            // its items' widths plus 15px, e.g. items of 40 and 55px give 110px. A click on
            // .colorSelect attaches a picker and then re-triggers click so the picker opens on
            // rows added after load. The .addusers handler is removed before being bound so it is
            // not bound twice. Clicking .defaultpermission unchecks all of them and checks only
            // the clicked one before posting its permission id, so at most one stays checked.
            @__w.Write("images/search.png\") no-repeat scroll right center #FFFFFF;\r\n            border: 1px solid #CCCCCC;\r\n            font-size: 10px;\r\n            width: 98%;   \r\n        }\r\n        .notshown \r\n        {\r\n            visibility: hidden;   \r\n        }\r\n        .validateemailrequest \r\n        {\r\n            cursor: pointer;   \r\n        }\r\n\r\n        #tblusers .uname {\r\n            max-width: 270px;\r\n            text-overflow: ellipsis;\r\n            overflow: hidden;\r\n            word-break: break-all;\r\n        }\r\n        #tblteams .teamtypes {\r\n            max-width: 1000px;\r\n            text-overflow: ellipsis;\r\n            overflow: hidden;\r\n            word-break: break-all;\r\n            \r\n        }\r\n        #agentholder tbody tr.selected {\r\n            background-color: #DDEEFF !important;\r\n        }\r\n        .standardTable tr:nth-child(even) {\r\n            background: none repeat scroll 0 0 var(--global-neutral-10);\r\n        }\r\n        #tblusers .inactiveAgentRow {\r\n            background-color: var(--surface-danger);\r\n        }\r\n        #tblusers .inactiveAgentRow td {\r\n            background-color: var(--surface-danger);\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        var userpage = 0;\r\n        var usersort = 0;\r\n        var userorder = \"asc\";\r\n        var importFile;\r\n        var ready = false;\r\n\r\n        $(document).ready(function () {\r\n            \r\n            $(\"#navigationLeft a#hdusers\").addClass(\"active\");\r\n            \r\n            if ($('#tblusers tbody').children().length > 1)\r\n                $('.agentsshown').html('1-' + ($('#tblusers tbody').children().length - 1) + ' of ' + $('#countagents').html() + ' shown');\r\n            else $('.agentsshown').html();\r\n            if (parseInt($('#countagents').html()) > parseInt($('#tblusers tbody').children().length - 1)) $('.nextagentpage').removeClass('notshown');\r\n            $('#licenseinfo').html('Agent licenses used: ' + $('#activeagents').html() + ( $('#agentlicenses').html() != 'inf' ? (' of ' + $('#agentlicenses').html()) : ''));\r\n                \r\n            UserConfigTables();\r\n                \r\n            $('.changeteams').each(function () {\r\n                var element = $(this);\r\n                var ulwidth = 0;\r\n                element.find('ul li').each(function () {\r\n                    ulwidth += $(this).width();\r\n                });\r\n                element.find('ul').css('width', ulwidth + 15 + 'px');\r\n            });\r\n\r\n            if ($.trim($('#awaitingapprovalhidden').html()) != '') {\r\n                $('#waitingforapproval').html('<img width=\"16\" height=\"16\" align=\"absbottom\" src=\"/images/evinformation.png\">&nbsp;The following users are awaiting E-mail approval:' + $('#awaitingapprovalhidden').html() + '<br/><br class=\"clear\"/>');\r\n            }\r\n\r\n            $(document).on('click', '.colorSelect', function () {\r\n                addColorpicker($(this));\r\n                $(this).click();\r\n            });\r\n\r\n            $('.colorSelect').each(function () {\r\n                addColorpicker($(this));\r\n            });\r\n\r\n            $(document).off('click', '.addusers');\r\n            $(document).on('click', '.addusers', function (event) {\r\n                event.preventDefault();\r\n                $(\"#userscsv iframe\").attr(\"src\", $(\".addusers\").attr(\"href\"));\r\n                $('#userscsv iframe').contents().find('#btnOK').css(\"display\", \"none\");\r\n                $('#userscsv iframe').contents().find('#type').val($(this).data('type'));\r\n                $(\"#userscsv\").dialog('open');\r\n            });\r\n\r\n            $('#selectalltickets').prop('ckecked', false);\r\n\r\n            $(document).on('click', '.defaultpermission', function () {\r\n                $(\".defaultpermission\").each(function () {\r\n                        this.checked = false;\r\n                });\r\n                this.checked = true;\r\n                $.post(\"");
            __w.Write(LS.General.PathPrefix());
            // Ends the ready handler and starts addColorpicker, which passes initiateColorpicker a
            // callback. The callback posts the element's background colour, converted by rgb2hex,
            // to the action named by the element's data-type, with its data-id as id.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=defaultpermission&id=\" + $(this).closest('tr').find('.permissionid').html(), function (data) {});\r\n            });\r\n        });\r\n        // END DOC READY\r\n        \r\n        function addColorpicker(element) {\r\n            initiateColorpicker(element, function (colpkr) {\r\n                $.post(\"");
            __w.Write(LS.General.PathPrefix());
            // After a team colour is saved, spans in the user table whose text matches the team
            // name (with the img removed, and with or without a leading &nbsp;) get the new colour
            // from the response's AddedRows[0].
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=\" + element.data('type') + \"&id=\" + element.data('id'), { \"color\": rgb2hex(element.css('backgroundColor')) }, function (data) {\r\n                    if (element.data('type') == 'teamcolor') {\r\n                        data = JSON.parse(data);\r\n                        if (!data.Error) {\r\n                            $('#tblusers tbody tr .changeteams span').each(function () {\r\n                                var rr = $(this).clone();\r\n                                rr.find('img').remove();\r\n                                if (rr.html() == data.AddedRows[0][0] || rr.html() == '&nbsp;' + data.AddedRows[0][0]) { $(this).css('color', data.AddedRows[0][1]); }\r\n                            });\r\n                        }\r\n                    }\r\n                    $(colpkr).fadeOut(500);\r\n                    return false;\r\n                });\r\n            });\r\n        }\r\n\r\n        $(document).on('click', '.agentactivity', function (e) {\r\n            var element = $(this);\r\n            $.post(\"");
            // Prefix for the agentactivity URL written below.
            __w.Write(LS.General.PathPrefix());
            // Toggling .agentactivity posts active=1 or 0. A non-empty Emsg puts the checkbox back
            // and alerts. Otherwise the #activeagents counter moves by one, e.g. 5 active and a
            // box checked gives 6 and "Agent licenses used: 6 of 10", and the list reloads. For
            // .promote, data-agent equal to 1 marks a current agent: after a confirmation,
            // continuePromotion runs with empty teams and leaders. Other users get a team
            // selection dialog instead.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=agentactivity&id=\" + element.data('id') + \"&active=\" + (element.prop('checked') ? \"1\" : \"0\"), function (data) {\r\n                var json = JSON.parse(data);\r\n                if (json.Emsg != '') {\r\n                    if (element.prop('checked')) element.prop('checked', false);\r\n                    else element.prop('checked', true);\r\n                    CustomAlert(json.Emsg, 'Error', 'error');\r\n                }\r\n                else if (element.prop('checked')) $('#activeagents').html(parseInt($('#activeagents').html()) + 1);\r\n                else $('#activeagents').html(parseInt($('#activeagents').html()) - 1);\r\n                if(json.Emsg == '') RefreshUsers();\r\n                $('#licenseinfo').html('Agent licenses used: '  + $('#activeagents').html() + ($('#agentlicenses').html() != 'inf' ? (' of ' + $('#agentlicenses').html()) : ''));\r\n            });\r\n        });\r\n\r\n        $(document).on('click', '.promote', function (e) {\r\n            e.preventDefault();\r\n            var row = $(this).parent().parent();\r\n            var active = row.find().is(\":checked\");\r\n            var isAgent = $(this).attr('data-agent') == 1;\r\n            if (isAgent) {\r\n                CustomConfirmdialog('Are you sure?', function(data) {\r\n                    if (data) {\r\n                        continuePromotion(row, isAgent, active, '', '');\r\n                    }\r\n                    else return false;\r\n                });\r\n            } else {\r\n                StandardDialog('");
            __w.Write(LS.General.PathPrefix());
            // The selectteams dialog returns JSON. On Error an error block sized to the button
            // pane width minus 155px replaces any earlier one and the callback returns false;
            // otherwise AddedRows[0][0] and [0][1] go to continuePromotion as teams and leaders.
            // continuePromotion posts changeuserrole with toagent inverted: 0 when the row is an
            // agent, 1 when it is not.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=selectteams&type=promote&uid=' + row.find(\"td[axis='userid']\").html(), 'Make agent', function(ret) {\r\n                    ret = JSON.parse(ret);\r\n                    if (ret.Error) {\r\n                        var width = Math.round($(\"div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane\").width() - 155);\r\n                        $(\"div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane .verror\").remove();\r\n                        $(\"div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane\").prepend(\"<div style='float: left;width: \" + width + \"px;' class='verror' data-cy='errormessage'><span class='rred'>Error while saving:<br /> \" + ret.Emsg + \"</span><br/></div>\");\r\n                        return false;\r\n                    } else continuePromotion(row, isAgent, active, ret.AddedRows[0][0], ret.AddedRows[0][1]);\r\n                });\r\n            }\r\n        });\r\n\r\n        function continuePromotion(row, agent, active, teams, leaders) {\r\n            $.post(\"");
            __w.Write(LS.General.PathPrefix());
            // A demoted agent that was active lowers the counter by one; a promotion whose Emsg is
            // not 'True' reports that the new agent was set inactive. UserConfigTables hands
            // MakeConfigtablesArray a callback that gets either a string such as
            // "tblteams||old||new" or an object with an action; split runs inside try because
            // objects have no split. Sort clicks flip asc/desc and store the column index. Filter
            // keyups reset to page 0 and wait 1000 ms after the last key before refreshing.
            // RefreshUsers joins every filter value, passed through encodeURI, into the query.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=changeuserrole&id=\" + row.find(\"td[axis='userid']\").html() + \"&toagent=\" + (agent ? \"0\" : \"1\"), { teams: teams, leaders: leaders },\r\n                    function (response) {\r\n                        var data = JSON.parse(response);\r\n                        if (!data.Error) {\r\n                            if (agent) {\r\n                                if (active) {\r\n                                    $('#activeagents').html(parseInt($('#activeagents').html()) - 1);\r\n                                    $('#licenseinfo').html('Agent Licenses used: '  + $('#activeagents').html() + ($('#agentlicenses').html() != 'inf' ? (' of ' + $('#agentlicenses').html()) : ''));\r\n                                }\r\n                            }\r\n                            else if(data.Emsg != 'True'){\r\n                                CustomAlert('Agent set to inactive due to insufficient agent licenses.', 'Set to inactive', 'error');\r\n                            }\r\n                            RefreshUsers();\r\n                        } else {\r\n                            CustomAlert(data.Emsg, 'Error', 'error');\r\n                        }\r\n                    }\r\n                );\r\n        }\r\n        \r\n        function UserConfigTables() {\r\n            window.tables = MakeConfigtablesArray(\".configtable\", \"HelpdeskusersActions.aspx\", '{\"bDestroy\": true}', '', function (data) {\r\n                var items = '';\r\n                try { items = data.split('||'); } catch (ex) { }\r\n                if (data === 'tblusers' || data === 'tblpermissions' || items[0] === 'tblpermissions') {\r\n                    RefreshUsers();\r\n                    $('#permissionfilter option').filter(function () { return $(this).html() === items[1]; }).html(items[2]);\r\n                }\r\n                else if (data.action === 'delpermission') {\r\n                    $('#tblusers tbody tr').each(function () {\r\n                        $(this).find('.permissionselect option[value=\"' + data.permissionid + '\"]').remove();\r\n                    });\r\n                    $(this).find('#permissionfilter option[value=\"' + data.permissionid + '\"]').remove();\r\n                }   \r\n\r\n                items = '';\r\n                try { items = data.split('||'); } catch (ex) { }\r\n                if (items[0] == 'tblteams') {\r\n                    $('#tblusers tbody tr .changeteams span').each(function () {\r\n                        var rr = $(this).clone();\r\n                        rr.find('img').remove();\r\n                        if (rr.html() == items[1] || rr.html() == '&nbsp;' + items[1]) { $(this).html(items[2]); }\r\n                    });\r\n                }\r\n\r\n                if (data.action == 'deluser') setTimeout(function () { $('#tblusers').show(); }, 1);\r\n            });\r\n        }\r\n\r\n        $(document).on('click', '.prevagentpage', function(e) {\r\n            e.preventDefault();\r\n            userpage--;\r\n            RefreshUsers();\r\n        });\r\n        $(document).on('click', '.nextagentpage', function(e) {\r\n            e.preventDefault();\r\n            userpage++;\r\n            RefreshUsers();\r\n        });\r\n\r\n        $(document).on('click', '.agentsort', function() {\r\n            if ($(this).hasClass('sorting_desc')) {\r\n                $(this).removeClass('sorting_desc');\r\n                userorder = 'asc';\r\n            }\r\n            else if ($(this).hasClass('sorting_asc')) {\r\n                $(this).removeClass('sorting_asc');\r\n                userorder = 'desc';\r\n            }\r\n            $(this).addClass('sorting_' + userorder);\r\n            usersort = $(this).index();\r\n            RefreshUsers();\r\n        });\r\n\r\n        $(document).on('keyup', '#tblusers .filtercol', function() {\r\n            clearTimeout(window.timeout);\r\n            userpage = 0;\r\n            window.timeout = setTimeout(function () { RefreshUsers(); }, 1000);\r\n        });\r\n\r\n        $(document).on('change', '#tblusers .selectfilter, checkfilter', function () {\r\n            clearTimeout(window.timeout);\r\n            userpage = 0;\r\n            window.timeout = setTimeout(function () { RefreshUsers(); }, 1000);\r\n        });\r\n       \r\n\r\n        function RefreshUsers() {\r\n            ShowLoading();\r\n            var activefilter = $(document.activeElement);\r\n            var filter = '&name=' + encodeURI($('#namefilter').val()) + '&email=' + encodeURI($('#emailfilter').val()) + \"&username=\" + encodeURI($('#usernamefilter').val()) + \"&role=\" + encodeURI($('#permissionfilter').val()) + \"&team=\" + encodeURI($('#teamfilter').val()) + \"&active=\" + encodeURI($('#activefilter').val()) + \"&function=\" + encodeURI($('#functionfilter').val());\r\n            $('#agentholder').load('");
            __w.Write(LS.General.PathPrefix());
            // After CurrentUsers.aspx loads, the range assumes 100 rows per page: userpage 2 with
            // 51 body rows gives "201-250 of N", and Next stays visible only while N exceeds 250.
            // The element focused before the reload is found again by id and focused, with the
            // caret set to twice the text length, which setSelectionRange clamps to the end. Table
            // handlers are rebound because the loaded rows are new elements. The .changeteams
            // handler opens the team editor for the row's userid.
            @__w.Write("configuration/HelpdeskUsers/CurrentUsers.aspx?page=' + userpage + '&sort=' + usersort + '&order=' + userorder + filter, function () {\r\n\r\n                $('.agentsshown').html(1 + userpage * 100 + '-' + (userpage * 100 + ($('#tblusers tbody').children().length - 1)) + ' of ' + $('#countagents').html() + ' shown');\r\n                if (parseInt($('#countagents').html()) > (userpage * 100 + ($('#tblusers tbody').children().length - 1))) $('.nextagentpage').removeClass('notshown');\r\n                else $('.nextagentpage').addClass('notshown');\r\n                if (userpage == 0) $('.prevagentpage').addClass('notshown');\r\n                else $('.prevagentpage').removeClass('notshown');\r\n                UserConfigTables();\r\n                $('#tblusers').show();\r\n\r\n//                if (index != undefined) {\r\n//                    var ele = $('#tblagents thead tr:nth-child(2) th:nth-child(' + (index + 1) + ') input');\r\n//                    ele[0].selectionStart = ele.val().length;\r\n//                    ele[0].selectionEnd = ele.val().length;\r\n//                    ele.focus();\r\n                //                }\r\n\r\n                $('#licenseinfo').html('Agent licenses used: '  + $('#activeagents').html() + ($('#agentlicenses').html() != 'inf' ? (' of ' + $('#agentlicenses').html()) : ''));\r\n                \r\n                $('#' + activefilter.attr('id')).focus();\r\n                if ($('#' + activefilter.attr('id')).get(0) != undefined) {\r\n                    try{\r\n                        if ($('#' + activefilter.attr('id')).get(0).setSelectionRange) {\r\n                            var len = $('#' + activefilter.attr('id')).val().length * 2;\r\n                            $('#' + activefilter.attr('id')).get(0).setSelectionRange(len, len);\r\n                        } else {\r\n                            $('#' + activefilter.attr('id')).val($('#' + activefilter.attr('id')).val());\r\n                        }\r\n                    } catch (eee) { }\r\n                }\r\n                \r\n                HideLoading();\r\n                \r\n                $('.changeteams').each(function () {\r\n                    var element = $(this);\r\n                    var ulwidth = 0;\r\n                    element.find('ul li').each(function () {\r\n                        ulwidth += $(this).width();\r\n                    });\r\n                    element.find('ul').css('width', ulwidth + 15 + 'px');\r\n                });\r\n                if ($.trim($('#awaitingapprovalhidden').html()) != '') {\r\n                    $('#waitingforapproval').html('<img width=\"16\" height=\"16\" align=\"absbottom\" src=\"/images/evinformation.png\">&nbsp;The following users are awaiting E-mail approval:' + $('#awaitingapprovalhidden').html() + '<br/><br class=\"clear\"/>');\r\n                } else {\r\n                    $('#waitingforapproval').html('');\r\n                }\r\n            });\r\n        }  \r\n        \r\n    function ShowLoading() {\r\n        $(\"#loadingDialog\").show();\r\n        $(\"#loadingDialog2\").show();\r\n    }\r\n    function HideLoading() {\r\n        $(\"#loadingDialog\").hide();\r\n        $(\"#loadingDialog2\").hide();\r\n    }\r\n\r\n    $(document).on('click', '.changeteams', function (e) {\r\n        e.preventDefault();\r\n        var element = $(this).parent();\r\n        var row = element.parent();\r\n        StandardDialog('");
            __w.Write(LS.General.PathPrefix());
            // On success the teams link gets the returned markup, is highlighted and has its list
            // width recomputed; on Error the dialog error block is shown and false returned. For
            // .changepermission the role id is read from the third cell before the second cell is
            // renamed, and then every .permissionselect option and #permissionfilter option with
            // that id is renamed too.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=changeteams&id=' + row.find(\"td[axis='userid']\").html(), 'Change Teams', function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) {\r\n                var width = Math.round($(\"div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane\").width() - 155);\r\n                $(\"div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane .verror\").remove();\r\n                $(\"div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane\").prepend(\"<div style='float: left;width: \" + width + \"px;' class='verror' data-cy='errormessage'><span class='rred'>Error while saving:<br /> \" + data.Emsg + \"</span><br/></div>\");\r\n                return false;\r\n            }\r\n            else {\r\n                element.find('a').html(data.AddedRows[0][0]);\r\n                element.effect(\"highlight\", 1500);\r\n                var ulwidth = 0;\r\n                element.find('a ul li').each(function () {\r\n                    ulwidth += $(this).width();\r\n                });\r\n                element.find('a ul').css('width', ulwidth + 15 + 'px');\r\n            }\r\n        });\r\n    });\r\n\r\n    $(document).on('click', '.changepermission', function (e) {\r\n        e.preventDefault();\r\n        var element = $(this).parent();\r\n\r\n        StandardDialog('");
            __w.Write(LS.General.PathPrefix());
            // #functionfilter changes reset to page 0 and refresh at once, without the 1000 ms
            // wait. .copyfromagent takes the row's second cell as the agent id and reloads the
            // list on success.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=changepermission&id=' + element.parent().find(\"td[axis='permissionid']\").html(), 'Change Role', function (data) {\r\n            data = JSON.parse(data);\r\n            if (!data.Error) {\r\n                var perid = element.parent().find('td:nth-child(3)').html();\r\n                element.parent().find('td:nth-child(2)').html(data.AddedRows[0][0]);\r\n                element.parent().effect(\"highlight\", 2000);\r\n                $('.permissionselect').each(function () {\r\n                    $(this).find('option[value=\"' + perid + '\"]').html(data.AddedRows[0][0]);\r\n                });\r\n                $('#permissionfilter option[value=\"' + perid + '\"]').html(data.AddedRows[0][0]);\r\n            }\r\n        });\r\n    });\r\n    \r\n    \r\n    $(document).on('change', '#functionfilter', function(e) {\r\n        userpage = 0;\r\n        RefreshUsers();\r\n    });\r\n\r\n    $(document).on('click', '.copyfromagent', function (e) {\r\n        e.preventDefault();\r\n        var element = $(this).parent().parent();\r\n        StandardDialog('");
            __w.Write(LS.General.PathPrefix());
            // .transferfromagent only alerts on Error; on success the list is not reloaded.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=copyfromagent&id=' + element.find('td:nth-child(2)').html(), 'Copy agent configuration', function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n            else RefreshUsers();\r\n        });\r\n    });\r\n\r\n    $(document).on('click', '.transferfromagent', function (e) {\r\n        e.preventDefault();\r\n        var element = $(this).parent().parent();\r\n        StandardDialog('");
            __w.Write(LS.General.PathPrefix());
            // .transferfromuser posts to the helpdesk actions page with single=1 and also only
            // alerts on Error.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=transferfromagent&id=' + element.find('td:nth-child(2)').html(), 'Transfer agent\\'s data', function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n        });\r\n    });\r\n    \r\n    $(document).on('click', '.transferfromuser', function (e) {\r\n        e.preventDefault();\r\n        var element = $(this).parent().parent();\r\n        StandardDialog('");
            __w.Write(LS.General.PathPrefix());
            // .validateemailrequest passes extra arguments '1' and 'Verify later' to
            // CustomConfirmdialog. A reply of '3' is tested first because the string '3' is truthy
            // and would otherwise count as yes; '3' leaves the request untouched, another truthy
            // reply merges via validateemailrequest, and a falsy reply posts deleteemailrequest.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=transferfromuser&single=1&id=' + element.find('td:nth-child(2)').html(), 'Transfer user\\'s data', function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n        });\r\n    });\r\n\r\n    $(document).on('click', '.validateemailrequest', function () {\r\n        var email = $(this).attr('data-email');\r\n        var uid = $(this).attr('data-uid');\r\n        CustomConfirmdialog('This AD user requested an email-address (' + ($(this).attr('title')) + '), which is already in use by a non-AD user.</br>Do you want to merge the non-AD user with the AD user?', function (data) {\r\n            if(data == '3') {}\r\n            else if (data) {\r\n                $.post('");
            __w.Write(LS.General.PathPrefix());
            // Both branches reload the list once the post completes.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=validateemailrequest', { userid: uid, email: email }, function () {\r\n                    RefreshUsers();\r\n                });\r\n            }\r\n            else {\r\n                $.post('");
            __w.Write(LS.General.PathPrefix());
            // .editclientdata opens the edit dialog for the user id held in the link's rel
            // attribute.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=deleteemailrequest', { userid: uid }, function () {\r\n                    RefreshUsers();\r\n                });  \r\n            };\r\n        }, '1', 'Verify later');\r\n    });\r\n\r\n    $(document).on('click', '.editclientdata', function (e) {\r\n        e.preventDefault();\r\n        var element = $(this);\r\n        StandardDialog('");
            __w.Write(LS.General.PathPrefix());
            // On success a third cell without a link gets a new link to hduser.aspx whose rel is
            // "hdu||" plus the id; an existing link only gets its text replaced. The fourth cell
            // takes AddedRows[0][1].
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=editclientdata&id=' + element.attr('rel'), 'Edit user', function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) {\r\n                var width = Math.round($(\"div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane\").width() - 155);\r\n                $(\"div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane .verror\").remove();\r\n                $(\"div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane\").prepend(\"<div style='float: left;width: \" + width + \"px;' class='verror' data-cy='errormessage'><span class='rred'>Error while saving:<br /> \" + data.Emsg + \"</span><br/></div>\");\r\n                return false;\r\n            }\r\n            else {\r\n                if (element.parent().parent().find('td:nth-child(3) a').length == 0) element.parent().parent().find('td:nth-child(3)').html('<a  href=\"");
            __w.Write(LS.General.PathPrefix());
            // Writes the rest of the new link and the cell updates described above.
            @__w.Write("hduser.aspx?uid=' + element.attr('rel') + '\" class=\"popup clientname\" rel=\"hdu||' + element.attr('rel') + '\">' + data.AddedRows[0][0] + '</a>');\r\n                else element.parent().parent().find('td:nth-child(3) a').html(data.AddedRows[0][0]);\r\n                element.parent().parent().find('td:nth-child(4)').html(data.AddedRows[0][1]);\r\n                element.parent().parent().effect('highlight', 700);\r\n            }\r\n        });\r\n    });\r\n\r\n    $(document).on('click', '.editagentdata', function (e) {\r\n        e.preventDefault();\r\n        var element = $(this);\r\n        StandardDialog('");
            __w.Write(LS.General.PathPrefix());
            // .editagentdata posts the same editclientdata action, updating a link or a span in
            // the third cell. When AddedRows has a second row its first value replaces the teams
            // cell, whose list width is then recomputed. #websiteAccess keyups are debounced by
            // 500 ms before posting; a change that leaves it empty fills in "Access to everyone"
            // on the page.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=editclientdata&id=' + element.attr('rel'), 'Edit user', function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) {\r\n                var width = Math.round($(\"div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane\").width() - 155);\r\n                $(\"div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane .verror\").remove();\r\n                $(\"div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane\").prepend(\"<div style='float: left;width: \" + width + \"px;' class='verror' data-cy='errormessage'><span class='rred'>Error while saving:<br /> \" + data.Emsg + \"</span><br/></div>\");\r\n                return false;\r\n            }\r\n            else {\r\n                if(element.parent().parent().find('td:nth-child(3) a').length > 0){\r\n                    element.parent().parent().find('td:nth-child(3) a').html(data.AddedRows[0][0]);\r\n                }else{\r\n                    element.parent().parent().find('td:nth-child(3) span').html(data.AddedRows[0][0]);\r\n                }\r\n                element.parent().parent().find('td:nth-child(4)').html(data.AddedRows[0][1]);\r\n                element.parent().parent().effect('highlight', 700);\r\n                \r\n                if(data.AddedRows.length > 1) {\r\n                    element.parent().parent().find('.changeteams').html(data.AddedRows[1][0]);\r\n                    var ulwidth = 0;\r\n                    element.parent().parent().find('.changeteams').find('a ul li').each(function() {\r\n                        ulwidth += $(this).width();\r\n                    });\r\n                    element.parent().parent().find('.changeteams').find('a ul').css('width', ulwidth + 15 + 'px');\r\n                    element.parent().parent().find('.changeteams').effect('highlight', 700);\r\n                }\r\n            }\r\n        });\r\n    });\r\n    var timeOut;\r\n    $(document).on('keyup', \"#websiteAccess\", function () {\r\n        window.clearTimeout(timeOut);\r\n        timeOut = window.setTimeout(function() {\r\n            var value = $(\"#websiteAccess\").val();\r\n            $.post(\"");
            __w.Write(LS.General.PathPrefix());
            // .mergewithaduser reloads the list on success. Clicking a row's first cell selects
            // that row alone, or clears it if it was already selected, so at most one row carries
            // .selected.
            @__w.Write("configuration/helpdeskusers/HelpdeskUsersActions.aspx?action=editWebsiteAccess\", { value: value });\r\n        }, 500); \r\n    });\r\n\r\n    $(document).on('change', \"#websiteAccess\", function () {\r\n        var value = $(this).val();\r\n        if(value == \"\") {\r\n            $(this).val(\"Access to everyone\");\r\n        }\r\n    });\r\n\r\n        $(document).on('click', '.mergewithaduser', function(e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            StandardDialog('");
            __w.Write(LS.General.PathPrefix());
            // #showoldwebroles opens a dialog with 3 as its third argument. .changemembers builds
            // its title from the cell three places before the link's cell; on success the previous
            // cell shows the new groups and .groupsoverride is shown when Emsg is "1", hidden
            // otherwise.
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=mergewithaduser&single=1&id=' + element.attr('rel'), 'Merge with Active Directory user', function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    var width = Math.round($(\"div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane\").width() - 155);\r\n                    $(\"div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane .verror\").remove();\r\n                    $(\"div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane\").prepend(\"<div style='float: left;width: \" + width + \"px;' class='verror' data-cy='errormessage'><span class='rred'>Error while saving:<br /> \" + data.Emsg + \"</span><br/></div>\");\r\n                    return false;\r\n                }\r\n                else {\r\n                    RefreshUsers();\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on('click', '#agentholder tbody tr td:first-child', function () {\r\n            if($(this).parent().hasClass('selected')) $(this).parent().removeClass('selected');\r\n            else {\r\n                $('#agentholder tbody tr').removeClass('selected');\r\n                $(this).parent().addClass('selected'); \r\n            }\r\n        });\r\n\r\n        $(document).on('click', '#showoldwebroles', function(e) {\r\n            e.preventDefault();\r\n            StandardDialog('");
            __w.Write(LS.General.PathPrefix());
            // On Error the message is added to an existing error block or a new one is prepended,
            // and false is returned.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=oldwebroles', 'Old webroles (5.x)', 3);\r\n        });\r\n\r\n        $(document).on('click', '.changemembers', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this).parent();\r\n\r\n            StandardDialog('");
            __w.Write(LS.General.PathPrefix());
            // Choosing a file stores its FileList, sets ready and enables Import. A click does
            // nothing until ready; it then sends the first file as importFile in FormData and
            // clears ready so a second click cannot start another upload.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=changemembers&id=' + element.parent().find(\"td[axis='permissionid']\").html(), 'Change Windows Groups for ' + element.prev().prev().prev().text(), function (dat) {\r\n                dat = JSON.parse(dat);\r\n                if (!dat.Error) {\r\n                    element.prev().html(dat.AddedRows[0][0]);\r\n                    element.parent().effect(\"highlight\", 2000);\r\n                    if(dat.Emsg === \"1\") $('.groupsoverride').show();\r\n                    else $('.groupsoverride').hide();\r\n                }\r\n                else {\r\n                    $('.verror').html('');\r\n                    if ($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').length > 0) $('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html() + '<span class=\"rred\">' + dat.Emsg + '</span>');\r\n                    else $('#DialogLoader').parent().find('.ui-dialog-buttonpane').prepend('<div class=\"verror\" style=\"float: left;\" data-cy=\"errormessage\"><span class=\"rred\">' + dat.Emsg + '</span><br></div>');\r\n                    return false;\r\n                }\r\n            });\r\n        });\r\n\r\n        /* user import */\r\n\r\n        $(document).on('change', '#importFileInput', function (event) {\r\n            importFile = event.target.files;\r\n            ready = true;\r\n            $('#importBtn').removeClass('disabled');\r\n        });\r\n\r\n        $(document).on('click', \"#importBtn\", function () {\r\n            if (ready) {\r\n                var data = new FormData();\r\n                data.append(\"importFile\", importFile[0]);\r\n                $('#frfileupload').contents().find('#loading').css(\"visibility\", \"visible\");\r\n                ready = false;\r\n                $('#importBtn').addClass('disabled');\r\n\r\n                $.ajax({\r\n                    url: '");
            __w.Write(LS.General.PathPrefix());
            // processData and contentType are false so jQuery sends the FormData body untouched as
            // multipart. The JSON reply carries error, success, failure, message and rowerrors. A
            // successful import shows the success count and refreshes the list after 1500 ms.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addcsvusers',\r\n                    type: 'POST',\r\n                    data: data,\r\n                    cache: true,\r\n                    dataType: 'json',\r\n                    processData: false,\r\n                    contentType: false,\r\n                    beforeSend: function () {\r\n                        ready = false;\r\n                        $(\"#importInfo\").hide(\"slide\", { direction: 'up' }, 600, function () {\r\n                            $(\"#loading\").show(\"fade\");\r\n                        });\r\n                    },\r\n                    success: function (data) {\r\n                        $(\"#errormessage\").remove();\r\n                        if (!data.error) {\r\n                            $(\"#messageIcon\").attr(\"src\", \"");
            __w.Write(LS.General.PathPrefix());
            // The failure branch starts here, switching the icon to the error image.
            @__w.Write("images/evinformation.png\");\r\n                            $(\"#messageblock\").append($(\"<span/>\", { id: \"errormessage\", text: \"The user import was successful.\" }));\r\n                            $(\"#importInfo\").show(\"slide\", { direction: 'up' }, 1000);\r\n                            $(\"#successCount\").html(data.success).parent().parent().show();\r\n                            $(\"#failCount\").html(data.failure).parent().parent().hide();\r\n                            $('#rowErrors').hide();\r\n                            setTimeout(RefreshUsers, 1500);\r\n                        } else {\r\n                            $(\"#messageIcon\").attr(\"src\", \"");
            __w.Write(LS.General.PathPrefix());
            // Each row error is inserted with .text(), so the message is shown as plain text. The
            // table is hidden when rowerrors is empty, and ready is set again only after the info
            // panel has slid back in. Both outcomes clear the file input after 1000 ms. .delteam
            // posts to the ticket content actions page and on success removes the row through the
            // DataTables fnDeleteRow call.
            @__w.Write("images/everror.png\");\r\n                            $(\"#messageblock\").append($(\"<span/>\", { id: \"errormessage\", text: data.message }).css(\"color\", \"var(--text-danger)\"));\r\n                            $(\"#successCount\").html(data.success).parent().parent().hide();\r\n                            $(\"#failCount\").html(data.failure).parent().parent().show();\r\n\r\n                            var table = $(\"#rowErrors\");\r\n                            table.find(\"tbody\").empty();\r\n\r\n                            if (data.rowerrors.length != 0) {\r\n                                $.each(data.rowerrors, function (index, rowError) {\r\n                                    var row = $(\"<tr/>\");\r\n                                    row.append($(\"<td/>\").text(rowError.rowNumber).css(\"padding-left\", \"5px\"));\r\n                                    row.append($(\"<td/>\").text(rowError.message).css(\"color\", \"var(--text-danger)\"));\r\n                                    table.append(row);\r\n\r\n                                });\r\n                                table.show();\r\n                            } else {\r\n                                table.hide();\r\n                            }\r\n                            timeout = window.setTimeout(function () {\r\n                                $(\"#loading\").hide(\"fade\", function () {\r\n                                    $(\"#importInfo\").show(\"slide\", { direction: 'up' }, 600, function () {\r\n                                        ready = true;\r\n                                    });\r\n                                });\r\n                            }, 700);\r\n                        }\r\n                        setTimeout(function () { if ($(\"#loading\").css('display') != 'none') $(\"#loading\").hide(); resetForm(); }, 1000);\r\n                    },\r\n                    error: function (data, error) {\r\n                        $(\"#loading\").hide();\r\n                        CustomAlert(error, 'Error', 'error');\r\n                        setTimeout(function () { if ($(\"#loading\").css('display') != 'none') $(\"#loading\").hide(); resetForm(); }, 1000);\r\n                    }\r\n                });\r\n            }\r\n        });\r\n\r\n        function resetForm() {\r\n            resetFormElement($('#importFileInput'));\r\n        }\r\n\r\n        $(document).on('click', '.delteam', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            StandardDialog('");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=delteam&id=' + element.parent().parent().find('[axis=\"teamid\"]').html(), 'Delete team', function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    $(\".ui-dialog-buttonpane .verror\").remove();\r\n                    $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'><br /> \" + data.Emsg + \"</span><br></div>\");\r\n                    return false;\r\n                }\r\n                else {\r\n                    $('#tblteams').dataTable().fnDeleteRow(element.parent().parent().get(0));\r\n                }\r\n            });\r\n        });\r\n    </script>\r\n");
        }
        
        /// <summary>
        /// Builder for the MainContent template, set up the same way as the head template.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control __ctrl) {
            // Rendering the MainContent container calls __RenderContent2.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Writes the body in four blocks: teams, user roles, users and user import. The loops
        /// below emit table rows straight from base-class data, and parameterContainer is not read.
        /// </summary>
        private void @__RenderContent2(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            // Overlay and message box start hidden; ShowLoading and HideLoading in the script
            // toggle both.
            @__w.Write("\r\n    <div id='loadingDialog' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001; display: none;'></div>\r\n    <div id='loadingDialog2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009; display: none;'><img class=\"loadingGif\" style='float:left;margin-right:5px;' src='");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/loading.gif' width=\"24\" height=\"24\"/><div style='float:left;'>Processing ...</div></div>\r\n    <div class=\"configblock\" style=\"margin-top: 0px;\">\r\n        ");
            // The control object is passed to Write, which writes its ToString() result. Only this
            // first bar sets Top.
            __w.Write(new LS.CustomControls.LsConfigBarControl{Title = "Helpdesk teams", Top = true});
            @__w.Write("\r\n        <div class=\"content\" style=\"margin-bottom: 10px;\">\r\n            ");
            // Runs InfoBlock.aspx within the current request with type 0 and the
            // TeamleaderPermissions static block id.
            base.Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + 0.ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.TeamleaderPermissions.InfoBlockId.ToString());
            @__w.Write("\r\n            <a href=\"");
            __w.Write(LS.General.PathPrefix());
            // The rel value names the table the add form belongs to; the UserConfigTables callback
            // tests the same names.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addteam\" rel=\"tblteams\" class=\"btn AddForm\" title=\"Add Team\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Team</a>\r\n            <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Agent teams can encompass different ticket types and are used to divide agents into well defined groups. This allows for only displaying the appropriate tickets to the appropriate agents.\"/>\r\n            <br /><br/>\r\n            <table class=\"configtable\" id=\"tblteams\">\r\n                <thead>\r\n                    <tr>\r\n                        <th width=\"16\">&nbsp;</th>\r\n                        <th>Teamname</th>\r\n                        <th class=\"dummy\">&nbsp;</th>\r\n                        <th>Color</th>\r\n                        <th>Ticket types</th>\r\n                        <th width=\"16\">&nbsp;</th>\r\n                        <th width=\"16\">&nbsp;</th>\r\n                    </tr>\r\n                </thead>\r\n                <tbody>\r\n                    ");
                    // DsTeams holds one row per team and ticket type, with rows of the same team
                    // next to each other. Type names build up in teamtypes, and a table row is
                    // written once the next row's teamid differs or the last row is reached. Rows
                    // (1,A), (1,B), (2,C) give team 1 "A, B" and team 2 "C". Unordered rows would
                    // list a team more than once, and an empty table writes only the dummy row.
                    string teamtypes = ""; for(int i = 0; i < DsTeams.Rows.Count; i++){ 
                        teamtypes += (teamtypes == "" ? "" : ", ") + DsTeams.Rows[i]["typename"];
             // The short-circuit test of the last index keeps Rows[i+1] from being read past the
             // end.
             if(i == DsTeams.Rows.Count - 1 || DsTeams.Rows[i+1]["teamid"].ToString() != DsTeams.Rows[i]["teamid"].ToString()) { 
            @__w.Write("\r\n                            <tr>\r\n                                <td><img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/group.png\" width=\"16\" height=\"16\" /></td>\r\n                                <td axis=\"teamname\">");
            // All cell values are HTML-encoded before writing.
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["teamname"]));
            @__w.Write("</td>\r\n                                <td class=\"lock dummy\" axis=\"teamid\">");
            // The id goes into a hidden cell with axis teamid, which the .delteam handler reads.
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["teamid"]));
            @__w.Write("</td>\r\n                                <td class=\"lock\"><input type=\"text\" data-type=\"teamcolor\" data-id=\"");
            // data-type teamcolor and data-id make addColorpicker post to the teamcolor action for
            // this team.
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["teamid"]));
            @__w.Write("\" class=\"colorSelect stylish\" style=\"background-color: ");
            // The stored colour is used as both the background and the text colour of the input.
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["color"]));
            @__w.Write("; color: ");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["color"]));
            @__w.Write(";\"/></td>\r\n                                <td class=\"lock teamtypes\" title=\"");
            // The joined type names fill both the tooltip and the cell, so the full list stays
            // readable when CSS trims the cell at 1000px.
            __w.Write(System.Web.HttpUtility.HtmlEncode(teamtypes));
            @__w.Write("\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(teamtypes));
            @__w.Write("</td>\r\n                                <td class=\"lock\"><a href=\"#\" class=\"alteritemlanguages\" data-type=\"agentteam\" data-id=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["teamid"]));
            @__w.Write("\"><img alt=\"lang\" src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/translate.png\" width=\"16\" height=\"16\"/></a></td>\r\n                                <td style=\"text-align: center;\" class=\"lock\"><a href=\"#\" class=\"delteam\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                            </tr>\r\n                        ");
                        // Clears the list for the next team, then closes the if and the loop.
                        teamtypes = ""; } } 
            // A dummy row with the same column layout is written after the loop whatever the data
            // holds.
            @__w.Write("\r\n                        <tr class=\"dummy\">\r\n                            <td><img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/group.png\" width=\"16\" height=\"16\" /></td>\r\n                            <td axis=\"teamname\"></td>\r\n                            <td class=\"lock dummy\" axis=\"teamid\"></td>\r\n                            <td class=\"lock\"></td>\r\n                            <td class=\"lock teamtypes\"></td>\r\n                            <td class=\"lock\"></td>\r\n                            <td style=\"text-align: center;\" class=\"lock\"><a href=\"#\" class=\"delteam\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                        </tr>\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n    </div>\r\n\r\n    <div class=\"configblock\" style=\"margin-top: 0px;\">\r\n        ");
            // Second bar, without Top.
            __w.Write(new LS.CustomControls.LsConfigBarControl{Title = "User Roles"});
            @__w.Write("\r\n        <div class=\"content\" style=\"margin-bottom: 10px;\">\r\n            <a href=\"");
            __w.Write(LS.General.PathPrefix());
            // rel tblpermissions makes the table callback refresh the users list and rename the
            // matching #permissionfilter option.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addpermission\" rel=\"tblpermissions\" class=\"btn AddForm\" title=\"Add Role\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Role</a>\r\n            ");
             // The version 5.x button appears only when OldWebroles has rows.
             if(OldWebroles.Rows.Count > 0) { 
            @__w.Write("\r\n                &nbsp;<a href=\"#\" id=\"showoldwebroles\" class=\"btn\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/page_white_world.png\" width=\"14\" height=\"14\"/>&nbsp;Show version 5.x configuration</a>   \r\n            ");
             } 
            @__w.Write("\r\n            &nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Agent permissions can be used to restrict certain actions from certain agents. When an agent gets a permission where everything is selected he'll be able to do everything an agent can do. If an agent does not have a permission assigned or has a permission assigned with some boxes unchecked he won't be able to perform all actions.\"/>\r\n            <br/><br/>\r\n            <div class=\"groupsoverride rred\" style=\"");
             // The override warning is rendered hidden unless some cached web role has at least
             // one member; the .changemembers handler shows or hides it later.
             if (!LS.Controllers.WebroleController.GetCachedWebRoles().Any(x => x.Value.Members.Count > 0)) { 
            @__w.Write("display: none;");
                                              } 
            @__w.Write("\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/warning.gif\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;<b>Windows groups & users on role level override roles set for individual users.</b><br /><br /></div>\r\n            <table class=\"configtable\" id=\"tblpermissions\">\r\n                <thead>\r\n                    <tr>\r\n                        <th width=\"16\"></th>\r\n                        <th>Name</th>\r\n                        <th class=\"dummy\">&nbsp;</th>\r\n                        <th>Windows Groups</th>\r\n                        \r\n                        <th width=\"16\"></th>\r\n                        <th width=\"16\"></th>\r\n                        <th width=\"16\">&nbsp;</th>\r\n                    </tr>\r\n                </thead>\r\n                <tbody>\r\n                    ");
                     // DsRoles is enumerated as key/value pairs and each row reads from
                     // item.Value.
                     foreach(var item in DsRoles) {
            @__w.Write("\r\n                        <tr>\r\n                            <td><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/traffic-light.png\" width=\"16\" height=\"16\"/></td>\r\n                            <td axis=\"name\">");
            __w.Write(System.Web.HttpUtility.HtmlEncode(item.Value.Name));
            @__w.Write("</td>\r\n                            <td class=\"lock dummy permissionid\" axis=\"permissionid\">");
            // The role id goes into a hidden cell with axis permissionid, read by the
            // .changepermission and .changemembers handlers.
            __w.Write(System.Web.HttpUtility.HtmlEncode(item.Value.RoleID));
            @__w.Write("</td>\r\n                            \r\n                            <td class=\"lock\" title=\"");
            // The tooltip lists every member, even when the cell below shows only some.
            __w.Write(System.Web.HttpUtility.HtmlEncode(string.Join(", ", item.Value.Members)));
            @__w.Write("\">\r\n                                ");
                                 // At most three members are shown. For i = 0 to 2 each name
                                 // follows a comma; at i = 3 a comma and "..." are written and the
                                 // loop stops. Five members a..e give "a, b, c, ..."; exactly
                                 // three give "a, b, c" with no ellipsis.
                                 for(int i = 0; i < item.Value.Members.Count; i++) { 
                                      if(i > 0){ 
            @__w.Write(", ");
                                                       } 
                                      if(i > 2){ 
            @__w.Write("\r\n                                        ...");
                                                                      break; } 
                                  // Each member name is HTML-encoded.
                                  __w.Write(System.Web.HttpUtility.HtmlEncode(item.Value.Members[i])); 
            @__w.Write("   \r\n                                ");
                                 } 
            @__w.Write("\r\n                            </td>\r\n                            <td><a title=\"Change groups\" href=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=changemembers\" class=\"changemembers\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/page_white_world.png\" width=\"16\" height=\"16\"/></a></td>\r\n                            <td><a title=\"Edit permissions\" href=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=changepermission\" class=\"changepermission\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/edit.png\" width=\"16\" height=\"16\"/></a></td>\r\n                            <td style=\"text-align: center;\" class=\"lock\"><a href=\"");
            __w.Write(LS.General.PathPrefix());
            // rel delpermission names the delete action, matched by data.action in the table
            // callback.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx\" rel=\"delpermission\" class=\"table-action-deletelink\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                        </tr>\r\n                    ");
                     } 
            // Empty dummy role row with the same layout as the rows above.
            @__w.Write("\r\n                        <tr class=\"dummy\">\r\n                            <td><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/traffic-light.png\" width=\"16\" height=\"16\"/></td>\r\n                            <td axis=\"name\"></td>\r\n                            <td class=\"lock dummy permissionid\" axis=\"permissionid\"></td>\r\n                            \r\n                            <td class=\"lock\"></td>\r\n                            <td><a title=\"Change members\" href=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=changemembers\" class=\"changemembers\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/page_white_world.png\" width=\"16\" height=\"16\"/></a></td>\r\n                            <td><a title=\"Edit permissions\" href=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=changepermission\" class=\"changepermission\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/edit.png\" width=\"16\" height=\"16\"/></a></td>\r\n                            <td style=\"text-align: center;\" class=\"lock\"><a href=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx\" rel=\"delpermission\" class=\"table-action-deletelink\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                        </tr>\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n    </div>\r\n\r\n    <div class=\"config\">    \r\n        <div id=\"ScanServerBlock\">\r\n            <div class=\"configblock\">\r\n                ");
            // Users block.
            __w.Write(new LS.CustomControls.LsConfigBarControl{Title = "Users"});
            @__w.Write("\r\n               ");
             // When hasdemotickets is set, the demo-data removal view of the setup actions page
             // runs here.
             if(hasdemotickets){ 
       base.Server.Execute(LS.General.PathPrefix() + "configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deletedemodatadisplay&config=1");
                                                                                                                                         }
            // Role membership info block, rendered unconditionally.
            base.Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + 0.ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.RoleMembershipAfterLogin.InfoBlockId.ToString());
             // The single sign-on info block appears only when HasCloudConfiguration is false.
             if(!HasCloudConfiguration) { 
        base.Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + 0.ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.SingleSignOn.InfoBlockId.ToString());
                                                                                                                                                  } 
            @__w.Write("\r\n                <div class=\"scanblockcontent\">   \r\n                    <div id=\"waitingforapproval\"></div>\r\n                    <a href=\"");
            __w.Write(LS.General.PathPrefix());
            // rel tblusers makes the table callback reload the users list after a user is added.
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addclient\" rel=\"tblusers\" class=\"btn AddForm\" title=\"Add user\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add User</a> &nbsp;\r\n                        ");
                         // The AD user button is written only when LS.NetUtil.IsInDomain() returns
                         // true.
                         if(LS.NetUtil.IsInDomain()){ 
            @__w.Write("<a href=\"");
                                                                                                   __w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addadclients\" rel=\"tblusers\" class=\"btn AddForm\" title=\"Add users\"><img alt=\"\" src=\"");
                                                                                                                                                                                                                           __w.Write(LS.General.PathPrefix());
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add AD User</a>&nbsp;");
                                                                                                                                                                    } 
            @__w.Write("\r\n                        <a href=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addlocalclients\" rel=\"tblusers\" class=\"btn AddForm\" title=\"Add user\"><img src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Local User</a>&nbsp;\r\n                        <img alt=\"\" align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // Both paging links start with notshown; the ready handler and RefreshUsers reveal
            // them from the row counts.
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Other than agents, normal users don't have to be users from Active Directory. They can be people who only E-mail to the helpdesk and don't use the web console. They will however need an Active Directory entry if they want to use the web console.<br/>Users are automatically added to the database (given that option is enabled in the helpdesk setup) when they send their first E-mail to create a ticket or when they are mentioned as a carbon copy (CC) in in an incoming mail.<br/>In case a user doesn't have an Active Directory account some extra data can be added, similar to what an Active Directory user has, for example a user image.<br/>Normal users can be promoted to agents at any time.\"/>\r\n                    <br/>\r\n                    <br/>\r\n                    <div style=\"float: left; width: 1267px\">\r\n                        <a class=\"prevagentpage notshown prevbtn\" href=\"#\" style=\"float: left; font-weight: bold; margin-right: 7px; margin-top: 7px;\">\r\n                            <img width=\"12\" height=\"12\" align=\"middle\" src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>\r\n                                Previous\r\n                        </a>\r\n                        <p class=\"agentsshown\" style=\"font-weight: bold; float: left;\"></p>\r\n                        <a class=\"nextagentpage nextbtn notshown\" style=\"float: left; font-weight: bold; margin-left: 7px; margin-top: 7px;\" href=\"#\">\r\n                            Next\r\n                            <img width=\"12\" height=\"12\" align=\"middle\" src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/forward_enabled.png\" style=\"margin-right: -1px; margin-left: 5px;\"/>\r\n                        </a>\r\n                        <label for=\"functionfilter\" style=\"margin-left: 30px; margin-right: 10px; margin-top: 7px;\"><strong>Show</strong></label>\r\n                        <select class=\"selectfilter\" id=\"functionfilter\" style=\"margin-right: 7px; margin-top: 7px;\">\r\n                            <option ");
                               // An option is preselected when the request's function value equals
                               // its value; with no match the browser selects the first, "All".
                               if(Request["function"] == "1"){ 
            @__w.Write("selected");
                                                                }
            @__w.Write(" value=\"1\">All</option>\r\n                            <option ");
                               if(Request["function"] == "2"){ 
            @__w.Write("selected");
                                                                }
            @__w.Write(" value=\"2\">Agents</option>\r\n                            <option ");
                               if(Request["function"] == "3"){ 
            @__w.Write("selected");
                                                                }
            @__w.Write(" value=\"3\">Users With Permissions</option>\r\n                            <option ");
                               if(Request["function"] == "4"){ 
            @__w.Write("selected");
                                                                }
            @__w.Write(" value=\"4\">Normal Users</option>\r\n                        </select>\r\n                        <div id=\"licenseinfo\" style=\"font-weight: bold; float: right;margin-top: 12px;\"></div>\r\n                    </div>\r\n                    <br class=\"clear\"/>\r\n                    <br/>\r\n                    \r\n                    <div id=\"agentholder\">\r\n                        ");
            // The first page is rendered on the server with page 0, sort 0 and ascending order,
            // matching the script's starting values, so the first RefreshUsers only runs after
            // user input.
            base.Server.Execute(LS.General.PathPrefix() + "configuration/HelpdeskUsers/CurrentUsers.aspx?page=0&sort=0&order=asc");
            // Second set of paging links under the list; the class-based selectors in the script
            // update both sets.
            @__w.Write("\r\n                    </div>\r\n                    <br class=\"clear\"/>\r\n                    <br/>\r\n                    <div style=\"float: left; margin-top: 5px;\">\r\n                        <a class=\"prevagentpage notshown prevbtn\" href=\"#\" style=\"float: left; font-weight: bold; margin-right: 7px; margin-top: 7px;\">\r\n                            <img width=\"12\" height=\"12\" align=\"middle\" src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>\r\n                                Previous\r\n                        </a>\r\n                        <p class=\"agentsshown\" style=\"font-weight: bold; float: left;\"></p>\r\n                        <a class=\"nextagentpage nextbtn notshown\" style=\"float: left; font-weight: bold; margin-left: 7px; margin-top: 7px;\" href=\"#\">\r\n                            Next\r\n                            <img width=\"12\" height=\"12\" align=\"middle\" src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("css/images/forward_enabled.png\" style=\"margin-right: -1px; margin-left: 5px;\"/>\r\n                        </a>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n    \r\n    <div class=\"config\">    \r\n        <div id=\"ScanServerBlock\">\r\n            <div class=\"configblock\">\r\n                ");
            // Import block.
            __w.Write(new LS.CustomControls.LsConfigBarControl{Title = "Import Users"});
            @__w.Write("\r\n                <div>\r\n                    <a href=\"");
            __w.Write(LS.General.PathPrefix());
            // The template download link points at an .xlsx file, while the upload control below
            // accepts .csv.
            @__w.Write("templates/clients.xlsx\"><img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/page_excel.png\"/> Download Import Template</a>\r\n                </div>\r\n                <div class=\"lijntje\" style=\"margin: 15px 0; width: 615px\"></div>\r\n                ");
            base.Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + 0.ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.UserImport.InfoBlockId.ToString());
            @__w.Write("\r\n            <div class=\"lijntje\" style=\"margin: 5px 0px 15px 0px; width: 615px\"></div>\r\n                <div style=\"padding:6px; background: var(--surface-dimmed); border: 1px solid rgb(189, 189, 189); border-radius: 3px;width: 600px; margin-bottom: 15px\">\r\n                    <table style=\"width: 100%\">\r\n                         <tr>\r\n                             <td style=\"vertical-align: top\"><div style=\"width:96px;background: var(--surface-modal);height: 21px;padding: 5px;border: 1px solid rgb(189, 189, 189);border-radius: 3px;\"><span style=\"position: relative; top: 3px;\">");
            // The result of LS.Tr.Do is written without encoding, with TranslationEncoding.None.
            __w.Write(LS.Tr.Do("File location", LS.Tr.TranslationEncoding.None));
            // accept=".csv" only filters the browser's file chooser. Import starts with class
            // disabled until a file is picked.
            @__w.Write(":</span></div></td>\r\n                             <td><input type=\"file\" accept=\".csv\" id=\"importFileInput\" name=\"importFileInput\" style=\"width:470px; border: 1px solid rgb(189, 189, 189); padding: 5px; border-radius: 4px; background: var(--surface-modal);\"/></td>\r\n                         </tr>\r\n                         <tr>\r\n                             <td>&nbsp;</td>\r\n                             <td>\r\n                                <label style=\"margin-left: 15px;\">Only .CSV files are accepted.</label>\r\n                                <input style=\"float: right;\" type=\"button\" id=\"importBtn\" value=\"Import\" class=\"btn disabled\"/>\r\n                             </td>\r\n                         </tr>\r\n                    </table>\r\n                </div>\r\n                <div style=\"display:none; text-align: center; vertical-align: central; margin:10px; width: 600px;\" id=\"loading\" >\r\n                    <img class=\"loadingGif\" src=\"");
            __w.Write(LS.General.PathPrefix());
            @__w.Write("images/loading.gif\" width=\"24\" height=\"24\"/>\r\n                    <br class=\"clear\"/>\r\n                    <span>");
            // Text shown in the #loading panel during the upload.
            __w.Write(LS.Tr.Do("Treating File", LS.Tr.TranslationEncoding.None));
            @__w.Write(" ...</span>\r\n                </div>\r\n                <div style=\"display: none\" id=\"importInfo\">\r\n                        <div id=\"messageblock\" style=\"border: 1px solid rgb(189, 189, 189); border-radius: 4px; background: var(--surface-sunken); margin-bottom: 5px; padding:10px;width: 592px;\">\r\n                            <img src=\"");
            __w.Write(LS.General.PathPrefix());
            // #messageblock, #successCount, #failCount and #rowErrors are the elements the import
            // response handler fills in.
            @__w.Write("images/evinformation.png\" style=\"vertical-align: middle\" id=\"messageIcon\" width=\"16\" height=\"16\"/>\r\n                        </div>\r\n                        <div style=\"background: var(--surface-sunken); padding: 10px; border-radius: 3px; border: 1px solid rgb(189, 189, 189);width: 592px;\">\r\n                            <div style=\"background: var(--surface-raised); padding: 5px; border-radius: 3px; margin-bottom: 5px; border: 1px solid rgb(158, 158, 158); display: inline-block;\">\r\n                                <table>\r\n                                <tbody>\r\n                                    <tr>\r\n                                        <td><img src=\"/images/s1.png\" width=\"10\" height=\"10\"></td>\r\n                                        <td><span>Successful Imports:</span></td>\r\n                                        <td><span id=\"successCount\"></span></td>\r\n                                    </tr>\r\n                                    \r\n                                    <tr>\r\n                                        <td><img src=\"/images/s2.png\" width=\"10\" height=\"10\"></td>\r\n                                        <td><span>Errors:</span></td>\r\n                                        <td><span id=\"failCount\"></span></td>\r\n                                    </tr>\r\n                                </tbody>\r\n                                </table>\r\n                            </div>\r\n                            <table id=\"rowErrors\" class=\"standardTable configtable\" style=\"white-space: normal; float: inherit; width: 591px;\">\r\n                                <thead>\r\n                                    <tr>\r\n                                        <th style=\"width: 25px\">Row</th>\r\n                                        <th>Message</th>\r\n                                    </tr>\r\n                                </thead>\r\n                                <tbody></tbody>\r\n                            </table>\r\n                        </div>    \r\n                </div>\r\n            </div>\r\n        <div/>\r\n    <div/>\r\n");
        }
        
        /// <summary>
        /// Applies the page settings and registers the two content templates by placeholder name.
        /// The two literal controls hold the whitespace that sits outside the content blocks.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configuration_helpdeskusers_default_aspx @__ctrl) {
            this.Title = "";
            this.MasterPageFile = "~/configuration/Config.master";
            this.ResponseEncoding = "utf-8";
            // View state and event validation are off, so postbacks from this page carry no view
            // state.
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            // Culture is set up before the templates are registered.
            this.InitializeCulture();
            // HeadContent and MainContent must match placeholder ids in the master page; a name
            // with no matching placeholder renders nothing.
            this.AddContentTemplate("HeadContent", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("MainContent", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            @__ctrl.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            @__ctrl.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_helpdeskusers_default_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 381163290;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
