using System.Collections.Generic;

namespace Miletra.OnPremise.AutoUpdate.Domain;

/// <summary>Represents the <see cref="DatabaseSpaceSnapshot"/> class.</summary>
public sealed record DatabaseSpaceSnapshot
{
    /// <summary>Gets the value from the command "SELECT SERVERPROPERTY('EngineEdition') AS [Engine_Edition];" for the Express or LocalDB Express edition.</summary>
    public const int ExpressEngineEdition = 4;

    /// <summary>Initializes a new instance of the <see cref="DatabaseSpaceSnapshot"/> class.</summary>
    public DatabaseSpaceSnapshot()
        => ServerMachineName = string.Empty;

    /// <summary>Gets the list of database files that are part of this database.</summary>
    public required IReadOnlyList<DatabaseFileSpace> Files { get; init; }

    /// <summary>Gets the SQL Server edition ID: SELECT SERVERPROPERTY('EngineEdition')</summary>
    public required int EngineEdition { get; init; }

    /// <summary>Gets the SQL Server Machine name: SELECT SERVERPROPERTY('MachineName')</summary>
    public string ServerMachineName { get; init; }

    /// <summary>Gets the number of data files in the database.</summary>
    public int DataFileCount { get; init; }

    /// <summary>Gets a value indicating whether this is an Express or LocalDB Express edition of Microsoft SQL Server.</summary>
    public bool IsExpressOrLocalDb => EngineEdition == ExpressEngineEdition;
}
