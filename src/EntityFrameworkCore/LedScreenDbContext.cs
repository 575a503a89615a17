/*
 * EF Core context for the LED screen module, using the "LedScreen" connection string. It exposes
 * four entity sets, and builds its model by running ABP's base configuration first and then the
 * module's own mapping.
 */
using Zalvotia.Ics.LedScreen.Infos;
using Zalvotia.Ics.LedScreen.Records;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace Zalvotia.Ics.LedScreen.EntityFrameworkCore;

[ConnectionStringName("LedScreen")]
public class LedScreenDbContext : AbpDbContext<LedScreenDbContext>, ILedScreenDbContext
{
    public DbSet<LedScreenClient> LedScreenClients { get; set; }
    public DbSet<LedScreenClientNode> LedScreenClientNodes { get; set; }
    public DbSet<LedScreenRecord> LedScreenRecords { get; set; }
    public DbSet<LedScreenRecordHistory> LedScreenRecordHistories { get; set; }

    public LedScreenDbContext(DbContextOptions<LedScreenDbContext> options)
        : base(options)
    {

    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        // The base call runs first, so the module mappings below are applied on top of ABP's own
        // model setup.
        base.OnModelCreating(builder);

        builder.ConfigureLedScreen();
    }
}
