/*
 * Per-user values for one news post: an optional link, link title, message and post title. Their
 * setters are private and the class offers no method to change them, so they keep the values given
 * to Create.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain;

/// <summary>
/// Reprezentuje indywidualne dane dotyczące spersonalizowanej wiadomości
/// </summary>
public class NewsUserPersonalization
{
    public int NewsId { get; init; }
    public string UserId { get; init; }

    [MaxLength(2048)]
    public string? Link { get; private set; }

    [MaxLength(512)]
    public string? LinkTitle { get; private set; }

    [MaxLength(4000)]
    public string? Message { get; private set; }

    [MaxLength(512)]
    public string? PostTitle { get; private set; }

    /// <summary>
    /// The null-forgiving initialisers only silence nullable warnings; both navigations hold null
    /// until they are assigned.
    /// </summary>
    public News News { get; init; } = null!;
    public ApplicationUser User { get; init; } = null!;

    private NewsUserPersonalization() { }

    public static NewsUserPersonalization Create(int newsId, string userId, string? link, string? linkTitle = null, string? message = null, string? postTitle = null)
    {
        return new()
        {
            NewsId = newsId,
            UserId = userId,
            Link = link,
            LinkTitle = linkTitle,
            Message = message,
            PostTitle = postTitle
        };
    }
}
