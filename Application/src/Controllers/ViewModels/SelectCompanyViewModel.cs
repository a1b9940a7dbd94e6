/*
 * Request body for choosing a company, with language, two-factor code and a cookie opt-out.
 */
namespace Application.Controllers.ViewModels;

public class SelectCompanyViewModel
{
    public string CompanyId { get; set; }
    public string Language { get; set; }
    public string TwoFactorCode { get; set; }

    public bool DisableCookie { get; set; }
}
