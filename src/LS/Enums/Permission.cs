namespace LS.Enums
{
    /// <summary>Web console permissions, as stored in tsysRolePermissions.PermissionID. Names that other versions
    /// of the pages spell differently are aliases of one value.</summary>
    public enum Permission
    {
        Webinventory = 1, CF_CanViewTech = Webinventory,
        ViewAssets = 2,
        Configuration = 3,
        GlobalTabs = 16,
        Dashboard_Set_Default_Dashboard = 20,
        Helpdesk_Access_All_Filters = 30,
        Helpdesk_Calendar_Agent = 31,
    }
}
