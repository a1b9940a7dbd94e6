/*
 * Answers the flat bonus workflow employee query by passing the request's manager, application,
 * start date and company, together with every injected cache, repository and sender, to
 * BonusWorkflowEmployeeBuilder.BuildAsync, and wrapping the list it returns in a successful
 * Result. The handler adds no filtering or shaping of its own. The grouped-by-department handler
 * calls the same builder, so both queries start from the same employee list.
 */
using Application.Core;
using Application.Core.Container;
using Application.Core.Solid.Cache;
using Domain;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using MediatR;

namespace Application.CaApplication.ApplicationUsers.Queries.GetBonusWorkflowEmployees;

public sealed class GetBonusWorkflowEmployeesQueryHandler
    : IQueryHandler<GetBonusWorkflowEmployeesQuery, List<BonusWorkflowEmployeeResource>>
{
    private readonly ICache cache;
    private readonly ICacheManager cacheManager;
    private readonly ICacheService<Domain.Application, ApplicationBase> applicationCache;
    private readonly IUserRepository userRepository;
    private readonly ISender mediator;

    public GetBonusWorkflowEmployeesQueryHandler(
        ICache cache,
        ICacheManager cacheManager,
        ICacheService<Domain.Application, ApplicationBase> applicationCache,
        IUserRepository userRepository,
        ISender mediator)
    {
        this.cache = cache;
        this.cacheManager = cacheManager;
        this.applicationCache = applicationCache;
        this.userRepository = userRepository;
        this.mediator = mediator;
    }

    /// <summary>
    /// StartDate!.Value relies on the validator's NotNull rule, because Nullable.Value throws if
    /// StartDate has no value, and any exception from the builder propagates instead of becoming a
    /// failed Result.
    /// </summary>
    public async Task<Result<List<BonusWorkflowEmployeeResource>>> Handle(
        GetBonusWorkflowEmployeesQuery request,
        CancellationToken cancellationToken) =>
        Result.Success(await BonusWorkflowEmployeeBuilder.BuildAsync(
            request.ManagerId,
            request.ApplicationId,
            request.StartDate!.Value,
            request.CompanyId,
            cache,
            cacheManager,
            applicationCache,
            userRepository,
            mediator,
            cancellationToken));
}
