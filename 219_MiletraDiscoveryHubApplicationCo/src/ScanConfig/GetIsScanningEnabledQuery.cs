/*
 * A request record with no parameters whose handler returns a bool.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanConfig;

public record GetIsScanningEnabledQuery() : IRequest<bool>;
