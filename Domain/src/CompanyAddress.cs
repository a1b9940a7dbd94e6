namespace Domain;

/// <summary>
/// A postal address of a company.
/// </summary>
public class CompanyAddress
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? Street { get; set; }
    public string? City { get; set; }
    public string? PostalCode { get; set; }

    public Guid CompanyId { get; set; }
    public Company Company { get; set; }
}
