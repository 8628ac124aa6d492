using System;
using System.Data;

namespace PrineMex.Domain.Helper;

/// <summary>The IoMT deduplication rules as of their change time (tsysupdate.IomtDeduplicationRules). Nothing in the repo holds such
/// rules (the IoMT save keeps one asset per device), so the cache keeps the change time it has seen.</summary>
public partial class TsysIomtDeduplicationCache
{
    private DateTime? lastUpdate;

    public void Update(IDbConnection conn, DateTime? lastChanged) => lastUpdate = lastChanged;
}
