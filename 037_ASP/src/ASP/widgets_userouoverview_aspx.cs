/*
 * Renders a dashboard widget that lists each user domain with its enabled and total counts, plus a
 * collapsible tree of organizational units built from distinguished-name strings. The render
 * method runs the Dashboard permission check and loads the domain list. For each domain it then
 * queries that domain's OU rows, splits each row's path from right to left into nested LS.OU
 * nodes, and passes the root to LS.General.GenerateUserOU to get HTML. Inline jQuery toggles the
 * expand and collapse images and child divs, and a Show all/Hide all link clicks every toggle that
 * is in the opposite state. Every element id carries the TabControlID suffix.
 */
#pragma warning disable 1591

using System.Data;

namespace ASP {
    /// <summary>
    ///widgets_userouoverview_aspx
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.TemplateControlCompiler", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class widgets_userouoverview_aspx : global::LS.BaseControl, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.SessionState.IReadOnlySessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances; set once the first constructor has recorded the file
        /// dependencies, so later instances skip that step.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list, which FrameworkInitialize adds to each instance.
        /// </summary>
        private static object __fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public widgets_userouoverview_aspx() {
            this.AppRelativeVirtualPath = "~/Widgets/UserOUOverview.aspx";
            if ((global::ASP.widgets_userouoverview_aspx.__initialized == false)) {
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/Widgets/UserOUOverview.aspx";
                global::ASP.widgets_userouoverview_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.widgets_userouoverview_aspx.__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Sets the content type and encoding, turns off view state and event validation, and sends
        /// rendering to __Render__control1 instead of building child controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.widgets_userouoverview_aspx __ctrl) {
            __ctrl.ContentType = "text/html";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {

this.Response.CacheControl = "no-cache";

this.Response.AddHeader("Pragma", "no-cache");

this.Response.Expires = -1;

// Runs the Dashboard permission check for the current user before any data is read or written out.
LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Dashboard);
// Each row must supply the "domain", "Enabled" and "Total" columns read below.
DataTable tDomains = LS.DB.ExecuteObject("web50getuserdomains", true);
DataTable dt = new DataTable();
// Reused twice per domain: first as the remainder of the path being parsed, then as the HTML
// buffer that GenerateUserOU fills.
string x = "";

__w.Write("\r\n<script nonce=\"");

// The script tag gets the Content-Security-Policy nonce, HTML-encoded, so the inline script is
// allowed to run.
__w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));

__w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        $(document).on('click', '#userouoverviewwidget");

// The TabControlID suffix keeps handlers and elements apart when the widget appears more than once
// on a page.
__w.Write(TabControlID);

// Any data-collapsed value other than '0' counts as collapsed, so a node without the attribute
// opens on its first click.
__w.Write(@" .ouexpander', function () {
            if ($(this).attr('data-collapsed') != '0') {
                $(this).attr('data-collapsed', '0');
                $(this).parent().find('> div').show();
                $(this).attr('src', '");

__w.Write(LS.General.PathPrefix() );

__w.Write(@"images/collapse.gif');
            }
            else {
                $(this).attr('data-collapsed', '1');
                $(this).parent().find('> div').hide();
                $(this).attr('src', '");

__w.Write(LS.General.PathPrefix() );

__w.Write(@"images/expand.gif');
            }
        });

        $(document).on('click', '#userouoverviewwidget");

__w.Write(TabControlID);

// This handler uses the first image in a domain row's first cell, keeps its state on the parent
// cell, and shows or hides the divs in the second cell.
__w.Write(@" tr td:nth-child(1) img:first-child', function () {
            if ($(this).parent().attr('data-collapsed') != '0') {
                $(this).parent().attr('data-collapsed', '0');
                $(this).attr('src', '");

__w.Write(LS.General.PathPrefix() );

__w.Write(@"images/collapse.gif');
                $(this).parent().parent().find('td:nth-child(2) > div').show();
            }
            else {
                $(this).parent().attr('data-collapsed', '1');
                $(this).attr('src', '");

__w.Write(LS.General.PathPrefix() );

__w.Write(@"images/expand.gif');
                $(this).parent().parent().find('td:nth-child(2) > div').hide();
            }
        });

        $(document).on('click', '#userouoverviewshow");

__w.Write(TabControlID);

// The link's current text picks the mode, and only toggles in the opposite state are clicked.
// Nodes that are already in the wanted state are left as they are.
__w.Write(@"', function (e) {
            e.preventDefault();
            if ($(this).html() == 'Show all') {
                $('#userouoverviewwidget");

__w.Write(TabControlID);

__w.Write(@" .ouexpander').each(function () {
                    if ($(this).attr('data-collapsed') != '0') $(this).trigger('click');
                });
                $('#userouoverviewwidget");

__w.Write(TabControlID);

__w.Write(@" tr td:nth-child(1) img:first-child').each(function () {
                    if ($(this).parent().attr('data-collapsed') != '0') $(this).trigger('click');
                });
                $(this).html('Hide all');
            }
            else {
                $('#userouoverviewwidget");

__w.Write(TabControlID);

__w.Write(@" .ouexpander').each(function () {
                    if ($(this).attr('data-collapsed') == '0') $(this).trigger('click');
                });
                $('#userouoverviewwidget");

__w.Write(TabControlID);

__w.Write(@" tr td:nth-child(1) img:first-child').each(function () {
                    if ($(this).parent().attr('data-collapsed') == '0') $(this).trigger('click');
                });
                $(this).html('Show all');
            }
        });
    });
</script>

<div class=""dragbox-content"">
    <a href=""#"" id=""userouoverviewshow");

__w.Write(TabControlID);

// The table id and the link id above match the selectors in the script.
__w.Write("\" style=\"float: right; margin-right: 5px;\">Show all</a>\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"1\" id=\"userouoverviewwidget");

__w.Write(TabControlID);

__w.Write("\" style=\"margin-top: 5px;\">\r\n        ");

foreach (DataRow domain in tDomains.Rows)

{
    dt.Reset();
    // Reads the OU rows for this domain. The code below uses their myOU, domain, enabled and total
    // columns.
    dt = LS.DB.ExecuteObject("web50GetuserOUsbydomain", true, LS.DB.NewDBParameter("@domain", domain["domain"].ToString()));
    
__w.Write("\r\n        <tr>\r\n            <td width=\"30\" align=\"left\" valign=\"top\">\r\n                ");


// The expander image appears only when the domain has OU rows. Otherwise a spacer keeps the domain
// icons aligned.
if (dt.Rows.Count > 0)
{

__w.Write("\r\n                    <img height=\"9\" width=\"9\" style=\"padding-top:4px\" src=\"");


__w.Write(LS.General.PathPrefix() );

__w.Write("images/expand.gif\" align=\"top\"> \r\n                ");


}
else
{


__w.Write("\r\n                    <span style=\"margin-left: 6px;\">&nbsp;</span>\r\n                ");


}
    

__w.Write("\r\n                <img src=\"");


__w.Write(LS.General.PathPrefix() );

__w.Write("images/scanning-ad-domain-16.png\" width=\"16\" height=\"16\" />\r\n            </td>\r\n            <td align=\"left\" valign=\"top\">\r\n                <span class=\"bigt\"><a href=\"");


__w.Write(LS.General.PathPrefix() );

// Links to a report filtered by this domain, with the domain URL-encoded both in the title and in
// the @domain parameter.
__w.Write("Report/report.aspx?det=web50findusersbydomain&amp;title=Users in domain ");


__w.Write(System.Web.HttpUtility.UrlEncode(domain["domain"].ToString()));

__w.Write("&amp;@domain=");


__w.Write(System.Web.HttpUtility.UrlEncode(domain["domain"].ToString()));

__w.Write("\">\r\n                                       ");


// An empty domain value is shown with the fixed label "Blank domain" in place of its text.
if (domain["domain"].ToString() == "")
{

__w.Write("\r\n                                           Blank domain\r\n                                       ");


}
else
{


__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.MakeTextok(domain["domain"])));

__w.Write("\r\n                                       ");


}

__w.Write("\r\n                                   </a><span class=\"lg\">(");


__w.Write(System.Web.HttpUtility.HtmlEncode(domain["Enabled"]));

__w.Write("/");


__w.Write(System.Web.HttpUtility.HtmlEncode(domain["Total"]));

__w.Write(" Enabled)</span></span><br />\r\n                ");

// The root node takes its display name from the first OU row's domain. It stays null when there
// are no rows, and then no tree is written.
LS.OU myOU = null;
if (dt.Rows.Count > 0)
{
    myOU = new LS.OU();
    myOU.Displayname = dt.Rows[0]["domain"].ToString();
    foreach (DataRow r in dt.Rows)
    {
        string ss = r["myOU"].ToString();
        // Only paths whose first two characters, lowercased, are dc, cn or ou are kept. For
        // example, "OU=Sales,DC=corp" gives "ou" and passes.
        ss = (ss.Length >= 2 ? ss.Substring(0, 2) : ss).ToLower();
        if (ss != "dc" && ss != "cn" && ss != "ou")
        {
            continue;
        }
        string l = LS.Strings.Replace(r["myOU"].ToString(), "\\,", ",");
        if (r["myOU"].ToString() != "")
        {
            int lev = 1;
            LS.OU currentitem = myOU;
            try
            {
                // Takes the part before the first "DC=", which holds the CN and OU components. If
                // this slice throws, x becomes empty and the row adds no nodes.
                x = LS.Strings.Mid(r["myOU"].ToString(), 0, LS.Strings.InStr(r["myOU"].ToString(), "DC=") - 1);
            }
            catch
            {
                x = "";
            }
            // Each pass takes the rightmost CN= or OU= component off x. Parents nearest the domain
            // are therefore added before their children, and lev counts the depth starting at 1.
            while(x != "")
            {
                int p;
                int o;
                p = LS.Strings.InStrRev(x, "CN=");
                o = LS.Strings.InStrRev(x, "OU=");
                int x1;
                // Whichever marker occurs later in x marks the rightmost component, and the name
                // begins three characters after it.
                if (p > o)
                {
                    x1 = p;
                }
                else
                {
                    x1 = o;
                }
                LS.OU mycon = new LS.OU();

                // This branch treats the match as the last component. The node gets the row's
                // counts and full path, and clearing x ends the loop.
                if ((p + o) == -1)
                {
                    mycon.Displayname = LS.Strings.Mid(x, x1 + 3);
                    mycon.Total = r["enabled"].ToString() + "/" + r["total"].ToString();
                    mycon.Fullpath = r["myOU"].ToString();
                    mycon.Level = lev;
                    mycon.Domain = r["domain"].ToString();

                    try
                    {
                        // Children are keyed by the node itself. When Add throws, as for a key
                        // already present, the catch looks up the stored entry by that key and
                        // carries on from it. Rows that share a parent path therefore merge into
                        // one branch.
                        currentitem.Children.Add(mycon, mycon);
                        currentitem = mycon;
                    }
                    catch
                    {
                        // The existing node takes this row's counts and path. A node first created
                        // as an intermediate step still gets its own totals this way.
                        currentitem = (LS.OU)currentitem.Children[mycon];
                        currentitem.Total = r["enabled"].ToString() + "/" + r["total"].ToString();
                        currentitem.Fullpath = r["myOU"].ToString();
                    }
                    x = "";
                }
                else
                {
                    mycon.Displayname = LS.Strings.Mid(x, x1 + 3);
                    mycon.Level = lev;
                    mycon.Domain = r["domain"].ToString();
                    try
                    {
                        currentitem.Children.Add(mycon, mycon);
                        currentitem = mycon;
                    }
                    catch
                    {
                        currentitem = (LS.OU)currentitem.Children[mycon];
                    }
                    // Keeps only the text before the component just handled, dropping the
                    // separator in front of it, so the next pass finds the next parent.
                    x = LS.Strings.Left(x, x1 - 1);
                }
                lev++;

            }
        }
    }
}
if (myOU != null)
{
    x = "";
    LS.General.GenerateUserOU(myOU, ref x);
    int i=0;
    // Only the last occurrence of images/ar1.png is swapped for images/ar3.png. The text is split
    // at that index, and ReplaceFirst is applied to the tail only.
    i = LS.Strings.InStrRev(x, "images/ar1.png");
    if (i != -1)
    {
        string start = LS.Strings.Mid(x,0,i);
        x = LS.Strings.Mid(x, i);
        x = start + LS.Strings.ReplaceFirst(x, "images/ar1.png", "images/ar3.png");
    }

    this.Response.Write(x);
}
// Cleared so the next domain starts with no tree and an empty buffer.
myOU = null;
x = "";

__w.Write("\r\n                <br />\r\n            </td>\r\n            ");


}

__w.Write("\r\n        </tr>\r\n            </table>\r\n</div>\r\n");

dt = null;

        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.widgets_userouoverview_aspx.__fileDependencies);
            // Runs request validation on the request's input collections when they are accessed.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed value that the page framework uses to identify this page type.
            return 1456738968;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Hands the request to the base handler, which runs the page lifecycle and calls the
            // render method.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
