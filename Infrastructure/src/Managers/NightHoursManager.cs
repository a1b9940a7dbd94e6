/*
 * Reads and exports night-hour totals for a company's users, working mostly on in-memory caches
 * reached through the cache manager rather than querying the database directly. Work times are
 * first marked as waiting by ExportEnqueue. Export later gathers every waiting work time for a
 * company, groups its night hours by user and by month or day according to the company
 * configuration, and posts them to the ERP service. Export then records the outcome on each work
 * time and writes export history rows. GetByStructure and MapView shape the cached rows that a
 * user may see, and GetExportHistory resolves its row id through that same view.
 */
using System.Globalization;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.Core.Solid.NightHours;
using Application.DomainExtensions;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using static Domain.Helpers.Constants;
using Domain.Hr;
using Domain.WorkTimes;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Managers;

internal sealed class NightHoursManager : INightHoursManager
{
    /// <summary>
    /// Holds the night hour, work time, configuration and exported-hours caches; entities changed
    /// through it are saved together by _unitOfWork.CompleteAsync.
    /// </summary>
    private readonly ICacheManager _cacheManager;
    /// <summary>
    /// Resolves users by id for role checks, for building a user's structure and for looking up ERP
    /// ids.
    /// </summary>
    private readonly ICache _userCache;
    private readonly IUserRepository _userRepository;
    private readonly IAppDbContext _context;
    private readonly IUnitOfWork _unitOfWork;
    private readonly IHrComponentRepository _hrComponentRepository;
    private readonly IErpService _erpService;

    public NightHoursManager(ICacheManager cacheManager,
        ICache userCache,
        IUserRepository userRepository,
        IAppDbContext context,
        IUnitOfWork unitOfWork,
        IHrComponentRepository hrComponentRepository,
        IErpService erpService)
    {
        _cacheManager = cacheManager;
        _userCache = userCache;
        _userRepository = userRepository;
        _context = context;
        _unitOfWork = unitOfWork;
        _hrComponentRepository = hrComponentRepository;
        _erpService = erpService;
    }

    /// <summary>
    /// Projects the company row straight into the cache model without tracking. When the company
    /// has no start or end set, the defaults are 22:00 and 06:00. Returns null when no company has
    /// the given id.
    /// </summary>
    public async Task<NightHoursConfigurationCacheModel?> GetNightHoursConfiguration(Guid companyId,
        CancellationToken cancellationToken = default)
    {
        var company = await _context.Companies
            .AsNoTracking()
            .Where(x => x.Id == companyId)
            .Select(x => new NightHoursConfigurationCacheModel
            {
                CompanyId = x.Id,
                DefinitionElementConfig = new HrElementDefinitionResource
                {
                    DefinitionElementId = x.NightHourExportElementId,
                    DefinitionParentId = x.NightHourExportParentId,
                },
                Start = x.NightHourStart ?? TimeSpan.FromHours(22),
                End = x.NightHourEnd ?? TimeSpan.FromHours(6),
                ExportType = x.NightHoursExportType,
            })
            .FirstOrDefaultAsync(cancellationToken);

        return company;
    }

    /// <summary>
    /// Builds the cache keys for each day from the first to the last day of the month and sums
    /// NightHoursTotal over the matching entries. The result is in milliseconds, not hours.
    /// DefaultIfEmpty makes a month with no cached entries return 0.
    /// </summary>
    public double GetTotalMonthHours(string userId, DateTime month, Guid companyId)
    {
        var firstDay = month.GetFirstDayOfMonth();
        var lastDay = month.GetLastDayOfMonth();

        var keys = NightHourCacheModelKey.Create(firstDay, lastDay, companyId, userId).ToList();

        var total = _cacheManager.NightHours.GetCache()
            .Where(n => keys.Contains(n.Key))
            .Select(c => c.NightHoursTotal)
            .DefaultIfEmpty(TimeSpan.Zero)
            .Select(c => c.TotalMilliseconds);

        return total.Sum();
    }

