// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.MacAddress;

public partial class AssetMacAddressManager : PrineMex.IBL.IAssetMacAddressManager
{
}

public static partial class Relation
{
    public enum RelationDirection { Normal, Inverse, Bidirectional }
}

public partial class TsysOidLookupCachedRow
{
    public global::PrineMex.Utilities.BaseClasses.AssetTypes ItemType { get; set; }
}

public partial class WindowsPrimaryMacAddressSelector
{
}
