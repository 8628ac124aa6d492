namespace LS.Utility
{
    /// <summary>Names of web.config appSettings the pages read.</summary>
    public static class AppSettings
    {
        /// <summary>"1": the auto-update history lists every version and status (else the last ten versions, without None/Downloaded).</summary>
        public const string ShowAllAutoUpdateHistory = "ShowAllAutoUpdateHistory";
        // WR-14: set by a cloud-first installer: a linking code to create / "1" to create a cloud trial (the first-run wizard then asks for a cloud login).
        public const string CreateLinkingCode = "CreateLinkingCode";
        public const string CreateTrial = "CreateTrial";
        // WR-5: where the news widget (Widgets/Miletranews.aspx) reads its feed: an http(s) or file URL or a path of the site (~/...)
        public const string NewsFeedUrl = "NewsFeedUrl";
    }
}
