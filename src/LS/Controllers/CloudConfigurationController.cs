using System;
using System.Linq;
using System.Collections.Generic;
using LS.DAL;
using LS.Models.Cloud;

namespace LS.Controllers
{
    public class CloudConfigurationController
    {
        private readonly CloudConfigurationRepository _repository;

        public CloudConfigurationController(CloudConfigurationRepository repository) => _repository = repository;

        public List<CloudConfiguration> GetConfigurations() => _repository.GetConfigurations();

        /// <summary>WR-14: the links with the cloud site named (all when empty).</summary>
        public List<CloudConfiguration> GetConfigurations(string siteName) =>
            GetConfigurations().Where(c => string.IsNullOrEmpty(siteName) || string.Equals(c.SiteName, siteName, StringComparison.OrdinalIgnoreCase)).ToList();

        /// <summary>The installation is linked with a cloud site.</summary>
        public bool GetHasCloudConfiguration() => GetConfigurations().Count > 0;

        /// <summary>The installation's link with any cloud site, active or not; null when there is none.</summary>
        public CloudConfiguration GetConfiguration() => GetConfiguration("", false);

        /// <summary>The installation's link with the cloud site named (any site when empty); with activeOnly only an active link; null when there is none.</summary>
        public CloudConfiguration GetConfiguration(string siteName, bool activeOnly) =>
            GetConfigurations().FirstOrDefault(c => (string.IsNullOrEmpty(siteName) || string.Equals(c.SiteName, siteName, StringComparison.OrdinalIgnoreCase))
                                                   && (!activeOnly || c.Status == CloudConfigurationStatus.Active));
    }
}
