// Missing product code (Miletra.Config.Api.Client): the configuration service's REST client, written from its callers in
// 218 (ConfigApiClient* REST fallbacks) and 223 (PhoneHomeService). Each call posts its request as JSON to
// {apiUrl}/{operation path} (bearer token when one is given) and reads the reply; a failed HTTP call is a failed Result.
using System.Net.Http.Headers;
using System.Net.Http.Json;
using Miletra.Config.Api.Client.Model;

namespace Miletra.Config.Api.Client;

public interface IConfigApiClient
{
    Task<Result<SendInstallationInfoReply>> SendInstallationInfo(SendInstallationInfoRequest request, string token, string apiUrl, CancellationToken cancellationToken = default);
    Task<Result<PhoneHomeReply>> PhoneHome(PhoneHomeRequest request, string apiUrl, CancellationToken cancellationToken = default);
    Task<Result<CheckLicenseReply>> CheckLicense(CheckLicenseRequest request, string token, string apiUrl, CancellationToken cancellationToken = default);
    Task<Result<GetEndpointConfigReply>> GetEndpointConfig(GetEndpointConfigRequest request, string token, string apiUrl, CancellationToken cancellationToken = default);
    Task<Result<GetFeatureFlagsReply>> GetFeatureFlags(GetFeatureFlagsRequest request, string token, string apiUrl, CancellationToken cancellationToken = default);
    Task<Result<CheckCloudStatusReply>> CheckCloudStatus(CheckCloudStatusRequest request, string token, string apiUrl, CancellationToken cancellationToken = default);
    Task<Result<CheckInternetAccessReply>> CheckInternetAccess(CheckInternetAccessRequest request, string token, string apiUrl, CancellationToken cancellationToken = default);

    /// <summary>Any other operation: posts <paramref name="request"/> to {apiUrl}/{path}.</summary>
    Task<Result<TReply>> Post<TRequest, TReply>(string path, TRequest request, string token, string apiUrl, CancellationToken cancellationToken = default);
}

public class ConfigApiClient(HttpClient httpClient) : IConfigApiClient
{
    public Task<Result<SendInstallationInfoReply>> SendInstallationInfo(SendInstallationInfoRequest request, string token, string apiUrl, CancellationToken cancellationToken = default)
        => Post<SendInstallationInfoRequest, SendInstallationInfoReply>("api/installation/info", request, token, apiUrl, cancellationToken);

    public Task<Result<PhoneHomeReply>> PhoneHome(PhoneHomeRequest request, string apiUrl, CancellationToken cancellationToken = default)
        => Post<PhoneHomeRequest, PhoneHomeReply>("api/event/phonehome", request, null, apiUrl, cancellationToken);

    public Task<Result<CheckLicenseReply>> CheckLicense(CheckLicenseRequest request, string token, string apiUrl, CancellationToken cancellationToken = default)
        => Post<CheckLicenseRequest, CheckLicenseReply>("api/license/check", request, token, apiUrl, cancellationToken);

    public Task<Result<GetEndpointConfigReply>> GetEndpointConfig(GetEndpointConfigRequest request, string token, string apiUrl, CancellationToken cancellationToken = default)
        => Post<GetEndpointConfigRequest, GetEndpointConfigReply>("api/config/endpoint", request, token, apiUrl, cancellationToken);

    public Task<Result<GetFeatureFlagsReply>> GetFeatureFlags(GetFeatureFlagsRequest request, string token, string apiUrl, CancellationToken cancellationToken = default)
        => Post<GetFeatureFlagsRequest, GetFeatureFlagsReply>("api/config/feature-flags", request, token, apiUrl, cancellationToken);

    public Task<Result<CheckCloudStatusReply>> CheckCloudStatus(CheckCloudStatusRequest request, string token, string apiUrl, CancellationToken cancellationToken = default)
        => Post<CheckCloudStatusRequest, CheckCloudStatusReply>("api/linking/cloud-status", request, token, apiUrl, cancellationToken);

    public Task<Result<CheckInternetAccessReply>> CheckInternetAccess(CheckInternetAccessRequest request, string token, string apiUrl, CancellationToken cancellationToken = default)
        => Post<CheckInternetAccessRequest, CheckInternetAccessReply>("api/linking/internet-access", request, token, apiUrl, cancellationToken);

    public async Task<Result<TReply>> Post<TRequest, TReply>(string path, TRequest request, string token, string apiUrl, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(apiUrl))
            return Result.Fail("No configuration service address.");
        using var message = new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(apiUrl.TrimEnd('/') + "/"), path))
        {
            Content = JsonContent.Create(request)
        };
        if (!string.IsNullOrEmpty(token))
            message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        try
        {
            using var response = await httpClient.SendAsync(message, cancellationToken);
            if (!response.IsSuccessStatusCode)
                return Result.Fail($"{path}: HTTP {(int)response.StatusCode} {response.ReasonPhrase}");
            return Result.Ok(await response.Content.ReadFromJsonAsync<TReply>(cancellationToken));
        }
        catch (HttpRequestException e)
        {
            return Result.Fail(new ExceptionalError($"{path}: {e.Message}", e));
        }
    }
}
