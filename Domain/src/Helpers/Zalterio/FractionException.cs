/*
 * Exception type that only passes its message on to Exception.
 */
namespace Domain.Helpers.Zalterio;

public class FractionException : Exception
{
    public FractionException(string Message)
        : base(Message)
    {
    }
}
