/*
 * Renders an HTML fragment with three asset tables: the assets of the current group (result), the
 * "Assets not in this group" table (excluded) and the "Only in the default group" table
 * (freeAssets). Inline jQuery adds sorting, per-column text filters, select-all checkboxes, and
 * switching between the two right-hand tables. The constructor records the file dependencies once
 * per process in static fields, and FrameworkInitialize builds the control tree. Building the tree
 * adds the h3 title control and registers __Render__control1, which writes everything at render
 * time. The three DataTables are inherited and must be filled before rendering starts; the request
 * values free and GID are echoed into hidden inputs by the script.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Resources;
    using System.Security.Authentication;
    using System.Security.Authentication.ExtendedProtection;
    using System.Security.Cryptography.X509Certificates;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Xsl;
    using LS;
    
    
    /// <summary>
    /// The page inherits its data fields (result, excluded, freeAssets, grouptitle) from the base
    /// page class. It also implements IHttpHandler, so the runtime can hand requests straight to
    /// it.
    /// </summary>
    public class configuration_assetgroups_getgroupcurrent_aspx : global::configuration_Assetgroups_GetGroupCurrent, System.Web.IHttpHandler {
        
        /// <summary>
        /// Process-wide flag, shared by every instance, that tells the constructor the dependency
        /// list has already been built.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list, built once by the constructor and attached to every
        /// instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_assetgroups_getgroupcurrent_aspx() {
            // Each instance records its own app-relative path, which the framework uses to resolve
            // relative paths and the page identity.
            this.AppRelativeVirtualPath = "~/configuration/Assetgroups/GetGroupCurrent.aspx";
            // Only the first instance builds the dependency list; later instances skip this block
            // and reuse the stored static value.
            if ((global::ASP.configuration_assetgroups_getgroupcurrent_aspx.@__initialized == false)) {
                string[] dependencies = new string[] {
                        "~/configuration/Assetgroups/GetGroupCurrent.aspx",
                        "~/configuration/Assetgroups/GetGroupCurrent.aspx.cs"};
                // The markup file and its code file are wrapped into the form that
                // AddWrappedFileDependencies expects, so a change to either file invalidates the
                // page.
                global::ASP.configuration_assetgroups_getgroupcurrent_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.configuration_assetgroups_getgroupcurrent_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Creates the h3 element with ID grouptitle and stores it in the inherited grouptitle
        /// field, so page code can set its text before rendering. The element itself is written out
        /// only when the render delegate calls RenderControl on it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlgrouptitle() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h3");
            this.grouptitle = @__ctrl;
            @__ctrl.ID = "grouptitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Sets page-wide options and attaches the title control as the only parsed child. It then
        /// swaps the default child rendering for __Render__control1, so the title appears only
        /// where that method places it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.configuration_assetgroups_getgroupcurrent_aspx @__ctrl) {
            // Responses are sent as UTF-8, which fits the raw markup and encoded cell text written
            // below.
            @__ctrl.ResponseEncoding = "utf-8";
            // No server-side form state is kept between requests, because every table is rebuilt
            // from the DataTables on each render.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is set before any control exists, so later formatting in this request uses
            // the culture chosen there.
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = this.@__BuildControlgrouptitle();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The title becomes Controls[0]; the render method reads it by that index, so adding
            // any control before it would change what is rendered there.
            @__parser.AddParsedSubObject(@__ctrl1);
            // After this call the framework stops rendering children itself and calls
            // __Render__control1 with this page as parameterContainer.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole response body in a fixed order. The script comes first, then the title
        /// control, then the group table, the move buttons and hidden inputs, the excluded table
        /// and finally the freeAssets table. The three table sections follow one pattern with their
        /// own IDs, checkbox classes and filter classes.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
   // The nonce returned by ContentSecurityPolicyNonce is HTML-encoded into the script tag, so a
   // policy that demands that nonce still allows this inline script. On document ready, each of
   // the three tables is made sortable by its ID.
   __w.Write("\r\n\r\n<script nonce=\""); __w.Write(  System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce())); __w.Write(@""" type=""text/javascript"">

        $(document).ready(function () {

            sorttable.makeSortable($(""#grouptable"")[0]); //sortable bug fix
            sorttable.makeSortable($(""#assetstable"")[0]); //sortable bug fix
            sorttable.makeSortable($(""#freeassetstable"")[0]); //sortable bug fix

            $('#showFree').val('");
  // The free request value is JavaScript-string encoded because it lands inside a single-quoted
  // literal; a missing value becomes an empty string. The startup check further down treats an
  // empty value like "false".
  __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["free"] ?? ""));
                // Each keystroke in a group-table filter first unticks every remove checkbox and
                // the group select-all box, including those in hidden rows. The column index is
                // the filter cell's position plus one, because nth-child counts from 1; the fourth
                // header cell (index 3) filters td:nth-child(4). An empty filter shows every row
                // again. Otherwise all rows are hidden and only those whose cell in that column
                // matches the :Contains pseudo-selector (defined at the end of the script) are
                // shown. Each filter box acts alone, so typing in one box discards the effect of
                // the others.
                __w.Write("');\r\n\r\n            $(\".filtercol\").on(\"keyup\", function (parameters) {\r\n                \r\n        " +
                        "        $(\'.removeCheckbox\').each(function() {\r\n                    $(this" +
                        ").prop(\'checked\', false);\r\n                });\r\n                $(\'#select" +
                        "AllInGroup\').prop(\'checked\', false);\r\n\r\n                var value = thi" +
                        "s.value;\r\n                var index = $(this).parent().index() + 1;\r\n\r\n     " +
                        "           if (value == \"\") {\r\n                    $(\"#grouptable tbody tr" +
                        "\").show();\r\n                    return;\r\n                }\r\n\r\n          " +
                        "      $(\"#grouptable tbody tr\").hide();\r\n                $(\"#grouptable " +
                        "tbody tr td:nth-child(\" + index + \"):Contains(\'\" + value + \"\')\").parent().s" +
                        "how();\r\n            });");
                // These two filters differ from the group-table filter: they untick only
                // checkboxes in rows still displayed. Each select-all box likewise changes only
                // rows whose display is not none, so rows hidden by a filter keep their state. The
                // two buttons swap which right-hand table is visible, together with its matching
                // "<<" button. They cancel the default click action and record the choice in the
                // hidden showFree input.
                __w.Write("\r\n\r\n            $(\".filtercol2\").on(\"keyup\", function (parameters) {\r\n\r\n" +
                        "                $('.addCheckbox').each(function() {\r\n" +
                        "                    if($(this).parent().parent().css('display') != 'none') $(this).prop('checked', false);\r\n" +
                        "                });\r\n" +
                        "                $('#selectAllAssets').prop('checked', false);\r\n\r\n" +
                        "                var value = this.value;\r\n" +
                        "                var index = $(this).parent().index() + 1;\r\n\r\n" +
                        "                if (value == \"\") {\r\n" +
                        "                    $(\"#assetstable tbody tr\").show();\r\n" +
                        "                    return;\r\n" +
                        "                }\r\n\r\n" +
                        "                $(\"#assetstable tbody tr\").hide();\r\n" +
                        "                $(\"#assetstable tbody tr td:nth-child(\" + index + \"):Contains('\" + value + \"')\").parent().show();\r\n" +
                        "            });\r\n" +
                        "            \r\n" +
                        "            $(\".filtercol3\").on(\"keyup\", function (parameters) {\r\n\r\n" +
                        "                $('.addFreeCheckbox').each(function() {\r\n" +
                        "                    if($(this).parent().parent().css('display') != 'none') $(this).prop('checked', false);\r\n" +
                        "                });\r\n" +
                        "                $('#selectAllFree').prop('checked', false);\r\n\r\n" +
                        "                var value = this.value;\r\n" +
                        "                var index = $(this).parent().index() + 1;\r\n\r\n" +
                        "                if (value == \"\") {\r\n" +
                        "                    $(\"#freeassetstable tbody tr\").show();\r\n" +
                        "                    return;\r\n" +
                        "                }\r\n\r\n" +
                        "                $(\"#freeassetstable tbody tr\").hide();\r\n" +
                        "                $(\"#freeassetstable tbody tr td:nth-child(\" + index + \"):Contains('\" + value + \"')\").parent().show();\r\n" +
                        "            });\r\n\r\n" +
                        "            $('#selectAllInGroup').click(function() {\r\n" +
                        "                if($(this).prop('checked') == true) {\r\n" +
                        "                    $('.removeCheckbox').each(function() {\r\n" +
                        "                        if($(this).parent().parent().css('display') != 'none') $(this).prop('checked', true);\r\n" +
                        "                    });\r\n" +
                        "                }\r\n" +
                        "                else {\r\n" +
                        "                    $('.removeCheckbox').each(function() {\r\n" +
                        "                        if($(this).parent().parent().css('display') != 'none') $(this).prop('checked', false);\r\n" +
                        "                    });\r\n" +
                        "                }\r\n" +
                        "            });\r\n" +
                        "            \r\n" +
                        "            $('#selectAllAssets').click(function() {\r\n" +
                        "                if($(this).prop('checked') == true) {\r\n" +
                        "                    $('.addCheckbox').each(function() {\r\n" +
                        "                        if($(this).parent().parent().css('display') != 'none') $(this).prop('checked', true);\r\n" +
                        "                    });\r\n" +
                        "                }\r\n" +
                        "                else {\r\n" +
                        "                    $('.addCheckbox').each(function() {\r\n" +
                        "                        if($(this).parent().parent().css('display') != 'none') $(this).prop('checked', false);\r\n" +
                        "                    });\r\n" +
                        "                }\r\n" +
                        "            });\r\n" +
                        "            \r\n" +
                        "            $('#selectAllFree').click(function() {\r\n" +
                        "                if($(this).prop('checked') == true) {\r\n" +
                        "                    $('.addFreeCheckbox').each(function() {\r\n" +
                        "                        if($(this).parent().parent().css('display') != 'none') $(this).prop('checked', true);\r\n" +
                        "                    });\r\n" +
                        "                }\r\n" +
                        "                else {\r\n" +
                        "                    $('.addFreeCheckbox').each(function() {\r\n" +
                        "                        if($(this).parent().parent().css('display') != 'none') $(this).prop('checked', false);\r\n" +
                        "                    });\r\n" +
                        "                }\r\n" +
                        "            });\r\n\r\n" +
                        "            $('#ButtonFreeAssets').on('click', function(e) {\r\n" +
                        "                e.preventDefault();\r\n" +
                        "                $('#notInGroup').css('display', 'none');\r\n" +
                        "                $('#addToGroup').parent().css('display', 'none');\r\n" +
                        "                $('#assetsWitchNoGroup').css('display', '');\r\n" +
                        "                $('#addFreeToGroup').css('display', '');\r\n" +
                        "                $('#showFree').val(");
                                     // The value is written with double quotes, so the script
                                     // stores the literal string that the startup check compares
                                     // against.
                                     __w.Write("\"true\"");
                __w.Write(");\r\n" +
                        "            });\r\n" +
                        "            \r\n" +
                        "            $('#ButtonNotInGroup').on('click', function(e) {\r\n" +
                        "                e.preventDefault();\r\n" +
                        "                $('#assetsWitchNoGroup').css('display', 'none');\r\n" +
                        "                $('#addFreeToGroup').css('display', 'none');\r\n" +
                        "                $('#notInGroup').css('display', '');\r\n" +
                        "                $('#addToGroup').parent().css('display', '');\r\n" +
                        "                $('#showFree').val(");
                                     // Same literal form as "true" above, so the startup check
                                     // sees exactly "false" after this button is used.
                                     __w.Write("\"false\"");
                __w.Write(");\r\n" +
                        "                \r\n" +
                        "            });\r\n\r\n" +
                        "            $('#GID').val('");
  // GID from the request is JavaScript-string encoded into the hidden GID input, with empty as the
  // fallback for a missing value. Script reading that input can then send the group identifier
  // along with a move.
  __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(Request["GID"] ?? ""));
                // At startup, only the exact string "true" shows the free table; any other value
                // shows the excluded table and resets showFree to "false". :Contains upper-cases
                // both the element text and the argument, so matching ignores case; "dell" matches
                // "DELL Inc". This assignment runs when the script is parsed, before the ready
                // handler, so the pseudo-selector exists when the filters first use it.
                __w.Write("');\r\n\r\n            if($(\'#showFree\').val() == \"true\") {\r\n                $(\'#" +
                        "notInGroup\').css(\'display\', \'none\');\r\n                $(\'#addToGroup\').pa" +
                        "rent().css(\'display\', \'none\');\r\n                $(\'#assetsWitchNoGroup\').c" +
                        "ss(\'display\', \'\');\r\n                $(\'#addFreeToGroup\').css(\'display\', \'\')" +
                        ";\r\n            }\r\n            else {\r\n                $(\'#assetsWitchNoGroup\'" +
                        ").css(\'display\', \'none\');\r\n                $(\'#addFreeToGroup\').css(\'display" +
                        "\', \'none\');\r\n                $(\'#notInGroup\').css(\'display\', \'\');\r\n            " +
                        "    $(\'#addToGroup\').parent().css(\'display\', \'\');\r\n                $(\'#show" +
                        "Free\').val(\"false\");\r\n            }\r\n        });\r\n\r\n        jQuery.expr[" +
                        "\':\'].Contains = function (a, i, m) {\r\n            return (a.textContent || " +
                        "a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n        };" +
                        "\r\n        \r\n    </script>\r\n\r\n<div id=\"inGroup\">\r\n\r\n    ");
     // Renders the h3 title added in __BuildControlTree; it relies on that control being child 0.
     parameterContainer.Controls[0].RenderControl(__w);
                // The first header row holds column titles and the second holds the select-all box
                // and the filter inputs. Both rows end in the same two extra cells as every body
                // row.
                __w.Write("\r\n\r\n    <div id=\"grouptablewrapper\" >\r\n        <div class=\"scrollingarea\">\r\n" +
                        "            <table id=\"grouptable\" cellpadding=\"0\" cellspacing=\"0\" class=\"scrollable\">\r\n        \r\n" +
                        "                <thead id=\"grouptablehead\">\r\n                    <tr>\r\n                        ");
                         // When result has no icon column, a narrow empty cell is written first.
                         if (!result.Columns.Contains("icon")) { __w.Write("<th width=\"10\" style=\"padding:2px;\"></th>"); }
                __w.Write("\r\n                        <th></th>\r\n                        ");
                         // An icon column gets an empty header and the AssetID column gets none,
                         // both matched case-insensitively through ToLower. Every other column
                         // shows its name with "Name" and "name" removed, so "AssetName" is
                         // labelled "Asset" and "Domainname" is labelled "Domain".
                         foreach (DataColumn col in result.Columns) { if (col.ColumnName.ToLower()=="icon") { __w.Write("\r\n                            <th></th>\r\n                            "); } else if (col.ColumnName.ToLower() != "assetid") { __w.Write("<th>"); __w.Write(Regex.Replace(Regex.Replace(col.ColumnName.ToString(), "Name", ""), "name", "")); __w.Write("</th>\r\n                                "); } }
                __w.Write("\r\n                        <th></th>\r\n                        <th width=\"100%\"><" +
                        "/th>\r\n                    </tr>\r\n                    <tr>\r\n                 " +
                        "       ");
                         // Matches the conditional narrow cell of the first header row, so both
                         // header rows start the same way.
                         if (!result.Columns.Contains("icon")) { __w.Write("<th width=\"10\" style=\"padding:2px;margin-top:2px\"></th>"); }
                __w.Write("\r\n                        <th><input id=\"selectAllInGroup\" class=\"headerCheckbox" +
                        "\" type=\"checkbox\" /></th>\r\n                        <th></th>\r\n                  " +
                        "      ");
 // Writes one filter box per column from the third onward, so a table with 5 columns gets 3 filter
 // inputs. The filter's position among its sibling header cells, not the column name, decides
 // which body cell it searches.
 for (int a = 2; a < result.Columns.Count; a++) { 
                        __w.Write("\r\n                            <th><input class=\"reportsearchfield filtercol\" type=\"text\"/></th>\r\n                        "); 
}
                __w.Write("\r\n                        <th></th>\r\n                        <th width=\"100%" +
                        "\"></th>\r\n                    </tr>\r\n                </thead>\r\n   \r\n          " +
                        "      <tbody id=\"grouptablebody\">\r\n                \r\n                    ");
// An empty result leaves the tbody empty, while both header rows are still written.
if (result.Rows.Count > 0) {
// i counts rows from zero. The post-increment test marks the 1st, 3rd, 5th and every other row as
// even.
int i = 0;
foreach (DataRow dr in result.Rows) {
__w.Write("\r\n\r\n                            <tr "); if (i++ % 2 == 0) {__w.Write("class=\"even\" ");} __w.Write(" >\r\n                    \r\n                                <td><input id=\"Checkbox");
// The checkbox ID is "Checkbox" followed by the attribute-encoded AssetID, so each row's box
// carries its asset. Every table must therefore contain an AssetID column.
__w.Write(HttpUtility.HtmlAttributeEncode(dr["AssetID"].ToString()));
__w.Write("\" class=\"removeCheckbox\" type=\"checkbox\" /></td>\r\n\r\n                                ");
// The AssetID column produces no cell, and value starts empty for each remaining column.
foreach (DataColumn col in result.Columns) {if (col.ColumnName.ToLower() != "assetid") {     string value = "";
// Several branches read columns other than the current one (userdomain, Manufacturer,
// reportquery). When such a column is absent, the row lookup throws, and the catch falls back to
// the plain encoded cell.
try {
// Names are compared in lower case, so "AssetName", "assetname" and "ASSETNAME" all take the same
// branch.
switch (col.ColumnName.ToLower())
{

    case "icon":
    // The cell value is a file name under the images folder two levels up, attribute-encoded into
    // src.
    value = "<img style=\"margin-top:2px;width:10px;height:10px;valign:top\" src=\"../../images/" + HttpUtility.HtmlAttributeEncode(dr[col.ColumnName].ToString())+"\" />";
    break;

     case "assetname":
    case "assetunique":
    // Both name columns link to the asset page by AssetID, URL-encoded in href and rel. The popup
    // class and rel carry the ID for script outside this method. The visible text is the
    // HTML-encoded result of GetAssetID applied to the cell.
    value = "<a href=\"../../asset.aspx?AssetID=" + HttpUtility.UrlEncode(dr["AssetID"].ToString()) + "\" class=\"popup\" rel=\"" + HttpUtility.UrlEncode( dr["AssetID"].ToString() ) + "\">" + HttpUtility.HtmlEncode(LS.General.GetAssetID(dr[col.ColumnName].ToString())) + "</a>";
    break;

    case "not scanned":
    // The cell value is ignored; this column always shows the fixed red label, unless the DateTime
    // step below replaces it.
    value = "<span class=\"lred\">Not scanned</span>";
    break;

    case "domain":
            // The domain goes into the report URL twice, URL-encoded: once in the title and once
            // as the @domain parameter. The link text is the HTML-encoded domain, and the &amp;
            // separators keep the href valid HTML.
            value = "<a href=\""+LS.General.PathPrefix()+"Report/report.aspx?det=Web50getdomain&amp;title=Computers%20in%20domain%20" + HttpUtility.UrlEncode(dr[col.ColumnName].ToString()) + "&amp;@domain=" + HttpUtility.UrlEncode(dr[col.ColumnName].ToString()) + "\"> " + HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>"; 
     break;

    case "username":
    case "userdomain":
    case "displayname":
    // Whichever of the three user columns is shown, the link is built from the username and
    // userdomain columns. Only the link text comes from the current column, so all three need both
    // columns present.
    value = "<a href=\"../../user.aspx?username="+HttpUtility.UrlEncode(dr["username"].ToString())+"&amp;userdomain="+HttpUtility.UrlEncode(dr["userdomain"].ToString())+"\"> " + HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>"; 
     break;

   
    case "publisher":
            // Links to the publisher report; the publisher value is URL-encoded for both the
            // @publisher parameter and the title.
            value = "<a href=\""+LS.General.PathPrefix()+"Report/report.aspx?det=Web50FindSoftwareByPublisher&amp;@publisher="+HttpUtility.UrlEncode(dr["publisher"].ToString())+"&amp;title=Software by publisher "+HttpUtility.UrlEncode(dr["publisher"].ToString())+"\"> " + HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>"; 
     break;

        	case "message":
			// The text is HTML-encoded before the Replace calls insert <br>, so the inserted tags
			// survive while tags from the cell text do not. The blank-line sequence is handled
			// before single newlines.
			value = LS.Strings.Replace(LS.Strings.Replace(HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()),"\r\n\r\n","<br>"),"\n","<br>");
			break;

			case "source":
            // Replace runs on the raw text and the result is HTML-encoded afterwards, so nothing
            // from the cell reaches the page unencoded.
            value = HttpUtility.HtmlEncode(LS.Strings.Replace(dr[col.ColumnName].ToString(),"Microsoft-Windows-",""));	
            break;

             case "ou":
            // Replace is passed "," and ", " and runs on the raw text before encoding. An OU path
            // such as "OU=a,DC=b" can then wrap at its separators.
            value = HttpUtility.HtmlEncode(LS.Strings.Replace(dr[col.ColumnName].ToString(),",",", "));	
            break;

            case "vendor":
            // The link parameters come from the Manufacturer column while the text comes from the
            // vendor cell. A table with a vendor column but no Manufacturer column drops to the
            // catch and shows plain text.
            value = "<a href=\""+LS.General.PathPrefix()+"Report/report.aspx?det=Web50findbyvendor&amp;@vendor="+HttpUtility.UrlEncode(dr["Manufacturer"].ToString())+"&amp;title=Computer vendor "+HttpUtility.UrlEncode(dr["Manufacturer"].ToString())+"\">"+ HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>";            	
            break;

             case "iplocation":
            // Links to the IP-location report with the cell value as both the @iplocation
            // parameter and part of the title.
            value = "<a href=\""+LS.General.PathPrefix()+"Report/report.aspx?det=web50get1iplocation&amp;@iplocation="+HttpUtility.UrlEncode(dr["iplocation"].ToString())+"&amp;title=IP Location "+HttpUtility.UrlEncode(dr["iplocation"].ToString())+"\"> " + HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>";            	
            break;

            case "model":
            // The report needs both Manufacturer and model. The title joins them with a space, for
            // example "Computer model Dell Latitude", each part URL-encoded.
            value = "<a href=\""+LS.General.PathPrefix()+"Report/report.aspx?det=Web50findbyvendorandmodel&amp;@vendor="+HttpUtility.UrlEncode(dr["Manufacturer"].ToString())+"&amp;@model="+HttpUtility.UrlEncode(dr["model"].ToString())+"&amp;title=Computer model "+HttpUtility.UrlEncode(dr["Manufacturer"].ToString()) +" "+HttpUtility.UrlEncode(dr["model"].ToString()) +"\">" + HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>";
            break;

            case "reporttitle":
            // A row with a non-empty reportquery becomes a link to that report, with the
            // reportquery value also in the element ID. An empty reportquery leaves the title as
            // plain encoded text.
            if (dr["reportquery"].ToString() != ""){value = "<a class=\"replink\" href=\""+LS.General.PathPrefix()+"Report/report.aspx?det="+HttpUtility.UrlEncode(dr["reportquery"].ToString()) +"&amp;title=" + HttpUtility.UrlEncode(dr["Reporttitle"].ToString())+"\" id=\"name" + HttpUtility.HtmlAttributeEncode(dr["reportquery"].ToString()) + "\" >" + HttpUtility.HtmlEncode(dr["Reporttitle"]) + "</a>"; }
            else {value = HttpUtility.HtmlEncode(dr[col.ColumnName].ToString());}
            break;

            case "total":
            // Only when the request's det value is "all" does a total of -1 show as "error". In
            // every other case the number is shown as is.
            if (Request["det"]=="all" && dr["total"].ToString() == "-1") { value = "error";}
            else {value = HttpUtility.HtmlEncode(dr["total"].ToString());}
            break;

			default:
			// Any column without its own branch is shown as its HTML-encoded text.
			value = HttpUtility.HtmlEncode(dr[col.ColumnName].ToString());
			break;
			
}
}
catch(Exception) {
// Reached when a branch reads a column this table lacks, or when a helper call throws. The current
// column always exists, so this fallback lookup itself succeeds.
value = HttpUtility.HtmlEncode(dr[col.ColumnName].ToString());
}
// DateTime columns override whatever the switch produced and are formatted with the current user's
// DateTimeFormat. If the cast fails, for example on a DBNull cell, the empty catch keeps the
// earlier value.
if (col.DataType==System.Type.GetType("System.DateTime")) { try {value = HttpUtility.HtmlEncode(((DateTime)(dr[col.ColumnName])).ToString(LS.User.Current().DateTimeFormat));} catch {}}
// value is written as is, because each branch already encoded the parts that came from data.
__w.Write("\r\n                                    <td width=\"10\" valign=\"top\">" + value + "</td>\r\n\r\n                              ");

      }
      }
      // Two empty cells close the row, matching the two trailing header cells; the last one is
      // 100% wide so the data columns stay compact.
      __w.Write("\r\n                          \r\n                              <td></td>\r\n                              <td width=\"100%\"></td>\r\n                          </tr>\r\n        \r\n                        ");
      }
      }
      // Closes the group table and writes the move controls. ">>" carries the removeFromgroup
      // class, and the two "<<" buttons are shown one at a time by the script. The hidden GID and
      // showFree inputs are the ones the script filled in, and the excluded section opens after
      // them.
      __w.Write("\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n    </div>\r\n\r\n</div>\r\n\r\n\r\n<div id=\"moveAssets\">\r\n    \r\n    <p><a class=\"btn removeFromgroup\" href=\"#\">&gt;&gt;</a></p>\r\n    <p><a id=\"addToGroup\" class=\"btn\" href=\"#\">&lt;&lt;</a></p>\r\n    <p><a id=\"addFreeToGroup\" class=\"btn\" href=\"#\">&lt;&lt;</a></p>\r\n    <input id=\"GID\" type=\"hidden\"/>\r\n    <input id=\"showFree\" type=\"hidden\"/>\r\n\r\n</div>\r\n\r\n<div id=\"notInGroup\">\r\n    \r\n    <h3 id=\"assetstitle\">Assets not in this group</h3>");
                // The button switches to the freeAssets view through its click handler in the
                // script.
                __w.Write("\r\n    <input id=\"ButtonFreeAssets\" type=\"button\" class=\"btn\" title=\"Show ass" +
                        "ets only in the default group\" value=\"Show unassigned\" />\r\n\r\n    <div id=\"a" +
                        "ssetstablewrapper\" >\r\n        <div class=\"scrollingarea\">\r\n                \r\n  " +
                        "          <table id=\"assetstable\" cellpadding=\"0\" cellspacing=\"0\" >\r\n        \r\n" +
                        "                <thead id=\"assetstablehead\">\r\n                    <tr>\r\n      " +
                        "                  ");
             // The excluded table repeats the group-table header logic on its own column set, so
             // its layout depends only on excluded.Columns.
             if (!excluded.Columns.Contains("icon")) { __w.Write("<th width=\"10\" style=\"padding:2px;\"></th>"); }
                __w.Write("\r\n                            <th></th>\r\n                            ");
                             // Same label rules as the group table: icon columns get an empty
                             // header, AssetID is skipped, and "Name" or "name" is removed from
                             // the rest.
                             foreach (DataColumn col in excluded.Columns) { if (col.ColumnName.ToLower()=="icon") { __w.Write("\r\n                                <th></th>\r\n                                "); } else if (col.ColumnName.ToLower() != "assetid") { __w.Write("<th>"); __w.Write(Regex.Replace(Regex.Replace(col.ColumnName.ToString(), "Name", ""), "name", "")); __w.Write("</th>"); } }
                __w.Write("\r\n                        <th></th>\r\n                        <th width=\"100%\">" +
                        "</th>\r\n                    </tr>\r\n                    <tr>\r\n                  " +
                        "      ");
                         if (!excluded.Columns.Contains("icon")) { __w.Write("<th width=\"10\" style=\"padding:2px;margin-top:2px\"><" +
                                                    "/th>"); }
                __w.Write("\r\n                        <th><input id=\"selectAllAssets\" class=\"headerCheckbox" +
                        "\" type=\"checkbox\" /></th>\r\n                        <th></th>\r\n                  " +
                        "      ");
 // Writes excluded.Columns.Count minus 2 filter boxes with class filtercol2, which the second
 // keyup handler binds to.
 for (int a = 2; a < excluded.Columns.Count; a++) {
                        __w.Write("\r\n                            <th><input class=\"reportsearchfield filtercol2\" type=\"text\" /></th>\r\n                        ");
 }
                __w.Write("\r\n                        <th></th>\r\n                        <th width=\"100%" +
                        "\"></th>\r\n                    </tr>\r\n                </thead>\r\n   \r\n          " +
                        "      <tbody>\r\n                    ");
// Body rows for excluded follow the group-table pattern, with an empty table giving an empty
// tbody.
if (excluded.Rows.Count > 0) {
int i = 0;
foreach (DataRow dr in excluded.Rows) {
__w.Write("\r\n\r\n                            <tr "); if (i++ % 2 == 0) {__w.Write("class=\"even\" ");} __w.Write(" >\r\n                    \r\n                                <td><input id=\"rCheckbox");
// The ID prefix "rCheckbox" and the class addCheckbox set these boxes apart from the group table's
// remove checkboxes.
__w.Write(HttpUtility.HtmlAttributeEncode(dr["AssetID"].ToString()));
__w.Write("\" class=\"addCheckbox\" type=\"checkbox\" /></td>\r\n\r\n                                ");
// Each cell is built by the same branch rules as in the group table, including the catch fallback
// and the DateTime override.
foreach (DataColumn col in excluded.Columns) {if (col.ColumnName.ToLower() != "assetid") {     string value = "";
try {
switch (col.ColumnName.ToLower())
{

    case "icon":
    value = "<img style=\"margin-top:2px;width:10px;height:10px;valign:top\" src=\"../../images/" + HttpUtility.HtmlAttributeEncode(dr[col.ColumnName].ToString())+"\" />";
    break;

     case "assetname":
    case "assetunique":
    value = "<a href=\"../../asset.aspx?AssetID=" + HttpUtility.UrlEncode(dr["AssetID"].ToString()) + "\" class=\"popup\" rel=\"" + HttpUtility.UrlEncode( dr["AssetID"].ToString() ) + "\">" + HttpUtility.HtmlEncode(LS.General.GetAssetID(dr[col.ColumnName].ToString())) + "</a>";
    break;

    case "not scanned":
    value = "<span class=\"lred\">Not scanned</span>";
    break;

    case "domain":
            value = "<a href=\""+LS.General.PathPrefix()+"Report/report.aspx?det=Web50getdomain&amp;title=Computers%20in%20domain%20" + HttpUtility.UrlEncode(dr[col.ColumnName].ToString()) + "&amp;@domain=" + HttpUtility.UrlEncode(dr[col.ColumnName].ToString()) + "\"> " + HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>"; 
     break;

    case "username":
    case "userdomain":
    case "displayname":
    // The user link takes its parameters from the username and userdomain columns, whichever of
    // the three user columns is being shown.
    value = "<a href=\"user.aspx?username="+HttpUtility.UrlEncode(dr["username"].ToString())+"&amp;userdomain="+HttpUtility.UrlEncode(dr["userdomain"].ToString())+"\"> " + HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>"; 
     break;

   
    case "publisher":
            value = "<a href=\""+LS.General.PathPrefix()+"Report/report.aspx?det=Web50FindSoftwareByPublisher&amp;@publisher="+HttpUtility.UrlEncode(dr["publisher"].ToString())+"&amp;title=Software by publisher "+HttpUtility.UrlEncode(dr["publisher"].ToString())+"\"> " + HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>"; 
     break;

        	case "message":
			value = LS.Strings.Replace(LS.Strings.Replace(HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()),"\r\n\r\n","<br>"),"\n","<br>");
			break;

			case "source":
            value = HttpUtility.HtmlEncode(LS.Strings.Replace(dr[col.ColumnName].ToString(),"Microsoft-Windows-",""));	
            break;

             case "ou":
            value = HttpUtility.HtmlEncode(LS.Strings.Replace(dr[col.ColumnName].ToString(),",",", "));	
            break;

            case "vendor":
            value = "<a href=\""+LS.General.PathPrefix()+"Report/report.aspx?det=Web50findbyvendor&amp;@vendor="+HttpUtility.UrlEncode(dr["Manufacturer"].ToString())+"&amp;title=Computer vendor "+HttpUtility.UrlEncode(dr["Manufacturer"].ToString())+"\">"+ HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>";            	
            break;

             case "iplocation":
            value = "<a href=\""+LS.General.PathPrefix()+"Report/report.aspx?det=web50get1iplocation&amp;@iplocation="+HttpUtility.UrlEncode(dr["iplocation"].ToString())+"&amp;title=IP Location "+HttpUtility.UrlEncode(dr["iplocation"].ToString())+"\"> " + HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>";            	
            break;

            case "model":
            value = "<a href=\""+LS.General.PathPrefix()+"Report/report.aspx?det=Web50findbyvendorandmodel&amp;@vendor="+HttpUtility.UrlEncode(dr["Manufacturer"].ToString())+"&amp;@model="+HttpUtility.UrlEncode(dr["model"].ToString())+"&amp;title=Computer model "+HttpUtility.UrlEncode(dr["Manufacturer"].ToString()) +" "+HttpUtility.UrlEncode(dr["model"].ToString()) +"\">" + HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>";
            break;

            case "reporttitle":
            if (dr["reportquery"].ToString() != ""){value = "<a class=\"replink\" href=\""+LS.General.PathPrefix()+"Report/report.aspx?det="+HttpUtility.UrlEncode(dr["reportquery"].ToString()) +"&amp;title=" + HttpUtility.UrlEncode(dr["Reporttitle"].ToString())+"\" id=\"name" + HttpUtility.HtmlAttributeEncode(dr["reportquery"].ToString()) + "\" >" + HttpUtility.HtmlEncode(dr["Reporttitle"]) + "</a>"; }
            else {value = HttpUtility.HtmlEncode(dr[col.ColumnName].ToString());}
            break;

            case "total":
            // Same rule as the group table: "error" only when det is "all" and the total is -1.
            if (Request["det"]=="all" && dr["total"].ToString() == "-1") { value = "error";}
            else {value = HttpUtility.HtmlEncode(dr["total"].ToString());}
            break;

			default:
			value = HttpUtility.HtmlEncode(dr[col.ColumnName].ToString());
			break;
			
}
}
catch(Exception) {
value = HttpUtility.HtmlEncode(dr[col.ColumnName].ToString());
}
// The user's date format replaces the switch result for DateTime columns, and a failed cast keeps
// that result.
if (col.DataType==System.Type.GetType("System.DateTime")) { try {value = HttpUtility.HtmlEncode(((DateTime)(dr[col.ColumnName])).ToString(LS.User.Current().DateTimeFormat));} catch {}}
__w.Write("\r\n                                    <td width=\"10\" valign=\"top\">" + value + "</td>\r\n\r\n                                ");

      }
      }
      // Two closing cells per row match the two trailing header cells of this table.
      __w.Write("\r\n                                <td></td>\r\n                                <td width=\"100%\"></td>\r\n                            </tr>\r\n        \r\n\r\n                        ");
      }
      }
      // Closes the excluded table and opens the freeAssets section. The startup script shows or
      // hides it from showFree, together with the excluded section.
      __w.Write("\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n    </div>\r\n    \r\n</div>\r\n\r\n<div id=\"assetsWitchNoGroup\">\r\n    \r\n    <h3 id=\"freeassetstitle\">Only in the default group</h3>");
                // The button switches back to the excluded view and sets showFree to "false"
                // through its click handler.
                __w.Write("\r\n    <input id=\"ButtonNotInGroup\" type=\"button\" class=\"btn\" title=\"Show assets n" +
                        "ot in this group\" value=\"Not in this group\" />\r\n    \r\n    <div id=\"freeassets" +
                        "tablewrapper\" >\r\n        <div class=\"scrollingarea\">\r\n                \r\n        " +
                        "    <table id=\"freeassetstable\" cellpadding=\"0\" cellspacing=\"0\" >\r\n        " +
                        "\r\n                <thead id=\"freeassetstablehead\">\r\n                    <tr" +
                        ">\r\n                        ");
             // The freeAssets header follows the same rules, using freeAssets.Columns for the icon
             // check and labels.
             if (!freeAssets.Columns.Contains("icon")) { __w.Write("<th width=\"10\" style=\"padding:2px;\"></th>"); }
                __w.Write("\r\n                            <th></th>\r\n                            ");
                             foreach (DataColumn col in freeAssets.Columns) { if (col.ColumnName.ToLower()=="icon") { __w.Write("\r\n                                <th></th>\r\n                                "); } else if (col.ColumnName.ToLower() != "assetid") { __w.Write("<th>"); __w.Write(Regex.Replace(Regex.Replace(col.ColumnName.ToString(), "Name", ""), "name", "")); __w.Write("</th>"); } }
                __w.Write("\r\n                        <th></th>\r\n                        <th width=\"100%\">" +
                        "</th>\r\n                    </tr>\r\n                    <tr>\r\n                  " +
                        "      ");
                         if (!freeAssets.Columns.Contains("icon")) { __w.Write("<th width=\"10\" style=\"padding:2px;margin-top:2px\"><" +
                                                    "/th>"); }
                __w.Write("\r\n                        <th><input id=\"selectAllFree\" class=\"headerCheckbox" +
                        "\" type=\"checkbox\" /></th>\r\n                        <th></th>\r\n                  " +
                        "      ");
                         // Writes freeAssets.Columns.Count minus 2 filter boxes with class
                         // filtercol3, bound to the third keyup handler.
                         for (int a = 2; a < freeAssets.Columns.Count; a++) {
                                __w.Write("\r\n                            <th><input class=\"reportsearchfield filtercol3\" type=\"text\"/></th>\r\n                        ");
                         }
                __w.Write("\r\n                        <th></th>\r\n                        <th width=\"100%" +
                        "\"></th>\r\n                    </tr>\r\n                </thead>\r\n   \r\n          " +
                        "      <tbody id=\"freeassetstablebody\">\r\n                    ");
// Rows are written only when freeAssets has any, so an empty table leaves an empty tbody.
if (freeAssets.Rows.Count > 0) {
int i = 0;
foreach (DataRow dr in freeAssets.Rows) {
__w.Write("\r\n\r\n                            <tr "); if (i++ % 2 == 0) {__w.Write("class=\"even\" ");} __w.Write(" >\r\n                    \r\n                                <td><input id=\"rCheckbox2");
// These checkboxes use the ID prefix "rCheckbox2" and class addFreeCheckbox, which the third
// select-all handler targets.
__w.Write(HttpUtility.HtmlAttributeEncode(dr["AssetID"].ToString()));
__w.Write("\" class=\"addFreeCheckbox\" type=\"checkbox\" /></td>\r\n\r\n                                ");
// Cells follow the same branch rules as the other two tables, keyed on the lower-cased column
// name.
foreach (DataColumn col in freeAssets.Columns) {if (col.ColumnName.ToLower() != "assetid") {     string value = "";
try {
switch (col.ColumnName.ToLower())
{

    case "icon":
    value = "<img style=\"margin-top:2px;width:10px;height:10px;valign:top\" src=\"../../images/" + HttpUtility.HtmlAttributeEncode(dr[col.ColumnName].ToString())+"\" />";
    break;

     case "assetname":
    case "assetunique":
    value = "<a href=\"../../asset.aspx?AssetID=" + HttpUtility.UrlEncode(dr["AssetID"].ToString()) + "\" class=\"popup\" rel=\"" + HttpUtility.UrlEncode( dr["AssetID"].ToString() ) + "\">" + HttpUtility.HtmlEncode(LS.General.GetAssetID(dr[col.ColumnName].ToString())) + "</a>";
    break;

    case "not scanned":
    value = "<span class='lred'>Not scanned</span>";
    break;

    case "domain":
            value = "<a href=\""+LS.General.PathPrefix()+"Report/report.aspx?det=Web50getdomain&amp;title=Computers%20in%20domain%20" + HttpUtility.UrlEncode(dr[col.ColumnName].ToString()) + "&amp;@domain=" + HttpUtility.UrlEncode(dr[col.ColumnName].ToString()) + "\"> " + HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>"; 
     break;

    case "username":
    case "userdomain":
    case "displayname":
    value = "<a href=\"user.aspx?username="+HttpUtility.UrlEncode(dr["username"].ToString())+"&amp;userdomain="+HttpUtility.UrlEncode(dr["userdomain"].ToString())+"\"> " + HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>"; 
     break;

   
    case "publisher":
            value = "<a href=\""+LS.General.PathPrefix()+"Report/report.aspx?det=Web50FindSoftwareByPublisher&amp;@publisher="+HttpUtility.UrlEncode(dr["publisher"].ToString())+"&amp;title=Software by publisher "+HttpUtility.UrlEncode(dr["publisher"].ToString())+"\"> " + HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>"; 
     break;

        	case "message":
			value = LS.Strings.Replace(LS.Strings.Replace(HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()),"\r\n\r\n","<br>"),"\n","<br>");
			break;

			case "source":
            value = HttpUtility.HtmlEncode(LS.Strings.Replace(dr[col.ColumnName].ToString(),"Microsoft-Windows-",""));	
            break;

             case "ou":
            value = HttpUtility.HtmlEncode(LS.Strings.Replace(dr[col.ColumnName].ToString(),",",", "));	
            break;

            case "vendor":
            value = "<a href=\""+LS.General.PathPrefix()+"Report/report.aspx?det=Web50findbyvendor&amp;@vendor="+HttpUtility.UrlEncode(dr["Manufacturer"].ToString())+"&amp;title=Computer vendor "+HttpUtility.UrlEncode(dr["Manufacturer"].ToString())+"\">"+ HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>";            	
            break;

             case "iplocation":
            value = "<a href=\""+LS.General.PathPrefix()+"Report/report.aspx?det=web50get1iplocation&amp;@iplocation="+HttpUtility.UrlEncode(dr["iplocation"].ToString())+"&amp;title=IP Location "+HttpUtility.UrlEncode(dr["iplocation"].ToString())+"\"> " + HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>";            	
            break;

            case "model":
            value = "<a href=\""+LS.General.PathPrefix()+"Report/report.aspx?det=Web50findbyvendorandmodel&amp;@vendor="+HttpUtility.UrlEncode(dr["Manufacturer"].ToString())+"&amp;@model="+HttpUtility.UrlEncode(dr["model"].ToString())+"&amp;title=Computer model "+HttpUtility.UrlEncode(dr["Manufacturer"].ToString()) +" "+HttpUtility.UrlEncode(dr["model"].ToString()) +"\">" + HttpUtility.HtmlEncode(dr[col.ColumnName].ToString()) + "</a>";
            break;

            case "reporttitle":
            if (dr["reportquery"].ToString() != ""){value = "<a class=\"replink\" href=\""+LS.General.PathPrefix()+"Report/report.aspx?det="+HttpUtility.UrlEncode(dr["reportquery"].ToString()) +"&amp;title=" + HttpUtility.UrlEncode(dr["Reporttitle"].ToString())+"\" id=\"name" + HttpUtility.HtmlAttributeEncode(dr["reportquery"].ToString()) + "\" >" + HttpUtility.HtmlEncode(dr["Reporttitle"]) + "</a>"; }
            else {value = HttpUtility.HtmlEncode(dr[col.ColumnName].ToString());}
            break;

            case "total":
            // Same total rule: "error" is shown only for -1 when det is "all".
            if (Request["det"]=="all" && dr["total"].ToString() == "-1") { value = "error";}
            else {value = HttpUtility.HtmlEncode(dr["total"].ToString());}
            break;

			default:
			value = HttpUtility.HtmlEncode(dr[col.ColumnName].ToString());
			break;
			
}
}
catch(Exception) {
value = HttpUtility.HtmlEncode(dr[col.ColumnName].ToString());
}
// Same DateTime override with the user's format; a failed cast keeps the switch result.
if (col.DataType==System.Type.GetType("System.DateTime")) { try {value = HttpUtility.HtmlEncode(((DateTime)(dr[col.ColumnName])).ToString(LS.User.Current().DateTimeFormat));} catch {}}
__w.Write("\r\n                                    <td width=\"10\" valign=\"top\">" + value + "</td>\r\n\r\n                                ");

      }
      }
      __w.Write("\r\n                                <td></td>\r\n                                <td width=\"100%\"></td>\r\n                            </tr>\r\n        \r\n\r\n                        ");
      }
      }
      // Closes the freeAssets table and its section, ending the fragment with no page-level html
      // or body tags.
      __w.Write("\r\n                </tbody>\r\n            </table>\r\n        </div>\r\n    </div> \r\n</div>\r\n");

        }
        
        /// <summary>
        /// Order matters: the control tree, with the render delegate, must exist before the page
        /// lifecycle runs. Dependencies are attached next. ValidateInput comes last so that Request
        /// values read during rendering, such as free, GID and det, are checked when first
        /// accessed.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.configuration_assetgroups_getgroupcurrent_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed number that the framework uses to identify this page type.
            return 1699901049;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
