/*
 * Defines a request carrying one schedule Guid and expecting a bool answer.
 */
using System;
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Schedules;

public record IsScheduleInUseQuery(Guid ScheduleId) : IRequest<bool>;
