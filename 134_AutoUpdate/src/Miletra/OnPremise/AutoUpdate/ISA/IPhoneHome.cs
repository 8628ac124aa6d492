/*
 * Declares one asynchronous report that carries a version, error text, status and SQL connection
 * settings.
 */
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Data.SqlClient;

namespace Miletra.OnPremise.AutoUpdate.ISA;

public interface IPhoneHome
{
    Task SendPhoneHomeAsync(string version, string errorText, string status, SqlConnectionStringBuilder connStrBuilder, CancellationToken cancellationToken);
}
