/*
 * Fieldless request record with no response type, so all instances compare equal.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Settings;

public record CleanCloudSettingsCommand : IRequest;