    public NightHourCacheModel? FindByDay(string userId, DateTime day, Guid companyId)
    {
        // Matches the single cache entry whose key equals the company, user and day key, or
        // returns null if there is none.
        var key = new NightHourCacheModelKey(companyId, userId, day);
        var night = _cacheManager.NightHours.GetCache().FirstOrDefault(n => n.Key == key);
        return night;
    }

    public IEnumerable<NightHourExportHistoryDxModel> GetExportHistory(string cacheId, string userId, Guid companyId)
    {
        // The id is looked up in the same view GetByStructure returns. Under monthly export a
        // merged row carries the Id of the first daily row in its group, and a row outside the
        // caller's structure is not found.
        var nigthHours = GetByStructure(userId, companyId)
            .FirstOrDefault(c => c.Id == cacheId);

        if (nigthHours is null)
        {
            throw new CacheItemNotFoundException<string>(cacheId);
        }

        // History is collected for every work time behind the row, so a monthly row shows exports
        // for the whole month.
        var workTimeIds = nigthHours.WorkTimes.Select(c => c.WorkTimeId).ToList();

        // The ordering runs before ToLookup, and a lookup keeps keys in the order they first
        // appear, so the groups come out newest first. All rows written by one Export call share a
        // CreatedDate and range, so they merge into one entry. For example, 2.0 and 1.5 exported
        // hours become 3.5, and the Id is taken from the last row in the group.
        return _cacheManager.ExportedNightHoursCache.GetCache()
            .Where(c => workTimeIds.Contains(c.WorkTimeId))
            .OrderByDescending(c => c.CreatedDate)
            .ToLookup(c => Tuple.Create(c.CreatedDate, c.ExportedDateStart, c.ExportedDateEnd)) // We need to group every date entity by individual day.....
            .SelectMany(hours =>
            {
                List<ExportedNightHoursCacheModel> summary = [];
                var nightHour = new ExportedNightHoursCacheModel();

                foreach (var h in hours)
                {
                    nightHour.Id = h.Id;
                    nightHour.CreatedDate = h.CreatedDate;
                    nightHour.ExportedHours += h.ExportedHours;
                    nightHour.ExportedDateStart = h.ExportedDateStart;
                    nightHour.ExportedDateEnd = h.ExportedDateEnd;
                }

                summary.Add(nightHour);
                return summary;
            })
            .Select(c =>
                new NightHourExportHistoryDxModel
                {
                    Id = c.Id,
                    CreatedDate = c.CreatedDate,
                    ExportedHours = c.ExportedHours,
                    StartDate = c.ExportedDateStart,
                    EndDate = c.ExportedDateEnd,
                });
    }

    /// <summary>
    /// Enqueue night hours for export
    /// </summary>
    public async Task ExportEnqueue(List<int> workTimeIds)
    {
        // Every work time changed in one call gets the same timestamp, which is passed to the unit
        // of work on commit.
        var modifiedDate = DateTime.Now;
        // Ids that are not in the work time cache are skipped without error.
        var nightWorkTimes = _cacheManager.WorkTimeCache.GetCache().Where(c => workTimeIds.Contains(c.Id)).ToList();

        foreach (var t in nightWorkTimes)
        {
            t.UpdateNightHours(ErpStatus.OczekiwanieNaWysylke);
            _cacheManager.WorkTimeCache.UpdateEntity(t, _context);
        }

        // One commit after the loop saves every status change at once and refreshes the NightHours
        // cache type.
        await _unitOfWork.CompleteAsync(modifiedDate, CacheType.NightHours);
    }


