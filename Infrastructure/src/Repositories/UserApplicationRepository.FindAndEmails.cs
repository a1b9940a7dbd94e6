/*
 * Part of the user-application repository that handles lookups, planned-day totals and email
 * queueing. GetAcceptanceStep works out whose turn it is to act on an application, using role and
 * user name dictionaries. GetPlannedDays reads definitions and applications from in-memory caches
 * and sums the planned work days of a user's pending applications that share an ERP id and fall
 * within a balance window. The Find methods load applications through the EF context, with a wide
 * graph of related entities when asked. SendEmails checks the definition's email flag and then
 * hands off to SendEmailsByStructure, while AddEmailToQueue appends an email activity only when no
 * matching unsent one exists.
 */
using Application.Core;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Infrastructure.Repositories;

internal sealed partial class UserApplicationRepository : IUserApplicationRepository
{
    /// <summary>
    /// The checks run in priority order: first a deputy who has not yet accepted a Nowy
    /// application, then the acceptance role, then the acceptance user. The dictionary indexers
    /// throw KeyNotFoundException if an id is missing from the lookup passed in.
    /// </summary>
    private string GetAcceptanceStep(UserApplication application, IReadOnlyDictionary<int, string> roles, IReadOnlyDictionary<string, string> users)
    {
        string acceptanceStep;
        if (application.DeputyId != null && !application.DeputyAccepted && application.Status == ApplicationStatus.Nowy)
        {
            acceptanceStep = users[application.DeputyId];
        }
        else if (application.AcceptanceRoleId.HasValue)
        {
            acceptanceStep = roles[application.AcceptanceRoleId.Value];
        }
        else if (application.AcceptanceUserId != null)
        {
            acceptanceStep = users[application.AcceptanceUserId];
        }
        else
        {
            acceptanceStep = null;
        }

        // A finished status (accepted, rejected or cancelled) replaces any step found above with
        // null, even when role or user ids are still set.
        switch (application.Status)
        {
            case ApplicationStatus.Zaakceptowany:
            case ApplicationStatus.Odrzucony:
            case ApplicationStatus.Anulowany:
                acceptanceStep = null;
                break;
        }

        return acceptanceStep;
    }

    /// <summary>
    /// Returns null when no cached definition matches, when it has no vacation balance, or when the
    /// user is not in the cache. Otherwise it returns the summed days, which is 0 when no
    /// application qualifies.
    /// </summary>
    public double? GetPlannedDays(Guid companyId, DateTime dateTime, string userId, int definitionId, int? userApplicationId = null)
    {
        var definitionCompany = _applicationCache.GetCache()
            .GetByCompanyId(companyId).ToList();

        // Only the first company definition whose HrEventDefinitionId equals definitionId is used.
        // Its ErpId is kept so that sibling definitions can be matched below.
        var definition = definitionCompany
            .Where(c => c.HrEventDefinitionId.HasValue)
            .Select(a => new
            {
                a.Id,
                a.HrEventDefinitionId,
                a.VacationBalanceId,
                a.VacationBalanceParentId,
                ErpId = a.HrEventDefinition.ErpId
            })
            .FirstOrDefault(c => c.HrEventDefinitionId == definitionId);
        
        if (definition?.VacationBalanceId is null)
            return null;
        
        if (!definition.HrEventDefinitionId.HasValue)
            return null;

        var user = _cache.FindUser(userId);
        if(user is null)
            return null;
        
        // The out values give the balance element's date window, which is used to filter the
        // applications further down.
        user.GetElementValue(companyId, dateTime, definition.VacationBalanceId, definition.VacationBalanceParentId, out var elStartDate, out var elEndDate);

        // Every company definition that maps to the same ERP event counts, so days booked under a
        // different definition with the same ErpId are still summed.
        var applicationBases = definitionCompany.Where(a => a.HrEventDefinitionId.HasValue &&
                                                                       a.HrEventDefinition.ErpId ==
                                                                       definition.ErpId).ToList();

        // userApplicationId leaves out the application being edited so its own days are not
        // counted. When it is null, the comparison never matches and no application is excluded.
        var applications = _userApplicationCache.GetCache().GetByDefinitions(applicationBases)
            .Where(c => c.UserId == userId)
            .Where(c => c.Id != userApplicationId)
            .Where(a => a.Status is ApplicationStatus.Nowy or ApplicationStatus.AkceptacjaPrzelozonego or ApplicationStatus.Nowy)
            .Where(a => a.ErpStatus is ErpStatus.Unapproved)
            .Where(a => a.PlannedWorkDays is not null ); // Filtruj podania bez planu

        // When both bounds are set, an application is kept if its start or its end lies in the
        // window. For example, with a window of Jan 1–Dec 31, an application from Dec 28 to Jan 3
        // is kept because it starts inside the window. With only a start bound, the application
        // must start on or after it. With no start bound, no date filter is applied.
        if (elStartDate is not null && elEndDate is not null)
        {
            applications = applications.Where(a => (elStartDate <= a.StartTime && a.StartTime <= elEndDate) || (elStartDate <= a.EndTime && a.EndTime <= elEndDate));
        }
        else if (elStartDate is not null)
        {
            applications = applications.Where(a => (elStartDate <= a.StartTime));

        }
        return applications.Sum(a => a.PlannedWorkDays);
    }

