// The other half of License. The licence key format is not in the repo: no key is decoded here. The key is reported
// as unreadable, so License keeps its defaults (Status UnreadableKey, Edition NotSet, no assets, no end date).
using Miletra.GatherLogs.Util;

namespace Miletra.GatherLogs.Domain
{
    internal partial class License
    {
        private static readonly Print Printer = new Print();

        private void ParseKey(string key) => Printer.Warning("The license key could not be read: its format is unknown to this build.");

        internal int GetAssetLimit() => _assets;
    }
}
