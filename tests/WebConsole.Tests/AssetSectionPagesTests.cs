using System.Text.RegularExpressions;

namespace WebConsole.Tests;

/// <summary>The asset page's sections of WR-3 (Asset/Summary/*.aspx the asset page loads in, Asset/ScanIssues.aspx) on assets of their own:
/// a Windows computer scanned indirectly, by an IT sensor, with relations and scan errors; a Hyper-V host with guests; a Mac; an
/// unscanned workgroup computer; an Azure virtual machine and its resource group.</summary>
public class AssetSectionPagesFixture : IDisposable
{
    public ConsoleSite Site { get; } = new("miletra_test_webconsole_wr3", true);

    public AssetSectionPagesFixture()
    {
        Site.Sql("INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Domain, OScode, Lastseen, Lasttried) VALUES " +
                 "(1, 'WS-ONE', 'CORP\\\\WS-ONE', -1, 'CORP', '10.0.19045', NOW(), NULL), (2, 'HV-HOST', 'HV-HOST', -1, 'CORP', '10.0.17763', NOW(), NULL), " +
                 "(3, 'OLD-NAS', 'OLD-NAS', 16, NULL, NULL, NOW(), NULL), (4, 'MAC-1', 'MAC-1', 13, NULL, NULL, NOW(), NULL), " +
                 "(5, 'WS-NEW', 'WS-NEW', -1, 'WORKGROUP', NULL, NOW(), '2026-12-10 09:00:00'), (6, 'azvm-web', 'azvm-web', 72, NULL, NULL, NOW(), NULL), " +
                 "(7, 'rg-prod', 'rg-prod', 73, NULL, NULL, NOW(), NULL), (8, 'CHROMEBOOK-1', 'CHROMEBOOK-1', 84, NULL, NULL, NOW(), NULL), (10, 'DELL-U2723QE', 'DELL-U2723QE', 208, NULL, NULL, NOW(), NULL)");
        Site.Sql("INSERT INTO tblExtendedDisplayUni (ExtendedDisplayUniId, SizeInInch, MaxResolution) VALUES (1, 27.00, '3840x2160'); INSERT INTO tblAssetCustom (AssetID, ExtendedDisplayUniId) VALUES (10, 1)");
        // indirect scans: two Hyper-V reports (the last one counts) and one SCCM report
        Site.Sql("INSERT INTO tblIndirectScan (AssetId, ScannedById, LastChanged) VALUES (1, 1024, '2026-12-01 10:00:00'), (1, 1024, '2026-12-02 11:30:00'), (1, 32768, '2026-11-20 08:00:00')");
        Site.Sql("INSERT INTO tblITScannedBy (AssetId, SensorId, SensorName, LastScan) VALUES (1, '6f1c2c1e-0000-4000-8000-000000000001', 'Sensor Ghent', NOW())");
        Site.Sql("INSERT INTO tblHyperVGuest (AssetID, GuestAssetId, Name, InstanceID, Enabledstate, Healthstate, Memory) VALUES " +
                 "(2, 1, 'WS-ONE-VM', 'guid-1', 'Running', 'OK', 4096), (2, NULL, 'TEMPLATE-VM', 'guid-2', 'Off', 'OK', 2048)");
        Site.Sql("INSERT INTO tblMacPartitions (AssetID, Name, Type, Size, MountPoint) VALUES (4, 'Macintosh HD', 'APFS', '500 GB', '/')");
        // relations: the host (current), a NAS (ended), a user
        Site.Sql("INSERT INTO tsysAssetRelationTypes (RelationTypeID, Name, ReverseName, IsUserRelation, Icon16) VALUES (1, 'Hosts', 'Hosted on', 0, 'link.png'), (2, 'Used by', NULL, 1, 'user.png')");
        Site.Sql("INSERT INTO tblAssetRelations (ParentAssetID, ChildAssetID, Type, Comments, StartDate, EndDate) VALUES " +
                 "(2, 1, 1, 'vm on host', '2026-01-01', NULL), (1, 3, 1, 'old share', '2025-01-01', '2025-06-01')");
        Site.Sql("INSERT INTO tblAssetUserRelations (AssetID, Type, Username, Userdomain, Comments, StartDate) VALUES (1, 2, 'asmith', 'CORP', 'main user', '2026-02-01')");
        // scan errors: two on WS-ONE, a corrupt WMI repository on the host, a credential failure on the workgroup computer
        Site.Sql("INSERT INTO tblerrors (AssetID, CFGname, Errortext, ErrorType) VALUES (1, 'Software', 'Access is denied', 0), (1, 'Printers', 'RPC server unavailable', 0), " +
                 "(2, 'WMI', 'WMI repository is corrupt', 6), (5, '', 'CORP\\\\scanuser', 3)");
        // dashboard compliance: a report of Windows computers and one of printers on the dashboard
        Site.Sql("CREATE VIEW web50repWindows AS SELECT AssetID FROM tblAssets WHERE Assettype = -1; CREATE VIEW web50repPrinters AS SELECT AssetID FROM tblAssets WHERE Assettype = 16");
        Site.Sql("INSERT INTO tsysreports (Reportquery, Reporttitle) VALUES ('web50repWindows', 'Windows computers to check'), ('web50repPrinters', 'Printers to check'); " +
                 "REPLACE INTO tsysPages (PageID, Pagename) VALUES (1, 'Main'); INSERT INTO tsysHomepage (PageID, HomepageQuery) VALUES (1, 'web50repWindows'), (1, 'web50repPrinters')");
        // Azure
        Site.Sql("INSERT INTO tblAzureResourceGroup (Id, AssetId, Name, SubscriptionId, Region, Tags) VALUES (1, 7, 'rg-prod', 'sub-1234', 'westeurope', '{\"env\":\"prod\"}'); " +
                 "INSERT INTO tblAzureNetwork (Id, Name) VALUES (1, 'vnet-prod'); INSERT INTO tblAzureSubnet (Id, AzureNetworkId, Name, AddressPrefix) VALUES (1, 1, 'default', '10.1.0.0/24'); " +
                 "INSERT INTO tblAzureVirtualMachine (AssetId, AzureResourceGroupId, VmId, Size, Region, MaxDataDiskCount, ResourceDiskSizeInMb, AzureSubnetId) VALUES (6, 1, 'vm-1', 'Standard_B2s', 'westeurope', 4, 8192, 1)");
        // OT: a main module (a PLC) with a rack holding an IO module, under which a sub bus holds a sensor
        Site.Sql("INSERT INTO tblOTMainModule (Id, Route) VALUES ('aaaaaaaa-0000-4000-8000-000000000001', '10.0.0.5/rack0'); " +
                 "INSERT INTO tblOTBusConfig (Id, MainModuleId, ModuleId, `Index`, Name, `Type`) VALUES ('bbbbbbbb-0000-4000-8000-000000000002', 'aaaaaaaa-0000-4000-8000-000000000001', NULL, 1, 'Rack 0', 'Backplane'), " +
                 "('bbbbbbbb-0000-4000-8000-000000000003', 'aaaaaaaa-0000-4000-8000-000000000001', 'aaaaaaaa-0000-4000-8000-000000000002', 0, 'Sub bus', 'Profibus'), " +
                 "('bbbbbbbb-0000-4000-8000-000000000004', 'aaaaaaaa-0000-4000-8000-000000000001', NULL, -1, 'Hidden', 'Internal'); " +
                 "INSERT INTO tblOTModule (Id, AssetId, BusConfigId, ComponentType, Name, Model, PartNumber, PositionInBusConfig) VALUES " +
                 "('aaaaaaaa-0000-4000-8000-000000000002', 3, 'bbbbbbbb-0000-4000-8000-000000000002', 11, 'IO module', 'ET200', '6ES7 131', 2), " +
                 "('aaaaaaaa-0000-4000-8000-000000000003', NULL, 'bbbbbbbb-0000-4000-8000-000000000003', 19, 'Pressure sensor', 'PS-1', 'P-100', 1); " +
                 "INSERT INTO tblOTModuleExtendedInformation (ModuleId, `Key`, `Value`) VALUES ('aaaaaaaa-0000-4000-8000-000000000002', 'Channels', '16')");
        // Chrome OS: the device and its last user, an Active Directory user by e-mail
        Site.Sql("INSERT INTO tblADusers (Username, Userdomain, Displayname, Email, UPN) VALUES ('asmith', 'CORP', 'Alice Smith', 'asmith@corp.example', 'asmith@corp.example')");
        Site.Sql("INSERT INTO tblChromeOs (AssetID, AnnotatedUser, OsVersion, Status, DeviceId, BootMode, OrgUnitPath, LastSync) VALUES " +
                 "(8, 'asmith@corp.example', '120.0.6099', 'ACTIVE', 'dev-42', 'Verified', '/Staff', '2026-12-01 08:00:00'); " +
                 "INSERT INTO tblChromeOsRecentUsers (ChromeOsId, Email) SELECT ChromeOsId, 'asmith@corp.example' FROM tblChromeOs WHERE AssetID = 8");
        Site.Sql(Wr3bRows);
    }

