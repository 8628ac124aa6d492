namespace LS.Enums
{
    /// <summary>Asset types, as stored in tblAssets.Assettype and tsysAssetTypes.AssetType. Names that other versions
    /// of the pages spell differently are aliases of one value.</summary>
    public enum AssetType
    {
        Windows = -1, PC = Windows, Workstation = Windows,
        Unknown = 0, Undefined = Unknown,
        // the mobile types as the scanning methods page's Intune exclusion posts them (tsysAssetTypes numbers: Android 200, CellPhone 201,
        // IOS 68, iPad 204, iPhone 206, WindowsPhone 91) and the service's cleanup keeps them with Windows and Mac (-1, 0, 13, 68, 91, 200)
        Printer = 16, Switch = 2, Router = 3, Server = 4, Monitor = 208, IpPhone = 9, IpPhone2 = 10, Phone = 12, CellPhone = 201,
        // Linux 11: the service's AD cleanup takes computers as -1, 11, 13; the Intune exclusion dialog posts Linux as 11
        Linux = 11, LinuxOS = Linux, DesktopLinux = Linux, Unix = 112, UnknownLinux = 113,
        Mac = 13, AppleMac = Mac, MacOS = Mac,
        VMwareGuest = 40, Vmwarehost = 41, VMwareHost = Vmwarehost,
        Location = 66,
        OffLine = 70, Handheld = 150, HandheldSnmp = 151, Tablet = 73, TabletMemberOrServer = 74, TabletMemberWorkStation = 75,
        WindowsPhone = 91, Log = 77, Nmap_nmap = 78, LightweightDisplay = 79,
        CitrixHost = 52, CitrixPool = 71, CitrixGuest = 72, Iphone = 206, Ipad = 204, IosDevice = 68, AndroidDevice = 200,
        ChromeOsDevice = 84, ChromeOSDevice = ChromeOsDevice, ChromeOs = ChromeOsDevice, ChromeBook = ChromeOsDevice,
        AzureResourceGroup = 220, AzureVirtualMachine = 221, AzureVirtualMachineInfo = 222, AzureVmHostAgentVMInfo = 223,
        AwsEcVpc = 230, AwsVpc = AwsEcVpc, AwsEcInstance = 231, AwsEc2Instance = AwsEcInstance, AWSContainer = 232,
        MsGraphDevice = 240, MsGraphIos = 241, MsGraphAndroid = 242, MsGraphManagedDeviceMacOs = 243, MsGraphManagedDeviceLinux = 244,
        OTHardware = 296, OT = OTHardware, Ot = OTHardware,
    }
}
