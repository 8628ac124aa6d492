// POST /lsagent (behind the API's licence check): the agent's form read by EchoManager.FillVariables. Config answers the agent's
// configuration (EchoManager.GetEchoConfig, protobuf); Scan queues the scan file (gzip, as the agent queue keeps it) under the
// agent's key and answers the configuration; Update answers the installer this server holds for the agent's OS (204 when none).
// Hello (AutoUpdate's check after an update, a URL-encoded form) is answered 200 with no body.
// A form without an action, with one the server does not know, without the agent's key or a Scan without its file is refused.
using System;
using System.IO;
using System.Net;
using PrineMex.BL.Echo;
using PrineMex.Domain.Mac;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.BL.LsAgent;

public partial class LsAgentManager : ILsAgentManager
{
    private readonly IEchoManager echoManager;
    private readonly IAgentScanQueueManager agentScanQueueManager;
    private readonly IDateTimeService dateTimeService;

    public LsAgentManager(IEchoManager echoManager, IAgentScanQueueManager agentScanQueueManager, IDateTimeService dateTimeService)
    {
        this.echoManager = echoManager;
        this.agentScanQueueManager = agentScanQueueManager;
        this.dateTimeService = dateTimeService;
    }

    public (byte[] responseBody, string contentType, HttpStatusCode httpStatusCode) HandleEchoRequest(Stream body, string remoteIp)
    {
        var variables = echoManager.FillVariables(body, remoteIp);
        var os = variables.OperatingSystem is OperatingSystemFamily family ? family : OperatingSystemFamily.Windows;
        var scanFile = variables.ScanFile as Stream;
        if (variables.Action == RequestAction.Hello)
            return (Array.Empty<byte>(), "text/plain", HttpStatusCode.OK);
        if (variables.Action is RequestAction.None or RequestAction.Invalid || variables.AssetKey == Guid.Empty || variables.Action == RequestAction.Scan && scanFile == null)
        {
            Logger.LogSection(LogSection.LsAgentConnector, LogLevel.INFO, $"LsAgent request from {remoteIp} (asset key {variables.AssetKey}) refused: action {variables.Action}");
            return (Array.Empty<byte>(), "text/plain", HttpStatusCode.BadRequest);
        }

        if (variables.Action == RequestAction.Update)
        {
            var installer = echoManager.GetInstallerFile(os);
            Logger.LogSection(LogSection.LsAgentConnector, LogLevel.INFO, $"LsAgent {variables.AssetKey} ({os} {variables.ClientVersion}) asks for the installer: {installer?.Length ?? 0} bytes");
            return installer == null || installer.Length == 0
                ? (Array.Empty<byte>(), "application/octet-stream", HttpStatusCode.NoContent)
                : (installer, "application/octet-stream", HttpStatusCode.OK);
        }

        if (variables.Action == RequestAction.Scan)
        {
            using var scan = new MemoryStream();
            scanFile.CopyTo(scan);
            agentScanQueueManager.HandleNewLsAgentScanFile(scan.ToArray(), variables.AssetKey, LsAgentScanSource.Direct, dateTimeService.GetDatabaseDateTime());
            Logger.LogSection(LogSection.LsAgentConnector, LogLevel.INFO, $"LsAgent scan of {variables.AssetKey} ({os} {variables.ClientVersion}) from {remoteIp} queued");
        }

        using var answer = new MemoryStream();
        ProtoBuf.Serializer.Serialize(answer, echoManager.GetEchoConfig(variables.AssetKey, os));
        return (answer.ToArray(), "application/x-protobuf", HttpStatusCode.OK);
    }
}