    /// <summary>
    /// DbSet.FindAsync returns an entity the context already tracks without running a query, and it
    /// loads no relations.
    /// </summary>
    public async Task<UserApplication> FindAsync(int id)
    {
        return await _context.UserApplications.FindAsync(id);
    }

    public async Task<UserApplication> Find(int id, bool includeRelations = true)
    {
        return await Find(application => application.Id == id, includeRelations);
    }

    /// <summary>
    /// Uses the same include graph as the private Find, except that Loan is not loaded.
    /// AsSplitQuery sends one SQL query per included collection instead of one large joined query.
    /// </summary>
    public async Task<UserApplication[]> FindAllByPeriod(Guid periodId, bool includeRelations = true)
    {
        if (includeRelations)
            return await _context.UserApplications
                .Include(c => c.Overtimes)
                .ThenInclude(c => c.Source)
                .Include(c => c.Children)
                .Include(c => c.AcceptanceQueue)
                .Include(c => c.Owner)
                .ThenInclude(c => c.Groups)
                .ThenInclude(c => c.Group)
                .Include(c => c.Attachments)
                .ThenInclude(c => c.Attachment)
                .ThenInclude(c => c.Definition)
                .ThenInclude(c => c.Roles)
                .Include(c => c.Acceptances)
                .Include(c => c.Settlements)
                .ThenInclude(c => c.User)
                .Include(c => c.Settlements)
                .ThenInclude(c => c.AcceptanceRole)
                .Include(c => c.Emails)
                .Include(c => c.AcceptanceRole)
                .Include(x => x.ApplicationOvertimeBalance)
                .ThenInclude(x => x.Collects)
                .Include(x => x.UserApplicationOvertimeCollects)
                .Include(x => x.AcceptedBonus)
                .Include(c => c.DeputyGroups)
                .Where(x => x.PeriodId == periodId)
                .AsSplitQuery()
                .ToArrayAsync();

        return await _context.UserApplications
            .Where(x => x.PeriodId == periodId)
            .ToArrayAsync();
    }

    /// <summary>
    /// Returns null when no application matches the expression.
    /// </summary>
    private async Task<UserApplication> Find(
        Expression<Func<UserApplication, bool>> expression, bool includeRelations)
    {
        if (includeRelations)
            return await _context.UserApplications
                .Include(c => c.Overtimes)
                .ThenInclude(c => c.Source)
                .Include(c => c.Children)
                .Include(c => c.AcceptanceQueue)
                .Include(c => c.Owner)
                .ThenInclude(c => c.Groups)
                .ThenInclude(c => c.Group)
                .Include(c => c.Attachments)
                .ThenInclude(c => c.Attachment)
                .ThenInclude(c => c.Definition)
                .ThenInclude(c => c.Roles)
                .Include(c => c.Acceptances)
                .Include(c => c.Settlements)
                .ThenInclude(c => c.User)
                .Include(c => c.Settlements)
                .ThenInclude(c => c.AcceptanceRole)
                .Include(c => c.Emails)
                .Include(c => c.AcceptanceRole)
                .Include(x => x.ApplicationOvertimeBalance)
                .ThenInclude(x => x.Collects)
                .Include(x => x.UserApplicationOvertimeCollects)
                .Include(x => x.Loan)
                .Include(x => x.AcceptedBonus)
                .Include(c => c.DeputyGroups)
                .AsSplitQuery()
                .FirstOrDefaultAsync(
                    expression);

        return await _context.UserApplications
            .FirstOrDefaultAsync(expression);
    }

    /// <summary>
    /// Returns whatever conflict ERP ids GetConflicts finds among the company's cached definitions.
    /// </summary>
    public List<int> GetRequiredConflictErpIds(Guid companyId)
    {
        var applicationsFromCompany = _applicationCache.GetCache().GetByCompanyId(companyId);
        var conflictsFromCompany = applicationsFromCompany.GetConflicts();
        return conflictsFromCompany.ToList();
    }

    /// <summary>
    /// Checks Emails in memory, so that collection has to be loaded first, as Find does with
    /// includeRelations. Emails that have already been sent do not block a new one of the same type
    /// for the same user. CreatedDate is set in local time.
    /// </summary>
    private static void AddEmailToQueue(UserApplication application, string note, string userId,
        ApplicationEmailActivityType type, bool periodic)
    {
        if (application.Emails.Any(e =>
                e.Type == type
                && e.WasSendDate == null
                && e.UserId == userId))
        {
            return;
        }

        application.Emails.Add(new ApplicationEmailActivity
        {
            Type = type,
            CreatedDate = DateTime.Now,
            UserId = userId,
            Note = note,
            Periodic = periodic
        });
    }

    /// <summary>
    /// When the definition has UseEmailService off, nothing is queued, whatever types are passed.
    /// </summary>
    public void SendEmails(UserApplication application, Domain.ApplicationBase definition, string note, bool periodic,
        params UserApplicationEmailType[] types)
    {
        if (!definition.UseEmailService)
            return;

        SendEmailsByStructure(application, definition, note, periodic, types);
    }
}
