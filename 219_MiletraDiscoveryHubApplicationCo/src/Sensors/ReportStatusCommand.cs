/*
 * Request wrapping a StatusReport; its only declared reply type is PollingMessageModel, not
 * Result.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Communication.CommunicationMessages;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors;

public record ReportStatusCommand(StatusReport StatusReport) : IRequest<PollingMessageModel>;
