/*
 * Creates one client for each config API area, each method returning a different interface;
 * configuration and linking each have separate auth and no-auth methods.
 */
namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;

public interface IConfigApiClientFactory
{
    IConfigApiClientApi CreateApiClient();
    IConfigApiClientAuth CreateAuthClient();
    IConfigApiClientConfigWithAuth CreateConfigurationClientWithAuth();
    IConfigApiClientConfigNoAuth CreateConfigurationClientNoAuth();
    IConfigApiClientEvent CreateEventClient();
    IConfigApiClientLicense CreateLicenseClient();
    IConfigApiClientLinkingWithAuth CreateLinkingClientWithAuth();
    IConfigApiClientLinkingNoAuth CreateLinkingClientNoAuth();
}
