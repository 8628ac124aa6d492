/*
 * Renders the HTML for a popup form that picks a replacement source type. The replacement list
 * comes from the cached sources, minus a few excluded IDs, sorted by name. When ReturnList has
 * entries, a warning block also lists each dependent SLA with its data items and an Edit link.
 * Every dynamic value is HTML-encoded before it is written. A separate builder creates the posting
 * HtmlForm control and attaches a render delegate that writes its content at render time.
 */
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ASP
{
public partial class configuration_ticketcontent_ticketcontentactions_aspx : global::configuration_TicketContent_TicketContentActions, System.Web.IHttpHandler
{
    /// <summary>
    /// Writes markup straight to the supplied writer. It reads Request["sid"] and the page's
    /// ReturnList, so both must be available when rendering runs.
    /// </summary>
    private void __Renderdelsourcefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
    {
        __w.Write(@"
    <table>
        <tr>
            <td valign=""top""> 
                ");

        // The query keeps every cached source except IDs 2, 3 and the one in the "sid" query
        // value. For example, sid=5 drops sources 2, 3 and 5. Int32.Parse runs inside the lambda,
        // once per source, and throws if "sid" is absent or not an integer. Keys come from an
        // existing dictionary, so ToDictionary cannot meet a duplicate key.
        Dictionary<int, HDSource> dr = HDSourceController.GetClonedCachedSources().Where(x => x.Value.SourceID != 2 && x.Value.SourceID != 3 && x.Value.SourceID != Int32.Parse(Request["sid"])).OrderBy(x => x.Value.Name).ToDictionary(x => x.Key, x => x.Value);
        
__w.Write(@"
                <p style=""width: 255px;"">All tickets with the deleted source type will get the following source type instead:</p>
                <table id=""replacementSourceTbl"">
                    ");
        
        // Each row carries its SourceID in data-sid, which lets client-side code identify the
        // chosen replacement.
        foreach (KeyValuePair<int, HDSource> d in dr)
        { 
            
__w.Write(@"
                        <tr data-sid=""");
            
__w.Write(d.Value.SourceID);
            
__w.Write(@""">
                            <td><img src=""");
            
// Icon paths are built as prefix + "helpdesk/icons/" + the encoded icon name.
__w.Write(LS.General.PathPrefix());
            
__w.Write("helpdesk/icons/");
            
__w.Write(System.Web.HttpUtility.HtmlEncode(d.Value.Icon));
            
__w.Write("\" width=\"16\" height=\"16\"/></td>\r\n                            <td>");
            
__w.Write(System.Web.HttpUtility.HtmlEncode(d.Value.Name));
            
__w.Write("</td>\r\n                        </tr>\r\n                    ");
        }
        
__w.Write(@"
                </table>
            </td>
            <td valign=""top"">
                ");

                // The whole warning block is skipped when ReturnList is empty, leaving the
                // right-hand cell blank.
                if (ReturnList.Count > 0)
                {
            
__w.Write(@"
                    <table style=""background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 0px; width: 420px;"">
                        <tr>
                            <td valign=""top""><img alt="""" src=""");
            
__w.Write(LS.General.PathPrefix());
            
__w.Write("images/p2.gif\" align=\"absbottom\" width=\"20\" height=\"20\"/></td>\r\n                            <td valign=\"top\">\r\n                                <p style=\"margin-top: 0px;\">\r\n                                    <b>Warning: </b>this source type is used in the following SLA");
            
// Adds the plural suffix only for more than one entry: a count of 1 gives "SLA" and a count of 3
// gives "SLAs".
__w.Write(ReturnList.Count > 1 ? "s" : "");
            
__w.Write(". The source will be replaced with the one selected.\r\n                                </p>\r\n                                <div style=\"max-height: 320px; overflow-y: auto;\">\r\n                                    <ul style=\"list-style-type: none; margin: 0px 0px 20px 15px; padding: 0px;\">\r\n                                        ");
                        
                        // The items are dynamic, so Image, Title, Link and Data are resolved at
                        // run time. A missing member throws at that point rather than at compile
                        // time.
                        foreach (dynamic s in ReturnList) { 
            
__w.Write("\r\n                                                <li>\r\n                                                    <table>\r\n                                                        <tr>\r\n                                                            <td><img alt=\"\" src=\"");
            
__w.Write(LS.General.PathPrefix());
            
__w.Write("images/");
            
__w.Write(System.Web.HttpUtility.HtmlEncode(s.Image));
            
__w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                                                            <td style=\"width: 100%;\"><b>");
            
__w.Write(System.Web.HttpUtility.HtmlEncode(s.Title));
            
__w.Write(":</b></td>\r\n                                                            <td align=\"right\">\r\n                                                                <a href=\"");
            
__w.Write(LS.General.PathPrefix());
            
// Link is appended after PathPrefix and attribute-encoded because it sits inside href.
__w.Write(System.Web.HttpUtility.HtmlAttributeEncode(s.Link));
            
__w.Write("\" target=\"_blank\" style=\"float: right; font-size: 12px;\">Edit</a>\r\n                                                            </td>\r\n                                                        </tr>\r\n                                                    </table>\r\n                                                    <ul style=\"margin: 0px 0px 10px 40px; padding: 0px;\">\r\n                                                        ");
            
                                                        // Data is enumerated as int-to-string pairs: the key
                                                        // becomes the item's data-id and the value its
                                                        // visible label.
                                                        foreach (KeyValuePair<int, string> source in s.Data) { 
            
__w.Write("\r\n                                                            <li data-id=\"");
            
__w.Write(System.Web.HttpUtility.HtmlEncode(source.Key));
            
__w.Write("\">\r\n                                                                <label>");
            
__w.Write(System.Web.HttpUtility.HtmlEncode(source.Value));
            
__w.Write("</label>\r\n                                                            </li>\r\n                                                        ");
            } 
            
__w.Write("\r\n                                                    </ul>\r\n                                                </li>\r\n                                        ");
            } 
            
__w.Write("\r\n                                    </ul>\r\n                                </div>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                ");
                }
                
// The hidden "repl" input is written with no value, so anything it carries on post must be set on
// the client.
__w.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <input type=\"hidden\" id=\"repl\" name=\"repl\"/>\r\n");
    }

    /// <summary>
    /// Creates the delete form control, stores it in delticketstatefrm and configures it before
    /// returning it.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated Designer Code")]
    private System.Web.UI.HtmlControls.HtmlForm @__BuildControldelticketstatefrm() {
        
        global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;

        // When a WebObjectActivator is registered, it supplies the form instance, letting a
        // container build the control. Otherwise the form is constructed directly.
        if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
            @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
        }
        // The field is assigned before the ID and attributes are set, so it refers to the same
        // instance that is returned.
        this.delticketstatefrm = @__ctrl;
        @__ctrl.ID = "delticketstatefrm";
        @__ctrl.Method = "post";
        // A multipart encoding is set on the form, so its fields post as multipart/form-data.
        @__ctrl.Enctype = "multipart/form-data";
        ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
        // The form writes no content of its own. At render time it calls this delegate to produce
        // its inner markup.
        @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderdelticketstatefrm));
        return @__ctrl;
    }
}
}
