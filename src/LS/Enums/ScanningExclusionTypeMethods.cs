namespace LS.Enums
{
    public static class ScanningExclusionTypeMethods
    {
        /// <summary>The icon file (under images/) of a kind of exclusion, as the exclusion dialog shows the kinds.</summary>
        public static string GetIcon(ScanningExclusionType type)
        {
            switch (type)
            {
                case ScanningExclusionType.WindowsComputer: return "cok.png";
                case ScanningExclusionType.Domain: return "scanning-ad-domain-16.png";
                case ScanningExclusionType.AssetType: return "mapping.png";
                case ScanningExclusionType.IpAddress: return "scanning-ip-range-16.png";
                case ScanningExclusionType.Intune: return "intune16.png";
                case ScanningExclusionType.Wildcard: return "function.png";
                default: return "network.png";
            }
        }
    }
}
