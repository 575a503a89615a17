/*
 * EF Core repository for record history rows in the LED screen context, keyed by Guid. Its detail
 * query runs the base queryable through the history IncludeDetails extension, which leaves it as
 * is, so detail reads equal plain ones.
 */
using System;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Zalvotia.Ics.LedScreen.EntityFrameworkCore;
namespace Zalvotia.Ics.LedScreen.Records;

public class LedScreenRecordHistoryRepository : EfCoreRepository<ILedScreenDbContext, LedScreenRecordHistory, Guid>, ILedScreenRecordHistoryRepository
{
    public LedScreenRecordHistoryRepository(IDbContextProvider<ILedScreenDbContext> dbContextProvider)
    : base(dbContextProvider) { }

    public override async Task<IQueryable<LedScreenRecordHistory>> WithDetailsAsync()
    {
        return (await GetQueryableAsync()).IncludeDetails();
    }
}
