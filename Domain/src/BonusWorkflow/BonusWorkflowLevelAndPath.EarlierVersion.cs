/*
 * Bonus workflow levels 1–4 and paths 1–3; neither enum defines a 0 member.
 */
namespace Domain.BonusWorkflow;

public enum BonusWorkflowLevel
{
    FirstLevel=1,
    SecondLevel=2,
    Board=3,
    HrSubstituteForBoard = 4
}

public enum BonusWorkflowPath
{
    BoardOnly = 1,
    FirstLevelThenBoard = 2,
    FirstLevelSecondLevelThenBoard=3
}
