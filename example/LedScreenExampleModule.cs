using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Zalvotia.Ics.LedScreen.EntityFrameworkCore;

namespace Zalvotia.Ics.LedScreen.Example;

// A host of the module: it depends on the EF Core module and picks SQLite as the database.
[DependsOn(typeof(LedScreenEntityFrameworkCoreModule))]
public class LedScreenExampleModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpDbContextOptions>(options => options.Configure((builder, connectionString) => builder.UseSqlite(connectionString)));
    }
}
