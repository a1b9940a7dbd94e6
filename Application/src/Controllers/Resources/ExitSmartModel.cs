/*
 * Exit request: inherited coordinates plus a work-time type and a user id.
 */
using Domain;

namespace Application.Controllers.Resources
{
    public class ExitSmartModel: CoordinatesResource
    {
        public WorkTimeType Type { get; set; }
        public string UserId { get; set; }
    }
}
