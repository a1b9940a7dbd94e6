namespace Application.Controllers.Resources;

/// <summary>Kody powodów niepowodzenia walidacji RCP zgłaszanych przez klienta.</summary>
public static class RcpValidationCode
{
    /// <summary>
    /// Codes are plain strings sent to the client, so changing a value breaks clients that match on
    /// it.
    /// </summary>
    public const string Collision = "COLLISION";
    public const string CoordinatesRequired = "COORDINATES_REQUIRED";
    public const string LocationNotAllowed = "LOCATION_NOT_ALLOWED";
    public const string InvalidEntrance = "INVALID_ENTRANCE";
}
