// The site's licence, read from SiteConfiguration.licensekey. Validating a key is the product's own hidden code,
// which is not here: no key is made or accepted. Without a key the console follows its unlicensed path (edition
// NotSet, no assets licensed); a key that is present cannot be checked here and counts as invalid.
using System;
using LS.Enums;

namespace LS
{
    public class License
    {
        public string Key { get; private set; }
        public LicenseStatus Status { get; private set; }
        public Enums.LicenseType Edition { get; private set; }
        public int Assets { get; private set; }
        public string Orderedby { get; private set; } = "";
        public string OrderReference { get; private set; } = "";
        public DateTime Validto { get; private set; } = DateTime.MinValue;
        /// <summary>Helpdesk agents the licence covers, and its agent trial (none without a valid key).</summary>
        public int LicensedAgents { get; private set; }
        public bool AgentTrial { get; private set; }
        public DateTime AgentTrialValidTo { get; private set; } = DateTime.MinValue;

        /// <summary>Days left of the 10 days' grace after the licence's end.</summary>
        public string GraceDaysLeft => ((int)(Validto - DateTime.Now).TotalDays + 10).ToString();

        /// <summary>The edition's name as the licence overview shows it (Trial with its asset count, 0 = infinite).</summary>
        public string DisplayName
        {
            get
            {
                switch (Edition)
                {
                    case LicenseType.Trial: return "Trial (" + (Assets == 0 ? "infinite" : Assets.ToString()) + ")";
                    case LicenseType.Standard: case LicenseType.Professional: case LicenseType.Premium: case LicenseType.Enterprise:
                    case LicenseType.Consultant: case LicenseType.NetworkSupport: case LicenseType.Ultimate: case LicenseType.Corporate:
                    case LicenseType.Cloud:
                        return Edition.ToString();
                    case LicenseType.AssetsLimited: return "Custom";
                    default: return "Unknown";
                }
            }
        }

        public static License Load()
        {
            string key = null;
            try { key = DB.ExecuteScalar("SELECT licensekey FROM SiteConfiguration") as string; }
            catch (Exception ex) { ErrorLogging.LogToFile(ex, "License: licence key could not be read"); }
            return new License { Key = key, Status = string.IsNullOrWhiteSpace(key) ? LicenseStatus.NoKey : LicenseStatus.InvalidKey, Edition = Enums.LicenseType.NotSet };
        }

        /// <summary>The reference the update check sends: the order reference, else MANUAL when no edition is set,
        /// TRIAL for an expired key, MISSING otherwise.</summary>
        public string UpdateCheckOrderReference
        {
            get
            {
                if (!string.IsNullOrEmpty(OrderReference))
                    return OrderReference == "ENTERPRISE" && !string.IsNullOrEmpty(Orderedby) ? Orderedby.Trim() : OrderReference.Trim();
                if (Edition == Enums.LicenseType.NotSet) return "MANUAL";
                return Status == LicenseStatus.ExpiredKey ? "TRIAL" : "MISSING";
            }
        }

        /// <summary>Share of the licensed assets in use, in whole percent; 0 when no assets are licensed.</summary>
        public int AssetPercentageInUse(int assetCount) => Assets <= 0 ? 0 : (int)((long)assetCount * 100 / Assets);

        /// <summary>Scanning may go on while the licensed assets in use stay within the licence's asset count.</summary>
        public bool IsAssetScanningAllowed(int licensedAssetsInUse) => licensedAssetsInUse <= Assets || IsIgnoreAssetLimitAllowed();

        /// <summary>Only a valid licence may allow scanning past its asset limit.</summary>
        public bool IsIgnoreAssetLimitAllowed() => false;

        /// <summary>Features beyond the basic ones are open to a valid licence that has not expired.</summary>
        public bool HasAccessToFeatures() => Status == LicenseStatus.Ok && Validto >= DateTime.Today;

        /// <summary>Whether <paramref name="license"/>, else the site's cached licence, opens the features beyond the basic ones (WR-2c: the
        /// asset OID tab asks the type); false when no licence is cached.</summary>
        public static bool HasAccessToFeatures(License license = null) =>
            (license ?? Controllers.CacheController.GetFromCache(Enums.CacheItem.License) as License)?.HasAccessToFeatures() == true;

        /// <summary>More assets are in use than the licence covers.</summary>
        public bool AboveAssetLimit(int assetCount) => assetCount > Assets;

        /// <summary>At least 95 % of the licensed assets are in use (a licence with assets).</summary>
        public bool Above95PercentOfAssetLimit(int assetCount) => Assets > 0 && AssetPercentageInUse(assetCount) >= 95;

        /// <summary>More assets are in use than the licence covers plus a 10 % margin.</summary>
        public bool Above10PercentOfAssetLimitMargin(int assetCount) => assetCount > Assets + Assets / 10;
    }
}
