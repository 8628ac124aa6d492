/*
 * Writes the installed version and service environment variables into the Windows registry. The
 * product type from the build information picks which HKLM key is written: the Discovery key for
 * DiscoveryService, and the IT agent key for any other type. Each public method runs its registry
 * work through TryExecute, so exceptions are logged and never reach the caller. The caller
 * therefore cannot see whether a write succeeded. AddRegistryPaths and SetEnvironmentVariable
 * build "NAME=value" entries for a service's environment list and add only names that are not yet
 * present.
 */
using Miletra.Discovery.Common.BuildInformation;
using Miletra.Discovery.Common.Registry;
using Miletra.Discovery.Common.SystemInfo;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using NuGet.Versioning;
using System;
using System.Collections.Generic;
using System.Runtime.Versioning;

namespace Miletra.Discovery.Update.Common.Update
{
    [SupportedOSPlatform("Windows")]
    public partial class UpdateRegistryService : IUpdateRegistryService
    {
        private readonly IWindowsRegistryWrapper _windowsRegistryWrapper;
        private readonly IBuildInformationProvider _buildInformationProvider;
        private readonly IOperatingSystemHelper _operatingSystemHelper;
        private readonly ILogger<UpdateRegistryService> _logger;

        public UpdateRegistryService(IWindowsRegistryWrapper windowsRegistryWrapper, IBuildInformationProvider buildInformationProvider, IOperatingSystemHelper operatingSystemHelper, ILogger<UpdateRegistryService> logger)
        {
            _windowsRegistryWrapper = windowsRegistryWrapper;
            _buildInformationProvider = buildInformationProvider;
            _operatingSystemHelper = operatingSystemHelper;
            _logger = logger;
        }

        /// <summary>
        /// Writes the new version as a string into the Version value of the product key under HKLM.
        /// The key must already exist, because UpdateValueInRegistry never creates one.
        /// </summary>
        public void UpdateMiletraRegistryKey(SemanticVersion newVersion)
        {
            string keyName = _buildInformationProvider.GetProductType() == InstalledProductType.DiscoveryService ? ComponentConstants.DiscoveryMiletraRegistryKey : ComponentConstants.ItAgentMiletraRegistryKey;

            _logger.LogDebug("Updating registryKey: {RegistryKey}", @keyName);

            TryExecute(() => UpdateValueInRegistry(Registry.LocalMachine, keyName, ComponentConstants.RegistryVersionValue, newVersion.ToString(), RegistryValueKind.String));
        }

        /// <summary>
        /// Uses the same key choice as UpdateMiletraRegistryKey but writes the DisplayVersion value
        /// instead of Version.
        /// </summary>
        public void UpdateUninstallMiletraRegistryKey(SemanticVersion newVersion)
        {
            string uninstallKeyPath = _buildInformationProvider.GetProductType() == InstalledProductType.DiscoveryService ? ComponentConstants.DiscoveryMiletraRegistryKey : ComponentConstants.ItAgentMiletraRegistryKey;

            _logger.LogDebug("Updating registry {RegistryKey}", uninstallKeyPath);

            TryExecute(() => UpdateValueInRegistry(Registry.LocalMachine, uninstallKeyPath, ComponentConstants.RegistryDisplayVersionValue, newVersion.ToString(), RegistryValueKind.String));
        }

        public void UpdateUninstallMiletraRegistryMsiKey(SemanticVersion newVersion)
        {
            InstalledProductType productType = _buildInformationProvider.GetProductType();

            if (productType != InstalledProductType.DiscoveryService)
            {
                return;
            } //MSI installer not supported for ITAgent

            // Because of the guard above, the product type here is always DiscoveryService, so
            // this always picks the Discovery key.
            string uninstallMsiKeyPath = _buildInformationProvider.GetProductType() == InstalledProductType.DiscoveryService ? ComponentConstants.DiscoveryMiletraRegistryKey : ComponentConstants.ItAgentMiletraRegistryKey;

            _logger.LogDebug("Updating registry {RegistryKey}", uninstallMsiKeyPath);

            TryExecute(() => UpdateValueInRegistry(Registry.LocalMachine, uninstallMsiKeyPath, ComponentConstants.RegistryDisplayVersionValue, newVersion.ToString(), RegistryValueKind.String));
        }

        /// <summary>
        /// Passes the service name, its directory and the services hive path to the registry
        /// helper, all wrapped in TryExecute.
        /// </summary>
        public void SetEnvironmentVariablesForServiceInRegistry(string serviceName, string componentDirectory)
        {
            _logger.LogDebug("Updating environment variables for service {Service}. New path {ComponentPath}", serviceName, componentDirectory);

            TryExecute(() => SetEnvironmentVariablesInServicesRegistry(serviceName, componentDirectory, RegistryConstants.ServiceRegistryHiveFolderPath));
        }

        /// <summary>
        /// Catches every exception from the action and only logs it. A failed registry write
        /// therefore ends quietly, and the next call in a sequence still runs.
        /// </summary>
        private void TryExecute(System.Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to update registry key");
            }
        }

        /// <summary>
        /// Opens the subkey for writing (the true argument). A missing key only produces a warning
        /// and no value is set. The using declaration disposes the opened key when the method
        /// returns.
        /// </summary>
        private void UpdateValueInRegistry(RegistryKey baseHive, string registryKeyName, string registryKeyValueName, object newValue, RegistryValueKind registryValueKind)
        {
            using RegistryKey? registryKey = _windowsRegistryWrapper.OpenSubKey(baseHive, registryKeyName, true);

            if (registryKey is not null)
            {
                _windowsRegistryWrapper.SetValue(registryKey, registryKeyValueName, newValue, registryValueKind);
            }
            else
            {
                _logger.LogWarning("Unable to update registry value - key {RegistryKey} not found", registryKeyName);
            }

        }

        /// <summary>
        /// Adds a PATH-style entry that points at the BinFolderName subfolder of
        /// componentDirectory. On an OS that reports version 6.1 it also adds a second fixed entry.
        /// It returns true when at least one entry was added. For example, with an empty list and
        /// directory "C:\Svc", it adds "&lt;path name&gt;=C:\Svc\&lt;bin folder&gt;" and returns
        /// true. Calling it again with the same list adds nothing and returns false.
        /// </summary>
        internal bool AddRegistryPaths(List<string> environmentVariables, string componentDirectory)
        {
            bool dataChanged = SetEnvironmentVariable(environmentVariables, RegistryConstants.PathEnvironmentVariableName, Path.Combine(componentDirectory, RegistryConstants.BinFolderName));

            Version? osVersion = _operatingSystemHelper.GetOsVersion();

            // The property pattern matches only when the version is non-null and is exactly major
            // 6, minor 1. A null version skips the extra variable.
            if (osVersion is { Major: 6, Minor: 1 })
            {
                // The |= operator keeps a true result from the first addition even when this
                // addition is skipped.
                dataChanged |= SetEnvironmentVariable(environmentVariables, RegistryConstants.GoTraceBackEnvironmentVariableName, RegistryConstants.SingleValue);
            }

            return dataChanged;
        }

        /// <summary>
        /// Existing entries are never overwritten. If any entry already starts with the variable
        /// name, the list stays unchanged and the method returns false.
        /// </summary>
        private static bool SetEnvironmentVariable(List<string> environmentVariables, string variableName, string value)
        {
            var environmentVariable = variableName + "=" + value;

            if (environmentVariables.Exists(x => x.StartsWith(variableName)))
            {
                return false;
            }

            environmentVariables.Add(environmentVariable);
            return true;
        }
    }
}
