// Missing product code (Miletra.Discovery.Communication.*): the sensor-to-hub messages 219 names, written from their callers.
using Miletra.Discovery.Model.SensorIdentificationInfo;

namespace Miletra.Discovery.Communication.CommunicationMessages
{
    /// <summary>What a sensor tells the hub about itself when it registers.</summary>
    public class SensorInfo
    {
        public SensorIdentification SensorIdentification { get; set; }
    }

    public class PollingMessageModel;
    public class StatusReport;
    public class StartInfo;
    public class StopInfo;
    public class NewVersionInfo;
    public class MaintenanceScheduleConfig;
    public class ClientTasks;
    public class ITScanRequest;
}

namespace Miletra.Discovery.Communication.OT
{
    /// <summary>The hub's line to one sensor's scan service.</summary>
    public interface ISensorScanServiceClient
    {
        Guid SensorId { get; }

        /// <summary>Hands a scan to the sensor; answers the units of work (addresses) the sensor queued.</summary>
        Task<int> StartScan(Miletra.Discovery.Model.Scan.ScanOptions.ScanOptions scanOptions, bool asChild, CancellationToken cancellationToken);
    }
}
