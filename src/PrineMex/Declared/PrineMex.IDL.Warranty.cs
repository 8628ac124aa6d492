// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.Warranty;

public partial class DellWarrantyDeviceData : PrineMex.Domain.Warranty.IWarrantyDeviceData
{
}

public partial interface IInvalidWarrantySerialRepository
{
    void AddAndSave(PrineMex.Domain.Warranty.InvalidWarrantySerial arg0, Miletra.EF.Toolkit.IDbContext context);
    void UpdateAndSave(PrineMex.Domain.Warranty.InvalidWarrantySerial invalidWarrantySerial, Miletra.EF.Toolkit.IDbContext context);
}

public partial interface IWarrantyApiKeyRepository
{
    void UpdateLastScan(string vendorType, System.DateTime databaseDateTime, bool arg2, Miletra.EF.Toolkit.IDbContext dbContext2);
    void UpdateRequests(string vendorType, int arg1, Miletra.EF.Toolkit.IDbContext context);
    void UpdateStatus(string vendorType, string arg1, Miletra.EF.Toolkit.IDbContext context);
}

public partial class TsysWarrantyApiKeyCachedRow
{
    public bool Fallback { get; set; }
    public string Key { get; set; }
    public dynamic KeyHash { get; set; }
    public System.DateTime? LastScan { get; set; }
    public int? Requests { get; set; }
    public int? ScanInterval { get; set; }
    public dynamic Schedule { get; set; }
    public string Secret { get; set; }
    public dynamic SecretHash { get; set; }
    public bool Triggered { get; set; }
    public string Type { get; set; }
}

