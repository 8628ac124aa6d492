/*
 * Renders a SQL Server license-compliance report as HTML written straight to the response inside a
 * master page. FrameworkInitialize binds the master page's HeadContent and MainContent
 * placeholders to two render delegates. RenderHeadContent emits the styles and the jQuery that
 * drives tab switching and row expansion. RenderMainContent reads the three DataTables declared on
 * the licensecalsSQL partial class. It writes a "Missing licenses" tab plus one tab per license
 * type, then one table per type. Each type table has a header row per license, hidden server rows
 * beneath it and a totals row. The client script links each tab to its table by a shared numeric
 * id suffix, so the numbering on the server and in the script must stay in step.
 */
using System;
using LS;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class licensecalsSQL
{
    /// <summary>
    /// Row i supplies the label for tab tabnr{i+1}. The body loop pairs that tab with
    /// typetable{i+1}, built from dscomputers rows whose TypeID equals i+1. Type ids are therefore
    /// expected to run 1..N in the same order as these rows. Only the LicenseTypeName column is
    /// read.
    /// </summary>
    public DataTable licenseTypes = new DataTable("LicenseTypes");
    /// <summary>
    /// Each row becomes one line of the "Missing licenses" table, reading the Name, AssetID and
    /// AssetName columns. When the table is empty, no typetable0 is written and the client script
    /// removes the matching tab.
    /// </summary>
    public DataTable missingLicenses = new DataTable();
    /// <summary>
    /// Read through one forward-moving cursor, so rows must be ordered by TypeID ascending. Within
    /// a type they must be grouped by LicenseID, and within a license by Name. Rows of a type that
    /// appear after a later type has started are not rendered.
    /// </summary>
    public DataTable dscomputers = new DataTable();
}

namespace ASP
{
    /// <summary>
    /// Produces all of its markup through render delegates writing literal HTML, not through server
    /// controls. The data tables it draws come from the inherited licensecalsSQL part.
    /// </summary>
    public class software_licenses_licensecalcsql_aspx : global::licensecalsSQL, System.Web.IHttpHandler
    {
        public software_licenses_licensecalcsql_aspx()
        {
            // ASP.NET uses this app-relative path to resolve "~" references, such as the master
            // page file set during initialization.
            AppRelativeVirtualPath = "~/Software/licenses/licensecalcSQL.aspx";
        }

        /// <summary>
        /// Calls LS.General.PathPrefix() on every access, with no caching. It is prepended to every
        /// image, script and page URL written below.
        /// </summary>
        private static string PathPrefix
        {
            get { return LS.General.PathPrefix(); }
        }

        /// <summary>
        /// Re-evaluated on each access. It switches both the server markup and the emitted script
        /// between the CSS-variable styling and the image-based tab borders.
        /// </summary>
        private static bool DarkMode
        {
            get { return LS.User.Current().DarkMode; }
        }

        /// <summary>
        /// Converts a cell to an int and treats an empty string as 0. DBNull.Value.ToString()
        /// returns an empty string, so database nulls also count as 0: "" gives 0 and "12" gives
        /// 12. Non-numeric text makes int.Parse throw FormatException.
        /// </summary>
        private static int ParseCount(object value)
        {
            string text = value.ToString();
            return string.IsNullOrEmpty(text) ? 0 : int.Parse(text);
        }

