/*
 * Integration tests that start the example host on a fresh temporary SQLite file per test, with
 * the connection string given as a command-line value, and check table naming, the created tables
 * and repository registrations, eager loading, the tenant filter and cache behaviour across
 * tenants. InitializeAsync creates the schema before each test; DisposeAsync shuts the host down
 * and deletes the file. SeedAsync writes one record with its node and client.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.MultiTenancy;
using Xunit;
using Zalvotia.Ics.LedScreen.EntityFrameworkCore;
using Zalvotia.Ics.LedScreen.Example;
using Zalvotia.Ics.LedScreen.Infos;
using Zalvotia.Ics.LedScreen.Records;

namespace Zalvotia.Ics.LedScreen.Tests;

// Each test starts the example's host on its own SQLite file.
public class LedScreenModuleTests : IAsyncLifetime
{
    private static readonly string[] Tables = ["AppLedScreenClientNodes", "AppLedScreenClients", "AppLedScreenRecordHistories", "AppLedScreenRecords"];
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own database file.
    /// </summary>
    private readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
    private IAbpApplicationWithInternalServiceProvider _application;

    private IServiceProvider Services => _application.ServiceProvider;

    private ILedScreenRecordRepository Records => Services.GetRequiredService<ILedScreenRecordRepository>();

    public async Task InitializeAsync()
    {
        _application = await AbpApplicationFactory.CreateAsync<LedScreenExampleModule>(options =>
        {
            options.Configuration.BasePath = AppContext.BaseDirectory;
            options.Configuration.CommandLineArgs = ["--ConnectionStrings:LedScreen=Data Source=" + _file];
        });
        await _application.InitializeAsync();
        await Services.GetRequiredService<LedScreenDbContext>().Database.EnsureCreatedAsync();
    }

    public async Task DisposeAsync()
    {
        await _application.ShutdownAsync();
        _application.Dispose();
        // Pooled SQLite connections keep the file open; clearing the pools first lets File.Delete
        // remove it.
        SqliteConnection.ClearAllPools();
        File.Delete(_file);
    }

    private async Task<LedScreenRecord> SeedAsync(Guid? tenantId)
    {
        // A separate scope gives its own context, so nothing seeded stays tracked by the context
        // the repositories use, and queries must read rows back from the file.
        using var scope = Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<LedScreenDbContext>();
        // Adding the record adds the new node and client with it; EF Core generates the Guid keys
        // and fills NodeId on save, which later tests read.
        var record = new LedScreenRecord { TenantId = tenantId, Node = new LedScreenClientNode { Code = "N2", Client = new LedScreenClient { Code = "D1" } } };
        db.LedScreenRecords.Add(record);
        await db.SaveChangesAsync();
        return record;
    }

    [Fact]
    public void Tables_take_the_prefix_and_schema()
    {
        var model = Services.GetRequiredService<LedScreenDbContext>().Model;
        Assert.Equal(Tables, model.GetEntityTypes().Select(t => t.GetTableName()).Order());
        Assert.All(model.GetEntityTypes(), t => Assert.Null(t.GetSchema()));

        // The properties are static, so they are restored in finally; a fresh ModelBuilder is used
        // because EF Core builds a context's model once and caches it.
        LedScreenDbProperties.DbTablePrefix = "Led";
        LedScreenDbProperties.DbSchema = "screens";
        try
        {
            var builder = new ModelBuilder();
            builder.ConfigureLedScreen();
            // t[3..] drops the App prefix, so AppLedScreenClients is expected as
            // LedLedScreenClients.
            Assert.Equal(Tables.Select(t => "Led" + t[3..]), builder.Model.GetEntityTypes().Select(t => t.GetTableName()).Order());
            Assert.All(builder.Model.GetEntityTypes(), t => Assert.Equal("screens", t.GetSchema()));
        }
        finally
        {
            LedScreenDbProperties.DbTablePrefix = "App";
            LedScreenDbProperties.DbSchema = null;
        }
    }

    [Fact]
    public void The_LedScreen_database_gets_the_tables_and_the_repositories_resolve()
    {
        using (var connection = new SqliteConnection("Data Source=" + _file))
        {
            connection.Open();
            using var reader = new SqliteCommand("SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name", connection).ExecuteReader();
            var names = new List<string>();
            while (reader.Read())
            {
                names.Add(reader.GetString(0));
            }
            Assert.Equal(Tables, names);
        }

        AssertRepository<LedScreenClient, ILedScreenClientRepository, LedScreenClientRepository>();
        AssertRepository<LedScreenClientNode, ILedScreenClientNodeRepository, LedScreenClientNodeRepository>();
        AssertRepository<LedScreenRecord, ILedScreenRecordRepository, LedScreenRecordRepository>();
        AssertRepository<LedScreenRecordHistory, ILedScreenRecordHistoryRepository, LedScreenRecordHistoryRepository>();
    }

    private void AssertRepository<TEntity, TInterface, TRepository>() where TEntity : class
    {
        Assert.IsType<TRepository>(Services.GetRequiredService<TInterface>());
        Assert.IsType<TRepository>(Services.GetRequiredService<IRepository<TEntity, Guid>>());
    }

    [Fact]
    public async Task Details_bring_the_node_and_its_client()
    {
        await SeedAsync(null);

        // AsNoTracking rules out fixup from tracked entities, so a loaded Client can only come
        // from the details query itself.
        var node = (await Services.GetRequiredService<ILedScreenClientNodeRepository>().WithDetailsAsync()).AsNoTracking().Single();
        Assert.Equal("D1", node.Client.Code);
        var record = (await Records.WithDetailsAsync()).AsNoTracking().Single();
        Assert.Equal(("N2", "D1"), (record.Node.Code, record.Node.Client.Code));
    }

    [Fact]
    public async Task GetByNodeId_finds_another_tenants_record_and_null_for_an_unknown_node()
    {
        // The record gets a random tenant while no tenant is current, so the filter check TenantId
        // == null fails and plain queries hide it.
        var record = await SeedAsync(Guid.NewGuid());

        Assert.Equal(record.Id, (await Records.GetByNodeIdAsync(record.NodeId)).Id);
        Assert.Empty(await Records.GetQueryableAsync());
        Assert.Null(await Records.GetByNodeIdAsync(Guid.NewGuid()));
    }

    [Fact]
    public async Task GetCache_keeps_a_miss_for_all_tenants_until_it_is_removed()
    {
        var currentTenant = Services.GetRequiredService<ICurrentTenant>();
        // Nothing is seeded yet, so this is a miss, returned as a record with an empty Id.
        Assert.Equal(Guid.Empty, (await Records.GetCacheAsync("D1", "N2")).Id);
        var record = await SeedAsync(Guid.NewGuid());

        using (currentTenant.Change(Guid.NewGuid()))
        {
            // The test expects the miss cached before seeding to come back here, under another
            // tenant, although the record now exists.
            Assert.Equal(Guid.Empty, (await Records.GetCacheAsync("D1", "N2")).Id);
            await Records.RemoveCacheAsync("D1", "N2");
        }

        // With the entry removed the lookup reloads, finds the other tenant's record and returns
        // its node and client codes.
        var hit = await Records.GetCacheAsync("D1", "N2");
        Assert.Equal((record.Id, "N2", "D1"), (hit.Id, hit.Node.Code, hit.Node.Client.Code));
    }
}
