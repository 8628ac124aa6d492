using System.CodeDom.Compiler;
using System.Net;

namespace Miletra.Protocols.DnsSd.Model;

/// <summary>
///     Class used to identify a registered device. This class is needed to allow the use of type identification
///     based on multiple keys with different priorities.
///     This key also serves concurrency purposes since every key will be unique based on its IP Address and Interface.
/// </summary>
public record DeviceKey(IPAddress IpAddress, MulticastDnsTarget Interface);
