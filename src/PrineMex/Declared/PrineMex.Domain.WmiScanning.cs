// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.WmiScanning;

public partial interface IIpAddress
{
}

public partial interface ITsysDoNotScanCachedRow
{
    string Id { get; set; }
    dynamic WildCard { get; set; }
    PrineMex.Domain.WmiScanning.WildCardTypes WildCardTypeAsEnum { get; set; }
}

public partial interface ITsysIPExcludeCachedRow
{
    string Id { get; set; }
    PrineMex.Domain.WmiScanning.IIpAddress IPFROM { get; set; }
    PrineMex.Domain.WmiScanning.IIpAddress IPUNTIL { get; set; }
}

public enum WildCardTypes { WildCardStart, WildCardEnd, WildCardEndAndStart }
