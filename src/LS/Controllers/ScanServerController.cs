using System.Collections.Generic;
using LS.DAL;
using LS.Models;

namespace LS.Controllers
{
    public class ScanServerController
    {
        private readonly ScanServerRepository _repository;

        public ScanServerController(ScanServerRepository repository) => _repository = repository;

        /// <summary>Page <paramref name="page"/> of the servers, <paramref name="top"/> of them. With hideOfflineSyncingServer the syncing
        /// server is left out of the pages (the caller puts it in front of page 0, which so takes one fewer): page p &gt; 0 starts
        /// at p*top-1 of the others.</summary>
        public List<ScanServer> GetScanServers(int top, int page, bool hideOfflineSyncingServer)
        {
            var skip = page == 0 ? 0 : page * top - (hideOfflineSyncingServer ? 1 : 0);
            return _repository.GetScanServers(skip, top, hideOfflineSyncingServer);
        }

        /// <summary>The server that syncs with the cloud site; null when none is set or it is not registered.</summary>
        public ScanServer GetCloudSyncingScanServer() => _repository.GetCloudSyncingScanServer();

        public int GetScanServerCount() => _repository.GetScanServerCount();
    }
}
