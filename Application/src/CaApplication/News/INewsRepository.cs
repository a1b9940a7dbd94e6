/*
 * Contract for the news reading state within a company: fetching unseen news for all users or for
 * one user, and updating the matching stats for all users or for one user.
 */
namespace Application.CaApplication.News;

public interface INewsRepository
{
    Task<List<Domain.News>> AllUnseenNewsAsync(Guid companyId, CancellationToken cancellationToken = default);
    Task UpdateAllUsersStatsAsync(Guid companyId, CancellationToken cancellationToken = default);
    Task<List<Domain.News>> UnseenNewsForUserAsync(string userId, Guid companyId, CancellationToken cancellationToken = default);
    Task UpdateUserStatsAsync(string userId, Guid companyId, CancellationToken cancellationToken = default);
}
