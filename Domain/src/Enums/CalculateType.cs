/*
 * Aggregation kinds: Sum is 0, so default(T) is Sum, not None.
 */
namespace Domain.Enums;

public enum CalculateType
{
    Sum,
    None,
    Average,
    Max,
    Min,
    Never,
    Actually,
    Last,
}
