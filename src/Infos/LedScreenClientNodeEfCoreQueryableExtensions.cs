/*
 * Node queries get an IncludeDetails extension. By default it eager-loads each node's Client; with
 * include false, the query is returned untouched.
 */
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace Zalvotia.Ics.LedScreen.Infos;

public static class LedScreenClientNodeEfCoreQueryableExtensions
{
    public static IQueryable<LedScreenClientNode> IncludeDetails(this IQueryable<LedScreenClientNode> queryable, bool include = true)
    {
        if (!include)
        {
            return queryable;
        }

        return queryable
            .Include(x => x.Client);
    }
}
