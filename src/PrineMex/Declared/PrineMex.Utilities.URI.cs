// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.URI;

public enum LenovoWarrantyField { CatalogDescription, Comments, Country, CountryCode, EndDate, PurchaseCountry, StartDate, SystemMessageText }

public enum WarrantyManufacturer { Hp, HpMonitor, Lenovo, Ibm, Fujitsu, Toshiba, Hpsystemboard, Unknown }
