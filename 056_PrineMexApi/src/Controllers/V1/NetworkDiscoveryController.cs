/*
 * Receives data and link traffic from discovery hubs and maps each outcome to an HTTP status. The
 * data endpoints (protobuf data-sync, JSON asset-data-sync and medical-data-sync) share one gate:
 * a hub link must exist and be in the Linked state, or the answer is 410; then, if the license
 * manager says asset creation must stop, the answer is 412. Medical data also needs the medical
 * protocols feature toggle, or the answer is 403. The asset and medical handlers record the hub's
 * last sync only after the data handler returns. The link endpoints pass requests to the link
 * manager. Their exceptions are logged with the caller's address and become 500 or 400.
 */
using Asp.Versioning;
using Miletra.Discovery.Api.Contracts.Syncer;
using Miletra.Discovery.Api.Contracts.Syncer.Types;
using Miletra.FeatureToggles;
using Miletra.FluentResults;
using PrineMex.Domain.Enums.NetworkDiscovery;
using PrineMex.Domain.OT;
using PrineMex.IBL.NetworkDiscovery;
using PrineMex.IBL.NetworkDiscovery.IoMT;
using PrineMex.IBL.NetworkDiscovery.OT;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.License.LicenseFactories;
using Microsoft.AspNetCore.Mvc;

namespace PrineMex.Api.Controllers.V1;

[ApiController]
[Route(template: "/")]
[ApiVersion(version: "1.0")]
[ApiVersion(version: "1.1")]
public class NetworkDiscoveryController : ControllerBase
{
  private readonly ILinkManager                _networkDiscoveryLinkManager;
  private readonly ILicenseManager             _licenseManager;
  private readonly IScanDataManager            _scanDataManager;
  private readonly IScanDataManagerIoMT        _scanDataManagerIoMT;
  private readonly IScanDataManagerOT          _scanDataManagerOT;

  public NetworkDiscoveryController(
    IScanDataManager            scanDataManager,
    IScanDataManagerOT          scanDataManagerOT,
    IScanDataManagerIoMT        scanDataManagerIoMT,
    ILinkManager                networkDiscoveryLinkManager,
    ICloudConfigurationManager  cloudConfigurationManager,
    ILicenseManager             licenseManager
  )
  {
    _scanDataManager             = scanDataManager;
    _scanDataManagerOT           = scanDataManagerOT;
    _scanDataManagerIoMT         = scanDataManagerIoMT;
    _networkDiscoveryLinkManager = networkDiscoveryLinkManager;
    _licenseManager              = licenseManager;
  }

  /// <summary>
  /// Mapped only to API version 1.1, so a 1.0 request does not reach it. The link and license
  /// checks sit outside the try block, so their exceptions are not caught here. Only the processing
  /// step is caught.
  /// </summary>
  [MapToApiVersion(version: "1.1")]
  [HttpPost(template: "data-sync")]
  [Consumes(contentType: "application/x-protobuf")]
  [Produces(contentType: "application/x-protobuf")]
  [ProducesResponseType(statusCode: 200)]
  [ProducesResponseType(statusCode: 400)]
  [ProducesResponseType(statusCode: 403)]
  [ProducesResponseType(statusCode: 410)]
  [ProducesResponseType(statusCode: 412)]
  public ActionResult<SendDataReply> DataSync(
    [FromHeader(Name = "HubId")]
    Guid            hubId,
    [FromBody]
    SendDataRequest dataRequest
  )
  {
    var hubLink = _networkDiscoveryLinkManager.GetHubLink(hubId: hubId);
    // HubLink is tested against its default, which is null, so this catches both a missing link
    // record and a link whose status is anything other than Linked.
    if (hubLink is default(HubLink) || hubLink.ApprovalStatus != LinkStatus.Linked)
    {
      // The log tells a missing link apart from an unapproved one, but the reply text is the same
      // for both.
      Logger.Debug(value: $"Link for hub with id {hubId} is not valid: {(hubLink is default(HubLink) ? "Network discovery is not linked." : "Link is in need of approval.")}");

      return StatusCode(statusCode: 410, value: CreateSendDataReply(errorMessage: $"Hub with id {hubId} is not approved."));
    }

    // This runs after the link check, so a hub that is both unlinked and over the limit gets 410,
    // not 412.
    if (_licenseManager.ShouldStopAssetCreation())
    {
      Logger.Debug(value: "Is over asset limit, skipping incoming data.");

      return StatusCode(statusCode: 412, value: CreateSendDataReply(errorMessage: "Over asset limit."));
    }

    Result resultData;
    try
    {
      resultData = _scanDataManager.ProcessData(dataRequest.Payload.Data, dataRequest.Payload.OriginalSize, dataRequest.Header.InstallationType);
    }
    catch (Exception e)
    {
      Logger.Error(e.GetInnermostExceptionMessage());
      resultData = Result.Fail(errorMessage: "Error happened while processing incoming data.");
    }

    if (!resultData.IsFailed)
    {
      return Ok(value: CreateSendDataReply());
    }

    // A failed Result can carry several errors, but only the first error's message goes back to
    // the hub.
    return BadRequest(error: CreateSendDataReply(errorMessage: resultData.Errors[0].Message));
  }

