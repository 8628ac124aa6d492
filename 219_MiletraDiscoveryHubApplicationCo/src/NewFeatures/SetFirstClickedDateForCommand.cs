/*
 * Request message that names a feature by string and declares no result type.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.NewFeatures;

public record SetFirstClickedDateForCommand(string FeatureName) : IRequest;
