/*
 * A node entity with its own code, belonging to one client through ClientId and Client.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.LedScreen.Infos;

public class LedScreenClientNode : Entity<Guid>
{
    public string Code { get; set; }

    public Guid ClientId { get; set; }

    public LedScreenClient Client { get; set; }
}