    // WR-3b: a VMware vCenter (22) with a datacenter, cluster and two ESXi hosts (20, 21) sharing a datastore, a guest (23) on host 20 and one
    // without an asset; a medical device (30); an AWS instance (31) in its VPC (32); an Azure virtual machine (40) in its resource group (41);
    // an Intune (50) and a Workspace ONE (51) device; WS-ONE's (1) drivers and certificates; WS-ONE as an SCCM site server
    private const string Wr3bRows = @"INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Domain, OScode, Lastseen, Lasttried) VALUES
         (20, 'esx-01', 'esx-01', 18, NULL, NULL, '2026-12-18 10:00:00', '2026-12-18 10:00:00'),
         (21, 'esx-02', 'esx-02', 18, NULL, NULL, '2026-12-18 10:00:00', '2026-12-18 10:00:00'),
         (22, 'vcenter-01', 'vcenter-01', 69, NULL, NULL, NOW(), NOW()),
         (23, 'VM-WEB', 'VM-WEB', -1, 'CORP', '10.0.20348', '2026-12-18 11:00:00', '2026-12-18 11:00:00');
        INSERT INTO tblAssetCustom (AssetID, Lastchanged) VALUES (20, '2026-12-17 09:00:00'), (21, '2026-12-17 09:00:00'), (22, NOW()), (23, '2026-12-16 08:00:00');
        INSERT INTO tblVmwareVcenters (VcenterID, AssetID) VALUES (1, 22);
        INSERT INTO tblVmwareProductInfo (VcenterID, Name, FullName, Vendor, Version, Build, ApiType, ApiVersion, LicenseProductName, LicenseProductVersion, LocaleBuild, LocaleVersion, OsType, ProductLineId)
         VALUES (1, 'VMware VirtualCenter', 'VMware vCenter Server 8.0.2', 'VMware, Inc.', '8.0.2', '22385739', 'VirtualCenter', '8.0.2.0', 'VMware VirtualCenter Server', '8.0', '000', 'INTL', 'linux-x64', 'vpx');
        INSERT INTO tblVmwareDatacenters (DatacenterID, VcenterID, Name) VALUES (1, 1, 'DC-Ghent');
        INSERT INTO tblVmwareEsxiClusters (Id, DatacenterID, Name, TotalCpu, TotalMemory, NumCpuCores, NumCpuThreads, NumHosts, NumEffectiveHosts, DrsEnabled, HaEnabled, OverallStatus)
         VALUES (1, 1, 'Cluster-A', 48000, 268435456, 32, 64, 2, 2, 1, 0, 'green');
        INSERT INTO tblVmwareDatastoreClusters (DatastoreClusterID, DatacenterID, Name, Capacity, FreeSpace) VALUES (1, 1, 'DSC-1', 2147483648, 1073741824);
        INSERT INTO tblVmwareInfo (VmwareID, AssetID, Version, BiosVersion, BiosDate, DatacenterID, EsxiClusterID, MemorySize, DomainName, NumCpuCores, PowerState, ConnectionState) VALUES
         (1, 20, 'VMware ESXi 8.0.2', 'U30', '2024-03-01', 1, 1, 134217728, 'corp.example', 16, 'poweredOn', 'connected'),
         (2, 21, 'VMware ESXi 8.0.2', 'U30', '2024-03-01', 1, 1, 134217728, 'corp.example', 16, 'poweredOff', 'disconnected');
        INSERT INTO tblVmwareGuest (GuestID, AssetID, HostID, GuestFullName, IsRunning, ToolsRunningStatus, ToolsVersionStatus, MemorySizeMb, NumCpu) VALUES
         (1, 23, 1, 'Microsoft Windows Server 2022 (64-bit)', 'poweredOn', 'guestToolsRunning', 'guestToolsCurrent', 8192, 4),
         (2, NULL, 1, 'Other Linux', 'poweredOff', NULL, NULL, 1024, 1);
        INSERT INTO tblVmwareGuestNetwork (GuestId, Name, Mac, IpAddress, SubnetMask, IsConnected, Ipv4DhcpEnabled) VALUES (1, 'Network adapter 1', '00:50:56:aa:bb:01', '10.0.0.23', '255.255.255.0', 1, 0), (1, 'Network adapter 2', '00:50:56:aa:bb:02', NULL, NULL, 0, NULL);
        INSERT INTO tblVmwareGuestSnapShots (GuestId, Name, CreateTime) VALUES (1, 'before-patch', '2026-12-01 20:00:00');
        INSERT INTO tblVmwareNetwork (HostID, NetworkType, Name, IpAddress, Subnet, Mac, Speed, Mtu) VALUES
         (1, 1, 'vmnic0', NULL, NULL, '00:25:90:00:00:01', 10000, 1500), (1, 2, 'vmk0', '10.0.0.20', '255.255.255.0', '00:50:56:00:00:20', NULL, 1500);
        INSERT INTO tblVmwareDatastores (HostID, DatacenterID, DatastoreClusterID, InternalKey, Name, Url, Type, TotalSpace, FreeSpace, Uncommitted, `Accessible`, MultipleHostAccess, MaintenanceMode, MaxFileSize) VALUES
         (1, 1, 1, 'datastore-11', 'SAN-LUN1', 'ds:///vmfs/volumes/1/', 'VMFS', 1073741824, 536870912, 0, 1, 1, 'normal', 68719476736),
         (2, 1, 1, 'datastore-11', 'SAN-LUN1', 'ds:///vmfs/volumes/1/', 'VMFS', 1073741824, 536870912, 0, 1, 1, 'normal', 68719476736),
         (1, 1, NULL, 'datastore-12', 'local-esx01', 'ds:///vmfs/volumes/2/', 'VMFS', 209715200, 104857600, NULL, 1, 0, 'normal', NULL);
        INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, Lastseen, Lasttried) VALUES
         (30, 'INFUSION-PUMP-7', 'INFUSION-PUMP-7', 248, NOW(), NOW()), (31, 'i-0abc', 'i-0abc', 231, NOW(), NOW()), (32, 'vpc-01', 'vpc-01', 76, NOW(), NOW());
        INSERT INTO tblIomtScannedBy (Id, AssetId, SensorId, SensorName, LastScan) VALUES (1, 30, '6f1c2c1e-0000-4000-8000-000000000009', 'Sensor Ward 3', NOW());
        INSERT INTO tblIomtScannedByPassiveProtocol (IomtScannedById, Protocol) VALUES (1, 'HL7'), (1, 'DICOM');
        INSERT INTO tblIomtDevice (Id, AssetId) VALUES (1, 30);
        INSERT INTO tblIomtDeviceExtendedInformation (IomtDeviceId, `Key`, `Value`) VALUES (1, 'Manufacturer', 'B. Medical'), (1, 'Firmware', '4.2.1');
        INSERT INTO tblAWSContainer (AWSContainerId, AssetId, VpcId, State, IsDefault) VALUES (1, 32, 'vpc-0123', 'available', 1);
        INSERT INTO tblAWSAmi (AWSAmiId, ImageId) VALUES (1, 'ami-0fedcba');
        INSERT INTO tblAWSSubnet (AWSSubnetId, AWSContainerId, SubnetId, CidrBlock, AvailabilityZone, AvailableIpAddressCount, State, LastChanged) VALUES (1, 1, 'subnet-42', '172.31.0.0/20', 'eu-west-1a', 4091, 'available', '2026-12-01 10:00:00');
        INSERT INTO tblAWSInstance (AssetId, AWSContainerId, InstanceId, State, InstanceType, AWSAmiId, Platform, Architecture, CoreCount, ThreadsPerCore, Region, AvailabilityZone, AWSSubnetId, RootDeviceName, RootDeviceType)
         VALUES (31, 1, 'i-0abc', 'running', 't3.medium', 1, 'Linux', 'x86_64', 1, 2, 'eu-west-1', 'eu-west-1a', 1, '/dev/xvda', 'ebs');
        INSERT INTO tblAWSElasticGpu (AWSInstanceId, ElasticGpuId, Type, State) SELECT AWSInstanceId, 'egpu-1', 'eg1.medium', 'OK' FROM tblAWSInstance WHERE AssetId = 31;
        INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, OScode, Memory, NrProcessors, Lastseen) VALUES (40, 'azvm-app', 'azvm-app', 221, '10.0.20348', 8192, 2, NOW()), (41, 'rg-app', 'rg-app', 220, NULL, NULL, NULL, NOW());
        INSERT INTO tblAzureResourceGroup (Id, AssetId, Name, SubscriptionId, Region, Tags) VALUES (5, 41, 'rg-app', 'sub-9', 'westeurope', '{""env"":""test""}');
        INSERT INTO tblAzureVirtualMachine (Id, AssetId, AzureResourceGroupId, VmId, Size, Region, Tags) VALUES (5, 40, 5, 'vm-5', 'Standard_D2s', 'westeurope', '{""owner"":""ops""}');
        INSERT INTO tblAzureDisk (AzureResourceGroupId, AzureVirtualMachineId, Lun, Name, OsType, DiskSizeGb, TimeCreated, CreationMethod, StorageAccountType, Region, Tags) VALUES
         (5, 5, NULL, 'azvm-app_OsDisk', 'Windows', 127, '2026-11-01 10:00:00', 'FromImage', 'Premium_LRS', 'westeurope', NULL), (5, 5, 0, 'azvm-app_data', NULL, 256, '2026-11-02 10:00:00', 'Empty', 'StandardSSD_LRS', 'westeurope', '{""backup"":""daily""}');
        INSERT INTO tblAzureNetworkInterface (Id, AzureResourceGroupId, AzureVirtualMachineId, Name, Region, MacAddress, IsPrimaryNetworkInterface, AppliedDnsServers) VALUES (5, 5, 5, 'azvm-app-nic', 'westeurope', '00-0D-3A-00-00-05', 1, '168.63.129.16');
        INSERT INTO tblAzureIpConfiguration (AzureNetworkInterfaceId, Name, IsPrimary, PrivateIpAddress, PrivateIpAllocationMethod, PublicIpAddress) VALUES (5, 'ipconfig1', 1, '10.5.0.4', 'Dynamic', '20.1.2.3');
        INSERT INTO tblAzureVirtualMachineExtension (AzureVirtualMachineId, Name, Publisher, Type, Version, ProvisioningState) VALUES (5, 'AzureMonitorWindowsAgent', 'Microsoft.Azure.Monitor', 'AzureMonitorWindowsAgent', '1.22', 'Succeeded');
        INSERT INTO tblAzureNetwork (Id, Name, AzureResourceGroupId, Region) VALUES (5, 'vnet-app', 5, 'westeurope');
        INSERT INTO tblAzureSubnet (AzureNetworkId, Name, AddressPrefix, Region) VALUES (5, 'default', '10.5.0.0/24', 'westeurope');
        INSERT INTO tblAzureNetworkSecurityGroup (Id, AzureResourceGroupId, Name, Region) VALUES (5, 5, 'nsg-app', 'westeurope');
        INSERT INTO tblAzureSecurityRule (AzureNetworkSecurityGroupId, Name, Access, Direction, Priority, Protocol, SourceAddressPrefix, SourcePortRange, DestinationAddressPrefix, DestinationPortRange) VALUES (5, 'allow-rdp', 'Allow', 'Inbound', 100, 'TCP', '*', '*', '*', '3389');
        INSERT INTO tblAWSTag (AWSInstanceId, `Key`, `Value`) SELECT AWSInstanceId, 'Name', 'web-frontend' FROM tblAWSInstance WHERE AssetId = 31;
        INSERT INTO tblAWSVolume (AWSInstanceId, VolumeId, DeviceName, Size, VolumeType, State, Encrypted) SELECT AWSInstanceId, 'vol-01', '/dev/xvda', 8, 'gp3', 'in-use', 1 FROM tblAWSInstance WHERE AssetId = 31;
        INSERT INTO tblAWSNetworkInterface (AWSInstanceId, NetworkInterfaceId, MacAddress, PrivateIpAddress, PrivateDns, Status) SELECT AWSInstanceId, 'eni-01', '0a:00:00:00:00:01', '172.31.0.10', 'ip-172-31-0-10.eu-west-1.compute.internal', 'in-use' FROM tblAWSInstance WHERE AssetId = 31;
        INSERT INTO tblAWSSecurityGroup (AWSSecurityGroupId, AWSContainerId, GroupId, Name, Description, LastChanged) VALUES (1, 1, 'sg-01', 'web', 'web servers', '2026-12-01 10:00:00');
        INSERT INTO tblAWSInstanceSecurityGroup (AWSInstanceId, AWSSecurityGroupId) SELECT AWSInstanceId, 1 FROM tblAWSInstance WHERE AssetId = 31;
        INSERT INTO tblAWSSecurityGroupPermission (AWSSecurityGroupId, IpProtocol, FromPort, ToPort, LastChanged) VALUES (1, 'tcp', 443, 443, '2026-12-01 10:00:00');
