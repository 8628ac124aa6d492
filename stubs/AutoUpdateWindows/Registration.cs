// Registers the Windows stand-ins of this folder in 134's Configuration, in the else branch of its Windows check.
using Microsoft.Extensions.DependencyInjection;
using Miletra.OnPremise.AutoUpdate.BL;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.Shared.ServiceControl;

namespace Miletra.Stubs.AutoUpdateWindows;

public static class Registration
{
    public static IServiceCollection AddWindowsStandIns(this IServiceCollection services)
    {
        services.AddSingleton<MiletraInstallationInformationProvider>();
        services.AddSingleton<IMiletraInstallationInformationProvider, InstallationInformationProvider>();
        services.AddTransient<IServiceControllerProvider>(_ => new ProcessServiceControllerProvider(ProcessServiceControllerProvider.Services));
        services.AddTransient<IIisServiceControllerProvider>(_ => new ProcessServiceControllerProvider(ProcessServiceControllerProvider.Sites));
        services.AddSingleton<IRegistryMethods, FileRegistryMethods>();
        services.AddSingleton<IFileLockHandler, ProcFileLockHandler>();
        services.AddSingleton<IVolumeIdentityResolver, MountVolumeIdentityResolver>();
        return services;
    }
}
