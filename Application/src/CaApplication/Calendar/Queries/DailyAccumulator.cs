/*
 * Keeps ten running time totals, each split by an optional schedule hash, so a caller can add
 * durations as it goes and later read them back for one schedule or for all of them combined. Add
 * methods sum into the stored value, Set methods overwrite it, and Get methods read it. Every
 * field goes through the same three private helpers, so null hashes and missing keys are handled
 * the same way for every total.
 */
namespace Application.CaApplication.Calendar.Queries;

public class DailyAccumulator
{
    /// <summary>
    /// Each dictionary maps a schedule hash to the sum stored so far for that schedule, and calls
    /// for a null hash are stored under int.MinValue.
    /// </summary>
    private readonly Dictionary<int, TimeSpan> _scheduleWorkTimeSums = new();
    private readonly Dictionary<int, TimeSpan> _scheduleWorkTimeSumsToday = new();
    private readonly Dictionary<int, TimeSpan> _userWorkTimeSums = new();
    private readonly Dictionary<int, TimeSpan> _userRemoteWorkTimeSums = new();
    private readonly Dictionary<int, TimeSpan> _decreaseTimeBalanceSums = new();
    private readonly Dictionary<int, TimeSpan> _sumHoursAllApplications = new();
    private readonly Dictionary<int, TimeSpan> _sumHoursConflictedApplications = new();
    private readonly Dictionary<int, TimeSpan> _sumHoursNonConflictedApplications = new();
    private readonly Dictionary<int, TimeSpan> _overtimeSums = new();
    private readonly Dictionary<int, TimeSpan> _nightHoursSums = new();

    public void AddScheduleWorkTimeSum(int? scheduleHash, TimeSpan timeSpan)
        => AddToScheduleDictionary(_scheduleWorkTimeSums, scheduleHash, timeSpan);

    public TimeSpan GetScheduleWorkTimeSum(int? scheduleHash)
        => GetFromScheduleDictionary(_scheduleWorkTimeSums, scheduleHash);

    public void AddScheduleWorkTimeSumToday(int? scheduleHash, TimeSpan timeSpan)
        => AddToScheduleDictionary(_scheduleWorkTimeSumsToday, scheduleHash, timeSpan);

    public TimeSpan GetScheduleWorkTimeSumToday(int? scheduleHash)
        => GetFromScheduleDictionary(_scheduleWorkTimeSumsToday, scheduleHash);

    public void AddUserWorkTime(int? scheduleHash, TimeSpan timeSpan)
        => AddToScheduleDictionary(_userWorkTimeSums, scheduleHash, timeSpan);

    public TimeSpan GetUserWorkTimeSum(int? scheduleHash)
        => GetFromScheduleDictionary(_userWorkTimeSums, scheduleHash);

    /// <summary>
    /// Overwrites the value built up by AddUserWorkTime, so a later Add call continues from the
    /// value set here.
    /// </summary>
    public void SetUserWorkTimeSum(int? scheduleHash, TimeSpan timeSpan)
        => SetInScheduleDictionary(_userWorkTimeSums, scheduleHash, timeSpan);

    public void AddUserRemoteWorkTime(int? scheduleHash, TimeSpan timeSpan)
        => AddToScheduleDictionary(_userRemoteWorkTimeSums, scheduleHash, timeSpan);

    public TimeSpan GetUserRemoteWorkTimeSum(int? scheduleHash)
        => GetFromScheduleDictionary(_userRemoteWorkTimeSums, scheduleHash);

    public void SetUserRemoteWorkTimeSum(int? scheduleHash, TimeSpan timeSpan)
        => SetInScheduleDictionary(_userRemoteWorkTimeSums, scheduleHash, timeSpan);

    public void AddDecreaseTimeBalance(int? scheduleHash, TimeSpan timeSpan)
        => AddToScheduleDictionary(_decreaseTimeBalanceSums, scheduleHash, timeSpan);

