/*
 * Describes one employee returned by the bonus workflow queries, with identity and name fields, an
 * optional engagement bonus percentage and decisive data items that start as an empty list rather
 * than null.
 */
namespace Application.CaApplication.ApplicationUsers.Queries.GetBonusWorkflowEmployees;

public sealed class BonusWorkflowEmployeeResource
{
    public string Id { get; init; } = null!;

    public string? UserName { get; init; }

    public string? FirstName { get; init; }

    public string? LastName { get; init; }

    public string? DisplayName { get; init; }

    public decimal? EngagementBonusPercent { get; init; }

    public List<BonusWorkflowEmployeeDecisiveDataItem> DecisiveData { get; init; } = new();
}
