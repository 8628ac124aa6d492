/*
 * Prepares the widget's data: the full ticket state list from cache, the subset not named in
 * config.Exclude, a comma list of every state id, and, on first load or refresh, grouped state
 * totals from the data layer. Query string values prefixed with TabControlID choose the report
 * grouping and the states excluded from the query.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
using LS.BL;
using LS.WS;
using System.Collections.Generic;
using LS.Models;
using LS.Controllers;

public partial class Widgets_StateSummary : Page
{
  /// <summary>
  /// These fields stay null or empty until Page_Load assigns them, and the rendering code reads
  /// them afterward.
  /// </summary>
  protected DataTable states = null;
  protected DataTable result = null;
  protected DataTable allstates = null;
  protected string statesstr = "";

  protected DropDownList report;
  protected Button save;
  protected HiddenField excludestates;
  protected HtmlForm WidgetForm;

  protected void Page_Load(System.Object sender, System.EventArgs e)
  {
    allstates = CacheController.GetItemFromCache(Enums.CacheItem.TicketStates);
    states = new DataTable();
    states.Columns.Add("ticketstateid", typeof(int));
    states.Columns.Add("color", typeof(System.String));
    states.Columns.Add("resolved", typeof(int));
    states.Columns.Add("closed", typeof(int));
    states.Columns.Add("fill", typeof(int));
    // Exclusion compares ids as strings; with Exclude "3,7", states 3 and 7 are left out of the
    // columns.
    string[] dbstates = config.Exclude.Split(',');
    for (int i = 0; i < allstates.Rows.Count; i++)
    {
      if (!dbstates.Contains(allstates.Rows[i]["ticketstateid"].ToString()))
      {
        DataRow dr = states.NewRow();
        dr["ticketstateid"] = int.Parse(allstates.Rows[i]["ticketstateid"].ToString());
        dr["color"] = allstates.Rows[i]["color"].ToString();
        dr["resolved"] = allstates.Rows[i]["resolved"].ToString();
        dr["closed"] = allstates.Rows[i]["closed"].ToString();
        dr["fill"] = allstates.Rows[i]["fill"].ToString();
        states.Rows.Add(dr);
      }
    }

    // Joins every state id, excluded or not, with commas; ids 1, 2 and 5 give "1,2,5". Removing
    // the last comma leaves an empty string when there are no states.
    for (int i = 0; i < allstates.Rows.Count; i++) { statesstr += allstates.Rows[i]["ticketstateid"].ToString() + ","; }
    int x = statesstr.LastIndexOf(",");
    if (x >= 0) statesstr = statesstr.Remove(x);
    
    // The report choices are added only on the first request.
    if (!IsPostBack)
    {
      int selection = 0;
      report.Items.Add(new ListItem(Tr.GetString("Agent"), "1"));
      report.Items.Add(new ListItem(Tr.GetString("Priority"), "2"));
      report.Items.Add(new ListItem(Tr.GetString("Ticket type"), "3"));
      report.Items.Add(new ListItem(Tr.GetString("Source"), "4"));
      
      if (Request.QueryString[TabControlID + "selection"] != null)
        if (Request.QueryString[TabControlID + "selection"].ToString() != "")
        {
          // The selection is 1-based, so "2" selects Priority at index 1, and values above the
          // item count fall back to 1. A non-numeric value makes int.Parse throw.
          selection = int.Parse(Request.QueryString[TabControlID + "selection"]);
          if (selection > report.Items.Count) selection = 1;
          report.SelectedIndex = selection-1;
        }
    }
    // The totals query runs on the first load or whenever the query string has Refresh=true.
    if (!IsPostBack || Request.QueryString["Refresh"] == "true")
    {
      int selection = 0;
      if (Request.QueryString[TabControlID + "selection"] != null)
        if (Request.QueryString[TabControlID + "selection"].ToString() != "")
        {
          selection = int.Parse(Request.QueryString[TabControlID + "selection"]);
          if (selection > report.Items.Count) selection = 1;
        }

      // The raw exclude list goes to the data layer and is copied into the hidden field, so the
      // client script can tick the matching checkboxes.
      string exclude = (Request.QueryString[TabControlID + "stateexclude"]) != null ? Request.QueryString[TabControlID + "stateexclude"] : String.Empty;
      excludestates.Value = exclude;
      // selection stays 0 when the query string has no value for this tab.
      result = LS.DAL.Dashboard.SelectTicketStateTotalByGroup(selection, exclude);
    }
  }
}
