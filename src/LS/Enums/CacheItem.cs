namespace LS.Enums
{
    /// <summary>Keys of the application-wide cache (CacheController). Names that other versions of the pages spell
    /// differently are aliases of one value.</summary>
    public enum CacheItem
    {
        SessionList, AppLockObject, ServerMessage, ServerState, UpdateAvailable, UpdateVersion, IISVersion, LibraryVersion,
        SchemaUpToDate, Schema = SchemaUpToDate, SqlServerVersion,
        Languages, Shortcuts,
        Language = Languages, LANGUAGES = Languages, KBCategories = Shortcuts + 1,
        License, license = License, LICENSE = License, Licence = License, LsLicence = License, LsLicense = License, LicenseContents = License, LicensedAssets = License,
        HDTICKETTYPES, TicketType = HDTICKETTYPES, HDTICKETSTATES, Status = HDTICKETSTATES, TicketState = HDTICKETSTATES,
        HDCustomFields = HDTICKETSTATES + 1, TicketTypes = HDTICKETTYPES, TicketStates = HDTICKETSTATES, Teams = HDCustomFields + 1, Users, Team = Teams,
        // WR-15
        LSLicense = License,
        // WR-14: the cloud link actions
        LicenseInfo = License,
        // WR-2b: the user page's Exchange tab
        LA = License,
        // WR-1
        DBVersionAndLicenses = License,
        // WR-5: the helpdesk priorities (state summary and monthly tickets widgets)
        Priorities = Users + 1, Priority = Priorities,
        // WR-3b: the SCCM configuration page
        LicenseKey = License,
        // WR-3 (W5): the Windows cluster page
        CurrentLicence = License,
        // WR-13: the asset performance pages
        GetLicense = License,
        // WR-3 (W4): the Intune applications and device details pages
        LSO = License,
        // WR-4: the reports (tsysreports: Reportquery, Reporttitle), read at the start (the all reports widget)
        Reports = Priorities + 1,
    }
}
