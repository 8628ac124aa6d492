/*
 * Serves the dashboard report configuration page as an HTTP handler: it points the page at the
 * Config.master master page and fills the HeadContent and MainContent placeholders by writing HTML
 * and script straight to the output, not through child controls. FrameworkInitialize calls
 * __BuildControlTree, which registers two content templates. Each template's build method only
 * installs a render delegate, and those delegates (__RenderContent1 and __RenderContent2) read the
 * Pages, Reportpages and Advancedsettings tables to produce the page. The file dependency list is
 * shared by all instances in static fields: the first constructor fills it, and every instance
 * registers it during FrameworkInitialize. In the browser, the emitted script sends each edit to
 * Dashboardactions.aspx, picking the operation with an action query value.
 */
#pragma warning disable 1591
namespace ASP {
    using System;
    using System.Data;
    using System.Linq;
    
    
    /// <summary>
    ///configuration_reports_default_aspx
    ///</summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class configuration_reports_default_aspx : global::configuration_Dashboard_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance of the page; it becomes true once the first constructor has
        /// computed __fileDependencies, so later constructors skip that work.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the wrapped dependency object from GetWrappedFileDependencies, typed as object.
        /// FrameworkInitialize passes it to AddWrappedFileDependencies on every request, so it must
        /// be set before the first FrameworkInitialize runs, and the constructor does that.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        ///configuration_reports_default_aspx Constructor
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_reports_default_aspx() {
            string[] dependencies;
            // Set on every instance, outside the first-time check, because the path belongs to
            // each page object while the dependency list is shared.
            base.AppRelativeVirtualPath = "~/configuration/Reports/Default.aspx";
            // Only the first constructed instance builds the list. After that the static field is
            // reused as it is.
            if ((configuration_reports_default_aspx.@__initialized == false)) {
                // The page markup and its code file, plus both master pages in the chain
                // (Config.master nested in main.master) with their code files, so a change to any
                // of the six files is reported to the page framework as a change this page depends
                // on.
                dependencies = new string[] {
                        "~/configuration/Reports/Default.aspx",
                        "~/configuration/Config.master",
                        "~/configuration/Config.master.cs",
                        "~/main.master",
                        "~/main.master.cs",
                        "~/configuration/Reports/Default.aspx.cs"};
                // The wrapped form is stored before the flag is raised. A later instance that sees
                // __initialized as true therefore always finds a value here.
                configuration_reports_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Raised last, so a constructor that runs before this line still builds the list
                // itself.
                configuration_reports_default_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        ///Control HeadContent.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // HeadContent gets no child controls. All of its output comes from __RenderContent1
            // when the placeholder renders.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }

        /// <summary>
        /// Writes the page title, one inline script block and one style block into the head
        /// placeholder. It also sets the no-cache response headers, so those take effect only when
        /// the head content is rendered.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");

Response.CacheControl = "no-cache";
Response.AddHeader("Pragma", "no-cache");
Response.Expires = -1;

            @__w.Write("\r\n<title>Report Options | Configuration</title>\r\n<script nonce=\"");
            // The nonce value is HTML-encoded into the script tag's nonce attribute. A
            // Content-Security-Policy that lists the same nonce lets this inline script run.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            // On document ready the script marks the dashboardrep menu link active. It then passes
            // the table and the Dashboardactions URL to MakeConfigtablesArray with a callback.
            // That callback takes a '||'-separated response and uses its third part as the new
            // image file name for the row index held in changeingimg.
            @__w.Write("\" type=\"text/javascript\">\r\n    \r\n$(document).ready(function () {\r\n      //set menu act\r\n    $(\"#na" +
                    "vigationLeft a#dashboardrep\").addClass(\"active\");\r\n\r\n    window.tables = MakeCon" +
                    "figtablesArray(\'#dashboardtable\', \'");
            // Every server URL in the script and markup is built as LS.General.PathPrefix()
            // followed by a path, so all of them follow one prefix.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Configuration/Reports/Dashboardactions.aspx\', \'{\"bDestroy\": true}\', \'\', function " +
                    "(data) {\r\n        if (Object.prototype.toString.call(data).toLowerCase() !== \'[o" +
                    "bject object]\' && data !== undefined && data !== \'\') {\r\n            if (data[0" +
                    "] == changeingimg != -1 && data.indexOf(\'||\') > 0) {\r\n                var item" +
                    "s = data.split(\'||\');\r\n                $(\"#dashboardtable tbody tr:nth-child(\" +" +
                    " (changeingimg + 1) + \") td:first-child\").find(\'img\').attr(\'src\', \'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/\' + items[2]);\r\n            }\r\n        }\r\n    });\r\n\r\n    //sortable\r\n  " +
                    "  var selector = \"");

                // Builds a jQuery selector that lists the three report lists of each page, with a
                // trailing comma that the script later removes with substr. For pages 3 and 9 the
                // raw text is "#sort1_3,#sort2_3,#sort3_3,#sort1_9,#sort2_9,#sort3_9,". These ids
                // must match the ul ids written in __RenderContent2.
                foreach (DataRow r in Pages.Rows) {

            @__w.Write("#sort1_");
            @__w.Write(r["PageID"]);
            @__w.Write(",#sort2_");
            @__w.Write(r["PageID"]);
            @__w.Write(",#sort3_");
            @__w.Write(r["PageID"]);
            @__w.Write(",");

                }

            // Every .connectedSortable list is made vertically sortable. The items filter leaves
            // out li elements with ui-state-disabled, so the template item never moves.
            // savePriority posts the list's serialized order together with the list id (for
            // example sort2_9) and a reportAdded flag. It runs before a dragged item drops, and
            // after every add, up and down action.
            @__w.Write("\";\r\n    selector = selector.substr(0, selector.length - 1);\r\n\r\n    $(\".connect" +
                    "edSortable\").sortable({\r\n        //connectWith: \".connectedSortable\",\r\n       " +
                    "             placeholder: \"ui-state-highlight\",\r\n                items: \"li:not" +
                    "(.ui-state-disabled)\",\r\n                zIndex: 5,\r\n                axis: \"y\"," +
                    "\r\n                beforeStop: function (event, ui) {\r\n                    savePr" +
                    "iority($($(ui.item).parent()), false);\r\n                    $(ui.item).effect(\"" +
                    "highlight\", 2000);\r\n                }//animation\r\n    }).disableSelection();\r\n\r\n " +
                    "   function savePriority(element, reportAdded) {\r\n        var order = element.s" +
                    "ortable(\"serialize\");\r\n        var id = element.attr(\"id\");\r\n        //save to " +
                    "DB\r\n        $.post(\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Configuration/Reports/Dashboardactions.aspx?action=saveprior&reportadded=\"+report" +
                    "Added+\"&id=\" + id, order, \'json\').fail(function (data) {\r\n           // Custom" +
                    "Alert(\"save: \" + order.toString());\r\n        });\r\n    }\r\n\r\n\r\n     $(document)" +
                    ".on(\"click\",\".addrep\", function (event) {\r\n        event.preventDefault();\r\n   " +
                    "     var id = $(this).parent().next().attr(\"id\");\r\n\r\n            StandardDialog" +
                    "(\"");
            // The add-report button sits in the div just before its list, so parent().next() gives
            // the list id, which is sent as "to". Each [id, title] pair in the JSON reply clones
            // #dummyli into the list, gets the id form "id_id" and the title, and is then saved
            // with reportAdded set to true.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Configuration/Reports/Dashboardactions.aspx?action=addreport&to=\" + id,\"Add repo" +
                    "rt\", function(data) {\r\n                    data = jQuery.parseJSON(data);\r\n   " +
                    "                 $.each(data, function (key, value) {\r\n                       " +
                    " var newLi = $(\"#dummyli\").clone();\r\n                        newLi.removeClass(" +
                    "\"ui-state-disabled\");\r\n                        newLi.removeClass(\"dummy\");\r\n\r\n " +
                    "                       newLi.attr(\"id\", value[0] + \"_\" + value[0]); //set ID\r\n " +
                    "                       newLi.find(\".sorttext\").html(value[1]); //set TEXT\r\n    " +
                    "                    newLi.find(\"input\").attr(\"id\",value[0]);\r\n                  " +
                    "      \r\n                        $(\"#\" + id).append(newLi); //Add new LI\r\n       " +
                    "                // $(newLi).find(\"a\").show(); //show links\r\n                      " +
                    "  $(\".connectedSortable\").sortable(\"refresh\"); //REFRESH SORTABLE\r\n                " +
                    "        $(newLi).effect(\"highlight\", 2000); //animation\r\n                     \r\n   " +
                    "                     savePriority($(\"#\" + id), true);\r\n                    });\r\n  " +
                    "          });\r\n     });\r\n    \r\n    $(document).on(\"click\", \".removerep\", functio" +
                    "n (event) {\r\n        event.preventDefault();\r\n        var from = this;\r\n        va" +
                    "r id = $(this).parent().attr(\"id\");\r\n        CustomConfirmdialog(\'Are you sure you w" +
                    "ant to remove this report from the dashboard page?\', function (data) {\r\n          " +
                    "  if (data) {\r\n                $.post(\"");
            // The id sent for removal is the li id in its "HomepageID_HomepageID" form. The li is
            // removed only after the post succeeds, and only if the user confirms.
            @__w.Write(LS.General.PathPrefix());
            // Calling off before on keeps a single handler per event if this script runs more than
            // once. Up moves an item only when an li comes before it. Down will not move an item
            // past one marked ui-state-disabled, which keeps #dummyli at the end of the High
            // priority list. Both save the new order afterwards.
            @__w.Write("configuration/Reports/Dashboardactions.aspx?action=removereport&id=\"+id, \'\', funct" +
                    "ion(data) {\r\n                    $(from).closest(\"li\").remove();\r\n               " +
                    " });\r\n            }\r\n            else return false;\r\n        });\r\n    });\r\n      " +
                    "  //Move Credential Up\r\n    $(document).off(\"click\",\".up\");\r\n    $(document).on" +
                    "(\'click\',\".up\", function (event) {\r\n        event.preventDefault();\r\n        var " +
                    "current = $(this).parent();\r\n        if(current.prev().is(\"li\")){\r\n            cu" +
                    "rrent.prev().before(current); //Change Places\r\n            savePriority($(current" +
                    ".parent()), false);\r\n             current.effect(\"highlight\", 2000); //animation\r" +
                    "\n        }\r\n    });\r\n    //Move Credential Down\r\n    $(document).off(\"click\",\".do" +
                    "wn\");\r\n    $(document).on(\'click\',\'.down\', function(event) {\r\n        event.prevent" +
                    "Default();\r\n        var current = $(this).parent();\r\n        //check if next isnot" +
                    " global \r\n        if (!current.next().hasClass(\"ui-state-disabled\")) {\r\n         " +
                    "   current.next().after(current); //Change Places\r\n            savePriority($(curr" +
                    "ent.parent()), false);\r\n            current.effect(\"highlight\", 2000); //animation" +
                    "\r\n        }\r\n    });\r\n    \r\n    //Show color checkbox\r\n    $(document).off(\"change" +
                    "\",\"input.showcolor\");\r\n    $(document).on(\"change\",\"input.showcolor\", function(ev" +
                    "ent) {\r\n        //event.preventDefault();\r\n        var id = this.id;\r\n        var val" +
                    "ue = this.checked;\r\n        $.post(\"");
            // Posts the checkbox id, which is the report's HomepageID, and its checked state as
            // true or false. The order of the list is not sent.
            @__w.Write(LS.General.PathPrefix());
            // The details toggle decides its state by comparing the image src with the exact
            // prefix-built expand.gif path. That path must stay identical to the one written in
            // the table markup, or the toggle label stops switching. The matching div.pagedetails
            // starts hidden through the stylesheet.
            @__w.Write("configuration/Reports/Dashboardactions.aspx?action=showcolor&id=\"+id+\"&value=\"+valu" +
                    "e);\r\n    });\r\n\r\n    $(document).off(\"click\",\".showdetails\");\r\n    $(document).on(" +
                    "\"click\",\".showdetails\", function(event) {\r\n        event.preventDefault();\r\n      " +
                    "  if($(this).hasClass(\"showdetailsP\")) return false;\r\n        \r\n        if($(this" +
                    ").find(\"img\").attr(\"src\")==\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/expand.gif\") $(this).html(\"<img src=\\\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/collapse.gif\\\" width=\\\"9\\\" height=\\\"9\\\" style=\'padding-top:1px\'/>&nbsp" +
                    ";Hide details\");\r\n        else $(this).html(\"<img src=\\\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/expand.gif\\\" width=\\\"9\\\" height=\\\"9\\\"  style=\\\"padding-top:1px\\\" />&" +
                    "nbsp;Show details\");\r\n        $(this).next(\"div.pagedetails\").toggle();\r\n    });" +
                    "\r\n\r\n\r\n    $(document).on(\"click\", \".showdetailsP\",function(event) {\r\n        eve" +
                    "nt.preventDefault();\r\n       \r\n        $(this).parent().load(this.href);\r\n    });" +
                    "\r\n\r\n\r\n\r\n    \r\n    $(document).on(\'change\', \'#refreshreports\', function (event" +
                    ") {\r\n        var value = $(this).val();\r\n        if ($.isNumeric(value) && Math.flo" +
                    "or(value).toString() === value) {\r\n            $.post(\"");
            // Only integer text is accepted. "15" and "-1" pass, while "1.5" and "15 " fail
            // because Math.floor(value).toString() differs from the raw text. A failed value shows
            // the error label and is not posted.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/Reports/Dashboardactions.aspx?action=advancedreportoptions&refreshrep" +
                    "orts=\" + value);\r\n            $(\'#refreshreportsError\').hide();\r\n            $(th" +
                    "is).removeClass(\'verror\');\r\n        }\r\n        else {\r\n            $(\'#refreshre" +
                    "portsError\').show();\r\n            $(this).addClass(\'verror\');\r\n        }\r\n    });" +
                    "\r\n    \r\n    $(document).on(\'change\', \'#assetdash\', function(event) {\r\n        v" +
                    "ar value = 0;\r\n        if($(this).prop(\"checked\")) value = 1;\r\n        $.post(\"");
            // Sends 1 or 0 for the checkbox, along with the element's data-description text.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/Reports/Dashboardactions.aspx?action=advancedreportoptions2&descrip" +
                    "tion=\"+$(this).attr(\'data-description\')+\"&assetdash=\"+value);\r\n    });\r\n\r\n    $(do" +
                    "cument).on(\'change\', \'#AutoAdjustColor\', function(event) {\r\n        var value = 0;" +
                    "\r\n        if($(this).prop(\"checked\")) value = 1;\r\n        $.post(\"");
            // Sends 1 or 0 for AutoAdjustColor, as advancedreportoptions4.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/Reports/Dashboardactions.aspx?action=advancedreportoptions4&autoadju" +
                    "stcolor=\"+value);\r\n    });\r\n\r\n    $(document).on(\'change\', \'#AlertReportRefresh\'" +
                    ", function (event) {\r\n        var value = $(this).val();\r\n        if ($.isNumeric(" +
                    "value) && Math.floor(value).toString() === value) {\r\n            $.post(\"");
            // Same integer check as the report refresh field, posted as advancedreportoptions3.
            @__w.Write(LS.General.PathPrefix());
            // Clicking the first row's details link on load opens the first page's lists.
            // changeingimg is declared with var further down, but the ready function's scope
            // hoists it, so the earlier table callback reads the same variable. It holds the row
            // index of the last clicked image cell (axis='image'), or -1 after a click on any
            // other cell.
            @__w.Write("configuration/Reports/Dashboardactions.aspx?action=advancedreportoptions3&alertrep" +
                    "ortrefresh=\" + value);\r\n            $(\'#AlertReportRefreshError\').hide();\r\n      " +
                    "      $(this).removeClass(\'verror\');\r\n        }\r\n        else {\r\n            $(" +
                    "\'#AlertReportRefreshError\').show();\r\n            $(this).addClass(\'verror\');\r\n   " +
                    "     }\r\n    });\r\n\r\n    $(\'#dashboardtable tbody tr:first-child .showdetails\').tr" +
                    "igger(\'click\');\r\n\r\n    var changeingimg = -1;\r\n    $(document).on(\'click\', \'#da" +
                    "shboardtable td\', function () {\r\n        if ($(this).attr(\'axis\') === \'image\') chan" +
                    "geingimg = $(this).parent().index();\r\n        else changeingimg = -1;\r\n    });\r\n}" +
                    ");\r\n\r\n</script>\r\n<style type=\"text/css\">\r\n\r\n   .configtable tr td img{\r\n       d" +
                    "isplay: inline;\r\n   } \r\n   .addrep\r\n   {      \r\n       position: static;\r\n      " +
                    " margin: 0px;\r\n       margin-left: 55px; \r\n   }\r\n   div.pagedetails \r\n   {\r\n    " +
                    "   display: none;\r\n   }   \r\n   ul.connectedSortable \r\n   {\r\n        list-style:" +
                    " none;\r\n        margin: 0; \r\n        padding: 0; \r\n        float: left;\r\n        " +
                    "width: 530px;\r\n   }\r\n   .ui-state-highlight {\r\n        height: 1.5em;\r\n        w" +
                    "idth: 100%; \r\n        line-height: 1.2em;\r\n        float: left;\r\n   }\r\n    .connect" +
                    "edSortable li:not(.dummy)\r\n    {\r\n        display: block;\r\n        height: 18px;\r\n" +
                    "        background-color: var(--surface-invert);\r\n        width: 530px;\r\n    }   " +
                    "\r\n   .connectedSortable li span {\r\n        display: block;\r\n        float: left;\r\n " +
                    "       width: 350px;\r\n        height: 18px;\r\n        text-overflow:ellipsis; \r\n   " +
                    "     overflow:hidden;\r\n        cursor: move;\r\n        margin: 0px;\r\n        padd" +
                    "ing: 0px;     \r\n   }\r\n   .connectedSortable li a{\r\n       display: block;\r\n       " +
                    "float: left;\r\n   }\r\n   .connectedSortable li div{\r\n       display: block;\r\n       " +
                    "float: left;\r\n       padding-right: 60px;\r\n       width: 20px;\r\n       height: 18p" +
                    "x;\r\n   }\r\n   .grr {\r\n       width: 335px;\r\n       display: inline-block;\r\n   }\r\n " +
                    "  .lijntje {\r\n       margin-bottom: 5px;\r\n       margin-top: 5px;\r\n       width:" +
                    " 100%;\r\n       height: 30px;\r\n       float: left;\r\n   }\r\n   .disabled {\r\n      " +
                    " color: grey;\r\n   }\r\n</style>\r\n");
        }
        
        /// <summary>
        ///Control MainContent.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // MainContent follows the same pattern: one render delegate and no child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }

        /// <summary>
        /// Writes the Dashboard Reports bar and the Add New Page link. It then writes one table row
        /// per Pages row, with three priority lists of that page's reports drawn from Reportpages,
        /// followed by the advanced settings form filled from the first row of Advancedsettings.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n");
            // The bar object goes to Write as an object, so its string conversion supplies the
            // markup. It is never added to the control tree.
            @__w.Write(new LS.CustomControls.LsConfigBarControl(){ Title = "Dashboard Reports" , Top = true });
            @__w.Write("\r\n<div class=\"content\">\r\n    \r\n    \r\n<a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/Reports/Dashboardactions.aspx?action=addpage\" rel=\"dashboardtable\" t" +
                    "itle=\"Add new page\" class=\"btn AddForm\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add New P" +
                    "age</a> <br /><br />\r\n<table id=\"dashboardtable\" class=\"configtable\"  style=\"width" +
                    ": 760px;\">\r\n    <thead>\r\n    <tr>\r\n        <th width=\"12\"></th>\r\n        <th clas" +
                    "s=\"dummy\"></th>\r\n        <th>Name</th>\r\n     \r\n        <th>Image</th>\r\n        <t" +
                    "h width=\"530\">Reports</th>\r\n        <th width=\"12\"></th>\r\n    </tr>\r\n    </thead" +
                    ">\r\n    <tbody>\r\n");

