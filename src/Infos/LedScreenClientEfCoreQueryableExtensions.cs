/*
 * Gives client queries an IncludeDetails hook that ignores its flag and loads no navigations.
 */
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace Zalvotia.Ics.LedScreen.Infos;

public static class LedScreenClientEfCoreQueryableExtensions
{
    public static IQueryable<LedScreenClient> IncludeDetails(this IQueryable<LedScreenClient> queryable, bool include = true)
    {
        return queryable;
    }
}
