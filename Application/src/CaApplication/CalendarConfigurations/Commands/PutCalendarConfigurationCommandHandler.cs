/*
 * Creates or updates the calendar configuration of the current user's company and returns its
 * MinimizeHeader value. The company id comes from the current user. The row is looked up by that
 * id, added if absent, changed only for the fields the command supplies, and then saved.
 */
using System.Net;
using Application.Abstractions;
using Domain;
using Domain.Common;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.CalendarConfigurations.Commands;

public class PutCalendarConfigurationCommandHandler(IAppDbContext context, ICurrentUserService currentUserService)
    : IRequestHandler<PutCalendarConfigurationCommand, Result<CalendarConfigurationBrief>>
{
    public async Task<Result<CalendarConfigurationBrief>> Handle(PutCalendarConfigurationCommand request, CancellationToken cancellationToken)
    {
        var companyId = currentUserService.CompanyId;

        if (companyId == null)
        {
            return Result.Failure("Company not found.", HttpStatusCode.BadRequest);
        }

        var configuration = await context.CalendarConfigurations
            .FirstOrDefaultAsync(x => x.CompanyId == companyId, cancellationToken);
        
        // The row is read with tracking, so SaveChangesAsync saves changes to an existing row
        // without an explicit update call.
        if (configuration == null)
        {
            configuration = new CalendarConfiguration {CompanyId = companyId.Value};
            await context.CalendarConfigurations.AddAsync(configuration, cancellationToken);
        }

        // A null MinimizeHeader leaves the stored value unchanged, or the new entity's default
        // value for a new row.
        if (request.MinimizeHeader != null)
        {
            configuration.MinimizeHeader = request.MinimizeHeader.Value;
        }

        await context.SaveChangesAsync(cancellationToken);
        return Result.Success(new CalendarConfigurationBrief(configuration.MinimizeHeader));
    }
}
