/*
 * Repository for LED screen records that adds tenant-independent lookups and a distributed
 * read-through cache keyed by device and node code. GetCacheAsync fills the cache from a query
 * that loads each record's Node and Client. RemoveCacheAsync evicts the entry for the same pair,
 * so the next GetCacheAsync call queries the database again.
 */
using System;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Zalvotia.Ics.LedScreen.EntityFrameworkCore;
using Volo.Abp.Caching;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.LedScreen.Records;

public class LedScreenRecordRepository : EfCoreRepository<ILedScreenDbContext, LedScreenRecord, Guid>, ILedScreenRecordRepository
{
    private readonly IDistributedCache<LedScreenRecord> _cache;

    public LedScreenRecordRepository(IDbContextProvider<ILedScreenDbContext> dbContextProvider, IDistributedCache<LedScreenRecord> cache)
        : base(dbContextProvider)
    {
        _cache = cache;
    }

    public virtual async Task<LedScreenRecord> GetByNodeIdAsync(Guid nodeId)
    {
        // With the tenant filter off, the lookup finds this node's record in any tenant, and
        // returns null when none matches.
        using (DataFilter.Disable<IMultiTenant>())
        {
            try
            {
                var queryable = (await GetQueryableAsync()).Where(x => x.NodeId == nodeId);
                return await AsyncExecuter.FirstOrDefaultAsync(queryable);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

    public override async Task<IQueryable<LedScreenRecord>> WithDetailsAsync()
    {
        return (await GetQueryableAsync()).IncludeDetails();
    }

    protected virtual string BuildCacheKey(string deviceNo, string nodeCode)
    {
        // The key is the device code, then a colon, then the node code; for example, device "D1"
        // with node "N2" gives "D1:N2".
        return deviceNo + ":" + nodeCode;
    }

    public virtual async Task<LedScreenRecord> GetCacheAsync(string deviceNo, string nodeCode)
    {
        // Clearing the current tenant keeps the tenant out of the cache key, so all tenants share
        // one entry per device and node pair.
        using (CurrentTenant.Change(null))
        {
            var cacheKey = BuildCacheKey(deviceNo, nodeCode);
            return await _cache.GetOrAddAsync(cacheKey, async () =>
            {
                using (DataFilter.Disable<IMultiTenant>())
                {
                    var queryable = (await GetQueryableAsync()).Where(x => x.Node.Client.Code == deviceNo && x.Node.Code == nodeCode).IncludeDetails();
                    var record = await AsyncExecuter.FirstOrDefaultAsync(queryable);
                    if (record != null)
                    {
                        return record;
                    }
                    // On a miss, the GetEmpty placeholder is stored, so later reads for this pair
                    // return it from the cache until RemoveCacheAsync evicts it.
                    return LedScreenRecord.GetEmpty();
                }
            });
        }
    }

    public virtual async Task RemoveCacheAsync(string deviceNo, string nodeCode)
    {
        using (CurrentTenant.Change(null))
        {
            var cacheKey = BuildCacheKey(deviceNo, nodeCode);
            await _cache.RemoveAsync(cacheKey);
        }
    }
}
