/*
 * Obtains a file's signing identifier on macOS by running codesign through a bash handler. It
 * returns the TeamIdentifier value from the command output as-is.
 */
using System.Runtime.Versioning;
using Miletra.Discovery.Common.Services.Common;
using Miletra.FluentResults;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Update.Common.FileVerification;

[SupportedOSPlatform("OSX")]
public class MacSignedFileInformationProvider : ISignedFileInformationProvider
{
    private readonly ILogger<MacSignedFileInformationProvider> _logger;
    private readonly IBashHandler _bashHandler;

    public MacSignedFileInformationProvider(ILogger<MacSignedFileInformationProvider> logger, IBashHandler bashHandler)
    {
        _logger = logger;
        _bashHandler = bashHandler;
    }
    public Result<string?> GetCertificateThumbprint(string file)
    {
        try
        {
            _logger.LogTrace("Retrieving certificate hash for file {File}...", file);
            // Each single quote becomes '\'' so the path stays one single-quoted shell word; a'b
            // is passed as 'a'\''b'.
            string? quotedFile = file?.Replace("'", "'\\''");
            // codesign -dv prints its details to stderr, hence 2>&1. grep keeps the
            // TeamIdentifier= line and cut returns the text after the first equals sign.
            string result = _bashHandler.Execute($"codesign -dv '{quotedFile}' 2>&1 | grep '^TeamIdentifier=' | cut -d'=' -f2", null, false);
            return Result.Ok<string?>(result);
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "Unable to retrieve certificate hash for file {File}", file);
        }

        return Result.Fail("Unable to retrieve certificate hash for file.");
    }
}
