using Miletra.OnPremise.AutoUpdate.IPersistence;

namespace Miletra.OnPremise.AutoUpdate.Utilities.License.LicenseFactories
{
    public class EncodedLicenseInformationSource : IEncodedLicenseInformationSource
    {
        private ISystemConfigRepository _systemConfigRepository;
        public EncodedLicenseInformationSource(ISystemConfigRepository systemConfigRepository)
        {
            _systemConfigRepository = systemConfigRepository;
        }
        /// <summary>
        /// Returns the license information based on the encoded license from the system settings.
        /// Returns null if no license is found.
        /// </summary>
        /// <returns>The license information or null.</returns>
        public async Task<EncodedLicenseInformation?> GetInformationAsync(CancellationToken cancellationToken)
        {
            // Returns null when there is no config or the key is empty. A present key is decoded
            // straight away by the constructor.
            var sysConfig = await _systemConfigRepository.GetSystemConfigAsync(cancellationToken);
            if (sysConfig == null || string.IsNullOrEmpty(sysConfig.LicenseKey))
            {
                // No license found
                return null;
            }
            return new EncodedLicenseInformation(sysConfig.LicenseKey);
        }
    }
}
