namespace Domain.Dinners;

/// <summary>
/// Where a company's canteen meals are read from: a database, the query that lists them, and the HR
/// elements that hold the subsidy and supplement.
/// </summary>
public class DinnerConfiguration
{
    public int Id { get; set; }
    public DinnerImportType ImportType { get; set; }
    public string? ConnectionString { get; set; }
    public string? Query { get; set; }
    public int RcpCardLength { get; set; }

    public int? SubsidyElementId { get; set; }
    public int? SubsidyParentId { get; set; }
    public int? SupplementElementId { get; set; }
    public int? SupplementParentId { get; set; }

    public Guid CompanyId { get; set; }
    public Company Company { get; set; }
}
