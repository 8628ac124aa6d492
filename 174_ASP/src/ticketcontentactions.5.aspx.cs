/*
 * Writes the HTML editor markup for one custom field straight to the response, as a draggable box
 * with a title bar, three option checkboxes and a list of the field's values. Each value with
 * non-empty text gets its own droppable container. That container holds the custom fields linked
 * to that value for the ticket type taken from the request's "id" parameter. Those linked fields
 * are rendered by the same method recursively, so the nesting depth follows whatever links the
 * database holds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using LS;
using LS.Controllers.Admin;
using LS.Extensions;
using LS.Controllers;
using Enums = LS.Enums;

public partial class configuration_TicketContent_TicketContentActions : System.Web.UI.Page
{
    protected void renderCustomField(DataRow customField)
    {
        // Loads every value row of this field, joined to the field's own columns, ordered by the
        // visible column.
        DataTable dt = DB.ExecuteDataset("SELECT * FROM htblcustomfieldvalues JOIN htblcustomfields ON htblcustomfields.fieldid = htblcustomfieldvalues.fieldid WHERE htblcustomfields.fieldid=@fieldid ORDER BY visible", DB.NewDBParameter("@fieldid",customField["fieldid"]));
        // Each flag becomes the bare "checked" attribute or an empty string, so the checkbox
        // written below starts ticked only when the flag is true.
        string agentsOnly = ((bool)customField["agentOnly"]) ? "checked" : "";
        string req = ((bool)customField["requiredOnCreation"]) ? "checked" : "";
        string reqClose = ((bool)customField["requiredOnClosing"]) ? "checked" : "";
        // The data-id is "custom_" plus the field id, so a field with id 12 gets custom_12.
        Response.Write("<div class=\"draggable drag ui-draggable ui-draggable-handle selected\" data-id=custom_" + customField["fieldid"] + " style=\"position: relative; z-index: auto; left: 0px; top: 0px;margin: 7px 0px 7px 25px;\">");
        Response.Write("<div class=\"titleBar\">");
        Response.Write("<img src=\"" + General.PathPrefix() + "images/drag.png\" width=\"13\" height=\"13\" class=\"moveImg\" title=\"Drag me\" style=\"margin-right: 5px;\">");
        Response.Write(HttpUtility.HtmlEncode(customField["name"]));
        Response.Write("<span style='font-size: 10px;color: rgb(168, 168, 168);margin-left:5px;'>(" + HttpUtility.HtmlEncode(((Enums.CustomFieldType)(int)customField["type"]).GetDescription()) + ")</span>");
        Response.Write("<img src=\"" + General.PathPrefix() + "images/close.png\" class=\"close\">");
        Response.Write("<img src=\"" + General.PathPrefix() + "images/minus2.png\" class=\"minimize\">");
        Response.Write("</div>");
        Response.Write("<div class=\"fieldContent\">");
        Response.Write("<div class=\"checkBoxContainer\">");
        Response.Write("<div>");
        Response.Write("<input type=\"checkbox\" class=\"agentsOnly\" "+agentsOnly+"><span>Agents Only</span>");
        Response.Write("</div>");
        Response.Write("<div>");
        Response.Write("<input type=\"checkbox\" class=\"req\" "+req+"><span>Required</span>");
        Response.Write("</div>");
        Response.Write("<div>");
        Response.Write("<input type=\"checkbox\" class=\"requiredOnClosing\" " + reqClose + "><span>Required for Closing</span>");
        Response.Write("</div>");
        Response.Write("</div>");
        Response.Write("<div>");
        Response.Write("<p class='valueTitle'>Values</p>");
        Response.Write("</div>");

        // Values with empty text are skipped, so they get no container and no nested fields.
        foreach (DataRow dr in dt.Rows)
        {
            if (!String.IsNullOrEmpty((string)dr["value"] ))
            {
                // Finds the fields linked to this value that belong to the requested ticket type,
                // ordered by orderindex, which sets the nesting order.
                DataTable fields = DB.ExecuteDataset(@"SELECT * FROM htbltickettypecustomfield 
                JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid
                JOIN htblcustomfields ON htblcustomfields.fieldid = htbltickettypecustomfield.fieldid
                WHERE fieldvalueid = @fieldvalueid AND htbltickettypecustomfield.tickettypeid = @ticketType
                ORDER BY orderindex", DB.NewDBParameter("@fieldvalueid", dr["fieldvalueid"]),
                          DB.NewDBParameter("@ticketType", Request["id"])
                        );
                Response.Write("<div>");
                Response.Write("<img style='float: left;margin-left:3px;  margin-top: 5px;' alt='' src='/images/angle.png' valign='absbottom' width='16' height='16'>");
                Response.Write("<div class=\"droppable fieldValue ui-droppable\" id=\"fieldValue_" + dr["fieldvalueid"] + "\">");
                Response.Write("<div class='titlebar noSort' style=\"margin-bottom: 5px;\">");
                // For type 3, a value of "1" shows as On and "0" as Off; any other value is
                // HTML-encoded.
                Response.Write("<span class=\"titleSpan\">" + (((int)dr["type"] == 3 && (string)dr["value"] == "1" ? "On" : ((int)dr["type"] == 3 && (string)dr["value"] == "0" ? "Off" : HttpUtility.HtmlEncode(dr["value"])))) + "</span>" +
                               "<img src=\"" + General.PathPrefix() + "images/small_plus.png\" class=\"dropImg\" style=\"float: right;\"></div>");
                // Recursion: each linked field writes its complete box inside this value's
                // container.
                foreach (DataRow cf in fields.Rows)
                    renderCustomField(cf);
                Response.Write("</div>");
                Response.Write("</div>");
            }
        }
        // Closes the fieldContent div and then the outer draggable div opened at the start.
        Response.Write("</div>");
        Response.Write("</div>");
    }
}
