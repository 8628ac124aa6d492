namespace LS.Enums
{
    /// <summary>Web console permissions, as stored in tsysRolePermissions.PermissionID. Names that other versions
    /// of the pages spell differently are aliases of one value.</summary>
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
        EditAssets = 200, AssetMgmt = EditAssets, Edit = EditAssets, ScanAssets = 201, AssetsScanCreate = ScanAssets, WakeOnLan = 202, Deployment = 203, COMP_USERS_USERS = 204, ViewAllTickets = 205, EditDocument = 206, SearchCase = 207, ReadUptimeModule = 208, ViewAssetAvailability = ReadUptimeModule,
        Viewing = ViewAssets, ShowAssets = ViewAssets, ViewAssetDetails = ViewAssets, ViewAssetInformation = ViewAssets,
        // navigation bar and notification menus (W7)
        Assets = ViewAssets, Warnings = 700, ManageSiteAndImport = 701, ViewCalendar = 702, AgendaCalendar = ViewCalendar, AgendaAdd = 703, Lsagents = 704,
        InRnd = 705, InRndPlus = 706, Reports = 707, SoftwareLicenseEdit = 708, LicenseCompliance = 709, RecordsManage = 710, LicenseKeySettings = 711,
        DataSelection = 712, DeployPackages = Deployment, Database = 714, Risk = 715, ViewConfiguration = 716, EditKB = 717, ManageCategories = 718,
    }
}
