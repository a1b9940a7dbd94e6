namespace Application.Core.Models.Dto;

/// <summary>
/// A company address as the client reads it.
/// </summary>
public class CompanyAddressView
{
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? Street { get; set; }
    public string? City { get; set; }
    public string? PostalCode { get; set; }
}
