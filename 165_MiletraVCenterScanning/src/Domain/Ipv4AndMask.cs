/*
 * Pairs an IPv4 address with its subnet mask as an immutable record.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage]
public record Ipv4AndMask(IPAddress Ipv4Address, IPAddress SubnetMask);
