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
    }
}
