/*
 * Pairs counts of unseen news and unseen comments.
 */
namespace Application.CaApplication.News.Queries;

public sealed record UnSeenNews(
    int News,
    int Comments)
{
    /// <summary>
    /// Default serializer options keep the PascalCase property names, e.g. {"News":2,"Comments":5}.
    /// </summary>
    public string ToJson() => System.Text.Json.JsonSerializer.Serialize(this);
}
