/*
 * Defines a request carrying one raw string and expecting a list of strings back.
 */
using System.Collections.Generic;
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.ScanTargets;


public record ImportScanTargetsCommand(string ScanTargetsToImportRaw) : IRequest<List<string>>;
