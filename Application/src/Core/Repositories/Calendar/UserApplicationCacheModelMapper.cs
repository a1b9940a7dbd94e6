/*
 * Copies a UserApplication entity into a UserApplicationCacheModel, either as an in-memory deep
 * clone or as a projection over an IQueryable, with Mapperly generating the method bodies from the
 * attributes. RequiredMappingStrategy.Source makes Mapperly report every source member that is
 * neither mapped nor ignored. New entity members therefore need a mapping line or an ignore line
 * on ToCacheModel. Most members copy straight across. Small hand-written helpers cover the members
 * that are derived or shaped by hand: start and end shortcuts, the HR start date, the work-day
 * counts, overtimes, HR items and the loan.
 */
using Application.Core.Repositories.Overtimes;
using Domain;
using Domain.Common;
using Domain.UserApplications;
using Riok.Mapperly.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Repositories.Calendar;

[Mapper(AllowNullPropertyAssignment = true, UseDeepCloning = true, RequiredMappingStrategy = RequiredMappingStrategy.Source)]
public static partial class UserApplicationCacheModelMapper
{
    /// <summary>
    /// Navigation paths such as Application.Name, Owner.DisplayName and Group.Name are flattened
    /// into single string members. WorkDays, PlannedWorkDays and the time shortcuts receive the
    /// whole entity because they depend on more than one source member. DomainEvents is ignored on
    /// both sides, so events raised on the entity never reach the cache model. Because deep cloning
    /// is on, every collection not routed through a helper is rebuilt rather than shared.
    /// </summary>
    [MapProperty(nameof(@UserApplication.Application.Name), nameof(UserApplicationCacheModel.DefinitionName))]
    [MapProperty(nameof(UserApplication.CompanyId), nameof(UserApplicationCacheModel.CompanyId))]
    [MapProperty(nameof(UserApplication.TermsAccepted), nameof(UserApplicationCacheModel.TermsAccepted))]
    [MapProperty(nameof(@UserApplication.Owner.DisplayName), nameof(UserApplicationCacheModel.OwnerName))]
    [MapProperty(nameof(UserApplication.AcceptanceStep), nameof(UserApplicationCacheModel.AcceptanceStep))]
    [MapProperty(nameof(@UserApplication.Group.Name), nameof(UserApplicationCacheModel.GroupName))]
    [MapProperty(nameof(UserApplication.GroupId), nameof(UserApplicationCacheModel.GroupId))]
    [MapProperty(nameof(UserApplication.CalendarDays), nameof(UserApplicationCacheModel.CalendarDays))]
    [MapPropertyFromSource(nameof(UserApplicationCacheModel.WorkDays), Use = nameof(MapWorkDays))]
    [MapProperty(nameof(UserApplication.TimeTotalHours), nameof(UserApplicationCacheModel.TimeTotalHours))]
    [MapProperty(nameof(UserApplication.DisplayName), nameof(UserApplicationCacheModel.DisplayName))]
    [MapProperty(nameof(UserApplication.DelegationDestination), nameof(UserApplicationCacheModel.DelegationDestination))]
    [MapProperty(nameof(UserApplication.DelegationGoal), nameof(UserApplicationCacheModel.DelegationGoal))]
    [MapProperty(nameof(UserApplication.DelegationReason), nameof(UserApplicationCacheModel.DelegationReason))]
    [MapProperty(nameof(UserApplication.DelegationTypeOfTransport), nameof(UserApplicationCacheModel.DelegationTypeOfTransport))]
    [MapProperty(nameof(UserApplication.DelegationAdvancePayment), nameof(UserApplicationCacheModel.DelegationAdvancePayment))]
    [MapProperty(nameof(UserApplication.DelegationAdvancePaymentRejected), nameof(UserApplicationCacheModel.DelegationAdvancePaymentRejected))]
    [MapProperty(nameof(UserApplication.AcceptanceRoleId), nameof(UserApplicationCacheModel.AcceptanceRoleId))]
    [MapProperty(nameof(UserApplication.AcceptanceUserId), nameof(UserApplicationCacheModel.AcceptanceUserId))]
    [MapProperty(nameof(UserApplication.ErpStatus), nameof(UserApplicationCacheModel.ErpStatus))]
    [MapProperty(nameof(UserApplication.ErpError), nameof(UserApplicationCacheModel.ErpError))]
    [MapProperty(nameof(UserApplication.DeputyAccepted), nameof(UserApplicationCacheModel.DeputyAccepted))]
    [MapPropertyFromSource(nameof(UserApplicationCacheModel.PlannedWorkDays), Use = nameof(MapPlannedWorkDays))]
    [MapProperty(nameof(UserApplication.Created), nameof(UserApplicationCacheModel.Created))]
    [MapProperty(nameof(UserApplication.CreatedBy), nameof(UserApplicationCacheModel.CreatedBy))]
    [MapProperty(nameof(UserApplication.HrValues), nameof(UserApplicationCacheModel.HrAttributesStartDate), Use = nameof(MapHrAttributesStartDate))]
    [MapPropertyFromSource(nameof(UserApplicationCacheModel.StartTimeShortcut), Use = nameof(MapStartTimeString))]
    [MapPropertyFromSource(nameof(UserApplicationCacheModel.EndTimeShortcut), Use = nameof(MapEndTimeString))]
    [MapProperty(nameof(UserApplication.PeriodId), nameof(UserApplicationCacheModel.PeriodId))]
    [MapProperty(nameof(UserApplication.WorkTimeId), nameof(UserApplicationCacheModel.WorkTimeId))]
    [MapProperty(nameof(UserApplication.Guid), nameof(UserApplicationCacheModel.Guid))]
    [MapProperty(nameof(UserApplication.Substantiation), nameof(UserApplicationCacheModel.Substantiation))]
    [MapProperty(nameof(UserApplication.DelegationId), nameof(UserApplicationCacheModel.DelegationId))]
    [MapProperty(nameof(UserApplication.Latitude), nameof(UserApplicationCacheModel.Latitude))]
    [MapProperty(nameof(UserApplication.Longitude), nameof(UserApplicationCacheModel.Longitude))]
    [MapProperty(nameof(UserApplication.RemoteWorkAddress), nameof(UserApplicationCacheModel.RemoteWorkAddress))]
    [MapProperty(nameof(UserApplication.LastModified), nameof(UserApplicationCacheModel.LastModified))]
    [MapProperty(nameof(UserApplication.LastModifiedBy), nameof(UserApplicationCacheModel.LastModifiedBy))]
    [MapProperty(nameof(UserApplication.UserApplicationToCancelId), nameof(UserApplicationCacheModel.UserApplicationToCancelId))]
    [MapProperty(nameof(UserApplication.UserApplicationToCancelAllForPeriod), nameof(UserApplicationCacheModel.UserApplicationToCancelAllForPeriod))]
    [MapProperty(nameof(UserApplication.Loan), nameof(UserApplicationCacheModel.Loan), Use = nameof(KeepLoan))]
    [MapProperty(nameof(UserApplication.HrItems), nameof(UserApplicationCacheModel.HrItems),
        Use = nameof(MapHrItems))]
    [MapProperty(nameof(UserApplication.Overtimes), nameof(UserApplicationCacheModel.Overtimes), Use = nameof(MapOvertimes))]
    [MapperIgnoreSource(nameof(UserApplication.DomainEvents))]
    [MapperIgnoreTarget(nameof(UserApplicationCacheModel.DomainEvents))]
    public static partial UserApplicationCacheModel ToCacheModel(this UserApplication userApplication);

