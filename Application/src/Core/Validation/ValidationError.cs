/*
 * Holds one validation failure: the affected field and its error message.
 */
namespace Application.Core.Validation;
public class ValidationError
{
    public string Field { get; set; }

    public string Error { get; set; }
}
