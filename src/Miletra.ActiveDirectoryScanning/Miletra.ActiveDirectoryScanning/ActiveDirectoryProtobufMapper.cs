// Missing product code (216's ProtobufMapping.ActiveDirectoryProtobufMapper), written from IActiveDirectoryProtobufMapper
// and ActiveDirectoryScanner: scan models to the protobuf messages the sensor returns, keyed so that one object found
// twice (by two credentials or two relations) becomes one entry.
using System.Collections;
using Google.Protobuf.WellKnownTypes;
using Miletra.ActiveDirectoryScanning.Interfaces;
using Miletra.ActiveDirectoryScanning.Models;
using Proto = Miletra.Discovery.Model.Proto.Sensor.Api;

namespace Miletra.ActiveDirectoryScanning.ProtobufMapping;

public class ActiveDirectoryProtobufMapper : IActiveDirectoryProtobufMapper
{
    /// <summary>The domain, computers, printers, users and groups of the result.</summary>
    public Dictionary<string, Proto.ActiveDirectoryObject> MapActiveDirectoryScanResultToProtobuf(ActiveDirectoryScanResult scanResult)
    {
        var result = new Dictionary<string, Proto.ActiveDirectoryObject>();
        if (scanResult is null)
            return result;
        Add(result, scanResult.Domain);
        IEnumerable<ActiveDirectoryObject> objects = [.. scanResult.Computers, .. scanResult.Printers, .. scanResult.Users, .. scanResult.Groups];
        foreach (var item in objects)
            Add(result, item);
        return result;
    }

    /// <summary>The users and groups, and every user and group they lead to (manager, managed by, member of, primary group).</summary>
    public Dictionary<string, Proto.ActiveDirectoryObject> MapActiveDirectoryUserScanResultToProtobuf(ActiveDirectoryScanResult scanResult)
    {
        var result = new Dictionary<string, Proto.ActiveDirectoryObject>();
        if (scanResult is null)
            return result;
        Add(result, scanResult.Domain);
        foreach (var item in scanResult.Users.Cast<ActiveDirectoryObject>().Concat(scanResult.Groups))
            AddWithRelations(result, item);
        return result;
    }

    public static string? GetKey(ActiveDirectoryObject item) =>
        item.ObjectGuid?.ToString() ?? item.DistinguishedName?.ToLowerInvariant();

    private static void AddWithRelations(Dictionary<string, Proto.ActiveDirectoryObject> result, ActiveDirectoryObject? item)
    {
        if (item is null || GetKey(item) is not { } key || result.ContainsKey(key))
            return;
        Add(result, item);
        IEnumerable<ActiveDirectoryObject?> related = item switch
        {
            ActiveDirectoryUser user => [user.Manager, user.PrimaryGroup, .. user.MemberOf],
            ActiveDirectoryGroup group => [group.ManagedByUser, group.ManagedByGroup, .. group.MemberOf],
            _ => []
        };
        foreach (var relation in related)
            AddWithRelations(result, relation);
    }

    private static void Add(Dictionary<string, Proto.ActiveDirectoryObject> result, ActiveDirectoryObject? item)
    {
        if (item is not null && GetKey(item) is { } key)
            result[key] = Map(item);
    }

    public static Proto.ActiveDirectoryObject Map(ActiveDirectoryObject item)
    {
        var message = new Proto.ActiveDirectoryObject
        {
            Type = item switch
            {
                ActiveDirectoryDomain => Proto.ActiveDirectoryObjectType.Domain,
                ActiveDirectoryUser => Proto.ActiveDirectoryObjectType.User,
                ActiveDirectoryGroup => Proto.ActiveDirectoryObjectType.Group,
                ActiveDirectoryComputer => Proto.ActiveDirectoryObjectType.Computer,
                ActiveDirectoryPrinter => Proto.ActiveDirectoryObjectType.Printer,
                _ => Proto.ActiveDirectoryObjectType.Unknown
            },
            DistinguishedName = item.DistinguishedName ?? string.Empty,
            Name = item.Name ?? string.Empty,
            ObjectClass = item.ObjectClass ?? string.Empty,
            ObjectSid = item.ObjectSid ?? string.Empty,
            ObjectGuid = item.ObjectGuid?.ToString() ?? string.Empty,
            DomainDns = (item as ActiveDirectoryDomain)?.DomainDns ?? item.ActiveDirectoryDomain?.DomainDns ?? string.Empty,
            Ou = item.Ou ?? string.Empty,
            Cn = item.Cn ?? string.Empty,
            WhenCreated = ToTimestamp(item.WhenCreated),
            WhenChanged = ToTimestamp(item.WhenChanged)
        };

        // The values of the object's own class, by property name; relations by distinguished name.
        foreach (var property in item.GetType().GetProperties())
        {
            if (property.DeclaringType == typeof(ActiveDirectoryObject) || property.GetValue(item) is not { } value)
                continue;
            switch (value)
            {
                case ActiveDirectoryObject related:
                    if (related.DistinguishedName is not null)
                        message.Properties[property.Name] = related.DistinguishedName;
                    break;
                case byte[] bytes:
                    message.Properties[property.Name] = Convert.ToBase64String(bytes);
                    break;
                case DateTime date:
                    message.Properties[property.Name] = date.ToString("o");
                    break;
                case IEnumerable and not string:
                    break;
                default:
                    message.Properties[property.Name] = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty;
                    break;
            }
        }

        List<ActiveDirectoryGroup> memberOf = item switch
        {
            ActiveDirectoryUser user => user.MemberOf,
            ActiveDirectoryGroup group => group.MemberOf,
            _ => []
        };
        message.MemberOf.AddRange(memberOf.Select(g => g.DistinguishedName).Where(dn => dn is not null));
        return message;
    }

    private static Timestamp? ToTimestamp(DateTime? value) =>
        value is null ? null : Timestamp.FromDateTime(value.Value.Kind == DateTimeKind.Utc ? value.Value : DateTime.SpecifyKind(value.Value, DateTimeKind.Utc));
}
