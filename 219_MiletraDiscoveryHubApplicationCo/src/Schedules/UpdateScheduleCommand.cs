/*
 * Defines a request carrying one Schedule, implementing both the plain request interface and the
 * Result-typed one.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.Schedules;


public record UpdateScheduleCommand(Schedule Schedule) : IRequest, IRequest<Result>;
