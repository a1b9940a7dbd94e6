namespace Application.CaApplication.Public.Queries.ExportUserHrData;

/// <summary>
/// One exported HR component value; Value holds the dictionary entry's text for dictionary values.
/// </summary>
public class PublicHrDataRecord
{
    public int ComponentId { get; set; }
    public int ValueId { get; set; }
    public string? Value { get; set; }
    public int DataIndex { get; set; }
    public int ValueIndex { get; set; }
    public int? ParentId { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public Guid Guid { get; set; }
}
