/*
 * Builds proxy settings for update traffic from the asset server row for this machine's lowercased
 * name. A missing row, a disabled proxy, or one lacking a name or port yields empty settings with
 * port 0. Otherwise credentials use the stored login and a password decrypted with the current
 * encryption version. A decode failure drops the credentials but keeps the proxy, and
 * _lastFailure, shared across calls, limits error logging to changed failures.
 */
using System.Net;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Encryption;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Miletra.OnPremise.AutoUpdate.IPersistence.Queries;
using Miletra.Web.Proxy;
using Miletra.Web.Proxy.Interfaces;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.BL;

internal class UpdateProxySettingsProvider(
    IAsServerRepository asServerRepository,
    ICredentialEncryptionVersionQuery encryptionVersionQuery,
    ICredentialEncryptionManager credentialEncryptionManager,
    ILogger<UpdateProxySettingsProvider> logger) : IProxySettingsProvider
{
    public async Task<ProxySettings> GetProxySettings()
    {
        logger.LogDebug("Getting proxy settings");
        var asServer = await asServerRepository.GetAsServerAsync(Environment.MachineName.ToLowerInvariant(), CancellationToken.None);

        // The property pattern also matches a null row, so a missing server gets the empty
        // settings too.
        if (asServer is not { EnableProxy: true } ||
            string.IsNullOrEmpty(asServer.ProxyName) ||
            asServer.ProxyPort is null)
        {
            return new ProxySettings(string.Empty, 0, default);
        }

        var proxyPort = (ushort)asServer.ProxyPort.Value;
        var proxyCredentials = await GetProxyCredentialsAsync(asServer);
        return new ProxySettings(asServer.ProxyName, proxyPort, default, proxyCredentials);
    }

    private async Task<NetworkCredential?> GetProxyCredentialsAsync(AsServer asServer)
    {
        // With no login, the proxy is used without credentials.
        if (string.IsNullOrEmpty(asServer.ProxyLogin))
        {
            return null;
        }

        if (string.IsNullOrEmpty(asServer.ProxyPassword))
        {
            // An empty stored password skips both the version query and decryption.
            return new NetworkCredential(asServer.ProxyLogin, string.Empty, asServer.ProxyDomain);
        }

        var encryptionVersion = await encryptionVersionQuery.Execute(CancellationToken.None);

        try
        {
            var proxyPassword = credentialEncryptionManager.DecodePassword(
                asServer.ProxyPassword,
                asServer.ProxyPasswordKeyHash,
                encryptionVersion);

            // Clearing on success means the same failure recurring later is logged as an error
            // again.
            Interlocked.Exchange(ref _lastFailure, null);
            return new NetworkCredential(asServer.ProxyLogin, proxyPassword, asServer.ProxyDomain);
        }
        catch (Exception exception) when (CredentialEncryptionManager.IsDecodeFailure(exception))
        {
            // Store the whole entry rather than a flag: only a change of version, exception type
            // or message is logged as an error with the exception.
            var failure = $"{encryptionVersion}|{exception.GetType()}|{exception.Message}";

            // Exchange stores the new entry and returns the previous one in one step, so a repeat
            // with the same version, type and message logs only at debug.
            if (Interlocked.Exchange(ref _lastFailure, failure) != failure)
            {
                logger.LogError(
                    exception,
                    "Could not decrypt the stored proxy password with encryption version {EncryptionVersion}; using the proxy without it.",
                    encryptionVersion);
            }
            else
            {
                logger.LogDebug(
                    "Still cannot decrypt the stored proxy password with encryption version {EncryptionVersion}.",
                    encryptionVersion);
            }

            return null;
        }
    }

    /// <summary>
    /// Holds "version|type|message" of the latest decode failure, or null after a success.
    /// </summary>
    private string? _lastFailure;
}
