using System.Management.Automation;
using System.Security.Authentication;
using System.Security.Cryptography;
using Asp.Versioning;
using Asp.Versioning.ApiExplorer;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.SslCertificates;
using PrineMex.Utilities.Security;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.AspNetCore.Server.Kestrel.Https;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.EventLog;
using WebApiContrib.Core.Formatter.Protobuf;
using System.Security.Cryptography.X509Certificates;
using System.Threading.RateLimiting;
using Microsoft.AspNetCore.RateLimiting;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Net.Http.Headers;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;

namespace PrineMex.Api;

/// <summary>
/// Configures the ASP.NET Core Kestrel web server, API endpoints, rate limiting, Protobuf serialization, and API versioning for Miletra.
/// </summary>
public static partial class Configuration
{
    /// <summary>
    /// Configures the web application builder with Miletra-specific settings for Kestrel server, SSL/TLS, rate limiting, and API endpoints.
    /// </summary>
    /// <param name="webAppBuilder">The <see cref="WebApplicationBuilder"/> instance to configure.</param>
    /// <param name="assemblyFolder">The directory containing required SSL certificates and assemblies.</param>
    /// <returns>The configured <see cref="WebApplicationBuilder"/> instance.</returns>
    public static async Task<WebApplicationBuilder> ConfigureMiletraApis(this WebApplicationBuilder webAppBuilder, string assemblyFolder)
    {
        // Any failure in this block is logged and swallowed, so the builder is returned partly
        // configured instead of stopping startup.
        try
        {
            // This change is needed because the ASP.NET Core framework now requires that all input/output operations are performed asynchronously.
            // However, the internal SSL implementation is still performing output synchronously, which results in the response being empty. 
            // Once it performs output asynchronously,this tweak can be removed.
            // Source: https://github.com/aspnet/AspNetCore/issues/8211#issuecomment-574423766
            HttpsConnectionAdapterOptions httpsSettings = await GetHttpsSettings(assemblyFolder);
            webAppBuilder.WebHost.ConfigureKestrel(kestrelServerOptions =>
            {
                // Must stay true while the TLS layer writes synchronously, or responses come back
                // empty.
                kestrelServerOptions.AllowSynchronousIO = true;
                // Slow-loris defence: the minimum rate at which a request body
                // must arrive. Set ApiMinRequestBodyDataRateBytesPerSecond
                // to 0 (the default) to turn the minimum rate off.
                kestrelServerOptions.Limits.MinRequestBodyDataRate = RequestBodyRateLimitPolicy.FromSettings(
                    ConfigurationReader.GetDoubleSetting("ApiMinRequestBodyDataRateBytesPerSecond", 0d),
                    ConfigurationReader.GetIntSetting("ApiMinRequestBodyDataRateGracePeriodSeconds", 5));
                // Every endpoint gets the same certificate and protocol settings, so the HTTPS
                // settings must be fully resolved before Kestrel is configured.
                kestrelServerOptions.ConfigureEndpointDefaults(listenOptions => listenOptions.UseHttps(httpsSettings));
            });
            webAppBuilder.Services.AddOptions<MiletraApisOptions>();
            // A missing setting reads as 0 here, not as the default in MiletraApisOptions,
            // because the value is read straight from configuration.
            var port = webAppBuilder.Configuration.GetValue<int>("MiletraApis:" + nameof(MiletraApisOptions.ListenPort));
            webAppBuilder.WebHost.UseUrls($"https://*:{port}");

            var eventLogLevel = ConfigurationReader.GetEnumSetting<LogLevel>("EventLogLogLevel", LogLevel.Warning);
            // Only entries at or above the configured level reach the Windows Application log;
            // other logging providers are not filtered by this.
            webAppBuilder.Logging.AddEventLog(new EventLogSettings()
            {
                SourceName = webAppBuilder.Environment.ApplicationName, LogName = "Application",
                Filter = (_, level) => level >= eventLogLevel
            });

            webAppBuilder.Services
                .AddControllers(options =>
                {
                    // Maps the "protobuf" format name to the Protobuf media type so controllers
                    // can pick it by format.
                    options.FormatterMappings.SetMediaTypeMappingForFormat("protobuf", MediaTypeHeaderValue.Parse("application/x-protobuf"));
                })
                .AddProtobufFormatters()
                .AddApplicationPart(typeof(IMiletraApisMarker).Assembly);


            webAppBuilder.Services.AddTransient<ApiVersionCheckMiddleware>();

            webAppBuilder.Services.AddRateLimiter(options =>
            {
                // Every request shares the single "global" partition, so the permit limit caps
                // concurrent requests across all clients together.
                options.GlobalLimiter = PartitionedRateLimiter.Create<HttpContext, string>(_ =>
                    RateLimitPartition.GetConcurrencyLimiter("global", _ => new ConcurrencyLimiterOptions
                    {
                        PermitLimit = ConfigurationReader.GetIntSetting("ApiMaxConcurrentRequests", 10),
                        QueueLimit = ConfigurationReader.GetIntSetting("ApiRequestQueueLimit", 10_000),
                        QueueProcessingOrder = QueueProcessingOrder.OldestFirst
                    }));
                // Rejections answer 503 instead of 429, so clients treat them like the startup
                // rejection and retry.
                options.OnRejected = async (context, cancellationToken) =>
                {
                    context.HttpContext.Response.StatusCode = StatusCodes.Status503ServiceUnavailable;
                    await context.HttpContext.Response.WriteAsync("Too many requests. Please try again later.", cancellationToken);
                };
            });
            
            webAppBuilder.Services
                .AddApiVersioning(setup =>
                {
                    // Requests without a version header are treated as 1.1, the top of the range
                    // accepted by ApiVersionCheckMiddleware.
                    setup.DefaultApiVersion = new ApiVersion(1, 1);
                    setup.AssumeDefaultVersionWhenUnspecified = true;
                    setup.ReportApiVersions = true;
                    setup.ApiVersionReader = new HeaderApiVersionReader("api-version");
                })
                .AddApiExplorer(setup =>
                {
                    setup.GroupNameFormat = "'v'VVV";
                    setup.SubstituteApiVersionInUrl = true;
                });
        }
        catch (Exception e)
        {
            Logger.Error("Something went wrong while configuring the scanning data api.", e);
        }

        return webAppBuilder;
    }

