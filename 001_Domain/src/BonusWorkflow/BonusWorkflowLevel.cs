namespace Domain.BonusWorkflow;

/// <summary>
/// HrSubstituteForBoard is handled like Board for percents and finalization.
/// </summary>
public enum BonusWorkflowLevel
{
    FirstLevel = 1,
    SecondLevel = 2,
    Board = 3,
    HrSubstituteForBoard = 4
}
