/*
 * Names the approval routes a bonus workflow can follow, numbered explicitly from 1 to 8.
 */
namespace Domain.BonusWorkflow;

public enum BonusWorkflowPath
{
    BoardOnly = 1,
    FirstLevelThenBoard = 2,
    FirstLevelSecondLevelThenBoard = 3,
    BoardMember = 4,
    BoardMemberGather = 5,
    BoardMemberGatherProtokolant = 6,
    FirstLevelOnly = 7,
    SecondLevelAfterFirst = 8,
}
