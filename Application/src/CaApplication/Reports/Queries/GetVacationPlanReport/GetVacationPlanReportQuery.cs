/*
 * Query asking for the vacation plan report of one year and id; FormatAsTime is only set through
 * an object initializer and stays false otherwise.
 */
using Application.Controllers.Resources;
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Reports.Queries.GetVacationPlanReport
{
    public sealed record GetVacationPlanReportQuery
        : IQuery<VacationPlanReportResponse>
    {
        public int Year { get; init; }
        public int Id { get; init; }
        public bool FormatAsTime { get; init; }

        public GetVacationPlanReportQuery()
        {
        }

        public GetVacationPlanReportQuery(int year, int id)
        {
            Year = year;
            Id = id;
        }
    }
}
