// Missing product code: consumers of the sensor messages the hub's sensor registration uses — the auth code a new sensor
// brings (ValidateSensorAuthCodeCommand, sent by CreateOrUpdateSensorConsumer; AddSensorAuthCodeCommand and
// GetSensorAuthCodeQuery make and show one) — and the sensor list (GetAllSensorsQuery, endpoint get-all-sensors).
using System.Security.Cryptography;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Sensors;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Sensors;

/// <summary>A sensor auth code as kept in an AuthKey's properties.</summary>
public record SensorAuthCode(string Code, DateTimeOffset ExpiresAt)
{
    public const string AuthKeyType = "SensorAuthCode";

    public static SensorAuthCode From(AuthKey key) => JsonSerializer.Deserialize<SensorAuthCode>(key.Properties);
}

public class ValidateSensorAuthCodeConsumer(HubContext dbContext, TimeProvider timeProvider)
    : Consumer<ValidateSensorAuthCodeCommand, SensorAuthorization>
{
    protected override async Task<Result<SensorAuthorization>> Consume(ValidateSensorAuthCodeCommand message, CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(message.SensorAuthCode))
            return Result.Fail("No sensor auth code given");
        var now = timeProvider.GetUtcNow();
        var keys = await dbContext.AuthKeys.Where(k => k.AuthKeyType == SensorAuthCode.AuthKeyType).ToListAsync(cancellationToken);
        var code = keys.Select(SensorAuthCode.From).FirstOrDefault(c => c.Code == message.SensorAuthCode);
        if (code is null)
            return Result.Fail("Unknown sensor auth code");
        return code.ExpiresAt < now ? Result.Fail("Sensor auth code expired") : Result.Ok(SensorAuthorization.OK);
    }
}

public class AddSensorAuthCodeConsumer(HubContext dbContext, TimeProvider timeProvider) : Consumer<AddSensorAuthCodeCommand>
{
    protected override async Task<Result> Consume(AddSensorAuthCodeCommand message, CancellationToken cancellationToken)
    {
        if (message.ExpirationDays <= 0)
            return Result.Fail("Expiration days must be positive");
        var code = new SensorAuthCode(RandomNumberGenerator.GetString("ABCDEFGHJKLMNPQRSTUVWXYZ23456789", 16),
            timeProvider.GetUtcNow().AddDays(message.ExpirationDays));
        dbContext.AuthKeys.Add(new AuthKey { Id = Guid.NewGuid(), AuthKeyType = SensorAuthCode.AuthKeyType, Properties = JsonSerializer.Serialize(code) });
        await dbContext.SaveChangesAsync(cancellationToken);
        return Result.Ok();
    }
}

public class GetSensorAuthCodeConsumer(HubContext dbContext, TimeProvider timeProvider) : Consumer<GetSensorAuthCodeQuery, AuthKey>
{
    /// <summary>The auth code that stays valid longest.</summary>
    protected override async Task<Result<AuthKey>> Consume(GetSensorAuthCodeQuery message, CancellationToken cancellationToken)
    {
        var now = timeProvider.GetUtcNow();
        var key = (await dbContext.AuthKeys.Where(k => k.AuthKeyType == SensorAuthCode.AuthKeyType).ToListAsync(cancellationToken))
            .Where(k => SensorAuthCode.From(k).ExpiresAt >= now)
            .MaxBy(k => SensorAuthCode.From(k).ExpiresAt);
        return key is null ? Result.Fail("No valid sensor auth code") : Result.Ok(key);
    }
}

public class GetAllSensorsConsumer(HubContext dbContext) : Consumer<GetAllSensorsQuery, IEnumerable<Sensor>>
{
    protected override async Task<Result<IEnumerable<Sensor>>> Consume(GetAllSensorsQuery message, CancellationToken cancellationToken)
        => Result.Ok<IEnumerable<Sensor>>(await dbContext.Sensors.AsNoTracking().OrderBy(s => s.Name).ToListAsync(cancellationToken));
}
