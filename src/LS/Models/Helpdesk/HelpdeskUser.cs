namespace LS.Models.Helpdesk
{
    /// <summary>A helpdesk user as notifications name it.</summary>
    public class HelpdeskUser
    {
        public int UserID { get; set; }
        public string Name { get; set; } = "";
    }
}
