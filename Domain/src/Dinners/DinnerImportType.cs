/*
 * Import kinds: Default is 2, not 0; Sql is default(T).
 */
namespace Domain.Dinners;

public enum DinnerImportType
{
    Sql,
    Excel,
    Default,
}
