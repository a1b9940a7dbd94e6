/*
 * A comment by one user on one news post; the constructor fills the text and both ids, stamps
 * CreatedAt with local time, and leaves the User and News navigations unset.
 */
using Domain.Abstractions;
using System.ComponentModel.DataAnnotations;

namespace Domain;

public class NewsComment(string content, string userId, int newsId) : BaseEntity
{
    [MaxLength(65536)]
    public string Content { get; init; } = content;
    public DateTime CreatedAt { get; init; } = DateTime.Now;

    public string UserId { get; init; } = userId;
    public ApplicationUser User { get; init; }

    public int NewsId { get; init; } = newsId;
    public News News { get; init; }
}
