// The hub's HTTP endpoints, standing in for the missing endpoint generator that reads [GenerateApiEndpoint]:
//   POST /api/{endpoint name}          every request type of the contracts that carries the attribute;
//   POST /api/messages/{message type}  every other request type of the contracts that has a consumer (e.g. the
//                                      sensors' CreateOrUpdateSensorCommand, which carries no attribute).
// The JSON body is the request (an empty body is an empty request); it is sent through the mediator and its consumer's
// Result comes back: 200 {isSuccess, value} or 400 {isSuccess, errors}. A request type without a consumer answers 501.
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using MassTransit;
using MassTransit.Mediator;
using Miletra.Discovery.Common.Converters.JsonConverters;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Attributes;
using Microsoft.AspNetCore.Http.Json;
using Microsoft.Extensions.Options;

namespace Miletra.Discovery.Hub.Host;

public static class HubEndpoints
{
    public static void Configure(JsonSerializerOptions options)
    {
        options.Converters.Add(new IPAddressJsonConverter());
        options.Converters.Add(new PhysicalAddressJsonConverter());
        options.Converters.Add(new IPAddressRangeJsonConverter());
        options.Converters.Add(new JsonStringEnumConverter());
        options.ReferenceHandler = ReferenceHandler.IgnoreCycles;
        options.IncludeFields = true;   // a (int, int) answer
    }

    public static void MapHubEndpoints(this IEndpointRouteBuilder app, Assembly consumerAssembly)
    {
        var handled = consumerAssembly.GetTypes()
            .Where(t => t is { IsClass: true, IsAbstract: false })
            .SelectMany(t => t.GetInterfaces())
            .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IConsumer<>))
            .Select(i => i.GetGenericArguments()[0])
            .ToHashSet();

        foreach (var type in typeof(GenerateApiEndpointAttribute).Assembly.GetTypes().Where(IsRequest))
        {
            var attribute = type.GetCustomAttribute<GenerateApiEndpointAttribute>();
            if (attribute is not null)
                Map(app, "/api/" + attribute.EndpointName, type, handled.Contains(type));
            else if (handled.Contains(type))
                Map(app, "/api/messages/" + type.Name, type, true);
        }
    }

    private static bool IsRequest(Type type) => type.GetInterfaces().Any(i => i == typeof(IRequest) || (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IRequest<>)));

    private static void Map(IEndpointRouteBuilder app, string route, Type requestType, bool hasConsumer)
    {
        // A message that is both IRequest and IRequest<T> is answered with a plain Result.
        var responseType = requestType.GetInterfaces().Contains(typeof(IRequest))
            ? null
            : requestType.GetInterfaces().First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IRequest<>)).GetGenericArguments()[0];
        var dispatch = responseType is null
            ? typeof(HubEndpoints).GetMethod(nameof(Send), BindingFlags.NonPublic | BindingFlags.Static)!.MakeGenericMethod(requestType)
            : typeof(HubEndpoints).GetMethod(nameof(Request), BindingFlags.NonPublic | BindingFlags.Static)!.MakeGenericMethod(requestType, responseType);

        app.MapPost(route, async (HttpContext http, IMediator mediator, IOptions<JsonOptions> json) =>
        {
            if (!hasConsumer)
                return Results.Json(new { isSuccess = false, errors = new[] { $"No handler for {requestType.Name}" } }, statusCode: 501);
            object request;
            try
            {
                using var reader = new StreamReader(http.Request.Body);
                var body = await reader.ReadToEndAsync(http.RequestAborted);
                request = JsonSerializer.Deserialize(string.IsNullOrWhiteSpace(body) ? "{}" : body, requestType, json.Value.SerializerOptions);
            }
            catch (Exception e) when (e is JsonException or NotSupportedException)
            {
                return Results.BadRequest(new { isSuccess = false, errors = new[] { e.Message } });
            }
            return await (Task<IResult>)dispatch.Invoke(null, [mediator, request, http.RequestAborted])!;
        });
    }

    private static async Task<IResult> Send<TRequest>(IMediator mediator, TRequest request, CancellationToken cancellationToken)
        where TRequest : class, IRequest
    {
        var result = await mediator.Request(request, null, cancellationToken);
        return result.IsSuccess
            ? Results.Ok(new { isSuccess = true })
            : Results.BadRequest(new { isSuccess = false, errors = result.Errors.Select(e => e.Message) });
    }

    private static async Task<IResult> Request<TRequest, TResponse>(IMediator mediator, TRequest request, CancellationToken cancellationToken)
        where TRequest : class, IRequest<TResponse>
    {
        var result = await mediator.Request<TRequest, TResponse>(request, null, cancellationToken);
        return result.IsSuccess
            ? Results.Ok(new { isSuccess = true, value = result.ValueOrDefault })
            : Results.BadRequest(new { isSuccess = false, errors = result.Errors.Select(e => e.Message) });
    }
}
