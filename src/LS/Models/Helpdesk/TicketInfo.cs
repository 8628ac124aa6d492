namespace LS.Models.Helpdesk
{
    /// <summary>A ticket as the calendar names it: its number and subject.</summary>
    public class TicketInfo
    {
        public int TicketID { get; set; }
        public string Subject { get; set; } = "";
    }
}