INSERT INTO tblAWSSecurityGroupPermissionIpRange (AWSSecurityGroupPermissionId, CidrIp, Decription, LastChanged) SELECT AWSSecurityGroupPermissionId, '0.0.0.0/0', 'anyone', '2026-12-01 10:00:00' FROM tblAWSSecurityGroupPermission WHERE AWSSecurityGroupId = 1;
        INSERT INTO tblAWSSubnetIpv6CidrBlock (AWSSubnetId, Ipv6CidrBlock) VALUES (1, '2a05:d018::/64');
        INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, Assettype, IntuneDeviceId, AirwatchDeviceId, Lastseen) VALUES (50, 'PIXEL-7', 'PIXEL-7', 200, '7', NULL, NOW()), (51, 'IPHONE-JS', 'IPHONE-JS', 206, NULL, 'aw-9', NOW());
        INSERT INTO tblIntuneDevice (Id, AssetId, OsName, OsVersion, Imei, FreeStorageSpaceInBytes, TotalStorageSpaceInBytes, AndroidSecurityPatchLevel, EnrolledDateTime, LastSyncDateTime)
         VALUES (7, 50, 'Android', '14', '356938035643809', 16777216, 134217728, '2026-11-05', '2026-01-10 09:00:00', '2026-12-18 08:00:00');
        INSERT INTO tblIntuneDeviceActionResult (IntuneDeviceId, ActionName, ActionState, StartDateTime, LastUpdatedDateTime) VALUES (7, 'remoteLock', 'done', '2026-12-01 10:00:00', '2026-12-01 10:01:00'), (7, 'syncDevice', 'pending', '2026-12-18 07:00:00', '2026-12-18 07:00:00');
        INSERT INTO tblAirWatchDevice (AssetId, OsName, OsVersion, Imei, LastEnrolledOn) VALUES (51, 'iOS', '17.2', '352099001761481', '2026-02-01 12:00:00');
        INSERT IGNORE INTO TsysWaittime (CFGCode, CFGname, Waitdays, Mode) VALUES (90, 'SYSTEMDRIVERS', 7, 0), (91, 'PNPSIGNEDDRIVERS', 7, 0), (92, 'PRINTERDRIVERS', 7, 1);
        INSERT INTO tsysLastscan (AssetID, CFGcode, Lasttime, Scantime) VALUES (1, 90, '2026-12-18 09:00:00', 1.25);
        INSERT INTO tblSystemDriver (AssetId, Name, Caption, PathName, ServiceType, StartMode, State) VALUES (1, 'ACPI', 'Microsoft ACPI Driver', 'C:\\Windows\\system32\\drivers\\ACPI.sys', 'Kernel Driver', 'Boot', 'Running'), (1, 'Disk', 'Disk Driver', NULL, 'Kernel Driver', 'Boot', 'Running');
        INSERT INTO tblPnpSignedDriver (AssetId, DeviceName, DeviceClass, DriverProviderName, DriverVersion) VALUES (1, 'Intel(R) Ethernet Connection', 'NET', 'Intel', '12.19.2.45');
        INSERT INTO tblSccmAsset (AssetID, LastScanDate) VALUES (1, '2026-12-17 06:00:00');
