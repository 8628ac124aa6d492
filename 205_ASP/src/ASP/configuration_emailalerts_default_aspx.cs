/*
 * Renders the e-mail alerts configuration page for one scan server on the configuration master
 * page, using a head section and a main section. The head section writes client script and styles.
 * Server values are embedded into that script: the export permission, the mail-configuration
 * status and the mail protocol. The main section writes HTML tables of e-mail groups, report
 * mailings and event log alerts from inherited data tables. The script then works on those tables
 * through AJAX calls to Emailactions.aspx and ServerMailOptions.aspx, and it enables or disables
 * the send-now buttons by the same rules the server applied when it wrote them.
 * FrameworkInitialize fixes the order of setup: it builds the control tree first, then attaches
 * the static file dependency list, then turns on request validation.
 */
#pragma warning disable 1591

namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Data;
    using System.Data.SqlClient;
    using LS;
    using LS.Models.AlertMailing;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using System.Configuration;
    using System.IO;
    using System.Xml.Xsl;
    using System.Xml.XPath;
    
    
    public class configuration_emailalerts_default_aspx : global::Configuration_Emailalerts_Default, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so all instances share it; the first constructed instance sets it to true after
        /// building the dependency list, and later instances skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built once in the constructor; every instance attaches
        /// this same object to itself in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the app-relative path on every instance. Only while the static flag is still false
        /// does it collect the six files the page depends on (this page, the configuration and main
        /// masters, and their code files), wrap them and store them for reuse.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_emailalerts_default_aspx() {
            string[] dependencies;
            System.Collections.Generic.List<string> fileDependencyList = new System.Collections.Generic.List<string>();
            ((System.Web.UI.Page)(this)).AppRelativeVirtualPath = "~/configuration/Emailalerts/Default.aspx";
            // The dependency list is filled only on this first pass, so adding a dependency means
            // adding it inside this block.
            if ((global::ASP.configuration_emailalerts_default_aspx.@__initialized == false)) {
                fileDependencyList.Add("~/configuration/Emailalerts/Default.aspx");
                fileDependencyList.Add("~/configuration/Config.master");
                fileDependencyList.Add("~/configuration/Config.master.cs");
                fileDependencyList.Add("~/main.master");
                fileDependencyList.Add("~/main.master.cs");
                fileDependencyList.Add("~/configuration/Emailalerts/Default.aspx.cs");
                // The list is turned into an array because GetWrappedFileDependencies is given a
                // string array here.
                dependencies = fileDependencyList.ToArray();
                global::ASP.configuration_emailalerts_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_emailalerts_default_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Installs the head render method as the content control's render delegate, so the markup
        /// is written when that control renders rather than being built from child controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head content: the title, the sortable-table script include, the page script
        /// and the styles. The script's globals (emailgroups, window.tables, prev, first and the
        /// rest) are shared by the functions and handlers declared after them. first starts true so
        /// that the first getReportQueries call always applies row visibility, even when the counts
        /// already match.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n <title>E-mail alerts | Configuration</title>   \r\n    \r\n     <script src=\"");
            // Every script, image and page URL on this page is prefixed with
            // LS.General.PathPrefix(), so a path that is edited must keep this prefix to stay
            // consistent with the others.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/sorttable.js\" type=\"text/javascript\"></script>\r\n<script type=\"text/javascript\">\r\n    " +
                    "var emailgroups;\r\n    var alerttype;\r\n    var exporttype;\r\n    var timeschedule;\r\n" +
                    "    var overwrite;\r\n    window.tables = new Array();\r\n    var prev;\r\n    var first " +
                    "= true;\r\n    window.reportExportErrors;\r\n    var isExportAllowed = ");
            // IsExportAllowed is serialized to JSON and becomes the script's isExportAllowed
            // object. The mail-now and send-now handlers read its IsAllowed and Message members,
            // and they stop with a warning before posting anything when IsAllowed is false.
            @__w.Write(LS.JSONHelper.ToJSON(IsExportAllowed));
            @__w.Write("\r\n    window.mailConfigSuccess = ");
            // Produces 1 only when MailConfig has at least one row and that row's Error column
            // reads "0"; an empty table or any other error value produces 0. The && short-circuit
            // keeps Rows[0] from being read on an empty table. checkSendRequirements in the script
            // disables every send-now button unless this value is exactly 1.
            @__w.Write(HttpUtility.HtmlEncode(( ( MailConfig.Rows.Count > 0 && (MailConfig.Rows[0]["Error"].ToString() == "0") ) ? 1 : 0)));
            // getReportQueries turns off jQuery AJAX caching so that each poll reaches the server,
            // then requests the current report query names.
            @__w.Write(";\r\n\r\n    function getReportQueries() {\r\n        //load from DB\r\n        $.ajaxSe" +
                    "tup(({ cache: false }));\r\n        $.getJSON(\"");
            @__w.Write(LS.General.PathPrefix());
            // The callback counts the returned entries. When that count differs from the number of
            // .reportrow rows, or on the first call, it hides all report rows and shows only those
            // whose id equals a returned value, and it relies on each row's id being its
            // Reportquery. On document ready the script marks the menu entry active, pushes the
            // server bar below the server tabs and builds the config tables with an edit callback.
            // For example, the reply "edittsysmailgroups||Sales||Sales EU" splits into three
            // parts, so every e-mail group option with value Sales gets "Sales EU" as both its
            // value and its text. A reply object whose action is deltsysMailgroups removes the
            // matching option and rechecks every row. The mail-now handler checks, in order,
            // export permission, at least one non-dummy report row and the report mailing
            // checkbox.
            @__w.Write("configuration/Emailalerts/Emailactions.aspx?action=getreportqueries\", function(result" +
                    ") {\r\n            var count = 0;\r\n            $.each(result, function(key, value) " +
                    "{\r\n                count++;\r\n            });\r\n            if (($(\".reportrow\").le" +
                    "ngth != count) || (first == true)) {\r\n                $(\".reportrow\").css(\'display" +
                    "\', \'none\');\r\n                $.each(result, function(key, value) {\r\n                 " +
                    "   $(\"#\" + value).css(\'display\', \'\');\r\n                });\r\n                first " +
                    "= false;\r\n            }\r\n        });\r\n    }\r\n    $(document).ready(function () {" +
                    "\r\n        //set menu act\r\n        $(\"#navigationLeft a#emailalerts\").addClass(" +
                    "\"active\");\r\n        $(\"#emailserversbar\").css(\"margin-top\", $(\"#selectserverd\")" +
                    ".height() + \'px\');\r\n\r\n        //if ($(\'#SMTPserver\').val() != \'smtp.gmail.com\'" +
                    " &&\r\n        //    $(\'#SMTPserver\').val() != \'smtp.live.com\' &&\r\n        //    $(" +
                    "\'#SMTPserver\').val() != \'smtp.mail.yahoo.com\' &&\r\n        //    $(\'#SMTPserver\').v" +
                    "al() != \'plus.smtp.mail.yahoo.com\'\r\n        //   ) $(\'#SMTPport\').hide();\r\n\r\n      " +
                    "  //tables\r\n        window.tables = MakeConfigtablesArray(\".configtable\", \"Emai" +
                    "lactions.aspx\", undefined, undefined, function (data) {\r\n            if (data != u" +
                    "ndefined && typeof data != \"object\") {\r\n                data = data.split(\'||\');\r" +
                    "\n                if (data.length > 2 && data[0] == \'edittsysmailgroups\') {\r\n         " +
                    "           $(\'.loademail\').each(function () {\r\n                        $(this).fin" +
                    "d(\'option[value=\"\' + data[1] + \'\"]\').val(data[2]).html(data[2]);\r\n                " +
                    "    });\r\n                }\r\n            }\r\n            else if (typeof data === \"o" +
                    "bject\" && data.action === \'deltsysMailgroups\') {\r\n                $(\'.loademail\')" +
                    ".each(function () {\r\n                    $(this).find(\'option[value=\"\' + data.Mailgro" +
                    "up + \'\"]\').remove();\r\n                });\r\n                checkSendRequiremen" +
                    "tsForAll();\r\n            }\r\n\r\n            $(\"#edittsysreports tr td\").css(\"border" +
                    "-bottom\", \"\");\r\n            $(\"#edittsysreports tr:not(.dummy):last td:not(:last" +
                    ")\").css({ \"border-bottom\": \"1px solid rgb(228, 228, 228)\", \"border-color\": \"var" +
                    "(--border-strong)\" });\r\n        }, { deleteCallback: function () {\r\n            $(" +
                    "\"#edittsysreports tr td\").css(\"border-bottom\", \"\");\r\n            $(\"#edittsysre" +
                    "ports tr:not(.dummy):last td:not(:last)\").css({ \"border-bottom\": \"1px solid rgb(2" +
                    "28, 228, 228)\", \"border-color\": \"var(--border-strong)\" });\r\n        }\r\n        }" +
                    ");\r\n\r\n\r\n        $(document).off(\"click\", \".editeventalert\");\r\n        $(documen" +
                    "t).on(\"click\", \".editeventalert\", function (event) {\r\n            event.preventDefa" +
                    "ult();\r\n            StandardDialog(\"Emailactions.aspx?action=getalertdetails&Alert" +
                    "ID=\" + this.title, \"Edit alert\");\r\n        });\r\n\r\n        $(document).on(\'change\'" +
                    ", \'.loadalerttype\', function () {\r\n            var row = $(this).parents(\"tr\").fir" +
                    "st();\r\n            setExportButtons(row);\r\n        });\r\n\r\n        $(document).on(" +
                    "\'change\', \'.loademail\', function () {\r\n            var row = $(this).parents(\"tr\"" +
                    ").first();\r\n            checkSendRequirements(row);\r\n        });\r\n\r\n        win" +
                    "dow.setInterval(function () {\r\n\r\n            getReportQueries();\r\n        }, 60000" +
                    ");\r\n\r\n        //Mail now\r\n\r\n        $(\"#mailnow\").off(\"click\");\r\n        $(" +
                    "\"#mailnow\").on(\"click\", function (event) {\r\n            event.preventDefault();\r" +
                    "\n            if (!isExportAllowed.IsAllowed) {\r\n                CustomAlert(isExpor" +
                    "tAllowed.Message, \'Exporting not allowed\', \'warning\');\r\n            }\r\n            el" +
                    "se if ($(\"#edittsysreports tbody tr:not(.dummy)\").length === 0) {\r\n                " +
                    "CustomAlert(\"There are no reports selected to be sent.\", \"Error\", \"error\");\r\n       " +
                    "     }\r\n            else if (!$(\"#SendAlertreports\").prop(\"checked\")) {\r\n         " +
                    "       CustomAlert(\"Please enable report mailing first.\", \"Error\", \"error\");\r\n      " +
                    "      }\r\n            else if (\'");
            // Writes the text True or False into a quoted script literal: True when
            // EmailAlertProtocol is anything other than Local. The script compares this text with
            // 'True' as part of its check of the SMTP server and sender fields.
            @__w.Write(HttpUtility.HtmlEncode((EmailAlertProtocol != AlertMailingProtocol.Local)));
            // When the checks pass, the handler posts to the mail-now link's own href and then
            // shows a notice that empty reports are excluded. On each keystroke in a non-empty
            // SMTP server field, and only while report mailing is checked, every .scannow button
            // is disabled if its row's selected mail group text is empty and enabled otherwise.
            // The ready handler ends by drawing the bottom border on the last real report row and
            // by starting export-error polling after 30 seconds.
            @__w.Write("\' === \'True\' && $(\'#SMTPserver\').val() === \'\' || $(\'#SMTPFROM\').val() === \'\' ||" +
                    " $(\'#SMTPFROMDISPLAY\').val() === \'\') {\r\n                CustomAlert(\"Please " +
                    "configure the E-mail server for this scanserver first.\", \"Error\", \"error\");\r\n    " +
                    "        } else {\r\n                $.post(this.href, \"\", function (data) { CustomA" +
                    "lert(\"Report mails will be sent. Empty reports will be excluded.\", \"\", \"info\"); })" +
                    ";\r\n            }\r\n        });\r\n\r\n        $(document).on(\'keyup\', \'#SMTPserver\', " +
                    "function () {\r\n            if ($(\'#SMTPserver\').val() != undefined && $(\'#SMTPserv" +
                    "er\').val() != \"\") {\r\n                if ($(\'#SendAlertreports\').is(\':checked\')) {\r" +
                    "\n                    $(\'.scannow\').each(function () {\r\n                        if " +
                    "($(this).parent().parent().find(\'.loademail option:selected\').text() == \"\") {\r\n   " +
                    "                         $(this).attr(\'disabled\', \'disabled\');\r\n                     " +
                    "   } else {\r\n                            $(this).removeAttr(\'disabled\');\r\n                " +
                    "        }\r\n                    });\r\n                }\r\n            }\r\n        });\r\n\r" +
                    "\n        $(\"#edittsysreports tr:not(.dummy):last td:not(:last)\").css({ \"border-bo" +
                    "ttom\": \"1px solid rgb(228, 228, 228)\", \"border-color\": \"var(--border-strong)\" });" +
                    "\r\n\r\n        setTimeout(function () {\r\n            getExportReportErrors();\r\n       " +
                    " }, 30000);\r\n    });\r\n\r\n    function reloadEmailGroups(){\r\n        //load from DB\r" +
                    "\n        $.ajaxSetup(({ cache: false }));\r\n        $.getJSON(\"");
            // reloadEmailGroups is not called by any handler on this page; it is available to
            // other script that needs the group lists refreshed.
            @__w.Write(LS.General.PathPrefix());
            // reloadEmailGroups rebuilds every select.loademail from the getemailgroups reply. It
            // adds a blank option first, then one option per entry, with the key as text and the
            // value as option value. A null current selection is treated as "", and the previous
            // choice stays selected through a case-insensitive comparison. The #sendnow handler
            // returns early when the button is disabled and reads the alert type from the row's
            // fifth cell. It posts setsendnow with the row's rel value and then reports whether
            // the row was queued for mailing (type "true") or for export.
            @__w.Write("configuration/Emailalerts/Emailactions.aspx?action=getemailgroups\", function (resul" +
                    "t) {\r\n            emailgroups = result;\r\n\r\n            $(\"select.loademail\").each" +
                    "(function(keyy, valuee) {\r\n                var select = $(this);\r\n                //c" +
                    "lear option\r\n                var selected = $(this).val();\r\n                if (sele" +
                    "cted == null) selected = \"\";\r\n                select.empty();\r\n                select" +
                    ".append($(\"<option value=\'\'/>\"));\r\n                //fill option\r\n                $" +
                    ".each(emailgroups, function (key, value) {\r\n                    if (selected.toLower" +
                    "Case() != value.toLowerCase()) select.append($(\"<option />\").val(value).text(key));" +
                    "\r\n                    else select.append($(\"<option selected=\'selected\' />\").val(va" +
                    "lue).text(key));\r\n                });\r\n\r\n            });\r\n        });\r\n    }\r\n    " +
                    "\r\n    $(document).on(\'click\', \'#sendnow\', function (e) {\r\n        e.preventDefaul" +
                    "t();\r\n        if (!isExportAllowed.IsAllowed) {\r\n            CustomAlert(isExportA" +
                    "llowed.Message, \'Exporting not allowed\', \'warning\');\r\n        }\r\n        else if (" +
                    "$(this).attr(\'disabled\') != \'disabled\') {\r\n            var selector = $(this).clos" +
                    "est(\'tr\').find(\"td:nth-child(5) select\").val();\r\n            $.post(\"Emailactions." +
                    "aspx?action=setsendnow&id=\" + $(this).attr(\'rel\'), \"\"" +
                    ", function (data) {\r\n                if ( selector == \"true\") {\r\n        " +
                    "            CustomAlert(\"Report mail will be sent, if the report is not empty.\", \"A" +
                    "dded to the report mailing queue\", \"info\");\r\n                } else {\r\n            " +
                    "        CustomAlert(\"Report will be exported, if the report is not empty.\", \"Added" +
                    " to the report export queue\", \"info\");\r\n                }\r\n            });\r\n   " +
                    "     }\r\n    });\r\n\r\n    $(document).on(\'click\',\'#addTimeScheduleBtn\', function" +
                    " (e) {\r\n        e.preventDefault();\r\n        var reportquery = $(this).attr(\'rel\'" +
                    ");\r\n        var element = $(this);\r\n        StandardDialog(\"Emailactions.aspx?acti" +
                    "on=addtimeschedules&selectedtimeschedules&reportquery=\"+reportquery,\"Add TimeSchedu" +
                    "les\", function(parameters) {\r\n                    \r\n            var selectedTime" +
                    "SchedulesTbl = $(\"#selectedTimeSchedulesTbl\");\r\n            selectedTimeSchedulesT" +
                    "bl.empty();\r\n            $(\"#selectedTimeSchedules\").val($(\"#tempSelectedTimeSche" +
                    "dules\").val());\r\n            var selectedTimeSchedules = $(\"#tempSelectedTimeSched" +
                    "ules\").val() != \"\" ? JSON.parse($(\"#tempSelectedTimeSchedules\").val()) : new Obje" +
                    "ct();\r\n            if(Object.keys(selectedTimeSchedules).length != 0){\r\n            " +
                    "    var TimeScheduleIDs = new Array();\r\n                var TimeScheduleNames = new" +
                    " Array();\r\n                $.each(Object.keys(selectedTimeSchedules), function ()" +
                    " {\r\n                    TimeScheduleNames.push($(\"#\" + this.toString()).find(\"td:n" +
                    "th-child(2)\").html());\r\n                    TimeScheduleIDs.push(this.toString().r" +
                    "eplace(\"timeschedule_\",\"\"));\r\n                    selectedTimeSchedulesTbl.append(" +
                    "\"<tr><td style=\'display:none\'>\"+this+\"</td><td style=\'width:16px\'><img src=\'");
            // The dialog callback copies the temporary selection into #selectedTimeSchedules and
            // redraws the selected-schedule table. It parses the stored JSON, treating an empty
            // value as an empty object, and for each key looks up the schedule's name in the
            // second cell of the element with that id.
            @__w.Write(LS.General.PathPrefix());
            // Each key such as timeschedule_7 contributes the ID 7. The ID array is posted in
            // string form, so [7,9] is sent as 7,9. The link text becomes the comma-joined names.
            // An empty selection posts selectedtimeschedules=0, resets the link text and hides the
            // box. Both settings checkboxes post state 1 or 0 together with the scan server, and
            // on an Error reply they show Emsg and flip the checkbox back; only the report setting
            // rechecks all rows afterwards. setExportButtons gives E-mail rows a mail group and an
            // HTML export option, and gives directory rows the overwrite option.
            @__w.Write("images/windows16.png\' class=\'icon\'></td><td class=\'selected\'>\"+selectedTimeSched" +
                    "ules[this]+\"</td></tr>\");\r\n                });\r\n                $.post(\"Emaila" +
                    "ctions.aspx?action=addalerttimeschedules&selectedtimeschedules=\" + TimeScheduleIDs" +
                    " + \"&reportquery=\" + reportquery, \"\", function (data) { });\r\n                var" +
                    " names = TimeScheduleNames.join(\", \");\r\n                element.text(names.substri" +
                    "ng(0, names.length ));\r\n\r\n                $(\"#selectedTimeScheduleIds\").val(TimeSch" +
                    "eduleIDs.join(\",\"));\r\n                $(\"#selectedTimeScheduleBox\").show();\r\n      " +
                    "      } else {\r\n                $.post(\"Emailactions.aspx?action=addalerttimesched" +
                    "ules&selectedtimeschedules=0&reportquery=\" + reportquery, \"\", function (data) { })" +
                    ";\r\n                element.text(\"Set time schedules\");\r\n                $(\"#select" +
                    "edTimeScheduleIds\").val(\"\");\r\n                $(\"#selectedTimeScheduleBox\").hide();" +
                    "\r\n            }\r\n        }); \r\n    });\r\n\r\n    $(document).on(\'change\', \'#SendA" +
                    "lertreports\', function (e) {\r\n        var check = $(this).is(\':checked\') ? 1 : 0;\r" +
                    "\n        $.post(\"ServerMailOptions.aspx?action=savereportsetting&state=\" + check, { " +
                    "scanserver: $(\'#uscanserver\').val() }, function (data) {\r\n            data = JSON.p" +
                    "arse(data);\r\n            if (data.Error) {\r\n                CustomAlert(data.Emsg, " +
                    "\'Error\', \'error\');\r\n                $(\'#SendAlertreports\').prop(\'checked\', check =" +
                    "== 1 ? false : true);\r\n            }\r\n            else checkSendRequirementsForAll();\r" +
                    "\n        });\r\n    });\r\n\r\n    $(document).on(\'change\', \'#SendEventalerts\', " +
                    "function(e){\r\n        var check = $(this).is(\':checked\') ? 1 : 0;\r\n        $.post(" +
                    "\"ServerMailOptions.aspx?action=savealertsetting&state=\" + check, { scanserver: $(" +
                    "\'#uscanserver\').val() }, function (data) {\r\n            data = JSON.parse(data);\r\n" +
                    "            if (data.Error) {\r\n                CustomAlert(data.Emsg, \'Error\', \'erro" +
                    "r\');\r\n                $(\'#SendEventalerts\').prop(\'checked\', check === 1 ? false " +
                    ": true);\r\n            }\r\n        });\r\n    });\r\n\r\n    function setExportButtons(" +
                    "row) {\r\n        if (row.find(\"select.loadalerttype\").val() == \"true\") {\r\n            " +
                    "row.find(\"input.loadoverwrite\").prop(\'disabled\', true);\r\n            row.find(\"se" +
                    "lect.loademail\").prop(\'disabled\', false);\r\n\r\n            row.find(\"select.loadex" +
                    "porttype\").append($(\"<option value=\'3\'> HTML </option>\"));\r\n            row.find(\"" +
                    "a.scannow\").html(\'<img alt=\"\" src=\"/images/scannow.png\" align=\"absbottom\" width=\"1" +
                    "0\" height=\"10\" style=\"padding-top: 2px;\">&nbsp;Send now\');\r\n            \r\n" +
                    "            checkSendRequirements(row);\r\n        } else {\r\n  " +
                    "          row.find(\"input.loadoverwrite\").prop(\'disabled\', false);\r\n            ro" +
                    "w.find(\"select.loademail\").prop(\'disabled\', true);\r\n            row.find(\"select" +
                    ".loadexporttype option[value=\'3\']\").remove();\r\n            row.find(\"a.scannow\"" +
                    ").html(\'<img alt=\"\" src=\"/images/scannow.png\" align=\"absbottom\" width=\"10\" height=\"1" +
                    "0\" style=\"padding-top: 2px;\">&nbsp;Export now\');\r\n" +
                    "            if (!$(\'#SendAlertreports\').is(\':checked\')) {\r\n" +
                    "                row.find(\'.scannow\').attr(\'disabled\', \'disabled\');\r\n" +
                    "            } else {\r\n" +
                    "                row.find(\'.scannow\').removeAttr(\'disabled\');\r\n" +
                    "            }\r\n" +
                    "        }\r\n" +
                    "    }\r\n" +
                    "\r\n" +
                    "    function checkSendRequirementsForAll() {\r\n" +
                    "        $(\'#edittsysreports tbody tr\').each(function () {\r\n" +
                    "            checkSendRequirements($(this));\r\n" +
                    "        });\r\n" +
                    "    }\r\n" +
                    "\r\n" +
                    "    function checkSendRequirements(row) {\r\n" +
                    "        if (window.mailConfigSuccess !== 1 || !$(\'#SendAlertreports\').is(\':checked\') || (row.find(\'.loadalerttype\').val() === \'true\' && row.find(\'.loademail option:selected\').text() === \"\")) {\r\n" +
                    "            row.find(\'.scannow\').attr(\'disabled\', \'disabled\');\r\n" +
                    "        }\r\n" +
                    "        else {\r\n" +
                    "            row.find(\'.scannow\').removeAttr(\'disabled\');\r\n" +
                    "        }\r\n" +
                    "    }\r\n" +
                    "\r\n" +
                    "    $(document).on(\'click\', \'.emailalertserver\', function (e) {\r\n" +
                    "        e.preventDefault();\r\n" +
                    "        if (!$(this).hasClass(\'selected\')) {\r\n" +
                    "            var url = \'");
            // A click on a server tab that is not already selected reloads this page with that
            // server's span text as the server query value.
            @__w.Write(LS.General.PathPrefix());
            // encodeURIComponent keeps server names with spaces or symbols intact in the query
            // string; on the server, that value is read back as Request["server"].
            @__w.Write("Configuration/Emailalerts/default.aspx?server=\' + encodeURIComponent($(this).find(" +
                    "\'span\').text());\r\n            window.location = url;\r\n        }\r\n    });\r\n\r\n    f" +
                    "unction getExportReportErrors() {\r\n        $.get(\'");
            // getExportReportErrors asks Emailactions.aspx for export errors and parses the reply
            // as JSON.
            @__w.Write(LS.General.PathPrefix());
            // Each AddedRows entry is a pair: item 0 is text that locates a report row by cell
            // content, and item 1 is written in red into that row's exporterror cell. The function
            // reschedules itself 30 seconds after each reply, so a failed request stops the
            // polling. The styles that follow set table borders from the shared border-strong
            // variable and fix the widths and floats of the report and event alert blocks.
            @__w.Write("Configuration/Emailalerts/Emailactions.aspx?action=getexportreporterrors\', functio" +
                    "n (data) {\r\n            data = JSON.parse(data);\r\n            for (var i = 0; i < d" +
                    "ata.AddedRows.length; i++) {\r\n                $(\'#edittsysreports tr td:contains(\"" +
                    "\' + data.AddedRows[i][0] + \'\")\').parent().find(\'td[axis=\"exporterror\"]\').html" +
                    "(data.AddedRows[i][1]).css(\'color\', \'#ff0000\');\r\n            }\r\n            setTim" +
                    "eout(function () {\r\n                getExportReportErrors();\r\n            }, 3000" +
                    "0);\r\n        });\r\n    }\r\n</script>\r\n<style type=\"text/css\">\r\n    \r\n     #editts" +
                    "ysreports th {\r\n         border-top: 1px solid rgb(228, 228, 228);\r\n         border-c" +
                    "olor: var(--border-strong);\r\n     }\r\n            \r\n    #edittsysreports tr td:firs" +
                    "t-child, #edittsysreports tr th:first-child {\r\n        border-left: 1px solid rgb(2" +
                    "28, 228, 228);\r\n        border-color: var(--border-strong);\r\n    }\r\n    \r\n    #Select" +
                    "ServerTab {\r\n        width: 700px;\r\n        min-height: 500px;\r\n    }\r\n    #Mailrepo" +
                    "rts {\r\n        width: 400px;\r\n        float: left;\r\n    }\r\n    #tbleventlogalerts" +
                    "container\r\n    {\r\n        width: 500px;\r\n        float: left;\r\n        margin-right" +
                    ": 50px;  \r\n    }\r\n    #edittsyseventalertsDetails {\r\n        width: 350px;\r\n        fl" +
                    "oat: left;\r\n    }\r\n    #dialogpart {\r\n        color: grey;\r\n    }\r\n\r\n    #ScanServer" +
                    "Block {\r\n         \r\n        margin-top: 0px;\r\n        margin-left: -8px;\r\n        he" +
                    "ight: 21px;\r\n        float: left;\r\n        border-bottom: 1px solid #CCCCCC;\r\n       " +
                    " border-color: var(--border-strong);\r\n        width: 100%;\r\n    }\r\n    #ServerEmail" +
                    "options {\r\n        float: left;\r\n    }\r\n\r\n    .unclick {\r\n        pointer-events: " +
                    "none;\r\n    }\r\n\r\n    .click {\r\n        pointer-events: auto;\r\n    }\r\n    .lastScan \r" +
                    "\n    {\r\n        color: grey;\r\n        font-size: 10px;\r\n        white-space: nowrap;" +
                    "\r\n    }\r\n</style>\r\n");
        }
        
        /// <summary>
        /// Installs the main content render method as the delegate of the MainContent control.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the page body. The server tab strip appears only with more than one server, and
        /// the server name in the bar is hidden with exactly one. The three configuration sections
        /// are written only when there is at least one server and at least one MailConfig row;
        /// otherwise a single notice is written instead.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            if (Servers.Rows.Count > 1) {
                @__w.Write("\r\n        <div class=\"scanningblock\" style=\"width: 98%; margin-left: -9px;\">\r\n" +
                        "            <div id=\"SelectServerTab\" style=\"width: 100%; min-height: 16px;\">\r\n" +
                        "                <div id=\"MainContent_Div1\">\r\n" +
                        "                    <div id=\"menuheader\">\r\n" +
                        "                        <div>\r\n" +
                        "                            ");
                // Tab names and links are both derived from the Servername column, so tab i links
                // to the page for server i. The server name is URL-encoded in each link, and the
                // current Scanserver marks the selected tab.
                __w.Write(new LS.CustomControls.LsTabsControl { ID = "selectserverd", Selected = Scanserver, CustomStyle = "float: left;", Names = Servers.AsEnumerable().Select(x => x.Field<string>("Servername")).ToList(), Links = Servers.AsEnumerable().Select(x => LS.General.PathPrefix() + "configuration/Emailalerts/Default.aspx?server=" + HttpUtility.UrlEncode(x.Field<string>("Servername"))).ToList(), Icons = new List<string> {"server.png"} });
                @__w.Write("\r\n                        </div>\r\n                    <div class=\"clearall\"> </" +
                        "div>\r\n                </div>  \r\n          </div> <br class=\"clear\"/>\r\n          <" +
                        "/div>\r\n        </div>\r\n        <br/>\r\n    ");
            }
            @__w.Write("  \r\n   <div class=\"configbar\" id=\"emailserversbar\">E-mail Server <span style=\"c" +
                    "olor: var(--text-placeholder-soft); ");
            if (Servers.Rows.Count == 1) {
                @__w.Write("display: none;");
            }
            @__w.Write("\">(");
            // Shows the requested server name, or the first server's name when no server query
            // value is given, or an empty string when there are no servers; the result is
            // HTML-encoded either way.
            @__w.Write(HttpUtility.HtmlEncode( Request["server"] ?? (Servers.Rows.Count > 0 ? Servers.Rows[0]["Servername"].ToString() : "")));
            @__w.Write(")</span><a href=\"https://community.example/t5/reporting/sending-report-an" +
                    "d-event-log-alerts/ta-p/64333\" class=\"onlinehelp\" target=\"_blank\"><img alt=\"\" src" +
                    "=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online H" +
                    "elp</a></div>\r\n\r\n  ");
            // Because this branch requires a MailConfig row, the later reads of MailConfig.Rows[0]
            // inside it always find a row.
            if (Servers.Rows.Count > 0 && MailConfig.Rows.Count > 0) {
                @__w.Write(" \r\n              \r\n    <div class=\"content\" id=\"serverformcontent\"> \r\n        <div" +
                        " id=\"serverformwrapper\">\r\n            <div id=\"ServerEmailoptions\" style=\"margin-" +
                        "top: 10px; width: 100%;\">\r\n                ");
                // Runs ServerMailOptions.aspx for the selected server, passing its URL-encoded
                // name, so that page provides the server mail options in this block.
                Server.Execute("ServerMailOptions.aspx?servername=" + HttpUtility.UrlEncode(Scanserver));
                @__w.Write("\r\n            </div>\r\n        </div>\r\n    </div> \r\n    <div class=\"clear\"></div>" +
                        "\r\n\r\n    ");
                // The config bar controls are written directly to the output as section headings,
                // with Top set only on the first one.
                __w.Write(new LS.CustomControls.LsConfigBarControl { Title = "E-mail groups", OnlineHelp = "https://community.example/t5/reporting/sending-report-and-event-log-alerts/ta-p/64333", Top = true });
                @__w.Write("\r\n    <div class=\"content\">\r\n        \r\n        <a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("configuration/Emailalerts/Emailactions.aspx?action=addmailgroup\" title=\"Add E-mai" +
                        "l Group\" class=\"btn AddForm\" rel=\"edittsysmailgroups\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add E-" +
                        "mail Group</a><br /><br />\r\n\r\n        <table id=\"edittsysmailgroups\" cellspacing=\"" +
                        "0\" cellpadding=\"0\" class=\"configtable editabletable\">\r\n                <thead>\r\n" +
                        "                    <tr>\r\n                        <th>&nbsp;</th>\r\n              " +
                        "          <th class=\"dummy\"></th>\r\n                        <th>Group</th>\r\n       " +
                        "                 <th>E-mail addresses</th>\r\n                        <th width=\"16" +
                        "\"></th>\r\n                    </tr>\r\n                </thead>\r\n                <" +
                        "tbody>\r\n    ");
                // Writes one row per e-mail group. The axis attribute on each cell names the
                // column it holds, and the hidden dummy cell carries MailgroupID, so every value
                // is HTML-encoded before output.
                foreach(DataRow row in Mailgroups.Rows) {
                    @__w.Write("\r\n        <tr>\r\n            <td ><img alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/group.png\" width=\"16\" height=\"16\" /></td>\r\n            <td class=\"dummy" +
                            "\" axis=\"MailgroupID\">");
                    @__w.Write(HttpUtility.HtmlEncode(row["MailgroupID"]));
                    @__w.Write("</td>\r\n            <td class=\"required\" axis=\"Mailgroup\">");
                    @__w.Write(HttpUtility.HtmlEncode(row["Mailgroup"]));
                    @__w.Write("</td>\r\n            <td axis=\"Members\">");
                    @__w.Write(HttpUtility.HtmlEncode(row["Members"]));
                    @__w.Write("</td>\r\n            <td style=\"text-align: center;\"><a href=\"#\" rel=\"deltsysMailgrou" +
                            "ps\" class=\"table-action-deletelink\"><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/delete16.png\" /></a></td>\r\n        </tr>\r\n  \r\n    ");
                }
                // The trailing empty row with class dummy is a blank template for rows added by
                // script. The page's own selectors exclude tr.dummy when they count reports or
                // style the last row.
                @__w.Write("\r\n         <tr class=\"dummy\">\r\n            <td ><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/group.png\" width=\"16\" height=\"16\" /></td>\r\n            <td class=\"dummy" +
                        "\" axis=\"MailgroupID\"></td>\r\n            <td class=\"required\" axis=\"Mailgroup\">" +
                        "</td>\r\n            <td axis=\"Members\"></td>\r\n            <td style=\"text-align: " +
                        "center;\"><a href=\"#\" rel=\"deltsysMailgroups\" class=\"table-action-deletelink\"><im" +
                        "g src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" /></a></td>\r\n        </tr>\r\n        \r\n\r\n        </tbody>\r\n " +
                        "       </table>\r\n    </div>\r\n    <div class=\"clear\"></div>\r\n    ");
                __w.Write(new LS.CustomControls.LsConfigBarControl { Title = "E-mail/Export reports", OnlineHelp = "https://community.example/t5/reporting/sending-report-and-event-log-alerts/ta-p/64333" });
                @__w.Write("\r\n    <div class=\"content\">\r\n        ");
                // The info block about alert reports is executed only when more than one server
                // exists.
                if( Servers.Rows.Count > 1) Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=0&static=" + LS.Models.InfoBlocks.StaticInfoBlock.AlertReports.InfoBlockId); 
                @__w.Write("\r\n        <table>\r\n            <tr>\r\n                <td>\r\n                    <in" +
                        "put id=\"SendAlertreports\" type=\"checkbox\" ");
                // The SendAlertReports value from the first MailConfig row is passed through
                // ConvertChecked, and the result is written inside the checkbox tag.
                @__w.Write(ConvertChecked(MailConfig.Rows[0]["SendAlertReports"].ToString()));
                @__w.Write("/>\r\n                </td>\r\n                <td>\r\n                    <label for" +
                        "=\"SendAlertreports\">Enable report mailing</label>\r\n                </td>\r\n        " +
                        "    </tr>\r\n        </table>\r\n        <br/>\r\n            <div id=\"reporttablecont" +
                        "ainer\">\r\n            \r\n                <a href=\"");
                @__w.Write(LS.General.PathPrefix());
                // The add-report dialog is opened for the current scan server, which is
                // URL-encoded into the Mailreports.aspx link.
                @__w.Write("configuration/Emailalerts/Mailreports.aspx?servername=");
                @__w.Write(HttpUtility.UrlEncode(Scanserver));
                @__w.Write("\" title=\"Add Report\" class=\"btn AddForm\" rel=\"edittsysreports\" style=\"margin-t" +
                        "op:5px;\">\r\n                    <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>\r\n             " +
                        "       &nbsp;Add report\r\n                </a> \r\n                &nbsp; &nbsp;\r\n    " +
                        "            <a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("configuration/Emailalerts/ServerMailOptions.aspx?servername=");
                @__w.Write(HttpUtility.UrlEncode(Scanserver));
                // The mail-now link's href is the address the script posts to once all its checks
                // pass; the &amp; keeps the query separator valid inside the HTML attribute.
                @__w.Write("&amp;mailnow=true\" id=\"mailnow\" class=\"btn\" style=\"margin-top:4px\">\r\n            " +
                        "        <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/email_go.png\" width=\"16\" height=\"16\" />\r\n                    &nbsp;E-mail" +
                        " / save all configured reports now\r\n                </a>\r\n                <br" +
                        " /><br/>\r\n                <table id=\"edittsysreports\" cellspacing=\"0\" cellpaddin" +
                        "g=\"0\" class=\"configtable\">\r\n                <thead>\r\n                    <tr>\r\n" +
                        "                        <th>Send now</th>\r\n                        <th width=\"16\"" +
                        "></th>\r\n                        <th class=\"dummy\">Reportquery</th>\r\n              " +
                        "          <th>Report</th>\r\n                        <th>Alert Type &nbsp; <img alig" +
                        "n=\"absbottom\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/unknown16.png\" width=\"12\" height=\"12\" rel=\"IIf you choose \'directory\', t" +
                        "he file will be saved in the Miletra installation folder on the scanningserver. " +
                        "The files will be located in \\Miletra\\service\\export\\ folder.\"/></th>\r\n      " +
                        "                  <th>E-mail Group</th>\r\n                        <th>Export Type<" +
                        "/th>\r\n                        <th style=\"max-width:250px;\">Time schedules</th>\r\n " +
                        "                       <th>Overwrite</th>\r\n                        <th>Date Format" +
                        "</th>\r\n                        <th>Last sent</th>\r\n                        <th width" +
                        "=\"16\"></th>\r\n                        <th><span id=\"emailreporterror\" ");
                // Hides the Error header when every report's ExportError is empty; All returns
                // true on an empty table, so the header is also hidden when there are no reports.
                if(Reports.AsEnumerable().All(x => x["ExportError"].ToString() == "")) { 
                    @__w.Write("style=\"display: none;\"");
                }
                @__w.Write(">Error</span></th>  \r\n                    </tr>\r\n                </thead>\r\n " +
                        "               <tbody>\r\n    ");
                // Each report row's id and its send-now rel both hold the Reportquery.
                // getReportQueries shows and hides rows by that id, and the send-now handler posts
                // that rel value.
                foreach(DataRow reportrow in Reports.Rows) {
                    @__w.Write("\r\n       \r\n        <tr id=\"");
                    @__w.Write(HttpUtility.HtmlEncode(reportrow["Reportquery"]));
                    @__w.Write("\" class=\"reportrow\">\r\n            <td class=\"lock\">\r\n                <a href=\"#" +
                            "\" id=\"sendnow\" rel=\"");
                    @__w.Write(HttpUtility.HtmlEncode(reportrow["Reportquery"]));
                    @__w.Write("\" class=\"btn scannow scanbtn\"\r\n                    ");
                    // The send-now button starts disabled when any of these holds: report mailing
                    // is off, MailConfig is empty, the first MailConfig row has an error, or the
                    // row is an E-mail type with no mail group. These are the same conditions
                    // checkSendRequirements applies in the script.
                    if(!LS.Utils.FixDbNull<bool>(MailConfig.Rows[0]["SendAlertReports"]) || MailConfig.Rows.Count == 0 || MailConfig.Rows[0]["Error"].ToString() != "0" || ( LS.Utils.FixDbNull<bool>(reportrow["AlertType"]) && string.IsNullOrEmpty( reportrow["Mailgroup"].ToString())) ) { 
                        @__w.Write(" disabled=\"disabled\" ");
                    }
                    @__w.Write(">\r\n                    <img alt=\"\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/scannow.png\" align=\"absbottom\" width=\"10\" height=\"10\" style=\"padding-top" +
                            ": 2px;\"/>&nbsp;\r\n                    ");
                    // The label depends on the alert type, "Send now" for E-mail and "Export now"
                    // otherwise; setExportButtons switches this label client-side when the type
                    // changes.
                    if(reportrow["AlertType"].ToString().ToLower() == "true") { 
                        @__w.Write(HttpUtility.HtmlEncode("Send now"));
                        @__w.Write(" ");
                    } else {
                        @__w.Write(HttpUtility.HtmlEncode("Export now"));
                        @__w.Write(" ");
                    } 
                    @__w.Write("</a></td>\r\n            <td style=\"text-align: center;\"><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/rep.png\" /></td>\r\n            <td class=\"dummy\" axis=\"Reportquery\">");
                    @__w.Write(HttpUtility.HtmlEncode(reportrow["Reportquery"]));
                    @__w.Write("</td>\r\n            <td class=\"lock\" axis=\"Reporttitle\">");
                    @__w.Write(HttpUtility.HtmlEncode(reportrow["Reporttitle"]));
                    @__w.Write("</td>\r\n            <td axis=\"AlertType\"><select class=\"loadalerttype\" title=\"Alert" +
                            "Type\"><option value=\"true\" ");
                    // AlertType is compared in lower case against "true" and "false", so a DBNull
                    // value, whose text is empty, selects neither option.
                    if(reportrow["AlertType"].ToString().ToLower() == "true") { 
                        @__w.Write(HttpUtility.HtmlEncode("selected='selected'"));
                    } 
                    @__w.Write(">E-mail</option><option value=\"false\" ");
                    if(reportrow["AlertType"].ToString().ToLower() == "false") { 
                        @__w.Write(HttpUtility.HtmlEncode("selected='selected'"));
                    } 
                    @__w.Write(" >Directory</option></select></td>\r\n            <td><select ");
                    // The mail group list is disabled for Directory rows, which matches what
                    // setExportButtons does after a change in the browser.
                    if (reportrow["AlertType"].ToString().ToLower() == "false") { 
                        @__w.Write(HttpUtility.HtmlEncode("disabled"));
                        @__w.Write(" ");
                    } 
                    @__w.Write(" class=\"loademail\" title=\"Mailgroup\">\r\n                        <option value=\"\"></" +
                            "option>\r\n                    ");
                    foreach(DataRow rowss in Mailgroups.Rows) {
                        @__w.Write("\r\n                        <option value=\"");
                        @__w.Write(HttpUtility.HtmlEncode(rowss["Mailgroup"].ToString()));
                        @__w.Write("\" ");
                        // The saved mail group is selected by an exact, case-sensitive text match;
                        // the script's reloadEmailGroups uses a case-insensitive match instead.
                        if(reportrow["Mailgroup"].ToString() == rowss["Mailgroup"].ToString()) { 
                            @__w.Write("selected");
                        }
                        @__w.Write(">");
                        @__w.Write(HttpUtility.HtmlEncode(rowss["Mailgroup"]));
                        @__w.Write("</option>\r\n                     ");
                    }
                    @__w.Write("\r\n                </select></td> \r\n            <td axis=\"ExportType\"><select class" +
                            "=\"loadexporttype\" title=\"ExportType\"><option value=\"1\" ");
                    if(reportrow["ExportType"].ToString() == "1") { 
                        @__w.Write(HttpUtility.HtmlEncode("selected='selected'"));
                    } 
                    @__w.Write(">Excel</option> <option value=\"2\" ");
                    if(reportrow["ExportType"].ToString() == "2") { 
                        @__w.Write(HttpUtility.HtmlEncode("selected='selected'"));
                    } 
                    @__w.Write(">CSV</option>  ");
                    // The HTML export option, value 3, exists only for E-mail rows, and
                    // setExportButtons adds or removes it when the type changes.
                    if(reportrow["AlertType"].ToString().ToLower() == "true") { 
                        @__w.Write(" <option value=\"3\" ");
                        if(reportrow["ExportType"].ToString().ToLower() == "3") { 
                            @__w.Write(HttpUtility.HtmlEncode("selected='selected'"));
                        } 
                        @__w.Write(">HTML</option>");
                    } 
                    @__w.Write("</select></td>\r\n            ");
                    // Builds the schedule list for this report from ReportSchedules rows whose
                    // AlertId text equals the Reportquery. scheduleCount counts matches and is
                    // always below the total row count before it is incremented, so a ", " follows
                    // every name.
                    int scheduleCount = 0;
                    string senders = "";
                    string senders2 = "";
                    foreach (DataRow row in ReportSchedules.Rows) 
                    {
                        if(row["AlertId"].ToString() == reportrow["Reportquery"].ToString()) {
                        {
                            senders += row["ScheduleName"].ToString();

                            if (scheduleCount < ReportSchedules.Rows.Count) 
                            {
                                senders += ", ";
                            }
                            scheduleCount++;
                        }}
                    }

                    // Removes the final ", ". For example, matches Daily and Weekly build "Daily,
                    // Weekly, ", which becomes "Daily, Weekly". An empty string is left as it is,
                    // and the link text falls back to "Set time schedules".
                    if (senders.Length > 0)
                    {
                        senders2 = senders.Substring(0, senders.Length - 2);
                    }
                    @__w.Write("\r\n                <td style=\"max-width: 250px; text-overflow: ellipsis; overflow: h" +
                            "idden;\"><a  href=\"#\" id=\"addTimeScheduleBtn\" class=\"loadtimeschedule\" rel=\"");
                    @__w.Write(HttpUtility.HtmlEncode(reportrow["Reportquery"]));
                    @__w.Write("\"> ");
                    if(senders == "") { 
                        @__w.Write(" Set time schedules ");
                    } else {
                        @__w.Write(HttpUtility.HtmlEncode(senders2));
                        @__w.Write(" ");
                    } 
                    @__w.Write("</a></td>\r\n            \r\n            <td><input type=\"checkbox\" class=\"loadover" +
                            "write\" title=\"Overwrite\" ");
                    // The overwrite box is checked from the Overwrite column and disabled for
                    // E-mail rows, because overwriting applies to directory exports.
                    if ((bool)reportrow["Overwrite"]) { 
                        @__w.Write(HttpUtility.HtmlEncode("checked"));
                    } 
                    if (reportrow["AlertType"].ToString().ToLower() == "true") { 
                        @__w.Write(HttpUtility.HtmlEncode(" disabled"));
                        @__w.Write(" ");
                    } 
                    @__w.Write("/></td>\r\n            <td>\r\n                <select class=\"loaddateformat\" titl" +
                            "e=\"DateFormat\" style=\"width: 90px;\">\r\n                   ");
                    // Each option's value is the date format key and its text is the format
                    // string. The saved DateFormat is matched against the format text, not against
                    // the key.
                    foreach(KeyValuePair<int, string> dateFormat in LS.User.Current().AcceptedDateFormats){
                        @__w.Write("\r\n                        <option value=\"");
                        @__w.Write(HttpUtility.HtmlEncode(dateFormat.Key));
                        @__w.Write("\" ");
                        if(reportrow["DateFormat"].ToString() == dateFormat.Value) {
                            @__w.Write("selected=\"selected\"");
                        }
                        @__w.Write(">");
                        @__w.Write(HttpUtility.HtmlEncode(dateFormat.Value));
                        @__w.Write("</option> \r\n                   ");
                    }
                    @__w.Write("\r\n                </select>\r\n            </td>\r\n            <td class=\"lock\"><sp" +
                            "an class=\"lastScan\">");
                    // A DBNull LastAlert produces empty text, which leaves the cell blank; any
                    // other value is cast to DateTime and formatted with the current user's
                    // DateTimeFormat.
                    if(reportrow["LastAlert"].ToString() == "") {
                        @__w.Write(HttpUtility.HtmlEncode(""));
                    } else {
                        @__w.Write(HttpUtility.HtmlEncode(((DateTime)reportrow["LastAlert"]).ToString(LS.User.Current().DateTimeFormat)));
                    }
                    @__w.Write("</span></td>\r\n            <td style=\"text-align: center;\"><a rel=\"deledittsysrep" +
                            "orts\" href=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("configuration/Emailalerts/Emailactions.aspx?id=");
                    @__w.Write(HttpUtility.HtmlEncode(reportrow["Reportquery"]));
                    @__w.Write("\" class=\"table-action-deletelink\"><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/delete16.png\" /></a></td>\r\n            <td class=\"lock rred\" axis=\"exporte" +
                            "rror\"\">");
                    // The error cell shows the error text, followed by " on " and the error date
                    // in the user's format when ErrorDate is present. getExportReportErrors later
                    // rewrites this cell through its exporterror axis.
                    if(reportrow["ExportError"].ToString() != ""){
                        @__w.Write(HttpUtility.HtmlEncode(reportrow["ExportError"].ToString()));
                        @__w.Write(" ");
                        if(reportrow["ErrorDate"].ToString() != "") {
                            @__w.Write(" on ");
                            @__w.Write(HttpUtility.HtmlEncode(DateTime.Parse(reportrow["ErrorDate"].ToString()).ToString(LS.User.Current().DateTimeFormat)));
                        }
                    }
                    @__w.Write("</td>\r\n        </tr>\r\n    ");
                }
                // This dummy report row is an empty template with blank selects and a default
                // schedule link; it is excluded from the script's row counts.
                @__w.Write("\r\n    \r\n        <tr class=\"dummy\">\r\n            <td class=\"lock\" ></td>\r\n  " +
                        "          <td style=\"text-align: center\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/rep.png\" /></td>\r\n            <td class=\"dummy\" axis=\"Reportquery\"></t" +
                        "d>\r\n            <td class=\"lock\" axis=\"Reporttitle\"></td>\r\n            <td axis=\"" +
                        "AlertType\"><select class=\"loadalerttype\" title=\"AlertType\"><option></option></sel" +
                        "ect></td>\r\n            <td><select class=\"loademail\" title=\"Mailgroup\"><option></o" +
                        "ption></select></td>\r\n            <td axis=\"ExportType\"><select class=\"loadexporty" +
                        "pe\" title=\"ExportType\"><option></option></select></td>\r\n            <td><a  href=\"#\"" +
                        " id=\"a1\" class=\"loadtimeschedule\" rel=\"\">Set time schedules</a></td>\r\n            <t" +
                        "d><input type=\"checkbox\" class=\"loadoverwrite\" title=\"Overwrite\"/></td>\r\n         " +
                        "   <td \"DateFormat\" title=\"DateFormat\"></td>\r\n            <td class=\"lock\" class" +
                        "=\"lastScan\"></td>\r\n            <td style=\"text-align: center;\"><a rel=\"deledittsys" +
                        "reports\" href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("configuration/Emailalerts/Emailactions.aspx\" class=\"table-action-deletelink\"><im" +
                        "g src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" /></a></td>\r\n            <td class=\"lock\" axis=\"exporterror" +
                        "\" style=\"color:red;background-color: blue;\"></td>\r\n        </tr>\r\n\r\n        </t" +
                        "body>\r\n        </table>\r\n        </div>\r\n\r\n\r\n    </div>\r\n    <div class=\"clear\"" +
                        "></div>\r\n\r\n    ");
                // The event log alerts section repeats the report section's layout: an optional
                // info block, a settings checkbox, and an editable table with a dummy template
                // row.
                __w.Write(new LS.CustomControls.LsConfigBarControl { Title = "E-mail Eventlog alerts", OnlineHelp = "https://community.example/t5/reporting/sending-report-and-event-log-alerts/ta-p/64333" });
                @__w.Write("\r\n    <div class=\"content\">\r\n        ");
                if( Servers.Rows.Count > 1) Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=0&static=" + LS.Models.InfoBlocks.StaticInfoBlock.EventlogAlerts.InfoBlockId); 
                @__w.Write("\r\n        <table>\r\n            <tr>\r\n                <td>\r\n                    <in" +
                        "put type=\"checkbox\" id=\"SendEventalerts\" ");
                // The SendEventAlerts value from the first MailConfig row goes through
                // ConvertChecked to produce the checkbox attribute; the script posts changes to
                // savealertsetting.
                @__w.Write(ConvertChecked(MailConfig.Rows[0]["SendEventAlerts"].ToString()));
                @__w.Write("/>\r\n                </td>\r\n                <td>\r\n                    <label fo" +
                        "r=\"SendEventalerts\">Enable eventlog alerts</label>\r\n                </td>\r\n      " +
                        "      </tr>\r\n        </table>\r\n        <br />\r\n        <div id=\"tbleventlogalerts" +
                        "container\">\r\n         \r\n\r\n          <a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("configuration/Emailalerts/Emailactions.aspx?action=addeventalert\" title=\"Add event" +
                        "\" class=\"btn AddForm\" rel=\"edittsyseventalerts\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add eve" +
                        "nt filter</a><br />\r\n<br />\r\n           <table id=\"edittsyseventalerts\" class=\"c" +
                        "onfigtable\" cellspacing=\"0\" cellpadding=\"0\" data-ctsecret=\"");
                // The current user's ConfigTableSecret is HTML-encoded into the table's
                // data-ctsecret attribute, where the table script can read it.
                @__w.Write(HttpUtility.HtmlEncode(LS.User.Current().ConfigTableSecret)); 
                @__w.Write("\">\r\n                <thead>\r\n                    <tr>\r\n                        <" +
                        "th width=\"16\"></th>\r\n                        <th class=\"dummy\">AlertID</th>\r\n       " +
                        "                 <th>Alert name</th>\r\n                        <th>E-mail Group</th" +
                        ">\r\n                        <th width=\"16\"></th>\r\n                        <th width=\"1" +
                        "6\"></th>\r\n                    </tr>\r\n                </thead>\r\n                <tb" +
                        "ody>\r\n    ");
                // Writes one row per event alert with a mail group select whose saved choice is
                // matched by exact text.
                foreach(DataRow row in TsysEventAlerts.Rows) {
                    @__w.Write("\r\n        <tr>\r\n            <td style=\"text-align: center\"><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/alertreport.png\" /></td>\r\n            <td class=\"dummy\" axis=\"AlertID\">");
                    @__w.Write(HttpUtility.HtmlEncode(row["AlertID"]));
                    @__w.Write("</td>\r\n            <td axis=\"Alertname\">");
                    @__w.Write(HttpUtility.HtmlEncode(row["Alertname"]));
                    @__w.Write("</td>\r\n            <td>\r\n                <select class=\"loademail\" title=\"Mail" +
                            "group\">\r\n                    <option value=\"\"></option>\r\n                    ");
                    foreach(DataRow rowsMailgroups in Mailgroups.Rows) {
                        @__w.Write("\r\n                        <option value=\"");
                        @__w.Write(HttpUtility.HtmlEncode(rowsMailgroups["Mailgroup"].ToString()));
                        @__w.Write("\" ");
                        if(row["Mailgroup"].ToString() == rowsMailgroups["Mailgroup"].ToString()) { 
                            @__w.Write("selected");
                        }
                        @__w.Write(">");
                        @__w.Write(HttpUtility.HtmlEncode(rowsMailgroups["Mailgroup"]));
                        @__w.Write("</option>\r\n                    ");
                    }
                    @__w.Write("\r\n                </select>\r\n            </td>\r\n             <td><a href=\"#\"" +
                            " class=\"editeventalert\" title=\"");
                    // The alert ID is written into the edit link's title; the editeventalert click
                    // handler reads this.title to build the getalertdetails request.
                    @__w.Write(row["AlertID"]);
                    @__w.Write("\"><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/edit.png\"/></a></td>\r\n            <td style=\"text-align: center;\"><a href" +
                            "=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("configuration/Emailalerts/Emailactions.aspx?action=removeeventalert?id=");
                    @__w.Write(row["AlertID"]);
                    @__w.Write("\" rel=\"deltsyseventalerts\" class=\"table-action-deletelink\"><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/delete16.png\" /></a></td>\r\n           \r\n        </tr>\r\n  \r\n  \r\n\r\n   " +
                            " ");
                }
                // The dummy event alert row preselects a NONE option with value -1 instead of the
                // blank option used by the real rows.
                @__w.Write("\r\n     <tr class=\"dummy\">\r\n            <td style=\"text-align: center\"><img sr" +
                        "c=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/alertreport.png\" /></td>\r\n            <td class=\"dummy\" axis=\"AlertID\"></" +
                        "td>\r\n            <td axis=\"Alertname\"></td>\r\n            <td><select class=\"loadem" +
                        "ail\" title=\"Mailgroup\"><option value=\"-1\" selected=\"selected\">NONE</option></sele" +
                        "ct></td>\r\n             <td><a href=\"#\"><img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/edit.png\"/></a></td>\r\n            <td style=\"text-align: center;\"><a href" +
                        "=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("configuration/Emailalerts/Emailactions.aspx?action=removeeventalert\" rel=\"deltsye" +
                        "ventalerts\" class=\"table-action-deletelink\"><img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/delete16.png\" /></a></td>\r\n           \r\n        </tr>\r\n        </tbody>\r" +
                        "\n        </table>\r\n        </div>\r\n        \r\n        \r\n        <div id=\"edit" +
                        "tsyseventalertsDetails\"></div>\r\n        \r\n        \r\n        \r\n\r\n    </div>\r\n  " +
                        "  <div class=\"clear\"></div>\r\n");
            } else {
                // Shown when no scan servers exist or when MailConfig has no rows, so the tables
                // never render without the first MailConfig row.
                @__w.Write("\r\n    <span class=\"rred\"> There are no scanningservers available </span>\r\n");
            } 
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(configuration_emailalerts_default_aspx @__ctrl) {
            // Sets the page's fixed settings: the configuration master page and UTF-8 response
            // encoding.
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/Configuration/Config.master";
            @__ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are turned off. The tables are rebuilt from data on
            // every request, and edits are sent by script to other pages.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is initialized before the content templates are added.
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The two template names must match the placeholders in the configuration master:
            // HeadContent receives the script and styles, and MainContent receives the tables.
            @__ctrl.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            @__ctrl.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            // Whitespace literals are added as parsed children of the page alongside the content
            // templates.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Order matters here: the base setup runs first, then the control tree and content
            // templates are built, then the shared dependency list is attached, then validation of
            // request input is turned on.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_emailalerts_default_aspx.@__fileDependencies);
            // ValidateInput marks the form, query string and cookie collections for validation,
            // which then runs when their values are read, such as Request["server"] during
            // rendering.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value for this page type that does not depend on any instance state.
            return -662309522;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Passes request handling to the base page without adding any steps of its own.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
