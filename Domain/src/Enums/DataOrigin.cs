/*
 * Data origins: Erp is 0, All is 1.
 */
namespace Domain.Enums;

public enum DataOrigin
{
    Erp,
    All
}
