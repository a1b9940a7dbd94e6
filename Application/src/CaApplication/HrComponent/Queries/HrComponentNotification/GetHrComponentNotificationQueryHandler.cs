/*
 * Looks up one HR component notification for the caller's company and returns it as a flat brief.
 * The current user service supplies the company, and the database context supplies the
 * notification rows. The query maps each notification and its role, excluded-user,
 * dictionary-value and day-setting children into a HrComponentNotificationBrief. If the requested
 * Id belongs to another company, the result is null, just as it is for an unknown Id.
 */
using Application.Abstractions;
using Application.Core.Exceptions;
using AutoMapper;
using Domain.Enums;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.HrComponent.Queries.HrComponentNotification;

public class GetHrComponentNotificationQueryHandler 
    : IRequestHandler<GetHrComponentNotificationQuery, HrComponentNotificationBrief>
{
    private IAppDbContext _context;

    private ICurrentUserService _currentUserService;
    /// <summary>
    /// Both dependencies are stored once here, and the handler keeps no other state between calls.
    /// </summary>
    public GetHrComponentNotificationQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }
    public async Task<HrComponentNotificationBrief> Handle(GetHrComponentNotificationQuery request, CancellationToken cancellationToken)
    {
        // A user without a company is rejected with SepException before any database access, so
        // the lookup never runs without a company filter.
        if (!_currentUserService.CompanyId.HasValue)
            throw new SepException("Company can't be null");
        // GetValueOrDefault cannot return its default here, because the check above has already
        // thrown when the value is missing.
        var companyId = _currentUserService.CompanyId.GetValueOrDefault();
        // Child collections come back as plain arrays of role ids, user ids and values. For the
        // nullable UseExpirationStartDate, true gives Start=true and End=false, false gives
        // Start=false and End=true, and null gives false for both. NotificationTwo and
        // NotificationInterval become null when absent, but NotificationOne is always built.
        var model = await _context.HrComponentNotifications
            .Include(x => x.ExcludedUserIds)
            .Include(x => x.RolesToSend)
            .Include(x => x.ElementDictionaryValues)
            .Include(x => x.HrComponentNotificationOne)
            .Include(x => x.HrComponentNotificationTwo)
            .Include(x => x.HrComponentNotificationInterval)
            .Include(x => x.Roles)
            .Where(x => x.CompanyId == companyId)
            .Select(x => new HrComponentNotificationBrief()
            {
                Id = x.Id,
                UserTemplate = x.UserTemplate,
                Subject = x.Subject,
                ManagerTemplateMulti = x.ManagerTemplateMulti,
                SendToUser = x.SendToUser,
                SendToManager = x.SendToManager,
                SendToSupervisorUpperInStructure = x.SendToSupervisorUpperInStructure,
                Name = x.Name,
                Roles = x.Roles.Select(c => c.RoleId).ToArray(),
                RolesToSend = x.RolesToSend.Select(c => c.RoleId).ToArray(),
                ExcludedUserIds = x.ExcludedUserIds.Select(c => c.UserId).ToArray(),
                NotificationOne = new HrComponentNotificationDaysBrief(x.HrComponentNotificationOne.Value,
                    x.HrComponentNotificationOne.Type),
                NotificationTwo = x.HrComponentNotificationTwo != null
                    ? new HrComponentNotificationDaysBrief(x.HrComponentNotificationTwo.Value,
                        x.HrComponentNotificationTwo.Type)
                    : null,
                NotificationInterval = x.HrComponentNotificationInterval != null
                    ? new HrComponentNotificationDaysBrief(x.HrComponentNotificationInterval.Value,
                        x.HrComponentNotificationInterval.Type)
                    : null,
                Type = x.Type,
                NotificationStartDate = x.NotificationStartDate,
                NotificationEndDate = x.NotificationEndDate,
                NotificationDate = x.NotificationDate,
                ElementId = x.ElementId,
                ParentId = x.ParentId,
                DictionaryId = x.DictionaryId,
                ElementDictionaryValues = x.ElementDictionaryValues.Select(c => c.Value).ToArray(),
                ApplicationId = x.ApplicationId,
                UseApplicationEndDate = x.UseApplicationEndDate,
                UseApplicationCreateDate = x.UseApplicationCreateDate,
                UseColoring = x.UseColoring,
                UseExpirationStartDate = x.UseExpirationStartDate ?? false,
                UseExpirationEndDate = !x.UseExpirationStartDate ?? false
            })
            .AsNoTracking()
            .FirstOrDefaultAsync(x=>x.Id == request.Id, cancellationToken);
        // The result is null when no row matches both the caller's company and request.Id, so
        // callers must handle a null brief.
        return model;
    }
}
