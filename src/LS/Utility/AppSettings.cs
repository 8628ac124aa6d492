namespace LS.Utility
{
    /// <summary>Names of web.config appSettings the pages read.</summary>
    public static class AppSettings
    {
        /// <summary>"1": the auto-update history lists every version and status (else the last ten versions, without None/Downloaded).</summary>
        public const string ShowAllAutoUpdateHistory = "ShowAllAutoUpdateHistory";
    }
}
