namespace LS.Utility
{
    public static class Constants
    {
        /// <summary>Menu texts of the cloud link in the top bar.</summary>
        public const string CloudPlatformMenuItem = "Link to Cloud";
        public const string CloudPlatformMenuOverviewItem = "Cloud overview";
        /// <summary>WR-14: the cloud platform as the cloud link pages name it.</summary>
        public const string CloudPlatformNoun = "Cloud";
        public const string CloudPlatformSyncAndParticularNoun = "sync with the Cloud";
        public const string CloudPlatformSyncedAndParticularNoun = "synced with the Cloud";
        public const string CloudPlatformSiteAndParticularNoun = "the Cloud site";
        public const string CloudPlatformSiteLinkAndNonParticularNoun = "link with a Cloud site";
        public const string CloudPlatformSiteUnlinkVerbAndParticularNoun = "unlink from the Cloud site";
        public const string CloudComponent = "Cloud";
        public const string CloudPlatformPageTitle = "Link to Cloud";
        public const string CloudPlatformPageLinkButton = "Link to Cloud";
        public const string CloudPlatformPageUnlinkTitle = "Unlink from Cloud";
        public const string ProductName = "Miletra Cloud";
            /// <summary>Link schemes besides "://" links that a hyperlink custom field may start with.</summary>
        public static readonly string[] UrlProtocols = { "mailto:", "tel:", "callto:", "sip:", "file:", "\\\\" };
}
}
