/*
 * Stores one snapshot of a work time's entrance and exit, before and after a change, plus its
 * original times and who changed it. WorkTime.CreateLog fills it only when StartDate or EndDate
 * differs from the values passed in, keeping just the time of day, so the date part is lost.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Domain.WorkTimes;

namespace Domain;

/// <summary>
/// Represents a coresponding change in a <see cref="WorkTime"/> table, after a manual confirmation.
/// </summary>
public class WorkTimeChangeHistory
{
    public int Id { get; set; }
    public int WorkTimeId { get; set; }
    public WorkTime WorkTime { get; set; } = default!;
    public string? UserId { get; set; }
    public ApplicationUser? User { get; set; }

    /// <summary>
    /// A time(0) column keeps no fractions of a second.
    /// </summary>
    [Column(TypeName = "time(0)")]
    public TimeSpan? EntranceBefore { get; set; }
    [Column(TypeName = "time(0)")]
    public TimeSpan? EntranceAfter { get; set; }
    [Column(TypeName = "time(0)")]
    public TimeSpan? OriginalEntrance { get; set; }
    [Column(TypeName = "time(0)")]
    public TimeSpan? ExitBefore { get; set; }
    [Column(TypeName = "time(0)")]
    public TimeSpan? ExitAfter { get; set; }
    [Column(TypeName = "time(0)")]
    public TimeSpan? OriginalExit { get; set; }

    public WorkTimeChangeHistoryOrigin Origin { get; set; }
    public DateTime CreatedDate { get; set; }

    public WorkTimeChangeHistory() {
        CreatedDate = DateTime.Now;
    }

    public Guid CompanyId { get; set; }
}
