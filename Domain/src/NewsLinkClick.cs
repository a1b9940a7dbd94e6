/*
 * Records that a user clicked the link of a news post within a company; the composite key limits
 * this to one row per company, post and user.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace Domain;

[PrimaryKey(nameof(CompanyId), nameof(NewsId), nameof(UserId))]
public sealed class NewsLinkClick
{
    public Guid CompanyId { get; init; }
    public int NewsId { get; init; }

    [MaxLength(450)]
    public string UserId { get; init; }

    public DateTime CreatedAt { get; init; }
    public News News { get; init; }
    public ApplicationUser User { get; init; }

    private NewsLinkClick() { }

    /// <summary>
    /// CreatedAt comes from the caller, not the clock, so the caller decides which time is
    /// recorded.
    /// </summary>
    public static NewsLinkClick Create(
        Guid companyId,
        int newsId,
        string userId,
        DateTime createdAt)
    {
        return new NewsLinkClick
        {
            CompanyId = companyId,
            NewsId = newsId,
            UserId = userId,
            CreatedAt = createdAt
        };
    }
}
