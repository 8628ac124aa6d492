using System.Collections.Generic;
using LS.DAL.HubLink;
using LS.Models.HubLink;

namespace LS.Controllers.HubLinkOverview
{
    /// <summary>The discovery hub links the hub link overview and the connected hubs widget show, and their approval.</summary>
    public class HubLinkController
    {
        private readonly HubLinkRepository _repository;

        public HubLinkController(HubLinkRepository repository) { _repository = repository; }

        public List<Models.HubLink.HubLink> GetHubLinksByStatus(HubLinkStatus status) => _repository.GetByStatus(status);

        public bool Approve(int id) => _repository.SetStatus(id, HubLinkStatus.Approved);
        public bool Decline(int id) => _repository.SetStatus(id, HubLinkStatus.Disabled);
        public bool Unlink(int id) => _repository.SetStatus(id, HubLinkStatus.Unlinked);
    }
}
