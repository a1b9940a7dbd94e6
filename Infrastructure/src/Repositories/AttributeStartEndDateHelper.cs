namespace Infrastructure.Repositories;

/// <summary>
/// Key of one logical ERP entry while values are grouped: equal dates, employee and data index
/// make equal keys.
/// </summary>
internal sealed record AttributeStartEndDateHelper
{
    public DateTime? StartDate { get; init; }
    public DateTime? EndDate { get; init; }
    public int UserId { get; init; }
    public string DataIndex { get; init; }
}
