/*
 * MediatR request for a report's work-time schedule summary between two Unix timestamps.
 */
using Domain.Common;
using MediatR;

namespace Application.CaApplication.Reports.Queries.GetReportData;

public record GetReportWorkTimeQuery(UnixTimestamp StartDate, UnixTimestamp EndDate)
    : IRequest<ReportWorkTimeSchedulesBrief>;
