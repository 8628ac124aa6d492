// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Unopinionated;

public static partial class WarrantyApiFailure
{
    public static bool ReachedTheManufacturer(Miletra.WarrantyScanning.ScrapingException ex) => throw new NotImplementedException();
}

public static partial class WarrantyCommon
{
    public static void SaveError(object scanningAsset, string message, PrineMex.Utilities.Data.IDB db, PrineMex.Utilities.IDateTimeService dateTimeService) => throw new NotImplementedException();
}

public static partial class WarrantyUtils
{
    public static void FixWarrantyEndDates(System.Collections.Generic.IEnumerable<Miletra.WarrantyScanning.Warranty> ws) => throw new NotImplementedException();
}
