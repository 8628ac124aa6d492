/*
 * Renders one row per domain with its enabled/total counts and a collapsible tree of units built
 * from distinguished-name strings made of OU=, CN= and DC= parts. __Render__control1 checks read
 * permission and loads the domain list. For each domain it loads the OU rows, parses every path
 * into LS.OU nodes under a root for that domain, and hands the root to
 * LS.General.GenerateComputerOU to produce nested markup. The client script written first drives
 * the expand/collapse images and a Show all / Hide all link. The tree variables are reused across
 * rows and domains and are reset where noted below.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using LS.Enums;

namespace ASP
{
    public class widgets_compouoverview_aspx : LS.BaseControl, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler
    {

        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // The cast throws if the configured profile is of a type other than
                // DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #region Web Form Designer generated code

        [System.Diagnostics.DebuggerNonUserCode()]
        override protected void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            __BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }
        
        
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(widgets_compouoverview_aspx __ctrl)
        {
            __ctrl.ContentType = "text/html";
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();

            // All output comes from __Render__control1; the control has no parsed children.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));

        }

#endregion

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            return 1382582989;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
        
        private static bool __initialized;

        private static System.Object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public widgets_compouoverview_aspx()
        {
            this.AppRelativeVirtualPath = "~/Widgets/CompOUOverview.aspx";
            // Only the first instance computes the dependency list; later instances reuse the
            // static fields.
            if ((global::ASP.widgets_compouoverview_aspx.__initialized == false))
            {
                System.String[] dependencies = new System.String[1];
                dependencies[0] = "~/Widgets/CompOUOverview.aspx";
                global::ASP.widgets_compouoverview_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.widgets_compouoverview_aspx.__initialized = true;
            }
        }

        // Control tree construction method
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {

            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
                // Read permission is checked before the domain query and before any output.
                LS.User.Current().CheckRoleRedirect(Permission.PERMISSION_READ);

                // Each domain row supplies the domain, Enabled and Total columns used in the
                // domain rows below.
                var domains = LS.DB.ExecuteObject("web50getdomains", true);
                DataTable ous = new DataTable();
                // x holds the part of the current OU path still to be parsed. It shrinks from the
                // right as each segment is consumed.
                string x = "";
                int epos, bpos;
                // parent is the root node for the current domain. currentOU walks down from it
                // while one path is parsed, and level counts the depth of the segment being added,
                // starting at 1.
                LS.OU parent = null;
                int level;
                LS.OU currentOU = null;
                LS.OU thisOU = null;
                int start;
                String OUoutput = "";


                __w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $(document).on('click', \'#compouoverviewwidget");
#line 30 "..\Widgets\CompOUOverview.aspx"
                // Every selector carries the TabControlID suffix, so the handlers act only on this
                // instance's table and link.
                __w.Write(TabControlID);
#line default
#line hidden
                // Any data-collapsed value other than '0', including a missing attribute, counts
                // as collapsed. An expander without the attribute therefore opens on its first
                // click.
                __w.Write(" .ouexpander\', function () {\r\n            if ($(this).attr(\'data-collapsed\') != \'0\') {\r\n                $(this).attr(\'data-collapsed\', \'0\');\r\n                $(this).parent().find(\'> div\').show();\r\n                $(this).attr(\'src\', \'");
#line 35 "..\Widgets\CompOUOverview.aspx"
                __w.Write(LS.General.PathPrefix());
#line default
#line hidden
                __w.Write("images/collapse.gif\');\r\n            }\r\n            else {\r\n                $(this).attr(\'data-collapsed\', \'1\');\r\n                $(this).parent().find(\'> div\').hide();\r\n                $(this).attr(\'src\', \'");
#line 40 "..\Widgets\CompOUOverview.aspx"
                __w.Write(LS.General.PathPrefix());
#line default
#line hidden
                __w.Write("images/expand.gif\');\r\n            }\r\n        });\r\n\r\n        $(document).on(\'click\', \'#compouoverviewwidget");
#line 44 "..\Widgets\CompOUOverview.aspx"
                __w.Write(TabControlID);
#line default
#line hidden
                // This is the domain-row toggle. The first image in the first cell keeps its state
                // on that cell, and shows or hides the divs in the second cell of the same row.
                __w.Write(" tr td:nth-child(1) img:first-child\', function () {\r\n            if ($(this).parent().attr(\'data-collapsed\') != \'0\') {\r\n                $(this).parent().attr(\'data-collapsed\', \'0\');\r\n                $(this).attr(\'src\', \'");
#line 47 "..\Widgets\CompOUOverview.aspx"
                __w.Write(LS.General.PathPrefix());
#line default
#line hidden
                __w.Write("images/collapse.gif\');\r\n                $(this).parent().parent().find(\'td:nth-child(2) > div\').show();\r\n            }\r\n            else {\r\n                $(this).parent().attr(\'data-collapsed\', \'1\');\r\n                $(this).attr(\'src\', \'");
#line 51 "..\Widgets\CompOUOverview.aspx"
                __w.Write(LS.General.PathPrefix());
#line default
#line hidden
                __w.Write("images/expand.gif\');\r\n                $(this).parent().parent().find(\'td:nth-child(2) > div\').hide();\r\n            }\r\n        });\r\n\r\n        $(document).on(\'click\', \'#compouoverviewshow");
#line 55 "..\Widgets\CompOUOverview.aspx"
                __w.Write(TabControlID);
#line default
#line hidden
                // Show all / Hide all compares the link's text and clicks only the toggles whose
                // state differs from the target, then flips the label. The text must read exactly
                // 'Show all' for the expanding branch to run.
                __w.Write("\', function (e) {\r\n            e.preventDefault();\r\n            if ($(this).html() == \'Show all\') {\r\n                $(\'#compouoverviewwidget");
#line 58 "..\Widgets\CompOUOverview.aspx"
                __w.Write(TabControlID);
#line default
#line hidden
                __w.Write(" .ouexpander\').each(function () {\r\n                    if ($(this).attr(\'data-collapsed\') != \'0\') $(this).trigger(\'click\');\r\n                });\r\n                $(\'#compouoverviewwidget");
#line 61 "..\Widgets\CompOUOverview.aspx"
                __w.Write(TabControlID);
#line default
#line hidden
                __w.Write(" tr td:nth-child(1) img:first-child\').each(function () {\r\n                    if ($(this).parent().attr(\'data-collapsed\') != \'0\') $(this).trigger(\'click\');\r\n                });\r\n                $(this).html(\'Hide all\');\r\n            }\r\n            else {\r\n                $(\'#compouoverviewwidget");
#line 65 "..\Widgets\CompOUOverview.aspx"
                __w.Write(TabControlID);
#line default
#line hidden
                __w.Write(" .ouexpander\').each(function () {\r\n                    if ($(this).attr(\'data-collapsed\') == \'0\') $(this).trigger(\'click\');\r\n                });\r\n                $(\'#compouoverviewwidget");
#line 68 "..\Widgets\CompOUOverview.aspx"
                __w.Write(TabControlID);
#line default
#line hidden
                __w.Write(" tr td:nth-child(1) img:first-child\').each(function () {\r\n                    if ($(this).parent().attr(\'data-collapsed\') == \'0\') $(this).trigger(\'click\');\r\n                });\r\n                $(this).html(\'Show all\');\r\n            }\r\n        });\r\n    });\r\n</script>\r\n<div class=\"dragbox-content\">\r\n    <a href=\"#\" id=\"compouoverviewshow");
#line 76 "..\Widgets\CompOUOverview.aspx"
                __w.Write(TabControlID);
#line default
#line hidden
                __w.Write("\" style=\"float: right; margin-right: 5px;\">Show all</a>\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"1\" id=\"compouoverviewwidget");
#line 77 "..\Widgets\CompOUOverview.aspx"
                __w.Write(TabControlID);
#line default
#line hidden
                __w.Write("\" style=\"margin-top: 5px;\">\r\n        ");
#line 78 "..\Widgets\CompOUOverview.aspx"

            foreach (DataRow domain in domains.Rows)
            {
                ous.Reset();
                // The OU rows for this domain replace the previous domain's table; the domain name
                // is passed as @domain.
                ous = LS.DB.ExecuteObject("web50GetOUsbydomain", true, LS.DB.NewDBParameter("@domain",domain["domain"].ToString()));

            
#line default
#line hidden
                __w.Write("\r\n        <tr>\r\n            <td width=\"30\" align=\"left\" valign=\"top\">\r\n                ");
#line 83 "..\Widgets\CompOUOverview.aspx"
                                 // The expand image is written only when the domain has OU rows;
                                 // otherwise a spacer span keeps the domain icon aligned.
                                 if(ous.Rows.Count > 0) {
#line default
#line hidden
                __w.Write("\r\n                    <img height=\"9\" width=\"9\" style=\"padding-top:4px\" src=\"");
#line 84 "..\Widgets\CompOUOverview.aspx"
                                                                                    __w.Write(LS.General.PathPrefix());
#line default
#line hidden
                __w.Write("images/expand.gif\" align=\"top\"> \r\n                ");
#line 85 "..\Widgets\CompOUOverview.aspx"
                 }else{
#line default
#line hidden
                __w.Write("\r\n                    <span style=\"margin-left: 6px;\">&nbsp;</span>\r\n                ");
#line 87 "..\Widgets\CompOUOverview.aspx"
                 }
#line default
#line hidden
                __w.Write("\r\n                <img src=\"");
#line 88 "..\Widgets\CompOUOverview.aspx"
                 __w.Write(LS.General.PathPrefix());
#line default
#line hidden
                __w.Write("images/scanning-ad-domain-16.png\" width=\"16\" height=\"16\" />\r\n            </td>\r\n            <td align=\"left\" valign=\"top\">\r\n                <span class=\"bigt\"><a href=\"");
#line 91 "..\Widgets\CompOUOverview.aspx"
                 __w.Write(LS.General.PathPrefix());
#line default
#line hidden
                __w.Write("Report/report.aspx?det=Web50getdomain&amp;title=Domain ");
#line 91 "..\Widgets\CompOUOverview.aspx"
                                                                                          // The domain name is URL-encoded in both the report
                                                                                          // title and the @domain parameter.
                                                                                          __w.Write(HttpUtility.UrlEncode(domain["domain"].ToString()));
#line default
#line hidden
                __w.Write("&amp;@domain=");
#line 91 "..\Widgets\CompOUOverview.aspx"
                                                                                                                               __w.Write(HttpUtility.UrlEncode(domain["domain"].ToString()));
#line default
#line hidden
                __w.Write("\">\r\n                                       ");
#line 92 "..\Widgets\CompOUOverview.aspx"
                                   // An empty domain name is shown as Blank domain, and its link
                                   // still carries an empty @domain value.
                                   if(domain["domain"].ToString() == ""){
#line default
#line hidden
                __w.Write("\r\n                                           Blank domain\r\n                                       ");
#line 94 "..\Widgets\CompOUOverview.aspx"
                                   }else{
#line 95 "..\Widgets\CompOUOverview.aspx"
                                                             __w.Write(HttpUtility.HtmlEncode(LS.General.MakeTextok(domain["domain"])));
#line default
#line hidden
                __w.Write("\r\n                                       ");
#line 96 "..\Widgets\CompOUOverview.aspx"
                                   }
#line default
#line hidden
                __w.Write("\r\n                                   </a><span class=\"lg\">(");
#line 97 "..\Widgets\CompOUOverview.aspx"
                                                           // Shown as (Enabled/Total Enabled), for example
                                                           // (12/15 Enabled).
                                                           __w.Write(HttpUtility.HtmlEncode(domain["Enabled"]));
#line default
#line hidden
                __w.Write("/");
#line 97 "..\Widgets\CompOUOverview.aspx"
                                                                                            __w.Write(HttpUtility.HtmlEncode(domain["Total"]));
#line default
#line hidden
                __w.Write(" Enabled)</span></span><br />\r\n                ");
#line 98 "..\Widgets\CompOUOverview.aspx"
                 if(ous.Rows.Count > 0){
                    // A new root is made for each domain, named from the domain column of the
                    // first OU row. Every OU of this domain is placed below it.
                    parent = new LS.OU();
                    parent.Displayname = ous.Rows[0]["domain"].ToString();
                    foreach(DataRow row in ous.Rows){
                        
                        // Rows with an empty ou add nothing to the tree.
                        if (row["ou"].ToString() != String.Empty)
                        {
                            // Each path is parsed from the domain root, starting at depth 1.
                            level = 1;
                            currentOU = parent;
                            try
                            {
                                // Keeps the text before the first DC=. With
                                // OU=Sales,OU=Europe,DC=corp,DC=local, the part left to parse is
                                // the OU=Sales,OU=Europe portion. If this throws, x is empty and
                                // the row adds nothing.
                                x = LS.Strings.Mid(row["ou"].ToString(), 0, LS.Strings.InStr(row["ou"].ToString(), "DC=") - 1);
                            }
                            catch
                            {
                                x = "";
                            }
                            // Each pass consumes one segment from the right. In the example,
                            // Europe is added at level 1 and then Sales at level 2, so the domain
                            // side of the path becomes the top of the tree.
                            while (x != "")
                            {
                                epos = LS.Strings.InStrRev(x, "CN=");
                                bpos = LS.Strings.InStrRev(x, "OU=");
                                // start is the later of the two markers, so whichever of CN= or
                                // OU= comes last is taken next. This lets CN= and OU= segments mix
                                // in one path.
                                if (epos > bpos)
                                {
                                    start = epos;
                                }
                                else
                                {
                                    start = bpos;
                                }
                                thisOU = new LS.OU();
                                // A sum of -1 marks the last segment, for example OU= at position
                                // 0 with no CN= left (-1 + 0). Only that leaf gets the row's
                                // totals and full path; intermediate nodes get neither.
                                if (epos + bpos == -1)
                                {
                                    thisOU.Displayname = LS.Strings.Mid(x, start + 3);
                                    thisOU.Total = row["enabled"]?.ToString() + "/" + row["total"].ToString();
                                    thisOU.Fullpath = row["ou"].ToString();
                                    thisOU.Level = level;
                                    thisOU.Domain = row["domain"].ToString();
                                    try
                                    {
                                        // If Add fails, the code takes it that a matching child
                                        // already exists and moves into that existing node. Rows
                                        // that share a parent path therefore extend one branch
                                        // instead of duplicating it.
                                        currentOU.Children.Add(thisOU, thisOU);
                                        currentOU = thisOU;
                                    }
                                    catch
                                    {
                                        // A node first made as an intermediate segment gets its
                                        // totals and full path here when a later row names it as
                                        // the leaf. For example, Europe, made while parsing
                                        // OU=Sales,OU=Europe, gets its counts when the row for
                                        // OU=Europe itself arrives.
                                        currentOU = (LS.OU)currentOU.Children[thisOU];
                                        currentOU.Total = row["enabled"]?.ToString() + "/" + row["total"].ToString();
                                        currentOU.Fullpath = row["ou"].ToString();
                                    }
                                    // Clearing x ends the loop after the leaf.
                                    x = "";
                                }
                                else
                                {
                                    thisOU.Displayname = LS.Strings.Mid(x, start + 3);
                                    thisOU.Level = level;
                                    thisOU.Domain = row["domain"].ToString();
                                    try
                                    {
                                        currentOU.Children.Add(thisOU, thisOU);
                                        currentOU = thisOU;
                                    }
                                    catch
                                    {
                                        // An intermediate segment that already exists is reused
                                        // without changing its totals or path.
                                        currentOU = (LS.OU)currentOU.Children[thisOU];
                                    }
                                    // Drops the consumed segment and the separator before it,
                                    // leaving OU=Sales from the example for the next pass.
                                    x = LS.Strings.Left(x, start - 1);
                                }
                                // Each consumed segment moves one level deeper for the next pass.
                                level++;
                            }
                        }
                    }
                }
                // parent is non-null only when the domain had OU rows, so domains without OUs
                // write no tree.
                if(parent != null){
                    OUoutput = "";
                    // GenerateComputerOU fills OUoutput with the markup for the whole tree.
                    // OUoutput is cleared first so one domain's markup is not repeated for the
                    // next.
                    LS.General.GenerateComputerOU(parent, ref OUoutput);
                    // Only the last images/ar1.png is changed to images/ar3.png: the text is split
                    // at that position and ReplaceFirst runs on the tail. When the image is
                    // absent, InStrRev gives -1 and the markup is written unchanged.
                    start = LS.Strings.InStrRev(OUoutput, "images/ar1.png");
                    if (start != -1)
                    {
                        String a = LS.Strings.Mid(OUoutput, 0, start);
                        OUoutput = LS.Strings.Mid(OUoutput,start);
                        OUoutput =  a + LS.Strings.ReplaceFirst(OUoutput, "images/ar1.png", "images/ar3.png");
                    }
                    Response.Write(OUoutput);
                }
                // Reset so the next domain starts with no root and empty markup.
                parent = null;
                OUoutput = "";
                
#line default
#line hidden
                __w.Write("\r\n                <br />\r\n            </td>\r\n            ");
#line 172 "..\Widgets\CompOUOverview.aspx"
}
#line default
#line hidden
                __w.Write("\r\n        </tr>\r\n            </table>\r\n</div>\r\n");
#line 94 "..\Widgets\CompOUOverview.aspx"

    // Drops the last OU table once every domain row has been written.
    ous = null;

#line default
#line hidden
        }

        #line default
        #line hidden
    }
}
