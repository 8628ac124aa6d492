namespace LS.Models.Helpdesk
{
    /// <summary>A helpdesk report (htblreports).</summary>
    public class HDReport
    {
        public int ReportID { get; set; }
        public string Name { get; set; } = "";

        public static string[] GetToStringPropertyNames() => new[] { "ID", "Name" };
        public string[] GetToStringPropertyValues() => new[] { ReportID.ToString(), Name };
        public override string ToString() => CachedText.Lines(GetToStringPropertyNames(), GetToStringPropertyValues());
    }
}
