/*
 * Renders an asset's event log summary as a two-column HTML table written straight to the
 * response. The left column lists the rows of DsEventLogs, each with an icon, a timestamp, a link
 * to events.aspx and a shortened message. The right column lists the rows of DsEvents, each with
 * an icon, a link and a total. The runtime calls FrameworkInitialize, which sets up the page and
 * registers __Render__control1 as the render delegate; that method then reads both tables, the
 * AssetID request value and the current user's date format. The file dependency list is built once
 * in the constructor and attached to every instance.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// asset_summary_eventlogentries_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class asset_summary_eventlogentries_aspx : global::Asset_Summary_EventlogEntries, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructed instance, so later instances skip building the dependency
        /// list and reuse the stored one.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list shared by all instances of this page type. It is filled in the
        /// constructor and registered in FrameworkInitialize, and it stays null until a constructor
        /// has run to completion.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Initialize method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_summary_eventlogentries_aspx() {
            // Assigned on every construction, before the static check, so each instance carries
            // its own app-relative path.
            this.AppRelativeVirtualPath = "~/Asset/Summary/EventlogEntries.aspx";
            if ((global::ASP.asset_summary_eventlogentries_aspx.@__initialized == false)) {
                // The two entries are the markup file and its code-behind file. The wrapped result
                // is what FrameworkInitialize later attaches to each instance.
                string[] fileDependencies = new string[2];
                fileDependencies[0] = "~/Asset/Summary/EventlogEntries.aspx";
                fileDependencies[1] = "~/Asset/Summary/EventlogEntries.aspx.cs";
                global::ASP.asset_summary_eventlogentries_aspx.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                // Setting the flag last means that if GetWrappedFileDependencies throws, the flag
                // stays false and the next instance tries again.
                global::ASP.asset_summary_eventlogentries_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// BuildControlTree method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(System.Web.UI.Control @__ctrl) {
            // View state is switched off before anything else, so nothing this page renders is
            // round-tripped in a hidden field.
            this.EnableViewState = false;
            // Culture is initialised here, inside FrameworkInitialize, so it is in place before
            // rendering formats any values.
            this.InitializeCulture();
            // Registering a render delegate makes the page render through __Render__control1
            // instead of through child controls, so all markup comes from that one method.
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// __Render__control1 method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            // Opens the outer table with the two column headings. Each image source is
            // LS.General.PathPrefix() followed by a relative path under images/.
            @__w.Write("\r\n\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n    <tr>\r\n      <td width=\"50%\" valign=\"middle\" class=\"compmenu\"><img src=\"");
            
            #line 6 "..\..\Asset\Summary\EventlogEntries.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/event.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> <strong" +
                    ">Recent eventlog entries</strong></td>\r\n      <td width=\"50%\" valign=\"middle\"" +
                    " class=\"compmenu\"><img src=\"");
            
            #line 7 "..\..\Asset\Summary\EventlogEntries.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/event.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> <strong" +
                    ">Event summary of last week</strong></td>\r\n    </tr>\r\n    <tr>\r\n      <td val" +
                    "ign=\"top\">\r\n        ");
            
            #line 9 "..\..\Asset\Summary\EventlogEntries.aspx"
            // The scroll list appears only when DsEventLogs has at least one row. With zero rows
            // the else branch prints the "No event log information scanned" text instead.
            if (DsEventLogs.Rows.Count > 0) {
                
            #line default
            #line hidden
            // A fixed 199px box with vertical scrolling keeps a long list from stretching the row.
            // The right column uses the same box, so both panels share a height.
            @__w.Write("\r\n            <div style=\"padding:4px;overflow-y:scroll;height:199px;\">\r\n              <" +
                    "table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >\r\n                ");
            
            #line 12 "..\..\Asset\Summary\EventlogEntries.aspx"
                // Each data row produces two table rows: one with the icon, timestamp and source
                // link, and one beneath it holding the message.
                foreach (System.Data.DataRow Dr in DsEventLogs.Rows) {
                    
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                      <td valign=\"top\"><img src=" +
                    "\"");
            
            #line 15 "..\..\Asset\Summary\EventlogEntries.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 15 "..\..\Asset\Summary\EventlogEntries.aspx"
                        // Eventtype is compared as a string, so only "1" to "5" select an icon.
                        // Any other value, including the empty string that DBNull.ToString()
                        // gives, falls back to space.gif so the 10x10 cell still holds an image.
                        // The right column repeats this mapping, and the two must stay in step.
                        switch(Dr["Eventtype"].ToString()) {
                           case "1":
                              @__w.Write("everrorsm.png");
                              break;
                           case "2":
                              @__w.Write("evwarningsm.png");
                              break;
                           case "3":
                              @__w.Write("evinformationsm.png");
                              break;
                           case "4":
                              @__w.Write("evsuccesssm.png");
                              break;
                           case "5":
                              @__w.Write("evfailuresm.png");
                              break;
                           default:
                              @__w.Write("space.gif");
                              break;
                        }
                    
            #line default
            #line hidden
            @__w.Write("\" alt=\"\" width=\"10\" height=\"10\" hspace=\"2\" vspace=\"2\" /></td>\r\n               " +
                    "       <td valign=\"top\"  style=\"white-space: nowrap;\" >");
            
            #line 34 "..\..\Asset\Summary\EventlogEntries.aspx"
            // Timegenerated must hold a DateTime, because the explicit cast does not accept
            // DBNull. The format string comes from the current user, so the same row can read
            // differently for different users.
            @__w.Write(((System.DateTime)(Dr["Timegenerated"])).ToString(LS.User.Current().DateTimeFormat));
            
            #line default
            #line hidden
            @__w.Write(" - <a href=\"");
            
            #line 34 "..\..\Asset\Summary\EventlogEntries.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("events.aspx?AssetID=");
            
            #line 34 "..\..\Asset\Summary\EventlogEntries.aspx"
            // AssetID is read from the request again for every row and URL-encoded. The request
            // must carry it, since ToString is called on the value directly.
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;source=");
            
            #line 34 "..\..\Asset\Summary\EventlogEntries.aspx"
            // The unmodified source name goes into the query string, URL-encoded, so events.aspx
            // receives the full name even though the visible text is passed through Replace.
            @__w.Write(System.Web.HttpUtility.UrlEncode(Dr["Sourcename"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 34 "..\..\Asset\Summary\EventlogEntries.aspx"
            // The link text is the source name after LS.Strings.Replace with "Microsoft-Windows-"
            // and an empty replacement, and it is HTML-encoded only after that call.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Replace(Dr["Sourcename"].ToString(), "Microsoft-Windows-", "")));
            
            #line default
            #line hidden
            @__w.Write("</a></td>        \r\n                    </tr>\r\n                    <tr>\r\n     " +
                    "                 <td valign=\"top\">&nbsp;</td>\r\n                      <td colsp" +
                    "an=\"2\" valign=\"top\" style=\"white-space: nowrap;\" class=\"evstippel sml\">\r\n      " +
                    "                    ");
            
            #line 37 "..\..\Asset\Summary\EventlogEntries.aspx"
            // A message of 116 characters or more goes through LS.Strings.Left with 113 and gets
            // "..." appended, while a message of exactly 115 characters is printed whole. Encoding
            // runs after the cut, so the cut cannot split an HTML entity.
            if (Dr["Message"].ToString().Length > 115) {
                
            #line default
            #line hidden
            @__w.Write("");
            
            #line 38 "..\..\Asset\Summary\EventlogEntries.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Left(Dr["Message"].ToString(), 113) + "..."));
            
            #line default
            #line hidden
            @__w.Write("\r\n                          ");
            
            #line 39 "..\..\Asset\Summary\EventlogEntries.aspx"
            }
            else {
                
            #line default
            #line hidden
            @__w.Write("");
            
            #line 39 "..\..\Asset\Summary\EventlogEntries.aspx"
            // The short branch passes the cell object to the object overload of HtmlEncode instead
            // of calling ToString on it first.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Dr["Message"]));
            
            #line default
            #line hidden
            @__w.Write("\r\n                          ");
            
            #line 40 "..\..\Asset\Summary\EventlogEntries.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n                      </td>\r\n                    </tr>\r\n                ");
            
            #line 43 "..\..\Asset\Summary\EventlogEntries.aspx"
                }
                
            #line default
            #line hidden
            @__w.Write("\r\n              </table>\r\n            </div>\r\n        ");
            
            #line 46 "..\..\Asset\Summary\EventlogEntries.aspx"
            }
            else {
                
            #line default
            #line hidden
            @__w.Write("");
            // Shown only when DsEventLogs has no rows.
            @__w.Write("\r\n            <div style=\"margin:4px\">No event log information scanned</div>\r\n  " +
                    "      ");
            
            #line 48 "..\..\Asset\Summary\EventlogEntries.aspx"
            }
            
            #line default
            #line hidden
            @__w.Write("\r\n      </td>\r\n      <td valign=\"top\" class=\"stipleft\">\r\n          ");
            
            #line 51 "..\..\Asset\Summary\EventlogEntries.aspx"
            // The right column repeats the same pattern for DsEvents: a scroll box of rows when
            // any exist, otherwise the same "No event log information scanned" text.
            if (DsEvents.Rows.Count > 0) {
                
            #line default
            #line hidden
            @__w.Write("\r\n            <div style=\"padding:4px;overflow-y:scroll;height:199px;\">\r\n               <t" +
                    "able border=\"0\" cellspacing=\"0\" cellpadding=\"0\" >\r\n                  ");
            
            #line 54 "..\..\Asset\Summary\EventlogEntries.aspx"
                  // This Dr is scoped to this foreach and is separate from the variable of the
                  // same name in the left column's loop.
                  foreach (System.Data.DataRow Dr in DsEvents.Rows) {
                    
            #line default
            #line hidden
            @__w.Write("\r\n                      <tr>\r\n                        <td valign=\"top\"><img sr" +
                    "c=\"");
            
            #line 57 "..\..\Asset\Summary\EventlogEntries.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 57 "..\..\Asset\Summary\EventlogEntries.aspx"
                        switch(Dr["Eventtype"].ToString()) {
                           case "1":
                              @__w.Write("everrorsm.png");
                              break;
                           case "2":
                              @__w.Write("evwarningsm.png");
                              break;
                           case "3":
                              @__w.Write("evinformationsm.png");
                              break;
                           case "4":
                              @__w.Write("evsuccesssm.png");
                              break;
                           case "5":
                              @__w.Write("evfailuresm.png");
                              break;
                           default:
                              @__w.Write("space.gif");
                              break;
                        }
                    
            #line default
            #line hidden
            @__w.Write("\" alt=\"\" width=\"10\" height=\"10\" hspace=\"2\" vspace=\"4\"  /></td>\r\n            " +
                    "            <td class=\"evstippel\"><a href=\"");
            
            #line 76 "..\..\Asset\Summary\EventlogEntries.aspx"
            // This first anchor carries the clicklink class and the visible text. The anchor that
            // follows points to the same URL but has no text.
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("events.aspx?AssetID=");
            
            #line 76 "..\..\Asset\Summary\EventlogEntries.aspx"
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;source=");
            
            #line 76 "..\..\Asset\Summary\EventlogEntries.aspx"
            @__w.Write(System.Web.HttpUtility.UrlEncode(Dr["Sourcename"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"clicklink\">");
            
            #line 76 "..\..\Asset\Summary\EventlogEntries.aspx"
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Strings.Replace(Dr["Sourcename"].ToString(), "Microsoft-Windows-", "")));
            
            #line default
            #line hidden
            @__w.Write("</a><a href=\"");
            
            #line 76 "..\..\Asset\Summary\EventlogEntries.aspx"
            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("events.aspx?AssetID=");
            
            #line 76 "..\..\Asset\Summary\EventlogEntries.aspx"
            @__w.Write(System.Web.HttpUtility.UrlEncode(Request["AssetID"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;source=");
            
            #line 76 "..\..\Asset\Summary\EventlogEntries.aspx"
            @__w.Write(System.Web.HttpUtility.UrlEncode(Dr["Sourcename"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\"></a>&nbsp;</td>\r\n                        <td align=\"right\" class=\"evstippel stip" +
                    "left\">");
            
            #line 77 "..\..\Asset\Summary\EventlogEntries.aspx"
            // Total is HTML-encoded from the raw object value and written with no number
            // formatting.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Dr["Total"]));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                      </tr>\r\n                  ");
            
            #line 79 "..\..\Asset\Summary\EventlogEntries.aspx"
                }
                
            #line default
            #line hidden
            @__w.Write("\r\n              </table></div>\r\n          ");
            
            #line 81 "..\..\Asset\Summary\EventlogEntries.aspx"
            }
            else {
                
            #line default
            #line hidden
            @__w.Write("");
            @__w.Write("\r\n\t\t\t<div style=\"margin:4px\">No event log information scanned</div>\r\n      " +
                    "    ");
            
            #line 83 "..\..\Asset\Summary\EventlogEntries.aspx"
            }
            
            #line default
            #line hidden
            // Closes the right cell, the row and the outer table that were opened at the start of
            // the method.
            @__w.Write("\r\n      </td>\r\n    </tr>\r\n  </table>\r\n");
        }
        
        /// <summary>
        /// FrameworkInitialize method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base initialisation runs first, then the view state, culture and render delegate
            // are set up, and only then are the shared dependencies from the constructor attached.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.asset_summary_eventlogentries_aspx.@__fileDependencies);
            // Turns on request validation, so later reads from Request, such as AssetID during
            // rendering, are checked when they are accessed.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// GetTypeHashCode method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant, so every instance of this page type reports the same
            // value.
            return -1962993123;
        }
        
        /// <summary>
        /// ProcessRequest method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Hands the request straight to the base Page handler, which runs the page life cycle,
            // including FrameworkInitialize and rendering.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
