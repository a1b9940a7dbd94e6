/*
 * Contract for checking whether a company's application may be given a predefined type, returning
 * a Result.
 */
using Domain.Common;
using Application.Controllers.Resources;

namespace Application.Applications.Services;

public interface IApplicationTypeMarkService
{
    Result EnsureCanSetPredefinedType(Guid companyId, Domain.Application application,
        ApplicationResource resource);
}
