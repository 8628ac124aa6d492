// Missing product code: the configuration and recognition services' code-first gRPC interfaces (protobuf-net.Grpc),
// written from 218's config clients and RecognitionApiConfiguration.
using Miletra.Config.Api.Client.Model;
using ProtoBuf.Grpc.Configuration;

namespace grpc.config.v1.Api
{
    [Service("grpc.config.v1.Api")]
    public interface IGrpcApiService
    {
        Task<SendInstallationInfoReply> SendInstallationInfo(SendInstallationInfoRequest request);
    }
}

namespace grpc.config.v1.Event
{
    [Service("grpc.config.v1.Event")]
    public interface IGrpcEventService
    {
        Task<PhoneHomeReply> PhoneHome(PhoneHomeRequest request);
    }
}

namespace grpc.config.v1.License
{
    [Service("grpc.config.v1.License")]
    public interface IGrpcLicenseService
    {
        Task<CheckLicenseReply> CheckLicense(CheckLicenseRequest request);
    }
}

namespace grpc.config.v1.Config
{
    [Service("grpc.config.v1.ConfigNoAuth")]
    public interface IGrpcConfigNoAuthService
    {
        Task<GetEndpointConfigReply> GetEndpointConfig(GetEndpointConfigRequest request);
        Task<GetFeatureFlagsReply> GetFeatureFlags(GetFeatureFlagsRequest request);
    }

    [Service("grpc.config.v1.Config")]
    public interface IGrpcConfigWithAuthService
    {
        Task<GetScanningConfigReply> GetScanningConfig(GetScanningConfigRequest request);
        Task<SetHubCertificateReply> SetHubCertificate(SetHubCertificateRequest request);
    }
}

namespace grpc.config.v1.Linking
{
    [Service("grpc.config.v1.LinkingNoAuth")]
    public interface IGrpcLinkingNoAuthService
    {
        Task<CheckCloudStatusReply> CheckCloudStatus(CheckCloudStatusRequest request);
        Task<CheckInternetAccessReply> CheckInternetAccess(CheckInternetAccessRequest request);
    }

    [Service("grpc.config.v1.Linking")]
    public interface IGrpcLinkingWithAuthService
    {
        Task<CreateInstallationReply> CreateInstallation(CreateInstallationRequest request);
        Task<CreateInstallationReply> CreateInstallationAndLink(CreateInstallationRequest request);
        Task<UnlinkInstallationReply> UnlinkInstallation(UnlinkInstallationRequest request);
    }
}

namespace grpc.config.v1.Auth
{
    [Service("grpc.config.v1.Auth")]
    public interface IGrpcAuthService
    {
        Task<GetVerificationResponseReply> GetVerificationResponse(GetVerificationResponseRequest request);
        Task<GetAccessTokenUsingDeviceCodeReply> GetAccessTokenUsingDeviceCode(GetAccessTokenUsingDeviceCodeRequest request);
        Task<GetM2MTokenReply> GetM2MToken(GetM2MTokenRequest request);
    }
}

namespace grpc.recognition.v1.Recognition
{
    [Service("grpc.recognition.v1.Recognition")]
    public interface IRecognitionApiService;
}
