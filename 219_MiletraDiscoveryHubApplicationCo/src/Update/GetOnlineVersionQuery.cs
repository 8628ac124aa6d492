/*
 * Parameterless query record whose declared response is a list of ServiceVersionInfo.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Update;

public record GetOnlineVersionQuery() : IRequest<List<ServiceVersionInfo>>;
