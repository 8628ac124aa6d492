/*
 * Fieldless request record whose response type is InstalledProductType from BuildInformation.
 */
using Miletra.Discovery.Common.BuildInformation;
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Settings;

public record GetProductTypeQuery : IRequest<InstalledProductType>;
