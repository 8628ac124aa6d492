using System.Threading;
using System.Threading.Tasks;

using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.IPersistence;

/// <summary>
/// Gives the website installs together with the scan server version of each visible sweep service.
/// </summary>
public interface IWebsiteInstallRepository
{
  /// <summary>
  /// returns the latest scan server version of all visisble sweep services
  ///  </summary>
  Task<List<WebsiteInstall>> GetWebsiteInstallsAsync(CancellationToken cancellationToken);
}
