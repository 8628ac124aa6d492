/*
 * Serves the knowledgebase options page: one page class writes the whole screen as text, with no
 * server controls, and the browser then saves each change through separate action URLs. The
 * constructor records the page's file dependencies once, in static fields that every instance
 * shares. FrameworkInitialize builds the control tree, which picks the master page and fills its
 * two placeholders, "helpdeskhead" and "helpdeskcontent". Each placeholder's build method hands
 * rendering to a method that writes markup straight to the writer. The head part carries scripts,
 * styles and client handlers. The body part reads `kbsetup` and `kbcategories` from the base
 * class, so both must be filled before rendering starts.
 */
namespace ASP {
    #line 10 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
    
    #line default
    #line hidden
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mail;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.WebControls.Adapters;
    using System.Net.Mail;
    using System.Linq;

    #line 11 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
    using Newtonsoft.Json;

    #line default
    #line hidden

/// <summary>
/// Page class for Default.aspx under Knowledgebase/KnowledgebaseOptions. It inherits its data
/// members (`kbsetup`, `kbcategories`) from Knowledgebase_Knowledgebase_Default. As an IHttpHandler
/// it passes each request to the base page pipeline.
/// </summary>
[global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
public class knowledgebase_knowledgebaseoptions_default_aspx : global::Knowledgebase_Knowledgebase_Default, global::System.Web.IHttpHandler {
    /// <summary>
    /// Static flag that all instances share. Once it is true, later constructors skip building the
    /// dependency list and reuse `__fileDependencies`.
    /// </summary>
    private static bool @__initialized;
    
    /// <summary>
    /// Holds the wrapped dependency list from GetWrappedFileDependencies. It is typed as object
    /// because it is only passed back to AddWrappedFileDependencies in FrameworkInitialize.
    /// </summary>
    private static object @__fileDependencies;
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public knowledgebase_knowledgebaseoptions_default_aspx() {
        // Set on every instance, not just the first, because each new page object needs its own
        // virtual path.
        this.AppRelativeVirtualPath = "~/Knowledgebase/KnowledgebaseOptions/Default.aspx";
        // Only the first construction builds the list. Every later one finds the flag set and
        // reuses the stored value.
        if ((global::ASP.knowledgebase_knowledgebaseoptions_default_aspx.@__initialized == false)) {
            string[] dependencies;
            // Six entries: the page markup, its master and the master's code file, the outer
            // main.master and its code file, and the page's own code file. The page framework
            // tracks these files as the ones this page is built from.
            dependencies = new string[6];
            dependencies[0] = "~/Knowledgebase/KnowledgebaseOptions/Default.aspx";
            dependencies[1] = "~/Knowledgebase/KnowledgebaseOptions/KnowledgebaseOptions.master";
            dependencies[2] = "~/Knowledgebase/KnowledgebaseOptions/KnowledgebaseOptions.master.cs";
            dependencies[3] = "~/main.master";
            dependencies[4] = "~/main.master.cs";
            dependencies[5] = "~/Knowledgebase/KnowledgebaseOptions/Default.aspx.cs";
            // The result is stored before the flag is set. Any instance that sees the flag as true
            // therefore also finds the list in place.
            global::ASP.knowledgebase_knowledgebaseoptions_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
            global::ASP.knowledgebase_knowledgebaseoptions_default_aspx.@__initialized = true;
        }
    }
    
    /// <summary>
    /// Build method for the "helpdeskhead" content template, called when the master page creates
    /// that placeholder's content. It adds no child controls. It only installs a render delegate,
    /// so all head output comes from __RenderContent1.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
        
        #line 13 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"

    
        // With the delegate set, the container calls __RenderContent1 to draw its content in place
        // of rendering child controls.
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));

        
        #line default
        #line hidden
    }
    
    /// <summary>
    /// Writes the head content: the title, stylesheet and script links, the page's client script
    /// block, and an inline style block. `parameterContainer` is not used. Each asset URL is built
    /// by writing LS.General.PathPrefix() and then a relative path. Several script URLs also get a
    /// query string from GetWebversion(false).
    /// </summary>
    private void __RenderContent1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
        
        #line 13 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        
        
        #line default
        #line hidden
        // Opens with the page title, then starts the colorpicker stylesheet link. The href is
        // completed by the prefix and path in the next writes.
        @__w.Write("\r\n    <title>Knowledgebase Options | Configuration</title>\r\n    <link rel=\"styles" +
                "heet\" media=\"screen\" type=\"text/css\" href=\"");
        
        #line 47 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // The prefix goes directly in front of "css/colorpicker/colorpicker.css". For example, a
        // prefix of "/app/" gives "/app/css/colorpicker/colorpicker.css".
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        // Closes the stylesheet link and starts the colorpicker script tag, whose src again begins
        // with the prefix.
        @__w.Write("css/colorpicker/colorpicker.css\" />\r\n    <script type=\"text/javascript\" src=\"");
        
        #line 48 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        // Starts the multi-file upload script tag. Its URL ends in ".js.aspx", so it is requested
        // as a page, not as a static file.
        @__w.Write("js/colorpickerv2.js\"></script>\r\n    <script src=\"");
        
        #line 49 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        // The "?" is followed by the version text written next. That text becomes the script URL's
        // query string.
        @__w.Write("js/jquery.MultiFile.js.aspx?");
        
        #line 49 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // HTML-encoded because it lands inside a double-quoted src attribute. The same encoded
        // call follows every versioned script below.
        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
        
        #line default
        #line hidden
        // Closes the upload script and starts the cleditor stylesheet link.
        @__w.Write("\" type=\"text/javascript\"></script>\r\n    <link rel=\"stylesheet\" type=\"text/css\" hre" +
                "f=\"");
        
        #line 50 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        // Starts the cleditor script tag, another ".js.aspx" URL with a version query.
        @__w.Write("cleditor/jquery.cleditor.css\" />\r\n    <script type=\"text/javascript\" src=\"");
        
        #line 51 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        @__w.Write("cleditor/jquery.cleditor.min.js.aspx?");
        
        #line 51 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
        
        #line default
        #line hidden
        // Starts the DragUpload script tag, which has no version query.
        @__w.Write("\"></script>\r\n    <script src=\"");
        
        #line 52 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        // Starts the globalize script tag.
        @__w.Write("js/DragUpload.js\" type=\"text/javascript\"></script>\r\n    <script src=\"");
        
        #line 53 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        @__w.Write("js/globalize.js?");
        
        #line 53 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
        
        #line default
        #line hidden
        // Starts the jeditable script tag.
        @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
        
        #line 54 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        @__w.Write("js/jquery.jeditable.js?");
        
        #line 54 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
        
        #line default
        #line hidden
        // Starts the ConfigTable script tag. It defines MakeConfigtablesArray, which the ready
        // handler below calls.
        @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
        
        #line 55 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        @__w.Write("js/ConfigTable.js.aspx?");
        
        #line 55 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
        
        #line default
        #line hidden
        // Starts the dataTables extensions script tag.
        @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
        
        #line 56 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        @__w.Write("js/jquery.dataTables.Tomextensions.js?");
        
        #line 56 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
        
        #line default
        #line hidden
        // Starts the JSON2 script tag. The handlers below call JSON.parse on every action
        // response.
        @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
        
        #line 57 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        @__w.Write("js/JSON2.js?");
        
        #line 57 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
        
        #line default
        #line hidden
        // The ready handler replaces the dialog widget's _focusTabbable with an empty function, so
        // dialogs no longer move focus to their first field. It marks the left navigation link
        // active and sets up the category table against KnowledgebaseActions.aspx. The table
        // callback reloads the knowledgebase menu item 500 ms after a change.
        @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n        $" +
                "(document).ready(function () {\r\n            $.ui.dialog.prototype._focusTabbabl" +
                "e = function () { };\r\n            $(\"#navigationLeft a#kboptions\").addClass(\"" +
                "active\");\r\n\r\n            window.tables = MakeConfigtablesArray(\"#editcategories" +
                "\", \"KnowledgebaseActions.aspx\", undefined, undefined, function () {\r\n          " +
                "      setTimeout(function () {\r\n                    $(\'#kbmenuli\').load(\'");
        
        #line 76 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // The menu reload URL begins with the prefix, so it resolves the same way as the asset
        // links.
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        // Once the table is set up, the ready handler clicks the first category row so its
        // articles load at once. This works because the delegated row-click handler further down
        // is registered when the script runs, which is before ready fires. The handler also
        // attaches colorpickers to existing and future .kbcolor inputs, sets fixed widths on the
        // three selects, and shows the attachment-position box only when the embedded-images
        // checkbox is checked.
        @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=kbmenuli\');\r\n                }" +
                ", 500);\r\n            });\r\n\r\n            $(\'#editcategories tbody tr:first-chil" +
                "d\').trigger(\'click\');\r\n            $(window).trigger(\'resize\');\r\n\r\n            " +
                "$(document).on(\'click\', \'.kbcolor\', function () {\r\n                addColorpick" +
                "er($(this));\r\n                $(this).click();\r\n            });\r\n\r\n            $" +
                "(\'.kbcolor\').each(function () {\r\n                addColorpicker($(this));\r\n     " +
                "       });\r\n\r\n            $(\'#maxkbarticles\').LSSlimSelect(false, \'width: 150px;" +
                "\');\r\n            $(\'#kbsort\').LSSlimSelect(false, \'width: 150px;\');\r\n            $" +
                "(\'#kbattachmentstop\').LSSlimSelect(false, \'width: 230px;\');\r\n\r\n            $(\'#kbat" +
                "tachmentstopcontainer\').toggle($(\'#showkbembeddedimages\')[0].checked);\r\n        });" +
                "\r\n        \r\n\r\n        $(document).on(\'click\', \'#editcategories tbody tr\', functi" +
                "on () {\r\n            $(\'#categoryitems\').load(\'");
        
        #line 94 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // Row selection loads that category's items into #categoryitems. The id is read from the
        // third cell, the hidden categoryid column, so that column must keep its position.
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        // The title comes from the second cell. While the row is being edited, that cell holds an
        // input, so its value is used in place of the cell text. The delete link stops
        // propagation, so deleting a row does not also select it and load its details.
        @__w.Write("Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=getkbcategory&" +
                "id=\' + $(this).find(\'td:nth-child(3)\').html());\r\n            $(\'#editcategories t" +
                "body tr\').removeClass(\'selectedrow\');\r\n            $(this).addClass(\'selectedrow\')" +
                ";\r\n            var titleelement = $(this).find(\'td:nth-child(2)\');\r\n            var" +
                " title = titleelement.children().length > 0 ? titleelement.find(\'input\').val() : tit" +
                "leelement.text();\r\n            $(\'#categorytitle\').text(title);\r\n        });\r\n\r\n    " +
                "    $(document).on(\'click\', \'.table-action-deletelink\', function (e) {\r\n           " +
                " e.stopPropagation();\r\n        });\r\n\r\n        function addColorpicker(element) {\r\n  " +
                "          initiateColorpicker(element, function (colpkr) {\r\n                $.pos" +
                "t(\"");
        
        #line 119 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // addColorpicker posts the new color for the category in the element's data-id. rgb2hex
        // turns the browser's rgb(...) background value into hex before sending. An Error flag in
        // the reply shows Emsg. Otherwise the picker fades out over 500 ms.
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        // Any change to the three selects posts editsetting with type=3. The value is a JSON
        // string built by concatenating the element id and its value. For example, choosing 2 in
        // #kbsort sends field=kbsort&type=3 with value {"kbsort":"2"}.
        @__w.Write("Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=changekbcolor&" +
                "id=\" + element.data(\'id\'), { \"color\": rgb2hex(element.css(\'backgroundColor\')) }, " +
                "function (data) {\r\n                        data = JSON.parse(data);\r\n              " +
                "          if(data.Error) {\r\n                            CustomAlert(data.Emsg, \'Erro" +
                "r\', \'error\');\r\n                        }\r\n                        else {\r\n        " +
                "                    $(colpkr).fadeOut(500);\r\n                            return fal" +
                "se;\r\n                        }\r\n                    });\r\n            });\r\n        }" +
                "\r\n\r\n        $(document).on(\'change\', \'#maxkbarticles, #kbattachmentstop, #kbsort\', " +
                "function () {\r\n            $.post(\'");
        
        #line 138 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // Both setting handlers post to the shared HelpdeskSetupActions.aspx, not to the
        // knowledgebase action page.
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        // The checkbox handler posts type=2 and sends "on" when checked or an empty string when
        // cleared. It reloads the whole page after saving kbagentonly or kbenabled. Saving
        // showkbembeddedimages does not reload.
        @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=editsetting&field=\' + " +
                "$(this).attr(\'id\') + \'&type=3\', { \'value\': \'{\"\' + $(this).attr(\'id\') + \'\":\"\' + $" +
                "(this).val() + \'\"}\' });\r\n        });\r\n        $(document).on(\'change\', \'#kbagentonl" +
                "y, #kbenabled, #showkbembeddedimages\', function () {\r\n            var elementid = $" +
                "(this).attr(\'id\');\r\n            $.post(\'");
        
        #line 141 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // Same prefix and endpoint as the select handler. Only the type and the value format
        // differ.
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        // The up and down handlers first move the empty template row to the end if it is not
        // already last, so the index checks hold. Up does nothing at index 0. Down does nothing at
        // index length-2, the last real row. For example, with three categories plus the template
        // row, length is 4, so the row at index 2 stays put. When a row moves, it swaps class
        // attributes with its neighbour so the class pattern stays tied to position, highlights
        // both rows, and saves the order.
        @__w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=editsetting&field=\' + " +
                "$(this).attr(\'id\') + \'&type=2\', { \'value\': \'{\"\' + $(this).attr(\'id\') + \'\":\"\' + (" +
                "$(this).prop(\'checked\') ? \'on\' : \'\') + \'\"}\' }, function () {\r\n                " +
                "if (elementid === \'kbagentonly\' || elementid === \'kbenabled\') window.location." +
                "reload();\r\n            });\r\n        });\r\n        \r\n        $(document).on(\'click\'" +
                ", \'#editcategories .up\', function (e) {\r\n            e.preventDefault();\r\n        " +
                "    if ($(\'#editcategories tbody tr.dummy\').index() != $(\'#editcategories tbody tr" +
                "\').length - 1) {\r\n                $(\'#editcategories tbody tr:last-child\').after($(" +
                "\'#editcategories tbody tr.dummy\'));\r\n            }\r\n            var element = $(th" +
                "is).parent().parent();\r\n            if (element.index() != 0) {\r\n                var" +
                " thisclass = element.attr(\'class\');\r\n                element.attr(\'class\', element" +
                ".prev().attr(\'class\'));\r\n                element.prev().attr(\'class\', thisclass);\r\n " +
                "               element.after(element.prev());\r\n                element.effect(\"high" +
                "light\", 2000);\r\n                element.next().effect(\"highlight\", 2000);\r\n        " +
                "        sendCategorySort();\r\n            }\r\n        });\r\n\r\n        $(document).on(\'" +
                "click\', \'#editcategories .down\', function (e) {\r\n            e.preventDefault();\r" +
                "\n            if ($(\'#editcategories tbody tr.dummy\').index() != $(\'#editcategories t" +
                "body tr\').length - 1) {\r\n                $(\'#editcategories tbody tr:last-child\').af" +
                "ter($(\'#editcategories tbody tr.dummy\'));\r\n            }\r\n            var element =" +
                " $(this).parent().parent();\r\n            if (element.index() != $(\'#editcategories " +
                "tbody tr\').length - 2) {\r\n                var thisclass = element.attr(\'class\');\r\n   " +
                "             element.attr(\'class\', element.next().attr(\'class\'));\r\n                e" +
                "lement.next().attr(\'class\', thisclass);\r\n                element.before(element.ne" +
                "xt());\r\n                element.effect(\"highlight\", 2000);\r\n                element." +
                "prev().effect(\"highlight\", 2000);\r\n                sendCategorySort();\r\n            }\r" +
                "\n        });\r\n\r\n        function sendCategorySort() {\r\n            var list = \'\';\r\n " +
                "           $(\'#editcategories tbody tr:not(.dummy)\').each(function () {\r\n            " +
                "    list += list == \'\' ? \'\' : \',\';\r\n                list += $(this).find(\'td:nth-" +
                "child(3)\').html();\r\n            });\r\n            $.post(\'");
        
        #line 170 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // sendCategorySort joins the third-cell ids of every non-template row with commas. Rows
        // ordered 5, 2, 9 send ids "5,2,9" to catsort, and an Error reply is shown with Emsg.
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        // The article handlers repeat the category move logic on #editarticles, a table that only
        // exists once a category's items have loaded. Clicking a category header saves the
        // category order 100 ms later, which gives any header-driven reordering time to finish
        // first. An article header click waits 1000 ms before saving.
        @__w.Write("Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=catsort\', { id" +
                "s: list }, function (data) {\r\n                data = JSON.parse(data);\r\n        " +
                "        if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            });\r" +
                "\n        }\r\n        \r\n        $(document).on(\'click\', \'#editarticles .up\', function " +
                "(e) {\r\n            e.preventDefault();\r\n            if ($(\'#editarticles tbody tr.d" +
                "ummy\').index() != $(\'#editarticles tbody tr\').length - 1) {\r\n                $(\'#e" +
                "ditarticles tbody tr:last-child\').after($(\'#editarticles tbody tr.dummy\'));\r\n       " +
                "     }\r\n            var element = $(this).parent().parent();\r\n            if (eleme" +
                "nt.index() != 0) {\r\n                var thisclass = element.attr(\'class\');\r\n            " +
                "    element.attr(\'class\', element.prev().attr(\'class\'));\r\n                element.pre" +
                "v().attr(\'class\', thisclass);\r\n                element.after(element.prev());\r\n      " +
                "          element.effect(\"highlight\", 2000);\r\n                element.next().effect" +
                "(\"highlight\", 2000);\r\n                sendArticlesSort();\r\n            }\r\n        });\r\n" +
                "\r\n        $(document).on(\'click\', \'#editarticles .down\', function (e) {\r\n           " +
                " e.preventDefault();\r\n            if ($(\'#editarticles tbody tr.dummy\').index() != $" +
                "(\'#editarticles tbody tr\').length - 1) {\r\n                $(\'#editarticles tbody tr:" +
                "last-child\').after($(\'#editarticles tbody tr.dummy\'));\r\n            }\r\n            " +
                "var element = $(this).parent().parent();\r\n            if (element.index() != $(\'#ed" +
                "itarticles tbody tr\').length - 2) {\r\n                var thisclass = element.attr(\'cl" +
                "ass\');\r\n                element.attr(\'class\', element.next().attr(\'class\'));\r\n        " +
                "        element.next().attr(\'class\', thisclass);\r\n                element.before(ele" +
                "ment.next());\r\n                element.effect(\"highlight\", 2000);\r\n                eleme" +
                "nt.prev().effect(\"highlight\", 2000);\r\n                sendArticlesSort();\r\n            }\r\n" +
                "        });\r\n\r\n        $(document).on(\'click\', \'#editcategories thead tr th\', function" +
                " () {\r\n            setTimeout(function () {\r\n                sendCategorySort();\r\n    " +
                "        }, 100);\r\n        });\r\n\r\n        function sendArticlesSort() {\r\n            va" +
                "r list = \'\';\r\n            $(\'#editarticles tbody tr:not(.dummy)\').each(function () {" +
                "\r\n                list += list == \'\' ? \'\' : \',\';\r\n                list += $(this).fin" +
                "d(\'td:nth-child(3)\').html();\r\n            });\r\n            $.post(\'");
        
        #line 219 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // sendArticlesSort reads article ids from the third cell of each non-template row, the
        // same way the category sort does.
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        // The language links open a dialog whose action is the link's whole class attribute, so
        // these links must carry exactly one class. A second class would change the action name.
        // The type and id come from the data-type and data-id attributes.
        @__w.Write("Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=artsort\' , { id" +
                "s: list }, function (data) {\r\n                data = JSON.parse(data);\r\n        " +
                "        if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            });\r" +
                "\n        }\r\n        \r\n        $(document).on(\'click\', \'.alteritemlanguages, .alte" +
                "rtextlanguages\', function (e) {\r\n            e.preventDefault();\r\n            var ele" +
                "ment = $(this);\r\n            StandardDialog(\'");
        
        #line 241 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // The language dialog is served by configuration/HdConfigActions.aspx, not by the
        // knowledgebase action page.
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        // On success, for any type other than autoclosemessage, the first text cell of the row is
        // found by skipping cells that contain an image or a select, or that carry the dummy
        // class. It receives AddedRows[0][0]. A non-empty AddedRows[0][1] goes into the next cell
        // that is not a dummy. For kb text edits, AddedRows[0][2] is split on "|||" and the two
        // parts fill columns 6 and 7. For example, "Intro|||Body" puts "Intro" in column 6 and
        // "Body" in column 7.
        @__w.Write("configuration/HdConfigActions.aspx?action=\' + $(this).attr(\'class\') + \'&type=\' + " +
                "$(this).attr(\'data-type\') + \'&id=\' + $(this).attr(\'data-id\'), \'Alter language dat" +
                "a\', function (data) {\r\n                var data = JSON.parse(data);\r\n             " +
                "   if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                else" +
                " {\r\n                    if (element.attr(\'data-type\') != \'autoclosemessage\') {\r\n    " +
                "                    var first = element.closest(\'tr\').find(\'> td:first-child\');\r\n" +
                "                        while (first.find(\'img\').length > 0 || first.hasClass(\'dummy" +
                "\') || first.find(\'select\').length > 0) {\r\n                            first = firs" +
                "t.next();\r\n                        }\r\n                        first.html(data.Adde" +
                "dRows[0][0]);\r\n                        if (data.AddedRows[0][1] != \'\') {\r\n          " +
                "                  first = first.next();\r\n                            while (first.h" +
                "asClass(\'dummy\')) first = first.next();\r\n                            first.html(dat" +
                "a.AddedRows[0][1]);\r\n                        }\r\n\r\n                        if (element" +
                ".attr(\'data-type\') === \'kb\' && element.attr(\'class\') === \'altertextlanguages\') {\r\n" +
                "                            element.closest(\'tr\').find(\'td:nth-child(6)\').html(data.A" +
                "ddedRows[0][2].split(\'|||\')[0]);\r\n                            element.closest(\'tr" +
                "\').find(\'td:nth-child(7)\').html(data.AddedRows[0][2].split(\'|||\')[1]);\r\n            " +
                "            }\r\n                    }\r\n                }\r\n            });\r\n        });" +
                "\r\n        \r\n        $(document).on(\'click\', \'#editcategories input\', function (" +
                "e) {\r\n            setTimeout(function() {\r\n                $(\'#kbmenuli\').load(\'");
        
        #line 268 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // Clicks on inputs inside the category table reload the menu item after 500 ms. They stop
        // propagation, so editing a title, color or access box does not also select the row and
        // reload its details.
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        // The style block fixes the category list at 412 px high with vertical scrolling, cuts off
        // long cell text with ellipses, and hides #kbattachmentstopcontainer by default. The
        // script's toggle calls are what show that container.
        @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=kbmenuli\');\r\n            }, 5" +
                "00);\r\n            e.stopPropagation();\r\n        });\r\n\r\n        $(document).on(\'cl" +
                "ick\', \'#editarticles th\', function () {\r\n            setTimeout(function () { sendA" +
                "rticlesSort(); }, 1000);\r\n        });\r\n\r\n        $(document).on(\'click\', \'#showkbem" +
                "beddedimages\', function (e) {\r\n            $(\'#kbattachmentstopcontainer\').toggle(th" +
                "is.checked);\r\n        });\r\n    </script>\r\n\r\n    <style type=\"text/css\">\r\n        " +
                "\r\n        .fixed {\r\n            position: fixed; \r\n            z-index: 89;\r\n     " +
                "   }\r\n        \r\n        .selectedrow {\r\n            background-color: HighLight;\r" +
                "\n            color: HighLightText;\r\n        } \r\n        #categorytitle {\r\n        " +
                "    height: 25px;\r\n            margin: 0px;       \r\n            white-space: nowr" +
                "ap;\r\n            padding: 0px;\r\n        } \r\n        .tblscroll \r\n        {\r\n        " +
                "    margin-top: 25px;\r\n            height: 412px;\r\n            width: 381px;\r\n   " +
                "         overflow-y: scroll;\r\n            overflow-x: hidden;\r\n            float: le" +
                "ft;        \r\n            border-top: 1px solid #B6B6B6;\r\n            border-bottom: " +
                "1px solid #B6B6B6;\r\n        }\r\n        .tblscroll table \r\n        {\r\n           borde" +
                "r: none;       \r\n           overflow: hidden;\r\n           table-layout: fixed;      " +
                "     \r\n        }      \r\n        .tblscroll table th\r\n        {\r\n            border-" +
                "top: 0px;\r\n        }      \r\n        \r\n        .tblscroll table td\r\n        {        " +
                "\r\n            overflow: hidden;\r\n            text-overflow: ellipsis;\r\n            " +
                "white-space: nowrap;   \r\n        }\r\n        \r\n        #categoryitems \r\n        {\r\n " +
                "           -moz-border-bottom-colors: none;\r\n            -moz-border-left-colors: non" +
                "e;\r\n            -moz-border-right-colors: none;\r\n            -moz-border-top-colors:" +
                " none;\r\n            border-bottom-left-radius: 0;\r\n            border-bottom-right-r" +
                "adius: 0;\r\n            border-image: none;\r\n            border-color: #B6B6B6;\r\n    " +
                "        border-style: solid none;\r\n            border-width: 1px medium;\r\n          " +
                "  overflow-y: scroll;\r\n            padding: 6px;\r\n            background: none repea" +
                "t scroll 0 0 transparent;\r\n            display: block;\r\n        }\r\n        .colorpic" +
                "ker {\r\n            z-index: 10000;\r\n            position: absolute;\r\n            left" +
                ": 100px;\r\n            top: 100px;\r\n        }\r\n        .kbcolor \r\n        {\r\n         " +
                "   cursor: pointer;   \r\n        }\r\n        \r\n        .jqte_editor\r\n        {\r\n      " +
                "      height: 300px;\r\n            overflow-y: scroll;   \r\n        }\r\n        .jqte_e" +
                "ditor img \r\n        {\r\n            margin-right: 100%;   \r\n        }\r\n        .jqt" +
                "e_editor p \r\n        {\r\n            width: 100%;\r\n            float: left;\r\n      " +
                "  }\r\n        \r\n        #kbconfigcontent \r\n        {\r\n            margin-left: 5px;" +
                "   \r\n        }\r\n\r\n        #kbattachmentstopcontainer {\r\n            display: none;" +
                "\r\n        }\r\n\r\n        #kbteampermissions tr:nth-child(2n) {\r\n            backgro" +
                "und: none repeat scroll 0 0 #F0F0F0;\r\n        }\r\n    </style>\r\n");
        
        #line 421 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        
        #line default
        #line hidden
    }
    
    /// <summary>
    /// Build method for the "helpdeskcontent" template. Like the head template, it only installs
    /// the render delegate __RenderContent2.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
        
        #line 423 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"

    
        // The content placeholder is rendered entirely by __RenderContent2.
        __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));

        
        #line default
        #line hidden
    }
    
    /// <summary>
    /// Writes the settings form and the category table. Every setting comes from kbsetup.Rows[0],
    /// so kbsetup must hold at least one row; indexing an empty row collection throws. Categories
    /// come from kbcategories.
    /// </summary>
    private void __RenderContent2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
        // Opens #kbconfigcontent, the container whose left margin is set in the head styles.
        @__w.Write("\r\n<div id=\"kbconfigcontent\">\r\n    ");
        
        #line 426 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // The config bar is written as an object, so the text writer emits its ToString output.
        // The bar's markup depends on that method.
        @__w.Write((object)new LS.CustomControls.LsConfigBarControl(){Title = "Knowledgebase Setup", Top = true});
        
        #line default
        #line hidden
        // The kbenabled checkbox gets checked="checked" only when the stored value parses as true.
        @__w.Write("\r\n\r\n    <div name=\"bkform\" id=\"kbform\">\r\n        <table>\r\n            <tr>\r" +
                "\n                <td><input type=\"checkbox\" id=\"kbenabled\" name=\"kbenabled\" ");
        
        #line 429 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // bool.Parse needs the text "True" or "False", in any letter case. An empty value, such as
        // a database null turned into text, makes it throw FormatException and stops rendering.
        if (bool.Parse(kbsetup.Rows[0]["kbenabled"].ToString())) {
            
        #line default
        #line hidden
            @__w.Write("checked=\"checked\"");
        }
        
        #line default
        #line hidden
        // The options below sit in #onlyifkbenabled. The agent-only checkbox follows the same
        // parse rule.
        @__w.Write("/></td>\r\n                <td><label for=\"kbenabled\">Enable knowledgebase usage</" +
                "label></td>\r\n            </tr>\r\n        </table>\r\n        <div id=\"onlyifkbenabled" +
                "\">\r\n            <table>\r\n                <tr>\r\n                    <td><input type" +
                "=\"checkbox\" id=\"kbagentonly\" name=\"kbagentonly\" ");
        
        #line 434 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // Same parse rule as kbenabled, applied to kbagentonly.
        if (bool.Parse(kbsetup.Rows[0]["kbagentonly"].ToString())) {
            
        #line default
        #line hidden
            @__w.Write("checked=\"checked\"");
        }
        
        #line default
        #line hidden
        // Writes the embedded-images checkbox. Its stored state also decides, on load, whether the
        // attachment-position box is shown.
        @__w.Write("/></td>\r\n                    <td><label for=\"kbagentonly\">Disable knowledgebase f" +
                "or regular users</label></td>\r\n                </tr>\r\n                <tr>\r\n  " +
                "                  <td><input type=\"checkbox\" id=\"showkbembeddedimages\" name=\"showkbem" +
                "beddedimages\" ");
        
        #line 439 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // Same parse rule, applied to showkbembeddedimages.
        if (bool.Parse(kbsetup.Rows[0]["showkbembeddedimages"].ToString())) {
            
        #line default
        #line hidden
            @__w.Write("checked=\"checked\"");
        }
        
        #line default
        #line hidden
        // The help icon's rel text starts with "1" followed by the tooltip message. Every info
        // icon on the page uses that form.
        @__w.Write("/></td>\r\n                    <td><label for=\"showkbembeddedimages\">Show embedd" +
                "ed images as attachments</label></td>\r\n                    <td><img align=\"absbott" +
                "om\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
        
        #line 440 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        // Writes the attachment-position select. Option "1" (top) never receives a selected
        // attribute. It shows only because it is the first option when option "0" is not marked.
        @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Other attachments and images " +
                "not in the article\'s text will always be shown.\"/></td>\r\n                </tr>\r\n  " +
                "          </table>\r\n            <table id=\"kbattachmentstopcontainer\">\r\n           " +
                "     <tr>\r\n                    <td>\r\n                        <select id=\"kbattachme" +
                "ntstop\" name=\"kbattachmentstop\">\r\n                            <option value=\"1\" st" +
                "yle=\"background-image: url(");
        
        #line 447 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        @__w.Write("images/document-hf-select.png); background-repeat: no-repeat; background-position-y" +
                ": center; padding-left: 20px; margin-left: 5px;\">Show attachments on top</option" +
                ">\r\n                            <option value=\"0\" ");
        
        #line 448 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // A direct cast, unlike the parse calls above. The kbattachmentstop column must hold a
        // boxed bool, and a database null throws InvalidCastException. A false value marks
        // "bottom". A true value leaves "top" as the default.
        if (!(bool)kbsetup.Rows[0]["kbattachmentstop"]) {
            
        #line default
        #line hidden
            @__w.Write("selected=\"selected\"");
        }
        
        #line default
        #line hidden
        @__w.Write(" style=\"background-image: url(");
        
        #line 448 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        @__w.Write(LS.General.PathPrefix());
        
        #line default
        #line hidden
        // After the attachment select come the article-count select and its loop.
        @__w.Write("images/document-hf-select-footer.png); background-repeat: no-repeat; background-po" +
                "sition-y: center; padding-left: 20px; margin-left: 5px;\">Show attachments at the" +
                " bottom</option>\r\n                        </select>\r\n                    </td>\r" +
                "\n                </tr>\r\n            </table>\r\n            <table>\r\n               " +
                " <tr>\r\n                    <td><label>Number of articles shown per category:</label></" +
                "td>\r\n                    <td>\r\n                        <select id=\"maxkbarticles" +
                "\" name=\"maxkbarticles\">\r\n                            ");
        
        #line 456 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        // Offers the counts 0 through 15, sixteen options in all.
        for (int i = 0; (i < 16); i = (i + 1)) {
            
        #line default
        #line hidden
            @__w.Write("\r\n                               <option value=\"");
            
        #line 457 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            // Each option's value and its visible label are both the loop number, HTML-encoded.
            @__w.Write(System.Web.HttpUtility.HtmlEncode( i ));
            
        #line default
        #line hidden
            @__w.Write("\" ");
            
        #line 457 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            // Compared as strings. A stored 5 gives "5", which matches option 5. A value outside
            // 0–15 matches nothing, and the browser then shows the first option, 0.
            if ((i.ToString() == kbsetup.Rows[0]["maxkbarticles"].ToString())) {
                
        #line default
        #line hidden
                @__w.Write("selected=\"selected\"");
            }
            
        #line default
        #line hidden
            @__w.Write(" style=\"background-image: url(");
            
        #line 457 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
        #line default
        #line hidden
            @__w.Write("images/cards.png); background-repeat: no-repeat; background-position-y: center; p" +
                    "adding-left: 20px; margin-left: 5px;\">");
            
        #line 457 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode( i ));
            
        #line default
        #line hidden
            @__w.Write("</option>    \r\n                            ");
            
        #line 458 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        }
            
        #line default
        #line hidden
            // Closes the count select and adds its help icon, followed by the sort select.
            @__w.Write("\r\n                        </select>\r\n                    </td>\r\n               " +
                    "     <td><img align=\"absbottom\" class=\"infoImageBalloon\" style=\"cursor: help;\" s" +
                    "rc=\"");
            
        #line 460 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
        #line default
        #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1Indicates how many articles" +
                    " are shown on the main page of the knowledgebase tab per category. If there are" +
                    " more articles than here stated then there will be a \'more...\' link present.\"/" +
                    "></td>\r\n                </tr>\r\n                <tr>\r\n                    <td><la" +
                    "bel for=\"kbsort\">Sort articles on:</label></td>\r\n                    <td>\r\n     " +
                    "                   <select id=\"kbsort\" name=\"kbsort\">\r\n                        " +
                    "       <option value=\"0\" ");
            
        #line 465 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            // kbsort is unboxed straight to int, so the column must hold an Int32. A value of
            // another numeric type or a null throws. Only 0 to 3 match an option. Any other value
            // leaves "Default" showing as the first option.
            if ((((int)(kbsetup.Rows[0]["kbsort"])) == 0)) {
                
        #line default
        #line hidden
                @__w.Write("selected=\"selected\"");
            }
            
        #line default
        #line hidden
            @__w.Write(" style=\"background-image: url(");
            
        #line 465 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
        #line default
        #line hidden
            @__w.Write("img/ContextMenu/arrow_down.png); background-repeat: no-repeat; background-positio" +
                    "n-y: center; padding-left: 20px; margin-left: 5px;\">Default</option>\r\n          " +
                    "                 <option value=\"1\" ");
            
        #line 466 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            // Value 1 means Alphabetically.
            if ((((int)(kbsetup.Rows[0]["kbsort"])) == 1)) {
                
        #line default
        #line hidden
                @__w.Write("selected=\"selected\"");
            }
            
        #line default
        #line hidden
            @__w.Write(" style=\"background-image: url(");
            
        #line 466 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
        #line default
        #line hidden
            @__w.Write("images/sort_incr.png); background-repeat: no-repeat; background-position-y: cente" +
                    "r; padding-left: 20px; margin-left: 5px;\">Alphabetically</option>\r\n            " +
                    "               <option value=\"2\" ");
            
        #line 467 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            // Value 2 means Creation date.
            if ((((int)(kbsetup.Rows[0]["kbsort"])) == 2)) {
                
        #line default
        #line hidden
                @__w.Write("selected=\"selected\"");
            }
            
        #line default
        #line hidden
            @__w.Write(" style=\"background-image: url(");
            
        #line 467 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
        #line default
        #line hidden
            @__w.Write("images/clock.png); background-repeat: no-repeat; background-position-y: center; p" +
                    "adding-left: 20px; margin-left: 5px;\">Creation date</option>\r\n                 " +
                    "              <option value=\"3\" ");
            
        #line 468 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            // Value 3 means Last changed date.
            if ((((int)(kbsetup.Rows[0]["kbsort"])) == 3)) {
                
        #line default
        #line hidden
                @__w.Write("selected=\"selected\"");
            }
            
        #line default
        #line hidden
            @__w.Write(" style=\"background-image: url(");
            
        #line 468 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
        #line default
        #line hidden
            @__w.Write("images/clock_yellow.png); background-repeat: no-repeat; background-position-y:" +
                    " center; padding-left: 20px; margin-left: 5px;\">Last changed date</option>\r\n  " +
                    "                      </select>\r\n                    </td>\r\n                 " +
                    "   <td><img align=\"absbottom\" class=\"infoImageBalloon\" style=\"cursor: help;\" s" +
                    "rc=\"");
            
        #line 470 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
        #line default
        #line hidden
            // This help text lists the four sort modes. "Default" uses the manual order set with
            // the arrows, which the sort posts store.
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1The articles can be sorted" +
                    " as follows: <ul><li><b>Default:</b> articles will be shown in the same order as" +
                    " shown on this page. You can alter this by clicking on the green arrows.</li><li" +
                    "><b>Alphabetically:</b> from A to Z.</li><li><b>Creation date:</b> newer article" +
                    "s will be shown on top.</li><li><b>Last changed date:</b> recently altered articl" +
                    "es will be shown on top.</li></ul>\"/></td>\r\n                </tr>\r\n            <" +
                    "/table>\r\n        </div>\r\n    </div>\r\n    <br/>\r\n\r\n    ");
            
        #line 473 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            // The second config bar heads the categories section. It leaves Top at its default,
            // unlike the first bar.
            @__w.Write((object)new LS.CustomControls.LsConfigBarControl(){Title = "Knowledgebase Categories"});
            
        #line default
        #line hidden
            @__w.Write("\r\n    ");
            
        #line 474 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            // Runs InfoBlock.aspx within the same request, with display=1, type=0 and the id of
            // the RoleMembershipAfterLogin static block, and adds its output to the response. The
            // URL uses the same prefix as the links.
            base.Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + 0.ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.RoleMembershipAfterLogin.InfoBlockId.ToString());
            
        #line default
        #line hidden
            @__w.Write("\r\n    <br class=\"clear\"/>\r\n    <div>\r\n    " +
                    "    <a href=\"");
            
        #line 476 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
        #line default
        #line hidden
            // The add link targets addkbcategory. Its rel names the table the new row belongs to,
            // and its class marks it as an add-form button.
            @__w.Write("Knowledgebase/KnowledgebaseOptions/KnowledgebaseActions.aspx?action=addkbcategory" +
                    "\" title=\"add category\" class=\"btn AddForm\" rel=\"editcategories\"><img src=\"");
            
        #line 476 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
        #line default
        #line hidden
            // Eight header columns that match each row's cells in order: icon, title, hidden id,
            // color, user access, arrows, language link and delete link. The hidden third column
            // is what every script lookup with td:nth-child(3) relies on.
            @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add " +
                    "category</a>&nbsp; \r\n    </div>\r\n    <div class=\"tblscroll\">\r\n        <tab" +
                    "le id=\"editcategories\" width=\"355\" cellspacing=\"0\" cellpadding=\"0\" class=\"co" +
                    "nfigtable editabletable selectable\" style=\"border-left: solid 1px #cccccc;\">\r\n" +
                    "            <thead>\r\n                <tr>\r\n                    <th width=\"16" +
                    "\" ></th>\r\n                    <th width=\"150\" >Title</th>\r\n                " +
                    "    <th width=\"0\" class=\"dummy\"></th>\r\n                    <th width=\"30\">C" +
                    "olor</th>\r\n                    <th width=\"75\">User Access</th>\r\n                " +
                    "    <th width=\"34\" style=\"color: #eeeeee;\">...........</th>\r\n                 " +
                    "   <th width=\"16\" ></th>\r\n                    <th width=\"16\" ></th>\r\n            " +
                    "    </tr>\r\n            </thead>\r\n            <tbody>\r\n                ");
            
        #line 493 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            // One row per entry in kbcategories, in the collection's enumeration order. That order
            // is what the first catsort post would send back.
            foreach (KeyValuePair<int, LS.Models.Helpdesk.KBCategory> item in kbcategories) {
                
        #line default
        #line hidden
                @__w.Write("\r\n                    <tr>\r\n                        <td><img src=\"");
                
        #line 495 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
        #line default
        #line hidden
                @__w.Write("images/cards.png\" width=\"16\" height=\"16\"/></td>\r\n                       " +
                        " <td class=\"required\" axis=\"name\">");
                
        #line 496 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
                // The name cell carries axis="name" and class "required". Every text value on the
                // row is HTML-encoded before it is written.
                @__w.Write(System.Web.HttpUtility.HtmlEncode( item.Value.Name ));
                
        #line default
        #line hidden
                @__w.Write("</td>\r\n                        <td class=\"dummy\" axis=\"categoryid\">");
                
        #line 497 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
                // The category id goes into the hidden third cell. The row-click, catsort and
                // language handlers all read it from there.
                @__w.Write(System.Web.HttpUtility.HtmlEncode( item.Value.KBCatergoryID ));
                
        #line default
        #line hidden
                @__w.Write("</td>\r\n                        <td class=\"lock\"><input style=\"width: 20px" +
                        "; background-color: ");
                
        #line 498 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
                // The stored color is used as both the input's background and its text color. The
                // color picker later reads the background back through css('backgroundColor').
                @__w.Write(System.Web.HttpUtility.HtmlEncode( item.Value.Color ));
                
        #line default
        #line hidden
                @__w.Write("; color: ");
                
        #line 498 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode( item.Value.Color ));
                
        #line default
        #line hidden
                @__w.Write(";\" type=\"text\" data-id=\"");
                
        #line 498 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
                // data-id on the color input tells the changekbcolor post which category to
                // update.
                @__w.Write(System.Web.HttpUtility.HtmlEncode( item.Value.KBCatergoryID ));
                
        #line default
        #line hidden
                @__w.Write("\" class=\"kbcolor\"/></td>\r\n                        <td><input type=\"che" +
                        "ckbox\" title=\"useraccess\" name=\"useraccess\" ");
                
        #line 499 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
                // User access is a bool property, so no parsing is needed here.
                if (item.Value.UserAccess) {
                    
        #line default
        #line hidden
                    @__w.Write("checked=\"checked\"");
                }
                
        #line default
        #line hidden
                // Down is written before up, and both float left inside the arrows cell.
                @__w.Write("/></td>\r\n                        <td class=\"lock\">\r\n                    " +
                        "        <a href=\"#\" class=\"down\" style=\"float: left;\"><img src=\"");
                
        #line 501 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
        #line default
        #line hidden
                @__w.Write("img/ContextMenu/arrow_down.png\" width=\"16\" height=\"16\"/></a>\r\n            " +
                        "                <a href=\"#\" class=\"up\" style=\"float: left;\"><img src=\"");
                
        #line 502 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
        #line default
                #line hidden
                // Each language link carries a single class, data-type "kbcategory" and the
                // category id. These are the three values the dialog URL is built from.
                @__w.Write("img/ContextMenu/arrow_up.png\" width=\"16\" height=\"16\"/></a>\r\n              " +
                        "      </td>\r\n                        <td class=\"lock\"><a href=\"#\" class=" +
                        "\"alteritemlanguages\" data-type=\"kbcategory\" data-id=\"");
                
        #line 504 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
                @__w.Write(System.Web.HttpUtility.HtmlEncode( item.Value.KBCatergoryID ));
                
        #line default
        #line hidden
                @__w.Write("\"><img alt=\"lang\" src=\"");
                
        #line 504 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
                @__w.Write(LS.General.PathPrefix());
                
        #line default
                #line hidden
                @__w.Write("images/translate.png\" width=\"16\" height=\"16\"/></a></td>\r\n               " +
                        "         <td style=\"text-align: center;\"><a href=\"#\" rel=\"delCat\" class=\"ta" +
                        "ble-action-deletelink\"><img src=\"");
                
        #line 505 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
                // The delete link uses rel="delCat" and the class whose clicks stop propagation in
                // the head script.
                @__w.Write(LS.General.PathPrefix());
                
        #line default
        #line hidden
                @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                " +
                        "    </tr>\r\n                ");
                
        #line 507 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            }
            
        #line default
        #line hidden
            // After the loop comes one template row with the same cell layout and empty content.
            // The move handlers keep it last, and both sort functions skip it through
            // :not(.dummy).
            @__w.Write("\r\n                    <tr class=\"dummy\">\r\n                        <td><img src=" +
                    "\"");
            
        #line 509 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
        #line default
        #line hidden
            // Its title, id and color cells are empty. Only the icon, arrows and delete link are
            // filled.
            @__w.Write("images/cards.png\" width=\"16\" height=\"16\"/></td>\r\n                        <t" +
                    "d class=\"required\" axis=\"name\"></td>\r\n                        <td class=\"dum" +
                    "my\" axis=\"categoryid\"></td>\r\n                        <td class=\"lock\"></td>\r" +
                    "\n                        <td></td>\r\n                        <td class=\"lock\">\r" +
                    "\n                            <a href=\"#\" class=\"down\" style=\"float: left;\"><im" +
                    "g src=\"");
            
        #line 514 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
        #line default
        #line hidden
            @__w.Write("img/ContextMenu/arrow_down.png\" width=\"16\" height=\"16\"/></a>\r\n               " +
                    "             <a href=\"#\" class=\"up\" style=\"float: left;\"><img src=\"");
            
        #line 515 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
        #line default
        #line hidden
            @__w.Write("img/ContextMenu/arrow_up.png\" width=\"16\" height=\"16\"/></a>\r\n                  " +
                    "      </td>\r\n                        <td class=\"lock\"></td>\r\n                " +
                    "        <td style=\"text-align: center;\"><a href=\"#\" rel=\"delCat\" class=\"table-" +
                    "action-deletelink\"><img src=\"");
            
        #line 518 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
            @__w.Write(LS.General.PathPrefix());
            
        #line default
        #line hidden
            // Closes the table and adds #categorydetails. The row-click handler fills the h3 with
            // the selected title and #categoryitems with the loaded items.
            @__w.Write("images/delete16.png\" width=\"16\" height=\"16\"/></a></td>\r\n                    " +
                    "</tr>\r\n\r\n            </tbody>\r\n        </table>\r\n    </div>      \r\n        \r" +
                    "\n       \r\n    <div id=\"categorydetails\">\r\n            <h3 id=\"categorytitle" +
                    "\" style=\"font-weight: bold\"></h3>\r\n            <div id=\"categoryitems\"></div>" +
                    "\r\n    </div> \r\n</div>\r\n");
            
        #line 526 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        
        #line default
        #line hidden
    }
    
    /// <summary>
    /// Sets the page properties, then registers the two content templates by placeholder name. The
    /// names must match ContentPlaceHolder ids in KnowledgebaseOptions.master, or that content is
    /// not shown. Finally it adds the whitespace literals that sit outside the content blocks.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(global::ASP.knowledgebase_knowledgebaseoptions_default_aspx @__ctrl) {
        global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        
        #line 1 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        
        #line default
        #line hidden
        
        #line 1 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        
        #line default
        #line hidden
        
        #line 1 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        
        #line default
        #line hidden
        
        #line 11 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        
        #line default
        #line hidden
        
        #line 4 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        
        #line default
        #line hidden
        
        #line 5 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        
        #line default
        #line hidden
        
        #line 5 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        
        #line default
        #line hidden
        
        #line 4 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        
        #line default
        #line hidden
        
        #line 5 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        
        #line default
        #line hidden
        
        #line hidden
        
        #line 13 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        
        #line default
        #line hidden
        
        #line hidden
        
        #line 421 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        
        #line default
        #line hidden
        
        #line hidden
        
        #line 423 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        
        #line default
        #line hidden
        // An empty title here. The visible title comes from the <title> tag that __RenderContent1
        // writes.
        __ctrl.Title = "";
        // The master is chosen here, before the templates are added, and supplies the two
        // placeholders.
        __ctrl.MasterPageFile = "~/Knowledgebase/KnowledgebaseOptions/KnowledgebaseOptions.master";
        __ctrl.ResponseEncoding = "utf-8";
        // View state and event validation are off. The shown markup has no server controls, and
        // settings are saved through separate client posts.
        __ctrl.EnableViewState = false;
        __ctrl.EnableEventValidation = false;
        // Culture is set up after the page properties and before the templates are attached.
        this.InitializeCulture();
        // The head template is built later, when the master creates the "helpdeskhead"
        // placeholder, not at this point.
        this.AddContentTemplate("helpdeskhead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
        this.AddContentTemplate("helpdeskcontent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
        // Whitespace around the content blocks becomes literal controls on the page itself.
        @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        
        #line 526 "D:\miletra\LS.7.9.4549\deployS\www\Website\Knowledgebase\KnowledgebaseOptions\Default.aspx"
        
        #line default
        #line hidden
        @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
    }
    
    /// <summary>
    /// Runs the base setup first, then builds this page's tree, then adds the file dependencies.
    /// The dependency list already exists, because every instance's constructor builds it or finds
    /// it built.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.@__BuildControlTree(this);
        // Uses the static list shared by all instances, so no instance rebuilds the dependency
        // list here.
        this.AddWrappedFileDependencies(global::ASP.knowledgebase_knowledgebaseoptions_default_aspx.@__fileDependencies);
        // Request validation is disabled for this page, so request values are not checked for
        // markup before they are read.
        // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
    }
    
    /// <summary>
    /// Returns a fixed hash that identifies this page type to the page framework.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetTypeHashCode() {
        return 1038230407;
    }
    
    /// <summary>
    /// Passes the request straight to the base page pipeline. That pipeline calls
    /// FrameworkInitialize and then the render methods above.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override void ProcessRequest(global::System.Web.HttpContext context) {
        base.ProcessRequest(context);
    }
}
}
