using Domain;
using Domain.Common;

namespace Infrastructure;

/// <summary>
/// Lookups over loaded users and cards that the repositories call; declared in the root namespace
/// so every Infrastructure.* file sees them without a using.
/// </summary>
internal static class UserLookupExtensions
{
    /// <summary>
    /// The card with this id that is valid on the day of date (start and end days included), or
    /// null.
    /// </summary>
    public static UserWorkTimeCard? GetUserCard(this IEnumerable<UserWorkTimeCard> cards, string cardId, DateTime date)
        => cards.FirstOrDefault(c => c.CardId == cardId && c.StartDate.Date <= date.Date && c.EndDate.Date >= date.Date);

    /// <summary>
    /// The first user with this employee number among the company's foreign ids, or null.
    /// </summary>
    public static ApplicationUser? TryFindByErpId(this IEnumerable<ApplicationUser> users, int erpId, Guid companyId)
        => users.FirstOrDefault(u => u.ForeignIds.Any(f => f.CompanyId == companyId && f.ForeignId == erpId));
}
