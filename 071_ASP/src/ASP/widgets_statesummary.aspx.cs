/*
 * Renders a dashboard widget that pivots ticket counts into a table with one row per group (agent,
 * priority, ticket type or source, chosen in the report list) and one column per non-excluded
 * ticket state, plus row and column totals. FrameworkInitialize builds the form controls and
 * replaces default rendering with two delegates: RenderPage writes script and style and then
 * renders the form, whose delegate RenderWidgetForm writes the settings panel and the pivot table.
 * Rendering reads the states, allstates, result and statesstr fields that the base page's
 * Page_Load fills, so loading must happen first. The pivot relies on result rows arriving grouped
 * by uname and, within each group, in the same state order as the columns.
 */
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using Enums = LS.Enums;
using LS.Controllers;
using LS.WS;

namespace ASP
{
  /// <summary>
  /// Supplies the control tree and the rendering for the Widgets_StateSummary page, whose fields
  /// are assigned here and filled by its Page_Load.
  /// </summary>
  public class widgets_statesummary_aspx : global::Widgets_StateSummary
  {
    public widgets_statesummary_aspx()
    {
      AppRelativeVirtualPath = "~/Widgets/StateSummary.aspx";
    }

    protected override void FrameworkInitialize()
    {
      // The base call runs before the controls are created, and the controls exist before
      // Page_Load later fills the report list and the hidden field.
      base.FrameworkInitialize();
      ResponseEncoding = "utf-8";
      EnableViewState = false;
      EnableEventValidation = false;
      InitializeCulture();

      // Controls are added to WidgetForm in the order report, save, excludestates.
      // RenderWidgetForm reaches them by index 0, 1 and 2, so reordering these Add calls changes
      // which control renders in which cell.
      report = new DropDownList();
      report.ApplyStyleSheetSkin(this);
      report.ID = "report";

      save = new Button();
      save.ApplyStyleSheetSkin(this);
      save.CssClass = "widgetssavebutton";
      save.ID = "save";

      excludestates = new HiddenField();
      excludestates.ID = "excludestates";

      WidgetForm = new HtmlForm();
      WidgetForm.ID = "WidgetForm";
      WidgetForm.Target = "frmwidget";
      WidgetForm.Controls.Add(report);
      WidgetForm.Controls.Add(save);
      WidgetForm.Controls.Add(excludestates);
      // The form's default rendering is replaced, so its children appear only where
      // RenderWidgetForm places them.
      WidgetForm.SetRenderMethodDelegate(RenderWidgetForm);

      Controls.Add(WidgetForm);
      // WidgetForm is the page's only child, which is why RenderPage renders
      // container.Controls[0].
      SetRenderMethodDelegate(RenderPage);

      // Turns on request validation, so later reads of query string and form values are checked by
      // ASP.NET.
      Request.ValidateInput();
    }

