/*
 * Builds the asset-group configuration page as an HTTP handler whose page settings point it at the
 * ~/configuration/Config.master master page. FrameworkInitialize runs first: it applies the page
 * settings, registers two content templates, attaches the cached file dependencies and turns on
 * request validation. Each template only installs a render delegate. The two render methods then
 * write the markup straight to the response. The head part carries CSS and one inline script that
 * drives paging, sorting, filtering and dialogs in the browser. The main part writes the IP range
 * location, static group and dynamic group sections from ViewModel tables and from nested
 * Server.Execute output.
 */
namespace ASP {
    
    
    /// <summary>
    /// The page class inherits its code-behind behaviour, including ViewModel, from
    /// configuration_Asset_Groups_Default and adds only construction, the control tree and
    /// rendering. Implementing IHttpHandler lets the runtime dispatch requests straight to
    /// ProcessRequest.
    /// </summary>
    public class configuration_assetgroups_default_aspx : global::configuration_Asset_Groups_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag, shared by every instance in the process, recording that the dependency list
        /// has already been built. It turns false to true once and is never reset.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Static cache of the wrapped file-dependency object. The first constructor fills it, and
        /// FrameworkInitialize hands it to every later instance so the wrapping is not repeated per
        /// request.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_assetgroups_default_aspx() {
            string[] dependencies;
            // Set on every instance, not just the first, because this is per-object state that
            // each request needs.
            this.AppRelativeVirtualPath = "~/configuration/Assetgroups/Default.aspx";
            // Guard for the one-time setup. Later instances skip the array building and reuse the
            // static cache.
            if ((ASP.configuration_assetgroups_default_aspx.@__initialized == false)) {
                // Six entries: the page, the config master and its code file, the main master and
                // its code file, and the page's own code file. A change to any of them is meant to
                // count as a dependency change.
                dependencies = new string[6];
                dependencies[0] = "~/configuration/Assetgroups/Default.aspx";
                dependencies[1] = "~/configuration/Config.master";
                dependencies[2] = "~/configuration/Config.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/configuration/Assetgroups/Default.aspx.cs";
                // GetWrappedFileDependencies converts the relative paths into the form that
                // AddWrappedFileDependencies later expects, so both calls must use the same
                // object.
                ASP.configuration_assetgroups_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the cache is stored. A reader that sees true will also see a
                // filled dependency object.
                ASP.configuration_assetgroups_default_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // With a render delegate set, the container renders by calling the delegate instead of
            // its child collection, so all head output comes from __RenderContent1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }

        /// <summary>
        /// Writes the head region: the title, the page CSS and one script block. Two server-side
        /// branches change the CSS: dark mode and the network-discovery migration flag. Other
        /// server values are written straight into the script text, so the script depends on server
        /// state at render time.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 2 "..\..\configuration\Assetgroups\Default.aspx"
   

            #line default
            #line hidden
            // Static CSS for the group list, the scrollable assets grid and its fixed header. The
            // -35px top margin on #assetsingroup lifts that table's own header row up inside the
            // scroll box, while the cloned header built by CreateFixedhead stays visible above it.
            __w.Write("\r\n    <title>AssetGroups | Configuration</title>\r\n\r\n    <style type=\"text/css\">" +
                    "\r\n        #assetgrouptable\r\n        {\r\n            min-width: 150px;\r\n        }" +
                    "\r\n        \r\n        #assetgrouptable tbody tr td:nth-child(1)\r\n        {\r\n      " +
                    "      cursor: pointer;\r\n        }\r\n        #assetsingroupwrapper\r\n        {" +
                    "\r\n            width: 100%;\r\n            border: 1px solid #B6B6B6;\r\n           " +
                    " border-color: var(--border-default);\r\n        }\r\n        #assetsingroup\r\n      " +
                    "  {\r\n            width: 100%;\r\n            empty-cells: show;\r\n            margin" +
                    "-top: -35px;\r\n        }\r\n        #assetsingroup tbody tr {\r\n            height: 24" +
                    "px;\r\n            line-height: 24px;\r\n        }\r\n        #assetsingroupscroll\r\n   " +
                    "     {\r\n            width: 100%;\r\n            height: 250px;\r\n            overflo" +
                    "w: auto;\r\n        }\r\n        \r\n        #assetsingroup tr td:nth-child(3)\r\n       " +
                    " {\r\n            min-width: 50px;\r\n        }\r\n        /* CHROME no text fix */\r\n   " +
                    "     #assetsingroup tr td:nth-child(4)\r\n        {\r\n            min-width: 50px;\r\n   " +
                    "     }\r\n        #assetsingroup tr td:nth-child(5)\r\n        {\r\n            min-widt" +
                    "h: 50px;\r\n        }\r\n        #assetsingroup tr td:nth-child(6)\r\n        {\r\n       " +
                    "     min-width: 200px;\r\n        }\r\n        #assetsingroup tr td\r\n        {\r\n      " +
                    "      overflow: hidden;\r\n            white-space: nowrap;\r\n            text-overfl" +
                    "ow: ellipsis;\r\n        }\r\n        \r\n        #assetsingrouptitle\r\n        {\r\n       " +
                    "     background: var(--bg-topbar);\r\n            border-bottom: 1px solid var(--borde" +
                    "r-focus);\r\n            color: var(--text-heading);\r\n            float: left;\r\n      " +
                    "      font-size: 12px;\r\n            font-weight: bold;\r\n            height: 16px;" +
                    "\r\n            white-space: nowrap;\r\n            text-align: left;\r\n            widt" +
                    "h: 100%;\r\n        }\r\n        #assetsingrouptitle div\r\n        {\r\n            floa" +
                    "t: right;\r\n        }\r\n        #groupname\r\n        {\r\n            white-space:" +
                    " nowrap;\r\n            text-overflow: ellipsis;\r\n            overflow: hidden;\r\n   " +
                    "         max-width: 125px;\r\n            word-wrap: break-word;\r\n            display" +
                    ": block;\r\n        }\r\n        #pagesize\r\n        {\r\n            margin-right: 5p" +
                    "x;\r\n            margin-top: -5px;\r\n        }\r\n        #assetsingroupfixedhead\r\n  " +
                    "      {\r\n            ");
            
            #line 170 "..\..\configuration\Assetgroups\Default.aspx"
              // Chooses the fixed-header background from the current user's DarkMode setting. True
              // writes a CSS-variable gradient; false writes an image background.
              if (LS.User.Current().DarkMode) {
            
            #line default
            #line hidden
            __w.Write("\r\n                background: linear-gradient(to bottom, var(--global-dark-10) 0%,v" +
                    "ar(--global-dark-20) 100%);\r\n                border-bottom: 1px solid var(--global" +
                    "-dark-50);\r\n            ");
            
            #line 173 "..\..\configuration\Assetgroups\Default.aspx"
              } else {
            
            #line default
            #line hidden
            // Light-mode branch. It writes the opening of a url() whose path continues after the
            // prefix below.
            __w.Write("\r\n                background: url(\"");
            
            #line 175 "..\..\configuration\Assetgroups\Default.aspx"
                            // The result of LS.General.PathPrefix() is written directly in front
                            // of the relative image path. The same pattern is repeated for every
                            // image, page and template URL on this page.
                            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/table_header_gradient_1.png\") repeat scroll 0 0 transparent;\r\n             " +
                    "   border-bottom: 1px solid #B6B6B6;\r\n            ");
            
            #line 177 "..\..\configuration\Assetgroups\Default.aspx"
              }
            
            #line default
            #line hidden
            // Closes the fixed-header rule and starts the sort-indicator classes that the script
            // toggles on header cells.
            __w.Write("\r\n            cursor: pointer;\r\n            text-align: left;\r\n        }\r\n\r\n       " +
                    " .sorting_asc\r\n        {\r\n            background: url(\"");
            
