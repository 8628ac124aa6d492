/*
 * Reads /etc/group and builds one GroupEntry per remaining line, taking the name, numeric id and
 * comma-separated member list from the colon-separated fields.
 */
using Miletra.Discovery.Common.DataSources;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.Group;

public class GroupsWithCatGroupCommand : UnixCommand<List<GroupEntry>>
{
    public GroupsWithCatGroupCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<GroupsWithCatGroupCommand> logger)
        : base(logger, commonCommandsValidator)
    {
    }

    public override string Command => "cat /etc/group";

    public override List<GroupEntry> Parse(string commandOutput)
    {
        var lines = commandOutput
            .Split("\n")
            .ToList();

        // remove comment lines and empty lines
        lines.RemoveAll(line => string.IsNullOrWhiteSpace(line) || line.StartsWith("#"));

        var groups = new List<GroupEntry>();

        foreach (var line in lines)
        {
            if (!line.StartsWith("#"))
            {
                // Fields are name:password:GID:members, so wheel:x:10:root,admin gives Name wheel,
                // GroupId 10 and members root and admin, while an empty fourth field adds no
                // members.
                var parts = line.Split(":").ToList();

                // A line needs at least four fields and a numeric third one, or the indexing or
                // int.Parse throws.
                var group = new GroupEntry
                {
                    Name = parts[0],
                    GroupId = int.Parse(parts[2])
                };
                group.UserNames.AddRange(parts[3].Split(",", StringSplitOptions.RemoveEmptyEntries));

                groups.Add(group);
            }
        }

        return groups;
    }
}
