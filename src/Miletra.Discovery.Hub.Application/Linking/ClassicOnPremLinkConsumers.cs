// Missing product code: consumers of the hub's linking messages to a classic on-premises scanning server (219 Linking). The
// hub asks the server to link (POST /link-request {hubId, hubName, linkKey}, with a random key made for each request), polls
// its state (/link-status: 403 waiting for approval, 410 revoked, 401 unlinked, 200 {statusCode} = the status sealed with
// AES-GCM under SHA-256 of the link key, base64 of nonce|cipher|tag) and unlinks (/unlink-request). The server's TLS
// certificate must be one given by AddCommunicationCertificateCommand; the hub's name is its computer's name.
using System.Net;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Linking;
using Miletra.Discovery.Hub.Application.Contracts.Options;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model;
using Miletra.Discovery.Model.Certificate;

namespace Miletra.Discovery.Hub.Application.Linking;

internal static class ClassicOnPrem
{
    public static async Task<ClassicOnPremConfiguration> GetAsync(HubContext dbContext, CancellationToken cancellationToken)
        => await dbContext.ClassicOnPremConfigurations.FirstOrDefaultAsync(cancellationToken)
           ?? dbContext.ClassicOnPremConfigurations.Add(new ClassicOnPremConfiguration { Id = Guid.NewGuid() }).Entity;

    /// <summary>Posts to the scanning server over TLS, trusting only the stored communication certificates.</summary>
    public static async Task<Result<(HttpStatusCode Status, string Body)>> PostAsync(HubContext dbContext, ClassicOnPremConfiguration config,
        string route, object body, CancellationToken cancellationToken)
    {
        if (string.IsNullOrEmpty(config.Address))
            return Result.Fail("No scanning server address configured");
        var trusted = await dbContext.MiletraSiteCommunicationCertificates.Select(c => c.CertificateData).ToListAsync(cancellationToken);
        using var client = new HttpClient(new HttpClientHandler
        {
            ServerCertificateCustomValidationCallback = (_, certificate, _, _) => certificate != null && trusted.Any(t => t.AsSpan().SequenceEqual(certificate.RawData))
        });
        client.DefaultRequestHeaders.Add("api-version", "1.1");
        try
        {
            using var response = await client.PostAsJsonAsync(config.Address.TrimEnd('/') + route, body, cancellationToken);
            return (response.StatusCode, await response.Content.ReadAsStringAsync(cancellationToken));
        }
        catch (HttpRequestException e)
        {
            return Result.Fail(new ExceptionalError($"Scanning server {config.Address} not reached: {e.InnerException?.Message ?? e.Message}", e));
        }
    }

    /// <summary>Seals text for the scanning server as it seals the link status: AES-GCM, base64 of nonce|cipher|tag.</summary>
    public static string Seal(string linkKey, string text)
    {
        var plain = Encoding.UTF8.GetBytes(text);
        var data = new byte[28 + plain.Length];
        RandomNumberGenerator.Fill(data.AsSpan(0, 12));
        using var aes = new AesGcm(SHA256.HashData(Encoding.UTF8.GetBytes(linkKey)), 16);
        aes.Encrypt(data.AsSpan(0, 12), plain, data.AsSpan(12, plain.Length), data.AsSpan(12 + plain.Length));
        return Convert.ToBase64String(data);
    }

    public static string Open(string linkKey, string sealedText)
    {
        var data = Convert.FromBase64String(sealedText);
        if (data.Length < 28) throw new CryptographicException("The status is too short.");
        var plain = new byte[data.Length - 28];
        using var aes = new AesGcm(SHA256.HashData(Encoding.UTF8.GetBytes(linkKey)), 16);
        aes.Decrypt(data.AsSpan(0, 12), data.AsSpan(12, plain.Length), data.AsSpan(data.Length - 16), plain);
        return Encoding.UTF8.GetString(plain);
    }
}

