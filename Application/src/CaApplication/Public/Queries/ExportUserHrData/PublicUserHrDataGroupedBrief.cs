namespace Application.CaApplication.Public.Queries.ExportUserHrData;

/// <summary>
/// One employee with the HR component values exported for them.
/// </summary>
public class PublicUserHrDataGroupedBrief
{
    public string UserId { get; set; }
    public string UserDisplayName { get; set; }
    public List<PublicHrDataRecord> HrComponents { get; set; } = new();
}
