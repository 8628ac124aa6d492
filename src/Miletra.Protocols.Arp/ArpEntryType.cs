// Missing own type of 111: the dwType of a Windows MIB_IPNETROW (ipNetToMediaType), read by WindowsArpScanner.
internal enum ArpEntryType
{
    Other = 1,
    Invalid = 2,
    Dynamic = 3,
    Static = 4,
}
