/*
 * MediatR request carrying a start and end UnixTimestamp and an optional Id, answered with a
 * WorkTimeScheduleReportModel.
 */
using Domain.Common;
using MediatR;


namespace Application.CaApplication.WorkTimeSchedules.Queries.GetWorkTimeSchedulesReport {
    public class GetWorkTimeSchedulesReportQuery : IRequest<WorkTimeScheduleReportModel> {
        public UnixTimestamp StartDate { get; set; }
        public UnixTimestamp EndDate { get; set; }
        public int? Id { get; set; }
    }
}
