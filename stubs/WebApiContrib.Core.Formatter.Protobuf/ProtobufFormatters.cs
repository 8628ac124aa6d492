// Stand-in for WebApiContrib.Core.Formatter.Protobuf: AddProtobufFormatters() adds an input and an output formatter
// for "application/x-protobuf" that (de)serialize with protobuf-net.
using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Net.Http.Headers;
using ProtoBuf.Meta;

namespace WebApiContrib.Core.Formatter.Protobuf;

public static class ProtobufFormatterExtensions
{
    public const string MediaType = "application/x-protobuf";

    public static IMvcBuilder AddProtobufFormatters(this IMvcBuilder builder)
    {
        builder.AddMvcOptions(o =>
        {
            o.InputFormatters.Insert(0, new ProtobufInputFormatter());
            o.OutputFormatters.Insert(0, new ProtobufOutputFormatter());
        });
        return builder;
    }
}

public class ProtobufInputFormatter : InputFormatter
{
    public ProtobufInputFormatter() => SupportedMediaTypes.Add(MediaTypeHeaderValue.Parse(ProtobufFormatterExtensions.MediaType));

    public override async Task<InputFormatterResult> ReadRequestBodyAsync(InputFormatterContext context)
    {
        // protobuf-net reads synchronously: buffer the body first
        using var buffer = new MemoryStream();
        await context.HttpContext.Request.Body.CopyToAsync(buffer);
        buffer.Position = 0;
        return await InputFormatterResult.SuccessAsync(RuntimeTypeModel.Default.Deserialize(buffer, null, context.ModelType));
    }
}

public class ProtobufOutputFormatter : OutputFormatter
{
    public ProtobufOutputFormatter() => SupportedMediaTypes.Add(MediaTypeHeaderValue.Parse(ProtobufFormatterExtensions.MediaType));

    public override async Task WriteResponseBodyAsync(OutputFormatterWriteContext context)
    {
        using var buffer = new MemoryStream();
        RuntimeTypeModel.Default.Serialize(buffer, context.Object);
        buffer.Position = 0;
        await buffer.CopyToAsync(context.HttpContext.Response.Body);
    }
}
