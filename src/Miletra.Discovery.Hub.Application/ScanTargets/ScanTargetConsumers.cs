// Missing product code: consumers of the scan-target jobs (add-scantarget, get-all-scantarget-configurations,
// delete-scantargets, trigger-scantarget). An IP-range target must parse as an address range; a trigger hands the
// target's range to its sensor's scan service as a manual scan.
using Microsoft.EntityFrameworkCore;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.ScanTargets;
using Miletra.Discovery.Hub.Application.Sensors;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model.Scan;
using Miletra.Discovery.Model.Scan.ScanOptions;
using NetTools;

namespace Miletra.Discovery.Hub.Application.ScanTargets;

public class AddScanTargetConfigurationConsumer(HubContext dbContext) : Consumer<AddScanTargetConfigurationCommand, ScanTargetConfiguration>
{
    protected override async Task<Result<ScanTargetConfiguration>> Consume(AddScanTargetConfigurationCommand message, CancellationToken cancellationToken)
    {
        var target = message.ScanTarget;
        if (target is null || string.IsNullOrWhiteSpace(target.Name))
            return Result.Fail("A scan target needs a name");
        if (target.Type == ScanTargetType.IpRange && !IPAddressRange.TryParse(target.Target, out _))
            return Result.Fail($"'{target.Target}' is not an IP address range");
        if (await dbContext.ScanTargetConfigurations.AnyAsync(s => s.Name == target.Name || s.Id == target.Id, cancellationToken))
            return Result.Fail($"Scan target '{target.Name}' already exists");
        if (target.SensorId is { } sensorId && !await dbContext.Sensors.AnyAsync(s => s.Id == sensorId, cancellationToken))
            return Result.Fail("Sensor not found");

        if (target.Id == Guid.Empty)
            target.Id = Guid.NewGuid();
        // the schedules, protocols and credentials a target names are stored ones: linked to it, not added again
        dbContext.AttachRange(target.Schedules.Concat<object>(target.Protocols).Concat(target.Credentials));
        dbContext.ScanTargetConfigurations.Add(target);
        await dbContext.SaveChangesAsync(cancellationToken);
        return Result.Ok(target);
    }
}

public class GetAllScanTargetConfigurationsConsumer(HubContext dbContext) : Consumer<GetAllScanTargetConfigurationsQuery, IEnumerable<ScanTargetConfiguration>>
{
    protected override async Task<Result<IEnumerable<ScanTargetConfiguration>>> Consume(GetAllScanTargetConfigurationsQuery message, CancellationToken cancellationToken)
    {
        var query = dbContext.ScanTargetConfigurations.AsNoTracking().Include(s => s.Sensor)
            .Include(s => s.Schedules).Include(s => s.Protocols).Include(s => s.Credentials).AsQueryable();
        if (message.FilterOnType is { } type)
            query = query.Where(s => s.Type == type);
        if (message.FilterOnSensorType is { } sensorType)
            query = query.Where(s => s.Sensor != null && s.Sensor.SensorType == sensorType);
        if (message.FilterOnSources is { } sources)
            query = query.Where(s => sources.Contains(s.Source));
        return Result.Ok<IEnumerable<ScanTargetConfiguration>>(await query.OrderBy(s => s.Name).ToListAsync(cancellationToken));
    }
}

public class DeleteScanTargetConfigurationsConsumer(HubContext dbContext) : Consumer<DeleteScanTargetConfigurationsCommand>
{
    /// <summary>Deletes the listed targets and those of the listed sensors; an unknown target id deletes nothing.</summary>
    protected override async Task<Result> Consume(DeleteScanTargetConfigurationsCommand message, CancellationToken cancellationToken)
    {
        var ids = message.ScanTargetIds ?? [];
        var sensorIds = message.SensorIds ?? [];
        var targets = await dbContext.ScanTargetConfigurations
            .Where(s => ids.Contains(s.Id) || (s.SensorId != null && sensorIds.Contains(s.SensorId.Value)))
            .ToListAsync(cancellationToken);
        var unknown = ids.Except(targets.Select(t => t.Id)).ToList();
        if (unknown.Count > 0)
            return Result.Fail($"Scan target(s) not found: {string.Join(", ", unknown)}");
        dbContext.ScanTargetConfigurations.RemoveRange(targets);
        await dbContext.SaveChangesAsync(cancellationToken);
        return Result.Ok();
    }
}

public class TriggerScanConsumer(HubContext dbContext, ISensorScanServiceClientFactory clients) : Consumer<TriggerScanCommand>
{
    protected override async Task<Result> Consume(TriggerScanCommand message, CancellationToken cancellationToken)
    {
        var target = await dbContext.ScanTargetConfigurations.AsNoTracking().Include(s => s.Sensor)
            .SingleOrDefaultAsync(s => s.Id == message.ScanTargetId, cancellationToken);
        if (target is null)
            return Result.Fail("Scan target not found");
        if (target.Sensor is null)
            return Result.Fail($"Scan target '{target.Name}' has no sensor");
        if (target.Type != ScanTargetType.IpRange || !IPAddressRange.TryParse(target.Target, out var range))
            return Result.Fail($"Scan target '{target.Name}' has no IP address range");

        var scanOptions = new ScanOptions { ScanType = ScanType.ManualScan };
        scanOptions.IpScanOptions.Targets.Add(new ScanTargetInfo { Type = ScanTargetInfo.ScanTargetInfoType.IpAddressRange, IpAddressRange = range });
        return (await SensorScans.Start(clients, target.Sensor, scanOptions, false, cancellationToken)).ToResult();
    }
}
