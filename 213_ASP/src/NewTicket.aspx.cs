using System;

using LS;
using LS.Models.ViewModels.Helpdesk;
using LS.WS;

public partial class helpdesk_NewTicket : NoViewStatePage
{
    public NewTicketViewModel ViewModel;

    protected void Page_PreInit(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();

        HelpdeskActions2.HdPagePreInit(this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckUserWebsiteAccess();

        ViewModel = NewTicket.Load();
    }

    protected void Page_PreRender(object sender, EventArgs e)
    {
        // The default ticket type is taken from the master page's hdSettings and looked up in
        // Master.tickettypes.
        ViewModel.DefaultTicketType = Master.tickettypes[(int)Master.hdSettings["defaulttickettype"]];

        // If the user is an Agent: always show the default ticket type
        // If the replacement is 0: always show the default ticket type
        if (LS.User.Current().IsAgent() || ViewModel.DefaultTicketType.ReplacementID == 0)
        {
            ViewModel.InitialTicketType = ViewModel.DefaultTicketType;
        }
        else
        {
            // A non-agent starts with the replacement type when one is set. That id must exist in
            // Master.tickettypes, otherwise the lookup fails.
            ViewModel.InitialTicketType = Master.tickettypes[ViewModel.DefaultTicketType.ReplacementID];
        }
    }
}
