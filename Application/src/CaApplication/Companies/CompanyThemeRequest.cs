/*
 * Carries an optional primary color; null is allowed.
 */
namespace Application.CaApplication.Companies;

public class CompanyThemeRequest
{
    public string? PrimaryColor { get; set; }
}