    public TimeSpan GetDecreaseTimeBalanceSum(int? scheduleHash)
        => GetFromScheduleDictionary(_decreaseTimeBalanceSums, scheduleHash);

    public void AddAllApplicationsHours(int? scheduleHash, TimeSpan timeSpan)
        => AddToScheduleDictionary(_sumHoursAllApplications, scheduleHash, timeSpan);

    public TimeSpan GetAllApplicationsHoursSum(int? scheduleHash)
        => GetFromScheduleDictionary(_sumHoursAllApplications, scheduleHash);

    public void AddConflictedApplicationsHours(int? scheduleHash, TimeSpan timeSpan)
        => AddToScheduleDictionary(_sumHoursConflictedApplications, scheduleHash, timeSpan);

    public TimeSpan GetConflictedApplicationsHoursSum(int? scheduleHash)
        => GetFromScheduleDictionary(_sumHoursConflictedApplications, scheduleHash);

    public void AddNonConflictedApplicationsHours(int? scheduleHash, TimeSpan timeSpan)
        => AddToScheduleDictionary(_sumHoursNonConflictedApplications, scheduleHash, timeSpan);

    public TimeSpan GetNonConflictedApplicationsHoursSum(int? scheduleHash)
        => GetFromScheduleDictionary(_sumHoursNonConflictedApplications, scheduleHash);

    /// <summary>
    /// Overtime has only a Set path, so each call replaces the stored value rather than adding to
    /// it.
    /// </summary>
    public void SetOvertimeSum(int? scheduleHash, TimeSpan timeSpan)
        => SetInScheduleDictionary(_overtimeSums, scheduleHash, timeSpan);

    public TimeSpan GetOvertimeSum(int? scheduleHash)
        => GetFromScheduleDictionary(_overtimeSums, scheduleHash);

    public void AddNightHours(int? scheduleHash, TimeSpan timeSpan)
        => AddToScheduleDictionary(_nightHoursSums, scheduleHash, timeSpan);

    public TimeSpan GetNightHoursSum(int? scheduleHash)
        => GetFromScheduleDictionary(_nightHoursSums, scheduleHash);

    private static void AddToScheduleDictionary(Dictionary<int, TimeSpan> dictionary, int? scheduleHash, TimeSpan timeSpan)
    {
        // A null hash is stored under int.MinValue, so Get(int.MinValue) returns whatever was
        // added with a null hash.
        var key = scheduleHash ?? int.MinValue;
        // The first add for a key stores the span as it is, and later adds sum onto it;
        // TimeSpan.Add throws OverflowException if the total passes TimeSpan.MaxValue.
        if (dictionary.TryGetValue(key, out var current))
            dictionary[key] = current.Add(timeSpan);
        else
            dictionary[key] = timeSpan;
    }

    private static TimeSpan GetFromScheduleDictionary(Dictionary<int, TimeSpan> dictionary, int? scheduleHash)
    {
        // A null hash reads the sum over every key, the int.MinValue bucket included, rather than
        // that bucket alone; for example, after Add(5, 2h), Add(5, 30m) and Add(null, 1h),
        // Get(null) gives 3h30m while Get(5) gives 2h30m.
        if (scheduleHash == null)
            return dictionary.Values.Aggregate(TimeSpan.Zero, (sum, ts) => sum.Add(ts));

        // A hash that was never added reads as zero, so callers never see a missing-key error.
        return dictionary.TryGetValue(scheduleHash.Value, out var val) ? val : TimeSpan.Zero;
    }

    private static void SetInScheduleDictionary(Dictionary<int, TimeSpan> dictionary, int? scheduleHash, TimeSpan timeSpan)
    {
        // Uses the same null-to-int.MinValue mapping as the add path, so Set and Add calls for a
        // null hash act on the same entry.
        var key = scheduleHash ?? int.MinValue;
        dictionary[key] = timeSpan;
    }
}