            #line 182 "..\..\configuration\Assetgroups\Default.aspx"
                                   // Background image path for the ascending sort marker.
                                   __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/sort_asc.png\") no-repeat scroll right center transparent;\r\n        }\r\n   " +
                    "     .sorting_desc\r\n        {\r\n            background: url(\"");
            
            #line 185 "..\..\configuration\Assetgroups\Default.aspx"
                                    // Background image path for the descending sort marker.
                                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Row highlight, header alignment and filter-cell rules, then the start of the .topBar
            // background url().
            __w.Write("images/sort_desc.png\") no-repeat scroll right center transparent;\r\n        }\r\n  " +
                    "      \r\n        tr.selectedrow\r\n        {\r\n            background-color: highl" +
                    "ight;\r\n            color: highlighttext;\r\n        }\r\n        \r\n        #assets" +
                    "ingrouptitle div:first-child span\r\n        {\r\n            float: left;\r\n      " +
                    "  }\r\n        \r\n        #filterTbl .centeredText {\r\n            text-align: cente" +
                    "r\r\n        }\r\n        \r\n        .topBar {\r\n            background-image: url(" +
                    "");
            
            #line 210 "..\..\configuration\Assetgroups\Default.aspx"
                                          // Prefix for the top bar image. Because the url() here
                                          // is unquoted, the prefix must not contain characters
                                          // that would break CSS tokens.
                                          __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Top bar styling, compact buttons for the dynamic-group table and zebra striping for
            // even rows of the assets grid.
            __w.Write("images/topbar.png);\r\n            background-repeat: repeat-x;\r\n            heigh" +
                    "t: 20px;\r\n            font-size: 12px;\r\n            font-weight: bold;\r\n            " +
                    "text-align: left;\r\n            color: #333333;\r\n            padding-left: 6px;\r\n   " +
                    "         padding-top: 4px;\r\n            padding-bottom: 2px;\r\n            border-bot" +
                    "tom: 1px solid #b6b6b6;\r\n            border-top: 1px solid #b6b6b6;\r\n        }\r\n\r\n   " +
                    "     #dynAssetGroupTbl .btn {\r\n            height: 12px;\r\n        }\r\n        #asse" +
                    "tsingroup tbody tr:nth-child(2n) {\r\n            background: var(--surface-muted);\r\n   " +
                    "     }\r\n        ");
            
            #line 221 "..\..\configuration\Assetgroups\Default.aspx"
              // When ViewModel.MigrateToNetworkDiscovery is true, extra CSS fades the edit and
              // delete icons in the IP range table and disables pointer events on them, so those
              // links cannot be clicked. The server-side buttons written later apply the same
              // flag.
              if (ViewModel.MigrateToNetworkDiscovery) { 

            #line default
            #line hidden
            // This CSS is emitted only inside the true branch. Otherwise the style block goes
            // straight from the zebra rule to its closing tag.
            __w.Write("  \r\n            #iprangelocations .editLocation img, #iprangelocations .deliplocat" +
                    "ion img { \r\n                filter: opacity(0.3); \r\n                cursor: defaul" +
                    "t; \r\n            }\r\n            #iprangelocations .editLocation, #iprangelocatio" +
                    "ns .deliplocation { \r\n                pointer-events: none; \r\n            } \r\n    " +
                    "    ");
            
            #line 227 "..\..\configuration\Assetgroups\Default.aspx"
              } 

            #line default
            #line hidden
            // Ends the style block and opens the inline script tag, whose nonce attribute value
            // follows.
            __w.Write(" \r\n    </style>\r\n    <script nonce=\"");
            
            #line 230 "..\..\configuration\Assetgroups\Default.aspx"
    // Writes the HTML-encoded value from LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() as the
    // script nonce. Under a Content-Security-Policy that names the same nonce, the browser runs
    // this inline block.
    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            
            #line default
            #line hidden
            // Sets up browser globals: window.tables holds the table helpers, and IP-location
            // paging state starts at page 0, order "s1", sort "ASC". On document ready the script
            // marks the nav link active and builds the static-group table helper. After a delete,
            // that helper clicks the first remaining enabled row and shows the assets panel only
            // if a row is selected. The dynamic-group helper has a column-3 renderer that builds a
            // "View Assets" link from the row's id (full[2]) and name (full[1]).
            __w.Write("\" type=\"text/javascript\">\r\n        window.tables = new Array();\r\n        window" +
                    ".locationspage = 0;\r\n        window.iplocatonsfilter = new Object();\r\n        w" +
                    "indow.iplocationssort = \"ASC\";\r\n        window.iplocationsorder = \"s1\";\r\n       " +
                    " $(document).ready(function () {\r\n\r\n            //set menu act\r\n            $(\"" +
                    "#navigationLeft a#assetgroups\").addClass(\"active\");\r\n            \r\n            w" +
                    "indow.tables[\"assetgrouptable\"] = MakeConfigtablesArray(\"#assetgrouptable\", \"Ass" +
                    "etgroupsActions.aspx\", \'\', \'\',\r\n            function (data, action) {\r\n         " +
                    "       if (action == \"delete\") {\r\n                    $(\'#assetgrouptable tbody " +
                    "tr:not(.dummy, .disabled) td\').first().trigger(\'click\');\r\n                    if ($" +
                    "(\'#assetgrouptable tbody tr.selectedrow\').length == 0) $(\".assetsingroupwrapperhi" +
                    "de\").hide();\r\n                    else $(\".assetsingroupwrapperhide\").show();\r\n  " +
                    "              }\r\n            })[\"assetgrouptable\"];\r\n\r\n            window.tables[" +
                    "\"dynAssetGroupTbl\"] = MakeConfigtablesArray(\"#dynAssetGroupTbl\", \"AssetgroupsA" +
                    "ctions.aspx\",{\r\n                \"aoColumnDefs\": [\r\n                    {\r\n         " +
                    "               \"aTargets\": [3],\r\n                        \"mData\": \"\",\r\n         " +
                    "               \"mRender\": function (data, type, full) {\r\n                       " +
                    "     var id = full[2];\r\n                            var temp = $(\"<div/>\");\r\n   " +
                    "                         var value = $(\'<div />\').html(full[1]).text();\r\n         " +
                    "                   var link = $(\"<a />\", { text: \"View Assets\", class: \"btn\", targ" +
                    "et: \"_blank\", href: \"");
            
            #line 267 "..\..\configuration\Assetgroups\Default.aspx"
                                                                                                                                                                                                                       // Prefix for the report link built in the
                                                                                                                                                                                                                       // dynamic-group column renderer.
                                                                                                                                                                                                                       __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The report link's title is the row name read as text through a div and then
            // URI-encoded. After a dynamic delete, a tr count of 2 (the header row plus the empty
            // dummy row) means no real group is left, so the filter panel is hidden. The rest
            // selects the first enabled static row, builds the fixed header, and binds row clicks,
            // which reset to page 1 and reload. A group id comparing loosely equal to 0 (including
            // an empty cell) hides Add and Remove. It also binds debounced filters, page size,
            // paging, sorting, check-all, removal and the add dialog.
            __w.Write("Report/report.aspx?&det=dynamicGroup&@assetgroupid=\"+id+\"&title=\"+encodeURIComponent" +
                    "(value)});                               \r\n                            link.appendTo(" +
                    "temp);\r\n                            return temp.html();\r\n                        }" +
                    "\r\n                    }\r\n                ]\r\n            }, \'\', function (data," +
                    " action) {\r\n                    if(action == \"delete\") {\r\n                        i" +
                    "f($(\"#dynAssetGroupTbl tr\").length == 2){\r\n                            $(\".rightB" +
                    "lock\").hide();\r\n                        }\r\n                    }})[\"dynAssetGroupT" +
                    "bl\"];\r\n            \r\n            $(\"#assetgrouptable tbody tr:not(.dummy, .disabled)\").fi" +
                    "rst().addClass(\"selectedrow\");\r\n\r\n            CreateFixedhead();\r\n\r\n            //ge" +
                    "t assetsingroup onclick groupid\r\n            $(document).on(\"click\", \"#assetgrou" +
                    "ptable tbody tr td:not(:last-child)\", function (event) {\r\n                if ($(th" +
                    "is).closest(\"tr\").hasClass(\"disabled\")) return false;\r\n\r\n\r\n                $(\"#" +
                    "assetgrouptable tbody tr.selectedrow\").removeClass(\"selectedrow\");\r\n             " +
                    "   $(this).closest(\"tr\").addClass(\"selectedrow\");\r\n                $(\"#assetsingr" +
                    "ouptitle #curpage\").text(\"1\");\r\n                getassetsingroup();\r\n\r\n\r\n        " +
                    "        var gid = $(this).closest(\"tr\").find(\"td[axis=\'groupID\']\").text();\r\n       " +
                    "         if (gid == 0) {\r\n                    $(\"#AddAssets\").hide();\r\n              " +
                    "      $(\"#removeassets\").hide();\r\n                } else {\r\n                    $(" +
                    "\"#AddAssets\").show();\r\n                    $(\"#removeassets\").show();\r\n           " +
                    "     }\r\n            });\r\n\r\n            getassetsingroup();\r\n\r\n            //sea" +
                    "rch\r\n            $(\"#assetsingroup thead input.filtercol\").on(\"keyup\", function (e" +
                    "vent) {\r\n                clearTimeout(window.timeout);\r\n                window.tim" +
                    "eout = setTimeout(function () {\r\n                    $(\"#assetsingrouptitle #curpag" +
                    "e\").text(\"1\"); //reset page\r\n                    getassetsingroup();\r\n           " +
                    "     }, 500);\r\n\r\n            });\r\n            $(\"#assetsingroup thead select.fil" +
                    "tercol\").on(\"change\", function (event) {\r\n                $(\"#assetsingrouptitle #" +
                    "curpage\").text(\"1\"); //reset page\r\n                getassetsingroup();\r\n        " +
                    "    });\r\n            $(\"#pagesize\").on(\"change\", function () {\r\n                $(" +
                    "\"#assetsingrouptitle #curpage\").text(\"1\"); //reset page\r\n                getasset" +
                    "singroup();\r\n            });\r\n            //paging\r\n            $(\"#assetsingroup" +
                    "title #nextp\").on(\"click\", function (event) {\r\n                event.preventDefau" +
                    "lt();\r\n                if ($(this).hasClass(\"disabled\")) return;\r\n                $" +
                    "(\"#prevp\").removeClass(\"disabled\");\r\n\r\n                var p = parseInt($(\"#assetsi" +
                    "ngrouptitle #curpage\").text());\r\n                $(\"#assetsingrouptitle #curpage\")" +
                    ".text(++p);\r\n                getassetsingroup();\r\n            });\r\n            $(" +
                    "\"#assetsingrouptitle #prevp\").on(\"click\", function (event) {\r\n                ev" +
                    "ent.preventDefault();\r\n                var p = parseInt($(\"#assetsingrouptitle #curp" +
                    "age\").text());\r\n                if (p == 1) return;\r\n                $(\"#assetsin" +
                    "grouptitle #curpage\").text(--p);\r\n                if (p == 1) $(\"#prevp\").addClass(" +
                    "\"disabled\");\r\n                getassetsingroup();\r\n            });\r\n            //" +
                    "orderby\r\n            $(\"#assetsingroup thead tr:nth-child(1) th:not(:first-child,:" +
                    "nth-child(2))\").on(\"click\", function (event) {\r\n                var th = $(this);" +
                    "\r\n                if (th.hasClass(\"sorting_desc\")) {\r\n                    $(\"#assetsin" +
                    "group th\").removeClass(\"sorting_desc\");\r\n                    $(\"#assetsingroup th" +
                    "\").removeClass(\"sorting_asc\");\r\n                    th.addClass(\"sorting_asc\");\r\n   " +
                    "             } else {\r\n                    $(\"#assetsingroup th\").removeClass(\"s" +
                    "orting_desc\");\r\n                    $(\"#assetsingroup th\").removeClass(\"sorting_a" +
                    "sc\");\r\n                    th.addClass(\"sorting_desc\");\r\n                }\r\n      " +
                    "          $(\"#assetsingrouptitle #curpage\").text(\"1\"); //reset page\r\n              " +
                    "  getassetsingroup();\r\n\r\n            });\r\n            //checkall\r\n            $(\"" +
                    "#assetsingroup input#selectAllInGroup\").on(\"change\", function (event) {\r\n        " +
                    "        if (this.checked) {\r\n                    $(\"#assetsingroup tbody tr\").addCl" +
                    "ass(\'selectedrow\');\r\n                    $(\"#assetsingroup tbody tr:visible input.c" +
                    "hkrem\").prop(\"checked\", true);\r\n                }\r\n                else {\r\n       " +
                    "             $(\"#assetsingroup tbody tr\").removeClass(\'selectedrow\');\r\n            " +
                    "        $(\"#assetsingroup tbody tr:visible input.chkrem\").prop(\"checked\", false);\r" +
                    "\n                }\r\n            });\r\n\r\n            //remove assets from group\r\n   " +
                    "         $(\"a#removeassets\").on(\"click\", function (event) {\r\n                even" +
                    "t.preventDefault();\r\n\r\n                var arr = \"\";\r\n                var all = $(\"" +
                    "#assetsingroup tbody tr:visible input.chkrem:checked\");\r\n                all.each(fu" +
                    "nction (key, obj) {\r\n                    arr += ($(this).closest(\"tr\").attr(\"id\") +" +
                    " \",\");\r\n                });\r\n                if (all.length == 0) return false;\r\n\r" +
                    "\n                CustomConfirmdialog(\'Are you sure you want to remove \' + all.length +" +
                    " \' Assets from \' + $(\"#groupname\").html() + \'?\', function (data) {\r\n             " +
                    "       if (data) {\r\n                        $.post(\"AssetgroupsJson.aspx?action=de" +
                    "letefromgroup\", { \"id\": arr.substring(0, arr.length - 1) }, function (parameters)" +
                    " {\r\n                            getassetsingroup();\r\n                        });\r\n " +
                    "                   }\r\n                    else return false;\r\n                });\r\n " +
                    "           });\r\n            //Add assets to group popup\r\n            $(\"#AddAssets\"" +
                    ").on(\"click\", function (event) {\r\n                event.preventDefault();\r\n      " +
                    "          var gid = $(\"#assetgrouptable tbody tr.selectedrow td[axis=\'groupID\']\").t" +
                    "ext();\r\n                dialogassets(\"AssetgroupsJson.aspx?action=addassets&to=\" " +
                    "+ gid);\r\n            });\r\n\r\n            ");
            
            #line 425 "..\..\configuration\Assetgroups\Default.aspx"
             // On the server, picks the initial dynamic-group selection. Only when at least one
             // dynamic group exists and the dynGroupID query value is absent does the script load
             // the first group's filters.
             if (ViewModel.AssetGroupsDynamic.Rows.Count != 0 && Request["dynGroupID"] == null) { 

            #line default
            #line hidden
            // Opens a script variable whose value is the first dynamic group's id.
            __w.Write("\r\n                var id=\"");
            
            #line 427 "..\..\configuration\Assetgroups\Default.aspx"
                   // Writes Rows[0]["AssetGroupID"] into the quoted script string. This is the
                   // first row in ViewModel.AssetGroupsDynamic order, which is also the first row
                   // rendered in the dynamic table.
                   __w.Write(ViewModel.AssetGroupsDynamic.Rows[0]["AssetGroupID"]);
            
            #line default
            #line hidden
            __w.Write("\";\r\n                $(\"#filterBox\").load(\"");
            
            #line 428 "..\..\configuration\Assetgroups\Default.aspx"
                                  // Prefix for the filter-loading URL. The script appends the id
                                  // to assetGroupID and marks the first dynamic row selected.
                                  __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("configuration/AssetGroups/AssetGroupsActions.aspx?action=loadFilters&assetGroupID=" +
                    "\" + id);\r\n                $(\"#dynAssetGroupTbl tbody tr:first\").addClass(\"select" +
                    "edrow\");\r\n                ");
            
            #line 430 "..\..\configuration\Assetgroups\Default.aspx"
                        } 

            #line default
            #line hidden
            
            #line 431 "..\..\configuration\Assetgroups\Default.aspx"
             // A separate check, not an else. With dynGroupID present, the first branch is skipped
             // and this one runs instead, so exactly one of the two selection paths is emitted.
             if ((Request["dynGroupID"] != null)) { 

            #line default
            #line hidden
            // Finds the dynamic row whose hidden groupID cell matches the requested id and passes
            // that row to swapDynamicGroup.
            __w.Write("\r\n                var row = $(\"#dynAssetGroupTbl tbody tr td[axis=\'groupID\']:Contai" +
                    "ns(\'");
            
            #line 433 "..\..\configuration\Assetgroups\Default.aspx"
                                                                                                  // Writes the dynGroupID request value into the
                                                                                                  // selector, HTML-encoded. Reading Request here
                                                                                                  // happens after ValidateInput, so request validation
                                                                                                  // applies to this value.
                                                                                                  __w.Write(System.Web.HttpUtility.HtmlEncode(Request["dynGroupID"]));
            
            #line default
            #line hidden
            __w.Write("\')\").parent();\r\n                swapDynamicGroup(row);\r\n            ");
            
            #line 434 "..\..\configuration\Assetgroups\Default.aspx"
                        } 

            #line default
            #line hidden
            // The AD import button loads its form into a DialogLoader div appended to the body.
            // The page in the URL is chosen by the loadimportrangesADScreen action.
            __w.Write("\r\n            \r\n           $(\"#ImportADBtn\").on(\"click\", function(e) {\r\n   " +
                    "          e.preventDefault();\r\n             $(\"body\").append(\"<div id=\'DialogL" +
                    "oader\'></div>\");\r\n             $(\"#DialogLoader\").load(\"");
            
            #line 437 "..\..\configuration\Assetgroups\Default.aspx"
                                   __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("configuration/AssetGroups/AssetgroupsActions.aspx?action=loadimportrangesADScreen" +
                    "&servername=");
            
            #line 437 "..\..\configuration\Assetgroups\Default.aspx"
                                                                                                                                                            // The server name is URL-encoded for use as a query
                                                                                                                                                            // value and then HTML-encoded, because it lands
                                                                                                                                                            // inside markup. A null name writes nothing after
                                                                                                                                                            // servername=.
                                                                                                                                                            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(ViewModel.Servername)));
            
            #line default
            #line hidden
            // The import dialog's OK submits #ImportRangesAD. Cancel and close destroy and remove
            // the div, so the next click starts from a fresh element. If the hidden count is above
            // 100, the pager shows with text such as "1 - 100 / 250". Window resize rebuilds the
            // fixed header widths. dialogassets first removes any earlier overlay so a second call
            // does not stack overlays.
            __w.Write("\", function() {\r\n                 $(\"#DialogLoader\").dialog({\r\n            " +
                    "         maxHeight: $(window).height(),\r\n                     modal: \"true\",\r\n" +
                    "                     title: \"Import\",\r\n                     width: \"350px\",\r\n     " +
                    "                resizable: false,\r\n                     close: function() {\r\n    " +
                    "                     $(\"#DialogLoader\").dialog(\'destroy\');\r\n                      " +
                    "   $(\"#DialogLoader\").remove();\r\n                     },\r\n                     b" +
                    "uttons: {\r\n                         \"OK\": function() {\r\n                          " +
                    "   $(\"#ImportRangesAD\").submit();\r\n                         },\r\n                 " +
                    "        \"Cancel\": function() {\r\n                             $(\"#DialogLoader\").di" +
                    "alog(\'destroy\');\r\n                             $(\"#DialogLoader\").remove();\r\n     " +
                    "                    }\r\n                     }\r\n                 });\r\n           " +
                    "  });\r\n         });\r\n\r\n        if ($(\'#iplocationscount\').val() > 100) {\r\n     " +
                    "       $(\'.iplocationpager\').show();\r\n            $(\'.targetsshown\').html(\'1 - \' " +
                    "+ ($(\'#iplocationscount\').val() < 100 ? $(\'#iplocationscount\').val() : \'100\') + \'" +
                    " / \' + $(\'#iplocationscount\').val());\r\n        }\r\n\r\n        $(window).resize(fun" +
                    "ction() {\r\n            CreateFixedhead();\r\n        });\r\n    });\r\n\r\n        func" +
                    "tion dialogassets(src) {\r\n\r\n            //open loading dialogscreen\r\n          " +
                    "  $(\"#loadingDialogAppend\").remove();\r\n            $(\"body\").append(\"<div id=\'loa" +
                    "dingDialogAppend\' class=\'ui-widget-overlay\' style=\'position:fixed;text-align: cen" +
                    "ter; width: 100%; height: 100%; z-index: 1001;\'><img class=\'loadingGif\' style=\'po" +
                    "sition:fixed;top:50%;left:50%; z-index: 1003;\' src=\'");
            
            #line 476 "..\..\configuration\Assetgroups\Default.aspx"
                                                                         // Prefix for the spinner image on the full-screen
                                                                         // loading overlay.
                                                                         __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Any earlier DialogLoader is removed before a new one is appended, so there is only
            // ever one element with that id when the dialog is built.
            __w.Write("images/loading.gif\' \\/><\\/div>\");\r\n\r\n            $(\"#DialogLoader\").remove();\r\n  " +
                    "          $(\"body\").append(\"<div id=\'DialogLoader\' style=\'min-width: 350px;\' ><img c" +
                    "lass=\'loadingGif\' src=\'");
            
            #line 479 "..\..\configuration\Assetgroups\Default.aspx"
                                                                     // Prefix for the placeholder spinner shown inside
                                                                     // the dialog before its content loads.
                                                                     __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The dialog is built with autoOpen false and opened only after load fills it. Ok
            // serializes the loaded form, covers the dialog with a saving overlay and posts to the
            // same src. On success it closes the dialog and reloads the grid; on failure it alerts
            // and closes. Enter in any input runs the Ok button instead of submitting.
            // CreateFixedhead clones the grid header once (an existing clone is kept), forwards
            // header clicks, filter typing and check-all to the original by position, then copies
            // widths.
            __w.Write("images/loading.gif\' /></div>\");\r\n\r\n            $(\"#DialogLoader\").dialog({\r\n    " +
                    "            maxHeight: $(window).height(),\r\n                autoOpen: false,\r\n     " +
                    "           modal: \"true\",\r\n                width: \"900px\",\r\n                title" +
                    ": \"Add Assets to group\",\r\n                resizable: false,\r\n                dragg" +
                    "able: false,\r\n                buttons: {\r\n                    \"Ok\": function () {" +
                    "\r\n                        var form = $(\"#DialogLoader\").find(\"form\");\r\n           " +
                    "             var serial = form.serialize();\r\n                        //Add saving " +
                    "overlay\r\n                        $(\"#DialogLoader\").append(\"<div class=\'loading\' s" +
                    "tyle=\'width:100%; height:100%; background-color:white; opacity:0.7; position:absolu" +
                    "te; top:0;left:0;\'><\\/div>\");\r\n\r\n                        //Save Dialog\r\n           " +
                    "             $.post(src, serial, function (data) {\r\n                            $(\"" +
                    "#DialogLoader #ToAppend\").val(data);\r\n                            $(\"#DialogLoad" +
                    "er\").dialog(\'close\');\r\n                            $(\"#DialogLoader\").remove();\r\n  " +
                    "                          getassetsingroup();\r\n\r\n                        }).fail(f" +
                    "unction (xhr, status, error) {\r\n                            //alert(xhr.responseTe" +
                    "xt);\r\n                            alert(\"Please add a group first\");\r\n                 " +
                    "           $(\"#DialogLoader\").dialog(\"close\");\r\n                            $(\"#Di" +
                    "alogLoader\").remove();\r\n                        });\r\n                        retu" +
                    "rn false;\r\n                    },\r\n                    \"Cancel\": function () {\r\n  " +
                    "                      $(this).dialog(\"close\");\r\n                        $(\"#DialogLoa" +
                    "der\").remove();\r\n                    }\r\n                },\r\n                close: f" +
                    "unction (event, ui) { $(\"#DialogLoader\").remove(); }\r\n\r\n            });\r\n       " +
                    "     $(\"#DialogLoader\").load(src, function () {\r\n                //disable ENTE" +
                    "R SUBMIT and trigger \'Ok\' onclick\r\n                $(\'#DialogLoader input\').keypress(" +
                    "function (e) {\r\n                    if (e.which == 13) {\r\n                        e.pr" +
                    "eventDefault();\r\n                        $(\":button:contains(\'Ok\')\").trigger(\"click\"" +
                    ");\r\n                    }\r\n                });\r\n                $(\"#DialogLoader\").di" +
                    "alog(\"open\");\r\n                //close loading dialogscreen\r\n                $(\"#lo" +
                    "adingDialogAppend\").remove();\r\n            });\r\n       }\r\n\r\n        function Cre" +
                    "ateFixedhead() {\r\n            $(\"#assetsingroup thead\").show();\r\n            if($(" +
                    "\'#assetsingroupfixedhead\').length === 0) {\r\n                var head = $(\"#assetsin" +
                    "group thead\").clone();\r\n                var table = \'<table id=\"assetsingroupfix" +
                    "edhead\"><\\/table>\';\r\n                table = $(table).append(head);\r\n            " +
                    "    $(\"#assetsingroupscroll\").before(table);\r\n\r\n                $(\"#assetsingroup" +
                    "fixedhead thead tr:first th\").on(\"click\", function (event) {\r\n                    v" +
                    "ar index = $(this).index() + 1;\r\n\r\n                    $(\"#assetsingroup thead tr:" +
                    "first th:nth-child(\" + index + \")\").trigger(\"click\");\r\n                    //sor" +
                    "ting icon\r\n                    var th = $(this);\r\n                    if (th.hasClas" +
                    "s(\"sorting_desc\")) {\r\n                        $(\"#assetsingroupfixedhead th\").remov" +
                    "eClass(\"sorting_desc\");\r\n                        $(\"#assetsingroupfixedhead th\").rem" +
                    "oveClass(\"sorting_asc\");\r\n                        th.addClass(\"sorting_asc\");\r\n    " +
                    "                } else {\r\n                        $(\"#assetsingroupfixedhead th\")" +
                    ".removeClass(\"sorting_desc\");\r\n                        $(\"#assetsingroupfixedhead" +
                    " th\").removeClass(\"sorting_asc\");\r\n                        th.addClass(\"sorting_des" +
                    "c\");\r\n                    }\r\n                });\r\n\r\n                //search\r\n     " +
                    "           $(\"#assetsingroupfixedhead thead input.filtercol\").on(\"keyup\", function" +
                    " (event) {\r\n\r\n                    //copy val\r\n                    $(\"#assetsingr" +
                    "oup thead tr:nth-child(2) th:nth-child(\" + ($(this).parent().index() + 1) + \") input" +
                    ".filtercol\").val(this.value);\r\n                    //trigger\r\n                  " +
                    "  $(\"#assetsingroup thead input.filtercol\").trigger(\"keyup\");\r\n                }" +
                    ");\r\n                $(\"#assetsingroupfixedhead thead select.filtercol\").on(\"change" +
                    "\", function (event) {\r\n                    //copy val\r\n                    $(\"#a" +
                    "ssetsingroup thead select.filtercol\").val(this.value);\r\n                    //tri" +
                    "gger\r\n                    $(\"#assetsingroup thead select.filtercol\").trigger(\"chang" +
                    "e\");\r\n                });\r\n                //chackall\r\n                $(\"#assetsi" +
                    "ngroupfixedhead thead input#selectAllInGroup\").on(\"change\", function (event) {\r\n\r" +
                    "\n                    if ($(this).prop(\"checked\")) $(\"#assetsingroup thead input#sel" +
                    "ectAllInGroup\").prop(\"checked\", true);\r\n                    else $(\"#assetsingroup" +
                    " thead input#selectAllInGroup\").prop(\"checked\", false);\r\n                    $(" +
                    "\"#assetsingroup thead input#selectAllInGroup\").trigger(\"change\");\r\n\r\n            " +
                    "    });\r\n            }\r\n\r\n            $(\"#assetsingroup thead tr:first-child th\"" +
                    ").each(function() {\r\n                $(\'#assetsingroupfixedhead tr:first-child th:nt" +
                    "h-child(\' + ($(this).index() + 1) + \')\').css(\'width\', parseInt($(this).width()) +" +
                    " \'px\');\r\n            });\r\n        }\r\n\r\n\r\n        function adjustheader() {\r\n  " +
                    "          $(\"#assetsingroupfixedhead thead tr:first th\").each(function (key, obj) {" +
                    "\r\n                var w = $(\"#assetsingroup tbody tr:first td:nth-child(\" + (key + 1" +
                    ") + \")\").width();\r\n                $(this).css(\"width\", w + \"px\");\r\n            " +
                    "});\r\n        }\r\n\r\n        function getassetsingroup() {\r\n            var gid =" +
                    " $(\"#assetgrouptable tbody tr.selectedrow td[axis=\'groupID\']\").text();\r\n           " +
                    " if (gid == \"\") $(\".assetsingroupwrapperhide\").hide();\r\n            else $(\".asse" +
                    "tsingroupwrapperhide\").show();\r\n\r\n            var title = $(\"#assetgrouptable tbod" +
                    "y tr.selectedrow td.assetgr\").text();\r\n            if (title == \"Press \'Enter\' to" +
                    " save\") title = $(\"#assetgrouptable tbody tr.selectedrow td.assetgr form input\").v" +
                    "al();\r\n\r\n            $(\"span#groupname\").text(title);\r\n            \r\n           " +
                    " $(\"input#selectAllInGroup\").prop(\"checked\", false);\r\n            \r\n            if(" +
                    "gid != \"\"){\r\n                var top = parseInt($(\"#pagesize\").val());\r\n\r\n        " +
                    "        //assetsingroup\r\n                var url = \"");
            
            #line 611 "..\..\configuration\Assetgroups\Default.aspx"
                      // Prefix for the assets-in-group JSON endpoint. getassetsingroup is reached
                      // only when a static group is selected, because it returns early in effect
                      // when gid is empty.
                      __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Builds the query string in this order: top (page size), id, one s<n> per filter
            // control in header order, orderby, then page. The eight filters give s0 to s7, with
            // the AssetType select as s2. Orderby is the column index of the sorting_asc header.
            // If none exists, index() returns -1, so the sorting_desc index is used and dir=desc
            // is added. For example, a descending sort on Domain sends orderby=3&dir=desc. Caching
            // is turned off so each request is sent fresh.
            __w.Write("configuration/AssetGroups/AssetGroupsJson.aspx?action=getassetsingroup&top=\" + top;" +
                    "\r\n                //add groupid ->axis=\"groupID\"\r\n\r\n                url += (\"&" +
                    "id=\" + gid);\r\n                \r\n                //add search\r\n                $(\"#" +
                    "assetsingroup thead .filtercol\").each(function (key, obj) {\r\n                    url" +
                    " += (\"&s\" + key + \"=\" + obj.value);\r\n                });\r\n                \r\n      " +
                    "          //add orderby\r\n                var orderby = $(\"#assetsingroup thead th" +
                    ".sorting_asc\").index();\r\n                if (orderby == -1) {\r\n                    o" +
                    "rderby = $(\"#assetsingroup thead th.sorting_desc\").index();\r\n                    u" +
                    "rl += \"&dir=desc\";\r\n                }\r\n                url += (\"&orderby=\" + orderb" +
                    "y);\r\n                //add page\r\n                var p = $(\"#assetsingrouptitle #c" +
                    "urpage\").text();\r\n                url += (\"&page=\" + p);\r\n\r\n                //getjso" +
                    "n\r\n                $.ajaxSetup(({ cache: false }));\r\n                $.getJSON(url," +
                    " function (data) {\r\n                    var buffer = \"\";\r\n                    $.ea" +
                    "ch(data.AddedRows, function (key, row) {\r\n                        row = $.map(row, function (v) { return [$(\'<div />\').text(v == null ? \'\' : String(v)).html().replace(/\"/g, \'&quot;\').replace(/\'/g, \'&#39;\')]; });\r\n                        buffer += \"<tr id" +
                    "=\'\" + row[0] + \"\'><td><input type=\'checkbox\' class=\'chkrem\' ><\\/td><td><img src=\'" +
                    "");
            
            #line 634 "..\..\configuration\Assetgroups\Default.aspx"
                                                                                                                                                                                                                                                                                                                 // Prefix for each row's icon image. row[1] is used
                                                                                                                                                                                                                                                                                                                 // as a file name under images/.
                                                                                                                                                                                                                                                                                                                 __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Every value has already been HTML-escaped, with quotes turned into entities, so
            // row[0] can sit in the id attribute. Cells row[2]..row[9] fill the eight data columns
            // after the checkbox and icon. data.Emsg is parsed as the total count. For example,
            // page 2 with top 100 and 150 assets gives "101-150/150" and 2 pages, and top equals
            // the total so Next is disabled. Checking a row's checkbox highlights it, and clicking
            // the icon cell toggles the checkbox. swapDynamicGroup ignores the dummy row and trims
            // the id, because the id cell contains whitespace.
            __w.Write("images/\" + row[1] + \"\' width=\'16\' height=\'16\' alt=\'\' /><\\/td><td>\" + row[2] + " +
                    "\"<\\/td><td>\" + row[3] + \"<\\/td><td>\" + row[4] + \"<\\/td><td>\" + row[5] + \"<\\/td>" +
                    "<td>\" + row[6] + \"<\\/td><td>\" + row[7] + \"<\\/td><td>\" + row[8] + \"<\\/td><td>\" + r" +
                    "ow[9] + \"<\\/td><\\/tr>\";\r\n                    });\r\n                    $(\"#assetsin" +
                    "group tbody tr\").remove();\r\n                    $(\"#assetsingroup tbody\").append(" +
                    "buffer);\r\n\r\n\r\n                    //calc totals\r\n                    var nrassets =" +
                    " parseInt(data.Emsg);\r\n                    var pInt = ((parseInt(p) - 1) * top) + 1" +
                    ";\r\n                    top *= parseInt(p);\r\n                    if (nrassets < top)" +
                    " top = nrassets;\r\n                    $(\"#assetsingroup_total\").text(pInt + \"-\" + " +
                    "top + \"/\" + nrassets);\r\n\r\n                    $(\'#curpagenottotal\').text(Math.cei" +
                    "l(nrassets / parseInt($(\'#pagesize\').val())));\r\n\r\n                    //disable n" +
                    "ext page\r\n                    if (top == nrassets) $(\"#nextp\").addClass(\"disabled\");" +
                    "\r\n                    else $(\"#nextp\").removeClass(\"disabled\");\r\n\r\n                 " +
                    "   //adjust fixed header colwidths\r\n                    adjustheader();\r\n\r\n\r\n" +
                    "                });\r\n            }\r\n        }\r\n\r\n        $(document).on(\'change" +
                    ", click\', \'.chkrem\', function () {\r\n            if ($(this).prop(\'checked\')) $(t" +
                    "his).parent().parent().addClass(\'selectedrow\');\r\n            else $(this).parent" +
                    "().parent().removeClass(\'selectedrow\');\r\n        });\r\n\r\n        $(document).on(\'c" +
                    "lick\', \'#assetsingroup tbody tr td:nth-child(2)\', function () {\r\n            $(thi" +
                    "s).parent().find(\'input\').trigger(\'click\');\r\n        });\r\n\r\n        //Load dyna" +
                    "mic group filters\r\n        $(document).on(\"click\", \"#dynAssetGroupTbl tbody td:no" +
                    "t(:last-child)\", function () {\r\n            swapDynamicGroup($(this).parent());\r\n  " +
                    "      });\r\n        \r\n        function swapDynamicGroup(row) {\r\n            if (!$(" +
                    "row).hasClass(\"dummy\")) {\r\n                id = $.trim(row.find(\"td[axis=\'groupID" +
                    "\']\").text());\r\n                $(\"#filterBox\").load(\"");
            
            #line 676 "..\..\configuration\Assetgroups\Default.aspx"
                                  // Prefix for the dynamic-group filter page loaded into
                                  // #filterBox.
                                  __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Selection clears every .selectedrow on the page, not just in this table, before
            // marking the new row. Clicking the dummy row empties #packageDetails instead. Prev
            // and Next change window.locationspage: Prev stops at 0, Next has no upper bound here.
            // Both reload after 100 ms, and typing in a filter resets to page 0 and reloads after
            // 500 ms. All three share one timer, so only the last pending reload runs.
            // loadIPLocations remembers the focused element before the content is replaced.
            __w.Write("configuration/AssetGroups/AssetGroupsActions.aspx?action=loadFilters&assetGroupID" +
                    "=\" + id);\r\n                $(\".selectedrow\").removeClass(\"selectedrow\");\r\n   " +
                    "             row.addClass(\"selectedrow\");\r\n            } else {\r\n                $" +
                    "(\"#packageDetails\").empty();\r\n            }\r\n        }\r\n\r\n        $(document).on" +
                    "(\'click\', \'.prevtargetpage\', function(e) {\r\n            e.preventDefault();\r\n    " +
                    "        window.locationspage--;\r\n            if(window.locationspage < 0) window.l" +
                    "ocationspage = 0;\r\n            clearTimeout(window.iplocatonsfilter);\r\n            w" +
                    "indow.iplocatonsfilter = setTimeout(function() {\r\n                loadIPLocations()" +
                    ";\r\n            }, 100);\r\n        });\r\n    \r\n        $(document).on(\'click\', \'.ne" +
                    "xttargettpage\', function(e) {\r\n            e.preventDefault();\r\n            window.lo" +
                    "cationspage++;\r\n            clearTimeout(window.iplocatonsfilter);\r\n            w" +
                    "indow.iplocatonsfilter = setTimeout(function() {\r\n                loadIPLocations()" +
                    ";\r\n            }, 100);\r\n        });\r\n\r\n        $(document).on(\'keyup\', \'#iprang" +
                    "elocations input\', function() {\r\n            window.locationspage = 0;\r\n           " +
                    " clearTimeout(window.iplocatonsfilter);\r\n            window.iplocatonsfilter = setTi" +
                    "meout(function() {\r\n                loadIPLocations();\r\n            }, 500);\r\n    " +
                    "    });\r\n\r\n        function loadIPLocations() {\r\n            var activefilter = $(d" +
                    "ocument.activeElement);\r\n            ShowLoading();\r\n            $(\'#iprangeloca" +
                    "tions_wrapper\').load(\'");
            
            #line 710 "..\..\configuration\Assetgroups\Default.aspx"
                               // Prefix for the IP location list endpoint. Page, five filter
                               // values, order and sort are sent as the load data.
                               __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // After loading, the pager shows only when the count is over 100. For example, page 1
            // of 250 shows "101 - 200 / 250" with Next visible; page 2 shows "201 - 250 / 250",
            // and Next is hidden because 250 <= 300. Prev is visible only above page 0. Focus
            // returns to the element with the saved id. The caret goes to twice the text length,
            // which setSelectionRange clamps to the end. Errors during this are swallowed.
            __w.Write("configuration/Assetgroups/AssetgroupsActions.aspx?action=loadiplocations\', { page" +
                    ": window.locationspage, name: $(\'#iplocfilter1\').val(), start: $(\'#iplocfilter2\')." +
                    "val(), end: $(\'#iplocfilter3\').val(), share: $(\'#iplocfilter4\').val(), sharename:" +
                    " $(\'#iplocfilter5\').val(), order: window.iplocationsorder, sort: window.iplocationss" +
                    "ort }, function() {\r\n                if($(\'#iplocationscount\').val() > 100) {\r\n  " +
                    "                  $(\'.iplocationpager\').show();\r\n                    $(\'.targetss" +
                    "hown\').html((100 * window.locationspage + 1) + \' - \' + ($(\'#iplocationscount\').va" +
                    "l() < (100 * (window.locationspage + 1)) ? $(\'#iplocationscount\').val() : (100 * (w" +
                    "indow.locationspage + 1))) + \' / \' + $(\'#iplocationscount\').val());\r\n             " +
                    "   } else {\r\n                    $(\'.iplocationpager\').hide();\r\n                }" +
                    "\r\n                if(window.locationspage > 0) $(\'.prevtargetpage\').css(\'visibilit" +
                    "y\', \'visible\');\r\n                else $(\'.prevtargetpage\').css(\'visibility\', \'hidd" +
                    "en\');\r\n                if($(\'#iplocationscount\').val() <= (100 * (window.location" +
                    "spage + 1))) $(\'.nexttargettpage\').css(\'visibility\', \'hidden\');\r\n               " +
                    " else $(\'.nexttargettpage\').css(\'visibility\', \'visible\');\r\n\r\n                $(" +
                    "\'#\' + activefilter.attr(\'id\')).focus();\r\n                if ($(\'#\' + activefilte" +
                    "r.attr(\'id\')).get(0) != undefined) {\r\n                    try{\r\n                    " +
                    "    if ($(\'#\' + activefilter.attr(\'id\')).get(0).setSelectionRange) {\r\n            " +
                    "                var len = $(\'#\' + activefilter.attr(\'id\')).val().length * 2;\r\n    " +
                    "                        $(\'#\' + activefilter.attr(\'id\')).get(0).setSelectionRange" +
                    "(len, len);\r\n                        } else {\r\n                            $(\'#\' +" +
                    " activefilter.attr(\'id\')).val($(\'#\' + activefilter.attr(\'id\')).val());\r\n         " +
                    "               }\r\n                    }catch(eee) {}\r\n                }\r\n" +
                    "\r\n                HideLoading();\r\n            });\r\n        }\r\n\r\n        " +
                    "function ShowLoading() {\r\n            $(\"#loadingDialog\").show();\r\n            $(\"" +
                    "#loadingDialog2\").show();\r\n        }\r\n        function HideLoading() {\r\n         " +
                    "   $(\"#loadingDialog\").hide();\r\n            $(\"#loadingDialog2\").hide();\r\n        }" +
                    "\r\n\r\n        $(document).on(\'click\', \'.deliplocation\', function(e) {\r\n            v" +
                    "ar element = $(this);\r\n            e.preventDefault();\r\n            CustomConfirmd" +
                    "ialog(\'Are you sure you want to remove this row?\', function (datax) {\r\n            " +
                    "    if (datax) {\r\n                    $.post(\'");
            
            #line 750 "..\..\configuration\Assetgroups\Default.aspx"
                                         // Prefix for the delete endpoint. The row is identified
                                         // by the HTML of its Realstart and Realend cells, not by
                                         // an id.
                                         __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The delete reply is parsed as JSON: Error shows Emsg in an alert, otherwise the list
            // reloads. Clicking the same sorter column again flips ASC and DESC, and a new column
            // starts at ASC, with the order key "s" plus the column index. A sorter click reloads
            // at once and cancels any pending debounced reload. The add-range dialog shows a save
            // error in the button pane and returns false to keep the dialog open; success reloads
            // the list.
            __w.Write("configuration/Assetgroups/AssetgroupsActions.aspx?action=deliplocation\', {Realstart" +
                    ": element.parent().parent().find(\'td[axis=\"Realstart\"]\').html(), Realend: elemen" +
                    "t.parent().parent().find(\'td[axis=\"Realend\"]\').html() }, function(data) {\r\n       " +
                    "                 data = JSON.parse(data);\r\n                        if(data.Error)" +
                    " {\r\n                            CustomAlert(data.Emsg, \'Error\', \'error\');\r\n        " +
                    "                }\r\n                        else loadIPLocations();\r\n               " +
                    "     });\r\n                }\r\n                else return false;\r\n            });" +
                    "\r\n        });\r\n\r\n        $(document).on(\'click\', \'.iplocsorter\', function() {\r\n    " +
                    "        if(window.iplocationsorder === \'s\' + $(this).index()) window.iplocationsso" +
                    "rt = window.iplocationssort === \"ASC\" ? \"DESC\" : \"ASC\";\r\n            else window.i" +
                    "plocationssort = \"ASC\";\r\n            window.iplocationsorder = \'s\' + $(this).index" +
                    "();\r\n            clearTimeout(window.iplocatonsfilter);\r\n            loadIPLocations" +
                    "();\r\n        });\r\n\r\n        $(document).on(\'click\', \'#addiprange\', function (e) {\r"+
                    "\n            e.preventDefault();\r\n                StandardDialog($(this).attr(\'href" +
                    "\'), \'Add IP range location\', function (data) {\r\n                var r = $.parseJS" +
                    "ON(data);\r\n                if (r.Error) {\r\n                    $(\".ui-dialog-button" +
                    "pane .verror\").remove();\r\n                    $(\".ui-dialog-buttonpane\").prepend(" +
                    "\"<div style=\'float: left;\' class=\'verror\' data-cy=\'errormessage\'>  <span class=\'r" +
                    "red\'>Error while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n               " +
                    "     return false;\r\n                }\r\n                else loadIPLocations();\r\n  " +
                    "          });\r\n        });\r\n    </script>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // The MainContent container renders through __RenderContent2 instead of its child
            // controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }

        /// <summary>
        /// Writes the main region in three sections: IP range locations, static asset groups and
        /// dynamic asset groups. Server-side loops over ViewModel tables write rows, and two
        /// Server.Execute calls write other pages' output into the response at their place.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 956 "..\..\configuration\Assetgroups\Default.aspx"
   

            #line default
            #line hidden
            // Two hidden elements, a full-screen overlay and a "Processing" box above it, that
            // ShowLoading and HideLoading toggle together while the IP list reloads.
            __w.Write("\r\n    <div id=\'loadingDialog\' class=\'ui-widget-overlay\' style=\'position:fixed;te" +
                    "xt-align: center; width: 100%; height: 100%; z-index: 1001; display: none;\'></div>" +
                    "\r\n    <div id=\'loadingDialog2\' style=\'padding: 5px;border: 1px solid black; backg" +
                    "round-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z" +
                    "-index: 1009; display: none;\'><img class=\"loadingGif\" style=\'float:left;margin-rig" +
                    "ht:5px;\' src=\'");
            
            #line 958 "..\..\configuration\Assetgroups\Default.aspx"
                                                                                                             __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/loading.gif\' width=\"24\" height=\"24\"/><div style=\'float:left;\'>Processing " +
                    "...</div></div>\r\n\r\n    \r\n    ");
            
            #line 961 "..\..\configuration\Assetgroups\Default.aspx"
