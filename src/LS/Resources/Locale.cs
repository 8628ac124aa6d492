namespace LS.Resources
{
    /// <summary>The console's locale resources (Locale.resx is not in the first commit): the texts the server options page names,
    /// as the same page words them in its own labels and titles.</summary>
    public static class Locale
    {
        public static string AssetRadar => "Asset Radar";
        public static string IomtCleanup => "IoMT Scanner data Cleanup";
        public static string AzureAdUserScanningHeader => "Microsoft Entra ID (Azure Active Directory)";
    }
}
