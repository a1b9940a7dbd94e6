/*
 * Clears the work-time link on user applications that point at any of the given work times and
 * were modified on or after a cutoff date.
 */
using Application.Core.Repositories.Calendar;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Infrastructure.Repositories
{
    internal sealed partial class WorkTimeRepository : IWorkTimeRepository
    {
        /// <summary>
        /// For example, with ids [3, 7] and a cutoff, an application on work time 7 changed at or
        /// after the cutoff loses its link, while an earlier one keeps it.
        /// </summary>
        public async Task UpdateUserAppWorkTimeId(Guid companyId, List<int> workTimeIds, DateTime modifiedDate)
        {
            // The HasValue test keeps unlinked applications out before .Value is read; an empty id
            // list matches nothing.
            var apps = await _context.UserApplications
                .Where(c => c.WorkTimeId.HasValue
                            && workTimeIds.Contains(c.WorkTimeId.Value)
                            && c.LastModified >= modifiedDate)
                .ToListAsync();

            // Every matching request is cleared; the change persists only when the caller saves
            // the context.
            foreach (var app in apps)
                app.WorkTimeId = null;
        }
    }
}
