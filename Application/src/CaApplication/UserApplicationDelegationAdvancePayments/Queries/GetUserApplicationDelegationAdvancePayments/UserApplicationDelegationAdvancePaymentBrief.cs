/*
 * Flat read model for one delegation advance payment as handed out by the list query. It carries
 * both amounts, the status and the linked acceptance application together with its acceptance user
 * and role. It also carries the currency rate, the country and a changelog entry's user, time and
 * note. Related objects are flattened into prefixed scalar properties, most of them nullable.
 */
using Domain.Enums;

namespace Application.CaApplication.UserApplicationDelegationAdvancePayments.Queries.GetUserApplicationDelegationAdvancePayments;

public class UserApplicationDelegationAdvancePaymentBrief
{
    public int Id { get; set; }
    /// <summary>
    /// Nothing in this class computes the converted amount from the rate, so it holds whatever
    /// value the query assigns.
    /// </summary>
    public decimal ConvertedDelegationAdvancePayment { get; set; }
    public decimal DelegationAdvancePayment { get; set; }
    public int? AcceptanceUserApplicationId { get; set; }
    public string? AcceptanceUserApplicationName { get; set; }
    public ApplicationStatus? AcceptanceUserApplicationStatus { get; set; }
    public string? AcceptanceUserApplicationAcceptanceUserId { get; set; }
    public string? AcceptanceUserApplicationAcceptanceUserDisplayName { get; set; }
    public string? AcceptanceUserApplicationAcceptanceUserAvatar { get; set; }
    
    public int? AcceptanceUserApplicationAcceptanceRoleId { get; set; }
    public string? AcceptanceUserApplicationAcceptanceRoleName { get; set; }
    public UserApplicationDelegationAdvancePaymentStatus Status { get; set; }
    public int? CurrencyRateId { get; set; }
    public decimal? CurrencyRateMid { get; set; }
    public string? CurrencyRateCode { get; set; }
    public string? CurrencyRateName { get; set; }
    public string? CurrencyRateEffectiveDate { get; set; }
    public int? CountryId { get; set; }
    public string? CountryName { get; set; }
    /// <summary>
    /// Date is non-nullable but starts as null!, so the query must always set it. Dates here,
    /// including the rate and changelog ones, are carried as strings rather than DateTime.
    /// </summary>
    public string Date { get; set; } = null!;
    public string? ChangelogUserId { get; set; }
    public string? ChangelogUserDisplayName { get; set; }
    public string? ChangelogUserAvatar { get; set; }
    public string? ChangelogDateTime { get; set; }
    public string? ChangelogNote { get; set; }
}
