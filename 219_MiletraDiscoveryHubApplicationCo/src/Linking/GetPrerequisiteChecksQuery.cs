/*
 * Declares a parameterless request whose response is a list of IPrerequisiteCheck entries.
 */
using System.Collections.Generic;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.Syncing;

namespace Miletra.Discovery.Hub.Application.Contracts.Linking;

public record GetPrerequisiteChecksQuery : IRequest<List<IPrerequisiteCheck>>;
