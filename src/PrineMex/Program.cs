// The scanning service's start (128 ships none): the shortest host that runs ServiceStart through DiContainer and
// serves 056's HTTPS API. Settings: PrineMex.dll.config (appSettings, connection string "miletra"), appsettings.json
// (MiletraApis:ListenAddress); the port is 128's SqlConfigurationSource's (appSetting ApiListenPort, else this server's
// tsysASServers.Listenport, else 9524), the one the start logs. log4net.config: the log files.
extern alias core;
using System.IO;
using System.Threading;
using log4net;
using log4net.Config;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using PrineMex;
using PrineMex.Api;
using PrineMex.IBL;

namespace Service;

public static class Program
{
    public static async Task Main(string[] args)
    {
        var baseDir = AppContext.BaseDirectory;
        var log4NetConfig = new FileInfo(Path.Combine(baseDir, "log4net.config"));
        if (log4NetConfig.Exists) XmlConfigurator.Configure(LogManager.GetRepository(typeof(Program).Assembly), log4NetConfig);
        else BasicConfigurator.Configure(LogManager.GetRepository(typeof(Program).Assembly));

        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = baseDir });
        builder.Configuration.Sources.Add(new PrineMex.Config.SqlConfigurationSource());
        builder.Host.UseWindowsService(o => o.ServiceName = "prinemex");
        DiContainer.Initialize(builder.Services);
        // 128's IScanConfig extends the core's: the core's callers (056, the job runner) get the same instance
        builder.Services.AddSingleton<core::PrineMex.BL.IScanConfig>(sp => sp.GetRequiredService<PrineMex.BL.IScanConfig>());
        builder.Services.AddSingleton<IServiceReadiness, ServiceReadiness>();
        builder.Services.AddHostedService<ServiceHost>();
        (await builder.ConfigureMiletraApis(baseDir)).RemoveEventLogOffWindows();
        // 056 listens on every address; the service here answers on the configured one (127.0.0.1 by default)
        var port = builder.Configuration.GetValue<int>("MiletraApis:ListenPort");
        builder.WebHost.UseUrls($"https://{builder.Configuration["MiletraApis:ListenAddress"] ?? "127.0.0.1"}:{port}");

        var app = builder.Build();
        DiContainer.SetServiceProvider(app.Services);
        app.UseMiletraApis();
        await app.RunAsync();
    }
}

/// <summary>Runs the service's start when the host starts (the API answers 503 until it is done) and its stop when the host stops.</summary>
public sealed class ServiceHost(IServiceStart serviceStart, IServiceReadiness readiness) : IHostedService
{
    private readonly CancellationTokenSource lifetime = new();

    // The host opens the API only after every hosted service has started: the start runs beside it
    public Task StartAsync(CancellationToken cancellationToken)
    {
        _ = Task.Run(async () =>
        {
            await serviceStart.StartSweeper(lifetime.Token);
            readiness.MarkReady();
        }, CancellationToken.None);
        return Task.CompletedTask;
    }

    public async Task StopAsync(CancellationToken cancellationToken)
    {
        readiness.MarkNotReady();
        lifetime.Cancel();
        await serviceStart.StopSweeper(cancellationToken);
    }
}
