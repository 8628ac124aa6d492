using System.Threading;
using System.Threading.Tasks;

namespace Miletra.OnPremise.AutoUpdate.IPersistence.Queries;

/// <summary>
/// Portions of the applications are dependant on the DAL. This class help to check if the Schema (tables and stored procedures) are available.
/// </summary>
public interface IMigrationDatabaseSchemaAvailable
{
    /// <summary>
    /// Check if all the SistemLogs tables are available ?
    /// </summary>
    /// <param name="stoppingToken">StoppingToken</param>
    /// <returns>True if all the SystemLogs tables are available, otherwise false.</returns>
    Task<bool> Execute(CancellationToken stoppingToken = default);
}
