// Stand-in for Volo.Abp.Data, which NuGet does not serve here: the connection string name and the
// data filter, whose state is held per async flow.
using System.Collections.Immutable;
using Volo.Abp;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Data;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
public class ConnectionStringNameAttribute(string name) : Attribute
{
    public string Name { get; } = name;
}

public interface IDataFilter
{
    IDisposable Disable<TFilter>() where TFilter : class;

    bool IsEnabled<TFilter>() where TFilter : class;
}

public class DataFilter : IDataFilter, ISingletonDependency
{
    private readonly AsyncLocal<ImmutableHashSet<Type>> _disabled = new();

    public IDisposable Disable<TFilter>() where TFilter : class
    {
        var before = _disabled.Value ?? [];
        _disabled.Value = before.Add(typeof(TFilter));
        return new DisposeAction(() => _disabled.Value = before);
    }

    public bool IsEnabled<TFilter>() where TFilter : class => _disabled.Value?.Contains(typeof(TFilter)) != true;
}
