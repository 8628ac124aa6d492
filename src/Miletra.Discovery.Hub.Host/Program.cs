// The discovery hub's start (missing from the first commit): a web host on the address the "Hub:Url" setting gives
// (127.0.0.1), with the hub's database (HubContext on SQLite, created from the model), the MassTransit mediator with the
// hub application's consumers, and the hub's HTTP endpoints (HubEndpoints).
using MassTransit;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Miletra.Discovery.Hub.Application.Configuration;
using Miletra.Discovery.Hub.Host;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Hub.Persistence.HubConfig;
using Miletra.Discovery.Hub.Persistence.Utils;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls(builder.Configuration["Hub:Url"] ?? "http://127.0.0.1:5280");

// A relative database file lies beside the program.
var database = new SqliteConnectionStringBuilder(builder.Configuration.GetConnectionString("Hub") ?? "Data Source=hub.db");
database.DataSource = Path.Combine(AppContext.BaseDirectory, database.DataSource);
var connectionString = database.ConnectionString;
var cipher = new SqlCipherInterceptor(builder.Configuration.GetValue<Guid>("ApplicationSettings:HubId"), connectionString);
builder.Services.AddSingleton<ISqliteConnectionFactory>(cipher);
builder.Services.AddDbContextFactory<HubContext>(o => o.UseSqlite(connectionString).AddInterceptors(cipher));
builder.Services.AddSingleton<IScanConfigurationWatcher, ScanConfigurationWatcher>();
builder.Services.AddSingleton<IHubConfigWatcher, HubConfigWatcher>();
builder.Services.AddTransient<IScanConfigurationRepository, ScanConfigurationRepository>();
builder.Services.AddHubApplication(builder.Configuration);
builder.Services.AddMediator(cfg => cfg.AddConsumers(typeof(ConfigureApplication).Assembly, typeof(Miletra.Discovery.Update.Application.Consumers.ExecuteSelfUpdate).Assembly));
builder.Services.AddDiscoveryUpdate(builder.Configuration);
builder.Services.ConfigureHttpJsonOptions(o => HubEndpoints.Configure(o.SerializerOptions));

var app = builder.Build();
await using (var context = await app.Services.GetRequiredService<IDbContextFactory<HubContext>>().CreateDbContextAsync())
    await context.Database.EnsureCreatedAsync();
app.MapHubEndpoints(typeof(ConfigureApplication).Assembly);
app.Run();

public partial class Program;
