/*
 * Holds the most recently built license, together with copies of its type, status, end date and
 * trial flag; RefreshLicense replaces all of them by asking the injected factory for a new
 * license. Until the first refresh, License is null and the copied values keep their defaults.
 * Only the license reference itself is read and written under the lock.
 */
using Miletra.Discovery.Common.License.Enums;
using Miletra.Discovery.Common.License.Interfaces;
using System;

namespace Miletra.Discovery.Common.License;

#nullable enable

public class LicenseCache : ILicenseCache
{
    private readonly IMiletraLicenseFactory licenseFactory;
    private readonly object lockObj = new();
    private ILicense? licenseInfo;

    public LicenseCache(IMiletraLicenseFactory licenseFactory)
    {
        this.licenseFactory = licenseFactory;
    }

    public bool HasLicense => License != null;
    public LicenseType LicenseType { get; private set; }
    public LicenseStatus LicenseStatus { get; private set; }
    public DateTime LicenseEndDate { get; private set; }
    public bool IsTrialLicense { get; private set; }

    public ILicense? License
    {
        get
        {
            lock (lockObj)
            {
                return licenseInfo;
            }
        }
        private set
        {
            lock (lockObj)
            {
                licenseInfo = value;
            }
        }
    }

    public void RefreshLicense()
    {
        // Build is called with its default trial status.
        License = licenseFactory.Build();
        // The null fallbacks give None, None and DateTime.MinValue when no license is set.
        LicenseType = License?.Type ?? LicenseType.None;
        LicenseStatus = License?.Status ?? LicenseStatus.None;
        LicenseEndDate = License?.LicenseEndDate ?? DateTime.MinValue;
        IsTrialLicense = License?.Type == LicenseType.Trial;
    }
}
