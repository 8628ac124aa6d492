/*
 * Renders an asset's event list in the asset.master layout across two content areas. "assethead"
 * gets a jQuery script that reloads the page when the event-source drop-down changes, and
 * "assetdetail" gets a paging bar plus the rows of DsEvents grouped under one header per day. The
 * constructor stores the file dependency list once per class in static fields, and
 * FrameworkInitialize registers one template builder per area. Each builder attaches a render
 * delegate that writes markup straight from the inherited start, reclength, recsource and
 * DsEvents. The only child control is the "source" drop-down, built by __BuildControlsource and
 * drawn from inside the detail markup.
 */
namespace ASP
{
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing.Printing;
    using System.Security;
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    
    /// <summary>
    /// The render delegates read DsEvents, start, reclength, recsource and source from the base
    /// class events, so the base must have filled them before rendering; a null DsEvents makes the
    /// detail rendering throw.
    /// </summary>
    public class events_aspx : global::events, System.Web.IHttpHandler {
        /// <summary>
        /// Shared by every instance of the class; it becomes true only after __fileDependencies has
        /// been assigned, so later constructions skip rebuilding the list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped list built in the constructor; FrameworkInitialize adds it to each
        /// instance, and ASP.NET uses these files to decide when the compiled page is out of date.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public events_aspx() {
            string[] dependencies;
            // Set on every instance, ahead of the one-time check, because each page object needs
            // its own virtual path.
            this.AppRelativeVirtualPath = "~/events.aspx";
            if ((ASP.events_aspx.@__initialized == false)) {
                // Six entries: this page and its code-behind, plus asset.master and main.master
                // with their code-behind files, so a change to any of them counts as a change to
                // this page.
                dependencies = new string[6];
                dependencies[0] = "~/events.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/events.aspx.cs";
                ASP.events_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.events_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.Control @__parser = @__ctrl;
            // The head area has no child controls; all of its output comes from __RenderContent1
            // through this delegate.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// The script binds a change handler on document for any element with class drp, which
        /// matches the CssClass given to the source drop-down, so it works although the list is
        /// rendered later in the detail area. Picking anything other than "All sources" navigates
        /// to events.aspx with AssetID and source set to the chosen value; "All sources" navigates
        /// with AssetID only, dropping the source filter.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <script type=\"text/javascript\">\r\n\r\n        $(document).on(\"change\",\".drp\", functio" +
                    "n (event) {\r\n\r\n        if($(this).val() != \"All sources\") window.location = \"");
            
            #line 11 "events.aspx"
      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("events.aspx?AssetID=");
            
            #line 11 "events.aspx"
                                             // int.Parse lets only an integer reach the script
                                             // text; a missing AssetID throws
                                             // ArgumentNullException and a non-numeric one
                                             // FormatException, so rendering stops instead of
                                             // writing the raw value. For AssetID=42 the script
                                             // builds events.aspx?AssetID=42&source= plus the
                                             // chosen value.
                                             @__w.Write(int.Parse(Request["AssetID"]));
            
            #line default
            #line hidden
            @__w.Write("&source=\" + $(this).val();\r\n        else window.location = \"");
            
            #line 12 "events.aspx"
      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("events.aspx?AssetID=");
            
            #line 12 "events.aspx"
                                   @__w.Write(int.Parse(Request["AssetID"]));
            
            #line default
            #line hidden
            @__w.Write("\";\r\n\r\n\r\n        });\r\n\r\n    </script>\r\n\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlsource() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.DropDownList)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.DropDownList();
            }
            this.source = @__ctrl;
            System.Web.UI.Control @__parser = @__ctrl;
            // Setting the page as TemplateControl before ApplyStyleSheetSkin lets the page's theme
            // skin for DropDownList apply to this control.
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "source";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "source");
            @__ctrl.CssClass = "drp";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.Control @__parser = @__ctrl;
            // The drop-down is the only child added to the content container, which is why
            // __RenderContent2 can reach it as parameterContainer.Controls[0].
            System.Web.UI.WebControls.DropDownList @__ctrl1 = this.@__BuildControlsource();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            // Once a render delegate is set, the container's children are drawn only where the
            // delegate renders them, so __RenderContent2 must render the drop-down itself.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the paging bar and the event list; start is the zero-based offset of the first
        /// shown row and reclength the page size, and the Previous and Next links keep AssetID and
        /// recsource while shifting start by one page length.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu" +
                    "\">\r\n  <tr>\r\n    <td>\r\n      &nbsp; Event Source:\r\n      ");
            
            #line 82 "events.aspx"