// Section bar for IP ranges, written as the string form of a custom control object rather than
// added to the control tree.
__w.Write(new LS.CustomControls.LsConfigBarControl() { Title = "IP Address Range locations", OnlineHelp = "https://community.miletra.com/t5/managing-assets/grouping-assets/ta-p/64337", Top = true });
            
            #line default
            #line hidden
            __w.Write("\r\n        ");
            
            #line 962 "..\..\configuration\Assetgroups\Default.aspx"
// Server.Execute runs the InfoBlock page within this request, so its output appears here, between
// the bar and the buttons. type is the literal 0, and static comes from the IpLocations static
// info block id.
Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + 0 + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.IpLocations.InfoBlockId);
            
            #line default
            #line hidden
            
            #line 963 "..\..\configuration\Assetgroups\Default.aspx"
// Add-range button. Its id matches the #addiprange click handler, which opens its Link in a
// dialog. Under the migration flag it is disabled, loses its Rel value and gets pointer-events:
// none.
__w.Write(new LS.CustomControls.LsButtonControl() { ID = "addiprange", Text = "Add IP range location", Link = LS.General.PathPrefix() + "configuration/Assetgroups/AssetgroupsActions.aspx?action=frmaddiprangelocation", Title = "Add IP range location", Class = "AddForm", Rel = ViewModel.MigrateToNetworkDiscovery ? "" : "iprangelocations", Icon = new LS.CustomControls.LsIconControl() { Image = "plus.png", Size = 10, CustomStyle = "padding-top: 2px;"}, IsDisabled = ViewModel.MigrateToNetworkDiscovery, CustomStyle = ViewModel.MigrateToNetworkDiscovery ? "pointer-events: none;" : "" });
            
            #line default
            #line hidden
            __w.Write("\r\n        &nbsp;\r\n        ");
            
            #line 964 "..\..\configuration\Assetgroups\Default.aspx"
