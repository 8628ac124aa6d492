// WR-8: the code-behind of the ticket content page (configuration/TicketContent/Default.aspx) is lost; only its generated class
// (174) exists. This base class is written from the members that class reads.
using System;
using System.Collections.Generic;
using System.Data;
using LS;
using LS.Enums;

using User = LS.User;

public class configuration_TicketContent_Default : NoViewStatePage
{
    public DataTable DsTeams;
    public DataTable DsTypes;
    public DataTable DsAgents;
    public DataTable DsStates;
    public DataTable DsPriorities;
    public DataTable DsTemplateCategories;
    public DataTable DsSetup;
    public List<string> icons;

    /// <summary>The colours a team may take (images/dynamic/&lt;colour&gt;.png); the picker pairs the two lists by position and leaves
    /// out white.</summary>
    public static readonly string[] Metrocolors = { "A4C400", "60A917", "008A00", "00ABA9", "1BA1E2", "0050EF", "6A00FF", "AA00FF", "F472D0", "D80073",
        "A20025", "E51400", "FA6800", "F0A30A", "E3C800", "825A2C", "6D8764", "647687", "76608A", "87794E" };
    public static readonly string[] Metrocolors2 = Metrocolors;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.HelpdeskConfiguration);
        LS.WS.TicketContent.Load(ref DsTeams, ref DsTypes, ref DsAgents, ref DsStates, ref DsPriorities, ref DsTemplateCategories, ref DsSetup, ref icons);
    }
}
