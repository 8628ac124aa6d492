/*
 * Serves a page that shows a list of agent groups and wires up the browser script that edits them,
 * placed inside the master page "~/Scanning/Scanning.master". The constructor records the page's
 * file dependencies once per process in two static fields. FrameworkInitialize then builds the
 * control tree, which registers two content templates, one for HeadContent and one for
 * MainContent; each template only attaches a render delegate. At render time __RenderContent1
 * writes styles and a large jQuery script, and __RenderContent2 writes the group table from
 * ViewModel.EchoAssetGroups. The same feature toggle and License check are read in both render
 * methods, so the script and the table they emit must agree on columns and disabled state.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Page handler class: it inherits page behaviour and the ViewModel and License members from
    /// Scanning_Echo_Default, and as an IHttpHandler it receives requests through ProcessRequest.
    /// </summary>
    public class scanning_echo_default_aspx : global::Scanning_Echo_Default, System.Web.IHttpHandler {
        /// <summary>
        /// Process-wide flag shared by every instance; it is set only after __fileDependencies is
        /// filled, so later constructors skip the setup.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped dependency list built once by the first constructor and handed to
        /// AddWrappedFileDependencies on every request.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public scanning_echo_default_aspx() {
            string[] dependencies;
            // The page's app-relative path is stored before any other setup so that later "~/" and
            // relative paths are resolved against this page's location.
            this.AppRelativeVirtualPath = "~/Scanning/Echo/Default.aspx";
            // Only the first instance builds the list; the unsynchronised check means the static
            // fields are read by every later instance without being rebuilt.
            if ((global::ASP.scanning_echo_default_aspx.@__initialized == false)) {
                // Six entries: this page, both master pages and their code files, and this page's
                // code file, in that order.
                dependencies = new string[6];
                dependencies[0] = "~/Scanning/Echo/Default.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/Scanning/Scanning.master";
                dependencies[4] = "~/Scanning/Scanning.master.cs";
                dependencies[5] = "~/Scanning/Echo/Default.aspx.cs";
                // GetWrappedFileDependencies turns the plain path array into the form that
                // AddWrappedFileDependencies later accepts.
                global::ASP.scanning_echo_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is raised only after the field has been assigned, so no constructor
                // that sees the flag finds an unset dependency list.
                global::ASP.scanning_echo_default_aspx.@__initialized = true;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // The delegate is invoked when the container renders, so the writes in
            // __RenderContent1 happen at render time, not while the tree is built.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }

        /// <summary>
        /// Writes the head markup: the title, a stylesheet and a sort script tagged with the web
        /// version, inline CSS, and one script block that defines the client functions and the
        /// document-ready handler. Each resource or endpoint URL is built by writing
        /// LS.General.PathPrefix() first, so every link shares the same base.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <title>LsAgent Scanning</title>\r\n    <link rel=\"stylesheet\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            // The version string becomes the query string of the stylesheet URL; when the version
            // changes, the URL changes with it. It is HTML-encoded because it sits inside an
            // attribute.
            @__w.Write("css/echo.css?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\">\r\n    <script type=\"text/javascript\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            // Same version query as the stylesheet, applied to the table-sorting script.
            @__w.Write("js/sorttable.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // The CSS rules for sort arrows take their background image path from PathPrefix(), so
            // the images resolve from the same base as the other resources.
            @__w.Write("\"></script>\r\n    <style type=\"text/css\">\r\n        .sorting_asc {\r\n            background: " +
                    "url(\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/sort_desc.png\") no-repeat scroll right center transparent !important;\r\n        " +
                    "}\r\n        .sorting_desc {\r\n            background: url(\"");
            @__w.Write(LS.General.PathPrefix());
            // The disabledbutton rule (pointer-events none, opacity 0.4) is the class that the
            // license check in the ready handler adds to the group panel.
            @__w.Write("images/sort_asc.png\") no-repeat scroll right center transparent !important;\r\n        " +
                    "}\r\n        .disabledbutton {\r\n            pointer-events: none;\r\n            opacit" +
                    "y: 0.4;\r\n        }\r\n\r\n        #contentSite {\r\n            margin-left: ");
            // Left margin of the content area is the navigation width plus 10 pixels; a navigation
            // width of 200 gives "margin-left: 210px".
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(LS.General.GetNavigationLeftWidth() + 10)));
            // Starts the script: three page-level variables shared by the handlers,
            // makeUrlsSortable, getSelectedAssets, getUrlSortOrder, setGroupInfo and the start of
            // makeGroupTable. After a drag, every list item except the first gets a fresh delete
            // link and the new order is posted. getUrlSortOrder maps each item's data-id to its
            // 1-based position, so items with ids 7, 3, 9 in that order give {7:1, 3:2, 9:3}.
            // setGroupInfo marks the clicked row, points both tabs at that group's id, reopens and
            // reloads the first tab, and takes the title from the name cell or its inline-edit
            // input.
            @__w.Write("px;\r\n        }\r\n\r\n        .infoBlock{\r\n            max-width: none;\r\n            mar" +
                    "gin-bottom: 5px;\r\n        }\r\n       \r\n    </style>\r\n    <script type=\"text/jav" +
                    "ascript\">\r\n\r\n        var originGroupId;\r\n        var numberOfSelectedAssets;\r\n    " +
                    "    var tabsecho;\r\n\r\n        function makeUrlsSortable() {\r\n            var urlList = " +
                    "$(\'#groupurls\');\r\n            urlList.sortable({\r\n                connectWith: \'#groupu" +
                    "rls\',\r\n                cursor: \'move\',\r\n                tolerance: \'pointer\',\r\n         " +
                    "       placeholder: \'ui-state-highlight\',\r\n                forcePlaceholderSize: true," +
                    "\r\n                opacity: 0.8,\r\n                containment: \'#groupurls\',\r\n         " +
                    "       axis: \"y\",\r\n                forcePlaceholderSize: true,\r\n                start: fu" +
                    "nction (e, ui) {\r\n                    ui.helper.height(\'15\');\r\n                    ui.place" +
                    "holder.height(\'15\');\r\n                },\r\n                stop: function (event, ui) {\r\n   " +
                    "                 var teller = 1;\r\n                    $(\'#groupurls li\').each(function" +
                    " () {\r\n                        $(this).find(\'.delgroupurl\').remove();\r\n                   " +
                    "     if (teller != 1) {\r\n                            $(this).append(\'<a href=\"#\" class=\"" +
                    "delgroupurl\"><img alt=\"\" width=\"10\" height=\"10\" src=\"");
            // Delete icon path for the links re-added to every item except the first after a drag.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete.png\" style=\"vertical-align: middle; margin-top: -1px;\"/></a>\');\r\n  " +
                    "                      }\r\n                        teller++;\r\n                    });\r" +
                    "\n\r\n                    var groupId = $(\'#groupurls\').parents(\".echoGroupPanel\").data" +
                    "(\"groupid\");\r\n                    var sortings = getUrlSortOrder(urlList);\r\n             " +
                    "       $.post(\'");
            // The reorder request carries the position map as a JSON string plus the group id
            // taken from the enclosing .echoGroupPanel.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=ChangeUrlOrder\', { \'sortings\': JSON.stringify(" +
                    "sortings), \'groupId\': groupId });\r\n                }\r\n            });\r\n        }" +
                    "\r\n\r\n        function getSelectedAssets() {\r\n            var assetIds = [];\r\n          " +
                    "  $(\'.linkedAssets .row-selector:checked\').each(function () {\r\n                var row" +
                    "AssetId = $(this).closest(\'tr\').data(\'assetid\');\r\n                assetIds.push(rowAssetI" +
                    "d);\r\n            });\r\n\r\n            return assetIds;\r\n        }\r\n\r\n        function getUr" +
                    "lSortOrder(urlList) {\r\n            var sortings = {};\r\n            urlList.find(\"li\").eac" +
                    "h(function () {\r\n                var urlId = $(this).data(\"id\");\r\n                var sorti" +
                    "ng = $(this).index() + 1;\r\n                sortings[urlId] = sorting;\r\n            });\r" +
                    "\n            return sortings;\r\n        }\r\n\r\n        function setGroupInfo(element) {\r\n   " +
                    "         $(\'#Tblechogroups tbody tr\').removeClass(\'selectedrow\');\r\n            element." +
                    "addClass(\'selectedrow\');\r\n            var id = element.find(\'td[axis=\"groupid\"]\').html()" +
                    ";\r\n\r\n            $(\"#echogroupinfo > ul li:nth-child(1) a\").prop(\"href\", \"EchoActions.a" +
                    "spx?action=GroupAssets&id=\" + id);\r\n            $(\"#echogroupinfo > ul li:nth-child(2) a\"" +
                    ").prop(\"href\", \"EchoActions.aspx?action=GroupInfo&id=\" + id);\r\n            \r\n            if" +
                    " (window.selectedtabecho === -1) window.selectedtabecho = 0;\r\n\r\n            tabsecho.tab" +
                    "s(\"option\", \"active\", 0);\r\n            tabsecho.tabs(\"load\", 0);\r\n            tabsecho.t" +
                    "abs(\"refresh\");\r\n\r\n            var title = element.find(\"td[axis=\'name\']\").text();\r\n      " +
                    "      if (element.find(\"td[axis=\'name\']\").find(\"form\").length === 1) title = element.fin" +
                    "d(\"td[axis=\'name\']\").find(\"input\").val();\r\n            $(\'#echogroupinfo > .ui-tabs-pan" +
                    "el\').css(\'height\', parseInt($(window).height()) - 182 + \'px\');\r\n            $(\"#echoGrou" +
                    "pName\").text(title).attr(\'title\', title);\r\n        }\r\n        \r\n        function makeGrou" +
                    "pTable() {\r\n            window.tables = new Array();\r\n            ");
            // With the toggle on, the table has an auto-update column at zero-based index 4 (icon,
            // name, hidden id, assets, auto-update, delete), and aoColumnDefs turns sorting off
            // for it. The callback then finds the row whose hidden id cell equals data3[2], clicks
            // it and gives it data-groupid and the groupRow class; when only the dummy row is
            // left, the info panel is emptied.
            if (Miletra.FeatureToggles.FeatureTogglesProvider.IsLsAgentGroupUpdateEnabled) {
                @__w.Write("\r\n                window.tables = MakeConfigtablesArray(\'.configtable\', \'EchoActions" +
                        ".aspx\', {\r\n                    \"aoColumnDefs\": [\r\n                        { \"bSortable" +
                        "\": false, \"aTargets\": [4] }\r\n                    ]\r\n                }\r\n       " +
                        "         , \'\', function (data, data2, data3) {\r\n                    if (data === " +
                        "\'Tblechogroups\') {\r\n                        var groupRow = $(\'#Tblechogroups tbody t" +
                        "r td[axis=\"groupid\"]\').filter(function () { return $(this).text() === data3[2] }).cl" +
                        "osest(\'tr\');\r\n                        groupRow.trigger(\'click\');\r\n                       " +
                        " groupRow.attr(\"data-groupid\", data3[2]);\r\n                        groupRow.addClass(" +
                        "\"groupRow\");\r\n                    }\r\n                    if ($(\'#Tblechogroups tbody" +
                        " tr:not(.dummy)\').length === 0) $(\'#echogroupinfo\').html(\'\');\r\n                });\r\n " +
                        "           ");
            } else {
                // Without the toggle there is no auto-update column, so no column definitions are
                // passed; the callback behaves the same as in the toggled branch.
                @__w.Write("\r\n                    window.tables = MakeConfigtablesArray(\'.configtable\', \'" +
                        "EchoActions.aspx\', {}\r\n                    , \'\', function (data, data2, data3) {" +
                        "\r\n                        if (data === \'Tblechogroups\') {\r\n                        " +
                        "    var groupRow = $(\'#Tblechogroups tbody tr td[axis=\"groupid\"]\').filter(function () " +
                        "{ return $(this).text() === data3[2] }).closest(\'tr\');\r\n                            g" +
                        "roupRow.trigger(\'click\');\r\n                            groupRow.attr(\"data-groupid\"" +
                        ", data3[2]);\r\n                            groupRow.addClass(\"groupRow\");\r\n          " +
                        "              }\r\n                        if ($(\'#Tblechogroups tbody tr:not(.dummy" +
                        ")\').length === 0) $(\'#echogroupinfo\').html(\'\');\r\n                    });\r\n            " +
                        "");
            }
            // After the table is set up, a click on the first row's first cell selects it, and the
            // scroll area is sized to the window height minus 180 pixels.
            @__w.Write("\r\n            \r\n            $(\'#Tblechogroups tbody tr:first-child td:first-child" +
                    "\').trigger(\'click\');\r\n            $(\'#echoGroupsConfigurationPanel .tblscroll\').css" +
                    "(\'height\', parseInt($(window).height()) - 180 + \'px\');\r\n        }\r\n\r\n        $(document" +
                    ").ready(function () {\r\n            ");
            // Without license access, the panel gets disabledbutton, which blocks mouse clicks on
            // it in the browser; the matching server-side notice is written in __RenderContent2.
            if (!License.HasAccessToFeatures()) {
                // Only the class is added here; the panel's handlers are still bound below.
                @__w.Write("\r\n                $(\"#echoGroupsConfigurationPanel\").addClass(\"disabledbu" +
                        "tton\");\r\n            ");
            }
            // The ready handler marks the navigation link, appends "&id=" plus the first row's
            // third cell (the hidden group id, since nth-child is 1-based) to both tab links, and
            // fills the heading from the first row's name. It then sizes panels on resize, runs
            // makeGroupTable, and creates the tabs: select stores the tab index in
            // window.selectedtabecho, and load empties hidden tabs and adds the shown-asset count
            // to the Assets label. Where a handler is preceded by $(document).off for the same
            // event and selector, running this code again replaces that handler instead of adding
            // a second one.
            @__w.Write("\r\n\r\n\r\n\r\n            $(\"#navigationLeft a#echogroups\").addClass(\'active\');\r\n   " +
                    "         $(\'#echogroupinfo #Li1 a\').attr(\'href\', $(\'#echogroupinfo #Li1 a\').attr(\'hre" +
                    "f\') + \'&id=\' + $(\'#Tblechogroups tbody tr:first-child td:nth-child(3)\').html());\r\n         " +
                    "   $(\'#echogroupinfo #Li2 a\').attr(\'href\', $(\'#echogroupinfo #Li2 a\').attr(\'href\') + \'&" +
                    "id=\' + $(\'#Tblechogroups tbody tr:first-child td:nth-child(3)\').html());\r\n            $(" +
                    "\"#echoGroupName\").html($(\'#Tblechogroups tbody tr:first-child td[axis=\"name\"]\').html(" +
                    ")).attr(\'title\', $(\'#Tblechogroups tbody tr:first-child td[axis=\"name\"]\').html());\r\n\r\n  " +
                    "          $(window).resize(function() {\r\n                $(\'#echoGroupsConfiguration" +
                    "Panel .tblscroll\').css(\'height\', parseInt($(window).height()) - 180 + \'px\');\r\n            " +
                    "    $(\'#echogroupinfo > .ui-tabs-panel\').css(\'height\', parseInt($(window).height()) - " +
                    "192 + \'px\');\r\n            });\r\n\r\n            makeGroupTable();\r\n            $(\'#Tblecho" +
                    "groups tbody tr:first-child\').addClass(\'selectedrow\');\r\n\r\n            //TABS\r\n         " +
                    "   tabsecho = $(\"#echogroupinfo\").tabs({\r\n                ajaxOptions: {\r\n              " +
                    "      error: function (xhr, status, index, anchor) {\r\n                    }\r\n            " +
                    "    },\r\n                selected: window.selectedtabecho,\r\n                cache: fa" +
                    "lse,\r\n                spinner: \"loading details...\",\r\n                select: functi" +
                    "on (event, ui) {\r\n                    window.selectedtabecho = ui.index;\r\n                " +
                    "},\r\n                load: function(event, ui) {\r\n                    $(\".ui-tabs-hide\")" +
                    ".empty();\r\n                    $(\'#echogroupinfo > .ui-tabs-panel\').css(\'height\', parse" +
                    "Int($(window).height()) - 192 + \'px\');\r\n                    if ($(\'#ui-id-2\').css(\'dis" +
                    "play\') != \'none\' && $(\'#echoassetsshown\').val() != undefined && $(\'#echoassetsshown\')." +
                    "val() != \'\')\r\n                        $(\'#ui-id-1\').html(\'Assets <span style=\"color: #" +
                    "777;\">(\' + $(\'#echoassetsshown\').val() + \')</span>\');\r\n                    else {\r\n    " +
                    "                    $(\'#ui-id-3\').html(\'Configuration\');\r\n                        $(" +
                    "\'#ui-id-1\').html(\'Assets\');\r\n                    }\r\n                }\r\n            });" +
                    "\r\n\r\n            $(document).off(\'click\', \'.delgroupurl\');\r\n            $(document)" +
                    ".on(\'click\', \'.delgroupurl\', function (e) {\r\n                e.preventDefault();\r\n   " +
                    "             var groupId = $(this).parents(\".echoGroupPanel\").data(\"groupid\");\r\n        " +
                    "        var element = $(this).closest(\'li\');\r\n                var urlId = element.dat" +
                    "a(\"id\");\r\n                element.remove();\r\n                $.post(\'");
            // The URL's list item is removed from the page before the delete request is sent; the
            // request carries the URL id and group id in the query string.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=DeleteGroupUrl&echoUrlID=\' + urlId + \'&groupi" +
                    "d=\' + groupId);\r\n            });\r\n\r\n            $(document).off(\'click\', \'#groupur" +
                    "ladd\');\r\n            $(document).on(\'click\', \'#groupurladd\', function (e) {\r\n          " +
                    "      e.preventDefault();\r\n                var groupId = $(this).parents(\".echoGroup" +
                    "Panel\").data(\"groupid\");\r\n                StandardDialog(\'");
            // Opens a dialog from AddGroupUrls for the group; the callback parses the reply as
            // JSON and either shows data.Emsg or appends one list item per entry in
            // data.AddedRows.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=AddGroupUrls&groupId=\' + groupId, \'Select Scans" +
                    "ervers\', function (data) {\r\n                    data = JSON.parse(data);\r\n          " +
                    "          if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', " +
                    "\'error\');\r\n                        return false;\r\n                    } else {\r\n         " +
                    "               for (var i = 0; i < data.AddedRows.length; i++) {\r\n                     " +
                    "       var item = \'<li data-id=\"\' + data.AddedRows[i][0] + \'\" class=\"draggable\" styl" +
                    "e=\"padding: 2px 0;\">\' +\r\n                                \'<img alt=\"drag\" src=\"");
            // Each added row supplies its id at index 0, used as data-id and as visible text, and
            // a title at index 1.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/drag.png\" style=\"vertical-align: middle\" width=\"12\" height=\"12\" />&nbsp;\' +" +
                    "\r\n                                \'<span class=\"addgroupurl\" title=\"\' + data.AddedRows" +
                    "[i][1] + \'\" style=\"vertical-align: middle\">\' + data.AddedRows[i][0] + \'</span>&nbs" +
                    "p;\' +\r\n                                \'<a href=\"#\" class=\"delgroupurl\"><img alt=\"" +
                    "\" src=\"");
            // New items get a delete link, and makeUrlsSortable runs again so they can be dragged
            // along with the rest.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete.png\" width=\"10\" height=\"10\" style=\"vertical-align: middle; margin-t" +
                    "op: -1px;\"/></a>\' +\r\n                                \'</li>\';\r\n                    " +
                    "        $(\'#groupurls\').append(item);\r\n                        }\r\n                  " +
                    "      makeUrlsSortable();\r\n                    }\r\n                });\r\n          " +
                    "  });\r\n        \r\n            $(document).on(\'click\', \'#Tblechogroups tbody tr\', function" +
                    " () {\r\n                setGroupInfo($(this));\r\n            });\r\n\r\n            $(docu" +
                    "ment).on(\'keypress\', \'#Tblechogroups tbody tr input\', function (e) {\r\n                " +
                    "if (e.which === 13) setTimeout(function () { $(\'#Tblechogroups tbody tr.selectedrow" +
                    "\').trigger(\'click\'); }, 1000);\r\n            });\r\n\r\n\r\n            $(document).on(\'chan" +
                    "ge\', \'.enableGroup\', function (e) {\r\n                var groupId = $(this).parents(\"." +
                    "echoGroupPanel\").data(\"groupid\");\r\n                var enabled = $(this).is(\":checked\");" +
                    "\r\n                $.post(\'");
            // The checkbox state is concatenated into the query string, so the server receives the
            // text "true" or "false".
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=EnableGroup&groupId=\' + groupId + \'&enabled=\'" +
                    " + enabled);\r\n            });\r\n\r\n            $(document).on(\'change\', \'.echoSchedu" +
                    "le\', function (e) {\r\n                var groupId = $(this).parents(\".echoGroupPanel" +
                    "\").data(\"groupid\");\r\n                var scheduleId = $(this).val();\r\n                " +
                    "$.post(\'");
            // The schedule is sent as the selected option's value together with the panel's group
            // id.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=ChangeGroupSchedule&groupId=\' + groupId + \'&" +
                    "scheduleId=\' + scheduleId);\r\n            });\r\n\r\n            $(document).on(\'change" +
                    "\', \'.lsAgentExclusive\', function (e) {\r\n                var groupId = $(this).parents" +
                    "(\".echoGroupPanel\").data(\"groupid\");\r\n                var enabled = $(this).is(\":chec" +
                    "ked\");\r\n                $.post(\'");
            // Exclusivity and performance-scanning changes follow the same pattern: group id from
            // the panel, checked state as "true"/"false".
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=ChangeGroupExclusivity&groupId=\' + groupId + " +
                    "\'&enabled=\' + enabled);\r\n            });\r\n\r\n            $(document).on(\'change\', " +
                    "\'.lsAgentAllowPerformanceScanning\', function (e) {\r\n                var groupId = $(t" +
                    "his).parents(\".echoGroupPanel\").data(\"groupid\");\r\n                var allowed = $(thi" +
                    "s).is(\":checked\");\r\n                $.post(\'");
            // Sends the performance-scanning checkbox state as the allowed parameter.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=ChangeGroupPerformanceScanningAllowed&groupId" +
                    "=\' + groupId + \'&allowed=\' + allowed);\r\n            });\r\n\r\n            $(document).of" +
                    "f(\'change\', \'.toggleLsAgentScanserverUpdate\');\r\n            $(document).on(\'change\', " +
                    "\'.toggleLsAgentScanserverUpdate\', function (e) {\r\n                var groupId = $(th" +
                    "is).attr(\"data-groupid\");\r\n                var enabled = $(this).is(\":checked\");\r\n      " +
                    "          $.post(\'");
            // Unlike the other settings, this handler reads the group id from the checkbox's own
            // data-groupid attribute and not from the enclosing panel.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=ToggleLsAgentScanserverUpdate&groupId=\' + gr" +
                    "oupId + \'&enabled=\' + enabled);\r\n            });\r\n\r\n            $(document).off(\'cli" +
                    "ck\', \'.changeStatus\');\r\n            $(document).on(\'click\', \'.changeStatus\', function" +
                    " (e) {\r\n                e.preventDefault();\r\n                var status = $(this).attr" +
                    "(\'rel\');\r\n                var assetIdsString = getSelectedAssets().join(\",\");\r\n        " +
                    "        if (assetIdsString) {\r\n                    //make call to \'EnableAsset\'\r\n        " +
                    "            $.ajax({\r\n                        url: \'");
            // Status comes from the link's rel attribute and the ids are sent comma-joined in the
            // POST body; with nothing selected the joined string is empty, which is falsy, so only
            // the alert is shown. The asset list is reloaded on success.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=EnableAssets&rel=\' + status,\r\n                 " +
                    "       type: \'POST\',\r\n                        data: {\r\n                            ec" +
                    "hoAssetIds: assetIdsString\r\n                        },\r\n                        succe" +
                    "ss: function(data) {\r\n                            refetchEchoAssets();\r\n               " +
                    "         }\r\n                    });\r\n                } else {\r\n                    Cu" +
                    "stomAlert(\"No assets were selected.\");\r\n                }\r\n            });\r\n\r\n     " +
                    "       $(document).on(\'click\', \'.DeleteGroup\', function (e) {\r\n                e.pre" +
                    "ventDefault();\r\n                var element = $(this);\r\n                StandardDial" +
                    "og(\'");
            // Group deletion opens a dialog; on r.Error the message is written into the dialog's
            // button pane and the callback returns false. On success the row is removed through
            // the dataTable API, the group named in r.ReturnValues["groupid"] gets its count from
            // r.ReturnValues["assets"] and is clicked, or the first row is clicked if no such row
            // exists, and the header auto-update box is re-synced. The moveAssets handler stores
            // the selection size and origin group in the page-level variables, then adjusts both
            // counts on success: with the target at 5, the origin at 8 and 3 assets moved, they
            // become 8 and 5. The asset list then returns to page 1. deleteAsset asks for
            // confirmation before posting the selected ids. A header click sorts only for column
            // indexes 1 to 6: the same column toggles ASC to DESC and DESC back to ASC, and any
            // other column starts at ASC.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=DeleteGroup&groupid=\' + element.closest(\'tr\')." +
                    "find(\'td[axis=\"groupid\"]\').html(), \'Delete LsAgent group\', function (data) {\r\n      " +
                    "              var r = $.parseJSON(data);\r\n                    if (r.Error) {\r\n        " +
                    "                $(\".ui-dialog-buttonpane .verror\").remove();\r\n                        $" +
                    "(\".ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;\' class=\'verror\' data-cy=\'e" +
                    "rrormessage\'>  <span class=\'rred\'>Error while saving:<br /> \" + r.Emsg + \"</span><br>" +
                    "</div>\");\r\n                        return false;\r\n                    }\r\n                 " +
                    "   else {\r\n                        var oTable = $(\'#Tblechogroups\').dataTable();\r\n    " +
                    "                    oTable.fnDeleteRow(element.closest(\'tr\').get(0));\r\n\r\n             " +
                    "           //update assetcount\r\n                        var otherelement = $(\'#Tblec" +
                    "hogroups tbody tr td[axis=\"groupid\"]\').filter(function () { return $(this).text() === " +
                    "r.ReturnValues[\"groupid\"] }).parents(\"tr\");\r\n\r\n                        if (otherelement.l" +
                    "ength != 0) {\r\n                            otherelement.find(\".echogrpassetscount\").te" +
                    "xt(r.ReturnValues[\"assets\"]);\r\n                            otherelement.trigger(\'click" +
                    "\');\r\n                        } else {\r\n                            $(\'#Tblechogroups tr:fi" +
                    "rst-child\').trigger(\'click\');\r\n                        }\r\n                        syncTog" +
                    "gleAllAutoUpdateCheckbox();\r\n                    }\r\n                });\r\n            });\r\n" +
                    "\r\n            $(document).off(\'click\', \'.moveAssets\');\r\n            $(document).on(\'cli" +
                    "ck\', \'.moveAssets\', function (e) {\r\n                e.preventDefault();\r\n                " +
                    "\r\n                var assetIds = getSelectedAssets();\r\n                var assetIdsString" +
                    " = assetIds.join(\",\");\r\n                numberOfSelectedAssets = assetIds.length;\r\n        " +
                    "        originGroupId = $(this).parents(\'.echoGroupPanel\').data(\'groupid\');\r\n           " +
                    "     var originGroupRow = $(\'#Tblechogroups tr[data-groupid=\' + originGroupId + \']\');\r\n\r" +
                    "\n                if (assetIdsString) {\r\n                    //make call to \'MoveAssets\'\r" +
                    "\n                    StandardDialog($(this).attr(\'href\') + \"&groupId=\" + originGroupI" +
                    "d, \"Move asset(s) to group\", function (data) {\r\n                        var d = $.parse" +
                    "JSON(data);\r\n\r\n                        if (d.Error == false) {\r\n                         " +
                    "   var targetGroupId = $(\'#targetGroupId option:selected\').val();\r\n                    " +
                    "        var targetGroupRow = $(\"#Tblechogroups tr[data-groupid=\'\" + targetGroupId + \"\'" +
                    "]\");\r\n                            $(targetGroupRow).find(\'.echogrpassetscount\').html(\r\n   " +
                    "                             parseInt($(targetGroupRow).find(\'.echogrpassetscount\').ht" +
                    "ml()) + numberOfSelectedAssets);\r\n                            originGroupRow.find(\'.ech" +
                    "ogrpassetscount\').html(\r\n                                parseInt(originGroupRow.find" +
                    "(\'.echogrpassetscount\').html()) - numberOfSelectedAssets);\r\n\r\n                       " +
                    "     $(\'.linkedAssets\').attr(\'data-page\', \'1\');\r\n                            refetchEchoAs" +
                    "sets();\r\n                        }\r\n                        else {\r\n                      " +
                    "      CustomAlert(d.Emsg, \"Error\", \"error\");\r\n                            return false;" +
                    "\r\n                        }\r\n                    }, \'Ok\', assetIdsString);\r\n              " +
                    "  } else {\r\n                    CustomAlert(\"No assets were selected.\");\r\n                " +
                    "}\r\n            });\r\n\r\n            $(document).off(\'click\', \'.deleteAsset\');\r\n            " +
                    "$(document).on(\'click\', \'.deleteAsset\', function (e) {\r\n                e.preventDefau" +
                    "lt();\r\n\r\n                var assetIds = getSelectedAssets();\r\n                var assetId" +
                    "sString = assetIds.join(\",\");\r\n                numberOfSelectedAssets = assetIds.length;\r\n" +
                    "                var groupid = $(this).parents(\'.echoGroupPanel\').data(\'groupid\');\r\n      " +
                    "          if (assetIdsString) {\r\n                    CustomConfirmdialog(\'Are you sure" +
                    " you want to remove these assets? This will uninstall the client on these machines.\',\r\n" +
                    "                        function (data) {\r\n                            if (data) {\r\n    " +
                    "                            //make call to \'DeleteAssets\'\r\n                               " +
                    " $.ajax({\r\n                                    url:\r\n                                    " +
                    "    \'");
            // Bulk asset removal posts the comma-joined ids, then resets the list to page 1 and
            // reloads it.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=DeleteAssets\',\r\n                             " +
                    "       type: \'POST\',\r\n                                    data: {\r\n                  " +
                    "                      echoAssetIds: assetIdsString\r\n                                   " +
                    " },\r\n                                    success: function (data) {\r\n                   " +
                    "                     $(\'.linkedAssets\').attr(\'data-page\', \'1\');;\r\n                      " +
                    "                  refetchEchoAssets();\r\n                                    }\r\n         " +
                    "                       });\r\n                            } else return false;\r\n          " +
                    "              });\r\n                } else {\r\n                    CustomAlert(\"No asse" +
                    "ts were selected.\");\r\n                }\r\n            });\r\n\r\n            $(document)." +
                    "on(\'click\', \'#checkAll\', function() {\r\n                $(\".linkedAssets\").find(\"input[" +
                    "type=\'checkbox\']\").prop(\"checked\", $(this).is(\":checked\"));\r\n            });\r\n\r\n      " +
                    "      $(document).on(\'click\', \'.linkedAssets th\', function () {\r\n                var t" +
                    "able = $(this).closest(\'table\');\r\n                var sort = parseInt($(this).index())" +
                    ";\r\n                if (sort > 0 && sort < 7) {\r\n                    var order = \'ASC\';\r\n " +
                    "                   if (sort === parseInt(table.attr(\'data-sort\'))) {\r\n                      " +
                    "  if (table.attr(\'data-order\') === \'ASC\') order = \'DESC\';\r\n                    }\r\n    " +
                    "                $(\'.linkedAssets\').attr(\'data-sort\', sort);\r\n                    $(\'.li" +
                    "nkedAssets\').attr(\'data-order\', order);\r\n                    refetchEchoAssets();\r\n    " +
                    "            }\r\n            });\r\n\r\n            $(document).on(\'change\', \'#selectechoassetsp" +
                    "age\', function() {\r\n                $(\'.linkedAssets\').attr(\'data-page\', $(this).val());" +
                    "\r\n                refetchEchoAssets();\r\n            });\r\n\r\n            $(document).on(\'" +
                    "click\', \'.deleteechoasset\', function(e) {\r\n                e.preventDefault();\r\n        " +
                    "        var aid = $(this).closest(\'tr\').data(\'assetid\');\r\n\r\n                CustomConfirm" +
                    "dialog(\'Are you sure you want to remove this asset? This will uninstall the client on " +
                    "this machine.\', function (data) {\r\n                    if (data) {\r\n                       " +
                    " $.ajax({\r\n                            url: \'");
            // Single-asset removal takes the id from the row's data-assetid and posts it in the
            // same echoAssetIds field as the bulk delete. The handlers that follow keep each
            // group's table checkbox (toggleAutoUpdateInTable plus the id) and panel checkbox
            // (toggleAutoUpdateInGroup plus the id) in step, relabel the table checkbox, re-sync
            // the header and post the change. Declining the all-groups auto-update prompt puts the
            // header checkbox back to its previous state. toggleAllGroups reads its target state
            // from data-enable and flips it after confirmation.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=DeleteAssets\',\r\n                            type" +
                    ": \'POST\',\r\n                            data: {\r\n                                echoAsset" +
                    "Ids: aid\r\n                            },\r\n                            success: functio" +
                    "n (data) {\r\n                                $(\'.linkedAssets\').attr(\'data-page\', \'1\');\r\n " +
                    "                               refetchEchoAssets();\r\n                            }\r\n    " +
                    "                    });\r\n                    } else return false;\r\n                });\r" +
                    "\n            });\r\n\r\n            $(document).on(\'click\', \'.autoUpdateColumn\', function " +
                    "(e) {\r\n                e.stopPropagation();\r\n            });\r\n\r\n            $(document).o" +
                    "n(\'click\', \'.toggleAutoUpdateInTable\', function (e) {\r\n                var enabled = $" +
                    "(e.target).prop(\"checked\");\r\n                var groupId = $(this).data(\"groupid\");\r\n    " +
                    "            $(\"#toggleAutoUpdateInGroup\" + groupId).prop(\"checked\", enabled);\r\n               " +
                    " switchAutoUpdateLabel($(this).attr(\'id\'), enabled);\r\n                syncToggleAllAutoU" +
                    "pdateCheckbox();\r\n                postToggleAutoUpdate($(e.target).prop(\"checked\"), groupI" +
                    "d);\r\n            });\r\n\r\n            $(document).on(\'click\', \'.toggleAutoUpdateInGroup\'" +
                    ", function (e) {\r\n                var enabled = $(e.target).prop(\"checked\");\r\n            " +
                    "    var groupId = $(this).data(\"groupid\");\r\n                var tableCheckboxId = " +
                    "\"toggleAutoUpdateInTable\" + groupId;\r\n                $(\"#\" + tableCheckboxId)" +
                    ".prop(\"checked\", enabled);\r\n                switchAutoUpdateLabel(tableCheckboxId, en" +
                    "abled);\r\n                syncToggleAllAutoUpdateCheckbox();\r\n                postTog" +
                    "gleAutoUpdate(enabled, groupId);\r\n            });\r\n\r\n            $(document).on(\'click\'" +
                    ", \'#toggleAllAutoUpdate\', function (e) {\r\n                var enabled = $(this).prop(\"" +
                    "checked\");\r\n                var currentElement = $(this);\r\n                CustomConfirm" +
                    "dialog(\'Are you sure you want to \' + (enabled ? \"enable\" : \"disable\") + \' auto-update " +
                    "for all groups?\',\r\n                    function (data) {\r\n                        if (dat" +
                    "a) {\r\n                            $(\".toggleAutoUpdateInTable, .toggleAutoUpdateInGroup\"" +
                    ").prop(\"checked\", enabled);\r\n                            $.each($(\".toggleAutoUpdateIn" +
                    "Table\"), function () {\r\n                                switchAutoUpdateLabel($(this).a" +
                    "ttr(\'id\'), enabled);\r\n                            });\r\n                            postTog" +
                    "gleAllAutoUpdates(enabled);\r\n                        } else {\r\n                           " +
                    " currentElement.prop(\"checked\", !enabled);\r\n                            return false;\r\n " +
                    "                       }\r\n                    });\r\n            });\r\n\r\n            $(do" +
                    "cument).on(\'click\', \'#toggleAllGroups\', function (e) {\r\n                var setEnabl" +
                    "ed = $(this).data(\"enable\"); // status the groups will move to\r\n                var curr" +
                    "entElement = $(this);\r\n                CustomConfirmdialog(\'Are you sure you want to co" +
                    "ntinue? This will \' + (setEnabled ? \"enable\" : \"disable\") +\' all LsAgent clients curre" +
                    "ntly attached to the groups.\',\r\n                    function (data) {\r\n                  " +
                    "      if (data) {\r\n                            $(\".enableGroup\").prop(\"checked\", setEna" +
                    "bled);\r\n                            currentElement.data(\"enable\", !setEnabled);\r\n          " +
                    "                  $(\"#toggleGroupsSpan\").html((setEnabled ? \"Disable all groups\" : \"Enable" +
                    " all groups\"));\r\n                            $(\"#toggleGroupsIcon\").attr(\"src\", (setEna" +
                    "bled ? \"");
            // After enabling all groups, the toggle icon becomes the cross so the link now offers
            // to disable; after disabling it becomes the check.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/cross-circle.png\" : \"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/check-circle.png\"));\r\n                            $(\".assetStatusIcon\").att" +
                    "r(\"src\", (setEnabled ? \"");
            // Asset status icons show the opposite pair: check when the groups were enabled, cross
            // when disabled.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/check-circle.png\" : \"");
            @__w.Write(LS.General.PathPrefix());
            // Defines syncToggleAllAutoUpdateCheckbox, which checks the header box when every
            // table checkbox is checked, clears it when none is, and leaves it unchanged for a
            // mix. With zero checkboxes both tests are true, but the unchecked test runs first, so
            // the box is cleared. postToggleAllGroups follows.
            @__w.Write("images/cross-circle.png\"));\r\n                            postToggleAllGroups(setEna" +
                    "bled);\r\n                        } else {\r\n                            return false;\r\n   " +
                    "                     }\r\n                    });\r\n            });\r\n        });\r\n\r\n  " +
                    "      function syncToggleAllAutoUpdateCheckbox() {\r\n            var areAllAutoUpdates" +
                    "Checked = $(\'.toggleAutoUpdateInTable:checked\').length === $(\'.toggleAutoUpdateInTable" +
                    "\').length;\r\n            var areAllAutoUpdatesUnchecked = $(\'.toggleAutoUpdateInTable:ch" +
                    "ecked\').length === 0;\r\n            if (areAllAutoUpdatesUnchecked) {\r\n                $" +
                    "(\"#toggleAllAutoUpdate\").prop(\"checked\", false);\r\n            } else if (areAllAutoUpdat" +
                    "esChecked) {\r\n                $(\"#toggleAllAutoUpdate\").prop(\"checked\", true);\r\n       " +
                    "     }\r\n        }\r\n\r\n        function postToggleAllGroups(enabled) {\r\n            $.aj" +
                    "ax({\r\n                url:\r\n                    \'");
            // The all-groups change is sent as a POST with the enabled flag in the body and no
            // group id.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=ToggleAllGroups\',\r\n                type: \'POST" +
                    "\',\r\n                data: {\r\n                    enabled: enabled\r\n                }" +
                    "\r\n            });\r\n        }\r\n\r\n        function postToggleAllAutoUpdates(enabled) {" +
                    "\r\n            $.ajax({\r\n                url:\r\n                    \'");
            // The all-groups auto-update change uses the same body shape against a different
            // action.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=ToggleAllAutoUpdates\',\r\n                type:" +
                    " \'POST\',\r\n                data: {\r\n                    enabled: enabled\r\n         " +
                    "       }\r\n            });\r\n        }\r\n\r\n        function postToggleAutoUpdate(enabl" +
                    "ed, groupId) {\r\n            $.ajax({\r\n                url:\r\n                    \'");
            // Sends the per-group auto-update change with both enabled and groupId. The code after
            // it defines switchAutoUpdateLabel, which sets the label for the given checkbox id to
            // Enabled or Disabled, and ShowLoading and HideLoading, which show and hide both
            // loading elements written in __RenderContent2. refetchEchoAssets shows the overlay
            // before the reload starts.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=ToggleAutoUpdate\',\r\n                type: \'POS" +
                    "T\',\r\n                data: {\r\n                    enabled: enabled,\r\n             " +
                    "       groupId: groupId\r\n                }\r\n            });\r\n        }\r\n\r\n       " +
                    " function switchAutoUpdateLabel(id, value) {\r\n            var text = value ? \"Enabled\"" +
                    " : \"Disabled\";\r\n            $(\'label[for=\\\'\' + id + \'\\\']\').text(text);\r\n        }\r" +
                    "\n\r\n        function ShowLoading() {\r\n            $(\"#loadingDialog\").show();\r\n        " +
                    "    $(\"#loadingDialog2\").show();\r\n        }\r\n        function HideLoading() {\r\n      " +
                    "      $(\"#loadingDialog\").hide();\r\n            $(\"#loadingDialog2\").hide();\r\n        }" +
                    "\r\n\r\n        function refetchEchoAssets() {\r\n            ShowLoading();\r\n            $" +
                    "(\'#echogroupinfo #ui-id-2 .echoGroupPanel\').load(\'");
            // The asset list is reloaded into the Assets tab panel. The group id comes from the
            // first .echoGroupPanel's data-groupid, and sort, order and page come from the
            // .linkedAssets attributes that the sort, paging, move and delete handlers set.
            @__w.Write(LS.General.PathPrefix());
            // After loading, the selected row's count cell is replaced with the list's data-total,
            // the Assets tab label is updated with the shown count, and the overlay is hidden. If
            // the load never calls back, the overlay stays visible.
            @__w.Write("Scanning/Echo/EchoAssets.aspx?groupid=\' + $(\'.echoGroupPanel\').attr(\'data-groupid\') " +
                    "+ \'&sort=\' + $(\'.linkedAssets\').attr(\'data-sort\') + \'&order=\' + $(\'.linkedAssets\')." +
                    "attr(\'data-order\') + \'&page=\' + $(\'.linkedAssets\').attr(\'data-page\'), function () {\r" +
                    "\n                $(\'#Tblechogroups .selectedrow .echogrpassetscount\').html($(\'.linke" +
                    "dAssets\').attr(\'data-total\'));\r\n                if ($(\'#ui-id-2\').css(\'display\') != \'" +
                    "none\' && $(\'#echoassetsshown\').val() != undefined && $(\'#echoassetsshown\').val() != \'" +
                    "\')\r\n                    $(\'#ui-id-1\').html(\'Assets <span style=\"color: #777;\">(\' + $(" +
                    "\'#echoassetsshown\').val() + \')</span>\');\r\n                else $(\'#ui-id-3\').html(\'Co" +
                    "nfiguration\');\r\n                HideLoading();\r\n            });\r\n        }\r\n    </s" +
                    "cript>\r\n");
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }

        /// <summary>
        /// Writes the main body. It starts with two hidden loading elements that ShowLoading
        /// reveals, then the configuration bar, the license notice, the add and toggle-all links,
        /// and the group table with one row per group plus a hidden template row. It ends with the
        /// tab container whose links the script completes with a group id.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <div id=\'loadingDialog\' class=\'ui-widget-overlay\' style=\'position:fixed;te" +
                    "xt-align: center; width: 100%; height: 100%; z-index: 1001; display: none;\'></div>\r\n  " +
                    "  <div id=\'loadingDialog2\' style=\'padding: 5px;border: 1px solid black; background-c" +
                    "olor: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 10" +
                    "09; display: none;\'><img class=\'loadingGif\' style=\'float:left;margin-right:5px;\' src=" +
                    "\'");
            // The spinner image inside the second loading element uses the same path prefix as the
            // other resources.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/loading.gif\' width=\"24\" height=\"24\"/><div style=\'float:left;\'>Processing ..." +
                    ".</div></div>\r\n    <div style=\"padding-left: 10px;\">\r\n        ");
            // TextWriter.Write(object) writes the object's ToString() result, so the bar's markup
            // is whatever that control returns as text for these three property values.
            @__w.Write(((object)(new global::LS.CustomControls.LsConfigBarControl() {
                Title = "LsAgent Groups Configuration",
                OnlineHelp = "https://docs.vendor.example/knowledgebase/lsagent/",
                Top = true
            })));
            @__w.Write("\r\n\r\n        ");
            // Same license check as the head script. Here the response also includes the output of
            // a feature-error page.
            if (!License.HasAccessToFeatures()) {
                @__w.Write("\r\n            <div style=\"margin-bottom: 10px;\">\r\n                ");
                // Server.Execute runs FeatureError.aspx in the same request while this method is
                // rendering, passing the feature number in the query string.
                base.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 17.ToString());
                @__w.Write("\r\n            </div>\r\n        ");
            }
            @__w.Write("\r\n\r\n        <div id=\"echoGroupsConfigurationPanel\" class=\"echoGroupsPanel\">\r\n     " +
                    "       <div style=\"position: absolute;\">\r\n                <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            // The add-group link carries the AddForm class and rel="Tblechogroups", the table id
            // that the script's table callback checks for.
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=AddGroup\" title=\"Add LsAgent group\" class=\"btn" +
                    " AddForm\" rel=\"Tblechogroups\" id=\"echogroupsadd\">\r\n                    <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top: 2px;\" />&nbsp;Add LsAg" +
                    "ent Group\r\n                </a>\r\n                ");
            // True when every group is disabled or is the default group; over an empty list
            // Enumerable.All returns true. Groups [default enabled, other disabled] give true,
            // while any enabled non-default group gives false.
            bool isDisableAllIconDisplayed = System.Linq.Enumerable.All(((System.Collections.Generic.IEnumerable<LS.Models.LsAgent.LsAgentGroup>)(ViewModel.EchoAssetGroups)), new System.Func<LS.Models.LsAgent.LsAgentGroup, bool>((LS.Models.LsAgent.LsAgentGroup x) => {
                return x.Status == LS.Enums.LsAgentGroupState.Disabled || x.Default;
            }));
            // The toggle-all link is written only with the feature toggle on; its icon, text and
            // data-enable all follow the flag above.
            if (Miletra.FeatureToggles.FeatureTogglesProvider.IsLsAgentGroupUpdateEnabled) {
                @__w.Write("\r\n                    <a href=\"#\" id=\"toggleAllGroups\" class=\"groupAction btn\" data" +
                        "-enable=\"");
                // The flag is serialised to JSON, giving "true" or "false", which jQuery's
                // data("enable") reads back as a boolean in the toggleAllGroups handler.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(Newtonsoft.Json.JsonConvert.SerializeObject((object)(isDisableAllIconDisplayed))));
                @__w.Write("\" style=\"margin: 5px\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/");
                // A true flag shows the check icon with "Enable all groups"; a false flag shows
                // the cross with "Disable all groups". This matches the icons the script sets
                // after each toggle.
                @__w.Write(System.Web.HttpUtility.HtmlEncode((isDisableAllIconDisplayed ? "check-circle" : "cross-circle")));
                @__w.Write(".png\" id=\"toggleGroupsIcon\" width=\"12\" height=\"12\" style=\"margin-right: 5px;" +
                        " vertical-align: middle\"/><span style=\"vertical-align: middle\" id=\"toggleGroupsS" +
                        "pan\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode((isDisableAllIconDisplayed ? "Enable all groups" : "Disable all groups")));
                @__w.Write("</span></a>\r\n                ");
            }
            @__w.Write("\r\n            </div>\r\n            ");
            // True when at least one group has auto-update on; an empty list gives false. This
            // sets the header checkbox's first state, before the script's all-or-none sync ever
            // runs.
            bool autoUpdateChecked = System.Linq.Enumerable.Any(((System.Collections.Generic.IEnumerable<LS.Models.LsAgent.LsAgentGroup>)(ViewModel.EchoAssetGroups)), new System.Func<LS.Models.LsAgent.LsAgentGroup, bool>((LS.Models.LsAgent.LsAgentGroup x) => {
                return x.AutoUpdate;
            }));
            // Opens the group table: icon, group name, a hidden id column marked dummy, and asset
            // count. The optional auto-update column and the delete column follow.
            @__w.Write("\r\n            <div class=\"content\">\r\n                <div class=\"tblscroll\" style=" +
                    "\"display: inline-block; vertical-align: top;\">\r\n                    <table id=\"Tblech" +
                    "ogroups\" width=\"290\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable\" style=\"flo" +
                    "at: none; border-left: solid 1px lightgray;\">\r\n                        <thead>\r\n       " +
                    "                     <tr>\r\n                                <th width=\"16\"></th>\r\n  " +
                    "                              <th width=\"163\">Group Name</th>\r\n                        " +
                    "        <th class=\"dummy\"></th>\r\n                                <th width=\"50\">Asset" +
                    "s</th>\r\n                                ");
            // This header cell exists only with the toggle on, and it is the column that
            // aoColumnDefs makes unsortable in the head script.
            if (Miletra.FeatureToggles.FeatureTogglesProvider.IsLsAgentGroupUpdateEnabled) {
                @__w.Write("\r\n                                <th width=\"100\" id=\"autoUpdateHeader\"><input " +
                        "type=\"checkbox\" id=\"toggleAllAutoUpdate\" ");
                // Writes the bare attribute "checked" or nothing at all, so the checkbox is
                // checked only when some group auto-updates.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(autoUpdateChecked ? "checked" : string.Empty));
                @__w.Write("/><label for=\"toggleAllAutoUpdate\">Auto-Update</label></th>\r\n                " +
                        "                ");
            }
            @__w.Write("\r\n                                    <th width=\"16\"></th>\r\n                    " +
                    "        </tr>\r\n                        </thead>\r\n                        <tbody>" +
                    "\r\n                            ");
            // One row per group, in the order ViewModel.EchoAssetGroups yields them; an empty list
            // leaves only the dummy row below.
            foreach(LS.Models.LsAgent.LsAgentGroup group in ViewModel.EchoAssetGroups) {
                @__w.Write("\r\n                            <tr ");
                // The default group's row gets an extra marker class, while its delete link and
                // agent icon are hidden further on.
                if (group.Default) {
                    @__w.Write("class=\"defaultEchoGroupRow\" ");
                }
                @__w.Write(" data-groupid=\"");
                // data-groupid is the hook that moveAssets and the table callback use to find a
                // row by group id.
                @__w.Write(System.Web.HttpUtility.HtmlEncode((object)group.LsAgentGroupID));
                @__w.Write("\" class=\"groupRow\">\r\n                                <td>\r\n                " +
                        "                    <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                // Exactly one of the two icons is visible: the star for the default group, the
                // agent icon for every other group.
                @__w.Write("images/star.png\" title=\"Default group\" ");
                if (!group.Default) {
                    @__w.Write("style=\"display: none;\" ");
                }
                @__w.Write(" class=\"defaultGroupIcon\"/>\r\n                                    <img src=" +
                        "\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/lsagent16.png\" ");
                if (group.Default) {
                    @__w.Write("style=\"display: none;\" ");
                }
                @__w.Write(" class=\"groupIcon\"/>\r\n                                </td>\r\n              " +
                        "                  <td class=\"groupName\" axis=\"name\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(group.Name));
                // Hidden cell with axis="groupid"; the script reads the group id from here through
                // td[axis="groupid"] and through nth-child(3).
                @__w.Write("</td>\r\n                                <td class=\"dummy\" axis=\"groupid\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode((object)group.LsAgentGroupID));
                // Asset count cell that the script rewrites after moves, deletions and list
                // reloads.
                @__w.Write("</td>\r\n                                <td class=\"lock echogrpassetscount\">");
                @__w.Write(System.Web.HttpUtility.HtmlEncode((object)group.NumberOfAssets));
                @__w.Write("</td>\r\n                                ");
                // The per-row auto-update cell exists only with the toggle on, keeping each row's
                // cells in line with the header.
                if (Miletra.FeatureToggles.FeatureTogglesProvider.IsLsAgentGroupUpdateEnabled) {
                    @__w.Write("\r\n                                <td class=\"autoUpdateColumn\"><input type=" +
                            "\"checkbox\" class=\"toggleAutoUpdateInTable\" id=\"toggleAutoUpdateInTable");
                    // The checkbox id is the table prefix plus the group id, the exact id that the
                    // panel-side handler builds to reach this box.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode((object)group.LsAgentGroupID));
                    @__w.Write("\" data-groupid=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode((object)group.LsAgentGroupID));
                    @__w.Write("\" ");
                    if (group.AutoUpdate) {
                        @__w.Write("checked=\"checked\"");
                    }
                    @__w.Write("/><label for=\"toggleAutoUpdateInTable");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode((object)group.LsAgentGroupID));
                    @__w.Write("\">");
                    // The label text starts as Enabled or Disabled from the group's value;
                    // switchAutoUpdateLabel rewrites it after each click.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(group.AutoUpdate ? "Enabled" : "Disabled"));
                    @__w.Write("</label></td>\r\n                                ");
                }
                @__w.Write("\r\n                                <td style=\"text-align: center;\" class=\"lo" +
                        "ck\">\r\n                                    <a href=\"#\" class=\"DeleteGroup\" ");
                // The default group gets no visible delete link, so it cannot be deleted from the
                // table.
                if (group.Default) {
                    @__w.Write("style=\"display: none;\" ");
                }
                @__w.Write(">\r\n                                        <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" title=\"Delete group\" /></a>\r\n                            " +
                        "    </td>\r\n                            </tr>\r\n                            ");
            }
            // Dummy row with an empty name and id and a count of 0. The script's empty check
            // counts only rows without the dummy class, so this row alone counts as an empty
            // table.
            @__w.Write("\r\n                            <tr class=\"dummy\">\r\n                                <t" +
                    "d>\r\n                                    <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/star.png\" title=\"Default group\" style=\"display: none;\" class=\"defaultGrou" +
                    "pIcon\"/>\r\n                                    <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lsagent16.png\" class=\"groupIcon\"/>\r\n                                </td" +
                    ">\r\n                                <td class=\" groupName\" axis=\"name\"></td>\r\n         " +
                    "                       <td class=\"dummy\" axis=\"groupid\"></td>\r\n                       " +
                    "         <td class=\"lock echogrpassetscount\">0</td>\r\n                                " +
                    "");
            // The dummy row gets the auto-update cell under the same toggle, so its cell count
            // matches the header.
            if (Miletra.FeatureToggles.FeatureTogglesProvider.IsLsAgentGroupUpdateEnabled) {
                @__w.Write("\r\n                                <td class=\"lock autoUpdateColumn\"></td>\r" +
                        "\n                                ");
            }
            @__w.Write("\r\n                                <td style=\"text-align: center;\" class=\"lock\"><" +
                    "a href=\"#\" class=\"DeleteGroup\">\r\n                                    <img src=" +
                    "\"");
            @__w.Write(LS.General.PathPrefix());
            // Closes the table and opens the tab container, whose width is the page width minus
            // 290 pixels for the table and 120 more, capped at 900 pixels.
            @__w.Write("images/delete16.png\" /></a>\r\n                                </td>\r\n            " +
                    "                </tr>\r\n\r\n                        </tbody>\r\n                    " +
                    "</table>\r\n                </div>\r\n        \r\n                <div id=\"echogroupinfo\" " +
                    "class=\"ui-tabs\" style=\"width: calc(100% - 290px - 120px); max-width: 900px; backgro" +
                    "und: none;\">\r\n                    <h3 id=\"echoGroupName\">&nbsp;</h3>\r\n              " +
                    "      <ul>\r\n                        <li id=\"Li1\"><a href=\"");
            // The Assets tab link has no id here; the ready handler and setGroupInfo add "&id="
            // with the selected group.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=GroupAssets\">Assets</a></li>\r\n               " +
                    "         <li id=\"Li2\"><a href=\"");
            // The Configuration tab link is completed with the group id in the same way.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Scanning/Echo/EchoActions.aspx?action=GroupInfo\">Configuration</a></li>\r\n            " +
                    "        </ul>\r\n                </div>\r\n            </div>\r\n        </div>\r\n   " +
                    " </div>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.scanning_echo_default_aspx @__ctrl) {
            @__ctrl.Title = "";
            // The master page must be chosen before it is applied, which in ASP.NET means no later
            // than PreInit; this method runs earlier, from FrameworkInitialize.
            @__ctrl.MasterPageFile = "~/Scanning/Scanning.master";
            // View state is turned off for the page, so server-side state is not kept across
            // postbacks.
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            // The names "HeadContent" and "MainContent" must match ContentPlaceHolder IDs in the
            // master page for the templates to be placed.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Reads the static list filled by the first constructor; constructing a page always
            // runs before this, so the field is set by then.
            this.AddWrappedFileDependencies(global::ASP.scanning_echo_default_aspx.@__fileDependencies);
            // ValidateInput makes later reads of form, query string and cookie values check for
            // markup-like input, and those reads throw HttpRequestValidationException when it is
            // found.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -2102911130;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
