/*
 * MediatR request with no response value that carries a user id and start and end dates as
 * strings.
 */
using MediatR;

namespace Application.CaApplication.WorkTimes.Commands.GenerateWorkTimes
{
    public class GenerateWorkTimesCommand : IRequest
    {
        public string UserId { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
    }
}
