/*
 * Names the approval levels a bonus workflow can be at, numbered explicitly from 1 to 9.
 */
namespace Domain.BonusWorkflow;

public enum BonusWorkflowLevel
{
    FirstLevel = 1,
    SecondLevel = 2,
    Board = 3,
    HrSubstituteForBoard = 4,
    BoardMember = 5,
    BoardMemberGather = 6,
    Protokolant = 7,
    BoardSecondarySignature = 8,
    Finalization = 9,
}
