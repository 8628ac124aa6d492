using System.Web;

namespace LS.Models
{
    /// <summary>A scan schedule as the server options page shows it beside a warranty key: its description.</summary>
    public class ScanSchedule
    {
        public string Description { get; set; }
        public string GetHtml() => HttpUtility.HtmlEncode(Description);
    }
}
