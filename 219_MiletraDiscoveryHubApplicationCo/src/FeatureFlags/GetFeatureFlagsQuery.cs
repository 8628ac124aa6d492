/*
 * Declares a parameterless, field-free query record whose IRequest<string> type makes its response
 * a string.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.FeatureFlags;

public record GetFeatureFlagsQuery : IRequest<string>;
