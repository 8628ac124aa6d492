/*
 * Backs the single-ticket page, where the markup reads the public fields. Page_Load hands almost
 * every field to Ticket.Load by reference to be filled. ASP.NET then runs Page_LoadComplete after
 * Load, and it reads the loaded ticket row and subtype to narrow the two note flags. A field
 * filled during Load keeps its value through the later events of the same request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using LS;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.WS;
using LS.WS.Exclude;
using LS.Models.Helpdesk;

public partial class helpdesk_ticket : NoViewStatePage
{
    public DataTable userdetails;
    public DataTable ticketdetails = new DataTable();
    public DataTable customfields;
    public int independantCFCount;
    public DataTable users;
    public List<string[]> assets;
    public DataTable files;
    public DataTable notes;
    public List<Event> events = new List<Event>();
    public int sendstatus = 1;
    public int lastnoteid;
    public int lastfile;
    public int lastschedule;

    /// <summary>
    /// Both flags start true, and Page_LoadComplete only ever sets them to false; a closed ticket
    /// clears mayaddnote alone, while the other cases clear both.
    /// </summary>
    public bool mayaddnote = true;
    public bool abletoadd = true;
    
    //Don't exceed 32768 rows.
    public int maxnotesperpage = 50;

    public int historycnt;
    public DataTable asset;
    public DataTable ticketsFromUser;
    public bool spam;
    public string deadlineimg;
    public List<Client> ccusers;
    public bool interfacelinks;
    public bool isleader;
    public DataTable subscribed;
    public int subtype;
    public bool showpriority;
    public DataTable agents;
    public bool requiredFields = true;
    public bool rendercustomheader;
    public string timeworkedon = "";
    public bool systemnotes;
    public string descriptionedit = "";
    public bool descriptionaltered;
    public bool HasEditRights;
    public string agentimg = "";
    public bool ticketDeleted;
    public bool mayChangeState;
    public string editingUsers = "";
    public int editRestriction = 0;

    protected void Page_PreInit(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();

        HelpdeskActions2.HdPagePreInit(this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();

        Ticket.Load(sender, e, ref userdetails, ref ticketdetails, ref customfields, ref independantCFCount, ref events, ref users, ref assets, ref files, ref notes,
                           ref lastnoteid, ref lastfile, ref lastschedule, ref historycnt, ref asset, ref ticketsFromUser, ref spam,
             ref sendstatus, ref deadlineimg, ref ccusers, ref interfacelinks, ref isleader, ref subscribed, ref subtype, ref showpriority, ref agents,
             ref requiredFields, ref rendercustomheader, ref systemnotes, ref descriptionaltered, ref timeworkedon, ref HasEditRights, ref descriptionedit,
             ref agentimg, ref ticketDeleted, ref mayChangeState, ref editingUsers, ref editRestriction);
    }

    protected void Page_LoadComplete(object sender, EventArgs e)
    {
        // An empty ticketdetails table skips every check, so both flags keep their true defaults.
        if (ticketdetails.Rows.Count > 0)
        {
            //Ticket has been merged or spammed.
            if (subtype == 3)
            {
                mayaddnote = false;
                abletoadd = false;
                // Returning here skips the submitter and closed-state checks, which could only
                // clear flags that are already false.
                return;
            }

            //Ticket is submitted by someone else.
            if (LS.User.Current().UserId != (int)ticketdetails.Rows[0]["fromuserid"] && LS.User.Current().IsAgent() &&
                                          !LS.User.Current().IsInRole(Permission.CanAlwaysEditTicketDetails) &&
                                          !LS.User.Current().IsInRole(Permission.CannotAddNotesToFollowedTickets))
            {
                mayaddnote = false;
                abletoadd = false;
            }

            //Ticket is Closed
            if (ticketdetails.Rows[0]["ticketstateid"].ToString() == "1")
            {
                mayaddnote = false;
            }
        }
    }
}
