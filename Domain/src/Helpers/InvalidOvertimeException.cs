namespace Domain.Helpers;

/// <summary>
/// An overtime balance operation that the balance's state does not allow.
/// </summary>
public class InvalidOvertimeException : Exception
{
    public InvalidOvertimeException(string message) : base(message)
    {
    }
}
