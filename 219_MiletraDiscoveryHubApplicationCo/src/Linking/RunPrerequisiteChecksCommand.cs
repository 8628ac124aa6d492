/*
 * Request carrying a sequence of prerequisite checks, whose reply is typed as a list of checks.
 */
namespace Miletra.Discovery.Hub.Application.Contracts.Linking;

using System.Collections.Generic;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.Syncing;

public record RunPrerequisiteChecksCommand(IEnumerable<IPrerequisiteCheck> PrerequisiteChecks) : IRequest<List<IPrerequisiteCheck>>;
