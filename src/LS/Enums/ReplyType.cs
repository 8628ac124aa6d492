using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>The event a helpdesk e-mail template is sent on (htblemailtemplates.replytype; the numbers of the template types the agents'
    /// mail options name: emailoncreation 7, emailonassigned 3, emailonteamchange 8, emailonstatechange 10). None is never offered.</summary>
    public enum ReplyType
    {
        None = 0,
        [Description("Ticket assigned")] TicketAssigned = 3,
        [Description("Ticket created")] TicketCreated = 7,
        [Description("Team changed")] TeamChanged = 8,
        [Description("State changed")] StateChanged = 10,
    }
}
