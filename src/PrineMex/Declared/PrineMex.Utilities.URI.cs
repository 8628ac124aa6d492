// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.URI;

public static partial class LenovoProductIdParser
{
    public static string Parse(string arg0) => throw new NotImplementedException();
}

public static partial class LenovoWarrantyField
{
    public static dynamic CatalogDescription { get; set; }
    public static dynamic Comments { get; set; }
    public static dynamic Country { get; set; }
    public static dynamic CountryCode { get; set; }
    public static dynamic EndDate { get; set; }
    public static dynamic PurchaseCountry { get; set; }
    public static dynamic StartDate { get; set; }
    public static dynamic SystemMessageText { get; set; }
}

public enum WarrantyManufacturer { Hp, HpMonitor, Lenovo, Ibm, Fujitsu, Toshiba, Hpsystemboard, Unknown }