    /// <summary>
    /// The loan is kept by reference rather than deep-cloned with the graph it reaches.
    /// </summary>
    private static Domain.Loan KeepLoan(Domain.Loan? loan) => loan!;

    /// <summary>
    /// Mapperly generates a Select expression here, so the conversion runs inside the query
    /// provider and only the projected columns are fetched, instead of entities being loaded and
    /// then passed to ToCacheModel.
    /// </summary>
    public static partial IQueryable<UserApplicationCacheModel> ProjectToCacheModel(this IQueryable<UserApplication> queryable);

    /// <summary>
    /// Default = true makes this the mapping Mapperly uses wherever an AcceptanceHistory has to
    /// become its cache model, including inside collections. A null input yields null.
    /// </summary>
    [UserMapping(Default = true)]
    private static partial AcceptanceHistoryCacheModel? MapAcceptanceHistory(AcceptanceHistory? userApplication);

    /// <summary>
    /// This is the default conversion for attachments wherever Mapperly meets them in the graph.
    /// Null maps to null.
    /// </summary>
    [UserMapping(Default = true)]
    private static partial UserApplicationAttachmentCacheModel? MapApplicationAttachment(UserApplicationAttachment? userApplication);

    /// <summary>
    /// The shortcut text is formatted by the entity's own method, so the cache model shows exactly
    /// what the domain produces.
    /// </summary>
    private static string? MapStartTimeString(UserApplication source) => source.GetStartTimeString();

