/*
 * Repository contract for record histories keyed by Guid, adding no members.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.LedScreen.Records;

public interface ILedScreenRecordHistoryRepository : IRepository<LedScreenRecordHistory, Guid>
{
}
