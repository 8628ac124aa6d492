/*
 * Reads the signing certificate embedded in a file and returns its hash string as the thumbprint.
 * Any exception, such as an unsigned or missing file, is logged as a warning and turned into a
 * failed result.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;
using System.Security.Cryptography.X509Certificates;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.Shared.FileVerification;

[SupportedOSPlatform("windows")]
public class WindowsSignedFileInformationProvider : ISignedFileInformationProvider
{
    private ILogger<WindowsSignedFileInformationProvider> _logger;

    public WindowsSignedFileInformationProvider(ILogger<WindowsSignedFileInformationProvider> logger)
    {
        this._logger = logger;
    }

    public Result<string> GetCertificateThumbprint(string file)
    {
        try
        {
            _logger.LogInformation("Extracting certificate from file {@file}.", file);
            // GetCertHashString returns the certificate's SHA-1 hash as a hexadecimal string, the
            // usual thumbprint form.
            return Result.Ok(X509Certificate.CreateFromSignedFile(file).GetCertHashString());
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Unable to extract certificate thumbprint from {@file}.", file);
            // The failure message leaves out the file name and the exception, which appear only in
            // the warning log.
            return Result.Fail("Unable to extract certificate thumbprint.");
        }
    }
}
