/*
 * Exports a company's users to a UniKd CSV file and builds transport RCP work-time models for ERP
 * export. The CSV path loads the company, its cached users, group hierarchy and HR component ids,
 * then writes one row per user that passes the status and minimum-data checks.
 * UniKdCsvExportToBytes runs that export into a temporary file and returns the file's bytes. The
 * RCP methods build a per-user lookup of cached work times once, then map each user who has a
 * foreign id for the company and at least one matching work time.
 */
using System.Globalization;
using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Repositories.Calendar;
using Application.Core.Service;
using Application.CaInfrastructure.Services.Export;
using Application.Core.Models;
using Application.Core.Solid.Cache;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Application.Core.Solid.HrComponent;
using Application.Core.Models.Dto;
using Application.Core.Repositories;
using Application.DomainExtensions;
using CsvHelper;

namespace Infrastructure.Services;

internal sealed class ExportService : IExportService
{
    private readonly ICache _cache;
    private readonly IGroupRepository _groupRepository;
    /// <summary>
    /// Supplies the HR component cache that the CSV export reads and the work-time cache that the
    /// RCP methods read.
    /// </summary>
    private readonly ICacheManager _cacheManager;
    private readonly IAppDbContext _context;
    private readonly ILogger<ExportService> _logger;

    public ExportService(ICache cache,
        IGroupRepository groupRepository,
        ICacheManager cacheManager,
        IAppDbContext context,
        ILogger<ExportService> logger)
    {
        _cache = cache;
        _groupRepository = groupRepository;
        _cacheManager = cacheManager;
        _context = context;
        _logger = logger;
    }

