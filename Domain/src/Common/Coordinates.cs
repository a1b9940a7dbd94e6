namespace Domain.Common;

/// <summary>
/// A position with its accuracy in metres.
/// </summary>
public record Coordinates(double Latitude, double Longitude, int Accuracy)
{
    private const double EarthRadiusKm = 6371.0;

    /// <summary>
    /// Great-circle (haversine) distance to another position, in kilometres.
    /// </summary>
    public double DistanceTo(Coordinates other)
    {
        static double Rad(double degrees) => degrees * Math.PI / 180.0;
        var dLat = Rad(other.Latitude - Latitude);
        var dLon = Rad(other.Longitude - Longitude);
        var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                Math.Cos(Rad(Latitude)) * Math.Cos(Rad(other.Latitude)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
        return EarthRadiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
    }
}
