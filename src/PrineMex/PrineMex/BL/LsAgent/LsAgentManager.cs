// POST /lsagent (behind the API's licence check): the agent's form read by EchoManager.FillVariables. The first commit
// names no action but None (no action field) and Invalid (an action it does not know); neither asks for anything, so
// both are refused as a bad request without a body.
using System;
using System.IO;
using System.Net;
using PrineMex.BL.Echo;
using PrineMex.Domain.Mac;
using PrineMex.Logging;

namespace PrineMex.BL.LsAgent;

public partial class LsAgentManager : ILsAgentManager
{
    private readonly IEchoManager echoManager;

    public LsAgentManager(IEchoManager echoManager) => this.echoManager = echoManager;

    public (byte[] responseBody, string contentType, HttpStatusCode httpStatusCode) HandleEchoRequest(Stream body, string remoteIp)
    {
        var variables = echoManager.FillVariables(body, remoteIp);
        Logger.LogSection(LogSection.LsAgentConnector, LogLevel.INFO, $"LsAgent request from {remoteIp} (asset key {variables.AssetKey}) refused: action {variables.Action}");
        return (Array.Empty<byte>(), "text/plain", HttpStatusCode.BadRequest);
    }
}
