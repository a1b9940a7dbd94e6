/*
 * Reads one user's RCP rounding settings for the current caller's company and splits them into an
 * entrance option list and an exit option list. The company comes from the current user service,
 * not from the query, so rows belonging to another company are never returned.
 */
using System.Net;
using Domain.Common;
using Application.Abstractions;
using Domain.Enums;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserRcpSettings;

public sealed class GetUserRcpSettingsQueryHandler : IQueryHandler<GetUserRcpSettingsQuery, UserRcpSettingsDto>
{
    private readonly IAppDbContext context;
    private readonly ICurrentUserService currentUserService;

    public GetUserRcpSettingsQueryHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService)
    {
        this.context = context;
        this.currentUserService = currentUserService;
    }

    public async Task<Result<UserRcpSettingsDto>> Handle(GetUserRcpSettingsQuery request, CancellationToken cancellationToken)
    {
        // If the current user has no company, the query fails with BadRequest before the database
        // is touched.
        var companyId = this.currentUserService.CompanyId;
        if (companyId == null)
            return Result.Failure("Company not found.", HttpStatusCode.BadRequest);

        // A single untracked read fetches both directions at once, filtered by company and user
        // and sorted by SortOrder.
        var rows = await this.context.ApplicationUserRcpSettings
            .AsNoTracking()
            .Where(s => s.CompanyId == companyId && s.UserId == request.UserId)
            .OrderBy(s => s.SortOrder)
            .ToListAsync(cancellationToken);

        // Each list comes out in SortOrder order; for example, entrance rows with SortOrder 2 and
        // 1 come out as 1 then 2. Rows whose Direction is neither Entrance nor Exit appear in
        // neither list.
        return Result.Success(new UserRcpSettingsDto(
            rows.Where(s => s.Direction == ScheduleRoundingType.Entrance)
                .OrderBy(s => s.SortOrder)
                .Select(s => new UserRcpSettingsOptionDto(s.RoundingType, s.RoundingStep))
                .ToList(),
            rows.Where(s => s.Direction == ScheduleRoundingType.Exit)
                .OrderBy(s => s.SortOrder)
                .Select(s => new UserRcpSettingsOptionDto(s.RoundingType, s.RoundingStep))
                .ToList()));
    }
}
