/*
 * ERP distributions with explicit values 0–5 in declaration order.
 */
namespace Domain.Enums;

public enum ErpDistribution
{
    Lorvomex = 0,
    Graffiti = 1,
    Gt = 2,
    Host = 3,
    Standard = 4,
    New = 5,
}
