namespace Domain.Helpers;

/// <summary>
/// How the values of one HR component model are exported.
/// </summary>
public class HrComponentModelExportConfiguration
{
    public int Id { get; set; }

    public bool AllowExportPublicApi { get; set; }
    public int? ParentId { get; set; }

    public int HrComponentModelId { get; set; }
    public HrComponentModel HrComponentModel { get; set; }
}
