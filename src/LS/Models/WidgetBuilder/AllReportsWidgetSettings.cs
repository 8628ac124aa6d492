// The all reports widget's settings (Widgets/AllReports.aspx): the height of its list in pixels and whether empty reports
// show. A user's settings are kept as a JSON text in orgProfiles.Data (per placed widget, or the user's own defaults).
using Newtonsoft.Json;

namespace LS.Models.WidgetBuilder
{
    public class AllReportsWidgetSettings
    {
        public int Height { get; set; } = 150;
        public bool NoEmptyReports { get; set; } = true;

        /// <summary>The settings <paramref name="data"/> holds; these defaults when it holds none.</summary>
        public object FromCourierString(string data) =>
            string.IsNullOrWhiteSpace(data) ? this : JsonConvert.DeserializeObject<AllReportsWidgetSettings>(data);
    }
}
