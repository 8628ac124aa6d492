/*
 * Works out and records whether this installation runs under negotiated terms, and can switch off
 * asset recognition on scan servers. HasNegotiatedTerms checks the system config first. If that
 * gives no answer, it compares the license's ordering email domain, then its order reference,
 * against values from LocalizedStrings using Hash.ContainsHash. The two writing methods save
 * through their repositories and then call UpdateCacheItems, but only when they actually changed
 * something. Every method works within the IDbContext passed in by the caller.
 */
using Miletra.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Recognition;
using PrineMex.IDL;
using PrineMex.Utilities.Hashing;
using System;
using System.Linq;

namespace PrineMex.Recognition
{
    public class NegotiatedTermsManager : INegotiatedTermsManager
    {
        private readonly IScanConfig _scanConfig;
        private readonly ISystemConfigRepository _systemConfigRepository;
        private readonly ISystemUpdateRepository _systemUpdateRepository;
        private readonly IAsServerRepository _asServerRepository;

        public NegotiatedTermsManager(
            IScanConfig scanConfig,
            ISystemConfigRepository configRepo,
            ISystemUpdateRepository systemUpdateRepository,
            IAsServerRepository asServerRepository)
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            _asServerRepository = asServerRepository ?? throw new ArgumentNullException("asServerRepository");
            _systemConfigRepository = configRepo ?? throw new ArgumentNullException("configRepo");
            _systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException("systemUpdateRepository");
        }

        [CLSCompliant(false)]
        public void DisableDeviceRecognitionForAllScanServers(IDbContext dbContext)
        {
            // Only servers that still have recognition enabled are fetched; if none are, the early
            // return also skips the cache refresh.
            var servers = _asServerRepository.FindBy(s => s.EnableAssetRecognition == true, dbContext);
            if (servers.Count == 0)
            {
                return;
            }

            foreach (var server in servers)
            {
                server.EnableAssetRecognition = false;
                // Each server is saved with its own UpdateAndSave call, and the cache refresh runs
                // once after the loop.
                _asServerRepository.UpdateAndSave(server, dbContext);
            }

            _systemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.LecServers);
        }

        [CLSCompliant(false)]
        public void UpdateNegotiatedTermsIfNotSet(IDbContext dbContext)
        {
            var config = _systemConfigRepository.GetConfig(dbContext);
            // Only a null value counts as not set, so an existing choice such as NoDataProcessing
            // is never overwritten here.
            if (!config.NegotiatedTerms.HasValue)
            {
                config.NegotiatedTerms = NegotiatedTerms.Yes;
                _systemConfigRepository.UpdateAndSave(config, dbContext);
                _systemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.LecNarrow);
            }
        }

        [CLSCompliant(false)]
        public bool HasNegotiatedTerms(IDbContext dbContext)
        {
            var systemConfig = _systemConfigRepository.GetConfig(dbContext);
            // NoDataProcessing returns false before the license is checked, so it overrides a
            // matching email domain or order reference.
            if (systemConfig.NegotiatedTerms.HasValue && systemConfig.NegotiatedTerms.Value == NegotiatedTerms.NoDataProcessing)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(_scanConfig.LicenseCache.License.OrderedByEmail))
            {
                var email = _scanConfig.LicenseCache.License.OrderedByEmail;
                if (email.Contains("@"))
                {
                    var orderedByDomain = email.Split('@')[1];
                    if (Hash.ContainsHash(LocalizedStrings.NegotiatedTermsEmailDomain(), orderedByDomain))
                    {
                        return true;
                    }
                }
            }

            // The order reference is checked only when the email domain did not match.
            if (!string.IsNullOrEmpty(_scanConfig.LicenseCache.License.OrderReference) && Hash.ContainsHash(LocalizedStrings.NegotiatedTermsOrderRef(), _scanConfig.LicenseCache.License.OrderReference))
            {
                return true;
            }

            return false;
        }
    }
}
