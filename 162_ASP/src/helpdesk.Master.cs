/*
 * Master page code-behind that holds helpdesk lookup data and per-request state in public fields.
 * After the current user's access check, HelpdeskMaster.Load receives every field except TicketID
 * by reference and may set them. The page then adjusts websiteaccess from the customheader value
 * in hdlook and reads the tid request value into TicketID.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using LS;
using LS.Models.Helpdesk;
using LS.WS;
using System;
using System.Collections.Specialized;
using System.Web.UI;
using ServiceStack.Text;
using System.Web.UI.HtmlControls;

public partial class helpdesk_helpdesk : MasterPage
{
    public Dictionary<int, string> opentabs;
    public int tabid;
    public Dictionary<int, Agent> agents;
    public Dictionary<int, Team> teams;
    public Dictionary<int, Priority> priorities;
    public Dictionary<int, State> ticketstates;
    public Dictionary<int, TicketType> filteredtickettypes = new Dictionary<int, TicketType>();
    public Dictionary<int, TicketType> tickettypes;
    public Dictionary<int, EventType> eventtypes;
    public Dictionary<int, KBCategory> kbcategories;
    public DataTable customticketfilters;
    public bool websiteaccess;
    public DataRow hdlook;
    public DataRow hdSettings;
    public string usercomputer = "";
    public DateTime whenloaded;
    public Dictionary<int, News> news;
    public Dictionary<int, HDCustomField> hdcustomfields;
    public bool askforemail;
    public Dictionary<int, DataRow> filtertabs;
    public int filterid;
    public bool isleader;
    public OrderedDictionary lasttickets = new OrderedDictionary();
    public bool[] filteritems;
    public DataTable ticketssummary;
    public string[] singleticket;
    public Dictionary<int, HDSource> hdsource;
    public bool ticketExists;
    public ConcurrentDictionary<string, int> filtercache;
    public int TicketID;
    public DataTable ticketData = new DataTable();
    public bool hasdemotickets;
    public bool hasCloseRights;
    public bool clientcc;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        HelpdeskMaster.Load(sender, e, ref websiteaccess, ref opentabs, ref tabid, ref agents, ref teams, ref priorities, ref ticketstates, ref filteredtickettypes, ref tickettypes, ref eventtypes,
            ref kbcategories, ref customticketfilters, ref hdlook, ref hdSettings, ref usercomputer, ref whenloaded,
            ref news, ref hdcustomfields, ref askforemail, ref filtertabs, ref filterid, ref isleader, ref filteritems,
            ref ticketssummary, ref singleticket, ref hdsource, ref ticketExists, ref filtercache, ref lasttickets, ref hasdemotickets,
            ref ticketData, ref hasCloseRights, ref clientcc);
        // Must run after Load, which supplies hdlook. If Load left websiteaccess true, it stays
        // true. Otherwise it becomes true only when customheader parses as false: "False" gives
        // true, "True" keeps false. bool.Parse throws on text other than true or false, so an
        // empty or DBNull value fails here.
        websiteaccess = websiteaccess || !bool.Parse(hdlook["customheader"].ToString());
        // TryParse leaves TicketID at 0 when tid is absent or not an integer, so tid=abc gives 0.
        _ = int.TryParse(Request["tid"], out TicketID);
    }
}
