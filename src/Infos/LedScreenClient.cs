/*
 * A Guid-keyed client entity whose only own data is a code.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.LedScreen.Infos;

public class LedScreenClient : Entity<Guid>
{
    public string Code { get; set; }
}
