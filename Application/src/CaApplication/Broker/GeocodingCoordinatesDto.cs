/*
 * A plain latitude and longitude pair with no JSON key names attached.
 */
namespace Application.CaApplication.Broker;

public class GeocodingCoordinatesDto
{
    public double Latitude { get; set; }
    public double Longitude { get; set; }
}
