/*
 * Registers LedScreenDbContext through ABP's EF Core integration, once the domain and EF Core
 * modules it depends on are loaded. Each of the four entities is bound to its own repository class
 * rather than a default generic one.
 */
using Zalvotia.Ics.LedScreen.Infos;
using Zalvotia.Ics.LedScreen.Records;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.LedScreen.EntityFrameworkCore;

[DependsOn(
    typeof(LedScreenDomainModule),
    typeof(AbpEntityFrameworkCoreModule)
    )]
public class LedScreenEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAbpDbContext<LedScreenDbContext>(options =>
        {
            // Requests for this entity's repository resolve to the custom class listed beside it.
            options.AddRepository<LedScreenClient, LedScreenClientRepository>();
            options.AddRepository<LedScreenClientNode, LedScreenClientNodeRepository>();
            options.AddRepository<LedScreenRecord, LedScreenRecordRepository>();
            options.AddRepository<LedScreenRecordHistory, LedScreenRecordHistoryRepository>();
        });
    }
}
