using System.Net;

namespace Application.CaApplication.News.Queries;

/// <summary>
/// Fills a personalised news post: "{{link}}" in the content becomes a link to the user's address
/// (shown under its title where one is given) and "{{message}}" the user's message.
/// </summary>
public static class NewsContentResolver
{
    private const string LinkPlaceholder = "{{link}}";
    private const string MessagePlaceholder = "{{message}}";

    public static string Resolve(string content, string? link, string? linkTitle, string? message)
    {
        if (string.IsNullOrEmpty(content))
            return content;

        var anchor = string.IsNullOrWhiteSpace(link)
            ? string.Empty
            : $"<a href=\"{WebUtility.HtmlEncode(link)}\" target=\"_blank\">{WebUtility.HtmlEncode(string.IsNullOrWhiteSpace(linkTitle) ? link : linkTitle)}</a>";

        return content
            .Replace(LinkPlaceholder, anchor, StringComparison.OrdinalIgnoreCase)
            .Replace(MessagePlaceholder, WebUtility.HtmlEncode(message ?? string.Empty), StringComparison.OrdinalIgnoreCase);
    }
}
