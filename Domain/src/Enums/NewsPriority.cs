/*
 * News priorities: Low 0, Normal 1, High 2.
 */
namespace Domain.Enums;

public enum NewsPriority
{
    Low,
    Normal,
    High
}
