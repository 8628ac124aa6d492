using System.IO;
using System.Net;

namespace PrineMex.BL.LsAgent;

/// <summary>Handles an agent's request to /lsagent: the answer's body, content type and status.</summary>
public interface ILsAgentManager
{
    (byte[] responseBody, string contentType, HttpStatusCode httpStatusCode) HandleEchoRequest(Stream body, string remoteIp);
}
