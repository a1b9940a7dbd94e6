/*
 * Tracks, per user and news post, the last viewing time and a count of unseen new comments, which
 * starts at zero.
 */
namespace Domain;

public sealed class NewsWatched
{
	public int NewCommentsToSee { get; set; } = 0;
	public int NewsId { get; set; }
	public News News { get; set; }
	public string UserId { get; set; }
	public ApplicationUser User { get; set; }
	public DateTime LastWatched { get; set; }
}
