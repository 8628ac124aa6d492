/*
 * Renders the audit tab as a table of scan records for one Entra ID user, with one row per record
 * read from SqlReader. The Exchange, on-premises AD and Entra ID columns each appear only when the
 * matching ShowCol flag is true. The header and every data row test those same flags, so the cells
 * line up. Page setup follows the same pattern as the other tab pages: a one-time static
 * dependency list, no view state, and a render delegate that writes all output.
 */
namespace ASP {
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Miletra;

    
    /// <summary>
    /// Besides AzureAdUser, rendering reads SqlReader and the three ShowCol flags from the
    /// User_Tabs_AzureAd_Audit base class.
    /// </summary>
    public class user_tabs_azuread_audit_aspx : global::User_Tabs_AzureAd_Audit, System.Web.IHttpHandler {
        
        /// <summary>
        /// True once the first instance has stored the dependency list; shared by all instances.
        /// </summary>
        private static bool __initialized;

        private static object __fileDependencies;

        /// <summary>
        /// Sets the page path on every instance and fills the static dependency fields on first
        /// construction only.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public user_tabs_azuread_audit_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/User/Tabs/AzureAd/Audit.aspx";
            if ((global::ASP.user_tabs_azuread_audit_aspx.__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/User/Tabs/AzureAd/Audit.aspx";
                dependencies[1] = "~/User/Tabs/AzureAd/Audit.aspx.cs";
                global::ASP.user_tabs_azuread_audit_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.user_tabs_azuread_audit_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Turns view state off, lets InitializeCulture apply any culture override, and routes
        /// rendering to __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.user_tabs_azuread_audit_aspx __ctrl) {
            __ctrl.EnableViewState = false;
            this.InitializeCulture();
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// When AzureAdUser is null, nothing is written apart from a trailing line break. Otherwise
        /// the header row is followed by one data row per record that SqlReader.Read() returns.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            #line 6 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Audit.aspx"
 

   	    // CSS classes for the data cells. They start as lef and swap after each row that renders
   	    // without an exception, which gives alternating stripes.
   	    string cls = "lef";
	    string rightCls = "lef";
	    string headerCls = "tblcell";

	    
            #line default
            #line hidden
            
            #line 12 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Audit.aspx"
 

        if (AzureAdUser != null)
        {
            

            
            #line default
            #line hidden
__w.Write("            <div>\r\n                <table width=\"100%\" cellspacing=\"0\" cellpadding=\"2" +
"\" style=\"border: 1px black solid;\" border=\"0\">\r\n                    <tr>\r\n                " +
"        <td class=tblcell>Date</td>");

            
            #line 19 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Audit.aspx"

                        // Each optional header cell is written only when its ShowCol flag is true;
                        // the data rows test the same flags in the same order, so headers and
                        // cells line up.
                        if (ShowColExchange)
                            Response.Write("<td class=" + headerCls + ">Exchange live</td>");
                        if (ShowColOnPremAD)
                            Response.Write("<td class=" + headerCls + ">On-Premises AD</td>");
                        if (ShowColAzureAD)
                            Response.Write("<td class=" + headerCls + ">Microsoft Entra ID (Azure Active Directory)</td>");
                    

            
            #line default
            #line hidden
__w.Write("                        <td width=\"100%\">&nbsp;</td>\r\n                    </tr>\r\n     " +
"               ");

            
            #line 25 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Audit.aspx"
 
                    // The loop calls SqlReader.Read() until it returns false, so it renders the
                    // records in the order the reader yields them and leaves the reader at its
                    // end.
                    while (SqlReader.Read())
                    {

            
            #line default
            #line hidden
// The row tag is opened here, outside the try; its id attribute and cells are written inside it.
__w.Write("                        <tr");

            
            #line 28 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Audit.aspx"

                        string bgcolor = "#fff9df"; //yellow
                        // Any exception in this block, such as a column value that Convert.ToInt32
                        // or GetDateTime cannot turn into a number or date, jumps to the empty
                        // catch. The rest of that row is not written, the stripe toggle is
                        // skipped, and the loop goes on with the next record.
                        try
                        {
                            // rowschanged is passed to ScanStatusText for every status column of
                            // the row.
                            var changedRows =  Convert.ToInt32(SqlReader["rowschanged"]);
                            // Column 0 is read as the scan time and is later converted with
                            // ScanDateLocal for display.
                            var chSince = (System.DateTime) SqlReader.GetDateTime(0);
                            int runtimesec = Convert.ToInt32(SqlReader["ScanDuration"]);
                            System.TimeSpan ts = System.TimeSpan.FromMilliseconds(runtimesec);
                            TimeSpan ts2 = System.DateTime.Now - LS.User.Current().ScanDateLocal(chSince);

                            //red if the last scan failed apparently
                            if (ts2.TotalHours > 12) {
                                bgcolor = "#ce0022";
                            }
                                //yellow if last change less than a week ago AND has less or equal assets
                            else if (ts2.TotalDays <= 7 && changedRows <= 0
                                     || changedRows < 0)
                            {
                                bgcolor = "#fff9df";
                            }
                            else if (changedRows > 0)
                            {
                                //blue - changes ahead
                                bgcolor = "#dfeeff";
                            }
                            else
                            {
                                //everything fine, green
                                bgcolor = "#e6ffdf";
                            }

                            System.DateTime scanTooltip = LS.User.Current().ScanDateLocal(System.DateTime.Now).Subtract(ts);
                            if (runtimesec < 0)
                                scanTooltip = LS.User.Current().ScanDateLocal(chSince).AddMilliseconds(runtimesec*-1);
                            string tctext = "start time: " + scanTooltip.ToString(LS.User.Current().DateTimeFormat) + "\nscan duration: " + Math.Round(ts.TotalSeconds, 1) +" seconds";
                            if (runtimesec < 0)
                                tctext = "unfinished";

                            // dt is the scan time after ScanDateLocal, and it is what the Date
                            // cell shows.
                            var dt = LS.User.Current().ScanDateLocal(chSince);
                            // Status codes for the three sources; each is read and converted even
                            // when its column is hidden by the ShowCol flags.
                            var adstatus = Convert.ToInt32(SqlReader["adstatus"]);
                            var azurestatus = Convert.ToInt32(SqlReader["azuread_status"]);
                            var exchangestatus = Convert.ToInt32(SqlReader["exchangestatus"]);

                            
            #line default
            #line hidden
// The row id joins the record's id and azureid columns with underscores, both HTML-encoded; for id
// 5 and azureid abc it reads tr_5_abc.
__w.Write(" id=\"tr_");

            
            #line 71 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Audit.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(SqlReader["id"]));

            
            #line default
            #line hidden
__w.Write("_");

            
            #line 71 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Audit.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(SqlReader["azureid"]));

            
            #line default
            #line hidden
__w.Write("\">\r\n                            <td class=\"");

            
            #line 72 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Audit.aspx"
__w.Write(System.Web.HttpUtility.HtmlEncode(cls));

            
            #line default
            #line hidden
__w.Write("\"><nobr>");

            
            #line 72 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Audit.aspx"
// Appends ":ss" to the user's DateTimeFormat so seconds are shown; a format of "yyyy-MM-dd HH:mm"
// becomes "yyyy-MM-dd HH:mm:ss".
__w.Write(System.Web.HttpUtility.HtmlEncode(dt.ToString(LS.User.Current().DateTimeFormat + ":ss")));

            
            #line default
            #line hidden
__w.Write("</nobr></td>");

            
            #line 72 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Audit.aspx"

                                // The Exchange cell takes cls, while the AD and Entra ID cells
                                // take rightCls, which adds rig on striped rows. The cell text
                                // comes from LS.General.ScanStatusText with the status code and
                                // the changed-row count.
                                if (ShowColExchange)
                                Response.Write("<td class=" + cls + "><nobr>" + LS.General.ScanStatusText(exchangestatus, changedRows) + "</nobr></td>");
                                if (ShowColOnPremAD)
                                    Response.Write("<td class=" + rightCls + "><nobr>" + LS.General.ScanStatusText(adstatus, changedRows) + "</nobr></td>");
                                if (ShowColAzureAD)
                                Response.Write("<td class=" + rightCls + "><nobr>" + LS.General.ScanStatusText(azurestatus, changedRows) + "</nobr></td>");
                            

            
            #line default
            #line hidden
__w.Write("                            <td width=\"100%\">&nbsp;</td>\r\n                        </tr>" +
"\r\n                        ");

            
            #line 76 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Audit.aspx"

                            // Swaps the stripe classes so lef rows alternate with ne rows
                            // (rightCls ne rig). The first, third and fifth successfully rendered
                            // rows therefore use lef.
                            if (cls == "ne")
                            {
                                cls = "lef";
                                rightCls = "lef";
                            }
                            else
                            {
                                cls = "ne";
                                rightCls = "ne rig";
                                headerCls = "tblcell ne";
                            }
                        }
                        catch
                        {
                        }
                    }

            
            #line default
            #line hidden
// Closes the table and wrapper div inside the AzureAdUser branch.
__w.Write("                </table>\r\n            </div>\r\n            <br class=\"clear\"/>\r\n        ");

            
            #line 97 "C:\inetpub\wwwroot\LsAgentBrowser\User\Tabs\AzureAd\Audit.aspx"
 } 

            
            #line default
            #line hidden
__w.Write("\r\n");


        }
        
        /// <summary>
        /// Builds the tree, attaches the static dependencies to the response and enables request
        /// validation, in that order, before the lifecycle begins.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.user_tabs_azuread_audit_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Fixed number returned for every instance of this page type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1483008073;
        }
        /// <summary>
        /// Delegates to the base Page pipeline, which renders through __Render__control1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
        
    }
}
