/*
 * Records an installment payment on a loan. It loads the loan within the caller's company and
 * derives the caller's ownership and permissions. Owners are refused outright; anyone else needs
 * some permission or admin rights. The amount is then applied through Pay and the change is
 * committed. InvalidOperationException and ArgumentException become BadRequest failures carrying
 * their own message, and anything else is logged and returned as a generic failure.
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

public sealed class LoanPayInstallmentCommandHandler
    : IRequestHandler<LoanPayInstallmentCommand, Result>
{
    private readonly IAppDbContext _context;
    private readonly IUnitOfWork _unitOfWork;
    private readonly ICache _cache;
    private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;
    private readonly ICurrentUserService _currentUserService;
    private readonly ILogger<LoanPayInstallmentCommandHandler> _logger;

    public LoanPayInstallmentCommandHandler(IAppDbContext context,
        IUnitOfWork unitOfWork,
        ICache cache,
        ICacheService<Domain.Application, ApplicationBase> applicationCache,
        ICurrentUserService currentUserService,
        ILogger<LoanPayInstallmentCommandHandler> logger)
    {
        _context = context;
        _unitOfWork = unitOfWork;
        _cache = cache;
        _applicationCache = applicationCache;
        _currentUserService = currentUserService;
        _logger = logger;
    }

    public async Task<Result> Handle(LoanPayInstallmentCommand request, CancellationToken cancellationToken)
    {
        try
        {
            var companyId = _currentUserService.GetCompanyIdOrThrow();
            var userId = _currentUserService.UserId!;

            // The query is scoped by company as well as application id, so a loan from another
            // company is reported as not found. The Include makes UserApplication available for
            // the owner and application lookups that follow.
            var loan = await _context.Loans
                .Include(x => x.UserApplication)
                .FirstOrDefaultAsync(x => x.UserApplicationId == request.UserApplicationId &&
                                          x.UserApplication.CompanyId == companyId, cancellationToken);

            if (loan is null)
            {
                return Result.Failure("Loan not found", HttpStatusCode.BadRequest);
            }

            var currentUser = _cache.FindUser(userId);

            var application = _applicationCache.Find(loan.UserApplication.ApplicationId);

            var (isOwner, permissions) = Domain.Loan.SetPermissions(currentUser, application.BenefitRoles, companyId,
                loan.UserApplication.OwnerId);

            // This check comes before the permission test, so an owner is refused even when they
            // are an admin.
            if (isOwner)
            {
                return Result.Failure("Owner not allowed to mark pay installment",
                    HttpStatusCode.BadRequest);
            }

            // The caller passes when permissions contains at least one entry or the user is an
            // admin. Unlike the decision handler, no specific role such as DecisionRole is
            // required.
            if (false == permissions.Any() && currentUser.IsAdmin() is false)
            {
                return Result.Failure("Not enough permissions", HttpStatusCode.BadRequest);
            }

            loan.Pay(request.Amount);

            // The commit runs only after Pay returns, so an amount that Pay rejects by throwing
            // leaves nothing saved.
            await _unitOfWork.CompleteAsync(loan.UserApplicationId, CacheType.Loans);
            return Result.Success();
        }
        catch (InvalidOperationException ex)
        {
            // These specific catches must precede the catch-all so their messages reach the caller
            // with BadRequest instead of the generic text.
            return Result.Failure(ex.Message, HttpStatusCode.BadRequest);
        }
        catch (ArgumentException ex)
        {
            return Result.Failure(ex.Message, HttpStatusCode.BadRequest);
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            return Result.Failure("Something went wrong");
        }
    }
}
