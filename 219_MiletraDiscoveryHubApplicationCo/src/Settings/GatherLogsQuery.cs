/*
 * Parameterless query record whose only declared reply type is a string.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Settings;

public record GatherLogsQuery() : IRequest<string>;
