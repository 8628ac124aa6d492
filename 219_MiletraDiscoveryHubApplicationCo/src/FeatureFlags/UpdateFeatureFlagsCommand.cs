/*
 * Request message carrying feature flags as one string, with no result.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.FeatureFlags;

public record UpdateFeatureFlagsCommand(string featureFlags) : IRequest;
