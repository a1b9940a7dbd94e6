/*
 * For one company, creates overtime applications for each stored work-time record whose day falls
 * in an inclusive date range, saves them in one step and tells the requesting user the outcome by
 * toast. It first reads the company's overtime calculation settings and its work-time
 * configuration, projecting the overtime validator role and group IDs into a DTO. It then loads
 * the matching work times and hands each one, with that configuration, to
 * CreateOvertimeApplication.
 */
using System.Linq.Expressions;
using Application.Abstractions;
using Application.Core.Models;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.Signalr;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using ToastKeys = Domain.Helpers.StaticTranslations.ToastKeys;

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    public async Task CreateOvertimeApplicationForDates(Guid companyId,
        string userId,
        DateOnly startDate,
        DateOnly endDate,
        CancellationToken cancellationToken = default)
    {
        // Any failure, including a missing work-time configuration row, is logged and turned into a
        // warning toast instead of propagating to the caller.
        try
        {
            // Taken before any query runs and passed to CompleteAsync when saving.
            var entryTime = DateTime.Now;
            var overtimeConfiguration = await _context
                .CompanyOvertimeConfigurations
                .AsNoTracking()
                .FirstOrDefaultAsync(x => x.CompanyId == companyId, cancellationToken);

            var wrapperWorkTimeConfiguration = await _context
                .WorkTimeConfigurations
                .AsNoTracking()
                .Include(x => x.OvertimeApplicationRoles)
                .Include(x => x.OvertimeApplicationGroups)
                .Select(c => new
                {
                    c.CompanyId,
                    c.OvertimeApplicationSwitch,
                    c.OvertimeApplicationId,
                    WorkTimeOvertimeValidatorDestination = new WorkTimeValidatorDestinationDto
                    {
                        RoleIds = c.OvertimeApplicationRoles.Select(x => x.RoleId).ToList(),
                        GroupIds = c.OvertimeApplicationGroups.Select(x => x.GroupId).ToList(),
                    }
                })
                .FirstOrDefaultAsync(c => c.CompanyId == companyId, cancellationToken);

            // Both ends are inclusive, and comparing only the date part ignores the time of day,
            // so a record late on the end day is still included. Unlike the two configuration
            // queries, this one is tracked.
            var workTimes = await _context
                .WorkTimes
                .Where(x => x.CompanyId == companyId
                            && x.Day.Date >= startDate.ToDateTime(TimeOnly.MinValue).Date
                            && x.Day.Date <= endDate.ToDateTime(TimeOnly.MinValue).Date)
                .ToListAsync(cancellationToken);

            // With no matching work times the loop never runs, so a missing configuration row is
            // never read and the success toast is still sent.
            foreach (var dto in workTimes)
            {
                // When the switch is off or no application type is set, nothing is created, yet
                // the save and the success toast still run.
                if (!wrapperWorkTimeConfiguration.OvertimeApplicationSwitch)
                    continue;
                if (wrapperWorkTimeConfiguration.OvertimeApplicationId is null)
                    continue;
                // The last flag is true only when the company has an overtime configuration and
                // its calculation type is Percent. Applications are created one after another.
                await CreateOvertimeApplication(dto,
                    wrapperWorkTimeConfiguration.OvertimeApplicationId.Value,
                    false,
                    wrapperWorkTimeConfiguration.CompanyId,
                    true,
                    null,
                    wrapperWorkTimeConfiguration.WorkTimeOvertimeValidatorDestination,
                    overtimeConfiguration?.CalculationType == OvertimeCalculationType.Percent);
            }

            // A single save after the loop stores all applications from this call together.
            await _unitOfWork.CompleteAsync(entryTime, CacheType.UserApplication, CacheType.UserApplicationApprover);

            await _hubService.SendToastAsync(new ToastNotificationTargeted
            {
                CompanyId = companyId,
                Type = ToastNotificationType.Success,
                TranslationKey = ToastKeys.WorkTimeCreateOvertimeApplicationForDatesSuccess,
                Recipients = [userId]
            }, cancellationToken);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception.Message, exception);

            // The warning goes to the same single user who would have received the success toast.
            await _hubService.SendToastAsync(new ToastNotificationTargeted
            {
                CompanyId = companyId,
                Type = ToastNotificationType.Warning,
                TranslationKey = ToastKeys.WorkTimeCreateOvertimeApplicationForDatesError,
                Recipients = [userId]
            }, cancellationToken);
        }
    }
}
