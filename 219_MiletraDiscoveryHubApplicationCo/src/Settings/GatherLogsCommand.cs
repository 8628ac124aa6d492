/*
 * Fieldless request record whose generic argument declares a string response.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Settings;

public record GatherLogsCommand: IRequest<string>;
