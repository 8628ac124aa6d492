/*
 * Serves helpdesk popup dialogs whose content depends on the "action" request value. The three
 * choices are a form for saving a custom ticket filter, a form for choosing the parent ticket and
 * state when merging an already chosen set of tickets, and a paged, filterable ticket picker for
 * merging into one ticket or for selecting a ticket for an event. __BuildControlTree adds the
 * three forms in a fixed order. __Render__control1 writes the matching styles and jQuery script,
 * then renders one form by its index; on a postback it writes nothing. The picker's script loads
 * ticket pages from HelpdeskActions.aspx and keeps the hidden ids field and the parent dropdown in
 * step with the clicked rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Models.Helpdesk;

namespace ASP
{
    /// <summary>
    /// The page writes its markup through the render delegates below rather than through parsed
    /// child controls. The mergefrm, frmmergetickets and customticketsfilterfrm fields it assigns
    /// are declared in the base class it derives from.
    /// </summary>
    public class helpdesk_helpdeskactions2_aspx : global::helpdesk_HelpdeskActions2, IHttpHandler
    {
        /// <summary>
        /// The first instance constructed sets this flag after building the dependency list, so
        /// later instances reuse the static __fileDependencies instead of building it again.
        /// </summary>
        private static bool __initialized;
        private static object __fileDependencies;

        public helpdesk_helpdeskactions2_aspx()
        {
            AppRelativeVirtualPath = "~/helpdesk/HelpdeskActions2.aspx";
            if (!__initialized)
            {
                __fileDependencies = GetWrappedFileDependencies(new string[]
                {
                    "~/helpdesk/HelpdeskActions2.aspx",
                    "~/helpdesk/HelpdeskActions2.aspx.cs"
                });
                __initialized = true;
            }
        }

        #region HTML

        /// <summary>
        /// Builds the ticket picker form. Its content comes entirely from __Rendermergefrm, so
        /// adding child controls here would not change the output.
        /// </summary>
        private HtmlForm __BuildControlmergefrm()
        {
            var __ctrl1 = new HtmlForm();
            mergefrm = __ctrl1;
            __ctrl1.ID = "mergefrm";
            __ctrl1.Attributes.Add("class", "frmConfigPopup");
            __ctrl1.SetRenderMethodDelegate(this.__Rendermergefrm);

            return __ctrl1;
        }

        private void __Rendermergefrm(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n");
            // Stays empty unless the action is "merge". Only the merge branches below read it.
            string mergeheadertext = "";
            DataTable mtblt = new DataTable();
            if (Request["action"] == "merge")
            {
                // Request["id"] must name an existing ticket, because the next lines read Rows[0]
                // with no check for an empty result. The id goes in as a parameter, not as SQL
                // text.
                mtblt = DB.ExecuteDataset("SELECT ticketid, subject, agentid FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", Request["id"]));
                mergeheadertext = "#" + mtblt.Rows[0]["ticketid"] + ": " + mtblt.Rows[0]["subject"];
                __w.Write("\r\n    <div style=\"margin-bottom: 10px; margin-left: 3px; height: 36px;\">");
                __w.Write(Tr.Do("Choose the tickets which you want to merge with"));
                __w.Write("\r\n        <strong title=\"");
                // The same encoded "#id: subject" string is used for both the tooltip and the
                // visible text, so markup in a subject is shown literally.
                __w.Write(HttpUtility.HtmlEncode("#" + Request["id"] + ": " + mtblt.Rows[0]["subject"]));
                __w.Write("\">");
                __w.Write(HttpUtility.HtmlEncode("#" + Request["id"] + ": " + mtblt.Rows[0]["subject"]));
                __w.Write("</strong>.\r\n    </div>\r\n ");
            }
            // The keyup handler in the page script reads this filter box. It waits 500 ms after
            // the last key, then reloads from page 1.
            __w.Write("\r\n<input type=\"text\" autocomplete=\"off\" id=\"mergefilter\" style=\"width: 488px; margin-left: 3px; float: none\" />\r\n<div style=\"margin-top: 10px;\">\r\n    <a class=\"prevbtn disabled\" style=\"margin-left: 5px;\">\r\n        <img alt=\"\" width=\"12\" align=\"middle\" height=\"12\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/images/back_enabled.png\"style=\"margin-left: -1px; margin-right: 5px;\"/>&nbsp;");
            __w.Write(Tr.Do("Previous"));
            // The empty span is where the script writes the range text "from - to / total" after
            // each page loads.
            __w.Write("</a>\r\n    <span style=\"margin-left: 100px;\"></span><a class=\"nextbtn\" style=\"float: right;margin-right: 5px;\">\r\n        ");
            __w.Write(Tr.Do("Next"));
            __w.Write("&nbsp;<img alt=\"\" width=\"12\" align=\"middle\" height=\"12\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/images/forward_enabled.png\"style=\"margin-left: -1px; margin-right: 5px;\"/></a>\r\n    <div id=\"mergeselectloading\" style=\"position: absolute; left: 20px; height: 300px; ");
            // The loading overlay sits 46 px lower for "merge" because the header div above is
            // written only in that case. This keeps the overlay over the list either way.
            if (Request["action"] == "merge") __w.Write("top: 134px;");
            else __w.Write("top: 88px;");
            __w.Write(" width: 500px; background-color: white;\">\r\n        <img class=\"loadingGif\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // The list is empty here. getTickets in the page script fills it with one li per
            // ticket.
            __w.Write("images/loading.gif\" style=\"float: left; margin-left: 242px; margin-top: 100px;\" />\r\n    </div>\r\n</div>\r\n<ul style=\"border-top: solid 1px #999999; width: 100%; border-bottom: solid 1px #999999;margin-bottom: 0\">\r\n</ul>\r\n");
            if (Request["action"] == "merge")
            {
                __w.Write("\r\n    <table style=\"background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 7px;\">\r\n        <tr>\r\n            <td valign=\"top\"><img alt=\"\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/p2.gif\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 2px;\"/></td>\r\n            <td valign=\"top\"><p style=\"width: 425px; margin: 0px 0px 0px 5px;\">");
                __w.Write(Tr.Do("All tickets will be deleted and merged into the parent ticket"));
                __w.Write(".</p></td>\r\n        </tr>\r\n    </table>\r\n    <table>            \r\n        <tr>\r\n            <td style=\"padding-left: 7px\">\r\n                ");
                __w.Write(Tr.Do("Parent Ticket"));
                // Option "-1" stands for the ticket in Request["id"] itself. The script's
                // selectors use value!="-1", so it never removes this option.
                __w.Write(":\r\n            </td>\r\n            <td>\r\n                <select id=\"mergeparent\" name=\"mergeparent\" style=\"width: 300px;\">\r\n                    <option value=\"-1\" title=\"");
                __w.Write(HttpUtility.HtmlEncode(mergeheadertext));
                __w.Write("\">\r\n                        ");
                // For example, a 50-character header shows its first 45 characters plus "...",
                // while the title attribute keeps all 50.
                __w.Write(HttpUtility.HtmlEncode(mergeheadertext.Length > 45 ? mergeheadertext.Substring(0, 45) + "..." : mergeheadertext));
                __w.Write("</option>\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        ");
                // The state selector appears only for users with WriteTicket. Without it no
                // mergestatus field is posted.
                if (LS.User.Current().IsInRole(Permission.WriteTicket))
                {
                    __w.Write("\r\n            <tr>\r\n                <td style=\"padding-left: 7px\">\r\n                    " + Tr.Do("New state") + ":\r\n                </td>\r\n                <td>\r\n                    <select id=\"Select1\" name=\"mergestatus\" style=\"width: 300px;\">\r\n                        <option value=\"-1\">" + Tr.Do("Don't change") + " ...</option>\r\n                        ");
                    // "-1" means keep the current state. The other options carry the state key as
                    // their value and are shown in the state's colour.
                    foreach (KeyValuePair<int, State> state in StateController.GetCachedStates())
                    {
                        __w.Write("\r\n                            <option value=\"");
                        __w.Write(HttpUtility.HtmlEncode(state.Key));
                        __w.Write("\" style=\"color: ");
                        __w.Write(state.Value.Color);
                        __w.Write(";\">");
                        __w.Write(HttpUtility.HtmlEncode(state.Value.GetNameTranslation()));
                        __w.Write("</option>\r\n                        ");
                    }
                    __w.Write("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n        ");
                }
                __w.Write("\r\n    </table>\r\n");
            }
            // The script's setTicketIds fills "ids" with the selected ticket ids joined by '|'.
            // parentid carries the id the dialog was opened for.
            __w.Write("\r\n<input type=\"hidden\" id=\"ids\" name=\"ids\" />\r\n<input type=\"hidden\" id=\"Hidden1\" name=\"parentid\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(Request["id"]));
            __w.Write("\" />\r\n");
        }

        /// <summary>
        /// Builds the form for merging a set of tickets chosen elsewhere. Its content comes from
        /// __Renderfrmmergetickets.
        /// </summary>
        private HtmlForm __BuildControlfrmmergetickets()
        {
            var __ctrl1 = new HtmlForm();
            frmmergetickets = __ctrl1;
            __ctrl1.ID = "frmmergetickets";
            __ctrl1.Method = "post";
            __ctrl1.Enctype = "multipart/form-data";
            __ctrl1.Attributes.Add("class", "frmConfigPopup");
            __ctrl1.SetRenderMethodDelegate(this.__Renderfrmmergetickets);

            return __ctrl1;
        }

        private void __Renderfrmmergetickets(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n");
            string filter = "";
            // Builds an OR filter from the '-' separated ids. For example, "12-15" gives "ticketid
            // = 12 OR ticketid = 15". int.Parse turns each piece into an integer, so a non-numeric
            // piece throws FormatException, and a missing ids value fails at Split.
            foreach (string id in Request["ids"].Split('-'))
            {
                if (filter != "") filter += " OR ";

                filter += "ticketid = " + int.Parse(id).ToString();
            }
            // Sorting by ticketid puts the lowest id first. Because no option is marked selected,
            // the browser preselects that ticket as parent.
            DataTable mtblt = DB.ExecuteDataset("SELECT ticketid, subject FROM htblticket WHERE " + filter + " ORDER BY ticketid");
            __w.Write("\r\n<table cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif; font-size: 12px\">\r\n    <tr>\r\n        <td>\r\n            ");
            __w.Write(Tr.Do("Select parent ticket"));
            __w.Write(":\r\n        </td>\r\n        <td>\r\n            <select id=\"parentid\" name=\"parentid\" style=\"width: 300px;\">\r\n                ");
            // Each option's value is the ticket id, and both its tooltip and its text read "#id
            // subject".
            foreach (DataRow r in mtblt.Rows)
            {
                __w.Write("\r\n                    <option value=\"");
                __w.Write(HttpUtility.HtmlEncode(r["ticketid"]));
                __w.Write("\" title=\"#");
                __w.Write(HttpUtility.HtmlEncode(r["ticketid"]));
                __w.Write(" ");
                __w.Write(HttpUtility.HtmlEncode(r["subject"]));
                __w.Write("\">#");
                __w.Write(HttpUtility.HtmlEncode(r["ticketid"]));
                __w.Write(" ");
                __w.Write(HttpUtility.HtmlEncode(r["subject"]));
                __w.Write("</option>\r\n                ");
            }
            __w.Write("\r\n            </select>\r\n        </td>\r\n    </tr>\r\n    ");
            // Same WriteTicket gate as in the picker form. Users without it post no mergestatus
            // and cannot change the state.
            if (LS.User.Current().IsInRole(Permission.WriteTicket))
            {
                __w.Write("\r\n        <tr>\r\n            <td>\r\n                ");
                __w.Write(Tr.Do("New state"));
                __w.Write(":\r\n            </td>\r\n            <td>\r\n                <select id=\"mergestatus\" name=\"mergestatus\" style=\"width: 300px;\">\r\n                    <option value=\"-1\">");
                __w.Write(Tr.Do("Don't change"));
                __w.Write(" ...</option>\r\n                    ");
                foreach (KeyValuePair<int, State> state in StateController.GetCachedStates())
                {
                    __w.Write("\r\n                        <option value=\"");
                    __w.Write(state.Key);
                    __w.Write("\" style=\"color: ");
                    __w.Write(HttpUtility.HtmlEncode(state.Value.Color));
                    __w.Write(";\">");
                    __w.Write(HttpUtility.HtmlEncode(state.Value.GetNameTranslation()));
                    __w.Write("</option>\r\n                    ");
                }
                __w.Write("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n    ");
            }
            __w.Write("\r\n</table>\r\n<table style=\"background: #ffffd5; padding: 3px; color: #262626; line-height: 20px; border-radius: 3px; margin: 5px;\">\r\n    <tr>\r\n        <td valign=\"top\"><img alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/p2.gif\" align=\"absbottom\" width=\"16\" height=\"16\" style=\"padding-top: 2px;\"/></td>\r\n        <td valign=\"top\"><p style=\"width: 430px; margin: 0px 0px 0px 5px;\">");
            __w.Write(Tr.Do("All other selected tickets will be deleted and merged into the parent ticket"));
            __w.Write(".</p></td>\r\n    </tr>\r\n</table>\r\n");
        }

        /// <summary>
        /// Builds the form for saving the current ticket filter under a title. Its content comes
        /// from __Rendercustomticketsfilterfrm.
        /// </summary>
        private HtmlForm __BuildControlcustomticketsfilterfrm()
        {
            var __ctrl1 = new HtmlForm();
            customticketsfilterfrm = __ctrl1;
            __ctrl1.ID = "customticketsfilterfrm";
            __ctrl1.Method = "post";
            __ctrl1.Attributes.Add("class", "frmConfigPopup");
            __ctrl1.Enctype = "multipart/form-data";
            __ctrl1.SetRenderMethodDelegate(this.__Rendercustomticketsfilterfrm);

            return __ctrl1;
        }

        private void __Rendercustomticketsfilterfrm(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n        ");
            // Lists only the filters owned by the current user, sorted by title, as targets to
            // overwrite.
            DataTable mtblt = DB.ExecuteDataset("SELECT filterid, title FROM htblcustomticketfilters WHERE userid = @userId ORDER BY title",
                DB.NewDBParameter("@userId", LS.User.Current().UserId));

            __w.Write("\r\n        <table>\r\n            <tr>\r\n                <td>\r\n                    <label for=\"title\">\r\n                        ");
            __w.Write(Tr.Do("Overwrite existing filter"));
            // Value "0" means no filter is overwritten. The change handler in __Render__control1
            // clears the title when this option is picked.
            __w.Write(":</label>\r\n                </td>\r\n                <td>\r\n                    <select id=\"overwritefilter\" name=\"overwritefilter\">\r\n                        <option value=\"0\">\r\n                            ");
            __w.Write(Tr.Do("None"));
            __w.Write("</option>\r\n                        ");
            foreach (DataRow r in mtblt.Rows)
            {
                __w.Write("\r\n                        <option value=\"");
                __w.Write(r["filterid"]);
                __w.Write("\">");
                // Trimming keeps stored padding out of the option text, which the change handler
                // copies into the title box.
                __w.Write(HttpUtility.HtmlEncode(r["title"].ToString().Trim()));
                __w.Write("</option>\r\n                        ");
            }
            __w.Write("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <td>\r\n                    <label for=\"title\">\r\n                        ");
            __w.Write(Tr.Do("Title"));
            __w.Write(":</label>\r\n                </td>\r\n                <td>\r\n                    <input type=\"text\" name=\"title\" id=\"title\" data-testid=\"input-title\" class=\"required\" style=\"width: 309px;\" />\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    ");
        }

        /// <summary>
        /// The order of AddParsedSubObject calls fixes the indices Controls[0] (filter form),
        /// Controls[1] (merge form) and Controls[2] (picker form) that __Render__control1 uses.
        /// Reordering these calls means updating those indices.
        /// </summary>
        private void __BuildControlTree(helpdesk_helpdeskactions2_aspx __ctrl)
        {
            __ctrl.ResponseEncoding = "utf-8";
            // With view state and event validation off, no hidden state fields are emitted and
            // posted values are not checked against rendered controls.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;

            this.InitializeCulture();

            HtmlForm __ctrl1 = __BuildControlcustomticketsfilterfrm();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl1);
            HtmlForm __ctrl2 = __BuildControlfrmmergetickets();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl2);
            HtmlForm __ctrl3 = __BuildControlmergefrm();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl3);
            // This render delegate replaces default child rendering, so a form appears only when
            // __Render__control1 explicitly renders it.
            __ctrl.SetRenderMethodDelegate(this.__Render__control1);
        }

        private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
        {
            // Buffering plus no-cache with an already expired date makes each dialog open fetch
            // fresh content.
            Response.BufferOutput = true;
            Response.CacheControl = "no-cache";
            Response.Expires = -1;

            // For "addcustomfilter", the script relabels the dialog's first button to the
            // translated "Save". It also re-binds the change handler that copies the chosen
            // filter's name into the title box, or clears the box for "0". off() before on() stops
            // handlers piling up when the dialog is loaded again.
            if (Request["action"] == "addcustomfilter" && !IsPostBack)
            {
                __w.Write("\r\n    <script type=\"text/javascript\">\r\n        $(document).ready(function() {\r\n            $('#DialogLoader').parent().find(\".ui-dialog-buttonset\").children().first().find(\".ui-button-text\").text(\"");
                __w.Write(Tr.Do("Save", Tr.TranslationEncoding.DoubleQuotes));
                __w.Write("\");\r\n        });\r\n        $(document).off('change', '#customticketsfilterfrm #overwritefilter');\r\n        $(document).on('change', '#customticketsfilterfrm #overwritefilter', function () {\r\n            if ($(this).val() != '0') $('#customticketsfilterfrm #title').val($(this).find(':selected').text());\r\n            else $('#customticketsfilterfrm #title').val('');\r\n        }); \r\n    </script>\r\n    ");
                // Controls[0] is customticketsfilterfrm, by the build order in __BuildControlTree.
                parameterContainer.Controls[0].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if (!IsPostBack && Request["action"] == "mergetickets")
            {
                // The style lets #DialogLoader grow to fit the merge form. The script turns both
                // selects into LSSlimSelect controls 300 px wide.
                __w.Write("\r\n<style type=\"text/css\">\r\n    #DialogLoader\r\n    {\r\n        overflow: visible !important;\r\n        height: auto !important;\r\n        max-height: none !important;\r\n        max-width: none !important;\r\n    }\r\n</style>\r\n<script>\r\n    $(document).ready(function () {\r\n        $('#frmmergetickets #parentid').LSSlimSelect(false, 'width: 300px;');\r\n        $('#frmmergetickets #mergestatus').LSSlimSelect(false, 'width: 300px;');\r\n    });\r\n</script>\r\n");
                // Controls[1] is frmmergetickets.
                parameterContainer.Controls[1].RenderControl(__w);
                __w.Write("\r\n");
                return;
            }
            if (!IsPostBack)
            {
                // "merge" and "selectticketforevent" share the picker. They differ in which OK
                // button the script toggles and in how many rows may be selected.
                if (Request["action"] == "merge" || Request["action"] == "selectticketforevent")
                {
                    // popuppage starts at 1, and getTickets runs on ready. The OK button is
                    // disabled until at least one row is selected.
                    __w.Write("\r\n<style type=\"text/css\">\r\n    #mergefrm\r\n    {\r\n        width: 500px;\r\n    }\r\n    #mergefrm ul\r\n    {\r\n        list-style: none;\r\n        padding-left: 0px;\r\n        width: 100%;\r\n        height: 300px;\r\n        overflow-y: auto;\r\n        overflow-x: hidden;\r\n        width: 500px;\r\n    }\r\n    #mergefrm ul li\r\n    {\r\n        padding: 2px;\r\n        width: 100%;\r\n        cursor: pointer;\r\n    }\r\n    .selectedticket\r\n    {\r\n        background-color: #3399FF;\r\n        color: white;\r\n    }\r\n\r\n    #mergefrm .prevbtn, #mergefrm .nextbtn\r\n    {\r\n        color: #0084B4;\r\n    }\r\n    #mergefrm .disabled\r\n    {\r\n        color: #808080;\r\n    }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    var popuppage = 1;\r\n\r\n    $(document).ready(function () {\r\n        getTickets();\r\n        ");
                    if (Request["action"] == "merge")
                    {
                        __w.Write("\r\n            $(\"#DialogLoader\").parent().find(\"#dialogOK\").addClass(\"ui-state-disabled\");\r\n            $(\"#DialogLoader\").parent().find(\"#dialogOK\").prop(\"disabled\", true);\r\n        ");
                    }
                    else if (Request["action"] == "selectticketforevent")
                    {
                        __w.Write("\r\n            $(\".appendDialog\").parent().find(\".dialogOK\").addClass(\"ui-state-disabled\");\r\n            $(\".appendDialog\").parent().find(\".dialogOK\").prop(\"disabled\", true);\r\n        ");
                    }
                    __w.Write("\r\n    });\r\n\r\n    $(document).off('click', '#mergefrm ul li');\r\n    $(document).on('click', '#mergefrm ul li', function () {\r\n        ");
                    // For any action other than "merge", earlier selections are cleared before
                    // toggling, so at most one row stays selected. "merge" allows several.
                    if (Request["action"] != "merge")
                    {
                        __w.Write("\r\n        $('.selectedticket').removeClass();\r\n        ");
                    }
                    // setTicketIds removes parent options whose rows are no longer selected and
                    // appends options for newly selected rows. It then sorts them numerically by
                    // value, which keeps "-1" first, and restores the previous choice. Finally it
                    // writes the '|'-joined ids and disables OK when none are selected. For
                    // example, selecting rows 7 and 3 gives ids "7|3" and options -1, 3, 7.
                    __w.Write("\r\n        if ($(this).hasClass('selectedticket')) $(this).removeClass();  \r\n        else $(this).addClass('selectedticket');\r\n        \r\n        \r\n        setTicketIds();\r\n    });\r\n\r\n    function setTicketIds() {\r\n        var ids = '';\r\n        $('#mergeparent option[value!=\"-1\"]').each(function () {\r\n            if (!$('#mergefrm ul li[data-id=\"' + $(this).attr('value') + '\"]').hasClass('selectedticket')) {\r\n                $(this).remove();\r\n            }\r\n        });\r\n        $('#mergefrm ul li.selectedticket').each(function () {\r\n            if (ids != '') ids += '|';\r\n            ids += $(this).data('id');\r\n            if ($('#mergeparent option[value=\"' + $(this).data('id') + '\"]').length == 0) $('#mergeparent').append('<option value=\"' + $(this).data('id') + '\" title=\"' + $(this).html() + '\">' + $(this).html().substring(0, 45) + '</option>');\r\n        });\r\n\r\n        var mergelist = $('#mergeparent option');\r\n        var mergeselected = $('#mergeparent').val();\r\n        mergelist.sort(function(a,b){\r\n            a = a.value;\r\n            b = b.value;\r\n            return a-b;\r\n        });\r\n        $('#mergeparent').html(mergelist);\r\n        $('#mergeparent').val(mergeselected);\r\n\r\n        $('#ids').val(ids);\r\n        if (ids === '') {\r\n            ");
                    if (Request["action"] == "merge")
                    {
                        __w.Write("\r\n                $(\"#DialogLoader\").parent().find(\"#dialogOK\").addClass(\"ui-state-disabled\");\r\n                $(\"#DialogLoader\").parent().find(\"#dialogOK\").prop(\"disabled\", true);\r\n            ");
                    }
                    else if (Request["action"] == "selectticketforevent")
                    {
                        __w.Write("\r\n                   $(\".appendDialog\").parent().find(\".dialogOK\").addClass(\"ui-state-disabled\");\r\n                   $(\".appendDialog\").parent().find(\".dialogOK\").prop(\"disabled\", true);\r\n            ");
                    }
                    __w.Write("\r\n        }\r\n        else {\r\n            ");
                    if (Request["action"] == "merge")
                    {
                        __w.Write("\r\n                $(\"#DialogLoader\").parent().find(\"#dialogOK\").removeClass(\"ui-state-disabled\");\r\n                $(\"#DialogLoader\").parent().find(\"#dialogOK\").prop(\"disabled\", false);\r\n            ");
                    }
                    else if (Request["action"] == "selectticketforevent")
                    {
                        __w.Write("\r\n                   $(\".appendDialog\").parent().find(\".dialogOK\").removeClass(\"ui-state-disabled\");\r\n                   $(\".appendDialog\").parent().find(\".dialogOK\").prop(\"disabled\", false);\r\n            ");
                    }
                    __w.Write("\r\n        }\r\n    }\r\n\r\n    function getTickets() {\r\n        ");
                    if (Request["action"] == "merge")
                    {
                        __w.Write("\r\n            $(\"#DialogLoader\").parent().find(\"#dialogOK\").addClass(\"ui-state-disabled\");\r\n            $(\"#DialogLoader\").parent().find(\"#dialogOK\").prop(\"disabled\", true);\r\n        ");
                    }
                    else if (Request["action"] == "selectticketforevent")
                    {
                        __w.Write("\r\n            $(\".appendDialog\").parent().find(\".dialogOK\").addClass(\"ui-state-disabled\");\r\n            $(\".appendDialog\").parent().find(\".dialogOK\").prop(\"disabled\", true);\r\n        ");
                    }
                    // The overlay stays visible until a page arrives. If the response reports an
                    // error, the alert is shown and the overlay is left in place.
                    __w.Write("\r\n        $('#mergeselectloading').show();\r\n        $.post('");
                    __w.Write(LS.General.PathPrefix());
                    // The page number travels in the query string. The filter text and the current
                    // ticket id are posted as form fields.
                    __w.Write("helpdesk/HelpdeskActions.aspx?action=selectmergeable&page=' + popuppage, { filter: $('#mergefilter').val(), tid: '");
                    __w.Write(HttpUtility.HtmlEncode(Request["id"]));
                    __w.Write("' }, function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');\r\n            else {\r\n                var lis = '';\r\n                for (var i = 0; i < data.AddedRows.length; i++) {\r\n                    if ('");
                    __w.Write(HttpUtility.HtmlEncode(Request["id"]));
                    // Rows equal to the current ticket id are skipped, and subjects are escaped
                    // through jQuery text()/html(). Pages hold 100 tickets, and on success
                    // data.Emsg carries the total. For example, with 250 tickets, page 2 shows
                    // "100 - 200 / 250" with Next enabled, and page 3 shows "200 - 250 / 250" with
                    // Next disabled. After each load, parent options other than "-1" are removed.
                    __w.Write("' != data.AddedRows[i][0]) lis += '<li class=\"popup\" rel=\"hdi||' + data.AddedRows[i][0] + '\" data-id=\"' + data.AddedRows[i][0] + '\">#' + data.AddedRows[i][0] + ': ' + $('<div/>').text(data.AddedRows[i][1]).html() + '</li>';\r\n                }\r\n                $('#mergefrm ul').html(lis);\r\n\r\n                if (popuppage > 1) $('#mergefrm .prevbtn').removeClass('disabled');\r\n                else $('#mergefrm .prevbtn').addClass('disabled');\r\n\r\n                if (popuppage * 100 < data.Emsg) $('#mergefrm .nextbtn').removeClass('disabled');\r\n                else $('#mergefrm .nextbtn').addClass('disabled');\r\n\r\n                $('#mergefrm div span').html(((popuppage - 1) * 100) + ' - ' + ((popuppage * 100) > data.Emsg ? data.Emsg : (popuppage * 100)) + ' / ' + data.Emsg);\r\n                $('#mergeselectloading').hide();\r\n\r\n                $('#mergeparent option[value!=\"-1\"]').remove();\r\n            }\r\n        });\r\n    }\r\n\r\n    $(document).off('keyup', '#mergefilter');\r\n    $(document).on('keyup', '#mergefilter', function () {\r\n        clearTimeout(window.timeout);\r\n        window.timeout = setTimeout(function () { popuppage = 1; getTickets(); }, 500);\r\n    });\r\n\r\n    $(document).off('click', '#mergefrm .prevbtn');\r\n    $(document).on('click', '#mergefrm .prevbtn', function () {\r\n        if (!$(this).hasClass('disabled')) {\r\n            popuppage--;\r\n            getTickets();\r\n        }\r\n    });\r\n\r\n    $(document).off('click', '#mergefrm .nextbtn');\r\n    $(document).on('click', '#mergefrm .nextbtn', function () {\r\n        if (!$(this).hasClass('disabled')) {\r\n            popuppage++;\r\n            getTickets();\r\n        }\r\n    });\r\n</script>\r\n");
                    // Controls[2] is mergefrm, rendered after its script so the handlers are bound
                    // by delegation on document.
                    parameterContainer.Controls[2].RenderControl(__w);
                    __w.Write("\r\n");
                }
            }
        }
        #endregion

        /// <summary>
        /// The control tree must be built before the file dependencies are registered and before
        /// the page runs. The page's output depends on both.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            __BuildControlTree(this);
            AddWrappedFileDependencies(__fileDependencies);
            // Request validation is disabled for this page, so posted values reach the page
            // without ASP.NET's markup check.
            // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
        }

        /// <summary>
        /// Returns a fixed value that identifies this page type.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 1148660362;
        }

        /// <summary>
        /// Hands the request to the base page pipeline, which drives FrameworkInitialize and
        /// rendering.
        /// </summary>
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