    /// <summary>
    /// Retrieves the HTTPS settings for the Kestrel web server, including SSL certificate and protocol configuration.
    /// </summary>
    /// <param name="assemblyFolder">The directory containing SSL certificates.</param>
    /// <returns>An <see cref="HttpsConnectionAdapterOptions"/> instance configured for secure communication.</returns>
    private static async Task<HttpsConnectionAdapterOptions> GetHttpsSettings(string assemblyFolder)
    {
        // Only the exact string "1" enables the custom certificate; any other value uses the
        // generated one.
        var useCustomSslCertificate = ConfigurationReader.GetStringSetting("UseCustomSSLCertificate", "0") == "1";
        var certificateThumbprint = ConfigurationReader.GetStringSetting("CertificateThumbPrint");
        // A missing, duplicate or unreadable store certificate falls back to the generated
        // certificate instead of failing startup.
        var certificate = (useCustomSslCertificate && !string.IsNullOrWhiteSpace(certificateThumbprint))
            ? LoadCertFromStore(certificateThumbprint) ?? await GetMiletraCertificate(assemblyFolder)
            : await GetMiletraCertificate(assemblyFolder);
        
        return new HttpsConnectionAdapterOptions
        {
            SslProtocols = SslProtocols.Tls12 | SslProtocols.Tls13,
            ClientCertificateMode = ClientCertificateMode.NoCertificate,
            ServerCertificate = certificate,
            OnAuthenticate = (context, sslOptions) =>
            {
                // Renegotiation is turned off for every handshake; clients are never asked for a
                // certificate.
                sslOptions.AllowRenegotiation = false;
            }
        };
    }

