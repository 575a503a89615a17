/*
 * Repository contract for client nodes keyed by Guid, adding no members.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.LedScreen.Infos;

public interface ILedScreenClientNodeRepository : IRepository<LedScreenClientNode, Guid>
{
}
