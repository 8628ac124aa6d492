using System;

namespace LS.Models.Intune
{
    /// <summary>A device Intune manages, as its scan stores it (tblIntuneDevice).</summary>
    public class IntuneDevice
    {
        public int Id { get; set; }
        public int? AssetId { get; set; }
        /// <summary>The device's name in Intune (the device details page names its tabs by it).</summary>
        public string DeviceName { get; set; }
        public string OsName { get; set; }
        public string OsVersion { get; set; }
        public string CodeName { get; set; }
        public string Imei { get; set; }
        public string Meid { get; set; }
        public long? FreeStorageSpaceInBytes { get; set; }
        public long? TotalStorageSpaceInBytes { get; set; }
        public string AndroidSecurityPatchLevel { get; set; }
        public string SubscriberCarrier { get; set; }
        public DateTime? EnrolledDateTime { get; set; }
        public DateTime? LastSyncDateTime { get; set; }
    }
}