    /// <summary>
    /// This is the counterpart of MapStartTimeString and likewise leaves formatting to the entity.
    /// </summary>
    private static string? MapEndTimeString(UserApplication source) => source.GetEndTimeString();

    /// <summary>
    /// The start date comes from the first HR value that has no Guid and does have a StartDate,
    /// with the time of day dropped. Values with a Guid are skipped, so a list holding a
    /// Guid-tagged value and then a plain value starting at 14:30 yields the plain value's day at
    /// midnight. The cast to DateTime? makes FirstOrDefault return null rather than
    /// DateTime.MinValue when nothing matches. Which value counts as "first" follows the
    /// collection's enumeration order.
    /// </summary>
    private static DateTime? MapHrAttributesStartDate(ICollection<UserApplicationHrValue> source) 
        => source.Where(x => !x.Guid.HasValue && x.StartDate.HasValue)
            .Select(x => (DateTime?)x.StartDate!.Value.Date)
            .FirstOrDefault();

    /// <summary>
    /// Each overtime is rebuilt with its ids and collected day and hour amounts only, and
    /// navigation properties are not carried over. ToList materialises the result, so the cache
    /// model does not hold a lazy query over the entity's collection.
    /// </summary>
    private static ICollection<OvertimeCollectCacheModel> MapOvertimes(ICollection<OvertimeCollect> source)
        => source.Select(o => new OvertimeCollectCacheModel
        {
            Id = o.Id,
            DaysCollected = o.DaysCollected,
            DestinationId = o.DestinationId,
            SourceId = o.SourceId,
            HolidayHoursCollected = o.HolidayHoursCollected,
            UserApplicationId = o.UserApplicationId,
            WorkHoursCollected = o.WorkHoursCollected,
        }).ToList();

    /// <summary>
    /// Each HR item is rebuilt from its scalar fields: ids, acceptance and ERP status, values and
    /// settlement module. Its navigations are left behind, and the list is materialised at once, as
    /// in MapOvertimes.
    /// </summary>
    private static ICollection<UserApplicationHrItemCacheModel> MapHrItems(ICollection<UserApplicationHrItem> source)
        => source.Select(h => new UserApplicationHrItemCacheModel
            {
                Id = h.Id,
                GroupId = h.GroupId,
                AcceptanceRoleId = h.AcceptanceRoleId,
                AcceptanceStep = h.AcceptanceStep,
                UserApplicationId = h.UserApplicationId,
                Status = h.Status,
                ErpStatus = h.ErpStatus,
                EventErpStatus = h.EventErpStatus,
                EventErpError = h.EventErpError,
                EventId = h.EventId,
                AcceptanceUserId = h.AcceptanceUserId,
                Comments = h.Comments,
                UserId = h.UserId,
                CompanyId = h.CompanyId,
                CreatedDate = h.CreatedDate,
                DefaultValue = h.DefaultValue,
                Value = h.Value,
                SettlementModule = h.SettlementModule
            })
        .ToList();

    /// <summary>
    /// Planned work days are kept only for applications measured in days. When TimeTotalHours has a
    /// value, for example 4 hours, the cache model gets null even if the entity holds a day count.
    /// </summary>
    private static double? MapPlannedWorkDays(UserApplication source) 
        => source.TimeTotalHours == null ? source.PlannedWorkDays : null;
    
    /// <summary>
    /// Work days follow the same rule as planned work days. An entity with TimeTotalHours = 6 and
    /// WorkDays = 1 maps to WorkDays = null, while TimeTotalHours = null keeps the 1.
    /// </summary>
    private static int? MapWorkDays(UserApplication source) 
        => source.TimeTotalHours == null ? source.WorkDays : null;
}
