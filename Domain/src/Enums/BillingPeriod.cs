/*
 * Billing periods valued 1, 2, 3, 4, 6 and 12; no member is 0.
 */
namespace Domain.Enums;

public enum BillingPeriod
{
    Month1 = 1,
    Month2 = 2,
    Month3 = 3,
    Month4 = 4,
    Month6 = 6,
    Month12 = 12
}
