/*
 * Decides, per request, whether outgoing HTTP traffic goes through a proxy taken from the server
 * options or through the system proxy. The proxy settings come from IProxySettingsProvider and are
 * kept in a shared snapshot that is refreshed every minute, or after ten seconds when a read
 * fails. Hosts with a single DNS label and loopback hosts are sent direct. Credentials returns the
 * instance itself, so GetCredential answers credential requests from the same snapshot.
 */
using System.Net;
using Miletra.Web.Proxy;
using Miletra.Web.Proxy.Interfaces;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.BL;

internal sealed class UpdateWebProxy : IWebProxy, ICredentials
{
    private static readonly TimeSpan RefreshInterval = TimeSpan.FromMinutes(1);
    private static readonly TimeSpan ErrorRetryInterval = TimeSpan.FromSeconds(10);
    private static readonly TimeSpan ReadTimeout = TimeSpan.FromSeconds(10);
    private static readonly HashSet<string> DefaultCredentialAuthTypes =
        new(StringComparer.OrdinalIgnoreCase) { "Negotiate", "NTLM", "Kerberos" };

    private readonly IProxySettingsProvider _proxySettingsProvider;
    private readonly IWebProxy _systemProxy;
    private readonly TimeProvider _timeProvider;
    private readonly ILogger<UpdateWebProxy> _logger;
    /// <summary>
    /// Guards reading of the settings: the first read blocks every caller, while later refreshes
    /// are done by one thread and the others keep the old snapshot.
    /// </summary>
    private readonly Lock _refreshLock = new();
    /// <summary>
    /// Null until the first read; volatile so threads that take no lock still see the latest entry.
    /// </summary>
    private volatile ProxyCacheEntry? _snapshot;
    /// <summary>
    /// Null when built through the internal constructor, in which case the settings are read
    /// without waiting for a connection string.
    /// </summary>
    private readonly IMemoryCache? _cache;

    public UpdateWebProxy(IProxySettingsProvider proxySettingsProvider, IMemoryCache cache, ILogger<UpdateWebProxy> logger)
        : this(proxySettingsProvider, HttpClient.DefaultProxy, TimeProvider.System, logger)
    {
        _cache = cache;
    }

    internal UpdateWebProxy(
        IProxySettingsProvider proxySettingsProvider,
        IWebProxy systemProxy,
        TimeProvider timeProvider,
        ILogger<UpdateWebProxy> logger)
    {
        _proxySettingsProvider = proxySettingsProvider;
        _systemProxy = systemProxy;
        _timeProvider = timeProvider;
        _logger = logger;
    }

    public ICredentials? Credentials
    {
        get => this;
        // Setting credentials throws NotSupportedException; they come only from the server options
        // or the system proxy.
        set => throw new NotSupportedException("The proxy credentials come from the Miletra server options.");
    }

    public Uri? GetProxy(Uri destination)
    {
        if (destination.IsLoopback)
        {
            return null;
        }

        var snapshot = GetSnapshot();
        if (snapshot is null)
        {
            // No proxy is configured in the server options, or they could not be read: use the system proxy.
            return _systemProxy.GetProxy(destination);
        }

        // A host such as "myhost" is sent direct, while "myhost.example.com" goes through the
        // configured proxy.
        return IsUpdateServiceHost(destination) ? null : snapshot.ProxyUri;
    }

    public bool IsBypassed(Uri host)
    {
        if (host.IsLoopback)
        {
            return true;
        }

        var snapshot = GetSnapshot();
        if (snapshot is null)
        {
            return _systemProxy.IsBypassed(host);
        }

        // Kept in line with GetProxy, so a single-label host is both given no proxy and reported
        // as bypassed.
        return IsUpdateServiceHost(host);
    }

