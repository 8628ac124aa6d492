// Missing product code (Miletra.Config.Api.Client.Model): request and reply of each configuration-service operation
// (gRPC and REST carry the same shapes), written from 218's config clients and 223's phone home.
using ProtoBuf;

namespace Miletra.Config.Api.Client.Model;

/// <summary>Outcome every reply carries: success unless the service says otherwise, with its error messages.</summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class ReplyResult
{
    public bool IsSuccess { get; set; } = true;
    public List<string> ErrorMessages { get; set; } = [];
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SendInstallationInfoRequest
{
    public Guid InstallationId { get; set; }
    public string InstallationType { get; set; }
    public string MessageType { get; set; }
    public string Version { get; set; }
    public int SensorCount { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SendInstallationInfoReply
{
    public ReplyResult ResultInfo { get; set; } = new();
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class PhoneHomeRequest
{
    public string EventType { get; set; }
    public Guid InstallationId { get; set; }
    public string Version { get; set; }
    public string Error { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class PhoneHomeReply
{
    public ReplyResult ResultInfo { get; set; } = new();
    public string BuildNumber { get; set; }
    public long NumBuildDate { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class CheckLicenseRequest
{
    public Guid InstallationId { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class CheckLicenseReply
{
    public ReplyResult ResultInfo { get; set; } = new();
    public string LicenseType { get; set; }
    public string Status { get; set; }
    public DateTime LicenseEndDate { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class GetEndpointConfigRequest
{
    public Guid InstallationId { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class GetEndpointConfigReply
{
    public ReplyResult ResultInfo { get; set; } = new();
    public string ApiResponse { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class GetFeatureFlagsRequest
{
    public Guid InstallationId { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class GetFeatureFlagsReply
{
    public ReplyResult ResultInfo { get; set; } = new();
    public string ApiResponse { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class CheckCloudStatusRequest
{
    public string SiteUrl { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class CheckCloudStatusReply
{
    public ReplyResult ResultInfo { get; set; } = new();
    public bool IsAvailable { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class CheckInternetAccessRequest
{
    public string Url { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class CheckInternetAccessReply
{
    public ReplyResult ResultInfo { get; set; } = new();
    public bool HasAccess { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class GetVerificationResponseRequest
{
    public string ClientId { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class GetVerificationResponseReply
{
    public ReplyResult ResultInfo { get; set; } = new();
    public string DeviceCode { get; set; }
    public string UserCode { get; set; }
    public string VerificationUri { get; set; }
    public int ExpiresIn { get; set; }
    public int Interval { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class GetAccessTokenUsingDeviceCodeRequest
{
    public string DeviceCode { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class GetAccessTokenUsingDeviceCodeReply
{
    public ReplyResult ResultInfo { get; set; } = new();
    public string AccessToken { get; set; }
    public int ExpiresIn { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class GetM2MTokenRequest
{
    public Guid InstallationId { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class GetM2MTokenReply
{
    public ReplyResult ResultInfo { get; set; } = new();
    public string Token { get; set; }
    public int ExpiresIn { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class GetScanningConfigRequest
{
    public Guid InstallationId { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class GetScanningConfigReply
{
    public ReplyResult ResultInfo { get; set; } = new();
    public string ScanningConfig { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SetHubCertificateRequest
{
    public Guid InstallationId { get; set; }
    public byte[] Certificate { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class SetHubCertificateReply
{
    public ReplyResult ResultInfo { get; set; } = new();
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class CreateInstallationRequest
{
    public string Name { get; set; }
    public string InstallationType { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class CreateInstallationReply
{
    public ReplyResult ResultInfo { get; set; } = new();
    public Guid InstallationId { get; set; }
    public string InstallKey { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class UnlinkInstallationRequest
{
    public Guid InstallationId { get; set; }
}

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class UnlinkInstallationReply
{
    public ReplyResult ResultInfo { get; set; } = new();
}
