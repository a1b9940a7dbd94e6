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
        public async Task UpdateUserAppWorkTimeId(Guid companyId, List<int> workTimeIds, DateTime modifiedDate)
        {
            // An empty id list matches nothing, so nothing changes.
            var app = await _context.UserApplications
                .Where(c => c.WorkTimeId.HasValue
                            && workTimeIds.Contains(c.WorkTimeId.Value)
                            && c.LastModified >= modifiedDate)
                .FirstOrDefaultAsync();

            // Only the first matching request is cleared, and with no ordering any match may be
            // chosen; the change persists only when the caller saves the context.
            if (app is not null)
                app.WorkTimeId = null;
        }
    }
}
