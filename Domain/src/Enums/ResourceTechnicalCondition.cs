/*
 * Technical conditions: Good 0, InRepair 1.
 */
namespace Domain.Enums;

public enum ResourceTechnicalCondition
{
    Good = 0,
    InRepair = 1
}
