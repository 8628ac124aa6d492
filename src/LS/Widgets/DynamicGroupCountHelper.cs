// The asset groups widget's dynamic group counts (Widgets/GroupOverview.aspx?action=getdynamicgroupcounts): the ids its script posts,
// comma separated, at most 250 a request as it batches them.
using System.Collections.Generic;
using System.Linq;

namespace LS.Widgets
{
    public static class DynamicGroupCountHelper
    {
        public const int BatchLimit = 250;

        public static bool ExceedsBatchLimit(string ids) => (ids ?? "").Split(',').Length > BatchLimit;

        /// <summary>The posted ids that are group ids (whole numbers), each once.</summary>
        public static List<string> ParseAndValidateIds(string ids) =>
            (ids ?? "").Split(',').Select(i => i.Trim()).Where(i => int.TryParse(i, out var id) && id >= 0).Distinct().ToList();
    }
}
