/*
 * Turns decoded license information into a fixed license object. The constructor derives the
 * status once, from authorization, the end date and the blacklist. It then picks an asset limit
 * from that status and the license type. The limit is either a CounterLimit, which checks the
 * shared asset counter on each IsOverLimit call, or a DummyLimit built with false when no count
 * applies. Only a blacklisted status stops IsAllowedToRun, while feature access depends on the
 * type and on which kind of limit was chosen.
 */
using Miletra.Discovery.Common.Exceptions;
using Miletra.Discovery.Common.License.Enums;
using Miletra.Discovery.Common.License.Interfaces;
using Miletra.Discovery.Common.License.Limit;
using System;

namespace Miletra.Discovery.Common.License;

public class MiletraLicense : ILicense
{
    private readonly ILimit licensedAssetCount;
    private readonly LicenseStatus licenseStatus;
    private readonly LicenseType licenseType;
    private readonly string orderReference;
    private readonly string orderedByEmail;
    private readonly DateTime licenseEndDate;

    public MiletraLicense(LicenseInformation info,
        ILicenseBlackListChecker blacklistChecker,
        ICounter licensedAssetCounter)
    {
        licenseType = info.Type;
        licenseEndDate = info.Date;
        orderReference = info.OrderReference?.Trim() ?? string.Empty;
        orderedByEmail = info.OrderedByEmail?.Trim() ?? string.Empty;

        var now = DateTime.UtcNow;

        // Unauthorized takes precedence over expiry; otherwise the key stays valid until ten full
        // days after its end date, measured against the current UTC time.
        if (!info.Authorized)
        {
            licenseStatus = LicenseStatus.Unauthorized;
        }
        else if (now > LicenseEndDate.AddDays(10))
        {
            licenseStatus = LicenseStatus.ExpiredKey;
        }
        else
        {
            licenseStatus = LicenseStatus.ValidKey;
        }

        // The blacklist check runs last, so it overrides any status set above.
        if (blacklistChecker.IsMatch(OrderReference))
        {
            licenseStatus = LicenseStatus.Blacklisted;
        }

        // Expired and unauthorized keys get a flat limit of 100 assets whatever their type, while
        // a blacklisted key still goes through the type mapping.
        var assetCount = Status is LicenseStatus.ExpiredKey or LicenseStatus.Unauthorized
            ? 100
            : AdjustOrderedAssetCountForType(Type, info.AllowedAssets);

        // -2 is the Unlicensed marker from AdjustOrderedAssetCountForType and caps counting at 5
        // assets.
        if (assetCount == -2)
        {
            licensedAssetCount = new CounterLimit(5, licensedAssetCounter);
        }
        else if (assetCount <= 0)
        {
            licensedAssetCount = new DummyLimit(false);
        }
        else
        {
            licensedAssetCount = new CounterLimit(assetCount, licensedAssetCounter);
        }
    }

    public LicenseStatus Status => licenseStatus;
    public LicenseType Type => licenseType;
    public string OrderReference => orderReference;
    public string OrderedByEmail => orderedByEmail;
    public DateTime LicenseEndDate => licenseEndDate;

    public bool IsOverLimit()
    {
        return licensedAssetCount.IsOverLimit();
    }

    public bool IsAllowedToRun()
    {
        return Status != LicenseStatus.Blacklisted;
    }

    /// <summary>
    /// Produces text such as "Standard license (ExpiredKey) with order X"; the status part is left
    /// out when the key is valid.
    /// </summary>
    public override string ToString()
    {
        var license = Type + " license";
        if (Status != LicenseStatus.ValidKey)
        {
            license += " (" + Status + ")";
        }

        license += " with order " + OrderReference;

        return license;
    }

    /// <summary>
    /// Gives fixed caps of 1000 and 500 for Professional and Standard, -1 for the unlimited tiers
    /// and -2 for Unlicensed. Trial and Ultimate keep the ordered count, and an AssetsLimited order
    /// with no positive count gets 10000. Any other type, including None, throws LicenseException
    /// and so fails the constructor.
    /// </summary>
    private static int AdjustOrderedAssetCountForType(LicenseType type, int assetCount)
    {
        switch (type)
        {
            case LicenseType.Premium or LicenseType.Consultant or LicenseType.Enterprise or LicenseType.NetworkSupport or LicenseType.Corporate:
                assetCount = -1;
                break;
            case LicenseType.Professional:
                assetCount = 1000;
                break;
            case LicenseType.Standard:
                assetCount = 500;
                break;
            case LicenseType.Unlicensed:
                assetCount = -2;
                break;
            case LicenseType.AssetsLimited:
                if (assetCount <= 0)
                {
                    assetCount = 10000;
                }
                break;
            case LicenseType.Trial or LicenseType.Ultimate:
                break;
            default:
                throw new LicenseException("Unknown license: " + type);
        }

        return assetCount;
    }

    /// <summary>
    /// Requires a type other than None, and also either a counted limit or a Trial or Ultimate
    /// type, so those two types keep access even when their ordered count gave them no counted
    /// limit.
    /// </summary>
    public bool HasAccessToFeatures()
    {
        return Type != LicenseType.None
            && (licensedAssetCount.GetType() != typeof(DummyLimit)
                || Type is LicenseType.Trial or LicenseType.Ultimate);
    }
}
