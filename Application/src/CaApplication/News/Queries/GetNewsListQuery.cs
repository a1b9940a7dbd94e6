/*
 * Declares the parameterless news-list request, a single shared record whose handler returns a
 * Result wrapping an array of NewsListResponse.
 */
using MediatR;
using Application.CaWebAPI.Resources;
using Domain.Common;

namespace Application.CaApplication.News.Queries;

public sealed record GetNewsListQuery : IRequest<Result<NewsListResponse[]>>
{
    private static readonly GetNewsListQuery DefaultInstance = new();

    public static readonly GetNewsListQuery Instance = DefaultInstance;

    private GetNewsListQuery()
    {
    }
}
