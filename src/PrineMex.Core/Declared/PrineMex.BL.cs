// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL;

public interface IScanConfig
{
    PrineMex.Utilities.License.ILicenseCache LicenseCache { get; }
    PrineMex.Domain.Helper.TsysConfigCache TsysConfig { get; }
    bool ShowQueueStatus { get; }
    bool AllowLsPushConfigDownload { get; }
    System.IO.MemoryStream GetMemConfigZippedStream();
}

