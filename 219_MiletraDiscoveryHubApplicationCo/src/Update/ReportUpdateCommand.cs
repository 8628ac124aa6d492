/*
 * Request wrapping a single UpdateProgress value; it declares no response value.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.Update;

public record ReportUpdateCommand(UpdateProgress UpdateProgress) : IRequest;
