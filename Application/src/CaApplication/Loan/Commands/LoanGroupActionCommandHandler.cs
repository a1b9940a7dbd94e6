/*
 * Applies one group action (accept, payout or cancel) to many loans, each identified by its user
 * application id. Problems are reported per id in the success payload instead of failing the whole
 * request. Requested ids not found in the caller's company get a permission error. Callers without
 * the advances action roles keep only the loans they own, and the rest also get a permission
 * error. Each remaining loan then receives the action, and a domain failure adds that loan's first
 * error. All remaining loans are handed to the unit of work in a single commit.
 */
using Application.Abstractions;
using Application.CaApplication.Loan.Dto;
using Application.Core.Container;
using Application.Core.Solid.Cache;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Dto;
using Domain.Enums;
using Domain.TempAbstractions.Messaging;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Loan.Commands;

public sealed class LoanGroupActionCommandHandler(
    IAppDbContext context,
    IUnitOfWork unitOfWork,
    ICurrentUserService currentUserService,
    ILogger<LoanGroupActionCommandHandler> logger,
    ICache cache,
    ICacheService<Domain.Application, ApplicationBase> applicationCache,
    IDateTime dateTime)
    : ICommandHandler<LoanGroupActionCommand, List<LoanGroupActionErrorItem>>
{
    public async Task<Result<List<LoanGroupActionErrorItem>>> Handle(LoanGroupActionCommand request, CancellationToken cancellationToken)
    {
        try
        {
            var companyId = currentUserService.GetCompanyIdOrThrow();
            var loans = await context.Loans.Include(x => x.UserApplication).Where(x => request.Ids.Contains(x.UserApplicationId) && x.UserApplication.CompanyId == companyId).ToListAsync(cancellationToken);
            // Ids requested but not loaded. For example, Ids [1, 2, 3] with loans found for 1 and
            // 3 gives missing [2]. An id repeated in the request and not found appears once per
            // repeat.
            var missing = request.Ids.Where(id => loans.All(l => l.UserApplicationId != id)).ToList();
            var errors = missing.Select(DefaultPermissionErrorItem).ToList();
            
            // Check if user is admin
            var application = applicationCache.GetCache().FirstOrDefault(x => x.UseBenefits && x.Category.CompanyId == companyId);
            var user = cache.FindUser(currentUserService.UserId);
            
            // The application is the first cached benefits-enabled application of the company and
            // may be null, in which case null roles are passed to CheckAction.
            if (!Domain.Application.CheckAction(user, application?.AdvancesActionRoles, companyId))
            {
                // If not admin own only
                var ownId = user.ApplicationUserCompany.FirstOrDefault(x => x.CompanyId == companyId)?.ApplicationUserId;
                // ownId is the caller's user id within this company, or null if they have no
                // membership there. Loans that fail the ownership check get a permission error,
                // and the next statement drops them from further processing.
                errors.AddRange(loans
                    .Where(loan => !loan.UserApplicationOwnerId(ownId))
                    .Select(x => DefaultPermissionErrorItem(x.UserApplicationId)));
                loans = loans.Where(loan => loan.UserApplicationOwnerId(ownId)).ToList();
            }

            // The switch matches on the Action property. An action value not listed here changes
            // nothing, but the loans are still committed.
            switch (request)
            {
                case { Action: LoanGroupAction.Accept }:
                    foreach (var loan in loans)
                    {
                        // Every loan in the batch gets the same confirmation time: the request's
                        // value if given, otherwise the current time from IDateTime.
                        var result = loan.ConfirmAcceptation(request.ConfirmationDateTimeForGroupOperations ?? dateTime.Now);
                        if (!result.Succeeded)
                        {
                            errors.Add(new LoanGroupActionErrorItem(loan.UserApplicationId, result.FirstError));
                        }
                    }
                    break;
                case { Action: LoanGroupAction.Payout }:
                    foreach (var loan in loans)
                    {
                        // Payment confirmation uses the same timestamp rule as acceptance.
                        var result = loan.ConfirmPayment(request.ConfirmationDateTimeForGroupOperations ?? dateTime.Now);
                        if (!result.Succeeded)
                        {
                            errors.Add(new LoanGroupActionErrorItem(loan.UserApplicationId, result.FirstError));
                        }
                    }
                    break;
                case { Action: LoanGroupAction.Cancel }:
                    foreach (var loan in loans)
                    {
                        // Cancellation takes no timestamp; a failed result records its first error
                        // against the loan's id.
                        var result = loan.Cancel();
                        if (!result.Succeeded)
                        {
                            errors.Add(new LoanGroupActionErrorItem(loan.UserApplicationId, result.FirstError));
                        }
                    }
                    break;
            }
            
            // The commit covers every loan still in the list, including loans whose action
            // returned a failure.
            await unitOfWork.CompleteAsync(loans.Select(x => x.UserApplicationId), CacheType.Loans);
            // The result is a success even if every id ended up with an error; callers must
            // inspect the list.
            return Result.Success(errors);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, ex.Message);
            return Result.Failure("Something went wrong");
        }
    }

    /// <summary>
    /// Shared by ids that were not found and loans the caller does not own, so the two cases carry
    /// the same message.
    /// </summary>
    private static LoanGroupActionErrorItem DefaultPermissionErrorItem(int id)
    {
        return new(id, "Not enough permissions");
    }
}
