/*
 * Request wrapping StartInfo; unlike the stop request, its reply is a PollingMessageModel.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Communication.CommunicationMessages;

namespace Miletra.Discovery.Hub.Application.Contracts.Sensors;

public record SendStartCommand(StartInfo StartInfo) : IRequest<PollingMessageModel>;
