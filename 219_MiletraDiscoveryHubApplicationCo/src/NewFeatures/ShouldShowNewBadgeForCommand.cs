/*
 * Request message that names a feature by string and is answered with a bool.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.NewFeatures;

public record ShouldShowNewBadgeForCommand(string FeatureName) : IRequest<bool>;
