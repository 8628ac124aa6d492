namespace LS.Enums
{
    /// <summary>Web console permissions, as stored in tsysRolePermissions.PermissionID. Names that other versions
    /// of the pages spell differently are aliases of one value. GlobalTabs 16 and Deployment 17 as the scanning service's upgrade gives
    /// them to the built-in roles of those names (tsysRolePermissions).</summary>
    public enum Permission
    {
        Webinventory = 1, CF_CanViewTech = Webinventory, PERM_ACCESS = Webinventory,
        ViewAssets = 2,
        Configuration = 3,
        GlobalTabs = 16,
        Dashboard_Set_Default_Dashboard = 20,
        Helpdesk_Access_All_Filters = 30,
        Helpdesk_Calendar_Agent = 31,
        IsAdmin = 40, SubscribeOthers = 41, EditTickets = 42, Configlogs = 43, ManageDashboards = 44, ChangeLicenseKey = 45,
        AssetAccess = ViewAssets, Asset_all = ViewAssets, Assets_inventory = ViewAssets, AssetsRO = ViewAssets, AssetOverview = ViewAssets,
        EditAssets = 200, AssetMgmt = EditAssets, Edit = EditAssets, ScanAssets = 201, AssetsScanCreate = ScanAssets, WakeOnLan = 202, Deployment = 17, COMP_USERS_USERS = 204, ViewAllTickets = 205, EditDocument = 206, SearchCase = 207, ReadUptimeModule = 208, ViewAssetAvailability = ReadUptimeModule,
        Viewing = ViewAssets, Normal = ViewAssets, Read = ViewAssets, EditShowScan = EditAssets, xViewInformation = ViewAssets, Scanning = ScanAssets, MiletraScan = ScanAssets, Use_Scanningprofiles = ScanAssets, Use_Advancedscanoptions = ScanAssets, Manage_scanningcredentials = ScanAssets, LsAgent_Scanning = ScanAssets, ActiveDirectory = 209, ShowAssets = ViewAssets, ViewAssetDetails = ViewAssets, ViewAssetInformation = ViewAssets,
        // navigation bar and notification menus (W7)
        Assets = ViewAssets, Warnings = 700, ManageSiteAndImport = 701, ViewCalendar = 702, AgendaCalendar = ViewCalendar, AgendaAdd = 703, Lsagents = 704,
        InRnd = 705, InRndPlus = 706, Reports = 707, SoftwareLicenseEdit = 708, LicenseCompliance = 709, RecordsManage = 710, LicenseKeySettings = 711,
        DataSelection = 712, DeployPackages = Deployment, Database = 714, Risk = 715, ViewConfiguration = 716, EditKB = 717, ManageCategories = 718,
        // dashboard widgets (W6)
        LSWebAccess = Webinventory, AddHelpdeskLog = 719, ConfigurationAdmin = Configuration, SeeReports = Reports, DashboardAccess = 720, DashboardView = DashboardAccess, PERMISSION_READ = ViewAssets, View = ViewAssets, Dashboard = DashboardAccess, Reporting = Reports,
        // helpdesk master and ticket list (W8)
        AdminAccess = 800, AssignTickets = 801, AssignToSelf = 802, ChangeTicketPriority = 803, ChangeTicketSla = 804, ChangeTicketState = 805,
        ChangeTicketTeam = 806, ChangeTicketType = 807, CreateKnowledgebaseArticles = 808, DeleteTickets = 809, DuplicateTickets = 810,
        EditFollowUps = 811, EditTicketFields = 812, EditTicketUsers = 813, FullAccess = 814, IgnoreTickets = 815, ManageCalendar = 816,
        MergeTickets = 817, SetPersonal = 818, SubscribeToTickets = 819, WriteTicket = 823,
        CanAlwaysEditTicketDetails = 824, CannotAddNotesToFollowedTickets = 825, TicketDeleteAttachments = 826, TicketAlterFollowUp = 827,
        TicketAdministrateOwnNotes = 828, TicketAdministrateNotes = 829, TicketAlterWithNote = 830, TicketAlterOthersAssigned = 831, TicketAlterOthers = 832,
        Admin = IsAdmin, TicketEdit = EditTickets, TicketAssignSelf = TicketCanAssignSelf,
        Administrator = IsAdmin, EditPlanner = ManageCalendar, TechAgent = 838, Helpdesk = 839, Agent = 840, EditCalendarEvent = 841,
        DB_VIEW = ViewAssets, Team_AssignTickets = AssignTickets, Tkt_EditSetAFT = 842, Team_SolveAssigned = 843, Team_EditSubscribers = 844,
        InventoryView = ViewAssets, HelpdeskCanRemoveNoteAttachments = TicketDeleteAttachments, HelpdeskSetHideAnonNotes = 845, HelpdeskSetHideInternalNotes = 846,
        SeeAllTickets = ViewAllTickets,
        TicketAlterClient = 833, TicketAlterDescription = 834, TicketAlterSLA = 835, TicketRespondToAPI = 836, TicketRespondToClient = 837,
        EditPermissions = 820, TicketCanAssignSelf = 821, TicketCanViewOtherAgentsState = 822,
        // user page and its tabs, reports (W18)
        ViewUserInformation = 900, ViewUsers = ViewUserInformation, WebRole_Inventory = ViewUserInformation, EditUserInformation = 901,
        BasicUserActions = 902, AdvancedUserActions = 903, ViewUnrelatedTickets = 904, ReadOnlyAccess = ViewUserInformation,
        ReportAccess = Reports, TotalView_has_access = Reports, Login = Webinventory, ReportsLicensePermissions = 905, RedactReports = 906, AssetDiskEdit = EditAssets,
        // software, software licences, deployment (W17)
        SettingsLicenseTrackAccess = SoftwareLicenseEdit, DeploymentRead = 1000,
        Authorize_software = 1001,
        ViewConfig = ViewConfiguration,
        rlReadWrite = EditAssets,
        // configuration master (W9)
        Config = Configuration, SantaExecutor = 1100, AdministratePage = Configuration, Configure = Configuration,
        // knowledge base (W11)
        Knowledgebase = 1200, ITEM_SEARCH = 1201, CONFIG_KNOWLEDGEBASE = EditKB, HelpdeskAdmin = AdminAccess, ManageKnowledgebase = ManageCategories, ViewHelpdeskKB = Knowledgebase, SETTINGS = CreateKnowledgebaseArticles,
        // configuration A (W12)
        ConfigureSite = Configuration,
        // WR-9: licence overview, database pages, privacy options, web users
        Management = 1400, SQLQuery = 1401, UseMiletraSqlDatabase = 1402, Data_Administrator = 1403, Configuration_WebUsers = 1404,
        Security = 2500, // WR-9 server options
        // WR-11
        ViewServerLog = 1300, ConfigServerLog = 1301, ManageSystem = 1302, EditScanningSetup = 1303, ChangeSettings = 1304, ApiKeyAdministrator = 1305,
        AutoUpdateActions = 1306, ConfigurationAssetpages = 1307, Administration = Configuration,
        // WR-15: deployment, licence calculators, Office 365
        WorkstationsOrSoftware = DeploymentRead, LicensingCalculatorAccess = LicenseCompliance, DeleteAssets = 1500, Reporting_AddEdit = 1501, DeploymentPackages_Deploy = Deployment,
        // WR-1: root pages, asset actions
        PERM_ADMIN = IsAdmin, Scanning_Allow_configandscan = ScanAssets, AllowAccessToMiletra = Webinventory, AssetDetails = ViewAssets,
        TotalView_UpdateStats_has_access = ScanAssets, SiteAdmin = Webinventory, ReportEditor = Reports,
        // WR-10 configuration B1: website cache lists, e-mail alerts
        PublicRights = 1600, EmailAlerts = 1601, ManageTicketCategory = 1602, ManageAppCompanyOptions = 1603, ManageUsers = 1604,
        ReportingSuperAdmin = 1605, ManageHelpDeskEscalations = 1606, ManageHelpDeskReports = 1607, ManageHelpDeskSettings = 1608,
        // WR-3: asset page sections
        DeviceReadAccess = ViewAssets, EditCredentials = Manage_scanningcredentials, Connect = ViewAssets, AssetBasics = ViewAssets, AssetsRead = ViewAssets, AssetView = ViewAssets, AssetList = ViewAssets,
        // WR-3b: the asset's drivers tab (Asset/Drivers.aspx): seeing it, and the link that turns a driver scan on; the SCCM pages
        RemoteControl = 2300, ServiceCompile = 2301,
        // WR-3 (W4): the Intune, Workspace ONE and Chrome OS pages, Asset/AwsConfig.aspx; a Chrome OS device's active time ranges
        Asset = ViewAssets, AssetsReadOnly = ViewAssets, Monitor = ViewAssets, Asset_DetailChromeOsBook = 2302,
        Audit = ViewAssets, ApplicationAdmin = IsAdmin,
        // WR-3 (W5): the Windows cluster and Hyper-V log pages
        AssetFieldView = ViewAssets,
        // WR-12
        Manage_Scanning = ScanAssets,
        // WR-6: helpdesk actions' dialogs
        AllowChangeTicketSLA = ChangeTicketSla, TicketChangeSla = ChangeTicketSla, TicketSetSelf = AssignToSelf, AllowChangeTicketTeam = ChangeTicketTeam,
        TicketChangeTeam = ChangeTicketTeam, TicketType = ChangeTicketType, TicketReassign = AssignTickets, CanAssignAndTransferTickets = AssignTickets,
        TicketChangeState = ChangeTicketState, TicketChangePriority = ChangeTicketPriority, Subscribers = SubscribeToTickets, EditUsers = EditTicketUsers,
        EditTicketContents = EditTicketFields, CreateTicket = WriteTicket, ChangeEveryTicket = TicketAlterOthers, ChangeStateEveryTicket = 4200,
        ChangeConfiguration = Configuration, Templates = 4201, AddTemplates = Templates, ManageTeamSupport = 4202, ViewWindowAssetSensitiveInfo = 4203,
        ViewRemoteComputers = 4204, Undocumented_3 = 4205, CanManageProducts = 4206, AddUsers = 4207, AddModifyandDeleteUser = AddUsers,
        HelpdeskClient = 4208, ConfigHelpdesk = AdminAccess,
        // WR-6: the helpdesk start page (213 helpdesk/Default.aspx) sends users who see every ticket to the ticket list
        CanViewTickets = ViewAllTickets,
        // WR-13: scanning pages; the asset performance pages (Asset/Performance)
        RoleScanning = ScanAssets, CanSeeAssetPerformanceData = 2400,
        // WR-13: custom OID scanning (a scanning setting), the agent (LsAgent) groups and relay pages
        EditSetting = EditScanningSetup, MANAGE_ECHO = EditScanningSetup,
        // WR-2: asset configuration tabs, user tabs
        ViewInventory = ViewAssets, ReportViewer = Reports,
        // WR-2b: the Windows hardware tab (hardware.aspx)
        ViewHardwareConfiguration = ViewAssets, ConfigureScanOptions = ScanAssets, ViewBitLocker = 2200, ViewCertificate = 2201, ViewLAPS = 2202,
        ViewComputers = ViewAssets, OnlyFreeUser = ViewAssets, ReadOnly = ViewAssets,
        // WR-2c: the Windows software tab (its licence keys tab), the ESXi host page
        UserViewAssets = ViewAssets, ViewSoftwareModule = 2203, view_reports = Reports,
        // WR-7: helpdesk configuration A (090's names of the configuration pages' checks; 029's copies name Configuration and HelpdeskTemplates)
        CanChangeProductKey = Configuration, CanAccessHelpdeskSettings = ManageHelpDeskSettings,
        // WR-8: helpdesk configuration B (e-mail, ticket transfer)
        ITadmin = 2000, HelpdeskConfiguration = 2001,
        // WR-5: dashboard widgets B
        Tickets = 1800, WorkOnTasks = 1801, Events = 1802, HelpDesk = Helpdesk, _ManageHelpdeskApplications = 1803, MiletraMaintenance = 1804,
        ManageAccountsAndGroups = 1805, User = 1806,
        // WR-4: dashboard widgets
        Overview = ViewAssets, _WidgetColorControl = DashboardAccess, Enduser = Webinventory, InventoryReports = Reports, WidgetCreation = DashboardAccess,
        // WR-14: the cloud link pages
        ManageSiteSettings = 2900,
        // WR-12: the scanning reports page (report list actions: adding and editing reports)
        ManageReports = Reporting_AddEdit,
    }
}
