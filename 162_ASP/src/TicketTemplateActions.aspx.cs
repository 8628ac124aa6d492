/*
 * Passes the page load to TicketTemplateActions.Load, without sender or event arguments.
 */
using LS.CF.Helpdesk;
using System;

public partial class helpdesk_TicketTemplateActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        TicketTemplateActions.Load();
    }
}
