/*
 * Defines a request with no parameters that expects a sequence of Schedule values, marked with
 * GenerateApiEndpoint under the name "get-all-schedules".
 */
using System.Collections.Generic;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Schedules;


[GenerateApiEndpoint("get-all-schedules", false, true)]
public record GetSchedulesQuery : IRequest<IEnumerable<Schedule>>;
