/*
 * Records a decision on a loan. It resolves the caller's company and user, loads the loan within
 * that company, and works out the caller's ownership and permissions from the cached user and the
 * application's benefit roles. It then applies the decision through MakeDecision and commits.
 * Every failure, including a thrown exception, comes back as a Result instead of propagating.
 */
using System.Net;
using Application.Abstractions;
using Application.Core.Container;
using Application.Core.Solid.Cache;
using Domain;
using Domain.Common;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Loan.Commands;

public sealed class LoanMakeDecisionCommandHandler
    : IRequestHandler<LoanMakeDecisionCommand, Result>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;
    private readonly ICache _cache;
    private readonly IUnitOfWork _unitOfWork;
    private readonly ILogger<LoanMakeDecisionCommandHandler> _logger;

    public LoanMakeDecisionCommandHandler(IAppDbContext context,
        ICurrentUserService currentUserService,
        ICacheService<Domain.Application, ApplicationBase> applicationCache,
        ICache cache,
        IUnitOfWork unitOfWork,
        ILogger<LoanMakeDecisionCommandHandler> logger)
    {
        _context = context;
        _currentUserService = currentUserService;
        _applicationCache = applicationCache;
        _cache = cache;
        _unitOfWork = unitOfWork;
        _logger = logger;
    }

    public async Task<Result> Handle(LoanMakeDecisionCommand request, CancellationToken cancellationToken)
    {
        try
        {
            var companyId = _currentUserService.GetCompanyIdOrThrow();
            var userId = _currentUserService.UserId!;

            // The filter uses both the company and the application id, so a loan from another
            // company yields null and gets the same "Loan not found" answer. The Include loads
            // UserApplication so its ApplicationId and OwnerId can be read below.
            var loan = await _context.Loans
                .Include(x => x.UserApplication)
                .FirstOrDefaultAsync(x => x.UserApplication.CompanyId == companyId &&
                                          x.UserApplicationId == request.UserApplicationId,
                    cancellationToken);

            if (loan is null)
            {
                return Result.Failure("Loan not found", HttpStatusCode.BadRequest);
            }

            var currentUser = _cache.FindUser(userId);

            var application = _applicationCache.Find(loan.UserApplication.ApplicationId);

            // Only the DecisionRole member of the returned permissions is consulted by this
            // handler.
            var (isOwner, permissions) = Domain.Loan.SetPermissions(currentUser, application.BenefitRoles, companyId,
                loan.UserApplication.OwnerId);

            // Admin is required when the caller owns the application or lacks DecisionRole. For
            // example, an owner who also holds DecisionRole but is not an admin is rejected, while
            // a non-owner with DecisionRole passes without the admin check.
            if (isOwner || !permissions.DecisionRole)
            {
                if (currentUser.IsAdmin() is false)
                {
                    return Result.Failure("Not enough permissions", HttpStatusCode.BadRequest);
                }
            }

            loan.MakeDecision(request.Decision);

            // The commit is reached only if MakeDecision returns normally, so an exception from it
            // skips the commit and falls to the catch below.
            await _unitOfWork.CompleteAsync(loan.UserApplicationId, CacheType.Loans);
            return Result.Success();
        }
        catch (Exception e)
        {
            // Any exception, including one from GetCompanyIdOrThrow or MakeDecision, is logged and
            // reduced to a generic failure with no explicit status code.
            _logger.LogError(e, e.Message);
            return Result.Failure("Something went wrong");
        }
    }
}
