/*
 * Amortization methods: Linear 0, Regressive 1.
 */
namespace Domain.Enums;

public enum ResourceAmortizationMethod
{
    Linear = 0,
    Regressive = 1
}
