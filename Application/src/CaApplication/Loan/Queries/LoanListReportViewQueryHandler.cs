/*
 * Builds the loan report grid for the caller's company. It reads the company's HR bank-account
 * field ids from the database and keeps only the cached user applications with a loan that the
 * caller may see. Each one becomes a report row with the owner's account value, display name and
 * Pesel. DevExtreme's DataSourceLoader then applies the request's filtering, sorting and paging,
 * and any exception is logged and returned as a generic failure.
 */
using Application.Abstractions;
using Application.CaApplication.Loan.Dto;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Data.ResponseModel;
using Domain;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using FluentValidation;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Loan.Queries;

public sealed class LoanListReportViewQueryHandler(
    ICurrentUserService currentUserService,
    ICache cache,
    IAppDbContext context,
    ICacheService<Domain.Application, ApplicationBase> applicationCache,
    ICacheService<Domain.UserApplication, UserApplicationCacheModel> userApplicationCache,
    ILogger<LoanListReportViewQueryHandler> logger) : IQueryHandler<LoanListReportViewQuery, LoadResult>
{
    public async Task<Result<LoadResult>> Handle(LoanListReportViewQuery request, CancellationToken cancellationToken)
    {
        try
        {
            var (companyId, userId) = currentUserService.GetCompanyAndUserIdOrThrow();

            // Only the two field ids are projected; together they choose which of each loan
            // owner's HR values is read as the account number.
            var bankAccountElements = await context.Companies
                .Where(x => x.Id == companyId)
                .Select(x => new
                {
                    x.HrBenefitBankAccountNumberId,
                    x.HrBenefitBankAccountNumberParentId
                })
                .FirstOrDefaultAsync(cancellationToken);

            var user = cache.FindUser(userId);
            var benefitApplications =
                applicationCache.GetCache().Where(x => x.UseBenefits && x.Category.CompanyId == companyId);
            var fullAllowedApplicationIds = LoanHelper.AllowedBenefitApplicationIds(user, benefitApplications);

            // Admins see every loan in the company, and others see loans in the applications the
            // helper allowed plus loans they own. For example, with allowed ids {5}, a loan in
            // application 7 is kept only when the caller owns it.
            var allLoans = userApplicationCache.GetCache()
                .Where(x => x.CompanyId == companyId && x.Loan is not null)
                .Where(x => user.IsAdmin() ||
                            fullAllowedApplicationIds.Contains(x.ApplicationId) ||
                            x.OwnerId == userId)
                .Select(x =>
                {
                    // The owner may be absent from the cache, and the null-conditional calls then
                    // hand null account, name and Pesel to the mapper instead of throwing.
                    var loanUser = cache.FindUser(x.OwnerId);
                    var accountNumberHr = loanUser?.TryGetHrValue(companyId,
                        bankAccountElements.HrBenefitBankAccountNumberId,
                        bankAccountElements.HrBenefitBankAccountNumberParentId);

                    return LoanViewMapper.ToReportView(x.Loan,
                        accountNumberHr,
                        loanUser?.DisplayName,
                        loanUser?.Pesel);
                });

            // The LINQ chain is deferred, so the lookups and mapping run while Load enumerates,
            // and their exceptions still reach the catch below.
            return Result<LoadResult>.Success(DataSourceLoader.Load(allLoans, request.LoadOptions));
        }
        catch (Exception e)
        {
            // A cancelled request also arrives here as an exception and gets the same failure
            // result.
            logger.LogError(e, e.Message);
            return Result<LoadResult>.Failure("Something went wrong");
        }
    }
}
