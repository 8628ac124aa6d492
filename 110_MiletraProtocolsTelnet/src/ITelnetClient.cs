/*
 * Declares an asynchronous client contract that takes a target address, optional settings and a
 * cancellation token, and returns nullable Telnet data.
 */
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.Protocols.Telnet;

public interface ITelnetClient
{
    Task<TelnetData?> Execute(IPAddress ipAddress,
        TelnetClientSettings? settings = null,
        CancellationToken cancellationToken = default);
}
