/*
 * Returns a user's entrance and exit rounding options for the caller's company, mapped to type and
 * step pairs. A caller without a company gets a BadRequest failure before any repository call.
 */
using System.Net;
using Application.Abstractions;
using Application.Core.Repositories.Calendar;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using MediatR;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserHrRounding;

public sealed class GetUserHrRoundingQueryHandler(
    ICurrentUserService currentUserService,
    IHrRoundingRepository hrRoundingRepository)
    : IQueryHandler<GetUserHrRoundingQuery, UserHrRoundingDto>
{
    public async Task<Result<UserHrRoundingDto>> Handle(GetUserHrRoundingQuery request, CancellationToken cancellationToken)
    {
        var companyId = currentUserService.CompanyId;
        if (companyId is null)
        {
            return Result.Failure("Company not found.", HttpStatusCode.BadRequest);
        }

        // The two lookups are awaited one after the other. Each reads DateTime.Now on its own, so
        // their timestamps can differ slightly.
        var entranceOptions = await hrRoundingRepository.GetUserRoundingOptions(
            companyId.Value,
            request.UserId,
            DateTime.Now,
            Domain.Enums.ScheduleRoundingType.Entrance);

        var exitOptions = await hrRoundingRepository.GetUserRoundingOptions(
            companyId.Value,
            request.UserId,
            DateTime.Now,
            Domain.Enums.ScheduleRoundingType.Exit);

        var entrance = entranceOptions.Select(option => new UserHrRoundingOptionDto(option.Type, option.Step)).ToList();
        var exit = exitOptions.Select(option => new UserHrRoundingOptionDto(option.Type, option.Step)).ToList();

        return Result.Success(new UserHrRoundingDto(entrance, exit));
    }
}
