/*
 * Returns the stored bytes of one image, read without tracking and matched on both the image id
 * and the company of the resource that owns it.
 */
using System.Net;
using Application.Abstractions;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Resources.Queries;

public sealed class GetResourceImageQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    : IQueryHandler<GetResourceImageQuery, byte[]>
{
    public async Task<Result<byte[]>> Handle(GetResourceImageQuery request, CancellationToken cancellationToken)
    {
        var companyId = currentUserService.GetCompanyIdOrThrow();

        var bytes = await context.ResourceImages
            .AsNoTracking()
            .Where(x => x.Id == request.ImageId && x.Resource.CompanyId == companyId)
            .Select(x => x.Bytes)
            .FirstOrDefaultAsync(cancellationToken);

        // An unknown image and another company's image both end here as not-found.
        return bytes is null
            ? Result<byte[]>.Failure(["Image not found."], HttpStatusCode.NotFound)
            : Result<byte[]>.Success(bytes);
    }
}
