using System.Net;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using PrineMex.Api;

namespace PrineMex.Api.Tests;

/// <summary>The API as the service sets it up (ConfigureMiletraApis/UseMiletraApis), on a random port of 127.0.0.1.</summary>
public sealed class ApiPipelineTests : IAsyncLifetime
{
    private readonly string folder = Directory.CreateTempSubdirectory("prinemex-api").FullName;
    private WebApplication app;
    private HttpClient client;
    private IServiceReadiness readiness;

    public async Task InitializeAsync()
    {
        var builder = WebApplication.CreateBuilder();
        builder.Services.AddSingleton<IServiceReadiness, ServiceReadiness>();
        (await builder.ConfigureMiletraApis(folder)).RemoveEventLogOffWindows();
        builder.WebHost.UseUrls("https://127.0.0.1:0");
        app = builder.Build();
        app.UseMiletraApis();
        await app.StartAsync();
        readiness = app.Services.GetRequiredService<IServiceReadiness>();
        client = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = (_, _, _, _) => true }) { BaseAddress = new Uri(app.Urls.First()) };
    }

    public async Task DisposeAsync()
    {
        client.Dispose();
        await app.StopAsync();
        await app.DisposeAsync();
        Directory.Delete(folder, true);
    }

    private Task<HttpResponseMessage> Get(string version)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, "/no-such-route");
        if (version != null) request.Headers.Add("api-version", version);
        return client.SendAsync(request);
    }

    [Fact]
    public async Task AnswersWith503UntilReadyOverTheGeneratedCertificate()
    {
        var response = await Get("1.1");
        Assert.Equal(HttpStatusCode.ServiceUnavailable, response.StatusCode);
        Assert.InRange(int.Parse(response.Headers.GetValues("Retry-After").Single()), 30, 45);
        Assert.True(File.Exists(Path.Combine(folder, "certificates", "miletra-server-communication.pfx")));

        readiness.MarkReady();
        Assert.Equal(HttpStatusCode.NotFound, (await Get("1.1")).StatusCode);
        readiness.MarkNotReady();
        Assert.Equal(HttpStatusCode.ServiceUnavailable, (await Get("1.1")).StatusCode);
    }

    [Theory]
    [InlineData("1.0", HttpStatusCode.NotFound)]
    [InlineData("1.1", HttpStatusCode.NotFound)]
    [InlineData("2.0", HttpStatusCode.UpgradeRequired)]
    [InlineData("0.9", HttpStatusCode.UpgradeRequired)]
    [InlineData("not-a-version", HttpStatusCode.NotFound)]
    [InlineData(null, HttpStatusCode.NotFound)]
    public async Task AcceptsApiVersionsFrom10To11(string version, HttpStatusCode expected)
    {
        readiness.MarkReady();
        Assert.Equal(expected, (await Get(version)).StatusCode);
    }
}