// Renders the drop-down inside the "Event Source:" cell; if another child were added before it,
// index 0 would pick the wrong control.
parameterContainer.Controls[0].RenderControl(@__w);

            
            #line default
            #line hidden
            @__w.Write("\r\n    Showing Event <strong>");
            
            #line 92 "events.aspx"
                 // Turns the zero-based offset into a one-based position; with start 20 and 10
                 // rows the bar reads "Showing Event 21 to 30".
                 @__w.Write(start+1);
            
            #line default
            #line hidden
            @__w.Write("</strong> to <strong>");
            
            #line 92 "events.aspx"
                                                   // The last position is the offset plus the rows
                                                   // actually returned, so a short final page shows its
                                                   // true end; with no rows it reads start+1 to start,
                                                   // e.g. "1 to 0".
                                                   @__w.Write(DsEvents.Rows.Count + start);
            
            #line default
            #line hidden
            @__w.Write("</strong> ");
            
            #line 93 "events.aspx"
               // A Previous link appears only when a full page fits before the current offset, so
               // start-reclength never goes negative; with start 20 and reclength 10 the link uses
               // start=10, while start 5 gives plain text.
               if(start >= reclength) {
            
            #line default
            #line hidden
            @__w.Write("<a href=\"");
            
            #line 93 "events.aspx"
                                                                        @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("events.aspx?AssetID=");
            
            #line 93 "events.aspx"
                                                                                               // Request lookups ignore case, so "assetid" reads
                                                                                               // the same value as "AssetID"; the value is
                                                                                               // HTML-encoded because it is written into an href
                                                                                               // attribute.
                                                                                               @__w.Write(HttpUtility.HtmlEncode(Request["assetid"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;source=");
            
            #line 93 "events.aspx"
                                                                                                                                            // recsource carries the current source filter into
                                                                                                                                            // the link so paging keeps the same filter.
                                                                                                                                            @__w.Write(HttpUtility.HtmlEncode(recsource));
            
            #line default
            #line hidden
            @__w.Write("&amp;start=");
            
            #line 93 "events.aspx"
                                                                                                                                                                            @__w.Write(start-reclength);
            
            #line default
            #line hidden
            @__w.Write("\">Previous</a>");
            
            #line 93 "events.aspx"
                                                                                                                                                                                              }else{
            
            #line default
            #line hidden
            @__w.Write("Previous");
            
            #line 93 "events.aspx"
                                               }
            
            #line default
            #line hidden
            @__w.Write(" - ");
            
            #line 94 "events.aspx"
               // Next is offered only when this page came back full, since no total count is used;
               // when the total is an exact multiple of reclength, the last full page still links
               // to a page with no rows.
               if(DsEvents.Rows.Count == reclength) { 
            
            #line default
            #line hidden
            @__w.Write(" <a href=\"");
            
            #line 94 "events.aspx"
                                                                                   @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("events.aspx?AssetID=");
            
            #line 94 "events.aspx"
                                                                                                                  @__w.Write(HttpUtility.HtmlEncode(Request["assetid"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;source=");
            
            #line 94 "events.aspx"
                                                                                                                                                               @__w.Write(HttpUtility.HtmlEncode(recsource));
            
            #line default
            #line hidden
            @__w.Write("&amp;start=");
            
            #line 94 "events.aspx"
                                                                                                                                                                                               @__w.Write(start+reclength);
            
            #line default
            #line hidden
            @__w.Write("\">Next</a>");
            
            #line 94 "events.aspx"
                                                                                                                                                                                                                 }else{
            
            #line default
            #line hidden
            @__w.Write("Next");
            
            #line 94 "events.aspx"
                                               }
            
            #line default
            #line hidden
            @__w.Write(" \r\n    </td>\r\n  </tr>\r\n</table>\r\n");
            
            #line 98 "events.aspx"
 // The notice is written in addition to the list: the table below is still opened and closed, just
 // with no rows.
 if (DsEvents.Rows.Count == 0) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n<table border=\"0\" cellspacing=\"0\" cellpadding=\"4\">\r\n  <tr>\r\n    <td>No data ava" +
                    "ilable </td>\r\n  </tr>\r\n</table>\r\n");
            
            #line 101 "events.aspx"
        } 
            
            #line default
            #line hidden
            @__w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n  ");
            
            #line 104 "events.aspx"
    // datum holds the short-date text of the previous row and starts empty, so the first row
    // always gets a day header.
    int i = 1;string datum="";
            
            #line default
            #line hidden
            
            #line 105 "events.aspx"
     foreach (DataRow dr in DsEvents.Rows) {
            
            #line default
            #line hidden
            
            #line 105 "events.aspx"
                                     string olddatum = datum;
            
            #line default
            #line hidden
            
            #line 106 "events.aspx"
              // A day header is written whenever the short-date text ("d" in the current culture)
              // differs from the previous row's, so rows must arrive sorted by date for each day
              // to get a single header; rows on days A, A, B get headers before the first and
              // third. A DBNull timegenerated makes the cast throw.
              if (olddatum != ((DateTime)dr["timegenerated"]).ToString("d")) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n  <tr>\r\n    <td colspan=\"2\" class=\"compmenu\" ><img src=\"");
            
            #line 108 "events.aspx"
                                                   @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/cal.png\" align=\"absbottom\" /> <strong>");
            
            #line 108 "events.aspx"
                                                                                                       // The header shows the date in the current user's
                                                                                                       // DateFormat, while the grouping above compares
                                                                                                       // culture short dates; only that comparison decides
                                                                                                       // where headers go.
                                                                                                       @__w.Write(((DateTime)dr["timegenerated"]).ToString(LS.User.Current().DateFormat));
            
            #line default
            #line hidden
            @__w.Write("</strong></td>\r\n  </tr>\r\n  ");
            
            #line 110 "events.aspx"
              }
            
            #line default
            #line hidden
            
            #line 110 "events.aspx"
                                   // Stored after the header check so the next row compares
                                   // against this row's day.
                                   datum = ((DateTime)dr["timegenerated"]).ToString("d");
            
            #line default
            #line hidden
            @__w.Write("\r\n  <tr>\r\n    <td align=\"left\" valign=\"top\" ><table width=\"100%\" border=\"0\" cellpadding" +
                    "=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n      <tr>\r\n        <td><img src=\"");
            
            #line 113 "events.aspx"
               @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 113 "events.aspx"
                                 // Event type codes "1" to "5" pick the error, warning,
                                 // information, success and failure icons; any other value, DBNull
                                 // included, falls back to space.gif.
                                 switch(dr["Eventtype"].ToString()) {
        case "1" : 
            #line default
            #line hidden
            
            #line 115 "events.aspx"
          @__w.Write("everrorsm.png\r\n        ");
            
            #line default
            #line hidden
            break;
        
        #line 116 "events.aspx"
        case "2" : 
            #line default
            #line hidden
            
            #line 117 "events.aspx"
          @__w.Write("evwarningsm.png\r\n        ");
            
            #line default
            #line hidden
            break;
            
        
        #line 118 "events.aspx"
        case "3" : 
            #line default
            #line hidden
            
            #line 119 "events.aspx"
          @__w.Write("evinformationsm.png\r\n        ");
            
            #line default
            #line hidden
            break;
            
        
        #line 120 "events.aspx"
        case "4" : 
            #line default
            #line hidden
            
            #line 121 "events.aspx"
          @__w.Write("evsuccesssm.png\r\n        ");
            
            #line default
            #line hidden
            break;
            
        
        #line 122 "events.aspx"
        case "5" : 
            #line default
            #line hidden
            
            #line 123 "events.aspx"
          @__w.Write("evfailuresm.png\r\n        ");
            
            #line default
            #line hidden
            break;
            
        
        #line 124 "events.aspx"
        default : 
            #line default
            #line hidden
            
            #line 125 "events.aspx"
          @__w.Write("space.gif");
            
            #line default
            #line hidden
            break;
            
        
        #line 126 "events.aspx"
      }
            
            #line default
            #line hidden
            @__w.Write("\"  /> <strong>");
            
            #line 126 "events.aspx"
   // The displayed source name goes through LS.Strings.Replace for the "Microsoft-Windows-" text
   // and then HTML encoding; the Google link further down uses the unchanged name.
   @__w.Write(HttpUtility.HtmlEncode(LS.Strings.Replace(dr["Sourcename"].ToString(), "Microsoft-Windows-", "")));
            
            #line default
            #line hidden
            @__w.Write("</strong> Event ");
            
            #line 126 "events.aspx"
                                                                                                                         @__w.Write(HttpUtility.HtmlEncode(dr["Eventcode"]));
            
            #line default
            #line hidden
            @__w.Write(" <strong>");
            
            #line 126 "events.aspx"
                                                                                                                                                  @__w.Write(HttpUtility.HtmlEncode(dr["logfile"]));
            
            #line default
            #line hidden
            @__w.Write("</strong> \r\n          ");
            
            #line 127 "events.aspx"
         // The user is written only when the value is not blank after trimming; DBNull converts to
         // an empty string, so rows without a user skip this too.
         if (dr["User"].ToString().Trim() != ""){ 
            
            #line default
            #line hidden
            @__w.Write("\r\n          <strong>");
            
            #line 128 "events.aspx"
             @__w.Write(HttpUtility.HtmlEncode(dr["User"]));
            
            #line default
            #line hidden
            @__w.Write("</strong>\r\n");
            
            #line 129 "events.aspx"
          }
            
            #line default
            #line hidden
            
            #line 130 "events.aspx"
                                  // Full timestamp in the current user's DateTimeFormat, written
                                  // after the optional user name.
                                  @__w.Write(((DateTime)dr["timegenerated"]).ToString(LS.User.Current().DateTimeFormat));
            
            #line default
            #line hidden
            @__w.Write("\r\n       </td>\r\n\r\n      </tr>\r\n    </table>\r\n      <table border=\"0\" cellspacing=\"4" +
                    "\" cellpadding=\"0\">\r\n        <tr>\r\n          <td><table width=\"100%\" border=\"0\" c" +
                    "ellspacing=\"0\" cellpadding=\"2\">\r\n            <tr>\r\n              <td width=\"80\" valig" +
                    "n=\"top\"><table border=\"0\" cellspacing=\"0\" cellpadding=\"1\">               \r\n       " +
                    "         <tr>\r\n                  <td><img src=\"");
            
            #line 142 "events.aspx"
                             @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/google10.png\" width=\"10\" height=\"10\" /></td>\r\n                  <td align" +
                    "=\"left\"><a href=\"https://www.google.com/search?q=");
            
            #line 143 "events.aspx"
                                                                                                                               // The search phrase is "event <code> <source>" with
                                                                                                                               // the raw source name, URL-encoded so spaces become
                                                                                                                               // + and characters such as & or quotes are escaped;
                                                                                                                               // code 7036 from source X gives q=event+7036+X.
                                                                                                                               @__w.Write(HttpUtility.UrlEncode("event " + dr["Eventcode"].ToString() + " " + dr["Sourcename"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\"  target=\"_blank\" >Google</a></td>\r\n                </tr>\r\n              </table></" +
                    "td>\r\n              <td valign=\"top\" class=\"stipleft\"><table width=\"640\" border=\"0\" " +
                    "cellspacing=\"0\" cellpadding=\"0\">\r\n                <tr>\r\n                  <td>");
            
            #line 146 "events.aspx"
                 @__w.Write(LS.General.FixMessage(Server.HtmlEncode(dr["Message"].ToString())));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                  </tr>\r\n                </table></td>\r\n              </tr" +
                    ">\r\n          </table></td>\r\n        </tr>\r\n      </table></td>\r\n  </tr>\r\n  ");
            
            #line 153 "events.aspx"
    i++;
            
            #line default
            #line hidden
            
            #line 154 "events.aspx"
     } 
            
            #line default
            #line hidden
            @__w.Write("\r\n</table>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.events_aspx @__ctrl) {
            // Page settings: asset.master as master, UTF-8 responses, view state and event
            // validation switched off, and culture set up before the content templates are
            // registered.
            this.MasterPageFile = "~/asset.master";
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            // "assethead" and "assetdetail" must match ContentPlaceHolder IDs in the master page,
            // or the master cannot place this content.
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup runs first, then the tree and dependencies are attached, and
            // ValidateInput comes last so every later read of form, query string or cookies, such
            // as Request["AssetID"] during rendering, is checked and can throw
            // HttpRequestValidationException.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.events_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a constant fixed for this class rather than a value computed per instance.
            return -141602096;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the whole request lifecycle to the Page implementation inherited through
            // events.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
