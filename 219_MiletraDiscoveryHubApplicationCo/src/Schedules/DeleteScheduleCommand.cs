/*
 * Defines a request naming one schedule by Guid, typed both plainly and to Result.
 */
using System;
using Miletra.Discovery.Common.Messaging;
using Miletra.FluentResults;

namespace Miletra.Discovery.Hub.Application.Contracts.Schedules;


public record DeleteScheduleCommand(Guid ScheduleId) : IRequest, IRequest<Result>;
