/*
 * Option value types: Int 0, String 1.
 */
namespace Domain.Enums;

public enum SynchronizationOptionsValueType
{
    Int,
    String
}
