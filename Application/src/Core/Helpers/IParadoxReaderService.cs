/*
 * Reads work-time events past previousEventId for the listed readers at a path, and reports
 * maxEventId through an out parameter.
 */
using System.Collections.Generic;
using Application.Core.Repositories.Calendar;

namespace Application.Core.Helpers;

public interface IParadoxReaderService
{
    ICollection<IBackgroundWorkTimeModel> ReadEvents(int previousEventId, string readerIds, string paradoxPath, out int maxEventId);
}
