/*
 * Runs cat /etc/passwd and turns each account line of the output into a UserEntry, reading the
 * colon-separated fields by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.User;

/// <summary>
/// Get all the users from /etc/passwd file (EntityType = "User" in .xml)
/// </summary>
public class UsersWithCatPasswdCommand : UnixCommand<List<UserEntry>>
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commonCommandsValidator"></param>
    /// <param name="logger"></param>
    public UsersWithCatPasswdCommand(ICommonCommandsValidator commonCommandsValidator, ILogger<UsersWithCatPasswdCommand> logger)
        : base(logger, commonCommandsValidator)
    {
        
    }
    
    public override string Command => "cat /etc/passwd";

    
    public override string CommandBuilder(params string[] parameters)
    {
        // Puts the first parameter in front of the command and appends 2; First() throws
        // InvalidOperationException when no parameter is given.
        return parameters.First() + " cat /etc/passwd " + 2;
    }

    /// <summary>
    /// Parse to List of UserEntry
    /// </summary>
    /// <param name="commandOutput"></param>
    /// <returns></returns>
    public override List<UserEntry> Parse(string commandOutput)
    {
        var lines = commandOutput.Split('\n').ToList();
        // Only exactly empty entries are removed, so a trailing newline adds no entry, but a line
        // holding only spaces or a carriage return is still parsed.
        lines.RemoveAll(line => line == "");

        var listUserEntrys = new List<UserEntry>();
        foreach (string line in lines)
        {
            if (line.StartsWith("#"))
                continue;

            // Field 1 is skipped, so root:x:0:0:root:/root:/bin/bash gives UserName root, ids 0
            // and 0, Comment root, HomeDirectory /root and LoginShell /bin/bash. A line with fewer
            // than seven fields throws ArgumentOutOfRangeException, and a non-numeric id throws
            // FormatException.
            var fields = line.Split(':').ToList();
            var userEntry = new UserEntry
            {
                UserName = fields[0],
                UserId = Int32.Parse(fields[2]),
                GroupId = Int32.Parse(fields[3]),
                Comment = fields[4],
                HomeDirectory = fields[5],
                LoginShell = fields[6]
            };

            listUserEntrys.Add(userEntry);
        }
        return listUserEntrys;
    }

}