    public NetworkCredential? GetCredential(Uri uri, string authType)
    {
        var snapshot = GetSnapshot();
        if (snapshot is null)
        {
            // With no configured proxy, the credentials follow the system proxy, which may have
            // none.
            return _systemProxy.Credentials?.GetCredential(uri, authType);
        }

        var credential = snapshot.Credential;
        if (credential is not null)
        {
            return credential.GetCredential(uri, authType);
        }

        // With a configured proxy but no credential, only Negotiate, NTLM and Kerberos get the
        // process's default credentials; "Basic", for example, gets null.
        return DefaultCredentialAuthTypes.Contains(authType) ? CredentialCache.DefaultNetworkCredentials : null;
    }

    /// <summary>
    /// Literal IP addresses have a HostNameType other than Dns, so they never count here even
    /// though they contain no letters.
    /// </summary>
    private static bool IsUpdateServiceHost(Uri host)
    {
        return host.HostNameType == UriHostNameType.Dns && !host.Host.Contains('.');
    }

    private ConfiguredProxy? GetSnapshot()
    {
        // The settings are in the database, known once its connection string is cached under "conn":
        // until then the system proxy is used and nothing is read or kept.
        if (_cache is not null && string.IsNullOrEmpty(_cache.Get<string>("conn")))
        {
            return null;
        }

        var snapshot = _snapshot;
        // A snapshot whose Proxy is null is valid too: it means the options hold no proxy, and the
        // system proxy is used.
        if (snapshot is not null && !snapshot.IsExpired(_timeProvider))
        {
            return snapshot.Proxy;
        }

        if (snapshot is null)
        {
            lock (_refreshLock)
            {
                // The first read happens inside the lock, so callers wait for it instead of
                // getting nothing; ??= keeps the entry that a thread ahead in the lock already
                // stored.
                return (_snapshot ??= ReadSnapshot(null)).Proxy;
            }
        }

        if (!_refreshLock.TryEnter())
        {
            // Another thread is already reading the proxy settings, use the last snapshot until it finishes.
            return snapshot.Proxy;
        }

        try
        {
            // A thread that took its snapshot before another thread finished refreshing would
            // otherwise read the settings a second time.
            if (ReferenceEquals(_snapshot, snapshot))
            {
                _snapshot = ReadSnapshot(snapshot);
            }

            return _snapshot!.Proxy;
        }
        finally
        {
            _refreshLock.Exit();
        }
    }

    private ProxyCacheEntry ReadSnapshot(ProxyCacheEntry? previous)
    {
        try
        {
            // The asynchronous read is blocked on because IWebProxy is synchronous; after ten
            // seconds WaitAsync throws TimeoutException, which is handled like any other failure.
            var blocking = _proxySettingsProvider.GetProxySettings().WaitAsync(ReadTimeout).GetAwaiter().GetResult();
            // Settings that are not valid give a null proxy, which means the system proxy is used
            // until the next refresh.
            var configured = blocking.HasValidSettings
                ? new ConfiguredProxy(blocking.GetUri(), blocking.Credential)
                : null;

            return new ProxyCacheEntry(configured, _timeProvider.GetTimestamp(), RefreshInterval);
        }
        catch (Exception exception)
        {
            if (previous is null)
            {
                _logger.LogError(exception,
                    "Could not read the proxy settings, the system proxy is used until they can be read.");
            }
            else
            {
                _logger.LogWarning(exception, "Could not read the proxy settings, keeping the previous ones.");
            }

            // Keep the last successful settings, or default to the system proxy when there are none yet.
            // Retry again shortly instead of waiting for the full refresh interval.
            return new ProxyCacheEntry(previous?.Proxy, _timeProvider.GetTimestamp(), ErrorRetryInterval);
        }
    }

    private sealed record ProxyCacheEntry(ConfiguredProxy? Proxy, long ReadAt, TimeSpan ValidFor)
    {
        public bool IsExpired(TimeProvider timeProvider)
        {
            // Uses monotonic timestamps: an entry read at time t with RefreshInterval expires at t
            // plus 60 seconds.
            return timeProvider.GetElapsedTime(ReadAt) >= ValidFor;
        }
    }

    private sealed record ConfiguredProxy(Uri ProxyUri, ICredentials? Credential);
}