// AD import button. Its id matches #ImportADBtn, whose handler cancels navigation and loads the AD
// screen instead of following Link. The migration flag appends pointer-events: none to the margin
// style.
__w.Write(new LS.CustomControls.LsButtonControl() { ID = "ImportADBtn", Text = "Import from AD", Link = LS.General.PathPrefix() + "configuration/Assetgroups/AssetgroupsActions.aspx?action=frmaddiprangelocation", Title = "Import From AD", CustomStyle = "margin-left: 5px;" + (ViewModel.MigrateToNetworkDiscovery ? "pointer-events: none;" : ""), Icon = new LS.CustomControls.LsIconControl() { Image = "import.png", Size = 13 }, IsDisabled = ViewModel.MigrateToNetworkDiscovery });
            
            #line default
            #line hidden
            __w.Write("\r\n        &nbsp;\r\n        ");
            
            #line 965 "..\..\configuration\Assetgroups\Default.aspx"
// Generic import button with no Link. No handler for #importBtn exists in this page's script, and
// it follows the same migration-flag disabling.
__w.Write(new LS.CustomControls.LsButtonControl() { ID = "importBtn", Text = "Import", Title = "Import", CustomStyle = ViewModel.MigrateToNetworkDiscovery ? "pointer-events: none;" : "", Icon = new LS.CustomControls.LsIconControl() { Image = "import.png", Size = 13 }, IsDisabled = ViewModel.MigrateToNetworkDiscovery });
            
            #line default
            #line hidden
            __w.Write("\r\n        &nbsp;&nbsp;\r\n        <a href=\"");
            
            #line 966 "..\..\configuration\Assetgroups\Default.aspx"
            // Prefix for the downloadable Excel import template link.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("templates/IP Location Import.xlsx\" target=\"_blank\"><img alt=\"\" src=\"");
            
            #line 966 "..\..\configuration\Assetgroups\Default.aspx"
                                                                                // Prefix for the Excel icon next to the template
                                                                                // link.
                                                                                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Top IP pager, hidden until the script finds more than 100 locations. Prev starts
            // invisible because the page starts at 0.
            __w.Write("images/page_excel.png\" align=\"absmiddle\"/>&nbsp;Download import template</a>  " +
                    "          \r\n        <br />\r\n        <br />\r\n        <div style=\"float: left; m" +
                    "argin-top: 5px; display: none;\" class=\"iplocationpager\">\r\n            <a class=\"pr" +
                    "evtargetpage notshown prevbtn\" href=\"#\" style=\"float: left; font-weight: bold; mar" +
                    "gin-right: 7px; margin-top: 7px; visibility: hidden;\">\r\n                <img width=\"" +
                    "12\" height=\"12\" align=\"middle\" src=\"");
            
            #line 968 "..\..\configuration\Assetgroups\Default.aspx"
                                                    // Prefix for the Previous arrow icon in the top
                                                    // pager.
                                                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>\r\n  " +
                    "                  Previous\r\n            </a>\r\n            <p class=\"targetsshown" +
                    "\" style=\"font-weight: bold; float: left;\"></p>\r\n            <a class=\"nexttargettpag" +
                    "e nextbtn notshown\" style=\"float: left; font-weight: bold; margin-left: 7px; margin-" +
                    "top: 7px;\" href=\"#\">\r\n                Next\r\n                <img width=\"12\" height" +
                    "=\"12\" align=\"middle\" src=\"");
            
            #line 973 "..\..\configuration\Assetgroups\Default.aspx"
                                         // Prefix for the Next arrow icon in the top pager.
                                         __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("css/images/forward_enabled.png\" style=\"margin-right: -1px; margin-left: 5px;\"/>\r\n" +
                    "            </a>\r\n            <br class=\"clear\"/>\r\n            <br class=\"clear" +
                    "\"/>\r\n        </div>\r\n        <div id=\"iprangelocations_wrapper\">\r\n            ");
            
            #line 977 "..\..\configuration\Assetgroups\Default.aspx"
