/*
 * Query for the application users allowed by the given report accesses and user filter.
 */
using Domain;
using Domain.Enums;
using MediatR;

namespace Application.CaApplication.Reports.Queries.GetReportData;

public record GetAccessibleUsersQuery(List<ReportAccess> RoleAccesses, UserFilterType UserFilter) : IRequest<List<ApplicationUser>>;
