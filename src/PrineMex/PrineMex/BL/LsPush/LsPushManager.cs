// POST /push: a push scan's XML (the body, uncompressed) into the agent scan queue under the computer it names
// (AgentScanQueueManager.HandleNewLsPushScanFile); ProcessAgentScanningQueueJob hands it to PushScanningService.
using System.IO;
using System.Text;
using PrineMex.BL.Echo;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.JSON;

namespace PrineMex.BL.LsPush;

public partial class LsPushManager : ILsPushManager
{
    private readonly IAgentScanQueueManager agentScanQueueManager;
    private readonly IDateTimeService dateTimeService;

    public LsPushManager(IAgentScanQueueManager agentScanQueueManager, IDateTimeService dateTimeService)
    {
        this.agentScanQueueManager = agentScanQueueManager;
        this.dateTimeService = dateTimeService;
    }

    public void HandleLsPushRequest(Stream body, string arg1)
    {
        var scanXml = new StreamReader(body, Encoding.UTF8).ReadToEnd();
        var assetUnique = AgentScanXmlUtils.GetComputerUniqueFromXml(scanXml);
        Logger.LogSection(LogSection.LsPushConnector, LogLevel.INFO, $"LsPush scan of {assetUnique} from {arg1} queued");
        agentScanQueueManager.HandleNewLsPushScanFile(assetUnique, scanXml, dateTimeService.GetDatabaseDateTime());
    }
}
