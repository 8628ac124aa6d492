using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Miletra.EF.Toolkit;

public class Asset
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Location { get; set; }
    public List<Tag> Tags { get; set; } = [];
}

public class Tag
{
    public int Id { get; set; }
    public int AssetId { get; set; }
    public string Label { get; set; }
}

public sealed class TestContext(DbConnection connection) : DbContext, IDbContext
{
    public DbSet<Asset> Assets => Set<Asset>();
    public string Name => "test";
    protected override void OnConfiguring(DbContextOptionsBuilder options) => options.UseSqlite(connection);
    public void SetCommandTimeout(int commandTimeout) => Database.SetCommandTimeout(commandTimeout);
    public ChangeSet SaveChanges(int commandTimeout) { SetCommandTimeout(commandTimeout); return ((IContext)this).SaveChanges(); }
    public Task<ChangeSet> SaveChangesAsync(int commandTimeout, CancellationToken cancellationToken = default)
    { SetCommandTimeout(commandTimeout); return ((IContext)this).SaveChangesAsync(cancellationToken); }
}

/// <summary>EF Core on SQLite in memory: one open connection, a new context per unit of work.</summary>
public sealed class Database : IDbContextFactory, IDisposable
{
    private readonly SqliteConnection _connection = new("Data Source=:memory:");

    public Database()
    {
        _connection.Open();
        using var context = new TestContext(_connection);
        context.Database.EnsureCreated();
        context.Assets.AddRange(new Asset { Name = "pc-1", Location = "office", Tags = [new Tag { Label = "windows" }, new Tag { Label = "laptop" }] },
                                new Asset { Name = "pc-2", Location = "office" });
        context.SaveChanges();
    }

    public TestContext Open() => new(_connection);
    public IDbContext Create(int sourceLineNumber = 0, string memberName = "", string sourceFilePath = "") => Open();
    public IDbContext Create(IDbConnection connection, int sourceLineNumber = 0, string memberName = "", string sourceFilePath = "") => new TestContext((DbConnection)connection);
    public void Dispose() => _connection.Dispose();
}

public class GenericRepositoryTests
{
    [Fact]
    public void Updating_one_property_undoes_the_other_edits_and_writes_only_it()
    {
        using var database = new Database();
        var repository = new GenericRepository<Asset>(database);
        using var context = database.Open();
        var asset = context.Assets.Single(a => a.Name == "pc-1");
        asset.Location = "warehouse"; // a pending edit the update must not save

        repository.UpdateProperty(asset, a => a.Name, "pc-1-renamed", context);

        Assert.Equal("office", asset.Location);
        using var check = database.Open();
        Assert.Equal(("pc-1-renamed", "office"), check.Assets.Where(a => a.Id == asset.Id).Select(a => ValueTuple.Create(a.Name, a.Location)).Single());
    }

    [Fact]
    public void Save_reports_what_it_changed_and_undo_reverts_an_edit()
    {
        using var database = new Database();
        using var context = database.Open();
        IContext unit = context;
        var asset = context.Assets.Single(a => a.Name == "pc-2");
        unit.Edit(asset, new Asset { Id = asset.Id, Name = "pc-2", Location = "lab" });
        unit.Delete(context.Assets.Single(a => a.Name == "pc-1"));
        var added = new Asset { Name = "pc-3", Location = "lab" };
        context.Add(added);
        unit.UndoChanges(added); // no longer to be inserted

        var changes = unit.SaveChanges().Changes;

        var modified = Assert.Single(changes, c => c.State == ChangeState.Modified);
        Assert.Equal(["Location"], modified.ChangedProperties.Select(p => p.PropertyName));
        Assert.Contains(changes, c => c.State == ChangeState.Deleted && ((Asset)c.ChangedEntity).Name == "pc-1");
        Assert.DoesNotContain(changes, c => c.State == ChangeState.Added);
        using var check = database.Open();
        Assert.Equal(["pc-2@lab"], check.Assets.Select(a => a.Name + "@" + a.Location));
    }

    [Fact]
    public void Add_or_update_matches_by_key()
    {
        using var database = new Database();
        var repository = new GenericRepository<Asset>(database);
        int id;
        using (var context = database.Open())
            id = context.Assets.Single(a => a.Name == "pc-2").Id;

        repository.AddOrUpdate(new Asset { Id = id, Name = "pc-2", Location = "home" }, null);
        repository.AddOrUpdate(new Asset { Name = "pc-4", Location = "home" }, null);

        using var check = database.Open();
        Assert.Equal(["pc-1@office", "pc-2@home", "pc-4@home"], check.Assets.OrderBy(a => a.Name).Select(a => a.Name + "@" + a.Location));
    }

    [Fact]
    public void Execute_update_writes_in_one_statement_and_references_load_on_demand()
    {
        using var database = new Database();
        var repository = new GenericRepository<Asset>(database);
        using var context = database.Open();

        var count = repository.ExecuteUpdate(a => a.Location == "office", s => s.SetProperty(a => a.Location, "moved").SetProperty(a => a.Name, a => a.Name + "!"), context);

        Assert.Equal(2, count);
        Assert.Equal(["pc-1!@moved", "pc-2!@moved"], context.Assets.AsNoTracking().OrderBy(a => a.Name).Select(a => a.Name + "@" + a.Location));
        var asset = context.Assets.Single(a => a.Name == "pc-1!");
        Assert.Empty(asset.Tags);
        repository.LoadReferenced(asset, a => a.Tags, context);
        Assert.Equal(["laptop", "windows"], asset.Tags.Select(t => t.Label).Order());
    }
}
