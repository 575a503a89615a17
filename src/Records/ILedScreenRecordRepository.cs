/*
 * Record repository adding a lookup by node id and a cached lookup by device number and node code,
 * with its removal.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.LedScreen.Records;

public interface ILedScreenRecordRepository : IRepository<LedScreenRecord, Guid>
{
    Task<LedScreenRecord> GetByNodeIdAsync(Guid nodeId);

    Task<LedScreenRecord> GetCacheAsync(string deviceNo, string nodeCode);

    Task RemoveCacheAsync(string deviceNo, string nodeCode);
}
