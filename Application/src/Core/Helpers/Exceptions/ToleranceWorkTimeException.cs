namespace Application.Core.Helpers.Exceptions;

/// <summary>
/// A smart entry or exit falls outside the company's time tolerance.
/// </summary>
public class ToleranceWorkTimeException : Exception
{
    public ToleranceWorkTimeException(DateTime time, string userId)
        : base($"Time {time:yyyy-MM-dd HH:mm} is outside the tolerance for user {userId}.")
    {
    }
}
