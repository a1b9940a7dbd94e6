/*
 * Declares how to read new Paradox door events as work-time records, reporting the highest event
 * ID read.
 */
using System.Collections.Generic;
using Application.Core.Repositories.Calendar;

namespace Application.Core.Helpers
{
    public interface IParadoxReaderService
    {
        ICollection<IBackgroundWorkTimeModel> ReadEvents(int previousEventId, string readerIds, string paradoxPath, out int maxEventId);
    }
}
