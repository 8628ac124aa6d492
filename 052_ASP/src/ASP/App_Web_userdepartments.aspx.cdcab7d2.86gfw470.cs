/*
 * Renders a dashboard widget that lists companies with enabled and total user counts, each
 * expandable to show its departments. __BuildControlTree installs __Render__control1 as the only
 * renderer. That method checks DashboardAccess and runs one query for company totals, then one
 * department query per company, writing literal HTML with links to the report page. An inline
 * script wires per-company expand and collapse, a Show all and Hide all toggle, and a fallback
 * that moves the second company of each row into rows of its own when the table is too wide.
 */
namespace ASP {
    using Miletra;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Profile;
    using System.Web.Security;
    
    
    /// <summary>
    ///widgets_userdepartments_aspx 的脚本
    ///</summary>
    public class widgets_userdepartments_aspx : global::LS.BaseControl, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        /// <summary>
        ///Profile 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///ApplicationInstance 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///__BuildControlTree 方法。
        ///</summary>
        /// <remarks>
        ///自动生成的方法。
        ///</remarks>
        private void __BuildControlTree(global::ASP.widgets_userdepartments_aspx __ctrl) {
            // View state and event validation are off, and the culture is initialized before the
            // render delegate is installed.
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            // No child controls are added, so all output comes from __Render__control1.
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        ///一个返回 GetWrappedFileDependencies 使用的文件依赖项项的哈希表。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///</remarks>
        private static object __fileDependencies;
        
        /// <summary>
        ///一个用于确定是否已初始化控件的布尔值。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///</remarks>
        private static bool __initialized;
        
        /// <summary>
        /// __Render__control1 method
        ///</summary>
        /// <remarks>
        ///自动生成的方法。
        ///</remarks>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            // A negative Expires marks the response as already expired, and together with the
            // no-cache headers this makes the browser fetch the widget again each time.
            Response.Expires = -1;
// The permission check precedes both queries and all output.
LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.DashboardAccess);

// n counts the companies written so far and drives the two-companies-per-row layout.
int n = 0;

// dt is reused for every company's department list rather than being created per company.
DataTable dt = new DataTable();
// Each row must supply company, Enabled and Total. The code reads both "company" and "Company",
// and DataRow lookup by name falls back to a case-insensitive match, so both refer to the same
// column.
DataTable dsc = LS.DB.ExecuteObject("web50companytotal", true);

__w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).on(\'click\', \'#userdepwidget");
__w.Write(TabControlID);
// A missing data-collapsed attribute also counts as not '0', so the first click on an expander
// expands it. The click swaps the icon to collapse.gif and shows the nested department table in
// the next cell.
__w.Write(" .userdepwidgetexpander\', function () {\r\n        if ($(this).attr(\'data-collapsed\') != \'0\') {\r\n            $(this).attr(\'data-collapsed\', \'0\');\r\n            ");
 __w.Write("$(this).find(\'img:first-child\').attr(\'src\', \'");
__w.Write(LS.General.PathPrefix());
__w.Write("images/collapse.gif\');\r\n            $(this).parent().next().find(\'> table\').show();\r\n        }\r\n        else {\r\n            $(this).attr(\'data-collapsed\', \'1\');\r\n            ");
 __w.Write("$(this).find(\'img:first-child\').attr(\'src\', \'");
__w.Write(LS.General.PathPrefix());
__w.Write("images/expand.gif\');\r\n            $(this).parent().next().find(\'> table\').hide();\r\n        }\r\n    });\r\n\r\n    $(document).ready(function () {\r\n        if ($(\'#userdepwidget");
__w.Write(TabControlID);
__w.Write("\').width() > $(\'#userdepwidget");
__w.Write(TabControlID);
// When the widget table is wider than its parent, the 3rd and 4th cells of each row, which hold
// the second company, are copied into new rows, removed, and appended to the table body. The
// result is one company per row.
__w.Write("\').parent().width()) {\r\n            var rows = \'\';\r\n\r\n            $(\'#userdepwidget");
__w.Write(TabControlID);
__w.Write(" .userdepwidgetrow\').each(function () {\r\n                rows += \'<tr><td width=\"35\" align=\"left\" valign=\"top\">\' + $(this).find(\'> td:nth-child(3)\').html() + \'</td>\';\r\n                rows += \'<td align=\"left\" valign=\"top\">\' + $(this).find(\'> td:nth-child(4)\').html() + \'</td></tr>\';\r\n                $(this).find(\'> td:nth-child(4)\').remove();\r\n                $(this).find(\'> td:nth-child(3)\').remove();\r\n            });\r\n            $(\'#userdepwidget");
__w.Write(TabControlID);
__w.Write(" > tbody\').append(rows);\r\n        }\r\n    });\r\n\r\n    $(document).on(\'click\', \'#userdepwidgetshow");
__w.Write(TabControlID);
// The handler compares the link's text with 'Show all', then clicks every collapsed expander, or
// every expanded one, and flips the text. The literal written in the link below must match
// exactly.
__w.Write("\', function (e) {\r\n        e.preventDefault();\r\n        if ($(this).html() == \'Show all\') {\r\n            $(\'#userdepwidget");
__w.Write(TabControlID);
__w.Write(" .userdepwidgetexpander\').each(function () {\r\n                if ($(this).attr(\'data-collapsed\') != \'0\') $(this).trigger(\'click\');\r\n            });\r\n            $(this).html(\'Hide all\');\r\n        }\r\n        else {\r\n            $(\'#userdepwidget");
__w.Write(TabControlID);
__w.Write(" .userdepwidgetexpander\').each(function () {\r\n                if ($(this).attr(\'data-collapsed\') == \'0\') $(this).trigger(\'click\');\r\n            });\r\n            $(this).html(\'Show all\');\r\n        }\r\n    });\r\n</script>\r\n\r\n<div class=\"dragbox-");
__w.Write("content\">\r\n    <a href=\"#\" id=\"userdepwidgetshow");
__w.Write(TabControlID);
__w.Write("\" style=\"float: right; margin-right: 5px;\">Show all</a>\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"1\"  id=\"userdepwidget");
__w.Write(TabControlID);
__w.Write("\" style=\"margin-top: 5px;\">\r\n        ");
n = 0;
foreach(DataRow dr1 in dsc.Rows)
{
    // Opens a row for even n. For example, n=0 opens a row, n=1 closes it, and n=2 opens the next
    // one.
    if (n % 2 == 0)
    {      __w.Write("\r\n        <tr class=\"userdepwidgetrow\">\r\n            ");
}      __w.Write("\r\n            <td width=\"10\" align=\"left\" valign=\"top\">\r\n                <div class=\"userdepwidgetexpander\" style=\"width: 35px;\">\r\n                    <img height=\"9\" width=\"9\" style=\"padding-top:4px\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/expand.gif\" align=\"top\"> \r\n                    <img src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/company.png\" width=\"16\" height=\"16\" />\r\n                </div> \r\n            </td>\r\n            <td align=\"left\" valign=\"top\">\r\n                <span class=\"bigt\"><a href=\"");
__w.Write(LS.General.PathPrefix());
// Both the title and the @company query parameter carry the URL-encoded company name. &amp; is the
// HTML-escaped separator inside the href attribute.
__w.Write("Report/report.aspx?det=web50findbycompany&amp;title=Users in company ");
__w.Write(System.Web.HttpUtility.UrlEncode(dr1["company"].ToString()));
__w.Write("&amp;@company=");
__w.Write(System.Web.HttpUtility.UrlEncode(dr1["company"].ToString()));
__w.Write("\">\r\n                    ");
// An empty or DBNull company, whose ToString is empty, is labelled Blank company, and its link
// still passes an empty @company.
if (dr1["company"].ToString()=="")
{ __w.Write("\r\n                    Blank company\r\n                    ");
 }
else
{ __w.Write(System.Web.HttpUtility.HtmlEncode(dr1["Company"]));
__w.Write("\r\n                    ");
 } __w.Write("\r\n                </a><span class=\"lg\">(");
// Counts are shown as (enabled/total Enabled), each HTML-encoded.
__w.Write(System.Web.HttpUtility.HtmlEncode(dr1["Enabled"]));
__w.Write("/");
__w.Write(System.Web.HttpUtility.HtmlEncode(dr1["Total"]));
__w.Write(" Enabled)</span></span><br />\r\n                ");
// Reset clears the rows and columns of the table left from the previous company before the next
// query.
dt.Reset(); 
// If the department query throws, the exception is swallowed and dt stays the table just reset, so
// that company shows an empty department list.
try{
dt = LS.DB.ExecuteObject("web50getdepartments", true,LS.DB.NewDBParameter("@company", dr1["company"].ToString()));
} catch {}
 // The nested department table starts hidden, and only the expander handler shows it.
 __w.Write("\r\n                <table border=\"0\" cellspacing=\"0\" cellpadding=\"1\"  style=\"display: none;\">\r\n                    ");
foreach(DataRow dr2 in dt.Rows)
{  __w.Write("\r\n                    <tr>\r\n                        <td>\r\n                            <img src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/department.png\" width=\"16\" height=\"16\" />\r\n                        </td>\r\n                        <td>\r\n                            <a href=\"");
__w.Write(LS.General.PathPrefix());
// The department link's title joins company and department with a space and passes both as
// @company and @department parameters.
__w.Write("Report/report.aspx?det=web50findbycompanyanddepartment&amp;title=Users in ");
__w.Write(System.Web.HttpUtility.UrlEncode(dr1["company"].ToString()));
__w.Write(" ");
__w.Write(System.Web.HttpUtility.UrlEncode(dr2["department"].ToString()));
__w.Write("&amp;@company=");
__w.Write(System.Web.HttpUtility.UrlEncode(dr1["company"].ToString()));
__w.Write("&amp;@department=");
__w.Write(System.Web.HttpUtility.UrlEncode(dr2["department"].ToString()));
__w.Write("\">\r\n                                ");
 // An empty department name is shown as Blank department, as with companies.
 if (dr2["department"].ToString()=="")
{ __w.Write("\r\n                                Blank department\r\n                                ");
 }
else
{ __w.Write(System.Web.HttpUtility.HtmlEncode(dr2["Department"]));
__w.Write("\r\n                                ");
 } __w.Write("\r\n                            </a><span class=\"lg\">(");
__w.Write(System.Web.HttpUtility.HtmlEncode(dr2["Enabled"]));
__w.Write("/");
__w.Write(System.Web.HttpUtility.HtmlEncode(dr2["Total"]));
__w.Write(")</span>\r\n                        </td>\r\n                    </tr>\r\n                    ");
 } __w.Write("\r\n                </table>\r\n                <br />\r\n            </td>\r\n            ");
// Closes the row after the second company of each pair.
if (n % 2 == 1)
{      __w.Write("\r\n        </tr>\r\n        ");
}      n++;
} __w.Write("\r\n    </table>\r\n</div>\r\n");
dt = null; 
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            __BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            // Request validation is switched on after the render delegate and the dependencies are
            // in place.
            this.Request.ValidateInput();
        }
        
        public override int GetTypeHashCode() {
            // A constant, the same for every instance of this type.
            return 1235320391;
        }
        
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }


        public widgets_userdepartments_aspx() {
            global::System.Collections.Generic.List<string> dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/UserDepartments.aspx";
            // The dependency list here holds only the .aspx file. It is built by the first
            // instance and shared through the static fields.
            if ((global::ASP.widgets_userdepartments_aspx.__initialized == false)) {
                dependencies = new global::System.Collections.Generic.List<string>();
                dependencies.Add("~/Widgets/UserDepartments.aspx");
                global::ASP.widgets_userdepartments_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies.ToArray());
                global::ASP.widgets_userdepartments_aspx.__initialized = true;
            }
        }
    }
}
