/*
 * Argument-free request message; its handler, reached through the messaging layer, replies with an
 * int.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Devices;

public record CleanUpApiScanResultsCommand() : IRequest<int>;
