/*
 * A category is denied when its CompanyId differs from the given id, and HasApplications reports
 * whether its Applications collection is non-empty.
 */
using Domain;

namespace Application.Extensions;

public static class ApplicationCategoryExtensions
{
    public static bool AccessDenied(this ApplicationCategory category, Guid companyId)
    {
        return category.CompanyId != companyId;
    }

    public static bool HasApplications(this ApplicationCategory category) => category.Applications.Count > 0;
}
