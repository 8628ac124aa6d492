namespace LS.Models.VMwareWorkspaceOneUem
{
    /// <summary>An application Workspace ONE UEM (AirWatch) reports on a device (tblAirWatchApplication); the asset's applications
    /// page lists them.</summary>
    public class VMwareWorkspaceOneUemApplication
    {
        public string Name { get; set; }
        public string Version { get; set; }
        public string BuildVersion { get; set; }
        /// <summary>The install state on the device, as Workspace ONE words it (e.g. Installed).</summary>
        public string Status { get; set; }
        /// <summary>In kilobytes, as the page shows it.</summary>
        public long Size { get; set; }
        public string ApplicationIdentifier { get; set; }
        public string Type { get; set; }
        public bool IsManaged { get; set; }
    }
}
