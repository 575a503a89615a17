/*
 * Gives history queries an IncludeDetails hook that ignores its flag and returns the query with
 * nothing eager-loaded.
 */
using Zalvotia.Ics.LedScreen.Infos;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace Zalvotia.Ics.LedScreen.Records;

public static class LedScreenRecordHistoryEfCoreQueryableExtensions
{
    public static IQueryable<LedScreenRecordHistory> IncludeDetails(this IQueryable<LedScreenRecordHistory> queryable, bool include = true)
    {
        return queryable;
    }
}
