using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>Kind of a stored scanning credential (tsysCredentials.Credtype). The first values are the scanning service's
    /// (ScanConfiguration: 1 Windows, 2 SNMP, 3 SSH, 4 VMware, 5 SNMPv3; it reads 6 as an SSH key credential); the kinds it does
    /// not number follow, but 18: the Microsoft cloud service credential, the one kind with a certificate thumbprint, which the service
    /// encrypts as <c>Credtype = 18</c>.</summary>
    public enum CredentialType
    {
        Windows = 1, [Description("SNMP")] Snmp = 2, [Description("SSH")] Ssh = 3, VMware = 4, [Description("SNMP(v3)")] SnmpV3 = 5,
        Mac = 7, Citrix = 8, [Description("IBM i")] IbmI = 9, [Description("AWS")] Aws = 10, Azure = 11, [Description("Microsoft 365")] Office365 = 12,
        Intune = 13, [Description("Chrome OS")] ChromeOs = 14, [Description("VMware Workspace One UEM (AirWatch)")] AirWatch = 15, [Description("SCCM")] Sccm = 16,
        ActiveDirectoryModule = 17, Office365V2 = 19, [Description("Microsoft Cloud Service")] MicrosoftCloudConnection = 18,
        MicrosoftCloudService = MicrosoftCloudConnection, GoogleWorkspace = 20, [Description("LAPS")] Laps = 21, ManagedUserAccount = 22,
    }
}
