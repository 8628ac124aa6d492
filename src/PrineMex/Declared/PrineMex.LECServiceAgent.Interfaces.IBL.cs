// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.LECServiceAgent.Interfaces.IBL;

public partial interface IDatabaseSqlServerManager
{
    void ClearChangeTracking(System.Data.IDbConnection dbConnection);
    void CreateChangeTrackingTriggers(string connectionString);
    void DeleteCloudIds(System.Data.IDbConnection dbConnection);
    void DropChangeTrackingTriggers(System.Data.IDbConnection dbConnection);
}

public partial interface IMultiregionManager
{
}
