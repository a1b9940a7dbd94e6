/*
 * Holds an error code together with a company name and an application name.
 */
namespace Application.Controllers.ViewModels;

public class MultipleApplicationConfigValidationViewModel
{
    public string ErrorCode { get; set; }
    public string CompanyName { get; set; }
    public string ApplicationName { get; set; }
}
