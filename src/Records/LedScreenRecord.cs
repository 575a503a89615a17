/*
 * A tenant-scoped record tied to one client node by NodeId; GetEmpty yields a fresh record with
 * default values, including an empty Id.
 */
using System;
using Zalvotia.Ics.LedScreen.Infos;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.LedScreen.Records;

public class LedScreenRecord : Entity<Guid>, IMultiTenant
{
    public Guid? TenantId { get; set; }

    public Guid NodeId { get; set; }

    public LedScreenClientNode Node { get; set; }

    public static LedScreenRecord GetEmpty()
    {
        return new LedScreenRecord();
    }
}
