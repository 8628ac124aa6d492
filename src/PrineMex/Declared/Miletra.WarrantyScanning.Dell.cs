// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.WarrantyScanning.Dell;

public partial class DellWarrantyApiClient : Miletra.WarrantyScanning.Dell.IDellWarrantyApiClient
{
}

public partial class DellWarrantyManager : Miletra.WarrantyScanning.Dell.IDellWarrantyManager
{
    public Miletra.WarrantyScanning.WarrantyApiResult GetWarrantyDell(System.Collections.Generic.List<PrineMex.IDL.Warranty.DellWarrantyDeviceData> chunk, string key, string secret, System.Delegate log) => throw new NotImplementedException();
    public Miletra.WarrantyScanning.WarrantyApiResult ValidateCredentials(string key, string secret, System.Delegate log) => throw new NotImplementedException();
}

public partial interface IDellWarrantyApiClient
{
}

public partial interface IDellWarrantyManager
{
    Miletra.WarrantyScanning.WarrantyApiResult GetWarrantyDell(System.Collections.Generic.List<PrineMex.IDL.Warranty.DellWarrantyDeviceData> chunk, string key, string secret, System.Delegate log);
    Miletra.WarrantyScanning.WarrantyApiResult GetWarrantyDellWithMiletraCredentials(System.Collections.Generic.List<PrineMex.IDL.Warranty.DellWarrantyDeviceData> chunk, System.Delegate log);
    Miletra.WarrantyScanning.WarrantyApiResult ValidateCredentials(string key, string secret, System.Delegate log);
    Miletra.WarrantyScanning.WarrantyApiResult ValidateMiletraCredentials(System.Delegate log);
}