    /// <summary>
    /// Posts night hours for work times waiting for export in one company. It returns without
    /// saving anything when there is nothing waiting, no configuration, no component definition, or
    /// a null ERP result, so those work times stay waiting.
    /// </summary>
    public async Task Export(Guid companyId)
    {
        var workTimesToExport = _cacheManager.WorkTimeCache.GetCache()
            .Where(c => c.NightExportStatus == ErpStatus.OczekiwanieNaWysylke)
            .Where(c => c.CompanyId == companyId)
            .ToList();

        var workTimeIdsToExport = workTimesToExport.Select(c => c.Id).ToList();

        if (workTimeIdsToExport.Count == 0)
        {
            return;
        }

        var configuration = _cacheManager.NightHoursConfigurationCache
            .GetCache()
            .FirstOrDefault(c => c.CompanyId == companyId);

        if (configuration is null)
        {
            return;
        }

        var nightHoursComponentDefinition = await _hrComponentRepository.GetHrComponentFromDb(configuration.DefinitionElementConfig?.DefinitionElementId);
        if (nightHoursComponentDefinition is null)
        {
            return;
        }

        // ordinalNumber is filled by the repository and sent with every HRData row of this export.
        var nightHoursHrComponentParent = _hrComponentRepository.GetHrComponentParent(nightHoursComponentDefinition,
            configuration.DefinitionElementConfig?.DefinitionParentId,
            out var ordinalNumber);

        // Get all night hours but filter only relevant ones
        var nightHours = _cacheManager.NightHours.GetCache()
            .Where(c => c.Key.CompanyId == companyId)
            .Where(c => c.WorkTimes.Any(wt => workTimeIdsToExport.Contains(wt.WorkTimeId)))
            .ToList();

        // modifiedDate is set before the ERP call and is used for the commit. exportedDate, set
        // after the call, stamps the history rows.
        var modifiedDate = DateTime.Now;

        var post = new List<HRData>();
        // eId numbers each posted row starting at 1. postModel maps that number back to the cache
        // group it came from, so ERP results can be matched through LanreRexId.
        var eId = 1;
        var postModel = new Dictionary<int, IGrouping<Tuple<string, DateTime>, NightHourCacheModel>>();


        // determine what is the export type so we know how to group records correctly
        switch (configuration.ExportType)
        {
            case NightHoursExportType.Monthly:
            {
                // Iterate every night hour record and create post value structure
                foreach (var hours in nightHours.ToLookup(c => Tuple.Create(c.Key.UserId, c.Key.Month)))
                {
                    double value = 0;
                    foreach (var h in hours)
                    {
                        value += h.WorkTimes.Where(wt => workTimeIdsToExport.Contains(wt.WorkTimeId)).Sum(wt => wt.NightHours);
                    }

                    // Users without an ERP id for this company are skipped. Because eId only moves
                    // on when a row is added, the posted ids stay consecutive.
                    var userId = _userCache.Find(hours.Key.Item1).GetErpId(companyId);
                    if (userId == null)
                    {
                        continue;
                    }

                    // The monthly range runs from the first to the last day of the month. The
                    // value is written with invariant digits and a comma separator, so 7.5 becomes
                    // "7,5".
                    var hrData = new HRData(
                        eId,
                        userId.Value,
                        hours.Key.Item2.GetFirstDayOfMonth(),
                        hours.Key.Item2.GetLastDayOfMonth(),
                        value.ToString(CultureInfo.InvariantCulture).Replace(".", ","),
                        nightHoursComponentDefinition.Name,
                        nightHoursHrComponentParent?.Name ?? string.Empty,
                        ordinalNumber,
                        HrDataOperationType.None);

                    post.Add(hrData);
                    postModel.Add(eId, hours);
                    eId++;
                }

                break;
            }
            case NightHoursExportType.Daily:
            {
                // Same as the monthly case, but grouped by user and day, and the start and end
                // dates are both that day.
                foreach (var hours in nightHours.ToLookup(c => Tuple.Create(c.Key.UserId, c.Key.Day)))
                {
                    double value = 0;
                    foreach (var h in hours)
                    {
                        value += h.WorkTimes.Where(wt => workTimeIdsToExport.Contains(wt.WorkTimeId)).Sum(wt => wt.NightHours);
                    }

                    var userId = _userCache.Find(hours.Key.Item1).GetErpId(companyId);
                    if (userId == null)
                    {
                        continue;
                    }

                    var hrData = new HRData(
                        eId,
                        userId.Value,
                        hours.Key.Item2,
                        hours.Key.Item2,
                        value.ToString(CultureInfo.InvariantCulture).Replace(".", ","),
                        nightHoursComponentDefinition.Name,
                        nightHoursHrComponentParent?.Name ?? string.Empty,
                        ordinalNumber,
                        HrDataOperationType.None);

                    post.Add(hrData);
                    postModel.Add(eId, hours);
                    eId++;
                }

                break;
            }
            default:
                // Any export type other than Monthly or Daily stops the export before anything is
                // posted.
                throw new ArgumentOutOfRangeException();
        }

        var company = await _context.Companies.FirstAsync(c => c.Id == companyId);
        var result = await _erpService.PostErpValue(
            company,
            post,
            HRComponentsValuesEndpoints.NightHours);
        if (result is null)
        {
            return;
        }

        var nightExports = new List<WorkTimeExportedNightHours>();
        var exportedDate = DateTime.Now;

        // Apply filter to models which was successfully exported
        foreach (var r in result)
        {
            foreach (var nightHoursProperty in postModel[r.LanreRexId])
            {
                foreach (var wt in nightHoursProperty.WorkTimes.Where(c => workTimeIdsToExport.Contains(c.WorkTimeId)))
                {
                    // workTimesToExport is the list taken from the cache at the start, so the
                    // status change lands on the same objects that are then passed to
                    // UpdateEntity.
                    var workTime = workTimesToExport.First(c => c.Id == wt.WorkTimeId);

                    // Create night hour export record
                    if (r.Status)
                    {
                        // A history row records the hours of one work time, using the range the
                        // ERP returned for the posted row.
                        var export = new WorkTimeExportedNightHours
                        {
                            WorkTimeId = wt.WorkTimeId,
                            CreatedDate = exportedDate,
                            ExportedHours = wt.NightHours,
                            ExportedDateStart = r.Start!.Value,
                            ExportedDateEnd = r.Finish!.Value,
                        };

                        workTime.UpdateNightHours(ErpStatus.OczekiwanieNaWysylke);
                        nightExports.Add(export);
                    }
                    else
                    {
                        // A rejected row marks every work time behind it with the send-error
                        // status.
                        workTime.UpdateNightHours(ErpStatus.BladWyslania);
                    }

                    _cacheManager.WorkTimeCache.UpdateEntity(workTime, _context);
                }
            }
        }

        if (nightExports.Count > 0)
        {
            await _context.WorkTimeExportedNightHours.AddRangeAsync(nightExports);
        }

        // Status changes and the new history rows are saved in one commit that refreshes both the
        // NightHours and ExportedNightHours caches.
        await _unitOfWork.CompleteAsync(modifiedDate, CacheType.NightHours, CacheType.ExportedNightHours);
    }

