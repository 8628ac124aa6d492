/*
 * Request bundling new-version entries, a semantic version and service version infos; it declares
 * no response value.
 */
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Communication.CommunicationMessages;
using Miletra.Discovery.Model;
using Miletra.FluentResults;
using NuGet.Versioning;

namespace Miletra.Discovery.Hub.Application.Contracts.Update;

/// <summary>
/// Positional parameters are lower-case, so the generated properties keep these exact lower-case
/// names.
/// </summary>
public record ReportAvailableUpdatesCommand(
    List<NewVersionInfo> updateInfos,
    SemanticVersion currentVersionOfUpdateService,
    List<ServiceVersionInfo> versionInfos) : IRequest;
