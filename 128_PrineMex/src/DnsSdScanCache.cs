using System;
using System.Net;
using Miletra.Protocols.DnsSd.Model;
using Microsoft.Extensions.Caching.Memory;

internal sealed class DnsSdScanCache(IMemoryCache memoryCache) : IDnsSdScanner
{
    /// <summary>
    /// Sliding expiration: each read extends an entry's life, and an entry left unread for 22
    /// minutes is evicted.
    /// </summary>
    internal static readonly TimeSpan CacheDuration = TimeSpan.FromMinutes(22);

    public void StoreDnsSdData(IPAddress ipAddress, DnsSdScanData data)
    {
        memoryCache.Set(
            GetCacheKey(ipAddress),
            data,
            new MemoryCacheEntryOptions { SlidingExpiration = CacheDuration });
    }

    public bool TryGetDnsSdData(IPAddress ipAddress, out DnsSdScanData data)
    {
        return memoryCache.TryGetValue(GetCacheKey(ipAddress), out data);
    }

    private static string GetCacheKey(IPAddress ipAddress)
    {
        return $"mdns:{ipAddress}";
    }
}