// Rows come out in the order they are stored in Pages. The same order drives the sortable selector
// in the head script.
foreach (DataRow r in Pages.Rows)
{

            @__w.Write("\r\n    <tr>\r\n        <td valign=\"top\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/");
            // The image file name is HTML-encoded here and again in the image cell. The table
            // callback in the head script replaces this src when the image is changed.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(r["image"]));
            @__w.Write("\"/></td>\r\n        <td valign=\"top\" class=\"dummy\" axis=\"PageID\">");
            @__w.Write(r["PageID"]);
            @__w.Write("</td>\r\n        <td valign=\"top\" class=\"");
            // The (int) cast needs PageID to hold a boxed int. Any other stored type throws
            // InvalidCastException. Pages with an id below 8 get lock and disabled classes on
            // their name and image cells. For example, PageID 7 is locked and gets no delete link
            // at the end of the row, while PageID 8 is editable and does get one.
            if ((((int)(r["PageID"])) < 8)) {
            @__w.Write("lock disabled ");
            }
            @__w.Write("\" axis=\"Pagename\"  >");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(r["Pagename"]));
            @__w.Write("</td>\r\n        <td valign=\"top\" class=\"");
            if ((((int)(r["PageID"])) < 8)) {
            @__w.Write("lock disabled ");
            }
            @__w.Write("\" axis=\"image\" ");
            @__w.Write("  >");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(r["image"]));
            @__w.Write("</td>\r\n        <td valign=\"top\">\r\n            <a href=\"#\" class=\"showdetails\"><" +
                    "img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/expand.gif\" width=\"9\" height=\"9\" style=\"padding-top:1px\"/>&nbsp;Show de" +
                    "tails</a>\r\n            <div class=\"pagedetails\">\r\n          \r\n            <div " +
                    "class=\"lijntje\">\r\n                <span class=\"grr\"> High priority </span>\r\n    " +
                    "            <span>Color</span>\r\n                <a href=\"#\" class=\"addrep btn\"><" +
                    "img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add rep" +
                    "ort</a>\r\n            </div>\r\n              <ul id=\"sort1_");
            // The id sort1_PageID is what the add-report handler sends as "to" and what
            // savePriority sends as "id" for the High priority list.
            @__w.Write(r["PageID"]);
            @__w.Write("\" class=\"connectedSortable\">\r\n            ");

        // PageID is matched by its text, so an int 9 in one table matches a string "9" in the
        // other. Priority "1" picks the High priority list. The order uses the boxed values' own
        // comparison: an int Sortorder puts 2 before 10, while a string column would put "10"
        // before "2".
        var reports = from id in Reportpages.AsEnumerable()
                          where id["PageID"].ToString() == r["PageID"].ToString()
                             && id["Priority"].ToString() == "1"
                         orderby id["Sortorder"] ascending
                       select id;

        // The query runs again for each page row. Each page makes three full passes over
        // Reportpages, one per priority.
        foreach (var id in reports)
        {
            @__w.Write("\r\n                <li id=\"");
            // The id is HomepageID twice joined by an underscore because jQuery UI's serialize
            // splits ids on "_". An item with id 12_12 is sent as "12[]=12", which tells the
            // server which report sits at each position.
            @__w.Write(id["HomepageID"]);
            @__w.Write("_");
            @__w.Write(id["HomepageID"]);
            @__w.Write("\">\r\n                    <span class=\"sorttext\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(id["Reporttitle"]));
            @__w.Write("</span>\r\n                    <div><input id=\"");
            @__w.Write(id["HomepageID"]);
            @__w.Write("\" title=\"showcolor\" class=\"showcolor\" ");
 // Showcolor must hold a boolean. A database null stored as DBNull makes this cast throw
 // InvalidCastException.
 if ((bool)id["Showcolor"]) { 
            @__w.Write(" checked=\"checked\" ");
 } 
            @__w.Write(" type=\"checkbox\"/></div>\r\n                    <a href=\"#\" class=\"down\"><img" +
                    " src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("img/ContextMenu/arrow_down.png\" /></a>\r\n                    <a href=\"#\" clas" +
                    "s=\"up\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("img/ContextMenu/arrow_up.png\" /></a>\r\n                    <a href=\"#\" class=\"" +
                    "removerep\"><img src=\"../../images/delete16.png\" /></a>\r\n                </li>\r" +
                    "\n            ");
 
        }
        
            // A template item written once per page, only in the High priority list. It is marked
            // dummy and ui-state-disabled, and its id contains no underscore, so serialize does
            // not send it. The add-report handler looks up "#dummyli", which finds the first one
            // in the document, and clones it.
            @__w.Write("\r\n                <li id=\"dummyli\" class=\"dummy ui-state-disabled\">\r\n        " +
                    "            <span class=\"sorttext\"></span>\r\n                    <div><input id=" +
                    "\"\" class=\"showcolor\" checked=\"checked\" type=\"checkbox\"/></div>\r\n              " +
                    "      <a href=\"#\" class=\"down\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("img/ContextMenu/arrow_down.png\" /></a>\r\n                    <a href=\"#\" class=" +
                    "\"up\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("img/ContextMenu/arrow_up.png\" /></a>\r\n                    <a href=\"#\" class=\"re" +
                    "moverep\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete16.png\" /></a>\r\n                </li>\r\n\r\n            </ul>\r\n    " +
                    "        \r\n\r\n           \r\n            <div class=\"lijntje\">\r\n                <s" +
                    "pan class=\"grr\"> Important </span>\r\n                <span>Color</span>\r\n         " +
                    "       <a href=\"#\" class=\"addrep btn\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add repo" +
                    "rt</a>\r\n            </div>\r\n               <ul id=\"sort2_");
            @__w.Write(r["PageID"]);
            @__w.Write("\" class=\"connectedSortable\">\r\n            ");

        // Priority "2" fills the Important list. Apart from the filter value and the ul id, the
        // item markup matches the High priority list.
        var report = from id in Reportpages.AsEnumerable()
                          where id["PageID"].ToString() == r["PageID"].ToString()
                             && id["Priority"].ToString() == "2"
                         orderby id["Sortorder"] ascending
                       select id;

        // Each item here gets the same id, checkbox and controls as in the first list, so drag,
        // move, remove and color changes work the same way in every list.
        foreach (var id in report)
        {
            @__w.Write("\r\n                <li id=\"");
            @__w.Write(id["HomepageID"]);
            @__w.Write("_");
            @__w.Write(id["HomepageID"]);
            @__w.Write("\">\r\n                    <span class=\"sorttext\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(id["Reporttitle"]));
            @__w.Write("</span>\r\n                     <div><input id=\"");
            @__w.Write(id["HomepageID"]);
            @__w.Write("\" class=\"showcolor\" ");
 if ((bool)id["Showcolor"]) { 
            @__w.Write(" checked=\"checked\" ");
 } 
            @__w.Write(" type=\"checkbox\"/></div>\r\n                    <a href=\"#\" class=\"down\"><img" +
                    " src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("img/ContextMenu/arrow_down.png\" /></a>\r\n                    <a href=\"#\" clas" +
                    "s=\"up\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("img/ContextMenu/arrow_up.png\" /></a>\r\n                    <a href=\"#\" class=\"" +
                    "removerep\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete16.png\" /></a>\r\n                </li>\r\n            ");
 
        }
        
            // Unlike the High priority list, this list gets no #dummyli item. The down arrow can
            // therefore move an item to the very end of this list.
            @__w.Write("\r\n\r\n            </ul>\r\n          \r\n            <div class=\"lijntje\">\r\n        " +
                    "        <span class=\"grr\"> Informational </span>\r\n                <span>Color" +
                    "</span>\r\n                <a href=\"#\" class=\"addrep btn\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add repo" +
                    "rt</a>\r\n            </div>\r\n              <ul id=\"sort3_");
            @__w.Write(r["PageID"]);
            @__w.Write("\" class=\"connectedSortable\">\r\n            ");

        // Priority "3" fills the Informational list. A report row with any other Priority text
        // appears in none of the three lists.
        var informational = from id in Reportpages.AsEnumerable()
                          where id["PageID"].ToString() == r["PageID"].ToString()
                             && id["Priority"].ToString() == "3"
                         orderby id["Sortorder"] ascending
                       select id;

        foreach (var id in informational)
        {
            @__w.Write("\r\n                <li id=\"");
            @__w.Write(id["HomepageID"]);
            @__w.Write("_");
            @__w.Write(id["HomepageID"]);
            @__w.Write("\">\r\n                    <span class=\"sorttext\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(id["Reporttitle"]));
            @__w.Write("</span>\r\n                    <div><input id=\"");
            @__w.Write(id["HomepageID"]);
            @__w.Write("\" class=\"showcolor\" ");
 if ((bool)id["Showcolor"]) { 
            @__w.Write(" checked=\"checked\" ");
 } 
            @__w.Write(" type=\"checkbox\"/></div>\r\n                    <a href=\"#\" class=\"down\"><img" +
                    " src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("img/ContextMenu/arrow_down.png\" /></a>\r\n                    <a href=\"#\" clas" +
                    "s=\"up\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("img/ContextMenu/arrow_up.png\" /></a>\r\n                    <a href=\"#\" class=\"" +
                    "removerep\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete16.png\" /></a>\r\n                </li>\r\n            ");
 
        }
        
            @__w.Write("\r\n\r\n            </ul>\r\n            </div>\r\n        </td>\r\n        <td valign=" +
                    "\"top\" style=\"text-align: center;\" class=\"lock\">\r\n            ");
 // This check reads PageID through int.Parse of its text, so it accepts any stored type whose text
 // is an integer. Its threshold of 7 matches the lock rule above: only pages from 8 up get a
 // delete link.
 if (int.Parse(r["PageID"].ToString()) > 7)
                      {
            @__w.Write("\r\n            <a href=\"#\" rel=\"deltsyspages\" class=\"table-action-deletelink" +
                    "\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete16.png\" /></a>\r\n            ");
                          }
            @__w.Write("\r\n        </td>\r\n    </tr>  \r\n  \r\n");
}
            // A blank row closes the table body. It has the same axis-named cells and the same
            // delete link as a real page row, and is classed dummy.
            @__w.Write("\r\n\r\n<tr class=\"dummy\">\r\n       <td></td>\r\n        <td axis=\"PageID\" class=" +
                    "\"dummy\"></td>\r\n        <td axis=\"Pagename\"></td>\r\n        <td axis=\"image\"></" +
                    "td>\r\n        <td></td>\r\n        <td><a href=\"#\" rel=\"deltsyspages\" class=\"tab" +
                    "le-action-deletelink\"><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete16.png\" /></a></td>\r\n\r\n</tr>\r\n  \r\n    </tbody>    \r\n\r\n</table>\r\n" +
                    "\r\n</div>\r\n    \r\n<br class=\"clear\"/>\r\n\r\n");
            // A second configuration bar starts the advanced settings section.
            @__w.Write(new LS.CustomControls.LsConfigBarControl(){ Title = "Advanced Report Settings" });
            @__w.Write("\r\n\r\n<div class=\"content\">\r\n    \r\n    <table>\r\n        <tr>\r\n            <td" +
                    ">\r\n                <label for=\"AlertReportRefresh\">Refresh report totals in th" +
                    "e Alert Reports widget every </label>\r\n            </td>\r\n            <td>\r\n         " +
                    "       <input type=\"text\" class=\"stylish\"  id=\"AlertReportRefresh\" value=\"");
            // Advancedsettings must have at least one row. With an empty table, Rows[0] throws
            // IndexOutOfRangeException. The value is written into the input as it is stored.
            @__w.Write(Advancedsettings.Rows[0]["AlertReportRefresh"]);
            @__w.Write("\" style=\"width:40px;\"/>\r\n            </td>\r\n            <td>\r\n                <la" +
                    "bel for=\"AlertReportRefresh\"> minutes.</label>\r\n            </td>\r\n            " +
                    "<td>\r\n                &nbsp;<img class=\"infoImageBalloon\" style=\"cursor: help;\"" +
                    " src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" align=\"absbottom\" rel=\"1Controls t" +
                    "he refresh rate of the Alert Reports widget. A value of -1 will disable automatic" +
                    " refresh.\"/>\r\n            </td>\r\n            <td>\r\n                <label class=\"" +
                    "verror\" style=\"display: none;\" id=\"AlertReportRefreshError\">Please enter a vali" +
                    "d number.</label>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n\r\n    <table" +
                    ">\r\n        <tr>\r\n            <td>\r\n                <label for=\"refreshreports\">Ref" +
                    "resh report totals in the Reports menu every </label>\r\n            </td>\r\n         " +
                    "   <td>\r\n                <input type=\"text\" class=\"stylish\"  id=\"refreshreports" +
                    "\" value=\"");
            // Read from the same first row. The script's integer check applies only when the user
            // edits the field, not to this initial value.
            @__w.Write(Advancedsettings.Rows[0]["Reportrefresh"]);
            @__w.Write("\" style=\"width:40px;\"/>\r\n            </td>\r\n            <td>\r\n                <l" +
                    "abel for=\"refreshreports\"> minutes.</label>\r\n            </td>\r\n            <td" +
                    ">\r\n                &nbsp;<img class=\"infoImageBalloon\" style=\"cursor: help;\" sr" +
                    "c=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" align=\"absbottom\" rel=\"1Controls t" +
                    "he refresh rate of the View All Reports page and the totals you see when hover" +
                    "ing over Reports. A value of -1 will disable automatic refresh. <br/><br/>Increa" +
                    "sing the refresh time can improve performance.\"/>\r\n            </td>\r\n            " +
                    "<td>\r\n                <label class=\"verror\" style=\"display: none;\" id=\"refre" +
                    "shreportsError\">Please enter a valid number.</label>\r\n            </td>\r\n        " +
                    "</tr>\r\n    </table>\r\n    \r\n    <table>\r\n        <tr>\r\n            <td>\r\n         " +
                    "       <input type=\"checkbox\" data-description=\"Calculate Dashboard Compliance on" +
                    " Computer asset pages\" name=\"checkbox\" id=\"assetdash\" ");
            // assetdashboard must hold a boolean in the first row, or the cast throws. The box is
            // checked only when it is true.
            if ((bool)Advancedsettings.Rows[0]["assetdashboard"]) {
            @__w.Write(" checked=\"checked\"");
 }
            @__w.Write(" style=\"margin-left: 0px;\"/>\r\n            </td>\r\n            <td>\r\n             " +
                    "   <label for=\"assetdash\">Calculate Dashboard Compliance on Computer asset pages." +
                    "</label>\r\n            </td>\r\n            <td>\r\n                &nbsp;<img class=\"" +
                    "infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" align=\"absbottom\" rel=\"1Disabling" +
                    " Dashboard Compliance can improve the performance of your asset detail pages.\"/" +
                    ">\r\n            </td>\r\n        </tr>\r\n    </table>\r\n\r\n    <table>\r\n        <tr>\r" +
                    "\n            <td>\r\n                <input type=\"checkbox\" name=\"checkbox\" id=\"A" +
                    "utoAdjustColor\" ");
            // AutoAdjustColor has the same rule: it must hold a boolean, and true writes the
            // checked attribute.
            if ((bool)Advancedsettings.Rows[0]["AutoAdjustColor"]) {
            @__w.Write(" checked=\"checked\"");
 }
            @__w.Write(" style=\"margin-left: 0px;\"/>\r\n            </td>\r\n            <td>\r\n          " +
                    "      <label for=\"AutoAdjustColor\">Automatically adjust foreground and background" +
                    " colors</label>\r\n            </td>\r\n            <td>\r\n                &nbsp;<img c" +
                    "lass=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" align=\"absbottom\" rel=\"1Automatica" +
                    "lly adjust the background or foreground color to match the foreground or backgro" +
                    "und color if none is given.\"/>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n" +
                    "</div>\r\n<br class=\"clear\"/>\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n");
        }
        
        /// <summary>
        ///BuildControlTree method.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(configuration_reports_default_aspx @__ctrl) {
            // View state and event validation are switched off. The page posts nothing back to
            // itself, because every change goes by script to Dashboardactions.aspx.
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/configuration/Config.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is set up before the content templates are registered, so it is in place
            // before any template renders.
            this.InitializeCulture();
            // The names HeadContent and MainContent must match the content placeholder ids in the
            // master page chain for the two render delegates to be used.
            this.AddContentTemplate(@"HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate(@"MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            // Whitespace outside the content blocks is kept as literal controls.
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        /// <summary>
        ///FrameworkInitialize method.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base runs first, then the control tree is built. The shared dependencies are
            // registered next, and only then is request validation switched on.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(configuration_reports_default_aspx.@__fileDependencies);
            // Turns on ASP.NET request validation for this request, so form, query string and
            // cookie values are checked when the page reads them.
            this.Request.ValidateInput();
        }

        /// <summary>
        ///GetTypeHashCode method.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant, so every instance of this page reports the same type hash.
            return -730151354;
        }

        /// <summary>
        ///ProcessRequest method.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Passes straight to the base page, which drives the usual page life cycle that calls
            // FrameworkInitialize and renders the content templates.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