    /// <summary>
    /// Loads the Miletra SSL certificate from the certificates folder.
    /// </summary>
    /// <param name="assemblyFolder">The folder containing the certificate.</param>
    /// <returns>The Miletra SSL certificate, generated first if it does not exist yet.</returns>
    private static async Task<X509Certificate2> GetMiletraCertificate(string assemblyFolder)
    {
        var certificatePath = Path.Combine(assemblyFolder, "certificates");
        const string certificateName = "miletra-server-communication";
        var fullPrivateKeyPath = Path.Combine(certificatePath, certificateName + ".pfx");
        // Must run before loading, since it creates the file or re-packs it with the password
        // returned here.
        var password = await SetupCommunicationCertificate(certificatePath, certificateName);
        return X509CertificateLoader.LoadPkcs12FromFile(fullPrivateKeyPath, password);
    }

    /// <summary>
    /// Loads an X.509 certificate from the machine's "My" certificate store based on the provided thumbprint.
    /// </summary>
    /// <param name="certificateThumbprint">he thumbprint of the certificate to load, which may include whitespace or control characters.</param>
    /// <returns>An <see cref="X509Certificate2"/> object representing the certificate if found; otherwise, <see langword="null"/> if no matching certificate is found or multiple certificates match the thumbprint.</returns>
    private static X509Certificate2? LoadCertFromStore(string certificateThumbprint)
    {
        X509Store? store = null;
        try
        {
            Logger.Info("Loading custom certificate. Thumbprint: " + certificateThumbprint);
            // Thumbprints pasted from certificate dialogs can carry spaces or invisible
            // characters; they are removed first because the exact-match search would miss
            // otherwise.
            certificateThumbprint = StripExtended(StripControlChars(Regex.Replace(certificateThumbprint, @"\s+", "")));
            store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            // OpenExistingOnly makes a missing store throw, which the catch turns into null.
            store.Open(OpenFlags.MaxAllowed | OpenFlags.OpenExistingOnly);
            X509Certificate2Collection certCollection = store.Certificates
                .Find(X509FindType.FindByThumbprint, certificateThumbprint, false);
            if (certCollection.Count == 0)
            {
                Logger.Info("No certificate with thumbprint <" + certificateThumbprint + ">  found!");
                return null;
            }

            // Several matches count as no match, so which certificate is served never depends on
            // store order.
            if (certCollection.Count > 1)
            {
                Logger.Info("Found multiple certificates with thumbprint <" + certificateThumbprint + "> !");
                return null;
            }

            return certCollection[0];
        }
        catch (Exception e)
        {
            Logger.Error("Something went wrong while trying to get the certificate with thumbprint=" + certificateThumbprint + ".",
                e);
            return null;
        }
        finally
        {
            store?.Close();
        }
    }

