namespace LS.Utility
{
    /// <summary>Names of session entries the pages share.</summary>
    public static class SessionProperties
    {
        /// <summary>DateTime the first-run wizard was completed in this session (Firstrun/FirstRunScan.aspx stays open 15 minutes after).</summary>
        public const string FirstRunFinishTime = "FirstRunFinishTime";
    }
}
