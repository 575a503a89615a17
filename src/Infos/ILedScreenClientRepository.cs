/*
 * Repository contract for clients keyed by Guid, adding no members.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.LedScreen.Infos;

public interface ILedScreenClientRepository : IRepository<LedScreenClient, Guid>
{
}
