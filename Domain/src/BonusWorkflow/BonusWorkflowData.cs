/*
 * Holds one monthly bonus settlement for a user application and moves it through approval levels.
 * Create checks the month and picks the starting level from the path, and AddLine attaches lines.
 * MoveToNextLevel and ReturnToPreviousLevel change CurrentWorkflowLevel and append a History
 * entry. FinalizeWorkflow copies each line's percent for the current level into its final percent
 * and stamps FinalizedAt. Once FinalizedAt is set, level changes and a second finalization throw.
 * Every line must carry a percent for a level before the workflow can leave that level or finalize
 * at it.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain.BonusWorkflow;

public sealed class BonusWorkflowData
{
    public int UserApplicationId { get; set; }

    public UserApplication UserApplication { get; set; } = null!;

    /// <summary>
    /// Set only through Create; the private setters keep these settings fixed afterwards.
    /// </summary>
    public int SettlementYear { get; private set; }

    public int SettlementMonth { get; private set; }

    public bool RequiresBoardApproval { get; private set; }

    public bool CanBeApprovedByHrInsteadOfBoard { get; private set; }

    /// <summary>
    /// Holds the latest comment from ReturnToPreviousLevel; later forward moves do not clear it.
    /// </summary>
    [StringLength(255)]
    public string? ReturnComment { get; private set; }

    /// <summary>
    /// Set once by FinalizeWorkflowFromLevel from the local clock; a non-null value blocks any
    /// further level change or finalization.
    /// </summary>
    public DateTime? FinalizedAt { get; private set; }

    public DateTime? ExportedToR2PlatnikAt { get; private set; }

    /// <summary>
    /// These defaults apply when an instance is built without Create; Create overwrites both.
    /// </summary>
    public BonusWorkflowPath WorkflowPath { get; private set; } = BonusWorkflowPath.FirstLevelSecondLevelThenBoard;

    public BonusWorkflowLevel CurrentWorkflowLevel { get; private set; } = BonusWorkflowLevel.FirstLevel;

    public ICollection<BonusWorkflowLine> Lines { get; set; } = new List<BonusWorkflowLine>();

    public ICollection<BonusWorkflowHistory> History { get; set; } = new List<BonusWorkflowHistory>();

    public static BonusWorkflowData Create(
        int settlementYear,
        int settlementMonth,
        BonusWorkflowPath workflowPath,
        bool requiresBoardApproval,
        bool canBeApprovedByHrInsteadOfBoard)
    {
        // Only the month is range-checked and the year is stored as given; for example, month 0 or
        // 13 throws.
        if (settlementMonth is < 1 or > 12)
        {
            throw new ArgumentOutOfRangeException(
                nameof(settlementMonth),
                "Settlement month must be between 1 and 12.");
        }

        // The starting level follows the path: BoardOnly starts at Board and the other two
        // supported paths at FirstLevel. Any other path makes GetInitialLevel throw before an
        // object is returned.
        return new BonusWorkflowData
        {
            SettlementYear = settlementYear,
            SettlementMonth = settlementMonth,
            WorkflowPath = workflowPath,
            CurrentWorkflowLevel = GetInitialLevel(workflowPath),
            RequiresBoardApproval = requiresBoardApproval,
            CanBeApprovedByHrInsteadOfBoard = canBeApprovedByHrInsteadOfBoard
        };
    }

    public void AddLine(BonusWorkflowLine line)
    {
        ArgumentNullException.ThrowIfNull(line);

        // The line's key is copied from this workflow's UserApplicationId as it stands at the time
        // of the call.
        line.BonusWorkflowData = this;
        line.BonusWorkflowDataUserApplicationId = UserApplicationId;

        Lines.Add(line);
    }

    public void MoveToNextLevel(string performedByUserId, string? comment = null)
    {
        if (FinalizedAt.HasValue)
        {
            throw new InvalidOperationException("Cannot change workflow level after finalization.");
        }

        // The current level must be complete before it is left. For example, moving from
        // SecondLevel needs SecondLevelBonusPercent on every line, and a workflow with no lines
        // also throws here.
        ValidateLinesAreCompleteFor(CurrentWorkflowLevel);

        // The next level is computed before anything changes, so if GetNextLevel throws, the level
        // and History stay as they were.
        var nextLevel = GetNextLevel();
        var fromLevel = CurrentWorkflowLevel;

        CurrentWorkflowLevel = nextLevel;

        History.Add(new BonusWorkflowHistory
        {
            BonusWorkflowData = this,
            BonusWorkflowDataUserApplicationId = UserApplicationId,
            FromLevel = fromLevel,
            ToLevel = nextLevel,
            PerformedByUserId = performedByUserId,
            Comment = comment
        });
    }

    public void ReturnToPreviousLevel(string performedByUserId, string comment)
    {
        if (FinalizedAt.HasValue)
        {
            throw new InvalidOperationException("Cannot return workflow after finalization.");
        }

        // Through GetNextLevel, SecondLevel is reached only on the FirstLevelSecondLevelThenBoard
        // path, and a return always goes back to FirstLevel.
        if (CurrentWorkflowLevel != BonusWorkflowLevel.SecondLevel)
        {
            throw new InvalidOperationException(
                "Workflow can only be returned from second level to first level.");
        }

        if (string.IsNullOrWhiteSpace(comment))
        {
            throw new InvalidOperationException("Return comment is required.");
        }

        // The comment is kept on the workflow and also in the History entry. MoveToLevel skips the
        // line-completeness check that MoveToNextLevel applies.
        ReturnComment = comment;
        MoveToLevel(BonusWorkflowLevel.FirstLevel, performedByUserId, comment);
    }

    public void FinalizeWorkflow(string performedByUserId)
    {
        // Finalizes at the current level, so the equality check in ValidateFinalizationLevel
        // passes by construction.
        FinalizeWorkflowFromLevel(CurrentWorkflowLevel, performedByUserId);
    }

    public void FinalizeWorkflowFromLevel(
        BonusWorkflowLevel finalizationLevel,
        string performedByUserId)
    {
        if (FinalizedAt.HasValue)
        {
            throw new InvalidOperationException("Workflow has already been finalized.");
        }

        if (Lines.Count == 0)
        {
            throw new InvalidOperationException("Workflow cannot be finalized without bonus lines.");
        }

        // Both checks run before any line is touched, so a failure leaves every final percent and
        // FinalizedAt unchanged.
        ValidateFinalizationLevel(finalizationLevel);
        ValidateLinesAreCompleteFor(finalizationLevel);

        // Copies each line's percent for the finalization level into FinalBonusPercent; at Board
        // or HrSubstituteForBoard that is BoardBonusPercent.
        foreach (var line in Lines)
        {
            line.SetFinalBonusPercentFrom(finalizationLevel);
        }

        FinalizedAt = DateTime.Now;

        // Finalization is logged as a self-transition, with FromLevel equal to ToLevel.
        History.Add(new BonusWorkflowHistory
        {
            BonusWorkflowData = this,
            BonusWorkflowDataUserApplicationId = UserApplicationId,
            FromLevel = finalizationLevel,
            ToLevel = finalizationLevel,
            PerformedByUserId = performedByUserId,
            Comment = "Workflow finalized"
        });
    }

    private void ValidateFinalizationLevel(BonusWorkflowLevel finalizationLevel)
    {
        if (finalizationLevel != CurrentWorkflowLevel)
        {
            throw new InvalidOperationException(
                "Workflow can only be finalized from the current workflow level.");
        }

        // With RequiresBoardApproval set, only Board or HrSubstituteForBoard qualify. For example,
        // a FirstLevelThenBoard workflow still at FirstLevel must move to Board before it can
        // finalize.
        if (RequiresBoardApproval &&
            finalizationLevel is not BonusWorkflowLevel.Board and not BonusWorkflowLevel.HrSubstituteForBoard)
        {
            throw new InvalidOperationException(
                "Workflow requiring board approval can only be finalized at board level.");
        }
    }

    private void ValidateLinesAreCompleteFor(BonusWorkflowLevel workflowLevel)
    {
        if (Lines.Count == 0)
        {
            throw new InvalidOperationException("Workflow must contain bonus lines.");
        }

        // For levels other than FirstLevel, SecondLevel, Board and HrSubstituteForBoard,
        // HasBonusPercentFor throws ArgumentOutOfRangeException here.
        if (Lines.Any(line => !line.HasBonusPercentFor(workflowLevel)))
        {
            throw new InvalidOperationException(
                $"All workflow lines must have a bonus percent set for level {workflowLevel}.");
        }
    }

    private static BonusWorkflowLevel GetInitialLevel(BonusWorkflowPath workflowPath)
    {
        return workflowPath switch
        {
            BonusWorkflowPath.BoardOnly => BonusWorkflowLevel.Board,
            BonusWorkflowPath.FirstLevelThenBoard => BonusWorkflowLevel.FirstLevel,
            BonusWorkflowPath.FirstLevelSecondLevelThenBoard => BonusWorkflowLevel.FirstLevel,
            _ => throw new ArgumentOutOfRangeException(nameof(workflowPath), workflowPath, null)
        };
    }

    private BonusWorkflowLevel GetNextLevel()
    {
        // Matches on the path and the level together. Only the first three paths have transitions:
        // FirstLevel to SecondLevel to Board, or FirstLevel to Board, while BoardOnly moves any
        // non-Board level to Board. Board ends each sequence, and any other path reaches the last
        // arm and throws.
        return (WorkflowPath, CurrentWorkflowLevel) switch
        {
            (BonusWorkflowPath.BoardOnly, BonusWorkflowLevel.Board) =>
                throw new InvalidOperationException(
                    "Board-only workflow is already at its final approval level."),

            (BonusWorkflowPath.BoardOnly, _) =>
                BonusWorkflowLevel.Board,

            (BonusWorkflowPath.FirstLevelThenBoard, BonusWorkflowLevel.FirstLevel) =>
                BonusWorkflowLevel.Board,

            (BonusWorkflowPath.FirstLevelThenBoard, BonusWorkflowLevel.Board) =>
                throw new InvalidOperationException(
                    "First-level-then-board workflow is already at board level."),

            (BonusWorkflowPath.FirstLevelSecondLevelThenBoard, BonusWorkflowLevel.FirstLevel) =>
                BonusWorkflowLevel.SecondLevel,

            (BonusWorkflowPath.FirstLevelSecondLevelThenBoard, BonusWorkflowLevel.SecondLevel) =>
                BonusWorkflowLevel.Board,

            (BonusWorkflowPath.FirstLevelSecondLevelThenBoard, BonusWorkflowLevel.Board) =>
                throw new InvalidOperationException(
                    "First-level-second-level-then-board workflow is already at board level."),

            (BonusWorkflowPath.FirstLevelThenBoard or BonusWorkflowPath.FirstLevelSecondLevelThenBoard, _) =>
                throw new InvalidOperationException(
                    $"Cannot move from {CurrentWorkflowLevel} in workflow path {WorkflowPath}."),

            _ => throw new InvalidOperationException(
                $"Unsupported workflow path {WorkflowPath}.")
        };
    }

    /// <summary>
    /// Sets the level and logs the move without validation; each caller runs its own checks first.
    /// </summary>
    private void MoveToLevel(
        BonusWorkflowLevel targetLevel,
        string performedByUserId,
        string? comment = null)
    {
        var fromLevel = CurrentWorkflowLevel;

        CurrentWorkflowLevel = targetLevel;

        History.Add(new BonusWorkflowHistory
        {
            BonusWorkflowData = this,
            BonusWorkflowDataUserApplicationId = UserApplicationId,
            FromLevel = fromLevel,
            ToLevel = targetLevel,
            PerformedByUserId = performedByUserId,
            Comment = comment
        });
    }
}
