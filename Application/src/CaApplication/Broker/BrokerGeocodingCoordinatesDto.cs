/*
 * Holds a latitude and longitude read from JSON keys "lat" and "lng".
 */
using System.Text.Json.Serialization;

namespace Application.CaApplication.Broker;

public class BrokerGeocodingCoordinatesDto
{
    [JsonPropertyName("lat")]
    public double Latitude { get; set; }

    [JsonPropertyName("lng")]
    public double Longitude { get; set; }
}
