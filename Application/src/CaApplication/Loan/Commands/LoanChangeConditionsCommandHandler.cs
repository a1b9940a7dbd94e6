/*
 * Changes the conditions of one loan after checking that the caller's role allows the requested
 * kind of change. The loan is looked up through its user application inside the caller's company.
 * Domain.Loan.SetPermissions decides whether the caller is the application owner and which
 * committee or decision permissions they hold. Each role check and the status check can return a
 * BadRequest failure before anything is changed. Only then are the conditions applied and
 * committed. Argument and invalid-operation exceptions become BadRequest failures carrying their
 * message; any other exception is logged and reported as a generic failure.
 */
using System.Net;
using Application.Abstractions;
using Application.Core.Container;
using Application.Core.Solid.Cache;
using Domain;
using Domain.Common;
using Domain.Dto;
using Domain.Enums;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Loan.Commands;

public sealed class LoanChangeConditionsCommandHandler(
    IAppDbContext context,
    ICurrentUserService currentUserService,
    IUnitOfWork unitOfWork,
    ICache cache,
    ICacheService<Domain.Application, ApplicationBase> applicationCache,
    ILogger<LoanChangeConditionsCommandHandler> logger)
    : IRequestHandler<LoanChangeConditionsCommand, Result>
{
    public async Task<Result> Handle(LoanChangeConditionsCommand request, CancellationToken cancellationToken)
    {
        try
        {
            var companyId = currentUserService.GetCompanyIdOrThrow();
            var userId = currentUserService.UserId;
            // The company filter means a loan belonging to another company is reported as "Loan
            // not found", the same as an id that does not exist.
            var loan = await context.Loans
                .Include(x => x.UserApplication)
                .FirstOrDefaultAsync(x => x.UserApplicationId == request.UserApplicationId && x.UserApplication.CompanyId == companyId, cancellationToken);

            if (loan is null)
            {
                return Result.Failure("Loan not found", HttpStatusCode.BadRequest);
            }

            var user = cache.FindUser(userId);
            var application = applicationCache.Find(loan.UserApplication.ApplicationId);
            // The owner flag and the permission set are worked out from the cached user, the
            // application's benefit roles, the company and the application owner's id.
            var (isOwner, permissions) = Domain.Loan.SetPermissions(user, application.BenefitRoles, companyId,
                loan.UserApplication.OwnerId);

            // Owners may never send a LoanPermittedDto model, whatever the loan's status.
            if (isOwner && request.Model is LoanPermittedDto)
            {
                return Result.Failure("The application owner has no ability to change the terms and conditions in that way", HttpStatusCode.BadRequest);
            }

            // Owners can change terms only while the loan is Registered.
            if (isOwner && loan.Status != LoanStatus.Registered)
            {
                return Result.Failure("Changing the terms is not allowed for the application owner after it has been forwarded to the decision stage or cancelled", HttpStatusCode.BadRequest);
            }
            
            if (!isOwner)
            {
                // A non-owner needs at least one of the three permission shapes: committee only,
                // decision only, or both.
                if (!permissions.OnlyCommittee() && !permissions.OnlyDecision() && !permissions.Both())
                {
                    return Result.Failure("Not enough permissions", HttpStatusCode.BadRequest);
                }

                // && binds tighter than ||, so each permission is paired with its own model type:
                // committee only needs LoanCommitteeDto, decision only needs LoanDecisionDto, and
                // both needs LoanBothDto. Any other pairing is rejected.
                if (permissions.OnlyCommittee() && request.Model is not LoanCommitteeDto || permissions.OnlyDecision() && request.Model is not LoanDecisionDto || permissions.Both() && request.Model is not LoanBothDto)
                {
                    return Result.Failure("Not enough permissions", HttpStatusCode.BadRequest);
                }
            }

            // This status rule applies regardless of role: a LoanPermittedDto model passes only
            // when the status is Decision, Cancelled, Acceptation or Payed.
            if (request.Model is LoanPermittedDto
                && !(loan.Status is LoanStatus.Decision or LoanStatus.Cancelled or LoanStatus.Acceptation or LoanStatus.Payed))
            {
                return Result.Failure(
                    "Changing conditions only allowed with decision, acceptation and payed status",
                    HttpStatusCode.BadRequest);
            }
            
            loan.ChangeConditions(request.Model);
            // Persists the change and passes the loan's id with CacheType.Loans to the unit of
            // work.
            await unitOfWork.CompleteAsync(loan.UserApplicationId, CacheType.Loans);
            return Result.Success();
        }
        catch (ArgumentNullException ex)
        {
            // ArgumentNullException has to be caught before ArgumentException because it derives
            // from it. Both, like InvalidOperationException, return their message as a BadRequest
            // failure.
            return Result.Failure(ex.Message, HttpStatusCode.BadRequest);
        }
        catch (InvalidOperationException ex)
        {
            return Result.Failure(ex.Message, HttpStatusCode.BadRequest);
        }
        catch (ArgumentException ex)
        {
            return Result.Failure(ex.Message, HttpStatusCode.BadRequest);
        }
        catch (Exception ex)
        {
            // Unexpected exceptions are logged in full, and the caller only gets a generic message
            // with Failure's default status.
            logger.LogError(ex, ex.Message);
            return Result.Failure("Something went wrong");
        }
    }
}
