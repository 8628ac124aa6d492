using System.Data;
using System.Runtime.CompilerServices;

namespace Miletra.EF.Toolkit;

public interface IDbContextFactory
{
    /// <summary>
    /// Creates a DbContext, use in a using()-block: using (var context = dbContextFactory.Create()){...}
    /// </summary>
    IDbContext Create(
        [CallerLineNumber] int sourceLineNumber = 0,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "");

    /// <summary>
    /// Creates a DbContext, use in a using()-block: using (var context = dbContextFactory.Create()){...}
    /// </summary>
    IDbContext Create(IDbConnection connection,
        [CallerLineNumber] int sourceLineNumber = 0,
        [CallerMemberName] string memberName = "",
        [CallerFilePath] string sourceFilePath = "");
}
