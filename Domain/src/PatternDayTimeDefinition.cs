/*
 * Holds one time range of a pattern day: its start and end, optional work-time ticks, break and
 * work-time flags, and a dictionary id. Equals and GetHashCode read the same content fields and
 * ignore Id and PatternDayId. Two definitions with equal content therefore match even when they
 * belong to different rows or days.
 */
using Domain.Abstractions;
using Domain.Enums;
using Domain.Helpers;

namespace Domain;

/// <summary>
/// One time range of a pattern day, at position Index. Equality and hash cover the content only, so
/// a stored definition and its copy match.
/// </summary>
public class PatternDayTimeDefinition : IEquatable<PatternDayTimeDefinition>, IScheduleTimeModel
{
    public int Id { get; set; }
    public string? CustomName { get; set; }
    public int Index { get; set; }
    public TimeSpan StartTime { get; set; }
    public TimeSpan EndTime { get; set; }
    public long? WorkTimeTicks { get; set; }
    public bool OnlyWorkTime { get; set; }
    public bool Break { get; set; }
    public ScheduleBelongs BelongsToWorkTime { get; set; }
    public int? DictionaryId { get; set; }

    public int PatternDayId { get; set; }
    public PatternDay PatternDay { get; set; }

    /// <summary>
    /// Id, PatternDayId and the PatternDay navigation take no part in the comparison.
    /// </summary>
    public bool Equals(PatternDayTimeDefinition? other)
    {
        if (other is null)
            return false;
        if (ReferenceEquals(this, other))
            return true;

        return Index == other.Index && StartTime == other.StartTime && EndTime == other.EndTime &&
               WorkTimeTicks == other.WorkTimeTicks && OnlyWorkTime == other.OnlyWorkTime && Break == other.Break &&
               BelongsToWorkTime == other.BelongsToWorkTime && CustomName == other.CustomName &&
               DictionaryId == other.DictionaryId;
    }

    public override bool Equals(object? obj) => obj is PatternDayTimeDefinition other && Equals(other);

    /// <summary>
    /// Uses the same fields as Equals, so equal definitions always get equal hashes. CustomName
    /// goes through GetStableHash, so the result is the same in every process. A null DictionaryId
    /// hashes like 0, while Equals still tells them apart.
    /// </summary>
    public override int GetHashCode() => HashingHelper.CombineHashes(Index, StartTime.GetHashCode(), EndTime.GetHashCode(),
        WorkTimeTicks.GetHashCode(), OnlyWorkTime.GetHashCode(), Break.GetHashCode(), (int)BelongsToWorkTime,
        HashingHelper.GetStableHash(CustomName), DictionaryId ?? 0);
}
