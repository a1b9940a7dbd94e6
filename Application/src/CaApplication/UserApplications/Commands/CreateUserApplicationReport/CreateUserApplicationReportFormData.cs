namespace Application.CaApplication.UserApplications.Commands.CreateUserApplicationReport;

/// <summary>
/// Form part of the report upload; the file itself travels as the form's first file.
/// </summary>
public class CreateUserApplicationReportFormData
{
}
