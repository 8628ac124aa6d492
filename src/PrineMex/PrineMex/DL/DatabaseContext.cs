// 128's EF Core context (missing), on MariaDB through Pomelo; the connection comes from DB (stubs/SqlServer).
using System.Data;
using System.Data.Common;
using System.Threading;
using Microsoft.EntityFrameworkCore;
using Miletra.EF.Toolkit;
using PrineMex.DL.Infrastructure;

namespace PrineMex.DL;

public partial class DatabaseContext : DbContext, IDbContext
{
    private static readonly ServerVersion MariaDb = new MariaDbServerVersion(new Version(10, 11));
    private readonly DbConnection connection;
    private readonly bool ownsConnection;

    /// <summary>The database's compatibility level, as the upgrade code reads it at start.</summary>
    public static int CompatibilityLevel { get; set; }

    public DatabaseContext(IDbConnection conn)
    {
        connection = (DbConnection)conn;
    }

    public DatabaseContext(int sourceLineNumber, string memberName, string sourceFilePath) : this()
    {
        Name = memberName;
    }

    public DatabaseContext() : this(DB.Instance.NewDbConnection())
    {
        ownsConnection = true;
    }

    public string Name { get; private set; } = nameof(DatabaseContext);

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder) =>
        optionsBuilder.UseMySql(connection, MariaDb);

    public void SetCommandTimeout(int commandTimeout) => Database.SetCommandTimeout(commandTimeout);

    public ChangeSet SaveChanges(int commandTimeout)
    {
        SetCommandTimeout(commandTimeout);
        return ((IContext)this).SaveChanges();
    }

    public Task<ChangeSet> SaveChangesAsync(int commandTimeout, CancellationToken cancellationToken = default)
    {
        SetCommandTimeout(commandTimeout);
        return ((IContext)this).SaveChangesAsync(cancellationToken);
    }

    public override void Dispose()
    {
        base.Dispose();
        if (ownsConnection)
            connection.Dispose();
    }
}
