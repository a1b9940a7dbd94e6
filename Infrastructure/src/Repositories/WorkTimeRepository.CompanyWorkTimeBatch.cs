/*
 * Sets the end time on a user's still-open work-time entry for one day within the batch's company.
 * Each method first searches the batch's pending added rows, then its updated rows, and edits a
 * match in memory without saving. Only if neither list has a match does it query the database and
 * save at once.
 */
using Application.Core.Repositories.Calendar;
using Domain;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using static Domain.Abstractions.WorkTimeDay;

namespace Infrastructure.Repositories
{
    internal sealed partial class WorkTimeRepository : IWorkTimeRepository
    {
        private sealed partial class CompanyWorkTimeBatch
        {
            /// <summary>
            /// Closes the open card-entry row for userId on closeDate's day. If no open row exists
            /// in memory or in the database, nothing changes.
            /// </summary>
            public async Task CardCloseAsync(string userId, DateTime closeDate)
            {
                // The same expression is compiled for the in-memory lists and translated by Entity
                // Framework for the database. Only the date part of closeDate must equal Day,
                // while the full value becomes EndDate.
                Expression<Func<WorkTime, bool>> expression = wt => (int)wt.TimeType == (int)WorkTimeCategory.CardEntry
                                                                && wt.UserId == userId
                                                                && wt.Day == closeDate.Date
                                                                && wt.EndDate == null
                                                                && wt.CompanyId == companyId;

                Func<WorkTime, bool> compiledPredicate = expression.Compile();

                // Added rows are searched before updated rows, so if both lists hold a match, the
                // added one is closed.
                var existingWorkTime = addedRows.FirstOrDefault(compiledPredicate)
                                    ?? updatedRows.FirstOrDefault(compiledPredicate);

                if (existingWorkTime != null)
                {
                    existingWorkTime.EndDate = closeDate;
                }
                else
                {
                    // This path runs only when the batch has no pending match. The database row is
                    // edited and saved straight away rather than added to the batch.
                    WorkTime? workTime = await repository._context.WorkTimes
                    .FirstOrDefaultAsync(expression);

                    if (workTime != null)
                    {
                        workTime.EndDate = closeDate;
                        // LastModified is set only on this database path, not on the pending rows
                        // above.
                        workTime.LastModified = DateTime.Now;
                        repository._context.ChangeTracker.DetectChanges();
                        await repository._context.SaveChangesAsync();
                    }
                }
            }

            /// <summary>
            /// Works the same way as CardCloseAsync, but matches rows whose time type is 13 instead
            /// of the card-entry category.
            /// </summary>
            public async Task WorkTimeCloseAsync(string userId, DateTime closeDate)
            {
                Expression<Func<WorkTime, bool>> expression = wt => (int)wt.TimeType == 13
                                                                && wt.UserId == userId
                                                                && wt.Day == closeDate.Date
                                                                && wt.EndDate == null
                                                                && wt.CompanyId == companyId;

                Func<WorkTime, bool> compiledPredicate = expression.Compile();

                var existingWorkTime = addedRows.FirstOrDefault(compiledPredicate)
                                    ?? updatedRows.FirstOrDefault(compiledPredicate);

                if (existingWorkTime != null)
                {
                    existingWorkTime.EndDate = closeDate;
                }
                else
                {
                    WorkTime? workTime = await repository._context.WorkTimes.FirstOrDefaultAsync(expression);

                    if (workTime != null)
                    {
                        workTime.EndDate = closeDate;
                        workTime.LastModified = DateTime.Now;
                        repository._context.ChangeTracker.DetectChanges();
                        await repository._context.SaveChangesAsync();
                    }
                }
            }
        }
    }
}
