/*
 * Defines a request with no fields that declares no response type at all.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Logging;

public record EmitEmptyBatchCommand : IRequest;
