// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Filters;

public partial class ConverterChain<T>
{
    public ConverterChain(PrineMex.Utilities.MacAddresses.MacAddressConverter arg0, PrineMex.Utilities.Filters.FilteredChain<string> arg1) { }
}

public partial class DummyFilter<T>
{
    public DummyFilter(bool arg0) { }
}

public partial class FilteredChain<T>
{
    public FilteredChain(global::PrineMex.LECServiceAgent.BL.IMacAddressBlackListFilter arg0, object arg1) { }
    public FilteredChain(PrineMex.Utilities.Filters.InvertedFilter<T> arg0, object arg1) { }
}

public partial class InvertedFilter<T>
{
    public InvertedFilter(PrineMex.Utilities.Filters.DummyFilter<string> arg0) { }
}

/// <summary>An asset's MAC addresses in order, the first being its primary one.</summary>
public partial class MacAddressCollection : System.Collections.Generic.LinkedList<string>
{
    private readonly PrineMex.Utilities.Filters.ConverterChain<string> macAddressChain;

    public MacAddressCollection(PrineMex.Utilities.Filters.ConverterChain<string> macAddressChain) { this.macAddressChain = macAddressChain; }

    public void Add(string macAddress) => AddLast(macAddress);
}

public static partial class MacAddressHelper
{
    // 00:00:00:00:00:00 in any notation
    public static bool IsZeroMac(string address) => !string.IsNullOrEmpty(address) && address.Where(System.Uri.IsHexDigit).All(c => c == '0');
}

public partial class OrderedSetChain<T>
{
}
