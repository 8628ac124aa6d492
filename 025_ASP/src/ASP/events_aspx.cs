/*
 * Renders the event-log listing for one asset inside the "~/asset.master" master page. The
 * constructor records, once per process, the files the page depends on, and FrameworkInitialize
 * builds the control tree, attaches those dependencies and turns on request validation. The tree
 * fills two content regions: "assethead" gets an inline script that reloads the page when the
 * source drop-down changes, and "assetdetail" gets paging links, the "source" drop-down and one
 * block per row of DsEvents. The render methods read start, reclength, recsource and DsEvents from
 * the base page, so these must be set before rendering.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Serves requests through IHttpHandler, and the page lifecycle does all the work through the
    /// base Page class.
    /// </summary>
    public class events_aspx : global::events, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances, so the dependency list is built by the first instance only.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the wrapped dependency list built in the constructor and attached to every
        /// instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public events_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/events.aspx";
            if ((ASP.events_aspx.@__initialized == false)) {
                dependencies = new string[6];
                dependencies[0] = "~/events.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/events.aspx.cs";
                // The six paths cover this page, both master pages and their code files, so a
                // change to any of them is tracked as a change to this page.
                ASP.events_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.events_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            // This region has no child controls, so setting a render delegate is all it needs.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }

        /// <summary>
        /// Writes a script that binds a delegated change handler to every element with class "drp".
        /// Choosing a value reloads events.aspx with AssetID and that value as source, and choosing
        /// "All sources" drops the source parameter.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <script nonce=\"");

            #line 13 "events.aspx"

            // The nonce is HTML-encoded because it sits in an attribute; under a nonce-based
            // Content-Security-Policy the browser runs this script only if the value matches the
            // policy's nonce.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));

            #line default
            #line hidden
            @__w.Write("\" type=\"text/javascript\">\r\n\r\n        $(document).on(\"change\",\".drp\", function (event) " +
                    "{\r\n\r\n        if($(this).val() != \"All sources\") window.location = \"");

            #line 17 "events.aspx"
            @__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("events.aspx?AssetID=");

            #line 17 "events.aspx"
            // Request["AssetID"] goes through int.Parse, so only an integer reaches the script,
            // and "0012" is written as 12. A missing value throws ArgumentNullException and a
            // non-numeric one throws FormatException, so the page fails to render.
            @__w.Write(int.Parse(Request["AssetID"]));

            #line default
            #line hidden
            // The selected option value is joined onto the URL in the browser by string
            // concatenation, with no encoding step in the script.
            @__w.Write("&source=\" + $(this).val();\r\n        else window.location = \"");

            #line 18 "events.aspx"
            @__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("events.aspx?AssetID=");

            #line 18 "events.aspx"
            @__w.Write(int.Parse(Request["AssetID"]));

            #line default
            #line hidden
            @__w.Write("\";\r\n\r\n\r\n        });\r\n\r\n    </script>\r\n\r\n");

        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlsource() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.DropDownList)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.DropDownList();
            }
            this.source = @__ctrl;
            System.Web.UI.WebControls.DropDownList @__parameterReference = @__ctrl;
            @__parameterReference.TemplateControl = this;
            @__parameterReference.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "source";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "source");
            // The "drp" class is what the change handler in the head script selects on, so
            // renaming it stops the drop-down from reloading the page.
            @__ctrl.CssClass = "drp";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            // The drop-down is the only child added to this container, which is why the render
            // method can reach it as Controls[0].
            System.Web.UI.WebControls.DropDownList @__ctrl1 = this.@__BuildControlsource();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }

        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">" +
                    "\r\n  <tr>\r\n    <td>\r\n      &nbsp; Event Source:\r\n      ");

            #line 70 "events.aspx"
            // Depends on the drop-down being child 0 of the container; adding a parsed child ahead
            // of it would render the wrong control here.
            parameterContainer.Controls[0].RenderControl(@__w);

            #line default
            #line hidden
            @__w.Write("\r\n    Showing Event <strong>");

            #line 74 "events.aspx"
            // Shows a 1-based range: start 50 with 10 rows gives "51 to 60". With no rows and
            // start 0 it reads "1 to 0".
            @__w.Write(start + 1);

            #line default
            #line hidden
            @__w.Write("</strong> to <strong>");

            #line 74 "events.aspx"
            @__w.Write(DsEvents.Rows.Count + start);

            #line default
            #line hidden
            @__w.Write("</strong> ");

#line 74 "events.aspx"
 // Previous is a link only when a whole page fits before start. With reclength 25, start 25 links
 // to start=0, while start 10 renders plain text.
 if (start >= reclength) { 

            #line default
            #line hidden
            @__w.Write("<a href=\"");

            #line 74 "events.aspx"
            @__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("events.aspx?AssetID=");

            #line 74 "events.aspx"
            // The Request indexer searches query string, form, cookies and server variables and
            // ignores case, so "assetid" finds AssetID. A missing value makes ToString throw a
            // NullReferenceException.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["assetid"].ToString()));

            #line default
            #line hidden
            @__w.Write("&amp;source=");

            #line 74 "events.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(recsource));

            #line default
            #line hidden
            @__w.Write("&amp;start=");

            #line 74 "events.aspx"
            @__w.Write(start - reclength);

            #line default
            #line hidden
            @__w.Write("\">Previous</a>");

#line 74 "events.aspx"
 } else { 

            #line default
            #line hidden
            @__w.Write("Previous");

#line 74 "events.aspx"
 } 

            #line default
            #line hidden
            @__w.Write(" - ");

#line 74 "events.aspx"
 // Next is a link only when this page is exactly full, which is taken to mean more rows may
 // follow. A shorter page renders plain text.
 if (DsEvents.Rows.Count == reclength) { 

            #line default
            #line hidden
            @__w.Write(" <a href=\"");

            #line 74 "events.aspx"
            @__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("events.aspx?AssetID=");

            #line 74 "events.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["assetid"].ToString()));

            #line default
            #line hidden
            @__w.Write("&amp;source=");

            #line 74 "events.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(recsource));

            #line default
            #line hidden
            @__w.Write("&amp;start=");

            #line 74 "events.aspx"
            @__w.Write(start + reclength);

            #line default
            #line hidden
            @__w.Write("\">Next</a>");

#line 74 "events.aspx"
 } else { 

            #line default
            #line hidden
            @__w.Write("Next");

#line 74 "events.aspx"
 } 

            #line default
            #line hidden
            @__w.Write(" \r\n    </td>\r\n  </tr>\r\n</table>\r\n");

#line 78 "events.aspx"
 // The empty message comes before the outer table, which is still written with no rows inside.
 if (DsEvents.Rows.Count == 0) {   
            #line default
            #line hidden
            @__w.Write("\r\n<table border=\"0\" cellspacing=\"0\" cellpadding=\"4\">\r\n  <tr>\r\n    <td>No data av" +
                    "ailable </td>\r\n  </tr>\r\n</table>\r\n");

#line 82 "events.aspx"
 } 
            #line default
            #line hidden
            @__w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n  ");

#line 85 "events.aspx"
 
	int x = 1;
	// Holds the short-date text of the previous row. A date header is written whenever it changes,
	// so headers group consecutive rows only, and rows must arrive ordered by time for each day to
	// appear once.
	string lastdate = "";
    foreach (DataRow dr in DsEvents.Rows) {
		// The cast throws InvalidCastException if timegenerated is DBNull. Comparison uses the
		// culture's "d" format, while the header shows the user's DateFormat.
		if (lastdate != ((DateTime)dr["timegenerated"]).ToString("d")) { 
 
            #line default
            #line hidden
            @__w.Write("\r\n  <tr>\r\n    <td colspan=\"2\" class=\"compmenu\" ><img src=\"");

            #line 90 "events.aspx"
            @__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/cal.png\" align=\"absbottom\" /> <strong>");

            #line 90 "events.aspx"
            @__w.Write(((DateTime)dr["timegenerated"]).ToString(LS.User.Current().DateFormat));

            #line default
            #line hidden
            @__w.Write("</strong></td>\r\n  </tr>\r\n  ");

#line 91 "events.aspx"
 } 
		// Updated after the header check so that the next row is compared with this one.
		lastdate = ((DateTime)dr["timegenerated"]).ToString("d");
            #line default
            #line hidden
            @__w.Write("\r\n  <tr>\r\n    <td align=\"left\" valign=\"top\" ><table width=\"100%\" border=\"0\" cel" +
                    "lpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n      <tr>\r\n        <td><img src=" +
                    "\"");

            #line 99 "events.aspx"
            @__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/");

#line 99 "events.aspx"

          // Maps the event type code "1" to "5" to an icon file name written straight into the src
          // path. Any other value, including an empty one, falls back to space.gif.
          switch (dr["Eventtype"].ToString()) {
              case "1": 

            #line default
            #line hidden
            @__w.Write("everrorsm.png\r\n        ");

#line 101 "events.aspx"
                                 break;
              case "2": 
            #line default
            #line hidden
            @__w.Write("evwarningsm.png\r\n        ");

#line 102 "events.aspx"
                                   break;
              case "3": 
            #line default
            #line hidden
            @__w.Write("evinformationsm.png\r\n        ");

#line 103 "events.aspx"
                                       break;
              case "4": 
            #line default
            #line hidden
            @__w.Write("evsuccesssm.png\r\n        ");

#line 104 "events.aspx"
                                   break;
              case "5": 
            #line default
            #line hidden
            @__w.Write("evfailuresm.png\r\n        ");

#line 105 "events.aspx"
                                   break;
              default: 

            #line default
            #line hidden
            @__w.Write("space.gif");

#line 105 "events.aspx"
                    break;
          } 

            #line default
            #line hidden
            @__w.Write("\"  /> <strong>");

            #line 105 "events.aspx"
            // The "Microsoft-Windows-" prefix goes to LS.Strings.Replace with an empty replacement
            // before HTML-encoding, so only the displayed name is shortened.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Replace(dr["Sourcename"].ToString(),"Microsoft-Windows-","")));

            #line default
            #line hidden
            @__w.Write("</strong> Event ");

            #line 105 "events.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["Eventcode"]));

            #line default
            #line hidden
            @__w.Write(" <strong>");

            #line 105 "events.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["logfile"]));

            #line default
            #line hidden
            @__w.Write("</strong> \r\n          ");

#line 106 "events.aspx"
 // DBNull.ToString returns an empty string, so rows with a null or blank user skip the user line.
 if (dr["User"].ToString().Trim() != "") { 

            #line default
            #line hidden
            @__w.Write("\r\n          <strong>");

            #line 108 "events.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["User"]));

            #line default
            #line hidden
            @__w.Write("</strong>\r\n");

#line 109 "events.aspx"
 } 

            #line default
            #line hidden

            #line 110 "events.aspx"
            @__w.Write(((DateTime)dr["timegenerated"]).ToString(LS.User.Current().DateTimeFormat));

            #line default
            #line hidden
            @__w.Write("\r\n       </td>\r\n\r\n      </tr>\r\n    </table>\r\n      <table border=\"0\" cellspa" +
                    "cing=\"4\" cellpadding=\"0\">\r\n        <tr>\r\n          <td><table width=\"100%\" borde" +
                    "r=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n            <tr>\r\n              <td width" +
                    "=\"80\" valign=\"top\"><table border=\"0\" cellspacing=\"0\" cellpadding=\"1\">          " +
                    "     \r\n                <tr>\r\n                  <td><img src=\"");

            #line 116 "events.aspx"
            @__w.Write(LS.General.PathPrefix());

            #line default
            #line hidden
            @__w.Write("images/google10.png\" width=\"10\" height=\"10\" /></td>\r\n                  <td a" +
                    "lign=\"left\"><a href=\"https://www.google.com/search?q=");

            #line 116 "events.aspx"
            // The search uses the unshortened source name. Code 41 with source
            // "Microsoft-Windows-Kernel-Power" gives q=event+41+Microsoft-Windows-Kernel-Power,
            // since UrlEncode turns spaces into plus signs.
            @__w.Write(System.Web.HttpUtility.UrlEncode("event " + dr["Eventcode"].ToString() + " " + dr["Sourcename"].ToString()));

            #line default
            #line hidden
            @__w.Write("\"  target=\"_blank\" >Google</a></td>\r\n                </tr>\r\n              </table" +
                    "></td>\r\n              <td valign=\"top\" class=\"stipleft\"><table width=\"640\" borde" +
                    "r=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                <tr>\r\n                  <td" +
                    ">");

            #line 121 "events.aspx"
            @__w.Write(LS.General.FixMessage(Server.HtmlEncode(dr["Message"].ToString())));

            #line default
            #line hidden
            @__w.Write("</td>\r\n                  </tr>\r\n                </table></td>\r\n              </" +
                    "tr>\r\n          </table></td>\r\n        </tr>\r\n      </table></td>\r\n  </tr>\r\n  ");

#line 126 "events.aspx"
 x += 1;
} 
            #line default
            #line hidden
            @__w.Write("\r\n</table>\r\n");

        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.events_aspx @__ctrl) {
            // View state and event validation are off, so the drop-down keeps no state across
            // postbacks and its value arrives only through the query string built by the head
            // script.
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is set before the content templates are registered, ahead of any rendering
            // that formats dates.
            this.InitializeCulture();
            // These names must match the content placeholder IDs in the master page chain, or
            // ASP.NET rejects the content at runtime.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The tree is built before dependencies are attached so the master page and content
            // templates exist when the page is first used.
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.events_aspx.@__fileDependencies);
            // ValidateInput turns on validation of request collections, which runs when they are
            // read, so the Request lookups during rendering are checked at that point.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -687553205;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the request to Page.ProcessRequest, which runs the full page lifecycle,
            // including the two render methods above.
            base.ProcessRequest(context);
        }
    }
}
