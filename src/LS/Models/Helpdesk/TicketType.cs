namespace LS.Models.Helpdesk
{
    /// <summary>A ticket type: its name, colour and icon.</summary>
    public class TicketType
    {
        public int TicketTypeID { get; set; }
        public string Name { get; set; } = "";
        public string Color { get; set; } = "";
        public string Icon { get; set; } = "";
    }
}
