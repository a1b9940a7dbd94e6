namespace Application.Core.Models.Dto;

/// <summary>
/// A company address as the form sends it; the id comes from the route.
/// </summary>
public class CompanyAddressDto
{
    public string? Name { get; set; }
    public string? Street { get; set; }
    public string? City { get; set; }
    public string? PostalCode { get; set; }
}