// Writes the first page of IP locations on the server into the wrapper that loadIPLocations later
// replaces. order=s1 matches the script's starting window.iplocationsorder, so the first reload
// keeps the same order.
Server.Execute(LS.General.PathPrefix() + "configuration/Assetgroups/AssetgroupsActions.aspx?action=loadiplocations&order=s1");
            
            #line default
            #line hidden
            // Bottom pager. It shares its classes with the top one, so every show, hide and label
            // update in the script affects both.
            __w.Write("\r\n        </div>\r\n        <br class=\"clear\"/>\r\n      <div style=\"float: lef" +
                    "t; margin-top: 5px; display: none;\" class=\"iplocationpager\">\r\n        <a class=\"p" +
                    "revtargetpage notshown prevbtn\" href=\"#\" style=\"float: left; font-weight: bold; mar" +
                    "gin-right: 7px; margin-top: 7px; visibility: hidden;\">\r\n            <img width=\"12" +
                    "\" height=\"12\" align=\"middle\" src=\"");
            
            #line 980 "..\..\configuration\Assetgroups\Default.aspx"
                                                // Prefix for the bottom pager's Previous icon.
                                                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("css/images/back_enabled.png\" style=\"margin-left: -1px; margin-right: 5px;\"/>\r\n   " +
                    "             Previous\r\n        </a>\r\n        <p class=\"targetsshown\" style=\"" +
                    "font-weight: bold; float: left;\"></p>\r\n        <a class=\"nexttargettpage nextbtn n" +
                    "otshown\" style=\"float: left; font-weight: bold; margin-left: 7px; margin-top: 7px;\" " +
                    "href=\"#\">\r\n            Next\r\n            <img width=\"12\" height=\"12\" align=\"midd" +
                    "le\" src=\"");
            
            #line 985 "..\..\configuration\Assetgroups\Default.aspx"
                                     // Prefix for the bottom pager's Next icon.
                                     __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("css/images/forward_enabled.png\" style=\"margin-right: -1px; margin-left: 5px;\"/>\r\n" +
                    "        </a>\r\n      </div>\r\n    <br class=\"clear\" />\r\n    \r\n    ");
            
            #line 988 "..\..\configuration\Assetgroups\Default.aspx"
