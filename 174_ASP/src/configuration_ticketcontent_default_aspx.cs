/*
 * Renders the ticket-content configuration screen by writing HTML, CSS and a large jQuery script
 * directly to the response writer. The constructor builds the page's file-dependency list once per
 * application domain and keeps it in static fields. FrameworkInitialize then builds the control
 * tree, which hands the two render methods to the master page as its HeadContent and MainContent
 * templates. The main content reads the base class's DsTeams, DsTypes, DsAgents, DsStates,
 * DsPriorities, DsSetup and DsTemplateCategories tables, so these must be loaded before rendering.
 * In the browser, edits are posted, mostly to TicketContentActions.aspx with an action parameter,
 * and most handlers use the reply to update the tables in place.
 */
#pragma warning disable 1591

namespace ASP {
    using System.Collections.Generic;
    using System.Linq;
    
    
    /// <summary>
    /// configuration_ticketcontent_default_aspx 的类
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class configuration_ticketcontent_default_aspx : global::configuration_TicketContent_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time dependency setup in the constructor. Because the field is static,
        /// every instance of this page in the application domain shares it. Once a construction has
        /// set it to true, later instances skip building the list and reuse __fileDependencies as
        /// it is.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped form of the dependency paths, as returned by
        /// GetWrappedFileDependencies. It is typed object so that FrameworkInitialize can pass it
        /// back unchanged to AddWrappedFileDependencies on every request. It stays null until the
        /// first constructor run fills it, just before __initialized becomes true.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// configuration_ticketcontent_default_aspx 构造函数
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_ticketcontent_default_aspx() {
            string[] dependencies;
            ((global::System.Web.UI.Page)(this)).AppRelativeVirtualPath = "~/configuration/TicketContent/Default.aspx";
            // AppRelativeVirtualPath, set just above, belongs to each instance, so it is assigned
            // on every construction. The dependency list is the same for every instance, so it is
            // built only while the shared flag is still false.
            if ((global::ASP.configuration_ticketcontent_default_aspx.@__initialized == false)) {
                // The list has six entries: the page markup and its code file, plus Config.master
                // and main.master with their code files. Any file added to this page's master
                // chain or code has to be added here as well, with the array size raised to match.
                // Otherwise that file is absent from the dependency list that every request
                // registers.
                dependencies = new string[6];
                dependencies[0] = "~/configuration/TicketContent/Default.aspx";
                dependencies[1] = "~/configuration/Config.master";
                dependencies[2] = "~/configuration/Config.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/configuration/TicketContent/Default.aspx.cs";
                // The virtual paths are converted into the framework's wrapped dependency form
                // once. Each request then only re-registers the stored result and does not resolve
                // the six paths again. The flag below is set only after this field has been
                // filled.
                global::ASP.configuration_ticketcontent_default_aspx.@__fileDependencies = ((object)(this.GetWrappedFileDependencies(dependencies)));
                global::ASP.configuration_ticketcontent_default_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the HeadContent template. It adds no child controls; it only installs
        /// __RenderContent1 as the container's render delegate. When the master page renders that
        /// placeholder, the container calls the method with its writer. __BuildControlTree
        /// registers this builder through a CompiledTemplateBuilder, so it runs as part of
        /// control-tree construction.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.RenderMethod @__render = new global::System.Web.UI.RenderMethod(@__RenderContent1);
            @__ctrl.SetRenderMethodDelegate(@__render);
        }
        
        /// <summary>
        /// Writes the head block: the title, the colour-picker stylesheet, the multi-file and
        /// colour-picker scripts, the page CSS, and the inline script that wires every client-side
        /// editor. Each literal fragment stops in the middle of an attribute or a script string,
        /// and the next Write completes it, so the calls must stay in this order.
        /// LS.General.PathPrefix() is written unencoded, so inside the script it ends up within
        /// single- or double-quoted string literals.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The stylesheet link is opened here. Its href is completed by the prefix and the
            // colorpicker path in the next two writes.
            @__w.Write("\r\n    <title>Ticket Content | Configuration</title>\r\n    <link rel=\"stylesheet\" media=\"screen\" type=\"text/css\" href=\"");
            
            #line 12 "..\..\configuration\TicketContent\Default.aspx"
            // Every site-relative URL on the page starts with this prefix. Changing how it is
            // produced changes every stylesheet, script, image and action URL below at once.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("css/colorpicker/colorpicker.css\" />\r\n    <script src=\"");
            
            #line 13 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("js/jquery.MultiFile.js.aspx?");
            
            #line 13 "..\..\configuration\TicketContent\Default.aspx"
            // The MultiFile script URL carries the web version, HTML-encoded, as its query string.
            // Whenever that value changes the URL changes, so a browser cannot answer the request
            // from a copy cached under the old URL. The colour-picker script that follows has no
            // such suffix.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            // Closes the MultiFile script tag and opens the colour-picker script tag, whose src is
            // completed by the same prefix.
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\" src=\"");
            
            #line 14 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Emits the page CSS and the start of the ready handler. Overriding the jQuery UI
            // dialog's _focusTabbable with an empty function stops dialogs from moving focus when
            // they open. Existing .colorSelect inputs get a picker at once. Inputs added later get
            // one through the delegated click: the first click attaches the picker, tags the input
            // with pickerset so it is never attached twice, and clicks it again so that same click
            // opens it. Header clicks, cell clicks and cell titles are stripped from the config
            // tables, and URI-encoded template text inputs are decoded in place.
            @__w.Write("js/colorpickerv2.js\"></script>\r\n    <style type=\"text/css\">\r\n        .ellipsis \r\n        {\r\n            width: 75px; text-overflow: ellipsis; overflow: hidden; white-space: no-wrap;\r\n        }\r\n        .colorSelect\r\n        {\r\n            width: 23px; cursor: pointer;\r\n        }\r\n\r\n        .editcustomvalue {\r\n            float: left;\r\n            max-width: 390px; \r\n            text-overflow: ellipsis;\r\n            overflow: hidden; \r\n            cursor: text;\r\n            padding-right: 1px;\r\n        }\r\n\r\n        .lijntje {\r\n            float: left;\r\n            height: 30px;\r\n            margin-bottom: 5px;\r\n            margin-top: 5px;\r\n            width: 100%;\r\n        }\r\n\r\n        .configtable table tr td \r\n        {\r\n            border: none;   \r\n            cursor: move;\r\n        }\r\n        .configtable td, .configtable th\r\n        {\r\n            white-space: nowrap;   \r\n        }\r\n        .ui-state-highlight {\r\n            height: 1.5em;\r\n            width: 100%; \r\n            line-height: 1.2em;\r\n            float: left;\r\n        }\r\n        #metrocolorselect \r\n        {\r\n            position: fixed;\r\n            width: 145px;\r\n            background-color: var(--surface-tertiary);\r\n            border: 2px solid #808080;\r\n            border-radius: 5px;\r\n            box-shadow: 2px 3px 5px #777777;\r\n        }\r\n        #metrocolorselect ul \r\n        {\r\n            list-style: none;\r\n            margin: 0px;\r\n            float: left;\r\n            padding: 7px;\r\n        }\r\n        #metrocolorselect ul li, .customfieldcolorselect\r\n        {\r\n            float: left;\r\n            width: 17px;\r\n            height: 17px;\r\n            box-shadow: 2px 2px 5px #AAAAAA;\r\n            cursor: pointer;\r\n            border: solid 1px #ffffff;\r\n            border-radius: 5px;\r\n        }\r\n        metrocolorselect img {\r\n            float: left;\r\n            margin-top: -1px;\r\n            margin-left: -1px;\r\n        }\r\n        #metrocolorselect ul li:hover, .customfieldcolorselect:hover\r\n        {\r\n            border: solid 1px highlight;\r\n        }\r\n        #metrocolorselect ul li div, .customfieldcolorselect div\r\n        {\r\n            float: left;\r\n            width: 14px;\r\n            height: 14px;\r\n            cursor: pointer;\r\n            margin-left: 1px;\r\n            margin-top: 1px;\r\n        }\r\n        #tblpriorities .up, #tblpriorities .down, #tblticketstates .up, #tblticketstates .down\r\n        {\r\n            display: inline-block;   \r\n        }\r\n        #tblticketstates th:hover, #tblpriorities th:hover \r\n        {\r\n            cursor: default;   \r\n        }\r\n        .configtable select.typeicon, .configtable select.sourceicon\r\n        {\r\n            width: 125px;  \r\n        }\r\n        .editcustomvalue:hover\r\n        {\r\n            color: #ff6600;\r\n        }\r\n        .selectedrow {\r\n            background-color: HighLight;\r\n            color: HighLightText;\r\n        } \r\n        #categorytitle {\r\n            height: 25px;\r\n            margin: 0px;       \r\n            white-space: nowrap;\r\n            padding: 0px;\r\n        } \r\n        .tblscroll \r\n        {\r\n            margin-top: 25px;\r\n            height: 412px;\r\n            width: 306px;\r\n            overflow-y: scroll;\r\n            overflow-x: hidden;\r\n            float: left;        \r\n        }\r\n        .tblscroll table \r\n        {\r\n           overflow: hidden;          \r\n        }      \r\n        .tblscroll table th\r\n        {\r\n            border-top: 0px;\r\n        }      \r\n        \r\n        .tblscroll table td\r\n        {        \r\n            overflow: hidden;\r\n            text-overflow: ellipsis;\r\n            white-space: nowrap;   \r\n        }\r\n        \r\n        #categoryitems \r\n        {\r\n            -moz-border-bottom-colors: none;\r\n            -moz-border-left-colors: none;\r\n            -moz-border-right-colors: none;\r\n            -moz-border-top-colors: none;\r\n            border-bottom-left-radius: 0;\r\n            border-bottom-right-radius: 0;\r\n            border-image: none;\r\n            border-color: #B6B6B6;\r\n            border-style: solid none;\r\n            border-width: 1px medium;\r\n            height: 400px;\r\n            overflow-y: scroll;\r\n            padding: 6px;\r\n            background: none repeat scroll 0 0 transparent;\r\n            display: block;\r\n        }\r\n        \r\n        .customtypeselect option {\r\n            padding-left: 4px;\r\n        }\r\n        \r\n        .fixed {\r\n            position: fixed; \r\n            z-index: 89;\r\n        }\r\n\r\n        #tblcustomfields td {\r\n            vertical-align: top;\r\n        }\r\n\r\n        .custvaledit {\r\n            width: 400px;\r\n        }\r\n        #typefieldform .titleSpan {\r\n            word-wrap: break-word;\r\n            display: inline-block;\r\n            max-width: 90%;\r\n        }\r\n        \r\n        table#editcategories tbody tr td + td {\r\n            max-width: 242px;\r\n            width: 242px;\r\n            overflow: hidden;\r\n            text-overflow: ellipsis;\r\n            white-space: nowrap;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        var customcol = null;\r\n        var lastDefaultTypeSelelected;\r\n        $(document).ready(function () {\r\n            $.ui.dialog.prototype._focusTabbable = function () { };\r\n\r\n            $(\"#navigationLeft a#hdcontent\").addClass(\"active\");\r\n\r\n            setConfigTables();\r\n\r\n            $(document).on('click', '.colorSelect', function () {\r\n                if (!$(this).hasClass('pickerset')) {\r\n                    addColorpicker($(this));\r\n                    $(this).addClass('pickerset');\r\n                    $(this).click();\r\n                }\r\n            });\r\n\r\n            $('.colorSelect').each(function () {\r\n                addColorpicker($(this));\r\n                $(this).addClass('pickerset');\r\n            });\r\n\r\n            $('#tblticketstates th').off('click');\r\n            $('#tblpriorities th').off('click');\r\n\r\n            $('.configtable table tr td').removeAttr('title');\r\n            $('.configtable table tr td').off('click');\r\n\r\n            $('.templatetext').each(function () {\r\n                $(this).find('input').val(decodeURIComponent($(this).find('input').val()));\r\n            });\r\n\r\n            //Save to DB after sortupdate\r\n            $(\"tr\").unbind(\"sortupdate\");\r\n            $(\"tr\").bind(\"sortupdate\", function (event, ui) {\r\n                var element = ui.item;\r\n                var sort = 1;\r\n                if (ui.item.prev().length != 0) sort = parseInt(ui.item.prev().attr('data-sort')) + 1;\r\n                ui.item.attr('data-sort', sort);\r\n                while (element.next().length > 0) {\r\n                    sort++;\r\n                    element.next().attr('data-sort', sort);\r\n                    element = element.next();\r\n                }\r\n                var obj = new Object();\r\n                var ids = '';\r\n                obj[ui.item.data('lid')] = ui.item.attr('data-sort');\r\n                ui.item.parent().find('tr').each(function () {\r\n                    obj[$(this).data('lid')] = $(this).attr('data-sort');\r\n                    if (ids != '') ids += ',';\r\n                    ids += $(this).data('lid');\r\n                });\r\n                obj['ids'] = ids;\r\n                $.post('");
            
            #line 177 "..\..\configuration\TicketContent\Default.aspx"
            // After a drag, the moved row's data-sort becomes its predecessor's value plus one, or
            // 1 when it is first, and each later sibling is renumbered in sequence. Example: rows
            // A1, B2, C3, D4 with D dropped after A become A1, D2, B3, C4. The post body maps
            // every row's data-lid to its data-sort and adds ids, a comma-separated list of lids
            // in DOM order. Only a failed request is reported. The handler is unbound before being
            // bound, so running this setup again does not stack handlers.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Once the handlers are in place, the ready code clicks the first template-category
            // row to load its items and triggers one resize event. It remembers the selected
            // default type so that a refused change can be undone. It also hides the delete link
            // of the priority row whose hidden priority cell equals the default priority.
            // setConfigTables builds the editable tables through MakeConfigtablesArray. Its
            // after-add callback, keyed by table id, copies the new last row's id and name into
            // each select that lists that kind of item.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=reordervaluelinks', obj, 'json').fail(function (data) { CustomAlert('Ordering failed.', 'Error', 'error'); });\r\n            });\r\n\r\n            $('#editcategories tbody tr:first-child').trigger('click');\r\n            $(window).trigger('resize');\r\n\r\n            lastDefaultTypeSelelected = $(\"#defaulttickettype option:selected\");\r\n\r\n            // Disable the delete button for selected default priority\r\n            $(\"#tblpriorities tbody tr td[axis='priority']\").filter(function () {\r\n                return $(this).text() == $('#defaultpriority').val();\r\n            }).closest(\"tr\").find('.table-action-deletelink').css('display', 'none');\r\n        });\r\n\r\n        function setConfigTables() {\r\n            window.tables = MakeConfigtablesArray('.configtable', 'TicketContentActions.aspx', '{\"bDestroy\": true}', '', function (data) {\r\n                if (data == 'tblticketstates') {\r\n                    var newstid = $('#tblticketstates tr:last-child td:nth-child(2)').html();\r\n                    var newstnm = $('#tblticketstates tr:last-child td:nth-child(4)').html();\r\n                    $('#tblticketstates tr').each(function () {\r\n                        if (!$(this).hasClass('dummy')) {\r\n                            $(this).find('select').append('<option value=' + newstid + '>' + newstnm + '</option>');\r\n                        }\r\n                    });\r\n                }\r\n                else if (data == 'tblpriorities') {\r\n                    var newprid = $('#tblpriorities tr:last-child td:nth-child(2)').html();\r\n                    var newprnm = $('#tblpriorities tr:last-child td:nth-child(4)').html();\r\n                    var newprcolor = $('#tblpriorities tr:last-child td:nth-child(5) input').css('background-color');\r\n                    $('#defaultpriority').append('<option style=\"color: ' + newprcolor + ';\" value=' + newprid + '>' + newprnm + '</option>');\r\n                }\r\n                else if (data == 'tbltickettypes') {\r\n                    var newtyid = $('#tbltickettypes tr:last-child td:nth-child(3)').html();\r\n                    var newtynm = $('#tbltickettypes tr:last-child td:nth-child(2)').html();\r\n                    $('#defaulttickettype').append('<option value=' + newtyid + '>' + newtynm + '</option>');\r\n\r\n                    /* add new type to teams table */\r\n                    var teamtypes = $('#tblteams tr td[axis=\"teamid\"]').filter(function () {\r\n                        return $(this).text() === $('#tbltickettypes tr:last-child select.typeat').val();\r\n                    }).parent().find('td.teamtypes');\r\n                    var types = teamtypes.html();\r\n                    if (types.length > 0) types += ', ';\r\n                    types += newtynm;\r\n                    teamtypes.html(types);\r\n                }\r\n                else if (data == 'tblteams') {\r\n                    var newtnm = $('#tblteams tbody tr:last-child td:nth-child(2)').html();\r\n                    var newtid = $('#tblteams tbody tr:last-child td:nth-child(3)').html();\r\n                    $('.typeat').each(function () {\r\n                        $(this).append('<option value=' + newtid + '>' + newtnm + '</option>');\r\n                    });\r\n                }\r\n                else if (data == 'tblticketsources') {\r\n                    var newtyid = $('#tblticketsources tr:last-child td:nth-child(2)').html();\r\n                    var newtynm = $('#tblticketsources tr:last-child td:nth-child(3)').html();\r\n                    $('#defaultsource').append('<option value=' + newtyid + '>' + newtynm + '</option>');\r\n                }\r\n\r\n                var splitdata = data.split('||');\r\n                if (splitdata.length > 1 && splitdata[0] == 'tblteams') {\r\n                    $('.typeat option').each(function () {\r\n                        if ($(this).html() === splitdata[1]) $(this).html(splitdata[2]);\r\n                    });\r\n                }\r\n                if (splitdata.length > 1 && splitdata[0] == 'tblticketsources') {\r\n                    $('#defaultsource option').each(function () {\r\n                        if ($(this).html() === splitdata[1]) $(this).html(splitdata[2]);\r\n                    });\r\n                }\r\n\r\n            }, {\r\n                tableSaveCallback: function (changedElement) {\r\n                    if (changedElement.hasClass(\"typeat\")) {\r\n                        $.post('");
            
