// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.DL.Repositories.ActiveDirectory;

public partial class AdProperty
{
    public int AdObjectId { get; set; }
    public System.DateTime LastChanged { get; set; }
    public int TypeId { get; set; }
    public string Value { get; set; }
}

public partial class AdPropertyManager
{
    public AdPropertyManager(PrineMex.DL.Repositories.ActiveDirectory.AdPropertyRepository arg0, PrineMex.DL.Toolkit.DbContextFactory arg1) { }
    public void AddAndSave(System.Collections.Generic.List<PrineMex.DL.Repositories.ActiveDirectory.AdProperty> newAdProperties, PrineMex.DL.DatabaseContext dbContext) => throw new NotImplementedException();
    public System.Collections.Generic.List<PrineMex.DL.Repositories.ActiveDirectory.AdProperty> GetAllByAdObjectId(int objectId, PrineMex.DL.DatabaseContext dbContext) => throw new NotImplementedException();
    public System.Collections.Generic.List<PrineMex.DL.Repositories.ActiveDirectory.AdProperty> GetProperties(System.DirectoryServices.PropertyCollection properties) => throw new NotImplementedException();
    public void RemoveAndSave(object propertiesNoLongerExist, PrineMex.DL.DatabaseContext dbContext) => throw new NotImplementedException();
    public void UpdateAndSave(object existingAdProperty, PrineMex.DL.DatabaseContext dbContext) => throw new NotImplementedException();
}

public partial class AdPropertyRepository
{
    public AdPropertyRepository(PrineMex.DL.Toolkit.DbContextFactory arg0) { }
}

public partial class BitLockerRecoveryKeyRepository
{
    public BitLockerRecoveryKeyRepository(PrineMex.DL.Toolkit.DbContextFactory arg0) { }
    public void AddAndSave(System.Collections.Generic.List<PrineMex.Domain.ActiveDirectory.BitLockerRecoveryKey> bitLockerRecoveryKeys, PrineMex.DL.DatabaseContext dbContext) => throw new NotImplementedException();
    public void RemoveByAdObjectId(int objectId, PrineMex.DL.DatabaseContext dbContext) => throw new NotImplementedException();
}
