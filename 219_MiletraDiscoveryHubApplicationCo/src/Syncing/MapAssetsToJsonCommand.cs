/*
 * Request record whose response is a string, taking any enumerable sequence of Asset objects.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Model.OT;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record MapAssetsToJsonCommand(IEnumerable<Asset> Assets) : IRequest<string>;
