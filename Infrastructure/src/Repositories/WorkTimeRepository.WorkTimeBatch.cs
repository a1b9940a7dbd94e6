/*
 * Closes a user's open work-time entry on a given day for the batch's company by setting its end
 * to the close time. Each method first looks for a matching row among the batch's pending added
 * rows, then its updated rows. A row found there is only changed in memory. If neither list has
 * one, the same predicate is run against the database, and the matching row is updated and saved
 * at once. The auto-close path also queues a schedule update model flagged as an auto-close.
 */
using System.Linq.Expressions;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Calendar.Common;
using Domain;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    private sealed partial class WorkTimeBatch
    {
        /// <summary>
        /// Does nothing unless the batch's autoCloseOnEntrance flag is set; when set, it closes
        /// whichever open entry of any type started before closeDate.
        /// </summary>
        public async Task AutoCloseNoneDayBeforeEntranceAsync(string userId, DateTime closeDate)
        {
            if (autoCloseOnEntrance)
            {
                // Kept as an expression tree so the same condition can be compiled for the
                // in-memory lists and translated by EF Core for the database query. StartDate must
                // be strictly earlier: with closeDate at 09:00, an entry started at 08:00 matches,
                // one started at 09:00 does not.
                Expression<Func<WorkTime, bool>> predicate = wt =>
                    wt.UserId == userId &&
                    wt.Day.Date == closeDate.Date &&
                    wt.EndDate == null &&
                    wt.StartDate < closeDate &&
                    wt.CompanyId == companyId;

                // Added rows take precedence over updated rows; the predicate is compiled
                // separately for each list searched.
                var timeToClose = addedRows.FirstOrDefault(predicate.Compile()) ??
                                  updatedRows.FirstOrDefault(predicate.Compile());
                if (timeToClose != null)
                {
                    // The pending row is only modified here, so the change is persisted with the
                    // rest of the batch rather than saved now.
                    timeToClose.EndDate = closeDate;
                    workTimeScheduleUpdateModels.Add(new WorkTimeScheduleUpdateModel
                    {
                        WorkTime = timeToClose,
                        UserId = timeToClose.UserId,
                        AutoClose = true
                    });
                }
                else
                {
                    // Reached only when no pending row matched, so the entry must already exist in
                    // the database.
                    var workTimeToClose = await repositoryManager._context.WorkTimes.FirstOrDefaultAsync(predicate);
                    if (workTimeToClose != null)
                    {
                        workTimeToClose.EndDate = closeDate;
                        workTimeToClose.LastModified = DateTime.Now;
                        // Changes are detected explicitly before saving so the EndDate and
                        // LastModified edits are picked up, then written immediately.
                        repositoryManager._context.ChangeTracker.DetectChanges();
                        await repositoryManager._context.SaveChangesAsync();
                        workTimeScheduleUpdateModels.Add(new WorkTimeScheduleUpdateModel
                        {
                            WorkTime = workTimeToClose,
                            UserId = workTimeToClose.UserId,
                            AutoClose = true
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Closes only an open Default-type entry, with no StartDate condition; no schedule update
        /// model is recorded.
        /// </summary>
        public async Task EndWorkByUserIdAndCloseDateAsync(string userId, DateTime closeDate)
        {
            Expression<Func<WorkTime, bool>> predicate = wt =>
                wt.TimeType == WorkTimeType.Default &&
                wt.UserId == userId &&
                wt.Day.Date == closeDate.Date &&
                wt.EndDate == null &&
                wt.CompanyId == companyId;

            var timeToClose =
                addedRows.FirstOrDefault(predicate.Compile()) ?? updatedRows.FirstOrDefault(predicate.Compile());
            if (timeToClose != null)
            {
                timeToClose.EndDate = closeDate;
            }
            else
            {
                var workTimeToClose = await repositoryManager._context.WorkTimes.FirstOrDefaultAsync(predicate);
                if (workTimeToClose != null)
                {
                    workTimeToClose.EndDate = closeDate;
                    workTimeToClose.LastModified = DateTime.Now;
                    repositoryManager._context.ChangeTracker.DetectChanges();
                    await repositoryManager._context.SaveChangesAsync();
                }
            }
        }

        /// <summary>
        /// Same flow as closing work, but it targets an open BreakHour entry.
        /// </summary>
        public async Task EndBreakByUserIdAndCloseDateAsync(string userId, DateTime closeDate)
        {
            Expression<Func<WorkTime, bool>> predicate = wt =>
                wt.TimeType == WorkTimeType.BreakHour &&
                wt.UserId == userId &&
                wt.Day.Date == closeDate.Date &&
                wt.EndDate == null &&
                wt.CompanyId == companyId;

            var timeToClose =
                addedRows.FirstOrDefault(predicate.Compile()) ?? updatedRows.FirstOrDefault(predicate.Compile());
            if (timeToClose != null)
            {
                timeToClose.EndDate = closeDate;
            }
            else
            {
                var workTimeToClose = await repositoryManager._context.WorkTimes.FirstOrDefaultAsync(predicate);
                if (workTimeToClose != null)
                {
                    workTimeToClose.EndDate = closeDate;
                    workTimeToClose.LastModified = DateTime.Now;
                    repositoryManager._context.ChangeTracker.DetectChanges();
                    await repositoryManager._context.SaveChangesAsync();
                }
            }
        }
    }
}
