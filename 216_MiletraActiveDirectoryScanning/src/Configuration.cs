/*
 * Registers the Active Directory scanning services in a service collection, from LDAP connection
 * creation through domain, computer and user scanning to protobuf mapping. Every registration is
 * transient, so each resolution builds a new instance. The collection is returned so calls can be
 * chained.
 */
using Miletra.ActiveDirectoryScanning.Interfaces;
using Miletra.ActiveDirectoryScanning.ProtobufMapping;
using Miletra.IT.Model.Scan;
using Microsoft.Extensions.DependencyInjection;
using System.Diagnostics.CodeAnalysis;

namespace Miletra.ActiveDirectoryScanning;

[ExcludeFromCodeCoverage]
public static class Configuration
{
    public static IServiceCollection AddActiveDirectoryScanning(this IServiceCollection serviceCollection)
    {
        serviceCollection.AddTransient<ILdapConnectionFactory, LdapConnectionFactory>();
        serviceCollection.AddTransient<IActiveDirectoryCommunication, ActiveDirectoryCommunication>();
        serviceCollection.AddTransient<IActiveDirectoryDomainScanning, ActiveDirectoryDomainScanning>();
        serviceCollection.AddTransient<IActiveDirectoryComputerScanning, ActiveDirectoryComputerScanning>();
        serviceCollection.AddTransient<IActiveDirectoryUserScanning, ActiveDirectoryUserScanning>();
        serviceCollection.AddTransient<IActiveDirectoryCommon, ActiveDirectoryCommon>();
        // ActiveDirectoryScanner is exposed through the general IApiScanner interface rather than
        // an Active Directory specific one.
        serviceCollection.AddTransient<IApiScanner, ActiveDirectoryScanner>();
        serviceCollection.AddTransient<IActiveDirectoryProtobufMapper, ActiveDirectoryProtobufMapper>();

        return serviceCollection;
    }
}