public class GetClassicOnPremConfigurationConsumer(HubContext dbContext) : Consumer<GetClassicOnPremConfigurationQuery, ClassicOnPremConfiguration>
{
    protected override async Task<Result<ClassicOnPremConfiguration>> Consume(GetClassicOnPremConfigurationQuery message, CancellationToken cancellationToken)
        => await ClassicOnPrem.GetAsync(dbContext, cancellationToken);
}

/// <summary>Sets the scanning server's address; the link's own fields stay the hub's.</summary>
public class UpdateClassicOnPremConfigurationConsumer(HubContext dbContext) : Consumer<UpdateClassicOnPremConfigurationCommand>
{
    protected override async Task<Result> Consume(UpdateClassicOnPremConfigurationCommand message, CancellationToken cancellationToken)
    {
        (await ClassicOnPrem.GetAsync(dbContext, cancellationToken)).Address = message.Config?.Address;
        await dbContext.SaveChangesAsync(cancellationToken);
        return Result.Ok();
    }
}

public class AddCommunicationCertificateConsumer(HubContext dbContext, ILogger<AddCommunicationCertificateConsumer> logger) : Consumer<AddCommunicationCertificateCommand>
{
    protected override async Task<Result> Consume(AddCommunicationCertificateCommand message, CancellationToken cancellationToken)
    {
        MiletraSiteCommunicationCertificate stored;
        try
        {
            using var certificate = X509CertificateLoader.LoadCertificate(message.CertBytes ?? []);
            stored = new MiletraSiteCommunicationCertificate
            {
                Id = Guid.NewGuid(), Name = certificate.Subject, NotBefore = certificate.NotBefore, NotAfter = certificate.NotAfter, CertificateData = certificate.RawData
            };
        }
        catch (CryptographicException e) { return Result.Fail(new ExceptionalError("Not a certificate", e)); }
        dbContext.MiletraSiteCommunicationCertificates.Add(stored);
        await dbContext.SaveChangesAsync(cancellationToken);
        logger.LogInformation("Communication certificate {Subject} added", stored.Name);
        return Result.Ok();
    }
}

/// <summary>Asks the scanning server (Domain, when given, becomes its address) to link this hub with a new link key.</summary>
public class TrySendLinkRequestToClassicOnPremConsumer(HubContext dbContext, IOptions<ApplicationSettings> settings, ILogger<TrySendLinkRequestToClassicOnPremConsumer> logger)
    : Consumer<TrySendLinkRequestToClassicOnPremCommand, ClassicOnPremConfiguration>
{
    protected override async Task<Result<ClassicOnPremConfiguration>> Consume(TrySendLinkRequestToClassicOnPremCommand message, CancellationToken cancellationToken)
    {
        var config = await ClassicOnPrem.GetAsync(dbContext, cancellationToken);
        if (!string.IsNullOrEmpty(message.Domain))
            config.Address = message.Domain.Contains("://") ? message.Domain : "https://" + message.Domain;
        var linkKey = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
        var answer = await ClassicOnPrem.PostAsync(dbContext, config, "/link-request",
            new { hubId = settings.Value.HubId, hubName = Environment.MachineName, linkKey }, cancellationToken);
        var sent = answer.IsSuccess && answer.Value.Status == HttpStatusCode.OK;
        if (sent)
            (config.LinkKey, config.LinkStatus, config.ServerName) = (linkKey, ClassicOnPremLinkStatus.ApprovalReq, null);
        await dbContext.SaveChangesAsync(cancellationToken);   // the address given is kept either way
        if (sent)
        {
            logger.LogInformation("Link request sent to {Address}", config.Address);
            return config;
        }
        logger.LogWarning("Link request to {Address} refused: {Answer}", config.Address, answer.IsFailed ? answer.Errors[0].Message : answer.Value);
        return answer.IsFailed ? answer.ToResult() : Result.Fail($"The scanning server refused the link request: HTTP {(int)answer.Value.Status} {answer.Value.Body}");
    }
}

