/*
 * Replaces one user's RCP rounding settings within the current user's company. It deletes all
 * stored settings for that company and user, then inserts one row for each entrance option and
 * each exit option. The deletion and the inserts are committed together by a single
 * SaveChangesAsync call.
 */
using System.Net;
using Application.Abstractions;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationUsers.Commands.UpdateUserRcpSettings;

public sealed class UpdateUserRcpSettingsCommandHandler(
    IAppDbContext context,
    ICurrentUserService currentUserService) : ICommandHandler<UpdateUserRcpSettingsCommand>
{
    public async Task<Result> Handle(UpdateUserRcpSettingsCommand request, CancellationToken cancellationToken)
    {
        var companyId = currentUserService.CompanyId;
        // Without a company on the current user, nothing is deleted or saved, and a BadRequest
        // failure is returned.
        if (companyId is null)
        {
            return Result.Failure(new[] { "Company not found." }, HttpStatusCode.BadRequest);
        }

        var existingSettings = await context.ApplicationUserRcpSettings
            .Where(setting => setting.CompanyId == companyId && setting.UserId == request.UserId)
            .ToListAsync(cancellationToken);

        // Removal is only staged here, so empty option lists leave the user with no settings after
        // saving.
        context.ApplicationUserRcpSettings.RemoveRange(existingSettings);

        // SortOrder restarts for each direction. For example, two entrance options and one exit
        // option get entrance orders 0 and 1 and exit order 0.
        var settingsToInsert = request.EntranceOptions
            .Select((option, index) => new Domain.ApplicationUserRcpSettings
            {
                CompanyId = companyId.Value,
                UserId = request.UserId,
                Direction = Domain.Enums.ScheduleRoundingType.Entrance,
                SortOrder = index,
                RoundingType = option.Type,
                RoundingStep = option.Step
            })
            .Concat(request.ExitOptions
                .Select((option, index) => new Domain.ApplicationUserRcpSettings
                {
                    CompanyId = companyId.Value,
                    UserId = request.UserId,
                    Direction = Domain.Enums.ScheduleRoundingType.Exit,
                    SortOrder = index,
                    RoundingType = option.Type,
                    RoundingStep = option.Step
                }))
            .ToList();

        context.ApplicationUserRcpSettings.AddRange(settingsToInsert);
        await context.SaveChangesAsync(cancellationToken);

        return Result.Success();
    }
}
