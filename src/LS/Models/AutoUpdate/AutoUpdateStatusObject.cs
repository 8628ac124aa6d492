namespace LS.Models.AutoUpdate
{
    /// <summary>A status of the history's status filter.</summary>
    public class AutoUpdateStatusObject
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
    }
}
