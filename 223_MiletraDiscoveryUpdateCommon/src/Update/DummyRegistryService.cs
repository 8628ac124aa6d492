/*
 * Implements IUpdateRegistryService with members that each throw NotSupportedException, so any
 * registry update on a platform without a Windows Registry fails loudly instead of doing nothing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using NuGet.Versioning;

namespace Miletra.Discovery.Update.Common.Update;

/// <summary>
/// Registry service stand-in for platforms without a Windows Registry.
/// </summary>
[ExcludeFromCodeCoverage(Justification = "Dummy implementation for UpdateRegistryService.")]
public class DummyRegistryService : IUpdateRegistryService
{
    /// <inheritdoc />
    public void UpdateMiletraRegistryKey(SemanticVersion newVersion)
    {
        // The message names UpdateRegistryService and not this class, which tells the caller which
        // service needs Windows; the other three members throw the same message.
        throw new NotSupportedException(nameof(UpdateRegistryService) + " is only available on Windows");
    }

    /// <inheritdoc />
    public void UpdateUninstallMiletraRegistryKey(SemanticVersion newVersion)
    {
        throw new NotSupportedException(nameof(UpdateRegistryService) + " is only available on Windows");
    }

    /// <inheritdoc />
    public void UpdateUninstallMiletraRegistryMsiKey(SemanticVersion newVersion)
    {
        throw new NotSupportedException(nameof(UpdateRegistryService) + " is only available on Windows");
    }

    /// <inheritdoc />
    public void SetEnvironmentVariablesForServiceInRegistry(string serviceName, string componentDirectory)
    {
        throw new NotSupportedException(nameof(UpdateRegistryService) + " is only available on Windows");
    }
}
