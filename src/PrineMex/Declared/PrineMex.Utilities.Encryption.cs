// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.Encryption;

public partial class AwsScanningRegionCache : PrineMex.Domain.Helper.ScanningTargetCache<System.Data.DataRow>
{
    public AwsScanningRegionCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.Scanning.IAwsScanningRegionRepository arg1, PrineMex.Config.ScanConfiguration arg2) : base("tsysAwsScanningRegions", r => r, arg2) { }
}

public partial class AzureScanningTargetCache : PrineMex.Domain.Helper.ScanningTargetCache<PrineMex.Domain.Helper.AzureScanningTarget>
{
    public AzureScanningTargetCache(Miletra.EF.Toolkit.IDbContextFactory dbContextFactory, PrineMex.IDL.Scanning.IAzureScanningTargetRepository arg1, PrineMex.Config.ScanConfiguration arg2) : base("tsysAzureScanningTargets", r => new PrineMex.Domain.Helper.AzureScanningTarget(), arg2) { }
}

public partial class CloudEncryptionCache
{
}

public partial class CloudEncryptionManager : PrineMex.Utilities.Encryption.ICloudEncryptionManager
{
}

public partial class CredentialEncryptionManager : PrineMex.Utilities.Encryption.ICredentialEncryptionManager
{
    public CredentialEncryptionManager(bool useFileEncryption, int encryptionVersion) { }
    public PrineMex.Domain.Helper.PasswordEncoder CredentialEncryption { get; set; }
    public System.Nullable<int> CredentialEncryptionHash { get; set; }
    public PrineMex.Domain.Helper.PasswordEncoder StaticKeyEncryption { get; set; }
}

public partial class DataEncryption : PrineMex.Utilities.Encryption.IDataEncryption
{
}

public partial interface ICloudEncryptionManager
{
}

public partial interface ICredentialEncryptionManager
{
    PrineMex.Domain.Helper.PasswordEncoder CredentialEncryption { get; set; }
    System.Nullable<int> CredentialEncryptionHash { get; set; }
    PrineMex.Domain.Helper.PasswordEncoder StaticKeyEncryption { get; set; }
}

public partial interface IDataEncryption
{
}

public partial interface ILicenseInformationSource
{
    PrineMex.Utilities.License.LicenseInformation GetLicenseInformation(object digitalLicense, bool bypassCache);
}

public partial class MetricsCloudCommunicator : Miletra.PassiveScanning.Domain.Parsers.IMetricsCloudCommunicator
{
}

public partial class XTeaEncryption : PrineMex.Domain.Helper.PasswordEncoder
{
}
