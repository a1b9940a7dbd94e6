/*
 * Reads the calendar configuration of the current user's company as a brief, and creates it on
 * first access. A missing company id fails with 400. A missing row is handled by sending a put
 * command through the mediator, so the first read also writes.
 */
using System.Net;
using Application.Abstractions;
using Application.CaApplication.CalendarConfigurations.Commands;
using Domain;
using Domain.Common;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.CalendarConfigurations.Queries;

public class GetCalendarConfigurationQueryHandler(IAppDbContext context, ICurrentUserService currentUserService, ISender sender)
    : IRequestHandler<GetCalendarConfigurationQuery, Result<CalendarConfigurationBrief>>
{
    public async Task<Result<CalendarConfigurationBrief>> Handle(GetCalendarConfigurationQuery request, CancellationToken cancellationToken)
    {
        var companyId = currentUserService.CompanyId;

        if (companyId == null)
        {
            return Result.Failure("Company not found.", HttpStatusCode.BadRequest);
        }

        // Read without tracking because this path only returns values and never saves them.
        var configuration = await context.CalendarConfigurations
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.CompanyId == companyId, cancellationToken);
        
        if (configuration == null)
        {
            // Returns whatever the put handler returns, including its own failure result.
            return await sender.Send(new PutCalendarConfigurationCommand(false), cancellationToken);
        }

        return Result.Success(new CalendarConfigurationBrief(configuration.MinimizeHeader));
    }
}
