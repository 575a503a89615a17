/*
 * An ABP module with no configuration of its own.
 */
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.LedScreen;

public class LedScreenDomainModule : AbpModule
{
}
