/*
 * Maps the four LED screen entities to tables whose names share one prefix and schema from
 * LedScreenDbProperties. Each mapping then applies the framework's conventional configuration.
 * Because ConfigureLedScreen extends ModelBuilder, it runs wherever a context builds its model
 * with it.
 */
using Zalvotia.Ics.LedScreen.Infos;
using Zalvotia.Ics.LedScreen.Records;
using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Zalvotia.Ics.LedScreen.EntityFrameworkCore;

public static class LedScreenDbContextModelCreatingExtensions
{
    public static void ConfigureLedScreen(this ModelBuilder builder)
    {
        // Throws before any mapping is registered when builder is null.
        Check.NotNull(builder, nameof(builder));

        builder.Entity<LedScreenClient>(b =>
        {
            // With a prefix of App, this maps to AppLedScreenClients; a null schema leaves the
            // database's default schema.
            b.ToTable(LedScreenDbProperties.DbTablePrefix + "LedScreenClients",
                LedScreenDbProperties.DbSchema);
            // Adds the mappings ABP defines for the entity's base-class properties, such as audit
            // or extra-property columns, where the entity has them.
            b.ConfigureByConvention();
        });

        builder.Entity<LedScreenClientNode>(b =>
        {
            b.ToTable(LedScreenDbProperties.DbTablePrefix + "LedScreenClientNodes", LedScreenDbProperties.DbSchema);
            b.ConfigureByConvention();
        });

        builder.Entity<LedScreenRecord>(b =>
        {
            b.ToTable(LedScreenDbProperties.DbTablePrefix + "LedScreenRecords", LedScreenDbProperties.DbSchema);
            b.ConfigureByConvention();
        });

        builder.Entity<LedScreenRecordHistory>(b =>
        {
            b.ToTable(LedScreenDbProperties.DbTablePrefix + "LedScreenRecordHistories", LedScreenDbProperties.DbSchema);
            b.ConfigureByConvention();
        });
    }
}
