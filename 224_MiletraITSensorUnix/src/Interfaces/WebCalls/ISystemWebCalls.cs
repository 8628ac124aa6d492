/*
 * Contract that fetches total memory over HTTP for an IP address and returns null when no value is
 * obtained.
 */
using System.Net;

namespace Miletra.IT.Sensor.Unix.Interfaces.WebCalls;

public interface ISystemWebCalls
{
    public Task<string?> GetTotalMemoryWithHostRrd(string ipAddress, ICredentials credential, CancellationToken cancellationToken = default);
}
