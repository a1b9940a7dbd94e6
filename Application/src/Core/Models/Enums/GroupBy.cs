/*
 * The period used to group results: month, year or billing period.
 */
namespace Application.Core.Models.Enums;

public enum GroupBy
{
    Month,
    Year,
    BillingPeriod
}
