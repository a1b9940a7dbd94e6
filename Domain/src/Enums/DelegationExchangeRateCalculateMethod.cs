/*
 * Exchange rate methods: Nbp is 0, CostDates is 1.
 */
namespace Domain.Enums;

public enum DelegationExchangeRateCalculateMethod
{
    Nbp,
    CostDates,
}
