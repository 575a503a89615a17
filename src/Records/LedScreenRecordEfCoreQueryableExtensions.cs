/*
 * Record queries get an IncludeDetails extension. Unless include is false, it eager-loads each
 * record's Node and that node's Client in one chained include.
 */
using Zalvotia.Ics.LedScreen.Infos;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace Zalvotia.Ics.LedScreen.Records;

public static class LedScreenRecordEfCoreQueryableExtensions
{
    public static IQueryable<LedScreenRecord> IncludeDetails(this IQueryable<LedScreenRecord> queryable, bool include = true)
    {
        if (!include)
        {
            return queryable;
        }

        return queryable
            .Include(x => x.Node.Client);
    }
}
