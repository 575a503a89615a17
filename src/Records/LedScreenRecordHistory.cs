/*
 * A Guid-keyed record history entity with no properties of its own.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.LedScreen.Records;

public class LedScreenRecordHistory : Entity<Guid>
{
}
