namespace LS.Enums
{
    /// <summary>Kind of a stored scanning credential (tsysCredentials.CredType).</summary>
    public enum CredentialType
    {
        Windows = 0, Snmp = 1, Ssh = 2, VMware = 3, SnmpV3 = 5, Mac = 6, Citrix = 7, IbmI = 8, Aws = 9, Azure = 10, Office365 = 11,
        Intune = 12, ChromeOs = 13, AirWatch = 14, Sccm = 15, ActiveDirectoryModule = 16, Office365V2 = 17, MicrosoftCloudConnection = 18,
        MicrosoftCloudService = MicrosoftCloudConnection, GoogleWorkspace = 19, Laps = 20, ManagedUserAccount = 21,
    }
}
