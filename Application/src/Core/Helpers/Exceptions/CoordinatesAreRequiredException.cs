/*
 * Exception whose message says coordinates are required for a user id.
 */
namespace Application.Core.Helpers.Exceptions;

public class CoordinatesAreRequiredException : Exception
{
    public CoordinatesAreRequiredException(string userId)
        : base($"Coordinates are required for user {userId}.")
    {
    }
}
