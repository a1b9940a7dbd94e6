/*
 * Exception whose message gives the refused latitude and longitude along with the user id they
 * were refused for.
 */
using Domain.Common;

namespace Application.Core.Helpers.Exceptions;

public class LocationNotAllowedException : Exception
{
    public LocationNotAllowedException(Coordinates coordinates, string userId)
        : base($"Location {coordinates.Latitude}, {coordinates.Longitude} is not allowed for user {userId}.")
    {
    }
}
