/*
 * Defines a request with a name and a nullable schedule Guid, expecting a bool.
 */
using System;
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Schedules;

public record IsScheduleNameInUseQuery(string Name, Guid? ScheduleIdToExclude) : IRequest<bool>;
