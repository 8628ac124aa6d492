// [SVC-9] A Chrome OS device as the Chrome OS scan reads it from the Google Admin SDK Directory API (chromeosdevices) and saves it:
// the properties named as tblChromeOs's columns go into the device's row (one per asset), the lists into tblChromeOsRecentUsers,
// tblChromeOsVolumes, tblChromeOsTpm and tblChromeOsActiveTimeRanges; the serial number, MAC and IP address go to its asset.
using System;
using System.Collections.Generic;

namespace PrineMex.Domain.ChromeOs;

public partial class ChromeOs
{
    public int Id { get; set; }
    public int AssetId { get; set; }
    public DateTime LastChanged { get; set; }
    public string DeviceId { get; set; }
    public string SerialNumber { get; set; }
    public string Status { get; set; }
    public string Model { get; set; }
    public string OsVersion { get; set; }
    public string AnnotatedUser { get; set; }
    public string AnnotatedAssetId { get; set; }
    public string BootMode { get; set; }
    public string FirmwareVersion { get; set; }
    public string Meid { get; set; }
    public string Notes { get; set; }
    public string OrderNumber { get; set; }
    public string OrgUnitPath { get; set; }
    public string PlatformVersion { get; set; }
    public bool? WillAutoRenew { get; set; }
    public DateTime? LastEnrollmentTime { get; set; }
    public DateTime? LastSync { get; set; }
    public DateTime? SupportEndDate { get; set; }
    public string MacAddress { get; set; }
    public string IpAddress { get; set; }
    /// <summary>The e-mail addresses of its recent users, the most recent first (as the API lists them).</summary>
    public List<string> RecentUsers { get; set; } = [];
    public List<ChromeOsVolume> Volumes { get; set; } = [];
    public ChromeOsTpm Tpm { get; set; }
    /// <summary>Active time per day, in milliseconds.</summary>
    public List<ChromeOsActiveTimeRange> ActiveTimeRanges { get; set; } = [];
}

public class ChromeOsVolume
{
    public string VolumeId { get; set; }
    public long? StorageFree { get; set; }
    public long? StorageTotal { get; set; }
}

public class ChromeOsTpm
{
    public string Family { get; set; }
    public string FirmwareVersion { get; set; }
    public string ManufacturerCode { get; set; }
    public string SpecLevel { get; set; }
    public string ModelNumber { get; set; }
    public string VendorSpecific { get; set; }
}

public class ChromeOsActiveTimeRange
{
    public DateTime Date { get; set; }
    public long ActiveTime { get; set; }
}
