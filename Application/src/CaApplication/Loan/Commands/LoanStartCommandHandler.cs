/*
 * Starts a loan by paying it out. The loan is loaded within the caller's company, the caller's
 * permissions on the owning application are derived, and Payout is called with the injected clock
 * before the change is committed. Ownership plays no part here, so only the permission set and the
 * admin flag decide. An InvalidOperationException becomes a BadRequest carrying its message, and
 * other exceptions are logged and returned as a generic failure.
 */
using System.Net;
using Application.Abstractions;
using Application.Core.Container;
using Application.Core.Solid.Cache;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Loan.Commands;

public sealed class LoanStartCommandHandler
    : ICommandHandler<LoanStartCommand>
{
    private readonly IAppDbContext _context;
    private readonly IUnitOfWork _unitOfWork;
    private readonly ICache _cache;
    /// <summary>
    /// This field is used only as the argument to Payout.
    /// </summary>
    private readonly IDateTime _dateTime;
    private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;
    private readonly ICurrentUserService _currentUserService;
    private readonly ILogger<LoanStartCommandHandler> _logger;

    public LoanStartCommandHandler(IAppDbContext context,
        IUnitOfWork unitOfWork,
        ICache cache,
        IDateTime dateTime,
        ICacheService<Domain.Application, ApplicationBase> applicationCache,
        ICurrentUserService currentUserService,
        ILogger<LoanStartCommandHandler> logger)
    {
        _context = context;
        _unitOfWork = unitOfWork;
        _cache = cache;
        _dateTime = dateTime;
        _applicationCache = applicationCache;
        _currentUserService = currentUserService;
        _logger = logger;
    }

    public async Task<Result> Handle(LoanStartCommand request, CancellationToken cancellationToken)
    {
        try
        {
            var companyId = _currentUserService.GetCompanyIdOrThrow();
            var userId = _currentUserService.UserId!;

            // The query filters on company and application id together, so another company's loan
            // gives "Loan not found". The Include loads UserApplication for the owner and
            // application reads below.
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

            // The ownership flag is discarded with the underscore, so an owner is neither blocked
            // nor exempted here.
            var (_, permissions) = Domain.Loan.SetPermissions(currentUser, application.BenefitRoles, companyId,
                loan.UserApplication.OwnerId);

            // The request is rejected when the permission set is empty and the user is not an
            // admin. For example, an admin with no permissions still proceeds to Payout.
            if(false == permissions.Any() && currentUser.IsAdmin() is false)
            {
                return Result.Failure("Not enough permissions", HttpStatusCode.BadRequest);
            }

            loan.Payout(_dateTime);

            // The commit follows Payout, so a payout that throws saves nothing.
            await _unitOfWork.CompleteAsync(loan.UserApplicationId, CacheType.Loans);
            return Result.Success();
        }
        catch (InvalidOperationException ex)
        {
            // InvalidOperationException is mapped to BadRequest with its own message.
            // ArgumentException has no separate catch here, so it goes to the generic branch.
            return Result.Failure(ex.Message, HttpStatusCode.BadRequest);
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            return Result.Failure("Something went wrong");
        }
    }
}