    public async Task UniKdCsvExport(Guid companyId, string filePath)
    {
        try
        {
            var company = await _context.Companies.FindAsync(companyId);
            // This SepException is thrown inside the try, so it is also logged by the catch below
            // before it is rethrown.
            if (company == null)
            {
                throw new SepException("Wrong company id provided to export method. Company not found.");
            }

            var users = _cache.GetUsersByCompany(companyId, false);

            var rawHierarchy = await _groupRepository.GetGroupsHierarchyAsync(companyId);
            var groupHierarchy = rawHierarchy.Translate(x => new DepartmentUnit(x.Id, x.Name)).ToList();

            var hrComponents = _cacheManager.HrComponentCache.GetCache()
                .Where(c => c.CompanyId == companyId)
                .ToList();

            // These ids are resolved once per export rather than per user; any of them is null
            // when the company has no component with that name. Only the card and gender lookups
            // ignore case; the others need an exact name match.
            var cardElementId = hrComponents.FirstOrDefault(c => c.Name.Equals(Constants.HrElements.UserCardElementName(), StringComparison.OrdinalIgnoreCase))?.Id;
            var peselElementId = hrComponents.FirstOrDefault(c => c.Name == Constants.HrElements.UserPeselElementName())?.Id;
            var genderElementId = hrComponents.FirstOrDefault(c => Constants.HrElements.UserGenderElementNames().Item1.Contains(c.Name, StringComparer.InvariantCultureIgnoreCase))?.Id;
            var genderParentId = hrComponents.FirstOrDefault(c => c.Name == Constants.HrElements.UserGenderElementNames().Item2)?.Id;
            var contractParentId = hrComponents.FirstOrDefault(c => c.Name == "Umowa o pracę")?.Id;
            var workKindElementId = hrComponents.FirstOrDefault(c => c.Name == Constants.HrElements.WorkKindElementName())?.Id;
            var workplaceElementId = hrComponents.FirstOrDefault(c => c.Name == Constants.HrElements.WorkplaceElementName())?.Id;
            var contractEndDateElementId = hrComponents.FirstOrDefault(c => c.Name == Constants.HrElements.ContractEndDateElementName())?.Id;

            var today = DateOnly.FromDateTime(DateTime.Today);
            var yesterday = today.AddDays(-1);

            // The writer and CSV writer are scoped to the try block, so they are disposed and
            // flushed before the catch runs. If an exception occurs, the file may be left partly
            // written.
            await using var writer = new StreamWriter(filePath);
            await using var csv = new CsvWriter(writer, CultureInfo.InvariantCulture, leaveOpen: false);

            foreach (var user in users)
            {
                // The contract end date is always the latest stored value and not a value as of a
                // given day, so the exit status is decided before any per-day lookups.
                var contractEndDate = GetLatestHrValue(user, contractEndDateElementId, contractParentId);
                var internalStatus = UniKdExportHelper.DetermineExportStatus(contractEndDate, user.Disabled(companyId), yesterday);

                if (internalStatus == UniKdExportStatus.Skip) continue;

                var isLeaving = internalStatus == UniKdExportStatus.TerminatedYesterday;
                // A user whose status is TerminatedYesterday has every HR value read as of
                // yesterday, the last day of employment, so values that ended with the contract
                // are still found.
                var lastDayDate = isLeaving ? DateTime.Today.AddDays(-1) : DateTime.Today;

                // When the user has no group, the id falls back to 0 and the structure is empty.
                // For a found path, group names are joined with "/".
                var userGroupId = user.GetUserGroupIds(companyId).FirstOrDefault(0);
                var structure = userGroupId > 0 ? new DepartmentAffiliation(groupHierarchy.FindPathTo(x => x.Id == userGroupId)).GetStructureName("/") : string.Empty;

                // The company's own RCP number element, when set, takes precedence over the card
                // element found by name.
                var cardNumber = user.TryGetHrValue(lastDayDate, company.UniKdExportRcpNumberId ?? cardElementId, company.UniKdExportRcpNumberParentId, null);
                var pesel = user.TryGetHrValue(lastDayDate, peselElementId, null, null);
                var genderStr = user.TryGetHrValue(lastDayDate, genderElementId, genderParentId, null);
                var hrNumber = user.TryGetHrValue(lastDayDate, company.HrNumberId, company.HrNumberParentId, null);
                var workKindStr = user.TryGetHrValue(lastDayDate, workKindElementId, contractParentId, null);
                var workplaceStr = user.TryGetHrValue(lastDayDate, workplaceElementId, contractParentId, null);

                var gender = UniKdExportHelper.ParseGender(genderStr);
                var workerType = UniKdExportHelper.ParseWorkerType(workKindStr);

                if (!UniKdExportHelper.HasMinimumData(user.FirstName, user.LastName, gender, pesel, hrNumber, isLeaving, structure)) continue;

                // The presence of a card number is passed as a flag, and the helper returns the
                // operation and action pair for that case.
                var (operation, action) = UniKdExportHelper.DeriveOperationFields(!string.IsNullOrEmpty(cardNumber), isLeaving);

                var row = new Application.CaInfrastructure.Services.Export.Dto.UniKdCsvExportModel
                {
                    Group = isLeaving ? "Zwolnieni_Niepracujący" : structure,
                    FirstName = user.FirstName,
                    LastName = user.LastName,
                    Gender = gender,
                    Pesel = pesel,
                    HrNumber = hrNumber,
                    WorkerType = workerType,
                    CardNumber = cardNumber,
                    Profile = UniKdExportHelper.ComputeUniKdProfile(gender, workerType, workplaceStr),
                    Operation = operation,
                    Action = action
                };
                csv.WriteRecord(row);
                await csv.NextRecordAsync();
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            throw;
        }
    }

    /// <summary>
    /// Each call gets a unique temporary file name, so concurrent exports don't share a file.
    /// </summary>
    public async Task<byte[]> UniKdCsvExportToBytes(Guid companyId)
    {
        var tempFilePath = Path.Combine(Path.GetTempPath(), $"unikd-{Guid.NewGuid():N}.csv");
        try
        {
            await UniKdCsvExport(companyId, tempFilePath);
            // The file is read only after UniKdCsvExport has returned, which is after its writers
            // have been disposed and flushed, so the bytes hold the whole CSV.
            return await System.IO.File.ReadAllBytesAsync(tempFilePath);
        }
        finally
        {
            // Deleting in finally removes the temporary file on both success and failure.
            if (System.IO.File.Exists(tempFilePath)) System.IO.File.Delete(tempFilePath);
        }
    }

    /// <summary>
    /// Returns the most recent value of one HR element for a user. A null parent id selects only
    /// values that have no parent; otherwise only values under that parent are used. Null is
    /// returned when the element id is null, the user has no such component, or no value matches.
    /// </summary>
    private static string? GetLatestHrValue(ApplicationUser user, int? elementId, int? parentElementId)
    {
        if (!elementId.HasValue) return null;
        var userHrComponent = user.HrComponentContactUsers.FirstOrDefault(c => c.HrComponentModelId == elementId);
        
        var values = parentElementId == null
            ? userHrComponent?.Values.Where(v => !v.ParentId.HasValue)
            : userHrComponent?.Values.Where(v => v.ParentId == parentElementId);

        // Values are sorted by latest start first, and a missing start counts as the earliest.
        // Ties are broken by latest end, and a missing end counts as open-ended. For example, two
        // values with the same start, one ended and one open, give the open one.
        var latestValue = values?
            .OrderByDescending(v => v.StartDate ?? DateTime.MinValue)
            .ThenByDescending(v => v.EndDate ?? DateTime.MaxValue)
            .FirstOrDefault();

        if (latestValue == null) return null;
        // For a dictionary-backed value, the dictionary entry's text is returned instead of the
        // raw Value.
        return latestValue.HrComponentDictionaryValueId == null ? latestValue.Value : latestValue.HrComponentDictionaryValue?.Value;
    }

    public IEnumerable<TransportRcpModel> GetExportRcpModels(Guid companyId, DateTime? startDate = null)
    {
        var users = _cache.GetUsersByCompany(companyId, true);
        var worktimesLookup = GetFilteredWorkTimes(startDate);

        // The lookup is built eagerly on the line above, but this Select is deferred, so users are
        // mapped only when the caller enumerates the result. The `!` only silences the nullable
        // warning, because the null models are already removed by the Where.
        return users.Select(user => MapToModel<TransportRcpModel, TransportWorkingHoursModel>(
            user, companyId, worktimesLookup,
            (empId, hours) => new TransportRcpModel { EmployeeId = empId, WorkingHours = hours },
            wt => new TransportWorkingHoursModel
            {
                Date = wt.Date.ToDateOnly(),
                From = wt.Entrance?.TimeOfDay,
                To = wt.Exit?.TimeOfDay,
                LastModified = wt.LastModified ?? wt.Created
            }
        )).Where(m => m != null)!;
    }

    /// <summary>
    /// This works like GetExportRcpModels but includes only work times not yet synchronized with
    /// the ERP, and each hour entry also carries its Id.
    /// </summary>
    public IEnumerable<MarkedTransportRcpModel> GetMarkedTransportRcpModels(Guid companyId, DateTime? startDate = null)
    {
        var users = _cache.GetUsersByCompany(companyId, true);
        var worktimesLookup = GetFilteredWorkTimes(startDate, onlyNotSynchronized: true);

        return users.Select(user => MapToModel<MarkedTransportRcpModel, MarkedTransportWorkingHoursModel>(
            user, companyId, worktimesLookup,
            (empId, hours) => new MarkedTransportRcpModel { EmployeeId = empId, WorkingHours = hours },
            wt => new MarkedTransportWorkingHoursModel
            {
                Id = wt.Id,
                Date = wt.Date.ToDateOnly(),
                From = wt.Entrance?.TimeOfDay,
                To = wt.Exit?.TimeOfDay,
                LastModified = wt.LastModified ?? wt.Created
            }
        )).Where(m => m != null)!;
    }

    /// <summary>
    /// Sick leave, on-demand sick leave and absence entries are always excluded. The optional start
    /// date is inclusive.
    /// </summary>
    private ILookup<string, WorkTimeCacheModel> GetFilteredWorkTimes(DateTime? startDate, bool onlyNotSynchronized = false)
    {
        var query = _cacheManager.WorkTimeCache.GetCache()
            .Where(x => x.TimeType is not WorkTimeType.SickLeave and not WorkTimeType.SickLeaveOnDemand and not WorkTimeType.Absence);
        
        if (onlyNotSynchronized) query = query.Where(x => !x.SynchronizedWithErp);
        if (startDate.HasValue) query = query.Where(x => x.Date >= startDate.Value);
            
        // Indexing an ILookup with a missing user id yields an empty sequence, which lets
        // MapToModel look up every user without checking first.
        return query.ToLookup(x => x.UserId);
    }

    /// <summary>
    /// Returns null, so the caller drops the user, when the user has no foreign id for the company
    /// or has no work times in the lookup. Otherwise the factory receives the company's foreign id
    /// and the mapped hours.
    /// </summary>
    private static TModel? MapToModel<TModel, THour>(
        ApplicationUser user, 
        Guid companyId, 
        ILookup<string, WorkTimeCacheModel> worktimesLookup,
        Func<int, List<THour>, TModel> factory,
        Func<WorkTimeCacheModel, THour> mapHour) where TModel : class
    {
        var fid = user.ForeignIds.FirstOrDefault(x => x.CompanyId == companyId);
        if (fid is null) return null;

        var hours = worktimesLookup[user.Id].Select(mapHour).ToList();
        return hours.Count == 0 ? null : factory(fid.ForeignId, hours);
    }
}
