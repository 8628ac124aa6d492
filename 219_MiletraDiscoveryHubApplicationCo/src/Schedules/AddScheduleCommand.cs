/*
 * Defines a request that carries one Schedule and expects a Schedule back.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Contracts.Schedules;

public record AddScheduleCommand(Schedule Schedule) : IRequest<Schedule>;
