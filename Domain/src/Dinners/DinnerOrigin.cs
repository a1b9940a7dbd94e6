/*
 * Dinner origins with explicit values; here Default is 0.
 */
namespace Domain.Dinners;

public enum DinnerOrigin
{
    Default = 0,
    SqlImport = 1,
    ExcelImport = 2
}
