/*
 * Exception whose message quotes a company name that already exists.
 */
namespace Application.Core.Helpers.Exceptions;

public class CompanyNameAlreadyExistsException : Exception
{
    public CompanyNameAlreadyExistsException(string name)
        : base($"Company name '{name}' already exists.")
    {
    }
}
