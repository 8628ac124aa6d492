namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    public partial class configuration_ticketcontent_ticketcontentactions_aspx : global::configuration_TicketContent_TicketContentActions, System.Web.IHttpHandler {

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControldelteamfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }

        global::System.Web.UI.HtmlControls.HtmlForm @delteamfrm = @__ctrl;
        this.delteamfrm = @__ctrl;
            @delteamfrm.ID = "delteamfrm";
            @delteamfrm.Method = "post";
            @delteamfrm.Enctype = "multipart/form-data";
            ((global::System.Web.UI.IAttributeAccessor)(@delteamfrm)).SetAttribute("class", "frmConfigPopup");
            @delteamfrm.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Renderdelteamfrm));
            return @__ctrl;
        }

        private void __Renderdelpriorityfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <table>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                <p style=\"width: 400px;\">All tickets with this state will change to the following state:</p>\r\n        \r\n                ");

            Dictionary<int, global::LS.Models.Helpdesk.Priority> dp = global::LS.Controllers.Helpdesk.PriorityController.GetClonedCachedPriorities()
              .Where(x => x.Key != int.Parse(this.Request["id"]))
              .ToDictionary(x => x.Key, x => x.Value);

            __w.Write("\r\n        \r\n                <div style=\"max-height: 350px; overflow-y: auto;\">\r\n                    <table id=\"replacementPrioritiesTbl\" cellpadding=\"5\" cellspacing=\"5\">\r\n                        ");

            foreach (var pr in dp.Values) {

                __w.Write("\r\n                            <tr data-id=\"");
                __w.Write(global::System.Web.HttpUtility.HtmlEncode(pr.PriorityID));
                __w.Write("\" style=\"color: ");
                __w.Write(global::System.Web.HttpUtility.HtmlEncode(pr.Color));
                __w.Write(";\" data-color=\"");
                __w.Write(global::System.Web.HttpUtility.HtmlEncode(pr.Color));
                __w.Write("\">\r\n                                <td>");
                __w.Write(global::System.Web.HttpUtility.HtmlEncode(pr.Name));
                __w.Write("</td>\r\n                            </tr>\r\n                        ");
            }

            __w.Write("\r\n                    </table>\r\n                </div>\r\n            </td>\r\n            <td valign=\"top\">\r\n                ");

            if (ReturnList.Count > 0) {

                __w.Write("\r\n                    <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 0px 0px 5px 0px; width: 420px;\">\r\n                        <tr>\r\n                            <td valign=\"top\"><img alt=\"\" src=\"");
                __w.Write(global::LS.General.PathPrefix());
                __w.Write("images/p2.gif\" align=\"absbottom\" width=\"20\" height=\"20\"/></td>\r\n                            <td valign=\"top\">\r\n                                <p style=\"margin-top: 0px;\">\r\n                                    <b>Warning: </b>this ticket state is used in the following configurations. The ticket state will be replaced with the one selected.\r\n                                </p>\r\n                                <div style=\"max-height: 320px; overflow-y: auto;\">\r\n                                    <ul style=\"list-style-type: none; margin: 0px 0px 20px 15px; padding: 0px;\">\r\n                                        ");

                foreach (dynamic dat in ReturnList) {
                    __w.Write("\r\n                                                <li>\r\n                                                    <table>\r\n                                                        <tr>\r\n                                                            <td><img alt=\"\" src=\"");
                    __w.Write(global::LS.General.PathPrefix());
                    __w.Write("images/");
                    __w.Write(global::System.Web.HttpUtility.HtmlEncode(dat.Image));
                    __w.Write("\" width=\"16\" height=\"16\" align=\"absbottom\"/></td>\r\n                                                            <td style=\"width: 100%;\"><b>");
                    __w.Write(global::System.Web.HttpUtility.HtmlEncode(dat.Title));
                    __w.Write(":</b></td>\r\n                                                            <td align=\"right\">\r\n                                                                <a href=\"");
                    __w.Write(global::LS.General.PathPrefix());
                    __w.Write(global::System.Web.HttpUtility.HtmlEncode(dat.Link));
                    __w.Write("\" target=\"_blank\" style=\"float: right; font-size: 12px;\">Edit</a>\r\n                                                            </td>\r\n                                                        </tr>\r\n                                                    </table>\r\n                                                    <ul style=\"margin: 0px 0px 10px 40px; padding: 0px;\" id=\"");
                    __w.Write((dat.Title.ToLower() == "automatic closing rules") ? "autoClose" : "template");
                    __w.Write("Conflicts\">\r\n                                                        ");
                    foreach (KeyValuePair<int, string> kvp in dat.Data) {
                        __w.Write("\r\n                                                            <li data-id=\"");
                        __w.Write(global::System.Web.HttpUtility.HtmlEncode(kvp.Key));
                        __w.Write("\">\r\n                                                                <label>");
                        __w.Write(global::System.Web.HttpUtility.HtmlEncode(kvp.Value));
                        __w.Write("</label>\r\n                                                            </li>\r\n                                                        ");
                    }
                    __w.Write("\r\n                                                    </ul>\r\n                                                </li>\r\n                                        ");
                }
                __w.Write("\r\n                                    </ul>\r\n                                </div>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                ");
            }
            __w.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <input type=\"hidden\" id=\"newid\" name=\"newid\"/>\r\n");
        }
    }
}
