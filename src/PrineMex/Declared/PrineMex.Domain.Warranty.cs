// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Warranty;

public partial class HpWarrantyDeviceData : PrineMex.Domain.Warranty.IWarrantyDeviceData
{
}

public partial class InvalidWarrantySerial
{
    public string Message { get; set; }
}

public partial interface IWarrantyDeviceData
{
    int AssetId { get; set; }
    string Serialnumber { get; set; }
}
