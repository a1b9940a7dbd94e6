/*
 * Holds an optional latitude and longitude; either may be null.
 */
namespace Application.Controllers.Resources
{
    public class CoordinatesResource
    {
        public double? Latitude { get; set; }

        public double? Longitude { get; set; }
    }
}
