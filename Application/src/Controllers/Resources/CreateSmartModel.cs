/*
 * Request carrying coordinates, a work-time type and a user id.
 */
using Domain;

namespace Application.Controllers.Resources
{
    public class CreateSmartModel
    {
        public CoordinatesResource Coordinates { get; set; }
        public WorkTimeType Type { get; set; }
        public string UserId { get; set; }
    }
}
