/*
 * Accepts POSTs to /lsagent under API versions 1.0 and 1.1. It passes the request body and the
 * caller's IP to the LsAgent manager, then writes the manager's body, content type and status
 * straight to the response. Before that, it answers 503 while the scan configuration has no
 * license cache. It answers 403 with a text reason when the cloud-migration toggle is on and a
 * network-discovery migration value is set, and also when the license lacks feature access. Any
 * exception is logged with the caller's IP and rethrown as HandleRequestError.
 */
using System.Net;
using Asp.Versioning;
using PrineMex.BL.Echo.Exceptions;
using PrineMex.BL.LsAgent;
using PrineMex.Logging;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using PrineMex.BL;
using Miletra.FeatureToggles;

namespace PrineMex.Api.Controllers.V1;

[ApiController]
[Route("/")]
[ApiVersion("1.0")]
[ApiVersion("1.1")]
public class LsAgentController : ControllerBase
{
    private readonly ILsAgentManager _lsAgentManager;
    private readonly IScanConfig _scanConfig;

    public LsAgentController(ILsAgentManager lsAgentManager, IScanConfig scanConfig)
    {
        _lsAgentManager = lsAgentManager;
        _scanConfig = scanConfig;
    }

    [HttpPost("lsagent")]
    public async Task DoLsAgentAction()
    {
        try
        {
            // The null cache is checked first, so the null-forgiving access at the license check
            // below is only reached with a cache present.
            if (_scanConfig.LicenseCache == null)
            {
                // The service might still be starting up.
                Response.StatusCode = (int)HttpStatusCode.ServiceUnavailable;
                return;
            }

            // Don't let LsAgent scan when migrating to network discovery.
            if (FeatureTogglesProvider.IsMigrateToCloudEnabled &&
                _scanConfig.TsysConfig.Config.MigrateToNetworkDiscovery.HasValue)
            {
                Logger.LogSection(LogSection.LsAgentConnector, LogLevel.INFO,
                    "Skipping LsAgent scan due to migration to network discovery...");
                Response.StatusCode = 403;
                Response.Headers.ContentType = "text/html";
                await Response.Body.WriteAsync("migration to network discovery"u8.ToArray());
                Response.Body.Close();
                return;
            }

            if (_scanConfig.LicenseCache!.License.HasAccessToFeatures())
            {
                Logger.LogSection(LogSection.LsAgentConnector, LogLevel.INFO,
                    "Handling incoming request from LsAgent.");

                // A connection without a remote address passes an empty string, not null, to the
                // manager.
                var remoteIp = Request.HttpContext.Connection.RemoteIpAddress?.ToString() ?? string.Empty;
                // The manager returns body, content type and status as one tuple; the status is
                // cast to int because Response.StatusCode is an int.
                var (responseBody, contentType, httpStatusCode) = _lsAgentManager.HandleEchoRequest(Request.Body, remoteIp);

                Response.StatusCode = (int)httpStatusCode;
                Response.Headers.ContentType = contentType;

                if (httpStatusCode != HttpStatusCode.NoContent)
                { // Don't write the protobuf body when we don't need to respond with it.
                    await Response.Body.WriteAsync(responseBody);
                }


                Response.Body.Close();
            }
            else
            {
                Logger.LogSection(LogSection.WebScan, LogLevel.INFO,
                    "Skipping LsAgent scan due to outdated unlimited asset license...");
                Response.StatusCode = 403;
                Response.Headers.ContentType = "text/html";
                await Response.Body.WriteAsync(System.Text.Encoding.UTF8.GetBytes("outdated unlimited asset license"));
                Response.Body.Close();
                
            }
        }
        catch (Exception e)
        {
            Logger.Error(Request.HttpContext.Connection.RemoteIpAddress?.ToString() + " " + e.Message, e);
            // Tell the agent that the request went wrong.
            throw new HandleRequestError();
        }
    }
}