/// <summary>Reads the link's state from the scanning server and keeps it (with the server's name once linked).</summary>
public class TryGetLinkStatusFromClassicOnPremConsumer(HubContext dbContext, IOptions<ApplicationSettings> settings, ILogger<TryGetLinkStatusFromClassicOnPremConsumer> logger)
    : Consumer<TryGetLinkStatusFromClassicOnPremCommand, ClassicOnPremConfiguration>
{
    protected override async Task<Result<ClassicOnPremConfiguration>> Consume(TryGetLinkStatusFromClassicOnPremCommand message, CancellationToken cancellationToken)
    {
        var config = await ClassicOnPrem.GetAsync(dbContext, cancellationToken);
        var answer = await ClassicOnPrem.PostAsync(dbContext, config, "/link-status", new { hubId = settings.Value.HubId }, cancellationToken);
        if (answer.IsFailed)
            return answer.ToResult();
        switch (answer.Value.Status)
        {
            case HttpStatusCode.OK:
                try
                {
                    var sealedStatus = JsonDocument.Parse(answer.Value.Body).RootElement.GetProperty("statusCode").GetString();
                    var status = JsonDocument.Parse(ClassicOnPrem.Open(config.LinkKey ?? "", sealedStatus)).RootElement;
                    config.LinkStatus = (ClassicOnPremLinkStatus)status.GetProperty("LinkStatus").GetInt32();
                    config.ServerName = status.GetProperty("ServerName").GetString();
                }
                catch (Exception e) when (e is JsonException or KeyNotFoundException or FormatException or CryptographicException)
                {
                    logger.LogWarning("Link status from {Address} could not be read: {Error}", config.Address, e.Message);
                    return Result.Fail(new ExceptionalError("The scanning server's link status could not be read", e));
                }
                break;
            case HttpStatusCode.Forbidden: config.LinkStatus = ClassicOnPremLinkStatus.ApprovalReq; break;
            case HttpStatusCode.Gone: config.LinkStatus = ClassicOnPremLinkStatus.Disabled; break;
            case HttpStatusCode.Unauthorized: config.LinkStatus = ClassicOnPremLinkStatus.Unlinked; break;
            default: return Result.Fail($"The scanning server answered the link status with HTTP {(int)answer.Value.Status} {answer.Value.Body}");
        }
        await dbContext.SaveChangesAsync(cancellationToken);
        logger.LogInformation("Link to {Address}: {Status}", config.Address, config.LinkStatus);
        return config;
    }
}

/// <summary>Removes the link (key, state, server name; the address stays) and tells the scanning server to unlink this hub.</summary>
public class TryRemoveAndSendUnlinkRequestToClassicOnPremConsumer(HubContext dbContext, IOptions<ApplicationSettings> settings,
    ILogger<TryRemoveAndSendUnlinkRequestToClassicOnPremConsumer> logger) : Consumer<TryRemoveAndSendUnlinkRequestToClassicOnPremCommand>
{
    protected override async Task<Result> Consume(TryRemoveAndSendUnlinkRequestToClassicOnPremCommand message, CancellationToken cancellationToken)
    {
        var config = await ClassicOnPrem.GetAsync(dbContext, cancellationToken);
        var answer = await ClassicOnPrem.PostAsync(dbContext, config, "/unlink-request", new { hubId = settings.Value.HubId }, cancellationToken);
        (config.LinkKey, config.LinkStatus, config.ServerName) = (null, ClassicOnPremLinkStatus.Unlinked, null);
        await dbContext.SaveChangesAsync(cancellationToken);
        if (answer.IsSuccess && answer.Value.Status == HttpStatusCode.OK)
            return Result.Ok();
        logger.LogWarning("Unlink request to {Address} refused: {Answer}", config.Address, answer.IsFailed ? answer.Errors[0].Message : answer.Value);
        return answer.IsFailed ? answer.ToResult() : Result.Fail($"The scanning server refused the unlink request: HTTP {(int)answer.Value.Status} {answer.Value.Body}");
    }
}
