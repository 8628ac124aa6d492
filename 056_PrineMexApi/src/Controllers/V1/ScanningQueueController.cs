/*
 * Serves an HTML scanning queue page, an HTML cache page and a gzipped scan configuration
 * download. The download is gated by the scan config's AllowLsPushConfigDownload setting, and a
 * static flag shared by all controller instances limits refusal logging. Any exception in the
 * three endpoints is logged with the caller's address and rethrown as HandleRequestError.
 */
using Asp.Versioning;
using PrineMex.BL;
using PrineMex.BL.Echo.Exceptions;
using PrineMex.BL.LsPush;
using PrineMex.Logging;
using Microsoft.AspNetCore.Mvc;
using System.Threading;

namespace PrineMex.Api.Controllers.V1;

[ApiController]
[Route(template: "/")]
[ApiVersion(version: "1.0")]
[ApiVersion(version: "1.1")]
public class ScanningQueueController : ControllerBase
{
  private readonly IScanConfig _scanConfig;
  private readonly IScanningQueueManager _scanningQueueManager;

  /// <summary>
  /// Works as a flag: 1 means the next refusal gets logged, and 0 means one was already logged. It
  /// is static because a new controller is built for each request, and it starts at 1 so the first
  /// refusal after startup is logged.
  /// </summary>
  private static int _downloadWasServed = 1;

  public ScanningQueueController(
    IScanningQueueManager scanningQueueManager,
    IScanConfig scanConfig
  )
  {
    _scanningQueueManager = scanningQueueManager;
    _scanConfig = scanConfig;
  }

  [HttpGet]
  public ContentResult GetScanningQueue()
  {
    try
    {
      if (_scanConfig.ShowQueueStatus)
      {
        var page = _scanningQueueManager.GenerateScanningQueuePage();

        return new ContentResult
        {
          Content     = page,
          ContentType = "text/html"
        };
      }

      // With ShowQueueStatus off, the response is a single dash and the queue page is never
      // generated.
      return new ContentResult
      {
        Content     = "-",
        ContentType = "text/html"
      };
    }
    catch (Exception e)
    {
      Logger.Error(message: $"{Request.HttpContext.Connection.RemoteIpAddress?.ToString() + " "}{e.Message}", exception: e);
      // The original exception is only logged. HandleRequestError is built without it.
      throw new HandleRequestError();
    }
  }

  [HttpGet(template: "cache")]
  public ContentResult GetCache()
  {
    try
    {
      var page = _scanningQueueManager.GenerateScanningCache();

      return new ContentResult
      {
        Content     = page,
        ContentType = "text/html"
      };
    }
    catch (Exception e)
    {
      Logger.Error(message: $"{Request.HttpContext.Connection.RemoteIpAddress?.ToString() + " "}{e.Message}", exception: e);
      throw new HandleRequestError();
    }
  }

  [HttpGet(template: "config")]
  public IActionResult GetConfig()
  {
    try
    {
      // A setting that cannot be read is refused with the same 403 as a disabled download. Only
      // the logged reason differs.
      if (!TryReadDownloadIsAllowed(allowed: out var isDownloadAllowed))
      {
        LogFirstRefusal(reason: "The setting could not be read for this scan server.");

        return StatusCode(statusCode: 403);
      }

      if (!isDownloadAllowed)
      {
        LogFirstRefusal(reason: "The download is turned off for this scan server.");

        return StatusCode(statusCode: 403);
      }

      // This re-arms the refusal log before the stream is built, so it stays re-armed even if
      // building the stream throws.
      Interlocked.Exchange(location1: ref _downloadWasServed, value: 1);

      var memStream = _scanConfig.GetMemConfigZippedStream();
      // Rewinds to the start so the response sends the whole stream even if its position was left
      // at the end after writing.
      memStream.Seek(offset: 0, loc: SeekOrigin.Begin);

      return new FileStreamResult(fileStream: memStream, contentType: new Microsoft.Net.Http.Headers.MediaTypeHeaderValue("text/plain"))
             {
               FileDownloadName = "config.gz"
             };
    }
    catch (Exception e)
    {
      Logger.Error(message: $"{Request.HttpContext.Connection.RemoteIpAddress?.ToString() + " "}{e.Message}", exception: e);
      throw new HandleRequestError();
    }
  }

  // Returns whether this scan server allows serving its LsPush scan configuration. When the
  // setting cannot be read, serving is refused.
  private bool TryReadDownloadIsAllowed(out bool allowed)
  {
    try
    {
      allowed = _scanConfig.AllowLsPushConfigDownload;

      return true;
    }
    catch (Exception e)
    {
      allowed = false;
      // Logged at debug level. The caller logs the refusal itself as a warning.
      Logger.DBG(exception: e, message: "Could not read whether this scan server serves the LsPush scan configuration.");

      return false;
    }
  }

  // Only the first refusal is logged, so repeated requests do not flood the log. Once the
  // configuration is served again, the flag is re-armed and the next refusal is logged again.
  private void LogFirstRefusal(string reason)
  {
    // Exchange sets 0 and returns the old value in one atomic step. If two refusals race, only the
    // one that reads 1 goes on to log.
    if (Interlocked.Exchange(location1: ref _downloadWasServed, value: 0) == 0)
    {
      return;
    }

    var remoteAddress = Request.HttpContext.Connection.RemoteIpAddress?.ToString() ?? "an unknown address";

    Logger.Warn($"Refused the LsPush scan configuration to {remoteAddress}. {reason} " +
                "Later refusals are not logged until the configuration is served again.");
  }
}