  /// <summary>
  /// With no message, the reply leaves ResultInfo unset. With a message, the reply carries
  /// IsSuccess false and a one-item ErrorMessages list, for example ["Over asset limit."].
  /// </summary>
  private static SendDataReply CreateSendDataReply(string? errorMessage = null)
  {
    return errorMessage is null ? new SendDataReply() : new SendDataReply {ResultInfo = new ReplyResult {IsSuccess = false, ErrorMessages = [errorMessage]}};
  }

  /// <summary>
  /// Has no version mapping, so it serves both 1.0 and 1.1. The gate checks sit inside the try
  /// block, so any exception in them yields 500.
  /// </summary>
  [HttpPost(template: "asset-data-sync")]
  [Consumes(contentType: "application/json")]
  [Produces(contentType: "application/json")]
  [ProducesResponseType(statusCode: 200)]
  [ProducesResponseType(statusCode: 400)]
  public IActionResult AssetDataSync([FromBody] DataPackage dataPackage)
  {
    try
    {
      var hubLink = _networkDiscoveryLinkManager.GetHubLink(hubId: dataPackage.HubId);
      if (hubLink is default(HubLink) || hubLink.ApprovalStatus != LinkStatus.Linked)
      {
        return StatusCode(statusCode: 410);
      }

      if (_licenseManager.ShouldStopAssetCreation())
      {
        return StatusCode(statusCode: 412);
      }

      _scanDataManagerOT.HandleOTAssetJson(otAssetDataPackage: dataPackage);
      // Runs only if HandleOTAssetJson returns, so a throwing handler leaves the last sync time
      // unchanged.
      _networkDiscoveryLinkManager.UpdateLastSync(hubId: dataPackage.HubId);

      return Ok();
    }
    catch (Exception e)
    {
      Logger.Error(message: $"{Request.HttpContext.Connection.RemoteIpAddress?.ToString() + " "}{e.Message}", exception: e);

      return StatusCode(statusCode: 500);
    }
  }

  [HttpPost(template: "medical-data-sync")]
  [Consumes(contentType: "application/json")]
  [Produces(contentType: "application/json")]
  [ProducesResponseType(statusCode: 200)]
  [ProducesResponseType(statusCode: 400)]
  public async Task<IActionResult> MedicalDataSync([FromBody] DataPackage dataPackage)
  {
    try
    {
      var hubLink = _networkDiscoveryLinkManager.GetHubLink(hubId: dataPackage.HubId);
      if (hubLink is default(HubLink) || hubLink.ApprovalStatus != LinkStatus.Linked)
      {
        // When the link is missing, the null-conditional gives null and the text reads "not
        // linked". Otherwise it shows the status name.
        Logger.LogSection(logSection: LogSection.NetworkSync, logLevel: LogLevel.Info, message: $"IoMT data package rejected: hub {dataPackage.HubId} link status is {hubLink?.ApprovalStatus.ToString() ?? "not linked"}.");

        return StatusCode(statusCode: 410);
      }

      if (_licenseManager.ShouldStopAssetCreation())
      {
        Logger.LogSection(logSection: LogSection.NetworkSync, logLevel: LogLevel.Info, message: "IoMT data package rejected: asset creation limit reached.");

        return StatusCode(statusCode: 412);
      }

      // Checked after the license gate, so an over-limit hub gets 412 even when the feature is
      // off.
      if (!FeatureTogglesProvider.IsMedicalProtocolsEnabled)
      {
        Logger.LogSection(logSection: LogSection.NetworkSync, logLevel: LogLevel.Info, message: "IoMT data package rejected: medical protocols feature is disabled.");

        return StatusCode(statusCode: 403);
      }

      // Awaited before the last sync update, so a failed or faulted handler skips that update.
      await _scanDataManagerIoMT.HandleIoMTData(iomtAssetDataPackage: dataPackage);
      _networkDiscoveryLinkManager.UpdateLastSync(hubId: dataPackage.HubId);

      return Ok();
    }
    catch (Exception e)
    {
      Logger.Error(message: $"{Request.HttpContext.Connection.RemoteIpAddress?.ToString() + " "}{e.Message}", exception: e);

      return StatusCode(statusCode: 500);
    }
  }

