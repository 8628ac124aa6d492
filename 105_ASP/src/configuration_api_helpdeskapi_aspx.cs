/*
 * Renders the configuration page that lists the helpdesk API keys and documents the helpdesk API
 * for callers. A request enters through ProcessRequest, which runs the normal page lifecycle.
 * FrameworkInitialize builds the control tree: it sets the master page and registers two content
 * templates, and each template's build method attaches a render delegate to its container. At
 * render time, __RenderContent1 writes the head markup (title, CodeMirror assets and an inline
 * script), and __RenderContent2 writes the key table from the rows of apikeys, then a long block
 * of fixed documentation. The static file-dependency list is filled once by the first constructor
 * and is reused by FrameworkInitialize on every instance after that.
 */
namespace ASP {
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Data.Common;
    using System.Data.Odbc;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using LS.CustomControls;
    using LS.LsAgent.Objects;
    using LS.LsConsoles.Net;
    using LS.Mailer;
    using LS.Modules;
    using LS.Serialization;
    using LS.WS;
    using ScanID;
    
    
    /// <summary>
    /// Page for ~/configuration/Api/HelpdeskApi.aspx. It also implements IHttpHandler, so ASP.NET
    /// can hand requests to it directly. Its markup is not parsed at run time. Each content region
    /// is written by a dedicated render method, and the key rows come from apikeys, which is
    /// declared outside this file. The two static fields are shared by every instance in the
    /// application domain: the first construction fills them and later constructions only read
    /// them.
    /// </summary>
    public class configuration_api_helpdeskapi_aspx : global::configuration_Api_HelpdeskApi, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time build of __fileDependencies. It is false until the first instance
        /// finishes building the dependency list and then stays true for the life of the
        /// application domain, so later constructors skip that work.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped form of the eight dependency paths built in the constructor.
        /// FrameworkInitialize passes it to AddWrappedFileDependencies on every request, so each
        /// page instance reports the same set of files it depends on without rebuilding it.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Sets the page's virtual path on every construction. Only the first instance does the
        /// extra work of building the shared dependency list; after __initialized is true, a
        /// constructor does nothing more than set the path.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_api_helpdeskapi_aspx() {
            // Used only on the first construction, to collect the virtual paths before they are
            // wrapped; later instances never assign it.
            string[] dependencies;
            // The app-relative path tells the template control where it lives, so "~"-rooted paths
            // such as the MasterPageFile set in __BuildControlTree resolve against
            // ~/configuration/Api/. It is set on every instance because it is per-instance state,
            // unlike the static dependency list.
            this.AppRelativeVirtualPath = "~/configuration/Api/HelpdeskApi.aspx";
            // Only the first instance reaches the body. Later instances reuse the static list,
            // which avoids wrapping the same paths on every request.
            if ((ASP.configuration_api_helpdeskapi_aspx.__initialized == false)) {
                // The array length must match the number of assignments below. Adding a ninth path
                // without enlarging it would throw IndexOutOfRangeException in the constructor,
                // which would break every request to this page until the count is corrected.
                dependencies = new string[8];
                // The list names this page and its code file, both master files and their code
                // files, and Default.aspx with its code file. All are "~"-rooted, so they resolve
                // from the application root regardless of where this page sits.
                dependencies[0] = "~/configuration/Config.master.cs";
                dependencies[1] = "~/main.master";
                dependencies[2] = "~/configuration/Api/HelpdeskApi.aspx.cs";
                dependencies[3] = "~/configuration/Config.master";
                dependencies[4] = "~/configuration/Default.aspx";
                // This page's own markup file is listed alongside its code file, so edits to
                // either are covered by the same dependency set.
                dependencies[5] = "~/configuration/Api/HelpdeskApi.aspx";
                dependencies[6] = "~/main.master.cs";
                dependencies[7] = "~/configuration/Default.aspx.cs";
                // GetWrappedFileDependencies turns the virtual path strings into the object form
                // that AddWrappedFileDependencies accepts later. Storing the result statically
                // means the conversion runs once per application domain, not once per request.
                ASP.configuration_api_helpdeskapi_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after the field is assigned. On a single thread, a later
                // constructor that sees true can therefore rely on __fileDependencies being
                // filled.
                ASP.configuration_api_helpdeskapi_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Build method for the "HeadContent" template. It creates no child controls; it only tells
        /// the container to render through __RenderContent1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
            // SetRenderMethodDelegate makes the container call __RenderContent1 instead of
            // rendering children. Everything in the head region is therefore written straight to
            // the HtmlTextWriter, with no server controls in between.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head region: the title, the CodeMirror stylesheet, four script includes and
        /// one inline script. The inline script wires up the key table, the left navigation
        /// highlight, the read-only code viewers and the edit-key dialog. The parameterContainer
        /// argument is not read. Output is the same for every request except for the path prefix
        /// and the nonce.
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

    #line 2 "..\..\configuration\Api\HelpdeskApi.aspx"
        // The stylesheet uses a relative path while the scripts use PathPrefix. For a page served
        // at /configuration/Api/HelpdeskApi.aspx, "../../css/codemirror.css" climbs two levels to
        // /css/codemirror.css. Moving the page to another folder depth would change where this
        // path points, but not the script paths.
        __w.Write("\r\n    <title>Helpdesk API | Configuration</title>\r\n    <link rel=\"stylesheet\" href=\"../../css/" +
                "codemirror.css\"/>\r\n    <script type=\"text/javascript\" src=\"");

    #line default
    #line hidden

    #line 5 "..\..\configuration\Api\HelpdeskApi.aspx"
        // Whatever PathPrefix returns is placed directly in front of "js/codemirror.js" with no
        // separator added here. For example, a return of "/app/" gives "/app/js/codemirror.js", so
        // the prefix has to carry its own trailing slash.
        __w.Write(LS.General.PathPrefix());

    #line default
    #line hidden
        // Closes the first script tag and opens the next. The CodeMirror core is loaded first
        // because the mode scripts that follow register modes with the CodeMirror object and need
        // it to exist when they run.
        __w.Write("js/codemirror.js\"></script>\r\n    <script type=\"text/javascript\" src=\"");

    #line 6 "..\..\configuration\Api\HelpdeskApi.aspx"
        // Same prefix as the core script, so all four script files resolve from the same base
        // folder.
        __w.Write(LS.General.PathPrefix());

    #line default
    #line hidden

    #line 6 "..\..\configuration\Api\HelpdeskApi.aspx"
        // CodeMirror's javascript mode provides the "application/ld+json" MIME mode, which the
        // inline script uses for the JSON examples.
        __w.Write("js/javascript.js\"></script>\r\n    <script type=\"text/javascript\" src=\"");

    #line 7 "..\..\configuration\Api\HelpdeskApi.aspx"
        // Prefix for the http mode script.
        __w.Write(LS.General.PathPrefix());

    #line default
    #line hidden

    #line 7 "..\..\configuration\Api\HelpdeskApi.aspx"
        // The http mode provides "message/http", which the inline script uses for textareas of
        // class examplenolines.
        __w.Write("js/http.js\"></script>\r\n    <script type=\"text/javascript\" src=\"");

    #line 8 "..\..\configuration\Api\HelpdeskApi.aspx"
        // Prefix for the clike mode script.
        __w.Write(LS.General.PathPrefix());

    #line default
    #line hidden

    #line 8 "..\..\configuration\Api\HelpdeskApi.aspx"
        // The clike mode provides "text/x-csharp", which is used for the C# sample textareas. The
        // script tag that follows is inline, so it carries a nonce attribute, whose value is
        // written next.
        __w.Write("js/clike.js\"></script>\r\n    <script nonce=\"");

    #line 9 "..\..\configuration\Api\HelpdeskApi.aspx"
        // The nonce is HTML-encoded before it goes between the attribute quotes, so a quote or
        // angle bracket in the value cannot end the attribute early. Under a
        // Content-Security-Policy that lists a nonce, the browser runs an inline script only when
        // its nonce attribute matches that value.
        __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));

    #line default
    #line hidden
        // On document ready the script does several things. It passes "#tblapikeys" and
        // "ApiActions.aspx" to MakeConfigtablesArray, and the selector must match the table id
        // written in MainContent. It marks the link with id hdapi in the left navigation as
        // active. It turns each textarea into a read-only, line-wrapped CodeMirror viewer by
        // class: "example" gets line numbers and JSON mode, "examplenolines" gets HTTP mode
        // without line numbers, and "examplecsharp" gets line numbers and C# mode. Clicks on
        // .editapikey are bound through $(document).on, so rows added later also open the dialog.
        __w.Write("\" type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            window.ta" +
                "bles = MakeConfigtablesArray(\"#tblapikeys\", \"ApiActions.aspx\");\r\n            $(\"#navi" +
                "gationLeft a#hdapi\").addClass(\"active\");\r\n            $(\".example\").each(function () " +
                "{\r\n                JSONeditor(this, true, \"application/ld+json\");\r\n            });\r\n    " +
                "        $(\".examplenolines\").each(function () {\r\n                JSONeditor(this, false" +
                ", \"message/http\");\r\n            });\r\n            $(\".examplecsharp\").each(function ()" +
                " {\r\n                JSONeditor(this, true, \"text/x-csharp\");\r\n            });\r\n     " +
                "   });\r\n\r\n        function JSONeditor(textarea, enableLineNumbers, mode) {\r\n            C" +
                "odeMirror.fromTextArea(textarea, {\r\n                matchBrackets: true,\r\n               " +
                " lineNumbers: enableLineNumbers,\r\n                readOnly: true,\r\n                mode: " +
                "mode,\r\n                lineWrapping: true\r\n            });\r\n        }\r\n\r\n        $(docum" +
                "ent).on(\'click\', \'.editapikey\', function (e) {\r\n            e.preventDefault();\r\n     " +
                "       var element = $(this);\r\n            StandardDialog(\'");

    #line 41 "..\..\configuration\Api\HelpdeskApi.aspx"
        __w.Write(LS.General.PathPrefix());

    #line default
    #line hidden
        // The dialog callback parses the reply as JSON and reads AddedRows[0][0] as the
        // description and AddedRows[0][1] as the key. It reads both before checking Error. On
        // success it writes them into the row's cells at index 1 and 2; index 0 is the icon cell.
        // It then highlights the row for 700 ms. On failure it shows Emsg in an error alert. The
        // cell indexes tie this script to the column order of the table.
        __w.Write("configuration/Api/ApiActions.aspx?action=editapikey&id=\' + element.parent().prev().htm" +
                "l(), \"Editing API key\", function (data) {\r\n                var d = $.parseJSON(data);\r\n " +
                "               var description = d.AddedRows[0][0];\r\n                var apiKey = d.Adde" +
                "dRows[0][1];\r\n                if (d.Error == false) {\r\n                    element.par" +
                "ent().parent().children().eq(1).html(description);\r\n                    element.parent()." +
                "parent().children().eq(2).html(apiKey);\r\n                    element.parent().parent().ef" +
                "fect(\'highlight\', 700);\r\n                }\r\n                else {\r\n                    C" +
                "ustomAlert(d.Emsg, \"Error\", \"error\");\r\n                    return false;\r\n                }\r" +
                "\n            });\r\n        });\r\n    </script>    \r\n");

    #line default
    #line hidden

        }
        
        /// <summary>
        /// Build method for the "MainContent" template. Like the head template, it only installs a
        /// render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
            // Routes the main content container's rendering to __RenderContent2, so the key table
            // and documentation are written directly rather than built as controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }
        
        /// <summary>
        /// Writes the main region in order: an "API keys" bar, the add-key link, the key table, a
        /// "Documentation" bar, and then the fixed documentation text. The only parts that vary per
        /// request are the path prefixes and the rows from apikeys. The parameterContainer argument
        /// is not read.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Leading whitespace before the first bar.
            __w.Write("\r\n\r\n    ");

    #line 49 "..\..\configuration\Api\HelpdeskApi.aspx"
             // The control is never added to the control tree; HtmlTextWriter.Write(object) writes
             // its ToString() result. It therefore goes through no lifecycle events, and its
             // output depends only on Title and Top, which the object initializer sets before
             // ToString runs.
             __w.Write((object)new LS.CustomControls.LsConfigBarControl(){Title = "API keys", Top = true}); 

    #line default
    #line hidden
            // Opens the add-key link, whose href begins with the path prefix.
            __w.Write("\r\n    <a href=\"");

    #line 50 "..\..\configuration\Api\HelpdeskApi.aspx"
        // Prefix for the add-key action URL.
        __w.Write(LS.General.PathPrefix());

    #line default
    #line hidden
            // The link's rel value "tblapikeys" equals the table id, and the head script passes
            // the same id to MakeConfigtablesArray, so the three must be renamed together. The
            // header defines six columns: an icon column, Key Name (axis description), Key (axis
            // key), a hidden keyid column with class dummy, an edit column and a delete column.
            // The axis values match the row fields read in the loop. After the header, the body
            // opens with a dummy row whose icon cell is written next.
            __w.Write("configuration/Api/ApiActions.aspx?action=addapikey\" rel=\"tblapikeys\" class=\"btn Ad" +
                    "dForm\" title=\"Add API key\" style=\"margin-left: 30px;\"><img src=\"../../images/plus." +
                    "png\" width=\"10\" height=\"10\" style=\"padding-top:2px;\"/>&nbsp;Add API key</a>\r\n    " +
                    "<br class=\"clear\"/>\r\n    <br/>\r\n    <table class=\"configtable\" style=\"margin: 5px 0" +
                    "px 5px 30px;float:none\" id=\"tblapikeys\">\r\n        <thead>\r\n            <tr>\r\n       " +
                    "         <th width=\"16\"></th>\r\n                <th axis=\"description\">Key Name</th>\r" +
                    "\n                <th axis=\"key\">Key</th>\r\n                <th class=\"dummy\" axis=\"k" +
                    "eyid\"></th>\r\n                <th></th>\r\n                <th width=\"16\"></th>\r\n    " +
                    "        </tr>\r\n        </thead>\r\n        <tbody>\r\n            <tr class=\"dummy\">\r" +
                    "\n                <td><img alt=\"\" src=\"");

    #line 67 "..\..\configuration\Api\HelpdeskApi.aspx"
        // Prefix for the key icon of the dummy row.
        __w.Write(LS.General.PathPrefix());

    #line default
    #line hidden
            // The dummy row's name, key and keyid cells are written empty, and it gets the same
            // classes and axis values as a data row. Its edit link has class editapikey, so the
            // document-level click handler also applies to it.
            __w.Write("images/key.png\"/></td>\r\n                <td class=\"lock\"></td>\r\n                <" +
                    "td class=\"lock\" axis=\"key\"></td>\r\n                <td class=\"dummy lock\" axis=\"keyi" +
                    "d\"></td>\r\n                <td class=\"lock secondlast\"><a href=\"#\" class=\"editapike" +
                    "y\"><img alt=\"\" src=\"");

    #line 70 "..\..\configuration\Api\HelpdeskApi.aspx"
        // Prefix for the dummy row's edit icon.
        __w.Write(LS.General.PathPrefix());

    #line default
    #line hidden
            // The edit cell is followed by the centred delete cell, whose link href starts here.
            __w.Write("images/edit.png\"/></a></td>\r\n                <td class=\"lock\" style=\"text-align: c" +
                    "enter;\"><a href=\"");

    #line 71 "..\..\configuration\Api\HelpdeskApi.aspx"
        // Prefix for the dummy row's delete URL.
        __w.Write(LS.General.PathPrefix());

    #line default
    #line hidden
            // The dummy row's delete link targets
            // configuration/HelpdeskSetup/HelpdeskSetupActions.aspx with action=deleteapikey. The
            // href carries no key id, and the link is tagged with rel deleteapikey and class
            // table-action-deletelink.
            __w.Write("configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deleteapikey\" rel=\"delet" +
                    "eapikey\" class=\"table-action-deletelink\"><img alt=\"\" src=\"");

    #line 71 "..\..\configuration\Api\HelpdeskApi.aspx"
        // Prefix for the dummy row's delete icon.
        __w.Write(LS.General.PathPrefix());

    #line default
    #line hidden
            // Ends the dummy row; the data rows follow right after it inside the same tbody.
            __w.Write("images/delete16.png\"/></a></td>\r\n            </tr> \r\n            ");

    #line 73 "..\..\configuration\Api\HelpdeskApi.aspx"
             // One table row is written per DataRow in apikeys.Rows, in the order the collection
             // returns them. With zero rows, the body holds only the dummy row. If apikeys were
             // null, reading Rows would throw NullReferenceException during render, so apikeys
             // must be set before rendering starts.
             foreach (System.Data.DataRow row in apikeys.Rows) { 

    #line default
    #line hidden
            // Each data row repeats the dummy row's six-cell layout, so the head script's
            // index-based lookups (prev() for the id, eq(1) and eq(2) for the updated text) work
            // the same on every row.
            __w.Write("\r\n                <tr>\r\n                    <td><img alt=\"\" src=\"");

    #line 75 "..\..\configuration\Api\HelpdeskApi.aspx"
        // Prefix for each row's key icon.
        __w.Write(LS.General.PathPrefix());

    #line default
    #line hidden
            // The description goes into the second cell, index 1, which the edit callback
            // overwrites after a successful edit.
            __w.Write("images/key.png\"/></td>\r\n                    <td class=\"lock\">");

    #line 76 "..\..\configuration\Api\HelpdeskApi.aspx"
        // HtmlEncode(object) converts the field to text and encodes characters such as < and &, so
        // a description with markup shows as literal text and cannot inject elements into the
        // table.
        __w.Write(System.Web.HttpUtility.HtmlEncode(row["description"]));

    #line default
    #line hidden
            // The key goes into the third cell, index 2, which is the other cell the edit callback
            // replaces.
            __w.Write("</td>\r\n                    <td class=\"lock\" axis=\"key\">");

    #line 77 "..\..\configuration\Api\HelpdeskApi.aspx"
        // Encoded like the description, so the key's characters appear exactly as stored, without
        // being read as markup.
        __w.Write(System.Web.HttpUtility.HtmlEncode(row["key"]));

    #line default
    #line hidden
            // Opens the hidden keyid cell. Its class includes dummy, as in the header, and it sits
            // directly before the edit cell.
            __w.Write("</td>\r\n                    <td class=\"dummy lock\" axis=\"keyid\">");

    #line 78 "..\..\configuration\Api\HelpdeskApi.aspx"
        // Writes the keyid field through TextWriter.Write(object), which uses the value's
        // ToString(). The head script reads this cell's inner HTML as the id parameter of the edit
        // dialog URL, so whatever text lands here is what the edit action receives.
        __w.Write(row["keyid"]);

    #line default
    #line hidden
            // The edit cell follows the keyid cell; its class secondlast and link class editapikey
            // match the dummy row.
            __w.Write("</td>\r\n                    <td class=\"lock secondlast\"><a href=\"#\" class=\"editapik" +
                    "ey\"><img alt=\"\" src=\"");

    #line 79 "..\..\configuration\Api\HelpdeskApi.aspx"
        // Prefix for each row's edit icon.
        __w.Write(LS.General.PathPrefix());

    #line default
    #line hidden
            // After the edit cell comes the centred delete cell.
            __w.Write("images/edit.png\"/></a></td>\r\n                    <td class=\"lock\" style=\"text-al" +
                    "ign: center;\"><a href=\"");

    #line 80 "..\..\configuration\Api\HelpdeskApi.aspx"
        // Prefix for each row's delete URL.
        __w.Write(LS.General.PathPrefix());

    #line default
    #line hidden
            // Each data row's delete link targets
            // configuration/HelpdeskLicenses/HelpdeskSetupActions.aspx with action=deleteapikey.
            // Like the dummy row's link, it holds no key id in the href and carries rel
            // deleteapikey and class table-action-deletelink.
            __w.Write("configuration/HelpdeskLicenses/HelpdeskSetupActions.aspx?action=deleteapikey\" rel=\"d" +
                    "eleteapikey\" class=\"table-action-deletelink\"><img alt=\"\" src=\"");

    #line 80 "..\..\configuration\Api\HelpdeskApi.aspx"
        // Prefix for each row's delete icon.
        __w.Write(LS.General.PathPrefix());

    #line default
    #line hidden
            // Ends the data row; the loop then moves to the next DataRow.
            __w.Write("images/delete16.png\"/></a></td>\r\n                </tr>  \r\n            ");

    #line 82 "..\..\configuration\Api\HelpdeskApi.aspx"
             } 

    #line default
    #line hidden
            // Closes the body and table once the loop ends.
            __w.Write("\r\n        </tbody>\r\n    </table>\r\n    <br />\r\n    ");

    #line 86 "..\..\configuration\Api\HelpdeskApi.aspx"
             // Second bar, titled "Documentation". Top is not set, so it keeps whatever default
             // the control's property has. As with the first bar, only its ToString() output is
             // written.
             __w.Write((object)new LS.CustomControls.LsConfigBarControl(){Title = "Documentation"}); 

    #line default
    #line hidden
            // One verbatim string holds the documentation styles and text, written unchanged on
            // every request; in it, a doubled quote produces one quote in the output. The styles
            // use CSS custom properties such as --surface-active, which must be defined by a
            // stylesheet on the page, or those declarations act as unset. .bookmarkSpace shifts
            // each hidden anchor 70px up, so jumping to it lands that much higher. Links in the
            // function table point to ids ending in Bookmark, which must match the anchor div ids.
            // In the textareas, &#10; and &#9; become newlines and tabs, giving the CodeMirror
            // viewers multi-line text; .CodeMirror-scroll sets their minimum height to 250px.
            __w.Write(@"
    <style>
            
            .oddBackgroundTbl
            {
                border-collapse: collapse;
                width: 50%;
                max-width: 954px;
                min-width: 700px;
            }
            
            .oddBackgroundTbl td
            {
                border-top:1px solid #C9C9C9;
                border-color: var(--border-focus);
                height:40px;
                word-break: break-word;
            }
            
            .oddBackgroundTbl th
            {
                text-align: left;
            }
            
            .oddBackgroundTbl tr:nth-child(odd) td
            {
                background: var(--surface-active);
            }

            .apiUrlRow
            {
                background: var(--surface-tooltip);
                box-shadow: var(--shadow-widget);
            }
            
            .oddBackgroundTbl td:first-child
            {
                color: var(--text-link-vivid);
                padding-left:10px;
                width: 120px;
            }
            
            .oddBackgroundTbl td:nth-child(2)
            {
                width: 150px;
            }
            
            .oddBackgroundTbl td:last-child
            {
                width: 500px;
            }
            
            .fatline
            {
                margin-top:30px;
                border-bottom: #636363 1px solid;
            }
            
            .blue {
                color: #008FFF;
            }
            
            .CodeMirror-scroll {
                width: 100%;
                min-height: 250px;
            }
            
            tr td.note:last-child{
                font-style: italic;
                color: var(--text-muted-mid);
                background: var(--surface-disabled);
            }
            
            .bookmarkSpace {
                visibility: hidden;
                position: relative;
                top: -70px;
            }
        </style>
    <div style=""padding: 15px; border-radius: 3px;"">
        <div style=""padding: 15px; box-shadow: 1px 1px 5px;"">
        <span style=""font-size: x-large;"">General</span>
        <p>
            The helpdesk API can be used to get or alter helpdesk information by sending requests with certain parameters to the application.
            <br />Then the application will return data in JSON-Format. With this information you are able to build your own interface.
            <br />
            <br />To use the API send your requests to the following URL:
        </p>
        <p class=""apiUrlRow"" style=""padding: 8px;"">
            URL : {scanserver}:{port}/api.aspx
        </p>
        <p>
            The API won't return any data without an API key. So add the key as following: 
        </p>
        <p class=""apiUrlRow"" style=""padding: 8px;"">
            URL : {scanserver}:{port}/api.aspx?key={key}
        </p>
        <p>
            To select the wanted function append 'action' to the URL followed by the chosen function like this: 
        </p>
        <p class=""apiUrlRow"" style=""padding: 8px;"">
            URL : {scanserver}:{port}/api.aspx?key={key}&action={function}
        </p>
        <p>
            Functions will need parameters so also append the parameter names and values to the URL like this:
        </p>
        <p class=""apiUrlRow"" style=""padding: 8px;"">
            URL : {scanserver}:{port}/api.aspx?key={key}&action={function}&{parameter}={value}
        </p>
        <p>
            Note: To add multiple parameters just add another '&' followed by the parameter name and value. Also don't use spaces but use '%20' instead.
        </p>
        </div>
        <div style=""padding: 15px; box-shadow: 1px 1px 5px;margin: 20px 0;"">
        <span style=""font-size: x-large; margin-bottom: 15px; display: inline-block;"">Function Overview</span>
        <table id=""overviewTbl"" class=""oddBackgroundTbl"">
            <thead>
                <tr>
                    <th></th>
                    <th>Function</th>
                    <th>Description</th>
                </tr>
            </thead>
            <tbody>
                <tr>
                    <td>POST</td>
                    <td><a href=""#AddTicketBookmark"">AddTicket</a></td>
                    <td>Create a new ticket to the system.</td>
                </tr>
                <tr>
                    <td>POST</td>
                    <td><a href=""#EditTicketBookmark"">EditTicket</a></td>
                    <td>Edit an existing ticket.</td>
                </tr>
                <tr>
                    <td>GET</td>
                    <td><a href=""#GetTicketBookmark"">GetTicket</a></td>
                    <td>Returns the requested ticket.</td>
                </tr>
                <tr>
                    <td>POST</td>
                    <td><a href=""#AddNoteBookmark"">AddNote</a></td>
                    <td>Add a note(reply) to a ticket. </td>
                </tr>
                <tr>
                    <td>POST</td>
                    <td><a href=""#EditNoteBookmark"">EditNote</a></td>
                    <td>Edit an existing reply.</td>
                </tr>
                <tr>
                    <td>GET</td>
                    <td><a href=""#GetNotesBookmark"">GetNotes</a></td>
                    <td>Returns all the notes of a certain ticket.</td>
                </tr>
                <tr>
                    <td>POST</td>
                    <td><a href=""#AddAssetBookmark"">AddAsset</a></td>
                    <td>If a ticket is about a certain asset you can add this to the ticket.</td>
                </tr>
                <tr>
                    <td>POST</td>
                    <td><a href=""#RemoveAssetBookmark"">RemoveAsset</a></td>
                    <td>Remove an assigned asset again from a ticket.</td>
                </tr>
                <tr>
                    <td>GET</td>
                    <td><a href=""#GetAssetsBookmark"">GetAssets</a></td>
                    <td>Returns all assets assigned to a ticket.</td>
                </tr>
                <tr>
                    <td>GET</td>
                    <td><a href=""#SearchTicketsBookmark"">SearchTickets</a></td>
                    <td>Returns all ticket id's that match the search criteria.</td>
                </tr>
                <tr>
                    <td>GET</td>
                    <td><a href=""#SearchUsersBookmark"">SearchUsers</a></td>
                    <td>Returns all users that match the search criteria.</td>
                </tr>
                <tr>
                    <td>POST</td>
                    <td><a href=""#EditTicketCustomFieldBookmark"">EditTicketCustomField</a></td>
                    <td>Fill in or edit a custom field value for a ticket.</td>
                </tr>
                <tr>
                    <td>POST</td>
                    <td><a href=""#DeleteTicketCustomFieldBookmark"">DeleteTicketCustomField</a></td>
                    <td>Clear a custom field value of a ticket.</td>
                </tr>
            </tbody>
        </table>
        </div>
        <div style=""padding: 15px; box-shadow: 1px 1px 5px;"">
        <span style=""font-size: x-large;"">Functions</span>
            <div class=""bookmarkSpace"" id=""AddTicketBookmark""></div>
            <div style=""overflow: hidden;"">
                <p style=""font-style: italic; font-size: 17px;"" id=""AddTicketBlock"">AddTicket</p>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Parameters</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>True</td>
                        <td>The subject of the ticket.</td>
                    </tr>
                    <tr>
                        <td>Description</td>
                        <td>String</td>
                        <td>True</td>
                        <td>The description of the ticket.</td>
                    </tr>
                    <tr>
                        <td>Type</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The ticket type. Standard types are : Hardware, Internet, Intranet, Network, Operating System, Sales, Services, Support. Other types can be added in the website. When no value given the standard type will be set to default. The default type can be changed on the helpdesk setup page.</td>
                    </tr>
                    <tr>
                        <td>Priority</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The priority of a ticket. Standard priorities are : Low, Medium, High. Other priorities can be added in the website. When no value given the standard priority will be set to default. The default priority can be changed on the helpdesk setup page.</td>
                    </tr>
                    <tr>
                        <td>Team</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The agent team you want your ticket send to. Standard teams are : Sales, Information Technology, Administration. Other team can be added in the website. </td>
                    </tr>

                    <tr>
                        <td>Username</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>
                            The login username (domain\username) of the user who sends the ticket.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, the email is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>Displayname</td>
                        <td>String</td>
                        <td>False</td>
                        <td>
                            The displayname of the user who sends the ticket. The system will not search on displayname. However, it will use this when a new user is created.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, it is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>Email</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>
                            The email of the user who sends the ticket.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, it is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>AgentUsername</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The username (domain\username) of the agent to who the ticket is send to.</td>
                    </tr>

                    <tr>
                        <td>AgentEmail</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The email of the agent to who the ticket is send to.</td>
                    </tr>
                    <tr>
                        <td>Date</td>
                        <td>DateTime</td>
                        <td>False</td>
                        <td>The creation date of the ticket. If not filled in the system will use the current time. The date should be formatted following the ISO 8601 standard. e.g. '2015-05-06T15:43:54'</td>
                    </tr>
                    <tr>
                        <td>AgentInitiated</td>
                        <td>Boolean</td>
                        <td>False</td>
                        <td>Is this ticket marked as initiated by an agent.</td>
                    </tr>
                    <tr>
                        <td>Personal</td>
                        <td>Boolean</td>
                        <td>False</td>
                        <td>Is this ticket marked as personal. Users will be allowed to see the agents name when a ticket is set to personal.</td>
                    </tr>
                    <tr>
                        <td>CustomFields</td>
                        <td>Object</td>
                        <td>False</td>
                        <td>A JSON-object containing the key-value pairs of the custom field(s). The object must be a valid JSON-object and must be URL-encoded. <br /><br /><span style=""font-weight:bold;"">Example with multiple custom fields:</span><br /><br />[{""name"":""textBoxCustomFieldExample"",""value"":""Textbox custom field value here.""},{""name"":""datetimeCustomFieldExample"",""value"":""2015-05-06T00:00:00""},{""name"":""multiSelectCustomFieldExample"",""values"":[""a"",""b"",""c"",""d""]}]<br /><br/>URL-encoded version of this JSON-object:<br /><br/>%7B%22customFields%22%3A%5B%7B%22name%22%3A%22textBoxCustomFieldExample%22%2C%22value%22%3A%22Textbox%20custom%20field%20value%20here.%22%7D%2C%7B%22name%22%3A%22datetimeCustomFieldExample%22%2C%22value%22%3A%222015-05-06T00%3A00%3A00%22%7D%2C%7B%22name%22%3A%22multiSelectCustomFieldExample%22%2C%22values%22%3A%5B%22a%22%2C%22b%22%2C%22c%22%2C%22d%22%5D%7D%5D%7D<br/><span style=""font-weight:bold;""><br />Example with only one custom field:</span><br /><br />{""customFields"":[{""name"":""textBoxCustomFieldExample"",""value"":""Textbox custom field value here.""}]}<br /><br/>URL-encoded version of this JSON-object:<br /><br/>%7B%22customFields%22%3A%5B%7B%22name%22%3A%22textBoxCustomFieldExample%22%2C%22value%22%3A%22Textbox%20custom%20field%20value%20here.%22%7D%5D%7D<br /><br />Note: When using multiselect you should use ""values"" instead of ""value"".
                        <br /> <br />
                         <span style=""font-size: medium; margin: 10px 0; display: inline-block;"">JSON-object properties:</span>
                        <table class=""oddBackgroundTbl"" style=""width: 300px;min-width: initial; margin-bottom: 20px;"">
                            <tr>
                                <td>Name</td>
                                <td>The name of the custom field.</td>
                            </tr>
                            <tr>
                                <td>Value</td>
                                <td>The value of the custom field.</td>
                            </tr>
                             <tr>
                                <td>Values</td>
                                <td>The values of the custom field. (Only a multiselect custom field can contain multiple values).</td>
                            </tr>
                        </table>
                        
                        
                        </td>
                    </tr>
                     <tr>
                        <td>Files</td>
                        <td>File(s)</td>
                        <td>False</td>
                        <td>
                            The files you want to add as attachment to a ticket.
                            <br/><br/>
                            Note that you can not add these as parameter of a URL and you'll need to use a script to generate a post containing the files. 
                            For more information on how to do this you can check the examples underneath.
                        </td>
                    </tr>
                    <tr>
                        <td colspan=""4"" class=""note"">
                                * At least one of the user's properties is required. 
                        </td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Return Values</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ID of the created ticket.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The subject you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Description</td>
                        <td>String</td>
                        <td>The ticket description you have submitted.</td>
                    </tr>
                    <tr>
                        <td>CreationDate</td>
                        <td>DateTime</td>
                        <td>The creation date of the ticket. The date will be formatted following the ISO 8601 standard. e.g. '2015-05-06T15:43:54'</td>
                    </tr>
                    <tr>
                        <td>Type</td>
                        <td>String</td>
                        <td>The ticket type you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Priority</td>
                        <td>String</td>
                        <td>The priority of the ticket you have submitted.</td>
                    </tr>
                    <tr>
                        <td>State</td>
                        <td>String</td>
                        <td>The ticket state you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Team</td>
                        <td>String</td>
                        <td>The agent team you have submitted.</td>
                    </tr>
                    <tr>
                        <td>User</td>
                        <td>String</td>
                        <td>The user's displayname.</td>
                    </tr>
                    <tr>
                        <td>UserID</td>
                        <td>Int</td>
                        <td>The user's userid.</td>
                    </tr>
                    <tr>
                        <td>Agent</td>
                        <td>String</td>
                        <td>The agent's displayname.</td>
                    </tr>
                    <tr>
                        <td>AgentID</td>
                        <td>Int</td>
                        <td>The agent's userid.</td>
                    </tr>
                    <tr>
                        <td>AgentInitiated</td>
                        <td>Boolean</td>
                        <td>Is this ticket initiated by an agent.</td>
                    </tr>
                    <tr>
                        <td>Personal</td>
                        <td>Boolean</td>
                        <td>Is this a personal ticket.</td>
                    </tr>
                     <tr>
                        <td>CustomFields</td>
                        <td>Object</td>
                        <td>A JSON-object containing the inputted custom field(s) data.</td>
                    </tr>
                    <tr>
                        <td>Files</td>
                        <td>Array</td>
                        <td>An array containing the names (+extension) of the uploaded files. Note: this is only returned when files are passed.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=AddTicket&<span class=""blue"">Key</span>=123456789&<span class=""blue"">Subject</span>=Example&<span class=""blue"">Description</span>=Example&<span class=""blue"">Type</span>=Hardware&<span class=""blue"">Priority</span>=High&<span class=""blue"">Username</span>=MyDomain\Earl&<span class=""blue"">AgentUsername</span>=MyDomain\John&<span class=""blue"">Team</span>=Information%20Technology</span>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The creation was successful."",&#10;&#9;""Ticketid"": 1,&#10;&#9;""Subject"": ""Example"",&#10;&#9;""Description"": ""Example"",&#10;&#9;""CreationDate"": ""2017-07-18T11:36:58"",&#10;&#9;""Type"": ""Hardware"",&#10;&#9;""Priority"": ""high"",&#10;&#9;""State"": ""open"",&#10;&#9;""Team"": ""Information Technology"",&#10;&#9;""Agent"": ""John"",&#10;&#9;""AgentID"": 2,&#10;&#9;""User"": ""Earl"",&#10;&#9;""UserID"": 1,&#10;&#9;""FollowUp"" : false,&#10;&#9;""AgentInitiated"": false,&#10;&#9;""Personal"": false&#10;}</textarea>
                    </div>
                </div>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example 2</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=AddTicket&<span class=""blue"">Key</span>=123456789&<span class=""blue"">Subject</span>=Example&<span class=""blue"">Description</span>=Example&<span class=""blue"">Type</span>=Development&<span class=""blue"">Priority</span>=High&<span class=""blue"">Username</span>=MyDomain\Earl&<span class=""blue"">AgentUsername</span>=MyDomain\John&<span class=""blue"">Team</span>=Information%20Technology&<span class=""blue"">CustomFields</span>=%7B""customFields""%3A%5B%7B""name""%3A""error""%2C""value""%3A""confirmed%20bug""%7D%5D%7D</span>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The creation was successful."",&#10;&#9;""Ticketid"": 120258,&#10;&#9;""Subject"": ""Example"",&#10;&#9;""Text"": ""Example"",&#10;&#9;""CreationDate"": ""2017-07-18T11:36:58"",&#10;&#9;""Type"": ""Development"",&#10;&#9;""Priority"": ""high"",&#10;&#9;""State"": ""open"",&#10;&#9;""Team"": ""Information Technology"",&#10;&#9;""Agent"": ""John"",&#10;&#9;""AgentID"": 2,&#10;&#9;""User"": ""Earl"",&#10;&#9;""UserID"": 1,&#10;&#9;""AgentInitiated"": false,&#10;&#9;""Personal"": false,&#10;&#9;""CustomFields"":&#10;&#9;[&#10;&#9;&#9;{""name"":""error"", ""value"":""confirmed bug""}&#10;&#9;]&#10;}</textarea>
                    </div>
                </div>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example 3</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=AddTicket&<span class=""blue"">Key</span>=123456789&<span class=""blue"">Subject</span>=Example&<span class=""blue"">Description</span>=Example&<span class=""blue"">Type</span>=Development&<span class=""blue"">Priority</span>=High&<span class=""blue"">Username</span>=MyDomain\Earl&<span class=""blue"">AgentUsername</span>=MyDomain\John&<span class=""blue"">Team</span>=Information%20Technology&<span class=""blue"">CustomFields</span>=%7B%0A%20%20%20%20%22customFields%22%3A%20%5B%0A%20%20%20%20%20%20%20%20%7B%0A%20%20%20%20%20%20%20%20%20%20%20%20%22name%22%3A%20%22textCustomField%22%2C%0A%20%20%20%20%20%20%20%20%20%20%20%20%22value%22%3A%20%22text%20goes%20here.%22%0A%20%20%20%20%20%20%20%20%7D%2C%0A%20%20%20%20%20%20%20%20%7B%0A%20%20%20%20%20%20%20%20%20%20%20%20%22name%22%3A%20%22dateCustomField%22%2C%0A%20%20%20%20%20%20%20%20%20%20%20%20%22value%22%3A%20%222015-05-06T00%3A00%3A00%22%0A%20%20%20%20%20%20%20%20%7D%2C%0A%20%20%20%20%20%20%20%20%7B%0A%20%20%20%20%20%20%20%20%20%20%20%20%22name%22%3A%20%22textAreaCustomField%22%2C%0A%20%20%20%20%20%20%20%20%20%20%20%20%22value%22%3A%20%22text%20area%20content%20goes%20here.%22%0A%20%20%20%20%20%20%20%20%7D%2C%0A%20%20%20%20%20%20%20%20%7B%0A%20%20%20%20%20%20%20%20%20%20%20%20%22name%22%3A%20%22multiselectCustomField%22%2C%0A%20%20%20%20%20%20%20%20%20%20%20%20%22values%22%3A%20%5B%0A%20%20%20%20%20%20%20%20%20%20%20%20%20%20%20%20%22a%22%2C%0A%20%20%20%20%20%20%20%20%20%20%20%20%20%20%20%20%22b%22%2C%0A%20%20%20%20%20%20%20%20%20%20%20%20%20%20%20%20%22c%22%2C%0A%20%20%20%20%20%20%20%20%20%20%20%20%20%20%20%20%22d%22%0A%20%20%20%20%20%20%20%20%20%20%20%20%5D%0A%20%20%20%20%20%20%20%20%7D%2C%0A%20%20%20%20%20%20%20%20%7B%0A%20%20%20%20%20%20%20%20%20%20%20%20%22name%22%3A%20%22checkboxCustomField%22%2C%0A%20%20%20%20%20%20%20%20%20%20%20%20%22value%22%3A%20%22false%22%0A%20%20%20%20%20%20%20%20%7D%0A%20%20%20%20%5D%0A%7D</span>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The creation was successful."",&#10;&#9;""Ticketid"": 120258,&#10;&#9;""Subject"": ""Example"",&#10;&#9;""Text"": ""Example"",&#10;&#9;""CreationDate"": ""2017-07-18T11:36:58"",&#10;&#9;""Type"": ""Development"",&#10;&#9;""Priority"": ""high"",&#10;&#9;""State"": ""open"",&#10;&#9;""Team"": ""Information Technology"",&#10;&#9;""Agent"": ""John"",&#10;&#9;""AgentID"": 2,&#10;&#9;""User"": ""Earl"",&#10;&#9;""UserID"": 1,&#10;&#9;""AgentInitiated"": false,&#10;&#9;""Personal"": false,&#10;&#9;""CustomFields"":&#10;&#9;[&#10;&#9;&#9;{""name"": ""textCustomField"", ""value"": ""Text goes here.""},&#10;&#9;&#9;{""name"": ""dateCustomField"", ""value"": ""2015-05-06T00:00:00""},&#10;&#9;&#9;{""name"": ""textAreaCustomField"", ""value"": ""Textarea content goes here.""},&#10;&#9;&#9;{""name"": ""multiSelectCustomField"", ""values"": [ ""a"", ""b"", ""c"", ""d"" ]},&#10;&#9;&#9;{""name"": ""checkBoxCustomField"", ""value"": ""false""}&#10;&#9;]&#10;}</textarea>
                    </div>
                </div>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example 4 - Create a new ticket with 2 files attached</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">C# code</span>
                    <div>
                        <textarea class=""examplecsharp"">private static HttpWebResponse CreateHTTPPostWithFiles()&#10;{&#10;&#9;String boundary = String.Format(""----------{0:N}"", Guid.NewGuid());&#10;&#9;Encoding encoding = Encoding.UTF8;&#10;&#9;Stream formDataStream = new System.IO.MemoryStream();&#10;&#10;&#9;//File&#10;&#9;string header = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""; filename=\""{2}\""\r\nContent-Type: {3}\r\n\r\n"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""tosendtxt"", //unique identifier&#10;&#9;&#9;""tosend.txt"", //filename&#10;&#9;&#9;""text/plain""); // default application/octet-stream&#10;&#9;FileStream fs = new FileStream(""C:\\tosend.txt"", FileMode.Open, FileAccess.Read);&#10;&#9;byte[] data = new byte[fs.Length];&#10;&#9;fs.Read(data, 0, data.Length);&#10;&#9;fs.Close();&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(header), 0, encoding.GetByteCount(header));&#10;&#10;&#9;// Write the file data directly to the Stream, rather than serializing it to a string.&#10;&#10;&#9;formDataStream.Write(data, 0, data.Length);&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;//File&#10;&#9;string header2 = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""; filename=\""{2}\""\r\nContent-Type: {3}\r\n\r\n"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""imagelogo"", //unique identifier&#10;&#9;&#9;""lslogo.jpeg"", //filename&#10;&#9;&#9;""image/jpeg""); // default application/octet-stream&#10;&#10;&#9;FileStream fs2 = new FileStream(""C:\\lslogo.jpeg"", FileMode.Open, FileAccess.Read);&#10;&#9;byte[] data2 = new byte[fs2.Length];&#10;&#9;fs2.Read(data2, 0, data2.Length);&#10;&#9;fs2.Close();&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(header2), 0, encoding.GetByteCount(header2));&#10;&#9;// Write the file data directly to the Stream, rather than serializing it to a string.&#10;&#9;formDataStream.Write(data2, 0, data2.Length);&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;//String Parameters&#10;&#9;string postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""Key"",&#10;&#9;&#9;""123456789"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""action"",&#10;&#9;&#9;""AddTicket"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""subject"",&#10;&#9;&#9;""example"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""description"",&#10;&#9;&#9;""Ticket description here"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9; boundary,&#10;&#9;&#9;""priority"",&#10;&#9;&#9;""medium"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""email"",&#10;&#9;&#9;""example@mail.com"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;boundary,&#10;&#9;""displayname"",&#10;&#9;""displayname here"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""username"",&#10;&#9;&#9;""MyDomain\\Jordan"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;//Insert other parameters...&#10;&#10;&#9;//Create footer&#10;&#9;string footer = ""\r\n--"" + boundary + ""--\r\n"";&#10;&#9;formDataStream.Write(encoding.GetBytes(footer), 0, encoding.GetByteCount(footer));&#10;&#10;&#9;// Dump the Stream into a byte[]&#10;&#9;formDataStream.Position = 0;&#10;&#9;byte[] formData = new byte[formDataStream.Length];&#10;&#9;formDataStream.Read(formData, 0, formData.Length);&#10;&#9;formDataStream.Close();&#10;&#10;&#9;//{hostname:port/api.aspx}&#10;&#9;HttpWebRequest request = WebRequest.Create(""http://localhost:86/api.aspx"") as HttpWebRequest;&#10;&#10;&#9;// Set up the request properties.&#10;&#9;request.Method = ""POST"";&#10;&#9;request.ContentType = ""multipart/form-data; boundary="" + boundary;&#10;&#9;request.ContentLength = formData.Length;&#10;&#10;&#9;// You could add authentication here as well if needed:&#10;&#9;// request.PreAuthenticate = true;&#10;&#9;// request.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequested;&#10;&#9;// request.Headers.Add(""Authorization"", ""Basic "" + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(""username"" + "":"" + ""password"")));&#10;&#10;&#9;// Send the form data to the request.&#10;&#9;using (Stream requestStream = request.GetRequestStream())&#10;&#9;{&#10;&#9;&#9;requestStream.Write(formData, 0, formData.Length);&#10;&#9;&#9;requestStream.Close();&#10;&#9;}&#10;&#10;&#9;return request.GetResponse() as HttpWebResponse;&#10;}</textarea>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The creation was successful."",&#10;&#9;""TicketID"": 417478,&#10;&#9;""Subject"": ""example"",&#10;&#9;""Description"": ""Ticket description here"",&#10;&#9;""CreationDate"": ""2015-12-07T10:03:09"",&#10;&#9;""Type"": ""[Cleverbridge] Paid"",&#10;&#9;""Priority"": ""medium"",&#10;&#9;""State"": ""Open"",&#10;&#9;""Team"": ""CleverFollowUp"",&#10;&#9;""Agent"": """",&#10;&#9;""AgentID"": 0,&#10;&#9;""User"": ""displayname here"",&#10;&#9;""UserID"": 65305,&#10;&#9;""FollowUp"": false,&#10;&#9;""AgentInitiated"": false,&#10;&#9;""Personal"": false,&#10;&#9;""Custom fields"": {},&#10;&#9;""Files"":&#10;&#9;[&#10;&#9;&#9;""tosend.txt"",&#10;&#9;&#9""lslogo.jpeg""&#10;&#9;]&#10;}</textarea>
                    </div>
                </div>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example 5 - Create a new ticket containing an embedded image</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">C# code</span>
                    <div>
                        <textarea class=""examplecsharp"">private static HttpWebResponse CreateHTTPPostWithEmbededImage()&#10;{&#10;&#9;String boundary = String.Format(""----------{0:N}"", Guid.NewGuid());&#10;&#9;Encoding encoding = Encoding.UTF8;&#10;&#9;Stream formDataStream = new System.IO.MemoryStream();&#10;&#10;&#9;//File (image to embed)&#10;&#9;string header = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""; filename=\""{2}\""\r\nContent-Type: {3}\r\n\r\n"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""screenshottoembed"", //unique identifier&#10;&#9;&#9;""screenshottoembed.jpg"", //filename&#10;&#9;&#9;""image/jpeg""); // default application/octet-stream&#10;&#10;&#9;FileStream fs = new FileStream(""C:\\screenshottoembed.jpg"", FileMode.Open, FileAccess.Read);&#10;&#9;byte[] data = new byte[fs.Length];&#10;&#9;fs.Read(data, 0, data.Length);&#10;&#9;fs.Close();&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(header), 0, encoding.GetByteCount(header));&#10;&#9;// Write the file data directly to the Stream, rather than serializing it to a string.&#10;&#9;formDataStream.Write(data, 0, data.Length);&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;//String Parameters&#10;&#9;string postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""Key"",&#10;&#9;&#9;""123456789"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""action"",&#10;&#9;&#9;""AddTicket"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""subject"",&#10;&#9;&#9;""example"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;//Put the image to embed in the description parameter (inside the src tag of an img element).&#10;&#9;//Notation: cid:filename.extension@****.**** (* = a-z/A-Z/0-9)&#10;&#9;//****.**** (for instance: 8ee61793.947a25ef) is the unique id of the image. This may be random but must consist only of a-z/A-Z/0-9 characters.&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""description"",&#10;&#9;&#9;@""<img src=""""cid:screenshottoembed.jpg@8ee61793.947a25ef"""" alt=""""screenshottoembed.jpg"""" />"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""priority"",&#10;&#9;&#9;""medium"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""email"",&#10;&#9;&#9;""example@mail.com"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""displayname"",&#10;&#9;&#9;""displayname here"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""username"",&#10;&#9;&#9;""MyDomain\\Jordan"");&#10;		formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;//Insert other parameters...&#10;&#10;&#9;//Create footer&#10;&#9;string footer = ""\r\n--"" + boundary + ""--\r\n"";&#10;&#9;formDataStream.Write(encoding.GetBytes(footer), 0, encoding.GetByteCount(footer));&#10;&#10;&#9;// Dump the Stream into a byte[]&#10;&#9;formDataStream.Position = 0;&#10;&#9;byte[] formData = new byte[formDataStream.Length];&#10;&#9;formDataStream.Read(formData, 0, formData.Length);&#10;&#9;formDataStream.Close();&#10;&#10;&#9;//{hostname:port/api.aspx}&#10;&#9;HttpWebRequest request = WebRequest.Create(""http://localhost:86/api.aspx"") as HttpWebRequest;&#10;&#10;&#9;// Set up the request properties.&#10;&#9;request.Method = ""POST"";&#10;&#9;request.ContentType = ""multipart/form-data; boundary="" + boundary;&#10;&#9;request.ContentLength = formData.Length;&#10;&#10;&#9;// You could add authentication here as well if needed:&#10;&#9;// request.PreAuthenticate = true;&#10;&#9;// request.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequested;&#10;&#9;// request.Headers.Add(""Authorization"", ""Basic "" + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(""username"" + "":"" + ""password"")));&#10;&#10;&#9;// Send the form data to the request.&#10;&#9;using (Stream requestStream = request.GetRequestStream())&#10;&#9;{&#10;&#9;requestStream.Write(formData, 0, formData.Length);&#10;&#9;requestStream.Close();&#10;&#9;}&#10;&#10;&#9;return request.GetResponse() as HttpWebResponse;&#10;}</textarea>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The creation was successful."",&#10;&#9;""TicketID"": 417495,&#10;&#9;""Subject"": ""example"",&#10;&#9;""Description"": ""<img src=\""cid:screenshottoembed.jpg@8ee61793.947a25ef\"" alt=\""screenshottoembed.jpg\"" />"",&#10;&#9;""CreationDate"": ""2015-12-07T14:35:07"",&#10;&#9;""Type"": ""[Cleverbridge] Paid"",&#10;&#9;""Priority"": ""medium"",&#10;&#9;""State"": ""Open"",&#10;&#9;""Team"": ""CleverFollowUp"",&#10;&#9;""Agent"": """",&#10;&#9;""AgentID"": 0,&#10;&#9;""User"": ""displayname here"",&#10;&#9;""UserID"": 65305,&#10;&#9;""FollowUp"": false,&#10;&#9;""AgentInitiated"": false,&#10;&#9;""Personal"": false,&#10;&#9;""Custom fields"": {},&#10;&#9;""Files"":&#10;&#9;[&#10;&#9;&#9;""screenshottoembed.jpg""&#10;&#9;]&#10;}</textarea>
                    </div>
                </div>
            </div>
            <div class=""fatline""></div>
            <div class=""bookmarkSpace"" id=""EditTicketBookmark""></div>
            <div id=""EditTicketBlock"">
                <p style=""font-style: italic; font-size: 17px;"">EditTicket</p>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Parameters</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket you want to edit. You receive the ID when creating the ticket.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The subject of the ticket.</td>
                    </tr>
                    <tr>
                        <td>Description</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The description of the ticket.</td>
                    </tr>
                    <tr>
                        <td>State</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The ticket state. Standard types are : Open, Pending, Closed, Awaiting Order. Other states can be added in the website.</td>
                    </tr>
                    <tr>
                        <td>Type</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The ticket type. Standard types are : Hardware, Internet, Intranet, Network, Operating System, Sales, Services, Support. Other types can be added in the website.</td>
                    </tr>
                    <tr>
                        <td>Priority</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The priority of a ticket. Standard priorities are : Low, Medium, High. Other priorities can be added in the website.</td>
                    </tr>
                    <tr>
                        <td>Team</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The agent team you want your ticket send to. Standard teams are : Sales, Information Technology, Administration. Other team can be added in the website. </td>
                    </tr>
                    <tr>
                        <td>Username</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>
                            The login username (domain\username) of the user who sends the ticket.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, the email is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>Displayname</td>
                        <td>String</td>
                        <td>False</td>
                        <td>
                            The displayname of the user who sends the ticket. The system will not search on displayname. However, it will use this when a new user is created.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, it is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>Email</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>
                            The email of the user who sends the ticket.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, it is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>AgentUsername</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The domain and username of the assigned agent. Format: domain\username</td>
                    </tr>
                    <tr>
                        <td>AgentEmail</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The email of the assigned agent.</td>
                    </tr>
                     <tr>
                        <td>Subscribers</td>
                        <td>String</td>
                        <td>False</td>
                        <td>A comma separated list of agent names (domain\username) or agent id's to add as subscribers.</td>
                    </tr>
                     <tr>
                        <td>Unsubscribers</td>
                        <td>String</td>
                        <td>False</td>
                        <td>A comma separated list of agent names (domain\username) or agent id's to remove as subscribers.</td>
                    </tr>
                    <tr>
                        <td>FollowUp</td>
                        <td>Boolean</td>
                        <td>False</td>
                        <td>You can add a follow-up to a ticket to flag it. If no FollowUpDuration or FollowUpDate has been added then the follow-up will have no date.</td>
                    </tr>
                    <tr>
                        <td>FollowUpDuration</td>
                        <td>Integer</td>
                        <td>False</td>
                        <td>The follow-up duration in days.
                            </td>
                    </tr>
                    <tr>
                        <td>FollowUpDate</td>
                        <td>DateTime</td>
                        <td>False</td>
                        <td>The follow-up date. The date should be formatted following the ISO 8601 standard. e.g. '2017-10-06'.</td>
                    </tr>
                    <tr>
                        <td>Unassign</td>
                        <td>Boolean</td>
                        <td>False</td>
                        <td>To unassign a ticket from an agent, set this value to true. This will override setting the AgentEmail or AgentUsername.</td>
                    </tr>
                    <tr>
                        <td>Personal</td>
                        <td>Boolean</td>
                        <td>False</td>
                        <td>Users will be allowed to see the agents name in a ticket when personal is set to true.</td>
                    </tr>
                    <tr>
                        <td colspan=""4"" class=""note"">
                            * At least one of the user's properties is required. 
                        </td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Return Values</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The subject of the ticket.</td>
                    </tr>
                    <tr>
                        <td>Description</td>
                        <td>String</td>
                        <td>The description of the ticket.</td>
                    </tr>
                    <tr>
                        <td>CreationDate</td>
                        <td>DateTime</td>
                        <td>The creation date of the ticket. The date will be formatted following the ISO 8601 standard. e.g. '2015-05-06T15:43:54'</td>
                    </tr>
                    <tr>
                        <td>Type</td>
                        <td>String</td>
                        <td>The type of the updated ticket. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>Priority</td>
                        <td>String</td>
                        <td>The priority of the updated ticket. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>State</td>
                        <td>String</td>
                        <td>The state of the updated ticket. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>Team</td>
                        <td>String</td>
                        <td>The agent team of the updated ticket. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>User</td>
                        <td>String</td>
                        <td>The user's displayname of the updated ticket. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>UserID</td>
                        <td>Int</td>
                        <td>The user's userid of the updated ticket. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>Agent</td>
                        <td>String</td>
                        <td>The agent's displayname of the updated ticket. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>AgentID</td>
                        <td>Int</td>
                        <td>The agent's userid of the updated ticket. If updating fails this will have the old value.</td>
                    </tr>    
                     <tr>
                        <td>FollowUp</td>
                        <td>Boolean</td>
                        <td>Is the updated ticket followed-up or not. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>FollowUpDate</td>
                        <td>DateTime</td>
                        <td>The follow-up date which is set. When removing the follow-up this will return '0001-01-01T00:00:00'. When setting the follow-up date to 'no date' this will return '1900-01-01T00:00:00'.</td>
                    </tr>
                    <tr>
                        <td>Subscribers</td>
                        <td>String array</td>
                        <td>The list of agent id's subscribed to this ticket.</td>
                    </tr>
                    <tr>
                        <td>Updated</td>
                        <td>DateTime</td>
                        <td>The timestamp of the successful update.</td>
                    </tr>
                    <tr>
                        <td>Personal</td>
                        <td>Boolean</td>
                        <td>Users will be allowed to see the agents name in a ticket when personal is set to true.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=EditTicket&<span class=""blue"">Key</span>=123456789&<span class=""blue"">TicketID</span>=1&<span class=""blue"">Subject</span>=Example subject&<span class=""blue"">Description</span>=Example description&<span class=""blue"">Type</span>=Network&<span class=""blue"">Priority</span>=Medium&<span class=""blue"">State</span>=Closed&<span class=""blue"">Username</span>=MyDomain\Jack&<span class=""blue"">AgentUsername</span>=MyDomain\William&<span class=""blue"">Team</span>=Sales&<span class=""blue"">Followup</span>=true&<span class=""blue"">Personal</span>=true</span>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Ticketid"": 1,&#10;&#9;""Subject"": ""Example subject"",&#10;&#9;""Description"": ""Example description"",&#10;&#9;""CreationDate"": ""2017-07-18T11:36:58"",&#10;&#9;""Type"": ""Network"",&#10;&#9;""Priority"": ""Medium"",&#10;&#9;""State"": ""Closed"",&#10;&#9;""Team"": ""Sales"",&#10;&#9;""Agent"": ""William"",&#10;&#9;""AgentID"": 3,&#10;&#9;""UserID"": 4,&#10;&#9;""User"": ""Jack"",&#10;&#9;""FollowUp"": true,&#10;&#9;""FollowUpDate"": ""1900-01-01T00:00:00"",&#10;&#9;""Subscribers"":&#10;&#9;[&#10;&#9;&#9;8,&#10;&#9;&#9;5,&#10;&#9;],&#10;&#9;""Updated"": null,&#10;&#9;""IsPersonal"": false,&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The update was successful.""&#10;}</textarea>
                    </div>
                </div>
            </div>
            <div class=""fatline""></div>
            <div class=""bookmarkSpace"" id=""GetTicketBookmark""></div>
            <div id=""GetTicketBlock"">
                <p style=""font-style: italic; font-size: 17px;"">GetTicket</p>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Parameters</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket you want. You receive the ID when creating the ticket.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Return Values</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The ticket subject.</td>
                    </tr>
                    <tr>
                        <td>CreationDate</td>
                        <td>DateTime</td>
                        <td>The creation date of the ticket. The date will be formatted following the ISO 8601 standard. e.g. '2015-05-06T15:43:54'</td>
                    </tr>
                    <tr>
                        <td>Type</td>
                        <td>String</td>
                        <td>The ticket type.</td>
                    </tr>
                    <tr>
                        <td>Priority</td>
                        <td>String</td>
                        <td>The ticket priority.</td>
                    </tr>
                    <tr>
                        <td>State</td>
                        <td>String</td>
                        <td>The ticket state.</td>
                    </tr>
                    <tr>
                        <td>Team</td>
                        <td>String</td>
                        <td>The agent team the ticket belongs to.</td>
                    </tr>
                    <tr>
                        <td>User</td>
                        <td>String</td>
                        <td>The senders displayname.</td>
                    </tr>
                    <tr>
                        <td>UserID</td>
                        <td>Int</td>
                        <td>The senders userid.</td>
                    </tr>
                    <tr>
                        <td>Agent</td>
                        <td>String</td>
                        <td>The displayname of the agent to who the ticket is sent to.</td>
                    </tr>
                    <tr>
                        <td>AgentID</td>
                        <td>Int</td>
                        <td>The userid of the agent to who the ticket is sent to.</td>
                    </tr>
                    <tr>
                        <td>FollowUp</td>
                        <td>Boolean</td>
                        <td>Is the ticket followed-up or not.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=GetTicket&<span class=""blue"">Key</span>=123456789&<span class=""blue"">TicketID</span>=1</span>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The update was successful."",&#10;&#9;""Ticketid"": 6,&#10;&#9;""Subject"": ""test"",&#10;&#9;""CreationDate"": ""2017-07-18T11:36:58"",&#10;&#9;""Type"": ""Hardware"",&#10;&#9;""Priority"": ""High"",&#10;&#9;""State"": ""Closed"",&#10;&#9;""Team"": ""Information Technology"",&#10;&#9;""Agent"": ""John"",&#10;&#9;""AgentID"": 2,&#10;&#9;""User"": ""Earl"",&#10;&#9;""UserID"": 1,&#10;&#9;""FollowUp"": true&#10;}</textarea>
                    </div>
                </div>
            </div>
            <div class=""fatline""></div>
            <div class=""bookmarkSpace"" id=""AddNoteBookmark""></div>
            <div id=""AddNoteBlock"">
                <p style=""font-style: italic; font-size: 17px;"">AddNote</p>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Parameters</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket you want to add a note to. You receive the ID when creating the ticket.</td>
                    </tr>
                    <tr>
                        <td>Text</td>
                        <td>String</td>
                        <td>True</td>
                        <td>The text of the note.</td>
                    </tr>
                    <tr>
                        <td>Username</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>
                            The username (domain\username) of who sends the note. Users other than the ticket creator or agents will be added as CC user.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, the email is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>Displayname</td>
                        <td>String</td>
                        <td>False</td>
                        <td>
                            The displayname of the user who sends the note. The system will not search on displayname. However, it will use this when a new user is created.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, it is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>Email</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>
                            The email of who sends the note. Users other than the ticket creator or agents will be added as CC user.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, the email is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>Type</td>
                        <td>String</td>
                        <td>False</td>
                        <td>
                            The type of the note. Possible types are: Public or Internal. When no value is passed the type is public.
                        </td>
                    </tr>
                    <tr>
                        <td>Files</td>
                        <td>File(s)</td>
                        <td>False</td>
                        <td>
                            The files you want to add as attachment to a note.
                            <br/><br/>
                            Note that you can not add these as parameter of a URL and you'll need to use a script to generate a post containing the files. 
                            For more information on how to do this you can check the examples underneath.
                        </td>
                    </tr>
                    <tr>
                        <td colspan=""4"" class=""note"">
                                * At least one of the user's properties is required. 
                        </td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Return Values</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The ticket subject.</td>
                    </tr>
                    <tr>
                        <td>NoteID</td>
                        <td>Int</td>
                        <td>The ID of the created note.</td>
                    </tr>
                    <tr>
                        <td>Text</td>
                        <td>String</td>
                        <td>The text of the note you have submitted.</td>
                    </tr>
                    <tr>
                        <td>User</td>
                        <td>String</td>
                        <td>The displayname of the user you have submitted.</td>
                    </tr>
                    <tr>
                        <td>UserID</td>
                        <td>Int</td>
                        <td>The userid of the user you have submitted.</td>
                    </tr>
                    <tr>
                        <td>CreationDate</td>
                        <td>DateTime</td>
                        <td>The creation date of the note (Current date). The date will be formatted following the ISO 8601 standard. e.g. '2015-05-06T15:43:54'</td>
                    </tr>
                    <tr>
                        <td>Type</td>
                        <td>String</td>
                        <td>The type of the note.</td>
                    </tr>
                    <tr>
                        <td>Files</td>
                        <td>Array</td>
                        <td>An array containing the names (+extension) of the uploaded files. Note: this is only returned when files are passed.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">
                            http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=AddNote&<span class=""blue"">Key</span>=123456789&<span class=""blue"">TicketID</span>=1&<span class=""blue"">Text</span>=Example&<span class=""blue"">Username</span>=MyDomain\John&<span class=""blue"">Type</span>=Public
                        </span>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The update was successful."",&#10;&#9;""Ticketid"": 1,&#10;&#9;""Subject"": ""Example"",&#10;&#9;""Noteid"": 1,&#10;&#9;""Text"": ""Example"",&#10;&#9;""User"": ""John"",&#10;&#9;""UserID"": 2,&#10;&#9;""CreationDate"": ""2017-07-18T11:36:58""&#10;}</textarea>
                    </div>
                </div>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example 2 - Create a new note with 2 files attached</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">C# code</span>
                    <div>
                        <textarea class=""examplecsharp"">private static HttpWebResponse CreateHTTPPostWithFiles()&#10;{&#10;&#9;String boundary = String.Format(""----------{0:N}"", Guid.NewGuid());&#10;&#9;Encoding encoding = Encoding.UTF8;&#10;&#9;Stream formDataStream = new System.IO.MemoryStream();&#10;&#10;&#9;//File&#10;&#9;string header = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""; filename=\""{2}\""\r\nContent-Type: {3}\r\n\r\n"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""tosendtxt"", //unique identifier&#10;&#9;&#9;""tosend.txt"", //filename&#10;&#9;&#9;""text/plain""); // default application/octet-stream&#10;&#10;&#9;FileStream fs = new FileStream(""C:\\tosend.txt"", FileMode.Open, FileAccess.Read);&#10;&#9;byte[] data = new byte[fs.Length];&#10;&#9;fs.Read(data, 0, data.Length);&#10;&#9;fs.Close();&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(header), 0, encoding.GetByteCount(header));&#10;&#9;// Write the file data directly to the Stream, rather than serializing it to a string.&#10;&#9;formDataStream.Write(data, 0, data.Length);&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;//File&#10;&#9;string header2 = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""; filename=\""{2}\""\r\nContent-Type: {3}\r\n\r\n"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""imagelogo"", //unique identifier&#10;&#9;&#9;""lslogo.jpeg"", //filename&#10;&#9;&#9;""image/jpeg""); // default application/octet-stream&#10;&#10;&#9;FileStream fs2 = new FileStream(""C:\\lslogo.jpeg"", FileMode.Open, FileAccess.Read);&#10;&#9;byte[] data2 = new byte[fs2.Length];&#10;&#9;fs2.Read(data2, 0, data2.Length);&#10;&#9;fs2.Close();&#10;	&#10;&#9;formDataStream.Write(encoding.GetBytes(header2), 0, encoding.GetByteCount(header2));&#10;&#9;// Write the file data directly to the Stream, rather than serializing it to a string.&#10;&#9;formDataStream.Write(data2, 0, data2.Length);&#10;	&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;//String Parameters&#10;&#9;string postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""Key"",&#10;&#9;&#9;""123456789"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""Action"",&#10;&#9;&#9;""AddNote"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""TicketID"",&#10;&#9;&#9;480409);&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""Text"",&#10;&#9;&#9;""Note Text"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""Email"",&#10;&#9;&#9;""example@mail.com"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""Type"",&#10;&#9;&#9;""Public"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;//Insert other parameters...&#10;&#10;&#9;//Create footer&#10;&#9;string footer = ""\r\n--"" + boundary + ""--\r\n"";&#10;&#9;formDataStream.Write(encoding.GetBytes(footer), 0, encoding.GetByteCount(footer));&#10;&#10;&#9;// Dump the Stream into a byte[]&#10;&#9;formDataStream.Position = 0;&#10;&#9;byte[] formData = new byte[formDataStream.Length];&#10;&#9;formDataStream.Read(formData, 0, formData.Length);&#10;&#9;formDataStream.Close();&#10;&#10;&#9;//{hostname:port/api.aspx}&#10;&#9;HttpWebRequest request = WebRequest.Create(""http://localhost:86/api.aspx"") as HttpWebRequest;&#10;&#10;&#9;// Set up the request properties.&#10;&#9;request.Method = ""POST"";&#10;&#9;request.ContentType = ""multipart/form-data; boundary="" + boundary;&#10;&#9;request.ContentLength = formData.Length;&#10;&#10;&#9;// You could add authentication here as well if needed:&#10;&#9;// request.PreAuthenticate = true;&#10;&#9;// request.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequested;&#10;&#9;// request.Headers.Add(""Authorization"", ""Basic "" + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(""username"" + "":"" + ""password"")));&#10;&#10;&#9;// Send the form data to the request.&#10;&#9;using (Stream requestStream = request.GetRequestStream())&#10;&#9;{&#10;&#9;&#9; requestStream.Write(formData, 0, formData.Length);&#10;&#9;&#9;requestStream.Close();&#10;&#9;}&#10;&#10;&#9;return request.GetResponse() as HttpWebResponse;&#10;}</textarea>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The creation was successful."" ,&#10;&#9;""TicketID"": 480409,&#10;&#9;""Subject"": ""Example"",&#10;&#9;""Noteid"": 839542,&#10;&#9;""Text"": ""Note Text"",&#10;&#9;""User"": ""John"",&#10;&#9;""UserID"": 99486,&#10;&#9;""CreationDate"": ""2017-07-18T11:36:58"",&#10;&#9;""Type"": ""Public"",&#10;&#9;""Files"":&#10;&#9;[&#10;&#9;&#9;""tosend.txt"",&#10;&#9;&#9;""lslogo.jpeg""&#10;&#9;]&#10;}</textarea>
                    </div>
                </div>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example 3 - Create a new note containing an embedded image</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">C# code</span>
                    <div>
                        <textarea class=""examplecsharp"">private static HttpWebResponse CreateHTTPPostWithEmbedImage()&#10;{&#10;&#9;String boundary = String.Format(""----------{0:N}"", Guid.NewGuid());&#10;&#9;Encoding encoding = Encoding.UTF8;&#10;&#9;Stream formDataStream = new System.IO.MemoryStream();&#10;&#10;&#9;//File (image to embed)&#10;&#9;string header = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""; filename=\""{2}\""\r\nContent-Type: {3}\r\n\r\n"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""screenshottoembed"", //unique identifier&#10;&#9;&#9;""screenshottoembed.jpg"", //filename&#10;&#9;&#9;""image/jpeg""); // default application/octet-stream&#10;&#10;&#9;FileStream fs = new FileStream(""C:\\screenshottoembed.png"", FileMode.Open, FileAccess.Read);&#10;&#9;byte[] data = new byte[fs.Length];&#10;&#9;fs.Read(data, 0, data.Length);&#10;&#9;fs.Close();&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(header), 0, encoding.GetByteCount(header));&#10;&#9;// Write the file data directly to the Stream, rather than serializing it to a string.&#10;&#9;formDataStream.Write(data, 0, data.Length);&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;//String Parameters&#10;&#9;string postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""Key"",&#10;&#9;&#9;""123456789"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""Action"",&#10;&#9;&#9;""AddNote"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""TicketID"",&#10;&#9;&#9;480409);&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;//Put the image to embed in the text parameter (inside the src tag of an img element).&#10;&#9;//Notation: cid:filename.extension@****.**** (* = a-z/A-Z/0-9)&#10;&#9;//****.**** (for instance: 8ee61793.947a25ef) is the unique id of the image. This may be random but must consist only of a-z/A-Z/0-9 characters.&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""Text"",&#10;&#9;&#9;@""<img src=""""cid:screenshottoembed.jpg@8ee61793.947a25ef"""" alt=""""screenshottoembed.jpg"""" />"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""Email"",&#10;&#9;&#9;""example@mail.com"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;postData = string.Format(""--{0}\r\nContent-Disposition: form-data; name=\""{1}\""\r\n\r\n{2}"",&#10;&#9;&#9;boundary,&#10;&#9;&#9;""Type"",&#10;&#9;&#9;""Public"");&#10;&#9;formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));&#10;&#10;&#9;formDataStream.Write(encoding.GetBytes(""\r\n""), 0, encoding.GetByteCount(""\r\n""));&#10;&#10;&#9;//Insert other parameters...&#10;&#10;&#9;//Create footer&#10;&#9;string footer = ""\r\n--"" + boundary + ""--\r\n"";&#10;&#9;formDataStream.Write(encoding.GetBytes(footer), 0, encoding.GetByteCount(footer));&#10;&#10;&#9;// Dump the Stream into a byte[]&#10;&#9;formDataStream.Position = 0;&#10;&#9;byte[] formData = new byte[formDataStream.Length];&#10;&#9;formDataStream.Read(formData, 0, formData.Length);&#10;&#9;formDataStream.Close();&#10;&#10;&#9;//{hostname:port/api.aspx}&#10;&#9;HttpWebRequest request = WebRequest.Create(""http://localhost:86/api.aspx"") as HttpWebRequest;&#10;&#10;&#9;// Set up the request properties.&#10;&#9;request.Method = ""POST"";&#10;&#9;request.ContentType = ""multipart/form-data; boundary="" + boundary;&#10;&#9;request.ContentLength = formData.Length;&#10;&#10;&#9;// You could add authentication here as well if needed:&#10;&#9;// request.PreAuthenticate = true;&#10;&#9;// request.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequested;&#10;&#9;// request.Headers.Add(""Authorization"", ""Basic "" + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(""username"" + "":"" + ""password"")));&#10;&#10;&#9;// Send the form data to the request.&#10;&#9;using (Stream requestStream = request.GetRequestStream())&#10;&#9;{&#10;&#9;&#9;requestStream.Write(formData, 0, formData.Length);&#10;&#9;&#9;requestStream.Close();&#10;&#9;}&#10;&#10;&#9;return request.GetResponse() as HttpWebResponse;&#10;}</textarea>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The creation was successful."",&#10;&#9;""TicketID"": 480409,&#10;&#9;""Subject"": ""Example"",&#10;&#9;""Noteid"": 839546,&#10;&#9;""Text"": ""<img src=\""cid:screenshottoembed.jpg@8ee61793.947a25ef\"" alt=\""screenshottoembed.jpg\"" style=\""max-width:900px;max-height:900px;\"">"",&#10;&#9;""User"": ""John"",&#10;&#9;""UserID"": 99486,&#10;&#9;""CreationDate"": ""2017-07-18T11:36:58"",&#10;&#9;""Type"": ""Public"",&#10;&#9;""Files"":&#10;&#9;[&#10;&#9;&#9;""screenshottoembed.jpg""&#10;&#9;]&#10;}</textarea>
                    </div>
                </div>
            </div>
            <div class=""fatline""></div>
            <div class=""bookmarkSpace"" id=""EditNoteBookmark""></div>
            <div id=""EditNoteBlock"">
                <p style=""font-style: italic; font-size: 17px;"">EditNote</p>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Parameters</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>NoteID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the note you want to edit. You receive the ID when creating the note. </td>
                    </tr>
                    <tr>
                        <td>Text</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The text you want to edit the current text with.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Return Values</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID of the note.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The subject of the ticket of the note.</td>
                    </tr>
                    <tr>
                        <td>NoteID</td>
                        <td>String</td>
                        <td>The note ID you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Text</td>
                        <td>String</td>
                        <td>The updated text of the note. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>User</td>
                        <td>String</td>
                        <td>The user's displayname of the updated note. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>UserID</td>
                        <td>Int</td>
                        <td>The user's userid of the updated note. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>CreationDate</td>
                        <td>DateTime</td>
                        <td>The creation date of the note. The date will be formatted following the ISO 8601 standard. e.g. '2015-05-06T15:43:54'</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">
                            http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=EditNote&<span class=""blue"">Key</span>=123456789&<span class=""blue"">NoteID</span>=1&<span class=""blue"">Text</span>=New%20Example
                        </span>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The update was successful."",&#10;&#9;""Noteid"": 1,&#10;&#9;""Text"": ""New Example"",&#10;&#9;""User"": ""John"",&#10;&#9;""UserID"": 2,&#10;&#9;""CreationDate"": ""2017-07-18T11:36:58"",&#10;&#9;""Ticketid"": 1,&#10;&#9;""Subject"": ""Example""&#10;}</textarea>
                    </div>
                </div>
            </div>
            <div class=""fatline""></div>
            <div class=""bookmarkSpace"" id=""GetNotesBookmark""></div>
            <div id=""GetNotesBlock"">
                <p style=""font-style: italic; font-size: 17px;"">GetNotes</p>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Parameters</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket of which you want the notes. You receive the ID when creating the ticket.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Return Values</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID of the requested assets.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The subject of the ticket of the requested assets.</td>
                    </tr>
                    <tr>
                        <td>Notes</td>
                        <td>Array</td>
                        <td>The requested notes with their note ID, text, user and creation date.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">
                            http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=GetNotes&<span class=""blue"">Key</span>=123456789&<span class=""blue"">TicketID</span>=1
                        </span>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The assigned assets are successfully returned"",&#10;&#9;""Ticketid"": 1,&#10;&#9;""Subject"": ""Example"",&#10;&#9;""Notes"":&#10;&#9;[&#10;&#9;&#9;{""NoteID"" : 1 , ""Text"" : ""Example"", ""User"": ""John"", ""UserID"": 2, ""CreationDate"": ""2017-07-18T11:36:58""},&#10;&#9;&#9;{""NoteID"" : 2 , ""Text"" : ""Example2"", ""User"": ""Earl"", ""UserID"": 1, ""CreationDate"": ""2017-07-18T11:39:58""}&#10;&#9;]&#10;}</textarea>
                    </div>
                </div>
            </div>
            <div class=""fatline""></div>
            <div class=""bookmarkSpace"" id=""AddAssetBookmark""></div>
            <div id=""AddAssetBlock"">
                <p style=""font-style: italic; font-size: 17px;"">AddAsset</p>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Parameters</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket you want to assign an asset to. You receive the ID when creating the ticket.</td>
                    </tr>
                    <tr>
                        <td>AssetName</td>
                        <td>String</td>
                        <td>False (Assetname or IP is Required)</td>
                        <td>The name of an asset in the system.</td>
                    </tr>
                    <tr>
                        <td>IPAddress</td>
                        <td>String</td>
                        <td>False (Assetname or IP is Required)</td>
                        <td>The ip-address of an asset in the system.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Return Values</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The ticket subject.</td>
                    </tr>
                    <tr>
                        <td>AssetName</td>
                        <td>String</td>
                        <td>The name of the asset you have submitted.</td>
                    </tr>
                    <tr>
                        <td>IPAddress</td>
                        <td>String</td>
                        <td>The ip-address of the asset you have submitted.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">
                        http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=AddAsset&<span class=""blue"">Key</span>=123456789&<span class=""blue"">TicketID</span>=1&<span class=""blue"">Assetname</span>=PC1&<span class=""blue"">IPAdress</span>=192.168.1.10
                        </span>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The asset has been successfully assigned."",&#10;&#9;""Ticketid"": 1,&#10;&#9;""Subject"": ""Example"",&#10;&#9;""Assetname"": ""PC1"",&#10;&#9;""IPAddress"": ""192.168.1.10""&#10;}</textarea>
                    </div>
                </div>
            </div>
            <div class=""fatline""></div>
            <div class=""bookmarkSpace"" id=""RemoveAssetBookmark""></div>
            <div id=""RemoveAssetBlock"">
                <p style=""font-style: italic; font-size: 17px;"">RemoveAsset</p>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Parameters</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket of which you want to remove an asset. You receive the ID when creating the ticket.</td>
                    </tr>
                    <tr>
                        <td>AssetName</td>
                        <td>String</td>
                        <td>True</td>
                        <td>The name of the asset you want to remove.</td>
                    </tr>
                    <tr>
                        <td>IPAddress</td>
                        <td>String</td>
                        <td>True</td>
                        <td>The ip-address of the asset you want to remove.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Return Values</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The ticket subject.</td>
                    </tr>
                    <tr>
                        <td>AssetName</td>
                        <td>String</td>
                        <td>The name of the asset you have submitted.</td>
                    </tr>
                    <tr>
                        <td>IPAddress</td>
                        <td>String</td>
                        <td>The ip-address of the asset you have submitted.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">
                            http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=RemoveAsset&<span class=""blue"">Key</span>=123456789&<span class=""blue"">TicketID</span>=1&<span class=""blue"">Assetname</span>=PC1&<span class=""blue"">IPAdress</span>=192.168.1.10
                        </span>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The asset has been unassigned"",&#10;&#9;""Ticketid"": 1,&#10;&#9;""Subject"": ""Example"",&#10;&#9;""Assetname"": ""PC1"",&#10;&#9;""IPAddress"": ""192.168.1.10""&#10;}</textarea>
                    </div>
                </div>
            </div>
            <div class=""fatline""></div>
            <div class=""bookmarkSpace"" id=""GetAssetsBookmark""></div>
            <div id=""GetAssetsBlock"">
                <p style=""font-style: italic; font-size: 17px;"">GetAssets</p>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Parameters</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket of which you want the assigned assets. You receive the ID when creating the ticket.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Return Values</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID of the requested assets.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The subject of the ticket of the requested assets.</td>
                    </tr>
                    <tr>
                        <td>Assets</td>
                        <td>Array</td>
                        <td>The requested assets with their asset name and ip-address.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">
                            http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=GetAssets&<span class=""blue"">Key</span>=123456789&<span class=""blue"">TicketID</span>=1
                        </span>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The assigned assets are successfully returned"",&#10;&#9;""Ticketid"": 1,&#10;&#9;""Subject"": ""Example"",&#10;&#9;""Assets"":&#10;&#9;[&#10;&#9;&#9;{""assetname"" : ""PC1"", ""ipaddress"" : ""192.168.1.10""},&#10;&#9;&#9;{""assetname"" : ""PC2"", ""ipaddress"" : ""192.168.1.11""}&#10;&#9;]&#10;}</textarea>
                    </div>
                </div>
            </div>
            <div class=""fatline""></div>
            <div class=""bookmarkSpace"" id=""SearchTicketsBookmark""></div>
            <div id=""SearchTicketsBlock"">
                <p style=""font-style: italic; font-size: 17px;"">SearchTickets</p>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Parameters</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>MaxResults</td>
                        <td>Int</td>
                        <td>False</td>
                        <td>The maximum number of results. If the tickets count is higher that this number, the list of tickets will not be returned. If this parameter is not specified the maximum number of results is 100. </td>
                    </tr>
                    <tr>
                        <td>State</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The ticket state. </td>
                    </tr>
                    <tr>
                        <td>Priority</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The ticket priority. </td>
                    </tr>
                    <tr>
                        <td>FromUserId</td>
                        <td>Int</td>
                        <td>False</td>
                        <td>The is of the user who initiated the ticket.</td>
                    </tr>
                    <tr>
                        <td>AgentId</td>
                        <td>Int</td>
                        <td>False</td>
                        <td>The id of the agent assigned to the ticket.</td>
                    </tr>
                    <tr>
                        <td>Flagged</td>
                        <td>Boolean</td>
                        <td>False</td>
                        <td>Indicate if there is a follow up on the ticket or not.</td>
                    </tr>
                    <tr>
                        <td>MinDate</td>
                        <td>DateTime</td>
                        <td>False</td>
                        <td>Search for tickets created after this date.</td>
                    </tr>
                    <tr>
                        <td>MaxDate</td>
                        <td>DateTime</td>
                        <td>False</td>
                        <td>Search for tickets created before this date.</td>
                    </tr>
                    <tr>
                        <td>Description</td>
                        <td>String</td>
                        <td>False</td>
                        <td>Ticket description.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>False</td>
                        <td>Ticket subject.</td>
                    </tr>
                    <tr>
                        <td>Type</td>
                        <td>String</td>
                        <td>False</td>
                        <td>Ticket type.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Return Values</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>Count</td>
                        <td>Int</td>
                        <td>The number of tickets that match the search criteria.</td>
                    </tr>
                    <tr>
                        <td>Tickets</td>
                        <td>Array</td>
                        <td>A list of ticket id's that match the search criteria.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">
                            http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=SearchTickets&<span class=""blue"">Key</span>=123456789&<span class=""blue"">State</span>=closed&<span class=""blue"">Priority</span>=high&<span class=""blue"">AgentId</span>=4
                        </span>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The search was successful"",&#10;&#9;""Count"": 6,&#10;&#9;""Results"":&#10;&#9;[&#10;&#9;&#9;436389,&#10;&#9;&#9;437769,&#10;&#9;&#9;449753,&#10;&#9;&#9;452865,&#10;&#9;&#9;458968,&#10;&#9;&#9;481911&#10;&#9;]&#10;}</textarea>
                    </div>
                </div>
            </div>
            <div class=""fatline""></div>
            <div class=""bookmarkSpace"" id=""SearchUsersBookmark""></div>
            <div id=""SearchUsersBlock"">
                <p style=""font-style: italic; font-size: 17px;"">SearchUsers</p>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Parameters</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>MaxResults</td>
                        <td>Int</td>
                        <td>False</td>
                        <td>The maximum number of results. If the users found is higher that this number, the list of users will not be returned. If this parameter is not specified the maximum number of results is 100. </td>
                    </tr>
                    <tr>
                        <td>Email</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The email or part of the email of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Name</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The name or part of the name of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Upn</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The UPN or part of the UPN of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Username</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The username or part of the username of the user(s).</td>
                    </tr>
                    <tr>
                        <td>UserDomain</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The domain or part of the domain of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Description</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The description or part of the description of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Address</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The address or part of the address of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Telephone</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The telephone or part of the telephone of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Mobile</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The mobile or part of the mobile of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Fax</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The fax or part of the fax of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Company</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The company or part of the company of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Department</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The department or part of the department of the user(s).</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Return Values</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>Count</td>
                        <td>Int</td>
                        <td>The number of users that match the search criteria.</td>
                    </tr>
                    <tr>
                        <td>Tickets</td>
                        <td>Array</td>
                        <td>A list of user id's that match the search criteria.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">
                            http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=SearchUsers&<span class=""blue"">Key</span>=123456789&<span class=""blue"">Name</span>=marc
                        </span>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The search was successful"",&#10;&#9;""Count"": 6,&#10;&#9;""Results"":&#10;&#9;[&#10;&#9;&#9;68082,&#10;&#9;&#9;63921,&#10;&#9;&#9;102746,&#10;&#9;&#9;98728,&#10;&#9;&#9;96536,&#10;&#9;&#9;73447&#10;&#9;]&#10;}</textarea>
                    </div>
                </div>
            </div>
            
            
            <div class=""fatline""></div>
            <div class=""bookmarkSpace"" id=""EditTicketCustomFieldBookmark""></div>
            <div id=""EditTicketCustomFieldBlock"">
                <p style=""font-style: italic; font-size: 17px;"">EditTicketCustomField</p>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Parameters</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket of which you want the assigned assets. You receive the ID when creating the ticket.</td>
                    </tr>
                     <tr>
                        <td>CustomFieldName</td>
                        <td>String</td>
                        <td>True</td>
                        <td>The name of the custom field you want to fill in or edit.</td>
                    </tr>
                     <tr>
                        <td>CustomFieldValue</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>The value of the custom field you want to fill in or edit.</td>
                    </tr>
                    <tr>
                        <td>CustomFieldValues</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>The values of the custom field you want to fill in or edit. Values must be comma seperated.</td>
                    </tr>
                    <tr>
                        <td>CustomFieldJSON</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>The key value pair of the custom field you want to fill in or edit. Must be in valid JSON-format. Should contain only one key value pair. Note: If sent via querystring, the JSON-object must be URL-encoded.</td>
                    </tr>
                     <tr>
                         <td colspan=""4"" class=""note"">
                           *The following combinations are possible: <br /><br />CustomFieldName and CustomFieldValue(s)<br />CustomFieldJSON
                        </td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Return Values</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID of the requested assets.</td>
                    </tr>
                    <tr>
                        <td>CustomFieldName</td>
                        <td>String</td>
                        <td>The name of the custom field you filled in or edited.</td>
                    </tr>
                    <tr>
                        <td>CustomFieldValue</td>
                        <td>String</td>
                        <td>The value of the custom field you filled in or edited.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example 1</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">
                            http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=EditTicketCustomField&<span class=""blue"">Key</span>=123456789&<span class=""blue"">TicketID</span>=1&<span class=""blue"">CustomFieldName</span>=customFieldTextBox&<span class=""blue"">CustomFieldValue</span>=textvalue
                        </span>
                    </div>
                    

                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The creation was successful."",&#10;&#9;""TicketID"": 1,&#10;&#9;""CustomFieldName"": ""customFieldTextBox"",&#10;&#9;""CustomFieldValue"": ""textvalue""&#10;}</textarea>
                    </div>
                </div>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example 2</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">
                            http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=EditTicketCustomField&<span class=""blue"">Key</span>=123456789&<span class=""blue"">TicketID</span>=1&<span class=""blue"">CustomFieldName</span>=customFieldMultiSelect&<span class=""blue"">CustomFieldValues</span>=e,f,g,h
                        </span>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The creation was successful."",&#10;&#9;""TicketID"": 15,&#10;&#9;""CustomFieldName"": ""customFieldMultiSelect"",&#10;&#9;""CustomFieldValues"": ""e,f,g,h""&#10;}</textarea>
                    </div>
                </div>
                 <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example 3</span>
                <div style=""margin: 10px 0;"">     
                     <div>
                        <span style=""padding:4px;display: block;font-weight: bold;"">JSON-object (CustomFieldJSON). <br /></span>
                        <textarea class=""example"">{&#10;&#9;""name"": ""customFieldMultiSelect"",&#10;&#9;""values"":&#10;&#9;[&#10;&#9;&#9;""e"",&#10;&#9;&#9;""f"",&#10;&#9;&#9;""g"",&#10;&#9;&#9;""h""&#10;&#9;]&#10;}</textarea>
                        
                        <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">
                            http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=EditTicketCustomField&<span class=""blue"">Key</span>=123456789&<span class=""blue"">TicketID</span>=15&<span class=""blue"">CustomFieldJSON</span>=%7B%0A%20%20%20%20%22name%22%3A%20%22customFieldMultiSelect%22%2C%0A%20%20%20%20%22values%22%3A%20%5B%0A%20%20%20%20%20%20%20%20%22e%22%2C%0A%20%20%20%20%20%20%20%20%22f%22%2C%0A%20%20%20%20%20%20%20%20%22g%22%2C%0A%20%20%20%20%20%20%20%20%22h%22%0A%20%20%20%20%5D%0A%7D
                        </span>
                    </div>
                    

                        <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The creation was successful."",&#10;&#9;""TicketID"": 15,&#10;&#9;""CustomFieldName"": ""customFieldMultiSelect"",&#10;&#9;""CustomFieldValues"": ""e,f,g,h""&#10;}</textarea>
                    </div>
                </div>
            </div>
             <div class=""fatline""></div>
            <div class=""bookmarkSpace"" id=""DeleteTicketCustomFieldBookmark""></div>
            <div id=""DeleteTicketCustomFieldBlock"">
                <p style=""font-style: italic; font-size: 17px;"">DeleteTicketCustomField</p>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Parameters</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket of which you want the assigned assets. You receive the ID when creating the ticket.</td>
                    </tr>
                     <tr>
                        <td>CustomFieldName</td>
                        <td>String</td>
                        <td>True</td>
                        <td>The name of the custom field you want to fill in or edit.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Return Values</span>
                <table class=""oddBackgroundTbl"" style=""margin: 10px 0;"">
                    <thead>
                        <tr style=""text-align: left;"">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID of the requested assets.</td>
                    </tr>
                    <tr>
                        <td>CustomFieldName</td>
                        <td>String</td>
                        <td>The name of the custom field of which you want to delete the value.</td>
                    </tr>
                </table>
                <span style=""font-size: large; margin: 10px 0; display: inline-block;"">Example</span>
                <div style=""margin: 10px 0;"">
                    <span style=""padding:4px;display: block;font-weight: bold;"">Request URL</span>
                    <div class=""apiUrlRow"" style=""margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap"">
                        <span style=""padding:4px;display: block;font-size: 14px;font-style: italic;"">
                            http://YourServerName:81/api.aspx?<span class=""blue"">Action</span>=DeleteTicketCustomField&<span class=""blue"">Key</span>=123456789&<span class=""blue"">TicketID</span>=1&<span class=""blue"">CustomFieldName</span>=customFieldTextBox
                        </span>
                    </div>
                    <span style=""padding:4px;display: block;font-weight: bold;"">Output JSON</span>
                    <div>
                        <textarea class=""example"">{&#10;&#9;""Success"": true,&#10;&#9;""Message"": ""The deletion was successful."",&#10;&#9;""TicketID"": 15,&#10;&#9;""CustomFieldName"": ""customFieldTextBox""&#10;}</textarea>
                    </div>
                </div>
            </div>
    </div>
    </div>
");

    #line default
    #line hidden
        }
        
        /// <summary>
        /// Sets the page directive values and registers the two content templates. The template
        /// keys must match ContentPlaceHolder ids in the master page named by MasterPageFile; a key
        /// with no matching placeholder makes the page fail at run time.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(configuration_api_helpdeskapi_aspx __ctrl) {
    #line 1 "..\..\configuration\Api\HelpdeskApi.aspx"
            // An empty page title. The visible title comes from the <title> element that
            // __RenderContent1 writes in the head region.
            __ctrl.Title = "";
            
    #line default
    #line hidden
            
    #line 1 "..\..\configuration\Api\HelpdeskApi.aspx"
            // Sets the master page. This only works this early in the lifecycle, before the master
            // is applied, which is why it is set while the control tree is being built.
            __ctrl.MasterPageFile = "~/configuration/Config.master";
            
    #line default
    #line hidden
            
    #line 1 "..\..\configuration\Api\HelpdeskApi.aspx"
            // Responses from this page are encoded as UTF-8, so non-ASCII text in the
            // documentation and in key descriptions is sent as UTF-8 bytes.
            __ctrl.ResponseEncoding = "utf-8";
            
    #line default
    #line hidden
            
    #line 1 "..\..\configuration\Api\HelpdeskApi.aspx"
            // No view state is saved or restored. The page keeps no server-side control state
            // between requests; the table is rebuilt from apikeys on every render.
            __ctrl.EnableViewState = false;
            
    #line default
    #line hidden
            
    #line 1 "..\..\configuration\Api\HelpdeskApi.aspx"
            // Turns off event validation, so ASP.NET does not check postback event arguments
            // against values recorded at render time.
            __ctrl.EnableEventValidation = false;
            
    #line default
    #line hidden
            
    #line 1 "..\..\configuration\Api\HelpdeskApi.aspx"
            // InitializeCulture runs here, before the templates are added, so any culture it sets
            // applies to everything the page renders afterwards.
            this.InitializeCulture();
            
    #line default
    #line hidden
            // Key "HeadContent" links the master's placeholder of that id to
            // __BuildControlContent1. When the master instantiates the template, __RenderContent1
            // becomes the render method of that region.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            // Key "MainContent" does the same for __BuildControlContent2, so the key table and
            // documentation render inside the master's main placeholder.
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            // Casts the page to IParserAccessor so the literal whitespace around the content
            // regions can be added as parsed child objects.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // A line-break literal between the page's content blocks.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            // A second line-break literal, for the whitespace after the other content block.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Hooks page setup into the framework's own initialization. It runs once per instance,
        /// early in ProcessRequest, before any render method is called.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base implementation runs first, so the page's own setup starts from an
            // initialized framework state.
            base.FrameworkInitialize();
            // Builds the control tree, which sets the master page and registers both content
            // templates. It must run before the master is applied and before rendering.
            this.__BuildControlTree(this);
            // Registers the shared dependency set that the first constructor stored. This relies
            // on the constructor having run, which it always has, since FrameworkInitialize is
            // called on an instance that already exists.
            this.AddWrappedFileDependencies(ASP.configuration_api_helpdeskapi_aspx.__fileDependencies);
            // Request.ValidateInput switches on request validation for the form, query string and
            // cookie collections. Page code that reads those values after this point gets an
            // HttpRequestValidationException if a value looks like markup or script.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant instead of computing a hash. The framework uses it as an
        /// identifier for this page type's control layout, so it must stay the same across
        /// requests.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Fixed value; it is not derived from any runtime data.
            return -1574042285;
        }
        
        /// <summary>
        /// Entry point for IHttpHandler. Each request gets its own page instance, so the only state
        /// shared between requests is the pair of static fields.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the request to Page.ProcessRequest. That runs the whole lifecycle, from
            // FrameworkInitialize through rendering the two content regions into the master page.
            base.ProcessRequest(context);
        }
    }
}
