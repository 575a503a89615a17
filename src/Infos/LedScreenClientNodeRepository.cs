/*
 * EF Core repository for nodes in the LED screen context, keyed by Guid. Its detail query passes
 * the base queryable through the node IncludeDetails extension, so detail reads load each node
 * with its Client.
 */
using System;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Zalvotia.Ics.LedScreen.EntityFrameworkCore;
namespace Zalvotia.Ics.LedScreen.Infos;

public class LedScreenClientNodeRepository : EfCoreRepository<ILedScreenDbContext, LedScreenClientNode, Guid>, ILedScreenClientNodeRepository
{
    public LedScreenClientNodeRepository(IDbContextProvider<ILedScreenDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }

    public override async Task<IQueryable<LedScreenClientNode>> WithDetailsAsync()
    {
        return (await GetQueryableAsync())
            .IncludeDetails();
    }
}
