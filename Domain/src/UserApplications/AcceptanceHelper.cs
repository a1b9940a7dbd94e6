using Domain.Abstractions;

namespace Domain.UserApplications;

/// <summary>
/// Finds the steps of an acceptance queue, which are worked through in Order.
/// </summary>
public static class AcceptanceHelper
{
    /// <summary>
    /// The current step: the first one not done. When every step is done, the last step; null for
    /// an empty queue.
    /// </summary>
    public static T? GetAcceptanceType<T>(this IEnumerable<T> queue) where T : class, IAcceptanceQueue
    {
        var ordered = queue.OrderBy(q => q.Order).ToList();
        return ordered.FirstOrDefault(q => !q.Done) ?? ordered.LastOrDefault();
    }

    /// <summary>
    /// The first step not done that comes after the step with the given id; null when that step is
    /// the last one.
    /// </summary>
    public static T? GetAcceptanceType<T>(this IEnumerable<T> queue, int currentId) where T : class, IAcceptanceQueue
    {
        var ordered = queue.OrderBy(q => q.Order).ToList();
        var current = ordered.FindIndex(q => q.Id == currentId);
        return ordered.Skip(current + 1).FirstOrDefault(q => !q.Done);
    }
}