    /// <summary>
    /// Removes all characters that are not printable ASCII from the input string.
    /// </summary>
    /// <param name="arg">The string to process.</param>
    /// <returns>A new string containing only printable ASCII characters.</returns>
    private static string StripExtended(string arg)
    {
        StringBuilder sb = new StringBuilder(arg.Length);
        foreach (char c in arg)
        {
            var code = Convert.ToUInt16(c);
            //Allowed space till ~
            if (code is >= 32 and <= 126)
            {
                sb.Append(c);
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Removes control characters from the input string.
    /// </summary>
    /// <param name="arg">The string to process.</param>
    /// <returns>A new string with all control characters removed.</returns>
    private static string StripControlChars(string arg)
    {
        var chars = arg.ToCharArray();
        StringBuilder sb = new StringBuilder(arg.Length);
        foreach (var c in chars)
        {
            if (!char.IsControl(c))
            {
                sb.Append(c);
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Creates the certificates folder and sets up the communication certificate file if it doesn't already exist.
    /// </summary>
    /// <param name="certificatePath">The path to the certificates folder.</param>
    /// <param name="certificateName">The name(without extension) of the certificate.</param>
    /// <returns>the password for the communication certificate</returns>
    internal static async Task<string> SetupCommunicationCertificate(string certificatePath, string certificateName)
    {
        var fullPrivateKeyPath = Path.Combine(certificatePath, certificateName + ".pfx");
        var derivedPassword = DeriveCommCertificatePassword(certificateName);

        // First run: the certificate is created directly with the derived password, so no
        // re-packing is needed.
        if (!File.Exists(fullPrivateKeyPath))
        {
            await SslScriptGenerator.GenerateSslCertificate(certificatePath, certificateName, derivedPassword);
            return derivedPassword;
        }

        // Try the derived password first: it avoids a second probe on the
        // common (post-upgrade) path.
        try
        {
            // EphemeralKeySet keeps the probe from writing the private key to disk; the load is
            // only a password check.
            using var probe = X509CertificateLoader.LoadPkcs12FromFile(fullPrivateKeyPath, derivedPassword,
                keyStorageFlags: X509KeyStorageFlags.EphemeralKeySet);
            return derivedPassword;
        }
        catch (CryptographicException)
        {
            // fall through to legacy-password handling below
        }

        // Certificates created by earlier versions use the legacy password:
        // re-pack the existing certificate in place with the derived one. The
        // private key is never replaced, so a server and its agents keep the
        // same certificate.
        using var cert = X509CertificateLoader.LoadPkcs12FromFile(fullPrivateKeyPath,
            "<legacy-certificate-password>",
            keyStorageFlags: X509KeyStorageFlags.Exportable | X509KeyStorageFlags.EphemeralKeySet);
        // The directory is hardened before the re-packed private key is written into it.
        FilePermissionHelper.EnsureHardenedDirectory(certificatePath);
        // Writing to a side file and then moving it over the original means a failure mid-write
        // leaves the original certificate readable.
        var upgradedPath = fullPrivateKeyPath + ".upgrade";
        try
        {
            await File.WriteAllBytesAsync(upgradedPath, cert.Export(X509ContentType.Pfx, derivedPassword));
            File.Move(upgradedPath, fullPrivateKeyPath, overwrite: true);
        }
        finally
        {
            // After a successful move the side file no longer exists, so this deletion only runs
            // on failure.
            if (File.Exists(upgradedPath))
            {
                try { File.Delete(upgradedPath); }
                catch (Exception cleanupEx) when (cleanupEx is IOException or UnauthorizedAccessException)
                {
                    // Best effort; a leftover temporary file is not fatal.
                }
            }
        }
        return derivedPassword;
    }

    /// <summary>
    /// Derives the password of a communication certificate
    /// from its fixed public salt and its name.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "virtualization", Exclude = false)]
    private static string DeriveCommCertificatePassword(string certificateName)
    {
        byte[] salt =
        [
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        ];
        // The same certificate name always yields the same password, so every start opens the file
        // without storing the password.
        return Convert.ToBase64String(
            Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(certificateName), salt, 50_000,
                HashAlgorithmName.SHA256, 32));
    }

    /// <summary>
    /// Configures the Miletra API endpoints with middleware for API versioning, routing, and exception handling.
    /// </summary>
    /// <param name="webApp">The <see cref="WebApplication"/> instance to configure.</param>
    /// <returns>The configured <see cref="WebApplication"/> instance.</returns>
    public static WebApplication UseMiletraApis(this WebApplication webApp)
    {
        // Reject API requests while the service is still starting up, so
        // clients treat the error as transient and retry.
        webApp.UseMiddleware<ServiceReadinessMiddleware>();

        // Middleware order matters: readiness check first, then rate limiting, then the version
        // range check, then routing to controllers.
        try
        {
            webApp.UseRateLimiter();
            // The accepted range, 1.0 to 1.1, must match the ApiVersion attributes on the
            // controllers.
            webApp.UseMiddleware<ApiVersionCheckMiddleware>(new SemanticVersion(1, 0),
                new SemanticVersion(1, 1));
            webApp.UseRouting();
            webApp.MapControllers();
        }
        catch (Exception e)
        {
            Logger.Error("Something went wrong while starting the scanning data api.", e);
        }

        return webApp;
    }
}
