// 128's context factory (missing): creates DatabaseContext on a new or a given connection.
using System.Data;
using System.Runtime.CompilerServices;
using Miletra.EF.Toolkit;
using PrineMex.DL.Infrastructure;

namespace PrineMex.DL.Toolkit;

public class DbContextFactory : IDbContextFactory, PrineMex.IBL.Configuration.IResettableDbContextFactory
{
    private readonly bool trackCaller;

    public DbContextFactory(bool trackCaller = false) => this.trackCaller = trackCaller;

    public IDbContext Create([CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "") =>
        trackCaller ? new DatabaseContext(sourceLineNumber, memberName, sourceFilePath) : new DatabaseContext();

    public IDbContext Create(IDbConnection connection, [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "") =>
        new DatabaseContext(connection);

    /// <summary>Nothing is cached between contexts: each Create opens its own.</summary>
    public void Reset() { }
}
