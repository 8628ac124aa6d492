namespace LS.Enums
{
    /// <summary>Ticket states with a fixed id in htblticketstates: 1 is the closed state (open lists leave it out).</summary>
    public enum TicketState
    {
        Closed = 1,
    }
}