// Section bar for static groups.
__w.Write(new LS.CustomControls.LsConfigBarControl() { Title = "Static Asset Groups", OnlineHelp = "https://community.miletra.com/t5/managing-assets/grouping-assets/ta-p/64337" });
            
            #line default
            #line hidden
            __w.Write("\r\n    <div class=\"content\">\r\n        ");
            
            #line 989 "..\..\configuration\Assetgroups\Default.aspx"
// Writes the AssetGroups static info block at this point, the same way as the IP locations one.
Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + 0 + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.AssetGroups.InfoBlockId);
            
            #line default
            #line hidden
            __w.Write("\r\n        <br class=\"clear\" />\r\n        <table width=\"100%\">\r\n            <tr>" +
                    "\r\n                <td style=\"width: 150px; height: 20px;\">\r\n                    <a h" +
                    "ref=\"");
            
            #line 994 "..\..\configuration\Assetgroups\Default.aspx"
                     // Prefix for the add-static-group form. The AddForm class and rel naming
                     // assetgrouptable tie the link to that table's id.
                     __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Add Assets and Remove sit in the assetsingroupwrapperhide cell, so the script shows
            // or hides them together with the grid panel. The static table has five columns: icon,
            // name, a dummy count, a dummy id cell with axis groupID (read by the script) and an
            // action cell.
            __w.Write("configuration/Assetgroups/AssetgroupsActions.aspx?action=frmAddGroup\" class=\"btn A" +
                    "ddForm\" title=\"Add Assetgroup\"\r\n                        rel=\"assetgrouptable\" da" +
                    "ta-cy=\"assetgroups-addstaticgroup\">\r\n                        <img src=\"../../image" +
                    "s/plus.png\" width=\"10\" height=\"10\" style=\"padding-top: 2px\" />&nbsp;Add Static Gr" +
                    "oup</a><br />\r\n                </td>\r\n                <td style=\"height: 20px;\" c" +
                    "lass=\"assetsingroupwrapperhide\">\r\n                    <a href=\"#\" class=\"btn\" id" +
                    "=\"AddAssets\" title=\"Add Assetgroup\">\r\n                        <img src=\"../../ima" +
                    "ges/plus.png\" width=\"10\" height=\"10\" style=\"padding-top: 2px\" />&nbsp;Add Assets</" +
                    "a> <a href=\"#\" class=\"btn\" id=\"removeassets\">\r\n                            <img sr" +
                    "c=\"../../images/delete.png\" width=\"10\" height=\"10\" style=\"padding-top: 2px\" />&n" +
                    "bsp;Remove selected assets </a>\r\n                </td>\r\n            </tr>\r\n     " +
                    "       <tr>\r\n                <td style=\"vertical-align: top;width: 100px;\">\r\n      " +
                    "              <table class=\"configtable configtableGO selectable\" id=\"assetgrouptab" +
                    "le\" style=\"min-width: 150px\" data-cy=\"assetgroups-assetgroups\">\r\n                " +
                    "        <thead>\r\n                            <tr>\r\n                               " +
                    " <th>&nbsp;\r\n                                    \r\n                                " +
                    "</th>\r\n                                <th style=\"min-width: 100px\">\r\n             " +
                    "                       Group name\r\n                                </th>\r\n       " +
                    "                         <th class=\"dummy\">\r\n                                    #" +
                    "assets\r\n                                </th>\r\n                                <th " +
                    "width=\"16\">\r\n                                </th>\r\n                               " +
                    " <th class=\"dummy\" width=\"16\">\r\n                                </th>\r\n            " +
                    "                </tr>\r\n                        </thead>\r\n                        <" +
                    "tbody>\r\n                            ");
            
            #line 1030 "..\..\configuration\Assetgroups\Default.aspx"
                             // Rows from AssetStandardGroups come first and are rendered
                             // read-only. Their tr has class disabled, which makes the row click
                             // handler return early and keeps them out of the initial selection.
                             foreach (System.Data.DataRow row in ViewModel.AssetStandardGroups.Rows) {
            
            #line default
            #line hidden
            __w.Write("\r\n                            <tr class=\"disabled\">\r\n                      " +
                    "          <td class=\"lock\">\r\n                                    <img src=\"");
            
            #line 1033 "..\..\configuration\Assetgroups\Default.aspx"
                                                // Prefix for the tag icon on read-only rows.
                                                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tag_green.png\" width=\"16\" height=\"16\" />\r\n                             " +
                    "   </td>\r\n                                <td class=\"lock assetgr\">");
            
            #line 1035 "..\..\configuration\Assetgroups\Default.aspx"
                                                    // Name, count and id are HTML-encoded as they are
                                                    // written. The id cell is the groupID that the
                                                    // script sends as id.
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroup"]));
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                                <td class=\"dummy\">");
            
            #line 1036 "..\..\configuration\Assetgroups\Default.aspx"
                                             __w.Write(System.Web.HttpUtility.HtmlEncode(row["NumberOfAssets"]));
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                                <td class=\"dummy\" axis=\"groupID\">");
            
            #line 1037 "..\..\configuration\Assetgroups\Default.aspx"
                                                           __w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupID"]));
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                                <td class=\"lock\" width=\"16\">\r\n           " +
                    "                     </td>\r\n                            </tr>\r\n                  " +
                    "          ");
            
            #line 1040 "..\..\configuration\Assetgroups\Default.aspx"
                             }
            
            #line default
            #line hidden
            
            #line 1041 "..\..\configuration\Assetgroups\Default.aspx"
                             // Editable groups from ViewModel.AssetGroups follow the read-only
                             // ones. The first of these is the row the script selects on load,
                             // because it skips disabled and dummy rows.
                             foreach (System.Data.DataRow row in ViewModel.AssetGroups.Rows) {
            
            #line default
            #line hidden
            __w.Write("\r\n                            <tr>\r\n                                <td>\r\n             " +
                    "                       <img src=\"");
            
            #line 1044 "..\..\configuration\Assetgroups\Default.aspx"
                                                // Prefix for the tag icon on editable rows.
                                                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tag_green.png\" width=\"16\" height=\"16\"\r\n                                  " +
                    "      class=\"assetgrimg\" />\r\n                                </td>\r\n             " +
                    "                   <td class=\"assetgr\">");
            
            #line 1046 "..\..\configuration\Assetgroups\Default.aspx"
                                            // The assetgr cell holds the name. getassetsingroup
                                            // reads it as the panel title, or reads the form input
                                            // when the cell shows the inline edit prompt.
                                            __w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroup"]));
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                                <td class=\"dummy\">");
            
            #line 1047 "..\..\configuration\Assetgroups\Default.aspx"
                                             __w.Write(System.Web.HttpUtility.HtmlEncode(row["NumberOfAssets"]));
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                                <td class=\"dummy\" axis=\"groupID\">");
            
            #line 1048 "..\..\configuration\Assetgroups\Default.aspx"
                                                           __w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupID"]));
            
            #line default
            #line hidden
            // Delete link with rel delassetgroup in the last cell. The row click handler ignores
            // the last cell, so clicking delete does not also select the row.
            __w.Write("</td>\r\n                                <td width=\"16\">\r\n                          " +
                    "          <a class=\"table-action-deletelink\" rel=\"delassetgroup\" href=\"#\">\r\n     " +
                    "                                   <img src=\"");
            
            #line 1050 "..\..\configuration\Assetgroups\Default.aspx"
                                                    // Prefix for the delete icon.
                                                    __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/delete16.png\"></a>\r\n                                </td>\r\n             " +
                    "               </tr>\r\n                            ");
            
            #line 1052 "..\..\configuration\Assetgroups\Default.aspx"
                             }
            
            #line default
            #line hidden
            // Empty dummy row at the end of the tbody. The selection code excludes it through
            // :not(.dummy), so an empty list leaves no row selected and hides the panel.
            __w.Write("\r\n                            <tr class=\"dummy\">\r\n                              " +
                    "  <td>\r\n                                    <img src=\"");
            
            #line 1054 "..\..\configuration\Assetgroups\Default.aspx"
                                // Prefix for the dummy row's tag icon.
                                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tag_green.png\" width=\"16\" height=\"16\"\r\n                                 " +
                    "       class=\"assetgrimg\" />\r\n                                </td>\r\n          " +
                    "                      <td class=\"assetgr\">\r\n                                </td" +
                    ">\r\n                                <td class=\"dummy\">\r\n                             " +
                    "   </td>\r\n                                <td class=\"dummy\" axis=\"groupID\">\r\n  " +
                    "                              </td>\r\n                                <td width=\"16" +
                    "\">\r\n                                    <a class=\"table-action-deletelink\" rel=\"" +
                    "delassetgroup\" href=\"#\">\r\n                                        <img src=\"");
            
            #line 1064 "..\..\configuration\Assetgroups\Default.aspx"
                                                // Prefix for the dummy row's delete icon.
                                                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The assets panel: a title naming the group, a placeholder total that the first load
            // overwrites, and page sizes 100 to 5000. Changing the size resets to page 1 and
            // refetches with top set to the new size.
            __w.Write("images/delete16.png\"></a>\r\n                                </td>\r\n           " +
                    "                 </tr>\r\n                        </tbody>\r\n                    </ta" +
                    "ble>\r\n                </td>\r\n                <td style=\"vertical-align: top\">" +
                    "\r\n                    <div id=\"assetsingroupwrapper\" class=\"assetsingroupwrapperh" +
                    "ide\" style=\"float: left;\">\r\n                        <div id=\"assetsingrouptitle\"" +
                    " style=\"width: 100%; height: 22px; padding-top: 7px;\r\n                            " +
                    "float: left;\">\r\n                            <div style=\"float: left; padding-left" +
                    ": 5px; font-weight: bold;\">\r\n                                <span>Assets in \'" +
                    "</span><span id=\"groupname\">\"GROUP_NAME\"</span><span>\' (</span><span\r\n            " +
                    "                        id=\"assetsingroup_total\">(1-100/494)</span><span>)</span>" +
                    "\r\n                            </div>\r\n                            <div>\r\n        " +
                    "                        <span>Display: </span>\r\n                                <" +
                    "select id=\"pagesize\">\r\n                                    <option value=\"10" +
                    "0\">100</option>\r\n                                    <option value=\"500\">5" +
                    "00</option>\r\n                                    <option value=\"1000\">1000</o" +
                    "ption>\r\n                                    <option value=\"5000\">5000</option" +
                    ">\r\n                                </select>\r\n                            </div>\r\n" +
                    "                            <div style=\"float: left; margin-left: 50px;\">\r\n        " +
                    "                        <a class=\"disabled prevbtn\" id=\"prevp\" href=\"#\" style=\"\">" +
                    "\r\n                                    <img width=\"12\" height=\"12\" align=\"middle\"" +
                    " style=\"margin-left: -1px; margin-right: 5px;\"\r\n                                  " +
                    "      src=\"");
            
            #line 1087 "..\..\configuration\Assetgroups\Default.aspx"
                          // Prefix for the Previous icon. prevp starts with class disabled because
                          // the page starts at 1.
                          __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // curpage and curpagenottotal hold the current and last page numbers that the paging
            // handlers and getassetsingroup read and write. Their text must stay plain integers
            // for parseInt.
            __w.Write("css/images/back_enabled.png\">&nbsp;Previous</a>\r\n                               " +
                    " <span>- </span><span style=\"margin-left: 5px;\" id=\"curpage\">1</span> <span>/</span>" +
                    "\r\n                                <span style=\"margin-right: 5px;\" id=\"curpagenotto" +
                    "tal\">1</span> <span>- </span><a\r\n                                    id=\"nextp\" hr" +
                    "ef=\"#\" class=\"nextbtn\">Next&nbsp;<img width=\"12\" height=\"12\" align=\"middle\"\r\n  " +
                    "                                      style=\"margin-right: -1px; margin-left: 5px;\"" +
                    " src=\"");
            
            #line 1090 "..\..\configuration\Assetgroups\Default.aspx"
                                                                                          // Prefix for the Next icon.
                                                                                          __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Grid header: two rows of ten columns. Asset starts with sorting_asc, so the first
            // request sends orderby=2. The first two columns are excluded from sort clicks. The
            // second row holds the check-all box and the filter controls whose order defines s0 to
            // s7. The tbody starts empty and is filled only by getassetsingroup.
            __w.Write("css/images/forward_enabled.png\"></a>\r\n                            </div>\r\n       " +
                    "                 </div>\r\n                        <div id=\"assetsingroupscroll\">" +
                    "\r\n                            <table id=\"assetsingroup\" style=\"float: left;\">\r\n " +
                    "                               <thead>\r\n                                    <tr>" +
                    "\r\n                                        <th>\r\n                                    " +
                    "    </th>\r\n                                        <th>\r\n                          " +
                    "                  </th>\r\n                                        <th class=\"sort" +
                    "ing_asc\">\r\n                                            Asset\r\n                   " +
                    "                     </th>\r\n                                        <th>\r\n            " +
                    "                                Domain\r\n                                        </" +
                    "th>\r\n                                        <th>\r\n                                 " +
                    "           AssetType\r\n                                        </th>\r\n             " +
                    "                           <th>\r\n                                            OU" +
                    "\r\n                                        </th>\r\n                                 " +
                    "       <th>\r\n                                            Ipaddress\r\n              " +
                    "                          </th>\r\n                                        <th>\r\n    " +
                    "                                        Model\r\n                                    " +
                    "    </th>\r\n                                        <th>\r\n                          " +
                    "                  Manufacturer\r\n                                        </th>\r\n " +
                    "                                       <th>\r\n                                       " +
                    "     OS\r\n                                        </th>\r\n                            " +
                    "        </tr>\r\n                                    <tr>\r\n                           " +
                    "             <th style=\"width: 20px;\">\r\n                                         " +
                    "   <input type=\"checkbox\" class=\"headerCheckbox\" id=\"selectAllInGroup\">\r\n        " +
                    "                                </th>\r\n                                        <th" +
                    " style=\"width: 20px;\">\r\n                                        </th>\r\n          " +
                    "                              <th>\r\n                                            <" +
                    "input type=\"text\" class=\"filtercol\">\r\n                                        <" +
                    "/th>\r\n                                        <th>\r\n                             " +
                    "           <input type=\"text\" class=\"filtercol\">\r\n                                " +
                    "        </th>\r\n                                        <th>\r\n                     " +
                    "                       <select class=\"filtercol\">\r\n                                 " +
                    "               <option value=\"\">All</option>\r\n                                     " +
                    "           ");
            
            #line 1125 "..\..\configuration\Assetgroups\Default.aspx"
                                             // One option per asset type, with the same encoded
                                             // text as value and label. The blank "All" option
                                             // before the loop sends an empty filter.
                                             foreach (System.Data.DataRow row in ViewModel.AssetTypes.Rows) {
            
            #line default
            #line hidden
            __w.Write("\r\n                                                <option value=\"");
            
            #line 1127 "..\..\configuration\Assetgroups\Default.aspx"
                                             __w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetTypename"]));
            
            #line default
            #line hidden
            __w.Write("\">\r\n                                                    ");
            
            #line 1128 "..\..\configuration\Assetgroups\Default.aspx"
                                               __w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetTypename"]));
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                                                ");
            
            #line 1129 "..\..\configuration\Assetgroups\Default.aspx"
                                             }
            
            #line default
            #line hidden
            // Closes the select and writes the remaining five text filters, for OU, Ipaddress,
            // Model, Manufacturer and OS, then closes the grid and section.
            __w.Write("\r\n                                            </select>\r\n                        " +
                    "                </th>\r\n                                        <th>\r\n              " +
                    "                              <input type=\"text\" class=\"filtercol\">\r\n            " +
                    "                            </th>\r\n                                        <th>\r" +
                    "\n                                            <input type=\"text\" class=\"filtercol" +
                    "\">\r\n                                        </th>\r\n                               " +
                    "         <th>\r\n                                            <input type=\"text\" cla" +
                    "ss=\"filtercol\">\r\n                                        </th>\r\n                  " +
                    "                      <th>\r\n                                            <input type=" +
                    "\"text\" class=\"filtercol\">\r\n                                        </th>\r\n    " +
                    "                                    <th>\r\n                                         " +
                    "   <input type=\"text\" class=\"filtercol\">\r\n                                        " +
                    "</th>\r\n                                    </tr>\r\n                                  " +
                    "</thead>\r\n                                <tbody>\r\n                                " +
                    "</tbody>\r\n                            </table>\r\n                        </div>\r\n  " +
                    "                  </div>\r\n                </td>\r\n            </tr>\r\n        </" +
                    "table>\r\n    </div>\r\n    <br class=\"clear\" />\r\n    \r\n    ");
            
            #line 1160 "..\..\configuration\Assetgroups\Default.aspx"
