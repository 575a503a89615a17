// Stand-in for Volo.Abp.EntityFrameworkCore, which NuGet does not serve here: the DbContext base with
// its tenant filter, the context and repository registration, and the EF Core repository base.
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Caching;
using Volo.Abp.Data;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.EntityFrameworkCore
{
    public interface IEfCoreDbContext
    {
        DbSet<TEntity> Set<TEntity>() where TEntity : class;
    }

    public abstract class AbpDbContext<TDbContext>(DbContextOptions<TDbContext> options) : DbContext(options), IEfCoreDbContext
        where TDbContext : DbContext
    {
        private readonly IServiceProvider _services = options.FindExtension<CoreOptionsExtension>().ApplicationServiceProvider;

        protected bool IsMultiTenantFilterEnabled => _services.GetRequiredService<IDataFilter>().IsEnabled<IMultiTenant>();

        protected Guid? CurrentTenantId => _services.GetRequiredService<ICurrentTenant>().Id;

        /// <summary>
        /// Only the tenant filter is added here; ABP's AbpDbContext also filters soft-deleted
        /// entities and configures auditing and other base properties.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            var filterByTenant = typeof(AbpDbContext<TDbContext>).GetMethod(nameof(FilterByTenant), BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var entityType in modelBuilder.Model.GetEntityTypes().Where(t => typeof(IMultiTenant).IsAssignableFrom(t.ClrType)).ToList())
            {
                filterByTenant.MakeGenericMethod(entityType.ClrType).Invoke(this, [modelBuilder]);
            }
        }

        private void FilterByTenant<TEntity>(ModelBuilder modelBuilder) where TEntity : class
        {
            modelBuilder.Entity<TEntity>().HasQueryFilter(e => !IsMultiTenantFilterEnabled || EF.Property<Guid?>(e, nameof(IMultiTenant.TenantId)) == CurrentTenantId);
        }
    }

    public interface IDbContextProvider<TDbContext> where TDbContext : IEfCoreDbContext
    {
        IServiceProvider ServiceProvider { get; }

        Task<TDbContext> GetDbContextAsync();
    }

    public class DbContextProvider<TDbContext>(IServiceProvider serviceProvider) : IDbContextProvider<TDbContext>
        where TDbContext : IEfCoreDbContext
    {
        public IServiceProvider ServiceProvider => serviceProvider;

        /// <summary>
        /// The context comes straight from the container with no unit of work; ABP's provider takes
        /// it from the current unit of work instead.
        /// </summary>
        public Task<TDbContext> GetDbContextAsync() => Task.FromResult(serviceProvider.GetRequiredService<TDbContext>());
    }

    // The host picks the database provider: Configure((builder, connectionString) => builder.UseSqlite(connectionString)).
    public class AbpDbContextOptions
    {
        internal Action<DbContextOptionsBuilder, string> Provider { get; private set; }

        public void Configure(Action<DbContextOptionsBuilder, string> provider) => Provider = provider;
    }

    public class AbpDbContextRegistrationOptions(IServiceCollection services)
    {
        public void AddRepository<TEntity, TRepository>() where TEntity : class where TRepository : class
        {
            foreach (var serviceType in typeof(TRepository).GetInterfaces())
            {
                services.AddTransient(serviceType, typeof(TRepository));
            }
        }
    }

    public static class AbpEfCoreServiceCollectionExtensions
    {
        public static IServiceCollection AddAbpDbContext<TDbContext>(this IServiceCollection services, Action<AbpDbContextRegistrationOptions> optionsBuilder)
            where TDbContext : DbContext, IEfCoreDbContext
        {
            var name = typeof(TDbContext).GetCustomAttribute<ConnectionStringNameAttribute>()?.Name ?? "Default";
            services.AddDbContext<TDbContext>((serviceProvider, builder) =>
            {
                var configuration = serviceProvider.GetRequiredService<IConfiguration>();
                serviceProvider.GetRequiredService<IOptions<AbpDbContextOptions>>().Value.Provider(builder,
                    configuration.GetConnectionString(name) ?? configuration.GetConnectionString("Default"));
            });
            foreach (var contextType in typeof(TDbContext).GetInterfaces().Where(t => t != typeof(IEfCoreDbContext) && typeof(IEfCoreDbContext).IsAssignableFrom(t)))
            {
                services.AddScoped(contextType, serviceProvider => serviceProvider.GetRequiredService<TDbContext>());
            }
            optionsBuilder(new AbpDbContextRegistrationOptions(services));
            return services;
        }
    }

    [DependsOn(typeof(AbpCachingModule))]
    public class AbpEntityFrameworkCoreModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddTransient(typeof(IDbContextProvider<>), typeof(DbContextProvider<>));
        }
    }
}

namespace Volo.Abp.EntityFrameworkCore.Modeling
{
    public static class AbpEntityTypeBuilderExtensions
    {
        public static void ConfigureByConvention(this EntityTypeBuilder b)
        {
            if (typeof(IMultiTenant).IsAssignableFrom(b.Metadata.ClrType))
            {
                // Only TenantId is mapped here; ABP's ConfigureByConvention also maps base
                // properties such as the concurrency stamp, extra properties and audit fields.
                b.Property<Guid?>(nameof(IMultiTenant.TenantId)).IsRequired(false).HasColumnName(nameof(IMultiTenant.TenantId));
            }
        }
    }
}

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore
{
    public abstract class EfCoreRepository<TDbContext, TEntity, TKey>(IDbContextProvider<TDbContext> dbContextProvider) : IRepository<TEntity, TKey>
        where TDbContext : IEfCoreDbContext
        where TEntity : class
    {
        protected IDataFilter DataFilter => dbContextProvider.ServiceProvider.GetRequiredService<IDataFilter>();

        protected ICurrentTenant CurrentTenant => dbContextProvider.ServiceProvider.GetRequiredService<ICurrentTenant>();

        protected EfCoreAsyncQueryableExecuter AsyncExecuter { get; } = new();

        public async Task<IQueryable<TEntity>> GetQueryableAsync() => (await dbContextProvider.GetDbContextAsync()).Set<TEntity>();

        public virtual Task<IQueryable<TEntity>> WithDetailsAsync() => GetQueryableAsync();
    }

    public class EfCoreAsyncQueryableExecuter
    {
        public Task<T> FirstOrDefaultAsync<T>(IQueryable<T> queryable) => queryable.FirstOrDefaultAsync();
    }
}
