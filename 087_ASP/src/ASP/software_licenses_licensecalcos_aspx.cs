/*
 * Renders an operating system license compliance report as an HTML page inside the Software master
 * page. The constructor records the page's file dependencies once. FrameworkInitialize then builds
 * the control tree, binding the HeadContent and MainContent placeholders to two render delegates.
 * The head delegate writes the title, the icon and jQuery handlers that expand and collapse table
 * rows. The main delegate walks the rows of the inherited dscomputers table and writes one visible
 * summary row per run of rows sharing a license id, one hidden detail row per data row, and a
 * closing totals row. The script and the table markup rely on the same "ne" class to tell summary
 * rows from detail rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Web;
using System.Web.Compilation;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Miletra;
using LS;

namespace ASP
{
    /// <summary>
    /// Inherits dscomputers from licensecalcos and implements IHttpHandler so the runtime can hand
    /// requests straight to this page.
    /// </summary>
    public class software_licenses_licensecalcos_aspx : licensecalcos, IHttpHandler
    {
        /// <summary>
        /// Static, so the dependency list below is built only by the first instance in the
        /// application domain and shared by all later instances.
        /// </summary>
        private static bool initialized;
        /// <summary>
        /// Holds the wrapped dependency list that FrameworkInitialize attaches to every instance.
        /// </summary>
        private static object fileDependencies;

        [DebuggerNonUserCode]
        public software_licenses_licensecalcos_aspx()
        {
            // Set before anything else so the page resolves relative paths against its own
            // location.
            AppRelativeVirtualPath = "~/Software/licenses/licensecalcOS.aspx";
            if (!initialized)
            {
                var dependencies = new string[]
                {
                    "~/Software/licenses/licensecalcOS.aspx",
                    "~/main.master",
                    "~/main.master.cs",
                    "~/Software/Software.master",
                    "~/Software/Software.master.cs",
                    "~/Software/licenses/licensecalcOS.aspx.cs"
                };
                // Wrapping happens once; FrameworkInitialize passes this same object to every
                // later request.
                fileDependencies = GetWrappedFileDependencies(dependencies);
                initialized = true;
            }
        }

        [DebuggerNonUserCode]
        private void BuildHeadContent(Control container)
        {
            // The head placeholder has no child controls; its output comes only from
            // RenderHeadContent, called when the container renders.
            container.SetRenderMethodDelegate(RenderHeadContent);
        }

        private void RenderHeadContent(HtmlTextWriter writer, Control parameterContainer)
        {
            // Every image and link URL in this page is built by prefixing LS.General.PathPrefix()
            // to a relative path, so these writes must stay interleaved with the literal markup.
            writer.Write("\r\n    <title>Operating system license compliance | Software</title>\r\n    <link href=\"");
            writer.Write(LS.General.PathPrefix());
            // The script walks forward from the clicked row's table row through its sibling rows.
            // It stops at the first row with class "ne", which marks summary rows and the totals
            // row. Only the detail rows of one license are shown or hidden.
            writer.Write("images/report.png\" rel=\"icon\" type=\"image/png\" />\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            $(\"#navigationLeft a#licenseOS\").addClass(\"active\");\r\n\r\n            $(document).on('click', '.expandrow', function (e) {\r\n                var row = $(this).parent().parent();\r\n                while (row.next() != undefined && row.next().is('tr') && !row.next().hasClass('ne')) {\r\n                    row = row.next();\r\n                    row.show();\r\n                }\r\n                $(this).attr('src', '");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/collapse.gif');\r\n                $(this).attr('class', 'collapserow');\r\n            });\r\n\r\n            $(document).on('click', '.collapserow', function (e) {\r\n                var row = $(this).parent().parent();\r\n                while (row.next() != undefined && row.next().is('tr') && !row.next().hasClass('ne')) {\r\n                    row = row.next();\r\n                    row.hide();\r\n                }\r\n                $(this).attr('src', '");
            writer.Write(LS.General.PathPrefix());
            // The expand-all handler shows every tbody row without "ne" and flips each per-row
            // icon to its collapse state, so the per-row handlers stay consistent with what is
            // visible.
            writer.Write("images/expand.gif');\r\n                $(this).attr('class', 'expandrow');\r\n            });\r\n\r\n            $(document).on('click', '.expandallrows', function (e) {\r\n                $('#licensecalctable > tbody > tr:not(.ne)').show();\r\n                $(this).attr('class', 'collapseallrows');\r\n                $(this).attr('src', '");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/collapse.gif');\r\n                $('.expandrow').attr('src', '");
            writer.Write(LS.General.PathPrefix());
            // Collapse-all mirrors expand-all: it hides all detail rows and resets each collapse
            // icon to the expand class and image.
            writer.Write("images/collapse.gif');\r\n                $('.expandrow').attr('class', 'collapserow');\r\n            });\r\n\r\n            $(document).on('click', '.collapseallrows', function (e) {\r\n                $('#licensecalctable > tbody > tr:not(.ne)').hide();\r\n                $(this).attr('class', 'expandallrows');\r\n                $(this).attr('src', '");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/expand.gif');\r\n                $('.collapserow').attr('src', '");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/expand.gif');\r\n                $('.collapserow').attr('class', 'expandrow');\r\n            });\r\n        });\r\n    </script>\r\n    <style type=\"text/css\">\r\n        #contentSite \r\n         {\r\n            padding-left: 0px!important;   \r\n         }\r\n         .expandrow, .collapserow, .expandallrows, .collapseallrows\r\n         {\r\n            cursor: pointer;   \r\n         }\r\n    </style>\r\n");
        }

        [DebuggerNonUserCode]
        private void BuildMainContent(Control container)
        {
            // Like the head, the main content is produced entirely by a render delegate rather
            // than child controls.
            container.SetRenderMethodDelegate(RenderMainContent);
        }

        private void RenderMainContent(HtmlTextWriter writer, Control parameterContainer)
        {
            // Writes the page banner, the export link and an eleven-column table header. The
            // summary and totals rows below must keep the same column count.
            writer.Write("\r\n    <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n        <tr>\r\n            <td valign=\"top\" id=\"configcontenttable\"><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n              <tr >\r\n                <td class=\"lijntje\"><div class=\"compback\">\r\n                  <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                    <tr>\r\n                      <td><img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/license48.png\" width=\"48\" height=\"48\" hspace=\"14\" vspace=\"2\" /></td>\r\n                      <td><table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                        <tr>\r\n                          <td class=\"lijntje\"><span class=\"bigt\">Operating system license compliance</span></td>\r\n                        </tr>\r\n                        <tr>\r\n                          <td>");
            // Counts data rows, not licenses. A license covering three OS versions adds three to
            // this number but gets one summary row.
            writer.Write(dscomputers.Rows.Count);
            writer.Write(" items found</td>\r\n                        </tr>\r\n                      </table></td>\r\n                      <td>\r\n                        <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"margin-left: 30px;\">\r\n                            <tr>\r\n                                <td><a class=\"btn\" href=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("exportlicenses.aspx?type=oslicenses\" title=\"Export to Excel\"><img src=\"");
            writer.Write(LS.General.PathPrefix());
            // The export link passes type=oslicenses to exportlicenses.aspx under the same path
            // prefix.
            writer.Write("images/excel.png\" width=\"16\" height=\"16\" />&nbsp;Export to Excel</a>\r\n                            </td>\r\n                            </tr>\r\n                        </table>\r\n                      </td>\r\n                    </tr>\r\n                  </table>\r\n                </div></td>\r\n              </tr>\r\n              <tr>\r\n                <td>\r\n                  <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" id=\"licensecalctable\">\r\n                    <thead>\r\n                        <tr>\r\n                          <td valign=\"middle\" class=\"tblcell\"><img class=\"expandallrows\" alt=\"\" align=\"absbottom\" src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/expand.gif\"/></td>\r\n                          <td valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n                          <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">License</td>\r\n                          <td align=\"right\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\"># In use </td>\r\n                          <td align=\"right\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\"># Purch.</td>\r\n                          <td align=\"right\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\"># Price </td>\r\n                          <td align=\"right\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\"># Missing</td>\r\n                          <td align=\"right\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Total </td>\r\n                          <td align=\"left\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Owner</td>\r\n                          <td align=\"left\" valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">Contact</td>\r\n                          <td width=\"100%\" align=\"right\" valign=\"middle\" class=\"tblcell\">&nbsp;</td>\r\n                        </tr>\r\n                     </thead>\r\n                     <tbody>\r\n                        ");

            // Sums only positive "missing" values, so a surplus on one license never offsets a
            // shortage on another. For example, missing 3 and -2 give a total of 3.
            int missingTotal = 0;
            // Sums every non-empty "price" cell as decimal for the totals row.
            decimal priceTotal = 0m;
            // Seeded with "0" so the first row normally starts a new group. A first row whose
            // OSlicenseidid text is "0" gets no summary row.
            string previousLicenseId = "0";

            foreach (DataRow row in dscomputers.Rows)
            {
                // Rows are grouped only by comparison with the previous row. The data must be
                // ordered by OSlicenseidid, or one license gets several summary rows.
                if (previousLicenseId != row["OSlicenseidid"].ToString())
                {
                    // The "ne" class on this row is what stops the expand and collapse walk in the
                    // script.
                    writer.Write("\r\n                        <tr class=\"ne\">\r\n                          <td><img class=\"expandrow\" alt=\"\" align=\"absbottom\" src=\"");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/expand.gif\"/></td>\r\n                          ");

                    bool isMissing = false;
                    writer.Write("\r\n                          <td width=\"10\" align=\"center\" valign=\"middle\" class=\"stippel\">");
                    // An empty cell short-circuits before Convert.ToInt32, so DBNull is treated as
                    // "nothing missing" and gets the ok icon. Zero and negative counts are also
                    // ok.
                    if (string.IsNullOrEmpty(row["missing"].ToString()) || Convert.ToInt32(row["missing"]) <= 0)
                    {
                        writer.Write("\r\n                            <img src=\"");
                        writer.Write(LS.General.PathPrefix());
                        writer.Write("images/ok.png\" width=\"10\" height=\"10\" hspace=\"1\"/>\r\n                            ");
                    }
                    else
                    {
                        isMissing = true;
                        writer.Write("\r\n                            <img src=\"");
                        writer.Write(LS.General.PathPrefix());
                        writer.Write("images/nok.png\" width=\"10\" height=\"10\" hspace=\"1\"/>\r\n                            ");
                    }

                    writer.Write("</td>\r\n                          <td class=\"stippel\" style=\"white-space: nowrap\"><strong>");
                    // A license with missing seats has its name wrapped in the "rred" span as well
                    // as the nok icon.
                    if (isMissing)
                    {
                        writer.Write("<span class=\"rred\">");
                    }
                    writer.Write(HttpUtility.HtmlEncode(row["license"]));
                    if (isMissing)
                    {
                        writer.Write("</span>");
                    }

                    writer.Write("</strong></td>\r\n                   \r\n                          <td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">\r\n                            ");
                    // An empty in-use count is printed as a literal 0 instead of an empty cell.
                    if (row["number in use"].ToString() == "")
                    {
                        writer.Write("\r\n                            0\r\n                            ");
                    }
                    else
                    {
                        writer.Write(HttpUtility.HtmlEncode(row["number in use"]));
                        writer.Write("\r\n                            ");
                    }

                    writer.Write("</td>\r\n                          <td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
                    writer.Write(HttpUtility.HtmlEncode(row["nrlicenses"]));
                    writer.Write("</td>\r\n                          <td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">");
                    // Expects a numeric Priceperlicense. It is parsed and formatted as currency
                    // under the current culture, and an empty cell makes double.Parse throw
                    // FormatException.
                    writer.Write(double.Parse(row["Priceperlicense"].ToString()).ToString("C"));
                    writer.Write("</td>\r\n                          <td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">\r\n                            ");

                    // Three cases: an empty cell prints 0, a positive count is red, and zero or a
                    // negative surplus is green. For example, -2 means two licenses more than
                    // needed and shows green as -2.
                    if (row["missing"].ToString() == "")
                    {
                        writer.Write("0\r\n                            ");
                    }
                    else if (Convert.ToInt32(row["missing"]) > 0)
                    {
                        writer.Write("\r\n                            <font class=\"rred\">");
                        writer.Write(HttpUtility.HtmlEncode(row["missing"]));
                        writer.Write("</font>\r\n                            ");
                    }
                    else
                    {
                        writer.Write("\r\n                            <font color=\"#00CC00\">");
                        writer.Write(HttpUtility.HtmlEncode(row["missing"]));
                        writer.Write("</font>\r\n                            ");
                    }

                    writer.Write("</td>\r\n                          ");
                    // Checked against DBNull directly rather than through ToString, because
                    // Convert.ToInt32 on DBNull would throw.
                    if (row["missing"] != DBNull.Value && Convert.ToInt32(row["missing"]) > 0)
                    {
                        missingTotal += Convert.ToInt32(row["missing"]);
                    }

                    writer.Write("\r\n                          <td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">\r\n                            ");
                    // Any non-empty price is shown in red, even zero. An empty price prints a zero
                    // currency value without the red styling.
                    if (row["price"].ToString() != "")
                    {
                        writer.Write("\r\n                            <font class=\"rred\">");
                        writer.Write(double.Parse(row["price"].ToString()).ToString("C"));
                        writer.Write("</font>\r\n                            ");
                    }
                    else
                    {
                        writer.Write(0.ToString("C"));
                        writer.Write("\r\n                            ");
                    }

                    writer.Write("</td>\r\n                          <td align=\"left\" class=\"lef\" style=\"white-space: nowrap\">");
                    writer.Write(HttpUtility.HtmlEncode(row["LicenseOwner"]));
                    writer.Write("</td>\r\n                          <td align=\"left\" class=\"lef\" style=\"white-space: nowrap\">");
                    writer.Write(HttpUtility.HtmlEncode(row["LicenseContact"]));
                    writer.Write("</td>\r\n                          <td align=\"right\" class=\"lef\" style=\"white-space: nowrap\">&nbsp;</td>\r\n                          ");
                    // Only the summary row contributes to priceTotal, so each license's price is
                    // counted once per group, not once per detail row.
                    if (row["price"].ToString() != "")
                    {
                        priceTotal += Convert.ToDecimal(row["price"]);
                    }
                    writer.Write("\r\n                        </tr>\r\n                        ");
                }

                // Written for every data row, including the one that opened the group. It starts
                // hidden until the group is expanded, and has no "ne" class so the script's walk
                // includes it.
                writer.Write("\r\n                        <tr style=\"display: none;\">\r\n                          <td>&nbsp;</td>\r\n                          <td align=\"center\" valign=\"middle\" class=\"lijntje\">&nbsp;</td>\r\n                          <td colspan=\"15\" class=\"lijntje\"><table border=\"0\" cellspacing=\"0\" cellpadding=\"1\">\r\n                            <tr>\r\n                              <td><img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/winsm.gif\" width=\"11\" height=\"10\" /></td>\r\n                              <td>");
                if (row["OS"].ToString() != "")
                {
                    writer.Write("\r\n                                <a href=\"");
                    writer.Write(LS.General.PathPrefix());
                    // The OS text is URL-encoded into both the @OS query value and the title. The
                    // separators are written as &amp; because they sit inside an HTML attribute.
                    writer.Write("Report/report.aspx?det=web50getOSbyDescription&amp;@OS=");
                    writer.Write(HttpUtility.UrlEncode(row["OS"].ToString()));
                    writer.Write("&amp;title=Operating system : ");
                    writer.Write(HttpUtility.UrlEncode(row["OS"].ToString()));
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode(row["OS"]));
                    writer.Write("</a> (");
                    // The subtotal is written without HTML encoding, unlike the neighbouring
                    // cells.
                    writer.Write(row["subtotal"]);
                    writer.Write(")\r\n                                ");
                }
                else
                {
                    writer.Write("\r\n                                <span class=\"lgr\">No installed OS found</span>\r\n                                ");
                }
                writer.Write("</td>\r\n                            </tr>\r\n                          </table></td>\r\n                        </tr>\r\n                        ");

                // Updated after both rows are written, so the next row compares against this row's
                // license id.
                previousLicenseId = row["OSlicenseidid"].ToString();
            }

            // The totals row carries "ne" so expand-all never hides it and a row walk stops before
            // it. Its six leading blanks line up the totals under "# Missing" and "Total".
            writer.Write("\r\n                        <tr class=\"ne\">\r\n                          <td >&nbsp;</td>\r\n                          <td align=\"center\" valign=\"middle\" >&nbsp;</td>\r\n                          <td >&nbsp;</td>\r\n                          <td >&nbsp;</td>\r\n                          <td >&nbsp;</td>\r\n                          <td >&nbsp;</td>\r\n                          <td align=\"right\" class=\"som\" style=\"white-space: nowrap\">\r\n                          ");
            // A non-zero missing total is shown bold red; zero is written as a plain bold 0.
            if (missingTotal != 0)
            {
                writer.Write("\r\n                            <b><font class=\"rred\">");
                writer.Write(HttpUtility.HtmlEncode(missingTotal));
                writer.Write("</font></b>\r\n                          ");
            }
            else
            {
                writer.Write("<b>0</b>");
            }

            writer.Write("\r\n                          </td>\r\n                          <td align=\"right\" class=\"som\" style=\"white-space: nowrap\">\r\n                          ");
            if (priceTotal != decimal.Zero)
            {
                writer.Write("\r\n                            <b><font class=\"rred\">");
                // The decimal total is turned into text and parsed back as double under the same
                // culture, then formatted as currency.
                writer.Write(double.Parse(priceTotal.ToString()).ToString("C"));
                writer.Write("</font></b>\r\n                            ");
            }
            else
            {
                writer.Write("<b>");
                writer.Write(double.Parse(priceTotal.ToString()).ToString("C"));
                writer.Write("</b>");
            }

            writer.Write("   \r\n                          </td>\r\n                          <td align=\"right\" class=\"som\" style=\"white-space: nowrap\">&nbsp;</td>\r\n                          <td align=\"right\" class=\"som\" style=\"white-space: nowrap\">&nbsp;</td>\r\n                          <td align=\"right\" class=\"som\">&nbsp;</td>\r\n                        </tr>\r\n                     </tbody>\r\n                  </table>\r\n               </td>\r\n              </tr>\r\n            </table></td>\r\n        </tr>\r\n    </table>\r\n");
        }

        [DebuggerNonUserCode]
        private void BuildControlTree(software_licenses_licensecalcos_aspx page)
        {
            // View state and event validation are off, so the page carries no posted-back control
            // state.
            page.ContentType = "text/html";
            page.MasterPageFile = "~/Software/Software.master";
            page.ResponseEncoding = "utf-8";
            page.EnableViewState = false;
            page.EnableEventValidation = false;
            // Runs before the content templates are added, so culture-dependent formatting such as
            // the "C" currency output uses the culture set here.
            InitializeCulture();
            // The names must match content placeholders in ~/Software/Software.master; each
            // template only attaches a render delegate to its container.
            AddContentTemplate("HeadContent", new CompiledTemplateBuilder(BuildHeadContent));
            AddContentTemplate("MainContent", new CompiledTemplateBuilder(BuildMainContent));
            page.AddParsedSubObject(new LiteralControl("\r\n"));
            page.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        [DebuggerNonUserCode]
        protected override void FrameworkInitialize()
        {
            // Base initialization comes first, then the control tree, then the shared dependency
            // list from the constructor.
            base.FrameworkInitialize();
            BuildControlTree(this);
            AddWrappedFileDependencies(fileDependencies);
            // Turns on request validation so later reads of form, query string and cookie values
            // are checked.
            Request.ValidateInput();
        }

        [DebuggerNonUserCode]
        public override int GetTypeHashCode()
        {
            // Returns a fixed value that identifies this page type to the framework.
            return -2008216394;
        }

        [DebuggerNonUserCode]
        public override void ProcessRequest(HttpContext context)
        {
            // Passes straight to the base Page pipeline, which runs FrameworkInitialize and
            // rendering.
            base.ProcessRequest(context);
        }
    }
}
