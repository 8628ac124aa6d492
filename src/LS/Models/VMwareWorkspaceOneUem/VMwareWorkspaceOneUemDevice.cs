using System;

namespace LS.Models.VMwareWorkspaceOneUem
{
    /// <summary>A device Workspace ONE UEM (AirWatch) manages, as its scan stores it (tblAirWatchDevice).</summary>
    public class VMwareWorkspaceOneUemDevice
    {
        public int AirWatchDeviceId { get; set; }
        public int? AssetId { get; set; }
        /// <summary>The organization group the device is enrolled in (the device details page links its devices report).</summary>
        public int? AirWatchOrganizationGroupId { get; set; }
        public string OsName { get; set; }
        public string OsVersion { get; set; }
        public string CodeName { get; set; }
        public string Imei { get; set; }
        public DateTime LastEnrolledOn { get; set; }
    }
}
