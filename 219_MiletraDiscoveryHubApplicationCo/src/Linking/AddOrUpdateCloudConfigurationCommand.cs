/*
 * Request carrying a CloudConfiguration, declared both as a plain request and as one yielding a
 * Result.
 */
namespace Miletra.Discovery.Hub.Application.Contracts.Linking;

using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;
using Miletra.FluentResults;

public record AddOrUpdateCloudConfigurationCommand(CloudConfiguration Config) : IRequest, IRequest<Result>;
