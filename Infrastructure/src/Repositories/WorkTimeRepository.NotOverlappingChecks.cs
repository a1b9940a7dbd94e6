/*
 * Checks whether a stored user request of one of four kinds (acceptance, lateness, overtime,
 * private exit) still matches the request the repository would rebuild for its work time. Each
 * check finds the request's work time in the work-time cache and converts it to the domain model.
 * It then rebuilds the request through the matching create method, without tracking the entry or
 * adding it to the context, passing the stored request's id as the one being validated. A null
 * rebuilt request yields false; otherwise DateEquals decides.
 */
using Application.Core.Repositories.Calendar;
using AutoMapper;
using Domain;
using Domain.Abstractions;
using System.Data;
using WorkTimeCacheModel = Application.Core.Repositories.Calendar.WorkTimeCacheModel;

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    #region Application CheckDate
    public async Task<bool> CheckNotOverlappingAcceptanceAsync(UserApplicationCacheModel userApplication)
    {
        // The null-conditional makes a null request and a request without a work time id both end
        // here, as a NoNullAllowedException.
        if (userApplication?.WorkTimeId is null)
            throw new NoNullAllowedException();

        // First throws InvalidOperationException when the cache holds no work time with this id,
        // so a stale id fails loudly rather than returning false.
        var workTime = _cacheManager.WorkTimeCache.GetCache().First(w => w.Id == userApplication.WorkTimeId).ToDomain();

        // The rebuilt request is only compared, so it is not added to the context; the stored
        // request's id is passed as the one being validated.
        var result = await CreateAcceptanceApplication(
            workTime: workTime,
            definitionId: userApplication.ApplicationId,
            trackEntry: false,
            addContext: false,
            applicationIdToValidate: userApplication.Id);

        // A null from the builder is treated as a failed check instead of an error.
        if (result is null)
            return false;

        // The check passes only when DateEquals accepts the rebuilt request against the stored
        // one.
        return userApplication.DateEquals(result);
    }

    /// <summary>
    /// Same steps as the acceptance check, using the lateness builder.
    /// </summary>
    public async Task<bool> CheckNotOverlappingLatenessAsync(UserApplicationCacheModel userApplication)
    {
        if (userApplication?.WorkTimeId is null)
            throw new NoNullAllowedException();

        var workTime = _cacheManager.WorkTimeCache.GetCache().First(w => w.Id == userApplication.WorkTimeId).ToDomain();

        var result = await CreateLatenessApplication(
            workTime: workTime,
            definitionId: userApplication.ApplicationId,
            trackEntry: false,
            addContext: false,
            applicationIdToValidate: userApplication.Id);

        if (result is null)
            return false;

        return userApplication.DateEquals(result);
    }

    public async Task<bool> CheckNotOverlappingOvertimeAsync(UserApplicationCacheModel userApplication)
    {
        if (userApplication?.WorkTimeId is null)
            throw new NoNullAllowedException();

        var workTime = _cacheManager.WorkTimeCache.GetCache().First(w => w.Id == userApplication.WorkTimeId).ToDomain();

        // Overtime also takes the stored request's company.
        var result = await CreateOvertimeApplication(
            workTime: workTime,
            definitionId: userApplication.ApplicationId,
            trackEntry: false,
            companyId: userApplication.CompanyId,
            addContext: false,
            applicationIdToValidate: userApplication.Id);

        if (result is null)
            return false;

        return userApplication.DateEquals(result);
    }

    /// <summary>
    /// Same steps again; here the builder is the Try variant, and its null result also gives false.
    /// </summary>
    public async Task<bool> CheckNotOverlappingPrivateExitAsync(UserApplicationCacheModel userApplication)
    {
        if (userApplication?.WorkTimeId is null)
            throw new NoNullAllowedException();

        var workTime = _cacheManager.WorkTimeCache.GetCache().First(w => w.Id == userApplication.WorkTimeId).ToDomain();

        var result = await TryCreatePrivateExitApplication(
            workTime: workTime,
            definitionId: userApplication.ApplicationId,
            trackEntry: false,
            addContext: false,
            applicationIdToValidate: userApplication.Id);

        if (result is null)
            return false;

        return userApplication.DateEquals(result);
    }
    #endregion
}
