/*
 * Serves the web-user configuration page as an HTTP handler built on the
 * configuration_WebUsers_Default base page, under the ~/configuration/Config.master master page.
 * The first instance records the page's file dependencies in static fields. FrameworkInitialize
 * then builds the control tree, which plugs two render delegates into the master's HeadContent and
 * MainContent placeholders. __RenderContent1 writes stylesheets and the client script that posts
 * setting changes to configuration/WebUsers/WebUserActions.aspx with an action query value.
 * __RenderContent2 writes the server, authentication, HTTPS, website access, login layout, popup
 * message and logged-on user sections from the base page's config, customlayout and sessions
 * members, pulling help text in through Server.Execute of InfoBlock.aspx.
 */
#pragma warning disable 1591

namespace ASP {
    using System.IO;
    using System.Linq;
    using System.Text;
    
    
    /// <summary>
    /// configuration_webusers_default_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class configuration_webusers_default_aspx : global::configuration_WebUsers_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true once the first instance has stored __fileDependencies, so later instances
        /// skip rebuilding the dependency list. It is static, so every instance of this page type
        /// in the application domain shares it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list returned by GetWrappedFileDependencies.
        /// FrameworkInitialize passes it to AddWrappedFileDependencies on every request, so it must
        /// be assigned before the first request reaches that method. The constructor guarantees
        /// this, because it fills the field before any request is processed.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the app-relative path on every instance. The first construction also builds the six
        /// dependency paths: the page markup, its code file, both master pages and their code
        /// files. Those paths are wrapped once and stored in __fileDependencies. Every later
        /// instance reuses the stored result instead of wrapping the array again.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_webusers_default_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/configuration/WebUsers/Default.aspx";
            // Only the first construction enters this block. After that the static flag is true,
            // and the array below is never built again.
            if ((global::ASP.configuration_webusers_default_aspx.@__initialized == false)) {
                dependencies = new string[6];
                dependencies[0] = "~/configuration/WebUsers/Default.aspx";
                dependencies[1] = "~/configuration/Config.master";
                dependencies[2] = "~/configuration/Config.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/configuration/WebUsers/Default.aspx.cs";
                // Wraps the array a single time. The result is shared, unchanged, by every request
                // through AddWrappedFileDependencies.
                global::ASP.configuration_webusers_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is raised only after the wrapped list has been assigned. An instance on
                // the same thread that finds it true therefore also finds __fileDependencies set.
                global::ASP.configuration_webusers_default_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Serves as the build method of the HeadContent template. It adds no child controls to the
        /// container. Instead it installs a render delegate, so whatever __RenderContent1 writes
        /// becomes the container's output when the page renders.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head section. It first emits the color picker CSS and script, plus the
        /// dynamic WebsiteAccessGroups stylesheet and script. After those comes an inline style
        /// block and the inline script that drives every interactive part of MainContent. Each
        /// server URL inside the script is assembled by splicing PathPrefix() between literal
        /// fragments. This is why the literal is broken up at every $.post or $.get target.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <link rel=\"stylesheet\" media=\"screen\" type=\"text/css\" href=\"");
            // Every asset URL is written as the PathPrefix() result followed by a fixed relative
            // path. Changing the prefix therefore moves all links on the page together.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/colorpicker/colorpicker.css\" />\r\n    <script type=\"text/javascript\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/colorpickerv2.js\"></script>\r\n    <link type=\"text/css\" rel=\"stylesheet\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/WebsiteAccessGroups.css.aspx?");
            // The web version string from GetWebversion(false) is HTML-encoded and written as the
            // query string of the dynamic CSS resource. The script link below uses the same call,
            // so both URLs vary with the same value.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\"/>\r\n    <script type=\"text/javascript\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/WebsiteAccessGroups.js.aspx?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // This literal sets up the editable #tsysWebroles grid. Cells marked lock or dummy are
            // excluded. An edit is validated first. A NetBIOS value containing a dot asks for
            // confirmation, after a leading character is stripped when the field has the
            // windowslogin class. The whole row is then sent as JSON built by GetSubmitJSONrowUn,
            // with the table id as action. The intercept callback parses the reply and puts
            // AddedRows[0][0] back into the cell in both branches; when Error is set it also shows
            // Emsg. The literal then starts wiring each .colorSelect field to the color picker.
            @__w.Write("\"></script>\r\n    <title>Website Access | Configuration</title>\r\n    <style type=\"text/css" +
                    "\">\r\n        #customlayouttbl td {\r\n            border: 1px solid #B6B6B6;\r\n            " +
                    "font-size: 12px;\r\n            padding: 4px 7px;\r\n            text-align: left;\r\n     " +
                    "   }\r\n\r\n            #customlayouttbl td td {\r\n                border: none !import" +
                    "ant;\r\n                padding: 0px;\r\n            }\r\n\r\n        #customlayouttbl td" +
                    " {\r\n            font-weight: bold;\r\n        }\r\n\r\n        .colorSelect {\r\n           " +
                    " cursor: pointer;\r\n            width: 23px\r\n        }\r\n\r\n        #headerbgexampl" +
                    "e, #footerbgexampl, #loginmessagediv {\r\n            min-width: 100px;\r\n        }\r\n\r\n" +
                    "        table#serverinfotbl {\r\n            width: 1365px;\r\n        }\r\n        table#" +
                    "serverinfotbl > tbody > tr > td:first-child {\r\n            width: 10%;\r\n        }\r" +
                    "\n    </style>\r\n    <script type=\"text/javascript\">\r\n        window.tables = new Ar" +
                    "ray();\r\n        $(document).ready(function () {\r\n\r\n            //set menu act\r\n   " +
                    "         $(\"#navigationLeft a#webaccess\").addClass(\"active\");\r\n            //Config " +
                    "tables\r\n\r\n            //   window.tables = MakeConfigtablesArray(\"#tsysWebroles\", \"" +
                    "WebUserActions.aspx\");\r\n            $(\"#tsysWebroles tr td:not(.lock, .dummy)\").editab" +
                    "le(\"WebUserActions.aspx\",\r\n                {\r\n\r\n                    height: \"16px\",\r\n   " +
                    "                 \"submitdata\": function (value, settings) {\r\n\r\n\r\n\r\n\r\n       " +
                    "                 //get action\r\n                        var act = $(this).closest(\"ta" +
                    "ble\").attr(\"id\");\r\n\r\n\r\n\r\n                        return GetSubmitJSONrowUn(this, act); /" +
                    "/get and return jsonRow data\r\n                    },\r\n                    onerror: fun" +
                    "ction (settings, original, xhr) { CustomAlert(xhr.responseText, \"Error\", \"error\"); },\r\n" +
                    "                    \"select\": true,\r\n                    \"tooltip\": \"Click to edit\",\r" +
                    "\n                    \"onsubmit\": function (settings, original) {\r\n\r\n               " +
                    "         //var input = $(this).children().first();\r\n                        $(this).ch" +
                    "ildren().first().attr(\"class\", $(this).parent().attr(\"class\"));\r\n                      " +
                    "  $(this).children().first().addClass(\"nospecialsigns\"); //auto add specialsign checkin" +
                    "g\r\n\r\n                        //Validate !!!\r\n                        $(this).validat" +
                    "e();\r\n                        var isValid = $(this).valid();\r\n                        i" +
                    "f (!isValid) return false;\r\n\r\n                        var val = $(\".netbios\", this).attr(" +
                    "\"value\") || \"\";\r\n                        var t = val[0] != \".\";\r\n                    " +
                    "    if ($(\".netbios\", this).hasClass(\"windowslogin\")) val = val.substr(1, val.length);\r\n" +
                    "                        if (val.indexOf(\".\") != -1) {\r\n\r\n                            s" +
                    "ettings.onblur = \"ignore\"; //LOST FOCUS FIX\r\n                            var v = confir" +
                    "m(\"A netbiosname normally doesn\'t contains a \'.\',\\n\\r are you sure this is correct?\")" +
                    ";\r\n                            // var v = Confirmdialog(\"A netbiosname normally doesn" +
                    "\'t contains a \'.\',\\n\\r are you sure this is correct?\"); \r\n                           " +
                    " if (!v) isValid = false;\r\n                        }\r\n                        retu" +
                    "rn (isValid);\r\n                    },\r\n                    \"callback\": function (da" +
                    "ta) {\r\n                        HighlightObject(this); //animate\r\n                    }," +
                    "\r\n                    data: function (data) {\r\n                        return data;\r\n " +
                    "                   },\r\n                    intercept: function (jsondata) {\r\n         " +
                    "               var obj = jQuery.parseJSON(jsondata);\r\n\r\n\r\n                        /" +
                    "/ do something with obj.status and obj.other\r\n\r\n                        if (!obj.Error" +
                    ") {\r\n                            var v = obj.AddedRows[0][0];\r\n                       " +
                    "     return (v);\r\n\r\n                        } else {\r\n\r\n\r\n                         " +
                    "   CustomAlert(obj.Emsg, \"Error\", \"error\");\r\n                            return (obj" +
                    ".AddedRows[0][0]);\r\n                        }\r\n                    }\r\n\r\n            " +
                    "    });\r\n\r\n            $(\'.colorSelect\').each(function () {\r\n                var dit =" +
                    " $(this);\r\n                initiateColorpicker(dit, function (colpkr) {\r\n               " +
                    "     $.post(\'");
            // A color chosen in the picker is posted with action loginlayout. The field id goes as
            // name, and the background color converted by rgb2hex goes as value. A successful
            // reply's AddedRows[0] is handed to showCustomLayout to redraw the preview.
            @__w.Write(LS.General.PathPrefix());
            // Sets up the rich-text editor on #loginmessage; its change event saves through
            // changeLoginLayout. GetSubmitJSONrowUn gathers each cell of the edited row that has a
            // non-empty axis attribute, holds no form, and is not the cell being edited. Each
            // value is escaped backslashes first, then quotes, so a cell axis Name holding a"b
            // adds "Name":"a\"b",. It then appends originalvalue from the cell's revert text,
            // row_id when the row has an id, a checkbox as 1 or 0 or a select's value, and finally
            // the action. The assembled string is parsed into an object.
            @__w.Write("configuration/WebUsers/WebUserActions.aspx?action=loginlayout\', { name: dit.attr(\'i" +
                    "d\'), value: rgb2hex(dit.css(\'backgroundColor\')) }, function (data) {\r\n             " +
                    "           data = JSON.parse(data);\r\n                        if (data.Error) CustomA" +
                    "lert(data.Emsg, \'Error\', \'error\');\r\n                        else showCustomLayout(dat" +
                    "a.AddedRows[0]);\r\n                    });\r\n                });\r\n            });\r\n\r\n" +
                    "            $(\'#loginmessage\').cleditor({\r\n                width: \'420px\',\r\n                " +
                    "height: \'200px\',\r\n                controls:\r\n                    \"bold italic underli" +
                    "ne strikethrough subscript superscript font removeformat | undo redo | \" +\r\n              " +
                    "      \"link unlink | cut copy paste pastetext | source\"\r\n            });\r\n            $(\"" +
                    "#loginmessage\").cleditor().change(function () { changeLoginLayout($(\"#loginmessage\")); " +
                    "});\r\n\r\n            $(\'#loginmessageposition\').LSSlimSelect(false);\r\n        });\r\n\r\n\r" +
                    "\n\r\n\r\n        /* This function find closest table row and returns JSON data (td.tit" +
                    "le:value) */\r\n        function GetSubmitJSONrowUn(from, action) {\r\n\r\n\r\n            //f" +
                    "rom = this\r\n            //get table Json\r\n            var row = \"\";\r\n            $(f" +
                    "rom).closest(\"tr\").map(function () {\r\n                return $(this).find(\'td\').map(func" +
                    "tion () {\r\n                    var title = $(this).attr(\"axis\");\r\n\r\n\r\n                " +
                    "    var v = $(this).html().replace(/\\\\/g, \"\\\\\\\\\"); // replace escape char !!!\r\n     " +
                    "               v = v.replace(/\"/g, \'\\\\\"\'); // replace \" char !!!\r\n                 " +
                    "   //alert(title +\"--\"+$(this).has(\'form\').length);\r\n                    //alert($(f" +
                    "rom).html());\r\n\r\n                    if ((title != undefined && title != \"\") && $(th" +
                    "is).has(\'form\').length == 0 && $(this).index() != $(from).index()) { //IE7 title BUG \"\"" +
                    "\r\n\r\n                        row += \'\"\' + $.trim(title) + \'\":\"\' + $.trim(v) + \'\",\';" +
                    " //FIX \",,\"\r\n                        return \'\"\' + $.trim(title) + \'\":\"\' + $.trim(v)" +
                    " + \'\",\';\r\n                    }\r\n                }).get();\r\n            }).get();\r\n   " +
                    "         //Add original value=>PK issues\r\n            var orv = $.trim(from.revert).re" +
                    "place(/\\\\/g, \"\\\\\\\\\");\r\n            orv = orv.replace(/\"/g, \'\\\\\"\'); // replace \" char" +
                    " !!!\r\n            row += \'\"originalvalue\":\"\' + orv + \'\",\';\r\n\r\n            //addrowid\r" +
                    "\n            var rowid = $(from).closest(\"tr\").attr(\"id\");\r\n            if (rowid != un" +
                    "defined) row += \'\"row_id\":\"\' + rowid + \'\",\';\r\n\r\n\r\n            //if is checkbox or se" +
                    "lect ADD value\r\n            if ($(from).is(\"input:checkbox\")) {\r\n                var va" +
                    "lue = $(from).prop(\"checked\") ? 1 : 0;\r\n                row += \'\"\' + $(from).prop(\"title\"" +
                    ") + \'\":\"\' + value + \'\",\';\r\n            } else if ($(from).is(\"select\")) {\r\n            " +
                    "    var value = $(from).val();\r\n                row += \'\"\' + $(from).prop(\"title\") + \'\"" +
                    ":\"\' + value + \'\",\';\r\n            }\r\n\r\n            row += \'\"action\":\"\' + $.trim(acti" +
                    "on) + \'\"}\'; //Add action\r\n            var ret = \"{\" + row;\r\n\r\n\r\n\r\n            ret " +
                    "= $.parseJSON(ret);\r\n\r\n            return ret;\r\n        }\r\n\r\n        $(document).on(" +
                    "\'change\', \'#enableHttps\', function (e) {\r\n            var value = $(this).is(\":checke" +
                    "d\");\r\n\r\n            $(\"#httpsPort\").prop(\"disabled\", !value);\r\n            $.post(\"" +
                    "");
            // This #enableHttps change handler enables the port box only while the checkbox is
            // checked. It then posts toggleHttps with the checked state as true or false in the
            // query string.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/WebUsers/WebUserActions.aspx?action=toggleHttps&value=\" + value);\r\n  " +
                    "      });\r\n\r\n        $(document).on(\'change\', \'#adminlogin\', function () {\r\n       " +
                    "     var element = $(this);\r\n            $.post(\'");
            // The #adminlogin change handler posts action customlogin with an adm value of 1 or 0,
            // taken from the current checked state of #adminlogin.
            @__w.Write(LS.General.PathPrefix());
            // Error codes from the reply are turned into messages. ex1 (still signed in as the
            // built-in admin) and ex3 (no other user has configuration permission) are shown as
            // errors, and any other Emsg is shown as it is. On any error the checkbox is forced
            // back to checked. The code ex2 shows an informational warning without undoing the
            // change.
            @__w.Write("configuration/WebUsers/WebUserActions.aspx?action=customlogin\', { adm: (element.att" +
                    "r(\'id\') == \'customlogin\' && element.prop(\'checked\') ? \'1\' : ($(\'#adminlogin\').prop" +
                    "(\'checked\') ? \'1\' : \'0\')) }, function (data) {\r\n                data = JSON.parse(da" +
                    "ta);\r\n                if (data.Error) {\r\n                    CustomAlert(data.Emsg ===" +
                    " \'ex1\' ? \'You can\\\'t turn this off while being logged in as Built-in admin.\' : (data.Ems" +
                    "g === \'ex3\' ? \'No other users seem to have website configuration permissions.\' : data.Em" +
                    "sg), \'Error\', \'error\');\r\n                    element.prop(\'checked\', true);\r\n        " +
                    "        }\r\n                if (data.Emsg === \'ex2\') CustomAlert(\'No other users seem" +
                    " to have website configuration permissions. Make sure you either add this role to a user" +
                    " <br/> or have got Windows groups or users configured for a role with this permission." +
                    "\', \'Info\', \'info\');\r\n            });\r\n        });\r\n\r\n        $(document).on(\'chang" +
                    "e\', \'#showbanner\', function () { bannerChange($(this)); });\r\n        $(document).on(\'" +
                    "change\', \'#banner\', function () { bannerChange($(this)); });\r\n        function banner" +
                    "Change(element) {\r\n            $.post(\'");
            // bannerChange runs for both #showbanner and #banner. It always posts the two values
            // together, the checkbox as 1 or 0 and the chosen file name, so saving one never drops
            // the other.
            @__w.Write(LS.General.PathPrefix());
            // The preview button takes the chosen banner name and loads it from customdata. If the
            // name is empty, it shows a "No filename" alert and makes no request.
            @__w.Write("configuration/WebUsers/WebUserActions.aspx?action=setbanner\', { showbanner: ($(\'#sho" +
                    "wbanner\').prop(\'checked\') ? \'1\' : \'0\'), banner: $(\'#banner\').val() }, function (data" +
                    ") {\r\n                data = JSON.parse(data);\r\n                if (data.Error) CustomAl" +
                    "ert(data.Emsg, \'Error\', \'error\');\r\n            });\r\n        }\r\n        $(document).on(" +
                    "\'click\', \'#showbannerexample\', function (e) {\r\n            e.preventDefault();\r\n     " +
                    "       if ($(\'#banner\').val() != \'\') $.get(\'");
            // The fetched banner content is shown in a confirm dialog. A failed request reports
            // "File not found."
            @__w.Write(LS.General.PathPrefix());
            // When a field in the layout table loses focus, the header and footer heights are
            // forced to integers; a value parseInt can't read becomes 35. Leaving the message
            // editor first clicks its "Show Rich Text" button. Selects and checkboxes save on
            // change, with checkboxes sending 1 or 0. changeLoginLayout skips .colorSelect fields,
            // since the picker callback saves those. It shows the height warnings outside 16 to
            // 75, so 80 or 12 shows the warning but is still posted.
            @__w.Write("customdata/\' + $(\'#banner\').val(), function (data) {\r\n                CustomConfirm" +
                    "dialog(data, function (conf) {\r\n                }, \'2\');\r\n            }).fail(functio" +
                    "n () {\r\n                CustomAlert(\'File not found.\', \'Error\', \'error\');\r\n            " +
                    "});\r\n            else CustomAlert(\'No filename filled in.\', \'Error\', \'error\');\r\n     " +
                    "   });\r\n        $(document).on(\'focusout\', \'#customlayouttbl input[type=\"text\"], #cu" +
                    "stomlayouttbl textarea, #customlayouttbl iframe\', function (e) {\r\n            if ($(thi" +
                    "s).attr(\'id\') === \'loginheaderheight\' || $(this).attr(\'id\') === \'loginfooterheight\') {" +
                    "\r\n                $(this).val(parseInt($(this).val()));\r\n                if ($(this).v" +
                    "al() === \'NaN\') $(this).val(\'35\');\r\n            }\r\n            else if ($(this).attr(" +
                    "\'id\') === \'loginmessage\') {\r\n                $(\'#customlayouttbl .cleditorButton[title" +
                    "=\"Show Rich Text\"]\').trigger(\'click\');\r\n            }\r\n            changeLoginLayout(" +
                    "$(this));\r\n        });\r\n        $(document).on(\'change\', \'#customlayouttbl select\', f" +
                    "unction (e) {\r\n            changeLoginLayout($(this));\r\n        });\r\n        $(docume" +
                    "nt).on(\'change\', \'#customlayouttbl input[type=\"checkbox\"]\', function (e) {\r\n            c" +
                    "hangeLoginLayout($(this), $(this).prop(\'checked\') ? 1 : 0);\r\n        });\r\n        fun" +
                    "ction changeLoginLayout(element, val) {\r\n            if (!element.hasClass(\'colorSelect" +
                    "\')) {\r\n                if (parseInt($(\'#loginheaderheight\').val()) > 75 || parseInt($(\'#l" +
                    "oginheaderheight\').val()) < 16) $(\'#loginheaderheightwarning\').show();\r\n              " +
                    "  else $(\'#loginheaderheightwarning\').hide();\r\n                if (parseInt($(\'#loginfo" +
                    "oterheight\').val()) > 75 || parseInt($(\'#loginfooterheight\').val()) < 16) $(\'#loginfoot" +
                    "erheightwarning\').show();\r\n                else $(\'#loginfooterheightwarning\').hide();" +
                    "\r\n                $.post(\'");
            // Every layout field is posted under its element id through action loginlayout. An
            // explicit val argument (checkbox 1 or 0) takes precedence over the element's trimmed
            // text.
            @__w.Write(LS.General.PathPrefix());
            // On success the field's text is trimmed in place and the preview is rebuilt from
            // AddedRows[0]. Pressing Enter in a layout input blurs it, and the focusout handler
            // then saves it. showCustomLayout reads a positional row from the reply.
            @__w.Write("configuration/WebUsers/WebUserActions.aspx?action=loginlayout\', { name: element.at" +
                    "tr(\'id\'), value: (val === undefined ? element.val().trim() : val.toString().trim()" +
                    ") }, function (data) {\r\n                    data = JSON.parse(data);\r\n                 " +
                    "   if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    els" +
                    "e {\r\n                        element.val(element.val().trim());\r\n                       " +
                    " showCustomLayout(data.AddedRows[0]);\r\n                    }\r\n                });\r\n    " +
                    "        }\r\n        }\r\n        $(document).on(\'keyup\', \'#customlayouttbl input\', funct" +
                    "ion (e) {\r\n            if (e.which === 13) $(this).blur();\r\n        });\r\n        functi" +
                    "on showCustomLayout(row) {\r\n            $(\'#headerbgexample\').parent().html(\'<div id=\"h" +
                    "eaderbgexample\" style=\"width: 350px; height: \' + row[1] + \'px; margin-top: 5px; background" +
                    ": \' + (row[2] != \'\' ? (\'url(");
            // Index 1 of the row sets the header height. A non-empty index 2 makes the header
            // background a repeated customdata image; otherwise index 3 gives the background
            // color.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("customdata/\' + row[2] + \') repeat\') : row[3]) + \';\"><img id=\"loginlogoexample\" heigh" +
                    "t=\"\' + row[1] + \'\" alt=\"\" src=\"");
            // Index 0 of the row is the logo file name, loaded from customdata.
            @__w.Write(LS.General.PathPrefix());
            // Index 6 of the row sets both the footer's line-height and its height, so single-line
            // footer text stays vertically centered.
            @__w.Write("customdata/\' + row[0] + \'\"/></div>\');\r\n            $(\'#footerbgexample\').parent().ht" +
                    "ml(\'<div id=\"footerbgexample\" style=\"padding: 0px 5px; font-weight: normal; line-height" +
                    ": \' + row[6] + \'px; height: \' + row[6] + \'px; margin-top: 5px; background: \' + (row[7] != \'" +
                    "\' ? (\'url(");
            // A non-empty index 7 of the row is used as the footer background image; otherwise
            // index 8 gives the background color. Index 5 is the footer text color and index 4 the
            // footer text.
            @__w.Write(LS.General.PathPrefix());
            // Index 9 of the row is the message HTML and index 10 its color. Indexes 12, 13 and 11
            // hide the header, footer and message preview when they equal the string 0. The
            // message is pinned 15px from the bottom when the position select reads 2 and from the
            // top otherwise, matching what __RenderContent2 writes.
            @__w.Write("customdata/\' + row[7] + \') repeat\') : row[8]) + \'; color: \' + row[5] + \';\">\' + row" +
                    "[4] + \'</div>\');\r\n            $(\'#loginmessagediv\').css({ \'color\': row[10], \'max-height" +
                    "\': \'135px\', \'max-width\': \'250px\', \'overflow\': \'auto\' }).html(row[9]);\r\n            if (ro" +
                    "w[12] === \'0\') $(\'#headerbgexample\').hide();\r\n            else $(\'#headerbgexample\').sh" +
                    "ow();\r\n            if (row[13] === \'0\') $(\'#footerbgexample\').hide();\r\n            else $(" +
                    "\'#footerbgexample\').show();\r\n            if (row[11] === \'0\') $(\'#loginmessagediv\').hide()" +
                    ";\r\n            else $(\'#loginmessagediv\').show();\r\n            if ($(\'#loginmessagepositi" +
                    "on\').val() === \'2\') $(\'#loginmessagediv\').css({ \'bottom\': \'15px\', \'top\': \'auto\' });\r\n        " +
                    "    else $(\'#loginmessagediv\').css({ \'bottom\': \'auto\', \'top\': \'15px\' });\r\n        }\r\n\r\n        $" +
                    "(document).on(\'change\', \'#enableHttps\', function (e) {\r\n            var value = $(this" +
                    ").is(\":checked\");\r\n\r\n            $(\"#httpsPort\").prop(\"disabled\", !value);\r\n            $" +
                    ".post(\"");
            // This #enableHttps handler posts the same toggleHttps request. It also reveals
            // #enableHttpsChange, the notice that the IIS Express service must restart before the
            // change takes effect.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/WebUsers/WebUserActions.aspx?action=toggleHttps&value=\" + value);\r\n   " +
                    "         $(\'#enableHttpsChange\').show();\r\n        });\r\n\r\n        $(document).on(\'change" +
                    "\', \'#httpsPort\', function (e) {\r\n            var value = $(this).val();\r\n            $.po" +
                    "st(\"");
            // A #httpsPort change posts action changeHttpsPort with the box's raw value in the
            // query string.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("configuration/WebUsers/WebUserActions.aspx?action=changeHttpsPort&value=\" + value);\r" +
                    "\n        });\r\n\r\n        $(document).on(\'click\', \'#clearwebsiteaccess\', function (e) {\r" +
                    "\n            e.preventDefault();\r\n            CustomConfirmdialog(\'Are you sure you wa" +
                    "nt to give everyone access to the Miletra website?\', function (data) {\r\n            " +
                    "    if (data) {\r\n                    $.post(\'");
            // After the user confirms, clearwebsiteaccess is posted with no groups parameter.
            @__w.Write(LS.General.PathPrefix());
            // On success the group list is reset to page 0 with empty name and -1 found and UAC
            // filters before ReloadWebsiteAccessGroups refreshes #websiteAccessGroupsWrap. The
            // clear-selected handler does nothing but alert when no .websiteAccessGroupsCheckbox
            // is checked.
            @__w.Write("configuration/WebUsers/WebUserActions.aspx?action=clearwebsiteaccess\', function (dat" +
                    "a) {\r\n                        data = JSON.parse(data);\r\n                        if (" +
                    "data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                        else " +
                    "{\r\n                            $(\'.fakeWebsiteAccessGroupsHeader\').attr(\'data-page\', " +
                    "\'0\');\r\n                            $(\'.websiteAccessGroupsNameFilter\').val(\'\');\r\n      " +
                    "                      $(\'.websiteAccessGroupsFoundFilter\').val(\'-1\');\r\n             " +
                    "               $(\'.websiteAccessGroupsUacFilter\').val(\'-1\');\r\n                       " +
                    "     ReloadWebsiteAccessGroups($(\'#websiteAccessGroupsWrap\'));\r\n                      " +
                    "  }\r\n                    });\r\n                }\r\n                else return false;\r" +
                    "\n            });\r\n        });\r\n\r\n        $(document).on(\'click\', \'#clearwebsiteaccess" +
                    "selected\', function (e) {\r\n            e.preventDefault();\r\n            if ($(\'.websit" +
                    "eAccessGroupsCheckbox:checked\').length === 0) {\r\n                CustomAlert(\'No group" +
                    "s selected.\', \'Info\', \'info\')\r\n            }\r\n            else {\r\n                " +
                    "CustomConfirmdialog(\'Are you sure you want to remove website access for these groups?" +
                    "\', function (data) {\r\n                    if (data) {\r\n                        $.post(\'" +
                    "");
            // The same clearwebsiteaccess action is reused for a partial clear.
            @__w.Write(LS.General.PathPrefix());
            // The groups value comes from the .selectedAccesGroups field inside the wrapper, not
            // from the checkboxes directly. Success resets the same filters and page before
            // reloading. The per-row delete handler stops propagation so the click doesn't reach
            // row handlers, and reads the group id from the row's data-groupid.
            @__w.Write("configuration/WebUsers/WebUserActions.aspx?action=clearwebsiteaccess\', { groups: $(" +
                    "\'#websiteAccessGroupsWrap .selectedAccesGroups\').val() }, function (data) {\r\n          " +
                    "                  data = JSON.parse(data);\r\n                            if (data" +
                    ".Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                            else " +
                    "{\r\n                                $(\'.fakeWebsiteAccessGroupsHeader\').attr(\'data-page\'" +
                    ", \'0\');\r\n                                $(\'.websiteAccessGroupsNameFilter\').val(\'\');\r\n    " +
                    "                            $(\'.websiteAccessGroupsFoundFilter\').val(\'-1\');\r\n          " +
                    "                      $(\'.websiteAccessGroupsUacFilter\').val(\'-1\');\r\n                 " +
                    "               ReloadWebsiteAccessGroups($(\'#websiteAccessGroupsWrap\'));\r\n                " +
                    "            }\r\n                        });\r\n                    }\r\n                 " +
                    "   else return false;\r\n                });\r\n            }\r\n        });\r\n\r\n        $" +
                    "(document).on(\'click\', \'.deleteWebsiteAccessGroup\', function (e) {\r\n            e.preve" +
                    "ntDefault();\r\n            e.stopPropagation();\r\n            var groupId = $(this).clos" +
                    "est(\'tr\').attr(\'data-groupid\');\r\n            CustomConfirmdialog(\'Are you sure you want " +
                    "to remove website access for this group?\', function (data) {\r\n                if (dat" +
                    "a) {\r\n                    $.post(\'");
            // Deleting a single group posts its id as groups to clearwebsiteaccess.
            @__w.Write(LS.General.PathPrefix());
            // Unlike the clear handlers, a single delete only reloads the list and leaves the
            // filters and page as they are. #editwebsiteaccess opens StandardDialog on a
            // changewebsiteaccess URL.
            @__w.Write("configuration/WebUsers/WebUserActions.aspx?action=clearwebsiteaccess\', { groups: gro" +
                    "upId }, function (data) {\r\n                            data = JSON.parse(data);\r\n       " +
                    "                     if (data.Error) CustomAlert(data.Emsg, \'Error\', \'error\');\r\n      " +
                    "                      else ReloadWebsiteAccessGroups($(\'#websiteAccessGroupsWrap\'));\r\n  " +
                    "                      });\r\n                }\r\n                else return false;\r\n    " +
                    "        });\r\n        });\r\n\r\n        $(document).on(\'click\', \'#editwebsiteaccess\', fun" +
                    "ction (e) {\r\n            e.preventDefault();\r\n            StandardDialog(\'");
            @__w.Write(LS.General.PathPrefix());
            // With includewebsiteaccess=0, the dialog callback returns false on error so the
            // dialog stays open. It first removes any earlier .verror note, so only one message
            // shows. It returns true after reloading the list on success.
            @__w.Write("configuration/WebUsers/WebUserActions.aspx?action=changewebsiteaccess&includewebsite" +
                    "access=0\', \'Add Groups to Website Access\', function (data) {\r\n                data = " +
                    "JSON.parse(data);\r\n                if (data.Error) {\r\n                    $(\".ui-dial" +
                    "og-buttonpane .verror\").remove();\r\n                    $(\".ui-dialog-buttonpane\").pre" +
                    "pend(\"<div style=\'float: left;\' class=\'verror\' data-cy=\'errormessage\'>  <span class=\'" +
                    "rred\'>\" + data.Emsg + \"</span><br></div>\");\r\n                    return false;\r\n    " +
                    "            }\r\n                else {\r\n                    ReloadWebsiteAccessGroups" +
                    "($(\'#websiteAccessGroupsWrap\'));\r\n                    return true;\r\n                }" +
                    "\r\n            });\r\n        });\r\n\r\n        $(document).on(\'click\', \'#addcustomgroup" +
                    "\', function (e) {\r\n            e.preventDefault();\r\n            StandardDialog(\'");
            // #addcustomgroup uses the same dialog pattern as the edit button, pointed at action
            // addcustomgroup.
            @__w.Write(LS.General.PathPrefix());
            // The error handling matches the edit dialog: the latest message replaces the old one
            // and the dialog stays open until a reply without Error arrives.
            @__w.Write("configuration/WebUsers/WebUserActions.aspx?action=addcustomgroup\', \'Add Custom User " +
                    "or Group to Website Access\', function (data) {\r\n                data = JSON.parse(d" +
                    "ata);\r\n                if (data.Error) {\r\n                    $(\".ui-dialog-buttonpa" +
                    "ne .verror\").remove();\r\n                    $(\".ui-dialog-buttonpane\").prepend(\"<div sty" +
                    "le=\'float: left;\' class=\'verror\' data-cy=\'errormessage\'>  <span class=\'rred\'>\" + data." +
                    "Emsg + \"</span><br></div>\");\r\n                    return false;\r\n                }\r\n   " +
                    "             else {\r\n                    ReloadWebsiteAccessGroups($(\'#websiteAccessGr" +
                    "oupsWrap\'));\r\n                    return true;\r\n                }\r\n            });\r\n " +
                    "       });\r\n    </script>\r\n");
        }
        
        /// <summary>
        /// Serves as the build method of the MainContent template. It adds no child controls;
        /// instead it installs __RenderContent2 as the container's render delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the page body in a fixed order: server info table, custom login layout, login
        /// popup message, then logged-on users. Much of the markup depends on the base page's
        /// config row, customlayout values and sessions collection, plus on whether the request is
        /// authenticated. The layout and button ids written here are the ones the HeadContent
        /// script binds to, so renaming one side breaks the other.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            // Each section heading is an LsConfigBarControl written directly to the writer. Top is
            // set only on this first bar.
            @__w.Write(new LS.CustomControls.LsConfigBarControl { Title = "WebServer Security", Top = true });
            @__w.Write("\r\n    ");
            
            // Detects IIS Express by checking whether the lowercased process command line contains
            // iisexpress.config; a result other than -1 from InStr counts as found. The flag picks
            // the server label, the help blocks, and whether the HTTPS row appears.
            var expressVersion = LS.Strings.InStr(System.Environment.CommandLine.ToLowerInvariant(), "iisexpress.config") != -1;

            @__w.Write("\r\n    <table border=\"0\" cellspacing=\"4\" cellpadding=\"4\" id=\"serverinfotbl\">\r\n  " +
                    "  <tbody>\r\n        <tr>\r\n            <td valign=\"top\"><strong>Web server:</strong></" +
                    "td>\r\n            <td class=\"stippel\" valign=\"top\">");
            if (expressVersion) { 
            @__w.Write("IIS Express");
            } else { 
            // Outside IIS Express the SERVER_SOFTWARE server variable is HTML-encoded before it is
            // written.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request.ServerVariables["SERVER_SOFTWARE"]));
            }
            @__w.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\"" +
                    "><strong>Authentication:</strong></td>\r\n            <td class=\"stippel\" valign=\"to" +
                    "p\">\r\n                <table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"widt" +
                    "h: 100%;\">\r\n                    ");
            // The authentication label follows Request.IsAuthenticated. An authenticated request
            // is shown as integrated Windows authentication; otherwise the page shows that Windows
            // credentials are asked for.
            if (Request.IsAuthenticated) { 
            @__w.Write("\r\n                        <tr>\r\n                            <td valign=\"top\">I" +
                    "ntegrated  windows authentication</td>\r\n                        </tr>\r\n              " +
                    "      ");
            } else { 
            @__w.Write("\r\n                        <tr>\r\n                            <td valign=\"top\">A" +
                    "sk  for Windows username and password</td>\r\n                        </tr>\r\n            " +
                    "        ");
            } 
            @__w.Write("\r\n                    <tr>\r\n                        <td>\r\n                    " +
                    "        ");
                                  // Server.Execute runs InfoBlock.aspx inside this request with
                                  // display=1, the Full block type as its integer value, and the
                                  // InfoBlockId of the static block. Here the block is chosen
                                  // between the IIS Express and IIS variants of the integrated
                                  // authentication help.
                                  Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + (int)LS.General.InfoBlockType.Full + "&static=" + (expressVersion ?  LS.Models.InfoBlocks.StaticInfoBlock.IntegratedAuthenticationIisExpress : LS.Models.InfoBlocks.StaticInfoBlock.IntegratedAuthenticationIis).InfoBlockId); 
            @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                    " +
                    "");
                    // The multi-factor authentication help is added only when
                    // HasCloudConfiguration is false.
                    if (!HasCloudConfiguration) {
            @__w.Write("\r\n                        <tr>\r\n                            <td>\r\n                " +
                    "                ");
                                          Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + (int)LS.General.InfoBlockType.Full + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.MultiFactorAuthentication.InfoBlockId);
            @__w.Write("\r\n                            </td>\r\n                        </tr>\r\n                  " +
                    "  ");
                    }
            @__w.Write("\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        ");
             // The built-in admin row is written only for requests that are not authenticated.
             if (!Request.IsAuthenticated) { 
            @__w.Write("<tr>\r\n                <td valign=\"top\"><strong>Built-in admin:</strong></td>\r\n " +
                    "               <td class=\"stippel\" valign=\"top\">\r\n                    <table cellpa" +
                    "dding=\"2\" cellspacing=\"0\" style=\"width: 100%;\">\r\n                        <tr>\r\n    " +
                    "                        <td valign=\"top\">\r\n                                <input type=" +
                    "\"checkbox\" data-description=\"Allow built-in admin\" id=\"adminlogin\" name=\"adminlogin\" ");
                                                                                                                       // The checkbox is pre-checked from the adminlogin
                                                                                                                       // column of the first config row. The column text
                                                                                                                       // must be something bool.Parse accepts, True or
                                                                                                                       // False in any case; any other text throws
                                                                                                                       // FormatException and the page fails to render.
                                                                                                                       if (bool.Parse(config.Rows[0]["adminlogin"].ToString())) { 
            @__w.Write("checked=\"checked\"\r\n                                    ");
                                                                                                                                                                                          } 
            @__w.Write(" />\r\n                                <label for=\"adminlogin\">Allow built-in adm" +
                    "in</label>\r\n                            </td>\r\n                        </tr>\r\n      " +
                    "                  <tr>\r\n                            <td>\r\n                           " +
                    "     ");
                          Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + (int)LS.General.InfoBlockType.Full + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.AllowBuiltInAdmin.InfoBlockId); 
            @__w.Write("\r\n                            </td>\r\n                        </tr>\r\n                " +
                    "    </table>\r\n                </td>\r\n            </tr>\r\n        ");
             } 
            // The protocol row shows Protocol from the base page, followed by IIS or IIS Express
            // configuration help chosen by expressVersion.
            @__w.Write("\r\n        <tr>\r\n            <td valign=\"top\"><strong>Website protocol:</strong>" +
                    "</td>\r\n            <td class=\"stippel\" valign=\"top\">\r\n                <table borde" +
                    "r=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"width: 100%;\">\r\n                    <tr>" +
                    "\r\n                        <td valign=\"top\">");
                                      @__w.Write(Protocol); 
            @__w.Write("</td>\r\n                    </tr>\r\n                    <tr>\r\n                 " +
                    "       <td>\r\n                            ");
                      Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + (int)LS.General.InfoBlockType.Full  + "&static=" + (expressVersion ?  LS.Models.InfoBlocks.StaticInfoBlock.ConfigureIisExpress : LS.Models.InfoBlocks.StaticInfoBlock.ConfigureIis).InfoBlockId); 
            @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                </tab" +
                    "le>\r\n            </td>\r\n        </tr>\r\n        ");
         // The HTTPS row exists only under IIS Express. Without it there is no #enableHttps or
         // #httpsPort, so the matching client handlers never fire.
         if (expressVersion) { 
            @__w.Write("\r\n            <tr>\r\n                <td valign=\"top\"><strong>HTTPS:</strong></td" +
                    ">\r\n                <td class=\"stippel\"  valign=\"top\">\r\n                    <tabl" +
                    "e border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"width: 100%;\">\r\n               " +
                    "         <tr>\r\n                            <td valign=\"top\">\r\n                      " +
                    "          <input type=\"checkbox\" id=\"enableHttps\" name=\"enableHttps\" ");
                                                                                                         // The checkbox state comes from the ForceHttps
                                                                                                         // column of the first config row and follows the
                                                                                                         // same bool.Parse rule as adminlogin. The restart
                                                                                                         // notice after it starts hidden, and only the client
                                                                                                         // change handler shows it.
                                                                                                         if (bool.Parse(config.Rows[0]["ForceHttps"].ToString())) { 
            @__w.Write("checked");
                                                                                                                                                                                } 
            @__w.Write(" />\r\n                                <label for=\"enableHttps\">Force https when c" +
                    "onfigured</label>\r\n                                <label id=\"enableHttpsChange\" cla" +
                    "ss=\"rred\" style=\"display: none;\">Changes to this setting require a restart of the IIS" +
                    " Express Service to take effect.</label>\r\n                            </td>\r\n       " +
                    "                 </tr>\r\n                        <tr>\r\n                            <t" +
                    "d>\r\n                                ");
                          Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + (int)LS.General.InfoBlockType.Full +  "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.MoreSecureIisExpress.InfoBlockId); 
            @__w.Write("\r\n                            </td>\r\n                        </tr>\r\n              " +
                    "      </table>\r\n                </td>\r\n            </tr>\r\n        ");
        }
            @__w.Write("\r\n        <tr>\r\n            <td valign=\"top\"><strong>Reset settings:</strong><" +
                    "/td>\r\n            <td class=\"stippel\" valign=\"top\">\r\n                <table borde" +
                    "r=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"width: 100%;\">\r\n                    <tr" +
                    ">\r\n                        <td>\r\n                            ");
                      // This block is the reset help for web user roles. The row around it only
                      // displays help text and has no input of its own.
                      Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + (int)LS.General.InfoBlockType.Full + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.ResetWebUserRoles.InfoBlockId); 
            @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                </ta" +
                    "ble>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top" +
                    "\"><strong>Website access:</strong></td>\r\n            <td valign=\"top\">\r\n             " +
                    "   <table border=\"0\" cellspacing=\"2\" cellpadding=\"2\" style=\"width: 100%;\">\r\n      " +
                    "              <tr>\r\n                        <td>\r\n                            ");
                      Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + (int)LS.General.InfoBlockType.Full + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.RestrictWebsiteAccess.InfoBlockId); 
            // These buttons open the add-group and add-custom-group dialogs in the head script.
            // Both clear buttons start hidden with display:none, so nothing in this markup makes
            // them visible.
            @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n                 " +
                    "   <tr>\r\n                        <td>\r\n                            <br />\r\n     " +
                    "                       <a href=\"\" class=\"btn\" id=\"editwebsiteaccess\" style=\"margin-" +
                    "left: 5px;\">\r\n                                <img alt=\"\" width=\"10\" height=\"10" +
                    "\" src=\"");
                                   @__w.Write(LS.General.PathPrefix()); 
            @__w.Write("images/plus.png\" align=\"absbottom\" style=\"padding-top: 2px;\"/>&nbsp;Add group(s" +
                    ")\r\n                            </a>\r\n                            &nbsp;\r\n               " +
                    "             <a href=\"\" class=\"btn\" id=\"addcustomgroup\">\r\n                           " +
                    "     <img alt=\"\" width=\"10\" height=\"10\" src=\"");
                                   @__w.Write(LS.General.PathPrefix()); 
            @__w.Write("images/plus.png\" align=\"absbottom\" style=\"padding-top: 2px;\"/>&nbsp;Add custom u" +
                    "ser or group\r\n                            </a>\r\n                            &nbsp;\r\n" +
                    "                            <a href=\"\" class=\"btn\" id=\"clearwebsiteaccessselected\" s" +
                    "tyle=\"display: none;\">\r\n                                <img width=\"10\" height=\"" +
                    "10\" src=\"");
                                   @__w.Write(LS.General.PathPrefix()); 
            @__w.Write("images/delete.png\" align=\"absbottom\" style=\"padding-top: 2px;\"/>&nbsp;Clear sele" +
                    "cted groups\r\n                            </a>\r\n                            &nbsp;\r\n" +
                    "                            <a href=\"\" class=\"btn\" id=\"clearwebsiteaccess\" style=\"d" +
                    "isplay: none;\">\r\n                                <img width=\"10\" height=\"10\" src=" +
                    "\"");
                                   @__w.Write(LS.General.PathPrefix()); 
            @__w.Write("images/red_cross.png\" align=\"absbottom\" style=\"padding-top: 2px;\"/>&nbsp;Clear al" +
                    "l groups\r\n                            </a>\r\n                            <br />\r\n  " +
                    "                          <div id=\"websiteAccessGroupsWrap\" class=\"dynamicTableWrapp" +
                    "er\">\r\n                                ");
                                  // WebsiteAccessGroups.aspx with includewebsiteaccess=1 supplies
                                  // the initial group list inside #websiteAccessGroupsWrap. This
                                  // is the element the client script reloads after every add,
                                  // clear or delete.
                                  Server.Execute(LS.General.PathPrefix() + "configuration/WebsiteAccessGroups.aspx?includewebsiteaccess=1"); 
            @__w.Write("\r\n                            </div>\r\n                        </td>\r\n              " +
                    "      </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n    </" +
                    "tbody>\r\n    </table>\r\n\r\n    ");
            // The custom login layout section depends on HttpContext.Current.User.Identity rather
            // than Request. It is written only when that identity is not authenticated.
            if (!System.Web.HttpContext.Current.User.Identity.IsAuthenticated) { 
                         @__w.Write(new LS.CustomControls.LsConfigBarControl { Title = "Custom login page layout" });
            @__w.Write("\r\n    ");
               Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + (int)LS.General.InfoBlockType.Full  + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.CustomImages.InfoBlockId); 
            @__w.Write("\r\n    <table id=\"customlayouttbl\" style=\"border: 1px solid #B6B6B6; box-shadow:" +
                    " #888888 0 1px 2px; border-collapse: collapse;\">\r\n        <tr>\r\n            <td val" +
                    "ign=\"top\" style=\"border-bottom: none;\">\r\n                <label>Header</label></td>" +
                    "\r\n            <td valign=\"top\" style=\"border-bottom-color: rgb(255, 255, 255); borde" +
                    "r-right-color: rgb(255, 255, 255);\">&nbsp;</td>\r\n            <td valign=\"top\" style=" +
                    "\"border-bottom-color: rgb(255, 255, 255);\">\r\n                <table>\r\n               " +
                    "     <tr>\r\n                        <td>\r\n                            <input type=\"" +
                    "checkbox\" data-description=\"Show header\" id=\"showloginheader\" name=\"showloginheader" +
                    "\" ");
                                                                                                                                  // Each show checkbox reads its customlayout entry
                                                                                                                                  // through a bool cast. The entry must hold a boxed
                                                                                                                                  // bool; any other type throws InvalidCastException.
                                                                                                                                  if ((bool)customlayout["showloginheader"]) {
            @__w.Write("checked=\"checked\"\r\n                                ");
                                                                                                                                                                                           } 
            @__w.Write(" style=\"margin-left: 0px;\" /></td>\r\n                        <td>\r\n                " +
                    "            <label for=\"showloginheader\">Show header</label></td>\r\n                " +
                    "    </tr>\r\n                </table>\r\n            </td>\r\n            <td valign=\"to" +
                    "p\" rowspan=\"6\" style=\"min-width: 350px;\">\r\n                <div id=\"headerbgexample\" " +
                    "style=\"");
                                                                                                         // A hidden header is still written, but with
                                                                                                         // display: none, so the preview element exists for
                                                                                                         // showCustomLayout to reveal.
                                                                                                         if (!(bool)customlayout["showloginheader"]) { 
            @__w.Write("display: none; ");
                                                                                                                                            } 
            @__w.Write("width: 350px; height: ");
                                                                                                                                                               // The stored header height is written as the preview
                                                                                                                                                               // height in pixels and again as the logo height. The
                                                                                                                                                               // client side checks it against 16 to 75 only as a
                                                                                                                                                               // warning.
                                                                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheaderheight"])); 
            @__w.Write("px; margin-top: 5px; background: ");
                                                                                                                                                                                                        // Server-side counterpart of the client preview
                                                                                                                                                                                                        // rule. A non-empty header image wins and becomes a
                                                                                                                                                                                                        // repeated customdata background, with the file name
                                                                                                                                                                                                        // URL-encoded; otherwise the HTML-encoded header
                                                                                                                                                                                                        // color is used.
                                                                                                                                                                                                        if (customlayout["loginheaderimg"].ToString() != "") { 
            @__w.Write(" url(");
                                                                                                                                                                                                              @__w.Write(LS.General.PathPrefix()); 
            @__w.Write("customdata/");
                                                                                                                                                                                                                                                        @__w.Write(System.Web.HttpUtility.UrlEncode(customlayout["loginheaderimg"].ToString())); 
            @__w.Write(") repeat");
                                                                                                                                                                                                                                                                                               } else { 
                                                                                                                                                                                                                                                                                                          @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheadercolor"])); 
                                                                                                                                                                                                                                                                                                                          } 
            @__w.Write(";\">\r\n                    <img id=\"loginlogoexample\" height=\"");
                                                  @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheaderheight"])); 
            @__w.Write("\" alt=\"\" src=\"");
                                                                                      @__w.Write(LS.General.PathPrefix()); 
            @__w.Write("customdata/");
                                                                                                                           // The logo comes from customdata by its stored file
                                                                                                                           // name. The same value fills the Logo text box
                                                                                                                           // further down.
                                                                                                                           @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginlogo"])); 
            @__w.Write("\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n " +
                    "           <td style=\"border-bottom: none; border-top: none;\"></td>\r\n            <t" +
                    "d valign=\"top\" style=\"border-bottom: none; border-right: none;\">\r\n                <l" +
                    "abel>Logo</label></td>\r\n            <td valign=\"top\" style=\"border-bottom: none; bord" +
                    "er-left: none;\">\r\n                <input style=\"width: 424px;\" class=\"stylish\" type=\"t" +
                    "ext\" id=\"loginlogo\" name=\"loginlogo\" value=\"");
                                                                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginlogo"])); 
            @__w.Write("\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom: " +
                    "none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; border-t" +
                    "op: none; border-right: none;\">\r\n                <label for=\"loginheaderheight\">Heig" +
                    "ht (px)</label></td>\r\n            <td style=\"border-bottom: none; border-top: none; " +
                    "border-left: none;\">\r\n                <input style=\"width: 120px; float: left;\" class=" +
                    "\"stylish\" type=\"text\" id=\"loginheaderheight\" name=\"loginheaderheight\" value=\"");
                                                                                                                                                                                // These text inputs carry the stored values back in
                                                                                                                                                                                // their value attributes, HTML-encoded. Their ids
                                                                                                                                                                                // are the names changeLoginLayout posts, because it
                                                                                                                                                                                // sends element.attr('id') as the setting name.
                                                                                                                                                                                @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheaderheight"])); 
            @__w.Write("\" />\r\n                <span style=\"margin-left: 5px; display: none; float: left;" +
                    " margin-top: 5px;\" id=\"loginheaderheightwarning\" class=\"error\">Value has to be betwee" +
                    "n 16 and 75.</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <" +
                    "td style=\"border-bottom: none; border-top: none;\"></td>\r\n            <td style=\"border" +
                    "-bottom: none; border-top: none; border-right: none;\">\r\n                <label for=\"log" +
                    "inheaderimg\">Image</label></td>\r\n            <td style=\"border-bottom: none; border-t" +
                    "op: none; border-left: none;\">\r\n                <input style=\"width: 424px;\" class=\"st" +
                    "ylish\" type=\"text\" id=\"loginheaderimg\" name=\"loginheaderimg\" value=\"");
                                                                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheaderimg"])); 
            @__w.Write("\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom: " +
                    "none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; border-t" +
                    "op: none; border-right: none;\">\r\n                <label style=\"font-style: italic\">or" +
                    "</label></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-l" +
                    "eft: none;\"></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom:" +
                    " none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; border-to" +
                    "p: none; border-right: none;\">\r\n                <label for=\"loginheadercolor\">Color</label" +
                    "></td>\r\n            <td style=\"border-top: none; border-left: none;\">\r\n             " +
                    "   <input style=\"background-color: ");
                                                          // Color inputs show the stored color only as their
                                                          // background. They carry no value attribute; the
                                                          // picker reads and posts the background color
                                                          // instead.
                                                          @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginheadercolor"])); 
            @__w.Write("\" class=\" stylish colorSelect\" type=\"text\" id=\"loginheadercolor\" name=\"loginheader" +
                    "color\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\" style=\"" +
                    "border-bottom: none;\">\r\n                <label>Footer</label></td>\r\n            <td v" +
                    "align=\"top\" style=\"border-bottom-color: rgb(255, 255, 255); border-right-color: rgb(255" +
                    ", 255, 255);\">&nbsp;</td>\r\n            <td valign=\"top\" style=\"border-bottom-color: r" +
                    "gb(255, 255, 255);\">\r\n                <table>\r\n                    <tr>\r\n              " +
                    "          <td>\r\n                            <input type=\"checkbox\" data-description" +
                    "=\"Show footer\" id=\"showloginfooter\" name=\"showloginfooter\" ");
                                                                                                              // The footer show checkbox and preview follow the
                                                                                                              // same rules as the header: a bool cast, and
                                                                                                              // display: none when the footer is hidden.
                                                                                                              if ((bool)customlayout["showloginfooter"]) {
            @__w.Write("checked=\"checked\"\r\n                                ");
                                                                                                                                                                                           } 
            @__w.Write(" style=\"margin-left: 0px;\" /></td>\r\n                        <td>\r\n                " +
                    "            <label for=\"showloginfooter\">Show footer</label></td>\r\n                 " +
                    "   </tr>\r\n                </table>\r\n            </td>\r\n            <td valign=\"top" +
                    "\" rowspan=\"7\">\r\n                <div id=\"footerbgexample\" style=\"");
                                                                                                         if (!(bool)customlayout["showloginfooter"]) { 
            @__w.Write("display: none; ");
                                                                                                                                            } 
            @__w.Write("padding: 0px 5px; font-weight: normal; line-height: ");
                                                                                                                                                                                                // The footer height is written as both line-height
                                                                                                                                                                                                // and height, matching index 6 of the row in
                                                                                                                                                                                                // showCustomLayout.
                                                                                                                                                                                                @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginfooterheight"])); 
            @__w.Write("px; height: ");
                                                                                                                                                                                                                                              @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginfooterheight"])); 
            @__w.Write("px; margin-top: 5px; background: ");
                                                                                                                                                                                                                                                                                       // As for the header, a non-empty footer image wins
                                                                                                                                                                                                                                                                                       // over the footer color.
                                                                                                                                                                                                                                                                                       if (customlayout["loginfooterimg"].ToString() != "") { 
            @__w.Write("url(");
                                                                                                                                                                                                                                                              @__w.Write(LS.General.PathPrefix()); 
            @__w.Write("customdata/");
                                                                                                                                                                                                                                                                                                         @__w.Write(System.Web.HttpUtility.UrlEncode(customlayout["loginfooterimg"].ToString())); 
            @__w.Write(") repeat");
                                                                                                                                                                                                                                                                                                                                 } else { 
                                                                                                                                                                                                                                                                                                                                            @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginfootercolor"])); 
                                                                                                                                                                                                                                                                                                                                                                            } 
            @__w.Write("; color: ");
                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginfootertextcolor"])); 
            @__w.Write(";\">");
                                                                                                                                     @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginfootertext"])); 
            @__w.Write("</div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"" +
                    "border-bottom: none; border-top: none;\"></td>\r\n            <td style=\"border-bottom:" +
                    " none; border-right: none;\">\r\n                <label for=\"loginfootertext\">Text</labe" +
                    "l></td>\r\n            <td style=\"border-bottom: none; border-left: none;\">\r\n          " +
                    "      <input style=\"width: 424px;\" class=\"stylish nospecialsigns\" type=\"text\" id=\"log" +
                    "infootertext\" name=\"loginfootertext\" value=\"");
                                                                                                                  // The footer text input has the nospecialsigns
                                                                                                                  // class, which the editable grid's submit code also
                                                                                                                  // adds to the inputs it validates.
                                                                                                                  @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginfootertext"])); 
            @__w.Write("\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom:" +
                    " none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; border-" +
                    "top: none; border-right: none;\">\r\n                <label for=\"loginfootertextcolor\">Te" +
                    "xt color</label></td>\r\n            <td style=\"border-bottom: none; border-top: none;" +
                    " border-left: none;\">\r\n                <input style=\"background-color: ");
                                                                                   @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginfootertextcolor"])); 
            @__w.Write(";\" class=\"stylish colorSelect\" type=\"text\" id=\"loginfootertextcolor\" name=\"loginfo" +
                    "otertextcolor\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-" +
                    "bottom: none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; bo" +
                    "rder-top: none; border-right: none;\">\r\n                <label for=\"loginfooterheight" +
                    "\">Height (px)</label></td>\r\n            <td style=\"border-bottom: none; border-top: non" +
                    "e; border-left: none;\">\r\n                <input style=\"width: 120px; float: left;\" clas" +
                    "s=\"stylish\" type=\"text\" id=\"loginfooterheight\" name=\"loginfooterheight\" value=\"");
                                                                                                                                                                                 @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginfooterheight"])); 
            @__w.Write("\" />\r\n                <span style=\"margin-left: 5px; display: none; float: left;" +
                    " margin-top: 5px;\" id=\"loginfooterheightwarning\" class=\"error\">Value has to be between" +
                    " 16 and 75.</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <" +
                    "td style=\"border-bottom: none; border-top: none;\"></td>\r\n            <td style=\"border" +
                    "-bottom: none; border-top: none; border-right: none;\">\r\n                <label for=\"log" +
                    "infooterimg\">Image</label></td>\r\n            <td style=\"border-bottom: none; border-t" +
                    "op: none; border-left: none;\">\r\n                <input style=\"width: 424px;\" class=\"st" +
                    "ylish\" type=\"text\" id=\"loginfooterimg\" name=\"loginfooterimg\" value=\"");
                                                                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginfooterimg"])); 
            @__w.Write("\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom: " +
                    "none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; border-t" +
                    "op: none; border-right: none;\">\r\n                <label style=\"font-style: italic\">or" +
                    "</label></td>\r\n            <td style=\"border-bottom: none; border-top: none; border-l" +
                    "eft: none;\"></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-top: n" +
                    "one;\"></td>\r\n            <td style=\"border-top: none; border-right: none;\">\r\n       " +
                    "         <label for=\"loginfootercolor\">Color</label></td>\r\n            <td style=\"bord" +
                    "er-top: none; border-left: none;\">\r\n                <input style=\"background-color: " +
                    "");
                                                          @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginfootercolor"])); 
            @__w.Write("\" class=\"colorSelect stylish\" type=\"text\" id=\"loginfootercolor\" name=\"loginfooter" +
                    "color\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bottom:" +
                    " none;\" valign=\"top\">\r\n                <label>Message</label></td>\r\n            <td va" +
                    "lign=\"top\" style=\"border-bottom-color: rgb(255, 255, 255); border-right-color: rgb(255," +
                    " 255, 255);\">&nbsp;</td>\r\n            <td valign=\"top\" style=\"border-bottom-color: rg" +
                    "b(255, 255, 255);\">\r\n                <table>\r\n                    <tr>\r\n                " +
                    "        <td>\r\n                            <input type=\"checkbox\" data-description=\"Sh" +
                    "ow message\" id=\"showloginmessage\" name=\"showloginmessage\" ");
                                                                                                                // The message checkbox and preview follow the same
                                                                                                                // show and hide rule as the header and footer.
                                                                                                                if ((bool)customlayout["showloginmessage"]) {
            @__w.Write("checked=\"checked\"\r\n                                ");
                                                                                                                                                                                                } 
            @__w.Write(" style=\"margin-left: 0px;\" /></td>\r\n                        <td>\r\n                " +
                    "            <label for=\"showloginmessage\">Show message</label></td>\r\n                 " +
                    "   </tr>\r\n                </table>\r\n            </td>\r\n            <td rowspan=\"4" +
                    "\" valign=\"top\" style=\"background-color: #6D6D6D; position: relative;\">\r\n                " +
                    "<div id=\"loginmessagediv\" style=\"");
                                                                                                         if (!(bool)customlayout["showloginmessage"]) { 
            @__w.Write("display: none; ");
                                                                                                                                               } 
            @__w.Write("font-weight: normal; padding: 15px; max-width: 500px; color: ");
                                                                                                                                                                                                                                          @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginmessagecolor"])); 
            @__w.Write("; background-color: #fff; border: 1px solid #555; box-shadow: #333333 0px 2px 7px; b" +
                    "order-radius: 3px; text-align: center; position: absolute; right: 45px; ");
                                                                                                                                                                                                                                                                                                                                                                                                                                                                       // A loginmessageposition of 2 pins the preview 15px
                                                                                                                                                                                                                                                                                                                                                                                                                                                                       // from the bottom; any other value pins it 15px from
                                                                                                                                                                                                                                                                                                                                                                                                                                                                       // the top. This is the same test showCustomLayout
                                                                                                                                                                                                                                                                                                                                                                                                                                                                       // applies to the select on the client.
                                                                                                                                                                                                                                                                                                                                                                                                                                                                       @__w.Write(customlayout["loginmessageposition"].ToString() == "2" ? "bottom: 15px;" : "top: 15px;"); 
            @__w.Write("\">\r\n                    ");
               @__w.Write(customlayout["loginmessage"]); 
            @__w.Write("\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n        " +
                    "    <td style=\"border-bottom: none; border-top: none;\"></td>\r\n            <td style=" +
                    "\"border-bottom: none; border-right: none;\" valign=\"top\">\r\n                <label fo" +
                    "r=\"loginmessage\">Text</label></td>\r\n            <td style=\"border-bottom: none; borde" +
                    "r-left: none;\">\r\n                <textarea style=\"width: 279px;\" class=\"stylish\" id=" +
                    "\"loginmessage\" name=\"loginmessage\" rows=\"5\" cols=\"46\">");
                                                                                                          // The textarea receives the HTML-encoded message, so
                                                                                                          // the rich-text editor starts from the stored markup
                                                                                                          // as text.
                                                                                                          @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginmessage"])); 
            @__w.Write("</textarea></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-bot" +
                    "tom: none; border-top: none;\"></td>\r\n            <td style=\"border-bottom: none; bor" +
                    "der-top: none; border-right: none;\">\r\n                <label for=\"loginmessagecolor\">" +
                    "Text color</label></td>\r\n            <td style=\"border-bottom: none; border-top: none" +
                    "; border-left: none;\">\r\n                <input style=\"background-color: ");
                                                                                  @__w.Write(System.Web.HttpUtility.HtmlEncode(customlayout["loginmessagecolor"])); 
            @__w.Write("\" class=\"stylish colorSelect\" type=\"text\" id=\"loginmessagecolor\" name=\"loginmess" +
                    "agecolor\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td style=\"border-top" +
                    ": none;\"></td>\r\n            <td style=\"border-top: none; border-right: none;\">\r\n   " +
                    "             <label for=\"loginmessageposition\">Position</label></td>\r\n            <td" +
                    " style=\"border-top: none; border-left: none;\">\r\n                <select id=\"loginmess" +
                    "ageposition\" name=\"loginmessageposition\" style=\"width: 424px;\" class=\"stylish\">\r\n   " +
                    "                 <option value=\"1\" ");
                                       // Only the values 1 and 2 are marked selected. A stored
                                       // value other than those leaves neither option marked, and
                                       // the browser then shows the first option, Top.
                                       if (customlayout["loginmessageposition"].ToString() == "1") { 
            @__w.Write("selected=\"selected\"\r\n                        ");
                                                                                                          } 
            @__w.Write(" style=\"background-image: url(");
                                                                                                                                  @__w.Write(LS.General.PathPrefix()); 
            @__w.Write("images/document-hf-select.png); background-repeat: no-repeat; background-position-y" +
                    ": center; padding-left: 20px; margin-left: 5px;\">Top</option>\r\n                    <" +
                    "option value=\"2\" ");
                                       if (customlayout["loginmessageposition"].ToString() == "2") { 
            @__w.Write("selected=\"selected\"\r\n                        ");
                                                                                                          } 
            @__w.Write(" style=\"background-image: url(");
                                                                                                                                  @__w.Write(LS.General.PathPrefix()); 
            @__w.Write("images/document-hf-select-footer.png); background-repeat: no-repeat; background-po" +
                    "sition-y: center; padding-left: 20px; margin-left: 5px;\">Bottom</option>\r\n            " +
                    "    </select>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    ");
            } 
            @__w.Write("\r\n\r\n    <br class=\"clear\" />\r\n    ");
                 @__w.Write(new LS.CustomControls.LsConfigBarControl { Title = "Login popup message" });
            @__w.Write("\r\n    ");
        // The popup message section is written for every request, whatever the authentication
        // state.
        Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + (int)LS.General.InfoBlockType.Full + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.LoginPopupMessage.InfoBlockId); 
            @__w.Write("\r\n    <br />\r\n    <table>\r\n        <tr>\r\n            <td>\r\n                <inpu" +
                    "t type=\"checkbox\" data-description=\"Show this page when a user enters the website\" id=" +
                    "\"showbanner\" name=\"showbanner\" ");
                                                                                                                     // The showbanner column of the first config row must
                                                                                                                     // also satisfy bool.Parse.
                                                                                                                     if (bool.Parse(config.Rows[0]["showbanner"].ToString())) { 
            @__w.Write("checked=\"checked\"\r\n                    ");
                                                                                                                                                                            } 
            @__w.Write(" /></td>\r\n            <td>\r\n                <label for=\"showbanner\">Show this pa" +
                    "ge when a user enters the website:</label></td>\r\n            <td>\r\n                ");
                  // Lists the customdata folder under the site root and keeps files whose names
                  // end in .aspx or .html. The string comparison is case-sensitive, so a name
                  // ending in .HTML is left out.
                  var files = Directory.GetFiles(Server.MapPath("~/") + "customdata", "*.*").Where(s => s.EndsWith(".aspx") || s.EndsWith(".html")); 
            @__w.Write("\r\n                <select id=\"banner\" name=\"banner\">\r\n                    <option " +
                    "value=\"\">None selected...</option>\r\n                    ");
                     // The option value is the last backslash-separated segment of the full path,
                     // so a path ending in customdata\welcome.html yields welcome.html. The client
                     // preview loads that same name from customdata.
                     foreach (var f in files) { if (f != "") { var path = f.Split('\\')[f.Split('\\').Length - 1]; 
            @__w.Write("\r\n                    <option value=\"");
                            @__w.Write(path); 
            @__w.Write("\" ");
                                      // The option whose file name equals the banner column of the
                                      // first config row is marked selected. If none match, the
                                      // empty "None selected" option stays first and is shown.
                                      if (path == config.Rows[0]["banner"].ToString()) { 
            @__w.Write("selected=\"selected\"\r\n                        ");
                                                                                                                                                        } 
            @__w.Write(">");
                                                                                                                             @__w.Write(path); 
            @__w.Write("</option>\r\n                    ");
                    } } 
            @__w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n    </table>\r" +
                    "\n    <br class=\"clear\" />\r\n    <a href=\"#\" id=\"showbannerexample\" class=\"btn\">Preview" +
                    " message</a>\r\n    <br class=\"clear\" />\r\n    <br />\r\n\r\n    ");
         @__w.Write(new LS.CustomControls.LsConfigBarControl { Title = "Current Logged on Users" });
            @__w.Write("\r\n\r\n    <table id=\"loggedonusers\" cellspacing=\"0\" cellpadding=\"0\" class=\"configt" +
                    "able\">\r\n        <thead>\r\n            <tr>\r\n                <th class=\"dummy\"></th" +
                    ">\r\n                <th>&nbsp;</th>\r\n                <th>Displayname</th>\r\n             " +
                    "   <th>IP Address</th>\r\n                <th>User role permissions</th>\r\n            " +
                    "</tr>\r\n        </thead>\r\n        <tbody>\r\n            ");
                 // For each session, grpstr is built as "Windows groups:" with one tab-indented
                 // line per group; groups A and B give "Windows groups: \n\tA\n\tB\n". rowCount is
                 // incremented before the parity test, so the 2nd, 4th and later even rows get
                 // class even.
                 int rowCount = 0; foreach (var sess in sessions) { string grpstr = "Windows groups: \n"; foreach (var grp in sess.Value.WindowsGroups) { grpstr += "\t" + grp + "\n"; } rowCount++; 
            @__w.Write("\r\n            <tr ");
                ; if (rowCount % 2 == 0) { 
            @__w.Write("class=\"even\"");
                                          } 
            @__w.Write(">\r\n                <td class=\"dummy\"></td>\r\n                <td class=\"lock\">\r\n" +
                    "                    <img src=\"");
                                                        @__w.Write(LS.General.PathPrefix()); 
            @__w.Write("images/user-white.png\" width=\"16\" height=\"16\" title=\"");
                                                                                                               @__w.Write(System.Web.HttpUtility.HtmlEncode(grpstr)); 
            @__w.Write("\" /></td>\r\n                <td class=\"lock\">\r\n                    ");
                     // The condition is true unless the domain is ".." and the user name is also
                     // "Unauthenticated". Only that exact pair is shown as Built-in Admin; any
                     // other session gets a popup link to User.aspx.
                     if (!(sess.Value.UserDomain == "..") || !(sess.Value.UserName == "Unauthenticated")) { 
            @__w.Write("\r\n                    <a href=\"");
                        @__w.Write(LS.General.PathPrefix()); 
            @__w.Write("User.aspx?username=");
                                                                          // The name and domain are URL-encoded in both the
                                                                          // query string and the rel value u||domain||name.
                                                                          // The display name and the group tooltip are
                                                                          // HTML-encoded.
                                                                          @__w.Write(System.Web.HttpUtility.UrlEncode(sess.Value.UserName)); 
            @__w.Write("&userdomain=");
                                                                                                          @__w.Write(System.Web.HttpUtility.UrlEncode(sess.Value.UserDomain)); 
            @__w.Write("\" class=\"popup\" rel=\"u||");
                                                                                                                                                               @__w.Write(System.Web.HttpUtility.UrlEncode(sess.Value.UserDomain)); 
            @__w.Write("||");
                                                                                                                                                                                                            @__w.Write(System.Web.HttpUtility.UrlEncode(sess.Value.UserName)); 
            @__w.Write("\" title=\"");
                                                                                                                                                                                                                                       @__w.Write(System.Web.HttpUtility.HtmlEncode(grpstr)); 
            @__w.Write("\">");
                                                                                                                                                                                                                                                             @__w.Write(System.Web.HttpUtility.HtmlEncode(sess.Value.Displayname)); 
            @__w.Write("</a>\r\n                    ");
                    } else { 
            @__w.Write("\r\n                    <span>Built-in Admin</span>\r\n                    ");
                    } 
            @__w.Write("\r\n                </td>\r\n                <td class=\"lock\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(sess.Value.IP)); 
            @__w.Write("</td>\r\n                ");
                 // Each web role id is turned into its permission description followed by ", ".
                 // The TrimEnd then strips the trailing separator, so roles Read and Edit give
                 // "Read, Edit, " and then "Read, Edit". With no roles, the cell is empty.
                 StringBuilder rolesListPermission = new StringBuilder();
                    foreach (var roleid in sess.Value.WebRoles)
                    {
                        rolesListPermission.Append(LS.Models.WebUser.GetPermissionDescription(roleid) + ", "); 
                    }

            @__w.Write("\r\n\r\n                <td class=\"lock\" style=\"max-width: 1000px; overflow: hidden; text-" +
                    "overflow: ellipsis\" title=\"");
                                                    @__w.Write(rolesListPermission.ToString().TrimEnd(' ', ',')); 
            @__w.Write("\">\r\n                    ");
               // The same trimmed list appears both as the cell's title and, HTML-encoded, as its
               // text. The cell style cuts long lists with an ellipsis, so the title shows the
               // full list on hover.
               @__w.Write(System.Web.HttpUtility.HtmlEncode(rolesListPermission.ToString().TrimEnd(' ', ','))); 
            @__w.Write("\r\n                </td>\r\n\r\n            </tr>\r\n            ");
                } 
            @__w.Write("\r\n        </tbody>\r\n    </table>\r\n");
        }
        
        /// <summary>
        /// Configures the page before the master page is applied. It sets the master file, UTF-8
        /// response encoding, and turns off view state and event validation. It also runs
        /// InitializeCulture and registers the two compiled templates. The names HeadContent and
        /// MainContent must match placeholders in Config.master, or the templates have nowhere to
        /// render.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configuration_webusers_default_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/configuration/Config.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is initialized here, before any template builds or renders, so formatting
            // during rendering uses the culture this call sets up.
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Runs base initialization, builds the control tree, and attaches the shared file
        /// dependencies. It then calls Request.ValidateInput, so form, query string and cookie
        /// values read later in the request are checked by ASP.NET request validation.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Depends on the constructor having filled __fileDependencies. Every request reuses
            // that one wrapped list.
            this.AddWrappedFileDependencies(global::ASP.configuration_webusers_default_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed hash code for this page type. ASP.NET compares it, for example when
        /// checking view state, so it must stay the same for a given form of the page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1403163190;
        }
        
        /// <summary>
        /// Hands the request straight to the base page's processing, which runs FrameworkInitialize
        /// and the page life cycle.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