    /// <summary>
    /// The three headers stop browsers and proxies from reusing a cached copy, so each load shows
    /// current counts.
    /// </summary>
    private void RenderPage(HtmlTextWriter writer, Control container)
    {
      Response.CacheControl = "no-cache";
      Response.AddHeader("Pragma", "no-cache");
      Response.Expires = -1;
      // The tab id is encoded for a JavaScript string and prefixes every element id, which keeps
      // several widget instances on one page from clashing.
      string tabId = HttpUtility.JavaScriptStringEncode(TabControlID.ToString());

      writer.Write("\r\n<script type=\"text/javascript\">\r\n");
      writer.Write("    $(document).ready(function () {\r\n");
      writer.Write("        $('#WTitle" + tabId + "', window.top.document).text(\"" + HttpUtility.JavaScriptStringEncode(title) + "\");\r\n");
      // On load, the hidden field holds a comma list of excluded state ids, and the matching
      // checkboxes are ticked; for example "3,7" ticks stateexcl3 and stateexcl7.
      writer.Write("        var excluded = $('#" + tabId + "stateexclude input').val().split(',');\r\n");
      writer.Write("        for (var i = 0; i < excluded.length; i++) {\r\n");
      writer.Write("            $('#stateexcl' + excluded[i]).prop('checked', true);\r\n");
      writer.Write("        }\r\n");
      writer.Write("    });\r\n\r\n");
      // Any checkbox change rebuilds the comma list from the data-id of each checked box and
      // writes it to the hidden field; checking ids 2 and 5 gives "2,5".
      writer.Write("    $(document).on('change', '#" + tabId + "stateexcl input', function () {\r\n");
      writer.Write("        var exclst = '';\r\n");
      writer.Write("        $('#" + tabId + "stateexcl input:checked').each(function () {\r\n");
      writer.Write("            if (exclst != '') exclst += ',';\r\n");
      writer.Write("            exclst += $(this).attr('data-id');\r\n");
      writer.Write("        });\r\n");
      writer.Write("        $('#" + tabId + "stateexclude input').val(exclst);\r\n");
      writer.Write("    });\r\n\r\n");
      // Clicking a body row toggles its highlight, and clicking a different row moves the
      // highlight so that at most one row is marked.
      writer.Write("    $(document).on('click', '#statetbl" + tabId + " tbody tr', function () {\r\n");
      writer.Write("        if ($(this).hasClass('statebluebg')) $(this).removeClass('statebluebg');\r\n");
      writer.Write("        else {\r\n");
      writer.Write("            $('#statetbl" + tabId + " tbody tr').removeClass('statebluebg');\r\n");
      writer.Write("            $(this).addClass('statebluebg');\r\n");
      writer.Write("        }\r\n");
      writer.Write("    });\r\n");
      writer.Write("</script>\r\n");
      writer.Write("<style type=\"text/css\">\r\n");
      writer.Write("    #WidgetForm .configtable .stateamount { text-align: center; font-weight: bold; }\r\n");
      writer.Write("    .statebluebg { background-color: #ddeeff; }\r\n");
      writer.Write("</style>\r\n\r\n");
      container.Controls[0].RenderControl(writer);
      writer.Write("\r\n");
    }

    /// <summary>
    /// Looks up the state's name in the ticket state cache by id and HTML-encodes it for output.
    /// </summary>
    private static string StateName(string ticketStateId)
    {
      return HttpUtility.HtmlEncode(CacheController.GetItemFromCache(Enums.CacheItem.TicketStates, Enums.TranslationAttribute.Name, ticketStateId, null));
    }

    private void WriteZeroCell(HtmlTextWriter writer)
    {
      writer.Write("<td class=\"stateamount\">0</td>\r\n");
    }

    /// <summary>
    /// Closes a group row with its total, linked to the ticket list filtered by the group and all
    /// state ids; for example filterKey "prio", value "2" and statesstr "1,2,5" give
    /// Tickets.aspx?prio=2&amp;tsts=1,2,5.
    /// </summary>
    private void WriteRowTotal(HtmlTextWriter writer, string filterKey, string filterValue, int rowTotal)
    {
      writer.Write("<td class=\"stateamount\" style=\"border-left: 2px solid #B6B6B6;\">\r\n");
      writer.Write("<a href=\"" + General.PathPrefix() + "helpdesk/Tickets.aspx?" + filterKey + "=" + filterValue + "&tsts=" + statesstr + "\">");
      writer.Write(rowTotal);
      writer.Write("</a>\r\n</td>\r\n</tr>\r\n");
    }

