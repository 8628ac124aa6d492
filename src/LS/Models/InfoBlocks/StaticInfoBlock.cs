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
        // WR-9: the database server page and the web users configuration
        public static readonly StaticInfoBlock DatabaseScripts = new StaticInfoBlock(96);
        public static readonly StaticInfoBlock IntegratedAuthenticationIisExpress = new StaticInfoBlock(97);
        public static readonly StaticInfoBlock IntegratedAuthenticationIis = new StaticInfoBlock(98);
        public static readonly StaticInfoBlock MultiFactorAuthentication = new StaticInfoBlock(99);
        public static readonly StaticInfoBlock AllowBuiltInAdmin = new StaticInfoBlock(100);
        public static readonly StaticInfoBlock ConfigureIisExpress = new StaticInfoBlock(101);
        public static readonly StaticInfoBlock ConfigureIis = new StaticInfoBlock(102);
        public static readonly StaticInfoBlock MoreSecureIisExpress = new StaticInfoBlock(103);
        public static readonly StaticInfoBlock ResetWebUserRoles = new StaticInfoBlock(104);
        public static readonly StaticInfoBlock RestrictWebsiteAccess = new StaticInfoBlock(105);
        public static readonly StaticInfoBlock CustomImages = new StaticInfoBlock(106);
        public static readonly StaticInfoBlock LoginPopupMessage = new StaticInfoBlock(107);
        // WR-9: the server options page
        public static readonly StaticInfoBlock CleanupActions = new StaticInfoBlock(108);
        public static readonly StaticInfoBlock AssetCleanupInCloud = new StaticInfoBlock(109);
        public static readonly StaticInfoBlock UserCleanupInCloud = new StaticInfoBlock(110);
        public static readonly StaticInfoBlock IomtCleanup = new StaticInfoBlock(111);
        public static readonly StaticInfoBlock AssetRecognition = new StaticInfoBlock(112);
        public static readonly StaticInfoBlock WarrantyTracking = new StaticInfoBlock(113);
        public static readonly StaticInfoBlock LifecycleData = new StaticInfoBlock(114);
        public static readonly StaticInfoBlock EventlogScanning = new StaticInfoBlock(115);
        public static readonly StaticInfoBlock ProxySettings = new StaticInfoBlock(116);
        public static readonly StaticInfoBlock RestartRequired = new StaticInfoBlock(117);
        public static readonly StaticInfoBlock FallbackScanning = new StaticInfoBlock(118);
        // WR-12: the scanning reports' Asset Radar logs while credential-free device recognition is off
        public static readonly StaticInfoBlock CdrIsDisabled = new StaticInfoBlock(119);
        // WR-11
        public static readonly StaticInfoBlock ExtendedDisplayScanning = new StaticInfoBlock(1101);
        public static readonly StaticInfoBlock AssetGroups = new StaticInfoBlock(1102);
        public static readonly StaticInfoBlock IpLocations = new StaticInfoBlock(1103);
        public static readonly StaticInfoBlock NotDbCreator = new StaticInfoBlock(1104);
        public static readonly StaticInfoBlock AutoUpdateVersionRequirement = new StaticInfoBlock(1105);
        public static readonly StaticInfoBlock AutoUpdateViewServerStateRequirement = new StaticInfoBlock(1106);
        public static readonly StaticInfoBlock EscapeCharacters = new StaticInfoBlock(1107);
        // WR-10: website cache page, e-mail alert pages
        public static readonly StaticInfoBlock WebsiteCache = new StaticInfoBlock(1000);
        public static readonly StaticInfoBlock AlertReports = new StaticInfoBlock(1001);
        public static readonly StaticInfoBlock EventlogAlerts = new StaticInfoBlock(1002);
        public static readonly StaticInfoBlock BasicMailAuthentication = new StaticInfoBlock(1003);
        // WR-8: the helpdesk's demo data (helpdesk master, calendar, helpdesk users page), the helpdesk e-mail accounts
        public static readonly StaticInfoBlock DemoHeldeskData = new StaticInfoBlock(2000);
        public static readonly StaticInfoBlock EmailAccounts = new StaticInfoBlock(2001);
        // WR-13: the agent (LsAgent) group configuration
        public static readonly StaticInfoBlock LsAgentDefaultGroup = new StaticInfoBlock(1300);
        public static readonly StaticInfoBlock LsAgentSchedule = new StaticInfoBlock(1301);
        public static readonly StaticInfoBlock LsAgentExclusive = new StaticInfoBlock(1302);
        public static readonly StaticInfoBlock LsAgentAllowPerformanceScanning = new StaticInfoBlock(1303);
        public static readonly StaticInfoBlock LsAgentScanserverUpdate = new StaticInfoBlock(1304);
        public static readonly StaticInfoBlock LsAgentAutoUpdate = new StaticInfoBlock(1305);
        // WR-4: the widget configuration
        public static readonly StaticInfoBlock CustomWidgets = new StaticInfoBlock(1700);
        /// <summary>The type= value InfoBlock.aspx takes for a static block.</summary>
        public int Type => 0;
    }
}
