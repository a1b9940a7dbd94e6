namespace Application.Validators;

public class ApplicationDataValidationResult
{
}
