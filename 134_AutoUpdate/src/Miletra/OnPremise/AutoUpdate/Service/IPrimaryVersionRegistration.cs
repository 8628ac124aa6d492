using System.Threading.Tasks;

using Miletra.OnPremise.AutoUpdate.BL;

using Microsoft.Data.SqlClient;

namespace Miletra.OnPremise.AutoUpdate.Service;

/// <summary>
/// if (this.gate?.IsPrimaryGate == true), and we check for new build, do if individually for the primary sweep services
/// </summary>
internal interface IPrimaryVersionRegistration
{
  /// <summary>
  /// Called for a primary gate, with the installations it covers and the SQL connection to record
  /// versions through.
  /// </summary>
  Task RunAsync(AllMiletraInstallations installations, PrimaryGate gate, SqlConnectionStringBuilder connection, CancellationToken cancellationToken);
}
