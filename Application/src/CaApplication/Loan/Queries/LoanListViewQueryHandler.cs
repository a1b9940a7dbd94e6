/*
 * Serves the plain loan list grid for the caller's company, with lighter rows than the report
 * query. It loads the company's HR bank-account field ids and decides visibility from the caller's
 * admin status, allowed benefit applications and ownership. Each visible loan is mapped with only
 * the owner's account value. DataSourceLoader applies the grid's load options, and errors are
 * logged and turned into a generic failure.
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

public sealed class LoanListViewQueryHandler(
    ICurrentUserService currentUserService,
    ICache cache,
    IAppDbContext context,
    ICacheService<Domain.Application, ApplicationBase> applicationCache,
    ICacheService<Domain.UserApplication, UserApplicationCacheModel> userApplicationCache,
    ILogger<LoanListViewQueryHandler> logger) : IQueryHandler<LoanListViewQuery, LoadResult>
{
    public async Task<Result<LoadResult>> Handle(LoanListViewQuery request, CancellationToken cancellationToken)
    {
        try
        {
            var (companyId, userId) = currentUserService.GetCompanyAndUserIdOrThrow();

            // These two ids locate the bank account number among each owner's HR values; the
            // company row is read once, not per loan.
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

            // A loan is kept when the caller is an admin, its application is among the allowed
            // benefit ids, or the caller owns it; loans of other companies and entries without a
            // loan are dropped first.
            var allLoans = userApplicationCache.GetCache()
                .Where(x => x.CompanyId == companyId && x.Loan is not null)
                .Where(x => user.IsAdmin() ||
                            fullAllowedApplicationIds.Contains(x.ApplicationId) ||
                            x.OwnerId == userId)
                .Select(x =>
                {
                    var loanUser = cache.FindUser(x.OwnerId);
                    // An owner missing from the cache yields a null account value rather than
                    // skipping the loan.
                    var accountNumberHr = loanUser is not null
                        ? loanUser.TryGetHrValue(companyId,
                            bankAccountElements.HrBenefitBankAccountNumberId,
                            bankAccountElements.HrBenefitBankAccountNumberParentId)
                        : null;


                    return LoanViewMapper.ToView(x.Loan, accountNumberHr);
                });

            // Filtering, sorting and paging from LoadOptions run on the mapped view rows, and
            // enumeration happens here, inside the try.
            return Result<LoadResult>.Success(DataSourceLoader.Load(allLoans, request.LoadOptions));
        }
        catch (Exception e)
        {
            // Every exception, including cancellation, is logged with its message, and the caller
            // gets only a fixed failure text.
            logger.LogError(e, e.Message);
            return Result<LoadResult>.Failure("Something went wrong");
        }
    }
}
