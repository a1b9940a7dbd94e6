/*
 * Imports per-user ERP work schedules for one company as single-day PatternPeriodApplicationUser
 * rows, reusing or creating PatternPeriod and PatternDay records along the way. Handle validates
 * the request and loads the company's assignments that overlap the requested date range. For every
 * date of every work hour it resolves a pattern, skips dates whose current top-priority assignment
 * already points to it, and queues the rest for replacement. Patterns are matched by ErpId when
 * hours carry ids, otherwise by an aggregate hash plus full equality, and days by hash plus
 * field-by-field identity; three in-memory maps make repeats within one import reuse the same
 * instances. Persistence runs in one transaction: save new patterns, delete replaced rows and bulk
 * insert new ones, then queue a background seeding job for the range.
 */
using Application.Abstractions;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Repositories.Job;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.TempAbstractions.Messaging;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Logging;
using System.Data;
using System.Diagnostics;

namespace Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization
{
    /// <summary>
    /// 
    /// We are not able minimize all the DB calls because we need to support, for example,
    /// a PatternPeriod exists in my system but it is in another schedule id, that is a change
    /// that the ERP can make and it should work as expected.
    /// 
    /// Also, using ctx.Entry(entity).State can create a lot of update calls for PatternPeriods
    /// </summary>
    public sealed class ImportSchedulesCommandHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService,
        ICache cache,
        ILogger<ImportSchedulesCommandHandler> logger,
        IJobManager jobManager) : ICommandHandler<ImportSchedulesCommand>
    {
        /// <summary>
        /// Mutable copies of the primary-constructor dependencies; the rest of the class uses these
        /// fields rather than the parameters.
        /// </summary>
        private IAppDbContext _context = context;
        private ICurrentUserService _currentUserService = currentUserService;
        private ICache _cache = cache;
        private ILogger<ImportSchedulesCommandHandler> _logger = logger;
        private IJobManager _jobManager = jobManager;

        /// <summary>
        /// Priority given to a new day assignment when no existing assignment covers that date to
        /// inherit from.
        /// </summary>
        private const int DefaultPriority = 6000;
        /// <summary>
        /// Target table for SqlBulkCopy; the DataTable columns built in
        /// BulkInsertPatternPeriodApplicationUsers are mapped to it by identical names.
        /// </summary>
        private const string BulkCopyDestinationTableName = "PatternPeriodApplicationUser";

        /// <summary>
        /// Patterns already resolved by this handler instance, keyed by ErpId; filled by
        /// RegisterPattern and read first by GetPatternByErpIdAsync. None of the three maps is ever
        /// cleared, so they live as long as the handler object.
        /// </summary>
        private readonly Dictionary<int, PatternPeriod> _patternsByErpId = [];
        /// <summary>
        /// Buckets hold lists because different patterns may share a hash; callers pick the real
        /// match inside a bucket with Equals.
        /// </summary>
        private readonly Dictionary<int, List<PatternPeriod>> _patternsByHash = []; // collision-safe
        /// <summary>
        /// Same bucket scheme for days, with IsSameDayIdentity deciding the match inside a bucket.
        /// </summary>
        private readonly Dictionary<int, List<PatternDay>> _daysByHash = [];        // collision-safe

        public async Task<Result> Handle(ImportSchedulesCommand request, CancellationToken cancellationToken)
        {
            var startAt = Stopwatch.GetTimestamp();

            // An empty request returns before validation or any query, so no background job is
            // queued.
            if (request.UserWorkSchedules.Length == 0)
                return Result.Success();

            var companyId = request.CompanyId;
            // Throws ArgumentException before any database work; it sits outside the try block
            // below, so it propagates instead of becoming a Result.Failure.
            ValidateScheduleHashingConvention(request.UserWorkSchedules);

            // Also throws when the schedules hold no dates at all, for example when every user has
            // empty Hours or Dates.
            var (minDate, maxDate) = GetRequestedSchedulingDates(request);

            // Loads every assignment of this company that touches the range, grouped per user, so
            // the per-date lookup below runs in memory. The lower bound uses minDate.Date because
            // minDate may carry a time; the upper bound is compared as given.
            var usersAssignments = await _context.PatternPeriodApplicationUser
                .Where(x => x.StartDate <= maxDate &&
                            x.EndDate >= minDate.Date &&
                            x.PatternPeriod.CompanyId == companyId)
                .GroupBy(x => x.UserId)
                .ToDictionaryAsync(x => x.Key, x => x.ToList(), cancellationToken);

            var entitiesToInsert = new List<PatternPeriodApplicationUser>();
            var assignmentsToReplace = new List<PatternPeriodApplicationUser>();

            foreach (var workSchedules in request.UserWorkSchedules)
            {
                // Users are matched by foreign id within the company; an unknown user is logged
                // and skipped without failing the import.
                var user = _cache.TryFind(workSchedules.ForeignId, companyId);
                if (user is null)
                {
                    _logger.LogWarning("User {UserId} not found", workSchedules.ForeignId);
                    continue;
                }

                // A user with no loaded assignments gets an empty list, so every date of that user
                // yields a new row with the default priority.
                var existingAssignments = usersAssignments.GetOrAdd(user.Id, []);
                foreach (var workSchedule in workSchedules.Hours)
                {
                    // Resolving may add a new PatternPeriod and PatternDay to the context; they
                    // receive database ids only at SaveChangesAsync inside the transaction.
                    var pattern = await ResolvePatternAsync(companyId, workSchedule, cancellationToken);
                    // Registering right after resolving lets later hours in the same import that
                    // describe the same pattern get this exact instance.
                    RegisterPattern(workSchedule, pattern);

                    foreach (var date in workSchedule.Dates.Order())
                    {
                        var dateOnly = date.Date;
                        // Several assignments may cover one date; the highest priority one is
                        // treated as current. Example: rows with priority 6000 and 7000 both
                        // covering the date give the 7000 row.
                        var existing = existingAssignments.Where(p => p.StartDate <= dateOnly && p.EndDate >= dateOnly).MaxBy(a => a.Priority);
                        // The date already points at this pattern, so nothing changes. A pattern
                        // created in this import still has id 0 here and never matches an existing
                        // row.
                        if (existing?.PatternPeriodId == pattern.Id)
                            continue;

                        if (existing is not null)
                        {
                            // Rows are deleted later by Guid; a row spanning several dates can be
                            // collected once per date, which the Distinct at deletion absorbs.
                            assignmentsToReplace.Add(existing);
                        }

                        // Each date becomes its own one-day row, inheriting priority and creation
                        // date from the row it replaces so the override order carries over; dates
                        // with nothing to replace get DefaultPriority and the current time.
                        var app = new PatternPeriodApplicationUser
                        {
                            StartDate = dateOnly,
                            EndDate = dateOnly,
                            UserId = user.Id,
                            Offset = BasicExtensions.MapOffsetFromDayOfWeek(DayOfWeek.Monday),
                            Priority = existing?.Priority ?? DefaultPriority,
                            ErpStatus = ErpStatus.Wyslany,
                            PatternPeriod = pattern,
                            CreatedDate = existing?.CreatedDate ?? DateTime.Now,
                            CreatedBy = _currentUserService.UserId,
                            LastUpdateDate = DateTime.Now
                        };

                        entitiesToInsert.Add(app);
                    }
                }
            }

            _logger.LogInformation("Processed work schedules for {Count} users, now inserting to DB (elapsed time: {time})", request.UserWorkSchedules.Length, Stopwatch.GetElapsedTime(startAt));

            // Saving, deleting and bulk inserting share this transaction; the bulk copy enlists in
            // it, so a failure at any step undoes all three.
            await using var transaction = await _context.Database.BeginTransactionAsync(cancellationToken);
            try
            {
                // Writes new or changed patterns and days first, so they have ids before the bulk
                // insert reads PatternPeriod.Id.
                await _context.SaveChangesAsync(cancellationToken);

                var idsToDelete = assignmentsToReplace.Select(x => x.Guid).Distinct();
                // Deleting in chunks of 2,000 Guids keeps the filter of each generated DELETE
                // bounded in size.
                foreach (var chunkToDelete in idsToDelete.Chunk(2_000))
                {
                    await _context
                        .PatternPeriodApplicationUser
                        .Where(x => chunkToDelete.AsEnumerable().Contains(x.Guid))
                        .ExecuteDeleteAsync(cancellationToken);
                }

                await BulkInsertPatternPeriodApplicationUsers(entitiesToInsert, cancellationToken);

                await transaction.CommitAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                // Rollback discards the saved patterns and the deletes along with any partial
                // insert; the error is returned as a generic failure rather than rethrown.
                await transaction.RollbackAsync(cancellationToken);

                _logger.LogError("ImportSchedulesCommand error: " + ex.Message);

                return Result.Failure("Some error occurred during import. Please try again later or contact with Northwind Systems.");
            }

            _logger.LogInformation("Inserting user work schedules done, now updating calendar days in background (elapsed time: {time})", Stopwatch.GetElapsedTime(startAt));

            // Reached only after a successful commit, with the full date span of the request.
            await _jobManager.EnqueueSeedSchedules(minDate, maxDate, companyId, request.IsInnerChange);

            _logger.LogInformation("Importing schedules done in {time}", Stopwatch.GetElapsedTime(startAt));

            return Result.Success();
        }

        /// <summary>
        /// Rejects a request that mixes hours with and without an id, or has any hour with id 0,
        /// because ResolvePatternAsync and RegisterPattern send each hour down the ErpId path or
        /// the hash path depending on its Id.
        /// </summary>
        private static void ValidateScheduleHashingConvention(UserWorkScheduleImportModel[] requestUserWorkSchedules)
        {
            bool evaluatingWithId = requestUserWorkSchedules.SelectMany(x => x.Hours).Any(x => x.Id != null);
            bool evaluatingWithoutId = requestUserWorkSchedules.SelectMany(x => x.Hours).Any(x => x.Id == null);

            if ((evaluatingWithId && evaluatingWithoutId) || requestUserWorkSchedules.SelectMany(x => x.Hours).Any(x => x.Id == 0))
            {
                throw new ArgumentException("All work hours must have an id or none of them must have an id", nameof(requestUserWorkSchedules));
            }
        }

        /// <summary>
        /// Writes the new rows in one SQL Server bulk copy when the context's connection is a
        /// SqlConnection, otherwise through ordinary change tracking. An empty list returns at once
        /// without touching the connection.
        /// </summary>
        private async Task BulkInsertPatternPeriodApplicationUsers(List<PatternPeriodApplicationUser> entities, CancellationToken cancellationToken)
        {
            if (entities.Count == 0)
                return;

            DataTable dataTable = new();

            dataTable.Columns.Add("PatternPeriodId", typeof(int));
            dataTable.Columns.Add("UserId", typeof(string));
            dataTable.Columns.Add("StartDate", typeof(DateTime));
            dataTable.Columns.Add("EndDate", typeof(DateTime));
            dataTable.Columns.Add("GlobalStartDate", typeof(DateTime));
            dataTable.Columns.Add("GlobalEndDate", typeof(DateTime));
            dataTable.Columns.Add("Guid", typeof(Guid));
            dataTable.Columns.Add("Offset", typeof(int));
            dataTable.Columns.Add("Priority", typeof(int));
            dataTable.Columns.Add("ErpStatus", typeof(int));
            dataTable.Columns.Add("ErpError", typeof(string));
            dataTable.Columns.Add("InstanceId", typeof(int));
            dataTable.Columns.Add("CreatedDate", typeof(DateTime));
            dataTable.Columns.Add("SystemCreatedDate", typeof(DateTime));
            dataTable.Columns.Add("CreatedBy", typeof(string));
            dataTable.Columns.Add("LastUpdateDate", typeof(DateTime));

            foreach (var entity in entities)
            {
                // PatternPeriodId comes from the navigation when it has a database id, which
                // covers patterns inserted by the preceding SaveChangesAsync; otherwise the
                // foreign key property is used. Null optional values become DBNull so the
                // DataTable accepts them.
                dataTable.Rows.Add(
                    entity.PatternPeriod?.Id > 0 ? entity.PatternPeriod.Id : entity.PatternPeriodId,
                    entity.UserId,
                    entity.StartDate,
                    entity.EndDate ?? (object)DBNull.Value,
                    entity.GlobalStartDate ?? (object)DBNull.Value,
                    entity.GlobalEndDate ?? (object)DBNull.Value,
                    entity.Guid,
                    entity.Offset,
                    entity.Priority,
                    (int)entity.ErpStatus,
                    entity.ErpError ?? (object)DBNull.Value,
                    entity.InstanceId ?? (object)DBNull.Value,
                    entity.CreatedDate,
                    entity.SystemCreatedDate ?? (object)DBNull.Value,
                    entity.CreatedBy ?? (object)DBNull.Value,
                    entity.LastUpdateDate
                );
            }

            var connection = _context.Database.GetDbConnection();

            if (connection is Microsoft.Data.SqlClient.SqlConnection sqlConnection)
            {
                // Opens the connection only if it is not already open.
                if (connection.State != ConnectionState.Open) await connection.OpenAsync(cancellationToken);
                // Passing EF's current DbTransaction enlists the bulk copy in the import
                // transaction, so Handle's commit and rollback cover these rows too.
                var bulkCopy = new Microsoft.Data.SqlClient.SqlBulkCopy(sqlConnection, Microsoft.Data.SqlClient.SqlBulkCopyOptions.Default, (Microsoft.Data.SqlClient.SqlTransaction?)_context.Database.CurrentTransaction?.GetDbTransaction());
                try
                {
                    bulkCopy.DestinationTableName = BulkCopyDestinationTableName;
                    // Rows go to the server in batches of 5,000; 12,000 rows would be sent as
                    // three batches.
                    bulkCopy.BatchSize = 5000;
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // Columns are mapped by name rather than position, so the DataTable's
                        // column order need not match the table.
                        bulkCopy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
                    }

                    await bulkCopy.WriteToServerAsync(dataTable, cancellationToken);
                }
                finally
                {
                    ((IDisposable)bulkCopy)?.Dispose();
                }
            }
            else
            {
                // Other providers insert the same rows through EF, inside whatever transaction is
                // current.
                _context.PatternPeriodApplicationUser.AddRange(entities);

                await _context.SaveChangesAsync(cancellationToken);
            }
        }

        /// <summary>
        /// A work hour with neither start nor end time is a day off; IsHoliday counts only for day
        /// offs, and a missing color falls back to a fixed default.
        /// </summary>
        private static (bool PatternDayOff, bool isHoliday, string backgroundColor) GetDayParams(WorkHourImport model)
        {
            bool isDayOff = model.StartTime is null && model.EndTime is null;
            bool isHoliday = isDayOff && model.IsHoliday;
            string backgroundColor = model.Color ?? "#eaeaea";
            return (isDayOff, isHoliday, backgroundColor);
        }

        /// <summary>
        /// Returns the PatternPeriod for one work hour. With an id it finds or creates the pattern
        /// by ErpId and overwrites its name and single day; without one it builds a candidate,
        /// reuses any equal pattern found by hash, and adds the candidate only when none matches.
        /// </summary>
        private async Task<PatternPeriod> ResolvePatternAsync(Guid companyId, WorkHourImport workSchedule, CancellationToken cancellationToken)
        {
            var day = await ResolvePatternDayAsync(companyId, workSchedule, cancellationToken);

            if (workSchedule.Id is not null)
            {
                // Fast-path: resolve by ErpId when set.
                var pattern = await GetPatternByErpIdAsync(companyId, workSchedule.Id.Value, cancellationToken);
                if (pattern is null)
                {
                    pattern = new PatternPeriod
                    {
                        CompanyId = companyId,
                        Name = workSchedule.Name,
                        IsActive = true,
                        ErpId = workSchedule.Id,
                        Days = [new() { PatternDay = day }]
                    };

                    _context.PatternPeriods.Add(pattern);
                }
                else
                {
                    // keep day/name fresh
                    pattern.Name = workSchedule.Name;
                    // Replaces the whole Days collection with one link to the resolved day, so a
                    // pattern the ERP has changed ends up with the current day.
                    pattern.Days = [new() { PatternDay = day }];
                }

                // Recomputes the stored hash after the name and days change, so hash-based lookups
                // see the current aggregate.
                pattern.CalculateHashFromAggregate();

                return pattern;
            }

            // Fallback: build candidate, dedupe by AGGREGATE HASH (collision-safe)
            PatternPeriod candidate = new()
            {
                CompanyId = companyId,
                Name = workSchedule.Name,
                IsActive = true,
                ErpId = null,
                Days = [new() { PatternDay = day }]
            };

            // Compared against the cached buckets and the stored Hash column; RegisterPattern
            // later files the returned pattern under its Hash property.
            var hash = candidate.GetHashCode();

            var matched = await FindMatchingPatternAsync(companyId, hash, candidate, cancellationToken);
            if (matched is not null)
                return matched;

            // Only a new candidate gets its Hash set here; a matched pattern keeps the one already
            // stored.
            candidate.CalculateHashFromAggregate();

            _context.PatternPeriods.Add(candidate);
            return candidate;
        }

        /// <summary>
        /// Builds an untracked PatternDay from a work hour; a day off carries no time definitions,
        /// any other day gets one definition per time range.
        /// </summary>
        private static PatternDay BuildPatternDay(Guid companyId, WorkHourImport workSchedule)
        {
            var (patternDayOff, isHoliday, backgroundColor) = GetDayParams(workSchedule);

            var day = new PatternDay
            {
                CompanyId = companyId,
                Color = "#000000",
                BackgroundColor = backgroundColor,
                Name = workSchedule.Name,
                DayOff = patternDayOff,
                Holiday = isHoliday
            };

            if (patternDayOff)
                return day;

            WorkHourImport.TimeRange[] timeRanges = workSchedule.TimeRanges;
            List<PatternDayTimeDefinition> defs = new(timeRanges.Length);
            // Index keeps the ERP order of the ranges; IsSameDayIdentity compares definitions
            // sorted by it.
            for (int i = 0; i < timeRanges.Length; i++)
            {
                WorkHourImport.TimeRange timeRange = timeRanges[i];
                defs.Add(new PatternDayTimeDefinition
                {
                    StartTime = timeRange.StartTime,
                    EndTime = timeRange.EndTime,
                    WorkTimeTicks = timeRange.WorkTime.Ticks,
                    Break = timeRange.IsBreak,
                    BelongsToWorkTime = ScheduleBelongs.WorkSchedule,
                    OnlyWorkTime = workSchedule.OnlyWorkTime,
                    Index = i,
                    PatternDay = day
                });
            }

            day.TimeDefinitions = defs;
            return day;
        }

        /// <summary>
        /// Returns one PatternDay instance per distinct day shape: first from the in-memory
        /// buckets, then from the database, else the newly built day, which is saved together with
        /// the pattern that references it.
        /// </summary>
        private async Task<PatternDay> ResolvePatternDayAsync(Guid companyId, WorkHourImport workSchedule, CancellationToken cancellationToken)
        {
            var builtDay = BuildPatternDay(companyId, workSchedule);
            var dayHash = builtDay.GetHashCode();

            if (_daysByHash.TryGetValue(dayHash, out var bucket))
            {
                var hit = bucket.FirstOrDefault(d => IsSameDayIdentity(d, builtDay));
                if (hit is not null) return hit;
            }

            // The query narrows by company, name and day-off flag in the database and includes
            // time definitions so the full identity check can run in memory.
            var existingDay = (await _context.PatternDays
                    .Where(d => d.CompanyId == companyId && d.Name == builtDay.Name && d.DayOff == builtDay.DayOff)
                    .Include(d => d.TimeDefinitions)
                    .ToListAsync(cancellationToken))
                .FirstOrDefault(d => IsSameDayIdentity(d, builtDay)) ?? builtDay;

            // Registered even when freshly built, so a later hour with the same shape reuses this
            // instance instead of creating a second day.
            RegisterDay(dayHash, existingDay);
            return existingDay;
        }

        /// <summary>
        /// Two days match when company, both colors, name, day-off and holiday flags agree, and for
        /// working days when their time definitions, ordered by Index, are equal under
        /// PatternDayTimeDefinition's own equality.
        /// </summary>
        private static bool IsSameDayIdentity(PatternDay existing, PatternDay built)
        {
            if (existing.CompanyId != built.CompanyId ||
                existing.Color != built.Color ||
                existing.BackgroundColor != built.BackgroundColor ||
                existing.Name != built.Name ||
                existing.DayOff != built.DayOff)
            {
                return false;
            }

            if (existing.Holiday != built.Holiday)
            {
                return false;
            }

            // A day off has no time definitions, so the flags alone decide.
            if (built.DayOff)
            {
                return true;
            }

            return existing.TimeDefinitions.OrderBy(t => t.Index).SequenceEqual(built.TimeDefinitions.OrderBy(t => t.Index));
        }

        private void RegisterDay(int dayHash, PatternDay day)
        {
            if (!_daysByHash.TryGetValue(dayHash, out var list))
                _daysByHash[dayHash] = list = [];

            // The reference check keeps one instance from entering a bucket twice while still
            // allowing distinct days that share a hash.
            if (!list.Any(d => ReferenceEquals(d, day)))
                list.Add(day);
        }

        /// <summary>
        /// Looks for an existing pattern equal to the candidate, first in this handler's hash
        /// bucket, then among the company's stored patterns with the same Hash. Days and their time
        /// definitions are loaded so candidate.Equals can compare the whole aggregate; a hash hit
        /// that is not equal is ignored.
        /// </summary>
        private async Task<PatternPeriod?> FindMatchingPatternAsync(
            Guid companyId,
            int hash,
            PatternPeriod candidate,
            CancellationToken cancellationToken)
        {
            if (_patternsByHash.TryGetValue(hash, out var bucket))
            {
                var hit = bucket.FirstOrDefault(p => candidate.Equals(p));
                if (hit is not null)
                    return hit;
            }

            return (await _context.PatternPeriods
                    .Where(x => x.CompanyId == companyId && x.Hash == hash)
                    .Include(patternPeriod => patternPeriod.Days)
                    .ThenInclude(patternPeriodPatternDay => patternPeriodPatternDay.PatternDay)
                    .ThenInclude(patternDay => patternDay.TimeDefinitions)
                    .ToListAsync(cancellationToken))
                    .FirstOrDefault(p => candidate.Equals(p));
        }

        /// <summary>
        /// Returns a pattern registered earlier by this handler instance, else queries by company
        /// and ErpId with days loaded. A found pattern enters the map only through RegisterPattern
        /// after ResolvePatternAsync returns.
        /// </summary>
        private async Task<PatternPeriod?> GetPatternByErpIdAsync(Guid companyId, int erpId, CancellationToken cancellationToken)
        {
            if (_patternsByErpId.TryGetValue(erpId, out var cached))
                return cached;

            var found = await _context.PatternPeriods
                .Where(x => x.CompanyId == companyId)
                .Include(patternPeriod => patternPeriod.Days)
                .ThenInclude(patternPeriodPatternDay => patternPeriodPatternDay.PatternDay)
                .FirstOrDefaultAsync(x => x.ErpId == erpId, cancellationToken);

            return found;
        }

        private void RegisterPattern(WorkHourImport workSchedule, PatternPeriod pattern)
        {
            if (workSchedule.Id is not null)
            {
                // TryAdd keeps the first instance for an ErpId; later hours with that id get it
                // from the map.
                _patternsByErpId.TryAdd(workSchedule.Id.Value, pattern);
                return;
            }

            // Fallback register by the computed hash
            var hash = pattern.Hash;
            // A pattern without a Hash cannot be filed in a bucket, so it is not registered.
            if (hash is null) return;

            if (!_patternsByHash.TryGetValue(hash.GetValueOrDefault(), out var list))
                _patternsByHash[hash.GetValueOrDefault()] = list = [];

            if (!list.Any(p => ReferenceEquals(p, pattern)))
                list.Add(pattern);
        }

        /// <summary>
        /// Folds every date of every work hour into the earliest and latest value. Example: dates
        /// 5th, 3rd, 9th give (5th, 5th), then (3rd, 5th), then (3rd, 9th). With no dates the null
        /// seed survives and the request is rejected.
        /// </summary>
        private static (DateTime minDate, DateTime maxDate) GetRequestedSchedulingDates(ImportSchedulesCommand request)
        {
            var (minDate, maxDate) = request
                .UserWorkSchedules
                .SelectMany(x => x.Hours)
                .SelectMany(x => x.Dates)
                .Aggregate(
                    (minDate: (DateTime?)null, maxDate: (DateTime?)null),
                    (acc, val) =>
                    {
                        var min = acc.minDate.HasValue && !(val < acc.minDate.Value) ? acc.minDate.Value : val;
                        var max = acc.maxDate.HasValue && !(val > acc.maxDate.Value) ? acc.maxDate.Value : val;

                        return (min, max);
                    });

            if (minDate is null || maxDate is null)
                throw new ArgumentException("There are no schedules for this request");

            return (minDate.Value, maxDate.Value);
        }
    }
}
