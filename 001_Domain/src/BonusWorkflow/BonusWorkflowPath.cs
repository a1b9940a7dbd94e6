namespace Domain.BonusWorkflow;

/// <summary>
/// Decides the starting level and the order of later levels.
/// </summary>
public enum BonusWorkflowPath
{
    BoardOnly = 1,
    FirstLevelThenBoard = 2,
    FirstLevelSecondLevelThenBoard = 3
}
