/*
 * Modules: Cloud is 0, Payroll is 1.
 */
namespace Domain.Enums;

public enum Module
{
    Cloud,
    Payroll
}
