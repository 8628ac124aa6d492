// Missing product implementation (134) of IMiletraUpdater: runs the product installer silently over the installation and
// checks that the installation then reports the new version.
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL.Update;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Miletra.OnPremise.AutoUpdate.Configuration.Options;

namespace Miletra.OnPremise.AutoUpdate.BL.Update;

public class MiletraUpdater(
    IInstallerProcess installerProcess,
    IMiletraInstallationInformationProvider installationInformationProvider,
    IOptionsMonitor<AppSettings> appSettings,
    ILogger<MiletraUpdater> logger) : IMiletraUpdater
{
    public async Task<Result<string>> Update(MiletraInstallation miletraInstallation, string version, string installerPath)
    {
        var previousVersion = miletraInstallation.GetVersion();
        var arguments = $"/VERYSILENT /SUPPRESSMSGBOXES /NORESTART /DIR=\"{miletraInstallation.InstallLocation}\"";

        var run = await installerProcess.Run(installerPath, arguments, appSettings.CurrentValue.InstallerTimeout);
        if (run.IsFailed)
            return run.ToResult<string>();
        if (run.Value != 0)
            return Result.Fail($"The installer exited with code {run.Value}.");

        var installedVersion = installationInformationProvider.GetInstalledMiletraInfo().GetVersion();
        logger.LogInformation("Installed version after the installer: {Version}", installedVersion);
        if (string.Equals(installedVersion, previousVersion, StringComparison.OrdinalIgnoreCase))
            return Result.Fail(new InstallerChangedNothingError($"The installer left the installation at version {installedVersion}."));
        if (!string.Equals(installedVersion, version, StringComparison.OrdinalIgnoreCase))
            return Result.Fail($"The installation is at version {installedVersion} instead of {version}.");

        return Result.Ok(installedVersion);
    }
}
