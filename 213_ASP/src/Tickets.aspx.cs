/*
 * Drives the ticket list page, where each user's filter tabs sit in a dictionary keyed by tab id
 * and guarded by the user's TabsLock. Page_Load first adds a default tab if there are none. A
 * new-tab, query-string or stored-filter request then adds a tab to a copy of the dictionary,
 * writes the copy back, saves the tabs and redirects to the new tab. Otherwise Page_Load picks the
 * tab named by fid, collects its shown fields and search terms, and loads its first tickets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

using LS;
using LS.Enums;
using LS.Models.Helpdesk;
using LS.WS;
using LS.WS.Exclude;

public partial class helpdesk_Tickets : NoViewStatePage
{
    public DataRow startfilter;
    public JsReturnObject firstrunret = new JsReturnObject();
    public JsReturnObject firstrunsrch = new JsReturnObject();
    //The filter tab id.
    public int filtertabid;
    //Determines if the priority colomn is shown.
    public bool showpriority;
    public JsReturnObject customfilter;
    public string showncustomfields = "";
    public List<string> searches = new List<string>();
    public const bool HIGHLIGHT = false;

    protected void Page_PreInit(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();

        HelpdeskActions2.HdPagePreInit(this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();

        //Add a filter tab if there are 0 existing tabs
        lock (LS.User.Current().TabsLock)
        {
            if (LS.User.Current().Tabs.Count == 0)
            {
                // The default tab is keyed 0 and built with 0 as the first argument, where a blank
                // new tab uses -10, a query-string tab uses -2 and a stored-filter tab uses its ff
                // value.
                LS.User.Current().Tabs.Add(0, HelpdeskActions2.AddSessionFilter(0, 0, 0, false, 0, 0, 0, 0, 0, 0, "", "", "", "", false));
            
                LS.User.Current().Cache.RefreshTabsTicketCount(false, false);
                HelpdeskActions2.SaveFilterTabs(null);
            }
        }
        
        Dictionary<int, DataRow> tabs;
        lock (LS.User.Current().TabsLock)
        {
            // A copy is taken under the lock so the branches below can change it without holding
            // the lock; it is put back by assigning the whole dictionary.
            tabs = new Dictionary<int, DataRow>(LS.User.Current().Tabs);
        }

        if (Request["newtab"] != null)
        {
            // More than 29 means 30 or more tabs already exist, so at most 30 tabs can be reached;
            // past that, the user is sent to tab 0 with a #maxerror fragment.
            if (tabs.Count > 29)
            {
                Response.Redirect(General.PathPrefix() + "helpdesk/Tickets.aspx?fid=0#maxerror");
            }

            // New ids follow the highest key rather than the count, so keys 0, 2 and 5 give 6, not
            // 3.
            var newtabid = tabs.Count == 0 ? 0 : tabs.Keys.Max() + 1;
            tabs.Add(newtabid, HelpdeskActions2.AddSessionFilter(-10, 0, 0, false, 0, 0, 0, 0, 0, 0, "", "", "", "", false));

            lock (LS.User.Current().TabsLock)
            {
                LS.User.Current().Tabs = tabs;
            }

            LS.User.Current().Cache.AddFilterTab(newtabid);
            HelpdeskActions2.SaveFilterTabs(null);

            // Response.Redirect with only a URL ends the response, so nothing after it in
            // Page_Load runs for this request.
            Response.Redirect(General.PathPrefix() + "helpdesk/Tickets.aspx?fid=" + newtabid);
        }
        else if (Request["tst"] != null || Request["all"] != null || Request["uid"] != null || Request["src"] != null || Request["prio"] != null ||
            Request["type"] != null || Request["year"] != null || Request["month"] != null || Request["sla"] != null || Request["date1"] != null || Request["date2"] != null || Request["srch"] != null)
        {
            if (tabs.Count > 29)
            {
                Response.Redirect(General.PathPrefix() + "helpdesk/Tickets.aspx?fid=0#maxerror");
            }

            //Only keep one tab if current user is not an agent.
            if (!LS.User.Current().IsAgent())
            {
                // Replacing the copy with an empty dictionary drops every other tab, so the new
                // tab gets id 0 and becomes the user's only tab once the copy is assigned back.
                tabs = new Dictionary<int,DataRow>();
            }

            var newtabid = tabs.Count == 0 ? 0 : tabs.Keys.Max() + 1;
            List<int> states = new List<int>();
            // tsts lists several states joined by x, so 1x3x4 gives 1, 3 and 4; any part that is
            // not an integer makes Int32.Parse throw.
            if (Request["tsts"] != null)
            {
                foreach (string state in Request["tsts"].Split('x'))
                {
                    states.Add(Int32.Parse(state));
                }
            }
            // Absent numeric parameters become 0 and absent text ones an empty string; sla and all
            // count only as present or absent, whatever their value, while if must equal 1.
            tabs.Add(newtabid, HelpdeskActions2.AddSessionFilter(-2,
                                                                 Request["tst"] == null ? 0 : Int32.Parse(Request["tst"]),
                                                                 Request["uid"] == null ? 0 : Int32.Parse(Request["uid"]),
                                                                 Request["all"] != null,
                                                                 Request["src"] == null ? 0 : Int32.Parse(Request["src"]),
                                                                 Request["prio"] == null ? 0 : Int32.Parse(Request["prio"]),
                                                                 Request["type"] == null ? 0 : Int32.Parse(Request["type"]),
                                                                 Request["year"] == null ? 0 : Int32.Parse(Request["year"]),
                                                                 Request["month"] == null ? 0 : Int32.Parse(Request["month"]),
                                                                 Request["sla"] == null ? 0 : 1,
                                                                 Request["date1"] == null ? "" : Request["date1"],
                                                                 Request["date2"] == null ? "" : Request["date2"],
                                                                 Request["srch"] == null ? "" : Request["srch"],
                                                                 Request["cf"] == null ? "" : Request["cf"],
                                                                 Request["if"] != null && Request["if"] == "1",
                                                                 states
                                                                 ));
            lock (LS.User.Current().TabsLock)
            {
                LS.User.Current().Tabs = tabs;
            }

            LS.User.Current().Cache.AddFilterTab(newtabid);
            HelpdeskActions2.SaveFilterTabs(null);

            Response.Redirect(General.PathPrefix() + "helpdesk/Tickets.aspx?fid=" + newtabid);
        }
        else if (Request["ff"] != null)
        {
            if (tabs.Count > 29)
            {
                Response.Redirect(General.PathPrefix() + "helpdesk/Tickets.aspx?fid=0#maxerror");
            }

            bool createnewtab = true;
            // A stored filter that is already open in a tab is reused: the user is redirected to
            // that tab and no tab is added.
            foreach (var tab in tabs)
            {
                if (Request["ff"] == tab.Value["filterid"].ToString())
                {
                    Response.Redirect(General.PathPrefix() + "helpdesk/Tickets.aspx?fid=" + tab.Key);
                    createnewtab = false;
                    break;
                }
            }
            if (createnewtab)
            {
                //Only keep one tab if current user is not an agent.
                if (!LS.User.Current().IsAgent())
                {
                    tabs = new Dictionary<int,DataRow>();
                }

                var newtabid = tabs.Count == 0 ? 0 : tabs.Keys.Max() + 1;
                tabs.Add(newtabid, HelpdeskActions2.AddSessionFilter(Int32.Parse(Request["ff"]), 0, 0, false, 0, 0, 0, 0, 0, 0, "", "", "", "", false));
                lock (LS.User.Current().TabsLock)
                {
                    LS.User.Current().Tabs = tabs;
                }

                LS.User.Current().Cache.RefreshTabsTicketCount(false, false);
                HelpdeskActions2.SaveFilterTabs(null);

                Response.Redirect(General.PathPrefix() + "helpdesk/Tickets.aspx?fid=" + newtabid);
            }
        }

        //Get the current filtertab id.
        filtertabid = Int32.Parse(Request["fid"] ?? "0");

        //If the filtertab doens't exist, redirect to the 'top' tab.
        if (!tabs.ContainsKey(filtertabid))
        {
            // An unknown fid sends the user to the page without fid, which falls back to fid 0,
            // and keeps the cl parameter if one was given.
            Response.Redirect(General.PathPrefix() + (HttpContext.Current.Request["cl"] == null ? "helpdesk/Tickets.aspx" : "helpdesk/Tickets.aspx?cl=" + HttpContext.Current.Request["cl"]));
        }

        //Get the filter data from the requested tab.
        startfilter = tabs[filtertabid];

        //Determine if we need to show the priority column
        //Either the priority showpriority setting is true OR the current user is an agent.
        showpriority = LS.User.Current().IsAgent() || (bool)((DataTable)Application["hdsetup"]).Rows[0]["showpriority"];

        //Determine if the customfield filter for filtertabid is set and set the ShownCustomFields.
        foreach (DataRow filter in ((DataTable)startfilter["filters"]).Rows)
        {
            // Only filters of type 8 carry the shown-field list, a pipe-separated itemid whose
            // parts each start with a one-character prefix.
            if (filter["type"].ToString() == "8")
            {
                foreach (var field in filter["itemid"].ToString().Split(new[] {"|"}, StringSplitOptions.RemoveEmptyEntries))
                {
                    // A part starting with 2 names a custom field by the id after it and is kept
                    // only if that field is in the cache; for example, 212 keeps custom field 12
                    // if it is cached.
                    if (field[0] == '2')
                    {
                        if (LS.Controllers.Helpdesk.HDCustomFieldController.ExistsInCache(Int32.Parse(field.Substring(1))))
                        {
                            if (showncustomfields != "") { showncustomfields += "|"; }
                            showncustomfields += field;
                        }
                    }
                    else
                    {
                        // Any other part is kept only when the number after its prefix lies
                        // between 0 and the largest FilterType value, so if that value were 9, 13
                        // would be kept and 110 dropped.
                        int filtertypecode = Int32.Parse(field.Substring(1));
                        if (filtertypecode > -1 && filtertypecode < Enum.GetValues(typeof(FilterType)).Cast<int>().Max() + 1)
                        {
                            if (showncustomfields != "") { showncustomfields += "|"; }
                            showncustomfields += field;
                        }
                    }
                }
            }
        }

        //Fill search strings.
        if (startfilter["search"].ToString() != "")
        {
            // With a quote present, the regex splits the search into quoted phrases and space-free
            // words, so printer "out of paper" gives printer and "out of paper" with the quotes
            // kept; without quotes, the whole search stays one term, spaces included.
            if (startfilter["search"].ToString().Contains("\""))
            {
                searches = Regex.Matches(startfilter["search"].ToString(), "[\\\"].+?[\\\"]|[^ ]+").Cast<Match>().Select(m => m.Value).ToList();
            }
            else
            {
                searches.Add(startfilter["search"].ToString());
            }
        }

        //If the selected tab's title isn't 0, refresh the data.
        if (tabs[filtertabid]["title"] + "" != "0")
        {
            // A tab titled 0 is not loaded here; for any other title, the stored filter is
            // refreshed first, and its new filter id and title are read from columns 0 and 1 of
            // the first added row.
            JsReturnObject ret = new JsReturnObject();
            HelpdeskActions2.RefreshSessionFilter(ref ret, true, filtertabid);
            // These assignments change the DataRow that the copy shares with the user's stored
            // tabs, and the dictionary is also written back below.
            tabs[filtertabid]["filterid"] = ret.AddedRows[0][0];
            tabs[filtertabid]["title"] = ret.AddedRows[0][1];

            lock (LS.User.Current().TabsLock)
            {
                LS.User.Current().Tabs = tabs;
            }

            // Both loads run after the tab row is refreshed and written back, and they are keyed
            // by the tab id alone.
            firstrunret = HelpdeskActions.AllTickets(false, true, filtertabid, false);
            customfilter = HelpdeskActions.GetCustomFilterInternal(filtertabid, true);
        }
        else
        {
            // Empty return objects are assigned here so that customfilter, which has no
            // initializer, is never left null.
            firstrunret = new JsReturnObject();
            customfilter = new JsReturnObject();
        }
    }
}