INSERT INTO tblSccmServer (AssetId) VALUES (1);
INSERT INTO tblCertificate (AssetID, FriendlyName, Subject, Issuer, NotBefore, NotAfter, Thumbprint, HasPrivateKey, Archived) VALUES
         (1, 'WS-ONE machine', 'CN=WS-ONE.corp.example', 'CN=Corp Issuing CA', '2026-01-01 00:00:00', '2027-01-01 00:00:00', 'AB12CD34', 1, 0),
         (1, NULL, 'CN=Corp Root CA', 'CN=Corp Root CA', '2020-01-01 00:00:00', '2030-01-01 00:00:00', 'EF56', 0, 0);";

    public async Task<HttpClient> Admin()
    {
        var browser = Site.Browser();
        await ConsoleSite.PostLogin(browser, Site.Url("login.aspx"), "", "", "defaultuser");
        return browser;
    }

    public void Dispose() => Site.Dispose();
}

public class AssetSectionPagesTests(AssetSectionPagesFixture fx) : IClassFixture<AssetSectionPagesFixture>
{
    private static string Text(string html) => Regex.Replace(Regex.Replace(html, "<[^>]*>", " "), @"\s+", " ");

    private async Task<string> Section(string path)
    {
        using var admin = await fx.Admin();
        var response = await admin.GetAsync(fx.Site.Url(path));
        Assert.Equal(200, (int)response.StatusCode);
        return await response.Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task ScanSourceSectionsShowTheLastScanOfEachSourceTheSensorAndTheHostsGuests()
    {
        var indirect = Text(await Section("Asset/Summary/IndirectScans.aspx?AssetID=1"));
        Assert.Contains("Last Hyper-V scan: 2026-12-02 11:30:00", indirect);
        Assert.DoesNotContain("2026-12-01", indirect);
        Assert.Contains("Last SCCM scan: 2026-11-20 08:00:00", indirect);
        // asked by the asset's unique name in place of its id
        Assert.Contains("Last SCCM scan", Text(await Section("Asset/Summary/IndirectScans.aspx?uid=" + Uri.EscapeDataString("CORP\\WS-ONE"))));

        var sensor = await Section("Asset/Summary/It.aspx?AssetID=1");
        Assert.Contains("id=\"itScanInfoTemp\"", sensor);
        Assert.Contains("@sensorid=6f1c2c1e-0000-4000-8000-000000000001", sensor);
        Assert.DoesNotContain("itScanInfoTemp", await Section("Asset/Summary/It.aspx?AssetID=2"));

        var guests = Text(await Section("Asset/Summary/HyperVguests.aspx?AssetID=2"));
        Assert.Contains("WS-ONE-VM Running OK 4096 WS-ONE", guests);
        Assert.Contains("TEMPLATE-VM Off", guests);
        Assert.Equal("", (await Section("Asset/Summary/HyperVguests.aspx?AssetID=1")).Trim());
        Assert.Contains("Macintosh HD APFS 500 GB", Text(await Section("Asset/Summary/MacPartitions.aspx?AssetID=4")));
    }

    [Fact]
    public async Task RelationsListCurrentAssetAndUserRelationsAndOfferTheEndedOnes()
    {
        var html = await Section("Asset/Summary/ShowRelations.aspx?AssetID=1");
        var page = Text(html);
        Assert.Contains("Hosted on", page);                   // the reverse name: WS-ONE is the child
        Assert.Contains("HV-HOST", page);
        Assert.Contains("main user", page);
        Assert.Contains("user.aspx?username=asmith&amp;userdomain=CORP", html);
        Assert.DoesNotContain("OLD-NAS", page);               // ended: left out, but the switch to show it is there
        Assert.Contains("id=\"showEndedRelations\"", html);

        var host = Text(await Section("Asset/Summary/ShowRelations.aspx?AssetID=2"));
        Assert.Contains("Hosts", host);
        Assert.Contains("WS-ONE", host);
        Assert.Equal("", (await Section("Asset/Summary/ShowRelations.aspx?AssetID=4")).Trim());
    }

    [Fact]
    public async Task ScanIssuesCountSeveralExplainOneAndStayEmptyWithout()
    {
        var several = Text(await Section("Asset/ScanIssues.aspx?AssetID=1"));
        Assert.Contains("2 scan issues detected during last scan", several);
        Assert.Contains("Check all scan issues", several);

        var wmi = Text(await Section("Asset/ScanIssues.aspx?AssetID=2"));
        Assert.Contains("WMI repository is corrupt Repair WMI", wmi);

        // an unscanned workgroup computer with a credential failure: the causes, the account, the credentials and workgroup links
        var denied = await Section("Asset/ScanIssues.aspx?AssetID=5");
        Assert.Contains("Scanning Access denied - possible causes", Text(denied));
        Assert.Contains("CORP\\scanuser", Text(denied));
        Assert.Contains("Scanning/Credentials/", denied);
        Assert.Contains("Last tried: 2026-12-10 09:00:00", Text(denied));
        Assert.Contains("workgroup", Text(denied));

        Assert.Equal("", (await Section("Asset/ScanIssues.aspx?AssetID=4")).Trim());
    }

    [Fact]
    public async Task DashboardComplianceNamesTheDashboardReportsTheAssetIsIn()
    {
        var windows = await Section("Asset/Summary/AssetInDashboard.aspx?AssetID=1");
        Assert.Contains("Windows computers to check", windows);
        Assert.DoesNotContain("Printers to check", windows);
        Assert.Contains("Asset is compliant", await Section("Asset/Summary/AssetInDashboard.aspx?AssetID=4"));
    }

    [Fact]
    public async Task AzureSectionShowsTheVirtualMachineAndTheResourceGroup()
    {
        var vm = Text(await Section("Asset/Summary/Azure.aspx?AssetID=6&type=72&vmid=vm-1"));
        foreach (var expected in new[] { "Subscription ID: sub-1234", "Resource group: rg-prod", "Size: Standard_B2s", "Local SSD: 8GB", "Virtual network: vnet-prod",
                                         "Subnet: 10.1.0.0/24", "Tags: No Tags" })
            Assert.Contains(expected, vm);
        Assert.Contains("Tags: env: prod", Text(await Section("Asset/Summary/Azure.aspx?AssetID=7&type=73&vmid=")));
        // without the asset page's vmid the virtual machine is not looked up
        Assert.Equal("", (await Section("Asset/Summary/Azure.aspx?AssetID=6&type=72&vmid=")).Trim());
    }

    [Fact]
    public async Task ChromeOsSectionShowsTheDeviceAndItsUsersOnlyForChromeOsAssets()
    {
        var html = await Section("Asset/Summary/ChromeOsSummaryData.aspx?AssetID=8&type=84");
        var page = Text(html);
        foreach (var expected in new[] { "Last user:", "Alice Smith", "OS version: 120.0.6099", "Boot mode: Verified", "Last sync: 2026-12-01 08:00:00", "ACTIVE", "/Staff", "dev-42" })
            Assert.Contains(expected, page);
        Assert.Contains("user.aspx?username=asmith&amp;userdomain=CORP", html);
        Assert.Equal("", (await Section("Asset/Summary/ChromeOsSummaryData.aspx?AssetID=1&type=-1")).Trim());
    }

    [Fact]
    public async Task OtBusConfigurationsStartAtTheMainModuleAndMarkTheAskedModule()
    {
        // asked for the sensor two levels down: the tree from the main module's racks, the sensor and its parent marked
        var html = await Section("Asset/Ot/BusConfigs.aspx?moduleId=aaaaaaaa-0000-4000-8000-000000000003");
        var page = Text(html);
        Assert.Contains("Rack 0 Backplane", page);
        Assert.Contains("2 IO module IoModule ET200 6ES7 131", page);
        Assert.Contains("Channels: 16", page);
        Assert.Contains("Sub bus Profibus", page);
        Assert.Contains("1 Pressure sensor Sensor PS-1 P-100", page);
        Assert.DoesNotContain("Hidden", page);                  // index -1 is left out
        Assert.Matches("otSelectedModuleParent[^<]*<td[^>]*>2<", html);
        Assert.Matches("otSelectedModule\"[^<]*<td[^>]*>1<", html);
        Assert.Equal("", (await Section("Asset/Ot/BusConfigs.aspx?moduleId=")).Trim());
    }

    [Fact]
    public async Task FeatureToggledSectionsAreEmptyWhileTheirFeatureIsOff()
    {
        // OT module data and monitor specifications show only with SyncOtDataToClassic / ProductivityDisplays on (off here)
        Assert.Equal("", (await Section("Asset/Summary/Ot.aspx?AssetID=3&type=296")).Trim());
        Assert.Equal("", (await Section("Asset/Summary/ExtendedDisplay.aspx?AssetID=10&type=208")).Trim());
    }

    // WR-3b
    private static readonly string[] SummarySections =
    {
        "Asset/Summary/VmwareSummaryData.aspx", "Asset/Summary/Iomt.aspx", "Asset/Summary/Aws.aspx", "Asset/Summary/Intune.aspx",
        "Asset/Summary/VMwareWorkspaceOneUem.aspx", "Asset/Azure/SummarySections/AzureVirtualMachine.aspx", "Asset/Azure/SummarySections/AzureResourceGroup.aspx",
        "Asset/Intune/SummarySections/IntuneDeviceActionResults.aspx",
    };

    [Fact]
    public async Task EverySectionTheAssetPageLoadsIsEmptyForAPlainWindowsComputer()
    {
        foreach (var section in SummarySections)
        {
            var html = await Section(section + "?AssetID=1&type=-1&deviceid=&vmid=");
            Assert.True(Text(Regex.Replace(html, "<style>[^<]*</style>", "")).Trim() == "", section + ": " + html);
        }
    }

    [Fact]
    public async Task VmwareSummaryShowsAHostsGuestsAndSharedDatastoresAndAVCentersInventory()
    {
        var host = Text(await Section("Asset/Summary/VmwareSummaryData.aspx?AssetID=20&type=18"));
        Assert.Contains("VM-WEB 8192 MB Microsoft Windows Server 2022 (64-bit) Running Current 4 poweredOn", host);
        Assert.DoesNotContain("Other Linux", host);                               // a guest without an asset is not listed
        Assert.Contains("SAN-LUN1 ds:///vmfs/volumes/1/ DC-Ghent DSC-1 esx-02 1 TB", host);   // shared with the other host, not with itself
        Assert.Matches("Datacenter:( |&nbsp;)+DC-Ghent ESXi cluster:( |&nbsp;)+Cluster-A", host);
        Assert.Contains("vmnic0 00:25:90:00:00:01 10000 1500", host);

        var vcenter = Text(await Section("Asset/Summary/VmwareSummaryData.aspx?AssetID=22&type=69"));
        Assert.Contains("Cluster-A DC-Ghent 48000 MHz 256 GB 32 64", vcenter);
        Assert.Contains("esx-02 DC-Ghent Cluster-A 128 GB corp.example VMware ESXi 8.0.2 16 0", vcenter);
        Assert.Contains("SAN-LUN1 ds:///vmfs/volumes/1/ DC-Ghent DSC-1 esx-01 esx-02", vcenter);
        Assert.Contains("Build: 22385739", vcenter);

        var guest = Text(await Section("Asset/Summary/VmwareSummaryData.aspx?AssetID=23&type=-1"));
        Assert.Contains("Network adapter 1 00:50:56:aa:bb:01 10.0.0.23", guest);
        Assert.Contains("before-patch 2026-12-01 20:00:00", guest);
    }

    [Fact]
    public async Task CloudSummariesShowTheirDeviceOnlyWhereTheAssetIsOne()
    {
        var instance = Text(await Section("Asset/Summary/Aws.aspx?AssetID=31&type=231"));
        foreach (var expected in new[] { "Instance ID: i-0abc", "AMI image ID: ami-0fedcba", "Elastic GPU: egpu-1", "VPC ID: vpc-0123", "Subnet: subnet-42" })
            Assert.Contains(expected, instance.Replace("&nbsp;", ""));
        Assert.Contains("Default VPC: yes", Text(await Section("Asset/Summary/Aws.aspx?AssetID=32&type=76")).Replace("&nbsp;", ""));

        var intuneHtml = await Section("Asset/Summary/Intune.aspx?AssetID=50&type=200&deviceid=7");
        Assert.Contains("Web50FindAndroidOsName", intuneHtml);                   // 200 is Android, as the Intune exclusion posts it
        var intune = Text(intuneHtml);
        Assert.Contains("Free storage space: 16 GB", intune);
        Assert.Contains("Security patch level: 2026-11-05", intune);
        Assert.Contains("Enrollment date: 2026-02-01 12:00:00", Text(await Section("Asset/Summary/VMwareWorkspaceOneUem.aspx?AssetID=51&type=206&deviceid=aw-9")).Replace("&nbsp;", ""));
        // the IoMT section shows only with the MedicalProtocols feature on (off here)
        Assert.Equal("", (await Section("Asset/Summary/Iomt.aspx?AssetID=30&type=248")).Trim());
    }

    [Fact]
    public async Task CloudSectionsShowWhatTheMachineHasAndStopAtTheLicence()
    {
        var vm = Text(await Section("Asset/Azure/SummarySections/AzureVirtualMachine.aspx?AssetID=40"));
        foreach (var expected in new[] { "Azure Network Interfaces", "Azure Disks", "Azure Extensions", "because of your license type" })
            Assert.Contains(expected, vm);
        Assert.DoesNotContain("azvm-app_data", vm);                               // the disks themselves are licensed
        var group = Text(await Section("Asset/Azure/SummarySections/AzureResourceGroup.aspx?AssetID=41"));
        Assert.Contains("Azure Network Security Groups", group);
        Assert.DoesNotContain("allow-rdp", group);

        var awsRow = Text(await Section("Asset/Aws/SummarySections/ConfigDataTableRowView.aspx?assetid=31&subdet=AWSInstance"));
        Assert.Contains("Instance Type:&nbsp; t3.medium", awsRow);
        Assert.Contains("Image Id:&nbsp; ami-0fedcba", Text(await Section("Asset/Aws/SummarySections/ConfigDataTableRowView.aspx?assetid=31&subdet=AWSAmi")));
        var volumes = Text(await Section("Asset/Aws/SummarySections/ConfigDataTableView.aspx?assetid=31&subdet=AWSVolumes"));
        Assert.Contains("Volume Id Device Name Size", volumes);
        Assert.Contains("Enable this feature", volumes);
        var instanceSections = await Section("Asset/Aws/SummarySections/AwsEc2Instance.aspx?AssetId=31");
        Assert.Contains("ConfigDataTableView.aspx?assetid=31&amp;subdet=AWSInterfaces", instanceSections);
        Assert.Contains("security groupsToolbarRow\" style=\"display:none\"", instanceSections);   // no licence: the permissions stay hidden
        Assert.Contains("ConfigDataTableView.aspx?assetid=32&amp;subdet=AWSInstances", await Section("Asset/Aws/SummarySections/AwsEc2Vpc.aspx?AssetId=32"));
        Assert.Contains("Available IP Address Count CIDR Block", Text(await Section("Asset/Aws/SummarySections/Subnets.aspx?assetid=32")));
        Assert.Equal("", (await Section("Asset/Aws/SummarySections/Subnets.aspx?assetid=31")).Trim());   // an instance has no subnets of its own
        Assert.Contains("ID Name Last Changed", Text(await Section("Asset/Aws/SummarySections/SecurityGroups.aspx?assetid=31")));

        var actions = Text(await Section("Asset/Intune/SummarySections/IntuneDeviceActionResults.aspx?AssetID=50"));
        Assert.Contains("Device Action Results", actions);
        Assert.DoesNotContain("Remote lock", actions);
    }

    [Fact]
    public async Task DriverAndCertificateTabsListWhatTheScanFoundAndTheScanState()
    {
        var drivers = Text(await Section("Asset/Drivers.aspx?AssetID=1"));
        Assert.Contains("Last scan attempt:&nbsp;2026-12-18 09:00:00 took 1.25 seconds, waittime is 7 days.", drivers);
        Assert.Contains("Microsoft ACPI Driver ACPI", drivers);
        Assert.Contains("Intel(R) Ethernet Connection NET Intel 12.19.2.45", drivers);
        Assert.Contains("Scanning of this item is disabled", drivers);            // printer drivers: left out of the scan
        Assert.Contains("No information found", Text(await Section("Asset/Drivers.aspx?AssetID=20")));

        var certificates = Text(await Section("Asset/Config/Windows/LocalComputer.aspx?AssetID=1"));
        Assert.Contains("CN=WS-ONE.corp.example", certificates);
        Assert.Contains("2027-01-01 00:00:00", certificates);
        Assert.DoesNotContain("CN=WS-ONE", Text(await Section("Asset/Config/Windows/LocalComputer.aspx?AssetID=2")));
    }

    [Fact]
    public async Task SccmConfigurationOffersSitesOnlyForASiteServerAndStopsAtTheLicence()
    {
        var server = Text(await Section("Asset/SCCM/SccmConfig.aspx?AssetID=1&subdet=generalSccmInfo&cfgname=sccm"));
        Assert.Contains("General info Sites Software Network adapter info", server);
        Assert.Contains("Last scan attempt:&nbsp;2026-12-17 06:00:00", server);
        Assert.Contains("General SCCM info", server);
        Assert.Contains("because of your license type", server);            // the section itself is licensed
        Assert.Contains("General info Software Network adapter info", Text(await Section("Asset/SCCM/SccmConfig.aspx?AssetID=2&subdet=generalSccmInfo")));
    }
}
