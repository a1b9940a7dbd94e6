/*
 * Defines the query for a news image by news id and its handler. The handler reads only the image
 * bytes column, not the whole news entity.
 */
using System.Net;
using Application.Abstractions;
using Domain.Common;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.News.Queries;

public sealed record GetImageByNewsIdQuery(int Id) : IRequest<Result<byte[]>>;

/// <summary>
/// Returns the stored image of one news post of the caller's company.
/// </summary>
public sealed class GetImageByNewsIdQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    : IRequestHandler<GetImageByNewsIdQuery, Result<byte[]>>
{
    public async Task<Result<byte[]>> Handle(GetImageByNewsIdQuery request, CancellationToken cancellationToken)
    {
        // The company is resolved first, so a caller without one fails before the query.
        var companyId = currentUserService.GetCompanyIdOrThrow();

        // Filtering on company as well as id makes a post from another company look the same as a
        // missing one, and posts without an image are excluded.
        var bytes = await context.News
            .AsNoTracking()
            .Where(x => x.Id == request.Id && x.CompanyId == companyId && x.Image != null)
            .Select(x => x.Image!.Bytes)
            .FirstOrDefaultAsync(cancellationToken);

        // No match yields a NotFound failure rather than null bytes or an exception.
        return bytes is null
            ? Result<byte[]>.Failure(["Image not found"], HttpStatusCode.NotFound)
            : Result<byte[]>.Success(bytes);
    }
}
