/*
 * Reads one user's stored value for a company's HR component at a given moment and returns it as a
 * number, or null when none applies.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;

namespace Presentation.Controllers
{
    public partial class UserApplicationController : CoreController
    {
        private async Task<double?> GetOvertimeHours(string userId, int elementId, int? parentId, Guid companyId, DateTime dateTime)
        {
            var q = _context.HrComponentUserValue.Where(c =>
                c.HrComponentUser.ApplicationUserId == userId && c.HrComponentUser.HrComponentModelId == elementId &&
                c.ParentId == parentId && c.HrComponentUser.HrComponentModel.CompanyId == companyId);

            // A row applies when its start is null or not after dateTime and its end is null or
            // not before it. With no ordering, overlapping rows give whichever the database
            // returns first.
            var value = (await q.Select(c => new { c.StartDate, c.EndDate, c.Value })
                .Where(value => (value.EndDate == null && (value.StartDate == null || value.StartDate <= dateTime)) ||
                                ((value.StartDate <= dateTime || value.StartDate == null) && value.EndDate >= dateTime)
                ).FirstOrDefaultAsync())?.Value;

            double? val = null;
            // Blank text, or text TryGetDouble rejects, yields null rather than zero.
            if (!string.IsNullOrWhiteSpace(value) && value.TryGetDouble(out double p))
                val = p;

            return val;
        }
    }
}
