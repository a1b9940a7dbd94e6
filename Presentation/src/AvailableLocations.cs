/*
 * Holds the coordinates a location setup offers and those it does not accept, plus an optional
 * application id; the constructor starts both lists empty.
 */
using Domain.Common;

namespace Presentation.Controllers;

public class AvailableLocations
{
    public List<Coordinates> Coordinates { get; set; }
    public List<Coordinates> NotAcceptedCoordinates { get; set; }
    public int? CreateCoordinatesApplicationId { get; set; }

    public AvailableLocations()
    {
        Coordinates = [];
        NotAcceptedCoordinates = [];
    }
}
