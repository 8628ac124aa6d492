/*
 * Starts the auto-update program as a Windows service host. Main first points the working
 * directory and APP_BASE_DIRECTORY at the executable folder, then makes sure the user settings
 * file exists. It then builds the host with appsettings.json and the user file layered on top,
 * sets up Serilog from that configuration, registers the application's services and runs until the
 * service stops.
 */
using System.Runtime.Versioning;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Serilog;
using Miletra.OnPremise.AutoUpdate.Configuration;

namespace Miletra.OnPremise.AutoUpdate;

[SupportedOSPlatform("windows")]
public static class Program
{
    public static async Task Main(string[] args)
    {
        var serviceDirectory = AppContext.BaseDirectory;
        Environment.CurrentDirectory = serviceDirectory;
        Environment.SetEnvironmentVariable("APP_BASE_DIRECTORY", serviceDirectory);

        // Runs after the directory change so the relative path creates the file beside the
        // executable.
        await EnsureUserConfigurationAsync();

        var builder = Host.CreateDefaultBuilder(args)
            .ConfigureAppConfiguration((context, configuration) =>
            {
                configuration
                    .AddJsonFile("appsettings.json", optional: false, reloadOnChange: true)
                    .AddJsonFile("appsettings.user.json", optional: true, reloadOnChange: true);

                // The logger is built once from the configuration as it stands here; later file
                // reloads do not rebuild it.
                Log.Logger = new LoggerConfiguration()
                    .ReadFrom.Configuration(configuration.Build())
                    .CreateLogger();
            })
            .UseWindowsService(options =>
            {
                options.ServiceName = "Miletra Auto-update";
            });

        Configuration.Configuration.ConfigureApplication(builder);

        builder.UseSerilog();

        using var host = builder.Build();

        Log.Logger.Information(
                $"Logging started (Auto-update version: {System.Reflection.Assembly.GetExecutingAssembly().GetName().Version}).");
        await host.RunAsync();
    }

    private static async Task EnsureUserConfigurationAsync()
    {
        if (File.Exists("appsettings.user.json")) return;
        // Writes an empty JSON object so the file parses as valid JSON when the host loads it.
        await File.WriteAllTextAsync("appsettings.user.json", "{\n\n}");
    }
}
