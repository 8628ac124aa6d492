namespace LS.Utility
{
    public static class Constants
    {
        /// <summary>Menu texts of the cloud link in the top bar.</summary>
        public const string CloudPlatformMenuItem = "Link to Cloud";
        public const string CloudPlatformMenuOverviewItem = "Cloud overview";
    }
}
