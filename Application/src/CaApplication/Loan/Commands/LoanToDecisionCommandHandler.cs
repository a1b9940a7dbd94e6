/*
 * Moves a loan into the decision stage. After loading the loan within the caller's company and
 * deriving ownership and permissions, it lets the owner through unconditionally. Non-owners must
 * hold some permission or be an admin. It then calls ToDecision and commits.
 * InvalidOperationException becomes a BadRequest with its message, and other exceptions are logged
 * and reduced to a generic failure.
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

public sealed class LoanToDecisionCommandHandler
    : IRequestHandler<LoanToDecisionCommand, Result>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly IUnitOfWork _unitOfWork;
    private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;
    private readonly ICache _cache;
    private readonly ILogger<LoanToDecisionCommandHandler> _logger;

    public LoanToDecisionCommandHandler(IAppDbContext context,
        ICurrentUserService currentUserService,
        IUnitOfWork unitOfWork,
        ICacheService<Domain.Application, ApplicationBase> applicationCache,
        ICache cache,
        ILogger<LoanToDecisionCommandHandler> logger)
    {
        _context = context;
        _currentUserService = currentUserService;
        _unitOfWork = unitOfWork;
        _applicationCache = applicationCache;
        _cache = cache;
        _logger = logger;
    }

    public async Task<Result> Handle(LoanToDecisionCommand request, CancellationToken cancellationToken)
    {
        try
        {
            var companyId = _currentUserService.GetCompanyIdOrThrow();
            var userId = _currentUserService.UserId!;

            // The company filter makes a loan from another company look absent. The Include loads
            // UserApplication so its ApplicationId and OwnerId are available after the query.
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

            var (isOwner, permissions) = Domain.Loan.SetPermissions(currentUser, application.BenefitRoles, companyId,
                loan.UserApplication.OwnerId);

            // Here the owner skips the permission test entirely, the reverse of the installment
            // handler. An owner with an empty permission set and no admin rights still proceeds.
            if (isOwner is false)
            {
                if (false == permissions.Any() && currentUser.IsAdmin() is false)
                {
                    return Result.Failure("Not enough permissions", HttpStatusCode.BadRequest);
                }
            }

            // An InvalidOperationException thrown here skips the commit and is returned to the
            // caller as a BadRequest.
            loan.ToDecision();

            await _unitOfWork.CompleteAsync(loan.UserApplicationId, CacheType.Loans);
            return Result.Success();
        }

        catch (InvalidOperationException ex)
        {
            return Result.Failure(ex.Message, HttpStatusCode.BadRequest);
        }

        catch (Exception e)
        {
            // Exceptions from the identity, cache or commit steps land here unless they are
            // InvalidOperationException.
            _logger.LogError(e, e.Message);
            return Result.Failure("Something went wrong");
        }
    }
}
