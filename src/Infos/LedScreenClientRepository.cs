/*
 * EF Core repository for clients in the LED screen context, keyed by Guid. WithDetailsAsync passes
 * the base queryable through the client IncludeDetails extension, which adds no includes, so
 * detail reads match plain reads.
 */
using System;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Zalvotia.Ics.LedScreen.EntityFrameworkCore;
namespace Zalvotia.Ics.LedScreen.Infos;

public class LedScreenClientRepository : EfCoreRepository<ILedScreenDbContext, LedScreenClient, Guid>, ILedScreenClientRepository
{
    public LedScreenClientRepository(IDbContextProvider<ILedScreenDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }

    public override async Task<IQueryable<LedScreenClient>> WithDetailsAsync()
    {
        return (await GetQueryableAsync()).IncludeDetails();
    }
}
