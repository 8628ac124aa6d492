using Miletra.Discovery.Common.License.Enums;
using System;

namespace Miletra.Discovery.Common.License.Interfaces;

#nullable enable

/// <summary>
/// A license cache, caches the license information for an extended period of  time.
/// This allows to license information to be found quickly.
/// </summary>
public interface ILicenseCache
{
    /// <summary>
    /// True when the cache contains license information
    /// </summary>
    bool HasLicense { get; }

    /// <summary>
    /// The cached license image or null when no license image (yet) available.
    /// </summary>
    ILicense? License { get; }

    /// <summary>
    /// The type of license. Result is quickly returned from cache.
    /// </summary>
    LicenseType LicenseType { get; }

    /// <summary>
    /// The status of the license. Result is quickly returned from cache.
    /// </summary>
    LicenseStatus LicenseStatus { get; }

    /// <summary>
    /// The end date of the subscription. Result is quickly returned from cache.
    /// </summary>
    DateTime LicenseEndDate { get; }

    /// <summary>
    /// True when the license is a trial license, false otherwise.
    /// </summary>
    bool IsTrialLicense { get; }

    /// <summary>
    /// Refreshes the license information
    /// </summary>
    void RefreshLicense();
}
