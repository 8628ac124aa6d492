using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Miletra.Discovery.Common.Extensions;
using Miletra.IT.Sensor.Common.OSScanner;
using Miletra.IT.Sensor.Unix.Commands;
using Miletra.IT.Sensor.Unix.DataProviders;
using Miletra.IT.Sensor.Unix.DataProviders.Common;
using Miletra.IT.Sensor.Unix.DataProviders.Common.Interfaces;
using Miletra.IT.Sensor.Unix.Interfaces.Parsers;
using Miletra.IT.Sensor.Unix.Interfaces.Parsers.Common;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Interfaces.WebCalls;
using Miletra.IT.Sensor.Unix.Parsers;
using Miletra.IT.Sensor.Unix.Parsers.Common;
using Miletra.IT.Sensor.Unix.Validators;
using Miletra.IT.Sensor.Unix.WebCalls;
using Microsoft.Extensions.DependencyInjection;

namespace Miletra.IT.Sensor.Unix;

/// <summary>
/// Defines extension methods for registering SSH scanning components with the dependency injection container.
/// </summary>
public static class Configuration
{
    /// <summary>
    /// Registers Unix scanning services in the service collection.
    /// </summary>
    /// <param name="serviceCollection">The service collection to add SSH scanning components to.</param>
    /// <returns>The service collection with SSH scanning components registered.</returns>
    [ExcludeFromCodeCoverage]
    public static IServiceCollection AddUnixScanning(this IServiceCollection serviceCollection)
    {
        // Every service here is registered as transient, so each resolution builds a fresh
        // instance and none of them may rely on state shared with another consumer.
        serviceCollection
            .AddTransient<IHalCommandParsersCommon, HalCommandParsersCommon>()
            .AddTransient<IHardDiskParser, HardDiskParser>()
            .AddTransient<INetworkDetectionParser, NetworkDetectionParser>()
            .AddTransient<IProcessorParser, ProcessorParser>()
            .AddTransient<ISystemParser, SystemParser>()
            .AddTransient<ICommonCommandsValidator, CommonCommandsValidator>()
            .AddTransient<ISystemWebCalls, SystemWebCalls>()
            .AddTransient<IUnixDataProviderFactory, UnixDataProviderFactory>()
            .AddTransient<IBaseOSScanner<UnixScan>, UnixScanner>()
            .AddTransient<IFileDataCommon, FileDataCommon>()
            .AddTransient<IHardDiskDataCommon, HardDiskDataCommon>()
            .AddTransient<INetworkDetectionDataCommon, NetworkDetectionDataCommon>()
            .AddTransient<IDistributionDataCommon, DistributionDataCommon>()
            .AddTransient<ISoftwareDataCommon, SoftwareDataCommon>()
            .AddTransient<IBasicInfoDataCommon, BasicInfoDataCommon>();

        // Concrete command types are found by reflection over this assembly and registered under
        // their own type and under IUnixCommand (the command factory takes them all), so a new IUnixCommand
        // class is registered without editing this method; interfaces and abstract bases are
        // filtered out because the container cannot construct them.
        Assembly.GetExecutingAssembly().GetTypesAssignableFrom<IUnixCommand>().Where(t => !t.IsInterface && !t.IsAbstract)
            .ForEach(c => serviceCollection.AddTransient(c).AddTransient(typeof(IUnixCommand), c));
        // Data providers are discovered the same way, and each is registered under its own
        // concrete type and under IUnixDataProvider, which the provider factory takes.
        Assembly.GetExecutingAssembly()
            .GetTypesAssignableFrom<IUnixDataProvider>().Where(t => !t.IsInterface && !t.IsAbstract)
            .ForEach(dp => serviceCollection.AddTransient(dp).AddTransient(typeof(IUnixDataProvider), dp));
        // The command factory is registered after the reflected command types; if a command class
        // is added under a namespace outside this assembly it will not be found here.
        serviceCollection.AddTransient<IUnixCommandFactory, UnixCommandFactory>();

        return serviceCollection;
    }
}
