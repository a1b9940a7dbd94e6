/*
 * Exception for a WorkTime record that lacks an entrance or exit; Message is rebuilt on every read
 * and embeds the record's current ToJson output.
 */
using Domain;
using Domain.Helpers;

namespace Application.Core.Repositories.Overtimes;

public class WorkTimeNonClosedRowException : Exception
{
    private readonly WorkTime _workTime;

    public WorkTimeNonClosedRowException(WorkTime workTime)
    {
        _workTime = workTime;
    }

    public override string Message
    {
        get
        {
            return $"Entrance or Exit is empty. WorkTime:{_workTime.ToJson()}";
        }
    }
}
