// Stand-in for Volo.Abp.MultiTenancy, which NuGet does not serve here: the tenant of an entity and
// the current tenant, held per async flow.
using Volo.Abp;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.MultiTenancy;

public interface IMultiTenant
{
    Guid? TenantId { get; }
}

public interface ICurrentTenant
{
    Guid? Id { get; }

    IDisposable Change(Guid? id);
}

public class CurrentTenant : ICurrentTenant, ISingletonDependency
{
    private readonly AsyncLocal<Guid?> _id = new();

    public Guid? Id => _id.Value;

    public IDisposable Change(Guid? id)
    {
        var before = _id.Value;
        _id.Value = id;
        return new DisposeAction(() => _id.Value = before);
    }
}