            #line 231 "..\..\configuration\TicketContent\Default.aspx"
            // For a new ticket type, the callback also finds the team row whose hidden teamid cell
            // equals the new row's .typeat value and appends the type name to that row's teamtypes
            // cell. For teams and sources, name and id are read from columns 2 and 3, in the order
            // the markup below writes them, so reordering those columns means changing these
            // selectors. A reply shaped as table||old||new renames option text equal to old in the
            // team selects or the default-source select.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // tableSaveCallback reacts only when the saved element is a team select in the type
            // table. typeteamchange then returns AddedRows as pairs of team id and types text.
            // Each pair overwrites the teamtypes cell of the team row whose third cell holds that
            // id, so the team table follows the move without a reload. closeAction resets
            // window.dialogOpen, which the palette click handler checks. addColorpicker attaches a
            // picker whose callback posts the chosen colour.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=typeteamchange', function (data) {\r\n                            data = JSON.parse(data);\r\n                            if (!data.Error) {\r\n                                for (var i = 0; i < data.AddedRows.length; i++) {\r\n                                    $('#tblteams').find('tr td:nth-child(3)').each(function () {\r\n                                        if ($(this).html() === data.AddedRows[i][0]) $(this).parent().find('.teamtypes').html(data.AddedRows[i][1]);\r\n                                    });\r\n                                }\r\n                            }\r\n                        });\r\n                    }\r\n                }, closeAction: function () {\r\n                    window.dialogOpen = false;\r\n                }\r\n            });\r\n        }\r\n\r\n        function addColorpicker(element) {\r\n            initiateColorpicker(element, function (colpkr) {\r\n                $.post(\"");
            
            #line 245 "..\..\configuration\TicketContent\Default.aspx"
            // The action name is the element's data-type and the id is its data-id, so one handler
            // serves the teamcolor, statecolor and prioritycolor inputs written by the markup
            // below. The colour is read back from the element's computed background, which the
            // browser reports as rgb(...), and converted with rgb2hex before posting. The picker
            // fades out once the server answers, whatever the reply says.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // A .typefields click walks from the link up two parents to its row and reads the
            // hidden tickettypeid cell to build the altertypecustomfields dialog URL.
            // preventDefault keeps the link's '#' href from moving the page.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=\" + element.data('type') + \"&id=\" + element.data('id'), { \"color\": rgb2hex(element.css('backgroundColor')) }, function (data) {\r\n                        $(colpkr).fadeOut(500);\r\n                        return false;\r\n                    });\r\n            });\r\n        }\r\n\r\n        $(document).on('click', '.typefields', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            var id = element.parents().eq(1).children().filter(\"[axis='tickettypeid']\").html();\r\n            StandardDialog('");
            
            #line 255 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // After the dialog saves, the returned HTML replaces the cell content and is
            // highlighted. The whole custom-fields block is then fetched again through
            // getCustomFields. setConfigTables runs again because the fetched tables are new
            // elements that have not yet been set up as config tables.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=altertypecustomfields&id=' + id, 'Change custom fields', function (data) {\r\n                element.parent().html(data);\r\n                element.parent().effect(\"highlight\", 2000);\r\n                $.get('");
            
            #line 257 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // openCallback sizes the dialog's lists from the loader's height: a 500 px loader
            // gives a 452 px field list and a 400 px saved-fields list. Changing a field's type
            // shows the values toggle only for types 4, 5, 10 and 12. For any other type, an open
            // value list is first closed by clicking the toggle, then the toggle is hidden and its
            // next sibling shown. Only type 10 shows the per-value colour swatches. The value list
            // is always the toggle's second following sibling.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=getCustomFields', function (response) {\r\n                    $(\"#customFieldsBlock\").html(response);\r\n                    setConfigTables();\r\n                });\r\n            }, undefined, undefined, undefined, {\r\n                openCallback: function () {\r\n                    var height = $(\"#DialogLoader\").height();\r\n                    $(\"#customFieldList\").css(\"height\", height - 48 + \"px\");\r\n                    $(\"#savedFields\").css(\"height\", height - 100 + \"px\");\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on('change', '.customtypeselect', function () {\r\n            var element = $(this).parents().eq(1).find('.showdetails');\r\n            if ($(this).val() == '4' || $(this).val() == '5' || $(this).val() == '10' || $(this).val() == '12') {\r\n                element.show();\r\n                element.next().hide();\r\n            }\r\n            else {\r\n                if (element.next().next().css('display') != 'none') element.trigger('click');\r\n                element.next().show();\r\n                element.next().next().hide();\r\n                element.hide();\r\n            }\r\n\r\n            if ($(this).val() == '10') $(this).parent().parent().find('.customfieldcolorselect').show();\r\n            else $(this).parent().parent().find('.customfieldcolorselect').hide();\r\n        });\r\n        \r\n        $(document).on('change', '.typeicon', function() {\r\n            $(this).parent().parent().find(\">:first-child img\").attr('src', '");
            
            #line 278 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Choosing a type icon points the image in the row's first cell at helpdesk/icons/
            // plus the selected file name; no request is sent here. A template link's dialog URL
            // is its own href with the id from the sibling templateid cell appended.
            @__w.Write("helpdesk/icons/' + $(this).val());\r\n        });\r\n\r\n        $(document).on('click', '.changetemplate', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this).parent();\r\n            StandardDialog($(this).attr('href') + '&id=' + element.siblings().filter(\"[axis=templateid]\").html(), '");
            
            #line 281 "..\..\configuration\TicketContent\Default.aspx"
            // The template dialog's title is translated through LS.Tr.Do with the Html encoding
            // option and then placed inside a single-quoted script string.
            @__w.Write(LS.Tr.Do("Edit template", LS.Tr.TranslationEncoding.Html));
            
            #line default
            #line hidden
            // The template dialog replies with JSON whose AddedRows[0] holds the name, the
            // category id and an attachments flag. If that category equals the id in the third
            // cell of the selected category row, the template row is updated in place and shows a
            // paperclip when the flag is the string True. Otherwise the template now belongs to
            // another category, so its row is deleted from tbltemplates. On error the message is
            // appended to an existing .verror in the dialog's button pane, or a new one is
            // prepended, and false is returned.
            @__w.Write("', function (data) {\r\n                var dat = JSON.parse(data);\r\n                if (!dat.Error) {\r\n                    if ($('#editcategories tr.selectedrow td:nth-child(3)').html() == dat.AddedRows[0][1]) {\r\n                        element.siblings().filter(\"[axis=name]\").html(dat.AddedRows[0][0]);\r\n                        if (dat.AddedRows[0][2] == \"True\") {\r\n                            element.siblings().filter(\"[axis=attachments]\").html(\"<img src='");
            
            #line 286 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/icon-paperclip.png'/>\");\r\n                        } else {\r\n                            element.siblings().filter(\"[axis=attachments]\").html(\"\");\r\n                        }\r\n                        element.parent().effect(\"highlight\", 2000);\r\n                    }\r\n                    else {\r\n                        $('#tbltemplates').dataTable().fnDeleteRow(element.parent().get(0));\r\n                    }\r\n                }\r\n                else {\r\n                    $('.verror').html('');\r\n                    if ($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').length > 0) $('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html() + '<span class=\"rred\">' + dat.Emsg + '</span>');\r\n                    else $('#DialogLoader').parent().find('.ui-dialog-buttonpane').prepend('<div class=\"verror\" style=\"float: left;\" data-cy=\"errormessage\"><span class=\"rred\">' + dat.Emsg + '</span><br></div>');\r\n                    return false;\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on('click', '.showdetails', function (e) {\r\n            e.preventDefault();\r\n            if ($(this).next().next().css('display') == 'none') {\r\n                $(this).html('<img src=\"");
            
            #line 313 "..\..\configuration\TicketContent\Default.aspx"
            // Toggles a field's value list, the link's second following sibling. A hidden list is
            // shown and the link switches to the collapse image with Hide values. A visible list
            // is hidden and the link shows the expand image with Show values. The same texts and
            // images are used by the expand-all handler further down.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/collapse.gif\" alt=\"\" width=\"9\" height=\"9\"/>&nbsp; Hide values');\r\n                $(this).next().next().show();\r\n            }\r\n            else {\r\n                $(this).html('<img src=\"");
            
            #line 316 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The addvalues dialog takes the field id from the link's data-fid. Its closeAction
            // clears window.dialogOpen so that palette clicks are acted on again after the dialog
            // closes.
            @__w.Write("images/expand.gif\" alt=\"\" width=\"9\" height=\"9\"/>&nbsp; Show values');\r\n                $(this).next().next().hide();\r\n            }   \r\n        });\r\n\r\n        $(document).on('click', '.addvalues', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            StandardDialog('");
            
            #line 323 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Each AddedRows entry holds the id at index 0, the text at index 1 and the colour at
            // index 3. The id becomes data-fvid on a wrapper div, the text fills the editable span
            // and its title, and the colour without its '#' names the swatch image under
            // images/dynamic. The swatch is visible only while the field's type select reads 10,
            // the same rule the type-change handler applies. The remove, edit and palette handlers
            // find data-fvid two parents above the clicked element, so this nesting must be kept.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=addvalues&id=' + element.data('fid'), 'Add values', function (data) {\r\n                data = JSON.parse(data);\r\n                if (!data.Error) {\r\n                    for (var i = 0; i < data.AddedRows.length; i++) {\r\n                        var div = '<div style=\"width: 100%;\" data-fvid=\"' + data.AddedRows[i][0] + '\"><div class=\"lijntje\" style=\"position: relative;\">';\r\n                        div += '<div class=\"customfieldcolorselect\" style=\"' + (element.parent().parent().parent().find('.customtypeselect').val() == '10' ? '' : 'display: none;') + '\"><img alt=\"\" width=\"16\" height=\"16\" src=\"");
            
            #line 330 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/dynamic/' + data.AddedRows[i][3].replace('#', '') + '.png\"/></div>';\r\n                        div += '<a href=\"#\" style=\"float: right; margin-right: 10px;\" class=\"removevalue\"><img src=\"");
            
