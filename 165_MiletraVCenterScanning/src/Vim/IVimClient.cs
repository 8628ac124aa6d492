using Miletra.VCenterScanning.Vim.Communication;
using Miletra.VCenterScanning.Vim.MessageBuilders;
using Miletra.VCenterScanning.Vim.Model;
using Microsoft.Extensions.Http;
using Microsoft.Extensions.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.VCenterScanning.Vim
{
    public interface IVimClient
    {
        ServiceContent ServiceContent { get; }
        VimVersion Version { get; set; }
        Task<VimVersion> Connect(CancellationToken cancellationToken = default);
        Task<LoginResponse> Login(string userName, string password, CancellationToken cancellationToken = default);
        Task<LogoutResponse> Logout(CancellationToken cancellationToken = default);
        /// <summary>
        /// Fetches every entity of the given managed type; the property set depends on how the
        /// session was set up, either full or the minimal paths.
        /// </summary>
        Task<IList<TEntity>> FindEntities<TEntity>(CancellationToken cancellationToken = default) where TEntity : class;

        /// <summary>
        /// Reads a single vCenter advanced setting (<c>OptionManager.QueryOptions</c>).
        /// </summary>
        /// <param name="name">
        /// The advanced setting name, e.g. <c>VirtualCenter.FQDN</c>.
        /// </param>
        /// <returns>
        /// The value of the setting, or <c>null</c> when it is not available.
        /// </returns>
        Task<string> QueryOption(string name, CancellationToken cancellationToken = default)
        {
            // The default returns null, so implementations that do not override it make
            // ResolveHostname skip every key and yield null.
            return Task.FromResult<string>(null);
        }
    }
}
