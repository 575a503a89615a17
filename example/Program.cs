/*
 * Starts the example host, rebuilds its database from scratch, seeds client D1 with node N2 and
 * one record on that node, then reads the record back through the repository's cached lookup by
 * those codes and prints it before shutdown.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Zalvotia.Ics.LedScreen.EntityFrameworkCore;
using Zalvotia.Ics.LedScreen.Example;
using Zalvotia.Ics.LedScreen.Infos;
using Zalvotia.Ics.LedScreen.Records;

using var application = await AbpApplicationFactory.CreateAsync<LedScreenExampleModule>(options =>
    options.Configuration.BasePath = AppContext.BaseDirectory);
await application.InitializeAsync();

var db = application.ServiceProvider.GetRequiredService<LedScreenDbContext>();
// Deleting first drops any rows left by an earlier run.
await db.Database.EnsureDeletedAsync();
await db.Database.EnsureCreatedAsync();

var node = new LedScreenClientNode { Code = "N2", Client = new LedScreenClient { Code = "D1" } };
db.LedScreenClients.Add(node.Client);
db.LedScreenClientNodes.Add(node);
db.LedScreenRecords.Add(new LedScreenRecord { Node = node });
await db.SaveChangesAsync();

var record = await application.ServiceProvider.GetRequiredService<ILedScreenRecordRepository>().GetCacheAsync("D1", "N2");
Console.WriteLine($"record {record.Id}: node {record.Node?.Code}, client {record.Node?.Client?.Code}");
await application.ShutdownAsync();
