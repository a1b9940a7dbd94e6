/*
 * Builds and refreshes one calendar row per user and day for a company from the schedules an
 * IScheduleRepository reports, and answers date-range queries over those rows. The per-user path
 * edits tracked rows through the repository and saves once with Complete. The company-wide path
 * loads days, active users and blocked dates up front, then ApplySchedules writes them. On SQL
 * Server it deletes the range and bulk-copies the rebuilt rows inside one transaction; on other
 * providers it uses change tracking. Pattern changes reach the per-user path through a Hangfire
 * job that clamps each pattern to the company's sync period.
 */
using System.Data;
using System.Diagnostics;
using Application.Abstractions;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.CalendarDayEntities;
using Application.DomainExtensions;
using Domain;
using Domain.Helpers;
using Hangfire;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Persistence.Database;

namespace Infrastructure.Services;

internal sealed class CalendarDayService(ICalendarDayRepository repository, ICache cache, IAppDbContext context, ILogger<CalendarDayService> logger, IServiceProvider serviceProvider)
    : ICalendarDayService
{
    /// <summary>
    /// Compared with Database.ProviderName to choose between the change-tracking save and the
    /// delete-plus-bulk-copy path.
    /// </summary>
    private const string MicrosoftEntityframeworkcoreSqlserver = "Microsoft.EntityFrameworkCore.SqlServer";
    /// <summary>
    /// Target table for SqlBulkCopy; the DataTable column names built below must match this table's
    /// column names.
    /// </summary>
    private const string BulkCopyDestinationTableName = "CalendarDays";

    /// <summary>
    /// Maps the resource, stamps it with the company and saves straight away.
    /// </summary>
    public async Task CreateSchedule(CreateCalendarDayResource resource, Guid companyId)
    {
        var calendarDay = CalendarDayMapper.ToCalendarDay(resource);
        calendarDay.CompanyId = companyId;
        repository.Add(calendarDay);
        await repository.Complete();
    }

    /// <summary>
    /// Users are handled one after another, and each per-user call ends with its own Complete, so
    /// users processed before a failure stay saved.
    /// </summary>
    public async Task UpdateSchedules(IScheduleRepository scheduleRepository, ICache userCache, List<string> userIds, DateTime startDate, DateTime endDate,
        Guid companyId, bool innerChange = false)
    {
        var users = userCache.GetShortUsers(companyId, userIds, false, false);
        foreach (var userApplicationUser in users)
        {
            await UpdateSchedules(scheduleRepository, startDate, endDate, userApplicationUser.Id, userApplicationUser.DisplayName, companyId, innerChange);
        }
    }

    public async Task UpdateSchedulesForAllUsers(IScheduleRepository scheduleRepository, IAppDbContext context, DateTime startDate, DateTime endDate,
        Guid companyId, bool innerChange = false)
    {
        if (endDate < startDate)
        {
            throw new ArgumentException("EndDate can't be lower then StartDate");
        }

        // Loads every stored row of the company in the date-truncated range, for all users,
        // untracked; ApplySchedules later writes these back, including rows that are not changed
        // here.
        var calendarDays = await context.CalendarDays.AsNoTracking().Where(c => c.CompanyId == companyId && c.Day >= startDate.Date && c.Day <= endDate.Date).ToListAsync();
        var userSchedules = await scheduleRepository.GetUserSchedulesBetweenDates(companyId, startDate, endDate,true);
        // Only enabled memberships of this company are refreshed; rows of disabled users are still
        // in calendarDays and are written back unchanged.
        var users = await context.ApplicationUserCompany.AsNoTracking().Where(c => c.CompanyId == companyId).Where(c => !c.Disabled)
            .Select(c => new { c.ApplicationUserId, c.ApplicationUser.DisplayName }).ToArrayAsync();
        // A null user list asks for blocked dates of every user, returned keyed by user id.
        var blockedByUser = await repository.GetBlockedDates(companyId, startDate, endDate, (List<string>?)null);
        var schedulesToAdd = new List<CalendarDay>();
        foreach (var user in users)
        {
            // GetOrAdd gives users with no blocked dates an empty set, so the Contains check below
            // needs no null test.
            var blockedDays = blockedByUser.GetOrAdd(user.ApplicationUserId, new HashSet<DateTime>());

            foreach (var day in startDate.EachDay(endDate))
            {
                if (blockedDays.Contains(day.Date))
                {
                    continue;
                }

                // Linear search per user and day, so the cost grows with users × days × stored
                // rows; e.g. 50 users over 30 days against 1,500 rows is up to 2.25 million
                // comparisons.
                var schedule = calendarDays.FirstOrDefault(c => c.Day == day.Date && c.UserId == user.ApplicationUserId);
                if (schedule == null)
                {
                    // New rows go only to schedulesToAdd; existing rows stay in calendarDays, and
                    // both lists are persisted by ApplySchedules.
                    schedule = new CalendarDay(user.ApplicationUserId, day, companyId);
                    schedulesToAdd.Add(schedule);
                }

                var userCacheSchedule = userSchedules.FirstOrDefault(c => c.Day == day.Date && c.UserId == user.ApplicationUserId);

                // Existing rows were loaded untracked, so this edit lives only in memory until
                // ApplySchedules writes it.
                schedule.UpdateSchedule(userCacheSchedule, innerChange);
            }
        }

        // Bounds are truncated to dates so the SQL Server delete covers exactly the range loaded
        // above; the cast requires the concrete AppDbContext.
        await ApplySchedules(startDate.Date, endDate.Date, calendarDays, schedulesToAdd, (AppDbContext)context, companyId);
    }

    /// <summary>
    /// schedules are rows already stored in the range and schedulesToAdd are new ones; together
    /// they must describe the whole range, because the SQL Server path deletes the range before
    /// inserting them.
    /// </summary>
    private async Task ApplySchedules(DateTime startDate, DateTime endDate, List<CalendarDay> schedules, List<CalendarDay> schedulesToAdd, AppDbContext context, Guid companyId)
    {
        logger.LogInformation("Starting reapplying schedules from {startDate} to {endDate} for company {companyId} ", startDate, endDate, companyId);
        var appDbContext = context;

        if (context.Database.ProviderName != MicrosoftEntityframeworkcoreSqlserver)
        {
            // UpdateRange attaches the untracked existing rows as modified, so every one is
            // written even if unchanged.
            context.CalendarDays.AddRange(schedulesToAdd);
            context.CalendarDays.UpdateRange(schedules);

            await context.SaveChangesAsync();
        }
        else
        {
            // The delete and the bulk insert share this transaction, so a failure in between
            // cannot leave the range empty.
            await using var transaction = await appDbContext.Database.BeginTransactionAsync();
            var timestamp = Stopwatch.GetTimestamp();
            try
            {
                // Removes all company rows in the range, blocked days included; those come back
                // because their loaded rows are in schedules.
                await context.CalendarDays.Where(x => x.CompanyId == companyId && x.Day >= startDate && x.Day <= endDate)
                    .ExecuteDeleteAsync();

                // SqlBulkCopy reads from this table; column order must match the value order
                // passed to Rows.Add below.
                var dataTable = new DataTable();

                dataTable.Columns.Add("UserId", typeof(string));
                dataTable.Columns.Add("CompanyId", typeof(Guid));
                dataTable.Columns.Add("Day", typeof(DateTime));
                dataTable.Columns.Add("ScheduleDescription", typeof(string));
                dataTable.Columns.Add("ScheduleEventName", typeof(string));
                dataTable.Columns.Add("ScheduleDayName", typeof(string));
                dataTable.Columns.Add("ScheduleBackgroundColor", typeof(string));
                dataTable.Columns.Add("ScheduleFontColorColor", typeof(string));
                dataTable.Columns.Add("ScheduleStart", typeof(DateTime));
                dataTable.Columns.Add("ScheduleEnd", typeof(DateTime));
                dataTable.Columns.Add("ScheduleHash", typeof(int));
                dataTable.Columns.Add("SchedulePriority", typeof(int));
                dataTable.Columns.Add("ScheduleWorkHoursTicks", typeof(long));
                dataTable.Columns.Add("ScheduleTotalHoursTicks", typeof(long));
                dataTable.Columns.Add("ScheduleBreakWorkHoursTicks", typeof(long));
                dataTable.Columns.Add("ScheduleBreakTotalHoursTicks", typeof(long));
                dataTable.Columns.Add("ScheduleIsDayOff", typeof(bool));
                dataTable.Columns.Add("ScheduleIsHoliday", typeof(bool));
                dataTable.Columns.Add("ScheduleIsSunday", typeof(bool));
                dataTable.Columns.Add("ScheduleShowOnAdditional", typeof(bool));
                dataTable.Columns.Add("ScheduleOnlyWorkTime", typeof(bool));
                dataTable.Columns.Add("ScheduleBreakListTicks", typeof(string));
                dataTable.Columns.Add("ScheduleShortcut", typeof(string));
                dataTable.Columns.Add("LastUpdatedDate", typeof(DateTime));
                dataTable.Columns.Add("SynchronizationStatus", typeof(int));

                // DBNull.Value stands in for null references and empty nullables, since DataRow
                // values cannot be C# null.
                foreach (var calendarDay in schedules.Concat(schedulesToAdd))
                {
                    var row = dataTable.Rows;

                    row.Add(
                        calendarDay.UserId,
                        calendarDay.CompanyId,
                        calendarDay.Day,
                        DBNull.Value,
                        calendarDay.ScheduleEventName ?? (object)DBNull.Value, // Handling potential nulls
                        calendarDay.ScheduleDayName ?? (object)DBNull.Value,
                        calendarDay.ScheduleBackgroundColor ?? (object)DBNull.Value,
                        calendarDay.ScheduleFontColorColor ?? (object)DBNull.Value,
                        calendarDay.ScheduleStart ?? (object)DBNull.Value, // Handling nullable types
                        calendarDay.ScheduleEnd ?? (object)DBNull.Value,
                        calendarDay.ScheduleHash ?? (object)DBNull.Value,
                        calendarDay.SchedulePriority ?? (object)DBNull.Value,
                        calendarDay.ScheduleWorkHoursTicks,
                        calendarDay.ScheduleTotalHoursTicks,
                        calendarDay.ScheduleBreakWorkHoursTicks,
                        calendarDay.ScheduleBreakTotalHoursTicks,
                        calendarDay.ScheduleIsDayOff,
                        calendarDay.ScheduleIsHoliday,
                        calendarDay.ScheduleIsSunday,
                        calendarDay.ScheduleShowOnAdditional,
                        calendarDay.ScheduleOnlyWorkTime,
                        calendarDay.ScheduleBreakListTicks ?? (object)DBNull.Value,
                        calendarDay.ScheduleShortcut ?? (object)DBNull.Value,
                        calendarDay.LastUpdatedDate,
                        (int?)calendarDay.SynchronizationStatus ?? (object)DBNull.Value
                    );
                }

                // Get the underlying SqlConnection and ensure it is open
                var connection = (SqlConnection)context.Database.GetDbConnection();
                // The bulk copy needs an open connection, and it must be the same one the EF
                // transaction uses.
                if (connection.State != ConnectionState.Open)
                {
                    await connection.OpenAsync();
                }

                // Enlist in transaction
                using var bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.TableLock | SqlBulkCopyOptions.KeepNulls,
                    (SqlTransaction?)context.Database.CurrentTransaction?.GetDbTransaction());

                // TableLock locks the whole table for the copy, and KeepNulls stores nulls as
                // given instead of column defaults.
                bulkCopy.DestinationTableName = BulkCopyDestinationTableName;
                // Rows are sent in batches of 5,000; e.g. 12,000 rows go as 5,000, 5,000 and
                // 2,000.
                bulkCopy.BatchSize = 5_000;

                // Explicit column mapping
                foreach (DataColumn column in dataTable.Columns)
                {
                    // Mapping by name makes the copy independent of the table's physical column
                    // order.
                    bulkCopy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
                }

                await bulkCopy.WriteToServerAsync(dataTable);

                await transaction.CommitAsync();
            }
            catch (Exception e)
            {
                // On any failure the transaction is rolled back, restoring the deleted rows, and
                // the exception is rethrown to the caller.
                logger.LogError(e, "Error while reapplying schedules from {startDate} to {endDate} for company {companyId}", startDate, endDate, companyId);

                await transaction.RollbackAsync();
                throw;
            }

            // This is logged only after a successful commit.
            logger.LogInformation("Schedules applied and commited (elapsed time: {time})", Stopwatch.GetElapsedTime(timestamp));
        }
    }

    /// <summary>
    /// Per-user version: found and new rows are tracked by the repository, and a single Complete at
    /// the end saves every day together.
    /// </summary>
    public async Task UpdateSchedules(IScheduleRepository scheduleRepository, DateTime startDate, DateTime endDate, string userId, string userDisplayName, Guid companyId,
        bool innerChange = false)
    {
        if (endDate < startDate)
        {
            throw new ArgumentException("EndDate can't be lower then StartDate");
        }

        // As in the company-wide path, the bounds are truncated so stored rows of whole days are loaded.
        var calendarDays = await repository.GetList(c => c.UserId == userId && c.CompanyId == companyId && c.Day >= startDate.Date && c.Day <= endDate.Date);
        // Only this user's schedules are fetched, unlike the company-wide call.
        var userSchedules = await scheduleRepository.GetUserSchedulesBetweenDates(companyId, userId, startDate, endDate);

        // Blocked dates come back as a set of dates; those days are neither created nor updated.
        var blockedDays = await repository.GetBlockedDates(companyId, startDate, endDate, userId);

        foreach (var day in startDate.EachDay(endDate))
        {
            if (blockedDays.Contains(day.Date))
            {
                continue;
            }

            // Matching uses the date part of the day from EachDay.
            var schedule = calendarDays.FirstOrDefault(c => c.Day == day);
            if (schedule == null)
            {
                schedule = new CalendarDay(userId, day, companyId);
                // Adding through the repository makes the new row tracked, so the final Complete
                // inserts it.
                repository.Add(schedule);
            }

            // A day with no reported schedule passes null to UpdateSchedule.
            var userCacheSchedule = userSchedules.FirstOrDefault(c => c.Day == day);

            schedule.UpdateSchedule(userCacheSchedule, innerChange);
        }

        // Nothing is saved if an exception occurs earlier in the loop.
        await repository.Complete();
    }

    /// <summary>
    /// Hangfire serializes the patterns and company id as job arguments and later calls
    /// ProcessScheduleJob on a resolved instance.
    /// </summary>
    public void EnqueueUpdateScheduleJob(List<PatternPeriodApplicationUser> patterns, Guid companyId)
        => BackgroundJob.Enqueue(() => ProcessScheduleJob(patterns, companyId));

    public async Task ProcessScheduleJob(List<PatternPeriodApplicationUser> patterns, Guid companyId)
    {
        // An unknown company fails the job with an exception instead of silently doing nothing.
        var company = await context.Companies.FindAsync(companyId);
        if (company is null)
        {
            throw new InvalidOperationException($"Company with ID {companyId} not found.");
        }

        // The scope supplies a fresh IScheduleRepository for the job and is disposed when the
        // method ends.
        using var scope = serviceProvider.CreateScope();

        var scheduleRepository = scope.ServiceProvider.GetRequiredService<IScheduleRepository>();
        var (startDate, endDate) = company.GetScheduleSyncDatePeriod();

        // Both sync bounds become midnight DateTimes so they compare directly with the pattern
        // dates' Date parts.
        var startDateTime = startDate.ToDateTime(TimeOnly.MinValue);
        var endDateTime = endDate.ToDateTime(TimeOnly.MinValue);

        foreach (var p in patterns)
        {
            // Users missing from the cache are skipped without error.
            var user = cache.Find(p.UserId);
            if (user == null)
                continue;

            // The range is clamped to the overlap of pattern and sync period, e.g. sync 1–31 March
            // and pattern 10 March to open end gives 10–31 March. Patterns lying wholly
            // outside the period are skipped.
            if (p.StartDate.Date > endDateTime || (p.EndDate is not null && p.EndDate.Value.Date < startDateTime))
                continue;

            // innerChange is true here, marking the update as coming from pattern processing
            // rather than a direct request.
            await UpdateSchedules(scheduleRepository, startDateTime > p.StartDate.Date ? startDateTime : p.StartDate.Date,
                p.EndDate is null || p.EndDate.Value.Date >= endDateTime ? endDateTime
                    : p.EndDate.Value.Date, p.UserId, user.DisplayName, companyId, true);
        }
    }

    /// <summary>
    /// Matches on the date part only, so a time on the input day is ignored.
    /// </summary>
    public async Task<CalendarDay?> Get(DateTime day, string userId, Guid companyId) =>
        await repository.Get(c => c.Day == day.Date && c.UserId == userId && c.CompanyId == companyId);

    public async Task<List<CalendarDay>> GetList(DateTime startDate, DateTime endDate, string userId, Guid companyId) =>
        await repository.GetList(c => c.UserId == userId && c.CompanyId == companyId && c.Day >= startDate.Date && c.Day <= endDate.Date);

    public async Task<List<CalendarDay>> GetList(DateTime startDate, DateTime endDate, Guid companyId) => await repository.GetList(c => c.CompanyId == companyId &&
        c.Day >= startDate.Date && c.Day <= endDate.Date);

    /// <summary>
    /// Passes an empty name filter, which turns name filtering off.
    /// </summary>
    public async Task<List<CalendarDay>> GetList(DateTime startDate, DateTime endDate, List<string> userIds, Guid companyId, bool asNoTracking = false) =>
        await GetList(startDate, endDate, userIds, companyId, new List<string>(), asNoTracking);

    public async Task<List<CalendarDay>> GetList(DateTime startDate, DateTime endDate, List<string> userIds, Guid companyId, ICollection<string> scheduleNameFilter,
        bool asNoTracking = false)
    {
        // The user id list is applied inside the query, so only rows of the listed users are
        // fetched.
        var query = repository.GetQuery().Where(x => x.CompanyId == companyId).Where(x => userIds.Contains(x.UserId)).Where(x => x.Day >= startDate.Date && x.Day <= endDate.Date);
        
        if (asNoTracking)
        {
            query = query.AsNoTracking();
        }

        // A row passes the filter when either its event name or its day name is in the list; rows
        // with both names null never pass.
        if (scheduleNameFilter.Count > 0)
        {
            query = query.Where(x => (x.ScheduleEventName != null && scheduleNameFilter.Contains(x.ScheduleEventName)) ||
                (x.ScheduleDayName != null && scheduleNameFilter.Contains(x.ScheduleDayName)));
        }

        return await query.ToListAsync();
    }
}
