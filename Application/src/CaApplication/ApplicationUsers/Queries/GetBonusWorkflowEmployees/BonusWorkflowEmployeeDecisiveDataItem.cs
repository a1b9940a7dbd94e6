/*
 * Holds one named decisive-data entry for an employee: a key that is expected to be set and a
 * value that may be null.
 */
namespace Application.CaApplication.ApplicationUsers.Queries.GetBonusWorkflowEmployees;

public sealed class BonusWorkflowEmployeeDecisiveDataItem
{
    public string Key { get; init; } = null!;

    public string? Value { get; init; }
}
