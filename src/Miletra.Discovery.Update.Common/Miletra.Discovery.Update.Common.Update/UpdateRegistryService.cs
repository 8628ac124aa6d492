// The other half of 223's partial UpdateRegistryService (missing): a service's environment lives in the REG_MULTI_SZ
// value "Environment" of its key under the services hive; the component's PATH entry is added there when absent.
using Microsoft.Extensions.Logging;
using Microsoft.Win32;

namespace Miletra.Discovery.Update.Common.Update;

public partial class UpdateRegistryService
{
    private void SetEnvironmentVariablesInServicesRegistry(string serviceName, string componentDirectory, string servicesHivePath)
    {
        string keyName = servicesHivePath + "\\" + serviceName;
        using RegistryKey? serviceKey = _windowsRegistryWrapper.OpenSubKey(Registry.LocalMachine, keyName, true);
        if (serviceKey is null)
        {
            _logger.LogWarning("Unable to set environment variables - key {RegistryKey} not found", keyName);
            return;
        }

        var environment = new List<string>(serviceKey.GetValue("Environment") as string[] ?? []);
        if (AddRegistryPaths(environment, componentDirectory))
            _windowsRegistryWrapper.SetValue(serviceKey, "Environment", environment.ToArray(), RegistryValueKind.MultiString);
    }
}
