// Missing own types of 066's NetInfoQuery (Windows netapi32 SERVER_INFO_101): the platform id and the server type bits.
internal enum PlatformKind
{
    Dos = 300,
    Os2 = 400,
    NT = 500,
    Osf = 600,
    Vms = 700,
}

[Flags]
internal enum ServerKind : uint
{
    Workstation = 0x1,
    Server = 0x2,
    SqlServer = 0x4,
    DomainController = 0x8,
    BackupDomainController = 0x10,
    NT = 0x1000,
    ServerNT = 0x8000,
}