        protected override void FrameworkInitialize()
        {
            // The base call runs first so that the content templates and literal controls added
            // below attach to an initialized page.
            base.FrameworkInitialize();
            ContentType = "text/html";
            MasterPageFile = "~/Software/Software.master";
            ResponseEncoding = "utf-8";
            // View state and event validation are switched off. Nothing on this page posts back;
            // it only writes markup.
            EnableViewState = false;
            EnableEventValidation = false;
            InitializeCulture();
            // Each CompiledTemplateBuilder fills the named master-page placeholder by calling its
            // render method at render time. The data tables are therefore read only when the page
            // renders.
            AddContentTemplate("HeadContent", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderHeadContent)));
            AddContentTemplate("MainContent", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderMainContent)));
            ((IParserAccessor)this).AddParsedSubObject(new LiteralControl("\r\n"));
            ((IParserAccessor)this).AddParsedSubObject(new LiteralControl("\r\n"));
            // Request.ValidateInput enables request validation for the form, query string and
            // cookie collections. The check takes effect when those collections are next read.
            Request.ValidateInput();
        }

        private void RenderHeadContent(HtmlTextWriter writer, Control container)
        {
            // Writes the title and favicon, then the sortable-table script. The web version is
            // HTML-encoded into that script's query string, so the script URL changes whenever the
            // version does.
            writer.Write("\r\n    <title>SQL Server license compliance | Software</title>\r\n    <link href=\"");
            writer.Write(PathPrefix);
            writer.Write("images/report.png\" rel=\"icon\" type=\"image/png\" />\r\n    <script src=\"");
            writer.Write(PathPrefix);
            writer.Write("js/sorttable.js?");
            writer.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            writer.Write("\" type=\"text/javascript\"></script>\r\n    <style type=\"text/css\">\r\n         #SelectTypeTabs {\r\n            background-color: var(--surface-tertiary);\r\n            margin-left: -9px;\r\n            padding-top: 5px;\r\n            margin-top: 0px;\r\n            float: left;\r\n            height: 21px;\r\n            margin-left: 1px;\r\n         }\r\n         #SelectTypeTabs > div > div > div {\r\n            ");
            // Dark mode gives the tab cells a rounded grey border; the light theme relies on image
            // strips instead.
            if (DarkMode)
            {
                writer.Write("\r\n                border-top-left-radius: 5px;\r\n                border-top-right-radius: 5px;\r\n                border: solid 1px gray;\r\n                border-bottom: none;\r\n            ");
            }
            // Clicking a tab takes the trailing digits of the anchor's id, so tabnr3 gives 3. It
            // then hides every .typetable and shows typetable3, which is why tab ids and table ids
            // must share their suffixes.
            writer.Write("\r\n         }\r\n         .tabsblock {\r\n            margin-left: 9px;\r\n            float: left;\r\n            padding-right: 25px;\r\n            margin-top: 10px;\r\n         }         \r\n         .hidden {\r\n             display: none;\r\n         }\r\n         #contentSite \r\n         {\r\n            padding-left: 0px!important;   \r\n         }\r\n         .expandrow, .collapserow, .expandallrows, .collapseallrows\r\n         {\r\n            cursor: pointer;   \r\n         }\r\n    </style>\r\n    \r\n    <script type=\"text/javascript\">\r\n\r\n        $(document).on('click', '#SelectTypeTabs a', function (e) {\r\n            e.preventDefault();\r\n            var type = $(this).attr('id').match(/\\d+$/);\r\n            $('.typetable').each(function () {\r\n                $(this).css('display', 'none');\r\n            });\r\n            $('#typetable' + type).css('display', '');\r\n\r\n            ");
            if (DarkMode)
            {
                writer.Write("\r\n                $('#SelectTypeTabs a.selected').parent().css({ 'background': 'var(--global-dark-50)' });\r\n                $(this).parent().css({ 'background': 'var(--global-dark-7)' });\r\n            ");
            }
            else
            {
                // In the light theme, the three image cells around the previously selected tab go
                // back to the grey images and the cells around the clicked tab switch to the white
                // ones. The selected class then moves to the clicked tab.
                writer.Write("\r\n                $('#SelectTypeTabs a.selected').parent().css({ 'background-image': 'url(");
                writer.Write(PathPrefix);
                writer.Write("images/tabback.png)', 'border-color': '#cccccc' });\r\n                $('#SelectTypeTabs a.selected').parent().prev().css({ 'background-image': 'url(");
                writer.Write(PathPrefix);
                writer.Write("images/tabl.png)', 'border-color': '#cccccc' });\r\n                $('#SelectTypeTabs a.selected').parent().next().css({ 'background-image': 'url(");
                writer.Write(PathPrefix);
                writer.Write("images/tabr.png)', 'border-color': '#cccccc' });\r\n                $('#SelectTypeTabs a.selected').removeClass('selected');\r\n\r\n                $(this).parent().css({ 'background-image': 'url(");
                writer.Write(PathPrefix);
                writer.Write("images/tabbackw.png)', 'border-color': '#ffffff' });\r\n                $(this).parent().prev().css({ 'background-image': 'url(");
                writer.Write(PathPrefix);
                writer.Write("images/tablw.png)', 'border-color': '#ffffff' });\r\n                $(this).parent().next().css({ 'background-image': 'url(");
                writer.Write(PathPrefix);
                writer.Write("images/tabrw.png)', 'border-color': '#ffffff' });\r\n            ");
            }
            // On load, only typetable0 is made sortable. The loop checks ids 0 to 5: it removes
            // the tab of any missing table, then shows and highlights the first table that exists.
            // With no missing-licenses rows, for example, the tabnr0 tab is removed and typetable1
            // is shown first.
            writer.Write("\r\n            $(this).addClass('selected');\r\n        });\r\n\r\n        $(document).ready(function () {\r\n            $(\"#navigationLeft a#licenseSQL\").addClass(\"active\");\r\n            try { sorttable.makeSortable($('#typetable0 > table')[0]); } catch (e) { }\r\n\r\n            $('.typetable').each(function () {\r\n                $(this).css('display', 'none');\r\n            });\r\n\r\n            var tabset = false;\r\n            for (var i = 0; i < 6; i++) {\r\n                if ($('#typetable' + i).length == 0) $('#tabnr' + i).parent().parent().remove();\r\n                else if (!tabset) {\r\n                    tabset = true;\r\n                    $('#typetable' + i).css('display', '');\r\n                    ");
            if (DarkMode)
            {
                writer.Write("\r\n                        $('#tabnr' + i).parent().css({ 'background': 'var(--global-dark-7)' });\r\n                    ");
            }
            else
            {
                writer.Write("\r\n                        $('#tabnr' + i).parent().css({ 'backgroundImage': 'url(");
                writer.Write(PathPrefix);
                writer.Write("images/tabbackw.png)', 'border-color': '#ffffff' });\r\n                        $('#tabnr' + i).parent().prev().css({ 'backgroundImage': 'url(");
                writer.Write(PathPrefix);
                writer.Write("images/tablw.png)', 'border-color': '#ffffff' });\r\n                        $('#tabnr' + i).parent().next().css({ 'backgroundImage': 'url(");
                writer.Write(PathPrefix);
                writer.Write("images/tabrw.png)', 'border-color': '#ffffff' });\r\n                    ");
            }
            // Each license header row carries class ne. Clicking its icon shows or hides the
            // following sibling rows up to the next ne row, so server rows must directly follow
            // their header and must not have that class. The totals row also carries ne, which
            // stops the walk at the end of a table.
            writer.Write("\r\n                    $('#tabnr' + i).addClass('selected');\r\n                }\r\n            }\r\n\r\n            $(document).on('click', '.expandrow', function (e) {\r\n                var row = $(this).parent().parent();\r\n                while (row.next() != undefined && row.next().is('tr') && !row.next().hasClass('ne')) {\r\n                    row = row.next();\r\n                    row.show();\r\n                }\r\n                $(this).attr('src', '");
            writer.Write(PathPrefix);
            writer.Write("images/collapse.gif');\r\n                $(this).attr('class', 'collapserow');\r\n            });\r\n\r\n            $(document).on('click', '.collapserow', function (e) {\r\n                var row = $(this).parent().parent();\r\n                while (row.next() != undefined && row.next().is('tr') && !row.next().hasClass('ne')) {\r\n                    row = row.next();\r\n                    row.hide();\r\n                }\r\n                $(this).attr('src', '");
            writer.Write(PathPrefix);
            // The expand-all icon climbs four levels to its table and shows every body row without
            // the ne class. It also switches each per-row icon to the collapse image and class, so
            // both icons stay consistent; collapse-all mirrors this.
            writer.Write("images/expand.gif');\r\n                $(this).attr('class', 'expandrow');\r\n            });\r\n\r\n            $(document).on('click', '.expandallrows', function (e) {\r\n                $(this).parent().parent().parent().parent().find('> tbody > tr:not(.ne)').show();\r\n                $(this).attr('class', 'collapseallrows');\r\n                $(this).attr('src', '");
            writer.Write(PathPrefix);
            writer.Write("images/collapse.gif');\r\n                $(this).parent().parent().parent().parent().find('.expandrow').attr('src', '");
            writer.Write(PathPrefix);
            writer.Write("images/collapse.gif');\r\n                $(this).parent().parent().parent().parent().find('.expandrow').attr('class', 'collapserow');\r\n            });\r\n\r\n            $(document).on('click', '.collapseallrows', function (e) {\r\n                $(this).parent().parent().parent().parent().find('> tbody > tr:not(.ne)').hide();\r\n                $(this).attr('class', 'expandallrows');\r\n                $(this).attr('src', '");
            writer.Write(PathPrefix);
            writer.Write("images/expand.gif');\r\n                $(this).parent().parent().parent().parent().find('.collapserow').attr('src', '");
            writer.Write(PathPrefix);
            writer.Write("images/expand.gif');\r\n                $(this).parent().parent().parent().parent().find('.collapserow').attr('class', 'expandrow');\r\n            });\r\n        });\r\n    </script>\r\n\r\n");
        }

        /// <summary>
        /// Writes the report header with the Excel export link, then the tab strip and the
        /// missing-licenses table. After those come one table per license type and a closing script
        /// that fills in the item count.
        /// </summary>
        private void RenderMainContent(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n    ");
            // Written into the nrOfItems span by the script at the end of this method.
            int itemCount = 0;
            writer.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        <tr>\r\n            <td valign=\"top\" id=\"configcontenttable\"><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n              <tr >\r\n                <td class=\"lijntje\"><div class=\"compback\">\r\n                  <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                    <tr>\r\n                      <td><img src=\"");
            writer.Write(PathPrefix);
            writer.Write("images/license48.png\" width=\"48\" height=\"48\" hspace=\"14\" vspace=\"2\" /></td>\r\n                      <td><table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                        <tr>\r\n                          <td class=\"lijntje\"><span class=\"bigt\">SQL Server license compliance</span></td>\r\n                        </tr>\r\n                        <tr>\r\n                          <td><span id=\"nrOfItems\"></span> items found</td>\r\n                        </tr>\r\n                      </table></td>\r\n                      <td>\r\n                        <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"margin-left: 30px;\">\r\n                            <tr>\r\n                                <td><a class=\"btn\" href=\"");
            writer.Write(PathPrefix);
            writer.Write("exportlicenses.aspx?type=sql\" title=\"Export to Excel\"><img src=\"");
            writer.Write(PathPrefix);
            writer.Write("images/excel.png\" width=\"16\" height=\"16\" />&nbsp;Export to Excel</a>\r\n                            </td>\r\n                            </tr>\r\n                        </table>\r\n                      </td>\r\n                    </tr>\r\n                  </table>\r\n                </div></td>\r\n              </tr>\r\n              <tr class=\"tabsblock\">\r\n                    <td id=\"SelectTypeTabs\">\r\n                                    <div style=\"float:left; margin-left: -1px;\">\r\n                                        <div style=\"width: 2px; float: left;\"></div>\r\n\r\n                                        ");

            // tabIndex starts at -1, so the first tab is "Missing licenses" with id tabnr0 and row
            // i follows as tabnr{i+1}. With 3 license types, for example, tabs tabnr0 to tabnr3
            // are written. Tabs are written even when their table will be absent; the client
            // script removes those.
            for (int tabIndex = -1; tabIndex < licenseTypes.Rows.Count; tabIndex++)
            {
                object tabTitle = tabIndex > -1 ? licenseTypes.Rows[tabIndex]["LicenseTypeName"] : "Missing licenses";
                writer.Write("\r\n\r\n                                            <div style=\"float: left;margin-bottom: 2px;\">\r\n\r\n                                                ");
                if (DarkMode)
                {
                    writer.Write("\r\n                                                    <div style=\"float:left;height:18px;background: var(--global-dark-50);padding:3px 5px 0px 5px;\">\r\n                                                        <a style=\"cursor: pointer; margin-left: 2px;margin-right:2px;\" href=\"#\" id=\"tabnr");
                    // The boxed int makes the call use HtmlEncode(object) for the numeric id
                    // suffix.
                    writer.Write(HttpUtility.HtmlEncode((object)(tabIndex + 1)));
                    writer.Write("\">\r\n                                                            <span>");
                    writer.Write(HttpUtility.HtmlEncode(tabTitle));
                    writer.Write("</span> \r\n                                                        </a>\r\n                                                    </div>\r\n                                                ");
                }
                else
                {
                    writer.Write("\r\n                                                    <div style=\"float: left; margin-left: 4px;\"><img src=\"");
                    writer.Write(PathPrefix);
                    writer.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\" width=\"3\"></div>\r\n                                                    <div style=\"float:left;height:18px;background-image:url(");
                    writer.Write(PathPrefix);
                    writer.Write("images/tabback.png);border-bottom:1px solid #cccccc;padding:3px 5px 0px 5px;\">\r\n                                                        <a style=\"cursor: pointer; margin-left: 2px;margin-right:2px;\" href=\"#\" id=\"tabnr");
                    writer.Write(HttpUtility.HtmlEncode((object)(tabIndex + 1)));
                    writer.Write("\">\r\n                                                            <span>");
                    writer.Write(HttpUtility.HtmlEncode(tabTitle));
                    writer.Write("</span> \r\n                                                        </a>\r\n                                                    </div>\r\n                                                    <div style=\"float: left;\"><img src=\"");
                    writer.Write(PathPrefix);
                    writer.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"></div>\r\n                                                ");
                }
                writer.Write("\r\n                                            </div>\r\n\r\n                                        ");
            }

            writer.Write("\r\n                                        \r\n                                    </div>\r\n                            <div class=\"clearall\"></div>     \r\n                    </td>\r\n              </tr>\r\n              <tr>\r\n                ");

            // This table is emitted only when there are missing-license rows. Its id typetable0
            // pairs it with the tabnr0 tab.
            if (missingLicenses.Rows.Count > 0)
            {
                writer.Write("\r\n                       <td style=\"float: left; width: 100%; margin-top: 10px;\" id=\"typetable0\" class=\"typetable\">\r\n                            <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                                <tr>\r\n                                      <td valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n                                      <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap; cursor: pointer;\">Server Name</td>\r\n                                      <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap; cursor: pointer;\">Asset Name</td>\r\n                                      <td width=\"100%\" align=\"right\" valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n                                </tr>\r\n                                ");
                foreach (DataRow missingRow in missingLicenses.Rows)
                {
                    // The server name goes URL-encoded into the report link's query string twice,
                    // as the name and in the title. It is HTML-encoded as the visible link text.
                    string serverName = missingRow["Name"].ToString();
                    writer.Write("\r\n                                       <tr class=\"ne\">\r\n                                            <td><img src=\"");
                    writer.Write(PathPrefix);
                    writer.Write("images/sqlserver16.png\" width=\"10\" height=\"10\" /></td>\r\n                                            <td align=\"left\" class=\"lef\" style=\"white-space: nowrap\"><a href=\"");
                    writer.Write(PathPrefix);
                    writer.Write("Report/report.aspx?det=Web50FindSQLServerFull&amp;@name=");
                    writer.Write(HttpUtility.UrlEncode(serverName));
                    writer.Write("&amp;title=SQL Server report for ");
                    writer.Write(HttpUtility.UrlEncode(serverName));
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode(missingRow["Name"]));
                    writer.Write("</a></td>\r\n                                            <td align=\"left\" class=\"lef\" style=\"white-space: nowrap\"><a class=\"popup\" rel=\"");
                    // AssetID is HTML-encoded into both the rel attribute of the popup link and
                    // the asset.aspx link.
                    writer.Write(HttpUtility.HtmlEncode(missingRow["AssetID"]));
                    writer.Write("\" href=\"");
                    writer.Write(PathPrefix);
                    writer.Write("asset.aspx?assetid=");
                    writer.Write(HttpUtility.HtmlEncode(missingRow["AssetID"]));
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode(missingRow["AssetName"]));
                    writer.Write("</a></td>\r\n                                            <td></td>\r\n                                        </tr>\r\n                                   ");
                }
                writer.Write("\r\n                                \r\n                            </table>\r\n                        </td>\r\n                   ");
            }

            // Index of the first dscomputers row not yet rendered. It carries over from one type
            // to the next, so the whole table is scanned only once.
            int typeStart = 0;
            for (int typeId = 1; typeId < licenseTypes.Rows.Count + 1; typeId++)
            {
                // A type table is written only when the row at the cursor carries that TypeID;
                // otherwise the type is skipped and the cursor stays put. For rows with TypeIDs
                // 1,1,3, type 1 renders rows 0 and 1 and leaves typeStart at 2. Type 2 then finds
                // TypeID 3 and is skipped, and type 3 renders row 2.
                if (dscomputers.Rows.Count <= typeStart || dscomputers.Rows[typeStart]["TypeID"].ToString() != typeId.ToString())
                {
                    continue;
                }

                writer.Write("\r\n                    <td style=\"float: left; width: 100%; margin-top: 10px;\" id=\"typetable");
                writer.Write(HttpUtility.HtmlEncode((object)typeId));
                writer.Write("\" class=\"typetable\">\r\n                      <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                        <thead>\r\n                            <tr>\r\n                                  <td valign=\"middle\" class=\"tblcell\"><img class=\"expandallrows\" alt=\"\" align=\"absbottom\" src=\"");
                writer.Write(PathPrefix);
                writer.Write("images/expand.gif\"/></td>\r\n                                  <td valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n                                  <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Server Group Name</td>\r\n                              ");
                // Types 1 and 4 get per-server columns, and every type except 1 gets per-unit
                // columns. Type 4 therefore shows both sets, while type 1 shows servers only.
                if (typeId == 1 || typeId == 4)
                {
                    writer.Write("<td align=\"right\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\"># Price/Server</td>\r\n                                    <td align=\"right\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\"># Servers In use </td>\r\n                                    <td align=\"right\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\"># Servers Purch.</td>\r\n                                    <td align=\"right\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\"># Servers Missing</td>\r\n                              ");
                }
                if (typeId != 1)
                {
                    string unitName;
                    // Labels the per-unit columns, for example "Cores In use". Any type id outside
                    // 2 to 4 falls to "Month".
                    switch (typeId)
                    {
                        case 2:
                            unitName = "Processor";
                            break;
                        case 3:
                            unitName = "Core";
                            break;
                        case 4:
                            unitName = "CAL";
                            break;
                        default:
                            unitName = "Month";
                            break;
                    }
                    writer.Write("\r\n                                    <td align=\"right\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\"># Price/");
                    writer.Write(HttpUtility.HtmlEncode(unitName));
                    writer.Write("</td>\r\n                                    <td align=\"right\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\"># ");
                    writer.Write(HttpUtility.HtmlEncode(unitName));
                    writer.Write("s In use</td>\r\n                                    <td align=\"right\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\"># ");
                    writer.Write(HttpUtility.HtmlEncode(unitName));
                    writer.Write("s Purch.</td>\r\n                                    <td align=\"right\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\"># ");
                    writer.Write(HttpUtility.HtmlEncode(unitName));
                    writer.Write("s Missing</td>\r\n                                ");
                }
                writer.Write("\r\n                                <td align=\"right\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Total </td>\r\n                                <td align=\"right\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Owner</td>\r\n                                <td align=\"right\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Contact</td>\r\n                                <td width=\"100%\" align=\"right\" valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n                            </tr>\r\n                        </thead>\r\n                        <tbody>\r\n                            ");

                // These per-type totals restart at each type table: missing units, missing
                // servers, and the summed cost of everything missing.
                int unitsMissingTotal = 0;
                int serversMissingTotal = 0;
                decimal totalCost = decimal.Zero;
                // Together these mark group boundaries in the sorted rows. A new LicenseID opens a
                // header row, and a new server name within a license adds a detail row.
                string lastLicenseId = "0";
                string lastServerName = "";

                for (int rowIndex = typeStart; rowIndex < dscomputers.Rows.Count; rowIndex++)
                {
                    DataRow row = dscomputers.Rows[rowIndex];
                    // At the first row of another type, the cursor is saved there and this type's
                    // table closes. If the rows run out first, typeStart keeps its earlier value
                    // and later types are skipped at the check above.
                    if (row["TypeID"].ToString() != typeId.ToString())
                    {
                        typeStart = rowIndex;
                        break;
                    }

                    string licenseId = row["LicenseID"].ToString();
                    // Counts and prices come only from the first row of each LicenseID group.
                    // Later rows of the same license add server detail rows only.
                    if (lastLicenseId != licenseId)
                    {
                        int serversInUse = ParseCount(row["ServersInUse"]);
                        int serversPurchased = ParseCount(row["ServersPurchased"]);
                        int serversMissing = ParseCount(row["ServersMissing"]);
                        // Prices are parsed with double.Parse and have no empty-string default. An
                        // empty or DBNull price throws FormatException, unlike the counts read
                        // through ParseCount.
                        double pricePerServer = double.Parse(row["PricePerServer"].ToString());
                        int purchased = ParseCount(row["Purchased"]);
                        int inUse = ParseCount(row["InUse"]);
                        int missing = ParseCount(row["Missing"]);
                        double pricePerTerm = double.Parse(row["PricePerTerm"].ToString());
                        decimal termCost = decimal.Zero;
                        decimal serverCost = decimal.Zero;

                        writer.Write("\r\n                            <tr class=\"ne\">\r\n                            ");
                        bool hasMissing = false;
                        writer.Write("\r\n                                <td><img class=\"expandrow\" alt=\"\" align=\"absbottom\" src=\"");
                        writer.Write(PathPrefix);
                        writer.Write("images/expand.gif\"/></td>\r\n                                <td width=\"10\" align=\"center\" valign=\"middle\" class=\"stippel\">\r\n                                    ");
                        // The OK icon appears only when neither units nor servers are missing. Any
                        // positive missing count sets hasMissing, which also wraps the license
                        // name in the red span.
                        if (missing <= 0 && serversMissing <= 0)
                        {
                            writer.Write("\r\n                                    <img src=\"");
                            writer.Write(PathPrefix);
                            writer.Write("images/ok.png\" width=\"10\" height=\"10\" hspace=\"1\"/>\r\n                                    ");
                        }
                        else
                        {
                            hasMissing = true;
                            writer.Write("\r\n                                    <img src=\"");
                            writer.Write(PathPrefix);
                            writer.Write("images/nok.png\" width=\"10\" height=\"10\" hspace=\"1\"/>\r\n                                    ");
                        }
                        writer.Write("\r\n                                </td>\r\n                              <td class=\"stippel\" style=\"white-space: nowrap\"><strong>");
                        if (hasMissing)
                        {
                            writer.Write("<span class=\"rred\">");
                        }
                        writer.Write(HttpUtility.HtmlEncode(row["license"]));
                        if (hasMissing)
                        {
                            writer.Write("</span>");
                        }
                        writer.Write("</strong></td>\r\n                              ");

                        if (typeId == 1 || typeId == 4)
                        {
                            writer.Write("\r\n                                    <td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
                            writer.Write(pricePerServer.ToString("C"));
                            writer.Write("</td>\r\n                                    <td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
                            writer.Write(HttpUtility.HtmlEncode((object)serversInUse));
                            writer.Write("</td> \r\n                                    <td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
                            writer.Write(HttpUtility.HtmlEncode((object)serversPurchased));
                            writer.Write("</td> \r\n                                    <td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">\r\n                                        ");
                            serversMissingTotal += serversMissing;
                            // The cost of missing servers is their count times the price per
                            // server, and zero when none are missing. Two missing servers at 1,500
                            // each give 3,000, which is added to the type's totalCost.
                            serverCost = serversMissing > 0 ? serversMissing * Convert.ToDecimal(pricePerServer) : decimal.Zero;
                            if (serverCost > decimal.Zero)
                            {
                                totalCost += serverCost;
                            }
                            writer.Write("\r\n                                        <font color=\"#");
                            writer.Write(serversMissing > 0 ? "FF0000" : "00CC00");
                            writer.Write("\">");
                            writer.Write(HttpUtility.HtmlEncode((object)serversMissing));
                            writer.Write("</font>\r\n                                    </td>\r\n                                ");
                        }

                        if (typeId != 1)
                        {
                            string inUseText = inUse.ToString();
                            // For type 5 with servers in use, the in-use cell shows servers times
                            // units per server using integer division. InUse 10 across 4 servers
                            // reads "4 x 2".
                            if (typeId == 5 && serversInUse > 0)
                            {
                                inUseText = serversInUse.ToString() + " x " + (inUse / serversInUse).ToString();
                            }
                            writer.Write("\r\n                                      <td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
                            writer.Write(pricePerTerm.ToString("C"));
                            writer.Write("</td>\r\n                                      <td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
                            writer.Write(HttpUtility.HtmlEncode(inUseText));
                            writer.Write("</td> \r\n                                      <td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
                            writer.Write(HttpUtility.HtmlEncode((object)purchased));
                            writer.Write("</td> \r\n                                      <td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">\r\n                                        ");
                            unitsMissingTotal += missing;
                            // The cost of missing units is their count times the price per term.
                            // Five missing cores at 250 give 1,250.
                            termCost = missing > 0 ? missing * Convert.ToDecimal(pricePerTerm) : decimal.Zero;
                            if (termCost > decimal.Zero)
                            {
                                totalCost += termCost;
                            }
                            writer.Write("\r\n                                        <font color=\"#");
                            writer.Write(missing > 0 ? "FF0000" : "00CC00");
                            writer.Write("\">");
                            writer.Write(HttpUtility.HtmlEncode((object)missing));
                            writer.Write("</font>\r\n                                    </td>\r\n                                ");
                        }

                        // For type 4 both costs add up: one missing server at 1,000 plus five CALs
                        // at 200 gives 2,000. The value is shown clamped at zero and in red
                        // whenever anything is missing.
                        decimal rowCost = termCost + serverCost;
                        writer.Write("\r\n                              <td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">\r\n                                <font color=\"#");
                        writer.Write(missing > 0 || serversMissing > 0 ? "FF0000" : "000000");
                        writer.Write("\">");
                        writer.Write((rowCost > decimal.Zero ? rowCost : decimal.Zero).ToString("C"));
                        writer.Write("</font>\r\n                              </td> \r\n                              <td align=\"left\" class=\"lef\" style=\"white-space: nowrap\">");
                        writer.Write(HttpUtility.HtmlEncode(row["LicenseOwner"]));
                        writer.Write("</td>\r\n                              <td align=\"left\" class=\"lef\" style=\"white-space: nowrap\">");
                        writer.Write(HttpUtility.HtmlEncode(row["LicenseContact"]));
                        writer.Write("</td>\r\n                              <td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">&nbsp;</td>\r\n                            </tr>\r\n                            ");
                    }

                    string rowServerName = row["Name"].ToString();
                    // A detail row is written for the first row of each license and again whenever
                    // the server name changes within it. Consecutive rows repeating the same
                    // license and server collapse into one. These rows start hidden and appear
                    // through the expand icons.
                    if (lastLicenseId != licenseId || lastServerName != rowServerName)
                    {
                        writer.Write("\r\n                                <tr style=\"display: none;\">\r\n                                  <td align=\"center\" valign=\"middle\" class=\"lijntje\">&nbsp;</td>\r\n                                  <td colspan=\"15\" class=\"lijntje\"><table border=\"0\" cellspacing=\"0\" cellpadding=\"1\">\r\n                                    <tr>\r\n                                      <td><img src=\"");
                        writer.Write(PathPrefix);
                        writer.Write("images/sqlserver16.png\" width=\"10\" height=\"10\" /></td>\r\n                                      <td>");
                        // An empty Name shows the "No SQL Servers in this group" text instead of a
                        // report link. Otherwise the link is followed by nrofservers in
                        // parentheses.
                        if (rowServerName != "")
                        {
                            writer.Write("\r\n                                            <a href=\"");
                            writer.Write(PathPrefix);
                            writer.Write("Report/report.aspx?det=Web50FindSQLServerFull&amp;@name=");
                            writer.Write(HttpUtility.UrlEncode(rowServerName));
                            writer.Write("&amp;title=SQL Server report for ");
                            writer.Write(HttpUtility.UrlEncode(rowServerName));
                            writer.Write("\">");
                            writer.Write(HttpUtility.HtmlEncode(row["Name"]));
                            writer.Write("</a> (");
                            writer.Write(HttpUtility.HtmlEncode(row["nrofservers"]));
                            writer.Write(")\r\n                                        ");
                        }
                        else
                        {
                            writer.Write("\r\n                                        <span class=\"lgr\">No SQL Servers in this group</span>\r\n                                        ");
                        }
                        writer.Write("</td>\r\n                                    </tr>\r\n                                  </table></td>\r\n                                </tr>\r\n                                ");
                        lastServerName = rowServerName;
                    }
                    // Updated only after both group checks, so each check compares against the
                    // previous row.
                    lastLicenseId = licenseId;
                }

                // The totals row carries class ne so the expand walk stops before it. The blank
                // cells align its figures with the header columns.
                writer.Write("\r\n                            <tr class=\"ne\">\r\n                              <td align=\"center\" valign=\"middle\" >&nbsp;</td>\r\n                              <td >&nbsp;</td>\r\n                              <td >&nbsp;</td>\r\n                              <td >&nbsp;</td>\r\n                              <td >&nbsp;</td>\r\n                              <td >&nbsp;</td>\r\n                              ");
                // Type 4 gets an extra cell with the missing-server total and three blanks,
                // matching its extra server columns. This keeps the final count under "Missing"
                // and the cost under "Total".
                if (typeId == 4)
                {
                    writer.Write("\r\n                                      <td align=\"right\" class=\"som\" style=\"white-space: nowrap\">\r\n                                          <b><font color=\"#");
                    writer.Write(serversMissingTotal > 0 ? "FF0000" : "00CC00");
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode((object)serversMissingTotal));
                    writer.Write("</font></b>\r\n                                      </td>\r\n                                      <td align=\"right\" class=\"som\" style=\"white-space: nowrap\">&nbsp;</td>\r\n                                      <td align=\"right\" class=\"som\" style=\"white-space: nowrap\">&nbsp;</td>\r\n                                      <td align=\"right\" class=\"som\" style=\"white-space: nowrap\">&nbsp;</td>\r\n                              ");
                }
                writer.Write("\r\n                              <td align=\"right\" class=\"som\" style=\"white-space: nowrap\">\r\n                                  <b>\r\n                                      ");
                // Type 1 totals missing servers; every other type totals missing units.
                if (typeId != 1)
                {
                    writer.Write("\r\n                                            <font color=\"#");
                    writer.Write(unitsMissingTotal > 0 ? "FF0000" : "00CC00");
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode((object)unitsMissingTotal));
                    writer.Write("</font>\r\n                                         ");
                }
                else
                {
                    writer.Write("\r\n                                             <font color=\"#");
                    writer.Write(serversMissingTotal > 0 ? "FF0000" : "00CC00");
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode((object)serversMissingTotal));
                    writer.Write("</font>\r\n                                        ");
                }
                writer.Write("\r\n                                  </b>\r\n                              </td>\r\n                              <td align=\"right\" class=\"som\" style=\"white-space: nowrap\">\r\n                                <b><font color=\"#");
                // Red when any missing license added cost to this type; the sum is formatted as
                // currency for the current culture.
                writer.Write(totalCost > decimal.Zero ? "FF0000" : "000000");
                writer.Write("\">");
                writer.Write(double.Parse(totalCost.ToString()).ToString("C"));
                writer.Write("</font></b>\r\n                              </td>\r\n                              <td align=\"right\" class=\"som\" style=\"white-space: nowrap\">&nbsp;</td>\r\n                              <td align=\"right\" class=\"som\" style=\"white-space: nowrap\">&nbsp;</td>\r\n                              <td align=\"right\" class=\"som\">&nbsp;</td>\r\n                            </tr>\r\n                        </tbody>\r\n                      </table>\r\n                   </td>\r\n               ");
            }

            // The closing script writes itemCount into the nrOfItems span once the DOM is ready.
            writer.Write("\r\n              </tr>\r\n            </table></td>\r\n        </tr>\r\n    </table>\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            $('#nrOfItems').html(");
            writer.Write(HttpUtility.HtmlEncode(itemCount.ToString()));
            writer.Write(");\r\n        });\r\n    </script>\r\n");
        }
    }
}
