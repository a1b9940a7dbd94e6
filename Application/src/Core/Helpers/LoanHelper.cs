/*
 * Lazily yields the id of each application for which Loan.SetPermissions, given the user, the
 * application's benefit roles and its category's company id, returns a non-empty missing set.
 */
using Domain;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Helpers
{
    public static class LoanHelper
    {
        public static IEnumerable<int> AllowedBenefitApplicationIds(ApplicationUser user, IEnumerable<ApplicationBase> applications) 
        {
            foreach (var app in applications)
            {
                var (_, missing) = Loan.SetPermissions(user, app.BenefitRoles, app.Category.CompanyId, null);

                if (missing.Any())
                {
                    yield return app.Id;
                }
            }
        }
    }
}
