/*
 * Contract for an identified tracker that takes async progress reports typed on ScanOptions per
 * sensor id. It holds a settable last-update tick count and a read-only minimum tick interval.
 */
using System;
using System.Threading.Tasks;
using Miletra.Discovery.Model.Scan.ScanOptions;

namespace Miletra.Discovery.Model.ScanQueue
{
    public interface IScanQueueTracker
    {
        public Guid TrackerId { get; }

        public Task NewData(Guid sensorId, Discovery.ScanQueue.Models.ProgressModels.ProgressReport<ScanOptions> progressReport);

        public long LastUpdateTicks { get; set; }
        public long MinimumUpdateTicksInterval { get; }
    }
}