  [HttpPost(template: "link-request")]
  [Consumes(contentType: "application/json")]
  [Produces(contentType: "application/json")]
  [ProducesResponseType(statusCode: 200)]
  [ProducesResponseType(statusCode: 500)]
  public async Task<IActionResult> LinkRequest([FromBody] LinkingRequest linkingRequest)
  {
    try
    {
      await _networkDiscoveryLinkManager.LinkingRequest(linkingRequest: linkingRequest);

      return Ok();
    }
    catch (Exception e)
    {
      Logger.Error(message: $"{Request.HttpContext.Connection.RemoteIpAddress?.ToString() + " "}{e.Message}", exception: e);

      // The exception message is returned in the 500 body as well as logged.
      return StatusCode(statusCode: 500, value: $"Could not create a link request: {e.Message}");
    }
  }

  [HttpPost(template: "link-status")]
  [Consumes(contentType: "application/json")]
  [Produces(contentType: "application/json")]
  [ProducesResponseType(statusCode: 200)]
  [ProducesResponseType(statusCode: 401)]
  [ProducesResponseType(statusCode: 403)]
  [ProducesResponseType(statusCode: 409)]
  [ProducesResponseType(statusCode: 500)]
  public async Task<IActionResult> LinkStatusRequest([FromBody] LinkStatusRequest linkStatusRequest)
  {
    try
    {
      var linkStatusResponse = await _networkDiscoveryLinkManager.LinkStatusRequest(linkStatusRequest: linkStatusRequest);

      // Only the Linked arm calls EncryptResponse, and it returns the result as the StatusCode
      // property of an anonymous JSON object. Unlinked gives 401, ApprovalReq 403, Disabled 410,
      // and any other value 500.
      return linkStatusResponse.LinkStatus switch
             {
               LinkStatus.Linked      => Ok(value: new {StatusCode = await _networkDiscoveryLinkManager.EncryptResponse(linkStatusResponse: linkStatusResponse)}),
               LinkStatus.Unlinked    => Unauthorized(),
               LinkStatus.ApprovalReq => StatusCode(statusCode: 403),
               LinkStatus.Disabled    => StatusCode(statusCode: 410),
               _                      => StatusCode(statusCode: 500, value: "Server was unable to handle the link status.")
             };
    }
    catch (Exception e)
    {
      Logger.Error(message: $"{Request.HttpContext.Connection.RemoteIpAddress?.ToString() + " "}{e.Message}", exception: e);

      return StatusCode(statusCode: 500, value: $"Could not get link status: {e.Message}");
    }
  }

  [HttpPost(template: "meta-data-sync")]
  [Consumes(contentType: "application/json")]
  [Produces(contentType: "application/json")]
  [ProducesResponseType(statusCode: 200)]
  [ProducesResponseType(statusCode: 400)]
  public IActionResult HandleMetaDataSync([FromBody] DataPackage dataPackage)
  {
    try
    {
      // The null-conditional chain sends a null package, a null EncryptedPacket or null
      // EncryptedData to the 400 branch instead of throwing.
      if (dataPackage?.EncryptedPacket?.EncryptedData is not null)
      {
        _networkDiscoveryLinkManager.ProcessOtHubStatus(otHubStatusPackage: dataPackage);

        return Ok();
      }

      return BadRequest(error: "Incorrect encrypted packet provided.");
    }
    catch (Exception e)
    {
      Logger.Error(message: $"{Request.HttpContext.Connection.RemoteIpAddress?.ToString() + " "}{e.Message}", exception: e);

      // Processing exceptions also answer 400, not 500, with the exception message in the body.
      return BadRequest(error: $"Could not process the Hub status: {e.Message}");
    }
  }

  [HttpPost(template: "unlink-request")]
  [Consumes(contentType: "application/json")]
  [Produces(contentType: "application/json")]
  [ProducesResponseType(statusCode: 200)]
  [ProducesResponseType(statusCode: 400)]
  public IActionResult Unlink([FromBody] UnlinkRequest unlinkRequest)
  {
    try
    {
      // Only the HubId from the request is passed on. An exception answers 400 with its message.
      _networkDiscoveryLinkManager.UnlinkRequest(hubId: unlinkRequest.HubId);

      return Ok();
    }
    catch (Exception e)
    {
      Logger.Error(message: $"{Request.HttpContext.Connection.RemoteIpAddress?.ToString() + " "}{e.Message}", exception: e);

      return BadRequest(error: $"Could not unlink from the server: {e.Message}");
    }
  }
}
