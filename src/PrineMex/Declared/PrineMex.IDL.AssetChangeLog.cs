// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IDL.AssetChangeLog;

public partial interface IAssetChangeLogRepository
{
    bool HasOldChangeLogs(Miletra.EF.Toolkit.IDbContext context, System.DateTime sinceDate);
    void RemoveAllLogsOlderThan(Miletra.EF.Toolkit.IDbContext context, System.DateTime sinceDate, PrineMex.Logging.LogSection cLEANUP);
}
