namespace LS.Models.Dto
{
    /// <summary>A category of installation notifications and whether the current user chose to see it
    /// (configuration/Notifications). Category -1 is always shown.</summary>
    public class NotificationCategory
    {
        public int NotificationCategoryId { get; set; }
        public string CategoryName { get; set; } = "";
        public string Description { get; set; } = "";
        public bool IsSelected { get; set; }
    }
}
