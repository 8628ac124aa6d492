/*
 * Reads the Authenticode signer certificate of a file and returns its hash as a hex string. It
 * returns a failed result when the file has no readable signature.
 */
using System.Runtime.Versioning;
using System.Security.Cryptography.X509Certificates;
using Miletra.FluentResults;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Update.Common.FileVerification;

[SupportedOSPlatform("windows")]
public class WindowsSignedFileInformationProvider : ISignedFileInformationProvider
{
    private readonly ILogger<WindowsSignedFileInformationProvider> _logger;

    public WindowsSignedFileInformationProvider(ILogger<WindowsSignedFileInformationProvider> logger)
    {
        _logger = logger;
    }

    public Result<string?> GetCertificateThumbprint(string file)
    {
        try
        {
            _logger.LogTrace("Retrieving certificate hash for file {File}...", file);
            // GetCertHashString gives the certificate's SHA-1 hash in upper-case hex, and
            // FileVerifier compares it case-insensitively.
            return Result.Ok<string?>(X509Certificate.CreateFromSignedFile(file).GetCertHashString());
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "Unable to retrieve certificate hash for file {File}", file);
        }

        return Result.Fail("Unable to retrieve certificate hash for file.");
    }
}