    /// <summary>
    /// Writes the hidden edit panel first (report list, a checkbox per state, save button, hidden
    /// exclude field) and then the pivot table. Control indexes 0 to 2 follow the Add order in
    /// FrameworkInitialize.
    /// </summary>
    private void RenderWidgetForm(HtmlTextWriter writer, Control container)
    {
      writer.Write("\r\n<div class=\"dragbox-content\" style=\"padding: 0; overflow: auto;\">\r\n");
      writer.Write("<div class=\"editpanel\" style=\"display: none\">\r\n");
      writer.Write("<table border=\"0\" cellspacing=\"2\" cellpadding=\"2\">\r\n");
      writer.Write("<tr>\r\n<td>" + Tr.Do("Report", Tr.TranslationEncoding.Html) + ":</td>\r\n<td>\r\n");
      container.Controls[0].RenderControl(writer);
      writer.Write("\r\n</td>\r\n</tr>\r\n");
      writer.Write("<tr>\r\n<td valign=\"top\">" + Tr.Do("Excluded states", Tr.TranslationEncoding.Html) + ":</td>\r\n<td>\r\n");
      writer.Write("<table id=\"" + HttpUtility.HtmlAttributeEncode(TabControlID.ToString()) + "stateexcl\">\r\n");
      // Checkboxes come from allstates rather than states, so states that are currently excluded
      // are still listed and can be included again.
      foreach (DataRow state in allstates.Rows)
      {
        string id = state["ticketstateid"].ToString();
        writer.Write("<tr>\r\n");
        writer.Write("<td><input type=\"checkbox\" ID=\"stateexcl" + HttpUtility.HtmlEncode(state["ticketstateid"]) + "\" data-id=\"" + HttpUtility.HtmlEncode(state["ticketstateid"]) + "\"/></td>\r\n");
        writer.Write("<td><label class=\"ticketstate\" style=\"" + HttpUtility.HtmlEncode(HelpdeskActions.GetStateStyle(id, null)) + "\" for=\"stateexcl" + HttpUtility.HtmlEncode(state["ticketstateid"]) + "\">");
        writer.Write(StateName(id));
        writer.Write("</label></td>\r\n</tr>\r\n");
      }
      writer.Write("</table>\r\n</td>\r\n</tr>\r\n");
      writer.Write("<tr>\r\n<td>&nbsp;</td>\r\n<td>\r\n");
      container.Controls[1].RenderControl(writer);
      writer.Write("\r\n</td>\r\n</tr>\r\n</table>\r\n");
      writer.Write("<div id=\"" + HttpUtility.HtmlAttributeEncode(TabControlID.ToString()) + "stateexclude\">");
      container.Controls[2].RenderControl(writer);
      writer.Write("</div>\r\n</div>\r\n");

      writer.Write("<table id=\"statetbl" + HttpUtility.HtmlAttributeEncode(TabControlID.ToString()) + "\" class=\"configtable\" style=\"margin-left: 15px; margin-bottom: 10px; margin-top: 15px; border-collapse: collapse;\">\r\n");
      writer.Write("<thead>\r\n<tr>\r\n<th>&nbsp;</th>\r\n");
      // stateIds records the column order of the header, and the body loop matches each row's
      // state against this list.
      List<string> stateIds = new List<string>();
      foreach (DataRow state in states.Rows)
      {
        string id = state["ticketstateid"].ToString();
        stateIds.Add(id);
        writer.Write("<th style=\"white-space: nowrap; background-color: " + HttpUtility.HtmlEncode(state["color"]) + "; background-image: none; color: #ffffff; padding: 2px 5px;filter:none\">");
        writer.Write("<a style=\"color: #ffffff;\" href=\"" + General.PathPrefix() + "helpdesk/Tickets.aspx?tst=" + HttpUtility.HtmlEncode(state["ticketstateid"]) + "\">");
        writer.Write(StateName(id));
        writer.Write("</a></th>\r\n");
      }
      writer.Write("<th style=\"padding: 2px 5px;\">" + Tr.Do("Total", Tr.TranslationEncoding.Html) + "</th>\r\n");
      writer.Write("</tr>\r\n</thead>\r\n<tbody>\r\n");

      // One running sum per column for the footer, kept in the same order as stateIds and states.
      List<int> stateTotals = new List<int>();
      for (int i = 0; i < stateIds.Count; i++) stateTotals.Add(0);
      // column is the next state cell not yet written in the current row. filterKey starts as
      // "uid" because the agent report never changes it; agent rows set only filterValue, and
      // unassigned rows use "0".
      int column = 0;
      int rowTotal = 0;
      string filterValue = "0";
      string filterKey = "uid";

      for (int i = 0; i < result.Rows.Count; i++)
      {
        DataRow row = result.Rows[i];
        // A new group row starts whenever uname differs from the previous row. Rows with the same
        // uname that are not adjacent would produce two separate table rows.
        if (i == 0 || row["uname"].ToString() != result.Rows[i - 1]["uname"].ToString())
        {
          // Before the next group starts, the previous row's remaining state columns are padded
          // with zeros and the row is closed with its total.
          if (i != 0)
          {
            for (; column < stateIds.Count; column++) WriteZeroCell(writer);
            WriteRowTotal(writer, filterKey, filterValue, rowTotal);
          }
          rowTotal = 0;
          column = 0;
          writer.Write("<tr>\r\n<td>\r\n<table>\r\n<tr>\r\n");
          // The selected report value decides how the label cell is drawn and which query key and
          // value the row's links filter on.
          switch (report.SelectedValue)
          {
            case "1":
              // An empty username is shown as Unassigned and filtered with uid 0.
              if (row["username"].ToString() == "")
              {
                writer.Write("<td style=\"border: none;\">&nbsp;</td>\r\n");
                writer.Write("<td style=\"border: none;\">" + Tr.Do("Unassigned", Tr.TranslationEncoding.Html) + "</td>\r\n");
                filterValue = "0";
              }
              else
              {
                RenderAgent(writer, row);
                filterValue = row["userid"].ToString();
              }
              break;
            case "2":
              writer.Write("<td style=\"border: none;\">\r\n<img alt=\"\" src=\"" + General.PathPrefix() + "images/bar.png\"/>\r\n</td>\r\n");
              writer.Write("<td style=\"border: none;\">\r\n<span style=\"float: left;\"><a style=\"color: " + HttpUtility.HtmlEncode(row["color"]) + "; font-weight: bold;\" href=\"" + General.PathPrefix() + "helpdesk/Tickets.aspx?prio=" + row["priority"].ToString() + "\">");
              writer.Write(HttpUtility.HtmlEncode(CacheController.GetItemFromCache(Enums.CacheItem.Priorities, Enums.TranslationAttribute.Name, row["priority"].ToString(), null)));
              writer.Write("</a></span>\r\n</td>\r\n");
              filterValue = row["priority"].ToString();
              filterKey = "prio";
              break;
            case "3":
              writer.Write("<td style=\"border: none;\">\r\n<img alt=\"\" src=\"" + General.PathPrefix() + "helpdesk/icons/");
              writer.Write(HttpUtility.HtmlAttributeEncode(row["icon"].ToString()));
              writer.Write("\"/>\r\n</td>\r\n");
              writer.Write("<td style=\"border: none;\">\r\n<span style=\"float: left;\"><a style=\"font-weight: bold;\" href=\"" + General.PathPrefix() + "helpdesk/Tickets.aspx?type=" + row["tickettypeid"].ToString() + "\">");
              writer.Write(HttpUtility.HtmlEncode(CacheController.GetItemFromCache(Enums.CacheItem.TicketTypes, Enums.TranslationAttribute.Name, row["tickettypeid"].ToString(), null)));
              writer.Write("</a></span>\r\n</td>\r\n");
              filterValue = row["tickettypeid"].ToString();
              filterKey = "type";
              break;
            case "4":
              writer.Write("<td style=\"border: none;\">\r\n<img alt=\"\" src=\"" + General.PathPrefix() + "images/");
              writer.Write(HttpUtility.HtmlAttributeEncode(row["icon"].ToString()));
              writer.Write("\"/>\r\n</td>\r\n");
              writer.Write("<td style=\"border: none;\">\r\n<span style=\"float: left;\"><a style=\"font-weight: bold;\" href=\"" + General.PathPrefix() + "helpdesk/Tickets.aspx?src=" + row["sourceid"].ToString() + "\">");
              writer.Write(Tr.Do(row["uname"].ToString(), Tr.TranslationEncoding.Html));
              writer.Write("</a></span>\r\n</td>\r\n");
              filterValue = row["sourceid"].ToString();
              filterKey = "src";
              break;
          }
          writer.Write("</tr>\r\n</table>\r\n</td>\r\n");
        }

        // Merges this row into the columns: every state id before the row's state gets a zero
        // cell, and the match gets the count. With stateIds [1,2,5] and a group holding states 2
        // and 5, state 2 writes 0 and then its count (column becomes 2), and state 5 writes its
        // count (column becomes 3).
        for (int c = column; c < stateIds.Count; c++)
        {
          // If the row's state is not found at or after column, zeros run to the end. Any later
          // rows of the same group then write no cells.
          if (row["ticketstateid"].ToString() == stateIds[c])
          {
            writer.Write("<td class=\"stateamount\">\r\n<a href=\"" + General.PathPrefix() + "helpdesk/Tickets.aspx?tst=" + row["ticketstateid"].ToString() + "&" + filterKey + "=" + filterValue + "\">");
            writer.Write(row["Total"]);
            writer.Write("</a>\r\n</td>\r\n");
            // Total must parse as an int, or int.Parse throws while the table is half written.
            int amount = int.Parse(row["Total"].ToString());
            rowTotal += amount;
            stateTotals[c] = stateTotals[c] + amount;
            column++;
            break;
          }
          WriteZeroCell(writer);
          column++;
        }
      }

      // The last group is closed here because the loop closes a row only when the next one starts.
      // An empty result skips this and leaves just the header and an all-zero totals row.
      if (result.Rows.Count > 0)
      {
        for (; column < stateIds.Count; column++) WriteZeroCell(writer);
        WriteRowTotal(writer, filterKey, filterValue, rowTotal);
      }

      writer.Write("<tr style=\"font-weight: bold; border-top: 2px solid #B6B6B6;\">\r\n");
      writer.Write("<td>&nbsp;" + Tr.Do("Total", Tr.TranslationEncoding.Html) + "</td>\r\n");
      int grandTotal = 0;
      // The footer reads states.Rows by the same index i, which depends on stateTotals having been
      // built with one entry per states row, in order.
      for (int i = 0; i < stateTotals.Count; i++)
      {
        writer.Write("<td class=\"stateamount\"><a href=\"" + General.PathPrefix() + "helpdesk/Tickets.aspx?tst=");
        writer.Write(states.Rows[i]["ticketstateid"]);
        writer.Write("\">");
        writer.Write(stateTotals[i]);
        writer.Write("</a></td>\r\n");
        grandTotal += stateTotals[i];
      }
      writer.Write("<td class=\"stateamount\" style=\"border-left: 2px solid #B6B6B6; font-weight: 800;\">\r\n");
      writer.Write("<a href=\"" + General.PathPrefix() + "helpdesk/Tickets.aspx?tsts=" + statesstr + "\">");
      writer.Write(grandTotal);
      writer.Write("</a>\r\n</td>\r\n</tr>\r\n</tbody>\r\n</table>\r\n");
      writer.Write(AutoRefresh(50));
      writer.Write("\r\n</div>\r\n");
    }