// Section bar for dynamic groups.
__w.Write(new LS.CustomControls.LsConfigBarControl() { Title = "Dynamic Asset Groups", OnlineHelp = "https://community.miletra.com/t5/managing-assets/grouping-assets/ta-p/64337" });
            
            #line default
            #line hidden
            __w.Write("\r\n    <div class=\"content\">\r\n                <div class=\"leftBlock\">\r\n    " +
                    "                <a href=\"");
            
            #line 1162 "..\..\configuration\Assetgroups\Default.aspx"
                     // Prefix for the add-dynamic-group form. Its rel names dynAssetGroupTbl.
                     __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("configuration/Assetgroups/AssetgroupsActions.aspx?action=addDynamicGroup\" class=\"b" +
                    "tn AddForm\" title=\"Add Dynamic Assetgroup\"\r\n                        rel=\"dynAssetGro" +
                    "upTbl\" data-cy=\"assetgroups-adddynamicgroup\">\r\n                        <img src=\"" +
                    "");
            
            #line 1164 "..\..\configuration\Assetgroups\Default.aspx"
                          // Prefix for the plus icon on the add-dynamic link.
                          __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Dynamic table header: five columns, matching the renderer that targets index 3 for
            // the View Assets link.
            __w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top: 2px\" />&nbsp;Add Dy" +
                    "namic Group</a>\r\n                    <table class=\"configtable selectable verySmall" +
                    "RightMargin verySmallTopMargin\" id=\"dynAssetGroupTbl\" data-cy=\"assetgroups-dynamica" +
                    "ssetgroups\">\r\n                        <thead>\r\n                            <tr>\r\n " +
                    "                               <th>&nbsp;\r\n                                    " +
                    "\r\n                                </th>\r\n                                <th>\r\n  " +
                    "                                  Group name\r\n                                </th" +
                    ">\r\n                                <th></th>\r\n                                <th>\r\n " +
                    "                               </th>\r\n                                <th class=\"d" +
                    "ummy\">\r\n                                </th>\r\n                            </tr>\r\n " +
                    "                       </thead>\r\n                        <tbody>\r\n               " +
                    "             ");
            
            #line 1179 "..\..\configuration\Assetgroups\Default.aspx"
                             // One row per dynamic group, in the same order the server used to
                             // pick Rows[0] for the initial filter load.
                             foreach (System.Data.DataRow row in ViewModel.AssetGroupsDynamic.Rows) {
            
            #line default
            #line hidden
            __w.Write("\r\n                            <tr>\r\n                                <td>\r\n      " +
                    "                              <img src=\"");
            
            #line 1182 "..\..\configuration\Assetgroups\Default.aspx"
                                                // Prefix for the dynamic row tag icon.
                                                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tag_green.png\" width=\"16\" height=\"16\"\r\n                                  " +
                    "      class=\"assetgrimg\" />\r\n                                </td>\r\n             " +
                    "                   <td axis=\"groupName\">");
            
            #line 1184 "..\..\configuration\Assetgroups\Default.aspx"
                                                    // The name cell, HTML-encoded. The client renderer
                                                    // reads it as full[1] for the report title.
                                                    __w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroup"]));
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                                <td class=\"dummy\" axis=\"groupID\">\r\n        " +
                    "                            ");
            
            #line 1185 "..\..\configuration\Assetgroups\Default.aspx"
                                               // The id is written with whitespace around it inside
                                               // the groupID cell, which is why swapDynamicGroup
                                               // trims the cell text before using it.
                                               __w.Write(row["AssetGroupID"]);
            
            #line default
            #line hidden
            __w.Write("\r\n                                </td>\r\n                                <td class=" +
                    "\"lock\">");
            
            #line 1187 "..\..\configuration\Assetgroups\Default.aspx"
                                     // The id is written a second time into the lock cell in
                                     // column 3, the cell that the renderer's column definition
                                     // targets.
                                     __w.Write(row["AssetGroupID"]);
            
            #line default
            #line hidden
            __w.Write("</td>\r\n                                <td>\r\n                                    <a " +
                    "class=\"table-action-deletelink\" rel=\"deldynassetgroup\" href=\"#\">\r\n                 " +
                    "                       <img src=\"");
            
            #line 1189 "..\..\configuration\Assetgroups\Default.aspx"
                                                // Prefix for the delete icon. rel deldynassetgroup
                                                // pairs with the dynamic table's delete callback.
                                                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/delete16.png\" /></a>\r\n                                </td>\r\n             " +
                    "               </tr>\r\n                            ");
            
            #line 1191 "..\..\configuration\Assetgroups\Default.aspx"
                             }
            
            #line default
            #line hidden
            // Dummy row with empty cells. It is one of the two rows the delete callback counts:
            // when only the header and this row remain, the filter panel hides.
            __w.Write("\r\n                            <tr class=\"dummy\">\r\n                              " +
                    "  <td>\r\n                                    <img src=\"");
            
            #line 1193 "..\..\configuration\Assetgroups\Default.aspx"
                                // Prefix for the dummy row's tag icon.
                                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tag_green.png\" width=\"16\" height=\"16\"\r\n                                 " +
                    "       class=\"assetgrimg\" />\r\n                                </td>\r\n          " +
                    "                      <td ></td>\r\n                                <td class=\"du" +
                    "mmy\" axis=\"groupID\"></td>\r\n                                <td class=\"lock\"></t" +
                    "d>\r\n                                <td>\r\n                                    <a cl" +
                    "ass=\"table-action-deletelink\" rel=\"deldynassetgroup\" href=\"#\">\r\n               " +
                    "                         <img src=\"");
            
            #line 1199 "..\..\configuration\Assetgroups\Default.aspx"
                                                // Prefix for the dummy row's delete icon.
                                                __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The right-hand panel starts hidden. #filterBox is the target that the filter-loading
            // URL fills when a dynamic group is chosen.
            __w.Write("images/delete16.png\" /></a>\r\n                                </td>\r\n           " +
                    "                 </tr>\r\n                        </tbody>\r\n                    </ta" +
                    "ble>\r\n                </div>\r\n                <div class=\"rightBlock\" style=\"di" +
                    "splay:none;border: 1px solid #999999; border-color: var(--text-muted-dark); overflow" +
                    "-y: scroll; height:500px; margin-top: 29px\">\r\n                        <div id=\"filte" +
                    "rBox\"></div>\r\n                </div>\r\n    </div>\r\n");
        }
        
        /// <summary>
        /// Applies the page settings and wires the content templates. It runs inside
        /// FrameworkInitialize, before the page lifecycle starts.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(configuration_assetgroups_default_aspx @__ctrl) {
            
            #line 2 "..\..\configuration\Assetgroups\Default.aspx"
            
            #line default
            #line hidden
            
            #line 3 "..\..\configuration\Assetgroups\Default.aspx"
         
            
            #line default
            #line hidden
            
            #line 4 "..\..\configuration\Assetgroups\Default.aspx"
    
            
            #line default
            #line hidden
            // Empty title. The page sets its visible title through the head markup instead.
            __ctrl.Title = "";
            
            #line 5 "..\..\configuration\Assetgroups\Default.aspx"
                    
            
            #line default
            #line hidden
            // Sets the master page here because a master page can be assigned only before the
            // PreInit stage ends, and this runs earlier than that.
            __ctrl.MasterPageFile = "~/configuration/Config.master";
            
            #line 6 "..\..\configuration\Assetgroups\Default.aspx"
                  
            
            #line default
            #line hidden
            // Response encoding is UTF-8, so encoded characters in names and filter options reach
            // the browser as written.
            __ctrl.ResponseEncoding = "utf-8";
            
            #line 7 "..\..\configuration\Assetgroups\Default.aspx"
                        
            
            #line default
            #line hidden
            // View state is off, so no view state field is written and postback state does not
            // carry over between requests.
            __ctrl.EnableViewState = false;
            
            #line 8 "..\..\configuration\Assetgroups\Default.aspx"
                        
            
            #line default
            #line hidden
            // Event validation is off, so postbacks are not checked against a list of expected
            // values.
            __ctrl.EnableEventValidation = false;

            #line default
            #line hidden
            // Applies culture settings before any content is built, so culture-dependent
            // formatting during rendering uses them.
            this.InitializeCulture();
            // Maps the HeadContent region of the master page to the first template. The name must
            // match the master's placeholder id for the content to appear.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            // Maps MainContent to the second template, with the same name-matching requirement.
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Attaches the dependency object cached by the first constructor. Every instance
            // shares that single object.
            this.AddWrappedFileDependencies(ASP.configuration_assetgroups_default_aspx.@__fileDependencies);
            // Turns on request validation, so the query, form and cookie collections are checked
            // for potentially dangerous input when they are read, including the later reads of
            // dynGroupID.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 96777942;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
