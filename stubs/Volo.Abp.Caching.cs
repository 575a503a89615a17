// Stand-in for Volo.Abp.Caching, which NuGet does not serve here: a typed cache handed on to
// Microsoft.Extensions.Caching's IDistributedCache, items stored as JSON, keys within the current tenant.
using System.Text.Json;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.Caching;

public interface IDistributedCache<TCacheItem> where TCacheItem : class
{
    Task<TCacheItem> GetOrAddAsync(string key, Func<Task<TCacheItem>> factory);

    Task RemoveAsync(string key);
}

public class DistributedCache<TCacheItem>(IDistributedCache cache, ICurrentTenant currentTenant)
    : IDistributedCache<TCacheItem> where TCacheItem : class
{
    private string NormalizeKey(string key) => $"t:{currentTenant.Id},c:{typeof(TCacheItem).FullName},k:{key}";

    public async Task<TCacheItem> GetOrAddAsync(string key, Func<Task<TCacheItem>> factory)
    {
        key = NormalizeKey(key);
        var bytes = await cache.GetAsync(key);
        if (bytes != null)
        {
            return JsonSerializer.Deserialize<TCacheItem>(bytes);
        }

        var item = await factory();
        // Entries get no expiry here and stay until removed, unlike ABP, whose default cache
        // options give each entry a sliding expiration of 20 minutes.
        await cache.SetAsync(key, JsonSerializer.SerializeToUtf8Bytes(item), new DistributedCacheEntryOptions());
        return item;
    }

    public Task RemoveAsync(string key) => cache.RemoveAsync(NormalizeKey(key));
}

public class AbpCachingModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddDistributedMemoryCache();
        context.Services.AddSingleton(typeof(IDistributedCache<>), typeof(DistributedCache<>));
    }
}
