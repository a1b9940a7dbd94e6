/*
 * Holds one employee's bonus within a workflow, with a separate percent and comment for each
 * approval level plus a final percent. Every percent must lie between 0 and 100. Level percents
 * also may not exceed the engagement percent when one is set. BonusWorkflowData reads
 * HasBonusPercentFor to gate level moves and calls SetFinalBonusPercentFrom during finalization.
 * Attachments sit in a private list exposed read-only and change only through AddAttachment and
 * RemoveAttachment.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain.BonusWorkflow;

public sealed class BonusWorkflowLine
{
    private readonly List<BonusWorkflowLineAttachment> _attachments = new();

    public int Id { get; set; }

    public int BonusWorkflowDataUserApplicationId { get; set; }

    public BonusWorkflowData BonusWorkflowData { get; set; } = null!;

    [Required]
    public string EmployeeId { get; set; } = null!;

    public ApplicationUser Employee { get; set; } = null!;

    /// <summary>
    /// Optional cap on the level percents; when null, only the 0 to 100 range applies.
    /// </summary>
    public decimal? EngagementBonusPercent { get; private set; }

    public decimal? FirstLevelBonusPercent { get; private set; }

    public decimal? SecondLevelBonusPercent { get; private set; }

    public decimal? BoardBonusPercent { get; private set; }

    public decimal? FinalBonusPercent { get; private set; }

    [StringLength(255)]
    public string? FirstLevelComment { get; private set; }

    [StringLength(255)]
    public string? SecondLevelComment { get; private set; }

    [StringLength(255)]
    public string? BoardComment { get; private set; }

    [MaxLength(9_999_999)]
    public string? FullJustification { get; private set; }

    public IReadOnlyCollection<BonusWorkflowLineAttachment> Attachments => _attachments.AsReadOnly();

    public static BonusWorkflowLine Create(string employeeId, decimal? engagementBonusPercent)
    {
        if (string.IsNullOrWhiteSpace(employeeId))
        {
            throw new ArgumentException("Employee id is required.", nameof(employeeId));
        }

        // The engagement percent is only range-checked: 150 throws, and null is kept as null.
        if (engagementBonusPercent.HasValue)
        {
            ValidatePercent(engagementBonusPercent.Value);
        }

        // FirstLevelBonusPercent starts at zero rather than null, so
        // HasBonusPercentFor(FirstLevel) is true for every newly created line.
        return new BonusWorkflowLine
        {
            EmployeeId = employeeId,
            EngagementBonusPercent = engagementBonusPercent,
            FirstLevelBonusPercent = decimal.Zero
        };
    }

    public void SetFirstLevelBonusPercent(decimal value, string? comment = null)
    {
        // With an engagement percent of 10, a value of 12 throws and 8 is accepted. The comment is
        // replaced even when the new one is null.
        ValidateBonusPercent(value);
        FirstLevelBonusPercent = value;
        FirstLevelComment = comment;
    }

    public void SetSecondLevelBonusPercent(decimal value, string? comment = null)
    {
        ValidateBonusPercent(value);
        SecondLevelBonusPercent = value;
        SecondLevelComment = comment;
    }

    public void SetBoardBonusPercent(decimal value, string? comment = null)
    {
        ValidateBonusPercent(value);
        BoardBonusPercent = value;
        BoardComment = comment;
    }

    public void SetFinalBonusPercent(decimal value)
    {
        // Checks only the 0 to 100 range, not the engagement cap.
        ValidatePercent(value);
        FinalBonusPercent = value;
    }

    public void SetFinalBonusPercentFrom(BonusWorkflowLevel workflowLevel)
    {
        // Picks the percent recorded for the level. Board and HrSubstituteForBoard share
        // BoardBonusPercent, and any other level throws.
        var value = workflowLevel switch
        {
            BonusWorkflowLevel.FirstLevel => FirstLevelBonusPercent,
            BonusWorkflowLevel.SecondLevel => SecondLevelBonusPercent,
            BonusWorkflowLevel.Board or BonusWorkflowLevel.HrSubstituteForBoard => BoardBonusPercent,
            _ => throw new ArgumentOutOfRangeException(nameof(workflowLevel), workflowLevel, null)
        };

        if (!value.HasValue)
        {
            throw new InvalidOperationException(
                $"Cannot finalize bonus for employee {EmployeeId} from level {workflowLevel} without a set percentage.");
        }

        SetFinalBonusPercent(value.Value);
    }

    public void SetFullJustification(string? value)
    {
        // Blank or whitespace-only text is stored as null, so an empty justification reads as
        // absent.
        FullJustification = string.IsNullOrWhiteSpace(value)
            ? null
            : value;
    }

    public void AddAttachment(BonusWorkflowLineAttachment attachment)
    {
        ArgumentNullException.ThrowIfNull(attachment);

        // Sets the navigation and copies this line's Id as it stands at the time of the call.
        attachment.BonusWorkflowLine = this;
        attachment.BonusWorkflowLineId = Id;

        _attachments.Add(attachment);
    }

    public void RemoveAttachment(BonusWorkflowLineAttachment attachment)
    {
        ArgumentNullException.ThrowIfNull(attachment);

        // No equality is defined on the attachment type, so removal matches by reference; an
        // attachment not in the list is ignored.
        _attachments.Remove(attachment);
    }

    public bool HasBonusPercentFor(BonusWorkflowLevel workflowLevel)
    {
        return workflowLevel switch
        {
            BonusWorkflowLevel.FirstLevel => FirstLevelBonusPercent.HasValue,
            BonusWorkflowLevel.SecondLevel => SecondLevelBonusPercent.HasValue,
            BonusWorkflowLevel.Board or BonusWorkflowLevel.HrSubstituteForBoard => BoardBonusPercent.HasValue,
            _ => throw new ArgumentOutOfRangeException(nameof(workflowLevel), workflowLevel, null)
        };
    }

    private void ValidateBonusPercent(decimal value)
    {
        ValidatePercent(value);

        // A null engagement percent means no cap. A value equal to the cap passes, and only a
        // larger one throws.
        if (EngagementBonusPercent.HasValue && value > EngagementBonusPercent.Value)
        {
            throw new InvalidOperationException(
                "Bonus percent cannot exceed the engagement bonus percent.");
        }
    }

    private static void ValidatePercent(decimal value)
    {
        // Both bounds are inclusive: 0 and 100 pass, while -0.01 or 100.01 throw.
        if (value is < decimal.Zero or > 100)
        {
            throw new ArgumentOutOfRangeException(
                nameof(value),
                "Bonus percent must be between 0 and 100.");
        }
    }
}
