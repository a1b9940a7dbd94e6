/*
 * Commuting kinds: TwoWay is 0, OneWay is 1.
 */
namespace Domain.Enums;

public enum CommutingType
{
    TwoWay,
    OneWay
}
