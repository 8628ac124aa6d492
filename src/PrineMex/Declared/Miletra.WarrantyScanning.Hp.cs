// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.WarrantyScanning.Hp;

public partial class HpWarrantyApiClient : Miletra.WarrantyScanning.Hp.IHpWarrantyApiClient
{
}

public partial class HpWarrantyManager : Miletra.WarrantyScanning.Hp.IHpWarrantyManager
{
    public global::Miletra.WarrantyScanning.WarrantyApiResult GetWarrantyHp(System.Collections.Generic.List<PrineMex.Domain.Warranty.HpWarrantyDeviceData> chunk, string key, string secret, System.Delegate log) => throw new NotImplementedException();
    public global::Miletra.WarrantyScanning.WarrantyApiResult ValidateCredentials(string key, string secret, System.Delegate log) => throw new NotImplementedException();
}

public partial interface IHpWarrantyApiClient
{
}

public partial interface IHpWarrantyManager
{
    global::Miletra.WarrantyScanning.WarrantyApiResult GetWarrantyHp(global::System.Collections.Generic.List<global::PrineMex.Domain.Warranty.HpWarrantyDeviceData> @chunk, string @key, string @secret, global::System.Delegate @log);
    global::Miletra.WarrantyScanning.WarrantyApiResult ValidateCredentials(string @key, string @secret, global::System.Delegate @log);
}
