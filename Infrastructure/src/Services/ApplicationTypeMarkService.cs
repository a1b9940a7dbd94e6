using Application.Applications.Services;
using Application.Controllers.Resources;
using Application.Core.Solid.Cache;
using Domain;
using Domain.Common;

namespace Infrastructure.Services;

/// <summary>
/// Applies the predefined type chosen for a request definition; a type marks one definition of a
/// company at most, so a type that another definition of the company holds is refused.
/// </summary>
internal sealed class ApplicationTypeMarkService(ICacheService<Domain.Application, ApplicationBase> applicationCache) : IApplicationTypeMarkService
{
    public Result EnsureCanSetPredefinedType(Guid companyId, Domain.Application application, ApplicationResource resource)
    {
        if (resource.ApplicationTypeMark is not { } mark)
        {
            application.ClearPredefinedApplicationType();
            return Result.Success();
        }

        if (applicationCache.GetCache().Any(a => a.Category.CompanyId == companyId && a.Id != application.Id && a.PredefinedApplicationType == mark))
            return Result.Failure($"Typ {mark} jest już przypisany do innego wniosku.");

        application.SetPredefinedApplicationType(mark);
        return Result.Success();
    }
}
