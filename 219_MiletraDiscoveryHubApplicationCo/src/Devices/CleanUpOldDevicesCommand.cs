/*
 * Argument-free request message; like the scan-results cleanup request, its handler replies with
 * an int.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Devices;

public record CleanUpOldDevicesCommand() : IRequest<int>;
