namespace LS.Enums
{
    /// <summary>What a scanning exclusion names: a computer (TsysDonotscan), a domain, an asset type, an IP address, an Intune device.</summary>
    public enum ExclusionType { COMPUTER = 1, DOMAIN = 2, ASSET_TYPE = 3, IP = 4, INTUNE = 5 }
}
