// Missing product code (Miletra.Discovery.Hub.Application.Configuration.Model): what the hub keeps of each
// configuration-service reply, and the mappings the config clients call (written from 218's ConfigApiClient* classes).
using Miletra.Config.Api.Client.Model;

namespace Miletra.Discovery.Hub.Application.Configuration.Model;

public record InstallationInfoResult(bool IsSuccess)
{
    public static implicit operator InstallationInfoResult(SendInstallationInfoReply reply) => new(reply.ResultInfo.IsSuccess);
}

public record PhoneHomeResult(string BuildNumber, long NumBuildDate);

public record CheckLicenseResult(string LicenseType, string Status, DateTime LicenseEndDate);

public class GetEndpointConfigResult
{
    public bool IsSuccess { get; set; }
    public string ApiResponse { get; set; }
}

public class GetFeatureFlagsResult
{
    public bool IsSuccess { get; set; }
    public string ApiResponse { get; set; }
}

public record CheckCloudStatusResult(bool IsAvailable);

public record CheckInternetAccessResult(bool HasAccess);

public record VerificationResponseResult(string DeviceCode, string UserCode, string VerificationUri, int ExpiresIn, int Interval);

public record AccessTokenUsingDeviceCodeResult(string AccessToken, int ExpiresIn);

public record M2MTokenResult(string Token, int ExpiresIn);

public record GetScanningConfigResult(string ScanningConfig);

public record SetHubCertificateResult(bool IsSuccess);

public record CreateInstallationResult(Guid InstallationId, string InstallKey);

public record UnlinkInstallationResult(bool IsSuccess);

public static class ReplyMappings
{
    public static CheckLicenseResult ToModel(this CheckLicenseReply reply) => new(reply.LicenseType, reply.Status, reply.LicenseEndDate);

    public static CheckCloudStatusResult ToCheckCloudStatusDomain(this CheckCloudStatusReply reply) => new(reply.IsAvailable);

    public static CheckInternetAccessResult ToCheckInternetAccessDomain(this CheckInternetAccessReply reply) => new(reply.HasAccess);
}
