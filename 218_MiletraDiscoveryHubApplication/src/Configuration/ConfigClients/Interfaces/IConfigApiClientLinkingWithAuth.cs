using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Hub.Application.Configuration.Model;

using System.Threading.Tasks;

using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces
{
    /// <summary>
    /// Interface for client used to handle installation and unlink requests.
    /// </summary>
    public interface IConfigApiClientLinkingWithAuth
    {
        /// <summary>
        /// Send request to create a new installation.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        /// <param name="configApiClientService"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<Result<CreateInstallationResult>> CreateInstallation(
            CreateInstallationRequest request,
            string token,
            IConfigApiClientService<
                CreateInstallationRequest,
                CreateInstallationReply,
                CreateInstallationResult> configApiClientService,
            CancellationToken cancellationToken);

        /// <summary>
        /// Send request to create a new installation with unlinking of previous installation.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        /// <param name="configApiClientService"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<Result<CreateInstallationResult>> CreateInstallationAndLink(
            CreateInstallationRequest request,
            string token,
            IConfigApiClientService<
                CreateInstallationRequest,
                CreateInstallationReply,
                CreateInstallationResult> configApiClientService,
            CancellationToken cancellationToken);

        /// <summary>
        /// Send request to disconnect the installation from Config Server by an admin.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        /// <param name="configApiClientService"></param>
        /// <param name="cancellationToken"></param>
        /// <returns><see cref="UnlinkInstallationResult"/></returns>
        Task<Result<UnlinkInstallationResult>> UnlinkInstallation(
            UnlinkInstallationRequest request,
            string token,
            IConfigApiClientService<
                UnlinkInstallationRequest,
                UnlinkInstallationReply,
                UnlinkInstallationResult
            > configApiClientService,
            CancellationToken cancellationToken);
    }
}
