/*
 * Checks a downloaded file against an expected size and SHA-256 hash, and checks its signing
 * certificate through the platform's signature provider. Both methods return a successful boolean
 * for either a match or a mismatch. They return a failed result only when an exception is thrown
 * or, for signatures, when the provider itself fails.
 */
using System;
using System.IO.Abstractions;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Miletra.Discovery.Common.Constants;
using Miletra.Discovery.Common.SystemInfo;
using Miletra.FluentResults;
using Microsoft.Extensions.Logging;

namespace Miletra.Discovery.Update.Common.FileVerification;

public class FileVerifier : IFileVerifier
{
    private readonly IFileSystem _fileSystem;
    private readonly ILogger<FileVerifier> _logger;
    private readonly ISignedFileInformationProvider _signedFileInformationProvider;
    private readonly IOperatingSystemHelper _operatingSystemHelper;

    public FileVerifier(IFileSystem fileSystem, ISignedFileInformationProvider signedFileInformationProvider, IOperatingSystemHelper operatingSystemHelper, ILogger<FileVerifier> logger)
    {
        _fileSystem = fileSystem;
        _signedFileInformationProvider = signedFileInformationProvider;
        _operatingSystemHelper = operatingSystemHelper;
        _logger = logger;
    }

    public async Task<Result<bool>> VerifyChecksum(string file, string hash, long fileSize)
    {
        try
        {
            _logger.LogDebug("Calculating hash of {File}", file);

            // The size comparison runs first, so a wrongly sized file is rejected without hashing.
            // A missing file throws here and ends in the failed result at the end.
            if (_fileSystem.FileInfo.New(file).Length != fileSize)
            {
                _logger.LogDebug("File size does not match expected file size.");
                return Result.Ok(false);
            }

            _logger.LogInformation("Verifying contents of {File}...", file);

            using var hashAlgorithm = SHA256.Create();
            await using var stream = _fileSystem.File.OpenRead(file);

            // The hash is rendered as hex without dashes: bytes 0xAB 0x01 give "AB-01", then
            // "ab01". The comparison is case-insensitive, so an upper-case expected hash also
            // matches.
            var result = BitConverter.ToString(await hashAlgorithm.ComputeHashAsync(stream)).Replace("-", string.Empty).ToLowerInvariant();
            if (String.Equals(result, hash, StringComparison.OrdinalIgnoreCase))
            {
                return Result.Ok(true);
            }

            _logger.LogDebug("Hash mismatch detected.");
            _logger.LogTrace("Hash of file: {NewHash} does not match expected hash: {ExpectedHash}", result, hash);
            return Result.Ok(false);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Unable to verify contents of {File}", file);
        }

        return Result.Fail("Unable to verify hash of newly downloaded file.");
    }

    public Result<bool> VerifyDigitalSignature(string file, string thumbprint)
    {
        try
        {
            if (_operatingSystemHelper.IsMacOS())
            {
                // On macOS the caller's thumbprint is ignored and replaced by the concatenation of
                // two constants, which is then compared with what the macOS provider reports.
                thumbprint = MacOsConstants.DigitalCertificateThumbprint + MacOsConstants.TeamIdentifier;
            }

            var actualSignature = _signedFileInformationProvider.GetCertificateThumbprint(file);
            if (actualSignature.IsFailed)
            {
                _logger.LogWarning("Unable to verify digital signature of file {File}", file);
                // ToResult keeps the provider's errors and drops its value, giving a failed
                // Result<bool>.
                return actualSignature.ToResult();
            }

            // We don't want to fail the update if the signature is invalid, so we just log it.
            if (String.Equals(thumbprint, actualSignature.Value, StringComparison.OrdinalIgnoreCase))
            {
                _logger.LogDebug("Digital signature of file is valid.");
                return Result.Ok(true);
            }

            _logger.LogWarning("Digital signature of file is invalid.");
            // Continue on successfully
            return Result.Ok(false);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Unable to verify digital signature of file ");
        }

        return Result.Fail("Unable to verify signature of newly downloaded file.");
    }
}
