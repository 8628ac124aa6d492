/*
 * Builds a license from the configured information source, passing the blacklist checker and the
 * asset counter through to MiletraLicense. An exception from the source is logged as a warning and
 * swallowed, and a null result is handled the same way. Both cases fall back to an authorized
 * Unlicensed record that ends one year from now; its -2 asset count caps counting at five assets.
 */
using Miletra.Discovery.Common.License.Enums;
using Miletra.Discovery.Common.License.Interfaces;
using Microsoft.Extensions.Logging;
using System;

namespace Miletra.Discovery.Common.License;

#nullable enable

public class MiletraLicenseFactory : IMiletraLicenseFactory
{
    private readonly ILicenseInformationSource licenseSource;
    private readonly ILicenseBlackListChecker blacklistChecker;
    private readonly ICounter licensedAssetCounter;
    private readonly ILogger logger;

    public MiletraLicenseFactory(
        ILicenseInformationSource licenseSource,
        ILicenseBlackListChecker blacklistChecker,
        ICounter licensedAssetCounter,
        ILogger<MiletraLicenseFactory> logger)
    {
        this.licenseSource = licenseSource;
        this.blacklistChecker = blacklistChecker;
        this.licensedAssetCounter = licensedAssetCounter;
        this.logger = logger;
    }

    public MiletraLicense Build(LicenseStatus? trialStatus = LicenseStatus.ValidKey)
    {
        LicenseInformation? info = null;

        try
        {
            info = licenseSource.GetLicenseInformation(trialStatus);
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "Failed to determine information about the license");
        }

        if (info is null)
        {
            // The fallback's order reference still goes through the blacklist check in the
            // MiletraLicense constructor.
            info = new LicenseInformation(
                DateTime.UtcNow.AddYears(1),
                LicenseType.Unlicensed,
                "Unlicensed",
                "i-have-no-license@unlicensed.example",
                -2,
                true);
        }

        return new MiletraLicense(info, blacklistChecker, licensedAssetCounter);
    }
}
