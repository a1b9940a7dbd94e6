/*
 * Loads delegation advance payment records, optionally filtered by user application and by
 * acceptance user application, and turns each into a brief in a single database query. The brief
 * carries acceptance details, the currency rate, the country and the newest changelog entry. After
 * the list is loaded, each row is filled in one at a time. The changelog author and the acceptance
 * user get a display name and a base64 avatar from the photo service, and the acceptance role gets
 * its name from a separate role lookup.
 */
using Application.Abstractions;
using Application.Core.Helpers;
using Application.Core.Services;
using Domain.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplicationDelegationAdvancePayments.Queries.GetUserApplicationDelegationAdvancePayments;

public class GetUserApplicationDelegationAdvancePaymentsQueryHandler :
    IRequestHandler<GetUserApplicationDelegationAdvancePaymentsQuery,
        ICollection<UserApplicationDelegationAdvancePaymentBrief>>
{
    /// <summary>
    /// Used both for the main payment query and for the role lookup made for each row.
    /// </summary>
    private readonly IAppDbContext _dbContext;
    private readonly IUserPhotoService _userPhotoService;

    public GetUserApplicationDelegationAdvancePaymentsQueryHandler(IAppDbContext context,
        IUserPhotoService userPhotoService)
    {
        _dbContext = context;
        _userPhotoService = userPhotoService;
    }

    public async Task<ICollection<UserApplicationDelegationAdvancePaymentBrief>> Handle(
        GetUserApplicationDelegationAdvancePaymentsQuery request, CancellationToken cancellationToken)
    {
        var queryResult = _dbContext.UserApplicationDelegationAdvancePayments.AsQueryable();

        // Both filters are optional and build on the same query. With neither set, every record is
        // returned; with both set, a row must match both ids.
        if (request.UserApplicationId != null)
        {
            queryResult = queryResult.Where(u => u.UserApplicationId == request.UserApplicationId);
        }

        if (request.AcceptanceUserApplicationId != null)
        {
            queryResult = queryResult.Where(u => u.AcceptanceUserApplicationId == request.AcceptanceUserApplicationId);
        }

        // The currency data falls back step by step. Without a linked rate, the mid rate is the
        // exchange office rate. The code and name come from the country's currency option with the
        // latest StartDate not after today. With no country either, the code is "PLN" and the
        // country name is "Polska". The converted amount multiplies by the linked rate's Mid, else
        // by the exchange office rate, else by 1. For example, 100 with a Mid of 4.3 gives 430,
        // and 100 with no rate at all stays 100. Each changelog field takes the newest entry by
        // Created and is null when there are no changelogs.
        var result = await queryResult.AsNoTracking().Select(x =>
            new UserApplicationDelegationAdvancePaymentBrief
            {
                Id = x.Id,
                DelegationAdvancePayment = x.DelegationAdvancePayment,

                AcceptanceUserApplicationId = x.AcceptanceUserApplicationId,
                AcceptanceUserApplicationName = x.AcceptanceUserApplicationId != null
                    ? x.AcceptanceUserApplication.Application.Name
                    : null,
                AcceptanceUserApplicationStatus = x.AcceptanceUserApplicationId != null
                    ? x.AcceptanceUserApplication.Status
                    : null,
                AcceptanceUserApplicationAcceptanceRoleId = x.AcceptanceUserApplicationId != null
                    ? x.AcceptanceUserApplication.AcceptanceRoleId
                    : null,
                AcceptanceUserApplicationAcceptanceUserId = x.AcceptanceUserApplicationId != null
                    ? x.AcceptanceUserApplication.AcceptanceUserId
                    : null,

                Status = x.Status,
                CurrencyRateMid = x.CurrencyRateId != null
                    ? x.CurrencyRate.Mid
                    : x.CurrencyRateExchangeOffice,
                CurrencyRateCode = x.CurrencyRateId != null
                    ? x.CurrencyRate.Currency.Code
                    : x.CountryId != null
                        ? x.Country.CurrencyOptions
                            .OrderByDescending(c => c.StartDate)
                            .FirstOrDefault(c => c.StartDate <= DateTime.Today).Currency.Code
                        : "PLN",
                CurrencyRateName = x.CurrencyRateId != null
                    ? x.CurrencyRate.Currency.Name
                    : x.CountryId != null
                        ? x.Country.CurrencyOptions
                            .OrderByDescending(c => c.StartDate)
                            .FirstOrDefault(c => c.StartDate <= DateTime.Today).Currency.Name
                        : null,
                CurrencyRateId = x.CurrencyRateId,
                CountryId = x.CountryId,
                CountryName = x.CountryId != null
                    ? x.Country.Name
                    : "Polska",
                Date = x.Date.ToString("yyyy-MM-dd"),
                CurrencyRateEffectiveDate = x.CurrencyRateId != null
                    ? x.CurrencyRate.EffectiveDate.ToString("yyyy-MM-dd")
                    : null,
                ConvertedDelegationAdvancePayment = x.DelegationAdvancePayment * (x.CurrencyRateId == null
                    ? x.CurrencyRateExchangeOffice ?? 1
                    : x.CurrencyRate.Mid),

                ChangelogUserId = x.Changelogs
                    .OrderByDescending(c => c.Created).Select(c => c.CreatedBy).FirstOrDefault(),
                ChangelogDateTime = x.Changelogs
                    .OrderByDescending(c => c.Created).Select(c => c.Created.ToString("yyyy-MM-dd HH:mm"))
                    .FirstOrDefault(),
                ChangelogNote = x.Changelogs
                    .OrderByDescending(c => c.Created).Select(c => c.Note).FirstOrDefault()
            }).ToListAsync(cancellationToken);

        // The enrichment calls run one after another for each row, so the time grows with the
        // number of rows returned.
        foreach (var p in result)
        {
            if (!string.IsNullOrWhiteSpace(p.ChangelogUserId))
            {
                var resultChangelogUserPhotoAndDisplayName = await _userPhotoService
                    .GetUserPhotoAndDisplayNameAsync(p.ChangelogUserId, cancellationToken);

                // The display name and avatar are set only when the service reports a photo. A
                // user without a photo keeps both fields unset, even if the service returned a
                // display name.
                if (resultChangelogUserPhotoAndDisplayName?.HasPhoto == true)
                {
                    p.ChangelogUserDisplayName = resultChangelogUserPhotoAndDisplayName.DisplayName;
                    p.ChangelogUserAvatar =
                        Base64ImageConvert.ConvertToBase64String(resultChangelogUserPhotoAndDisplayName.PhotoBytes);
                }
            }

            if (!string.IsNullOrWhiteSpace(p.AcceptanceUserApplicationAcceptanceUserId))
            {
                var resultAcceptanceUserPhotoAndDisplayName = await _userPhotoService
                    .GetUserPhotoAndDisplayNameAsync(p.AcceptanceUserApplicationAcceptanceUserId, cancellationToken);

                if (resultAcceptanceUserPhotoAndDisplayName?.HasPhoto == true)
                {
                    p.AcceptanceUserApplicationAcceptanceUserDisplayName =
                        resultAcceptanceUserPhotoAndDisplayName.DisplayName;
                    p.AcceptanceUserApplicationAcceptanceUserAvatar =
                        Base64ImageConvert.ConvertToBase64String(resultAcceptanceUserPhotoAndDisplayName.PhotoBytes);
                }
            }

            // This queries the database once per row with an acceptance role. The name stays null
            // when no role with that id exists.
            if (p.AcceptanceUserApplicationAcceptanceRoleId != null)
            {
                var acceptanceRole = await _dbContext.ApplicationRoles
                    .Select(x => new { x.Id, x.Name })
                    .FirstOrDefaultAsync(x => x.Id == p.AcceptanceUserApplicationAcceptanceRoleId, cancellationToken);

                p.AcceptanceUserApplicationAcceptanceRoleName = acceptanceRole?.Name;
            }
        }

        // The list may be empty when no record matches the filters.
        return result;
    }
}
