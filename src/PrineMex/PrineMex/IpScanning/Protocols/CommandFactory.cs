// The IP scan's static way to the service's database context factory (DL/Toolkit/DbContextFactory, registered as IDbContextFactory).
using Microsoft.Extensions.DependencyInjection;

namespace PrineMex.IpScanning.Protocols;

public static partial class CommandFactory
{
    /// <summary>A database context on the scan's connection.</summary>
    public static Miletra.EF.Toolkit.IDbContext Create(System.Data.IDbConnection connection) =>
        PrineMex.DiContainer.GetInstance<Miletra.EF.Toolkit.IDbContextFactory>().Create(connection);
}
