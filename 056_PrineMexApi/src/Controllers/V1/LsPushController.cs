/*
 * Accepts POSTs to /push under API versions 1.0 and 1.1, hands the request body and the caller's
 * IP to the LsPush manager, and replies "OK" as text/html. It answers 503 while the scan
 * configuration has no license cache. When the cloud-migration toggle is on and a migration value
 * is set, it skips the manager and replies with a migration message. Any exception is logged with
 * the caller's IP and rethrown as HandleRequestError.
 */
using Asp.Versioning;
using PrineMex.BL.Echo.Exceptions;
using PrineMex.BL.LsPush;
using PrineMex.Logging;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace PrineMex.Api.Controllers.V1;
using Miletra.FeatureToggles;
using PrineMex.BL;

[ApiController]
[Route("/")]
[ApiVersion("1.0")]
[ApiVersion("1.1")]
public class LsPushController : ControllerBase
{
    private readonly ILsPushManager _lsPushManager;
    private readonly IScanConfig _scanConfig;

    public LsPushController(ILsPushManager lsPushManager, IScanConfig scanConfig)
    {
        _lsPushManager = lsPushManager;
        _scanConfig = scanConfig;    }

    [HttpPost("push")]
    public IActionResult SendLsPushScan()
    {
        try
        {
            if (_scanConfig.LicenseCache == null)
            {
                // The service might still be starting up.
                return StatusCode(StatusCodes.Status503ServiceUnavailable);
            }

            // Don't let LsPush scan when migrating to network discovery.
            if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
            {
                if (_scanConfig.TsysConfig.Config.MigrateToNetworkDiscovery.HasValue)
                {
                    Logger.LogSection(LogSection.LsPushConnector, LogLevel.INFO,
                        "Skipping LsPush scan due to migration to network discovery...");
                    return new ContentResult { Content = "migration to network discovery", ContentType = "text/html" };
                }
            }
            // The manager's result is not inspected; any exception it throws reaches the catch
            // below.
            _lsPushManager.HandleLsPushRequest(Request.Body, HttpContext.Connection.RemoteIpAddress?.ToString() ?? string.Empty);
            return new ContentResult { Content = "OK", ContentType = "text/html" };
        }
        catch (Exception e)
        {
            Logger.Error(Request.HttpContext.Connection.RemoteIpAddress?.ToString() + " " + e.Message, e);
            throw new HandleRequestError();
        }
    }
}
