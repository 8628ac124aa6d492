/*
 * Renders the body of a dialog for deleting a ticket state and builds the form object for a
 * priority-deletion dialog. The render method writes HTML straight to the writer in a fixed order:
 * a scrollable list of every other state the tickets can be moved to, then, only when ReturnList
 * has entries, a warning panel listing each configuration that uses the state, and finally an
 * empty hidden newid field. The form builder creates an HtmlForm, stores it in the page field,
 * sets its post and multipart options and hands its rendering to a delegate method.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace ASP {
    
    
    /// <summary>
    /// configuration_ticketcontent_ticketcontentactions_aspx
    /// </summary>
    public partial class configuration_ticketcontent_ticketcontentactions_aspx : global::configuration_TicketContent_TicketContentActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Builds the dialog markup as a sequence of literal writes with values interleaved, so the
        /// HTML must stay balanced across the separate Write calls; a loop that opens a tag must
        /// close it in a later literal.
        /// </summary>
        private void __Renderdelticketstatefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        <table>\r\n            <tr>\r\n                <td valign=\"top\">\r\n                    <p style=\"width: 400px;\">All tickets with this state will change to the following state:</p>\r\n        \r\n                    ");
            
      // Keeps every cached state except the one whose key equals the numeric id request value, so
      // the current state is never offered as its own replacement; with states 1, 2 and 3 and
      // id=2, only rows for 1 and 3 are written. int.Parse runs inside the lambda for each entry
      // and throws if id is absent or not an integer.
      Dictionary<int, LS.Models.Helpdesk.State> stateReplacements = LS.Controllers.Helpdesk.StateController.GetClonedCachedStates().Where(x => x.Key != int.Parse(Request["id"])).ToDictionary(x => x.Key, x => x.Value); 
            
            __w.Write("\r\n        \r\n                    <div style=\"max-height: 350px; overflow-y: auto;\">\r\n                        <table id=\"replacementStatesTbl\" cellpadding=\"5\" cellspacing=\"5\">\r\n                            ");
            
                          // Each row stores the state id and colour as data attributes alongside
                          // the visible coloured name, so the row carries the values of that
                          // state.
                          foreach (LS.Models.Helpdesk.State state in stateReplacements.Values) { 
            
            __w.Write("\r\n                                <tr data-id=\"");
            
                                        __w.Write(HttpUtility.HtmlEncode(state.StateID)); 
            
            __w.Write("\" style=\"color: ");
            
                                                                                                                   // HtmlAttributeEncode is used here because the
                                                                                                                   // colour lands inside a quoted style attribute
                                                                                                                   // rather than element text.
                                                                                                                   __w.Write(HttpUtility.HtmlAttributeEncode(state.Color));
            
            __w.Write(";\" data-color=\"");
            
                                                                                                                                                           __w.Write(HttpUtility.HtmlAttributeEncode(state.Color));
            
            __w.Write("\">\r\n                                    <td>");
            
                                         __w.Write(HttpUtility.HtmlEncode(state.Name)); 
            
            __w.Write("</td>\r\n                                </tr>\r\n                            ");
            
                          } 
            
            __w.Write("\r\n                        </table>\r\n                    </div>\r\n                </td>\r\n                <td valign=\"top\">\r\n                    ");
            
               // The warning panel appears only when ReturnList is non-empty; with an empty list
               // the output is just the replacement table and the hidden field.
               if (ReturnList.Count > 0) { 
            
            __w.Write("\r\n                        <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 0px; width: 420px;\">\r\n                            <tr>\r\n                                <td valign=\"top\"><img alt=\"\" src=\"");
            
                                                                   __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/p2.gif\" align=\"absbottom\" width=\"20\" height=\"20\"/></td>\r\n                                <td valign=\"top\">\r\n                                    <p style=\"margin-top: 0px;\">\r\n                                        <b>Warning: </b>this ticket state is used in the following configurations. The ticket state will be replaced with the one selected.\r\n                                    </p>\r\n                                    <div style=\"max-height: 320px; overflow-y: auto;\">\r\n                                        <ul style=\"list-style-type: none; margin: 0px 0px 20px 15px; padding: 0px;\">\r\n                                            ");
            
                                       // Items are dynamic, so Image, Title, Link and Data are
                                       // resolved at run time and a missing member throws when
                                       // that line executes, after earlier markup has already been
                                       // written.
                                       foreach (dynamic item in ReturnList) { 
            
            __w.Write("\r\n                                                    <li>\r\n                                                        <table>\r\n                                                            <tr>\r\n                                                                <td><img alt=\"\" src=\"");
            
                                                                                              __w.Write(LS.General.PathPrefix());
            
            __w.Write("images/");
            
                                                                                                                             __w.Write(HttpUtility.HtmlEncode(item.Image));
            
            __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                                                                <td style=\"width: 100%;\"><b>");
            
                                                                                       __w.Write(HttpUtility.HtmlEncode(item.Title));
            
            __w.Write(":</b></td>\r\n                                                                <td align=\"right\">\r\n                                                                    <a href=\"");
            
                                                                                          __w.Write(LS.General.PathPrefix());
            
                                                                                                                                // The path prefix is written unencoded and only the
                                                                                                                                // link part is attribute-encoded, so the prefix must
                                                                                                                                // already be valid for an href.
                                                                                                                                __w.Write(HttpUtility.HtmlAttributeEncode(item.Link));
            
            __w.Write("\" target=\"_blank\" style=\"float: right; font-size: 12px;\">Edit</a>\r\n                                                                </td>\r\n                                                            </tr>\r\n                                                        </table>\r\n                                                        <ul style=\"margin: 0px 0px 10px 40px; padding: 0px;\" id=\"");
            
                                                                                                      // Picks the list id by a case-insensitive title
                                                                                                      // match: a title of "Automatic Closing Rules" yields
                                                                                                      // autoCloseConflicts, and any other title yields
                                                                                                      // templateConflicts.
                                                                                                      __w.Write((item.Title.ToLower() == "automatic closing rules") ? "autoClose" : "template");
            
            __w.Write("Conflicts\">\r\n                                                            ");
            
                                                        // Data is enumerated as int-to-string pairs; each
                                                        // key becomes the li data-id and each value its
                                                        // label text, both HTML-encoded.
                                                        foreach (KeyValuePair<int, string> id in item.Data) {
            
            __w.Write("\r\n                                                                <li data-id=\"");
            
                                                                                 __w.Write(HttpUtility.HtmlEncode(id.Key));
            
            __w.Write("\">\r\n                                                                    <label>");
            
                                                                         __w.Write(HttpUtility.HtmlEncode(id.Value));
            
            __w.Write("</label>\r\n                                                                </li>\r\n                                                            ");
            
                                                        }
            
            __w.Write("\r\n                                                        </ul>\r\n                                                    </li>\r\n                                            ");
            
                                       } 
            
            __w.Write("\r\n                                        </ul>\r\n                                    </div>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    ");
            
               } 
            
            // The hidden newid input is rendered with no value and is posted under the name newid
            // with the form.
            __w.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        <input type=\"hidden\" id=\"newid\" name=\"newid\"/>\r\n    ");
        }
        
        /// <summary>
        /// Creates the priority-deletion form and wires it to the page; the returned control is the
        /// same instance stored in delpriorityfrm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControldelpriorityfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            
            // When a WebObjectActivator is configured, the form is obtained from it so a
            // registered service provider can supply the instance; otherwise it is constructed
            // directly.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            
// The field is assigned before the properties are set, but since it holds the same object, later
// settings are visible through the field too.
this.delpriorityfrm = @__ctrl;
            
       @__ctrl.ID = "delpriorityfrm";
            
                     @__ctrl.Method = "post";
            
                                // Multipart encoding lets the posted form carry file inputs as
                                // well as plain fields.
                                @__ctrl.Enctype = "multipart/form-data";
            
                                                             @__ctrl.Attributes["class"] = "frmConfigPopup";
            
                                                                                                // Registering the render delegate makes the form
                                                                                                // emit its body through __Renderdelpriorityfrm
                                                                                                // instead of only its child control collection.
                                                                                                @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderdelpriorityfrm));
            
            return @__ctrl;
        }
    }
}
