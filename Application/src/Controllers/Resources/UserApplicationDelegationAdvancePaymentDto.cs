/*
 * Carries one advance payment on an application, with its amount, a converted amount and a Status.
 * Properties sharing a prefix (AcceptanceUserApplication, CurrencyRate, Country, Changelog) form
 * groups whose members are all nullable, so each group can be absent as a whole. Dates and
 * timestamps are strings, so their format depends on wherever the DTO is filled.
 */
using Domain.Enums;

namespace Application.Controllers.Resources
{
    public class UserApplicationDelegationAdvancePaymentDto
    {
        public int Id { get; set; }

        public decimal DelegationAdvancePayment { get; set; }

        public decimal? CurrencyRateExchangeOffice { get; set; }

        public int? AcceptanceUserApplicationId { get; set; }
        public string? AcceptanceUserApplicationName { get; set; }
        public ApplicationStatus? AcceptanceUserApplicationStatus { get; set; }
        public string? AcceptanceUserApplicationAcceptanceUserId { get; set; }
        public string? AcceptanceUserApplicationAcceptanceUserDisplayName { get; set; }
        public string? AcceptanceUserApplicationAcceptanceUserAvatar { get; set; }
        public int? AcceptanceUserApplicationAcceptanceRoleId { get; set; }
        public string? AcceptanceUserApplicationAcceptanceRoleName { get; set; }

        /// <summary>
        /// Non-nullable, so it reads 0 when no value was assigned.
        /// </summary>
        public decimal ConvertedDelegationAdvancePayment { get; set; }
        public string? CurrencyRateEffectiveDate { get; set; }
        public string? Date { get; set; }
        public int? CurrencyRateId { get; set; }
        public int? CountryId { get; set; }
        public decimal? CurrencyRateMid { get; set; }
        public string? CurrencyRateCode { get; set; }
        public string? CurrencyRateName { get; set; }

        public string? CountryName { get; set; }
        public string? ChangelogUserDisplayName { get; set; }
        public string? ChangelogUserAvatar { get; set; }
        public string? ChangelogDateTime { get; set; }
        public string? ChangelogNote { get; set; }

        public UserApplicationDelegationAdvancePaymentStatus Status { get; set; }
    }
}
