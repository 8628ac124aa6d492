/*
 * Three page handlers for an ASP.NET Web Forms site, all laid out inside the shared main.master,
 * each filling named content placeholders from its own build and render methods: an asset CSV
 * import form, a static "asset not found" notice, and a quick search results list. Each page class
 * follows the same lifecycle: the constructor records its file dependencies once per type,
 * FrameworkInitialize builds the control tree, and the render delegates write the markup when the
 * placeholders render. In the import page, the browser script carries the workflow: choosing a
 * file submits the form, and the Validate and Import buttons then make GET calls to Options.aspx.
 * The quick search page queries with the "q" parameter, redirects straight to the match when
 * exactly one row comes back, and otherwise lists every row as links to goto.aspx.
 */
namespace ASP {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Security;
    using System.Security.Permissions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Configuration;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Xsl;
    
    
    /// <summary>
    /// Serves ~/AssetsImport.aspx on top of the AssetsImport code-behind, adding the head script
    /// and styles, the left navigation, the upload controls and the results panel that the browser
    /// script fills in.
    /// </summary>
    public class assetsimport_aspx : global::AssetsImport, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true once the first instance has stored the dependency list, so later
        /// constructions skip that work for the rest of the type's lifetime.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list shared by every instance; FrameworkInitialize attaches
        /// it to each request's page.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public assetsimport_aspx() {
            this.AppRelativeVirtualPath = "~/AssetsImport.aspx";
            // Only the first construction builds the list; a new instance checks the static flag
            // and reuses the stored result.
            if ((assetsimport_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[4];
                dependencies[0] = "~/AssetsImport.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                dependencies[3] = "~/AssetsImport.aspx.cs";
                // The wrapped list covers the page, its code-behind and the master page with its
                // code-behind, so a change to any of these four files affects this page.
                assetsimport_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                assetsimport_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the HeadContent template: it adds no child controls and only points the container
        /// at __RenderContent1, so all head markup comes from that render method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        /// <summary>
        /// Writes the page title, the navigation stylesheet, the client script that drives upload,
        /// validation and import, and the inline CSS, mixing in path prefix, version and layout
        /// width values at request time.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n    <title>Import Assets | Miletra</title>\r\n    <link rel=\"stylesheet\" type=\"tex" +
                    "t/css\" href=\"");
            // The path prefix goes in front of every site-relative URL in this method, so links
            // resolve from wherever the page is served.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/Navigation.css.aspx?");
            // The web version and the string "dark" (written only in dark mode) are HTML-encoded
            // and appended to the stylesheet query string, so the stylesheet URL changes with each
            // version and with the user's mode; for example a light-mode user gets only the
            // version after the "?".
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : ""));
            // Inside this script, the results panel's height tracks the window height minus 210 on
            // load and on every resize; picking a file copies its name into the read-only text
            // box, then clears that box and shows a small spinner.
            @__w.Write("\" />\r\n    <script type=\"text/javascript\">\r\n\r\n        $(document).ready(function () {" +
                    "\r\n\r\n            \r\n\r\n            $(window).scroll(function () {\r\n                $(\'." +
                    "menuleft\').css({ \'left\': 0 - $(this).scrollLeft() });\r\n            });\r\n            $(w" +
                    "indow).resize(function () {\r\n                $(\'.assetImportResults\').height($(window" +
                    ").height()-210);\r\n            });\r\n            $(\'.assetImportResults\').height($(windo" +
                    "w).height()- 210);\r\n            var valid = false;\r\n            // checks if the select" +
                    "ed file is a csv, then sends to form to upload it\r\n            $(\'.FileImportAssets\').ch" +
                    "ange(function (e) {\r\n\r\n                $(\'.TextbrowseOverlap\').val($(\'.FileImportAssets\').val" +
                    "());\r\n                var value = $(\".FileImportAssets\").val();\r\n                if (valu" +
                    "e != \'\') {\r\n\r\n                    e.preventDefault();\r\n                    $(\'.TextbrowseOv" +
                    "erlap\').val(\'\');\r\n                    $(\'#msgImportAssets\').html(\'<img src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The suffix test upper-cases the file name and checks that it ends in ".CSV", so
            // "Assets.csv" passes while "assets.xlsx" or an empty value does not; only a passing
            // name submits #serverform, and the results panel is emptied either way.
            @__w.Write("img/spinnerSmall.gif\" alt=\"please wait...\"/>\');\r\n\r\n                    var str = $(\'.Fi" +
                    "leImportAssets\').val().toUpperCase();\r\n                    suffix = \".CSV\";\r\n            " +
                    "        if (!(str.indexOf(suffix, str.length - suffix.length) !== -1)) {\r\n\r\n            " +
                    "            $(\'.FileImportAssets\').val(\'\');\r\n                        $(\'#msgImportAssets" +
                    "\').html(\'<span class=\"rred\">Only .csv files!</span>\');\r\n                    }\r\n             " +
                    "       else {\r\n                        $(\"#serverform\").submit();\r\n                    }\r\n  " +
                    "                  $(\'.assetImportResults\').html(\'\');\r\n                }\r\n            });" +
                    "\r\n\r\n            // gives the button placed over the browse button the same hover effec" +
                    "ts as the other buttons, when hovering the browse button\r\n            $(\'.FileImportAsse" +
                    "ts\').mouseenter(function () {\r\n                $(\'#ButtonBrowseOverlap\').css({ \'-moz-transi" +
                    "tion\': \'background-position 0.1s linear 0s\', \'transition\': \'background-position 0.1s l" +
                    "inear 0s\', \'-webkit-transition\': \'background-position 0.1s linear 0s\', \'background-po" +
                    "sition\': \'0 -15px\' });\r\n            });\r\n\r\n            $(\'.FileImportAssets\').mouseleav" +
                    "e(function () {\r\n                $(\'#ButtonBrowseOverlap\').css({ \'-moz-transition\': \'none" +
                    "\', \'transition\': \'background-position 0.1s linear 0s\', \'-webkit-transition\': \'none\', " +
                    "\'background-position\': \'inherit\' });\r\n            });\r\n            \r\n            // if" +
                    " the rows of the csv file already got validated, then call ImportAssets.aspx to try and" +
                    " add them\r\n            // otherwise first call ValidateImportAssets.aspx to validate t" +
                    "he rows\r\n            $(\'#btnImportAssets\').click(function importAssets(e) {\r\n            " +
                    "    e.preventDefault();\r\n                $(\'.assetImportResults\').html(\'<img style=\"f" +
                    "ilter: var(--icon-filter);\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The script-level flag valid decides the path: after a successful Validate click it
            // is true and Import calls the import action directly; otherwise Import first calls
            // validate and then import only if the reply contains "Everything checked out.".
            @__w.Write("img/spinnerLarge.gif\" alt=\"please wait...\"/>\');\r\n\r\n                if (valid) {\r\n                " +
                    "    $.get(\'");
            @__w.Write(LS.General.PathPrefix());
            // Success is judged by whether the reply text contains "Everything imported.", which
            // picks the blueText or rred class; valid is reset to false after every import reply,
            // so the next import validates again.
            @__w.Write("Configuration/DatabaseOptions/Options.aspx?action=assetimports&type=import\', \'\', functio" +
                    "n (data) {\r\n                        $(\'.TextbrowseOverlap\').val(\'\');\r\n                       " +
                    " $(\'.assetImportResults\').html(\'<span class=\"\' + (data.indexOf(\'Everything imported.\'" +
                    ") >= 0 ? \'blueText\' : \'rred\') + \'\">\' + data + \'</span>\');\r\n                        valid =" +
                    " false;\r\n                    });\r\n                }\r\n\r\n                else {\r\n           " +
                    "         $.get(\'");
            @__w.Write(LS.General.PathPrefix());
            // Without a prior validation the two requests run one after the other: the import GET
            // is issued only from inside the validate callback, and any validate reply lacking the
            // success text is shown in red and stops the chain.
            @__w.Write("Configuration/DatabaseOptions/Options.aspx?action=assetimports&type=validate\', \'\', fun" +
                    "ction (data) {\r\n\r\n                        if (data.indexOf(\'Everything checked out.\'" +
                    ") >= 0) {\r\n\r\n                            $.get(\'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Configuration/DatabaseOptions/Options.aspx?action=assetimports&type=import\', \'\', functio" +
                    "n (data) {\r\n\r\n                                if (data.indexOf(\'Everything imported.\'" +
                    ") >= 0) {\r\n                                    $(\'.TextbrowseOverlap\').val(\'\');\r\n   " +
                    "                                 $(\'.assetImportResults\').html(\'<span class=\"blueText" +
                    "\">Everything imported.</span>\');\r\n                                    valid = false;\r\n  " +
                    "                              } else {\r\n                                    $(\'.assetImp" +
                    "ortResults\').html(\'<span class=\"rred\">\' + data + \'</span>\');\r\n                      " +
                    "              valid = false;\r\n                                }\r\n                            " +
                    "});\r\n                        } else {\r\n                            $(\'.assetImportResult" +
                    "s\').html(\'<span class=\"rred\">\' + data + \'</span>\');\r\n                            valid = f" +
                    "alse;\r\n                        }\r\n                    });\r\n                }\r\n\r\n             " +
                    "   $(\'.TextbrowseOverlap\').val(\'\');\r\n            });\r\n\r\n            /*re-enable thi" +
                    "s if you\'d like to enforce validate before import\r\n            $(\'#btnImportAssets\').addC" +
                    "lass(\"ui-state-disabled\");\r\n            $(\'#btnImportAssets\').prop(\'disabled\', true);*" +
                    "/\r\n\r\n            // calls ValidateImportAssets.aspx in order to validate the rows of the" +
                    " csv (previously put in a session object), and tell the user whether it is correctly f" +
                    "illed in\r\n            $(\'#btnValidateImportAssets\').click(function validate(e) {\r\n       " +
                    "         e.preventDefault();\r\n\r\n                $(\'.assetImportResults\').html(\'<img sty" +
                    "le=\"filter: var(--icon-filter);\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The Validate button only calls the validate action; on success it shows a green
            // message and sets valid so that the next Import click skips revalidation, and on
            // failure it shows the reply in red and clears the file name box.
            @__w.Write("img/spinnerLarge.gif\" alt=\"please wait...\"/>\');\r\n\r\n                $.get(\'");
            @__w.Write(LS.General.PathPrefix());
            // The closing handler makes a click on the read-only file name box trigger a click on
            // the hidden file input, so either control opens the file picker.
            @__w.Write("Configuration/DatabaseOptions/Options.aspx?action=assetimports&type=validate\', \'\', func" +
                    "tion (data) {\r\n                    if (data.indexOf(\'Everything checked out.\') >= 0) " +
                    "{\r\n                        $(\'.assetImportResults\').html(\'<span style=\"color:green;\">E" +
                    "verything checked out.</span>\');\r\n                        valid = true;\r\n               " +
                    "         /*re-enable this if you\'d like to enforce validate before import\r\n               " +
                    "         $(\'#btnImportAssets\').removeClass(\"ui-state-disabled\");\r\n                      " +
                    "  $(\'#btnImportAssets\').prop(\'disabled\', false);\r\n                        */\r\n              " +
                    "      } else {\r\n                        $(\'.assetImportResults\').html(\'<span class=\"rre" +
                    "d\">\' + data + \'</span>\');\r\n                        valid = false;\r\n                      " +
                    "  $(\'.TextbrowseOverlap\').val(\'\');\r\n                    }\r\n                });\r\n            " +
                    "});\r\n        });\r\n\r\n        $(document).on(\'click\', \'.TextbrowseOverlap \', function () {" +
                    "\r\n            $(\'.FileImportAssets\').trigger(\'click\');\r\n        });\r\n    </script>\r\n    " +
                    " \r\n     \r\n<style type=\"text/css\">     \r\n    .menuleft {\r\n        width: 130px;\r\n        po" +
                    "sition: fixed;          \r\n        height:100%;\r\n\t\tborder-right: 1px solid #B6B6B6;  " +
                    "\r\n\t\tz-index: 5; \r\n\t\tbackground-color: white;   \r\n\t\t\t    \r\n    }\r\n        \r\n    .menulef" +
                    "t td.stippel {\r\n        padding-left: 2px;\r\n    } \r\n        \r\n    .menuleft td.configh" +
                    "eader {   \r\n        padding: 0px;\r\n        font-size: 13px;\r\n        height: 28px;\r\n    " +
                    "    padding-left: 5px;\r\n    } \r\n        \r\n    .configbar \r\n    {\r\n        width: 900%;\r\n " +
                    "       position: fixed;\r\n        margin-left: ");
            // The three offsets follow the navigation width; with a width of 200 the config bar
            // gets a 210px margin, the import form 235px and the Browse button sits at left 120px.
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(LS.General.GetNavigationLeftWidth() + 10)));
            @__w.Write("px;\r\n        float: left;\r\n        z-index: 15;\r\n        margin-top: -1px;\r\n    }" +
                    "     \r\n        \r\n    #frmImportAssets \r\n    {\r\n        position: fixed;\r\n        ma" +
                    "rgin-top: 45px;\r\n        width: 100%;\r\n        clear: both;\r\n        margin-left: ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(LS.General.GetNavigationLeftWidth() + 35)));
            // The file input has opacity 0 and z-index 2, so it stays clickable while staying
            // invisible; the mouseenter and mouseleave handlers in the script copy the hover
            // effect onto #ButtonBrowseOverlap.
            @__w.Write("px;\r\n    }\r\n    .FileImportAssets {\r\n        opacity: 0;\r\n        z-index: 2;\r\n    }" +
                    "\r\n    .assetImportResults {\r\n        float: left;\r\n        width: 90%;\r\n        ov" +
                    "erflow-y: scroll;\r\n        border: 1px solid #B6B6B6;\r\n        max-width: 835px;\r\n   " +
                    " }\r\n    \r\n    .assetImportResults span {\r\n        float: left;\r\n        width: 100%;\r" +
                    "\n    }\r\n    #ButtonBrowseOverlap {\r\n        position: absolute;\r\n        left: ");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)(LS.General.GetNavigationLeftWidth() - 80)));
            @__w.Write("px;\r\n        top: -2px;\r\n        width: 70px;\r\n    }\r\n    \r\n    #uploadImportAssets {" +
                    "\r\n        width: 450px;\r\n        float: left;\r\n        position: relative;\r\n       " +
                    " height: 40px;\r\n    }\r\n\r\n    .TextbrowseOverlap {\r\n        cursor: pointer;\r\n    }\r\n    " +
                    ".FileImportAssets {\r\n        width: 100px;\r\n    }\r\n</style>\r\n");
        }
        
        /// <summary>
        /// Creates the read-only text box that shows the chosen file name and stores it in the
        /// TextbrowseOverlap field, so page code can reach it by that field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlTextbrowseOverlap() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.TextBox();
            }
            this.TextbrowseOverlap = @__ctrl;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            // Applies any theme skin from the page before the attributes below are set.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "TextbrowseOverlap";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("size", "24");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "TextbrowseOverlap stylish");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 160px;");
            // Read-only keeps the user from typing a path; the script writes the file name into it
            // and clears it after each request.
            @__ctrl.ReadOnly = true;
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the file input the script watches; it is stored in the FileImportAssets field,
        /// and its class list holds the FileImportAssets class that the jQuery selectors use.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputFile @__BuildControlFileImportAssets() {
            System.Web.UI.HtmlControls.HtmlInputFile @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputFile)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputFile))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputFile();
            }
            this.FileImportAssets = @__ctrl;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "FileImportAssets";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "file");
            @__ctrl.Size = 25;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "btn FileImportAssets stylish");
            // The accept value only guides the browser's file picker; the script's ".CSV" name
            // check is what decides whether the form is submitted.
            @__ctrl.Accept = "application/csv";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the div that the script fills with spinners and server replies; its class
        /// matches the selectors and CSS that size and scroll it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlassetImportResults() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.assetImportResults = @__ctrl;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "assetImportResults";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "assetImportResults");
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the three controls to the MainContent container in a fixed order: the file name box
        /// first, then the file input, then the results div. __RenderContent2 draws them by index,
        /// so changing this order puts each one in the wrong place in the markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.WebControls.TextBox @__ctrl1 = this.@__BuildControlTextbrowseOverlap();
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.Control @__parent1 = @__ctrl;
            System.Web.UI.HtmlControls.HtmlInputFile @__ctrl2 = this.@__BuildControlFileImportAssets();
            ((System.Web.UI.IParserAccessor)(@__parent1)).AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl3 = this.@__BuildControlassetImportResults();
            ((System.Web.UI.IParserAccessor)(@__parent1)).AddParsedSubObject(@__ctrl3);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        /// <summary>
        /// Writes the main body: the navigation frame, the config bar, the upload row, the two
        /// action buttons, the template download link and the results panel, placing the three
        /// child controls between literal markup.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n    <div id=\"navigationLeft\">\r\n        ");
            System.Web.UI.HtmlTextWriter @__o = @__w;
            // The navigation frame carries the Asset_all permission and three links, with the
            // current page's link marked with the "active" CSS class.
            LS.CustomControls.NavigationFrameControl @__ctrl1 = new LS.CustomControls.NavigationFrameControl();
            @__ctrl1.Text = "Basic actions";
            @__ctrl1.Permission = LS.Enums.Permission.Asset_all;
            LS.CustomControls.NavigationFrameControl @__parent1 = @__ctrl1;
            LS.CustomControls.LsControl[] @__ctrl2 = new LS.CustomControls.NavigationLinkControl[] {
                    new LS.CustomControls.NavigationLinkControl() {
                        Image = "addtab.png",
                        Text = "New asset",
                        Link = LS.General.PathPrefix() + "editasset.aspx?new=1"},
                    new LS.CustomControls.NavigationLinkControl() {
                        Image = "addloc.png",
                        Text = "New location",
                        Link = LS.General.PathPrefix() + "Map.aspx?new=1"},
                    new LS.CustomControls.NavigationLinkControl() {
                        CssClass = "active",
                        Image = "runreport.png",
                        Text = "Import assets",
                        Link = LS.General.PathPrefix() + "AssetsImport.aspx"}};
            @__parent1.Links = @__ctrl2;
            // The navigation and config bar controls are written straight to the output and are
            // not added to the control tree, so they take part in no later page events.
            @__o.Write(@__ctrl1);
            @__w.Write("\r\n    </div>\r\n\r\n    ");
            LS.CustomControls.LsConfigBarControl @__ctrl3 = new LS.CustomControls.LsConfigBarControl();
            @__ctrl3.Title = "Import Assets";
            // The config bar gets the title "Import Assets" and a help link for the page.
            @__ctrl3.OnlineHelp = "https://community.vendor.example/t5/managing-assets/importing-assets/ta-p/6431" +
                "2";
            LS.CustomControls.LsConfigBarControl @__parent2 = @__ctrl3;
            @__w.Write(@__ctrl3);
            @__w.Write("\r\n\r\n        <div id=\"frmImportAssets\">\r\n\r\n            <div id=\"uploadImportAssets\">\r" +
                    "\n                ");
            // Index 0 is the file name text box, added first in __BuildControlContent2.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n                <input id=\"ButtonBrowseOverlap\" title=\"");
            // The Browse button's tooltip is the string returned by LS.Tr.Do, written without HTML
            // encoding and followed by a period.
            @__w.Write(LS.Tr.Do("Drag & drop documents on the text area above to add multiple attachments at o" +
                    "nce"));
            @__w.Write(".\" type=\"button\" value=\"Browse\" class=\"btn infoIcon\"/>\r\n                ");
            // Index 1 is the hidden file input, rendered right after the visible Browse button so
            // that it overlaps it as the CSS intends.
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("      \r\n                <label id=\"msgImportAssets\" style=\"margin-left: 20px;\"></lab" +
                    "el>\r\n            </div>\r\n            \r\n            <a href=\"#\" style=\"height: 16px;\" i" +
                    "d=\"btnValidateImportAssets\" class=\"btn\" value=\"Validate Import\">Validate Import</a>\r" +
                    "\n            &nbsp;\r\n            <a href=\"#\" id=\"btnImportAssets\" class=\"btn\" value=" +
                    "\"Import Assets\"><img src=\"configuration/../images/runreport.png\" width=\"16\" height" +
                    "=\"16\" align=\"absbottom\" />&nbsp;Import Assets</a>\r\n            <br/><br/>\r\n           " +
                    " <a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("templates/ImportAssets.xlsx?");
            // The template link carries the same version query string as the stylesheet.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" target=\"_blank\"><img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/page_excel.png\" align=\"absmiddle\"/>&nbsp;Download import template</a>\r" +
                    "\n            &nbsp;\r\n            <img align=\"absmiddle\" class=\"infoImageBalloon\" sty" +
                    "le=\"cursor: help;\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The rel attribute holds HTML-escaped tips for the info icon: save as CSV, rows
            // holding only the three named columns are ignored, and dates must match the user's
            // format.
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1&lt;b&gt;After editing, save as" +
                    ":&lt;/b&gt; CSV (Comma delimited) (*.csv)&lt;br/&gt;&lt;b&gt;Rows with only \'OScode\', \'Asse" +
                    "ttype\' and \'State\' will be ignored.&lt;/b&gt;&lt;br/&gt;&lt;b&gt;Date format needs to be th" +
                    "e same as the current user\'s.&lt;/b&gt;\"/>\r\n            <br /><br />\r\n            ");
            // Index 2 is the results div, placed below the links.
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("\r\n       \r\n\r\n        </div>\r\n\r\n\r\n");
        }
        
        /// <summary>
        /// Sets the page-level options and registers both content templates by the placeholder
        /// names HeadContent and MainContent, which main.master must declare for the markup to
        /// appear.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(assetsimport_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/main.master";
            @__ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are both off, so post-backs on this page carry no
            // view state and are not checked against registered events.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is set here, before the templates are registered, so the values written
            // later at render time use the request's culture.
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        /// <summary>
        /// Runs the base setup, then builds the control tree, then attaches the shared dependency
        /// list saved by the constructor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(assetsimport_aspx.@__fileDependencies);
            // Switches on request validation for later reads of the request collections, such as
            // form values sent when the file form is submitted.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant, so every instance of this page type reports the same value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 109956569;
        }
        
        /// <summary>
        /// Hands the request to the base page pipeline without extra steps.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
    
    /// <summary>
    /// Serves ~/AssetNotFound.aspx on top of the AssetNotFound code-behind, filling only the
    /// MainContent placeholder with a fixed notice.
    /// </summary>
    public class assetnotfound_aspx : global::AssetNotFound, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public assetnotfound_aspx() {
            this.AppRelativeVirtualPath = "~/AssetNotFound.aspx";
            if ((assetnotfound_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[4];
                dependencies[0] = "~/AssetNotFound.aspx";
                dependencies[1] = "~/AssetNotFound.aspx.cs";
                dependencies[2] = "~/main.master";
                dependencies[3] = "~/main.master.cs";
                // As in the import page, the dependency list is built on first construction and
                // then shared through the static fields.
                assetnotfound_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                assetnotfound_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        /// <summary>
        /// Writes a centered box with an image and a fixed message; the only value that changes per
        /// request is the path prefix before the image URL.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <div style=\"border: 1px solid rgb(214, 214, 214);padding: 25px 50px 40px 50px;" +
                    "width: 410px;border-radius: 5px;box-shadow: 1px 1px 1px gray;position: relative;top:" +
                    " 200px;margin: auto;color: rgb(255, 126, 0);font-size: 18px;\">\r\n       <img style=\"" +
                    "float: left;margin-right: 15px;\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/pc_not_available.png\" /><span style=\"top: 10px;position: relative;\"> Could" +
                    " not find this asset in the database. It does not exist or might be deleted.</span>\r" +
                    "\n    </div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(assetnotfound_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The master page path is given without "~/", so it is resolved relative to this
            // page's location.
            @__ctrl.MasterPageFile = "main.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            // Only MainContent is registered, so this page leaves the master page's head
            // placeholder to its default content.
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(assetnotfound_aspx.@__fileDependencies);
            // Request validation is switched on here as on the import page.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 253599918;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
    
    /// <summary>
    /// Serves ~/quicksearch.aspx directly from Page with no code-behind; it asks for session state
    /// in read-only mode, and all of its logic runs inside the MainContent render method.
    /// </summary>
    public class quicksearch_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public quicksearch_aspx() {
            this.AppRelativeVirtualPath = "~/quicksearch.aspx";
            if ((quicksearch_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[3];
                dependencies[0] = "~/quicksearch.aspx";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/main.master.cs";
                quicksearch_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                quicksearch_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Exposes the current context's profile cast to DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false turns off automatic wiring of Page_* event methods, so only the explicit
        /// build and render methods take part.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Exposes the running application instance cast to the global_asax type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTitle1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTitle1));
        }
        /// <summary>
        /// Adds the JSON2 script to the head with the version query string, so each new version
        /// loads a fresh copy.
        /// </summary>
        private void @__RenderTitle1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/JSON2.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        /// <summary>
        /// Checks the role, runs the search and then writes the result table. Because the redirect
        /// for a single match happens here at render time, that decision is made after the master
        /// page has started rendering.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            // The role check runs before the query, so it comes first whatever "q" holds.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Assets_inventory);
            
            System.Data.DataTable t;
            int n;
            System.Data.DataRow r;
            // A missing or empty "q" skips the query and uses an empty table, which renders "0
            // items found" with no rows.
            if (((this.Request["q"] != null) 
                        && (this.Request["q"] != ""))) {
                string q;
                string b;
                // Two patterns are passed: "abc" gives @q "abc%" for a prefix match and @qf
                // "%abc%" for a match anywhere in the text.
                q = (this.Request["q"] + "%");
                b = ("%" + (this.Request["q"] + "%"));
                // The table comes from LS.DB.ExecuteObject with the name "web50fullsearch", a true
                // flag and both parameters; the code below reads the columns searchfield, type,
                // line1, line2 and thumbnail from each row.
                t = LS.DB.ExecuteObject("web50fullsearch", true, LS.DB.NewDBParameter("@q", q), LS.DB.NewDBParameter("@qf", b));
            }
            else {
                t = new System.Data.DataTable();
            }
            // n counts rendered rows from 1, so the stripe test below marks the 2nd, 4th, 6th and
            // so on.
            n = 1;
            // Exactly one result skips the list and redirects to goto.aspx with that row's search
            // field, type and first line; with zero or several rows the list is rendered.
            if ((t.Rows.Count == 1)) {
                r = t.Rows[0];
                // The search field and first line are URL-encoded, while the type is added as its
                // string form through a null-conditional call.
                this.Response.Redirect((((("goto.aspx?s=" + System.Web.HttpUtility.UrlEncode(r["searchfield"].ToString())) 
                                + ("&t=" + r["type"]?.ToString())) 
                                + ("&l=" + System.Web.HttpUtility.UrlEncode(r["line1"].ToString())))));
            }
            @__w.Write("\r\n  <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n      <tr" +
                    ">\r\n        <td height=\"100%\" valign=\"top\" id=\"configcontenttable\"><table width=\"10" +
                    "0%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n          <tr>\r\n            <td cl" +
                    "ass=\"tabheader\">Results for search &quot;");
            // The query text is HTML-encoded when echoed in the heading, and the count is the
            // number of rows in the result table.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["q"]));
            @__w.Write("&quot; -\r\n                    ");
            @__w.Write(t.Rows.Count);
            @__w.Write("\r\n                    items found</td>\r\n          </tr>\r\n          <tr>\r\n         " +
                    "   <td><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n            " +
                    "  ");
            System.Data.DataRow row;
            for (System.Collections.IEnumerator enumerator = ((t).Rows).GetEnumerator(); enumerator.MoveNext(); ) {
                row = ((System.Data.DataRow)(enumerator.Current));
                @__w.Write("\r\n              <tr ");
                // With three results, n takes the values 1, 2 and 3, so only the middle row gets
                // class "ne".
                if (((n % 2) 
                            == 0)) {
                    @__w.Write("class=\"ne\" ");
                }
                @__w.Write(">\r\n                <td width=\"24\" height=\"24\" align=\"right\" valign=\"top\" c" +
                        "lass=\"lijntje\"><a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("goto.aspx?s=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(row["searchfield"].ToString()));
                @__w.Write("&amp;t=");
                // Each row repeats the same goto.aspx link three times, around the image, the
                // first line and the second line; the type is HTML-encoded and the other two
                // values URL-encoded.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(row["type"]));
                @__w.Write("&amp;l=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(row["line1"].ToString()));
                @__w.Write("\"> <img src=\"");
                // The image URL comes from MakeSearchImageOk with the thumbnail text and the type
                // converted to an int, so a type value that is not numeric throws here.
                @__w.Write(LS.General.MakeSearchImageOk(row["thumbnail"].ToString(), System.Convert.ToInt32(row["type"])));
                @__w.Write("\" border=\"0\" /></a></td>\r\n                <td valign=\"top\" class=\"lijntje\"><" +
                        "a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("goto.aspx?s=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(row["searchfield"].ToString()));
                @__w.Write("&amp;t=");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(row["type"]));
                @__w.Write("&amp;l=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(row["line1"].ToString()));
                @__w.Write("\" class=\"clicklink\"> ");
                // The first line is passed with the raw query to MakeLineok, and its return value
                // is written without further encoding.
                @__w.Write(LS.General.MakeLineok(row["line1"].ToString(), this.Request["q"]));
                // For rows of type "4", the thumbnail value is shown in small text after the first
                // line, but only when it differs from the first line; the type is compared as a
                // string.
                if (((row["Type"].ToString() == "4") 
                            && (row["line1"].ToString() != row["Thumbnail"].ToString()))) {
                    @__w.Write("&nbsp;<span class=\"sml\">(");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Thumbnail"]));
                    @__w.Write(")</span>");
                }
                @__w.Write("</a>&nbsp;<br />\r\n                  <span class=\"sml\"><a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("goto.aspx?s=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(row["searchfield"].ToString()));
                @__w.Write("&amp;t=");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(row["type"].ToString()));
                @__w.Write("&amp;l=");
                @__w.Write(System.Web.HttpUtility.UrlEncode(row["line1"].ToString()));
                @__w.Write("\"> ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(row["line2"]));
                @__w.Write("</a>&nbsp;</span></td>\r\n              </tr>\r\n              ");
                // Incremented once per rendered row, after the stripe test has used the current
                // value.
                n = (n + 1);
            }
            @__w.Write("\r\n            </table></td>\r\n          </tr>\r\n        </table></td>\r\n      </tr>" +
                    "\r\n    </table>\r\n");
        }
        
        /// <summary>
        /// Registers the head and main content templates against main.master with view state and
        /// event validation off and the culture set first, as the import page does.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(quicksearch_aspx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/main.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlTitle1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Builds the tree and attaches the shared dependencies only; unlike the other two pages it
        /// makes no call to ValidateInput.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(quicksearch_aspx.@__fileDependencies);
            // Request validation is turned off for this page, so the "q" value reaches the code
            // without ASP.NET's input check.
            // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -598591119;
        }
        
        /// <summary>
        /// Hands the request to the base page pipeline without extra steps.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
