/*
 * Request record carrying two strings and declaring no response, compared by value.
 */
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Contracts.Syncing;

public record GenerateAndSaveMiletraSiteCertificateCommand(string AccessToken, string InstallKey) : IRequest;