    /// <summary>
    /// Writes the avatar cell and the name cell for an agent row. The thumbnail URL carries the
    /// URL-encoded user and domain.
    /// </summary>
    private void RenderAgent(HtmlTextWriter writer, DataRow row)
    {
      string username = row["username"].ToString();
      string userdomain = row["userdomain"].ToString();

      writer.Write("<td style=\"border: none;\"><img src=\"" + General.PathPrefix() + "Thumbnail.aspx?user=" + HttpUtility.UrlEncode(username) + "&amp;domain=" + HttpUtility.UrlEncode(userdomain) + "&amp;size=20");
      if (Application["UserThumbnailVersions"] != null)
      {
        Dictionary<string, int> versions = (Dictionary<string, int>)Application["UserThumbnailVersions"];
        string key = row["userdomain"]?.ToString() + "\\" + row["username"]?.ToString();
        if (versions.ContainsKey(key))
        {
          Response.Write("&imageversion=" + versions[key].ToString());
        }
      }
      writer.Write("\" alt=\"\" width=\"20\" height=\"20\" align=\"absbottom\" class=\"avatar\"/></td>\r\n");
      writer.Write("<td style=\"border: none;\">\r\n");
      // The user page link appears only when the current user has ViewUsers and the row is not the
      // user "Unauthenticated" in domain "..". Both names must match for the row to fall back to a
      // popup span keyed by userid.
      if (LS.User.Current().IsInRole(Enums.Permission.ViewUsers) && (username != "Unauthenticated" || userdomain != ".."))
      {
        writer.Write("<a class=\"popup clientname\" rel=\"u||");
        writer.Write(HttpUtility.HtmlAttributeEncode(userdomain));
        writer.Write("||");
        writer.Write(HttpUtility.HtmlAttributeEncode(username));
        writer.Write("\" href=\"" + General.PathPrefix() + "user.aspx?username=" + HttpUtility.UrlEncode(username) + "&amp;userdomain=" + HttpUtility.UrlEncode(userdomain) + "\">");
        writer.Write(HttpUtility.HtmlEncode(row["uname"]));
        writer.Write("</a>\r\n");
      }
      else
      {
        writer.Write("<span class=\"popup\" href=\"#\" rel=\"hdu||");
        writer.Write(HttpUtility.HtmlAttributeEncode(row["userid"].ToString()));
        writer.Write("\" style=\"font-weight: bold; cursor: pointer; margin-left: 10px; white-space: nowrap;\">");
        writer.Write(HttpUtility.HtmlEncode(row["uname"]));
        writer.Write("</span>\r\n");
      }
      writer.Write("</td>\r\n");
    }
  }
}
