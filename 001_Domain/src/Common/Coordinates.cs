namespace Domain.Common;

/// <summary>
/// A position with its accuracy in metres.
/// </summary>
public record Coordinates(double Latitude, double Longitude, int Accuracy);
