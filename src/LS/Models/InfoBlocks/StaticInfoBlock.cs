namespace LS.Models.InfoBlocks
{
    /// <summary>Help blocks with a fixed id, shown through InfoBlock.aspx?static=id.</summary>
    public class StaticInfoBlock
    {
        public int InfoBlockId { get; }

        private StaticInfoBlock(int id) { InfoBlockId = id; }

        public static readonly StaticInfoBlock MigratingToNetworkDiscovery = new StaticInfoBlock(1);
        public static readonly StaticInfoBlock RiskInsightsDashboard = new StaticInfoBlock(2);
        public static readonly StaticInfoBlock CdrScanningInProgress = new StaticInfoBlock(3);
        public static readonly StaticInfoBlock CustomHeader = new StaticInfoBlock(90);
        public static readonly StaticInfoBlock TeamleaderPermissions = new StaticInfoBlock(91);
        public static readonly StaticInfoBlock RoleMembershipAfterLogin = new StaticInfoBlock(92);
        public static readonly StaticInfoBlock SingleSignOn = new StaticInfoBlock(93);
        public static readonly StaticInfoBlock UserImport = new StaticInfoBlock(94);
        public static readonly StaticInfoBlock SoftwareNormalization = new StaticInfoBlock(95);
        // WR-10: website cache page, e-mail alert pages
        public static readonly StaticInfoBlock WebsiteCache = new StaticInfoBlock(1000);
        public static readonly StaticInfoBlock AlertReports = new StaticInfoBlock(1001);
        public static readonly StaticInfoBlock EventlogAlerts = new StaticInfoBlock(1002);
        public static readonly StaticInfoBlock BasicMailAuthentication = new StaticInfoBlock(1003);
        /// <summary>The type= value InfoBlock.aspx takes for a static block.</summary>
        public int Type => 0;
    }
}
