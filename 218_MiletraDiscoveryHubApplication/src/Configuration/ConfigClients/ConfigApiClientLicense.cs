/*
 * Checks a license by passing a gRPC delegate and a REST delegate to the supplied
 * ExecuteWithFallbackAsync, which maps a gRPC reply to the result model with ToModel. The gRPC
 * delegate turns a reply that reports failure into a failed result, and the REST delegate looks up
 * the config API URL through the mediator before calling.
 */
using Grpc.Core;
using grpc.config.v1.License;
using Miletra.Config.Api.Client;
using Miletra.Config.Api.Client.Model;
using Miletra.Discovery.Hub.Application.Configuration.ConfigClients.Interfaces;
using Miletra.Discovery.Hub.Application.Configuration.Model;
using Miletra.Discovery.Hub.Application.Contracts.ScanConfig;
using Miletra.Discovery.Common.Logging;
using Miletra.FluentResults;
using MassTransit;
using MassTransit.Mediator;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Timeout;
using System;
using System.Threading;
using System.Threading.Tasks;
using Miletra.Discovery.Common.Messaging;

namespace Miletra.Discovery.Hub.Application.Configuration.ConfigClients
{
    public class ConfigApiClientLicense : IConfigApiClientLicense
    {
        private readonly IGrpcLicenseService _grpcService;

        private readonly IConfigApiClient _restService;

        private readonly ILogger<ConfigApiClientLicense> _logger;

        private readonly IMediator _mediator;

        public ConfigApiClientLicense(IGrpcLicenseService grpcService, IConfigApiClient restService, ILogger<ConfigApiClientLicense> logger, IMediator mediator)
        {
            _grpcService = grpcService;
            _restService = restService;
            _logger = logger;
            _mediator = mediator;
        }

        public async Task<Result<CheckLicenseResult>> CheckLicense(CheckLicenseRequest request, string token, IConfigApiClientService<CheckLicenseRequest, CheckLicenseReply, CheckLicenseResult> configApiClientService, CancellationToken cancellationToken)
        {
            return await configApiClientService.ExecuteWithFallbackAsync(request, reply => reply.ToModel(), async r =>
            {
                _logger.LogDebug("Delegating check license request to gRPC service");
                var reply = await _grpcService.CheckLicense(r);
                // The reply's ResultInfo decides success, so a reply that reports failure becomes
                // a failed result carrying its error messages.
                return reply.ResultInfo.IsSuccess ? Result.Ok(reply) : Result.Fail<CheckLicenseReply>(reply.ResultInfo.ErrorMessages);
            }, async (r, c) =>
            {
                _logger.LogDebug("Delegating check license request to REST service");

                // The URL is fetched on every REST call and uses the token c handed to this
                // delegate, not the outer cancellationToken.
                var apiUrlResult = await _mediator.Request<GetConfigApiUrlQuery, string>(new GetConfigApiUrlQuery(), default, c);
                // Only the REST path uses the caller's token; the gRPC call receives just the
                // request.
                var response = await _restService.CheckLicense(r, token, apiUrlResult.Value, c);
                return response;
            }, Constants.Grpc.OperationNames.CheckLicense, cancellationToken);
        }
    }
}
