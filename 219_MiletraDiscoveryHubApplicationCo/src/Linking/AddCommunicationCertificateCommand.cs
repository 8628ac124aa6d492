/*
 * Request carrying raw certificate bytes, usable untyped or expecting a Result.
 */
namespace Miletra.Discovery.Hub.Application.Contracts.Linking;
using Miletra.Discovery.Common.Messaging;
using Miletra.FluentResults;

/// <summary>
/// Record equality compares CertBytes by array reference, so equal byte contents alone don't make
/// two commands equal.
/// </summary>
public record AddCommunicationCertificateCommand(byte[] CertBytes) : IRequest, IRequest<Result>;
