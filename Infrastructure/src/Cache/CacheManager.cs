/*
 * Holds one cache service per cached entity and decides which of them to refill, and with what
 * filter. ReloadCache with an id refreshes one record, or a set of ids, in a single cache. The
 * params overload walks a list of cache types and refreshes rows changed since a date, or every
 * row for some caches. LoadAllTasks starts a full Load of every held cache. All three paths use
 * the same injected cache services, so a type named in both reload methods reaches the same cache
 * object.
 */
#nullable enable
using Application.Abstractions;
using Application.Core.Repositories.Blacklist;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Chat;
using Application.Core.Repositories.Dinner;
using Application.Core.Repositories.Group;
using Application.Core.Repositories.Overtimes;
using Application.Core.Repositories.Payroll;
using Application.Core.Repositories.Settlement;
using Application.Core.Solid.Cache;
using Application.Core.Solid.HrComponent;
using Application.Core.Solid.NightHours;
using Domain;
using Domain.Chats;
using Domain.Dinners;
using Domain.WorkTimes;
using Microsoft.Extensions.DependencyInjection;

namespace Infrastructure.Cache;

internal sealed class CacheManager(
    ICacheService<Domain.Application, ApplicationBase> applicationCache,
    ICacheService<UserApplication, UserApplicationCacheModel> userApplicationCache,
    ICacheService<BearerTokenBlacklist, BearerTokenBlacklistCacheModel> bearerTokenBlCache,
    ICacheService<Domain.Group, GroupCacheModel> groupCache,
    ICacheService<ChatConversation, ChatConversationCacheModel> chatConversationCache,
    ICacheService<ChatMessage, ChatMessageCacheModel> chatMessageCache,
    ICacheService<Domain.WorkTime, WorkTimeCacheModel> workTimeCache,
    ICacheService<OvertimeSummary, OvertimeSummaryCacheModel> overtimeCache,
    ICacheService<PayrollValue, PayrollValueCacheModel> payrollCache,
    ICacheService<Settlement, SettlementCacheModel> settlementCache,
    ICacheService<Dinner, DinnerCacheModel> dinnerCache,
    ICacheService<UserApplicationHrItem, SettlementHrItemCacheModel> settlementHrItemCache,
    ICacheService<HrComponentModel, HrComponentCacheModel> hrComponentCache,
    ICacheService<WorkTimeCacheModel, NightHourCacheModel> nightHoursCache,
    ICacheService<WorkTimeExportedNightHours, ExportedNightHoursCacheModel> exportedNightHoursCache,
    ICacheService<Domain.Company, NightHoursConfigurationCacheModel> nightHoursConfigurationCache,
    IServiceScopeFactory serviceScopeFactory) : ICacheManager
{
    /// <summary>
    /// Only some caches are exposed as properties; the others are reached only through GetCacheList
    /// and, for a few, the reload switches.
    /// </summary>
    public ICacheService<WorkTimeExportedNightHours, ExportedNightHoursCacheModel> ExportedNightHoursCache =>
        exportedNightHoursCache;

    public ICacheService<Domain.Company, NightHoursConfigurationCacheModel> NightHoursConfigurationCache =>
        nightHoursConfigurationCache;

    public ICacheService<OvertimeSummary, OvertimeSummaryCacheModel> OvertimeCache => overtimeCache;

    public ICacheService<Dinner, DinnerCacheModel> DinnerCache => dinnerCache;

    public ICacheService<WorkTimeCacheModel, NightHourCacheModel> NightHours => nightHoursCache;

    public ICacheService<HrComponentModel, HrComponentCacheModel> HrComponentCache => hrComponentCache;

    public ICacheService<UserApplication, UserApplicationCacheModel> UserApplicationCache => userApplicationCache;

    public ICacheService<WorkTime, WorkTimeCacheModel> WorkTimeCache => workTimeCache;

    public ICacheService<Domain.Application, ApplicationBase> ApplicationCache => applicationCache;

    /// <summary>
    /// Builds a new list on each call holding all sixteen injected caches, so LoadAllTasks also
    /// covers caches that have no property and no reload case; a cache added to the constructor is
    /// loaded by LoadAllTasks only if it is also added here.
    /// </summary>
    private List<ICacheMain> GetCacheList()
    {
        return
        [
            applicationCache,
            userApplicationCache,
            bearerTokenBlCache,
            groupCache,
            chatConversationCache,
            chatMessageCache,
            workTimeCache,
            overtimeCache,
            payrollCache,
            settlementCache,
            dinnerCache,
            settlementHrItemCache,
            hrComponentCache,
            nightHoursCache,
            nightHoursConfigurationCache,
            exportedNightHoursCache
        ];
    }

    /// <summary>
    /// Each case builds the task for one cache, and the result of the switch expression is awaited;
    /// an unmatched type throws ArgumentOutOfRangeException before anything is loaded. The id must
    /// suit the chosen case: Convert.ToInt32 turns 42 or the string "42" into a match on Id 42,
    /// while the night hours configuration cases unbox id as a Guid and fail for any other T.
    /// </summary>
    public async Task ReloadCache<T>(IAppDbContext context, T id, CacheType cache)
    {
        // The guarded Loans case must stay before the plain Loans case: for ids {3, 5} it matches
        // user applications 3 and 5, whereas the plain case would pass the collection to
        // Convert.ToInt32 and fail.
        await (cache switch
        {
            CacheType.Application => applicationCache.LoadByCondition(x => x.Id == Convert.ToInt32(id), context),
            CacheType.UserApplication =>
                userApplicationCache.LoadByCondition(x => x.Id == Convert.ToInt32(id), context),
            CacheType.CompanyNightHoursConfiguration or CacheType.NightHoursConfiguration => nightHoursConfigurationCache.LoadByCondition(c => c.Id == (Guid)(object)id!, context),
            // A work time's schedule settlement is saved on the work time, named by its id.
            CacheType.WorkTime or CacheType.WORK_TIME or CacheType.Settlements => workTimeCache.LoadByCondition(c => c.Id == Convert.ToInt32(id), context),
            CacheType.Loans when id is IEnumerable<int> ids => userApplicationCache.LoadByCondition(x => ids.Contains(x.Id), context),
            CacheType.Loans => userApplicationCache.LoadByCondition(x => x.Id == Convert.ToInt32(id), context),
            _ => throw new ArgumentOutOfRangeException()
        });
    }

    /// <summary>
    /// Caches are reloaded one after another in the order given; a type with no case here throws
    /// and stops the remaining reloads. Other names of a cache load that cache.
    /// </summary>
    public async Task ReloadCache(IAppDbContext context, DateTime modifiedDate, params CacheType[] caches)
    {
        // modifiedDate narrows only some cases. Application, Group and HrComponent reload every
        // row with Id > 0. Exported night hours filter on CreatedDate alone, overtime on
        // LastUpdate. Work time, dinner and user application match rows created or modified at or
        // after the date. An empty caches array does nothing.
        foreach (var cache in caches)
            await (cache switch
            {
                CacheType.Application or CacheType.Applications or CacheType.ApplicationCache => applicationCache.LoadByCondition(c => c.Id > 0, context),
                CacheType.UserApplication or CacheType.UserApplicationCache or CacheType.ApplicationWideFeatures or CacheType.ApplicationAndUser or CacheType.UserApplicationTimelineValidator => LoadUserApplicationAsync(context, modifiedDate),
                CacheType.Group => groupCache.LoadByCondition(c => c.Id > 0, context),
                CacheType.ExportedNightHours => exportedNightHoursCache.LoadByCondition(
                    c => c.CreatedDate >= modifiedDate,
                    context),
                // Work time saved from the calendar and night hours (counted from work time) reload the work time cache.
                CacheType.WorkTime or CacheType.WorkTimeCache or CacheType.WORK_TIME or CacheType.WorkTimeAll or CacheType.Calendar or CacheType.NightHours => workTimeCache.LoadByCondition(
                    c => c.LastModified >= modifiedDate || c.Created >= modifiedDate,
                    context),
                CacheType.Overtime => LoadOvertimeAsync(context, modifiedDate),
                CacheType.Dinner => dinnerCache.LoadByCondition(
                    c => c.LastModifiedDate >= modifiedDate || c.CreatedDate >= modifiedDate, context),
                CacheType.HrComponent => hrComponentCache.LoadByCondition(c => c.Id > 0, context),
                // Names of caches that this manager does not hold (users, schedules).
                CacheType.LoginUserCache or CacheType.UsersMinimal or CacheType.UserSchedule or CacheType.Ca => Task.CompletedTask,
                _ => throw new ArgumentOutOfRangeException()
            });
    }

    /// <summary>
    /// Each LoadCache call starts one cache's load, and its task is collected without being
    /// awaited, so the loads can run at the same time. The caller must await the returned list, for
    /// example with Task.WhenAll, to see completion or failures.
    /// </summary>
    public List<Task> LoadAllTasks()
    {
        List<Task> tasks = [];
        GetCacheList()
            .ForEach(cache => { tasks.Add(LoadCache(cache));});
        
        return tasks;
    }

    /// <summary>
    /// Deleted entries are removed from the cache before rows created or modified since
    /// modifiedDate are loaded; five cache type names in the reload switch reach this same two-step
    /// refresh.
    /// </summary>
    private async Task LoadUserApplicationAsync(IAppDbContext context, DateTime modifiedDate)
    {
        await userApplicationCache.RemoveDeleted();
        await userApplicationCache.LoadByCondition(
            c => c.LastModified >= modifiedDate || c.Created >= modifiedDate, context);
    }

    /// <summary>
    /// Same two steps as the user application refresh, but changed rows are picked up by LastUpdate
    /// alone.
    /// </summary>
    private async Task LoadOvertimeAsync(IAppDbContext context, DateTime modifiedDate)
    {
        await overtimeCache.RemoveDeleted();
        await overtimeCache.LoadByCondition(c => c.LastUpdate >= modifiedDate, context);
    }

    /// <summary>
    /// Each cache gets a context from its own new scope, so loads started together by LoadAllTasks
    /// don't share one context instance.
    /// </summary>
    private Task LoadCache(ICacheMain cache)
    {
        var scope = serviceScopeFactory.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();

        return cache.Load(context, false);
    }
}
