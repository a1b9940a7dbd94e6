namespace Domain.Dinners;

/// <summary>
/// Where a company's canteen meals are read from: a database and the query that lists them.
/// </summary>
public class DinnerConfiguration
{
    public int Id { get; set; }

    public Guid CompanyId { get; set; }
    public Company Company { get; set; }
}
