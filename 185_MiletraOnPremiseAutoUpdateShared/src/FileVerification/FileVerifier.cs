/*
 * Computes a SHA-256 hash of a file and compares it with an expected hex string. A match returns
 * Ok(true) and a mismatch returns Ok(false). A failed Result means the hash could not be computed
 * at all, for example because the file could not be opened.
 */
using System;
using System.Threading.Tasks;
using FluentResults;
using Microsoft.Extensions.Logging;
using System.IO.Abstractions;
using System.Security.Cryptography;

namespace Miletra.OnPremise.AutoUpdate.Shared.FileVerification;

public class FileVerifier(IFileSystem fileSystem, ILogger<FileVerifier> logger) : IFileVerifier
{
    public async Task<Result<bool>> VerifyChecksum(string file, string hash)
    {
        try
        {
            logger.LogInformation("Verifying hash of file {@file}.", file);
            using var sha = SHA256.Create();
            await using var fileStream = fileSystem.File.OpenRead(file);
            var computedHash = await sha.ComputeHashAsync(fileStream);
            // Example: hash bytes 0xAB, 0x01 become "AB-01" and then "ab01". The comparison below
            // ignores case, so an expected hash in uppercase also matches.
            var fileHash = BitConverter.ToString(computedHash).Replace("-", "").ToLowerInvariant();
            if (string.Equals(fileHash, hash, StringComparison.OrdinalIgnoreCase))
                return Result.Ok(true);

            logger.LogDebug("Hashes did not match!");
            logger.LogInformation("Computed hash: {fileHash}. Hash from version api: {versionApiHash}", fileHash, hash);
            return Result.Ok(false);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "An unexpected error occurred while verifying the hash of file {@file}.", file);
        }

        // Reached only after the catch block has logged the exception.
        return Result.Fail("Unable to verify hash");
    }
}