    public IEnumerable<NightHourDxModel> MapToDxModel(IEnumerable<NightHourCacheModel> cacheModels)
    {
        return cacheModels.Select(c => new NightHourDxModel
        {
            Day = c.Key.Day,
            Department = c.Department,
            Id = c.Id,
            UserId = c.Key.UserId,
            UserName = c.UserName,
            NightHoursTotalHours = c.NightHoursTotalHours,
            Status = MapStatus(c),
            ExportedHours = c.ExportedHours,
        });
    }


    /// <summary>
    /// Works out the status shown in the grid. A waiting row stays waiting. A row with no past
    /// exports is Brak. A row is partial when its exported hours differ from the total, for example
    /// 6 of 8, or when it has fewer export records than work times. Otherwise the cached status is
    /// returned.
    /// </summary>
    private ErpStatus MapStatus(NightHourCacheModel model)
    {
        if (model.ErpStatus == ErpStatus.OczekiwanieNaWysylke)
        {
            return model.ErpStatus;
        }

        // Not exported yet
        if (model.LastExportedHours.Count == 0)
        {
            return ErpStatus.Brak;
        }

        if (!model.ExportedHours.Equals(model.NightHoursTotalHours))
        {
            return ErpStatus.PartiallyExported;
        }

        if (model.LastExportedHours.Count != model.WorkTimes.Count)
        {
            return ErpStatus.PartiallyExported;
        }

        // in some cases times can be same, but still not necessary be 100% equal...
        return model.ErpStatus;
    }

