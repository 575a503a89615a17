/*
 * Declares the context contract exposing sets for LED screen clients, client nodes, records and
 * record histories, bound to the connection string named LedScreen.
 */
using Zalvotia.Ics.LedScreen.Infos;
using Zalvotia.Ics.LedScreen.Records;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.LedScreen.EntityFrameworkCore;

[ConnectionStringName("LedScreen")]
public interface ILedScreenDbContext : IEfCoreDbContext
{
    DbSet<LedScreenClient> LedScreenClients { get; set; }
    DbSet<LedScreenClientNode> LedScreenClientNodes { get; set; }
    DbSet<LedScreenRecord> LedScreenRecords { get; set; }
    DbSet<LedScreenRecordHistory> LedScreenRecordHistories { get; set; }
}