            #line 331 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Errors from addvalues are reported in the dialog's button pane, the same way as for
            // templates, and false is returned.
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a><span class=\"grr editcustomvalue\" title=\"' + data.AddedRows[i][1] + '\">' + data.AddedRows[i][1] + '</span>';\r\n                        div += '</div></div>';\r\n                        element.parent().append(div);\r\n                    }\r\n                } else {\r\n                    $('.verror').html('');\r\n                    if ($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').length > 0) $('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html() + '<span class=\"rred\">' + data.Emsg + '</span>');\r\n                    else $('#DialogLoader').parent().find('.ui-dialog-buttonpane').prepend('<div class=\"verror\" style=\"float: left;\" data-cy=\"errormessage\"><span class=\"rred\">' + data.Emsg + '</span><br></div>');\r\n                    return false;\r\n                }\r\n            }, undefined, undefined, undefined, { closeAction : function() {\r\n                window.dialogOpen = false;\r\n            }});\r\n        });\r\n\r\n        $(document).on('click', '.removevalue', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            CustomConfirmdialog('Are you sure you want to remove this value?', function (data) {\r\n                if (data) {\r\n                    $.post('");
            
            #line 346 "..\..\configuration\TicketContent\Default.aspx"
            // Removing a value asks for confirmation, then posts removevalue with the wrapper's
            // data-fvid. The wrapper is deleted only when the JSON reply has no Error; otherwise
            // Emsg is shown in an alert.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=removevalue&id=' + element.parent().parent().data('fvid'), '', function (data) {\r\n                        data = JSON.parse(data);\r\n                        if (data.Error) {\r\n                            CustomAlert(data.Emsg, 'Error', 'error');\r\n                        }\r\n                        else element.parent().parent().remove();\r\n                    });\r\n                }\r\n                else return false;\r\n            });\r\n        });\r\n\r\n        $(document).on('click', '.removefieldlink', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this).parent().parent();\r\n            CustomConfirmdialog('Are you sure you want to remove this link?', function (data) {\r\n                if (data) {\r\n                    $.post('");
            
            #line 358 "..\..\configuration\TicketContent\Default.aspx"
            // Removing a field link acts on the row two parents above the link and posts its
            // data-lid. The row is removed in the success callback; the reply body is not parsed.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=removefieldlink&id=' + element.data('lid'), '', function (data) {\r\n                        element.remove();\r\n                        element.parent().parent().parent().css('float', 'left');\r\n                    });\r\n                }\r\n                else return false;\r\n            });\r\n        });\r\n\r\n        $(document).on('click', '#expandcustomvalues', function (e) {\r\n            e.preventDefault();\r\n            if ($(this).attr('data-expanded') == '0') {\r\n                $(this).attr('data-expanded', '1');\r\n                $(this).html('<img src=\"");
            
            #line 367 "..\..\configuration\TicketContent\Default.aspx"
            // #expandcustomvalues keeps its state in data-expanded, '0' for collapsed and '1' for
            // expanded. Expanding opens every closed value list of a field whose type is 4, 5 or
            // 10. Collapsing closes the open lists of those same types, and other fields are left
            // as they are. The comparison is loose, so the string '10' read from the select
            // matches the number 10.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/collapse.gif\" width=\"9\" height=\"9\" style=\"padding-top:1px;\"/>&nbsp;Collapse all values');\r\n                $('.showdetails').each(function () {\r\n                    var fieldtype = $(this).parents().eq(1).find(\".customtypeselect\").val();\r\n                    if ($(this).next().next().css('display') == 'none' && (fieldtype == 4 || fieldtype == 10 || fieldtype == 5)) {\r\n                        $(this).html('<img src=\"");
            
            #line 369 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/collapse.gif\" alt=\"\" width=\"9\" height=\"9\"/>&nbsp; Hide values');\r\n                        $(this).next().next().show();\r\n                    }\r\n                });\r\n            }\r\n            else {\r\n                $(this).attr('data-expanded', '0');\r\n                $(this).html('<img src=\"");
            
            #line 374 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/expand.gif\" width=\"9\" height=\"9\" style=\"padding-top:1px;\"/>&nbsp;Expand all values');\r\n                $('.showdetails').each(function () {\r\n                    var fieldtype = $(this).parents().eq(1).find(\".customtypeselect\").val();\r\n                    if ($(this).next().next().css('display') != 'none' && (fieldtype == 4 || fieldtype == 10 || fieldtype == 5)) {\r\n                        $(this).html('<img src=\"");
            
            #line 376 "..\..\configuration\TicketContent\Default.aspx"
            // Collapsing mirrors expanding: only lists that are currently visible are hidden, and
            // their toggles get the expand image.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // A swatch click stores the swatch in customcol and opens #metrocolorselect beside its
            // line. The line's page position is converted to viewport coordinates because the
            // palette is position: fixed. If the palette would overflow it flips: with a 600 px
            // window, a top of 520 and a 120 px palette, 520 + 120 + 5 exceeds 600, so top becomes
            // 395. Width is handled the same way. The value id is stored in the palette's rel
            // attribute. Scrolling hides the palette, since its fixed position no longer matches
            // the line.
            @__w.Write("images/expand.gif\" alt=\"\" width=\"9\" height=\"9\"/>&nbsp; Show values');\r\n                        $(this).next().next().hide();\r\n                    }\r\n                });\r\n            }\r\n        });\r\n\r\n        $(document).on('click', '.customfieldcolorselect', function (e) {\r\n            e.preventDefault();\r\n            e.stopPropagation();\r\n            customcol = $(this);\r\n            var top = $(this).parent().position().top - $(window).scrollTop() + 8;\r\n            var left = $(this).parent().position().left - $(window).scrollLeft() + 14;\r\n            if (top + $('#metrocolorselect').height() + 5 > $(window).height()) top = top - $('#metrocolorselect').height() - 5;\r\n            if (left + $('#metrocolorselect').width() + 5 > $(window).width()) left = left - $('#metrocolorselect').width() - 5;\r\n            $('#metrocolorselect').css({ 'top': top + 'px', 'left': left + 'px' });\r\n            $('#metrocolorselect').attr('rel', $(this).parent().parent().attr('data-fvid'));\r\n            $('#metrocolorselect').show();\r\n        });\r\n\r\n        $(window).scroll(function() {\r\n            $('#metrocolorselect').hide();\r\n        });\r\n\r\n        window.dialogOpen = false;    //colorselect on click event overwritten in addcustomfield action. This code should not be executed when clicked in dialog.\r\n        $(document).on('click', '#metrocolorselect ul li', function (e) {\r\n            e.stopPropagation();\r\n            if (!window.dialogOpen) {\r\n                $.post('");
            
            #line 394 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // A palette entry is acted on only while window.dialogOpen is false; the closeAction
            // callbacks on this page set it back to false. The post sends the value id from rel
            // and both colours from the entry. The swatch image is swapped at once, without
            // waiting for the reply.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=setcustomfieldcolor', { id: $('#metrocolorselect').attr('rel'), color: $(this).attr('data-color'), color2: $(this).attr('data-color2') });\r\n                customcol.html('<img alt=\"\" src=\"");
            
            #line 395 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Any other click closes the palette, because the swatch and palette handlers stop
            // propagation. Picking the default state posts CHKtblticketstates with that state's id
            // and statedefault set to 1. The radios share one name per column, so the browser
            // keeps a single one checked, and the reply is only checked for Error.
            @__w.Write("images/dynamic/' + $(this).attr('data-color2').replace('#', '') + '.png\" width=\"16\" height=\"16\"/>');\r\n                /*customcol.css({ 'background-color': $(this).attr('data-color') });\r\n                customcol.find('div').css({ 'background-color': $(this).attr('data-color2') });*/\r\n                $('#metrocolorselect').hide();\r\n            }\r\n        });\r\n\r\n        $(document).on('click', function (e) {\r\n            if (!$(this).hasClass('customfieldcolorselect') && $(this).parent().parent().attr('id') != 'metrocolorselect') $('#metrocolorselect').hide();\r\n        });\r\n\r\n        $(document).on('click', '.statedefault', function () {\r\n            var stateid = $(this).parent().parent().find('td[axis=\"ticketstateid\"]').html();\r\n            $.post('");
            
            #line 408 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=CHKtblticketstates', { ticketstateid: stateid, statedefault: '1' }, function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg, 'Error', 'error');\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on('click', '.clientreplies', function () {\r\n            var stateid = $(this).parent().parent().find('td[axis=\"ticketstateid\"]').html();\r\n            $.post('");
            
            #line 415 "..\..\configuration\TicketContent\Default.aspx"
            // The state used for client replies is posted the same way, with clientreplies in
            // place of statedefault.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Before any move, the dummy row is moved after the last row so that it can never sit
            // between real rows. A row that is already last among real rows only gets an alert.
            // Otherwise prioritysortchange is posted with both priorities and both sort values. On
            // success the hidden sort cells are swapped and the rows exchanged in the DOM.
            // Example: A with sort 3 above B with sort 4 becomes B with 3 above A with 4.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=CHKtblticketstates', { ticketstateid: stateid, clientreplies: '1' }, function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg, 'Error', 'error');\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on('click', '#tblpriorities .down', function (e) {\r\n            e.preventDefault();\r\n            $('#tblpriorities tr:last-child').after($('#tblpriorities tr.dummy'));\r\n            var element = $(this).parent().parent();\r\n            if (element.next().length == 0 || element.next().hasClass('dummy')) CustomAlert('Can\\'t go more down.', 'Error', 'error');\r\n            else {\r\n                $.post('");
            
            #line 424 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Moving up mirrors moving down, using the previous row. After success the previous
            // row is placed after the moved one, and both are highlighted.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=prioritysortchange&id=' + element.find('td[axis=\"priority\"]').html() + '&oid=' + element.next().find('td[axis=\"priority\"]').html() + '&sort=' + element.find('td[axis=\"sort\"]').html() + '&sort2=' + element.next().find('td[axis=\"sort\"]').html(), '', function (data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n                    else {\r\n                        var srt = element.find('td[axis=\"sort\"]').html();\r\n                        element.find('td[axis=\"sort\"]').html(element.next().find('td[axis=\"sort\"]').html());\r\n                        element.next().find('td[axis=\"sort\"]').html(srt);\r\n                        element.before(element.next());\r\n                        element.effect('highlight', 700);\r\n                        element.prev().effect('highlight', 700);\r\n                    }\r\n                });\r\n            }\r\n        });\r\n\r\n        $(document).on('click', '#tblpriorities .up', function (e) {\r\n            e.preventDefault();\r\n            $('#tblpriorities tr:last-child').after($('#tblpriorities tr.dummy'));\r\n            var element = $(this).parent().parent();\r\n            if (element.prev().length == 0 || element.prev().hasClass('dummy')) CustomAlert('Can\\'t go more up.', 'Error', 'error');\r\n            else {\r\n                $.post('");
            
            #line 438 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Ticket states use the same swap protocol through statesortchange, keyed by the
            // hidden ticketstateid cells instead of the priority cells.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=prioritysortchange&id=' + element.find('td[axis=\"priority\"]').html() + '&oid=' + element.prev().find('td[axis=\"priority\"]').html() + '&sort=' + element.find('td[axis=\"sort\"]').html() + '&sort2=' + element.prev().find('td[axis=\"sort\"]').html(), '', function (data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n                    else {\r\n                        var srt = element.find('td[axis=\"sort\"]').html();\r\n                        element.find('td[axis=\"sort\"]').html(element.prev().find('td[axis=\"sort\"]').html());\r\n                        element.prev().find('td[axis=\"sort\"]').html(srt);\r\n                        element.after(element.prev());\r\n                        element.effect('highlight', 700);\r\n                        element.next().effect('highlight', 700);\r\n                    }\r\n                });\r\n            }\r\n        });\r\n\r\n        $(document).on('click', '#tblticketstates .down', function (e) {\r\n            e.preventDefault();\r\n            $('#tblticketstates tr:last-child').after($('#tblticketstates tr.dummy'));\r\n            var element = $(this).parent().parent();\r\n            if (element.next().length == 0 || element.next().hasClass('dummy')) CustomAlert('Can\\'t go more down.', 'Error', 'error');\r\n            else {\r\n                $.post('");
            
            #line 453 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The state move-up handler builds its URL into a variable before posting; otherwise
            // it matches the priority version with state ids.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=statesortchange&id=' + element.find('td[axis=\"ticketstateid\"]').html() + '&oid=' + element.next().find('td[axis=\"ticketstateid\"]').html() + '&sort=' + element.find('td[axis=\"sort\"]').html() + '&sort2=' + element.next().find('td[axis=\"sort\"]').html(), '', function (data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n                    else {\r\n                        var srt = element.find('td[axis=\"sort\"]').html();\r\n                        element.find('td[axis=\"sort\"]').html(element.next().find('td[axis=\"sort\"]').html());\r\n                        element.next().find('td[axis=\"sort\"]').html(srt);\r\n                        element.before(element.next());\r\n                        element.effect('highlight', 700);\r\n                        element.prev().effect('highlight', 700);\r\n                    }\r\n                });\r\n            }\r\n        });\r\n\r\n        $(document).on('click', '#tblticketstates .up', function (e) {\r\n            e.preventDefault();\r\n            $('#tblticketstates tr:last-child').after($('#tblticketstates tr.dummy'));\r\n            var element = $(this).parent().parent();\r\n            if (element.prev().length == 0 || element.prev().hasClass('dummy')) CustomAlert('Can\\'t go more up.', 'Error', 'error');\r\n            else {\r\n                var link = '");
            
            #line 468 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Deleting a ticket type opens a dialog at the link's href plus the id from the row's
            // third cell, titled with the name from the second. On error, all conflict labels are
            // reset first. Labels of templates and auto-close entries whose data-id appears in
            // templateConflicts or autoCloseConflicts then get the verror class, and false is
            // returned. On success the type is removed from the default-type select and from the
            // table, and true is returned.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=statesortchange&id=' + element.find('td[axis=\"ticketstateid\"]').html() + '&oid=' + element.prev().find('td[axis=\"ticketstateid\"]').html() + '&sort=' + element.find('td[axis=\"sort\"]').html() + '&sort2=' + element.prev().find('td[axis=\"sort\"]').html();\r\n                $.post(link, '', function (data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n                    else {\r\n                        var srt = element.find('td[axis=\"sort\"]').html();\r\n                        element.find('td[axis=\"sort\"]').html(element.prev().find('td[axis=\"sort\"]').html());\r\n                        element.prev().find('td[axis=\"sort\"]').html(srt);\r\n                        element.after(element.prev());\r\n                        element.effect('highlight', 700);\r\n                        element.next().effect('highlight', 700);\r\n                    }\r\n                });\r\n            }\r\n        });\r\n\r\n\r\n        $(document).on('click', '.deltickettype', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            StandardDialog(element.attr('href') + '&id=' + element.parent().parent().find('td:nth-child(3)').html(), 'Delete ticket type: ' + element.parent().parent().find('td:nth-child(2)').html(), function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    $(\".ui-dialog-buttonpane .verror\").remove();\r\n                    $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'><br /> \" + data.Emsg + \"</span><br></div>\");\r\n                    $('#autoCloseConflicts li label').removeClass('verror').show();\r\n                    $('#templateConflicts li label').removeClass('verror').show();\r\n                    if (data.ReturnValues.templateConflicts != undefined) {\r\n                        for (var i = 0; i < data.ReturnValues.templateConflicts.length; i++) {\r\n                            $('#templateConflicts li[data-id=\"' + data.ReturnValues.templateConflicts[i] + '\"] label').addClass('verror');\r\n                        }\r\n                    }\r\n                    if (data.ReturnValues.autoCloseConflicts != undefined) {\r\n                        for (var i = 0; i < data.ReturnValues.autoCloseConflicts.length; i++) {\r\n                            $('#autoCloseConflicts li[data-id=\"' + data.ReturnValues.autoCloseConflicts[i] + '\"] label').addClass('verror');\r\n                        }\r\n                    }\r\n                    return false;\r\n                }\r\n                else {\r\n                    $('#defaulttickettype option').each(function () {\r\n                        if ($(this).attr('value') == element.parent().parent().find('td:nth-child(3)').html()) {\r\n                            $(this).remove();\r\n                        }\r\n                    });\r\n                    $('#tbltickettypes').dataTable().fnDeleteRow(element.parent().parent().get(0));\r\n                    return true;\r\n                }\r\n            });\r\n        });\r\n\r\n        \r\n        $(document).on('change', '#defaulttickettype', function (ev) {\r\n            var defaultType = $(this).val();\r\n            var row = $(\"#tbltickettypes\").find(\"tr td[axis='tickettypeid']\").filter(function(){return $(this).html() == defaultType}).parents(\"tr\");\r\n            var enabled = row.find(\".TypeEnable\").is(\":checked\");\r\n\r\n            if(enabled) {\r\n                lastDefaultTypeSelelected = $(this).find(\"option:selected\");\r\n                $.post('");
            
            #line 522 "..\..\configuration\TicketContent\Default.aspx"
            // The default type may only change to a type whose row has its enabled checkbox
            // ticked. An accepted choice is remembered and posted to selectchange, with the
            // select's id as the type. A refused choice re-selects the remembered option and shows
            // a warning, so picking a disabled type leaves the previous default in place.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=selectchange&type=' + $(this).attr('id') + '&val=' + $(this).val(), function (data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n                });\r\n            }else {\r\n                ev.preventDefault();\r\n                lastDefaultTypeSelelected.prop(\"selected\", true);\r\n                CustomAlert(\"You can not set a disabled ticket type as default.\" , \"Warning\",\"warning\");\r\n            }\r\n        });\r\n\r\n        $(document).on('change', '#defaultpriority', function () {\r\n            $.post('");
            
            #line 532 "..\..\configuration\TicketContent\Default.aspx"
            // The default priority uses the same selectchange action. A second handler for this
            // event, further down, updates the delete links.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Clicking a value swaps its text for an input preloaded with the current HTML, which
            // is kept in window.origcustval, and moves the shared #customfieldvalueedit hint
            // beside it. The check for an existing input prevents a second swap while editing.
            // Losing focus writes the saved HTML back and hides the hint. Enter validates with
            // /^[^<>]+$/: 'High' passes, while an empty value or 'a<b' fails and shows the error
            // label instead of posting.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=selectchange&type=' + $(this).attr('id') + '&val=' + $(this).val(), function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n            });\r\n        });\r\n\r\n        $(document).on('click', '.editcustomvalue', function (e) {\r\n            e.preventDefault();\r\n            if ($(this).find('input').length == 0) {\r\n                window.origcustval = $(this).html();\r\n                $(this).html('<input class=\"custvaledit\" type=\"text\" value=\"' + $(this).html() + '\"/>');\r\n                $('#customfieldvalueedit .tooltip').show();\r\n                $('#customfieldvalueedit .verror').text(\"\").hide();\r\n                $(this).parent().append($('#customfieldvalueedit'));\r\n                $('#customfieldvalueedit').show();\r\n                $('.custvaledit').trigger('focus').trigger('select');\r\n            }\r\n        });\r\n\r\n        $(document).on('focusout', '.custvaledit', function () {\r\n            $(this).parent().html(window.origcustval);\r\n            $('#customfieldvalueedit').hide();\r\n        });\r\n\r\n        $(document).on('keypress', '.custvaledit', function (e) {\r\n            var element = $(this);\r\n            if (e.which == 13) {\r\n                if (!(/^[^<>]+$/i.test($(this).val()))) {\r\n                    $('#customfieldvalueedit .tooltip').hide();\r\n                    $('#customfieldvalueedit .verror').text(\"");
            
            #line 559 "..\..\configuration\TicketContent\Default.aspx"
            // The error text is HTML-encoded on the server before it is placed in the script
            // string.
            @__w.Write(System.Web.HttpUtility.HtmlEncode("\'<\' and \'>\' are not allowed."));
            
            #line default
            #line hidden
            @__w.Write("\").show();\r\n                }\r\n                else {\r\n                    $.post('");
            
            #line 561 "..\..\configuration\TicketContent\Default.aspx"
            // The save identifies the value by the data-fvid of the line's parent and the field by
            // the data-fid of the .addvalues link in the field's container. The text is trimmed
            // before posting. On success it becomes both the span's text and its title, and the
            // hint is hidden.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=editcustomfieldvaluetxt&fvid=' + $(this).closest('.lijntje').parent().attr('data-fvid') + '&fid=' + $(this).closest('.lijntje').parent().parent().find(\".addvalues\").attr('data-fid'), { text: $(this).val().trim() }, function (data) {\r\n                        data = JSON.parse(data);\r\n                        if (!data.Error) {\r\n                            var span = element.parent();\r\n                            span.html(element.val().trim());\r\n                            span.attr('title', element.val().trim());\r\n                            $('#customfieldvalueedit').hide();\r\n                        }\r\n                        else {\r\n                            $('#customfieldvalueedit .tooltip').hide();\r\n                            $('#customfieldvalueedit .verror').text(data.Emsg).show();\r\n                        }\r\n                    });\r\n                }\r\n            }\r\n        });\r\n\r\n        $(document).on('click', '.delcustomfield', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            $.post('");
            
            #line 579 "..\..\configuration\TicketContent\Default.aspx"
            // Deleting a custom field first calls testcustomfieldusage with the id from the row's
            // second cell. A positive relatedFieldsCount or relatedTicketCount each adds one
            // warning item to the confirmation text; with neither, a plain question is shown.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=testcustomfieldusage&cfid=' + element.parent().parent().find('td:nth-child(2)').html(), function (data) {\r\n                data = JSON.parse(data);\r\n                if (!data.Error) {\r\n                    var msg = \"\";\r\n                    if (data.ReturnValues.relatedFieldsCount > 0) {\r\n                        msg += \"<li>There are other custom fields which are related to this one on a certain tickettype. These will be removed from the tickettype.</li>\";\r\n                    }\r\n                    if (data.ReturnValues.relatedTicketCount > 0) {\r\n                        msg += \"<li>There are tickets with this custom field filled in. This custom field will be removed from these tickets.</li>\";\r\n                    }\r\n\r\n                    if (msg != \"\") {\r\n                        msg = \"<p>There are some things you might want to review before deleting this custom field:</p> <ul style='font-style: italic;'>\" + msg + \"</ul><p>Are you sure you want to delete it?</p>\";\r\n                    }\r\n                    else msg = \"Are you sure you want to delete this row?\";\r\n                    CustomConfirmdialog(msg, function (data) {\r\n                        if (data) {\r\n                            $.post('");
            
            #line 600 "..\..\configuration\TicketContent\Default.aspx"
            // After confirmation, delcustomfield is posted. Its callback strips the field's name
            // from every .typefields cell, first together with a trailing comma and then on its
            // own, and deletes the table row. Example: removing Color turns 'Color, Size' into '
            // Size'.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=delcustomfield&fieldid=' + element.parent().parent().find('td:nth-child(2)').html(), function (data) {\r\n                                var fieldid = element.parent().parent().find('td:nth-child(2)').html();\r\n                                var name = element.parent().parent().find('td:nth-child(3)').html();\r\n                                $('.typefields').each(function () {\r\n                                    $(this).html($(this).html().replace(name + ',', '').replace(name, ''));\r\n                                });\r\n                                $('#tblcustomfields').dataTable().fnDeleteRow(element.parent().parent().get(0));\r\n                            });\r\n                        }\r\n                        else return false;\r\n                    });\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on('click', '#editcategories tbody tr', function () {\r\n            $('#categoryitems').load('");
            
            #line 614 "..\..\configuration\TicketContent\Default.aspx"
            // Clicking a template category loads the items for the id in its third cell into
            // #categoryitems, marks the row as selectedrow and shows its name as the heading.
            // While the name cell is being edited it holds an input, and the input's value is used
            // instead. Delete links stop propagation, so deleting a category does not also select
            // its row.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=getcategory&id=' + $(this).find('td:nth-child(3)').html());\r\n            $('#editcategories tbody tr').removeClass('selectedrow');\r\n            $(this).addClass('selectedrow');\r\n            var titleelement = $(this).find('td:nth-child(2)');\r\n            var title = titleelement.children().length > 0 ? titleelement.find('input').val() : titleelement.text();\r\n            $('#categorytitle').text(title);\r\n        });\r\n\r\n        $(document).on('click', '.table-action-deletelink', function (e) {\r\n            e.stopPropagation();\r\n        });\r\n\r\n        $(document).on('click', '.delsource', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            StandardDialog('");
            
            #line 622 "..\..\configuration\TicketContent\Default.aspx"
            // Deleting a source posts delsource with the hidden sourceid. On success the row and
            // the matching default-source option are removed; errors are shown in an alert rather
            // than in the dialog pane.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=delsource&sid=' + element.parent().parent().find('[axis=\"sourceid\"]').html(), 'Delete ticket source', function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n                else {\r\n                    $('#tblticketsources').dataTable().fnDeleteRow(element.parent().parent().get(0));\r\n                    $('#defaultsource option[value=\"' + element.parent().parent().find('[axis=\"sourceid\"]').html() + '\"]').remove();\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on('change', '#tblticketsources .sourceicon', function () {\r\n            $(this).parent().parent().find('td:first-child img').attr('src', '");
            
            #line 630 "..\..\configuration\TicketContent\Default.aspx"
            // The source icon preview follows the same rule as the type icon: the first cell's
            // image is repointed to the chosen file under helpdesk/icons.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Unticking Enabled is undone, with a warning, for the default type and for the type
            // that the default type's showdifferenttype select points to; other types can be
            // disabled. Choosing a disabled type to show instead is refused and the select is
            // restored from data-lastValue, which the focus handler records before each change.
            @__w.Write("helpdesk/icons/' + $(this).val());\r\n        });\r\n\r\n        $(document).on(\"change\",\".TypeEnable\", function(event) {\r\n            var defaultType = $(\"#defaulttickettype\").val();\r\n            var currentType = $(this).parents(\"tr\").first().find(\"td[axis='tickettypeid']\").html();\r\n            var defaultreplacement = $(\"#tbltickettypes td[axis='tickettypeid']\").filter(function () {var html = $(this).html();return html === defaultType;}).parent().find('select[name=\"showdifferenttype\"]').val();\r\n            if(!$(this).is(\":checked\")) {\r\n                if(defaultType === currentType) {\r\n                    event.stopPropagation();\r\n                    $(this).prop(\"checked\",true);\r\n                    CustomAlert(\"You can't disable the default ticket type.\", \"Warning\",\"warning\");\r\n                }\r\n                else if(currentType === defaultreplacement) {\r\n                    event.stopPropagation();\r\n                    $(this).prop(\"checked\",true);\r\n                    CustomAlert(\"You can't disable the type shown instead of the default ticket type.\", \"Warning\",\"warning\");\r\n                }\r\n            }\r\n        });\r\n\r\n        $(document).on('change', '#tbltickettypes select[name=\"showdifferenttype\"]', function(e) {\r\n            var diffval = $(this).val();\r\n            if($(\"#tbltickettypes td[axis='tickettypeid']\").filter(function () {var html = $(this).html();return html === diffval;}).parent().find('.TypeEnable').prop('checked') === false) {\r\n                e.stopPropagation();\r\n                $(this).val($(this).attr('data-lastValue'));\r\n                CustomAlert(\"You can't show a disabled ticket type.\", \"Warning\",\"warning\");\r\n            }\r\n            else $(this).attr('data-lastValue',$(this).val());\r\n        });\r\n\r\n        $(document).on('focus', '#tbltickettypes select[name=\"showdifferenttype\"]', function() {\r\n            $(this).attr('data-lastValue',$(this).val());\r\n        });\r\n\r\n        $(document).on('change', '#defaultsource', function () {\r\n            $.post('");
            
            #line 657 "..\..\configuration\TicketContent\Default.aspx"
            // The default source has its own action, setdefsource, with the source id in sid; the
            // reply is only checked for Error.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=setdefsource&sid=' + $(this).val(), function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n            });\r\n        });\r\n\r\n        $(document).on('change', '.defAgent', function () {\r\n            var select = $(this);\r\n            var disabled = select.find(\"option:selected\").is(\".disabledAgent\");\r\n            if (disabled) {\r\n                select.closest('td').next().html(' <img align=\"absmiddle\" class=\"infoImageBalloon agentWarning\" style=\"cursor: help; display: inline-block; width: 16px; height: 16px;\" src=\"");
            
            #line 665 "..\..\configuration\TicketContent\Default.aspx"
            // Choosing an option marked disabledAgent puts the same warning icon that the server
            // renders for an inactive default agent into the next cell. Any other choice empties
            // that cell.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The second default-priority handler shows every priority's delete link, then hides
            // the one in the row matching the new default. This is the same rule applied at load,
            // so the current default never shows a delete link.
            @__w.Write("images/everror.png\" rel=\"1The current default agent is disabled and this setting will be ignored.\">');\r\n            } else {\r\n                select.closest('td').next().html('');\r\n            }\r\n        });\r\n        $(document).on('change', '#defaultpriority', function () {\r\n            // Enable all delete buttons\r\n            $(\"#tblpriorities tbody tr td[axis='priority']\").filter(function () {\r\n                return $(this);\r\n            }).closest(\"tr\").find('.table-action-deletelink').css('display', 'block');\r\n\r\n            // Store the priority value\r\n            var priority = $(this).val();\r\n\r\n            // Disable the delete button for selected default priority\r\n            $(\"#tblpriorities tbody tr td[axis='priority']\").filter(function () {\r\n                return $(this).text() == priority;\r\n            }).closest(\"tr\").find('.table-action-deletelink').css('display', 'none');\r\n        });\r\n\r\n        $(document).on('click', '.delticketstate', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            StandardDialog('");
            
            #line 680 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Deleting a state marks conflicts the same way as deleting a type. On success the row
            // is removed, and the option whose value equals the returned oldid is dropped from the
            // selects of every non-dummy state row. Values are compared through parseInt, so '7'
            // and 7 match.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=delticketstate&id=' + element.parent().parent().find('[axis=\"ticketstateid\"]').html(), 'Delete ticket state', function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    $(\".ui-dialog-buttonpane .verror\").remove();\r\n                    $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'><br /> \" + data.Emsg + \"</span><br></div>\");\r\n                    $('#autoCloseConflicts li label').removeClass('verror').show();\r\n                    $('#templateConflicts li label').removeClass('verror').show();\r\n                    if (data.ReturnValues.templateConflicts != undefined) {\r\n                        for (var i = 0; i < data.ReturnValues.templateConflicts.length; i++) {\r\n                            $('#templateConflicts li[data-id=\"' + data.ReturnValues.templateConflicts[i] + '\"] label').addClass('verror');\r\n                        }\r\n                    }\r\n                    if (data.ReturnValues.autoCloseConflicts != undefined) {\r\n                        for (var i = 0; i < data.ReturnValues.autoCloseConflicts.length; i++) {\r\n                            $('#autoCloseConflicts li[data-id=\"' + data.ReturnValues.autoCloseConflicts[i] + '\"] label').addClass('verror');\r\n                        }\r\n                    }\r\n                    return false;\r\n                }\r\n                else {\r\n                    $('#tblticketstates').dataTable().fnDeleteRow(element.parent().parent().get(0));\r\n\r\n                    $('#tblticketstates tr').each(function () {\r\n                        if (!$(this).hasClass('dummy')) {\r\n                            $(this).find('select option').each(function () {\r\n                                if (parseInt($(this).attr('value')) === parseInt(data.ReturnValues.oldid)) $(this).remove();\r\n                            });\r\n                        }\r\n                    });\r\n\r\n                    return true;\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on('click', '.delpriority', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            StandardDialog('");
            
            #line 714 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Deleting a priority checks only templateConflicts. On success the row goes, along
            // with the default-priority option whose value equals the returned oldid.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=delpriority&id=' + element.parent().parent().find('[axis=\"priority\"]').html(), 'Delete priority', function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    $(\".ui-dialog-buttonpane .verror\").remove();\r\n                    $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'><br /> \" + data.Emsg + \"</span><br></div>\");\r\n                    $('#templateConflicts li label').removeClass('verror').show();\r\n                    if (data.ReturnValues.templateConflicts != undefined) {\r\n                        for (var i = 0; i < data.ReturnValues.templateConflicts.length; i++) {\r\n                            $('#templateConflicts li[data-id=\"' + data.ReturnValues.templateConflicts[i] + '\"] label').addClass('verror');\r\n                        }\r\n                    }\r\n                    return false;\r\n                }\r\n                else {\r\n                    $('#tblpriorities').dataTable().fnDeleteRow(element.parent().parent().get(0));\r\n\r\n                    $('#defaultpriority option').each(function () {\r\n                        if (parseInt($(this).attr('value')) === parseInt(data.ReturnValues.oldid)) {\r\n                            $(this).remove();\r\n                        }\r\n                    });\r\n\r\n                    return true;\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on('click', '.delteam', function (e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            StandardDialog('");
            
            #line 747 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // On success, delteam returns oldid and newid. Every team select still set to the old
            // team is switched to newid first, and only then is the old option removed. In the
            // other order, removing the selected option would leave the browser selecting some
            // other option instead of newid.
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=delteam&id=' + element.parent().parent().find('[axis=\"teamid\"]').html(), 'Delete team', function (data) {\r\n                data = JSON.parse(data);\r\n                if (data.Error) {\r\n                    $(\".ui-dialog-buttonpane .verror\").remove();\r\n                    $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'><br /> \" + data.Emsg + \"</span><br></div>\");\r\n                    return false;\r\n                }\r\n                else {\r\n                    $('#tblteams').dataTable().fnDeleteRow(element.parent().parent().get(0));\r\n\r\n                    $('.typeat').each(function () {\r\n                        if (parseInt($(this).val()) === parseInt(data.ReturnValues.oldid)) {\r\n                            $(this).val(data.ReturnValues.newid);\r\n                        }\r\n                    });\r\n\r\n                    $('.typeat option').each(function () {\r\n                        if (parseInt($(this).attr('value')) === parseInt(data.ReturnValues.oldid)) {\r\n                            $(this).remove();\r\n                        }\r\n                    });\r\n\r\n                    return true;\r\n                }\r\n            });\r\n        });\r\n    </script>\r\n");
        }
        
        /// <summary>
        /// Builds the MainContent template the same way as the head template: it only installs
        /// __RenderContent2 as the container's render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.RenderMethod @__render = new global::System.Web.UI.RenderMethod(@__RenderContent2);
            @__ctrl.SetRenderMethodDelegate(@__render);
        }
        /// <summary>
        /// Writes the main body in this order: teams, ticket types, custom fields, states,
        /// priorities, sources, templates, then the colour palette and the value-edit hint. Every
        /// table ends with an empty row of class dummy. The client handlers skip that row, and the
        /// sort handlers keep it last. Hidden id and sort cells are tagged with axis values that
        /// the script uses to find rows, so changing column order or axis names requires matching
        /// changes in the script.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <div class=\"configblock\" style=\"margin-top: 0px;\">\n        ");
            // Write(object) writes the object's ToString() result, so these section headers depend
            // on LsConfigBarControl returning its markup from ToString. Only this first header
            // sets Top.
            @__w.Write(((new LS.CustomControls.LsConfigBarControl() {
                        Title = "Helpdesk teams",
                        Top = true
            })));
            @__w.Write("\r\n        <div class=\"content\" style=\"margin-bottom: 10px;\">\r\n            ");
            // Runs InfoBlock.aspx within the current request, with display 1, type 0 and the info
            // block id of StaticInfoBlock.TeamleaderPermissions. Its output is written to the
            // response.
            this.Server.Execute((LS.General.PathPrefix() + ("InfoBlock.aspx?display=1&type=" + (0.ToString() + ("&static=" + LS.Models.InfoBlocks.StaticInfoBlock.TeamleaderPermissions.InfoBlockId)))));
            @__w.Write("\r\n            <a href=\"");
            
            #line 750 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx?action=addteam\" rel=\"tblteams\" class=\"btn AddForm\" title=\"Add Team\"><img src=\"");
            
            #line 750 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Team</a>\r\n            <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            
            #line 751 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Agent teams can encompass different ticket types and are used to divide agents into well defined groups. This allows for only displaying the appropriate tickets to the appropriate agents.\"/>\r\n            <br /><br/>\r\n            <table class=\"configtable\" id=\"tblteams\">\r\n                <thead>\r\n                    <tr>\r\n                        <th width=\"16\">&nbsp;</th>\r\n                        <th>Teamname</th>\r\n                        <th class=\"dummy\">&nbsp;</th>\r\n                        <th>Color</th>\r\n                        <th>Ticket types</th>\r\n                        <th width=\"16\">&nbsp;</th>\r\n                        <th width=\"16\">&nbsp;</th>\r\n                    </tr>\r\n                </thead>\r\n                <tbody>\r\n                    ");
            
            #line 762 "..\..\configuration\TicketContent\Default.aspx"
            // DsTeams holds one row per team and type pair, and rows of the same team must be
            // adjacent. The loop gathers type names into types and emits one table row each time a
            // team's run of rows ends.
            string types = "";
            
            #line default
            #line hidden
            
            #line 763 "..\..\configuration\TicketContent\Default.aspx"
            for (int i = 0; (i < DsTeams.Rows.Count); i = (i + 1)) {
                
                #line default
                #line hidden
                
                #line 763 "..\..\configuration\TicketContent\Default.aspx"
                // Names are joined with ', ' once types is non-empty. A DBNull typename adds an
                // empty string, because concatenating DBNull yields "".
                types = (types + ((types == "" ? "" : ", ") + DsTeams.Rows[i]["typename"]));
                
                #line default
                #line hidden
                
                #line 764 "..\..\configuration\TicketContent\Default.aspx"
                // A team's run ends at the last row or where the next row's teamid differs.
                // Example: rows (1, A), (1, B), (2, C) give team 1 with 'A, B' and team 2 with
                // 'C'.
                if (((i == (DsTeams.Rows.Count - 1)) 
                            || (DsTeams.Rows[(i + 1)]["teamid"].ToString() != DsTeams.Rows[i]["teamid"].ToString()))) {
                    
                    #line default
                    #line hidden
                    // One row per team. The team name, the hidden teamid cell and the colour input
                    // are what the delete, add and type-move handlers read.
                    @__w.Write("\r\n                            <tr>\r\n                                <td><img src=\"");
                    
                    #line 768 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("images/group.png\" width=\"16\" height=\"16\" /></td>\r\n                                <td axis=\"teamname\">");
                    
                    #line 769 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["teamname"]));
                    
                    #line default
                    #line hidden
                    @__w.Write("</td>\r\n                                <td class=\"lock dummy\" axis=\"teamid\">");
                    
                    #line 770 "..\..\configuration\TicketContent\Default.aspx"
                    // The hidden teamid cell is matched by the delete handler and by the type-add
                    // callback, which looks up teams by their third cell.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["teamid"]));
                    
                    #line default
                    #line hidden
                    @__w.Write("</td>\r\n                                <td class=\"lock\"><input type=\"text\" data-type=\"teamcolor\" data-id=\"");
                    
                    #line 771 "..\..\configuration\TicketContent\Default.aspx"
                    // data-type teamcolor and data-id together form the colour action and its id
                    // in addColorpicker.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["teamid"]));
                    
                    #line default
                    #line hidden
                    @__w.Write("\" class=\"colorSelect stylish\" style=\"background-color: ");
                    
                    #line 771 "..\..\configuration\TicketContent\Default.aspx"
                    // The stored colour is written as both background and text colour, so the
                    // input's text matches its swatch.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["color"]));
                    
                    #line default
                    #line hidden
                    @__w.Write("; color: ");
                    
                    #line 771 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["color"]));
                    
                    #line default
                    #line hidden
                    @__w.Write(";\"/></td>\r\n                                <td class=\"lock teamtypes\" style=\"max-width: 1000px;overflow: hidden; text-overflow: ellipsis;\">");
                    
                    #line 772 "..\..\configuration\TicketContent\Default.aspx"
                    // The joined type names fill the teamtypes cell that the client updates when
                    // types are added or moved.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(types));
                    
                    #line default
                    #line hidden
                    @__w.Write("</td>\r\n                                <td class=\"lock\"><a href=\"#\" class=\"alteritemlanguages\" data-type=\"agentteam\" data-id=\"");
                    
                    #line 773 "..\..\configuration\TicketContent\Default.aspx"
                    // The translation link passes agentteam and the team id; other sections use
                    // their own data-type values.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(DsTeams.Rows[i]["teamid"]));
                    
                    #line default
                    #line hidden
                    @__w.Write("\"><img alt=\"lang\" src=\"");
                    
                    #line 773 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("images/translate.png\" width=\"16\" height=\"16\"/></a></td>\r\n                                <td style=\"text-align: center;\" class=\"lock\"><a href=\"");
                    
                    #line 774 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx\" class=\"delteam\"><img src=\"");
                    
                    #line 774 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                            </tr>\r\n                        ");
                    
                    #line 776 "..\..\configuration\TicketContent\Default.aspx"
                    // Reset only after emitting a row, so names from one team never spill into the
                    // next.
                    types = "";
                    
                    #line default
                    #line hidden
                    
                    #line 777 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                
                #line 778 "..\..\configuration\TicketContent\Default.aspx"
            }
            
            #line default
            #line hidden
            // The dummy team row has no ids or colour data.
            @__w.Write("\r\n                        <tr class=\"dummy\">\r\n                            <td><img src=\"");
            
            #line 780 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/group.png\" width=\"16\" height=\"16\" /></td>\r\n                            <td axis=\"teamname\"></td>\r\n                            <td class=\"lock dummy\" axis=\"teamid\"></td>\r\n                            <td class=\"lock\"></td>\r\n                            <td class=\"lock teamtypes\" style=\"max-width: 1000px;overflow: hidden; text-overflow: ellipsis;\"></td>\r\n                            <td class=\"lock\"></td>\r\n                            <td style=\"text-align: center;\" class=\"lock\"><a href=\"");
            
            #line 785 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/HelpdeskUsers/HelpdeskUsersActions.aspx\" class=\"delteam\"><img src=\"");
            
            #line 785 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete16.png\"  width=\"16\" height=\"16\"/></a></td>\r\n                        </tr>\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n    </div>\r\n\r\n<div class=\"config\">    \r\n    <div id=\"Div4\">\r\n        <div class=\"configblock\">\n            ");
            // The ticket-types section begins with the default-type select, followed by the type
            // table.
            @__w.Write(((new LS.CustomControls.LsConfigBarControl() {
                        Title = "Ticket types"
            })));
            @__w.Write("\r\n            <div class=\"content\" style=\"margin-bottom: 10px;\">\r\n\r\n                <table style=\"margin-left: -3px;\">\r\n                    <tr>\r\n                        <td><label>Default ticket type:</label></td>\r\n                        <td>\r\n                            <select id=\"defaulttickettype\" name=\"defaulttickettype\" class=\"stylish\">\r\n                                ");
            
            #line 800 "..\..\configuration\TicketContent\Default.aspx"
            // Options come from DsTypes in table order. DsSetup must contain at least one row,
            // because Rows[0] is read for every type.
            foreach (System.Data.DataRow ty1 in DsTypes.Rows) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                                    <option value=\"");
                
                #line 802 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ty1["tickettypeid"]));
                
                #line default
                #line hidden
                @__w.Write("\" ");
                
                #line 802 "..\..\configuration\TicketContent\Default.aspx"
                // Ids are compared as strings, so the stored default must match tickettypeid's
                // text exactly for the option to be selected.
                if (DsSetup.Rows[0]["defaulttickettype"].ToString() == ty1["tickettypeid"].ToString()) {
                    
                    #line default
                    #line hidden
                    @__w.Write("selected=\"selected\"");
                    
                    #line 802 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write(">");
                
                #line 802 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ty1["typename"]));
                
                #line default
                #line hidden
                @__w.Write("</option>\r\n                                ");
                
                #line 803 "..\..\configuration\TicketContent\Default.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n                            </select>\r\n                        </td>\r\n                        <td>\r\n                            <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            
            #line 806 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Indicates which ticket type is first selected on the New Ticket page and which ticket type will be used when creating tickets without the web interface.\"/>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n                <br/>\r\n\r\n                <a href=\"");
            
            #line 812 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=addtickettype\" rel=\"tbltickettypes\" class=\"btn AddForm\" title=\"Add Type\"><img src=\"");
            
            #line 812 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Ticket Type</a>\r\n                <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            
            #line 813 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Tickets need to be given a type when created, which will determine the custom fields displayed, the agent team that is able to see the ticket and to which agents the ticket can be assigned.<br/><br/>Ignoring the default state means the current ticket state will be selected instead when trying to add a note.\"/>\r\n                <br /><br/>\r\n                <table class=\"configtable\" id=\"tbltickettypes\" data-ctsecret=\"");
            
            #line 815 "..\..\configuration\TicketContent\Default.aspx"
            // The current user's ConfigTableSecret is HTML-encoded into the table's data-ctsecret
            // attribute. The types, states and sources tables carry it; the teams and priorities
            // tables do not.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().ConfigTableSecret));
            
            #line default
            #line hidden
            // The header cells line up with the body cells in order. The dummy row's pre-ticked
            // checkboxes are the defaults for a newly added type.
            @__w.Write("\">\r\n                    <thead>\r\n                        <tr>\r\n                            <th width=\"16\">&nbsp;</th>\r\n                            <th>Name</th>\r\n                            <th class=\"dummy\"></th>\r\n                            <th>Default agent</th>\r\n                            <th>&nbsp;</th>\r\n                            <th>Icon <span style=\"color: grey\">(/helpdesk/icons)</span></th>\r\n                            <th>Agent team</th>\r\n                            <th>Default note type</th>\r\n                            <th class=\"lock\">Custom fields</th>\r\n                            <th>Ticket description</th>\r\n                            <th>Extra new ticket options</th>\r\n                            <th>User may add CC users&nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            
            #line 828 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1The option 'Users may add other CC users',  on the general settings page, needs to be enabled for this setting to take effect.\"/></th>\r\n                            <th>User sets initial priority</th>\r\n                            <th>Ignore default state</th>\r\n                            <th>Input worktime</th>\r\n                            <th>Enabled</th>\r\n                            <th>Show different type to users</th>\r\n                            <th width=\"16\">&nbsp;</th>\r\n                            <th width=\"16\">&nbsp;</th>\r\n                        </tr>\r\n                    </thead>\r\n                    <tbody>\r\n                        <tr class=\"dummy\">\r\n                            <td class=\"lock\"></td>\r\n                            <td axis=\"typename\"></td>\r\n                            <td class=\"dummy lock\" axis=\"tickettypeid\"></td>\r\n                            <td class=\"lock\"></td>\r\n                            <td></td>\r\n                            <td></td>\r\n                            <td></td>\r\n                            <td></td>\r\n                            <td class=\"lock\"></td>\r\n                            <td></td>\r\n                            <td></td>\r\n                            <td></td>\r\n                            <td><input type=\"checkbox\" name=\"initialpriority\" title=\"initialpriority\" checked=\"checked\"/></td>\r\n                            <td><input type=\"checkbox\" name=\"ignoredefaultstate\" title=\"ignoredefaultstate\" checked=\"checked\"/></td>\r\n                            <td><input type=\"checkbox\" name=\"timeworked\" title=\"timeworked\" checked=\"checked\"/></td>\r\n                            <td><input type=\"checkbox\" name=\"enabled\" title=\"enabled\" class=\"TypeEnable\" checked=\"checked\"/></td>\r\n                            <td>&nbsp;</td>\r\n                            <td class=\"lock\"></td>\r\n                            <td style=\"text-align: center;\">\r\n                                <a href=\"");
            
            #line 851 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=deltickettype\" class=\"deltickettype\"><img src=\"");
            
            #line 851 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a>\r\n                            </td>\r\n                        </tr>\r\n                    ");
            
            #line 855 "..\..\configuration\TicketContent\Default.aspx"
            // One row per type. Its second and third cells, the name and the hidden tickettypeid,
            // are the columns the delete and add handlers read by position.
            foreach (System.Data.DataRow ty2 in DsTypes.Rows) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                         <tr>\r\n                            <td class=\"lock\"><img alt=\"\" src=\"");
                
                #line 857 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("helpdesk/icons/");
                
                #line 857 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ty2["icon"]));
                
                #line default
                #line hidden
                @__w.Write("\" width=\"16\" height=\"16\"/></td>\r\n                            <td axis=\"typename\">");
                
                #line 858 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ty2["typename"]));
                
                #line default
                #line hidden
                @__w.Write("</td>\r\n                            <td class=\"dummy lock\" axis=\"tickettypeid\">");
                
                #line 859 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ty2["tickettypeid"]));
                
                #line default
                #line hidden
                @__w.Write("</td>\r\n                            <td style=\"position: relative\">\r\n                                <select name=\"defagent\" title=\"defagent\" style=\"width: 150px\" class=\"defAgent\">\r\n                                    <option value=\"0\">None selected...</option>\r\n                                    ");
                
                #line 862 "..\..\configuration\TicketContent\Default.aspx"
                // Lists agents for the default-agent select of this type.
                foreach (System.Data.DataRow a in DsAgents.Rows) {
                    
                    #line default
                    #line hidden
                    
                    #line 863 "..\..\configuration\TicketContent\Default.aspx"
                    // An agent is listed when active is not DBNull and parses as true, or when it
                    // is this type's current default agent. A deactivated default therefore still
                    // appears and stays selected. bool.Parse throws on anything other than a true
                    // or false text.
                    if ((((a["active"] != System.DBNull.Value) 
                                && (bool.Parse(a["active"].ToString()) == true))
                                || (a["agentid"].ToString() == ty2["agentid"].ToString()))) {
                        
                        #line default
                        #line hidden
                        @__w.Write("\r\n                                            <option \r\n                                                value=\"");
                        
                        #line 866 "..\..\configuration\TicketContent\Default.aspx"
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(a["agentid"]));
                        
                        #line default
                        #line hidden
                        @__w.Write("\" \r\n                                                ");
                        
                        #line 867 "..\..\configuration\TicketContent\Default.aspx"
                        if ((a["agentid"].ToString() == ty2["agentid"].ToString())) {
                            
                            #line default
                            #line hidden
                            @__w.Write(" selected=\"selected\" ");
                            
                            #line 867 "..\..\configuration\TicketContent\Default.aspx"
                        }
                        
                        #line default
                        #line hidden
                        
                        #line 867 "..\..\configuration\TicketContent\Default.aspx"
                        // Agents whose active value is false are tinted and get class
                        // disabledAgent, which the client change handler checks.
                        if (((a["active"] != System.DBNull.Value) 
                                    && (bool.Parse(a["active"].ToString()) == false))) {
                            
                            #line default
                            #line hidden
                            @__w.Write(" style=\"color: tomato\" class=\"disabledAgent\"");
                            
                            #line 867 "..\..\configuration\TicketContent\Default.aspx"
                        }
                        
                        #line default
                        #line hidden
                        @__w.Write("\r\n                                                >\r\n                                                ");
                        
                        #line 869 "..\..\configuration\TicketContent\Default.aspx"
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(a["name"]));
                        
                        #line default
                        #line hidden
                        @__w.Write("\r\n                                            </option>\r\n                                        ");
                        
                        #line 871 "..\..\configuration\TicketContent\Default.aspx"
                    }
                }
                
                #line default
                #line hidden
                @__w.Write("\r\n                                </select>\r\n                             </td>\r\n                             <td>\r\n                                ");
                
                #line 875 "..\..\configuration\TicketContent\Default.aspx"
                // The warning icon appears when the type has a default agent whose cached record
                // is inactive. agentid must hold an int, because the value is unboxed directly.
                if ((ty2["agentid"] != System.DBNull.Value) 
                            && (LS.Controllers.Helpdesk.AgentController.GetCachedAgent(((int)(ty2["agentid"]))).Active == false)) {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                       <img align=\"absmiddle\" class=\"infoImageBalloon agentWarning\" style=\"cursor: help; display: inline-block; width: 16px; height: 16px;\" src=\"");
                    
                    #line 877 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("images/everror.png\" rel=\"1The current default agent is disabled and this setting will be ignored.\">\r\n                                ");
                    
                    #line 878 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("\r\n                            </td>\r\n                            <td>\r\n                                <select name=\"icon\" class=\"typeicon\" title=\"icon\">\r\n                                    <option value=\"0\">None selected...</option>\r\n                                    ");
                
                #line 882 "..\..\configuration\TicketContent\Default.aspx"
                // Icon options come from the icons list. An option is selected when
                // LS.WS.TicketContent.getFileName of the stored icon equals that entry.
                foreach (string icon in icons) {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                        <option value=\"");
                    
                    #line 883 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(icon));
                    
                    #line default
                    #line hidden
                    @__w.Write("\" ");
                    
                    #line 883 "..\..\configuration\TicketContent\Default.aspx"
                    if ((LS.WS.TicketContent.getFileName(ty2["icon"].ToString()) == icon)) {
                        
                        #line default
                        #line hidden
                        @__w.Write(" selected=\"selected\"");
                        
                        #line 883 "..\..\configuration\TicketContent\Default.aspx"
                    }
                    
                    #line default
                    #line hidden
                    @__w.Write(" style=\"background: url('");
                    
                    #line 883 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("helpdesk/icons/");
                    
                    #line 883 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(icon);
                    
                    #line default
                    #line hidden
                    @__w.Write("') left no-repeat; padding-left: 18px; padding-top: 1px; padding-bottom: 1px;\">");
                    
                    #line 883 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(icon));
                    
                    #line default
                    #line hidden
                    @__w.Write("</option>\r\n                                    ");
                    
                    #line 884 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("\r\n                                </select>\r\n                            </td>\r\n                            <td>\r\n                                <select name=\"agentteam\" title=\"agentteam\" class=\"typeat\" style=\"width: auto;\">\r\n                                    ");
                
                #line 888 "..\..\configuration\TicketContent\Default.aspx"
                // The team select lists the cached teams, tinted with each team's colour; the one
                // whose TeamID text equals the type's teamid is selected.
                foreach (KeyValuePair<int, LS.Models.Helpdesk.Team> t in LS.Controllers.Helpdesk.TeamController.GetCachedTeams()) {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                        <option value=\"");
                    
                    #line 890 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(t.Value.TeamID));
                    
                    #line default
                    #line hidden
                    @__w.Write("\" style=\"color:");
                    
                    #line 890 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(t.Value.Color));
                    
                    #line default
                    #line hidden
                    @__w.Write(";\" ");
                    
                    #line 890 "..\..\configuration\TicketContent\Default.aspx"
                    if ((t.Value.TeamID.ToString() == ty2["teamid"].ToString())) {
                        
                        #line default
                        #line hidden
                        @__w.Write("selected=\"selected\"");
                        
                        #line 890 "..\..\configuration\TicketContent\Default.aspx"
                    }
                    
                    #line default
                    #line hidden
                    @__w.Write(">");
                    
                    #line 890 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(t.Value.Name));
                    
                    #line default
                    #line hidden
                    @__w.Write("</option>\r\n                                    ");
                    
                    #line 891 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("\r\n                                </select>\r\n                            </td>\r\n                            <td>\r\n                                <select name=\"defnotetype\" title=\"defnotetype\">\r\n                                    <option value=\"1\" ");
                
                #line 895 "..\..\configuration\TicketContent\Default.aspx"
                // Note type 1 is shown as Public reply and 2 as Internal note; any other stored
                // value leaves neither selected.
                if ((ty2["notetype"].ToString() == "1")) {
                    
                    #line default
                    #line hidden
                    @__w.Write("selected=\"selected\"");
                    
                    #line 895 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write(">Public reply</option>\r\n                                    <option value=\"2\" ");
                
                #line 896 "..\..\configuration\TicketContent\Default.aspx"
                if ((ty2["notetype"].ToString() == "2")) {
                    
                    #line default
                    #line hidden
                    @__w.Write("selected=\"selected\"");
                    
                    #line 896 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write(">Internal note</option>\r\n                                </select>\r\n                            </td>\r\n                            <td class=\"lock\" title=\"Click to edit\"><a title='Alter Custom Fields' href='#' class='btn typefields' style='margin: 0px 3px;  padding: 2px 8px;width: 129px'><img src='");
                
                #line 899 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/customfields.png' style='margin-right: 5px;'>Alter Custom Fields</a></td>\r\n                            <td>\r\n                                <select name=\"initialdescription\" title=\"initialdescription\">\r\n                                    <option value=\"1\" ");
                
                #line 901 "..\..\configuration\TicketContent\Default.aspx"
                // Ticket description uses 1 Required, 2 Optional and 3 Invisible. Extra options,
                // below, use 1 Visible, 2 Only for agents and 3 Invisible.
                if ((ty2["initialdescription"].ToString() == "1")) {
                    
                    #line default
                    #line hidden
                    @__w.Write("selected=\"selected\"");
                    
                    #line 901 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write(">Required</option>\r\n                                    <option value=\"2\" ");
                
                #line 902 "..\..\configuration\TicketContent\Default.aspx"
                if ((ty2["initialdescription"].ToString() == "2")) {
                    
                    #line default
                    #line hidden
                    @__w.Write("selected=\"selected\"");
                    
                    #line 902 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write(">Optional</option>\r\n                                    <option value=\"3\" ");
                
                #line 903 "..\..\configuration\TicketContent\Default.aspx"
                if ((ty2["initialdescription"].ToString() == "3")) {
                    
                    #line default
                    #line hidden
                    @__w.Write("selected=\"selected\"");
                    
                    #line 903 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write(">Invisible</option>\r\n                                </select>\r\n                            </td>\r\n                            <td>\r\n                                <select name=\"extraticketoptions\" title=\"extraticketoptions\">\r\n                                    <option value=\"1\" ");
                
                #line 906 "..\..\configuration\TicketContent\Default.aspx"
                if ((ty2["extraticketoptions"].ToString() == "1")) {
                    
                    #line default
                    #line hidden
                    @__w.Write("selected=\"selected\"");
                    
                    #line 906 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write(">Visible</option>\r\n                                    <option value=\"2\" ");
                
                #line 907 "..\..\configuration\TicketContent\Default.aspx"
                if ((ty2["extraticketoptions"].ToString() == "2")) {
                    
                    #line default
                    #line hidden
                    @__w.Write("selected=\"selected\"");
                    
                    #line 907 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write(">Only for agents</option>\r\n                                    <option value=\"3\" ");
                
                #line 908 "..\..\configuration\TicketContent\Default.aspx"
                if ((ty2["extraticketoptions"].ToString() == "3")) {
                    
                    #line default
                    #line hidden
                    @__w.Write("selected=\"selected\"");
                    
                    #line 908 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write(">Invisible</option>\r\n                                </select>\r\n                            </td>\r\n                            <td><input type=\"checkbox\" name=\"addccusers\" title=\"addccusers\" ");
                
                #line 911 "..\..\configuration\TicketContent\Default.aspx"
                // The remaining flags go through bool.Parse, so a DBNull, which becomes an empty
                // string, or any other non-boolean text throws while the page renders.
                if (bool.Parse(ty2["addccusers"].ToString())) {
                    
                    #line default
                    #line hidden
                    @__w.Write("checked=\"checked\"");
                    
                    #line 911 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("/></td>\r\n                            <td><input type=\"checkbox\" name=\"initialpriority\" title=\"initialpriority\" ");
                
                #line 912 "..\..\configuration\TicketContent\Default.aspx"
                if (bool.Parse(ty2["initialpriority"].ToString())) {
                    
                    #line default
                    #line hidden
                    @__w.Write("checked=\"checked\"");
                    
                    #line 912 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("/></td>\r\n                            <td><input type=\"checkbox\" name=\"ignoredefaultstate\" title=\"ignoredefaultstate\" ");
                
                #line 913 "..\..\configuration\TicketContent\Default.aspx"
                if (bool.Parse(ty2["ignoredefaultstate"].ToString())) {
                    
                    #line default
                    #line hidden
                    @__w.Write("checked=\"checked\"");
                    
                    #line 913 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("/></td>\r\n                            <td><input type=\"checkbox\" name=\"timeworked\" title=\"timeworked\" ");
                
                #line 914 "..\..\configuration\TicketContent\Default.aspx"
                // timeworked goes through LS.Utils.FixDbNull instead of bool.Parse.
                if (LS.Utils.FixDbNull<bool>(ty2["timeworked"].ToString())) {
                    
                    #line default
                    #line hidden
                    @__w.Write("checked=\"checked\"");
                    
                    #line 914 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("/></td>\r\n                            <td><input type=\"checkbox\" name=\"enabled\" title=\"enabled\" class=\"TypeEnable\" ");
                
                #line 915 "..\..\configuration\TicketContent\Default.aspx"
                // The enabled box carries class TypeEnable, which the client uses to block
                // disabling the default type.
                if (bool.Parse(ty2["enabled"].ToString())) {
                    
                    #line default
                    #line hidden
                    @__w.Write("checked=\"checked\"");
                    
                    #line 915 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("/></td>\r\n                            <td>\r\n                                <select title=\"showdifferenttype\" name=\"showdifferenttype\" style=\"width: 170px;\">\r\n                                    <option value=\"0\">None selected...</option>\r\n                                    ");
                
                #line 918 "..\..\configuration\TicketContent\Default.aspx"
                // The show-instead select lists every other type and leaves out the row's own. The
                // entry equal to replacementid is selected.
                foreach (System.Data.DataRow dt in DsTypes.Rows) {
                    
                    #line default
                    #line hidden
                    
                    #line 919 "..\..\configuration\TicketContent\Default.aspx"
                    if ((dt["tickettypeid"].ToString() != ty2["tickettypeid"].ToString())) {
                        
                        #line default
                        #line hidden
                        @__w.Write("\r\n                                        <option value=\"");
                        
                        #line 921 "..\..\configuration\TicketContent\Default.aspx"
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(dt["tickettypeid"]));
                        
                        #line default
                        #line hidden
                        @__w.Write("\" ");
                        
                        #line 921 "..\..\configuration\TicketContent\Default.aspx"
                        if ((dt["tickettypeid"].ToString() == ty2["replacementid"].ToString())) {
                            
                            #line default
                            #line hidden
                            @__w.Write("selected=\"selected\"");
                            
                            #line 921 "..\..\configuration\TicketContent\Default.aspx"
                        }
                        
                        #line default
                        #line hidden
                        @__w.Write(" style=\"background: url('");
                        
                        #line 921 "..\..\configuration\TicketContent\Default.aspx"
                        @__w.Write(LS.General.PathPrefix());
                        
                        #line default
                        #line hidden
                        @__w.Write("helpdesk/icons/");
                        
                        #line 921 "..\..\configuration\TicketContent\Default.aspx"
                        @__w.Write(dt["icon"]);
                        
                        #line default
                        #line hidden
                        @__w.Write("') left no-repeat; padding-left: 18px; padding-top: 1px; padding-bottom: 1px;\">");
                        
                        #line 921 "..\..\configuration\TicketContent\Default.aspx"
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(dt["typename"]));
                        
                        #line default
                        #line hidden
                        @__w.Write("</option>\r\n                                    ");
                        
                        #line 922 "..\..\configuration\TicketContent\Default.aspx"
                    }
                }
                
                #line default
                #line hidden
                @__w.Write("\r\n                                </select>\r\n                            </td>\r\n                            <td class=\"lock\"><a href=\"#\" class=\"alteritemlanguages\" data-type=\"tickettype\" data-id=\"");
                
                #line 925 "..\..\configuration\TicketContent\Default.aspx"
                // The translation link for a type passes tickettype and the type id.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ty2["tickettypeid"]));
                
                #line default
                #line hidden
                @__w.Write("\"><img alt=\"lang\" src=\"");
                
                #line 925 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/translate.png\" width=\"16\" height=\"16\"/></a></td>\r\n                            <td style=\"text-align: center;\" class=\"lock\">\r\n                                <a href=\"");
                
                #line 927 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                // The delete handler opens this href with the type id appended, so the href has to
                // carry the deltickettype action.
                @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=deltickettype\" class=\"deltickettype\"><img src=\"");
                
                #line 927 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a>\r\n                            </td>\r\n                        </tr>\r\n                    ");
                
                #line 931 "..\..\configuration\TicketContent\Default.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n                    </tbody>\r\n                </table>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<div class=\"config\">    \r\n    <div id=\"Div4\">\r\n        <div class=\"configblock\">\n            ");
            // The custom-fields section has no table in this markup.
            @__w.Write(((new LS.CustomControls.LsConfigBarControl() {
                        Title = "Ticket custom fields"
            })));
            @__w.Write("   \r\n            <div id=\"customFieldsBlock\"> \r\n                ");
            
            #line 942 "..\..\configuration\TicketContent\Default.aspx"
            // Runs the getCustomFields action within this request to fill #customFieldsBlock. The
            // client later reloads the block from the same action after editing a type's fields.
            this.Server.Execute((LS.General.PathPrefix() + "configuration/TicketContent/TicketContentActions.aspx?action=getCustomFields"));
            
            #line default
            #line hidden
            @__w.Write("\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>   \r\n\r\n<div class=\"config\">    \r\n    <div id=\"ScanServerBlock\">\r\n        <div class=\"configblock\">\n            ");
            @__w.Write(((new LS.CustomControls.LsConfigBarControl() {
                        Title = "Ticket states"
            })));
            @__w.Write("\r\n            <div class=\"scanblockcontent\">\r\n                <a href=\"");
            
            #line 947 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=addticketstate\" rel=\"tblticketstates\" class=\"btn AddForm\" title=\"Add State\"><img src=\"");
            
            #line 947 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Ticket State</a>\r\n                <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            
            #line 948 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Ticket states are used to display in which stage of completion a ticket currently resides. Open tickets are recently created and have not yet been assigned while Closed tickets have reached their final stage and don't require any further input. When a ticket has been assigned it receives the In Progress status. Other states can be created to further distinguish between what still has te be done. <br/>In order to track how long an agent has worked on a ticket, the Track as Work option should only be checked for states where an agent actually has a job to do. One could for instance add the state 'In Development' that is tracked as work and the state 'Waiting for Delivery' which would not be tracked as work.<br/> The default state is simply the state which is automatically selected when adding a note on the website.\"/>\r\n                <br /><br/>\r\n                <table class=\"configtable\" id=\"tblticketstates\" data-ctsecret=\"");
            
            #line 950 "..\..\configuration\TicketContent\Default.aspx"
            // The state table gets the same per-user data-ctsecret attribute.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().ConfigTableSecret));
            
            #line default
            #line hidden
            // Sort and id columns are hidden through the dummy class. Their cells are the ones the
            // up/down handlers read by axis.
            @__w.Write("\">\r\n                    <thead>\r\n                        <tr>\r\n                            <th class=\"dummy\"></th>\r\n                            <th width=\"16\">&nbsp;</th>\r\n                            <th>Name</th>\r\n                            <th class=\"lock\">Color</th>\r\n                            <th>Description</th>\r\n                            <th>Default</th>\r\n                            <th>Set state when user replies</th>\r\n                            <th>Track as work</th>\r\n                            <th>Show different state to users</th>\r\n                            <th width=\"32\" style=\"color: #F3F3F3;\">...........</th>\r\n                            <th width=\"16\">&nbsp;</th>\r\n                            <th class=\"dummy\"></th>\r\n                            <th class=\"lock\" width=\"16\"></th>\r\n                        </tr>\r\n                    </thead>\r\n                    <tbody>\r\n                        \r\n                        ");
            
            #line 962 "..\..\configuration\TicketContent\Default.aspx"
            // One row per state in DsStates order; that order also decides which neighbour the up
            // and down arrows swap with.
            foreach (System.Data.DataRow st1 in DsStates.Rows) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                             <tr>\r\n                                <td class=\"dummy lock\" axis=\"ticketstateid\">");
                
                #line 964 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(st1["ticketstateid"]));
                
                #line default
                #line hidden
                @__w.Write("</td>\r\n                                <td class=\"lock\"><img alt=\"\" src=\"");
                
                #line 965 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/Performanceinfo.png\" width=\"16\" height=\"16\"/></td>\r\n                                <td axis=\"statename\" ");
                
                #line 966 "..\..\configuration\TicketContent\Default.aspx"
                // States with ids below 5 get class lock on their name and description cells, and
                // no delete link further on. States from 5 up get neither class lock on those
                // cells nor the missing link. ticketstateid must parse as an int.
                if ((int.Parse(st1["ticketstateid"].ToString()) < 5)) {
                    
                    #line default
                    #line hidden
                    @__w.Write("class=\"lock\"");
                    
                    #line 966 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write(">");
                
                #line 966 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(st1["statename"]));
                
                #line default
                #line hidden
                @__w.Write("</td>\r\n                                <td class=\"lock\"><input type=\"text\" data-type=\"statecolor\" data-id=\"");
                
                #line 967 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(st1["ticketstateid"]));
                
                #line default
                #line hidden
                @__w.Write("\" class=\"colorSelect stylish\" style=\"background-color: ");
                
                #line 967 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(st1["color"]));
                
                #line default
                #line hidden
                @__w.Write("\"/></td>\r\n                                <td axis=\"description\" ");
                
                #line 968 "..\..\configuration\TicketContent\Default.aspx"
                if ((int.Parse(st1["ticketstateid"].ToString()) < 5)) {
                    
                    #line default
                    #line hidden
                    @__w.Write("class=\"lock\"");
                    
                    #line 968 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write(">");
                
                #line 968 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(st1["description"]));
                
                #line default
                #line hidden
                @__w.Write("</td>\r\n                                <td><input type=\"radio\" name=\"statedefault\" class=\"statedefault\" title=\"statedefault\" ");
                
                #line 969 "..\..\configuration\TicketContent\Default.aspx"
                // The default and client-reply radios each share one name, so the browser keeps at
                // most one of each checked across the table.
                if (bool.Parse(st1["default"].ToString())) {
                    
                    #line default
                    #line hidden
                    @__w.Write("checked=\"checked\"");
                    
                    #line 969 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("/></td>\r\n                                <td><input type=\"radio\" name=\"clientreplies\" class=\"clientreplies\" title=\"clientreplies\" ");
                
                #line 970 "..\..\configuration\TicketContent\Default.aspx"
                if (bool.Parse(st1["clientreplies"].ToString())) {
                    
                    #line default
                    #line hidden
                    @__w.Write("checked=\"checked\"");
                    
                    #line 970 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("/></td>\r\n                                <td><input type=\"checkbox\" name=\"statework\" title=\"statework\" ");
                
                #line 971 "..\..\configuration\TicketContent\Default.aspx"
                if (bool.Parse(st1["trackaswork"].ToString())) {
                    
                    #line default
                    #line hidden
                    @__w.Write("checked=\"checked\"");
                    
                    #line 971 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("/></td>\r\n                                <td>\r\n                                    <select autocomplete=\"off\" name=\"differentstate\" title=\"differentstate\" style=\"width: 100%;\">\r\n                                        <option value=\"0\">None selected...</option>\r\n                                        ");
                
                #line 974 "..\..\configuration\TicketContent\Default.aspx"
                // The show-instead select lists every other state, and the entry equal to
                // replacementid is selected.
                foreach (System.Data.DataRow st2 in DsStates.Rows) {
                    
                    #line default
                    #line hidden
                    
                    #line 975 "..\..\configuration\TicketContent\Default.aspx"
                    if ((st2["ticketstateid"].ToString() != st1["ticketstateid"].ToString())) {
                        
                        #line default
                        #line hidden
                        @__w.Write("\r\n                                                <option value=\"");
                        
                        #line 977 "..\..\configuration\TicketContent\Default.aspx"
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(st2["ticketstateid"]));
                        
                        #line default
                        #line hidden
                        @__w.Write("\" ");
                        
                        #line 977 "..\..\configuration\TicketContent\Default.aspx"
                        if ((st2["ticketstateid"].ToString() == st1["replacementid"].ToString())) {
                            
                            #line default
                            #line hidden
                            @__w.Write("selected=\"selected\"");
                            
                            #line 977 "..\..\configuration\TicketContent\Default.aspx"
                        }
                        
                        #line default
                        #line hidden
                        @__w.Write(">");
                        
                        #line 977 "..\..\configuration\TicketContent\Default.aspx"
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(st2["statename"]));
                        
                        #line default
                        #line hidden
                        @__w.Write("</option>\r\n                                            ");
                        
                        #line 978 "..\..\configuration\TicketContent\Default.aspx"
                    }
                }
                
                #line default
                #line hidden
                @__w.Write("\r\n                                    </select>\r\n                                </td>\r\n                                <td class=\"lock\">\r\n                                    <a href=\"#\" class=\"down\"><img src=\"");
                
                #line 982 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("img/ContextMenu/arrow_down.png\" width=\"16\" height=\"16\"/></a>\r\n                                    <a href=\"#\" class=\"up\"><img src=\"");
                
                #line 983 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("img/ContextMenu/arrow_up.png\" width=\"16\" height=\"16\"/></a>\r\n                                </td>\r\n                                <td class=\"lock\"><a href=\"#\" class=\"alteritemlanguages\" data-type=\"ticketstate\" data-id=\"");
                
                #line 984 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(st1["ticketstateid"]));
                
                #line default
                #line hidden
                @__w.Write("\"><img alt=\"lang\" src=\"");
                
                #line 984 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/translate.png\" width=\"16\" height=\"16\"/></a></td>\r\n                                <td class=\"dummy\" axis=\"sort\">");
                
                #line 985 "..\..\configuration\TicketContent\Default.aspx"
                // The hidden sort value is swapped by the client after each successful move.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(st1["sortorder"]));
                
                #line default
                #line hidden
                @__w.Write("</td>\r\n                                <td style=\"text-align: center;\" class=\"lock\">\r\n                                    ");
                
                #line 986 "..\..\configuration\TicketContent\Default.aspx"
                // Only states with ids above 4 get a delete link, which is the complement of the
                // lock test above.
                if ((int.Parse(st1["ticketstateid"].ToString()) > 4)) {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                        <a href=\"#\" class=\"delticketstate\"><img src=\"");
                    
                    #line 987 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a>\r\n                                    ");
                    
                    #line 988 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("\r\n                                </td>\r\n                            </tr>\r\n                        ");
                
                #line 990 "..\..\configuration\TicketContent\Default.aspx"
            }
            
            #line default
            #line hidden
            // The dummy state row's colour input has no data-type or data-id.
            @__w.Write("\r\n                            <tr class=\"dummy\">\r\n                                <td class=\"dummy lock\" axis=\"ticketstateid\"></td>\r\n                                <td class=\"lock\"><img alt=\"\" src=\"");
            
            #line 994 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/Performanceinfo.png\" width=\"16\" height=\"16\"/></td>\r\n                                <td axis=\"statename\"></td>\r\n                                <td class=\"lock\"><input type=\"text\" class=\"colorSelect stylish\"/></td>\r\n                                <td axis=\"description\"></td>\r\n                                <td></td>\r\n                                <td></td>\r\n                                <td></td>\r\n                                <td></td>\r\n                                <td class=\"lock\"></td>\r\n                                <td class=\"lock\"></td>\r\n                                <td class=\"dummy\" axis=\"sort\"></td>\r\n                                <td style=\"text-align: center;\" class=\"lock\">\r\n                                    <a href=\"#\" class=\"delticketstate\"><img src=\"");
            
            #line 1004 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a>\r\n                                </td>\r\n                            </tr>\r\n\r\n                    </tbody>\r\n\r\n                </table>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<div class=\"config\">    \r\n    <div id=\"Div1\">\r\n        <div class=\"configblock\">\n            ");
            @__w.Write(((new LS.CustomControls.LsConfigBarControl() {
                        Title = "Ticket priorities"
            })));
            @__w.Write(" \r\n            <div class=\"scanblockcontent\">\r\n\r\n                <table style=\"margin-left: -3px;\">\r\n                    <tr>\r\n                        <td><label>Default priority:</label></td>\r\n                        <td>\r\n                            <select id=\"defaultpriority\" name=\"defaultpriority\" class=\"stylish\">\r\n                                ");
            
            #line 1026 "..\..\configuration\TicketContent\Default.aspx"
            // The default-priority options are tinted with each priority's colour. DsSetup.Rows[0]
            // must exist here as well.
            foreach (System.Data.DataRow pri in DsPriorities.Rows) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                                    <option value=\"");
                
                #line 1028 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(pri["priority"]));
                
                #line default
                #line hidden
                @__w.Write("\" style=\"color: ");
                
                #line 1028 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(pri["color"]));
                
                #line default
                #line hidden
                @__w.Write("\" ");
                
                #line 1028 "..\..\configuration\TicketContent\Default.aspx"
                if ((DsSetup.Rows[0]["defaultpriority"].ToString() == pri["priority"].ToString())) {
                    
                    #line default
                    #line hidden
                    @__w.Write("selected=\"selected\"");
                    
                    #line 1028 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write(">");
                
                #line 1028 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(pri["name"]));
                
                #line default
                #line hidden
                @__w.Write("</option>\r\n                                ");
                
                #line 1029 "..\..\configuration\TicketContent\Default.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n                            </select>\r\n                        </td>\r\n                        <td>\r\n                            <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            
            #line 1032 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Indicates which priority is first selected on the New Ticket page and which priority will be used when creating tickets without the web interface.\"/>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n                <br/>\r\n\r\n                <a href=\"");
            
            #line 1038 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=addpriority\" rel=\"tblpriorities\" class=\"btn AddForm\" title=\"Add Priority\"><img src=\"");
            
            #line 1038 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Ticket Priority</a>\r\n                <img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            
            #line 1039 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Ticket priority indicates the importance of a ticket. Its sole purpose is to have a visual overview of which tickets are more important.\"/>\r\n                <br /><br/>\r\n                <table class=\"configtable\" id=\"tblpriorities\">\r\n                    <thead>\r\n                        <tr>\r\n                            <th class=\"dummy\"></th>\r\n                            <th width=\"16\"></th>\r\n                            <th>Name</th>\r\n                            <th>Color</th>\r\n                            <th width=\"32\">&nbsp;</th>\r\n                            <th width=\"16\">&nbsp;</th>\r\n                            <th class=\"dummy\"></th>\r\n                            <th width=\"16\"></th>\r\n                        </tr>\r\n                    </thead>\r\n                    <tbody>\r\n\r\n                        ");
            
            #line 1056 "..\..\configuration\TicketContent\Default.aspx"
            // One row per priority; the hidden priority cell is the id that the sort, delete and
            // default-link handlers compare.
            foreach (System.Data.DataRow pri in DsPriorities.Rows) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                             <tr>\r\n                                <td class=\"dummy lock\" axis=\"priority\">");
                
                #line 1058 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(pri["priority"]));
                
                #line default
                #line hidden
                @__w.Write("</td>\r\n                                <td class=\"lock\"><img alt=\"\" src=\"");
                
                #line 1059 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/bar.png\" width=\"16\" height=\"16\"/></td>\r\n                                <td axis=\"name\">");
                
                #line 1060 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(pri["name"]));
                
                #line default
                #line hidden
                @__w.Write("</td>\r\n                                <td class=\"lock\"><input type=\"text\" data-type=\"prioritycolor\" data-id=\"");
                
                #line 1061 "..\..\configuration\TicketContent\Default.aspx"
                // data-type prioritycolor routes colour changes for this row through
                // addColorpicker.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(pri["priority"]));
                
                #line default
                #line hidden
                @__w.Write("\" class=\"colorSelect stylish\" style=\"background-color: ");
                
                #line 1061 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(pri["color"]));
                
                #line default
                #line hidden
                @__w.Write("; color: ");
                
                #line 1061 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(pri["color"]));
                
                #line default
                #line hidden
                @__w.Write(";\"/></td>\r\n                                <td class=\"lock\">\r\n                                    <a href=\"#\" class=\"down\"><img src=\"");
                
                #line 1063 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("img/ContextMenu/arrow_down.png\" width=\"16\" height=\"16\"/></a>\r\n                                    <a href=\"#\" class=\"up\"><img src=\"");
                
                #line 1064 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("img/ContextMenu/arrow_up.png\" width=\"16\" height=\"16\"/></a>\r\n                                </td>\r\n                                <td class=\"lock\"><a href=\"#\" class=\"alteritemlanguages\" data-type=\"priority\" data-id=\"");
                
                #line 1065 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(pri["priority"]));
                
                #line default
                #line hidden
                @__w.Write("\"><img alt=\"lang\" src=\"");
                
                #line 1065 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/translate.png\" width=\"16\" height=\"16\"/></a></td>\r\n                                <td class=\"dummy\" axis=\"sort\">");
                
                #line 1066 "..\..\configuration\TicketContent\Default.aspx"
                // The hidden sort cell is swapped by the priority up and down handlers.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(pri["sortorder"]));
                
                #line default
                #line hidden
                @__w.Write("</td>\r\n                                <td style=\"text-align: center;\" class=\"lock\">\r\n                                    <a href=\"#\" class=\"delpriority\"><img src=\"");
                
                #line 1067 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a>\r\n                                </td>\r\n                            </tr>\r\n                        ");
                
                #line 1069 "..\..\configuration\TicketContent\Default.aspx"
            }
            
            #line default
            #line hidden
            // The dummy priority row carries a delete link.
            @__w.Write("\r\n                            <tr class=\"dummy\">\r\n                                <td class=\"dummy lock\" axis=\"priority\"></td>\r\n                                <td class=\"lock\"><img alt=\"\" src=\"");
            
            #line 1072 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/bar.png\" width=\"16\" height=\"16\"/></td>\r\n                                <td axis=\"name\"></td>\r\n                                <td class=\"lock\"><input type=\"text\" class=\"colorSelect stylish\"/></td>\r\n                                <td class=\"lock\"></td>\r\n                                <td class=\"lock\"></td>\r\n                                <td class=\"dummy\" axis=\"sort\"></td>\r\n                                <td style=\"text-align: center;\" class=\"lock\">\r\n                                    <a href=\"#\" class=\"delpriority\"><img src=\"");
            
            #line 1076 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a>\r\n                                </td>\r\n                            </tr>\r\n                    </tbody>\r\n                </table>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<div class=\"config\">    \r\n    <div id=\"Div1\">\r\n        <div class=\"configblock\">\n            ");
            @__w.Write(((new LS.CustomControls.LsConfigBarControl() {
                        Title = "Ticket sources"
            })));
            @__w.Write("    \r\n            <div class=\"scanblockcontent\">\r\n                ");
            
            #line 1090 "..\..\configuration\TicketContent\Default.aspx"
            // Sources are copied, sorted by name, into a dictionary keyed by id, which both loops
            // below enumerate.
            Dictionary<int,LS.Models.Helpdesk.HDSource> sources = LS.Controllers.Helpdesk.HDSourceController.GetClonedCachedSources().OrderBy(x=>x.Value.Name).ToDictionary(x=>x.Key, x=>x.Value);
            
            #line default
            #line hidden
            @__w.Write("\r\n                <table style=\"margin-left: -3px;\">\r\n                    <tr>\r\n                        <td><label>Default ticket source:</label></td>\r\n                        <td>\r\n                            <select id=\"defaultsource\" name=\"defaultsource\" class=\"stylish\">\r\n                                ");
            
            #line 1096 "..\..\configuration\TicketContent\Default.aspx"
            foreach (KeyValuePair<int, LS.Models.Helpdesk.HDSource> source in sources) {
                
                #line default
                #line hidden
                
                #line 1097 "..\..\configuration\TicketContent\Default.aspx"
                // Sources 2 and 3 are left out of the default-source select but still get rows in
                // the table below.
                if (((source.Key != 2) 
                            && (source.Key != 3))) {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                        <option value=\"");
                    
                    #line 1099 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(source.Key));
                    
                    #line default
                    #line hidden
                    @__w.Write("\" ");
                    
                    #line 1099 "..\..\configuration\TicketContent\Default.aspx"
                    // The selection is matched against DsSetup's defaultsourceid as text.
                    if ((DsSetup.Rows[0]["defaultsourceid"].ToString() == source.Key.ToString())) {
                        
                        #line default
                        #line hidden
                        @__w.Write("selected=\"selected\"");
                        
                        #line 1099 "..\..\configuration\TicketContent\Default.aspx"
                    }
                    
                    #line default
                    #line hidden
                    @__w.Write(">");
                    
                    #line 1099 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(source.Value.Name));
                    
                    #line default
                    #line hidden
                    @__w.Write("</option>\r\n                                ");
                    
                    #line 1100 "..\..\configuration\TicketContent\Default.aspx"
                }
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n                            </select>\r\n                        </td>\r\n                        <td>\r\n                            <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            
            #line 1103 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Indicates which source will be selected by default on the New Ticket page.\"/>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n                <br/>\r\n\r\n                <a href=\"");
            
            #line 1108 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=addticketsource\" rel=\"tblticketsources\" class=\"btn AddForm\" title=\"Add Ticket Source\"><img src=\"");
            
            #line 1108 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add Ticket Source</a>\r\n                <br /><br/>\r\n                <table class=\"configtable\" id=\"tblticketsources\" data-ctsecret=\"");
            
            #line 1109 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().ConfigTableSecret));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                    <thead>\r\n                        <tr>\r\n                            <th width=\"16\"></th>\r\n                            <th class=\"dummy\"></th>\r\n                            <th>Name</th>\r\n                            <th>Icon <span style=\"color: grey;\">(/helpdesk/icons)</span></th>\r\n                            <th>Description</th>\r\n                            <th></th>\r\n                            <th width=\"16\"></th>\r\n                        </tr>\r\n                    </thead>\r\n                    <tbody>\r\n\r\n                        ");
            
            #line 1121 "..\..\configuration\TicketContent\Default.aspx"
            // One row per source. The hidden sourceid cell is read by the delete handler and the
            // add callback.
            foreach (KeyValuePair<int, LS.Models.Helpdesk.HDSource> source in sources) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                             <tr>\r\n                                <td class=\"lock\"><img alt=\"\" src=\"");
                
                #line 1123 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("helpdesk/icons/");
                
                #line 1123 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(source.Value.Icon);
                
                #line default
                #line hidden
                @__w.Write("\" width=\"16\" height=\"16\"/></td>\r\n                                <td class=\"dummy lock\" axis=\"sourceid\">");
                
                #line 1124 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(source.Key));
                
                #line default
                #line hidden
                @__w.Write("</td>\r\n                                <td axis=\"name\">");
                
                #line 1125 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(source.Value.Name));
                
                #line default
                #line hidden
                @__w.Write("</td>\r\n                                <td>\r\n                                    <select name=\"sourceicon\" class=\"sourceicon\" title=\"sourceicon\">\r\n                                        <option value=\"0\">None selected...</option>\r\n                                        ");
                
                #line 1128 "..\..\configuration\TicketContent\Default.aspx"
                foreach (string icon in icons) {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n                                            <option value=\"");
                    
                    #line 1129 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(icon));
                    
                    #line default
                    #line hidden
                    @__w.Write("\" ");
                    
                    #line 1129 "..\..\configuration\TicketContent\Default.aspx"
                    // The same getFileName comparison as for types decides which icon is selected.
                    if ((LS.WS.TicketContent.getFileName(source.Value.Icon) == icon)) {
                        
                        #line default
                        #line hidden
                        @__w.Write(" selected=\"selected\"");
                        
                        #line 1129 "..\..\configuration\TicketContent\Default.aspx"
                    }
                    
                    #line default
                    #line hidden
                    @__w.Write(" style=\"background: url('");
                    
                    #line 1129 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("helpdesk/icons/");
                    
                    #line 1129 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(icon);
                    
                    #line default
                    #line hidden
                    @__w.Write("') left no-repeat; padding-left: 18px; padding-top: 1px; padding-bottom: 1px;\">");
                    
                    #line 1129 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(icon));
                    
                    #line default
                    #line hidden
                    @__w.Write("</option>\r\n                                        ");
                    
                    #line 1130 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("\r\n                                    </select>\r\n                                </td>\r\n                                <td axis=\"description\" ");
                
                #line 1133 "..\..\configuration\TicketContent\Default.aspx"
                // Sources with keys up to 50 get a locked description and, further on, no delete
                // link; those from 51 up get both. The tests below 51 and above 50 split the
                // integers at the same point.
                if ((source.Key < 51)) {
                    
                    #line default
                    #line hidden
                    @__w.Write("class=\"lock\"");
                    
                    #line 1133 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write(">");
                
                #line 1133 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(source.Value.Description));
                
                #line default
                #line hidden
                @__w.Write("</td>\r\n                                <td style=\"text-align: center;\" class=\"lock\">\r\n                                    <a href=\"#\" class=\"alteritemlanguages\" data-type=\"source\" data-id=\"");
                
                #line 1135 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(source.Key));
                
                #line default
                #line hidden
                @__w.Write("\"><img alt=\"lang\" src=\"");
                
                #line 1135 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/translate.png\" width=\"16\" height=\"16\"/></a>\r\n                                </td>\r\n                                <td style=\"text-align: center;\" class=\"lock\">\r\n                                    ");
                
                #line 1138 "..\..\configuration\TicketContent\Default.aspx"
                if ((source.Key > 50)) {
                    
                    #line default
                    #line hidden
                    @__w.Write("<a href=\"#\" class=\"delsource\"><img src=\"");
                    
                    #line 1138 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a>");
                    
                    #line 1138 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                @__w.Write("\r\n                                </td>\r\n                            </tr>\r\n                        ");
                
                #line 1140 "..\..\configuration\TicketContent\Default.aspx"
            }
            
            #line default
            #line hidden
            // The dummy source row has a plain icon cell instead of a select, and a translation
            // link with no data-id.
            @__w.Write("\r\n                            <tr class=\"dummy\">\r\n                                <td class=\"lock\"><img alt=\"\" src=\"");
            
            #line 1142 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/bar.png\" width=\"16\" height=\"16\"/></td>\r\n                                <td class=\"dummy lock\" axis=\"sourceid\"></td>\r\n                                <td axis=\"name\"></td>\r\n                                <td axis=\"icon\"></td>\r\n                                <td axis=\"description\"></td>\r\n                                <td style=\"text-align: center;\" class=\"lock\">\r\n                                    <a href=\"#\" class=\"alteritemlanguages\" data-type=\"source\"><img alt=\"lang\" src=\"");
            
            #line 1148 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/translate.png\" width=\"16\" height=\"16\"/></a>\r\n                                </td>\r\n                                <td style=\"text-align: center;\" class=\"lock\">\r\n                                    <a href=\"#\" class=\"delsource\"><img src=\"");
            
            #line 1151 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a>\r\n                                </td>\r\n                            </tr>\r\n                    </tbody>\r\n                </table>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<div class=\"config\">    \r\n    <div id=\"Div3\">\r\n        <div class=\"configblock\">\n            ");
            @__w.Write(((new LS.CustomControls.LsConfigBarControl() {
                        Title = "Ticket templates"
            })));
            @__w.Write("\r\n            <div class=\"scanblockcontent\" style=\"width: 100%;\"> \r\n\r\n                <div>\r\n                    <a href=\"");
            
            #line 1166 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("configuration/TicketContent/TicketContentActions.aspx?action=addtemplatecategory\" title=\"Add category\" class=\"btn AddForm\" rel=\"editcategories\"><img src=\"");
            
            #line 1166 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add category</a>&nbsp; \r\n                    &nbsp;<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            
            #line 1167 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Ticket templates provide agents with a quick way to create tickets and to respond to reocurring problems.\"/>\r\n                </div>\r\n                <div class=\"tblscroll\">\r\n                    <table id=\"editcategories\" width=\"288\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable editabletable selectable\">\r\n                        <thead>\r\n                            <tr>\r\n                                <th style=\"width:16px\" ></th>\r\n                                <th width=\"242\" >Name</th>\r\n                                <th width=\"0\" class=\"dummy\"></th>\r\n                                <th style=\"width:16px\" ></th>\r\n                            </tr>\r\n                        </thead>\r\n                        <tbody>\r\n                            ");
            
            #line 1175 "..\..\configuration\TicketContent\Default.aspx"
            // One row per template category. The first row is clicked at load, so its items appear
            // without user action.
            foreach (System.Data.DataRow cat in DsTemplateCategories.Rows) {
                
                #line default
                #line hidden
                @__w.Write("\r\n                                <tr>\r\n                                    <td><img src=\"");
                
                #line 1177 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/cards-bind.png\" width=\"16\" height=\"16\"/></td>\r\n                                    <td class=\"required\" axis=\"name\">");
                
                #line 1178 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode(cat["name"]));
                
                #line default
                #line hidden
                @__w.Write("</td>\r\n                                    <td class=\"dummy\" axis=\"categoryid\">");
                
                #line 1179 "..\..\configuration\TicketContent\Default.aspx"
                // The hidden categoryid is the id sent by getcategory and compared after a
                // template edit.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(cat["categoryid"]));
                
                #line default
                #line hidden
                @__w.Write("</td>\r\n                                    <td style=\"text-align: center;\"><a href=\"#\" rel=\"delCat\" class=\"table-action-deletelink\"><img src=\"");
                
                #line 1180 "..\..\configuration\TicketContent\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                                </tr>\r\n                            ");
                
                #line 1182 "..\..\configuration\TicketContent\Default.aspx"
            }
            
            #line default
            #line hidden
            // The dummy category row follows the data rows like the dummy rows of the other
            // tables.
            @__w.Write("\r\n                                <tr class=\"dummy\">\r\n                                    <td><img src=\"");
            
            #line 1184 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/cards-bind.png\" width=\"16\" height=\"16\"/></td>\r\n                                    <td class=\"required\" axis=\"name\"></td>\r\n                                    <td class=\"dummy\" axis=\"categoryid\"></td>\r\n                                    <td style=\"text-align: center;\"><a href=\"#\" rel=\"delCat\" class=\"table-action-deletelink\"><img src=\"");
            
            #line 1188 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                                </tr>\r\n\r\n                        </tbody>\r\n                    </table>\r\n                </div>      \r\n        \r\n       \r\n                <div id=\"categorydetails\">\r\n                        <h3 id=\"categorytitle\"></h3>\r\n                        <div id=\"categoryitems\"></div>\r\n                </div> \r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<div id=\"metrocolorselect\" style=\"display: none;\">\r\n    <ul>\r\n        ");
            
            #line 1200 "..\..\configuration\TicketContent\Default.aspx"
            // z counts the palette entries actually written and indexes Metrocolors.
            int z = 1;
            
            #line default
            #line hidden
            
            #line 1201 "..\..\configuration\TicketContent\Default.aspx"
            // Each non-white entry of Metrocolors2 becomes one palette swatch, with data-color
            // taken from Metrocolors2 and data-color2 and the image name taken from Metrocolors at
            // index z - 1. Because white entries are skipped without advancing z, pairing follows
            // the count of swatches written: with Metrocolors2 holding A, FFFFFF, B, entry B pairs
            // with Metrocolors[1].
            foreach (string color in global::configuration_TicketContent_Default.Metrocolors2) {
                
                #line default
                #line hidden
                
                #line 1202 "..\..\configuration\TicketContent\Default.aspx"
                if ((color != "FFFFFF")) {
                    
                    #line default
                    #line hidden
                    @__w.Write("\r\n            <li style=\"");
                    
                    #line 1204 "..\..\configuration\TicketContent\Default.aspx"
                    // Every swatch except each fifth one gets a right margin, so entries 5, 10 and
                    // so on end their row.
                    if (((z % 5) != 0)) {
                        
                        #line default
                        #line hidden
                        @__w.Write("margin-right: 5px; ");
                        
                        #line 1204 "..\..\configuration\TicketContent\Default.aspx"
                    }
                    
                    #line default
                    #line hidden
                    @__w.Write("margin-bottom: 5px;\" data-color=\"#");
                    
                    #line 1204 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(color);
                    
                    #line default
                    #line hidden
                    @__w.Write("\" data-color2=\"#");
                    
                    #line 1204 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(global::configuration_TicketContent_Default.Metrocolors[(z - 1)]);
                    
                    #line default
                    #line hidden
                    @__w.Write("\"><img alt=\"\" src=\"");
                    
                    #line 1204 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(LS.General.PathPrefix());
                    
                    #line default
                    #line hidden
                    @__w.Write("images/dynamic/");
                    
                    #line 1204 "..\..\configuration\TicketContent\Default.aspx"
                    @__w.Write(global::configuration_TicketContent_Default.Metrocolors[(z - 1)]);
                    
                    #line default
                    #line hidden
                    @__w.Write(".png\" width=\"16\" height=\"16\"/></li>\r\n        ");
                    
                    #line 1205 "..\..\configuration\TicketContent\Default.aspx"
                    z++;
                    
                    #line default
                    #line hidden
                    
                    #line 1206 "..\..\configuration\TicketContent\Default.aspx"
                }
                
                #line default
                #line hidden
                
                #line 1207 "..\..\configuration\TicketContent\Default.aspx"
            }
            
            #line default
            #line hidden
            // A white entry with a cross image is always added after the loop; choosing it posts
            // white as both colours.
            @__w.Write("\r\n        <li style=\"background-color:#ffffff; margin-right: 5px; margin-left: 51px;\" data-color=\"#ffffff\" data-color2=\"#ffffff\"><div style=\"color: #ffffff; background-color: #ffffff;\"><img style=\"width: 18px; height: 18px; margin-left: -2px; margin-top: -2px; opacity: 0.6;\" alt=\"\" src=\"");
            
            #line 1208 "..\..\configuration\TicketContent\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // #customfieldvalueedit holds the Enter hint and the error label. The value-edit
            // handler moves it next to whichever value is being edited.
            @__w.Write("images/crossover_red.png\" width=\"20\" height=\"20\"/></div></li>\r\n    </ul>\r\n</div>\r\n\r\n<div style=\"position: absolute; top: 17px; left: 5px;\" id=\"customfieldvalueedit\">\r\n    <label class=\"tooltip\">Press 'Enter' to save</label>\r\n    <label class=\"verror\" style=\"display: none;\" data-cy=\"errormessage\"></label>\r\n</div>\r\n\r\n");
        }
        
        /// <summary>
        /// Sets the page-level options, then registers both content templates. View state and event
        /// validation are switched off. The template names must match the placeholder ids in
        /// Config.master for the render methods to be used. The two literal controls add only line
        /// breaks at page level.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(configuration_ticketcontent_default_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/configuration/Config.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture runs before the templates are registered, so any culture it sets
            // is already active when they are instantiated.
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        /// <summary>
        /// The order matters: the base setup runs first, then the control tree is built, then the
        /// stored dependencies are attached to this request. Last, ValidateInput switches on
        /// validation for later reads of form, query string and cookie values.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_ticketcontent_default_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed number for this page type to the page framework; nothing in this class
        /// computes or uses it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 61348146;
        }
        
        /// <summary>
        /// Implements IHttpHandler by handing the request to Page.ProcessRequest, which runs the
        /// page life cycle that ends in the two render methods.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