    /// <summary>
    /// Copies the model onto the company entity. A null DefinitionElementConfig clears both element
    /// ids, and the commit refreshes that company's configuration cache.
    /// </summary>
    public async Task UpdateConfiguration(NightHoursConfigurationCacheModel model)
    {
        var company = await _context.Companies.FirstAsync(c => c.Id == model.CompanyId);

        company.NightHourStart = model.Start;
        company.NightHourEnd = model.End;
        company.NightHoursExportType = model.ExportType;
        company.NightHourExportElementId = model.DefinitionElementConfig?.DefinitionElementId;
        company.NightHourExportParentId = model.DefinitionElementConfig?.DefinitionParentId;

        await _unitOfWork.CompleteAsync(model.CompanyId, CacheType.NightHoursConfiguration);
    }

    private IEnumerable<NightHourCacheModel> MapView(IEnumerable<NightHourCacheModel> list, Guid companyId)
    {
        // Falls back to NightDefaults.DefaultExportType when the company has no cached
        // configuration.
        var exportType = _cacheManager.NightHoursConfigurationCache.GetCache()
            .FirstOrDefault(c => c.CompanyId == companyId)?.ExportType ?? NightDefaults.DefaultExportType;

        switch (exportType)
        {
            case NightHoursExportType.Monthly:
            {
                // Daily rows are merged into one row per month and user.
                return list
                    .ToLookup(c => Tuple.Create(c.Key.Month, c.Key.UserId))
                    .SelectMany(c =>
                    {
                        List<NightHourCacheModel> summary = [];
                        var nightHour = new NightHourCacheModel();

                        foreach (var i in c)
                        {
                            // Id, department, user name and key come from the first row in the
                            // group. The key takes the month in place of a day.
                            nightHour.Id ??= i.Id;
                            nightHour.Department ??= i.Department;
                            nightHour.UserName ??= i.UserName;
                            nightHour.Key ??= new NightHourCacheModelKey(i.Key.CompanyId, i.Key.UserId, i.Key.Month)
                            {
                                Month = i.Key.Month,
                            };

                            // Hours are summed across the group and the work-time and export lists
                            // are joined, which keeps the counts MapStatus compares consistent.
                            // ErpStatus ends up as the last row's value.
                            nightHour.ExportedHours += i.ExportedHours;
                            nightHour.ErpStatus = i.ErpStatus;
                            nightHour.NightHoursTotalHours += i.NightHoursTotalHours;
                            nightHour.NightHoursTotal += i.NightHoursTotal;
                            nightHour.WorkTimes.AddRange(i.WorkTimes);
                            nightHour.LastExportedHours.AddRange(i.LastExportedHours);
                        }

                        summary.Add(nightHour);
                        return summary;
                    });
            }
            case NightHoursExportType.Daily:
            {
                // Daily view returns the cached rows unchanged.
                return list;
            }
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// The result is a lazy query over the cache, evaluated each time it is enumerated.
    /// </summary>
    public IEnumerable<NightHourCacheModel> GetByStructure(string userId, Guid companyId)
    {
        var applicationUser = _userCache.Find(userId);
        // Users with the night-hours admin view role see every row of the company.
        var madUser = applicationUser.InRole(companyId, _userCache, AuthRoles.CanSettlementsNightHoursAdminView);
        var list = _cacheManager.NightHours.GetCache()
            .Where(c => c.Key.CompanyId == companyId);

        if (madUser)
        {
            return MapView(list, companyId);
        }

        // Other users see the users in the structure built for them, and they are added to that
        // list themselves, so their own rows are always included.
        var structure = _userRepository.BuildUserStructure(
            companyId,
            applicationUser);
        var structureUserIds = structure.GetUserIds();
        structureUserIds.Add(userId);
        return MapView(list.Where(c => structureUserIds.Contains(c.Key.UserId)), companyId);
    }
}
