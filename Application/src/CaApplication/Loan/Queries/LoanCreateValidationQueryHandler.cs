/*
 * Resolves the PESEL and the HR-benefit bank account number of a potential owner into a response
 * with two strings. The handler takes the caller's company, looks the owner up in the cache,
 * validates the PESEL, then reads the company's bank-account HR component ids from the database.
 * If the owner has no account value, it returns a link to a company application holding that
 * component instead.
 */
using System.Net;
using Application.Abstractions;
using Application.Core.Configuration;
using Application.Core.Container;
using Application.Core.Helpers.Validators;
using Application.DomainExtensions;
using Domain;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;

namespace Application.CaApplication.Loan.Queries;

public sealed class LoanCreateValidationQueryHandler(
    ICurrentUserService currentUserService,
    IOptions<BackgroundTaskOptions> configuration,
    ICache cache,
    IAppDbContext context) : IQueryHandler<LoanCreateValidationQuery, object>
{
    private ICurrentUserService _currentUserService = currentUserService;
    private ICache _cache = cache;
    private IAppDbContext _context = context;
    /// <summary>
    /// Only the host, port and scheme of this configured path are reused by GetApplicationUri.
    /// </summary>
    private readonly Uri _apiUriBuilder = new(configuration.Value.EPracownikApiPath);
    private readonly IbanValidator _ibanValidator = new();
    private readonly PeselValidator _peselValidator = new();

    public async Task<Result<object>> Handle(LoanCreateValidationQuery request, CancellationToken cancellationToken)
    {
        // Throws instead of returning a failure; userId is not used further.
        var (companyId, userId) = _currentUserService.GetCompanyAndUserIdOrThrow();

        var user = _cache.FindUser(request.PotentialOwnerId);

        if (user is null)
        {
            return Result.Failure("Potential owner not found", HttpStatusCode.BadRequest);
        }

        // Holds the PESEL itself when valid, otherwise a message, so readers tell value from error
        // by content.
        var peselResult = string.IsNullOrWhiteSpace(user.Pesel) ?
            "The user must have a PESEL number" :
            _peselValidator.Validate(user.Pesel).IsValid ?
                user.Pesel :
                "Invalid PESEL number";

        var bankAccountIds = await _context.Companies
            .Where(x => x.Id == companyId)
            .Select(x => new
            {
                x.HrBenefitBankAccountNumberId,
                x.HrBenefitBankAccountNumberParentId
            })
            .FirstOrDefaultAsync(cancellationToken);

        var ibanResult = user.TryGetHrValue(
            companyId,
            bankAccountIds.HrBenefitBankAccountNumberId,
            bankAccountIds.HrBenefitBankAccountNumberParentId);

        if (string.IsNullOrWhiteSpace(ibanResult))
        {
            // First company application whose HR items use the account component directly, or
            // whose item attributes match both component and parent id.
            var applicationId = await _context.Applications
                .Where(x => x.Category.CompanyId == companyId
                    && (x.HrItems.Any(h => h.HrComponentId == bankAccountIds.HrBenefitBankAccountNumberId)
                        || x.HrItems.SelectMany(h => h.Attributes)
                            .Any(a => a.HrComponentId == bankAccountIds.HrBenefitBankAccountNumberId
                                && a.HrComponentParentId == bankAccountIds.HrBenefitBankAccountNumberParentId)))
                .Select(x => (int?)x.Id)
                .FirstOrDefaultAsync(cancellationToken);

            ibanResult = applicationId is null ?
                "Bank account number application not found. Create application then add number for application owner." :
                GetApplicationUri(applicationId.Value).ToString();
        }
        else
        {
            // A present value is returned unchanged only if it passes IBAN validation.
            ibanResult = _ibanValidator.Validate(ibanResult).IsValid ?
                ibanResult :
                "Invalid IBAN number";
        }

        return Result.Success<object>(new LoanCreateValidationResponse(ibanResult, peselResult));
    }

    private Uri GetApplicationUri(int applicationId) =>
        new UriBuilder
        {
            Host = _apiUriBuilder.Host,
            Path = $"api/application/{applicationId}",
            Port = _apiUriBuilder.Port,
            Scheme = _apiUriBuilder.Scheme,
        }.Uri;
}
