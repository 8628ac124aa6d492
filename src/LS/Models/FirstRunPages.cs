using System.Collections.Generic;

namespace LS.Models
{
    /// <summary>The steps of the first-run wizard, numbered in the order the wizard shows them. The wizard's
    /// "pages" request value lists the numbers of the steps an install goes through.</summary>
    public static class FirstRunPages
    {
        public static FirstRunPage Welcome { get; } = new FirstRunPage(1, "Welcome", "Firstrun/Welcome.aspx");
        public static FirstRunPage ManagementType { get; } = new FirstRunPage(2, "ManagementType");
        public static FirstRunPage Unlock { get; } = new FirstRunPage(3, "Unlock", "Firstrun/LicenseKey.aspx");
        public static FirstRunPage ConfigureLogin { get; } = new FirstRunPage(4, "ConfigureLogin", "Firstrun/AdminCredentials.aspx");
        public static FirstRunPage ConfigureScanning { get; } = new FirstRunPage(5, "ConfigureScanning", "Firstrun/IpRanges.aspx");
        public static FirstRunPage Scan { get; } = new FirstRunPage(6, "Scan", "Firstrun/FirstRunScan.aspx");
        public static FirstRunPage CloudWelcome { get; } = new FirstRunPage(7, "CloudWelcome", "Firstrun/CloudFirst/CloudWelcome.aspx");
        public static FirstRunPage CloudLogin { get; } = new FirstRunPage(8, "CloudLogin", "Firstrun/CloudFirst/CloudLogin.aspx");
        public static FirstRunPage CloudPrerequisites { get; } = new FirstRunPage(9, "CloudPrerequisites", "Firstrun/CloudFirst/CloudPrerequisites.aspx");
        public static FirstRunPage GoToCloud { get; } = new FirstRunPage(10, "GoToCloud");

        public static IReadOnlyList<FirstRunPage> AllPossibleFirstRunPages { get; } = new[]
        {
            Welcome, ManagementType, Unlock, ConfigureLogin, ConfigureScanning, Scan, CloudWelcome, CloudLogin, CloudPrerequisites, GoToCloud,
        };

        public static IReadOnlyList<FirstRunPage> AllPages => AllPossibleFirstRunPages;
    }
}
