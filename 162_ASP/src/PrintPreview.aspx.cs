/*
 * Exposes print-preview data as public page fields. After the current user's access check,
 * PrintPreview.Load receives every field except agent by reference and may set them. agent is then
 * taken from the current user's IsAgent.
 */
using System.Data;
using LS;
using LS.Models.Helpdesk;
using LS.WS;
using System;
using System.Web;

public partial class helpdesk_PrintPreview : LS.NoViewStatePage
{
    public DataTable ticketdetails;
    public DataRow hdSettings;
    public bool agent;
    public int subtype;
    public int nroftickets;
    public DateTime firstticket;
    public DateTime lastticket;
    public DataTable ccusers;
    public DateTime updated;
    public DataTable lastupdater;
    public DataTable assets;
    public DataTable schedule;
    public DataTable agents;
    public DataTable customfields;
    public DataTable files;
    public string hdlogo = "";
    public DataTable hdheader = new DataTable();
    public DataTable user = new DataTable();
    /// <summary>
    /// Starts as true, so it stays true unless PrintPreview.Load changes it through its ref
    /// argument.
    /// </summary>
    public bool hasaccess = true;
    public DataTable notes = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();
        // The ref arguments bind by position, so a reordering that swaps two fields of the same
        // type, such as firstticket and lastticket, still compiles but mixes up their values.
        LS.WS.PrintPreview.Load(sender, e, ref hasaccess, ref hdlogo, ref hdheader, ref user, ref notes, ref ticketdetails,
            ref hdSettings, ref subtype, ref nroftickets, ref firstticket, ref lastticket, ref ccusers, ref updated,
            ref lastupdater, ref assets, ref schedule, ref agents, ref customfields, ref files);
        agent = LS.User.Current().IsAgent();
    }
}
