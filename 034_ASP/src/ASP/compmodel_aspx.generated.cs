/*
 * Renders the computer-vendor widget: a grid of vendors, three per table row, each showing its
 * total and a hidden nested table of that vendor's models with their totals. A script expands and
 * collapses those nested tables. After setting no-cache headers and checking the AddHelpdeskLog
 * permission, the render method reads the vendor totals once. It then runs one model query per
 * vendor inside the loop, reusing a single DataTable variable. The script finds its elements by
 * ids suffixed with TabControlID, so markup and selectors must carry the same suffix.
 * FrameworkInitialize installs __Render__control1 as the only output path.
 */
namespace ASP {
    using System.Data;
    using System.Diagnostics;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    
    /// <summary>
    /// TabControlID is not declared here and comes from LS.BaseControl. The class still serves
    /// requests through ProcessRequest and needs session state.
    /// </summary>
    public class widgets_compmodel_aspx : LS.BaseControl, global::System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// The first instance sets this flag after wrapping the dependency list; later instances
        /// reuse the stored value.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_compmodel_aspx() {
            this.AppRelativeVirtualPath = "~/Widgets/CompModel.aspx";
            if ((global::ASP.widgets_compmodel_aspx.@__initialized == false)) {
                string[] fileDependencies = new string[] {
                        "~/Widgets/CompModel.aspx"};
                global::ASP.widgets_compmodel_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::ASP.widgets_compmodel_aspx.@__initialized = true;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // Returns the request's profile cast to DefaultProfile; the cast fails if
                // Context.Profile is of another type.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.widgets_compmodel_aspx @__ctrl) {
            @__ctrl.ContentType = "text/html";
            @__ctrl.ResponseEncoding = "utf-8";
            // View state and event validation are off, so the vendor grid and model tables are
            // rebuilt from the queries on every request.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 3 "Widgets/CompModel.aspx"
base.Response.CacheControl = "no-cache";

#line default
#line hidden
            
            #line 4 "Widgets/CompModel.aspx"
base.Response.AddHeader("Pragma","no-cache");

#line default
#line hidden
            
            #line 5 "Widgets/CompModel.aspx"
base.Response.Expires = -1;

#line default
#line hidden
            
            #line 7 "Widgets/CompModel.aspx"

// The permission check comes before both queries, so no vendor or model data is read for a user
// without AddHelpdeskLog.
LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.AddHelpdeskLog);

// get combinations vendor-model
int i = 0;
// dt3 holds one row per vendor with Vendor and Total columns. The counter i, declared just above,
// counts vendors written so far and drives the three-per-row layout.
DataTable dt3 = LS.DB.ExecuteObject("web50computervendortotal", true);
// dtmodel starts as an empty table and is reused for every vendor. Each iteration resets it and
// then replaces it with that vendor's models.
DataTable dtmodel = new DataTable();

#line default
#line hidden
            // The click handler is attached to document and filtered by selector, so it covers
            // expanders written after the script runs. A missing data-collapsed attribute, or any
            // value other than '0', counts as collapsed. The first click therefore sets it to '0',
            // swaps the arrow to collapse.gif and shows the model table; the next click reverses
            // all three.
            @__w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).on('click', '#compmodelwidget");
            
            #line 14 "Widgets/CompModel.aspx"
                                        @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write(" .compmodelwidgetexpander', function () {\r\n        if ($(this).attr('data-collapsed') != '0') {\r\n            $(this).attr('data-collapsed', '0');\r\n            $(this).find('img:first-child').attr('src', '");
            
            #line 17 "Widgets/CompModel.aspx"
                                                         @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            // The expander's parent is its cell, and next() is the vendor cell that holds the
            // hidden model table. The two cells must stay adjacent and in this order, or expanding
            // shows nothing.
            @__w.Write("images/collapse.gif');\r\n            $(this).parent().next().find('> table').show();\r\n        }\r\n        else {\r\n            $(this).attr('data-collapsed', '1');\r\n            $(this).find('img:first-child').attr('src', '");
            
            #line 21 "Widgets/CompModel.aspx"
                                                         @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            // On ready, the script checks whether the grid is wider than its container. If it is,
            // it copies the third and fourth cells of each element with class compmodelwidget into
            // new two-cell rows, removes those cells from the original row and appends the new
            // rows to the grid's body.
            @__w.Write("images/expand.gif');\r\n            $(this).parent().next().find('> table').hide();\r\n        }\r\n    });\r\n\r\n    $(document).ready(function () {\r\n        if ($('#compmodelwidget");
            
            #line 26 "Widgets/CompModel.aspx"
  @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write("').width() > $('#compmodelwidget");
            
            #line 26 "Widgets/CompModel.aspx"
                                                       @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write("').parent().width()) {\r\n            var rows = '';\r\n\r\n            $('#compmodelwidget");
            
            #line 29 "Widgets/CompModel.aspx"
          @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write(" .compmodelwidget').each(function () {\r\n                rows += '<tr><td width=\"35\" align=\"left\" valign=\"top\">' + $(this).find('> td:nth-child(3)').html() + '</td>';\r\n                rows += '<td align=\"left\" valign=\"top\">' + $(this).find('> td:nth-child(4)').html() + '</td></tr>';\r\n                $(this).find('> td:nth-child(4)').remove();\r\n                $(this).find('> td:nth-child(3)').remove();\r\n            });\r\n            $('#compmodelwidget");
            
            #line 34 "Widgets/CompModel.aspx"
          @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write(" > tbody').append(rows);\r\n        }\r\n    });\r\n\r\n    $(document).on('click', '#compmodelwidgetshow");
            
            #line 37 "Widgets/CompModel.aspx"
                                        @__w.Write(TabControlID);

#line default
#line hidden
            // The toggle compares the link's HTML with the literal text Show all. If they match,
            // it clicks every collapsed expander and changes the text to Hide all; otherwise it
            // clicks every expanded one and changes it back.
            @__w.Write("', function (e) {\r\n        e.preventDefault();\r\n        if ($(this).html() == 'Show all') {\r\n            $('#compmodelwidget");
            
            #line 40 "Widgets/CompModel.aspx"
          @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write(" .compmodelwidgetexpander').each(function () {\r\n                if ($(this).attr('data-collapsed') != '0') $(this).trigger('click');\r\n            });\r\n            $(this).html('Hide all');\r\n        }\r\n        else {\r\n            $('#compmodelwidget");
            
            #line 45 "Widgets/CompModel.aspx"
          @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write(" .compmodelwidgetexpander').each(function () {\r\n                if ($(this).attr('data-collapsed') == '0') $(this).trigger('click');\r\n            });\r\n            $(this).html('Show all');\r\n        }\r\n    });\r\n</script>\r\n\r\n<div class=\"dragbox-content\">\r\n    <a href=\"#\" id=\"compmodelwidgetshow");
            
            #line 52 "Widgets/CompModel.aspx"
                    @__w.Write(TabControlID);

#line default
#line hidden
            // The link's starting text must be exactly Show all, because the script compares
            // against that literal to decide which way to toggle.
            @__w.Write("\" style=\"float: right; margin-right: 5px;\">Show all</a>\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"1\" id=\"compmodelwidget");
            
            #line 53 "Widgets/CompModel.aspx"
                                                                                                                                   @__w.Write(TabControlID);

#line default
#line hidden
            @__w.Write("\" style=\"margin-top: 5px;\">\r\n      \r\n        ");
            
            #line 55 "Widgets/CompModel.aspx"
         // Runs once per vendor, writing two cells each: the expander cell and the vendor cell
         // with its nested model table.
         foreach(DataRow rowc in dt3.Rows){ 
                // A table row opens when i is a multiple of 3 and closes when i % 3 is 2. So
                // vendors 0 to 2 share the first row and vendors 3 to 5 the second. i only
                // increases at the end of the iteration, after both checks.
                if (i % 3 == 0) {

#line default
#line hidden
            @__w.Write("\r\n            <tr class=\"compmodelwidgetrow\">\r\n                ");
            
            #line 58 "Widgets/CompModel.aspx"
                } 

#line default
#line hidden
            @__w.Write("\r\n                <td width=\"10\" align=\"left\" valign=\"top\">\r\n                    <div class=\"compmodelwidgetexpander\" style=\"width: 35px;\">\r\n                        <img height=\"9\" width=\"9\" style=\"padding-top:4px\" src=\"");
            
            #line 61 "Widgets/CompModel.aspx"
                                                                                                 @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            @__w.Write("images/expand.gif\" align=\"top\"> \r\n                        <img src=\"");
            
            #line 62 "Widgets/CompModel.aspx"
              @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            @__w.Write("images/vendor.png\" width=\"16\" height=\"16\" />\r\n                    </div> \r\n                </td>\r\n                <td align=\"left\" valign=\"top\"><span class=\"bigt\"><a href=\"");
            
            #line 64 "Widgets/CompModel.aspx"
                                                                                                  @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            @__w.Write("Report/report.aspx?det=Web50findbyvendor&amp;title=Computer Manufacturer  ");
            
            #line 64 "Widgets/CompModel.aspx"
                                                                                                                                                                                           // The vendor link goes to the Web50findbyvendor
                                                                                                                                                                                           // report with the URL-encoded vendor in both the
                                                                                                                                                                                           // title and @vendor. An empty vendor still links,
                                                                                                                                                                                           // with an empty @vendor, and shows Blank vendor as
                                                                                                                                                                                           // its text.
                                                                                                                                                                                           @__w.Write(HttpUtility.UrlEncode(rowc["Vendor"].ToString()));

#line default
#line hidden
            @__w.Write("&amp;@vendor=");
            
            #line 64 "Widgets/CompModel.aspx"
                                                                                                                                                                                                                                                          @__w.Write(HttpUtility.UrlEncode(rowc["Vendor"].ToString()));

#line default
#line hidden
            @__w.Write("\">\r\n                                                                     ");
            
            #line 65 "Widgets/CompModel.aspx"
                                                                 if(rowc["Vendor"].ToString() == "") { 

#line default
#line hidden
            @__w.Write("\r\n                                                                         Blank vendor\r\n                                                                     ");
            
            #line 67 "Widgets/CompModel.aspx"
                                                                 } else { 

#line default
#line hidden
            
            #line 68 "Widgets/CompModel.aspx"
                                                                    @__w.Write(HttpUtility.HtmlEncode(rowc["Vendor"]));

#line default
#line hidden
            @__w.Write("\r\n                                                                     ");
            
            #line 69 "Widgets/CompModel.aspx"
                                                                 } 

#line default
#line hidden
            @__w.Write("\r\n                                                                 </a> <span class=\"lg\">(");
            
            #line 71 "Widgets/CompModel.aspx"
                                                   // The vendor's total appears in parentheses after
                                                   // the link, HTML-encoded.
                                                   @__w.Write(HttpUtility.HtmlEncode(rowc["Total"]));

#line default
#line hidden
            @__w.Write(")</span></span><br />\r\n                    ");
            
            #line 72 "Widgets/CompModel.aspx"
               // Reset clears the previous vendor's table first. If the model query throws, the
               // empty catch leaves that cleared table in place, so the vendor shows an empty
               // model list and the page does not fail.
               dtmodel.Reset();
                    try {
                        // @manufacturer receives the raw Vendor value from dt3, so the model
                        // lookup matches the vendor row exactly, including an empty vendor.
                        dtmodel = LS.DB.ExecuteObject("web50Getmodels", true, LS.DB.NewDBParameter("@manufacturer", rowc["Vendor"]));
                    } catch {}

#line default
#line hidden
            // The nested model table starts hidden with display:none, and only the expander script
            // shows it.
            @__w.Write("\r\n                    <table border=\"0\" cellspacing=\"0\" cellpadding=\"1\" style=\"display: none;\">\r\n                        ");
            
            #line 75 "Widgets/CompModel.aspx"
                     // Writes one line per model row, each with a small icon, a report link and
                     // the model's total.
                     foreach(DataRow rowm in dtmodel.Rows){

#line default
#line hidden
            @__w.Write("\r\n                            <tr>\r\n                                <td><img src=\"");
            
            #line 77 "Widgets/CompModel.aspx"
                          @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            @__w.Write("images/modelsm.png\" width=\"10\" height=\"10\" /></td>\r\n                                <td><a href=\"");
            
            #line 78 "Widgets/CompModel.aspx"
                               @__w.Write(LS.General.PathPrefix());

#line default
#line hidden
            @__w.Write("Report/report.aspx?det=web50findbyvendorandmodel&amp;title=Computer model ");
            
            #line 78 "Widgets/CompModel.aspx"
                                                                                                                                                                                                     // Model links go to the web50findbyvendorandmodel
                                                                                                                                                                                                     // report with vendor and model URL-encoded, once in
                                                                                                                                                                                                     // the title and again as @vendor and @model.
                                                                                                                                                                                                     @__w.Write(HttpUtility.UrlEncode(rowc["Vendor"].ToString()));

#line default
#line hidden
            @__w.Write(" ");
            
            #line 78 "Widgets/CompModel.aspx"
                                                                                                                                                                                                                                                 @__w.Write(HttpUtility.UrlEncode(rowm["themodel"].ToString()));

#line default
#line hidden
            @__w.Write("&amp;@vendor=");
            
            #line 78 "Widgets/CompModel.aspx"
                                                                                                                                                                                                                                                                                                              @__w.Write(HttpUtility.UrlEncode(rowc["Vendor"].ToString()));

#line default
#line hidden
            @__w.Write("&amp;@model=");
            
            #line 78 "Widgets/CompModel.aspx"
                                                                                                                                                                                                                                                                                                                                                                @__w.Write(HttpUtility.UrlEncode(rowm["themodel"].ToString()));

#line default
#line hidden
            @__w.Write("\">\r\n                                        ");
            
            #line 79 "Widgets/CompModel.aspx"
                                    // An empty model name shows Blank model as link text, while
                                    // the link still passes the empty value as @model.
                                    if(rowm["themodel"].ToString() == "") { 

#line default
#line hidden
            @__w.Write("\r\n                                            Blank model\r\n                                        ");
            
            #line 81 "Widgets/CompModel.aspx"
                                    } else { 

#line default
#line hidden
            
            #line 82 "Widgets/CompModel.aspx"
                                       @__w.Write(HttpUtility.HtmlEncode(rowm["themodel"]));

#line default
#line hidden
            @__w.Write("\r\n                                        ");
            
            #line 83 "Widgets/CompModel.aspx"
                                    } 

#line default
#line hidden
            @__w.Write("\r\n                                    </a> <span class=\"lg\">(");
            
            #line 85 "Widgets/CompModel.aspx"
                                      // The model's total is HTML-encoded and written in
                                      // parentheses after its link.
                                      @__w.Write(HttpUtility.HtmlEncode(rowm["total"]));

#line default
#line hidden
            @__w.Write(")</span></td>\r\n                            </tr>\r\n                        ");
            
            #line 87 "Widgets/CompModel.aspx"
                     }

#line default
#line hidden
            @__w.Write("\r\n                    </table>\r\n                    <br /></td>\r\n                ");
            
            #line 90 "Widgets/CompModel.aspx"
                // Closes the table row after every third vendor, the counterpart of the opening
                // test at the top of the loop.
                if (i % 3 == 2) { 

#line default
#line hidden
            @__w.Write("\r\n                    </tr>\r\n                ");
            
            #line 92 "Widgets/CompModel.aspx"
                } 
                 // Incremented after both the open and close checks, so the two tests see the same
                 // value for a given vendor.
                 i++;
            } 

#line default
#line hidden
            @__w.Write("\r\n    </table>\r\n</div>\r\n");
            
            #line 96 "Widgets/CompModel.aspx"
 // Clears the reference to the last vendor's model table once every row is written.
 dtmodel = null;

#line default
#line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.widgets_compmodel_aspx.@__fileDependencies);
            // Marks form, query-string and cookie values for validation when they are next read.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant; nothing here derives it at run time.
            return 1412959451;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
