using System;

namespace LS.Models.ChromeOs
{
    /// <summary>A Chrome OS device as the Google Admin scan stores it (tblChromeOs).</summary>
    public class ChromeOsEntity
    {
        public int ChromeOsId { get; set; }
        public int AssetId { get; set; }
        public string DeviceId { get; set; }
        public string AnnotatedUser { get; set; }
        public string BootMode { get; set; }
        public string FirmwareVersion { get; set; }
        public string Meid { get; set; }
        public string Notes { get; set; }
        public string OrderNumber { get; set; }
        public string OrgUnitPath { get; set; }
        public string OsVersion { get; set; }
        public string PlatformVersion { get; set; }
        public string Status { get; set; }
        public bool? WillAutoRenew { get; set; }
        public DateTime? LastEnrollmentTime { get; set; }
        public DateTime? LastSync { get; set; }
        public DateTime? SupportEndDate { get; set; }
        /// <summary>The Active Directory user whose e-mail or UPN the annotated user is (the device's property view links it); null when none.</summary>
        public string Username { get; set; }
        public string Userdomain { get; set; }
        public string Displayname { get; set; }
    }
}
